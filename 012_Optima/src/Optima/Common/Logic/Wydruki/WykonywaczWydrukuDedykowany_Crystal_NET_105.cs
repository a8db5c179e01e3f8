using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;

using log4net;
using Microsoft.Win32;

using CDNBase;

using Optima.Common.Helpers;
using Optima.Common.Exceptions;
using Optima.Common.Messages;
using Optima.Common.DataAccess.DataBase;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Services;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.eTeczki;
using Optima.Common.Logic.Wydruki;
using Optima.Printing.sPrint.Base;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

using OptimaContext = Optima.Common.Logic.OptimaContext;

#pragma warning disable IL2073

namespace Optima.Common.Logic.Wydruki
{
  /// <summary>
  /// Obsługa wydruków Crystal Reports .NET wersja 10.5
  /// </summary>
  public partial class WykonywaczWydrukuDedykowany_Crystal_NET_105 : IWykonywaczWydrukuDedykowany
  {
    /// <summary>
    /// Definicja wykonywanego wydruku
    /// </summary>
    /// <remarks>
    /// To pole umożliwia łatwy dostęp do szczegółów aktualnie uruchamianego wydruku 
    /// (parametry, filtry, standardowe zmienne dla wydruków, itp).
    /// </remarks>
    private Wydruk m_Wydruk;

    /// <summary>
    /// Referencja do klasy Wykonywacza Wydruku.
    /// </summary>
    private WykonywaczWydruku m_Wykonywacz;

    /// <summary>
    /// Czy używamy istniejącej definicji
    /// </summary>
    bool m_UzyjIstniejacejDefinicji;

    /// <summary>
    /// Ścieżka do wskazanego pliku definicji (przekazanego do UruchomSilnik(string))
    /// </summary>
    string m_SciezkaPlikuRaportu = string.Empty;

    /// <summary>
    /// Ścieżka do pliku definicji
    /// </summary>
    string m_SciezkaDefinicji = string.Empty;

    /// <summary>
    /// Obiekt typu Report Document, który jest używany do sterowania generowaniem wydruku oraz jego obsługą
    /// </summary>
    ReportDocument m_ReportDocument;

    /// <summary>
    /// Czy silnik wydruku został uruchomiony
    /// </summary>
    bool m_CzySilnikUruchomiony;

    /// <summary>
    /// Filtr definicji wydruku w silniku
    /// </summary>
    string m_FiltrDefinicji;

    /// <summary>
    /// Sortowanie definicji wydruku w silniku
    /// </summary>
    IList<PoleSortowaniaWydruku> m_SortowanieDefinicji;

    /// <summary>
    /// Nazwa serwera SQL
    /// </summary>
    private string m_Serwer;

    /// <summary>
    /// Nazwa bazy danych
    /// </summary>
    private string m_Baza;

    /// <summary>
    /// Czy połączenie z bazą danych używa autoryzacji NT
    /// </summary>
    private bool m_BazaNT;
    
    /// <summary>
    /// Login do bazy danych
    /// </summary>
    private string m_UserIdSqlServer;
    
    /// <summary>
    /// Hasło dostępu do SQL Serwera
    /// </summary>
    private System.Security.SecureString m_PasswordSqlServer;
    
    /// <summary>
    /// Ustawienia urządzenia drukującego.
    /// </summary>
    private UrzadzenieWydruku m_Urzadzenie = null;

    /// <summary>
    /// Wyświetla komunikat ostrzegawczy, jeśli wyświetlanie komunikatów jest włączone.
    /// </summary>
    /// <param name="msg"></param>
    void ShowConfigMessage(string msg)
    {
      if (m_showConfigMessages)
        OptimaContext.Instance.MessageShower.ShowMessage(MessageType.Warning, msg);
    }

    /// <summary>
    /// Czy wyświetlać komunikaty.
    /// </summary>
    private bool m_showConfigMessages = true;


    #region Deklaracja prywatna API

    /// <summary>
    /// Logger wydruków.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof(WykonywaczWydrukuDedykowany_Crystal_NET_105));

    /// <summary>
    /// Utwórza wpis w logu.
    /// </summary>
    /// <param name="_msg">Wiadomość do zalogowania.</param>
    private void Log([Localizable(false)] string _msg, LogInfoLevel a = LogInfoLevel.Message)
    {
      m_log4netHelper.Info(log, "WDCR105 " + _msg, a);
    }

    /// <summary>
    /// Utwórza wpis błędu w logu.
    /// </summary>
    /// <param name="_msg">Wiadomość do zalogowania.</param>
    private void LogError([Localizable(false)] string _msg, LogInfoLevel a = LogInfoLevel.Message)
    {
      m_log4netHelper.Error(log, "WDCR105 " + _msg, a);
    }

    /// <summary>
    /// Obiekt pomocniczy automatyzujący zrzut wartości parametrów procedur wydruków.
    /// </summary>
    private Optima.Common.Helpers.Log4netHelper m_log4netHelper;

    /// <summary>
    /// Inicjalizuje obiekt klasy <see cref="Log4netHelper"/>.
    /// wydruki crystal
    /// </summary>
    private void LogInit()
    {
      m_log4netHelper = WydrukiNarzedziaLogic.GetLog4netHelper(log);
    }
    
    #endregion
      
    /// <summary>
    /// Inicjuje klasę WykonywaczWydruku, wartości właściwości domyślnie nie są ustawione
    /// tzn. nie występuje podłączenie do bazy danych.
    /// </summary>
    public WykonywaczWydrukuDedykowany_Crystal_NET_105(Wydruk wydruk, WykonywaczWydruku wykonywacz)
    {
      m_Wydruk = wydruk;
      m_Wykonywacz = wykonywacz;
      m_Urzadzenie = null;
      m_CzySilnikUruchomiony = false;
      m_SciezkaDefinicji = string.Empty;
      m_DSNTworzony = false;
      m_DSNPrzywracany = false;
      m_KluczOdbcTworzony = false;
      LogInit();
    }
    
    #region Implementacja składowych interfejsu IWykonywaczWydrukuDedykowany

    /// <summary>
    /// Obiekt wydruku, który jest wykonywany
    /// </summary>
    public Wydruk Printout
    {
      get { return m_Wydruk; }
      set { m_Wydruk = value;  }
    }

    /// <summary>
    /// Ustawia dane połączenia z bazą danych używane w silniku wydruku.
    /// </summary>
    /// <param name="svr">Nazwa serwera SQL</param>
    /// <param name="db">Nazwa katalogu na serwerze SQL</param>
    /// <param name="uid">Nazwa użytkownika używana do podłączenia do serwera SQL</param>
    /// <param name="pass">Hasło przzypisane użytkownikowi</param>
    public void UstawDanePolaczeniaZBaza(string svr, string db, bool bNT, String uid, SecureString pass)
    {
      m_Serwer = svr;
      m_Baza = db;
      m_BazaNT = bNT;
      // With NT authentication the login is empty and the password is an empty SecureString, so
      // later conversions never meet a null password.
      if (!m_BazaNT)
      {
        m_UserIdSqlServer = uid;
        m_PasswordSqlServer = pass;
      }
      else
      {
        m_UserIdSqlServer = string.Empty;
        m_PasswordSqlServer = SecureStringHelper.ToSecureString(string.Empty);
      }
    }

    /// <summary>
    /// Zwraca czy silnik wydruku został uruchomiony
    /// </summary>
    public bool CzySilnikUruchomiony
    {
      get { return m_CzySilnikUruchomiony; }
    }

    /// <summary>
    /// Wariant inicjalizacji silnika wydruku, który w tym silniku nie wykonuje żadnej operacji.
    /// </summary>
    /// <param name="_logujDoBazy">Czy logować się do bazy danych.</param>
    public void UruchomSilnik(bool _logujDoBazy)
    {
    }

    /// <summary>
    /// Inicjalizuje silnik wydruku według wskazanego pliku definicji
    /// </summary>
    /// <remarks>
    /// Plik definicji nie jest automatycznie kasowany (w odróżnieniu od normalnej
    /// inicjalizacji przez pierwszy wariant metody UruchomSilnik) i musi być skasowany
    /// samodzielnie.
    /// </remarks>
    /// <param name="reportFile">Ścieżka do pliku definicji.</param>
    public void UruchomSilnik(string reportFile)
    {
      m_UzyjIstniejacejDefinicji = true;
      m_SciezkaPlikuRaportu = reportFile;
      UruchomSilnik();
    }

