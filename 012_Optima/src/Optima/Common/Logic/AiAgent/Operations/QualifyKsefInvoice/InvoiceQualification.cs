/*
 * Two-value invoice qualification that Newtonsoft.Json writes and reads as the strings "FZ" and
 * "RV", not as numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum InvoiceQualification
    {
        [EnumMember(Value = "FZ")]
        Fz,

        [EnumMember(Value = "RV")]
        Rv
    }
}
