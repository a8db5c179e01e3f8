/*
 * Keeps the state of one operator session on top of an IOptimaCoreLoginManager. Almost every
 * member reads Application or LoginInfo through that manager, so they stay null or false until an
 * Init method or CreateApplicationObject supplies it, and again after Logout. Login,
 * TryLoginDomain and ChangeCompany share a retry path: in CIV mode, one COM error makes them wait
 * for the company database to return to multi-user access, then repeat the call once. DoConvertCiv
 * backs up and converts a database and logs each stage to an external settings database. The
 * cached currency symbol is pushed into the thread culture on refresh.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using CDNBase;
using log4net;
using Microsoft.Win32;
using Optima.Base.Abstractions.License;
using Optima.Common.ApiIntegration;
using Optima.Common.ComEvents;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.RemoteCommunication;
using Optima.Common.ViewResources;
using Optima.ERP;

namespace Optima.Common
{
    /// <summary>
    /// Finanse i Księgowo¶æ Optima
    /// Warstwa dostêpu
    /// Konwersja i operacje na danych
    /// Obs³uga baz danych
    /// </summary>
    public class OptimaAccess : IOptimaAccess, ISystemCurrencySymbolCache
    {
        /// <summary>
        /// Strings start empty rather than null, so their getters return "" before any login;
        /// GlobalVariables receives this instance as its back reference.
        /// </summary>
        public OptimaAccess()
        {
            optimaDirectory = string.Empty;
            this.puescPasswordCache = "";
            this.ksefThumbPrint = "";
            this.conversionCompanyName = "";
            this.globalVariables = new GlobalVariables(this);
        }

        #region OperatorLogin

        /// <summary>
        /// Czy operator jest zalogowany?
        /// </summary>
        public bool IsLoggedIn
        {
            // False both before a login manager is supplied and after Logout has set it to null.
            get { return loginManager?.IsLoggedIn ?? false; }
        }

        /// <summary>
        /// Get identifier of currently logged operator. This is recommended way to get currently logged operator identifier. 
        /// </summary>
        public int? GetLoggedOperatorId()
        {
            // Returns null instead of throwing when no one is logged in, because LoginInfo would
            // be null then.
            return IsLoggedIn ? LoginInfo.OperatorID : (int?)null;
        }

        /// <summary>
        /// Tri-state cache for CIV, where null means not read yet; no member shown here clears it,
        /// so the first value read stays for the life of this instance, even across Logout.
        /// </summary>
        private bool? civ;

        /// <summary>
        /// Czy uruchomiony Optima.exe jako serwis CIV
        /// </summary>
        public bool IsCivAccessGranted => CIV;

        public bool CIV
        {
            get
            {
                // While Application is null nothing is cached, so later reads retry once an
                // application object exists.
                if (!civ.HasValue && Application != null)
                    civ = Application.CIV.Condition();
                return civ.HasValue && civ.Value;
            }
        }

        /// <summary>
        /// Czy Optima korzysta z danych bazy danych zainicjowanych w Terminalu?
        /// </summary>
        public bool UseDataFromTerminalClient
        {
            get
            {
                return Application != null && Application.UseDataFromTerminalClient.Condition();
            }
        }

        /// <summary>
        /// Czy Optima wystartowane w trybie lokalnym?
        /// </summary>
        public bool BRMode
        {
            // Only an AppWorkMode of exactly 4 counts; with no application object the result is
            // false.
            get { return Application != null && Application.AppWorkMode == 4; }
        }

        /// <summary>
        /// Cached the same way as civ: filled on the first read that has an application object and
        /// never cleared afterwards.
        /// </summary>
        private bool? beta;

        /// <summary>
        /// Czy Optima jest w wersji BETA
        /// </summary>
        public bool Beta
        {
            get
            {
                if (!beta.HasValue && Application != null)
                    beta = Application.BETA.Condition();
                return beta.HasValue && beta.Value;
            }
        }

        /// <summary>
        /// Informacje o zalogowanym Operatorze.
        /// </summary>
        public ILogin LoginInfo
        {
            // Gives null rather than a stale login when not logged in; CreateSession,
            // AdviseLogoutEventSink and TryLoginDomain treat that null as "no login".
            get { return loginManager != null && loginManager.IsLoggedIn ? loginManager.Login : null; }
        }

        /// <summary>
        /// Referencja do bazy danych z konfiguracj¹.     
        /// </summary>
        public IDatabase ConfigDatabase
        {
            // Null while no login manager is set, which also makes DatabaseType fall back to
            // MsSql.
            get { return Application?.Configuration; }
        }

        /// <summary>
        /// Pe³na nazwa bazy konfiguracyjnej
        /// </summary>
        [Localizable(false)]
        public string FullConfigDatabaseName
        {
            // Builds a bracketed two-part name, so server "SRV1" and database "CFG" give
            // "[SRV1].[CFG]"; it needs ConfigDatabase to be present.
            get { return "[" + this.ConfigDatabase.Server + "].[" + this.ConfigDatabase.Database + "]"; }
        }

        /// <summary>
        /// Pe³na nazwa bazy firmowej
        /// </summary>
        [Localizable(false)]
        public string FullCompanyDatabaseName
        {
            // Same format for the company database; it needs a login with a selected company,
            // because LoginInfo is null when no one is logged in.
            get { return "[" + this.LoginInfo.Firm.Server + "].[" + this.LoginInfo.Firm.Database + "]"; }
        }

        /// <summary>
        /// Empty until FindOptimaDirectory runs; every Init method reruns that lookup.
        /// </summary>
        private string optimaDirectory;

        /// <summary>
        /// Katalog programu
        /// </summary>
        public string OptimaDirectory
        {
            get { return optimaDirectory; }
        }

        /// <summary>
        /// Informaja, czy obiekt Application zablokowany!
        /// </summary>
        public bool ApplicationLocked
        {
            // True only when an application object exists and the login manager reports it as
            // locked.
            get { return Application != null && (loginManager?.ApplicationLocked ?? false); }
        }

        /// <summary>
        /// Cleared to an empty string by Logout.
        /// </summary>
        private string puescPasswordCache;

        /// <summary>
        /// Cache hasla PUESC
        /// </summary>
        public string PuescPasswordCache
        {
            set { this.puescPasswordCache = value; }
            get { return this.puescPasswordCache; }
        }

        /// <summary>
        /// Created by the Init methods from the manager's application; InitApplication recreates it
        /// only when it takes the lock itself.
        /// </summary>
        private PasswordManager passwordManager;

        /// <summary>
        /// Only stored and exposed through LogowanieSerwisowe; nothing else in this class reads it.
        /// </summary>
        private bool logowanieSerwisowe;

        /// <summary>
        /// Certyfikat dostêpowy do KSeF
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate2 KSeFCertificate
        {
            get { return this.ksefCertificate; }
            set { this.ksefCertificate = value; }
        }

        /// <summary>
        /// Cleared by ChangeCompany and Logout, so a certificate never carries over to another
        /// company or session.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509Certificate2 ksefCertificate;

        /// <summary>
        /// Unikalny ci¹g znaków identyfikuj¹cy certyfikat dostêpowy do KSeF
        /// </summary>
        public string KSeFThumbPrint
        {
            set { this.ksefThumbPrint = value; }
            get { return this.ksefThumbPrint; }
        }

        /// <summary>
        /// Reset together with ksefCertificate in ChangeCompany and Logout.
        /// </summary>
        private string ksefThumbPrint;

        /// <summary>
        /// Zwraca aktualnie u¿ywany serwer bazodanowy
        /// </summary>
        public DbServerType DatabaseType
        {
            // SQLType() value 1 maps to PostgreSql; every other value, and a missing configuration
            // database, gives MsSql.
            get { return ConfigDatabase != null && ConfigDatabase.SQLType() == 1 ? DbServerType.PostgreSql : DbServerType.MsSql; }
        }

        /// <summary>
        /// Menedżer logowania operatora
        /// </summary>
        public IOptimaCoreLoginManager OptimaCoreLoginManager
        {
            get { return this.loginManager; }
        }

        /// <summary>
        /// Central dependency of the class; Logout disposes it and sets it to null.
        /// </summary>
        private IOptimaCoreLoginManager loginManager;

        /// <summary>
        /// Set only through the write-only QueryingHelper property and read only when the currency
        /// symbol is loaded.
        /// </summary>
        private IOptimaAccessQueryingHelper queryingHelper;

        /// <summary>
        /// Gets the <see cref="LicensePlan"/> of the current login. It can be only called after logging in.
        /// </summary>
        /// <returns><see cref="LicensePlan"/> for current login.</returns>
        /// <exception cref="System.NotSupportedException">Cannot get CurrentLicensePlan before login.</exception>
        public LicensePlan CurrentLicensePlan
        {
            get
            {
                // CIV is checked before the login test, so in CIV mode this works without a login
                // and never throws.
                if (CIV)
                    return LicensePlan.Standard;

                if (!this.IsLoggedIn)
                    throw new NotSupportedException("Cannot get CurrentLicensePlan before login.");

                return this.OptimaCoreLoginManager.CurrentLicensePlan;
            }
        }

        /// <summary>
        /// Inicjalizacja obiektu Optima z zablokowaniem obiektu Application.
        /// </summary>
        public void InitApplicationWithLocking(IOptimaCoreLoginManager optimaCoreLoginManager)
        {
            // Replaces any earlier login manager unconditionally and creates the password manager
            // before locking with flag value 2049.
            this.FindOptimaDirectory();
            this.loginManager = optimaCoreLoginManager;
            passwordManager = new PasswordManager(optimaCoreLoginManager.Application);
            optimaCoreLoginManager.LockApplication(2049);
        }

        /// <summary>
        /// Inicjalizacja obiektu Optima bez blokowania obiektu Application.
        /// </summary>
        public void InitApplicationWithoutLocking(IOptimaCoreLoginManager optimaCoreLoginManager)
        {
            // Same as InitApplicationWithLocking but without the lock, so ApplicationLocked stays
            // whatever the manager already reports.
            this.FindOptimaDirectory();

            this.loginManager = optimaCoreLoginManager;
            passwordManager = new PasswordManager(optimaCoreLoginManager.Application);
        }

        /// <summary>
        /// Inicjalizacja obiektu Optima.
        /// Blokuje obiekt Application, jeśli nie jest jeszcze zablokowany.
        /// </summary>
        public void InitApplication(IOptimaCoreLoginManager optimaCoreLoginManager)
        {
            // Keeps an already set login manager and ignores the argument in that case; the lock
            // and a new PasswordManager happen only when the current manager is not locked yet, so
            // otherwise passwordManager keeps its earlier value.
            this.FindOptimaDirectory();

            if (loginManager == null) loginManager = optimaCoreLoginManager;
            if (!this.loginManager.ApplicationLocked)
            {
                this.ApplicationLockApp(2049);
                passwordManager = new PasswordManager(Application);
            }
        }

        [Localizable(false)]
        private void FindOptimaDirectory()
        {
            // Reset first so a failed lookup cannot leave a directory from an earlier call. The
            // lookup reads the CLSID of CDNBase.AdoSession from HKEY_CLASSES_ROOT, then the
            // default value of its InprocServer32 key, which holds the path of the registered DLL.
            optimaDirectory = string.Empty;

            Microsoft.Win32.RegistryKey myKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"CDNBase.AdoSession\CLSID");
            if (myKey != null)
            {
                string guidName = (string) myKey.GetValue(string.Empty);
                if (!guidName.IsNullOrEmpty())
                {
                    myKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"CLSID\" + guidName + @"\InprocServer32");
                    if (myKey != null)
                    {
                        string dllName = (string) myKey.GetValue(string.Empty);
                        // Drops the last 12 characters of the registered path to leave the
                        // directory part.
                        optimaDirectory = dllName.Substring(0, dllName.Length - 12);
                    }
                }
            }

            if (myKey != null)
                myKey.Close();

            // Directory of the running executable, taken from the first command-line argument and
            // used only when the registry gives nothing.
            string commandLine = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);

            if (optimaDirectory.IsNullOrEmpty())
                optimaDirectory = commandLine;

            // Changes the process-wide working directory, so relative paths used anywhere
            // afterwards resolve against the program directory.
            if (!optimaDirectory.IsNullOrEmpty() && optimaDirectory != null)
                Environment.CurrentDirectory = optimaDirectory;
        }

        /// <summary>
        /// Autoryzacja operatora
        /// </summary>
        public void OperatorAuthorization(string oper, string password, byte[] modules)
        {
            // The logout sink is detached before the call and attached again afterwards, so it is
            // registered against the new login; if AuthorizeOperator throws, the sink stays
            // detached.
            if (Application != null)
            {
                UnadviseLogoutEventSink();
                this.loginManager.AuthorizeOperator(oper, password, modules);
                log.InfoFormat("Operator Authorized {0}", oper);
                AdviseLogoutEventSink();
            }
            else
                throw new ApplicationException(CommonResources.OperatorAuthorization_NoApplicationObject);
        }

        /// <summary>
        /// Logowanie operatora do optima
        /// </summary>
        public void Login(string oper, string password, string company, byte[] modules, object logManager = null)
        {
            // Flow: detach the sink, log in, attach the sink. On the one COM error handled below,
            // CIV mode waits for multi-user access and retries once; every other failure is
            // rethrown unchanged.
            if (Application != null)
            {
                try
                {
                    UnadviseLogoutEventSink();
                    this.loginManager.LoginOperator(oper, password, company, modules);
                    AdviseLogoutEventSink();
                }
                catch (COMException ex)
                {
                    // Only this HRESULT starts the wait-and-retry. Outside CIV mode
                    // multiUserModeRestored stays false, so the error is rethrown below.
                    if (ex.ErrorCode == -2147467259)
                    {
                        multiUserModeRestored = false;
                        if (CIV)
                        {
                            // logManager is dynamic, so any object with a StartOpenWait(string,
                            // Action) method works and the binding happens at run time. The
                            // company name goes into a field because the callback takes no
                            // arguments.
                            dynamic waitManager = logManager;
                            this.conversionCompanyName = company;
                            if (waitManager == null)
                                multiUserModeRestored = WaitForMultiUserModeCIV(Application[this.conversionCompanyName]);
                            else
                            {
                                Action waitForConversion = WaitForConvertedCompanyDatabase;
                                // The result is read right after StartOpenWait returns, so the
                                // retry depends on the callback having finished by then; otherwise
                                // the flag is still false and the error is rethrown.
                                waitManager.StartOpenWait(CommonResources.Login_ConversionOtherWait, waitForConversion);
                            }
                        }

                        // A bare throw keeps the original COMException and its stack trace.
                        if (!multiUserModeRestored) throw;
                        UnadviseLogoutEventSink();
                        this.loginManager.LoginOperator(oper, password, company, modules);
                        AdviseLogoutEventSink();
                    }
                    else throw;
                }

                log.InfoFormat("Login {0}, Company {1}", oper, company);
            }
            else
                throw new ApplicationException(CommonResources.OperatorAuthorization_NoApplicationObject);
        }

        /// <summary>
        /// Carries the wait result out of WaitForConvertedCompanyDatabase, because an Action cannot
        /// return a value; each login path resets it to false before waiting.
        /// </summary>
        private bool multiUserModeRestored;

        /// <summary>
        /// Holds the company name the parameterless callback needs; it is overwritten by each
        /// Login, TryLoginDomain or ChangeCompany that reaches the wait path.
        /// </summary>
        private string conversionCompanyName;

        private void WaitForConvertedCompanyDatabase()
        {
            multiUserModeRestored = WaitForMultiUserModeCIV(Application[this.conversionCompanyName]);
        }

        /// <summary>
        /// Logowanie domenowe z zestawem modułów wyznaczonym na podstawie planu licencji
        /// </summary>
        public bool TryLoginDomain(string companyName, string operatorName, LicensePlan licensePlan, bool noFirmLogin = false, bool noLicenceLogin = false)
        {
            // Standard plans use the fixed module table and every other plan uses the subscription
            // set. No wait manager is passed, so a CIV wait runs synchronously.
            byte[] moduleSet = licensePlan == LicensePlan.Standard ? this.GetStandardModules(noLicenceLogin) : this.GetSubscriptionModules(companyName, operatorName, noFirmLogin, noLicenceLogin);
            return TryLoginDomain(companyName, moduleSet, noFirmLogin);
        }

        /// <summary>
        /// Logowanie operatora do optima tylko na podstawie domeny lub nazwy 
        /// maszyny (bez has³a). Operatora mo¿na za³o¿yæ powi¹zanego z domen¹ 
        /// maszyny b¹d¿ nazw¹ komputera.
        /// </summary>
        public bool TryLoginDomain(string companyName, byte[] modules, bool noFirmLogin = false, object logManager = null)
        {
            // Same detach, call, reattach and CIV retry flow as Login, but with domain or
            // machine-name authentication.
            if (Application != null)
            {
                try
                {
                    UnadviseLogoutEventSink();
                    this.loginManager.LoginDomain(companyName, modules, noFirmLogin);
                    AdviseLogoutEventSink();
                }
                catch (COMException ex)
                {
                    if (ex.ErrorCode == -2147467259)
                    {
                        multiUserModeRestored = false;
                        if (CIV)
                        {
                            dynamic waitManager = logManager;
                            this.conversionCompanyName = companyName;
                            if (waitManager == null)
                                multiUserModeRestored = WaitForMultiUserModeCIV(Application[this.conversionCompanyName]);
                            else
                            {
                                Action waitForConversion = WaitForConvertedCompanyDatabase;
                                waitManager.StartOpenWait(CommonResources.Login_ConversionOtherWait, waitForConversion);
                            }
                        }

                        if (!multiUserModeRestored) throw;
                        UnadviseLogoutEventSink();
                        this.loginManager.LoginDomain(companyName, modules, noFirmLogin);
                        AdviseLogoutEventSink();
                    }
                    else throw;
                }
            }
            else
                throw new ApplicationException(CommonResources.OperatorAuthorization_NoApplicationObject);

            // Success is judged by whether a login exists after the call, not by the absence of an
            // exception, so the method returns false when LoginDomain returns without establishing
            // a login.
            if (LoginInfo != null)
            {
                // Firm can be null, for example after a noFirmLogin login, so the log line without
                // a company avoids dereferencing it.
                if (LoginInfo.Firm == null)
                    log.InfoFormat("LoginDomain {0}, no default company", LoginInfo.OperatorParam.Akronim);
                else
                    log.InfoFormat("LoginDomain {0}, Company {1}", LoginInfo.OperatorParam.Akronim, LoginInfo.Firm.Name);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Fixed 18-entry flag table for the Standard plan; noLicenceLogin zeroes every entry,
        /// which keeps the length but requests no module.
        /// </summary>
        private byte[] GetStandardModules(bool noLicenceLogin)
        {
            var result = new byte[18] {1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 1, 1, 1, 1, 1, 1};
            if (noLicenceLogin)
            {
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Starts from a fixed base set of modules and adds at most one paid module found on the
        /// key server; ModuleCollection.ToByteArray turns the set into the flags passed to
        /// LoginDomain.
        /// </summary>
        private byte[] GetSubscriptionModules(string companyName, string operatorName, bool noFirmLogin, bool noLicenceLogin)
        {
            var modules = new ModuleCollection
            {
                Module.Podstawowy,
                Module.FinanseBasic,
                Module.FinansePro,
                Module.LogistykaBasic,
                Module.LogistykaPro,
                Module.RetailBasic,
                Module.RetailPro,
                Module.DodatkowyOBD,
                Module.DodatkowyCRM,
                Module.DodatkowyST,
                Module.DodatkowyFA,
                Module.DodatkowyKH
            };

            // The key server is queried only when licensing is wanted; with noLicenceLogin the
            // base set only decides the array that is zeroed below.
            if (!noLicenceLogin)
            {
                var xlCoreModule = this.GetPaidSubscriptionModule(companyName, operatorName, noFirmLogin);
                if (xlCoreModule.HasValue)
                    modules.Add(xlCoreModule.Value);
            }

            byte[] result = modules.ToByteArray();
            if (noLicenceLogin)
            {
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Zmiana firmy aktywnego (czyli zalogowanego) operatora
        /// </summary>
        public void ChangeCompany(string company, byte[] modules, object logManager = null)
        {
            // Changing company needs a locked application as well; otherwise it fails with the
            // same exception as a missing application object.
            if (Application != null && (loginManager?.ApplicationLocked ?? false))
            {
                // The KSeF certificate is cleared before the attempt, so it is gone even when the
                // company change fails.
                ksefCertificate = null;
                ksefThumbPrint = "";

                try
                {
                    UnadviseLogoutEventSink();
                    this.loginManager.ChangeCompany(company, modules);
                    AdviseLogoutEventSink();
                }
                catch (COMException ex)
                {
                    if (ex.ErrorCode == -2147467259)
                    {
                        multiUserModeRestored = false;
                        if (CIV)
                        {
                            dynamic waitManager = logManager;
                            this.conversionCompanyName = company;
                            if (waitManager == null)
                                multiUserModeRestored = WaitForMultiUserModeCIV(Application[this.conversionCompanyName]);
                            else
                            {
                                Action waitForConversion = WaitForConvertedCompanyDatabase;
                                waitManager.StartOpenWait(CommonResources.Login_ConversionOtherWait, waitForConversion);
                            }
                        }

                        if (!multiUserModeRestored) throw;
                        UnadviseLogoutEventSink();
                        this.loginManager.ChangeCompany(company, modules);
                        AdviseLogoutEventSink();
                    }
                    else throw;
                }

                log.InfoFormat("Change Company {0}", company);
            }
            else
                throw new ApplicationException(CommonResources.OperatorAuthorization_NoApplicationObject);
        }

        /// <summary>
        /// Wylogowanie operatora
        /// </summary>
        public void Logout()
        {
            // The Disposed check makes a second Logout skip the manager calls.
            // ApplicationUnlockApp also detaches the logout sink before Logout runs, and after
            // disposal the manager is set to null, so Application, LoginInfo and IsLoggedIn read
            // as empty.
            if (loginManager != null && !loginManager.Disposed)
            {
                ApplicationUnlockApp();
                loginManager.Logout();
                loginManager.Dispose();
                this.loginManager = null;
            }

            // Session caches are cleared even when there was no active manager.
            this.puescPasswordCache = "";
            ksefCertificate = null;
            ksefThumbPrint = "";
            log.Info("Logout");
        }

        /// <summary>
        /// Tworzenie nowej sesji bazodanowej
        /// </summary>
        public IAdoSession CreateSession()
        {
            // Sessions come from the current login, so a session cannot be created before a login.
            if (LoginInfo == null)
                throw new ApplicationException(CommonResources.CreateSession_NoLogin);

            return LoginInfo.CreateSession();
        }

        /// <summary>
        /// Czeka na powrót bazy danych do pracy wieloużytkownikowej.
        /// Jeżeli nie wystartowano w trybie CIV, to zwaraca false;
        /// </summary>
        /// <param name="database">Baza dla której będzie czekał na przejście w tryb wieloużytkownikowy.</param>
        public bool WaitForMultiUserModeCIV(IDatabase database)
        {
            // Polls master every 10 seconds until DATABASEPROPERTYEX reports MULTI_USER for this
            // database, with no time limit. It returns true after closing and destroying the
            // IDatabase connection, returns false when any step throws, and returns false
            // immediately outside CIV mode.
            if (!CIV)
                return false;

            string databaseName = database.Database;
            // This exact string makes LogCivConversion skip its earlier-failure check. The first
            // log call is outside the try, so an error raised there reaches the caller.
            string version = "UNKOWN";
            LogCivConversion("WaitForEndConversion", "", true, databaseName, version);
            string connectionString;
            SqlCredential credential;
            while (true)
            {
                try
                {
                    // The connection string is rebuilt on each pass and points at master, so the
                    // check works while the target database is in single-user mode.
                    connectionString = "Data Source=" + database.Server + ";Initial Catalog=master;";
                    credential = null;
                    if (database.Trusted_Connection != 0)
                    {
                        connectionString += "Integrated Security=True";
                    }
                    else
                    {
                        // SQL login credentials come from PasswordCrypto for this server and
                        // database pair and are passed as a SqlCredential rather than in the
                        // connection string.
                        var decrypt = new PasswordCrypto(database.Server, database.Database, false);
                        string user = decrypt.GetUserName();
                        var password = decrypt.GetPassword();
                        credential = new SqlCredential(user, password);
                    }
                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        if (credential != null)
                            conn.Credential = credential;
                        conn.Open();
                        using (SqlCommand command = conn.CreateCommand())
                        {
                            command.CommandText = "select DATABASEPROPERTYEX (@databaseName, 'UserAccess') AS UserAccess";
                            command.Parameters.Add(new SqlParameter("databaseName", (object) databaseName ?? DBNull.Value));
                            SqlDataReader dr = command.ExecuteReader();

                            // A missing row throws; the catch below logs it and returns false.
                            if (!dr.Read())
                                throw new ApplicationException(string.Format(
                                    CommonResources.OptimaAccess_WaitForMultiUserModeCIV_Nie_mozna_odczytac_parametru_DATABASEPROPERTYEX, databaseName));


                            // The comparison ignores case; SINGLE_USER, RESTRICTED_USER or any
                            // other value falls through to the 10-second sleep.
                            if (Convert.ToString(dr["UserAccess"]).ToUpper() == "MULTI_USER")
                            {
                                // The database object's connection is closed and destroyed so that
                                // the next use opens a fresh connection after the mode change.
                                database.Connection.Close();
                                database.DestroyConnection();
                                LogCivConversion("WaitForEndConversionComplete", "", true, databaseName, version);
                                return true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogCivConversion("WaitForEndConversionError", ex.Message, false, databaseName, version);
                    return false;
                }

                Thread.Sleep(10000);
            }
        }

        /// <summary>
        /// Metoda rozpoczyna konwersje CIV dla danej bazy.
        /// Jeżeli nie wystartowano w trybie CIV, to zwaraca false;
        /// </summary>
        /// <param name="database">Baza do konwersji.</param>
        public bool DoConvertCiv(IDatabase database)
        {
            // Steps: read backup settings from the single Settings row, switch the database to
            // SINGLE_USER, back it up to a file built from the configuration database name,
            // convert it, then log. When the switch fails and the database is already out of
            // multi-user mode, it only waits and returns true. It returns false outside CIV mode.
            if (!CIV)
                return false;

            string databaseName = database.Database;
            string version = "UNKOWN";
            try
            {
                // If reading the version fails, "UNKOWN" stays, which also turns off
                // LogCivConversion's earlier-failure check for this run.
                version = database.Version.ToString(CultureInfo.InvariantCulture);
            }
            catch
            {
            }

            string backupFileName = "";
            string transportDir = "";

            int verify = 0;
            int compress = 0;
            int copyOnly = 0;

            // Called before the try, so a missing settings string, or an earlier failure logged
            // for this name and version, stops the method before the database is touched.
            LogCivConversion("ConversionStart", "", true, databaseName, version);
            try
            {
                // An empty setting has already made the log call above throw. A blank Data Source
                // is filled with the configuration database's server, so the setting may leave the
                // server out.
                var asp = ConfigurationManager.AppSettings.Get("ASPSettingsConnectionString");
                var sb = new SqlConnectionStringBuilder(asp);
                if (string.IsNullOrEmpty(sb.DataSource))
                    sb.DataSource = ConfigDatabase.Server;
                asp = sb.ConnectionString;

                using (var connection = new SqlConnection(asp))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT * FROM Settings";
                        var reader = command.ExecuteReader();
                        // Exactly one settings row is required: none and more than one both throw.
                        if (!reader.Read())
                            throw new OptimaASPConversionException(CommonResources.Civ_NoAutoBackupParameters);

                        // Used later as a composite format string, with the trimmed configuration
                        // database name as argument {0}.
                        transportDir = Convert.ToString(reader["backupDirectory"]);

                        verify = Convert.ToInt32(reader["verify"]);
                        compress = Convert.ToInt32(reader["compress"]);
                        copyOnly = Convert.ToInt32(reader["copyOnly"]);

                        if (reader.Read())
                            throw new OptimaASPConversionException(CommonResources.Civ_NoAutoBackupParametersTooMany);
                    }
                }

                bool nieMoznaZmienicTrybyTemuUzytownikowi = false;

                // 1800 is restored only if reading the current timeout throws before it is
                // overwritten.
                int cmdTimeout = 1800;
                try
                {
                    cmdTimeout = database.Connection.CommandTimeout;
                    // A short 30-second timeout makes the switch fail quickly when other
                    // connections keep the database busy, instead of blocking.
                    database.Connection.CommandTimeout = 30;
                    object o;
                    // The name is escaped by doubling each ']', so "a]b" becomes "[a]]b]".
                    database.Connection.Execute(string.Format("ALTER DATABASE [{0}] SET SINGLE_USER", databaseName.Replace("]", "]]")), out o, -1);
                    database.Connection.CommandTimeout = cmdTimeout;
                }
                catch
                {
                    // The original timeout is restored on the failure path too; an error while
                    // restoring is ignored.
                    try
                    {
                        database.Connection.CommandTimeout = cmdTimeout;
                    }
                    catch
                    {
                    }

                    // A second check through master; this path puts the SQL login user and
                    // password into the connection string itself.
                    string connectionString2 = "Data Source=" + database.Server + ";Initial Catalog=master;";
                    if (database.Trusted_Connection != 0)
                    {
                        connectionString2 += "Integrated Security=True";
                    }
                    else
                    {
                        connectionString2 = connectionString2 + "User=" + database.User + ";Password=" + database.Password;
                    }

                    using (var connection2 = new SqlConnection(connectionString2))
                    {
                        connection2.Open();
                        using (var command = connection2.CreateCommand())
                        {
                            command.CommandText = "select DATABASEPROPERTYEX (@databaseName, 'UserAccess') AS UserAccess";
                            command.Parameters.Add(new SqlParameter("databaseName", (object) databaseName ?? DBNull.Value));
                            var reader = command.ExecuteReader();

                            if (!reader.Read())
                                throw new OptimaASPConversionException(string.Format(CommonResources.OptimaAccess_WaitForMultiUserModeCIV_Nie_mozna_odczytac_parametru_DATABASEPROPERTYEX, databaseName));

                            // Still MULTI_USER means the switch failed for some other reason, so
                            // conversion is refused.
                            if (Convert.ToString(reader["UserAccess"]).ToUpper() == "MULTI_USER")
                                throw new OptimaASPConversionException(CommonResources.OptimaAccess_DoConvertCiv_CannotUpdate);

                            // Any other mode leads to waiting for multi-user access and returning
                            // true, skipping both backup and conversion.
                            nieMoznaZmienicTrybyTemuUzytownikowi = true;
                        }
                    }


                    if (nieMoznaZmienicTrybyTemuUzytownikowi)
                    {
                        // The wait result is ignored; true is returned either way.
                        WaitForMultiUserModeCIV(database);
                        return true;
                    }
                }

                var description = string.Format(CommonResources.OptimaAccess_DoConvertCiv_Automatycza_konwersja_CIV, version);
                var cnfgDatabase = ConfigDatabase.Database;
                // Each prefix is compared without regard to case and removed in this order, CDN_
                // then KNF_, so "CDN_KNF_CFG" becomes "CFG"; a name of exactly four characters
                // such as "CDN_" is kept.
                if (cnfgDatabase.Length > 4 && cnfgDatabase.ToUpper().Substring(0, 4) == "CDN_")
                    cnfgDatabase = cnfgDatabase.Substring(4);
                if (cnfgDatabase.Length > 4 && cnfgDatabase.ToUpper().Substring(0, 4) == "KNF_")
                    cnfgDatabase = cnfgDatabase.Substring(4);

                // With transportDir "D:\Backup\{0}", configuration name "CFG" and database
                // "Firma1", the file is "D:\Backup\CFG\Firma1.bac".
                backupFileName = Path.Combine(
                    string.Format(transportDir, cnfgDatabase), databaseName + ".bac");
                // The backup runs before Convert, so a backup failure stops the process before the
                // database is changed.
                database.BackupEx(backupFileName, verify, description, compress, copyOnly);
                database.Convert();

                LogCivConversion("ConversionComplete", "backup file = " + backupFileName, true, databaseName, version);

                return true;
            }
            catch (Exception ex)
            {
                // The failure row written here makes later LogCivConversion calls for the same
                // name and version throw. OptimaASPConversionException is rethrown as is, and
                // every other exception is replaced by a generic conversion error.
                LogCivConversion("ConversionError", ex.Message, false, databaseName, version);
                if (ex is OptimaASPConversionException)
                    throw ex;
                else
                    throw new OptimaASPConversionException(string.Format(CommonResources.OptimaAccess_DoConvertCiv_Error, databaseName));
            }
        }

        /// <summary>
        /// Each call first looks for a failed row with the same name and version and throws if one
        /// exists, unless version is "UNKOWN". It then inserts one row and throws if nothing was
        /// inserted. A missing ASPSettingsConnectionString throws before any connection is opened.
        /// </summary>
        private void LogCivConversion(string type, string message, bool succes, string databaseName, string version)
        {
            string asp = ConfigurationManager.AppSettings.Get("ASPSettingsConnectionString");
            if (string.IsNullOrEmpty(asp))
                throw new OptimaASPConversionException(CommonResources.Civ_NoAutoBackupParameters);
            var sb = new SqlConnectionStringBuilder(asp);
            if (string.IsNullOrEmpty(sb.DataSource))
                sb.DataSource = ConfigDatabase.Server;
            asp = sb.ConnectionString;

            using (var connection = new SqlConnection(asp))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT OperationSucess FROM LogOperation WHERE OperationSucess =0 AND OperationDataBaseName=@databaseName AND OperationDataBaseVersion=@version";
                    command.Parameters.Add(new SqlParameter("databaseName", (object) databaseName ?? DBNull.Value));
                    command.Parameters.Add(new SqlParameter("version", (object) version ?? DBNull.Value));
                    var reader = command.ExecuteReader();
                    if (reader.Read() && version != "UNKOWN")
                        throw new OptimaASPConversionException(string.Format(CommonResources.OptimaAccess_DoConvertCiv_Error, databaseName));
                    // The reader is closed before the command is reused, because the connection
                    // can have only one open reader here.
                    reader.Close();
                    command.Parameters.Clear();

                    command.CommandText = "INSERT INTO LOGOperation(OperationTime, OperationType, OperationMessage, OperationSucess, OperationDataBaseName, OperationDataBaseVersion, OperationUserDomainName, OperationUserName, OperationServerName) VALUES(@OperationTime, @OperationType, @OperationMessage, @OperationSucess, @OperationDataBaseName, @OperationDataBaseVersion, @OperationUserDomainName, @OperationUserName, @OperationServerName)";

                    // Local time is stored, together with the Windows domain, the user and the
                    // machine that ran the step.
                    command.Parameters.Add(new SqlParameter("OperationTime", DateTime.Now));
                    command.Parameters.Add(new SqlParameter("OperationType", type));
                    command.Parameters.Add(new SqlParameter("OperationMessage", message));
                    command.Parameters.Add(new SqlParameter("OperationSucess", succes ? 1 : 0));
                    command.Parameters.Add(new SqlParameter("OperationDataBaseName", databaseName));
                    command.Parameters.Add(new SqlParameter("OperationDataBaseVersion", version));
                    command.Parameters.Add(new SqlParameter("OperationUserDomainName", Environment.UserDomainName));
                    command.Parameters.Add(new SqlParameter("OperationUserName", Environment.UserName));
                    command.Parameters.Add(new SqlParameter("OperationServerName", Environment.MachineName));

                    int inserted = command.ExecuteNonQuery();
                    if (inserted == 0)
                        throw new OptimaASPConversionException(CommonResources.OptimaAccess_LogCivConversion_LogError);
                }
            }
        }

        /// <summary>
        /// Sprawdza, czy ostatni odczyt od HASP-a jest prawid³owy.
        /// Jest to miara sprawdzaj¹ca, czu operator mo¿e uruchomiæ Optima.Exe
        /// </summary>
        /// <returns>stan klucza</returns>
        public HASPKeyState HaspKeyStateCorrect(out string errorDescription)
        {
            // Defaults to Error with an empty description when there is no application object;
            // otherwise both come from the application, with its state cast to HASPKeyState.
            var state = HASPKeyState.Error;
            errorDescription = string.Empty;

            // jest w³¹czony obiekt Application
            if (Application != null)
            {
                errorDescription = Application.HASPErrorDesc;
                state = (HASPKeyState) Application.HASPKeyState;
            }

            log.InfoFormat("HaspKeyState {0}", state);

            return state;
        }

        /// <summary>
        /// Null means not loaded yet; ISystemCurrencySymbolCache.Clear sets it back to null.
        /// </summary>
        private string systemCurrencySymbol;

        public string SystemCurrencySymbol
        {
            // Loaded on first read; without a querying helper the fallback "zł" is cached too, so
            // setting a helper later has no effect until Clear runs.
            get { return systemCurrencySymbol ?? (systemCurrencySymbol = queryingHelper != null ? queryingHelper.SystemCurrencySymbol : "zł"); }
        }

        public PasswordManager PasswordManager
        {
            get { return passwordManager; }
        }

        public GlobalVariables GlobalVariables
        {
            get { return globalVariables;}
        }

        private readonly GlobalVariables globalVariables;

        public bool LogowanieSerwisowe
        {
            get { return this.logowanieSerwisowe; }
            set { this.logowanieSerwisowe = value; }
        }

        public IApplication Application
        {
            // Null whenever no login manager is set, which most checks in this class rely on.
            get { return loginManager?.Application; }
        }

        public bool IsApplicationObject
        {
            get { return Application != null; }
        }

        public IOptimaAccessQueryingHelper QueryingHelper
        {
            set { this.queryingHelper = value; }
        }

        public void RefreshConfiguration(ConfigAccess configAccess)
        {
            RefreshConfiguration(configAccess, true);
        }

        /// <summary>
        /// Order: application refresh (optional), configuration refresh for the current login, the
        /// manager's configuration, a session for user commands, then the currency cache reset.
        /// ConfigurationRefreshed is raised last so handlers see refreshed values.
        /// </summary>
        public void RefreshConfiguration(ConfigAccess configAccess, bool shouldRefreshApplication)
        {
            if (shouldRefreshApplication)
            {
                Application.Refresh();
            }

            configAccess.RefreshConfiguration(this.LoginInfo);
            OptimaCoreLoginManager.Configuration.Refresh();

            var remoteCommunicatonOperations = new RemoteCommunicatonOperations(configAccess);
            remoteCommunicatonOperations.CreateSessionForUserCommands();

            ((ISystemCurrencySymbolCache) this).Clear();
            log.Info("ConfigurationRefreshed");

            if (ConfigurationRefreshed != null)
                ConfigurationRefreshed(this, EventArgs.Empty);
        }

        public event EventHandler ConfigurationRefreshed;

        /// <summary>
        /// Only stores the manager: no directory lookup, lock or password manager.
        /// </summary>
        public void CreateApplicationObject(IOptimaCoreLoginManager optimaCoreLoginManager)
        {
            this.loginManager = optimaCoreLoginManager;
        }

        /// <summary>
        /// Same detach and reattach wrapping as the login methods, so the sink follows the provided
        /// login.
        /// </summary>
        public void ProvideLogin(ILogin login)
        {
            UnadviseLogoutEventSink();
            this.loginManager.ProvideLogin(login);
            AdviseLogoutEventSink();
        }

        void ISystemCurrencySymbolCache.Clear()
        {
            this.systemCurrencySymbol = null;
            ApplyCurrentCurrency();
        }

        public void ApplyCurrentCurrency()
        {
            // A read-only culture, such as one from CultureInfo.GetCultureInfo, cannot be changed,
            // so the thread gets a writable clone first.
            if (Thread.CurrentThread.CurrentCulture.IsReadOnly)
                Thread.CurrentThread.CurrentCulture = (CultureInfo) CultureInfo.CurrentCulture.Clone();
            // Reading SystemCurrencySymbol here loads and caches it again right after Clear.
            Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencySymbol = this.SystemCurrencySymbol;
        }

        private void AdviseLogoutEventSink()
        {
            // Detaching first keeps at most one sink and one handler registered.
            UnadviseLogoutEventSink();

            // A sink is attached only when a login exists, so a call that failed to log in leaves
            // none.
            if (LoginInfo != null)
            {
                logoutEventSink = new LogoutEventSink();
                logoutEventSink.Logout += this.OnApplicationLogout;
                Application.AdviseLogoutEventSink(logoutEventSink);
            }
        }

        private void UnadviseLogoutEventSink()
        {
            if (logoutEventSink != null)
            {
                // The handler is removed before the application drops the sink; the field is
                // nulled even when no sink was registered.
                logoutEventSink.Logout -= this.OnApplicationLogout;
                Application.UnAdviseLogoutEventSink();
            }

            logoutEventSink = null;
        }

        private void OnApplicationLogout(object sender, EventArgs e)
        {
            // logoutEventSent is set once and no member here clears it, so InternalLogout fires at
            // most once for the life of this instance.
            if (this.logoutEventSent)
                return;

            this.logoutEventSent = true;
            log.Info("InternalLogoutEvent send");
            if (InternalLogout != null)
                InternalLogout(this, EventArgs.Empty);
        }

        private bool logoutEventSent;

        private LogoutEventSink logoutEventSink;

        public event EventHandler InternalLogout;

        public void ApplicationLoginOut()
        {
            // The sink is detached before the application logs out, so OnApplicationLogout is no
            // longer subscribed during that call.
            UnadviseLogoutEventSink();
            Application.LoginOut();
        }

        public void ApplicationUnlockApp()
        {
            UnadviseLogoutEventSink();
            // Needs a login manager; Logout calls this only after checking that the manager exists
            // and is not disposed.
            loginManager.UnlockApplication();
        }

        public void ApplicationLockApp(int applicationLockFlags)
        {
            loginManager.LockApplication(applicationLockFlags);
        }

        /// <summary>
        /// Zwraca plan licencji na podstawie typu klucza na serwerze kluczy.
        /// </summary>
        public LicensePlan GetLicensePlan(string commandLine, bool ignoreOtherServerSettings, string haspKeyServer, string operatorName, string companyName)
        {
            // CIV mode always reports Standard without asking the key server. The commandLine
            // argument is not passed on; an empty string goes in its place.
            if (CIV)
                return LicensePlan.Standard;

            if (string.IsNullOrEmpty(haspKeyServer))
            {
                haspKeyServer = GetHaspKeyServer();
            }

            // Only a result of 1 from IsSubscriptionKeyType means Subscription.
            return Application.IsSubscriptionKeyType(string.Empty, ignoreOtherServerSettings, haspKeyServer, operatorName, companyName) == 1 ? LicensePlan.Subscription : LicensePlan.Standard;
        }

        /// <summary>
        /// Zwraca adres serwera kluczy.
        /// </summary>
        private string GetHaspKeyServer()
        {
            // Lookup order: the application's key-server command line, then the user registry
            // value "Serwer", then the machine-wide value, which is then copied into the user key,
            // creating that key if needed. Example: no user key and a machine value "KEYSRV"
            // creates the user key, stores "KEYSRV" and returns it.
            string commandLine = Application?.HASPServerCommandLine;

            if (string.IsNullOrEmpty(commandLine))
            {
                var rg = new RegistryHelper();
                RegistryKey regKeyServer = rg.KeyServerRegistryKey;
                if (regKeyServer != null)
                    commandLine = regKeyServer.GetValue("Serwer", string.Empty).ToString();
                else
                {
                    regKeyServer = Registry.CurrentUser.CreateSubKey(rg.KeyServerRegistrySubPath);
                }

                if (string.IsNullOrEmpty(commandLine))
                {
                    RegistryKey localMachineKeyServer = rg.LocalMachineKeyServerRegistryKey;
                    if (localMachineKeyServer != null)
                    {
                        commandLine = localMachineKeyServer.GetValue("Serwer", string.Empty).ToString();
                    }

                    if (regKeyServer != null)
                    {
                        regKeyServer.SetValue("Serwer", commandLine);
                    }
                }
            }

            return commandLine ?? string.Empty;
        }

        /// <summary>
        /// Returns the first module-state row with a numeric MODULE, a Count above zero and a
        /// mapping to a Module. The mapping depends on ErpInfo.IsXL. Any exception is logged and
        /// yields null, so the login continues with only the base modules.
        /// </summary>
        private Module? GetPaidSubscriptionModule(string firma, string operatorName, bool noFirmLogin)
        {
            try
            {
                string keyServer = GetHaspKeyServer();

                ADODB.Recordset modulesState = Application.CurrentModulesState(
                    string.Empty,
                    false,
                    keyServer,
                    operatorName,
                    noFirmLogin ? string.Empty : firma);

                if (modulesState.State == (int) ADODB.ObjectStateEnum.adStateOpen && !modulesState.EOF)
                {
                    do
                    {
                        int primaModul;
                        // Rows whose MODULE is not an integer are skipped.
                        if (Int32.TryParse(modulesState.Fields["MODULE"].Value.ToString(), out primaModul))
                        {
                            bool czyZaplacony = ((int) modulesState.Fields["Count"].Value > 0);

                            if (czyZaplacony)
                            {
                                var module = ErpInfo.IsXL ? primaModul.GetModuleFromRawPrimaModulXLHrSubscription() : primaModul.GetModuleFromRawPrimaModulHrSubscription();
                                if (module.HasValue)
                                    return module;
                            }
                        }

                        modulesState.MoveNext();
                    } while (!modulesState.EOF);
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                return null;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// One log4net logger shared by all instances and set once in the static constructor.
        /// </summary>
        private static readonly ILog log;

        static OptimaAccess()
        {
            log = LogManager.GetLogger(typeof(OptimaAccess));
        }
    }
}
