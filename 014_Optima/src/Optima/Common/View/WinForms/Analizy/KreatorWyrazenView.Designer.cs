namespace Optima.Common.View.WinForms.Analizy
{
    using DevExpress.Utils;
    using Optima.Common.View.WinForms.Components;
    using Optima.Common.View.WinForms.Controls;
    using Optima.Common.View.WinForms.Controls.Ribbon;
    using Optima.Common.View.WinForms.Properties;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    partial class KreatorWyrazenView
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KreatorWyrazenView));
            this.uxPageGroup = new OpRibbonPageGroup();
            this.uxImageList = new OpImageListFromGlobalResource();
            this.uxKoniec_Prompt = new OpLabel();
            this.uxPodglad_Prompt = new OpLabel();
            this.uxPodglad = new OpTextArea();
            this.uxOtaczajApostrofami = new OpCheckBox();
            this.uxWyrazenie = new OpTextArea();
            this.uxPoczatek_Prompt = new OpLabel();
            this.uxBladEwaluacji = new OpTextArea();
            ((ISupportInitialize)base.uxValidationProvider).BeginInit();
            ((ISupportInitialize)base.uxStatusMessageProvider).BeginInit();
            ((ISupportInitialize)base.uxHotKeyProvider).BeginInit();
            ((ISupportInitialize)base.uxRibbon).BeginInit();
            ((ISupportInitialize)this.uxImageList).BeginInit();
            this.uxPodglad.Properties.BeginInit();
            this.uxOtaczajApostrofami.Properties.BeginInit();
            ((ISupportInitialize)(this.uxOtaczajApostrofami)).BeginInit();
            this.uxWyrazenie.Properties.BeginInit();
            this.uxBladEwaluacji.Properties.BeginInit();
            base.SuspendLayout();
            manager.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.DialogResult = DialogResult.OK;
            this.uxSaveButton.ImageOptions.Image = (Image)manager.GetObject("uxSaveButton.ImageOptions.Image");
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            manager.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = (Image)manager.GetObject("uxCancelButton.ImageOptions.Image");
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[]
            {
                this.uxPageGroup
            });
            manager.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            this.uxRibbonToolsPage.Visible = false;
            this.uxStatusMessageProvider.SetStatusMessage(this, manager.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, manager.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, manager.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPodglad, manager.GetString("uxPodglad.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOtaczajApostrofami, manager.GetString("uxOtaczajApostrofami.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWyrazenie, manager.GetString("uxWyrazenie.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxBladEwaluacji, manager.GetString("uxBladEwaluacji.StatusMessage"));
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxImageList;
            this.uxRibbon.LargeImages = this.uxImageList;
            this.uxRibbon.PageAnimationLength = 0;
            manager.ApplyResources(this.uxRibbon, "uxRibbon");
            this.uxPageGroup.Name = "uxRibbonPageGroup";
            manager.ApplyResources(this.uxKoniec_Prompt, "uxKoniec_Prompt");
            this.uxKoniec_Prompt.Appearance.Font = (Font)manager.GetObject("uxKoniec_Prompt.Appearance.Font");
            this.uxKoniec_Prompt.Appearance.Options.UseFont = true;
            this.uxKoniec_Prompt.Name = "uxKoniec_Prompt";
            manager.ApplyResources(this.uxPodglad_Prompt, "uxPodglad_Prompt");
            this.uxPodglad_Prompt.Name = "uxPodglad_Prompt";
            manager.ApplyResources(this.uxPodglad, "uxPodglad");
            this.uxPodglad.MenuManager = this.uxRibbon;
            this.uxPodglad.Name = "uxPodglad";
            this.uxPodglad.Properties.ReadOnly = true;
            this.uxPodglad.Properties.ScrollBars = ScrollBars.None;
            manager.ApplyResources(this.uxOtaczajApostrofami, "uxOtaczajApostrofami");
            this.uxOtaczajApostrofami.Name = "uxOtaczajApostrofami";
            this.uxOtaczajApostrofami.Properties.Caption = manager.GetString("uxOtaczajApostrofami.Properties.Caption");
            this.uxOtaczajApostrofami.CheckedChanged += this.uxOtaczajApostrofami_CheckedChanged;
            manager.ApplyResources(this.uxWyrazenie, "uxWyrazenie");
            this.uxWyrazenie.MenuManager = this.uxRibbon;
            this.uxWyrazenie.Name = "uxWyrazenie";
            this.uxPoczatek_Prompt.Appearance.Font = (Font)manager.GetObject("uxPoczatek_Prompt.Appearance.Font");
            this.uxPoczatek_Prompt.Appearance.Options.UseFont = true;
            manager.ApplyResources(this.uxPoczatek_Prompt, "uxPoczatek_Prompt");
            this.uxPoczatek_Prompt.Name = "uxPoczatek_Prompt";
            manager.ApplyResources(this.uxBladEwaluacji, "uxBladEwaluacji");
            this.uxBladEwaluacji.MenuManager = this.uxRibbon;
            this.uxBladEwaluacji.Name = "uxBladEwaluacji";
            this.uxBladEwaluacji.Properties.Appearance.ForeColor = Color.Red;
            this.uxBladEwaluacji.Properties.Appearance.Options.UseForeColor = true;
            this.uxBladEwaluacji.Properties.ReadOnly = true;
            this.uxBladEwaluacji.Properties.ScrollBars = ScrollBars.None;
            manager.ApplyResources(this, "$this");
            base.Controls.Add(this.uxBladEwaluacji);
            base.Controls.Add(this.uxKoniec_Prompt);
            base.Controls.Add(this.uxPodglad_Prompt);
            base.Controls.Add(this.uxPodglad);
            base.Controls.Add(this.uxOtaczajApostrofami);
            base.Controls.Add(this.uxWyrazenie);
            base.Controls.Add(this.uxPoczatek_Prompt);
            base.MinimumSize = this.Size;
            base.Name = "KreatorWyrazenView";
            this.KeyUp += this.uxWyrazenie_KeyUp;
            base.Controls.SetChildIndex(this.uxPoczatek_Prompt, 0);
            base.Controls.SetChildIndex(this.uxWyrazenie, 0);
            base.Controls.SetChildIndex(this.uxCancelButton, 0);
            base.Controls.SetChildIndex(this.uxOtaczajApostrofami, 0);
            base.Controls.SetChildIndex(this.uxRibbon, 0);
            base.Controls.SetChildIndex(this.uxPodglad, 0);
            base.Controls.SetChildIndex(this.uxPodglad_Prompt, 0);
            base.Controls.SetChildIndex(this.uxKoniec_Prompt, 0);
            base.Controls.SetChildIndex(this.uxBladEwaluacji, 0);
            base.Controls.SetChildIndex(this.uxSaveButton, 0);
            ((ISupportInitialize)base.uxValidationProvider).EndInit();
            ((ISupportInitialize)base.uxStatusMessageProvider).EndInit();
            ((ISupportInitialize)base.uxHotKeyProvider).EndInit();
            ((ISupportInitialize)base.uxRibbon).EndInit();
            ((ISupportInitialize)this.uxImageList).EndInit();
            this.uxPodglad.Properties.EndInit();
            this.uxOtaczajApostrofami.Properties.EndInit();
            ((ISupportInitialize)(this.uxOtaczajApostrofami)).EndInit();
            this.uxWyrazenie.Properties.EndInit();
            this.uxBladEwaluacji.Properties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private OpRibbonPageGroup uxPageGroup;
        private OpImageListFromGlobalResource uxImageList;
        private OpLabel uxKoniec_Prompt;
        private OpLabel uxPodglad_Prompt;
        private OpTextArea uxPodglad;
        private OpCheckBox uxOtaczajApostrofami;
        private OpTextArea uxWyrazenie;
        private OpLabel uxPoczatek_Prompt;
        private OpTextArea uxBladEwaluacji;
    }
}
