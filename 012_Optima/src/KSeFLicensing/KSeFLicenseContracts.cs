// Contracts of Optima.Core's KSeF licence abstraction (Optima.Core.Abstractions.KSeF), which is not in the first
// commit: only what ConfigurationLicenseDataProvider implements and fills.
using System.Security;

namespace Optima.Core.Abstractions.KSeF
{
    /// <summary>Skad pochodza dane licencji dla KSeF: licencja internetowa (Intu) albo klucz HASP (Legacy).</summary>
    public enum KSeFLicenseSource
    {
        Legacy,
        Intu
    }

    /// <summary>Dane licencji przekazywane do uslug KSeF.</summary>
    public class KSeFLicenseData
    {
        public KSeFLicenseSource Source { get; set; }
        public string Nip { get; set; }
        public string HaspServer { get; set; }
        public string HaspKey { get; set; }
        public bool UseDomainUser { get; set; }
        public string User { get; set; }
        public SecureString Password { get; set; }
    }

    public interface IKSeFLicenseDataProvider
    {
        KSeFLicenseData Get();
    }
}
