/*
 * Describes a failed API call: ApiCallException extends WebRequestException with optional response
 * details (request id, error code, error messages, headers) and request details (method, URI,
 * payload). Message appends the response fields to the base text, which already holds the status
 * code and raw response. ToString appends a formatted request block. Neither of them prints the
 * headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace TorvoVel.Exception
{
    public class ApiCallException : WebRequestException
    {
        public ApiResponseDetails ResponseDetails { get; private set; }
        public ApiRequestDetails RequestDetails { get; private set; }

        public override string Message
        {
            get
            {
                var stringBuilder = new System.Text.StringBuilder(base.Message);

                // Wyjątek nie zawiera szczegółów na temat odpowiedzi, by wyświetlić dodatkowe informacje.
                if (ResponseDetails == null)
                    return stringBuilder.ToString();

                // Null fields print as the word "null" so each line keeps its label.
                stringBuilder.AppendLine("RequestId: " + (ResponseDetails.RequestId ?? "null"));
                stringBuilder.AppendLine("RequestDetails: " + (RequestDetails?.ToString() ?? "null"));
                stringBuilder.AppendLine("ErrorCode: " + (ResponseDetails.ErrorCode ?? "null"));

                // The == true test treats a null message list like an empty one, so the error
                // heading appears only when there is at least one message.
                if (ResponseDetails.ErrorMessages?.Any() == true)
                {
                    stringBuilder.AppendLine("Wywołanie API zwróciło błędy:");
                    foreach (var message in ResponseDetails.ErrorMessages)
                    {
                        stringBuilder.AppendLine("\t" + message);
                    }
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Depends only on RequestDetails, so the request block is printed here even when
        /// ResponseDetails is null.
        /// </summary>
        public override string ToString()
        {
            // Wyjątek nie został poprawnie zainicjalizowany.
            if (RequestDetails == null) return base.ToString();

            var sb = new StringBuilder();
            sb.AppendLine(base.ToString());
            sb.AppendLine();
            sb.AppendLine("Request:");
            sb.AppendLine(RequestDetails.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Leaves both detail objects null, so Message adds nothing beyond the base text and
        /// ToString falls back to the base.
        /// </summary>
        public ApiCallException(string message) : base(message) { }

        public ApiCallException(string message, System.Exception innerException, HttpStatusCode? statusCode, string rawResponse, ApiResponseDetails responseDetails, ApiRequestDetails requestDetails) 
            : base(message, innerException, statusCode, rawResponse)
        {
            ResponseDetails = responseDetails;
            RequestDetails = requestDetails;
        }
    }

    public class ApiResponseDetails
    {
        public string RequestId { get; private set; }
        public string ErrorCode { get; private set; }
        public IEnumerable<string> ErrorMessages { get; private set; }
        public Dictionary<string, string> Headers { get; private set; }

        /// <summary>
        /// Shortcut for a response known only by its error messages; request id, error code and
        /// headers stay null.
        /// </summary>
        public ApiResponseDetails(IEnumerable<string> errorMessages) : this(null, null, errorMessages, null)
        { }

        public ApiResponseDetails(string requestId, string errorCode, IEnumerable<string> errorMessages, Dictionary<string, string> headers)
        {
            RequestId = requestId;
            ErrorCode = errorCode;
            ErrorMessages = errorMessages;
            Headers = headers;
        }
    }

    public class ApiRequestDetails
    {
        public string Uri { get; }
        public string Method { get; }
        public string Payload { get; }

        public ApiRequestDetails(string uri, string method, string payload)
        {
            Uri = uri;
            Method = method;
            Payload = payload;
        }

        /// <summary>
        /// Produces two lines, such as "GET: /orders" then "Payload: ", where a null payload leaves
        /// the label empty.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine(Method + ": " + Uri);
            sb.AppendLine("Payload: " + Payload);
            return sb.ToString();
        }
    }
}
