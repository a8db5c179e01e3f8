/*
 * Carries a query result in a data contract. The constructor calls Reset, so a new instance starts
 * with Success false, a null Value and an empty ErrorMessage.
 */
using System.Runtime.Serialization;

namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    /// <summary>
    /// The query's value with its success flag and error text.
    /// </summary>
    [DataContract]
    public class ErpQueryResult : DataSerializer
    {
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }

        public ErpQueryResult()
        {
            Reset();
        }

        /// <summary>
        /// Lets a caller reuse one instance between queries without stale values leaking from the
        /// previous one.
        /// </summary>
        public void Reset()
        {
            Value = null;
            Success = false;
            ErrorMessage = "";
        }
    }
}
