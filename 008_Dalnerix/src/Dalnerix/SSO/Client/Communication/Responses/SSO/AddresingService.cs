/*
 * Holds a JSON-bound description of a service endpoint in four string properties: proto, host,
 * port and uri. Each property is mapped to the lowercase JSON name in its JsonProperty attribute
 * and backed by a plain field with no validation.
 */
namespace Dalnerix.SSO.Client.Communication.Responses.SSO
{
    /// <summary>
    /// connect uri service params.
    /// </summary>
    public class AddresingService
    {
        private string _proto;
        [Newtonsoft.Json.JsonProperty("proto")]
        public string Proto
        {
            get { return _proto; }
            set { _proto = value; }
        }

        private string _host;
        [Newtonsoft.Json.JsonProperty("host")]
        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }

        /// <summary>
        /// Port is kept as a string, so a non-numeric value deserializes without error.
        /// </summary>
        private string _port;
        [Newtonsoft.Json.JsonProperty("port")]
        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        private string _uri;
        [Newtonsoft.Json.JsonProperty("uri")]
        public string Uri
        {
            get { return _uri; }
            set { _uri = value; }
        }
    }
}
