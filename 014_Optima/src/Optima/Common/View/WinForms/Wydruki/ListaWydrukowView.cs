/*
 * Shows a tree of printouts, printout sets and procedures, and lets the user add, edit, delete,
 * attach, detach, search and test-run them. The constructor builds a KonfiguracjaWydrukowPresenter
 * and a WydrukiTreeList helper that owns the tree; most button handlers only forward to that
 * helper. On Shown the tree is initialised and loaded, then focus changes drive which buttons are
 * enabled, based on node type, the node's standard flag and supervisor mode. InitLista opens the
 * form for browsing; InitPodlaczeniaLista opens it for choosing, and there Akceptuj stores the
 * chosen object, raises zaakceptowanoPodlaczenie and closes. The test button loads a printout and
 * runs it to preview, asking for dynamic parameters in a dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Data.ExpressionEditor;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Presenters;
using DevExpress.XtraEditors;
using Optima.Common.View.Wydruki;
using Optima.Common.View.WinForms.Properties;
using DevExpress.XtraTreeList.Nodes;

namespace Optima.Common.View.WinForms.Wydruki     
{
    [Procedure(ProcedureId.WydrukowanieDokumentow)]
    [View(ViewId.KonfiguracjaWydrukow)]
    public partial class ListaWydrukowView : OpForm, IKonfiguracjaWydrukowView, IListaWydrukowView
    {
        /// <summary>
        /// Set by uxAkceptuj_Click and read through the element property. It holds the Wydruk of a
        /// PodlaczenieWydruku tag, or a Wydruk or ZestawWydrukow tag itself. It is null until
        /// something is accepted.
        /// </summary>
        private Object Wybor;  //element wybrany do wydruku lub drukowania
        /// <summary>
        /// Raised by uxAkceptuj_Click right before Close. It is invoked directly, so a subscriber
        /// must be attached before accept can run in selection mode.
        /// </summary>
        public event EventHandler zaakceptowanoPodlaczenie;

        // presenter
        private KonfiguracjaWydrukowPresenter Presenter = null;

        /// <summary>
        /// ProcID, KontID and typEdycji are copied from the constructor's args.
        /// </summary>
        private ProcedureId ProcID = 0;
        private int KontID = 0;
        private Logic.Wydruki.RodzajeWydrukow typEdycji;
        /// <summary>
        /// DynamicVariables and checkedIDs come from the constructor's args and are passed
        /// unchanged to Wydruk.Wykonaj on a test run.
        /// </summary>
        private IDictionary<string, DynamicVariable> DynamicVariables;
        private IList<object> checkedIDs;

        private ViewContext ViewContext;

        /// <summary>
        /// The print view given to the constructor; it is handed both to WydrukiTreeList and to
        /// Wydruk.Wykonaj.
        /// </summary>
        private IPrintView IPrintView;
        /// <summary>
        /// Owns tree initialisation, loading, node queries and the
        /// add/edit/delete/attach/detach/search actions that the buttons forward to.
        /// </summary>
        private WydrukiTreeList wydrukiTreeList;

        #region Flagi zachowania sie ListyWydrukow

        /// <summary>
        /// True only when InitPodlaczeniaLista got a null set. Accept is then offered on set nodes
        /// and never on printout or other nodes.
        /// </summary>
        private bool pusteLista = false;
        /// <summary>
        /// True for browsing (the default and InitLista), false for selection
        /// (InitPodlaczeniaLista). While true, Akceptuj stays disabled and its click handler
        /// returns at once.
        /// </summary>
        private bool ignorowac_uStringPropertyProvider_ZapisZmian = true;
        /// <summary>
        /// The Standardowy flag of the set given to InitPodlaczeniaLista. Accept on a printout node
        /// needs the node's standard flag to equal it.
        /// </summary>
        private bool czyStandardowe = false;
        #endregion
        #region eventy
        /// <summary>
        /// Kept so a test run can copy filters, sorting, keys and GenRap settings onto the printout
        /// and pass its copy manager and script runner initializer.
        /// </summary>
        PrintoutsContextEventArgs args1;

        #endregion
        private KonfiguracjaWydrukowView konfiguracjaWydrukow_Parent = null;

        /// <summary>
        /// Konstruktor na potrzeby VSa - nie używać
        /// </summary>
        public ListaWydrukowView()
        {
            // Leaves Presenter and wydrukiTreeList null, so any handler that uses them would fail
            // on a form built this way.
            InitializeComponent();
            Presenter = null;
            DynamicVariables = null;
            checkedIDs = null;

            pusteLista = false;
            ignorowac_uStringPropertyProvider_ZapisZmian = true;
            czyStandardowe = false;
        }

        /// <summary>
        /// Konstruktor właściwy dla formularza
        /// </summary>
        /// <param name="context">Kontekst</param>
        /// <param name="args">Argumenty</param>
        public ListaWydrukowView(ViewContext context, PrintoutsContextEventArgs args, global::Optima.Common.Logic.Wydruki.IPrintView PrintView)
            : base(context)
        {
            InitializeComponent();
            Presenter = null;
            DynamicVariables = null;
            checkedIDs = null;
            pusteLista = false;
            ignorowac_uStringPropertyProvider_ZapisZmian = true;
            czyStandardowe = false;


            this.ViewContext = context;
            // The cast requires args to be an AnalysesAndPrintoutsContextEventArgs at run time;
            // any other PrintoutsContextEventArgs throws InvalidCastException here.
            this.ProcID = ((AnalysesAndPrintoutsContextEventArgs)args).ProcedureID;
            this.KontID = ((AnalysesAndPrintoutsContextEventArgs)args).ContextID;
            this.DynamicVariables = ((AnalysesAndPrintoutsContextEventArgs)args).DynamicVariables;
            this.checkedIDs = ((AnalysesAndPrintoutsContextEventArgs)args).CheckedIDs;
            this.typEdycji = args.PrintoutsKinds;
            this.IPrintView = PrintView;
            this.args1 = args;

            // presentera
            Presenter = new KonfiguracjaWydrukowPresenter(this, args);
            Presenter.TrybLista = true;
            // The helper gets the tree, its single column, the progress bar and the loading label,
            // so it reports loading progress itself. The tree is not loaded here but in
            // ListaWydrukow_Shown.
            this.wydrukiTreeList = new WydrukiTreeList(uxTree, Presenter, Context, this, uxProgressBar, uxWczytywanie, args, uxNazwa_Kol, this.IPrintView);
            this.wydrukiTreeList.ZamknietoFormularz += new EventHandler(WydrukiTreeList_ZamknietoFormularz);
        }

        /// <summary>
        /// Returns keyboard focus to the tree after the helper reports a closed window;
        /// uxWykonaj_Click also calls it after a test run.
        /// </summary>
        void WydrukiTreeList_ZamknietoFormularz(object sender, EventArgs e)
        {
            this.uxTree.Focus();
        }

        #region IListaWydrukow Members
        /// <summary>
        /// Sets icon, title, tooltips and status messages for the printouts mode. Three
        /// SetStatusMessage calls target uxDodaj in turn; each replaces the previous one, so
        /// Dodaj_format_wydruku is what remains.
        /// </summary>
        public void UstawOknoWydrukow() //od razu ustawiona lista wydrukow
        {
            this.Icon = global::Optima.Common.View.WinForms.Properties.Resources.iPrint32;
            this.Text = Wydruki_Resources.Lista_wydruków;
            uxStatusMessageProvider.SetStatusMessage(this, Wydruki_Resources.Konfiguracja_wydruków);
            uxPodlaczone.ToolTip = Wydruki_Resources.Pokazuj_tylko_wypełnione_konteksty_i_procedury_na_tym_panelu;
            uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Pokazuj_tylko_wypełnione_konteksty_i_procedury_na_tym_panelu);
            uxNiepodlaczone.ToolTip = Wydruki_Resources.Ogranicz_wyświetlanie_na_tym_panelu_tylko_do_bieżącej_procedury;
            uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Ogranicz_wyświetlanie_na_tym_panelu_tylko_do_bieżącej_procedury);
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
            uxNazwa_Kol.Caption = Wydruki_Resources.Wydruki;
            // Unlike the functions mode, the column field name here is a fixed string, not a
            // localized resource.
            uxNazwa_Kol.FieldName = "Wydruki";

        }
        /// <summary>
        /// Same layout as UstawOknoWydrukow but with texts for additional functions and
        /// set-oriented attach/detach texts. The last status message on uxDodaj is
        /// Dodaj_funkcję_dodatkową.
        /// </summary>
        public void UstawOknoFunkcjiDodatkowych()
        {
            this.Icon = global::Optima.Common.View.WinForms.Properties.Resources.iRpttoo32;
            this.Text = Wydruki_Resources.Lista_funkcji_dodatkowych;
            uxStatusMessageProvider.SetStatusMessage(this, Wydruki_Resources.Konfiguracja_funkcji_dodatkowych);
            uxPodlaczone.ToolTip = Wydruki_Resources.Pokazuj_tylko_wypełnione_konteksty_i_procedury_na_tym_panelu;
            uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Pokazuj_tylko_wypełnione_konteksty_i_procedury_na_tym_panelu);
            uxNiepodlaczone.ToolTip = Wydruki_Resources.Ogranicz_wyświetlanie_na_tym_panelu_tylko_do_bieżącej_procedury;
            uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Ogranicz_wyświetlanie_na_tym_panelu_tylko_do_bieżącej_procedury);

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
            uxNazwa_Kol.Caption = Wydruki_Resources.Funkcje_dodatkowe;
            uxNazwa_Kol.FieldName = Wydruki_Resources.Funkcje_dodatkowe;

        }

        #endregion

        #region IKonfiguracjaWydrukow Members
        /// <summary>
        /// Removes the focused node from the tree control.
        /// </summary>
        public void UsunZaznaczonyWezel()
        {
            uxTree.DeleteNode(uxTree.FocusedNode);
        }

        public void OdswiezZaznaczonyWezel()
        {
            wydrukiTreeList.OdswiezWezel();
        }

        public void OdswiezZaznaczonyWezel(Int32[] wezel)
        {
            wydrukiTreeList.OdswiezWezel(wezel);
        }

        /// <summary>
        /// Reloads the whole tree through the helper, unlike the two methods above, which refresh
        /// one node.
        /// </summary>
        public void OdswiezDrzewo()
        {
            wydrukiTreeList.LoadTree();
        }

        /// <summary>
        /// Wired in the designer to the form's KeyDown, so key handling for the tree lives in the
        /// helper.
        /// </summary>
        public void uxTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            wydrukiTreeList.uxTree_KeyDown(sender, e);
        }

        public void uxTree_KeyUp(object sender, KeyEventArgs e)
        {
            wydrukiTreeList.uxTree_KeyUp(sender, e);
        }


        #endregion
        #region Metody, zdarzenia formularza

        /// <summary>
        /// The order matters: drzewoInit runs before LoadTree, and the initial button state is set
        /// by a direct call, because FocusedNodeChanged is only subscribed afterwards. Node focus
        /// changes made while loading therefore do not run the button logic.
        /// </summary>
        private void ListaWydrukow_Shown(object sender, System.EventArgs e)
        {
            this.Refresh();
            this.Focus();
            wydrukiTreeList.drzewoInit();
            wydrukiTreeList.LoadTree();
            uxTree_focusedNodeChanged(uxTree.FocusedNode);
            {
                // The helper's context-menu delete reuses UsunElement, so it asks for the same
                // confirmation as the button.
                wydrukiTreeList.MenuUsun += new EventHandler(UsunElement);
                uxTree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(uxTree_focusedNodeChanged);
            }

            uxTree.Focus();
        }

        /// <summary>
        /// Enables buttons and sets texts from the node type. None disables all of them. Wydruk and
        /// ZestawWydrukow nodes are limited by the standard flag unless in supervisor mode. Every
        /// other type enables only Dodaj, and Procedura additionally enables test, edit and
        /// sometimes delete.
        /// </summary>
        void uxTree_focusedNodeChanged(TreeListNode FocusedNode)
        {
            TypWezlaWydruk _typWezla = wydrukiTreeList.PobierzTypWezla(FocusedNode);
            if (_typWezla == TypWezlaWydruk.None)
            {
                uxAkceptuj.Enabled = false;
                uxDodaj.Enabled = false;
                uxEdytuj.Enabled = false;
                uxPodlacz.Enabled = false;
                uxOdlacz.Enabled = false;
                uxUsun.Enabled = false;
                uxTest.Enabled = false;
            }
            else if (_typWezla == TypWezlaWydruk.Wydruk || _typWezla == TypWezlaWydruk.ZestawWydrukow)
            {
                if (_typWezla == TypWezlaWydruk.Wydruk)
                {
                    // Accept on a printout needs selection mode, a non-null set and matching
                    // standard flags. Example: set Standardowy true, node standard false, so
                    // accept stays disabled. The check reads uxTree.FocusedNode rather than the
                    // parameter.
                    if (!pusteLista && !ignorowac_uStringPropertyProvider_ZapisZmian && wydrukiTreeList.PobierzStandardowaWezla(uxTree.FocusedNode) == czyStandardowe)
                        uxAkceptuj.Enabled = true;
                    else
                        uxAkceptuj.Enabled = false;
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

                    // Attach and detach are allowed on non-standard printouts, or on any printout
                    // in supervisor mode.
                    if (!wydrukiTreeList.PobierzStandardowaWezla(FocusedNode) || Presenter.SupervisorMode)
                    {
                        uxPodlacz.Enabled = true;
                        uxOdlacz.Enabled = true;
                    }
                    else
                    {
                        uxPodlacz.Enabled = false;
                        uxOdlacz.Enabled = false;
                    }
                    uxTest.Enabled = true;
                }
                else
                {
                    // On a set node, accept is enabled only in selection mode when no set was
                    // passed (pusteLista true).
                    if (pusteLista && !ignorowac_uStringPropertyProvider_ZapisZmian)
                        uxAkceptuj.Enabled = true;
                    else
                        uxAkceptuj.Enabled = false;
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
                    // Detach is disabled on set nodes whatever the standard flag or mode.
                    uxOdlacz.Enabled = false;

                    if (!wydrukiTreeList.PobierzStandardowaWezla(FocusedNode) || Presenter.SupervisorMode)
                    {
                        uxPodlacz.Enabled = true;
                    }
                    else
                    {
                        uxPodlacz.Enabled = false;
                    }
                    uxTest.Enabled = false;
                }
                // The same non-standard-or-supervisor rule governs Dodaj and Usun for both
                // printouts and sets, while Edytuj is always enabled for them.
                if (!wydrukiTreeList.PobierzStandardowaWezla(FocusedNode) || Presenter.SupervisorMode)
                {
                    uxDodaj.Enabled = true;
                    uxUsun.Enabled = true;
                }
                else
                {
                    uxDodaj.Enabled = false;
                    uxUsun.Enabled = false;
                }
                uxEdytuj.Enabled = true;
            }
            else
            {
                // Covers every node type except None, Wydruk and ZestawWydrukow. All buttons are
                // reset first and Dodaj is offered with the unattached-printout tooltip.
                if (!pusteLista && !ignorowac_uStringPropertyProvider_ZapisZmian && wydrukiTreeList.PobierzStandardowaWezla(uxTree.FocusedNode) == czyStandardowe)
                    uxAkceptuj.Enabled = true;
                else
                    uxAkceptuj.Enabled = false;
                uxDodaj.ToolTip = Wydruki_Resources.Dodaj_niepodłączony_wydruk;
                uxStatusMessageProvider.SetStatusMessage(uxDodaj, Wydruki_Resources.Dodaj_niepodłączony_wydruk);
                uxEdytuj.Enabled = false;
                uxDodaj.Enabled = true;
                uxUsun.Enabled = false;
                uxOdlacz.Enabled = false;
                uxPodlacz.Enabled = false;
                uxTest.Enabled = false;
                if (_typWezla == TypWezlaWydruk.Procedura)
                {
                    uxTest.Enabled = true;
                    uxEdytuj.Enabled = true;
                    // On a procedure node, delete is allowed only in supervisor mode or when the
                    // node is not standard; otherwise it keeps the disabled state set above.
                    if (Presenter.SupervisorMode || !wydrukiTreeList.PobierzStandardowaWezla(FocusedNode))
                        uxUsun.Enabled = true;
                }
            }

        }


        /// <summary>
        /// The designer also gives this button DialogResult.Cancel and makes it the form's
        /// CancelButton, so Escape reaches the same close.
        /// </summary>
        private void uxCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A null node is ignored, so the buttons keep the state they had for the previous node.
        /// </summary>
        protected void uxTree_focusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                uxTree_focusedNodeChanged(e.Node);
            }
        }
        #endregion

        private void uxDodaj_Click(object sender, EventArgs e)
        {
            wydrukiTreeList.Dodaj(sender, e);
        }

        /// <summary>
        /// Shared by the Usun button and the helper's MenuUsun event. Nothing is deleted unless the
        /// confirmation message returns a positive result.
        /// </summary>
        private void UsunElement(object sender, EventArgs e)
        {
            DialogResult result=ViewManager.ShowMessage(OptimaMessageId.DeleteInformationAboutObject);
            if (result.IsPositive())
            {
                wydrukiTreeList.UsunElement(sender, e);
            }
        }

        private void uxEdytuj_Click(object sender, EventArgs e)
        {
            wydrukiTreeList.OtworzOknoEdycji(sender, e);
        }

        private void uxOdlacz_Click(object sender, EventArgs e)
        {
            wydrukiTreeList.OdlaczZaznaczony(sender, e);
        }

        private void uxPodlacz_Click(object sender, EventArgs e)
        {
            wydrukiTreeList.Podlacz(sender, e);
        }

        private void uxSzukaj_Click(object sender, EventArgs e)
        {
            wydrukiTreeList.OtworzOknoSzukania(sender, e);
        }

        /// <summary>
        /// Test-runs the focused node's printout. An id below 1 returns without doing anything.
        /// Otherwise the printout is built with a new repository, fully loaded, run to preview, and
        /// focus goes back to the tree.
        /// </summary>
        private void uxWykonaj_Click(object sender, EventArgs e)
        {
            int wydId = wydrukiTreeList.PobierzWydIdWezla();
            bool standardowy = wydrukiTreeList.PobierzStandardowaWezla();
            if (wydId < 1)
                return;

            Wydruk w = new Wydruk(standardowy, wydId, new RepozytoriumWydrukow());
            w.LadujDaneKompletne(false);
            WykonajWydruk(w);
            WydrukiTreeList_ZamknietoFormularz(sender, e);
        }
        /// <summary>
        /// Wykonaj wydruk
        /// </summary>
        /// <param name="wydruk"></param>
        private void WykonajWydruk(Wydruk wydruk)
        {
            // The test run always targets the preview device type.
            var urzadzenieWydruku = new UrzadzenieWydruku(UrzadzenieWydrukuTyp.Podglad);

            if (urzadzenieWydruku == null)
                return;
            // Defaults from args1 are applied before the parameter handler is attached and before
            // the run starts.
            UstawParametryWydruku(wydruk); // ustaw parametry domyślne wydruku
            // The handler is attached only for this run. The later removal with a new delegate
            // works because C# delegates compare equal by target and method.
            wydruk.UstawParametryWydrukuEvent += new EventHandler<Wydruk.ParametryWydrukuEventArgs>(lwfKonfiguracjaWydrukow_UstawParametryWydrukuEvent);
            
            string status = wydruk.Rodzaj == RodzajWydruku.FunkcjaDodatkowa ? Wydruki_Resources.Wykonywanie_funkcji_dodatkowej : Wydruki_Resources.Wykonywanie_wydruku;
            // The status text depends on whether the printout is an additional function. The run
            // happens inside StartOpenWait.
            Presenter.Context.LogManager.StartOpenWait(status, () => wydruk.Wykonaj(urzadzenieWydruku, DynamicVariables, checkedIDs, args1.SavePrintoutCopyManager, args1.ScriptRunnerInitializer, IPrintView));
            
            wydruk.UstawParametryWydrukuEvent -= new EventHandler<Wydruk.ParametryWydrukuEventArgs>(lwfKonfiguracjaWydrukow_UstawParametryWydrukuEvent);
        }

        /// <summary>
        /// Shows the dynamic-parameters dialog modally and reports e.Wynik true only when it closes
        /// with OK. The using block disposes the dialog afterwards.
        /// </summary>
        private void lwfKonfiguracjaWydrukow_UstawParametryWydrukuEvent(object sender, Wydruk.ParametryWydrukuEventArgs e)
        {
            using (ParametryDynamiczneWydrukow lwfParametryOkno = new ParametryDynamiczneWydrukow(this.Context, e.Wydruk, e.ParametryDynamiczne, e.ZmienneDynamiczne, (IList<object>)e.Zaznaczenia))
            {
                lwfParametryOkno.ShowDialog();
                e.Wynik = lwfParametryOkno.DialogResult == DialogResult.OK;
            }
        }

        /// <summary>
        /// Copies the caller's filters, sort order, key settings, window type, extra info and
        /// GenRap security settings from args1 onto the printout.
        /// </summary>
        private void UstawParametryWydruku(Wydruk wydruk)
        {
            wydruk.FiltrAplikacji = args1.ApplicationFilter;
            wydruk.FiltrWymuszany = args1.ForcedFilter;
            wydruk.SortowanieAplikacji = args1.ApplicationSortOrder;
            wydruk.KluczeWBazieKonfig = args1.KeysInConfigDB;
            wydruk.KolumnyKlucza = args1.KeyColumns;
            wydruk.NazwaKolumnyKluczaGlownego = args1.MainKeyColumnName;
            wydruk.ZapytanieOKlucze = args1.KeysSQLExpresion;
            wydruk.TypOkna = args1.WindowType;
            wydruk.InfoDod = args1.AddInfo;
            wydruk.GenRapReportType = args1.GenRapReportType;
            wydruk.GenRapNewReportInitObjects = args1.GenRapNewReportInitObjects;
            wydruk.GenRapContextAttribute = args1.GenRapContextAttribute;
            wydruk.GenRapSecurityAccessibleAttributes = args1.GenRapSecurityAccessibleAttributes;
            wydruk.GenRapSecurityForbiddenObjects = args1.GenRapSecurityForbiddenObjects;
            wydruk.GenRapSecurityObligatoryFilters = args1.GenRapSecurityObligatoryFilters;
        }

        /// <summary>
        /// Puts the form in browsing mode, with accept disabled, before the presenter prepares the
        /// list.
        /// </summary>
        public void InitLista(int ProcId, int kontId, ZestawWydrukow zestaw)
        {
            ignorowac_uStringPropertyProvider_ZapisZmian = true;
            Presenter.PrzygotujLista(ProcId, kontId, zestaw, this);
        }

        /// <summary>
        /// Puts the form in selection mode. A null set gives pusteLista true, so only set nodes can
        /// be accepted. A non-null set records its Standardowy flag for matching. On a null set
        /// czyStandardowe keeps its previous value.
        /// </summary>
        public void InitPodlaczeniaLista(int ProcId, int kontId, ZestawWydrukow zestaw)
        {
            ignorowac_uStringPropertyProvider_ZapisZmian = false;
            if (zestaw == null)
                pusteLista = true;
            else
            {
                pusteLista = false;
                czyStandardowe = zestaw.Standardowy;
            }
            Presenter.PrzygodujPodlaczenieLista(ProcId, kontId, zestaw, this);
        }

        /// <summary>
        /// Needs a focused node, since FocusedNode is dereferenced without a check. A tag of any
        /// other type leaves Wybor at its previous value, and the event is still raised before
        /// closing.
        /// </summary>
        private void uxAkceptuj_Click(object sender, EventArgs e)
        {
            if (ignorowac_uStringPropertyProvider_ZapisZmian)
                return;

            if (uxTree.FocusedNode.GetValue("tag") is PodlaczenieWydruku)
            {
                Wybor = ((PodlaczenieWydruku)uxTree.FocusedNode.GetValue("tag")).Wydruk;
            }
            if (uxTree.FocusedNode.GetValue("tag") is Wydruk || uxTree.FocusedNode.GetValue("tag") is ZestawWydrukow)
            {
                Wybor = uxTree.FocusedNode.GetValue("tag");
            }
            this.zaakceptowanoPodlaczenie(this, new EventArgs());
            this.Close();
        }
        /// <summary>
        /// INTERFEJS: element wybrany do wydruku lub drukowania
        /// </summary>
        public Object element
        {
            get { return Wybor; }
        }

        /// <summary>
        /// Plain stored reference to a parent configuration view; the form does not read it itself.
        /// </summary>
        public KonfiguracjaWydrukowView KonfiguracjaWydrukow_Parent
        {
            get
            {
                return konfiguracjaWydrukow_Parent;
            }
            set
            {
                konfiguracjaWydrukow_Parent = value;
            }
        }
        /// <summary>
        /// Each toggle of either filter checkbox is passed straight to the presenter.
        /// </summary>
        private void uxPodlaczone_CheckedChanged(object sender, EventArgs e)
        {
            this.Presenter.ZmienionoPodlaczoneDoWezla(uxPodlaczone.Checked);
        }

        private void uxNiepodlaczone_CheckedChanged(object sender, EventArgs e)
        {
            this.Presenter.ZmienionoNiepodlacozneDoWezla(uxNiepodlaczone.Checked);
        }

        /// <summary>
        /// Setting Checked here raises uxPodlaczone_CheckedChanged when the value changes, which
        /// notifies the presenter in turn.
        /// </summary>
        public void uxPodlaczone_ustaw(Boolean val)
        {
            uxPodlaczone.Checked = val;
        }

        public void uxNiepodlaczone_ustaw(Boolean val)
        {
            uxNiepodlaczone.Checked = val;
        }
        /// <summary>
        /// Disables both filter checkboxes without changing their checked state.
        /// </summary>
        public void uxPodlaczeniaZablokuj()
        {
            uxNiepodlaczone.Enabled = false;
            uxPodlaczone.Enabled = false;
        }
        #region StartupContext

        /// <summary>
        /// Explicit IView implementation that forwards subscriptions to the form's own Load event.
        /// </summary>
        event EventHandler IView.Load
        {
            add
            {
                this.Load += value;
            }
            remove
            {
                this.Load -= value;
            }
        }

        bool IView.Visible
        {
            get
            {
                return Visible;
            }
        }
        /// <summary>
        /// Closes through the base form, the same close path used by Akceptuj and Cancel.
        /// </summary>
        void IView.Close()
        {
            base.Close();
        }
        #endregion
    }
}
