/*
 * AI status of a qualification, written to JSON as "AI_ASSIGNED" or "AI_REQUIRES_VERIFICATION";
 * StringEnumConverter raises an error on any other string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Optima.Common.Logic.AiAgent.Operations.QualifyKsefInvoice
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum QualificationAiStatus
    {
        [EnumMember(Value = "AI_ASSIGNED")]
        Assigned,

        [EnumMember(Value = "AI_REQUIRES_VERIFICATION")]
        RequiresVerification
    }
}
