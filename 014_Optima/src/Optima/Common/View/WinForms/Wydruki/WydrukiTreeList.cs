/*
 * Drives an OpTreeList that shows printouts or functions and printout sets in a tree, and adds or
 * edits those items through modal editors. The tree is bound to a flat DataTable in which each
 * row's "parentid" points at another row's "id". The constructor stores its collaborators and sets
 * the key, parent and icon field names. drzewoInit then wires the tree events, builds the menu
 * items, switches sorting to custom and creates the expanded-state table. Adding and editing open
 * an editor chosen by the focused node's type. Two flags, isEditOpen2 for adding and isEditOpen
 * for editing, block a second editor until the matching save or cancel handler clears the flag or
 * ShowModal throws.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;
using Optima.Common;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.Wydruki;
using Optima.Common.Logic.Wydruki;
using DevExpress.XtraTreeList.Menu;

using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
namespace Optima.Common.View.WinForms.Wydruki
{
    public partial class WydrukiTreeList
    {

        #region pola, akcesory

        //Dane
        System.Data.DataTable nodeTable;
        /// <summary>
        /// The tree control shared by every handler here; the add and edit paths all read their
        /// input from treeList.FocusedNode.
        /// </summary>
        OpTreeList treeList;
        ViewContext viewContext;
        System.Windows.Forms.Form ParentForm;
        /// <summary>
        /// Handed unchanged to every printout or function editor. The constructor also casts it to
        /// AnalysesAndPrintoutsContextEventArgs to read the procedure and context ids.
        /// </summary>
        PrintoutsContextEventArgs PrintoutsContextArgs;
        //Przechowuje informację o tym czy klikniete operacje są na aktualnym kontekście
        public bool biezacyKontekst = true;
        //Przechowuje informację o czy ma zachować aktualny wybór wydruków/funkcji
        public bool ZachowajAktualny = false;
        public bool PokazujTylkoWypelnione = false;

        OpProgressBar progressBar;
        OpLabel statusLabel;

        //Przechowuje informacje o tym z jakiej procedury wywołany jest podgląd wydruków
        ProcedureId procedureId;
        int contextId;
        //------------------------------------- Rodzaj pokazywanych wydrukow
        RodzajeWydrukow printoutKind;
        // ------------------------------------ kolumny drzewa
        OpTreeListColumn nameColumn;
        IPrintView printView;

        /// <summary>
        /// Built by CreateExpandedTable, with one row per node identity and an "expanded" flag.
        /// </summary>
        System.Data.DataTable expandedStates;

        Optima.Common.View.Presenters.KonfiguracjaWydrukowPresenter presenter;

        object SelectedTag = null;
        bool hasPendingChange = false;
        object ruchomyWydruk = null;
        bool isRefreshing = false;
        // Flaga do sprawdzania czy jest aktualnie otwarte okno edycji dla obiektu, żeby nie mozna na raz pracować na dwóch oknach
        bool isEditOpen = false;
        // The second guard: the editors whose cancel handler is OnEditorCancelled (isEditOpen has its own handlers)
        bool isEditOpen2 = false;

        /// <summary>
        /// Created by CreateMenuItems during drzewoInit. SearchMenuItem is disabled there straight
        /// after creation.
        /// </summary>
        DXMenuItem menuNew;
        DXMenuItem menuEdit;
        DXMenuItem menuDelete;
        DXMenuItem menuCopy;
        DXMenuItem menuMoveUp;
        DXMenuItem menuMoveDown;
        DXSubMenuItem menuSortGroup;
        DXMenuItem menuSortAscending;
        DXMenuItem menuSortDescending;
        DXMenuItem menuExpandAll;
        DXMenuItem SearchMenuItem;
        DXMenuItem menuCollapseAll;
        DXMenuItem menuRefresh;
        DXMenuItem menuPrint;
        DXMenuItem menuExport;
        DXMenuItem menuPreview;
        DXMenuItem menuSetDefault;
        DXMenuItem menuShowAll;
        DXMenuItem menuShowFilled;
        DXSubMenuItem menuViewGroup;
        DXMenuItem menuViewList;
        DXMenuItem menuViewTree;
        DXMenuItem menuViewDetails;
        DXMenuItem menuLayoutReset;
        DXMenuItem menuLayoutSave;
        DXSubMenuItem menuLayoutGroup;
        DXMenuItem menuLayoutLoad;
        DXMenuItem menuLayoutDelete;
        DXMenuItem menuLayoutRename;

        /// <summary>
        /// Search options. drzewoInit resets them to an empty text, printouts only,
        /// case-insensitive and not exact.
        /// </summary>
        string SearchText;
        bool IncludeProcedures;
        bool IncludeContexts;
        bool IncludePrintouts;
        bool MatchCase;
        bool ExactMatch;

        DrzewoWydrukowRoot printTreeRoot;

        bool isLoadingTree;
        /// <summary>
        /// Reset to 1 whenever CreateNodeTable rebuilds nodeTable.
        /// </summary>
        int nextNodeId = 0;
        int defaultPrintId = 0;
        int defaultSetId = 0;
        bool defaultStandard = false;
        int defaultOperatorPrintId = 0;
        int defaultOperatorSetId = 0;
        bool defaultOperatorStandard = false;
        TreeListNode dragNode = null;
        Dictionary<string, int> columnIndexes;

        #endregion

        #region Cel, stan

        /// <summary>
        /// Icon indices for procedure and context nodes. They stay 0 unless the parent form is a
        /// KonfiguracjaWydrukowView (13/14) or a ListaWydrukowView (10/11).
        /// </summary>
        int ProcedureIcon = 0;
        int ContextIcon = 0;

        /// <summary>
        /// Backing delegates for the custom event accessors below. Each public event only adds to
        /// or removes from its private field, so raising an event means invoking that field.
        /// </summary>
        EventHandler DeleteRequested;
        EventHandler menuListHandler;
        EventHandler menuOperationsHandler;
        EventHandler changedHandler;

        /// <summary>
        /// Subscribers are stored in DeleteRequested.
        /// </summary>
        public event EventHandler MenuUsun
        {
            add { DeleteRequested += value; }
            remove { DeleteRequested -= value; }
        }
        public event EventHandler MenuLista
        {
            add { menuListHandler += value; }
            remove { menuListHandler -= value; }
        }
        public event EventHandler MenuOperacje
        {
            add { menuOperationsHandler += value; }
            remove { menuOperationsHandler -= value; }
        }
        /// <summary>
        /// Subscribers are stored in changedHandler.
        /// </summary>
        public event EventHandler ZamknietoFormularz
        {
            add { changedHandler += value; }
            remove { changedHandler -= value; }
        }

        #endregion

        #region Konstruktor

        /// <summary>
        /// Must be given args whose runtime type is AnalysesAndPrintoutsContextEventArgs; otherwise
        /// the casts below throw InvalidCastException. drzewoInit is called separately afterwards
        /// to wire the events.
        /// </summary>
        public WydrukiTreeList(
            Optima.Common.View.WinForms.Controls.OpTreeList drzewo,
            Optima.Common.View.Presenters.KonfiguracjaWydrukowPresenter _presenter,
            ViewContext context,
            System.Windows.Forms.Form _ParentForm,
            Optima.Common.View.WinForms.Controls.OpProgressBar _uxProgressBar,
            Optima.Common.View.WinForms.Controls.OpLabel _uxWczytywanie,
            PrintoutsContextEventArgs args,
            Optima.Common.View.WinForms.Controls.OpTreeListColumn _uxNazwa_Kol,
            Optima.Common.Logic.Wydruki.IPrintView PrintView)
        {
            this.PrintoutsContextArgs = args;
            treeList = drzewo;
            this.presenter = _presenter;
            this.viewContext = context;
            this.ParentForm = _ParentForm;
            // Only these two parent form types set the icons. Any other form leaves both indices
            // at 0.
            if (this.ParentForm is KonfiguracjaWydrukowView)
            {
                this.ProcedureIcon = 13;
                this.ContextIcon = 14;
            }
            else if (this.ParentForm is ListaWydrukowView)
            {
                this.ProcedureIcon = 10;
                this.ContextIcon = 11;
            }
            this.progressBar = _uxProgressBar;
            this.statusLabel = _uxWczytywanie;
            // These are direct casts, not "as" casts, so an args object of another type fails here
            // rather than yielding default ids.
            this.procedureId = ((AnalysesAndPrintoutsContextEventArgs)args).ProcedureID;
            this.contextId = ((AnalysesAndPrintoutsContextEventArgs)args).ContextID;
            this.printoutKind = args.PrintoutsKinds;
            this.nameColumn = _uxNazwa_Kol;
            this.printView = PrintView;


            //Kontrolka wymusza aby przy korzystaniu z zewnętrznego źródła danych zdefiniować te dwa pola
            nameColumn.FieldName = "Wydruki";
            // Adds hidden-purpose columns bound to "id" and "parentid". The tree needs these
            // before it can build its hierarchy from flat rows.
            TreeListColumn col;
            col = treeList.Columns.Add();
            col.Name = "ID";
            col.FieldName = "id";
            col = treeList.Columns.Add();
            col.Name = "Parent id";
            col.FieldName = "parentid";

            // Once these are set, a row becomes a child of the row whose "id" equals its
            // "parentid". The "icon" value gives the node's image index.
            treeList.KeyFieldName = "id";
            treeList.ParentFieldName = "parentid";
            treeList.ImageIndexFieldName = "icon";
        }

        /// <summary>
        /// Defines the row schema for the bound tree. procid, kontid, std, zesid and wydid identify
        /// what a node stands for, the same five fields used as the key of expandedStates. "tag"
        /// holds the domain object itself.
        /// </summary>
        private void CreateNodeTable()
        {

            nodeTable = new System.Data.DataTable();
            nodeTable.Columns.Add("id", typeof(int));
            nodeTable.Columns.Add("parentid", typeof(int));
            nodeTable.Columns.Add("icon", typeof(int));
            nodeTable.Columns.Add("name", typeof(string));
            // Same name as nameColumn.FieldName set in the constructor, so the visible name column
            // shows this field.
            nodeTable.Columns.Add("Wydruki", typeof(string));
            System.Data.DataColumn col_procid = nodeTable.Columns.Add("procid", typeof(int));
            System.Data.DataColumn col_kontid = nodeTable.Columns.Add("kontid", typeof(int));
            System.Data.DataColumn col_std = nodeTable.Columns.Add("std", typeof(bool));
            System.Data.DataColumn col_zesid = nodeTable.Columns.Add("zesid", typeof(int));
            System.Data.DataColumn col_wydid = nodeTable.Columns.Add("wydid", typeof(int));
            System.Data.DataColumn col_autoNaStarcie = nodeTable.Columns.Add("autoNaStarcie", typeof(bool));
            System.Data.DataColumn col_autoPrzedZapisem = nodeTable.Columns.Add("autoPrzedZapisem", typeof(bool));
            System.Data.DataColumn col_autoPoZapisie = nodeTable.Columns.Add("autoPoZapisie", typeof(bool));
            nodeTable.Columns.Add("typ", typeof(int));
            // Typed as object so any domain item can be stored here. OpenAddEditor and
            // OtworzOknoEdycji read it back with GetValue("tag").
            nodeTable.Columns.Add("tag", typeof(object));

            nextNodeId = 1;
        }


        /// <summary>
        /// Subscribes every tree handler with "+=". Calling it twice would subscribe each handler
        /// twice, so each action would run twice.
        /// </summary>
        public void drzewoInit()
        {
            treeList.MouseDoubleClick += new MouseEventHandler(OnTreeListDoubleClick);
            treeList.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(OnNodeChangedSaveExpanded);
            treeList.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(this.OnBeforeDragNode);
            treeList.AfterDragNode += new DevExpress.XtraTreeList.AfterDragNodeEventHandler(this.HandleNodeEvent);
            treeList.DragDrop += new DragEventHandler(OnNodeDragDrop);
            treeList.BeforePopupMenu += new EventHandler<MenuEventArgs>(ConfigurePopupMenu);
            treeList.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(OnCalcNodeDragImageIndex);
            treeList.AddNewItem += new EventHandler<ListControlAddNewItemArgs>(OnAddNewItem);
            treeList.SelectItemMenuItem.Visible = false;
            treeList.OptionsBehavior.AllowResetLayout = false;

            // Must run before SearchMenuItem is used on the next line, because the menu fields are
            // null until it is called.
            CreateMenuItems();


            SearchMenuItem.Enabled = false;

            // Covers every column, including the ID and Parent id columns added in the
            // constructor. Ordering then comes from OnCompareNodeValues, which is subscribed next.
            foreach (TreeListColumn c in treeList.Columns)
                c.SortMode = ColumnSortMode.Custom;

            treeList.CompareNodeValues += new CompareNodeValuesEventHandler(OnCompareNodeValues);
            treeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(OnGetCustomNodeCellStyle);

            CreateExpandedTable();

            SearchText = "";
            IncludePrintouts = true;
            IncludeContexts = false;
            IncludeProcedures = false;
            MatchCase = false;
            ExactMatch = false;
        }

        private void OnAddNewItem(object sender, ListControlAddNewItemArgs e)
        {


            OpenAddEditor();
        }
        #region przygotowanie definicji kontekstów procedur

        /// <summary>
        /// Przygotowanie tabeli podstawowej dla kontekstów procedur
        /// </summary>
        private void CreateExpandedTable()
        {

            // The primary key spans all five identity columns. Adding a second row with the same
            // procid/kontid/std/zesid/wydid throws ConstraintException, and Rows.Find needs all
            // five values in this column order.
            expandedStates = new System.Data.DataTable();
            System.Data.DataColumn col_procid = expandedStates.Columns.Add("procid", typeof(int));
            System.Data.DataColumn col_kontid = expandedStates.Columns.Add("kontid", typeof(int));
            System.Data.DataColumn col_std = expandedStates.Columns.Add("std", typeof(bool));
            System.Data.DataColumn col_zesid = expandedStates.Columns.Add("zesid", typeof(int));
            System.Data.DataColumn col_wydid = expandedStates.Columns.Add("wydid", typeof(int));

            expandedStates.Columns.Add("expanded", typeof(bool));

            //klucz główny
            expandedStates.PrimaryKey = new System.Data.DataColumn[] { col_procid, col_kontid, col_std, col_zesid, col_wydid };

        }

        #endregion

        /// <summary>
        /// Opens the add editor for the focused node. When the node is a set, a printout, a set
        /// attachment or an unattached printout, a printout editor opens with the set found below.
        /// Any other node type opens a set editor for that node's procedure and context.
        /// </summary>
        private void OpenAddEditor()
        {
            // The flag is set before any work. Only OnAddSaved, OnEditorCancelled or the catch
            // blocks below clear it.
            if (isEditOpen2) return;
            isEditOpen2 = true;

            TypWezlaWydruk typGleboki = PobierzTypWezla(treeList.FocusedNode);
            if (typGleboki == TypWezlaWydruk.ZestawWydrukow
                || typGleboki == TypWezlaWydruk.Wydruk
                || typGleboki == TypWezlaWydruk.PodlaczenieZestawuWydrukow
                || typGleboki == TypWezlaWydruk.WydrukNiepodlaczony)
            {

                IEdycjaWydrukuView dodajWydruk;
                // printoutKind selects the editor: Wydruki gets EdycjaWydrukuView and every other
                // kind gets EdycjaFunkcjiView. Both are handled through IEdycjaWydrukuView.
                if (printoutKind == RodzajeWydrukow.Wydruki)
                    dodajWydruk = new EdycjaWydrukuView(viewContext, this.PrintoutsContextArgs, this.printView);
                else
                    dodajWydruk = new EdycjaFunkcjiView(viewContext, this.PrintoutsContextArgs, this.printView);

                bool std = this.PobierzStandardowaWezla(treeList.FocusedNode);

                // The target set comes from the attachment returned by PobierzPodZesWydWezla when
                // that is non-null, otherwise from the node's tag if it is a ZestawWydrukow.
                // Failing both, it stays null.
                ZestawWydrukow zesWyd = null;
                if (this.PobierzPodZesWydWezla(treeList.FocusedNode) != null)
                    zesWyd = this.PobierzPodZesWydWezla(treeList.FocusedNode).ZestawWydrukow;
                else if (treeList.FocusedNode.GetValue("tag") is ZestawWydrukow)
                    zesWyd = treeList.FocusedNode.GetValue("tag") as ZestawWydrukow;				

                presenter.PrzygotowanieDoDodaniaWydruku(dodajWydruk, std, zesWyd);

                dodajWydruk.Saved += SavedFilter.OnSavedAndClosed(OnAddSaved);
                dodajWydruk.Cancelled += OnEditorCancelled;

                // Clears the flag and rethrows, so the failure still surfaces but does not block
                // every later add.
                try
                {
                    viewContext.ViewManager.ShowModal(ParentForm, (OpForm)dodajWydruk);

                }
                catch (Exception)
                {
                    isEditOpen2 = false;
                    throw;
                }

            }
            else
            {
                EdycjaZestawuWydrukowView dodajZestaw ;
                dodajZestaw = new EdycjaZestawuWydrukowView(viewContext, printoutKind);                              

				// The set editor receives the presenter's supervisor mode and the focused node's
				// procedure and context ids.
				presenter.PrzygotowanieDoDodaniaZestawuWydrukow(
                    (IEdycjaZestawuWydrukowView)dodajZestaw,
					presenter.SupervisorMode,					
					PobierzProcIdWezla(treeList.FocusedNode),
					PobierzKontIdWezla(treeList.FocusedNode));

                dodajZestaw.Saved += SavedFilter.OnSavedAndClosed(OnAddSaved);
                dodajZestaw.Cancelled += OnEditorCancelled;
				
                try
                {
                    viewContext.ViewManager.ShowModal(ParentForm, (dodajZestaw));

                }
                catch (Exception)
                {
                    isEditOpen2 = false;
                    throw;
                }
            }

        }

        /// <summary>
        /// Clears only isEditOpen2, the add guard. OnEditCancelled clears isEditOpen instead, so
        /// each editor must be wired to the matching handler.
        /// </summary>
        private void OnEditorCancelled(object sender, EventArgs e)
        {
            RaiseChanged(sender, e);
            isEditOpen2 = false;
        }

        private void OnEditCancelled(object sender, EventArgs e)
        {
            RaiseChanged(sender, e);
            isEditOpen = false;
        }

        /// <summary>
        /// Starts from the focused node's id array and overwrites slots with the saved item. A
        /// printout editor writes its ID to [3]; a set editor writes its ID to [2]. Either writes
        /// its standard flag to [4] as 1 or 0. Example: a saved standard set with ID 7 gives [2]=7
        /// and [4]=1.
        /// </summary>
        private void OnAddSaved(object sender, System.EventArgs e)
        {

            TypWezlaWydruk typGleboki = PobierzTypWezla(treeList.FocusedNode);
            int[] ustawienia = GetFocusedNodeId();
            if (sender is IEdycjaWydrukuView)
            {
                ustawienia[3] = ((IEdycjaWydrukuView)sender).EdytowanyElement.ID;
                ustawienia[4] = ((IEdycjaWydrukuView)sender).EdytowanyElement.Standardowy ? 1 : 0;
            }
            else if (sender is EdycjaZestawuWydrukowView)
            {
                ustawienia[2] = ((EdycjaZestawuWydrukowView)sender).EdytowanyElement.ID;
                ustawienia[4] = ((EdycjaZestawuWydrukowView)sender).EdytowanyElement.Standardowy ? 1 : 0;
            }
            // An EdycjaWydrukuView sender reloads the whole tree. For every other sender both
            // remaining branches make the same call, refreshing the focused node's parent with the
            // updated ids.
            if (sender is EdycjaWydrukuView)
                LoadTree();
            else if (typGleboki == TypWezlaWydruk.Wydruk)
                OdswiezWezel(treeList.FocusedNode.ParentNode, ustawienia);
            else
                OdswiezWezel(treeList.FocusedNode.ParentNode, ustawienia);
            RaiseChanged(sender, e);
            isEditOpen2 = false;
        }

        /// <summary>
        /// Public entry point for editing the focused node. Printout node types open a printout or
        /// function editor, set and set-attachment types open a set editor, and any other type does
        /// nothing.
        /// </summary>
        public void OtworzOknoEdycji(object sender, System.EventArgs e)
        {
            if (isEditOpen)
                return;

            TypWezlaWydruk typGleboki = PobierzTypWezla(treeList.FocusedNode);
            if (typGleboki == TypWezlaWydruk.Wydruk || typGleboki == TypWezlaWydruk.WydrukNiepodlaczony)
            {
                IEdycjaWydrukuView edycjaWydruku;
                if (printoutKind == RodzajeWydrukow.Wydruki)
                    edycjaWydruku = new EdycjaWydrukuView(viewContext, this.PrintoutsContextArgs, this.printView);
                else
                    edycjaWydruku = new EdycjaFunkcjiView(viewContext, this.PrintoutsContextArgs, this.printView);
                // Remembers the focused node's domain object before the modal editor opens.
                this.SelectedTag = treeList.FocusedNode.GetValue("tag");

                bool std = PobierzStandardowaWezla(treeList.FocusedNode);
                var wydId = GetNodeWydId(treeList.FocusedNode);

                // The printout is loaded fresh from the presenter using the node's standard flag
                // and printout id, not taken from the tag.
                var wydruk = presenter.LadujZaznaczonyWydruk(std, wydId);

                ZestawWydrukow zesWyd = null;
                if (this.PobierzPodZesWydWezla(treeList.FocusedNode) != null)
                    zesWyd = this.PobierzPodZesWydWezla(treeList.FocusedNode).ZestawWydrukow;

                presenter.PrzygotowanieDoEdycjiWydruku(wydruk, edycjaWydruku, zesWyd, -1, -1);


                edycjaWydruku.Saved += SavedFilter.OnSavedAndClosed(OnEditSaved);
                edycjaWydruku.Cancelled += OnEditCancelled;
                edycjaWydruku.EditMode = EditMode.Change;
                ActionMode trybPracy = ActionMode.View;
                // The permission checked depends on the loaded item: RegularnyWydruk checks
                // EdycjaWydruku, and any other kind checks EdycjaFunkcji.
                bool v = presenter.Context.LoginData.HasPermission(wydruk.Rodzaj == RodzajWydruku.RegularnyWydruk ? ProcedureId.EdycjaWydruku : ProcedureId.EdycjaFunkcji, ref trybPracy);
                // Set only just before ShowModal. An exception in the preparation above therefore
                // leaves the guard clear.
                isEditOpen = true;
                try
                {
                    viewContext.ViewManager.ShowModal(ParentForm, (OpForm)edycjaWydruku);
                }
                catch (Exception)
                {
                    isEditOpen = false;
                    throw;
                }
            }
            else if (typGleboki == TypWezlaWydruk.PodlaczenieZestawuWydrukow || typGleboki == TypWezlaWydruk.ZestawWydrukow)
            {
                this.SelectedTag = treeList.FocusedNode.GetValue("tag");

                bool std = PobierzStandardowaWezla(treeList.FocusedNode);
                var zesId = PobierzZesWydIdWezla(treeList.FocusedNode);
                // The set is reloaded from the presenter by standard flag and set id.
                ZestawWydrukow zestawWydrukowDlaEdycji = presenter.LadujZaznacoznyZestawWydrukow(std, zesId);

                EdycjaZestawuWydrukowView edycjaZestawu = new EdycjaZestawuWydrukowView(viewContext, printoutKind);
                edycjaZestawu.EditMode = EditMode.Change;

                // If the user's rights for editing sets of any context lower the Edit mode asked for
                // to View, the set editor opens in Preview mode instead of Change.
                ActionMode trybPracy = ActionMode.Edit;
                var v = presenter.Context.LoginData.HasPermission(ProcedureId.EdycjaZestawuDowolnegoKontekstu, ref trybPracy);
                if (trybPracy == ActionMode.View)
                    edycjaZestawu.EditMode = EditMode.Preview;
				// The set editor receives the focused node's procedure and context ids.
				presenter.PrzygotowanieDoEdycjiZestawuWydrukow(zestawWydrukowDlaEdycji, edycjaZestawu, PobierzProcIdWezla(treeList.FocusedNode), PobierzKontIdWezla(treeList.FocusedNode));
                edycjaZestawu.Saved += SavedFilter.OnSavedAndClosed(OnEditSaved);
                edycjaZestawu.Cancelled += OnEditCancelled;

                isEditOpen = true;
                try
                {
                    viewContext.ViewManager.ShowModal(ParentForm, (edycjaZestawu));
                }
                catch (Exception)
                {
                    isEditOpen = false;
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes the saved item's name into the focused node's first field (FieldNames[0]) and
        /// repaints. An EdycjaWydrukuView sender supplies a Wydruk; an EdycjaZestawuWydrukowView
        /// sender supplies a ZestawWydrukow.
        /// </summary>
        private void OnEditSaved(object sender, System.EventArgs e)
        {
            if (sender is EdycjaWydrukuView)
            {
                EdycjaWydrukuView wydruk = (EdycjaWydrukuView)sender;
                treeList.FocusedNode.SetValue(treeList.FieldNames[0], ((Wydruk)wydruk.Item).Nazwa);
                treeList.Refresh();
            }
            else if (sender is EdycjaZestawuWydrukowView)
            {
                EdycjaZestawuWydrukowView wydruk = (EdycjaZestawuWydrukowView)sender;
                treeList.FocusedNode.SetValue(treeList.FieldNames[0], ((ZestawWydrukow)wydruk.Item).Nazwa);
                treeList.Refresh();
            }
            // Unlike OnAddSaved, this refreshes the focused node itself, using its current id
            // array, rather than its parent.
            OdswiezWezel(treeList.FocusedNode, this.GetFocusedNodeId());
            RaiseChanged(sender, e);
            // Cleared last, after the refresh and the change event, so a new edit cannot start
            // while the refresh is still running.
            isEditOpen = false;
        }


        #endregion
    }
}
