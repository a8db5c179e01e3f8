using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    /// <summary>
    /// Converter for data bindings boolean to integer values and vice versa.
    /// </summary>
    public class BoolIntConverter : IDisposable
    {
        /// <summary>
        /// Binding to the convert.
        /// </summary>
        private readonly Binding convertedBinding;

        /// <summary>
        /// If <c>true</c> the underlying property is an Int, Bool otherwise.
        /// </summary>
        private readonly bool intInObject;

        /// <summary>
        /// Creates new instance of <see cref="BoolIntConverter"/>.
        /// </summary>
        /// <param name="binding">Binding to convert.</param>
        /// <param name="intInObject">If <c>true</c> the underlying property is an Int, Bool otherwise.</param>
        public BoolIntConverter(Binding binding, bool intInObject)
        {
            this.intInObject = intInObject;
            convertedBinding = binding;

            // Format and Parse are raised only when formatting is enabled, so this must be set for
            // the handlers below to run.
            binding.FormattingEnabled = true;

            binding.Format += OnFormat;
            binding.Parse += OnParse;
        }

        /// <summary>
        /// <see cref="Binding.Parse"/> event handler. Converts the value from the form to the type of the underlying property.
        /// </summary>
        /// <param name="sender">Converted binding.</param>
        /// <param name="e">Event arguments.</param>
        private void OnParse(object sender, ConvertEventArgs e)
        {
            e.Value = ConvertValue(e.Value, true);
        }

        /// <summary>
        /// <see cref="Binding.Format"/> event handler. Converts the underlying property value to the type used by the form.
        /// </summary>
        /// <param name="sender">Converted binding.</param>
        /// <param name="e">Event arguments.</param>
        private void OnFormat(object sender, ConvertEventArgs e)
        {
            e.Value = ConvertValue(e.Value, false);
        }

        /// <summary>
        /// Runs conversion and handles core logic. This method is used by both, format and parse handlers.
        /// </summary>
        /// <param name="propertyValue">Value to convert.</param>
        /// <param name="fromFormToProperty">Determines the direction of the conversion. If <c>true</c> the <paramref name="propertyValue"/> is value parsed from form. If <c>false</c> the <paramref name="propertyValue"/> is value getting to the form from database.</param>
        private object ConvertValue(object propertyValue, bool fromFormToProperty)
        {
            // An int is produced when parsing into an int property or formatting from a bool
            // property; every other case yields a bool. With intInObject true, a checked box
            // parses to 1 and a stored 0 formats to false.
            if ((fromFormToProperty && intInObject) || (!fromFormToProperty && !intInObject))
            {
                // Convert.ToInt32 turns null into 0 and throws on text that is not a number, so
                // the exception reaches the binding.
                return Convert.ToInt32(propertyValue);
            }
            // Convert.ToBoolean treats any nonzero number as true, so a stored 2 shows as checked
            // and parses back as 1.
            return Convert.ToBoolean(propertyValue);
        }

        /// <summary>
        /// Unregisters events related to this converter.
        /// </summary>
        public void Dispose()
        {
            convertedBinding.Format -= OnFormat;
            convertedBinding.Parse -= OnParse;
        }
    }
}
