/*
 * Runs Crystal Reports printouts through an OptimaPrintProxy session. UstawDanePolaczeniaZBaza
 * stores the connection data, UruchomSilnik sends the exported definition and credentials to a new
 * session, and ZatrzymajSilnik disposes that session. Every later step is a request on the
 * session: reading and rewriting the report SQL, introspecting parameters and formulas, printing,
 * previewing and exporting. Filters and sorts are spliced into the SQL text at indices found by a
 * quote- and parenthesis-aware scan, with TOP 0 trial queries choosing fallbacks. Parameter and
 * formula values are cached in dictionaries and sent with each request.
 */
namespace Optima.Common.Logic.Wydruki
{
   using System;
   using System.Collections;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Data;
   using System.Drawing.Printing;
   using System.Globalization;
   using System.IO;
   using System.Security;
   using log4net;
   using Optima.Common;
   using Optima.Common.DataAccess;
   using Optima.Common.DataAccess.DataBase;
   using Optima.Common.Exceptions;
   using Optima.Common.Helpers;
   using Optima.Common.Logic.DynamicParametersLanguage;
   using Optima.Common.Logic.Properties;
   using Optima.Common.Logic.Services;
   using CDNBase;
   using RDPFileLib;

   /// <summary>
   /// Klasa służąca do wykonywania wydruków zgodnych z dedykowanym zestawem instrukcji wydruków "Crystal".
   /// Wydruki wykonywane są w pomocniczym procesie OptimaPrintProxy.
   /// </summary>
   public class WykonywaczWydrukuDedykowany_Crystal_COM : WykonywaczWydrukuDedykowanyBase, IWykonywaczWydrukuDedykowany
   {
      /// <summary>
      /// Sesja proxy drukarni (proces pomocniczy OptimaPrintProxy).
      /// </summary>
      private PrintProxySession m_ProxySession = null;
      /// <summary>
      /// Czy proces wykonujący wydruki przez proxy jest uruchomiony.
      /// </summary>
      private bool m_SilnikUruchomiony = false;
      /// <summary>
      /// Czy proces wykonywania wydruków został zainicjalizowany definicją wydruku
      /// </summary>
      private bool m_ProcesPodstawowoZainicjalizowany = false;
      /// <summary>
      /// Definicje parametrów definicji wydruku odczytane z procesu proxy
      /// </summary>
      private Optima.PrintProxy.Contracts.ParameterDef[] m_crParameterDefs = null;
      /// <summary>
      /// Pola formuł definicji wydruku wraz z typem wartości
      /// </summary>
      private Dictionary<string, Optima.PrintProxy.Contracts.CrystalFieldValueType> m_CrFormulaFields = null;
      /// <summary>
      /// Nazwy pól bazodanowych obecnych w Database.Tables (ALIAS.FIELD)
      /// </summary>
      private HashSet<string> m_CrDatabaseFieldNames = null;
      /// <summary>
      /// Cache orientacji wydruku (kontrakt PaperOrientationIsLandscape)
      /// </summary>
      private bool? m_PaperOrientationIsLandscape = null;
      /// <summary>
      /// Przedstawienie parametrów dynamicznych wydruku w postaci słownika (do przesłania do procesu proxy).
      /// Klucze są przechowywane zawsze wielkimi literami (UPPER).
      /// </summary>
      private Dictionary<string, Optima.PrintProxy.Contracts.ParameterValue> m_cachedParameterValues = null;
      /// <summary>
      /// Przedstawienie formuł zmiennych dynamicznych wydruku w postaci słownika (do przesłania do procesu proxy).
      /// Klucze niosą oryginalny zapis nazwy formuły.
      /// </summary>
      private Dictionary<string, Optima.PrintProxy.Contracts.FormulaValue> m_cachedFormulaValues = null;
      /// <summary>
      /// Ustawienia drukarki przekazywane do procesu proxy
      /// </summary>
      private Optima.PrintProxy.Contracts.CrystalDeviceSettings m_DeviceSettings = null;
      /// <summary>
      /// Filtr zapisany w definicji wydruku
      /// </summary>
      private string m_FiltrDefinicji_Silnik = null;
      /// <summary>
      /// Sortowanie zapisane w definicji wydruku
      /// </summary>
      private string m_SortowanieDefinicji_Silnik = null;
      /// <summary>
      /// Nazwa serwera z bazą źródłową wydruku
      /// </summary>
      private string m_strSerwerZWydrukami = null;
      /// <summary>
      /// Nazwa bazy źródłowej wydruku
      /// </summary>
      private string m_strBazaZWydrukami = null;
      /// <summary>
      /// Użytkownik do połączenia z bazą
      /// </summary>
      private string m_strUID = null;
      /// <summary>
      /// Hasło użytkownika do połączenia z bazą
      /// </summary>
      private System.Security.SecureString m_ssPass = null;
      /// <summary>
      /// Czy w połączeniu używamy trybu "integrated"
      /// </summary>
      private bool m_bIntegratedSecurity = false;
      /// <summary>
      /// Ścieżka do pliku tymczasowego z definicją wydruku przekazaną do procesu proxy
      /// </summary>
      private string m_strTmpPlikDefinicji = null;
      /// <summary>
      /// Data, która odpowiada wartości null/DBNull w Crystal Reports
      /// </summary>
      private DateTime m_dtDateNull_NULL = new DateTime(1900, 1, 1);
      /// <summary>
      /// Logger log4net tej klasy
      /// </summary>
      private static readonly ILog m_Logger = LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_Crystal_COM));
      /// <summary>
      /// Pomocnik zapisu do logu
      /// </summary>
      private Log4netHelper m_log4netHelper = null;
      /// <summary>
      /// Zapisuje informację do logu
      /// </summary>
      /// <param name="_msg"></param>
      /// <param name="poziom"></param>
      private void Info([Localizable(false)] string _msg, LogInfoLevel poziom = LogInfoLevel.AppDebug)
      {
         // Every message gets the "WDCR " prefix so this class's lines can be picked out of the
         // shared log. m_log4netHelper must already be set, which the constructor and the Printout
         // setter both do.
         m_log4netHelper.Info(m_Logger, "WDCR " + _msg, poziom);
      }
      /// <summary>
      /// Zapisuje informację o błędzie do logu
      /// </summary>
      /// <param name="_msg"></param>
      /// <param name="poziom"></param>
      private void Error([Localizable(false)] string _msg, LogInfoLevel poziom = LogInfoLevel.AppDebug)
      {
         // Same prefix and helper as Info, but written at error severity. Here it is used when an
         // export response reports success yet the output file cannot be found on disk.
         m_log4netHelper.Error(m_Logger, "WDCR " + _msg, poziom);
      }
      /// <summary>
      /// Obtains the helper that filters messages by LogInfoLevel. It is called from the
      /// constructor and again whenever Printout is replaced, so Info and Error always have a
      /// helper to write through.
      /// </summary>
      private void ttt_InitOptimaLogger()
      {
         m_log4netHelper = WydrukiNarzedziaLogic.GetLog4netHelper(m_Logger);
      }
      /// <summary>
      /// Konstruktor obiektu wykonującego wydruki Crystal Reports.
      /// </summary>
      /// <param name="wydruk">Obiekt zawierający definicję wydruku uwzględniający pola i parametry dynamiczne</param>
      /// <param name="wykonywacz">Obiekt wykonujący wydruk</param>
      public WykonywaczWydrukuDedykowany_Crystal_COM(Wydruk wydruk, WykonywaczWydruku wykonywacz)
         : base(wydruk, wykonywacz, (UrzadzenieWydruku)null)
      {
         // An empty string, not null, marks that no temporary definition file exists yet.
         // ZatrzymajSilnik restores this same value, so the field reads identically before the
         // first start and after any stop.
         m_strTmpPlikDefinicji = string.Empty;
         ttt_InitOptimaLogger();
      }

      /// <summary>
      /// Definicja wydruku do wykonania
      /// </summary>
      public override Wydruk Printout
      {
         get
         {
            return m_Wydruk;
         }
         set
         {
            // Assigning a new definition does not touch the proxy session or the introspected
            // metadata. Both still describe the definition that UruchomSilnik sent, until the
            // engine is restarted on this object.
            m_Wydruk = value;
            ttt_InitOptimaLogger();
         }
      }
      /// <summary>
      /// Ustala połączenie ze źródłową bazą danych z których ma zostać pobrany raport.
      /// Musi zostac użyte przed wywołaniem <see cref="UruchomSilnik(bool)"/>
      /// </summary>
      /// <param name="svr">Nazwa serwera</param>
      /// <param name="db">Nazwa bazy danych</param>
      /// <param name="bNT">Czy w połączeniu użyte będzie Integrated Security</param>
      /// <param name="uid">Nazwa użytkownika - opcjonalna w przypadku parametru <paramref name="bNT"/> ustawionego na True, bo nie będzie użyta</param>
      /// <param name="pass">Hasło użytkownika - opcjonalne w przypadku parametru <paramref name="bNT"/> ustawionego na True, bo nie będzie użyte</param>
      public void UstawDanePolaczeniaZBaza(string svr, string db, bool bNT, string uid, SecureString pass)
      {
         // Only stores the values; nothing is contacted here. UruchomSilnik builds
         // CrystalCredentials from these fields, so calling this after the engine is running has
         // no effect on the open session. The same fields are later handed unchanged to the .NET
         // executor for native previews and Excel data-only exports.
         m_strSerwerZWydrukami = svr;
         m_strBazaZWydrukami = db;
         m_bIntegratedSecurity = bNT;
         if (false == m_bIntegratedSecurity)
         {
            m_strUID = uid;
            m_ssPass = pass;
         }
         else
         {
            // With integrated security any caller-supplied user and password are dropped and
            // replaced by empty values. Whatever is stored here, UruchomSilnik sends an empty user
            // and no password in that mode.
            m_strUID = string.Empty;
            m_ssPass = Optima.Common.Helpers.SecureStringHelper.ToSecureString(string.Empty);
         }
      }
      /// <summary>
      /// Czy silnik wydruku jest uruchomiony
      /// </summary>
      public bool CzySilnikUruchomiony
      {
         get
         {
            // True only between a successful UruchomSilnik and the next ZatrzymajSilnik; a failed
            // start leaves it false.
            return m_SilnikUruchomiony;
         }
      }
      /// <summary>
      /// Otwiera proces proxy drukarni i przesyła do niego plik definicji wydruku
      /// oraz parametry połączenia z bazą danych.
      /// </summary>
      /// <param name="_logujDoBazy">Czy ma być włączone logowanie wydruków</param>
      public void UruchomSilnik(bool _logujDoBazy)
      {
         // Steps run in a fixed order: name a fresh temporary .rpt, export the definition into it,
         // read its bytes, open a proxy session and send Init with the bytes and credentials. Any
         // failure inside the try, including a negative Init response, is rewrapped as
         // OptimaMessageException with the original message as the Blad parameter, and
         // m_SilnikUruchomiony then stays false.
         this.Info(string.Format("Uruchamianie silnika {0}", (_logujDoBazy ? "z logowaniem do bazy" : "bez logowania do bazy")), LogInfoLevel.AppInfo);

         m_strTmpPlikDefinicji = ObliczTymczasowyPlikDefinicji();
         // The export runs outside the try block, so an error while writing the file propagates
         // unchanged rather than as the engine-start message.
         m_Wydruk.EksportujDefinicjeDoPliku(m_strTmpPlikDefinicji);
         try
         {
            // Init receives the file content as a byte array, not the temporary path, so the
            // definition travels inside the request itself.
            byte[] definicjaBajty = System.IO.File.ReadAllBytes(m_strTmpPlikDefinicji);
            // The password goes into the request only as the value produced by
            // CredentialProtector.Protect. With integrated security the request carries an empty
            // user and a null password, whatever the fields hold.
            Optima.PrintProxy.Contracts.CrystalCredentials creds = new Optima.PrintProxy.Contracts.CrystalCredentials()
            {
               Server = m_strSerwerZWydrukami,
               Database = m_strBazaZWydrukami,
               IntegratedSecurity = m_bIntegratedSecurity,
               User = m_bIntegratedSecurity ? string.Empty : m_strUID,
               EncryptedPassword = m_bIntegratedSecurity ? null : Optima.PrintProxy.Contracts.CredentialProtector.Protect(
                  Optima.Common.Helpers.SecureStringHelper.ToInsecureString(m_ssPass)),
            };
            // If Init below fails, the session opened here stays in m_ProxySession and is disposed
            // only by a later ZatrzymajSilnik.
            m_ProxySession = PrintProxyHost.BeginSession();
            Optima.PrintProxy.Contracts.CrystalInitResponse initResp = m_ProxySession.Init(definicjaBajty, creds);
            // A negative Init response becomes an exception here, so it ends in the same
            // OptimaMessageException as a transport error would.
            if (false == initResp.Success)
            {
               throw new InvalidOperationException("OptimaPrintProxy Init failed: " + initResp.Error);
            }
            // Set before m_SilnikUruchomiony; ZatrzymajSilnik clears both flags together.
            m_ProcesPodstawowoZainicjalizowany = true;
         }
         catch (Exception ex)
         {
            //  Komunikat "Nie można uruchomić silnika drukowania Crystal."
            throw new OptimaMessageException(OptimaMessageId.CrystalSilnikWydrukowyNieMoznaUruchomic, ex, new MessageParameter("Blad", ex.Message));
         }
         m_SilnikUruchomiony = true;
         this.Info("Silnik uruchomiony", LogInfoLevel.AppInfo);
      }

      /// <summary>
      /// Odczytuje z procesu proxy zapytanie SQL wydruku
      /// </summary>
      private string pobierzSQL()
      {
         // Asks the proxy for the report SQL as evaluated with the currently cached parameter and
         // formula values. The result therefore depends on whether ustawParametryDynamiczne has
         // already filled m_cachedParameterValues; either cache may still be null and is sent that
         // way. A null SqlQueryString becomes an empty string, and an unsuccessful response
         // throws.
         Optima.PrintProxy.Contracts.CrystalIntrospectResponse resp = m_ProxySession.Introspect(
            Optima.PrintProxy.Contracts.CrystalIntrospectKind.SqlQueryString, m_cachedParameterValues, m_cachedFormulaValues);
         if (false == resp.Success)
         {
            throw new InvalidOperationException("OptimaPrintProxy SqlQueryString read failed: " + resp.Error);
         }
         return resp.SqlQueryString ?? string.Empty;
      }
      private void ttt_SetSQL(string SQL)
      {
         // Replaces the report SQL held by the proxy session. Both UstawFiltr and UstawSortowanie
         // finish here, so the text must already be a complete query with the new WHERE or ORDER
         // BY spliced in.
         Optima.PrintProxy.Contracts.CrystalSetSqlResponse resp = m_ProxySession.SetSqlQueryString(SQL);
         if (false == resp.Success)
         {
            throw new InvalidOperationException("OptimaPrintProxy SqlQueryString write failed: " + resp.Error);
         }
      }

      /// <summary>
      /// Zaciąga z procesu proxy metadane definicji wydruku (parametry definicji, pola z formułami,
      /// nazwy pól bazodanowych i orientację papieru) i buforuje je lokalnie na czas życia silnika.
      /// </summary>
      private void EnsureIntrospectMetadata()
      {
         // m_crParameterDefs doubles as the loaded flag. Once it is non-null, later calls return
         // at once and no second introspection request is made, even after ZatrzymajSilnik and a
         // new UruchomSilnik on the same object.
         if (null != m_crParameterDefs)
         {
            return;
         }
         // A single request fetches all four kinds of metadata by OR-ing the flags. It needs an
         // open m_ProxySession, which is why every member relying on this metadata, Landscape
         // included, requires a started engine.
         Optima.PrintProxy.Contracts.CrystalIntrospectResponse resp = m_ProxySession.Introspect(
            Optima.PrintProxy.Contracts.CrystalIntrospectKind.ParameterDefinitions | Optima.PrintProxy.Contracts.CrystalIntrospectKind.FormulaFieldNames
            | Optima.PrintProxy.Contracts.CrystalIntrospectKind.DatabaseFieldNames | Optima.PrintProxy.Contracts.CrystalIntrospectKind.PaperOrientation);
         if (false == resp.Success)
         {
            throw new InvalidOperationException("OptimaPrintProxy Introspect failed: " + resp.Error);
         }
         // A missing parameter list becomes an empty array, so the loops over m_crParameterDefs
         // never meet null.
         m_crParameterDefs = resp.Parameters ?? new Optima.PrintProxy.Contracts.ParameterDef[0];

         // Case-insensitive keys let ustawFormulaValue find a formula whatever casing its caller
         // uses. A later duplicate name overwrites the earlier value type, and nameless entries
         // are dropped.
         m_CrFormulaFields = new Dictionary<string, Optima.PrintProxy.Contracts.CrystalFieldValueType>(StringComparer.OrdinalIgnoreCase);
         if (null != resp.FormulaFields)
         {
            foreach (Optima.PrintProxy.Contracts.FormulaFieldDef ff in resp.FormulaFields)
            {
               if (false == string.IsNullOrEmpty(ff.Name))
               {
                  m_CrFormulaFields[ff.Name] = ff.ValueType;
               }
            }
         }

         // Entries have the ALIAS.FIELD form and are matched case-insensitively by UstawSortowanie
         // when it reduces a sort to real database fields. Empty names are skipped.
         m_CrDatabaseFieldNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
         if (null != resp.DatabaseFieldNames)
         {
            foreach (string fn in resp.DatabaseFieldNames)
            {
               if (false == string.IsNullOrEmpty(fn))
               {
                  m_CrDatabaseFieldNames.Add(fn);
               }
            }
         }

         // Stays null when the proxy reports no orientation; Landscape then returns false.
         m_PaperOrientationIsLandscape = resp.PaperOrientationIsLandscape;
      }

      /// <summary>
      /// Zamyka sesję proxy z procesem pomocniczym OptimaPrintProxy.
      /// </summary>
      public void ZatrzymajSilnik()
      {
         this.Info("Zatrzymywanie silnika...", LogInfoLevel.AppInfo);

         // Whatever Dispose throws, the reference is cleared and the flags below are reset, so
         // stopping always completes and may be repeated.
         if (null != m_ProxySession)
         {
            try
            {
               m_ProxySession.Dispose();
            }
            catch
            {
               // sesja mogła zostać zamknięta (np. crash procesu OptimaPrintProxy) - ignorujemy
            }
            m_ProxySession = null;
         }
         // Only the stored path is forgotten; the file was already registered for deletion when
         // ObliczTymczasowyPlikDefinicji named it. The metadata, value caches and cached filter
         // and sort texts are not cleared here.
         m_strTmpPlikDefinicji = string.Empty;
         m_ProcesPodstawowoZainicjalizowany = false;
         m_SilnikUruchomiony = false;

         this.Info("Silnik zatrzymany", LogInfoLevel.AppInfo);
      }

      /// <summary>
      /// Zwraca nazwę tymczasowego pliku definicji wydruku (*.rpt), który zostanie usunięty po zakończeniu pracy.
      /// </summary>
      /// <returns></returns>
      protected override string ObliczTymczasowyPlikDefinicji()
      {
         // Each call yields a new name, so the engine start, the editor and every native preview
         // or export work on separate files. Registering the name leaves its removal to
         // WydrukiNarzedziaLogic.
         string _PlikTmp = FileHelper.GetSafeTempFileName("rpt");
         WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(_PlikTmp);
         return _PlikTmp;
      }

      /// <summary>
      /// Zwraca filtr specyficzny dla definicji wydruku
      /// </summary>
      /// <returns>Filtr SQL dla wydruku (bez słowa kluczowego WHERE)</returns>
      public string FiltrDefinicji_Silnik
      {
         get
         {
            // Read once and then cached: the first read runs pobierzWhere against the SQL as it is
            // at that moment, so reading before UstawFiltr captures the definition's own filter.
            // dodajFiltr checks m_FiltrDefinicji_Silnik, which stays null until this getter is
            // read, and until then treats the definition as having no filter at all.
            if (m_FiltrDefinicji_Silnik == null)
            {
               Int32 idxWhere;
               Int32 idxPoczatekFiltra;
               Int32 idxKoniecFiltra;
               m_FiltrDefinicji_Silnik = pobierzWhere(out idxWhere, out idxPoczatekFiltra, out idxKoniecFiltra);
            }
            return m_FiltrDefinicji_Silnik;
         }
      }
      

      /// <summary>
      /// Ustawia filtr poprawkowy wydruku
      /// </summary>
      /// <param name="filtrSQL">Filtr, który ma zostać ustawiony</param>
      /// <param name="dopisz">Flaga określająca, czy dodawać do istniejącego filtra czy go zamienić</param>
      [Localizable(false)]
      public void UstawFiltr(string filtrSQL, bool dopisz)
      {
         // Flow: translate prefixed table names, locate the current WHERE, splice the new filter
         // in, then test the result with a TOP 0 query. If that fails and a key-based fallback is
         // allowed, the filter is rebuilt as a list of record keys from ZapytanieOKlucze. The
         // outcome is published through two dynamic variables before the SQL is written back.
         this.Info(string.Format("Ustawienie filtra: {0}; dopisz = {1}", filtrSQL, dopisz), LogInfoLevel.AppInfo);

         //  Aliasy tabel z prefiksem przedsiębiorstwa zamieniamy na nazwy poprzedzone nazwą bazy danych
         string filtrGotowyDoUzycia = filtrToWork(filtrSQL);
         Int32 idxWhere;
         Int32 idxPoczatekFiltra;
         Int32 idxKoniecFiltra;
         // Only the index outputs are used here; the filter text it returns is discarded. The call
         // also fills parameter values, without overwriting any, before it reads the SQL.
         pobierzWhere(out idxWhere, out idxPoczatekFiltra, out idxKoniecFiltra);
         // The SQL is read again after pobierzWhere, which read it internally. The indices stay
         // valid only as long as both reads return the same text.
         string CR_SQL = pobierzSQL();

         //  Dodajemy nasz filtr do wyrażenia zapytania
         string zapytanie = CR_SQL;
         // The translated filter is spliced in. The caller's original filtrSQL is used below only
         // to decide whether a fallback is allowed.
         zapytanie = dodajFiltr(CR_SQL, filtrGotowyDoUzycia, dopisz, idxWhere, idxPoczatekFiltra, idxKoniecFiltra);

         // Kept so that every failed fallback path can fall back to the directly filtered query.
         string zapytanieZFiltrem = zapytanie;
         bool uzytoFiltraAlternatywnego = false;
         string aktywnyFiltrPoprawkowy = string.Empty;

         //  Filtr alternatywny (lista kluczy rekordów) można zbudować tylko wtedy, gdy wydruk zna kolumny klucza i zapytanie o klucze
         bool czyMoznaUzycFiltraAlternatywnego =
            (false == string.IsNullOrEmpty(filtrSQL))
            && (this.Printout.KolumnyKlucza != null)
            && (((m_Wydruk.KolumnyKlucza.Length == 1) && (false == string.IsNullOrEmpty(this.Printout.NazwaKolumnyKluczaGlownego))) || (m_Wydruk.KolumnyKlucza.Length > 1))
            && (false == string.IsNullOrEmpty(m_Wydruk.ZapytanieOKlucze))
            && ((m_Wydruk.TypObslugiZaznaczen == 0) || (false == string.IsNullOrEmpty(m_Wydruk.FiltrWymuszany)))
            && ((m_Wydruk.TypObslugiKolejki == 0) || (false == string.IsNullOrEmpty(m_Wydruk.FiltrWymuszany)));

         // The fallback needs a non-empty caller filter, key columns, and a key query. A single
         // key column must also have NazwaKolumnyKluczaGlownego, and selection and queue handling
         // must each be type 0 or come with a FiltrWymuszany. When any condition fails, the
         // directly filtered query is used even if it cannot run.
         if (czyMoznaUzycFiltraAlternatywnego)
         {
            //  Sprawdzamy, czy zapytanie z filtrem daje się wykonać (bez pobierania danych)
            bool zapytanieZFiltremPoprawne = false;
            string zapytanieTestowe = zapytanie;
            // TOP 0 goes after the first "SELECT " found case-insensitively, so the database
            // parses and binds the query without returning rows. For example "SELECT a FROM T
            // WHERE x" becomes "SELECT  TOP 0 a FROM T WHERE x". With no "SELECT " the query is
            // tried unchanged.
            int idxSelect = zapytanieTestowe.ToUpper().IndexOf("SELECT ");
            if (idxSelect >= 0)
            {
               zapytanieTestowe = zapytanieTestowe.Substring(0, idxSelect + "SELECT ".Length) + " TOP 0 " + zapytanieTestowe.Substring(idxSelect + "SELECT ".Length);
            }
            try
            {
               // Any exception counts as an invalid query, and its details are discarded.
               OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery(zapytanieTestowe, m_Wydruk.KluczeWBazieKonfig);
               zapytanieZFiltremPoprawne = true;
            }
            catch
            {
            }

            // The fallback is built only after the direct trial has failed; a filter that runs as
            // written is always used directly.
            if (false == zapytanieZFiltremPoprawne)
            {
               //  Filtr nie daje się zastosować w zapytaniu wydruku - budujemy filtr na podstawie listy kluczy rekordów
               string filtrAlternatywny = string.Empty;
               int liczbaWierszy = 0;
               if (m_Wydruk.KolumnyKlucza.Length == 1)
               {
                  // The key query runs in the database chosen by KluczeWBazieKonfig, and only its
                  // first column is read. For keys 5 and 7 the filter becomes "ID IN (5,7)", with
                  // ID being NazwaKolumnyKluczaGlownego. A string key O'K is quoted as 'O''K', and
                  // other values go in through ToString.
                  DataTable klucze = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(this.Printout.ZapytanieOKlucze, m_Wydruk.KluczeWBazieKonfig);
                  liczbaWierszy = klucze.Rows.Count;
                  if (liczbaWierszy > 0)
                  {
                     filtrAlternatywny = this.Printout.NazwaKolumnyKluczaGlownego + " IN (";
                     int nrWiersza = 1;
                     foreach (DataRow wiersz in klucze.Rows)
                     {
                        object wartosc = wiersz[0];
                        if (wartosc is string)
                        {
                           filtrAlternatywny = filtrAlternatywny + "'" + Convert.ToString(wartosc).Replace("'", "''") + "'";
                        }
                        else
                        {
                           filtrAlternatywny += wartosc?.ToString();
                        }
                        // nrWiersza counts from 1, so a comma follows every row except the last.
                        if (nrWiersza++ < liczbaWierszy)
                        {
                           filtrAlternatywny += ",";
                        }
                     }
                     filtrAlternatywny += ")";
                  }
               }
               else if (m_Wydruk.KolumnyKlucza.Length > 1)
               {
                  // With composite keys each row becomes an AND of column=value pairs, rows are
                  // joined by OR, and the whole list sits in one pair of parentheses. Key columns
                  // are matched to result columns by position. For columns A and B with rows
                  // (1,'x') and (2,'y') the result is "(A=1 AND B='x' OR A=2 AND B='y')".
                  DataTable klucze = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(this.Printout.ZapytanieOKlucze, m_Wydruk.KluczeWBazieKonfig);
                  liczbaWierszy = klucze.Rows.Count;
                  if (liczbaWierszy > 0)
                  {
                     filtrAlternatywny = "(";
                     int nrWiersza = 1;
                     foreach (DataRow wiersz in klucze.Rows)
                     {
                        int nrKolumny = 0;
                        foreach (string kolumna in m_Wydruk.KolumnyKlucza)
                        {
                           filtrAlternatywny = filtrAlternatywny + kolumna + "=";
                           if (wiersz[nrKolumny] is string)
                           {
                              filtrAlternatywny = filtrAlternatywny + "'" + Convert.ToString(wiersz[nrKolumny]).Replace("'", "''") + "'";
                           }
                           else
                           {
                              filtrAlternatywny += wiersz[nrKolumny]?.ToString();
                           }
                           if (nrKolumny < m_Wydruk.KolumnyKlucza.Length - 1)
                           {
                              filtrAlternatywny += " AND ";
                           }
                           nrKolumny++;
                        }
                        if (nrWiersza++ < liczbaWierszy)
                        {
                           filtrAlternatywny += " OR ";
                        }
                     }
                     filtrAlternatywny += ")";
                  }
               }
               // An empty key result yields "0=1", which no row satisfies, so the printout comes
               // out empty rather than unfiltered.
               if (string.IsNullOrEmpty(filtrAlternatywny))
               {
                  filtrAlternatywny = "0=1";
               }

               //  Dodajemy do filtra dodatkowy filtr poprawkowy, określony jako zmienna dynamiczna
               DynamicVariable zmienna = null;
               // The variable is looked up under the upper-cased name DODATKOWYFILTRPOPRAWKOWY. A
               // missing or empty value adds nothing; any other value is ANDed onto the key list
               // as it stands.
               if (
                   (m_Wydruk.ZmienneDynamiczne != null)
                   && m_Wydruk.ZmienneDynamiczne.TryGetValue("DodatkowyFiltrPoprawkowy".ToUpper(), out zmienna)
                   && (false == string.IsNullOrEmpty(System.Convert.ToString(zmienna.Value)))
                   )
               {
                  filtrAlternatywny += " AND " + System.Convert.ToString(zmienna.Value);
               }
               // The extra filter may also contain prefixed table names, so translation runs over
               // the whole combined filter, not just the key list.
               filtrAlternatywny = filtrToWork2(filtrAlternatywny);
               aktywnyFiltrPoprawkowy = filtrAlternatywny;

               // Built from CR_SQL with the same indices and dopisz flag as the first attempt. The
               // key list is therefore combined with, or replaces, the definition's filter exactly
               // as the caller's filter would have been.
               zapytanie = dodajFiltr(CR_SQL, filtrAlternatywny, dopisz, idxWhere, idxPoczatekFiltra, idxKoniecFiltra);
               // A query longer than 10,000,000 characters is not tried at all; the plain filtered
               // query is kept instead.
               if (zapytanie.Length > 10000000)
               {
                  zapytanie = zapytanieZFiltrem;
               }
               else
               {
                  zapytanieTestowe = zapytanie;
                  idxSelect = zapytanieTestowe.ToUpper().IndexOf("SELECT ");
                  if (idxSelect >= 0)
                  {
                     zapytanieTestowe = zapytanieTestowe.Substring(0, idxSelect + "SELECT ".Length) + " TOP 0 " + zapytanieTestowe.Substring(idxSelect + "SELECT ".Length);
                  }
                  try
                  {
                     // The fallback counts as used only if this second TOP 0 trial succeeds;
                     // otherwise the plain filtered query is restored.
                     OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery(zapytanieTestowe, m_Wydruk.KluczeWBazieKonfig);
                     uzytoFiltraAlternatywnego = true;
                  }
                  catch
                  {
                     zapytanie = zapytanieZFiltrem;
                  }
               }
            }
         }

         // When the fallback was not applied, FiltrPoprawkowy is published empty, even if a key
         // filter had already been built.
         if (false == uzytoFiltraAlternatywnego)
         {
            aktywnyFiltrPoprawkowy = string.Empty;
         }

         //  Uaktualnienie zmiennych CzyZastosowanoFiltrPoprawkowy i FiltrPoprawkowy
         m_Wydruk.UstawZmiennaIParametrDynamiczny("CzyZastosowanoFiltrPoprawkowy", uzytoFiltraAlternatywnego, DynamicVariableValueType.Boolean, DynamicVariableValueRange.RuntimeFilters);
         m_Wydruk.UstawZmiennaIParametrDynamiczny("FiltrPoprawkowy", aktywnyFiltrPoprawkowy, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
         // After this, FiltrBiezacy_Silnik and pobierzSQL see the filtered query, while the cached
         // FiltrDefinicji_Silnik keeps the text from its first read.
         ttt_SetSQL(zapytanie);
      }
      /// <summary>
      /// Funkcja dołączająca nowy filtr do SQL wydruku
      /// </summary>
      /// <param name="zapytanie">Zapytanie SQL</param>
      /// <param name="filtr">Filtr do dodania</param>
      /// <param name="dopisz">Czy dopisać czy zastąpić</param>
      /// <param name="idxWhere">Indeks początku słowa kluczowego WHERE</param>
      /// <param name="idxPoczatekFiltra">Indeks początku tekstu filtra</param>
      /// <param name="idxKoniecFiltra">Indeks końca tekstu filtra</param>
      /// <returns>Zmodyfikowane zapytanie</returns>
      [Localizable(false)]
      private string dodajFiltr(string zapytanie, string filtr, bool dopisz, Int32 idxWhere, Int32 idxPoczatekFiltra, Int32 idxKoniecFiltra)
      {
         // Four cases, chosen by whether filtr is empty and whether the cached definition filter
         // is empty. Appending wraps both parts; replacing swaps the text between the two indices;
         // with no definition filter a WHERE clause is inserted at idxPoczatekFiltra; an empty
         // filtr with replacing cuts the definition's WHERE out. Any negative index leaves the
         // query unchanged.
         string ret = zapytanie;


         if (false == string.IsNullOrEmpty(filtr))
         {
            if (false == string.IsNullOrEmpty(m_FiltrDefinicji_Silnik))
            {
               if (dopisz)
               {
                  if (idxPoczatekFiltra >= 0 && idxKoniecFiltra >= 0)
                  {
                     // With the existing condition x=1 and the new filter y=2, the middle becomes
                     // " (y=2) AND (x=1)", so both must hold. The parentheses keep an OR inside
                     // either part from spreading to the other.
                     ret = ret.Substring(0, idxPoczatekFiltra) +
                           " (" + filtr + ") AND (" +
                           ret.Substring(idxPoczatekFiltra, idxKoniecFiltra - idxPoczatekFiltra) +
                           ")" +
                           ret.Substring(idxKoniecFiltra);
                  }
               }
               else
               {
                  if (idxPoczatekFiltra >= 0 && idxKoniecFiltra >= 0)
                  {
                     // Replacing drops the definition's condition entirely; the new filter stands
                     // alone after the existing WHERE keyword.
                     ret = ret.Substring(0, idxPoczatekFiltra) +
                           filtr +
                           ret.Substring(idxKoniecFiltra);
                  }
               }
            }
            else
            {
               if (idxPoczatekFiltra >= 0 && idxKoniecFiltra >= 0)
               {
                  // With no WHERE in the definition, pobierzWhere put idxPoczatekFiltra where a
                  // filter belongs: before GROUP BY, HAVING or ORDER BY, or at the end of the
                  // query. A new WHERE keyword is created there.
                  ret =
                     ret.Substring(0, idxPoczatekFiltra) +
                     " WHERE (" + filtr + ")" +
                     ret.Substring(idxPoczatekFiltra + 1);
               }
            }
         }
         else
         {
            // An empty filter while appending leaves the query untouched; while replacing, the
            // definition's WHERE clause is cut out.
            if (false == string.IsNullOrEmpty(m_FiltrDefinicji_Silnik) && (false == dopisz))
            {
               if (idxPoczatekFiltra >= 0 && idxKoniecFiltra >= 0)
               {
                  // The cut starts at idxWhere, so the keyword goes together with the condition.
                  ret = ret.Substring(0, idxWhere) + ret.Substring(idxKoniecFiltra);
               }
            }
         }

         return ret;
      }
      /// <summary>
      /// Funkcja ustalająca bieżącą zawartość filtra definicji wydruku
      /// </summary>
      /// <returns>Znaleziony filtr lub pusty string gdy nie udało się znaleźć filtra</returns>
      public string FiltrBiezacy_Silnik
      {
         get
         {
            // Unlike FiltrDefinicji_Silnik this is not cached. Each read asks the proxy for the
            // SQL again and so shows filters applied by UstawFiltr.
            Int32 idxWhere;
            Int32 idxPoczatekFiltra;
            Int32 idxKoniecFiltra;
            return pobierzWhere(out idxWhere, out idxPoczatekFiltra, out idxKoniecFiltra);
         }
      }
      /// <summary>
      /// Ustala bieżącą wartość filtra w zapytaniu wydruku i zwraca indeksy potrzebne do jego podmiany.
      /// </summary>
      /// <param name="idxWhere">Indeks początku słowa kluczowego WHERE</param>
      /// <param name="idxPoczatekFiltra">Indeks początku tekstu filtra</param>
      /// <param name="idxKoniecFiltra">Indeks końca tekstu filtra (przed GROUP BY, HAVING lub ORDER BY)</param>
      /// <returns>Znaleziony filtr lub pusty string gdy nie udało się znaleźć filtra</returns>
      [Localizable(false)]
      private string pobierzWhere(out Int32 idxWhere, out Int32 idxPoczatekFiltra, out Int32 idxKoniecFiltra)
      {
         // Parameter values are filled first, without overwriting, because the proxy evaluates the
         // SQL with them. A failing SQL read is swallowed and leaves an empty query; then every
         // index is -1 and an empty string is returned.
         ustawParametryDynamiczne(false);
         string CR_SQL = string.Empty;
         try
         {
            CR_SQL = pobierzSQL();
         }
         catch
         {
         }
         Boolean znaleziono = false;
         idxWhere = -1;
         idxPoczatekFiltra = -1;
         idxKoniecFiltra = -1;

         // The scan works character by character. Apostrophes and double quotes toggle quoted
         // state, parentheses change the depth only outside quotes, and keywords count only
         // outside quotes at depth 0. In "SELECT * FROM (SELECT x FROM T WHERE y=1) S WHERE z=2"
         // the inner WHERE sits at depth 1 and is ignored, while the outer one is taken.
         Int32 sqlLen = CR_SQL.Length;
         int i = -1;
         Boolean cudzyslow1 = false;
         Boolean cudzyslow2 = false;
         Int32 licznikNawiasow = 0;
         Boolean koniecNaOrderBy = false;
         while (++i < sqlLen)
         {
            string a_znak = CR_SQL.Substring(i, 1);
            if (a_znak == "'")
            {
               cudzyslow1 = !cudzyslow1;
            }
            else if (a_znak == "\"")
            {
               cudzyslow2 = !cudzyslow2;
            }
            else if (a_znak == "(")
            {
               if ((cudzyslow1 == false) && (cudzyslow2 == false))
               {
                  ++licznikNawiasow;
               }
            }
            else if (a_znak == ")")
            {
               if ((cudzyslow1 == false) && (cudzyslow2 == false))
               {
                  --licznikNawiasow;
               }
            }
            if (cudzyslow1 || cudzyslow2)
            {
               continue;
            }
            else
            {
               if (licznikNawiasow == 0)
               {
                  // Keywords are matched on an upper-cased copy and need a space or CRLF on each
                  // side. A keyword bordered by a tab or a lone line feed is therefore not
                  // recognised.
                  string upperSql = CR_SQL.ToUpper();
                  int sqlLenUpper = upperSql.Length;
                  if (((i + " WHERE ".Length) < sqlLenUpper) && (upperSql.Substring(i, " WHERE ".Length) == " WHERE "))
                  {
                     // There is no break after WHERE: the scan goes on to find where the filter
                     // ends, and a later top-level WHERE replaces these positions.
                     znaleziono = true;
                     idxWhere = i;
                     idxPoczatekFiltra = i + " WHERE ".Length;
                  }
                  else if (
                     (((i + "\r\nWHERE ".Length) < sqlLenUpper) && (upperSql.Substring(i, "\r\nWHERE ".Length) == "\r\nWHERE "))
                     ||
                     (((i + "  WHERE\r\n".Length) < sqlLenUpper) && (upperSql.Substring(i, " WHERE\r\n".Length) == " WHERE\r\n"))
                     )
                  {
                     znaleziono = true;
                     idxWhere = i;
                     // Both patterns in this branch are eight characters long, so one length gives
                     // the start of the condition.
                     idxPoczatekFiltra = i + "\r\nWHERE ".Length;
                  }
                  else if (
                     (((i + "\r\nWHERE\r\n".Length) < sqlLenUpper) && (upperSql.Substring(i, "\r\nWHERE\r\n".Length) == "\r\nWHERE\r\n"))
                     )
                  {
                     znaleziono = true;
                     idxWhere = i;
                     idxPoczatekFiltra = i + "\r\nWHERE\r\n".Length;
                  }
                  else if (
                     (((i + " GROUP BY ".Length) < sqlLenUpper) && (upperSql.Substring(i, " GROUP BY ".Length) == " GROUP BY "))
                     ||
                     (((i + " GROUP BY\r\n".Length) < sqlLenUpper) && (upperSql.Substring(i, " GROUP BY\r\n".Length) == " GROUP BY\r\n"))
                     ||
                     (((i + "\r\nGROUP BY ".Length) < sqlLenUpper) && (upperSql.Substring(i, "\r\nGROUP BY ".Length) == "\r\nGROUP BY "))
                     ||
                     (((i + "\r\nGROUP BY\r\n".Length) < sqlLenUpper) && (upperSql.Substring(i, "\r\nGROUP BY\r\n".Length) == "\r\nGROUP BY\r\n"))
                     )
                  {
                     // The filter ends where GROUP BY begins. If no WHERE was seen, the start and
                     // the WHERE index collapse onto that point, which gives an empty filter and
                     // an insertion point for dodajFiltr.
                     idxKoniecFiltra = i - 1;
                     if (-1 == idxPoczatekFiltra)
                     {
                        idxPoczatekFiltra = idxKoniecFiltra;
                        idxWhere = idxPoczatekFiltra;
                     }
                     break;
                  }
                  else if (
                     (((i + " HAVING ".Length) < sqlLenUpper) && (upperSql.Substring(i, " HAVING ".Length) == " HAVING "))
                     ||
                     (((i + " HAVING\r\n".Length) < sqlLenUpper) && (upperSql.Substring(i, " HAVING\r\n".Length) == " HAVING\r\n"))
                     ||
                     (((i + "\r\nHAVING ".Length) < sqlLenUpper) && (upperSql.Substring(i, "\r\nHAVING ".Length) == "\r\nHAVING "))
                     ||
                     (((i + "\r\nHAVING\r\n".Length) < sqlLenUpper) && (upperSql.Substring(i, "\r\nHAVING\r\n".Length) == "\r\nHAVING\r\n"))
                     )
                  {
                     // Same handling as GROUP BY: HAVING closes the filter and becomes the
                     // insertion point when there is no WHERE.
                     idxKoniecFiltra = i - 1;
                     if (-1 == idxPoczatekFiltra)
                     {
                        idxPoczatekFiltra = idxKoniecFiltra;
                        idxWhere = idxPoczatekFiltra;
                     }
                     break;
                  }
                  else if (
                     (((i + " ORDER BY ".Length) < sqlLenUpper) && (upperSql.Substring(i, " ORDER BY ".Length) == " ORDER BY "))
                     ||
                     (((i + " ORDER BY\r\n".Length) < sqlLenUpper) && (upperSql.Substring(i, " ORDER BY\r\n".Length) == " ORDER BY\r\n"))
                     ||
                     (((i + "\r\nORDER BY ".Length) < sqlLenUpper) && (upperSql.Substring(i, "\r\nORDER BY ".Length) == "\r\nORDER BY "))
                     )
                  {
                     // ORDER BY only marks the end here; the indices are set after the loop from
                     // the i at which the scan stopped.
                     koniecNaOrderBy = true;
                     break;
                  }
                  else if (
                     (((i + "\r\nORDER BY\r\n".Length) < sqlLenUpper) && (upperSql.Substring(i, "\r\nORDER BY\r\n".Length) == "\r\nORDER BY\r\n"))
                     )
                  {
                     koniecNaOrderBy = true;
                     break;
                  }

               }
            }
         }

         //  Filtr kończy się przed klauzulą ORDER BY
         if (koniecNaOrderBy)
         {
            idxKoniecFiltra = i - 1;
            if (-1 == idxPoczatekFiltra)
            {
               idxPoczatekFiltra = idxKoniecFiltra;
               idxWhere = idxPoczatekFiltra;
            }
         }

         // With no closing clause the filter runs to the last character. Without a WHERE, all
         // three indices point at that character.
         if (-1 == idxKoniecFiltra)
         {
            idxKoniecFiltra = sqlLen - 1;
            if (!znaleziono)
            {
               idxPoczatekFiltra = idxKoniecFiltra;
               idxWhere = idxPoczatekFiltra;
            }
         }

         if ((idxPoczatekFiltra < 0) || (idxKoniecFiltra < 0))
         {
            return string.Empty;
         }

         // Returns the text between the two indices; callers use the same indices to splice the
         // SQL.
         return CR_SQL.Substring(idxPoczatekFiltra, idxKoniecFiltra - idxPoczatekFiltra);

      }
      /// <summary>
      /// Thin wrapper used by UstawFiltr; all of the translation happens in filtrToWork2.
      /// </summary>
      private string filtrToWork(string _filtr)
      {
         string result = _filtr;
         result = filtrToWork2(result);
         return result;
      }
      /// <summary>
      /// Funkcja poprzedza nazwy tabel z prefiksem przedsiębiorstwa w <paramref name="filtr"/> nazwą bazy danych, jeżeli trzeba
      /// </summary>
      /// <param name="filtr">Filtr - np. CDN_Tabela.Pole = 1 AND FAKT.SYM = 'ABC'</param>
      /// <returns></returns>
      [Localizable(false)]
      private string filtrToWork2(string filtr)
      {
         // Walks the filter and, outside apostrophe strings, treats each identifier containing an
         // underscore. The letters or digits before its first underscore are looked up as a
         // company-database prefix, and a found database name qualifies the identifier. Example:
         // in "CDN_Tabela.Pole = 1", with CDN mapped to database Baza, the result is
         // "Baza"."CDN_Tabela".Pole = 1.
         string f = filtr;
         int i = -1;
         Boolean cudzyslow = false;
         while (true)
         {
            //  Długość liczona w każdym przebiegu, bo napis wydłuża się po podmianie nazwy bazy.
            Int32 len = f.Length;
            ++i;
            if (i >= len)
            {
               break;
            }
            string znak = f.Substring(i, 1);
            if (znak == "'")
            {
               cudzyslow = !cudzyslow;
               continue;
            }
            if (cudzyslow)
            {
               continue;
            }
            if (znak == "_")
            {
               Int32 idxUnderscore1 = i;
               Int32 tmpidx = idxUnderscore1;
               do
               {
                  --tmpidx;
               } while ((tmpidx >= 0) && (Char.IsLetterOrDigit(f.Substring(tmpidx, 1).ToCharArray()[0])));
               // An identifier that directly follows a dot is a column or an already qualified
               // name, so it is skipped and the scan moves to the next character.
               if (tmpidx >= 0)
               {
                  if (f.Substring(tmpidx, 1) == ".")
                  {
                     continue;
                  }
               }
               // The identifier runs from the first letter or digit before the underscore to the
               // last letter, digit or underscore after it. Only the part before the first
               // underscore, upper-cased, serves as the prefix.
               Int32 idxDB2Start = tmpidx + 1;
               tmpidx = idxUnderscore1;
               do
               {
                  ++tmpidx;
               } while ((tmpidx < f.Length) && ((Char.IsLetterOrDigit(f.Substring(tmpidx, 1).ToCharArray()[0])) || (f.Substring(tmpidx, 1) == "_")));
               --tmpidx;
               Int32 idxDB2End = tmpidx;
               string db = f.Substring(idxDB2Start, idxUnderscore1 - idxDB2Start).ToUpper();

               // An unknown prefix or an empty database name leaves the identifier as it is. i
               // then jumps to the identifier's end, so later underscores in the same identifier
               // are not examined again.
               if (OptimaContext.Instance.Data.DatabasesInfo[DatabaseType.Company].GetEntityByPrefix(db) != null)
               {
                  string databaseName = ((DatabaseElementInfo)OptimaContext.Instance.Data.DatabasesInfo[DatabaseType.Company].GetEntityByPrefix(db)).Name;
                  if (false == string.IsNullOrEmpty(databaseName))
                  {
                     // After the rewrite the identifier has shifted right by the quoted database
                     // name, a dot and an opening quote; for Baza that is 8 characters. The new
                     // index lands on the identifier's last character, so the next step reads the
                     // closing quote.
                     f = f.Substring(0, idxDB2Start) + "\"" + databaseName + "\"" + "." + "\"" + f.Substring(idxDB2Start, idxDB2End - idxDB2Start + 1) + "\"" + f.Substring(idxDB2End + 1);

                     // przesuwamy indeks o długość dopisanego tekstu
                     i = idxDB2End + ("\"" + databaseName + "\"" + "." + "\"").Length;
                  }
                  else
                  {
                     i = idxDB2End;
                  }
               }
               else
               {
                  i = idxDB2End;
               }
            }
         }
         return f;
      }

      /// <summary>
      /// Wskazuje jakiej ma być kolejność sortowania rekordów na wydruku.
      /// Dla wydruków Crystal znaczenie ma instrukcja SortowanieDefinicji_Silnik
      /// </summary>
      public TypSortowaniaWydruku TypSortowania
      {
         get
         {
            // Tells callers that sorting is passed as text, the only type UstawSortowanie accepts.
            return TypSortowaniaWydruku._string_;
         }
      }

      /// <summary>
      /// Zwraca sortowanie zapisane w definicji wydruku
      /// </summary>
      public object SortowanieDefinicji_Silnik
      {
         get
         {
            // Cached on first read, like FiltrDefinicji_Silnik. sortowanieToWork chooses between
            // replacing and inserting ORDER BY by this cached value, so until this getter is read
            // the definition counts as having no sort.
            if (m_SortowanieDefinicji_Silnik == null)
            {
               Int32 idxOrderBy;
               Int32 idxPoczatekSortowania;
               Int32 idxKoniecSortowania;
               m_SortowanieDefinicji_Silnik = pobierzOrderBy(out idxOrderBy, out idxPoczatekSortowania, out idxKoniecSortowania);
            }
            return m_SortowanieDefinicji_Silnik;
         }
      }


      /// <summary>
      /// Ustawia sortowanie dla wydruku Crystal
      /// </summary>
      /// <param name="sortowanie">Obiekt sortowania</param>
      [Localizable(false)]
      public void UstawSortowanie(object sortowanie)
      {
         // The requested sort is first tried as given. If the TOP 0 trial fails, only
         // comma-separated items whose column is a database field of the report are kept, and the
         // reduced sort is written without a further trial.
         this.Info(string.Format("Ustawienie sortowania: {0}", Convert.ToString(sortowanie)), LogInfoLevel.AppDebug);

         // Any non-string object, null included, is rejected with ArgumentException.
         if (!(sortowanie is string))
         {
            throw new ArgumentException(Wydruki_Resources.Ten_silnik_wydruku_Crystal_COM_nie_obsługuje_sortowania_podanego_typu, "sortowanie");
         }

         string zapytanieWydruku = string.Empty;
         string innySortTest = string.Empty;
         Boolean sortowaniePoprawne = false;

         //  Sprawdzamy, czy zapytanie z podanym sortowaniem daje się wykonać (bez pobierania danych)
         innySortTest = (string)sortowanie;
         // sortowanieToWork builds the full query with the new ORDER BY, so the trial below runs
         // exactly the query that would be set.
         zapytanieWydruku = sortowanieToWork(innySortTest);
         string zapytanieBezGrupowania = zapytanieWydruku;
         // Same TOP 0 insertion after the first "SELECT " as in UstawFiltr.
         int tmp_idx = zapytanieBezGrupowania.ToUpper().IndexOf("SELECT ");
         if (tmp_idx >= 0)
         {
            zapytanieBezGrupowania = zapytanieBezGrupowania.Substring(0, tmp_idx + "SELECT ".Length) + " TOP 0 " + zapytanieBezGrupowania.Substring(tmp_idx + "SELECT ".Length);
         }
         try
         {
            OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery(zapytanieBezGrupowania, m_Wydruk.KluczeWBazieKonfig);
            sortowaniePoprawne = true;
         }
         catch
         {
         }

         if (false == sortowaniePoprawne)
         {
            //  Zostawiamy tylko te kolumny sortowania, które są polami bazodanowymi wydruku
            innySortTest = string.Empty;
            // Example: for "KNT.Nazwa ASC, Wynik DESC" the columns checked are KNT.NAZWA and
            // WYNIK. If only KNT.NAZWA is a database field, the sort becomes "KNT.Nazwa ASC".
            // Items keep their original text, and an item without a direction is compared as
            // typed, against a case-insensitive set.
            foreach (string itemInnySortTest in ((string)sortowanie).Split(new char[] { ',' }))
            {
               string kol = string.Empty;
               int idxSpacja = itemInnySortTest.Trim().IndexOf(" ");
               if (idxSpacja >= 0)
               {
                  kol = itemInnySortTest.Trim().Substring(0, idxSpacja).ToUpper();
               }
               else
               {
                  kol = itemInnySortTest.Trim();
               }

               // Sits inside the loop but costs nothing after the first call, since the metadata
               // is loaded once.
               EnsureIntrospectMetadata();

               if (m_CrDatabaseFieldNames.Contains(kol))
               {
                  if (false == string.IsNullOrEmpty(innySortTest))
                  {
                     innySortTest = innySortTest + "," + itemInnySortTest;
                  }
                  else
                  {
                     innySortTest = itemInnySortTest;
                  }
               }
            }
            // If no item survives, the empty sort makes sortowanieToWork remove the definition's
            // ORDER BY, when one is cached, instead of keeping a sort that does not run.
            zapytanieWydruku = sortowanieToWork(innySortTest);
         }

         //  Przełożenie tekstu sortowania do zapytania wydruku
         ttt_SetSQL(zapytanieWydruku);
      }

      /// <summary>
      /// Wstawia aktualne sortowanie do zapytania SQL i zwraca zapytanie SQL z nowym sortowaniem
      /// </summary>
      /// <param name="sortowanie">Sortowanie, które ma być wstawione do wydruku</param>
      /// <returns>Zapytanie SQL z nowym sortowaniem</returns>
      [Localizable(false)]
      private string sortowanieToWork(string sortowanie)
      {
         // The cases mirror dodajFiltr. With a cached definition sort, the text between the
         // indices is replaced. Without one, " ORDER BY " plus the sort is inserted at the
         // position pobierzOrderBy reported, which is the end of the query. An empty sort with a
         // cached definition sort removes the sort text.
         Int32 idxOrderBy;
         Int32 idxPoczatekSortowania;
         Int32 idxKoniecSortowania;
         pobierzOrderBy(out idxOrderBy, out idxPoczatekSortowania, out idxKoniecSortowania);
         // Read after pobierzOrderBy, which has already filled parameter values, so both work on
         // the same SQL.
         string CR_SQLExpertInfo = pobierzSQL();
         string tekstSortowania = Convert.ToString(sortowanie);

         // Dodajemy nasz order by do wyrażenia zapytania
         string zapytanieWydruku = CR_SQLExpertInfo;
         if (false == string.IsNullOrEmpty(tekstSortowania))
         {
            if (false == string.IsNullOrEmpty(m_SortowanieDefinicji_Silnik))
            {

               if (idxPoczatekSortowania >= 0 && idxKoniecSortowania >= 0)
               {
                  zapytanieWydruku =
                     zapytanieWydruku.Substring(0, idxPoczatekSortowania) +
                     tekstSortowania +
                     zapytanieWydruku.Substring(idxKoniecSortowania);
               }
            }
            else
            {
               if (idxPoczatekSortowania >= 0 && idxKoniecSortowania >= 0)
               {
                  zapytanieWydruku =
                     zapytanieWydruku.Substring(0, idxPoczatekSortowania) +
                     " ORDER BY " + tekstSortowania +
                     zapytanieWydruku.Substring(idxPoczatekSortowania + 1);
               }
            }
         }
         else
         {
            if (false == string.IsNullOrEmpty(m_SortowanieDefinicji_Silnik))
            {
               if (idxPoczatekSortowania >= 0 && idxKoniecSortowania >= 0)
               {
                  zapytanieWydruku =
                     zapytanieWydruku.Substring(0, idxPoczatekSortowania) +
                     zapytanieWydruku.Substring(idxKoniecSortowania);
               }
            }
         }

         return zapytanieWydruku;
      }

      /// <summary>
      /// Zwraca bieżącą definicję sortowania wydruku, która znajduje się w zapytaniu wydruku
      /// </summary>
      /// <returns></returns>
      public object SortowanieBiezace_Silnik
      {
         get
         {
            // Not cached, so it reflects sorts set through UstawSortowanie.
            Int32 idxOrderBy;
            Int32 idxPoczatekSortowania;
            Int32 idxKoniecSortowania;
            return pobierzOrderBy(out idxOrderBy, out idxPoczatekSortowania, out idxKoniecSortowania);
         }
      }


      /// <summary>
      /// Ustala bieżące sortowanie w zapytaniu wydruku (tekst po ORDER BY do końca zapytania) i zwraca indeksy potrzebne do jego podmiany.
      /// </summary>
      /// <param name="idxOrderBy">Indeks początku słowa kluczowego ORDER BY</param>
      /// <param name="idxPoczatekSortowania">Indeks początku tekstu sortowania</param>
      /// <param name="idxKoniecSortowania">Indeks końca tekstu sortowania</param>
      /// <returns>Tekst sortowania lub pusty string</returns>
      [Localizable(false)]
      private string pobierzOrderBy(out Int32 idxOrderBy, out Int32 idxPoczatekSortowania, out Int32 idxKoniecSortowania)
      {
         // Unlike pobierzWhere, the scan stops at the first top-level ORDER BY, and the sort
         // always runs to the end of the query. Without ORDER BY both indices point at the last
         // character and an empty string is returned; an empty query gives -1 indices and also an
         // empty string.
         ustawParametryDynamiczne(false);

         // Zaciągnięcie zapytania wydruku
         string CR_SQL = string.Empty;
         try
         {
            CR_SQL = pobierzSQL();
         }
         catch
         {
         }
         Boolean znaleziono = false;
         idxOrderBy = -1;
         idxPoczatekSortowania = -1;
         idxKoniecSortowania = -1;

         Int32 sqlLen = CR_SQL.Length;

         //  Ustalenie indeksu ORDER BY w zapytaniu, przy czym licząc nawiasy mamy pewność, że nie jest to odwołanie OVER(ORDER BY ...)
         int i = -1;
         Boolean cudzyslow1 = false;
         Boolean cudzyslow2 = false;
         Int32 licznikNawiasow = 0;
         while (++i < sqlLen)
         {
            string a_znak = CR_SQL.Substring(i, 1);
            if (a_znak == "'")
            {
               cudzyslow1 = !cudzyslow1;
            }
            else if (a_znak == "\"")
            {
               cudzyslow2 = !cudzyslow2;
            }
            else if (a_znak == "(")
            {
               if ((cudzyslow1 == false) && (cudzyslow2 == false))
               {
                  ++licznikNawiasow;
               }
            }
            else if (a_znak == ")")
            {
               if ((cudzyslow1 == false) && (cudzyslow2 == false))
               {
                  --licznikNawiasow;
               }
            }
            if (cudzyslow1 || cudzyslow2)
            {
               continue;
            }
            else
            {
               if (licznikNawiasow == 0)
               {
                  string upperSql = CR_SQL.ToUpper();
                  int sqlLenUpper = upperSql.Length;
                  if (((i + " ORDER BY ".Length) < sqlLenUpper) && (upperSql.Substring(i, " ORDER BY ".Length) == " ORDER BY "))
                  {
                     znaleziono = true;
                     idxOrderBy = i;
                     idxPoczatekSortowania = i + " ORDER BY ".Length;
                     break;
                  }
                  else if (
                     (((i + "\r\nORDER BY ".Length) < sqlLenUpper) && (upperSql.Substring(i, "\r\nORDER BY ".Length) == "\r\nORDER BY "))
                     ||
                     (((i + "  ORDER BY\r\n".Length) < sqlLenUpper) && (upperSql.Substring(i, " ORDER BY\r\n".Length) == " ORDER BY\r\n"))
                     )
                  {
                     znaleziono = true;
                     idxOrderBy = i;
                     // Both patterns in this branch are eleven characters long, so one length
                     // gives the start of the sort text.
                     idxPoczatekSortowania = i + "\r\nORDER BY ".Length;
                     break;
                  }
                  else if (
                     (((i + "\r\nORDER BY\r\n".Length) < sqlLenUpper) && (upperSql.Substring(i, "\r\nORDER BY\r\n".Length) == "\r\nORDER BY\r\n")))
                  {
                     znaleziono = true;
                     idxOrderBy = i;
                     idxPoczatekSortowania = i + "\r\nORDER BY\r\n".Length;
                     break;
                  }
               }
            }
         }

         //  Sortowanie sięga do końca zapytania
         idxKoniecSortowania = sqlLen - 1;
         if (!znaleziono)
         {
            idxPoczatekSortowania = idxKoniecSortowania;
            idxOrderBy = idxPoczatekSortowania;
         }

         if ((idxPoczatekSortowania < 0) || (idxKoniecSortowania < 0))
         {
            return string.Empty;
         }

         return CR_SQL.Substring(idxPoczatekSortowania, idxKoniecSortowania - idxPoczatekSortowania);
      }
      /// <summary>
      /// Zwraca parametry dynamiczne utworzone na podstawie parametrów definicji wydruku Crystal
      /// </summary>
      /// <returns>Słownik nazwa parametru - parametr dynamiczny</returns>
      [Localizable(false)]
      public IDictionary<string, DynamicParameter> WczytajParametryDynamiczne()
      {
         // Turns each main-report parameter into a dynamic parameter definition of the form "@PAR
         // ?@type|name|prompt:default@? PAR@" and parses it with DynamicParameter. Subreport
         // parameters (non-empty ReportName) are skipped. So is any parameter whose name follows
         // "??_NOGEN_" in Parametry, compared upper-case.
         EnsureIntrospectMetadata();

         IDictionary<string, DynamicParameter> retValue = new Dictionary<string, DynamicParameter>();
         foreach (Optima.PrintProxy.Contracts.ParameterDef crPD in m_crParameterDefs)
         {
            if (string.IsNullOrEmpty(crPD.ReportName))
            {
               string crPDName = crPD.Name ?? string.Empty;
               if (m_Wydruk.Parametry.ToUpper().Contains("??_NOGEN_" + crPDName.ToUpper()))
               {
                  continue;
               }
               string crPDPromptingText = crPD.Prompt;

               if (string.IsNullOrEmpty(crPDPromptingText))
               {
                  crPDPromptingText = crPDName;
               }

               // A default is taken only when the report marks it as set; otherwise null selects
               // the type's fallback below.
               object crPDDefaultValue = crPD.IsDefaultValueSet ? crPD.DefaultValue : null;


               //  Uzyskanie czystego tekstowego opisu tego parametru (bez dwukropka), np. "Nr kopii:" -> "Nr kopii"
               if (crPDPromptingText.Length >= 1)
               {
                  // Only one trailing colon is stripped, because the definition string below adds
                  // its own colon between the prompt and the default value.
                  if (crPDPromptingText.Substring(crPDPromptingText.Length - 1, 1) == ":")
                  {
                     crPDPromptingText = crPDPromptingText.Substring(0, crPDPromptingText.Length - 1);
                  }
               }

               //  Budowa definicji parametru dynamicznego
               string parm = "@PAR ?@";
               // A value type not listed here adds no type section, leaving only the "@PAR ?@" and
               // "@? PAR@" markers for DynamicParameter to parse.
               switch (crPD.ValueType)
               {
                  case Optima.PrintProxy.Contracts.CrystalFieldValueType.String:
                  {
                     // Example: a String parameter Nazwa with prompt "Podaj nazwę" and default X
                     // yields "@PAR ?@S255|Nazwa|Podaj nazwę:'X'@? PAR@"; with no default the
                     // value part is ''.
                     parm += "S255|" + crPDName + "|" + crPDPromptingText + ":";
                     string parmVal = (null != crPDDefaultValue) ? Convert.ToString(crPDDefaultValue) : string.Empty;
                     parm += "'" + parmVal + "'";
                     break;
                  }
                  case Optima.PrintProxy.Contracts.CrystalFieldValueType.Boolean:
                  {
                     parm += "X|" + crPDName + "|" + crPDPromptingText + ":";
                     string parmVal = "0";
                     if (null != crPDDefaultValue)
                     {
                        // Boolean defaults become 1 or 0, and no default gives 0.
                        parmVal = Convert.ToBoolean(crPDDefaultValue) ? "1" : "0";
                     }
                     parm += parmVal;
                     break;
                  }
                  case Optima.PrintProxy.Contracts.CrystalFieldValueType.Number:
                  {
                     parm += "n-14.4|" + crPDName + "|" + crPDPromptingText + ":";
                     string parmVal = "0.0000";
                     if (null != crPDDefaultValue)
                     {
                        CultureInfo l_ci = new CultureInfo("en-US");
                        // en-US culture keeps the decimal separator a dot, so a default of 2.5
                        // gives "n-14.4|...:2.5"; with no default the value is 0.0000.
                        parmVal = Convert.ToString(Convert.ToDecimal(crPDDefaultValue , l_ci), l_ci);
                     }
                     parm += parmVal;
                     break;
                  }
                  case Optima.PrintProxy.Contracts.CrystalFieldValueType.Currency:
                  {
                     parm += "n-14.2|" + crPDName + "|" + crPDPromptingText + ":";
                     string parmVal = "0.00";
                     if (null != crPDDefaultValue)
                     {
                        CultureInfo l_ci = new CultureInfo("en-US");
                        // Same as Number, but the format is n-14.2 and the fallback without a
                        // default is 0.00.
                        parmVal = Convert.ToString(Convert.ToDecimal(crPDDefaultValue, l_ci), l_ci);
                     }
                     parm += parmVal;
                     break;
                  }
                  case Optima.PrintProxy.Contracts.CrystalFieldValueType.Date:
                  case Optima.PrintProxy.Contracts.CrystalFieldValueType.DateTime: // Tak samo jak Date, bo składnia D17| nie obsługuje czasu
                  {
                     parm += "D17|" + crPDName + "|" + crPDPromptingText + ":";
                     string parmVal = "{Today()}";
                     // Convert.ToDateTime(null) yields DateTime.MinValue, so a missing default
                     // keeps {Today()}. Otherwise the default becomes {Date(month, day, year)},
                     // month first, and any time part is dropped.
                     DateTime l_v = Convert.ToDateTime(crPDDefaultValue);
                     if (l_v != DateTime.MinValue)
                     {
                        string parmValDay = (l_v.Day).ToString();
                        string parmValMon = (l_v.Month).ToString();
                        string parmValFirstYear = (l_v.Year).ToString();
                        parmVal = "{Date(" + parmValMon + ", " + parmValDay + ", " + parmValFirstYear + ")}";
                     }
                     parm += parmVal;
                     break;
                  }
               }
               parm += "@? PAR@";

               DynamicParameter d = new DynamicParameter(parm);
               // Dictionary.Add throws if two report parameters produce the same Name.
               retValue.Add(d.Name, d);
            }
         }
         return retValue;
      }
      /// <summary>
      /// Ustala wartości parametrów definicji wydruku na podstawie parametrów dynamicznych wydruku
      /// i buforuje je do przesłania do procesu proxy.
      /// </summary>
      /// <param name="a">Czy nadpisywać wartości już ustalone</param>
      private void ustawParametryDynamiczne(bool a)
      {
         // With a = false (before reading SQL) values already cached are kept. With a = true
         // (before print, preview or export) every matching parameter is rebuilt, so later changes
         // to dynamic parameters take effect. Without dynamic parameters nothing is cached, and
         // m_cachedParameterValues may stay null and is sent that way.
         if (m_Wydruk.ParametryDynamiczne == null)
         {
            return;
         }

         EnsureIntrospectMetadata();

         if (null == m_cachedParameterValues)
         {
            m_cachedParameterValues = new Dictionary<string, Optima.PrintProxy.Contracts.ParameterValue>(StringComparer.OrdinalIgnoreCase);
         }
         this.Info("Ustawianie parametrów", LogInfoLevel.AppDebug);

         foreach (Optima.PrintProxy.Contracts.ParameterDef crPD in m_crParameterDefs)
         {
            // Subreport parameters are never set from dynamic parameters.
            if (false == string.IsNullOrEmpty(crPD.ReportName))
            {
               continue;
            }
            // The upper-cased name serves both as the cache key and as the ParametryDynamiczne
            // lookup key.
            string crPDName = (crPD.Name ?? string.Empty).ToUpper();

            if ((!a) && m_cachedParameterValues.ContainsKey(crPDName))
            {
               continue;
            }
            DynamicParameter param;
            if (m_Wydruk.ParametryDynamiczne.TryGetValue(crPDName, out param))
            {
               Optima.PrintProxy.Contracts.ParameterValue pv = buildParameterValue(crPD.ValueType, param);
               // A null result, from an unsupported declared type, leaves any earlier cached value
               // in place.
               if (null != pv)
               {
                  m_cachedParameterValues[crPDName] = pv;
               }
            }
         }
      }

      /// <summary>
      /// Tłumaczy parametr dynamiczny wydruku na obiekt kontraktu <see cref="Optima.PrintProxy.Contracts.ParameterValue"/>
      /// zgodny z typem parametru zgłoszonym przez Crystal Reports (<paramref name="crDeclaredType"/>).
      /// </summary>
      /// <param name="crDeclaredType">Typ parametru zgodnie z deklaracją Crystal Reports (z definicji wydruku).</param>
      /// <param name="param">Parametr dynamiczny wydruku.</param>
      /// <returns>Wartość parametru do przekazania do procesu proxy lub <b>null</b> gdy nie udało się przetłumaczyć.</returns>
      private Optima.PrintProxy.Contracts.ParameterValue buildParameterValue(Optima.PrintProxy.Contracts.CrystalFieldValueType crDeclaredType, DynamicParameter param)
      {
         // Converts by the type the report declares, not by the dynamic parameter's own type. A
         // Date dynamic parameter feeding a String report parameter, for example, is sent as the
         // text of its ToLegacyDate value.
         switch (crDeclaredType)
         {
            case Optima.PrintProxy.Contracts.CrystalFieldValueType.String:
            {
               string s;
               // Complex parameters pass their code, dates their ToLegacyDate form, and everything
               // else Convert.ToString of Value; null becomes an empty string.
               if (param.ValueType == DynamicParameterValueType.Complex)
               {
                  s = Convert.ToString(param.ComplexValueCode);
               }
               else if (param.ValueType == DynamicParameterValueType.Date)
               {
                  s = Convert.ToString(param.DateTimeValue.ToLegacyDate());
               }
               else
               {
                  s = Convert.ToString(param.Value);
               }
               return new Optima.PrintProxy.Contracts.ParameterValue()
               {
                  Kind = Optima.PrintProxy.Contracts.ParameterValue.ValueKind.String,
                  StringValue = s ?? string.Empty,
                  TargetType = crDeclaredType,
               };
            }
            case Optima.PrintProxy.Contracts.CrystalFieldValueType.Boolean:
            {
               return new Optima.PrintProxy.Contracts.ParameterValue()
               {
                  Kind = Optima.PrintProxy.Contracts.ParameterValue.ValueKind.Boolean,
                  BooleanValue = param.BooleanValue,
                  TargetType = crDeclaredType,
               };
            }
            case Optima.PrintProxy.Contracts.CrystalFieldValueType.Number:
            {
               // do proxy transportujemy jako czysty double (prymityw JSON)
               System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
               // Complex parameters send their ID, booleans 1 or 0, dates their ToLegacyDate value
               // as a number, and other types their Value parsed in en-US. Only
               // InvalidCastException is caught and leaves 0; a FormatException from unparsable
               // text reaches the caller.
               double crpNum = 0;
               try
               {
                  if (param.ValueType == DynamicParameterValueType.DecimalNumber)
                  {
                     // Empty text counts as 0 rather than failing the conversion.
                     crpNum = string.IsNullOrEmpty(Convert.ToString(param.Value)) ? 0 : Convert.ToDouble(param.Value, ci);
                  }
                  else if (param.ValueType == DynamicParameterValueType.Date)
                  {
                     crpNum = Convert.ToDouble(param.DateTimeValue.ToLegacyDate(), ci);
                  }
                  else if (param.ValueType == DynamicParameterValueType.Boolean)
                  {
                     crpNum = param.BooleanValue ? 1 : 0;
                  }
                  else if (param.ValueType == DynamicParameterValueType.Complex)
                  {
                     crpNum = Convert.ToInt32(param.ComplexValueID);
                  }
                  else
                  {
                     crpNum = Convert.ToDouble(param.Value, ci);
                  }
               }
               catch (InvalidCastException)
               {
               }
               return new Optima.PrintProxy.Contracts.ParameterValue()
               {
                  Kind = Optima.PrintProxy.Contracts.ParameterValue.ValueKind.Number,
                  NumberValue = crpNum,
                  TargetType = crDeclaredType,
               };
            }
            case Optima.PrintProxy.Contracts.CrystalFieldValueType.Currency:
            {
               System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");
               double pv = 0;
               try
               {
                  // Currency reads only Value, whatever the dynamic parameter's type, parsed in
                  // en-US culture; an invalid cast leaves 0.
                  pv = Convert.ToDouble(param.Value, ci);
               }
               catch (InvalidCastException)
               {
               }
               return new Optima.PrintProxy.Contracts.ParameterValue()
               {
                  Kind = Optima.PrintProxy.Contracts.ParameterValue.ValueKind.Number,
                  NumberValue = pv,
                  TargetType = crDeclaredType,
               };
            }
            case Optima.PrintProxy.Contracts.CrystalFieldValueType.Date:
            case Optima.PrintProxy.Contracts.CrystalFieldValueType.DateTime:
            {
               // Daty z lat 1800-1899 zastępujemy umowną datą pustą.
               DateTime crpDT;
               // Date-typed parameters from year 1900 onward pass through, with the time dropped
               // when the report declares Date rather than DateTime. Years before 1800 are
               // converted from Value instead of DateTimeValue.
               if (param.ValueType == DynamicParameterValueType.Date || param.ValueType == DynamicParameterValueType.DateTime)
               {
                  if (param.DateTimeValue.Year >= 1800)
                  {
                     if (param.DateTimeValue.Year < 1900)
                     {
                        crpDT = m_dtDateNull_NULL;
                     }
                     else
                     {
                        crpDT = crDeclaredType == Optima.PrintProxy.Contracts.CrystalFieldValueType.Date
                           ? param.DateTimeValue.Date
                           : param.DateTimeValue;
                     }
                  }
                  else
                  {
                     crpDT = Convert.ToDateTime(param.Value);
                  }
               }
               else
               {
                  // Non-date parameters are converted from Value, so text that is not a date
                  // throws here.
                  crpDT = Convert.ToDateTime(param.Value);
               }
               return new Optima.PrintProxy.Contracts.ParameterValue()
               {
                  Kind = Optima.PrintProxy.Contracts.ParameterValue.ValueKind.DateTime,
                  DateTimeValue = crpDT,
                  TargetType = crDeclaredType,
               };
            }
         }
         // Reached only for declared types outside the cases above; the caller then stores nothing
         // for this parameter.
         return null;
      }

      /// <summary>
      /// Ustala wartości formuł definicji wydruku na podstawie parametrów i zmiennych dynamicznych wydruku.
      /// </summary>
      private void ustawFormulyDynamiczne()
      {
         // Walks the report's formula fields, not the dynamic values. Each formula is set from the
         // dynamic parameter of the same upper-cased name, or failing that from the dynamic
         // variable of that name. Dates are sent as the integer from
         // DynamicExpression.ClarionDateInt and booleans as 1 or 0; formulas without a match keep
         // their cached value.
         if ((m_Wydruk.ParametryDynamiczne == null) && (m_Wydruk.ZmienneDynamiczne == null))
         {
            return;
         }

         EnsureIntrospectMetadata();

         this.Info("Ustawianie formuł", LogInfoLevel.AppDebug);

         foreach (System.Collections.Generic.KeyValuePair<string, Optima.PrintProxy.Contracts.CrystalFieldValueType> fieldDecl in m_CrFormulaFields)
         {
            string crPDName = fieldDecl.Key;
            string crPDName_Upper = crPDName.ToUpper();
            DynamicParameter param;
            DynamicVariable var;
            if ((null != m_Wydruk.ParametryDynamiczne) && m_Wydruk.ParametryDynamiczne.TryGetValue(crPDName_Upper, out param))
            {
               if (param.ValueType == DynamicParameterValueType.Date)
               {
                  DynamicExpression expr = new DynamicExpression((ILogin)null);
                  int days = expr.ClarionDateInt(param.DateTimeValue.Date);

                  ustawFormulaValue(crPDName, days, false);
               }
               else if (param.ValueType == DynamicParameterValueType.Boolean)
               {
                  ustawFormulaValue(crPDName, (param.BooleanValue ? 1 : 0), false);
               }
               else if (param.ValueType == DynamicParameterValueType.Complex)
               {
                  // Complex values send their code as quoted text when Parametry marks the name
                  // with ??_RES2_; otherwise they send their numeric ID.
                  if (checkIfRes2(crPDName_Upper))
                  {
                     ustawFormulaValue(crPDName, param.ComplexValueCode, true);
                  }
                  else
                  {
                     ustawFormulaValue(crPDName, param.ComplexValueID, false);
                  }
               }
               else
               {
                  // Parameters are quoted when their own type is Text. For variables below,
                  // quoting follows the formula's declared String type, and ustawFormulaValue
                  // quotes declared String formulas in either case.
                  ustawFormulaValue(crPDName, param.Value, param.ValueType == DynamicParameterValueType.Text);
               }
            }

            else if ((null != m_Wydruk.ZmienneDynamiczne) && m_Wydruk.ZmienneDynamiczne.TryGetValue(crPDName_Upper, out var))
            {
               if (var.ValueType == DynamicVariableValueType.Date)
               {
                  DynamicExpression expr = new DynamicExpression((ILogin)null);
                  int days = expr.ClarionDateInt(var.DateTimeValue.Date);

                  ustawFormulaValue(crPDName, days, false);
               }
               else if (var.ValueType == DynamicVariableValueType.Boolean)
               {
                  ustawFormulaValue(crPDName, (var.BooleanValue ? 1 : 0), false);
               }
               else if (var.ValueType == DynamicVariableValueType.Complex)
               {
                  if (checkIfRes2(crPDName_Upper))
                  {
                     ustawFormulaValue(crPDName, var.ComplexValueCode, true);
                  }
                  else
                  {
                     ustawFormulaValue(crPDName, var.ComplexValueID, false);
                  }
               }
               else
               {
                  ustawFormulaValue(crPDName, var.Value, (fieldDecl.Value == Optima.PrintProxy.Contracts.CrystalFieldValueType.String));
               }
            }
         }
      }

      /// <summary>
      /// Sprawdza czy w parametrach definicji wydruku formuła <paramref name="_newval"/> jest oznaczona jako ??_RES2_ (przekazywanie kodu zamiast identyfikatora)
      /// </summary>
      /// <param name="_newval">Nazwa formuły wydruku</param>
      /// <returns>True jeżeli w definicji znajduje się właściwa nazwa</returns>
      [Localizable(false)]
      private bool checkIfRes2(string _newval)
      {
         // Example: if Parametry contains "??_RES2_KONTRAHENT" followed by a line break, the name
         // Kontrahent matches. "??_RES2_KONTRAHENTY" does not match Kontrahent, because the
         // character after the match is Y. Parametry is trimmed and upper-cased first, and only
         // the first occurrence is examined.
         Boolean _czyRes = false;

         string _val = _newval.ToUpper();

         //  Nazwa musi kończyć się końcem tekstu, znakiem końca linii lub spacją
         string defTmp = m_Wydruk.Parametry.Trim().ToUpper();
         Int32 defTmpLen = defTmp.Length;
         Int32 wyszukanaLen = ("??_RES2_" + _val).Length;
         Int32 wyszukanaIdx = defTmp.IndexOf("??_RES2_" + _val);
         if ((wyszukanaIdx >= 0) && (
             ((wyszukanaIdx + wyszukanaLen) == (defTmpLen)) ||
             (((wyszukanaIdx + wyszukanaLen) < (defTmpLen)) && ((defTmp.Sub((wyszukanaIdx + wyszukanaLen), 1) == "\r") || (defTmp.Sub((wyszukanaIdx + wyszukanaLen), 1) == "\n") || (defTmp.Sub((wyszukanaIdx + wyszukanaLen), 1) == " ")))
            ))
         {
            _czyRes = true;
         }

         return _czyRes;
      }

      /// <summary>
      /// Ustala wartość formuły <paramref name="nazwa"/> definicji wydruku do przesłania do procesu proxy.
      /// </summary>
      /// <param name="nazwa">Nazwa formuły w definicji wydruku</param>
      /// <param name="wartosc">Wartość do przesłania</param>
      /// <param name="czyTekst">Flaga typu znakowego</param>
      [Localizable(false)]
      private void ustawFormulaValue(string nazwa, object wartosc, bool czyTekst)
      {
         // Names the report does not declare as formulas are ignored, so callers can set
         // CDN_NrKopii and others unconditionally. The stored text is a formula expression:
         // apostrophes become double quotes and text values are wrapped in apostrophes, so O'K
         // becomes 'O"K'.
         EnsureIntrospectMetadata();

         string crPDName = (nazwa ?? string.Empty).ToUpper();
         Optima.PrintProxy.Contracts.CrystalFieldValueType declaredType;
         if (false == m_CrFormulaFields.TryGetValue((nazwa ?? string.Empty), out declaredType))
         {
            return;
         }

         // Convert.ToString(null) gives an empty string, so a null value becomes an empty formula,
         // or '' for text.
         string result = Convert.ToString(wartosc).Replace("'", "\"");
         // These two formulas always receive the ClarionDateInt integer. A value that parses as a
         // date is converted; anything else must already be an integer, or Convert.ToInt32 throws.
         if ((crPDName == "CDN_DATANAWYDRUKU") || (crPDName == "CDN_DATABIEZACA"))
         {   // corner case
            DynamicExpression expr = new DynamicExpression((ILogin)null);
            int convResult;
            try
            {
               convResult = expr.ClarionDateInt(Convert.ToDateTime(result));
            }
            catch (Exception)
            {
               convResult = Convert.ToInt32(result);
            }
            result = Convert.ToString(convResult);
         }
         if ((czyTekst) || (declaredType == Optima.PrintProxy.Contracts.CrystalFieldValueType.String))
         {
            // Each CRLF pair becomes a space, so the quoted text stays on one line in the formula.
            result = result.Replace("\r\n", " ");
            result = "'" + result + "'";
         }

         if (null == m_cachedFormulaValues)
         {
            m_cachedFormulaValues = new Dictionary<string, Optima.PrintProxy.Contracts.FormulaValue>(StringComparer.OrdinalIgnoreCase);
         }
         // Keys keep the caller's spelling in a case-insensitive dictionary. Setting the same
         // formula twice in different case replaces the value but keeps the first spelling as the
         // key.
         m_cachedFormulaValues[nazwa] = new Optima.PrintProxy.Contracts.FormulaValue()
         {
            Text = result,
         };
      }

      /// <summary>
      /// Określa czy odczyt informacji o orientacji wydruku wymaga uruchomienia silnika wydruku.
      /// </summary>
      public bool CzyOdczytLandscapeWymagaUruchomieniaSilnika
      {
         get
         {
            // Always true, because orientation comes from proxy introspection, which needs the
            // session opened by UruchomSilnik.
            return true;
         }
      }
      /// <summary>
      /// Returns the report's stored orientation from introspection, false when unknown. It does
      /// not reflect printer settings; those reach the proxy separately through m_DeviceSettings.
      /// </summary>
      public bool Landscape
      {
         get
         {
            EnsureIntrospectMetadata();
            return m_PaperOrientationIsLandscape.GetValueOrDefault(false);
         }
      }
      /// <summary>
      /// Ustala wartość formuły 'CDN_NrKopii' definicji wydruku
      /// </summary>
      /// <param name="nrKopii">Numer kopii, od 1</param>
      public void UstawNrKopii(int nrKopii)
      {
         // Does nothing when the report has no CDN_NrKopii formula. Otherwise the value joins
         // m_cachedFormulaValues and is sent with the next print, preview or export.
         ustawFormulaValue("CDN_NrKopii", nrKopii, false);
      }

      /// <summary>
      /// Przeszukuje zdefiniowane w definicji wydruku formuły i parametry pod kątem wystąpienia zmiennej lub parametru dynamicznego 'CDN_NrKopii'
      /// </summary>
      /// <returns>True jeżeli w definicji wydruku znajduje się odwołanie do 'CDN_NrKopii'</returns>
      public bool CzyObslugaNumeruKopiiWDefinicji()
      {
         // Checks main-report parameters first, then formula names, comparing upper-cased text on
         // both sides. Needs a started engine because of the introspection.
         string szukanaNazwa = ("CDN_NrKopii").ToUpper();
         EnsureIntrospectMetadata();
         foreach (Optima.PrintProxy.Contracts.ParameterDef crPD in m_crParameterDefs)
         {
            if (string.IsNullOrEmpty(crPD.ReportName))
            {
               if ((crPD.Name ?? string.Empty).ToUpper() == szukanaNazwa)
               {
                  this.Info(string.Format("W parametrach definicji wydruku znaleziono odwołanie do {0}", szukanaNazwa), LogInfoLevel.AppDebug);

                  return true;
               }
            }
         }
         foreach (System.Collections.Generic.KeyValuePair<string, Optima.PrintProxy.Contracts.CrystalFieldValueType> crFormulaRow in m_CrFormulaFields)
         {
            if ((crFormulaRow.Key ?? string.Empty).ToUpper() == szukanaNazwa)
            {
               this.Info(string.Format("W formułach definicji wydruku znaleziono odwołanie do {0}", szukanaNazwa), LogInfoLevel.AppDebug);

               return true;
            }
         }

         return false;
      }
      /// <summary>
      /// Wydruk typu Crystal nie obsługuje natywnego eksportu do PDF mechanizmu wydruków
      /// </summary>
      public bool ObslugaNatywnegoEksportuDoPDF
      {
         get
         {
            return false;
         }
      }
      public System.Collections.Generic.IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku
      {
         get
         {
            // The list is rebuilt on every read. HTML has a mapping in konwertujTypFormatuWydruku
            // but is not listed here, so EksportujDoPliku rejects it.
            System.Collections.Generic.List<UrzadzenieWydrukuFormatEksportu> result = new System.Collections.Generic.List<UrzadzenieWydrukuFormatEksportu>();
            result.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormat);
            result.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword);
            result.Add(UrzadzenieWydrukuFormatEksportu.Excel);
            result.Add(UrzadzenieWydrukuFormatEksportu.ExcelDataOnly);
            result.Add(UrzadzenieWydrukuFormatEksportu.WordForWindows);
            result.Add(UrzadzenieWydrukuFormatEksportu.CrystalReport);
            result.Add(UrzadzenieWydrukuFormatEksportu.RichText);
            result.Add(UrzadzenieWydrukuFormatEksportu.EditableRichText);
            return result;
         }
      }
      /// <summary>
      /// Funkcja wywołująca okno edycji wydruku i odświeżająca definicję wydruku wg zmian dokonanych przez użytkownika
      /// </summary>
      /// <param name="printView">Interfejs do maski PrintView</param>
      /// <param name="parametryDodatkowe">Parametry dodatkowe (nieużywane)</param>
      /// <returns>Null</returns>
      public object EdytujDefinicje(IPrintView printView, IDictionary<string, object> parametryDodatkowe)
      {
         // Uses its own temporary file and no proxy session, so it works with the engine stopped.
         // The edited file is imported back into the printout, but a running session keeps the
         // definition it was started with.
         string pomocniczyRPT = ObliczTymczasowyPlikDefinicji();
         m_Wydruk.EksportujDefinicjeDoPliku(pomocniczyRPT);

         AnalizyWydrukiService.CreatePrintViewIfNeeded(printView).ShowCrystalEditor(pomocniczyRPT);

         m_Wydruk.ImportujDefinicjeZPliku(pomocniczyRPT);

         return null;
      }
      /// <summary>
      /// Podgląd wydruku typu Crystal
      /// </summary>
      /// <param name="printView">Interfejs do maski podglądu wydruku</param>
      /// <returns>Ścieżka do pliku PDF z podglądem lub null przy podglądzie w przeglądarce natywnej</returns>
      [Localizable(false)]
      public object Podgladaj(IPrintView printView)
      {
         this.Info("Akcja PODGLĄD", LogInfoLevel.AppInfo);

         return wykonajPodgladWydruku(printView);
      }
      /// <summary>
      /// Drukowanie wydruku typu Crystal
      /// </summary>
      /// <param name="iloscKopii">Ilość kopii wydruku</param>
      /// <returns>Null</returns>
      public object Drukuj(int iloscKopii)
      {
         this.Info(string.Format("Akcja DRUKUJ; iloscKopii = {0}", iloscKopii), LogInfoLevel.AppInfo);

         return wykonajDrukowanieWydruku(iloscKopii);
      }
      /// <summary>
      /// Eksportuje wydruk do pliku w formacie wskazanym parametrem <paramref name="format"/> i w razie potrzeby szyfruje i podpisuje plik wynikowy.
      /// </summary>
      /// <param name="format">Format wyjściowego pliku, <see cref="UrzadzenieWydrukuFormatEksportu"/></param>
      /// <returns>Null; ścieżka pliku wynikowego zwracana jest w <paramref name="plikDocelowy"/></returns>
      public object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, ref string plikDocelowy)
      {
         this.Info(string.Format("Akcja EKSPORTUJ DO PLIKU w formacie {0}; plikDocelowy = {1}", format, plikDocelowy), LogInfoLevel.AppInfo);

         // The format is checked before any work, so an unsupported format fails without touching
         // the proxy or any file.
         if (false == ObslugiwaneFormatyEksportuPliku.Contains(format))
         {
            throw new ArgumentException
               (string.Format
                  (Optima.Common.Logic.Properties.Wydruki_Resources.Podany_format_eksportu_nie_jest_obsługiwany_przez_silnik_Crystal
                  , format.ToString()
                  )
                  , "format"
               );
         }

         return wykonajEksportDoPliku(format, ref plikDocelowy);
      }
      /// <summary>
      /// Wydruki typu Crystal wymagają podania urządzenia - metoda zawsze zgłasza wyjątek.
      /// </summary>
      public object Uruchom()
      {
         throw new InvalidOperationException(Wydruki_Resources.Wydruki_typu_Crystal_nie_mogą_być_wykonywane_bez_podania_urządzenia);
      }
      /// <summary>
      /// Przed każdym podglądem, wydrukiem lub eksportem ustalamy:
      /// - środowisko wydruku (drukarka itp)
      /// - parametry dynamiczne (parametry i formuły)
      /// </summary>
      private void wykonaj_bf_PodgladLubDruk_ustaw()
      {
         // Order: device settings first, then parameters with a = true so values cached while
         // reading SQL are refreshed, then formulas.
         wykonaj_bf_PodgladLubDruk_ustaw_URZADZENIE();
         this.ustawParametryDynamiczne(true);
         this.ustawFormulyDynamiczne();
      }
      /// <summary>
      /// Driver i port drukarki z kolejek System.Printing; osobna metoda, by brak tego zestawu (Mono) trafił do catch wołającego.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private static void znajdzDriverIPortDrukarki(string printerName, ref string printerDriver, ref string printerPort)
      {
         // Both local and connected queues are searched, and the first queue whose FullName equals
         // the printer name wins. With no match, driver and port stay as passed in, which the
         // caller sets to empty strings.
         using (System.Printing.LocalPrintServer l_printServer = new System.Printing.LocalPrintServer())
         {
            foreach (System.Printing.PrintQueue pq in l_printServer.GetPrintQueues(
               new System.Printing.EnumeratedPrintQueueTypes[] { System.Printing.EnumeratedPrintQueueTypes.Local, System.Printing.EnumeratedPrintQueueTypes.Connections }))
            {
               if (pq.FullName == printerName)
               {
                  printerDriver = pq.QueueDriver.Name;
                  printerPort = pq.QueuePort.Name;
                  break;
               }
            }
         }
      }
      /// <summary>
      /// Ustala ustawienia drukarki dla procesu proxy na podstawie definicji drukarki w urządzeniu wydruku.
      /// </summary>
      private void wykonaj_bf_PodgladLubDruk_ustaw_URZADZENIE()
      {
         // Nothing is built without a device, or for devices other than the default or another
         // printer. m_DeviceSettings then keeps its previous value, which is null until a printer
         // device has been used.
         if (m_Urzadzenie == null)
         {
            return;
         }

         PrinterSettings ustawieniaDrukarki = m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings;
         if ((m_Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.DrukarkaDomyslna)
             && (m_Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.DrukarkaInna))
         {
            return;
         }
         Optima.PrintProxy.Contracts.CrystalDeviceSettings ds = new Optima.PrintProxy.Contracts.CrystalDeviceSettings();

         string printerName = ustawieniaDrukarki.PrinterName;
         string printerDriver = string.Empty;
         string printerPort = string.Empty;
         try
         {
            // A failure to read driver and port is only logged; the printer name is still sent,
            // with empty driver and port.
            znajdzDriverIPortDrukarki(printerName, ref printerDriver, ref printerPort);
         }
         catch (Exception ex)
         {
            this.Info("Nie udało się ustalić drivera/portu drukarki dla proxy: " + ex.Message);
         }
         ds.PrinterName = printerName;
         ds.PrinterDriver = printerDriver;
         ds.PrinterPort = printerPort;

         //  Dla drukarki innej przekazujemy orientację strony z ustawień drukarki
         if (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna)
         {
            // Orientation is sent only for DrukarkaInna; for the default printer ds.Landscape is
            // not assigned.
            ds.Landscape = ustawieniaDrukarki.DefaultPageSettings.Landscape;
         }


         Int32 xMargin = -1;
         Int32 yMargin = -1;

         // UstawMarginesy comes from the base class. A negative output means no margin for that
         // axis, and each axis is assigned independently below.
         UstawMarginesy(ustawieniaDrukarki, out xMargin, out yMargin);
         if ((xMargin >= 0) || (yMargin >= 0))
         {
            // Each margin is multiplied by the fixed factor 5.669898508816692 and rounded by
            // Convert.ToInt32 for the twips fields; an input of 100 gives 567.
            int xMarcinTwipips = Convert.ToInt32(5.669898508816692 * xMargin);
            int yMarcinTwipips = Convert.ToInt32(5.669898508816692 * yMargin);

            if (xMargin >= 0)
            {
               ds.LeftMarginTwips = xMarcinTwipips;
            }
            if (yMargin >= 0)
            {
               ds.TopMarginTwips = yMarcinTwipips;
            }

            //  W orientacji poziomej korygujemy marginesy
            if (ustawieniaDrukarki.DefaultPageSettings.Landscape)
            {
               // In landscape, the scaled left margin (1.7637 times the twips value) is compared
               // with the page's left and right margins. All four margins are reset, left and top
               // computed and right and bottom 0, unless one of two cases holds. Either the scaled
               // margin reaches the left margin with a right margin of 0 or less, or the left
               // margin is 0 or less and the scaled margin reaches the right one.
               bool owc1 = ((1.7637) * xMarcinTwipips) >= ustawieniaDrukarki.DefaultPageSettings.Margins.Left;
               bool owc2 = (0) < ustawieniaDrukarki.DefaultPageSettings.Margins.Right;
               bool owc3 = (0) >= ustawieniaDrukarki.DefaultPageSettings.Margins.Left;
               bool owc4 = ((1.7637) * xMarcinTwipips) >= ustawieniaDrukarki.DefaultPageSettings.Margins.Right;
               if (!(owc1 && !owc2) && !(owc3 && owc4))
               {
                  ds.LeftMarginTwips = xMarcinTwipips;
                  ds.RightMarginTwips = 0;
                  ds.TopMarginTwips = yMarcinTwipips;
                  ds.BottomMarginTwips = 0;
               }
            }
         }

         //  Druk dwustronny
         if (ustawieniaDrukarki.Duplex != Duplex.Default)
         {
            // Duplex.Default sends nothing; Simplex, Horizontal and Vertical map one to one onto
            // the proxy values.
            switch (ustawieniaDrukarki.Duplex)
            {
               case System.Drawing.Printing.Duplex.Simplex:
               {
                  ds.Duplex = Optima.PrintProxy.Contracts.CrystalPrinterDuplex.Simplex;
                  break;
               }
               case System.Drawing.Printing.Duplex.Horizontal:
               {
                  ds.Duplex = Optima.PrintProxy.Contracts.CrystalPrinterDuplex.Horizontal;
                  break;
               }
               case System.Drawing.Printing.Duplex.Vertical:
               {
                  ds.Duplex = Optima.PrintProxy.Contracts.CrystalPrinterDuplex.Vertical;
                  break;
               }
            }
         }

         // Podajniki papieru
         switch (ustawieniaDrukarki.DefaultPageSettings.PaperSource.Kind)
         {
            // Paper sources map by kind; a kind not listed, such as Custom, leaves ds.PaperSource
            // unset.
            case PaperSourceKind.AutomaticFeed:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.Auto;
                  break;
               }

            case PaperSourceKind.Cassette:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.Cassette;
                  break;
               }

            case PaperSourceKind.Envelope:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.Envelope;
                  break;
               }

            case PaperSourceKind.FormSource:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.FormSource;
                  break;
               }

            case PaperSourceKind.LargeCapacity:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.LargeCapacity;
                  break;
               }

            case PaperSourceKind.LargeFormat:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.LargeFmt;
                  break;
               }

            case PaperSourceKind.Lower:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.Lower;
                  break;
               }

            case PaperSourceKind.Manual:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.Manual;
                  break;
               }

            case PaperSourceKind.Middle:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.Middle;
                  break;
               }

            case PaperSourceKind.SmallFormat:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.SmallFmt;
                  break;
               }

            case PaperSourceKind.TractorFeed:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.Tractor;
                  break;
               }

            case PaperSourceKind.Upper:
               {
                  ds.PaperSource = Optima.PrintProxy.Contracts.CrystalPaperSource.Upper;
                  break;
               }
         }

         // Stays in place for every following Execute request until the next call replaces it.
         m_DeviceSettings = ds;
      }
      /// <summary>
      /// Funkcja drukowania wydruku typu Crystal na drukarce urządzenia wydruku.
      /// </summary>
      /// <param name="iloscKopii">Ilość kopii wydruku</param>
      /// <returns>Null</returns>
      private object wykonajDrukowanieWydruku(int iloscKopii)
      {
         // Values are refreshed first, so the print uses current dynamic parameters. Copies below
         // 1 become 1, and collation stays off unless the device's printer settings turn it on.
         wykonaj_bf_PodgladLubDruk_ustaw();

         Optima.PrintProxy.Contracts.CrystalPrintSettings ustawieniaDruku = new Optima.PrintProxy.Contracts.CrystalPrintSettings()
         {
            Copies = iloscKopii > 0 ? iloscKopii : 1,
            Collate = false,
         };
         if (m_Urzadzenie != null)
         {
            try
            {
               PrinterSettings ustawieniaDrukarki = m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings;
               ustawieniaDruku.PrinterName = ustawieniaDrukarki.PrinterName;
               ustawieniaDruku.Collate = ustawieniaDrukarki.Collate;
               // A page range is sent only for DrukarkaInna with SomePages selected; otherwise the
               // whole report prints.
               if ((m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna) && (ustawieniaDrukarki.PrintRange == PrintRange.SomePages))
               {
                  ustawieniaDruku.FromPage = ustawieniaDrukarki.FromPage;
                  ustawieniaDruku.ToPage = ustawieniaDrukarki.ToPage;
               }
            }
            catch (Exception ex)
            {
               // Reading the printer settings is best-effort; on failure the print still goes
               // ahead with the copies value alone.
               this.Info("Nie udało się odczytać PrinterSettings dla proxy: " + ex.Message);
            }
         }
         // The request carries the device settings and both value dictionaries, any of which may
         // be null.
         Optima.PrintProxy.Contracts.CrystalExecuteResponse printResp = m_ProxySession.Execute(new Optima.PrintProxy.Contracts.CrystalExecuteRequest()
         {
            Action = Optima.PrintProxy.Contracts.CrystalActionKind.Print,
            Print = ustawieniaDruku,
            Device = m_DeviceSettings,
            ParameterValues = m_cachedParameterValues,
            FormulaValues = m_cachedFormulaValues,
         });
         if (false == printResp.Success)
         {
            throw new InvalidOperationException("OptimaPrintProxy Print failed: " + printResp.Error);
         }
         return null;
      }
      /// <summary>
      /// Funkcja podglądu wydruku typu Crystal.
      /// Przy włączonej przeglądarce natywnej podgląd wykonuje silnik Crystal .NET, w przeciwnym razie wydruk eksportowany jest do PDF.
      /// </summary>
      /// <param name="a">Obiekt do obsługi formularza podglądu</param>
      /// <returns>Ścieżka do pliku PDF lub null</returns>
      private object wykonajPodgladWydruku(IPrintView a)
      {
         // The native viewer is used only when the configuration value PrzegladarkaCrystalNatywna
         // is non-zero and the printout is not a cascaded overprint merged into PDF. A setting
         // that cannot be read counts as off.
         wykonaj_bf_PodgladLubDruk_ustaw();

         bool przegladarkaNatywna = false;
         if (!m_Wydruk.PodgladNadwydrukuKaskadowegoZLaczeniemPDF)
         {
            try
            {
               przegladarkaNatywna = OptimaContext.Instance.ConfigAccess.GetIntValue("PrzegladarkaCrystalNatywna") != 0;
            }
            catch
            {
            }
         }
         if (przegladarkaNatywna)
         {
            this.Info("PRZEGLĄDARKA NATYWNA (proxy + .NET 10.5)", LogInfoLevel.AppInfo);

            //  Zapisujemy definicję z ustawionymi wartościami do pliku tymczasowego i podglądamy ją silnikiem Crystal .NET.
            string plikPomocniczegoRPT = ObliczTymczasowyPlikDefinicji();
            // SaveAs writes a report file with the current parameter and formula values applied,
            // so the .NET executor can preview it with its own engine. That executor gets the same
            // connection data and is stopped right after the preview.
            Optima.PrintProxy.Contracts.CrystalExecuteResponse saveResp = m_ProxySession.Execute(new Optima.PrintProxy.Contracts.CrystalExecuteRequest()
            {
               Action = Optima.PrintProxy.Contracts.CrystalActionKind.SaveAs,
               SaveAs = new Optima.PrintProxy.Contracts.CrystalSaveAsSettings()
               {
                  DiskFileName = plikPomocniczegoRPT,
               },
               Device = m_DeviceSettings,
               ParameterValues = m_cachedParameterValues,
               FormulaValues = m_cachedFormulaValues,
            });
            if (false == saveResp.Success)
            {
               throw new InvalidOperationException("OptimaPrintProxy SaveAs failed: " + saveResp.Error);
            }
            WykonywaczWydrukuDedykowany_Crystal_NET_105 wykNET;
            try
            {
               // A failure to construct the executor becomes the cannot-create-object message;
               // failures in the calls below propagate unchanged.
               wykNET = new WykonywaczWydrukuDedykowany_Crystal_NET_105(m_Wydruk, m_WykonywaczWydruku);
            }
            catch (Exception ex)
            {
               //  Nie można utworzyć obiektu do realizacji wydruku: %Blad%.
               throw new OptimaMessageException(OptimaMessageId.CrystalSilnikWydrukowyNieMoznaUtworzycObiektu, ex, new MessageParameter("Blad", ex.Message));
            }
            wykNET.UstawDanePolaczeniaZBaza(m_strSerwerZWydrukami, m_strBazaZWydrukami, m_bIntegratedSecurity, m_strUID, m_ssPass);
            wykNET.UruchomSilnik(plikPomocniczegoRPT);
            wykNET.Podgladaj(AnalizyWydrukiService.CreatePrintViewIfNeeded(a));
            wykNET.ZatrzymajSilnik();
            return null;
         }

         // The PDF takes a fresh temporary .rpt name with its extension changed to .pdf.
         string plikTmp = System.IO.Path.ChangeExtension(ObliczTymczasowyPlikDefinicji(), ".pdf");
         this.Info("Eksport wydruku do pliku " + plikTmp, LogInfoLevel.AppDebug);
         Optima.PrintProxy.Contracts.CrystalExecuteResponse exportResp = m_ProxySession.Execute(new Optima.PrintProxy.Contracts.CrystalExecuteRequest()
         {
            Action = Optima.PrintProxy.Contracts.CrystalActionKind.Export,
            Export = new Optima.PrintProxy.Contracts.CrystalExportSettings()
            {
               Format = Optima.PrintProxy.Contracts.CrystalExportFormat.Pdf,
               DiskFileName = plikTmp,
            },
            Device = m_DeviceSettings,
            ParameterValues = m_cachedParameterValues,
            FormulaValues = m_cachedFormulaValues,
         });
         if (false == exportResp.Success)
         {
            throw new InvalidOperationException("OptimaPrintProxy Export failed: " + exportResp.Error);
         }
         // For a cascaded overprint merged into PDF the file is not opened; its path is returned
         // for the caller to merge.
         if (!m_Wydruk.PodgladNadwydrukuKaskadowegoZLaczeniemPDF)
         {
            this.Info("PROGRAM DOMYŚLNY (ACROBAT)", LogInfoLevel.AppInfo);
            m_WykonywaczWydruku.PodgladPlikuWynikowego(plikTmp);
         }
         return plikTmp;
      }
      /// <summary>
      /// Funkcja eksportu wydruku typu Crystal
      /// </summary>
      /// <param name="format">Format pliku dla eksportu, <see cref="UrzadzenieWydrukuFormatEksportu"/>. Lista dostępnych formatów w <see cref="ObslugiwaneFormatyEksportuPliku"/>.</param>
      /// <returns>Null; ścieżka pliku wynikowego zwracana jest w <paramref name="plikDocelowy"/></returns>
      private object wykonajEksportDoPliku(UrzadzenieWydrukuFormatEksportu format, ref string plikDocelowy)
      {
         // After refreshing values, ExcelDataOnly with the native viewer setting is handed to the
         // .NET executor through a saved report copy. All other exports go through the proxy; the
         // file may then be encrypted, signed and sent to a terminal client, and plikDocelowy ends
         // up naming the file the caller should use.
         wykonaj_bf_PodgladLubDruk_ustaw();

         // Eksport samych danych do Excela przy włączonej przeglądarce natywnej wykonuje silnik Crystal .NET.
         if (format == UrzadzenieWydrukuFormatEksportu.ExcelDataOnly)
         {
            bool przegladarkaNatywna = false;
            try
            {
               przegladarkaNatywna = OptimaContext.Instance.ConfigAccess.GetIntValue("PrzegladarkaCrystalNatywna") != 0;
            }
            catch
            {
            }
            if (przegladarkaNatywna)
            {
               string plikPomocniczegoRPT = ObliczTymczasowyPlikDefinicji();
               Optima.PrintProxy.Contracts.CrystalExecuteResponse saveResp = m_ProxySession.Execute(new Optima.PrintProxy.Contracts.CrystalExecuteRequest()
               {
                  Action = Optima.PrintProxy.Contracts.CrystalActionKind.SaveAs,
                  SaveAs = new Optima.PrintProxy.Contracts.CrystalSaveAsSettings()
                  {
                     DiskFileName = plikPomocniczegoRPT,
                  },
                  Device = m_DeviceSettings,
                  ParameterValues = m_cachedParameterValues,
                  FormulaValues = m_cachedFormulaValues,
               });
               if (false == saveResp.Success)
               {
                  throw new InvalidOperationException("OptimaPrintProxy SaveAs (ExcelDataOnly fallback) failed: " + saveResp.Error);
               }
               WykonywaczWydrukuDedykowany_Crystal_NET_105 wykNET = new WykonywaczWydrukuDedykowany_Crystal_NET_105(m_Wydruk, m_WykonywaczWydruku);
               // The device is passed on here, unlike in the native preview path.
               wykNET.Urzadzenie = this.m_Urzadzenie;
               wykNET.UstawDanePolaczeniaZBaza(m_strSerwerZWydrukami, m_strBazaZWydrukami, m_bIntegratedSecurity, m_strUID, m_ssPass);
               wykNET.UruchomSilnik(plikPomocniczegoRPT);

               this.Info("wykNET.EksportujDoPliku(format, plikDocelowy);");
               wykNET.EksportujDoPliku(format, ref plikDocelowy);

               wykNET.ZatrzymajSilnik();
               return null;
            }
         }

         // Ustalamy plik, do którego wykonywany jest eksport
         string plikWynikowy = poprawaDedykowanejNazwyPlikuDoExportu(ref plikDocelowy);

         // An output file held open elsewhere aborts the export with the exception prepared by
         // CzyPlikOtwarty, before the proxy writes anything.
         if (AnalizyWydrukiService.CzyPlikOtwarty(plikWynikowy, out Exception InnyBladPlikOtwartyException))
         {
            throw InnyBladPlikOtwartyException;
         }

         Optima.PrintProxy.Contracts.CrystalExecuteResponse exportFileResp = m_ProxySession.Execute(new Optima.PrintProxy.Contracts.CrystalExecuteRequest()
         {
            Action = Optima.PrintProxy.Contracts.CrystalActionKind.Export,
            Export = new Optima.PrintProxy.Contracts.CrystalExportSettings()
            {
               Format = konwertujTypFormatuWydruku(format),
               DiskFileName = plikWynikowy,
            },
            Device = m_DeviceSettings,
            ParameterValues = m_cachedParameterValues,
            FormulaValues = m_cachedFormulaValues,
         });
         if (false == exportFileResp.Success)
         {
            throw new InvalidOperationException("OptimaPrintProxy Export failed: " + exportFileResp.Error);
         }
         // A missing output file after a successful response is only logged as an error; the later
         // steps still run on that path.
         if (System.IO.File.Exists(plikWynikowy))
         {
            this.Info(string.Format("Po eksporcie: plik wynikowy {0} istnieje", plikWynikowy));
         }
         else
         {
            this.Error(string.Format("Po eksporcie: plik wynikowy {0} NIE ISTNIEJE", plikWynikowy));
         }

         //  W przypadku eksportu do PDF z hasłem szyfrujemy plik wynikowy.
         bool nadwydrukZHaslem = false;
         // Encryption is skipped for cascaded overprints merged into PDF. The file is first
         // awaited with CzekajNaZamknietyPlik and a limit of 30, and a timeout throws.
         // nadwydrukZHaslem marks a cascade underlay protected by a password the user set.
         if ((UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword == format) && !m_Wydruk.NadwydrukKaskadowyLaczPDF)
         {
            if (!AnalizyWydrukiService.CzekajNaZamknietyPlik(plikWynikowy, 30, false))
            {
               throw new InvalidOperationException(string.Format(Wydruki_Resources.Nie_udalo_sie_otworzyc_pliku_z_wydrukiem_do_zaszyfrowania, plikWynikowy));
            }
            PdfEncrypter l_PdfEncrypter = new PdfEncrypter();
            l_PdfEncrypter.Encrypt(plikWynikowy, m_Wydruk.PdfPassword);
            if (m_Wydruk.HasloUstawionePrzezUzytkownika && m_Wydruk.PodwydrukWydrukuKaskadowego && !m_Wydruk.NadwydrukKaskadowyLaczPDF)
            {
               nadwydrukZHaslem = true;
            }
         }

         //  W przypadku kiedy wydruk ma być podpisany, podpisujemy plik wynikowy.
         if (m_Wydruk.Podpis)
         {
            // Signing waits for the file in the same way. PrintoutSigner also gets the PDF
            // password, and a successful signature records Podpisano and DataPodpisu on the
            // printout.
            if (!AnalizyWydrukiService.CzekajNaZamknietyPlik(plikWynikowy, 30, false))
            {
               throw new InvalidOperationException(string.Format(Wydruki_Resources.Nie_udało_się_podpisać_pliku_z_wydrukiem_Nie_udało_się_otworzyć_pliku_z_wydrukiem, plikWynikowy));
            }

            try
            {

               PrintoutSigner wykPodpisywanie = new PrintoutSigner(this.m_Wydruk);

               wykPodpisywanie.Sign(plikWynikowy, this.Urzadzenie.TypUrzadzenia, format, ref this.m_Wydruk.m_OdciskCertyfikatu, this.m_Wydruk.PdfPassword);

               this.m_Wydruk.Podpisano = true;

               if (this.m_Wydruk.Podpisano)
               {
                  this.m_Wydruk.DataPodpisu = DateTime.Now;
               }
            }
            catch (Exception ex)
            {
               // For the eTeczka device a signing failure is only logged and the unsigned file is
               // kept; for every other device it is rethrown.
               if (this.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka)
               {
                  this.Error("Nie udało się podpisać pliku z wydrukiem. " + ex.Message);
               }
               else
               {
                  throw;
               }
            }

         }


         //  W trybie terminalowym plik wynikowy przesyłamy na komputer klienta, chyba że nadwydruk kaskadowy łączy pliki PDF.
         if ((OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0) && (m_Wydruk.NadwydrukKaskadowyLaczPDF))
         {
            // In terminal mode with cascaded PDFs being merged, the file stays on the server for
            // merging and PrzeslanoPlikNaKlienta is false.
            plikDocelowy = plikWynikowy;
            m_Wydruk.PrzeslanoPlikNaKlienta = false;
            this.Info(string.Format("Tryb ASP/Terminal, nadwydruk kaskadowy łączy PDF - nie przesyłamy pliku {0} na klienta tylko dopisujemy do kolekcji do połączenia", plikWynikowy));
         }
         else
         {
            this.Info(string.Format("m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta = {0}", m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta));

            // For a cascade underlay that CheckSendFileToLocalMachineOnAsp allows to be sent, an
            // existing client file of the same name gets a unique suffix instead of being
            // overwritten.
            if (m_Wydruk.PodwydrukWydrukuKaskadowego && CheckSendFileToLocalMachineOnAsp(m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta))
            {
               this.Info(string.Format("Tryb ASP/Terminal, nadwydruk kaskadowy NIE łączy PDF - przesyłamy plik {0} na klienta do pliku {1}", plikWynikowy, plikDocelowy));
               //  Jeżeli plik o tej nazwie istnieje już na kliencie, nadajemy unikalną nazwę.
               if (new RDPFile().FileExist(plikDocelowy))
               {
                  plikDocelowy = WydrukiNarzedziaLogic.MakeFileNameUniqueByAddingSuffix(plikDocelowy, false);
                  this.Info(string.Format("Plik docelowy na kliencie istnieje; dopisujemy TS do nazwy: {0}", plikDocelowy));
               }
            }

            m_Wydruk.PrzeslanoPlikNaKlienta = SendFileToLocalMachineOnAsp(plikDocelowy, plikWynikowy, m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta);
            this.Info(string.Format("m_Wydruk.PrzeslanoPlikNaKlienta = {0}, plikEksportu = {1}, plikDocelowy = {2}", m_Wydruk.PrzeslanoPlikNaKlienta, plikWynikowy, plikDocelowy));
            // If nothing was sent, the caller is pointed at the server-side file instead.
            if (!m_Wydruk.PrzeslanoPlikNaKlienta)
            {
               plikDocelowy = plikWynikowy;
            }
         }

         //  Zapamiętujemy plik podwydruku wydruku kaskadowego zaszyfrowany hasłem użytkownika
         if (nadwydrukZHaslem)
         {
            // Uses the final plikDocelowy, which is the client path when the file was sent and the
            // local one otherwise.
            this.Printout.NadwydrukPlikiZHaslemUzytkownika.Add(plikDocelowy);
         }

         return null;
      }
      /// <summary>
      /// Decides where the proxy writes the file. Outside terminal mode, when the result must not
      /// be sent to the client, or in terminal mode without DVC, the requested path is used as is.
      /// With DVC the file goes to the temp folder under the target's file name, so X\Faktura.pdf
      /// becomes &lt;temp&gt;\Faktura.pdf. A name clash moves it into a unique subfolder that is
      /// deleted on dispose.
      /// </summary>
      [Localizable(false)]
      private string poprawaDedykowanejNazwyPlikuDoExportu(ref string plikDocelowy)
      {
         string plikWynikowy;
         if ((OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0) && (!m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta))
         {
            if (!WydrukiNarzedziaLogic.GetUseDvc())
            {
               this.Info("SOA - zapis do pliku " + plikDocelowy, LogInfoLevel.AppInfo);
               plikWynikowy = plikDocelowy;
            }
            else
            {
               string plikDocelowyRaw = Path.GetFileName(plikDocelowy); // nazwa pliku z wydruku
               //  Plik wynikowy tworzymy w katalogu plików tymczasowych pod nazwą pliku docelowego.
               plikWynikowy = FileHelper.GetSafeTempFileName("tmp");
               string plikWynikowyFN = Path.GetFileName(plikWynikowy);
               plikWynikowy = plikWynikowy.Substring(0, plikWynikowy.Length - plikWynikowyFN.Length) + plikDocelowyRaw;
               this.Info(string.Format("ASP, tempExpFile = {0}", plikWynikowy));
               if (File.Exists(plikWynikowy))
               {
                  //  Plik o tej nazwie już istnieje - tworzymy unikalny podfolder, usuwany przy zamknięciu.
                  string targetFolderRpt;
                  bool folderCreated;
                  plikWynikowy = WydrukiNarzedziaLogic.MakeFilePathUniqueByAddingSubfolder(plikWynikowy, false, false, true, out targetFolderRpt, out folderCreated);

                  if (folderCreated)
                  {
                     OptimaContext.Instance.AddFolderToDeleteOnDispose(targetFolderRpt);
                  }

                  this.Info(string.Format("ASP, tempExpFile ISTNIEJE - kreujemy folder TS; tempExpFile = {0}", plikWynikowy));
               }

               // For every device except PlikEksp the caller's path is replaced by the local temp
               // path; for PlikEksp plikDocelowy keeps the client-side path.
               if (m_Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.PlikEksp)
               {
                  plikDocelowy = plikWynikowy;
               }
            }

         }
         else
         {
            plikWynikowy = plikDocelowy;
         }

         return plikWynikowy;
      }
      /// <summary>
      /// Maps the printout's export formats to the proxy's formats; any value not listed falls back
      /// to PDF.
      /// </summary>
      private static Optima.PrintProxy.Contracts.CrystalExportFormat konwertujTypFormatuWydruku(UrzadzenieWydrukuFormatEksportu format)
      {
         switch (format)
         {
            case UrzadzenieWydrukuFormatEksportu.PortableDocFormat:
               return Optima.PrintProxy.Contracts.CrystalExportFormat.Pdf;
            case UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword:
               return Optima.PrintProxy.Contracts.CrystalExportFormat.PdfWithPassword;
            case UrzadzenieWydrukuFormatEksportu.HTML:
               return Optima.PrintProxy.Contracts.CrystalExportFormat.Html;
            case UrzadzenieWydrukuFormatEksportu.Excel:
               return Optima.PrintProxy.Contracts.CrystalExportFormat.Excel;
            case UrzadzenieWydrukuFormatEksportu.ExcelDataOnly:
               return Optima.PrintProxy.Contracts.CrystalExportFormat.ExcelDataOnly;
            case UrzadzenieWydrukuFormatEksportu.WordForWindows:
               return Optima.PrintProxy.Contracts.CrystalExportFormat.WordForWindows;
            case UrzadzenieWydrukuFormatEksportu.CrystalReport:
               return Optima.PrintProxy.Contracts.CrystalExportFormat.CrystalReport;
            case UrzadzenieWydrukuFormatEksportu.RichText:
               return Optima.PrintProxy.Contracts.CrystalExportFormat.RichText;
            case UrzadzenieWydrukuFormatEksportu.EditableRichText:
               return Optima.PrintProxy.Contracts.CrystalExportFormat.EditableRichText;
            default:
               return Optima.PrintProxy.Contracts.CrystalExportFormat.Pdf;
         }
      }
   }
}
