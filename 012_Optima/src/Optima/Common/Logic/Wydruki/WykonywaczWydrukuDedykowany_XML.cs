/*
 * Runs XML-type printouts: it substitutes filter, sort and dynamic parameter values into the
 * stored definition, splits the result into [SQL], [XSL], [FILE] and [RUN] sections, runs the SQL,
 * turns every returned table into a ROOT/RECORDSETn/RECORD XML document and applies the XSL to it.
 * The public entry points Podgladaj, Drukuj, EksportujDoPliku and Uruchom each check the printout
 * type and then call WykonajWydruk, which owns the whole pipeline. In remote mode the transformed
 * text is copied to the client through RDPFile unless the printout is cascading; otherwise
 * ObslugaTekstowego, ObslugaKaskadowego or ObslugaStandardowego picks the file name and program by
 * subtype. UruchomSilnik clears the filter and sort fields, so it must run before UstawFiltr and
 * UstawSortowanie. Temporary and result files are queued through
 * WydrukiNarzedziaLogic.DodajPlikDoUsuniecia rather than deleted in place.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Globalization;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO;
using System.Reflection;
using System.Security;

using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Services;
using System.Diagnostics;
using System.Net.NetworkInformation;
using Optima.Common.Logic.Properties;
using System.Data.Common;
using System.ComponentModel;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Klasa odpalająca wydruk o typie XML.
    /// </summary>
    public class WykonywaczWydrukuDedykowany_XML : IWykonywaczWydrukuDedykowany
    {

        #region zmienne

        /// <summary>
        /// Obiekt przechowujący dane obsługiwanego wydruku.
        /// </summary>
        private Wydruk m_Wydruk;

        /// <summary>
        /// Obiekt odpowiedzialny za wykonywanie wydrukuów.
        /// </summary>
        private WykonywaczWydruku m_Wykonywacz;

        /// <summary>
        /// Zmienna informująca, czy silnik jest uruchomiony, czy nie.
        /// </summary>
        private bool m_UruchomionySilnik;

        /// <summary>
        /// Definicja wydruku
        /// </summary>
        private string m_Definicja;

        /// <summary>
        /// Zmienna przechowuje filtr SQL zdefiniowany w definicji wydruku
        /// </summary>
        private string m_FiltrDefinicji;

        /// <summary>
        /// Zmienna przechowuje filtr SQL wynikowy
        /// </summary>
        private string m_FiltrWynikowy;

        /// <summary>
        /// Zmienna przechowuje dodatkowy SQL, zwracający rootowe sortowanie przekazywane do wydruku
        /// </summary>
        private string m_SortowanieDefinicji;

        /// <summary>
        /// Zmienna przechowuje aktualne sortowanie, zwracane przez dodatkowy SQL, zwracający rootowe sortowanie przekazywane do wydruku
        /// </summary>
        private string m_SortowanieDefinicjiBiezace;

        /// <summary>
        /// Device settings assigned through Urzadzenie. Drukuj reads its TypUrzadzenia and
        /// EksportujDoPliku checks it for ePracownik and eTeczka, so it must be set before those
        /// calls or they fail on null.
        /// </summary>
        private UrzadzenieWydruku m_Urzadzenie;

        /// <summary>
        /// One static log4net logger is shared by all instances. Each instance wraps it in
        /// m_Log4net via InitLog4Net, and every LogInfo and LogError call goes through that
        /// wrapper.
        /// </summary>
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_XML));
        private Log4netHelper m_Log4net;

        /// <summary>
        /// Starts as true, which keeps the password encryption step in WykonajWydruk from running.
        /// A caller has to set DocelowoEMail to false for a PDF with password to be encrypted
        /// there.
        /// </summary>
        private bool m_DocelowoEMail = true;
        /// <summary>
        /// Prefixes the message with the printout type when a printout is attached, then with
        /// "WDXML ", and logs it at the given level. m_Log4net must already exist; the constructor
        /// and the Printout setter both create it.
        /// </summary>
        private void LogInfo(string _msg, LogInfoLevel level = LogInfoLevel.Debug)
        {
            string msg;

            if (m_Wydruk != null)
                msg = string.Format("{0} {1}", m_Wydruk.Typ, _msg);
            else
                msg = _msg;

            m_Log4net.Info(_log, "WDXML " + msg, level);
        }
        /// <summary>
        /// Uses the same printout-type prefix as LogInfo but without the "WDXML " marker, and logs
        /// as an error with no level argument.
        /// </summary>
        private void LogError(string _msg)
        {
            string msg;

            if (m_Wydruk != null)
                msg = string.Format("{0} {1}", m_Wydruk.Typ, _msg);
            else
                msg = _msg;

            m_Log4net.Error(_log, msg);
        }
        /// <summary>
        /// Rebuilds the helper from the shared logger on each call. The Printout setter calls it
        /// too, so assigning a new printout also renews the helper.
        /// </summary>
        private void InitLog4Net()
        {
            m_Log4net = WydrukiNarzedziaLogic.GetLog4netHelper(_log);
        }
        #endregion zmienne

        #region konstruktory
        /// <summary>
        /// Konstruktor klasy.
        /// </summary>
        public WykonywaczWydrukuDedykowany_XML(Wydruk wydruk, WykonywaczWydruku wykonywacz)
        {
            // The Printout setter reads wydruk.Definicja, so passing null here throws before the
            // rest of the constructor runs.
            this.Printout = wydruk;
            this.InitLog4Net();
            m_Wykonywacz = wykonywacz;
        }
        #endregion konstruktory

        #region wlasciwosci

        /// <summary>
        /// Właściwość służąca do konfigurowania obiektu służącego do drukowania.
        /// </summary>
        public Wydruk Printout
        {
            get
            {
                return m_Wydruk;
            }
            set
            {
                // Caches the definition text in m_Definicja when the printout is assigned; a null
                // value throws at the next line. UstawParametry reads this cached copy and
                // refetches it from the printout only when it is empty.
                m_Wydruk = value;
                m_Definicja = m_Wydruk.Definicja;
                InitLog4Net();
            }
        }
        /// <summary>
        ///  Właściowość wskazująca czy wydruk jest wygenerowany do serwera trybu optima w ramach terminala Email
        ///  Dotyczy sytuacji gdy wydruk docelowo nie dochodzi do uruchomienia na stanowisku użytkownika
        ///  a efektem jest wysłanie maila z efektem do dowolnego użytkownika
        /// </summary>
        public bool DocelowoEMail
        {
            get
            {
                return m_DocelowoEMail;
            }
            set
            {
                m_DocelowoEMail = value;
            }
        }

        /// <summary>
        /// Procedura służąca do przekazania niezbędnych dancyh do nawiązania połączenia
        ///  z bazą danych.
        /// </summary>
        /// <param name="svr"></param>
        /// <param name="db"></param>
        /// <param name="bNT"></param>
        /// <param name="uid"></param>
        /// <param name="pass"></param>
        public void UstawDanePolaczeniaZBaza(string svr, string db, bool bNT, string uid, SecureString pass)
        {
            //unused
        }

        /// <summary>
        /// Właściwość służąca do sprawdzania, czy silnik został poprawnie uruchomiony.
        /// </summary>
        public bool CzySilnikUruchomiony
        {
            get
            {
                return m_UruchomionySilnik;
            }
        }

        /// <summary>
        /// Procedura służąca do uruchomienia silnika drukowania.
        /// </summary>
        public void UruchomSilnik(bool _logujDoBazy)
        {
            // Starting does not touch the printout or a database. It only clears the filter and
            // sort state and raises the started flag, so any UstawFiltr or UstawSortowanie made
            // earlier is lost.
            LogInfo("Uruchamianie silnika {0}", LogInfoLevel.StartEnd);
            m_FiltrDefinicji = string.Empty;
            m_FiltrWynikowy = string.Empty;
            m_SortowanieDefinicji = string.Empty;
            m_SortowanieDefinicjiBiezace = string.Empty;
            // The flag is only reported through CzySilnikUruchomiony; no method here refuses to
            // run when it is false.
            m_UruchomionySilnik = true;
            LogInfo("Silnik uruchomiony", LogInfoLevel.StartEnd);
        }

        /// <summary>
        /// Procedura służąca do zatrzymania silnika drukowania.
        /// </summary>
        public void ZatrzymajSilnik()
        {
            // Stopping leaves filters, sorts and the printout in place; only the flag and the log
            // change.
            m_UruchomionySilnik = false;
            LogInfo("Silnik zatrzymany", LogInfoLevel.StartEnd);
        }

        /// <summary>
        /// Procedura służąca do wygenerowania unikalnej nazwy pliku tymczasowego, do którego będzie zapisywana definicja.
        /// </summary>
        /// <returns>Zwraca wygenerowaną nazwę pliku.</returns>
        private string UtworzPlikTymczasowy()
        {
           // Gets a fresh temp file name with the xpt extension from FileHelper and registers it
           // for later deletion before returning it, so EdytujDefinicje does not clean it up
           // itself.
           string plik = FileHelper.GetSafeTempFileName("xpt");

            WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(plik);
            return plik;
        }


        #endregion wlasciwosci

        #region filtry

        /// <summary>
        /// Właściwość przechowująca filtr SLQ, zdefiniowany w definicji wydruku.
        /// </summary>
        public string FiltrDefinicji_Silnik
        {
            get
            {
                return m_FiltrDefinicji;
            }
        }

        /// <summary>
        /// Procedura służąca do wygenerowania filtra SQL na podstawie dostarczonego standardu filtra - obiektu WynikFiltra lub tekstu filtra.
        /// </summary>
        /// <param name="filtrSQL">Filtr przekazany przez aplikację dziedzicącą</param>
        /// <param name="dopisz">Flaga informująca, czy filtr ma zostać dopisany do filtra z definicji wydruku.</param>
        public void UstawFiltr(string filtrSQL, bool dopisz)
        {
            LogInfo(string.Format("Ustawienie filtra: {0}; dopisz = {1}", filtrSQL, dopisz), LogInfoLevel.StartEnd);

            // Builds m_FiltrWynikowy from the caller's filter and the definition filter. Example:
            // definition "A=1", caller "B=2" and dopisz true give "(A=1) AND (B=2)", while dopisz
            // false gives "B=2". The parentheses keep an OR inside either part from binding across
            // the AND.
            if (!string.IsNullOrEmpty(filtrSQL))
            {
                if (!string.IsNullOrEmpty(m_FiltrDefinicji))
                {
                    if (dopisz)
                        m_FiltrWynikowy = string.Format("({0}) AND ({1})", m_FiltrDefinicji, ConvertFilterCharacters(filtrSQL));
                    else
                        m_FiltrWynikowy = ConvertFilterCharacters(filtrSQL);
                }
                else
                    m_FiltrWynikowy = ConvertFilterCharacters(filtrSQL);
            }
            else
            {
                // With no caller filter, dopisz keeps the definition filter as it is. Otherwise
                // "1=1" is used, so the SQL condition is always true and no row is excluded.
                if (dopisz)
                    m_FiltrWynikowy = m_FiltrDefinicji;
                else
                    m_FiltrWynikowy = "1=1";
            }

            LogInfo(string.Format("m_FiltrWynikowy_Silnik = {0}", m_FiltrWynikowy), LogInfoLevel.Debug);
        }

        /// <summary>
        /// Właściwość przechowująca filtr do wydruku.
        /// </summary>
        public string FiltrBiezacy_Silnik
        {
            get
            {
                // Returns whatever UstawFiltr last stored; between UruchomSilnik and the first
                // UstawFiltr call this is the empty string.
                return GetBieżącyFiltrSilnik();
            }
        }

        /// <summary>
        /// Funkcja służąca do pobierania aktualnego filtra do wydruku.
        /// </summary>
        /// <returns>Zwrócony filtr.</returns>
        private string GetBieżącyFiltrSilnik()
        {
            return m_FiltrWynikowy;
        }

        private string ConvertFilterCharacters(string filtr)
        {
            // Returns the filter unchanged, so every branch of UstawFiltr inserts the caller's
            // text exactly as passed.
            return filtr;
        }

        #endregion filtry

        #region sortowania

        /// <summary>
        /// Właściwość zwracająca typ sortowania, na którym operuje klasa.
        /// </summary>
        public TypSortowaniaWydruku TypSortowania
        {
            get
            {
                // Always string, which matches UstawSortowanie accepting only string values.
                return TypSortowaniaWydruku._string_;
            }
        }

        /// <summary>
        /// Właściwość przechowująca rootowe sortowanie, zdefiniowane w dodatkowym systemie
        /// </summary>
        public object SortowanieDefinicji_Silnik
        {
            get
            {
                return m_SortowanieDefinicji;
            }
        }

        /// <summary>
        /// Procedura służąca do ustawienia parametrów sortowania - kategorii i tego, czy zostało to zrealizowane poprzez filtr.
        /// </summary>
        public void UstawSortowanie(object sortowanie)
        {
            LogInfo(string.Format("Ustawienie sortowania: {0}", Convert.ToString(sortowanie)));

            // Any non-string value raises ArgumentException, and so does null, because null is not
            // a string.
            if (!(sortowanie is string))
                throw new ArgumentException(Wydruki_Resources.Ten_silnik_wydruku_XML_nie_obsługuje_sortowania_podanego_typu, "sortowanie");

            // An empty string keeps the previous current sort rather than clearing it; only
            // UruchomSilnik resets it to empty.
            if (!string.IsNullOrEmpty(Convert.ToString(sortowanie)))
                m_SortowanieDefinicjiBiezace = Convert.ToString(sortowanie);
        }

        /// <summary>
        /// Właściwość zwracająca filtr do wydruku
        /// </summary>
        public object SortowanieBiezace_Silnik
        {
            get
            {
                return GetBieżąceSortowanieSilnik();
            }
        }

        /// <summary>
        /// Funkcja służąca do pobierania aktualnego sortowania.
        /// </summary>
        /// <returns>Zwrócone sortowanie.</returns>
        private string GetBieżąceSortowanieSilnik()
        {
            return m_SortowanieDefinicjiBiezace;
        }

        #endregion sortowania

        #region parametry

        /// <summary>
        /// Funkcja służąca do wyszukania parametrów dynamicznych zdefinowanych w definicji wydruku
        /// </summary>
        public IDictionary<string, DynamicParameter> WczytajParametryDynamiczne()
        {
            // wyszukujemy parametry w definicji                                                                     
            DynamicExpressionManager dem = new DynamicExpressionManager(m_Wydruk.Definicja.Replace("*CDN_FiltrApp*", m_Wydruk.FiltrAplikacji), m_Wydruk.ZmienneDynamiczne);
            // The *CDN_FiltrApp* placeholder is replaced with the application filter before
            // parsing. UstawParametry makes the same substitution, so the parameters found here
            // match those computed for the actual run.
            return dem.DynamicParameters;
        }

        /// <summary>
        /// Procedura służąca do ustawienia wartości parametrów dynamicznych i określenia końcowej definicji wydruku
        /// </summary>
        /// <param name="_typUrzadzenia">Typ urządzenia, na które wykonywany jest wydruk.</param>
        /// <param name="_iloscKopii">Ilość kopii wydruku.</param>
        /// <param name="_eksport2">Flaga informująca, czy parametry urządzenia mają wskazywać eksport do pliku.</param>
        /// <param name="_nazwaPliku">Docelowa lokalizacja zapisu pliku wyniku.</param>
        /// <returns>Zwraca definicję wydruku wraz z podstawionymi parametrami.</returns>
        private string UstawParametry(UrzadzenieWydrukuTyp _typUrzadzenia, int _iloscKopii, bool _eksport2, string _nazwaPliku)
        {
            LogInfo("UstawParametry()", LogInfoLevel.StartEnd);

            // Refetches the definition only when the cached copy is empty. m_Wydruk is
            // dereferenced a few lines later without a check, so a null printout fails there.
            if (string.IsNullOrEmpty(m_Definicja) && m_Wydruk != null)
                m_Definicja = this.m_Wydruk.Definicja;
            // określamy finalną definicję wydruku                                                                     
            string definicja = m_Definicja;
            // Every *CDN_FiltrApp* occurrence is replaced before any parameter parsing, so the
            // application filter text is part of what the later computation sees.
            definicja = definicja.Replace("*CDN_FiltrApp*", m_Wydruk.FiltrAplikacji);

            // wszystkie wartości parametrów dynamicznych w przypadku silnika wydruków XML powinny zostać 
            // przekazane i przekonwertowane analogicznie do powyższego kodu      
            DynamicExpressionManager dem = new DynamicExpressionManager(definicja, m_Wydruk.ZmienneDynamiczne, m_Wydruk.Zaznaczenia);

            // dopisujemy dwie standardowe zmienne                                                                     
            m_Wydruk.UstawZmiennaIParametrDynamiczny("FILTR", m_FiltrWynikowy, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
            // FILTR and SORTOWANIE receive the current filter and sort, and CDN_Urzadzenie the
            // numeric device type. This happens before Compute runs, so the definition can refer
            // to all three.
            m_Wydruk.UstawZmiennaIParametrDynamiczny("SORTOWANIE", m_SortowanieDefinicjiBiezace, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeSortOrder);

            // ustawiamy wartość zmiennej systemowej globalnej CDN_Urzadzenie
            m_Wydruk.UstawZmiennaIParametrDynamiczny("CDN_Urzadzenie", (int)_typUrzadzenia, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.GlobalOther);

            // These locals remember the previous CDN_URZADZENIE and CDN_PRINTDEVICE values so they
            // can be put back if computing the definition fails.
            bool bIsChangedDynamicParameters = false;
            int _removedCurrentPrinterValue = 0;
            string _removedCurrenPrinterName = string.Empty;
            // Applies only to file export with a target name. WykonajWydruk sets _eksport2 just
            // for the text subtype exported to a file; otherwise the device parameters stay as the
            // printout has them.
            if (_eksport2 && !String.IsNullOrEmpty(_nazwaPliku))
            {
                DynamicParameter dynPar;
                if (m_Wydruk.ParametryDynamiczne != null && m_Wydruk.ParametryDynamiczne.TryGetValue("CDN_URZADZENIE", out dynPar))
                {
                    _removedCurrentPrinterValue = Convert.ToInt32(dynPar.Value);
                    // Each parameter is overwritten only when the printout already defines it, and
                    // its old value is first kept in the matching local.
                    m_Wydruk.UstawParametrDynamiczny("CDN_URZADZENIE", 2);
                    bIsChangedDynamicParameters = true;
                }
                if (m_Wydruk.ParametryDynamiczne != null && m_Wydruk.ParametryDynamiczne.TryGetValue("CDN_PRINTDEVICE", out dynPar))
                {
                    _removedCurrenPrinterName = (string)dynPar.Value;
                    // CDN_PRINTDEVICE receives the target file name, so a definition that reads it
                    // points at the export file.
                    m_Wydruk.UstawParametrDynamiczny("CDN_PRINTDEVICE", _nazwaPliku);
                    bIsChangedDynamicParameters = true;
                }
            }

            //parsujemy finalną definicję, obsługując jednocześnie wartości parametrów obiektowych                                                                     
            try
            {
                // Text variables are inserted first, and the result is then computed against the
                // printout's dynamic parameters and selections. The order matters because Compute
                // works on the text after insertion.
                DynamicExpressionManager dem3 = new DynamicExpressionManager();
                definicja = dem3.WstawZmienneTekstowe(definicja);
                definicja = dem3.Compute(definicja, m_Wydruk.ParametryDynamiczne, m_Wydruk.Zaznaczenia);
            }
            catch (Exception)
            {
                // przywracanie starych wartosci
                if (bIsChangedDynamicParameters)
                {
                    m_Wydruk.UstawParametrDynamiczny("CDN_URZADZENIE", _removedCurrentPrinterValue);
                    m_Wydruk.UstawParametrDynamiczny("CDN_PRINTDEVICE", _removedCurrenPrinterName);
                }
                // After both parameters are restored, the original exception propagates unchanged.
                // On success the export values set above stay in the printout's parameters.
                throw;
            }

            // zwracamy finalną definicję wydruku                                                                     
            return definicja;
        }

        #endregion parametry

        #region Właściwości

        /// <summary>
        /// Właściwość służąca do pobrania/ustawienia typu urządzenia wydruku dla tej klasy.
        /// </summary>
        public UrzadzenieWydruku Urzadzenie
        {
            get
            {
                return m_Urzadzenie;
            }
            set
            {
                // Stores the copy returned by Clone, not the caller's instance; a null value
                // throws here.
                m_Urzadzenie = (UrzadzenieWydruku)value.Clone();
            }
        }

        #endregion Właściwości

        #region Funkcje pomocnicze
        /// <summary>
        /// Właściwość informująca, czy odczyt parametrów wydruku wymaga uruchomienia silnika.
        /// </summary>
        public bool CzyOdczytLandscapeWymagaUruchomieniaSilnika
        {
            // Both orientation members are fixed: reading them never needs a started engine, and
            // XML printouts always report no landscape.
            get { return false; }
        }

        /// <summary>
        /// Właściwość informująca, czy wydruk jest przystosowany do wydruku w trybie landscape.
        /// </summary>
        public bool Landscape
        {
            get { return false; }
        }

        /// <summary>
        /// Funkcja służąca do sprawdzania, czy raport obsługuje parametr systemowy CDN_NRKOPII.
        /// </summary>
        /// <returns>Zwraca true, gdy raport obsługuje parametr systemowy CDN_NRKOPII, lub false w przeciwnym przypadku.</returns>
        public bool CzyObslugaNumeruKopiiWDefinicji()
        {
            // Scans the raw definition with no variables and without the *CDN_FiltrApp*
            // substitution. The result is true exactly when CDN_NRKOPII is among the parameters
            // found.
            DynamicExpressionManager dem = new DynamicExpressionManager(m_Wydruk.Definicja, null);
            DynamicParameter param;
            if (dem.DynamicParameters.TryGetValue("CDN_NRKOPII", out param))
                return true;
            return false;
        }

        /// <summary>
        /// Funkcja służąca do ustawiania parametru systemowego CDN_NRKOPII na odpowiednia wartosc.
        /// </summary>
        /// <param name="nrKopii">Numer kopii, który został wylosowany przy generowaniu wydruku (od 1 do ilosKopii).</param>
        public void UstawNrKopii(int nrKopii)
        {
            DynamicParameter param;
            // When the printout has no parameter dictionary or no CDN_NRKOPII entry, nothing
            // changes and no error is raised.
            if (m_Wydruk.ParametryDynamiczne != null && m_Wydruk.ParametryDynamiczne.TryGetValue("CDN_NRKOPII", out param))
                param.Value = nrKopii;
        }

        /// <summary>
        /// Właściowość informująca o obsłudze natywnego eksportu do PDF
        /// </summary>
        public bool ObslugaNatywnegoEksportuDoPDF
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Właściwość zwraca listę obsługiwanych formatów eksportu pliku
        /// </summary>
        public IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku
        {
            get
            {
                IList<UrzadzenieWydrukuFormatEksportu> lFormatEksportu = new List<UrzadzenieWydrukuFormatEksportu>();
                // A new list is built on each read. XML_Tekstowy offers a text file, XML_Inny only
                // NoFormat, and XML_Kaskadowy PDF with and without password; any other subtype
                // yields an empty list.
                switch (m_Wydruk.Podtyp)
                {
                    case PodtypWydruku.XML_Tekstowy:
                        lFormatEksportu.Add(UrzadzenieWydrukuFormatEksportu.TextFile);
                        break;
                    case PodtypWydruku.XML_Inny:
                        lFormatEksportu.Add(UrzadzenieWydrukuFormatEksportu.NoFormat);
                        break;
                    case PodtypWydruku.XML_Kaskadowy:
                        lFormatEksportu.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormat);
                        lFormatEksportu.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword);
                        break;
                }

                return lFormatEksportu;

            }
        }

        #endregion Funkcje pomocnicze

        #region funkcje drukowania

        /// <summary>
        /// Procedura służąca do edytowania definicji wydruku z.
        /// </summary>
        public object EdytujDefinicje(IPrintView printView, IDictionary<string, object> parametryDodatkowe)
        {
            LogInfo("Akcja EDYCJA", LogInfoLevel.StartEnd);

            // zapisnanie definicji do pliku tymczasowego
            string fname = UtworzPlikTymczasowy();
            // The definition goes out to the temp file, the editor works on that file, and the
            // file is read back. The import must come after the editor so that changes made there
            // replace the printout's definition.
            m_Wydruk.EksportujDefinicjeDoPliku(fname);

            // uruchomienie edytora zapisanej definicji
            AnalizyWydrukiService.CreatePrintViewIfNeeded(printView).ShowXMLEditor(fname);

            //wczytanie zedytowanej definicji i podstawienie jej pod obiekt
            m_Wydruk.ImportujDefinicjeZPliku(fname);
            // Always null; the edited definition is stored in the printout, not returned.
            return null;
        }

        /// <summary>
        /// Funkcja służąca do wyświetlania wydruku w podglądzie systemowym.
        /// </summary>
        public object Podgladaj(IPrintView printView)
        {
            LogInfo("Akcja PODGLĄD", LogInfoLevel.StartEnd);

            // weryfikacja czy wydruk o typie innym niż Inny nie został wywołany
            // do podglądu - zakładamy, że aplikacja dziedzicąca takiego wydruku nie wywoła
            // 
            if (m_Wydruk.Typ == TypWydruku.FunkcjaDodatkowaXML ||
                (m_Wydruk.Typ == TypWydruku.XML && m_Wydruk.Podtyp == PodtypWydruku.XML_Inny))
                throw new InvalidOperationException(Wydruki_Resources.Wydruki_typu_XML_o_podtypie_Inny_oraz_funkcje_dodatkowe_nie_mogą_być_wykonywane_do_urządzenia_Podgląd);

            // WykonajWydruk takes the target file by ref. Preview has no target, so this empty
            // local absorbs any change.
            string _tmpStrNotUsed = string.Empty;

            // Preview always uses one copy and no export format.
            return WykonajWydruk(UrzadzenieWydrukuTyp.Podglad, 1, UrzadzenieWydrukuFormatEksportu.NoFormat, ref _tmpStrNotUsed);
        }

        /// <summary>
        /// Funkcja służąca do wyświetlania wydruku na urządzeniu systemowym.
        /// </summary>
        /// <param name="iloscKopii">Ilość kopii wydruku.</param>
        public object Drukuj(int iloscKopii)
        {
            LogInfo(string.Format("Akcja DRUKUJ; iloscKopii = {0}", iloscKopii), LogInfoLevel.StartEnd);

            // weryfikacja czy wydruk o typie innym niż Inny nie został wywołany
            // do drukarki - zakładamy, że aplikacja dziedzicąca takiego wydruku nie wywoła
            // 
            if (m_Wydruk.Typ == TypWydruku.XML && m_Wydruk.Podtyp == PodtypWydruku.XML_Inny)
                throw new InvalidOperationException(Wydruki_Resources.Wydruki_typu_XML_o_podtypie_Inny_oraz_funkcje_dodatkowe_nie_mogą_być_wykonywane_do_urządzenia_Drukarka);

            // Printing is refused only for XML_Inny; extra functions are allowed here, unlike in
            // Podgladaj.
            string _tmpStrNotUsed = string.Empty;

            // The device type comes from m_Urzadzenie, so Urzadzenie must be assigned first.
            return WykonajWydruk(m_Urzadzenie.TypUrzadzenia, iloscKopii, UrzadzenieWydrukuFormatEksportu.NoFormat, ref _tmpStrNotUsed);
        }

        /// <summary>
        /// Funkcja służąca do eksportowania wydruku do pliku.
        /// </summary>
        /// <param name="format">Format, w którym ma być wyeksportowany plik.</param>
        /// <param name="plikDocelowy">Miejsce, w którym ma być zapisany wyeksportowany plik.</param>
        public object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, ref string plikDocelowy)
        {
            LogInfo(string.Format("Akcja EKSPORTUJ DO PLIKU w formacie {0}; plikDocelowy = {1}", format, plikDocelowy), LogInfoLevel.StartEnd);

            // ePracownik and eTeczka devices keep their own type, and every other device is
            // exported as PlikEksp. plikDocelowy is passed by ref, so the default branch of
            // WykonajWydruk can return it with an extension appended.
            if (Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka)
                return WykonajWydruk(Urzadzenie.TypUrzadzenia, 1, format, ref plikDocelowy);
            else
                return WykonajWydruk(UrzadzenieWydrukuTyp.PlikEksp, 1, format, ref plikDocelowy);
        }

        public object Uruchom()
        {
            LogInfo(string.Format("Akcja URUCHOM"), LogInfoLevel.StartEnd);

            // weryfikacja czy wydruk o typie innym niż XML_Inny nie został wywołany
            // do drukarki - zakładamy, że aplikacja dziedzicąca takiego wydruku nie wyowła
            // 
            if (m_Wydruk.Typ == TypWydruku.XML && m_Wydruk.Podtyp != PodtypWydruku.XML_Inny)
                throw new InvalidOperationException(Wydruki_Resources.Wydruki_typu_XML_o_podtypie_innym_niż_Inny_nie_mogą_być_wykonywane_bez_podania_urządzenia);

            // Only XML_Inny printouts or printouts of another type reach this point; they run with
            // the Uruchomienie device type and zero copies.
            string _tmpStrNotUsed = string.Empty;

            return WykonajWydruk(UrzadzenieWydrukuTyp.Uruchomienie, 0, UrzadzenieWydrukuFormatEksportu.NoFormat, ref _tmpStrNotUsed);
        }

        /// <summary>
        /// Funkcja służąca do odpowiedniej obsługi wygenerowania wydruku o typie XML.
        /// </summary>
        /// <param name="typUrzadzenia">Typ urządzenia, na które wykonywany jest wydruk.</param>
        /// <param name="_iloscKopii">Ilość kopii wydruku.</param>
        /// <param name="format">Format eksportu wydruku.</param>
        /// <param name="plikDocelowy">Nazwa pliku, do którego ma być wyeksportowany wydruk.</param>
        [Localizable(false)]
        private string WykonajWydruk(UrzadzenieWydrukuTyp typUrzadzenia, int _iloscKopii, UrzadzenieWydrukuFormatEksportu format, ref string plikDocelowy)
        {
            // The steps run in a fixed order: parameters are substituted, the definition is split,
            // the SQL and XSL produce the text, an optional PDF is encrypted, the output is handed
            // on by mode and subtype, and finally the encrypted-files event is raised.
            LogInfo(string.Format("WYKONYWANIE WYDRUKU XML; typUrzadzenia = {0}, iloscKopii = {1}, format = {2}, plikDocelowy = {3}",
                                  new object[4] { typUrzadzenia.ToString(), _iloscKopii, format.ToString(), plikDocelowy }), LogInfoLevel.StartEnd);

            // Rezultat pracy procedury.
            string _wynik = string.Empty;
            // Definicja XSL wydruku.
            string xsl = string.Empty;
            // Definicja SQL wydruku.
            string sql = string.Empty;
            // Sekcje RUN i FILE definicji wydruku.
            string run = string.Empty;
            string file = string.Empty;

            string definicja;

            // metoda ustawia wartości parametrów i na tej podstawie buduje finalną definicję wydruku
            bool bExportueMamyCheckPDFPassword = (this.m_Wydruk.Podtyp == PodtypWydruku.XML_Tekstowy && typUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp);

            // Must run before ParsujDefinicje, because the split works on the definition after all
            // substitutions.
            definicja = UstawParametry(typUrzadzenia, _iloscKopii, bExportueMamyCheckPDFPassword, plikDocelowy);

            // dzielimy definicję na 4 sekcje:
            // SQL, XSL, FILE oraz RUN
            // FILE i RUN mogą nie być obecne w czym wypadku
            // program domyślnie odpala puste sekcje
            ParsujDefinicje(definicja, ref sql, ref xsl, ref file, ref run);
            LogInfo(string.Format("[FILE] = {0}, [RUN] = {1}", file, run), LogInfoLevel.Debug);

            // wykonujemy sekcje XSL - dekodujemy zapytanie XSL, wyrzucając do niej danych 
            // wynikających z zapytania
            _wynik = WykonajTransformate(sql, xsl);

            // The password encryption runs only for a PDF with password on a cascading printout
            // that merges PDFs, when DocelowoEMail is false and terminal client data is not in
            // use. It works on plikDocelowy with the printout's password.
            if (format == UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword && this.m_Wydruk.Kaskadowy && this.m_Wydruk.LaczPDF && !DocelowoEMail && OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0)
            {
                PdfEncrypter PdfShieldPassword = new PdfEncrypter();
                PdfShieldPassword.Encrypt(plikDocelowy, this.m_Wydruk.PdfPassword);
            }

            LogInfo("Ustalanie szczegółów związanych z zapisem i uruchomieniem pliku wynikowego...", LogInfoLevel.Debug);
            // uruchamiacy program pochodzący z sekcji RUN
            if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0 && m_Wydruk.Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.EMail)
            {
                // In remote mode the output is written on this machine and, unless the printout is
                // cascading, copied to the client and opened there. PulpitM or
                // NieWysylajPlikuWynikowegoNaKlienta skip all of this.
                LogInfo("Tryb CIV lub terminalowy, nie EMail", LogInfoLevel.Debug);
                // jeżeli uruchomienie terminalowe które nie jest emailem
                if (!m_Wydruk.PulpitM && !m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta)
                {
                    // The RUN values NIC.BAT and NICCIV.BAT, compared without case, mean no action
                    // on the output; the transformed text is still returned.
                    if (run.ToUpper() != "NIC.BAT" && run.ToUpper() != "NICCIV.BAT")
                    {
                        LogInfo("[RUN] != (NIC.BAT || NICCIV.BAT) - wykonujemy akcję na wyniku", LogInfoLevel.Debug);
                        //wysyłamy plik na klienta
                        string Dest_File = string.Empty;

                        // określamy nazwę pliku końcowego wydruku
                        // domyślnie w środowisku terminalowym (nie-stacjonarnym) tworzony jest
                        // plik rezultatu przez program TEMP a jego wartość podstawiana jest pod
                        // parametr RDP

                        if (!plikDocelowy.IsNullOrDBNullOrStringEmpty())
                        {
                            // An explicit target file takes precedence over the FILE section. For
                            // cascading PDF-merging printouts its extension becomes .txt, so
                            // "raport.pdf" turns into "raport.txt".
                            Dest_File = plikDocelowy;

                            if (m_Wydruk.Kaskadowy && m_Wydruk.LaczPDF)
                            {
                                Dest_File = Path.ChangeExtension(Dest_File, ".txt");
                            }
                            LogInfo(string.Format("lokalizacja ustawiona na wartość parametru plikDocelowy = {0}", Dest_File), LogInfoLevel.Debug);
                        }
                        else if (!string.IsNullOrEmpty(file))
                        {
                            // A FILE value starting with "*." is a mask: only its extension is
                            // kept, and a new GUID file name is built in the RDPFile temp path.
                            // "*.csv" gives a GUID followed by .csv, while "*." alone gives a name
                            // ending in a dot.
                            if (file.Length >= 2 && file.Sub(0, 2) == "*.")
                            {
                                string sExt = string.Empty;
                                if (file.Length > 2)
                                {
                                    sExt = file.Sub(2);
                                }
                                Dest_File = Path.Combine(new RDPFileLib.RDPFile().GetTempPath(),
                                                        Guid.NewGuid().ToString() + "." + sExt);
                                LogInfo(string.Format("sekcja [FILE] w postaci maski *.ext; lokalizacja ustawiona jako rdp.TempPath+NewGuid+Ext = {0}", Dest_File), LogInfoLevel.Debug);
                            }
                            else
                            {
                                // A FILE value without a mask is used as the client path exactly
                                // as written.
                                Dest_File = file;
                                LogInfo(string.Format("sekcja [FILE] nie jest maską; lokalizacja ustawiona na wartość sekcji [FILE] = {0}", Dest_File), LogInfoLevel.Debug);
                            }
                        }
                        else
                        {
                            // With neither a target nor a FILE section, the extension follows the
                            // subtype: txt for text and cascading, tmp for XML_Inny, and empty for
                            // any other subtype.
                            string sExt = string.Empty;
                            switch (m_Wydruk.Podtyp)
                            {
                                case PodtypWydruku.XML_Tekstowy:
                                    sExt = "txt";
                                    break;
                                case PodtypWydruku.XML_Kaskadowy:
                                    sExt = "txt";
                                    break;
                                case PodtypWydruku.XML_Inny:
                                    sExt = "tmp";
                                    break;
                            }
                            Dest_File = Path.Combine(new RDPFileLib.RDPFile().GetTempPath(),
                                                        Guid.NewGuid().ToString() + "." + sExt);
                            LogInfo(string.Format("sekcja [FILE] jest pusta; lokalizacja ustawiona na wartość rdp.TempPath+NewGuid+Ext = {0}", Dest_File), LogInfoLevel.Debug);
                        }
                        // określamy program, za pomocą którego otworzony zostanie plik
                        // wynikowy
                        string Program_Run = string.Empty;
                        if (!string.IsNullOrEmpty(run))
                        {
                            Program_Run = run;
                            LogInfo(string.Format("Aplikacja ustawiona na wartość sekcji [RUN] = {0}", Program_Run), LogInfoLevel.Debug);
                        }
                        else
                        {
                            // An empty RUN section falls back to notepad.exe on the client.
                            Program_Run = "notepad.exe";
                            LogInfo(string.Format("Sekcja [RUN] jest pusta; aplikacja ustawiona jako {0}", Program_Run), LogInfoLevel.Debug);
                        }

                        // The result is first written on this machine in code page 1250 under a
                        // separate temp name; Dest_File is only the name used on the client side.
                        string tmpFile = FileHelper.GetSafeTempFileName(null);

                        LogInfo(string.Format("Zapis pliku tymczasowego na serwerze ({0})", tmpFile), LogInfoLevel.Debug);
                        File.WriteAllText(tmpFile, _wynik, Encoding.GetEncoding(1250));
                        LogInfo(string.Format("Zapisano plik"), LogInfoLevel.Debug);



                        if (File.Exists(tmpFile))
                        {
                            try
                            {
                                // Cascading output is never sent to the client. The server copy is
                                // opened with notepad.exe through UruchomKaskadowy, which also
                                // queues it for deletion.
                                if (m_Wydruk.Kaskadowy)
                                {
                                    LogInfo(string.Format("Wydruk kaskadowy; nie przesyłamy raportu na klienta ale otwieramy na serwerze aplikacją notepad.exe"), LogInfoLevel.Debug);
                                    this.UruchomKaskadowy(tmpFile, "notepad.exe");
                                }
                                else
                                {
                                    RDPFileLib.RDPFile rdp = new RDPFileLib.RDPFile();

                                    LogInfo(string.Format("Wydruk nie kaskadowy; przesyłamy plik wynikowy na klienta do lokalizacji {0}", Dest_File), LogInfoLevel.Debug);
                                    // The server copy is transferred to Dest_File on the client
                                    // and then opened there with Program_Run.
                                    rdp.SaveFileToRemoteClient(Dest_File, tmpFile);

                                    LogInfo(string.Format("Uruchamiamy przesłany na klienta plik aplikacją {0}", Program_Run), LogInfoLevel.Debug);
                                    rdp.ExecuteFile(Dest_File, Program_Run);
                                }
                                // Reached only when the action above succeeds. On failure the
                                // program, destination, message and stack are logged and the
                                // exception is rethrown.
                                WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(tmpFile);
                            }
                            catch (Exception ex)
                            {
                                LogError(string.Format("Błąd wykonywania akcji {0} na pliku {1}. Message = {2}, Stack = {3}", Program_Run, Dest_File, ex.Message, ex.StackTrace));
                                throw;
                            }

                        }

                    }
                    else
                        LogInfo("[RUN] = NIC.BAT || NICCIV.BAT - nie wykonujemy akcji na wyniku", LogInfoLevel.Debug);
                }
                else
                    LogInfo("Ustawiona flaga PulpitM lub NieWysylajPlikuWynikowegoNaKlienta - nie wykonujemy akcji na wyniku", LogInfoLevel.Debug);
            }
            // jeżeli jest to tryb lokalszy
            else
            {
                // Local mode, which also covers e-mail devices in terminal mode. The RUN values
                // NIC.BAT and NICSTAC.BAT, compared without case, skip writing the output
                // entirely, but the text is still returned.
                LogInfo("Tryb stacjonarny lub EMail", LogInfoLevel.Debug);
                // jeżeli RUN nie jest NIC.BAT
                if (run.ToUpper() != "NIC.BAT" && run.ToUpper() != "NICSTAC.BAT")
                {
                    switch (m_Wydruk.Podtyp)
                    {
                        // analiza w zależności od podtypu
                        case PodtypWydruku.XML_Tekstowy:
                            string fileName = file;
                            // The text subtype always takes its path from the FILE section,
                            // resolved by SciezkaPliku with xml as the default extension. Apart
                            // from the CDN_PRINTDEVICE value set in UstawParametry, the caller's
                            // export target is not used in this branch.
                            fileName = AnalizyWydrukiService.SciezkaPliku(fileName, "xml", true);
                            LogInfo(string.Format("Wydruk tekstowy; lokalizacja ustawiona na wartość sekcji [FILE] (z rozszerzeniem XML): {0}", fileName), LogInfoLevel.Debug);
                            ObslugaTekstowego(_wynik, typUrzadzenia, fileName, run);
                            break;
                        case PodtypWydruku.XML_Kaskadowy:
                            string fileName2 = string.Empty;
                            if (typUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp)
                            {
                                // For export, the cascade report goes to a new temp file with the
                                // txt extension, which is queued for deletion. Otherwise the FILE
                                // section is used, and both cases are resolved with txt as the
                                // default extension.
                                fileName2 = Path.ChangeExtension(FileHelper.GetSafeTempFileName(null), "txt");
                                WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(fileName2);
                                LogInfo(string.Format("tymczasowy plik z raportem z wykonania kaskady = {0}", fileName2), LogInfoLevel.Debug);
                            }
                            else
                            {
                                LogInfo(string.Format("[FILE] = {0}", file), LogInfoLevel.Debug);
                                fileName2 = file;
                            }
                            fileName2 = AnalizyWydrukiService.SciezkaPliku(fileName2, "txt", true);
                            LogInfo(string.Format("Wydruk kaskadowy; lokalizacja ustawiona na wartość: {0}", fileName2), LogInfoLevel.Debug);
                            ObslugaKaskadowego(_wynik, typUrzadzenia, fileName2, run);
                            break;
                        default:
                            LogInfo(string.Format("FDodXML. [FILE] = {0}", file), LogInfoLevel.Debug);

                            string fileName3 = string.Empty;
                            // Default branch, for XML_Inny and any subtype not listed. An export
                            // uses the caller's target; otherwise FILE is used only when it is a
                            // plain path, and a "*." mask leaves the name empty.
                            if (typUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp)
                            {
                                fileName3 = plikDocelowy;
                                LogInfo(string.Format("Eksport do pliku. Lokalizacja wstępnie ustawiona na wartość parametru plikDocelowy: {0}", fileName3), LogInfoLevel.Debug);
                            }
                            else
                            {
                                LogInfo("Nie jest to eksport do pliku. Analiza sekcji [FILE]...", LogInfoLevel.Debug);
                                if (!string.IsNullOrEmpty(file))
                                {
                                    if (file.Length < 2 || file.Sub(0, 2) != "*.")
                                    {
                                        fileName3 = file;
                                        LogInfo(string.Format("sekcja [FILE] nie jest maską; lokalizacja wstępnie ustawiona na wartość sekcji [FILE]: {0}", fileName3), LogInfoLevel.Debug);
                                    }
                                }

                            }
                            // When the chosen name has no extension and FILE is a mask with an
                            // extension, the mask is appended and the final name is written back
                            // to plikDocelowy for the caller.
                            if (!string.IsNullOrEmpty(fileName3) && string.IsNullOrEmpty(Path.GetExtension(fileName3)) && !string.IsNullOrEmpty(file) && file.Length > 2 && file.Sub(0, 2) == "*.")
                            {
                                LogInfo(string.Format("Dopisujemy do pliku docelowego eksportu ({0}) rozszerzenie z sekcji [FILE] ({1})", fileName3, file), LogInfoLevel.Debug);
                                // A name ending in a dot gets only the extension, so "raport."
                                // with "*.csv" becomes "raport.csv".
                                if (fileName3.Sub(fileName3.Length - 1, 1) == ".")
                                {
                                    fileName3 += file.Sub(2, file.Length - 2);
                                }
                                else
                                {
                                    fileName3 += file;
                                }
                                plikDocelowy = fileName3;
                            }
                            // The mask's extension, or empty when FILE is not a mask, is passed to
                            // SciezkaPliku as the default extension for the final path.
                            string ext = (file.Length > 2 && file.Sub(0, 2) == "*.") ? file.Sub(2, file.Length - 2) : string.Empty;
                            fileName3 = AnalizyWydrukiService.SciezkaPliku(fileName3, ext, true);
                            LogInfo(string.Format("lokalizacja ustawiona na wartość: {0}", fileName3), LogInfoLevel.Debug);
                            ObslugaStandardowego(_wynik, typUrzadzenia, fileName3, run);
                            break;
                    }
                }
                else
                    LogInfo("[RUN] = NIC.BAT || NICSTAC.BAT - nie wysyłamy wyniku", LogInfoLevel.Debug);
            }


            // Raised on every run that gets this far, whichever output branch was taken, and
            // passes the printout's list of files encrypted with a user password.
            Wydruk.ShowFilesEncryptedWithUserPasswordEventArgs e = new Wydruk.ShowFilesEncryptedWithUserPasswordEventArgs(this.m_Wydruk.PlikiZHaslemUzytkownika);
            this.m_Wydruk.RaiseShowFilesEncryptedWithUserPassword(e);

            return _wynik;
        }

        /// <summary>
        /// Procedura służąca do podziału definicji SQL na sekcje.
        /// </summary>
        /// <param name="definicja">Definicja do podziału.</param>
        /// <param name="definicjaSQL">Ciąg znaków zawierający definicję SQL po podziale.</param>
        /// <param name="definicjaXSL">Ciąg znaków zawierający definicję XSL po podziale.</param>
        /// <param name="sekcjaFILE">Ciąg znaków zawierający definicję sekcji FILE po podziale definicji.</param>
        /// <param name="sekcjaRUN">Ciąg znaków zawierający definicję sekcji RUN po podziale definicji.</param>
        [Localizable(false)]
        private void ParsujDefinicje(string definicja, ref string definicjaSQL, ref string definicjaXSL, ref string sekcjaFILE, ref string sekcjaRUN)
        {
            LogInfo("ParsujDefinicje()", LogInfoLevel.Debug);

            // Each marker is found by its first occurrence, so a marker string appearing earlier
            // inside another section's text would split the definition there.
            int posSQL = definicja.IndexOf("[SQL]");
            int posXSL = definicja.IndexOf("[XSL]");
            int posFILE = definicja.IndexOf("[FILE]");
            int posRUN = definicja.IndexOf("[RUN]");

            // SQL and XSL are required; FILE and RUN are optional.
            if (posSQL < 0 || posXSL < 0)
                throw new OptimaMessageException(OptimaMessageId.InneBlad, new MessageParameter("1", Wydruki_Resources.Nie_znaleziono_sekcji_SQL_lub_XSL));

            // The SQL is the text between the end of "[SQL]" (5 characters) and the start of
            // "[XSL]". Example: "[SQL]select 1[XSL]..." has posSQL 0 and posXSL 13, so the SQL is
            // Substring(5, 8) = "select 1". [SQL] must come before [XSL], otherwise the length is
            // negative and Substring throws.
            definicjaSQL = definicja.Substring(posSQL + 5, posXSL - (posSQL + 5));
            sekcjaFILE = string.Empty;
            sekcjaRUN = string.Empty;
            definicjaXSL = string.Empty;

            // XSL runs up to whichever of [FILE] or [RUN] is found. When both are present, FILE
            // must precede RUN and each must follow XSL, or Substring throws for a negative
            // length.
            if (posFILE >= 0)
            {
                definicjaXSL = definicja.Substring(posXSL + 5, posFILE - (posXSL + 5));

                if (posRUN >= 0)
                {
                    sekcjaFILE = definicja.Substring(posFILE + 6, posRUN - (posFILE + 6));
                    // RUN extends to the end of the definition.
                    sekcjaRUN = definicja.Substring(posRUN + 5);
                }
                else
                    sekcjaFILE = definicja.Substring(posFILE + 6);
            }
            // kolejność sekcji nie jest ustawiona sztywno w definicji, stąd potrzebna
            // obsługa możliwości występwoania dowolnego miejsca sekcji FILE i RUN
            else if (posRUN >= 0)
            {
                // Without FILE, XSL ends at RUN; with neither marker it extends to the end.
                definicjaXSL = definicja.Substring(posXSL + 5, posRUN - (posXSL + 5));
                sekcjaRUN = definicja.Substring(posRUN + 5);
            }
            else
                definicjaXSL = definicja.Substring(posXSL + 5);

            // usuwamy końcowe znaki sterujące - CR LF
            sekcjaFILE = sekcjaFILE.Replace("\r\n", "").Trim();
            // FILE and RUN lose every CRLF pair and their outer whitespace, so a value split over
            // lines is joined. SQL and XSL are kept exactly as cut.
            sekcjaRUN = sekcjaRUN.Replace("\r\n", "").Trim();
        }

        /// <summary>
        /// Funkcja służąca do wykonania transformaty na dostarczonym zapytaniu SQL i jego definicji XSL.
        /// </summary>
        /// <param name="definicjaSQL">Zapytanie SQL wykorzystywane w wydruku.</param>
        /// <param name="definicjaXSL">Definicja XSL wykorzystywana w wydruku.</param>
        /// <returns>Wynik wykonanego zapytliania.</returns>
        private string WykonajTransformate(string definicjaSQL, string definicjaXSL)
        {
            LogInfo("WykonajTransformate()", LogInfoLevel.Debug);

            string wynik = string.Empty;
            DataSet ds = null;
            // An empty SQL section skips the query, and the XML then holds only the empty ROOT
            // element.
            if (!string.IsNullOrEmpty(definicjaSQL))
            {
                // dodajemy komendę SQL, która powinna wymusić bibl. SqlClient do obsługi 
                // standardu MDAC 2.7
                string saveDefinicjaSQL = definicjaSQL;
                // The query is wrapped in ARITHABORT OFF and ON statements; the unwrapped text is
                // kept for the retry below.
                definicjaSQL = "SET ARITHABORT OFF; " + definicjaSQL + "; SET ARITHABORT ON";
                try
                {
                    ds = OptimaContext.Instance.Data.SqlUtils.GetSqlDataSet(definicjaSQL, false);
                }
                catch (Exception saveException)
                {
                    // If the error text mentions 'ARITHABORT', the query is retried once without
                    // the wrapper. Any other error, or an error in the retry, propagates.
                    if (saveException.Message.IndexOf("'ARITHABORT'") >= 0)
                        ds = OptimaContext.Instance.Data.SqlUtils.GetSqlDataSet(saveDefinicjaSQL, false);
                    else
                        throw;
                }
            }

            XmlDocument xmlDoc = new XmlDocument();
            // The XSL receives this layout: ROOT holds one RECORDSETn per result table, numbered
            // from 1, and each row becomes a RECORD whose attributes are the column names and
            // values. Two tables with one column ID give ROOT/RECORDSET1/RECORD[@ID] and
            // ROOT/RECORDSET2/RECORD[@ID].
            XmlNode rootXMLNode = xmlDoc.CreateElement("ROOT");
            xmlDoc.AppendChild(rootXMLNode);

            for (int i = 0; ds != null && i < ds.Tables.Count; i++)
            {
                XmlNode recordSetXMLNode = xmlDoc.CreateElement("RECORDSET" + (i + 1).ToString());
                rootXMLNode.AppendChild(recordSetXMLNode);
                DataTable dt = ds.Tables[i];

                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    XmlNode recordXMLNode = xmlDoc.CreateElement("RECORD");

                    DataRow dr = dt.Rows[j];
                    for (int k = 0; k < dt.Columns.Count; k++)
                    {
                        DataColumn dc = dt.Columns[k];

                        // pobieramy nazwę kolumny
                        string name = dc.ColumnName;
                        // pobieramy wartość z kolumny w postaci
                        // konwertowalnej do stringu
                        string value = string.Empty;
                        // Decimal columns are converted with the en-US culture, so 1234.5 becomes
                        // "1234.5" whatever the current culture is.
                        if (dc.DataType == typeof(Decimal))
                        {
                            // dla decimali pamiętamy o ustawieniu
                            // formatowania wg american english
                            // - wymaga danych w takim formacie w silniku XSL
                            CultureInfo c = new CultureInfo("en-US");
                            try
                            {
                                // A DBNull value makes Convert.ToDecimal throw
                                // InvalidCastException, which is caught so the attribute stays
                                // empty. Other columns go through Convert.ToString, which gives an
                                // empty string for DBNull.
                                value = Convert.ToString(Convert.ToDecimal(dr.ItemArray[k], c), c);
                            }
                            catch (InvalidCastException)
                            {
                            }

                        }
                        else
                            value = Convert.ToString(dr.ItemArray[k]);

                        // dodajemy kolumnę to XMLa
                        XmlAttribute attrib = xmlDoc.CreateAttribute(name);
                        attrib.Value = value;
                        // SetNamedItem replaces an attribute with the same name, so when two
                        // columns share a name only the later value remains.
                        recordXMLNode.Attributes.SetNamedItem(attrib);
                    }

                    //dodajemy wiersz to XMLa
                    recordSetXMLNode.AppendChild(recordXMLNode);
                }
            }

            // zastępowanie nowej linii w tekście docelowego
            // pliku (''0x0A', '&#xA;), który zostaje wycięty przez
            // silnik XSL (wymuszane dla pojedynczego LF)
            definicjaXSL = definicjaXSL.Replace("<xsl:text>&#xA;</xsl:text>", "<xsl:text>_BEGIN_OF_LF_SEQUENCE_&#xA;_END_OF_LF_SEQUENCE_</xsl:text>");
            // Only the exact spellings &#xA; and &#xa; inside an otherwise empty xsl:text are
            // wrapped. The markers keep the text node from being whitespace-only when the
            // stylesheet is loaded below, and they are removed after the transform.
            definicjaXSL = definicjaXSL.Replace("<xsl:text>&#xa;</xsl:text>", "<xsl:text>_BEGIN_OF_LF_SEQUENCE_&#xa;_END_OF_LF_SEQUENCE_</xsl:text>");


            XmlDocument xpathXslDoc = new XmlDocument();
            // The stylesheet is parsed from text into an XmlDocument and read into an
            // XPathDocument, so malformed XSL throws here, after the query has already run.
            xpathXslDoc.LoadXml(definicjaXSL);
            XPathDocument xpathXsl = new XPathDocument(new XmlNodeReader(xpathXslDoc));

            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);

            LogInfo("Przed xst.Load(xpathXslDoc, xsltSettings, null);", LogInfoLevel.Debug);

            XslCompiledTransform xst = new XslCompiledTransform();

            // umożliwiając silnikowi transformacji używanie skryptów osadzonych w definicji XSL
            XsltSettings xsltSettings = new XsltSettings();
            // Scripts embedded in the stylesheet are allowed to run during the transform.
            xsltSettings.EnableScript = true;
            xst.Load(xpathXsl, xsltSettings, null);
            XmlNodeReader xmlNodeRader = new XmlNodeReader(xmlDoc);
            
            LogInfo("Przed xst.Transform(xmlNodeRader, null, sw);", LogInfoLevel.Debug);
            // The output goes to the StringBuilder through sw, and no XSLT arguments are passed.
            xst.Transform(xmlNodeRader, null, sw);
            LogInfo("Po xst.Transform(xmlNodeRader, null, sw);", LogInfoLevel.Debug);


            wynik = sb.ToString();

            // usuwanie znaków początku i końca sekwencji LF
            wynik = wynik.Replace("_BEGIN_OF_LF_SEQUENCE_", string.Empty);
            wynik = wynik.Replace("_END_OF_LF_SEQUENCE_", string.Empty);

            string encoding = string.Empty;
            // The target encoding is read from the stylesheet text, compared without case. Only
            // UTF-8 and UTF-16 declarations lead to re-encoding.
            if (definicjaXSL.ToUpper().Contains("ENCODING=\"UTF-8\""))
                encoding = "utf-8";
            else if (definicjaXSL.ToUpper().Contains("ENCODING=\"UTF-16\""))
                encoding = "utf-16";

            if (!encoding.IsNullOrDBNullOrStringEmpty())
            {
                StrUtils SU = new StrUtils();

                byte[] utf8Buffor = new byte[wynik.Length];
                utf8Buffor = SU.str2buf(wynik, false);
                byte[] buffer = new byte[wynik.Length];
                // The text is turned into bytes by str2buf, converted from code page 1250 to the
                // declared encoding, and turned back into a string by buf2str.
                buffer = Encoding.Convert(Encoding.GetEncoding(1250), Encoding.GetEncoding(encoding), utf8Buffor);
                wynik = SU.buf2str(buffer, false);
            }

            // An empty transform result is replaced with a resource message, so callers always get
            // non-empty text.
            if (string.IsNullOrEmpty(wynik))
                wynik = Wydruki_Resources.wynik_pusty;

            return wynik;
        }

        /// <summary>
        /// Procedura obsługująca zapisywanie wydruków do plików tekstowych.
        /// </summary>
        /// <param name="_wynik">Wynik wydruku.</param>
        /// <param name="_typUrzadzenia">Informacje o typie urządzenia wykorzystanym w trakcie wydruku.</param>
        /// <param name="_nazwaPliku">Nazwa pliku, do którego ma zostać zapisany wydruk.</param>
        /// <param name="_programDoEksportu">Aplikacja, która zostanie uruchomiona z tworzonym plikiem.</param>
        [Localizable(false)]
        private void ObslugaTekstowego(string _wynik, UrzadzenieWydrukuTyp _typUrzadzenia, string _nazwaPliku, string _programDoEksportu)
        {
            // The printer type is forced only when the printout's own device is e-mail, or when it
            // is a default or other printer and this run is a file export.
            if (m_Wydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail
                || ( (m_Wydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaDomyslna || m_Wydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna)
                     && _typUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp) )
            {
                // zmiana wartości parametru
                // name="@PRINTERTYPE" value="printer\that\doesn't\exists"
                // na name="@PRINTERTYPE" value="FILE"
                // jeżeli jest sens to powinno działać prawie z każdym plikiem
                // tekstowym (nie tylko pochodzącym z wydruku domyślnego)

                int pos = _wynik.IndexOf("name=\"@PRINTERTYPE\" value=\"");
                if (pos >= 0)
                {
                    // Only the first occurrence is changed: in name="@PRINTERTYPE" value="X", the
                    // text between the quotes after value= is replaced, giving value="FILE". A
                    // missing closing quote leaves the text as it was.
                    int startApproveValue = pos + "name=\"@PRINTERTYPE\" value=\"".Length;
                    int nextPos = _wynik.IndexOf("\"", startApproveValue);

                    if (nextPos >= 0)
                        _wynik = _wynik.Substring(0, startApproveValue) + "FILE" + _wynik.Substring(nextPos);
                }
            }

            LogInfo(string.Format("Zapis do pliku {0}", _nazwaPliku), LogInfoLevel.Debug);
            // The writer is chosen from the encoding declared in the output, matched
            // case-sensitively with a leading space; anything else is written with ZapiszPlik.
            if (_wynik.Contains(" encoding=\"UTF-8\""))
                AnalizyWydrukiService.ZapiszPlikUTF8(_wynik, _nazwaPliku);
            else if (_wynik.Contains(" encoding=\"UTF-16\""))
                AnalizyWydrukiService.ZapiszPlikUnicode(_wynik, _nazwaPliku);
            else
                AnalizyWydrukiService.ZapiszPlik(_wynik, _nazwaPliku);



            Process process = null;
            bool czyPrintertxt = false;
            // pusty program lub PRINTTXT.EXE - uruchamiamy PRINTTXT.EXE z katalogu biblioteki
            if (string.IsNullOrEmpty(_programDoEksportu) || (_programDoEksportu.ToUpper() == "PRINTTXT.EXE"))
            {
                // An empty program or PRINTTXT.EXE, compared without case, means the PRINTTXT.EXE
                // beside this assembly, with the path wrapped in quotes. The flag passed to
                // UruchomProgram is false only for this program.
                _programDoEksportu = "\"" + Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + "PRINTTXT.EXE\"";
                czyPrintertxt = true;
            }

            LogInfo(string.Format("Uruchomienie aplikacji {0}", _programDoEksportu), LogInfoLevel.Debug);
            try
            {
                // If starting the program fails, the output file is queued for deletion and the
                // exception is rethrown.
                process = AnalizyWydrukiService.UruchomProgram(_programDoEksportu, _nazwaPliku, !czyPrintertxt);
            }
            catch (Exception)
            {

                //usuwanie plików tymczasowych
               WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(_nazwaPliku);
                throw;
            }

            // For a file export this method blocks until the started process exits; a null process
            // skips the wait.
            if (_typUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && process != null)
                process.WaitForExit();
        }

        private void ObslugaStandardowego(string _wynik, UrzadzenieWydrukuTyp _typUrzadzenia, string _nazwaPliku, string _programDoEksportu)
        {

            // czyProgramuktoryUsunie is true only for an empty name. czyPlikOdrzywczy is also true
            // when the name has no directory part, e.g. "wynik.txt" but not "C:\out\wynik.txt",
            // and only such files are queued for deletion below.
            bool czyProgramuktoryUsunie = string.IsNullOrEmpty(_nazwaPliku);
            // w przypadku eksportu wiadomo, że musi być plik odrzywczy (dokument
            // wynikowy)
            bool czyPlikOdrzywczy = czyProgramuktoryUsunie || (string.IsNullOrEmpty(Path.GetDirectoryName(_nazwaPliku)));



            LogInfo(string.Format("Zapis do pliku {0}", _nazwaPliku), LogInfoLevel.Debug);
            // The file is always written. A program starts only when the printout's device is
            // neither file export nor e-mail, and never for an extra function with no program.
            AnalizyWydrukiService.ZapiszPlik(_wynik, _nazwaPliku);


            // uruchomienie programu - będzie on tylko wów czas, gdy typ
            // urządzenia nie jest eksportem do pliku
            if (m_Wydruk.Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.PlikEksp
                && m_Wydruk.Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.EMail
                && !(m_Wydruk.Rodzaj == RodzajWydruku.FunkcjaDodatkowa && string.IsNullOrEmpty(_programDoEksportu)))
            {
                // notepad.exe is used only when both the program and the file name are empty; with
                // a file name and no program, the empty program is passed on.
                if (string.IsNullOrEmpty(_programDoEksportu) & czyProgramuktoryUsunie)
                    _programDoEksportu = "notepad.exe";

                LogInfo(string.Format("Uruchomienie aplikacji {0}", _programDoEksportu), LogInfoLevel.Debug);
                try
                {
                    AnalizyWydrukiService.UruchomProgram(_programDoEksportu, _nazwaPliku, true);
                }

                catch (Exception)
                {
                    // Deletion is queued only for files without a directory part, both on failure
                    // and after a successful start.
                    if (czyPlikOdrzywczy)
                        WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(_nazwaPliku);

                    throw;
                }

                //usuwanie plików tymczasowych

                if (czyPlikOdrzywczy)
                    WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(_nazwaPliku);
            }
        }

        /// <summary>
        /// Funkcja służąca do wykonania tranformacji i wyeksportowania wygenerowanego raportu do pliku, podanego jawnie lub odczytanego z sekcji [FILE].
        /// </summary>
        /// <param name="_wynik">Wynik wykonania kwerendy SQL z dostarczonym szablonem XSL.</param>
        /// <param name="_typUrzadzenia">Informacje o typie urządzenia wykorzystanym w trakcie wydruku.</param>
        /// <param name="_nazwaPliku">Nazwa pliku, do którego ma zostać zapisany wydruk.</param>
        /// <param name="_programDoEksportu">Aplikacja, która zostanie uruchomiona z tworzonym plikiem.</param>
        private void ObslugaKaskadowego(string _wynik, UrzadzenieWydrukuTyp _typUrzadzenia, string _nazwaPliku, string _programDoEksportu)
        {

            // w przypadku eksportu wiadomo, że musi być plik odrzywczy (dokument
            // wynikowy)
            bool czyPlikTymczasowy = (string.IsNullOrEmpty(_nazwaPliku)) || (string.IsNullOrEmpty(Path.GetDirectoryName(_nazwaPliku)));
            LogInfo(string.Format("Zapis do pliku {0}, wynik = \r\n{1}", _nazwaPliku, _wynik), LogInfoLevel.Debug);

            if (m_Wydruk.Kaskadowy && m_Wydruk.LaczPDF)
            {
                // For PDF-merging cascades the report always gets the .txt extension, replacing
                // whatever SciezkaPliku resolved.
                _nazwaPliku = Path.ChangeExtension(_nazwaPliku, ".txt");
            }

            // Writing must come before UruchomKaskadowy, which opens the file and then queues it
            // for deletion.
            AnalizyWydrukiService.ZapiszPlik(_wynik, _nazwaPliku);


            UruchomKaskadowy(_nazwaPliku, _programDoEksportu);

        }

        private void UruchomKaskadowy(string _nazwaPliku, string _programDoEksportu)
        {
            // Every normal return queues the file for deletion, whether or not it has a directory.
            // In AutoTest mode no program is started at all.
            bool czyProgramuktoryUsunie = string.IsNullOrEmpty(_nazwaPliku);
            bool czyPlikTymczasowy = (string.IsNullOrEmpty(_nazwaPliku)) || (string.IsNullOrEmpty(Path.GetDirectoryName(_nazwaPliku)));

            if (m_Wydruk.AutoTest)
                WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(_nazwaPliku);
            else
            {
                // notepad.exe is chosen only when both the program and the file name are empty.
                if (string.IsNullOrEmpty(_programDoEksportu) & czyProgramuktoryUsunie)
                {
                    _programDoEksportu = "notepad.exe";
                    LogInfo(string.Format("Uruchomienie notepad.exe z plikiem {0}", _nazwaPliku), LogInfoLevel.Debug);
                }

                try
                {
                    LogInfo(string.Format("Uruchomienie aplikacji {0} z plikiem {1}", _programDoEksportu, _nazwaPliku), LogInfoLevel.Debug);
                    AnalizyWydrukiService.UruchomProgram(_programDoEksportu, _nazwaPliku, true);
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    // Only a Win32Exception is logged and followed by queuing the file before it
                    // is rethrown; other exceptions propagate without the file being queued.
                    LogInfo(string.Format("Błąd uruchomienia aplikacji: {0}", ex.Message), LogInfoLevel.Debug);

                    WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(_nazwaPliku);
                    throw;
                }
            }

            //usuwanie plików tymczasowych;
            WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(_nazwaPliku);
        }

        #endregion funkcje drukowania
    }
}
