namespace Dalnerix.SSO.Client.Communication.Responses.SSO
{
    using Newtonsoft.Json;
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This class represents the content of response from SSO REST Service after success of login module (logon with Technology Ticket).
    /// </summary>
    [Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E17")]
    [ComVisible(true)]
    [Obfuscation(Exclude = true)]
    internal class AuthResult : IAuthResult
    {
        /// <summary>
        /// Set only inside the assembly; the private constructor leaves room for serializers.
        /// </summary>
        public ISSOSessionParameters SessionParameters { get; internal set; }

        public string AutologonToken { get; internal set; }

        private AuthResult()
        {
        }

        internal AuthResult(string autologonToken, ISSOSessionParameters sessionParameters)
        {
            this.AutologonToken = autologonToken;
            this.SessionParameters = sessionParameters;
        }

        /// <summary>
        /// Serializes current object to JSON.
        /// </summary>
        /// <returns>JSON serialized object.</returns>
        public override string ToString()
        {
            // ToString yields compact single-line JSON of both properties.
            return JsonConvert.SerializeObject(this, Formatting.None);
        }
    }
}
