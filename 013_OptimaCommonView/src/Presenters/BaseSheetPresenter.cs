/*
 * Keeps the connection settings for two SQL Server databases, a firm database and a configuration
 * database, together with operator credentials and the current wizard and backup choices, and
 * provides the checks and helpers a setup wizard runs against them. Settings start from defaults
 * in the constructor and InitDefault, or are copied from the COM application object by
 * CreateConfiguration, ReadConfigConnection and ReadFirmConnection. The credential getters, the
 * connection string builders and OpenADOConnection combine these fields into an ADO connection,
 * which ExecuteSQL and the backup inspection methods use. Server checks store their outcome in
 * sqlServerOk, which later steps such as TestSqlServer and CheckServerName read. CheckFile sets
 * FirmFile, ConfigFile and the database names, and CheckFirmFile, NoErpDatabase and the IDD_
 * properties read these afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Text.RegularExpressions;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Messages;
using Optima.Common.View.Presenters.Wizardy;
using System.Data.SqlClient;
using System.Data;
using Microsoft.Win32;
using ADODB;
using System.Threading.Tasks;
using System.Threading;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Most state is exposed as plain read/write properties so that wizard pages can fill it in and
    /// later steps can read it back; the methods below read these fields at call time, not values
    /// captured earlier.
    /// </summary>
    public class BaseSheetPresenter : ComplexPresenter<IBaseSheet>
    {
        #region consts
        /// <summary>
        /// Undefined is 0, which is also the value of _WizzardMode until a mode is set.
        /// </summary>
        public enum WizzardModeEnum
        {
            Undefined = 0,
            Config,
            Connect,
            Backup,
            RestoreFirm
        }
        /// <summary>
        /// Several names are aliases: Base, Config and NewDatabase all equal CreateDatabase (0),
        /// and File and FileDatabase equal RestoreDatabase (1), so comparing with any alias gives
        /// the same result. ConfigMode has no initializer, so it starts as CreateDatabase (0), not
        /// Undefined (-1).
        /// </summary>
        public enum ConfigModeEnum { Undefined = -1, CreateDatabase, RestoreDatabase, Base = CreateDatabase, Config = CreateDatabase, NewDatabase = CreateDatabase, File = RestoreDatabase, FileDatabase = RestoreDatabase }
        public ConfigModeEnum ConfigMode { get; set; }
        #endregion
        #region private
        public bool FirmAutenticationOk { get; set; }      
        public bool ConfigAutenticationOk { get; set; }
        public bool File { get; set; }
        /// <summary>
        /// FirmFile and ConfigFile are set by CheckFile from the backup header and read by
        /// CheckFirmFile, NoErpDatabase and the IDD_ properties; at most one of them is true after
        /// CheckFile succeeds.
        /// </summary>
        public bool FirmFile { get; set; }
        public bool ConfigFile { get; set; }        
        private WizzardModeEnum _WizzardMode = WizzardModeEnum.Undefined;
        /// <summary>
        /// As with ConfigModeEnum, many names share a value: All, FirmAndConfig and ServerFirm
        /// equal MainAndConfig (0), and Firm, LocalFirm and BackupModeOnlyMain equal OnlyMain.
        /// _BackupMode has no initializer, so it starts as MainAndConfig (0), not Undefined.
        /// </summary>
        public enum BackupModeEnum { Undefined = -1, MainAndConfig = 0, OnlyMain, OnlyConfig, All = MainAndConfig, FirmAndConfig = MainAndConfig, ServerFirm = MainAndConfig, Firm = OnlyMain, LocalFirm = OnlyMain, BackupModeOnlyMain = OnlyMain, BackupModeOnlyConfig = OnlyConfig }
        private BackupModeEnum _BackupMode;
        #endregion
        #region public

        public bool CreateBase { get; set; }
        /// <summary>
        /// Used by OperatorID to look up the logged-in operator when no id has been stored yet.
        /// </summary>
        protected Optima.Common.IOptimaAccess optimaAccess;
        public Optima.Common.IOptimaAccess OptimaAccess { get { return optimaAccess; } set { optimaAccess = value; } }

        public CDNBase.IFirm Firma { get { return firma; } set { firma = value; } }
        public CDNBase.IApplication Application { get { return application; } set { application = value; } }
        // dostep do zmiennych referyzja do firmy
        protected CDNBase.IFirm firma;
        protected CDNBase.IConfiguration configuration;
        protected CDNBase.IApplication application;

        /// <summary>
        /// The setter trims the value, so " Alfa " is stored as "Alfa"; assigning null throws a
        /// NullReferenceException from Trim.
        /// </summary>
        public string FirmBaseName
        {
            get { return firmBaseName; }
            set { firmBaseName = value.Trim(); }
        }

        /// <summary>
        /// Trimmed like FirmBaseName; null is not accepted either.
        /// </summary>
        public string FirmName
        {
            get { return firmName; }
            set { firmName = value.Trim(); }
        }

        public string FirmBaseServer { get { return firmBaseServer; } set { firmBaseServer = value; } }
        public bool NoTrustedConnection { get { return noTrustedConnection; } set { noTrustedConnection = value; } }
        public bool SAOperator { get { return saOperator; } set { saOperator = value; } }
        /// <summary>
        /// Fixed login name used by every credential getter whenever SAOperator is true.
        /// </summary>
        public string SALogin { get { return "sa"; } }
        public string User { get { return user; } set { user = value; } }
        public string Password { get { return password; } set { password = value; } }

        public bool SAEmptyPass { get { return saEmptyPass; } set { saEmptyPass = value; } }
        /// <summary>
        /// A new SimpleStringSecurity is created on each read and the result is decrypted again;
        /// nothing is cached.
        /// </summary>
        public string SAPass
        {
            get
            {
                SimpleStringSecurity Ss = new SimpleStringSecurity();
                return Ss.Decrypt("");
            }
        }

        /// <summary>
        /// Returns an empty password instead of SAPass when SAEmptyPass is set; it gives the same
        /// result as the SA branch of GetPassword.
        /// </summary>
        public string GetSAPass()
        {
            return (!SAEmptyPass ? SAPass : "");
        }

        public string Comment { get { return comment; } set { comment = value; } }

        public bool Disconnect { get { return disconnect; } set { disconnect = value; } }
        public string ConfigBaseServer { get { return configBaseServer; } set { configBaseServer = value; } }
        public string ConfigBaseName { get { return configBaseName; } set { configBaseName = value; } }

        public bool Active { get { return active; } set { active = value; } }

        public bool DisableAnotherOperator { get { return disableAnotherOperator; } set { disableAnotherOperator = value; } }

        /// <summary>
        /// Zero means the id is not known yet: the first read with optimaAccess set asks for the
        /// logged operator and caches the converted value. If the lookup returns null the field
        /// stays 0 and the lookup runs again on the next read; a value Convert.ToInt32 cannot
        /// convert throws.
        /// </summary>
        public int OperatorID 
        { 
            get 
            {
                if (operatorID == 0 && optimaAccess != null)
                {
                    object loggedOperatorId = optimaAccess.GetLoggedOperatorId();
                    if (loggedOperatorId != null)
                        operatorID = Convert.ToInt32(loggedOperatorId);
                }
                return operatorID; 
            } 
            set { operatorID = value; } 
        }

        public CDNBase.IConfiguration Configuration { get { return configuration; } set { configuration = value; } }
        #endregion
     
		/// <summary>
		/// Every string field is set to an empty string here, so their getters do not return null
		/// until a caller assigns null. InitDefault runs last, so its values for the servers, the
		/// trusted flags, SAOperator, User and Password replace anything set above.
		/// </summary>
		public BaseSheetPresenter(IBaseSheet view) : base(view)
		{
			operatorCode = "";
			operatorName = "";
			firmFileName = "";
			configFileName = "";
			bacPath = "";
			errorMessage = "";
			serverIsLocal = true;
			connectionTimeout = 1000;

			configBaseServer = "";
			configBaseName = "";
			firmBaseServer = "";
			firmBaseName = "";
			firmName = "";
			databaseDescription = "";

			user = "";
			password = "";

			userConfig = "";
			passwordConfig = "";

			comment = "";

			active = true;

			_VerifyDatabase = true;

			InitDefault();
		}


		/// <summary>
		/// Also called by the constructor; both servers default to this machine's host name, and
		/// all three NoTrusted flags are set to true, so the default connection uses SQL Server
		/// authentication (Trusted_Connection=No) with the fixed sa login.
		/// </summary>
		protected void InitDefault()
		{
			Bases = new List<string>();
			SAOperator = true;
			SAEmptyPass = false;
			// The chained assignment reads the host name once and writes it to FirmBaseServer and
			// then ConfigBaseServer.
			ConfigBaseServer = FirmBaseServer = GetHostName();

			NoTrustedConnection = NoTrustedConnectionFirm = NoTrustedConnectionConfig = true;
			User = Password = "";
		}

		public string GetHostName()
		{
			return System.Net.Dns.GetHostName();
		}

        /// <summary>
        /// With null a new COM application object is created; otherwise the given instance is used
        /// as is.
        /// </summary>
        public void CreateApplication(CDNBase.IApplication Application)
        {
            if (Application == null)
                this.Application = new CDNBase.ApplicationClass();
            else
                this.Application = Application;
        }

		/// <summary>
		/// Unlike ReadConfigConnection, this writes the configuration server to both server fields
		/// through DataBaseServer and also sets the general NoTrustedConnection flag; a
		/// Trusted_Connection value of 0 means SQL Server authentication.
		/// </summary>
		public void CreateConfiguration()
		{
			if (Application != null)
				Configuration = Application.Configuration;
			if (Configuration != null)
			{
				DataBaseServer = Configuration.Server;
				ConfigBaseName = Configuration.Database;
				NoTrustedConnection = Configuration.Trusted_Connection == 0;
				NoTrustedConnectionConfig = Configuration.Trusted_Connection == 0;
			}
		}
        
		/// <summary>
		/// A null firm is ignored and leaves the current firm settings unchanged; only the
		/// firm-side fields are written.
		/// </summary>
		public void ReadFirmConnection(CDNBase.IFirm _firm)
		{
			if (_firm == null)
			    return;
			
            FirmBaseServer = _firm.Server;
            FirmBaseName = _firm.Database;
            NoTrustedConnectionFirm = _firm.Trusted_Connection == 0;
        }
		/// <summary>
		/// Touches only the configuration-side fields; FirmBaseServer and the general
		/// NoTrustedConnection flag keep their values.
		/// </summary>
		public void ReadConfigConnection()
		{
			if (Application != null)
				Configuration = Application.Configuration;
			if (Configuration != null)
			{
				ConfigBaseServer = Configuration.Server;
				ConfigBaseName = Configuration.Database;
				NoTrustedConnectionConfig = Configuration.Trusted_Connection == 0;
			}
		}


		// zwraca Yes dla wartości true czyli połączenie zaufane
		public string TrustedConnection()
		{
			// The "Yes"/"No" text is inserted directly as the Trusted_Connection value of the
			// connection strings built below.
			return NoTrustedConnection ? "No" : "Yes";
		}

		// zwraca Yes dla wartości true czyli połączenie zaufane
		public string TrustedConnectionFirm()
		{
			return NoTrustedConnectionFirm ? "No" : "Yes";
		}    

		// zwraca Yes dla wartości true czyli połączenie zaufane
		public string TrustedConnectionConfig()
		{
			return NoTrustedConnectionConfig ? "No" : "Yes";
		}

		// zwraca Yes dla wartości true czyli połączenie zaufane
		public string  TrustedConnection(bool _config)
		{
			// With _config false the general NoTrustedConnection flag is used, not
			// NoTrustedConnectionFirm, so firm connections opened through OpenADOConnection(false)
			// follow the general flag.
			return (!_config) ? (TrustedConnection()) : (TrustedConnectionConfig());
		}

        /// <summary>
        /// Each call uses a new AsyncDbConnection; after the await its ErrorInfo is copied into
        /// ErrorMessage, so ErrorMessage always reflects the latest test, whatever the result.
        /// </summary>
        public async Task<int> TestConnection(
            string server, string userId, string password,
            bool trustedConnection, int timeout)
        {
            AsyncDbConnection connect = new AsyncDbConnection();
            int result = await connect.TestConnection(
                server, userId, password, trustedConnection, timeout);
            ErrorMessage = connect.ErrorInfo;
            return result;
		}

        /// <summary>
        /// Each call opens a new ADO connection without a database (withDatabase defaults to
        /// false), so the SQL runs in the login's default database; CommandParam is passed on as
        /// the Options argument of Connection.Execute.
        /// </summary>
        protected Recordset ExecuteSQL(string Sql, bool Config, int CommandParam = 1)
        {
            object Param;
            return OpenADOConnection(Config).Execute(Sql, out Param, CommandParam);
		}

        /// <summary>
        /// A client-side cursor is set before opening so that returned recordsets report a real
        /// RecordCount, which RemoteBackupFileExists, RecordsetFieldAsString and RecordsetMoveFirst
        /// rely on.
        /// </summary>
        public ADODB.Connection OpenADOConnection(string connectionString, string userName, string password)
        {
            ADODB.Connection connection = new ADODB.ConnectionClass();

            connection.CursorLocation = CursorLocationEnum.adUseClient;

            MyLog($"ConnectionString={connectionString} UserName={userName}");
            try
            {
                connection.Open(connectionString, userName, password, -1);
            }
            catch (Exception e)
            {
                // The error is logged and rethrown with a bare throw, so the caller sees the
                // original ADO exception and stack trace.
                MyLog($"BaseSheetPresenter::OpenADOConnection Exception={e.Message}");
                throw;
            }

            return connection;
		}
        /// <summary>
        /// Example: config true, withDatabase true, ConfigBaseServer "SRV", ConfigBaseName
        /// "CDN_KNF_Konfiguracja", NoTrustedConnectionConfig true and timeout 1000 give
        /// "Provider=SQLOLEDB;Server=SRV;Database=CDN_KNF_Konfiguracja;Persist Security
        /// Info=False;Trusted_Connection=No;Connection Timeout=1000". With withDatabase false the
        /// Database part is left out.
        /// </summary>
        public ADODB.Connection OpenADOConnection(
            bool config, bool withDatabase = false)
        {
            string conn = withDatabase ?
                    SQLBuilderConnectionStringDatabase(
                        config ? ConfigBaseServer : FirmBaseServer,
                        config ? ConfigBaseName : FirmBaseName,
                        TrustedConnection(config), ConnectionTimeout) :

                    SQLBuilderConnectionString(
                        config ? ConfigBaseServer : FirmBaseServer,
                        TrustedConnection(config), ConnectionTimeout);

            // The login follows the same config switch: the configuration user for config,
            // otherwise the general User, or the sa login when SAOperator is set.
            string user = GetUserName(config);
            string pass = GetPassword(config);

            return OpenADOConnection(conn, user, pass);
        }

        /// <summary>
        /// Returns an ADO.NET SqlConnection that is not opened; the caller opens and disposes it.
        /// </summary>
        public IDbConnection CreateConnection(string connectionString)
        {
            return new SqlConnection(connectionString);
        }
        /// <summary>
        /// The enumerator is built with ConfigBaseServer, and the caller's token is handed to
        /// AsCancellable around the enumeration task.
        /// </summary>
        public async Task<List<String>> SqlServerDataSourceAsync(CancellationToken cancellationToken)
        {
            var sql = new SqlServerEnumerator(ConfigBaseServer);

            return await sql.GetSqlServersAsListAsync().AsCancellable(cancellationToken);

        }
        public List<String> SqlServerDataSource()
        {
            SqlServerEnumerator Sql = new SqlServerEnumerator(ConfigBaseServer);

            return Sql.GetSqlServersAsList();
        }
        public List<String> LocalSqlServerDataSource()
        {
            SqlServerEnumerator Sql = new SqlServerEnumerator(ConfigBaseServer);
            return Sql.GetLocalSqlServersAsList();
        }
        /// <summary>
        /// The comparison upper-cases both sides, so server names differing only in case match; a
        /// null ServerName throws.
        /// </summary>
        public bool GetServerIsLocal(string ServerName)
        {
            if (SqlServerEnumerator.ListLocalSqlInstances().Any(s => s.ToUpper() == ServerName.ToUpper()))
            {
                return true;
            }
            return false;
        }

        #region GetUserName GetPassword
        /// <summary>
        /// SAOperator decides between the fixed sa login and the User field.
        /// </summary>
        public string GetUserName()
        {
            return 
                !SAOperator ? User : SALogin;
        }
        /// <summary>
        /// For a non-SA operator the Password field is used; for SA it is SAPass, or an empty
        /// password when SAEmptyPass is set.
        /// </summary>
        public string GetPassword()
        {
            return !SAOperator ? Password :
                    (!SAEmptyPass ? SAPass : "");
        }

        /// <summary>
        /// Returns the same values as GetUserName and GetPassword; the firm and general credentials
        /// share the User and Password fields.
        /// </summary>
        public string GetUserNameFirm()
        {
            return !SAOperator ? User : SALogin;
        }
        public string GetPasswordFirm()
        {
            return !SAOperator ? Password :
                    (!SAEmptyPass ? SAPass : "");
        }


        /// <summary>
        /// The configuration getters differ only in using UserConfig and PasswordConfig for a
        /// non-SA operator; the SA branch is shared with the firm getters.
        /// </summary>
        public string GetUserNameConfig()
        {
            return !SAOperator ? UserConfig : SALogin;
        }
        public string GetPasswordConfig()
        {
            return !SAOperator ? PasswordConfig :
                    (!SAEmptyPass ? SAPass : "");
        }

        /// <summary>
        /// false selects the general getters, true the configuration getters.
        /// </summary>
        public string GetUserName(bool _config)
        {
            return !_config ? GetUserName() : GetUserNameConfig();
        }
        public string GetPassword(bool _config)
        {
            return !_config ? GetPassword() : GetPasswordConfig();
        }
        #endregion


        /// <summary>
        /// A timeout of 0 leaves out the Connection Timeout part, so the provider's default timeout
        /// applies; the other values are inserted exactly as given.
        /// </summary>
        internal string SQLBuilderConnectionStringDatabase(string server, string database, string trustedConnection, int timeout = 0)
        {
            string timeoutPart = (timeout == 0) ? "" : string.Format(";Connection Timeout={0}", timeout);
            return string.Format("Provider=SQLOLEDB;Server={0};Database={1};Persist Security Info=False;Trusted_Connection={2}{3}",
                server /*SQL Server*/, database/*CDN_KNF_Konfiguracja*/, trustedConnection/*TrustedConnection*/, timeoutPart);
        }
        /// <summary>
        /// Without a Database part the connection opens in the login's default database, which
        /// suits server-level commands such as RESTORE HEADERONLY.
        /// </summary>
        internal string SQLBuilderConnectionString(string server, string trustedConnection, int timeout = 0)
        {
            string timeoutPart = (timeout == 0) ? "" : string.Format(";Connection Timeout={0}", timeout);
            return string.Format("Provider=SQLOLEDB;Server={0};Persist Security Info=False;Trusted_Connection={1}{2}",
                server /*SQL Server*/, trustedConnection/*TrustedConnection*/, timeoutPart);
        }
        /// <summary>
        /// Converts the flag to the "Yes"/"No" text the string overload expects, so true gives
        /// Trusted_Connection=Yes.
        /// </summary>
        internal string SQLBuilderConnectionString(string server, bool trustedConnection, int timeout = 0)
        {
            string trusted = trustedConnection ? "Yes" : "No";
            return SQLBuilderConnectionString(server, trusted, timeout);
        }

        /// <summary>
        /// Probes the server with a fixed timeout of 500; any non-zero result counts as reachable
        /// and is stored in sqlServerOk as well as returned.
        /// </summary>
        public async Task<bool> CheckSqlServer(string serverName, string user, string pass, bool trustedConnection)
        {
            var n = new AsyncDbConnection();
            sqlServerOk = await n.TestServer(serverName, user, pass, trustedConnection, 500) != 0;
            return sqlServerOk;
        }
        /// <summary>
        /// Probes with Windows authentication and empty credentials, using the same timeout and
        /// result rule as the overload above.
        /// </summary>
        public async Task<bool> CheckSqlServer(string serverName)
        {
            var n = new AsyncDbConnection();
            sqlServerOk = await n.TestServer(serverName, "", "", true, 500) != 0;           
            return sqlServerOk;
        }

		/// <summary>
		/// The check runs on a thread pool thread; SAOperator receives this presenter so it can
		/// read and write the presenter's settings.
		/// </summary>
		public async Task CheckSAOperator()
		{			
            SAOperator sa = new SAOperator();
            sa.Presenter = this;
			await Task.Run(() => sa.CheckAsynk());
		}
        /// <summary>
        /// A quick asynchronous probe of FirmBaseServer with the general credentials runs first;
        /// SqlServerChecker runs only if it succeeds. sqlServerOk ends true only when Check returns
        /// non-zero and Connect_Open does not throw; an exception is shown through MessageShower
        /// from the background thread and leaves the flag false.
        /// </summary>
        public async Task CheckServer()
        {            
            sqlServerOk = false;
            if (await CheckSqlServer(FirmBaseServer, GetUserName(), GetPassword(), !NoTrustedConnection))
            {
                var sql = new SqlServerChecker();
                sql.Presenter = this;
                await Task.Run(() =>
                {
                    try
                    {
                        sqlServerOk = false;
                        if (sql.Check(true) != 0)
                        {
                            sql.Connect_Open();
                            sqlServerOk = true;
                        }
                    }
                    catch (Exception e)
                    {
                        Context.MessageShower.ShowMessage(e);
                    }
                });
            }
        }
        /// <summary>
        /// Synchronous form of the checker step in CheckServer, with no preliminary probe; callers
        /// read the outcome from SqlServerOk.
        /// </summary>
        public void CheckServerS()
        {
            SqlServerChecker sql = new SqlServerChecker();
            sql.Presenter = this;
            try
            {
                sqlServerOk = false;
                if (sql.Check(true) != 0)
                {
                    sql.Connect_Open();
                    sqlServerOk = true;
                }
            }
            catch (Exception e)
            {
                Context.MessageShower.ShowMessage(e);
            }            
        }
        /// <summary>
        /// Unlike CheckServerS this returns the outcome instead of setting sqlServerOk, and
        /// exceptions are shown only when _showError is true; otherwise a failure just returns
        /// false.
        /// </summary>
        public bool CheckServerFirm(bool _showError)
        {
            bool return_val = false;
            SqlServerChecker sql = new SqlServerChecker();
            sql.Presenter = this;
            try
            {
                return_val = false;
                if (sql.CheckFirm(_showError) != 0)
                {
                    sql.Connect_Open_Firm();
                    return_val = true;
                }
            }
            catch (Exception e)
            {
                if (_showError)
                    Context.MessageShower.ShowMessage(e);
            }

            return return_val;
        }

        /// <summary>
        /// Checks the server as entered, then asks SQL Server for its own name. If the name
        /// differs, the new name is tried silently; if that fails the old name is restored and, in
        /// an elevated process, a client alias mapping the new name to the server's address data is
        /// written to the registry, the new name is set and the server checked again. Without
        /// elevation the view is asked to restart as administrator and SqlServerOk is set to false.
        /// </summary>
        public void CheckServerName()
        {
            ServerNameAliasCreator snhc = new ServerNameAliasCreator();
            if (snhc.IsIpAddressValid(FirmBaseServer))
            {
                if (!snhc.IpAddressContainsPort(FirmBaseServer))
                {
                    DataBaseServer = FirmBaseServer + ":1433";
                }
                // A colon before a port is replaced by a comma, the separator SQL Server client
                // connection strings use between host and port.
                DataBaseServer = FirmBaseServer.Replace(':', ',');
            }
            // The name is captured after the rewrite above, so for an IP address oldName already
            // holds the comma form.
            var oldName = FirmBaseServer;

            CheckServerS();
            // Wykonuje się ja nazwa serwera jest IP
            if (SqlServerOk == false)
            {
                return;
            }
            var newName = snhc.GetServerName(FirmBaseServer, !NoTrustedConnection, GetUserName(), GetPassword());

            // An unchanged name needs no alias; the server is checked once more and the method
            // returns.
            if (newName == oldName)
            {
                CheckServerS();
                return;
            }
            // Jak nazwy protokołu Lokalnego różna od IP
            DataBaseServer = newName;            
            // The silent check catches its own exceptions, so a failure here leads to the alias
            // step instead of an error message.
            if (!CheckServerSNoEx())
            {
                DataBaseServer = oldName;

                if (snhc.IsCurrentProcessElevated())
                {
                    string fullIpAddress = snhc.GetFullIpAddress(FirmBaseServer, !NoTrustedConnection, GetUserName(), GetPassword());
                    string serverData = snhc.GetServerDataFromIpAddress(fullIpAddress);

                    snhc.RegisterSqlServerAliasInRegistry(newName, serverData);
                    DataBaseServer = newName;
                    System.Threading.Thread.Sleep(1000);
                    CheckServerS();                   
                }
                else
                {
                    // Both names are handed to the view for the restart; SqlServerOk is cleared so
                    // callers treat the server as not connected.
                    View.RestartAsAdmin(oldName, newName);
                    SqlServerOk = false;
                }
            }            
        }
        /// <summary>
        /// Checks without showing anything: CheckNoEx is called with false and any exception,
        /// including one from Connect_Open, makes the method return false.
        /// </summary>
        public bool CheckServerSNoEx()
        {
            SqlServerChecker sql = new SqlServerChecker();
            sql.Presenter = this;
            try
            {
                sqlServerOk = false;
                if (sql.CheckNoEx(false) != 0)
                {
                    sql.Connect_Open();
                    sqlServerOk = true;
                }
      
            }
            catch
            {
                return false;
            }
            
            return sqlServerOk;
        }

        /// <summary>
        /// Configuration counterpart of CheckServerFirm with the same return and error display
        /// rules.
        /// </summary>
        public bool CheckServerConfig(bool _showError)
        {
            bool return_val = false;
            SqlServerChecker sql = new SqlServerChecker();
            sql.Presenter = this;
            try
            {
                return_val = false;
                if (sql.CheckConfig(_showError) != 0)
                {
                    sql.Connect_Open_Config();
                    return_val = true;
                }
            }
            catch (Exception e)
            {
                if (_showError)
                    Context.MessageShower.ShowMessage(e);
            }

            return return_val;
        }
        /// <summary>
        /// Settings are reset first, so an empty name or an unreachable server leaves SqlServerOk,
        /// SAOperator and SAEmptyPass all false. Only after a successful probe are both server
        /// fields set to serverName and the SA check run.
        /// </summary>
        public async Task TestSqlServer(string serverName)
        {

            ResetSqlSettings();
            if (serverName != string.Empty)
            {
                await CheckSqlServer(serverName);
                if (SqlServerOk == true)
                {
                    DataBaseServer = serverName;
                    await CheckSAOperator();
                }
            }
        }

		/// <summary>
		/// The list is loaded by SqlServerChecker, which receives this presenter and works on its
		/// settings.
		/// </summary>
		public void LoadFirmDatatabaseList()
		{
            SqlServerChecker sql = new SqlServerChecker();
            sql.Presenter = this;
            sql.LoadFirmDatatabaseList();
		}

		public void ResetSqlSettings()
		{
			SqlServerOk = false;
			SAOperator = false;
			SAEmptyPass = false;
		}

		/// <summary>
		/// Every character outside ASCII letters and digits becomes an underscore, one for one:
		/// "Firma Demo-1" gives "Firma_Demo_1", and "Łódź" gives "__d_" because non-ASCII letters
		/// are replaced too; a null name throws.
		/// </summary>
		public string NormalizeDatabaseName(string Name)
		{
		    Regex r = new Regex("[^a-zA-Z0-9]"); 
		    return r.Replace(Name, "_"); 

		}
        
        /// <summary>
        /// BaseDirectory normally ends with a separator, so GetDirectoryName only removes that
        /// separator and the result is the application folder itself: "C:\App\" gives
        /// "C:\App\CDN_Demo.bac".
        /// </summary>
        public string GetDemoBacPath()
        {
            string pml = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
            return System.IO.Path.Combine(pml, "CDN_Demo.bac");
        }
        /// <summary>
        /// Looks at the disk on each call; DemoBacIsHere uses it, so that property is never cached.
        /// </summary>
        private bool DemoBacExists()
        {
            return System.IO.File.Exists(GetDemoBacPath());
        }

        /// <summary>
        /// Logs in to the company named "Firma Demo" as OperatorCode and, if that login throws,
        /// retries as ADMIN; then a session is created, a ScriptRunner receives the script and the
        /// command is evaluated. Any failure, including a failed second login, unlocks the
        /// application and rethrows the original exception.
        /// </summary>
        public void ExecuteJScript(string script, string command)
        {
            try
            {
                CDNBase.ILogin login = null;

                try
                {
                    login = Application.Login(
                        OperatorCode, "",
                        "Firma Demo",
                        1L, 1L, 1L, 1L, 1L, 1L, 1L, 1L, 1L, 1L, 1L, 1L
                        );
                }
                catch (Exception)
                {
                    login = Application.Login(
                        "ADMIN", "",
                        "Firma Demo",
                        1L, 1L, 1L, 1L, 1L, 1L, 1L, 1L, 1L, 1L, 1L, 1L
                        );
                }

                // When neither login throws but the result is null, no script runs and the method
                // returns without error.
                if (login != null)
                {
                    login.CreateSession();
                    var sr = login.CreateObject("CDNBase.ScriptRunner") as CDNBase.IScriptRunner;
                    sr.AddCode(script);
                    sr.Eval(command, null);
                }
            }
            catch
            {
                Application.UnlockApp();
                throw;
            }
        }

        public bool IDD_RESTORE_CONFIRMATION
        {
            // True when the last checked backup is neither a firm nor a configuration backup.
            get { return !ConfigFile && !FirmFile; }
        }
        public bool IDD_CONFIG_RESTORE_NAME
        {
            get { return ConfigFile; }
        }
        public bool ConfigDatabaseExists
        {
            get
            {
                return GetConfigDatabaseExists(ConfigBaseName);
            }
        }

        /// <summary>
        /// The lookup is an exact, case-sensitive match in Bases, so "cdn_knf_x" does not find
        /// "CDN_KNF_X"; Bases must not be null.
        /// </summary>
        public bool GetConfigDatabaseExists(string _name)
        {
            return (Bases.IndexOf(_name) == -1 ? false : true);
        }
        /// <summary>
        /// Returns an empty string when the access object or its application is missing; otherwise
        /// the application is cast to the concrete Application class, and any other implementation
        /// makes the cast throw.
        /// </summary>
        public string HASPKeyNumber
        {
            get
            {
                string return_val = "";
                if (Context.OptimaAccess != null)
                {
                    if (Context.OptimaAccess.Application != null)
                        return_val = ((CDNBase.Application)Context.OptimaAccess.Application).HASPKeyNumberEx;
                }
                return return_val;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no configuration access; otherwise the stored
        /// "NIP" value is returned as read.
        /// </summary>
        public string NIP
        {
            get
            {
                string return_val = "";
                if (Context.ConfigAccess != null)
                {
                    return_val = Context.ConfigAccess.GetValue("NIP");
                }
                return return_val;
            }
        }

        public BackupModeEnum BackupMode
        {
            get
            {
                return _BackupMode;
            }
            set
            {
                _BackupMode = value;
            }
        }

        public WizzardModeEnum WizzardMode
        {
            get
            {
                return _WizzardMode;
            }
            set
            {
                _WizzardMode = value;
            }
        }

        public string DatabaseDescription
        {
            get
            {
                return databaseDescription;
            }
            set
            {
                databaseDescription = value;
            }
        }

        /// <summary>
        /// Set by CheckFirmDatabaseExisting; writing it directly does not check anything.
        /// </summary>
        public bool FirmDatabaseExists
        {
            get
            {
                return _FirmDatabaseExists;
            }
            set
            {
                _FirmDatabaseExists = value;
            }
        }

        /// <summary>
        /// Starts as true because the constructor sets the backing field.
        /// </summary>
        public bool VerifyDatabase
        {
            get
            {
                return _VerifyDatabase;
            }
            set
            {
                _VerifyDatabase = value;
            }
        }

        public bool NoTrustedConnectionFirm
        {
            get
            {
                return noTrustedConnectionFirm;
            }
            set
            {
                noTrustedConnectionFirm = value;
            }
        }

        public bool NoTrustedConnectionConfig
        {
            get
            {
                return noTrustedConnectionConfig;
            }
            set
            {
                noTrustedConnectionConfig = value;
            }
        }

        public string UserConfig
        {
            get
            {
                return userConfig;
            }
            set
            {
                userConfig = value;
            }
        }

        public string PasswordConfig
        {
            get
            {
                return passwordConfig;
            }
            set
            {
                passwordConfig = value;
            }
        }



        /// <summary>
        /// The firm is looked up through the application's indexer with FirmBaseName, and an
        /// exception from that lookup means the firm is missing. With no Application nothing is
        /// looked up and the result stays true; either way the result is also stored in
        /// FirmDatabaseExists.
        /// </summary>
        public bool CheckFirmDatabaseExisting()
        {
            bool return_val = true;
            try
            {
                if (Application != null)
                {
                    object firma = Application[FirmBaseName];
                    return_val = true;
                }
            }
            catch
            {
                return_val = false;
            }
            FirmDatabaseExists = return_val;
            return return_val;
        }

        private void MyLog(string msg)
        {
        }

        #region file
        /// <summary>
        /// Sprawdza czy plik bak istnieje na serwerze sql. 
        /// </summary>
        /// <param name="FileName">Nazwa Pliku</param>
        /// <param name="Config">true gdy operacja ma być wykonana w bazie Konfiguracja</param>
        /// <returns></returns>
        /// <exception cref="Exception">Zasięg ADO</exception>
        public bool FileOnServerExists(string FileName, bool Config)
        {
            // A null or empty name returns false without querying the server; otherwise ADO errors
            // from the query reach the caller.
            return !string.IsNullOrEmpty(FileName) && RemoteBackupFileExists(FileName, Config);
        }
        /// <summary>
        /// Single quotes are doubled before the path is placed in the statement, so a'b.bak becomes
        /// N'a''b.bak'. The statement runs on the firm or configuration server chosen by config,
        /// and at least one returned row means the file holds a readable backup header.
        /// </summary>
        protected virtual bool RemoteBackupFileExists(string filePath, bool config)
        {
            const string Sql = "RESTORE HEADERONLY FROM DISK = N'" + "{0}" + "'";
            var Sql1 = Sql.Replace("{0}", (filePath ?? string.Empty).Replace("'", "''"));
            Recordset rs = ExecuteSQL(Sql1, config);
            return rs != null && rs.RecordCount != 0;
        }
        #endregion

        #region FirmNameExists/FirmNameIsOk
        /// <summary>
        /// The name is passed as a parameter, not concatenated; the query returns 1 or 0, so the
        /// comparison with 1 is true exactly when a matching row exists in the configuration
        /// database.
        /// </summary>
        public bool FirmNameExists(string _value)
        {
            return 1 == Context.Data.SqlUtils.GetSqlInt(
                string.Format("if exists(select * from {0}.Bazy where Baz_Nazwa = @DatabaseName) select 1 else select 0", "cdn"),
                Context.Data.CreateConfigConnection(),
                new SqlParameter("@DatabaseName", SqlDbType.VarChar) { Value = _value }
            );
        }

        /// <summary>
        /// The name is trimmed first; an empty result returns false with exists false and runs no
        /// query. Otherwise "  Alfa " is checked as "Alfa": an existing name returns false with
        /// exists true, and a new name returns true with exists false. A null value throws.
        /// </summary>
        public bool FirmNameIsOk(string value, ref bool exists)
        {
            bool toReturn = false;
            exists = false;

            value = value.Trim();

            if (value != string.Empty)
            {
                toReturn = !(FirmNameExists(value));
                exists = !toReturn;
            }

            return toReturn;
        }
        #endregion

        #region DatabaseNameIsOk
        /// <summary>
        /// Rejects names containing a space, dot, double quote, apostrophe, hyphen or exclamation
        /// mark, so "my-db" fails; any other character, such as a slash, passes here. A null value
        /// throws.
        /// </summary>
        public bool DatabaseNameIsOk(string _value)
        {
            char[] charsToAvoid = { ' ', '.', '"', '\'', '-', '!' };
            return _value.IndexOfAny(charsToAvoid) == -1 ? true : false;
        }

        #endregion

        #region RecordsetFieldAsString
        /// <summary>
        /// Returns an empty string when the recordset is null, empty or past its last row. A failed
        /// field read, such as an unknown name, is rethrown when _throwEx is true and otherwise
        /// gives an empty string.
        /// </summary>
        public string RecordsetFieldAsString(Recordset _rs, string _fieldName, bool _throwEx = true)
        {
            string return_val = "";
            if (_rs != null && _rs.RecordCount != 0 && !_rs.EOF)
            {
                try
                {
                    return_val = (_rs.Fields[_fieldName].Value).ToString();
                }
                catch
                {
                    if (_throwEx)
                        throw;
                }
            }
            return return_val;

        }
        #endregion

        #region RecordsetMoveFirst
        /// <summary>
        /// MoveFirst is skipped for null or empty recordsets; the same instance is returned so the
        /// call can wrap ExecuteSQL directly.
        /// </summary>
        public Recordset RecordsetMoveFirst(Recordset _rs)
        {
            Recordset rs = _rs;
            if (rs != null && rs.RecordCount != 0)
            {
                rs.MoveFirst();
            }
            return rs;
        }
        #endregion

        #region ExtractDatabaseName
        /// <summary>
        /// Only a leading, case-sensitive "CDN_" is removed: "CDN_Alfa" gives "Alfa", while
        /// "cdn_Alfa" and "XCDN_A" are unchanged. A null name throws.
        /// </summary>
        public string ExtractDatabaseName(string _name)
        {
            string return_val = _name;
            if (return_val.IndexOf("CDN_") == 0)
            {
                return_val = return_val.Substring(4); // Obietamy "CDN_" 
            }
            return return_val;
        }
        #endregion

        #region CheckFile

        /// <summary>
        /// Reads the header of FirmFileName on the firm server, compares the backup's SQL major
        /// version with the server's, and classifies the backup by matching BackupName against the
        /// firm and configuration descriptions. Every failure leaves as an OptimaMessageException:
        /// BackupFromPreviousSqlVersion passes through unchanged and everything else becomes
        /// WrongErpFormat, so a call either returns true or throws.
        /// </summary>
        public bool CheckFile()
        {
            bool return_val = true;
            try
            {
                Recordset rs = RecordsetMoveFirst(ExecuteSQL("RESTORE HEADERONLY FROM DISK='" + (FirmFileName ?? string.Empty).Replace("'", "''") + "'", false));
                // BackupName is read with _throwEx false, so a missing value gives an empty string
                // and the backup is treated as neither kind; the other fields throw, which ends as
                // WrongErpFormat.
                string backupName = RecordsetFieldAsString(rs, "BackupName", false);
                string backupVerMajor = RecordsetFieldAsString(rs, "SoftwareVersionMajor");
                string databaseName = RecordsetFieldAsString(rs, "DatabaseName");
                DatabaseDescription = RecordsetFieldAsString(rs, "BackupDescription");

                // Takes the part of ProductVersion before the first dot, so "15.0.2000.5" gives
                // "15".
                rs = RecordsetMoveFirst(ExecuteSQL(
                    "Select SUBSTRING(CAST(serverproperty('ProductVersion') AS nvarchar), 1, CHARINDEX('.', CAST(serverproperty('ProductVersion') AS nvarchar)) - 1) as VersionMajor"
                    , false));
                string sqlVer = RecordsetFieldAsString(rs, "VersionMajor");

                // Only a major version 9 backup on a major version 8 server is rejected here.
                if (backupVerMajor == "9" && sqlVer == "8")
                {
                    throw new OptimaMessageException(OptimaMessageId.WrongErpFormat);
                }
                if (backupName == ERPFirmDBDescription)
                {
                    FirmFile = true; ConfigFile = false;
                }
                else if (backupName == ERPConfigDBDescription)
                {
                    FirmFile = false; ConfigFile = true;
                }
                else
                {
                    FirmFile = false; ConfigFile = false;
                }

                // The firm name is taken from any database name with a leading "CDN_", not only
                // from firm backups: "CDN_Alfa" gives "Alfa", a configuration backup of
                // "CDN_KNF_X" gives "KNF_X" for both names, and an unmarked "Sales" leaves
                // FirmBaseName empty.
                FirmBaseName = FirmFile || databaseName.IndexOf("CDN_") == 0 ? ExtractDatabaseName(databaseName) : "";
                ConfigBaseName = ConfigFile ? ExtractDatabaseName(databaseName) : "";
            }
            catch (OptimaMessageException e)
            {
                return_val = false;
                if (e.MessageId == OptimaMessageId.BackupFromPreviousSqlVersion)
                {
                    // klient jest informowany wcześniej
                    throw e;
                }
                throw new OptimaMessageException(OptimaMessageId.WrongErpFormat);
            }
            catch
            {
                return_val = false;
                throw new OptimaMessageException(OptimaMessageId.WrongErpFormat);
            }
            return return_val;
        }

        /// <summary>
        /// A configuration-only backup is rejected with ConfigPlusConfig; in every other case
        /// CheckFile's result is returned, and CheckFile's exceptions are not caught here.
        /// </summary>
        public bool CheckFirmFile()
        {
            bool return_val = CheckFile();
            if (!FirmFile && ConfigFile)
                throw new OptimaMessageException(OptimaMessageId.ConfigPlusConfig);
            if (!FirmFile && !ConfigFile)
                return_val = true;
            return return_val;
        }
        #endregion

        /// <summary>
        /// Gives the same result as IDD_RESTORE_CONFIRMATION: true when CheckFile found neither a
        /// firm nor a configuration backup.
        /// </summary>
        public bool NoErpDatabase()
        {
            return (!FirmFile && !ConfigFile);
        }

        /// <summary>
        /// Opens the firm database with the firm server settings and reads the server and database
        /// names stored there, then points the configuration settings at them. When a configuration
        /// name is given and it differs from the application's current configuration server or
        /// database, the user is asked whether to disconnect, and the answer is both stored in
        /// Disconnect and returned; otherwise the result is true. The application field must be
        /// set.
        /// </summary>
        public bool OpenBase()
        {
            bool callRestore = true;
            SystemCDN sys = new SystemCDN(OpenADOConnection(false, true));
            string sqlServer = sys.SqlServer;
            string firmDatabaseName = sys.FirmDatabaseName;
            string configDatabaseName = sys.ConfigDatabaseName;

            ConfigBaseServer = sqlServer;
            ConfigBaseName = configDatabaseName;
            FirmName = firmDatabaseName;

            if (!String.IsNullOrEmpty(configDatabaseName))
            {
                if ((application.Configuration.Server != sqlServer) ||
                                        (application.Configuration.Database != configDatabaseName))
                {
                    callRestore = Context.MessageShower.ShowMessage(OptimaMessageId.UsingConfigDB, // "Odtwarzając plik powiązany z bazą konfiguracyjną {0} należy przedtem odłączyć się od niej. Czy chcesz odłączyć się od tej bazy?",
                                        new MessageParameter("1", configDatabaseName)) == ViewResult.Yes;
                    Disconnect = callRestore;
                }
            }

            sys.Dispose();


            return callRestore;
        }

        /// <summary>
        /// Names already in Bases are kept as they are; any other name gets the "CDN_KNF_" prefix
        /// unless it already starts with "CDN_" in any case, which covers "CDN_KNF_" as well.
        /// "Biuro" gives "CDN_KNF_Biuro", while "cdn_x" is unchanged.
        /// </summary>
        public string NormalizeConfigDatabaseName(string _value)
        {
            if (!GetConfigDatabaseExists(_value))
            {
                const string toSearch = "CDN_KNF_";
                const string part = "CDN_";

                if (_value.ToUpper().IndexOf(toSearch) != 0 && _value.ToUpper().IndexOf(part) != 0)
                {
                    _value = toSearch + _value;
                }
            }
            return _value;
        }

        // zabezpieczenie 
        public static string CDN_KNF_Konfiguracja
        {
            get { return "CDN_KNF_Konfiguracja"; }
        }
        // zabezpieczenie 
        public static string CDN_Deomo_Bac
        {
            get { return "CDN_Demo.bac"; }
        }

        public string BacPath { get { return bacPath; } set { bacPath = value; } }
        /// <summary>
        /// Write-only: one assignment points both the firm and the configuration settings at the
        /// same server.
        /// </summary>
        public string DataBaseServer { set { FirmBaseServer = ConfigBaseServer = value; } }
        /// <summary>
        /// w pierwszym uruchomieniu 
        /// </summary>
        public int IsQuickStartWizard { get { return (FirstRun == 2 && ServerIsLocal) ? 1 : 0; } }
        
        /// <summary>
        /// Starts at 1000 from the constructor and is passed to the connection string builders,
        /// where 0 leaves the timeout part out.
        /// </summary>
        public int ConnectionTimeout { get { return connectionTimeout; } set { connectionTimeout = value; } }

        public string OperatorCode { get { return operatorCode; } set { operatorCode = value; } }
        public string OperatorName { get { return operatorName; } set { operatorName = value; } }
        public bool FillDemo { get { return fillDemo; } set { fillDemo = value; } }
        public bool Alert { get { return alert; } set { alert = value; } }

        public int FirstRun { get { return firstRun; } set { firstRun = value; } }
        public bool ServerIsLocal { get { return serverIsLocal; } set { serverIsLocal = value; } }

        /// <summary>
        /// Read by GetConfigDatabaseExists and NormalizeConfigDatabaseName; InitDefault starts it
        /// as an empty list.
        /// </summary>
        public List<String> Bases { get { return bases; } set { bases = value; } }
        public int NewDatabaseID { get { return newDatabaseID; } set { newDatabaseID = value; } }


        #region fields
        int newDatabaseID;
        string operatorCode;
        string operatorName;
        string firmFileName;
        string configFileName;
        string bacPath;
        bool replaceDatabase;
        bool civ;
        /// <summary>
        /// Shared result of the server checks: CheckSqlServer, CheckServer, CheckServerS and
        /// CheckServerSNoEx write it, while TestSqlServer and CheckServerName read it through
        /// SqlServerOk.
        /// </summary>
        bool sqlServerOk;
        string errorMessage;
        int firstRun;
        bool serverIsLocal;
        int connectionTimeout;
        bool fillDemo;
        bool alert;
        List<string> bases;

        /// <summary>
        /// A new ERP.ERPHR is created on every read, and the name is produced by formatting the
        /// "{0}" pattern.
        /// </summary>
        public string ErpName 
        {
            get
            {
                var hr = new ERP.ERPHR();
                return hr.FormatErpName("{0}");
            }
        }
        /// <summary>
        /// These strings are looked up by key from a new ERP.ERPHR on every read; CheckFile
        /// compares backup names with the two descriptions, and the backup path key names the
        /// registry key used below.
        /// </summary>
        public string LoginRegistryPath { get { return new ERP.ERPHR().GetString("ApplicationLoginRegistryPath"); } }
        public string ERPConfigDBDescription { get { return new ERP.ERPHR().GetString("ConfigDBDescription"); } }
        public string ERPFirmDBDescription { get { return new ERP.ERPHR().GetString("FirmDBDescription"); } }
        public string ERPBackupRegistryPathKey { get { return new ERP.ERPHR().GetString("ERPBackupRegistryPathPath"); } }

        /// <summary>
        /// The getter reads "Database folder" under HKEY_CURRENT_USER and falls back to "C:\" when
        /// the value is missing; a trailing backslash is added when absent, so "D:\Kopie" gives
        /// "D:\Kopie\", while an empty stored value stays empty. The setter stores only the folder
        /// of the given path, so "D:\Kopie\firma.bak" stores "D:\Kopie"; null or empty values are
        /// ignored and errors are swallowed.
        /// </summary>
        public string ERPBackupRegistryPath
        {
            get
            {
                string bkp = "C:\\";
                object o = RegistryKeyEx.GetValueNoEx(Microsoft.Win32.Registry.CurrentUser, ERPBackupRegistryPathKey, "Database folder");
                bkp = (o != null) ? o.ToString() : "C:\\";
                if (bkp.Length > 0 && bkp[bkp.Length - 1] != '\\')
                    bkp += @"\";
                return bkp;
            }
            set
            {
                if (!value.IsNullOrEmpty())
                {
                    try
                    {
                        string dir = Path.GetDirectoryName(value);
                        RegistryKeyEx.SetValueNoEx(Microsoft.Win32.Registry.CurrentUser, ERPBackupRegistryPathKey, "Database folder", dir);                        
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        // fields from User

        public string ErrorMessage { get { return errorMessage; } set { errorMessage = value; } }

        public bool SqlServerOk { get { return sqlServerOk; } set { sqlServerOk = value; } }

        public bool CIV { get { return civ; } set { civ = value; } }

        public string FirmFileName { get { return firmFileName; } set { firmFileName = value; } }

        /// <summary>
        /// Setting the file name also stores its folder in the registry through
        /// ERPBackupRegistryPath, so the next read of that property starts from this folder.
        /// </summary>
        public string ConfigFileName { get { return configFileName; } set { configFileName = value; ERPBackupRegistryPath = value; } }

        public bool ReplaceDatabase { get { return replaceDatabase; } set { replaceDatabase = value; } }

        // Publiczne Dane dotyczące Funkcji i Procedur
        public bool DemoBacIsHere { get { return DemoBacExists(); } }
        protected int operatorID;
        protected bool saOperator;          //rzeczywiste ustawienie konta SA (dla raportu)
        protected bool saEmptyPass;
        protected bool noTrustedConnection;
        protected bool noTrustedConnectionFirm;
        protected bool noTrustedConnectionConfig;
        protected string user;
        protected string password;
        protected string userConfig;
        protected string passwordConfig;
        protected string firmName;
        protected string databaseDescription; //opis firmy dla demobaz
        protected string firmBaseName;        //demobaz + dowolna baza ktora bedzie podlaczona
        protected string firmBaseServer;      //j.w
        protected string configBaseName;      //kofuguracja CDN_KNF_(nazwa baza).
        protected string configBaseServer; //j.w.
        protected string comment;
        protected bool disconnect;            //czy odlaczyc sie od bazy
        protected bool active;         //czy operator jest aktywny
        protected bool disableAnotherOperator; //czy operator resetuje poprzednio skonfigurowanego administratora
        // z IBaseSheetPresenterExtended
        bool _FirmDatabaseExists;
        bool _VerifyDatabase;
        #endregion
    }
}
