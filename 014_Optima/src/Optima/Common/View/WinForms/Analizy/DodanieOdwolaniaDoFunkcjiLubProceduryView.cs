/*
 * A dialog that builds a call to a system function, or to a data-dictionary list, and splices it
 * into a host text. The caller passes the host text and its selection to ZaznaczonyTekst before
 * showing the form. If the selection is empty, PobierzOdwolanie and ZnajdzKoniecWywolania widen it
 * to the whole call under the caret. OnLoad then fills the dropdown and preselects that call,
 * splitting out its parameters. Edits to the function or the parameters rebuild the preview in
 * uxPodglad. The host reads TekstWyjsciowy and PozycjaKursora to apply the result. The parameter
 * box also has a context menu for nested inserts and text search.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms.Analizy
{
    [View(ViewId.DodanieOdwolaniaDoFunkcjiLubProceduryView)]
    [Procedure(ProcedureId.StworzenieKwerendy)]
    public partial class DodanieOdwolaniaDoFunkcjiLubProceduryView : OpEditForm, IDodanieOdwolaniaDoFunkcjiLubProceduryView, IWstawEdytujTekst
    {
        /// <summary>
        /// Created only by the full constructor; the parameterless constructor leaves it null.
        /// </summary>
        private DodanieOdwolaniaDoFunkcjiLubProceduryPresenter presenter;
        /// <summary>
        /// The call text found in the host selection. ZaznaczonyTekst sets it and InitializeView
        /// reads it on load to preselect the function and fill its parameters.
        /// </summary>
        private string wyrazenie = "";
        private IDictionary<string, DynamicVariable> zmienneDynamiczne;
        private IList<object> zaznaczenia;
        /// <summary>
        /// Chooses which list InitializeView loads: system functions when true, data-dictionary
        /// lists when false.
        /// </summary>
        bool czyFunkcjeSystemowe = false;
        /// <summary>
        /// When false, CreateContextMenu leaves out the menu item for inserting a dynamic-parameter
        /// reference.
        /// </summary>
        private bool czyWyswietlacOdwolanieDoParametruDynamicznego;
        /// <summary>
        /// The find settings last confirmed in the find dialog. They are kept for later searches,
        /// and for F3, while this form is open.
        /// </summary>
        private string tekstSzukany = "";
        private bool szukajWGore = false;
        private bool uwzgledniajWielkoscZnakow = false;
        /// <summary>
        /// Index of a pending search hit, or -1 when there is none. Szukaj sets it and Wywoluj
        /// consumes it.
        /// </summary>
        private int pozycja = -1;
        /// <summary>
        /// Set when a child editor has just written into uxParametry. The next OnActivated then
        /// only restores focus instead of applying a pending search hit.
        /// </summary>
        private bool wywoluj = false;
        /// <summary>
        /// Caret position that OnActivated restores; -1 means put the caret at 0.
        /// </summary>
        private int selectionStart = -1;
        private MenuItem znajdzNastepny = null;
        /// <summary>
        /// The host text and the range of it to replace. ZaznaczonyTekst sets these and
        /// TekstWyjsciowy and PozycjaKursora read them.
        /// </summary>
        private string s = "";
        private int selStart = 0;
        private int selLength = 0;

        /// <summary>
        /// Parameterless constructor that builds the controls and attaches no presenter.
        /// </summary>
        public DodanieOdwolaniaDoFunkcjiLubProceduryView()
        {
            InitializeComponent();
            presenter = null;
        }

        public DodanieOdwolaniaDoFunkcjiLubProceduryView(
            ViewContext context,
            bool czyFunkcjeSystemowe,
            IDictionary<string, DynamicVariable> zmienneDynamiczne,
            IList<object> zaznaczenia,
            bool czyWyswietlacOdwolanieDoParametruDynamicznego)
            : base(context)
        {
            // The event handlers are attached after InitializeComponent, so the designer's initial
            // values do not trigger a preview rebuild.
            InitializeComponent();
            presenter = new DodanieOdwolaniaDoFunkcjiLubProceduryPresenter(this);
            AttachPresenter(presenter);
            this.czyWyswietlacOdwolanieDoParametruDynamicznego = czyWyswietlacOdwolanieDoParametruDynamicznego;
            this.czyFunkcjeSystemowe = czyFunkcjeSystemowe;
            this.zaznaczenia = zaznaczenia;
            this.zmienneDynamiczne = zmienneDynamiczne;
            uxFunkcjeSystemowe.EditValueChanged += new EventHandler(uxFunkcjeSystemowe_EditValueChanged);
            uxParametry.TextChanged += new EventHandler(uxParametry_TextChanged);
        }

        /// <summary>
        /// Returns the index just past the parenthesis that closes the first opening parenthesis at
        /// or after poczatek, or source.Length if none closes it. Parentheses between single quotes
        /// are not counted. For "F('a)b')" from 0, the ')' at index 4 lies inside the quotes and is
        /// skipped, and the ')' at 7 balances, so it returns 8.
        /// </summary>
        public int ZnajdzKoniecWywolania(string source, int poczatek)
        {
            int i = poczatek;
            int licznikNawiasow = 0;
            int licznikZamknietychNawiasow = 0;
            bool literal = false;
            // The loop runs until at least one '(' has been seen and the open and close counts
            // match. Text before the first parenthesis is therefore skipped.
            while ((licznikNawiasow < 1 || licznikNawiasow != licznikZamknietychNawiasow) && i < source.Length)
            {
                if (!literal)
                {
                    if (source[i] == '(')
                        licznikNawiasow++;
                    if (source[i] == ')')
                        licznikZamknietychNawiasow++;
                }
                // The quote toggles after the parenthesis checks. A quote character itself never
                // counts as a parenthesis, so the order does not matter for it.
                if (source[i] == '\'')
                    literal = !literal;
                i++;
            }
            return i;
        }

        /// <summary>
        /// Parameter edits go through the same handler, so the preview always reflects both the
        /// function and its parameters.
        /// </summary>
        void uxParametry_TextChanged(object sender, EventArgs e)
        {
            uxFunkcjeSystemowe_EditValueChanged(sender, e);
        }

        /// <summary>
        /// Entries whose name ends in "()" take no arguments, so their parameters are cleared and
        /// locked. Otherwise the parameters become editable. The preview keeps the name up to the
        /// first '(' and wraps the current parameters. For "DateSQL(_Data)" with parameters
        /// "Now()", the preview is "DateSQL(Now())".
        /// </summary>
        void uxFunkcjeSystemowe_EditValueChanged(object sender, EventArgs e)
        {
            if (uxFunkcjeSystemowe.Text.EndsWith("()"))
            {
                uxParametry.Text = "";
                uxParametry.Properties.ReadOnly = true;
            }
            else
            {
                uxParametry.Properties.ReadOnly = false;
            }
            uxPodglad.Text = uxFunkcjeSystemowe.Text.Split('(')[0] + '(' + uxParametry.Text + ')';
        }

        protected override void OnLoad(EventArgs e)
        {
            // InitializeView runs here, not in the constructor, so wyrazenie from ZaznaczonyTekst
            // is already set when the list is matched.
            base.OnLoad(e);
            InitializeView();
        }


        /// <summary>
        /// Each row holds a call signature with placeholder parameter names and a localized
        /// description. Signatures ending in "()" are the ones the edit handler treats as taking no
        /// parameters.
        /// </summary>
        private void LadujFunkcjeSystemowe(DataTable lookUpEditDataTable)
        {
            lookUpEditDataTable.Rows.Add(new object[] { "Today()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Biezaca_data });
            lookUpEditDataTable.Rows.Add(new object[] { "Clock()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Biezacy_czas });
            lookUpEditDataTable.Rows.Add(new object[] { "Now()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Biezaca_data_i_czas });
            lookUpEditDataTable.Rows.Add(new object[] { "DT(_Rok/_Data, _Mies/_Ignorowane, _Dzien/_Ignorowane, _Godz, _Min, _Sek)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Podana_data_i_czas });
            lookUpEditDataTable.Rows.Add(new object[] { "DateClwFirstDay(_Okres, _Data)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Pierwszy_dzien_podanego__Okresu });
            lookUpEditDataTable.Rows.Add(new object[] { "DateClwLastDay(_Okres, _Data)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Ostatni_dzien_podanego__Okresu });
            lookUpEditDataTable.Rows.Add(new object[] { "DateSQL(_Data)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Data_w_formacie_SQL });
            lookUpEditDataTable.Rows.Add(new object[] { "DateSQLQ(_Data)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Otoczona_apostrofami_data_w_formacie_SQL });
            lookUpEditDataTable.Rows.Add(new object[] { "Long2DateTimeSQL(_Data)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Data_w_formacie_SQL });
            lookUpEditDataTable.Rows.Add(new object[] { "Long2DateTimeSQLQ(_Data)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Otoczona_apostrofami_data_w_formacie_SQL });
            lookUpEditDataTable.Rows.Add(new object[] { "LongT2DateTimeSQL(_Czas)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Czas_w_formacie_SQL });
            lookUpEditDataTable.Rows.Add(new object[] { "LongT2DateTimeSQLQ(_Czas)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Otoczony_apostrofami_czas_w_formacie_SQL });
            lookUpEditDataTable.Rows.Add(new object[] { "LongLong2DateTimeSQL(_Data, _Czas)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_DataCzas_w_formacie_SQL });
            lookUpEditDataTable.Rows.Add(new object[] { "LongLong2DateTimeSQLQ(_Data, _Czas)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Otoczona_apostrofami_DataCzas_w_formacie_SQL });
            lookUpEditDataTable.Rows.Add(new object[] { "Long2YMD(_Data)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Data_w_formacie_YYYY_MM_DD });
            lookUpEditDataTable.Rows.Add(new object[] { "Long2HMS(_Czas)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Czas_w_formacie_HH_MM_SS });
            lookUpEditDataTable.Rows.Add(new object[] { "Long2YMDHMS(_Data)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_DataCzas_w_formacie_YYYY_MM_DD_00_00_00 });
            lookUpEditDataTable.Rows.Add(new object[] { "LongLong2YMDHMS(_Data, _Czas)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_DataCzas_w_formacie_YYYY_MM_DD_HH_MM_SS });
            lookUpEditDataTable.Rows.Add(new object[] { "DateClw(_Rok, _Mc, _Dz)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Ustalona_data_w_formacie_clarionowym });
            lookUpEditDataTable.Rows.Add(new object[] { "TimeClw(_Godz, _Min, _Sek)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Ustalony_czas_w_formacie_clarionowym });
            lookUpEditDataTable.Rows.Add(new object[] { "DateTimeClw(_Rok, _Mc, _Dz, _Godz, _Min, _Sek)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Ustalona_DataCzas__TimeStamp__w_formacie_clarionowym });
            lookUpEditDataTable.Rows.Add(new object[] { "MonthName(_Mc)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Nazwa_miesiaca_o_numerze__Mc });
            lookUpEditDataTable.Rows.Add(new object[] { "StrRepl(_String, _Co, _NaCo)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Zamienia_wewnatrz_ciagu__String_wystapienia_ciagu__Co_na__NaCo });
            lookUpEditDataTable.Rows.Add(new object[] { "PobierzZmKonfig(_NazwaZmiennej)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Wartosc_zmiennej_konfiguracyjnej_o_podanej_nazwie });
            lookUpEditDataTable.Rows.Add(new object[] { "OpBK()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Kwalifikowana_nazwa_bazy_konfiguracyjnej });
            lookUpEditDataTable.Rows.Add(new object[] { "OpBD()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Kwalifikowana_nazwa_bazy_operacyjnej });
            lookUpEditDataTable.Rows.Add(new object[] { "OperatorID()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_ID_zalogowanego_operatora });
            lookUpEditDataTable.Rows.Add(new object[] { "OperatorKod()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Kod_zalogowanego_operatora });
            lookUpEditDataTable.Rows.Add(new object[] { "Offline(_WywolanieProceduryZParametrami, _TabelaWynikowa)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Wykonanie_procedury_skladowanej });
            lookUpEditDataTable.Rows.Add(new object[] { "GetSQL(_Zapytanie, _TypBazy)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Wynik_zapytania });
            lookUpEditDataTable.Rows.Add(new object[] { "UCase(_String)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Zamienia_litery_na_duze });
            lookUpEditDataTable.Rows.Add(new object[] { "LCase(_String)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Zamienia_litery_na_male });
        }

        /// <summary>
        /// The data-dictionary lists, used when the form is opened with czyFunkcjeSystemowe false.
        /// </summary>
        private void LadujAnalizyDoSlownikaDanych(DataTable lookUpEditDataTable)
        {
            lookUpEditDataTable.Rows.Add(new object[] { "KatLista(_Typ)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_kategorii });
            lookUpEditDataTable.Rows.Add(new object[] { "DDfLista()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_definicji_dokumentow });
            lookUpEditDataTable.Rows.Add(new object[] { "BNaLista(_Kontekst, _Wartość)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_bankow });
            lookUpEditDataTable.Rows.Add(new object[] { "BRaLista(_Kontekst, _Wartość)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_rejestrow_kasowych_bankowych });
            lookUpEditDataTable.Rows.Add(new object[] { "BRpLista(_Kontekst, _Wartość)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_raportow_kasowych_bankowych });
            lookUpEditDataTable.Rows.Add(new object[] { "BZpLista(_Kontekst, _Wartość)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_zapisow_kasowych_bankowych });
            lookUpEditDataTable.Rows.Add(new object[] { "BZdLista(_Kontekst, _Wartość)", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_platnosci });
            lookUpEditDataTable.Rows.Add(new object[] { "ListaKont()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_kont });
            lookUpEditDataTable.Rows.Add(new object[] { "ListaPozZest()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_pozycji_zestawienia });
            lookUpEditDataTable.Rows.Add(new object[] { "ListaGrupST()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_grup_srodkow_trwalych });
            lookUpEditDataTable.Rows.Add(new object[] { "ListaGrupWNP()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_grup_wartosci_niematerialnych_i_prawnych });
            lookUpEditDataTable.Rows.Add(new object[] { "ListaST()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_srodkow_trwalych });
            lookUpEditDataTable.Rows.Add(new object[] { "ListaKST()", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_klasyfikacji_srodkow_trwalych });
            lookUpEditDataTable.Rows.Add(new object[] { "Typy wypłat", Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_typow_wyplat });
        }

        /// <summary>
        /// Builds a two-column table with Nazwa as the display member and fills it from one of the
        /// two loaders. It then tries to preselect the call found in the host text.
        /// </summary>
        private void InitializeView()
        {
            DataTable lookUpEditDataTable = new DataTable();

            DataColumn col;
            col = lookUpEditDataTable.Columns.Add("Nazwa", typeof(string));
            col = lookUpEditDataTable.Columns.Add("Opis", typeof(string));

            var lukEdit = uxFunkcjeSystemowe;
            LookUpEditBase lookUpEditBase = lukEdit;

            if (czyFunkcjeSystemowe)
                LadujFunkcjeSystemowe(lookUpEditDataTable);
            else
                LadujAnalizyDoSlownikaDanych(lookUpEditDataTable);
            lookUpEditBase.Properties.DataSource = lookUpEditDataTable;
            lookUpEditBase.Properties.DisplayMember = "Nazwa";

            try
            {
                if (wyrazenie != "")
                {
                    foreach (DataRow row in lookUpEditDataTable.Rows)
                    {
                        // A row matches when its name begins with the call's name followed by '('.
                        // The '(' keeps "DateSQL(" from matching "DateSQLQ(...)". If several rows
                        // match, the last one wins.
                        if (row["Nazwa"].ToString().StartsWith(wyrazenie.Split('(')[0] + '('))
                        {
                            uxFunkcjeSystemowe.Text = row["Nazwa"].ToString();
                            // Takes the text between the first '(' and the last character, which
                            // is taken to be the closing ')'. For "DateSQL(Now())", with '(' at 7
                            // and length 14, this is Substring(8, 5) = "Now()".
                            uxParametry.Text = wyrazenie.Substring(wyrazenie.IndexOf('(') + 1, wyrazenie.Length - wyrazenie.IndexOf('(') - 2);
                        }
                    }
                }
                // With nothing selected, or only the resource's empty-value marker shown, the
                // first row is selected. Any exception thrown in this block leaves the dropdown as
                // it stands.
                if (uxFunkcjeSystemowe.Text == "" || uxFunkcjeSystemowe.Text == null || uxFunkcjeSystemowe.Text == "[" + Properties.Resources.Wartosc_jest_pusta + "]")
                    uxFunkcjeSystemowe.Text = lookUpEditDataTable.Rows[0]["Nazwa"].ToString();
            }
            catch (Exception)
            {
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }


        /// <summary>
        /// Finds the call whose name-and-'(' match starts at or before pos and ends at or after it,
        /// and returns its full text up to the balancing ')'. With no such match it returns "",
        /// with selStart = pos and selLength = 0. For "x + Now()" and pos 5, the match "Now(" at 4
        /// qualifies, the end is 9, and it returns "Now()" with selStart 4 and selLength 5.
        /// </summary>
        public string PobierzOdwolanie(string input, int pos, out int selStart, out int selLength)
        {
            Regex regex = new Regex(@"([a-z]|[A-Z]|[0-9]|[_])+[(]");

            MatchCollection matches = regex.Matches(input);
            selStart = pos;
            selLength = 0;
            string tekst = "";
            // Matches are visited left to right and later ones overwrite earlier ones, so a nested
            // call wins. For "A(B(1))" at pos 3, "A(" ends at 2 and is skipped, and "B(1)" is
            // returned.
            foreach (Match match in matches)
            {
                if (match.Index <= pos && !(match.Index + match.Length < pos))
                {
                    try
                    {
                        int koniecWywolania = ZnajdzKoniecWywolania(input, match.Index);
                        tekst = input.Substring(match.Index, koniecWywolania - match.Index);
                        selLength = koniecWywolania - match.Index;
                        selStart = match.Index;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return tekst;
        }

        /// <summary>
        /// The finished call as shown in the preview box. It is the text the host inserts.
        /// </summary>
        public string Odwolanie
        {
            get { return uxPodglad.Text; }
        }

        /// <summary>
        /// True only when the dialog closed with OK, which the designer sets as the Save button's
        /// DialogResult.
        /// </summary>
        public bool WindowAccepted
        {
            get
            {
                if (DialogResult == DialogResult.OK)
                    return true;
                else
                    return false;
            }
        }


        /// <summary>
        /// Writes a child editor's result into the parameter box and puts the caret after the
        /// inserted text. Setting wywoluj first makes the OnActivated that follows the child's
        /// closing skip applying a search hit.
        /// </summary>
        private void UstawWstawEdytujTekst(OpTextArea wyrazenieEdit, IWstawEdytujTekst dpv)
        {
            wywoluj = true;
            wyrazenieEdit.SelectionLength = 0;
            wyrazenieEdit.Text = dpv.TekstWyjsciowy;
            wyrazenieEdit.SelectionStart = dpv.PozycjaKursora;
            wyrazenieEdit.ScrollToCaret();
        }

        /// <summary>
        /// Opens the find dialog prefilled with the last settings. On save-and-close it stores the
        /// new settings and runs Szukaj. The hit is selected later, by Wywoluj in OnActivated, when
        /// this form becomes active again.
        /// </summary>
        private void SzukajTekstu()
        {
            ZnajdzTekstEdycjaAnalizyView znajdztekst = new ZnajdzTekstEdycjaAnalizyView(Context);
            znajdztekst.Init(tekstSzukany, szukajWGore, uwzgledniajWielkoscZnakow);
            znajdztekst.Saved += SavedFilter.OnSavedAndClosed((o, e) =>
            {
                ZnajdzTekstEdycjaAnalizyView a = (ZnajdzTekstEdycjaAnalizyView)o;
                tekstSzukany = a.Tekst;
                szukajWGore = a.WGore;
                uwzgledniajWielkoscZnakow = a.UwzgledniajWielkoscLiter;
                Szukaj();
            });
            Context.ViewManager.ShowModal(this, znajdztekst);
        }

        /// <summary>
        /// Attached to KeyUp in the designer. It opens the find dialog for key data that IsSearch
        /// accepts.
        /// </summary>
        void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData.IsSearch())
            {
                SzukajTekstu();
            }
        }

        /// <summary>
        /// Builds the context menu of the parameter box. Each insert item opens a child editor that
        /// works on the box's current text and selection.
        /// </summary>
        private void CreateContextMenu(OpTextArea tocalcEdit)
        {
            ContextMenu mojeMenu = new ContextMenu();
            tocalcEdit.ContextMenu = mojeMenu;

            MenuItem odwolanieParametr = new MenuItem(Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_odwolanie_do_parametru_dynamicznego);
            odwolanieParametr.Shortcut = Shortcut.CtrlD;
            odwolanieParametr.Click += new EventHandler(myMenuItemm_ParametryDynamiczne);
            if (czyWyswietlacOdwolanieDoParametruDynamicznego)
                tocalcEdit.ContextMenu.MenuItems.Add(odwolanieParametr);

            MenuItem odwolanieDoZmiennejDynamicznej = new MenuItem(Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_odwolanie_do_zmiennej_dynamicznej);
            odwolanieDoZmiennejDynamicznej.Click += new EventHandler(myMenuItemm_ZmienneDynamiczne);
            tocalcEdit.ContextMenu.MenuItems.Add(odwolanieDoZmiennejDynamicznej);

            MenuItem kreatorMenuItem = new MenuItem(Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_wyrazenie);
            kreatorMenuItem.Shortcut = Shortcut.CtrlW;
            kreatorMenuItem.Click += new EventHandler(myMenuItemm_Kreator);
            tocalcEdit.ContextMenu.MenuItems.Add(kreatorMenuItem);

            MenuItem funkcjaSystemowaMenuItem = new MenuItem(Analizy_Resources.DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_funkcje_systemowa);
            funkcjaSystemowaMenuItem.Shortcut = Shortcut.CtrlN;

            funkcjaSystemowaMenuItem.Click += new EventHandler(myMenuItemm_FunkcjeSystemowe);
            tocalcEdit.ContextMenu.MenuItems.Add(funkcjaSystemowaMenuItem);

            MenuItem szukajTekstSzukany = new MenuItem(Analizy_Resources.ZnajdźDot3);
            szukajTekstSzukany.Shortcut = Shortcut.CtrlF;

            szukajTekstSzukany.Click += new EventHandler(myMenuItemm_SzukajTekstu);
            tocalcEdit.ContextMenu.MenuItems.Add(szukajTekstSzukany);

            // Kept in a field and given a Name so that Szukaj can find it by key and enable it
            // after the first search.
            znajdzNastepny = new MenuItem(Analizy_Resources.Znajdź_następny);
            znajdzNastepny.Shortcut = Shortcut.F3;

            znajdzNastepny.Click += new EventHandler(myMenuItemm_ZnajdzNastepny);
            znajdzNastepny.Name = "znajdzNastepny";
            tocalcEdit.ContextMenu.MenuItems.Add(znajdzNastepny);


            // Find-next stays disabled until there is a search text.
            if (tekstSzukany == "")
                znajdzNastepny.Enabled = false;
        }

        /// <summary>
        /// Unlike the find dialog path, this runs Szukaj and applies the hit at once, since no
        /// modal closes to trigger OnActivated.
        /// </summary>
        private void myMenuItemm_ZnajdzNastepny(object sender, EventArgs e)
        {
            Szukaj();
            Wywoluj();
        }

        private void myMenuItemm_SzukajTekstu(object sender, EventArgs e)
        {
            SzukajTekstu();
        }

        /// <summary>
        /// Opens a nested instance of this same view in system-function mode. The nested call's
        /// result is spliced into the parameter box.
        /// </summary>
        private void myMenuItemm_FunkcjeSystemowe(object sender, EventArgs e)
        {
            MenuItem button = sender as MenuItem;
            // The control the menu was opened on is the editor's inner mask box, and it is used as
            // a TextBox to read and change its selection.
            ContextMenu parent = (ContextMenu)button.Parent;
            var source = (TextBoxMaskBox)parent.SourceControl;

            var source1 = (TextBox)source;
            DodanieOdwolaniaDoFunkcjiLubProceduryView dlup = new DodanieOdwolaniaDoFunkcjiLubProceduryView(Context, true, zmienneDynamiczne, zaznaczenia, czyWyswietlacOdwolanieDoParametruDynamicznego);
            // ZaznaczonyTekst may widen an empty selection to the whole call under the caret.
            // Copying the range back marks in the box what will be replaced.
            dlup.ZaznaczonyTekst(source1.Text, source1.SelectionStart, source1.SelectionLength);
            source1.SelectionStart = dlup.PoczatekZaznaczenia;
            source1.SelectionLength = dlup.DlugoscZaznaczenia;
            dlup.Saved += SavedFilter.OnSavedAndClosed((o, et) => UstawWstawEdytujTekst(uxParametry, (DodanieOdwolaniaDoFunkcjiLubProceduryView)o));
            Context.ViewManager.ShowModal(this, dlup);
        }

        /// <summary>
        /// Same flow as the system-function item, but it opens the expression builder with the
        /// box's text.
        /// </summary>
        private void myMenuItemm_Kreator(object sender, EventArgs e)
        {
            MenuItem button = sender as MenuItem;
            ContextMenu parent = (ContextMenu)button.Parent;
            var source = (TextBoxMaskBox)parent.SourceControl;

            var source1 = (TextBox)source;
            KreatorWyrazenView dlup = new KreatorWyrazenView(Context, zmienneDynamiczne, zaznaczenia, true, source1.Text);
            dlup.ZaznaczonyTekst(source1.Text, source1.SelectionStart, source1.SelectionLength);
            source1.SelectionStart = dlup.PoczatekZaznaczenia;
            source1.SelectionLength = dlup.DlugoscZaznaczenia;
            dlup.Saved += SavedFilter.OnSavedAndClosed((o, ex) => UstawWstawEdytujTekst(uxParametry, (KreatorWyrazenView)o));

            Context.ViewManager.ShowModal(this, dlup);
        }

        /// <summary>
        /// Same flow, for inserting or editing a dynamic-parameter reference.
        /// </summary>
        private void myMenuItemm_ParametryDynamiczne(object sender, EventArgs e)
        {
            MenuItem button = sender as MenuItem;
            ContextMenu parent = (ContextMenu)button.Parent;
            var source = (TextBoxMaskBox)parent.SourceControl;

            var source1 = (TextBox)source;
            DodanieOdwolaniaDoParametruDynamicznegoView dpdv = new DodanieOdwolaniaDoParametruDynamicznegoView(Context, zmienneDynamiczne, source1.Text);
            dpdv.ZaznaczonyTekst(source1.Text, source1.SelectionStart, source1.SelectionLength);
            source1.SelectionStart = dpdv.PoczatekZaznaczenia;
            source1.SelectionLength = dpdv.DlugoscZaznaczenia;
            dpdv.Saved += SavedFilter.OnSavedAndClosed((o, et) => UstawWstawEdytujTekst(uxParametry, (DodanieOdwolaniaDoParametruDynamicznegoView)o));
            Context.ViewManager.ShowModal(this, dpdv);
        }


        /// <summary>
        /// Same flow, for inserting or editing a dynamic-variable reference.
        /// </summary>
        private void myMenuItemm_ZmienneDynamiczne(object sender, EventArgs e)
        {
            MenuItem button = sender as MenuItem;
            ContextMenu parent = (ContextMenu)button.Parent;
            var source = (TextBoxMaskBox)parent.SourceControl;

            var source1 = (TextBox)source;
            DodanieOdwolaniaDoZmiennejDynamicznejView dpdv = new DodanieOdwolaniaDoZmiennejDynamicznejView(Context, zmienneDynamiczne, false);
            dpdv.ZaznaczonyTekst(source1.Text, source1.SelectionStart, source1.SelectionLength);
            source1.SelectionStart = dpdv.PoczatekZaznaczenia;
            source1.SelectionLength = dpdv.DlugoscZaznaczenia;
            dpdv.Saved += SavedFilter.OnSavedAndClosed((o, et) => UstawWstawEdytujTekst(uxParametry, (DodanieOdwolaniaDoZmiennejDynamicznejView)o));
            Context.ViewManager.ShowModal(this, dpdv);
        }

        /// <summary>
        /// After the find dialog closes, wywoluj is false and Wywoluj selects any pending hit.
        /// After a child editor has written text, the flag is set, so this instead focuses the box,
        /// sets the caret to selectionStart or 0, clears the selection and resets both markers.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (wywoluj == false)
            {
                Wywoluj();
            }
            else
            {
                uxParametry.Focus();
                wywoluj = false;
                if (selectionStart >= 0)
                    uxParametry.SelectionStart = selectionStart;
                else
                    uxParametry.SelectionStart = 0;
                uxParametry.SelectionLength = 0;
                selectionStart = -1;
            }
        }


        /// <summary>
        /// Downward search starts at the end of the current selection, so repeating skips the
        /// current hit. For "abcabc" with "abc" selected at 0..3, it finds 3. Upward search looks
        /// at the text before the selection with LastIndexOf, so from selection start 3 it finds 0.
        /// When case does not matter, both sides are lowered.
        /// </summary>
        void Szukaj()
        {
            // Expects CreateContextMenu to have run, which ZaznaczonyTekst does.
            uxParametry.ContextMenu.MenuItems["znajdzNastepny"].Enabled = true;

            if (szukajWGore == false)
            {
                // This local selStart shadows the field of the same name, so the host range is not
                // changed here.
                int selStart = uxParametry.SelectionStart + uxParametry.SelectionLength;
                if (uwzgledniajWielkoscZnakow == false)
                {
                    pozycja = uxParametry.Text.ToLower().IndexOf(tekstSzukany.ToLower(), selStart);
                }
                else
                {
                    pozycja = uxParametry.Text.IndexOf(tekstSzukany, selStart);
                }
            }
            else
            {
                string tekstPrzeszukiwany = uxParametry.Text.Substring(0, uxParametry.SelectionStart);
                if (uwzgledniajWielkoscZnakow == false)
                {
                    pozycja = tekstPrzeszukiwany.ToLower().LastIndexOf(tekstSzukany.ToLower());
                }
                else
                {
                    pozycja = tekstPrzeszukiwany.LastIndexOf(tekstSzukany);
                }
            }
            // On a miss pozycja stays -1, so a later Wywoluj does nothing.
            if (pozycja == -1)
            {
                NieZnaleziono();
            }
        }

        private void NieZnaleziono()
        {
            Context.ViewManager.ShowMessage(OptimaMessageId.TerminNieZnaleziony);
        }

        /// <summary>
        /// Selects the pending hit and resets pozycja, so a later activation does not reselect it.
        /// </summary>
        private void Wywoluj()
        {
            if (pozycja != -1)
            {
                uxParametry.Focus();
                uxParametry.SelectionStart = pozycja;
                uxParametry.SelectionLength = tekstSzukany.Length;
                pozycja = -1;
                uxParametry.ScrollToCaret();
            }
        }

        /// <summary>
        /// Must be called before the form is shown. It records the host text and range, finds the
        /// call to edit, and builds the context menu. The range must lie inside Tekst, or Substring
        /// throws. With an empty selection and no call under the caret, the range stays empty at
        /// the caret, so the result is inserted there.
        /// </summary>
        public void ZaznaczonyTekst(string Tekst, int PoczatekZaznaczenia, int DlugoscZaznaczenia)
        {
            s = Tekst;
            selStart = PoczatekZaznaczenia;
            selLength = DlugoscZaznaczenia;
            string a = s.Substring(selStart, selLength);
            if (a.Length == 0)
            {
                int start;
                int length;
                a = PobierzOdwolanie(s, selStart, out start, out length);
                selStart = start;
                selLength = length;
            }
            wyrazenie = a;

            CreateContextMenu(uxParametry);

        }

        /// <summary>
        /// Replaces the recorded range with the preview text. For s = "x + Now()", range 4..9 and
        /// Odwolanie "Today()", the result is "x + Today()".
        /// </summary>
        public string TekstWyjsciowy
        {
            get
            {
                string s2 = s.Substring(0, selStart) + Odwolanie + s.Substring(selStart + selLength);
                return s2;
            }
        }

        /// <summary>
        /// Caret position just past the inserted text. In the example above it is 4 + 7 = 11.
        /// </summary>
        public int PozycjaKursora
        {
            get
            {
                return selStart + Odwolanie.Length;
            }
        }

        /// <summary>
        /// Length of the host range to replace, possibly widened by PobierzOdwolanie.
        /// </summary>
        public int DlugoscZaznaczenia
        {
            get
            {
                return selLength;
            }
        }

        /// <summary>
        /// Start of the host range to replace, possibly moved by PobierzOdwolanie.
        /// </summary>
        public int PoczatekZaznaczenia
        {
            get
            {
                return selStart;
            }
        }
    }
}
