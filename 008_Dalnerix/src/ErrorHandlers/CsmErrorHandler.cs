using App.Strings;
using AutoLogonTokens;
using Common.Logging;
using Dalnerix.SSO.Client.Communication.Responses;
using Dalnerix.SSO.Client.Exceptions;
using Dalnerix.SSO.Client.Exceptions.CSM;
using Newtonsoft.Json;
using RestSharp;

namespace ErrorHandlers
{
    /// <summary>
    /// csm errors handler.
    /// </summary>
    class CsmErrorHandler : BaseResponseHandler
    {
        /// <summary>
        /// logger.
        /// </summary>
        private readonly ILog _logger;

        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="logger">logger.</param>
        public CsmErrorHandler(ILog logger)
        {
            _logger = logger;
        }

        /// <seealso cref="BaseResponseHandler.ValidateResponse"/>
        protected override void ValidateResponse(IRestResponse response)
        {
            // A response with no content type, such as a transport failure, is reported as an
            // unexpected error.
            if (response.ContentType == null)
            {
                throw new CSMUnexpectedErrorException(response.ErrorMessage);
            }

            // A response that is not JSON is ignored without an exception, and the caller then
            // receives empty data.
            if (!response.ContentType.StartsWith(StringDecoder.GetString87()))
            {
                return;
            }

            // Deserialisation errors are not caught here, so a malformed JSON error body
            // propagates as a Newtonsoft exception.
            var csmResponse = JsonConvert.DeserializeObject<ErrorResponse>(response.Content);
            // A JSON body without an error object, or an empty one, passes without an exception,
            // even though the status was not successful.
            if (csmResponse != null && csmResponse.Error != null)
            {
                var error = csmResponse.Error;

                _logger.ErrorFormat(StringDecoder.GetString145(), response.ErrorException, error.Message,
                                        error.Code);
                // Code 500 and unknown codes map to the same exception, and only codes 3, 15 and
                // 40 get their own types.
                switch (error.Code)
                {
                    case 3:
                        throw new UserNotFoundException(csmResponse.Error.Message, csmResponse.Error);
                    case 15:
                        throw new SessionExpiredException(csmResponse.Error.Message);
                    case 40:
                        throw new InvalidAvatarException(csmResponse.Error.Message, csmResponse.Error);
                    case 500:
                        throw new CSMUnexpectedErrorException(csmResponse.Error.Message, csmResponse.Error);
                    default:
                        throw new CSMUnexpectedErrorException(csmResponse.Error.Message, csmResponse.Error);

                }
            }
        }
    }
}
