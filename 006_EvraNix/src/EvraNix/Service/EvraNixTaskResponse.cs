/*
 * Sealed response holder carrying only a settable error message string.
 */
namespace EvraNix.Service
{
    public sealed class EvraNixTaskResponse
    {
        public string ResponseErrorMessage { get; set; }
    }
}
