/*
 * Immutable pair of a value and an active flag that compares by both and converts like its value.
 * Equality and hash code use the two fields together. Every IConvertible member hands Value to
 * System.Convert, so a ComplexValue can be passed where Convert or ChangeType expect a convertible
 * object.
 */
namespace Optima.Common.Helpers
{
    using System;

    public class ComplexValue : IComplexValue, IConvertible
    {
        private readonly bool m_Active;
        private readonly object m_Value;

        public ComplexValue(object value)
            : this(value, true)
        {
        }

        public ComplexValue(object value, bool active)
        {
            this.m_Value = value;
            this.m_Active = active;
        }

        public override string ToString()
        {
            if (this.m_Value == null)
            {
                return string.Empty;
            }
            return this.m_Value.ToString();
        }

        /// <summary>
        /// Static Equals on both fields: two wrappers of null compare equal when their flags match,
        /// and a different active flag makes equal values unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ComplexValue value2 = obj as ComplexValue;
            return ((value2 != null) && (Equals(this.Value, value2.Value) && Equals(this.Active, value2.Active)));
        }

        public override int GetHashCode()
        {
            // A null value hashes to 0 for either flag, which stays consistent with Equals;
            // otherwise the flag's hash (1 for true, 0 for false) is XORed in, so a value hashing
            // to 10 gives 11 when active.
            if (this.m_Value == null)
            {
                return 0;
            }
            return (this.m_Value.GetHashCode() ^ this.m_Active.GetHashCode());
        }

        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            // The provider is ignored here and in the other To... members except ToType; for a
            // null Value, Convert returns the target type's default, such as false or 0.
            return Convert.ToBoolean(this.Value);
        }

        public byte ToByte(IFormatProvider provider)
        {
            return Convert.ToByte(this.Value);
        }

        public char ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(this.Value);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return Convert.ToDateTime(this.Value);
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(this.Value);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(this.Value);
        }

        public short ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(this.Value);
        }

        public int ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(this.Value);
        }

        public long ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(this.Value);
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(this.Value);
        }

        public float ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(this.Value);
        }

        public string ToString(IFormatProvider provider)
        {
            return Convert.ToString(this.Value);
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // Only this member forwards the provider, and ChangeType on a null Value throws for a
            // value-type target.
            return Convert.ChangeType(this.Value, conversionType, provider);
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(this.Value);
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(this.Value);
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(this.Value);
        }

        public bool Active
        {
            get
            {
                return this.m_Active;
            }
        }

        public object Value
        {
            get
            {
                return this.m_Value;
            }
        }
    }
}
