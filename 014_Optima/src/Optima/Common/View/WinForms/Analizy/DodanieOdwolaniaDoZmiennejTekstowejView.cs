/*
 * Lets the user pick a text variable declared in the edited text and builds a ^^name reference to
 * put in place of the selection. The caller first passes the whole text and its selection to
 * ZaznaczonyTekst. When the form then loads, PodepnijZmienne reads that stored text to fill the
 * dropdown and preselect the current reference. Each change in the dropdown rewrites the read-only
 * preview. After the dialog closes, the caller reads WindowAccepted, TekstWyjsciowy and
 * PozycjaKursora, which all work from the stored text, start and length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.View.Presenters;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Optima.Common.View.WinForms.Analizy
{
    [Procedure(ProcedureId.DodanieOdwolaniaDoZmiennejTekstowej)]
    [View(ViewId.DodanieOdwolaniaDoZmiennejTekstowej)]
    public partial class DodanieOdwolaniaDoZmiennejTekstowejView : OpEditForm, IDodanieOdwolaniaDoZmiennejTekstowejView
    {
        #region Private fields
        private DodanieOdwolaniaDoZmiennejTekstowejPresenter _presenter;
        // Zaznaczony tekst
        private string _tekst_odwolanie;
        // Tekst wejsciowy
        private string _teksttotal;
        // Poczatek zaznaczonego tekstu
        private int _start;
        // Dlugosc skladnika do zamienienia
        private int _dlugosc;

        #endregion

        #region Constructors
        /// <summary>
        /// No presenter is created here. The empty defaults let PodepnijZmienne and TekstWyjsciowy
        /// run without throwing when ZaznaczonyTekst was never called.
        /// </summary>
        public DodanieOdwolaniaDoZmiennejTekstowejView()
          : base()
        {
            _presenter = null;
            _tekst_odwolanie = "";
            _teksttotal = "";
            _start = 0;
            _dlugosc = 0;
            InitializeComponent();
        }

        public DodanieOdwolaniaDoZmiennejTekstowejView(ViewContext context)
          : base(context)
        {
            _presenter = null;
            _tekst_odwolanie = "";
            _teksttotal = "";
            _start = 0;
            _dlugosc = 0;
            InitializeComponent();
            // The presenter is created only after InitializeComponent, so the controls it may
            // reach already exist.
            _presenter = new DodanieOdwolaniaDoZmiennejTekstowejPresenter(this);

            AttachPresenter(_presenter);
        }
        #endregion

        #region Overrided methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            uxZmienneTekstowe.TextChanged += new EventHandler(SkladowaSzablonu_ZmianaWyboru);

            PodepnijZmienne();
        }

        void SkladowaSzablonu_ZmianaWyboru(object sender, EventArgs args)
        {
            // The preview holds the reference form of the chosen name: picking Kwota shows
            // ^^Kwota, and Odwolanie returns exactly this text.
            uxPodglad.Text = "^^" + uxZmienneTekstowe.Text;
        }

        [System.ComponentModel.Localizable(false)]
        private void PodepnijZmienne()
        {
            List<string> s_wyrazenia = new List<string>();
            // Each declaration block runs from @TXT up to the next TXT@. For "@TXT^Kwota=12TXT@",
            // i is 0 and j is 13, which gives "@TXT^Kwota=12" and, after the splits below, the
            // name Kwota.
            int i = _teksttotal.IndexOf("@TXT", 0);
            while (i >= 0)
            {
                int j = _teksttotal.IndexOf("TXT@", i);
                if (j > 0)
                {
                    string s_w = _teksttotal.Substring(i, (j - i));
                    try
                    {
                        // A block with no '^' throws here and is skipped by the empty catch. A
                        // block with no '=' yields everything after the first '^'.
                        string n = s_w.Split(new char[] { '^' })[1].Split(new char[] { '=' })[0];

                        s_wyrazenia.Add(n);
                    }
                    catch (Exception)
                    { }
                }
                // The search restarts one character past the last @TXT, so each opening is visited
                // once. Repeated names are added repeatedly.
                i = _teksttotal.IndexOf("@TXT", i + 1);
            }

            uxZmienneTekstowe.DataSource = s_wyrazenia;
            // The first name is the default. It is replaced when the current selection matches a
            // name either as given or without its ^^ prefix.
            uxZmienneTekstowe.SelectedIndex = 0;
            if (s_wyrazenia.Contains(_tekst_odwolanie))
            {
                uxZmienneTekstowe.SelectedIndex = s_wyrazenia.IndexOf(_tekst_odwolanie);
            }
            else if (_tekst_odwolanie.StartsWith("^^") && s_wyrazenia.Contains(_tekst_odwolanie.Substring(2)))
            {
                uxZmienneTekstowe.SelectedIndex = s_wyrazenia.IndexOf(_tekst_odwolanie.Substring(2));
            }
        }


        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }
        #endregion
        /// <summary>
        /// Returns the first ^^ reference (ASCII letters, digits, underscore) whose span contains
        /// pos, both ends included. For "a ^^X1 b" with pos 6, the match at 2 of length 4
        /// qualifies, giving "^^X1", 2 and 4. With no match, it returns "" with selStart = pos and
        /// selLength 0.
        /// </summary>
        public string PobierzOdwolanie(string input, int pos, out int selStart, out int selLength)
        {
            
            selStart = pos;
            selLength = 0;
            string retVal = "";
            Regex specialCharacters = new Regex(@"\^\^([a-z]|[A-Z]|[0-9]|[_])+");
            MatchCollection matches = specialCharacters.Matches(input);
            selStart = pos;
            selLength = 0;
            foreach (Match match in matches)
            {
                if (match.Index <= pos && match.Index + match.Length >= pos)
                {
                    retVal = match.Value;
                    selStart = match.Index;
                    selLength = match.Length;
                    break;
                }
            }

            return retVal;
        }

        #region IDodanieOdwolaniaDoZmiennejTekstowejView members

        public string Odwolanie
        {
            get { return uxPodglad.Text; }
        }

        public bool WindowAccepted
        {
            get
            {
                // Only the save button sets DialogResult.OK, so any other way of closing counts as
                // rejected.
                if (DialogResult == System.Windows.Forms.DialogResult.OK)
                    return true;
                else
                    return false;
            }
        }

        public void ZaznaczonyTekst(string Tekst, int PoczatekZaznaczenia, int DlugoscZaznaczenia)
        {
            _teksttotal = Tekst;
            _start = PoczatekZaznaczenia;
            _dlugosc = DlugoscZaznaczenia;

            // Start and length must lie within Tekst, or Substring throws.
            string s_odw = _teksttotal.Substring(_start, _dlugosc);

            // With an empty selection, the reference under the cursor becomes the range to
            // replace.
            if (s_odw.Length == 0)
            {
                int PoczatekZaznaczeniaTemp, DlugoscZaznaczeniaTemp;
                s_odw = PobierzOdwolanie(_teksttotal, _start, out PoczatekZaznaczeniaTemp, out DlugoscZaznaczeniaTemp); ;
                _start = PoczatekZaznaczeniaTemp;
                _dlugosc = DlugoscZaznaczeniaTemp;
            }

            _tekst_odwolanie = s_odw;
        }

        public string TekstWyjsciowy
        {
            get{
                // Splices the preview into the stored range: "a ^^X1 b" with start 2 and length 4
                // becomes "a ^^Kwota b" for ^^Kwota.
                string s1 = _teksttotal.Substring(0, _start) + Odwolanie + _teksttotal.Substring(_start + _dlugosc);
                return s1;
            }
        }

        public int PozycjaKursora
        {
            // Puts the cursor right after the inserted reference, here 2 + 7 = 9.
            get { return _start + Odwolanie.Length; }
        }

        public int DlugoscZaznaczenia
        {
            get { return _dlugosc; }
        }

        public int PoczatekZaznaczenia
        {
            get { return _start; }
        }

        #endregion

    }
}
