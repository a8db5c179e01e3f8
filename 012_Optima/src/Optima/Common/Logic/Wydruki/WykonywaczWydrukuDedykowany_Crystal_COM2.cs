/*
 * Runs one print definition through a COM report engine. The constructor creates the engine
 * application, opens the definition file, and logs the report, its subreports and all their tables
 * on to the SQL database; the czyRepOpened flag then marks the report as ready. Filters and
 * sorting are applied by scanning the report's SQL query text for its top-level WHERE and ORDER BY
 * clauses and splicing new text in at the positions found. If the caller's filter fails on the
 * server, a key-list filter can replace it. Before every preview, print or export, the print's
 * dynamic parameters and variables are pushed into the report's prompts and formulas, and the
 * device's printer settings are copied onto the report.
 */
using Optima.Common.DataAccess.DataBase;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Printing;
using System.Printing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace Optima.Common.Logic.Wydruki
{
  /// <summary>
  /// Implementacja wykonawcy wydruku wykorzystujaca silnik Crystal w wersji COM
  /// </summary>
  public class WykonywaczWydrukuDedykowany_Crystal_COM2 : WykonywaczWydrukuDedykowanyBase2, IWykonywaczWydrukuDedykowany2
  {
    /// <summary>
    /// Obiekt aplikacji Crystal
    /// </summary>
    private CRAXDRT.Application appCrystal;
    /// <summary>
    /// Obiekt raportu Crystal
    /// </summary>
    private CRAXDRT.Report repCrystal;
    /// <summary>
    /// Informacja, czy raport Crystal jest juz otwarty i gotowy do uzycia
    /// </summary>
    private Boolean czyRepOpened;
    /// <summary>
    /// Filtr SQL odczytany z definicji wydruku
    /// </summary>
    private String filtrDefinicji;
    /// <summary>
    /// Sortowanie SQL odczytane z definicji wydruku
    /// </summary>
    private String sqlOrderByDef;
    /// <summary>
    /// Data stosowana zamiast dat sprzed roku 1900
    /// </summary>
    private DateTime dataDomyslnaNull;

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="wydruk">Zawiera definicje wydruku</param>
    /// <param name="wykonywacz">Wykonawca wydruku, na rzecz ktorego wykonywana jest operacja definiowana przez wykonawce dedykowanego (np. wlasciciel wzorcow parametrow kompozytu wydrukow)</param>
    public WykonywaczWydrukuDedykowany_Crystal_COM2(Wydruk wydruk, WykonywaczWydruku wykonywacz)
      : base(wydruk, wykonywacz)
    {
      // Static helper call made once per instance, before the engine object is created and before
      // any table is relocated.
      WydrukiNarzedziaLogic.OdczytPrzedrostkowUzytkownikaDlaTabel();
      // Replacement date for date prompts whose year is from 1800 to 1899; see the crDateField and
      // crDateTimeField branches of WyczyscParametryDynamiczneIZmiennaObslugaNumeruKopii.
      dataDomyslnaNull = new DateTime(1900, 1, 1);
      // Any exception from creating the COM application object is wrapped in a
      // SilnikWydrukowNieZainstalowany message, with the original exception text passed as the
      // Blad parameter.
      try
      {
        appCrystal = new CRAXDRT.Application();
      }
      catch (Exception ex)
      {
        throw new OptimaMessageException(OptimaMessageId.SilnikWydrukowNieZainstalowany, ex, new MessageParameter("Blad", ex.Message));
      }
      // PlikDefinicji comes from the base class. The report has to be open before the logon below,
      // because the logon walks its database tables and sections.
      repCrystal = appCrystal.OpenReport(PlikDefinicji, null);
      // Logon and table relocation run immediately, so czyRepOpened is already true when the
      // constructor returns.
      ZastosujDaneLogowaSqlIBazyDlaRaportuCrystal();
    }

    /// <summary>
    /// Pobiera nazwe silnika drukowania
    /// </summary>
    public override String NazwaSilnika { get { return "Crystal"; } }

    /// <summary>
    /// Stosuje ponowne logowanie do raportu w oparciu o nowe ustawienia polaczenia ze srodowiskiem bazy sql
    /// </summary>
    [Localizable(false)]
    private void ZastosujDaneLogowaSqlIBazyDlaRaportuCrystal()
    {
      // The SecureString password is turned into plain text once and used for every logon call and
      // for the connection string without integrated security.
      string pass = SecureStringHelper.ToInsecureString(m_pass);
      WydrukiNarzedziaLogic.CalcCheckSum(pass);
      // The same server, database, user and password are given at application level and to the
      // main report's database.
      appCrystal.LogOnServer("p2ssql.dll", m_svr, m_db, m_uid, pass);
      repCrystal.Database.LogOnServer("p2ssql.dll", m_svr, m_db, m_uid, pass);
      String connectionString = String.Empty;
      // m_NT selects integrated security (SSPI) in the OLE DB connection string; otherwise the
      // user id and password are included.
      if (m_NT)
        connectionString = "provider=sqloledb;Data Source=" + m_svr + ";Initial Catalog=" + m_db + ";Integrated Security=SSPI";
      else
        connectionString = "provider=sqloledb;Data Source=" + m_svr + ";Initial Catalog=" + m_db + ";User Id=" + m_uid + ";Password=" + pass;

      // The main report's tables are pointed at the current database first; subreports are handled
      // afterwards in the section loop.
      SetTablesLocations(repCrystal.Database.Tables, connectionString);
      // Report objects are indexed from 1 up to Count inclusive. Only objects that are subreports
      // are processed; every other object type is skipped.
      foreach (CRAXDRT.Section section in repCrystal.Sections)
        for (Int32 i = 1; i <= section.ReportObjects.Count; i++)
        {
          CRAXDRT.SubreportObject subrepObj = null;
          if (section.ReportObjects[i] is CRAXDRT.SubreportObject)
          {
            subrepObj = (CRAXDRT.SubreportObject)(section.ReportObjects[i]);
          }
          if (subrepObj != null)
          {
            // Each subreport is opened, logged on and relocated separately. Its saved data is then
            // discarded, so it does not show rows stored in the definition.
            CRAXDRT.Report subRep = subrepObj.OpenSubreport();
            subRep.Database.LogOnServer("p2ssql.dll", m_svr, m_db, m_uid, pass);
            SetTablesLocations(subRep.Database.Tables, connectionString);
            subRep.DiscardSavedData();
          }
        }
      // Match logon info is switched on only after the main report and all subreports have been
      // relocated.
      appCrystal.SetMatchLogOnInfo(true);
      // Discarding saved data makes the main report query the database instead of using data
      // stored in the definition file.
      repCrystal.DiscardSavedData();
      // Marks the report as ready. OdczytajFiltr, UstawFiltr and the sort methods check this flag
      // and rerun this whole method when it is false.
      czyRepOpened = true;
    }

    /// <summary>
    /// Ustawia ścieżki tabel i widoków
    /// </summary>
    /// <param name="dtbls">Tabele i widoki</param>
    /// <param name="cnStr">Ciag polaczenia</param>
    private void SetTablesLocations(CRAXDRT.DatabaseTables dtbls, String cnStr)
    {
      // The table collection is 1-based, so the loop runs from 1 to Count inclusive; an empty
      // collection changes nothing.
      for (int i = 1; i <= dtbls.Count; i++)
      {
        CRAXDRT.DatabaseTable dtbl = dtbls[i];
        UstawLokalizacjeTabeli(dtbl, cnStr);
      }
    }

    /// <summary>
    /// Ustawia sciezke pojedynczej tabeli lub widoku
    /// </summary>
    /// <param name="dtbl">Tabela lub widok</param>
    /// <param name="cnStr">Ciag polaczenia</param>
    [Localizable(false)]
    private void UstawLokalizacjeTabeli(CRAXDRT.DatabaseTable dtbl, String cnStr)
    {
      // Tables not yet bound to the crdb_ado.dll driver get the new connection string and that
      // driver. Tables already on it keep their buffer string, and only their location is set
      // below.
      if (dtbl.DllName != "crdb_ado.dll")
      {
        dtbl.ConnectBufferString = cnStr;
        dtbl.DllName = "crdb_ado.dll";
      }

      // Default qualifier used when the table has none. Otherwise the last qualifier is taken,
      // which sits at index Count because the collection is 1-based.
      String qStr = "cdn";
      if (dtbl.Qualifiers.Count > 0)
      {
        qStr = dtbl.Qualifiers[dtbl.Qualifiers.Count];
      }

      // Example: database DB1, qualifier cdn and location Tab give DB1.cdn.Tab. This string is
      // passed as both location arguments, together with the connection string.
      String locStr = m_db + "." + qStr + "." + dtbl.Location;
      dtbl.SetTableLocation(locStr, locStr, cnStr);
    }

    /// <summary>
    /// Deaktywuje danego wykonawce wydruku
    /// </summary>
    private void DeaktywujWykonawceWydruku()
    {
      // Only clears the ready flag; the next filter or sort read then repeats the whole logon.
      czyRepOpened = false;
    }

    /// <summary>
    /// Zatrzymuje silnik
    /// </summary>
    public override void ZatrzymajSilnik()
    {
      // Drops the references to the COM report and application and clears the ready flag. After
      // this call the instance holds no engine objects.
      repCrystal = null;
      appCrystal = null;
      DeaktywujWykonawceWydruku();
    }

    /// <summary>
    /// Filtr SQL zdefiniowany w definicji wydruku
    /// </summary>
    public override String FiltrDefinicji_Silnik
    {
      get
      {
        // Computed once, on first read. UstawFiltr never refreshes this cache, and
        // UstawFiltrWSilniku tests this field, so whether the property has been read changes how a
        // new filter is spliced in.
        if (filtrDefinicji == null)
        {
          Int32 poczFiltrAll;
          Int32 poczFiltr;
          Int32 konFiltr;
          // Only the filter text is kept; the three positions are thrown away.
          filtrDefinicji = OdczytajFiltr(out poczFiltrAll, out poczFiltr, out konFiltr);
        }
        return filtrDefinicji;
      }
    }

    /// <summary>
    /// Filtr SQL aktualnie ustawiony
    /// </summary>
    public override String FiltrBiezacy_Silnik
    {
      get
      {
        Int32 poczFiltrAll;
        Int32 poczFiltr;
        Int32 konFiltr;
        // Not cached: every read parses the report's current query again, so it reflects filters
        // already written by UstawFiltr.
        return OdczytajFiltr(out poczFiltrAll, out poczFiltr, out konFiltr);
      }
    }

    /// <summary>
    /// Odczytuje filtr i pozycje w definicji raportu.
    /// </summary>
    /// <param name="poczFiltrAll">Pozycja poczatku slowa WHERE</param>
    /// <param name="poczFiltr">Pozycja poczatku filtra bez slowa WHERE</param>
    /// <param name="konFiltr">Pozycja konca filtra przed slowem GROUP, HAVING lub ORDER</param>
    /// <returns>Filtr sql odczytany z zapytania raportu</returns>
    [Localizable(false)]
    private String OdczytajFiltr(out Int32 poczFiltrAll, out Int32 poczFiltr, out Int32 konFiltr)
    {
      // Makes sure the report is logged on before its query text is read.
      if (!czyRepOpened)
        ZastosujDaneLogowaSqlIBazyDlaRaportuCrystal();

      // Prompts that still have no value are filled from the dynamic parameters (wymus false)
      // before the query text is read.
      WyczyscParametryDynamiczneIZmiennaObslugaNumeruKopii(false);
      String sqlQueryString = String.Empty;
      // Any failure while reading the query text is swallowed and leaves an empty string. An empty
      // string gives an empty filter with all three positions at -1.
      try
      {
        sqlQueryString = repCrystal.SQLQueryString;
      }
      catch { };
      Boolean czyJestWhere = false;
      poczFiltrAll = -1;
      poczFiltr = -1;
      konFiltr = -1;

      // Scanner state: one toggle for single quotes, one for double quotes, and the parenthesis
      // depth. Keywords are matched only outside both kinds of quote and at depth 0, so a WHERE
      // inside a subquery or a literal is ignored.
      Int32 koniec = sqlQueryString.Length;
      Int32 pos = -1;
      Boolean czywCudzyslowiu = false;
      Boolean czywWielkimCudzyslowiu = false;
      Int32 czyWSrodkuNawiasu = 0;

      do
      {
        // pos is advanced before it is used, so starting at -1 makes the scan begin at index 0;
        // the loop stops once pos reaches the text length.
        pos++;
        if (pos >= koniec)
          break;
        String ch = sqlQueryString.Substring(pos, 1);
        // Quote characters toggle their state. Parentheses change the depth only when they are
        // outside both kinds of quote.
        if (ch == "'")
          czywCudzyslowiu = !czywCudzyslowiu;
        else if (ch == "\"")
          czywWielkimCudzyslowiu = !czywWielkimCudzyslowiu;
        else if (ch == "(")
        {
          if (!czywCudzyslowiu && !czywWielkimCudzyslowiu)
            czyWSrodkuNawiasu++;
        }
        else if (ch == ")")
        {
          if (!czywCudzyslowiu && !czywWielkimCudzyslowiu)
            czyWSrodkuNawiasu--;
        }

        if (!czywCudzyslowiu && !czywWielkimCudzyslowiu)
          if (czyWSrodkuNawiasu == 0)
          {
            // An upper-cased copy is built at every top-level position, which makes keyword
            // matching case-insensitive without changing positions in the original text.
            String sqlQueryStringUpper = sqlQueryString.ToUpper();
            Int32 sqlQueryStringLength = sqlQueryStringUpper.Length;
            // The keyword must start at pos and be followed by at least one more character (strict
            // less-than), so a keyword that ends exactly at the end of the text is not matched.
            if (pos + " WHERE ".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, " WHERE ".Length) == " WHERE ")
            {
              // A WHERE records the keyword start, including its leading space, in poczFiltrAll
              // and the first filter character in poczFiltr, and scanning goes on. Example: in
              // SELECT a FROM t WHERE x=1, the space before WHERE is at 15, so poczFiltrAll is 15
              // and poczFiltr is 22.
              czyJestWhere = true;
              poczFiltrAll = pos;
              poczFiltr = pos + " WHERE ".Length;
            }
            else if ((pos + "\r\nWHERE ".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, "\r\nWHERE ".Length) == "\r\nWHERE ")
              || (pos + "  WHERE\r\n".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, " WHERE\r\n".Length) == " WHERE\r\n"))
            {
              // The line-break forms are handled the same way, with the filter starting right
              // after the keyword and its surrounding whitespace.
              czyJestWhere = true;
              poczFiltrAll = pos;
              poczFiltr = pos + "\r\nWHERE ".Length;
            }
            else if (pos + "\r\nWHERE\r\n".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, "\r\nWHERE\r\n".Length) == "\r\nWHERE\r\n")
            {
              czyJestWhere = true;
              poczFiltrAll = pos;
              poczFiltr = pos + "\r\nWHERE\r\n".Length;
            }
            else if (pos + " GROUP BY ".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, " GROUP BY ".Length) == " GROUP BY "
              || (pos + " GROUP BY\r\n".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, " GROUP BY\r\n".Length) == " GROUP BY\r\n")
              || (pos + "\r\nGROUP BY ".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, "\r\nGROUP BY ".Length) == "\r\nGROUP BY ")
              || (pos + "\r\nGROUP BY\r\n".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, "\r\nGROUP BY\r\n".Length) == "\r\nGROUP BY\r\n"))
            {
              // A top-level GROUP BY ends the filter just before the keyword. If no WHERE was
              // seen, the start positions collapse onto the same point, which gives an empty
              // filter and marks where a new WHERE would be inserted.
              konFiltr = pos - 1;
              if (poczFiltr == -1)
              {
                poczFiltr = konFiltr;
                poczFiltrAll = poczFiltr;
              }
              break;
            }
            else if (pos + " HAVING ".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, " HAVING ".Length) == " HAVING "
              || (pos + " HAVING\r\n".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, " HAVING\r\n".Length) == " HAVING\r\n")
              || (pos + "\r\nHAVING ".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, "\r\nHAVING ".Length) == "\r\nHAVING ")
              || (pos + "\r\nHAVING\r\n".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, "\r\nHAVING\r\n".Length) == "\r\nHAVING\r\n"))
            {
              // HAVING is treated exactly like GROUP BY.
              konFiltr = pos - 1;
              if (poczFiltr == -1)
              {
                poczFiltr = konFiltr;
                poczFiltrAll = poczFiltr;
              }
              break;
            }
            else if (pos + " ORDER BY ".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, " ORDER BY ".Length) == " ORDER BY "
              || (pos + " ORDER BY\r\n".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, " ORDER BY\r\n".Length) == " ORDER BY\r\n")
              || (pos + "\r\nORDER BY ".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, "\r\nORDER BY ".Length) == "\r\nORDER BY "))
              break;
            else if (pos + "\r\nORDER BY\r\n".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, "\r\nORDER BY\r\n".Length) == "\r\nORDER BY\r\n")
              break;
          }
      } while (true);

      // After the loop, pos is where the scan stopped (at a clause keyword or at the text length),
      // and konFiltr is set one position before it. Without a WHERE, both start positions take
      // that same value.
      konFiltr = pos - 1;
      if (poczFiltr == -1)
      {
        poczFiltr = konFiltr;
        poczFiltrAll = poczFiltr;
      }

      // Negative positions occur only for an empty query text. Otherwise the result is the text
      // from poczFiltr, with length konFiltr minus poczFiltr; a query with no WHERE gives an empty
      // string.
      if (poczFiltr < 0 || konFiltr < 0)
        return String.Empty;
      else
        return sqlQueryString.Substring(poczFiltr, konFiltr - poczFiltr);
    }

    /// <summary>
    /// Ustawia filtr dla silnika crystala - definicji raportu
    /// <para>Dodaje do istniejacej definicji poprzez dopisanie lub zastapienie.</para>
    /// </summary>
    /// <param name="filtrSQL">Filtr do ustawienia</param>
    /// <param name="dopisz">
    /// Informacja w jaki sposob ustawic filtr.
    /// <para>true - filtr zostanie zastosowany jako dopisanie do aktualnie obowiazujacego, przez co zab.</para>
    /// <para>false - filtr zostanie zastosowany w sposob zastapienia istniejacego</para></param>
    [Localizable(false)]
    public override void UstawFiltr(String filtrSQL, Boolean dopisz)
    {
      // Database names are first added to prefixed object names in the incoming filter; see
      // PobOpOdczytujNazweBazyWZapytaniuDlaOptimaIRaportow.
      String filtrPoprawkowy = ZmodyfikujFiltr(filtrSQL);
      Int32 poczFiltrAll, poczFiltr, konFiltr;
      OdczytajFiltr(out poczFiltrAll, out poczFiltr, out konFiltr); //odczytuje pozycje filtra: poczFiltrAll, poczFiltr, konFiltr

      if (!czyRepOpened)  //metoda musi byc uruchamiana ponownie po odczycie filtra
        ZastosujDaneLogowaSqlIBazyDlaRaportuCrystal();

      // The unchanged query is kept so that the key-list filter can later be spliced into the same
      // original text at the same positions.
      String sqlQueryStringOryginal = repCrystal.SQLQueryString;
      String sqlQueryString = sqlQueryStringOryginal;
      //ustawia nowy filtr
      sqlQueryString = UstawFiltrWSilniku(sqlQueryStringOryginal, filtrPoprawkowy, dopisz, poczFiltrAll, poczFiltr, konFiltr);
      // The query with the caller's filter. It is restored when the key-list query is too long or
      // fails on the server.
      String sqlQueryStringZFiltrem = sqlQueryString;

      #region Zastosowanie filtra poprawkowego
      //Gdy zapytanie z przeslanym filtrem nie daje sie wykonac, filtr jest zastepowany filtrem poprawkowym
      //zbudowanym z kluczy wydruku odczytanych zapytaniem o klucze
      Boolean zastosowanoFiltrPoprawkowy = false;
      String filtrPoprawkowySQLDoRaportu = String.Empty;
      Boolean czyStosowacFiltrPoprawkowy = false;
      // The fallback needs a non-empty filter and known key columns. A single-column key also
      // needs the main key column name, and the print must have a key query.
      if (!String.IsNullOrEmpty(filtrSQL) && (Wydruk.KolumnyKlucza != null))
      {
        //stosujemy tylko wtedy, gdy jeden klucz i jest dostepna informacja o nazwie kolumny lub gdy klucz jest wielokolumnowy
        if (((Wydruk.KolumnyKlucza.Length == 1) && (!String.IsNullOrEmpty(Wydruk.NazwaKolumnyKluczaGlownego))) || Wydruk.KolumnyKlucza.Length > 1)
        {
          //zapytanie musi zawierac informacje na temat kluczy
          if (!String.IsNullOrEmpty(Wydruk.ZapytanieOKlucze))
          {
            // In addition, each of the selection handling and the queue handling must be absent
            // (default selection type, no queue), unless a forced filter is present, which lifts
            // both conditions.
            if (((Wydruk.TypObslugiZaznaczen == default(TypObslugiZaznaczen)) || (!String.IsNullOrEmpty(Wydruk.FiltrWymuszany)))
              && ((Wydruk.TypObslugiKolejki == TypObslugiKolejki.BrakKolejki) || (!String.IsNullOrEmpty(Wydruk.FiltrWymuszany))))
              czyStosowacFiltrPoprawkowy = true;
          }
        }
      }
      if (czyStosowacFiltrPoprawkowy)
      {
        Boolean znalezionoKlucze = false;
        // The test query gets TOP 0 inserted after the first SELECT, so the server checks that it
        // runs without returning rows. Example: SELECT a FROM t becomes SELECT  TOP 0 a FROM t.
        String sqlKluczeWyjatek = sqlQueryString;
        //sprawdzenie, czy zapytanie z aktualnym filtrem daje sie wykonac
        Int32 topPos = sqlKluczeWyjatek.ToUpper().IndexOf("SELECT ");
        if (topPos >= 0)
          sqlKluczeWyjatek = sqlKluczeWyjatek.Substring(0, topPos + "SELECT ".Length) + " TOP 0 " + sqlKluczeWyjatek.Substring(topPos + "SELECT ".Length);
        // Any exception from the test run counts as failure, and only then is the key list built.
        try
        {
          OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery(sqlKluczeWyjatek, Wydruk.KluczeWBazieKonfig);
          znalezionoKlucze = true;
        }
        catch { }
        if (!znalezionoKlucze)
        {
          String filtrPoprawkowySQL = String.Empty;
          Int32 liczbaElementow = 0;
          if (Wydruk.KolumnyKlucza.Length == 1) //pojedynczy klucz
          {
            // The key query runs, and each row's first column becomes one entry of an IN list.
            // Strings are wrapped in apostrophes, with inner apostrophes doubled; other values are
            // written as they are. Example: keys 5 and 7 give Kol IN (5,7), and key O'K gives Kol
            // IN ('O''K').
            System.Data.DataTable kluczeZapytanie = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(Wydruk.ZapytanieOKlucze, Wydruk.KluczeWBazieKonfig);
            liczbaElementow = kluczeZapytanie.Rows.Count;
            if (liczbaElementow > 0)
            {
              filtrPoprawkowySQL = Wydruk.NazwaKolumnyKluczaGlownego + " IN (";
              Int32 licznik = 1;
              foreach (System.Data.DataRow wiersz in kluczeZapytanie.Rows)
              {
                Object wartosc = wiersz[0];
                if (wartosc is String)
                  filtrPoprawkowySQL += "'" + wartosc.ToString().Replace("'", "''") + "'";
                else
                  filtrPoprawkowySQL += wartosc;

                // Post-increment: a comma follows every entry except the last one.
                if ((licznik++) < liczbaElementow)
                  filtrPoprawkowySQL += ",";
              }
              filtrPoprawkowySQL += ")";
            }
          }
          else if (Wydruk.KolumnyKlucza.Length > 1) //wiele kluczy
          {
            // For a composite key, each row becomes a chain of column=value pairs joined by AND,
            // the rows are joined by OR, and the whole is wrapped in one pair of parentheses. Row
            // values are taken by position, in the order of KolumnyKlucza. Example: columns A,B
            // and rows (1,'x'),(2,'y') give (A=1 AND B='x' OR A=2 AND B='y').
            System.Data.DataTable kluczeZapytanie = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(Wydruk.ZapytanieOKlucze, Wydruk.KluczeWBazieKonfig);
            liczbaElementow = kluczeZapytanie.Rows.Count;
            if (liczbaElementow > 0)
            {
              filtrPoprawkowySQL = "(";
              Int32 iloscElementow = 0;
              foreach (System.Data.DataRow wiersz in kluczeZapytanie.Rows) //wiersze z kluczami
              {
                Int32 nrKoluny = 0;
                foreach (String kolInd in Wydruk.KolumnyKlucza) //liczba elementow klucza
                {
                  filtrPoprawkowySQL += kolInd + "=";
                  filtrPoprawkowySQL += (wiersz[nrKoluny] is String ? "'" + wiersz[nrKoluny].ToString().Replace("'", "''") + "'" : wiersz[nrKoluny]?.ToString());
                  if (nrKoluny < Wydruk.KolumnyKlucza.Length - 1)
                    filtrPoprawkowySQL += " AND ";
                  nrKoluny++;
                }
                if ((++iloscElementow) < liczbaElementow)
                  filtrPoprawkowySQL += " OR ";
              }
              filtrPoprawkowySQL += ")";
            }
          }
          // When the key query returns no rows, the always-false condition 0=1 is used, so the
          // report comes out empty rather than unfiltered.
          if (String.IsNullOrEmpty(filtrPoprawkowySQL))
            filtrPoprawkowySQL = "0=1";
          // An optional dynamic variable, looked up under its upper-case name, adds its non-empty
          // value as an extra condition after AND.
          DynamicVariable zmiennaFiltrPodstawowy = null;
          if (Wydruk.ZmienneDynamiczne != null && Wydruk.ZmienneDynamiczne.TryGetValue("DodatkowyFiltrPoprawkowy".ToUpper(), out zmiennaFiltrPodstawowy)
            && !String.IsNullOrEmpty(Convert.ToString(zmiennaFiltrPodstawowy.Value)))
            filtrPoprawkowySQL += " AND " + Convert.ToString(zmiennaFiltrPodstawowy.Value);
          // Database names are added to the combined key-list filter in the same way as to the
          // caller's filter.
          filtrPoprawkowySQL = PobOpOdczytujNazweBazyWZapytaniuDlaOptimaIRaportow(filtrPoprawkowySQL);
          filtrPoprawkowySQLDoRaportu = filtrPoprawkowySQL;
          // Spliced into the original query text at the positions read before any change, using
          // the same append or replace mode.
          sqlQueryString = UstawFiltrWSilniku(sqlQueryStringOryginal, filtrPoprawkowySQL, dopisz, poczFiltrAll, poczFiltr, konFiltr);
          //zapytanie z filtrem poprawkowym jest stosowane tylko wtedy, gdy nie przekracza 10 mln znakow i daje sie wykonac na serwerze SQL
          if (sqlQueryString.Length <= 10000000)
          {
            // The key-list query is test-run with TOP 0, just like the first one. If that run also
            // fails, the query with the caller's filter is kept.
            sqlKluczeWyjatek = sqlQueryString;
            topPos = sqlKluczeWyjatek.ToUpper().IndexOf("SELECT ");
            if (topPos >= 0)
              sqlKluczeWyjatek = sqlKluczeWyjatek.Substring(0, topPos + "SELECT ".Length) + " TOP 0 " + sqlKluczeWyjatek.Substring(topPos + "SELECT ".Length);
            try
            {
              OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery(sqlKluczeWyjatek, Wydruk.KluczeWBazieKonfig);
              zastosowanoFiltrPoprawkowy = true;
            }
            catch { sqlQueryString = sqlQueryStringZFiltrem; }
          }
          else //w przypadku filtra poprawkowego powyzej 10 milionow znakow stosujemy filtr przeslany
            sqlQueryString = sqlQueryStringZFiltrem;
        }
      }
      // The report variable holds the key-list filter text only when that filter was actually
      // applied; otherwise it is empty.
      if (!zastosowanoFiltrPoprawkowy)
        filtrPoprawkowySQLDoRaportu = String.Empty;
      // Both values are published as runtime-filter variables and parameters, so the report can
      // tell whether the key-list filter was used and what it was.
      Wydruk.UstawZmiennaIParametrDynamiczny("CzyZastosowanoFiltrPoprawkowy", zastosowanoFiltrPoprawkowy, DynamicVariableValueType.Boolean, DynamicVariableValueRange.RuntimeFilters);
      Wydruk.UstawZmiennaIParametrDynamiczny("FiltrPoprawkowy", filtrPoprawkowySQLDoRaportu, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
      #endregion
      // The query is written back to the report only here, at the end, whichever filter was
      // chosen.
      repCrystal.SQLQueryString = sqlQueryString;
    }

    /// <summary>
    /// Uzupelnia zapytanie SQL o filtr
    /// </summary>
    /// <param name="zapytanieOriginal">Zapytanie wejsciowe sql</param>
    /// <param name="filtrPoprawkowy">Filtr poprawkowy do uzupelnienia sql</param>
    /// <param name="dopisz">
    /// Informacja w jaki sposob ustawic filtr.
    /// <para>true - filtr zostanie zastosowany jako dopisanie do aktualnie obowiazujacego, przez co zab.</para>
    /// <para>false - filtr zostanie zastosowany w sposob zastapienia istniejacego</para></param>
    /// <param name="poczFiltrAll">Pozycja poczatku slowa WHERE</param>
    /// <param name="poczFiltr">Pozycja poczatku filtra bez slowa WHERE</param>
    /// <param name="konFiltr">Pozycja konca filtra przed slowem GROUP, HAVING lub ORDER</param>
    /// <returns>Zapytanie percyzujace wynik - filtr w oparciu o warunek WHERE</returns>
    [Localizable(false)]
    private String UstawFiltrWSilniku(String zapytanieOriginal, String filtrPoprawkowy, Boolean dopisz, Int32 poczFiltrAll, Int32 poczFiltr, Int32 konFiltr)
    {
      // Works only on the text and positions from OdczytajFiltr. Every branch requires
      // non-negative positions; otherwise the input is returned unchanged.
      String sqlQueryString = zapytanieOriginal;
      if (!String.IsNullOrEmpty(filtrPoprawkowy)) //dodaje filtr do zapytania
      {
        // Tests the cached field filled by FiltrDefinicji_Silnik, not the query passed in. If that
        // property was never read, the field is null and the no-WHERE branch is taken.
        if (!String.IsNullOrEmpty(filtrDefinicji)) //mamy juz WHERE, wiec trzeba uzupelnic
        {
          if (dopisz)
          {
            // Append mode: the new filter and the existing text from poczFiltr to konFiltr are
            // each wrapped in parentheses and joined with AND, the new filter first.
            if (poczFiltr >= 0 && konFiltr >= 0)
              sqlQueryString = sqlQueryString.Substring(0, poczFiltr) + " (" + filtrPoprawkowy + ") AND (" + sqlQueryString.Substring(poczFiltr, konFiltr - poczFiltr) + ")" + sqlQueryString.Substring(konFiltr);
          }
          else
          {
            // Replace mode keeps the WHERE keyword and swaps the text from poczFiltr to konFiltr
            // for the new filter.
            if (poczFiltr >= 0 && konFiltr >= 0)
              sqlQueryString = sqlQueryString.Substring(0, poczFiltr) + filtrPoprawkowy + sqlQueryString.Substring(konFiltr);
          }
        }
        else
        {
          // With no WHERE, a new WHERE clause with the filter in parentheses takes the place of
          // the single character at poczFiltr; the text then continues from the next position.
          if (poczFiltr >= 0 && konFiltr >= 0)
            sqlQueryString = sqlQueryString.Substring(0, poczFiltr) + " WHERE (" + filtrPoprawkowy + ")" + sqlQueryString.Substring(poczFiltr + 1);
        }
      }
      else //cofnij wszelkie zmiany - zastosowalismy filtr pusty
      {
        // An empty filter in replace mode removes everything from poczFiltrAll, the start of the
        // WHERE keyword, up to konFiltr. In append mode, or with no definition filter, an empty
        // filter leaves the query unchanged.
        if (!String.IsNullOrEmpty(filtrDefinicji) && !dopisz)
        {
          if (poczFiltr >= 0 && konFiltr >= 0)
            sqlQueryString = sqlQueryString.Substring(0, poczFiltrAll) + sqlQueryString.Substring(konFiltr);
        }
      }

      return sqlQueryString;
    }

    /// <summary>
    /// Zmodyfikowuje filtr wejsciowy tak, aby operowal na typowych kolumnach (bez aliasow)
    /// </summary>
    /// <param name="filtrSQL">Filtr wejsciowy</param>
    /// <returns>Zapytanie SQL z uwzglednionymi aliasami tabel</returns>
    private String ZmodyfikujFiltr(String filtrSQL)
    {
      String filtrPoprawkowy = filtrSQL;
      // The filter is passed on as is, apart from database names being added before prefixed
      // object names.
      filtrPoprawkowy = PobOpOdczytujNazweBazyWZapytaniuDlaOptimaIRaportow(filtrPoprawkowy);
      return filtrPoprawkowy;
    }

    /// <summary>
    /// Uzupelnia nazwy obiektow bazy w zapytaniu o nazwe bazy, odnajdywana na podstawie przedrostka nazwy
    /// </summary>
    /// <param name="zapytanieIn">Zapytanie z bazy</param>
    /// <returns>Zapytanie wynikowe z nazwami baz przy nazwach obiektow</returns>
    [Localizable(false)]
    private String PobOpOdczytujNazweBazyWZapytaniuDlaOptimaIRaportow(String zapytanieIn)
    {
      // Scans from left to right. The string grows whenever a name is qualified, which is why the
      // length is read again on every step.
      String zapytanieOut = zapytanieIn;
      Int32 pos = -1;
      Boolean czywCudzyslowiu = false;
      do
      {
        pos++;
        Int32 koniec = zapytanieOut.Length;
        if (pos >= koniec)
        {
          break;
        }
        String ch = zapytanieOut.Substring(pos, 1);
        // Only single quotes are tracked, so underscores inside string literals are left alone.
        if (ch == "'")
          czywCudzyslowiu = !czywCudzyslowiu;

        if (!czywCudzyslowiu)
        {
          // An underscore outside quotes marks a possible prefixed object name. The letters and
          // digits just before it form the prefix, and the name continues through letters, digits
          // and further underscores.
          if (ch == "_")
          {
            Int32 poczPoza = pos;

            Int32 cp1 = poczPoza;
            // Walks back over letters and digits to find where the name starts; cp1 ends on the
            // character before the name, or at -1 at the start of the text.
            do
            {
              cp1--;
            }
            while (cp1 >= 0 && Char.IsLetterOrDigit(zapytanieOut.Substring(cp1, 1), 0));
            // A name directly preceded by a dot is already qualified and is skipped; the scan then
            // goes on with the next character.
            if (cp1 >= 0)
              if (zapytanieOut.Substring(cp1, 1) == ".")  //nie zmieniamy tych przypadkow, gdzie nazwa jest juz kwalifikowana
                continue;

            Int32 poczStr = cp1 + 1;

            // Walks forward to the first character that is not a letter, digit or underscore, then
            // steps cp2 back to the name's last character.
            Int32 cp2 = poczPoza;
            do
            {
              cp2++;
            }
            while (cp2 < zapytanieOut.Length && (Char.IsLetterOrDigit(zapytanieOut.Substring(cp2, 1), 0) || (zapytanieOut.Substring(cp2, 1) == "_")));
            cp2--;
            // Example: in AB_Tab.X the underscore at index 2 gives the prefix AB and the name
            // AB_Tab, which spans indices 0 to 5.
            String prefix = zapytanieOut.Substring(poczStr, poczPoza - poczStr).ToUpper();
            Int32 koniecStr = cp2;

            // The upper-case prefix is looked up among entities of the central database info. An
            // unknown prefix, or an entity with an empty name, leaves the text unchanged and skips
            // past the name.
            DatabaseElementInfo zasobBazodanowy2 = (DatabaseElementInfo)OptimaContext.Instance.Data.DatabasesInfo[DatabaseType.Central].GetEntityByPrefix(prefix);
            if (zasobBazodanowy2 != null)
            {
              String temp = zasobBazodanowy2.Name;
              if (!String.IsNullOrEmpty(temp))
              {
                // Example: AB_Tab with entity name DB1 becomes "DB1"."AB_Tab", with both parts
                // wrapped in double quotes.
                zapytanieOut = zapytanieOut.Substring(0, poczStr) + "\"" + temp + "\"" + "." + "\"" + zapytanieOut.Substring(poczStr, koniecStr - poczStr + 1) + "\"" + zapytanieOut.Substring(koniecStr + 1);
                // pos is moved to the name's last character, shifted by the inserted text, so the
                // scan continues right after the name and its other underscores are not processed
                // again.
                pos = koniecStr + ("\"" + temp + "\"" + "." + "\"").Length;
              }
              else
                pos = koniecStr;
            }
            else
              pos = koniecStr;
          }
        }
      }
      while (true);
      return zapytanieOut;
    }

    /// <summary>
    /// Sortowanie w silniku definicji
    /// <para>zwraca dane sortowania aktualnie ustawione w silniku.</para>
    /// </summary>
    public override object SortowanieDefinicji_Silnik
    {
      get
      {
        // Cached on first read, like FiltrDefinicji_Silnik. UstawSortowaDomyslnie tests this field
        // to choose between replacing the sort and inserting a new ORDER BY.
        if (sqlOrderByDef == null)
        {
          Int32 poczOrderByAll;
          Int32 poczOrderBy;
          Int32 konOrderBy;
          sqlOrderByDef = OdczytajSortowanieDefinicji(out poczOrderByAll, out poczOrderBy, out konOrderBy);
        }
        return sqlOrderByDef;
      }
    }

    /// <summary>
    /// Wylicza zapytanie raportu z podanym sortowaniem
    /// </summary>
    /// <param name="sortowanie">Sortownieto ustawiania</param>
    /// <returns>Zapytanie SQL z ustawionym sortowaniem</returns>
    [Localizable(false)]
    private String UstawSortowaDomyslnie(String sortowanie)
    {
      Int32 poczOrderByAll;
      Int32 poczOrderBy;
      Int32 konOrderBy;
      // Reads the ORDER BY positions from the current query; the returned text is discarded. The
      // method returns the changed query text without writing it to the report.
      OdczytajSortowanieDefinicji(out poczOrderByAll, out poczOrderBy, out konOrderBy);
      if (!czyRepOpened)  //metoda musi byc uruchamiana ponownie po odczycie sortowania
        ZastosujDaneLogowaSqlIBazyDlaRaportuCrystal();

      String sqlQueryString = repCrystal.SQLQueryString;
      // A null or empty sort selects the removal branch below.
      String sortOrderByString = Convert.ToString(sortowanie);
      if (!String.IsNullOrEmpty(sortOrderByString))
      {
        if (!String.IsNullOrEmpty(sqlOrderByDef))
        {
          // When the definition has an ORDER BY, the text from poczOrderBy to konOrderBy is
          // replaced and the keyword is kept.
          if (poczOrderBy >= 0 && konOrderBy >= 0)
            sqlQueryString = sqlQueryString.Substring(0, poczOrderBy) + sortOrderByString + sqlQueryString.Substring(konOrderBy);
        }
        else
        {
          // Without one, poczOrderBy is the last index of the text, and ORDER BY with the sort
          // takes the place of that last character.
          if (poczOrderBy >= 0 && konOrderBy >= 0)
            sqlQueryString = sqlQueryString.Substring(0, poczOrderBy) + " ORDER BY " + sortOrderByString + sqlQueryString.Substring(poczOrderBy + 1);
        }
      }
      else
      {
        // An empty sort with a definition ORDER BY removes the text after the keyword up to
        // konOrderBy; the keyword itself stays.
        if (!String.IsNullOrEmpty(sqlOrderByDef) && poczOrderBy >= 0 && konOrderBy >= 0)
          sqlQueryString = sqlQueryString.Substring(0, poczOrderBy) + sqlQueryString.Substring(konOrderBy);
      }
      return sqlQueryString;
    }

    /// <summary>
    /// Pobiera biezace sortowanie definicji
    /// </summary>
    /// <returns>Biezace sortowanie definicji jako tekst</returns>
    public string PobierzBiezaceSortowanieDefinicji()
      => Convert.ToString(SortowanieBiezace_Silnik);

    /// <summary>
    /// Sortowanie biezace definicji - wykorzystujac sortowanie pobierane z silnika
    /// </summary>
    public override object SortowanieBiezace_Silnik
    {
      get
      {
        Int32 poczOrderByAll;
        Int32 poczOrderBy;
        Int32 konOrderBy;
        // Parsed again on every read, unlike the cached SortowanieDefinicji_Silnik.
        return OdczytajSortowanieDefinicji(out poczOrderByAll, out poczOrderBy, out konOrderBy);
      }
    }

    /// <summary>
    /// Odczytuje informacje o sortowaniu zdefiniowanym w silniku
    /// </summary>
    /// <param name="poczOrderByAll">Pozycja znalezionego slowa ORDER BY w SQL</param>
    /// <param name="poczOrderBy">Pozycja po slowie 'Order By'</param>
    /// <param name="konOrderBy">Koniec informacji o sortowaniu w zapytaniu sql</param>
    [Localizable(false)]
    private String OdczytajSortowanieDefinicji(out Int32 poczOrderByAll, out Int32 poczOrderBy, out Int32 konOrderBy)
    {
      // Here prompts are filled before the ready check, the reverse of the order used in
      // OdczytajFiltr; both steps use repCrystal.
      WyczyscParametryDynamiczneIZmiennaObslugaNumeruKopii(false);
      if (!czyRepOpened)
        ZastosujDaneLogowaSqlIBazyDlaRaportuCrystal();

      // Unlike OdczytajFiltr, a failure to read the query text is not caught here.
      String sqlQueryString = repCrystal.SQLQueryString;
      Boolean czyJestOrderBy = false;
      poczOrderByAll = -1;
      poczOrderBy = -1;
      konOrderBy = -1;

      Int32 koniec = sqlQueryString.Length;
      Int32 pos = -1;
      Boolean czywCudzyslowiu = false;
      Boolean czywWielkimCudzyslowiu = false;
      // Uses the same quote and parenthesis tracking as OdczytajFiltr, so an ORDER BY inside a
      // subquery or a literal is skipped.
      Int32 czyWSrodkuNawiasu = 0;
      do
      {
        pos++;
        if (pos >= koniec)
          break;

        String ch = sqlQueryString.Substring(pos, 1);
        if (ch == "'")
          czywCudzyslowiu = !czywCudzyslowiu;
        else if (ch == "\"")
          czywWielkimCudzyslowiu = !czywWielkimCudzyslowiu;
        else if (ch == "(")
        {
          if (!czywCudzyslowiu && !czywWielkimCudzyslowiu)
            czyWSrodkuNawiasu++;
        }
        else if (ch == ")")
        {
          if (!czywCudzyslowiu && !czywWielkimCudzyslowiu)
            czyWSrodkuNawiasu--;
        }

        if (!czywCudzyslowiu && !czywWielkimCudzyslowiu)
          if (czyWSrodkuNawiasu == 0)
          {
            String sqlQueryStringUpper = sqlQueryString.ToUpper();
            Int32 sqlQueryStringLength = sqlQueryStringUpper.Length;
            if (pos + " ORDER BY ".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, " ORDER BY ".Length) == " ORDER BY ")
            {
              // The first top-level ORDER BY stops the scan. poczOrderByAll is the keyword start
              // and poczOrderBy the first sort character. Example: in SELECT a FROM t ORDER BY a,
              // the keyword starts at 15 and the sort at 25.
              czyJestOrderBy = true;
              poczOrderByAll = pos;
              poczOrderBy = pos + " ORDER BY ".Length;
              break;
            }
            else if ((pos + "\r\nORDER BY ".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, "\r\nORDER BY ".Length) == "\r\nORDER BY ")
              || (pos + "  ORDER BY\r\n".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, " ORDER BY\r\n".Length) == " ORDER BY\r\n"))
            {
              // The line-break forms set the same two positions, with the sort starting right
              // after the keyword and its surrounding whitespace.
              czyJestOrderBy = true;
              poczOrderByAll = pos;
              poczOrderBy = pos + "\r\nORDER BY ".Length;
              break;
            }
            else if (pos + "\r\nORDER BY\r\n".Length < sqlQueryStringLength
              && sqlQueryStringUpper.Substring(pos, "\r\nORDER BY\r\n".Length) == "\r\nORDER BY\r\n")
            {
              czyJestOrderBy = true;
              poczOrderByAll = pos;
              poczOrderBy = pos + "\r\nORDER BY\r\n".Length;
              break;
            }
          }
      } while (true);

      // konOrderBy is never set inside the loop, so it always becomes the last index of the text.
      // Without an ORDER BY, both start positions take that index too, and the result is empty.
      if (konOrderBy == -1)
      {
        konOrderBy = koniec - 1;
        if (!czyJestOrderBy)
        {
          poczOrderBy = konOrderBy;
          poczOrderByAll = poczOrderBy;
        }
      }

      // An empty query text gives -1 positions and an empty result.
      if (poczOrderBy < 0 || konOrderBy < 0)
        return String.Empty;
      else
        return sqlQueryString.Substring(poczOrderBy, konOrderBy - poczOrderBy);
    }

    /// <summary>
    /// Wczytuje parametry dynamiczne definicji
    /// </summary>
    /// <returns>Kolekcja wczytanych parametrow dynamicznych z definicji silnika (parametry pytajace - uruchomienia)</returns>
    [Localizable(false)]
    public override IDictionary<String, DynamicParameter> WczytajParametryDynamiczne()
    {
      // Builds one dynamic parameter per main-report prompt from a text definition enclosed in the
      // @PAR ?@ and @? PAR@ markers.
      IDictionary<String, DynamicParameter> slownikParametrowDynamicznych = new Dictionary<String, DynamicParameter>();

      foreach (CRAXDRT.ParameterFieldDefinition p in repCrystal.ParameterFields)
      {
        // Only parameters of the main report, those with an empty ReportName, are taken; subreport
        // parameters are skipped.
        if (p.ReportName == String.Empty)
        {
          String carriageReturn = "@PAR ?@";
          String nr = p.ParameterFieldName; // nazwa parametru - prompt
          // A ??_NOGEN_ marker followed by the parameter name anywhere in the print's parameter
          // text suppresses generation. This is a case-insensitive substring test, so a marker for
          // a longer name that starts with this name also matches.
          if (!Wydruk.Parametry.ToUpper().Contains("??_NOGEN_" + nr.ToUpper()))
          {
            String tekstPromptu = p.Prompt;
            // An empty or missing prompt falls back to the parameter name. A trailing colon is
            // removed because one is always appended after the prompt.
            if (tekstPromptu == String.Empty || tekstPromptu == null)
              tekstPromptu = nr;

            Object defaultValue = null;
            if (p.IsDefaultValueSet)
              defaultValue = p.DefaultValue;

            if (tekstPromptu.Length >= 1 && tekstPromptu.Substring(tekstPromptu.Length - 1, 1) == ":")
              tekstPromptu = tekstPromptu.Substring(0, tekstPromptu.Length - 1);

            // Each type writes a format code, the name, the prompt and a colon, then its default.
            // Example: a number parameter Kwota with prompt Kwota: and default 2.5 gives @PAR
            // ?@n-14.4|Kwota|Kwota:2.5@? PAR@.
            switch (p.ValueType)
            {
              case CRAXDRT.CRFieldValueType.crStringField:
                carriageReturn += "S255|" + nr + "|" + tekstPromptu + ":";
                String res = String.Empty;
                if (defaultValue != null)
                  res = Convert.ToString(defaultValue);
                // The string default is wrapped in apostrophes; with no default this gives two
                // apostrophes with nothing between them.
                carriageReturn += "'" + res + "'";
                break;


              case CRAXDRT.CRFieldValueType.crBooleanField:
                carriageReturn += "X|" + nr + "|" + tekstPromptu + ":";
                String res1 = "0";
                if (defaultValue != null)
                  res1 = (Convert.ToBoolean(defaultValue)) ? "1" : "0";
                // Booleans default to 0 and become 1 only when the default value converts to true.
                carriageReturn += res1;
                break;

              case CRAXDRT.CRFieldValueType.crNumberField:
                carriageReturn += "n-14.4|" + nr + "|" + tekstPromptu + ":";
                String res3 = "0.0000";
                if (defaultValue != null)
                {
                  System.Globalization.CultureInfo enUS3 = new System.Globalization.CultureInfo("en-US");
                  // en-US formatting gives a dot as decimal separator whatever the machine
                  // culture. Without a default, the fixed text 0.0000 is used.
                  res3 = Convert.ToString(Convert.ToDecimal(defaultValue, enUS3), enUS3);
                }
                carriageReturn += res3;
                break;

              case CRAXDRT.CRFieldValueType.crCurrencyField:
                carriageReturn += "n-14.2|" + nr + "|" + tekstPromptu + ":";
                String res2 = "0.00";
                if (defaultValue != null)
                {
                  System.Globalization.CultureInfo enUS2 = new System.Globalization.CultureInfo("en-US");
                  // Currency uses the same en-US conversion; its format code and fixed fallback
                  // have two decimals.
                  res2 = Convert.ToString(Convert.ToDecimal(defaultValue, enUS2), enUS2);
                }
                carriageReturn += res2;
                break;


              case CRAXDRT.CRFieldValueType.crDateField:
              case CRAXDRT.CRFieldValueType.crDateTimeField:
                carriageReturn += "D17|" + nr + "|" + tekstPromptu + ":";
                String res004 = "{Today()}";
                // Convert.ToDateTime of null gives DateTime.MinValue, so a missing default selects
                // Today(); otherwise a Date formula is written with month, day and year in that
                // order.
                DateTime defaultValueDate_tmp = Convert.ToDateTime(defaultValue);
                if (defaultValueDate_tmp != DateTime.MinValue)
                  res004 = "{Date(" + defaultValueDate_tmp.Month.ToString() + ", " + defaultValueDate_tmp.Day.ToString() + ", " + defaultValueDate_tmp.Year.ToString() + ")}";
                carriageReturn += res004;
                break;
            }
            carriageReturn += "@? PAR@";
            DynamicParameter parametr2 = new DynamicParameter(carriageReturn);
            // Dictionary.Add throws if two prompts produce the same parameter name.
            slownikParametrowDynamicznych.Add(parametr2.Name, parametr2);
          }
        }
      }
      return slownikParametrowDynamicznych;
    }

    /// <summary>
    /// Ustawia parametry dynamiczne w silniku crystala
    /// </summary>
    /// <param name="wymus">Informacja, czy wymusic przeslanie parametrow dynamicznych rowniez dla parametrow, ktore maja juz ustawiona wartosc</param>
    private void WyczyscParametryDynamiczneIZmiennaObslugaNumeruKopii(Boolean wymus)
    {
      // Nothing is set when the print has no dynamic parameters.
      if (Wydruk.ParametryDynamiczne == null)
        return;

      foreach (CRAXDRT.ParameterFieldDefinition p in repCrystal.ParameterFields)
      {
        if (p.ReportName == String.Empty)
        {
          // With wymus false, only prompts that have no current value are filled.
          // PrzygotujSilnikDoPodgladuIDrukowania passes true, which overwrites every prompt.
          if (wymus || p.CurrentValue == null)
          {
            DynamicParameter dynamicParameter;
            // Dynamic parameters are looked up under the upper-case prompt name; prompts with no
            // matching entry are left as they are.
            String name = p.ParameterFieldName.ToUpper();
            switch (p.ValueType)
            {
              case CRAXDRT.CRFieldValueType.crStringField:
                if (Wydruk.ParametryDynamiczne.TryGetValue(name, out dynamicParameter))
                {
                  // String prompts get the code of a complex value, the legacy date form of a
                  // date, and the plain value otherwise.
                  if (dynamicParameter.ValueType == DynamicParameterValueType.Complex)
                    p.SetCurrentValue(Convert.ToString(dynamicParameter.ComplexValueCode), CRAXDRT.CRFieldValueType.crStringField);
                  else if (dynamicParameter.ValueType == DynamicParameterValueType.Date)
                    p.SetCurrentValue(Convert.ToString(dynamicParameter.DateTimeValue.ToLegacyDate()), CRAXDRT.CRFieldValueType.crStringField);
                  else
                    p.SetCurrentValue(Convert.ToString(dynamicParameter.Value), CRAXDRT.CRFieldValueType.crStringField);
                }
                break;

              case CRAXDRT.CRFieldValueType.crBooleanField:
                if (Wydruk.ParametryDynamiczne.TryGetValue(name, out dynamicParameter))
                {
                  p.SetCurrentValue(dynamicParameter.BooleanValue, CRAXDRT.CRFieldValueType.crBooleanField);
                }
                break;

              case CRAXDRT.CRFieldValueType.crNumberField:
                if (Wydruk.ParametryDynamiczne.TryGetValue(name, out dynamicParameter))
                {
                  // For number prompts, decimals are converted in en-US with empty meaning 0,
                  // dates use their legacy numeric form, booleans become 1 or 0, and complex
                  // values use their ID. Only InvalidCastException is caught, and it leaves the
                  // value at 0.
                  System.Globalization.CultureInfo enUS3 = new System.Globalization.CultureInfo("en-US");
                  Double resValue3 = 0;
                  if (dynamicParameter.ValueType == DynamicParameterValueType.DecimalNumber)
                  {
                    try
                    {
                      if (String.IsNullOrEmpty(Convert.ToString(dynamicParameter.Value)))
                        resValue3 = 0;
                      else
                        resValue3 = Convert.ToDouble(dynamicParameter.Value, enUS3);
                    }
                    catch (InvalidCastException) { }
                    p.SetCurrentValue(resValue3, CRAXDRT.CRFieldValueType.crNumberField);
                  }
                  else if (dynamicParameter.ValueType == DynamicParameterValueType.Date)
                  {
                    try
                    {
                      resValue3 = Convert.ToDouble(dynamicParameter.DateTimeValue.ToLegacyDate(), enUS3);
                    }
                    catch (InvalidCastException) { }
                    p.SetCurrentValue(resValue3, CRAXDRT.CRFieldValueType.crNumberField);
                  }
                  else if (dynamicParameter.ValueType == DynamicParameterValueType.Boolean)
                  {
                    try
                    {
                      resValue3 = (dynamicParameter.BooleanValue) ? 1 : 0;
                    }
                    catch (InvalidCastException) { }
                    p.SetCurrentValue(resValue3, CRAXDRT.CRFieldValueType.crNumberField);
                  }
                  else if (dynamicParameter.ValueType == DynamicParameterValueType.Complex)
                  {
                    try
                    {
                      resValue3 = Convert.ToInt32(dynamicParameter.ComplexValueID);
                    }
                    catch (InvalidCastException) { }
                    p.SetCurrentValue(resValue3, CRAXDRT.CRFieldValueType.crNumberField);
                  }
                  else
                  {
                    try
                    {
                      resValue3 = Convert.ToDouble(dynamicParameter.Value, enUS3);
                    }
                    catch (InvalidCastException) { }
                    p.SetCurrentValue(resValue3, CRAXDRT.CRFieldValueType.crNumberField);
                  }
                }
                break;

              case CRAXDRT.CRFieldValueType.crCurrencyField:
                if (Wydruk.ParametryDynamiczne.TryGetValue(name, out dynamicParameter))
                {
                  System.Globalization.CultureInfo enUS2 = new System.Globalization.CultureInfo("en-US");
                  Double resValue2 = 0;
                  try
                  {
                    // Currency prompts always convert the raw value in en-US; an
                    // InvalidCastException leaves 0.
                    resValue2 = Convert.ToDouble(dynamicParameter.Value, enUS2);
                  }
                  catch (InvalidCastException) { }
                  p.SetCurrentValue(resValue2, CRAXDRT.CRFieldValueType.crCurrencyField);
                }
                break;

              case CRAXDRT.CRFieldValueType.crDateField:
                if (Wydruk.ParametryDynamiczne.TryGetValue(name, out dynamicParameter))
                {
                  // Date values from 1800 to 1899 are replaced by dataDomyslnaNull, and later ones
                  // pass their date part. Earlier years and non-date parameters go through
                  // Convert.ToDateTime of the raw value. Example: year 1850 gives
                  // dataDomyslnaNull, year 1799 converts Value.
                  if (dynamicParameter.ValueType == DynamicParameterValueType.Date
                    && dynamicParameter.DateTimeValue.Year >= 1800)
                  {
                    if (dynamicParameter.DateTimeValue.Year < 1900)
                      p.SetCurrentValue(dataDomyslnaNull, CRAXDRT.CRFieldValueType.crDateField);
                    else
                      p.SetCurrentValue(dynamicParameter.DateTimeValue.Date, CRAXDRT.CRFieldValueType.crDateField);
                  }
                  else
                    p.SetCurrentValue(Convert.ToDateTime(dynamicParameter.Value), CRAXDRT.CRFieldValueType.crDateField);
                }
                break;

              case CRAXDRT.CRFieldValueType.crDateTimeField:
                if (Wydruk.ParametryDynamiczne.TryGetValue(name, out dynamicParameter))
                {
                  // DateTime prompts also accept values of type DateTime and keep the time part;
                  // the same 1800 and 1900 limits apply.
                  if ((dynamicParameter.ValueType == DynamicParameterValueType.Date || dynamicParameter.ValueType == DynamicParameterValueType.DateTime)
                    && dynamicParameter.DateTimeValue.Year >= 1800)
                  {
                    if (dynamicParameter.DateTimeValue.Year < 1900)
                      p.SetCurrentValue(dataDomyslnaNull, CRAXDRT.CRFieldValueType.crDateTimeField);
                    else
                      p.SetCurrentValue(dynamicParameter.DateTimeValue, CRAXDRT.CRFieldValueType.crDateTimeField);
                  }
                  else
                    p.SetCurrentValue(Convert.ToDateTime(dynamicParameter.Value), CRAXDRT.CRFieldValueType.crDateTimeField);
                }
                break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Ustawia zmienne dynamiczne i formuly w raporcie Crystal
    /// </summary>
    private void ZastosujZmienneDynamiczneIPolaZbiorcze()
    {
      // Skipped only when both the parameter and the variable collections are missing.
      if (Wydruk.ParametryDynamiczne == null && Wydruk.ZmienneDynamiczne == null)
        return;

      // Every formula of the main report is matched by upper-case name. A dynamic parameter takes
      // precedence over a variable with the same name.
      foreach (CRAXDRT.FormulaFieldDefinition f in repCrystal.FormulaFields)
      {
        String name = f.FormulaFieldName.ToUpper();
        DynamicParameter dynamicParameter;
        DynamicVariable dynamicVariable;
        if (Wydruk.ParametryDynamiczne != null && Wydruk.ParametryDynamiczne.TryGetValue(name, out dynamicParameter))
        {
          // Dates are turned into the integer from ClarionDateInt and written as an unquoted
          // formula.
          if (dynamicParameter.ValueType == DynamicParameterValueType.Date)
          {
            DynamicExpression wyr = new DynamicExpression(null);
            Int32 iData = wyr.ClarionDateInt(dynamicParameter.DateTimeValue.Date);
            UstawZmiennaIFormulaWRaporcieCrystal(f.FormulaFieldName, iData, false);
          }
          else
          {
            // Booleans become 1 or 0. Other non-complex values are quoted only when the parameter
            // type is Text.
            if (dynamicParameter.ValueType == DynamicParameterValueType.Boolean)
              UstawZmiennaIFormulaWRaporcieCrystal(f.FormulaFieldName, (dynamicParameter.BooleanValue) ? 1 : 0, false);
            else if (dynamicParameter.ValueType == DynamicParameterValueType.Complex)
            {
              // A complex value passes its code as quoted text only when CzyRes2 finds a ??_RES2_
              // marker for this name; otherwise its ID is written unquoted.
              if (CzyRes2(name))
                UstawZmiennaIFormulaWRaporcieCrystal(f.FormulaFieldName, dynamicParameter.ComplexValueCode, true);
              else
                UstawZmiennaIFormulaWRaporcieCrystal(f.FormulaFieldName, dynamicParameter.ComplexValueID, false);
            }
            else
              UstawZmiennaIFormulaWRaporcieCrystal(f.FormulaFieldName, dynamicParameter.Value, dynamicParameter.ValueType == DynamicParameterValueType.Text);
          }
        }
        else if (Wydruk.ZmienneDynamiczne != null && Wydruk.ZmienneDynamiczne.TryGetValue(f.FormulaFieldName.ToUpper(), out dynamicVariable))
        {
          if (dynamicVariable.ValueType == DynamicVariableValueType.Date)
          {
            DynamicExpression wyr = new DynamicExpression(null);
            Int32 iData = wyr.ClarionDateInt(dynamicVariable.DateTimeValue.Date);
            UstawZmiennaIFormulaWRaporcieCrystal(f.FormulaFieldName, iData, false);
          }
          else
          {
            // Variables follow the same rules, except that plain values are quoted when the
            // formula itself is a string formula, not according to the variable's type.
            if (dynamicVariable.ValueType == DynamicVariableValueType.Boolean)
              UstawZmiennaIFormulaWRaporcieCrystal(f.FormulaFieldName, (dynamicVariable.BooleanValue) ? 1 : 0, false);
            else if (dynamicVariable.ValueType == DynamicVariableValueType.Complex)
            {
              if (CzyRes2(name))
                UstawZmiennaIFormulaWRaporcieCrystal(f.FormulaFieldName, dynamicVariable.ComplexValueCode, true);
              else
                UstawZmiennaIFormulaWRaporcieCrystal(f.FormulaFieldName, dynamicVariable.ComplexValueID, false);
            }
            else
              UstawZmiennaIFormulaWRaporcieCrystal(f.FormulaFieldName, dynamicVariable.Value, f.ValueType == CRAXDRT.CRFieldValueType.crStringField);
          }
        }
      }
    }

    /// <summary>
    /// Odczytuje informacje, czy dla parametru w parametrach wydruku wskazano przekazywanie kodu wartosci zamiast identyfikatora.
    /// </summary>
    /// <param name="name">Nazwa parametru w poziomie operacji</param>
    [Localizable(false)]
    private Boolean CzyRes2(String name)
    {
      // The marker counts only when followed by the end of the text, CR, LF or a space, so
      // ??_RES2_ABC does not match a parameter named AB. Only the first occurrence is checked.
      // Example: text ??_RES2_AB with name AB: marker length 10, found at 0, end of text, so true.
      Boolean czyRes2 = false;
      String nazwaTrim = name.ToUpper();
      String paramTrim = Wydruk.Parametry.Trim().ToUpper();
      Int32 paramTrimLength = paramTrim.Length;
      Int32 metkaRes2Length = ("??_RES2_" + nazwaTrim).Length;
      Int32 pozMetkaRes2 = paramTrim.IndexOf("??_RES2_" + nazwaTrim);
      if (pozMetkaRes2 < 0)
        return czyRes2;
      if (pozMetkaRes2 + metkaRes2Length == paramTrimLength || ((pozMetkaRes2 + metkaRes2Length < paramTrimLength) && (paramTrim.Sub(pozMetkaRes2 + metkaRes2Length, 1) == "\r" || paramTrim.Sub(pozMetkaRes2 + metkaRes2Length, 1) == "\n" || paramTrim.Sub(pozMetkaRes2 + metkaRes2Length, 1) == " ")))
        czyRes2 = true;
      return czyRes2;
    }

    /// <summary>
    /// W raporcie Crystal odnajduje formule o zadanej nazwie i przypisuje do niej wartosc
    /// </summary>
    /// <param name="name">Nazwa poszukiwanej nazwy</param>
    /// <param name="value">Wartosc parametru</param>
    /// <param name="liczBezCz">Informacja, czy uzyc znaku apostrofu przy wysylaniu parametru do crystal</param>
    [Localizable(false)]
    private void UstawZmiennaIFormulaWRaporcieCrystal(String name, Object value, Boolean liczBezCz)
    {
      // Only the first formula whose name matches case-insensitively is set; if none matches,
      // nothing happens.
      String nameUpper = name.ToUpper();
      foreach (CRAXDRT.FormulaFieldDefinition formulaFielda in repCrystal.FormulaFields)
        if (formulaFielda.FormulaFieldName.ToUpper() == nameUpper)
        {
          // Apostrophes in the value become double quotes before the value is possibly wrapped in
          // apostrophes below.
          String wartoscStr = Convert.ToString(value).Replace("'", "\"");
          // The two date formulas get a date number. A value that converts to a date goes through
          // ClarionDateInt; otherwise it must already be an integer, or Convert.ToInt32 throws.
          if (nameUpper == "CDN_DATANAWYDRUKU" || nameUpper == "CDN_DATABIEZACA")
          {
            DynamicExpression wyr = new DynamicExpression(null);
            int iData;
            try
            {
              iData = wyr.ClarionDateInt(Convert.ToDateTime(wartoscStr));
            }
            catch (Exception)
            {
              iData = Convert.ToInt32(wartoscStr);
            }
            wartoscStr = Convert.ToString(iData);
          }
          // Text is quoted when the caller asks for it or when the formula is a string formula; CR
          // LF pairs become spaces first.
          if (liczBezCz || formulaFielda.ValueType == CRAXDRT.CRFieldValueType.crStringField)
          {
            wartoscStr = wartoscStr.Replace("\r\n", " ");
            wartoscStr = "'" + wartoscStr + "'";
          }
          // The converted value replaces the formula's text, so numbers end up as formula
          // literals.
          formulaFielda.Text = wartoscStr;
          break;
        }
    }

    /// <summary>
    /// Informacja, czy Landscape zwracany w tym wykonawcy wymaga uruchomienia silnika wydrukow.
    /// Implementacja zwraca true.
    /// </summary>
    public override Boolean CzyOdczytLandscapeWymagaUruchomieniaSilnika
    { get { return true; } }

    /// <summary>
    /// Odczytuje z zasobu czy raport ustawiony jest w formacie Landscape
    /// </summary>
    public override Boolean Landscape
    {
      get
      {
        // Reads the orientation of the open report, so repCrystal must exist when this property is
        // read.
        return (repCrystal.PaperOrientation == CRAXDRT.CRPaperOrientation.crLandscape);
      }
    }

    /// <summary>
    /// Ustawia drukarke i jej parametry na zasobach crystal
    /// </summary>
    public void UstawUrzadzenie()
    {
      // Nothing changes without a device. Only default-printer and other-printer devices are
      // applied; any other device type leaves the report's printer settings as they are.
      if (Urzadzenie == null)
        return;
      PrinterSettings ps = Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings;
      if ((Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaDomyslna) || (Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna))
      {
        // The printer is selected first, keeping the report layout. For the other-printer type,
        // orientation then follows the page settings. Margins, duplex and paper source are applied
        // last.
        UstawDaneDrukarkiWCRAXDRT(ps);
        if (Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna)
        {
          UstawDanePodstawoweDrukarkiWCRAXDRT(ps);
        }
        UstawMarginesWCRAXDRT(ps);
        UstawSposobDrukuDwustronnegoWCRAXDRT(ps);
        UstawZrodloPapieruWCRAXDRT(ps);
      }
    }

    /// <summary>
    /// Ustawienie drukarki na zasobach Crystala
    /// </summary>
    /// <param name="printerSettings">Ustawianie drukarki</param>
    private void UstawDaneDrukarkiWCRAXDRT(PrinterSettings printerSettings)
    {
      String nazwaDrukarki = printerSettings.PrinterName;
      String nazwaSterownika = String.Empty;
      String nazwaPortu = String.Empty;

      // Driver and port are looked up among local and connected print queues by full name; if no
      // queue matches, both stay empty strings.
      System.Printing.LocalPrintServer lps = new System.Printing.LocalPrintServer();
      System.Printing.PrintQueueCollection kolejkiDrukowania = lps.GetPrintQueues(new System.Printing.EnumeratedPrintQueueTypes[] { System.Printing.EnumeratedPrintQueueTypes.Local, System.Printing.EnumeratedPrintQueueTypes.Connections });
      foreach (System.Printing.PrintQueue kolDr in kolejkiDrukowania)
        if (kolDr.FullName == nazwaDrukarki)
        {
          nazwaSterownika = kolDr.QueueDriver.Name;
          nazwaPortu = kolDr.QueuePort.Name;
          break;
        }

      // Layout settings are saved before SelectPrinter and written back afterwards, so
      // orientation, margins, duplex and paper source end up as the report had them.
      CRAXDRT.CRPaperOrientation PaperOrientation = repCrystal.PaperOrientation;
      Int32 LeftMargin = repCrystal.LeftMargin;
      Int32 RightMargin = repCrystal.RightMargin;
      Int32 TopMargin = repCrystal.TopMargin;
      Int32 BottomMargin = repCrystal.BottomMargin;
      CRAXDRT.CRPrinterDuplexType PrinterDuplex = repCrystal.PrinterDuplex;
      CRAXDRT.CRPaperSource PaperSource = repCrystal.PaperSource;

      repCrystal.SelectPrinter(nazwaSterownika, nazwaDrukarki, nazwaPortu);

      repCrystal.PaperOrientation = PaperOrientation;
      repCrystal.LeftMargin = LeftMargin;
      repCrystal.RightMargin = RightMargin;
      repCrystal.TopMargin = TopMargin;
      repCrystal.BottomMargin = BottomMargin;
      repCrystal.PrinterDuplex = PrinterDuplex;
      repCrystal.PaperSource = PaperSource;
    }

    /// <summary>
    /// Ustawienie orientacji papieru
    /// </summary>
    /// <param name="printerSettings">Ustawienie drukarki</param>
    private void UstawDanePodstawoweDrukarkiWCRAXDRT(PrinterSettings printerSettings)
    {
      if (Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna)
      {
        // Landscape page settings give landscape; otherwise the report takes its default
        // orientation.
        if (printerSettings.DefaultPageSettings.Landscape)
          repCrystal.PaperOrientation = CRAXDRT.CRPaperOrientation.crLandscape;
        else
          repCrystal.PaperOrientation = CRAXDRT.CRPaperOrientation.crDefaultPaperOrientation;
      }
    }

    /// <summary>
    /// Ustawienie marginesow wydruku
    /// </summary>
    /// <param name="printerSettings">Ustawienia wydruku</param>
    private void UstawMarginesWCRAXDRT(PrinterSettings printerSettings)
    {
      Int32 poczatekX = -1;
      Int32 poczatekY = -1;
      // When both returned values are negative, the margins are left untouched. A single negative
      // value skips just that side.
      PobierzMarginesy(printerSettings, out poczatekX, out poczatekY);
      if (poczatekX < 0 && poczatekY < 0)
        return;

      Double ratio = 1.7637;
      // Example: poczatekX 100 gives 10 * 100 / 1.7637, about 566.99, rounded by Convert.ToInt32
      // to 567.
      Int32 currentPosX = Convert.ToInt32(10 * (1 / ratio) * poczatekX);
      if (poczatekX >= 0)
        repCrystal.LeftMargin = currentPosX;

      Int32 currentPosY = Convert.ToInt32(10 * (1 / ratio) * poczatekY);
      if (poczatekY >= 0)
        repCrystal.TopMargin = currentPosY;

      // The remaining steps run only for landscape pages.
      if (!printerSettings.DefaultPageSettings.Landscape)
        return;
      // Stops when ratio times the left value reaches the page's left margin while its right
      // margin is zero or less, or in the mirrored case. Example: 567 gives about 1000 against the
      // left margin. Otherwise right and bottom margins become 0, and left and top are set again.
      if ((ratio * currentPosX >= printerSettings.DefaultPageSettings.Margins.Left && 0 >= printerSettings.DefaultPageSettings.Margins.Right)
        || (0 >= printerSettings.DefaultPageSettings.Margins.Left && ratio * currentPosX >= printerSettings.DefaultPageSettings.Margins.Right))
        return;
      repCrystal.LeftMargin = currentPosX;
      repCrystal.RightMargin = 0;
      repCrystal.TopMargin = currentPosY;
      repCrystal.BottomMargin = 0;
    }

    /// <summary>
    /// Ustawia drukowanie dwustronne wydrukow
    /// </summary>
    /// <param name="printerSettings">Parametry drukarki</param>
    private void UstawSposobDrukuDwustronnegoWCRAXDRT(PrinterSettings printerSettings)
    {
      // Default leaves the report's duplex setting unchanged; Simplex, Horizontal and Vertical are
      // copied across.
      if (printerSettings.Duplex != Duplex.Default)
      {
        switch (printerSettings.Duplex)
        {
          case Duplex.Simplex:
            repCrystal.PrinterDuplex = CRAXDRT.CRPrinterDuplexType.crPRDPSimplex;
            break;
          case Duplex.Horizontal:
            repCrystal.PrinterDuplex = CRAXDRT.CRPrinterDuplexType.crPRDPHorizontal;
            break;
          case Duplex.Vertical:
            repCrystal.PrinterDuplex = CRAXDRT.CRPrinterDuplexType.crPRDPVertical;
            break;
        }
      }
    }

    /// <summary>
    /// Ustawienie zrodla papieru
    /// </summary>
    /// <param name="printerSettings">Ustawienie drukarki</param>
    private void UstawZrodloPapieruWCRAXDRT(PrinterSettings printerSettings)
    {
      // Paper source kinds without a case here, such as Custom, leave the report's paper source
      // unchanged.
      switch (printerSettings.DefaultPageSettings.PaperSource.Kind)
      {
        case PaperSourceKind.AutomaticFeed:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinAuto;
          break;
        case PaperSourceKind.Cassette:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinCassette;
          break;
        case PaperSourceKind.Envelope:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinEnvelope;
          break;
        case PaperSourceKind.FormSource:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinFormSource;
          break;
        case PaperSourceKind.LargeCapacity:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinLargeCapacity;
          break;
        case PaperSourceKind.LargeFormat:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinLargeFmt;
          break;
        case PaperSourceKind.Lower:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinLower;
          break;
        case PaperSourceKind.Manual:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinManual;
          break;
        case PaperSourceKind.Middle:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinMiddle;
          break;
        case PaperSourceKind.SmallFormat:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinSmallFmt;
          break;
        case PaperSourceKind.TractorFeed:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinTractor;
          break;
        case PaperSourceKind.Upper:
          repCrystal.PaperSource = CRAXDRT.CRPaperSource.crPRBinUpper;
          break;
      }
    }

    /// <summary>
    /// Informacja, czy wykonawca wydruku ma obsluge numeru kopii w definicji zdefiniowana w silniku.
    /// </summary>
    /// <returns>W przypadku silnika Crystal metoda zwraca true, jesli w definicji zdefinowano parametr CDN_NRKOPII lub formule o nazwie CDN_NRKOPII </returns>
    public override Boolean CzyObslugaNumeruKopiiWDefinicji()
    {
      // Main-report parameters are checked first, then all formulas. Names compare
      // case-insensitively against the copy-number variable name.
      Boolean czyObsluga = false;
      String nrKopiiUpper = Wydruk.WYDRUKI_NAZWA_ZMIENNEJ_NR_KOPII.ToUpper();
      foreach (CRAXDRT.ParameterFieldDefinition p in repCrystal.ParameterFields)
        if (p.ReportName == String.Empty)
          if (p.ParameterFieldName.ToUpper() == nrKopiiUpper)
          {
            czyObsluga = true;
            break;
          }

      //znaleziono parametr - nie trzeba szukac dalej
      if (czyObsluga)
        return czyObsluga;

      foreach (CRAXDRT.FormulaFieldDefinition fA in repCrystal.FormulaFields) //sprawdzenie formul o tej nazwie
        if (fA.FormulaFieldName.ToUpper() == nrKopiiUpper)
        {
          czyObsluga = true;
          break;
        }
      return czyObsluga;
    }

    /// <summary>
    /// Ustawia numer kopii wydruku - w definicji musi byc zdefiniowany parametr (prompt) o nazwie CDN_NRKOPII lub formula CDN_NRKOPII
    /// </summary>
    /// <param name="nrKopii">Informacja o numerze kopii</param>
    public override void UstawNrKopii(Int32 nrKopii)
    {
      // Only formulas are searched. When the definition has just a prompt with this name, this
      // call changes nothing.
      UstawZmiennaIFormulaWRaporcieCrystal(Wydruk.WYDRUKI_NAZWA_ZMIENNEJ_NR_KOPII, (object)nrKopii, false);
    }

    /// <summary>
    /// Pobiera typy aktywnego silnika wydrukow - formaty eksportu
    /// </summary>
    /// <returns>Lista typow aktywnych obslugiwanych przez silnik</returns>
    public override IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku
    {
      get
      {
        // HTML is mapped in PobierzFormatExportuDlaCrystal but is not offered here.
        // PortableDocFormatWithPassword is offered but has no case there, so it exports with the
        // default PDF type.
        List<UrzadzenieWydrukuFormatEksportu> formaty = new List<UrzadzenieWydrukuFormatEksportu>();
        formaty.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormat);
        formaty.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword);
        formaty.Add(UrzadzenieWydrukuFormatEksportu.Excel);
        formaty.Add(UrzadzenieWydrukuFormatEksportu.ExcelDataOnly);
        formaty.Add(UrzadzenieWydrukuFormatEksportu.WordForWindows);
        formaty.Add(UrzadzenieWydrukuFormatEksportu.CrystalReport);
        formaty.Add(UrzadzenieWydrukuFormatEksportu.RichText);
        formaty.Add(UrzadzenieWydrukuFormatEksportu.EditableRichText);
        return formaty;
      }
    }

    /// <summary>
    /// Tworzy obiekt tymczasowego pliku definicji
    /// </summary>
    /// <returns>Sciezka do tymczasowego pliku definicji</returns>
    public override String ObliczTymczasowyPlikDefinicji()
    {
      // The temporary file is registered for deletion as soon as it is created, so callers do not
      // remove it themselves.
      String nazwaTym = FileHelper.GetSafeTempFileName("rpt");
      WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(nazwaTym);
      return nazwaTym;
    }

    /// <summary>
    /// Uruchamia edycje definicji (crystal)
    /// </summary>
    /// <param name="printView">Informacja o formularzu (uruchomienie w klasie formularza)</param>
    /// <param name="parametryDodatkowe">Ewentualne parametry dodatkowe przekazywane przez silnik</param>
    /// <returns>Uruchomienie i edycja w Crystalu - zwraca null</returns>
    public override Object EdytujDefinicje(IPrintView printView, IDictionary<String, Object> parametryDodatkowe)
    {
      // Round trip: the definition is exported to a temporary file, edited in the editor, and
      // imported back from the same file once the editor call returns.
      String nazwaTymczasowyPlik = ObliczTymczasowyPlikDefinicji();
      Wydruk.EksportujDefinicjeDoPliku(Wydruk.Definicja, nazwaTymczasowyPlik);
      AnalizyWydrukiService.CreatePrintViewIfNeeded(printView).ShowCrystalEditor(nazwaTymczasowyPlik);
      Wydruk.ImportujDefinicjeZPliku(nazwaTymczasowyPlik);
      return null;
    }

    /// <summary>
    /// Uruchamia podglad wydruku
    /// </summary>
    /// <param name="printView">Informacja o formularzu (uruchomienie w klasie formularza)</param>
    /// <returns>Metoda zwraca sciezke do pliku zawierajacego wynik uruchomienia crystal - wyliczony plik wyjsciowy</returns>
    [Localizable(false)]
    public override object Podgladaj(IPrintView printView)
    {
      // Device, prompts and formulas are applied before either preview path.
      PrzygotujSilnikDoPodgladuIDrukowania();
      String nazwaPlikuWynikowegoDoPodgladu = null;

      Boolean czyNatywnaPrzegladarka = false;

      // The native-viewer setting is read only when no cascading PDF merge is requested. A missing
      // or unreadable setting falls back to the PDF preview.
      if (!Wydruk.PodgladNadwydrukuKaskadowegoZLaczeniemPDF)
        try { czyNatywnaPrzegladarka = OptimaContext.Instance.ConfigAccess.GetIntValue("PrzegladarkaCrystalNatywna") != 0; }
        catch { }

      if (czyNatywnaPrzegladarka)
      {
        //podglad w przegladarce silnika Crystal dla .NET na podstawie zapisanej kopii raportu
        String nazwaTymczasowyPlik = ObliczTymczasowyPlikDefinicji();
        // Native path: the report, with its tables relocated, is saved to a temporary file, which
        // a .NET engine instance opens with the same connection data, previews and stops. The
        // method then returns null.
        String connectionString = String.Empty;
        if (m_NT)
          connectionString = "provider=sqloledb;Data Source=" + m_svr + ";Initial Catalog=" + m_db + ";Integrated Security=SSPI";
        else
          connectionString = "provider=sqloledb;Data Source=" + m_svr + ";Initial Catalog=" + m_db + ";User Id=" + m_uid + ";Password=" + SecureStringHelper.ToInsecureString(m_pass) + ";Persistent Security Info=False;";

        SetTablesLocations(repCrystal.Database.Tables, connectionString);
        repCrystal.DiscardSavedData();
        // The copy is saved right after DiscardSavedData, with format argument 0.
        repCrystal.SaveAs(nazwaTymczasowyPlik, 0);

        WykonywaczWydrukuDedykowany_Crystal_NET_105 silnikOdczyt = null;
        try
        {
          // A failure to create the .NET engine is reported as a SilnikWydrukowNieObslugiwany
          // message with the original text.
          silnikOdczyt = new WykonywaczWydrukuDedykowany_Crystal_NET_105(Wydruk, WykonywaczWydruku);
        }
        catch (Exception ex)
        {
          throw new OptimaMessageException(OptimaMessageId.SilnikWydrukowNieObslugiwany, ex, new MessageParameter("Blad", ex.Message));
        }
        silnikOdczyt.UstawDanePolaczeniaZBaza(m_svr, m_db, m_NT, m_uid, m_pass);
        silnikOdczyt.UruchomSilnik(nazwaTymczasowyPlik);
        silnikOdczyt.Podgladaj(AnalizyWydrukiService.CreatePrintViewIfNeeded(printView));
        silnikOdczyt.ZatrzymajSilnik();
      }
      else
      {
        // PDF path: the report is exported to disk under a fresh temporary name with its extension
        // changed to .pdf.
        repCrystal.ExportOptions.FormatType = PobierzFormatExportuDlaCrystal(UrzadzenieWydrukuFormatEksportu.PortableDocFormat);
        repCrystal.ExportOptions.DestinationType = CRAXDRT.CRExportDestinationType.crEDTDiskFile;
        nazwaPlikuWynikowegoDoPodgladu = System.IO.Path.ChangeExtension(ObliczTymczasowyPlikDefinicji(), ".pdf");
        repCrystal.ExportOptions.DiskFileName = nazwaPlikuWynikowegoDoPodgladu;
        try
        {
          // A COMException with that one error code is ignored and the preview goes on; every
          // other exception propagates.
          repCrystal.Export(false);
        }
        catch (COMException ex)
        {
          if (ex.ErrorCode != -2147189152)
            throw;
        }
        catch (Exception)
        {
          throw;
        }
        // With cascading PDF merge, the file is not shown here; only its path is returned.
        if (!Wydruk.PodgladNadwydrukuKaskadowegoZLaczeniemPDF)
          WykonywaczWydruku.PodgladPlikuWynikowego(nazwaPlikuWynikowegoDoPodgladu);
      }
      return nazwaPlikuWynikowegoDoPodgladu;
    }

    /// <summary>
    /// Uruchamia drukowanie wydruku (Crystal)
    /// </summary>
    /// <param name="iloscKopii">Informacja o liczbie kopii</param>
    /// <returns>Metoda zwracana null, poniewaz to drukarka jest uchwytem do wydruku</returns>
    public override object Drukuj(Int32 iloscKopii)
    {
      PrzygotujSilnikDoPodgladuIDrukowania();
      PrinterSettings ps = Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings;
      // A page range is passed only for the other-printer type with SomePages. Otherwise null
      // bounds print all pages. Collation comes from the printer settings.
      if (Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna && ps.PrintRange == PrintRange.SomePages)
        repCrystal.PrintOut(false, iloscKopii, ps.Collate, ps.FromPage, ps.ToPage);
      else
        repCrystal.PrintOut(false, iloscKopii, ps.Collate, null, null);
      return null;
    }

    /// <summary>
    /// Eksportuj wydruk do pliku
    /// </summary>
    /// <param name="format">Format eksportu</param>
    /// <param name="plikWynikowy">Plik wynikowy</param>
    /// <returns>Metoda zwraca null jako wartosc niepotrzebna w silniku wydrukow</returns>
    public override object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, String plikWynikowy)
    {
      PrzygotujSilnikDoPodgladuIDrukowania();

      Boolean exportZrealizowany = false;
      // Excel data-only export with the native setting goes through a .NET engine instance on a
      // saved copy of the report; every other case exports directly through this engine.
      if (format == UrzadzenieWydrukuFormatEksportu.ExcelDataOnly)
      {
        // Unlike Podgladaj, the setting is read here without a try block, so a read failure
        // propagates.
        Boolean czyNatywnaPrzegladarka = OptimaContext.Instance.ConfigAccess.GetIntValue("PrzegladarkaCrystalNatywna") != 0;
        if (czyNatywnaPrzegladarka)
        {
          String nazwaTymczasowyPlik = ObliczTymczasowyPlikDefinicji();
          repCrystal.SaveAs(nazwaTymczasowyPlik, 0);

          WykonywaczWydrukuDedykowany_Crystal_NET_105 silnikOdczyt = new WykonywaczWydrukuDedykowany_Crystal_NET_105(Wydruk, WykonywaczWydruku);
          silnikOdczyt.Urzadzenie = Urzadzenie;
          silnikOdczyt.UstawDanePolaczeniaZBaza(m_svr, m_db, m_NT, m_uid, m_pass);
          silnikOdczyt.UruchomSilnik(nazwaTymczasowyPlik);
          silnikOdczyt.EksportujDoPliku(format, ref plikWynikowy);
          silnikOdczyt.ZatrzymajSilnik();
          exportZrealizowany = true;
        }
      }
      if (!exportZrealizowany)
      {
        repCrystal.ExportOptions.FormatType = PobierzFormatExportuDlaCrystal(format);
        repCrystal.ExportOptions.DestinationType = CRAXDRT.CRExportDestinationType.crEDTDiskFile;
        repCrystal.ExportOptions.DiskFileName = plikWynikowy;
        repCrystal.Export(false);
        // The method returns only after CzekajNaPlik has waited for the output file, with 30 as
        // its limit.
        AnalizyWydrukiService.CzekajNaPlik(plikWynikowy, 30, false);
      }
      return null;
    }

    /// <summary>
    /// Przygotowuje silnik do uruchomienia .Export lub .PrintOut
    /// </summary>
    private void PrzygotujSilnikDoPodgladuIDrukowania()
    {
      // Runs printer setup, then overwrites all prompts with wymus true, then sets formulas from
      // the parameters and variables.
      UstawUrzadzenie();
      WyczyscParametryDynamiczneIZmiennaObslugaNumeruKopii(true);
      ZastosujZmienneDynamiczneIPolaZbiorcze();
    }

    /// <summary>
    /// Pobiera typ formatu eksportu - implementacja numeru
    /// </summary>
    /// <param name="typFormatu">Typ formatu</param>
    /// <returns>Numer formatu eksportu dla implementacji crystal</returns>
    private CRAXDRT.CRExportFormatType PobierzFormatExportuDlaCrystal(UrzadzenieWydrukuFormatEksportu typFormatu)
    {
      // Formats without a case, for example PortableDocFormatWithPassword, fall back to PDF.
      CRAXDRT.CRExportFormatType crType = CRAXDRT.CRExportFormatType.crEFTPortableDocFormat;
      switch (typFormatu)
      {
        case UrzadzenieWydrukuFormatEksportu.PortableDocFormat:
          crType = CRAXDRT.CRExportFormatType.crEFTPortableDocFormat;
          break;
        case UrzadzenieWydrukuFormatEksportu.HTML:
          crType = CRAXDRT.CRExportFormatType.crEFTHTML40;
          break;
        case UrzadzenieWydrukuFormatEksportu.Excel:
          crType = CRAXDRT.CRExportFormatType.crEFTExcel97;
          break;
        case UrzadzenieWydrukuFormatEksportu.ExcelDataOnly:
          crType = CRAXDRT.CRExportFormatType.crEFTExcelDataOnly;
          break;
        case UrzadzenieWydrukuFormatEksportu.WordForWindows:
          crType = CRAXDRT.CRExportFormatType.crEFTWordForWindows;
          break;
        case UrzadzenieWydrukuFormatEksportu.CrystalReport:
          crType = CRAXDRT.CRExportFormatType.crEFTCrystalReport;
          break;
        case UrzadzenieWydrukuFormatEksportu.RichText:
          crType = CRAXDRT.CRExportFormatType.crEFTRichText;
          break;
        case UrzadzenieWydrukuFormatEksportu.EditableRichText:
          crType = CRAXDRT.CRExportFormatType.crEFTEditableRTF;
          break;
      }
      return crType;
    }
  }
}
