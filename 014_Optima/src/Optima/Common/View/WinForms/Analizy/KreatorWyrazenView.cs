/*
 * Edits one brace-delimited expression taken from a larger analysis text and shows a live preview
 * of its computed value. The caller first passes the whole text and selection to ZaznaczonyTekst,
 * which finds the expression, strips its braces and optional _Q prefix into the edit box, and
 * builds the context menu; the caller then shows the form modally. Each text change recomputes the
 * preview through DynamicExpressionManager. When the form is accepted, TekstWyjsciowy and
 * PozycjaKursora give the caller the text with the rebuilt expression spliced in and the caret
 * position after it. Context-menu items open nested editors whose results are written back through
 * WstawOdwolanie, and search state carries across Szukaj, ZnalezioneWyrazenie and OnActivated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Optima.Common;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Analizy
{
    [Procedure(ProcedureId.KreatorWyrazenView)]
    [ViewAttribute(ViewId.KreatorWyrazenView)]
    public partial class KreatorWyrazenView : OpEditForm, IKreatorWyrazenView, IWstawEdytujTekst
    {
        /// <summary>
        /// Variables and selected objects passed through to the expression manager and to nested
        /// editors.
        /// </summary>
        private IDictionary<string, DynamicVariable> _dynamicVariables;
        private IList<object> _objectCollection;
        private string _szukanyTekst = "";
        private bool _wGore = false;
        private bool _uwzgledniajCase = false;
        /// <summary>
        /// Start of the last search hit, or -1 when no hit is waiting. Szukaj sets it and
        /// ZnalezioneWyrazenie consumes it.
        /// </summary>
        private int _indexZnalezioneWyrazenie = -1;
        /// <summary>
        /// Holds the constructor's tekstAnalizy argument, which is only passed on to nested
        /// editors; the TekstWyjsciowy property is computed separately.
        /// </summary>
        private string _tekstWyjsciowy = "";
        /// <summary>
        /// Controls whether the Ctrl+D dynamic-parameter item is added to the context menu, and is
        /// handed on to nested editors.
        /// </summary>
        private bool _czyWyswietlacOdwolanieDoParametruDynamicznego = false;
        /// <summary>
        /// When set, the next OnActivated restores the caret instead of selecting a search hit;
        /// WstawOdwolanie sets it before the form is reactivated.
        /// </summary>
        private bool _czySamoWyszukowanie = false;
        private int _poczatkowyIndex = -1;
        private MenuItem _znajdzNastepnyMenuItem = null;

        private KreatorWyrazenPresenter _presenter;

        /// <summary>
        /// Host text and the span of the expression in it, set by ZaznaczonyTekst; TekstWyjsciowy
        /// replaces exactly this span.
        /// </summary>
        private string _tekstAnalizy = "";
        private int _poczatekZaznaczenia;
        private int _dlugoscZaznaczenia;

        //FAKE Konstruktor bo tego formatkach logicznie zmienna o konstruktory z parametrem nie ma sensu zmieniac
        public KreatorWyrazenView() : base()
        {
            // Builds only the layout: no presenter is attached and the data fields keep their
            // defaults.
            InitializeComponent();
        }

        public KreatorWyrazenView(ViewContext context,
           IDictionary<string, DynamicVariable> zmienneDynamiczne,
           IList<Object> zaznaczenia, bool czyWyswietlacOdwolanieDoParametruDynamicznego, string tekstAnalizy)
            : base(context)
        {
            InitializeComponent();
            _presenter = new KreatorWyrazenPresenter(this);
            AttachPresenter(_presenter);
            _czyWyswietlacOdwolanieDoParametruDynamicznego = czyWyswietlacOdwolanieDoParametruDynamicznego;
            _dynamicVariables = zmienneDynamiczne;
            _objectCollection = zaznaczenia;
            // _tekstAnalizy is still empty here and is filled later by ZaznaczonyTekst.
            _tekstWyjsciowy = tekstAnalizy;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // ZaznaczonyTekst fills the edit box before the form loads, so the handler is attached
            // only now and one explicit computation covers the initial text.
            uxWyrazenie.TextChanged += new EventHandler(uxWyrazenie_TextChanged);
            RefreshComputeResult();
        }

        /// <summary>
        /// Computes the preview from the prefix label, the edit box and the suffix label, so the
        /// result matches what Wyrazenie will later produce. A new manager is built on each call
        /// from the host text, variables and selected objects.
        /// </summary>
        private void RefreshComputeResult()
        {
            var manager = new DynamicExpressionManager(_tekstAnalizy, _dynamicVariables, _objectCollection);
            try
            {
                uxPodglad.Text = manager.Compute(uxPoczatek_Prompt.Text + uxWyrazenie.Text + uxKoniec_Prompt.Text);
                uxBladEwaluacji.Text = manager.LastError;
            }
            catch (Exception e)
            {
                // Prefers the manager's own error text and falls back to the exception message
                // when that text is empty.
                uxBladEwaluacji.Text = manager.LastError;
                if (uxBladEwaluacji.Text == string.Empty) uxBladEwaluacji.Text = e.Message;
            }
        }

        void uxWyrazenie_TextChanged(object sender, EventArgs e)
        {
            RefreshComputeResult();
        }



        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        /// <summary>
        /// True only when the form closed with OK, which the designer assigns to the save button.
        /// </summary>
        public bool WindowAccepted
        {
            get {
                if (DialogResult == DialogResult.OK)
                    return true;
                else return false;
            }
        }

        private void uxOtaczajApostrofami_CheckedChanged(object sender, EventArgs e)
        {
            // The preview is wrapped or unwrapped directly rather than recomputed. ZaznaczonyTekst
            // can set Checked before load, which raises this handler and updates the prefix label
            // that the first computation uses.
            if (uxOtaczajApostrofami.Checked)
            {
                uxPoczatek_Prompt.Text = "{_Q";
                uxPodglad.Text = "'" + uxPodglad.Text + "'";
            }
            else
            {
                uxPoczatek_Prompt.Text = "{";
                // Removes the first and last characters, the apostrophes added when the box was
                // checked.
                uxPodglad.Text = uxPodglad.Text.Substring(1, uxPodglad.Text.Length - 2);
            }
        }

        /// <summary>
        /// Finds the innermost brace pair enclosing position poczatek and returns it with its
        /// braces. Example: source "a{b}c", poczatek 3. The backward scan meets '{' at 1 and ends
        /// with i = 0, the forward scan meets '}' at 3 and ends with x = 4, giving selStart 1,
        /// selLength 3 and "{b}". Without an enclosing pair it returns "" with selStart = poczatek
        /// and selLength 0.
        /// </summary>
        public string ZnajdzWyrazenie(string source, int poczatek,
            out int selStart, out int selLength)
        {
            int i = poczatek - 1;
            int x = poczatek;
            selStart = poczatek;
            selLength = 0;
            int lewy = 0;
            int prawy = 0;
            // Scans left until one more '{' than '}' has been seen, so complete inner pairs are
            // skipped.
            while (i >= 0 && lewy != prawy + 1)
            {
                if (source[i] == '{') lewy++;
                if (source[i] == '}') prawy++;
                i--;
            }
            if (lewy != prawy + 1) return "";
            lewy = 0; prawy = 0;

            // Scans right until one more '}' than '{' has been seen.
            while (x < source.Length && prawy != lewy + 1)
            {
                if (source[x] == '{') lewy++;
                if (source[x] == '}') prawy++;
                x++;
            }
            if (prawy != lewy + 1) return "";

            selStart = i + 1;
            selLength = x - i - 1;
            return source.Substring(i + 1, x - i - 1);
        }

        /// <summary>
        /// Rebuilds the full expression; for example, with the box checked, text x gives "{_Qx}".
        /// </summary>
        public string Wyrazenie
        {
            get
            {
                string pref;
                if (uxOtaczajApostrofami.Checked)
                    pref = "{_Q";
                else pref = "{";
                return pref + uxWyrazenie.Text + 
                    "}";
            } 
        }

        /// <summary>
        /// Replaces the whole edit box with the nested editor's output and puts the caret just
        /// after the inserted expression. The flag set here makes the following OnActivated skip
        /// search-hit selection.
        /// </summary>
        private void WstawOdwolanie(OpTextArea wyrazenie, IWstawEdytujTekst modalna)
        {
            _czySamoWyszukowanie = true;
            wyrazenie.SelectionLength = 0;
            wyrazenie.Text = modalna.TekstWyjsciowy;
            wyrazenie.SelectionStart = modalna.PozycjaKursora;
            wyrazenie.ScrollToCaret();
        }

        private void ZnajdzTekstPokaz()
        {
            var view = new ZnajdzTekstEdycjaAnalizyView(Context);
            view.Init(_szukanyTekst, _wGore, _uwzgledniajCase);
            // Search options are stored only once the dialog is saved and closed;
            // SzukanieZakonczone then runs the search.
            view.Saved += SavedFilter.OnSavedAndClosed((sender, e) => SzukanieZakonczone(sender, e));
            Context.ViewManager.ShowModal(this, view);
            return;
        }

        private void uxWyrazenie_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData.IsSearch())
            {
                ZnajdzTekstPokaz();
            }
        }

        private void SzukanieZakonczone(object sender, EventArgs e)
        {
            // Stores the dialog's options so that F3 can repeat the search later. The hit is
            // selected by OnActivated when this form regains focus.
            ZnajdzTekstEdycjaAnalizyView view = (ZnajdzTekstEdycjaAnalizyView)sender;
            _szukanyTekst = view.Tekst;
            _wGore = view.WGore;
            _uwzgledniajCase = view.UwzgledniajWielkoscLiter;
            Szukaj();
        }

        /// <summary>
        /// Builds a new context menu for the edit box. The Ctrl+D item is added only when the flag
        /// allows it, and Find Next is disabled until a search text exists. Szukaj finds that item
        /// by the name set here.
        /// </summary>
        private void DodajWstawFunkcjeIProcedure(OpTextArea wyrazenie)
        {
            var dynamicExpressionMenu = new ContextMenu();
            wyrazenie.ContextMenu = dynamicExpressionMenu;
            var dynamicExpressionItem = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_parametru_dynamicznego);
            dynamicExpressionItem.Shortcut = Shortcut.CtrlD;
            dynamicExpressionItem.Click += dynamicExpressionMenu_Click;
            if(_czyWyswietlacOdwolanieDoParametruDynamicznego)
                wyrazenie.ContextMenu.MenuItems.Add(dynamicExpressionItem);

            var dynamicVariableItem = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_dynamicznej);
            dynamicVariableItem.Click += dynamicVariableMenu_Click;
            wyrazenie.ContextMenu.MenuItems.Add(dynamicVariableItem);

            var expressionItem = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_wyrażenie);
            expressionItem.Shortcut = Shortcut.CtrlW;
            expressionItem.Click += kreatorPemlMenu_Click;
            wyrazenie.ContextMenu.MenuItems.Add(expressionItem);

            var functionItem = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_funkcję_systemową);
            functionItem.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            functionItem.Click += dodajFunkcjeLubProceduremenuItem_Click;
            wyrazenie.ContextMenu.MenuItems.Add(functionItem);

            var findItem = new MenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.ZnajdźDot3);
            findItem.Shortcut = Shortcut.CtrlF;
            findItem.Click += Znajdz_Click;
            wyrazenie.ContextMenu.MenuItems.Add(findItem);

            this._znajdzNastepnyMenuItem = new MenuItem(
                Optima.Common.View.WinForms.Properties.Analizy_Resources.Znajdź_następny);
            _znajdzNastepnyMenuItem.Shortcut = Shortcut.F3;
            _znajdzNastepnyMenuItem.Click += ZnajdzNastepny_Click;
            _znajdzNastepnyMenuItem.Name = "znajdzNastepny";
            wyrazenie.ContextMenu.MenuItems.Add(_znajdzNastepnyMenuItem);
            if (_szukanyTekst == "") _znajdzNastepnyMenuItem.Enabled = false;
        }

        private void ZnajdzNastepny_Click(object sender, EventArgs e)
        {
            Szukaj();
            ZnalezioneWyrazenie();
        }

        private void Znajdz_Click(object sender, EventArgs e)
        {
            ZnajdzTekstPokaz();
        }
        

        /// <summary>
        /// Each insert handler takes the edit box that opened the menu, hands its whole text and
        /// selection to a nested editor, then copies back the span that editor resolved. This
        /// highlights the expression being edited.
        /// </summary>
        private void dodajFunkcjeLubProceduremenuItem_Click(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            ContextMenu parent = (ContextMenu) item.Parent;
            TextBoxMaskBox wyrazenie = (TextBoxMaskBox)parent.SourceControl;
            TextBox testBox = (TextBox)wyrazenie;
            
            //Otwieranie okna modalnego
            DodanieOdwolaniaDoFunkcjiLubProceduryView modalna = new DodanieOdwolaniaDoFunkcjiLubProceduryView(Context,
                true, 
                _dynamicVariables,
                _objectCollection,
                _czyWyswietlacOdwolanieDoParametruDynamicznego);

            modalna.ZaznaczonyTekst(testBox.Text, testBox.SelectionStart, testBox.SelectionLength);
            testBox.SelectionStart = modalna.PoczatekZaznaczenia;
            testBox.SelectionLength = modalna.DlugoscZaznaczenia;

            // Whatever control opened the menu, the result is always written into uxWyrazenie.
            modalna.Saved += SavedFilter.OnSavedAndClosed((sendMod, evMod) => WstawOdwolanie(
                uxWyrazenie,
                (IWstawEdytujTekst)sendMod));
            Context.ViewManager.ShowModal(this, modalna);
        }

        private void kreatorPemlMenu_Click(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            ContextMenu parent = (ContextMenu) item.Parent;
            TextBoxMaskBox wyrazenie = (TextBoxMaskBox)parent.SourceControl;
            TextBox testBox = (TextBox)wyrazenie;
            //Otwieranie okna modalnego
            KreatorWyrazenView modalna = new KreatorWyrazenView(Context, 
                _dynamicVariables,
                _objectCollection,
                _czyWyswietlacOdwolanieDoParametruDynamicznego,
                _tekstWyjsciowy);
            modalna.ZaznaczonyTekst(testBox.Text, testBox.SelectionStart, testBox.SelectionLength);
            testBox.SelectionStart = modalna.PoczatekZaznaczenia;
            testBox.SelectionLength = modalna.DlugoscZaznaczenia;

            modalna.Saved += SavedFilter.OnSavedAndClosed((sendMod, evMod) => WstawOdwolanie(
                uxWyrazenie,
                (KreatorWyrazenView)sendMod));
            Context.ViewManager.ShowModal(this, modalna);
        }
        
        private void dynamicExpressionMenu_Click(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            ContextMenu parent = (ContextMenu) item.Parent;
            TextBoxMaskBox wyrazenie = (TextBoxMaskBox)parent.SourceControl;
            TextBox testBox = (TextBox)wyrazenie;
            DodanieOdwolaniaDoParametruDynamicznegoView modalna = new DodanieOdwolaniaDoParametruDynamicznegoView(Context, _dynamicVariables, _tekstWyjsciowy);
            modalna.ZaznaczonyTekst(testBox.Text, testBox.SelectionStart, testBox.SelectionLength);
            testBox.SelectionStart = modalna.PoczatekZaznaczenia;
            testBox.SelectionLength = modalna.DlugoscZaznaczenia;

            modalna.Saved += SavedFilter.OnSavedAndClosed((sendMod, evMod) => WstawOdwolanie(
                uxWyrazenie,
                (DodanieOdwolaniaDoParametruDynamicznegoView)sendMod));
            Context.ViewManager.ShowModal(this, modalna);
        }

        private void dynamicVariableMenu_Click(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            ContextMenu parent = (ContextMenu) item.Parent;
            TextBoxMaskBox wyrazenie = (TextBoxMaskBox)parent.SourceControl;
            TextBox testBox = (TextBox)wyrazenie;
            DodanieOdwolaniaDoZmiennejDynamicznejView modalna = new DodanieOdwolaniaDoZmiennejDynamicznejView(Context, _dynamicVariables, false);
            modalna.ZaznaczonyTekst(testBox.Text, testBox.SelectionStart, testBox.SelectionLength); 
            testBox.SelectionStart = modalna.PoczatekZaznaczenia;
            testBox.SelectionLength = modalna.DlugoscZaznaczenia;

            modalna.Saved += SavedFilter.OnSavedAndClosed((sendMod, evMod) => WstawOdwolanie(
                uxWyrazenie,
                (DodanieOdwolaniaDoZmiennejDynamicznejView)sendMod));
            Context.ViewManager.ShowModal(this, modalna);
        }

        /// <summary>
        /// Runs after nested dialogs close. After a search it selects the pending hit. After an
        /// insert it focuses the edit box and puts the caret at _poczatkowyIndex when that is not
        /// negative, otherwise at 0, then resets both the flag and the index.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (!_czySamoWyszukowanie)
                ZnalezioneWyrazenie();
            else
            {
                uxWyrazenie.Focus();
                _czySamoWyszukowanie = false;
                if (_poczatkowyIndex >= 0) uxWyrazenie.SelectionStart = _poczatkowyIndex;
                else uxWyrazenie.SelectionStart = 0;
                uxWyrazenie.SelectionLength = 0;
                _poczatkowyIndex = -1;
            }
        }

        /// <summary>
        /// Uses the ContextMenu built by DodajWstawFunkcjeIProcedure, so ZaznaczonyTekst must have
        /// run first.
        /// </summary>
        private void Szukaj()
        {
                    uxWyrazenie.ContextMenu.MenuItems["znajdzNastepny"].Enabled = true;
                    if (!_wGore)
                    {
                        // Forward search starts after the current selection, so repeating it moves
                        // past the hit already selected.
                        int poczatek = uxWyrazenie.SelectionStart + uxWyrazenie.SelectionLength;
                        if (!_uwzgledniajCase)
                        {
                            // Case-insensitive matching lowers both strings, so indexes still
                            // refer to the original text.
                            _indexZnalezioneWyrazenie = uxWyrazenie.Text.ToLower().IndexOf(_szukanyTekst.ToLower(), poczatek);
                        }
                        else
                        {
                            _indexZnalezioneWyrazenie = uxWyrazenie.Text.IndexOf(_szukanyTekst, poczatek);
                        }
                    }
                    else
                    {
                        // Backward search looks only at text before the selection start;
                        // LastIndexOf returns the nearest earlier hit.
                        string zawczasu = uxWyrazenie.Text.Substring(0, uxWyrazenie.SelectionStart);
                        if (!_uwzgledniajCase)
                        {
                            _indexZnalezioneWyrazenie = zawczasu.ToLower().LastIndexOf(_szukanyTekst.ToLower());
                        }
                        else
                        {
                            _indexZnalezioneWyrazenie = zawczasu.LastIndexOf(_szukanyTekst);
                        }
                    }
                    if (_indexZnalezioneWyrazenie == -1)
                    {
                        BrakTakiegoWyrazenia();
                    }
        }

        private void BrakTakiegoWyrazenia()
        {
            Context.ViewManager.ShowMessage(Optima.Common.OptimaMessageId.BrakTakiegoWyrazenia);
        }

        /// <summary>
        /// Selects the pending hit and clears it, so calling this again does nothing until Szukaj
        /// finds a new one.
        /// </summary>
        private void ZnalezioneWyrazenie()
        {
            if (_indexZnalezioneWyrazenie != -1)
            {
                uxWyrazenie.Focus();
                uxWyrazenie.SelectionStart = _indexZnalezioneWyrazenie;
                uxWyrazenie.SelectionLength = _szukanyTekst.Length;
                _indexZnalezioneWyrazenie = -1;
                uxWyrazenie.ScrollToCaret();
            }
        }   

        /// <summary>
        /// Called before the form is shown. The start and length must lie within Tekst. An empty
        /// selection is widened to the enclosing brace pair; for example, "{_Qabc}" has its braces
        /// removed, then the _Q prefix, which also checks the apostrophe box, leaving "abc".
        /// </summary>
        public void ZaznaczonyTekst(string Tekst, int PoczatekZaznaczenia, int DlugoscZaznaczenia)
        {
            _tekstAnalizy = Tekst;
            _poczatekZaznaczenia =  PoczatekZaznaczenia;
            _dlugoscZaznaczenia = DlugoscZaznaczenia;

            string wybraneWyrazenie = _tekstAnalizy.Substring(_poczatekZaznaczenia, _dlugoscZaznaczenia);
            if (wybraneWyrazenie.Length == 0)
            {
                int start;
                int length;
                wybraneWyrazenie = ZnajdzWyrazenie(_tekstAnalizy, _poczatekZaznaczenia, out start, out length);
                _poczatekZaznaczenia = start;
                _dlugoscZaznaczenia = length;
            }

            //Odznaczanie wyrazenia
            if (wybraneWyrazenie.StartsWith("{") &&
                wybraneWyrazenie.EndsWith("}"))
            {
                wybraneWyrazenie = wybraneWyrazenie.Substring(1, wybraneWyrazenie.Length - 2);
                if (wybraneWyrazenie.StartsWith("_Q"))
                {
                    uxOtaczajApostrofami.Checked = true;
                    wybraneWyrazenie = wybraneWyrazenie.Substring(2, wybraneWyrazenie.Length - 2);
                }
            }

            uxWyrazenie.Text = wybraneWyrazenie;
            // The menu is built here, after the text is set, so the Find Next state reflects any
            // stored search text.
            DodajWstawFunkcjeIProcedure(uxWyrazenie);
        }

        /// <summary>
        /// Splices Wyrazenie into the stored span. For example, host "a{b}c" with span 1 and 3 and
        /// Wyrazenie "{x}" gives "a{x}c".
        /// </summary>
        public string TekstWyjsciowy
        {
            get{
                int poczatek = _poczatekZaznaczenia;
                int stare_dlugosc_zaznaczenia = _dlugoscZaznaczenia;
                string nowyTekst = 
                    _tekstAnalizy.Substring(0, _poczatekZaznaczenia) + Wyrazenie + _tekstAnalizy.Substring(_poczatekZaznaczenia + _dlugoscZaznaczenia);
                return nowyTekst;
                }
        }

        public int PozycjaKursora
        {
            get
            {
                // Caret just after the inserted expression; in the example above it is 1 + 3 = 4.
                return _poczatekZaznaczenia + Wyrazenie.Length;
            }
        }

        /// <summary>
        /// Span resolved by ZaznaczonyTekst; callers copy it to their own edit box to highlight the
        /// expression being edited.
        /// </summary>
        public int DlugoscZaznaczenia
        {
            get { return _dlugoscZaznaczenia; }
        }

        public int PoczatekZaznaczenia
        {
            get { return _poczatekZaznaczenia; }
        }
    }
}
