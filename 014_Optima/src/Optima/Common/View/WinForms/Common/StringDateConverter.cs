using System;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Common
{
    /// <summary>
    /// Binds a DateTime control to a string property that holds dates either as all-digit text or
    /// as ordinary date text.
    /// </summary>
    public class StringDateConverter : IDisposable
    {
        /// <summary>
        /// Contains converted data binding
        /// </summary>
        private readonly Binding convertedBinding;

        /// <summary>
        /// Creates instance of StringDateConverter class
        /// </summary>
        /// <param name="binding">Data binding</param>
        internal StringDateConverter(Binding binding)
        {
            //  Store reference of data binding
            convertedBinding = binding;

            binding.FormattingEnabled = true;

            binding.Format += OnFormat;
            binding.Parse += OnParse;
        }

        /// <summary>
        /// Converts databinding value to string
        /// </summary>
        /// <param name="sender">Binding to convert</param>
        /// <param name="e">Event arguments</param>
        private void OnParse(object sender, ConvertEventArgs e)
        {
            if (e.Value is DateTime)
            {
                DateTime date = (DateTime)e.Value;
                // The NullDateTime sentinel is stored as an empty string rather than converted to
                // digit text.
                if (date != DateTimeExtensions.NullDateTime)
                {
                    e.Value = date.ToClarionString(false);
                }
                else
                {
                    e.Value = string.Empty;
                }
            }
            // Null from the control is stored as an empty string, so the property never receives
            // null from this binding.
            if (e.Value == null) e.Value = string.Empty;
        }

        /// <summary>
        /// Converts string value to databinding value
        /// </summary>
        /// <param name="sender">Binding to converted</param>
        /// <param name="e">Event arguments</param>
        private void OnFormat(object sender, ConvertEventArgs e)
        {
            if (e.Value is string)
            {
                string val = (string)e.Value;
                if (string.IsNullOrEmpty(val))
                    e.Value = null;
                else
                {
                    // All-digit text is read with ToDateTimeFromClarion; any other text is tried
                    // as a date in the current culture.
                    if (!val.All(char.IsDigit))
                    {
                        DateTime result;
                        if (DateTime.TryParse(val, out result))
                        {
                            e.Value = result;
                        }
                        else
                        {
                            // Text that fails to parse shows as no date instead of raising an
                            // error.
                            e.Value = null;
                        }
                    }
                    else
                    {
                        e.Value = int.Parse(val, System.Globalization.CultureInfo.InvariantCulture).ToDateTimeFromClarion();
                    }
                }
            }
        }

        /// <summary>
        /// Disposes resources allocated by converter
        /// </summary>
        public void Dispose()
        {
            convertedBinding.Format -= OnFormat;
            convertedBinding.Parse -= OnParse;
        }
    }
}
