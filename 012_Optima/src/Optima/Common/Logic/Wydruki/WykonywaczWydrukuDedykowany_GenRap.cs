/*
 * Drives a report engine hosted in a separate print proxy process, exchanging request and response
 * objects with it over one session. UruchomSilnik reads the report definition from the printout,
 * adjusts it for selected records, encodes it to bytes and sends it to the engine. It sends the
 * database credentials and security restrictions with it, then keeps the engine's parameter list,
 * filter and sort order. The engine parameters are turned into dynamic parameter definitions for
 * the caller and later back into culture-independent scalar values in m_ParameterValues. Edit,
 * view, print and export each rebuild the printer settings and those values, then send one execute
 * request. UstawDanePolaczeniaZBaza must run before UruchomSilnik, and UruchomSilnik before any
 * action, since the actions use m_ProxySession directly; ZatrzymajSilnik closes the session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Text;

using Optima.Common.Logic.Services;
using Optima.PrintProxy.Contracts;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Wykonywacz wydruku GenRap
    /// </summary>
    public class WykonywaczWydrukuDedykowany_GenRap : WykonywaczWydrukuDedykowanyBase, IWykonywaczWydrukuDedykowany
    {
        // Sesja PrintProxy
        private PrintProxySession m_ProxySession = null;
        /// <summary>
        /// Set to true only as the last step of a successful UruchomSilnik and reset by
        /// ZatrzymajSilnik, so any exception during start leaves it false.
        /// </summary>
        private bool m_CzySilnikUruchomiony = false;

        // Parametry raportu dopytane w GenRapInit
        private GenRapParameterDef[] m_GenRap_Parametry = new GenRapParameterDef[] { };

        // Filtr i sortowanie biezace (CDN_Filtr / CDN_SortOrder przekazywane jako skalarne parametry dynamiczne)
        private string m_FiltrDefinicji = null;
        /// <summary>
        /// Filter sent with every execute request; null until UstawFiltr runs, in which case
        /// FiltrBiezacy_Silnik falls back to the definition filter.
        /// </summary>
        private string m_FiltrWynikowy = null;
        /// <summary>
        /// Sort order returned by the engine's init response; it is replaced on every engine
        /// restart.
        /// </summary>
        private string m_SortowanieDefinicji = null;
        /// <summary>
        /// Set only by UstawSortowanie with a non-empty string; once set it is never cleared back
        /// to null here.
        /// </summary>
        private string m_Sortowanie = null;

        // Skalarne wartosci parametrow w formacie niezaleznym od kultury
        private readonly Dictionary<string, string> m_ParameterValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        // Wlasciwosci drukarki
        private GenRapPrintSettings m_GenRapPrintSettings = null;

        /// <summary>
        /// Working copy of the definition text, taken from the printout at each start and possibly
        /// rewritten by EksportujParametryWydruku or EksportujParametryDef before it is encoded and
        /// sent.
        /// </summary>
        private string m_RaportZawartosc = string.Empty;

        /// <summary>
        /// Connection data stored by UstawDanePolaczeniaZBaza and copied into the credentials of
        /// the init request.
        /// </summary>
        private string m_ServerNameAndInstance;
        private string m_DatabaseName;
        private bool m_IntegratedSecurity = false;
        private string m_UserName;
        /// <summary>
        /// With integrated security this holds a secure string built from an empty string, and the
        /// init request then sends no password at all.
        /// </summary>
        private System.Security.SecureString m_Password = null;

        /// <summary>
        /// True when the application context has no ApplicationInfo; it decides whether
        /// NadajUprawnieniaJezelizmniono loads security lists at start.
        /// </summary>
        private bool m_MassPrint = false;

        #region Pomocnicze funkcje dotyczace logowania
        /// <summary>
        /// One static logger shared by all instances; m_Log wraps it and must be set before any of
        /// the log helpers below are called.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_GenRap));
        private Optima.Common.Helpers.Log4netHelper m_Log = null;
        /// <summary>
        /// Prefixes each message with "WDGR " so entries from this class can be told apart; the
        /// level defaults to Error unless the caller passes another.
        /// </summary>
        private void WykonywaczWydrukuDedykowany_GenRap_Log(
            [System.ComponentModel.Localizable(false)]
            string _msg,
            Optima.Common.Helpers.LogInfoLevel a = Optima.Common.Helpers.LogInfoLevel.Error
            )
        {
            m_Log.Info(logger, "WDGR " + _msg, a);
        }
        /// <summary>
        /// Error-level counterpart, always logged as a brief message.
        /// </summary>
        private void WykonywaczWydrukuDedykowany_GenRap_LogErr(
            [System.ComponentModel.Localizable(false)]
            string _msg
            )
        {
            m_Log.Error(logger, "WDGR " + _msg, Optima.Common.Helpers.LogInfoLevel.BriefMessageOnly);
        }
        /// <summary>
        /// Called from the constructor and from the Printout setter, so m_Log exists before any
        /// logging happens.
        /// </summary>
        private void UstawLoggera()
        {
            m_Log = WydrukiNarzedziaLogic.GetLog4netHelper(logger);
        }
        #endregion

        /// <summary>
        /// The mass-print flag is fixed here once, from whether the application context has
        /// ApplicationInfo at construction time.
        /// </summary>
        public WykonywaczWydrukuDedykowany_GenRap(Wydruk wydruk, WykonywaczWydruku wykonywacz)
            : base(wydruk, wykonywacz, null)
        {
            UstawLoggera();
            m_MassPrint = (OptimaContext.Instance.ApplicationInfo == null);
        }

        #region IWykonywaczWydrukuDedykowany base properties overrides
        public override Wydruk Printout
        {
            get { return m_Wydruk; }
            // Assigning a new printout also rebuilds the log helper.
            set
            {
                m_Wydruk = value;
                UstawLoggera();
            }
        }
        #endregion

        #region IWykonywaczWydrukuDedykowany members
        /// <summary>
        /// With integrated security the passed uid and pass are ignored and empty values stored
        /// instead; otherwise both are kept as given, including a null password.
        /// </summary>
        public void UstawDanePolaczeniaZBaza(string svr, string db, bool bNT, string uid, System.Security.SecureString pass)
        {
            m_ServerNameAndInstance = svr;
            m_DatabaseName = db;
            m_IntegratedSecurity = bNT;
            if (!m_IntegratedSecurity)
            {
                m_UserName = uid;
                m_Password = pass;
            }
            else
            {
                m_UserName = String.Empty;
                m_Password = Optima.Common.Helpers.SecureStringHelper.ToSecureString(String.Empty);
            }
        }
        public bool CzySilnikUruchomiony => m_CzySilnikUruchomiony;

        /// <summary>
        /// Start sequence: prepare the definition text, load mass-print permissions, encode, open a
        /// proxy session, call init, check the response and engine version, then store the
        /// parameter list, filter and sort. _logujDoBazy only changes the log message.
        /// </summary>
        public void UruchomSilnik(bool _logujDoBazy)
        {
            WykonywaczWydrukuDedykowany_GenRap_Log(
                string.Format(
                    "Uruchamianie silnika {0} (proxy)",
                    _logujDoBazy ? "z logowaniem do bazy" : "bez logowania do bazy"
                    ),
                Optima.Common.Helpers.LogInfoLevel.BriefMessageOnly);

            // A null definition becomes an empty string so the tag searches and the byte encoding
            // below never see null.
            m_RaportZawartosc = m_Wydruk.Definicja ?? string.Empty;

            // Only for IN-clause selection handling: with ZaznaczeniaIn the selected record IDs
            // are written into the CDN_ZAZNACZENIA argument, otherwise the definition filter is
            // replaced by an always-true comparison.
            if (m_Wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.KlauzulaIn)
            {
                if (m_Wydruk.ZaznaczeniaIn)
                    EksportujParametryWydruku();
                else
                    EksportujParametryDef();
            }

            // Must run before the request below is built, because ForbiddenObjectsOnly,
            // ForbiddenFieldsOnly and ObligatoryFiltersAsList read the security lists this may
            // overwrite.
            NadajUprawnieniaJezelizmniono();

            // Definicja raportu przekazywana jest do procesu hosta jako tablica bajtow
            byte[] definitionBytes;
            // An encoding failure is reported with the same I_4293 message as a session failure,
            // keeping the original exception as the inner one.
            try
            {
                definitionBytes = new Optima.Common.Helpers.StrUtils().str2buf(m_RaportZawartosc, false);
            }
            catch (Exception ex)
            {
                throw new Exceptions.OptimaMessageException(OptimaMessageId.I_4293, ex);
            }

            // The security list is split by '|': plain entries become forbidden objects and
            // "object|field" entries become forbidden fields; the mass-print GUID is sent only for
            // serial printouts.
            var initRequest = new GenRapInitRequest
            {
                DefinitionBytes = definitionBytes,
                Credentials = new GenRapCredentials
                {
                    Server = m_ServerNameAndInstance,
                    Database = m_DatabaseName,
                    IntegratedSecurity = m_IntegratedSecurity,
                    User = m_IntegratedSecurity ? string.Empty : m_UserName,
                    EncryptedPassword = m_IntegratedSecurity ? null : CredentialProtector.Protect(m_Password == null ? null : Optima.Common.Helpers.SecureStringHelper.ToInsecureString(m_Password))
                },

                // Sciezka pliku cdnGRstd.ufn
                StdSchemaFilePath = extractInternalFile(),

                DebugMode = 0,

                // Konfiguracja parametrow filtrowania raportu
                ReportType = m_Wydruk.GenRapReportType,
                FilterTables = m_Wydruk.GenRapNewReportInitObjects ?? string.Empty,
                MassPrintoutGUID = m_Wydruk.Seryjny ? m_Wydruk.ZazGUID : null,
                ContextAttributes = new[] { m_Wydruk.GenRapContextAttribute ?? string.Empty },
                AccessibleAttributes = m_Wydruk.GenRapSecurityAccessibleAttributes?.ToArray() ?? new string[] { },
                ForbiddenObjects = ForbiddenObjectsOnly(),
                ForbiddenFields = ForbiddenFieldsOnly(),
                ObligatoryFilters = ObligatoryFiltersAsList()
            };

            GenRapInitResponse response;
            // The session is stored before GenRapInit is called, so if init throws, the field
            // still holds it and ZatrzymajSilnik can dispose it.
            try
            {
                // sesja obowiazuje do zatrzymania silnika; zwolnienia dokonuje ZatrzymajSilnik()
                m_ProxySession = PrintProxyHost.BeginSession();
                response = m_ProxySession.GenRapInit(initRequest);
            }
            catch (Exception ex)
            {
                throw new Exceptions.OptimaMessageException(OptimaMessageId.I_4293, ex);
            }

            // A failed response carries its error text into an InvalidOperationException wrapped
            // in I_4293; the engine flag stays false.
            if (!response.Success)
                throw new Exceptions.OptimaMessageException(OptimaMessageId.I_4293, new InvalidOperationException(response.Error));

            // Weryfikacja wersji GenRap (wymagana v. 13)
            Decimal minVersion = 13;
            // The version text is parsed with en-US rules, so "13.5" reads the same under any UI
            // culture; "12.9" raises I_4295 and unparseable text raises I_4294. The first catch
            // rethrows I_4295 so the general catch does not rewrap it as I_4294.
            try
            {
                Decimal genRapVersion = Convert.ToDecimal(response.GenRapVersion, new CultureInfo("en-US"));
                if (genRapVersion < minVersion)
                    throw new Exceptions.OptimaMessageException(OptimaMessageId.I_4295);
            }
            catch (Exceptions.OptimaMessageException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.OptimaMessageException(OptimaMessageId.I_4294, ex);
            }

            // A null parameter list becomes an empty array, so every later loop over
            // m_GenRap_Parametry needs no null check.
            m_GenRap_Parametry = response.Parameters ?? new GenRapParameterDef[] { };
            m_FiltrDefinicji = response.OriginalFilter;
            m_SortowanieDefinicji = response.OriginalSortOrder;
            m_CzySilnikUruchomiony = true;
            WykonywaczWydrukuDedykowany_GenRap_Log(
                string.Format(
                    "Silnik uruchomiony (GenRap {0}; {1} parametrów)",
                    response.GenRapVersion,
                    m_GenRap_Parametry.Length),
                Optima.Common.Helpers.LogInfoLevel.BriefMessageOnly);
        }

        /// <summary>
        /// Can be called with no open session, in which case it only resets the flag; exceptions
        /// from Dispose are swallowed so the session field and flag are always cleared.
        /// </summary>
        public void ZatrzymajSilnik()
        {
            WykonywaczWydrukuDedykowany_GenRap_Log("Zatrzymywanie silnika...", Optima.Common.Helpers.LogInfoLevel.BriefMessageOnly);

            if (m_ProxySession != null)
            {
                try
                {
                    m_ProxySession.Dispose();
                }
                catch
                {
                }
                m_ProxySession = null;
            }
            m_CzySilnikUruchomiony = false;
            WykonywaczWydrukuDedykowany_GenRap_Log("Silnik zatrzymany", Optima.Common.Helpers.LogInfoLevel.BriefMessageOnly);
        }

        /// <summary>
        /// Only in mass-print mode: builds a printout manager for additional functions or regular
        /// printouts, matching the printout kind, and copies its three security lists onto the
        /// printout, replacing what it held.
        /// </summary>
        private void NadajUprawnieniaJezelizmniono()
        {
            if (!m_MassPrint)
                return;

            RodzajeWydrukow rodzajWydr =
                ((m_Wydruk.Rodzaj == RodzajWydruku.FunkcjaDodatkowa) ? RodzajeWydrukow.TylkoFunkcjeDodatkowe : RodzajeWydrukow.TylkoRegularneWydruki);

            ManagerWydrukow manager = new ManagerWydrukow(ProcedureId.Empty, 0, rodzajWydr, null);
            m_Wydruk.GenRapSecurityAccessibleAttributes = manager.GenRapSecurityAccessibleAttributes;
            m_Wydruk.GenRapSecurityForbiddenObjects = manager.GenRapSecurityForbiddenObjects;
            m_Wydruk.GenRapSecurityObligatoryFilters = manager.GenRapSecurityObligatoryFilters;
        }

        // Sciezka do pliku cdnGRstd.ufn
        private string extractInternalFile()
        {
            // With ApplicationInfo the file is expected in the application startup path; otherwise
            // it is taken from the directory of the executing assembly, e.g. dir\x.dll gives
            // dir\cdnGRstd.ufn.
            if (OptimaContext.Instance.ApplicationInfo != null)
            {
                return OptimaContext.Instance.ApplicationInfo.StartupPath + @"\cdnGRstd.ufn";
            }
            else
            {
                return Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)
                    + @"\cdnGRstd.ufn";
            }
        }

        // Ograniczenia bezpieczenstwa wedlug konwencji silnika GenRap: wpisy "Obiekt" (Forbidden_Objects) oraz "Obiekt|Pole" (Forbidden_Fields)
        private string[] ForbiddenObjectsOnly()
        {
            // Keeps entries without '|': "A" is kept, "A|B" is skipped, and null or empty entries
            // are dropped.
            if (m_Wydruk.GenRapSecurityForbiddenObjects == null)
                return new string[] { };

            var objects = new List<string>();
            foreach (string wpis in m_Wydruk.GenRapSecurityForbiddenObjects)
            {
                if (string.IsNullOrEmpty(wpis))
                    continue;
                if (wpis.IndexOf('|') < 0)
                    objects.Add(wpis);
            }
            return objects.ToArray();
        }

        private GenRapForbiddenField[] ForbiddenFieldsOnly()
        {
            if (m_Wydruk.GenRapSecurityForbiddenObjects == null)
                return new GenRapForbiddenField[] { };

            var fields = new List<GenRapForbiddenField>();
            foreach (string wpis in m_Wydruk.GenRapSecurityForbiddenObjects)
            {
                if (string.IsNullOrEmpty(wpis))
                    continue;
                int idx = wpis.IndexOf('|');
                // idx > 0 means the object part is non-empty; "A|B|C" gives object "A" and field
                // "B|C", while "|B" is dropped here and also by ForbiddenObjectsOnly because it
                // contains '|'.
                if (idx > 0)
                {
                    fields.Add(new GenRapForbiddenField
                    {
                        Object = wpis.Substring(0, idx),
                        Field = wpis.Substring(idx + 1)
                    });
                }
            }
            return fields.ToArray();
        }

        /// <summary>
        /// One filter per dictionary entry, with the key as the object and the value as its filter
        /// text; a null dictionary gives an empty array.
        /// </summary>
        private GenRapObligatoryFilter[] ObligatoryFiltersAsList()
        {
            if (m_Wydruk.GenRapSecurityObligatoryFilters == null)
                return new GenRapObligatoryFilter[] { };

            var list = new List<GenRapObligatoryFilter>();
            foreach (KeyValuePair<string, string> kvp in m_Wydruk.GenRapSecurityObligatoryFilters)
                list.Add(new GenRapObligatoryFilter { Object = kvp.Key, Filter = kvp.Value });
            return list.ToArray();
        }

        /// <summary>
        /// Returns a temp file name with the "grs" extension and registers it for deletion;
        /// Podgladaj uses it as the base of a .pdf path.
        /// </summary>
        protected override string ObliczTymczasowyPlikDefinicji()
        {
            string fileName = Optima.Common.Helpers.FileHelper.GetSafeTempFileName("grs");
            WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(fileName);
            return fileName;
        }

        /// <summary>
        /// Exposes the filter read from the definition at the last start, with null shown as an
        /// empty string.
        /// </summary>
        public string FiltrDefinicji_Silnik { get { return m_FiltrDefinicji ?? string.Empty; } }

        /// <summary>
        /// Prefers the filter from UstawFiltr, then the definition filter, then an empty string.
        /// </summary>
        public string FiltrBiezacy_Silnik { get { return m_FiltrWynikowy ?? m_FiltrDefinicji ?? string.Empty; } }

        /// <summary>
        /// For IN-clause printouts the engine is restarted first, so the definition is re-read with
        /// the current selections and m_FiltrDefinicji is refreshed before being combined below.
        /// </summary>
        public void UstawFiltr(string filtrSQL, bool dopisz)
        {
            WykonywaczWydrukuDedykowany_GenRap_Log(
                string.Format("Ustawienie filtra: {0}; dopisz = {1}", filtrSQL, dopisz),
                Optima.Common.Helpers.LogInfoLevel.BriefMessageOnly);

            // Przy wydrukach ze zdefiniowana klauzula IN zaznaczenia umieszczane sa w definicji wydruku, a wiec przy zmianie
            // filtra to silnik GenRap musi zostac zrestartowany (jezeli nie zostanie to zaznaczenia pozostana, a bedzie wyswietlony ciagle jeden wybrany rekord)
            if (m_Wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.KlauzulaIn)
            {
                ZatrzymajSilnik();
                UruchomSilnik(true);
            }

            // With definition filter "X>0" and filtrSQL "Y=1", dopisz true gives "(X>0) AND (Y=1)"
            // and false gives "Y=1"; an empty filtrSQL gives "1=1" with dopisz false, or the
            // definition filter, possibly null, with dopisz true.
            if (!String.IsNullOrEmpty(filtrSQL))
            {
                if (!String.IsNullOrEmpty(m_FiltrDefinicji))
                    m_FiltrWynikowy = (dopisz ? "(" + m_FiltrDefinicji + ") AND (" + filtrSQL + ")" : filtrSQL);
                else
                    m_FiltrWynikowy = filtrSQL;
            }
            else
            {
                m_FiltrWynikowy = (dopisz ? m_FiltrDefinicji : "1=1");
            }
            WykonywaczWydrukuDedykowany_GenRap_Log("m_FiltrWynikowy_Silnik = " + m_FiltrWynikowy);
        }

#pragma warning disable CS0618
        /// <summary>
        /// Sorting for this engine is always handled as a string.
        /// </summary>
        public TypSortowaniaWydruku TypSortowania
        {
            get { return TypSortowaniaWydruku._string_; }
        }

        public object SortowanieDefinicji_Silnik
        {
            get { return m_SortowanieDefinicji ?? String.Empty; }
        }
        public object SortowanieBiezace_Silnik
        {
            get { return m_Sortowanie ?? m_SortowanieDefinicji ?? String.Empty; }
        }
        /// <summary>
        /// A non-string value, including null, throws ArgumentException; an empty string is
        /// accepted but leaves the previous sort order in place.
        /// </summary>
        public void UstawSortowanie(object sortowanie)
        {
            WykonywaczWydrukuDedykowany_GenRap_Log(
                "Ustawienie sortowania: " + Convert.ToString(sortowanie));

            if (!(sortowanie is string))
                throw new ArgumentException(Properties.Wydruki_Resources.Ten_silnik_wydruku_GenRap_nie_obsługuje_sortowania_podanego_typu, "sortowanie");

            string s = Convert.ToString(sortowanie);
            if (!String.IsNullOrEmpty(s))
                m_Sortowanie = s;
        }
#pragma warning restore CS0618

        /// <summary>
        /// Builds one dynamic parameter definition text per engine parameter of a known type and
        /// parses it into a DynamicParameter keyed by its parsed name; parameters of other types
        /// are skipped.
        /// </summary>
        public IDictionary<string, DynamicParametersLanguage.DynamicParameter> WczytajParametryDynamiczne()
        {
            var list = new Dictionary<string, DynamicParametersLanguage.DynamicParameter>();

            foreach (GenRapParameterDef param in m_GenRap_Parametry)
            {
                string sNazwaReal = param.Name ?? string.Empty;
                string sNazwa = sNazwaReal;
                // Each definition is wrapped in "@PAR ?@" and "@? PAR@" and holds a type code, the
                // name twice and a default after the colon; a STRING parameter "Opis" with default
                // "abc" gives "@PAR ?@S255|Opis|Opis:'abc'@? PAR@".
                string sDef = "@PAR ?@";
                string sTyp = (param.Type ?? string.Empty).ToUpperInvariant();
                string sDefVal = param.DefaultValue;

                switch (sTyp)
                {
                    case "STRING":
                        sDef += "S255|" + sNazwaReal + "|" + sNazwa + ":";
                        sDef += "'" + (sDefVal ?? string.Empty) + "'";
                        break;

                    case "LONG":
                    case "INTEGER":
                        // A parameter named IDENTYFIKATOR, compared without regard to case, gets
                        // an extra "H" before its numeric type code.
                        if (sNazwa.Equals("IDENTYFIKATOR", StringComparison.OrdinalIgnoreCase))
                            sDef += "H";
                        sDef += "n-9|" + sNazwaReal + "|" + sNazwa + ":";
                        sDef += PrzekonwertujIntDef(sDefVal);
                        break;

                    case "REAL":
                    case "DECIMAL":
                    case "CURRENCY":
                        sDef += "n-14.4|" + sNazwaReal + "|" + sNazwa + ":";
                        sDef += PrzekonwertujRealDef(sDefVal);
                        break;

                    case "BOOL":
                    case "BOOLEAN":
                        sDef += "X|" + sNazwaReal + "|" + sNazwa + ":";
                        // Only a default of "TRUE", compared without regard to case, yields 1;
                        // null or any other text yields 0.
                        sDef += string.Equals(sDefVal, "TRUE", StringComparison.OrdinalIgnoreCase) ? "1" : "0";
                        break;

                    case "DATETIME":
                        sDef += "D17|" + sNazwaReal + "|" + sNazwa + ":";
                        sDef += PrzekonwertujDatetimeDef(sDefVal);
                        break;

                    default:
                        // pozostale typy sa pomijane
                        continue;
                }

                sDef += "@? PAR@";
                var param2 = new DynamicParametersLanguage.DynamicParameter(sDef);
                list.Add(param2.Name, param2);
            }

            return list;
        }

        /// <summary>
        /// A null default converts to 0; text that is not an integer or does not fit Int32 falls to
        /// the catch; both cases return "0".
        /// </summary>
        private static string PrzekonwertujIntDef(string intDef)
        {
            try
            {
                Int32 intVal = Convert.ToInt32(intDef);
                return intVal.ToString(CultureInfo.InvariantCulture);
            }
            catch
            {
                return "0";
            }
        }

        /// <summary>
        /// Parsed and printed with en-US rules, so "12.5" stays "12.5" and null gives "0"; only a
        /// conversion exception gives "0.0000".
        /// </summary>
        private static string PrzekonwertujRealDef(string realDef)
        {
            var prov = new CultureInfo("en-US");
            try
            {
                Decimal realVal = Convert.ToDecimal(realDef, prov);
                return realVal.ToString(prov);
            }
            catch
            {
                return "0.0000";
            }
        }

        /// <summary>
        /// Reads a "yyyy-MM-dd"-style prefix by fixed positions (year from 0–3, month from 5–6, day
        /// from 8–9) and emits month, day, year; the separator characters are not checked. Text
        /// shorter than 10 characters or with non-numeric parts gives "{Today()}".
        /// </summary>
        private static string PrzekonwertujDatetimeDef(string datetimeDef)
        {
            if (String.IsNullOrEmpty(datetimeDef) || (datetimeDef.Length < 10))
                return "{Today()}";
            try
            {
                Int16 year = Convert.ToInt16(datetimeDef.Substring(0, 4));
                Int16 month = Convert.ToInt16(datetimeDef.Substring(5, 2));
                Int16 day = Convert.ToInt16(datetimeDef.Substring(8, 2));

                return "{Date(" + month.ToString() + ", " + day.ToString() + ", " + year.ToString() + ")}";
            }
            catch
            {
                return "{Today()}";
            }
        }

        /// <summary>
        /// Fills m_ParameterValues from the printout's dynamic parameters; if the printout has
        /// none, nothing is written, not even the filter or sort. Entries are only added or
        /// overwritten, never removed.
        /// </summary>
        private void UstawWartosciParametrow2()
        {
            if (m_Wydruk.ParametryDynamiczne == null)
                return;

            if (!String.IsNullOrEmpty(m_FiltrWynikowy))
                m_ParameterValues["CDN_Filtr"] = m_FiltrWynikowy;

            if (!String.IsNullOrEmpty(m_Sortowanie))
                m_ParameterValues["CDN_SortOrder"] = m_Sortowanie;

            foreach (GenRapParameterDef param in m_GenRap_Parametry)
            {
                string nazwa = param.Name ?? string.Empty;
                string typ = (param.Type ?? string.Empty).ToUpperInvariant();

                DynamicParametersLanguage.DynamicParameter par;
                // Looks up by the upper-cased engine name; engine parameters the printout does not
                // hold keep whatever value they had before.
                if (!m_Wydruk.ParametryDynamiczne.TryGetValue(nazwa.ToUpper(), out par))
                    continue;

                switch (typ)
                {
                    case "STRING":
                        // Complex values send their code for strings and their ID for integers;
                        // plain values are sent as their string form.
                        m_ParameterValues[nazwa] = (par.ValueType == DynamicParametersLanguage.DynamicParameterValueType.Complex)
                            ? Convert.ToString(par.ComplexValueCode)
                            : Convert.ToString(par.Value);
                        break;

                    case "LONG":
                    case "INTEGER":
                        m_ParameterValues[nazwa] = (par.ValueType == DynamicParametersLanguage.DynamicParameterValueType.Complex)
                            ? Convert.ToString(par.ComplexValueID)
                            : Convert.ToString(par.Value);
                        break;

                    case "REAL":
                    case "DECIMAL":
                    case "CURRENCY":
                        // Zaznaczenia przekazujemy bezposrednio, gdy obslugujemy je w klauzuli IN
                        if (nazwa.Equals("CDN_ZAZNACZENIA", StringComparison.OrdinalIgnoreCase) && m_Wydruk.ZaznaczeniaIn)
                            continue;
                        m_ParameterValues[nazwa] = PrzekonwertujRealPar(par);
                        break;

                    case "BOOL":
                    case "BOOLEAN":
                        // Booleans go to the engine as the literals "TRUE" and "FALSE".
                        m_ParameterValues[nazwa] = par.BooleanValue ? "TRUE" : "FALSE";
                        break;

                    case "DATETIME":
                        m_ParameterValues[nazwa] = PrzekonwertujDatetimePar(par);
                        break;
                }
            }
        }

        /// <summary>
        /// Turns any value kind into a number, then into an en-US decimal string: Boolean true
        /// gives "1", a complex value gives its ID, a date its legacy numeric form. An
        /// InvalidCastException keeps 0 and gives "0"; other conversion exceptions propagate.
        /// </summary>
        private static string PrzekonwertujRealPar(DynamicParametersLanguage.DynamicParameter par)
        {
            var prov = new CultureInfo("en-US");
            double intVal = 0;
            try
            {
                switch (par.ValueType)
                {
                    case DynamicParametersLanguage.DynamicParameterValueType.DecimalNumber:
                        intVal = string.IsNullOrEmpty(Convert.ToString(par.Value)) ? 0 : Convert.ToDouble(par.Value, prov);
                        break;
                    case DynamicParametersLanguage.DynamicParameterValueType.Date:
                        intVal = Convert.ToDouble(Optima.Common.Helpers.DateTimeExtensions.ToLegacyDate(par.DateTimeValue), prov);
                        break;
                    case DynamicParametersLanguage.DynamicParameterValueType.Boolean:
                        intVal = par.BooleanValue ? 1 : 0;
                        break;
                    case DynamicParametersLanguage.DynamicParameterValueType.Complex:
                        intVal = Convert.ToInt32(par.ComplexValueID);
                        break;
                    default:
                        intVal = Convert.ToDouble(par.Value, prov);
                        break;
                }
            }
            catch (InvalidCastException)
            {
                // Wartosc ustawiona na NULL. Wartosc 0 juz ustawiona na poczatku - nie wymaga ponownego ustawienia.
            }

            // The number passes through double, so the result keeps at most double precision
            // before being shown as a decimal.
            Decimal decVal = Convert.ToDecimal(intVal, prov);
            return decVal.ToString(prov);
        }

        /// <summary>
        /// Date values from year 1800 on become zero-padded year-month-day, e.g. month 3 and day 7
        /// give "-03-07"; earlier years and other value kinds fall back to the string form of
        /// Value.
        /// </summary>
        private static string PrzekonwertujDatetimePar(DynamicParametersLanguage.DynamicParameter par)
        {
            if (par.ValueType == DynamicParametersLanguage.DynamicParameterValueType.Date)
            {
                if (par.DateTimeValue.Year >= 1800)
                {
                    return par.DateTimeValue.Year.ToString() + "-"
                        + par.DateTimeValue.Month.ToString("00") + "-"
                        + par.DateTimeValue.Day.ToString("00");
                }
            }
            return Convert.ToString(par.Value);
        }

        /// <summary>
        /// Orientation is never read from this engine, so no start is needed to query it.
        /// </summary>
        public bool CzyOdczytLandscapeWymagaUruchomieniaSilnika => false;
        public bool Landscape => false;

        /// <summary>
        /// Rebuilt before each action: with no device the settings become null, which Drukuj
        /// replaces with a fresh object and the other actions send as null.
        /// </summary>
        private void UstawWlasciwosciDrukarki()
        {
            if (m_Urzadzenie == null)
            {
                m_GenRapPrintSettings = null;
                return;
            }

            var prs = m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings;
            var gps = new GenRapPrintSettings
            {
                DeviceName = prs.PrinterName,
                SortCopies = Convert.ToInt32(prs.Collate)
            };

            // A page range is sent only for the "other printer" device type with SomePages
            // selected, and each bound only when positive.
            if ((m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna) && (prs.PrintRange == System.Drawing.Printing.PrintRange.SomePages))
            {
                if (prs.FromPage > 0)
                    gps.PrintFromPage = prs.FromPage;
                if (prs.ToPage > 0)
                    gps.PrintToPage = prs.ToPage;
            }

            // Margins, duplex and paper source are set only for the other-printer and
            // default-printer device types.
            if ((m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna) || (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaDomyslna))
            {
                int marginL, marginT;
                UstawMarginesy(prs, out marginL, out marginT);
                // A negative margin from UstawMarginesy leaves that margin unset.
                if (marginL >= 0)
                    gps.MarginL = marginL;
                if (marginT >= 0)
                    gps.MarginT = marginT;

                // Duplex is sent only when not Default: Simplex maps to 0 and every other duplex
                // mode to 1.
                if (prs.Duplex != System.Drawing.Printing.Duplex.Default)
                    gps.Duplex = (prs.Duplex == System.Drawing.Printing.Duplex.Simplex) ? 0 : 1;

                gps.PaperSource = Convert.ToInt32(prs.DefaultPageSettings.PaperSource.Kind);
            }

            m_GenRapPrintSettings = gps;
        }

        /// <summary>
        /// Returns true at the first engine parameter whose upper-cased name equals CDN_NRKOPII;
        /// with no parameters loaded it returns false.
        /// </summary>
        public bool CzyObslugaNumeruKopiiWDefinicji()
        {
            string nrKopii = "cdn_nrkopii".ToUpper();

            foreach (GenRapParameterDef param in m_GenRap_Parametry)
            {
                string nazwa = param.Name ?? string.Empty;
                if (nazwa.ToUpperInvariant() == nrKopii)
                {
                    WykonywaczWydrukuDedykowany_GenRap_Log(
                        "W parametrach definicji wydruku znaleziono odwołanie do " + nrKopii);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The copy number is stored with the other scalar values and sent with every later execute
        /// request until overwritten.
        /// </summary>
        public void UstawNrKopii(int nrKopii)
        {
            m_ParameterValues["CDN_NrKopii"] = Convert.ToString(nrKopii);
        }

        public bool ObslugaNatywnegoEksportuDoPDF => false;

        /// <summary>
        /// A new list is returned on each read; EksportujDoPliku rejects any format not in it.
        /// </summary>
        public IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku
        {
            get
            {
                return new List<UrzadzenieWydrukuFormatEksportu>
                {
                    UrzadzenieWydrukuFormatEksportu.PortableDocFormat,
                    UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword
                };
            }
        }

        /// <summary>
        /// Requires a started engine, since it calls the session directly; the engine may return an
        /// edited definition that is written back to the printout.
        /// </summary>
        public object EdytujDefinicje(IPrintView printView, IDictionary<string, object> parametryDodatkowe)
        {
            WykonywaczWydrukuDedykowany_GenRap_Log("Akcja EDYCJA", Optima.Common.Helpers.LogInfoLevel.BriefMessageOnly);

            // Jezeli 'insert' nie zostanie przekazane, to edycja zwykla (Update) lub dodanie nowego (jezeli m_Wydruk.ID == 0)
            // W przeciwnym przypadku, jezeli wydruk standardowy (m_Wydruk.Standardowy == true), to wstawienie nowego (insert == true),
            // lub dodanie wariantu wydruku dla operatora (insert == false)
            int ins = -1;
            object obj;
            // No "insert" entry gives mode 1 for a new printout (ID 0) or 2 for an existing one;
            // true gives 10; false gives 20 for a standard printout outside supervisor mode and 21
            // otherwise.
            if (parametryDodatkowe != null && parametryDodatkowe.TryGetValue("insert", out obj))
                ins = Convert.ToBoolean(obj) ? 1 : 2;

            int trybEdycji;
            if (ins == -1)
                trybEdycji = (m_Wydruk.ID == 0 ? 1 : 2);
            else if (ins == 1)
                trybEdycji = 10;
            else if (m_Wydruk.Standardowy && !OptimaContext.Instance.SupervisorMode)
                trybEdycji = 20;
            else
                trybEdycji = 21;

            UstawWartosciParametrow();

            var response = m_ProxySession.GenRapExecute(new GenRapExecuteRequest
            {
                Action = GenRapActionKind.Edit,
                Edit = new GenRapEditSettings { EditMode = trybEdycji },
                ParameterValues = m_ParameterValues,
                Filter = m_FiltrWynikowy,          // snapshot parametrow silnika: Filter / SortOrder nie sa skalarami, ida wprost
                SortOrder = m_Sortowanie
            });

            if (!response.Success)
                throw new InvalidOperationException("OptimaPrintProxy GenRap Edit failed: " + response.Error);

            // A Cancel with ReportSaved above zero is treated as Save, so a report saved inside
            // the editor still has its definition stored.
            GenRapEditReturnCode returnCode = (GenRapEditReturnCode)response.EditReturnCode;
            if (returnCode == GenRapEditReturnCode.Cancel && response.ReportSaved > 0)
                returnCode = GenRapEditReturnCode.Save;

            // Poprawiona definicja wydruku zwracana jest bajtowo
            if (returnCode != GenRapEditReturnCode.Cancel && response.ModifiedDefinitionBytes != null && response.ModifiedDefinitionBytes.Length > 0)
                m_Wydruk.Definicja = new Optima.Common.Helpers.StrUtils().buf2str(response.ModifiedDefinitionBytes, false);

            return returnCode;
        }

        /// <summary>
        /// Returns null after an engine view, or the path of a temporary PDF when the cascade
        /// overprint preview with PDF merging is set.
        /// </summary>
        public object Podgladaj(IPrintView printView)
        {
            WykonywaczWydrukuDedykowany_GenRap_Log("Akcja PODGLĄD", Optima.Common.Helpers.LogInfoLevel.BriefMessageOnly);

            if (m_Wydruk.PodgladNadwydrukuKaskadowegoZLaczeniemPDF)
            {
                // The PDF path is derived from a fresh temp name, and EksportujDoPliku may change
                // it through the ref argument, so the returned path is the one actually produced.
                string pdfPath = Path.ChangeExtension(ObliczTymczasowyPlikDefinicji(), ".pdf");

                // Przy podgladzie nadwydruku kaskadowego z laczeniem PDF wykonywany jest eksport do pliku PDF
                EksportujDoPliku(UrzadzenieWydrukuFormatEksportu.PortableDocFormat, ref pdfPath);
                return pdfPath;
            }

            UstawWartosciParametrow();

            GenRapExecuteResponse response = m_ProxySession.GenRapExecute(new GenRapExecuteRequest
            {
                Action = GenRapActionKind.View,
                ParameterValues = m_ParameterValues,
                Filter = m_FiltrWynikowy,          // snapshot parametrow silnika: Filter / SortOrder nie sa skalarami, ida wprost
                SortOrder = m_Sortowanie,
                Print = m_GenRapPrintSettings
            });

            if (!response.Success)
                throw new InvalidOperationException("OptimaPrintProxy GenRap View failed: " + response.Error);

            return null;
        }

        /// <summary>
        /// Always returns null; failures surface as exceptions.
        /// </summary>
        public object Drukuj(int iloscKopii)
        {
            WykonywaczWydrukuDedykowany_GenRap_Log(
                string.Format("Akcja DRUKUJ; iloscKopii = {0}", iloscKopii),
                Optima.Common.Helpers.LogInfoLevel.BriefMessageOnly);

            UstawWartosciParametrow();

            // UstawWartosciParametrow has just rebuilt m_GenRapPrintSettings as a new object or
            // null, so setting Copies here does not carry over to later actions; a count of zero
            // or less becomes 1.
            var printSettings = m_GenRapPrintSettings ?? new GenRapPrintSettings();
            printSettings.Copies = iloscKopii > 0 ? iloscKopii : 1;
            GenRapExecuteResponse response = m_ProxySession.GenRapExecute(new GenRapExecuteRequest
            {
                Action = GenRapActionKind.Print,
                Print = printSettings,
                ParameterValues = m_ParameterValues,
                Filter = m_FiltrWynikowy,          // snapshot parametrow silnika: Filter / SortOrder nie sa skalarami, ida wprost
                SortOrder = m_Sortowanie
            });

            if (!response.Success)
                throw new InvalidOperationException("OptimaPrintProxy GenRap Print failed: " + response.Error);
            return null;
        }

        // Limit czasu [s] oczekiwania na zamkniecie pliku wynikowego eksportu (klucz 'WydrukGenRapMaxCzasOczekExp').
        // Jezeli nie ma go w konfiguracji, to przyjmowane jest 0 sek (brak limitu).
        private static Int32 CzasOczekWydrExpZewnetrznego()
        {
            // A missing key or any read error gives 0; the value is used both as the engine's
            // completion timeout and for the wait below.
            try
            {
                return OptimaContext.Instance.ConfigAccess.GetIntValue("WydrukGenRapMaxCzasOczekExp");
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Validates the format, builds parameters, picks the output location, asks the engine to
        /// export, waits for the file, then optionally encrypts, signs and sends it to the terminal
        /// client. plikDocelowy may be changed to the path actually holding the result.
        /// </summary>
        public object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, ref string plikDocelowy)
        {
            WykonywaczWydrukuDedykowany_GenRap_Log(
                string.Format("Akcja EKSPORTUJ DO PLIKU w formacie {0}; plikDocelowy = {1}", format, plikDocelowy),
                Optima.Common.Helpers.LogInfoLevel.BriefMessageOnly);

            if (!ObslugiwaneFormatyEksportuPliku.Contains(format))
                throw new ArgumentException(Properties.Resources.WykonywaczWydrukuDedykowany_GenRap_Podany_format_eksportu_nie_jest_obslugiwany_przez_silnik_GenRap, "format");

            UstawWartosciParametrow();

            // In terminal client mode this may move the output to a local temp folder and also
            // redirect plikDocelowy.
            string plik = UstawLokalizacjeTworzeniaPlikuWynikowego(ref plikDocelowy);

            Exception exc;
            // The exception produced by the open-file check is thrown as is; any existing file is
            // then deleted so it cannot be mistaken for new output.
            if (AnalizyWydrukiService.CzyPlikOtwarty(plik, out exc))
                throw exc;

            UsunPlik(plik);

            // Eksport odbywa sie po stronie silnika - host dostaje sciezke pliku wynikowego,
            // wlasciwosci wydruku oraz skalarne wartosci parametrow
            var response = m_ProxySession.GenRapExecute(new GenRapExecuteRequest
            {
                Action = GenRapActionKind.ExportPdf,
                ExportFilePath = plik,
                Print = m_GenRapPrintSettings,
                ParameterValues = m_ParameterValues,
                Filter = m_FiltrWynikowy,          // snapshot parametrow silnika: Filter / SortOrder nie sa skalarami, ida wprost
                SortOrder = m_Sortowanie,
                ExportCompletionTimeoutSeconds = CzasOczekWydrExpZewnetrznego()      // zob. komentarz do metody
            });

            if (!response.Success)
                throw new InvalidOperationException("OptimaPrintProxy GenRap Export failed: " + response.Error);

            // Oczekiwanie na zamkniecie pliku wynikowego
            if (m_Wydruk.Podpis || m_Wydruk.KopiaEl
                || (OptimaContext.Instance.LoginData.CIV && m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp))
            {
                int czasOczek = CzasOczekWydrExpZewnetrznego();
                if (czasOczek > 0 && !AnalizyWydrukiService.CzekajNaZamknietyPlik(plik, czasOczek, false))
                {
                    // When the wait fails, the message follows this priority: signing first, then
                    // electronic copy, then the general I_4284.
                    if (m_Wydruk.Podpis)
                        throw new Exceptions.OptimaMessageException(OptimaMessageId.I_4283,
                            new MessageParameter[] { new MessageParameter("plik", plik) });
                    if (m_Wydruk.KopiaEl)
                        throw new Exceptions.OptimaMessageException(OptimaMessageId.I_4282,
                            new MessageParameter[] { new MessageParameter("plik", plik) });
                    throw new Exceptions.OptimaMessageException(OptimaMessageId.I_4284,
                        new MessageParameter[] { new MessageParameter("plik", plik) });
                }
            }
            else
            {
                AnalizyWydrukiService.CzekajNaPlik(plik, 30, false);
            }

            if (File.Exists(plik))
                WykonywaczWydrukuDedykowany_GenRap_Log("Po eksporcie: plik wynikowy " + plik + " istnieje");
            else
                WykonywaczWydrukuDedykowany_GenRap_LogErr("Po eksporcie: plik wynikowy " + plik + " NIE ISTNIEJE");

            bool czyPlikChwilowo = false;
            // A password PDF is encrypted in place unless the cascade overprint merges PDFs; the
            // file must be closed within the 30 wait first, or InvalidOperationException is
            // thrown.
            if (format == UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword && 
                !m_Wydruk.NadwydrukKaskadowyLaczPDF)    
            {
                if (!AnalizyWydrukiService.CzekajNaZamknietyPlik(plik, 30, false))
                    throw new InvalidOperationException(
                        string.Format(Properties.Wydruki_Resources.Nie_udalo_sie_otworzyc_pliku_z_wydrukiem_do_zaszyfrowania, plik));

                PdfEncrypter pe = new PdfEncrypter();
                pe.Encrypt(plik, m_Wydruk.PdfPassword);

                // Password files produced as cascade sub-prints with a user-set password are
                // remembered at the end in NadwydrukPlikiZHaslemUzytkownika.
                if (m_Wydruk.HasloUstawionePrzezUzytkownika && m_Wydruk.PodwydrukWydrukuKaskadowego 
                    && !m_Wydruk.NadwydrukKaskadowyLaczPDF)
                    czyPlikChwilowo = true;
            }

            // Signing runs after encryption and receives the PDF password; a signing failure is
            // only logged for the eTeczka device and rethrown for every other device.
            if (m_Wydruk.Podpis)
            {
                try
                {
                    PrintoutSigner ps = new PrintoutSigner(m_Wydruk);
                    ps.Sign(plik, Urzadzenie.TypUrzadzenia,
                        format, ref m_Wydruk.m_OdciskCertyfikatu, m_Wydruk.PdfPassword);

                    m_Wydruk.Podpisano = true;
                    if (m_Wydruk.Podpisano)
                        m_Wydruk.DataPodpisu = DateTime.Now;
                }
                catch (Exception podpEx)
                {
                    if (Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka)
                        WykonywaczWydrukuDedykowany_GenRap_LogErr("Nie udało się podpisać pliku z wydrukiem. " + podpEx.Message);
                    else
                        throw;
                }
            }

            // Nie przesylamy pliku na klienta
            if ((OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0) 
                && m_Wydruk.NadwydrukKaskadowyLaczPDF)
            {
                plikDocelowy = plik;
                m_Wydruk.PrzeslanoPlikNaKlienta = false;

                WykonywaczWydrukuDedykowany_GenRap_Log(
                    "Tryb ASP/Terminal, nadwydruk kaskadowy łączy PDF - nie przesyłamy pliku " + plik + " na klienta");
            }
            else
            {
                // For a cascade sub-print whose target already exists on the client side, a suffix
                // is added to make the client file name unique.
                if (m_Wydruk.PodwydrukWydrukuKaskadowego && CheckSendFileToLocalMachineOnAsp(m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta)
                    && new RDPFileLib.RDPFile().FileExist(plikDocelowy))
                {
                    plikDocelowy = WydrukiNarzedziaLogic.MakeFileNameUniqueByAddingSuffix(plikDocelowy, false);
                }

                if (!m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta)
                    AnalizyWydrukiService.CzekajNaZamknietyPlik(plik, 30, false);

                // If the file was not sent, plikDocelowy falls back to the local path so the
                // caller always gets a file that exists.
                m_Wydruk.PrzeslanoPlikNaKlienta = SendFileToLocalMachineOnAsp(plikDocelowy, plik, m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta);
                if (m_Wydruk.PrzeslanoPlikNaKlienta == false)
                {
                    plikDocelowy = plik;
                }
            }

            if (czyPlikChwilowo)
                this.Printout.NadwydrukPlikiZHaslemUzytkownika.Add(plik);
            return null;
        }

        /// <summary>
        /// This engine always needs a device, so running without one always throws.
        /// </summary>
        public object Uruchom()
        {
            throw new InvalidOperationException(Properties.Wydruki_Resources.Wydruki_typu_GenRap_nie_mogą_być_wykonywane_bez_podania_urządzenia);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Every action calls this right before its execute request; printer settings come first,
        /// then the scalar parameter values.
        /// </summary>
        private void UstawWartosciParametrow()
        {
            UstawWlasciwosciDrukarki();
            UstawWartosciParametrow2();
        }

        /// <summary>
        /// Returns the target unchanged unless the terminal client is in use, sending the result is
        /// allowed and GetUseDvc is true.
        /// </summary>
        private string UstawLokalizacjeTworzeniaPlikuWynikowego(ref string plikDocelowy)
        {
            string fileNameOut = plikDocelowy;
            if ((OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0) || 
                m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta)
            {
                return fileNameOut;
            }

            if (!WydrukiNarzedziaLogic.GetUseDvc())
            {
                return fileNameOut;
            }

            string fileName = Path.GetFileName(fileNameOut);
            fileNameOut = Optima.Common.Helpers.FileHelper.GetSafeTempFileName(null);
            string onlyFileName = Path.GetFileName(fileNameOut);
            // Keeps the caller's file name but moves it into the temp directory: target
            // "x\raport.pdf" with temp name "T\tmpA.tmp" gives "T\raport.pdf".
            fileNameOut = fileNameOut.Substring(0, fileNameOut.Length - onlyFileName.Length) + fileName;

            // If that name is taken, a unique subfolder is created and registered for deletion
            // when the context is disposed.
            if (File.Exists(fileNameOut))
            {
                string createdSubfolder;
                bool folderCreated;
                fileNameOut = WydrukiNarzedziaLogic.MakeFilePathUniqueByAddingSubfolder(fileNameOut,
                    false, false, true, out createdSubfolder, out folderCreated);
                if (folderCreated)
                    OptimaContext.Instance.AddFolderToDeleteOnDispose(createdSubfolder);
            }

            // For devices other than the export-file type the caller's target is also redirected
            // to the new path.
            if (m_Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.PlikEksp)
                plikDocelowy = fileNameOut;

            return fileNameOut;
        }

        // Wstawia identyfikatory zaznaczonych rekordow do argumentu CDN_ZAZNACZENIA w definicji raportu
        private void EksportujParametryWydruku()
        {
            string defStr = m_RaportZawartosc.ToUpper();
            int startIdx = defStr.IndexOf("<RSQUERYARG NAME=\"CDN_ZAZNACZENIA\">");
            if (startIdx < 0)
                return;
            int endIdx = defStr.IndexOf("</RSQUERYARG>", startIdx);
            if (endIdx < 0)
                return;

            StringBuilder sb = new StringBuilder();
            foreach (object o in m_Wydruk.Zaznaczenia)
            {
                int id;
                Optima.Common.Helpers.TypAndId tid = o as Optima.Common.Helpers.TypAndId;
                if (tid != null)
                    id = tid.Id;
                else
                    id = Convert.ToInt32(o);

                sb.Append("<DataValue>").Append(id).Append("</DataValue>");
            }

            // Everything between the opening argument tag and its closing tag is replaced; the
            // closing tag itself is kept.
            m_RaportZawartosc =
                m_RaportZawartosc.Substring(0, startIdx + "<RSQUERYARG NAME=\"CDN_ZAZNACZENIA\">".Length)
                + sb
                + m_RaportZawartosc.Substring(endIdx);
        }

        // Zastepuje filtr definicji raportu warunkiem 1=1
        private void EksportujParametryDef()
        {
            string defFil = "<FILTER TEXT=";
            int startIdx = m_RaportZawartosc.ToUpper().IndexOf(defFil);
            if (startIdx < 0)
                return;
            int endIdx = m_RaportZawartosc.ToUpper().IndexOf("</FILTER>", startIdx);
            if (endIdx < 0)
                return;

            m_RaportZawartosc = m_RaportZawartosc.Substring(0, startIdx) 
                + "<filter text=\"\">"
                    + "<expr>"
                        + "<binaryExpr>"
                            + "<e1><constVal value=\"1\"><type><integer/></type></constVal></e1>"
                            + "<e2><constVal value=\"1\"><type><integer/></type></constVal></e2>"
                            + "<kind><cmp><eq/></cmp></kind>"
                        + "</binaryExpr>"
                    + "</expr>"
                + m_RaportZawartosc.Substring(endIdx);
        }
        #endregion
    }
}
