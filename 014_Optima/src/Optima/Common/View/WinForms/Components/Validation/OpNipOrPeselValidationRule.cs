/*
 * Checks a value with either a PESEL or a NIP validator, chosen by the length of its string form,
 * and sets the tooltip error text to match the branch taken. Both validators are built from
 * OptimaContext configuration, and only outside design mode when the context exists. In the NIP
 * branch, a BaseEdit used as PrefixControl can let the value pass unchecked. IgnoreConfigSetting
 * reaches the NIP validator only.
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
    public class OpNipOrPeselValidationRule : ValidationRule, IValidatingControlCollection
    {
        #region Fields
        /// <summary>
        /// Created once in the constructor, and left null in design mode or when there is no
        /// context.
        /// </summary>
        private readonly NipValidator nipValidator;
        private readonly PeselValidator peselValidator;
        private bool ignoreConfigSettings;
        private Control prefixControl;
        #endregion
        #region Ctors and init
        public OpNipOrPeselValidationRule(string name) : base(name)
        {
            ignoreConfigSettings = false;
            prefixControl = null;
            // Matches the DefaultValue attribute on ErrorType, so the designer persists it only
            // when changed.
            ErrorType = ErrorType.Critical;

            //Gdy w designerze nastąpi podwójny klik na obiekcie DXErrorProvider właściwość OptimaContext.Instance
            //zwraca null i dochodzi do wyjątku 'nullReferenceException' w konstruktorze NipValidator
            if (!DesignModeCheck.DesignMode && OptimaContext.Instance != null)
            {
                nipValidator = new NipValidator(OptimaContext.Instance.ConfigAccess);
                peselValidator = new PeselValidator(OptimaContext.Instance.ConfigAccess);
            }

            // Gives the rule the NIP message as its starting tooltip text, before any Validate
            // call picks a branch.
            InitErrorTexts();
        }
        #endregion
        #region Public Members
        public override bool Validate(Control control, object value)
        {
            // Convert.ToString gives "" for null, so a null value (length 0) takes the NIP branch.
            // "12345678901" (11 characters) goes to the PESEL validator, while "123456789" goes to
            // NIP.
            if (Convert.ToString(value).Length == 11)
            {
                // The text is rewritten on every call, so the tooltip follows the branch last
                // taken and replaces any text set in the designer.
                TooltipErrorText = OpValidationResources.DefaultPeselErrorText;
                return peselValidator.Validate(Convert.ToString(value));
            }
            else
            {
                TooltipErrorText = OpValidationResources.DefaultNipErrorText;

                // Passes only when PrefixControl is a BaseEdit whose EditValue is non-null and
                // whose text is neither "" nor "PL". For example, "DE" returns true, while null,
                // "" or "PL" fall through to the NIP validator. Any other control type never
                // passes here.
                if (PrefixControl is BaseEdit && ((BaseEdit)PrefixControl).EditValue != null && ((BaseEdit)PrefixControl).EditValue.ToString() != "" && ((BaseEdit)PrefixControl).EditValue.ToString() != "PL") //skipujemy gdy kraj jest inny niż PL
                    return true;

                return nipValidator.Validate(Convert.ToString(value));
            }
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

        /// <summary>
        /// Shares storage with the hidden ErrorText; this is the name the designer shows and
        /// localizes.
        /// </summary>
        [Localizable(true)]
        public string TooltipErrorText
        {
            get { return base.ErrorText; }
            set { base.ErrorText = value; }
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
                // Only a real change is stored and forwarded, and only to the NIP validator when
                // it exists; the PESEL validator never receives it.
                if (value != ignoreConfigSettings)
                {
                    ignoreConfigSettings = value;

                    if (nipValidator != null)
                    {
                        nipValidator.IgnoreConfigSetting = value;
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
