namespace Optima.Common.View.WinForms.Wydruki.EMail
{
    partial class KonfiguracjaSzablonuMailView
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KonfiguracjaSzablonuMailView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxTree = new Optima.Common.View.WinForms.Controls.OpTreeList();
            this.uxNazwa_Kol = new Optima.Common.View.WinForms.Controls.OpTreeListColumn();
            this.uxImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxDodaj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxUsun = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxEdytuj = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxPodlacz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxOdlacz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxListaWydrukow = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxZnajdz = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxOgraniczenie = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxPokazujTylkoWypelnione = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxSelect = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione.Properties)).BeginInit();
            this.SuspendLayout();
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTree, resources.GetString("uxTree.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDodaj, resources.GetString("uxDodaj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUsun, resources.GetString("uxUsun.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxEdytuj, resources.GetString("uxEdytuj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPodlacz, resources.GetString("uxPodlacz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOdlacz, resources.GetString("uxOdlacz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxListaWydrukow, resources.GetString("uxListaWydrukow.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZnajdz, resources.GetString("uxZnajdz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOgraniczenie, resources.GetString("uxOgraniczenie.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPokazujTylkoWypelnione, resources.GetString("uxPokazujTylkoWypelnione.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelect, resources.GetString("uxSelect.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxTree
            // 
            resources.ApplyResources(this.uxTree, "uxTree");
            this.uxTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxNazwa_Kol});
            this.uxTree.ContainerControl = this;
            this.uxTree.FocusedNodeIsDirty = false;
            this.uxTree.Name = "uxTree";
            this.uxTree.OptionsBehavior.AllowAddSerial = false;
            this.uxTree.OptionsBehavior.AllowSummaries = false;
            this.uxTree.OptionsDragAndDrop.CanCloneNodesOnDrop = true;
            this.uxTree.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Single;
            this.uxTree.OptionsDragAndDrop.DropNodesMode = DevExpress.XtraTreeList.DropNodesMode.Advanced;
            this.uxTree.OptionsFind.AllowIncrementalSearch = false;
            this.uxTree.OptionsMenu.EnableColumnMenu = false;
            this.uxTree.OptionsMenu.EnableFooterMenu = false;
            this.uxTree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.uxTree.OptionsSelection.UseIndicatorForSelection = true;
            this.uxTree.SelectImageList = this.uxImageListFromGlobalResource1;
            this.uxTree.AddNewItem += new System.EventHandler<Optima.Common.View.WinForms.Controls.ListControlAddNewItemArgs>(this.uxTree_AddNewItem);
            this.uxTree.EditItem += new System.EventHandler<Optima.Common.View.WinForms.Controls.ListControlEditItemArgs>(this.uxTree_EditItem);
            this.uxTree.CloneItem += new System.EventHandler<Optima.Common.View.WinForms.Controls.ListControlCloneItemArgs>(this.uxTree_CloneItem);
            this.uxTree.DeleteSelectedItems += new System.EventHandler(this.uxTree_DeleteSelectedItems);
            // 
            // uxNazwa_Kol
            // 
            resources.ApplyResources(this.uxNazwa_Kol, "uxNazwa_Kol");
            this.uxNazwa_Kol.FieldName = "itemName";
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
            this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
            this.uxCancel.IsAlwaysEnabled = true;
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Click += new System.EventHandler(this.uxCancel_Click);
            // 
            // uxDodaj
            // 
            resources.ApplyResources(this.uxDodaj, "uxDodaj");
            this.uxDodaj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDodaj.ImageOptions.Image")));
            this.uxDodaj.Name = "uxDodaj";
            this.uxDodaj.Click += new System.EventHandler(this.uxDodaj_Click);
            // 
            // uxUsun
            // 
            resources.ApplyResources(this.uxUsun, "uxUsun");
            this.uxUsun.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxUsun.ImageOptions.Image")));
            this.uxUsun.Name = "uxUsun";
            this.uxUsun.Click += new System.EventHandler(this.uxUsun_Click);
            // 
            // uxEdytuj
            // 
            resources.ApplyResources(this.uxEdytuj, "uxEdytuj");
            this.uxEdytuj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEdytuj.ImageOptions.Image")));
            this.uxEdytuj.IsAlwaysEnabled = true;
            this.uxEdytuj.Name = "uxEdytuj";
            this.uxEdytuj.Click += new System.EventHandler(this.uxEdytuj_Click);
            // 
            // uxPodlacz
            // 
            resources.ApplyResources(this.uxPodlacz, "uxPodlacz");
            this.uxPodlacz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxPodlacz.ImageOptions.Image")));
            this.uxPodlacz.Name = "uxPodlacz";
            this.uxPodlacz.Click += new System.EventHandler(this.uxPodlacz_Click);
            // 
            // uxOdlacz
            // 
            resources.ApplyResources(this.uxOdlacz, "uxOdlacz");
            this.uxOdlacz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxOdlacz.ImageOptions.Image")));
            this.uxOdlacz.Name = "uxOdlacz";
            this.uxOdlacz.Click += new System.EventHandler(this.uxOdlacz_Click);
            // 
            // uxListaWydrukow
            // 
            resources.ApplyResources(this.uxListaWydrukow, "uxListaWydrukow");
            this.uxListaWydrukow.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxListaWydrukow.ImageOptions.Image")));
            this.uxListaWydrukow.Name = "uxListaWydrukow";
            this.uxListaWydrukow.Click += new System.EventHandler(this.uxListaWydrukow_Click);
            // 
            // uxZnajdz
            // 
            resources.ApplyResources(this.uxZnajdz, "uxZnajdz");
            this.uxZnajdz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZnajdz.ImageOptions.Image")));
            this.uxZnajdz.Name = "uxZnajdz";
            this.uxZnajdz.Click += new System.EventHandler(this.uxZnajdz_ItemClick);
            // 
            // uxOgraniczenie
            // 
            resources.ApplyResources(this.uxOgraniczenie, "uxOgraniczenie");
            this.uxOgraniczenie.Name = "uxOgraniczenie";
            this.uxOgraniczenie.Properties.Caption = resources.GetString("uxOgraniczenie.Properties.Caption");
            this.uxOgraniczenie.CheckedChanged += new System.EventHandler(this.uxOgraniczenie_CheckedChanged);
            // 
            // uxPokazujTylkoWypelnione
            // 
            resources.ApplyResources(this.uxPokazujTylkoWypelnione, "uxPokazujTylkoWypelnione");
            this.uxPokazujTylkoWypelnione.Name = "uxPokazujTylkoWypelnione";
            this.uxPokazujTylkoWypelnione.Properties.Caption = resources.GetString("uxPokazujTylkoWypelnione.Properties.Caption");
            this.uxPokazujTylkoWypelnione.CheckedChanged += new System.EventHandler(this.uxPokazujTylkoWypelnione_CheckedChanged);
            // 
            // uxSelect
            // 
            resources.ApplyResources(this.uxSelect, "uxSelect");
            this.uxSelect.CausesValidation = false;
            this.uxSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxSelect.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSelect.ImageOptions.Image")));
            this.uxSelect.IsAlwaysEnabled = true;
            this.uxSelect.Name = "uxSelect";
            // 
            // KonfiguracjaSzablonuMailView
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxSelect);
            this.Controls.Add(this.uxTree);
            this.Controls.Add(this.uxOgraniczenie);
            this.Controls.Add(this.uxZnajdz);
            this.Controls.Add(this.uxPokazujTylkoWypelnione);
            this.Controls.Add(this.uxDodaj);
            this.Controls.Add(this.uxUsun);
            this.Controls.Add(this.uxEdytuj);
            this.Controls.Add(this.uxCancel);
            this.Controls.Add(this.uxListaWydrukow);
            this.Controls.Add(this.uxOdlacz);
            this.Controls.Add(this.uxPodlacz);
            this.MinimumSize = this.Size;
            this.Name = "KonfiguracjaSzablonuMailView";
            this.SupportAnalyses = false;
            this.SupportPrinting = PrintingModes.Standard;
            this.Shown += new System.EventHandler(this.presenter_ItemSelected);
            this.Controls.SetChildIndex(this.uxPodlacz, 0);
            this.Controls.SetChildIndex(this.uxOdlacz, 0);
            this.Controls.SetChildIndex(this.uxListaWydrukow, 0);
            this.Controls.SetChildIndex(this.uxCancel, 0);
            this.Controls.SetChildIndex(this.uxEdytuj, 0);
            this.Controls.SetChildIndex(this.uxUsun, 0);
            this.Controls.SetChildIndex(this.uxDodaj, 0);
            this.Controls.SetChildIndex(this.uxPokazujTylkoWypelnione, 0);
            this.Controls.SetChildIndex(this.uxZnajdz, 0);
            this.Controls.SetChildIndex(this.uxOgraniczenie, 0);
            this.Controls.SetChildIndex(this.uxTree, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxSelect, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Controls.OpTreeList uxTree;
        private Optima.Common.View.WinForms.Controls.OpTreeListColumn uxNazwa_Kol;
        private Optima.Common.View.WinForms.Controls.OpButton uxCancel;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private Optima.Common.View.WinForms.Controls.OpButton uxDodaj;
        private Optima.Common.View.WinForms.Controls.OpButton uxUsun;
        private Optima.Common.View.WinForms.Controls.OpButton uxEdytuj;
        private Optima.Common.View.WinForms.Controls.OpButton uxPodlacz;
        private Optima.Common.View.WinForms.Controls.OpButton uxOdlacz;
        private Optima.Common.View.WinForms.Controls.OpButton uxListaWydrukow;
        private Optima.Common.View.WinForms.Controls.OpButton uxZnajdz;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxPokazujTylkoWypelnione;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxOgraniczenie;
        private Optima.Common.View.WinForms.Controls.OpButton uxSelect;
    }
}
