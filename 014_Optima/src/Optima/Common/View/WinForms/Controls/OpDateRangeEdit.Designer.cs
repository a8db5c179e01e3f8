namespace Optima.Common.View.WinForms.Controls
{
    partial class OpDateRangeEdit
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpDateRangeEdit));
            this.uxMainPanel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerFlowLayoutPanel();
            this.fromLabel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerLabel();
            this.uxFromDate = new Optima.Common.View.WinForms.Controls.Inner.OpInnerDateEdit();
            this.uxPanelSpace = new Optima.Common.View.WinForms.Controls.Inner.OpInnerLabel();
            this.toLabel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerLabel();
            this.uxToDate = new Optima.Common.View.WinForms.Controls.Inner.OpInnerToDateEdit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            this.uxMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxFromDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFromDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxToDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxToDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxFromDate, resources.GetString("uxFromDate.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxToDate, resources.GetString("uxToDate.StatusMessage"));
            // 
            // uxMainPanel
            // 
            this.uxMainPanel.Controls.Add(this.fromLabel);
            this.uxMainPanel.Controls.Add(this.uxFromDate);
            this.uxMainPanel.Controls.Add(this.uxPanelSpace);
            this.uxMainPanel.Controls.Add(this.toLabel);
            this.uxMainPanel.Controls.Add(this.uxToDate);
            resources.ApplyResources(this.uxMainPanel, "uxMainPanel");
            this.uxMainPanel.Name = "uxMainPanel";
            // 
            // fromLabel
            // 
            resources.ApplyResources(this.fromLabel, "uxFromLabel");
            this.fromLabel.Name = "uxFromLabel";
            // 
            // uxFromDate
            // 
            resources.ApplyResources(this.uxFromDate, "uxFromDate");
            this.uxFromDate.Name = "uxFromDate";
            this.uxFromDate.Properties.Appearance.Options.UseTextOptions = true;
            this.uxFromDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxFromDate.Properties.ValidateOnEnterKey = true;
            this.uxFromDate.EditValueChanged += new System.EventHandler(this.uxDate_EditValueChanged);
            this.uxFromDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.uxDate_EditValueChanging);
            this.uxFromDate.Validating += new System.ComponentModel.CancelEventHandler(this.uxDate_Validating);
            // 
            // uxPanelSpace
            // 
            this.uxPanelSpace.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.uxPanelSpace, "uxPanelSpace");
            this.uxPanelSpace.Name = "uxPanelSpace";
            // 
            // toLabel
            // 
            resources.ApplyResources(this.toLabel, "uxToLabel");
            this.toLabel.Name = "uxToLabel";
            // 
            // uxToDate
            // 
            resources.ApplyResources(this.uxToDate, "uxToDate");
            this.uxToDate.Name = "uxToDate";
            this.uxToDate.Properties.Appearance.Options.UseTextOptions = true;
            this.uxToDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxToDate.Properties.ValidateOnEnterKey = true;
            this.uxToDate.EditValueChanged += new System.EventHandler(this.uxDate_EditValueChanged);
            this.uxToDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.uxDate_EditValueChanging);
            this.uxToDate.Validating += new System.ComponentModel.CancelEventHandler(this.uxDate_Validating);
            // 
            // OpDateRangeEdit
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxMainPanel);
            this.Name = "OpDateRangeEdit";
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            this.uxMainPanel.ResumeLayout(false);
            this.uxMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxFromDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFromDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxToDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxToDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Inner.OpInnerFlowLayoutPanel uxMainPanel;
        protected Inner.OpInnerDateEdit uxFromDate;
        protected Inner.OpInnerToDateEdit uxToDate;
        internal Inner.OpInnerLabel fromLabel;
        internal Inner.OpInnerLabel toLabel;
        private Inner.OpInnerLabel uxPanelSpace;
    }
}
