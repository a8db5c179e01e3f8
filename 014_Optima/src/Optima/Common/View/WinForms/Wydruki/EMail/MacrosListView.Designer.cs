namespace Optima.Common.View.WinForms.Wydruki.EMail
{
    partial class MacrosListView
    {
        #region Fields

        private System.ComponentModel.IContainer components = null;

        #endregion (Fields)

        #region Methods

        #region Protected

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

        #endregion (Protected)

        #region Private

        #region InitializeComponent()

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(Optima.Common.View.WinForms.Wydruki.EMail.MacrosListView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxMacroList = new Optima.Common.View.WinForms.Controls.OpMultiColumnDropDown();
            this.uxLista_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxMacroList.Properties)).BeginInit();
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
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxMacroList, resources.GetString("uxMacroList.StatusMessage"));
            // 
            // uxRibbon
            // 
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxImageListFromGlobalResource1;
            this.uxRibbon.LargeImages = this.uxImageListFromGlobalResource1;
            this.uxRibbon.PageAnimationLength = 0;
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxMacroList
            // 
            resources.ApplyResources(this.uxMacroList, "uxMacroList");
            this.uxMacroList.MenuManager = this.uxRibbon;
            this.uxMacroList.Name = "uxMacroList";
            this.uxMacroList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxMacroList.Properties.Buttons"))))});
            // 
            // uxLista_Prompt
            // 
            resources.ApplyResources(this.uxLista_Prompt, "uxLista_Prompt");
            this.uxLista_Prompt.Name = "uxLista_Prompt";
            // 
            // MacrosListView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxMacroList);
            this.Controls.Add(this.uxLista_Prompt);
            this.MinimumSize = this.Size;
            this.Name = "MacrosListView";
            this.Controls.SetChildIndex(this.uxLista_Prompt, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxMacroList, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxMacroList.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion (InitializeComponent())

        #endregion (Private)

        #endregion (Methods)

        #region Controls

        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageListFromGlobalResource1;

        private Optima.Common.View.WinForms.Controls.OpLabel uxLista_Prompt;
        private Optima.Common.View.WinForms.Controls.OpMultiColumnDropDown uxMacroList;

        #endregion (Controls)
    }
}
