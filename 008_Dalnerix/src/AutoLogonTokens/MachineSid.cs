/*
 * Finds the domain SID of the local machine once, when the type is first used, and serves the
 * cached string from GetSid. ResolveDomainSid tries three sources in turn: a native account lookup
 * of the machine name, a member of the local built-in Administrators group whose SID matches a
 * pattern, and a translation of the machine name with a suffix added. Each later source is tried
 * only while the result is still empty. Each step catches and logs its own exceptions, so a
 * failure passes on to the next step, and the result may stay empty.
 */
using System;
using System.DirectoryServices.AccountManagement;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using App.Strings;
using Common.Logging;
using Dalnerix.SSO.Client.Communication;
using System.Linq;

namespace AutoLogonTokens
{
    /// <summary>
    /// Methods related to application
    /// </summary>
    internal static class MachineSid
    {
        #region Constructors and Destructors

        static MachineSid()
        {
            // The logger is assigned first because ResolveDomainSid logs through it.
            Log = LogManager.GetLogger(typeof(MachineSid));
            domainSid = ResolveDomainSid();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets DomainSID for machine
        /// </summary>
        public static string GetSid()
        {
            return domainSid;
        }

        #endregion

        #region Static Fields

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILog Log;

        /// <summary>
        /// The domain SID of the machine.
        /// </summary>
        private static readonly String domainSid;

        #endregion

        #region Methods

        /// <summary>
        /// Resolves the domain SID of the machine.
        /// </summary>
        /// <returns>The domain SID, or an empty string.</returns>
        private static String ResolveDomainSid()
        {
            String domainSID = String.Empty;
            try
            {
                String referencedDomain;
                short type;
                // The machine name is passed both as the system to query and as the account to
                // look up.
                LookupAccountName(Environment.MachineName, Environment.MachineName, out domainSID, out referencedDomain, out type);
                Log.DebugFormat(
                    StringDecoder.GetString15(), 
                    Environment.MachineName, 
                    Environment.MachineName, 
                    domainSID);
            }
            catch (Exception exception)
            {
                Log.Error(StringDecoder.GetString16(), exception);
            }

            // Reached when the native lookup failed, in which case domainSID still holds the value
            // LookupAccountName set before calling the native method.
            if (String.IsNullOrEmpty(domainSID))
            {
                try
                {
                    var builtinAdmins = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                    // First throws when no member matches the pattern; that exception is caught
                    // below and leaves domainSID unchanged. AccountDomainSid keeps only the domain
                    // part of the matching member's SID.
                    domainSID = GroupPrincipal.FindByIdentity(new PrincipalContext(ContextType.Machine), builtinAdmins.Value).Members.First(
                        x => Regex.IsMatch(x.Sid.ToString(), StringDecoder.GetString99(), RegexOptions.IgnoreCase)).Sid.AccountDomainSid.ToString();
                }
                catch (Exception exception)
                {
                    Log.Error(StringDecoder.GetString16(), exception);
                }
            }

            if (domainSID.Length < 1)
            {
                var machine = Environment.MachineName + StringDecoder.GetString17();
                try
                {
                    // If the translated SID has no account domain part, AccountDomainSid is null,
                    // and the resulting exception is caught and logged.
                    domainSID = GetOwnSID(machine).AccountDomainSid.ToString();
                    Log.DebugFormat(StringDecoder.GetString18(), machine, domainSID);
                }
                catch (Exception exception)
                {
                    Log.Error(StringDecoder.GetString19(), exception);
                }
            }

            return domainSID;
        }

        /// <summary>
        /// The get own sis.
        /// </summary>
        /// <param name="strAccountName">
        /// The str account name.
        /// </param>
        /// <returns>
        /// The <see cref="SecurityIdentifier"/>.
        /// </returns>
        private static SecurityIdentifier GetOwnSID(String strAccountName)
        {
            var account = new NTAccount(strAccountName);
            return (SecurityIdentifier)account.Translate(typeof(SecurityIdentifier));
        }

        /// <summary>
        /// Looks up the SID and the referenced domain of an account.
        /// </summary>
        /// <param name="lpSystemName">The system name.</param>
        /// <param name="lpAccountName">The account name.</param>
        /// <param name="strSid">The SID of the account.</param>
        /// <param name="referencedDomainName">The referenced domain name.</param>
        /// <param name="peUse">The SID type.</param>
        private static void LookupAccountName(
            string lpSystemName, 
            string lpAccountName, 
            out string strSid, 
            out string referencedDomainName, 
            out short peUse)
        {
            // Calls the native lookup twice. The first call passes a zero SID pointer and no name
            // buffer, so it can only report sizes. The second call uses buffers of those reported
            // sizes.
            int referencedDomainNameSize = 256;

            strSid = StringDecoder.GetString20();
            referencedDomainName = StringDecoder.GetString20();
            peUse = 0;
            int sidC = 0;
            IntPtr sid = IntPtr.Zero;
            int ans =
                AccountNativeMethods.LookupAccountName(
                    lpSystemName, 
                    lpAccountName, 
                    sid, 
                    ref sidC, 
                    null, 
                    ref referencedDomainNameSize, 
                    ref peUse);

            // A failed first call is expected. Only error 122 leads to the sized second call; any
            // other code is logged and leaves the out values as set above.
            if (ans == 0)
            {
                int retVal = Marshal.GetLastWin32Error();
                if (122 == retVal)
                {
                    var refName = new StringBuilder(referencedDomainNameSize);
                    sid = Marshal.AllocHGlobal(sidC);
                    ans =
                        AccountNativeMethods.LookupAccountName(
                            lpSystemName, 
                            lpAccountName, 
                            sid, 
                            ref sidC, 
                            refName, 
                            ref referencedDomainNameSize, 
                            ref peUse);
                    if (ans != 0)
                    {
                        // The native SID bytes are copied into a managed array so
                        // SecurityIdentifier can render them in string form.
                        var sidArray = new byte[sidC];
                        referencedDomainName = refName.ToString();
                        Marshal.Copy(sid, sidArray, 0, sidC);
                        var SID = new SecurityIdentifier(sidArray, 0);
                        strSid = SID.ToString();
                    }
                }
                else
                {
                    Log.Error(retVal);
                }
            }

            // sid is still IntPtr.Zero unless the buffer was allocated, and freeing IntPtr.Zero
            // does nothing.
            Marshal.FreeHGlobal(sid);
        }
        #endregion
    }
}
