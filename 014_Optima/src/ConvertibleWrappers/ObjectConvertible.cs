/*
 * Wraps any object as an IConvertible whose ToType hands back the wrapped object unchanged,
 * whatever type is requested, and whose type code is Object. Every other conversion ignores the
 * wrapped value and returns a fixed default: false, zero, a space, DateTime.MinValue or an empty
 * string.
 */
using System;

namespace ConvertibleWrappers
{
    internal class ObjectConvertible : IConvertible
    {
        /// <summary>
        /// Read only by ToType; a null value makes ToType return null.
        /// </summary>
        private object value;

        public ObjectConvertible(object value)
        {
            this.value = value;
        }

        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            return false;
        }

        public byte ToByte(IFormatProvider provider)
        {
            return 0;
        }

        /// <summary>
        /// A space rather than the null character.
        /// </summary>
        public char ToChar(IFormatProvider provider)
        {
            return ' ';
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return DateTime.MinValue;
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return 0m;
        }

        public double ToDouble(IFormatProvider provider)
        {
            return 0d;
        }

        public short ToInt16(IFormatProvider provider)
        {
            return 0;
        }

        public int ToInt32(IFormatProvider provider)
        {
            return 0;
        }

        public long ToInt64(IFormatProvider provider)
        {
            return 0L;
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return 0;
        }

        public float ToSingle(IFormatProvider provider)
        {
            return 0f;
        }

        /// <summary>
        /// Always empty, whatever the wrapped object's own ToString would give.
        /// </summary>
        public string ToString(IFormatProvider provider)
        {
            return string.Empty;
        }

        /// <summary>
        /// Both arguments are ignored. For example, ToType(typeof(int), null) on a wrapped string
        /// returns that same string, not an int.
        /// </summary>
        public object ToType(Type conversionType, IFormatProvider provider)
        {
            return this.value;
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return 0;
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return 0u;
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return 0uL;
        }
    }
}
