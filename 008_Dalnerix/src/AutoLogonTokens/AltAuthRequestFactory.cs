/*
 * Builds the RestSharp requests for the alternative-token login flow: two POST requests whose
 * bodies are JSON documents, and one GET request for a resource addressed by an alt value. Each
 * method fills a request DTO, serializes it with Newtonsoft.Json and passes a relative resource
 * path to RequestBuilderBase.CreateRequest. The base URL must therefore come from the client that
 * executes the request.
 */
using App.Strings;
using Dalnerix.SSO.Client.Communication.Requests.SSO;
using RestSharp;

namespace AutoLogonTokens
{
    /// <summary>
    /// http request factory.
    /// </summary>
    class AltAuthRequestFactory : RequestBuilderBase
    {
        /// <summary>
        /// Create preLogin request.
        /// </summary>
        /// <param name="rid">rid.</param>
        /// <param name="alt">alt.</param>
        /// <param name="uuid">uuid.</param>
        /// <returns>http request.</returns>
        public IRestRequest CreatePreLoginAltRequest(string rid, string alt, string uuid)
        {
            // The pre-login body nests rid, alt and uuid in one authentication object, and none of
            // the arguments is checked here.
            var request = new PreLoginAltAuthenticationDataRequest
            {
                PreLoginAltAuthenticateData = new PreLoginAltAuthenticateData
                {
                    Rid = rid,
                    Alt = alt,
                    Uuid = uuid
                }
            };

            var requestContentBody = Newtonsoft.Json.JsonConvert.SerializeObject(request);

            // RestSharp uses the name of a RequestBody parameter as the body's content type, so
            // the decoded string passed here serves as that type rather than as a field name.
            return CreateRequest(StringDecoder.GetString115(), Method.POST).AddParameter(
                StringDecoder.GetString87(),
                requestContentBody,
                ParameterType.RequestBody);
        }

        /// <summary>
        /// Create login request.
        /// </summary>
        /// <param name="oldAlt">old alt.</param>
        /// <param name="alt">alt.</param>
        /// <param name="rid">rid.</param>
        /// <param name="uuid">device uuid.</param>
        /// <param name="type">device type.</param>
        /// <returns>http request.</returns>
        public IRestRequest CreateLoginAltRequest(string oldAlt, string alt, string rid, string uuid, string type)
        {
            // All five arguments are strings, so swapping oldAlt, alt and rid at a call site
            // compiles silently; the parameter order also differs from the order of the DTO
            // fields.
            var request = new LoginAltAuthenticationDataRequest
                {
                    LoginAltAuthenticateData = new LoginAltAuthenticateData
                    {
                        Rid = rid,
                        OldAlt = oldAlt,
                        Alt = alt
                    },
                    LoginAltDeviceData = new LoginAltDeviceData
                    {
                        Type = type,
                        Uuid = uuid
                    }
                };

            var requestContentBody = Newtonsoft.Json.JsonConvert.SerializeObject(request);

            return CreateRequest(StringDecoder.GetString116(), Method.POST).AddParameter(
                StringDecoder.GetString87(),
                requestContentBody,
                ParameterType.RequestBody);
        }

        /// <summary>
        /// Create request for resource identified by alt.
        /// </summary>
        /// <param name="sAlt">alt.</param>
        /// <returns>http request.</returns>
        public IRestRequest CreateResourceRequest(string sAlt)
        {
            // sAlt is inserted into the decoded format string by string.Format without URL
            // encoding, and the GET request carries no body.
            return CreateRequest(string.Format(StringDecoder.GetString117(), StringDecoder.GetString118(), sAlt), Method.GET);
        }
    }
}
