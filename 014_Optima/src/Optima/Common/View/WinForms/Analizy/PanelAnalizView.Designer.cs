namespace Optima.Common.View.WinForms.Analizy
{
    partial class PanelAnalizView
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(PanelAnalizView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxTree = new Optima.Common.View.WinForms.Controls.OpTreeList();
            this.uxNazwa = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxOpis = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxProgressBar = new Optima.Common.View.WinForms.Controls.OpProgressBar();
            this.uxWczytywanie = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDodajDoUlubionych = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxUsunZUlubionych = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxZnajdz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxTabControl = new Optima.Common.View.WinForms.Controls.OpTabControl();
            this.uxTabPage1 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxTabPage2 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxTreeUlubione = new Optima.Common.View.WinForms.Controls.OpTreeList();
            this.uxNazwaUlubione = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxOpisUlubione = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxTabPage3 = new Optima.Common.View.WinForms.Controls.OpTabPage();
            this.uxTreeParametry = new Optima.Common.View.WinForms.Controls.OpTreeList();
            this.uxParametryNazwa = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxParametryTyp = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxParametryWartosc = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxWykonajAnalize = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxKonfiguracja = new Optima.Common.View.WinForms.Controls.OpButton();
            this.opTreeListColumn1 = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).BeginInit();
            this.uxTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).BeginInit();
            this.uxTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).BeginInit();
            this.uxTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeUlubione)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage3)).BeginInit();
            this.uxTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeParametry)).BeginInit();
            this.SuspendLayout();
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
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTree, resources.GetString("uxTree.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDodajDoUlubionych, resources.GetString("uxDodajDoUlubionych.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUsunZUlubionych, resources.GetString("uxUsunZUlubionych.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZnajdz, resources.GetString("uxZnajdz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTreeUlubione, resources.GetString("uxTreeUlubione.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTreeParametry, resources.GetString("uxTreeParametry.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWykonajAnalize, resources.GetString("uxWykonajAnalize.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxKonfiguracja, resources.GetString("uxKonfiguracja.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.MaxItemId = 8;
            this.uxRibbon.PageAnimationLength = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxTree
            // 
            resources.ApplyResources(this.uxTree, "uxTree");
            this.uxTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxNazwa,
            this.uxOpis});
            this.uxTree.ContainerControl = this;
            this.uxTree.FocusedNodeIsDirty = false;
            this.uxTree.Name = "uxTree";
            this.uxTree.OptionsBehavior.AllowAcceptItems = false;
            this.uxTree.OptionsBehavior.AllowAddItems = false;
            this.uxTree.OptionsBehavior.AllowAddSerial = false;
            this.uxTree.OptionsBehavior.AllowCloneItems = false;
            this.uxTree.OptionsBehavior.AllowSummaries = false;
            this.uxTree.OptionsBehavior.Editable = false;
            this.uxTree.OptionsBehavior.FullExpandMode = true;
            this.uxTree.OptionsFind.AllowIncrementalSearch = false;
            this.uxTree.OptionsMenu.AllowInvertSelection = false;
            this.uxTree.OptionsMenu.AllowSelectAll = false;
            this.uxTree.OptionsMenu.AllowSingleSelection = false;
            this.uxTree.OptionsMenu.AllowUnselectAll = false;
            this.uxTree.OptionsMenu.EnableColumnMenu = false;
            this.uxTree.OptionsMenu.EnableFooterMenu = false;
            this.uxTree.OptionsView.ShowButtons = false;
            this.uxTree.SelectImageList = this.uxImageListFromGlobalResource1;
            this.uxTree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.uxTree_focusedNodeChanged);
            this.uxTree.TreeListMenuItemClick += new DevExpress.XtraTreeList.TreeListMenuItemClickEventHandler(this.uxTree_TreeListMenuItemClick);
            this.uxTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uxTree_KeyDown);
            this.uxTree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SeekTree_KeyUp);
            this.uxTree.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uxTree_MouseDoubleClick);
            // 
            // uxNazwa
            // 
            resources.ApplyResources(this.uxNazwa, "uxNazwa_Kol");
            this.uxNazwa.FieldName = "Nazwa";
            this.uxNazwa.Name = "uxNazwa_Kol";
            this.uxNazwa.OptionsColumn.AllowMove = false;
            this.uxNazwa.OptionsColumn.AllowSort = false;
            this.uxNazwa.OptionsColumn.ReadOnly = true;
            // 
            // uxOpis
            // 
            resources.ApplyResources(this.uxOpis, "uxOpis_Kol");
            this.uxOpis.FieldName = "Opis";
            this.uxOpis.Name = "uxOpis_Kol";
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
            // uxDodajDoUlubionych
            // 
            resources.ApplyResources(this.uxDodajDoUlubionych, "uxDodajDoUlubionych");
            this.uxDodajDoUlubionych.Image = "Link2_32";
            this.uxDodajDoUlubionych.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDodajDoUlubionych.ImageOptions.Image")));
            this.uxDodajDoUlubionych.Name = "uxDodajDoUlubionych";
            this.uxDodajDoUlubionych.Click += new System.EventHandler(this.uxDodajDoUlubionych_Click);
            // 
            // uxUsunZUlubionych
            // 
            resources.ApplyResources(this.uxUsunZUlubionych, "uxUsunZUlubionych");
            this.uxUsunZUlubionych.Image = "Unlink32";
            this.uxUsunZUlubionych.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUsunZUlubionych.ImageOptions.Image")));
            this.uxUsunZUlubionych.Name = "uxUsunZUlubionych";
            this.uxUsunZUlubionych.Click += new System.EventHandler(this.uxUsunZUlubionych_Click);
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
            this.uxTabPage3});
            // 
            // uxTabPage1
            // 
            this.uxTabPage1.Controls.Add(this.uxTree);
            this.uxTabPage1.Name = "uxTabPage1";
            resources.ApplyResources(this.uxTabPage1, "uxTabPage1");
            // 
            // uxTabPage2
            // 
            this.uxTabPage2.Controls.Add(this.uxTreeUlubione);
            this.uxTabPage2.Name = "uxTabPage2";
            resources.ApplyResources(this.uxTabPage2, "uxTabPage2");
            // 
            // uxTreeUlubione
            // 
            resources.ApplyResources(this.uxTreeUlubione, "uxTreeUlubione");
            this.uxTreeUlubione.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxNazwaUlubione,
            this.uxOpisUlubione});
            this.uxTreeUlubione.ContainerControl = this;
            this.uxTreeUlubione.FocusedNodeIsDirty = false;
            this.uxTreeUlubione.Name = "uxTreeUlubione";
            this.uxTreeUlubione.OptionsBehavior.AllowAddItems = false;
            this.uxTreeUlubione.OptionsBehavior.AllowAddSerial = false;
            this.uxTreeUlubione.OptionsBehavior.AllowCloneItems = false;
            this.uxTreeUlubione.OptionsBehavior.AllowSelectItems = false;
            this.uxTreeUlubione.OptionsBehavior.AllowSummaries = false;
            this.uxTreeUlubione.OptionsBehavior.Editable = false;
            this.uxTreeUlubione.OptionsFind.AllowIncrementalSearch = false;
            this.uxTreeUlubione.OptionsMenu.AllowInvertSelection = false;
            this.uxTreeUlubione.OptionsMenu.AllowSelectAll = false;
            this.uxTreeUlubione.OptionsMenu.AllowSingleSelection = false;
            this.uxTreeUlubione.OptionsMenu.AllowUnselectAll = false;
            this.uxTreeUlubione.SelectImageList = this.uxImageListFromGlobalResource1;
            this.uxTreeUlubione.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.uxTreeUlubione_focusedNodeChanged);
            this.uxTreeUlubione.TreeListMenuItemClick += new DevExpress.XtraTreeList.TreeListMenuItemClickEventHandler(this.uxTree_TreeListMenuItemClick);
            this.uxTreeUlubione.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uxTreeUlubione_KeyDown);
            this.uxTreeUlubione.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SeekTree_KeyUp);
            this.uxTreeUlubione.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.uxTreeUlubione_MouseDoubleClick);
            // 
            // uxNazwaUlubione
            // 
            resources.ApplyResources(this.uxNazwaUlubione, "uxNazwaUlubione_Kol");
            this.uxNazwaUlubione.FieldName = "Nazwa";
            this.uxNazwaUlubione.Name = "uxNazwaUlubione_Kol";
            this.uxNazwaUlubione.OptionsColumn.AllowMove = false;
            this.uxNazwaUlubione.OptionsColumn.AllowSort = false;
            this.uxNazwaUlubione.OptionsColumn.ReadOnly = true;
            // 
            // uxOpisUlubione
            // 
            resources.ApplyResources(this.uxOpisUlubione, "uxOpisUlubione_Kol");
            this.uxOpisUlubione.FieldName = "Opis";
            this.uxOpisUlubione.Name = "uxOpisUlubione_Kol";
            // 
            // uxTabPage3
            // 
            this.uxTabPage3.Controls.Add(this.uxTreeParametry);
            this.uxTabPage3.Name = "uxTabPage3";
            this.uxTabPage3.PageVisible = false;
            resources.ApplyResources(this.uxTabPage3, "uxTabPage3");
            // 
            // uxTreeParametry
            // 
            resources.ApplyResources(this.uxTreeParametry, "uxTreeParametry");
            this.uxTreeParametry.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxParametryNazwa,
            this.uxParametryTyp,
            this.uxParametryWartosc});
            this.uxTreeParametry.ContainerControl = this;
            this.uxTreeParametry.FocusedNodeIsDirty = false;
            this.uxTreeParametry.Name = "uxTreeParametry";
            this.uxTreeParametry.OptionsBehavior.AllowAddSerial = false;
            this.uxTreeParametry.OptionsBehavior.AllowSummaries = false;
            this.uxTreeParametry.OptionsMenu.EnableColumnMenu = false;
            this.uxTreeParametry.OptionsMenu.EnableFooterMenu = false;
            this.uxTreeParametry.SelectImageList = this.uxImageListFromGlobalResource1;
            // 
            // uxParametryNazwa
            // 
            resources.ApplyResources(this.uxParametryNazwa, "uxParametryNazwa_Kol");
            this.uxParametryNazwa.FieldName = "Nazwa";
            this.uxParametryNazwa.Name = "uxParametryNazwa_Kol";
            this.uxParametryNazwa.OptionsColumn.AllowMove = false;
            this.uxParametryNazwa.OptionsColumn.AllowSort = false;
            // 
            // uxParametryTyp
            // 
            resources.ApplyResources(this.uxParametryTyp, "uxParametryTyp_Kol");
            this.uxParametryTyp.FieldName = "Typ";
            this.uxParametryTyp.Name = "uxParametryTyp_Kol";
            this.uxParametryTyp.OptionsColumn.AllowMove = false;
            // 
            // uxParametryWartosc
            // 
            resources.ApplyResources(this.uxParametryWartosc, "uxParametryWartosc_Kol");
            this.uxParametryWartosc.FieldName = "Wartość";
            this.uxParametryWartosc.Name = "uxParametryWartosc_Kol";
            this.uxParametryWartosc.OptionsColumn.AllowMove = false;
            // 
            // uxWykonajAnalize
            // 
            resources.ApplyResources(this.uxWykonajAnalize, "uxWykonajAnalize");
            this.uxWykonajAnalize.Image = "_00ana32";
            this.uxWykonajAnalize.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxWykonajAnalize.ImageOptions.Image")));
            this.uxWykonajAnalize.Name = "uxWykonajAnalize";
            this.uxWykonajAnalize.Click += new System.EventHandler(this.uxExecute_Main_Click);
            // 
            // uxKonfiguracja
            // 
            resources.ApplyResources(this.uxKonfiguracja, "uxKonfiguracja");
            this.uxKonfiguracja.Image = "Polic32";
            this.uxKonfiguracja.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxKonfiguracja.ImageOptions.Image")));
            this.uxKonfiguracja.Name = "uxKonfiguracja";
            this.uxKonfiguracja.Click += new System.EventHandler(this.uxKonfiguracja_Click);
            // 
            // opTreeListColumn1
            // 
            resources.ApplyResources(this.opTreeListColumn1, "opTreeListColumn1");
            this.opTreeListColumn1.Name = "opTreeListColumn1";
            this.opTreeListColumn1.OptionsColumn.AllowMove = false;
            this.opTreeListColumn1.OptionsColumn.AllowSort = false;
            this.opTreeListColumn1.OptionsColumn.ReadOnly = true;
            // 
            // PanelAnalizView
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxTabControl);
            this.Controls.Add(this.uxKonfiguracja);
            this.Controls.Add(this.uxWykonajAnalize);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxProgressBar);
            this.Controls.Add(this.uxZnajdz);
            this.Controls.Add(this.uxWczytywanie);
            this.Controls.Add(this.uxDodajDoUlubionych);
            this.Controls.Add(this.uxUsunZUlubionych);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("PanelAnalizView.IconOptions.Icon")));
            this.MinimumSize = this.Size;
            this.Name = "PanelAnalizView";
            this.Controls.SetChildIndex(this.uxUsunZUlubionych, 0);
            this.Controls.SetChildIndex(this.uxDodajDoUlubionych, 0);
            this.Controls.SetChildIndex(this.uxWczytywanie, 0);
            this.Controls.SetChildIndex(this.uxZnajdz, 0);
            this.Controls.SetChildIndex(this.uxProgressBar, 0);
            this.Controls.SetChildIndex(this.uxCancel, 0);
            this.Controls.SetChildIndex(this.uxWykonajAnalize, 0);
            this.Controls.SetChildIndex(this.uxKonfiguracja, 0);
            this.Controls.SetChildIndex(this.uxTabControl, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).EndInit();
            this.uxTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).EndInit();
            this.uxTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).EndInit();
            this.uxTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeUlubione)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage3)).EndInit();
            this.uxTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeParametry)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Controls.OpTreeList uxTree;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxNazwa;
        private Optima.Common.View.WinForms.Controls.OpButton uxCancel;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private Optima.Common.View.WinForms.Controls.OpProgressBar uxProgressBar;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWczytywanie;
        private Optima.Common.View.WinForms.Controls.OpButton uxDodajDoUlubionych;
        private Optima.Common.View.WinForms.Controls.OpButton uxUsunZUlubionych;
        private Optima.Common.View.WinForms.Controls.OpButton uxZnajdz;
        private Optima.Common.View.WinForms.Controls.OpTabControl uxTabControl;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxTabPage1;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxTabPage2;
        private Optima.Common.View.WinForms.Controls.OpButton uxWykonajAnalize;
        private Optima.Common.View.WinForms.Controls.OpButton uxKonfiguracja;
        private Optima.Common.View.WinForms.Controls.OpTreeList uxTreeUlubione;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxNazwaUlubione;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn opTreeListColumn1;
        private Optima.Common.View.WinForms.Controls.OpTabPage uxTabPage3;
        private Optima.Common.View.WinForms.Controls.OpTreeList uxTreeParametry;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxParametryNazwa;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxParametryTyp;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxParametryWartosc;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxOpis;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxOpisUlubione;
    }
}
