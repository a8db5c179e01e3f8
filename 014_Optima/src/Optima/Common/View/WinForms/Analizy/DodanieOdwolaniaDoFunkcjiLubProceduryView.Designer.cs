namespace Optima.Common.View.WinForms.Analizy
{
    public partial class DodanieOdwolaniaDoFunkcjiLubProceduryView
    {
        private global::System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(DodanieOdwolaniaDoFunkcjiLubProceduryView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource();
            this.uxParametry_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPodglad_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxLista_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPodglad = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxFunkcjeSystemowe = new Optima.Common.View.WinForms.Controls.OpMultiColumnDropDown();
            this.uxParametry = new Optima.Common.View.WinForms.Controls.OpTextArea();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFunkcjeSystemowe.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxParametry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodglad.Properties)).BeginInit();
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
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxFunkcjeSystemowe, resources.GetString("uxFunkcjeSystemowe.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxParametry, resources.GetString("uxParametry.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPodglad, resources.GetString("uxPodglad.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxImageList;
            this.uxRibbon.LargeImages = this.uxImageList;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxFunkcjeSystemowe
            // 
            resources.ApplyResources(this.uxFunkcjeSystemowe, "uxFunkcjeSystemowe");
            this.uxFunkcjeSystemowe.MenuManager = this.uxRibbon;
            this.uxFunkcjeSystemowe.Name = "uxFunkcjeSystemowe";
            this.uxFunkcjeSystemowe.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxFunkcjeSystemowe.Properties.Buttons"))))});
            // 
            // uxParametry_Prompt
            // 
            resources.ApplyResources(this.uxParametry_Prompt, "uxParametry_Prompt");
            this.uxParametry_Prompt.Name = "uxParametry_Prompt";
            // 
            // uxPodglad_Prompt
            // 
            resources.ApplyResources(this.uxPodglad_Prompt, "uxPodglad_Prompt");
            this.uxPodglad_Prompt.Name = "uxPodglad_Prompt";
            // 
            // uxLista_Prompt
            // 
            resources.ApplyResources(this.uxLista_Prompt, "uxLista_Prompt");
            this.uxLista_Prompt.Name = "uxLista_Prompt";
            // 
            // uxParametry
            // 
            resources.ApplyResources(this.uxParametry, "uxParametry");
            this.uxParametry.MenuManager = this.uxRibbon;
            this.uxParametry.Name = "uxParametry";
            this.uxParametry.Properties.ReadOnly = true;
            this.uxParametry.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // uxPodglad
            // 
            resources.ApplyResources(this.uxPodglad, "uxPodglad");
            this.uxPodglad.MenuManager = this.uxRibbon;
            this.uxPodglad.Name = "uxPodglad";
            this.uxPodglad.Properties.ReadOnly = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxFunkcjeSystemowe);
            this.Controls.Add(this.uxParametry_Prompt);
            this.Controls.Add(this.uxParametry);
            this.Controls.Add(this.uxPodglad_Prompt);
            this.Controls.Add(this.uxLista_Prompt);
            this.Controls.Add(this.uxPodglad);
            this.MinimumSize = this.Size;
            this.Name = "DodanieOdwolaniaDoFunkcjiLubProceduryView";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            this.Controls.SetChildIndex(this.uxPodglad, 0);
            this.Controls.SetChildIndex(this.uxLista_Prompt, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxPodglad_Prompt, 0);
            this.Controls.SetChildIndex(this.uxParametry, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxParametry_Prompt, 0);
            this.Controls.SetChildIndex(this.uxFunkcjeSystemowe, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFunkcjeSystemowe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxParametry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodglad.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private WinForms.Components.OpImageListFromGlobalResource uxImageList;
        private Optima.Common.View.WinForms.Controls.OpMultiColumnDropDown uxFunkcjeSystemowe;
        private global::Optima.Common.View.WinForms.Controls.OpLabel uxParametry_Prompt;
        private global::Optima.Common.View.WinForms.Controls.OpTextArea uxParametry;
        private global::Optima.Common.View.WinForms.Controls.OpLabel uxPodglad_Prompt;
        private global::Optima.Common.View.WinForms.Controls.OpLabel uxLista_Prompt;
        private global::Optima.Common.View.WinForms.Controls.OpTextBox uxPodglad;
    }
}
