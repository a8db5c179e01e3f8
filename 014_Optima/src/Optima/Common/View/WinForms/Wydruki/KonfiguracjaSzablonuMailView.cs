/*
 * Shows e-mail or SMS templates as a tree of procedures and their templates. The user can add,
 * copy, edit, delete, link and unlink templates, or pick one when the form is in lookup mode. The
 * constructor builds a presenter for the template type and a MailTemplateTreeController that fills
 * uxTree. OnLoad wires the tree events and context menu items, and the Shown handler loads the
 * tree, focuses the procedure from the print context and sets up the toolbar. Every change goes
 * through the presenter or a modal child view and is followed by controller.Reload. SetupToolbar
 * runs again on each focus change, and a text search stored in fields walks the tree one node at a
 * time.
 */
using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using ListControlEditItemArgs = Priteno.Common.View.WinForms.Controls.ListControlEditItemArgs;
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using IEdycjaSzablonuMailView = Optima.Common.View.Wydruki.EMail.IEdycjaSzablonuMailView;
namespace Optima.Common.View.WinForms.Wydruki
{
    using Optima.Common.View.WinForms.SMS;
    using Optima.Common.View.Wydruki;
    using Optima.Common.View.Wydruki.Email;
    using Optima.Common.View.Wydruki.EMail.Presenters;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using System;
    using System.Windows.Forms;
    using Optima.Common.View.WinForms.Wydruki.EMail;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraTreeList.Nodes.Operations;
    using Optima.Common.View.WinForms.Controls;
    using Optima.Common.View.WinForms.Controls.Infrastructure;
    using Optima.Common.View.WinForms.Controls.Ribbon;
    using Optima.Common.View.WinForms.Components;
    using Optima.Common.Logic.Wydruki.EMail;
    using Optima.Common.Logic.Services;
    using DevExpress.Utils.Menu;
    using MailTemplateTree;

    /// <summary>
    /// Formularz konfiguracji szablonów e-mail i SMS
    /// </summary>
    [Procedure(ProcedureId.KonfiguracjaSzablonuMailView)]
    [View(ViewId.KonfiguracjaSzablonuMailView)]
    public class KonfiguracjaSzablonuMailView : OpRibbonForm, IKonfiguracjaSzablonuMailView
    {
        #region Fields
        /// <summary>
        /// Created in the full constructor for the chosen TemplateType; it supplies supervisor
        /// mode, the template type and the delete, link and unlink operations.
        /// </summary>
        private readonly KonfiguracjaSzablonowMailPresenter presenter;

        /// <summary>
        /// This is the caller's print context object, shared rather than copied: the constructor
        /// can overwrite its ProcedureID, and it is passed on to every child view opened from here.
        /// </summary>
        private readonly PrintoutsContextEventArgs printOutContextEventArgs;

        /// <summary>
        /// Backing field for LookupMode; when true, Enter, a double click or uxSelect accept the
        /// focused template instead of editing it.
        /// </summary>
        private bool lookupMode;

        private readonly ViewContext context;

        /// <summary>
        /// Owns the tree content: loading, reloading, and reading the type, template id, procedure
        /// id and predefined flag of the focused node.
        /// </summary>
        private readonly MailTemplateTreeController controller;
        /// <summary>
        /// Computed once at the end of the full constructor. When true, SetupToolbar locks the
        /// modifying buttons, SetupTreeListOperations adds no link/unlink menu items and
        /// Ctrl+Insert copies nothing.
        /// </summary>
        private readonly bool readOnly;
        /// <summary>
        /// Together with the next four fields, these are the search criteria kept between searches.
        /// They pre-fill the search dialog and drive both spelnionyWarunekJaki and F3.
        /// </summary>
        private bool accurateCompatibility;
        private bool procedures;
        private bool templates;
        private bool caseSensitive;
        private string search;
        /// <summary>
        /// Set when the form is opened for one given procedure; OnLoad then makes uxOgraniczenie
        /// read-only.
        /// </summary>
        private bool procedureFixed;

