/*
 * Reads the session id from the reply's sessionId field.
 */
using RestSharp.Deserializers;

namespace IBARDConnector.Structures
{
    class LoginResponse
    {
        [DeserializeAs(Name = "sessionId")]
        public string SessionId { get; set; }
    }
}
