/*
 * Wraps one printout and the dedicated report engine chosen from its type, and forwards
 * definition, filter, sort, device, copy-number and action calls to that engine. Connection data
 * is stored by UstawDanePolaczeniaZBaza and pushed to the engine again by UruchomSilnik and before
 * every action, so it has to be set before the engine is started or used. UruchomSilnik hands over
 * the definition, either in memory or as a temporary file, and marks the engine as started.
 * EksportujDoPliku does the most work. It checks the format and picks where the engine writes: the
 * final target, or a server temp file in terminal mode. It then checks that the file exists, can
 * encrypt and sign it, and finally leaves it on the server or copies it to the terminal client,
 * updating the caller's path. Every log line carries a prefix built from the printout type.
 */
namespace Optima.Common.Logic.Wydruki
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;

    using Optima.Common.Helpers;
    using Optima.Common.Logic.DynamicParametersLanguage;
    using Optima.Common.Logic.Properties;
    using Optima.Common.Logic.Services;
    using Optima.Common.Logic.Wydruki.LegacySPrint;
    using Optima.Common.Logic.Wydruki.Web.Combined;

    using RDPFileLib;

    #endregion using

    /// <summary>
    /// Klasa repezentująca managera wykonawcy wydruków dedykowaych dla poszczególnych systemów raportowych
    /// </summary>
    public class WykonywaczWydrukuDedykowanyManager : IWykonywaczWydrukuDedykowany
    {
        /// <summary>
        /// adres serwera, na którym znajduje się baza danych zawierająca dane wyświetlane w wydruku
        /// </summary>
        private string serwer;

        /// <summary>
        /// nazwa bazy danych zawierającej dane wyświetlane w wydruku
        /// </summary>
        private string baza;

        /// <summary>
        /// użytkownik uwierzytelniający się w bazie danych
        /// </summary>
        private string uzytkownik;

        /// <summary>
        /// hasło użytkownika uwierzytelniającego się w bazie danych
        /// </summary>
        private System.Security.SecureString haslo;

        /// <summary>
        /// logowanie Windows NT Auth użytkownika uwierzytelniającego się w bazie danych
        /// </summary>
        private bool logowanieNT;

        /// <summary>
        /// Silnik został uruchomiony
        /// </summary>
        private bool czySilnikUruchomiony;

        /// <summary>
        /// Urzadzenie wydruku
        /// </summary>
        private UrzadzenieWydruku urzadzenieDrukujace;

        /// <summary>
        /// WykonywaczWydrukuDedykowany_Silnik
        /// </summary>
        private IWykonywaczWydrukuDedykowany2 wykonywaczWydrukuDedykowany;

        /// <summary>
        /// Wydruk
        /// </summary>
        private Wydruk wydruk;

        /// <summary>
        /// Wykonawca wydruku
        /// </summary>
        private WykonywaczWydruku wykonywacz;

        /// <summary>
        /// Loger log4net
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowanyManager));

        /// <summary>
        /// Pomocnik loggera Log4net
        /// </summary>
        private Log4netHelper _log4netHelper;

        /// <summary>
        /// Loguj komunikat.
        /// </summary>
        private void Log([System.ComponentModel.Localizable(false)] string _msg, LogInfoLevel _logInfoLevel = LogInfoLevel.Debug)
        {
            // Messages go through the helper at Debug level unless the caller passes another
            // level, with the type prefix in front.
            _log4netHelper.Info(Logger, GetLogPrefix() + _msg, _logInfoLevel);
        }

        /// <summary>
        /// Loggowanie błędów
        /// </summary>
        /// <param name="_msg"></param>
        private void LogError([System.ComponentModel.Localizable(false)] string _msg)
        {
            // Errors are written with the Info detail level and no exception object, so only the
            // prefixed text reaches the log.
            _log4netHelper.Error(Logger, GetLogPrefix() + _msg, LogInfoLevel.Info, null);
        }

        /// <summary>
        /// Prefiks loga w zależności od tego jaki Wydruk
        /// </summary>
        private string GetLogPrefix()
        {
            // The prefix joins "WD" with a short code for the printout type, e.g. Crystal gives
            // "WDCR" and Zlozony gives "WDZL". Any type not listed falls back to "WD??". It reads
            // Printout, so it must not run before the constructor has assigned it.
            string res = "WD";
            switch (Printout.Typ)
            {
                case TypWydruku.Crystal:
                    return res + "CR";

                case TypWydruku.GenRap:
                    return res + "GR";

                case TypWydruku.sPrint:
                    return res + "SP";

                case TypWydruku.Deklaracje:
                    return res + "DEK";

                case TypWydruku.Zlozony:
                    return res + "ZL";

                default:
                    return res + "??";
            }
        }

        /// <summary>
        /// Inicjuje pomocnika loggera
        /// </summary>
        private void InitLogger()
        {
            // The helper must exist before any Log or LogError call, which is why the constructor
            // starts with this.
            _log4netHelper = WydrukiNarzedziaLogic.GetLog4netHelper(Logger);
        }

        /// <summary>
        /// Nowa instancja klasy <c>WykonywaczWydrukuDedykowanyManager</c>
        /// na podstawie informacji o wydruku
        /// </summary>
        /// <param name="wydruk">informacje o wydruku</param>
        public WykonywaczWydrukuDedykowanyManager(Wydruk wydruk, WykonywaczWydruku wykonywacz)
        {
            InitLogger();
            this.Printout = wydruk;
            this.WykonywaczWydruku = wykonywacz;
            // Only sPrint, Deklaracje and Zlozony map to an engine here. Each engine gets the same
            // printout and executor objects as this manager. For any other Typ the engine field
            // keeps its default value, and every member that forwards to the engine depends on it.
            switch (this.Printout.Typ)
            {
                case TypWydruku.sPrint:
                    wykonywaczWydrukuDedykowany = new WykonywaczWydrukuDedykowany_sPrint2(wydruk, wykonywacz);
                    break;

                case TypWydruku.Deklaracje:
                    wykonywaczWydrukuDedykowany = new WykonywaczWydrukuDedykowany_Deklaracje2(wydruk, wykonywacz);
                    break;

                case TypWydruku.Zlozony:
                    wykonywaczWydrukuDedykowany = new WykonywaczWydrukuDedykowany_Zlozony(wydruk, wykonywacz);
                    break;
            }

            // No device is held until the Urzadzenie setter is called. ShouldSendPrintFile and the
            // export path read this field.
            urzadzenieDrukujace = null;
        }

        /// <summary>
        /// Wydruk
        /// </summary>
        public Wydruk Printout
        {
            get { return this.wydruk; }
            set { this.wydruk = value; }
        }

        /// <summary>
        /// Wykonawca wydruku
        /// </summary>
        public WykonywaczWydruku WykonywaczWydruku
        {
            get { return this.wykonywacz; }
            set { this.wykonywacz = value; }
        }

        /// <summary>
        /// UstawDanePolaczeniaZBaza
        /// </summary>
        /// <param name="svr">serwer</param>
        /// <param name="db">baza</param>
        /// <param name="bNT">logowanie NT</param>
        /// <param name="uid">użytkownik</param>
        /// <param name="pass">hasło</param>
        public void UstawDanePolaczeniaZBaza(string svr,
                                             string db,
                                             bool bNT,
                                             string uid,
                                             System.Security.SecureString pass)
        {
            // The values are only stored here. They reach the engine later, when UruchomSilnik or
            // one of the action methods passes them on.
            this.serwer = svr;
            this.baza = db;
            this.logowanieNT = bNT;
            // With SQL login the given user and password are kept as they are.
            if (!logowanieNT)
            {
                this.uzytkownik = uid;
                this.haslo = pass;
            }
            else
            {
                // With NT login any user and password passed in are thrown away and replaced by
                // empty values, so the engine never gets SQL credentials in that mode.
                this.uzytkownik = string.Empty;
                this.haslo = SecureStringHelper.ToSecureString(string.Empty);
            }
        }

        /// <summary>
        /// Czy silnik został uruchomiony
        /// </summary>
        public bool CzySilnikUruchomiony
        {
            get { return this.czySilnikUruchomiony; }
            private set { this.czySilnikUruchomiony = value; }
        }

        /// <summary>
        /// UruchomSilnik
        /// </summary>
        public void UruchomSilnik(bool _logujDoBazy)
        {
            // The flag only changes the wording of this log line. Nothing else in the method reads
            // it.
            Log(string.Format("Uruchamianie silnika {0}", _logujDoBazy ? "z logowaniem do bazy" : "bez logowania do bazy"), LogInfoLevel.Info);
            // The in-memory definition is set first and then adjusted, so both the file path and
            // the in-memory path carry the change.
            if (!this.wykonywaczWydrukuDedykowany.CzyDefinicjaWydrukuWPliku)
            {
                // Uruchom silnik - musi zostać przekazana definicja wydruku
                this.wykonywaczWydrukuDedykowany.DefinicjaWydruku = this.Printout.Definicja;
            }

            // This runs for both storage modes, after an in-memory definition has been handed over
            // and before any file is written, so the written file holds the modified definition.
            this.wykonywaczWydrukuDedykowany.ModyfikujDefinicjePrzedZapisaniemDoPliku();
            if (this.wykonywaczWydrukuDedykowany.CzyDefinicjaWydrukuWPliku)
            {
                // Zapisz definicję wydruku do pliku
                string plikDefinicji = this.wykonywaczWydrukuDedykowany.ObliczTymczasowyPlikDefinicji();
                // The engine's current definition text is what gets exported, not
                // Printout.Definicja directly. The path comes from the engine, so each engine
                // decides where its temp file lives.
                this.Printout.EksportujDefinicjeDoPliku(this.wykonywaczWydrukuDedykowany.DefinicjaWydruku, plikDefinicji);
                this.wykonywaczWydrukuDedykowany.PlikDefinicji = plikDefinicji;

                // dodaj do listy plików tymczasowych do usunięcia
                WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(plikDefinicji);

                // Poczekaj na zapisanie się pliku definicji
                AnalizyWydrukiService.CzekajNaZamknietyPlik(plikDefinicji, 30, false);
            }

            // Connection data must have been set through UstawDanePolaczeniaZBaza beforehand, or
            // the engine gets null or stale values.
            this.wykonywaczWydrukuDedykowany.UstawDanePolaczeniaZBaza(this.serwer, this.baza, this.logowanieNT, this.uzytkownik, this.haslo);
            // The flag is only set after every step above has finished. An exception part way
            // through leaves it false.
            this.CzySilnikUruchomiony = true;
            Log("Silnik uruchomiony", LogInfoLevel.Info);
        }

        /// <summary>
        /// ZatrzymajSilnik
        /// </summary>
        public void ZatrzymajSilnik()
        {
            Log("Zatrzymywanie silnika...", LogInfoLevel.Info);
            // The flag is cleared only after the engine call returns. If that call throws,
            // CzySilnikUruchomiony stays true.
            this.wykonywaczWydrukuDedykowany.ZatrzymajSilnik();
            this.CzySilnikUruchomiony = false;
            Log("Silnik zatrzymany", LogInfoLevel.Info);
        }

        /// <summary>
        /// FiltrDefinicji_Silnik
        /// </summary>
        public string FiltrDefinicji_Silnik
        {
            // Like the other read-only engine properties below, this reads straight from the
            // engine and keeps no copy of its own.
            get { return wykonywaczWydrukuDedykowany.FiltrDefinicji_Silnik; }
        }

        /// <summary>
        /// UstawFiltr
        /// </summary>
        /// <param name="filtrSQL">filtrSQL</param>
        /// <param name="dopisz">dopisz</param>
        public void UstawFiltr(string filtrSQL, bool dopisz)
        {
            Log(string.Format("Ustawienie filtra: {0}; dopisz = {1}", filtrSQL, dopisz), LogInfoLevel.Info);
            // The dopisz flag is passed through unchanged. Whether it appends to or replaces the
            // existing filter is decided by the engine.
            this.wykonywaczWydrukuDedykowany.UstawFiltr(filtrSQL, dopisz);
        }

        /// <summary>
        /// FiltrBiezacy_Silnik
        /// </summary>
        public string FiltrBiezacy_Silnik
        {
            get { return wykonywaczWydrukuDedykowany.FiltrBiezacy_Silnik; }
        }

        /// <summary>
        /// TypSortowania
        /// </summary>
        public TypSortowaniaWydruku TypSortowania
        {
            get { return wykonywaczWydrukuDedykowany.TypSortowania; }
        }

        /// <summary>
        /// SortowanieDefinicji_Silnik
        /// </summary>
        public object SortowanieDefinicji_Silnik
        {
            get { return wykonywaczWydrukuDedykowany.SortowanieDefinicji_Silnik; }
        }

        /// <summary>
        /// UstawSortowanie
        /// </summary>
        /// <param name="sortowanie">sortowanie</param>
        public void UstawSortowanie(object sortowanie)
        {
            // Convert.ToString gives an empty string for a null sort object, so logging does not
            // fail on null.
            Log(string.Format("Ustawienie sortowania: {0}", Convert.ToString(sortowanie)), LogInfoLevel.Debug);
            this.wykonywaczWydrukuDedykowany.UstawSortowanie(sortowanie);
        }

        /// <summary>
        /// SortowanieBiezace_Silnik
        /// </summary>
        public object SortowanieBiezace_Silnik
        {
            get { return wykonywaczWydrukuDedykowany.SortowanieBiezace_Silnik; }
        }

        /// <summary>
        /// WczytajParametryDynamiczne
        /// </summary>
        /// <returns>WczytajParametryDynamiczne</returns>
        [System.ComponentModel.Localizable(false)]
        public IDictionary<string, DynamicParameter> WczytajParametryDynamiczne()
        {
            // The dictionary comes straight from the engine. Its keys are parameter names as the
            // engine reports them.
            return this.wykonywaczWydrukuDedykowany.WczytajParametryDynamiczne();
        }

        /// <summary>
        /// Urzadzenie
        /// </summary>
        public UrzadzenieWydruku Urzadzenie
        {
            get { return this.urzadzenieDrukujace; }
            set
            {
                // The device is cloned, so later changes to the caller's object do not reach the
                // engine. The engine and this manager share the same clone, and the getter returns
                // it. A null value throws on Clone.
                this.urzadzenieDrukujace = (UrzadzenieWydruku)value.Clone();
                this.wykonywaczWydrukuDedykowany.Urzadzenie = this.urzadzenieDrukujace;
            }
        }

        /// <summary>
        /// CzyOdczytOrientacjiWymagaUruchomieniaSilnika
        /// </summary>
        public bool CzyOdczytLandscapeWymagaUruchomieniaSilnika
        {
            get { return wykonywaczWydrukuDedykowany.CzyOdczytLandscapeWymagaUruchomieniaSilnika; }
        }

        /// <summary>
        /// Landscape
        /// </summary>
        public bool Landscape
        {
            get { return wykonywaczWydrukuDedykowany.Landscape; }
        }

        /// <summary>
        /// Analizuje parametry dynamiczne wydruku w celu wykrycia parametrów (zmiennych) związanych z numerami kopii.
        /// </summary>
        /// <returns></returns>
        public bool CzyObslugaNumeruKopiiWDefinicji()
        {
            // The engine does the analysis. The log line below only records a positive result,
            // naming the copy-number variable from Wydruk.
            bool result = this.wykonywaczWydrukuDedykowany.CzyObslugaNumeruKopiiWDefinicji();
            if (result)
            {
                this.Log("W parametrach definicji wydruku znaleziono odwołanie do zmiennej " + Wydruk.WYDRUKI_NAZWA_ZMIENNEJ_NR_KOPII);
            }

            return result;
        }

        /// <summary>
        /// Ustawia numer kopii w parametrach silnika.
        /// </summary>
        public void UstawNrKopii(int nrKopii)
        {
            // Pass a copy number only to an engine that handles it, which
            // CzyObslugaNumeruKopiiWDefinicji reports.
            this.wykonywaczWydrukuDedykowany.UstawNrKopii(nrKopii);
        }

        /// <summary>
        /// Czy silnik wydruków obsługuje natywny eksport wydruków do plików PDF
        /// </summary>
        public bool ObslugaNatywnegoEksportuDoPDF
        {
            get { return this.wykonywaczWydrukuDedykowany.ObslugaNatywnegoEksportuDoPDF; }
        }

        /// <summary>
        /// ObslugiwaneFormatyEksportuPliku
        /// </summary>
        public IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku
        {
            get { return this.wykonywaczWydrukuDedykowany.ObslugiwaneFormatyEksportuPliku; }
        }

        /// <summary>
        /// EdytujDefinicje
        /// </summary>
        /// <param name="printView">Obiekt podglądu wydruku</param>
        /// <returns>EdytujDefinicje</returns>
        public Object EdytujDefinicje(IPrintView printView, IDictionary<string, object> parametryDodatkowe)
        {
            this.Log("Akcja EDYCJA", LogInfoLevel.Info);
            // Edit, preview, print and run each resend the stored connection data before
            // delegating, so a change made through UstawDanePolaczeniaZBaza after start takes
            // effect on the next action.
            this.wykonywaczWydrukuDedykowany.UstawDanePolaczeniaZBaza(this.serwer, this.baza, this.logowanieNT, this.uzytkownik, this.haslo);
            return this.wykonywaczWydrukuDedykowany.EdytujDefinicje(printView, parametryDodatkowe);
        }

        /// <summary>
        /// Podgladaj
        /// </summary>
        /// <param name="printView">Obiekt podglądu wydruku</param>
        /// <returns>Podgladaj</returns>
        public Object Podgladaj(IPrintView printView)
        {
            this.Log("Akcja PODGLĄD", LogInfoLevel.Info);
            this.wykonywaczWydrukuDedykowany.UstawDanePolaczeniaZBaza(this.serwer, this.baza, this.logowanieNT, this.uzytkownik, this.haslo);

            return this.wykonywaczWydrukuDedykowany.Podgladaj(printView);
        }

        /// <summary>
        /// Wykonuje wydruk dokumentu
        /// </summary>
        /// <param name="iloscKopii">Ilość kopii dokumentu do wydrukowania</param>
        /// <returns>Drukuj</returns>
        public Object Drukuj(int iloscKopii)
        {
            this.Log(string.Format("Akcja DRUKUJ; iloscKopii = {0}", iloscKopii), LogInfoLevel.Info);
            this.wykonywaczWydrukuDedykowany.UstawDanePolaczeniaZBaza(this.serwer, this.baza, this.logowanieNT, this.uzytkownik, this.haslo);
            return this.wykonywaczWydrukuDedykowany.Drukuj(iloscKopii);
        }

        /// <summary>
        /// Wykonuje eksport wydruku do pliku
        /// </summary>
        /// <param name="format">
        /// Format eksportu pliku
        /// </param>
        /// <param name="plikDocelowy">Plik do którego zostanie dokonany eksport</param>
        /// <returns>EksportujDoPliku</returns>
        public object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, ref string plikDocelowy)
        {
            this.Log(string.Format("Akcja EKSPORTUJ DO PLIKU w formacie {0}; plikDocelowy = {1}", format, plikDocelowy), LogInfoLevel.Info);
            // The format is checked against the engine's own list before any connection or file
            // work. The error message names the engine.
            if (!this.ObslugiwaneFormatyEksportuPliku.Contains(format))
            {
                throw new ArgumentException(string.Format(
                    Resources.WykonywaczWydrukuDedykowany_Podany_format_eksportu_nie_jest_obslugiwany_przez_silnik,
                    this.wykonywaczWydrukuDedykowany.NazwaSilnika), "format");
            }

            this.wykonywaczWydrukuDedykowany.UstawDanePolaczeniaZBaza(this.serwer, this.baza, this.logowanieNT, this.uzytkownik, this.haslo);

            string tempExpFile = string.Empty;
            // A zero UseDataFromTerminalClient, or a printout flagged not to send its result,
            // means the engine writes straight to the caller's target path.
            if ((OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0) || this.Printout.NieWysylajPlikuWynikowegoNaKlienta)
            {
                tempExpFile = plikDocelowy;
            }
            else if (!this.CzyStandardowyEksport())
            {
                Log("SOA - zapis do pliku " + plikDocelowy, LogInfoLevel.Info);
                tempExpFile = plikDocelowy;
            }
            else
            {
                // The target name is moved into the temp file's directory. Example: target
                // C:\out\raport.pdf and temp C:\Temp\tmp12.tmp; dropping "tmp12.tmp" (10 chars)
                // leaves C:\Temp\, giving C:\Temp\raport.pdf.
                string plikDocelowyName = Path.GetFileName(plikDocelowy);
                tempExpFile = FileHelper.GetSafeTempFileName(null);
                string fileTSName = Path.GetFileName(tempExpFile);
                tempExpFile = tempExpFile.Substring(0, tempExpFile.Length - fileTSName.Length) + plikDocelowyName;

                Log(string.Format("ASP, tempExpFile = {0}", tempExpFile), LogInfoLevel.Debug);

                // A file that already has that name is never overwritten. The path is moved into a
                // subfolder instead. A folder created for this is registered so the context
                // deletes it on dispose.
                if (File.Exists(tempExpFile))
                {
                    string folderToDispose;
                    bool createdNewFolder;
                    tempExpFile = WydrukiNarzedziaLogic.MakeFilePathUniqueByAddingSubfolder(tempExpFile, false, false, true, out folderToDispose, out createdNewFolder);

                    if (createdNewFolder)
                    {
                        OptimaContext.Instance.AddFolderToDeleteOnDispose(folderToDispose);
                    }

                    Log(string.Format("ASP, tempExpFile ISTNIEJE - kreujemy folder TS; tempExpFile = {0}", tempExpFile), LogInfoLevel.Debug);
                }

                // For any device except a file export, the caller's ref path is replaced with the
                // server temp path, because there is no separate client target to copy to.
                if (this.urzadzenieDrukujace.TypUrzadzenia != UrzadzenieWydrukuTyp.PlikEksp)
                {
                    plikDocelowy = tempExpFile;
                }
            }

            Exception otwartyPlikEx;
            // An export target that is still open elsewhere stops the method with the exception
            // the check supplies, before the engine writes anything.
            if (AnalizyWydrukiService.CzyPlikOtwarty(tempExpFile, out otwartyPlikEx))
            {
                throw otwartyPlikEx;
            }

            this.Log("wykonywaczWydrukuDedykowany.EksportujDoPliku(" + tempExpFile + ")");

            this.wykonywaczWydrukuDedykowany.EksportujDoPliku(format, tempExpFile);

            // The engine's call returning is not taken as proof of output. A missing file is
            // logged and turned into InvalidOperationException, so the steps below always work on
            // an existing file.
            if (File.Exists(tempExpFile))
            {
                Log(string.Format("Po eksporcie: plik wynikowy {0} istnieje", tempExpFile), LogInfoLevel.Debug);
            }
            else
            {
                LogError(string.Format("Po eksporcie: plik wynikowy {0} NIE ISTNIEJE", tempExpFile));
                throw new InvalidOperationException(string.Format(Wydruki_Resources.Wydruk_Eksport_PlikNieIstnieje, tempExpFile));
            }
            #region Szyfrowanie nadwydruku kaskadowego

            // This flag becomes true only for a password-protected PDF whose password the user
            // set, on a cascade underprint that does not merge PDFs. At the end it records the
            // final path in NadwydrukPlikiZHaslemUzytkownika.
            bool podwydrukHaloUstawioneRecznie = false;
            if (format == UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword)
            {
                // A false result from the wait stops the export with InvalidOperationException
                // before encryption is tried.
                bool isFileLocked = AnalizyWydrukiService.CzekajNaZamknietyPlik(tempExpFile, 30, false);
                if (!isFileLocked)
                {
                    throw new InvalidOperationException(string.Format(Wydruki_Resources.Nie_udalo_sie_otworzyc_pliku_z_wydrukiem_do_zaszyfrowania, tempExpFile));
                }

                PdfEncrypter p = new PdfEncrypter();
                // The exported file is encrypted in place with the printout's PDF password, so
                // every step below sees the encrypted file.
                p.Encrypt(tempExpFile, this.Printout.PdfPassword);

                if (this.Printout.HasloUstawionePrzezUzytkownika && this.Printout.PodwydrukWydrukuKaskadowego && !this.Printout.NadwydrukKaskadowyLaczPDF)
                {
                    podwydrukHaloUstawioneRecznie = true;
                }
            }

            #endregion Szyfrowanie nadwydruku kaskadowego

            // obsluga elektronicznego podpisu pliku wynikowego wydruku
            if (this.Printout.Podpis)
            {
                try
                {
                    PrintoutSigner printoutSigner = new PrintoutSigner(this.Printout);
                    // The certificate thumbprint field of the printout is passed by ref, so the
                    // signer can write the certificate it used back into the printout. The PDF
                    // password is passed so the signer can open an encrypted file.
                    printoutSigner.Sign(tempExpFile, this.Urzadzenie.TypUrzadzenia, format, ref this.Printout.m_OdciskCertyfikatu, this.Printout.PdfPassword);
                    this.Printout.Podpisano = true;
                    if (this.Printout.Podpisano)
                    {
                        this.Printout.DataPodpisu = DateTime.Now;
                    }
                }
                catch (Exception ex)
                {
                    // A signing failure is only logged and swallowed for the eTeczka device. For
                    // every other device it is rethrown with its original stack, and Podpisano and
                    // DataPodpisu stay unset.
                    if (this.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka)
                    {
                        this.LogError("Nie udało się podpisać pliku z wydrukiem. " + ex.Message);
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            // In terminal mode with cascade PDF merging, the file stays on the server. The ref
            // path points to it so the caller can collect it for merging, and the printout is
            // marked as not sent.
            if ((OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0) && this.Printout.NadwydrukKaskadowyLaczPDF)
            {
                plikDocelowy = tempExpFile;
                this.Printout.PrzeslanoPlikNaKlienta = false;
                Log(string.Format("Tryb ASP/Terminal, nadwydruk kaskadowy łączy PDF - nie przesyłamy pliku {0} na klienta tylko dopisujemy do kolekcji do połączenia", tempExpFile), LogInfoLevel.Debug);
            }
            else
            {
                Log(string.Format("Wydruk.NieWysylajPlikuWynikowegoNaKlienta) = {0}", this.Printout.NieWysylajPlikuWynikowegoNaKlienta), LogInfoLevel.Debug);
                // For a cascade underprint that will be sent, a file already on the client with
                // the target name gets a suffix added instead of being overwritten.
                if (this.Printout.PodwydrukWydrukuKaskadowego && ShouldSendPrintFile(this.Printout.NieWysylajPlikuWynikowegoNaKlienta))
                {
                    Log(
                        string.Format("Tryb ASP/Terminal, nadwydruk kaskadowy NIE łączy PDF - przesyłamy plik {0} na klienta do pliku {1}",
                                                       tempExpFile, plikDocelowy),
                        LogInfoLevel.Debug);
                    RDPFile rdpFile = new RDPFile();
                    if (rdpFile.FileExist(plikDocelowy))
                    {
                        plikDocelowy = WydrukiNarzedziaLogic.MakeFileNameUniqueByAddingSuffix(plikDocelowy, false);
                        Log(string.Format("Plik docelowy na kliencie istnieje; dopisujemy TS do nazwy: {0}", plikDocelowy), LogInfoLevel.Debug);
                    }
                }

                //Generator raportów zwraca plik gdy zajęta jest biblioteka crystal reports (uruchomiony wcześniej inny raport składu/może uruchomiony przez innego użytkownika - bez TS).
                //Trzeba poczekać na zwolnienie biblioteki zanim skopiujemy plik na serwer. Generator raportów nie zwraca działającego obiektu z wykonywaczem, stąd instrukcja "if".
                if (this.Printout.Typ == TypWydruku.GenRap && !this.Printout.NieWysylajPlikuWynikowegoNaKlienta)
                {
                    AnalizyWydrukiService.CzekajNaZamknietyPlik(tempExpFile, 30, false);
                }

                // PrzeslijPlikNaKlienta returns false without copying whenever ShouldSendPrintFile
                // refuses. When it does copy, the server file is deleted.
                this.Printout.PrzeslanoPlikNaKlienta = PrzeslijPlikNaKlienta(plikDocelowy, tempExpFile, this.Printout.NieWysylajPlikuWynikowegoNaKlienta);
                Log(string.Format("Wydruk.PrzeslanoPlikNaKlienta = {0}, plikEksportu = {1}, plikDocelowy = {2}", this.Printout.PrzeslanoPlikNaKlienta,
                                                                                                          tempExpFile,
                                                                                                          plikDocelowy
                    ), LogInfoLevel.Debug);

                // When nothing was sent, the caller's ref path is set to the server file so it
                // points at the real output.
                if (!this.Printout.PrzeslanoPlikNaKlienta)
                {
                    plikDocelowy = tempExpFile;
                }
            }

            // The path recorded here is plikDocelowy after all the reassignments above: the client
            // path if the file was sent, otherwise the server file.
            if (podwydrukHaloUstawioneRecznie)
            {
                this.Printout.NadwydrukPlikiZHaslemUzytkownika.Add(plikDocelowy);
            }

            // Results reach the caller only through the ref path and the printout's fields. The
            // return value is always null.
            return null;
        }

        /// <summary>
        /// Uruchom
        /// </summary>
        /// <returns>Uruchom</returns>
        public Object Uruchom()
        {
            this.Log("Akcja URUCHOMIENIE", LogInfoLevel.Info);
            this.wykonywaczWydrukuDedykowany.UstawDanePolaczeniaZBaza(this.serwer, this.baza, this.logowanieNT, this.uzytkownik, this.haslo);
            return this.wykonywaczWydrukuDedykowany.Uruchom();
        }

        /// <summary>
        /// Czy eksport odbywa się w trybie standardowym (ustawienie UseDVC)
        /// </summary>
        /// <returns></returns>
        private bool CzyStandardowyEksport()
        {
            // Standard mode is the default. Only a UseDVC setting equal to "false" in any letter
            // case turns it off. A missing key or any other value leaves it on.
            var standard = true;
            string aspContextUseDVC = ConfigurationManager.AppSettings["UseDVC"];
            if (aspContextUseDVC != null && aspContextUseDVC.ToLower() == "false")
            {
                standard = false;
            }
            return standard;
        }

        /// <summary>
        /// Przesyła plik wynikowy na klienta terminalowego; zwraca, czy plik został przesłany
        /// </summary>
        private bool PrzeslijPlikNaKlienta(string plikDocelowy, string plikZrodlowy, bool nieWysylaj)
        {
            // No copy happens unless every sending condition holds.
            if (!ShouldSendPrintFile(nieWysylaj))
            {
                return false;
            }

            // The server copy is deleted only after SaveFileToRemoteClient returns. If that call
            // throws, the source file stays in place.
            new RDPFile().SaveFileToRemoteClient(plikDocelowy, plikZrodlowy);
            UsunPlik(plikZrodlowy);
            return true;
        }

        private bool ShouldSendPrintFile(bool nestingBlocked)
        {
            // Every check below must pass for a send: sending not blocked, terminal mode on, an
            // export-file device, neither the iBard24 nor the BIPoint option set, and standard
            // (UseDVC) export. Any one failing returns false.
            if (nestingBlocked)
            {
                return false;
            }

            if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0)
            {
                return false;
            }

            // This reads the device set through Urzadzenie, so the setter must have been called
            // before an export that reaches this check.
            if (this.urzadzenieDrukujace.TypUrzadzenia != UrzadzenieWydrukuTyp.PlikEksp)
            {
                return false;
            }

            if (this.urzadzenieDrukujace.ParametryUrzadzenia.ParametryPlikuEksp.iBard24)
            {
                return false;
            }

            if (this.urzadzenieDrukujace.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint)
            {
                return false;
            }

            if (!this.CzyStandardowyEksport())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// próbuje usunąć tymczasowy plik
        /// </summary>
        /// <param name="_fSpec">np. c:\temp\aa.txt</param>
        private void UsunPlik(String _fSpec)
        {
            // A missing file is skipped without error. FileInfo.Delete can still throw if the file
            // exists but is in use.
            FileInfo _fileInfo = new FileInfo(_fSpec);
            if (_fileInfo.Exists)
                _fileInfo.Delete();
        }
    }
}
