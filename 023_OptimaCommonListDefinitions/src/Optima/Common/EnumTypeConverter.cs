/*
 * Lets a string-based designer edit an enum value: it builds a name-to-value map from the enum's
 * members and turns a chosen name back into its value. The map is filled in the constructor and
 * refilled before every conversion and every request for the standard list, and that list is
 * declared exclusive. Unknown names fall back to default(T) rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Optima.Common
{
    internal class EnumTypeConverter<T> : StringConverter where T : struct, IComparable, IFormattable, IConvertible
    {
        private readonly Type type;
        /// <summary>
        /// Keyed by each member's ToString name. Members sharing one value give a single name, and
        /// that key is overwritten on each refill rather than added again.
        /// </summary>
        private IDictionary<string, T> dictionary;

        protected bool IsEnum { get { return type.IsEnum; } }
        protected T Default { get { return default(T); } }

        public EnumTypeConverter()
        {
            type = typeof(T);
            SetValues();
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// A non-string value, or a name missing from the map, yields default(T). The lookup needs
        /// the name exactly as ToString produced it.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            SetValues();
            var s = value as string;
            if (s != null)
            {
                T result;
                return dictionary.TryGetValue(s, out result) ? result : Default;
            }
            return Default;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            SetValues();
            // SortedDictionary returns the values ordered by their name keys, so the list shows
            // members alphabetically, not by number.
            return new StandardValuesCollection((System.Collections.ICollection)dictionary.Values);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Enum.IsDefined accepts a value of the enum type, its underlying integer, or a member
        /// name.
        /// </summary>
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            return Enum.IsDefined(type, value);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Only an enum T fills the map; the dictionary is created once and then overwritten entry
        /// by entry on each later call.
        /// </summary>
        private void SetValues()
        {
            if (IsEnum)
            {
                if (dictionary == null)
                {
                    dictionary = new SortedDictionary<string, T>();
                }
                foreach (T enumValue in Enum.GetValues(typeof(T)))
                {
                    dictionary[enumValue.ToString()] = enumValue;
                }
            }
        }
    }
}
