/*
 * Gathers the operations behind the SOA Windows service and its automats: checks on automat rows
 * in CDN.CrmAutomatyWind, propagation of an operator's new password to the automat table, the
 * Konfig and Sync tables and every database listed in cdn.Bazy, detection of whether an operator
 * is referenced anywhere by these, and the service state shown in the configurator. Each instance
 * holds the OptimaContext it queries through and one WindowsServiceHelper for the SOA service,
 * both fixed by the constructor. Service state combines what the local helper reports with two
 * config values, a machine name and a heartbeat timestamp, that ZmienStanUslugi writes and
 * ServiceIsRunning_FromConfigData reads back. Static members build the executable and config file
 * names and the shared config folder.
 */
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.log4netExtensions;
using Optima.Common.Logic.Properties;
using Optima.ERP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using log4net;
using Optima.Common.Logic.ExternalApp;
using Optima.Common.Logic.ViewResources;
using SqlDataAccess;
using App.TextCipher;

namespace Optima.Common.Logic.Helpers
{
  public class SoaHelper
  {
    private readonly OptimaContext context;
    /// <summary>
    /// Timeout value handed to the database existence checks and the scalar query made against each
    /// database listed in cdn.Bazy.
    /// </summary>
    private readonly int soaTimeout;
    /// <summary>
    /// Bound to the SOA service name and description; all installation, running and account
    /// information in this class comes from this one instance.
    /// </summary>
    private readonly WindowsServiceHelper windowsServiceHelper;
    public SoaHelper(OptimaContext context)
    {
      soaTimeout = 3;
      this.context = context;
      windowsServiceHelper = new WindowsServiceHelper(WindowsServicesConstValues.SoaServiceName, WindowsServicesConstValues.SoaServiceDesc);
    }
    /// <summary>
    /// Konto informacji, na którym pracuje SOA
    /// </summary>
    public string ServiceAccountName
    {
      get { return windowsServiceHelper.AccountName; }
    }

    #region Metody pomocnicze automatów SOA
    [Localizable(false)]
    public bool AutomatExists(AutomatSoa soaAutomat, int bazId = 0)
    {
      string filter = AutomatFilter(soaAutomat, bazId);
      // The query always yields a single 1 or 0, so the result does not depend on how many automat
      // rows match.
      string q = string.Format("IF EXISTS(SELECT * FROM {0} WHERE {1}) SELECT 1 ELSE SELECT 0", "CDN.CrmAutomatyWind", filter);
      return context.Data.SqlUtils.GetSqlInt(q).Condition();
    }

    [Localizable(false)]
    public bool AutomatIsActive(AutomatSoa soaAutomat, int bazId = 0)
    {
      // Same check as AutomatExists, restricted to rows flagged active.
      string filter = AutomatFilter(soaAutomat, bazId) + " AND CraK_Aktywny=1";
      string q = string.Format("IF EXISTS(SELECT * FROM {0} WHERE {1}) SELECT 1 ELSE SELECT 0", "CDN.CrmAutomatyWind", filter);
      return context.Data.SqlUtils.GetSqlInt(q).Condition();
    }

    [Localizable(false)]
    public bool EmailAccountIsSet(AutomatSoa soaAutomat, int bazId = 0)
    {
      // IsNull maps an automat row without a mail account to 0, which reports false.
      string q = "SELECT TOP 1 IsNull(CrAK_MailKontoId, 0) FROM cdn.CrmAutomatyWind WHERE " + AutomatFilter(soaAutomat, bazId);
      int mailAccountId = context.Data.SqlUtils.GetSqlInt(q);
      return mailAccountId > 0;
    }

    [Localizable(false)]
    public string AutomatFilter(AutomatSoa soaAutomat, int bazId = 0)
    {
      // A bazId of 0 stands for the firm the user is logged into; e.g. bazId 0 with current firm
      // ID 7 and automat type value 2 gives CrAK_TypAutomatu=2 AND CrAK_BazID=7.
      if (bazId == 0)
        bazId = CurrentFirmId;
      return string.Format("CrAK_TypAutomatu={0} AND CrAK_BazID={1}", (int)soaAutomat, bazId);
    }
    #endregion

    public int UserID
    {
      get { return context.OptimaAccess.LoginInfo.OperatorID; }
    }

    private int CurrentFirmId
    {
      get { return context.LoginData.Login.Firm.ID; }
    }

