using System.Collections.Generic;
using System.Reflection;

namespace Dalnerix.SSO.Client.Communication.Responses
{
    /// <summary>
    /// Error.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class Error
    {
        /// <summary>
        /// code.
        /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// message.
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// uid.
        /// </summary>
        public string Uuid { get; set; }
        /// <summary>
        /// params.
        /// </summary>
        public Dictionary<string, string> Params { get; set; }
        /// <summary>
        /// ctor.
        /// </summary>
        public Error()
        {

        }
    }
}