    /// <summary>
    /// Inicjalizuje silnik wydruku
    /// </summary>
    public void UruchomSilnik()
    {
      // przygotuj plik definicji do załadowania
      if (!m_UzyjIstniejacejDefinicji)
      {
        m_SciezkaDefinicji = PrzygotujPlikDef();
        m_Wydruk.EksportujDefinicjeDoPliku(m_SciezkaDefinicji);
      }
      else
      {
        m_SciezkaDefinicji = m_SciezkaPlikuRaportu;
      }

      try
      {
        m_ReportDocument = new ReportDocument();
      }
      catch (Exception ex)
      {
        throw new OptimaMessageException(
          OptimaMessageId.InvalidOperation,
          ex,
          new MessageParameter("Blad", ex.Message));
      }

      //załaduj definicję
      m_ReportDocument.FileName = m_SciezkaDefinicji;
      // Logon data is set before Load and applied to every table again in UstawPolaczenieZBaza,
      // because tables keep the connection stored in the file.
      m_ReportDocument.SetDatabaseLogon(m_UserIdSqlServer, //login
                                        SecureStringHelper.ToInsecureString(m_PasswordSqlServer),  //hasło
                                        m_Serwer, //nazwa serwera
                                        m_Baza); //nazwa bazy

      m_ReportDocument.Load(m_SciezkaDefinicji);

      // A definition passed in as a file keeps no filter or sort snapshot. FiltrDefinicji_Silnik
      // and SortowanieDefinicji_Silnik then return null.
      if (!m_UzyjIstniejacejDefinicji)
      {
        // filtr definicji
        m_FiltrDefinicji = FiltrDefinicji_Odczyt();

        // sortowanie ReportDocument
        m_SortowanieDefinicji = (IList<PoleSortowaniaWydruku>)SortowanieDefinicji_Odczyt();
      }

      // ustaw połączenie z bazą danych
      UstawPolaczenieZBaza();

      // The engine counts as started only when loading and connecting finished without an
      // exception.
      m_CzySilnikUruchomiony = true;
    }

    /// <summary>
    /// Ustawia informację połączeniową dla wszystkich tabel bazy danych w celu 
    /// prawidłowego skojarzenia danych definicji z aktualnie wybranym katalogiem
    /// bazy danych.
    /// </summary>
    private void UstawPolaczenieZBaza()
    {
      // Tables using an "ODBC (RDO)" connection keep a DSN name in ServerName. Only the first such
      // DSN found is prepared, and it is then used for every ODBC table.
      bool _bPolaczenieZGUID = false; // --> sprawdza, czy definicja jest połączona z bazą danych za pomocą serwera w GUID-zie
      m_DSN = string.Empty;

      // znajdź czy wystąpiło połączenie za pomocą serwera w GUID-zie
      Tables tabeles = m_ReportDocument.Database.Tables;
      foreach (CrystalDecisions.CrystalReports.Engine.Table aktualTabela in tabeles)
      {
        ConnectionInfo connInfo = aktualTabela.LogOnInfo.ConnectionInfo;
        string strDSN = ZnajdzDSN_TablicaCrystal(aktualTabela);

        // --> sprawdza, czy definicja jest połączona z bazą danych za pomocą serwera w GUID-zie
        if (strDSN != string.Empty)
        {
          // połączenie ODBC (RDO) za pomocą serwera w GUID-zie
          _bPolaczenieZGUID = true;
          m_DSN = strDSN;
          break; 
        }
      }

      // -------- tworzenie DSN i połączenie za pomocą serwera w GUID-zie ---------
      if (_bPolaczenieZGUID)
      {
        // A missing DSN is created and removed later. An existing one is overwritten and later
        // restored. UsunODBC relies on the flags set in each branch.
        m_ODBCManager = new ODBCManager();
        if (!m_ODBCManager.DSNExists(m_DSN))
        {
          m_ODBCManager.CreateDSN(m_DSN,
                                string.Empty,
                                m_Serwer, //nazwa serwera
                                "SQL Server",
                                m_BazaNT,
                                m_Baza);

          m_DSNTworzony = true;
          m_DSNPrzywracany = false;
          // Only when DSNExists had to create the ODBC branch is the whole branch removed in
          // cleanup.
          m_KluczOdbcTworzony = m_ODBCManager.ODBCKeyCreated;
        }
        else
        {
          m_ODBCManager.UpdateDSN(m_DSN,
                                string.Empty,
                                m_Serwer, //nazwa serwera
                                "SQL Server",
                                m_BazaNT,
                                m_Baza);

          m_DSNTworzony = false;
          m_DSNPrzywracany = true;
          m_KluczOdbcTworzony = false;
        }
      }


      //połączenie ze standardowym serwerem
      ConnectionInfo connInfoSQL = new ConnectionInfo();
      connInfoSQL.ServerName = this.m_Serwer;

      //połączenie za pomocą serwera w GUID-zie
      ConnectionInfo connInfoODBC = new ConnectionInfo(); 
      // For ODBC tables the server name must be the DSN, not the SQL server. Without a DSN this
      // stays empty and is unused.
      connInfoODBC.ServerName = m_DSN;

      connInfoSQL.DatabaseName = m_Baza;
      connInfoODBC.DatabaseName = m_Baza;
      if (m_BazaNT)
      {
        connInfoSQL.IntegratedSecurity = true;
        connInfoODBC.IntegratedSecurity = true;
      }
      else
      {
        string _passwordSqlServerInsecure = SecureStringHelper.ToInsecureString(m_PasswordSqlServer);
        connInfoSQL.IntegratedSecurity = false;
        connInfoSQL.UserID = m_UserIdSqlServer;
        connInfoSQL.Password = _passwordSqlServerInsecure;

        connInfoODBC.IntegratedSecurity = false;
        connInfoODBC.UserID = m_UserIdSqlServer;
        connInfoODBC.Password = _passwordSqlServerInsecure; 
      }

      // --------- raport -----------
      foreach (Table aktualTabela in tabeles)
      {
        TableLogOnInfo Logoninfo = aktualTabela.LogOnInfo;
        // Each table keeps its own kind of connection. Direct tables get the SQL server, and "ODBC
        // (RDO)" tables get the DSN.
        if (ZnajdzDSN_TablicaCrystal(aktualTabela) == string.Empty) 
          Logoninfo.ConnectionInfo = connInfoSQL;
        else // połączona ze źródłem ODBC
          Logoninfo.ConnectionInfo = connInfoODBC;

        aktualTabela.ApplyLogOnInfo(Logoninfo);
      }

      // A definition saved with data would otherwise show stale rows from the time it was saved.
      if (m_ReportDocument.HasSavedData)
      {
        m_ReportDocument.Refresh();
      }        
    }

    /// <summary>
    /// Sprawdza czy dana tablica jest tabelą wywoływaną za pośrednictwem połączenia ODBC (RDO) 
    /// używającego serwera w GUID-zie (starsze wersje wydruków lub eksporty tablic metodą F9).
    /// Zwraca nazwę serwera połączenia lub pusty ciąg.
    /// </summary>
    /// <param name="aktualTabela"></param>
    /// <returns></returns>
    private string ZnajdzDSN_TablicaCrystal(Table aktualTabela)
    {
      string strDSN = string.Empty;
      ConnectionInfo connInfo = aktualTabela.LogOnInfo.ConnectionInfo;
      foreach (NameValuePair2 nameValuePair in connInfo.Attributes.Collection)
      {
        // Only the first QE_DatabaseType attribute is inspected. Any other database type gives an
        // empty string, which means a direct connection.
        if (nameValuePair.Name.ToString() == "QE_DatabaseType")
        {
          if (nameValuePair.Value.ToString() == "ODBC (RDO)") // połączenie za pomocą serwera w GUID-zie
          {
            strDSN = connInfo.ServerName;
          }
          break; // pętla po atrybutach połączenia
        }
      }        // pętla po atrybutach połączenia

      return strDSN;
    }

    /// <summary>
    /// Usuwa ODBC z rejestru (na ile to możliwe, ponieważ nie można skasować roota).
    /// </summary>
    private void UsunODBC()
    {
      // Created and restored are exclusive, set by UstawPolaczenieZBaza. Each flag is cleared
      // after use, so a second call does nothing.
      if (m_DSNTworzony)
      {
        m_ODBCManager.RemoveDSN(m_DSN);
        m_DSNTworzony = false;

        if (m_KluczOdbcTworzony)
        {
          m_ODBCManager.RemoveODBCKey();
          m_KluczOdbcTworzony = false;
        }
      }
      else if (m_DSNPrzywracany)
      {
        m_ODBCManager.RestoreDSN(m_DSN);
        m_DSNPrzywracany = false;
      }    
    }

    /// <summary>
    /// Zatrzymuje silnik wydruku
    /// </summary>
    public void ZatrzymajSilnik()
    {
      if (m_ReportDocument != null)
      {
        // The document is closed before the registry cleanup. The definition file itself is
        // removed through the list it was added to in PrzygotujPlikDef, unless it was passed in by
        // the caller.
        m_ReportDocument.Close();
        m_ReportDocument = null;
      }
      m_SciezkaDefinicji = string.Empty;
      UsunODBC();
      m_CzySilnikUruchomiony = false;
    }

    /// <summary>
    /// Przygotowuje plik definicji wydruku, który będzie załadowany do silnika wydruku
    /// </summary>
    /// <returns>Ścieżka do utworzonego pliku</returns>
    private string PrzygotujPlikDef()
    {
      // The temporary file is registered for deletion right away, so it is cleaned up even if
      // loading fails.
      string _plik = FileHelper.GetSafeTempFileName("rpt");
      WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(_plik);

      return _plik;
    }

    /// <summary>
    /// Zwraca filtr definicji wydruku w języku filtrów silnika wydruku.
    /// </summary>
    public string FiltrDefinicji_Silnik
    {
      get { return m_FiltrDefinicji; }
    }

