/*
 * Turns unsuccessful SSO responses into client exceptions, and BaseResponseHandler calls it only
 * after its own success and 413 checks. A transport exception or an unreadable body ends in
 * SSOUnexpectedErrorException. A body that holds an error object is mapped by its code to a
 * specific exception.
 */
using App.Strings;
using AutoLogonTokens;
using Common.Logging;
using Dalnerix.SSO.Client.Exceptions.SSO;
using Dalnerix.SSO.Client.Communication.Responses;
using Newtonsoft.Json;
using RestSharp;

namespace ErrorHandlers
{
    /// <summary>
    /// sso service errors handler.
    /// </summary>
    class SsoErrorHandler : BaseResponseHandler
    {
        /// <summary>
        /// logger.
        /// </summary>
        private readonly ILog _logger;

        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="logger">logger.</param>
        public SsoErrorHandler(ILog logger)
        {
            _logger = logger;
        }

        /// <seealso cref="BaseResponseHandler.ValidateResponse"/>
        protected override void ValidateResponse(IRestResponse response)
        {

            // BaseResponseHandler treats any ErrorException as unsuccessful, so transport failures
            // arrive here and are reported before the body is parsed.
            if (response.ErrorException != null)
            {
                throw new SSOUnexpectedErrorException(StringDecoder.GetString146(), response.ErrorException);
            }

            ErrorResponse csmResponse;

            try
            {
                csmResponse = JsonConvert.DeserializeObject<ErrorResponse>(response.Content);
            }
            catch (System.Exception ex)
            {
                // The message carries the HTTP status, and the parse exception is kept as the
                // inner exception.
                throw new SSOUnexpectedErrorException(StringDecoder.GetString147() + response.StatusCode.ToString(), ex);
            }

            // A null result from an empty body carries no service error, so it passes.
            if (csmResponse != null && csmResponse.Error != null)
            {
                var error = csmResponse.Error;

                _logger.ErrorFormat(StringDecoder.GetString145(), response.ErrorException, error.Message,
                                        error.Code);
                // The codes match those in ServiceInvoker.SendAndValidate: 1 is unauthorized, 2 is
                // a redirect, 12 and 13 are invalid credentials, and 17 is a temporary block. Any
                // other code, such as 500, becomes SSOUnexpectedErrorException with the error
                // attached.
                switch (csmResponse.Error.Code)
                {
                    case 1:
                        throw new UnauthorizedOperationException();
                    case 2:
                        // HandleRedirect throws on both of its paths, so code 2 also ends in an
                        // exception.
                        HandleRedirect(csmResponse.Error);
                        return;
                    case 12:
                        throw new InvalidCredentialsException();
                    case 13:
                        throw new InvalidCredentialsException();
                    case 17:
                        throw new AccountTemporaryBlockedException();
                    default:
                        throw new SSOUnexpectedErrorException(csmResponse.Error.Message, csmResponse.Error);
                }
            }
        }

        /// <summary>
        /// Handle redirect.
        /// </summary>
        /// <param name="response">error.</param>
        private static void HandleRedirect(Error response)
        {
            // Params is checked for null first because the error object may lack them. Without the
            // key, or with any other value, the result is UnauthorizedOperationException.
            if (response.Params != null && response.Params.ContainsKey(StringDecoder.GetString64()) && response.Params[StringDecoder.GetString64()] == StringDecoder.GetString65())
            {
                throw new RidExpiredException();
            }
            throw new UnauthorizedOperationException();
        }
    }
}
