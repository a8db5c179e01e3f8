/*
 * Language choices for contractor verification, each written to JSON as its own two-letter name.
 * PL is member 0, so it is both the enum's default and the default in VerifyContractorAsync.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Optima.Common.Logic.AiAgent.Operations.VerifyContractor
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ContractorVerificationLanguage
    {

        [EnumMember(Value = "PL")]
        PL,

        [EnumMember(Value = "EN")]
        EN,

        [EnumMember(Value = "DE")]
        DE,

        [EnumMember(Value = "FR")]
        FR,

        [EnumMember(Value = "UK")]
        UK
    }
}
