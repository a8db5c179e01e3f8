using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.Analizy
{
    partial class KreatorZmiennychTekstowychView
    {
        private System.ComponentModel.IContainer components;
        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxGlobalResources;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNazwa_Prompt;
        private Optima.Common.View.WinForms.Controls.OpLabel uxKoniec_Prompt;
        private Optima.Common.View.WinForms.Controls.OpLabel uxDeklaracja_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextArea uxDeklaracja;
        private Optima.Common.View.WinForms.Controls.OpLabel uxPoczatek_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxNazwa;

        /// <summary>
        /// Wykonywane przy niszczeniu obiektu klasy
        /// </summary>
        /// <param name="disposing">true wykonuje, false nie</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KreatorZmiennychTekstowychView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxGlobalResources = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource();
            this.uxNazwa_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxNazwa = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxKoniec_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDeklaracja_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDeklaracja = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxPoczatek_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGlobalResources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDeklaracja.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            this.uxRibbonToolsPage.Visible = false;
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            // 
            // uxItemStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxNazwa, resources.GetString("uxNazwa.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDeklaracja, resources.GetString("uxDeklaracja.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxGlobalResources;
            this.uxRibbon.LargeImages = this.uxGlobalResources;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxNazwa_Prompt
            // 
            this.uxNazwa_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxNazwa_Prompt.Appearance.Font")));
            this.uxNazwa_Prompt.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxNazwa_Prompt, "uxNazwa_Prompt");
            this.uxNazwa_Prompt.Name = "uxNazwa_Prompt";
            // 
            // uxNazwa
            // 
            resources.ApplyResources(this.uxNazwa, "uxNazwa");
            this.uxNazwa.MenuManager = this.uxRibbon;
            this.uxNazwa.Name = "uxNazwa";
            // 
            // uxKoniec_Prompt
            // 
            resources.ApplyResources(this.uxKoniec_Prompt, "uxKoniec_Prompt");
            this.uxKoniec_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxKoniec_Prompt.Appearance.Font")));
            this.uxKoniec_Prompt.Appearance.Options.UseFont = true;
            this.uxKoniec_Prompt.Name = "uxKoniec_Prompt";
            // 
            // uxDeklaracja_Prompt
            // 
            resources.ApplyResources(this.uxDeklaracja_Prompt, "uxDeklaracja_Prompt");
            this.uxDeklaracja_Prompt.Name = "uxDeklaracja_Prompt";
            // 
            // uxDeklaracja
            // 
            resources.ApplyResources(this.uxDeklaracja, "uxDeklaracja");
            this.uxDeklaracja.MenuManager = this.uxRibbon;
            this.uxDeklaracja.Name = "uxDeklaracja";
            // 
            // uxPoczatek_Prompt
            // 
            this.uxPoczatek_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxPoczatek_Prompt.Appearance.Font")));
            this.uxPoczatek_Prompt.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxPoczatek_Prompt, "uxPoczatek_Prompt");
            this.uxPoczatek_Prompt.Name = "uxPoczatek_Prompt";
            // 
            // KreatorZmiennychTekstowychView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxNazwa_Prompt);
            this.Controls.Add(this.uxNazwa);
            this.Controls.Add(this.uxKoniec_Prompt);
            this.Controls.Add(this.uxDeklaracja_Prompt);
            this.Controls.Add(this.uxDeklaracja);
            this.Controls.Add(this.uxPoczatek_Prompt);
            this.MinimumSize = this.Size;
            this.Name = "KreatorZmiennychTekstowychView";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uxDeklaracja_KeyUp);
            this.Controls.SetChildIndex(this.uxPoczatek_Prompt, 0);
            this.Controls.SetChildIndex(this.uxDeklaracja, 0);
            this.Controls.SetChildIndex(this.uxDeklaracja_Prompt, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxKoniec_Prompt, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxNazwa, 0);
            this.Controls.SetChildIndex(this.uxNazwa_Prompt, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGlobalResources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDeklaracja.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
