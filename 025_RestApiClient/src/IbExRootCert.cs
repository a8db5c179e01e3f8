using System.Configuration;

namespace RestApiClient
{
    /// <summary>
    /// Stands in for the embedded root certificate of the backup agent, which is not in the repo.
    /// The certificate (base64) and its password come from the appSettings keys "IbExRootCert.Cert"
    /// and "IbExRootCert.Password"; without them no HTTPS certificate passes CertificateValidator.
    /// </summary>
    internal static class IbExRootCert
    {
        public static string Cert => ConfigurationManager.AppSettings["IbExRootCert.Cert"];

        public static string Password => ConfigurationManager.AppSettings["IbExRootCert.Password"];
    }
}