    /// <summary>
    /// zmienia hasła w Optimie i automatach
    /// </summary>
    /// <param name="newPassword">nowe hasło</param>
    public bool ChangePassword(int opeId, SecureString newPassword)
    {
      // The steps are combined with the non-short-circuiting |, so every step runs even after an
      // earlier one succeeds, and the result is true if any of them changed something; an
      // exception from the first two steps stops the rest.
      bool result = changePasswordInConnectionHelperTable(opeId, newPassword);
      result = result | changePasswordFromMenuInOptima(opeId, newPassword);
      result = result | changePasswordForAllDatabases(opeId, newPassword);
      return result;
    }

    /// <summary>
    /// Zmienia hasło do SOA i dalej każdy zczytuje SOA i szuka poprawnych syncronizacji - dla ESklepu, DetalU i XL
    /// </summary>
    /// <param name="opeId">Operator SOA</param>
    /// <param name="newPassword">Nowe hasło</param>
    /// <returns>Czy zmiana hasła udala sie ustawić</returns>
    private bool changePasswordFromMenuInOptima(int opeId, SecureString newPassword)
    {
      try
      {
        bool result = false;
        // Konfig and Sync receive the TextCipher2 form of the password, whereas the automat table
        // and the per-database rows receive a Base64 form.
        string md5Password = TextCipher2.EncryptText(newPassword.ToInsecureString());

        // Konfig row 2107 must hold this operator's ID; then row 2108 is cleared and row 3141
        // receives the ciphered password, and runCommands repeats the same ID check inside its SQL
        // batch.
        if (isCorrectPassword(opeId, 2107))
        {
          runCommands(opeId, "", 2107, 2108);
          runCommands(opeId, md5Password, 2107, 3141); //zmiana hasła
          result = true;
        }

        // Independently of the Konfig check, any Sync row that names the operator in one of its
        // three operator columns gets the password written.
        if (isCorrectLogin(opeId))
        {
          changeUserPassInLoginInfo(opeId, md5Password);
          result = true;
        }

        return result;
      }
      catch (Exception ex)
      {
        // Any failure, including one from the cipher, surfaces as an OptimaMessageException
        // carrying the original message as opisBledu.
        throw new OptimaMessageException(OptimaMessageId.SoaChangePasswordError, ex, new MessageParameter("opisBledu", ex.Message));
      }
    }

    [Localizable(false)]
    private bool isCorrectPassword(int opeId, int kon_Numer)
    {
      string q = "SELECT Kon_Wartosc FROM cdn.Konfig WHERE KoN_Numer = " + kon_Numer.ToString();
      // Kon_Wartosc is read as an integer and compared with opeId, so a row holding a different
      // operator gives false.
      return opeId == context.Data.SqlUtils.GetSqlInt(q);
    }

    private bool changePasswordForAllDatabases(int opeId, SecureString newPassword)
    {
      bool result = false;
      // Baz_Dostep holds a connection description that SqlDataAccessor splits into server,
      // database and integrated-security flag; every database is tried even after one succeeds.
      List<object> allDatabases = context.Data.SqlUtils.GetSqlList("SELECT Baz_Dostep FROM cdn.Bazy", true);
      foreach (string dbName in allDatabases)
      {
        if (changePasswordInDatabase(opeId, newPassword, dbName))
          result = true;
      }
      return result;
    }

    [Localizable(false)]
    private bool changePasswordInDatabase(int opeId, SecureString newPasswordSecure, string dbDostep)
    {
      string serverName = SqlDataAccessor.GetServer(dbDostep);
      string dbName = SqlDataAccessor.GetDatabase(dbDostep);
      // The integrated-security flag from the connection description is reused for both the master
      // connection and the target database connection.
      bool crmDbSameForAllFirms = SqlDataAccessor.GetIntegratedSecurity(dbDostep);

      try
      {
        SqlDataAccessor dbGateway = new SqlDataAccessor(serverName, "master", crmDbSameForAllFirms);
        // A listed database that does not exist on its server counts as success here, so
        // changePasswordForAllDatabases then returns true.
        if (!dbGateway.DatabaseExists(dbName, soaTimeout))
          return true;
        dbGateway = new SqlDataAccessor(serverName, dbName, crmDbSameForAllFirms);

        string opeIDStr = dbGateway.GetCompanyValue(2185L);
        // Firma row 2185 must hold this operator's ID, otherwise the database is left untouched
        // and reports false; the generated batch repeats this check on the server.
        if (opeId != ObjectExtensions.ToInteger(opeIDStr))
          return false;

        string commandString = getCommandStringChangePass(opeId, SecureStringHelper.SecureStringToBase64(newPasswordSecure), 2185, 2231);
        dbGateway.ExecuteNonQuery(commandString);
        return true;
      }
      catch (Exception ex)
      {
        // Connection or SQL errors are logged and reported as false, so the loop in
        // changePasswordForAllDatabases still goes on to the remaining databases.
        string info = "Błąd podczas sprawdzania hasła dla modułu Dalnerix HRM w bazie: " + dbName + Environment.NewLine + ex.Message;
        ILog log = LogManager.GetLogger(typeof(SoaHelper));
        log.ErrorSpec(info, ex);
      }
      return false;
    }

