/*
 * Exception for a failed web request that may hold the HTTP status code and raw response text, and
 * appends both to the base message on separate lines.
 */
using System.Net;
using System.Text;

namespace TorvoVel.Exception
{
    public class WebRequestException : WelbelioException
    {
        public HttpStatusCode? HttpStatusCode { get; private set; }
        public string RawResponse { get; private set; }

        public override string Message
        {
            get
            {
                var sb = new StringBuilder(base.Message);
                sb.AppendLine();
                if (HttpStatusCode.HasValue)
                {
                    // Prints the status name and its number, e.g. "StatusCode: NotFound (404)";
                    // the line is skipped when no code was given.
                    sb.AppendFormat("StatusCode: {0} ({1})", HttpStatusCode, (int)HttpStatusCode.Value);
                    sb.AppendLine();
                }

                // Always present, and prints "null" when no raw response was stored.
                sb.AppendFormat("RawResponse: {0}", RawResponse ?? "null");
                sb.AppendLine();
                return sb.ToString();
            }
        }

        /// <summary>
        /// Constructors without the status and response leave both null.
        /// </summary>
        public WebRequestException() { }
        public WebRequestException(string message) : base(message) { }
        public WebRequestException(string message, System.Exception innerException) : base(message, innerException) { }

        public WebRequestException(string message, System.Exception innerException, HttpStatusCode? statusCode, string rawResponse) : base(message, innerException)
        {
            HttpStatusCode = statusCode;
            RawResponse = rawResponse;
        }
    }
}
