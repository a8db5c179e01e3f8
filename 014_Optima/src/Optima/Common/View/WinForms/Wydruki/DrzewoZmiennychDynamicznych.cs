/*
 * Fills a DevExpress tree list with dynamic variables grouped by scope and lets the user search
 * the tree by name. The constructor binds the three columns by name and hooks the keyboard and
 * context-menu search entries, but nodes appear only once BudujDrzewoParametrow or OdswierzDane
 * runs; OdswierzDane clears the tree first. Building reads three fields set by the constructor or
 * OdswierzDane: the variable dictionary, the selection list and the runtime-only flag, which
 * leaves out the global and local branches. Searching keeps the last text in szukany. Find walks
 * the nodes in pre-order starting after the focused one, wraps to the top, and focuses the first
 * node whose name contains the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;

using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Forms;
using Optima.Common.View.WinForms.Properties;

using DevExpress.Utils.Menu;

using ParametrySzukaniaElementowView = Priteno.Common.View.WinForms.Wydruki.ParametrySzukaniaElementowView;
namespace Optima.Common.View.WinForms.Wydruki
{
    /// <summary>
    /// Works on a tree list built elsewhere. It adds nodes and menu entries to that control and
    /// expects columns named Nazwa, Typ and Wartość to exist already.
    /// </summary>
    public class DrzewoZmiennychDynamicznych
    {
        /// <summary>
        /// Used to create the search dialog and to show it modally.
        /// </summary>
        private readonly ViewContext viewContext;

        /// <summary>
        /// Column fields are looked up once in the constructor and used by every SetValue call when
        /// nodes are built.
        /// </summary>
        private OpTreeList drzewo;
        private OpTreeListColumn nazwaColumn;
        private OpTreeListColumn typColumn;
        private OpTreeListColumn wartoscColumn;

        private DXMenuItem szukajMenuItem;
        private DXMenuItem znajdzNastepnyMenuItem;

        /// <summary>
        /// Inputs of BudujDrzewoParametrow, replaced together by OdswierzDane. A null dictionary or
        /// null selection list skips only that part of the tree.
        /// </summary>
        private IDictionary<string, DynamicVariable> ZmienneDynamiczne = null;
        private IList<object> Zaznaczenia = null;
        /// <summary>
        /// When true, only the branch for values computed at runtime is built. The global and local
        /// roots and all their category nodes stay null.
        /// </summary>
        private bool tylkoRuntime = false;

        /// <summary>
        /// Text of the current search. Empty means no search is active, and FindNext then disables
        /// the find-next menu entry.
        /// </summary>
        private string szukany = "";

        /// <summary>
        /// Stores the data and binds the columns but adds no nodes. BudujDrzewoParametrow or
        /// OdswierzDane must be called afterwards to fill the tree.
        /// </summary>
        public DrzewoZmiennychDynamicznych(ViewContext context, OpTreeList drzewo, IDictionary<string, DynamicVariable> ZmienneDynamiczne, IList<object> Zaznaczenia, bool tylkoRuntime)
        {
            viewContext = context;
            this.ZmienneDynamiczne = ZmienneDynamiczne;
            this.Zaznaczenia = Zaznaczenia;
            this.tylkoRuntime = tylkoRuntime;

            this.drzewo = drzewo;

            nazwaColumn = (OpTreeListColumn)this.drzewo.Columns["Nazwa"];
            typColumn = (OpTreeListColumn)this.drzewo.Columns["Typ"];
            wartoscColumn = (OpTreeListColumn)this.drzewo.Columns["Wartość"];

            // Init runs only from here, so the key handler and the two menu entries are attached
            // once per instance.
            Init();
        }

        /// <summary>
        /// Replaces all three inputs, removes every node from the control and rebuilds. With the
        /// old nodes gone, the next Find starts again from the first node.
        /// </summary>
        public void OdswierzDane(IDictionary<string, DynamicVariable> ZmienneDynamiczne, IList<object> Zaznaczenia, bool tylkoRuntime)
        {
            this.ZmienneDynamiczne = ZmienneDynamiczne;
            this.Zaznaczenia = Zaznaczenia;
            this.tylkoRuntime = tylkoRuntime;

            this.drzewo.ClearNodes();

            BudujDrzewoParametrow();
        }

        /// <summary>
        /// Registers the search entries in the tree's custom menu. The matching keys are also
        /// handled directly in drzewo_KeyDown.
        /// </summary>
        private void Init()
        {
            drzewo.KeyDown += new KeyEventHandler(drzewo_KeyDown);

            szukajMenuItem = new DXMenuItem(Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.SzukajDot3);
            znajdzNastepnyMenuItem = new DXMenuItem(Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Znajdź_następny);

            szukajMenuItem.Click += new EventHandler(szukajMenuItem_Click);
            drzewo.AddCustomMenuItem(szukajMenuItem);
            szukajMenuItem.Shortcut = Shortcut.CtrlShiftF;
            szukajMenuItem.BeginGroup = true;

            znajdzNastepnyMenuItem.Click += new EventHandler(znajdzNastepnyMenuItem_Click);
            znajdzNastepnyMenuItem.Shortcut = Shortcut.F3;
            // Stays disabled until FindNext or Find sees non-empty search text.
            znajdzNastepnyMenuItem.Enabled = false;
            drzewo.AddCustomMenuItem(znajdzNastepnyMenuItem);
        }

        /// <summary>
        /// Handles F3 as find-next and Ctrl+Shift+F as open-search, the same actions as the two
        /// menu entries.
        /// </summary>
        void drzewo_KeyDown(object sender, KeyEventArgs e)
        {
            // If the tree sits on a tab page that is not the selected page, every key is ignored.
            if (drzewo.Parent is OpTabPage)
            {
                if (!(((OpTabPage)drzewo.Parent).TabControl.SelectedTabPage == (OpTabPage)drzewo.Parent))
                    return;
            }

            if (e.KeyCode == Keys.F3)
            {
                FindNext();
                e.Handled = true;
            }

            // Modifiers are read from Control.ModifierKeys, the live keyboard state, rather than
            // from the event arguments.
            if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift && (Control.ModifierKeys & Keys.Control) == Keys.Control && e.KeyCode == Keys.F)
            {
                // Same dialog flow as szukajMenuItem_Click: the text is cleared, restored only by
                // Saved, and the search runs only if there is text.
                using (var po = new ParametrySzukaniaElementowView(viewContext))
                {
                    po.Init(szukany, false, false);
                    szukany = "";
                    po.Saved += new EventHandler(po_Saved);
                    viewContext.ViewManager.ShowModal(po);
                }

                FindNext();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Appends one leaf under the given group, with the original name, a type label and a value
        /// cell chosen by the variable's value type.
        /// </summary>
        private void DodajZmienna(DynamicVariable Zmienna, TreeListNode nodePanh)
        {
            // A null parent happens in runtime-only mode, where the global and local groups were
            // never created. The variable is then silently left out.
            if (nodePanh == null) return;

            var przelewy = drzewo.AppendNode(null, nodePanh.Id);
            przelewy.SetValue(this.nazwaColumn, Zmienna.OrgName);

            // Value types not listed in the switch keep an empty type label and get no value cell.
            string TypStr = "";

            switch (Zmienna.ValueType)
            {
                case DynamicVariableValueType.Boolean:
                    TypStr = Optima.Common.View.WinForms.Properties.Analizy_Resources.zmienna_logiczna;
                    przelewy.SetValue(this.wartoscColumn, Zmienna.BooleanValue);
                    break;
                case DynamicVariableValueType.Complex:
                    TypStr = Optima.Common.View.WinForms.Properties.Analizy_Resources.zmienna_zlozona;
                    przelewy.SetValue(this.wartoscColumn, Zmienna.ComplexValueCode);
                    break;
                case DynamicVariableValueType.DateTimeValue:
                    przelewy.SetValue(this.wartoscColumn, Zmienna.DateTimeValue);
                    TypStr = Optima.Common.View.WinForms.Properties.Analizy_Resources.data;
                    break;
                // Decimal and integer values both show the raw Value under the same number label.
                case DynamicVariableValueType.DecimalNumber:
                    przelewy.SetValue(this.wartoscColumn, Zmienna.Value);
                    TypStr = Optima.Common.View.WinForms.Properties.Analizy_Resources.liczba;
                    break;
                case DynamicVariableValueType.IntValue:
                    przelewy.SetValue(this.wartoscColumn, Zmienna.Value);
                    TypStr = Optima.Common.View.WinForms.Properties.Analizy_Resources.liczba;
                    break;
                case DynamicVariableValueType.None:
                    // A null value shows as an empty string; any other value shows through
                    // ToString.
                    przelewy.SetValue(this.wartoscColumn, Zmienna.Value != null ? Zmienna.Value.ToString() : string.Empty);
                    TypStr = "-";
                    break;
                case DynamicVariableValueType.Text:
                    string tekst = "";
                    if (Zmienna.Value != null)
                        tekst = Zmienna.Value.ToString();
                    // Line breaks and tabs become spaces so the cell stays on one line. Replacing
                    // Environment.NewLine first turns "a\r\nb\tc" into "a b c", with one space
                    // where a two-character break would otherwise give two.
                    tekst = tekst.Replace(Environment.NewLine, " ");
                    tekst = tekst.Replace("\r", " "); 
                    tekst = tekst.Replace("\n", " ");                    
                    tekst = tekst.Replace("\t", " "); 

                    przelewy.SetValue(this.wartoscColumn, tekst);
                    TypStr = Optima.Common.View.WinForms.Properties.Analizy_Resources.tekst;
                    break;
            }

            przelewy.SetValue(this.typColumn, TypStr);

            // Leaves use image index 4. Every group node built below uses index 0.
            przelewy.ImageIndex = 4;
        }

        #region Budowanie drzewa zmiennych dynamicznych
        /// <summary>
        /// Builds three roots (global, local, computed at runtime), their fixed category nodes, an
        /// optional selection node, and then one leaf per variable chosen by its Range.
        /// </summary>
        public void BudujDrzewoParametrow()
        {
            TreeListNode globalneWPliku = null;
            TreeListNode globalneWplikuMalyZasieg = null;

            if (!tylkoRuntime)
            {
                // An exception while adding a root is ignored, and the root variable then stays
                // null.
                try
                {
                    // The global root gets its name both from the value array and from SetValue.
                    // The local root below is named only through the array.
                    globalneWPliku = drzewo.AppendNode(new object[] { Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_GLOBALNE, "", "" }, null);
                    globalneWPliku.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_GLOBALNE);
                    globalneWPliku.SetValue(this.typColumn, "");
                    globalneWPliku.SetValue(this.wartoscColumn, "");
                    globalneWPliku.ImageIndex = 0;
                }
                catch (Exception) { }

                try
                {
                    globalneWplikuMalyZasieg = drzewo.AppendNode(new object[] { Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_LOKALNE, "", "" }, null);
                    globalneWplikuMalyZasieg.ImageIndex = 0;
                }
                catch (Exception) { }
            }
            
            // The runtime root and its three subgroups are built whatever the value of
            // tylkoRuntime.
            TreeListNode obliczaneDynamiczne = drzewo.AppendNode(null, null);
            obliczaneDynamiczne.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_OBLICZANE_DYNAMICZNIE);
            obliczaneDynamiczne.ImageIndex = 0;

            TreeListNode GLOBALNEKategoriaAplikacja = null;
            TreeListNode GLOBALNEKategoriaLogowanie = null;
            TreeListNode GLOBALNEKategoriaBaza = null;
            TreeListNode GLOBALNEKategoriaPieczatka = null;
            TreeListNode GLOBALNEKategoriaKsiegowosc = null;
            TreeListNode GLOBALNEKategoriaKadry = null;
            TreeListNode GLOBALNEKategoriaInne = null;

            TreeListNode LOKALNEKategriaPredefiniowane = null;
            TreeListNode LOKALNEKategriaDedykowaneRs = null;
            TreeListNode LOKALNEKategriaDedykowane = null;
            TreeListNode LOKALNEKategriaInne = null;

            // Seven global and four local categories are created only in full mode. In
            // runtime-only mode they stay null, and DodajZmienna drops variables meant for them.
            if (!tylkoRuntime)
            {
                GLOBALNEKategoriaAplikacja = drzewo.AppendNode(null, globalneWPliku);
                GLOBALNEKategoriaAplikacja.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Aplikacja);
                GLOBALNEKategoriaAplikacja.ImageIndex = 0;

                GLOBALNEKategoriaLogowanie = drzewo.AppendNode(null, globalneWPliku);
                GLOBALNEKategoriaLogowanie.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Logowanie);
                GLOBALNEKategoriaLogowanie.ImageIndex = 0;

                GLOBALNEKategoriaBaza = drzewo.AppendNode(null, globalneWPliku);
                GLOBALNEKategoriaBaza.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Baza_danych);
                GLOBALNEKategoriaBaza.ImageIndex = 0;

                GLOBALNEKategoriaPieczatka = drzewo.AppendNode(null, globalneWPliku);
                GLOBALNEKategoriaPieczatka.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Pieczątka_firmy);
                GLOBALNEKategoriaPieczatka.ImageIndex = 0;

                GLOBALNEKategoriaKsiegowosc = drzewo.AppendNode(null, globalneWPliku);
                GLOBALNEKategoriaKsiegowosc.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Księgowość);
                GLOBALNEKategoriaKsiegowosc.ImageIndex = 0;

                GLOBALNEKategoriaKadry = drzewo.AppendNode(null, globalneWPliku);
                GLOBALNEKategoriaKadry.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_GLOBALNE_KadryPłace);
                GLOBALNEKategoriaKadry.ImageIndex = 0;

                GLOBALNEKategoriaInne = drzewo.AppendNode(null, globalneWPliku);
                GLOBALNEKategoriaInne.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_GLOBALNE_Inne);
                GLOBALNEKategoriaInne.ImageIndex = 0;

                LOKALNEKategriaPredefiniowane = drzewo.AppendNode(null, globalneWplikuMalyZasieg);
                LOKALNEKategriaPredefiniowane.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_LOKALNE_Predefiniowane);
                LOKALNEKategriaPredefiniowane.ImageIndex = 0;

                LOKALNEKategriaDedykowaneRs = drzewo.AppendNode(null, globalneWplikuMalyZasieg);
                LOKALNEKategriaDedykowaneRs.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_LOKALNE_Dedykowane__pola_recordsetu);
                LOKALNEKategriaDedykowaneRs.ImageIndex = 0;

                LOKALNEKategriaDedykowane = drzewo.AppendNode(null, globalneWplikuMalyZasieg);
                LOKALNEKategriaDedykowane.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_LOKALNE_Dedykowane);
                LOKALNEKategriaDedykowane.ImageIndex = 0;

                LOKALNEKategriaInne = drzewo.AppendNode(null, globalneWplikuMalyZasieg);
                LOKALNEKategriaInne.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_LOKALNE_Inne);
                LOKALNEKategriaInne.ImageIndex = 0;
            }

            TreeListNode obliczaneDynamiczneFiltry = drzewo.AppendNode(null, obliczaneDynamiczne);
            obliczaneDynamiczneFiltry.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_OBLICZANE_DYNAMICZNIE_Filtry);
            obliczaneDynamiczneFiltry.ImageIndex = 0;

            TreeListNode obliczaneDynamiczneSortowanie = drzewo.AppendNode(null, obliczaneDynamiczne);
            obliczaneDynamiczneSortowanie.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_OBLICZANE_DYNAMICZNIE_Sortowanie);
            obliczaneDynamiczneSortowanie.ImageIndex = 0;

            TreeListNode obliczaneDynamiczneInne = drzewo.AppendNode(null, obliczaneDynamiczne);
            obliczaneDynamiczneInne.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.ZmienneDynamiczne_Resources.Zakres_OBLICZANE_DYNAMICZNIE_Inne);
            obliczaneDynamiczneInne.ImageIndex = 0;
            
            // Joins the selection into one string. For TypAndId(1,5), TypAndId(2,7) and 9, the
            // loop gives "(1,5), (2,7), 9, ", trimming gives "(1,5), (2,7), 9", and wrapping gives
            // "((1,5), (2,7), 9)".
            string zaznaczenia = "";
            if (Zaznaczenia != null)
            {
                foreach (var al in Zaznaczenia)
                {
                    if (al is Optima.Common.Helpers.TypAndId)
                    {
                        Int32 typ = 0;
                        Int32 id = 0;

                        typ = ((Optima.Common.Helpers.TypAndId)al).Typ;
                        id = ((Optima.Common.Helpers.TypAndId)al).Id;

                        zaznaczenia += string.Format("({0},{1}), ", typ, id);
                    }
                    else
                    {
                        zaznaczenia += string.Format("{0}, ", al);
                    }
                }

                // Removes the trailing ", " left by the last item. An empty list leaves the string
                // at length 0, so nothing is cut.
                if (zaznaczenia.Length > 2)
                    zaznaczenia = zaznaczenia.Substring(0, zaznaczenia.Length - 2);
                zaznaczenia = "(" + zaznaczenia + ")";

                // The node is added whenever the list is not null, so an empty list shows the
                // value "()".
                var zaznaczenieDynamiczne = drzewo.AppendNode(null, obliczaneDynamiczneFiltry);
                zaznaczenieDynamiczne.SetValue(this.nazwaColumn, Optima.Common.View.WinForms.Properties.Analizy_Resources.Zaznaczenia);
                zaznaczenieDynamiczne.SetValue(this.wartoscColumn, zaznaczenia);
                zaznaczenieDynamiczne.SetValue(this.typColumn, "-");
                zaznaczenieDynamiczne.ImageIndex = 4;
            }

            // Leaves follow the dictionary's enumeration order. Range values not listed in the
            // switch add no node.
            if (ZmienneDynamiczne != null)
            {
                foreach (DynamicVariable za in ZmienneDynamiczne.Values)
                {
                    switch (za.Range)
                    {
                        // Global and Local variables go straight under their root. The explicit
                        // tylkoRuntime check skips them in runtime-only mode.
                        case DynamicVariableValueRange.Global:
                            if(!tylkoRuntime)
                                DodajZmienna(za, globalneWPliku);
                            break;
                        // In runtime-only mode these category nodes are null, and DodajZmienna
                        // returns without adding anything.
                        case DynamicVariableValueRange.GlobalApp:
                            DodajZmienna(za, GLOBALNEKategoriaAplikacja);
                            break;
                        case DynamicVariableValueRange.GlobalDB:
                            DodajZmienna(za, GLOBALNEKategoriaBaza);
                            break;
                        case DynamicVariableValueRange.GlobalFirmStempel:
                            DodajZmienna(za, GLOBALNEKategoriaPieczatka);
                            break;
                        case DynamicVariableValueRange.GlobalKsg:
                            DodajZmienna(za, GLOBALNEKategoriaKsiegowosc);
                            break;
                        case DynamicVariableValueRange.GlobalLogon:
                            DodajZmienna(za, GLOBALNEKategoriaLogowanie);
                            break;
                        case DynamicVariableValueRange.GlobalOther:
                            DodajZmienna(za, GLOBALNEKategoriaInne);
                            break;
                        case DynamicVariableValueRange.GlobalPla:
                            DodajZmienna(za, GLOBALNEKategoriaKadry);
                            break;
                        case DynamicVariableValueRange.Local:
                            if (!tylkoRuntime)
                                DodajZmienna(za, globalneWplikuMalyZasieg);
                            break;
                        case DynamicVariableValueRange.LocalOther:
                            DodajZmienna(za, LOKALNEKategriaInne);
                            break;
                        case DynamicVariableValueRange.LocalDedicated:
                            DodajZmienna(za, LOKALNEKategriaDedykowane);
                            break;
                        case DynamicVariableValueRange.LocalPredefined:
                            DodajZmienna(za, LOKALNEKategriaPredefiniowane);
                            break;
                        case DynamicVariableValueRange.LocalDedicatedRecBuf:
                            DodajZmienna(za, LOKALNEKategriaDedykowaneRs);
                            break;
                        // Plain Runtime variables go directly under the runtime root, beside its
                        // three subgroups.
                        case DynamicVariableValueRange.Runtime:
                            DodajZmienna(za, obliczaneDynamiczne);
                            break;
                        case DynamicVariableValueRange.RuntimeFilters:
                            DodajZmienna(za, obliczaneDynamiczneFiltry);
                            break;
                        case DynamicVariableValueRange.RuntimeOther:
                            DodajZmienna(za, obliczaneDynamiczneInne);
                            break;
                        case DynamicVariableValueRange.RuntimeSortOrder:
                            DodajZmienna(za, obliczaneDynamiczneSortowanie);
                            break;
                    }
                }
            }

            // The global and local roots exist only in full mode, so they are expanded only then.
            if (!tylkoRuntime)
            {
                globalneWPliku.ExpandAll();
                globalneWplikuMalyZasieg.ExpandAll();
            }
            obliczaneDynamiczne.ExpandAll();

            // Hides the add, edit and delete entries, leaving the tree read-only from its context
            // menu.
            drzewo.AddNewItemMenuItem.Visible = false;
            drzewo.EditItemMenuItem.Visible = false;
            drzewo.DeleteSelectedItemsMenuItem.Visible = false;
        }
        #endregion

        #region Szukanie
        /// <summary>
        /// Fires only when the dialog is saved, which copies the entered text back into szukany.
        /// </summary>
        void po_Saved(object sender, EventArgs e)
        {
            szukany = ((ParametrySzukaniaElementowView)sender).SzukanyTekst;
        }

        /// <summary>
        /// Repeats the last search without asking for text again.
        /// </summary>
        private void znajdzNastepnyMenuItem_Click(object sender, EventArgs e)
        {
            FindNext();
        }

        private void szukajMenuItem_Click(object sender, EventArgs e)
        {
            // The text is cleared before the dialog opens, and only Saved puts a new one back.
            // When FindNext runs after ShowModal returns, it searches only if the dialog was
            // saved. A cancelled dialog leaves search off.
            using (var po = new ParametrySzukaniaElementowView(viewContext))
            {
                po.Init(szukany, false, false);
                szukany = "";
                po.Saved += new EventHandler(po_Saved);
                viewContext.ViewManager.ShowModal(po);
            }

            // FindNext also sets whether the find-next entry is enabled, based on whether szukany
            // is empty.
            FindNext();
        }

        /// <summary>
        /// Returns false and disables find-next when there is no text. Otherwise it enables the
        /// entry and searches with the stored text.
        /// </summary>
        public bool FindNext()
        {
            if (String.IsNullOrEmpty(szukany))
            {
                znajdzNastepnyMenuItem.Enabled = false;
                return false;
            }
            else
            {
                znajdzNastepnyMenuItem.Enabled = true;
                return Find(szukany);
            }
        }

        /// <summary>
        /// Stores the text as the current search, then scans every node once, starting after the
        /// focused node and wrapping around, and returns whether a match was focused.
        /// </summary>
        public bool Find(string text)
        {
            szukany = text;
            if (String.IsNullOrEmpty(szukany))
                znajdzNastepnyMenuItem.Enabled = false;
            else
                znajdzNastepnyMenuItem.Enabled = true;

            // With nothing focused, the first root is focused so that the scan has a starting
            // point.
            if (drzewo.FocusedNode == null)
                drzewo.FocusedNode = drzewo.Nodes.FirstNode;

            // The scan starts at the successor of the focused node, so pressing F3 again moves
            // past the current match instead of finding it again.
            var doZaznaczonyElement = drzewo.FocusedNode;
            doZaznaczonyElement = getPomNode(doZaznaczonyElement);

            if (doZaznaczonyElement == null)
                doZaznaczonyElement = drzewo.Nodes.FirstNode;

            // Marks where the scan began. With nodes A, B, C and B focused, the order is C, A, B,
            // and the loop stops on returning to C. The focused node itself is therefore checked
            // last.
            var startNode = doZaznaczonyElement;

            while (doZaznaczonyElement != null)
            {
                if (!Szukaj(doZaznaczonyElement, text))
                {
                    doZaznaczonyElement = getPomNode(doZaznaczonyElement);

                    // Past the last node the scan wraps to the first root.
                    if (doZaznaczonyElement == null)
                        doZaznaczonyElement = drzewo.Nodes.FirstNode;

                    // Returning to the start node ends the loop with no match. An empty tree never
                    // enters the loop and returns false.
                    if (doZaznaczonyElement != null)
                        if (doZaznaczonyElement == startNode)
                            doZaznaczonyElement = null;
                }
                else
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the pre-order successor: the first child if there is one, otherwise the next
        /// sibling of this node or of its nearest ancestor that has one. Collapsed children are
        /// included.
        /// </summary>
        private TreeListNode getPomNode(TreeListNode tln)
        {
            if (tln == null)
                return null;
            else if (tln.Nodes.Count > 0)
                return tln.Nodes.FirstNode;
            else
                return getNextNodeParent(tln);
        }

        /// <summary>
        /// Climbs the parent chain until some node has a next sibling. It returns null when
        /// starting from the last node in pre-order.
        /// </summary>
        private TreeListNode getNextNodeParent(TreeListNode tln)
        {
            if (tln == null)
                return null;
            else if (tln.NextNode == null)
            {
                return getNextNodeParent(tln.ParentNode);
            }
            else
                return tln.NextNode;
        }

        /// <summary>
        /// Matches only the Nazwa column, not type or value, and focuses the node on success.
        /// </summary>
        private bool Szukaj(TreeListNode CurrentNode, String text)
        {
            string nazwa = (string)CurrentNode.GetValue("Nazwa");

            // Both sides are lower-cased, so the match ignores case: "suma" finds a node named
            // "SUMA_NETTO".
            if (nazwa.ToLower().Contains(text.ToLower()))
            {
                drzewo.FocusedNode = CurrentNode;
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
