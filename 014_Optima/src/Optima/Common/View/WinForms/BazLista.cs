/*
 * Shows the list of company databases in a grid and lets the user add, register, restore or edit
 * them through modal dialogs. The grid gets its rows from the data provider named in
 * InitializeComponent and sorts them by name. The constructor that takes a ViewContext builds a
 * BazListaPresenter and attaches it. OnLoad reads the presenter's CIV and BRMode flags and the
 * lockChanges and globalSettings fields to hide or disable actions. Add and register check a
 * permission, open a connection sheet and, once it finishes, run its action, refresh the list and
 * select the new row. LockChanges and Settings must be set before the form loads, because OnLoad
 * reads them only once.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraEditors;

using CALREBEXBase;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.View.Common;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Settings.Global;

using ListEventArgs = Optima.Common.View.Presenters.ListEventArgs;
using IFirm = CDNBase.IFirm;
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms
{
    [View(ViewId.FirmaView)]
    [Procedure(ProcedureId.Firma)]

    public class BazListaView : OpListForm, IBazListaView, IInactiveItemsView
    {

        #region Pola prywatne

        /// <summary>
        /// Stays null when the parameterless constructor is used, yet OnLoad and the click handlers
        /// dereference it without a check, so working instances need the ViewContext constructor.
        /// </summary>
        private readonly BazListaPresenter firmPresenter;
            
        private string selectedCompanyName;
        /// <summary>
        /// Only OnLoad reads this, so setting LockChanges after the form has loaded has no effect.
        /// </summary>
        private bool lockChanges;
        /// <summary>
        /// Copied into each connection or restore sheet before it is shown.
        /// </summary>
        private int operatorId;
        private bool showInactiveItems;
        private bool checkProhibitions;
        /// <summary>
        /// Stays null until OnLoad creates it.
        /// </summary>
        private WizardHelper wizardHelper;
        /// <summary>
        /// Applied to the grid in OnLoad only when it is non-null, so leaving Settings unset keeps
        /// the grid's defaults.
        /// </summary>
        private GlobalSettings globalSettings;
        private bool changeFirmDialog;


        #endregion

        #region Konstruktor

        /// <summary>
        /// Attaches no presenter and gives no context, so this instance cannot run OnLoad or the
        /// actions.
        /// </summary>
        public BazListaView()
        {
            firmPresenter = null;
            selectedCompanyName = String.Empty;
            operatorId = 0;
            showInactiveItems = true;
            checkProhibitions = false;
            wizardHelper = null;
            globalSettings = null;
            lockChanges = false;
            changeFirmDialog = false;
            // Reset here and then replaced by a new Container inside InitializeComponent.
            components = null;
            InitializeComponent();
        }

        public BazListaView(ViewContext context) 
            : base(context)
        {
            firmPresenter = null;
            selectedCompanyName = String.Empty;
            operatorId = 0;
            showInactiveItems = true;
            checkProhibitions = false;
            wizardHelper = null;
            globalSettings = null;
            lockChanges = false;
            changeFirmDialog = false;
            components = null;
            InitializeComponent();

            // Utworzenie i dodanie presentera
            firmPresenter = new BazListaPresenter(this);
            // The presenter is created with this view only after InitializeComponent, so the grid
            // and buttons already exist when it is attached.
            AttachPresenter(firmPresenter);
        }

        #endregion

        #region Przeslonięte metody z formatki bazowej
    
        protected override void OnLoad(EventArgs e)
        {
            // Built from the presenter's context, this form and the root view before the base load
            // logic runs.
            wizardHelper = new WizardHelper(this.firmPresenter.Context, this, this.ViewManager.RootView);
           
            base.OnLoad(e);
           
            // Jeżeli jesteśmy w trybie prezentacji to nie możemy wykonywać wszystkich operacji modyfikujących dane
            if (firmPresenter.CIV)
            {
                // In presentation mode only editing is blocked here; adding is refused later in
                // OnAddNewItem with a message.
                this.uxChange.Visible = false;
                this.EditingDisabled = true;
            }

            // Locked buttons stay visible but unusable, unlike BR mode below. The three checks are
            // independent, so their effects add up when several flags are set.
            if (lockChanges)
            {
                uxRegister.Lock(true);
                uxRestore.Lock(true);
                this.AddingDisabled = true;
                this.EditingDisabled = true;
            }
            // AddButton and EditButton are uxInsert and uxChange, as assigned in
            // InitializeComponent, so this hides all four action buttons.
            if (firmPresenter.BRMode)
            {
                this.AddingDisabled = true;
                this.EditingDisabled = true;
                this.uxRegister.Visible = false;
                this.uxRestore.Visible = false;
                this.AddButton.Visible = false;
                this.EditButton.Visible = false;
            }

            // Ustawienia globalne
            if (globalSettings != null)
            {
                this.uxList.ApplyGlobalSettings(globalSettings);
            }
        }

        private bool OnLoad()
        {

            return true;
        }

        /// <summary>
        /// The cause argument is ignored. Every call goes through the same permission check and
        /// connection-sheet flow.
        /// </summary>
        protected override void OnAddNewItem(ListEventArgs.AddCause cause)
        {
            // Bez wstawiania firm
            if (firmPresenter.CIV)
            {
                ViewManager.ShowMessage(OptimaMessageId.PresentationModeSelected);
                return;
            }

            AuthorizationManager am = new AuthorizationManager(firmPresenter.Context);
            // The permission is checked before any dialog is created, so a denied user never sees
            // the sheet.
            am.CheckPermission(ProcedureId.AddFirm, true);

            // The using block disposes the sheet whether or not the user finished it.
            using (IConnectSheet connect = (IConnectSheet)ViewManager.CreateView(ViewId.WyborFirmyView))
            {
                connect.OptimaAccess = firmPresenter.Context.OptimaAccess;
                connect.OperatorId = this.OperatorId;
                connect.Simple = true;
                // CreateBase set to true is what separates this flow from registering an existing
                // database, where it is false.
                connect.CreateBase = true;
                
                this.ViewManager.ShowModalDialog(this, (OpForm)connect);
                // If the dialog was cancelled, Finished is false, nothing runs and the list keeps
                // its current row.
                if (connect.Finished )
                {
                    // Wykonanie akcji
                    connect.DoAction();
                    // Odświeżenie
                    this.ListControl.RefreshData(false);
                    // Moves the cursor to the row whose key is the ID the sheet reports for the
                    // new database.
                    this.ListControl.SetCurrentItemByKey(connect.NewDatabaseID);
                    this.ListControl.Select();
                }
            }
        }

        /// <summary>
        /// The selected item is cast directly to DataRow, so any other item type throws
        /// InvalidCastException. The presenter fills the edit form before it is shown modally over
        /// this list.
        /// </summary>
        protected override void OnEditItem(ListEventArgs.EditCause cause, object item)
        {

             BazEdycjaView lv = new BazEdycjaView(this.Context);
             this.firmPresenter.InitEdit(lv, (DataRow)item);
             lv.ShowModal(this );
        }

        private void uxChange_Click(object sender, EventArgs e)
        {
        }

        private void uxInsert_Click(object sender, EventArgs e)
        {
        }

        private void BazaView_Load(object sender, EventArgs e)
        {
        }

        private void BazaView_Activated(object sender, EventArgs e)
        {
        }

        private void BazaView_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        private void uxList_Enter(object sender, EventArgs e)
        {
            
        }

        private void uxList_GridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Rejestracja firmy
        /// </summary>
        private void uxRegister_Click(object sender, EventArgs e)
        {
            // Apart from this message id, the ProcedureId checked and CreateBase set to false,
            // this flow matches OnAddNewItem.
            if (firmPresenter.CIV)
            {
                ViewManager.ShowMessage(OptimaMessageId.PresentationModeOperationNotAllowed);
                return;
            }

            AuthorizationManager am = new AuthorizationManager(firmPresenter.Context);
            am.CheckPermission(ProcedureId.OtworzFirme, true);
            using (IConnectSheet connect = (IConnectSheet)
                ViewManager.CreateView(ViewId.WyborFirmyView))
            {
                connect.OptimaAccess = firmPresenter.Context.OptimaAccess;
                connect.OperatorId = this.OperatorId;
                connect.Simple = true;
                connect.CreateBase = false;
                
                this.ViewManager.ShowModalDialog(this, (OpForm)connect);
                if (connect.Finished)
                {
                    connect.DoAction();
                    this.ListControl.RefreshData(false);
                    this.ListControl.SetCurrentItemByKey(connect.NewDatabaseID);
                    this.ListControl.Select();
                }

            }
        }

        /// <summary>
        /// Przywocnie firmy
        /// </summary>
        private void uxRestore_Click(object sender, EventArgs e)
        {
            // Presentation mode refuses the restore before any permission check or dialog.
            if (firmPresenter.CIV)
            {
                ViewManager.ShowMessage(OptimaMessageId.PresentationModeOperationNotAllowed);
                return;
            }

            if (!OnLoad())
            {
                IFirm firm = wizardHelper.RestoreFirm(OperatorId, String.Empty);
                if (firm != null)
                {
                    this.ListControl.RefreshData(false);
                    this.ListControl.SetCurrentItemByKey(firm.ID);
                    this.ListControl.Select();
                }
                return;
            }

            // From here on the flow uses the ZamienFirme permission and a restore sheet. That
            // sheet reports the target row through DatabaseID rather than NewDatabaseID.
            AuthorizationManager am = new AuthorizationManager(firmPresenter.Context);
            am.CheckPermission(ProcedureId.ZamienFirme, true);

            using (IRestoreFirmSheet connect = (IRestoreFirmSheet)
                ViewManager.CreateView(ViewId.ZamienFirmaView))
            {
                connect.OptimaAccess = firmPresenter.Context.OptimaAccess;
                connect.OperatorId = this.OperatorId;
                this.ViewManager.ShowModalDialog(this, (OpForm)connect);
				if (connect.Finished)
				{
					connect.DoAction();
					this.ListControl.RefreshData(false);
					this.ListControl.SetCurrentItemByKey(connect.DatabaseID);
					this.ListControl.Select();
				}
            }
        }

        #endregion
        #region Właściwości

        public bool ChangeFirmDialog
        {
            get
            {
                return this.changeFirmDialog;
            }
            set
            {
                this.changeFirmDialog = value;
            }
        }

        public string SelectedCompanyName
        {
            get
            {
                return selectedCompanyName;
            }
            set
            {
                this.selectedCompanyName = value;
            }
        }

        public int OperatorId
        {
            get
            {
                return operatorId;
            }
            set
            {
                this.operatorId = value;
            }
        }

        /// <summary>
        /// Write-only; it takes effect only if set before OnLoad runs.
        /// </summary>
        public bool LockChanges
        {
            set
            {
                this.lockChanges = value;
            }
        }

        public bool CheckProhibitions
        {
            get
            {
                return this.checkProhibitions;
            }
            set
            {
                this.checkProhibitions = value;
            }
        }

        /// <summary>
        /// Write-only; OnLoad passes it to the grid once, when the form loads.
        /// </summary>
        public GlobalSettings Settings
        {
            set
            {
                this.globalSettings = value;
            }
        }


        #endregion
     
        #region Operacje - nowa,edycja,dupluj.  usuwanie,wydruki

        public bool ShowInactiveItems
        {
            get
            {
                return showInactiveItems;
            }
            set
            {
                this.showInactiveItems = value;
            }
        }

        /// <summary>
        /// Returns false unconditionally, which turns off BI analyses for this list.
        /// </summary>
        protected override bool SupportsBIAnalyses
        {
            get { return false; }
        }

        #endregion

        #region Kod projektanta

        private System.ComponentModel.IContainer components = null;
        private Optima.Common.View.WinForms.Controls.OpButton uxRegister;
        private Optima.Common.View.WinForms.Controls.OpButton uxRestore;
        private Optima.Common.View.WinForms.Controls.OpButton uxInsert;
        private Optima.Common.View.WinForms.Controls.OpButton uxChange;
        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Controls.OpListGrid uxList;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxList_GridView;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_Nazwa;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_Opis;

        /// <summary>
        /// Disposes the designer container only when called from Dispose, not from the finalizer,
        /// then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds the grid to the data provider by type name, with Baz_Nazwa and Baz_Opis columns
        /// sorted ascending by name. Row adding, cloning and deleting are turned off in the grid
        /// itself. Sets AddButton, EditButton and ListControl, which OnLoad and the action handlers
        /// rely on. MinimumSize is copied from the size loaded from resources, so the window cannot
        /// shrink below its designed layout. Each BeginInit call is paired with an EndInit call
        /// before layout resumes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(BazListaView));
            this.uxRegister = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxRestore = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxInsert = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxChange = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxList = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxList_GridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxList_Nazwa = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList_Opis = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList_GridView)).BeginInit();
            this.SuspendLayout();

            this.uxSelectButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSelectButton.ImageOptions.Image")));
            this.uxSelectButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            resources.ApplyResources(this.uxSelectButton, "uxSelectButton");

            this.uxCloseButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCloseButton.ImageOptions.Image")));
            this.uxCloseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            resources.ApplyResources(this.uxCloseButton, "uxCloseButton");

            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");

            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxRegister, resources.GetString("uxRegister.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxRestore, resources.GetString("uxRestore.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxInsert, resources.GetString("uxInsert.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxChange, resources.GetString("uxChange.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxList, resources.GetString("uxList.StatusMessage"));

            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");

            resources.ApplyResources(this.uxRegister, "uxRegister");
            this.uxRegister.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxRegister.ImageOptions.Image")));
            this.uxRegister.Name = "uxRegister";
            this.uxRegister.Click += new System.EventHandler(this.uxRegister_Click);

            resources.ApplyResources(this.uxRestore, "uxRestore");
            this.uxRestore.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxRestore.ImageOptions.Image")));
            this.uxRestore.Name = "uxRestore";
            this.uxRestore.Click += new System.EventHandler(this.uxRestore_Click);

            resources.ApplyResources(this.uxInsert, "uxInsert");
            this.uxInsert.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxInsert.ImageOptions.Image")));
            this.uxInsert.Name = "uxInsert";
            this.uxInsert.Click += new System.EventHandler(this.uxInsert_Click);

            resources.ApplyResources(this.uxChange, "uxChange");
            this.uxChange.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxChange.ImageOptions.Image")));
            this.uxChange.Name = "uxChange";
            this.uxChange.Click += new System.EventHandler(this.uxChange_Click);

            this.uxRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";

            resources.ApplyResources(this.uxList, "uxList");
            this.uxList.ContainerControl = this;
            this.uxList.DataProviderTypeName = "Main.BazListaDataProvider";
            this.uxList.MainView = this.uxList_GridView;
            this.uxList.Name = "uxList";
            this.uxList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxList_GridView});
            this.uxList.Enter += new System.EventHandler(this.uxList_Enter);

            this.uxList_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxList_Nazwa,
            this.uxList_Opis});
            this.uxList_GridView.GridControl = this.uxList;
            this.uxList_GridView.Name = "uxList_GridView";
            this.uxList_GridView.OptionsBehavior.AllowAddSerial = false;
            this.uxList_GridView.OptionsBehavior.AllowCloneRows = false;
            this.uxList_GridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxList_GridView.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxList_GridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.uxList_Nazwa, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.uxList_GridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.uxList_GridView_SelectionChanged);

            resources.ApplyResources(this.uxList_Nazwa, "uxList_Nazwa");
            this.uxList_Nazwa.FieldName = "Baz_Nazwa";
            this.uxList_Nazwa.Name = "uxList_Nazwa";
            this.uxList_Nazwa.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("uxList_Nazwa.Summary"))))});

            resources.ApplyResources(this.uxList_Opis, "uxList_Opis");
            this.uxList_Opis.FieldName = "Baz_Opis";
            this.uxList_Opis.Name = "uxList_Opis";

            this.AddButton = this.uxInsert;
            resources.ApplyResources(this, "$this");
            this.ClipboardExportTitle = "Lista firm";
            this.Controls.Add(this.uxInsert);
            this.Controls.Add(this.uxRestore);
            this.Controls.Add(this.uxRegister);
            this.Controls.Add(this.uxList);
            this.Controls.Add(this.uxChange);
            this.EditButton = this.uxChange;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("BazListaView.IconOptions.Icon")));
            this.ListControl = this.uxList;
            this.MinimumSize = this.Size;
            this.Name = "BazListaView";
            this.SupportAnalyses = false;
            this.SupportPrinting = PrintingModes.None;
            this.XlsExportName = "Lista firm";
            this.Activated += new System.EventHandler(this.BazaView_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BazaView_FormClosed);
            this.Load += new System.EventHandler(this.BazaView_Load);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            this.Controls.SetChildIndex(this.uxSelectButton, 0);
            this.Controls.SetChildIndex(this.uxChange, 0);
            this.Controls.SetChildIndex(this.uxList, 0);
            this.Controls.SetChildIndex(this.uxRegister, 0);
            this.Controls.SetChildIndex(this.uxRestore, 0);
            this.Controls.SetChildIndex(this.uxInsert, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList_GridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
