namespace Optima.Common.View.WinForms.Definicje
{
    partial class DDfSeriaEdycjaView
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(DDfSeriaEdycjaView));
            Optima.Common.View.WinForms.Components.Validation.Rule.OpUniqueFieldValidationRule opUniqueFieldValidationRule1 = new Optima.Common.View.WinForms.Components.Validation.Rule.OpUniqueFieldValidationRule();
            this.uxPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxDescription = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this._rgBindingSource = new Optima.Common.View.WinForms.Components.OpBindingSource(this.components);
            this.uxDescriptionLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxName = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxNameLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPanel)).BeginInit();
            this.uxPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rgBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDescription, resources.GetString("uxDescription.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxName, resources.GetString("uxName.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxPanel
            // 
            this.uxPanel.Controls.Add(this.uxDescription);
            this.uxPanel.Controls.Add(this.uxDescriptionLabel);
            this.uxPanel.Controls.Add(this.uxName);
            this.uxPanel.Controls.Add(this.uxNameLabel);
            resources.ApplyResources(this.uxPanel, "uxPanel");
            this.uxPanel.Name = "uxPanel";
            // 
            // uxDescription
            // 
            this.uxDescription.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._rgBindingSource, "Opis", true));
            resources.ApplyResources(this.uxDescription, "uxDescription");
            this.uxDescription.MenuManager = this.uxRibbon;
            this.uxDescription.Name = "uxDescription";
            this.uxDescription.Properties.MaxLength = 50;
            // 
            // _rgBindingSource
            // 
            this._rgBindingSource.ContainerControl = this;
            this._rgBindingSource.DataSource = typeof(CDNHeal.ICfgGrupa);
            // 
            // uxDescriptionLabel
            // 
            resources.ApplyResources(this.uxDescriptionLabel, "uxDescriptionLabel");
            this.uxDescriptionLabel.Name = "uxDescriptionLabel";
            // 
            // uxName
            // 
            this.uxName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._rgBindingSource, "Nazwa", true));
            resources.ApplyResources(this.uxName, "uxName");
            this.uxName.MenuManager = this.uxRibbon;
            this.uxName.Name = "uxName";
            this.uxName.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.uxName.Properties.MaxLength = 5;
            this.uxValidationProvider.SetRequired(this.uxName, true);
            opUniqueFieldValidationRule1.FieldName = "Gru_Nazwa";
            opUniqueFieldValidationRule1.From = "CDN.Grupy";
            this.uxValidationProvider.SetValidationRule(this.uxName, opUniqueFieldValidationRule1);
            // 
            // uxNameLabel
            // 
            this.uxNameLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxNameLabel.Appearance.Font")));
            this.uxNameLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxNameLabel, "uxNameLabel");
            this.uxNameLabel.Name = "uxNameLabel";
            // 
            // DDfSeriaEdycjaView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxPanel);
            this.MaximizeBox = false;
            this.Name = "DDfSeriaEdycjaView";
            this.Sex = FormSex.Female;
            this.StartupField = this.uxName;
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPanel)).EndInit();
            this.uxPanel.ResumeLayout(false);
            this.uxPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rgBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Optima.Common.View.WinForms.Controls.OpPanel uxPanel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxDescription;
        private Optima.Common.View.WinForms.Controls.OpLabel uxDescriptionLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxName;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNameLabel;
        private Optima.Common.View.WinForms.Components.OpBindingSource _rgBindingSource;
    }
}
