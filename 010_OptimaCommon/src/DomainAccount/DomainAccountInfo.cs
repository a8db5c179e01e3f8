/*
 * Describes a Windows domain account by domain and user name, optionally with its user principal
 * name, and checks it against Active Directory. Instances come from the constructor, from TryParse
 * of "name@domain" or "DOMAIN\name" text, or from GetCurrentUserInfo for the signed-in user.
 * CheckAccountExists and GetSid both go through GetPrincipal, which opens a domain context and
 * looks the account up. A lookup by SAM account name stores the UPN it finds, so a later lookup on
 * the same instance searches by UPN instead.
 */
using System;
using System.Linq;
using System.DirectoryServices.AccountManagement;
using Optima.Common.Helpers;

namespace Optima.Common.DomainAccount
{
    public class DomainAccountInfo
    {
        private readonly string domainName_;
        private readonly string userName_;
        private string userPrincipalName_;

        public DomainAccountInfo(string domainName, string userName)
        {
            this.domainName_ = string.Empty;
            this.userName_ = string.Empty;
            this.domainName_ = domainName;
            this.userName_ = userName;
        }

        public string DomainName
        {
            get
            {
                return this.domainName_;
            }
        }

        public string UserName
        {
            get
            {
                return this.userName_;
            }
        }

        public string UserPrincipalName
        {
            get
            {
                return this.userPrincipalName_;
            }
        }

        public bool CheckAccountExists()
        {
            using (Principal principal = GetPrincipal())
            {
                return principal != null;
            }
        }

        public string GetSid()
        {
            using (Principal principal = GetPrincipal())
            {
                // An empty string stands both for a missing account and for a domain server that
                // could not be reached.
                return principal != null ? principal.Sid.ToString() : string.Empty;
            }
        }

        public static DomainAccountInfo GetCurrentUserInfo()
        {
            string domainName = Environment.UserDomainName;
            // An empty domain, or one equal to the machine name in any letter case, is treated as
            // a local rather than a domain logon, so null is returned.
            if (!string.IsNullOrEmpty(domainName) && !string.Equals(domainName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                return new DomainAccountInfo(domainName, Environment.UserName);
            }
            return null;
        }

        public static bool TryParse(string domainUserName, out DomainAccountInfo domainAccountInfo)
        {
            string domainName = string.Empty;
            string userName = string.Empty;
            string userPrincipalName = string.Empty;

            if (!string.IsNullOrEmpty(domainUserName))
            {
                // "name@corp" splits into exactly two parts, giving domain "corp", user "name" and
                // the whole text as UPN; text that also has a backslash, or has two or more "@",
                // is rejected.
                string[] parts = domainUserName.Split(new char[] { '@' });
                if (parts.Length == 2)
                {
                    if (!domainUserName.Contains(@"\"))
                    {
                        domainName = parts[1];
                        userName = parts[0];
                        userPrincipalName = domainUserName;
                    }
                }
                else
                {
                    if (parts.Length == 1)
                    {
                        // Only reached when there is no "@": "CORP\name" gives domain "CORP" and
                        // user "name" with no UPN, while zero or several backslashes fail.
                        parts = domainUserName.Split(new char[] { '\\' });
                        if (parts.Length == 2)
                        {
                            domainName = parts[0];
                            userName = parts[1];
                        }
                    }
                }
            }

            // Empty halves such as "name@" or "\name" leave one name empty and make the parse
            // fail.
            if (!string.IsNullOrEmpty(domainName) && !string.IsNullOrEmpty(userName))
            {
                domainAccountInfo = new DomainAccountInfo(domainName, userName);
                domainAccountInfo.userPrincipalName_ = userPrincipalName;
                return true;
            }
            else
            {
                domainAccountInfo = null;
                return false;
            }
        }

        private Principal GetPrincipal()
        {
            if (!string.IsNullOrEmpty(this.DomainName) && !string.IsNullOrEmpty(this.UserName))
            {
                // Only PrincipalServerDownException is caught and turned into a null result; any
                // other directory error reaches the caller.
                try
                {
                    using (PrincipalContext ctx = new PrincipalContext(ContextType.Domain, this.DomainName))
                    {
                        Principal principal;
                        if (this.UserPrincipalName.IsNullOrEmpty())
                        {
                            // After a successful SAM lookup the account's UPN is stored, so the
                            // next call on this instance searches by UPN instead.
                            principal = Principal.FindByIdentity(ctx, IdentityType.SamAccountName, this.UserName);
                            if (principal != null)
                                this.userPrincipalName_ = principal.UserPrincipalName;
                        }
                        else
                        {
                            principal = Principal.FindByIdentity(ctx, IdentityType.UserPrincipalName, this.UserPrincipalName);
                        }
                        return principal;
                    }
                }
                catch (PrincipalServerDownException)
                { }
            }
            return null;
        }
    }
}
