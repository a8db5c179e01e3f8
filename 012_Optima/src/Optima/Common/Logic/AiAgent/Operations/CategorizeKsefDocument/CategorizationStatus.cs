using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument
{
    /// <summary>
    /// Written and read as the EnumMember strings, not as numbers, so renaming a member is safe but
    /// changing a Value breaks the exchange with the backend.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CategorizationStatus
    {
        /// <summary>
        /// Agent categorized successfully.
        /// </summary>
        [EnumMember(Value = "assigned")]
        Assigned,

        /// <summary>
        /// Agent categorized but AI is not confident.
        /// </summary>
        [EnumMember(Value = "assigned_requires_verification")]
        AssignedRequiresVerification
    }
}
