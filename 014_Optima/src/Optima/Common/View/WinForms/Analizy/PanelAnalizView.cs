/*
 * Shows a window with the analyses available to the user, the user's favourite analyses and the
 * dynamic parameters, and runs the chosen analysis in a modal results view. On load the presenter
 * supplies a procedure root node; it is turned into context and analysis nodes whose Tag holds the
 * logic object, and every later action (search, sort, favourites, execution) reads that Tag back
 * through the small get* helpers. Context nodes are filtered by license and operator settings
 * before they are added. Search options live in fields filled by a modal search dialog, and each
 * search walks the active tree from the focused node. The context menu items must exist before
 * InitOptionButton runs, which is why OnLoad calls AddUsefullPanel first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls.Ribbon;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.Services;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid;
using Optima.Common.View.WinForms.Common;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Utils.Svg;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Exceptions;
using DevExpress.XtraTreeList.Handler;
using Optima.Common.View.WinForms.Forms;

using PrezentacjaWynikowAnalizView = Priteno.Common.View.WinForms.Analizy.PrezentacjaWynikowAnalizView;
namespace Optima.Common.View.WinForms.Analizy
{
    [Optima.Common.Procedure(Optima.Common.ProcedureId.AnalizyPanelAnalizy)]
    [View(ViewId.PanelAnalizView)]

    public partial class PanelAnalizView : OpRibbonForm, Optima.Common.View.IPanelAnalizView
    {
        #region Fields
        /// <summary>
        /// Created only by the context constructor; the parameterless constructor leaves it null,
        /// so every method that loads or changes data needs the context constructor.
        /// </summary>
        private PanelAnalizPresenter _presenter;
        /// <summary>
        /// Passed with _analysesGroup to LadujWezelProcedury to choose which procedure tree is
        /// loaded.
        /// </summary>
        private Optima.Common.ProcedureId _procedureId;
        private int _analysesGroup;
        private ViewContext _context = null;

        /// <summary>
        /// Holds the same dictionary as the presenter's ZmienneDynamiczne; it fills the parameters
        /// tab and is passed to analysis execution, the results view and the configuration view.
        /// </summary>
        private IDictionary<string, DynamicVariable> _dynamicParameters = null;

        /// <summary>
        /// Set after an analysis is added to favourites so that the next switch to the favourites
        /// tab reloads that tree; cleared when the analyses tab is selected again.
        /// </summary>
        private bool _ignoreNextActivated = false;

        //MenuItem w menu kontekstowym
        private DevExpress.Utils.Menu.DXMenuItem uxDodajUlubione;
        /// <summary>
        /// Built by AddUsefullPanel; InitOptionButton dereferences these items, so they must exist
        /// before it is called.
        /// </summary>
        private DevExpress.Utils.Menu.DXMenuItem uxUsunUlubione;
        private DevExpress.Utils.Menu.DXMenuItem uxWykonajAnaliza;
        private DevExpress.Utils.Menu.DXMenuItem uxWykonajAnalizaUlubione;

        /// <summary>
        /// Context-menu copy item of the parameters tree, created in RefreshTreeParametry and
        /// enabled only on nodes that show a type.
        /// </summary>
        private DevExpress.Utils.Menu.DXMenuItem uxKopiuj;

        /// <summary>
        /// Text of the last search; an empty value makes F3 and the dialog's result skip searching.
        /// </summary>
        private string _tekst_wyszukanie = "";

        /// <summary>
        /// Search options read by validNodeFind; SetDefaultOptionSearch restores these defaults and
        /// the search dialog overwrites them.
        /// </summary>
        private bool uwzgledniajWielkoscLiteris = false;



        private bool uwzgledniajAnalizy = true;
        private bool uwzgledniajKonteksty = false;
        private bool uwzgledniajProcedury = false;
        private bool porownujCalaWartosc = false;
        /// <summary>
        /// When true, prawoAnalizyDlaUprawnienia skips the per-context license checks (the payroll
        /// lock on the sales register still applies).
        /// </summary>
        private bool _allAnalysisWindowMode = false;
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the presenter unset, so this instance cannot load trees or run analyses.
        /// </summary>
        public PanelAnalizView()
        {
            InitializeComponent();
            _presenter = null;
            _dynamicParameters = null;
            _ignoreNextActivated = false;
            _allAnalysisWindowMode = false;
        }

        /// <summary>
        /// Hides the built-in select, add, edit and delete menu items of both analysis trees, since
        /// these trees only browse and run analyses.
        /// </summary>
        public PanelAnalizView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            _context = context;
            uxTree.SelectItemMenuItem.Visible = false;
            uxTree.AddNewItemMenuItem.Visible = false;
            uxTree.EditItemMenuItem.Visible = false;
            uxTree.DeleteSelectedItemsMenuItem.Visible = false;
            uxTree.OptionsBehavior.AllowResetLayout = false;

            uxTreeUlubione.SelectItemMenuItem.Visible = false;
            uxTreeUlubione.AddNewItemMenuItem.Visible = false;
            uxTreeUlubione.EditItemMenuItem.Visible = false;
            uxTreeUlubione.DeleteSelectedItemsMenuItem.Visible = false;
            uxTreeUlubione.OptionsBehavior.AllowResetLayout = false;

            uxTreeParametry.OptionsBehavior.AllowResetLayout = false;

            _procedureId = Optima.Common.ProcedureId.AnalizyPanelAnalizy;
            _analysesGroup = 0;
            // The presenter must exist before _dynamicParameters and _allAnalysisWindowMode are
            // read from it.
            _presenter = new PanelAnalizPresenter(this);
            _dynamicParameters = _presenter.ZmienneDynamiczne;

            this.uxTabControl.SelectedPageChanged += uxTabControl_SelectedPageChanged;
            // Full-analysis mode is on when the login data selects the full analyses menu or the
            // presenter reports that only the analyses module is selected.
            this._allAnalysisWindowMode = _presenter.Context.LoginData.SelectedFullAnalisisMenu || _presenter.ZaznaczonoTylkoModulAnaliz();
        }
        #endregion

        /// <summary>
        /// Loads the complete analysis data, appends a node under parent with name and description
        /// and keeps the connection in Tag for later lookups. Image index 2 marks standard analyses
        /// and 1 the others. When focused is true the focus goes to the parent node, not to the new
        /// node.
        /// </summary>
        private TreeListNode InitNodeAnalysis(Optima.Common.View.WinForms.Controls.OpTreeList tree, PodlaczenieAnalizy analysis, TreeListNode parent, bool focused)
        {
            _presenter.LadujDaneKompletneAnalizy(analysis.Analiza);
            TreeListNode node = tree.AppendNode(null, parent);
            // Values are keyed by the column caption, so the first two columns must keep their
            // name and description order.
            node.SetValue((string)tree.Columns[0].Caption, analysis.Analiza.Nazwa);
            node.SetValue((string)tree.Columns[1].Caption, analysis.Analiza.Opis);
            node.Tag = analysis;

            if (analysis.Analiza.Standardowa)
                node.ImageIndex = 2;
            else
                node.ImageIndex = 1;

            if (focused)
            {
                tree.SetFocusedNode(parent);
            }
            return node;
        }

        //Dodawanie wszystkich elementow podrzednych dla kontekstu
        private void InitNodeCurrentContext(Optima.Common.View.WinForms.Controls.OpTreeList tree, Optima.Common.Logic.Analizy.DrzewoAnalizKontekst root, TreeListNode parent, int ret)
        {


            // Contexts the user may not see are skipped together with all their analyses.
            if (!prawoAnalizyDlaUprawnienia(root.Nazwa)) return;


            // The context node is always appended at the top level, whatever parent is passed in.
            TreeListNode node = tree.AppendNode(null, null);
            node.SetValue((string)tree.Columns[0].Caption, root.Nazwa);
            node.ImageIndex = 0;
            node.Tag = root;

            foreach (PodlaczenieAnalizy analysis in root.PodlaczeniaAnaliz)
            {
                InitNodeAnalysis(tree, analysis, node, false);
            }
            // Expanded at once so each context shows its analyses on load.
            node.ExpandAll();
        }

        /// <summary>
        /// Decides whether a context, identified by its display name, is shown. Each known context
        /// name is fetched from AnalizyWydrukiService and compared in turn, and the first match
        /// returns its license check; for example, the bank context is shown when either of its two
        /// license flags is present. A name that matches none returns false.
        /// </summary>
        private bool prawoAnalizyDlaUprawnienia(string nazwaKontekstu)
        {
            AnalizyWydrukiService awrSs = new AnalizyWydrukiService(_presenter.Context);


            //badanie blokady placowej
            if (nazwaKontekstu == awrSs.PobierzNazweKontekstu((int)ProcedureId.AnalizyPanelAnalizy, (int)Kontekst.RejestrSprzedazy)) //Kontekst Rejestr sprzedazy
                if (((CDNBase.IParametryOperatora)_presenter.Context.OptimaAccess.LoginInfo.OperatorParam).BlokadaPlac != 0) //jesli nie wylaczono blokady placowych to nie wyswietlac analiz dla rejestru VAT
                    return false;

            //wyjatek: obejscie braku konfiguracji analiz w logowaniu uzytkownika
            if (_allAnalysisWindowMode)
                return true;

            // From here on the result depends only on licenses; several contexts accept either of
            // two licenses.
            if (nazwaKontekstu == awrSs.PobierzNazweKontekstu((int)ProcedureId.AnalizyPanelAnalizy, (int)Kontekst.RejestrVAT))
                return _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_RVAT_S) || _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_RVAT);

            if (nazwaKontekstu == awrSs.PobierzNazweKontekstu((int)ProcedureId.AnalizyPanelAnalizy, (int)Kontekst.RejestrSprzedazy))
                return _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_SPRZEDAZ);

            if (nazwaKontekstu == awrSs.PobierzNazweKontekstu((int)ProcedureId.AnalizyPanelAnalizy, (int)Kontekst.Sprzedaz))
                return _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_WYN_SPRZEDAZY) || _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_WYN_KADR_S);

            if (nazwaKontekstu == awrSs.PobierzNazweKontekstu((int)ProcedureId.AnalizyPanelAnalizy, (int)Kontekst.Rozrachunki))
                return _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_ROZRACHUNKI);

            if (nazwaKontekstu == awrSs.PobierzNazweKontekstu((int)ProcedureId.AnalizyPanelAnalizy, (int)Kontekst.Kasa))
                return _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_KP);

            if (nazwaKontekstu == awrSs.PobierzNazweKontekstu((int)ProcedureId.AnalizyPanelAnalizy, (int)Kontekst.Bank))
                return _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_BANK) || _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_PLACE);

            if (nazwaKontekstu == awrSs.PobierzNazweKontekstu((int)ProcedureId.AnalizyPanelAnalizy, (int)Kontekst.Magazyn))
                return _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_MAG) || _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_MAG_S);

            if (nazwaKontekstu == awrSs.PobierzNazweKontekstu((int)ProcedureId.AnalizyPanelAnalizy, (int)Kontekst.Ksiegowosc))
                return _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_KSH) || _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_FIN);

            if (nazwaKontekstu == awrSs.PobierzNazweKontekstu((int)ProcedureId.AnalizyPanelAnalizy, (int)Kontekst.Bilans))
                return _presenter.Context.LicenseManager.HasLicense(Optima.Common.Licensing.License.U_MM_ANL_BILANS);
            // Unknown context names are hidden.
            return false;
        }

        /// <summary>
        /// Adds all contexts first and then the analyses attached directly to the procedure, both
        /// at the top level of the tree.
        /// </summary>
        private void InitNodeProcedure(Optima.Common.View.WinForms.Controls.OpTreeList tree, Optima.Common.Logic.Analizy.DrzewoAnalizProcedura root, TreeListNode parent)
        {


            foreach (DrzewoAnalizKontekst context in root.Konteksty)
            {
                InitNodeCurrentContext(tree, context, null, (int)root.ProcID);
            }

            foreach (PodlaczenieAnalizy analysis in root.PodlaczeniaAnaliz)
            {
                InitNodeAnalysis(tree, analysis, null, false);
            }

        }
        #region Operowanie na danych

        //Skopiowanie wartosci parametru do  schowka
        private void uxKopiuj_Click(object sender, EventArgs e)
        {
            // Copies the focused parameter's name and value.
            CopyParametersToClipboard();
        }

        private void uxTreeParametry_KeyDown(object sender, KeyEventArgs e)
        {
            // Copy is allowed only on variable rows; group rows have an empty type column.
            if (e.KeyData.IsCopyCell() && uxTreeParametry.FocusedNode != null && uxTreeParametry.FocusedNode.GetDisplayText(uxParametryTyp) != string.Empty)
            {
                CopyParametersToClipboard();
            }
        }

        /// <summary>
        /// With no focused node the focus moves to the first node of the analyses tree.
        /// </summary>
        protected void uxTreeParametry_focusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                InitUlubioneButton(e.Node);
            }
            else
            {
                uxTree.FocusedNode = uxTree.Nodes.FirstNode;
            }
        }





        //Kopiowanie do schowka
        private void CopyParametersToClipboard()
        {
            // Builds two lines: the parameter name, a newline, then its value.
            string tekstDoSchowka = uxTreeParametry.FocusedNode.GetDisplayText(uxParametryNazwa) +
                System.Environment.NewLine + uxTreeParametry.FocusedNode.GetDisplayText(uxParametryWartosc);
            Clipboard.SetText(tekstDoSchowka);
        }

        //Udostepnia przycisk kopiuj
        private void InitUlubioneButton(TreeListNode node)
        {
            // Does nothing until RefreshTreeParametry has created the copy item.
            if (uxKopiuj != null && node != null)
            {
                if (node.GetDisplayText(uxParametryTyp) != "")
                {
                    uxKopiuj.Enabled = true;
                }
                else
                {
                    uxKopiuj.Enabled = false;
                }
            }
        }



        /// <summary>
        /// Appends one variable row under its group node, with a type label taken from ValueType.
        /// Decimal and Integer share the number label, Undefined shows "-", and any other value
        /// type leaves the label empty, which keeps the copy item disabled on that row. Image index
        /// 3 marks variable rows.
        /// </summary>
        private void AddChildForListVar(DynamicVariable dynVar, TreeListNode prGrupNode)
        {
            TreeListNode node = uxTreeParametry.AppendNode(null, prGrupNode.Id);
            node.SetValue(uxParametryNazwa, dynVar.OrgName);
            node.SetValue(uxParametryWartosc, dynVar.Value);
            string value = "";
            switch (dynVar.ValueType)
            {
                case DynamicVariableValueType.Boolean:
                    value = Optima.Common.View.WinForms.Properties.Analizy_Resources.zmienna_logiczna;
                    break;
                case DynamicVariableValueType.Complex:
                    value = Optima.Common.View.WinForms.Properties.Analizy_Resources.zmienna_zlozona;
                    break;
                case DynamicVariableValueType.Date:
                    value = Optima.Common.View.WinForms.Properties.Analizy_Resources.data;
                    break;
                case DynamicVariableValueType.Decimal:
                    value = Optima.Common.View.WinForms.Properties.Analizy_Resources.liczba;
                    break;
                case DynamicVariableValueType.Integer:
                    value = Optima.Common.View.WinForms.Properties.Analizy_Resources.liczba;
                    break;
                case DynamicVariableValueType.Undefined:
                    value = "-";
                    break;
                case DynamicVariableValueType.Text:
                    value = Optima.Common.View.WinForms.Properties.Analizy_Resources.tekst;
                    break;
            }
            node.SetValue(uxParametryTyp, value);
            node.ImageIndex = 3;
        }

        /// <summary>
        /// Builds three group nodes, global with two groups nested under it, and places each
        /// dynamic variable under the group matching its Range; variables of any other range are
        /// not shown. It then hides the editing menu items, adds the Ctrl+C copy item and sets its
        /// enabled state for the focused node.
        /// </summary>
        private void RefreshTreeParametry()
        {
            TreeListNode nodeG = uxTreeParametry.AppendNode(null, null);
            nodeG.SetValue(uxParametryNazwa, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_GLOBALNE);
            nodeG.ImageIndex = 0;

            // Both further groups are children of the global node, so nodeG.ExpandAll shows all
            // three levels.
            TreeListNode nodeGk = uxTreeParametry.AppendNode(null, nodeG);
            nodeGk.SetValue(uxParametryNazwa, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Księgowość);
            nodeGk.ImageIndex = 0;

            TreeListNode nodeLask = uxTreeParametry.AppendNode(null, nodeG);
            nodeLask.SetValue(uxParametryNazwa, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_LOKALNE_Inne);
            nodeLask.ImageIndex = 0;

            foreach (DynamicVariable dynVar in _dynamicParameters.Values)
            {
                switch (dynVar.Range)
                {
                    case (DynamicVariableValueRange.Global):
                        AddChildForListVar(dynVar, nodeG);
                        break;
                    case (DynamicVariableValueRange.GlobalKsg):
                        AddChildForListVar(dynVar, nodeGk);
                        break;
                    case (DynamicVariableValueRange.GlobalOther):
                        AddChildForListVar(dynVar, nodeLask);
                        break;
                }
            }
            nodeG.ExpandAll();


            //usuniecie opcji manipulowania na zmiennych dla tej formy
            uxTreeParametry.AddNewItemMenuItem.Visible = false;
            uxTreeParametry.EditItemMenuItem.Visible = false;
            uxTreeParametry.DeleteSelectedItemsMenuItem.Visible = false;
            uxKopiuj = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.Kopiuj);
            uxKopiuj.Click += uxKopiuj_Click;
            uxKopiuj.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            uxTreeParametry.AddCustomMenuItem(uxKopiuj);


            InitUlubioneButton(uxTreeParametry.FocusedNode);
        }

        //Powrot na poczatek drzewa, gdy nie znaleziono kolejnego elementu
        private void SeekRepeat(Optima.Common.View.WinForms.Controls.OpTreeList tree)
        {
            // Wraps the search back to the first node and tells the user the search has ended.
            tree.FocusedNode = tree.Nodes.FirstNode;
            Context.ViewManager.ShowMessage(Optima.Common.OptimaMessageId.InfoWyszukiwanieZakonczone);
        }

        // Wymusza szukanie rekurencyjne 
        private void SzukajTejSamej(Optima.Common.View.WinForms.Controls.OpTreeList tree, TreeListNode first)
        {
            // Moves to the next node in depth-first order after first (first child, else next
            // sibling, else the next sibling of the nearest ancestor that has one) and recurses
            // until a node passes validNodeFind. For a tree P{A,B}, C starting at B: B has no
            // child or sibling, the loop climbs to P and takes C. Reaching the end wraps to the
            // first node and shows a message. Each skipped node adds one level of recursion.
            try
            {
                // A null start begins from the first top-level node; an empty tree ends the
                // search.
                if (first == null) first = tree.Nodes.FirstNode;
                if (first == null) return;
                string seekText = getNodeName(first);
                //schodzimy na nizszy poziom prosto pierwsze dziecko
                TreeListNode next = first.Nodes.FirstNode;
                if (next == null)
                {
                    next = first.NextNode;
                }
                //lub siostra
                for (TreeListNode parent = first.ParentNode; next == null && parent != null; next = parent.NextNode, parent = parent.ParentNode) ;

                first = next;

                if (next == null)
                {
                    SeekRepeat(tree);
                    return;
                }

                if (!validNodeFind(first))
                {
                    SzukajTejSamej(tree, first);
                }
                else
                {
                    tree.FocusedNode = first;
                }


            }
            catch (NullReferenceException)
            {

                // A null reference during the walk is handled as the end of the search.
                SeekRepeat(tree);

            }
        }

        //Sprawdzanie czy nazwa  node pasuje z tym co podano w wyszukiwarce
        private bool validNodeFind(TreeListNode node)
        {
            // Hidden nodes and node types excluded by the options never match. Otherwise the name
            // is compared either as a whole or as a substring, with ToLower on both sides when
            // case is ignored; for example "vat" matches the name "Rejestr VAT" in substring mode
            // without case.
            if (node == null) return false;
            if (node.Visible == false) return false;

            string nodeName = getNodeName(node);
            if (uwzgledniajAnalizy == false) if (getTypeNode(node) == TypWezla.Analiza) return false;
            if (uwzgledniajKonteksty == false) if (getTypeNode(node) == TypWezla.Kontekst) return false;
            if (uwzgledniajProcedury == false) if (getTypeNode(node) == TypWezla.Procedura) return false;


            if (porownujCalaWartosc)
            {
                if (uwzgledniajWielkoscLiteris)
                {
                    return nodeName == _tekst_wyszukanie;
                }
                else
                {

                    return nodeName.ToLower() == _tekst_wyszukanie.ToLower();
                }


            }
            else
            {

                if (uwzgledniajWielkoscLiteris)
                {
                    return nodeName.Contains(_tekst_wyszukanie);
                }
                else
                {

                    return nodeName.ToLower().Contains(_tekst_wyszukanie.ToLower());
                }

            }
        }

        //Ladowanie drzewa analiz lub drzewa ulubionych
        private void RefreshTree(Optima.Common.View.WinForms.Controls.OpTreeList tree, bool ulubione)
        {
            // Clears the tree and rebuilds it from the presenter; ulubione selects the favourites
            // list instead of all analyses.
            tree.ClearNodes();
            DrzewoAnalizProcedura root = _presenter.LadujWezelProcedury(_procedureId, _analysesGroup, _allAnalysisWindowMode, ulubione);
            InitNodeProcedure(tree, root, null);
        }

        /// <summary>
        /// With the columns set to custom sort mode in OnLoad, the order itself comes from
        /// TreeAnalizy_CompareNodeValues.
        /// </summary>
        private void SortTree(Optima.Common.View.WinForms.Controls.OpTreeList tree)
        {
            tree.BeginSort();
            tree.Columns[0].SortOrder = SortOrder.Ascending;
            tree.EndSort();
        }

        #region Opcje szukania


        //Domyslnie uwzgledniamy tylko analizy podczas szukania
        private void SetDefaultOptionSearch()
        {
            _tekst_wyszukanie = "";
            uwzgledniajAnalizy = true;
            uwzgledniajKonteksty = false;
            uwzgledniajProcedury = false;
            uwzgledniajWielkoscLiteris = false;
            porownujCalaWartosc = false;
        }

        /// <summary>
        /// Copies every option from the dialog and, if the text is not empty, searches the tree of
        /// the active tab starting after its focused node. The parameters tab is never searched.
        /// </summary>
        private void SearchParamsDialogResult(object sender, EventArgs e)
        {
            ParametrySzukaniaAnalizView szukajeWardialog = sender as ParametrySzukaniaAnalizView;

            if (_tekst_wyszukanie != szukajeWardialog.Tekst) { _tekst_wyszukanie = szukajeWardialog.Tekst; }
            if (!(uwzgledniajAnalizy == szukajeWardialog.UwzgledniajAnalizy))
            {
                uwzgledniajAnalizy = szukajeWardialog.UwzgledniajAnalizy;
            }
            if (!(uwzgledniajKonteksty == szukajeWardialog.UwzgledniajKonteksty))
            {
                uwzgledniajKonteksty = szukajeWardialog.UwzgledniajKonteksty;
            }
            if (!(uwzgledniajProcedury == szukajeWardialog.UwzgledniajProcedury))
            {
                uwzgledniajProcedury = szukajeWardialog.UwzgledniajProcedury;
            }

            if (!(uwzgledniajWielkoscLiteris == szukajeWardialog.UwzgledniajWielkoscLiter))
            {
                uwzgledniajWielkoscLiteris = szukajeWardialog.UwzgledniajWielkoscLiter;
            }

            if (!(porownujCalaWartosc == szukajeWardialog.DokladnaZgodnosc))
            {
                porownujCalaWartosc = szukajeWardialog.DokladnaZgodnosc;
            }


            if (_tekst_wyszukanie != "")
            {

                if (uxTabControl.SelectedTabPage == uxTabPage1) SzukajTejSamej(uxTree, uxTree.FocusedNode);
                else if (uxTabControl.SelectedTabPage == uxTabPage2) SzukajTejSamej(uxTreeUlubione, uxTreeUlubione.FocusedNode);

            }
        }
        #endregion

        #region Akcje klawiaturowe

        private void SeekTree_KeyUp(object sender, KeyEventArgs e)
        {

            // The checks are independent, so one key release can trigger only the actions whose
            // key it matches.
            if (e.KeyData.IsSearch())
            {
                uxZnajdz_Click(null, null);

            }

            if (e.KeyCode == Keys.Enter)
            {

                uxExecute_Main_Click(null, null);

            }
            // Insert adds a favourite only on the analyses tab, and Delete removes one only on the
            // favourites tab.
            if (e.KeyCode == Keys.Insert && uxTabControl.SelectedTabPageIndex == 0)
            {
                uxDodajUlubione_Click();
            }

            if (e.KeyCode == Keys.Delete && uxTabControl.SelectedTabPageIndex == 1)
            {
                uxUsunUlubione_Click();
            }




        }


        private void uxTree_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 repeats the last search from the focused node.
            if (e.KeyCode == Keys.F3 && _tekst_wyszukanie != string.Empty)
            {
                SzukajTejSamej(uxTree, uxTree.FocusedNode);
            }
        }

        private void uxTreeUlubione_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 && _tekst_wyszukanie != string.Empty)
            {
                SzukajTejSamej(uxTreeUlubione, uxTreeUlubione.FocusedNode);
            }
        }



        #endregion

        #endregion

        /// <summary>
        /// Creates the context menu items of both trees: add-to-favourites (Ins) and execute on the
        /// analyses tree, execute and remove-from-favourites (Del) on the favourites tree. The
        /// execute text has the Enter label appended as a hint, since Enter is handled in
        /// SeekTree_KeyUp.
        /// </summary>
        private void AddUsefullPanel()
        {
            uxDodajUlubione = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.Dodaj_do_ulubionych);
            uxDodajUlubione.Shortcut = Shortcut.Ins;
            uxDodajUlubione.Click += uxDodajUlubioneMenu_Click;


            uxTree.AddCustomMenuItem(uxDodajUlubione);

            uxWykonajAnaliza = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.Wykonaj_analizę + "            " + Optima.Common.View.WinForms.Properties.Analizy_Resources.Enter);

            uxWykonajAnaliza.Click += uxWykonajAnaliza_Click;


            uxTree.AddCustomMenuItem(uxWykonajAnaliza);


            uxWykonajAnalizaUlubione = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.Wykonaj_analizę + "            " + Optima.Common.View.WinForms.Properties.Analizy_Resources.Enter);

            uxWykonajAnalizaUlubione.Click += uxWykonajAnalizaUlubione_Click;


            uxTreeUlubione.AddCustomMenuItem(uxWykonajAnalizaUlubione);

            uxUsunUlubione = new DevExpress.Utils.Menu.DXMenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.Usuń_z_ulubionych);
            uxUsunUlubione.Shortcut = Shortcut.Del;
            uxUsunUlubione.Click += uxUsunUlubioneMenu_Click;


            uxTreeUlubione.AddCustomMenuItem(uxUsunUlubione);





        }

        private void uxDodajUlubioneMenu_Click(object sender, EventArgs e)
        {
            uxDodajUlubione_Click();
        }

        private void uxWykonajAnaliza_Click(object sender, EventArgs e)
        {
            uxExecute_Main_Click(sender, e);
        }

        private void uxWykonajAnalizaUlubione_Click(object sender, EventArgs e)
        {
            uxExecute_Main_Click(sender, e);
        }

        private void uxUsunUlubioneMenu_Click(object sender, EventArgs e)
        {
            uxUsunUlubione_Click();
        }

        /// <summary>
        /// Creates the context menu items again and attaches them to the trees.
        /// </summary>
        private void uxTree_TreeListMenuItemClick(object sender, TreeListMenuItemClickEventArgs e)
        {
            AddUsefullPanel();
        }

        private void uxCollapseAll_Click(object sender, EventArgs e)
        {
            if (uxTabControl.SelectedTabPage == uxTabPage1) uxTree.CollapseAll();
            else if (uxTabControl.SelectedTabPage == uxTabPage2) uxTreeUlubione.CollapseAll();
        }

        private void uxExpandAll_Click(object sender, EventArgs e)
        {
            if (uxTabControl.SelectedTabPage == uxTabPage1) uxTree.ExpandAll();
            else if (uxTabControl.SelectedTabPage == uxTabPage2) uxTreeUlubione.ExpandAll();
        }

        #region Parametry

        /// <summary>
        /// The designer also makes this button the form's CancelButton, so Esc closes the form too.
        /// </summary>
        private void uxCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void uxZnajdz_Click(object sender, EventArgs e)
        {
            ShowSearchParams();
        }

        private void ShowSearchParams()
        {
            // A new dialog is built each time, prefilled with the current options; its Saved event
            // applies them through SearchParamsDialogResult.
            ParametrySzukaniaAnalizView frmSearchView = new ParametrySzukaniaAnalizView(Context, ProcedureId.AnalizyParametrySzukania);

            frmSearchView.Init(_tekst_wyszukanie, uwzgledniajAnalizy, uwzgledniajKonteksty, uwzgledniajProcedury, uwzgledniajWielkoscLiteris, porownujCalaWartosc);

            frmSearchView.Saved += SearchParamsDialogResult;

            Context.ViewManager.ShowModal(this, frmSearchView);

        }

        #endregion
        #region Operacje na danych

        /// <summary>
        /// UlubienieID of the analysis connection, or -1 for other nodes; values above zero mark an
        /// analysis already in favourites.
        /// </summary>
        private int getAnalyseUlubionaID(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy) return (node.Tag as PodlaczenieAnalizy).UlubienieID;

            return -1;
        }

        /// <summary>
        /// Node type comes from the class of Tag; a null node or an unknown Tag gives None.
        /// </summary>
        private TypWezla getTypeNode(TreeListNode node)
        {
            if (node == null) return TypWezla.None;
            if (node.Tag is DrzewoAnalizProcedura) return TypWezla.Procedura;
            if (node.Tag is DrzewoAnalizKontekst) { return TypWezla.Kontekst; }
            if (node.Tag is PodlaczenieAnalizy) return TypWezla.Analiza;


            return TypWezla.None;
        }

        private int getProcId(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy)
            {
                return (node.Tag as PodlaczenieAnalizy).ProcID;
            }

            if (node.Tag is DrzewoAnalizKontekst)
            {
                return (int)(node.Tag as DrzewoAnalizKontekst).ProcID;
            }
            if (node.Tag is DrzewoAnalizProcedura)
            {
                return (int)(node.Tag as DrzewoAnalizProcedura).ProcID;
            }

            return -1;
        }

        /// <summary>
        /// Procedure nodes report context id 0 and nodes without a known Tag report -1.
        /// </summary>
        private int getKontId(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy)
            {
                return (node.Tag as PodlaczenieAnalizy).KontID;
            }

            if (node.Tag is DrzewoAnalizKontekst)
            {
                return (node.Tag as DrzewoAnalizKontekst).KontID;
            }
            if (node.Tag is DrzewoAnalizProcedura)
            {
                return 0;
            }

            return -1;
        }

        private int getAnalyseID(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy) return (node.Tag as PodlaczenieAnalizy).Analiza.ID;

            return -1;
        }

        private int getProductLinkID(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy) return (node.Tag as PodlaczenieAnalizy).NadAnlID;

            return -1;
        }

        private bool getServiceStandardAnalyse(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy) return (node.Tag as PodlaczenieAnalizy).Standardowa;

            return false;
        }

        /// <summary>
        /// Returns the connection's Lp, which the sort uses as the order within analyses.
        /// </summary>
        private int getUlubienieID(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy) return (node.Tag as PodlaczenieAnalizy).Lp;

            return -1;
        }

        /// <summary>
        /// Name used for searching and for sorting procedures; an empty string for nodes without a
        /// known Tag.
        /// </summary>
        private string getNodeName(TreeListNode node)
        {
            if (node.Tag is DrzewoAnalizProcedura)
            {
                return (node.Tag as DrzewoAnalizProcedura).Nazwa;
            }
            if (node.Tag is DrzewoAnalizKontekst) { return (node.Tag as DrzewoAnalizKontekst).Nazwa; }

            if (node.Tag is PodlaczenieAnalizy) return (node.Tag as PodlaczenieAnalizy).Analiza.Nazwa;
            return "";
        }

        /// <summary>
        /// True when the node already has child nodes or when it is an analysis whose sub-analysis
        /// list, counted without checking conditions, is not empty.
        /// </summary>
        private bool haveChild(TreeListNode node)
        {
            bool any = node.HasChildren;
            if (any == true) return true;

            if (node.Tag == null) return false;

            if ((node.Tag is Optima.Common.Logic.Analizy.PodlaczenieAnalizy) == false) return false;

            Optima.Common.Logic.Analizy.PodlaczenieAnalizy podlaczenie = (Optima.Common.Logic.Analizy.PodlaczenieAnalizy)node.Tag;
            return podlaczenie.Analiza.PodlaczeniaPodAnalizBezSprawdzaniaWarunku.Count > 0;
        }
        #endregion

        #region Zdarzenia - uxTree
        protected void uxTree_focusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                InitOptionButton(e.Node);
            }
        }
        protected void uxTreeUlubione_focusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                InitOptionButton(e.Node);
            }
        }

        /// <summary>
        /// Enables the favourite and execute actions only for analysis nodes; a null node gives
        /// type None and disables them all. The add button is also disabled for an analysis already
        /// marked as a favourite, while the matching menu item stays enabled.
        /// </summary>
        private void InitOptionButton(TreeListNode node)
        {
            if (getTypeNode(node) == TypWezla.Analiza)
            {
                uxDodajUlubione.Enabled = true;
                uxUsunUlubione.Enabled = true;
                uxWykonajAnalizaUlubione.Enabled = true;
                uxWykonajAnaliza.Enabled = true;
                ((Control)uxDodajDoUlubionych).Enabled = true;
                ((Control)uxUsunZUlubionych).Enabled = true;
                ((Control)uxWykonajAnalize).Enabled = true;


                if (getAnalyseUlubionaID(node) > 0)
                {
                    ((Control)uxDodajDoUlubionych).Enabled = false;
                }
            }
            else
            {
                uxDodajUlubione.Enabled = false;
                uxUsunUlubione.Enabled = false;
                ((Control)uxDodajDoUlubionych).Enabled = false;
                ((Control)uxUsunZUlubionych).Enabled = false;
                ((Control)uxWykonajAnalize).Enabled = false;
                uxWykonajAnalizaUlubione.Enabled = false;
                uxWykonajAnaliza.Enabled = false;
            }
        }

        #endregion
        /// <summary>
        /// The order matters: menu items are created before InitOptionButton uses them, and custom
        /// sorting is hooked before the trees are filled.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            AddUsefullPanel();

            foreach (TreeListColumn col in uxTree.Columns) col.SortMode = ColumnSortMode.Custom;
            uxTree.CompareNodeValues += TreeAnalizy_CompareNodeValues;
            foreach (TreeListColumn col in uxTreeUlubione.Columns) col.SortMode = ColumnSortMode.Custom;
            uxTreeUlubione.CompareNodeValues += TreeAnalizy_CompareNodeValues;

            uxTreeParametry.FocusedNodeChanged += TreeParametry_FocusedNodeChanged;


            RefreshTree(uxTree, false);
            RefreshTree(uxTreeUlubione, true);

            // Sets the initial button state for the analyses tab, which the designer selects at
            // start.
            InitOptionButton(uxTree.FocusedNode);
            RefreshTreeParametry();


            SetDefaultOptionSearch();
        }

        private void TreeParametry_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            InitUlubioneButton(e.Node);
        }

        /// <summary>
        /// Orders nodes first by type using the order of the TypWezla values, then procedures by
        /// name and contexts by KontID. Analyses put non-standard before standard ones, then
        /// ascending Lp; for example a non-standard analysis with Lp 5 comes before a standard one
        /// with Lp 1.
        /// </summary>
        private void TreeAnalizy_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {


            // The same node always compares as equal.
            if (e.Node1.Equals(e.Node2))
            {
                e.Result = 0;
                return;
            }

            TypWezla typ1 = getTypeNode(e.Node1);
            TypWezla typ2 = getTypeNode(e.Node2);

            if (typ1 != typ2)
            {
                e.Result = typ1.CompareTo(typ2);
                return;
            }

            switch (typ1)
            {
                case TypWezla.Procedura:
                    e.Result = getNodeName(e.Node1).CompareTo(getNodeName(e.Node2));
                    return;

                case TypWezla.Kontekst:
                    e.Result = getKontId(e.Node1) > getKontId(e.Node2) ? 1 : -1;
                    return;

                default:
                    if (getServiceStandardAnalyse(e.Node1) && !getServiceStandardAnalyse(e.Node2) ||
                        !getServiceStandardAnalyse(e.Node1) && getServiceStandardAnalyse(e.Node2))
                    {
                        if (getServiceStandardAnalyse(e.Node1))
                            e.Result = 1;
                        else
                            e.Result = -1;
                    }
                    else
                        if (getUlubienieID(e.Node1) > getUlubienieID(e.Node2))
                    {
                        e.Result = 1;
                    }
                    else
                    {
                        if (getUlubienieID(e.Node1) < getUlubienieID(e.Node2))
                        {
                            e.Result = -1;
                        }
                        else
                        {
                            e.Result = 0;
                        }

                    }
                    return;
            }
        }










        #region Zdarzenia - widok




        /// <summary>
        /// Shows the buttons that fit the selected tab and sets their state from that tab's focused
        /// node. The parameters tab hides the favourite, execute and search buttons.
        /// </summary>
        private void uxTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (uxTabControl.SelectedTabPage == uxTabPage1)
            {
                uxDodajDoUlubionych.Visible = true;
                uxUsunZUlubionych.Visible = false;
                InitOptionButton(uxTree.FocusedNode);
                uxWykonajAnalize.Visible = true;
                uxZnajdz.Visible = true;
                _ignoreNextActivated = false;
            }
            else if (uxTabControl.SelectedTabPage == uxTabPage2)
            {
                uxDodajDoUlubionych.Visible = false;
                uxUsunZUlubionych.Visible = true;
                InitOptionButton(uxTreeUlubione.FocusedNode);
                uxWykonajAnalize.Visible = true;
                uxZnajdz.Visible = true;
                // Reloads favourites only after an addition made on the analyses tab.
                if (_ignoreNextActivated)
                    RefreshTree(uxTreeUlubione, true);
            }
            else if (uxTabControl.SelectedTabPage == uxTabPage3)
            {
                uxDodajDoUlubionych.Visible = false;
                uxUsunZUlubionych.Visible = false;
                uxWykonajAnalize.Visible = false;
                uxZnajdz.Visible = false;
            }
        }


        /// <summary>
        /// Adds the focused analysis to favourites by its standard flag and analysis ID; the
        /// favourites tree is reloaded later, when its tab is opened.
        /// </summary>
        private void uxDodajUlubione_Click()
        {
            if (uxTree.FocusedNode == null)
                return;
            _presenter.UstawUlubiona(getServiceStandardAnalyse(uxTree.FocusedNode), getAnalyseID(uxTree.FocusedNode));

            _ignoreNextActivated = true;
            ViewManager.ShowMessage(Optima.Common.OptimaMessageId.InfoDodanoElementowDoUlubionych);
        }



        private void uxUsunUlubione_Click()
        {
            if (uxTreeUlubione.FocusedNode == null)
                return;
            // Removal uses the favourite ID rather than the analysis ID and reloads the favourites
            // tree at once.
            _presenter.UsunUlubiona(getServiceStandardAnalyse(uxTreeUlubione.FocusedNode), getAnalyseUlubionaID(uxTreeUlubione.FocusedNode));
            RefreshTree(uxTreeUlubione, true);
        }
        #endregion
        private void uxDodajDoUlubionych_Click(object sender, EventArgs e)
        {
            uxDodajUlubione_Click();
        }
        private void uxUsunZUlubionych_Click(object sender, EventArgs e)
        {
            uxUsunUlubione_Click();
        }
        /// <summary>
        /// Runs the focused analysis of the active tab; the parameters tab and non-analysis nodes
        /// do nothing. The analysis is executed with the dynamic parameters only when Wykonana is
        /// false, then its results are shown modally. Sender and arguments are not used, so
        /// keyboard, menu and mouse handlers all call it directly.
        /// </summary>
        private void uxExecute_Main_Click(object sender, EventArgs e)
        {
            OpTreeList tree;

            if (uxTabControl.SelectedTabPageIndex == 0)
                tree = uxTree;
            else if (uxTabControl.SelectedTabPageIndex == 1)
                tree = uxTreeUlubione;
            else
                return;

            if (tree.FocusedNode == null || !(tree.FocusedNode.Tag is PodlaczenieAnalizy))
                return;
            Optima.Common.Logic.Analizy.Analiza wybranaAnaliza = ((PodlaczenieAnalizy)tree.FocusedNode.Tag).Analiza;
            if (!wybranaAnaliza.Wykonana)
                wybranaAnaliza.Wykonaj(_dynamicParameters, null);

            PrezentacjaWynikowAnalizView analiza = new PrezentacjaWynikowAnalizView(Context, (tree.FocusedNode.Tag as Optima.Common.Logic.Analizy.PodlaczenieAnalizy).Analiza, _dynamicParameters, null);
            ViewManager.ShowModal(this, analiza);
        }

        private void uxKonfiguracja_Click(object sender, EventArgs e)
        {
            // The configuration view receives the same dynamic parameter dictionary through the
            // event arguments.
            AnalysesAndPrintoutsContextEventArgs context = new AnalysesAndPrintoutsContextEventArgs(this);
            context.Init(_dynamicParameters);
            KonfiguracjaAnalizView configView = new KonfiguracjaAnalizView(Context, context);
            ViewManager.ShowModal(this, configView);
        }

        #region akcje myszkowe

        private void uxTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DevExpress.XtraTreeList.TreeListHitInfo tli = uxTree.CalcHitInfo(e.Location);
            // Only a double click on a cell runs the analysis; the node under the cursor is
            // focused first so that uxExecute_Main_Click picks it up.
            if ((e.Clicks == 2) && (HitInfoType.Cell == tli.HitInfoType))
            {
                uxTree.SetFocusedNode(tli.Node);
                uxExecute_Main_Click(sender, e);
            }
        }

        private void uxTreeUlubione_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DevExpress.XtraTreeList.TreeListHitInfo tli = uxTreeUlubione.CalcHitInfo(e.Location);
            if ((e.Clicks == 2) && (HitInfoType.Cell == tli.HitInfoType))
            {
                uxTreeUlubione.SetFocusedNode(tli.Node);
                uxExecute_Main_Click(sender, e);
            }
        }
        #endregion




    }
}
