namespace Optima.Common.View.WinForms.IBard24
{
    partial class IBard24FileLookupView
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(IBard24FileLookupView));
            this.uxChooseFileLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxBrowseQueue = new Optima.Common.View.WinForms.Controls.OpTreeSublist();
            this.uxBrowseQueue_FullPath = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxBrowseQueue_Type = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxEventImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource();
            this.uxClose = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxSelect = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxAdvancedAnchorer = new Optima.Common.View.WinForms.Components.OpAdvancedAnchorer();
            this.uxFileNamePanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxFileName = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxFileNameLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxFileNameValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEventImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAdvancedAnchorer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFileNamePanel)).BeginInit();
            this.uxFileNamePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFileNameValidationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbonToolsPage
            // 
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxBrowseQueue, resources.GetString("uxBrowseQueue.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxClose, resources.GetString("uxClose.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelect, resources.GetString("uxSelect.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxFileName, resources.GetString("uxFileName.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxChooseFileLabel
            // 
            resources.ApplyResources(this.uxChooseFileLabel, "uxChooseFileLabel");
            this.uxChooseFileLabel.Name = "uxChooseFileLabel";
            // 
            // uxBrowseQueue
            // 
            resources.ApplyResources(this.uxBrowseQueue, "uxBrowseQueue");
            this.uxBrowseQueue.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxBrowseQueue_FullPath,
            this.uxBrowseQueue_Type});
            this.uxBrowseQueue.ContainerControl = this;
            this.uxBrowseQueue.FocusedNodeIsDirty = false;
            this.uxBrowseQueue.ImageIndexFieldName = "Type";
            this.uxBrowseQueue.Name = "uxBrowseQueue";
            this.uxBrowseQueue.OptionsBehavior.AllowAddItems = false;
            this.uxBrowseQueue.OptionsBehavior.AllowAddSerial = false;
            this.uxBrowseQueue.OptionsBehavior.AllowDeleteItems = false;
            this.uxBrowseQueue.OptionsBehavior.AllowEditItems = false;
            this.uxBrowseQueue.OptionsBehavior.AllowResetLayout = false;
            this.uxBrowseQueue.OptionsBehavior.Editable = false;
            this.uxBrowseQueue.OptionsMenu.EnableColumnMenu = false;
            this.uxBrowseQueue.OptionsMenu.EnableFooterMenu = false;
            this.uxBrowseQueue.OptionsView.AutoWidth = false;
            this.uxBrowseQueue.OptionsView.ShowRoot = true;
            this.uxBrowseQueue.SelectImageList = this.uxEventImageList;
            // 
            // uxBrowseQueue_FullPath
            // 
            resources.ApplyResources(this.uxBrowseQueue_FullPath, "uxBrowseQueue_FullPath");
            this.uxBrowseQueue_FullPath.FieldName = "Description";
            this.uxBrowseQueue_FullPath.Name = "uxBrowseQueue_FullPath";
            this.uxBrowseQueue_FullPath.OptionsColumn.AllowMove = false;
            this.uxBrowseQueue_FullPath.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.uxBrowseQueue_FullPath.OptionsColumn.AllowSize = false;
            this.uxBrowseQueue_FullPath.OptionsColumn.AllowSort = false;
            this.uxBrowseQueue_FullPath.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // uxBrowseQueue_Type
            // 
            resources.ApplyResources(this.uxBrowseQueue_Type, "uxBrowseQueue_Type");
            this.uxBrowseQueue_Type.FieldName = "Type";
            this.uxBrowseQueue_Type.Name = "uxBrowseQueue_Type";
            this.uxBrowseQueue_Type.OptionsColumn.AllowCustomization = false;
            this.uxBrowseQueue_Type.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // uxEventImageList
            // 
            resources.ApplyResources(this.uxEventImageList, "uxEventImageList");
            // 
            // uxClose
            // 
            resources.ApplyResources(this.uxClose, "uxClose");
            this.uxClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxClose.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxClose.ImageOptions.Image")));
            this.uxClose.Name = "uxClose";
            this.uxClose.Click += new System.EventHandler(this.Close_Click);
            // 
            // uxSelect
            // 
            resources.ApplyResources(this.uxSelect, "uxSelect");
            this.uxSelect.DialogResult = System.Windows.Forms.DialogResult.None;
            this.uxSelect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSelect.ImageOptions.Image")));
            this.uxSelect.Name = "uxSelect";
            // 
            // uxFileNamePanel
            // 
            resources.ApplyResources(this.uxFileNamePanel, "uxFileNamePanel");
            this.uxFileNamePanel.Controls.Add(this.uxFileName);
            this.uxFileNamePanel.Controls.Add(this.uxFileNameLabel);
            this.uxFileNamePanel.Name = "uxFileNamePanel";
            // 
            // uxFileName
            // 
            resources.ApplyResources(this.uxFileName, "uxFileName");
            this.uxFileName.MenuManager = this.uxRibbon;
            this.uxFileName.Name = "uxFileName";
            // 
            // uxFileNameLabel
            // 
            resources.ApplyResources(this.uxFileNameLabel, "uxFileNameLabel");
            this.uxFileNameLabel.Name = "uxFileNameLabel";
            // 
            // IBard24FileLookupView
            // 
            this.AcceptButton = this.uxSelect;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxClose;
            this.Controls.Add(this.uxFileNamePanel);
            this.Controls.Add(this.uxChooseFileLabel);
            this.Controls.Add(this.uxBrowseQueue);
            this.Controls.Add(this.uxSelect);
            this.Controls.Add(this.uxClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "IBard24FileLookupView";
            this.SupportExport = true;
            this.SupportPrinting = PrintingModes.Control;
            this.Controls.SetChildIndex(this.uxClose, 0);
            this.Controls.SetChildIndex(this.uxSelect, 0);
            this.Controls.SetChildIndex(this.uxBrowseQueue, 0);
            this.Controls.SetChildIndex(this.uxChooseFileLabel, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxFileNamePanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBrowseQueue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEventImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAdvancedAnchorer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFileNamePanel)).EndInit();
            this.uxFileNamePanel.ResumeLayout(false);
            this.uxFileNamePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFileNameValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private Optima.Common.View.WinForms.Controls.OpLabel uxChooseFileLabel;
        private Optima.Common.View.WinForms.Controls.OpTreeSublist uxBrowseQueue;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxBrowseQueue_FullPath;
        private Optima.Common.View.WinForms.Controls.OpButton uxClose;
        private Optima.Common.View.WinForms.Controls.OpButton uxSelect;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxEventImageList;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxBrowseQueue_Type;
        private Optima.Common.View.WinForms.Components.OpAdvancedAnchorer uxAdvancedAnchorer;
        private Optima.Common.View.WinForms.Controls.OpPanel uxFileNamePanel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxFileName;
        private Optima.Common.View.WinForms.Controls.OpLabel uxFileNameLabel;
        private Optima.Common.View.WinForms.Components.OpValidationProvider uxFileNameValidationProvider;
    }
}
