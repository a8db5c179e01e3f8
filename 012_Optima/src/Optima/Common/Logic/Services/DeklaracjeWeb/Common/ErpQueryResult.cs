using System.Runtime.Serialization;

namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    /// <summary>
    /// Only Success and ErrorMessage carry DataMember, so Value is left out by the data contract
    /// serializer.
    /// </summary>
    [DataContract]
    public class ErpQueryResult : DataSerializer
    {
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
        /// Restores the failed state: null value, no success, empty error text.
        /// </summary>
        public void Reset()
        {
            Value = null;
            Success = false;
            ErrorMessage = "";
        }
    }
}
