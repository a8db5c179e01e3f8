/*
 * Converts values across a WinForms Binding by dictionary lookup, with one dictionary per
 * direction. The constructor hooks Format only when an object-to-control dictionary is given and
 * Parse only when a control-to-object one is given. Dispose uses the same non-null tests, so it
 * unhooks exactly what was hooked.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Common
{
    public class DictionaryBindingConverter<TControlProperty, TObjectProperty>: IDisposable
    {
        readonly Binding binding;

        //values set by user
        IDictionary<TControlProperty, TObjectProperty> controlToObjectDictionary;
        IDictionary<TObjectProperty, TControlProperty> objectToControlDictonary;         

        public DictionaryBindingConverter(Binding binding, 
            IDictionary<TControlProperty, TObjectProperty> controlToObjectDictionary,
            IDictionary<TObjectProperty, TControlProperty> objectToControlDictonary)
        {
            this.binding = binding;
            this.controlToObjectDictionary = controlToObjectDictionary;
            this.objectToControlDictonary = objectToControlDictonary;

            binding.FormattingEnabled = true;
            if (objectToControlDictonary != null)
                binding.Format += new ConvertEventHandler(binding_FormatObjectToControl);
            if (controlToObjectDictionary != null)
                binding.Parse += new ConvertEventHandler(binding_ParseControlToObject);
        }

        /// <summary>
        /// Values missing from the dictionary pass through unchanged: with {"Yes" → true}, "Yes"
        /// becomes true but "Maybe" stays "Maybe". The cast throws if e.Value is not a
        /// TControlProperty.
        /// </summary>
        void binding_ParseControlToObject(object sender, ConvertEventArgs e)
        {
            TControlProperty controlValue = (TControlProperty)e.Value;
            if (this.controlToObjectDictionary.ContainsKey(controlValue))
                e.Value = this.controlToObjectDictionary[controlValue];
        }

        /// <summary>
        /// Same lookup in the other direction; an unmapped object value reaches the control as it
        /// is.
        /// </summary>
        void binding_FormatObjectToControl(object sender, ConvertEventArgs e)
        {
            TObjectProperty objectValue = (TObjectProperty)e.Value;
            if(this.objectToControlDictonary.ContainsKey(objectValue))
                e.Value = this.objectToControlDictonary[objectValue];
        }


        /// <summary>
        /// Each dictionary field doubles as the flag for its own subscription, so after it is
        /// nulled a repeated Dispose skips that unsubscribe.
        /// </summary>
        public void Dispose()
        {
            //null pozwala GCollectorowi wyrzucic instance klasy
            if (this.objectToControlDictonary != null)
            {
                binding.Format -= new ConvertEventHandler(binding_FormatObjectToControl);
                this.objectToControlDictonary = null;
            }

            if (this.controlToObjectDictionary != null)
            {
                binding.Parse -= new ConvertEventHandler(binding_ParseControlToObject);
                this.controlToObjectDictionary = null;
            }
        }
    }
}