    [Localizable(false)]
    private bool checkIfDatabaseExists(string name)
    {
      StringBuilder q = new StringBuilder();
      q.AppendLine("DECLARE @dbname nvarchar(128)");
      q.AppendFormat("SET @dbname = {0}", name.ToSqlNVarchar());
      // Matches the database name with or without surrounding square brackets.
      q.AppendLine(@"IF (EXISTS (SELECT name FROM master.dbo.sysdatabases WHERE ('[' + name + ']' = @dbname OR name = @dbname))) select 1 else select 0;");
      return context.Data.SqlUtils.GetSqlInt(q.ToString(), true, soaTimeout) == 1;
    }

    [Localizable(false)]
    private string getCommandStringChangePass(int forOpeId, string opeParams, int konNumerSource, int konNumerTarget)
    {
      // Builds a guarded batch: with forOpeId 5, if Firma row konNumerSource holds 5 the row
      // konNumerTarget is set to opeParams; a missing source row leaves @opeId NULL, which becomes
      // 0 and never matches a nonzero operator.
      StringBuilder q = new StringBuilder();
      q.AppendLine(" DECLARE @forOpeId INT, @opeParams NVARCHAR(512)");
      q.AppendLine(" SET @forOpeId = " + forOpeId.ToString());
      q.AppendLine(" SET @opeParams = " + opeParams.ToSqlNVarchar());
      q.AppendLine(" DECLARE @opeId INT ");
      q.AppendLine(" SELECT @opeId = Fir_Wartosc FROM cdn.Firma WHERE Fir_Numer = " + konNumerSource.ToString());
      q.AppendLine(" IF @opeId IS NULL SET @opeId = 0 ");
      q.AppendLine(" IF @opeId = @forOpeId ");
      q.AppendLine(" BEGIN  ");
      q.AppendLine("   UPDATE cdn.Firma SET Fir_Wartosc = @opeParams  WHERE Fir_Numer = " + konNumerTarget.ToString());
      q.AppendLine(" END ");
      return q.ToString();
    }

    [Localizable(false)]
    private void runCommands(int opeId, string passwordToSet, int konNumerSource, int konNumerTarget)
    {
      // Same guarded update against cdn.Konfig: the target row changes only while row
      // konNumerSource holds opeId, so calling it with an empty passwordToSet clears the target
      // row.
      StringBuilder q = new StringBuilder();
      q.AppendLine(" DECLARE @opeId INT, @opeParams NVARCHAR(254)");
      q.AppendLine(" SELECT @opeId = Kon_Wartosc FROM cdn.Konfig WHERE KoN_Numer = " + konNumerSource.ToString());
      q.AppendLine(" IF @opeId IS NULL SET @opeId = 0");
      q.AppendLine(" IF @opeId = " + opeId.ToString());

      q.AppendLine(" BEGIN ");
      q.AppendFormat("   UPDATE cdn.Konfig SET Kon_Wartosc = {0} WHERE KoN_Numer = {1};", passwordToSet.ToSqlNVarchar(), konNumerTarget.ToString());
      q.AppendLine(" END ");
      context.Data.SqlUtils.ExecuteSqlQuery(q.ToString());
    }

    [Localizable(false)]
    private bool isCorrectLogin(int opeId)
    {
      // A NULL operator column counts as 0; the one query covers all three Sync operator columns
      // and yields 1 or 0.
      string q = string.Format("IF EXISTS (SELECT * FROM cdn.Sync WHERE IsNull(Snc_ESklepOpeID, 0) = {0} OR IsNull(Snc_XLOpeID, 0) = {1} ", opeId, opeId)
        + string.Format("OR IsNull(Snc_DetalOpeID, 0) = {0}) SELECT 1 ELSE SELECT 0", opeId);
      return context.Data.SqlUtils.GetSqlInt(q) == 1;
    }