    /// <summary>
    /// Ustawia filtr na definicji wydruku, który jest wyrażony w języku filtrów
    /// silnika wydruku.
    /// </summary>
    /// <param name="filtrSQL">Filtr w języku SQL</param>
    /// <param name="dopisz">Jeśli true to filtr jest dopisywany do istniejącego,
    /// w przeciwnym przypadku filtr jest nadpisywany.</param>
    [Localizable(false)]
    public void UstawFiltr(string filtrSQL, bool dopisz)
    {
      // Empty SQL filter with dopisz keeps the definition's own filter. Without dopisz, "1=1"
      // removes all selection.
      if (!string.IsNullOrEmpty(filtrSQL))
      {
        if (!string.IsNullOrEmpty(m_FiltrDefinicji))
        {
          // The definition filter and the converted one are joined with AND, each in brackets so
          // OR inside either keeps its meaning.
          if (dopisz)
            m_ReportDocument.RecordSelectionFormula =
              "(" + m_FiltrDefinicji + ") AND " +
              "(" + FiltrSQL_NaCrystal(filtrSQL) + ")";
          else
            m_ReportDocument.RecordSelectionFormula = FiltrSQL_NaCrystal(filtrSQL);
        }
        else
          m_ReportDocument.RecordSelectionFormula = FiltrSQL_NaCrystal(filtrSQL);
      }
      else
      {
        if (dopisz)
          m_ReportDocument.RecordSelectionFormula = m_FiltrDefinicji;
        else
          m_ReportDocument.RecordSelectionFormula = "1=1";
      }
    }
    
    /// <summary>
    /// Zwraca aktualnie ustawiony filtr na definicji wydruku w języku filtrów silnika wydruku.
    /// </summary>
    public string FiltrBiezacy_Silnik
    {
      get { return FiltrDefinicji_Odczyt(); }
    }

    /// <summary>
    /// Zwraca filtr definicji wydruku w silniku
    /// </summary>
    private string FiltrDefinicji_Odczyt()
    {
      return m_ReportDocument.RecordSelectionFormula;
    }

    /// <summary>
    /// Funkcja ta konwertuje filtr w języku SQL na filtr Crystal.
    /// </summary>
    /// <remarks>
    /// Konwertowane są listy IN, wzorce LIKE, nazwy pól tabel, IS NULL,
    /// CONVERT(DATETIME, ...) oraz BETWEEN.
    /// </remarks>
    /// <param name="a">Filtr w języku SQL</param>
    /// <returns>Filtr w języku Crystal Reports</returns>
    private string FiltrSQL_NaCrystal(string a)
    {
      // The order of steps matters. IN lists are rewritten before table names are wrapped in
      // braces, LIKE wildcards are changed while only quotes mark text, and BETWEEN is last
      // because its AND must not be taken for a logical AND earlier.
      string result = a;

      result = FS_NC_ListaElementow(result);
      result = FS_NC_WildCard(result);
      result = FS_NC_Tabele(result);
      result = FS_NC_Null(result);
      result = FS_NC_Convert(result);
      result = FS_NC_Between(result);
    
      return result;
    }

    /// <summary>
    /// Konwersja IN na IN []
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    [Localizable(false)]
    private string FS_NC_ListaElementow(string a)
    {
      string result = a;
      DynamicExpressionManager m = new DynamicExpressionManager();

      string kw = string.Empty;
      while (true)
      {
        // Each match rewrites one list, for example "X IN (1,2)" to "X IN [1,2]". The loop repeats
        // until no form of the keyword remains outside quoted text.
        kw = " IN (";
        int iInPos = m.FindOutsideText(kw, result.ToUpper(), 0);
        if (iInPos < 0)
        {
          kw = " IN(";
          iInPos = m.FindOutsideText(kw, result.ToUpper(), 0);
          if (iInPos < 0)
          {
            kw = "\r\nIN(";
            iInPos = m.FindOutsideText(kw, result.ToUpper(), 0);
            if (iInPos < 0)
              break;
          }
        }

        int j = kw.Length;

        // The list ends at the first ")" after the keyword, so a value holding ")" or a nested
        // bracket ends the list early.
        int iPoczatekKlamerki = result.IndexOf(")", iInPos + j);
        result = result.Substring(0, iInPos) +
          " IN [" +
          result.Substring(iInPos + j, iPoczatekKlamerki - (iInPos + j)) +
          "]" + result.Substring(iPoczatekKlamerki + 1);
      }

      return result;
    }

