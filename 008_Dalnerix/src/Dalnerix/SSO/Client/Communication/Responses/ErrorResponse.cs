using System.Reflection;

namespace Dalnerix.SSO.Client.Communication.Responses
{
    /// <summary>
    /// Error response.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class ErrorResponse
    {
        /// <summary>
        /// error.
        /// </summary>
        public Error Error { get; set; }
        /// <summary>
        /// ctor.
        /// </summary>
        public ErrorResponse()
        {

        }
    }
}
