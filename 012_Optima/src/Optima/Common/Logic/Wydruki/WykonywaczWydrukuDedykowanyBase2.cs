using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Printing.sPrint.Base;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Threading.Tasks;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.Wydruki
{
    public class WykonywaczWydrukuDedykowanyBase2
    {
        protected string m_svr;
        protected string m_db;
        protected string m_uid;
        protected System.Security.SecureString m_pass;
        protected bool m_NT;

        public WykonywaczWydrukuDedykowanyBase2(Wydruk wydruk, WykonywaczWydruku wykonywacz)
        {
            Wydruk = wydruk;
            WykonywaczWydruku = wykonywacz;
            // The setter accepts null and leaves no device. Uruchom and PobierzMarginesy rely on a
            // device being assigned later.
            Urzadzenie = null;
        }

        public virtual string NazwaSilnika
        {
            get { return ""; }
        }

        #region Zestawienie property - dostępne ze wszystkimi silnikami

        private Wydruk m_Wydruk;
        public Wydruk Wydruk
        {
            get { return m_Wydruk; }
            set
            {
                m_Wydruk = value;
                // Setting the printout also overwrites DefinicjaWydruku with its definition. A
                // null printout throws here.
                DefinicjaWydruku = m_Wydruk.Definicja;
            }
        }

        private UrzadzenieWydruku m_urzadzenie;

        private WykonywaczWydruku m_WykonywaczWydruku;
        public WykonywaczWydruku WykonywaczWydruku
        {
            get { return m_WykonywaczWydruku; }
            set { m_WykonywaczWydruku = value; }
        }

        /// <summary>
        /// Nadrzędna metoda, ustawia parametry połączenia przekazywane z emiatora.
        /// </summary>
        public void UstawDanePolaczeniaZBaza(string svr, string db, bool bNT, string uid, System.Security.SecureString pass)
        {
            m_svr = svr;
            m_db = db;
            m_NT = bNT;
            // With Windows authentication, the user name and password passed in are discarded.
            // Empty values are stored instead, so no credential is held.
            if (m_NT == false)
            {
                m_uid = uid;
                m_pass = pass;
            }
            else
            {
                m_uid = string.Empty;
                m_pass = string.Empty.ToSecureString();
            }
        }

        /// <summary>
        /// Silnik może obsługiwać zażądonie dla silnika zewnętrznego do zatrzymania ew. procesu.
        /// Domyslnie - silniki nie wspierają.
        /// </summary>
        public virtual void ZatrzymajSilnik()
        {
            
        }
        #endregion Zestawienie property - dostępne ze wszystkimi silnikami

        #region Definicja wydruków - property przydatne tylko w trybie tej samej maszyny

        /// <summary>
        /// Wartość informuje czy definicja wydruku ma być przechowywana w pliku, czy też w pamięci jako string.
        /// </summary>
        public virtual bool CzyDefinicjaWydrukuWPliku
        {
            get { return m_czyDefinicjaWPliku; }
            set { m_czyDefinicjaWPliku = value; }
        }
        /// <summary>
        /// Defaults to true, so the definition is kept in a file unless a derived engine changes
        /// it.
        /// </summary>
        private bool m_czyDefinicjaWPliku = true;


        private string m_xml_Definicja = "";
        public virtual string DefinicjaWydruku
        {
            get { return m_xml_Definicja; }
            set { m_xml_Definicja = value; }
        }

        public string PlikDefinicji
        {
            get { return m_FilePathDefinicja; }
            set { m_FilePathDefinicja = value; }
        }
        private string m_FilePathDefinicja = "";




        public virtual void ModyfikujDefinicjePrzedZapisaniemDoPliku()
        {

        }
        #endregion Definicja wydruków - property przydatne tylko w trybie tej samej maszyny


        #region Filtrowanie - dostępne ze wszystkimi silnikami

        public virtual string FiltrDefinicji_Silnik
        {
            get { return m_xml_FiltrDefinicji; }
            set { m_xml_FiltrDefinicji = value; }
        }
        private string m_xml_FiltrDefinicji;

        public virtual string FiltrBiezacy_Silnik
        {
            get { return m_xml_FiltrBiezacy; }
            set { m_xml_FiltrBiezacy = value; }
        }
        private string m_xml_FiltrBiezacy;

        /// <summary>
        /// Metoda z definicji wydruków filtruje bieżący zbiór danych.
        /// </summary>
        public virtual void UstawFiltr(string _sqlFilter, bool _dopisz)
        {
            // The base class ignores _dopisz and always replaces the current filter with
            // _sqlFilter. Derived engines may append instead.
            this.FiltrBiezacy_Silnik = _sqlFilter;
        }

        #endregion Sortowanie i filtrowanie - dostępne ze wszystkimi silnikami


        #region Sortowanie - dostępne ze wszystkimi silnikami

        public virtual TypSortowaniaWydruku TypSortowania
        {
            // The base class reports string sorting. SortowanieDefinicji_Silnik and
            // SortowanieBiezace_Silnik are typed as object so that engines can use other
            // representations.
            get { return TypSortowaniaWydruku._string_; }
        }

        public virtual object SortowanieDefinicji_Silnik
        {
            get { return m_xml_SortowanieDefinicji; }
            set { m_xml_SortowanieDefinicji = value; }
        }
        private object m_xml_SortowanieDefinicji = null;

        public virtual object SortowanieBiezace_Silnik
        {
            get { return m_xml_SortowanieBiezace; }
            set { m_xml_SortowanieBiezace = value; }
        }
        private object m_xml_SortowanieBiezace = null;

        public virtual void UstawSortowanie(object _sortowanie)
        {
        }
        #endregion Sortowanie - dostępne ze wszystkimi silnikami


        public virtual IDictionary<string, DynamicParameter> WczytajParametryDynamiczne()
        {
            // Returns a new empty dictionary on each call, so callers can add entries without
            // affecting other calls.
            return new Dictionary<string, DynamicParameter>();
        }

        public virtual UrzadzenieWydruku Urzadzenie
        {
            get { return m_urzadzenie; }
            // A null value is stored as null. Any other device is cloned, so later caller edits do
            // not leak in.
            set { m_urzadzenie = (UrzadzenieWydruku)value?.Clone(); }
        }

        public virtual bool ObslugaNatywnegoEksportuDoPDF
        {
            get { return false; }
        }

        public virtual bool CzyOdczytLandscapeWymagaUruchomieniaSilnika
        {
            get { return false; }
        }

        public virtual bool Landscape
        {
            get { return false; }
        }

        protected void PobierzMarginesy(PrinterSettings _ps, out int _ml, out int _mg)
        {
            _ml = -1;
            _mg = -1;

            // The dialog margin wins over the stored one only for this device type. Otherwise a
            // negative stored margin yields -1, meaning no margin is set. For example, a stored
            // MarginesL of 20 gives _ml = 20, and -5 gives -1.
            if (Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna)
            {
                if (Wydruk.PrinterSettingsDialog_ZmienionoMarginesL)
                    _ml = _ps.DefaultPageSettings.Margins.Left;
                else if (Wydruk.MarginesL >= 0)
                    _ml = Wydruk.MarginesL;
                else
                    _ml = -1;

                if (Wydruk.PrinterSettingsDialog_ZmienionoMarginesG)
                    _mg = _ps.DefaultPageSettings.Margins.Top;
                else if (Wydruk.MarginesG >= 0)
                    _mg = Wydruk.MarginesG;
                else
                    _mg = -1;
            }
            else
            {
                if (Wydruk.MarginesL >= 0)
                    _ml = Wydruk.MarginesL;
                else
                    _ml = -1;

                if (Wydruk.MarginesG >= 0)
                    _mg = m_Wydruk.MarginesG;
                else
                    _mg = -1;
            }
        }

        /// <summary>
        /// Informuje czy dany silnik w ogóle obsługuje formularze wieloegzemplarzowe, tj zawierające sekwencję do
        /// numerowania wydruków.
        /// </summary>
        public virtual bool CzyObslugaNumeruKopiiWDefinicji()
        {
            return false;
        }

        /// <summary>
        /// Informuje silnik jakie bieżąco dany wydruk ma mieć numer.
        /// </summary>
        public virtual void UstawNrKopii(int _nrKopii)
        {
        }

        public virtual System.Collections.Generic.IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku
        {
            get
            {
                // A new list is built on every read, so a caller that modifies it does not change
                // what other callers see. By default only the two PDF formats are supported.
                return new List<UrzadzenieWydrukuFormatEksportu>()
                {
                    UrzadzenieWydrukuFormatEksportu.PortableDocFormat,
                    UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword
                };
            }
        }
        public virtual string ObliczTymczasowyPlikDefinicji()
        {
            return Optima.Common.Helpers.FileHelper.GetSafeTempFileName(null);
        }


        /// <summary>
        /// Właściwość informuje czy edycja definicji wydruków wymaga obsługi silnika. Przykładowo dla bezpośrednich 
        /// formularzy kodu C# nie ma znaczenia silnik.
        /// W przypadku potrzeby dostępu do silnika, dedykowana implementacja musi względej obejść problem wielowątkowości w sposób
        /// jawny - mianowicie co sąd ew. bezpośredni dostęp silnika do wątku interfejsu przekazywanego metodzie EdytujDefinicje.
        /// </summary>
        public virtual bool CzyEdycjaDefinicjiWymagaSilnika
        {
            get { return false; }
        }

        /// <summary>
        /// Wywołanie rozpoczyna edycję definicji wydruków powiązanych z silnikiem. Wywołanie musi odbyć się w jednym głównym wątku
        /// aby wszystkie implementacje silników zachowały się tożsamie - dlatego wymagany jest przekazywany widok interfejsu użytkownika,
        /// jako że wywołanie metody 'Invoke' na kontrolkach WinForm traktuje w implementacji główny wątek aplikacji WinForm.
        /// </summary>
        /// <returns>Obiekt reprezentujący referencję do obiektu zarządzającego edycją wydruku - przykładowo ReportDesignTool.DesignTool instancji wydruków DevExpress'a</returns>
        public virtual object EdytujDefinicje(IPrintView printView, IDictionary<string, object> parametryDodatkowe)
        {
            // Null from the base class means the engine offers no object for editing the
            // definition.
            return null;
        }

        public virtual object Podgladaj(IPrintView printView)
        {
            return null;
        }


        /// <summary>
        /// Does nothing by default and completes immediately.
        /// </summary>
        public virtual async Task PodgladajAsync(IPrintView widokWydruku)
        {
        }


        public virtual object Drukuj(int iloscKopii)
        {
            return null;
        }

        /// <summary>
        /// Does nothing by default and completes immediately. iloscKopii is ignored.
        /// </summary>
        public virtual async Task DrukujAsync(int iloscKopii)
        {
        }

        public virtual object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, string plikWynikowy)
        {
            return null;
        }

        /// <summary>
        /// Engines that can run without a device must override this. The base class always throws
        /// and names the engine from NazwaSilnika in the message.
        /// </summary>
        public virtual object Uruchom()
        {
            throw new InvalidOperationException(string.Format(Wydruki_Resources.Wydruki_tego_typu_nie_mogą_być_wykonywane_bez_podania_urządzenia, NazwaSilnika));
        }
    }
}
