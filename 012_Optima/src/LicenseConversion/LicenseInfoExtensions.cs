using Dalnerix.BI.sPrint.Integration.Models;
using Optima.Printing.Parameters;

namespace LicenseConversion
{
    internal static class LicenseInfoExtensions
    {
        /// <summary>
        /// Supplying either a login or a password selects the credentialed LicenseInfo constructor;
        /// only when both are null or empty is the server typed explicitly as
        /// LicenseServerType.Dalnerix with just server and key.
        /// </summary>
        internal static LicenseInfo ToLicenseInfo(this LicenseServerInfo licenseServerInfo)
        {
            if (!string.IsNullOrEmpty(licenseServerInfo.Login) || !string.IsNullOrEmpty(licenseServerInfo.Password))
            {
                return new LicenseInfo(licenseServerInfo.Server, licenseServerInfo.Key, licenseServerInfo.Login, licenseServerInfo.Password);
            }

            return new LicenseInfo(
                LicenseServerType.Dalnerix,
                licenseServerInfo.Server,
                licenseServerInfo.Key);
        }
    }
}