    private void changeUserPassInLoginInfo(int opeId, string md5Password)
    {
      StringBuilder q = new StringBuilder();
      // Each statement updates only the password column whose own operator column matches, so a
      // row that uses the operator for just one of the three connections keeps its other
      // passwords.
      q.AppendFormat("UPDATE cdn.Sync SET Snc_ESklepOpeHaslo = {0} WHERE IsNull(Snc_ESklepOpeID, 0) = {1};", md5Password.ToSqlNVarchar(), opeId);
      q.AppendFormat("UPDATE cdn.Sync SET Snc_XLOpeHaslo = {0} WHERE IsNull(Snc_XLOpeID, 0) = {1};", md5Password.ToSqlNVarchar(), opeId);
      q.AppendFormat("UPDATE cdn.Sync SET Snc_DetalOpeHaslo = {0} WHERE IsNull(Snc_DetalOpeID, 0) = {1};", md5Password.ToSqlNVarchar(), opeId);
      context.Data.SqlUtils.ExecuteSqlQuery(q.ToString());
    }

    [Localizable(false)]
    private bool changePasswordInConnectionHelperTable(int opeId, SecureString password)
    {
      try
      {
        // With no automat row for this operator the method returns false and writes nothing.
        string q = "SELECT COUNT(*) FROM cdn.CrmAutomatyWind WHERE CrAK_OpeId = " + opeId.ToString();
        int autosCount = context.Data.SqlUtils.GetSqlInt(q);
        if (autosCount <= 0)
          return false;

        StringBuilder qUpdate = new StringBuilder();
        qUpdate.AppendLine(" DECLARE @opeId INT, @opeParams NVARCHAR(512)");
        qUpdate.AppendFormat(";SET @opeId = {0}", opeId);
        // The password goes in as a Base64 string from SecureStringHelper and is set on every
        // automat of the operator, active or not.
        qUpdate.AppendFormat(";SET @opeParams = {0}", SecureStringHelper.SecureStringToBase64(password).ToSqlNVarchar());
        qUpdate.AppendLine(" UPDATE cdn.CrmAutomatyWind SET CrAK_OpeParams = @opeParams WHERE CrAK_OpeId = @opeId;");
        context.Data.SqlUtils.ExecuteSqlQuery(qUpdate.ToString());
        return true;
      }
      catch (Exception ex)
      {
        // Errors are rethrown as ApplicationException with the inner exception kept.
        throw new ApplicationException("Błąd podczas sprawdzania haseł dla automatów modułu CRM! " + Environment.NewLine + ex.Message, ex);
      }
    }
    /// <summary>
    /// Metoda zwraca informację czy dany operator jest używany w SOA
    /// </summary>
    public bool OpeIsUsedInSoa(int opeId)
    {
      // Operator 0 is never treated as used; the checks run in order and stop at the first hit:
      // active CRM automats, then the Konfig and Sync setting, then every listed database.
      if (opeId == 0)
        return false;
      bool result = checkSameOpeInCrmOverall(opeId);
      if (!result)
        result = checkSameOpeInIOpLoginInfoOverall(opeId);
      if (!result)
        result = checkSameOpeInAllDatabases(opeId);
      return result;
    }

    private bool checkSameOpeInAllDatabases(int opeId)
    {
      List<object> allDatabases = context.Data.SqlUtils.GetSqlList("SELECT Baz_Dostep FROM cdn.Bazy", true);
      // Any stops at the first database that reports the operator, so later databases are not
      // contacted.
      return allDatabases.Cast<string>().Any(bazDostep => xlSameOpeInDatabase(opeId, bazDostep));
    }

    [Localizable(false)]
    private bool xlSameOpeInDatabase(int opeId, string dbDostep)
    {
      //sprawdzenie czy w danej bazie jest taki sam operator SCSOpId w dostępnych
      StringBuilder q = new StringBuilder();
      // Counts only while Firma row 2224 holds '1'; the ID is passed as a string parameter because
      // Fir_Wartosc is compared as text.
      q.AppendLine(" IF EXISTS(SELECT * FROM cdn.Firma WHERE Fir_Numer =2224 AND Fir_Wartosc = '1')");
      q.AppendLine("   SELECT Count(*) FROM cdn.Firma WHERE Fir_Numer = 2185 AND Fir_Wartosc = @opeId;");
      q.AppendLine(" ELSE SELECT 0;");
      string serverName = SqlDataAccessor.GetServer(dbDostep);
      string dbName = SqlDataAccessor.GetDatabase(dbDostep);
      bool crmDbSameForAllFirms = SqlDataAccessor.GetIntegratedSecurity(dbDostep);
      SqlDataAccessor dbGateway = new SqlDataAccessor(serverName, "master", crmDbSameForAllFirms);
      // Unlike the password change, a missing database here means the operator is not used there.
      if (!dbGateway.DatabaseExists(dbName, soaTimeout))
        return false;
      dbGateway = new SqlDataAccessor(serverName, dbName, crmDbSameForAllFirms);
      return dbGateway.QueryScalarWithTimeout(q.ToString(), soaTimeout, new SqlParameter("@opeId", opeId.ToString())).ToInt() > 0;
    }

