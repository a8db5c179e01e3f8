using System;
using RestSharp;

namespace AutoLogonTokens
{
    /// <summary>
    /// Rest request factory.
    /// </summary>
    abstract class RequestBuilderBase
    {
        /// <summary>
        /// Create request.
        /// </summary>
        /// <param name="sufix">Sufix url.</param>
        /// <param name="method">Http method.</param>
        /// <returns>request.</returns>
        protected IRestRequest CreateRequest(string sufix, Method method = Method.GET)
        {
            // The suffix must be relative; an absolute URI string makes the Uri constructor throw.
            return new RestRequest(new Uri(sufix, UriKind.Relative), method);
        }
    }
}
