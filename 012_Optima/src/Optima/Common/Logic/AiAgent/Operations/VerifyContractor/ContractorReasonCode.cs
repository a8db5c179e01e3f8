/*
 * Reason code of a contractor verification, mapped by StringEnumConverter to the upper snake-case
 * strings below. Renaming a C# member leaves the JSON unchanged, while editing an EnumMember value
 * changes the text that is read and written.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Optima.Common.Logic.AiAgent.Operations.VerifyContractor
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ContractorReasonCode
    {
        [EnumMember(Value = "VERIFIED")] 
        Verified,

        [EnumMember(Value = "NEW_CONTRACTOR")]
        NewContractor,

        [EnumMember(Value = "NAME_MISMATCH")]
        NameMismatch,

        [EnumMember(Value = "NOT_IN_GUS_AND_DICTIONARY")]
        NotInGusAndDictionary,

        [EnumMember(Value = "IN_DICTIONARY_NOT_IN_GUS")]
        InDictionaryNotInGus,

        [EnumMember(Value = "PROMPT_INJECTION")]
        PromptInjection
    }
}