    [Localizable(false)]
    private bool checkSameOpeInIOpLoginInfoOverall(int opeId)
    {
      StringBuilder q = new StringBuilder();
      // Konfig row 2107 only counts when at least one Sync row has one of its three connection
      // flags set.
      q.AppendLine("IF EXISTS(SELECT * FROM CDN.Sync WHERE Snc_ESklep = 1 OR Snc_XL = 1 OR Snc_Detal = 1)");
      q.AppendLine("    SELECT Count(*) FROM cdn.Konfig WHERE KoN_Numer = 2107 AND Kon_Wartosc = " + opeId.ToString().ToSql());
      q.AppendLine(" ELSE SELECT 0;");
      return context.Data.SqlUtils.GetSqlInt(q.ToString()) > 0;
    }

    [Localizable(false)]
    private bool checkSameOpeInCrmOverall(int opeId)
    {
      // Only active automats count here, whereas the password change updates inactive ones too.
      string q = "SELECT Count(*) FROM CDN.CrmAutomatyWind WHERE CrAK_Aktywny = 1 AND CrAK_OpeId = " + opeId.ToString();
      return context.Data.SqlUtils.GetSqlInt(q) > 0;
    }
    /// <summary>
    /// Pokazuje informację jeżeli dany operator jest używany w SOA, ale nie ma ustawionego hasła
    /// </summary>
    public void CheckEmptyPasswordIfProhibited(int opeId)
    {
      // Nothing is shown for operator 0, when the PassReq setting is off, or when PasswordHelper
      // reports that the operator cannot have an empty password.
      if (opeId == 0)
        return;
      if (!context.ConfigAccess.GetBoolValue("PassReq")) //czy jest zabronione puste hasło
        return;
      bool passwordCanBeEmpty = new PasswordHelper(context).PasswordCanBeEmpty(opeId);

      if (passwordCanBeEmpty)
      {
        // The operator code fills the placeholders of the message lines, which end with the
        // warning that automatic functions will not run.
        string opeKod = context.Data.SqlUtils.GetSqlString("SELECT TOP 1 Ope_Kod FROM cdn.Operatorzy WHERE Ope_OpeId=" + opeId.ToString());
        StringBuilder msg = new StringBuilder();
        msg.AppendFormat(Properties.Resources.SoaHelper_Operator_nie_ma_ustawionego_hasla, opeKod);
        msg.AppendLine();
        msg.AppendFormat(Properties.Resources.SoaHelper_nalezy_ustawic_haslo_dla_operatora, ErpResources.ErpName, opeKod);
        msg.AppendLine();
        msg.AppendLine(Properties.Resources.SoaHelper_Jezeli_haslo_nie_zostanie_wprowadzone_funkcje_automatyczne_nie_wykonaja_sie);

        context.MessageShower.ShowMessage(OptimaMessageId.SoaCheckEmptyPasswordInfoEmptyPasswordInProhibited, msg.ToString());
      }
    }
    /// <summary>
    /// Integracja z SOA
    /// </summary>
    public static string GetSoaAppExeFileName()
    {
      // The config file name is this exe name followed by .config, so both follow
      // WindowsServicesConstValues.SoaAppName.
      return WindowsServicesConstValues.SoaAppName + ".exe";
    }
    /// <summary>
    /// Pelna nazwa koniguracyjnego pliku SOA
    /// </summary>
    public static string SoaConfigFileName()
    {
      return GetSoaAppExeFileName() + ".config";
    }
    /// <summary>
    /// Calkowita sciezka do pliku konfiguracyjnego SOA w lokalizacji uzytkownika. Uzywam tego pliku zamiast samego pliku exe, bo w UAC nie mozna go zmieniac
    /// </summary>
    public static string SoaConfigFileFullName()
    {
      return Path.Combine(SoaConfigFolder(), SoaConfigFileName());
    }
    public static string GetSoaAppExeFilePath()
    {
      string fileName = GetSoaAppExeFileName();
      // Resolves next to the executing assembly; if its directory cannot be determined, the bare
      // file name is returned instead.
      string aktPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      if (aktPath == null)
        return fileName;

      return Path.Combine(aktPath, fileName);
    }
    public static string SoaConfigFolder(bool ensurePathExists = false)
    {
      // The folder sits under CommonApplicationData, so it is shared by all users of the machine;
      // it is created only when ensurePathExists is true.
      string com = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dalnerix ERP Optima"); //dla win'7 = C:\ProgramData\Dalnerix ERP Optima
      if (ensurePathExists)
        PathHelper.EnsurePathExists(com);
      return com;
    }
    public int GetEmailAccountId(int userID, AutomatSoa automatSoa, bool onlyDefault = false)
    {
      string query =
        @"SELECT TOP 1 MUK_MKEID FROM CDN.MailUzytkownicyKont 
                            INNER JOIN CDN.Operatorzy ON MUK_OpeID=Ope_OpeID 
                            WHERE MUK_OpeID=@opeId";

      // Without onlyDefault, TOP 1 returns any mail account linked to the operator; with it, only
      // an account marked default.
      if (onlyDefault)
        query += " AND MUK_Domyslne=1";

      int mailAccountId = context.Data.SqlUtils.GetSqlInt(query
        , true
        , new SqlParameter("@opeID", SqlDbType.Int) { Value = userID });

      return mailAccountId;
    }
    public bool AspMode
    {
      get { return context.LoginData.CIV; }
    }
    /// <summary>
    /// Czy zainstalowana jest usługa Windows
    /// </summary>
    public bool WindowsServiceIsInstalled
    {
      get { return windowsServiceHelper.ServisIsInstalled; }
    }
    /// <summary>
    /// Opis serwisu widoczny w opcjach usług Windows i pole przed przyciskiem na oknie Kondigurator SOA
    /// </summary>
    public string ServiceDescription
    {
      get { return WindowsServicesConstValues.SoaServiceDesc; }
    }
    /// <summary>
    /// Opis serwisu widoczny w opcjach usług Windows i pole przed przyciskiem na oknie Kondigurator SOA
    /// gdy jest zainstalowanyej na innej pozycji
    /// </summary>
    public string ServiceDescriptionGoToConfig
    {
      get { return WindowsServicesConstValues.SoaServiceDescGoToConfig; }
    }
    /// <summary>
    /// Czy serwis działa aktualnie na bieżącej pozycji
    /// </summary>
    public bool ServiceIsRunningOnCurrentPosition
    {
      get
      {
        if (!WindowsServiceIsInstalled)
          return false;
        return windowsServiceHelper.ServiceIsRunning;
      }
    }
    /// <summary>
    /// Czy serwis działa aktualnie na jakiejś pozycji
    /// </summary>
    public bool ServiceIsRunningOnAnyPosition
    {
      get
      {
        // A machine without the local service installed always reports false, even if the database
        // names another machine; otherwise a running local service wins, and the database counts
        // only for a different machine with a heartbeat in the last 300 seconds.
        if (!WindowsServiceIsInstalled)
          return false;

        if (ServiceIsRunningOnCurrentPosition)
          return true;

        return ServiceRunningPosition_FromConfigData != CurrentPosition && ServiceIsRunning_FromConfigData;
      }
    }
    /// <summary>
    /// Czy serwis działa aktualnie wg. informacji w bazie danych; cokolwiek systemowy zegar jest niedokłady, sprawdza, po odstępie czasu ponizej 5 min
    /// </summary>
    public bool ServiceIsRunning_FromConfigData
    {
      get
      {
        // The stored value must follow the fixed layout year-month-day hours:minutes:seconds with
        // two-digit fields that ZmienStanUslugi writes; the Substring offsets read each field by
        // position.
        string lastTime = context.ConfigAccess.GetValue("SOA_Usluga_Uruchomiona_Kiedy_Sprawdzano");
        if (String.IsNullOrEmpty(lastTime))
          return false;
        int y = Convert.ToInt16(lastTime.Substring(0, 4));
        int mon = Convert.ToInt16(lastTime.Substring(5, 2));
        int d = Convert.ToInt16(lastTime.Substring(8, 2));
        int h = Convert.ToInt16(lastTime.Substring(11, 2));
        int min = Convert.ToInt16(lastTime.Substring(14, 2));
        int s = Convert.ToInt16(lastTime.Substring(17, 2));
        DateTime lastTimeDateTime = new DateTime(y, mon, d, h, min, s);
        // When ZmienStanUslugi wrote the value, both times come from the SQL server clock; e.g.
        // stored 12:00:00 and server now 12:04:59 gives 299 seconds and true, while 12:05:01 gives
        // false.
        var timeSpan = context.Data.SqlUtils.GetSqlNow().Subtract(lastTimeDateTime);
        if (timeSpan.TotalSeconds > 300) //5 minut
          return false;
        return true;
      }
    }
    /// <summary>
    /// Czy serwis działa na innej pozycji niż bieżąca
    /// </summary>
    public bool ServiceIsRunningOnOtherPosition
    {
      get { return ServiceIsRunningOnAnyPosition && !ServiceIsRunningOnCurrentPosition; }
    }
    /// <summary>
    /// Nazwa bieżącej pozycji
    /// </summary>
    public string CurrentPosition
    {
      get { return Environment.MachineName; }
    }
    /// <summary>
    /// Czy serwis jest aktywny lub wyłączony na pozycji innej niż bieżąca
    /// </summary>
    public bool ServiceIsRunningOrStoppedOnOtherPosition
    {
      // Compares with the machine name exactly, so an empty recorded position with the local
      // service stopped also counts as another position.
      get { return ServiceRunningPosition != CurrentPosition; }
    }
    /// <summary>
    /// Pozycja na ktorej uruchomiona jest usługa
    /// </summary>
    public string ServiceRunningPosition
    {
      get
      {
        // A locally running service names this machine; otherwise the machine recorded in the
        // database is returned, which may be empty.
        if (windowsServiceHelper.ServisIsInstalled && windowsServiceHelper.ServiceIsRunning)
          return CurrentPosition;
        return ServiceRunningPosition_FromConfigData;
      }
    }
    /// <summary>
    /// Wartość z bazy
    /// </summary>
    public string ServiceRunningPosition_FromConfigData
    {
      get { return context.ConfigAccess.GetValue("SOA_Usluga_Uruchomiona_Na_Stanowisku"); }
    }
    /// <summary>
    /// Stan usługi WIndows obsługującej Script Operation Automater w języku .Net
    /// </summary>
    public SoaStatus WindowsServiceStatus
    {
      get
      {
        // Not installed takes precedence, then stopped everywhere, then running on this or another
        // machine.
        if (!WindowsServiceIsInstalled)
          return SoaStatus.NotInstalled;
        if (!ServiceIsRunningOnAnyPosition)
          return SoaStatus.Stopped;
        return SoaStatus.Running;
      }
    }
    /// <summary>
    /// Opis stanu usługi widoczny na konfiguratorze SOA
    /// </summary>
    public string StanUslugiOpis
    {
      get
      {
        if (!WindowsServiceIsInstalled)
          return SOAResources.StanUslugiOpis_Na_tym_komputerze_nie_zainstalowano_usługi_;
        string pos = ServiceRunningPosition;
        if (!ServiceIsRunningOnAnyPosition)
        {
          // An empty recorded position falls back to the not-installed text.
          if (!String.IsNullOrEmpty(pos))
            return String.Format(SOAResources.StanUslugiOpis_Usługa_jest_zatrzymana, pos);
          else
            return String.Format(SOAResources.StanUslugiOpis_Na_tym_komputerze_nie_zainstalowano_usługi_);
        }
        return String.Format(SOAResources.StanUslugiOpis_Usługa_jest_uruchomiona_, pos);
      }
    }
    /// <summary>
    /// Nazwa wyświetlana usługi widoczna w konfiguratorze usług systemowych
    /// </summary>
    protected string WindowsServiceAppName
    {
      get { return WindowsServicesConstValues.SoaServiceName; }
    }
    /// <summary>
    /// Kolor wpisu na konfiguratorze SOA
    /// </summary>
    public int StanUslugiOpisKolor
    {
      get
      {
        // The codes follow WindowsServiceStatus: 0 for not installed, 2 for stopped, 1 for
        // running.
        if (!WindowsServiceIsInstalled)
          return 0;
        if (!ServiceIsRunningOnAnyPosition)
          return 2;
        return 1;
      }
    }

