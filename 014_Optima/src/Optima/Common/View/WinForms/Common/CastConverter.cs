/*
 * Moves values across a WinForms Binding by plain casts, replacing null-like values with the
 * target type's default. The constructor hooks Format (object to control) and Parse (control to
 * object), and Dispose unhooks both.
 */
using System;
using System.Windows.Forms;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Common
{
    public class CastConverter<TControlProperty, TObjectProperty>: IDisposable
    {
        Binding binding;

        internal CastConverter(Binding binding)
        {
            this.binding = binding;
            binding.FormattingEnabled = true;
            binding.Format += new ConvertEventHandler(binding_Format);
            binding.Parse += new ConvertEventHandler(binding_Parse);
        }

        void binding_Parse(object sender, ConvertEventArgs e)
        {
            e.Value = this.Parse(e.Value);
        }

        void binding_Format(object sender, ConvertEventArgs e)
        {
            e.Value = this.Format(e.Value);
        }

        /// <summary>
        /// A value that is not null-like must already be the exact boxed type; for example, a boxed
        /// int cast to long throws InvalidCastException.
        /// </summary>
        TObjectProperty Parse(object value)
        {
            if (value.IsNullOrDBNull())
                return CommonExtensions.Default<TObjectProperty>();

            return (TObjectProperty)value;
        }

        TControlProperty Format(object value)
        {
            if (value.IsNullOrDBNull())
                return CommonExtensions.Default<TControlProperty>();

            return (TControlProperty)value;
        }

        /// <summary>
        /// Removing a newly built delegate works because delegates compare equal by target and
        /// method. Clearing binding makes a second Dispose do nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.binding != null)
            {
                binding.Format -= new ConvertEventHandler(binding_Format);
                binding.Parse -= new ConvertEventHandler(binding_Parse);
                this.binding = null;
            }
        }
    }
}
