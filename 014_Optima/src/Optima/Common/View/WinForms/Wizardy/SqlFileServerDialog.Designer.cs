using System.Windows.Forms;
using System;

namespace Optima.Common.View.WinForms.Wizardy
	{
	partial class SqlFileServerDialog
        {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(SqlFileServerDialog));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxPopupMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu(this.components);
            this.opRibbonSubItem1 = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonSubItem();
            this.opRibbonSubItem2 = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonSubItem();
            this.opRibbonSubItem3 = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonSubItem();
            this.opRibbonSubItem4 = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonSubItem();
            this.uxToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.uxBindingSource = new Optima.Common.View.WinForms.Components.OpBindingSource(this.components);
            this.uxLabel_FileNameInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxLabel_SelectedFileInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxLabel_SelectedFileValue = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxText_SelectedFile = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.button_Ok = new Optima.Common.View.WinForms.Controls.OpButton();
            this.button_cancel = new Optima.Common.View.WinForms.Controls.OpButton();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            this.uxFilter = new Optima.Common.View.WinForms.Controls.OpDropDown();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxText_SelectedFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFilter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.opRibbonSubItem1,
            this.opRibbonSubItem2,
            this.opRibbonSubItem3,
            this.opRibbonSubItem4});
            this.uxRibbon.MaxItemId = 11;
            this.uxRibbon.PageAnimationLength = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.True;
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxPopupMenu
            // 
            this.uxPopupMenu.ItemLinks.Add(this.opRibbonSubItem1);
            this.uxPopupMenu.ItemLinks.Add(this.opRibbonSubItem2);
            this.uxPopupMenu.ItemLinks.Add(this.opRibbonSubItem3);
            this.uxPopupMenu.ItemLinks.Add(this.opRibbonSubItem4);
            this.uxPopupMenu.Name = "uxPopupMenu";
            this.uxPopupMenu.Ribbon = this.uxRibbon;
            // 
            // opRibbonSubItem1
            // 
            resources.ApplyResources(this.opRibbonSubItem1, "opRibbonSubItem1");
            this.opRibbonSubItem1.Id = 6;
            this.opRibbonSubItem1.Name = "opRibbonSubItem1";
            // 
            // opRibbonSubItem2
            // 
            resources.ApplyResources(this.opRibbonSubItem2, "opRibbonSubItem2");
            this.opRibbonSubItem2.Id = 8;
            this.opRibbonSubItem2.Name = "opRibbonSubItem2";
            // 
            // opRibbonSubItem3
            // 
            resources.ApplyResources(this.opRibbonSubItem3, "opRibbonSubItem3");
            this.opRibbonSubItem3.Id = 9;
            this.opRibbonSubItem3.Name = "opRibbonSubItem3";
            // 
            // opRibbonSubItem4
            // 
            resources.ApplyResources(this.opRibbonSubItem4, "opRibbonSubItem4");
            this.opRibbonSubItem4.Id = 10;
            this.opRibbonSubItem4.Name = "opRibbonSubItem4";
            // 
            // uxToolTipController
            // 
            this.uxToolTipController.AutoPopDelay = 10000;
            // 
            // uxBindingSource
            // 
            this.uxBindingSource.ContainerControl = this;
            // 
            // uxLabel_FileNameInfo
            // 
            resources.ApplyResources(this.uxLabel_FileNameInfo, "uxLabel_FileNameInfo");
            this.uxLabel_FileNameInfo.Name = "uxLabel_FileNameInfo";
            // 
            // uxLabel_SelectedFileInfo
            // 
            resources.ApplyResources(this.uxLabel_SelectedFileInfo, "uxLabel_SelectedFileInfo");
            this.uxLabel_SelectedFileInfo.Name = "uxLabel_SelectedFileInfo";
            // 
            // uxLabel_SelectedFileValue
            // 
            resources.ApplyResources(this.uxLabel_SelectedFileValue, "uxLabel_SelectedFileValue");
            this.uxLabel_SelectedFileValue.Appearance.Options.UseTextOptions = true;
            this.uxLabel_SelectedFileValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.uxLabel_SelectedFileValue.Name = "uxLabel_SelectedFileValue";
            // 
            // uxText_SelectedFile
            // 
            resources.ApplyResources(this.uxText_SelectedFile, "uxText_SelectedFile");
            this.uxText_SelectedFile.MenuManager = this.uxRibbon;
            this.uxText_SelectedFile.Name = "uxText_SelectedFile";
            // 
            // button_Ok
            // 
            resources.ApplyResources(this.button_Ok, "button_Ok");
            this.button_Ok.Image = "Wybor32";
            this.button_Ok.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("button_Ok.ImageOptions.Image")));
            this.button_Ok.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.button_Ok.Name = "button_Ok";
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Image = "Anuluj32";
            this.button_cancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("button_cancel.ImageOptions.Image")));
            this.button_cancel.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.button_cancel.Name = "button_cancel";
            // 
            // treeList
            // 
            resources.ApplyResources(this.treeList, "treeList");
            this.treeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeList.Name = "treeList";
            // 
            // uxFilter
            // 
            resources.ApplyResources(this.uxFilter, "uxFilter");
            this.uxFilter.MenuManager = this.uxRibbon;
            this.uxFilter.Name = "uxFilter";
            this.uxFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("opDropDown1.Properties.Buttons"))))});
            // 
            // SqlFileServerDialog
            // 
            this.AcceptButton = this.button_Ok;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.button_cancel;
            this.Controls.Add(this.uxFilter);
            this.Controls.Add(this.treeList);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.uxText_SelectedFile);
            this.Controls.Add(this.uxLabel_SelectedFileValue);
            this.Controls.Add(this.uxLabel_SelectedFileInfo);
            this.Controls.Add(this.uxLabel_FileNameInfo);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.Name = "SqlFileServerDialog";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxLabel_FileNameInfo, 0);
            this.Controls.SetChildIndex(this.uxLabel_SelectedFileInfo, 0);
            this.Controls.SetChildIndex(this.uxLabel_SelectedFileValue, 0);
            this.Controls.SetChildIndex(this.uxText_SelectedFile, 0);
            this.Controls.SetChildIndex(this.button_Ok, 0);
            this.Controls.SetChildIndex(this.button_cancel, 0);
            this.Controls.SetChildIndex(this.treeList, 0);
            this.Controls.SetChildIndex(this.uxFilter, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxText_SelectedFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxFilter.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
		private Optima.Common.View.WinForms.Components.OpPopupMenu uxPopupMenu;
        private Controls.Ribbon.OpRibbonSubItem opRibbonSubItem1;
        private Controls.Ribbon.OpRibbonSubItem opRibbonSubItem2;
        private Controls.Ribbon.OpRibbonSubItem opRibbonSubItem3;
        private Controls.Ribbon.OpRibbonSubItem opRibbonSubItem4;
        private Optima.Common.View.WinForms.Components.OpBindingSource uxBindingSource;
		private DevExpress.Utils.ToolTipController uxToolTipController;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxText_SelectedFile;
        private Optima.Common.View.WinForms.Controls.OpLabel uxLabel_FileNameInfo;
        private Optima.Common.View.WinForms.Controls.OpLabel uxLabel_SelectedFileInfo;
        private Optima.Common.View.WinForms.Controls.OpLabel uxLabel_SelectedFileValue;
        private Optima.Common.View.WinForms.Controls.OpButton button_Ok;
        private Optima.Common.View.WinForms.Controls.OpButton button_cancel;
		private DevExpress.XtraTreeList.TreeList treeList;
        private Controls.OpDropDown uxFilter;



        }
    }
