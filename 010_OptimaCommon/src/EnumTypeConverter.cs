/*
 * Presents an enum's values as a closed list of names for a property grid or similar designer.
 * FillEnumValues maps each value's name to the value in a sorted dictionary, and it runs again on
 * construction and before every conversion or standard-values request. ConvertFrom accepts only
 * strings, looks up the exact name, and returns default(T) otherwise. The dictionary is filled
 * only when T is an enum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Optima.Common
{
	/// <summary>
	/// TypeConverter, opakowuje typ enum.
	/// </summary>
	public class EnumTypeConverter<T> : StringConverter
		where T : struct, IComparable, IFormattable, IConvertible // odpowiednik: where T : Enum 
	{
		private IDictionary<string, T> enumValues;
		private readonly Type type;

		protected bool IsEnum
		{
			get { return type.IsEnum; }
		}

		public EnumTypeConverter()
		{
			type = typeof(T);
			FillEnumValues();
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string)
				|| base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			FillEnumValues();

			if (value is string)
			{
				var str = (string)value;
				// The lookup is exact and case-sensitive, so an unknown name such as "Foo" yields
				// default(T), the value with underlying number zero.
				return enumValues.ContainsKey(str) ? enumValues[str] : Default;
			}

			return Default;
		}

		protected T Default
		{
			get { return default(T); }
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			FillEnumValues();
			return new StandardValuesCollection((ICollection)enumValues.Values);
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool IsValid(ITypeDescriptorContext context, object value)
		{
			return Enum.IsDefined(type, value);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		private void FillEnumValues()
		{
			if (IsEnum)
			{
				if (enumValues == null)
				{
					enumValues = new SortedDictionary<string, T>();
				}

				foreach (var value in Enum.GetValues(typeof(T)))
				{
					// Assigning through the indexer lets repeated refills overwrite entries, and
					// it folds aliased values that share one name instead of throwing.
					enumValues[value.ToString()] = (T)value;
				}
			}
		}

	}
}