        private System.ComponentModel.IContainer components = null;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpTreeList uxTree;
        private OpTreeListColumn uxNazwa_Kol;
        private OpButton uxCancel;
        private OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private OpButton uxDodaj;
        private OpButton uxUsun;
        private OpButton uxEdytuj;
        private OpButton uxPodlacz;
        private OpButton uxOdlacz;
        private OpButton uxListaWydrukow;
        private OpButton uxZnajdz;
        private OpCheckBox uxPokazujTylkoWypelnione;
        private OpCheckBox uxOgraniczenie;
        private OpButton uxSelect;
        #endregion
        #region Ctor & Dtor
        /// <summary>
        /// Initializes a new instance of the <see cref="KonfiguracjaSzablonuMailView"/> class.
        /// </summary>
        public KonfiguracjaSzablonuMailView()
        {
            // The parameterless constructor only sets the defaults and builds the controls;
            // presenter, controller and the print context stay null, so the handlers that use them
            // need the full constructor.
            this.presenter = null;
            this.readOnly = false;
            this.accurateCompatibility = false;
            this.procedures = false;
            this.templates = true;
            this.caseSensitive = false;
            this.search = string.Empty;
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KonfiguracjaSzablonuMailView"/> class.
        /// </summary>
        /// <param name="context">Kontekst</param>
        /// <param name="args">Argumenty kontekstowe wydruku</param>
        /// <param name="template">Typ szablonu do konfiguracji</param>
        public KonfiguracjaSzablonuMailView(ViewContext context, PrintoutsContextEventArgs args, TemplateType template)
            : this(context, args, ProcedureId.None, template)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KonfiguracjaSzablonuMailView"/> class.
        /// </summary>
        /// <param name="context">Kontekst</param>
        /// <param name="args">Argumenty kontekstowe wydruku</param>
        /// <param name="procedureId">Kod procedury, dla której edytujemy szablon</param>
        /// <param name="template">Typ szablonu do konfiguracji</param>
        public KonfiguracjaSzablonuMailView(ViewContext context, PrintoutsContextEventArgs args, ProcedureId procedureId, TemplateType template)
            : base(context)
        {
            // The same defaults as the parameterless constructor; templates starts true, so by
            // default the search looks at template nodes only.
            this.presenter = null;
            this.readOnly = false;
            this.accurateCompatibility = false;
            this.procedures = false;
            this.templates = true;
            this.caseSensitive = false;
            this.search = string.Empty;
            this.SelectedTemplateId = 0;

            // The controls must exist before this point, because the controller below is handed
            // uxTree and uxNazwa_Kol.
            this.InitializeComponent();

            this.context = context;
            this.printOutContextEventArgs = args;

            // A procedure id above None pins the form to that procedure and overwrites the shared
            // context's ProcedureID. The Shown handler later focuses the tree on exactly that
            // ProcedureID.
            if (procedureId > ProcedureId.None)
            {
                this.procedureFixed = true;
                this.printOutContextEventArgs.ProcedureID = procedureId;
            }

            // The presenter has to exist before the controller, which takes it as a dependency,
            // and before readOnly, which asks it for the supervisor mode and the template type.
            this.presenter = new KonfiguracjaSzablonowMailPresenter(this, template);

            this.controller = new MailTemplateTreeController(this.uxTree, this.presenter, args, this.uxNazwa_Kol);

            this.PrintableControl = this.uxTree;
            this.ExportableComponent = this.uxTree;

            // Read-only only when all three hold: no supervisor mode, the license's CrmLubCrmPlus
            // flag is false, and the template type is not Mobile. The SMS (Mobile) configuration
            // is therefore never read-only here.
            this.readOnly = !this.presenter.SupervisorMode() && !new Licencja(this.presenter.Context).CrmLubCrmPlus && this.presenter.Template != TemplateType.Mobile;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Interface
        /// <summary>
        /// Setting the property also shows or hides uxSelect. Whether uxSelect is enabled is
        /// decided separately in SetupToolbar.
        /// </summary>
        public bool LookupMode
        {
            get
            {
                return this.lookupMode;
            }
            set
            {
                this.lookupMode = value;
                this.uxSelect.Visible = this.lookupMode;
            }
        }

        /// <summary>
        /// Odśwież zawartość drzewa
        /// </summary>
        public void OdswiezDrzewo()
        {
            // Lets the presenter, through IKonfiguracjaSzablonuMailView, ask for a full reload of
            // the tree.
            this.controller.Reload();
        }
        #endregion

        #region Events
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A form pinned to one procedure keeps the restriction checkbox fixed, so the user
            // cannot change which items are loaded.
            if (this.procedureFixed)
                this.uxOgraniczenie.ReadOnly = true;

            this.uxSelect.Click += this.uxSelect_Click;
            // The tree columns and data binding are prepared here, but the data itself is loaded
            // later in the Shown handler.
            this.controller.InitializeTreeList();
            this.uxTree.BeforePopupMenu += this.uxTree_BeforePopupMenu;

            this.uxTree.MouseDoubleClick += this.uxTree_MouseDoubleClick;
            this.uxTree.KeyDown += this.uxTree_KeyDown;

            // Both setup calls run after InitializeTreeList. SetupRedirections relies on the
            // presenter's template type to choose the SMS or e-mail texts.
            this.SetupTreeListOperations();
            this.SetupRedirections();
        }

        public override ProcedureId ProcedureId
        {
            get
            {
                // For Mobile templates the form reports the SMS configuration procedure id instead
                // of its attribute value. While presenter is still null the base value is
                // returned.
                return this.presenter != null && this.presenter.Template == TemplateType.Mobile ? ProcedureId.KonfiguracjaSzablonuSMSView : base.ProcedureId;
            }
        }
        #region Initializers

        private void SetupRedirections()
        {
            // The e-mail texts are the defaults; the block below swaps all three texts for their
            // SMS versions when the template type is Mobile.
            var mailText = Properties.Wydruki_Resources.KonfiguracjaSzablonuMailView_Panel_konfiguracji_szablonow_e_mail;
            var mailHints = Properties.Wydruki_Resources.KonfiguracjaSzablonuMailView_Konfiguracja_szablonow_e_mail;

            var mailName = Properties.Wydruki_Resources.KonfiguracjaSzablonuMailView_Szablony_e_mail;

            if (presenter.Template == TemplateType.Mobile)
            {
                mailText = Properties.Wydruki_Resources.KonfiguracjaSzablonuMailView_Panel_konfiguracji_szablonow_SMS;
                mailHints = Properties.Wydruki_Resources.KonfiguracjaSzablonuMailView_Konfiguracja_szablonow_SMS;
                mailName = Properties.Wydruki_Resources.KonfiguracjaSzablonuMailView_Szablony_SMS;
            }

            this.Text = mailText;
            this.uxStatusMessageProvider.SetStatusMessage(this, mailText);
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTree, mailHints);
            this.uxNazwa_Kol.Caption = mailName;
        }

