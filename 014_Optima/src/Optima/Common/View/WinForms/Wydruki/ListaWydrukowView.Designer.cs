namespace Optima.Common.View.WinForms.Wydruki
{
    partial class ListaWydrukowView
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ListaWydrukowView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxTree = new Optima.Common.View.WinForms.Controls.OpTreeList();
            this.uxNazwa_Kol = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxDodaj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxUsun = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxEdytuj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxProgressBar = new Optima.Common.View.WinForms.Controls.OpProgressBar();
            this.uxWczytywanie = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxZnajdz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxAkceptuj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxPodlacz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxOdlacz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxNiepodlaczone = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxPodlaczone = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.opNewRadioGroup1 = new Optima.Common.View.WinForms.Controls.OpNewRadioGroup();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxTest = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNiepodlaczone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNiepodlaczone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opNewRadioGroup1)).BeginInit();
            this.opNewRadioGroup1.SuspendLayout();
            this.SuspendLayout();
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTree, resources.GetString("uxTree.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDodaj, resources.GetString("uxDodaj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUsun, resources.GetString("uxUsun.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxEdytuj, resources.GetString("uxEdytuj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZnajdz, resources.GetString("uxZnajdz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAkceptuj, resources.GetString("uxAkceptuj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPodlacz, resources.GetString("uxPodlacz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOdlacz, resources.GetString("uxOdlacz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTest, resources.GetString("uxTest.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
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
            this.uxTree.AllowDrop = true;
            resources.ApplyResources(this.uxTree, "uxTree");
            this.uxTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxNazwa_Kol});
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
            this.uxTree.SelectImageList = this.uxImageListFromGlobalResource1;
            // 
            // uxNazwa_Kol
            // 
            resources.ApplyResources(this.uxNazwa_Kol, "uxNazwa_Kol");
            this.uxNazwa_Kol.FieldName = "__Tree view";
            this.uxNazwa_Kol.Name = "uxNazwa_Kol";
            this.uxNazwa_Kol.OptionsColumn.AllowMove = false;
            this.uxNazwa_Kol.OptionsColumn.AllowSort = false;
            this.uxNazwa_Kol.OptionsColumn.ReadOnly = true;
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
            this.uxUsun.Click += new System.EventHandler(this.UsunElement);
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
            // uxZnajdz
            // 
            resources.ApplyResources(this.uxZnajdz, "uxZnajdz");
            this.uxZnajdz.Image = "Lornet32";
            this.uxZnajdz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZnajdz.ImageOptions.Image")));
            this.uxZnajdz.Name = "uxZnajdz";
            this.uxZnajdz.Click += new System.EventHandler(this.uxSzukaj_Click);
            // 
            // uxAkceptuj
            // 
            resources.ApplyResources(this.uxAkceptuj, "uxAkceptuj");
            this.uxAkceptuj.Image = "Wybor32";
            this.uxAkceptuj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAkceptuj.ImageOptions.Image")));
            this.uxAkceptuj.Name = "uxAkceptuj";
            this.uxAkceptuj.Click += new System.EventHandler(this.uxAkceptuj_Click);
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
            // uxNiepodlaczone
            // 
            resources.ApplyResources(this.uxNiepodlaczone, "uxNiepodlaczone");
            this.uxNiepodlaczone.Name = "uxNiepodlaczone";
            this.uxNiepodlaczone.Properties.Caption = resources.GetString("uxNiepodlaczone.Properties.Caption");
            this.uxNiepodlaczone.CheckedChanged += new System.EventHandler(this.uxNiepodlaczone_CheckedChanged);
            // 
            // uxPodlaczone
            // 
            resources.ApplyResources(this.uxPodlaczone, "uxPodlaczone");
            this.uxPodlaczone.Name = "uxPodlaczone";
            this.uxPodlaczone.Properties.Caption = resources.GetString("uxPodlaczone.Properties.Caption");
            this.uxPodlaczone.CheckedChanged += new System.EventHandler(this.uxPodlaczone_CheckedChanged);
            // 
            // opNewRadioGroup1
            // 
            resources.ApplyResources(this.opNewRadioGroup1, "opNewRadioGroup1");
            this.opNewRadioGroup1.CollapsingEnabled = false;
            this.opNewRadioGroup1.Controls.Add(this.opLabel1);
            this.opNewRadioGroup1.Controls.Add(this.uxPodlaczone);
            this.opNewRadioGroup1.Controls.Add(this.uxWczytywanie);
            this.opNewRadioGroup1.Controls.Add(this.uxNiepodlaczone);
            this.opNewRadioGroup1.Controls.Add(this.uxProgressBar);
            this.opNewRadioGroup1.Name = "opNewRadioGroup1";
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxTest
            // 
            resources.ApplyResources(this.uxTest, "uxTest");
            this.uxTest.Image = "Policz32";
            this.uxTest.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxTest.ImageOptions.Image")));
            this.uxTest.Name = "uxTest";
            this.uxTest.Click += new System.EventHandler(this.uxWykonaj_Click);
            // 
            // ListaWydrukowView
            // 
            this.AcceptButton = this.uxAkceptuj;
            this.AllowResizeToDefaultFormSize = false;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxTree);
            this.Controls.Add(this.uxTest);
            this.Controls.Add(this.opNewRadioGroup1);
            this.Controls.Add(this.uxOdlacz);
            this.Controls.Add(this.uxPodlacz);
            this.Controls.Add(this.uxAkceptuj);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxZnajdz);
            this.Controls.Add(this.uxUsun);
            this.Controls.Add(this.uxEdytuj);
            this.Controls.Add(this.uxDodaj);
            this.MinimumSize = this.Size;
            this.Name = "ListaWydrukowView";
            this.Shown += new System.EventHandler(this.ListaWydrukow_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uxTree_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uxTree_KeyUp);
            this.Controls.SetChildIndex(this.uxDodaj, 0);
            this.Controls.SetChildIndex(this.uxEdytuj, 0);
            this.Controls.SetChildIndex(this.uxUsun, 0);
            this.Controls.SetChildIndex(this.uxZnajdz, 0);
            this.Controls.SetChildIndex(this.uxCancel, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxAkceptuj, 0);
            this.Controls.SetChildIndex(this.uxPodlacz, 0);
            this.Controls.SetChildIndex(this.uxOdlacz, 0);
            this.Controls.SetChildIndex(this.opNewRadioGroup1, 0);
            this.Controls.SetChildIndex(this.uxTest, 0);
            this.Controls.SetChildIndex(this.uxTree, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNiepodlaczone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNiepodlaczone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opNewRadioGroup1)).EndInit();
            this.opNewRadioGroup1.ResumeLayout(false);
            this.opNewRadioGroup1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Controls.OpTreeList uxTree;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxNazwa_Kol;
        private Optima.Common.View.WinForms.Controls.OpButton uxCancel;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private Optima.Common.View.WinForms.Controls.OpButton uxDodaj;
        private Optima.Common.View.WinForms.Controls.OpButton uxUsun;
        private Optima.Common.View.WinForms.Controls.OpButton uxEdytuj;
        private Optima.Common.View.WinForms.Controls.OpProgressBar uxProgressBar;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWczytywanie;
        private Optima.Common.View.WinForms.Controls.OpButton uxZnajdz;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxPodlaczone;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxNiepodlaczone;
        private Optima.Common.View.WinForms.Controls.OpButton uxPodlacz;
        private Optima.Common.View.WinForms.Controls.OpButton uxOdlacz;
        private Optima.Common.View.WinForms.Controls.OpButton uxAkceptuj;
        private Optima.Common.View.WinForms.Controls.OpNewRadioGroup opNewRadioGroup1;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
        private Optima.Common.View.WinForms.Controls.OpButton uxTest;
    }
}