    /// <summary>
    /// Konwersja ciągów
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    [Localizable(false)]
    private string FS_NC_WildCard(string a)
    {
      string result = a;

      int i = -1;
      bool bCudzyslow = false;
      bool bPoLike = false;
      while (true)
      {
        int n = result.Length;
        i++;
        if (i >= n) break;

        string ktoryZnak = result.Substring(i, 1);
        // Quotes toggle text mode. LIKE is recognised only outside quotes, and it stays active
        // until the pattern literal after it closes.
        if (ktoryZnak == "'")
        {
          bCudzyslow = !bCudzyslow;
          if (!bCudzyslow && bPoLike)
            bPoLike = false;

        }
        else if (bCudzyslow)
        {
          if (bPoLike)
          {
            // Inside a LIKE pattern, each SQL "%" becomes the Crystal "*", for example 'AB%' to
            // 'AB*'.
            if (ktoryZnak == "%")
            {
              if (i < n - 1 && result.Substring(i + 1) == "%")
                i++;
              else if (i < n - 1)
                result = result.Substring(0, i) + "*" + result.Substring(i + 1);
              else
                result = result.Substring(0, i) + "*";
            }
          }
        }
        else if (!bPoLike)
        {
          if (i <= n - 4)
          {
            // This also matches LIKE inside a longer word such as NOTLIKE, because no word
            // boundary is checked.
            if (result.Substring(i, 4).ToUpper() == "LIKE")
              bPoLike = true;
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Konwersja danych
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    [Localizable(false)]
    private string FS_NC_Tabele(string a)
    {
      string result = a;

      int i = -1;
      bool bCudzyslow = false;
      while (true)
      {
        int n = result.Length;
        i++;
        if (i >= n) break;

        string ktoryZnak = result.Substring(i, 1);
        if (ktoryZnak == "'")
          bCudzyslow = !bCudzyslow;
        else if (!bCudzyslow && ktoryZnak == "_")
        {
          int iPoPrefiksie = i;
          int j = iPoPrefiksie;
          do
          {
            j--;
          }
          while ((j >= 0) && char.IsLetterOrDigit(result.Substring(j, 1), 0));
          // A name already preceded by "." is qualified, so it is left unchanged.
          if ((j >= 0) &&
              (result.Substring(j, 1) == "."))
          {
            continue;
          }

          int k = j + 1;
          int k2 = iPoPrefiksie;
          do
          {
            k2++;
          } while ((k2 < result.Length) &&
              char.IsLetterOrDigit(result.Substring(k2, 1), 0));
          k2--;

          string PrefiksTabeli = result.Substring(
            k,
            iPoPrefiksie - k).ToUpper();
          // GetEntityByPrefix must return an entity. Its Name being empty leaves the column
          // untouched.
          DatabaseElementInfo ed = (DatabaseElementInfo)OptimaContext.Instance.Data.DatabasesInfo[DatabaseType.Company].GetEntityByPrefix(PrefiksTabeli);
          string NazwaTabeli = ed.Name;
          
          if (!string.IsNullOrEmpty(NazwaTabeli))
          {
            // For example, prefix ABC of table T turns ABC_Pole into {T.ABC_Pole}.
            result = result.Substring(0, k) + "{" +
              NazwaTabeli + "." + result.Substring(k, k2 - k + 1) + "}" +
              result.Substring(k2 + 1);
            // The scan jumps past the inserted text, so the same underscore is not found and
            // wrapped again.
            i = k2 + ("{" + NazwaTabeli + "}.").Length;
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Konwersja NULL
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    [Localizable(false)]
    private string FS_NC_Null(string a)
    {
      string result = a;
      DynamicExpressionManager m = new DynamicExpressionManager();
      bool bCudzyslow = false;
      int iLewySkraj = -1;

      while (true)
      {
        // "P IS NULL" becomes "IsNull(P )". The operand is found by walking left over quoted text
        // and balanced brackets until an unmatched "(" or a space at bracket depth zero.
        int iPraweWystapieniePhrase = m.FindOutsideText(" IS NULL", result.ToUpper(), 0);
        if (iPraweWystapieniePhrase < 0)
          break;

        iLewySkraj = iPraweWystapieniePhrase - 1;
        while ((iLewySkraj >= 0) && (result.Substring(iLewySkraj, 1) == " "))
        {
          iLewySkraj--;
        }
        int k = 0;
        bCudzyslow = false;
        while (iLewySkraj >= 0)
        {
          if (result.Substring(iLewySkraj, 1) == "'")
          {
            bCudzyslow = !bCudzyslow;
            iLewySkraj--;
          }
          else if (bCudzyslow)
          {
            iLewySkraj--;
          }
          else if (result.Substring(iLewySkraj, 1) == ")")
          {
            k++;
            iLewySkraj--;
          }
          else if (result.Substring(iLewySkraj, 1) == "(")
          {
            k--;
            if (k < 0)
              break;

            iLewySkraj--;
          }
          else if (result.Substring(iLewySkraj, 1) == " ")
          {
            if (k == 0)
              break;
            
            iLewySkraj--;
          }
          else
            iLewySkraj--;
        }
        // The copied operand keeps the character at the match position, a space, so the result is
        // "IsNull(P )".
        result = result.Substring(0, iLewySkraj + 1) + "IsNull(" +
            result.Substring(iLewySkraj + 1, iPraweWystapieniePhrase - iLewySkraj) + ")" +
            result.Substring(iPraweWystapieniePhrase + " IS NULL".Length);
      }

      return result;
    }

    /// <summary>
    /// Konwersja Convert (Datetime)
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    [Localizable(false)]
    private string FS_NC_Convert(string a)
    {
      string result = a;
      DynamicExpressionManager m = new DynamicExpressionManager();

      while (true)
      {
        // The date literal must be in the form yyyy-mm-dd. The year is read from characters 0-3,
        // the month from 5-6 and the day from 8-9, and any other layout throws from
        // Convert.ToInt32.
        int iPierwszeWystapienieFrazy =
          m.FindOutsideText("CONVERT(DATETIME, '", result.ToUpper(), 0);
        if (iPierwszeWystapienieFrazy < 0)
          break;

        int iPozycjaPoczatkowa = iPierwszeWystapienieFrazy;
        iPierwszeWystapienieFrazy +=
          "CONVERT(DATETIME, '".Length;

        // The search for the closing quote starts one character after the date begins, so an empty
        // literal '' is not taken as the end.
        int iCudzyslow =
          result.ToUpper().IndexOf("'", iPierwszeWystapienieFrazy + 1);
        if (iCudzyslow < 0)
          break;

        int iKlamerkaKoncowa =
          result.ToUpper().IndexOf(")", iCudzyslow);
        if (iKlamerkaKoncowa < 0)
          break;

        string strDate =
          result.Substring(iPierwszeWystapienieFrazy, iCudzyslow - iPierwszeWystapienieFrazy);
        int iRok = Convert.ToInt32(strDate.Substring(0, 4));
        // A leading zero is dropped, so "07" gives 7 and "12" gives 12. Everything from the quote
        // up to the first ")" is replaced by CDate(year,month,day, and that ")" is kept.
        int iMiesiac =
          (strDate.Substring(5, 1) == "0" ? Convert.ToInt32(strDate.Substring(6, 1))
            : Convert.ToInt32(strDate.Substring(5, 2)));
        int iDzien =
          (strDate.Substring(8, 1) == "0" ? Convert.ToInt32(strDate.Substring(9, 1))
            : Convert.ToInt32(strDate.Substring(8, 2)));

        result = result.Substring(0, iPozycjaPoczatkowa) +
          "CDate(" + iRok.ToString() + "," + iMiesiac.ToString() + "," + iDzien.ToString() +
          result.Substring(iKlamerkaKoncowa);
      }

      return result;
    }

    /// <summary>
    /// Konwersja Between
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    [Localizable(false)]
    private string FS_NC_Between(string a)
    {
      string result = a;
      DynamicExpressionManager m = new DynamicExpressionManager();

      while (true)
      {
        int iPrawyPoczatek = m.FindOutsideText(" BETWEEN ", result.ToUpper(), 0);
        if (iPrawyPoczatek < 0)
          break;

        // The first " AND " after BETWEEN is taken as its upper bound. "A BETWEEN 1 AND 5" becomes
        // "A IN 1 TO 5".
        int iPrawyKoniec = m.FindOutsideText(" AND ", result.ToUpper(), iPrawyPoczatek);
        if (iPrawyKoniec < 0)
          break;

        result = result.Substring(0, iPrawyPoczatek) +
          " IN " +
          result.Substring(iPrawyPoczatek + " BETWEEN ".Length,
            iPrawyKoniec - (iPrawyPoczatek + " BETWEEN ".Length)) +
          " TO " +
          result.Substring(iPrawyKoniec + " AND ".Length);
      }

      return result;
    }
    
    /// <summary>
    /// Typ sortowania wydruków - pole lub wyrażenie.
    /// </summary>
    public TypSortowaniaWydruku TypSortowania
    {
      get { return TypSortowaniaWydruku._PoleSortowaniaWydruku_; }
    }

    /// <summary>
    /// Zwraca sortowanie definicji wydruku w silniku
    /// </summary>
    /// <returns>Lista obecnego sortowania</returns>
    public object SortowanieDefinicji_Silnik
    {
      get { return m_SortowanieDefinicji; }
    }

    /// <summary>
    /// Ustawia sortowanie na definicji wydruku. 
    /// </summary>
    /// <param name="sortowanie">Lista pól sortowania (typu List&lt;PoleSortowaniaWydruku&gt;)</param>
    public void UstawSortowanie(object sortowanie)
    {
      // A null argument fails this type test too, so null is reported as an unsupported type.
      if (!(sortowanie is IList<PoleSortowaniaWydruku>))
      {
        throw new ArgumentException(Properties.Wydruki_Resources.Ten_silnik_wydruku_Crystal_NET_nie_obsługuje_sortowania_podanego_typu, "sortowanie");
      }
      if (sortowanie != null)
      {
        // These are the upper-case names of the fields already used for sorting. A field on this
        // list is never substituted into a freed slot.
        IList<string> _wykorzystaneSortowaniaDefinicji = new List<string>();
        for (int i = 0; i < m_ReportDocument.DataDefinition.SortFields.Count; i++)
        {
          _wykorzystaneSortowaniaDefinicji.Add(m_ReportDocument.DataDefinition.SortFields[i].Field.Name.ToUpper());
        }

        int j = 0;
        foreach (PoleSortowaniaWydruku pole in (IList<PoleSortowaniaWydruku>)sortowanie)
        {
          #region Sortowanie wg pola

          // Only the sort slots already in the definition are reused. Extra requested fields are
          // ignored because slots are never added.
          if (j >= m_ReportDocument.DataDefinition.SortFields.Count)
          {
            // przerwanie wszelkich dalszych sortowań
            return;
          }

          // wyszukanie pola wśród istniejących sortowań definicji
          int daneSortowIstniejacej = -1;
          for (int k = 0; k < m_ReportDocument.DataDefinition.SortFields.Count; k++)
          {
            if (m_ReportDocument.DataDefinition.SortFields[k].Field.Name.ToUpper() ==
              pole.Nazwa.ToUpper())
            {
              daneSortowIstniejacej = k;
              break;
            }
          }

          // Jeśli pole jest już na tej samej pozycji sortowania, ustawiany jest tylko kierunek
          if (daneSortowIstniejacej == j)
          {
            m_ReportDocument.DataDefinition.SortFields[j].SortDirection =
              (pole.Kierunek == PoleSortowaniaWydrukuKierunek.Asc ?
              CrystalDecisions.Shared.SortDirection.AscendingOrder :
              CrystalDecisions.Shared.SortDirection.DescendingOrder);
            j++;
          }
          else
          {
            // daneSortowIstniejacej > -1 jeśli pole jest zdefiniowane w obiekcie SortFields, 
            // ale nazwa pola niekoniecznie jest unikalna w tym obiekcie
            if( daneSortowIstniejacej >=0 )
            {
              bool bPodstawieniePolaSortowaniaRobiloPoprzedniaIteracja = false;
              for (int k = 0;
                k < m_ReportDocument.Database.Tables.Count;
                k++)
              {
                for (int k2 = 0;
                  k2 < m_ReportDocument.Database.Tables[k].Fields.Count;
                  k2++)
                {
                  if (!_wykorzystaneSortowaniaDefinicji.Contains(
                     m_ReportDocument.Database.Tables[k].Fields[k2].Name.
                     ToUpper()))
                  {
                    m_ReportDocument.DataDefinition.SortFields[daneSortowIstniejacej].Field =
                      (FieldDefinition)(m_ReportDocument.Database.Tables[k].Fields[k2]);

                    // zaktualizuj indeksy ponieważ sortowania mogą się przesunąć
                    _wykorzystaneSortowaniaDefinicji.Clear();
                    for (int x = 0; x < m_ReportDocument.DataDefinition.SortFields.Count; x++)
                    {
                      _wykorzystaneSortowaniaDefinicji.Add(m_ReportDocument.DataDefinition.SortFields[x].Field.Name.ToUpper());
                    }

                    bPodstawieniePolaSortowaniaRobiloPoprzedniaIteracja = true;
                    break;
                  }
                }

                if (bPodstawieniePolaSortowaniaRobiloPoprzedniaIteracja) break;
              }
            }

            // szukamy pola w definicji wydruków
            bool bZnalezionoPole = false;
            int iPrzeszukanaTabela = 0;
            int iPrzeszukanePolePoSortowaniu = 0;

            for (int k = 0;
              k < m_ReportDocument.Database.Tables.Count;
              k++)
            {
              for (int k2 = 0;
                k2 < m_ReportDocument.Database.Tables[k].Fields.Count;
                k2++)
              {
                if (m_ReportDocument.Database.Tables[k].
                  Fields[k2].Name.ToUpper() ==
                  pole.Nazwa.ToUpper())
                {
                  bZnalezionoPole = true;
                  iPrzeszukanaTabela = k;
                  iPrzeszukanePolePoSortowaniu = k2;
                  break;
                }
              }

              if (bZnalezionoPole) break;
            }

            // A requested field not found in any table is skipped, and j stays put, so the next
            // field goes into the same slot.
            if (bZnalezionoPole)
            {
              FieldDefinition fieldDef =
                m_ReportDocument.Database.Tables[iPrzeszukanaTabela].
                  Fields[iPrzeszukanePolePoSortowaniu];
              m_ReportDocument.DataDefinition.SortFields[j].Field = fieldDef;
              m_ReportDocument.DataDefinition.SortFields[j].SortDirection =
                (pole.Kierunek == PoleSortowaniaWydrukuKierunek.Asc ?
                CrystalDecisions.Shared.SortDirection.AscendingOrder :
                CrystalDecisions.Shared.SortDirection.DescendingOrder);

              j++;
            }
          }
          #endregion
        }
      }
    }

    /// <summary>
    /// Zwraca sortowanie definicji wydruku w silniku
    /// </summary>
    /// <returns>Lista obecnego sortowania</returns>
    public object SortowanieBiezace_Silnik
    {
      get { return SortowanieDefinicji_Odczyt(); }
    }

    /// <summary>
    /// Zwraca sortowanie definicji wydruku w silniku
    /// </summary>
    /// <returns>Lista obecnego sortowania</returns>
    private object SortowanieDefinicji_Odczyt()
    {
      // The sort is read back as field name plus direction. Anything other than descending counts
      // as ascending.
      IList<PoleSortowaniaWydruku> sortowaniaDefinicji = new List<PoleSortowaniaWydruku>();
      foreach (SortField sf in m_ReportDocument.DataDefinition.SortFields)
      {
        PoleSortowaniaWydruku ps = new PoleSortowaniaWydruku(sf.Field.Name,
          (sf.SortDirection == CrystalDecisions.Shared.SortDirection.DescendingOrder ?
            PoleSortowaniaWydrukuKierunek.Desc :
            PoleSortowaniaWydrukuKierunek.Asc)
          );
        sortowaniaDefinicji.Add(ps);
      }
      return sortowaniaDefinicji;
    }

    /// <summary>
    /// Zwraca słownik parametrów wydruku.
    /// </summary>
    [Localizable(false)]
    public IDictionary<string, DynamicParameter> WczytajParametryDynamiczne()
    {
      IDictionary<string, DynamicParameter> dynamicParameters =
       new Dictionary<string, DynamicParameter>();

      foreach (ParameterField parameter in m_ReportDocument.ParameterFields)
      {
        // Parameters with a ReportName belong to subreports and are skipped. Only main-report
        // parameters become dynamic parameters.
        if (parameter.ReportName != string.Empty)
          continue;

        // For example, a string parameter Klient with no prompt and no default gives "@PAR
        // ?@S255|Klient|Klient:''@? PAR@".
        string defText = "@PAR ?@";

        // NAZWA parametru - występuje w formule, np. {?soname} lub {short:?soname}
        string nazwaId = parameter.Name;

        // OPIS parametru - występuje na ekrancie przy podawaniu filtru na wydruk
        string opisParam = parameter.PromptText;
        // An empty or missing prompt falls back to the parameter name, so the user always sees a
        // label.
        if ((opisParam == string.Empty) || (opisParam == null))
          opisParam = nazwaId;

        object defaultValue = null;
        if (parameter.DefaultValues.Count > 0)
          defaultValue = (parameter.DefaultValues[0] as ParameterDiscreteValue)?.Value;

        switch (parameter.ParameterValueType)
        {
          case ParameterValueKind.StringParameter:
            defText = defText + "S255|" + nazwaId + "|" + opisParam + ":";
            string vstring = string.Empty;
            if (defaultValue != null)
              vstring = Convert.ToString(defaultValue);

            defText = defText + "'" + vstring + "'";

            break;
          case ParameterValueKind.BooleanParameter:
            defText = defText + "X|" + nazwaId + "|" + opisParam + ":";
            string vboolean = "0";
            if (defaultValue != null)
              vboolean = Convert.ToBoolean(defaultValue) ? "1" : "0";
            defText += vboolean;
            break;
          case ParameterValueKind.NumberParameter:
            defText = defText + "n-14.4|" + nazwaId + "|" + opisParam + ":";
            string vnumber = "0.0000";
            if (defaultValue != null)
            {
              // Numbers are written with a dot separator regardless of the user's culture, as the
              // parameter text expects, for example 12.5 and never 12,5.
              CultureInfo ci = new CultureInfo("en-US");
              vnumber = Convert.ToString(Convert.ToDecimal(defaultValue, ci), ci);
            }
            defText += vnumber;
            break;
          case ParameterValueKind.CurrencyParameter:
            defText = defText + "n-14.2|" + nazwaId + "|" + opisParam + ":";
            string vcurrency = "0.00";
            if (defaultValue != null)
            {
              CultureInfo ci = new CultureInfo("en-US");
              vcurrency = Convert.ToString(Convert.ToDecimal(defaultValue, ci), ci);
            }
            defText += vcurrency;
            break;
          case ParameterValueKind.DateParameter:
          case ParameterValueKind.DateTimeParameter:
            defText = defText + "D17|" + nazwaId + "|" + opisParam + ":";
            string vdate = "{Today()}";
            // A missing default converts to DateTime.MinValue and gives {Today()}. Otherwise the
            // order is month, day, year.
            DateTime d = Convert.ToDateTime(defaultValue);
            if (d != DateTime.MinValue)
              vdate = "{Date(" + d.Month.ToString() + ", " +
                d.Day.ToString() + ", " + d.Year.ToString() + ")}";
            defText += vdate;
            break;
        }
        defText = defText + "@? PAR@";
        DynamicParameter dynParam = new DynamicParameter(defText);
        // Dictionary.Add throws if two parameters produce the same name.
        dynamicParameters.Add(dynParam.Name, dynParam);
      }

      return dynamicParameters;
    }

    /// <summary>
    /// Wpisuje wartości parametrów wydruku do silnika
    /// </summary>
    private void UstawParametryDynamiczne()
    {
      foreach (ParameterField parameter in m_ReportDocument.ParameterFields)
      {
        if (parameter.ReportName != string.Empty)
          continue;

        string parameterNameUpper = parameter.Name.ToUpper();

        switch (parameter.ParameterValueType)
        {
          case ParameterValueKind.StringParameter:
            {
              // STRING
              DynamicParameter dParam;
              // The lookup key is the upper-case name, so parameters the printout does not define
              // are left without a value.
              if (!m_Wydruk.ParametryDynamiczne.TryGetValue(parameterNameUpper, out dParam))
                continue;

              if (dParam.ValueType == DynamicParameterValueType.Complex)
              {
                parameter.CurrentValues.AddValue(
                  Convert.ToString(dParam.ComplexValueCode));
              }
              else
              {
                parameter.CurrentValues.AddValue(
                  Convert.ToString(dParam.Value));
              }
              break;
            }
          case ParameterValueKind.BooleanParameter:
            {
              //LOGICAL
              DynamicParameter dParam;
              if (!m_Wydruk.ParametryDynamiczne.TryGetValue(parameterNameUpper, out dParam))
                continue;

              parameter.CurrentValues.AddValue(
                  dParam.BooleanValue);
              break;
            }
          case ParameterValueKind.NumberParameter:
            {
              // NUMBER
              DynamicParameter dParam;
              if (!m_Wydruk.ParametryDynamiczne.TryGetValue(parameterNameUpper, out dParam))
                continue;

              CultureInfo ci = new CultureInfo("en-US");
              double value = 0.0;
              // The number is built from the parameter's own type. A Date uses its legacy numeric
              // date, a Boolean becomes 1 or 0, and a Complex value uses its ID. When a conversion
              // throws InvalidCastException, 0 is passed.
              if (dParam.ValueType == DynamicParameterValueType.Date)
              {
                try
                {
                  value = Convert.ToDouble(dParam.DateTimeValue.ToLegacyDate(), ci);
                }
                catch (InvalidCastException)
                {
                }
              }
              else if (dParam.ValueType == DynamicParameterValueType.Boolean)
              {
                try
                {
                  value = dParam.BooleanValue ? 1 : 0;
                }
                catch (InvalidCastException)
                {
                }
              }
              else if (dParam.ValueType == DynamicParameterValueType.Complex)
              {
                try
                {
                  value = Convert.ToInt32(dParam.ComplexValueID);
                }
                catch (InvalidCastException)
                {
                }
              }
              else
              {
                try
                {
                  value = Convert.ToDouble(dParam.Value, ci);
                }
                catch (InvalidCastException)
                {
                }
              }

              parameter.CurrentValues.AddValue(value);
              break;
            }
          case ParameterValueKind.CurrencyParameter:
            {
              // CURRENCY
              DynamicParameter dParam;
              if (!m_Wydruk.ParametryDynamiczne.TryGetValue(parameterNameUpper, out dParam))
                continue;

              parameter.CurrentValues.AddValue(
                  Convert.ToDecimal(dParam.Value));
              break;
            }
          case ParameterValueKind.DateParameter:
            {
              DynamicParameter dParam;
              if (!m_Wydruk.ParametryDynamiczne.TryGetValue(parameterNameUpper, out dParam))
                continue;

              //DATE
              parameter.CurrentValues.AddValue(
                  dParam.DateTimeValue.Date);
              break;
            }
          case ParameterValueKind.DateTimeParameter:
            {

              // DATETIME
              DynamicParameter dParam;
              if (!m_Wydruk.ParametryDynamiczne.TryGetValue(parameterNameUpper, out dParam))
                continue;

              parameter.CurrentValues.AddValue(
                  dParam.DateTimeValue);
              break;
            }
        }
      }
    }

    /// <summary>
    /// Wpisuje wartości parametrów i zmiennych dynamicznych wydruku
    /// do odpowiednich pól formuł w silniku wydruku.
    /// </summary>
    private void UstawParametryDynamiczne159()
    {
      ReportObjects reportObjects = m_ReportDocument.ReportDefinition.ReportObjects;

      foreach (FormulaFieldDefinition formulaField in m_ReportDocument.DataDefinition.FormulaFields)
      {
        DynamicParameter dParam;
        string parameterNameUpper = formulaField.Name.ToUpper();
        DynamicVariable dVariable;

        // Parameters take precedence over dynamic variables with the same formula name.
        if ((m_Wydruk.ParametryDynamiczne != null) && (m_Wydruk.ParametryDynamiczne.TryGetValue(parameterNameUpper, out dParam)))
        {
          // znaleziony parametr - wypełnij go

          if (dParam.ValueType == DynamicParameterValueType.Date)
          {
            DynamicExpression de = new DynamicExpression(null);
            // Dates are written into formulas as Clarion day numbers, not as date literals.
            int clarionDate = de.ClarionDateInt(dParam.DateTimeValue.Date);
            UstawParametryDynamiczne159_WpisPole(formulaField.Name, clarionDate, false);
          }
          else if (dParam.ValueType == DynamicParameterValueType.Boolean)
          {
            UstawParametryDynamiczne159_WpisPole(formulaField.Name,
              dParam.BooleanValue ? 1 : 0, false);
          }
          else if (dParam.ValueType == DynamicParameterValueType.Complex)
          {
            // A Complex value declared with a ??_RES2_ reference is written as its code in quotes.
            // Otherwise it is written as its numeric ID.
            if (UstawParametryDynamiczne159_JestReferencja(parameterNameUpper))
            {
              UstawParametryDynamiczne159_WpisPole(formulaField.Name,
                dParam.ComplexValueCode, true);
            }
            else
            {
              UstawParametryDynamiczne159_WpisPole(formulaField.Name,
                dParam.ComplexValueID, false);
            }
          }
          else
          {
            UstawParametryDynamiczne159_WpisPole(formulaField.Name,
              dParam.Value, dParam.ValueType == DynamicParameterValueType.Text);
          }
        }
        else if ((m_Wydruk.ZmienneDynamiczne != null) &&
            (m_Wydruk.ZmienneDynamiczne.TryGetValue(formulaField.Name.ToUpper(), out dVariable)))
        {
          // znaleziona zmienna dynamiczna

          if (dVariable.ValueType == DynamicVariableValueType.Date)
          {
            DynamicExpression de = new DynamicExpression(null);
            int clarionDate = de.ClarionDateInt(dVariable.DateTimeValue.Date);
            UstawParametryDynamiczne159_WpisPole(formulaField.Name, clarionDate,
              false);
          }
          else if (dVariable.ValueType == DynamicVariableValueType.Boolean)
          {
            UstawParametryDynamiczne159_WpisPole(formulaField.Name,
              dVariable.BooleanValue ? 1 : 0, false);
          }
          else if (dVariable.ValueType == DynamicVariableValueType.Complex)
          {
            if (UstawParametryDynamiczne159_JestReferencja(parameterNameUpper))
            {
              UstawParametryDynamiczne159_WpisPole(formulaField.Name,
                dVariable.ComplexValueCode, true);
            }
            else
            {
              UstawParametryDynamiczne159_WpisPole(formulaField.Name,
                dVariable.ComplexValueID, false);
            }
          }
          else
          {
            // For variables, quoting follows the formula's own type, while for parameters it
            // follows the parameter's type.
            UstawParametryDynamiczne159_WpisPole(formulaField.Name,
              dVariable.Value, 
              formulaField.ValueType == FieldValueType.StringField);
          }
        }
      }
    }

    /// <summary>
    /// Metoda sprawdza, czy w parametrze obecna jest referencja do obiektu w bazie.
    /// </summary>
    /// <param name="parameterNameUpper"></param>
    /// <returns></returns>
    [Localizable(false)]
    private bool UstawParametryDynamiczne159_JestReferencja(string parameterNameUpper)
    {
      bool result = false;
      string refPar = "??_RES2_" + parameterNameUpper;
      string paramList = m_Wydruk.Parametry.Trim().ToUpper();
      int n = paramList.Length;
      int k = refPar.Length;
      // The name must be followed by the end of the text, CR, LF or a space, so ??_RES2_A does not
      // match ??_RES2_AB.
      int i = paramList.IndexOf("??_RES2_" + parameterNameUpper);
      
      if ((i >= 0) &&
          ((i + k == n) ||
          ((i + k < n) && ((paramList.Sub(i + k, 1) == "\r") ||
                            (paramList.Sub(i + k, 1) == "\n") ||
                            (paramList.Sub(i + k, 1) == " ")))))
      {
        result = true;
      }

      return result;
    }

    /// <summary>
    /// Wpisuje parametr dynamiczny do silnika wydruków.
    /// </summary>
    /// <param name="nazwa">Nazwa parametru</param>
    /// <param name="wartosc">Wartość parametru</param>
    /// <param name="typConvertToString">Jeśli true to wpisana wartość będzie
    /// konwertowana na string.</param>
    [Localizable(false)]
    private void UstawParametryDynamiczne159_WpisPole(string nazwa,
        object wartosc, bool typConvertToString
      )
    {
      string nazwaUpper = nazwa.ToUpper();
      foreach (FormulaFieldDefinition fd in m_ReportDocument.DataDefinition.FormulaFields)
      {
        if (fd.Name.ToUpper() == nazwaUpper)
        {
          // Single quotes in the value are changed to double quotes, so quoting the value later
          // cannot break the formula text.
          string formattedValue = Convert.ToString(wartosc).Replace("'", "\"");
          
          // These two date formulas accept either a date or a number that is already a Clarion
          // day. Only a failed date conversion falls back to the number.
          if ((nazwaUpper == "CDN_DATANAWYDRUKU") ||
            (nazwaUpper == "CDN_DATABIEZACA"))
          {
            DynamicExpression de = new DynamicExpression(null);
            int clarionDate;
            try
            {
                clarionDate = de.ClarionDateInt(Convert.ToDateTime(formattedValue));
            }
            catch (Exception)
            {
              clarionDate = Convert.ToInt32(formattedValue);
            }
            formattedValue = Convert.ToString(clarionDate);
          }

          // Text, and formulas of unknown type, are written as a quoted literal on one line.
          // Numbers are written as bare text.
          if ((typConvertToString) ||
            (fd.ValueType == FieldValueType.StringField) ||
            (fd.ValueType == FieldValueType.UnknownField))
          {
            formattedValue = formattedValue.Replace("\r\n", " ");
            formattedValue = "'" + formattedValue + "'";
          }

          fd.Text = formattedValue;
          break;
        }
      }
    }
    
    /// <summary>
    /// Urządzenie, na którym ma być wykonany wydruk (domyślnie jest to domyślna drukarka systemowa)
    /// </summary>
    public UrzadzenieWydruku Urzadzenie
    {
      get { return m_Urzadzenie; }
      // A copy is stored, so later changes to the caller's object do not change this printout's
      // device. A null value throws here.
      set { m_Urzadzenie = (UrzadzenieWydruku)value.Clone(); }
    }
    
    /// <summary>
    /// Zwraca czy odczyt orientacji landscape wymaga uruchomienia silnika wydruku.
    /// </summary>
    public bool CzyOdczytLandscapeWymagaUruchomieniaSilnika
    {
      get { return true; }
    }

    /// <summary>
    /// Okieśla orientację wydruku.
    /// TRUE - wydruk w orientacji poziomej
    /// FALSE - wydruk w orientacji pionowej
    /// </summary>
    public bool Landscape
    {
      get 
      {
        return m_ReportDocument.PrintOptions.PaperOrientation ==
          PaperOrientation.Landscape;
      }
    }

    /// <summary>
    /// Ustawia ustawienia specyficzne dla urządzenia wydrukowego.
    /// </summary>
    private void UstawUrzadzenie()
    {
      if (m_Urzadzenie != null)
      {
        System.Drawing.Printing.PrinterSettings ps = m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings;

        m_ReportDocument.PrintOptions.PrinterName = ps.PrinterName;

        // Orientation comes from the printer's settings only for the DrukarkaInna device type.
        // Other devices keep the definition's orientation.
        if (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna)
        {
          if (ps.DefaultPageSettings.Landscape)
            m_ReportDocument.PrintOptions.PaperOrientation = PaperOrientation.Landscape;
          else
            m_ReportDocument.PrintOptions.PaperOrientation = PaperOrientation.DefaultPaperOrientation;
        }

        bool wystapilaZmiana = false;
        CrystalDecisions.Shared.PageMargins pm = m_ReportDocument.PrintOptions.PageMargins;
        // Margins are scaled by 10 / 1.7637, so a printer margin of 100 gives 567. Only the left
        // and top margins are taken over.
        double scaleFactor = 1.7637;

        if (ps.DefaultPageSettings.Margins.Left >= 0)
        {
          pm.leftMargin = Convert.ToInt32((10 * (1 / scaleFactor)) * ps.DefaultPageSettings.Margins.Left);
          wystapilaZmiana = true;
        }
        if (ps.DefaultPageSettings.Margins.Top >= 0)
        {
          pm.topMargin = Convert.ToInt32((10 * (1 / scaleFactor)) * ps.DefaultPageSettings.Margins.Top);
          wystapilaZmiana = true;
        }

        if (wystapilaZmiana)
        {
          m_ReportDocument.PrintOptions.ApplyPageMargins(pm);
        }

        // A printer's Default duplex setting leaves the definition's own duplex unchanged.
        if (ps.Duplex != System.Drawing.Printing.Duplex.Default)
        {
          m_ReportDocument.PrintOptions.PrinterDuplex = ps.Duplex;
        }
      }
    }

    /// <summary>
    /// Zwraca czy ta definicja obsługuje uzyskanie zmiennej CDN_NrKopii w celu umieszczenia
    /// numeru aktualnej kopii na wydruku
    /// </summary>
    /// <returns></returns>
    [Localizable(false)]
    public bool CzyObslugaNumeruKopiiWDefinicji()
    {
      bool result = false;
      string nazwaNrKopii = "CDN_NrKopii".ToUpper();
      // Copy numbering is possible if the definition has a main-report parameter or a formula
      // named CDN_NrKopii, compared without case.
      foreach (ParameterField parameter in m_ReportDocument.ParameterFields)
      {
        if (parameter.ReportName != string.Empty)
          continue;

        if (parameter.Name.ToUpper() == nazwaNrKopii)
        {
          result = true;
          break;
        }
      }

      if (result)
        return result;

      foreach (FormulaFieldDefinition formulaField in m_ReportDocument.DataDefinition.FormulaFields)
      {
        if (formulaField.Name.ToUpper() == nazwaNrKopii)
        {
          result = true;
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// Pozwala ustawić numer kopii wydruku dla nadwydruku lub znaku wodnego kopii
    /// </summary>
    /// <param name="nrKopii"></param>
    public void UstawNrKopii(Int32 nrKopii)
    {
      // The number is written into the formula field. A CDN_NrKopii that exists only as a
      // parameter gets no value here.
      UstawParametryDynamiczne159_WpisPole("CDN_NrKopii", nrKopii, false);
    }

    /// <summary>
    /// Określa czy generator wydruku natywnie obsługuje eksport do formatu PDF
    /// </summary>
    public bool ObslugaNatywnegoEksportuDoPDF
    {
      get { return true; }
    }

    /// <summary>
    /// Zwraca listę obsługiwanych formatów eksportu wydruku
    /// </summary>
    public IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportuPliku
    {
      get
      {
        List<UrzadzenieWydrukuFormatEksportu> result = new List<UrzadzenieWydrukuFormatEksportu>();
        result.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormat);
        result.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword);
        result.Add(UrzadzenieWydrukuFormatEksportu.HTML);
        result.Add(UrzadzenieWydrukuFormatEksportu.Excel);
        result.Add(UrzadzenieWydrukuFormatEksportu.WordForWindows);
        result.Add(UrzadzenieWydrukuFormatEksportu.CrystalReport);
        result.Add(UrzadzenieWydrukuFormatEksportu.RichText);
        return result;
      }
    }


    /// <summary>
    /// Wykonuje edytor definicji desktopowego silnika wydruku
    /// </summary>
    /// <param name="printView">Obiekt wizualny dostarczający okno nadrzędne dla formularzy (dla klienta desktopowego = null).</param>
    /// <param name="parametryDodatkowe">Parametry dodatkowe operacji przekazane w postaci słownika "nazwa parametru - wartość parametru"</param>
    /// <returns>Obiekt oznaczający wynik wykonania, jeśli nie wiadomo co to ma być, powinien być to null</returns>
    public object EdytujDefinicje(IPrintView printView, IDictionary<string, object> parametryDodatkowe)
    {
      string plikDef = PrzygotujPlikDef();

      // The definition is exported, opened in the editor, and read back from the same file, so
      // edits in the editor replace the stored definition.
      m_Wydruk.EksportujDefinicjeDoPliku(plikDef);

      AnalizyWydrukiService.CreatePrintViewIfNeeded(printView).ShowCrystalEditor(plikDef);

      // załaduj plik na strone wydruków
      m_Wydruk.ImportujDefinicjeZPliku(plikDef);

      return null;
    }

    /// <summary>
    /// Podgląda wydruk na silniku wydruku.
    /// </summary>
    /// <param name="printView">Obiekt wizualny dostarczający okno nadrzędne dla formularzy (dla klienta desktopowego = null).</param>
    /// <returns>Obiekt oznaczający wynik wykonania, jeśli nie wiadomo co to ma być, powinien być to null.</returns>
    public object Podgladaj(IPrintView printView)
    {
      // Crystal Reports .NET
      if (!m_UzyjIstniejacejDefinicji)
      {
        // A definition taken from a file gets only its own parameters. Device settings and formula
        // values are applied only to the printout's own definition.
        UstawDefinicjeNaSilniku();
      }
      else
      {
        UstawParametryDynamiczne();
      }

      AnalizyWydrukiService.CreatePrintViewIfNeeded(printView).ShowCrystalPreview_NET(m_Wydruk, m_ReportDocument);

      return null;
    }


    /// <summary>
    /// Drukuje wydruk na silniku wydruku.
    /// </summary>
    /// <remarks>
    /// Tutaj jest drukowanie zwykłe w przeciwieństwie do wydruku kaskadowego
    /// </remarks>
    /// <param name="iloscKopii">Ilość kopii do wykonania.</param>
    /// <returns>Obiekt oznaczający wynik wykonania, jeśli nie wiadomo co to ma być, powinien być to null.</returns>
    public object Drukuj(int iloscKopii)
    {
      // Crystal Reports .NET
      UstawDefinicjeNaSilniku();

      // Collation off and page range 0 to 0 print all pages.
      m_ReportDocument.PrintToPrinter(iloscKopii/*liczba kopii*/,
        false/*zbiorczo*/,
        0/*od strony*/,
        0/*do strony*/);

      return null;

    }

    /// <summary>
    /// Eksporutuje wydruk do pliku na silniku wydruku.
    /// </summary>
    /// <param name="format">Format eksportu wydruku</param>
    /// <param name="plikDocelowy">Ścieżka do pliku wynikowego. W tej zmiennej jest zwracany faktyczny 
    /// plik, który był docelowy.</param>
    /// <returns>Obiekt oznaczający wynik wykonania, jeśli nie wiadomo co to ma być, powinien być to null.</returns>
    public object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, ref string plikDocelowy)
    {
      UstawDefinicjeNaSilniku();

      // .NET, plikDocelowy
      ExportFormatType expFormatType = UrzadzenieWydrukuFormatEksportu_NaExportFormatType(format);

      string plikEksportu = string.Empty;

      // sprawdzanie poprawności ścieżki w przypadku gdy ASP (jest temp na kliencie (RDP))
      if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0)
      {
        // wszystko ok - używana aplikacja desktopowa
        plikEksportu = plikDocelowy;
      }
      else 
      {
        //używana aplikacja hostowa
        if (!WydrukiNarzedziaLogic.GetUseDvc())
        {
          // ale nie jest używany dedykowany driver
          Log("SOA - zapis do pliku " + plikDocelowy, LogInfoLevel.AppInfo);
          plikEksportu = plikDocelowy;
        }
        else
        {
          // plik eksportu tworzony w folderze tymczasowym pod nazwą pliku docelowego
          string _plikWydruku = System.IO.Path.GetFileName(plikDocelowy);
          
          plikEksportu = Optima.Common.Helpers.FileHelper.GetSafeTempFileName();
		  
          // The temp file's name is swapped for the requested file name, keeping the temp folder.
          string _folderWydruku = System.IO.Path.GetFileName(plikEksportu);
          plikEksportu = plikEksportu.Substring(0, plikEksportu.Length - _folderWydruku.Length) + _plikWydruku;
          
          Log($"ASP, tempExpFile = {plikEksportu}");	  

          // If that name is already taken, a new subfolder is made, and a folder created this way
          // is deleted when the context is disposed.
          if (File.Exists(plikEksportu))
          {
            // ASP
            string _ts;
            bool _recreated;
            plikEksportu = WydrukiNarzedziaLogic.MakeFilePathUniqueByAddingSubfolder(plikEksportu, false, false, true, out _ts, out _recreated);
            if (_recreated)
            {
              OptimaContext.Instance.AddFolderToDeleteOnDispose(_ts);
            }
            Log($"ASP, tempExpFile ISTNIEJE - kreujemy folder TS; tempExpFile = {plikEksportu}");
          }
          // For any device except PlikEksp, the caller gets back the server path instead of its
          // own.
          if (m_Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.PlikEksp)
          {
            plikDocelowy = plikEksportu;
          }
        }
      }

      // sprawdź czy plik jest otwarty
      Exception ex;
      // An open target file would make the export fail, so the exception reported by the check is
      // thrown first.
      if (AnalizyWydrukiService.CzyPlikOtwarty(plikEksportu, out ex))
      {
        throw ex;
      }

      Log($"m_ReportDocument.ExportToDisk(expFormatType, plikEksportu) do pliku {plikEksportu}");

      m_ReportDocument.ExportToDisk(expFormatType, plikEksportu);
      if (System.IO.File.Exists(plikEksportu))
      {
        Log($"Po eksporcie: plik wynikowy {plikEksportu} istnieje");
      }
      else 
      {
        LogError($"Po eksporcie: plik wynikowy {plikEksportu} NIE ISTNIEJE");
      }
      if (format == UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword)
      {
        // Encryption and signing both wait up to 30 for the exported file to be released, as the
        // export may still hold it.
        if (!AnalizyWydrukiService.CzekajNaZamknietyPlik(plikEksportu, 30, false))
        {
          throw new InvalidOperationException(string.Format(Properties.Wydruki_Resources.Nie_udalo_sie_otworzyc_pliku_z_wydrukiem_do_zaszyfrowania, plikEksportu));
        }
        PdfEncrypter pdfEncrypter = new PdfEncrypter();
        pdfEncrypter.Encrypt(plikEksportu, Printout.PdfPassword);
      }
      if (m_Wydruk.Podpis)
      {
        if (!AnalizyWydrukiService.CzekajNaZamknietyPlik(plikEksportu, 30, false))
        {
          throw new InvalidOperationException(string.Format(Properties.Wydruki_Resources.Nie_udało_się_podpisać_pliku_z_wydrukiem_Nie_udało_się_otworzyć_pliku_z_wydrukiem, plikEksportu));
        }
        try
        {
          // The printout's stored thumbprint is used unless this is an eTeczka with no chosen
          // certificate and a default thumbprint set. In that case the user confirms or picks the
          // certificate.
          if (Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.eTeczka || m_Wydruk.m_OdciskCertyfikatu != null || eTeczkiNarzedzia.PodpisThumbprint == string.Empty)
          {
            FileDigitalSign.Sign(plikEksportu, ref m_Wydruk.m_OdciskCertyfikatu, format, null);
          }
          else
          {
            string _thumbprint = eTeczkiNarzedzia.PodpisThumbprint;
            PrintoutCertificateSelectionHelper _narzedzie = new PrintoutCertificateSelectionHelper(m_Wydruk);
            _thumbprint = _narzedzie.EnsureThumbprintChosen(_thumbprint);

            FileDigitalSign.Sign(plikEksportu, ref _thumbprint, format, null);
          }

          m_Wydruk.Podpisano = true;
          if (m_Wydruk.Podpisano) m_Wydruk.DataPodpisu = DateTime.Now;

        }
        catch (Exception exc)
        {
          // For eTeczka a failed signature is only logged and the export counts as done. For other
          // devices the error is passed on.
          if (Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka)
          {
            LogError("Nie udało się podpisać pliku z wydrukiem. " + exc.Message);
          }
          else
          {
            throw;
          }
        }
      }

      // When cascading PDFs are merged, the file stays on the server, and plikDocelowy points to
      // it for merging.
      if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0 &&
          m_Wydruk.NadwydrukKaskadowyLaczPDF)
      {
        // kaskadowe łączenie PDF
        plikDocelowy = plikEksportu;
        m_Wydruk.PrzeslanoPlikNaKlienta = false;
        Log($"Tryb ASP/Terminal, nadwydruk kaskadowy łączy PDF - nie przesyłamy pliku {plikEksportu} na klienta tylko dopisujemy do kolekcji do połączenia");
      }
      else
      {
        Log($"m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta) = {m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta}");

        // próbuj przesłać pliki na klienta
        // dla podwydruku wydruku kaskadowego nazwa pliku docelowego na kliencie musi być unikalna
        if ((m_Wydruk.PodwydrukWydrukuKaskadowego == true) && 
            (new WykonywaczWydrukuDedykowanyBase(m_Wydruk, m_Wykonywacz, m_Urzadzenie).CheckSendFileToLocalMachineOnAsp(m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta)))
        {
          Log($"Tryb ASP/Terminal, nadwydruk kaskadowy NIE łączy PDF - przesyłamy plik {plikEksportu} na klienta do pliku {plikDocelowy}");
          // A subprinting file in a cascade must not overwrite one already on the client, so a
          // suffix is added to the name.
          if (new RDPFileLib.RDPFile().FileExist(plikDocelowy))
          {
            plikDocelowy = WydrukiNarzedziaLogic.MakeFileNameUniqueByAddingSuffix(plikDocelowy, false);
            Log($"Plik docelowy na kliencie istnieje; dopisujemy TS do nazwy: {plikDocelowy}");
          }
          
        }
        m_Wydruk.PrzeslanoPlikNaKlienta = new WykonywaczWydrukuDedykowanyBase(m_Wydruk, m_Wykonywacz, m_Urzadzenie).SendFileToLocalMachineOnAsp(plikDocelowy, plikEksportu, m_Wydruk.NieWysylajPlikuWynikowegoNaKlienta);
        Log($"m_Wydruk.PrzeslanoPlikNaKlienta = {m_Wydruk.PrzeslanoPlikNaKlienta}, plikEksportu = {plikEksportu}, plikDocelowy = {plikDocelowy}");

        // When sending fails or is not wanted, the caller gets the server path, so plikDocelowy
        // always names an existing result.
        if (!m_Wydruk.PrzeslanoPlikNaKlienta) // plik pozostaje na serwerze
        {
          plikDocelowy = plikEksportu;
        }
      }
      return null;
    }

    /// <summary>
    /// Uruchamia proces wydruku. Wydruki tego silnika wymagają podania urządzenia wydruku,
    /// dlatego metoda zawsze zgłasza wyjątek.
    /// </summary>
    /// <returns>Obiekt oznaczający wynik wykonania, jeśli nie wiadomo co to ma być, powinien być to null.</returns>
    public object Uruchom()
    {
      // This engine needs a device, so callers must use Drukuj, Podgladaj or EksportujDoPliku
      // instead.
      throw new InvalidOperationException(Properties.Wydruki_Resources.Wydruki_typu_Crystal_nie_mogą_być_wykonywane_bez_podania_urządzenia);
    }
    

    /// <summary>
    /// Ustawia definicję na silniku wydruku.
    /// </summary>
    private void UstawDefinicjeNaSilniku()
    {
      // The device is set first, then report parameters, then formula fields. Each of these works
      // on the already loaded document.
      UstawUrzadzenie();
      UstawParametryDynamiczne();
      UstawParametryDynamiczne159();
    }

    
    /// <summary>
    /// Konwertuje wartość UrzadzenieWydrukuFormatEksportu na ExportFormatType
    /// silnika Crystal Reports.
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    private ExportFormatType UrzadzenieWydrukuFormatEksportu_NaExportFormatType(UrzadzenieWydrukuFormatEksportu a)
    {
      // Formats without a case here give NoFormat.
      ExportFormatType result = ExportFormatType.NoFormat;
      switch (a)
      {
        // A password-protected PDF is exported as a plain PDF and encrypted afterwards in
        // EksportujDoPliku.
        case UrzadzenieWydrukuFormatEksportu.PortableDocFormat: result = ExportFormatType.PortableDocFormat; break;
        case UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword: result = ExportFormatType.PortableDocFormat; break;
        case UrzadzenieWydrukuFormatEksportu.HTML: result = ExportFormatType.HTML32; break;
        case UrzadzenieWydrukuFormatEksportu.Excel: result = ExportFormatType.Excel; break;
        case UrzadzenieWydrukuFormatEksportu.ExcelDataOnly: result = ExportFormatType.ExcelRecord; break;
        case UrzadzenieWydrukuFormatEksportu.WordForWindows: result = ExportFormatType.WordForWindows; break;
        case UrzadzenieWydrukuFormatEksportu.CrystalReport: result = ExportFormatType.CrystalReport; break;
        case UrzadzenieWydrukuFormatEksportu.RichText: result = ExportFormatType.RichText; break;
      }
      return result;
    }

    #endregion implementacja składowych interfejsu IWykonywaczWydrukuDedykowany
  }
}
