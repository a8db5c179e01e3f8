using System;
using System.ComponentModel;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Repository item of OpSpin (declared nowhere in the sources; written from OpSpin, OpInnerSpin
    /// and the forms that create it): registers the "OpSpin" editor, keeps the value inside the
    /// Min/Max range, and tells whether the mask is a currency one.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class OpSpinRepositoryItem : RepositoryItemSpinEdit
    {
        private static readonly object AfterEditValueChangedKey = new object();

        static OpSpinRepositoryItem()
        {
            Register();
        }

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpSpin", typeof(OpSpin), typeof(OpSpinRepositoryItem),
                typeof(OpBaseSpinEditViewInfo), new OpButtonEditPainter(), true, EditImageIndexes.SpinEdit,
                typeof(DevExpress.Accessibility.BaseSpinEditAccessible)));
        }

        public override string EditorTypeName
        {
            get { return "OpSpin"; }
        }

        /// <summary>Enter validates the value (see OpSpin.OnKeyDown).</summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool ValidateOnEnterKey { get; set; }

        /// <summary>Value the owner reports when it is empty.</summary>
        [DefaultValue(null)]
        [Category("Behavior")]
        public object CustomEmptyValue { get; set; }

        /// <summary>Symbol of the currency the owner shows the value in (OpCurrencyBase: the chosen currency's). The
        /// stand-in's masks do not format, so it is kept for the caller only.</summary>
        [DefaultValue(null)]
        [Category("Format")]
        public string CurrencySymbol { get; set; }

        /// <summary>An edit value that stands for "no value": null, DBNull or the CustomEmptyValue.</summary>
        public bool IsEmptyEditValue(object editValue)
        {
            return IsNullValue(editValue) || (CustomEmptyValue != null && Equals(editValue, CustomEmptyValue));
        }

        public event EventHandler AfterEditValueChanged
        {
            add { Events.AddHandler(AfterEditValueChangedKey, value); }
            remove { Events.RemoveHandler(AfterEditValueChangedKey, value); }
        }

        protected override void RaiseEditValueChangedCore(EventArgs e)
        {
            base.RaiseEditValueChangedCore(e);
            (Events[AfterEditValueChangedKey] as EventHandler)?.Invoke(this, e);
        }

        /// <summary>The value kept inside MinValue..MaxValue (no range when both are 0).</summary>
        public decimal CorrectValue(decimal value)
        {
            return Clamp(value);
        }

        /// <summary>True when the edit mask formats a currency amount ("c", "C2"...).</summary>
        public bool HasCurrencyMask()
        {
            string mask = EditMask;
            return !string.IsNullOrEmpty(mask) && char.ToLowerInvariant(mask.TrimStart()[0]) == 'c';
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is OpSpinRepositoryItem source)
            {
                ValidateOnEnterKey = source.ValidateOnEnterKey;
                CustomEmptyValue = source.CustomEmptyValue;
                CurrencySymbol = source.CurrencySymbol;
                Events.AddHandler(AfterEditValueChangedKey, source.Events[AfterEditValueChangedKey]);
            }
        }
    }
}
