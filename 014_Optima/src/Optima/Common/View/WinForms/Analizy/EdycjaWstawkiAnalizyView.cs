/*
 * Provides a WinForms edit dialog for a WstawkaAnalizy object: its name, text, author and version,
 * plus a 'standard' flag. Init must run first, because it stores the object, the dynamic variables
 * and the selections, and builds the text area's context menu. ladujDane then binds the controls
 * to the object and locks them when the user is not a supervisor and the snippet is standard, or
 * when a password is set. Context-menu items open modal helper dialogs whose results are spliced
 * into the text. Find and find-next share fields with OnActivated, which places the selection or
 * caret each time the form regains focus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.Messages;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Analizy;

namespace Optima.Common.View.WinForms.Analizy
{
    /// <summary>
    /// Formatka z opcjami dodania podstawienia analizy. 
    /// </summary>
    [Procedure(ProcedureId.EdycjaWstawkiAnalizyView)]
    [View(ViewId.EdycjaWstawkiAnalizyView)]
    public class EdycjaWstawkiAnalizyView : OpEditForm, IEdycjaWstawkiAnalizyView
    {
        /// <summary>
        /// Created only by the ViewContext constructor; the parameterless constructor leaves it
        /// null, so Init and every presenter call need the context constructor.
        /// </summary>
        private EdycjaWstawkiAnalizyPresenter _presenter = null;
        /// <summary>
        /// Handed unchanged to most helper dialogs opened from the context menu.
        /// </summary>
        private IDictionary<string, DynamicVariable> _zmienneDynamiczne;
        /// <summary>
        /// Passed through to the helper dialogs that take a selection list; this form never reads
        /// it itself.
        /// </summary>
        private IList<object> _zaznaczenia;
        /// <summary>
        /// The edited object, set in Init. The name, text, author and version controls are
        /// data-bound to it, so saving works from this object, not from the controls.
        /// </summary>
        private WstawkaAnalizy _wstawka;
        /// <summary>
        /// True while the fields are read-only. It decides whether the password dialog's result
        /// unlocks the form or sets a new password.
        /// </summary>
        private bool _zabezpieczenie = false;
        /// <summary>
        /// Copied from the presenter in Init after the presenter has been given the snippet. It
        /// controls the standard checkbox and the lock rule in ladujDane.
        /// </summary>
        private bool _supervisorMode;
        /// <summary>
        /// Znajdowany tekst
        /// </summary>
        private string _tekst = "";
        /// <summary>
        /// Bool czy szuka w górę
        /// </summary>
        private bool _wGore = false;
        /// <summary>
        /// Bool Czy uwzględnia wielkość liter
        /// </summary>
        private bool _uwzgledniajWielkosc = false;
        /// <summary>
        /// Startowa pozycja wyszukiwania
        /// </summary>
        private int _pozycjaStart = -1;
        /// <summary>
        /// Set by every handler that rewrites the editor text. The next OnActivated then places the
        /// caret instead of selecting a pending search hit, and clears the flag.
        /// </summary>
        private bool _zmianaOkna = false;
        /// <summary>
        /// Caret target after the parameter wizard's splice. -1 means none, and OnActivated then
        /// puts the caret at 0.
        /// </summary>
        private int _zmienionoPoz = -1;
        /// <summary>
        /// Backing field of ZamknieteOkno, read by OnShown.
        /// </summary>
        private bool _wzielZread = false;
        /// <summary>
        /// Find-next menu item. Szukaj finds it again by its Name, and it stays disabled while no
        /// search text has been entered.
        /// </summary>
        private System.Windows.Forms.MenuItem _znajdzNast = null;

        /// <summary>
        /// Disposed in Dispose only when non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set as the form's AcceptButton, so Enter triggers the save path through OnSave.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpButton uxZapiszButton;
        /// <summary>
        /// Its Click is wired to uxCancelButton_Click, which hands cancelling to the presenter.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpButton uxAnulujButton;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxNazwa;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNazwa_Prompt;
        private Optima.Common.View.WinForms.Controls.OpLabel uxTekst_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextArea uxTekst;
        private Optima.Common.View.WinForms.Controls.OpLabel uxAutor_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxAutor;
        private Optima.Common.View.WinForms.Controls.OpLabel uxModyfikacja;
        private Optima.Common.View.WinForms.Controls.OpLabel uxModyfikacja_Prompt;
        private Optima.Common.View.WinForms.Controls.OpLabel uxUtworzono;
        private Optima.Common.View.WinForms.Controls.OpLabel uxUtworzono_Prompt;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxWersja;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWersja_Prompt;
        /// <summary>
        /// Not data-bound. ladujDane sets it from Standardowa and Zapisywanie copies it back.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxStandardowa;
        /// <summary>
        /// Opens the password dialog. ladujDane and OdbezpieczStrone switch its tooltip between the
        /// unlock text and the set-password text.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpButton uxZabezpieczenie;
        /// <summary>
        /// Opens the same find dialog as the context-menu item and the search key.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpButton uxZnajdz;

        /// <summary>
        /// Ustawia, czy okno edycji zostało zamknięte czy ma być zamknięte
        /// </summary>
        public bool ZamknieteOkno
        {
            // When true before the form is shown, OnShown closes it immediately.
            get { return _wzielZread; }
            set { _wzielZread = value; }
        }

        /// <summary>
        /// Obsługa zdarzenia pokazania okna
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(System.EventArgs e)
        {
            // Base handling runs first, so Shown subscribers still run before a flagged form
            // closes.
            base.OnShown(e);
            if (ZamknieteOkno)
                Close();
        }

        /// <summary>
        /// Metoda ładująca dane
        /// </summary>
        public void ladujDane()
        {
            // LadowanieDanych is raised for the whole load. It is cleared in the catch before
            // rethrowing and again after the try, so it never stays set.
            try
            {
                _wstawka.LadowanieDanych = true;
                // Subscribed at load time, not in the constructor. Any key release for which
                // IsSearch() is true opens the find dialog through CopyKeyUp.
                this.KeyUp += this.CopyKeyUp;
                // The presenter load runs before the bindings below are added.
                _presenter.ZaladujWstawkeAnalizy();
                // Each binding ties a control's Text to the same-named property of _wstawka.
                // Zapisywanie never copies these four fields by hand.
                this.uxNazwa.DataBindings.Add("Text", _wstawka, "Nazwa");
                this.uxTekst.DataBindings.Add("Text", _wstawka, "Tekst");
                this.uxAutor.DataBindings.Add("Text", _wstawka, "Autor");
                this.uxWersja.DataBindings.Add("Text", _wstawka, "Wersja");

                // ID 0 marks a new snippet. The title becomes 'add', and in supervisor mode a new
                // snippet starts as standard.
                if (_wstawka.ID == 0)
                {
                    Text = Properties.Analizy_Resources.Dodaj_wstawkę;
                    if (_supervisorMode)
                        _wstawka.Standardowa = true;
                }
                // In clone mode the copy suffix is appended to the name. For example, "Sprzedaz"
                // becomes "Sprzedaz (" + Copy + ")", and the title switches to the clone text.
                if (Clone)
                {
                    _wstawka.Nazwa = _wstawka.Nazwa + " (" + Properties.Resources.Copy + ")";
                    Text = Properties.Analizy_Resources.Klonuj_wstawkę;
                }
                // The checkbox has no binding, so its state is set by hand here.
                uxStandardowa.Checked = _wstawka.Standardowa;


                // Both timestamps are shown using the default ToString format of their type.
                uxUtworzono.Text = _wstawka.TS_Zal.ToString();
                uxModyfikacja.Text = _wstawka.TS_Mod.ToString();
                // Locks the form when an ordinary user opens a standard snippet, or when any
                // non-empty password is stored. A supervisor opening a snippet with a null or
                // empty password gets editable fields. An ordinary user opening a standard one
                // gets all five controls read-only, and the button becomes an unlock action.
                if ((!_supervisorMode && _wstawka.Standardowa) || (_wstawka.Haslo != "" && _wstawka.Haslo != null))
                {
                    uxNazwa.Properties.ReadOnly = true;
                    uxTekst.Properties.ReadOnly = true;
                    uxAutor.Properties.ReadOnly = true;
                    uxWersja.Properties.ReadOnly = true;
                    uxStandardowa.Properties.ReadOnly = true;
                    _zabezpieczenie = true;
                    uxZabezpieczenie.ToolTip = Properties.Analizy_Resources.Odbezpiecz_wstawkę_analizy;
                    uxStatusMessageProvider.SetStatusMessage(uxZabezpieczenie, Properties.Analizy_Resources.Odbezpiecz_wstawkę_analizy);
                }
                // Only supervisors see the standard checkbox. For a snippet that already has an ID
                // it is disabled, so the flag can be chosen only at creation.
                if (_supervisorMode)
                {
                    uxStandardowa.Visible = true;
                    if (_wstawka.ID != 0)
                    {
                        uxStandardowa.Enabled = false;
                    }
                }
                // Change tracking is switched on for the four bound editors only at the end of
                // loading, after their values are bound and adjusted.
                uxChangeTrackingProvider.SetTrackChanges(uxTekst, true);
                uxChangeTrackingProvider.SetTrackChanges(uxNazwa, true);
                uxChangeTrackingProvider.SetTrackChanges(uxAutor, true);
                uxChangeTrackingProvider.SetTrackChanges(uxWersja, true);
            }
            catch (Exception e)
            {
                // Clears the loading flag before the exception propagates to the caller.
                _wstawka.LadowanieDanych = false;
                throw e;
            }
            // Normal completion also clears the loading flag.
            _wstawka.LadowanieDanych = false;
        }

        /// <summary>
        /// Odbezpiecza stronę
        /// </summary>
        private void OdbezpieczStrone()
        {
            // Reverses the lock set in ladujDane: the same five read-only flags are cleared, and
            // the button's tooltip and status text switch to setting a password.
            uxNazwa.Properties.ReadOnly = false;
            uxTekst.Properties.ReadOnly = false;
            uxAutor.Properties.ReadOnly = false;
            uxWersja.Properties.ReadOnly = false;
            uxStandardowa.Properties.ReadOnly = false;
            _zabezpieczenie = false;
            uxZabezpieczenie.ToolTip = Properties.Analizy_Resources.Ustaw_hasło_do_wstawki_analizy;
            uxStatusMessageProvider.SetStatusMessage(uxZabezpieczenie, Properties.Analizy_Resources.Ustaw_hasło_do_wstawki_analizy);

        }

        /// <summary>
        /// Wywołuje się w momencie zapisywania wstawki
        /// </summary>
        private void Zapisywanie()
        {
            // The checkbox is copied back because it is not bound. Null passwords become empty
            // strings before the presenter saves. Exceptions from the presenter reach
            // OnSave(bool).
            _wstawka.Standardowa = uxStandardowa.Checked;
            if (_wstawka.Haslo == null) _wstawka.Haslo = string.Empty;
            if (_wstawka.Haslo_Chk == null) _wstawka.Haslo_Chk = string.Empty;
            _presenter.ZapiszWstawkeAnalizy();
        }

        #region Inicjalizacja i zmienne
        /// <summary>
        /// Builds the controls only, with no presenter. Init, ladujDane and the button handlers all
        /// need the presenter.
        /// </summary>
        public EdycjaWstawkiAnalizyView() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Normal constructor: creates this form's presenter and attaches it to the base form.
        /// </summary>
        public EdycjaWstawkiAnalizyView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            _presenter = new EdycjaWstawkiAnalizyPresenter(this);
            AttachPresenter(_presenter);
        }

        /// <summary>
        /// Inicjalizuje okno
        /// </summary>
        /// <param name="w">Wstawka analizy</param>
        /// <param name="zmienneDynamiczne">Lista Zmiennych dynamicznych</param>
        /// <param name="zaznaczenia">Lista obiektów przekazanych</param>
        public void Init(WstawkaAnalizy w, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
        {
            // Stores the shared references before anything reads them. ladujDane uses _wstawka, so
            // Init must come first.
            _zaznaczenia = zaznaczenia;
            _zmienneDynamiczne = zmienneDynamiczne;
            _wstawka = w;
            _presenter.Init(w);
            // Read only after the presenter has received the snippet.
            _supervisorMode = _presenter.SupervisorMode;
            // The context menu is built here, while _tekst is still empty, so find-next starts
            // disabled.
            WstawWMenu(uxTekst);

        }
        #endregion

        #region Komunikaty

        /// <summary>
        /// Shows an error with the locking operator's name formatted into the resource text.
        /// </summary>
        public void BladBlokadaEdycji(string Operator)
        {
            ViewManager.ShowMessage(MessageType.Error, string.Format(Properties.Analizy_Resources.Analiza_została_zablokowana_do_edycji_przez_operatora_Może_go_edytować_ten_operator_lub_administrator, Operator));
        }

        /// <summary>
        /// Returns true only for OK or Yes. Every other dialog result, including closing the box,
        /// counts as refusal.
        /// </summary>
        public bool OstrzezenieBlokadaEdycji(string Operator)
        {

            System.Windows.Forms.DialogResult result = ViewManager.ShowMessage(MessageType.Question, string.Format(Properties.Analizy_Resources.Analiza_została_zablokowana_do_edycji_przez_operatora_Administrator_może_go_edytować_ale_operator_nie_będzie_mógł_zapisać_wprowadzanych_teraz_zmian, Operator));
            if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
                return true;
            else
                return false;
        }

        #endregion

        #region Obsługa wydarzeń przycisków
        /// <summary>
        /// Obsługa zdarzenia przycisku anuluj
        /// </summary>
        private void uxCancelButton_Click(object sender, EventArgs e)
        {
            // Cancelling is left entirely to the presenter.
            _presenter.Cancel();
        }
        /// <summary>
        /// Obsługa zdarzenia przycisku zapisz
        /// </summary>
        private void uxZapiszButton_Click(object sender, EventArgs e)
        {
            // Goes through the base class's parameterless OnSave entry point.
            OnSave();
        }
        /// <summary>
        /// Obsługa zdarzenia przycisku zabeczpiecz
        /// </summary>
        private void uxZabezpieczenie_Click(object sender, EventArgs e)
        {
            // The dialog receives the current lock state and stored password. Its result comes
            // back through Zabezpiecz_Saved, wrapped by SavedFilter.OnSavedAndClosed.
            ZabezpieczenieEdycjiAnalizyView zabezpieczenie = new ZabezpieczenieEdycjiAnalizyView(Context, ProcedureId.ZabezpieczenieWstawkiAnalizy);
            zabezpieczenie.Init(_zabezpieczenie, _wstawka.Haslo);
            zabezpieczenie.Saved += SavedFilter.OnSavedAndClosed(Zabezpiecz_Saved);
            Context.ViewManager.ShowModal(this, zabezpieczenie);
        }

        /// <summary>
        /// Handles the password dialog result in two modes. When locked, the entered password must
        /// equal Haslo exactly (ordinal, case-sensitive): with Haslo "abc", typing "abc" unlocks
        /// the fields, while "ABC" leaves them locked without a message. When unlocked, the entered
        /// value replaces Haslo. The fields stay editable now, because the lock is only evaluated
        /// in ladujDane.
        /// </summary>
        private void Zabezpiecz_Saved(object sender, EventArgs arg)
        {
            // A sender that is not the password view gives null here, and the property reads below
            // fail.
            ZabezpieczenieEdycjiAnalizyView zabezp = sender as ZabezpieczenieEdycjiAnalizyView;
            if (_zabezpieczenie)
            {
                if (zabezp.Haslo == _wstawka.Haslo)
                {
                    OdbezpieczStrone();
                    _zabezpieczenie = false;
                }
            }
            else
            {
                // A new password is only stored on the object here; saving persists it through
                // Zapisywanie.
                _wstawka.Haslo = zabezp.Haslo;
            }

        }
        #endregion

        #region Obsługa znajdź

        /// <summary>
        /// Metoda szukająca wyrazu
        /// </summary>
        private void Szukaj()
        {
            ((System.Windows.Forms.MenuItem)uxTekst.ContextMenu.MenuItems["znajdzNastepny"]).Enabled = true;

            // A forward search starts at the end of the current selection, so find-next skips the
            // hit already selected. With text "abcabc", search "abc" and the selection at 0 of
            // length 3, poz is 3 and IndexOf returns 3.
            if (!_wGore)
            {
                int poz = uxTekst.SelectionStart + uxTekst.SelectionLength;
                if (!_uwzgledniajWielkosc)
                {
                    // Case-insensitive matching lowers both strings; case-sensitive matching uses
                    // them as typed.
                    _pozycjaStart = uxTekst.Text.ToLower().IndexOf(_tekst.ToLower(), poz);
                }
                else
                {
                    _pozycjaStart = uxTekst.Text.IndexOf(_tekst, poz);
                }
            }
            else
            {
                 
                // A backward search looks only at the text before the selection start, and
                // LastIndexOf gives the last hit that ends there. With "abcabc" and the selection
                // at 3, the prefix is "abc" and the result is 0.
                string szukajTeraz = uxTekst.Text.Substring(0, uxTekst.SelectionStart);
                if (!_uwzgledniajWielkosc)
                {
                    _pozycjaStart = (szukajTeraz).ToLower().LastIndexOf(_tekst.ToLower());
                }
                else
                {
                    _pozycjaStart = (szukajTeraz).LastIndexOf(_tekst);
                }     
            }
            // -1 means no match. The message is shown, and the -1 also makes ZaznaczSzukany do
            // nothing.
            if (_pozycjaStart == -1)
            {
                BrakWynikuKomunikat();
            }
        }

        /// <summary>
        /// Komunikat z informacją o braku wyniku
        /// </summary>
        private void BrakWynikuKomunikat()
        {
            // The message is looked up by id through the context's view manager.
            Context.ViewManager.ShowMessage(OptimaMessageId.BrakWyniku);
        }

        /// <summary>
        /// Motoda zaznaczająca znajdowany tekst
        /// </summary>
        private void ZaznaczSzukany()
        {
            // Consumes the pending hit: it selects the match and resets the position to -1, so a
            // later activation does not select it again.
            if (_pozycjaStart != -1)
            {
                uxTekst.Focus();
                uxTekst.SelectionStart = _pozycjaStart;
                // The selection length is the length of the search text.
                uxTekst.SelectionLength = _tekst.Length;
                _pozycjaStart = -1;
                // Scrolls so the selected match is visible.
                uxTekst.ScrollToCaret();

            }
        }

        /// <summary>
        /// Obsługa zdarzenia wybrania z menu znajdź
        /// </summary>
        private void uxZnajdz_Click(object sender, EventArgs e)
        {
            // The button, the menu item and the search key all open the same find dialog.
            OknoZnajdz();
        }

        /// <summary>
        /// Metoda wyświetlająca formatkę Znajdź
        /// </summary>
        private void OknoZnajdz()
        {
            // The dialog is prefilled with the last text, direction and case setting, so they
            // persist between searches.
            ZnajdzTekstEdycjaAnalizyView znajdz = new ZnajdzTekstEdycjaAnalizyView(Context);
            znajdz.Init(_tekst, _wGore, _uwzgledniajWielkosc);
            znajdz.Saved += SavedFilter.OnSavedAndClosed(Znajdz_Saved);
            Context.ViewManager.ShowModal(this, znajdz);
        }

        /// <summary>
        /// Obsługa zamknięcia okna znajdź
        /// </summary>
        private void Znajdz_Saved(object sender, EventArgs arg)
        {
            // A direct cast: the sender must be the find view, otherwise this throws.
            ZnajdzTekstEdycjaAnalizyView znajdz = (ZnajdzTekstEdycjaAnalizyView)sender;
            _tekst = znajdz.Tekst;
            _wGore = znajdz.WGore;
            _uwzgledniajWielkosc = znajdz.UwzgledniajWielkoscLiter;
            // Only locates the hit. The selection is made by ZaznaczSzukany when this form is
            // activated again after the modal closes, because _zmianaOkna is false then.
            Szukaj();

        }

        /// <summary>
        /// Zdarzenie wciscniecia klawiszy kontrolowanych
        /// </summary>
        private void CopyKeyUp(object sender, KeyEventArgs eventArgs)
        {
            // IsSearch decides which key combinations open the find dialog.
            if (eventArgs.KeyData.IsSearch())
            {
                OknoZnajdz();
            }
        }

        #endregion

        #region Zapis

        /// <summary>
        /// Zapisuje wstawkę analizy i obsługuje komunikat o błędzie zapisu
        /// </summary>
        protected override bool OnSave(bool requestClose)
        {
            // Save succeeds only if the presenter save completes and the base save then also
            // returns true.
            bool zapisano = false;
            try
            {
                Zapisywanie();
                zapisano = true;
            }
            catch (OptimaMessageException ex)
            {
                zapisano = false;
                // A duplicate-name error is shown with a beep, and the method returns false
                // without calling the base save. Any other message exception is rethrown
                // unchanged.
                if (ex.MessageId == OptimaMessageId.WstawkaAnalizyONazwieIstnieje)
                {
                    ViewManager.ShowMessage(OptimaMessageId.WstawkaAnalizyONazwieIstnieje);
                    System.Media.SystemSounds.Beep.Play();
                }
                else
                {
                    throw;
                }
            }
            // The base save runs only after Zapisywanie succeeded; its result is what is returned.
            if (zapisano)
                zapisano = base.OnSave(requestClose);
            return zapisano;
        }

        #endregion

        #region Pomocnicze metody do podstawień
        /// <summary>
        /// Ustawia tekst w edytorze tekstu po obsłużeniu edycji lub wstawienia
        /// </summary>
        private void UstawTekst(Controls.OpTextArea tb, IWstawEdytujTekst wstawka)
        {
            // Replaces the whole editor text with the dialog's output and puts the caret at the
            // dialog's PozycjaKursora. The flag makes the next activation focus the editor and
            // reset the caret.
            _zmianaOkna = true;
            // The selection is cleared before the text is replaced.
            tb.SelectionLength = 0;
            tb.Text = wstawka.TekstWyjsciowy;
            tb.SelectionStart = wstawka.PozycjaKursora;
            tb.ScrollToCaret();
        }


        /// <summary>
        /// Ustawia tekst w edytorze tekstu po obsłużeniu edycji lub wstawienia
        /// </summary>
        private void UstawTekst(TextBox tb, string miejsceZastepowania)
        {
            // Replaces the current selection with a fixed string and leaves the caret after it.
            // With Text "SELECT x", start 7 and length 1, the result is "SELECT y" for "y", and
            // the caret goes to 8.
            _zmianaOkna = true;
            int poz = tb.SelectionStart;
            int len = tb.SelectionLength;
            // The selection is cut out first and the string inserted at its start in a second
            // assignment, so Text is set twice.
            tb.Text = tb.Text.Substring(0, poz) + tb.Text.Substring(poz + len);
            tb.Text = tb.Text.Insert(poz, miejsceZastepowania);
            tb.SelectionStart = poz + miejsceZastepowania.Length;
            tb.SelectionLength = 0;
        }

        /// <summary>
        /// Obsługa menu kontekstowego dodającego zmienne do wstawki analizy
        /// </summary>
        private void WstawWMenu(Optima.Common.View.WinForms.Controls.OpTextArea tb)
        {
            // Gives the editor a new context menu, replacing any earlier one. Each click handler
            // finds the editor again through the menu's SourceControl.
            System.Windows.Forms.ContextMenu menuObszarow = new System.Windows.Forms.ContextMenu();
            tb.ContextMenu = menuObszarow;

            // Every item gets its label from a resource and a Click handler. Most also get a
            // keyboard shortcut.
            System.Windows.Forms.MenuItem wstawPARAM = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstawedytuj_deklarację_parametru_dynamicznego);
            wstawPARAM.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            wstawPARAM.Click +=wstawPARAM_Click;
            tb.ContextMenu.MenuItems.Add(wstawPARAM);

            System.Windows.Forms.MenuItem wstawPOD = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_parametru_dynamicznego);
            wstawPOD.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            wstawPOD.Click += wstawPOD_Click;
            tb.ContextMenu.MenuItems.Add(wstawPOD);

            System.Windows.Forms.MenuItem wstawZDAD = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_dynamicznej);
            wstawZDAD.Click += wstawZDAD_Click;
            tb.ContextMenu.MenuItems.Add(wstawZDAD);

            System.Windows.Forms.MenuItem wstawPL = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstaw_pustą_linię);
            wstawPL.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
            wstawPL.Click += wstawPL_Click;
            tb.ContextMenu.MenuItems.Add(wstawPL);

            System.Windows.Forms.MenuItem wstawWD = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstawedytuj_wyrażenie);
            wstawWD.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
            wstawWD.Click += wstawWD_Click;
            tb.ContextMenu.MenuItems.Add(wstawWD);

            System.Windows.Forms.MenuItem wstawOdwD = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstawedytuj_funkcję_systemową);
            wstawOdwD.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            wstawOdwD.Click += wstawOdwD_Click;
            tb.ContextMenu.MenuItems.Add(wstawOdwD);

            System.Windows.Forms.MenuItem wstawZD = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstawedytuj_deklarację_zmiennej_tekstowej);
            wstawZD.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
            wstawZD.Click += wstawZD_Click;
            tb.ContextMenu.MenuItems.Add(wstawZD);

            System.Windows.Forms.MenuItem wstawZdanieTekstowePrzykladoweMenu = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstawedytuj_odwołanie_do_zmiennej_tekstowej);
            wstawZdanieTekstowePrzykladoweMenu.Shortcut = Shortcut.CtrlS;
            wstawZdanieTekstowePrzykladoweMenu.Click += wstawZdanieTekstowePrzykladoweMenu_Click;
            tb.ContextMenu.MenuItems.Add(wstawZdanieTekstowePrzykladoweMenu);

            // A MenuItem whose text is "-" is drawn by WinForms as a separator line.
            System.Windows.Forms.MenuItem wstawSeparator1 = new System.Windows.Forms.MenuItem("-");
            tb.ContextMenu.MenuItems.Add(wstawSeparator1);

            System.Windows.Forms.MenuItem wstawKSQL = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstaw_szablon_zapytania_SQL);
            wstawKSQL.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            wstawKSQL.Click += wstawKSQL_Click;
            tb.ContextMenu.MenuItems.Add(wstawKSQL);

            System.Windows.Forms.MenuItem wstawWP = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstawedytuj_wywołanie_procedury);
            wstawWP.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            wstawWP.Click += wstawWP_Click;
            tb.ContextMenu.MenuItems.Add(wstawWP);

            System.Windows.Forms.MenuItem wstawSeparator2 = new System.Windows.Forms.MenuItem("-");
            tb.ContextMenu.MenuItems.Add(wstawSeparator2);

            System.Windows.Forms.MenuItem wstawPRAM = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstawedytuj_parametr_graficzny);
            wstawPRAM.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            wstawPRAM.Click += wstawPRAM_Click;
            tb.ContextMenu.MenuItems.Add(wstawPRAM);

            System.Windows.Forms.MenuItem wstawIkonke = new System.Windows.Forms.MenuItem("-");
            tb.ContextMenu.MenuItems.Add(wstawIkonke);

            System.Windows.Forms.MenuItem wstawOffline = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstaw_szablon_Offline);
            wstawOffline.Click += wstawOffline_Click;
            tb.ContextMenu.MenuItems.Add(wstawOffline);

            System.Windows.Forms.MenuItem wstawAR = new System.Windows.Forms.MenuItem("-");
            tb.ContextMenu.MenuItems.Add(wstawAR);

            // Opens the dialog for a text snippet reference. The result is spliced in by
            // wstawWstawkeTekst_Saved.
            System.Windows.Forms.MenuItem wstawWSTAW = new System.Windows.Forms.MenuItem(Properties.ParametryDynamiczne_Resources.Wstawedytuj_wstawkę_tekstową);
            wstawWSTAW.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            wstawWSTAW.Click += wstawWSTAW_Click;
            tb.ContextMenu.MenuItems.Add(wstawWSTAW);

            System.Windows.Forms.MenuItem wstawi = new System.Windows.Forms.MenuItem("-");
            tb.ContextMenu.MenuItems.Add(wstawi);

            System.Windows.Forms.MenuItem wstawZnajdz = new System.Windows.Forms.MenuItem(Properties.Analizy_Resources.ZnajdźDot3);
            wstawZnajdz.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            wstawZnajdz.Click += wstawZnajdz_Click;
            tb.ContextMenu.MenuItems.Add(wstawZnajdz);

            // Kept in a field, unlike the other items, so its enabled state can change later.
            _znajdzNast = new System.Windows.Forms.MenuItem(Properties.Analizy_Resources.Znajdź_następny);
            _znajdzNast.Shortcut = System.Windows.Forms.Shortcut.F3;
            _znajdzNast.Click += wstawZnajdzNast_Click;
            // Szukaj looks the item up by this Name, so the two strings must stay identical.
            _znajdzNast.Name = "znajdzNastepny";
            tb.ContextMenu.MenuItems.Add(_znajdzNast);
            // Disabled until a first search; Szukaj enables it again.
            if (_tekst == "")
                _znajdzNast.Enabled = false;
        }
        #endregion

        #region Obsługa wstawiania
        /// <summary>
        /// Obsługa wstawiania parametru graficznego
        /// </summary>
        private void wstawPRAM_Click(object sender, EventArgs e)
        {

            // Walks from the clicked item to its menu and then to the control that opened it. That
            // control is cast to TextBoxMaskBox, a TextBox subclass, so tbOrg can be used as a
            // plain TextBox.
            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)item.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)menu.SourceControl;
            System.Windows.Forms.TextBox tbOrg = tb;
            DodanieParametruGraficznegoView wstawPGraficznyForm = new DodanieParametruGraficznegoView(Context, _zmienneDynamiczne, _zaznaczenia);
            // The dialog receives the text and the selection, and reports its own selection
            // bounds. These are written back to the editor before the modal opens.
            wstawPGraficznyForm.ZaznaczonyTekst(tbOrg.Text, tbOrg.SelectionStart, tbOrg.SelectionLength);
            wstawPGraficznyForm.Saved += SavedFilter.OnSavedAndClosed(wstawPGraficznyForm_Saved);
            tbOrg.SelectionStart = wstawPGraficznyForm.PoczatekZaznaczenia;
            tbOrg.SelectionLength = wstawPGraficznyForm.DlugoscZaznaczenia;
            Context.ViewManager.ShowModal(this, wstawPGraficznyForm);
        }

        /// <summary>
        /// Obsługa wstawiania wywołanie procedury
        /// </summary>
        private void wstawWP_Click(object sender, EventArgs e)
        {
            // Same lookup of the source editor as in the other menu handlers.
            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)item.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)menu.SourceControl;
            System.Windows.Forms.TextBox tbOrg = tb;
            // Same dialog class as wstawOdwD_Click, created with false as the second argument here
            // and true there. The menu labels this one as a procedure call.
            DodanieOdwolaniaDoFunkcjiLubProceduryView wstawOdwolanie = new DodanieOdwolaniaDoFunkcjiLubProceduryView(Context, false, _zmienneDynamiczne, _zaznaczenia, true);
            wstawOdwolanie.ZaznaczonyTekst(tbOrg.Text, tbOrg.SelectionStart, tbOrg.SelectionLength);
            tbOrg.SelectionStart = wstawOdwolanie.PoczatekZaznaczenia;
            tbOrg.SelectionLength = wstawOdwolanie.DlugoscZaznaczenia;
            wstawOdwolanie.Saved += SavedFilter.OnSavedAndClosed(wstawOdwolanie_Saved);
            Context.ViewManager.ShowModal(this, wstawOdwolanie);
        }

        /// <summary>
        /// The sender is cast with as. A sender that does not implement IWstawEdytujTekst gives
        /// null to UstawTekst.
        /// </summary>
        private void wstawOdwolanie_Saved(object sender, EventArgs arg)
        {
            UstawTekst(uxTekst, (sender as IWstawEdytujTekst));
        }

        /// <summary>
        /// Obsługa zdarzenia wywołuje formatkę do wyszukiwania tekstu
        /// </summary>
        private void wstawZnajdz_Click(object sender, EventArgs e)
        {
            OknoZnajdz();
        }

        /// <summary>
        /// Obsługa zdarzenia wywoływania menu znajdź następny
        /// </summary>
        private void wstawZnajdzNast_Click(object sender, EventArgs e)
        {
            // Find-next searches and selects at once, because no modal window closes here and no
            // activation follows.
            Szukaj();
            ZaznaczSzukany();
        }

        /// <summary>
        /// Obsługa zdarzenia wstawia deklarację parametru dynamicznego
        /// </summary>
        private void wstawPARAM_Click(object sender, EventArgs e)
        {
            // The wizard gets only the text and the caret position, not a selection length. Its
            // Saved event is subscribed directly, without SavedFilter.OnSavedAndClosed.
            WizardParametrDynamicznyView wizardParametruForm = new WizardParametrDynamicznyView(Context, _zmienneDynamiczne, _zaznaczenia);
            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)item.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)menu.SourceControl;
            System.Windows.Forms.TextBox tbOrg = tb;
            wizardParametruForm.Init(tbOrg.Text, tbOrg.SelectionStart);
            wizardParametruForm.Saved += wizardParametruForm_Saved;
            Context.ViewManager.ShowModal(this, wizardParametruForm);
        }

        /// <summary>
        /// Obsługa zdarzenia wstawia deklarację parametru dynamicznego w miejsce zaznaczenia
        /// </summary>
        private void wizardParametruForm_Saved(object sender, EventArgs arg)
        {
            // Splices the wizard's parameter into uxTekst. The end index is inclusive, hence the
            // +1. With text "ab@XYZ@cd", start 2 and end 6, the result is "ab" + parameter + "cd".
            WizardParametrDynamicznyView wizard = sender as WizardParametrDynamicznyView;
            string parametr = wizard.ParametrDyn;
            int poczatek = wizard.PoczatekZaznaczenia;
            int koniec = wizard.KoniecZaznaczenia;
            uxTekst.Text = uxTekst.Text.Substring(0, poczatek) + parametr + uxTekst.Text.Substring(koniec + 1);
            uxTekst.SelectionLength = 0;
            // Records the caret target right after the inserted text, for example 2 + parameter
            // length. OnActivated applies it.
            _zmianaOkna = true;
            _zmienionoPoz = poczatek + parametr.Length;
        }

        /// <summary>
        /// Obsługa zdarzenia wstawia kode dodanie odwołania do parametru graficznego
        /// </summary>
        private void wstawPGraficznyForm_Saved(object sender, EventArgs arg)
        {
            // The graphic-parameter dialog result goes through the IWstawEdytujTekst overload of
            // UstawTekst.
            UstawTekst(uxTekst, (sender as DodanieParametruGraficznegoView));
        }

        /// <summary>
        /// Obsługa zdarzenia wstawia kod dodanie wstawki tekstowej
        /// </summary>
        private void wstawWSTAW_Click(object sender, EventArgs e)
        {

            // Same source-editor lookup; the snippet dialog gets the dynamic variables but not the
            // selections.
            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)item.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)menu.SourceControl;
            System.Windows.Forms.TextBox tbOrg = tb;
            DodanieWstawkiAnalizyView wstawWstawkeTekst = new DodanieWstawkiAnalizyView(Context, _zmienneDynamiczne);
            wstawWstawkeTekst.ZaznaczonyTekst(tbOrg.Text, tbOrg.SelectionStart, tbOrg.SelectionLength);
            wstawWstawkeTekst.Saved += SavedFilter.OnSavedAndClosed(wstawWstawkeTekst_Saved);
            tbOrg.SelectionStart = wstawWstawkeTekst.PoczatekZaznaczenia;
            tbOrg.SelectionLength = wstawWstawkeTekst.DlugoscZaznaczenia;
            Context.ViewManager.ShowModal(this, wstawWstawkeTekst);
        }

        /// <summary>
        /// Obsługa zdarzenia wstawia kod dodanie odwołania do wstawki tekstowej
        /// </summary>
        private void wstawWstawkeTekst_Saved(object sender, EventArgs arg)
        {
            // Spliced in by the IWstawEdytujTekst overload of UstawTekst.
            UstawTekst(uxTekst, (sender as DodanieWstawkiAnalizyView));
        }


        /// <summary>
        /// Obsługa zdarzenia formatka Offline
        /// </summary>
        private void wstawOffline_Click(object sender, EventArgs e)
        {

            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)item.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)menu.SourceControl;
            System.Windows.Forms.TextBox tbOrg = tb;
            // The Offline template is inserted literally at the selection. No dialog is involved.
            UstawTekst(tbOrg, "{Offline(\'spNazwa spParametry\', \'#TabelaWynikowa\')}");
        }

        /// <summary>
        /// Obsługa zdarzenia podstawienia kodu wstawienia zapytania kiedy odpowiednie menu
        /// zostanie wybrane
        /// </summary>
        private void wstawKSQL_Click(object sender, EventArgs e)
        {

            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)item.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)menu.SourceControl;
            System.Windows.Forms.TextBox tbOrg = tb;
            // Inserts a SQL template: a localized instruction line, then three template lines, all
            // joined with Environment.NewLine. The bracketed names are placeholders for the user
            // to replace.
            UstawTekst(tbOrg, Properties.Analizy_Resources.EdycjaAnalizyView_W_miejsce_symboli_w_nawiasach_kwadratowych_wpisz_rzeczywiste_odwolania + Environment.NewLine +
                "SELECT [x]=[Pre_PreID], [xOpis]=[Pre_Kod], [y]=[Pre_Wartosc]" + Environment.NewLine +
                "FROM cdn.[Tabela]" + Environment.NewLine +
                "WHERE [Warunek]");
        }

        /// <summary>
        /// Obsługa zakończenia okna wstawiania odwołania do zmiennej tekstowej i ustawienie tekstu wstawki
        /// </summary>
        private void wstawZdanieTekstowePrzykladoweMenu_Click(object sender, EventArgs e)
        {

            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)item.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)menu.SourceControl;
            System.Windows.Forms.TextBox tbOrg = tb;
            // This dialog is created with only the context; no variables or selections are passed.
            DodanieOdwolaniaDoZmiennejTekstowejView DodZmTekstForm = new DodanieOdwolaniaDoZmiennejTekstowejView(Context);
            DodZmTekstForm.ZaznaczonyTekst(tbOrg.Text, tbOrg.SelectionStart, tbOrg.SelectionLength);
            tbOrg.SelectionStart = DodZmTekstForm.PoczatekZaznaczenia;
            tbOrg.SelectionLength = DodZmTekstForm.DlugoscZaznaczenia;
            DodZmTekstForm.Saved += SavedFilter.OnSavedAndClosed(wstawDodZmTekstForm_Saved);
            Context.ViewManager.ShowModal(this, DodZmTekstForm);
        }

        /// <summary>
        /// Obsługa zdarzenia wstawiania odwołania zmiennej tekstwej
        /// </summary>
        private void wstawDodZmTekstForm_Saved(object sender, EventArgs arg)
        {
            // A direct cast: a sender that does not implement IWstawEdytujTekst throws here.
            UstawTekst(uxTekst, (IWstawEdytujTekst)sender);
        }

        /// <summary>
        /// Obsługa zdarzenia wywołania kreatora zmiennych tekstowych
        /// </summary>
        private void wstawZD_Click(object sender, EventArgs e)
        {

            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)item.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)menu.SourceControl;
            System.Windows.Forms.TextBox tbOrg = tb;
            // The text variable wizard gets the dynamic variables and the selections, like the
            // parameter dialogs.
            KreatorZmiennychTekstowychView ZdTekstForm = new KreatorZmiennychTekstowychView(Context, _zmienneDynamiczne, _zaznaczenia);
            ZdTekstForm.ZaznaczonyTekst(tbOrg.Text, tbOrg.SelectionStart, tbOrg.SelectionLength);
            tbOrg.SelectionStart = ZdTekstForm.PoczatekZaznaczenia;
            tbOrg.SelectionLength = ZdTekstForm.DlugoscZaznaczenia;
            ZdTekstForm.Saved += SavedFilter.OnSavedAndClosed(wstawZdTekstForm_Saved);
            Context.ViewManager.ShowModal(this, ZdTekstForm);
        }

        /// <summary>
        /// Obsługa zdarzenia zakończenia kreatora, podstawiony kod to odwołanie do zmiennej tekstowej
        /// </summary>
        private void wstawZdTekstForm_Saved(object sender, EventArgs arg)
        {
            // Casts to the wizard type; the result is applied through the IWstawEdytujTekst
            // overload.
            UstawTekst(uxTekst, (KreatorZmiennychTekstowychView)sender);
        }

        /// <summary>
        /// Obsługa zdarzenia wywołania formatki odwołania do funkcji systemowej
        /// </summary>
        private void wstawOdwD_Click(object sender, EventArgs e)
        {

            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)item.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)menu.SourceControl;
            System.Windows.Forms.TextBox tbOrg = tb;
            // The second argument is true, the opposite of wstawWP_Click.
            DodanieOdwolaniaDoFunkcjiLubProceduryView wstawOdwolanieForm = new DodanieOdwolaniaDoFunkcjiLubProceduryView(Context, true, _zmienneDynamiczne, _zaznaczenia, true);
            wstawOdwolanieForm.ZaznaczonyTekst(tbOrg.Text, tbOrg.SelectionStart, tbOrg.SelectionLength);
            tbOrg.SelectionStart = wstawOdwolanieForm.PoczatekZaznaczenia;
            tbOrg.SelectionLength = wstawOdwolanieForm.DlugoscZaznaczenia;
            wstawOdwolanieForm.Saved += SavedFilter.OnSavedAndClosed(wstawOdwolanieForm_Saved);
            Context.ViewManager.ShowModal(this, wstawOdwolanieForm);
        }

        /// <summary>
        /// Obsługa zdarzenia zakończenia wstawiania odwołania do funkcji
        /// </summary>
        private void wstawOdwolanieForm_Saved(object sender, EventArgs arg)
        {
            // Writes the function reference back through UstawTekst.
            UstawTekst(uxTekst, (DodanieOdwolaniaDoFunkcjiLubProceduryView)sender);
        }

        /// <summary>
        /// Obsługa zdarzenia wstawienia Wyrażenia 
        /// </summary>
        private void wstawWD_Click(object sender, EventArgs e)
        {
            // Unlike most menu handlers, this one uses uxTekst directly instead of the menu's
            // source control, and also passes the full text to the constructor.
            KreatorWyrazenView wstawiaczWyrazenForm = new KreatorWyrazenView(Context, _zmienneDynamiczne, _zaznaczenia, true, uxTekst.Text);
            wstawiaczWyrazenForm.ZaznaczonyTekst(uxTekst.Text, uxTekst.SelectionStart, uxTekst.SelectionLength);
            uxTekst.SelectionStart = wstawiaczWyrazenForm.PoczatekZaznaczenia;
            uxTekst.SelectionLength = wstawiaczWyrazenForm.DlugoscZaznaczenia;
            wstawiaczWyrazenForm.Saved += SavedFilter.OnSavedAndClosed(wstawiaczWyrazenForm_Saved);
            Context.ViewManager.ShowModal(this, wstawiaczWyrazenForm);
        }

        private void wstawiaczWyrazenForm_Saved(object sender, EventArgs arg)
        {
            // Applies the expression wizard's output through UstawTekst.
            UstawTekst(uxTekst, (KreatorWyrazenView)sender);
        }

        /// <summary>
        /// Obsługa zdarzenia wstawienia pustej linii
        /// </summary>
        private void wstawPL_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)item.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)menu.SourceControl;
            System.Windows.Forms.TextBox tbOrg = tb;
            // Inserts the empty-line marker literally at the selection.
            UstawTekst(tbOrg, "@PAR ?@EOL PAR@");
        }

        /// <summary>
        /// Obsługa zdarzenia wstawienia parametru dynamicznego
        /// </summary>
        private void wstawPOD_Click(object sender, EventArgs e)
        {
            // Also uses uxTekst directly, and gives the dialog the full text and the dynamic
            // variables.
            DodanieOdwolaniaDoParametruDynamicznegoView wstawPDForm = new DodanieOdwolaniaDoParametruDynamicznegoView(Context, _zmienneDynamiczne, uxTekst.Text);
            wstawPDForm.ZaznaczonyTekst(uxTekst.Text, uxTekst.SelectionStart, uxTekst.SelectionLength);
            uxTekst.SelectionStart = wstawPDForm.PoczatekZaznaczenia;
            uxTekst.SelectionLength = wstawPDForm.DlugoscZaznaczenia;
            wstawPDForm.Saved += SavedFilter.OnSavedAndClosed(wstawPDForm_Saved);
            Context.ViewManager.ShowModal(this, wstawPDForm);

        }

        private void wstawPDForm_Saved(object sender, EventArgs arg)
        {
            // Applies the reference dialog's output through UstawTekst.
            UstawTekst(uxTekst, (DodanieOdwolaniaDoParametruDynamicznegoView)sender);
        }

        /// <summary>
        /// Obsługa zdarzenia wstawienia kodu odwołania do zmiennej dynamicznej po wybraniu odpowiedniego menu
        /// </summary>
        private void wstawZDAD_Click(object sender, EventArgs e)
        {

            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            System.Windows.Forms.ContextMenu menu = (System.Windows.Forms.ContextMenu)item.Parent;
            TextBoxMaskBox tb = (TextBoxMaskBox)menu.SourceControl;
            System.Windows.Forms.TextBox tbOrg = tb;
            // Created with false as its third argument.
            DodanieOdwolaniaDoZmiennejDynamicznejView wstawZdadForm = new DodanieOdwolaniaDoZmiennejDynamicznejView(Context, _zmienneDynamiczne, false);
            wstawZdadForm.ZaznaczonyTekst(tbOrg.Text, tbOrg.SelectionStart, tbOrg.SelectionLength);
            tbOrg.SelectionStart = wstawZdadForm.PoczatekZaznaczenia;
            tbOrg.SelectionLength = wstawZdadForm.DlugoscZaznaczenia;
            wstawZdadForm.Saved += SavedFilter.OnSavedAndClosed(wstawZdadForm_Saved);
            Context.ViewManager.ShowModal(this, wstawZdadForm);
        }

        /// <summary>
        /// Obsługa zdarzenia operewającego wybranie kodu odwołania do zmiennej dynamicznej/
        /// </summary>
        private void wstawZdadForm_Saved(object sender, EventArgs arg)
        {
            // Applies the dynamic variable reference through UstawTekst.
            UstawTekst(uxTekst, (DodanieOdwolaniaDoZmiennejDynamicznejView)sender);
        }
        #endregion

        #region wyglad i działanie

        /// <summary>
        /// Runs each time the form regains focus, including after modal dialogs close. Normally it
        /// selects a pending search hit. After a helper changed the text, it focuses the editor and
        /// places an empty selection at _zmienionoPoz, or at 0 when that is -1, then clears both
        /// markers.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (!_zmianaOkna)
            {
                ZaznaczSzukany();
            }
            else
            {
                this.uxTekst.Focus();
                _zmianaOkna = false;
                if (_zmienionoPoz >= 0)
                    this.uxTekst.SelectionStart = _zmienionoPoz;
                else
                    this.uxTekst.SelectionStart = 0;
                this.uxTekst.SelectionLength = 0;
                _zmienionoPoz = -1;
            }
        }
        #endregion

        /// <summary>
        /// Zwalnia używane zasoby
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the components container when disposing, then lets the base form dispose
            // the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates and lays out the controls from resources. It wires Click handlers only for the
        /// save, cancel, password and find buttons. uxSaveButton, uxCancelButton, the ribbon and
        /// the providers are used here but not declared in this class. Each SetChildIndex(…, 0)
        /// moves a control to the front, so the last one moved ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(EdycjaWstawkiAnalizyView));
            this.uxZapiszButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxAnulujButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxTekst_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxTekst = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxStandardowa = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxModyfikacja = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxModyfikacja_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUtworzono = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUtworzono_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWersja = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxWersja_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxAutor_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxAutor = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxNazwa = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxNazwa_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxZabezpieczenie = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxZnajdz = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWersja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            // 
            // uxCancelButton
            // 
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Visible = false;
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZapiszButton, resources.GetString("uxZapiszButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAnulujButton, resources.GetString("uxAnulujButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxTekst, resources.GetString("uxTekst.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWersja, resources.GetString("uxWersja.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxAutor, resources.GetString("uxAutor.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxNazwa, resources.GetString("uxNazwa.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZabezpieczenie, resources.GetString("uxZabezpieczenie.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxZnajdz, resources.GetString("uxZnajdz.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxZapiszButton
            // 
            resources.ApplyResources(this.uxZapiszButton, "uxZapiszButton");
            this.uxZapiszButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZapiszButton.ImageOptions.Image")));
            this.uxZapiszButton.Name = "uxZapiszButton";
            this.uxZapiszButton.Click += new System.EventHandler(this.uxZapiszButton_Click);
            // 
            // uxAnulujButton
            // 
            resources.ApplyResources(this.uxAnulujButton, "uxAnulujButton");
            this.uxAnulujButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnulujButton.ImageOptions.Image")));
            this.uxAnulujButton.Name = "uxAnulujButton";
            this.uxAnulujButton.Click += new System.EventHandler(this.uxCancelButton_Click);
            // 
            // uxTekst_Prompt
            // 
            resources.ApplyResources(this.uxTekst_Prompt, "uxTekst_Prompt");
            this.uxTekst_Prompt.Name = "uxTekst_Prompt";
            // 
            // uxTekst
            // 
            resources.ApplyResources(this.uxTekst, "uxTekst");
            this.uxTekst.MenuManager = this.uxRibbon;
            this.uxTekst.Name = "uxTekst";
            // 
            // uxStandardowa
            // 
            resources.ApplyResources(this.uxStandardowa, "uxStandardowa");
            this.uxStandardowa.Name = "uxStandardowa";
            this.uxStandardowa.Properties.Caption = resources.GetString("uxStandardowa.Properties.Caption");
            // 
            // uxModyfikacja
            // 
            resources.ApplyResources(this.uxModyfikacja, "uxModyfikacja");
            this.uxModyfikacja.Name = "uxModyfikacja";
            // 
            // uxModyfikacja_Prompt
            // 
            resources.ApplyResources(this.uxModyfikacja_Prompt, "uxModyfikacja_Prompt");
            this.uxModyfikacja_Prompt.Name = "uxModyfikacja_Prompt";
            // 
            // uxUtworzono
            // 
            resources.ApplyResources(this.uxUtworzono, "uxUtworzono");
            this.uxUtworzono.Name = "uxUtworzono";
            // 
            // uxUtworzono_Prompt
            // 
            resources.ApplyResources(this.uxUtworzono_Prompt, "uxUtworzono_Prompt");
            this.uxUtworzono_Prompt.Name = "uxUtworzono_Prompt";
            // 
            // uxWersja
            // 
            resources.ApplyResources(this.uxWersja, "uxWersja");
            this.uxWersja.MenuManager = this.uxRibbon;
            this.uxWersja.Name = "uxWersja";
            // 
            // uxWersja_Prompt
            // 
            resources.ApplyResources(this.uxWersja_Prompt, "uxWersja_Prompt");
            this.uxWersja_Prompt.Name = "uxWersja_Prompt";
            // 
            // uxAutor_Prompt
            // 
            resources.ApplyResources(this.uxAutor_Prompt, "uxAutor_Prompt");
            this.uxAutor_Prompt.Name = "uxAutor_Prompt";
            // 
            // uxAutor
            // 
            resources.ApplyResources(this.uxAutor, "uxAutor");
            this.uxAutor.MenuManager = this.uxRibbon;
            this.uxAutor.Name = "uxAutor";
            // 
            // uxNazwa
            // 
            resources.ApplyResources(this.uxNazwa, "uxNazwa");
            this.uxNazwa.MenuManager = this.uxRibbon;
            this.uxNazwa.Name = "uxNazwa";
            // 
            // uxNazwa_Prompt
            // 
            this.uxNazwa_Prompt.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxNazwa_Prompt.Appearance.Font")));
            this.uxNazwa_Prompt.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxNazwa_Prompt, "uxNazwa_Prompt");
            this.uxNazwa_Prompt.Name = "uxNazwa_Prompt";
            // 
            // uxZabezpieczenie
            // 
            resources.ApplyResources(this.uxZabezpieczenie, "uxZabezpieczenie");
            this.uxZabezpieczenie.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZabezpieczenie.ImageOptions.Image")));
            this.uxZabezpieczenie.Name = "uxZabezpieczenie";
            this.uxZabezpieczenie.Click += new System.EventHandler(this.uxZabezpieczenie_Click);
            // 
            // uxZnajdz
            // 
            resources.ApplyResources(this.uxZnajdz, "uxZnajdz");
            this.uxZnajdz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZnajdz.ImageOptions.Image")));
            this.uxZnajdz.Name = "uxZnajdz";
            this.uxZnajdz.Click += new System.EventHandler(this.uxZnajdz_Click);
            // 
            // EdycjaWstawkiAnalizyView
            // 
            this.AcceptButton = this.uxZapiszButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxTekst_Prompt);
            this.Controls.Add(this.uxZnajdz);
            this.Controls.Add(this.uxTekst);
            this.Controls.Add(this.uxStandardowa);
            this.Controls.Add(this.uxZabezpieczenie);
            this.Controls.Add(this.uxModyfikacja);
            this.Controls.Add(this.uxModyfikacja_Prompt);
            this.Controls.Add(this.uxUtworzono);
            this.Controls.Add(this.uxAnulujButton);
            this.Controls.Add(this.uxUtworzono_Prompt);
            this.Controls.Add(this.uxZapiszButton);
            this.Controls.Add(this.uxWersja);
            this.Controls.Add(this.uxWersja_Prompt);
            this.Controls.Add(this.uxAutor_Prompt);
            this.Controls.Add(this.uxNazwa_Prompt);
            this.Controls.Add(this.uxAutor);
            this.Controls.Add(this.uxNazwa);
            this.Name = "EdycjaWstawkiAnalizyView";
            this.Controls.SetChildIndex(this.uxNazwa, 0);
            this.Controls.SetChildIndex(this.uxAutor, 0);
            this.Controls.SetChildIndex(this.uxNazwa_Prompt, 0);
            this.Controls.SetChildIndex(this.uxAutor_Prompt, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxWersja_Prompt, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxWersja, 0);
            this.Controls.SetChildIndex(this.uxZapiszButton, 0);
            this.Controls.SetChildIndex(this.uxUtworzono_Prompt, 0);
            this.Controls.SetChildIndex(this.uxAnulujButton, 0);
            this.Controls.SetChildIndex(this.uxUtworzono, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxModyfikacja_Prompt, 0);
            this.Controls.SetChildIndex(this.uxModyfikacja, 0);
            this.Controls.SetChildIndex(this.uxZabezpieczenie, 0);
            this.Controls.SetChildIndex(this.uxStandardowa, 0);
            this.Controls.SetChildIndex(this.uxTekst, 0);
            this.Controls.SetChildIndex(this.uxZnajdz, 0);
            this.Controls.SetChildIndex(this.uxTekst_Prompt, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTekst.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWersja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
