using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common.Converters
{
	/// <summary>
	/// Converts binding values with caller-supplied delegates. controlToObject runs on Parse and
	/// objectToControl runs on Format, and each is hooked only when it is non-null, so a
	/// single-direction binding is possible. For example, a controlToObject of s =&gt; s.Trim()
	/// stores trimmed text while the control shows the raw value.
	/// </summary>
	public class FunctionBindingConverter<TControlProperty, TObjectProperty> : IDisposable
	{
		private readonly Binding _binding;

		private Func<TControlProperty, TObjectProperty> _controlToObjectFunction;
		private Func<TObjectProperty, TControlProperty> _objectToControlFunction;

		public FunctionBindingConverter(Binding binding, Func<TControlProperty, TObjectProperty> controlToObjectFunction, Func<TObjectProperty, TControlProperty> objectToControlFunction)
		{
			_binding = binding;
			_controlToObjectFunction = controlToObjectFunction;
			_objectToControlFunction = objectToControlFunction;

			binding.FormattingEnabled = true;
			if (controlToObjectFunction != null)
				binding.Parse += ParseValue;
			if (objectToControlFunction != null)
				binding.Format += FormatValue;
		}

		private void ParseValue(object sender, ConvertEventArgs e)
		{
			var fstValue = _controlToObjectFunction((TControlProperty)e.Value);
			e.Value = fstValue;
		}

		private void FormatValue(object sender, ConvertEventArgs e)
		{
			e.Value = _objectToControlFunction((TObjectProperty)e.Value);
		}

		/// <summary>
		/// Clearing a delegate after unhooking it keeps a later Dispose from unhooking twice.
		/// </summary>
		public void Dispose()
		{
			if (_controlToObjectFunction != null)
			{
				_binding.Parse -= ParseValue;
				_controlToObjectFunction = null;
			}

			if (_objectToControlFunction != null)
			{
				_binding.Format -= FormatValue;
				_objectToControlFunction = null;
			}
		}

	};
};
