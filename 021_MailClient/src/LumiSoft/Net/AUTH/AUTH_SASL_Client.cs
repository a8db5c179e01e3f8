// Stands in for the LumiSoft.Net SASL client mechanisms the mail classes authenticate with; each hands on to the
// MailKit SASL mechanism of the same name.
using System;
using System.Net;
using MailKit.Security;

namespace LumiSoft.Net.AUTH
{
    /// <summary>
    /// Holds the credentials shared by every mechanism wrapper and leaves each subclass to give its
    /// mechanism name and to build the matching MailKit mechanism on demand.
    /// </summary>
    public abstract class AUTH_SASL_Client
    {
        protected AUTH_SASL_Client(string userName, string password)
        {
            // A null user name is refused at once, while a null password is stored as an empty
            // string, so no subclass ever hands null on to a NetworkCredential or to the OAuth2
            // mechanism.
            if (userName == null)
                throw new ArgumentNullException("userName");
            UserName = userName;
            Password = password ?? "";
        }

        /// <summary>The IANA name of the mechanism (PLAIN, LOGIN, CRAM-MD5 ...).</summary>
        public abstract string Name { get; }

        public string UserName { get; private set; }

        /// <summary>
        /// Protected so only the mechanism wrappers read it; the XOAUTH2 wrapper stores its access
        /// token here.
        /// </summary>
        protected string Password { get; private set; }

        /// <summary>
        /// IMAP_Client.Authenticate calls this once per login; each call builds a new MailKit
        /// mechanism from UserName and Password, so a wrapper can be reused for another connection.
        /// </summary>
        internal abstract SaslMechanism ToMailKit();
    }

    public class AUTH_SASL_Client_Plain : AUTH_SASL_Client
    {
        public AUTH_SASL_Client_Plain(string userName, string password) : base(userName, password)
        {
        }

        public override string Name
        {
            get { return "PLAIN"; }
        }

        internal override SaslMechanism ToMailKit()
        {
            return new SaslMechanismPlain(new NetworkCredential(UserName, Password));
        }
    }

    public class AUTH_SASL_Client_Login : AUTH_SASL_Client
    {
        public AUTH_SASL_Client_Login(string userName, string password) : base(userName, password)
        {
        }

        public override string Name
        {
            get { return "LOGIN"; }
        }

        internal override SaslMechanism ToMailKit()
        {
            return new SaslMechanismLogin(new NetworkCredential(UserName, Password));
        }
    }

    public class AUTH_SASL_Client_CramMd5 : AUTH_SASL_Client
    {
        public AUTH_SASL_Client_CramMd5(string userName, string password) : base(userName, password)
        {
        }

        public override string Name
        {
            get { return "CRAM-MD5"; }
        }

        internal override SaslMechanism ToMailKit()
        {
            return new SaslMechanismCramMd5(new NetworkCredential(UserName, Password));
        }
    }

    public class AUTH_SASL_Client_DigestMd5 : AUTH_SASL_Client
    {
        /// <summary>MailKit takes the service (protocol) and server names from the client the mechanism runs on.</summary>
        public AUTH_SASL_Client_DigestMd5(string protocol, string server, string userName, string password) : base(userName, password)
        {
        }

        public override string Name
        {
            get { return "DIGEST-MD5"; }
        }

        internal override SaslMechanism ToMailKit()
        {
            return new SaslMechanismDigestMd5(new NetworkCredential(UserName, Password));
        }
    }

    /// <summary>XOAUTH2: the password is the OAuth2 access token.</summary>
    public class AUTH_SASL_Client_OAUTH2 : AUTH_SASL_Client
    {
        public AUTH_SASL_Client_OAUTH2(string userName, string accessToken) : base(userName, accessToken)
        {
        }

        public override string Name
        {
            get { return "XOAUTH2"; }
        }

        internal override SaslMechanism ToMailKit()
        {
            // Unlike the other wrappers, the OAuth2 mechanism takes the user name and token as two
            // strings instead of a NetworkCredential.
            return new SaslMechanismOAuth2(UserName, Password);
        }
    }
}
