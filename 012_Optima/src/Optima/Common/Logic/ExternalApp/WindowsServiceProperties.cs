/*
 * Reads and changes one service's configuration through WMI and the local security policy, keyed
 * by the service name given at construction. Each member opens its own ManagementObject on the
 * path Win32_Service.Name='name' and disposes it afterwards. Nothing is cached, so every read
 * reflects the current configuration. WindowsServiceController and WindowsServiceHelper create a
 * fresh instance for each operation.
 */
using System.ComponentModel;
using System.Security;
using AccountRights;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.ExternalApp
{
    /// <summary>
    /// Narzędzia do zarządzania usługą Windows.
    /// </summary>
    [Localizable(false)]
    public class WindowsServiceProperties
    {
        private readonly string _serviceName;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsServiceProperties"/> class.
        /// </summary>
        /// <param name="serviceName">The service name.</param>
        public WindowsServiceProperties(string serviceName)
        {
            _serviceName = serviceName;
        }

        /// <summary>
        /// Sets the login for service account.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="password">The password.</param>
        public void SetLoginForAccount(string account, SecureString password)
        {
            // The logon-as-service right is granted first, since Windows will not start a service
            // under an account that lacks it.
            GrantLogonAsServiceRight(account);
            SetLogin(account, password);
        }

        /// <summary>
        /// Sets the login.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        public void SetLogin(string userName, SecureString password)
        {
            using (var service = new System.Management.ManagementObject(new System.Management.ManagementPath(string.Format("Win32_Service.Name='{0}'", _serviceName))))
            {
                // Win32_Service.Change takes eleven positional arguments; the seventh and eighth
                // are StartName and StartPassword, and null leaves the other settings unchanged.
                // The password becomes a plain string only for this call.
                service.InvokeMethod("Change", new object[] { null, null, null, null, null, null, userName, SecureStringHelper.ToInsecureString(password), null, null, null });
            }
        }

        /// <summary>
        /// Gets the Account Name.
        /// </summary>
        public string AccountName
        {
            get
            {
                string account;
                using (var service = new System.Management.ManagementObject(new System.Management.ManagementPath(string.Format("Win32_Service.Name='{0}'", _serviceName))))
                {
                    // startname holds the account the service runs as, such as LocalSystem or a
                    // user account name.
                    account = service["startname"].ToString();
                }
                return account;
            }
        }

        /// <summary>
        /// Gets and Sets the start-up mode.
        /// </summary>
        public WindowsServiceStartMode StartMode
        {
            get
            {
                using (var service = new System.Management.ManagementObject(new System.Management.ManagementPath(string.Format("Win32_Service.Name='{0}'", _serviceName))))
                {
                    // WMI's "Auto" and the spelling "Automatic" both map to Automatic and "Manual"
                    // maps to Manual; any other mode, such as Disabled, falls through to Manual
                    // below.
                    if (service.Properties["StartMode"].Value.ToString().EqualsIC("Auto") || service.Properties["StartMode"].Value.ToString().EqualsIC("Automatic")) { return WindowsServiceStartMode.Automatic; }
                    if (service.Properties["StartMode"].Value.ToString().EqualsIC("Manual")) { return WindowsServiceStartMode.Manual; }
                }
                return WindowsServiceStartMode.Manual;
            }
            set
            {
                using (var service = new System.Management.ManagementObject(new System.Management.ManagementPath(string.Format("Win32_Service.Name='{0}'", _serviceName))))
                {
                    var param = service.GetMethodParameters("ChangeStartMode");
                    // Only two modes can be set: any value other than Automatic is sent as
                    // "Manual".
                    param["StartMode"] = value == WindowsServiceStartMode.Automatic ? "Automatic" : "Manual";
                    
                    service.InvokeMethod("ChangeStartMode", param, null);
                }
            }
        }

        /// <summary>
        /// Nadanie uprawnienia.
        /// </summary>
        /// <param name="username">Nazwa użytkownika.</param>
        public void GrantLogonAsServiceRight(string username)
        {
            // The LSA policy handle is opened and released around this single grant, which adds
            // the right by account name.
            using (var access = new LsaAccountRights.LsaPolicyHandle())
            {
                access.AddAccountRightByName(username, "SeServiceLogonRight");
            }
        }
    }
}
