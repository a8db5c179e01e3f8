/*
 * Edits one text-variable declaration of the form "@TXT ^name=body TXT@" that sits inside a larger
 * text supplied by a caller. The caller passes that text and a selection to ZaznaczonyTekst, which
 * finds the declaration, splits it into the name box and the body area, and builds the body area's
 * context menu. That menu opens modal sub-dialogs whose output replaces the body, plus a find
 * dialog and F3, which share the search fields and apply their match when this form is activated
 * again. After acceptance the caller reads TekstWyjsciowy and PozycjaKursora, which splice the
 * rebuilt declaration back over the original span.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.Analizy
{
    [Procedure(ProcedureId.KreatorZmiennychTekstowych)]
    [View(ViewId.KreatorZmiennychTekstowych)]
    public partial class KreatorZmiennychTekstowychView : OpEditForm, IKreatorZmiennychTekstowychView, IWstawEdytujTekst
    {
        #region Fields
        /// <summary>
        /// Not read by this form itself; passed unchanged to every sub-dialog opened from the
        /// body's context menu.
        /// </summary>
        private IDictionary<string, DynamicVariable> zmienneDynamiczne;
        private IList<object> zaznaczenia;
        private string lastSearch;
        private bool searchUp;
        private bool caseSensitive;
        /// <summary>
        /// Index in uxDeklaracja.Text of the last match, or -1 when nothing was found or the match
        /// has already been applied as a selection.
        /// </summary>
        private int lastFound;
        /// <summary>
        /// Set after a sub-dialog wrote into the body, so the next OnActivated places the caret
        /// instead of applying a search match.
        /// </summary>
        private bool wykonywaneSaveEvent;
        /// <summary>
        /// Read and reset to -1 in OnActivated; any negative value sends the caret to position 0
        /// there.
        /// </summary>
        private int nextSearchPosition;
        private MenuItem mnuSearchNext;
        /// <summary>
        /// Original text and the span (textStart, textLength) inside it that the edited declaration
        /// will replace; set in ZaznaczonyTekst and read by TekstWyjsciowy.
        /// </summary>
        private string textOrg;
        private int textStart;
        private int textLength;
        #endregion

        #region Components and properties
        private KreatorZmiennychTekstowychPresenter presenter;
        #endregion

        #region Constructors
        /// <summary>
        /// This constructor creates no presenter, leaves zmienneDynamiczne and zaznaczenia null and
        /// does not hook the name box's TextChanged.
        /// </summary>
        public KreatorZmiennychTekstowychView()
            : base()
        {
            InitializeComponent();
            lastSearch = "";
            searchUp = false;
            caseSensitive = false;
            lastFound = -1;
            wykonywaneSaveEvent = false;
            nextSearchPosition = -1;
            mnuSearchNext = null;
            presenter = null;
            textOrg = "";
            textStart = 0;
            textLength = 0;
        }

        public KreatorZmiennychTekstowychView(ViewContext context,
            IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
            : base(context)
        {
            InitializeComponent();
            lastSearch = "";
            searchUp = false;
            caseSensitive = false;
            lastFound = -1;
            wykonywaneSaveEvent = false;
            nextSearchPosition = -1;
            mnuSearchNext = null;
            presenter = null;
            textOrg = "";
            textStart = 0;
            textLength = 0;
            this.zmienneDynamiczne = zmienneDynamiczne;
            this.zaznaczenia = zaznaczenia;
            presenter = new KreatorZmiennychTekstowychPresenter(this);
            AttachPresenter(presenter);
            // Name edits keep the prefix label and the save button in step; the handler is
            // attached to uxNazwa despite its name.
            uxNazwa.TextChanged += new EventHandler(UxDeklaracja_TextChanged);
        }

        void UxDeklaracja_TextChanged(object sender, EventArgs e)
        {
            uxPoczatek_Prompt.Text = "@TXT ^" + uxNazwa.Text + "=";
            if (uxNazwa.Text == "")
                uxSaveButton.Enabled = false;
            else
                uxSaveButton.Enabled = true;
        }
        #endregion

        public string PobierzOdwolanie(string input, int pos, out int selStart, out int selLength)
        {
            string ret = "";
            DynamicExpressionManager m = new DynamicExpressionManager();
            int e = m.FindOutsideText(" TXT@", input, pos);
            int s = m.FindOutsideTextRev("@TXT ", input, pos);
            selStart = pos;
            selLength = 0;
            try
            {
                ret = input.Substring(s, e - s) + " TXT@";
                selStart = s;
                selLength = ret.Length;
            }
            catch (Exception)
            {
            }

            return ret;
        }

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Covers the case where the name was never set: TextChanged then never fired, so the
            // save button would otherwise stay enabled with an empty name.
            if (uxNazwa.Text == "")
                uxSaveButton.Enabled = false;

            uxNazwa.Focus();
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Focus is set again once the form is visible, since focus set during load may not
            // stick.
            uxNazwa.Focus();
        }
        #endregion

        #region IKreatorZmiennychTekstowychView members
        /// Tekst deklaracji zmiennej tekstowej
        public string ZmiennaTekstowa
        {
            get
            {
                // Example: name "x" and body "1" give "@TXT ^x=1 TXT@" followed by a newline, so
                // the spliced result always gains a line break and PozycjaKursora counts it.
                return "@TXT ^" + uxNazwa.Text + "=" + uxDeklaracja.Text + " TXT@" + Environment.NewLine;
            }
        }

        /// Czy okno dialogowe zostało zaakceptowane
        public bool WindowAccepted
        {
            get
            {
                // The save button's DialogResult is OK in the designer, so this is true when the
                // form closed through that button.
                if (DialogResult == DialogResult.OK)
                    return true;
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Replaces the entire body with the sub-dialog's output and moves the caret to the cursor
        /// position it reports; the flag tells the following OnActivated that this came from a
        /// save.
        /// </summary>
        private void DodajOdwolaniaEventHandler(OpTextArea uxDeklaracja, IWstawEdytujTekst view)
        {
            wykonywaneSaveEvent = true;
            uxDeklaracja.SelectionLength = 0;
            uxDeklaracja.Text = view.TekstWyjsciowy;
            uxDeklaracja.SelectionStart = view.PozycjaKursora;
            uxDeklaracja.ScrollToCaret();
        }
        private void DokonajWyszukaniaTekstuEventHandler(object sender, EventArgs e)
        {
            // sender is the find dialog; its settings become the shared search state, and the
            // match found here is selected when this form is activated again after the dialog
            // closes.
            ZnajdzTekstEdycjaAnalizyView view = (ZnajdzTekstEdycjaAnalizyView)sender;
            lastSearch = view.Tekst;
            searchUp = view.WGore;
            caseSensitive = view.UwzgledniajWielkoscLiter;
            Szukaj();
        }
        private void ZnajdzTekstAction()
        {
            ZnajdzTekstEdycjaAnalizyView view = new ZnajdzTekstEdycjaAnalizyView(Context);
            // The dialog opens prefilled with the previous term, direction and case setting.
            view.Init(lastSearch, searchUp, caseSensitive);
            view.Saved += SavedFilter.OnSavedAndClosed(DokonajWyszukaniaTekstuEventHandler);
            Context.ViewManager.ShowModal(this, view);
        }
        private void uxDeklaracja_KeyUp(object sender, KeyEventArgs e)
        {
            // The designer wires this handler to the form's KeyUp, so the search key works from
            // anywhere on the form.
            if (e.KeyData.IsSearch())
            {
                ZnajdzTekstAction();
            }
        }
        /// <summary>
        /// Builds a new context menu on each call; because it runs from ZaznaczonyTekst, the menu,
        /// and the "znajdzNastepny" item that Szukaj looks up by name, exist only after that call.
        /// </summary>
        private void WstawOdwolaniaArea(OpTextArea uxDeklaracja)
        {
            ContextMenu cm = new ContextMenu();
            uxDeklaracja.ContextMenu = cm;
            MenuItem parDyn = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_parametru_dynamicznego);
            parDyn.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            parDyn.Click += new EventHandler(contextMenuItem1_Click);
            uxDeklaracja.ContextMenu.MenuItems.Add(parDyn);
            MenuItem zmDyn = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_dynamicznej);
            zmDyn.Click += new EventHandler(contextMenuItem3_Click);
            uxDeklaracja.ContextMenu.MenuItems.Add(zmDyn);
            MenuItem wyr = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_wyrażenie);
            wyr.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
            wyr.Click += new EventHandler(contextMenuItem2_Click);
            uxDeklaracja.ContextMenu.MenuItems.Add(wyr);
            MenuItem fun = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_funkcję_systemową);
            fun.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            fun.Click += new EventHandler(contextMenuItem4_Click);
            uxDeklaracja.ContextMenu.MenuItems.Add(fun);

            MenuItem search = new MenuItem(Analizy_Resources.ZnajdźDot3);
            search.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            search.Click += new EventHandler(contextMenuItem5_Click);
            uxDeklaracja.ContextMenu.MenuItems.Add(search);

            mnuSearchNext = new MenuItem(Analizy_Resources.Znajdź_następny);
            mnuSearchNext.Shortcut = System.Windows.Forms.Shortcut.F3;
            mnuSearchNext.Click += new EventHandler(contextMenuItem6_Click);
            mnuSearchNext.Name = "znajdzNastepny";
            uxDeklaracja.ContextMenu.MenuItems.Add(mnuSearchNext);

            // Find next stays disabled until a search term exists; Szukaj enables it on its first
            // run.
            if (lastSearch == "")
                mnuSearchNext.Enabled = false;
        }
        private void contextMenuItem6_Click(object Sender, EventArgs e)
        {
            // No modal dialog reactivates the form here, so the match is selected right after the
            // search.
            Szukaj();
            DokonajDokladnegoSzukaniaFraza();
        }
        private void contextMenuItem5_Click(object Sender, EventArgs e)
        {
            ZnajdzTekstAction();
        }
        private void contextMenuItem4_Click(object Sender, EventArgs e)
        {
            // The menu's SourceControl is the DevExpress editor's inner TextBoxMaskBox, which is a
            // WinForms TextBox, so its text and selection can be read directly.
            MenuItem m = Sender as MenuItem;
            ContextMenu cm = (ContextMenu)m.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)cm.SourceControl;
            System.Windows.Forms.TextBox uxTextBox = (System.Windows.Forms.TextBox)tb;
            DodanieOdwolaniaDoFunkcjiLubProceduryView view = new DodanieOdwolaniaDoFunkcjiLubProceduryView(
                Context, true, zmienneDynamiczne, zaznaczenia, true);
            // The sub-dialog may widen the selection to cover an existing reference; the widened
            // span is shown in the editor before the dialog opens.
            view.ZaznaczonyTekst(uxTextBox.Text, uxTextBox.SelectionStart, uxTextBox.SelectionLength);
            uxTextBox.SelectionStart = view.PoczatekZaznaczenia;
            uxTextBox.SelectionLength = view.DlugoscZaznaczenia;
            // On save, the sub-dialog's output text replaces the whole body through
            // DodajOdwolaniaEventHandler.
            view.Saved += SavedFilter.OnSavedAndClosed(DodajOdwolaniaEventHandlerDoFuncjiLubProcedury);
            Context.ViewManager.ShowModal(this, view);
        }
        private void DodajOdwolaniaEventHandlerDoFuncjiLubProcedury(object sender, EventArgs e)
        {
            DodajOdwolaniaEventHandler(uxDeklaracja, (DodanieOdwolaniaDoFunkcjiLubProceduryView)sender);
        }
        private void contextMenuItem2_Click(object Sender, EventArgs e)
        {
            MenuItem m = Sender as MenuItem;
            ContextMenu cm = (ContextMenu)m.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)cm.SourceControl;
            System.Windows.Forms.TextBox uxTextBox = (System.Windows.Forms.TextBox)tb;
            // Same pattern as the system-function item, but for the expression editor, which also
            // receives the current body text.
            KreatorWyrazenView view = new KreatorWyrazenView(Context, zmienneDynamiczne,
                zaznaczenia, true, uxTextBox.Text);
            view.ZaznaczonyTekst(uxTextBox.Text, uxTextBox.SelectionStart, uxTextBox.SelectionLength);
            uxTextBox.SelectionStart = view.PoczatekZaznaczenia;
            uxTextBox.SelectionLength = view.DlugoscZaznaczenia;
            view.Saved += SavedFilter.OnSavedAndClosed(DodajOdwolaniaEventHandlerDoWyrazenia);
            Context.ViewManager.ShowModal(this, view);
        }
        private void DodajOdwolaniaEventHandlerDoWyrazenia(object sender, EventArgs e)
        {
            DodajOdwolaniaEventHandler(uxDeklaracja, (KreatorWyrazenView)sender);
        }
        private void contextMenuItem1_Click(object Sender, EventArgs e)
        {
            MenuItem m = Sender as MenuItem;
            ContextMenu cm = (ContextMenu)m.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)cm.SourceControl;
            System.Windows.Forms.TextBox uxTextBox = (System.Windows.Forms.TextBox)tb;
            // Same pattern, opening the dynamic-parameter dialog with the current body text.
            DodanieOdwolaniaDoParametruDynamicznegoView view = new DodanieOdwolaniaDoParametruDynamicznegoView(
                Context, zmienneDynamiczne, uxTextBox.Text);
            view.ZaznaczonyTekst(uxTextBox.Text, uxTextBox.SelectionStart, uxTextBox.SelectionLength);
            uxTextBox.SelectionStart = view.PoczatekZaznaczenia;
            uxTextBox.SelectionLength = view.DlugoscZaznaczenia;
            view.Saved += SavedFilter.OnSavedAndClosed(DodajOdwolaniaEventHandlerDoParametruDynamicznego);
            Context.ViewManager.ShowModal(this, view);
        }
        private void DodajOdwolaniaEventHandlerDoParametruDynamicznego(object sender, EventArgs e)
        {
            DodajOdwolaniaEventHandler(uxDeklaracja, (DodanieOdwolaniaDoParametruDynamicznegoView)sender);
        }
        private void contextMenuItem3_Click(object Sender, EventArgs e)
        {
            MenuItem m = Sender as MenuItem;
            ContextMenu cm = (ContextMenu)m.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)cm.SourceControl;
            System.Windows.Forms.TextBox uxTextBox = (System.Windows.Forms.TextBox)tb;
            // Same pattern, opening the dynamic-variable dialog; this item has no shortcut.
            DodanieOdwolaniaDoZmiennejDynamicznejView view = new DodanieOdwolaniaDoZmiennejDynamicznejView(
                Context, zmienneDynamiczne, false);
            view.ZaznaczonyTekst(uxTextBox.Text, uxTextBox.SelectionStart, uxTextBox.SelectionLength);
            uxTextBox.SelectionStart = view.PoczatekZaznaczenia;
            uxTextBox.SelectionLength = view.DlugoscZaznaczenia;
            view.Saved += SavedFilter.OnSavedAndClosed(DodajOdwolaniaEventHandlerDoZmiennejDynamicznej);
            Context.ViewManager.ShowModal(this, view);
        }
        private void DodajOdwolaniaEventHandlerDoZmiennejDynamicznej(object sender, EventArgs e)
        {
            DodajOdwolaniaEventHandler(uxDeklaracja, (DodanieOdwolaniaDoZmiennejDynamicznejView)sender);
        }
        /// <summary>
        /// Runs each time this form regains focus, including when any modal dialog it opened
        /// closes.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (!wykonywaneSaveEvent)
            {
                DokonajDokladnegoSzukaniaFraza();
            }
            else
            {
                uxDeklaracja.Focus();
                wykonywaneSaveEvent = false;
                // Otherwise the caret returns to position 0 with no selection, and
                // nextSearchPosition is reset.
                if (!(nextSearchPosition < 0))
                    uxDeklaracja.SelectionStart = nextSearchPosition;
                else
                    uxDeklaracja.SelectionStart = 0;
                uxDeklaracja.SelectionLength = 0;
                nextSearchPosition = -1;
            }
        }
        /// <summary>
        /// Searches the body for lastSearch and stores the result in lastFound without selecting
        /// it.
        /// </summary>
        private void Szukaj()
        {
            uxDeklaracja.ContextMenu.MenuItems["znajdzNastepny"].Enabled = true;
            if (!searchUp)
            {
                // Forward search starts after the current selection, so repeating it moves past
                // the current match: in "abcabc" with "bc" selected at 1, from is 3 and the next
                // hit is 4.
                int from = uxDeklaracja.SelectionStart + uxDeklaracja.SelectionLength;
                if (!caseSensitive)
                {
                    // Case-insensitive matching lowercases both the body and the term before
                    // comparing.
                    lastFound = uxDeklaracja.Text.ToLower().IndexOf(lastSearch.ToLower(), from);
                }
                else
                {
                    lastFound = uxDeklaracja.Text.IndexOf(lastSearch, from);
                }
            }
            else
            {
                // Backward search looks only at the text before the selection start and takes the
                // last occurrence there.
                string szukajWGorestring = uxDeklaracja.Text.Substring(
                    0, uxDeklaracja.SelectionStart);
                if (!caseSensitive)
                {
                    lastFound = szukajWGorestring.ToLower().LastIndexOf(lastSearch.ToLower());
                }
                else
                {
                    lastFound = szukajWGorestring.LastIndexOf(lastSearch);
                }
            }
            if (lastFound == -1)
            {
                KomunikatOFraziePoszukiwanejNieZnaleziony();
            }
        }
        private void KomunikatOFraziePoszukiwanejNieZnaleziony()
        {
            Context.ViewManager.ShowMessage(Optima.Common.OptimaMessageId.FrazaPoszukiwanaNieZnaleziona);
        }

        /// <summary>
        /// Selects the pending match and scrolls to it, then clears lastFound so a later activation
        /// does not select it again.
        /// </summary>
        private void DokonajDokladnegoSzukaniaFraza()
        {
            if (lastFound != -1)
            {
                uxDeklaracja.Focus();
                uxDeklaracja.SelectionStart = lastFound;
                uxDeklaracja.SelectionLength = lastSearch.Length;
                lastFound = -1;
                uxDeklaracja.ScrollToCaret();
            }
        }
        #region IWstawEdytujTekst
        /// <summary>
        /// Entry point from the calling editor; textStart plus textLength must fall within Tekst,
        /// or Substring throws.
        /// </summary>
        public void ZaznaczonyTekst(string Tekst, int PoczatekZaznaczenia, int DlugoscZaznaczenia)
        {
            textOrg = Tekst;
            textStart = PoczatekZaznaczenia;
            textLength = DlugoscZaznaczenia;
            string sel = textOrg.Substring(textStart, textLength);
            // An empty selection means the cursor is only placed; the declaration around it is
            // taken instead and the span is widened to it, or stays empty so the output is
            // inserted at the cursor.
            if (sel.Length == 0)
            {
                int s, l;
                sel = PobierzOdwolanie(textOrg, textStart, out s, out l);
                textStart = s;
                textLength = l;
            }
            string selectedText = sel;
            if (selectedText.StartsWith("@TXT ^") && selectedText.EndsWith(" TXT@") && selectedText.Contains("="))
            {
                // Strips the 6-character prefix and the 5-character suffix: "@TXT ^x=1 TXT@"
                // becomes "x=1", giving name "x" and body "1". The name ends at the first "=", so
                // the body may contain more "=" signs.
                selectedText = selectedText.Substring(6, selectedText.Length - 11);
                uxNazwa.Text = selectedText.Substring(0, selectedText.IndexOf("="));
                uxDeklaracja.Text = selectedText.Substring(selectedText.IndexOf("=") + 1, selectedText.Length - selectedText.IndexOf("=") - 1);
            }
            else
            {
                // Text that is not a full declaration goes entirely into the body, and the name
                // stays empty.
                uxDeklaracja.Text = selectedText;
            }
            WstawOdwolaniaArea(uxDeklaracja);
        }
        public string TekstWyjsciowy
        {
            get
            {
                int pos = textStart;
                int len = textLength;
                // Example: "a @TXT ^x=1 TXT@ b" with span 2/14 becomes "a " + rebuilt declaration
                // with newline + " b".
                string output = textOrg.Substring(0, textStart) + ZmiennaTekstowa + textOrg.Substring(textStart + textLength);
                return output;
            }
        }
        public int PozycjaKursora
        {
            get
            {
                // Caret lands just after the inserted declaration and its newline: with a
                // two-character newline, 2 + 16 = 18.
                return textStart + ZmiennaTekstowa.Length;
            }
        }
        public int DlugoscZaznaczenia
        {
            get
            {
                // Reports the span that will be replaced, which ZaznaczonyTekst may have widened
                // from the caller's selection.
                return textLength;
            }
        }

        public int PoczatekZaznaczenia
        {
            get
            {
                return textStart;
            }
        }
        #endregion
    }
}
