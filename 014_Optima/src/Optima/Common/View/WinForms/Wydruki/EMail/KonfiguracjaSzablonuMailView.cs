/*
 * Shows the e-mail or SMS templates of the presenter's template type as a tree of root, procedure
 * and template nodes, where the user can add, edit, clone, delete, link, unlink and search
 * templates, or pick one in lookup mode. Reading the tree (fill, refresh, selected node type, item
 * id and procedure id) goes through TemplateTreeManager, while changes go through
 * KonfiguracjaSzablonowMailPresenter or through editor and list windows opened modally. After each
 * change the tree is refreshed and refocused. UpdateButtons rebuilds button and tree permissions
 * from the selected node type, supervisor mode and _disableInsertEditDelete. The constructor
 * creates the presenter and tree manager, OnLoad fills the tree and wires handlers, and Shown
 * focuses the starting item and starts tracking focus changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraScheduler;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Optima.Common.Logic.Wydruki.EMail;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.SMS;
using Optima.Common.View.Wydruki.EMail;
using Optima.Common.View.Wydruki.EMail.Presenters;
using Optima.Common.View.Wydruki;
using Optima.Common.View.Wydruki.Email;
using TemplateTree;

namespace Optima.Common.View.WinForms.Wydruki.EMail
{
    [Procedure(ProcedureId.KonfiguracjaSzablonowMail)]
    [View(ViewId.KonfiguracjaSzablonuMailView)]
    public partial class KonfiguracjaSzablonuMailView : OpRibbonForm, IKonfiguracjaSzablonuMailView
    {
        /// <summary>
        /// Deletes, links and unlinks templates, answers SupervisorMode and holds the Template type
        /// (e-mail or SMS) that selects texts, editors and permissions throughout this form.
        /// </summary>
        private readonly KonfiguracjaSzablonowMailPresenter presenter;
        /// <summary>
        /// Passed to every editor and list window opened from here. In procedure mode the
        /// constructor writes the procedure id into it, and Shown uses that id to pick the node to
        /// focus.
        /// </summary>
        private readonly PrintoutsContextEventArgs printoutEventArgs;
        private readonly ViewContext viewManager;

        /// <summary>
        /// Owns the tree contents. Every question about the current selection (node type, item id,
        /// procedure id, IsWzglednaSciezka) is answered by this object, not by uxTree directly.
        /// </summary>
        private readonly TemplateTreeManager _treeControl;
        
        /// <summary>
        /// Computed once in the constructor. When true, it locks add, link, unlink and delete,
        /// disables in-tree editing and deleting, and suppresses the context-menu and Ctrl+Insert
        /// cloning.
        /// </summary>
        private readonly bool _disableInsertEditDelete;
        #region Private members
        private bool isLookupMode;
        /// <summary>
        /// Search options and text copied from the find dialog in ZnajdzOkno_Saved. They persist
        /// between searches, so F3 can repeat the last search with the same settings.
        /// </summary>
        private bool showSuperBlocked;
        private bool showTemplates;
        private string wyszukajTekst;
        private bool uwzglednijWielkoscLiter;
        private bool dokladnaZgodnosc;
        /// <summary>
        /// Set only when a procedure id above None is passed in. OnLoad then makes uxOgraniczenie
        /// read-only.
        /// </summary>
        private bool procedureMode;
        #endregion

        /// <summary>
        /// Used by the designer. presenter and _treeControl stay null, which is why the ProcedureId
        /// getter checks presenter for null.
        /// </summary>
        public KonfiguracjaSzablonuMailView()
        {
            // Wymagane do obsługi projektanta
            InitializeComponent();

            showTemplates = true;
            wyszukajTekst = "";
        }

        public KonfiguracjaSzablonuMailView(ViewContext context, PrintoutsContextEventArgs args, TemplateType template)
            : this(context, args, ProcedureId.None, template)
        {

        }

        public KonfiguracjaSzablonuMailView(ViewContext context, PrintoutsContextEventArgs args, ProcedureId procedureId, TemplateType template)
            : base(context)
        {
            InitializeComponent();

            showTemplates = true;
            wyszukajTekst = "";
            SelectedTemplateId = 0;

            viewManager = context;
            printoutEventArgs = args;

            // A specific procedure narrows the form to that procedure. Its id is stored in the
            // shared args, so Shown can focus that procedure's node.
            if (procedureId > ProcedureId.None)
            {
                procedureMode = true;
                printoutEventArgs.ProcedureID = procedureId;
            }

            presenter = new KonfiguracjaSzablonowMailPresenter(this, template);
            // The tree manager receives the presenter, so the presenter must be created first.
            _treeControl = new TemplateTreeManager(uxTree, presenter, args, uxNazwa_Kol);

            PrintableControl = uxTree;
            ExportableComponent = uxTree;

            // True only for a non-supervisor without the CrmLubCrmPlus licence flag working on
            // e-mail templates. Example: such a user opening SMS templates gets false, because the
            // last condition fails.
            _disableInsertEditDelete = !presenter.SupervisorMode() && 
                !new Logic.Services.Licencja(presenter.Context).CrmLubCrmPlus &&
                presenter.Template != TemplateType.SMS;
        }

      

        /// <summary>
        /// In lookup mode the form serves as a picker. uxSelect is shown, and Enter or a
        /// double-click on a template selects it and closes instead of opening the editor.
        /// </summary>
        public bool LookupMode
        {
            get { return isLookupMode; }

            set
            {
                isLookupMode = value;
                uxSelect.Visible = isLookupMode;
            }
        }

        public void OdswiezDrzewo()
        {
            _treeControl.Refresh();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (procedureMode)
            {
                uxOgraniczenie.ReadOnly = true;
            }

            // uxSelect already returns DialogResult.OK from the designer. This handler records
            // SelectedTemplateId before the form closes.
            uxSelect.Click += (a, b) => SelectItem();

            _treeControl.FillTree();

            //Context menu
            uxTree.BeforePopupMenu += (a, b) => { b.EditItem.Shortcut = (Shortcut)(Keys.Control | Keys.Enter); };
            // Only a true double-click on a cell acts. Clicks on empty space or headers fall
            // through.
            uxTree.MouseDoubleClick += (a, b) =>
                {
                    TreeListHitInfo hii = uxTree.CalcHitInfo(new Point(b.X, b.Y));

                    if (b.Clicks == 2 && hii.HitInfoType == HitInfoType.Cell)
                    {
                        // Focusing the clicked node first makes GetTypeOfSelectedDataItem describe
                        // that node rather than the previously focused one.
                        uxTree.SetFocusedNode(hii.Node);
                        MailTemplateItemType node = _treeControl.GetTypeOfSelectedDataItem();
                        if (node == MailTemplateItemType.Template)
                        {
                            if (LookupMode)
                            {
                                SelectItem();
                            }
                            else
                                uxEdytuj_Click(null, null);
                        }
                    }
                };

            uxTree.KeyDown += TreatKeys;

            DodajKopiowanie();
            UstawOpisy();
        }

        /// <summary>
        /// SMS configuration reports its own procedure id. Any other template type, or a designer
        /// instance with no presenter, uses the base value.
        /// </summary>
        public override ProcedureId ProcedureId
        {
            get
            {
                if ((presenter != null) && (presenter.Template == TemplateType.SMS))
                {
                    return ProcedureId.KonfiguracjaSzablonowSms;
                }
                else
                {
                    return base.ProcedureId;
                }
            }
        }

        /// <summary>
        /// Adds link and unlink entries to the tree's context menu. Each entry is paired with its
        /// button and calls the same click handler.
        /// </summary>
        private void DodajKopiowanie()
        {
            if (_disableInsertEditDelete)
                return;

            DXMenuItem pasteMenuItem = new DXMenuItem(Wydruki_Resources.KonfiguracjaSzablonuMailView_Podlacz_szablon);
            pasteMenuItem.Click += (a, b) => uxPodlacz_Click(null, null);
            uxTree.AddCustomMenuItem(pasteMenuItem, uxPodlacz);
            pasteMenuItem = new DXMenuItem(Wydruki_Resources.KonfiguracjaSzablonuMailView_Odlacz_szablon);
            pasteMenuItem.Click += (a, b) => uxOdlacz_Click(null, null);
            uxTree.AddCustomMenuItem(pasteMenuItem, uxOdlacz);
        }

        /// <summary>
        /// Starts from the e-mail captions and swaps in SMS captions when the template type is SMS.
        /// The form title also becomes the form's status message.
        /// </summary>
        private void UstawOpisy()
        {
            string tytul = Wydruki_Resources.KonfiguracjaSzablonuMailView_Panel_konfiguracji_szablonow_e_mail;
            string opisDrzewa = Wydruki_Resources.KonfiguracjaSzablonuMailView_Konfiguracja_szablonow_e_mail;
            string naglowekKolumny = Wydruki_Resources.KonfiguracjaSzablonuMailView_Szablony_e_mail;

            if (presenter.Template == TemplateType.SMS)
            {
                tytul = Wydruki_Resources.KonfiguracjaSzablonuMailView_Panel_konfiguracji_szablonow_SMS;
                opisDrzewa = Wydruki_Resources.KonfiguracjaSzablonuMailView_Konfiguracja_szablonow_SMS;
                naglowekKolumny = Wydruki_Resources.KonfiguracjaSzablonuMailView_Szablony_SMS;
            }

            this.Text = tytul;
            uxStatusMessageProvider.SetStatusMessage(this, tytul);
            uxStatusMessageProvider.SetStatusMessage(uxTree, opisDrzewa);
            uxNazwa_Kol.Caption = naglowekKolumny;
        }

        #region Event implementation
        /// <summary>
        /// Wired to the form's Shown event. It refreshes the tree, focuses the item for the stored
        /// procedure id, and sets the buttons for that node.
        /// </summary>
        void presenter_ItemSelected(object sender, EventArgs e)
        {
            _treeControl.Refresh();
            _treeControl.FocusSelectedItem((int)printoutEventArgs.ProcedureID, 0);

            UpdateButtons();

            // Subscribed only after the initial refresh and focus, so those steps do not trigger
            // UpdateButtons. That is why the method calls UpdateButtons explicitly just above.
            this.uxTree.FocusedNodeChanged += uxTree_focusedNodeChanged;
            uxTree.Focus();
        }

        /// <summary>
        /// Called for each focus change. uxSelect starts disabled and is enabled only for a
        /// template node in lookup mode.
        /// </summary>
        private void UpdateButtons()
        {
            uxSelect.Enabled = false;

            MailTemplateItemType selectedNodeType = _treeControl.GetTypeOfSelectedDataItem();

            // No selection, or the SMS root, allows nothing. SMS templates cannot be added
            // directly under the root, which matches the early return in DodajSzablon.
            if ((selectedNodeType == MailTemplateItemType.None) ||
                ((presenter.Template == TemplateType.SMS) && (selectedNodeType == MailTemplateItemType.Root)))
            {
                uxDodaj.Lock(true);
                uxEdytuj.Enabled = false;
                uxPodlacz.Lock(true);
                uxOdlacz.Lock(true);
                uxUsun.Lock(true);

                uxTree.AddingEnabled = false;
                uxTree.EditingEnabled = false;
                uxTree.DeletingEnabled = false;
            }
            else if ((selectedNodeType == MailTemplateItemType.Procedure) ||
                (selectedNodeType == MailTemplateItemType.Root))
            {
                // A procedure node or the e-mail root allows adding and linking unless restricted.
                // Nothing is selected to edit, unlink or delete yet.
                uxDodaj.Lock(_disableInsertEditDelete);
                uxEdytuj.Enabled = false;
                uxPodlacz.Lock(_disableInsertEditDelete);
                uxOdlacz.Lock(true);
                uxUsun.Lock(true);

                uxTree.AddingEnabled = !_disableInsertEditDelete;
                uxTree.EditingEnabled = false;
                uxTree.DeletingEnabled = false;
            }
            else if (selectedNodeType == MailTemplateItemType.Template)
            {
                // IsWzglednaSciezka decides whether a non-supervisor may delete or unlink this
                // template. Supervisors are never blocked by it.
                bool czyTenSam = _treeControl.IsWzglednaSciezka();

                uxEdytuj.Enabled = true;

                // In supervisor mode uxDodaj is left as the previous node set it.
                if (!presenter.SupervisorMode())
                    uxDodaj.Lock(true);

                // Example: a non-supervisor with a CRM licence (flag false) on a template where
                // IsWzglednaSciezka is true gets Lock(false || (true && true)), so uxUsun is
                // locked.
                uxUsun.Lock(_disableInsertEditDelete || (czyTenSam && !(presenter.SupervisorMode())));

                uxPodlacz.Lock(true);
                uxOdlacz.Lock(_disableInsertEditDelete || (czyTenSam && !(presenter.SupervisorMode())));

                uxSelect.Enabled = LookupMode;

                uxTree.AddingEnabled = false;
                uxTree.EditingEnabled = !_disableInsertEditDelete;
                uxTree.DeletingEnabled = !_disableInsertEditDelete;
            }
            else
            {
                uxDodaj.Lock(_disableInsertEditDelete);
                uxEdytuj.Enabled = false;
                uxPodlacz.Lock(_disableInsertEditDelete);
                uxOdlacz.Lock(true);
                uxUsun.Lock(_disableInsertEditDelete);

                uxTree.AddingEnabled = true;
                uxTree.EditingEnabled = false;
                uxTree.DeletingEnabled = false;
            }
        }
        #endregion Event implementation
        private void uxCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Passes the checkbox state straight to the tree manager as the user-filter switch.
        /// </summary>
        private void uxOgraniczenie_CheckedChanged(object sender, EventArgs e)
        {
            _treeControl.SetFiltrujUzytkownikow(uxOgraniczenie.Checked);
        }

        private void uxPokazujTylkoWypelnione_CheckedChanged(object sender, EventArgs e)
        {
            // The tree manager receives the inverse of the checkbox: checked passes false,
            // unchecked passes true.
            _treeControl.SetPokazujTylkoWypelnione(!uxPokazujTylkoWypelnione.Checked);
        }

        protected void uxTree_focusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            UpdateButtons();
        }

        private void uxDodaj_Click(object sender, EventArgs e)
        {
            DodajSzablon();
        }

        /// <summary>
        /// Adding works only from a procedure node or the root, never from a template node. The SMS
        /// root is refused first, matching UpdateButtons.
        /// </summary>
        private void DodajSzablon()
        {
            MailTemplateItemType selectedNodeType = _treeControl.GetTypeOfSelectedDataItem();
            if ((presenter.Template == TemplateType.SMS) && (selectedNodeType == MailTemplateItemType.Root))
                return;

            if ((_treeControl.GetTypeOfSelectedDataItem() == MailTemplateItemType.Procedure) ||
                (_treeControl.GetTypeOfSelectedDataItem() == MailTemplateItemType.Root))
            {
                EditMail(EditMode.AddNew, true);
            }
        }

        /// <summary>
        /// Cloning starts from a selected template. The editor opens in AddNew mode with Clone set,
        /// so a new template is created from the selected one.
        /// </summary>
        private void KopiujSzablon()
        {
            if (_treeControl.GetTypeOfSelectedDataItem() == MailTemplateItemType.Template)
            {
                EditMail(EditMode.AddNew, true, true);
            }
        }

        /// <summary>
        /// Deletes the selected item only after the user confirms. The tree is then refreshed so
        /// the removed node disappears.
        /// </summary>
        private void uxUsun_Click(object sender, EventArgs e)
        {
            DialogResult res = ViewManager.ShowMessage(OptimaMessageId.MsgOperationDelete);

            if (res.IsPositive())
            {
                presenter.DeleteItem(_treeControl.GetSelectedItemId());
                _treeControl.Refresh();
                uxTree.Focus();
            }
        }

        private void uxEdytuj_Click(object sender, EventArgs e)
        {
            if (_treeControl.GetTypeOfSelectedDataItem() == MailTemplateItemType.Template)
            {
                EditMail(EditMode.Edit, false);
            }
        }


        /// <summary>
        /// Every add, edit and clone goes through here. The editor is chosen by template type,
        /// shown modally, and the tree refreshes through View_Saved when the editor saves.
        /// </summary>
        private void EditMail(EditMode edit, bool newEntryMode = false, bool cloneEntryMode = false)
        {
            // For AddNew the flag equals SupervisorMode. The ReadOnly test below then needs
            // supervisor and non-supervisor at once, so new or cloned templates never open
            // read-only.
            bool wzglednaSciezka = edit == EditMode.AddNew ? presenter.SupervisorMode() : _treeControl.IsWzglednaSciezka();

            IEdycjaSzablonuMailView view = presenter.Template == TemplateType.SMS ? (IEdycjaSzablonuMailView)new SzablonSmsEdycjaView(Context) : (IEdycjaSzablonuMailView)ViewManager.CreateView(ViewId.EdycjaSzablonuMailView);
            view.InitParameters(printoutEventArgs, newEntryMode, _treeControl.GetSelectedProcedureId());

            // operation finished notification
            view.Saved += View_Saved;

            // Example: a non-supervisor editing a template where IsWzglednaSciezka is true gets
            // ReadOnly. A supervisor always gets the requested mode.
            view.EditMode = wzglednaSciezka && !presenter.SupervisorMode() ? EditMode.ReadOnly : edit;

            if (cloneEntryMode)
                view.Clone = true;

            ((IEditByKeyView)view).ItemKey = _treeControl.GetSelectedItemId();

            // Blocks until the editor closes. The tree is refocused afterwards so keyboard
            // handling keeps working.
            Context.ViewManager.ShowModal(this, (OpForm)view);

            uxTree.Focus();

        }

        private void View_Saved(object sender, SavedEventArgs e)
        {
            _treeControl.Refresh();
            uxTree.Focus();
        }

        /// <summary>
        /// Removes the link between the selected template and the procedure reported for the
        /// current selection, then refreshes the tree.
        /// </summary>
        private void uxOdlacz_Click(object sender, EventArgs e)
        {
            presenter.UnLinkTemplate(_treeControl.GetSelectedItemId(), _treeControl.GetSelectedProcedureId());
            _treeControl.Refresh();
            uxTree.Focus();
        }

        /// <summary>
        /// Opens the template list as a link picker for the selected procedure, with adding and
        /// deleting switched off. Acceptance is handled in Lista_ItemAccepted.
        /// </summary>
        private void uxPodlacz_Click(object sender, EventArgs e)
        {
            ListaSzablonowMailView lista = new ListaSzablonowMailView(viewManager, printoutEventArgs, presenter.Template) { LinkMode = true, LinkProcId = _treeControl.GetSelectedProcedureId(), DeletingEnabledInLookupMode = false, LookupMode = true, AddingDisabled = true };
            lista.ItemAccepted += Lista_ItemAccepted;
            Context.ViewManager.ShowModal(this, (OpForm)lista);
            uxTree.Focus();
        }

        private void Lista_ItemAccepted(object sender, EventArgs e)
        {
            ListaSzablonowMailView lista = (ListaSzablonowMailView)sender;

            // Every key the user accepted is linked to the selected procedure, so several
            // templates can be linked at once.
            presenter.LinkTemplate(lista.SelectedItemsKeys, _treeControl.GetSelectedProcedureId());
            _treeControl.Refresh();
        }

        /// <summary>
        /// Opens the find dialog prefilled with the last search settings. Closing without saving
        /// leaves those settings and the focus unchanged.
        /// </summary>
        private void uxZnajdz_ItemClick(object sender, EventArgs e)
        {
            KonfiguracjaSzablonuMailwyszukaj znajdzOkno = new KonfiguracjaSzablonuMailwyszukaj(this.Context);
            znajdzOkno.Saved += ZnajdzOkno_Saved;
            znajdzOkno.Init(wyszukajTekst, showTemplates, showSuperBlocked, uwzglednijWielkoscLiter, dokladnaZgodnosc);
            this.ViewManager.ShowModal(this, znajdzOkno);
            uxTree.Focus();
        }

        private void ZnajdzOkno_Saved(object sender, EventArgs e)
        {
            KonfiguracjaSzablonuMailwyszukaj zs = (KonfiguracjaSzablonuMailwyszukaj)sender;
            showSuperBlocked = zs.UwzgledniajProcedury;
            showTemplates = zs.UwzgledniajSzablony;
            dokladnaZgodnosc = zs.DokladnaZgodnosc;
            uwzglednijWielkoscLiter = zs.UwzgledniajWielkoscLiter;
            wyszukajTekst = zs.Tekst;
            uxTree.Focus();
            // The search starts after the currently focused node, and that node is remembered as
            // the place to return to if nothing matches.
            Szukaj(uxTree.FocusedNode, uxTree.FocusedNode);
        }

        private void uxListaWydrukow_Click(object sender, EventArgs e)
        {
            // Opens the full template list for the selected procedure. The tree is refreshed when
            // the list closes, since templates may have changed there.
            ListaSzablonowMailView lista = new ListaSzablonowMailView(viewManager, printoutEventArgs, presenter.Template) { LinkProcId = _treeControl.GetSelectedProcedureId() };

            lista.ViewClosed += Lista_ViewClosed;
            Context.ViewManager.ShowModal(this, (OpForm)lista);

            uxTree.Focus();
        }

        private void Lista_ViewClosed(object sender, EventArgs e)
        {
            _treeControl.Refresh();
        }

        /// <summary>
        /// The tree's add, edit, delete and clone requests reuse the button handlers, so keyboard,
        /// menu and buttons share one code path.
        /// </summary>
        private void uxTree_AddNewItem(object sender, ListControlAddNewItemArgs e)
        {
            DodajSzablon();
        }

        private void uxTree_EditItem(object sender, ListControlEditItemArgs e)
        {
            uxEdytuj_Click(null, null);
        }

        private void uxTree_DeleteSelectedItems(object sender, EventArgs e)
        {
            uxUsun_Click(null, null);
        }

        private void uxTree_CloneItem(object sender, ListControlCloneItemArgs e)
        {
            KopiujSzablon();
        }

        #region Find functions
        /// <summary>
        /// Restores focus to where the search began, or to the first root node when it began with
        /// nothing focused, and then reports that the search is finished.
        /// </summary>
        private void WyswietlInformacjeKoncaSzukania(TreeListNode poczatekWyszukiwania)
        {
            if (poczatekWyszukiwania == null)
                uxTree.FocusedNode = uxTree.Nodes.FirstNode;        // przywróć I szablon
            else 
                uxTree.FocusedNode = poczatekWyszukiwania;          // przywróć szablon sprzed wyszukiwania
            
            Context.ViewManager.ShowMessage(OptimaMessageId.WyszukiwanieZakonczone);
        }

        /// <summary>
        /// Hidden nodes never match. Nodes are also filtered by kind through templid before their
        /// text is compared.
        /// </summary>
        [Localizable(false)]
        private bool NodeMatchTextPredicate(TreeListNode node)
        {
            if (node == null)
                return false;

            if (!node.Visible)
                return false;

            string itemName = node.GetValue("itemName").ToString();

            // A templid above zero marks a template row, and zero or below marks any other row.
            // Each kind can be excluded from the search separately.
            if (!showTemplates && (int)node.GetValue("templid") > 0)
                return false;
            else if (!showSuperBlocked && (int)node.GetValue("templid") <= 0)
                return false;

            string szukanyText = itemName;
            string wpisanyTekst = wyszukajTekst;
            if (!uwzglednijWielkoscLiter)
            {
                // brak uwzględnienia wielkości liter
                szukanyText = szukanyText.ToLower();
                wpisanyTekst = wpisanyTekst.ToLower();
            }
            
            // Example: search "fak" against "Faktura" without case sensitivity compares "fak" to
            // "faktura". Contains matches, but exact comparison does not.
            if (dokladnaZgodnosc)
            {
                // dokładna zgodność
                return szukanyText == wpisanyTekst;
            }
            else
                return szukanyText.Contains(wpisanyTekst);
        }

        /// <summary>
        /// Walks the tree in depth-first order, starting at the node after first. It stops at the
        /// first match by focusing it, or reports the end of the search.
        /// </summary>
        [Localizable(false)]
        private void Szukaj(TreeListNode first, TreeListNode poczatekWyszukiwania)
        {
            try
            {
                if (first == null)
                    first = uxTree.Nodes.FirstNode;

                if (first == null)
                    return;

                string itemName = first.GetValue("itemName").ToString();

                // The next node is the first child, or else the next sibling. Failing both, the
                // loop climbs ancestors until one has a next sibling.
                TreeListNode nastepnyNode = first.Nodes.FirstNode;
                if (nastepnyNode == null)
                    nastepnyNode = first.NextNode;
                // Example: from the last template of the last procedure, the loop moves to the
                // procedure's next sibling (null), then the root's next sibling (null), and stops.
                // The search then ends.
                for (TreeListNode node = first.ParentNode; (nastepnyNode == null && node != null); nastepnyNode = node.NextNode, node = node.ParentNode) 
                { 
                }

                first = nastepnyNode;
                if (nastepnyNode == null)
                {
                    WyswietlInformacjeKoncaSzukania(poczatekWyszukiwania);
                    return;
                }
                else
                {
                    // Each non-matching node adds one level of recursion, so search depth grows
                    // with the number of nodes skipped.
                    if (!NodeMatchTextPredicate(first))
                        Szukaj(first, poczatekWyszukiwania);
                    else
                        uxTree.FocusedNode = first;
                }
            }
            catch (NullReferenceException)
            {
                // A null reached while reading node values is treated as the end of the search.
                WyswietlInformacjeKoncaSzukania(poczatekWyszukiwania);
            }
        }
        #endregion


        #region help functions

        /// <summary>
        /// Keyboard shortcuts for the tree. In lookup mode, Enter selects the template and closes
        /// the form; otherwise it opens the editor.
        /// </summary>
        private void TreatKeys(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                if (LookupMode)
                {
                    SelectItem();
                    return;
                }
                else
                    uxEdytuj_Click(null, null);

                e.Handled = true;
            }

            // Ctrl+Insert is always consumed, but it clones only when insert, edit and delete are
            // not restricted.
            if (e.KeyCode == Keys.Insert && (ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (!_disableInsertEditDelete)
                {
                    KopiujSzablon();
                }

                e.Handled = true;
            }

            if (e.KeyCode == Keys.F5)
            {
                OdswiezDrzewo();
                e.Handled = true;
            }

            // F3 repeats the last search from the focused node, only after a search text has been
            // set through the find dialog.
            if (e.KeyCode == Keys.F3 && wyszukajTekst != "")
            {
                Szukaj(uxTree.FocusedNode, uxTree.FocusedNode);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Leaves SelectedTemplateId at 0 unless a template node is selected. Callers can therefore
        /// read 0 as "nothing chosen" after the form closes.
        /// </summary>
        private void SelectItem()
        {
            SelectedTemplateId = 0;

            MailTemplateItemType type = _treeControl.GetTypeOfSelectedDataItem();
            if (type == MailTemplateItemType.Template)
            {
                SelectedTemplateId = _treeControl.GetSelectedItemId();
            }

            this.Close();
        }

        #endregion

        #region SelectedTemplateProperty

        /// <summary>
        /// Set by SelectItem and read by the caller after a lookup-mode session.
        /// </summary>
        public int SelectedTemplateId { get; private set; }

        #endregion
    }
}
