/*
 * Shows a tree of procedures, their contexts and the analyses connected to them, and on a second
 * tab the dynamic variables grouped by range. The constructor keeps the call arguments and creates
 * the presenter. OnLoad wires the tree events, creates the expand-state table and the context
 * menu, then builds the tree with Odswiez and the variables tab with LadujParametry. Each tree
 * node's Tag holds a root, procedure, context or PodlaczenieAnalizy object, and the Get* helpers
 * read the node's kind and keys from it. Commands go through the presenter and then rebuild the
 * tree, either fully with Odswiez or one subtree with FocusedNodeChange. Shared state includes
 * szukajOstatni, which re-focuses a node after a rebuild, the expand-state table, and the search
 * settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Services;
using Optima.Common.Messages;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Properties;
using TypeOfValueEnum = Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueRange;

using PrezentacjaWynikowAnalizView = Priteno.Common.View.WinForms.Analizy.PrezentacjaWynikowAnalizView;
namespace Optima.Common.View.WinForms.Analizy
{
    /// <summary>
    /// Form class for the analysis tree. Almost all behaviour depends on presenter, which only the
    /// two-argument constructor creates.
    /// </summary>
    [Procedure(ProcedureId.DrzewoAnaliz)]
    [View(ViewId.ViewKonfiguracjaAnaliz)]
    public class KonfiguracjaAnalizView : OpRibbonForm, IKonfiguracjaAnalizView
    {
        Presenters.KonfiguracjaAnalizPresenter presenter;
        AnalysesAndPrintoutsContextEventArgs parentArgs;
        /// <summary>
        /// Procedure id from the arguments. When uxOgraniczenie is checked, Odswiez loads only this
        /// procedure together with kontekst.
        /// </summary>
        ProcedureId procedura;
        /// <summary>
        /// Context id passed with procedura to presenter.LadujWezelProcedury in the restricted
        /// load.
        /// </summary>
        int kontekst;
        /// <summary>
        /// Dynamic variables from the arguments, extended in the constructor. They fill the
        /// variables tab and are passed to the analysis lists and to query tests. LadujParametry
        /// enumerates this dictionary, so it must not be null when OnLoad runs.
        /// </summary>
        IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable> zmienne;
        /// <summary>
        /// Checked ids from the arguments. When not null, LadujParametry shows them as one composed
        /// value under the filters group, and they are passed to child views and to the test query.
        /// </summary>
        IList<object> wartoscizaznaczenia;
        /// <summary>
        /// Context given to the constructor, used to build the child views opened from this form.
        /// </summary>
        ViewContext contextt;
        /// <summary>
        /// Saved expand state per node, keyed by procID, kontID, nadAnlID and anlID. Procedure rows
        /// use (ProcID, 0, -1, -1) and context rows use (ProcID, KontID, -1, -1). It is only read
        /// and filled when uxOgraniczenie is checked, and UtworzTabeleRozwiniec must create it
        /// before the first Odswiez.
        /// </summary>
        private DataTable nodesExpandInformations;
        /// <summary>
        /// Tag of the node to re-focus after the tree is rebuilt. DodajAnalize and DodajKontekst
        /// compare each new node with it and clear it on the first match, so at most one node is
        /// focused this way.
        /// </summary>
        private object szukajOstatni = null;

        //przenoszenie analiz
        private bool isNodeDraggedToCopy = false;
        /// <summary>
        /// Result of the last uxTreeCalcNodeDragImageIndex check. When it is false, uxTreeDragDrop
        /// turns the drop effect into None.
        /// </summary>
        private bool przeniesienieDozwolone = false;

        //szukanie
        private string tekst;
        /// <summary>
        /// Search filters applied by NodeFound: which node kinds may match, case sensitivity and
        /// whole-name matching. OnLoad resets them, and WyszukiwarkaOnSaved copies them back from
        /// the search dialog.
        /// </summary>
        private bool uAnalizy = true;
        private bool uKonteksty = false;
        private bool uProcedury = false;
        private bool uWielkoscLiter = false;
        private bool uDokladnaZgodnosc = false;
        //szukanie

        Logic.Analizy.Analiza analizaPrzenoszenia;
        /// <summary>
        /// Call manager created in the two-argument constructor. It is attached to an analysis
        /// before its test query is prepared and run, and is disposed in Dispose.
        /// </summary>
        private ICallManager pfManager;

        /// <summary>
        /// Custom context-menu entries. SetUpMenuEvents creates them, so they are null until OnLoad
        /// has called it.
        /// </summary>
        private DXMenuItem uxTreePrzegladAnalizWstawek;
        private DXMenuItem uxTreePrzegladAnaliz;
        private DXMenuItem uxTreePodlacz;
        private DXMenuItem uxTreeOdlacz;
        private DXMenuItem uxUstawDomyslna;
        private DXMenuItem uxEdytujWarunekPodlaczenia;
        private DXSubMenuItem uxTreePoziomy;
        private DXMenuItem uxTreeLiftUp;
        private DXMenuItem uxTreeLiftDn;
        private DXMenuItem uxTreeFind;
        private DXMenuItem uxTreeFindNext;
        private DXMenuItem uxTreeStandardRefresh;

        /// <summary>
        /// Builds only the controls. The presenter, the call manager and the values from the
        /// arguments stay null, and the column sort mode stays unchanged.
        /// </summary>
        public KonfiguracjaAnalizView()
        {
            presenter = null;
            zmienne = null;
            wartoscizaznaczenia = null;
            szukajOstatni = null;
            isNodeDraggedToCopy = false;
            przeniesienieDozwolone = false;
            analizaPrzenoszenia = null;
            pfManager = null;
            components = null;
            InitializeComponent();
        }

        /// <summary>
        /// Main constructor. It keeps the procedure, context, dynamic variables and checked ids
        /// from args for later loading.
        /// </summary>
        public KonfiguracjaAnalizView(ViewContext context, AnalysesAndPrintoutsContextEventArgs args)
            : base(context)
        {
            presenter = null;
            zmienne = null;
            wartoscizaznaczenia = null;
            szukajOstatni = null;
            isNodeDraggedToCopy = false;
            przeniesienieDozwolone = false;
            analizaPrzenoszenia = null;
            pfManager = null;
            components = null;
            InitializeComponent();
            contextt = context;
            // The call manager needs the ViewManager of this form, so it is created after
            // base(context) and InitializeComponent.
            pfManager = new CallManager(this.ViewManager, this);
            parentArgs = args;
            procedura = args.ProcedureID;
            kontekst = args.ContextID;
            zmienne = args.DynamicVariables;
            wartoscizaznaczenia = args.CheckedIDs;
            // Passed by ref, so the method may extend or replace the dictionary this field refers
            // to. The variables tab and every child view use the result.
            AnalizyWydrukiService.DodajZmienneDynamiczneCompexValueID(ref zmienne);
            presenter = new Presenters.KonfiguracjaAnalizPresenter(this, args);

            // Custom sort mode hands node ordering to uxTreeCompareNodeValues whenever
            // SortByOrigin sets a sort order on the name column.
            foreach (TreeListColumn col in uxTree.Columns)
            {
                col.SortMode = ColumnSortMode.Custom;
            }
        }

        /// <summary>
        /// Wired to the KeyUp event of uxTreeParametry. Group rows never set the type column, so
        /// only variable rows and the selection row, whose type is "-", can be copied.
        /// </summary>
        private void treeParametry_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData.IsCopyCell() && uxTreeParametry.FocusedNode != null && uxTreeParametry.FocusedNode.GetDisplayText(uxParametryTyp_Kol) != string.Empty)
            {
                DodajDoSchowka();
            }
        }

        /// <summary>
        /// When the variables tree loses its focused node, focus is set on the first node of the
        /// analysis tree uxTree.
        /// </summary>
        protected void uxTreeParametry_focusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null)
                uxTree.FocusedNode = uxTree.Nodes.FirstNode;
        }

        /// <summary>
        /// Clipboard text is the focused row's name and value on two lines. For example, a row
        /// named X with value 5 gives "X" followed by a new line and "5".
        /// </summary>
        private void DodajDoSchowka()
        {
            string value = uxTreeParametry.FocusedNode.GetDisplayText(uxParametryNazwa_Kol) + Environment.NewLine +
                           uxTreeParametry.FocusedNode.GetDisplayText(uxParametryWartosc_Kol);
            Clipboard.SetText(value);
        }

        /// <summary>
        /// Appends one variable row under the given group, filling the name, value and type label.
        /// Int and Double both get the number label. A value type not listed in the switch leaves
        /// the type empty, which also blocks copying that row.
        /// </summary>
        private void DodajZmienna(Logic.DynamicParametersLanguage.DynamicVariable zmienna, TreeListNode parentZmienna)
        {
            TreeListNode node = uxTreeParametry.AppendNode(null, parentZmienna.Id);
            node.SetValue(uxParametryNazwa_Kol, zmienna.OrgName);
            node.SetValue(uxParametryWartosc_Kol, zmienna.Value);
            var tempString = "";
            switch (zmienna.ValueType)
            {
                case Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.Logical:
                    tempString = Analizy_Resources.zmienna_logiczna;
                    break;
                case Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.ComplextDynamicValue:
                    tempString = Analizy_Resources.zmienna_zlozona;
                    break;
                case Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.Date:
                    tempString = Analizy_Resources.data;
                    break;
                case Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.Double:
                    tempString = Analizy_Resources.liczba;
                    break;
                case Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.Int:
                    tempString = Analizy_Resources.liczba;
                    break;
                case Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.Null:
                    tempString = "-";
                    break;
                case Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.Text:
                    tempString = Analizy_Resources.tekst;
                    break;
            }
            node.SetValue(uxParametryTyp_Kol, tempString);
            // Image 3 marks variable rows; all group rows in LadujParametry use image 0.
            node.ImageIndex = 3;
        }

        /// <summary>
        /// Builds the variables tab. It creates three fixed top groups with fixed subgroups,
        /// optionally adds the composed selection row, then places each variable under the group
        /// that matches its Range. A variable whose Range has no case in the switch is not shown.
        /// </summary>
        private void LadujParametry()
        {
            //GLOBALNE
            TreeListNode global = uxTreeParametry.AppendNode(null, null);
            global.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_GLOBALNE);
            global.ImageIndex = 0;
            //LOKALNE
            TreeListNode local = uxTreeParametry.AppendNode(null, null);
            local.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_LOKALNE);
            local.ImageIndex = 0;
            //OBLICZANE_DYNAMICZNIE
            TreeListNode dymamic = uxTreeParametry.AppendNode(null, null);
            dymamic.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_OBLICZANE_DYNAMICZNIE);
            dymamic.ImageIndex = 0;

            TreeListNode global_aplikacja = uxTreeParametry.AppendNode(null, global);
            global_aplikacja.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Aplikacja);
            global_aplikacja.ImageIndex = 0;
            TreeListNode global_logowanie = uxTreeParametry.AppendNode(null, global);
            global_logowanie.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Logowanie);
            global_logowanie.ImageIndex = 0;
            TreeListNode global_bd = uxTreeParametry.AppendNode(null, global);
            global_bd.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Baza_danych);
            global_bd.ImageIndex = 0;
            TreeListNode global_pieczatka = uxTreeParametry.AppendNode(null, global);
            global_pieczatka.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Pieczątka_firmy);
            global_pieczatka.ImageIndex = 0;
            TreeListNode global_ksiegowość = uxTreeParametry.AppendNode(null, global);
            global_ksiegowość.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Księgowość);
            global_ksiegowość.ImageIndex = 0;
            TreeListNode global_prace = uxTreeParametry.AppendNode(null, global);
            global_prace.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_GLOBALNE_KadryPłace);
            global_prace.ImageIndex = 0;
            TreeListNode global_inne = uxTreeParametry.AppendNode(null, global);
            global_inne.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_LOKALNE_Inne);
            global_inne.ImageIndex = 0;

            TreeListNode local_predefiowoane = uxTreeParametry.AppendNode(null, local);
            local_predefiowoane.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_LOKALNE_Predefiniowane);
            local_predefiowoane.ImageIndex = 0;
            TreeListNode local_rs = uxTreeParametry.AppendNode(null, local);
            local_rs.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_LOKALNE_Dedykowane__pola_recordsetu);
            local_rs.ImageIndex = 0;
            TreeListNode local_ded = uxTreeParametry.AppendNode(null, local);
            local_ded.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_LOKALNE_Dedykowane);
            local_ded.ImageIndex = 0;
            TreeListNode local_inny = uxTreeParametry.AppendNode(null, local);
            local_inny.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_LOKALNE_Inne);
            local_inny.ImageIndex = 0;

            TreeListNode dymamic_filtry = uxTreeParametry.AppendNode(null, dymamic);
            dymamic_filtry.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_OBLICZANE_DYNAMICZNIE_Filtry);
            dymamic_filtry.ImageIndex = 0;
            TreeListNode dymamic_sort = uxTreeParametry.AppendNode(null, dymamic);
            dymamic_sort.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_OBLICZANE_DYNAMICZNIE_Sortowanie);
            dymamic_sort.ImageIndex = 0;
            TreeListNode dymamic_inny = uxTreeParametry.AppendNode(null, dymamic);
            dymamic_inny.SetValue(uxParametryNazwa_Kol, ZmienneDynamiczne_Resources.Zakres_LOKALNE_Inne);
            dymamic_inny.ImageIndex = 0;

            // Joins the checked ids into one value. TypAndId items become "(typ,id)" and other
            // items use their ToString text, each followed by ", ".
            string wartosc = "";
            if (wartoscizaznaczenia != null)
            {
                foreach (object val in wartoscizaznaczenia)
                {

                    if (val is TypAndId)
                    {
                        int typ = 0, id = 0;
                        typ = ((TypAndId) val).Typ;
                        id = ((TypAndId) val).Id;
                        wartosc += string.Format("({0},{1}), ", typ, id);
                    }
                    else
                    {
                        wartosc += val + ", ";
                    }
                }

                // Removes the trailing ", " and then wraps the result. For example,
                // [TypAndId(1,5), 7] becomes "(1,5), 7, ", then "(1,5), 7", then "((1,5), 7)". An
                // empty list gives "()".
                if (wartosc.Length > 2)
                    wartosc = wartosc.Substring(0, wartosc.Length - 2);

                wartosc = "(" + wartosc + ")";

                TreeListNode wartoscizaznaczeniaNode =
                    uxTreeParametry.AppendNode(null, dymamic_filtry);
                wartoscizaznaczeniaNode.SetValue(uxParametryNazwa_Kol,
                    Analizy_Resources.Zaznaczenia);
                wartoscizaznaczeniaNode.SetValue(uxParametryWartosc_Kol, wartosc);
                wartoscizaznaczeniaNode.SetValue(uxParametryTyp_Kol,
                    "-");
                wartoscizaznaczeniaNode.ImageIndex = 3;
            }
            // The Range decides the parent group. Global, Local and Runtime go directly under the
            // top groups, and the more specific ranges go under their subgroups.
            foreach (Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable zmienna in zmienne.Values)
            {
                switch (zmienna.Range)
                {
                    case TypeOfValueEnum.Global:
                        DodajZmienna(zmienna, global);
                        break;
                    case TypeOfValueEnum.GlobalApp:
                        DodajZmienna(zmienna, global_aplikacja);
                        break;
                    case TypeOfValueEnum.GlobalDB:
                        DodajZmienna(zmienna, global_bd);
                        break;
                    case TypeOfValueEnum.GlobalFirmStempel:
                        DodajZmienna(zmienna, global_pieczatka);
                        break;
                    case TypeOfValueEnum.GlobalKsg:
                        DodajZmienna(zmienna, global_ksiegowość);
                        break;
                    case TypeOfValueEnum.GlobalLogon:
                        DodajZmienna(zmienna, global_logowanie);
                        break;
                    case TypeOfValueEnum.GlobalOther:
                        DodajZmienna(zmienna, global_inne);
                        break;
                    case TypeOfValueEnum.GlobalPla:
                        DodajZmienna(zmienna, global_prace);
                        break;
                    case TypeOfValueEnum.Local:
                        DodajZmienna(zmienna, local);
                        break;
                    case TypeOfValueEnum.LocalDedicated:
                        DodajZmienna(zmienna, local_ded);
                        break;
                    case TypeOfValueEnum.LocalDedicatedRecBuf:
                        DodajZmienna(zmienna, local_rs);
                        break;
                    case TypeOfValueEnum.LocalOther:
                        DodajZmienna(zmienna, local_inny);
                        break;
                    case TypeOfValueEnum.LocalPredefined:
                        DodajZmienna(zmienna, local_predefiowoane);
                        break;
                    case TypeOfValueEnum.Runtime:
                        DodajZmienna(zmienna, dymamic);
                        break;
                    case TypeOfValueEnum.RuntimeFilters:
                        DodajZmienna(zmienna, dymamic_filtry);
                        break;
                    case TypeOfValueEnum.RuntimeOther:
                        DodajZmienna(zmienna, dymamic_inny);
                        break;
                    case TypeOfValueEnum.RuntimeSortOrder:
                        DodajZmienna(zmienna, dymamic_sort);
                        break;
                }
            }
            // Expanding the three top groups after all rows exist shows every variable at once.
            global.ExpandAll();
            local.ExpandAll();
            dymamic.ExpandAll();

            // The variables tree is read-only, so its add, edit and delete menu items are hidden.
            uxTreeParametry.AddNewItemMenuItem.Visible = false;
            uxTreeParametry.EditItemMenuItem.Visible = false;
            uxTreeParametry.DeleteSelectedItemsMenuItem.Visible = false;
        }

        /// <summary>
        /// Adds one analysis connection under parent and then recurses into its sub-connections. It
        /// returns the new node, or returns parent unchanged when the user-only filter hides a
        /// standard analysis. In that case the whole branch below the analysis is skipped as well.
        /// </summary>
        private TreeListNode DodajAnalize(PodlaczenieAnalizy parentAnaliza, TreeListNode parent, bool node)
        {
            if (uxPokazujTylkoUzytkownika.Checked && parentAnaliza.Analiza.Standardowa)
                return parent;
            TreeListNode nodee = uxTree.AppendNode(new object[] {parentAnaliza.Analiza.Nazwa}, parent.Id);
            nodee.Tag = parentAnaliza;
            // Image 2 marks standard analyses and image 1 marks user analyses.
            if (parentAnaliza.Analiza.Standardowa)
                nodee.ImageIndex = 2;
            else
                nodee.ImageIndex = 1;

            // Re-focuses the rebuilt node whose procedure, context, parent analysis, analysis id
            // and standard flag all equal the remembered connection. The field is then cleared so
            // that later matches are ignored.
            if (szukajOstatni != null &&
                szukajOstatni is PodlaczenieAnalizy)
            {
                if (parentAnaliza.KontID == (szukajOstatni as PodlaczenieAnalizy).KontID &&
                    parentAnaliza.ProcID == (szukajOstatni as PodlaczenieAnalizy).ProcID &&
                    parentAnaliza.NadAnlID == (szukajOstatni as PodlaczenieAnalizy).NadAnlID &&
                    parentAnaliza.Analiza.ID == (szukajOstatni as PodlaczenieAnalizy).Analiza.ID &&
                    parentAnaliza.Standardowa == (szukajOstatni as PodlaczenieAnalizy).Standardowa)
                {
                    uxTree.SetFocusedNode(nodee);
                    szukajOstatni = null;
                }
            }

            // When node is true, the focus goes back to the parent and uxUsun is disabled.
            if (node == true)
            {
                uxTree.SetFocusedNode(parent);
                uxUsun.Enabled = false;
            }

            //sprawdzanie czy juµ by¶my nie byli u tego rodzica
            if (!ChekParent(nodee.ParentNode, parentAnaliza.Analiza.ID))
            {
                foreach (
                    PodlaczenieAnalizy pod in
                        parentAnaliza.Analiza.PodlaczeniaPodAnalizBezSprawdzaniaWarunku)
                {
                    DodajAnalize(pod, nodee, false);
                }
            }
            else
            {
                // The column caption is used as the column key when setting the value.
                nodee.SetValue(uxNazwa_Kol.Caption, parentAnaliza.Analiza.Nazwa +
                                            " (" + Analizy_Resources.KonfiguracjaAnalizView_wywolanie_cykliczne + ")");
            }

            // In restricted mode, a node known to the expand table gets its saved state. A new
            // node starts expanded and is recorded, and uxTreeNodeChanged later keeps that row
            // current. Otherwise the node is fully expanded.
            if (uxOgraniczenie.Checked)
            {
                if (nodesExpandInformations.Rows.Contains(new object[]
                {
                    parentAnaliza.ProcID, parentAnaliza.KontID, parentAnaliza.NadAnlID,
                    parentAnaliza.Analiza.ID
                }))
                {
                    nodee.Expanded =
                        (bool)
                            nodesExpandInformations.Rows.Find(new object[]
                            {
                                parentAnaliza.ProcID, parentAnaliza.KontID, parentAnaliza.NadAnlID,
                                parentAnaliza.Analiza.ID
                            })["expanded"];
                }
                else
                {
                    nodee.Expanded = true;
                    nodesExpandInformations.Rows.Add(new object[]
                    {
                        parentAnaliza.ProcID, parentAnaliza.KontID, parentAnaliza.NadAnlID, parentAnaliza.Analiza.ID,
                        nodee.Expanded
                    });
                }
            }

            else
                nodee.ExpandAll();
            return nodee;
        }

        /// <summary>
        /// Adds a context node with its analysis connections. Its expand state is keyed as (ProcID,
        /// KontID, -1, -1) so that it never collides with analysis rows, whose anlID is an actual
        /// analysis id.
        /// </summary>
        private TreeListNode DodajKontekst(DrzewoAnalizKontekst kontekstt, TreeListNode parent, int procid)
        {
            TreeListNode nodee = uxTree.AppendNode(new object[] {kontekstt.Nazwa}, parent.Id);
            nodee.ImageIndex = 0;
            nodee.Tag = kontekstt;

            DrzewoAnalizKontekst kontek = null;
            // Re-focuses the context that matches the remembered one by KontID, name and ProcID,
            // then clears the memory.
            if (szukajOstatni is DrzewoAnalizKontekst)
            {
                kontek = szukajOstatni as DrzewoAnalizKontekst;
                if (kontek.KontID == kontekstt.KontID && kontek.Nazwa == kontekstt.Nazwa &&
                    kontek.ProcID == kontekstt.ProcID)
                {
                    uxTree.SetFocusedNode(nodee);
                    szukajOstatni = null;
                }
            }

            foreach (PodlaczenieAnalizy pod in kontekstt.PodlaczeniaAnaliz)
            {
                DodajAnalize(pod, nodee, false);
            }

            if (uxOgraniczenie.Checked)
            {
                if (nodesExpandInformations.Rows.Contains(new object[] {kontekstt.ProcID, kontekstt.KontID, -1, -1}))
                {
                    nodee.Expanded =
                        (bool)
                            nodesExpandInformations.Rows.Find(new object[] {kontekstt.ProcID, kontekstt.KontID, -1, -1})
                                ["expanded"];
                }
                else
                {
                    nodee.Expanded = true;
                    nodesExpandInformations.Rows.Add(new object[] {kontekstt.ProcID, kontekstt.KontID, -1, -1, nodee.Expanded});
                }
            }
            else
                nodee.ExpandAll();
            return nodee;
        }

        /// <summary>
        /// Adds a procedure node, then its contexts, then the connections made directly at
        /// procedure level. The procedure object is passed as the node tag, so GetTypWezla reports
        /// it as Procedura. Its expand-state key is (ProcID, 0, -1, -1).
        /// </summary>
        private TreeListNode DodajProcedura(DrzewoAnalizProcedura proc, TreeListNode parent)
        {
            TreeListNode nodee = null;
            if (parent != null)
                nodee = uxTree.AppendNode(new object[] {proc.Nazwa}, parent.Id, proc);
            else
                nodee = uxTree.AppendNode(new object[] {proc.Nazwa}, null, proc);
            nodee.ImageIndex = 0;
            foreach (DrzewoAnalizKontekst kont in proc.Konteksty)
            {
                DodajKontekst(kont, nodee, (int) proc.ProcID);
            }
            foreach (PodlaczenieAnalizy pod in proc.PodlaczeniaAnaliz)
            {
                DodajAnalize(pod, nodee, false);
            }

            if (uxOgraniczenie.Checked)
            {
                if (nodesExpandInformations.Rows.Contains(new object[] {proc.ProcID, 0, -1, -1}))
                {
                    nodee.Expanded =
                        (bool)
                            nodesExpandInformations.Rows.Find(new object[] {proc.ProcID, 0, -1, -1})
                                ["expanded"];
                }
                else
                {
                    nodee.Expanded = true;
                    nodesExpandInformations.Rows.Add(new object[] {proc.ProcID, 0, -1, -1, nodee.Expanded});
                }
            }
            else
                nodee.ExpandAll();
            return nodee;
        }

        /// <summary>
        /// Applies the show-only-filled mode by hiding nodes without content. In restricted mode
        /// only the first node and its direct children are checked. Otherwise each non-analysis
        /// child of the first node is checked, with a progress bar.
        /// </summary>
        private void LadujDrzewo()
        {
            if (uxOgraniczenie.Checked)
            {
                ExpandAllToFull(uxTree.Nodes.FirstNode);
            }
            else
            {
                // Invoke runs each progress-bar update synchronously on the form's thread.
                Invoke(new MethodInvoker(() =>
                {
                    uxProgressBar.Visible = true;
                    uxProgressBar.Position = 0;
                }));
                // The bar advances by one whenever the integer part of i3 reaches i + 1. With 200
                // children, i2 is 0.5, so every second child moves the bar by one point. With no
                // children the division gives infinity, but the loop body never runs.
                int count = uxTree.Nodes.FirstNode.Nodes.Count;
                double i2 = 100/(double) count;
                double i3 = 0;
                double i = 0;
                foreach (TreeListNode node in uxTree.Nodes.FirstNode.Nodes)
                {
                    if (GetTypWezla(node) != TypWezla.Analiza) ExpandAllToFull(node);
                    i3 += i2;
                    if ((int) i3 == ((int) i) + 1)
                    {
                        i++;
                        Invoke(new MethodInvoker(() =>
                        {
                            this.uxProgressBar.Position = (int) i;
                            this.uxProgressBar.Refresh();
                        }));
                    }
                }
                Invoke(new MethodInvoker(() => { this.uxProgressBar.Visible = false; }));
            }
        }

        /// <summary>
        /// Works one level deep, despite its name. It hides the node and each direct child, then
        /// shows again every child that has children or is an analysis. The node itself becomes
        /// visible again only if at least one child was kept.
        /// </summary>
        private void ExpandAllToFull(TreeListNode node)
        {
            node.Visible = false;
            foreach (TreeListNode node2 in node.Nodes)
            {
                node2.Visible = false;
                if (node2.HasChildren || GetTypWezla(node2) == TypWezla.Analiza)
                {
                    node2.Visible = true;
                    node.Visible = true;
                }
            }

            // Hidden nodes may leave nothing focused, so focus falls back to the first node.
            if (uxTree.FocusedNode == null)
                uxTree.FocusedNode = uxTree.Nodes.FirstNode;
        }

        /// <summary>
        /// Undoes the show-only-filled mode. It makes the first node and its direct children
        /// visible, or each child of the first node with its own children, with a progress bar
        /// using the same arithmetic as LadujDrzewo.
        /// </summary>
        private void LoadTreeToFull()
        {
            if (uxOgraniczenie.Checked)
            {
                LoadAllNodes(uxTree.Nodes.FirstNode);
            }
            else
            {
                Invoke(new MethodInvoker(() =>
                {
                    uxProgressBar.Visible = true;
                    uxProgressBar.Position = 0;
                }));
                int count = uxTree.Nodes.FirstNode.Nodes.Count;
                double i2 = 100/(double) count;
                double i3 = 0;
                double i = 0;
                foreach (TreeListNode node in uxTree.Nodes.FirstNode.Nodes)
                {
                    LoadAllNodes(node);
                    i3 += i2;
                    if ((int) i3 == ((int) i) + 1)
                    {
                        i++;
                        Invoke(new MethodInvoker(() =>
                        {
                            this.uxProgressBar.Position = (int) i;
                            this.uxProgressBar.Refresh();
                        }));
                    }
                }
                Invoke(new MethodInvoker(() => { this.uxProgressBar.Visible = false; }));
            }
        }

        /// <summary>
        /// Shows the node and its direct children only. Deeper levels are left as they are.
        /// </summary>
        private void LoadAllNodes(TreeListNode node)
        {
            node.Visible = true;
            foreach (TreeListNode node2 in node.Nodes)
            {
                node2.Visible = true;
            }
        }

        /// <summary>
        /// Called when a search finds nothing more. It puts the focus back where the search
        /// started, or on the first node if there was no start, and shows the
        /// no-further-occurrences message.
        /// </summary>
        private void FocusBack(TreeListNode nadanal)
        {
            if (nadanal == null)
                uxTree.FocusedNode = uxTree.Nodes.FirstNode;
            else
                uxTree.FocusedNode = nadanal;
            Context.ViewManager.ShowMessage(OptimaMessageId.BrakDalszychWystapien);
        }

        /// <summary>
        /// Tests one node against the current search. Hidden nodes and node kinds excluded by the
        /// filters never match. For example, with text "ab" and name "xAbc", exact matching fails,
        /// a case-insensitive contains succeeds and a case-sensitive contains fails.
        /// </summary>
        private bool NodeFound(TreeListNode nod)
        {
            if (nod == null)
                return false;
            if (!nod.Visible)
                return false;

            string nazwaa = GetNazwa(nod);

            if (!uAnalizy && GetTypWezla(nod) == TypWezla.Analiza)
                return false;
            if (!uKonteksty && GetTypWezla(nod) == TypWezla.Kontekst)
                return false;
            if (!uProcedury && GetTypWezla(nod) == TypWezla.Procedura)
                return false;

            if (uDokladnaZgodnosc)
            {
                if (uWielkoscLiter)
                    return nazwaa == tekst;
                else
                    return nazwaa.ToLower() == tekst.ToLower();
            }
            else
            {
                if (uWielkoscLiter)
                    return nazwaa.Contains(tekst);
                else
                    return nazwaa.ToLower().Contains(tekst.ToLower());
            }
        }

        /// <summary>
        /// Finds the next match after first in depth-first pre-order and focuses it. If none is
        /// found, FocusBack restores the start node. The search does not wrap around to the top,
        /// and it recurses once for every node it skips.
        /// </summary>
        private void Szukaj(TreeListNode first, TreeListNode poczatekWyszukiwania)
        {
            try
            {
                if (first == null)
                    first = uxTree.Nodes.FirstNode;
                if (first == null)
                    return;
                // The next node is the first child if there is one, otherwise the next sibling.
                TreeListNode node = first.Nodes.FirstNode;
                if (node == null)
                {
                    node = first.NextNode;
                }
                // If there is still no node, the loop climbs the ancestors and takes the first one
                // that has a next sibling. For example, after the last child of the last context
                // of procedure P, it moves to the next sibling of that context's parent, and so on
                // up the tree, and ends with null at the end of the tree.
                for (TreeListNode node1 = first.ParentNode;
                    node == null && node1 != null;
                    node = node1.NextNode, node1 = node1.ParentNode)
                {
                }

                first = node;
                if (node == null)
                {
                    FocusBack(poczatekWyszukiwania);
                    return;
                }
                // A node that does not match becomes the new starting point for the next step of
                // the search.
                if (!NodeFound(first))
                    Szukaj(first, poczatekWyszukiwania);
                else
                {
                    uxTree.FocusedNode = first;
                }
            }
            catch (NullReferenceException)
            {
                // A null node met during the walk is treated as the end of the search.
                FocusBack(poczatekWyszukiwania);
            }
        }

        /// <summary>
        /// Refreshes node after a change. It remembers node's tag for re-focusing and captures the
        /// keys of the focused node, which may differ from node. With ladujPodwezly false, an
        /// analysis node only gets fresh data and a new caption. With true, the node's subtree is
        /// rebuilt and the child whose six keys match the captured ones is focused again.
        /// </summary>
        private void FocusedNodeChange(TreeListNode node, bool ladujPodwezly)
        {
            szukajOstatni = node.Tag;
            TypWezla wezelTyp = GetTypWezla(uxTree.FocusedNode);
            int wezelProcId = GetProcID(uxTree.FocusedNode);
            int wezelKontId = GetKontID(uxTree.FocusedNode);
            int wezelAnalizaId = GetAnalizaId(uxTree.FocusedNode);
            int wezelnadAnlId = GetNadAnliID(uxTree.FocusedNode);
            bool wezelStadnardowa = GetCzyAnalizaStandardowa(uxTree.FocusedNode);
            if (!ladujPodwezly)
            {
                if (GetTypWezla(node) == TypWezla.Analiza)
                {
                    Optima.Common.Logic.Analizy.Analiza an = null;

                    // Reloads the analysis and wraps it in a new connection for the same
                    // procedure, context and parent analysis, then replaces the node's tag and
                    // caption.
                    an = presenter.LadujZaznaczonaAnalize(
                        GetCzyAnalizaStandardowa(node),
                        GetAnalizaId(node));
                    PodlaczenieAnalizy pn = new PodlaczenieAnalizy(GetProcID(node), GetKontID(node),
                        GetNadAnliID(node), an, presenter.Repozytorium, true);
                    pn.LadujDane(false);
                    node.Tag = pn;
                    ZmienDaneWezla(node, pn);
                }
            }
            else
            {
                TreeListNode parent = node.ParentNode;
                TreeListNode dodanywzel = null;
                switch (GetTypWezla(node))
                {
                    // A procedure is reloaded from the presenter, removed and added again under
                    // the same parent. The new node goes to the end, so SortByOrigin restores the
                    // order.
                    case TypWezla.Procedura:
                        DrzewoAnalizProcedura procedura =
                            presenter.LadujWezelProcedury((ProcedureId) GetProcID(node), 0);
                        RemoveNode(node);
                        dodanywzel = DodajProcedura(procedura, parent);
                        if (uxPokazujTylkoWypelnione.Checked) ExpandAllToFull(dodanywzel);
                        foreach (TreeListNode debil in dodanywzel.Nodes)
                        {
                            if (GetTypWezla(debil) == wezelTyp &&
                                GetProcID(debil) == wezelProcId && GetKontID(debil) == wezelKontId &&
                                GetAnalizaId(debil) == wezelAnalizaId && GetNadAnliID(debil) == wezelnadAnlId &&
                                GetCzyAnalizaStandardowa(debil) == wezelStadnardowa)
                            {
                                uxTree.FocusedNode = debil;
                                IsEditable(debil);
                            }
                        }
                        SortByOrigin();
                        break;
                    // A context is rebuilt in place. Its fresh data comes from reloading the whole
                    // procedure and picking the context with the same KontID.
                    case TypWezla.Kontekst:
                        DrzewoAnalizProcedura proc =
                            presenter.LadujWezelProcedury((ProcedureId) GetProcID(node), 0);
                        DrzewoAnalizKontekst kontekstt = null;
                        foreach (DrzewoAnalizKontekst ko in proc.Konteksty)
                        {
                            if (ko.KontID == GetKontID(node))
                            {
                                kontekstt = ko;
                                break;
                            }
                        }
                        // The children are copied to a list first, because deleting nodes while
                        // enumerating node.Nodes would change the collection being enumerated.
                        List<TreeListNode> l = new List<TreeListNode>();
                        foreach (TreeListNode no in node.Nodes)
                        {
                            l.Add(no);
                        }
                        foreach (TreeListNode no in l)
                        {
                            uxTree.DeleteNode(no);
                        }
                        foreach (PodlaczenieAnalizy pod in kontekstt.PodlaczeniaAnaliz)
                        {
                            pod.LadujDane(false);
                            DodajAnalize(pod, node, false);
                        }
                        SortByOrigin();
                        node.Expanded = true;
                        foreach (TreeListNode debil in node.Nodes)
                        {
                            if (GetTypWezla(debil) == wezelTyp &&
                                GetProcID(debil) == wezelProcId && GetKontID(debil) == wezelKontId &&
                                GetAnalizaId(debil) == wezelAnalizaId && GetNadAnliID(debil) == wezelnadAnlId &&
                                GetCzyAnalizaStandardowa(debil) == wezelStadnardowa)
                            {
                                uxTree.FocusedNode = debil;
                                IsEditable(debil);
                            }
                        }
                        break;
                    case TypWezla.Analiza:
                        // The order number (Lp) is kept from the old connection, so the rebuilt
                        // node sorts into the same position.
                        int Lp = GetLpAnalizyNaWezle(node);
                        Optima.Common.Logic.Analizy.Analiza an = null;

                        an = presenter.LadujZaznaczonaAnalize(
                            GetCzyAnalizaStandardowa(node),
                            GetAnalizaId(node));
                        PodlaczenieAnalizy pn = new PodlaczenieAnalizy(GetProcID(node), GetKontID(node),
                            GetNadAnliID(node), an, presenter.Repozytorium, true);
                        pn.Lp = Lp;
                        RemoveNode(node);
                        dodanywzel = DodajAnalize(pn, parent, false);
                        foreach (TreeListNode debil in dodanywzel.Nodes)
                        {
                            if (GetTypWezla(debil) == wezelTyp &&
                                GetProcID(debil) == wezelProcId && GetKontID(debil) == wezelKontId &&
                                GetAnalizaId(debil) == wezelAnalizaId && GetNadAnliID(debil) == wezelnadAnlId &&
                                GetCzyAnalizaStandardowa(debil) == wezelStadnardowa)
                            {
                                uxTree.FocusedNode = debil;
                                IsEditable(debil);
                            }
                        }
                        SortByOrigin();
                        parent.Expanded = true;
                        break;
                } 
            }
        }

        /// <summary>
        /// Puts the connection on the node and refreshes its caption. Both invalidate calls force
        /// the new name to be painted.
        /// </summary>
        private void ZmienDaneWezla(TreeListNode node, PodlaczenieAnalizy aaa)
        {
            node.SetValue(uxNazwa_Kol.Caption, aaa.Analiza.Nazwa);
            node.Tag = aaa;
            uxTree.Invalidate();
            uxTree.InvalidateCell(node, uxNazwa_Kol);
        }

        private void RemoveNode(TreeListNode node)
        {
            uxTree.DeleteNode(node);
        }

        /// <summary>
        /// Rebuilds the whole tree. It clears the presenter cache, creates a root named after the
        /// procedures, then loads either every procedure and the root-level connections, or, in
        /// restricted mode, only the procedure given by procedura and kontekst. After sorting,
        /// show-only-filled is applied again if it is checked.
        /// </summary>
        private void Odswiez()
        {
            presenter.WyczyscCache();
            uxTree.ClearNodes();
            TreeListNode rooot = uxTree.AppendNode(null, null);
            rooot.SetValue(uxNazwa_Kol.Caption, Analizy_Resources.Procedury);
            rooot.ImageIndex = 0;
            // Full load. The root tag is a DrzewoAnalizRoot, so the root node's type is Root.
            if (uxOgraniczenie.Checked == false)
            {
                Invoke(new MethodInvoker(() =>
                {
                    this.uxWczytywanie.Visible = true;
                    this.uxWczytywanie.Refresh();
                }));
                DrzewoAnalizRoot roooot = presenter.LadujWezelRoota(true);
                int ileRobic = roooot.Procedury.Count;
                rooot.Tag = roooot;
                Invoke(new MethodInvoker(() =>
                {
                    uxProgressBar.Visible = true;
                    uxProgressBar.Position = 0;
                }));
                // One progress step per procedure, with the same arithmetic as LadujDrzewo. With
                // no procedures, i2 is infinity and the loop does not run.
                double i2 = 100d / ileRobic;
                double i3 = 0;
                double i = 0;
                foreach (DrzewoAnalizProcedura proc in roooot.Procedury)
                {
                    DodajProcedura(proc, rooot);
                    i3 += i2;
                    if ((int) i3 == ((int) i) + 1)
                    {
                        i++;
                        Invoke(new MethodInvoker(() =>
                        {
                            this.uxProgressBar.Position = (int) i;
                            this.uxProgressBar.Refresh();
                        }));
                    }
                }

                foreach (PodlaczenieAnalizy pod in roooot.PodlaczeniaAnaliz)
                {
                    DodajAnalize(pod, rooot, false);
                }
                rooot.Expanded = true;
            }
            else
            {
                // Restricted load. The root tag is the procedure object, so the root node itself
                // counts as a Procedura, and the same procedure is also added as its child.
                DrzewoAnalizProcedura roooot =
                    presenter.LadujWezelProcedury(procedura, kontekst);
                rooot.Tag = roooot;
                DodajProcedura(roooot, rooot);
                rooot.Expanded = true;
            }
            uxProgressBar.Visible = false;
            Invoke(new MethodInvoker(() =>
            {
                this.uxWczytywanie.Visible = false;
                this.uxWczytywanie.Refresh();
                this.uxWczytywanie.Update();
            }));
            SortByOrigin();
            if (uxPokazujTylkoWypelnione.Checked)
            {
                LadujDrzewo();
            }
        }

        /// <summary>
        /// Returns true when an ancestor carries the analysis id childID. Ids of 0 or below are
        /// never checked. Non-analysis ancestors report -1, so they never match a positive id.
        /// </summary>
        private bool ChekParent(TreeListNode parent, int childID)
        {
            if (childID > 0)
            {
                if (parent == null)
                    return false;
                if (GetAnalizaId(parent) == childID)
                    return true;
                else
                    return ChekParent(parent.ParentNode, childID);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Setting an ascending order on the name column, whose sort mode is Custom, makes the tree
        /// sort through uxTreeCompareNodeValues. BeginSort and EndSort group this into a single
        /// sort.
        /// </summary>
        private void SortByOrigin()
        {
            uxTree.BeginSort();
            uxNazwa_Kol.SortOrder = SortOrder.Ascending;
            uxTree.EndSort();
        }

        /// <summary>
        /// Opens the editor to add a new analysis under the focused node. On a non-analysis node,
        /// the standard flag is true only in supervisor mode, because GetCzyAnalizaStandardowa
        /// returns false for such nodes. On an analysis node, the procedure and context are passed
        /// as -1 and the parent is the analysis id.
        /// </summary>
        private void WezelKontrekst()
        {
            EdycjaAnalizyView edycja = new EdycjaAnalizyView(this.Context);
            if (GetTypWezla(uxTree.FocusedNode) != TypWezla.Analiza)
            {
                bool standard = GetCzyAnalizaStandardowa(uxTree.FocusedNode);
                if (presenter.SupervisorMode) standard = true;
                presenter.PrzygotowanieDoDodaniaAnalizy(edycja, standard,
                    GetProcID(uxTree.FocusedNode),
                    GetKontID(uxTree.FocusedNode), GetNadAnliID(uxTree.FocusedNode));
            }
            else
            {
                presenter.PrzygotowanieDoDodaniaAnalizy(edycja, GetCzyAnalizaStandardowa(uxTree.FocusedNode),
                    -1, -1, GetAnalizaId(uxTree.FocusedNode));
            }
            // The handler is subscribed before ShowModal, so changes reported while the editor is
            // open refresh the focused node with the LadujPodwezly value from the event.
            edycja.ZmianaWezlaEvent += NodeChangedProgramatically;
            Context.ViewManager.ShowModal(this, edycja);
        }

        /// <summary>
        /// Edits the focused analysis. The focused connection is remembered first, so the full
        /// reload started by the editor's event focuses it again. The cast requires the focused
        /// node to hold a PodlaczenieAnalizy.
        /// </summary>
        private void Edytuj()
        {
            szukajOstatni = (PodlaczenieAnalizy) uxTree.FocusedNode.Tag;
            Logic.Analizy.Analiza an = presenter.LadujZaznaczonaAnalize(
                GetCzyAnalizaStandardowa(uxTree.FocusedNode),
                GetAnalizaId(uxTree.FocusedNode));
            EdycjaAnalizyView edycja = new EdycjaAnalizyView(this.Context);
            presenter.PrzygotowanieDoEdycjiAnalizy(an, edycja, GetProcID(uxTree.FocusedNode),
                GetKontID(uxTree.FocusedNode), GetNadAnliID(uxTree.FocusedNode));
            edycja.ZmianaWezlaEvent += NodeChangedReloadAll;
            Context.ViewManager.ShowModal(this, edycja);
        }

        /// <summary>
        /// Opens the editor in clone mode on the focused analysis. After a change, the parent of
        /// the focused node is rebuilt. The Clone flag is reset once the modal editor returns.
        /// </summary>
        private void Clone()
        {
            Logic.Analizy.Analiza an = presenter.LadujZaznaczonaAnalize(
                GetCzyAnalizaStandardowa(uxTree.FocusedNode),
                GetAnalizaId(uxTree.FocusedNode));
            EdycjaAnalizyView edycja = new EdycjaAnalizyView(Context);
            edycja.Clone = true;
            presenter.PrzygotowanieDoEdycjiAnalizy(an, edycja, GetProcID(uxTree.FocusedNode),
                GetKontID(uxTree.FocusedNode), GetNadAnliID(uxTree.FocusedNode));
            edycja.ZmianaWezlaEvent += NodeChanged;
            Context.ViewManager.ShowModal(this, edycja);
            edycja.Clone = false;
        }

        /// <summary>
        /// Deletes the focused node through the presenter after confirmation. A node with children
        /// or sub-connections gets a warning that they will be disconnected. After the full reload,
        /// the saved parent Id is looked up in the rebuilt tree and that node is focused.
        /// </summary>
        private void Usun()
        {
            presenter.UprawnieniaUsunieciaAnalizy();

            DialogResult d;
            if (ChecIfCanDelete(uxTree.FocusedNode))
                d = this.ViewManager.ShowMessage(MessageType.Question,
                    Analizy_Resources.Czy_napewno_chcesz_usunąć_wybrany_element_Elementy_które_zawiera_zostaną_odłączone);
            else
                d = this.ViewManager.ShowMessage(OptimaMessageId.CzyUsunacPytanie);
            if (d.IsPositive())
            {
                // The parent Id is read before Odswiez, because the rebuild clears every node and
                // the focused node with it.
                int parentid = uxTree.FocusedNode.ParentNode.Id;


                presenter.UsunZaznaczonaAnalize(
                    GetTypWezla(uxTree.FocusedNode),
                    GetCzyAnalizaStandardowa(uxTree.FocusedNode),
                    GetAnalizaId(uxTree.FocusedNode));
                Odswiez();
                TreeListNode node = uxTree.FindNodeByID(parentid);
                uxTree.Focus();
                uxTree.SetFocusedNode(node);
            }
        }

        /// <summary>
        /// Opens the search-parameters dialog with the current settings. WyszukiwarkaOnSaved copies
        /// the edited settings back and starts the search.
        /// </summary>
        private void LokalizacjaAnalizy()
        {
            ParametrySzukaniaAnalizView szukajka = new ParametrySzukaniaAnalizView(
                this.Context, ProcedureId.ParametrySzukaniaAnaliz);
            szukajka.Init(tekst, uAnalizy, uKonteksty, uProcedury, uWielkoscLiter, uDokladnaZgodnosc);
            Context.ViewManager.ShowModal(this, szukajka);
            szukajka.Saved += this.WyszukiwarkaOnSaved;
            uxTree.Focus();
        }

        /// <summary>
        /// Opens the editor for the connection condition of the focused node, passing its standard
        /// flag, procedure, context, parent analysis and analysis id. The tree is not reloaded
        /// afterwards.
        /// </summary>
        private void Warunek()
        {
            WarunekPodlaczeniaAnalizyView view = new WarunekPodlaczeniaAnalizyView(contextt);
            presenter.PrzygotowanieDoEdycjiWarunkuPodlaczenia(view, GetCzyAnalizaStandardowa(uxTree.FocusedNode),
                GetProcID(uxTree.FocusedNode),
                GetKontID(uxTree.FocusedNode), GetNadAnliID(uxTree.FocusedNode),
                GetAnalizaId(uxTree.FocusedNode));

            Context.ViewManager.ShowModal(this, view);
        }

        /// <summary>
        /// Marks the focused analysis as the default. Under a parent analysis the parent's id is
        /// passed; otherwise the procedure and context are. The parent's subtree is then rebuilt so
        /// the bold default style moves to the new node.
        /// </summary>
        private void UstawDomyslna()
        {
            if (GetTypWezla(uxTree.FocusedNode.ParentNode) == TypWezla.Analiza)
            {
                presenter.UstawDomyslnaAnalize(GetCzyAnalizaStandardowa(uxTree.FocusedNode),
                    GetAnalizaId(uxTree.FocusedNode), GetAnalizaId(uxTree.FocusedNode.ParentNode));
            }
            else
                presenter.UstawDomyslnaAnalize(GetCzyAnalizaStandardowa(uxTree.FocusedNode),
                    GetAnalizaId(uxTree.FocusedNode), GetProcID(uxTree.FocusedNode),
                    GetKontID(uxTree.FocusedNode));
            FocusedNodeChange(uxTree.FocusedNode.ParentNode, true);
        }

        /// <summary>
        /// Disconnects the focused analysis, from its parent analysis or from its procedure and
        /// context, then reloads everything. The parent's tag is remembered so the parent node is
        /// focused again after the rebuild.
        /// </summary>
        private void Odlacz()
        {
            if (uxTree.FocusedNode.ParentNode != null)
                szukajOstatni = uxTree.FocusedNode.ParentNode.Tag;
            if (uxTree.FocusedNode.ParentNode != null &&
                GetTypWezla(uxTree.FocusedNode.ParentNode) == TypWezla.Analiza)
            {
                presenter.OdlaczAnalize(GetCzyAnalizaStandardowa(uxTree.FocusedNode),
                    GetAnalizaId(uxTree.FocusedNode),
                    GetNadAnliID(uxTree.FocusedNode));
            }
            else
            {
                presenter.OdlaczAnalize(GetCzyAnalizaStandardowa(uxTree.FocusedNode),
                    GetProcID(uxTree.FocusedNode),
                    GetKontID(uxTree.FocusedNode), GetAnalizaId(uxTree.FocusedNode));
            }
            Odswiez();
        }

        /// <summary>
        /// Removes the focused node from the tree only; nothing is sent to the presenter.
        /// </summary>
        public void UsunZaznaczonyWezel()
        {
            uxTree.DeleteNode(uxTree.FocusedNode);
        }

        /// <summary>
        /// Refreshes the focused node, either its data only or its whole subtree, through
        /// FocusedNodeChange.
        /// </summary>
        public void OdswiezZaznaczonyWezel(bool ladujPodwezly)
        {
            FocusedNodeChange(uxTree.FocusedNode, ladujPodwezly);
        }

        #region warto1ciWezlaTablicaPlus

        /// <summary>
        /// Maps a node to its kind from the type of its Tag. A null node or an unknown tag gives
        /// None. uxTreeCompareNodeValues uses the enum order to rank node kinds.
        /// </summary>
        private TypWezla GetTypWezla(TreeListNode node)
        {
            if (node == null)
                return TypWezla.None;
            if (node.Tag is DrzewoAnalizRoot)
                return TypWezla.Root;
            else if ((node.Tag is DrzewoAnalizProcedura))
                return TypWezla.Procedura;
            else if ((node.Tag is DrzewoAnalizKontekst))
                return TypWezla.Kontekst;
            else if ((node.Tag is PodlaczenieAnalizy))
                return TypWezla.Analiza;
            else
                return TypWezla.None;
        }

        /// <summary>
        /// Procedure id for any node kind. Context and procedure ids are enum values cast to int,
        /// and other tags give -1. Unlike GetTypWezla, this and the helpers below read node.Tag
        /// directly, so node must not be null.
        /// </summary>
        private int GetProcID(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy)
            {
                return (node.Tag as PodlaczenieAnalizy).ProcID;
            }
            else if (node.Tag is DrzewoAnalizKontekst)
            {
                return (int) (node.Tag as DrzewoAnalizKontekst).ProcID;
            }
            else if (node.Tag is DrzewoAnalizProcedura)
            {
                return (int) (node.Tag as DrzewoAnalizProcedura).ProcID;
            }
            else
                return -1;
        }

        /// <summary>
        /// Context id of the node. A procedure node gives 0, which matches the kontID part of its
        /// expand-state key, and untagged nodes give -1.
        /// </summary>
        private int GetKontID(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy)
            {
                return (node.Tag as PodlaczenieAnalizy).KontID;
            }
            else if (node.Tag is DrzewoAnalizKontekst)
            {
                return (node.Tag as DrzewoAnalizKontekst).KontID;
            }
            else if (node.Tag is DrzewoAnalizProcedura)
            {
                return 0;
            }
            else
                return -1;
        }

        /// <summary>
        /// Analysis id for connection nodes, -1 otherwise. ChekParent and uxTestuj_Click rely on
        /// the value being negative for non-analysis nodes.
        /// </summary>
        private int GetAnalizaId(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy)
                return (node.Tag as PodlaczenieAnalizy).Analiza.ID;
            else
                return -1;
        }

        /// <summary>
        /// Id of the parent analysis stored in the connection, or -1 for nodes that are not
        /// connections.
        /// </summary>
        private int GetNadAnliID(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy)
                return (node.Tag as PodlaczenieAnalizy).NadAnlID;
            else
                return -1;
        }

        /// <summary>
        /// Standard flag of the connection. Non-analysis nodes count as not standard, which the
        /// permission checks and the add command rely on.
        /// </summary>
        private bool GetCzyAnalizaStandardowa(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy)
                return (node.Tag as PodlaczenieAnalizy).Standardowa;
            else
                return false;
        }

        /// <summary>
        /// Order number (Lp) of the connection, which sorts sibling analyses that share the same
        /// standard flag. Other nodes give -1.
        /// </summary>
        private int GetLpAnalizyNaWezle(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy)
                return (node.Tag as PodlaczenieAnalizy).Lp;
            else
                return -1;
        }

        /// <summary>
        /// Name used by the search and by the sort of procedures. Untagged nodes give an empty
        /// string, which only matches an empty contains search.
        /// </summary>
        private string GetNazwa(TreeListNode node)
        {
            if (node.Tag is PodlaczenieAnalizy)
                return (node.Tag as PodlaczenieAnalizy).Analiza.Nazwa;
            else if (node.Tag is DrzewoAnalizKontekst)
                return (node.Tag as DrzewoAnalizKontekst).Nazwa;
            else if (node.Tag is DrzewoAnalizProcedura)
                return (node.Tag as DrzewoAnalizProcedura).Nazwa;
            else
                return "";
        }

        #endregion

        /// <summary>
        /// True when deleting would affect more than this node: it has child nodes in the tree, or
        /// its analysis has sub-connections even if filters hide them. The key handler refuses
        /// Delete when this is true, and Usun uses it to pick the warning text.
        /// </summary>
        private bool ChecIfCanDelete(TreeListNode node)
        {
            if (node.HasChildren)
                return true;
            if (node.Tag == null)
                return false;
            if (!(node.Tag is PodlaczenieAnalizy))
                return false;
            PodlaczenieAnalizy pod = (PodlaczenieAnalizy) node.Tag;
            return pod.Analiza.PodlaczeniaPodAnalizBezSprawdzaniaWarunku.Count > 0;
        }

        #region zdarzenia kontrolki

        /// <summary>
        /// Button states follow the focused node of the analysis tree.
        /// </summary>
        protected void uxTree_focusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                IsEditable(e.Node);
            }
        }

        /// <summary>
        /// Sets the command buttons for the node kind. Unknown nodes disable everything. An
        /// analysis can always be edited, and it can be added to, connected, disconnected and
        /// deleted only when it is a user analysis or in supervisor mode. Root, procedure and
        /// context nodes allow only add and connect.
        /// </summary>
        private void IsEditable(TreeListNode node)
        {
            if (GetTypWezla(node) == TypWezla.None)
            {
                uxEdytuj.Enabled = false;
                uxDodaj.Enabled = false;
                uxPodlacz.Enabled = false;
                uxOdlacz.Enabled = false;
                uxUsun.Enabled = false;
            }
            else if (GetTypWezla(node) == TypWezla.Analiza)
            {
                uxEdytuj.Enabled = true;
                if (!GetCzyAnalizaStandardowa(node) || presenter.SupervisorMode)
                {
                    uxDodaj.Enabled = true;
                    uxPodlacz.Enabled = true;
                    uxOdlacz.Enabled = true;
                    uxUsun.Enabled = true;
                }
                else
                {
                    uxDodaj.Enabled = false;
                    uxPodlacz.Enabled = false;
                    uxOdlacz.Enabled = false;
                    uxUsun.Enabled = false;
                }
            }
            else
            {
                uxEdytuj.Enabled = false;
                uxDodaj.Enabled = true;
                uxPodlacz.Enabled = true;
                uxOdlacz.Enabled = false;
                uxUsun.Enabled = false;
            }
        }

        /// <summary>
        /// Builds the expand-state table. The four-column primary key is what makes Rows.Find and
        /// Rows.Contains work with the four key values.
        /// </summary>
        private void UtworzTabeleRozwiniec()
        {
            nodesExpandInformations = new DataTable();
            DataColumn cm = nodesExpandInformations.Columns.Add("procID", typeof (int));
            DataColumn cm2 = nodesExpandInformations.Columns.Add("kontID", typeof (int));
            DataColumn cm3 = nodesExpandInformations.Columns.Add("nadAnlID", typeof (int));
            DataColumn cm4 = nodesExpandInformations.Columns.Add("anlID", typeof (int));
            DataColumn cm5 = nodesExpandInformations.Columns.Add("expanded", typeof (bool));
            nodesExpandInformations.PrimaryKey = new DataColumn[] {cm, cm2, cm3, cm4};
        }

        /// <summary>
        /// The order matters. The table must exist before Odswiez reads it. SetUpMenuEvents must
        /// run before uxTreeFindNext is used. The tree is built before IsEditable reads the focused
        /// node.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            uxTree.NodeChanged += uxTreeNodeChanged;
            uxTree.BeforeDragNode += uxTreeBeforeDragNode;
            uxTree.AfterDragNode += uxTreeAfterDragNode;
            uxTree.CalcNodeDragImageIndex += uxTreeCalcNodeDragImageIndex;
            uxTree.DragDrop += uxTreeDragDrop;
            uxTree.BeforePopupMenu += uxTreeBeforePopupMenu;
            // Adds one image from the form's image list to the images available while dragging
            // nodes.
            uxTree.Painter.NodeDragImages.AddImage(uxImageListFromGlobalResource1.Images[4]);

            uxTree.SelectItemMenuItem.Visible = false;
            uxTreeParametry.SelectItemMenuItem.Visible = false;

            uxTree.OptionsBehavior.AllowResetLayout = false;
            uxTreeParametry.OptionsBehavior.AllowResetLayout = false;

            // Created before base.OnLoad and Odswiez, because restricted mode reads and fills it
            // while nodes are being added.
            UtworzTabeleRozwiniec();
            base.OnLoad(e);
            SetUpMenuEvents();

            uxTreeFindNext.Enabled = false;

            uxTree.CompareNodeValues += uxTreeCompareNodeValues;
            uxTree.NodeCellStyle += uxTreeNodeCellStyle;

            uxTabControl.SelectedPageChanged += uxTabControlSelectedPageChanged;

            Odswiez();
            IsEditable(uxTree.FocusedNode);

            tekst = "";

            uAnalizy = true;
            uKonteksty = false;
            uProcedury = false;
            uWielkoscLiter = false;
            uDokladnaZgodnosc = false;
            LadujParametry();
            uxTree.Focus();
        }

        /// <summary>
        /// Checks each drop target while dragging. The move is allowed unless the target is a
        /// connection whose standard flag differs from the dragged analysis, or a standard one
        /// outside supervisor mode, or the same analysis. A rejected target gets no drop effect and
        /// image 3. Root, procedure and context targets are always allowed.
        /// </summary>
        private void uxTreeCalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            przeniesienieDozwolone = true;
            if (e.Node.Tag is PodlaczenieAnalizy)
            {
                bool idstandard = analizaPrzenoszenia.Standardowa;
                bool isstandard = ((PodlaczenieAnalizy) e.Node.Tag).Analiza.Standardowa;
                if (isstandard != idstandard || ((!presenter.SupervisorMode) && isstandard))
                {
                    e.DragArgs.Effect = DragDropEffects.None;
                    e.ImageIndex = 3;
                    przeniesienieDozwolone = false;
                }
                if (((PodlaczenieAnalizy) e.Node.Tag).Analiza == analizaPrzenoszenia)
                {
                    e.DragArgs.Effect = DragDropEffects.None;
                    e.ImageIndex = 3;
                    przeniesienieDozwolone = false;
                }
            }
        }

        /// <summary>
        /// Enables every popup item, then disables some by position in the collection. Changing the
        /// order of the built-in or custom items in SetUpMenuEvents therefore changes what each
        /// index controls. Item 11 follows the search text, and items 12 and 13 are limited in the
        /// same way as Ctrl+Up and Ctrl+Down in the key handler.
        /// </summary>
        private void uxTreeBeforePopupMenu(object sender, MenuEventArgs e)
        {
            DXMenuItemCollection items = e.PopupMenu.Items;
            foreach (DXMenuItem item in items)
                item.Enabled = true;
            items[11].Enabled = tekst != "";
            TreeListNode node = uxTree.FocusedNode;
            if (GetTypWezla(node) == TypWezla.Analiza)
            {
                if (GetCzyAnalizaStandardowa(node) && !presenter.SupervisorMode)
                {
                    items[1].Enabled = false;
                    items[3].Enabled = false;
                    items[5].Enabled = false;
                    items[6].Enabled = false;
                    items[12].Enabled = false;
                    items[13].Enabled = false;
                }
                // GetTypWezla accepts null, so when there is no next node the first test already
                // disables the item, and the standard-flag comparison only runs for an existing
                // analysis sibling.
                if (!(GetTypWezla(node.NextNode) == TypWezla.Analiza && node.NextNode != null) ||
                    GetCzyAnalizaStandardowa(node) != GetCzyAnalizaStandardowa(node.NextNode))
                    items[13].Enabled = false;
                if (!(GetTypWezla(node.PrevNode) == TypWezla.Analiza && node.PrevNode != null) ||
                    GetCzyAnalizaStandardowa(node) != GetCzyAnalizaStandardowa(node.PrevNode))
                    items[12].Enabled = false;
            }
            else
            {
                // Non-analysis nodes lose the items that act on an existing analysis.
                items[2].Enabled = false;
                items[3].Enabled = false;
                items[4].Enabled = false;
                items[6].Enabled = false;
                items[7].Enabled = false;
                items[12].Enabled = false;
                items[13].Enabled = false;
            }
            // Restoring the standard analyses is offered only on the root node.
            if (GetTypWezla(node) == TypWezla.Root)
                uxTreeStandardRefresh.Enabled = true;
            else
                uxTreeStandardRefresh.Enabled = false;
        }

        /// <summary>
        /// Cancels a drop the last check rejected and records whether the drop copies or moves.
        /// </summary>
        private void uxTreeDragDrop(object sender, DragEventArgs e)
        {
            if (!przeniesienieDozwolone)
                e.Effect = DragDropEffects.None;
            if (e.Effect == DragDropEffects.Copy)
                isNodeDraggedToCopy = true;
            else
                isNodeDraggedToCopy = false;
        }

        /// <summary>
        /// Runs after a connection node is dropped. Outside supervisor mode a standard analysis is
        /// not moved; instead a user copy is saved with id 0 and the copy suffix, then connected to
        /// the drop parent's procedure and context. Otherwise the connection is moved through the
        /// presenter or connected again as a copy. Every path ends with a full reload.
        /// </summary>
        private void uxTreeAfterDragNode(object sender, NodeEventArgs e)
        {
            PodlaczenieAnalizy pod = (PodlaczenieAnalizy) e.Node.Tag;
            // Since the first test needs supervisor mode to be false, the second test reduces to
            // pod.Standardowa. For example, a non-supervisor dragging a standard analysis always
            // takes the copy path.
            if (!presenter.SupervisorMode && pod.Standardowa != presenter.SupervisorMode)
            {
                Logic.Analizy.Analiza kopia = new Logic.Analizy.Analiza(pod.Analiza.Standardowa, pod.Analiza.ID,
                    new Logic.Analizy.RepozytoriumAnaliz());
                kopia.LadujDaneKompletne();
                // Setting the id to 0 before Zapisz saves the copy as a separate analysis.
                kopia.SetID(0);
                kopia.LadowanieDanych = true;
                if (!presenter.SupervisorMode)
                    kopia.Nazwa = kopia.Nazwa + " (" + Properties.Resources.Copy + ")";
                kopia.Standardowa = presenter.SupervisorMode;
                kopia.LadowanieDanych = false;
                kopia.Zapisz();
                e.Node.Tag = kopia.Podlacz(GetProcID(e.Node.ParentNode), GetKontID(e.Node.ParentNode));
                NodeChangedReloadAll(sender, new ZmianaWezlaEventArgs(true));
            }
            else
            {
                if (!isNodeDraggedToCopy)
                {
                    e.Node.Tag = presenter.PrzelaczAnalize(pod, GetProcID(e.Node.ParentNode),
                        GetKontID(e.Node.ParentNode), GetAnalizaId(e.Node.ParentNode));
                }
                else
                {
                    // For a copy, the node is connected under a parent analysis by its id, or
                    // otherwise under the parent's procedure and context.
                    if (GetTypWezla(e.Node.ParentNode) == TypWezla.Analiza)
                        e.Node.Tag = pod.Analiza.Podlacz(GetAnalizaId(e.Node.ParentNode));
                    else
                        e.Node.Tag = pod.Analiza.Podlacz(GetProcID(e.Node.ParentNode), GetKontID(e.Node.ParentNode));
                }
                NodeChangedReloadAll(sender, new ZmianaWezlaEventArgs(true));
            }
        }

        /// <summary>
        /// Only analysis nodes can be dragged. The dragged analysis is kept for the drop-target
        /// check.
        /// </summary>
        private void uxTreeBeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            if (GetTypWezla(e.Node) != TypWezla.Analiza)
            {
                e.CanDrag = false;
            }
            else
            {
                e.CanDrag = true;
                analizaPrzenoszenia = ((PodlaczenieAnalizy) e.Node.Tag).Analiza;
            }
        }

        /// <summary>
        /// Saves a changed expand state into the existing row for the node. Rows are only created
        /// while nodes are added in restricted mode, so in other modes Find returns null and
        /// nothing is saved.
        /// </summary>
        private void uxTreeNodeChanged(object sender, NodeChangedEventArgs e)
        {
            if (e.ChangeType == NodeChangeTypeEnum.Expanded)
            {
                DataRow row = null;
                if (e.Node.Tag is PodlaczenieAnalizy)
                {
                    PodlaczenieAnalizy pod = (PodlaczenieAnalizy) e.Node.Tag;
                    row = nodesExpandInformations.Rows.Find(new object[] {pod.ProcID, pod.KontID, pod.NadAnlID, pod.Analiza.ID});
                }
                if (e.Node.Tag is DrzewoAnalizKontekst)
                {
                    DrzewoAnalizKontekst kont = (DrzewoAnalizKontekst) e.Node.Tag;
                    row = nodesExpandInformations.Rows.Find(new object[] {kont.ProcID, kont.KontID, -1, -1});
                }
                if (e.Node.Tag is DrzewoAnalizProcedura)
                {
                    DrzewoAnalizProcedura proc = (DrzewoAnalizProcedura) e.Node.Tag;
                    row = nodesExpandInformations.Rows.Find(new object[] {proc.ProcID, 0, -1, -1});
                }
                if (row != null)
                    row["expanded"] = e.Node.Expanded;
            }
        }

        /// <summary>
        /// Gives keyboard focus to the tree on the newly selected tab: the analysis tree on page 0,
        /// the variables tree on page 1.
        /// </summary>
        private void uxTabControlSelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (uxTabControl.SelectedTabPageIndex == 0)
            {
                uxTree.Focus();
            }
            else if (uxTabControl.SelectedTabPageIndex == 1)
            {
                uxTreeParametry.Focus();
            }
        }

        /// <summary>
        /// A double click on a cell focuses that node, and opens the editor when it is an analysis.
        /// </summary>
        private void uxTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hitInfo = uxTree.CalcHitInfo(new Point(e.X, e.Y));
            if (e.Clicks == 2 && hitInfo.HitInfoType == HitInfoType.Cell)
            {
                uxTree.SetFocusedNode(hitInfo.Node);
                if (GetTypWezla(hitInfo.Node) == TypWezla.Analiza)
                    Edytuj();
            }
        }

        /// <summary>
        /// Custom sort order. Nodes of different kinds are ordered by the TypWezla enum value,
        /// procedures by name and contexts by KontID. Analyses put user ones before standard ones,
        /// then sort by Lp. For example, a user analysis with Lp 2 comes before a standard one with
        /// Lp 1.
        /// </summary>
        private void uxTreeCompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {
            if (e.Node1.Equals(e.Node2))
            {
                e.Result = 0;
                return;
            }
            TypWezla typ1 = GetTypWezla(e.Node1);
            TypWezla typ2 = GetTypWezla(e.Node2);
            if (typ1 != typ2)
                e.Result = typ1.CompareTo(typ2);
            else if (typ1 == TypWezla.Procedura)
                e.Result = GetNazwa(e.Node1).CompareTo(GetNazwa(e.Node2));
            else if (typ1 == TypWezla.Kontekst)
                e.Result = GetKontID(e.Node1) > GetKontID(e.Node2) ? 1 : -1;
            else if (GetCzyAnalizaStandardowa(e.Node1) != GetCzyAnalizaStandardowa(e.Node2))
                e.Result = GetCzyAnalizaStandardowa(e.Node1) ? 1 : -1;
            else if (GetLpAnalizyNaWezle(e.Node1) > GetLpAnalizyNaWezle(e.Node2))
                e.Result = 1;
            else if (GetLpAnalizyNaWezle(e.Node1) < GetLpAnalizyNaWezle(e.Node2))
                e.Result = -1;
            else
                e.Result = 0;
        }

        /// <summary>
        /// Shows connection nodes in different styles. The default analysis is bold. In supervisor
        /// mode standard analyses use the RGB colour (0,150,0). User analyses always use (0,0,150)
        /// in italics.
        /// </summary>
        private void uxTreeNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node.Tag is PodlaczenieAnalizy)
            {
                PodlaczenieAnalizy pod = (PodlaczenieAnalizy) e.Node.Tag;
                if (pod.Domyslna)
                {
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold | e.Appearance.Font.Style);
                }
                if (pod.Standardowa)
                {
                    if (presenter.SupervisorMode)
                        e.Appearance.ForeColor = Color.FromArgb(0, 150, 0);
                }
                else
                {
                    e.Appearance.ForeColor = Color.FromArgb(0, 0, 150);
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Italic | e.Appearance.Font.Style);
                }
            }
        }

        /// <summary>
        /// Wires the built-in add, edit and delete items to the buttons' handlers and appends the
        /// custom items in a fixed order, which sets the popup positions used in
        /// uxTreeBeforePopupMenu. BeginGroup starts a new group before an item.
        /// </summary>
        private void SetUpMenuEvents()
        {
            uxTree.AddNewItemMenuItem.Click += uxDodaj_Click;
            uxTree.AddNewItemMenuItem.Shortcut = Shortcut.Ins;
            uxTree.EditItemMenuItem.Click += uxEdytuj_Click;
            uxTree.EditItemMenuItem.Shortcut = Shortcut.CtrlE;
            uxTree.EditItemMenuItem.BeginGroup = true;
            uxTree.DeleteSelectedItemsMenuItem.Click += uxUsun_Click;
            uxTree.DeleteSelectedItemsMenuItem.Shortcut = Shortcut.Del;

            uxEdytujWarunekPodlaczenia = new DXMenuItem(Analizy_Resources.Edytuj_warunek_podłączenia);
            uxTreePodlacz = new DXMenuItem(Analizy_Resources.Podłącz_analizę);
            uxTreeOdlacz = new DXMenuItem(Analizy_Resources.Odłącz_analizę);
            uxUstawDomyslna = new DXMenuItem(Analizy_Resources.Przestaw_domyślną_analizę);
            uxTreePrzegladAnaliz = new DXMenuItem(Analizy_Resources.Przegląd_analiz);
            uxTreePrzegladAnalizWstawek = new DXMenuItem(Analizy_Resources.Przegląd_wstawek_analiz);
            uxTreeFind = new DXMenuItem(Analizy_Resources.SzukajDot3);
            uxTreeFindNext = new DXMenuItem(Analizy_Resources.Znajdź_następny);
            uxTreeLiftUp = new DXMenuItem(Analizy_Resources.Podnieś_analizę);
            uxTreeLiftDn = new DXMenuItem(Analizy_Resources.Obniż_analizę);
            // Submenu for tree levels. The handlers it calls (ExpandAll, CollapseAll, TypeTwo) do
            // something different from what their names say.
            uxTreePoziomy = new DXSubMenuItem(Analizy_Resources.PoziomyNaDrzewieAnaliz);
            DXMenuItem uxTreePoziomy1 = new DXMenuItem(Analizy_Resources.PoziomyNaDrzewieAnaliz_Procedur);
            DXMenuItem uxTreePoziomy3 = new DXMenuItem(Analizy_Resources.PoziomyNaDrzewieAnaliz_Kontekstów);
            DXMenuItem uxTreePoziomy4 = new DXMenuItem(Analizy_Resources.PoziomyNaDrzewieAnaliz_Analiz_startowych);
            uxTreeStandardRefresh = new DXMenuItem(Analizy_Resources.Odtwarzanie_analiz_standardowych);

            uxEdytujWarunekPodlaczenia.Click += uxEdytujWarunekPodlaczenia_Click;
            uxTree.AddCustomMenuItem(uxEdytujWarunekPodlaczenia);

            uxTreePodlacz.Click += uxPodlacz_Click;
            uxTreePodlacz.BeginGroup = true;
            uxTree.AddCustomMenuItem(uxTreePodlacz);
            uxTreeOdlacz.Click += uxTreeOdlacz_Click;
            uxTree.AddCustomMenuItem(uxTreeOdlacz);
            uxUstawDomyslna.Click += uxUstawDomyslna_Click;
            uxTree.AddCustomMenuItem(uxUstawDomyslna);
            uxUstawDomyslna.Shortcut = Shortcut.CtrlShiftD;
            uxUstawDomyslna.BeginGroup = true;
            uxTreePrzegladAnaliz.Click += uxTreePrzegladAnaliz_Click;
            uxTree.AddCustomMenuItem(uxTreePrzegladAnaliz);
            uxTreePrzegladAnaliz.BeginGroup = true;
            uxTreePrzegladAnalizWstawek.Click += uxTreePrzegladAnalizWstawek_Click;
            uxTree.AddCustomMenuItem(uxTreePrzegladAnalizWstawek);
            uxTreeFind.Click += uxSzukajUchw_Click;
            uxTree.AddCustomMenuItem(uxTreeFind);
            uxTreeFind.Shortcut = Shortcut.CtrlShiftF;
            uxTreeFind.BeginGroup = true;
            uxTreeFindNext.Click += uxSearch_Click;
            uxTreeFindNext.Shortcut = Shortcut.F3;
            uxTreeFindNext.Enabled = false;
            uxTree.AddCustomMenuItem(uxTreeFindNext);
            uxTreeLiftUp.BeginGroup = true;
            uxTreeLiftUp.Click += uxTreeLiftUp_Click;
            uxTree.AddCustomMenuItem(uxTreeLiftUp);
            uxTreeLiftDn.Click += uxTreeLiftDn_Click;
            uxTree.AddCustomMenuItem(uxTreeLiftDn);
            uxTreePoziomy.BeginGroup = true;
            uxTree.AddCustomMenuItem(uxTreePoziomy);
            uxTreePoziomy1.Click += uxTreePoziomy1_Click;
            uxTreePoziomy3.Click += uxTreePoziomy3_Click;
            uxTreePoziomy4.Click += uxTreePoziomy4_Click;
            uxTreePoziomy.Items.Add(uxTreePoziomy1);
            uxTreePoziomy.Items.Add(uxTreePoziomy3);
            uxTreePoziomy.Items.Add(uxTreePoziomy4);

            uxTreeStandardRefresh.BeginGroup = true;
            // Ctrl+A is also handled directly in KonfiguracjaAnalizView_KeyDown.
            uxTreeStandardRefresh.Shortcut = Shortcut.CtrlA;
            uxTreeStandardRefresh.Click += uxTreeStandardRefresh_Click;
            uxTree.AddCustomMenuItem(uxTreeStandardRefresh);
        }

        /// <summary>
        /// Restores the standard analyses after a yes/no confirmation. Only Yes continues, and the
        /// tree is not reloaded afterwards.
        /// </summary>
        private void uxTreeStandardRefresh_Click(object sender, EventArgs e)
        {
            DialogResult dres = Context.ViewManager.ShowMessage(OptimaMessageId.CzyNaPewnoChcetePyn, new MessageParameter("%1", Analizy_Resources.wykonać_odtwarzanie_analiz_standardowych));
            if (dres == DialogResult.Yes)
            {
                presenter.odtwarzajStandardowe();
                Context.ViewManager.ShowMessage(MessageType.Information, Analizy_Resources.Operacja_wykonana_pomyślnie);
            }
        }

        /// <summary>
        /// Find-next starts right after the focused node and returns to it when nothing more is
        /// found.
        /// </summary>
        private void uxSearch_Click(object sender, EventArgs e)
        {
            Szukaj(uxTree.FocusedNode, uxTree.FocusedNode);
        }

        private void uxSzukajUchw_Click(object sender, EventArgs e)
        {
            LokalizacjaAnalizy();
        }

        /// <summary>
        /// Moves the focused analysis up through the presenter, then rebuilds its parent's subtree.
        /// The moved node keeps focus because its keys are captured before the rebuild.
        /// </summary>
        private void PodniesAnalize()
        {
            presenter.Podnies((PodlaczenieAnalizy) uxTree.FocusedNode.Tag);
            FocusedNodeChange(uxTree.FocusedNode.ParentNode, true);
        }

        /// <summary>
        /// Moves the focused analysis down, with the same rebuild and re-focus as PodniesAnalize.
        /// </summary>
        private void ObnizAnalize()
        {
            presenter.Obniz((PodlaczenieAnalizy) uxTree.FocusedNode.Tag);
            FocusedNodeChange(uxTree.FocusedNode.ParentNode, true);
        }

        /// <summary>
        /// Handler for the contexts level. It collapses everything and expands the first node.
        /// Outside restricted mode it also expands each direct child, which shows the procedures
        /// with their contexts and connections.
        /// </summary>
        private void CollapseAll(object sender, EventArgs e)
        {
            uxTree.CollapseAll();
            TreeListNode tree = uxTree.Nodes.FirstNode;
            tree.Expanded = true;

            if (!uxOgraniczenie.Checked)
            {
                Invoke(new MethodInvoker(() =>
                {
                    uxProgressBar.Visible = true;
                    uxProgressBar.Position = 0;
                }));
                // ileRobic starts at 1 so the division still has a fallback value when there is no
                // first node.
                double ileRobic = 1;
                if (tree != null) 
                    ileRobic = tree.Nodes.Count;
                double i2 = 100 / (double) ileRobic;
                double i3 = 0;
                double i = 0;
                TreeListNode node = tree.Nodes.FirstNode;
                while (node != null)
                {
                    node.Expanded = true;
                    node = node.NextNode;
                    i3 += i2;
                    if ((int) i3 == ((int) i) + 1)
                    {
                        i++;
                        Invoke(new MethodInvoker(() =>
                        {
                            uxProgressBar.Position = (int) i;
                            uxProgressBar.Refresh();
                        }));
                    }
                }
                Invoke(new MethodInvoker(() => { uxProgressBar.Visible = false; }));
            }
        }

        /// <summary>
        /// Handler for the procedures level. It collapses each child of the first node, so only the
        /// procedures stay visible. In restricted mode the first node is collapsed too.
        /// </summary>
        private void ExpandAll(object sender, EventArgs e)
        {
            Invoke(new MethodInvoker(() =>
            {
                uxProgressBar.Visible = true;
                uxProgressBar.Position = 0;
            }));
            int count = uxTree.Nodes.FirstNode.Nodes.Count;
            double i2 = 100/(double) count;
            double i3 = 0;
            double i = 0;
            TreeListNode node = uxTree.Nodes.FirstNode;
            foreach (TreeListNode no in uxTree.Nodes.FirstNode.Nodes)
            {
                no.Expanded = false;
                i3 += i2;
                if ((int) i3 == ((int) i) + 1)
                {
                    i++;
                    Invoke(new MethodInvoker(() =>
                    {
                        this.uxProgressBar.Position = (int) i;
                        this.uxProgressBar.Refresh();
                    }));
                }
            }
            if (!uxOgraniczenie.Checked)
            {
                node.Expanded = true;
            }
            else node.Expanded = false;
            Invoke(new MethodInvoker(() => { this.uxProgressBar.Visible = false; }));
        }

        /// <summary>
        /// Handler for the start-analyses level. Non-analysis nodes are expanded up to three levels
        /// below the first node and analysis nodes are collapsed, so analyses show without their
        /// sub-analyses.
        /// </summary>
        private void TypeTwo(object sender, EventArgs e)
        {
            Invoke(new MethodInvoker(() =>
            {
                uxProgressBar.Visible = true;
                uxProgressBar.Position = 0;
            }));
            int count = uxTree.Nodes.FirstNode.Nodes.Count;
            double i2 = 100/(double) count;
            double i3 = 0;
            double i = 0;
            TreeListNode node = uxTree.Nodes.FirstNode;
            foreach (TreeListNode no in uxTree.Nodes.FirstNode.Nodes)
            {
                if (GetTypWezla(no) != TypWezla.Analiza)
                {
                    no.Expanded = true;
                    foreach (TreeListNode no2 in no.Nodes)
                    {
                        if (GetTypWezla(no2) != TypWezla.Analiza)
                        {
                            no2.Expanded = true;
                            foreach (TreeListNode no3 in no2.Nodes)
                            {
                                if (GetTypWezla(no3) != TypWezla.Analiza)
                                    no3.Expanded = true;
                                else
                                    no3.Expanded = false;
                            }
                        }
                        else
                            no2.Expanded = false;
                    }
                }
                else
                    no.Expanded = false;
                i3 += i2;
                if ((int) i3 == ((int) i) + 1)
                {
                    i++;
                    Invoke(new MethodInvoker(() =>
                    {
                        this.uxProgressBar.Position = (int) i;
                        this.uxProgressBar.Refresh();
                    }));
                }
            }
            node.Expanded = true;
            Invoke(new MethodInvoker(() => { this.uxProgressBar.Visible = false; }));
        }

        private void Zakoncz(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Toggling the user-only filter or the restriction reloads the whole tree.
        /// </summary>
        private void Odswiez_CheckedChanged(object sender, EventArgs e)
        {
            Odswiez();
        }

        private void uxDodaj_Click(object sender, EventArgs e)
        {
            // With Ctrl held on an analysis, Add clones it; otherwise it adds a new analysis under
            // the focused node.
            if ((ModifierKeys == Keys.Control) && GetTypWezla(uxTree.FocusedNode) == TypWezla.Analiza)
                Clone();
            else
                WezelKontrekst();
        }


        private void uxUsun_Click(object sender, EventArgs e)
        {
            Usun();
        }

        private void uxEdytuj_Click(object sender, EventArgs e)
        {
            Edytuj();
        }

        /// <summary>
        /// The list-refresh key is marked as handled on both KeyDown and KeyUp, so this form does
        /// not react to it.
        /// </summary>
        private void KonfiguracjaAnalizView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData.IsListRefresh())
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Each check is separate, so one key press can run more than one action. For example,
        /// Enter on an analysis runs Edytuj once through the branch that matches its modifiers. Add
        /// runs only when the node is not a standard analysis, or in supervisor mode.
        /// </summary>
        private void KonfiguracjaAnalizView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData.IsListRefresh())
            {
                e.Handled = true;
            }
            if (e.KeyData.IsShiftSearch())
            {
                LokalizacjaAnalizy();
            }
            if ((ModifierKeys & Keys.Control) == Keys.Control && e.KeyCode == Keys.Add &&
                GetTypWezla(uxTree.FocusedNode) == TypWezla.Analiza)
            {
                Clone();
            }
            if (e.KeyData.IsCloneItem() && GetTypWezla(uxTree.FocusedNode) == TypWezla.Analiza)
            {
                Clone();
            }
            else if (e.KeyData.IsAddItem() &&
                     (GetTypWezla(uxTree.FocusedNode) != TypWezla.Analiza ||
                      !GetCzyAnalizaStandardowa(uxTree.FocusedNode) || presenter.SupervisorMode))
            {
                WezelKontrekst();
            }
            if ((ModifierKeys & Keys.Control) == Keys.Control && (ModifierKeys & Keys.Shift) == Keys.Shift &&
                e.KeyCode == Keys.D && GetTypWezla(uxTree.FocusedNode) == TypWezla.Analiza)
            {
                UstawDomyslna();
            }
            if ((ModifierKeys & Keys.Control) == Keys.Control && e.KeyCode == Keys.E &&
                GetTypWezla(uxTree.FocusedNode) == TypWezla.Analiza)
            {
                Edytuj();
            }
            // Delete removes only analyses the user may change that have no children or
            // sub-connections. Larger deletions must go through the button or menu, which ask with
            // a warning.
            if (e.KeyData.IsDeleteItems() && GetTypWezla(uxTree.FocusedNode) == TypWezla.Analiza &&
                (!GetCzyAnalizaStandardowa(uxTree.FocusedNode) || presenter.SupervisorMode) &&
                !ChecIfCanDelete(uxTree.FocusedNode))
            {
                Usun();
            }
            if (e.KeyCode == Keys.Return && e.Modifiers == Keys.Control &&
                GetTypWezla(uxTree.FocusedNode) == TypWezla.Analiza)
            {
                Edytuj();
            }
            if (e.KeyCode == Keys.F3 && tekst != "")
            {
                Szukaj(uxTree.FocusedNode, uxTree.FocusedNode);
            }
            if (e.KeyCode == Keys.Return && e.Modifiers != Keys.Control &&
                GetTypWezla(uxTree.FocusedNode) == TypWezla.Analiza)
            {
                Edytuj();
            }
            // Ctrl+Down moves the analysis down only when the next sibling is an analysis with the
            // same standard flag and the user may change it. The key is handled in every case.
            if ((ModifierKeys & Keys.Control) == Keys.Control && e.KeyCode == Keys.Down)
            {
                TreeListNode node = uxTree.FocusedNode;
                if (GetTypWezla(node.NextNode) == TypWezla.Analiza && GetTypWezla(node) == TypWezla.Analiza &&
                    !node.NextNode.Equals(node.ParentNode) &&
                    (presenter.SupervisorMode || !GetCzyAnalizaStandardowa(node)) &&
                    node.NextNode != null &&
                    GetCzyAnalizaStandardowa(node) == GetCzyAnalizaStandardowa(node.NextNode))
                {
                    ObnizAnalize();
                }
                e.Handled = true;
            }
            // Ctrl+Up follows the same rules, using the previous sibling.
            if ((ModifierKeys & Keys.Control) == Keys.Control && e.KeyCode == Keys.Up)
            {
                TreeListNode node = uxTree.FocusedNode;
                if (GetTypWezla(node.PrevNode) == TypWezla.Analiza && GetTypWezla(node) == TypWezla.Analiza &&
                    !node.PrevNode.Equals(node.ParentNode) &&
                    (presenter.SupervisorMode || !GetCzyAnalizaStandardowa(node)) &&
                    node.PrevNode != null &&
                    GetCzyAnalizaStandardowa(node) == GetCzyAnalizaStandardowa(node.PrevNode))
                {
                    PodniesAnalize();
                }
                e.Handled = true;
            }
            if ((ModifierKeys & Keys.Control) == Keys.Control && e.KeyCode == Keys.A)
            {
                uxTreeStandardRefresh_Click(sender, e);
                e.Handled = true;
            }
        }

        private void uxPodlacz_Click(object sender, EventArgs e)
        {
            PodlaczAnalize();
        }

        /// <summary>
        /// Opens the list for connecting analyses to the focused node. An analysis node is the
        /// target as a parent analysis; other nodes pass their procedure and context, with -1 for
        /// the unused ids. The analyses already connected are loaded fresh by node type and passed
        /// along. When the list closes, the tree is reloaded.
        /// </summary>
        private void PodlaczAnalize()
        {
            szukajOstatni = uxTree.FocusedNode.Tag;
            bool standard = false;
            // Standard analyses are offered only in supervisor mode on a standard node. uzytk is
            // true for every non-analysis node.
            if (GetCzyAnalizaStandardowa(uxTree.FocusedNode) && presenter.SupervisorMode)
            {
                standard = true;
            }
            bool uzytk = !GetCzyAnalizaStandardowa(uxTree.FocusedNode);

            int procID = -1, kontekstID = -1, nadAnalID = -1;
            if (GetTypWezla(uxTree.FocusedNode) == TypWezla.Analiza)
            {
                nadAnalID = GetAnalizaId(uxTree.FocusedNode);
            }
            else
            {
                procID = GetProcID(uxTree.FocusedNode);
                kontekstID = GetKontID(uxTree.FocusedNode);
            }
           
            IListaAnalizView podpinany = new ListaAnalizView(contextt);
            IList<PodlaczenieAnalizy> ls=null;
            switch (GetTypWezla(uxTree.FocusedNode))
            {
                case TypWezla.Root:
                    RepozytoriumAnaliz rep = new RepozytoriumAnaliz();
                    DrzewoAnalizRoot roooot = rep.LadujWezelRoota(false, false);
                    ls = roooot.PodlaczeniaAnaliz;
                    break;
                case TypWezla.Procedura:
                    RepozytoriumAnaliz rep2 = new RepozytoriumAnaliz();
                    DrzewoAnalizProcedura proc =
                        rep2.LadujWezelProcedury((ProcedureId) GetProcID(uxTree.FocusedNode), false, false, false, false, false);
                    ls = proc.PodlaczeniaAnaliz;
                    break;
                case TypWezla.Kontekst:
                    RepozytoriumAnaliz rep3 = new RepozytoriumAnaliz();
                    DrzewoAnalizKontekst roow =
                        rep3.LadujWezelKontekstu((ProcedureId) GetProcID(uxTree.FocusedNode),
                            GetKontID(uxTree.FocusedNode), false, false, false, false);
                    ls = roow.PodlaczeniaAnaliz;
                    break;
                case TypWezla.Analiza:
                    Logic.Analizy.Analiza woew = presenter.LadujZaznaczonaAnalize(
                            GetCzyAnalizaStandardowa(uxTree.FocusedNode),
                            GetAnalizaId(uxTree.FocusedNode));
                    ls = woew.PodlaczeniaPodAnalizBezSprawdzaniaWarunku;
                    break;
            }
            presenter.PodlaczAnalizy(podpinany, standard, uzytk, procID, kontekstID, nadAnalID, ls);
            podpinany.ViewClosed += Przed;
            Context.ViewManager.ShowModal(this, (OpForm) podpinany);
        }

        /// <summary>
        /// Reloads the whole tree when a child list view closes.
        /// </summary>
        private void Przed(object sender, EventArgs e)
        {
            Odswiez();
        }

        /// <summary>
        /// Turning show-only-filled on hides the empty nodes; turning it off shows them again.
        /// </summary>
        private void Laz(object sender, EventArgs e)
        {
            if (uxPokazujTylkoWypelnione.Checked)
            {
                LadujDrzewo();
            }
            else
            {
                this.LoadTreeToFull();
            }
        }

        /// <summary>
        /// Copies the settings saved in the search dialog. A non-empty text enables find-next and
        /// searches at once from the focused node.
        /// </summary>
        private void WyszukiwarkaOnSaved(object sender, EventArgs eventArgs)
        {
            ParametrySzukaniaAnalizView szuk = sender as ParametrySzukaniaAnalizView;

            if (tekst != szuk.Tekst)
            {
                tekst = szuk.Tekst;
            }
            if (uAnalizy != szuk.UwzgledniajAnalizy)
            {
                uAnalizy = szuk.UwzgledniajAnalizy;
            }
            if (uKonteksty != szuk.UwzgledniajKonteksty)
            {
                uKonteksty = szuk.UwzgledniajKonteksty;
            }
            if (uProcedury != szuk.UwzgledniajProcedury)
            {
                uProcedury = szuk.UwzgledniajProcedury;
            }
            if (uWielkoscLiter != szuk.UwzgledniajWielkoscLiter)
            {
                uWielkoscLiter = szuk.UwzgledniajWielkoscLiter;
            }
            if (uDokladnaZgodnosc != szuk.DokladnaZgodnosc)
            {
                uDokladnaZgodnosc = szuk.DokladnaZgodnosc;
            }
            if (tekst!="")
            {
                uxTreeFindNext.Enabled = true;
                Szukaj(uxTree.FocusedNode, uxTree.FocusedNode);
            }
        }

        #endregion

        #region lift up down

        private void uxTreeLiftUp_Click(object sender, EventArgs e)
        {
            PodniesAnalize();
        }

        private void uxTreeLiftDn_Click(object sender, EventArgs e)
        {
            ObnizAnalize();
        }

        #endregion

        private void uxTreeOdlacz_Click(object sender, EventArgs e)
        {
            Odlacz();
        }

        private void uxEdytujWarunekPodlaczenia_Click(object sender, EventArgs e)
        {
            Warunek();
        }

        /// <summary>
        /// Opens the analysis list with the dynamic variables and checked ids, and reloads the tree
        /// when it closes.
        /// </summary>
        private void uxTreePrzegladAnaliz_Click(object sender, EventArgs e)
        {
            ListaAnalizView lista = new ListaAnalizView(contextt);
            lista.Init(true, true, zmienne, wartoscizaznaczenia, null);
            lista.ViewClosed += Przed;
            Context.ViewManager.ShowModal(this, lista);
        }

        /// <summary>
        /// Opens the list of analysis inserts in supervisor or normal mode. The tree is not
        /// reloaded afterwards.
        /// </summary>
        private void uxTreePrzegladAnalizWstawek_Click(object sender, EventArgs e)
        {
            ListaWstawekAnalizView lista = new ListaWstawekAnalizView(contextt);
            lista.Init(presenter.SupervisorMode, true, zmienne, wartoscizaznaczenia);
            Context.ViewManager.ShowModal(this, lista);
        }

        private void uxUstawDomyslna_Click(object sender, EventArgs e)
        {
            UstawDomyslna();
        }

        #region PrzegladanieAnalizNaDrzewie

        private void uxTreePoziomy1_Click(object sender, EventArgs e)
        {
            ExpandAll(sender, e);
        }

        private void uxTreePoziomy3_Click(object sender, EventArgs e)
        {
            CollapseAll(sender, e);
        }

        private void uxTreePoziomy4_Click(object sender, EventArgs e)
        {
            TypeTwo(sender, e);
        }

        #endregion

        /// <summary>
        /// Editor callback for adding. It refreshes the focused node, with or without its subtree
        /// as the event says.
        /// </summary>
        private void NodeChangedProgramatically(object sender, ZmianaWezlaEventArgs e)
        {
            FocusedNodeChange(uxTree.FocusedNode, e.LadujPodwezly);
        }

        /// <summary>
        /// Editor callback for cloning. It rebuilds the subtree of the focused node's parent, where
        /// the clone is connected.
        /// </summary>
        private void NodeChanged(object sender, ZmianaWezlaEventArgs e)
        {
            FocusedNodeChange(uxTree.FocusedNode.ParentNode, true);
        }

        /// <summary>
        /// Editor callback for editing and drag results. It reloads the whole tree.
        /// </summary>
        private void NodeChangedReloadAll(object sender, ZmianaWezlaEventArgs e)
        {
            Odswiez();
        }

        /// <summary>
        /// Makes the analysis tree the target for printing and export, under the name from the
        /// resources.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            PrintableControl = uxTree;
            ExportableComponent = uxTree;
            XlsExportName = Analizy_Resources.KonfiguracjaAnalizView_Konfiguracja_analiz;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            uxTree.Focus();
        }

        /// <summary>
        /// Restores the saved analysis layout after confirmation. Both Yes and OK are accepted.
        /// </summary>
        private void uxResetLayoutButton_Click(object sender, EventArgs e)
        {
            var dlgResult = ViewManager.ShowMessage(OptimaMessageId.CzyNaPewnoChcetePyn);
            if (dlgResult == DialogResult.Yes || dlgResult == DialogResult.OK)
            {
                presenter.PrzywrocLayoutAnaliz();
            }
        }

        /// <summary>
        /// Otwiera okno EdycjaZapytaniaAnalizyTestView ze zapytaniem testowym analizy.
        /// Wykonuje zapytanie testowe
        /// Otwiera okno z preparacja danych testowych
        /// </summary>
        /// <param name="a">Analiza do testowania</param>
        private void TestujZapytanieAnalizy(Optima.Common.Logic.Analizy.Analiza a)
        {
            // Full data and sub-connections are loaded before the test query is prepared from the
            // dynamic variables and checked ids.
            a.LadujDaneKompletne();
            a.WczytajPodlaczeniaPodAnaliz();
            using (EdycjaZapytaniaAnalizyTestView form = new EdycjaZapytaniaAnalizyTestView(this.Context))
            {
                a.AttatchManager(pfManager);
                form.Zapytanie = a.PrzygotujTest(zmienne, wartoscizaznaczenia, null, null);
                form.ShowDialog(this);
                // Cancelling the query editor ends the test. The using block still disposes the
                // form.
                if (!form.WindowAccepted)
                {
                    return;
                }
                // The manager is attached again before the edited query is stored and the test
                // runs.
                a.AttatchManager(pfManager);
                a.ZapytanieTestowe = form.Zapytanie;
            }
            // The test runs after the editor form is disposed, and its results are shown in a
            // modal results view.
            a.WykonajTest();

            PrezentacjaWynikowAnalizView w = new PrezentacjaWynikowAnalizView(this.Context, a, zmienne, wartoscizaznaczenia, a.ZapytanieTestowe);
            Context.ViewManager.ShowModal(this, w);
        }

        /// <summary>
        /// Tests the focused analysis. Non-analysis nodes give id -1 and are ignored. The analysis
        /// is built fresh from its id and standard flag through a new repository, not taken from
        /// the node's tag.
        /// </summary>
        private void uxTestuj_Click(object sender, EventArgs e)
        {
            if (uxTree.FocusedNode == null)
                return;
            int id = GetAnalizaId(uxTree.FocusedNode);
            bool standardowa = GetCzyAnalizaStandardowa(uxTree.FocusedNode);
            if (id < 1)
                return;
            TestujZapytanieAnalizy(
                new Optima.Common.Logic.Analizy.Analiza(standardowa, id, new Logic.Analizy.RepozytoriumAnaliz()));
        }

        /// <summary>
        /// The call manager exists only when the two-argument constructor ran, hence the null check
        /// before disposing it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && pfManager != null)
            {
                ((IDisposable) pfManager).Dispose();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        /// <summary>
        /// Designer-managed controls. Components added to this container are disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpTreeList uxTree;
        private OpTreeListColumn uxNazwa_Kol;
        private OpButton uxCancel;
        private OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private OpButton uxDodaj;
        private OpButton uxUsun;
        private OpButton uxEdytuj;
        private OpProgressBar uxProgressBar;
        private OpLabel uxWczytywanie;
        private OpButton uxPodlacz;
        private OpButton uxOdlacz;
        private OpButton uxListaAnaliz;
        private OpButton uxListaWstawek;
        private OpButton uxZnajdz;
        private OpTabControl uxTabControl;
        private OpTabPage uxTabPage1;
        private OpTabPage uxTabPage2;
        private OpTreeList uxTreeParametry;
        private OpTreeListColumn uxParametryNazwa_Kol;
        private OpTreeListColumn uxParametryTyp_Kol;
        private OpTreeListColumn uxParametryWartosc_Kol;
        private OpLabel uxZmienneDynamiczne_Label1;
        private OpCheckBox uxPokazujTylkoWypelnione;
        private OpCheckBox uxOgraniczenie;
        private OpButton uxTest;
        private OpCheckBox uxPokazujTylkoUzytkownika;

        /// <summary>
        /// Designer layout. The analysis tree is read-only, drags single nodes, may copy on drop,
        /// and its name column cannot be sorted from the header. The two refresh checkboxes call
        /// Odswiez_CheckedChanged, show-only-filled calls Laz, the variables tree's KeyUp goes to
        /// treeParametry_KeyDown, and Cancel closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KonfiguracjaAnalizView));
            this.uxRibbonPageGroup = new OpRibbonPageGroup();
            this.uxTree = new OpTreeList();
            this.uxNazwa_Kol = new OpTreeListColumn();
            this.uxImageListFromGlobalResource1 = new OpImageListFromGlobalResource();
            this.uxCancel = new OpButton();
            this.uxDodaj = new OpButton();
            this.uxUsun = new OpButton();
            this.uxEdytuj = new OpButton();
            this.uxProgressBar = new OpProgressBar();
            this.uxWczytywanie = new OpLabel();
            this.uxPodlacz = new OpButton();
            this.uxOdlacz = new OpButton();
            this.uxListaAnaliz = new OpButton();
            this.uxListaWstawek = new OpButton();
            this.uxZnajdz = new OpButton();
            this.uxTabControl = new OpTabControl();
            this.uxTabPage1 = new OpTabPage();
            this.uxPokazujTylkoUzytkownika = new OpCheckBox();
            this.uxTest = new OpButton();
            this.uxOgraniczenie = new OpCheckBox();
            this.uxPokazujTylkoWypelnione = new OpCheckBox();
            this.uxTabPage2 = new OpTabPage();
            this.uxZmienneDynamiczne_Label1 = new OpLabel();
            this.uxTreeParametry = new OpTreeList();
            this.uxParametryNazwa_Kol = new OpTreeListColumn();
            this.uxParametryTyp_Kol = new OpTreeListColumn();
            this.uxParametryWartosc_Kol = new OpTreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).BeginInit();
            this.uxTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).BeginInit();
            this.uxTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoUzytkownika)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoUzytkownika.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).BeginInit();
            this.uxTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeParametry)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTree, resources.GetString("uxTree.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDodaj, resources.GetString("uxDodaj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxUsun, resources.GetString("uxUsun.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxEdytuj, resources.GetString("uxEdytuj.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPodlacz, resources.GetString("uxPodlacz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOdlacz, resources.GetString("uxOdlacz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxListaAnaliz, resources.GetString("uxListaAnaliz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxListaWstawek, resources.GetString("uxListaWstawek.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZnajdz, resources.GetString("uxZnajdz.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTabControl, resources.GetString("uxTabControl.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPokazujTylkoUzytkownika, resources.GetString("uxPokazujTylkoUzytkownika.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTest, resources.GetString("uxTest.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOgraniczenie, resources.GetString("uxOgraniczenie.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPokazujTylkoWypelnione, resources.GetString("uxPokazujTylkoWypelnione.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTreeParametry, resources.GetString("uxTreeParametry.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.MaxItemId = 8;
            this.uxRibbon.PageAnimationLength = 0;
            this.uxRibbon.ShowInDesignMode = true;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxTree
            // 
            this.uxTree.AllowDrop = true;
            resources.ApplyResources(this.uxTree, "uxTree");
            this.uxTree.Columns.AddRange(new TreeListColumn[] {
            this.uxNazwa_Kol});
            this.uxTree.ContainerControl = this;
            this.uxTree.FocusedNodeIsDirty = false;
            this.uxTree.Name = "uxTree";
            this.uxTree.OptionsBehavior.AllowAddSerial = false;
            this.uxTree.OptionsBehavior.AllowSummaries = false;
            this.uxTree.OptionsBehavior.Editable = false;
            this.uxTree.OptionsDragAndDrop.CanCloneNodesOnDrop = true;
            this.uxTree.OptionsDragAndDrop.DragNodesMode = DragNodesMode.Single;
            this.uxTree.OptionsDragAndDrop.DropNodesMode = DropNodesMode.Advanced;
            this.uxTree.OptionsFind.AllowIncrementalSearch = false;
            this.uxTree.OptionsMenu.EnableColumnMenu = false;
            this.uxTree.OptionsMenu.EnableFooterMenu = false;
            this.uxTree.SelectImageList = this.uxImageListFromGlobalResource1;
            this.uxTree.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.uxTree_focusedNodeChanged);
            this.uxTree.MouseDoubleClick += new MouseEventHandler(this.uxTree_MouseDoubleClick);
            // 
            // uxNazwa_Kol
            // 
            resources.ApplyResources(this.uxNazwa_Kol, "uxNazwa_Kol");
            this.uxNazwa_Kol.FieldName = "Analizy";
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
            this.uxCancel.DialogResult = DialogResult.Cancel;
            this.uxCancel.ImageOptions.Image = ((Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Click += new EventHandler(this.Zakoncz);
            // 
            // uxDodaj
            // 
            resources.ApplyResources(this.uxDodaj, "uxDodaj");
            this.uxDodaj.ImageOptions.Image = ((Image)(resources.GetObject("uxDodaj.ImageOptions.Image")));
            this.uxDodaj.Name = "uxDodaj";
            this.uxDodaj.Click += new EventHandler(this.uxDodaj_Click);
            // 
            // uxUsun
            // 
            resources.ApplyResources(this.uxUsun, "uxUsun");
            this.uxUsun.ImageOptions.Image = ((Image)(resources.GetObject("uxUsun.ImageOptions.Image")));
            this.uxUsun.Name = "uxUsun";
            this.uxUsun.Click += new EventHandler(this.uxUsun_Click);
            // 
            // uxEdytuj
            // 
            resources.ApplyResources(this.uxEdytuj, "uxEdytuj");
            this.uxEdytuj.ImageOptions.Image = ((Image)(resources.GetObject("uxEdytuj.ImageOptions.Image")));
            this.uxEdytuj.Name = "uxEdytuj";
            this.uxEdytuj.Click += new EventHandler(this.uxEdytuj_Click);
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
            // uxPodlacz
            // 
            resources.ApplyResources(this.uxPodlacz, "uxPodlacz");
            this.uxPodlacz.ImageOptions.Image = ((Image)(resources.GetObject("uxPodlacz.ImageOptions.Image")));
            this.uxPodlacz.Name = "uxPodlacz";
            this.uxPodlacz.Click += new EventHandler(this.uxPodlacz_Click);
            // 
            // uxOdlacz
            // 
            resources.ApplyResources(this.uxOdlacz, "uxOdlacz");
            this.uxOdlacz.ImageOptions.Image = ((Image)(resources.GetObject("uxOdlacz.ImageOptions.Image")));
            this.uxOdlacz.Name = "uxOdlacz";
            this.uxOdlacz.Click += new EventHandler(this.uxTreeOdlacz_Click);
            // 
            // uxListaAnaliz
            // 
            resources.ApplyResources(this.uxListaAnaliz, "uxListaAnaliz");
            this.uxListaAnaliz.ImageOptions.Image = ((Image)(resources.GetObject("uxListaAnaliz.ImageOptions.Image")));
            this.uxListaAnaliz.Name = "uxListaAnaliz";
            this.uxListaAnaliz.Click += new EventHandler(this.uxTreePrzegladAnaliz_Click);
            // 
            // uxListaWstawek
            // 
            resources.ApplyResources(this.uxListaWstawek, "uxListaWstawek");
            this.uxListaWstawek.ImageOptions.Image = ((Image)(resources.GetObject("uxListaWstawek.ImageOptions.Image")));
            this.uxListaWstawek.Name = "uxListaWstawek";
            this.uxListaWstawek.Click += new EventHandler(this.uxTreePrzegladAnalizWstawek_Click);
            // 
            // uxZnajdz
            // 
            resources.ApplyResources(this.uxZnajdz, "uxZnajdz");
            this.uxZnajdz.ImageOptions.Image = ((Image)(resources.GetObject("uxZnajdz.ImageOptions.Image")));
            this.uxZnajdz.Name = "uxZnajdz";
            this.uxZnajdz.Click += new EventHandler(this.uxSzukajUchw_Click);
            // 
            // uxTabControl
            // 
            resources.ApplyResources(this.uxTabControl, "uxTabControl");
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedTabPage = this.uxTabPage1;
            this.uxTabControl.TabPages.AddRange(new XtraTabPage[] {
            this.uxTabPage1,
            this.uxTabPage2});
            // 
            // uxTabPage1
            // 
            this.uxTabPage1.Controls.Add(this.uxPokazujTylkoUzytkownika);
            this.uxTabPage1.Controls.Add(this.uxTest);
            this.uxTabPage1.Controls.Add(this.uxOgraniczenie);
            this.uxTabPage1.Controls.Add(this.uxPokazujTylkoWypelnione);
            this.uxTabPage1.Controls.Add(this.uxTree);
            this.uxTabPage1.Controls.Add(this.uxZnajdz);
            this.uxTabPage1.Controls.Add(this.uxWczytywanie);
            this.uxTabPage1.Controls.Add(this.uxListaWstawek);
            this.uxTabPage1.Controls.Add(this.uxProgressBar);
            this.uxTabPage1.Controls.Add(this.uxDodaj);
            this.uxTabPage1.Controls.Add(this.uxUsun);
            this.uxTabPage1.Controls.Add(this.uxEdytuj);
            this.uxTabPage1.Controls.Add(this.uxListaAnaliz);
            this.uxTabPage1.Controls.Add(this.uxPodlacz);
            this.uxTabPage1.Controls.Add(this.uxOdlacz);
            this.uxTabPage1.Name = "uxTabPage1";
            resources.ApplyResources(this.uxTabPage1, "uxTabPage1");
            // 
            // uxPokazujTylkoUzytkownika
            // 
            resources.ApplyResources(this.uxPokazujTylkoUzytkownika, "uxPokazujTylkoUzytkownika");
            this.uxPokazujTylkoUzytkownika.Name = "uxPokazujTylkoUzytkownika";
            this.uxPokazujTylkoUzytkownika.Properties.Caption = resources.GetString("uxPokazujTylkoUzytkownika.Properties.Caption");
            this.uxPokazujTylkoUzytkownika.CheckedChanged += new EventHandler(this.Odswiez_CheckedChanged);
            // 
            // uxTest
            // 
            resources.ApplyResources(this.uxTest, "uxTest");
            this.uxTest.ImageOptions.Image = ((Image)(resources.GetObject("uxTest.ImageOptions.Image")));
            this.uxTest.Name = "uxTest";
            this.uxTest.Click += new EventHandler(this.uxTestuj_Click);
            // 
            // uxOgraniczenie
            // 
            resources.ApplyResources(this.uxOgraniczenie, "uxOgraniczenie");
            this.uxOgraniczenie.Name = "uxOgraniczenie";
            this.uxOgraniczenie.Properties.Caption = resources.GetString("uxOgraniczenie.Properties.Caption");
            this.uxOgraniczenie.CheckedChanged += new EventHandler(this.Odswiez_CheckedChanged);
            // 
            // uxPokazujTylkoWypelnione
            // 
            resources.ApplyResources(this.uxPokazujTylkoWypelnione, "uxPokazujTylkoWypelnione");
            this.uxPokazujTylkoWypelnione.Name = "uxPokazujTylkoWypelnione";
            this.uxPokazujTylkoWypelnione.Properties.Caption = resources.GetString("uxPokazujTylkoWypelnione.Properties.Caption");
            this.uxPokazujTylkoWypelnione.CheckedChanged += new EventHandler(this.Laz);
            // 
            // uxTabPage2
            // 
            this.uxTabPage2.Controls.Add(this.uxZmienneDynamiczne_Label1);
            this.uxTabPage2.Controls.Add(this.uxTreeParametry);
            this.uxTabPage2.Name = "uxTabPage2";
            resources.ApplyResources(this.uxTabPage2, "uxTabPage2");
            // 
            // uxZmienneDynamiczne_Label1
            // 
            resources.ApplyResources(this.uxZmienneDynamiczne_Label1, "uxZmienneDynamiczne_Label1");
            this.uxZmienneDynamiczne_Label1.Name = "uxZmienneDynamiczne_Label1";
            // 
            // uxTreeParametry
            // 
            resources.ApplyResources(this.uxTreeParametry, "uxTreeParametry");
            this.uxTreeParametry.Columns.AddRange(new TreeListColumn[] {
            this.uxParametryNazwa_Kol,
            this.uxParametryTyp_Kol,
            this.uxParametryWartosc_Kol});
            this.uxTreeParametry.ContainerControl = this;
            this.uxTreeParametry.FocusedNodeIsDirty = false;
            this.uxTreeParametry.Name = "uxTreeParametry";
            this.uxTreeParametry.OptionsBehavior.AllowAddSerial = false;
            this.uxTreeParametry.OptionsBehavior.AllowSummaries = false;
            this.uxTreeParametry.OptionsMenu.EnableColumnMenu = false;
            this.uxTreeParametry.OptionsMenu.EnableFooterMenu = false;
            this.uxTreeParametry.SelectImageList = this.uxImageListFromGlobalResource1;
            this.uxTreeParametry.FocusedNodeChanged += new FocusedNodeChangedEventHandler(this.uxTreeParametry_focusedNodeChanged);
            this.uxTreeParametry.KeyUp += new KeyEventHandler(this.treeParametry_KeyDown);
            // 
            // uxParametryNazwa_Kol
            // 
            resources.ApplyResources(this.uxParametryNazwa_Kol, "uxParametryNazwa_Kol");
            this.uxParametryNazwa_Kol.FieldName = "Nazwa";
            this.uxParametryNazwa_Kol.Name = "uxParametryNazwa_Kol";
            this.uxParametryNazwa_Kol.OptionsColumn.AllowMove = false;
            this.uxParametryNazwa_Kol.OptionsColumn.AllowSort = false;
            // 
            // uxParametryTyp_Kol
            // 
            resources.ApplyResources(this.uxParametryTyp_Kol, "uxParametryTyp_Kol");
            this.uxParametryTyp_Kol.FieldName = "Typ";
            this.uxParametryTyp_Kol.Name = "uxParametryTyp_Kol";
            this.uxParametryTyp_Kol.OptionsColumn.AllowMove = false;
            // 
            // uxParametryWartosc_Kol
            // 
            resources.ApplyResources(this.uxParametryWartosc_Kol, "uxParametryWartosc_Kol");
            this.uxParametryWartosc_Kol.FieldName = "Wartość";
            this.uxParametryWartosc_Kol.Name = "uxParametryWartosc_Kol";
            this.uxParametryWartosc_Kol.OptionsColumn.AllowMove = false;
            // 
            // KonfiguracjaAnalizView
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxTabControl);
            this.Controls.Add(this.uxCancel);
            this.MinimumSize = this.Size;
            this.Name = "KonfiguracjaAnalizView";
            this.ShowRibbonInDesignMode = true;
            this.SupportAnalyses = false;
            this.SupportExport = true;
            this.SupportPrinting = PrintingModes.PrintableControl;
            this.KeyDown += new KeyEventHandler(this.KonfiguracjaAnalizView_KeyDown);
            this.KeyUp += new KeyEventHandler(this.KonfiguracjaAnalizView_KeyUp);
            this.Controls.SetChildIndex(this.uxCancel, 0);
            this.Controls.SetChildIndex(this.uxTabControl, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).EndInit();
            this.uxTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).EndInit();
            this.uxTabPage1.ResumeLayout(false);
            this.uxTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoUzytkownika.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoUzytkownika)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgraniczenie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPokazujTylkoWypelnione)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).EndInit();
            this.uxTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTreeParametry)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
