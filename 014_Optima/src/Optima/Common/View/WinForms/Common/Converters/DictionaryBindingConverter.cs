using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common.Converters
{
	/// <summary>
	/// Maps binding values through lookup tables: one table for control to object (Parse) and one
	/// for object to control (Format). Either table may be null, and then that direction is not
	/// hooked at all. A value missing from its table passes through unchanged. For example, with
	/// objectToControl {1:"Tak"}, the object value 1 shows as "Tak" and 2 shows as 2.
	/// </summary>
	public class DictionaryBindingConverter<TControlProperty, TObjectProperty> : IDisposable
	{
		private readonly Binding _binding;

		private IDictionary<TControlProperty, TObjectProperty> _controlToObjectDictionary;
		private IDictionary<TObjectProperty, TControlProperty> _objectToControlDictonary;

		public DictionaryBindingConverter(Binding binding, IDictionary<TControlProperty, TObjectProperty> controlToObjectDictionary, IDictionary<TObjectProperty, TControlProperty> objectToControlDictonary)
		{
			_binding = binding;
			_controlToObjectDictionary = controlToObjectDictionary;
			_objectToControlDictonary = objectToControlDictonary;

			binding.FormattingEnabled = true;
			// The null checks here decide which handlers exist, and Dispose relies on the same
			// null checks to detach only those handlers.
			if (objectToControlDictonary != null)
				binding.Format += FormatValue;
			if (controlToObjectDictionary != null)
				binding.Parse += ParseValue;
		}

		private void ParseValue(object sender, ConvertEventArgs e)
		{
			var value = (TControlProperty) e.Value;
			if (_controlToObjectDictionary.ContainsKey(value))
				e.Value = _controlToObjectDictionary[value];
		}

		private void FormatValue(object sender, ConvertEventArgs e)
		{
			var value = (TObjectProperty) e.Value;
			if (_objectToControlDictonary.ContainsKey(value))
				e.Value = _objectToControlDictonary[value];
		}

		/// <summary>
		/// Nulling each table after detaching makes repeated Dispose calls harmless.
		/// </summary>
		public void Dispose()
		{
			if (_objectToControlDictonary != null)
			{
				_binding.Format -= FormatValue;
				_objectToControlDictonary = null;
			}

			if (_controlToObjectDictionary != null)
			{
				_binding.Parse -= ParseValue;
				_controlToObjectDictionary = null;
			}
		}

	};
};