        /// <summary>
        /// Each key is checked in its own if, so one key press is handled by at most the matching
        /// branch. In lookup mode, Enter accepts and returns without marking the key as handled.
        /// </summary>
        private void uxTree_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (LookupMode)
                {
                    this.AcceptCurrentNode();
                    return;
                }

                // uxEdytuj_Click only opens the editor when the focused node is a template, so
                // Enter on a procedure node does nothing here.
                this.uxEdytuj_Click(null, null);
                e.Handled = true;
            }
            // Ctrl+Insert copies the focused template. The key is marked as handled even when
            // readOnly blocks the copy.
            if (e.KeyCode == Keys.Insert && (Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (!this.readOnly)
                    this.uxKopiuj_Click(null, null);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.F5)
            {
                this.controller.Reload();
                e.Handled = true;
            }
            // F3 repeats the last search, starting after the focused node, but only once some
            // search text has been stored.
            if (e.KeyCode == Keys.F3 && this.search != "")
            {
                this.Szukaj(this.uxTree.FocusedNode, this.uxTree.FocusedNode);
                e.Handled = true;
            }
        }

        private void uxTree_BeforePopupMenu(object sender, MenuEventArgs e)
        {
            // Only the shortcut shown for the Edit item in the popup menu is changed, to
            // Ctrl+Enter.
            e.EditItem.Shortcut = (Shortcut)(Keys.Control | Keys.Return);
        }

