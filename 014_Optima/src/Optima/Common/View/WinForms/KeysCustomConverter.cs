using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms
{
	/// <summary>
	/// Umożliwia wyświetlanie spacji oraz enter
	/// </summary>
	public class KeysCustomConverter : KeysConverter
	{
		/// <summary>
		/// Each entry maps a key to its invariant name, which base KeysConverter uses, and its
		/// localized display text.
		/// </summary>
		private readonly static IDictionary<Keys, KeyValuePair<string, string>> _dictionary = new Dictionary<Keys, KeyValuePair<string, string>>
		{
			{ Keys.Return, new KeyValuePair<string, string>("Return", Properties.Resources.Enter)},			
			{ Keys.Space, new KeyValuePair<string, string>("Space", Properties.Resources.Spacja)},
		};

		private static TypeDescriptionProvider _descriptionProvider;

		private static System.Collections.Hashtable _keyDisplayTextHashtable;

		/// <summary>
		/// Methods used for installing custom translations 
		/// </summary>
		public static void Install()
		{
			// Applies to every TypeDescriptor lookup for Keys. The returned provider is kept so
			// that Uninstall can remove it.
			_descriptionProvider = TypeDescriptor.AddAttributes(typeof(Keys), new TypeConverterAttribute(typeof(KeysCustomConverter)));

			// Because enums are immutable, we need to get the key-value pairs from the private static hashtable
			// and set the values we want to see. Then DevExpress will grab from the hashtable
			// when it attempts to display the shortcut.  Also we need to capture it when converting from/to string for the code gen step

			_keyDisplayTextHashtable = (System.Collections.Hashtable)ReflectionHelper.GetStaticField(typeof(BarShortcut), "keyDisplayText");
			// Null when the field cannot be read; in that case only the converter supplies the
			// localized names.
			if (_keyDisplayTextHashtable != null)
			{
				_dictionary.ForEach(k => _keyDisplayTextHashtable[k.Key] = k.Value.Value);
			}
        }

		public static void Uninstall()
		{
			if (_descriptionProvider != null)
			{
				TypeDescriptor.RemoveProvider(_descriptionProvider, typeof(Keys));

				_descriptionProvider = null;
			}

			if (_keyDisplayTextHashtable != null)
			{
				_keyDisplayTextHashtable.Remove(Keys.Return);

				_keyDisplayTextHashtable = null;
			}
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			object result = base.ConvertTo(context, culture, value, destinationType);
			string returnVal = result as string;
			if (returnVal != null)
			{
				// Plain substring replacement: every occurrence of an invariant name in the text
				// is swapped.
				_dictionary.ForEach(k => returnVal = returnVal.Replace(k.Value.Key, k.Value.Value));
				return returnVal;
			}
			return result;
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			string stringValue = value as string;
			if (stringValue != null)
			{
				// This reverses ConvertTo, so the base parser receives the invariant names again.
				_dictionary.ForEach(k => stringValue = stringValue.Replace(k.Value.Value, k.Value.Key));
				return base.ConvertFrom(context, culture, stringValue);
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
