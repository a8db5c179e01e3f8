    using Optima.Common.View.WinForms.Controls.Inner;

namespace Optima.Common.View.WinForms.Sublists
{
    partial class OpGridBasedSublistControl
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpGridBasedSublistControl));
            uxSublistManager = new Optima.Common.View.WinForms.Sublists.OpUpDownSublistManager();
            uxInsertButton = new Optima.Common.View.WinForms.Controls.Inner.OpInnerButton();
            uxDeleteButton = new Optima.Common.View.WinForms.Controls.Inner.OpInnerButton();
            uxEditButton = new Optima.Common.View.WinForms.Controls.Inner.OpInnerButton();
            uxSublistGrid = new OpInnerSublistGrid();
            uxGridSublistView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView();
            uxMultiInsertButton = new Optima.Common.View.WinForms.Controls.Inner.OpInnerDropDownButton();
            uxFlowLayoutPanel = new Optima.Common.View.WinForms.Controls.Inner.OpInnerFlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(uxSublistGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(uxGridSublistView)).BeginInit();
            uxFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            uxStatusMessageProvider.SetStatusMessage(uxInsertButton, resources.GetString("uxInsertButton.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxDeleteButton, resources.GetString("uxDeleteButton.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxEditButton, resources.GetString("uxEditButton.StatusMessage"));
            uxStatusMessageProvider.SetStatusMessage(uxMultiInsertButton, resources.GetString("uxMultiInsertButton.StatusMessage"));
            // 
            // uxSublistManager
            // 
            uxSublistManager.AddButton = uxInsertButton;
            uxSublistManager.ContainerControl = this;
            uxSublistManager.DeleteButton = uxDeleteButton;
            uxSublistManager.EditButton = uxEditButton;
            uxSublistManager.Sublist = uxSublistGrid;
            // 
            // uxInsertButton
            // 
            resources.ApplyResources(uxInsertButton, "uxInsertButton");
            uxInsertButton.Image = "Dodaj32";
            uxInsertButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxInsertButton.ImageOptions.Image");
            uxInsertButton.Name = "uxInsertButton";
            // 
            // uxDeleteButton
            // 
            resources.ApplyResources(uxDeleteButton, "uxDeleteButton");
            uxFlowLayoutPanel.SetFlowBreak(uxDeleteButton, true);
            uxDeleteButton.Image = "Usun32";
            uxDeleteButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxDeleteButton.ImageOptions.Image");
            uxDeleteButton.Name = "uxDeleteButton";
            // 
            // uxEditButton
            // 
            resources.ApplyResources(uxEditButton, "uxEditButton");
            uxFlowLayoutPanel.SetFlowBreak(uxEditButton, true);
            uxEditButton.Image = "Lupa32";
            uxEditButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxEditButton.ImageOptions.Image");
            uxEditButton.Name = "uxEditButton";
            // 
            // uxSublistGrid
            // 
            resources.ApplyResources(uxSublistGrid, "uxSublistGrid");
            uxSublistGrid.ContainerControl = this;
            uxSublistGrid.MainView = uxGridSublistView;
            uxSublistGrid.Name = "uxSublistGrid";
            uxSublistGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { uxGridSublistView });
            // 
            // uxGridSublistView
            // 
            uxGridSublistView.GridControl = uxSublistGrid;
            uxGridSublistView.Name = "uxGridSublistView";
            // 
            // uxMultiInsertButton
            // 
            resources.ApplyResources(uxMultiInsertButton, "uxMultiInsertButton");
            uxMultiInsertButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("uxMultiInsertButton.ImageOptions.Image");
            uxMultiInsertButton.Name = "uxMultiInsertButton";
            // 
            // uxFlowLayoutPanel
            // 
            uxFlowLayoutPanel.Controls.Add(uxMultiInsertButton);
            uxFlowLayoutPanel.Controls.Add(uxInsertButton);
            uxFlowLayoutPanel.Controls.Add(uxEditButton);
            uxFlowLayoutPanel.Controls.Add(uxDeleteButton);
            resources.ApplyResources(uxFlowLayoutPanel, "uxInnerFlowLayoutPanel");
            uxFlowLayoutPanel.Name = "uxInnerFlowLayoutPanel";
            // 
            // OpGridBasedSublistControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(uxFlowLayoutPanel);
            Controls.Add(uxSublistGrid);
            Name = "OpGridBasedSublistControl";
            ((System.ComponentModel.ISupportInitialize)(uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(uxSublistGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(uxGridSublistView)).EndInit();
            uxFlowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);

        }
        #endregion

        private Optima.Common.View.WinForms.Sublists.OpUpDownSublistManager uxSublistManager;
        private Optima.Common.View.WinForms.Controls.Inner.OpInnerButton uxInsertButton;
        private Optima.Common.View.WinForms.Controls.Inner.OpInnerButton uxDeleteButton;
        private Optima.Common.View.WinForms.Controls.Inner.OpInnerButton uxEditButton;
        private Optima.Common.View.WinForms.Controls.Inner.OpInnerDropDownButton uxMultiInsertButton;

        /// <summary>
        /// Kontrolka sublisty
        /// </summary>
        protected Optima.Common.View.WinForms.Controls.Inner.OpInnerSublistGrid uxSublistGrid;
        /// <summary>
        /// Widok sublisty
        /// </summary>
        protected Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView uxGridSublistView;
        private Optima.Common.View.WinForms.Controls.Inner.OpInnerFlowLayoutPanel uxFlowLayoutPanel;
    }
}
