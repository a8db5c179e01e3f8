using System.Security.Cryptography.X509Certificates;

namespace LumiSoft.Net
{
    /// <summary>
    /// Binding protocol.
    /// </summary>
    public enum BindInfoProtocol
    {
        /// <summary>
        /// TCP
        /// </summary>
        TCP,

        /// <summary>
        /// UDP
        /// </summary>
        UDP,
    }
}
