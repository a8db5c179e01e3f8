/*
 * Narrows long and nullable long values to int, throwing OverflowException outside the int range
 * instead of wrapping.
 */
using System;

namespace TorvoVel.Extensions
{
    public static class LongIntExtensions
    {      
        public static int GetIntValue(this long value)
        {
            // Example: 2147483648 throws, while 2147483647 converts unchanged.
            if (value > Int32.MaxValue || value < Int32.MinValue)
                throw new OverflowException("TorvoVel LongIntExtensions long value is out of range for an int.");           
            return (int)value;
        }

        public static int? GetIntValue(this long? value)
        {
            if (value != null)
                return value.Value.GetIntValue();

            return null;
        }
    }
}
