using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CDNBase;
using CDNHeal;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Services
{
    /// <summary>
    /// Serwis udostępniający operacje na elementach słownika Typy dokumentów.
    /// </summary>
    public class DefinicjeDokumentowService : BaseModuleService
    {
        #region Stałe

        #region Numeracja dok.

        /// <summary>
        /// Prymityw numeracji dokumentu do wstawienia bez znaku /
        /// </summary>
        public const string PrymitywNumeracjiDokumentowBrak = "@brak";

        /// <summary>
        /// Nazwa prymitywu numeracji dokumentu do wstawienia bez znaku /
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiDokumentowBrakNazwa = "[---]";

        /// <summary>
        /// Prymityw numeracji dokumentu do wstawienia jako symbol dokumentu
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiDokumentowSymbol = "@symbol";

        /// <summary>
        /// Prymityw numeracji dokumentu do wstawienia jako rejestr dokumentu
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiDokumentowRejestr = "@rejestr";

        /// <summary>
        /// Prymityw numeracji dokumentu do wstawienia jako miesiąc dokumentu
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiDokumentowMiesiac = "@miesiac";

        /// <summary>
        /// Prymityw numeracji dokumentu do wstawienia jako rok kalendarzowy dokumentu
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiDokumentowRokKal = "@rok_kal";

        /// <summary>
        /// Prymityw numeracji dokumentu do wstawienia jako rok obrachunkowy dokumentu
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiDokumentowRokObr = "@rok_obr";

        /// <summary>
        /// Prymityw numeracji dokumentu do wstawienia jako magazyn dokumentu
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiDokumentowMagazyn = "@magazyn";

        /// <summary>
        /// Prymityw numeracji dokumentu do wstawienia jako numer dokumentu z zerami
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiDokumentowNumer = "@numer";

        /// <summary>
        /// Prymityw numeracji dokumentu do wstawienia jako numer dokumentu bez zer
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiDokumentowNumerS = "@numerS";

        /// <summary>
        /// Prymityw numeracji dokumentu do wstawienia jako katalog dokumentu
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiDokumentowKatalog = "@katalog";
        
        /// <summary>
        /// Prymityw numeracji dokumentu do wstawienia jako /
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiDokumentowSeparator = "/";



        /// <summary>
        /// Sumbol dokumentu do użycia na przykładzie
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiPrzykladSymbol = "FAVAT";

        /// <summary>
        /// Rejestr dokumentu do użycia na przykładzie
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiPrzykladRejestr = "SERIA";

        /// <summary>
        /// Numer dokumentu do użycia na przykładzie
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiPrzykladNumer = "001234";

        /// <summary>
        /// Numer dokumentu do użycia na przykładzie
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiPrzykladNumerS = "1234";

        /// <summary>
        /// Magazyn dokumentu do użycia na przykładzie
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiPrzykladMagazyn = "MAG";

        /// <summary>
        /// Typ dokumentu do użycia na przykładzie
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiPrzykladTyp = "EMAIL";

        /// <summary>
        /// Katalog dokumentu do użycia na przykładzie
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public const string PrymitywNumeracjiPrzykladKatalog = "KATAL";
        #endregion

        #endregion

        #region Konstruktor

        /// <summary>
        /// Tworzy serwis obsługujący słownik definicji dokumentów.
        /// </summary>
        /// <param name="context">Globalny kontekst programu OptimaContext</param>
        internal DefinicjeDokumentowService(OptimaContext context) : base(context)
        {
        }

        #endregion

        #region Metody publiczne

        public IDictionary<IDefinicjaDokumentu, string> DefinicjeDokumentowObj(IDefinicjaDokumentu defDok, int klasa, ISession session)
        {
            // Reading the ID of an unsaved or null definition can throw; defSource then stays 0
            // and no row matches it.
            int defSource=0;
            try
            {
                defSource = defDok.ID;
            }
            catch { }

            IDictionary<IDefinicjaDokumentu, string> rv = new Dictionary<IDefinicjaDokumentu, string>();

            // klasa is an int, so formatting it into the SQL cannot inject text; only active
            // definitions are listed.
            string sqlDefDok = string.Format("SELECT DDf_DDfID FROM cdn.DokDefinicje WHERE DDf_Klasa = {0} AND DDf_Nieaktywna = 0", klasa);

            foreach (DataRow row in context.Data.SqlUtils.GetSqlDataTable(sqlDefDok, false).Rows)
            {
                int id = Convert.ToInt32(row["DDf_DDfID"].GetInt());
                // The caller's own definition object is reused as the key instead of opening a
                // second read-only copy, so the caller can find it in the dictionary by reference.
                if (id == defSource)
                {
                    rv[defDok] = defDok.Symbol;
                }
                else
                {
                    IDefinicjaDokumentu defDokumentu = session.CreateObjectRO("CDN.DefinicjeDokumentow", eOpenMode.Keyed, "DDf_DDfID = " + id) as IDefinicjaDokumentu;

                    rv[defDokumentu] = defDokumentu.Symbol;
                }
            }
            
            return rv;
        }

        public IDictionary<int, string> DefinicjeDokumentowID(int klasa, ISession session)
        {
            IDictionary<int, string> rv = new Dictionary<int, string>();

            string sqlDefDok = string.Format("SELECT DDf_DDfID FROM cdn.DokDefinicje WHERE DDf_Klasa = {0} AND DDf_Nieaktywna = 0", klasa);

            foreach (DataRow row in context.Data.SqlUtils.GetSqlDataTable(sqlDefDok, false).Rows)
            {
                int id = Convert.ToInt32(row["DDf_DDfID"].GetInt());

                IDefinicjaDokumentu defDokumentu = session.CreateObjectRO("CDN.DefinicjeDokumentow", eOpenMode.Keyed, "DDf_DDfID = " + id) as IDefinicjaDokumentu;

                rv[id] = defDokumentu.Symbol;
            }

            return rv;
        }


        /// <summary>
        /// Metoda obliczająca przykładowy numer dokumentu do numeracji automatycznej na podstawie szablonu
        /// </summary>
        /// <param name="_sSchematNumeracji"></param>
        /// <param name="_sSymbol"></param>
        /// <param name="_sRejestr"></param>
        /// <param name="_sMagazyn"></param>
        /// <param name="_sKatalog"></param>
        /// <param name="_klasa"></param>
        /// <returns></returns>
        public string ObliczPrzykladowyNumerDokumentu(string _sSchematNumeracji, string _sSymbol, string _sRejestr, string _sMagazyn, string _sKatalog, int _klasa)
        {
            string _sBufor1, _sBufor2, _sBufor3, _sBufor4, _sBufor5;
            string _sSchematNumeracjiTRET = string.Empty;             

            // At most five segments are kept; any further '/'-separated segments are dropped from
            // the sample.
            RozbijSchematNumeracji(_sSchematNumeracji, out _sBufor1, out _sBufor2, out _sBufor3, out _sBufor4, out _sBufor5, _klasa);

            _sSchematNumeracjiTRET = DodajPrymitywDoNumeru(_sBufor1, _sSchematNumeracjiTRET, _sSymbol, _sRejestr, _sMagazyn, _sKatalog, _klasa);
            _sSchematNumeracjiTRET = DodajPrymitywDoNumeru(_sBufor2, _sSchematNumeracjiTRET, _sSymbol, _sRejestr, _sMagazyn, _sKatalog, _klasa);
            _sSchematNumeracjiTRET = DodajPrymitywDoNumeru(_sBufor3, _sSchematNumeracjiTRET, _sSymbol, _sRejestr, _sMagazyn, _sKatalog, _klasa);
            _sSchematNumeracjiTRET = DodajPrymitywDoNumeru(_sBufor4, _sSchematNumeracjiTRET, _sSymbol, _sRejestr, _sMagazyn, _sKatalog, _klasa);
            _sSchematNumeracjiTRET = DodajPrymitywDoNumeru(_sBufor5, _sSchematNumeracjiTRET, _sSymbol, _sRejestr, _sMagazyn, _sKatalog, _klasa);

            return _sSchematNumeracjiTRET;
        }

        /// <summary>
        /// Rozbija schemat numeracji na maksymalnie pięć prymitywów w formacie systemowym
        /// </summary>
        private void RozbijSchematNumeracji(string _sSchematNumeracji, out string _sBufor1, out string _sBufor2, out string _sBufor3, out string _sBufor4, out string _sBufor5, int _klasa)
        {
            _sBufor1 = string.Empty; _sBufor2 = string.Empty; _sBufor3 = string.Empty; _sBufor4 = string.Empty; _sBufor5 = string.Empty;
            int _licznikB = 0;
            int i = 0;
            int _pozycja;

            do
            {
                // Each pass takes the text up to the next '/'; when no separator remains, the rest
                // of the template is the last segment and the loop ends.
                _pozycja = _sSchematNumeracji.IndexOf(PrymitywNumeracjiDokumentowSeparator, i);
                string bufor;
                if (_pozycja >= 0)
                {
                    // Segments are converted from the form primitive ("@symbol") to the system
                    // label ("[symbol dokumentu]"); unknown segments become empty and add nothing
                    // to the sample.
                    bufor = PrymitywS2N(_sSchematNumeracji.Substring(i, _pozycja - i), _klasa);
                    _licznikB++;
                    i = _pozycja + 1;
                }
                else
                {
                    bufor = PrymitywS2N(_sSchematNumeracji.Substring(i), _klasa);
                    _licznikB++;
                    i = _pozycja + 1;
                }

                switch (_licznikB)
                {
                    case 1: _sBufor1 = bufor; break;
                    case 2: _sBufor2 = bufor; break;
                    case 3: _sBufor3 = bufor; break;
                    case 4: _sBufor4 = bufor; break;
                    case 5: _sBufor5 = bufor; break;
                }
            } while (_pozycja >= 0);
        }

        /// <summary>
        /// Metoda tłumaczy prymitywy zapisane w formacie systemowym na prymityw odpowiedni dla dla formatki
        /// </summary>
        /// <param name="_sPrymitywN"></param>
        /// <returns></returns>
        [System.ComponentModel.Localizable(false)]
        public string PrymitywN2S(string _sPrymitywN)
        {
            // Department, currency and type labels all map back to the warehouse primitive, and
            // "[seria]" maps back to the register primitive, so the reverse mapping is
            // many-to-one.
            if (_sPrymitywN == "[wydział]" || _sPrymitywN == "[waluta]" || _sPrymitywN == "[typ]")
            {
                return (PrymitywNumeracjiDokumentowMagazyn);
            }
            else if (_sPrymitywN == "[seria]")
            {
                return (PrymitywNumeracjiDokumentowRejestr);
            }
            else
            {
                foreach (KeyValuePair<string, string> kvp in PrymitywyNumeracjiDokumentowDict)
                {
                    if (kvp.Value == _sPrymitywN)
                        return kvp.Key;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Metoda tłumaczy prymitywy zapisane w formatce numeracji na format systemowy
        /// </summary>
        /// <param name="_sPrymitywS"></param>
        /// <param name="_klasa"></param>
        /// <returns></returns>
        [System.ComponentModel.Localizable(false)]
        public string PrymitywS2N(string _sPrymitywS, int _klasa)
        {
            // The warehouse and register primitives are stored under different labels depending on
            // the document class; the order of these checks decides which label wins.
            if (CzyKlasaPK(_klasa) && _sPrymitywS == PrymitywNumeracjiDokumentowMagazyn)
            {
                return ("[wydział]");
            }
            else if (_klasa == 225 && _sPrymitywS == PrymitywNumeracjiDokumentowMagazyn)
            {
                return ("[waluta]");
            }
            else if (CzyKlasaWiadomosc(_klasa) && _sPrymitywS == PrymitywNumeracjiDokumentowMagazyn) 
            { 
                return ("[typ]"); 
            }
            else if ((_klasa != 201 && _klasa != 202 && _klasa != 211 && _klasa != 225) && _sPrymitywS == PrymitywNumeracjiDokumentowRejestr)
            { 
                return ("[seria]"); 
            }
            else
            {
                if (PrymitywyNumeracjiDokumentowDict.ContainsKey(_sPrymitywS))
                {
                    string _sTemp;
                    if (PrymitywyNumeracjiDokumentowDict.TryGetValue(_sPrymitywS, out _sTemp))
                    {
                        return _sTemp;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Metoda określa, czy podana klasa dokumentu należy do grupy dokumentów związanych z płatnościami gotówkowymi.
        /// </summary>
        /// <param name="_klasa"></param>
        /// <returns></returns>
        public bool CzyKlasaKB(int _klasa)
        {
            return (new int[] { 201, 202, 211, 221, 222, 223, 224, 225 }).Contains(_klasa);
        }

        /// <summary>
        /// Metoda określa, czy podana klasa dokumentu należy do grupy dokumentów magazynowych.
        /// </summary>
        /// <param name="_klasa"></param>
        /// <returns></returns>
        public bool CzyKlasaHaMag(int _klasa)
        {
            return (new int[] {
                 301, 302, 303, 304, 307, 306, 312, 310, 308, 309, 311,
                 305, 317, 318, 320, 322, 321, 350, 314, 313, 345
            }).Contains(_klasa);
        }

        /// <summary>
        /// Metoda określa, czy podana klasa dokumentu należy do grupy dokumentów księgowych.
        /// </summary>
        /// <param name="_klasa"></param>
        /// <returns></returns>
        public bool CzyKlasaPK(int _klasa)
        {
            return (new int[] { 600, 650 }).Contains(_klasa);
        }

        /// <summary>
        /// Metoda określa, czy podana klasa dokumentu należy do grupy dokumentów wiadomosci.
        /// </summary>
        /// <param name="_klasa"></param>
        /// <returns></returns>
        public bool CzyKlasaWiadomosc(int _klasa)
        {
            return (new int[] { 1010, 1011 }).Contains(_klasa);
        }

        /// <summary>
        /// Metoda określa, czy podana klasa dokumentu należy do grupy dokumentów SEK.
        /// </summary>
        /// <param name="_klasa"></param>
        /// <returns></returns>
        public bool CzyKlasaSEK(int _klasa)
        {
            return (new int[] { 750 }).Contains(_klasa);
        }

        /// <summary>
        /// Metoda określa, czy podana klasa dokumentu należy do grupy dokumentów SEKCFG.
        /// </summary>
        /// <param name="_klasa"></param>
        /// <returns></returns>
        public bool CzyKlasaSEKCFG(int _klasa)
        {
            return (new int[] { 751 }).Contains(_klasa);
        }

        /// <summary>
        /// Pobiera listę definicji dokumentu
        /// </summary>
        /// <param name="klasa">Klasa szukanych definicji</param>
        /// <param name="session">Sesja</param>
        public DataTable DefinicjeDokumentow(int klasa, ISession session)
        {
            DataTable rv = new DataTable();
            rv.Columns.Add("Id", typeof(int));
            rv.Columns.Add("Symbol", typeof(string));
            rv.Columns.Add("Nazwa", typeof(string));

            DataRow row;
            DataRowCollection rows = rv.Rows;

            foreach (IDefinicjaDokumentu o in GetCollection("CDN.DefinicjeDokumentow", session))
            {
                if (o.Klasa == klasa)
                {
                    if (o.Nieaktywna != 1)
                    {
                        row = rv.NewRow();
                        row["Id"] = o.ID;
                        row["Symbol"] = o.Symbol;
                        row["Nazwa"] = o.Nazwa;
                        rows.Add(row);
                    }
                }
            }

            return (rv);
        }

        /// <summary>
        /// Pobiera słownik definicji dokumentu
        /// </summary>
        /// <param name="klasa">Klasa szukanych definicji</param>
        /// <param name="_nieaktywne">Czy uwzględniać nieaktywne definicje</param>
        /// <param name="session">Sesja</param>
        public IDictionary<IDefinicjaDokumentu, string> DefinicjeDokumentowDict(int klasa, bool _nieaktywne, ISession session)
        {
            IDictionary<IDefinicjaDokumentu, string> dict = new Dictionary<IDefinicjaDokumentu, string>();

            foreach (IDefinicjaDokumentu o in GetCollection("CDN.DefinicjeDokumentow", session))
            {
                if (o.Klasa == klasa)
                {
                    if (_nieaktywne || o.Nieaktywna != 1)
                    {
                        dict[o] = o.Symbol;
                    }
                }
            }

            return dict;
        }

        #endregion

        #region Metody prywatne

        /// <summary>
        /// A new dictionary is built on every read; keys are form primitives and values are system
        /// labels.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        private IDictionary<string, string> PrymitywyNumeracjiDokumentowDict
        {
            get
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                // "@brak" maps to "[---]", which matches no case in DodajPrymitywDoNumeru, so such
                // a segment adds nothing to the sample number.
                dictionary.Add(DefinicjeDokumentowService.PrymitywNumeracjiDokumentowBrak, PrymitywNumeracjiDokumentowBrakNazwa);
                dictionary.Add(DefinicjeDokumentowService.PrymitywNumeracjiDokumentowSymbol, "[symbol dokumentu]");
                dictionary.Add(DefinicjeDokumentowService.PrymitywNumeracjiDokumentowRejestr, "[rejestr]");
                dictionary.Add(DefinicjeDokumentowService.PrymitywNumeracjiDokumentowNumer, "[numer z zerami]");
                dictionary.Add(DefinicjeDokumentowService.PrymitywNumeracjiDokumentowNumerS, "[numer bez zer]");
                dictionary.Add(DefinicjeDokumentowService.PrymitywNumeracjiDokumentowMiesiac, "[miesiąc]");
                dictionary.Add(DefinicjeDokumentowService.PrymitywNumeracjiDokumentowRokKal, "[rok kalendarzowy]");
                dictionary.Add(DefinicjeDokumentowService.PrymitywNumeracjiDokumentowRokObr, "[rok obrachunkowy]");
                dictionary.Add(DefinicjeDokumentowService.PrymitywNumeracjiDokumentowMagazyn, "[magazyn]");
                dictionary.Add(DefinicjeDokumentowService.PrymitywNumeracjiDokumentowKatalog, "[katalog]");

                return (dictionary);
            }
        }

        /// <summary>
        /// Dopisuje do przykładowego numeru wartość odpowiadającą prymitywowi zapisanemu w formacie systemowym
        /// </summary>
        private string DodajPrymitywDoNumeru(string _sBufor1, string _sSchematNumeracjiTRET, string _sSymbol, string _sRejestr, string _sMagazyn, string _sKatalog, int _klasa)
        {
            string _sTemp = _sSchematNumeracjiTRET;
            string _sTemp2 = string.Empty;
            // Month and year come from today's date, and the fiscal year is shown the same as the
            // calendar year. Example: 5 March gives "03" and the current calendar year.
            DateTime _dataBiezaca = DateTime.Today;
            string _miesiacBiezacy, _rokKalendarzowyBiezacy, _rokObrachunkowyBiezacy;
            _miesiacBiezacy = _dataBiezaca.Month.ToString();
            if (_miesiacBiezacy.Length == 1) _miesiacBiezacy = "0" + _miesiacBiezacy;
            _rokKalendarzowyBiezacy = _dataBiezaca.Year.ToString();
            _rokObrachunkowyBiezacy = _rokKalendarzowyBiezacy;

            string prymitywNumeracjiDok = PrymitywN2S(_sBufor1);
            if (prymitywNumeracjiDok != null)
            {
                switch (prymitywNumeracjiDok)
                {
                    // Symbol, register, warehouse and catalog go through _sTemp2 and are appended
                    // below; number, month and year primitives are appended here directly.
                    case PrymitywNumeracjiDokumentowSymbol:
                        _sTemp2 = (string.IsNullOrEmpty(_sSymbol) ? (PrymitywNumeracjiPrzykladSymbol) : _sSymbol);
                        break;
                    case PrymitywNumeracjiDokumentowNumerS:
                        _sTemp = ((string.IsNullOrEmpty(_sTemp)) ? PrymitywNumeracjiPrzykladNumerS : _sTemp + "/" + PrymitywNumeracjiPrzykladNumerS);
                        break;
                    case PrymitywNumeracjiDokumentowRejestr:
                        _sTemp2 = (string.IsNullOrEmpty(_sRejestr) ? (PrymitywNumeracjiPrzykladRejestr) : _sRejestr);
                        break;
                    case PrymitywNumeracjiDokumentowMiesiac:
                        _sTemp = ((string.IsNullOrEmpty(_sTemp)) ? _miesiacBiezacy : _sTemp + "/" + _miesiacBiezacy);
                        break;
                    case PrymitywNumeracjiDokumentowRokKal:
                        _sTemp = ((string.IsNullOrEmpty(_sTemp)) ? _rokKalendarzowyBiezacy : _sTemp + "/" + _rokKalendarzowyBiezacy);
                        break;
                    case PrymitywNumeracjiDokumentowRokObr:
                        _sTemp = ((string.IsNullOrEmpty(_sTemp)) ? _rokObrachunkowyBiezacy : _sTemp + "/" + _rokObrachunkowyBiezacy);
                        break;
                    case PrymitywNumeracjiDokumentowMagazyn:
                        // For message classes the warehouse slot holds a type, so its example
                        // value differs.
                        _sTemp2 = (string.IsNullOrEmpty(_sMagazyn) ? (CzyKlasaWiadomosc(_klasa) ? PrymitywNumeracjiPrzykladTyp : PrymitywNumeracjiPrzykladMagazyn) : _sMagazyn);
                        break;
                    case PrymitywNumeracjiDokumentowKatalog:
                        _sTemp2 = (string.IsNullOrEmpty(_sKatalog) ? PrymitywNumeracjiPrzykladKatalog : _sKatalog);
                        break;
                    case PrymitywNumeracjiDokumentowNumer:
                        _sTemp = ((string.IsNullOrEmpty(_sTemp)) ? PrymitywNumeracjiPrzykladNumer : _sTemp + "/" + PrymitywNumeracjiPrzykladNumer);
                        break;
                }

                // Segments are joined with '/', and there is no leading '/' when the number is
                // still empty.
                if (_sTemp2 != string.Empty) _sTemp = ((string.IsNullOrEmpty(_sTemp)) ? _sTemp2 : _sTemp + "/" + _sTemp2);
            }
            return _sTemp;
        }

        #endregion

    }
}
