namespace Optima.Common.View.WinForms.Wydruki
{
    partial class KonfiguracjaWydrukowView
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KonfiguracjaWydrukowView));
            this.opSplitContainerControl1 = new Optima.Common.View.WinForms.Controls.OpSplitContainerControl();
            this.uxOperatorzy_PersonalizacjaListGrid = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxOperatorzy_PersontalizacjaGridListView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxOperatorKod_PersonalizacjaGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxDostepny_PersnolanizacjaGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxOperatorzyDostepny_CheckBox = new Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem();
            this.uxDomyslny_PersonalizacjaGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxOperatorzyDomyslny_CheckBox = new Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem();
            this.opGridListView2 = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxZapiszPersonalizacja = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxPersonalizacjaTreeList = new Optima.Common.View.WinForms.Controls.OpTreeList();
            this.uxWydrukTreeListColumn = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxPersonalizacjaToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxTree = new Optima.Common.View.WinForms.Controls.OpTreeList();
            this.columnsWydruk = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxTreeToolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxDodaj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxUsun = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxEdytuj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxProgressBar = new Optima.Common.View.WinForms.Controls.OpProgressBar();
            this.uxWczytywanie = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPodlacz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxOdlacz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxListaWydrukow = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxZnajdz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxTabControl = new Optima.Common.View.WinForms.Controls.OpTabControl();
            this.uxTabPage1 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxPokazujTylkoUzytkownika = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxTest = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxOgraniczenie = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxPokazujTylkoWypelnione = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxTabPage2 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxParametrySkrotLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxTreeParametry = new Optima.Common.View.WinForms.Controls.OpTreeList();
            this.uxParametryNazwa_Kol = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxParametryTyp_Kol = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxParametryWartosc_Kol = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxPersonalizacjaTabPage = new Optima.Common.View.WinForms.Controls.OpTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opSplitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opSplitContainerControl1.Panel1)).BeginInit();
            this.opSplitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opSplitContainerControl1.Panel2)).BeginInit();
            this.opSplitContainerControl1.Panel2.SuspendLayout();
            this.opSplitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxOperatorzy_PersonalizacjaListGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOperatorzy_PersontalizacjaGridListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOperatorzyDostepny_CheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOperatorzyDomyslny_CheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGridListView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPersonalizacjaTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).BeginInit();
            this.uxTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).BeginInit();
            this.uxTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoUzytkownika)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoUzytkownika.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).BeginInit();
            this.uxTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeParametry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPersonalizacjaTabPage)).BeginInit();
            this.uxPersonalizacjaTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxRibbonToolsPage
            // 
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZapiszPersonalizacja, resources.GetString("uxZapiszPersonalizacja.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTree, resources.GetString("uxTree.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDodaj, resources.GetString("uxDodaj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUsun, resources.GetString("uxUsun.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxEdytuj, resources.GetString("uxEdytuj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPodlacz, resources.GetString("uxPodlacz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOdlacz, resources.GetString("uxOdlacz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxListaWydrukow, resources.GetString("uxListaWydrukow.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZnajdz, resources.GetString("uxZnajdz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTabControl, resources.GetString("uxTabControl.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTest, resources.GetString("uxTest.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTreeParametry, resources.GetString("uxTreeParametry.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // opSplitContainerControl1
            // 
            resources.ApplyResources(this.opSplitContainerControl1, "opSplitContainerControl1");
            this.opSplitContainerControl1.Name = "opSplitContainerControl1";
            // 
            // opSplitContainerControl1.Panel1
            // 
            this.opSplitContainerControl1.Panel1.Controls.Add(this.uxOperatorzy_PersonalizacjaListGrid);
            resources.ApplyResources(this.opSplitContainerControl1.Panel1, "opSplitContainerControl1.Panel1");
            // 
            // opSplitContainerControl1.Panel2
            // 
            this.opSplitContainerControl1.Panel2.Controls.Add(this.uxZapiszPersonalizacja);
            this.opSplitContainerControl1.Panel2.Controls.Add(this.uxPersonalizacjaTreeList);
            resources.ApplyResources(this.opSplitContainerControl1.Panel2, "opSplitContainerControl1.Panel2");
            this.opSplitContainerControl1.SplitterPosition = 229;
            // 
            // uxOperatorzy_PersonalizacjaListGrid
            // 
            this.uxOperatorzy_PersonalizacjaListGrid.ContainerControl = this;
            resources.ApplyResources(this.uxOperatorzy_PersonalizacjaListGrid, "uxOperatorzy_PersonalizacjaListGrid");
            this.uxOperatorzy_PersonalizacjaListGrid.MainView = this.uxOperatorzy_PersontalizacjaGridListView;
            this.uxOperatorzy_PersonalizacjaListGrid.MenuManager = this.uxRibbon;
            this.uxOperatorzy_PersonalizacjaListGrid.Name = "uxOperatorzy_PersonalizacjaListGrid";
            this.uxOperatorzy_PersonalizacjaListGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.uxOperatorzyDostepny_CheckBox,
            this.uxOperatorzyDomyslny_CheckBox});
            this.uxOperatorzy_PersonalizacjaListGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxOperatorzy_PersontalizacjaGridListView,
            this.opGridListView2});
            // 
            // uxOperatorzy_PersontalizacjaGridListView
            // 
            this.uxOperatorzy_PersontalizacjaGridListView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxOperatorKod_PersonalizacjaGridColumn,
            this.uxDostepny_PersnolanizacjaGridColumn,
            this.uxDomyslny_PersonalizacjaGridColumn});
            this.uxOperatorzy_PersontalizacjaGridListView.GridControl = this.uxOperatorzy_PersonalizacjaListGrid;
            this.uxOperatorzy_PersontalizacjaGridListView.Name = "uxOperatorzy_PersontalizacjaGridListView";
            this.uxOperatorzy_PersontalizacjaGridListView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxOperatorzy_PersontalizacjaGridListView.OptionsBehavior.AllowAddSerial = false;
            this.uxOperatorzy_PersontalizacjaGridListView.OptionsBehavior.AllowCloneRows = false;
            this.uxOperatorzy_PersontalizacjaGridListView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxOperatorzy_PersontalizacjaGridListView.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxOperatorzy_PersontalizacjaGridListView.OptionsView.ShowGroupPanel = false;
            this.uxOperatorzy_PersontalizacjaGridListView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.uxOperatorzy_PersontalizacjaGridListView_RowCellStyle);
            this.uxOperatorzy_PersontalizacjaGridListView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.uxOperatorzy_PersontalizacjaGridListView_CustomRowCellEdit);
            this.uxOperatorzy_PersontalizacjaGridListView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.uxOperatorzy_PersontalizacjaGridListView_FocusedRowChanged);
            // 
            // uxOperatorKod_PersonalizacjaGridColumn
            // 
            resources.ApplyResources(this.uxOperatorKod_PersonalizacjaGridColumn, "uxOperatorKod_PersonalizacjaGridColumn");
            this.uxOperatorKod_PersonalizacjaGridColumn.FieldName = "Ope_Kod";
            this.uxOperatorKod_PersonalizacjaGridColumn.Name = "uxOperatorKod_PersonalizacjaGridColumn";
            // 
            // uxDostepny_PersnolanizacjaGridColumn
            // 
            resources.ApplyResources(this.uxDostepny_PersnolanizacjaGridColumn, "uxDostepny_PersnolanizacjaGridColumn");
            this.uxDostepny_PersnolanizacjaGridColumn.ColumnEdit = this.uxOperatorzyDostepny_CheckBox;
            this.uxDostepny_PersnolanizacjaGridColumn.FieldName = "dostepny";
            this.uxDostepny_PersnolanizacjaGridColumn.Name = "uxDostepny_PersnolanizacjaGridColumn";
            this.uxDostepny_PersnolanizacjaGridColumn.OptionsColumn.AllowEdit = true;
            // 
            // uxOperatorzyDostepny_CheckBox
            // 
            resources.ApplyResources(this.uxOperatorzyDostepny_CheckBox, "uxOperatorzyDostepny_CheckBox");
            this.uxOperatorzyDostepny_CheckBox.Name = "uxOperatorzyDostepny_CheckBox";
            this.uxOperatorzyDostepny_CheckBox.ValueChecked = true;
            this.uxOperatorzyDostepny_CheckBox.ValueUnchecked = false;
            this.uxOperatorzyDostepny_CheckBox.CheckedChanged += new System.EventHandler(this.uxOperatorzyDostepny_CheckBox_CheckedChanged);
            // 
            // uxDomyslny_PersonalizacjaGridColumn
            // 
            resources.ApplyResources(this.uxDomyslny_PersonalizacjaGridColumn, "uxDomyslny_PersonalizacjaGridColumn");
            this.uxDomyslny_PersonalizacjaGridColumn.ColumnEdit = this.uxOperatorzyDomyslny_CheckBox;
            this.uxDomyslny_PersonalizacjaGridColumn.FieldName = "domyslny";
            this.uxDomyslny_PersonalizacjaGridColumn.Name = "uxDomyslny_PersonalizacjaGridColumn";
            this.uxDomyslny_PersonalizacjaGridColumn.OptionsColumn.AllowEdit = true;
            // 
            // uxOperatorzyDomyslny_CheckBox
            // 
            resources.ApplyResources(this.uxOperatorzyDomyslny_CheckBox, "uxOperatorzyDomyslny_CheckBox");
            this.uxOperatorzyDomyslny_CheckBox.Name = "uxOperatorzyDomyslny_CheckBox";
            this.uxOperatorzyDomyslny_CheckBox.ValueChecked = true;
            this.uxOperatorzyDomyslny_CheckBox.ValueUnchecked = false;
            this.uxOperatorzyDomyslny_CheckBox.CheckedChanged += new System.EventHandler(this.uxOperatorzyDomyslny_CheckBox_CheckedChanged);
            // 
            // opGridListView2
            // 
            this.opGridListView2.GridControl = this.uxOperatorzy_PersonalizacjaListGrid;
            this.opGridListView2.Name = "opGridListView2";
            // 
            // uxZapiszPersonalizacja
            // 
            resources.ApplyResources(this.uxZapiszPersonalizacja, "uxZapiszPersonalizacja");
            this.uxZapiszPersonalizacja.CausesValidation = false;
            this.uxZapiszPersonalizacja.Image = "Save32";
            this.uxZapiszPersonalizacja.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZapiszPersonalizacja.ImageOptions.Image")));
            this.uxZapiszPersonalizacja.Name = "uxZapiszPersonalizacja";
            this.uxZapiszPersonalizacja.Click += new System.EventHandler(this.uxZapiszPersonalizacja_Click);
            // 
            // uxPersonalizacjaTreeList
            // 
            resources.ApplyResources(this.uxPersonalizacjaTreeList, "uxPersonalizacjaTreeList");
            this.uxPersonalizacjaTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxWydrukTreeListColumn});
            this.uxPersonalizacjaTreeList.ContainerControl = this;
            this.uxPersonalizacjaTreeList.FocusedNodeIsDirty = false;
            this.uxPersonalizacjaTreeList.ImageIndexFieldName = "icon";
            this.uxPersonalizacjaTreeList.KeyFieldName = "id";
            this.uxPersonalizacjaTreeList.Name = "uxPersonalizacjaTreeList";
            this.uxPersonalizacjaTreeList.OptionsBehavior.CheckMode = Optima.Common.View.WinForms.Controls.TreeLists.TreeListNodeCheckMode.Custom;
            this.uxPersonalizacjaTreeList.OptionsSelection.CheckBoxMultiSelect = true;
            this.uxPersonalizacjaTreeList.OptionsSelection.CheckBoxUnIndeterminateValue = -1;
            this.uxPersonalizacjaTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.uxPersonalizacjaTreeList.OptionsSelection.UseIndicatorForSelection = true;
            this.uxPersonalizacjaTreeList.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.uxPersonalizacjaTreeList.SelectImageList = this.uxImageListFromGlobalResource1;
            this.uxPersonalizacjaTreeList.ToolTipController = this.uxPersonalizacjaToolTipController;
            this.uxPersonalizacjaTreeList.MultiSelectionChanged += new System.EventHandler<Optima.Common.View.WinForms.Controls.ListControlMultiSelectionChangedEventArgs>(this.uxPersonalizacjaTreeList_MultiSelectionChanged);
            this.uxPersonalizacjaTreeList.CustomShowNodeCheckBox += new System.EventHandler<Optima.Common.View.WinForms.Controls.TreeLists.TreeListNodeCheckBoxEventArgs>(this.uxPersonalizacjaTreeList_CustomShowNodeCheckBox);
            this.uxPersonalizacjaTreeList.CompareNodeValues += new DevExpress.XtraTreeList.CompareNodeValuesEventHandler(this.uxPersonalizacjaTreeList_CompareNodeValues);
            this.uxPersonalizacjaTreeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.uxPersonalizacjaTreeList_NodeCellStyle);
            this.uxPersonalizacjaTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.uxPersonalizacjaTreeList_FocusedNodeChanged);
            // 
            // uxWydrukTreeListColumn
            // 
            resources.ApplyResources(this.uxWydrukTreeListColumn, "uxWydrukTreeListColumn");
            this.uxWydrukTreeListColumn.FieldName = "Wydruki";
            this.uxWydrukTreeListColumn.Name = "uxWydrukTreeListColumn";
            // 
            // uxImageListFromGlobalResource1
            // 
            resources.ApplyResources(this.uxImageListFromGlobalResource1, "uxImageListFromGlobalResource1");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxTree
            // 
            this.uxTree.AllowDrop = true;
            resources.ApplyResources(this.uxTree, "uxTree");
            this.uxTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.columnsWydruk});
            this.uxTree.ContainerControl = this;
            this.uxTree.FocusedNodeIsDirty = false;
            this.uxTree.Name = "uxTree";
            this.uxTree.OptionsBehavior.AllowAddSerial = false;
            this.uxTree.OptionsBehavior.AllowSummaries = false;
            this.uxTree.OptionsBehavior.Editable = false;
            this.uxTree.OptionsDragAndDrop.CanCloneNodesOnDrop = true;
            this.uxTree.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Single;
            this.uxTree.OptionsDragAndDrop.DropNodesMode = DevExpress.XtraTreeList.DropNodesMode.Advanced;
            this.uxTree.OptionsFind.AllowIncrementalSearch = false;
            this.uxTree.OptionsMenu.EnableColumnMenu = false;
            this.uxTree.OptionsMenu.EnableFooterMenu = false;
            this.uxTree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.uxTree.OptionsSelection.UseIndicatorForSelection = true;
            this.uxTree.SelectImageList = this.uxImageListFromGlobalResource1;
            this.uxTree.ToolTipController = this.uxTreeToolTipController1;
            // 
            // columnsWydruk
            // 
            resources.ApplyResources(this.columnsWydruk, "uxNazwa_Kol");
            this.columnsWydruk.FieldName = "__Tree view";
            this.columnsWydruk.Name = "uxNazwa_Kol";
            this.columnsWydruk.OptionsColumn.AllowMove = false;
            this.columnsWydruk.OptionsColumn.AllowSort = false;
            this.columnsWydruk.OptionsColumn.ReadOnly = true;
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
            // uxDodaj
            // 
            resources.ApplyResources(this.uxDodaj, "uxDodaj");
            this.uxDodaj.Image = "Dodaj32";
            this.uxDodaj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDodaj.ImageOptions.Image")));
            this.uxDodaj.Name = "uxDodaj";
            this.uxDodaj.Click += new System.EventHandler(this.uxDodaj_Click);
            // 
            // uxUsun
            // 
            resources.ApplyResources(this.uxUsun, "uxUsun");
            this.uxUsun.Image = "Usun32";
            this.uxUsun.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUsun.ImageOptions.Image")));
            this.uxUsun.Name = "uxUsun";
            this.uxUsun.Click += new System.EventHandler(this.uxUsun_Click);
            // 
            // uxEdytuj
            // 
            resources.ApplyResources(this.uxEdytuj, "uxEdytuj");
            this.uxEdytuj.Image = "Lupa32";
            this.uxEdytuj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEdytuj.ImageOptions.Image")));
            this.uxEdytuj.Name = "uxEdytuj";
            this.uxEdytuj.Click += new System.EventHandler(this.uxEdytuj_Click);
            // 
            // uxProgressBar
            // 
            resources.ApplyResources(this.uxProgressBar, "uxProgressBar");
            this.uxProgressBar.MenuManager = this.uxRibbon;
            this.uxProgressBar.Name = "uxProgressBar";
            // 
            // uxWczytywanie
            // 
            resources.ApplyResources(this.uxWczytywanie, "uxWczytywanie");
            this.uxWczytywanie.Name = "uxWczytywanie";
            // 
            // uxPodlacz
            // 
            resources.ApplyResources(this.uxPodlacz, "uxPodlacz");
            this.uxPodlacz.Image = "Link2_32";
            this.uxPodlacz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPodlacz.ImageOptions.Image")));
            this.uxPodlacz.Name = "uxPodlacz";
            this.uxPodlacz.Click += new System.EventHandler(this.uxPodlacz_Click);
            // 
            // uxOdlacz
            // 
            resources.ApplyResources(this.uxOdlacz, "uxOdlacz");
            this.uxOdlacz.Image = "Unlink32";
            this.uxOdlacz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxOdlacz.ImageOptions.Image")));
            this.uxOdlacz.Name = "uxOdlacz";
            this.uxOdlacz.Click += new System.EventHandler(this.uxOdlacz_Click);
            // 
            // uxListaWydrukow
            // 
            resources.ApplyResources(this.uxListaWydrukow, "uxListaWydrukow");
            this.uxListaWydrukow.Image = "Vgrp32";
            this.uxListaWydrukow.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxListaWydrukow.ImageOptions.Image")));
            this.uxListaWydrukow.Name = "uxListaWydrukow";
            this.uxListaWydrukow.Click += new System.EventHandler(this.uxListaWydrukow_Click);
            // 
            // uxZnajdz
            // 
            resources.ApplyResources(this.uxZnajdz, "uxZnajdz");
            this.uxZnajdz.Image = "Lornet32";
            this.uxZnajdz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZnajdz.ImageOptions.Image")));
            this.uxZnajdz.Name = "uxZnajdz";
            this.uxZnajdz.Click += new System.EventHandler(this.uxZnajdz_Click);
            // 
            // uxTabControl
            // 
            resources.ApplyResources(this.uxTabControl, "uxTabControl");
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedTabPage = this.uxTabPage1;
            this.uxTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxTabPage1,
            this.uxTabPage2,
            this.uxPersonalizacjaTabPage});
            this.uxTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.uxTabControl_PersonalizacjaSelectedPageChanged);
            // 
            // uxTabPage1
            // 
            this.uxTabPage1.Controls.Add(this.uxPokazujTylkoUzytkownika);
            this.uxTabPage1.Controls.Add(this.uxTest);
            this.uxTabPage1.Controls.Add(this.uxOgraniczenie);
            this.uxTabPage1.Controls.Add(this.uxPokazujTylkoWypelnione);
            this.uxTabPage1.Controls.Add(this.uxTree);
            this.uxTabPage1.Controls.Add(this.uxZnajdz);
            this.uxTabPage1.Controls.Add(this.uxWczytywanie);
            this.uxTabPage1.Controls.Add(this.uxProgressBar);
            this.uxTabPage1.Controls.Add(this.uxDodaj);
            this.uxTabPage1.Controls.Add(this.uxUsun);
            this.uxTabPage1.Controls.Add(this.uxEdytuj);
            this.uxTabPage1.Controls.Add(this.uxListaWydrukow);
            this.uxTabPage1.Controls.Add(this.uxPodlacz);
            this.uxTabPage1.Controls.Add(this.uxOdlacz);
            this.uxTabPage1.Name = "uxTabPage1";
            resources.ApplyResources(this.uxTabPage1, "uxTabPage1");
            // 
            // uxPokazujTylkoUzytkownika
            // 
            resources.ApplyResources(this.uxPokazujTylkoUzytkownika, "uxPokazujTylkoUzytkownika");
            this.uxPokazujTylkoUzytkownika.Name = "uxPokazujTylkoUzytkownika";
            this.uxPokazujTylkoUzytkownika.Properties.Caption = resources.GetString("uxPokazujTylkoUzytkownika.Properties.Caption");
            this.uxPokazujTylkoUzytkownika.CheckedChanged += new System.EventHandler(this.uxFiltrBiezacyProcedura_CheckedChanged);
            // 
            // uxTest
            // 
            resources.ApplyResources(this.uxTest, "uxTest");
            this.uxTest.Image = "Policz32";
            this.uxTest.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxTest.ImageOptions.Image")));
            this.uxTest.Name = "uxTest";
            this.uxTest.Click += new System.EventHandler(this.uxTest_Click);
            // 
            // uxOgraniczenie
            // 
            resources.ApplyResources(this.uxOgraniczenie, "uxOgraniczenie");
            this.uxOgraniczenie.Name = "uxOgraniczenie";
            this.uxOgraniczenie.Properties.Caption = resources.GetString("uxOgraniczenie.Properties.Caption");
            this.uxOgraniczenie.CheckedChanged += new System.EventHandler(this.uxFiltrBiezacyProcedura_CheckedChanged);
            // 
            // uxPokazujTylkoWypelnione
            // 
            resources.ApplyResources(this.uxPokazujTylkoWypelnione, "uxPokazujTylkoWypelnione");
            this.uxPokazujTylkoWypelnione.Name = "uxPokazujTylkoWypelnione";
            this.uxPokazujTylkoWypelnione.Properties.Caption = resources.GetString("uxPokazujTylkoWypelnione.Properties.Caption");
            this.uxPokazujTylkoWypelnione.CheckedChanged += new System.EventHandler(this.uxPokazujTylkoWypelnione_CheckedChanged);
            // 
            // uxTabPage2
            // 
            this.uxTabPage2.Controls.Add(this.uxParametrySkrotLabel);
            this.uxTabPage2.Controls.Add(this.uxTreeParametry);
            this.uxTabPage2.Name = "uxTabPage2";
            resources.ApplyResources(this.uxTabPage2, "uxTabPage2");
            this.uxTabPage2.TabContextId = 2;
            // 
            // uxParametrySkrotLabel
            // 
            resources.ApplyResources(this.uxParametrySkrotLabel, "uxZmienneDynamiczne_Label1");
            this.uxParametrySkrotLabel.Name = "uxZmienneDynamiczne_Label1";
            // 
            // uxTreeParametry
            // 
            resources.ApplyResources(this.uxTreeParametry, "uxTreeParametry");
            this.uxTreeParametry.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxParametryNazwa_Kol,
            this.uxParametryTyp_Kol,
            this.uxParametryWartosc_Kol});
            this.uxTreeParametry.ContainerControl = this;
            this.uxTreeParametry.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxTreeParametry.FocusedNodeIsDirty = false;
            this.uxTreeParametry.Name = "uxTreeParametry";
            this.uxTreeParametry.OptionsBehavior.AllowAcceptItems = false;
            this.uxTreeParametry.OptionsBehavior.AllowAddItems = false;
            this.uxTreeParametry.OptionsBehavior.AllowAddSerial = false;
            this.uxTreeParametry.OptionsBehavior.AllowCloneItems = false;
            this.uxTreeParametry.OptionsBehavior.AllowDeleteItems = false;
            this.uxTreeParametry.OptionsBehavior.AllowEditItems = false;
            this.uxTreeParametry.OptionsBehavior.Editable = false;
            this.uxTreeParametry.SelectImageList = this.uxImageListFromGlobalResource1;
            // 
            // uxParametryNazwa_Kol
            // 
            resources.ApplyResources(this.uxParametryNazwa_Kol, "uxParametryNazwa_Kol");
            this.uxParametryNazwa_Kol.FieldName = "Nazwa";
            this.uxParametryNazwa_Kol.Name = "uxParametryNazwa_Kol";
            this.uxParametryNazwa_Kol.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.uxParametryNazwa_Kol.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            // 
            // uxParametryTyp_Kol
            // 
            resources.ApplyResources(this.uxParametryTyp_Kol, "uxParametryTyp_Kol");
            this.uxParametryTyp_Kol.FieldName = "Typ";
            this.uxParametryTyp_Kol.Name = "uxParametryTyp_Kol";
            this.uxParametryTyp_Kol.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            // 
            // uxParametryWartosc_Kol
            // 
            resources.ApplyResources(this.uxParametryWartosc_Kol, "uxParametryWartosc_Kol");
            this.uxParametryWartosc_Kol.FieldName = "Wartość";
            this.uxParametryWartosc_Kol.Name = "uxParametryWartosc_Kol";
            this.uxParametryWartosc_Kol.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            // 
            // uxPersonalizacjaTabPage
            // 
            this.uxPersonalizacjaTabPage.Controls.Add(this.opSplitContainerControl1);
            this.uxPersonalizacjaTabPage.Name = "uxPersonalizacjaTabPage";
            resources.ApplyResources(this.uxPersonalizacjaTabPage, "uxPersonalizacjaTabPage");
            this.uxPersonalizacjaTabPage.TabContextId = 3;
            // 
            // KonfiguracjaWydrukowView
            // 
            this.AllowResizeToDefaultFormSize = false;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxTabControl);
            this.Controls.Add(this.uxCancel);
            this.MinimumSize = this.Size;
            this.Name = "KonfiguracjaWydrukowView";
            this.SupportAnalyses = false;
            this.SupportPrinting = PrintingModes.Standard;
            this.Shown += new System.EventHandler(this.ViewOnShown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uxTree_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uxTree_KeyUp);
            this.Controls.SetChildIndex(this.uxCancel, 0);
            this.Controls.SetChildIndex(this.uxTabControl, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opSplitContainerControl1.Panel1)).EndInit();
            this.opSplitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.opSplitContainerControl1.Panel2)).EndInit();
            this.opSplitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.opSplitContainerControl1)).EndInit();
            this.opSplitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxOperatorzy_PersonalizacjaListGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOperatorzy_PersontalizacjaGridListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOperatorzyDostepny_CheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOperatorzyDomyslny_CheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGridListView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPersonalizacjaTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).EndInit();
            this.uxTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).EndInit();
            this.uxTabPage1.ResumeLayout(false);
            this.uxTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoUzytkownika.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoUzytkownika)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).EndInit();
            this.uxTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeParametry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPersonalizacjaTabPage)).EndInit();
            this.uxPersonalizacjaTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Controls.OpTreeList uxTree;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn columnsWydruk;
        private Optima.Common.View.WinForms.Controls.OpButton uxCancel;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private Optima.Common.View.WinForms.Controls.OpButton uxDodaj;
        private Optima.Common.View.WinForms.Controls.OpButton uxUsun;
        private Optima.Common.View.WinForms.Controls.OpButton uxEdytuj;
        private Optima.Common.View.WinForms.Controls.OpProgressBar uxProgressBar;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWczytywanie;
        private Optima.Common.View.WinForms.Controls.OpButton uxPodlacz;
        private Optima.Common.View.WinForms.Controls.OpButton uxOdlacz;
        private Optima.Common.View.WinForms.Controls.OpButton uxListaWydrukow;
        private Optima.Common.View.WinForms.Controls.OpButton uxZnajdz;
        private Optima.Common.View.WinForms.Controls.OpTabControl uxTabControl;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxTabPage1;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxTabPage2;
        private Optima.Common.View.WinForms.Controls.OpTreeList uxTreeParametry;
        private Optima.Common.View.WinForms.Controls.OpLabel uxParametrySkrotLabel;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxPokazujTylkoWypelnione;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxOgraniczenie;
        private Optima.Common.View.WinForms.Controls.OpButton uxTest;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxParametryNazwa_Kol;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxParametryTyp_Kol;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxParametryWartosc_Kol;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxPersonalizacjaTabPage;
        private Optima.Common.View.WinForms.Controls.OpTreeList uxPersonalizacjaTreeList;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxWydrukTreeListColumn;
        private Optima.Common.View.WinForms.Controls.OpSplitContainerControl opSplitContainerControl1;
        private Optima.Common.View.WinForms.Controls.OpListGrid uxOperatorzy_PersonalizacjaListGrid;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxOperatorzy_PersontalizacjaGridListView;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxOperatorKod_PersonalizacjaGridColumn;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxDostepny_PersnolanizacjaGridColumn;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxDomyslny_PersonalizacjaGridColumn;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView opGridListView2;
        private Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem uxOperatorzyDostepny_CheckBox;
        private Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem uxOperatorzyDomyslny_CheckBox;
        private Optima.Common.View.WinForms.Controls.OpButton uxZapiszPersonalizacja;
        private DevExpress.Utils.ToolTipController uxTreeToolTipController1;
        private DevExpress.Utils.ToolTipController uxPersonalizacjaToolTipController;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxPokazujTylkoUzytkownika;
    }
}
