namespace Optima.Common.View.WinForms
{
    partial class ApfinoFactoringInvoicesSentSummaryView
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoFactoringInvoicesSentSummaryView));
            this.opImage1 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxTitleLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCloseButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.opPanel1 = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxSummaryLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDalnerixApfinoHyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSummaryLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxHelpButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opPanel1)).BeginInit();
            this.opPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxHelpButton, resources.GetString("uxHelpButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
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
            this.uxTitleLabel.Appearance.Options.UseBackColor = true;
            this.uxTitleLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxTitleLabel, "uxTitleLabel");
            this.uxTitleLabel.Name = "uxTitleLabel";
            // 
            // uxCloseButton
            // 
            resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
            this.uxCloseButton.Image = "";
            this.uxCloseButton.Name = "uxCloseButton";
            this.uxCloseButton.Click += new System.EventHandler(this.uxCloseButton_Click);
            // 
            // opPanel1
            // 
            this.opPanel1.Controls.Add(this.uxSummaryLabel2);
            this.opPanel1.Controls.Add(this.uxDalnerixApfinoHyperlinkLabel);
            this.opPanel1.Controls.Add(this.uxSummaryLabel);
            resources.ApplyResources(this.opPanel1, "opPanel1");
            this.opPanel1.Name = "opPanel1";
            // 
            // uxSummaryLabel2
            // 
            this.uxSummaryLabel2.Appearance.Options.UseTextOptions = true;
            this.uxSummaryLabel2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.uxSummaryLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxSummaryLabel2, "uxSummaryLabel2");
            this.uxSummaryLabel2.Name = "uxSummaryLabel2";
            // 
            // uxDalnerixApfinoHyperlinkLabel
            // 
            this.uxDalnerixApfinoHyperlinkLabel.AllowHtmlString = true;
            this.uxDalnerixApfinoHyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxDalnerixApfinoHyperlinkLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.uxDalnerixApfinoHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxDalnerixApfinoHyperlinkLabel, "uxDalnerixApfinoHyperlinkLabel");
            this.uxDalnerixApfinoHyperlinkLabel.Name = "uxDalnerixApfinoHyperlinkLabel";
            this.uxDalnerixApfinoHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // uxSummaryLabel
            // 
            this.uxSummaryLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxSummaryLabel.Appearance.Font")));
            this.uxSummaryLabel.Appearance.Options.UseFont = true;
            this.uxSummaryLabel.Appearance.Options.UseTextOptions = true;
            this.uxSummaryLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.uxSummaryLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxSummaryLabel, "uxSummaryLabel");
            this.uxSummaryLabel.Name = "uxSummaryLabel";
            // 
            // uxHelpButton
            // 
            this.uxHelpButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            resources.ApplyResources(this.uxHelpButton, "uxHelpButton");
            this.uxHelpButton.Name = "uxHelpButton";
            this.uxHelpButton.Click += new System.EventHandler(this.uxHelpButton_Click);
            // 
            // ApfinoFactoringInvoicesSentSummaryView
            // 
            this.AutoPersistSettings = false;
            this.AutoPersistSettingsForChildren = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxHelpButton);
            this.Controls.Add(this.opPanel1);
            this.Controls.Add(this.uxCloseButton);
            this.Controls.Add(this.uxTitleLabel);
            this.Controls.Add(this.opImage1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoFactoringInvoicesSentSummaryView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ApfinoFactoringInvoicesSentSummaryView";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.opImage1, 0);
            this.Controls.SetChildIndex(this.uxTitleLabel, 0);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            this.Controls.SetChildIndex(this.opPanel1, 0);
            this.Controls.SetChildIndex(this.uxHelpButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opPanel1)).EndInit();
            this.opPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Optima.Common.View.WinForms.Controls.OpImage opImage1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxTitleLabel;
        private Optima.Common.View.WinForms.Controls.OpButton uxCloseButton;
        private Optima.Common.View.WinForms.Controls.OpPanel opPanel1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxDalnerixApfinoHyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSummaryLabel;
        private Optima.Common.View.WinForms.Controls.OpButton uxHelpButton;
        private Optima.Common.View.WinForms.Components.OpValidationProvider uxValidationProvider;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSummaryLabel2;
    }
}
