/*
 * Classifies a Type as an integer or real numeric type by checking it against fixed lists of
 * primitive types, and wraps IsAssignableFrom.
 */
using System;

namespace Optima.Common.Helpers
{
    public static class TypeExtensions
    {
        public static bool IsNumber(this Type type)
        {
            return type.IsRealNumber() || type.IsIntegerNumber();
        }

        public static bool IsIntegerNumber(this Type type)
        {
            // Only the listed types count; int? is a distinct Type and does not match.
            return type.In(new[]
            {
                typeof(Byte),
                typeof(SByte),
                typeof(Int16),
                typeof(UInt16),
                typeof(Int32),
                typeof(UInt32),
                typeof(Int64),
                typeof(UInt64)
            });
        }

        public static bool IsRealNumber(this Type type)
        {
            return type.In(new[]
            {
                typeof(Decimal),
                typeof(Single),
                typeof(Double)
            });
        }

        /// <summary>
        /// True when type equals parentType, derives from it or implements it; for example,
        /// typeof(string).Is(typeof(object)) is true.
        /// </summary>
        public static bool Is(this Type type, Type parentType)
        {
            return parentType.IsAssignableFrom(type);
        }

    }
}
