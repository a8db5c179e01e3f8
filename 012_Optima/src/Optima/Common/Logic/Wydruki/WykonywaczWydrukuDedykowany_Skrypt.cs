namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Implementacja silnika wydruku dedykowanego dla sterownika skryptowego wydruku
    /// </summary>
    public class WykonywaczWydrukuDedykowany_Skrypt : IWykonywaczWydrukuDedykowany
    {
        #region Pola prywatne

        /// <summary>
        /// Wydruk (definicja wydruku)
        /// </summary>
        private Wydruk m_Wydruk;

        /// <summary>
        /// Odwołanie do obiektu wykonującego wydruk
        /// </summary>
        private WykonywaczWydruku m_WykonywaczWydruku;

        /// <summary>
        /// CzySilnikUruchomiony
        /// </summary>
        private bool m_CzySilnikUruchomiony;

        /// <summary>
        /// Definicja wykorzystywana do edycji i wykonania wydruku
        /// </summary>
        private string m_Definicja_Silnik;

        /// <summary>
        /// Filtr wykorzystywany do edycji i wykonania wydruku
        /// </summary>
        private string m_FiltrWydruku_Silnik;

        /// <summary>
        /// Filtr wynikowy wykorzystywany do edycji i wykonania wydruku
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        private string m_FiltrWynikowy_Silnik;

        /// <summary>
        /// Sortowanie wykorzystywane do edycji i wykonania wydruku
        /// </summary>
        private string m_SortowanieZDefinicji_Silnik;

        /// <summary>
        /// Sortowanie wynikowe wykorzystywane do edycji i wykonania wydruku
        /// </summary>
        private string m_SortowanieWynikowe_Silnik;

        /// <summary>
        /// Implementacja urządzenia wykorzystywanego do edycji i wykonania wydruku.
        /// </summary>
        private UrzadzenieWydruku m_UrzadzenieWydruku;

        /// <summary>
        /// Logger klasy.
        /// </summary>
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_Skrypt));

        /// <summary>
        /// Obiekt klasy logującej do pliku
        /// </summary>
        private Optima.Common.Helpers.Log4netHelper m_Logger;

        /// <summary>
        /// Typ pobranego języka skryptowego w Definicji *SQL][*JS*][Kod]
        /// </summary>
        private Optima.Common.Logic.DynamicParametersLanguage.ScriptLanguageType m_ScriptLanguageType;

        #endregion //Pola prywatne

        /// <summary>
        /// Every message gets the "WDSCR " prefix so this engine's entries can be told apart in the
        /// shared log; the level defaults to DebugInfo.
        /// </summary>
        private void _logInfo([System.ComponentModel.Localizable(false)] string _msg, Optima.Common.Helpers.LogInfoLevel _l = Optima.Common.Helpers.LogInfoLevel.DebugInfo)
        {
            m_Logger.Info(_logger, "WDSCR " + _msg, _l);
        }

        #region Konstruktor

        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        /// <param name="wydruk">Definicja wydruku</param>
        /// <param name="wykonywacz">Obiekt wykonujący wydruk</param>
        public WykonywaczWydrukuDedykowany_Skrypt(Wydruk wydruk, WykonywaczWydruku wykonywacz)
        {
            // The Printout setter also copies the definition into m_Definicja_Silnik, so the
            // printout has to be assigned before anything reads that field.
            this.Printout = wydruk;
            ustawLoggera();
            m_WykonywaczWydruku = wykonywacz;
        }

        /// <summary>
        /// Metoda ustawia obiekt loggujący do pliku
        /// </summary>
        private void ustawLoggera()
        {
            m_Logger = new Optima.Common.Helpers.Log4netHelper(Optima.Common.Helpers.LogInfoLevel.InnerException);
        }
        #endregion //Konstruktor

        #region IWykonywaczWydruku


        /// <summary>
        /// Wydruk (definicja wydruku)
        /// </summary>
        public Wydruk Printout
        {
            get { return m_Wydruk; }
            // Assigning a new printout replaces the working definition with the printout's own.
            // Edits made to m_Definicja_Silnik before that are lost.
            set
            {
                m_Wydruk = value;
                m_Definicja_Silnik = m_Wydruk.Definicja;
                ustawLoggera();
            }
        }

        /// <summary>
        /// Metoda ustawia dane połączenia z bazą danych, do ewentualnego wykorzystania dla pisików (np. silnik RaportAccess
        /// używa ActivX zamiast naszych bibliotek ADO)
        /// Nie wykorzystywany w sterowniku skryptowym
        /// </summary>
        /// <param name="svr"></param>
        /// <param name="db"></param>
        /// <param name="bNT"></param>
        /// <param name="uid"></param>
        /// <param name="pass"></param>
        public void UstawDanePolaczeniaZBaza(string svr, string db, bool bNT, string uid, System.Security.SecureString pass)
        {

        }

        /// <summary>
        /// Sprawdza, czy silnik jest uruchomiony.
        /// </summary>
        public bool CzySilnikUruchomiony
        {
            get { return m_CzySilnikUruchomiony; }
        }

        /// <summary>
        /// Uruchamia silnik.
        /// </summary>
        /// <param name="_logujDoBazy">Flaga logowania do bazy (nie wykorzystywana w sterowniku skryptowym).</param>
        public void UruchomSilnik(bool _logujDoBazy)
        {
            // Filters and sorting are reset on every start, so a filter or sort set before
            // UruchomSilnik does not survive it. Call UstawFiltr and UstawSortowanie after
            // starting.
            this._logInfo("Starting engine.", Optima.Common.Helpers.LogInfoLevel.EnterLeaveMethod);
            m_FiltrWydruku_Silnik = string.Empty;
            m_FiltrWynikowy_Silnik = string.Empty;
            m_SortowanieZDefinicji_Silnik = string.Empty;
            m_SortowanieWynikowe_Silnik = string.Empty;

            m_CzySilnikUruchomiony = true;
            this._logInfo("Engine started.", Optima.Common.Helpers.LogInfoLevel.DebugInfo);
        }

        /// <summary>
        /// Zatrzymuje silnik.
        /// </summary>
        public void ZatrzymajSilnik()
        {
            this._logInfo("Stopping engine. Stoppped.", Optima.Common.Helpers.LogInfoLevel.DebugInfo);
            m_CzySilnikUruchomiony = false;
        }

        /// <summary>
        /// Metoda generuje ścieżkę tymczasowego pliku XPT i rejestruje go w liście tymczasowych plików wydruku do usunięcia
        /// </summary>
        /// <returns>Ścieżka pliku</returns>
        private string getTemporaryFilePath()
        {
            // The file is registered for deletion straight away, so it is cleaned up even if the
            // editor or the import later throws.
            string plik = Optima.Common.Helpers.FileHelper.GetSafeTempFileName("xpt");
            WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(plik);
            return plik;
        }

        /// <summary>
        /// Rzeczywisty filtr wykorzystywany do wykonania wydruku.
        /// </summary>
        public string FiltrDefinicji_Silnik
        {
            get { return m_FiltrWydruku_Silnik; }
        }

        /// <summary>
        /// Metoda ustawia filtr wynikowy
        /// </summary>
        /// <param name="filtrSQL">Filtr</param>
        /// <param name="dopisz">
        /// True - Nowy filtr wynikowy to połączenie filtru wynikowego z definicji wydruku i przekazanego filtru SQL.
        /// False - Nowy filtr wynikowy to przekazany filtr.
        /// </param>
        public void UstawFiltr(string filtrSQL, bool dopisz)
        {
            this._logInfo(string.Format("Ustawienie filtra: {0}; dopisz = {1}", filtrSQL, dopisz), Optima.Common.Helpers.LogInfoLevel.EnterLeaveMethod);

            // An empty filter with dopisz keeps only the definition's filter. Without dopisz it
            // becomes "1=1", a condition that matches every row, so callers can still append it
            // after WHERE.
            if (string.IsNullOrEmpty(filtrSQL))
            {
                //przekazany filtr jest pusty
                if (dopisz)
                {
                    m_FiltrWynikowy_Silnik = m_FiltrWydruku_Silnik;
                }
                else
                {
                    m_FiltrWynikowy_Silnik = "1=1";
                }
            }
            else
            {
                //przekazany filtr SQL jest niepusty
                if (!string.IsNullOrEmpty(m_FiltrWydruku_Silnik))
                {
                    //filtr z definicji raportu nie jest pusty
                    if (dopisz)
                    {
                        // Both parts are wrapped in parentheses so an OR inside either one cannot
                        // change the precedence. For example, "a=1" and "b=2 OR c=3" give "(a=1)
                        // AND (b=2 OR c=3)".
                        m_FiltrWynikowy_Silnik = "(" + m_FiltrWydruku_Silnik + ")" + " AND " + "(" + KonwersjaNaFiltrWydruku(filtrSQL) + ")";
                    }
                    else
                    {
                        m_FiltrWynikowy_Silnik = KonwersjaNaFiltrWydruku(filtrSQL);
                    }
                }
                else
                {
                    //filtr z definicji raportu jest pusty
                    m_FiltrWynikowy_Silnik = KonwersjaNaFiltrWydruku(filtrSQL);
                }
            }

            this._logInfo(string.Format("m_FiltrWynikowy_Silnik = {0}", m_FiltrWynikowy_Silnik), Optima.Common.Helpers.LogInfoLevel.DebugInfo);


        }

        /// <summary>
        /// Bieżący filtr używany do wykonania wydruku - podany do metody IWykonywaczWydruku.UstawFiltr
        /// </summary>
        public string FiltrBiezacy_Silnik
        {
            get { return getFiltrWynikowy(); }
        }

        /// <summary>
        /// Metoda zwraca filtr w formacie silnika, używany przy wykonywaniu wydruku
        /// </summary>
        /// <returns>Filtr w formacie silnika, używany przy wykonaniu wydruku</returns>
        private string getFiltrWynikowy()
        {
            return m_FiltrWynikowy_Silnik;
        }
        /// <summary>
        /// This returns the filter unchanged, because the script engine takes the SQL filter text
        /// as it is.
        /// </summary>
        private string KonwersjaNaFiltrWydruku(string filtr)
        {
            return filtr;
        }

        /// <summary>
        /// Metoda ustawia sortowanie wynikowe
        /// </summary>
        /// <param name="sortowanie">Sortowanie</param>
        public void UstawSortowanie(object sortowanie)
        {
            this._logInfo(string.Format("Ustawienie sortowania: {0}", System.Convert.ToString(sortowanie)), Optima.Common.Helpers.LogInfoLevel.DebugInfo);

            // Only string sortings are accepted, which matches TypSortowania. Any other type,
            // including null, throws ArgumentException.
            if (!(sortowanie is string))
            {
                throw new System.ArgumentException(Optima.Common.Logic.Properties.Wydruki_Resources.Ten_silnik_wydruku_Skrypt_nie_obsługuje_sortowania_podanego_typu, "sortowanie");
            }

            // An empty or null string leaves the previous sorting in place instead of clearing it.
            if (!string.IsNullOrEmpty(System.Convert.ToString(sortowanie)))
            {
                m_SortowanieWynikowe_Silnik = System.Convert.ToString(sortowanie);
            }
        }

        /// <summary>
        /// Typ sortowania obsługiwany przez silnik
        /// </summary>
        public Optima.Common.Logic.Wydruki.TypSortowaniaWydruku TypSortowania
        {
            get { return Optima.Common.Logic.Wydruki.TypSortowaniaWydruku._string_; }
        }

        /// <summary>
        /// Rzeczywiste sortowanie wykorzystywane do wykonania wydruku
        /// </summary>
        public object SortowanieDefinicji_Silnik
        {
            get { return m_SortowanieZDefinicji_Silnik; }
        }

        /// <summary>
        /// Bieżące sortowanie używane do wykonania wydruku - podane do metody IWykonywaczWydruku.UstawSortowanie
        /// </summary>
        public object SortowanieBiezace_Silnik
        {
            get { return getSortowanieWynikowe(); }
        }

        /// <summary>
        /// Metoda zwraca sortowanie wynikowe
        /// </summary>
        /// <returns>Sortowanie w formacie silnika</returns>
        private string getSortowanieWynikowe()
        {
            return m_SortowanieWynikowe_Silnik;
        }

        /// <summary>
        /// Metoda wczytuje i przypisuje parametry dynamiczne do definicji wydruku
        /// </summary>
        public System.Collections.Generic.IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter> WczytajParametryDynamiczne()
        {
            // *CDN_FiltrApp* is replaced before the parameters are parsed, so parameters that
            // appear inside the application filter are found as well.
            Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager expressionManager = new Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager(m_Wydruk.Definicja.Replace("*CDN_FiltrApp*", m_Wydruk.FiltrAplikacji), m_Wydruk.ZmienneDynamiczne);
            return expressionManager.DynamicParameters;
        }

        /// <summary>
        /// Metoda przygotowuje definicję do wykonania wydruku
        /// </summary>
        /// <param name="numerKopii">Numer kopii</param>
        /// <returns>Definicja przygotowana do wykonania wydruku</returns>
        private string przygotujDefinicjeDoWykonaniaWydruku(int numerKopii)
        {
            this._logInfo(string.Format("Ustawianie parametrów"));

            string definicja = m_Definicja_Silnik;

            definicja = definicja.Replace("*CDN_FiltrApp*", m_Wydruk.FiltrAplikacji);

            int indeksTrescSkryptu;
            // This reads the script language marker and the position where the script body starts.
            // A definition without a JS, VB or JE section is rejected before any variables are
            // set.
            this.m_ScriptLanguageType = Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager.ReadScriptLanguage(definicja, out indeksTrescSkryptu);

            if (this.m_ScriptLanguageType == Optima.Common.Logic.DynamicParametersLanguage.ScriptLanguageType.None)
            {
                throw new Optima.Common.Exceptions.OptimaMessageException(Optima.Common.OptimaMessageId.Generic, new[]
                {
                    new Optima.Common.MessageParameter("1", Optima.Common.Logic.Properties.Wydruki_Resources.Nie_znaleziono_sekcji_JS_VB_JE)
                });
            }

            // CDN_Urzadzenie has to be set before the expression managers below are built, because
            // they take a snapshot of ZmienneDynamiczne. The matching parameter is updated as
            // well, since parameters and variables are stored separately.
            m_Wydruk.UstawZmiennaDynamiczna("CDN_Urzadzenie", (int)m_UrzadzenieWydruku.TypUrzadzenia,
                Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.IntegerNumber,
                Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueRange.GlobalOther);
            Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter urzadzeniePodgladParam1;
            if (m_Wydruk.ParametryDynamiczne != null && m_Wydruk.ParametryDynamiczne.TryGetValue("CDN_URZADZENIE", out urzadzeniePodgladParam1))
            {
                urzadzeniePodgladParam1.Value = (int)m_UrzadzenieWydruku.TypUrzadzenia;
            }

            // File variables are filled when the device is a file export, or when any device
            // carries a non-empty export file path.
            if (m_UrzadzenieWydruku.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp || ((m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp != null) && (!string.IsNullOrEmpty(m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.Plik))))
            {
                m_Wydruk.UstawZmiennaDynamiczna("CDN_PrintDevice", m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.Plik,
                    Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.Text,
                    Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueRange.RuntimeOther);
                if (m_Wydruk.ParametryDynamiczne != null && m_Wydruk.ParametryDynamiczne.TryGetValue("CDN_PRINTDEVICE", out urzadzeniePodgladParam1))
                {
                    urzadzeniePodgladParam1.Value = m_UrzadzenieWydruku.ParametryUrzadzenia.ParametryPlikuEksp.Plik;
                }

                m_Wydruk.UstawZmiennaDynamiczna("CDN_PrinterType", "FILE", 
                    Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.Text, 
                    Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueRange.RuntimeOther);
                if (m_Wydruk.ParametryDynamiczne != null && m_Wydruk.ParametryDynamiczne.TryGetValue("CDN_PRINTERTYPE", out urzadzeniePodgladParam1))
                {
                    urzadzeniePodgladParam1.Value = "FILE";
                }
            }

            // This manager is used only for the script part, and it is the only one that gets the
            // script language. That lets the script text be computed with that language's rules.
            Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager expressionManager = new Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager(definicja, m_Wydruk.ZmienneDynamiczne, m_Wydruk.Zaznaczenia) { ScriptLanguageType = this.m_ScriptLanguageType };

            // The FILTR and SORTOWANIE parameters receive the final filter and sort. They must be
            // set before Compute below substitutes them.
            if (m_Wydruk.ParametryDynamiczne != null && m_Wydruk.ParametryDynamiczne.TryGetValue("FILTR", out urzadzeniePodgladParam1))
            {
                urzadzeniePodgladParam1.Value = m_FiltrWynikowy_Silnik;
            }

            if (m_Wydruk.ParametryDynamiczne != null && m_Wydruk.ParametryDynamiczne.TryGetValue("SORTOWANIE", out urzadzeniePodgladParam1))
            {
                urzadzeniePodgladParam1.Value = m_SortowanieWynikowe_Silnik;
            }

            // When the script start is known, the SQL part and the script part are computed
            // separately. The SQL part uses a manager with no script language, so its text is not
            // processed with script rules.
            if (indeksTrescSkryptu >= 0)
            {
                // The SQL part ends one character before the script body starts. The end index
                // passed to Sub is indeksTrescSkryptu - 1.
                string definicjaBezSkryptu =
                    Optima.Common.Helpers.StringExtensions.Sub(definicja,
                        0, (indeksTrescSkryptu - 1));

                Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager expressionManagerBezSkryptu =
                    new Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager(definicjaBezSkryptu, m_Wydruk.ZmienneDynamiczne, m_Wydruk.Zaznaczenia);

                definicjaBezSkryptu = expressionManagerBezSkryptu.Compute(definicjaBezSkryptu, m_Wydruk.ParametryDynamiczne, m_Wydruk.Zaznaczenia);
                string skrypt = Optima.Common.Helpers.StringExtensions.Sub(definicja, indeksTrescSkryptu);
                skrypt = expressionManager.Compute(skrypt, m_Wydruk.ParametryDynamiczne, m_Wydruk.Zaznaczenia);

                // The two computed parts are joined again, because parsujDefinicje splits them
                // later by the [SQL]/[JS]/[VB]/[JE] markers.
                return definicjaBezSkryptu + skrypt;
            }

            return expressionManager.Compute(definicja, m_Wydruk.ParametryDynamiczne, m_Wydruk.Zaznaczenia);
        }

        /// <summary>
        /// Urządzenie wydruku - podane do metody IWykonywaczWydruku.UstawUrzadzenie
        /// </summary>
        public UrzadzenieWydruku Urzadzenie
        {
            get
            {
                return m_UrzadzenieWydruku;
            }
            set
            {
                // The device is stored as a clone, so later changes to the caller's object do not
                // affect a run in progress.
                m_UrzadzenieWydruku = (UrzadzenieWydruku)value.Clone();
            }
        }

        /// <summary>
        /// Sprawdza, czy wykonanie metody <see cref="Landscape"/> jest obsługiwane przy zatrzymanym silniku wydruku. 
        /// </summary>
        public bool CzyOdczytLandscapeWymagaUruchomieniaSilnika
        {
            get { return false; }
        }

        /// <summary>
        /// Informuje, czy wydruk jest w orientacji poziomej.
        /// </summary>
        public bool Landscape
        {
            get { return false; }
        }

        /// <summary>
        /// Metoda zwraca wynik pytania, czy definicja wydruku zakłada obsługę numeru kopii. 
        /// </summary>
        /// <returns>Wartość True, jeżeli definicja wydruku zakłada obsługę numeru kopii, False, jeżeli nie zakłada obsługi numeru kopii.</returns>
        public bool CzyObslugaNumeruKopiiWDefinicji()
        {
            // No variables are passed here, so this only checks whether CDN_NrKopii appears among
            // the parsed parameters. Nothing is computed.
            Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager expressionManager = new Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager(m_Wydruk.Definicja, (System.Collections.Generic.IDictionary<string, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable>)null);

            Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter parametrNrKopii;
            string nrKopii = "CDN_NrKopii".ToUpper();
            if (expressionManager.DynamicParameters.TryGetValue(nrKopii, out parametrNrKopii))
            {
                this._logInfo(string.Format("W parametrach definicji wydruku znaleziono odwołanie do {0}", nrKopii));
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Metoda ustawia numer kopii do wydruku. 
        /// </summary>
        /// <param name="nrKopii">Numer kopii.</param>
        public void UstawNrKopii(int nrKopii)
        {
            Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter parametrNrKopii;
            // This does nothing when the definition has no CDN_NrKopii parameter or when
            // parameters have not been loaded yet.
            if (m_Wydruk.ParametryDynamiczne != null && m_Wydruk.ParametryDynamiczne.TryGetValue("CDN_NRKOPII", out parametrNrKopii))
            {
                parametrNrKopii.Value = nrKopii;
            }
        }

        /// <summary>
        /// Metoda informuje, czy silnik obsługuje natywny eksport do PDF
        /// </summary>
        public bool ObslugaNatywnegoEksportuDoPDF
        {
            get { return false; }
        }


        /// <summary>
        /// Zwraca listę obsługiwanych formatów eksportu pliku
        /// </summary>
        public System.Collections.Generic.IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku
        {
            get
            {
                System.Collections.Generic.List<UrzadzenieWydrukuFormatEksportu> listaFormatow = new System.Collections.Generic.List<UrzadzenieWydrukuFormatEksportu>();
                // Only NoFormat is listed because export to file always throws in this engine.
                listaFormatow.Add(UrzadzenieWydrukuFormatEksportu.NoFormat);
                return listaFormatow;
            }
        }

        /// <summary>
        /// Edytuje definicję wydruku
        /// </summary>
        /// <param name="widokWydruku">Widok wydruku, używany do wykonania podglądu wydruku i edycji definicji</param>
        /// <returns>
        /// Null - definicja jest importowana bezpośrednio do obiektu <see cref="Wydruk"/>.
        /// </returns>
        public object EdytujDefinicje(Optima.Common.Logic.Wydruki.IPrintView widokWydruku, System.Collections.Generic.IDictionary<string, object> parametryDodatkowe)
        {
            this._logInfo("Akcja EDYCJA", Optima.Common.Helpers.LogInfoLevel.EnterLeaveMethod);

            // The definition goes out to a file, through the XML editor, and back in. The import
            // overwrites the printout's definition with whatever the editor saved.
            string plik = getTemporaryFilePath();
            m_Wydruk.EksportujDefinicjeDoPliku(plik);
            widokWydruku.ShowXMLEditor(plik);
            m_Wydruk.ImportujDefinicjeZPliku(plik);

            return null;
        }

        /// <summary>
        /// Wykonuje podgląd wydruku.
        /// </summary>
        /// <param name="widokWydruku">Widok wydruku, używany do wykonania podglądu wydruku.</param>
        public object Podgladaj(Optima.Common.Logic.Wydruki.IPrintView widokWydruku)
        {
            this._logInfo("Akcja PODGLĄD", Optima.Common.Helpers.LogInfoLevel.EnterLeaveMethod);
            throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Funkcje_dodatkowe_nie_mogą_być_wykonywane_do_urządzenia_Podgląd);
        }

        /// <summary>
        /// Drukuje wydruk
        /// </summary>
        /// <param name="iloscKopii">Ilość kopii do wydrukowania</param>
        /// <returns>Definicja przygotowana przez silnik przed wydrukiem. Może być wykorzystany przez cel wydruku.</returns>
        public object Drukuj(int iloscKopii)
        {
            this._logInfo(string.Format("Akcja DRUKUJ; iloscKopii = {0}", iloscKopii), Optima.Common.Helpers.LogInfoLevel.EnterLeaveMethod);
            throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Funkcje_dodatkowe_nie_mogą_być_wykonywane_do_urządzenia_Drukarka);
        }

        /// <summary>
        /// Wykonuje eksport wydruku do pliku
        /// </summary>
        /// <param name="format">Format eksportu</param>
        /// <param name="plikDocelowy">Ścieżka pliku docelowego</param>
        /// <returns>Definicja przygotowana przez silnik przed eksportem wydruku. Może być wykorzystany przez cel wydruku.</returns>
        public object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, ref string plikDocelowy)
        {
            this._logInfo(string.Format("Akcja EKSPORTUJ DO PLIKU w formacie {0}; plikDocelowy = {1}", format, plikDocelowy), Optima.Common.Helpers.LogInfoLevel.EnterLeaveMethod);
            throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Funkcje_dodatkowe_nie_mogą_być_wykonywane_do_urządzenia_Eksport_do_pliku);
        }



        /// <summary>
        /// Uruchamia wydruk
        /// </summary>
        /// <returns>Wynik zwracany przez metodę <see cref="Wykonaj"/></returns>
        public object Uruchom()
        {
            this._logInfo("Akcja URUCHOM", Optima.Common.Helpers.LogInfoLevel.EnterLeaveMethod);
            return Wykonaj(0);
        }

        /// <summary>
        /// Metoda wykonuje wyłączną część raportu (czyli zwykłą ścieżkę wykonania raportu, nie Podgląd lub Edycję)
        /// </summary>
        /// <param name="numerKopii">Numer kopii</param>
        /// <returns>Wynik wykonania skryptu</returns>
        private string Wykonaj(int numerKopii)
        {
            this._logInfo("WYKONYWANIE WYDRUKU SKRYPT", Optima.Common.Helpers.LogInfoLevel.EnterLeaveMethod);

            string returnCode = string.Empty;

            string sqlKomenda = string.Empty;
            string skryptKomenda = string.Empty;

            // Order matters here: parameters are substituted first, then the text is split into
            // SQL and script, and only then is it run.
            string getParams = przygotujDefinicjeDoWykonaniaWydruku(numerKopii);

            parsujDefinicje(getParams, ref sqlKomenda, ref skryptKomenda);

            returnCode = wykonajSkrypt(sqlKomenda, skryptKomenda);

            return returnCode;
        }

        /// <summary>
        /// Parsuje definicję wydruku, na część SQL i część Skryptu
        /// </summary>
        /// <param name="definicja">Definicja raportu [SQL]...[JS]...</param>
        /// <param name="wyznaczoneZapytanieSQL">[out] wyznaczone zapytanie SQL</param>
        /// <param name="wyznaczonyKodSkryptu">[out] wyznaczony kod skryptu</param>
        private void parsujDefinicje(string definicja, ref string wyznaczoneZapytanieSQL, ref string wyznaczonyKodSkryptu)
        {
            this._logInfo("Parsowanie definicji");

            int iStart = -1;
            string upperDefinicja = definicja.ToUpper();
            // Markers are searched in an upper-cased copy, so they are case-insensitive. Positions
            // are the same in both strings, so substrings are cut from the original, which keeps
            // the code's case.
            int iSQL = upperDefinicja.IndexOf("[SQL]");

            // If several markers exist, [JS] wins over [VB], which wins over [JE], no matter where
            // each one appears.
            iStart = upperDefinicja.IndexOf("[JS]");
            if (iStart < 0)
            {
                iStart = upperDefinicja.IndexOf("[VB]");
            }

            if (iStart < 0) //ani VB ani JS
            {
                iStart = upperDefinicja.IndexOf("[JE]");
            }

            if (iStart < 0)
            {
                throw new Optima.Common.Exceptions.OptimaMessageException(Optima.Common.OptimaMessageId.Generic, new[] { new Optima.Common.MessageParameter("1", Optima.Common.Logic.Properties.Wydruki_Resources.Nie_znaleziono_sekcji_JS_VB_JE) });
            }

            int iStartScript = -1;

            // Each marker is 4 characters long, and one line break right after it is skipped. For
            // "[JS]\r\nx" with the marker at 0, the script starts at 6. If the text ends within
            // two characters after the marker, iStartScript stays -1 and the script is empty.
            if (definicja.Length > iStart + 4 + 2)
            {
                if (definicja.Substring(iStart + 4, 2) == System.Environment.NewLine)
                {
                    iStartScript = (iStart + 4 + 2);
                }
                else
                {
                    iStartScript = (iStart + 4);
                }
            }

            int iKoniec = -1;
            wyznaczonyKodSkryptu = string.Empty;
            wyznaczoneZapytanieSQL = string.Empty;

            // [SQL] may come before or after the script section. When it comes first, the SQL runs
            // up to the script marker and the script runs to the end of the text. For "[SQL]select
            // 1\r\n[JS]..." the marker is at 15, so the SQL is Substring(5, 10), which is "select
            // 1\r\n".
            if (iSQL >= 0)
            {
                if (iSQL < iStart)
                {
                    wyznaczoneZapytanieSQL = definicja.Substring(iSQL + 5, iStart - iSQL - 5);
                    iKoniec = definicja.Length;
                }
                else
                {
                    // When [SQL] comes after the script, the script stops before it, and a line
                    // break just before [SQL] is dropped as well. The SQL is then everything after
                    // the marker.
                    if (iSQL > 1 && definicja.Substring(iSQL - 2, 2) == System.Environment.NewLine)
                    {
                        iKoniec = iSQL - 3;
                    }
                    else
                    {
                        iKoniec = iSQL - 1;
                    }

                    wyznaczoneZapytanieSQL = definicja.Substring(iSQL + 5);
                }
            }
            else
            {
                iKoniec = definicja.Length;
            }

            // If the computed end falls before the script start, the script stays empty instead of
            // Substring throwing.
            if ((iStartScript != -1) && (iKoniec >= iStartScript))
            {
                wyznaczonyKodSkryptu = definicja.Substring(iStartScript, iKoniec - iStartScript);
            }

            // Only the first occurrence of ZamknijOknoPoWykonaniu() is removed. It is not run by
            // the script engine; it only sets the printout flag that closes the window.
            int pozycjaPrzyciskuZamknijOknoPoWykonaniu = wyznaczonyKodSkryptu.IndexOf("ZamknijOknoPoWykonaniu()");
            if (pozycjaPrzyciskuZamknijOknoPoWykonaniu >= 0)
            {
                //usuwamy ZamknijOknoPoWykonaniu(); ze skryptu
                wyznaczonyKodSkryptu = wyznaczonyKodSkryptu.Substring(0, pozycjaPrzyciskuZamknijOknoPoWykonaniu) +
                    wyznaczonyKodSkryptu.Substring(pozycjaPrzyciskuZamknijOknoPoWykonaniu +
                    "ZamknijOknoPoWykonaniu()".Length);

                this.Printout.ZamknijOknoPoWykonaniu = true;
            }

            switch (this.m_ScriptLanguageType)
            {
                case Optima.Common.Logic.DynamicParametersLanguage.ScriptLanguageType.JS:
                    {
                        // In JScript, braces escaped as \{ and \} are turned back into literal
                        // braces before the script runs.
                        wyznaczonyKodSkryptu = wyznaczonyKodSkryptu.Replace("\\{", "{");
                        wyznaczonyKodSkryptu = wyznaczonyKodSkryptu.Replace("\\}", "}");
                        break;

                    }
            }




        }


        /// <summary>
        /// Metoda wykonuje kod sqlowy i skrypt.
        /// </summary>
        /// <param name="sqlKomenda">Kod SQL do wykonania</param>
        /// <param name="skryptKomenda">Kod skryptu do wykonania</param>
        /// <returns>Wynik, który zwraca skrypt</returns>
        [System.ComponentModel.Localizable(false)]
        private string wykonajSkrypt(string sqlKomenda, string skryptKomenda)
        {
            this._logInfo("Wykonywanie skryptu");

            string returnCode = string.Empty;


            CDNBase.IScriptRunner scriptRunner = new CDNBase.ScriptRunnerClass();

            //ustawienie języka w scriptRunner


            switch (this.m_ScriptLanguageType)
            {
                case Optima.Common.Logic.DynamicParametersLanguage.ScriptLanguageType.JS:
                    {
                        scriptRunner.Language = "JScript";
                        break;
                    }
                case Optima.Common.Logic.DynamicParametersLanguage.ScriptLanguageType.VB:
                    {
                        scriptRunner.Language = "VBScript";
                        break;
                    }
                case Optima.Common.Logic.DynamicParametersLanguage.ScriptLanguageType.JE:
                    {
                        scriptRunner.Language = "JScript.Encode";
                        break;
                    }
            }

            // The session is passed to the script as "Session". The connection it gives is the
            // same one used for the SQL section, so both run in the same session.
            CDNBase.IAdoSession oSession = OptimaContext.Instance.OptimaAccess.CreateSession();

            scriptRunner.AddObject("Session", oSession);

            ADODB.Recordset oRecordset = null;
            ADODB.Connection co = oSession.Connection;
            if (!string.IsNullOrEmpty(sqlKomenda))
            {
                this._logInfo(string.Format("Wykonywanie zapytania sekcji SQL: {0}", sqlKomenda));

                // ARITHABORT is turned off only for this query and turned back on afterwards,
                // within the same batch.
                sqlKomenda = "SET ARITHABORT OFF; " + sqlKomenda + "; SET ARITHABORT ON";

                try
                {
                    object rozrows;
                    oRecordset = co.Execute(sqlKomenda, out rozrows, (int)ADODB.CommandTypeEnum.adCmdText);
                }
                catch (System.Exception _e)
                {
                    // An error whose message mentions 'ARITHABORT' triggers exactly one more run
                    // of the query with ARITHABORT on. Any other error is rethrown as it is.
                    if (_e.Message.IndexOf("'ARITHABORT'") >= 0)
                    {
                        object rozrows;
                        sqlKomenda = "SET ARITHABORT ON; " + sqlKomenda.Substring("SET ARITHABORT OFF; ".Length);
                        oRecordset = co.Execute(sqlKomenda, out rozrows, (int)ADODB.CommandTypeEnum.adCmdText);
                    }
                    else
                    {
                        throw;
                    }
                }

            }

            CDNBase.ParametryAutoWykonFunDod parametryAutoWykonFunDod = new CDNBase.ParametryAutoWykonFunDodClass();

            Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable tmpVariable;

            // Variable keys are stored in upper case, which is why the names are upper-cased
            // before the lookup. A missing variable falls back to the Brak value.
            if (m_Wydruk.ZmienneDynamiczne.TryGetValue("CDN_TrybEdycji".ToUpper(), out tmpVariable))
            {
                parametryAutoWykonFunDod.TrybEdycji = System.Convert.ToInt32(tmpVariable.Value);
            }
            else
            {
                parametryAutoWykonFunDod.TrybEdycji = System.Convert.ToInt32(WydrukTrybEdycji.Brak);
            }

            if (m_Wydruk.ZmienneDynamiczne.TryGetValue("CDN_UruchomienieAutomatyczne".ToUpper(), out tmpVariable))
            {
                parametryAutoWykonFunDod.UruchomienieAutomatyczne = System.Convert.ToInt32(tmpVariable.Value);
            }
            else
            {
                parametryAutoWykonFunDod.UruchomienieAutomatyczne = System.Convert.ToInt32(WydrukAutoAkcja.Brak);
            }

            // PrzerwijZapis starts at 0. The script can set it to a non-zero value to interrupt
            // saving, and it is read back after the script has run.
            parametryAutoWykonFunDod.PrzerwijZapis = 0;

            scriptRunner.AddObject("parametryAutoWykonFunDod", parametryAutoWykonFunDod);

            // The initializer may add its own objects to the runner. The Recordset is added after
            // it, and only when there is SQL text.
            this.m_Wydruk.ScriptRunnerInitializer.InitializeScriptRunner(scriptRunner);

            if (sqlKomenda != string.Empty)
            {
                scriptRunner.AddObject("Recordset", oRecordset);
            }

            this._logInfo(string.Format("SekcjaSkrypt = {0}", skryptKomenda));


            this._logInfo("Wykonywanie skryptu");
            scriptRunner.ExecuteStatment(skryptKomenda);

            // The recordset and connection are kept alive until the script has finished using them
            // through COM.
            System.GC.KeepAlive(oRecordset);
            System.GC.KeepAlive(co);

            this.m_Wydruk.ScriptRunnerInitializer.FinalizeScriptRunner(scriptRunner);

            //obiekt po wykonaniu skryptu
            CDNBase.ParametryAutoWykonFunDod parametryAutoWykonFunDodPoWykonaniu = scriptRunner.GetObject("parametryAutoWykonFunDod") as CDNBase.ParametryAutoWykonFunDod;
            Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter p = null;
            // When parameters are loaded, the result is stored as the CDN_PRZERWIJZAPIS parameter: it is created when
            // missing and overwritten when present. BooleanValue is true for any non-zero value.
            if (m_Wydruk.ParametryDynamiczne != null && !m_Wydruk.ParametryDynamiczne.TryGetValue("CDN_PrzerwijZapis".ToUpper(), out p))
            {
                p = new Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter("CDN_PrzerwijZapis".ToUpper(), parametryAutoWykonFunDodPoWykonaniu.PrzerwijZapis);
                p.BooleanValue = parametryAutoWykonFunDodPoWykonaniu.PrzerwijZapis != 0;
                m_Wydruk.ParametryDynamiczne.Add("CDN_PrzerwijZapis".ToUpper(), p);
            }
            else if (p != null)
            {
                p.Value = parametryAutoWykonFunDodPoWykonaniu.PrzerwijZapis;
                p.BooleanValue = parametryAutoWykonFunDodPoWykonaniu.PrzerwijZapis != 0;
            }


            // The session is kept alive until the end so its connection is not released while the
            // script's objects are still in use.
            System.GC.KeepAlive(oSession);

            return returnCode;
        }

        #endregion //IWykonywaczWydruku
    }

}
