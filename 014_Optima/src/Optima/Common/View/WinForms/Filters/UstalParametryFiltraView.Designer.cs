using System.Windows.Forms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Filters
{
    partial class UstalParametryFiltraView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private OpPanel oxPanelPar;

        private OpTableLayoutPanel opTableLayoutPanelPrincipal;

        private OpRibbonPageGroup uxRibbonPageGroup1;

        private OpImageListFromGlobalResource opImageList1;

        private OpScrollableControl opScrollableControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                callManager.Dispose();
            }
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(UstalParametryFiltraView));
            this.oxPanelPar = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.opTableLayoutPanelPrincipal = new Optima.Common.View.WinForms.Controls.OpTableLayoutPanel();
            this.uxRibbonPageGroup1 = new OpRibbonPageGroup();
            this.opImageList1 = new Components.OpImageListFromGlobalResource(this.components);
            this.opScrollableControl = new Optima.Common.View.WinForms.Controls.OpScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.oxPanelPar)).BeginInit();
            this.oxPanelPar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImageList1)).BeginInit();
            this.opScrollableControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.Image = "Wybor32";
            ((DevExpress.Utils.ImageOptions)(this.uxSaveButton.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            ((DevExpress.Utils.ImageOptions)(this.uxCancelButton.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxRibbon
            // 
            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup1});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            this.uxRibbonToolsPage.Visible = false;
            ((DevExpress.Utils.ImageOptions)(this.uxToolButtonItem.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxToolButtonItem.ImageOptions.Image")));
            this.uxToolButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxToolButtonItem.ImageOptions.LargeImage")));
            ((DevExpress.Utils.ImageOptions)(this.uxPrintButtonItem.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxPrintButtonItem.ImageOptions.Image")));
            this.uxPrintButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxPrintButtonItem.ImageOptions.LargeImage")));
            ((DevExpress.Utils.ImageOptions)(this.uxMailButtonItem.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxMailButtonItem.ImageOptions.Image")));
            this.uxMailButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxMailButtonItem.ImageOptions.LargeImage")));
            ((DevExpress.Utils.ImageOptions)(this.uxSmsButtonItem.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxSmsButtonItem.ImageOptions.Image")));
            this.uxSmsButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxSmsButtonItem.ImageOptions.LargeImage")));
            ((DevExpress.Utils.ImageOptions)(this.uxAnalysesButtonItem.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxAnalysesButtonItem.ImageOptions.Image")));
            this.uxAnalysesButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxAnalysesButtonItem.ImageOptions.LargeImage")));
            this.uxAnalysesBiButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnalysesBiButtonItem.ImageOptions.Image")));
            this.uxAnalysesBiButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxAnalysesBiButtonItem.ImageOptions.LargeImage")));
            this.uxExportToExcelButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxExportToExcelButtonItem.ImageOptions.Image")));
            this.uxExportToExcelButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxExportToExcelButtonItem.ImageOptions.LargeImage")));
            ((DevExpress.Utils.ImageOptions)(this.uxPreviewButtonItem.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxPreviewButtonItem.ImageOptions.Image")));
            this.uxPreviewButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("uxPreviewButtonItem.ImageOptions.LargeImage")));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.Images = this.opImageList1;
            this.uxRibbon.LargeImages = this.opImageList1;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxPanelPar
            // 
            resources.ApplyResources(this.oxPanelPar, "uxPanelPar");
            this.oxPanelPar.Controls.Add(this.opTableLayoutPanelPrincipal);
            this.oxPanelPar.Name = "uxPanelPar";
            // 
            // opTableLayoutPanelPrincipal
            // 
            resources.ApplyResources(this.opTableLayoutPanelPrincipal, "uxTableLayoutPanel");
            this.opTableLayoutPanelPrincipal.Name = "uxTableLayoutPanel";
            // 
            // uxRibbonPageGroup1
            // 
            this.uxRibbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.uxRibbonPageGroup1.Name = "uxRibbonPageGroup";
            // 
            // opScrollableControl
            // 
            resources.ApplyResources(this.opScrollableControl, "uxScrollableControl");
            this.opScrollableControl.Controls.Add(this.oxPanelPar);
            this.opScrollableControl.Name = "uxScrollableControl";
            // 
            // UstalParametryFiltraView
            // 
            this.AllowResizeToDefaultFormSize = false;
            this.AutoPersistSettings = false;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.opScrollableControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("UstalParametryFiltraView.IconOptions.Icon")));
            this.MinimumSize = this.Size;
            this.Name = "UstalParametryFiltraView";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.opScrollableControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.oxPanelPar)).EndInit();
            this.oxPanelPar.ResumeLayout(false);
            this.oxPanelPar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImageList1)).EndInit();
            this.opScrollableControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
