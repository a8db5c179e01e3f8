using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpCurrencyAmount = Optima.Common.View.WinForms.Controls.OpCurrencyAmount;
using OpLabel = Optima.Common.View.WinForms.Controls.OpLabel;
using OpSpin = Optima.Common.View.WinForms.Controls.OpSpin;
namespace Priteno.Common.View.WinForms.Controls
{
    public class OpCurrencySettledAmount : OpCurrencyAmount
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        public OpCurrencySettledAmount()
        {
            components = null;
            InitializeComponent();
        }

        protected override Padding DefaultMargin
        {
            get
            {
                return new Padding(3, 0, 3, 0);
            }
        }

        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                if (ReadOnly != value)
                {
                    base.ReadOnly = value;
                    uxSettlementDenominator.ReadOnly = ReadOnly;
                    uxSettlementNumerator.ReadOnly = ReadOnly;
                    uxRemainDenominator.ReadOnly = ReadOnly;
                    uxRemainNumerator.ReadOnly = ReadOnly;
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpCurrencySettledAmount));
            this.uxSettlementLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxRemainLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSettlementDenominator = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.uxSettlementNumerator = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.uxRemainDenominator = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.uxRemainNumerator = new Optima.Common.View.WinForms.Controls.OpSpin();
            this.uxEquationSettlement = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxEquationRemain = new Optima.Common.View.WinForms.Controls.OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDenominator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNumerator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSettlementDenominator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSettlementNumerator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRemainDenominator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRemainNumerator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxCurrencyLabel
            // 
            this.uxCurrencyLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("OpCurrencySettledAmount.LabelCurrency.Appearance.Font")));
            this.uxCurrencyLabel.Appearance.Options.UseFont = true;
            // 
            // uxDenominator
            // 
            this.uxDenominator.Properties.Mask.EditMask = resources.GetString("OpCurrencySettledAmount.SpinDenominator.Properties.Mask.EditMask");
            // 
            // uxNumerator
            // 
            this.uxNumerator.Properties.Mask.EditMask = resources.GetString("OpCurrencySettledAmount.SpinNumerator.Properties.Mask.EditMask");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCurrency, resources.GetString("uxCurrency.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxExchangeType, resources.GetString("uxExchangeType.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDenominator, resources.GetString("uxDenominator.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxNumerator, resources.GetString("uxNumerator.StatusMessage"));
            // 
            // uxSettlementLabel
            // 
            resources.ApplyResources(this.uxSettlementLabel, "uxSettlementLabel");
            this.uxSettlementLabel.Name = "uxSettlementLabel";
            // 
            // uxRemainLabel
            // 
            resources.ApplyResources(this.uxRemainLabel, "uxRemainLabel");
            this.uxRemainLabel.Name = "uxRemainLabel";
            // 
            // uxSettlementDenominator
            // 
            resources.ApplyResources(this.uxSettlementDenominator, "uxSettlementDenominator");
            this.uxSettlementDenominator.Name = "uxSettlementDenominator";
            this.uxSettlementDenominator.Properties.Mask.EditMask = resources.GetString("uxSettlementDenominator.Properties.Mask.EditMask");
            this.uxSettlementDenominator.Properties.MaxLength = 7;
            this.uxSettlementDenominator.Properties.MaxValue = new decimal(new int[] {
            1215752191,
            23,
            0,
            262144});
            // 
            // uxSettlementNumerator
            // 
            resources.ApplyResources(this.uxSettlementNumerator, "uxSettlementNumerator");
            this.uxSettlementNumerator.Name = "uxSettlementNumerator";
            this.uxSettlementNumerator.Properties.Mask.EditMask = resources.GetString("uxSettlementNumerator.Properties.Mask.EditMask");
            this.uxSettlementNumerator.Properties.MaxLength = 7;
            this.uxSettlementNumerator.Properties.MaxValue = new decimal(new int[] {
            1215752191,
            23,
            0,
            262144});
            // 
            // uxRemainDenominator
            // 
            resources.ApplyResources(this.uxRemainDenominator, "uxRemainDenominator");
            this.uxRemainDenominator.Name = "uxRemainDenominator";
            this.uxRemainDenominator.Properties.Mask.EditMask = resources.GetString("uxRemainDenominator.Properties.Mask.EditMask");
            this.uxRemainDenominator.Properties.MaxLength = 7;
            this.uxRemainDenominator.Properties.MaxValue = new decimal(new int[] {
            1215752191,
            23,
            0,
            262144});
            // 
            // uxRemainNumerator
            // 
            resources.ApplyResources(this.uxRemainNumerator, "uxRemainNumerator");
            this.uxRemainNumerator.Name = "uxRemainNumerator";
            this.uxRemainNumerator.Properties.Mask.EditMask = resources.GetString("uxRemainNumerator.Properties.Mask.EditMask");
            this.uxRemainNumerator.Properties.MaxLength = 7;
            this.uxRemainNumerator.Properties.MaxValue = new decimal(new int[] {
            1215752191,
            23,
            0,
            262144});
            // 
            // uxEquationSettlement
            // 
            resources.ApplyResources(this.uxEquationSettlement, "uxEquationSettlement");
            this.uxEquationSettlement.Name = "uxEquationSettlement";
            // 
            // uxEquationRemain
            // 
            resources.ApplyResources(this.uxEquationRemain, "uxEquationRemain");
            this.uxEquationRemain.Name = "uxEquationRemain";
            // 
            // OpCurrencySettledAmount
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxEquationRemain);
            this.Controls.Add(this.uxEquationSettlement);
            this.Controls.Add(this.uxRemainNumerator);
            this.Controls.Add(this.uxRemainDenominator);
            this.Controls.Add(this.uxSettlementNumerator);
            this.Controls.Add(this.uxSettlementDenominator);
            this.Controls.Add(this.uxRemainLabel);
            this.Controls.Add(this.uxSettlementLabel);
            this.Name = "OpCurrencySettledAmount";
            this.Controls.SetChildIndex(this.uxDateLabel, 0);
            this.Controls.SetChildIndex(this.uxExchangeDate, 0);
            this.Controls.SetChildIndex(this.uxCurrencyLabel, 0);
            this.Controls.SetChildIndex(this.uxCurrency, 0);
            this.Controls.SetChildIndex(this.uxExchangeType, 0);
            this.Controls.SetChildIndex(this.uxDenominator, 0);
            this.Controls.SetChildIndex(this.uxEquation, 0);
            this.Controls.SetChildIndex(this.uxNumerator, 0);
            this.Controls.SetChildIndex(this.uxSettlementLabel, 0);
            this.Controls.SetChildIndex(this.uxRemainLabel, 0);
            this.Controls.SetChildIndex(this.uxSettlementDenominator, 0);
            this.Controls.SetChildIndex(this.uxSettlementNumerator, 0);
            this.Controls.SetChildIndex(this.uxRemainDenominator, 0);
            this.Controls.SetChildIndex(this.uxRemainNumerator, 0);
            this.Controls.SetChildIndex(this.uxEquationSettlement, 0);
            this.Controls.SetChildIndex(this.uxEquationRemain, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDenominator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNumerator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSettlementDenominator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSettlementNumerator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRemainDenominator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRemainNumerator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private OpLabel uxSettlementLabel;
        private OpLabel uxRemainLabel;
        private OpSpin uxSettlementDenominator;
        private OpSpin uxSettlementNumerator;
        private OpSpin uxRemainDenominator;
        private OpSpin uxRemainNumerator;
        private OpLabel uxEquationSettlement;
        private OpLabel uxEquationRemain;
    }
}
