namespace Optima.Common.View.WinForms
{
    partial class SSOLoginView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(SSOLoginView));
            Optima.Common.View.WinForms.Components.Validation.Rule.OpConditionValidationRule opConditionValidationRule3 = new Optima.Common.View.WinForms.Components.Validation.Rule.OpConditionValidationRule();
            Optima.Common.View.WinForms.Components.Validation.Rule.OpConditionValidationRule opConditionValidationRule1 = new Optima.Common.View.WinForms.Components.Validation.Rule.OpConditionValidationRule();
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.opImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.opValidationProvider1 = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            this.uxLoginTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxPasswordTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxLoginLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPasswordLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxNoLogonButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxLogonButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.opImage1 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxTitleLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opPanel1 = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxHelpButton = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opValidationProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLoginTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPasswordTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opPanel1)).BeginInit();
            this.opPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxLoginTextBox, resources.GetString("uxLoginTextBox.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPasswordTextBox, resources.GetString("uxPasswordTextBox.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxNoLogonButton, resources.GetString("uxNoLogonButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxLogonButton, resources.GetString("uxLogonButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxHelpButton, resources.GetString("uxHelpButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.opImageListFromGlobalResource1;
            this.uxRibbon.LargeImages = this.opImageListFromGlobalResource1;
            this.uxRibbon.PageAnimationLength = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxLoginTextBox
            // 
            resources.ApplyResources(this.uxLoginTextBox, "uxLoginTextBox");
            this.uxLoginTextBox.Name = "uxLoginTextBox";
            this.uxLoginTextBox.Properties.MaxLength = 128;
            opConditionValidationRule3.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.IsNotBlank;
            resources.ApplyResources(opConditionValidationRule3, "opConditionValidationRule3");
            this.opValidationProvider1.SetValidationRule(this.uxLoginTextBox, opConditionValidationRule3);
            // 
            // uxPasswordTextBox
            // 
            resources.ApplyResources(this.uxPasswordTextBox, "uxPasswordTextBox");
            this.uxPasswordTextBox.Name = "uxPasswordTextBox";
            this.uxPasswordTextBox.Properties.MaxLength = 128;
            this.uxPasswordTextBox.Properties.PasswordChar = '*';
            this.uxPasswordTextBox.Properties.UseSystemPasswordChar = true;
            opConditionValidationRule1.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.IsNotBlank;
            resources.ApplyResources(opConditionValidationRule1, "opConditionValidationRule1");
            this.opValidationProvider1.SetValidationRule(this.uxPasswordTextBox, opConditionValidationRule1);
            // 
            // uxLoginLabel
            // 
            this.uxLoginLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxLoginLabel.Appearance.Font")));
            this.uxLoginLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxLoginLabel, "uxLoginLabel");
            this.uxLoginLabel.Name = "uxLoginLabel";
            // 
            // uxPasswordLabel
            // 
            this.uxPasswordLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxPasswordLabel.Appearance.Font")));
            this.uxPasswordLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxPasswordLabel, "uxPasswordLabel");
            this.uxPasswordLabel.Name = "uxPasswordLabel";
            // 
            // uxNoLogonButton
            // 
            resources.ApplyResources(this.uxNoLogonButton, "uxNoLogonButton");
            this.uxNoLogonButton.Name = "uxNoLogonButton";
            this.uxNoLogonButton.Click += new System.EventHandler(this.NoLogonButton_Click);
            // 
            // uxLogonButton
            // 
            this.uxLogonButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxLogonButton.Appearance.Font")));
            this.uxLogonButton.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxLogonButton, "uxLogonButton");
            this.uxLogonButton.Name = "uxLogonButton";
            this.uxLogonButton.Click += new System.EventHandler(this.LogonButton_Click);
            // 
            // opImage1
            // 
            resources.ApplyResources(this.opImage1, "opImage1");
            this.opImage1.BackColor = System.Drawing.Color.White;
            this.opImage1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.opImage1.Name = "opImage1";
            this.opImage1.TabStop = false;
            // 
            // uxTitleLabel
            // 
            this.uxTitleLabel.Appearance.BackColor = System.Drawing.Color.White;
            this.uxTitleLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxTitleLabel.Appearance.Font")));
            this.uxTitleLabel.Appearance.ForeColor = System.Drawing.Color.Black;
            this.uxTitleLabel.Appearance.Options.UseBackColor = true;
            this.uxTitleLabel.Appearance.Options.UseFont = true;
            this.uxTitleLabel.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxTitleLabel, "uxTitleLabel");
            this.uxTitleLabel.Name = "uxTitleLabel";
            // 
            // opPanel1
            // 
            this.opPanel1.Controls.Add(this.uxLoginLabel);
            this.opPanel1.Controls.Add(this.uxLoginTextBox);
            this.opPanel1.Controls.Add(this.uxPasswordLabel);
            this.opPanel1.Controls.Add(this.uxPasswordTextBox);
            resources.ApplyResources(this.opPanel1, "opPanel1");
            this.opPanel1.Name = "opPanel1";
            // 
            // uxHelpButton
            // 
            resources.ApplyResources(this.uxHelpButton, "uxHelpButton");
            this.uxHelpButton.Name = "uxHelpButton";
            this.uxHelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // SSOLoginView
            // 
            this.AcceptButton = this.uxLogonButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxHelpButton);
            this.Controls.Add(this.opPanel1);
            this.Controls.Add(this.uxTitleLabel);
            this.Controls.Add(this.opImage1);
            this.Controls.Add(this.uxLogonButton);
            this.Controls.Add(this.uxNoLogonButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("SSOLoginView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "SSOLoginView";
            this.Controls.SetChildIndex(this.uxNoLogonButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxLogonButton, 0);
            this.Controls.SetChildIndex(this.opImage1, 0);
            this.Controls.SetChildIndex(this.uxTitleLabel, 0);
            this.Controls.SetChildIndex(this.opPanel1, 0);
            this.Controls.SetChildIndex(this.uxHelpButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opValidationProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLoginTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPasswordTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opPanel1)).EndInit();
            this.opPanel1.ResumeLayout(false);
            this.opPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource opImageListFromGlobalResource1;
        private Optima.Common.View.WinForms.Components.OpValidationProvider opValidationProvider1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxLoginLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxLoginTextBox;
        private Optima.Common.View.WinForms.Controls.OpLabel uxPasswordLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxPasswordTextBox;
        private Optima.Common.View.WinForms.Controls.OpButton uxNoLogonButton;
        private Optima.Common.View.WinForms.Controls.OpButton uxLogonButton;
        private Optima.Common.View.WinForms.Controls.OpImage opImage1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxTitleLabel;
        private Optima.Common.View.WinForms.Controls.OpPanel opPanel1;
        private Optima.Common.View.WinForms.Controls.OpButton uxHelpButton;
    }
}
