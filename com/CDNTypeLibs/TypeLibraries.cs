// The program's own COM libraries written from their .NET callers: the callers import these libraries' namespaces
// (using X;) but name none of their types, so each namespace holds only an anchor that makes it exist (as com/IOP).

namespace C2_API_INT
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDN
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNComm
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNConfig
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNConst
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNErpInterfaces
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNHeal.Invoice
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNHealExtr
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNKadryLib
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNKlie
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNKnt
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNKnt.Rep
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNKnt2
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNKonfig
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNLicAdapter
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNMapi
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNProd
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNRejestry
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNRozrachKntLib
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNSad
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNTools
{
    internal static class NamespaceAnchor
    {
    }
}

namespace CDNTwrb
{
    internal static class NamespaceAnchor
    {
    }
}

namespace ERP.Versions.Common
{
    internal static class NamespaceAnchor
    {
    }
}

namespace IFenleTro
{
    internal static class NamespaceAnchor
    {
    }
}

namespace ICDNBase.Config
{
    internal static class NamespaceAnchor
    {
    }
}

namespace ICDNConst
{
    internal static class NamespaceAnchor
    {
    }
}

namespace ICDNLib
{
    internal static class NamespaceAnchor
    {
    }
}

namespace ICDNPrac.DataAccess
{
    internal static class NamespaceAnchor
    {
    }
}

namespace cdnHelSchHelpers
{
    /// <summary>Export modes of the accounting schemes; no code numbers them, so in order.</summary>
    public enum HelTyp
    {
        typEPT10 = 0
    }
}
