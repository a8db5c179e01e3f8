/*
 * Hosts the window for configuring printouts, or additional functions when the printout kind says
 * so, and for setting per operator which printouts are available and which one is the default. The
 * full constructor wires a presenter, a WydrukiTreeList that loads and edits the main tree, and a
 * tree of dynamic parameters. The toolbar buttons mostly delegate to that data source, and
 * FocusedNodeChanged enables them by node type. The personalization tab copies the main tree and
 * caches per-operator settings in a DataTable keyed by procedure, context, standard flag, set and
 * printout, and the operator grid edits that cache. Changes stay in memory until
 * ZapiszUstawieniaPersonalizacji writes them through the repository, either from the save button
 * or after the prompt shown on closing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using HtmlAgilityPack;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Messages;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Messages;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.Wydruki;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;

using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.TreeLists;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.LookAndFeel;
using System.Drawing;
using DevExpress.Utils;

namespace Optima.Common.View.WinForms.Wydruki
{
	[View(ViewId.KonfiguracjaWydrukow)]
	[Procedure(ProcedureId.Test)]
    public partial class KonfiguracjaWydrukowView : OpRibbonForm, IKonfiguracjaWydrukowView
	{
        #region Fields

        /// <summary>
        /// Created by the full constructor with this view and the context arguments. It supplies
        /// the login context, the repository and the supervisor-mode flag used throughout the
        /// window.
        /// </summary>
        private KonfiguracjaWydrukowPresenter _presenter;
        /// <summary>
        /// Context arguments given by the caller. Before a test run their filters, keys and
        /// report-generator settings are copied into the printout, and they are also passed on to
        /// the printout list window.
        /// </summary>
        private PrintoutsContextEventArgs _drawerContextArgs;
        /// <summary>
        /// Procedure and context this window was opened for; ViewOnShown uses both to focus the
        /// matching node after the first load.
        /// </summary>
        private ProcedureId _procedureID;
        private int _contextID;
        /// <summary>
        /// Print view handed to the tree data source, to the list window and to each executed
        /// printout.
        /// </summary>
        private IPrintView _PrintView;
        /// <summary>
        /// Chooses between printout mode and additional-function mode. It decides ViewId and
        /// ProcedureId, and FocusedNodeChanged uses it to pick the tooltip and status texts.
        /// </summary>
        private RodzajeWydrukow rodzajeWydr;
        /// <summary>
        /// Dynamic variables passed to executed printouts. The ref call in the constructor may
        /// replace this dictionary, and OnLoad adds the company stamp variables to it.
        /// </summary>
        private IDictionary<string, DynamicVariable> _dynamicVariables;
        /// <summary>
        /// Checked record ids from the calling list, passed to the parameter tree and to executed
        /// printouts.
        /// </summary>
        private IList<object> _checkedIDs;
        private ViewContext _viewContext;
        /// <summary>
        /// Read-only, non-focusable editor that ZablokujEdycjeKomorki puts in place of a grid
        /// checkbox when a cell must not be edited; the constructor sets both options.
        /// </summary>
        private readonly OpSpinRepositoryItem _readOnlyRepCheck = new OpSpinRepositoryItem();
        /// <summary>
        /// Owns the main tree: loading, node lookups, adding, removing, attaching, detaching and
        /// searching. Most button handlers of this form only forward to it.
        /// </summary>
        private WydrukiTreeList _dataSource;
        private DrzewoZmiennychDynamicznych _drzewoParametrow;

        /// <summary>
        /// True until the operator list is loaded on the first visit to the personalization tab.
        /// The structure-change reset sets it back after saving or discarding.
        /// </summary>
        private bool _pierwszeWczytaniePersonalizacji = true;
        /// <summary>
        /// Defaults of the logged-in operator, keyed by "procId;kontId" with the printout id as
        /// value; for example procedure 5 and context 3 give key "5;3". The tree data source holds
        /// this same instance.
        /// </summary>
        private Dictionary<string, int> _domyslneWydrukiOperatora;
        /// <summary>
        /// Cached per-operator settings, one row per operator and tree entry, with two flags that
        /// mark rows whose availability or default changed. It stays null until the personalization
        /// tab is first opened.
        /// </summary>
        private DataTable _ustawieniaPersonalizacji;
        /// <summary>
        /// Set by every in-memory personalization change; ZapytajOZapisPersonalizacji shows its
        /// prompt only while this is true.
        /// </summary>
        private bool _personalizacjaZmodyfikowana;
        /// <summary>
        /// Operators shown in the grid. Their dostepny and domyslny columns reflect the focused
        /// node or the checked nodes, and the field stays null until the tab first loads it.
        /// </summary>
        private DataTable _operatorzy;
        /// <summary>
        /// Ids of the nodes checked in the personalization tree. While the list is non-empty, the
        /// operator grid edits all checked nodes at once instead of the focused node.
        /// </summary>
        private List<int> _zaznaczoneWezly = new List<int>();

        #endregion

        #region Constructors, destructor, dispose

		/// <summary>
		/// Only builds the controls; the presenter, data source and parameter tree stay null, so
		/// the handlers that use them need the other constructor.
		/// </summary>
		public KonfiguracjaWydrukowView()
		{
			InitializeComponent();
            _presenter = null;
            _dynamicVariables = null;
            _checkedIDs = null;                      
		}

        /// <summary>
        /// Stores the context arguments, builds the presenter and both tree helpers, and shows the
        /// personalization tab only when the operator's Administrator flag is non-zero. args must
        /// be an AnalysesAndPrintoutsContextEventArgs, because the direct casts below throw
        /// otherwise.
        /// </summary>
        public KonfiguracjaWydrukowView(ViewContext context, PrintoutsContextEventArgs args, IPrintView PrintView)
            : base(context)
        {
            InitializeComponent();

            _viewContext = context;

            _drawerContextArgs = args;

            _procedureID = ((AnalysesAndPrintoutsContextEventArgs)args).ProcedureID;
            _contextID = ((AnalysesAndPrintoutsContextEventArgs)args).ContextID;
            _dynamicVariables = ((AnalysesAndPrintoutsContextEventArgs)args).DynamicVariables;
            _checkedIDs = ((AnalysesAndPrintoutsContextEventArgs)args).CheckedIDs;
            rodzajeWydr = args.PrintoutsKinds;
            _PrintView = PrintView;

            // The presenter must exist before WydrukiTreeList is constructed, because that data
            // source receives it.
            _presenter = new KonfiguracjaWydrukowPresenter(this, args);

            // Takes the dictionary by ref and runs before DrzewoZmiennychDynamicznych is built, so
            // the parameter tree gets whatever dictionary this call leaves in the field.
            AnalizyWydrukiService.DodajZmienneDynamiczneCompexValueID(ref _dynamicVariables);            
                        
            _dataSource = new WydrukiTreeList(uxTree, _presenter, Context, this, uxProgressBar, uxWczytywanie, args, columnsWydruk, _PrintView);
            _drzewoParametrow = new DrzewoZmiennychDynamicznych(Context, uxTreeParametry, _dynamicVariables, _checkedIDs, false);

            // The main tree is the control that the form's print and export features work on.
            PrintableControl = uxTree;
            ExportableComponent = uxTree;

            if (_presenter.Context.OptimaAccess.LoginInfo.OperatorParam.Administrator != 0)
                uxPersonalizacjaTabPage.PageVisible = true;
            else
                uxPersonalizacjaTabPage.PageVisible = false;

            #region Inicjalizacja GridControl

            _readOnlyRepCheck.ReadOnly = true;
            _readOnlyRepCheck.AllowFocused = false;                        
            
            // Custom sort mode makes these tree lists raise CompareNodeValues instead of comparing
            // cell text. The personalization tree handles that event below and orders nodes by
            // their type first.
            foreach(TreeListColumn tlc in uxTree.Columns)
                tlc.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;

            foreach (TreeListColumn tlc in uxPersonalizacjaTreeList.Columns)
                tlc.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                        
            #endregion
        }

        #endregion

        #region Properties

        public override ViewId ViewId
        {
            get { return (rodzajeWydr == RodzajeWydrukow.FunkcjeDodatkowe) ? ViewId.KonfiguracjaFunkcjiDodatkowych : ViewId.KonfiguracjaWydrukow; }
        }

        public override ProcedureId ProcedureId
        {
            get { return (rodzajeWydr == RodzajeWydrukow.FunkcjeDodatkowe) ? ProcedureId.FunkcjeDodatkowe : ProcedureId.Test; }
        }
        
        #endregion

        #region Public methods

        /// <summary>
        /// Metoda odpowiedzialna za dostosowanie okna do wyświetlanego trybu.
        /// </summary>
        public void UstawOknoWydrukow()
        {
            // Sets the icon, title and tooltips for printout mode. FocusedNodeChanged later
            // replaces the texts of Add, Edit, Remove, Attach and Detach according to the focused
            // node's type.
            Icon = global::Optima.Common.View.WinForms.Properties.Resources.iPrint32;
            this.Text = Wydruki_Resources.Konfiguracja_wydruków;
            uxStatusMessageProvider.SetStatusMessage(this, Wydruki_Resources.Konfiguracja_wydruków);

            
            uxPokazujTylkoWypelnione.ToolTip = Wydruki_Resources.Pokazuj_tylko_wypełnione_konteksty_i_procedury_na_tym_panelu;
            uxStatusMessageProvider.SetStatusMessage(uxPokazujTylkoWypelnione, Wydruki_Resources.Pokazuj_tylko_wypełnione_konteksty_i_procedury_na_tym_panelu);
            uxOgraniczenie.ToolTip = Wydruki_Resources.Ogranicz_wyświetlanie_na_tym_panelu_tylko_do_bieżącej_procedury;
            uxStatusMessageProvider.SetStatusMessage(uxOgraniczenie, Wydruki_Resources.Ogranicz_wyświetlanie_na_tym_panelu_tylko_do_bieżącej_procedury);

            uxDodaj.ToolTip = Wydruki_Resources.Dodaj_format_wydruku;
            uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Dodaj_format_wydruku);
            uxEdytuj.ToolTip = Wydruki_Resources.Zmień_format_wydruku;
            uxStatusMessageProvider.SetStatusMessage(uxEdytuj, Wydruki_Resources.Zmień_format_wydruku);
            uxUsun.ToolTip = Wydruki_Resources.Usuń_format_wydruku;
            uxStatusMessageProvider.SetStatusMessage(uxUsun, Wydruki_Resources.Usuń_format_wydruku);
            uxPodlacz.ToolTip = Wydruki_Resources.Podłącz_wydruk;
            uxStatusMessageProvider.SetStatusMessage(uxPodlacz, Wydruki_Resources.Podłącz_wydruk);
            uxOdlacz.ToolTip = Wydruki_Resources.Odłącz_wydruk;
            uxStatusMessageProvider.SetStatusMessage(uxOdlacz, Wydruki_Resources.Odłącz_wydruk);
            uxZnajdz.ToolTip = Wydruki_Resources.Znajdź;
            uxStatusMessageProvider.SetStatusMessage(uxZnajdz, Wydruki_Resources.Znajdź);
            uxListaWydrukow.ToolTip = Wydruki_Resources.Przegląd_wydruków;
            uxStatusMessageProvider.SetStatusMessage(uxListaWydrukow, Wydruki_Resources.Przegląd_wydruków);

            columnsWydruk.Caption = Wydruki_Resources.Wydruki;
            // The field name follows the localized caption, so the column's field name differs
            // between printout mode and additional-function mode.
            columnsWydruk.FieldName = Wydruki_Resources.Wydruki;
            uxParametrySkrotLabel.Text = Wydruki_Resources.Parametry_przekazywane_z_aplikacji_do_wydruku + ":";
            uxStatusMessageProvider.SetStatusMessage(uxTabControl, Wydruki_Resources.Zmienne_dynamiczne_przekazywane_z_aplikacji_do_modułu_wydruków);
            uxStatusMessageProvider.SetStatusMessage(uxTreeParametry, Wydruki_Resources.Zmienne_dynamiczne_przekazywane_z_aplikacji_do_modułu_wydruków);
        }
        

        /// <summary>
        /// Metoda odpowiedzialna za dostosowanie okna do wyświetlanego trybu - Funkcje Dodatkowe.
        /// </summary>
        public void UstawOknoFunkcjiDodatkowych()
        {
            // Counterpart of UstawOknoWydrukow for additional-function mode; the same controls get
            // texts about functions and sets of functions.
            Icon = global::Optima.Common.View.WinForms.Properties.Resources.iRpttoo32;
            this.Text = Wydruki_Resources.Konfiguracja_funkcji_dodatkowych;

            uxStatusMessageProvider.SetStatusMessage(this, Wydruki_Resources.Konfiguracja_funkcji_dodatkowych);


            uxPokazujTylkoWypelnione.ToolTip = Wydruki_Resources.Pokazuj_tylko_wypełnione_konteksty_i_procedury_na_tym_panelu;
            uxStatusMessageProvider.SetStatusMessage(uxPokazujTylkoWypelnione, Wydruki_Resources.Pokazuj_tylko_wypełnione_konteksty_i_procedury_na_tym_panelu);
            uxOgraniczenie.ToolTip = Wydruki_Resources.Ogranicz_wyświetlanie_na_tym_panelu_tylko_do_bieżącej_procedury;
            uxStatusMessageProvider.SetStatusMessage(uxOgraniczenie, Wydruki_Resources.Ogranicz_wyświetlanie_na_tym_panelu_tylko_do_bieżącej_procedury);

            uxDodaj.ToolTip = Wydruki_Resources.Dodaj_funkcję_dodatkową;
            uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Dodaj_funkcję_dodatkową);
            uxEdytuj.ToolTip = Wydruki_Resources.Zmień_funkcję_dodatkową;
            uxStatusMessageProvider.SetStatusMessage(uxEdytuj, Wydruki_Resources.Zmień_funkcję_dodatkową);
            uxUsun.ToolTip = Wydruki_Resources.Usuń_funkcję_dodatkową;
            uxStatusMessageProvider.SetStatusMessage(uxUsun, Wydruki_Resources.Usuń_funkcję_dodatkową);
            uxPodlacz.ToolTip = Wydruki_Resources.Podłącz_zestaw;
            uxStatusMessageProvider.SetStatusMessage(uxPodlacz, Wydruki_Resources.Podłącz_zestaw);
            uxOdlacz.ToolTip = Wydruki_Resources.Odłącz_zestaw;
            uxStatusMessageProvider.SetStatusMessage(uxOdlacz, Wydruki_Resources.Odłącz_zestaw);
            uxZnajdz.ToolTip = Wydruki_Resources.Znajdź;
            uxStatusMessageProvider.SetStatusMessage(uxZnajdz, Wydruki_Resources.Znajdź);
            uxListaWydrukow.ToolTip = Wydruki_Resources.Przegląd_funkcji_dodatkowych;
            uxStatusMessageProvider.SetStatusMessage(uxListaWydrukow, Wydruki_Resources.Przegląd_funkcji_dodatkowych);

            columnsWydruk.Caption = Wydruki_Resources.Funkcje_dodatkowe;
            columnsWydruk.FieldName = Wydruki_Resources.Funkcje_dodatkowe;
            uxParametrySkrotLabel.Text = Wydruki_Resources.Parametry_przekazywane_z_aplikacji_do_funkcji_dodatkowej + ":";
            uxStatusMessageProvider.SetStatusMessage(uxTabControl, Wydruki_Resources.Zmienne_dynamiczne_przekazywane_z_aplikacji_do_modułu_funkcji_dodatkowych);
            uxStatusMessageProvider.SetStatusMessage(uxTreeParametry, Wydruki_Resources.Zmienne_dynamiczne_przekazywane_z_aplikacji_do_modułu_funkcji_dodatkowych);
        }

        /// <summary>
        /// Metoda odpowiedzialna za usunięcie z widoku zaznaczonego noda.
        /// </summary>
        public void UsunZaznaczonyWezel()
        {
            // Removes only the visual node that has focus in the main tree; it does nothing to
            // stored data.
            uxTree.DeleteNode(uxTree.FocusedNode);            
        }

        /// <summary>
        /// Metoda odpowiedzialna za odświeżenie danych w drzewie.
        /// </summary>
        public void OdswiezZaznaczonyWezel()
        {
            // Both overloads forward to the data source; the array form lets the caller name the
            // node to refresh.
            _dataSource.OdswiezWezel();
        }

        /// <summary>
        /// Metoda odpowiedzialna za odświeżenie danych w drzewie.
        /// </summary>
        public void OdswiezZaznaczonyWezel(int[] wezel)
        {
            _dataSource.OdswiezWezel(wezel);
        }

        /// <summary>
        /// Metoda odpowiedzialna za odświeżenie danych w drzewie.
        /// </summary>
        public void OdswiezDrzewo()
        {
            // Full reload of the main tree through the data source.
            _dataSource.LoadTree();
        }

        /// <summary>
        /// Metoda odpowiedzialna za wykrywanie wciśnięcia klawiszy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void uxTree_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer wires the form's KeyDown and KeyUp events to these two methods, so key
            // presses anywhere in the form reach the data source, not only those on the tree.
            _dataSource.uxTree_KeyDown(sender, e);
        }

        /// <summary>
        /// Metoda odpowiedzialna za wykrywanie zwolnienia klawiszy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void uxTree_KeyUp(object sender, KeyEventArgs e)
        {
            _dataSource.uxTree_KeyUp(sender, e);
        }

        #endregion
       
        #region Events handlers

        public override void Initialize()
        {
            base.Initialize();

            // Name used for the spreadsheet export of the main tree.
            XlsExportName = Wydruki_Resources.Konfiguracja_wydruków;
        }


        /// <summary>
        /// Event wywoływany w momencie załadowania okna.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {            
            // Company stamp variables are added to the dynamic variables before the parameter tree
            // is built, so they appear in it.
            base.OnLoad(e);
            HideSmsButton();

            // A second SelectedPageChanged handler; the designer already attached the
            // personalization one, and both run on every tab switch.
            uxTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(uxTabControl_SelectedPageChanged);

            Optima.Common.Logic.Services.AnalizyWydrukiService analizyWydrukiService = new Optima.Common.Logic.Services.AnalizyWydrukiService(OptimaContext.Instance);            
            analizyWydrukiService.LadujZmienneDynamicznePieczatkiFirmy(_dynamicVariables, AnalizyWydrukiService.DynamicVariableContext.Printouts, ZrodloDanychFirmyDlaWydrukow.PieczatkaFirmy);    
            _drzewoParametrow.BudujDrzewoParametrow();

            // The data source is initialised before its menu events get handlers. Its list, delete
            // and operations menu items reuse this form's button handlers.
            _dataSource.drzewoInit();
            _dataSource.MenuLista += new EventHandler(uxListaWydrukow_Click);
            _dataSource.MenuUsun += new EventHandler(uxUsun_Click);
            _dataSource.MenuOperacje += new EventHandler(uxParametriUzytkownika_Click);

            // When a form opened from the tree closes, the parameter tree is rebuilt.
            _dataSource.ZamknietoFormularz += new EventHandler(dataSource_ZamknietoFormularz);
            uxTree.BeforePopupMenu += UxTree_BeforePopupMenu;
            
            // The availability and default tooltips are attached only for administrators; for
            // other users these controllers show nothing.
            if (_presenter.Context.LoginData.IsAdmin)
            {
                this.uxTreeToolTipController1.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(uxTreeToolTipController1_GetActiveObjectInfo);
                this.uxPersonalizacjaToolTipController.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(uxPersonalizacjaToolTipController_GetActiveObjectInfo);
            }
        }

        /// <summary>
        /// Gives the edit item of the tree's context menu the Ctrl+Enter shortcut each time the
        /// menu opens.
        /// </summary>
        private void UxTree_BeforePopupMenu(object sender, Optima.Common.View.WinForms.Controls.Infrastructure.MenuEventArgs e)
        {
            e.EditItem.Shortcut = (Shortcut)(Keys.Control | Keys.Enter);
        }

        /// <summary>
        /// Metoda wykonywana po wyświetleniu okna.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewOnShown(object sender, EventArgs e)
        {
            // The tree is loaded only once the window is shown. Then the path {procedure, context,
            // -1, -1, 0} is passed to ZaznaczWezel, starting from the first root node, to focus
            // the entry for the caller.
            Refresh();
            Focus();
            _dataSource.LoadTree();
            int[] SelectedValuesID = new int[] { (int)_procedureID, _contextID, -1, -1, 0 };
            _dataSource.ZaznaczWezel(SelectedValuesID, uxTree.Nodes.FirstNode); //Zaznaczenie w drzwie elementu powiązanego bezpośrednio z wyrąbaniem.

            // FocusedNodeChanged is called directly, and the tree's handler is attached only
            // afterwards, so the initial focusing does not run through the handler. From here on
            // every focus change updates the buttons.
            FocusedNodeChanged();

            uxTree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(uxTree_focusedNodeChanged); //Dodanie eventu zmiany zaznaczenia noda w drzewie
            uxTree.Focus();
            
        }
        
        /// <summary>
        /// Enables the buttons and sets their tooltips from the type of the focused node. A node of
        /// type None disables all six buttons. A printout node gets printout or function texts and
        /// enables Test. Any other type allows only adding and attaching a set.
        /// </summary>
        private void FocusedNodeChanged()
        {
            TypWezlaWydruk _NodeType;
            _NodeType = _dataSource.PobierzTypWezla(uxTree.FocusedNode);
            if (_NodeType == TypWezlaWydruk.None)
            {
                uxDodaj.Enabled = false;
                uxEdytuj.Enabled = false;
                uxPodlacz.Enabled = false;
                uxOdlacz.Enabled = false;
                uxUsun.Enabled = false;
                uxTest.Enabled = false;
            }
            else if (_NodeType == TypWezlaWydruk.Wydruk || _NodeType == TypWezlaWydruk.Wydruk)
            {
                if (_NodeType == TypWezlaWydruk.Wydruk)
                {
                    if (rodzajeWydr == RodzajeWydrukow.Wydruki)
                    {
                        uxDodaj.ToolTip = Wydruki_Resources.Dodaj_wydruk;
                        uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Dodaj_wydruk);
                        uxEdytuj.ToolTip = Wydruki_Resources.Zmień_wydruk;
                        uxStatusMessageProvider.SetStatusMessage(uxEdytuj, Wydruki_Resources.Zmień_wydruk);
                        uxUsun.ToolTip = Wydruki_Resources.Usuń_wydruk;
                        uxStatusMessageProvider.SetStatusMessage(uxUsun, Wydruki_Resources.Usuń_wydruk);
                        uxPodlacz.ToolTip = Wydruki_Resources.Podłącz_wydruk;
                        uxStatusMessageProvider.SetStatusMessage(uxPodlacz, Wydruki_Resources.Podłącz_wydruk);
                        uxOdlacz.ToolTip = Wydruki_Resources.Odłącz_wydruk;
                        uxStatusMessageProvider.SetStatusMessage(uxOdlacz, Wydruki_Resources.Odłącz_wydruk);
                    }
                    else
                    {
                        uxDodaj.ToolTip = Wydruki_Resources.Dodaj_funkcję_dodatkową;
                        uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Dodaj_funkcję_dodatkową);
                        uxEdytuj.ToolTip = Wydruki_Resources.Zmień_funkcję_dodatkową;
                        uxStatusMessageProvider.SetStatusMessage(uxEdytuj, Wydruki_Resources.Zmień_funkcję_dodatkową);
                        uxUsun.ToolTip = Wydruki_Resources.Usuń_funkcję_dodatkową;
                        uxStatusMessageProvider.SetStatusMessage(uxUsun, Wydruki_Resources.Usuń_funkcję_dodatkową);
                        uxPodlacz.ToolTip = Wydruki_Resources.Podłącz_funkcję_dodatkową;
                        uxStatusMessageProvider.SetStatusMessage(uxPodlacz, Wydruki_Resources.Podłącz_funkcję_dodatkową);
                        uxOdlacz.ToolTip = Wydruki_Resources.Odłącz_funkcję_dodatkową;
                        uxStatusMessageProvider.SetStatusMessage(uxOdlacz, Wydruki_Resources.Odłącz_funkcję_dodatkową);
                    }
                    uxTest.Enabled = true;
                }
                else
                {
                    if (rodzajeWydr == RodzajeWydrukow.Wydruki)
                    {
                        uxDodaj.ToolTip = Wydruki_Resources.Dodaj_wydruk;
                        uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Dodaj_wydruk);
                        uxEdytuj.ToolTip = Wydruki_Resources.Zmień_zestaw_wydruków;
                        uxStatusMessageProvider.SetStatusMessage(uxEdytuj, Wydruki_Resources.Zmień_zestaw_wydruków);
                        uxUsun.ToolTip = Wydruki_Resources.Usuń_zestaw_wydruków;
                        uxStatusMessageProvider.SetStatusMessage(uxUsun, Wydruki_Resources.Usuń_zestaw_wydruków);
                        uxPodlacz.ToolTip = Wydruki_Resources.Podłącz_wydruk;
                        uxStatusMessageProvider.SetStatusMessage(uxPodlacz, Wydruki_Resources.Podłącz_wydruk);
                        uxOdlacz.ToolTip = Wydruki_Resources.Odłącz_zestaw_wydruków;
                        uxStatusMessageProvider.SetStatusMessage(uxOdlacz, Wydruki_Resources.Odłącz_zestaw_wydruków);
                    }
                    else
                    {
                        uxDodaj.ToolTip = Wydruki_Resources.Dodaj_funkcję_dodatkową;
                        uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Dodaj_funkcję_dodatkową);
                        uxEdytuj.ToolTip = Wydruki_Resources.Zmień_zestaw_funkcji_dodatkowych;
                        uxStatusMessageProvider.SetStatusMessage(uxEdytuj, Wydruki_Resources.Zmień_zestaw_funkcji_dodatkowych);
                        uxUsun.ToolTip = Wydruki_Resources.Usuń_zestaw_funkcji_dodatkowych;
                        uxStatusMessageProvider.SetStatusMessage(uxUsun, Wydruki_Resources.Usuń_zestaw_funkcji_dodatkowych);
                        uxPodlacz.ToolTip = Wydruki_Resources.Podłącz_funkcję_dodatkową;
                        uxStatusMessageProvider.SetStatusMessage(uxPodlacz, Wydruki_Resources.Podłącz_funkcję_dodatkową);
                        uxOdlacz.ToolTip = Wydruki_Resources.Odłącz_zestaw_funkcji_dodatkowych;
                        uxStatusMessageProvider.SetStatusMessage(uxOdlacz, Wydruki_Resources.Odłącz_zestaw_funkcji_dodatkowych);
                    }
                    uxTest.Enabled = false;
                }

                // Non-standard entries, or any entry in supervisor mode, allow every operation.
                // Standard entries outside supervisor mode can only be opened for editing.
                if (_dataSource.PobierzStandardowaWezla(uxTree.FocusedNode) == false || _presenter.SupervisorMode == true)
                {
                    uxEdytuj.Enabled = true;
                    uxDodaj.Enabled = true;
                    uxUsun.Enabled = true;
                    uxPodlacz.Enabled = true;
                    uxOdlacz.Enabled = true;
                }
                else
                {
                    uxEdytuj.Enabled = true;
                    uxDodaj.Enabled = false;
                    uxUsun.Enabled = false;
                    uxPodlacz.Enabled = false;
                    uxOdlacz.Enabled = false;
                }
            }
            else
            {
                // For the remaining node types, Add creates a set and attaches it at this node and
                // Attach connects an existing set. Edit, Remove, Detach and Test are disabled.
                if (rodzajeWydr == RodzajeWydrukow.Wydruki)
                {
                    uxDodaj.ToolTip = Wydruki_Resources.Dodaj_zestaw_wydruków_i_podłącz_w_tym_miejscu;
                    uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Dodaj_zestaw_wydruków_i_podłącz_w_tym_miejscu);
                    uxPodlacz.ToolTip = Wydruki_Resources.Podłącz_zestaw_wydruków;
                    uxStatusMessageProvider.SetStatusMessage(uxPodlacz, Wydruki_Resources.Podłącz_zestaw_wydruków);
                }
                else
                {
                    uxDodaj.ToolTip = Wydruki_Resources.Dodaj_zestaw_funkcji_dodatkowych_i_podłącz_w_tym_miejscu;
                    uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Dodaj_zestaw_funkcji_dodatkowych_i_podłącz_w_tym_miejscu);
                    uxPodlacz.ToolTip = Wydruki_Resources.Podłącz_zestaw_funkcji_dodatkowych;
                    uxStatusMessageProvider.SetStatusMessage(uxPodlacz, Wydruki_Resources.Podłącz_zestaw_funkcji_dodatkowych);
                }
                uxEdytuj.Enabled = false;
                uxUsun.Enabled = false;
                uxOdlacz.Enabled = false;

                uxDodaj.Enabled = true;
                uxPodlacz.Enabled = true;
                uxTest.Enabled = false;
            }
        }

        private void uxTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Index 0 is the main tree page and index 1 the parameter page. The personalization
            // page, at index 2, is not handled here.
            if (uxTabControl.SelectedTabPageIndex == 0)
            {
                uxTree.Focus();
            }
            else if(uxTabControl.SelectedTabPageIndex == 1)
            {
                uxTreeParametry.Focus();
            }
            
        }

        /// <summary>
        /// Metoda zamykająca okno wydruków.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxCancel_Click(object sender, EventArgs e)
        {
            // Closing runs through OnClosing, which may ask about unsaved personalization changes.
            Close();
        }

        /// <summary>
        /// Metoda kontrolująca próbę zamknięcia okna wydruków.
        /// </summary>
        /// <param name="e">Obiekt zawierający informację o stanie i ewentualnej próbie anulowanieu zamknięcia okna.</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // AnulowaniePersnonalizacji returns 1 only when the user cancels the save prompt; the
            // personalization page (index 2) is then shown and the closing stops. Codes 0, 2 and 3
            // (no changes, saved, discarded) let the window close.
            if(AnulowaniePersnonalizacji() == 1) //jeżeli user wybierze anulowanie zamykania okna wydruków
            {
                uxTabControl.SelectedTabPageIndex = 2;
                e.Cancel = true;
            }
            else
                base.OnClosing(e);
        }
        #endregion

        /// <summary>
        /// Metoda otwierająca okno listy wydruków.
        /// </summary>
        /// <param name="sender">Obiekt źródła zdarzenia.</param>
        /// <param name="e">Obiekt z danymi dotyczącymi zdarzenia.</param>
        private void uxListaWydrukow_Click(object sender, EventArgs e)
        {
            // The list window gets this view as its parent and the set attached at the focused
            // node, or null when that node has none.
            ListaWydrukowView listaWydrukowView = new ListaWydrukowView(_viewContext, _drawerContextArgs, _PrintView);
            listaWydrukowView.KonfiguracjaWydrukow_Parent = this;

            ZestawWydrukow PodlaczonyZestawWydrukow_temp = null;

            // PobierzPodZesWydWezla is called twice: once to test for null and once to read the
            // set.
            if (_dataSource.PobierzPodZesWydWezla(uxTree.FocusedNode) != null)
            {
                PodlaczonyZestawWydrukow_temp = _dataSource.PobierzPodZesWydWezla(uxTree.FocusedNode).ZestawWydrukow;
            }

            listaWydrukowView.InitLista(_dataSource.PobierzProcIdWezla(uxTree.FocusedNode), _dataSource.PobierzKontIdWezla(uxTree.FocusedNode), PodlaczonyZestawWydrukow_temp);
            // The main tree is reloaded when the list window closes, so it shows whatever was
            // changed there.
            listaWydrukowView.ViewClosed += new EventHandler(ListaWydrukowView_ViewClosed);
            Context.ViewManager.ShowModal(this, listaWydrukowView);
        }

        /// <summary>
        /// Reakcja na zamknięcie formularza "Lista wydruków".
        /// </summary>
        /// <param name="sender">Obiekt źródła zdarzenia.</param>
        /// <param name="e">Obiekt z danymi dotyczącymi zdarzenia.</param>        
        private void ListaWydrukowView_ViewClosed(object sender, EventArgs e)
        {
            _dataSource.LoadTree();
        }

        /// <summary>
        /// Metoda odpowiedzialna za wywołanie wydruku w trybie podglądu.
        /// </summary>
        /// <param name="sender">Obiekt źródła zdarzenia.</param>
        /// <param name="e">Obiekt z danymi dotyczącymi zdarzenia.</param>
        private void uxTest_Click(object sender, EventArgs e)
        {
            // Works on the printout of the focused node; an id below 1 means there is nothing to
            // run, so the handler returns.
            int _idWyd = _dataSource.PobierzWydIdWezla();
            bool _standard = _dataSource.PobierzStandardowaWezla();
            if (_idWyd < 1)
                return;

            Wydruk _wydruk = new Wydruk(_standard, _idWyd, new RepozytoriumWydrukow());
            // LadujDaneStartowe runs before UruchomWydruk, which reads the printout's supported
            // devices and its kind.
            _wydruk.LadujDaneStartowe();

            UruchomWydruk(_wydruk);

            // The parameter tree is then rebuilt from the dynamic variables and the checked ids.
            dataSource_ZamknietoFormularz(sender, e);
        }

        /// <summary>
        /// Metoda odpowiedzialna za odpalenie procesu generowania wydruków na zadanie, 
        /// za pomocą metod przygotowania wydruków z klasy oraz narzędzia CR.
        /// </summary>
        /// <param name="wyd">Wydruk do zlecenia</param>
        private void UruchomWydruk(Wydruk wyd)
        {
            // Uses the preview device when the printout supports it, otherwise its first supported
            // device. With no supported device the variable stays null.
            WydrukiNarzedziaWinForms wydNarzWsp = new WydrukiNarzedziaWinForms();

            UrzadzenieWydruku urzadzenieWydruku = null;
            if (wyd.ObslugiwaneTypyUrzadzen().Contains(UrzadzenieWydrukuTyp.Podglad))
                urzadzenieWydruku = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.Podglad);
            else if (wyd.ObslugiwaneTypyUrzadzen().Count > 0)
                urzadzenieWydruku = new UrzadzenieWydruku(wyd.ObslugiwaneTypyUrzadzen().First());
            
            // The context settings are copied into the printout first. The parameter prompt
            // handler is then attached only for this run and removed right after StartOpenWait
            // returns.
            PrzygotujParametryWydruku(wyd);            
            wyd.UstawParametryWydrukuEvent += new EventHandler<Logic.Wydruki.Wydruk.ParametryWydrukuEventArgs>(Wyd_UstawParametryWydrukuEvent);
            string message = wyd.Rodzaj == RodzajWydruku.FunkcjaDodatkowa ? Wydruki_Resources.Wykonywanie_funkcji_dodatkowej : Wydruki_Resources.Wykonywanie_wydruku;
            // The wait message depends on whether the printout is an additional function.
            // Execution gets the dynamic variables, the checked ids, and the copy manager and
            // script initializer from the context arguments.
            _presenter.Context.LogManager.StartOpenWait(message, delegate() { wyd.Wykonaj(urzadzenieWydruku, _dynamicVariables, _checkedIDs, _drawerContextArgs.SavePrintoutCopyManager, _drawerContextArgs.ScriptRunnerInitializer, _PrintView); });            
            wyd.UstawParametryWydrukuEvent -= Wyd_UstawParametryWydrukuEvent;
        }
        
        /// <summary>
        /// Shows the dynamic parameter dialog for the printout; e.Wynik is true only when the
        /// dialog closes with OK, so any other result reports that input was refused.
        /// </summary>
        private void Wyd_UstawParametryWydrukuEvent(object sender, Optima.Common.Logic.Wydruki.Wydruk.ParametryWydrukuEventArgs e)
        {
            using (ParametryDynamiczneWydrukow parametryDynamiczneForm = new ParametryDynamiczneWydrukow(Context, e.Wydruk, e.ParametryDynamiczne, e.ZmienneDynamiczne, e.Zaznaczenia))
            {
                parametryDynamiczneForm.ShowDialog();
                e.Wynik = (parametryDynamiczneForm.DialogResult == System.Windows.Forms.DialogResult.OK);
            }
        }

        /// <summary>
        /// Przepisanie informacji o filtrowaniu i sortowaniu analitycznemu do wydruku.
        /// </summary>
        /// <param name="wydruk">Wydruk</param>
        private void PrzygotujParametryWydruku(Wydruk wydruk)
        {
            // Besides filter and sort, the key columns, the SQL for the keys, the window type,
            // extra info and the report-generator security settings are copied, one property each.
            wydruk.FiltrAplikacji = _drawerContextArgs.ApplicationFilter;
            wydruk.FiltrWymuszany = _drawerContextArgs.ForcedFilter;
            wydruk.SortowanieAplikacji = _drawerContextArgs.ApplicationSortOrder;

            wydruk.KluczeWBazieKonfig = _drawerContextArgs.KeysInConfigDB;
            wydruk.KolumnyKlucza = _drawerContextArgs.KeyColumns;
            wydruk.NazwaKolumnyKluczaGlownego = _drawerContextArgs.MainKeyColumnName;
            wydruk.ZapytanieOKlucze = _drawerContextArgs.KeysSQLExpresion;

            wydruk.TypOkna = _drawerContextArgs.WindowType;
            wydruk.InfoDod = _drawerContextArgs.AddInfo;

            wydruk.GenRapReportType = _drawerContextArgs.GenRapReportType;
            wydruk.GenRapNewReportInitObjects = _drawerContextArgs.GenRapNewReportInitObjects;
            wydruk.GenRapContextAttribute = _drawerContextArgs.GenRapContextAttribute;
            wydruk.GenRapSecurityAccessibleAttributes = _drawerContextArgs.GenRapSecurityAccessibleAttributes;
            wydruk.GenRapSecurityForbiddenObjects = _drawerContextArgs.GenRapSecurityForbiddenObjects;
            wydruk.GenRapSecurityObligatoryFilters = _drawerContextArgs.GenRapSecurityObligatoryFilters;
        }

        /// <summary>
        /// Metoda czyści i ponownie wczytuje drzewo parametrów.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataSource_ZamknietoFormularz(object sender, EventArgs e)
        {
            // The nodes are cleared before OdswierzDane refills them from the current variables,
            // so no old parameter rows are left behind.
            uxTreeParametry.ClearNodes();
            _drzewoParametrow.OdswierzDane(_dynamicVariables, _checkedIDs, false);
        }

        #region Event handlers

        /// <summary>
        /// Metoda dodająca element w zaznaczonym miejscu drzewa wydruków.
        /// </summary>
        /// <param name="sender">Obiekt źródła zdarzenia.</param>
        /// <param name="e">Obiekt z danymi dotyczącymi zdarzenia.</param>
        private void uxDodaj_Click(object sender, EventArgs e)
        {
            // Focus goes back to the main tree before the data source acts.
            uxTree.Focus();
            // ZachowajAktualny is forced to true for this one call and then restored to its
            // previous value, so the data source keeps its own setting outside this call.
            bool tmpZachowajAktualny = _dataSource.ZachowajAktualny;
            _dataSource.ZachowajAktualny = true;
            _dataSource.Dodaj(sender, e);
            _dataSource.ZachowajAktualny = tmpZachowajAktualny;
        }

        /// <summary>
        /// Metoda usuwająca po potwierdzeniu zaznaczony element drzewa wydruków.
        /// </summary>
        /// <param name="sender">Obiekt źródła zdarzenia.</param>
        /// <param name="e">Obiekt z danymi dotyczącymi zdarzenia.</param>
        private void uxUsun_Click(object sender, EventArgs e)
        {
            DialogResult askUserResult;

            // When the element has children, the user is warned that the items it contains will be
            // detached; otherwise the standard delete prompt is shown. Nothing is removed unless
            // the answer is positive.
            if (_dataSource.PobierzCzyMaDzieci() == true)
                askUserResult = ViewManager.ShowMessage(MessageType.Question, Wydruki_Resources.Czy_napewno_chcesz_usunąć_wybrany_element_Elementy_które_zawiera_zostaną_odłączone);
            else
                askUserResult = this.ViewManager.ShowMessage(OptimaMessageId.AskForDelete);

            if (askUserResult.IsPositive())
            {
                uxTree.Focus();
                // Same save, force and restore of ZachowajAktualny as in uxDodaj_Click.
                bool tmpZachowajAktualny = _dataSource.ZachowajAktualny;
                _dataSource.ZachowajAktualny = true;
                _dataSource.UsunElement(sender, e);
                _dataSource.ZachowajAktualny = tmpZachowajAktualny;
            }
        }

        /// <summary>
        /// Metoda otwierająca okno edycji zaznaczonego elementu.
        /// </summary>
        /// <param name="sender">Obiekt źródła zdarzenia.</param>
        /// <param name="e">Obiekt z danymi dotyczącymi zdarzenia.</param>
        private void uxEdytuj_Click(object sender, EventArgs e)
        {
            uxTree.Focus();
            _dataSource.OtworzOknoEdycji(sender, e);
        }

        /// <summary>
        /// Metoda wyszukująca napisy w drzewie wydruków.
        /// </summary>
        /// <param name="sender">Obiekt źródła zdarzenia.</param>
        /// <param name="e">Obiekt z danymi dotyczącymi zdarzenia.</param>
        private void uxZnajdz_Click(object sender, EventArgs e)
        {
            _dataSource.OtworzOknoSzukania(sender, e);
        }

        /// <summary>
        /// Metoda odłączająca Wydruk od Kontekstu Wydruków.
        /// </summary>
        /// <param name="sender">Obiekt źródła zdarzenia.</param>
        /// <param name="e">Obiekt z danymi dotyczącymi zdarzenia.</param>
        private void uxOdlacz_Click(object sender, EventArgs e)
        {
            uxTree.Focus();
            _dataSource.OdlaczZaznaczony(sender, e);
        }

        /// <summary>
        /// Metoda podłączająca Wydruk od Kontekstu Wydruków.
        /// </summary>
        /// <param name="sender">Obiekt źródła zdarzenia.</param>
        /// <param name="e">Obiekt z danymi dotyczącymi zdarzenia.</param>
        private void uxPodlacz_Click(object sender, EventArgs e)
        {
            uxTree.Focus();
            _dataSource.Podlacz(sender, e);
        }
        #endregion

        /// <summary>
        /// Opens the operations window for the presenter's repository in the current printout kind;
        /// the data source's operations menu item is wired to this handler.
        /// </summary>
        private void uxParametriUzytkownika_Click(object sender, EventArgs e)
        {
            OperacjeNaWydrukachView op = new OperacjeNaWydrukachView(Context, _presenter.Repozytorium,rodzajeWydr);
            Context.ViewManager.ShowModal(this, op);
        }

        /// <summary>
        /// Metoda przeładowująca drzewo wydruków w zależności od wybranych ograniczeń.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxFiltrBiezacyProcedura_CheckedChanged(object sender, EventArgs e)
        {
            //Zablokowanie zakładki personalizacji, gdy włączony jest „Tryb Przeglądania”
            if (uxOgraniczenie.Checked)
                uxPersonalizacjaTabPage.PageEnabled = true;
            else
                uxPersonalizacjaTabPage.PageEnabled = false;
            
            // Both filter checkboxes share this handler, so every change reads both states and
            // reloads the whole tree.
            _dataSource.biezacyKontekst = uxOgraniczenie.Checked;
            _dataSource.ShowOnlyUserPrintouts = uxPokazujTylkoUzytkownika.Checked;
            _dataSource.LoadTree();
        }

        /// <summary>
        /// Metoda pokazująca lub ukrywająca puste węzły drzewa wydruków.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxPokazujTylkoWypelnione_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the filters, this does not reload the tree: the flag is stored and empty
            // nodes are hidden or shown in the tree already loaded.
            _dataSource.PokazujTylkoWypelnione = uxPokazujTylkoWypelnione.Checked;
            
            if(uxPokazujTylkoWypelnione.Checked)
            {
                _dataSource.SchowajPusteWezly();
            }
            else
            {
                _dataSource.PokazWszystkieWezly();
            }
        }

        /// <summary>
        /// Metoda kontroluje zaznaczenie w drzewie noda i od razu aktualizuje pasek z funkcjami.
        /// </summary>
        /// <param name="sender">Zaznaczony nod</param>
        /// <param name="e"></param>
        protected void uxTree_focusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // A null node leaves the buttons in their current state.
            if (e.Node != null)
            {
                FocusedNodeChanged();
            }
        }

        #region Personalizacja

        /// <summary>
        /// Metoda przygotowująca dane zakładki personalizacji przy jej wybraniu.
        /// </summary>
        private void uxTabControl_PersonalizacjaSelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Runs on every tab switch but acts only when the personalization page is selected.
            // The cache is created on the first visit, and the tree copy and its settings are
            // rebuilt whenever the cache has no rows, as happens after saving or discarding.
            if (uxTabControl.SelectedTabPage != uxPersonalizacjaTabPage)
                return;

            if (_ustawieniaPersonalizacji == null)
            {
                // Five identifying keys, the operator, two settings that are DBNull where they do
                // not apply, and two change flags read by ZapiszUstawieniaPersonalizacji.
                _ustawieniaPersonalizacji = new DataTable();
                _ustawieniaPersonalizacji.Columns.Add("procid", typeof(int));
                _ustawieniaPersonalizacji.Columns.Add("kontid", typeof(int));
                _ustawieniaPersonalizacji.Columns.Add("std", typeof(bool));
                _ustawieniaPersonalizacji.Columns.Add("zesid", typeof(int));
                _ustawieniaPersonalizacji.Columns.Add("wydid", typeof(int));
                _ustawieniaPersonalizacji.Columns.Add("opeid", typeof(int));
                _ustawieniaPersonalizacji.Columns.Add("dostepny", typeof(bool));
                _ustawieniaPersonalizacji.Columns.Add("domyslny", typeof(bool));
                _ustawieniaPersonalizacji.Columns.Add("zmodyfikowany", typeof(bool));
                _ustawieniaPersonalizacji.Columns.Add("zmodyfikowanyDomyslnosc", typeof(bool));
                _personalizacjaZmodyfikowana = false;
            }

            // The dictionary goes to the data source by reference. Saving and discarding clear
            // this same instance; only the structure-change reset drops it, and the next visit
            // then creates and hands over a new one.
            if (_domyslneWydrukiOperatora == null)
            {
                _domyslneWydrukiOperatora = new Dictionary<string, int>();
                _dataSource.PersonalizacjaListaUstawienDomyslnosciOp = _domyslneWydrukiOperatora;
            }

            if (_ustawieniaPersonalizacji.Rows.Count == 0)
            {
                // Copies every row of the main tree's table but leaves the tag value empty, and
                // loads operator settings for each row; zesid, wydid, procid, kontid and std must
                // be non-null for the casts.
                DataTable drzewo = (DataTable)uxTree.DataSource;
                DataTable kopiaDrzewa = drzewo.Clone();
                foreach (DataRow row in drzewo.Rows)
                {
                    DataRow nowyRow = kopiaDrzewa.NewRow();
                    foreach (DataColumn column in drzewo.Columns)
                    {
                        if (column.ColumnName != "tag")
                            nowyRow[column.ColumnName] = row[column.ColumnName];
                    }
                    LadujUstawieniaOperatorow((int)row["zesid"], (int)row["wydid"], (int)row["procid"], (int)row["kontid"], (bool)row["std"]);
                    kopiaDrzewa.Rows.Add(nowyRow);
                }

                TreeListColumn kolumna;
                // Columns are looked up by Name before they are added, so repeated visits add each
                // of them at most once.
                if (uxPersonalizacjaTreeList.Columns.Cast<TreeListColumn>().All(c => c.Name != "ID"))
                {
                    kolumna = uxPersonalizacjaTreeList.Columns.Add();
                    kolumna.Name = "ID";
                    kolumna.FieldName = "id";
                }
                if (uxTree.Columns.Cast<TreeListColumn>().All(c => c.Name != "Parent id"))
                {
                    kolumna = uxTree.Columns.Add();
                    kolumna.Name = "Parent id";
                    kolumna.FieldName = "parentid";
                }

                uxPersonalizacjaTreeList.KeyFieldName = "id";
                uxPersonalizacjaTreeList.ParentFieldName = "parentid";
                uxPersonalizacjaTreeList.ImageIndexFieldName = "icon";
                // The copy keeps the id values of the main tree. That is why later handlers can
                // look up checked personalization node ids in the main tree's table.
                uxPersonalizacjaTreeList.DataSource = kopiaDrzewa;
                uxPersonalizacjaTreeList.ExpandAll();
            }

            // Operators are loaded only on the first visit; the grid must have them before icons
            // can be computed for a selected operator.
            if (_pierwszeWczytaniePersonalizacji)
            {
                LadujOperatorow();
                uxPersonalizacjaTreeList.ExpandAll();
                _pierwszeWczytaniePersonalizacji = false;
            }

            // Icons are recomputed for the operator focused in the grid on every visit, and again
            // each time the grid's focused row changes.
            OdswiezIkonyPersonalizacji();
        }

        private void uxOperatorzy_PersontalizacjaGridListView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            OdswiezIkonyPersonalizacji();
        }

        /// <summary>
        /// Metoda ustawiająca ikony węzłów drzewa personalizacji według ustawień wybranego operatora.
        /// </summary>
        private void OdswiezIkonyPersonalizacji()
        {
            // Without a focused operator row the icons are left as they are.
            if (uxOperatorzy_PersonalizacjaListGrid.CurrentItem == null)
                return;

            DataTable drzewo = (DataTable)uxPersonalizacjaTreeList.DataSource;
            DataRow operatorRow = (DataRow)uxOperatorzy_PersonalizacjaListGrid.CurrentItem;
            int opeId = (int)operatorRow["Ope_OpeID"];
            // The view is filtered to one operator and sorted by procid, kontid, std and zesid,
            // because FindRows matches its key values against the sort columns in that order.
            DataView ustawieniaOperatora = new DataView(_ustawieniaPersonalizacji)
            {
                RowFilter = string.Format("opeid={0}", opeId),
                Sort = "procid ASC, kontid ASC, std ASC, zesid ASC"
            };

            foreach (DataRow row in drzewo.Rows)
            {
                // Nodes without a set (zesid 0 or less) keep their icon.
                if ((int)row["zesid"] <= 0)
                    continue;

                object[] klucz = new object[] { (int)row["procid"], (int)row["kontid"], (bool)row["std"], (int)row["zesid"] };
                // Several rows can share the four-part key, so the one with the same wydid is
                // taken. A missing setting leaves the node unavailable and not default.
                DataRowView ustawienie = ustawieniaOperatora.FindRows(klucz).FirstOrDefault(dataViewRow => (int)dataViewRow["wydid"] == (int)row["wydid"]);
                bool dostepny = false;
                bool domyslny = false;
                if (ustawienie != null)
                {
                    if (ustawienie["dostepny"] != null && ustawienie["dostepny"] != DBNull.Value)
                        dostepny = (bool)ustawienie["dostepny"];
                    if (ustawienie["domyslny"] != null && ustawienie["domyslny"] != DBNull.Value)
                        domyslny = (bool)ustawienie["domyslny"];
                }

                // For nodes with wydid 0 or more, the set's own row (wydid 0 or less) is also read
                // and its availability is ANDed in. Example: printout available (true) in a set
                // blocked for this operator (false) gives false, icon 10.
                if ((int)row["wydid"] >= 0)
                {
                    DataRowView ustawienieZestawu = ustawieniaOperatora.FindRows(klucz).FirstOrDefault(dataViewRow => (int)dataViewRow["wydid"] <= 0);
                    if (ustawienieZestawu != null && ustawienieZestawu["dostepny"] != null && ustawienieZestawu["dostepny"] != DBNull.Value)
                        dostepny &= (bool)ustawienieZestawu["dostepny"];
                }

                // Icon 10 marks blocked, 11 available, 12 available and default; the tooltip
                // handler maps the same numbers to its messages.
                if (dostepny)
                    row["icon"] = 11;
                else
                    row["icon"] = 10;
                if (dostepny && domyslny)
                    row["icon"] = 12;
            }
        }

        private void LadujOperatorow()
        {
            // Lists every operator from CDN.Operatorzy with dostepny and domyslny columns that
            // start as DBNull. They get values only when a node is focused or nodes are checked.
            _operatorzy = _presenter.Context.Data.SqlUtils.GetSqlDataTable("SELECT Ope_OpeID, Ope_Kod From CDN.Operatorzy", true);
            _operatorzy.Columns.Add("dostepny", typeof(bool));
            _operatorzy.Columns.Add("domyslny", typeof(bool));
            foreach (DataRow row in _operatorzy.Rows)
            {
                row["dostepny"] = DBNull.Value;
                row["domyslny"] = DBNull.Value;
            }
            uxOperatorzy_PersonalizacjaListGrid.DataSource = _operatorzy;
        }

        /// <summary>
        /// Builds a DataTable filter over the five identifying columns. For example (5, 3, true, 7,
        /// 12) gives "procid=5 AND kontid=3 AND std=True AND zesid = 7 AND wydid=12".
        /// </summary>
        private static string FiltrUstawien(int procId, int kontId, bool std, int zesId, int wydId)
        {
            return "procid=" + procId.ToString() + " AND kontid=" + kontId.ToString() + " AND std=" + std.ToString() + " AND zesid = " + zesId.ToString() + " AND wydid=" + wydId.ToString();
        }

        /// <summary>
        /// True only for a stored boolean true; null and DBNull both count as not default.
        /// </summary>
        private static bool CzyDomyslny(DataRow row)
        {
            return row["domyslny"] != null && row["domyslny"] != DBNull.Value && (bool)row["domyslny"];
        }

        /// <summary>
        /// Fills the operator grid with the settings of the focused node. It returns early until
        /// operators are loaded, and it ignores the auto-filter row.
        /// </summary>
        private void uxPersonalizacjaTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (_operatorzy == null)
                return;
            if (e.Node == null || e.Node is TreeListAutoFilterNode)
                return;

            int zesId = (int)e.Node.GetValue("zesid");
            int wydId = (int)e.Node.GetValue("wydid");
            int procId = (int)e.Node.GetValue("procid");
            int kontId = (int)e.Node.GetValue("kontid");
            bool std = (bool)e.Node.GetValue("std");
            string filtr = FiltrUstawien(procId, kontId, std, zesId, wydId);

            // Settings missing from the cache are loaded from the repository first, and then the
            // filter is run again.
            DataRow[] ustawienia = _ustawieniaPersonalizacji.Select(filtr);
            if (ustawienia.Length == 0)
            {
                LadujUstawieniaOperatorow(zesId, wydId, procId, kontId, std);
                // While nodes are checked, the grid keeps the combined state from the
                // multi-selection handler, so the focused node's values are not copied in; the
                // load above still runs.
                if (_zaznaczoneWezly.Count > 0)
                    return;
                ustawienia = _ustawieniaPersonalizacji.Select(filtr);
                PokazUstawieniaOperatorow(ustawienia);
            }
            else
            {
                if (_zaznaczoneWezly.Count > 0)
                    return;
                PokazUstawieniaOperatorow(ustawienia);
            }
            uxOperatorzy_PersontalizacjaGridListView.Refresh();
        }

        /// <summary>
        /// Reads the settings of a printout when wydId is positive, otherwise those of the set, and
        /// adds one cache row per operator, skipping operator id 0. It returns the list as read,
        /// including any entry for operator 0.
        /// </summary>
        private IList<UstawieniaOperatora> LadujUstawieniaOperatorow(int zesId, int wydId, int procId, int kontId, bool std)
        {
            IList<UstawieniaOperatora> ustawienia = null;
            if (wydId > 0)
                ustawienia = _presenter.Repozytorium.LadujUstawieniaOperatorowWydruku(new Wydruk(std, wydId, _presenter.Repozytorium), (ProcedureId)procId, kontId, zesId);
            else
                ustawienia = _presenter.Repozytorium.LadujUstawieniaOperatorowZestawuWydrukow(new ZestawWydrukow(std, zesId, _presenter.Repozytorium), (ProcedureId)procId, kontId);

            foreach (UstawieniaOperatora ustawienie in ustawienia)
            {
                if (ustawienie.OpeID == 0)
                    continue;

                DataRow row = _ustawieniaPersonalizacji.NewRow();
                row["procid"] = procId;
                row["kontid"] = kontId;
                row["std"] = std;
                row["zesid"] = zesId;
                row["wydid"] = wydId;
                row["opeid"] = ustawienie.OpeID;
                row["dostepny"] = ustawienie.Dostepny;
                row["domyslny"] = ustawienie.Domyslny;
                // A set-level row has no default, and a row without a set has no availability.
                // Both are stored as DBNull, which the grid styling and the checkbox handlers
                // treat as not applicable.
                if (wydId <= 0)
                    row["domyslny"] = DBNull.Value;
                if (zesId <= 0)
                    row["dostepny"] = DBNull.Value;
                // Both change flags start false and are switched only by the checkbox handlers.
                row["zmodyfikowany"] = false;
                row["zmodyfikowanyDomyslnosc"] = false;
                _ustawieniaPersonalizacji.Rows.Add(row);
            }
            return ustawienia;
        }

        /// <summary>
        /// Copies each operator's availability into the grid. The default is shown only for
        /// available operators and is otherwise DBNull, so its cell is drawn read-only. Each opeid
        /// must exist in the operator table, because the first match is indexed without a check.
        /// </summary>
        private void PokazUstawieniaOperatorow(DataRow[] ustawienia)
        {
            foreach (DataRow ustawienie in ustawienia)
            {
                int opeId = (int)ustawienie["opeid"];
                if (opeId == 0)
                    continue;

                DataRow operatorRow = _operatorzy.Select("Ope_OpeID=" + opeId.ToString())[0];
                operatorRow["dostepny"] = ustawienie["dostepny"];
                if (operatorRow["dostepny"] != null && operatorRow["dostepny"] != DBNull.Value && (bool)operatorRow["dostepny"])
                    operatorRow["domyslny"] = ustawienie["domyslny"];
                else
                    operatorRow["domyslny"] = DBNull.Value;
            }
        }

        /// <summary>
        /// Refills the list with the ids of all checked nodes at any depth of the personalization
        /// tree.
        /// </summary>
        private void PobierzZaznaczoneWezly(List<int> zaznaczone, TreeListNodes wezly)
        {
            zaznaczone.Clear();
            DodajZaznaczoneWezly(zaznaczone, wezly);
        }

        /// <summary>
        /// Depth-first recursion over the child collections; a null collection ends the branch.
        /// </summary>
        private void DodajZaznaczoneWezly(List<int> zaznaczone, TreeListNodes wezly)
        {
            if (wezly == null)
                return;
            foreach (TreeListNode wezel in wezly)
            {
                if (wezel.Checked)
                    zaznaczone.Add((int)wezel.GetValue("id"));
                DodajZaznaczoneWezly(zaznaczone, wezel.Nodes);
            }
        }

        /// <summary>
        /// Metoda wyliczająca wspólne ustawienia operatorów dla zaznaczonych węzłów drzewa personalizacji.
        /// </summary>
        private void uxPersonalizacjaTreeList_MultiSelectionChanged(object sender, ListControlMultiSelectionChangedEventArgs e)
        {
            // Combines settings over all checked nodes. Each operator starts as available with an
            // unknown default; the first node sets the availability, and a later node that
            // disagrees makes it null, which is shown as DBNull.
            PobierzZaznaczoneWezly(_zaznaczoneWezly, uxPersonalizacjaTreeList.Nodes);
            if (_zaznaczoneWezly.Count >= 1)
            {
                Dictionary<int, bool?> dostepnosc = new Dictionary<int, bool?>();
                Dictionary<int, bool?> domyslnosc = new Dictionary<int, bool?>();
                foreach (DataRow operatorRow in _operatorzy.Rows)
                {
                    dostepnosc.Add((int)operatorRow["Ope_OpeID"], true);
                    domyslnosc.Add((int)operatorRow["Ope_OpeID"], null);
                }

                DataTable drzewo = (DataTable)uxTree.DataSource;
                int licznik = 0;
                foreach (int id in _zaznaczoneWezly)
                {
                    DataRow wezel = drzewo.Select("id=" + id.ToString())[0];
                    DataRow[] ustawienia = _ustawieniaPersonalizacji.Select(FiltrUstawien((int)wezel["procid"], (int)wezel["kontid"], (bool)wezel["std"], (int)wezel["zesid"], (int)wezel["wydid"]));
                    foreach (DataRow ustawienie in ustawienia)
                    {
                        int opeId = (int)ustawienie["opeid"];
                        // Rows without an availability value, such as those of nodes without a
                        // set, are ignored.
                        if (!(ustawienie["dostepny"] is bool))
                            continue;

                        bool dostepny = (bool)ustawienie["dostepny"];
                        // licznik counts nodes, not rows, so only the rows of the first checked
                        // node set the starting value. Example: operator 4 available on node A and
                        // blocked on node B ends as null.
                        if (licznik == 0)
                            dostepnosc[opeId] = dostepny;
                        else if (dostepnosc[opeId].HasValue && dostepnosc[opeId].Value != dostepny)
                            dostepnosc[opeId] = null;

                        // The default takes the value of the last row seen. It is used only when
                        // exactly one node is checked.
                        if (ustawienie["domyslny"] == null || ustawienie["domyslny"] == DBNull.Value)
                            domyslnosc[opeId] = null;
                        else
                            domyslnosc[opeId] = (bool)ustawienie["domyslny"];
                    }
                    licznik++;
                }

                foreach (DataRow operatorRow in _operatorzy.Rows)
                {
                    int opeId = (int)operatorRow["Ope_OpeID"];
                    bool? dostepny = dostepnosc[opeId];
                    if (!dostepny.HasValue)
                        operatorRow["dostepny"] = DBNull.Value;
                    else
                        operatorRow["dostepny"] = dostepny.Value;

                    // A default is shown only for a single checked node where the operator is
                    // available. With two or more nodes the column is DBNull, which also makes the
                    // default checkbox handler return at once.
                    if (_zaznaczoneWezly.Count > 1 || dostepny != true)
                        operatorRow["domyslny"] = DBNull.Value;
                    else
                    {
                        bool? domyslny = domyslnosc[opeId];
                        if (!domyslny.HasValue)
                            operatorRow["domyslny"] = DBNull.Value;
                        else
                            operatorRow["domyslny"] = domyslny.Value;
                    }
                }
            }
            uxOperatorzy_PersontalizacjaGridListView.Refresh();
        }

        private void uxOperatorzy_PersontalizacjaGridListView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            // Greys cells that do not apply: a default holding DBNull, and the availability cell
            // when no nodes are checked and the focused node has no set.
            OpGridViewBase view = (OpGridViewBase)e.Column.View;
            if (!view.IsDataRow(e.RowHandle))
                return;

            DataRow row = view.GetDataRow(e.RowHandle);
            if (e.Column.FieldName == "domyslny")
            {
                if (row["domyslny"] == null || row["domyslny"] == DBNull.Value)
                    ListRowStyle.ReadOnlyCell.Apply(e.Appearance);
            }
            if (e.Column.FieldName == "dostepny" && _zaznaczoneWezly.Count == 0 && uxPersonalizacjaTreeList.FocusedNode != null && uxPersonalizacjaTreeList.FocusedNode.Id >= 0)
            {
                int zesId = (int)uxPersonalizacjaTreeList.FocusedNode.GetValue("zesid");
                if (zesId <= 0)
                    ListRowStyle.ReadOnlyCell.Apply(e.Appearance);
            }
        }

        private void uxOperatorzy_PersontalizacjaGridListView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // Chooses the editor for each cell. With no checked nodes, availability is locked when
            // the focused node has no set, and the default is also locked when the node is not a
            // printout; otherwise both columns are unlocked. With checked nodes both columns are
            // unlocked.
            TreeListNode wezel = uxPersonalizacjaTreeList.FocusedNode;
            if (_zaznaczoneWezly.Count == 0 && wezel != null && wezel.Id >= 0)
            {
                int zesId = (int)wezel.GetValue("zesid");
                int wydId = (int)wezel.GetValue("wydid");
                if (e.Column.FieldName == "dostepny")
                {
                    if (zesId <= 0)
                        ZablokujEdycjeKomorki(e);
                    else
                    {
                        OdblokujKolumne(e.Column);
                        e.RepositoryItem.ReadOnly = false;
                    }
                }
                if (e.Column.FieldName == "domyslny")
                {
                    if (zesId <= 0 || wydId <= 0)
                        ZablokujEdycjeKomorki(e);
                    else
                    {
                        OdblokujKolumne(e.Column);
                        e.RepositoryItem.ReadOnly = false;
                    }
                }
            }
            else if (_zaznaczoneWezly.Count > 0)
            {
                if (e.Column.FieldName == "dostepny")
                    OdblokujKolumne(e.Column);
                if (e.Column.FieldName == "domyslny")
                    OdblokujKolumne(e.Column);
            }
        }

        /// <summary>
        /// Swaps in the read-only editor and turns off editing and filtering for the whole column,
        /// clearing any filter already set on it.
        /// </summary>
        private void ZablokujEdycjeKomorki(DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            e.RepositoryItem = _readOnlyRepCheck;
            e.Column.OptionsColumn.AllowEdit = false;
            e.Column.ClearFilter();
            e.Column.OptionsFilter.AllowFilter = false;
            e.Column.OptionsFilter.AllowAutoFilter = false;
            e.RepositoryItem.ReadOnly = true;
        }

        /// <summary>
        /// Restores the column options that ZablokujEdycjeKomorki turned off; the caller then
        /// clears ReadOnly on the cell's own editor.
        /// </summary>
        private static void OdblokujKolumne(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            column.OptionsColumn.AllowEdit = true;
            column.OptionsFilter.AllowFilter = true;
            column.OptionsFilter.AllowAutoFilter = true;
        }

        private void uxPersonalizacjaTreeList_CustomShowNodeCheckBox(object sender, TreeListNodeCheckBoxEventArgs e)
        {
            // Checkboxes appear only on nodes with a set (zesid 1 or more), so the checked list
            // never holds nodes without a set.
            object zesId = e.Node.GetValue("zesid");
            if (zesId == null || (int)zesId < 1)
                e.ShowCheckBox = false;
            else
                e.ShowCheckBox = true;
        }

        private void uxPersonalizacjaTreeList_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {
            // Orders nodes by typ first. Within typ 1 it compares the Wydruki text, within typ 2
            // the kontid, and otherwise non-standard entries come before standard ones. When none
            // of these differ the result is left unchanged.
            if (e.Node1.Equals(e.Node2))
            {
                e.Result = 0;
                return;
            }

            int typ1 = (int)e.Node1.GetValue("typ");
            int typ2 = (int)e.Node2.GetValue("typ");
            if (typ1 != typ2)
                e.Result = typ1.CompareTo(typ2);
            else if (typ1 == 1)
                e.Result = ((string)e.Node1.GetValue("Wydruki")).CompareTo((string)e.Node2.GetValue("Wydruki"));
            else if (typ1 == 2)
                e.Result = (int)e.Node1.GetValue("kontid") > (int)e.Node2.GetValue("kontid") ? 1 : -1;
            else if ((bool)e.Node1.GetValue("std") != (bool)e.Node2.GetValue("std"))
                e.Result = (bool)e.Node1.GetValue("std") ? 1 : -1;
        }

        private void uxPersonalizacjaTreeList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // Nodes that lack a std, zesid or icon value keep the default style.
            if (e.Node.GetValue("std") == null || e.Node.GetValue("zesid") == null || e.Node.GetValue("icon") == null)
                return;

            // Standard entries with a set are drawn dark green, but only in supervisor mode.
            // Non-standard entries with a set are dark blue and italic. Icon 12 (available and
            // default) adds bold on top of either style.
            if ((bool)e.Node.GetValue("std") && (int)e.Node.GetValue("zesid") > 0)
            {
                if (_presenter.SupervisorMode)
                    e.Appearance.ForeColor = Color.FromArgb(0, 150, 0);
            }
            else if ((int)e.Node.GetValue("zesid") > 0)
            {
                e.Appearance.ForeColor = Color.FromArgb(0, 0, 150);
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Italic | e.Appearance.Font.Style);
            }

            if ((int)e.Node.GetValue("icon") == 12)
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold | e.Appearance.Font.Style);
        }

        /// <summary>
        /// Flips one operator's stored default and marks the row changed. For the logged-in
        /// operator, the "procId;kontId" key is removed and added again with wydId when the entry
        /// is now default. The cache row must exist, because the first match is indexed without a
        /// check.
        /// </summary>
        private void PrzelaczDomyslnosc(int procId, int kontId, bool std, int zesId, int wydId, int opeId)
        {
            DataRow[] ustawienie = _ustawieniaPersonalizacji.Select(FiltrUstawien(procId, kontId, std, zesId, wydId) + " AND opeid=" + opeId.ToString());
            ustawienie[0]["domyslny"] = !(bool)ustawienie[0]["domyslny"];
            ustawienie[0]["zmodyfikowanyDomyslnosc"] = true;
            _personalizacjaZmodyfikowana = true;
            if (opeId == _presenter.Context.LoginData.OperatorId)
            {
                string klucz = procId.ToString() + ";" + kontId.ToString();
                if (_domyslneWydrukiOperatora.ContainsKey(klucz))
                    _domyslneWydrukiOperatora.Remove(klucz);
                if ((bool)ustawienie[0]["domyslny"])
                    _domyslneWydrukiOperatora.Add(klucz, wydId);
            }
        }

        /// <summary>
        /// Handles a click on an operator's default checkbox. A DBNull default means the cell does
        /// not apply, so the editor value is reset and nothing else changes.
        /// </summary>
        private void uxOperatorzyDomyslny_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (uxOperatorzy_PersonalizacjaListGrid.CurrentItem == null)
                return;

            TreeListNode wezel = uxPersonalizacjaTreeList.FocusedNode;
            int procId = (int)wezel.GetValue("procid");
            int kontId = (int)wezel.GetValue("kontid");
            int zesId = (int)wezel.GetValue("zesid");
            int wydId = (int)wezel.GetValue("wydid");
            bool std = (bool)wezel.GetValue("std");
            DataRow operatorRow = (DataRow)uxOperatorzy_PersonalizacjaListGrid.CurrentItem;
            if (operatorRow["domyslny"] == null || operatorRow["domyslny"] == DBNull.Value)
            {
                ((OpCheckBox)sender).EditValue = null;
                return;
            }

            int opeId = (int)operatorRow["ope_opeid"];
            // With exactly one checked node, that node is toggled instead of the focused one. Its
            // keys replace the focused node's values, so the cleanup below uses them too.
            if (_zaznaczoneWezly.Count == 1)
            {
                DataTable drzewo = (DataTable)uxTree.DataSource;
                foreach (int id in _zaznaczoneWezly)
                {
                    DataRow zaznaczony = drzewo.Select("id=" + id.ToString())[0];
                    zesId = (int)zaznaczony["zesid"];
                    wydId = (int)zaznaczony["wydid"];
                    std = (bool)zaznaczony["std"];
                    procId = (int)zaznaczony["procid"];
                    kontId = (int)zaznaczony["kontid"];
                    PrzelaczDomyslnosc(procId, kontId, std, zesId, wydId, opeId);
                }
            }
            else if (_zaznaczoneWezly.Count == 0)
            {
                PrzelaczDomyslnosc(procId, kontId, std, zesId, wydId, opeId);
            }

            // After the toggle, every other default of this operator within the procedure is
            // cleared, and then the icons are redrawn.
            PresonalizacjaUsunDomyslnosci(procId, kontId, opeId, zesId, wydId, std);
            OdswiezIkonyPersonalizacji();
        }

        /// <summary>
        /// Metoda zdejmująca domyślność z pozostałych wydruków procedury dla operatora.
        /// </summary>
        public void PresonalizacjaUsunDomyslnosci(int procid, int konId, int opeid, int pominZesId, int pominWydId, bool pominStd)
        {
            // Selects by procedure and operator only, so the entries of every context of the
            // procedure are included; the entry named by the pomin values keeps its state. The
            // dictionary key is removed only when it points to a printout other than the kept one.
            DataRow[] ustawienia = _ustawieniaPersonalizacji.Select("procid=" + procid.ToString() + " AND opeid=" + opeid.ToString());
            foreach (DataRow ustawienie in ustawienia)
            {
                if ((int)ustawienie["zesid"] == pominZesId && (int)ustawienie["wydid"] == pominWydId && (bool)ustawienie["std"] == pominStd)
                    continue;

                if (CzyDomyslny(ustawienie))
                {
                    ustawienie["domyslny"] = false;
                    ustawienie["zmodyfikowanyDomyslnosc"] = true;
                    _personalizacjaZmodyfikowana = true;
                    if (opeid == _presenter.Context.LoginData.OperatorId)
                    {
                        string klucz = procid.ToString() + ";" + konId.ToString();
                        if (_domyslneWydrukiOperatora.ContainsKey(klucz) && _domyslneWydrukiOperatora[klucz] != pominWydId)
                            _domyslneWydrukiOperatora.Remove(klucz);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a click on an operator's availability checkbox, for all checked nodes or else
        /// for the focused node. Removing availability also removes a default.
        /// </summary>
        private void uxOperatorzyDostepny_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (uxOperatorzy_PersonalizacjaListGrid.CurrentItem == null)
                return;

            DataRow operatorRow = (DataRow)uxOperatorzy_PersonalizacjaListGrid.CurrentItem;
            int opeId = (int)operatorRow["ope_opeid"];
            if (_zaznaczoneWezly.Count > 0)
            {
                DataTable drzewo = (DataTable)uxTree.DataSource;
                foreach (int id in _zaznaczoneWezly)
                {
                    DataRow zaznaczony = drzewo.Select("id=" + id.ToString())[0];
                    DataRow[] ustawienie = _ustawieniaPersonalizacji.Select(FiltrUstawien((int)zaznaczony["procid"], (int)zaznaczony["kontid"], (bool)zaznaczony["std"], (int)zaznaczony["zesid"], (int)zaznaczony["wydid"]) + " AND opeid=" + opeId.ToString());
                    bool dostepny = ((OpCheckBox)sender).Checked;
                    // Checked nodes whose setting has no availability value are skipped.
                    if (!(ustawienie[0]["dostepny"] is bool))
                        continue;

                    // zmodyfikowany is toggled on each real change, so it shows whether the value
                    // now differs from the loaded one. Blocking and then unblocking leaves it
                    // false, and saving, which switches availability in the repository, then skips
                    // the row.
                    if ((bool)ustawienie[0]["dostepny"] != dostepny)
                    {
                        ustawienie[0]["zmodyfikowany"] = !(bool)ustawienie[0]["zmodyfikowany"];
                        _personalizacjaZmodyfikowana = true;
                    }
                    ustawienie[0]["dostepny"] = dostepny;
                    if (!dostepny && CzyDomyslny(ustawienie[0]))
                    {
                        ustawienie[0]["domyslny"] = false;
                        ustawienie[0]["zmodyfikowanyDomyslnosc"] = true;
                    }
                }
            }
            else
            {
                TreeListNode wezel = uxPersonalizacjaTreeList.FocusedNode;
                DataRow[] ustawienie = _ustawieniaPersonalizacji.Select(FiltrUstawien((int)wezel.GetValue("procid"), (int)wezel.GetValue("kontid"), (bool)wezel.GetValue("std"), (int)wezel.GetValue("zesid"), (int)wezel.GetValue("wydid")) + " AND opeid=" + opeId.ToString());
                // With no checked nodes, the stored value is flipped instead of being read from
                // the checkbox.
                ustawienie[0]["dostepny"] = !(bool)ustawienie[0]["dostepny"];
                ustawienie[0]["zmodyfikowany"] = !(bool)ustawienie[0]["zmodyfikowany"];
                _personalizacjaZmodyfikowana = true;
                if (!(bool)ustawienie[0]["dostepny"] && CzyDomyslny(ustawienie[0]))
                {
                    ustawienie[0]["domyslny"] = false;
                    ustawienie[0]["zmodyfikowanyDomyslnosc"] = true;
                }
            }

            // Runs the focus and multi-selection handlers directly so the grid shows the new
            // state, then redraws the icons.
            uxPersonalizacjaTreeList_FocusedNodeChanged(null, new FocusedNodeChangedEventArgs(null, uxPersonalizacjaTreeList.FocusedNode));
            uxPersonalizacjaTreeList_MultiSelectionChanged(null, null);
            OdswiezIkonyPersonalizacji();
        }

        /// <summary>
        /// Returns the code from ZapytajOZapisPersonalizacji; OnClosing acts only on 1 (cancel).
        /// </summary>
        public int AnulowaniePersnonalizacji()
        {
            return ZapytajOZapisPersonalizacji(OptimaMessageId.ZapisacZmianyPersonalizacjiWydrukow);
        }

        /// <summary>
        /// Prompt used when the tree structure has changed. After saving or discarding (2 or 3),
        /// the tree copy, cache and dictionary are dropped and operators reload on the next visit.
        /// With no changes (0), only the tree copy and cache are dropped. On cancel (1) nothing is
        /// reset.
        /// </summary>
        public int AnulowaniePersnonalizacjiZmianaStruktury()
        {
            int wynik = ZapytajOZapisPersonalizacji(OptimaMessageId.ZapisacZmianyPersonalizacjiWydrukowZmianaStruktury);
            if (wynik > 1)
            {
                uxPersonalizacjaTreeList.DataSource = null;
                _ustawieniaPersonalizacji = null;
                _domyslneWydrukiOperatora = null;
                _pierwszeWczytaniePersonalizacji = true;
            }
            else if (wynik == 0)
            {
                uxPersonalizacjaTreeList.DataSource = null;
                _ustawieniaPersonalizacji = null;
            }
            return wynik;
        }

        /// <summary>
        /// Pyta o zapis zmian personalizacji. Zwraca 0 gdy brak zmian, 1 gdy anulowano, 2 gdy zapisano, 3 gdy odrzucono zmiany.
        /// </summary>
        private int ZapytajOZapisPersonalizacji(OptimaMessageId messageId)
        {
            // Any answer other than Yes or Cancel discards the cached rows and the logged-in
            // operator's defaults, so the next visit to the tab reloads them from the repository.
            if (!_personalizacjaZmodyfikowana)
                return 0;

            ViewResult wynik = _presenter.Context.MessageShower.ShowMessage(messageId);
            if (wynik == ViewResult.Yes)
            {
                ZapiszUstawieniaPersonalizacji();
                return 2;
            }
            else if (wynik == ViewResult.Cancel)
            {
                return 1;
            }
            else
            {
                _personalizacjaZmodyfikowana = false;
                _ustawieniaPersonalizacji.Rows.Clear();
                _domyslneWydrukiOperatora.Clear();
                return 3;
            }
        }

        /// <summary>
        /// Writes the cached changes through the repository and then empties the cache, so the next
        /// visit to the tab rebuilds it from stored data.
        /// </summary>
        public void ZapiszUstawieniaPersonalizacji()
        {
            // Defaults switched off are written before defaults switched on, so the repository
            // receives the clearing of an old default ahead of the new one.
            foreach (DataRow row in _ustawieniaPersonalizacji.Select("zmodyfikowanyDomyslnosc=true AND domyslny=false"))
                ZapiszDomyslnosc(row);

            foreach (DataRow row in _ustawieniaPersonalizacji.Select("zmodyfikowanyDomyslnosc=true AND domyslny=true"))
                ZapiszDomyslnosc(row);

            // Each row marked zmodyfikowany gets one availability switch: for the printout within
            // its set when wydid is positive, otherwise for the set.
            foreach (DataRow row in _ustawieniaPersonalizacji.Select("zmodyfikowany=true"))
            {
                ZestawWydrukow zestaw = new ZestawWydrukow((bool)row["std"], (int)row["zesid"], _presenter.Repozytorium);
                if ((int)row["wydid"] > 0)
                    _presenter.Repozytorium.PrzestawDostepnoscWydrukuDlaOperatora(zestaw, new Wydruk((bool)row["std"], (int)row["wydid"], _presenter.Repozytorium), (int)row["opeid"]);
                else
                    _presenter.Repozytorium.PrzestawDostepnoscZestawuWydrukowDlaOperatora(zestaw, (int)row["opeid"]);
            }

            // The dictionary is cleared rather than replaced, because the data source holds the
            // same instance.
            _ustawieniaPersonalizacji.Rows.Clear();
            _domyslneWydrukiOperatora.Clear();
            _personalizacjaZmodyfikowana = false;
        }

        /// <summary>
        /// Builds the set attachment for the row's procedure and context and the printout
        /// attachment within that set, then passes both with the operator id to the repository.
        /// </summary>
        private void ZapiszDomyslnosc(DataRow row)
        {
            bool std = (bool)row["std"];
            int zesId = (int)row["zesid"];
            PodlaczenieZestawuWydrukow podlaczenieZestawu = new PodlaczenieZestawuWydrukow((int)row["procid"], (int)row["kontid"], new ZestawWydrukow(std, zesId, _presenter.Repozytorium), _presenter.Repozytorium, false);
            PodlaczenieWydruku podlaczenieWydruku = new PodlaczenieWydruku(new ZestawWydrukow(std, zesId, _presenter.Repozytorium), new Wydruk(std, (int)row["wydid"], _presenter.Repozytorium), _presenter.Repozytorium, false);
            _presenter.Repozytorium.PrzestawDomyslnoscPodlaczeniaWydrukuDlaOperatora(podlaczenieZestawu, podlaczenieWydruku, (int)row["opeid"]);
        }

        /// <summary>
        /// Saves and then closes. Saving clears the change flag, so OnClosing finds nothing to ask
        /// about and the window closes.
        /// </summary>
        private void uxZapiszPersonalizacja_Click(object sender, EventArgs e)
        {
            ZapiszUstawieniaPersonalizacji();
            Close();
        }

        #endregion

        /// <summary>
        /// Attached only for administrators. Over a personalization tree cell, it describes the
        /// node's icon for the operator selected in the grid; there is no tooltip without a
        /// selected operator or an icon value.
        /// </summary>
        void uxPersonalizacjaToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl is TreeList)
            {
                TreeList tree = (TreeList)e.SelectedControl;
                TreeListHitInfo hitInfo = tree.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.HitInfoType == HitInfoType.Cell)
                {
                    object info = new TreeListCellToolTipInfo(hitInfo.Node, hitInfo.Column, null);
                    string operatorCode = "";
                    if (uxOperatorzy_PersonalizacjaListGrid.CurrentItem == null)
                        return;
                    DataRow operatorRow = (DataRow)uxOperatorzy_PersonalizacjaListGrid.CurrentItem;
                    operatorCode = (string)operatorRow["Ope_Kod"];

                    if (hitInfo.Node.GetValue("icon") == null)
                        return;
                    int k = (int)hitInfo.Node.GetValue("icon");
                    if (k == 12)
                        e.Info = new ToolTipControlInfo(info, string.Format(Wydruki_Resources.Ten_wydruk_jest_dostępny_i_domyślny_dla_operatora_0, operatorCode));
                    else if (k == 11)
                        e.Info = new ToolTipControlInfo(info, string.Format(Wydruki_Resources.Ten_wydruk_jest_dostępny_dla_operatora_0, operatorCode));
                    else if (k == 10)
                        e.Info = new ToolTipControlInfo(info, string.Format(Wydruki_Resources.Ten_wydruk_jest_zablokowany_dla_operatora_0, operatorCode));
                }
            }
        }
        /// <summary>
        /// Attached only for administrators. Over a main tree cell whose tag is a
        /// PodlaczenieWydrukuNaDrzewie with DomyslnyOpe0 set, it shows the default message; any
        /// other cell clears the tooltip.
        /// </summary>
        void uxTreeToolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl is TreeList)
            {
                TreeList tree = (TreeList)e.SelectedControl;
                TreeListHitInfo hitInfo = tree.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.HitInfoType == HitInfoType.Cell)
                {
                    object info = new TreeListCellToolTipInfo(hitInfo.Node, hitInfo.Column, null);
                    PodlaczenieWydrukuNaDrzewie nodeTag = hitInfo.Node.GetValue("tag") as PodlaczenieWydrukuNaDrzewie;
                    if (nodeTag != null && nodeTag.DomyslnyOpe0)
                    {
                        e.Info = new ToolTipControlInfo(info, Wydruki_Resources.ten_wydruk_jest_domyślny_dla_operatorów_bez_indywidualnie_ustawionego_wydruku_domyślnego);
                    }
                    else
                        e.Info = null;
                }
            }
        }
    }
}
