namespace Dalnerix.SSO.Client.Communication.Responses.SSO
{
    using Newtonsoft.Json;
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// This class mirrors server side capable session creation parameters and can be used to serialize client SSO session parameters.
    /// </summary>
    [Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E19")]
    [ComVisible(true)]
    [Obfuscation(Exclude = true)]
    public class SSOSessionParameters : ISSOSessionParameters
    {
        /// <summary>
        /// The Technology Granting Ticket
        /// </summary>
        [JsonProperty]
        public string Tgt { get; private set; }

        /// <summary>
        /// User Hash issued by SSO server.
        /// </summary>
        [JsonProperty]
        public string UserHash { get; private set; }

        /// <summary>
        /// CSM Resource ID (User representation).
        /// </summary>
        [JsonProperty]
        public string Rid { get; private set; }

        /// <summary>
        /// Private constructor kept for serialization.
        /// </summary>
        private SSOSessionParameters()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tgt">The TGT.</param>
        /// <param name="userHash">The user hash.</param>
        /// <param name="rid">The RID.</param>
        public SSOSessionParameters(string tgt, string userHash, string rid)
        {
            // Full form with user hash and resource ID.
            this.Tgt = tgt;
            this.UserHash = userHash;
            this.Rid = rid;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tgt">The TGT.</param>
        /// <param name="rid">The RID.</param>
        public SSOSessionParameters(string tgt, string rid)
        {
            // UserHash stays null in this form.
            this.Tgt = tgt;
            this.Rid = rid;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tgt">The TGT.</param>
        public SSOSessionParameters(string tgt)
        {
            // UserHash and Rid stay null in this form.
            this.Tgt = tgt;
        }

        /// <summary>
        /// Output as base64 encoded JSON.
        /// </summary>
        /// <returns>A base64 encoded string represeting the object.</returns>
        public override string ToString()
        {
            // Base64 over UTF-8 JSON, so the value can be sent as plain ASCII text.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this, Formatting.None)));
        }
    }
}
