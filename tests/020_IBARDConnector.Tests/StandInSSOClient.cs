/*
 * Plays both the SSO factory and the client it creates, so a single object records every call in
 * order. The address lookups hand back loopback addresses for the test's HTTP and RSync ports.
 * AuthenticateEx signs any user on with the fixed ticket "TGT-1". Every other member throws
 * NotSupportedException, so a call the tests do not expect fails at once.
 */
using System;
using System.Collections.Generic;
using Dalnerix.SSO.Client;
using Dalnerix.SSO.Client.Communication.Responses.SSO;

namespace IBARDConnector.Tests
{
    /// <summary>
    /// Stands in for the sign-on client, whose service addresses are hidden strings: it names the
    /// test's own servers on 127.0.0.1 and signs any user on with a fixed ticket.
    /// </summary>
    internal sealed class StandInSSOFactory : ISSOFactory, ISSOClient
    {
        /// <summary>
        /// The Ws, Downloader and PublicApi lists share the HTTP port and differ only in their path
        /// prefix; Rsync uses the TCP port.
        /// </summary>
        private readonly AddresingServiceses _addresses;
        /// <summary>
        /// Entries read "ga", "addresses" and "login" followed by their arguments, in call order.
        /// </summary>
        public List<string> Calls { get; } = new List<string>();

        public StandInSSOFactory(int httpPort, int rsyncPort)
        {
            _addresses = new AddresingServiceses
            {
                Ws = Address("http", httpPort, "/ws/"),
                Downloader = Address("http", httpPort, "/dl/"),
                PublicApi = Address("http", httpPort, "/api/"),
                Rsync = Address("tcp", rsyncPort, "")
            };
        }

        /// <summary>
        /// Builds a list with one loopback entry and the port as a string; RSyncExecutor is also
        /// given such a list directly.
        /// </summary>
        public static List<AddresingService> Address(string proto, int port, string uri)
        {
            return new List<AddresingService> { new AddresingService { Proto = proto, Host = "127.0.0.1", Port = port.ToString(), Uri = uri } };
        }

        /// <summary>
        /// Create returns this same object, so calls made through the client land in the factory's
        /// Calls list too.
        /// </summary>
        public ISSOClient Create() => this;

        public IList<AddresingService> GetAddressingService(string serviceName)
        {
            Calls.Add("ga " + serviceName);
            // The returned address is never contacted, because GetAddresses ignores its
            // addressing-service argument.
            return Address("http", 1, "/ga");
        }

        public AddresingServiceses GetAddresses(VersionInfo versionInfo, Uri addressingService)
        {
            // Only the service name from the version info is recorded.
            Calls.Add("addresses " + versionInfo.Service);
            return _addresses;
        }

        public IAuthResult AuthenticateEx(string initValue, string username, char[] password)
        {
            Calls.Add("login " + username + " " + initValue);
            // The init value, the rid, is carried into the session parameters next to the fixed
            // ticket that the login request sends as tgt.
            return new Result { SessionParameters = new SSOSessionParameters("TGT-1", "hash", initValue) };
        }

        private sealed class Result : IAuthResult
        {
            public ISSOSessionParameters SessionParameters { get; set; }
            public string AutologonToken { get; set; }
        }

        /// <summary>
        /// The remaining members throw so that any unexpected use of the client fails the test.
        /// </summary>
        public void InitTrace(string configFile) => throw new NotSupportedException();
        public void SetLanguage(string lang) => throw new NotSupportedException();
        public void AddRawAppCertificate(byte[] certFile, char[] password) => throw new NotSupportedException();
        public void AddRawAppCertificateMem(int certFilePtr, int certLength, int passwordPtr) => throw new NotSupportedException();
        public void AddAppCertificate(string filePath, char[] password) => throw new NotSupportedException();
        public string InitAuthentication() => throw new NotSupportedException();
        public IAuthResult Authenticate(string username, char[] password) => throw new NotSupportedException();
        public string AuthenticateJSON(string username, char[] password) => throw new NotSupportedException();
        public string AuthenticateJSONMem(string username, int passwordPtr) => throw new NotSupportedException();
        public IAuthResult AuthenticateNoEncryption(string initValue, string username, char[] password) => throw new NotSupportedException();
        public string AuthenticateExJSON(string initValue, string username, char[] password) => throw new NotSupportedException();
        public string PreAuthenticateFromTokenEx(string initValue, string username, string autoLogonToken) => throw new NotSupportedException();
        public IAuthResult AuthenticateFromTokenNoEncryption(string initValue, string oldAutologonToken, string autologonToken) => throw new NotSupportedException();
        public string PreAuthenticateFromTokenNoEncryption(string initValue, string autoLogonToken) => throw new NotSupportedException();
        public string PreAuthenticateFromToken(string username, string autoLogonToken) => throw new NotSupportedException();
        public string AuthenticateFromTokenExJSON(string initValue, string oldAutologonToken, string autoLoginToken) => throw new NotSupportedException();
        public IAuthResult AuthenticateFromTokenEx(string initValue, string oldAutoLogonToken, string autoLoginToken) => throw new NotSupportedException();
        public string AuthenticateFromTokenJSON(string oldAutologonToken, string autoLoginToken) => throw new NotSupportedException();
        public IAuthResult AuthenticateFromToken(string oldAutoLogonToken, string autoLoginToken) => throw new NotSupportedException();
        public bool AuthenticateLocally(string username, char[] password, string autoLogonToken) => throw new NotSupportedException();
        public void KillSession(ISSOSessionParameters sessionParameters) => throw new NotSupportedException();
        public void KillSessionJSON(string packedSessionParameters) => throw new NotSupportedException();
        public string GetVersion() => throw new NotSupportedException();
        public string GetRedirectionUrl(ISSOSessionParameters sessionParameters, string redirectUrl) => throw new NotSupportedException();
        public string GetRedirectionUrlJSON(string packedSessionParameters, string redirectUrl) => throw new NotSupportedException();
        public string GetRedirectionUrlEx(string initValue, ISSOSessionParameters sessionParameters, string redirectUrl) => throw new NotSupportedException();
        public string CreateForkToken(ISSOSessionParameters sessionParameters, string applicationTag) => throw new NotSupportedException();
        public ISSOSessionParameters AttachRidToSession(ISSOSessionParameters sessionParameters, string rid) => throw new NotSupportedException();
        public int GetLastErrorCode() => throw new NotSupportedException();
        public string GetLastErrorMessage() => throw new NotSupportedException();
        public string EncryptToken(string autoLogonToken) => throw new NotSupportedException();
    }
}