        private void uxTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var pos = Control.MousePosition;
            // Hit testing uses the click coordinates relative to the tree, so double clicks on
            // headers, indicators or empty space are ignored.
            var hi = this.uxTree.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
            if (e.Clicks == 2 && hi.HitInfoType == HitInfoType.Cell)
            {
                // The clicked node is focused first, because GetFocusedItemType and the edit or
                // accept paths all read the focused node.
                this.uxTree.SetFocusedNode(hi.Node);
                MailTemplateItemType ti = this.controller.GetFocusedItemType();
                if (ti == MailTemplateItemType.Template)
                {

                    if (LookupMode)
                    {
                        this.AcceptCurrentNode();
                        return;
                    }

                    this.uxEdytuj_Click(null, null);
                }
            }
        }
        #endregion

        #region Toolbar
        private void SetupTreeListOperations()
        {
            // A read-only form gets no Link/Unlink context menu items at all. The menu items just
            // forward to the same handlers as the uxPodlacz and uxOdlacz buttons.
            if (this.readOnly)
                return;
            var menuItem1 = new DXMenuItem(Properties.Wydruki_Resources.KonfiguracjaSzablonuMailView_Podlacz_szablon);
            menuItem1.Click += this.UxPodlacz_Click;
            this.uxTree.AddCustomMenuItem(menuItem1, this.uxPodlacz);
            var menuItem2 = new DXMenuItem(Properties.Wydruki_Resources.KonfiguracjaSzablonuMailView_Odlacz_szablon);
            menuItem2.Click += this.UxOdlacz_Click;
            this.uxTree.AddCustomMenuItem(menuItem2, this.uxOdlacz);
        }

        private void UxPodlacz_Click(object sender, EventArgs e)
        {
            this.uxPodlacz_Click(null, null);
        }

        private void UxOdlacz_Click(object sender, EventArgs e)
        {
            this.uxOdlacz_Click(null, null);
        }

        /// <summary>
        /// Loads the tree and focuses the current procedure
        /// </summary>
        private void KonfiguracjaSzablonuMailView_Shown(object sender, EventArgs e)
        {
            // The steps run in this order: load the tree, focus the template for the context's
            // procedure (template id 0), then compute the toolbar for that node.
            this.controller.Reload();
            this.controller.SetFocusedTemplate((int)this.printOutContextEventArgs.ProcedureID, 0);
            this.SetupToolbar();
            // FocusedNodeChanged is only subscribed after the initial load and focus, so the
            // toolbar is computed once by the explicit SetupToolbar call rather than on every
            // focus change during loading.
            this.uxTree.FocusedNodeChanged += this.uxTree_focusedNodeChanged;
            this.uxTree.Focus();
        }

        private void SetupToolbar()
        {
            // uxSelect starts disabled on every call; only the Template branch can enable it, and
            // only in lookup mode.
            this.uxSelect.Enabled = false;
            var nodeType = this.controller.GetFocusedItemType();
            // No focused node, or the Root node of an SMS tree, locks every modifying action. The
            // && binds tighter than ||, so the Mobile check applies only to Root.
            if (nodeType == MailTemplateItemType.None || this.presenter.Template == TemplateType.Mobile && (nodeType == MailTemplateItemType.Root))
            {
                this.uxDodaj.Lock(true);
                this.uxEdytuj.Enabled = false;
                this.uxPodlacz.Lock(true);
                this.uxOdlacz.Lock(true);
                this.uxUsun.Lock(true);
                this.uxTree.AddingEnabled = false;
                this.uxTree.EditingEnabled = false;
                this.uxTree.DeletingEnabled = false;
            }
            else if (nodeType == MailTemplateItemType.Procedure || nodeType == MailTemplateItemType.Root)
            {
                this.uxDodaj.Lock(this.readOnly);
                this.uxEdytuj.Enabled = false;
                this.uxPodlacz.Lock(this.readOnly);
                this.uxOdlacz.Lock(true);
                this.uxUsun.Lock(true);
                this.uxTree.AddingEnabled = !this.readOnly;
                this.uxTree.EditingEnabled = false;
                this.uxTree.DeletingEnabled = false;
            }
            else if (nodeType == MailTemplateItemType.Template)
            {
                // For a template node, edit is always enabled (in read-only cases it opens as a
                // preview). A predefined template can only be deleted or unlinked in supervisor
                // mode, and adding is locked for non-supervisors.
                var showItemReadOnly = this.controller.IsFocusedPredefined();
                this.uxEdytuj.Enabled = true;
                if (!this.presenter.SupervisorMode()) this.uxDodaj.Lock(true);
                this.uxUsun.Lock(this.readOnly || showItemReadOnly && !this.presenter.SupervisorMode());
                this.uxPodlacz.Lock(true);
                this.uxOdlacz.Lock(this.readOnly || showItemReadOnly && !this.presenter.SupervisorMode());
                this.uxSelect.Enabled = this.LookupMode;
                this.uxTree.AddingEnabled = false;
                this.uxTree.EditingEnabled = !this.readOnly;
                this.uxTree.DeletingEnabled = !this.readOnly;
            }
            else
            {
                // Any other node type allows add, link and delete unless the form is read-only.
                // The tree's own adding is switched on whatever readOnly is.
                this.uxDodaj.Lock(this.readOnly);
                this.uxEdytuj.Enabled = false;
                this.uxPodlacz.Lock(this.readOnly);
                this.uxOdlacz.Lock(true);
                this.uxUsun.Lock(this.readOnly);
                this.uxTree.AddingEnabled = true;
                this.uxTree.EditingEnabled = false;
                this.uxTree.DeletingEnabled = false;
            }
        }
        private void uxCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void uxOgraniczenie_CheckedChanged(object sender, EventArgs e)
        {
            // Reloads the tree items with the restriction flag, which is read-only when the
            // procedure is fixed.
            this.controller.LoadItems(this.uxOgraniczenie.Checked);
        }

        private void uxPokazujTylkoWypelnione_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox means "show only filled", so its inverse is passed as
            // IncludeUnlinkedProcedures.
            this.controller.IncludeUnlinkedProcedures = !this.uxPokazujTylkoWypelnione.Checked;
        }
        #endregion

        /// <summary>
        /// Shows the current node on change
        /// </summary>
        protected void uxTree_focusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            this.SetupToolbar();
        }

        /// <summary>
        /// Adds new template
        /// </summary>
        private void uxDodaj_Click(object sender, EventArgs e)
        {
            this.AddNewItemAction();
        }

        private void AddNewItemAction()
        {
            var nodeType = this.controller.GetFocusedItemType();
            // Adding on the Root node of an SMS tree is blocked here as well, matching the locked
            // button in SetupToolbar, since this path is also reached from the tree's AddNewItem
            // event.
            if (this.presenter.Template == TemplateType.Mobile && nodeType == MailTemplateItemType.Root)
                return;

            if (this.controller.GetFocusedItemType() == MailTemplateItemType.Procedure || this.controller.GetFocusedItemType() == MailTemplateItemType.Root)
            {
                this.OpenFormToAddOrEdit(EditMode.Insert, true, false);
            }
        }

        /// <summary>
        /// Copies the template
        /// </summary>
        private void uxKopiuj_Click(object sender, EventArgs e)
        {
            // A copy opens the editor in Insert mode with the clone flag set, starting from the
            // focused template's key.
            if (this.controller.GetFocusedItemType() == MailTemplateItemType.Template)
            {
                this.OpenFormToAddOrEdit(EditMode.Insert, true, true);
            }
        }

        /// <summary>
        /// Delete template
        /// </summary>
        private void uxUsun_Click(object sender, EventArgs e)
        {
            // Deleting happens only after the user confirms the delete message; the tree is then
            // reloaded so the removed node disappears.
            var result = this.ViewManager.ShowMessage(OptimaMessageId.MsgOperationDelete);
            if (result.IsPositive())
            {
                this.presenter.DeleteItem(this.controller.GetFocusedTemplateId());
                this.controller.Reload();
                this.uxTree.Focus();
            }
        }

        /// <summary>
        /// Edits the template
        /// </summary>
        private void uxEdytuj_Click(object sender, EventArgs e)
        {
            if (this.controller.GetFocusedItemType() == MailTemplateItemType.Template)
            {
                this.OpenFormToAddOrEdit(EditMode.Edit, false, false);
            }
        }

        /// <summary>
        /// Shared by add, copy and edit; the editor is shown modally, and the tree is refreshed
        /// through SaveView_Saved.
        /// </summary>
        private void OpenFormToAddOrEdit(EditMode editMode, bool add, bool clone = false)
        {
            bool isReadOnly;

            // In Insert mode isReadOnly equals SupervisorMode(), so the Preview condition below is
            // always false and Insert stays Insert. In Edit mode a predefined template opens as
            // Preview unless supervisor mode is on.
            if (editMode == EditMode.Insert)
            {
                isReadOnly = this.presenter.SupervisorMode();
            }
            else
            {
                isReadOnly = this.controller.IsFocusedPredefined();
            }

            IEdycjaSzablonuMailView oEdycjaSzablonowView;
            // SMS templates use SzablonSmsEdycjaView directly; e-mail templates get their editor
            // from the ViewManager by view id.
            if (presenter.Template == TemplateType.Mobile)
            {
                oEdycjaSzablonowView = new SzablonSmsEdycjaView(this.Context);
            }
            else
            {
                oEdycjaSzablonowView = (IEdycjaSzablonuMailView)this.ViewManager.CreateView(ViewId.EdycjaSzablonuMailView);
            }

            // The editor receives the shared print context, the add flag and the focused node's
            // procedure id. ItemKey is the focused template id, which copying and editing rely on.
            oEdycjaSzablonowView.InitParameters(this.printOutContextEventArgs, add, this.controller.GetFocusedProcedureId());
            oEdycjaSzablonowView.Saved += this.SaveView_Saved;

            oEdycjaSzablonowView.EditMode = (isReadOnly && !this.presenter.SupervisorMode()) ? EditMode.Preview : editMode;

            if (clone)
                oEdycjaSzablonowView.Clone = true;

            oEdycjaSzablonowView.ItemKey = this.controller.GetFocusedTemplateId();
            this.Context.ViewManager.ShowModal(this, (OpForm)oEdycjaSzablonowView);

            this.uxTree.Focus();
        }

        /// <summary>
        /// View on saved event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event parameters</param>
        private void SaveView_Saved(object sender, SavedEventArgs e)
        {
            // Raised by the editor on save: reload the tree so new or changed templates appear,
            // then return focus to it.
            this.controller.Reload();
            this.uxTree.Focus();
        }

        /// <summary>
        /// Unlinks the template from the procedure
        /// </summary>
        private void uxOdlacz_Click(object sender, EventArgs e)
        {
            // Unlinks immediately, without confirmation, using the focused template and procedure
            // ids, then reloads the tree.
            this.presenter.UnLinkTemplate(this.controller.GetFocusedTemplateId(), this.controller.GetFocusedProcedureId());
            this.controller.Reload();
            this.uxTree.Focus();
        }

        /// <summary>
        /// Links existing templates
        /// </summary>
        private void uxPodlacz_Click(object sender, EventArgs e)
        {
            // The list opens in lookup/link mode for the focused procedure, with adding and
            // deleting turned off. Accepting there calls SaveView_CheckLink.
            var frmViewList = new ListaSzablonowMailView(this.context, this.printOutContextEventArgs, this.presenter.Template);

            frmViewList.LinkMode = true;
            frmViewList.LinkProcId = this.controller.GetFocusedProcedureId();
            frmViewList.DeletingEnabledInLookupMode = false;
            frmViewList.LookupMode = true;
            frmViewList.AddingDisabled = true;
            frmViewList.ItemAccepted += this.SaveView_CheckLink;

            this.Context.ViewManager.ShowModal(this, frmViewList);
            this.uxTree.Focus();
        }

        /// <summary>
        /// Executes link method of presenter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveView_CheckLink(object sender, EventArgs e)
        {
            // The sender is the list view opened in uxPodlacz_Click; all of its selected template
            // keys are linked to the procedure that is focused in this tree.
            var frmViewList = (ListaSzablonowMailView)sender;

            this.presenter.LinkTemplate(frmViewList.SelectedItemsKeys, this.controller.GetFocusedProcedureId());
            this.controller.Reload();
        }

        private void szukaj_Click(object sender, EventArgs e)
        {
            // The search dialog is pre-filled with the criteria from the previous search; saving
            // it calls uxZapisz_Click.
            var form = new KonfiguracjaSzablonuMailwyszukaj(this.Context);

            form.Saved += this.uxZapisz_Click;
            form.Init(this.search, this.templates, this.procedures, this.caseSensitive, this.accurateCompatibility);
            this.ViewManager.ShowModal(this, form);
            this.uxTree.Focus();
        }

        private void uxZapisz_Click(object sender, EventArgs e)
        {
            // Copies the dialog's criteria into the fields, so that later F3 presses repeat the
            // same search, then searches from the focused node.
            var frmInitiationSearch = (KonfiguracjaSzablonuMailwyszukaj)sender;

            this.procedures = frmInitiationSearch.UwzgledniajProcedury;
            this.templates = frmInitiationSearch.UwzgledniajSzablony;
            this.accurateCompatibility = frmInitiationSearch.DokladnaZgodnosc;
            this.caseSensitive = frmInitiationSearch.UwzgledniajWielkoscLiter;
            this.search = frmInitiationSearch.Tekst;

            this.uxTree.Focus();
            this.Szukaj(uxTree.FocusedNode, uxTree.FocusedNode);
        }

        private void uxListaWydrukow_Click(object sender, EventArgs e)
        {
            // The list opens in normal mode for the focused procedure; when it closes, the tree is
            // reloaded because templates may have changed there.
            var frmViewList = new ListaSzablonowMailView(this.context, this.printOutContextEventArgs, this.presenter.Template);

            frmViewList.LinkProcId = this.controller.GetFocusedProcedureId();
            // The handler is attached before ShowModal is called.
            frmViewList.ViewClosed += this.JestNastepnyToKontynujDalej;
            this.Context.ViewManager.ShowModal(this, frmViewList);
            this.uxTree.Focus();
        }

        private void JestNastepnyToKontynujDalej(object sender, EventArgs e)
        {
            this.controller.Reload();
        }

        /// <summary>
        /// The four tree list events below send the tree's built-in add, edit, delete and clone
        /// commands to the same handlers as the buttons.
        /// </summary>
        private void uxTree_AddNewItem(object sender, ListControlAddNewItemArgs args)
        {
            uxDodaj_Click(null, null);
        }

        private void uxTree_EditItem(object sender, ListControlEditItemArgs args)
        {
            uxEdytuj_Click(null, null);
        }

        private void uxTree_DeleteSelectedItems(object sender, EventArgs e)
        {
            uxUsun_Click(null, null);
        }

        private void uxTree_CloneItem(object sender, ListControlCloneItemArgs args)
        {
            uxKopiuj_Click(null, null);
        }

        /// <summary>
        /// uxSelect has DialogResult OK, so the form closes with a positive result after the
        /// selection is stored.
        /// </summary>
        private void uxSelect_Click(object sender, EventArgs e)
        {
            this.AcceptCurrentNode();
        }

        #endregion Events
        #region Private Methods

        /// <summary>
        /// Informs the user that no further item was found
        /// </summary>
        /// <param name="start">Wyszukany node lub null</param>
        private void NieOdnalazlem(TreeListNode start)
        {
            // Focus goes back to the node where the search started, or to the first top-level node
            // if there was none, before the end-of-search message is shown.
            if (start == null)
                this.uxTree.FocusedNode = this.uxTree.Nodes.FirstNode;
            else
                this.uxTree.FocusedNode = start;
            this.Context.ViewManager.ShowMessage(OptimaMessageId.WyszukiwanieZakonczone);
        }

        /// <summary>
        /// Tests one node against the stored criteria. Nodes with templid &gt; 0 count as templates
        /// and all others as procedures; hidden nodes never match.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        private bool spelnionyWarunekJaki(TreeListNode nodeAktywny)
        {
            if (nodeAktywny == null)
                return false;

            if (!nodeAktywny.Visible)
                return false;

            string name = nodeAktywny.GetValue("itemName").ToString();

            // When only templates are searched, procedure nodes (templid ≤ 0) are skipped, and the
            // reverse holds for the procedures flag. If both flags are false, no node can match.
            if (!this.templates && (int)nodeAktywny.GetValue("templid") > 0)
                return false;

            if (!this.procedures && !((int)nodeAktywny.GetValue("templid") > 0))
                return false;

            string comparedName = name;
            string search = this.search;
            // Without case sensitivity both sides are lowercased. For example, the name "Faktura
            // VAT" and the search "faktura" give "faktura vat".Contains("faktura"), which is true,
            // while exact matching gives false.
            if (!this.caseSensitive)
            {
                comparedName = comparedName.ToLower();
                search = search.ToLower();
            }

            if (this.accurateCompatibility)
                return comparedName == search;
            else
                return comparedName.Contains(search);
        }

        #endregion Private Methods        

        /// <summary>
        /// Szukanie :/
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        private void Szukaj(TreeListNode first, TreeListNode poczatekWyszukiwania)
        {
            // Moves focus to the next matching node after the given one, in depth-first order:
            // first child, then next sibling, then the next sibling of the nearest ancestor that
            // has one. The given node itself is never tested.
            try
            {
                // With no focused node the walk starts from the first top-level node; an empty
                // tree ends the search silently.
                if (first == null)
                    first = this.uxTree.Nodes.FirstNode;

                if (first == null)
                    return;

                string itemName = first.GetValue("itemName").ToString();

                TreeListNode FirstSonOfFirst = first.Nodes.FirstNode;

                if (FirstSonOfFirst == null)
                {
                    FirstSonOfFirst = first.NextNode;
                }

                // The empty-bodied loop climbs the ancestors until one has a next sibling. For
                // example, for the last template under the last procedure of a root, it tries the
                // procedure's next sibling and then the root's next sibling.
                for (TreeListNode Parent = first.ParentNode;
                    FirstSonOfFirst == null && Parent != null;
                    FirstSonOfFirst = Parent.NextNode, Parent = Parent.ParentNode)
                {
                }

                first = FirstSonOfFirst;
                // Running past the last node ends the search: focus returns to where the search
                // began, and the end message is shown.
                if (FirstSonOfFirst == null)
                {
                    this.NieOdnalazlem(poczatekWyszukiwania);

                    return;
                }

                // A non-matching node becomes the new starting point through a recursive call, so
                // each skipped node adds one call level.
                if (!this.spelnionyWarunekJaki(first))
                    this.Szukaj(first, poczatekWyszukiwania);
                else
                {
                    this.uxTree.FocusedNode = first;
                }
            }
            catch (System.NullReferenceException)
            {
                this.NieOdnalazlem(poczatekWyszukiwania);
            }
        }

        private void AcceptCurrentNode()
        {
            // The result is reset first, so accepting any node other than a template closes the
            // form with SelectedTemplateId 0.
            this.SelectedTemplateId = 0;
            var nodeType = this.controller.GetFocusedItemType();
            if (nodeType == MailTemplateItemType.Template)
                this.SelectedTemplateId = this.controller.GetFocusedTemplateId();
            this.Close();
        }

        /// <summary>
        /// Gets the identifier of the selected template.
        /// </summary>
        public int SelectedTemplateId { get; private set; }

        #region Component Designer generated code
        /// <summary>
        /// The designer-built layout. The column's FieldName "itemName" is the same key that the
        /// search reads from each node. The Shown handler and the tree's add, edit, clone and
        /// delete events are wired here, while uxSelect's Click is wired in OnLoad.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KonfiguracjaSzablonuMailView));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxTree = new OpTreeList();
            this.uxNazwa_Kol = new OpTreeListColumn();
            this.uxImageListFromGlobalResource1 = new OpImageListFromGlobalResource(this.components);
            this.uxCancel = new OpButton();
            this.uxDodaj = new OpButton();
            this.uxUsun = new OpButton();
            this.uxEdytuj = new OpButton();
            this.uxPodlacz = new OpButton();
            this.uxOdlacz = new OpButton();
            this.uxListaWydrukow = new OpButton();
            this.uxZnajdz = new OpButton();
            this.uxOgraniczenie = new OpCheckBox();
            this.uxPokazujTylkoWypelnione = new OpCheckBox();
            this.uxSelect = new OpButton();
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
            this.uxTree.Columns.AddRange(new TreeListColumn[] {
            this.uxNazwa_Kol});
            this.uxTree.ContainerControl = this;
            this.uxTree.FocusedNodeIsDirty = false;
            this.uxTree.Name = "uxTree";
            this.uxTree.OptionsBehavior.AllowAddSerial = false;
            this.uxTree.OptionsBehavior.AllowSummaries = false;
            this.uxTree.OptionsDragAndDrop.CanCloneNodesOnDrop = true;
            this.uxTree.OptionsDragAndDrop.DragNodesMode = DragNodesMode.Single;
            this.uxTree.OptionsDragAndDrop.DropNodesMode = DropNodesMode.Advanced;
            this.uxTree.OptionsFind.AllowIncrementalSearch = false;
            this.uxTree.OptionsMenu.EnableColumnMenu = false;
            this.uxTree.OptionsMenu.EnableFooterMenu = false;
            this.uxTree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.uxTree.OptionsSelection.UseIndicatorForSelection = true;
            this.uxTree.SelectImageList = this.uxImageListFromGlobalResource1;
            this.uxTree.AddNewItem += new System.EventHandler<ListControlAddNewItemArgs>(this.uxTree_AddNewItem);
            this.uxTree.EditItem += new System.EventHandler<ListControlEditItemArgs>(this.uxTree_EditItem);
            this.uxTree.CloneItem += new System.EventHandler<ListControlCloneItemArgs>(this.uxTree_CloneItem);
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
            this.uxZnajdz.Click += new System.EventHandler(this.szukaj_Click);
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
            this.SupportPrinting = PrintingModes.Control;
            this.Shown += new System.EventHandler(this.KonfiguracjaSzablonuMailView_Shown);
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
    }
}
