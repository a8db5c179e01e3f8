/*
 * Converts values across a WinForms Binding with caller-supplied functions, one per direction. A
 * null function leaves its direction unhooked, and Dispose repeats the same null checks so it
 * unhooks only what the constructor hooked.
 */
using System;
using System.Windows.Forms;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Common
{
    public class FunctionBindingConverter<TControlProperty, TObjectProperty>: IDisposable
    {
        readonly Binding binding;

        //values set by user
        Func<TControlProperty, TObjectProperty> controlToObjectFunction;
        Func<TObjectProperty, TControlProperty> objectToControlFunction; 

        public FunctionBindingConverter(Binding binding, Func<TControlProperty, TObjectProperty> controlToObjectFunction,
            Func<TObjectProperty, TControlProperty> objectToControlFunction)
        {
            this.binding = binding;
            this.controlToObjectFunction = controlToObjectFunction;
            this.objectToControlFunction = objectToControlFunction;

            binding.FormattingEnabled = true;
            if(controlToObjectFunction != null)
                binding.Parse += new ConvertEventHandler(binding_ParseControlToObject);
            if (objectToControlFunction != null)
                binding.Format += new ConvertEventHandler(binding_FormatObjectToControl);               
        }

        /// <summary>
        /// Unlike the dictionary converter, the function's result always replaces e.Value. For
        /// example, with s =&gt; int.Parse(s), the text "42" is stored as 42.
        /// </summary>
        void binding_ParseControlToObject(object sender, ConvertEventArgs e)
        {
            TControlProperty controlValue = (TControlProperty)e.Value;
            object result = this.controlToObjectFunction(controlValue);

            e.Value = result;
        }

        /// <summary>
        /// The cast throws if the source value is not a TObjectProperty, for example when it is
        /// null and TObjectProperty is a value type.
        /// </summary>
        void binding_FormatObjectToControl(object sender, ConvertEventArgs e)
        {
            TObjectProperty obj = (TObjectProperty)e.Value;

            //reset previous e.Value value
            e.Value = this.objectToControlFunction(obj);
        }

        /// <summary>
        /// Nulling each function marks its handler as removed, so calling Dispose again does
        /// nothing; binding is readonly and stays referenced.
        /// </summary>
        public void Dispose()
        {
            if (this.controlToObjectFunction != null)
            {
                binding.Parse -= new ConvertEventHandler(binding_ParseControlToObject);
                this.controlToObjectFunction = null;
            }

            if (this.objectToControlFunction != null)
            {
                binding.Format -= new ConvertEventHandler(binding_FormatObjectToControl);
                this.objectToControlFunction = null;
            }
        }
    }
}
