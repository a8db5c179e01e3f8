namespace TorvoVel.Enums
{
    /// <summary>
    /// Courier parameter codes; each member's [StringValue] is the attribute code CourierParameterValuesSelector looks for.
    /// </summary>
    public enum CourierParameterCode
    {
    }
}
