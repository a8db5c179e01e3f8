/*
 * Typed report parameters. Each subclass fixes a ParameterType, stores its value boxed in the
 * shared base field and reads it back through a typed GetValue. The base class gives value
 * equality over name, type, value and the read-only and null flags, and two parameters are equal
 * only when all five match and their runtime classes are the same. ValueToString produces the text
 * form of the value, and DateTimeParameter replaces the default ToString with a fixed invariant
 * format.
 */
using System;
using System.Globalization;

namespace Dalnerix.BI.sPrint.Integration.Models
{
    public abstract class DocumentParameter
    {
        /// <summary>
        /// The constructors only store this flag; nothing here checks Value against it.
        /// </summary>
        public readonly bool AllowNull;
        /// <summary>
        /// Boxed value; a null int?, bool?, double? or DateTime? arrives here as a null reference.
        /// </summary>
        protected readonly object Value;

        /// <summary>
        /// The class is abstract, so instances come only from subclasses, and each shown subclass
        /// passes its own ParameterType.
        /// </summary>
        protected internal DocumentParameter(string name, ParameterType type, object value, bool isReadonly, bool allowNull)
        {
            Name = name;
            Type = type;
            Value = value;
            IsReadonly = isReadonly;
            AllowNull = allowNull;
        }

        public string Name { get; }
        public ParameterType Type { get; }
        public bool IsReadonly { get; }

        public virtual string ValueToString()
        {
            // ToString of a boxed double follows the current culture. A null value gives null.
            return Value?.ToString();
        }

        /// <summary>
        /// Object.Equals(object, object) treats two null values as equal and compares boxed numbers
        /// by content, so IntParameter("a", 1) equals another IntParameter("a", 1).
        /// </summary>
        protected internal bool Equals(DocumentParameter other)
        {
            return AllowNull == other.AllowNull
                   && Equals(Value, other.Value)
                   && Name == other.Name
                   && Type == other.Type
                   && IsReadonly == other.IsReadonly;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact runtime type must match, so an IntParameter never equals a
            // DoubleParameter, even with the same name and a numerically equal value.
            if (obj.GetType() != this.GetType())
                return false;

            return Equals((DocumentParameter)obj);
        }

        /// <summary>
        /// Combines the same five fields that Equals compares, so equal parameters hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-xor chain wrap on overflow instead of throwing in a
            // checked build.
            unchecked
            {
                var hashCode = AllowNull.GetHashCode();
                hashCode = (hashCode * 397) ^ (Value != null ? Value.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Name.GetHashCode();
                // Casting the enum gives its underlying number; for example, Int64 contributes 1.
                hashCode = (hashCode * 397) ^ (int)Type;
                hashCode = (hashCode * 397) ^ IsReadonly.GetHashCode();
                return hashCode;
            }
        }
    }

    public class IntParameter : DocumentParameter
    {
        /// <summary>A value given for the run: not read-only, null not allowed.</summary>
        public IntParameter(string name, int? value) : this(name, value, false, false)
        {
        }

        /// <summary>
        /// Tagged as ParameterType.Int64 even though the value held is a 32-bit int?.
        /// </summary>
        public IntParameter(string name, int? value, bool isReadonly, bool allowNull) : base(name, ParameterType.Int64, value, isReadonly, allowNull)
        {
        }

        public int? GetValue()
        {
            // The as-cast returns null when Value is null.
            return Value as int?;
        }
    }

    public class StringParameter : DocumentParameter
    {
        /// <summary>A value given for the run: not read-only, null not allowed.</summary>
        public StringParameter(string name, string value) : this(name, value, false, false)
        {
        }

        public StringParameter(string name, string value, bool isReadonly, bool allowNull) : base(name, ParameterType.String, value, isReadonly, allowNull)
        {
        }

        public string GetValue()
        {
            return Value as string;
        }
    }

    public class BoolParameter : DocumentParameter
    {
        /// <summary>A value given for the run: not read-only, null not allowed.</summary>
        public BoolParameter(string name, bool? value) : this(name, value, false, false)
        {
        }

        public BoolParameter(string name, bool? value, bool isReadonly, bool allowNull) : base(name, ParameterType.Boolean, value, isReadonly, allowNull)
        {
        }

        public bool? GetValue()
        {
            return Value as bool?;
        }
    }

    public class DoubleParameter : DocumentParameter
    {
        /// <summary>A value given for the run: not read-only, null not allowed.</summary>
        public DoubleParameter(string name, double? value) : this(name, value, false, false)
        {
        }

        public DoubleParameter(string name, double? value, bool isReadonly, bool allowNull) : base(name, ParameterType.Double, value, isReadonly, allowNull)
        {
        }

        public double? GetValue()
        {
            return Value as double?;
        }
    }

    public class DateTimeParameter : DocumentParameter
    {
        /// <summary>A value given for the run: not read-only, null not allowed.</summary>
        public DateTimeParameter(string name, DateTime? value) : this(name, value, false, false)
        {
        }

        public DateTimeParameter(string name, DateTime? value, bool isReadonly, bool allowNull) : base(name, ParameterType.DateTime, value, isReadonly, allowNull)
        {
        }

        /// <summary>
        /// Invariant culture with seconds precision and no fraction, offset or Kind marker, so the
        /// text does not depend on the thread culture.
        /// </summary>
        public override string ValueToString()
        {
            // A null value gives null, as in the base method.
            if (!(Value is DateTime date)) return null;
            return date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        public DateTime? GetValue()
        {
            return Value as DateTime?;
        }
    }
}
