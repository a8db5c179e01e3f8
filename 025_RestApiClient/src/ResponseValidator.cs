/*
 * Checks every RestSharp response and turns a failed one into a typed exception, so callers only
 * get data from a successful call. A response counts as successful only when there is no transport
 * exception and the status is 200, 201, 204 or 304; anything else, including other 2xx codes such
 * as 202, is treated as an error whose body must be a JSON object with Code and Message. That code
 * is then mapped to one exception per service error, and every failure path ends in a throw, so a
 * return from Validate means the response was accepted.
 */
using System;
using System.Linq;
using System.Net;
using Common.Logging;
using Newtonsoft.Json;
using JetBrains.Annotations;
using RestApiClient.Communication.Response;
using RestApiClient.Exceptions;
using RestSharp;

namespace RestApiClient
{
    /// <summary>
    /// Static component for validation of responses
    /// </summary>
    internal static class ResponseValidator
    {
        /// <summary>
        /// Uses typeof(ApiClient), so validator entries share the ApiClient log category.
        /// </summary>
        private static readonly ILog ClientLog = LogManager.GetLogger(typeof(ApiClient));

        //This array represent valid Http status codes
        private static readonly HttpStatusCode[] ValidStatusCodes =
            {
                HttpStatusCode.OK,
                HttpStatusCode.NoContent,
                HttpStatusCode.NotModified,
                HttpStatusCode.Created
            };

        /// <summary>
        /// Determines whether the specified response is valid.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns>
        ///   <c>true</c> if the specified response is valid; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsValid([NotNull] IRestResponse response)
        {
            // A transport failure counts as invalid even if a status was recorded, and a response
            // that never arrived, which RestSharp reports with status 0, is not in the list
            // either.
            return response.ErrorException == null && ValidStatusCodes.Contains(response.StatusCode);
        }

        /// <summary>
        /// Validates the specified response.
        /// </summary>
        /// <exception cref="InvalidCredentialsException">Thrown in case of wrong username or password</exception>
        /// <exception cref="AccountExpiredException">Account is expired.</exception>
        /// <exception cref="AccountSuspendedException">Account is suspended.</exception>
        /// <exception cref="ServiceFoundException">Account is service found.</exception>
        /// <exception cref="MissingArsRegulationsException">Account is missing ars regulations.</exception>
        /// <exception cref="SelectedAccountBlockedException">Selected account blocked.</exception>
        /// <exception cref="SsoAccountLockedException">Sso account locked.</exception>
        /// <exception cref="TokenNotFoundException">Token not found.</exception>
        /// <exception cref="UnexpectedErrorException">Unexpected error.</exception>
        /// <exception cref="ClientVersionNotSupportedException">Client version not supported.</exception>
        /// <exception cref="ScheduleNotFoundException">Schedule not found.</exception>
        /// <exception cref="DatabaseBackupNotFoundException">Database backup not found.</exception>
        /// <exception cref="SqlInsufficientPermissionsException">SQL insufficient permissions.</exception>
        /// <exception cref="SessionLimitExceededException">Session limit exceeded.</exception>
        /// <exception cref="DatabaseBackupsNumberExceededException">Database backup number in limit exceeded.</exception>
        /// <exception cref="ServerConnectionFailedException">Server connection is not working properly</exception>
        /// <exception cref="RemoteApiAccessForbiddenException">Remote API access is disabled on server.</exception>
        /// <exception cref="SQLServerBackupDisabledException">SQL Server backup is disbaled</exception>
        /// <param name="response">The response.</param>
        public static void Validate(IRestResponse response)
        {
            // Valid responses pass through untouched; nothing here inspects their body.
            if (!IsValid(response))
            {
                // Logs the URI, the status and any transport exception before the body is
                // examined, so the original cause is kept even when the body cannot be parsed.
                ClientLog.Error($"[{response.ResponseUri}] - http status {response.StatusCode}", response.ErrorException);
                // Deserialization runs first, so an unreadable body ends in
                // UnexpectedErrorException instead of reaching the switch.
                ValidateErrorResponseCode(DeserializeErrorResponse(response));
            }
        }

