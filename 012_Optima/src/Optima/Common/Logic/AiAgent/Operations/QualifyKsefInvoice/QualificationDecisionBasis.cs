using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice
{
    /// <summary>
    /// Serialized as the upper-case strings shown; CENNIK stays untranslated because it is the wire
    /// value.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum QualificationDecisionBasis
    {
        /// <summary>
        /// Decision based on the qualification of the last document booked by the operator.
        /// </summary>
        [EnumMember(Value = "HISTORY")]
        History,

        /// <summary>
        /// Decision based on the price comparison.
        /// <br/>If the price at which the service is sold is higher than the purchase price - FZ,
        /// <br/>if the price at which the service is sold is lower than the purchase price - RV.
        /// </summary>
        [EnumMember(Value = "CENNIK")]
        Cennik,

        /// <summary>
        /// Decision based on the AI qualification.
        /// </summary>
        [EnumMember(Value = "AI")]
        Ai
    }
}
