/*
 * Extends the currency picker from OpCurrencyBase with an amount row of four controls: a label,
 * two spin editors and an equation label. AmountAvailable adds or removes that row by setting each
 * control's Parent, and ReadOnly pushes its state down to every child currently in Controls. After
 * construction, each CurrencyChanged event from uxCurrency runs UpdateAmountVisibility, which
 * copies the currency symbol and shows or hides the row. Visibility depends on
 * SystemCurrencyNotSelected and AmountAlwaysVisible.
 */
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Forms;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls
{
    [Designer(typeof(Design.Designers.OpCurrencyAmountDesigner))]
    public partial class OpCurrencyAmount : OpCurrencyBase
    {
        /// <summary>
        /// Stays false until InitializeComponent returns, so UpdateAmountVisibility ignores any
        /// calls made while the designer code runs.
        /// </summary>
        private bool initialized;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool amountAlwaysVisible;

        public OpCurrencyAmount()
        {
	 initialized = false;
	 components = null;
	 InitializeComponent();
	 initialized = true;
	 // The handler is attached only after initialized is set, so the first visibility update comes
	 // with the first currency change.
	 uxCurrency.CurrencyChanged += new System.EventHandler(uxCurrency_CurrencyChanged);
        }

        #region Layout

        protected override System.Windows.Forms.Padding DefaultMargin
        {
	 get => OptimaLayout.EmptyMargin;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpLabel LabelAmount
        {
	 get { return uxAmountLabel; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpSpin SpinAmountDenominator
        {
	 get { return uxAmountDenominator; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpLabel LabelAmountEquation
        {
	 get { return uxEquationAmount; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpSpin SpinAmountNumerator
        {
	 get { return uxAmountNumerator; }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Czy dostępne ma być ustawianie kwoty")]
        public bool AmountAvailable
        {
	 // Only the denominator's Parent is read, since the setter always moves all four controls
	 // together.
	 get { return uxAmountDenominator.Parent != null; }
	 set
	 {
	     SetAttached(uxAmountLabel, value);
	     SetAttached(uxAmountDenominator, value);
	     SetAttached(uxEquationAmount, value);
	     SetAttached(uxAmountNumerator, value);
	 }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Czy kwoty zawsze mają być widoczne")]
        public bool AmountAlwaysVisible
        {
	 get { return amountAlwaysVisible; }
	 // Setting this does not refresh visibility, so the change shows at the next currency change.
	 set { amountAlwaysVisible = value; }
        }

        #endregion

        #region ReadOnly

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool ReadOnly
        {
	 get { return base.ReadOnly; }
	 set
	 {
	     // Only a real change is propagated, which avoids relocking every child when the same
	     // value is set again.
	     if (ReadOnly != value)
	     {
	         base.ReadOnly = value;

	         // Amount controls detached by AmountAvailable are not in Controls, so they are not
	         // updated here.
	         foreach (Control c in Controls)
	         {
	             if (c is IReadOnlySupport)
	             {
	                 (c as IReadOnlySupport).ReadOnly = this.ReadOnly;
	             }
	             else
	             {
	                 c.LockRecursive(this.ReadOnly);
	             }
	         }
	     }
	 }
        }

        #endregion

        #region Utils

        private void SetAttached(Control control, bool attached)
        {
	 // Null removes the control from this container's Controls, and this adds it back.
	 control.Parent = (Control)(attached ? this : null);
        }

        private void UpdateAmountVisibility()
        {
	 if (initialized)
	 {
	     if (uxCurrency.Currency != null)
	     {
	         // When Currency is null, the previous symbol stays on the denominator.
	         uxAmountDenominator.Properties.CurrencySymbol = uxCurrency.Currency.Symbol;
	     }

	     // At design time every amount control stays visible so it can be laid out.
	     if (DesignModeCheck.DesignMode == false)
	     {
	         bool sys_curr_checked = SystemCurrencyNotSelected();

	         if (uxAmountDenominator != null)
	         {
	             // The denominator and label follow AmountAlwaysVisible, but the numerator and
	             // equation appear only when SystemCurrencyNotSelected returns true.
	             uxAmountDenominator.Visible = sys_curr_checked || this.AmountAlwaysVisible;
	         }
	         this.uxAmountLabel.Visible = sys_curr_checked || this.AmountAlwaysVisible;
	         uxAmountNumerator.Visible = sys_curr_checked;
	         uxEquationAmount.Visible = sys_curr_checked;
	     }
	 }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
	 if (disposing && (components != null))
	 {
	     components.Dispose();
	 }
	 base.Dispose(disposing);
        }
        #endregion
        private void uxCurrency_CurrencyChanged(object sender, EventArgs e) => UpdateAmountVisibility();
    }
}
