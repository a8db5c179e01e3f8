/*
 * Validates a NIP value through a NipValidator built from OptimaContext configuration. If a
 * BaseEdit set as PrefixControl holds a non-empty value other than "PL", the value passes
 * unchecked. The hidden ErrorText and the localizable TooltipErrorText share the base error text.
 * That text starts as the default NIP message and is serialized only when it differs from it.
 * IgnoreConfigSetting is pushed into the validator whenever it changes.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.Validation;
using Optima.Common.View.WinForms.Design;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.ViewResources;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Components.Validation
{
    public class OpNipValidationRule : ValidationRule, IValidatingControlCollection
    {
        #region Fields
        /// <summary>
        /// Left null when the constructor runs in design mode or without an OptimaContext instance.
        /// </summary>
        private readonly NipValidator validator;
        private bool ignoreConfigSettings;
        private Control prefixControl;
        #endregion
        #region Ctors and init
        public OpNipValidationRule(string name) : base(name)
        {
            ignoreConfigSettings = false;
            prefixControl = null;
            // Matches the DefaultValue attribute, so the designer writes ErrorType only when it
            // differs.
            ErrorType = ErrorType.Critical;

            //Gdy w designerze nastąpi podwójny klik na obiekcie DXErrorProvider właściwość OptimaContext.Instance
            //zwraca null i dochodzi do wyjątku 'nullReferenceException' w konstruktorze NipValidator
            if (!DesignModeCheck.DesignMode && OptimaContext.Instance != null)
                validator = new NipValidator(OptimaContext.Instance.ConfigAccess);

            InitErrorTexts();
        }
        #endregion
        #region Public Members
        public override bool Validate(Control control, object value)
        {
            // For example, EditValue "DE" returns true at once, while null, "" or "PL" fall
            // through. A PrefixControl that is not a BaseEdit never causes the bypass.
            if (PrefixControl is BaseEdit && ((BaseEdit)PrefixControl).EditValue != null && ((BaseEdit)PrefixControl).EditValue.ToString() != "" && ((BaseEdit)PrefixControl).EditValue.ToString() != "PL") //skipujemy gdy kraj jest inny niż PL
                return true;

            // Convert.ToString yields an empty string for null, so an empty editor reaches the
            // validator as "".
            return validator.Validate(Convert.ToString(value));
        }
        #endregion
        #region Public Properties
        [DefaultValue(ErrorType.Critical)]
        public new ErrorType ErrorType
        {
            get { return base.ErrorType; }
            set { base.ErrorType = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string ErrorText
        {
            get { return base.ErrorText; }
            set { base.ErrorText = value; }
        }

        [Localizable(true)]
        public string TooltipErrorText
        {
            get { return base.ErrorText; }
            set { base.ErrorText = value; }
        }

        /// <summary>
        /// The designer writes TooltipErrorText to generated code only when this returns true,
        /// meaning it differs from the default NIP message set by InitErrorTexts.
        /// </summary>
        private bool ShouldSerializeTooltipErrorText()
        {
            return !Equals(TooltipErrorText, OpValidationResources.DefaultNipErrorText);
        }

        [DefaultValue(null)]
        [Editor(typeof(OpValidatingControlListUITypeEditor), typeof(UITypeEditor))]
        public Control PrefixControl
        {
            get { return prefixControl; }
            set { prefixControl = value; }
        }

        private void InitErrorTexts()
        {
            TooltipErrorText = OpValidationResources.DefaultNipErrorText;
        }

        [Description("Walidacja niezależnie od parametru \"Sprawdzanie poprawności NIP\" w konfiguracji")]
        [DefaultValue(false)]
        public bool IgnoreConfigSetting
        {
            get
            {
                return ignoreConfigSettings;
            }
            set
            {
                // Setting the current value again is ignored; a changed value is stored and
                // forwarded only if the validator was created.
                if (value != ignoreConfigSettings)
                {
                    ignoreConfigSettings = value;

                    if (validator != null)
                    {
                        validator.IgnoreConfigSetting = value;
                    }
                }
            }
        }
        #endregion
        #region List of Controls
        ICollection IValidatingControlCollection.Controls { get; set; }
        #endregion
    }
}
