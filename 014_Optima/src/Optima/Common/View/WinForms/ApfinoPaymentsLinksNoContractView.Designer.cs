using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms
{
    public partial class ApfinoPaymentsLinksNoContractView : OpForm
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ApfinoPaymentsLinksNoContractView_InitializeComponent()
        {
            components = new Container();
            var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoPaymentsLinksNoContractView));
            this.uxPanel2 = new OpImage();
            this.uxTitleLabel = new OpLabel();
            this.uxCloseButton = new OpButton();
            this.uxPanel1 = new OpPanel();
            this.uxContainingTextLabel = new OpLabel();
            this.uxPSAIcon = new OpImage();
            this.uxDalnerixApfinoHyperlinkLabel = new OpLabel();
            this.uxLabel1 = new OpLabel();
            this.uxHelpButton = new OpButton();
            ValidationProvider = new OpValidationProvider(components);
            ((ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((ISupportInitialize)(this.uxPanel2)).BeginInit();
            ((ISupportInitialize)(this.uxPanel1)).BeginInit();
            this.uxPanel1.SuspendLayout();
            ((ISupportInitialize)(this.uxPSAIcon)).BeginInit();
            ((ISupportInitialize)(this.ValidationProvider)).BeginInit();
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
            this.uxRibbon.SearchEditItem.EditWidth = (int)resources.GetObject("uxRibbon.SearchEditItem.EditWidth");
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxPanel2
            // 
            resources.ApplyResources(this.uxPanel2, "opImage1");
            this.uxPanel2.BackColor = Color.White;
            this.uxPanel2.BorderStyle = BorderStyle.Fixed3D;
            this.uxPanel2.Name = "opImage1";
            this.uxPanel2.TabStop = false;
            // 
            // uxTitleLabel
            // 
            this.uxTitleLabel.Appearance.BackColor = Color.White;
            this.uxTitleLabel.Appearance.Font = (Font)resources.GetObject("uxTitleLabel.Appearance.Font");
            this.uxTitleLabel.Appearance.ForeColor = Color.Black;
            this.uxTitleLabel.Appearance.Options.UseBackColor = true;
            this.uxTitleLabel.Appearance.Options.UseFont = true;
            this.uxTitleLabel.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxTitleLabel, "uxTitleLabel");
            this.uxTitleLabel.Name = "uxTitleLabel";
            // 
            // uxCloseButton
            // 
            resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
            this.uxCloseButton.Image = "";
            this.uxCloseButton.Name = "uxCloseButton";
            this.uxCloseButton.Click += uxCloseButton_Click;
            // 
            // uxPanel1
            // 
            this.uxPanel1.Controls.Add(this.uxContainingTextLabel);
            this.uxPanel1.Controls.Add(this.uxPSAIcon);
            this.uxPanel1.Controls.Add(this.uxDalnerixApfinoHyperlinkLabel);
            this.uxPanel1.Controls.Add(this.uxLabel1);
            resources.ApplyResources(this.uxPanel1, "opPanel1");
            this.uxPanel1.Name = "opPanel1";
            // 
            // uxContainingTextLabel
            // 
            this.uxContainingTextLabel.Appearance.Options.UseTextOptions = true;
            this.uxContainingTextLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxContainingTextLabel, "opLabel1");
            this.uxContainingTextLabel.Name = "opLabel1";
            //
            // uxPSAIcon
            //
            resources.ApplyResources(this.uxPSAIcon, "opImage2");
            this.uxPSAIcon.Name = "opImage2";
            this.uxPSAIcon.TabStop = false;
            // 
            // uxDalnerixApfinoHyperlinkLabel
            //
            this.uxDalnerixApfinoHyperlinkLabel.AllowHtmlString = true;
            this.uxDalnerixApfinoHyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxDalnerixApfinoHyperlinkLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxDalnerixApfinoHyperlinkLabel, "uxDalnerixApfinoHyperlinkLabel");
            this.uxDalnerixApfinoHyperlinkLabel.Name = "uxDalnerixApfinoHyperlinkLabel";
            this.uxDalnerixApfinoHyperlinkLabel.HyperlinkClick += uxDalnerixApfinoHyperlinkLabel_HyperlinkClick;
            // 
            // uxLabel1
            // 
            this.uxLabel1.Appearance.Font = (Font)resources.GetObject("uxLabel1.Appearance.Font");
            this.uxLabel1.Appearance.Options.UseFont = true;
            this.uxLabel1.Appearance.Options.UseTextOptions = true;
            this.uxLabel1.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxLabel1, "uxLabel1");
            this.uxLabel1.Name = "uxLabel1";
            // 
            // uxHelpButton
            //
            this.uxHelpButton.ImageOptions.Location = ImageLocation.MiddleCenter;
            resources.ApplyResources(this.uxHelpButton, "uxHelpButton");
            this.uxHelpButton.Name = "uxHelpButton";
            this.uxHelpButton.Click += uxHelpButton_Click;
            // 
            // ApfinoPaymentsLinksNoContractView
            // 
            this.AutoPersistSettings = false;
            this.AutoPersistSettingsForChildren = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxTitleLabel);
            this.Controls.Add(this.uxHelpButton);
            this.Controls.Add(this.uxPanel1);
            this.Controls.Add(this.uxCloseButton);
            this.Controls.Add(this.uxPanel2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = (Icon)resources.GetObject("ApfinoPaymentsLinksNoContractView.IconOptions.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = Size;
            this.Name = "ApfinoPaymentsLinksNoContractView";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxPanel2, 0);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            this.Controls.SetChildIndex(this.uxPanel1, 0);
            this.Controls.SetChildIndex(this.uxHelpButton, 0);
            this.Controls.SetChildIndex(this.uxTitleLabel, 0);
            ((ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((ISupportInitialize)(this.uxRibbon)).EndInit();
            ((ISupportInitialize)(this.uxPanel2)).EndInit();
            ((ISupportInitialize)(this.uxPanel1)).EndInit();
            this.uxPanel1.ResumeLayout(false);
            this.uxPanel1.PerformLayout();
            ((ISupportInitialize)(this.uxPSAIcon)).EndInit();
            ((ISupportInitialize)(this.ValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private OpImage uxPanel2;
        private OpLabel uxTitleLabel;
        private OpButton uxCloseButton;
        private OpPanel uxPanel1;
        private OpLabel uxDalnerixApfinoHyperlinkLabel;
        private OpLabel uxLabel1;
        private OpButton uxHelpButton;
        private OpImage uxPSAIcon;
        private OpValidationProvider ValidationProvider;
        private OpLabel uxContainingTextLabel;
    }
}
