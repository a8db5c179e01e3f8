/*
 * Lets the user build or edit one graphic-parameter line of the form /@Name=Value inside a larger
 * text, and returns that text with the line spliced in. The caller first passes the whole text and
 * its selection to ZaznaczonyTekst, which widens an empty selection to the /@ reference under the
 * caret and attaches the value box's context menu. On load, uwypuklId fills the parameter list
 * and, if the selected text names a known parameter, preselects it with its value. Picking a name
 * or typing a value rewrites the read-only preview, which TekstWyjsciowy and PozycjaKursora use to
 * replace the selection. Context-menu editors and a find/find-next search share state through
 * OnActivated.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Logic;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;

using System.Text.RegularExpressions;
using Optima.Common.Logic.DynamicParametersLanguage;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Analizy
{
    /// <summary>
    /// Form registered under the procedure and view ids in its attributes. It implements
    /// IWstawEdytujTekst, the same contract (TekstWyjsciowy, PozycjaKursora and the selection
    /// properties) through which wstawTekstWPole reads its own child editors.
    /// </summary>
    [Procedure(ProcedureId.DodanieWierszatabeliPrzestawnej)]
    [View(ViewId.DodanieParametruGraficznegoView)]
    public class DodanieParametruGraficznegoView : OpEditForm, IDodanieParametruGraficznegoView, IWstawEdytujTekst
    {
        #region Fields

        /// <summary>
        /// Created and attached only by the context constructor; it stays null on the designer
        /// path.
        /// </summary>
        DodanieParametruGraficznegoPresenter presenter = null;
        /// <summary>
        /// Reference text chosen in ZaznaczonyTekst. uwypuklId parses it during OnLoad, so
        /// ZaznaczonyTekst has to run before the form loads for a parameter to be preselected.
        /// </summary>
        string tekstZaznaczony = "";
        /// <summary>
        /// Dynamic variables from the caller, passed to presenter.Init and on to every child editor
        /// opened from the context menu.
        /// </summary>
        IDictionary<string, DynamicVariable> zmZazePrzychodzace = null;
        /// <summary>
        /// Caller's selection list, forwarded unchanged to the function and expression editors.
        /// </summary>
        IList<object> oZaznaczone = null;
        /// <summary>
        /// Last search text from the find dialog. While it is empty, dodajKontektoweMenu builds
        /// Find next disabled.
        /// </summary>
        string szukanytekst = "";
        bool szukajWGore = false;
        bool wielkoscliter = false;
        /// <summary>
        /// Start of the last match found by Szukaj, or -1 when there is no match or it has already
        /// been shown.
        /// </summary>
        int indeks = -1;
        /// <summary>
        /// Set by wstawTekstWPole so that the next OnActivated restores the caret in uxWartosc
        /// instead of selecting a search match.
        /// </summary>
        bool zostalWstawionyZPrawegoKlawisza = false;
        /// <summary>
        /// Read by OnActivated as a caret position when it is 0 or more, and set back to -1 after
        /// each such use.
        /// </summary>
        int dlugoscZaznaczenia = -1;

        /// <summary>
        /// Find next item. Szukaj re-enables it by looking up its Name in the menu.
        /// </summary>
        private MenuItem znajdzNastepny = null;

        /// <summary>
        /// Host text plus the start and length of the part to replace. ZaznaczonyTekst may widen
        /// them, and TekstWyjsciowy splices the preview into this range.
        /// </summary>
        string tekstWejsciowy = "";
        int poczatekZaznaczenia = 0;
        int dlugoscZaznaczeniaTekstu = 0;

        #endregion Fields

        /// <remarks>
        /// Konstruktor wymagany przez edytor formularzy systemu Windows
        /// </remarks>
        public DodanieParametruGraficznegoView()
        {
            // Designer path: no presenter, no event handlers and no dynamic variables are set up
            // here.
            InitializeComponent();

            presenter = null;
            tekstZaznaczony = "";
            zmZazePrzychodzace = null;
            oZaznaczone = null;
            szukanytekst = "";
            szukajWGore = false;
            wielkoscliter = false;
            indeks = -1;
            zostalWstawionyZPrawegoKlawisza = false;
            znajdzNastepny = null;
            dlugoscZaznaczenia = -1;
            tekstWejsciowy = "";
            poczatekZaznaczenia = 0;
            dlugoscZaznaczeniaTekstu = 0;
        }

        /// <remarks>
        /// Konstruktor zwykly
        /// </remarks>
        public DodanieParametruGraficznegoView(ViewContext context,
            IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
            : base(context)
        {
            InitializeComponent();

            presenter = null;
            tekstZaznaczony = "";
            zmZazePrzychodzace = null;
            oZaznaczone = null;
            szukanytekst = "";
            szukajWGore = false;
            wielkoscliter = false;
            indeks = -1;
            zostalWstawionyZPrawegoKlawisza = false;
            znajdzNastepny = null;
            dlugoscZaznaczenia = -1;
            tekstWejsciowy = "";
            poczatekZaznaczenia = 0;
            dlugoscZaznaczeniaTekstu = 0;

            // The presenter is created with this view and attached before the handlers and data
            // are wired.
            presenter = new DodanieParametruGraficznegoPresenter(this);
            this.AttachPresenter(presenter);

            // Both handlers are hooked before any text is assigned. uwypuklId relies on the
            // dropdown handler to pull a parameter's default value into uxWartosc as soon as it
            // sets the parameter name.
            uxListaParametrowGraficznych.TextChanged += new EventHandler(uxlistaParametrowGraficznych_ValueChanged);
            uxWartosc.TextChanged += new EventHandler(uxWartosc_TextChanged);

            oZaznaczone = zaznaczenia;
            this.zmZazePrzychodzace = zmienneDynamiczne;
            // Init runs after the fields are stored, and it receives the same dictionary that the
            // context-menu editors later read from zmZazePrzychodzace.
            presenter.Init(zmZazePrzychodzace);
        }

        void uxWartosc_TextChanged(object sender, EventArgs e)
        {
            uxPodglad.Text = "/@" + uxListaParametrowGraficznych.Text + "=" + uxWartosc.Text + Environment.NewLine;
        }

        /// <summary>
        /// Changing the parameter name replaces whatever the user typed as the value with that
        /// parameter's default from the table.
        /// </summary>
        void uxlistaParametrowGraficznych_ValueChanged(object sender, EventArgs e)
        {
            // The data source is the table built in uwypuklId. Rows.Find searches the Nazwa
            // primary key, so the dropdown text must be a listed name. Column 1 of the found row
            // is the default value.
            DataTable dt = (DataTable)uxListaParametrowGraficznych.Properties.DataSource;
            uxWartosc.Text = dt.Rows.Find(uxListaParametrowGraficznych.Text)[1].ToString();
            uxPodglad.Text = "/@" + uxListaParametrowGraficznych.Text + "=" + uxWartosc.Text + Environment.NewLine;
        }

        /// <summary>
        /// The list is built only after base loading, using the tekstZaznaczony that
        /// ZaznaczonyTekst stored earlier.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            uwypuklId();
        }

        #region Selekcja parametrow

        /// <summary>
        /// Builds the table of known parameters (name, default value, description text from
        /// resources, some descriptions empty), binds it to the dropdown, then preselects either
        /// the parameter parsed from tekstZaznaczony or the first row.
        /// </summary>
        private void uwypuklId()
        {
            DataTable dt = new DataTable();
            DataColumn Nazwa = dt.Columns.Add("Nazwa", typeof(string));
            DataColumn Wartosc = dt.Columns.Add("Wartość", typeof(string));
            DataColumn Opis = dt.Columns.Add("Opis", typeof(string));
            // The Nazwa primary key keeps names unique and is what Rows.Find in
            // uxlistaParametrowGraficznych_ValueChanged searches.
            dt.PrimaryKey = new DataColumn[] { Nazwa };

            // With DisplayMember set to Nazwa, the dropdown's Text is the parameter name, and the
            // handlers use that name as the lookup key.
            uxListaParametrowGraficznych.Properties.DataSource = dt;
            uxListaParametrowGraficznych.Properties.DisplayMember = "Nazwa";
            // Row order matters: this first row is the fallback chosen near the end of the method.
            dt.Rows.Add(new object[] { "AutoRefresh", "0", Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Automatyczne_odswiezanie_po_zmianie_kazdego_parametru });
            dt.Rows.Add(new object[] { "AutoScale" , "1" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Automatyczne_skalowanie });
            dt.Rows.Add(new object[] { "AutoXLabels" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Automatyczne_etykiety_na_osi_X });
            dt.Rows.Add(new object[] { "ColWidths" , "" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Wykaz_oddzielonych_przecinkami_numerow_kolumn_i_ich_szerokosci });
            dt.Rows.Add(new object[] { "DataFont" , "MS Sans Serif" , "" });
            dt.Rows.Add(new object[] { "DataFontColor" , "0" , "" });
            dt.Rows.Add(new object[] { "DataFontHeight" , "8" , "" });
            dt.Rows.Add(new object[] { "Depth" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Glebokosc_3D });
            dt.Rows.Add(new object[] { "DisplayOnX" , "1" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Wyswietlaj_wartosci_na_osi_X });
            dt.Rows.Add(new object[] { "Fill" , "0" , "" });
            dt.Rows.Add(new object[] { "HeaderFont" , "MS Sans Serif" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Czcionka_tytulowa });
            dt.Rows.Add(new object[] { "HeaderFontColor" , "-2147483640" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Kolor_czcionki_tytulowej });
            dt.Rows.Add(new object[] { "HeaderFontHeight" , "8" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Rozmiar_czcionki_tytulowej });
            dt.Rows.Add(new object[] { "HeaderName" , "" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Tytul_wykresu });
            dt.Rows.Add(new object[] { "HGridColor" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Kolor_gridu_poziomego });
            dt.Rows.Add(new object[] { "HGridLineWidth" , "1" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Grubosc_gridu_poziomego });
            dt.Rows.Add(new object[] { "HideCols" , "" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Wykaz_numerow_kolumn_oddzielonych_przecinkami_ukrywanych_w_tabeli_z_wynikami });
            dt.Rows.Add(new object[] { "HideColsOnFirstShow" , "" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Wykaz_numerow_kolumn_oddzielonych_przecinkami_ukrywanych_przy_pierwszym_uruchomieniu_analizy });
            dt.Rows.Add(new object[] { "InnerRadius" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Promien_wewnetrznego_kola_wykresu_dwu_kolowego });
            dt.Rows.Add(new object[] { "LegendFont" , "MS Sans Serif" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Czcionka_legendy });
            dt.Rows.Add(new object[] { "LegendFontColor" , "-2147483640" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Kolor_czcionki_legendy });
            dt.Rows.Add(new object[] { "LegendFontHeight" , "8" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Rozmiar_czcionki_legendy });
            dt.Rows.Add(new object[] { "LegendPosition" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Pozycja_legendy });
            dt.Rows.Add(new object[] { "LineWidth" , "2" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Grubosc_linii_wykresu });
            dt.Rows.Add(new object[] { "OnlyAxisColumnsInGridView" , "" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Wyswietlanie_kolumn_uzytych_do_budowy_wykresu });
            dt.Rows.Add(new object[] { "PunktIDCol" , "" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_W_zapytaniu_wystepuje_kolumna_z_licznikiem_wierszy });
            dt.Rows.Add(new object[] { "Series" , "4" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Wykaz_oddzielonych_przecinkami_numerow_kolumn_stanowiacych_zrodla_serii_danych });
            dt.Rows.Add(new object[] { "ShowDataLabels" , "1" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Pokazuj_etykiety_danych });
            dt.Rows.Add(new object[] { "ShowDataLabelsPercent" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Etykiety_danych_na_wyrazone_w_procentach });
            dt.Rows.Add(new object[] { "ShowXLabels" , "1" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Pokazuj_etykiety_danych_na_osi_X });
            dt.Rows.Add(new object[] { "ShowYLabels" , "1" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Pokazuj_etykiety_danych_na_osi_Y });
            dt.Rows.Add(new object[] { "ShowXLabelsEvery" , "1" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Etykiety_danych_na_osi_X_co_ile_punktow });
            dt.Rows.Add(new object[] { "SkipFirstExec" , "" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Nie_wykonuj_analizy_glownej_przy_pierwszym_wywolaniu });
            dt.Rows.Add(new object[] { "SkipFirstExecOnDrillDown" , "" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Nie_wykonuj_analiz_podrzednych_przy_pierwszym_wywolaniu });
            dt.Rows.Add(new object[] { "Type" , "1" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Typ_wykresu });
            dt.Rows.Add(new object[] { "VGridColor" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Kolor_gridu_pionowego });
            dt.Rows.Add(new object[] { "VGridLineWidth" , "1" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Grubosc_gridu_pionowego });
            dt.Rows.Add(new object[] { "XAxisName" , "" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Opis_osi_X });
            dt.Rows.Add(new object[] { "XFont" , "MS Sans Serif" , "" });
            dt.Rows.Add(new object[] { "XFontColor" , "-2147483640" , "" });
            dt.Rows.Add(new object[] { "XFontHeight" , "8" , "" });
            dt.Rows.Add(new object[] { "XNameFont" , "MS Sans Serif" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Czcionka_opisu_osi_X });
            dt.Rows.Add(new object[] { "XNameFontColor" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Kolor_czcionki_opisu_osi_X });
            dt.Rows.Add(new object[] { "XNameFontHeight" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Rozmiar_czcionki_opisu_osi_X });
            dt.Rows.Add(new object[] { "YAxisMax" , "100" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Maksimum_osi_Y });
            dt.Rows.Add(new object[] { "YAxisMin" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Minimum_osi_Y });
            dt.Rows.Add(new object[] { "YAxisName" , "" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Opis_osi_Y });
            dt.Rows.Add(new object[] { "YFont" , "MS Sans Serif" , "" });
            dt.Rows.Add(new object[] { "YFontColor" , "-2147483640" , "" });
            dt.Rows.Add(new object[] { "YFontHeight" , "8" , "" });
            dt.Rows.Add(new object[] { "YNameFont" , "MS Sans Serif" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Czcionka_opisu_osi_Y });
            dt.Rows.Add(new object[] { "YNameFontColor" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Kolor_czcionki_opisu_osi_Y });
            dt.Rows.Add(new object[] { "YNameFontHeight" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Rozmiar_czcionki_opisu_osi_Y });
            dt.Rows.Add(new object[] { "Zcluster" , "0" , Optima.Common.View.WinForms.Properties.Analizy_Resources.DodanieParametruGraficznegoView_Laczenie_wartosci_serii_danych });

            // Both stay empty when parsing fails, so the loop below then matches no row.
            string szukany = "";
            string szukanywartosc = "";
            try
            {
                // For "/@HeaderName=Sales", Substring(2) gives "HeaderName=Sales" and [0] gives
                // "HeaderName". Text shorter than 2 characters throws before either value is set.
                // Text with no '=' keeps the name but throws on the next line, leaving the value
                // empty.
                szukany = tekstZaznaczony.Substring(2).Split('=')[0];
                // This splits the whole reference, so [1] is the part between the first and second
                // '='. "/@HeaderName=a=b" yields "a".
                szukanywartosc = tekstZaznaczony.Split('=')[1];
            }
            catch (Exception)
            {
            }

            // The comparison is ordinal and case-sensitive. Because names are unique, at most one
            // row can match.
            foreach (DataRow wiersz in dt.Rows)
            {
                if (wiersz[0].ToString() == szukany)
                {
                    // Setting the name fires the dropdown handler, which writes the default value.
                    // The next line must come after it to overwrite that default with the parsed
                    // value.
                    uxListaParametrowGraficznych.Text = szukany;
                    uxWartosc.Text = szukanywartosc;
                }
            }

            //jesli nie znaleziono szukanego parametru, to ustawiam domyslny parametr
            if ((uxListaParametrowGraficznych.Text == "" || uxListaParametrowGraficznych.Text == null) ||
                uxListaParametrowGraficznych.Text == "[" + Optima.Common.View.WinForms.Properties.Resources.Wartosc_jest_pusta + "]")
            {
                // This picks "AutoRefresh". Assigning it fires the handler, so the value becomes
                // "0" and the preview becomes "/@AutoRefresh=0" plus a newline.
                String domyslny = dt.Rows[0]["Nazwa"].ToString();
                uxListaParametrowGraficznych.Text = domyslny;
            }
        }

        #endregion Selekcja parametrow

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        /// <summary>Metoda pobiera odwołanie od miejsca wskazanego przez użytkownika</summary>
        /// <remarks>
        /// Odwołania sa zaznaczane ze znaku /@
        /// </remarks>
        /// <param name="input">Tekst z końcowego zapytania</param>
        /// <param name="pos">Pozycja edytowanego pola</param>
        /// <param name="selStart">Odwołanie zaczyna się na tej pozycji</param>
        /// <param name="selLength">Ilość znaków zaznaczonych</param>
        public string PobierzOdwolanie(string input, int pos, out int selStart, out int selLength)
        {
            // Both outputs are set up front so that they describe an empty selection at pos when
            // no reference covers it.
            selStart = pos;
            selLength = 0;
            string word = "";

            // There are two alternatives: /@, then letters, digits or underscores, then '=' and a
            // run of characters other than '/', '^', CR and LF; or a bare /@name. Because the form
            // with a value is listed first, it wins at the same start.
            Regex regExp = new Regex("([/][\\@]([a-z]|[A-Z]|[0-9]|[_])+[=]([^/^\r^\n])*)|[/][\\@]([a-z]|[A-Z]|[0-9]|[_])+");

            MatchCollection mt = regExp.Matches(input);
            selStart = pos;
            selLength = 0;
            // Matches come in left-to-right order, and the first one containing pos is used. A
            // match counts only if pos lies inside it, not at its end.
            foreach (Match m in mt)
            {
                // In "ab /@Type=1\r\n" with pos 5, the match "/@Type=1" starts at 3 with length 8.
                // Since 3 <= 5 < 11, the method returns it with selStart 3 and selLength 8.
                if (m.Index <= pos && m.Index + m.Length > pos)
                {
                    word = m.Value;
                    selStart = m.Index;
                    selLength = m.Length;
                    break;
                }
            }

            return word;
        }

        #region IDodanieParametruGraficznegoView Members

        /// <summary>
        /// The preview text, including its trailing newline, is exactly what TekstWyjsciowy
        /// inserts.
        /// </summary>
        public string ParametrGraficzny
        {
            get { return uxPodglad.Text; }
        }

        /// <summary>
        /// This is true only when DialogResult is OK, which InitializeComponent assigns to the Save
        /// button.
        /// </summary>
        public bool WindowAccepted
        {
            get { if (this.DialogResult == DialogResult.OK) return true; else return false; }
        }

        #endregion

        #region Context menu
        /// <summary>
        /// Metoda wstawia tekst w miejscu kursora w edytorze, w którym edytuje się zapytanie
        /// </summary>
        /// <param name="edytorZapytania">Edytor tekstu</param>
        /// <param name="wstawiacz">kontroler od którego oczekujemy wstawienia tekstu</param>
        private void wstawTekstWPole(OpTextArea edytorZapytania, IWstawEdytujTekst wstawiacz)
        {
            //ustawiam zostalWstawionyZPrawegoKlawisza na true,
            //gdyz zostal uruchomiony ZnajdzTekstEdycjaAnalizyView a nie chce,
            //aby powrocilo do niego kursor na pozycje to samo wyszukiwanie.
            //Użytkownik sam ma wpisac szukany tekst
            this.zostalWstawionyZPrawegoKlawisza = true;
            // The selection is collapsed before the text is swapped.
            edytorZapytania.SelectionLength = 0;
            // The child's TekstWyjsciowy already holds the surrounding old text, so the whole
            // content is replaced. The caret then goes to the child's PozycjaKursora, just after
            // the inserted part.
            edytorZapytania.Text = wstawiacz.TekstWyjsciowy;
            edytorZapytania.SelectionStart = wstawiacz.PozycjaKursora;
            //robione po to, zeby było widać wstawione makro w sytuacji, kiedy podczas wstawiania, kursor
            //był ustawiony ku końcowi tekstu.
            edytorZapytania.ScrollToCaret();
        }

        /// <summary>
        /// Each call builds a fresh ContextMenu and replaces any earlier one on textBox. Shortcuts
        /// are Ctrl+D, Ctrl+W, Ctrl+N, Ctrl+F and F3, and the dynamic-variable item has none.
        /// </summary>
        private void dodajKontektoweMenu(OpTextArea textBox)
        {
            ContextMenu kontekstInformacji = new ContextMenu();
            textBox.ContextMenu = kontekstInformacji;
            MenuItem menuZnalezX = new MenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.Wstawedytuj_odwołanie_do_parametru_dynamicznego);
            menuZnalezX.Shortcut = Shortcut.CtrlD;
            menuZnalezX.Click += new EventHandler(MenuItemOdwolanieDynamicznegoClick);
            textBox.ContextMenu.MenuItems.Add(menuZnalezX);

            MenuItem menuZnalezXZnacznik = new MenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.Wstawedytuj_odwołanie_do_zmiennej_dynamicznej);
            menuZnalezXZnacznik.Click += new EventHandler(MenuItemOdwolanieDoZmiennejDynamicznej);
            textBox.ContextMenu.MenuItems.Add(menuZnalezXZnacznik);

            MenuItem menuWstawWyrazenie = new MenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.Wstawedytuj_wyrażenie);
            menuWstawWyrazenie.Shortcut = Shortcut.CtrlW;
            menuWstawWyrazenie.Click += new EventHandler(menuWstawWyrazenie_Click);
            textBox.ContextMenu.MenuItems.Add(menuWstawWyrazenie);

            MenuItem menuZnalezCos = new MenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.Wstawedytuj_funkcję_systemową);
            menuZnalezCos.Shortcut = Shortcut.CtrlN;
            menuZnalezCos.Click += new EventHandler(MenuItemOdwolanieDynamicznegoClick2);
            textBox.ContextMenu.MenuItems.Add(menuZnalezCos);

            MenuItem menuZnalezPS = new MenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.ZnajdźDot3);
            menuZnalezPS.Shortcut = Shortcut.CtrlF;
            menuZnalezPS.Click += new EventHandler(MenuItemZnajdzPsClick);
            textBox.ContextMenu.MenuItems.Add(menuZnalezPS);

            znajdzNastepny = new MenuItem(Optima.Common.View.WinForms.Properties.Analizy_Resources.Znajdź_następny);
            znajdzNastepny.Shortcut = Shortcut.F3;
            znajdzNastepny.Click += new EventHandler(znajdzNastepny_Click);
            // The Name lets Szukaj find this item through MenuItems["znajdzNastepny"].
            znajdzNastepny.Name = "znajdzNastepny";
            textBox.ContextMenu.MenuItems.Add(znajdzNastepny);

            // Find next stays disabled until a search text exists. Szukaj enables it after a
            // search.
            if (szukanytekst == "") znajdzNastepny.Enabled = false;
        }

        /// <summary>
        /// Repeats the search with the stored settings and selects the result right away, because
        /// no dialog closes here to trigger OnActivated.
        /// </summary>
        private void znajdzNastepny_Click(object sender, EventArgs e)
        {
            Szukaj();
            znajdzIZaznaczTekstEdycji();
        }

        /// <summary>
        /// Opens the find dialog seeded with the last search settings. Its result arrives in
        /// formaZnajdzTekst_GetText, and the match is selected when this form is activated again.
        /// </summary>
        private void MenuItemZnajdzPsClick(object sender, EventArgs e)
        {
            ZnajdzTekstEdycjaAnalizyView formaZnajdzTekst = new ZnajdzTekstEdycjaAnalizyView(Context);
            formaZnajdzTekst.Init(szukanytekst, szukajWGore, wielkoscliter);
            formaZnajdzTekst.Saved += SavedFilter.OnSavedAndClosed(formaZnajdzTekst_GetText);
            Context.ViewManager.ShowModal(this, formaZnajdzTekst);
        }

        /// <summary>
        /// Opens the system function editor for the box that owns the menu. The text, selection and
        /// dynamic data are handed over the same way as in the other menu handlers.
        /// </summary>
        private void MenuItemOdwolanieDynamicznegoClick2(object sender, EventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            ContextMenu parent = (ContextMenu)menu.Parent;
            // The menu's SourceControl is the editor's inner TextBoxMaskBox. It is then used as a
            // WinForms TextBox to read its text and selection.
            TextBoxMaskBox kontrola = (TextBoxMaskBox)parent.SourceControl;
            System.Windows.Forms.TextBox textbox = (System.Windows.Forms.TextBox)kontrola;

            DodanieOdwolaniaDoFunkcjiLubProceduryView dodanieOdwolaniaDoFunkcji = new DodanieOdwolaniaDoFunkcjiLubProceduryView(Context, true, zmZazePrzychodzace,
           oZaznaczone, true);
           
            // The child editor may widen the selection to a whole reference. Copying its start and
            // length back highlights exactly what will be replaced.
            dodanieOdwolaniaDoFunkcji.ZaznaczonyTekst(textbox.Text, textbox.SelectionStart, textbox.SelectionLength);
            //ustawiam kursor migający na początku zaznaczenia
            textbox.SelectionStart = dodanieOdwolaniaDoFunkcji.PoczatekZaznaczenia;
            textbox.SelectionLength = dodanieOdwolaniaDoFunkcji.DlugoscZaznaczenia;

            // The result handler is wrapped by SavedFilter.OnSavedAndClosed before being attached
            // to Saved.
            dodanieOdwolaniaDoFunkcji.Saved += SavedFilter.OnSavedAndClosed(dodanieOdwolaniaDoFunkcji_GetText);
            Context.ViewManager.ShowModal(this, dodanieOdwolaniaDoFunkcji);
        }

        /// <summary>
        /// The result is always written into uxWartosc, which is the only box dodajKontektoweMenu
        /// is given.
        /// </summary>
        void dodanieOdwolaniaDoFunkcji_GetText(object sender, EventArgs e)
        {
            wstawTekstWPole(uxWartosc, (DodanieOdwolaniaDoFunkcjiLubProceduryView)sender);
        }

        /// <summary>
        /// Opens the expression editor, which also receives the full text of the box.
        /// </summary>
        private void menuWstawWyrazenie_Click(object sender, EventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            ContextMenu parent = (ContextMenu)menu.Parent;
            TextBoxMaskBox kontrola = (TextBoxMaskBox)parent.SourceControl;
            System.Windows.Forms.TextBox textbox = (System.Windows.Forms.TextBox)kontrola;

            KreatorWyrazenView kreatorWyrazenView = new KreatorWyrazenView(Context, zmZazePrzychodzace,
                oZaznaczone, true, textbox.Text);
            kreatorWyrazenView.ZaznaczonyTekst(textbox.Text, textbox.SelectionStart, textbox.SelectionLength);

            //ustawiam kursor migający na początku zaznaczenia
            textbox.SelectionStart = kreatorWyrazenView.PoczatekZaznaczenia;
            textbox.SelectionLength = kreatorWyrazenView.DlugoscZaznaczenia;
            
            kreatorWyrazenView.Saved += SavedFilter.OnSavedAndClosed(kreatorWyrazenView_GetText);
            Context.ViewManager.ShowModal(this, kreatorWyrazenView);
        }

        private void kreatorWyrazenView_GetText(object sender, EventArgs e)
        {
            wstawTekstWPole(uxWartosc, (KreatorWyrazenView)sender);
        }

        /// <summary>
        /// Opens the dynamic parameter reference editor with the dynamic variables and the box
        /// text.
        /// </summary>
        private void MenuItemOdwolanieDynamicznegoClick(object sender, EventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            ContextMenu parent = (ContextMenu)menu.Parent;
            TextBoxMaskBox kontrola = (TextBoxMaskBox)parent.SourceControl;
            System.Windows.Forms.TextBox textbox = (System.Windows.Forms.TextBox)kontrola;

            DodanieOdwolaniaDoParametruDynamicznegoView dodanieOdwolaniaDyn = new DodanieOdwolaniaDoParametruDynamicznegoView(Context, zmZazePrzychodzace, textbox.Text);
            dodanieOdwolaniaDyn.ZaznaczonyTekst(textbox.Text, textbox.SelectionStart, textbox.SelectionLength);
            //ustawiam kursor migający na początku zaznaczenia
            textbox.SelectionStart = dodanieOdwolaniaDyn.PoczatekZaznaczenia;
            textbox.SelectionLength = dodanieOdwolaniaDyn.DlugoscZaznaczenia;
            dodanieOdwolaniaDyn.Saved += SavedFilter.OnSavedAndClosed(dodanieOdwolaniaDyn_GetText);
            Context.ViewManager.ShowModal(this, dodanieOdwolaniaDyn);
        }

        private void dodanieOdwolaniaDyn_GetText(Object sender, EventArgs e)
        {
            wstawTekstWPole(uxWartosc, (DodanieOdwolaniaDoParametruDynamicznegoView)sender);
        }

        /// <summary>
        /// Opens the dynamic variable reference editor, passing false as its last argument.
        /// </summary>
        private void MenuItemOdwolanieDoZmiennejDynamicznej(object sender, EventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            ContextMenu parent = (ContextMenu)menu.Parent;
            TextBoxMaskBox kontrola = (TextBoxMaskBox)parent.SourceControl;
            System.Windows.Forms.TextBox textbox = (System.Windows.Forms.TextBox)kontrola;

            DodanieOdwolaniaDoZmiennejDynamicznejView dodanieOdwolaniaDoZmiennejView =
                new DodanieOdwolaniaDoZmiennejDynamicznejView(Context, zmZazePrzychodzace, false);
            dodanieOdwolaniaDoZmiennejView.ZaznaczonyTekst(textbox.Text, textbox.SelectionStart, textbox.SelectionLength);

            //ustawiam kursor migający na początku zaznaczenia
            textbox.SelectionStart = dodanieOdwolaniaDoZmiennejView.PoczatekZaznaczenia;
            textbox.SelectionLength = dodanieOdwolaniaDoZmiennejView.DlugoscZaznaczenia;

            dodanieOdwolaniaDoZmiennejView.Saved += SavedFilter.OnSavedAndClosed(dodanieOdwolaniaDoZmiennejView_GetText);
            Context.ViewManager.ShowModal(this, dodanieOdwolaniaDoZmiennejView);
        }

        private void dodanieOdwolaniaDoZmiennejView_GetText(Object sender, EventArgs e)
        {
            wstawTekstWPole(uxWartosc, (DodanieOdwolaniaDoZmiennejDynamicznejView)sender);
        }
        #endregion Context menu

        /// <summary>
        /// Runs on every activation, including the return from any modal child. After a search it
        /// shows the pending match. After an insertion it focuses the value box and places a
        /// collapsed caret.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (!zostalWstawionyZPrawegoKlawisza)
            {
                // This shows the match that Szukaj left in indeks after the find dialog closed. It
                // does nothing if indeks is -1.
                znajdzIZaznaczTekstEdycji();
            }
            else
            {
                uxWartosc.Focus();
                //wracamy znów na swoje stare miejsce
                this.zostalWstawionyZPrawegoKlawisza = false;

                // With the default -1, the caret goes to the start of the text.
                if (dlugoscZaznaczenia >= 0) uxWartosc.SelectionStart = dlugoscZaznaczenia;
                else uxWartosc.SelectionStart = 0;

                uxWartosc.SelectionLength = 0;
                dlugoscZaznaczenia = -1;
            }
        }

        #region Metody ZnajdzTekstEdycji

        /// <summary>
        /// Metoda odpowiedzialna za szukanie w edytorze tekstu
        /// </summary>
        private void Szukaj()
        {
            // Requires the menu built in ZaznaczonyTekst. For a forward search ignoring case, with
            // text "abcABC", search "abc" and selection 0..3, the search starts at 3 and finds 3.
            this.uxWartosc.ContextMenu.MenuItems["znajdzNastepny"].Enabled = true;
            // Jesli szukamy od zaznaczonej pozycji;
            if (!szukajWGore)
            {
                //pozycja od ktorej szukamy
                int pozycjaOd = this.uxWartosc.SelectionStart + this.uxWartosc.SelectionLength;
                //chce strirnowac po tym jak jest wpisane w kontrolce, jak nie to nie znajduje tekstu
                if (!wielkoscliter)
                {
                    //zaczynamy od pozycja, bo chce wyeliminowac zaznaczony tekst i zeby dzialalo znajdz dalej
                    indeks = this.uxWartosc.Text.ToLower().IndexOf(szukanytekst.ToLower(), pozycjaOd);
                }
                else
                {
                    // Case-sensitive variant: with the same "abcABC" and start 3, IndexOf("abc",
                    // 3) gives -1.
                    indeks = this.uxWartosc.Text.IndexOf(szukanytekst, pozycjaOd);
                }
            }
            //Jesli szukamy od poczatku w strone zaznaczonego tekstu
            else
            {
                //z ciagu znakow wyciagamy wszystko od poczatku, do miejsca w ktorym jest kursor.
                //potem wyszukujemy sobie w tym tekscie co nas interesuje
                string tekstBezKonca = uxWartosc.Text.Substring(0, uxWartosc.SelectionStart);
                // Only text before the caret is searched. With "abcabc" and the caret at 3, the
                // prefix "abc" gives 0. A match that starts before the caret but runs past it is
                // not found.
                if (!wielkoscliter)
                {
                    indeks = tekstBezKonca.ToLower().LastIndexOf(szukanytekst.ToLower());
                }
                else
                {
                    indeks = tekstBezKonca.LastIndexOf(szukanytekst);
                }
            }

            //pokazuje informacje ze nie znaleziono szukanego tekstu
            if (indeks == -1)
            {
                // With no match, a message is shown and indeks stays -1, so
                // znajdzIZaznaczTekstEdycji then does nothing.
                szukajPusto();
            }
        }

        private void szukajPusto()
        {
            this.Context.ViewManager.ShowMessage(OptimaMessageId.BrakWynikow);
        }

        /// <summary>
        /// Selects the match at indeks with the length of the search text, then clears indeks so a
        /// stale match is not selected again.
        /// </summary>
        private void znajdzIZaznaczTekstEdycji()
        {
            if (indeks != -1)
            {
                this.uxWartosc.Focus();
                this.uxWartosc.SelectionStart = indeks;
                this.uxWartosc.SelectionLength = szukanytekst.Length;
                //zeruje bo mozliwe ze po uzyciu f3 zostanie oper - to by oznaczalo
                //ze petla indeks zawsze by zostala uruchomiona bez wyszukiwania
                //a chcemy wyszukiwanie za kazdym razem od nowa ( bo moze zmmienic odwolanie w zaznaczonym miejscu)
                indeks = -1;
                // Brings the selected match into view.
                this.uxWartosc.ScrollToCaret();
            }
        }

        /// <summary>
        /// Handler na zdarzenie poprawnego wyszukania tekstu w ZnajdzTekstEdycji
        /// </summary>
        private void formaZnajdzTekst_GetText(object sender, EventArgs e)
        {
            //bralem tekstZnaleziony z getera ale to zmienialo o jeden znak początek i długośc zaznaczenia.
            szukanytekst = ((ZnajdzTekstEdycjaAnalizyView)sender).Tekst;
            // The search direction and case sensitivity are copied before searching because Szukaj
            // reads them from the fields.
            szukajWGore = ((ZnajdzTekstEdycjaAnalizyView)sender).WGore;
            wielkoscliter = ((ZnajdzTekstEdycjaAnalizyView)sender).UwzgledniajWielkoscLiter;
            // This only finds the match. It is selected when OnActivated runs after the dialog
            // closes.
            Szukaj();
        }

        /// <summary>
        /// Hooked to the form's KeyUp in InitializeComponent. When the IsSearch extension
        /// recognises the key, it opens the find dialog just as the menu item does.
        /// </summary>
        private void RozneForm_KeyUp(object sender, KeyEventArgs e)
        {
            //ustawiam na szukaj tekstu w zadanym formularzu
            if (e.KeyData.IsSearch() == true)
            {
                MenuItemZnajdzPsClick(sender, new EventArgs());
            }
        }

        #endregion Metody ZnajdzTekstEdycji

        #region IZaznaczonyTekst Members

        /// <summary>
        /// Stores the host text and selection. Substring throws if start plus length goes past the
        /// end of the text. The context menu is built only here, so this call has to come before
        /// the menu or search is used.
        /// </summary>
        public void ZaznaczonyTekst(string Tekst, int PoczatekZaznaczenia, int DlugoscZaznaczenia)
        {
            this.tekstWejsciowy = Tekst;
            this.poczatekZaznaczenia = PoczatekZaznaczenia;
            this.dlugoscZaznaczeniaTekstu = DlugoscZaznaczenia;

            string selectedText = tekstWejsciowy.Substring(poczatekZaznaczenia, dlugoscZaznaczeniaTekstu);

            //kiedy jest zaznacz jedno slowo to domysĹ›lnie
            //nie jest zaznaczony cały wyraz (tu @odw) jako selectText tylko nic
            //stąd ten szukacz
            if (selectedText.Length == 0)
            {
                int selStart;
                int selLength;

                // In "x /@Type=1" with the caret at 4, this gives start 2, length 8 and the text
                // "/@Type=1". If no reference covers the caret, an empty text is returned and the
                // range stays empty.
                selectedText = PobierzOdwolanie(tekstWejsciowy, poczatekZaznaczenia, out selStart, out selLength);
                poczatekZaznaczenia = selStart;
                dlugoscZaznaczeniaTekstu = selLength;
            }

            // uwypuklId parses this text in OnLoad.
            this.tekstZaznaczony = selectedText;
            dodajKontektoweMenu(uxWartosc);
        }

        public string TekstWyjsciowy
        {
            get
            {
                string szblon = tekstWejsciowy.Substring(0, poczatekZaznaczenia) + ParametrGraficzny +
                    tekstWejsciowy.Substring(poczatekZaznaczenia + dlugoscZaznaczeniaTekstu);
                return szblon;
            }
        }

        /// <summary>
        /// Caret position just after the inserted preview. In the example above it is 2 + 10 = 12.
        /// </summary>
        public int PozycjaKursora
        {
            get { return poczatekZaznaczenia + ParametrGraficzny.Length; }
        }

        /// <summary>
        /// Length of the replaced range after any widening in ZaznaczonyTekst. Callers copy it back
        /// into their own text box.
        /// </summary>
        public int DlugoscZaznaczenia
        {
            get { return dlugoscZaznaczeniaTekstu; }
        }

        /// <summary>
        /// Start of the replaced range after any widening.
        /// </summary>
        public int PoczatekZaznaczenia
        {
            get { return poczatekZaznaczenia; }
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageList;
        private Optima.Common.View.WinForms.Controls.OpLabel uxLista_Prompt;
        /// <summary>
        /// Dropdown of parameter names bound to the table built in uwypuklId.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpMultiColumnDropDown uxListaParametrowGraficznych;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWartosc_Prompt;
        /// <summary>
        /// Value editor. It receives the context menu and text inserted by the child editors.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpTextArea uxWartosc;
        /// <summary>
        /// Read-only preview whose text is the returned parameter line.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpTextArea uxPodglad;
        private Optima.Common.View.WinForms.Controls.OpLabel uxPodglad_Prompt;

        /// <summary>
        /// Disposes the designer container when disposing, then lets the base form release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It gives the Save button DialogResult OK (read by WindowAccepted),
        /// makes the preview read-only and hooks the form's KeyUp to RozneForm_KeyUp.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(DodanieParametruGraficznegoView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxImageList = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource();
            this.uxPodglad = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxPodglad_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWartosc_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWartosc = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.uxListaParametrowGraficznych = new Optima.Common.View.WinForms.Controls.OpMultiColumnDropDown();
            this.uxLista_Prompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodglad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartosc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaParametrowGraficznych.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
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
            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            this.uxRibbonToolsPage.Visible = false;
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxPodglad, resources.GetString("uxPodglad.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxWartosc, resources.GetString("uxWartosc.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxListaParametrowGraficznych, resources.GetString("uxListaParametrowGraficznych.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Images = this.uxImageList;
            this.uxRibbon.LargeImages = this.uxImageList;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxPodglad
            // 
            resources.ApplyResources(this.uxPodglad, "uxPodglad");
            this.uxPodglad.MenuManager = this.uxRibbon;
            this.uxPodglad.Name = "uxPodglad";
            this.uxPodglad.Properties.ReadOnly = true;
            this.uxPodglad.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // uxPodglad_Prompt
            // 
            resources.ApplyResources(this.uxPodglad_Prompt, "uxPodglad_Prompt");
            this.uxPodglad_Prompt.Name = "uxPodglad_Prompt";
            // 
            // uxWartosc_Prompt
            // 
            resources.ApplyResources(this.uxWartosc_Prompt, "uxWartosc_Prompt");
            this.uxWartosc_Prompt.Name = "uxWartosc_Prompt";
            // 
            // uxWartosc
            // 
            resources.ApplyResources(this.uxWartosc, "uxWartosc");
            this.uxWartosc.MenuManager = this.uxRibbon;
            this.uxWartosc.Name = "uxWartosc";
            // 
            // uxListaParametrowGraficznych
            // 
            resources.ApplyResources(this.uxListaParametrowGraficznych, "uxListaParametrowGraficznych");
            this.uxListaParametrowGraficznych.MenuManager = this.uxRibbon;
            this.uxListaParametrowGraficznych.Name = "uxListaParametrowGraficznych";
            this.uxListaParametrowGraficznych.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxListaParametrowGraficznych.Properties.Buttons"))))});
            // 
            // uxLista_Prompt
            // 
            resources.ApplyResources(this.uxLista_Prompt, "uxLista_Prompt");
            this.uxLista_Prompt.Name = "uxLista_Prompt";
            // 
            // DodanieParametruGraficznegoView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxPodglad);
            this.Controls.Add(this.uxPodglad_Prompt);
            this.Controls.Add(this.uxWartosc_Prompt);
            this.Controls.Add(this.uxWartosc);
            this.Controls.Add(this.uxListaParametrowGraficznych);
            this.Controls.Add(this.uxLista_Prompt);
            this.MinimumSize = this.Size;
            this.Name = "DodanieParametruGraficznegoView";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RozneForm_KeyUp);
            this.Controls.SetChildIndex(this.uxLista_Prompt, 0);
            this.Controls.SetChildIndex(this.uxListaParametrowGraficznych, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxWartosc, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxWartosc_Prompt, 0);
            this.Controls.SetChildIndex(this.uxPodglad_Prompt, 0);
            this.Controls.SetChildIndex(this.uxPodglad, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPodglad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWartosc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListaParametrowGraficznych.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
