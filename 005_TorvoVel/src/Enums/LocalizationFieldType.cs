using System;

namespace TorvoVel.Enums
{
    /// <summary>
    /// Kinds of a warehouse location, combined into a mask.
    /// </summary>
    [Flags]
    public enum LocalizationFieldType
    {
        DeliveryField = 1,
        AssemblingField = 2,
        HighRackField = 4
    }
}
