using Optima.Common.View.WinForms.Design.Controls;

using OpLabelUnreparentable = Priteno.Common.View.WinForms.Design.Controls.OpLabelUnreparentable;
using OpSpinUnreparentable = Priteno.Common.View.WinForms.Design.Controls.OpSpinUnreparentable;
namespace Optima.Common.View.WinForms.Controls
{
    partial class OpCurrencyAmount
    {
        private System.ComponentModel.IContainer components = null;
        private OpLabelUnreparentable uxAmountLabel;
        private OpSpinUnreparentable uxAmountDenominator;
        private OpSpinUnreparentable uxAmountNumerator;
        private OpLabelUnreparentable uxEquationAmount;

        private void InitializeComponent()
        {
	 System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpCurrencyAmount));
	 this.uxAmountLabel = new Priteno.Common.View.WinForms.Design.Controls.OpLabelUnreparentable();
	 this.uxAmountDenominator = new Priteno.Common.View.WinForms.Design.Controls.OpSpinUnreparentable();
	 this.uxAmountNumerator = new Priteno.Common.View.WinForms.Design.Controls.OpSpinUnreparentable();
	 this.uxEquationAmount = new Priteno.Common.View.WinForms.Design.Controls.OpLabelUnreparentable();
	 ((System.ComponentModel.ISupportInitialize)(this.uxCurrency.Properties)).BeginInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxExchangeType.Properties)).BeginInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxDenominator.Properties)).BeginInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxNumerator.Properties)).BeginInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties.CalendarTimeProperties)).BeginInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties)).BeginInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxAmountDenominator.Properties)).BeginInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxAmountNumerator.Properties)).BeginInit();
	 ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
	 this.SuspendLayout();
	 // 
	 // uxCurrencyLabel
	 // 
	 this.uxCurrencyLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("OpCurrencyAmount.LabelCurrency.Appearance.Font")));
	 this.uxCurrencyLabel.Appearance.Options.UseFont = true;
	 resources.ApplyResources(this.uxCurrencyLabel, "uxCurrencyLabel");
	 // 
	 // uxCurrency
	 // 
	 resources.ApplyResources(this.uxCurrency, "uxCurrency");
	 // 
	 // uxExchangeType
	 // 
	 resources.ApplyResources(this.uxExchangeType, "uxExchangeType");
	 // 
	 // uxDenominator
	 // 
	 resources.ApplyResources(this.uxDenominator, "uxDenominator");
	 this.uxDenominator.Properties.Mask.EditMask = resources.GetString("OpCurrencyAmount.SpinDenominator.Properties.Mask.EditMask");
	 // 
	 // uxEquation
	 // 
	 resources.ApplyResources(this.uxEquation, "uxEquation");
	 // 
	 // uxNumerator
	 // 
	 resources.ApplyResources(this.uxNumerator, "uxNumerator");
	 this.uxNumerator.Properties.Mask.EditMask = resources.GetString("OpCurrencyAmount.SpinNumerator.Properties.Mask.EditMask");
	 // 
	 // uxExchangeDate
	 // 
	 resources.ApplyResources(this.uxExchangeDate, "uxExchangeDate");
	 // 
	 // uxDateLabel
	 // 
	 resources.ApplyResources(this.uxDateLabel, "uxDateLabel");
	 // 
	 // uxStatusMessageProvider
	 // 
	 this.uxStatusMessageProvider.SetStatusMessage(this.uxCurrency, resources.GetString("uxCurrency.StatusMessage"));
	 this.uxStatusMessageProvider.SetStatusMessage(this.uxExchangeType, resources.GetString("uxExchangeType.StatusMessage"));
	 this.uxStatusMessageProvider.SetStatusMessage(this.uxDenominator, resources.GetString("uxDenominator.StatusMessage"));
	 this.uxStatusMessageProvider.SetStatusMessage(this.uxNumerator, resources.GetString("uxNumerator.StatusMessage"));
	 // 
	 // uxAmountLabel
	 // 
	 this.uxAmountLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxAmountLabel.Appearance.Font")));
	 this.uxAmountLabel.Appearance.Options.UseFont = true;
	 resources.ApplyResources(this.uxAmountLabel, "uxAmountLabel");
	 this.uxAmountLabel.Name = "uxAmountLabel";
	 // 
	 // uxAmountDenominator
	 // 
	 resources.ApplyResources(this.uxAmountDenominator, "uxAmountDenominator");
	 this.uxAmountDenominator.Name = "uxAmountDenominator";
	 this.uxAmountDenominator.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
	 this.uxAmountDenominator.Properties.Mask.EditMask = resources.GetString("uxAmountDenominator.Properties.Mask.EditMask");
	 this.uxAmountDenominator.Properties.MaxLength = 12;
	 this.uxAmountDenominator.Properties.MaxValue = new decimal(new int[] {
	      1215752191,
	      23,
	      0,
	      262144});
	 // 
	 // uxAmountNumerator
	 // 
	 resources.ApplyResources(this.uxAmountNumerator, "uxAmountNumerator");
	 this.uxAmountNumerator.Name = "uxAmountNumerator";
	 this.uxAmountNumerator.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
	 this.uxAmountNumerator.Properties.Mask.EditMask = resources.GetString("uxAmountNumerator.Properties.Mask.EditMask");
	 this.uxAmountNumerator.Properties.MaxLength = 12;
	 this.uxAmountNumerator.Properties.MaxValue = new decimal(new int[] {
	      1215752191,
	      23,
	      0,
	      262144});
	 // 
	 // uxEquationAmount
	 // 
	 resources.ApplyResources(this.uxEquationAmount, "uxEquationAmount");
	 this.uxEquationAmount.Name = "uxEquationAmount";
	 // 
	 // OpCurrencyAmount
	 // 
	 resources.ApplyResources(this, "$this");
	 this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	 this.Controls.Add(this.uxEquationAmount);
	 this.Controls.Add(this.uxAmountLabel);
	 this.Controls.Add(this.uxAmountDenominator);
	 this.Controls.Add(this.uxAmountNumerator);
	 this.Name = "OpCurrencyAmount";
	 this.Controls.SetChildIndex(this.uxDateLabel, 0);
	 this.Controls.SetChildIndex(this.uxExchangeDate, 0);
	 this.Controls.SetChildIndex(this.uxCurrencyLabel, 0);
	 this.Controls.SetChildIndex(this.uxCurrency, 0);
	 this.Controls.SetChildIndex(this.uxExchangeType, 0);
	 this.Controls.SetChildIndex(this.uxDenominator, 0);
	 this.Controls.SetChildIndex(this.uxEquation, 0);
	 this.Controls.SetChildIndex(this.uxNumerator, 0);
	 this.Controls.SetChildIndex(this.uxAmountNumerator, 0);
	 this.Controls.SetChildIndex(this.uxAmountDenominator, 0);
	 this.Controls.SetChildIndex(this.uxAmountLabel, 0);
	 this.Controls.SetChildIndex(this.uxEquationAmount, 0);
	 ((System.ComponentModel.ISupportInitialize)(this.uxCurrency.Properties)).EndInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxExchangeType.Properties)).EndInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxDenominator.Properties)).EndInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxNumerator.Properties)).EndInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties.CalendarTimeProperties)).EndInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties)).EndInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxAmountDenominator.Properties)).EndInit();
	 ((System.ComponentModel.ISupportInitialize)(this.uxAmountNumerator.Properties)).EndInit();
	 ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
	 this.ResumeLayout(false);
	 this.PerformLayout();

        }
    }  
}
