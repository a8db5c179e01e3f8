/*
 * Windows Forms editor for one Wydruk of the FunkcjaDodatkowaXML or FunkcjaDodatkowaSkrypt type.
 * The context constructor creates a CallManager and an EdycjaWydrukuPresenter. Init stores the
 * entity, dynamic variables, selections, optional ZestawWydrukow and repository, and hands them to
 * the presenter. ladujDane then loads the entity through the presenter, binds the controls to its
 * properties and sets which controls can be edited from the supervisor mode, the Standardowy flag,
 * EditMode and the stored password. The definition is edited in place, imported or exported
 * through local or terminal-client file dialogs, or edited through Wydruk.EdytujDefinicje. OnSave
 * checks the name and definition, then saves through the presenter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Optima.Common.View;
using Optima.Common.View.Wydruki;
using Optima.Common.View.Presenters;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.Messages;
using Optima.Common.Helpers;
using Optima.Common.Exceptions;


namespace Optima.Common.View.WinForms.Wydruki
{
    /// <summary>
    ///   Formularz edycji funkcji dodatkowej
    /// </summary>
    [Procedure(ProcedureId.FunkcjaDodatkowaEdycja)]
    [View(ViewId.EdycjaFunkcjiDodatkowej)]
    public class EdycjaFunkcjiView : OpEditForm, IEdycjaWydrukuView
    {
        #region fields

        /// <summary>
        /// Context supplied by the context constructor. PrzekazSciezkiWydrukow copies its filters,
        /// key settings and GenRap settings into the printout, and OdswiezParametry passes its
        /// ScriptRunnerInitializer to Wykonaj. The parameterless constructor leaves it null.
        /// </summary>
        private PrintoutsContextEventArgs printoutsArgs;
        /// <summary>
        /// Dictionary received in Init. It is assigned to the printout after loading and passed
        /// unchanged to EdytujDefinicje, to output device setup and to Wykonaj.
        /// </summary>
        private IDictionary<string, DynamicVariable> zmienneDynamiczne;
        /// <summary>
        /// Selection list received in Init. The variable tree, the definition editor and printout
        /// execution all receive this same list.
        /// </summary>
        private IList<object> zaznaczenia = null;
        /// <summary>
        /// Created only by the context constructor. Init, ladujDane, the file handlers and OnSave
        /// all dereference it, so the form is only usable when built through that constructor.
        /// </summary>
        private EdycjaWydrukuPresenter edycjaPresenter = null;
        /// <summary>
        /// The entity being edited. Data bindings and the event handlers write to this same object,
        /// so control changes reach it either through a binding or through an explicit assignment
        /// in a handler.
        /// </summary>
        private Wydruk wydruk;
        /// <summary>
        /// Optional set. When it is present and the printout is new (ID 0), ladujDane loads the
        /// set's complete data and copies KopiaEl and KopiaElGdzie from it. Its presence also keeps
        /// uxStandardowy disabled for supervisors.
        /// </summary>
        private ZestawWydrukow zestawWydrukow;
        /// <summary>
        /// Read from the presenter in Init and again in ladujDane after loading; the later value
        /// decides visibility and editability. Combined with wydruk.Standardowy, it also decides
        /// whether uxDefinicja_Validated copies the text back.
        /// </summary>
        private bool supervisorMode;
        /// <summary>
        /// Stored here and passed to the presenter in Init; no other method in this form reads it.
        /// </summary>
        private IRepozytoriumWydrukow repozytoriumWydrukow;
        /// <summary>
        /// Set to true by ZablokujEdycje and to false by KontrolkiEdycyjne. zl_Saved uses it to
        /// choose between checking a password to unlock and saving a new password.
        /// </summary>
        private bool zabezpieczony = false;
        /// <summary>
        /// Created in the context constructor and disposed in Dispose.
        /// </summary>
        private ICallManager callManager = null;
        private IPrintView printView;
        /// <summary>
        /// Backing field for ZamknieteOkno. OnShown closes the form when it is true, so code
        /// running before the form appears can cancel the dialog.
        /// </summary>
        private bool zamknieteOkno = false;
        /// <summary>
        /// Built in Init over the uxZmienneDynamiczne tree. ladujDane fills it, and uxTest_Click
        /// refreshes it after a test run.
        /// </summary>
        private DrzewoZmiennychDynamicznych drzewoZmiennych;

        /// <summary>
        /// Container disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Five pages. OnSave selects index 0 to point at the name and index 1 to point at the
        /// definition.
        /// </summary>
        private OpTabControl uxTabControl;
        private OpTabPage uxTabPage1;
        private OpTabPage uxTabPage2;
        private OpTabPage uxTabPage3;
        private OpTextBox uxNazwa;
        private OpLabel uxNazwa_Label;
        private OpCheckBox uxStandardowy;
        private OpButton uxTest;
        private OpButton uxZabezpiecz;
        private OpLabel opLabel3;
        private OpTextBox uxIdZrodla;
        private OpLabel opLabel2;
        private OpTextBox uxIdWydruku;
        private OpCheckBox uxTabelaKolejki;
        /// <summary>
        /// Definition text. It reaches wydruk.Definicja only through uxDefinicja_Validated, or when
        /// an import or clear handler sets the entity directly.
        /// </summary>
        private OpTextArea uxDefinicja;
        private OpNewRadioGroup opNewRadioGroup1;
        private OpCheckBox uxSeryjny;
        private OpLabel opLabel5;
        private OpCheckBox uxSortujKopie;
        private OpLabel uxDrukarkaDomyslnaLabel;
        private OpDropDown uxDrukarkaDomyslna;
        private OpSpin uxIloscKopiWydruku;
        private OpLabel uxOpis_Label;
        private OpTextArea uxOpis;
        private OpTextBox uxAutor;
        private OpTextBox uxWersja;
        private OpLabel uxWersja_Label;
        private OpLabel uxAutor_Label;
        private OpCheckBox uxKompresuj;
        private OpCheckBox uxUkryjDefinicje;
        private OpButton uxWyczyscDefinicje;
        private OpButton uxEdycjaDefinicji;
        private OpButton uxImportDefinicji;
        private OpButton uxExportDefinicji;
        private OpTextBox uxUtworzono;
        private OpTextBox uxModyfikacja;
        private OpLabel uxModyfikacja_Label;
        private OpLabel uxUtworzono_Label;
        private OpGroup opGroup1;
        /// <summary>
        /// Index 0 stands for FunkcjaDodatkowaXML and index 1 for FunkcjaDodatkowaSkrypt; see
        /// uxTypWydruku_SelectedIndexChanged. Its handler is attached in ladujDane, not in
        /// InitializeComponent.
        /// </summary>
        private OpRadioGroup uxTypWydruku;
        private OpRadioGroupItem opRadioGroupItem1;
        private OpRadioGroupItem opRadioGroupItem2;
        /// <summary>
        /// Only opens the dialog; the file is read in openFileDialog1_FileOk.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Only opens the dialog; the file is written in saveFileDialog1_FileOk.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Read-only box showing the definition length, updated by uxDefinicja_Validated.
        /// </summary>
        private OpTextBox uxDlugosc;
        private OpGroup opGroup2;
        /// <summary>
        /// Indexes 0, 1 and 2 stand for Brak, TabelaTymczasowa and KlauzulaIn of
        /// TypObslugiZaznaczen.
        /// </summary>
        private OpRadioGroup uxZaznaczenia;
        private OpRadioGroupItem opRadioGroupItem3;
        private OpRadioGroupItem opRadioGroupItem4;
        private OpRadioGroupItem opRadioGroupItem5;
        private OpTabPage opTabPage2;
        private OpTabPage opTabPage1;
        private OpLabel uxZmienneDynamiczne_Label1;
        private OpTreeList uxZmienneDynamiczne;
        /// <summary>
        /// Read-only grid that shows the table built by WypelnijParametryDynamiczne. Its Nazwa, Typ
        /// and Wartosc columns match that table's column names.
        /// </summary>
        private OpSublistGrid opSublistGrid1;
        private OpGridSublistView opGridSublistView1;
        private OpGridColumn opGridColumn2;
        private OpGridColumn opGridColumn3;
        private OpGridColumn opGridColumn4;
        private OpCheckBox uxEco;
        private OpLabel opLabel11;
        private OpTextArea uxPodlaczenia;
        private OpTreeListColumn uxParametryNazwa_Kol;
        private OpTreeListColumn uxParametryTyp_Kol;
        private OpTreeListColumn uxParametryWartosc_Kol;
        private OpCheckBox uxOdswiezDanePoWykonaniu;
        private OpCheckBox uxDaneFirmyJednostkaSamorzadowa;

        #endregion


        #region constructors

        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        public EdycjaFunkcjiView()
        {
            // Only builds the controls. The presenter, call manager, printout context and print
            // view stay null, so Init and ladujDane cannot run on an instance created this way.
            InitializeComponent();
        }

        /// <summary>
        /// Konstruktor z kontekstem wywołania
        /// </summary>
        /// <param name="context">Kontekst wywołania</param>
        public EdycjaFunkcjiView(ViewContext context, PrintoutsContextEventArgs args, IPrintView PrintView) : base(context)
        {
            // Only stored here. They are first read when a definition is edited or a test run
            // starts.
            this.printoutsArgs = args;
            this.printView = PrintView;
            InitializeComponent();
            //Tworzenie menadżera zależności
            callManager = new CallManager(ViewManager, this);
            //Tworzenie modelu wydruku
            edycjaPresenter = new EdycjaWydrukuPresenter(this);
            // The presenter receives this form in its constructor; Init then passes it the entity
            // and the surrounding data.
            AttachPresenter(edycjaPresenter);
        }

        #endregion

        #region implementations

        /// <summary>
        /// Implementacja IEdycjaWydrukuView
        /// menadżer zależności
        /// </summary>
        public ICallManager CallManager
        {
            get
            {
                return callManager;
            }
        }

        /// <summary>
        /// Implementacja IEdycjaWydrukuView
        /// ustawienie pola z encją i inicjowania
        /// </summary>
        public void Init(Wydruk w, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, ZestawWydrukow zw, IRepozytoriumWydrukow rw, Int32 ProcId, Int32 KontId)
        {
            // Keeps references to the caller's objects rather than copies, so changes made here
            // are visible to the caller. TrybEdycji is set before the presenter's Init runs.
            this.wydruk = w;
            this.zmienneDynamiczne = zmienneDynamiczne;
            this.zaznaczenia = zaznaczenia;
            this.zestawWydrukow = zw;
            // Read again in ladujDane after ZaladujWydruk, and that later value is the one used to
            // configure the controls.
            this.supervisorMode = edycjaPresenter.SupervisorMode();
            this.repozytoriumWydrukow = rw;
            wydruk.TrybEdycji = true;
            edycjaPresenter.Init(w, zw, this.zmienneDynamiczne, this.zaznaczenia, repozytoriumWydrukow, ProcId, KontId);
            // Created last, from the printout's own ZmienneDynamiczneWydruku. ladujDane calls
            // BudujDrzewoParametrow on it, so Init must run before ladujDane.
            drzewoZmiennych = new DrzewoZmiennychDynamicznych(Context, uxZmienneDynamiczne, w.ZmienneDynamiczneWydruku, this.zaznaczenia, true);
        }


        /// <summary>
        /// Implementacja IEdycjaWydrukuView
        /// komunikat o zablokowanej edycji
        /// </summary>
        public void BladBlokadaEdycji(string Operator)
        {
            // The operator name is formatted into the resource text as {0}. The warning offers no
            // choice, unlike OstrzezenieBlokadaEdycji.
            this.ViewManager.ShowMessage(MessageType.Warning, String.Format(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Funkcja_dodatkowa_została_zablokowana_do_edycji_przez_operatora_Może_ją_edytować_ten_operator_lub_administrator, Operator));
        }


        /// <summary>
        /// Implementacja IEdycjaWydrukuView
        /// komunikat o zablokowanej edycji
        /// </summary>
        /// <returns>TRUE - jeśli można zapisać rekord</returns>
        public bool OstrzezenieBlokadaEdycji(string Operator)
        {
            DialogResult dr = this.ViewManager.ShowMessage(MessageType.Question, String.Format(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Funkcja_dodatkowa_została_zablokowana_do_edycji_przez_operatora_Administrator_może_ją_edytować_ale_operator_nie_będzie_mógł_zapisać_wprowadzanych_zmian, Operator));
            // Both OK and Yes count as consent. Any other result, including a closed dialog,
            // returns false.
            if (dr == DialogResult.OK || dr == DialogResult.Yes)
                return true;
            return false;
        }


        /// <summary>
        /// Implementacja IEdycjaWydrukuView
        /// pole pomocnicze informujące o zamknięciu okna dialogowego
        /// </summary>
        public bool ZamknieteOkno
        {
            get
            {
                return zamknieteOkno;
            }

            set
            {
                // Setting the flag does not close anything by itself; OnShown checks it.
                zamknieteOkno = value;
            }
        }


        /// <summary>
        /// Implementacja IEdycjaWydrukuView
        /// dostęp do edytowane wydruku
        /// </summary>
        public Wydruk EdytowanyElement
        {
            get
            {
                return wydruk;
            }
        }





        /// <summary>
        /// wywolywanie ewentualnego zamkniecia okna
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // base.OnShown raises Shown first, so handlers attached directly or through
            // IEditView.Shown run before this check. Any of them can set ZamknieteOkno and have
            // the form close as soon as it appears.
            if (ZamknieteOkno) Close();
        }


        /// <summary>
        /// Ładowanie danych do wszystkich kontrolek
        /// </summary>
        public void ladujDane()
        {
            // NieSprawdzajUprawnien stays true for the whole load. It is reset on success below
            // and in the catch, which rethrows with the original stack.
            try
            {
                // Fills the tree from the variables stored in Init, before the printout is
                // reloaded.
                drzewoZmiennych.BudujDrzewoParametrow();

                wydruk.NieSprawdzajUprawnien = true;
                // The dictionary from Init is assigned after ZaladujWydruk, so the printout holds
                // that dictionary whatever the load assigned.
                edycjaPresenter.ZaladujWydruk();
                wydruk.ZmienneDynamiczne = this.zmienneDynamiczne;

                // Ustawienia potrzebne
                this.supervisorMode = edycjaPresenter.SupervisorMode();

                // ID 0 marks a new record. It gets the add title, data copied from the set when
                // there is one, and OdswiezDanePoWykonaniu set to true. Only existing records get
                // the dynamic parameter grid filled.
                if (wydruk.ID == 0)
                {
                    this.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Dodaj_funkcję_dodatkową;
                    if (this.zestawWydrukow != null)
                    {
                        //Załadowanie szczegółów i zaznaczeń
                        zestawWydrukow.LadujDaneKompletne(true);
                        wydruk.KopiaEl = zestawWydrukow.KopiaEl;
                        wydruk.KopiaElGdzie = zestawWydrukow.KopiaElGdzie;
                    }
                    // Set before the checkbox is bound further down, so a new printout shows it
                    // checked.
                    wydruk.OdswiezDanePoWykonaniu=true;
                }
                else
                    WypelnijParametryDynamiczne();

                // The name changes before uxNazwa is bound, so the box shows the new name. For
                // example, "X" becomes "X (" + Copy text + ")". The clone title replaces the add
                // title when both apply.
                if (this.Clone)
                {
                    wydruk.Nazwa = wydruk.Nazwa + " (" + Optima.Common.View.WinForms.Properties.Resources.Copy + ")";
                    this.Text = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Klonuj_funkcję_dodatkową;
                }
                uxIdWydruku.Text = wydruk.ID.ToString();
                // Shows "0" for a standard printout and "1" for any other.
                uxIdZrodla.Text = wydruk.Standardowy ? "0" : "1";
                uxUkryjDefinicje.Checked = wydruk.UkryjDefinicje;
                // Called directly so visibility is applied even if setting Checked raised no
                // event. Passing nulls works because the handler reads neither argument.
                uxUkryjDefinicje_CheckedChanged(null, null);

                // Only supervisors see uxStandardowy and uxUkryjDefinicje. uxStandardowy can only
                // be changed for a record with ID below 1 that is opened without a set. The name
                // box shrinks by 130 pixels to make room for it.
                if (supervisorMode)
                {
                    uxStandardowy.Visible = true;
                    uxStandardowy.Checked = wydruk.Standardowy;
                    if (zestawWydrukow==null)
                    //nowy wydruk może być znormalizowany
                    uxStandardowy.Enabled = wydruk.ID < 1;
                    else
                        uxStandardowy.Enabled = false;
                    uxNazwa.Size = new System.Drawing.Size(uxNazwa.Size.Width - 130, uxNazwa.Size.Height);
                    // Checked is assigned before the binding is added. From then on the binding
                    // keeps the checkbox and wydruk.Standardowy in step.
                    uxStandardowy.DataBindings.Add("Checked", wydruk, "Standardowy");
                    uxUkryjDefinicje.Visible = true;
                }
                else
                {
                    uxStandardowy.Visible = false;
                    uxUkryjDefinicje.Visible = false;
                }

                //kontrolki
                //uxNazwa
                uxNazwa.DataBindings.Add("Text", wydruk, "Nazwa");
                //uxIloscKopiWydruku
                uxIloscKopiWydruku.DataBindings.Add("Value", wydruk, "IloscKopii");
                //uxTypWydruku
                uxTypWydruku.SelectedIndexChanged += new EventHandler(uxTypWydruku_SelectedIndexChanged);
                // The handler is attached just above, so setting SelectedIndex may already call
                // it. The direct call after the switch covers the case where the index does not
                // change, for example when it is already 0. This way uxDefinicja always receives
                // the definition text.
                switch (wydruk.Typ)
                {
                    case TypWydruku.FunkcjaDodatkowaXML:
                        uxTypWydruku.SelectedIndex = 0;
                        break;

                    case TypWydruku.FunkcjaDodatkowaSkrypt:
                        uxTypWydruku.SelectedIndex = 1;
                        break;

                    // Any other type, such as Clarion, is shown as the first option. Because
                    // of the handler's empty-definition check, this does not change the stored
                    // type while a definition exists.
                    default:
                        uxTypWydruku.SelectedIndex = 0;
                        break;
                }
                //właściwie ustaw wartość definicji
                uxTypWydruku_SelectedIndexChanged(uxTypWydruku, new EventArgs());
                //uxZaznaczenia
                WyswietlenieZaznaczen();

                //uxTabelaKolejki
                uxTabelaKolejki.DataBindings.Add("Checked", wydruk, "TypObslugiKolejki");
                //uxSeryjny
                uxSeryjny.DataBindings.Add("Checked", wydruk, "Seryjny");

                Dictionary<UrzadzenieWydrukuTyp, string> d = new Dictionary<UrzadzenieWydrukuTyp, string>();
                uxEco.DataBindings.Add("Checked", wydruk, "Eco");

                uxDaneFirmyJednostkaSamorzadowa.DataBindings.Add("Checked", wydruk, "DaneFirmyJednostkaSamorzadowa");

                d.Add(UrzadzenieWydrukuTyp.DrukarkaDomyslna, Optima.Common.View.WinForms.Properties.Wydruki_Resources.TypUrzadzenia_drukarka);
                d.Add(UrzadzenieWydrukuTyp.Podglad, Optima.Common.View.WinForms.Properties.Wydruki_Resources.TypUrzadzenia_ekran);
                d.Add(UrzadzenieWydrukuTyp.PlikEksp, Optima.Common.View.WinForms.Properties.Wydruki_Resources.TypUrzadzenia_do_pliku);

                //uxDrukarkaDomyslna
                uxDrukarkaDomyslna.DataSource = edycjaPresenter.ListaDrukarek();
                // The list of printers is assigned before SelectedItem is bound, so the bound
                // value can be matched against the list entries.
                uxDrukarkaDomyslna.DataBindings.Add("SelectedItem", wydruk, "DrukarkaDomyslnaDB");

                //uxSortujKopie
                uxSortujKopie.DataBindings.Add("Checked", wydruk, "SortujKopie");

                Dictionary<System.Drawing.Printing.Duplex, string> dup = new Dictionary<System.Drawing.Printing.Duplex, string>();
                dup.Add(System.Drawing.Printing.Duplex.Default, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Duplex_Domyślnie);
                dup.Add(System.Drawing.Printing.Duplex.Vertical, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Duplex_Pionowo);
                dup.Add(System.Drawing.Printing.Duplex.Horizontal, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Duplex_Poziomo);
                dup.Add(System.Drawing.Printing.Duplex.Simplex, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Duplex_Brak);

                uxOdswiezDanePoWykonaniu.DataBindings.Add("Checked", wydruk, "OdswiezDanePoWykonaniu");
                uxKompresuj.DataBindings.Add("Checked", wydruk, "Kompresja");

                uxOpis.DataBindings.Add("Text", wydruk, "Opis");
                uxAutor.DataBindings.Add("Text", wydruk, "Autor");
                uxWersja.DataBindings.Add("Text", wydruk, "Wersja");

                // Both timestamps are set as plain text, not bound, so nothing typed into these
                // boxes is written back.
                uxUtworzono.Text = wydruk.TS_Zal.ToString();
                uxModyfikacja.Text = wydruk.TS_Mod.ToString();
                // Each connection path goes on its own line, and a line break also follows the
                // last one; with no paths the box stays as it is.
                foreach (String sciezka in wydruk.SciezkiPodlaczenWydruku)
                    uxPodlaczenia.Text += sciezka + Environment.NewLine;
                // koniec kontrolek

                KontrolkiEdycyjne();

                // KontrolkiEdycyjne, called just above, sets the normal editable state and clears
                // zabezpieczony. A non-empty password then overrides it; a null Haslo also passes
                // this test. Swapping the two calls would leave a protected printout editable.
                if (wydruk.Haslo != "")
                {
                    ZablokujEdycje();
                }

                //wymuszenie poprawnego dopasowania elementów dla każdej zakładki
                for (int i = 0; i < uxTabControl.TabPages.Count; i++)
                {
                    // Index 0 is selected last, so the form opens on the first page once every
                    // page has been shown.
                    uxTabControl.SelectedTabPageIndex = i;
                }
                uxTabControl.SelectedTabPageIndex = 0;

                //Zmiana obiekta, który aktualnie ma focus
                this.uxNazwa.Focus();

                //Inicjowanie Kontroli Zmian
                uxChangeTrackingProvider.SetTrackChanges(this.uxNazwa, true);
                // Tracking is switched on only after every value has been loaded into the
                // controls, so it starts from the loaded state.
                uxChangeTrackingProvider.SetTrackChanges(this.uxIloscKopiWydruku, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxTypWydruku, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxTabelaKolejki, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxZaznaczenia, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxSeryjny, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxDrukarkaDomyslna, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxEco, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxDaneFirmyJednostkaSamorzadowa, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxSortujKopie, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxOdswiezDanePoWykonaniu, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxDefinicja, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxUkryjDefinicje, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxKompresuj, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxOpis, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxAutor, true);
                uxChangeTrackingProvider.SetTrackChanges(this.uxWersja, true);
            }
            catch (Exception)
            {
                // Resets the flag so a failed load does not leave permission checks off, then
                // rethrows.
                wydruk.NieSprawdzajUprawnien = false;
                throw;
            }
            // Success path; turns permission checks back on after loading.
            wydruk.NieSprawdzajUprawnien = false;
        }


        #endregion


        #region events

        #region skladanie

        /// <summary>
        /// Ukrycie/odkrycie definicji
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxUkryjDefinicje_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the flag to the entity directly rather than through a binding. It then hides
            // the definition box and its four buttons together; the length box stays visible.
            wydruk.UkryjDefinicje = uxUkryjDefinicje.Checked;
            uxDefinicja.Visible = !wydruk.UkryjDefinicje;
            uxExportDefinicji.Visible = !wydruk.UkryjDefinicje;
            uxImportDefinicji.Visible = !wydruk.UkryjDefinicje;
            uxEdycjaDefinicji.Visible = !wydruk.UkryjDefinicje;
            uxWyczyscDefinicje.Visible = !wydruk.UkryjDefinicje;
        }

        #endregion

        #region Zakładka Pierwsza

        /// <summary>
        /// zmiana wartości pola ZaznaczenieWydruku
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxZaznaczenia_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any index outside 0 to 2, such as -1 when nothing is selected, leaves
            // TypObslugiZaznaczen unchanged.
            switch (uxZaznaczenia.SelectedIndex)
            {
                case 0:
                    wydruk.TypObslugiZaznaczen = TypObslugiZaznaczenWydrukow.Brak;
                    break;
                case 1:
                    wydruk.TypObslugiZaznaczen = TypObslugiZaznaczenWydrukow.TabelaTymczasowa;
                    break;
                case 2:
                    wydruk.TypObslugiZaznaczen = TypObslugiZaznaczenWydrukow.KlauzulaIn;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Wyświetlanie zaznaczenia
        /// </summary>
        private void WyswietlenieZaznaczen()
        {
            // wyświetlenie ilości zaznaczonych elementów
            if (wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.Brak)
            {
                // Setting SelectedIndex raises uxZaznaczenia_SelectedIndexChanged, which writes
                // the same value back. Any other enum value leaves the radio group as it was.
                uxZaznaczenia.SelectedIndex = 0;
            }
            if (wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa)
            {
                uxZaznaczenia.SelectedIndex = 1;
            }
            if (wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.KlauzulaIn)
            {
                uxZaznaczenia.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// wybór odpowiedniej definicji w zależności od typu wydruku
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxTypWydruku_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The type changes only while the definition is empty. For example, an empty
            // definition with index 1 chosen becomes FunkcjaDodatkowaSkrypt. With a non-empty
            // definition, or a null one, which is not equal to String.Empty, the stored type
            // stays. Either way the box is refilled from the entity.
            switch (uxTypWydruku.SelectedIndex)
            {
                case 0:
                    if (this.wydruk.Definicja == String.Empty)
                        this.wydruk.Typ = TypWydruku.FunkcjaDodatkowaXML;
                    this.uxDefinicja.Text = wydruk.Definicja;
                    break;
                case 1:
                    if (this.wydruk.Definicja == String.Empty)
                        this.wydruk.Typ = TypWydruku.FunkcjaDodatkowaSkrypt;
                    this.uxDefinicja.Text = wydruk.Definicja;
                    break;
            }
        }
        #endregion

        #region Zakładka Druga
        /// <summary>
        /// Obsługa zmiany wartości pola tekstowego
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxDefinicja_Validated(object sender, EventArgs e)
        {
            // For a non-supervisor on a standard printout, the typed text is not copied. Only the
            // length of the stored definition is shown, and the type choice stays disabled.
            if (!this.supervisorMode && wydruk.Standardowy)
            {
                this.uxDlugosc.Text = wydruk.Definicja.Length.ToString();
                this.uxTypWydruku.Enabled = false;
            }
            else
            {
                wydruk.Definicja = this.uxDefinicja.Text;
                this.uxDefinicja.SelectionLength = 0;
                // The type choice is open only while the definition is empty, matching the
                // empty-definition rule in uxTypWydruku_SelectedIndexChanged. For example, a
                // 120-character definition shows "120" and disables it; after clearing it shows
                // "0" and enables it.
                if (wydruk.Definicja.Length < 1)
                {
                    this.uxTypWydruku.Enabled = true;
                }
                else
                    this.uxTypWydruku.Enabled = false;
                this.uxDlugosc.Text = wydruk.Definicja.Length.ToString();
            }
        }
        /// <summary>
        /// Obsluga kliknięcia w pole tekstowe - 
        /// WYMUSZENIE PRZENIESIENIA KURSORA NA POCZATEK POLA (bug kontrolki programu. problem wystepuje w .Net 2.0)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxDefinicja_GotFocus(object sender, EventArgs e)
        {
            this.uxDefinicja.SelectionLength = 0;
        }

        /// <summary>
        /// The name becomes the suggested file name with \ / : * &lt; &gt; | replaced by
        /// underscores. For example, "A/B:C" becomes "A_B_C".
        /// </summary>
        private void uxExportDefinicji_Click(object sender, EventArgs e)
        {
            String temp_file_name = wydruk.Nazwa;
            temp_file_name = temp_file_name.Replace('\\', '_');
            temp_file_name = temp_file_name.Replace('/', '_');
            temp_file_name = temp_file_name.Replace(':', '_');
            temp_file_name = temp_file_name.Replace('*', '_');
            temp_file_name = temp_file_name.Replace('<', '_');
            temp_file_name = temp_file_name.Replace('>', '_');
            temp_file_name = temp_file_name.Replace('|', '_');
            // When the terminal client supplies the data, the save dialog runs on the remote
            // client. The definition is written to a local temporary file, copied to the chosen
            // remote path, and the temporary file is deleted.
            if (edycjaPresenter.Context.OptimaAccess.UseDataFromTerminalClient)
            {
                RDPFileLib.RDPFile file = new RDPFileLib.RDPFile();
                DialogResult result = file.ShowSaveFileDialog(ref temp_file_name, Optima.Common.View.WinForms.Properties.Wydruki_Resources.FormatyEksportuWydruku + " (*.XPT)|*.XPT");
                if (DialogResultExtensions.IsPositive(result))
                {
                    String FileName = FileHelper.GetSafeTempFileName();
                    StrUtils su = new StrUtils();
                    FileStream fs = File.Create(FileName);
                    // A null or empty definition produces an empty file.
                    if (!String.IsNullOrEmpty(wydruk.Definicja))
                        fs.Write(su.str2buf(wydruk.Definicja, false), 0, wydruk.Definicja.Length);
                    fs.Close();
                    file.SaveFileToRemoteClient(temp_file_name, FileName);
                    FileInfo fi = new FileInfo(FileName);
                    fi.Delete();
                }
            }
            else
            {
                saveFileDialog1.FileName = temp_file_name;
                saveFileDialog1.Filter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.FormatyEksportuWydruku + " (*.XPT)|*.XPT";
                // The result is not checked here; saveFileDialog1_FileOk writes the file only when
                // the user confirms.
                saveFileDialog1.ShowDialog();
            }
        }

        void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs when the user confirms a name. File.Create overwrites an existing file, and an
            // empty definition leaves it empty.
            String FileName = saveFileDialog1.FileName;
            StrUtils su = new StrUtils();
            FileStream fs = File.Create(FileName);
            if (!String.IsNullOrEmpty(wydruk.Definicja))
                fs.Write(su.str2buf(wydruk.Definicja, false), 0, wydruk.Definicja.Length);
            fs.Close();
        }

        private void uxImportDefinicji_Click(object sender, EventArgs e)
        {
            // In the terminal-client case, an empty path from the remote dialog means the user
            // chose nothing, and nothing changes.
            if (edycjaPresenter.Context.OptimaAccess.UseDataFromTerminalClient)
            {
                RDPFileLib.RDPFile file = new RDPFileLib.RDPFile();
                String str = "";
                file.ShowOpenFileDialog(out str, Optima.Common.View.WinForms.Properties.Wydruki_Resources.FormatyEksportuWydruku + " (*.XPT)|*.XPT", "");
                if (str.Length > 0)
                {
                    // The chosen remote file is copied to a local temporary file. The whole file
                    // is read, converted with buf2str and stored in both the entity and the text
                    // box, and the temporary file is then deleted.
                    String FileName = FileHelper.GetSafeTempFileName();
                    file.UploadFileFromRemoteClient(str, FileName);
                    FileStream fs = File.Open(FileName, FileMode.Open, FileAccess.Read);
                    StrUtils su = new StrUtils();
                    Byte[] info = new Byte[fs.Length];
                    fs.Read(info, 0, (int)fs.Length);
                    wydruk.Definicja = su.buf2str(info, false);
                    uxDefinicja.Text = wydruk.Definicja;
                    fs.Close();
                    FileInfo fi = new FileInfo(FileName);
                    fi.Delete();
                    // Runs the Validated logic so the length box and the type choice match the
                    // imported text; the handler ignores the null arguments.
                    uxDefinicja_Validated(null, null);
                }
            }
            else
            {
                // Clears any name left from an earlier use so the dialog opens empty. The file is
                // read in openFileDialog1_FileOk.
                openFileDialog1.FileName = "";
                openFileDialog1.Filter = Optima.Common.View.WinForms.Properties.Wydruki_Resources.FormatyEksportuWydruku + " (*.XPT)|*.XPT";
                openFileDialog1.ShowDialog();
            }
           }

        void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs when the user confirms a file. It reads the whole file in the same way as the
            // terminal-client branch of uxImportDefinicji_Click, but from the chosen local path.
            String FileName = openFileDialog1.FileName;
            FileStream fs = File.Open(FileName, FileMode.Open, FileAccess.Read);
            StrUtils su = new StrUtils();
            Byte[] info = new Byte[fs.Length];
            fs.Read(info, 0, (int)fs.Length);
            wydruk.Definicja = su.buf2str(info, false);
            uxDefinicja.Text = wydruk.Definicja;
            fs.Close();
            uxDefinicja_Validated(null, null);
        }

        /// <summary>
        /// Wywoływanie okna edycji definicji
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxEdycjaDefinicji_Click(object sender, EventArgs e)
        {
            // >>Przekazuje ścieżki do zapisanych wydruków
            PrzekazSciezkiWydrukow(wydruk);
            // The handler is attached only for the duration of EdytujDefinicje, so parameter
            // requests raised during editing open the ParametryDynamiczneWydrukow dialog. Removing
            // it with a new delegate instance works because delegates compare by target and
            // method.
            wydruk.UstawParametryWydrukuEvent += new EventHandler<Wydruk.ParametryWydrukuEventArgs>(UstawParametryWydruku);
            wydruk.EdytujDefinicje(zmienneDynamiczne, zaznaczenia, printView, null);
            wydruk.UstawParametryWydrukuEvent -= new EventHandler<Wydruk.ParametryWydrukuEventArgs>(UstawParametryWydruku);

            // The editor may have changed the entity's definition, so the box is refilled. Focus
            // is moved into the box so that uxDefinicja_Validated runs and updates the length when
            // the user leaves it.
            this.uxDefinicja.Text = wydruk.Definicja;
            this.uxDefinicja.Focus();
            this.uxDefinicja.SelectionLength = 0;
        }

        /// <summary>
        /// Clears both the box and the entity, then runs the Validated logic. In the editable case
        /// the length shows "0" and the type choice is enabled again.
        /// </summary>
        private void uxWyczyscDefinicje_Click(object sender, EventArgs e)
        {
            this.uxDefinicja.Text = "";
            wydruk.Definicja = "";
            uxDefinicja_Validated(sender, e);
        }

        private void uxImportujParamDynFunkcji_Click(object sender, EventArgs e)
        {
            wydruk.ImportujParametryDynamiczneDefinicji();
        }

        #endregion Zakładka Druga

        #region Zakładka Piąta

        /// <summary>
        /// Kliknięcie na przycisku Pokaż Parametry (Zakładka Zmienne)
        /// odświeżenie listy zmiennuch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxTest_Click(object sender, EventArgs e)
        {
            // The tree is refreshed after the run, so it shows the variable values the execution
            // left on the printout.
            OdswiezParametry(wydruk);
            drzewoZmiennych.OdswierzDane(wydruk.ZmienneDynamiczneWydruku, zaznaczenia, true);
        }
        /// <summary>
        /// testuj wydruk
        /// </summary>
        /// <param name="w"></param>
        private void OdswiezParametry(Wydruk w)
        {
            // If no output device is returned, nothing runs and the method returns early. The
            // caller still refreshes the tree.
            WydrukiNarzedziaWinForms Wynarz = new WydrukiNarzedziaWinForms();
            UrzadzenieWydruku uw = Wynarz.InicjalizujUrzadzenieWydruku(w, false, this.zmienneDynamiczne);
            if (uw == null)
                return;
            // >>Przekazuje ścieżki do zapisanych wydruków
            PrzekazSciezkiWydrukow(w);
            // Same pattern as uxEdycjaDefinicji_Click: context values are copied first, and the
            // parameter dialog handler is attached only for the duration of Wykonaj.
            w.UstawParametryWydrukuEvent += new EventHandler<Wydruk.ParametryWydrukuEventArgs>(UstawParametryWydruku);
            w.Wykonaj(uw, zmienneDynamiczne, zaznaczenia, printoutsArgs.ScriptRunnerInitializer, printView);
            w.UstawParametryWydrukuEvent -= new EventHandler<Wydruk.ParametryWydrukuEventArgs>(UstawParametryWydruku);
        }

        private void UstawParametryWydruku(object sender, Wydruk.ParametryWydrukuEventArgs ea)
        {
            // Shows the parameters dialog modally and reports only DialogResult.OK as success
            // through ea.Wynik, which the raiser of the event reads. The using block disposes the
            // dialog afterwards.
            using (ParametryDynamiczneWydrukow pd = new ParametryDynamiczneWydrukow(this.Context, ea.Wydruk, ea.ParametryDynamiczne, ea.ZmienneDynamiczne, ea.Zaznaczenia))
            {
                pd.ShowDialog();
                ea.Wynik = pd.DialogResult == DialogResult.OK;
            }
        }

        /// <summary>
        /// umieszczenie do kolekcji pol z kontekstu potrzebnych do wykonania wydruku i metody przekazujacej je
        /// </summary>
        private void PrzekazSciezkiWydrukow(Wydruk w)
        {
            // A straight copy of context values onto the printout. It runs before every
            // EdytujDefinicje and Wykonaj so the printout sees this window's filters and keys, and
            // it needs printoutsArgs from the context constructor.
            w.FiltrAplikacji = printoutsArgs.ApplicationFilter;
            w.FiltrWymuszany = printoutsArgs.ForcedFilter;
            w.SortowanieAplikacji = printoutsArgs.ApplicationSortOrder;
            w.KluczeWBazieKonfig = printoutsArgs.KeysInConfigDB;
            w.KolumnyKlucza = printoutsArgs.KeyColumns;
            w.NazwaKolumnyKluczaGlownego = printoutsArgs.MainKeyColumnName;
            w.ZapytanieOKlucze = printoutsArgs.KeysSQLExpresion;
            w.TypOkna = printoutsArgs.WindowType;
            w.InfoDod = printoutsArgs.AddInfo;
            w.GenRapReportType = printoutsArgs.GenRapReportType;
            w.GenRapNewReportInitObjects = printoutsArgs.GenRapNewReportInitObjects;
            w.GenRapContextAttribute = printoutsArgs.GenRapContextAttribute;
            w.GenRapSecurityAccessibleAttributes = printoutsArgs.GenRapSecurityAccessibleAttributes;
            w.GenRapSecurityForbiddenObjects = printoutsArgs.GenRapSecurityForbiddenObjects;
            w.GenRapSecurityObligatoryFilters = printoutsArgs.GenRapSecurityObligatoryFilters;
        }

        #endregion Zakładka Piąta

        #region Zabezpiecz
        /// <summary>
        /// Zablokowanie edycji przy ustawionym haśle
        /// </summary>
        private void ZablokujEdycje()
        {
            //Wyłączenie edycji wszystkich kontrolek, zablokowanie zapisu
            uxNazwa.Properties.ReadOnly = true;
            uxTypWydruku.Enabled = false;
            uxZaznaczenia.Enabled = false;
            uxTabelaKolejki.Properties.ReadOnly = true;
            uxSeryjny.Properties.ReadOnly = true;
            uxIloscKopiWydruku.Properties.ReadOnly = true;
            uxSortujKopie.Properties.ReadOnly = true;
            uxDrukarkaDomyslna.Properties.ReadOnly = true;
            uxEco.Properties.ReadOnly = true;
            uxDaneFirmyJednostkaSamorzadowa.Properties.ReadOnly = true;
            uxDefinicja.Properties.ReadOnly = true;
            uxUkryjDefinicje.Properties.ReadOnly = true;
            uxKompresuj.Properties.ReadOnly = true;
            uxExportDefinicji.Enabled = false;
            uxImportDefinicji.Enabled = false;
            uxEdycjaDefinicji.Enabled = false;
            uxWyczyscDefinicje.Enabled = false;
            uxOpis.Properties.ReadOnly = true;
            uxAutor.Properties.ReadOnly = true;
            uxWersja.Properties.ReadOnly = true;

            uxSaveButton.Enabled = false;

            // uxZabezpiecz stays enabled, so from this locked state the user can open the password
            // dialog and unlock through zl_Saved.
            zabezpieczony = true;
            uxZabezpiecz.ToolTip = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Odbezpiecz_wydruk;
            uxStatusMessageProvider.SetStatusMessage(uxZabezpiecz, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Odbezpiecz_wydruk);
        }
        /// <summary>
        /// Konfiguracja kontrolek
        /// </summary>
        private void KontrolkiEdycyjne()
        {
            // Sets one of three states. In Add mode everything is read-only and both Save and the
            // password button are disabled. A non-supervisor on a standard printout keeps the
            // content fields read-only, but the print settings and Save stay usable. Otherwise the
            // content is editable as well.
            if (this.EditMode != EditMode.Add)
            {
                //Odblokowanie edycji wszystkich kontrolek
                if (!supervisorMode && wydruk.Standardowy)
                {
                    uxNazwa.Properties.ReadOnly = true;
                    uxTypWydruku.Enabled = false;
                    uxZaznaczenia.Enabled = false;
                    uxTabelaKolejki.Properties.ReadOnly = true;
                    uxSeryjny.Properties.ReadOnly = true;
                    uxDefinicja.Properties.ReadOnly = true;
                    uxUkryjDefinicje.Properties.ReadOnly = true;
                    uxKompresuj.Properties.ReadOnly = true;
                    uxExportDefinicji.Enabled = false;
                    uxImportDefinicji.Enabled = false;
                    uxEdycjaDefinicji.Enabled = false;
                    uxWyczyscDefinicje.Enabled = false;
                    uxOpis.Properties.ReadOnly = true;
                    uxAutor.Properties.ReadOnly = true;
                    uxWersja.Properties.ReadOnly = true;
                    uxOdswiezDanePoWykonaniu.Properties.ReadOnly = true;
                }
                else
                {
                    uxNazwa.Properties.ReadOnly = false;
                    // The type choice is enabled only for an empty definition. When the definition
                    // is not empty, its Enabled state is left as it was.
                    if (wydruk.Definicja == "")
                        uxTypWydruku.Enabled = true;
                    uxZaznaczenia.Enabled = true;
                    uxTabelaKolejki.Properties.ReadOnly = false; ;
                    uxSeryjny.Properties.ReadOnly = false;
                    // A Clarion definition is never made editable in the text box
                    // here.
                    if (wydruk.Typ != TypWydruku.Clarion)
                    uxDefinicja.Properties.ReadOnly = false;
                    uxUkryjDefinicje.Properties.ReadOnly = false;
                    uxKompresuj.Properties.ReadOnly = false;
                    uxExportDefinicji.Enabled = true;
                    uxImportDefinicji.Enabled = true;
                    uxEdycjaDefinicji.Enabled = true;
                    uxWyczyscDefinicje.Enabled = true;
                    uxOpis.Properties.ReadOnly = false;
                    uxAutor.Properties.ReadOnly = false;
                    uxWersja.Properties.ReadOnly = false;
                    uxOdswiezDanePoWykonaniu.Properties.ReadOnly = false;
                }
                // Outside Add mode, these print settings and Save are editable for every user,
                // even on a standard printout.
                uxEco.Properties.ReadOnly = false;
                uxDaneFirmyJednostkaSamorzadowa.Properties.ReadOnly = false;
                uxSortujKopie.Properties.ReadOnly = false;
                uxIloscKopiWydruku.Properties.ReadOnly = false;
                uxDrukarkaDomyslna.Properties.ReadOnly = false;
                uxSaveButton.Enabled = true;
            }
            else
            {
                //Zablokowanie edycji wszystkich kontrolek
                uxNazwa.Properties.ReadOnly = true;
                uxTypWydruku.Enabled = false;
                uxZaznaczenia.Enabled = false;
                uxTabelaKolejki.Properties.ReadOnly = true;
                uxSeryjny.Properties.ReadOnly = true;
                uxDefinicja.Properties.ReadOnly = true;
                uxUkryjDefinicje.Properties.ReadOnly = true;
                uxKompresuj.Properties.ReadOnly = true;
                uxExportDefinicji.Enabled = false;
                uxImportDefinicji.Enabled = false;
                uxEdycjaDefinicji.Enabled = false;
                uxWyczyscDefinicje.Enabled = false;
                uxOpis.Properties.ReadOnly = true;
                uxAutor.Properties.ReadOnly = true;
                uxWersja.Properties.ReadOnly = true;
                uxOdswiezDanePoWykonaniu.Properties.ReadOnly = true;

                uxEco.Properties.ReadOnly = true;
                uxDaneFirmyJednostkaSamorzadowa.Properties.ReadOnly = true;
                uxSortujKopie.Properties.ReadOnly = true;
                uxIloscKopiWydruku.Properties.ReadOnly = true;
                uxDrukarkaDomyslna.Properties.ReadOnly = true;
                uxZabezpiecz.Enabled = false;
                uxSaveButton.Enabled = false;
            }

            // Runs in all three states. It marks the form unprotected and restores the
            // set-password tooltip, which is why ladujDane calls ZablokujEdycje after this method.
            zabezpieczony = false;
            uxZabezpiecz.ToolTip = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Ustaw_hasło_do_wydruku;
            uxStatusMessageProvider.SetStatusMessage(uxZabezpiecz, Optima.Common.View.WinForms.Properties.Wydruki_Resources.Ustaw_hasło_dla_wydruku);
        }
        /// <summary>
        /// Zabezpieczenie edycji wydruku - wywołanie skojarzonego okna dialogowego do ustawienia hasła edycji
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxZabezpiecz_Click(object sender, EventArgs e)
        {
            // Opens the password dialog modally with the current lock state and stored password.
            // zl_Saved handles the result through the SavedFilter.OnSavedAndClosed wrapper.
            Optima.Common.View.WinForms.Analizy.ZabezpieczenieEdycjiAnalizyView zl = new Optima.Common.View.WinForms.Analizy.ZabezpieczenieEdycjiAnalizyView(Context, ProcedureId.AnalizaWielowymiarowaNowa);
            zl.Init(zabezpieczony, wydruk.Haslo);
            zl.Saved += SavedFilter.OnSavedAndClosed(new EventHandler(zl_Saved));
            Context.ViewManager.ShowModal(this, zl);
        }
        /// <summary>
        /// Zapamiętuje hasło lub oddaje i składa wydruk
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void zl_Saved(object sender, EventArgs e)
        {
            // When locked, the entered password is checked with SprawdzHaslo against Haslo and
            // Haslo_Chk. On success KontrolkiEdycyjne unlocks the controls, and the entered
            // password is saved if Haslo_Chk is null or empty. A failed check changes nothing
            // here. When not locked, the entered password is saved, and this handler does not call
            // ZablokujEdycje.
            Optima.Common.View.WinForms.Analizy.ZabezpieczenieEdycjiAnalizyView zk = sender as Optima.Common.View.WinForms.Analizy.ZabezpieczenieEdycjiAnalizyView;
            if (zabezpieczony)
            {
                //Ściągnięcie ochrony
                if (edycjaPresenter.SprawdzHaslo(wydruk.Haslo, wydruk.Haslo_Chk, zk.Haslo))
                {
                    KontrolkiEdycyjne();
                    if (wydruk.Haslo_Chk == "" || wydruk.Haslo_Chk == null)
                    {
                        edycjaPresenter.ZapiszHaslo(zk.Haslo);
                    }
                }
            }
            else
            {
                //Ustawienie ochrony
                edycjaPresenter.ZapiszHaslo(zk.Haslo);
            }
        }
        #endregion Zabezpiecz

        #region override

        /// <summary>
        /// Wykonuje zapis wydruku
        /// </summary>
        protected void zapiszWydruk()
        {
            // All saving goes through the presenter; OnSave calls this only after its own checks
            // pass.
            edycjaPresenter.ZapiszWydruk();
        }

        /// <summary>
        /// Obsługa OnSave
        /// </summary>
        /// <param name="requestClose"></param>
        protected override bool OnSave(bool requestClose)
        {
            // bn marks an empty name and dl an empty definition. If either is set the save stops
            // with a beep and returns false; the name wins when both are empty. For example, an
            // empty name with definition "x" selects page 0 and focuses uxNazwa.
            Boolean bn = false;
            Boolean dl = false;
            if (wydruk.Nazwa.Length < 1)
            {
                bn = true;
            }
            if (wydruk.Definicja.Length < 1)
            {
                dl = true;
            }

            if (bn || dl)
            {
                System.Media.SystemSounds.Beep.Play();
                if (bn)
                {
                    uxTabControl.SelectedTabPageIndex = 0;
                    this.uxNazwa.Focus();
                }
                else
                {
                    uxTabControl.SelectedTabPageIndex = 1;
                    this.uxDefinicja.Focus();
                }
                return false;
            }
            else
            {
                // Two known message IDs are shown to the user and return false. Any other
                // OptimaMessageException is rethrown, and other exception types pass through
                // untouched. base.OnSave runs only after a successful save.
                try
                {
                    zapiszWydruk();
                }
                catch (OptimaMessageException ex)
                {
                    if (ex.MessageId == OptimaMessageId.EdycjaWydrukuUnikalnaLiczbaPorzadkowa)
                    {
                        System.Media.SystemSounds.Beep.Play();
                        ViewManager.ShowMessage(OptimaMessageId.EdycjaWydrukuUnikalnaLiczbaPorzadkowa);
                        return false;
                    }
                    else if (ex.MessageId == OptimaMessageId.ErrorIncorrectPacketLocation)
                    {
                        System.Media.SystemSounds.Beep.Play();
                        ViewManager.ShowMessage(OptimaMessageId.ErrorIncorrectPacketLocation);
                        return false;
                    }
                    throw;
                }
                return base.OnSave(requestClose);
            }
        }

        #endregion override

        #region others

        /// <summary>
        /// Napełnia pole edytowanym obiektem
        /// </summary>
        private void WypelnijParametryDynamiczne()
        {
            //*******************
            // Struktura directory
            //*******************
            DataTable dt = new DataTable("DynamicParameterTable");

            // The id column is unique and becomes the primary key, so every row needs a distinct
            // id. Wartosc matches the FieldName of the grid's value column.
            DataColumn dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.Int32");
            dc.ColumnName = "id";
            dc.Unique = true;
            dt.Columns.Add(dc);

            DataColumn dca = new DataColumn();
            dca.DataType = System.Type.GetType("System.String");
            dca.ColumnName = "Nazwa";
            dca.Caption = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Kolumna_Nazwa;
            dt.Columns.Add(dca);

            DataColumn dcb = new DataColumn();
            dcb.DataType = System.Type.GetType("System.String");
            dcb.ColumnName = "Typ";
            dcb.Caption = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Kolumna_Typ;
            dt.Columns.Add(dcb);

            DataColumn dcc = new DataColumn();
            dcc.DataType = System.Type.GetType("System.String");
            dcc.ColumnName = "Wartosc";
            dcc.Caption = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Kolumna_Wartość;
            dt.Columns.Add(dcc);

            DataColumn[] dcd = new DataColumn[1];
            dcd[0] = dt.Columns["id"];
            dt.PrimaryKey = dcd;



            DataRow dr;
            int index = 0;
            IDictionary<string, DynamicParameter> allParams;
            // The getter is wrapped because reading the parameters can throw. On failure a warning
            // is shown, and the grid gets a single row with id 0 and the message as its value, for
            // example "- msg -".
            try
            {
                allParams = wydruk.ParametryDynamiczne;
            }
            catch (Exception exe)
            {
                this.ViewManager.ShowMessage(MessageType.Warning, String.Format(Optima.Common.View.WinForms.Properties.Wydruki_Resources.Błąd_wczytywania_parametrów_dynamicznych_definicji, exe.Message));
                dr = dt.NewRow();
                dr["id"] = 0;
                dr["Nazwa"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources._błąd_odczytu_;
                dr["Typ"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources._brak_;
                dr["Wartosc"] = "- " + exe.Message + " -";
                dt.Rows.Add(dr);
                opSublistGrid1.DataSource = dt;
                return;
            }
            // Parameters whose ControlType is None are skipped, and index grows only when a row is
            // added, so ids run from 0 without gaps. For example, with three parameters and the
            // middle one skipped, the ids are 0 and 1. A value type outside the listed cases also
            // adds no row.
            foreach (KeyValuePair<string, DynamicParameter> pair in allParams)
            {
                dr = dt.NewRow();
                // Parameters without a control are not listed.
                if (pair.Value.ControlType == DynamicParameterControlType.None)
                    continue;

                // String form of Value, or "" when it is null. It is used for the decimal,
                // integer, None and text cases; the other cases read the typed properties instead.
                String value = "";
                if (pair.Value.Value != null)
                    value = pair.Value.Value.ToString();

                switch (pair.Value.ValueType) 
                {
                    case DynamicParameterValueType.Boolean:
                        dr["id"] = index;
                        dr["Nazwa"] = pair.Value.Name;
                        dr["Typ"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Zmienna_logiczna;
                        dr["Wartosc"] = pair.Value.BooleanValue.ToString();
                        dt.Rows.Add(dr);
                        index++;
                        break;
                    case DynamicParameterValueType.Complex:
                        dr["id"] = index;
                        dr["Nazwa"] = pair.Value.Name;
                        dr["Typ"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.LookUp;
                        dr["Wartosc"] = pair.Value.ComplexValueCode.ToString();
                        dt.Rows.Add(dr);
                        index++;
                        break;
                    case DynamicParameterValueType.DateTime:
                        dr["id"] = index;
                        dr["Nazwa"] = pair.Value.Name;
                        dr["Typ"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Data;
                        dr["Wartosc"] = pair.Value.DateTimeValue.ToString();
                        dt.Rows.Add(dr);
                        index++;
                        break;
                    case DynamicParameterValueType.DecimalNumber:
                        dr["id"] = index;
                        dr["Nazwa"] = pair.Value.Name;
                        dr["Typ"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Liczba_rzeczywista;
                        dr["Wartosc"] = value;
                        dt.Rows.Add(dr);
                        index++;
                        break;
                    case DynamicParameterValueType.IntegerNumber:
                        dr["id"] = index;
                        dr["Nazwa"] = pair.Value.Name;
                        dr["Typ"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Liczba_calkowita;
                        dr["Wartosc"] = value;
                        dt.Rows.Add(dr);
                        index++;
                        break;
                    case DynamicParameterValueType.None:
                        dr["id"] = index;
                        dr["Nazwa"] = pair.Value.Name;
                        dr["Typ"] = "---";
                        dr["Wartosc"] = value;
                        dt.Rows.Add(dr);
                        index++;
                        break;
                    case DynamicParameterValueType.Text:
                        dr["id"] = index;
                        dr["Nazwa"] = pair.Value.Name;
                        dr["Typ"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Tekst;
                        dr["Wartosc"] = value;
                        dt.Rows.Add(dr);
                        index++;
                        break;
                    case DynamicParameterValueType.Date:
                        dr["id"] = index;
                        dr["Nazwa"] = pair.Value.Name;
                        dr["Typ"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Tekst;
                        dr["Wartosc"] = pair.Value.DateTimeValue.ToString();
                        dt.Rows.Add(dr);
                        index++;
                        break;
                    case DynamicParameterValueType.Time:
                        dr["id"] = index;
                        dr["Nazwa"] = pair.Value.Name;
                        dr["Typ"] = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Tekst;
                        DateTime t = pair.Value.DateTimeValue;
                        // The parts are not zero-padded. For example, 09:05:07 becomes "9:5:7".
                        dr["Wartosc"] = String.Format("{0}:{1}:{2}", t.Hour, t.Minute, t.Second);
                        dt.Rows.Add(dr);
                        index++;
                        break;
                    default:
                        break;
                }
            }

            // Bound only after every row is added, once per call.
            opSublistGrid1.DataSource = dt;
        }
        #endregion others


        #endregion events

        #region designer

        /// <summary>
        /// Zwolnienie zasobów
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The call manager and the component container are released only when disposing is
            // true; base.Dispose always runs afterwards.
            if (disposing && callManager != null)
            {
                ((IDisposable)callManager).Dispose();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control and applies the localized resources. It lays out five pages:
        /// general settings, definition, information, a dynamic variable tree and a dynamic
        /// parameter grid. It also wires the selection, file dialog, button, definition focus and
        /// validation, and hide-definition handlers; the type choice handler is attached later in
        /// ladujDane. The tree and the grid are made non-editable.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(EdycjaFunkcjiView));
            this.uxTabControl = new OpTabControl();
            this.uxTabPage1 = new OpTabPage();
            this.uxDaneFirmyJednostkaSamorzadowa = new OpCheckBox();
            this.uxOdswiezDanePoWykonaniu = new OpCheckBox();
            this.opGroup2 = new OpGroup();
            this.uxZaznaczenia = new OpRadioGroup();
            this.opRadioGroupItem3 = new OpRadioGroupItem();
            this.opRadioGroupItem4 = new OpRadioGroupItem();
            this.opRadioGroupItem5 = new OpRadioGroupItem();
            this.opGroup1 = new OpGroup();
            this.uxTypWydruku = new OpRadioGroup();
            this.opRadioGroupItem1 = new OpRadioGroupItem();
            this.opRadioGroupItem2 = new OpRadioGroupItem();
            this.opNewRadioGroup1 = new OpNewRadioGroup();
            this.uxDrukarkaDomyslna = new OpDropDown();
            this.uxEco = new OpCheckBox();
            this.opLabel5 = new OpLabel();
            this.uxDrukarkaDomyslnaLabel = new OpLabel();
            this.uxIloscKopiWydruku = new OpSpin();
            this.uxSortujKopie = new OpCheckBox();
            this.uxSeryjny = new OpCheckBox();
            this.uxTabelaKolejki = new OpCheckBox();
            this.opLabel3 = new OpLabel();
            this.uxIdZrodla = new OpTextBox();
            this.uxStandardowy = new OpCheckBox();
            this.opLabel2 = new OpLabel();
            this.uxIdWydruku = new OpTextBox();
            this.uxNazwa = new OpTextBox();
            this.uxNazwa_Label = new OpLabel();
            this.uxTabPage2 = new OpTabPage();
            this.uxDlugosc = new OpTextBox();
            this.uxWyczyscDefinicje = new OpButton();
            this.uxEdycjaDefinicji = new OpButton();
            this.uxImportDefinicji = new OpButton();
            this.uxExportDefinicji = new OpButton();
            this.uxKompresuj = new OpCheckBox();
            this.uxUkryjDefinicje = new OpCheckBox();
            this.uxDefinicja = new OpTextArea();
            this.uxTabPage3 = new OpTabPage();
            this.opLabel11 = new OpLabel();
            this.uxPodlaczenia = new OpTextArea();
            this.uxUtworzono = new OpTextBox();
            this.uxModyfikacja = new OpTextBox();
            this.uxModyfikacja_Label = new OpLabel();
            this.uxUtworzono_Label = new OpLabel();
            this.uxOpis_Label = new OpLabel();
            this.uxOpis = new OpTextArea();
            this.uxAutor = new OpTextBox();
            this.uxWersja = new OpTextBox();
            this.uxWersja_Label = new OpLabel();
            this.uxAutor_Label = new OpLabel();
            this.opTabPage1 = new OpTabPage();
            this.uxZmienneDynamiczne_Label1 = new OpLabel();
            this.uxZmienneDynamiczne = new OpTreeList();
            this.uxParametryNazwa_Kol = new OpTreeListColumn();
            this.uxParametryTyp_Kol = new OpTreeListColumn();
            this.uxParametryWartosc_Kol = new OpTreeListColumn();
            this.opTabPage2 = new OpTabPage();
            this.opSublistGrid1 = new OpSublistGrid();
            this.opGridSublistView1 = new OpGridSublistView();
            this.opGridColumn2 = new OpGridColumn();
            this.opGridColumn3 = new OpGridColumn();
            this.opGridColumn4 = new OpGridColumn();
            this.uxTest = new OpButton();
            this.uxZabezpiecz = new OpButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).BeginInit();
            this.uxTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).BeginInit();
            this.uxTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDaneFirmyJednostkaSamorzadowa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDaneFirmyJednostkaSamorzadowa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOdswiezDanePoWykonaniu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOdswiezDanePoWykonaniu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGroup2)).BeginInit();
            this.opGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxZaznaczenia.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGroup1)).BeginInit();
            this.opGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTypWydruku.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opNewRadioGroup1)).BeginInit();
            this.opNewRadioGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukarkaDomyslna.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEco)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEco.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIloscKopiWydruku.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSortujKopie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSortujKopie.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeryjny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeryjny.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabelaKolejki)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabelaKolejki.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdZrodla.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdWydruku.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).BeginInit();
            this.uxTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDlugosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKompresuj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKompresuj.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUkryjDefinicje)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUkryjDefinicje.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDefinicja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage3)).BeginInit();
            this.uxTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczenia.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUtworzono.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModyfikacja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpis.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWersja.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabPage1)).BeginInit();
            this.opTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxZmienneDynamiczne)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabPage2)).BeginInit();
            this.opTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opSublistGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGridSublistView1)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Visible = false;
            // 
            // uxStandardRibbonPageGroup
            // 
            this.uxStandardRibbonPageGroup.Visible = false;
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxOdswiezDanePoWykonaniu, resources.GetString("uxOdswiezDanePoWykonaniu.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPodlaczenia, resources.GetString("uxPodlaczenia.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxTabControl
            // 
            resources.ApplyResources(this.uxTabControl, "uxTabControl");
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedTabPage = this.uxTabPage1;
            this.uxTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxTabPage1,
            this.uxTabPage2,
            this.uxTabPage3,
            this.opTabPage1,
            this.opTabPage2});
            // 
            // uxTabPage1
            // 
            this.uxTabPage1.Controls.Add(this.uxDaneFirmyJednostkaSamorzadowa);
            this.uxTabPage1.Controls.Add(this.uxOdswiezDanePoWykonaniu);
            this.uxTabPage1.Controls.Add(this.opGroup2);
            this.uxTabPage1.Controls.Add(this.opGroup1);
            this.uxTabPage1.Controls.Add(this.opNewRadioGroup1);
            this.uxTabPage1.Controls.Add(this.uxSeryjny);
            this.uxTabPage1.Controls.Add(this.uxTabelaKolejki);
            this.uxTabPage1.Controls.Add(this.opLabel3);
            this.uxTabPage1.Controls.Add(this.uxIdZrodla);
            this.uxTabPage1.Controls.Add(this.uxStandardowy);
            this.uxTabPage1.Controls.Add(this.opLabel2);
            this.uxTabPage1.Controls.Add(this.uxIdWydruku);
            this.uxTabPage1.Controls.Add(this.uxNazwa);
            this.uxTabPage1.Controls.Add(this.uxNazwa_Label);
            resources.ApplyResources(this.uxTabPage1, "uxTabPage1");
            this.uxTabPage1.Name = "uxTabPage1";
            // 
            // uxDaneFirmyJednostkaSamorzadowa
            // 
            resources.ApplyResources(this.uxDaneFirmyJednostkaSamorzadowa, "uxDaneFirmyJednostkaSamorzadowa");
            this.uxDaneFirmyJednostkaSamorzadowa.Name = "uxDaneFirmyJednostkaSamorzadowa";
            this.uxDaneFirmyJednostkaSamorzadowa.Properties.AutoWidth = true;
            this.uxDaneFirmyJednostkaSamorzadowa.Properties.Caption = resources.GetString("uxDaneFirmyJednostkaSamorzadowa.Properties.Caption");
            // 
            // uxOdswiezDanePoWykonaniu
            // 
            resources.ApplyResources(this.uxOdswiezDanePoWykonaniu, "uxOdswiezDanePoWykonaniu");
            this.uxOdswiezDanePoWykonaniu.Name = "uxOdswiezDanePoWykonaniu";
            this.uxOdswiezDanePoWykonaniu.Properties.Caption = resources.GetString("uxOdswiezDanePoWykonaniu.Properties.Caption");
            // 
            // opGroup2
            // 
            resources.ApplyResources(this.opGroup2, "opGroup2");
            this.opGroup2.CollapsingEnabled = false;
            this.opGroup2.Controls.Add(this.uxZaznaczenia);
            this.opGroup2.Name = "opGroup2";
            // 
            // uxZaznaczenia
            // 
            resources.ApplyResources(this.uxZaznaczenia, "uxZaznaczenia");
            this.uxZaznaczenia.Name = "uxZaznaczenia";
            this.uxZaznaczenia.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.uxZaznaczenia.Properties.Appearance.Options.UseBackColor = true;
            this.uxZaznaczenia.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.opRadioGroupItem3,
            this.opRadioGroupItem4,
            this.opRadioGroupItem5});
            this.uxZaznaczenia.SelectedIndexChanged += new System.EventHandler(this.uxZaznaczenia_SelectedIndexChanged);
            // 
            // opRadioGroupItem3
            // 
            resources.ApplyResources(this.opRadioGroupItem3, "opRadioGroupItem3");
            // 
            // opRadioGroupItem4
            // 
            resources.ApplyResources(this.opRadioGroupItem4, "opRadioGroupItem4");
            // 
            // opRadioGroupItem5
            // 
            resources.ApplyResources(this.opRadioGroupItem5, "opRadioGroupItem5");
            // 
            // opGroup1
            // 
            resources.ApplyResources(this.opGroup1, "opGroup1");
            this.opGroup1.CollapsingEnabled = false;
            this.opGroup1.Controls.Add(this.uxTypWydruku);
            this.opGroup1.Name = "opGroup1";
            // 
            // uxTypWydruku
            // 
            resources.ApplyResources(this.uxTypWydruku, "uxTypWydruku");
            this.uxTypWydruku.Name = "uxTypWydruku";
            this.uxTypWydruku.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.uxTypWydruku.Properties.Appearance.Options.UseBackColor = true;
            this.uxTypWydruku.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.opRadioGroupItem1,
            this.opRadioGroupItem2});
            // 
            // opRadioGroupItem1
            // 
            resources.ApplyResources(this.opRadioGroupItem1, "opRadioGroupItem1");
            // 
            // opRadioGroupItem2
            // 
            resources.ApplyResources(this.opRadioGroupItem2, "opRadioGroupItem2");
            // 
            // opNewRadioGroup1
            // 
            resources.ApplyResources(this.opNewRadioGroup1, "opNewRadioGroup1");
            this.opNewRadioGroup1.CollapsingEnabled = false;
            this.opNewRadioGroup1.Controls.Add(this.uxDrukarkaDomyslna);
            this.opNewRadioGroup1.Controls.Add(this.uxEco);
            this.opNewRadioGroup1.Controls.Add(this.opLabel5);
            this.opNewRadioGroup1.Controls.Add(this.uxDrukarkaDomyslnaLabel);
            this.opNewRadioGroup1.Controls.Add(this.uxIloscKopiWydruku);
            this.opNewRadioGroup1.Controls.Add(this.uxSortujKopie);
            this.opNewRadioGroup1.Name = "opNewRadioGroup1";
            // 
            // uxDrukarkaDomyslna
            // 
            resources.ApplyResources(this.uxDrukarkaDomyslna, "uxDrukarkaDomyslna");
            this.uxDrukarkaDomyslna.MenuManager = this.uxRibbon;
            this.uxDrukarkaDomyslna.Name = "uxDrukarkaDomyslna";
            this.uxDrukarkaDomyslna.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDrukarkaDomyslna.Properties.Buttons"))))});
            // 
            // uxEco
            // 
            resources.ApplyResources(this.uxEco, "uxEco");
            this.uxEco.MenuManager = this.uxRibbon;
            this.uxEco.Name = "uxEco";
            this.uxEco.Properties.Caption = resources.GetString("uxEco.Properties.Caption");
            // 
            // opLabel5
            // 
            resources.ApplyResources(this.opLabel5, "opLabel5");
            this.opLabel5.Name = "opLabel5";
            // 
            // uxDrukarkaDomyslnaLabel
            // 
            resources.ApplyResources(this.uxDrukarkaDomyslnaLabel, "uxDrukarkaDomyslnaLabel");
            this.uxDrukarkaDomyslnaLabel.Name = "uxDrukarkaDomyslnaLabel";
            // 
            // uxIloscKopiWydruku
            // 
            resources.ApplyResources(this.uxIloscKopiWydruku, "uxIloscKopiWydruku");
            this.uxIloscKopiWydruku.MenuManager = this.uxRibbon;
            this.uxIloscKopiWydruku.Name = "uxIloscKopiWydruku";
            this.uxIloscKopiWydruku.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxIloscKopiWydruku.Properties.IsFloatValue = false;
            this.uxIloscKopiWydruku.Properties.Mask.EditMask = resources.GetString("uxIloscKopiWydruku.Properties.Mask.EditMask");
            // 
            // uxSortujKopie
            // 
            resources.ApplyResources(this.uxSortujKopie, "uxSortujKopie");
            this.uxSortujKopie.Name = "uxSortujKopie";
            this.uxSortujKopie.Properties.Caption = resources.GetString("uxSortujKopie.Properties.Caption");
            // 
            // uxSeryjny
            // 
            resources.ApplyResources(this.uxSeryjny, "uxSeryjny");
            this.uxSeryjny.Name = "uxSeryjny";
            this.uxSeryjny.Properties.Caption = resources.GetString("uxSeryjny.Properties.Caption");
            // 
            // uxTabelaKolejki
            // 
            resources.ApplyResources(this.uxTabelaKolejki, "uxTabelaKolejki");
            this.uxTabelaKolejki.Name = "uxTabelaKolejki";
            this.uxTabelaKolejki.Properties.Caption = resources.GetString("uxTabelaKolejki.Properties.Caption");
            // 
            // opLabel3
            // 
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // uxIdZrodla
            // 
            resources.ApplyResources(this.uxIdZrodla, "uxIdZrodla");
            this.uxIdZrodla.MenuManager = this.uxRibbon;
            this.uxIdZrodla.Name = "uxIdZrodla";
            this.uxIdZrodla.Properties.ReadOnly = true;
            // 
            // uxStandardowy
            // 
            resources.ApplyResources(this.uxStandardowy, "uxStandardowy");
            this.uxStandardowy.Name = "uxStandardowy";
            this.uxStandardowy.Properties.Caption = resources.GetString("uxStandardowy.Properties.Caption");
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // uxIdWydruku
            // 
            resources.ApplyResources(this.uxIdWydruku, "uxIdWydruku");
            this.uxIdWydruku.MenuManager = this.uxRibbon;
            this.uxIdWydruku.Name = "uxIdWydruku";
            this.uxIdWydruku.Properties.ReadOnly = true;
            // 
            // uxNazwa
            // 
            resources.ApplyResources(this.uxNazwa, "uxNazwa");
            this.uxNazwa.MenuManager = this.uxRibbon;
            this.uxNazwa.Name = "uxNazwa";
            // 
            // uxNazwa_Label
            // 
            this.uxNazwa_Label.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxNazwa_Label.Appearance.Font")));
            this.uxNazwa_Label.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxNazwa_Label, "uxNazwa_Label");
            this.uxNazwa_Label.Name = "uxNazwa_Label";
            // 
            // uxTabPage2
            // 
            this.uxTabPage2.Controls.Add(this.uxDlugosc);
            this.uxTabPage2.Controls.Add(this.uxWyczyscDefinicje);
            this.uxTabPage2.Controls.Add(this.uxEdycjaDefinicji);
            this.uxTabPage2.Controls.Add(this.uxImportDefinicji);
            this.uxTabPage2.Controls.Add(this.uxExportDefinicji);
            this.uxTabPage2.Controls.Add(this.uxKompresuj);
            this.uxTabPage2.Controls.Add(this.uxUkryjDefinicje);
            this.uxTabPage2.Controls.Add(this.uxDefinicja);
            resources.ApplyResources(this.uxTabPage2, "uxTabPage2");
            this.uxTabPage2.Name = "uxTabPage2";
            // 
            // uxDlugosc
            // 
            resources.ApplyResources(this.uxDlugosc, "uxDlugosc");
            this.uxDlugosc.MenuManager = this.uxRibbon;
            this.uxDlugosc.Name = "uxDlugosc";
            this.uxDlugosc.Properties.ReadOnly = true;
            // 
            // uxWyczyscDefinicje
            // 
            resources.ApplyResources(this.uxWyczyscDefinicje, "uxWyczyscDefinicje");
            this.uxWyczyscDefinicje.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxWyczyscDefinicje.ImageOptions.Image")));
            this.uxWyczyscDefinicje.Name = "uxWyczyscDefinicje";
            this.uxWyczyscDefinicje.Click += new System.EventHandler(this.uxWyczyscDefinicje_Click);
            // 
            // uxEdycjaDefinicji
            // 
            resources.ApplyResources(this.uxEdycjaDefinicji, "uxEdycjaDefinicji");
            this.uxEdycjaDefinicji.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEdycjaDefinicji.ImageOptions.Image")));
            this.uxEdycjaDefinicji.Name = "uxEdycjaDefinicji";
            this.uxEdycjaDefinicji.Click += new System.EventHandler(this.uxEdycjaDefinicji_Click);
            // 
            // uxImportDefinicji
            // 
            resources.ApplyResources(this.uxImportDefinicji, "uxImportDefinicji");
            this.uxImportDefinicji.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxImportDefinicji.ImageOptions.Image")));
            this.uxImportDefinicji.Name = "uxImportDefinicji";
            this.uxImportDefinicji.Click += new System.EventHandler(this.uxImportDefinicji_Click);
            // 
            // uxExportDefinicji
            // 
            resources.ApplyResources(this.uxExportDefinicji, "uxExportDefinicji");
            this.uxExportDefinicji.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxExportDefinicji.ImageOptions.Image")));
            this.uxExportDefinicji.Name = "uxExportDefinicji";
            this.uxExportDefinicji.Click += new System.EventHandler(this.uxExportDefinicji_Click);
            // 
            // uxKompresuj
            // 
            resources.ApplyResources(this.uxKompresuj, "uxKompresuj");
            this.uxKompresuj.Name = "uxKompresuj";
            this.uxKompresuj.Properties.Caption = resources.GetString("uxKompresuj.Properties.Caption");
            // 
            // uxUkryjDefinicje
            // 
            resources.ApplyResources(this.uxUkryjDefinicje, "uxUkryjDefinicje");
            this.uxUkryjDefinicje.Name = "uxUkryjDefinicje";
            this.uxUkryjDefinicje.Properties.Caption = resources.GetString("uxUkryjDefinicje.Properties.Caption");
            this.uxUkryjDefinicje.CheckedChanged += new System.EventHandler(this.uxUkryjDefinicje_CheckedChanged);
            // 
            // uxDefinicja
            // 
            resources.ApplyResources(this.uxDefinicja, "uxDefinicja");
            this.uxDefinicja.MenuManager = this.uxRibbon;
            this.uxDefinicja.Name = "uxDefinicja";
            this.uxDefinicja.GotFocus += new System.EventHandler(this.uxDefinicja_GotFocus);
            this.uxDefinicja.Validated += new System.EventHandler(this.uxDefinicja_Validated);
            // 
            // uxTabPage3
            // 
            this.uxTabPage3.Controls.Add(this.opLabel11);
            this.uxTabPage3.Controls.Add(this.uxPodlaczenia);
            this.uxTabPage3.Controls.Add(this.uxUtworzono);
            this.uxTabPage3.Controls.Add(this.uxModyfikacja);
            this.uxTabPage3.Controls.Add(this.uxModyfikacja_Label);
            this.uxTabPage3.Controls.Add(this.uxUtworzono_Label);
            this.uxTabPage3.Controls.Add(this.uxOpis_Label);
            this.uxTabPage3.Controls.Add(this.uxOpis);
            this.uxTabPage3.Controls.Add(this.uxAutor);
            this.uxTabPage3.Controls.Add(this.uxWersja);
            this.uxTabPage3.Controls.Add(this.uxWersja_Label);
            this.uxTabPage3.Controls.Add(this.uxAutor_Label);
            resources.ApplyResources(this.uxTabPage3, "uxTabPage3");
            this.uxTabPage3.Name = "uxTabPage3";
            // 
            // opLabel11
            // 
            resources.ApplyResources(this.opLabel11, "opLabel11");
            this.opLabel11.Name = "opLabel11";
            // 
            // uxPodlaczenia
            // 
            resources.ApplyResources(this.uxPodlaczenia, "uxPodlaczenia");
            this.uxPodlaczenia.MenuManager = this.uxRibbon;
            this.uxPodlaczenia.Name = "uxPodlaczenia";
            this.uxPodlaczenia.Properties.ReadOnly = true;
            // 
            // uxUtworzono
            // 
            resources.ApplyResources(this.uxUtworzono, "uxUtworzono");
            this.uxUtworzono.MenuManager = this.uxRibbon;
            this.uxUtworzono.Name = "uxUtworzono";
            this.uxUtworzono.Properties.ReadOnly = true;
            // 
            // uxModyfikacja
            // 
            resources.ApplyResources(this.uxModyfikacja, "uxModyfikacja");
            this.uxModyfikacja.MenuManager = this.uxRibbon;
            this.uxModyfikacja.Name = "uxModyfikacja";
            this.uxModyfikacja.Properties.ReadOnly = true;
            // 
            // uxModyfikacja_Label
            // 
            resources.ApplyResources(this.uxModyfikacja_Label, "uxModyfikacja_Label");
            this.uxModyfikacja_Label.Name = "uxModyfikacja_Label";
            // 
            // uxUtworzono_Label
            // 
            resources.ApplyResources(this.uxUtworzono_Label, "uxUtworzono_Label");
            this.uxUtworzono_Label.Name = "uxUtworzono_Label";
            // 
            // uxOpis_Label
            // 
            resources.ApplyResources(this.uxOpis_Label, "uxOpis_Label");
            this.uxOpis_Label.Name = "uxOpis_Label";
            // 
            // uxOpis
            // 
            resources.ApplyResources(this.uxOpis, "uxOpis");
            this.uxOpis.MenuManager = this.uxRibbon;
            this.uxOpis.Name = "uxOpis";
            // 
            // uxAutor
            // 
            resources.ApplyResources(this.uxAutor, "uxAutor");
            this.uxAutor.MenuManager = this.uxRibbon;
            this.uxAutor.Name = "uxAutor";
            // 
            // uxWersja
            // 
            resources.ApplyResources(this.uxWersja, "uxWersja");
            this.uxWersja.MenuManager = this.uxRibbon;
            this.uxWersja.Name = "uxWersja";
            // 
            // uxWersja_Label
            // 
            resources.ApplyResources(this.uxWersja_Label, "uxWersja_Label");
            this.uxWersja_Label.Name = "uxWersja_Label";
            // 
            // uxAutor_Label
            // 
            resources.ApplyResources(this.uxAutor_Label, "uxAutor_Label");
            this.uxAutor_Label.Name = "uxAutor_Label";
            // 
            // opTabPage1
            // 
            this.opTabPage1.Controls.Add(this.uxZmienneDynamiczne_Label1);
            this.opTabPage1.Controls.Add(this.uxZmienneDynamiczne);
            this.opTabPage1.Name = "opTabPage1";
            resources.ApplyResources(this.opTabPage1, "opTabPage1");
            // 
            // uxZmienneDynamiczne_Label1
            // 
            resources.ApplyResources(this.uxZmienneDynamiczne_Label1, "uxZmienneDynamiczne_Label1");
            this.uxZmienneDynamiczne_Label1.Name = "uxZmienneDynamiczne_Label1";
            // 
            // uxZmienneDynamiczne
            // 
            resources.ApplyResources(this.uxZmienneDynamiczne, "uxZmienneDynamiczne");
            this.uxZmienneDynamiczne.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.uxParametryNazwa_Kol,
            this.uxParametryTyp_Kol,
            this.uxParametryWartosc_Kol});
            this.uxZmienneDynamiczne.ContainerControl = this;
            this.uxZmienneDynamiczne.FocusedNodeIsDirty = false;
            this.uxZmienneDynamiczne.Name = "uxZmienneDynamiczne";
            this.uxZmienneDynamiczne.OptionsBehavior.AllowAcceptItems = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowAddItems = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowAddSerial = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowCloneItems = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowDeleteItems = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowEditItems = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowItemPreview = false;
            this.uxZmienneDynamiczne.OptionsBehavior.AllowSelectItems = false;
            this.uxZmienneDynamiczne.OptionsBehavior.Editable = false;
            // 
            // uxParametryNazwa_Kol
            // 
            resources.ApplyResources(this.uxParametryNazwa_Kol, "uxParametryNazwa_Kol");
            this.uxParametryNazwa_Kol.FieldName = "Nazwa";
            this.uxParametryNazwa_Kol.Name = "uxParametryNazwa_Kol";
            this.uxParametryNazwa_Kol.OptionsColumn.AllowMoveToCustomizationForm = false;
            // 
            // uxParametryTyp_Kol
            // 
            resources.ApplyResources(this.uxParametryTyp_Kol, "uxParametryTyp_Kol");
            this.uxParametryTyp_Kol.FieldName = "Typ";
            this.uxParametryTyp_Kol.Name = "uxParametryTyp_Kol";
            // 
            // uxParametryWartosc_Kol
            // 
            resources.ApplyResources(this.uxParametryWartosc_Kol, "uxParametryWartosc_Kol");
            this.uxParametryWartosc_Kol.FieldName = "Wartość";
            this.uxParametryWartosc_Kol.Name = "uxParametryWartosc_Kol";
            // 
            // opTabPage2
            // 
            this.opTabPage2.Controls.Add(this.opSublistGrid1);
            this.opTabPage2.Name = "opTabPage2";
            resources.ApplyResources(this.opTabPage2, "opTabPage2");
            // 
            // opSublistGrid1
            // 
            resources.ApplyResources(this.opSublistGrid1, "opSublistGrid1");
            this.opSublistGrid1.ContainerControl = this;
            this.opSublistGrid1.MainView = this.opGridSublistView1;
            this.opSublistGrid1.MenuManager = this.uxRibbon;
            this.opSublistGrid1.Name = "opSublistGrid1";
            this.opSublistGrid1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.opGridSublistView1});
            // 
            // opGridSublistView1
            // 
            this.opGridSublistView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.opGridColumn2,
            this.opGridColumn3,
            this.opGridColumn4});
            this.opGridSublistView1.GridControl = this.opSublistGrid1;
            this.opGridSublistView1.Name = "opGridSublistView1";
            this.opGridSublistView1.OptionsBehavior.AllowAcceptRows = false;
            this.opGridSublistView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.opGridSublistView1.OptionsBehavior.AllowAddSerial = false;
            this.opGridSublistView1.OptionsBehavior.AllowCloneRows = false;
            this.opGridSublistView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.opGridSublistView1.OptionsBehavior.AllowEditRows = false;
            this.opGridSublistView1.OptionsBehavior.AllowRowPreview = false;
            this.opGridSublistView1.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            // 
            // opGridColumn2
            // 
            resources.ApplyResources(this.opGridColumn2, "opGridColumn2");
            this.opGridColumn2.FieldName = "Nazwa";
            this.opGridColumn2.Name = "opGridColumn2";
            // 
            // opGridColumn3
            // 
            resources.ApplyResources(this.opGridColumn3, "opGridColumn3");
            this.opGridColumn3.FieldName = "Typ";
            this.opGridColumn3.Name = "opGridColumn3";
            // 
            // opGridColumn4
            // 
            resources.ApplyResources(this.opGridColumn4, "opGridColumn4");
            this.opGridColumn4.FieldName = "Wartosc";
            this.opGridColumn4.Name = "opGridColumn4";
            // 
            // uxTest
            // 
            resources.ApplyResources(this.uxTest, "uxTest");
            this.uxTest.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxTest.ImageOptions.Image")));
            this.uxTest.Name = "uxTest";
            this.uxTest.Click += new System.EventHandler(this.uxTest_Click);
            // 
            // uxZabezpiecz
            // 
            resources.ApplyResources(this.uxZabezpiecz, "uxZabezpiecz");
            this.uxZabezpiecz.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxZabezpiecz.ImageOptions.Image")));
            this.uxZabezpiecz.Name = "uxZabezpiecz";
            this.uxZabezpiecz.Click += new System.EventHandler(this.uxZabezpiecz_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // EdycjaFunkcjiView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxZabezpiecz);
            this.Controls.Add(this.uxTest);
            this.Controls.Add(this.uxTabControl);
            this.Name = "EdycjaFunkcjiView";
            this.Controls.SetChildIndex(this.uxTabControl, 0);
            this.Controls.SetChildIndex(this.uxTest, 0);
            this.Controls.SetChildIndex(this.uxZabezpiecz, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).EndInit();
            this.uxTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage1)).EndInit();
            this.uxTabPage1.ResumeLayout(false);
            this.uxTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDaneFirmyJednostkaSamorzadowa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDaneFirmyJednostkaSamorzadowa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOdswiezDanePoWykonaniu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOdswiezDanePoWykonaniu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGroup2)).EndInit();
            this.opGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxZaznaczenia.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGroup1)).EndInit();
            this.opGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTypWydruku.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opNewRadioGroup1)).EndInit();
            this.opNewRadioGroup1.ResumeLayout(false);
            this.opNewRadioGroup1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukarkaDomyslna.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEco.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxEco)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIloscKopiWydruku.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSortujKopie.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSortujKopie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeryjny.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeryjny)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabelaKolejki.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabelaKolejki)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdZrodla.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStandardowy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIdWydruku.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNazwa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage2)).EndInit();
            this.uxTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxDlugosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKompresuj.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKompresuj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUkryjDefinicje.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUkryjDefinicje)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDefinicja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPage3)).EndInit();
            this.uxTabPage3.ResumeLayout(false);
            this.uxTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodlaczenia.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUtworzono.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModyfikacja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOpis.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAutor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWersja.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabPage1)).EndInit();
            this.opTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxZmienneDynamiczne)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opTabPage2)).EndInit();
            this.opTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.opSublistGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGridSublistView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region implementations
        /// <summary>
        /// Forwards interface subscriptions to the form's own Shown event. These handlers therefore
        /// run inside base.OnShown, before the ZamknieteOkno check.
        /// </summary>
        event EventHandler IEditView.Shown
        {
            add
            {
                this.Shown += value;
            }
            remove
            {
                this.Shown -= value;
            }
        }

        /// <summary>
        /// Forwards interface subscriptions to the form's own Load event.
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

        /// <summary>
        /// Read-only view of the form's visibility through the interface.
        /// </summary>
        bool IView.Visible
        {
            get
            {
                return base.Visible;
            }
        }

        /// <summary>
        /// Goes through the normal Form close path, the same one OnShown uses when ZamknieteOkno is
        /// set.
        /// </summary>
        void IView.Close()
        {
            base.Close();
        }

        #endregion
    }
}
