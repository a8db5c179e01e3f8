/*
 * Three-level contractor match result carried in JSON as "OK", "WARNING" or "RED_FLAG"; the C#
 * member names never reach the wire.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Optima.Common.Logic.AiAgent.Operations.VerifyContractor
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ContractorMatchStatus
    {
        [EnumMember(Value = "OK")]
        Ok,

        [EnumMember(Value = "WARNING")]
        Warning,

        [EnumMember(Value = "RED_FLAG")]
        RedFlag
    }
}
