using Optima.Common.View.WinForms.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms
{
    partial class OpGenericListForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpGenericListForm));
            this.uxButtonCancel = new OpButton();
            this.uxButtonOK = new OpButton();
            this.uxTreeList = new OpTreeList();
            this.uxTreeListColumn = new OpTreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeList)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxButtonCancel, resources.GetString("uxButtonCancel.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxButtonOK, resources.GetString("uxButtonOK.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxButtonCancel
            // 
            resources.ApplyResources(this.uxButtonCancel, "uxButtonCancel");
            this.uxButtonCancel.CausesValidation = false;
            this.uxButtonCancel.DialogResult = DialogResult.Cancel;
            this.uxButtonCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxButtonCancel.ImageOptions.Image")));
            this.uxButtonCancel.Name = "uxButtonCancel";
            this.uxButtonCancel.Click += new System.EventHandler(this.uxButtonCancel_Click);
            // 
            // uxButtonOK
            // 
            resources.ApplyResources(this.uxButtonOK, "uxButtonOK");
            this.uxButtonOK.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxButtonOK.ImageOptions.Image")));
            this.uxButtonOK.Name = "uxButtonOK";
            this.uxButtonOK.Click += new System.EventHandler(this.uxButtonOK_Click);
            // 
            // uxTreeList
            // 
            resources.ApplyResources(this.uxTreeList, "uxTreeList");
            this.uxTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxTreeListColumn});
            this.uxTreeList.ContainerControl = this;
            this.uxTreeList.FocusedNodeIsDirty = false;
            this.uxTreeList.Name = "uxTreeList";
            this.uxTreeList.OptionsBehavior.AllowAddItems = false;
            this.uxTreeList.OptionsBehavior.AllowAddSerial = false;
            this.uxTreeList.OptionsBehavior.AllowCloneItems = false;
            this.uxTreeList.OptionsBehavior.AllowDeleteItems = false;
            this.uxTreeList.OptionsBehavior.AllowEditItems = false;
            this.uxTreeList.OptionsBehavior.AllowExpandOnDblClick = true;
            this.uxTreeList.OptionsBehavior.AllowItemPreview = false;
            this.uxTreeList.OptionsBehavior.AllowResetLayout = false;
            this.uxTreeList.OptionsBehavior.AllowSummaries = false;
            this.uxTreeList.OptionsMenu.EnableColumnMenu = false;
            this.uxTreeList.OptionsMenu.EnableFooterMenu = false;
            this.uxTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.uxTreeList.OptionsView.ShowRoot = true;
            this.uxTreeList.OptionsView.ShowSummaryFooter = false;
            this.uxTreeList.PreviewFieldName = "Opis";
            // 
            // uxTreeListColumn
            // 
            this.uxTreeListColumn.FieldName = "Opis";
            this.uxTreeListColumn.Name = "uxTreeListColumn";
            this.uxTreeListColumn.OptionsColumn.AllowSort = false;
            resources.ApplyResources(this.uxTreeListColumn, "uxTreeListColumn");
            // 
            // OpGenericListForm
            // 
            this.AcceptButton = this.uxButtonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxButtonCancel;
            this.Controls.Add(this.uxTreeList);
            this.Controls.Add(this.uxButtonOK);
            this.Controls.Add(this.uxButtonCancel);
            this.MaximizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "OpGenericListForm";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxButtonCancel, 0);
            this.Controls.SetChildIndex(this.uxButtonOK, 0);
            this.Controls.SetChildIndex(this.uxTreeList, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code


        #region Obligatory elements

        #region Controls

        private OpButton uxButtonCancel;
        private OpButton uxButtonOK;

        private OpTreeList uxTreeList;
        private OpTreeListColumn uxTreeListColumn;

        #endregion Controls


        #region Properties

        bool IView.Visible
        {
            get { return base.Visible; }
        }

        #endregion Properties


        #region Events

        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        #endregion Events

        #region Methods

        void IView.Close()
        {
            base.Close();
        }

        #endregion Methods
        #endregion Obligatory elements
    }
}