        /// <summary>
        /// Validates the error response code.
        /// </summary>
        /// <exception cref="InvalidCredentialsException">Thrown in case of wrong username or password</exception>
        /// <exception cref="AccountExpiredException">Account is expired.</exception>
        /// <exception cref="AccountSuspendedException">Account is suspended.</exception>
        /// <exception cref="ServiceFoundException">Account is service found.</exception>
        /// <exception cref="MissingArsRegulationsException">Account is missing ars regulations.</exception>
        /// <exception cref="SelectedAccountBlockedException">Selected account blocked.</exception>
        /// <exception cref="SsoAccountLockedException">Sso account locked.</exception>
        /// <exception cref="TokenNotFoundException">Token not found.</exception>
        /// <exception cref="UnexpectedErrorException">Unexpected error.</exception>
        /// <exception cref="ClientVersionNotSupportedException">Client version not supported.</exception>
        /// <exception cref="ScheduleNotFoundException">Schedule not found.</exception>
        /// <exception cref="DatabaseBackupNotFoundException">Database backup not found.</exception>
        /// <exception cref="SqlInsufficientPermissionsException">SQL insufficient permissions.</exception>
        /// <exception cref="SessionLimitExceededException">Session limit exceeded.</exception>
        /// <exception cref="DatabaseBackupsNumberExceededException">Database backup number in limit exceeded.</exception>
        /// <exception cref="ServerConnectionFailedException">Server connection is not working properly</exception>
        /// <exception cref="RemoteApiAccessForbiddenException">Remote API access is disabled on server.</exception>
        /// <exception cref="SQLServerBackupDisabledException">SQL Server backup is disbaled</exception>
        /// <param name="errorResponse">The error response.</param>
        private static void ValidateErrorResponseCode(ErrorResponse errorResponse)
        {
            // The code and message are logged before the throw, since the exception carries only
            // the message.
            ClientLog.Error(string.Format("ErrorResponse [code: {0} message: {1}] ", errorResponse.Code, errorResponse.Message));

            // Example: a body of Code 112 and Message m raises SessionLimitExceededException with
            // message m; each code from 100 to 116 has its own exception.
            switch (errorResponse.Code)
            {
                case 100:
                    throw new InvalidCredentialsException(errorResponse.Message);
                case 101:
                    throw new AccountExpiredException(errorResponse.Message);
                case 102:
                    throw new AccountSuspendedException(errorResponse.Message);
                case 103:
                    throw new ServiceFoundException(errorResponse.Message);
                case 104:
                    throw new MissingArsRegulationsException(errorResponse.Message);
                case 105:
                    throw new SelectedAccountBlockedException(errorResponse.Message);
                case 106:
                    throw new SsoAccountLockedException(errorResponse.Message);
                case 107:
                    throw new TokenNotFoundException(errorResponse.Message);
                case 108:
                    throw new ClientVersionNotSupportedException(errorResponse.Message);
                case 109:
                    throw new ScheduleNotFoundException(errorResponse.Message);
                case 110:
                    throw new DatabaseBackupNotFoundException(errorResponse.Message);
                case 111:
                    throw new SqlInsufficientPermissionsException(errorResponse.Message);
                case 112:
                    throw new SessionLimitExceededException(errorResponse.Message);
                case 113:
                    throw new DatabaseBackupsNumberExceededException(errorResponse.Message);
                case 114:
                    throw new ServerConnectionFailedException(errorResponse.Message);
                case 115:
                    throw new RemoteApiAccessForbiddenException(errorResponse.Message);
                case 116:
                    throw new SQLServerBackupDisabledException(errorResponse.Message);
                // Code 500 keeps the service's message, while any unlisted code, for example 404,
                // gets an UnexpectedErrorException with no message.
                case 500:
                    throw new UnexpectedErrorException(errorResponse.Message);
                default:
                {
                        throw new UnexpectedErrorException();
                }
            }
        }

        /// <summary>
        /// Deserializes the error response.
        /// </summary>
        /// <exception cref="UnexpectedErrorException">Thrown in case of deserialization error</exception>
        /// <param name="response">The response.</param>
        /// <returns>ErrorResponse object</returns>
        private static ErrorResponse DeserializeErrorResponse(IRestResponse response)
        {
            ErrorResponse errorResponse;
            try
            {
                // The body is read as an ErrorResponse whatever its content type, so an HTML error
                // page or other non-JSON text ends in the catch below.
                errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(response.Content);
            }
            catch (Exception exc)
            {
                ClientLog.Error(exc);
                // The parse failure is logged and replaced by an UnexpectedErrorException carrying
                // only the parser's message.
                throw new UnexpectedErrorException(exc.Message);
            }

            // Parsing can succeed yet yield null, for example for a body that is just the JSON
            // literal null, so this case is checked separately, with the raw content and transport
            // error logged.
            if (errorResponse == null)
            {
                ClientLog.Error(string.Format("Failed to deserialize error response: '{0}' RestSharp error: {1}", response.Content, response.ErrorException));
                throw new UnexpectedErrorException();
            }

            return errorResponse;
        }
    }
}
