using System.Linq;
using System.Net;
using App.Strings;
using Dalnerix.SSO.Client.Exceptions.CSM;
using RestSharp;

namespace AutoLogonTokens
{
    /// <summary>
    /// Base rest response handler.
    /// </summary>
    abstract class BaseResponseHandler : IResponseHandler
    {

        /// <summary>
        /// Expected status codes.
        /// </summary>
        private readonly HttpStatusCode[] expexted = {HttpStatusCode.OK, HttpStatusCode.NoContent, HttpStatusCode.NotModified};

        /// <summary>
        /// Validate response which is not successful.
        /// </summary>
        /// <param name="response">response.</param>
        protected abstract void ValidateResponse(IRestResponse response);

        /// <summary>
        /// Handle response.
        /// </summary>
        /// <param name="response">response.</param>
        public void HandleResponse(IRestResponse response)
        {
            // Success requires both no transport exception and a status of 200, 204 or 304. A 304
            // counts as success, so a caller may receive no data.
            if (IsSuccessful(response))
            {
                return;
            }

            // A 413 is always reported as an invalid avatar, before the subclass sees the
            // response, whatever body it carries.
            if (response.StatusCode == HttpStatusCode.RequestEntityTooLarge)
            {
				throw new InvalidAvatarException(StringDecoder.GetString100());
            }

            // Every other failure is left to the subclass, which may throw or may return without
            // throwing.
            ValidateResponse(response);
        }

        /// <summary>
        /// Determine if response is valid.
        /// </summary>
        /// <param name="response">response.</param>
        /// <returns>True if response is valid.</returns>
        private bool IsSuccessful(IRestResponse response)
        {
            return response.ErrorException == null && expexted.Contains(response.StatusCode);
        }
    }
}
