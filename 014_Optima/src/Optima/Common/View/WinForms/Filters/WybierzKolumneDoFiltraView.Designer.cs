namespace Optima.Common.View.WinForms.Filters
{
    partial class WybierzKolumneDoFiltraView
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WybierzKolumneDoFiltraView));
            this.uxCurrentTab = new Optima.Common.View.WinForms.Controls.OpTabControl();
            this.uxTab1 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxList1 = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxList1_GridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxList1_Nazwa = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList1_Opis = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxTab2 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxList2 = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxList2_GridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxList2_Nazwa2 = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList2_Opis2 = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxTab3 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxList3 = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxList3_GridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxList3_Nazwa3 = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList3_Opis3 = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCurrentTab)).BeginInit();
            this.uxCurrentTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTab1)).BeginInit();
            this.uxTab1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList1_GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTab2)).BeginInit();
            this.uxTab2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxList2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList2_GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTab3)).BeginInit();
            this.uxTab3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxList3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList3_GridView)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSelectButton
            // 
            this.uxSelectButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSelectButton.ImageOptions.Image")));
            this.uxSelectButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxSelectButton, "uxSelectButton");
            // 
            // uxCloseButton
            // 
            this.uxCloseButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCloseButton.ImageOptions.Image")));
            this.uxCloseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxList1, resources.GetString("uxList1.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxList2, resources.GetString("uxList2.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxList3, resources.GetString("uxList3.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxCurrentTab
            // 
            resources.ApplyResources(this.uxCurrentTab, "uxCurrentTab");
            this.uxCurrentTab.AutoNumberTabs = false;
            this.uxCurrentTab.Name = "uxCurrentTab";
            this.uxCurrentTab.SelectedTabPage = this.uxTab1;
            this.uxCurrentTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxTab1,
            this.uxTab2,
            this.uxTab3});
            // 
            // uxTab1
            // 
            this.uxTab1.Controls.Add(this.uxList1);
            this.uxTab1.Name = "uxTab1";
            resources.ApplyResources(this.uxTab1, "uxTab1");
            // 
            // uxList1
            // 
            resources.ApplyResources(this.uxList1, "uxList1");
            this.uxList1.ContainerControl = this;
            this.uxTab1.SetInnerTabVisible(this.uxList1, true);
            this.uxList1.MainView = this.uxList1_GridView;
            this.uxList1.Name = "uxList1";
            this.uxList1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxList1_GridView});
            // 
            // uxList1_GridView
            // 
            this.uxList1_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxList1_Nazwa,
            this.uxList1_Opis});
            this.uxList1_GridView.GridControl = this.uxList1;
            this.uxList1_GridView.Name = "uxList1_GridView";
            this.uxList1_GridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxList1_GridView.OptionsBehavior.AllowCloneRows = false;
            this.uxList1_GridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxList1_GridView.OptionsBehavior.AllowEditRows = false;
            this.uxList1_GridView.OptionsBehavior.AllowSummaries = false;
            this.uxList1_GridView.OptionsCustomization.AllowGroup = false;
            this.uxList1_GridView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxList1_GridView.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxList1_GridView.OptionsView.ShowFooter = false;
            this.uxList1_GridView.OptionsView.ShowGroupPanel = false;
            this.uxList1_GridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.uxList1_Nazwa, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // uxList1_Nazwa
            // 
            resources.ApplyResources(this.uxList1_Nazwa, "uxList1_Nazwa");
            this.uxList1_Nazwa.FieldName = "Name";
            this.uxList1_Nazwa.Name = "uxList1_Nazwa";
            this.uxList1_Nazwa.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("uxList1_Nazwa.Summary"))))});
            // 
            // uxList1_Opis
            // 
            resources.ApplyResources(this.uxList1_Opis, "uxList1_Opis");
            this.uxList1_Opis.FieldName = "Description";
            this.uxList1_Opis.Name = "uxList1_Opis";
            // 
            // uxTab2
            // 
            this.uxTab2.Controls.Add(this.uxList2);
            this.uxTab2.ListContextId = 2;
            this.uxTab2.Name = "uxTab2";
            resources.ApplyResources(this.uxTab2, "uxTab2");
            // 
            // uxList2
            // 
            resources.ApplyResources(this.uxList2, "uxList2");
            this.uxList2.ContainerControl = this;
            this.uxList2.MainView = this.uxList2_GridView;
            this.uxList2.Name = "uxList2";
            this.uxList2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxList2_GridView});
            // 
            // uxList2_GridView
            // 
            this.uxList2_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxList2_Nazwa2,
            this.uxList2_Opis2});
            this.uxList2_GridView.GridControl = this.uxList2;
            this.uxList2_GridView.Name = "uxList2_GridView";
            this.uxList2_GridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxList2_GridView.OptionsBehavior.AllowCloneRows = false;
            this.uxList2_GridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxList2_GridView.OptionsBehavior.AllowEditRows = false;
            this.uxList2_GridView.OptionsBehavior.AllowSummaries = false;
            this.uxList2_GridView.OptionsCustomization.AllowGroup = false;
            this.uxList2_GridView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxList2_GridView.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxList2_GridView.OptionsView.ShowFooter = false;
            this.uxList2_GridView.OptionsView.ShowGroupPanel = false;
            this.uxList2_GridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.uxList2_Nazwa2, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // uxList2_Nazwa2
            // 
            resources.ApplyResources(this.uxList2_Nazwa2, "uxList2_Nazwa2");
            this.uxList2_Nazwa2.FieldName = "Name";
            this.uxList2_Nazwa2.Name = "uxList2_Nazwa2";
            this.uxList2_Nazwa2.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("uxList2_Nazwa2.Summary"))))});
            // 
            // uxList2_Opis2
            // 
            resources.ApplyResources(this.uxList2_Opis2, "uxList2_Opis2");
            this.uxList2_Opis2.FieldName = "Description";
            this.uxList2_Opis2.Name = "uxList2_Opis2";
            // 
            // uxTab3
            // 
            this.uxTab3.Controls.Add(this.uxList3);
            this.uxTab3.ListContextId = 3;
            this.uxTab3.Name = "uxTab3";
            resources.ApplyResources(this.uxTab3, "uxTab3");
            // 
            // uxList3
            // 
            resources.ApplyResources(this.uxList3, "uxList3");
            this.uxList3.ContainerControl = this;
            this.uxList3.MainView = this.uxList3_GridView;
            this.uxList3.Name = "uxList3";
            this.uxList3.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxList3_GridView});
            // 
            // uxList3_GridView
            // 
            this.uxList3_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxList3_Nazwa3,
            this.uxList3_Opis3});
            this.uxList3_GridView.GridControl = this.uxList3;
            this.uxList3_GridView.Name = "uxList3_GridView";
            this.uxList3_GridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxList3_GridView.OptionsBehavior.AllowCloneRows = false;
            this.uxList3_GridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxList3_GridView.OptionsBehavior.AllowEditRows = false;
            this.uxList3_GridView.OptionsBehavior.AllowSummaries = false;
            this.uxList3_GridView.OptionsCustomization.AllowGroup = false;
            this.uxList3_GridView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxList3_GridView.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxList3_GridView.OptionsView.ShowFooter = false;
            this.uxList3_GridView.OptionsView.ShowGroupPanel = false;
            this.uxList3_GridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.uxList3_Nazwa3, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // uxList3_Nazwa3
            // 
            resources.ApplyResources(this.uxList3_Nazwa3, "uxList3_Nazwa3");
            this.uxList3_Nazwa3.FieldName = "Name";
            this.uxList3_Nazwa3.Name = "uxList3_Nazwa3";
            this.uxList3_Nazwa3.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("uxList3_Nazwa3.Summary"))))});
            // 
            // uxList3_Opis3
            // 
            resources.ApplyResources(this.uxList3_Opis3, "uxList3_Opis3");
            this.uxList3_Opis3.FieldName = "Description";
            this.uxList3_Opis3.Name = "uxList3_Opis3";
            // 
            // WybierzKolumneDoFiltraView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxCurrentTab);
            this.MinimumSize = this.Size;
            this.Name = "WybierzKolumneDoFiltraView";
            this.TabControl = this.uxCurrentTab;
            this.Controls.SetChildIndex(this.uxSelectButton, 0);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            this.Controls.SetChildIndex(this.uxCurrentTab, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCurrentTab)).EndInit();
            this.uxCurrentTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTab1)).EndInit();
            this.uxTab1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList1_GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTab2)).EndInit();
            this.uxTab2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxList2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList2_GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTab3)).EndInit();
            this.uxTab3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxList3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList3_GridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Optima.Common.View.WinForms.Controls.OpTabControl uxCurrentTab;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxTab1;
        private Optima.Common.View.WinForms.Controls.OpListGrid uxList1;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxList1_GridView;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList1_Nazwa;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList1_Opis;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxTab2;
        private Optima.Common.View.WinForms.Controls.OpListGrid uxList2;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxList2_GridView;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList2_Nazwa2;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList2_Opis2;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxTab3;
        private Optima.Common.View.WinForms.Controls.OpListGrid uxList3;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxList3_GridView;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList3_Nazwa3;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList3_Opis3;
    }
}
