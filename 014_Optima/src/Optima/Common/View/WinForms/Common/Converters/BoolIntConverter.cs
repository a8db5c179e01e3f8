using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common.Converters
{
	/// <summary>
	/// Lets a bool control property bind to an int object property, or an int control property bind
	/// to a bool object property, with the two-way conversion hooked into the binding's Format and
	/// Parse events.
	/// </summary>
	public class BoolIntConverter : IDisposable
	{
		private readonly Binding _binding;
		
		/// <summary>
		/// True when the object side holds the int and the control shows the bool; false for the
		/// reverse.
		/// </summary>
		private readonly bool intInObject;

		public BoolIntConverter(Binding binding, bool intInObject)
		{
			this.intInObject = intInObject;
			_binding = binding;

			binding.FormattingEnabled = true;
			binding.Format += new ConvertEventHandler(WhenDataSource);
			binding.Parse += SetDataSource;
		}

		private void SetDataSource(object sender, ConvertEventArgs e)
		{
			e.Value = CastValue(e.Value, true);
		}

		private void WhenDataSource(object sender, ConvertEventArgs e)
		{
			e.Value = CastValue(e.Value, false);
		}

		private object CastValue(object value, bool toObject)
		{
			// Returns an int when writing to an int object or formatting for an int control. For
			// example, with intInObject true, Parse turns true into 1 and Format turns 0 into
			// false.
			if ((toObject && intInObject) || (!toObject && !intInObject))
				return Convert.ToInt32(value);
			return Convert.ToBoolean(value);
		}

		public void Dispose()
		{
			_binding.Format -= WhenDataSource;
			_binding.Parse -= SetDataSource;
		}

	};
};
