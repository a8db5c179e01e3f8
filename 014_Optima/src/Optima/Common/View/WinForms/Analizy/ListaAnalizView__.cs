/*
 * Presents analyses as a list form: a server-mode grid with name and version columns, a filter
 * panel over the name field, and insert, change and delete buttons, while ListaAnalizPresenter
 * does the work. The context constructor builds the controls, then creates and attaches the
 * presenter. Init must follow: it keeps the display options and passes them on, then sets the
 * presenter's filter. The three ribbon buttons start disabled and read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraLayout;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.Logic.Analizy;
using Optima.Common.View.WinForms.Analizy;

namespace Optima.Common.View.WinForms.Analizy
{
    [View(ViewId.ListaAnaliz)]
    [Procedure(ProcedureId.ListaAnaliz)]
    public class ListaAnalizView__ : OpListForm, IListaAnalizView
    {

        #region odwołania ważne

        /// <summary>
        /// Set only by the context constructor; after the parameterless constructor it stays null,
        /// so Init then throws NullReferenceException.
        /// </summary>
        private ListaAnalizPresenter _presenter;

        #endregion

        #region pola

        /// <summary>
        /// Filled by Init from its arguments; the dictionary and list fields hold the caller's
        /// references, not copies.
        /// </summary>
        private bool _wyswietlajAnalizyStandardowe;
        private bool _wyswietlajAnalizyUzytkownika;
        private IDictionary<string, DynamicVariable> _zmienneDynamiczne;
        private IList<object> _zaznaczenia;

        private IContainer components = null;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpImageListFromGlobalResource uxRibbonImages;
        private OpRibbonButton uxZapisyKB;
        private OpRibbonButton uxZdarzeniaKB;
        private OpRibbonButton uxROZ;
        private OpListGrid uxList;
        private OpGridListView uxList_GridView;
        private OpGridColumn uxList_Nazwa;
        private OpGridColumn uxList_Wersja;
        private OpButton uxInsert;
        private OpButton uxChange;
        private OpButton uxDelete;
        private OpFilterPanel opFilterPanel1;

        #endregion

        #region konstruktor

        /// <summary>
        /// Builds the controls only: no view context and no presenter.
        /// </summary>
        public ListaAnalizView__()
        {
            InitializeComponent();
            
            _presenter = null;

            this._wyswietlajAnalizyStandardowe = false;
            this._wyswietlajAnalizyUzytkownika = false;
            this._zmienneDynamiczne = null;
            this._zaznaczenia = null;

        }

        /// <summary>
        /// The controls exist before the presenter is created and attached, so the view is complete
        /// when the presenter receives it.
        /// </summary>
        public ListaAnalizView__(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            _presenter = new ListaAnalizPresenter(this);

            AttachPresenter(_presenter);
        }

        #endregion

        #region metody

        /// <summary>
        /// Order matters: options go to the presenter's Init before UstawFiltr applies podlaczenia,
        /// which is passed on but not kept in a field.
        /// </summary>
        public void Init(bool wyswietlajAnalizyStandardowe, bool wyswietlajAnalizyUzytkownika, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, IList<PodlaczenieAnalizy> podlaczenia)
        {
            this._wyswietlajAnalizyStandardowe = wyswietlajAnalizyStandardowe;
            this._wyswietlajAnalizyUzytkownika = wyswietlajAnalizyUzytkownika;
            this._zmienneDynamiczne = zmienneDynamiczne;
            this._zaznaczenia = zaznaczenia;

            _presenter.Init(this._wyswietlajAnalizyStandardowe, this._wyswietlajAnalizyUzytkownika, zmienneDynamiczne, zaznaczenia);
            _presenter.UstawFiltr(podlaczenia);
        }

        #endregion

        #region IView

        /// <summary>
        /// Subscriptions through IView.Load go straight to the form's Load event, so presenter
        /// handlers run when the form loads.
        /// </summary>
        event System.EventHandler IView.Load { add { this.Load += value; } remove { this.Load -= value; } }

        bool IView.Visible { get { return base.Visible; } }

        void IView.Close()
        {
            base.Close();
        }

        #endregion

        void ListaAnalizView__Activated(object sender, EventArgs e)
        {
        }

        #region dispose

        /// <summary>
        /// Base disposal runs in every case; the container is released only when disposing is true
        /// and it is not null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region inicjalizacja

        /// <summary>
        /// Setup runs between BeginInit/SuspendLayout and EndInit/ResumeLayout. The grid loads rows
        /// by data-provider type name in server mode. MinimumSize copies the size set from
        /// resources. Because each SetChildIndex(x, 0) call moves x to the front, the ribbon ends
        /// frontmost, then the list and the filter panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ListaAnalizView__));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxZapisyKB = new OpRibbonButton();
            this.uxZdarzeniaKB = new OpRibbonButton();
            this.uxROZ = new OpRibbonButton();
            this.uxRibbonImages = new OpImageListFromGlobalResource();
            this.uxList = new OpListGrid();
            this.uxList_GridView = new OpGridListView();
            this.uxList_Nazwa = new OpGridColumn();
            this.uxList_Wersja = new OpGridColumn();
            this.uxInsert = new OpButton();
            this.uxChange = new OpButton();
            this.uxDelete = new OpButton();
            this.opFilterPanel1 = new OpFilterPanel();
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbonImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList_GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opFilterPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opFilterPanel1.FilterList.Properties)).BeginInit();
            this.opFilterPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxSelectButton
            // 
            resources.ApplyResources(this.uxSelectButton, "uxSelectButton");
            this.uxSelectButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSelectButton.ImageOptions.Image")));
            this.uxSelectButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxSelectButton.Click += new System.EventHandler(this.UxSelectButtonClick);
            // 
            // uxCloseButton
            // 
            resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
            this.uxCloseButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCloseButton.ImageOptions.Image")));
            this.uxCloseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxCloseButton.Click += new System.EventHandler(this.UxCloseButtonClick);
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxList, resources.GetString("uxList.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxInsert, resources.GetString("uxInsert.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxChange, resources.GetString("uxChange.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDelete, resources.GetString("uxDelete.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxRibbonImages;
            this.uxRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.uxZapisyKB,
            this.uxZdarzeniaKB,
            this.uxROZ});
            this.uxRibbon.LargeImages = this.uxRibbonImages;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.ItemLinks.Add(this.uxZapisyKB);
            this.uxRibbonPageGroup.ItemLinks.Add(this.uxZdarzeniaKB);
            this.uxRibbonPageGroup.ItemLinks.Add(this.uxROZ);
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxZapisyKB
            // 
            resources.ApplyResources(this.uxZapisyKB, "uxZapisyKB");
            this.uxZapisyKB.Enabled = false;
            this.uxZapisyKB.Id = 2;
            this.uxZapisyKB.ImageOptions.ImageIndex = ((int)(resources.GetObject("uxZapisyKB.ImageOptions.ImageIndex")));
            this.uxZapisyKB.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("uxZapisyKB.ImageOptions.LargeImageIndex")));
            this.uxZapisyKB.Name = "uxZapisyKB";
            this.uxZapisyKB.ReadOnly = true;
            // 
            // uxZdarzeniaKB
            // 
            resources.ApplyResources(this.uxZdarzeniaKB, "uxZdarzeniaKB");
            this.uxZdarzeniaKB.Enabled = false;
            this.uxZdarzeniaKB.Id = 3;
            this.uxZdarzeniaKB.ImageOptions.ImageIndex = ((int)(resources.GetObject("uxZdarzeniaKB.ImageOptions.ImageIndex")));
            this.uxZdarzeniaKB.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("uxZdarzeniaKB.ImageOptions.LargeImageIndex")));
            this.uxZdarzeniaKB.Name = "uxZdarzeniaKB";
            this.uxZdarzeniaKB.ReadOnly = true;
            // 
            // uxROZ
            // 
            resources.ApplyResources(this.uxROZ, "uxROZ");
            this.uxROZ.Enabled = false;
            this.uxROZ.Id = 4;
            this.uxROZ.ImageOptions.ImageIndex = ((int)(resources.GetObject("uxROZ.ImageOptions.ImageIndex")));
            this.uxROZ.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("uxROZ.ImageOptions.LargeImageIndex")));
            this.uxROZ.Name = "uxROZ";
            this.uxROZ.ReadOnly = true;
            // 
            // uxRibbonImages
            // 
            resources.ApplyResources(this.uxRibbonImages, "uxRibbonImages");
            // 
            // uxList
            // 
            resources.ApplyResources(this.uxList, "uxList");
            this.uxList.ContainerControl = this;
            this.uxList.DataProviderTypeName = "Analizy.Logic.ListaAnalizDataProvider";
            this.uxList.MainView = this.uxList_GridView;
            this.uxList.MenuManager = this.uxRibbon;
            this.uxList.Name = "uxList";
            this.uxList.UseServerMode = true;
            this.uxList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxList_GridView});
            this.uxList.Enter += new System.EventHandler(this.UxListEnter);
            // 
            // uxList_GridView
            // 
            this.uxList_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxList_Nazwa,
            this.uxList_Wersja});
            this.uxList_GridView.GridControl = this.uxList;
            this.uxList_GridView.Name = "uxList_GridView";
            this.uxList_GridView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxList_GridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.UxList_GridView_SelectionChanged);
            // 
            // uxList_Nazwa
            // 
            resources.ApplyResources(this.uxList_Nazwa, "uxList_Nazwa");
            this.uxList_Nazwa.FieldName = "Anl_Nazwa";
            this.uxList_Nazwa.Name = "uxList_Nazwa";
            // 
            // uxList_Wersja
            // 
            resources.ApplyResources(this.uxList_Wersja, "uxList_Wersja");
            this.uxList_Wersja.FieldName = "Anl_Wersja";
            this.uxList_Wersja.Name = "uxList_Wersja";
            // 
            // uxInsert
            // 
            resources.ApplyResources(this.uxInsert, "uxInsert");
            this.uxInsert.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxInsert.ImageOptions.Image")));
            this.uxInsert.Name = "uxInsert";
            this.uxInsert.Click += new System.EventHandler(this.UxInsertClick);
            // 
            // uxChange
            // 
            resources.ApplyResources(this.uxChange, "uxChange");
            this.uxChange.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxChange.ImageOptions.Image")));
            this.uxChange.Name = "uxChange";
            this.uxChange.Click += new System.EventHandler(this.UxChangeClick);
            // 
            // uxDelete
            // 
            resources.ApplyResources(this.uxDelete, "uxDelete");
            this.uxDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDelete.ImageOptions.Image")));
            this.uxDelete.Name = "uxDelete";
            this.uxDelete.Click += new System.EventHandler(this.UxDeleteClick);
            // 
            // opFilterPanel1
            // 
            resources.ApplyResources(this.opFilterPanel1.ClearButton, "opFilterPanel1.ClearButton");
            this.opFilterPanel1.ClearButton.CausesValidation = false;
            this.opFilterPanel1.ClearButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("opFilterPanel1.ClearButton.ImageOptions.Image")));
            this.opFilterPanel1.ClearButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.opFilterPanel1.ClearButton.Name = "ClearButton";
            this.opFilterPanel1.CollapsingEnabled = false;
            this.opFilterPanel1.FilteredFields.Add("Anl_Nazwa");
            resources.ApplyResources(this.opFilterPanel1.FilterList, "opFilterPanel1.FilterList");
            this.opFilterPanel1.FilterList.EnterProcess = true;
            this.opFilterPanel1.FilterList.Name = "FilterList";
            this.opFilterPanel1.FilterList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("opFilterPanel1.FilterList.Properties.Buttons"))))});
            this.opFilterPanel1.FilterList.Properties.DropDownRows = 10;
            this.opFilterPanel1.FilterList.Properties.MaxLength = 255;
            this.opFilterPanel1.FilterList.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            resources.ApplyResources(this.opFilterPanel1.FilterPrompt, "opFilterPanel1.FilterPrompt");
            this.opFilterPanel1.FilterPrompt.Name = "FilterPrompt";
            resources.ApplyResources(this.opFilterPanel1.FunnelCheckButton, "opFilterPanel1.FunnelCheckBox");
            this.opFilterPanel1.FunnelCheckButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("opFilterPanel1.FunnelCheckButton.ImageOptions.Image")));
            this.opFilterPanel1.FunnelCheckButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.opFilterPanel1.FunnelCheckButton.Name = "FunnelCheckBox";
            this.opFilterPanel1.ListName = "Analizy";
            resources.ApplyResources(this.opFilterPanel1, "opFilterPanel1");
            this.opFilterPanel1.Name = "opFilterPanel1";
            resources.ApplyResources(this.opFilterPanel1.PinCheckButton, "opFilterPanel1.PinCheckButton");
            this.opFilterPanel1.PinCheckButton.Checked = true;
            this.opFilterPanel1.PinCheckButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("opFilterPanel1.PinCheckButton.ImageOptions.Image")));
            this.opFilterPanel1.PinCheckButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.opFilterPanel1.PinCheckButton.Name = "PinCheckButton";
            this.opFilterPanel1.PinCheckButton.UseDarkCheckedImage = false;
            this.opFilterPanel1.TableNames = "Analizy";
            resources.ApplyResources(this.opFilterPanel1.WizardButton, "opFilterPanel1.WizardButton");
            this.opFilterPanel1.WizardButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("opFilterPanel1.WizardButton.ImageOptions.Image")));
            this.opFilterPanel1.WizardButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.opFilterPanel1.WizardButton.Name = "WizardButton";
            // 
            // ListaAnalizView__
            // 
            this.AddButton = this.uxInsert;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxList);
            this.Controls.Add(this.opFilterPanel1);
            this.Controls.Add(this.uxDelete);
            this.Controls.Add(this.uxChange);
            this.Controls.Add(this.uxInsert);
            this.DeleteButton = this.uxDelete;
            this.EditButton = this.uxChange;
            this.ListControl = this.uxList;
            this.MinimumSize = this.Size;
            this.Name = "ListaAnalizView__";
            this.Activated += new System.EventHandler(this.ListaAnalizView__Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ListaAnalizViewFormClosed);
            this.Load += new System.EventHandler(this.ListaAnalizViewLoad);
            this.Controls.SetChildIndex(this.uxInsert, 0);
            this.Controls.SetChildIndex(this.uxChange, 0);
            this.Controls.SetChildIndex(this.uxDelete, 0);
            this.Controls.SetChildIndex(this.uxSelectButton, 0);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            this.Controls.SetChildIndex(this.opFilterPanel1, 0);
            this.Controls.SetChildIndex(this.uxList, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbonImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList_GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opFilterPanel1.FilterList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opFilterPanel1)).EndInit();
            this.opFilterPanel1.ResumeLayout(false);
            this.opFilterPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Hooked to Load in InitializeComponent; its body is empty, so any load work comes from
        /// IView.Load subscribers.
        /// </summary>
        void ListaAnalizViewLoad(object sender, EventArgs e)
        {
        }

        void ListaAnalizViewFormClosed(object sender, FormClosedEventArgs e)
        {
        }

        void UxListEnter(object sender, EventArgs e)
        {
        }

        void UxList_GridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        void UxInsertClick(object sender, EventArgs e)
        {
        }

        void UxChangeClick(object sender, EventArgs e)
        {
        }

        void UxDeleteClick(object sender, EventArgs e)
        {
        }

        void UxSelectButtonClick(object sender, EventArgs e)
        {
        }

        void UxCloseButtonClick(object sender, EventArgs e)
        {
        }


    }
}
