namespace Optima.Common.View.WinForms.Wydruki
{
    partial class ListaZestawowView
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ListaZestawowView));
            this.uxImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
            this.opRadioGroup1 = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.uxNowyZestawRadio = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.uxIstniejacyZestaw = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxNazwaZestawu = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxNazwaWydruku = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxList = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxListView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.Nazwa = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxDrukuj_PopupMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu(this.components);
            this.uxAkceptuj = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opRadioGroup1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwaZestawu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwaWydruku.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukuj_PopupMenu)).BeginInit();
            this.SuspendLayout();
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAkceptuj, resources.GetString("uxAkceptuj.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.MaxItemId = 8;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxImageListFromGlobalResource1
            // 
            resources.ApplyResources(this.uxImageListFromGlobalResource1, "uxImageListFromGlobalResource1");
            // 
            // uxCancel
            // 
            resources.ApplyResources(this.uxCancel, "uxCancel");
            this.uxCancel.CausesValidation = false;
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.Image = "Anuluj32";
            this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Click += new System.EventHandler(this.uxCancel_Click);
            // 
            // opRadioGroup1
            // 
            resources.ApplyResources(this.opRadioGroup1, "opRadioGroup1");
            this.opRadioGroup1.Name = "opRadioGroup1";
            this.opRadioGroup1.Properties.Appearance.Options.UseBackColor = true;
            this.opRadioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxNowyZestawRadio,
            this.uxIstniejacyZestaw});
            this.opRadioGroup1.SelectedIndexChanged += new System.EventHandler(this.opRadioGroup1_SelectedIndexChanged);
            // 
            // uxNowyZestawRadio
            // 
            resources.ApplyResources(this.uxNowyZestawRadio, "uxNowyZestawRadio");
            // 
            // uxIstniejacyZestaw
            // 
            resources.ApplyResources(this.uxIstniejacyZestaw, "uxIstniejacyZestaw");
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxNazwaZestawu
            // 
            resources.ApplyResources(this.uxNazwaZestawu, "uxNazwaZestawu");
            this.uxNazwaZestawu.MenuManager = this.uxRibbon;
            this.uxNazwaZestawu.Name = "uxNazwaZestawu";
            this.uxNazwaZestawu.Properties.MaxLength = 50;
            this.uxNazwaZestawu.Validated += new System.EventHandler(this.uxNazwa_Validated);
            // 
            // uxNazwaWydruku
            // 
            resources.ApplyResources(this.uxNazwaWydruku, "uxNazwaWydruku");
            this.uxNazwaWydruku.MenuManager = this.uxRibbon;
            this.uxNazwaWydruku.Name = "uxNazwaWydruku";
            this.uxNazwaWydruku.Properties.MaxLength = 50;
            this.uxNazwaWydruku.Validated += new System.EventHandler(this.uxNazwa_Validated);
            // 
            // uxList
            // 
            resources.ApplyResources(this.uxList, "uxList");
            this.uxList.ContainerControl = this;
            this.uxList.MainView = this.uxListView;
            this.uxList.MenuManager = this.uxRibbon;
            this.uxList.Name = "uxList";
            this.uxList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxListView});
            this.uxList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uxList_MouseDoubleClick);
            // 
            // uxListView
            // 
            this.uxListView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.Nazwa});
            this.uxListView.GridControl = this.uxList;
            this.uxListView.Name = "opGridListView1";
            this.uxListView.OptionsBehavior.AllowAcceptRows = false;
            this.uxListView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxListView.OptionsBehavior.AllowAddSerial = false;
            this.uxListView.OptionsBehavior.AllowCloneRows = false;
            this.uxListView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxListView.OptionsBehavior.AllowEditRows = false;
            this.uxListView.OptionsBehavior.AllowGroupSummaries = false;
            this.uxListView.OptionsBehavior.AllowSelectRows = false;
            this.uxListView.OptionsBehavior.AllowSummaries = false;
            this.uxListView.OptionsBehavior.Editable = false;
            this.uxListView.OptionsCustomization.AllowColumnMoving = false;
            this.uxListView.OptionsCustomization.AllowFilter = false;
            this.uxListView.OptionsCustomization.AllowGroup = false;
            this.uxListView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.uxListView.OptionsFilter.AllowMRUFilterList = false;
            this.uxListView.OptionsMenu.EnableGroupPanelMenu = false;
            this.uxListView.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxListView.OptionsView.ColumnAutoWidth = true;
            this.uxListView.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.uxListView.OptionsView.ShowGroupPanel = false;
            this.uxListView.RowStyle += new System.EventHandler<Optima.Common.View.WinForms.Controls.GridViews.ListRowStyleEventArgs>(this.uxGridListaZestawow_RowStyle);
            this.uxListView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.uxGridListaZestawow_FocusedRowChanged);
            // 
            // Nazwa
            // 
            resources.ApplyResources(this.Nazwa, "Nazwa");
            this.Nazwa.FieldName = "Nazwa";
            this.Nazwa.Name = "Nazwa";
            this.Nazwa.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.Nazwa.OptionsColumn.ReadOnly = true;
            this.Nazwa.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("Nazwa.Summary"))))});
            this.Nazwa.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // uxDrukuj_PopupMenu
            // 
            this.uxDrukuj_PopupMenu.Name = "uxDrukuj_PopupMenu";
            this.uxDrukuj_PopupMenu.Ribbon = this.uxRibbon;
            // 
            // uxAkceptuj
            // 
            resources.ApplyResources(this.uxAkceptuj, "uxAkceptuj");
            this.uxAkceptuj.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxAkceptuj.Image = "Save32";
            this.uxAkceptuj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAkceptuj.ImageOptions.Image")));
            this.uxAkceptuj.Name = "uxAkceptuj";
            this.uxAkceptuj.Click += new System.EventHandler(this.uxAkceptuj_Click);
            // 
            // ListaZestawowView
            // 
            this.AllowResizeToDefaultFormSize = false;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.opRadioGroup1);
            this.Controls.Add(this.uxAkceptuj);
            this.Controls.Add(this.opLabel2);
            this.Controls.Add(this.opLabel1);
            this.Controls.Add(this.uxNazwaZestawu);
            this.Controls.Add(this.uxNazwaWydruku);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxList);
            this.MinimumSize = this.Size;
            this.Name = "ListaZestawowView";
            this.Controls.SetChildIndex(this.uxList, 0);
            this.Controls.SetChildIndex(this.uxCancel, 0);
            this.Controls.SetChildIndex(this.uxNazwaWydruku, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxNazwaZestawu, 0);
            this.Controls.SetChildIndex(this.opLabel1, 0);
            this.Controls.SetChildIndex(this.opLabel2, 0);
            this.Controls.SetChildIndex(this.uxAkceptuj, 0);
            this.Controls.SetChildIndex(this.opRadioGroup1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opRadioGroup1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwaZestawu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwaWydruku.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukuj_PopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Optima.Common.View.WinForms.Controls.OpButton uxCancel;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private Optima.Common.View.WinForms.Controls.OpListGrid uxList;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxListView;
        private Optima.Common.View.WinForms.Controls.OpGridColumn Nazwa;
        private Optima.Common.View.WinForms.Components.OpPopupMenu uxDrukuj_PopupMenu;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxNazwaZestawu;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxNazwaWydruku;
        private Optima.Common.View.WinForms.Controls.OpButton uxAkceptuj;
        private Optima.Common.View.WinForms.Controls.OpRadioGroup opRadioGroup1;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxNowyZestawRadio;
        private Optima.Common.View.WinForms.Controls.OpRadioGroupItem uxIstniejacyZestaw;
    }
}
