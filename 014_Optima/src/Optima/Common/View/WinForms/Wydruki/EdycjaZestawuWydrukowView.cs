/*
 * Edits one print set, or one additional-functions set, depending on the RodzajeWydrukow passed to
 * the constructor. The constructor builds the presenter and call manager. Init stores the dynamic
 * variables, the selections, the two ids and the repository, then hands them to the presenter.
 * ladujDane asks the presenter to load the set, binds the controls to the item's properties,
 * applies read-only and password locks and builds the uxWarunek context menu. OnSave confirms
 * changed copy or signature flags, saves through the presenter and keeps the form open on lock or
 * save-failure messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Optima.Common.Exceptions;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Messages;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Properties;

using OpTextArea = Optima.Common.View.WinForms.Controls.OpTextArea;
namespace Optima.Common.View.WinForms.Wydruki
{
    /// <summary>
    /// Widok edycji zestawu wydruków.
    /// </summary>
    [ViewAttribute(ViewId.EdycjaZestawuWydrukowView),
    ProcedureAttribute(ProcedureId.EdycjaZestawuWydrukowView)]
    public partial class EdycjaZestawuWydrukowView : OpEditForm, IEdycjaZestawuWydrukowView
    {
        /// <summary>
        /// Dynamic variables from Init; passed to each of the three helper views opened from the
        /// uxWarunek context menu.
        /// </summary>
        private IDictionary<string, DynamicVariable> zmienneDynamiczne;
        /// <summary>
        /// Zaznaczenie użytkownika.
        /// </summary>
        private IList<Object> zaznaczenia = null;
        /// <summary>
        /// True while the form is locked by a password. BlokowanieInterfejsu sets it, and
        /// DodatkoweOpcjeInterfejsu clears it outside Preview. view_Saved uses it to choose between
        /// checking the password and storing a new one, and the protection view receives it.
        /// </summary>
        private bool LockForWebEditNotAdmin;
        /// <summary>
        /// Only the context constructor creates it, so Init, ladujDane and OnSave need a form built
        /// with that constructor.
        /// </summary>
        private EdycjaZestawuWydrukowPresenter presenter_;
        /// <summary>
        /// Same object as the base Item; the data bindings write control edits straight into it.
        /// </summary>
        private ZestawWydrukow item;
        /// <summary>
        /// Result of presenter_.SupervisorMode(), read again in ladujDane; it shows uxStandardowy
        /// and lets standard sets be edited.
        /// </summary>
        private bool supervisor_;

        /// <summary>
        /// Holds procID from Init (-1 until then). It is always passed first, with convertedProc
        /// (kontID) second, to the presenter's save and flag calls.
        /// </summary>
        private int convertedOpt;
        private int convertedProc;
        /// <summary>
        /// Stored by Init and forwarded to presenter_.Init.
        /// </summary>
        private IRepozytoriumWydrukow RW;

        /// <summary>
        /// Wydruki selects the print-set captions; any other value selects the additional-functions
        /// captions and hides the copy and signature controls.
        /// </summary>
        private RodzajeWydrukow RW_typ;
        /// <summary>
        /// Created only by the context constructor and disposed in Dispose.
        /// </summary>
        private ICallManager callManager_;
        /// <summary>
        /// copy_el, kopia_el and podpis_cyfr snapshot KopiaEl, KopiaElGdzie and PodpisCyfrowy after
        /// loading; OnSave compares the controls against them to decide which confirmations to ask.
        /// </summary>
        private bool copy_el;
        private ArchiwumPlikuWynikowegoWydruku kopia_el;
        private bool podpis_cyfr;

        public EdycjaZestawuWydrukowView()
        {
            // This constructor creates no presenter or call manager and leaves RW_typ at its
            // default value.
            InitializeComponent();
            this.zaznaczenia = null;
            this.LockForWebEditNotAdmin = false;
            this.presenter_ = null;
            this.convertedOpt = -1;
            this.convertedProc = -1;
            this.callManager_ = null;
            this.copy_el = false;
            this.kopia_el = ArchiwumPlikuWynikowegoWydruku.Brak;
            this.podpis_cyfr = false;
        }

        /// <summary>
        /// Konstruktor klasy.
        /// </summary>
        /// <param name="context">Kontekst aplikacji.</param>
        public EdycjaZestawuWydrukowView(ViewContext context, RodzajeWydrukow RodzajeWydr)
            : base(context)
        {
            InitializeComponent();
            this.zaznaczenia = null;
            this.LockForWebEditNotAdmin = false;
            this.presenter_ = null;
            this.convertedOpt = -1;
            this.convertedProc = -1;
            this.callManager_ = null;
            // Built from the base form's ViewManager and this form; the null assignment just
            // before it is overwritten at once.
            this.callManager_ = new CallManager(ViewManager, this);
            this.copy_el = false;
            this.kopia_el = ArchiwumPlikuWynikowegoWydruku.Brak;
            this.podpis_cyfr = false;
            this.RW_typ = RodzajeWydr;
            // The presenter gets this form as its view; Init and ladujDane drive it afterwards.
            presenter_ = new EdycjaZestawuWydrukowPresenter(this);
            AttachPresenter(presenter_);
        }

        /// <summary>
        /// Inicjalizacja zmiennych (wersja dla nowego elementu).
        /// </summary>
        public void Init(IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<Object> zaznaczenia, int procID, int kontID, ZestawWydrukow zw, IRepozytoriumWydrukow rw, RodzajeWydrukow RodzajeWydrukow)
        {
            // Both the base Item and the item field point to zw. TrybEdycji is set before
            // presenter_.Init, so the presenter sees the set in edit mode.
            this.Item = zw;
            this.zmienneDynamiczne = zmienneDynamiczne;
            this.zaznaczenia = zaznaczenia;
            // procID goes to convertedOpt and kontID to convertedProc; the presenter calls in
            // OnSave receive them in that order.
            this.convertedOpt = procID;
            this.convertedProc = kontID;
            item = zw;
            item.TrybEdycji = true;
            supervisor_ = presenter_.SupervisorMode();
            RW = rw;
            presenter_.Init(this.zmienneDynamiczne, this.zaznaczenia, procID, kontID, item, RW);
        }

        public void KomunikatBlokadaEdycji(string Operator)
        {
            // Shows a fixed message; the operator name is not formatted into it, unlike in
            // BladBlokadaEdycji.
            ViewManager.ShowMessage(OptimaMessageId.ZestawWydrukowJestOtwartyDoEdycjiPrzez);
        }

        public void BladBlokadaEdycji(string Operator)
        {
            ViewManager.ShowMessage(MessageType.Error, String.Format(Properties.Wydruki_Resources.Wydruk_został_zablokowany_do_edycji_przez_operatora_0_Może_go_edytować_ten_operator_lub_administrator, Operator));
        }

        public bool OstrzezenieBlokadaEdycji(string Operator)
        {
            DialogResult answer = ViewManager.ShowMessage(MessageType.Question, String.Format(Properties.Wydruki_Resources.Wydruk_został_zablokowany_do_edycji_przez_operatora_0_Administrator_może_go_edytować_ale_operator_0_nie_będzie_mógł_zapisać_wprowadzanych_teraz_zmian, Operator));
            // Only OK or Yes count as consent; No, Cancel or closing the dialog all return false.
            if (answer == DialogResult.OK || answer == DialogResult.Yes)
                return true;
            else
                return false;
        }

        private bool zamkniete_okno = false;
        /// <summary>
        /// When this is set before the form appears, OnShown closes the form straight after showing
        /// it.
        /// </summary>
        public bool ZamknieteOkno
        {
            get
            {
                return zamkniete_okno;
            }
            set { zamkniete_okno = value; }
        }

        protected override void OnShown(EventArgs e)
        {
            // base.OnShown runs first, so Shown subscribers still run before the close.
            base.OnShown(e);
            if (ZamknieteOkno)
                this.Close();
        }


        /// <summary>
        /// Returns the live edited instance, including values already pushed by the bindings.
        /// </summary>
        public ZestawWydrukow EdytowanyElement
        {
            get { return item; }
        }

        /// <summary>
        /// Sets captions, status texts and tooltips for a print set. An ID of 0 means a new set and
        /// gets the add title.
        /// </summary>
        private void EdycjaZestawuWydrukow_Wydruki()
        {
            uxStatusMessageProvider.SetStatusMessage(this, Properties.Wydruki_Resources.Edycja_zestawu_wydruków);
            Text = Properties.Wydruki_Resources.Edycja_zestawu_wydruków;
            Icon = global::Optima.Common.View.WinForms.Properties.Resources.iPrint32;

            if (item.ID == 0)
                Text = Properties.Wydruki_Resources.Dodaj_zestaw_wydruków;
            // This check comes after the ID check, so a clone's title replaces the add title. The
            // name is changed before ladujDane binds uxNazwa, so the box shows the suffixed name:
            // "Faktury" becomes "Faktury (" + Copy + ")".
            if (Clone)
            {
                item.Nazwa += " (" + Properties.Resources.Copy + ")";
                Text = Properties.Wydruki_Resources.Klonuj_zestaw_wydruków;
            }

            uxStatusMessageProvider.SetStatusMessage(uxTabControl, Properties.Wydruki_Resources.Podłączenia_zestawu_wydruków);
            uxStatusMessageProvider.SetStatusMessage(uxWarunek, Properties.Wydruki_Resources.Warunek_uwzględniania_zestawu_wydruku_w_połączeniu_Z__wybierz_zmienną_warunku);
            uxWarunek.ToolTip = Properties.Wydruki_Resources.Warunek_uwzględniania_zestawu_wydruku_w_połączeniu_Z__wybierz_zmienną_warunku;

            uxStatusMessageProvider.SetStatusMessage(uxIdZestawuWydrukow, Properties.Wydruki_Resources.Id_zestawu_wydruków);
            uxIdZestawuWydrukow.ToolTip = Properties.Wydruki_Resources.Id_zestawu_wydruków;

            opLabel1.Text = Properties.Wydruki_Resources.ID_źródła__zestawu_wydruków;


            uxStatusMessageProvider.SetStatusMessage(uxNazwa, Properties.Wydruki_Resources.Nazwa_zestawu_wydruków);
            uxNazwa.ToolTip = Properties.Wydruki_Resources.Nazwa_zestawu_wydruków;

            uxStatusMessageProvider.SetStatusMessage(uxPodlaczenia, Properties.Wydruki_Resources.Podłączenia_zestawu_wydruków);
            uxPodlaczenia.ToolTip = Properties.Wydruki_Resources.Podłączenia_zestawu_wydruków;

            uxStatusMessageProvider.SetStatusMessage(uxZabezpiecz, Properties.Wydruki_Resources.Zabezpiecz_zestaw_wydruków);
            uxZabezpiecz.ToolTip = Properties.Wydruki_Resources.Zabezpiecz_zestaw_wydruków;
        }

        /// <summary>
        /// Same steps as the print-set variant, using the additional-functions texts and icon.
        /// </summary>
        private void EdycjaZestawuFunkcjiDodatkowych_RaportyUzupelnienia()
        {
            uxStatusMessageProvider.SetStatusMessage(this, Properties.Wydruki_Resources.Edycja_zestawu_funkcji_dodatkowych);
            Text = Properties.Wydruki_Resources.Edycja_zestawu_funkcji_dodatkowych;
            Icon = global::Optima.Common.View.WinForms.Properties.Resources.iRpttoo32;

            if (item.ID == 0)
                Text = Properties.Wydruki_Resources.Dodaj_zestaw_funkcji_dodatkowych;
            if (Clone)
            {
                item.Nazwa += " (" + Properties.Resources.Copy + ")";
                Text = Properties.Wydruki_Resources.Klonuj_zestaw_funkcji_dodatkowych;
            }

            uxStatusMessageProvider.SetStatusMessage(uxTabControl, Properties.Wydruki_Resources.Podłączenia_zestawu_funkcji_dodatkowych);
            uxStatusMessageProvider.SetStatusMessage(uxWarunek, Properties.Wydruki_Resources.Warunek_uwzględniania_zestawu_funkcji_dodatkowych_w_połączeniu_Z__wybierz_zmienną_warunku);
            uxWarunek.ToolTip = Properties.Wydruki_Resources.Warunek_uwzględniania_zestawu_funkcji_dodatkowych_w_połączeniu_Z__wybierz_zmienną_warunku;

            uxStatusMessageProvider.SetStatusMessage(uxIdZestawuWydrukow, Properties.Wydruki_Resources.Id_zestawu_funkcji_dodatkowych);
            uxIdZestawuWydrukow.ToolTip = Properties.Wydruki_Resources.Id_zestawu_funkcji_dodatkowych;

            opLabel1.Text = Properties.Wydruki_Resources.ID_źródła__zestawu_funkcji_dodatkowych;


            uxStatusMessageProvider.SetStatusMessage(uxNazwa, Properties.Wydruki_Resources.Nazwa_zestawu_funkcji_dodatkowych);
            uxNazwa.ToolTip = Properties.Wydruki_Resources.Nazwa_zestawu_funkcji_dodatkowych;

            uxStatusMessageProvider.SetStatusMessage(uxPodlaczenia, Properties.Wydruki_Resources.Podłączenia_zestawu_funkcji_dodatkowych);
            uxPodlaczenia.ToolTip = Properties.Wydruki_Resources.Podłączenia_zestawu_funkcji_dodatkowych;

            uxStatusMessageProvider.SetStatusMessage(uxZabezpiecz, Properties.Wydruki_Resources.Zabezpiecz_zestaw_funkcji_dodatkowych);
            uxZabezpiecz.ToolTip = Properties.Wydruki_Resources.Zabezpiecz_zestaw_funkcji_dodatkowych;

            // The copy and signature controls are only hidden. Their bindings are still added in
            // ladujDane, and since the user cannot change them, OnSave finds them equal to the
            // snapshots.
            uxKopiaElektroniczna.Visible = false;
            uxKopiaElektronicznaGdzie.Visible = false;
            uxPodpiszCyfrowo.Visible = false;
        }

        /// <summary>
        /// Ustawia dane w kontrolkach widoku na podstawie edytowanego zestawu.
        /// </summary>
        public void ladujDane()
        {
            try
            {
                // Permission checks on the item are off for the whole load. Both the success path
                // and the catch path switch them back on.
                item.NieSprawdzajUprawnien = true;

                // The set is loaded before any caption or binding reads item, and supervisor mode
                // is read again afterwards.
                presenter_.ZaladujZestawWydrukow();
                supervisor_ = presenter_.SupervisorMode();

                if (RW_typ == RodzajeWydrukow.Wydruki)
                    EdycjaZestawuWydrukow_Wydruki();
                else
                    EdycjaZestawuFunkcjiDodatkowych_RaportyUzupelnienia();

                // ID and source are plain text, not bound. The source box shows "1" for a standard
                // set and "0" otherwise.
                uxIdZestawuWydrukow.Text = item.ID.ToString();
                uxIdZrodla.Text = (item.Standardowy == true ? "1" : "0");

                // Each binding is added once per call. WinForms rejects a second binding to the
                // same property, so ladujDane must run only once per form.
                uxNazwa.DataBindings.Add("Text", item, "Nazwa");

                if (supervisor_)
                {
                    // A supervisor sees the checkbox, but it is enabled only for a new set (ID 0).
                    // The name box shrinks by 145 pixels from its current width to make room.
                    uxStandardowy.Visible = true;
                    uxStandardowy.Checked = item.Standardowy;
                    uxStandardowy.Enabled = (item.ID == 0);

                    uxNazwa.Size = new System.Drawing.Size(uxNazwa.Size.Width - 145, uxNazwa.Size.Height);

                }
                else
                    uxStandardowy.Visible = false;

                // The Standardowy binding is added even when the checkbox is hidden, so the item
                // value still reaches the control.
                uxStandardowy.DataBindings.Add("Checked", item, "Standardowy");
                uxWarunek.DataBindings.Add("Text", item, "WarunekPodstawowy");
                uxWarunekAuto.DataBindings.Add("Text", item, "WarunekAuto");

                uxOpis.DataBindings.Add("Text", item, "Opis");
                uxKopiaElektroniczna.DataBindings.Add("Checked", item, "KopiaEl");
                // Selects the radio item that matches KopiaElGdzie. The SelectedIndexChanged
                // handler then writes the same value back to item.
                tabPage1_Load();
                uxPodpiszCyfrowo.DataBindings.Add("Checked", item, "PodpisCyfrowy");
                // Snapshots are taken only after all bindings and the radio selection are set, so
                // they hold the loaded state.
                copy_el = item.KopiaEl;
                kopia_el = item.KopiaElGdzie;
                podpis_cyfr = item.PodpisCyfrowy;

                uxAutor.DataBindings.Add("Text", item, "Autor");
                uxWersja.DataBindings.Add("Text", item, "Wersja");

                // A new set (ID below 1) gets the current time in both timestamps, so both boxes
                // show the moment of opening.
                if (item.ID < 1)
                {
                    item.TS_Mod = DateTime.Now;
                    item.TS_Zal = DateTime.Now;
                }

                uxModyfikacja.Text = item.TS_Mod.ToString();
                uxUtworzono.Text = item.TS_Zal.ToString();

                // Each path is appended on its own line; an empty list leaves the box as the
                // designer set it.
                foreach(string s in item.SciezkiPodlaczenZestawuWydrukow)
                    uxPodlaczenia.Text += s + Environment.NewLine;

                // The role and Preview rules run first, then the password lock. The lock comes
                // second because BlokowanieInterfejsu must override fields that
                // DodatkoweOpcjeInterfejsu may have made editable.
                DodatkoweOpcjeInterfejsu();
                
                // Any Haslo other than the empty string locks the form.
                if (item.Haslo != "")
                {
                    BlokowanieInterfejsu();
                }

                // Tracking starts only once the controls hold loaded values. uxStandardowy and
                // uxPodpiszCyfrowo are not tracked.
                uxChangeTrackingProvider.SetTrackChanges(uxNazwa, true);
                uxChangeTrackingProvider.SetTrackChanges(uxWarunek, true);
                uxChangeTrackingProvider.SetTrackChanges(uxOpis, true);
                uxChangeTrackingProvider.SetTrackChanges(uxKopiaElektroniczna, true);
                uxChangeTrackingProvider.SetTrackChanges(uxKopiaElektronicznaGdzie, true);
                uxChangeTrackingProvider.SetTrackChanges(uxAutor, true);
                uxChangeTrackingProvider.SetTrackChanges(uxWersja, true);

                // The menu is built last so it reads uxWarunek's final Enabled and ReadOnly state.
                InicjujPrawyPrzyciskMyszyOgolny();
            }
            catch (Exception)
            {
                // Permission checks are restored before rethrowing, so a failed load does not
                // leave them off.
                item.NieSprawdzajUprawnien = false;
                throw;
            }

            item.NieSprawdzajUprawnien = false;
        }

        /// <summary>
        /// Null when the form was built with the parameterless constructor.
        /// </summary>
        public ICallManager CallManager
        {
            get
            {
                return callManager_;
            }
        }

        private void BlokowanieInterfejsu()
        {
            // Locks the text fields and disables saving. It does not lock the copy and signature
            // checkboxes or the Standardowy checkbox. The set flag means the next uxZabezpiecz
            // click asks for the password instead of setting one.
            uxNazwa.Properties.ReadOnly = true;
            uxWarunek.Properties.ReadOnly = true;
            uxOpis.Properties.ReadOnly = true;
            uxAutor.Properties.ReadOnly = true;
            uxWersja.Properties.ReadOnly = true;
            uxSaveButton.Enabled = false;

            LockForWebEditNotAdmin = true;

            if (RW_typ == RodzajeWydrukow.Wydruki)
            {
                uxZabezpiecz.ToolTip = Properties.Wydruki_Resources.Odbezpiecz_zestaw_wydruków;
                uxStatusMessageProvider.SetStatusMessage(uxZabezpiecz, Properties.Wydruki_Resources.Odbezpiecz_zestaw_wydruków);
            }
            else
            {
                uxZabezpiecz.ToolTip = Properties.Wydruki_Resources.Odbezpiecz_zestaw_funkcji_dodatkowych;
                uxStatusMessageProvider.SetStatusMessage(uxZabezpiecz, Properties.Wydruki_Resources.Odbezpiecz_zestaw_funkcji_dodatkowych);
            }
        }

        private void DodatkoweOpcjeInterfejsu()
        {
            // && binds tighter than ||, so this reads (!supervisor_ && Standardowy) || Preview.
            // For example, a supervisor editing a standard set in edit mode gets editable fields,
            // while any user in Preview gets read-only ones.
            if (!supervisor_ && item.Standardowy || EditMode == EditMode.Preview)
            {
                uxNazwa.Properties.ReadOnly = true;
                uxOpis.Properties.ReadOnly = true;
                uxAutor.Properties.ReadOnly = true;
                uxWersja.Properties.ReadOnly = true;
            }
            else
            {
                uxNazwa.Properties.ReadOnly = false;
                uxOpis.Properties.ReadOnly = false;
                uxAutor.Properties.ReadOnly = false;
                uxWersja.Properties.ReadOnly = false;
            }
            // uxWarunek is locked only in Preview, regardless of role or standard flag; the save
            // button follows the same rule.
            uxWarunek.Properties.ReadOnly = (EditMode == EditMode.Preview);
            uxSaveButton.Enabled = (EditMode == EditMode.Preview) ? false : true;
                      
            // Outside Preview this clears the password lock and restores the lock tooltip. That is
            // why view_Saved calls this method to unlock after a correct password. In Preview the
            // checkboxes become read-only and the protection button is disabled.
            if (EditMode != EditMode.Preview)
            {
                LockForWebEditNotAdmin = false;
                if (RW_typ == RodzajeWydrukow.Wydruki)
                {
                    uxZabezpiecz.ToolTip = Properties.Wydruki_Resources.Zabezpiecz_zestaw_wydruków;
                    uxStatusMessageProvider.SetStatusMessage(uxZabezpiecz, Properties.Wydruki_Resources.Zabezpiecz_zestaw_wydruków);
                }
                else
                {
                    uxZabezpiecz.ToolTip = Properties.Wydruki_Resources.Zabezpiecz_zestaw_funkcji_dodatkowych;
                    uxStatusMessageProvider.SetStatusMessage(uxZabezpiecz, Properties.Wydruki_Resources.Zabezpiecz_zestaw_funkcji_dodatkowych);
                }
            }
            else
            {
                uxKopiaElektroniczna.ReadOnly = true;
                uxPodpiszCyfrowo.ReadOnly = true;

                uxZabezpiecz.Enabled = false;
            }
        }
        
        private void uxZabezpiecz_Click(object sender, EventArgs e)
        {
            // Passes the current lock state and stored password to the modal protection view;
            // view_Saved handles its result.
            ZabezpieczenieEdycjiAnalizyView view = new ZabezpieczenieEdycjiAnalizyView(this.Context, ProcedureId.ZabezpieczenieEdycjiAnalizyView);
            view.Init(LockForWebEditNotAdmin, item.Haslo);
            view.Saved += SavedFilter.OnSavedAndClosed(view_Saved);
            Context.ViewManager.ShowModal(this, view);
            
        }
        
        private void view_Saved(object sender, EventArgs e)
        {
            // The sender is the protection view opened in uxZabezpiecz_Click, which gives access
            // to the entered Haslo.
            ZabezpieczenieEdycjiAnalizyView view = (ZabezpieczenieEdycjiAnalizyView)sender;

            // When locked, the presenter checks the entry against Haslo and Haslo_Chk. On success
            // the form unlocks, and if Haslo_Chk is empty the entry is also stored and the form is
            // marked dirty. When unlocked, the entry is stored at once and the form marked dirty.
            if (LockForWebEditNotAdmin)
            {
                if (presenter_.SprawdzHaslo(item.Haslo, item.Haslo_Chk, view.Haslo))
                {
                    DodatkoweOpcjeInterfejsu();
                    if (string.IsNullOrEmpty(item.Haslo_Chk))
                    {
                        presenter_.ZapiszHaslo(view.Haslo);
                        ChangeTracker.MakeDirty();
                    }
                }
            }
            else
            {
                presenter_.ZapiszHaslo(view.Haslo);
                ChangeTracker.MakeDirty();
            }
        }

        
        private void InicjujPrawyPrzyciskMyszyOgolny()
        {
            // Do poprawnego działania trzeba stworzyć jakieś menu
            bool czyWidoczne = uxWarunek.Enabled && !uxWarunek.ReadOnly;
            // A fresh menu replaces any existing one on uxWarunek. The items are variable
            // reference (Ctrl+Z), expression (Ctrl+W) and system function (Ctrl+F).
            ContextMenu menu = new ContextMenu();
            uxWarunek.ContextMenu = menu;

            MenuItem item2 = new MenuItem(ParametryDynamiczne_Resources.Wstaw_zmienną_warunku);
            item2.Shortcut = Shortcut.CtrlZ;
            item2.Click += new EventHandler(PrawyPrzyciskMyszyOgolny_caretka_Click);
            item2.Enabled = czyWidoczne;
            uxWarunek.ContextMenu.MenuItems.Add(item2);
            MenuItem item = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_wyrażenie);
            item.Shortcut = Shortcut.CtrlW;
            item.Click += new EventHandler(PrawyPrzyciskMyszyOgolny_wyrazenia_Click);
            item.Enabled = czyWidoczne;

            uxWarunek.ContextMenu.MenuItems.Add(item);

            MenuItem item3 = new MenuItem(ParametryDynamiczne_Resources.Wstawedytuj_funkcję_systemową);
            item3.Shortcut = Shortcut.CtrlF;
            item3.Click += new EventHandler(PrawyPrzyciskMyszyOgolny_procedura_Click);
            item3.Enabled = czyWidoczne;
            uxWarunek.ContextMenu.MenuItems.Add(item3);
        }

        private void PrawyPrzyciskMyszyOgolny_caretka_Click(object sender, EventArgs e)
        {
            // The menu's SourceControl must be the DevExpress inner mask box of uxWarunek. It
            // derives from TextBox, so the as-cast gives access to the text and selection.
            MenuItem tsItem = sender as MenuItem;
            ContextMenu ctx = (ContextMenu)tsItem.Parent;
            DevExpress.XtraEditors.TextBoxMaskBox txt = (DevExpress.XtraEditors.TextBoxMaskBox)ctx.SourceControl;
            TextBox memo = txt as TextBox;

            DodanieOdwolaniaDoZmiennejDynamicznejView view = new DodanieOdwolaniaDoZmiennejDynamicznejView(Context, zmienneDynamiczne, false);

            // The helper view gets the text and the current selection, and may widen or move it.
            // The adjusted start and length are written back before the view opens.
            view.ZaznaczonyTekst(memo.Text, memo.SelectionStart, memo.SelectionLength);

            memo.SelectionStart = view.PoczatekZaznaczenia;
            memo.SelectionLength = view.DlugoscZaznaczenia;

            view.Saved += SavedFilter.OnSavedAndClosed(view_SavedCaretka);
            Context.ViewManager.ShowModal(this, view);
        }

        void view_SavedCaretka(object sender, System.EventArgs e)
        {
            // On save, the view's output replaces the whole text of uxWarunek.
            WstawTekstDoControl(uxWarunek, (DodanieOdwolaniaDoZmiennejDynamicznejView)sender);
        }

        private void PrawyPrzyciskMyszyOgolny_procedura_Click(object sender, EventArgs e)
        {
            MenuItem tsItem = sender as MenuItem;
            ContextMenu ctx = (ContextMenu)tsItem.Parent;
            DevExpress.XtraEditors.TextBoxMaskBox txt = (DevExpress.XtraEditors.TextBoxMaskBox)ctx.SourceControl;
            TextBox memo = txt as TextBox;

            // Same flow as the variable item, but this view also receives the user's selections.
            DodanieOdwolaniaDoFunkcjiLubProceduryView view = new DodanieOdwolaniaDoFunkcjiLubProceduryView(Context, true, zmienneDynamiczne, zaznaczenia, false);

            view.ZaznaczonyTekst(memo.Text, memo.SelectionStart, memo.SelectionLength);

            memo.SelectionStart = view.PoczatekZaznaczenia;
            memo.SelectionLength = view.DlugoscZaznaczenia;

            view.Saved += SavedFilter.OnSavedAndClosed(view_SavedProcedura);
            Context.ViewManager.ShowModal(this, view);

        }

        /// <summary>
        /// Writes the function view's output into uxWarunek, the same way as the other two Saved
        /// handlers.
        /// </summary>
        void view_SavedProcedura(object sender, System.EventArgs e)
        {
            WstawTekstDoControl(uxWarunek, (DodanieOdwolaniaDoFunkcjiLubProceduryView)sender);
        }

        private void PrawyPrzyciskMyszyOgolny_wyrazenia_Click(object sender, EventArgs e)
        {
            MenuItem tsItem = sender as MenuItem;
            ContextMenu ctx = (ContextMenu)tsItem.Parent;
            DevExpress.XtraEditors.TextBoxMaskBox txt = (DevExpress.XtraEditors.TextBoxMaskBox)ctx.SourceControl;
            TextBox memo = txt as TextBox;

            // The expression builder also receives the full current text in its constructor,
            // before ZaznaczonyTekst.
            KreatorWyrazenView view = new KreatorWyrazenView(Context, zmienneDynamiczne, zaznaczenia, false, memo.Text);
            view.ZaznaczonyTekst(memo.Text, memo.SelectionStart, memo.SelectionLength);
            memo.SelectionStart = view.PoczatekZaznaczenia;
            memo.SelectionLength = view.DlugoscZaznaczenia;

            view.Saved += SavedFilter.OnSavedAndClosed(view_SavedWyrazenia);
            Context.ViewManager.ShowModal(this, view);
        }

        void view_SavedWyrazenia(object sender, System.EventArgs e)
        {
            WstawTekstDoControl(uxWarunek, (KreatorWyrazenView)sender);
        }

        /// <summary>
        /// Replaces the whole text with the view's TekstWyjsciowy rather than inserting at the
        /// caret, then moves the caret to PozycjaKursora. Selection length is zeroed first. The new
        /// text reaches WarunekPodstawowy through the Text binding.
        /// </summary>
        private void WstawTekstDoControl(OpTextArea control, IWstawEdytujTekst view)
        {
            control.SelectionLength = 0;
            control.Text = view.TekstWyjsciowy;
            control.SelectionStart = view.PozycjaKursora;
            control.ScrollToCaret();
        }

        /// <summary>
        /// Zapis danych.
        /// </summary>
        private void ZapiszZestaw()
        {
            // The save goes through the presenter with the two ids stored by Init.
            presenter_.ZapiszZestawWydrukow(convertedOpt, convertedProc);
        }

        protected override bool OnSave(bool requestClose)
        {
            try
            {
                // Example: KopiaEl loaded as false and the user ticks the box, so the values
                // differ and the question is shown. A No answer skips only the flag call; the set
                // is still saved. The radio values are cast to the enum for the comparison.
                if (uxKopiaElektroniczna.Checked != copy_el || (ArchiwumPlikuWynikowegoWydruku)uxKopiaElektronicznaGdzie.EditValue != kopia_el)
                {
                    DialogResult rezultat = ViewManager.ShowMessage(OptimaMessageId.ChceszOznaczycZestawJakoDostepnyHandHeld);

                    if (rezultat == DialogResult.Yes)
                        presenter_.UstawFlageKopiaEl(convertedOpt, convertedProc, uxKopiaElektroniczna.Checked, (ArchiwumPlikuWynikowegoWydruku)uxKopiaElektronicznaGdzie.EditValue);
                }

                // Same pattern for the digital signature flag, compared with its load-time
                // snapshot.
                if (uxPodpiszCyfrowo.Checked != podpis_cyfr)
                {
                    DialogResult rezultat = ViewManager.ShowMessage(OptimaMessageId.ChceszOznaczycZestawJakoDostepnyDleaPodpisuCyfrowegoHandHeld);

                    if (rezultat == DialogResult.Yes)
                        presenter_.UstawFlagePodpisCyfrowy(convertedOpt, convertedProc, uxPodpiszCyfrowo.Checked);
                }

                ZapiszZestaw();
            }
            catch (OptimaMessageException ex)
            {
                // The lock and save-failure messages beep, show the message and return false, so
                // the form stays open. Any other message exception propagates, and base.OnSave
                // runs only after a successful save.
                if (ex.MessageId == OptimaMessageId.ZestawWydrukowJestOtwartyDoEdycjiPrzez)
                {
                    System.Media.SystemSounds.Beep.Play();
                    ViewManager.ShowMessage(OptimaMessageId.ZestawWydrukowJestOtwartyDoEdycjiPrzez);
                    return false;
                }
                else if (ex.MessageId == OptimaMessageId.NieUdanoSieZapisacZestawu)
                {
                    System.Media.SystemSounds.Beep.Play();
                    ViewManager.ShowMessage(OptimaMessageId.NieUdanoSieZapisacZestawu);
                    return false;
                }
                else
                    throw;
            }

            return base.OnSave(requestClose);
        }

        private void uxKopiaElektronicznaGdzie_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps index 0 to Baza and index 1 to the second archive option. Any other index, such
            // as -1 for no selection, leaves item unchanged.
            switch (uxKopiaElektronicznaGdzie.SelectedIndex)
            {
                case 0:
                    item.KopiaElGdzie = ArchiwumPlikuWynikowegoWydruku.Baza;
                    break;
                case 1:
                    item.KopiaElGdzie = ArchiwumPlikuWynikowegoWydruku.iBard24;
                    break;
            }
        }

        /// <summary>
        /// Inicjalizacja komponentu z dodatkowymi właściwościami po załadowaniu danych w kontrolkach.
        /// </summary>
        private void tabPage1_Load()
        {
            // The reverse of the SelectedIndexChanged mapping. Any other value, for example Brak,
            // leaves the group's selection as it was.
            if (item.KopiaElGdzie == ArchiwumPlikuWynikowegoWydruku.Baza)
                uxKopiaElektronicznaGdzie.SelectedIndex = 0;
            else if (item.KopiaElGdzie == ArchiwumPlikuWynikowegoWydruku.iBard24)
                uxKopiaElektronicznaGdzie.SelectedIndex = 1;
        }

        protected override void Dispose(bool disposing)
        {
            // The call manager exists only on forms built with a context. It is disposed before
            // the designer components and the base form.
            if (disposing && callManager_ != null)
            {
                ((IDisposable)callManager_).Dispose();
            }
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
