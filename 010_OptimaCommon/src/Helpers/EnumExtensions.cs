namespace Optima.Common.Helpers
{
    using System;

    public static class EnumExtensions
    {
        /// <summary>
        /// Used to add flags in your enums if you are using C# in an old vresion that doesn't have the have
        /// build in function for that.
        /// </summary>
        public static T Add<T>(this Enum type, T value)
        {
            // The casts through object require enums whose underlying type is int; any other
            // underlying type throws InvalidCastException.
            return (T)(object)((int)(object)type | (int)(object)value);
        }

        /// <summary>
        /// Used to remove flags from your enums if you are using C# in an old version that doesn't have the have
        /// build in function for that.
        /// </summary>
        public static T Remove<T>(this Enum type, T value)
        {
            return (T)(object)((int)(object)type & ~(int)(object)value);
        }

        /// <summary>
        /// Used to check for flags in your enums if you are using C# in an old version that doesn't have the have
        /// build in function for that.
        /// </summary>
        public static bool Has<T>(this Enum type, T value)
        {
            // True only when every bit of value is set; a zero value always gives true.
            return ((int)(object)type & (int)(object)value) == (int)(object)value;
        }

        public static string EnumItemName(this Enum enVal)
        {
            return enVal.ToString("G");
        }
    }
}
