using System;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Common.Converters
{
	/// <summary>
	/// Binds a data-source string holding a date to a control that works with DateTime. On Format,
	/// ParseValue turns the string into a DateTime or null. On Parse, FormatValue writes a DateTime
	/// back as Clarion text.
	/// </summary>
	public class StringDateConverter : IDisposable
	{
		private readonly Binding _binding;
		
		internal StringDateConverter(Binding binding)
		{
			_binding = binding;

			binding.FormattingEnabled = true;
			binding.Format += this.ParseValue;
			binding.Parse += this.FormatValue;
		}

		/// <summary>
		/// DateTimeExtensions.NullDateTime and null both become an empty string, and any other
		/// DateTime becomes ToClarionString(false). Non-DateTime values pass through unchanged.
		/// </summary>
		private void FormatValue(Object obj, ConvertEventArgs e)
		{
			if (e.Value is DateTime)
			{
				var val = (DateTime) e.Value;
				if (val != DateTimeExtensions.NullDateTime)
				{
					e.Value = ((DateTime) e.Value).ToClarionString(false);
				}
				else
				{
					e.Value = string.Empty;
				}
			}

			if (e.Value == null)
				e.Value = string.Empty;
		}

		/// <summary>
		/// A digits-only string such as "12345" is read with the invariant culture as a Clarion
		/// number. Any other text goes through DateTime.TryParse, and an empty or unparsable string
		/// gives null.
		/// </summary>
		private void ParseValue(Object obj, ConvertEventArgs e)
		{
			if (e.Value is string)
			{
				var str = (string) e.Value;
				if (string.IsNullOrEmpty(str))
				{
					e.Value = null;
					return;
				}
				if (!str.All(Char.IsDigit))
				{
					if (DateTime.TryParse(str, out DateTime dt))
					{
						e.Value = dt;
					}
					else
					{
						e.Value = null;
					}
				}
				else
				{
					e.Value = int.Parse(str, System.Globalization.CultureInfo.InvariantCulture).ToDateTimeFromClarion();
				}
			}
		}

		public void Dispose()
		{
			_binding.Format -= ParseValue;
			_binding.Parse -= FormatValue;
		}

	};
};
