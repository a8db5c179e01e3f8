/*
 * Validates a PESEL value through a PeselValidator created from OptimaContext configuration when
 * not in design mode and the context exists. The error message lives in the base ErrorText and is
 * exposed to the designer only as the localizable TooltipErrorText. It defaults to the standard
 * PESEL message and is serialized only when changed.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.Validation;
using Optima.Common.View.WinForms.Design;
using Optima.Common.View.WinForms.ViewResources;
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Components.Validation
{
    public class OpPeselValidationRule : ValidationRule
    {
        #region Fields
        private readonly PeselValidator validator;
        #endregion
        #region Ctors and init
        public OpPeselValidationRule(string name) : base(name)
        {
            //Gdy w designerze nastąpi podwójny klik na obiekcie DXErrorProvider właściwość OptimaContext.Instance
            //zwraca null i dochodzi do wyjątku 'nullReferenceException' w konstruktorze PeselValidator
            if (!DesignModeCheck.DesignMode && OptimaContext.Instance != null)
                validator = new PeselValidator(OptimaContext.Instance.ConfigAccess);

            // Runs after the validator setup, so the default message is in place even when no
            // validator is created.
            InitErrorText();
        }
        #endregion
        #region Public Members
        public override bool Validate(Control control, object value)
        {
            // Convert.ToString turns null into "" before the value reaches the validator.
            return validator.Validate(Convert.ToString(value));
        }
        #endregion
        #region Public Properties   
   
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
        /// The designer writes TooltipErrorText only when this returns true, that is, when it
        /// differs from the default set in InitErrorText.
        /// </summary>
        private bool ShouldSerializeTooltipErrorText()
        {
            return !Equals(TooltipErrorText, OpValidationResources.DefaultPeselErrorText);
        }

        private void InitErrorText()
        {
            TooltipErrorText = OpValidationResources.DefaultPeselErrorText;
        }
        #endregion
    }
}