    /// <summary>
    /// Opis przycisku zmiany stanu usługi SOA na oknie konfiguracji
    /// </summary>
    public string ZmienStanUslugi_Text
    {
      get
      {
        if (!ServiceIsRunningOnAnyPosition) //jeżeli jest wyłączony
          return String.Format(SOAResources.Uruchom_usługę_MenuCaption, ServiceDescription);
        return String.Format(SOAResources.Zatrzymaj_usługę_MenuCaption, ServiceDescription);
      }
    }
    /// <summary>
    /// Podpowiedź przycisku zmiany stanu usługi SOA na oknie konfiguracji
    /// </summary>
    public string ZmienStanUslugi_Tooltip
    {
      get
      {
        if (!ServiceIsRunningOnAnyPosition) //jeżeli jest wyłączony
          return String.Format(SOAResources.Usługa_0_jest_zatrzymana_na_tym_komputerze, ServiceDescription);
        return String.Format(SOAResources.Usługa_0_jest_uruchomiona_na_tym_komputerze, ServiceDescription);
      }
    }
    /// <summary>
    /// Kolejna akcja przycisku zmiany stanu usługi SOA na oknie konfiguracji
    /// </summary>
    public string ZmienStanUslugi_Image
    {
      get
      {
        if (!ServiceIsRunningOnAnyPosition) //jeżeli jest wyłączony
          return "iStart";
        return "iStop";
      }
    }
    public void ZmienStanUslugi()
    {
      // The running state is captured once before acting, so the description and the branch both
      // refer to the state before the toggle.
      bool uruchomiona = ServiceIsRunningOnAnyPosition;
      string desctiption = String.Format("{0} {1}", uruchomiona ? SOAResources.Zatrzymywanie_usługi_serwisu : SOAResources.Uruchamianie_usługi, ServiceDescription);
      if (uruchomiona)
      {
        // StartOpenWait runs the stop delegate; afterwards, if the local service is down and the
        // database names this machine, the heartbeat is replaced with a fixed timestamp outside
        // the 300-second window, so every machine reads the service as stopped.
        context.LogManager.StartOpenWait(desctiption, windowsServiceHelper.StopAndManual);
        if (!windowsServiceHelper.ServiceIsRunning && ServiceRunningPosition_FromConfigData == CurrentPosition)
        {
          context.ConfigAccess.SetValue("SOA_Usluga_Uruchomiona_Na_Stanowisku", CurrentPosition);
          context.ConfigAccess.SetValue("SOA_Usluga_Uruchomiona_Kiedy_Sprawdzano", "1980-01-01 00:00:00");
        }
      }
      else //jeżeli jest wyłączony
      {
        // After a successful start the heartbeat is stamped with the SQL server time in the layout
        // ServiceIsRunning_FromConfigData parses, e.g. hour 9, minute 5, second 3 becomes
        // 09:05:03, together with this machine's name.
        context.LogManager.StartOpenWait(desctiption, windowsServiceHelper.StartAndAutomaticAndWaitForRunning);
        if (windowsServiceHelper.ServiceIsRunning)
        {
          DateTime dateNow = context.Data.SqlUtils.GetSqlNow();
          int y = dateNow.Year;
          int mon = dateNow.Month;
          int d = dateNow.Day;
          int h = dateNow.Hour;
          int min = dateNow.Minute;
          int s = dateNow.Second;
          string dateNowStr = $"{y}-{mon.ToString("00")}-{d.ToString("00")} {h.ToString("00")}:{min.ToString("00")}:{s.ToString("00")}";
          context.ConfigAccess.SetValue("SOA_Usluga_Uruchomiona_Kiedy_Sprawdzano", dateNowStr);
          context.ConfigAccess.SetValue("SOA_Usluga_Uruchomiona_Na_Stanowisku", CurrentPosition);
        }
      }
    }
    /// <summary>
    /// Zapisuje parametry i uruchamia usługę Windows
    /// </summary>
    public virtual void StartService()
    {
      windowsServiceHelper.StartService(context);
    }
    /// <summary>
    /// Restartuje usługę Windows
    /// </summary>
    public virtual void RestartService()
    {
      windowsServiceHelper.RestartService(context);
    }
    /// <summary>
    /// Zatrzymuje usługę Windows
    /// </summary>
    /// <returns>Czy udało się zatrzymać usługę</returns>
    public bool StopService()
    {
      return windowsServiceHelper.StopService();
    }
    /// <summary>
    /// Ustawia konto usługi automatu windykacji
    /// </summary>
    /// <param name="account">Nazwa konta</param>
    /// <param name="password">Hasło</param>
    public void UstawKontoUslugiAutomatWindykacji(string account, SecureString password)
    {
      windowsServiceHelper.SetServiceAccount(account, password, context);
    }

    public Dictionary<int, string> Periods
    {
      get
      {
        // A new dictionary is built on each read, keyed by minutes with display labels; in CIV
        // mode the 10, 30 and 50 minute options are left out, so the list starts at 20 minutes.
        var dict = new Dictionary<int, String>();
        if (!context.OptimaAccess.CIV)
          dict.Add(10, "10 min");
        dict.Add(20, "20 min");
        if (!context.OptimaAccess.CIV)
          dict.Add(30, "30 min");
        dict.Add(40, "40 min");
        if (!context.OptimaAccess.CIV)
          dict.Add(50, "50 min");
        dict.Add(60, "1 h");
        dict.Add(120, "2 h");
        dict.Add(180, "3 h");
        dict.Add(240, "4 h");
        dict.Add(300, "5 h");
        dict.Add(360, "6 h");
        dict.Add(720, "12 h");
        return dict;
      }
    }

  }
}
