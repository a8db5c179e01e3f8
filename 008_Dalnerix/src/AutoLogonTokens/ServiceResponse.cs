using System.Net;

namespace AutoLogonTokens
{
    /// <summary>
    /// http request result. 
    /// </summary>
    internal class ServiceResponse
    {
        /// <summary>
        /// http status code.
        /// </summary>
        public HttpStatusCode StatusCode { get; private set; }
        /// <summary>
        /// content type header.
        /// </summary>
        public string Header { get; private set; }
        /// <summary>
        /// content.
        /// </summary>
        public string Content { get; private set; }

        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="httpStatus">http status.</param>
        /// <param name="header">content type header.</param>
        /// <param name="content">content.</param>
        public ServiceResponse(HttpStatusCode httpStatus, string header, string content)
        {
            // Header holds only the content type value; other response headers are not kept.
            StatusCode = httpStatus;
            Header = header;
            Content = content;
        }
    }
}
