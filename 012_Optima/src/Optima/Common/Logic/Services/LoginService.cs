/*
 * Sets up and runs an operator's sign-in session as a COM-visible object. Construction wires a
 * shared OptimaContext with an access object, a LoginData, a data context and a license manager.
 * Later calls read operator, company and module settings from the configuration database into that
 * shared LoginData. A typical flow is a constructor, then GetOperatorProperties or
 * GetDefaultLoginProperties, then a Login or TryLoginDomain overload. That overload applies a
 * license plan, signs in through the access object and finishes with UpdateCompanyConnection and
 * UpdateLoginInfo. Module rights are rebuilt by ReloadModulesForFirm, which clears
 * LoginData.Modules and layers operator, company and subscription flags in that order. The last
 * operator and company are kept in the registry under a Login subkey.
 */
using Optima.Common.ApiIntegration;
using System;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.MsSql;
using Optima.Common.DataAccess.SqlClient.PgSql;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.Messages;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.Properties;
using Optima.Common.Exceptions;
using Optima.Common.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CDNBase;
using System.Collections;
using System.IO;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.ComponentModel;
using Microsoft.Win32;
using Optima.Base.Abstractions.License;

namespace Optima.Common.Logic.Services
{
    using LicenseManager = Optima.Common.Licensing.LicenseManager;
    using Resources = Optima.Common.Logic.Properties.Resources;
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ILoginService))]
    [Guid("19d2cf35-aee8-44a8-899a-4b93b0357f60")]
    [ProgId("CDN.LoginService")]
    [ComVisible(true)]
    public partial class LoginService : ILoginService
    {
        #region fields

        /// <summary>
        /// Access object that the main constructor also stores in OptimaContext. LoginInfo,
        /// DatabaseType, CIV and the license calls all come from it.
        /// </summary>
        private readonly IOptimaAccess optimaAccess;

        /// <summary>
        /// Shared session state that every read method fills. The three-argument constructor casts
        /// the ILoginData it is given, so that object must be a LoginData or the cast throws
        /// InvalidCastException.
        /// </summary>
        private readonly LoginData loginData;

        /// <summary>
        /// Built once by CreateDataContext, or handed in by the three-argument constructor, and
        /// then reused. Every method that opens a config connection needs it to be set first.
        /// </summary>
        private IDataContext dataContext;

        /// <summary>
        /// Passed unchanged to optimaAccess.Login and optimaAccess.ChangeCompany. Nothing in this
        /// class assigns it, so it stays null unless a caller sets it.
        /// </summary>
        public dynamic logManager;

        /// <summary>
        /// Słownik odwzorowujący nazwy własności COM (w przypadku usprawnień analiz)
        /// na nazwy pól w bazie danych
        /// </summary>
        [Localizable(false)]
        private static readonly Dictionary<Module, string> CompanyModules = new Dictionary<Module, string>
        {
            { Module.Analizy, "Ope_ModulANL" },
            { Module.BiuroRachunkowe, "Ope_ModulBIU" },
            { Module.CRM, "Ope_ModulCRM" },
            { Module.Detal, "Ope_ModulDET" },
            { Module.Faktury, "Ope_ModulFA" },
            { Module.HandelPlus, "Ope_ModulHAP" },
            { Module.KasaBank, "Ope_ModulKB" },
            { Module.KasaBankPlus, "Ope_ModulKBP" },
            { Module.KsiegaHandlowa, "Ope_ModulKH" },
            { Module.KsiegaHandlowaPlus, "Ope_ModulKHP" },
            { Module.KsiegaPodatkowa, "Ope_ModulKP" },
            { Module.Handel, "Ope_ModulMAG" },
            { Module.ObiegDokumentow, "Ope_ModulOBD" },
            { Module.FenvoVex, "Ope_ModulPK" },
            { Module.FenvoVexPlus, "Ope_ModulPKXL" },
            { Module.Serwis, "Ope_ModulSRW" },
            { Module.SrodkiTrwale, "Ope_ModulST" },
            { Module.CRMPlus, "Ope_ModulCRMP" },
        };

        /// <summary>
        /// Słownik odwzorowujący nazwy własności COM (w przypadku usprawnień analiz)
        /// na nazwy pól w bazie danych
        /// </summary>
        [Localizable(false)]
        private static readonly Dictionary<Module, string> CompanyModulesWithTreeLicense = new Dictionary<Module, string>
        {
            { Module.Detal, "Ope_ModulDET" },
            { Module.Podstawowy, "Ope_ModulPodstawowy" },
            { Module.FinanseBasic, "Ope_ModulFinanseBasic" },
            { Module.FinansePro, "Ope_ModulFinansePro" },
            { Module.LogistykaBasic, "Ope_ModulLogistykaBasic" },
            { Module.LogistykaPro, "Ope_ModulLogistykaPro" },
            { Module.RetailBasic, "Ope_ModulRetailBasic" },
            { Module.RetailPro, "Ope_ModulRetailPro" },
            { Module.HRBasic, "Ope_ModulHRBasic" },
            { Module.HRPro, "Ope_ModulHRPro" },
            { Module.PodstawowyFA, "Ope_ModulPodstawowyFA" },
            { Module.PodstawowyKP, "Ope_ModulPodstawowyKP" },
            { Module.PodstawowyPK, "Ope_ModulPodstawowyPK" },
            { Module.FinanseBasicFA, "Ope_ModulFinanseBasicFA" },
            { Module.FinanseBasicKP, "Ope_ModulFinanseBasicKP" },
            { Module.FinanseProKHP, "Ope_ModulFinanseProKHP" },
            { Module.FinanseProST, "Ope_ModulFinanseProST" },
            { Module.LogistykaProHAP, "Ope_ModulLogistykaProHAP" },
            { Module.LogistykaProSRW, "Ope_ModulLogistykaProSRW" },
            { Module.RetailProHAP, "Ope_ModulRetailProHAP" },
            { Module.RetailProSRW, "Ope_ModulRetailProSRW" },
            { Module.HRProPKP, "Ope_ModulHRProPKP" },
            { Module.DodatkowyFA, "Ope_ModulDodatkowyFA" },
            { Module.DodatkowyOBD, "Ope_ModulDodatkowyOBD" },
            { Module.DodatkowyCRM, "Ope_ModulDodatkowyCRM" },
            { Module.DodatkowyKH, "Ope_ModulDodatkowyKH" },
            { Module.DodatkowyOW, "Ope_ModulDodatkowyOW" },
            { Module.DodatkowyST, "Ope_ModulDodatkowyST" },
        };
        
        /// <summary>
        /// Shared static helper used by GetLastOperatorName and LoadModulesFromRegistry.
        /// GetLastChosenCompanyId and SaveLastChosenCompanyId create their own RegistryHelper
        /// instead.
        /// </summary>
        private static readonly RegistryHelper registryHelper = new RegistryHelper();

        /// <summary>
        /// Słownik do mapowania nazw modułów zapisanych w rejestrze na moduły
        /// </summary>
        [Localizable(false)]
        private static readonly Dictionary<string, Module> PrwCutMappings = new Dictionary<string, Module>
        {
            { "ANL", Module.Analizy },
            { "CRM", Module.CRM },
            { "FA",  Module.Faktury },
            { "HAP", Module.HandelPlus },
            { "KB",  Module.KasaBank },
            { "KBP", Module.KasaBankPlus },
            { "KH",  Module.KsiegaHandlowa },
            { "KHP", Module.KsiegaHandlowaPlus },
            { "KP",  Module.KsiegaPodatkowa },
            { "MAG", Module.Handel },
            { "OBD", Module.ObiegDokumentow },
            { "PL",  Module.FenvoVex },
            { "DP",  Module.FenvoVexPlus },
            { "SRW", Module.Serwis },
            { "ST",  Module.SrodkiTrwale },
            { "CRMP", Module.CRMPlus },
            { "BR", Module.BiuroRachunkowe }
        };
        #endregion


        #region properties, fields from interface members

        private IOptimaAccess Optima { get { return optimaAccess; } }

        #endregion








        /// <summary>
        /// Builds the full session. It creates the access object, picks how to initialise it, then
        /// creates the login data, the data context and the license manager in that order.
        /// CreateDataContext writes the config database name and server into loginData, so
        /// LoginData has to exist before that call.
        /// </summary>
        public LoginService(string configConnectString, string haspServerName, bool notOptimaExeMode,
            CDNBase.IApplication app = null, bool br = false)
        {
            optimaAccess = new OptimaAccess();
            // When the access object raises InternalLogout, the shared context is logged out
            // through OptimaContext.Instance.Logout.
            optimaAccess.InternalLogout += ClearLoginDataOnInternalLogout;

            // OptimaContext.Instance is shared, so each call of this constructor replaces the
            // OptimaAccess, LoginData, Data and LicenseManager that an earlier instance put there.
            var optimaCtx = OptimaContext.Instance;
            optimaCtx.OptimaAccess = optimaAccess;


            optimaCtx.Version = VersionFactory.GetAssemblyFileVersion();
            // Three start modes. A supplied application is wrapped as it is. With br, services are
            // built from the connection string and HASP server. Both of these use
            // InitApplicationWithoutLocking. Only the plain path, with no application and br
            // false, calls InitApplicationWithLocking.
            if (app != null)
            {
                //in case of COM addins like ZXL (Zbiorcze importy z Excel)
                OptimaServices optimaServices = new OptimaServices((CDNBase.Application)app);
                optimaAccess.InitApplicationWithoutLocking(optimaServices);
            }
            else if (br)
            {
                //in case of Aplikacje B2
                OptimaServices optimaServices = new OptimaServices(configConnectString, haspServerName);
                optimaAccess.InitApplicationWithoutLocking(optimaServices);
            }
            else
            {
                OptimaServices optimaServices = new OptimaServices(configConnectString, haspServerName);
                optimaAccess.InitApplicationWithLocking(optimaServices);
            }

            loginData = new LoginData(OptimaContext.Instance);
            optimaCtx.LoginData = loginData;
            // The returned context is stored both in the dataContext field and in optimaCtx.Data,
            // so later queries and other OptimaContext users share one context.
            optimaCtx.Data = CreateDataContext(configConnectString);

            // The license registry is built from the procedures known to ProcedureInfoManager, and
            // the same manager is handed to the LicenseManager.
            var plan = new LicenseRegistry(optimaCtx.ProcedureInfoManager.GetProcedures());
            // A lambda is passed rather than a value, so ConfigService.WspolpracaZXL is read
            // whenever LicenseLoader invokes it. The lambda yields false whenever notOptimaExeMode
            // is true.
            optimaCtx.LicenseManager = new LicenseManager(plan, new LicenseLoader(optimaAccess, () => !notOptimaExeMode && optimaCtx.ConfigService.WspolpracaZXL), 
                optimaCtx.ProcedureInfoManager, optimaAccess);
        }

        /// <summary>
        /// Same as LoginService(false, false): no config connection string, no HASP server, no
        /// application. This takes the locking start path.
        /// </summary>
        public LoginService() : this(false, false)
        {
        }

        /// <summary>
        /// Starts with the default config connection and HASP server (those the Application object holds).
        /// </summary>
        public LoginService(bool notOptimaExeMode) : this(notOptimaExeMode, false)
        {
        }

        /// <summary>
        /// Forwards nulls for the connection string, HASP server and application. The start mode is
        /// therefore chosen by br alone.
        /// </summary>
        public LoginService(bool notOptimaExeMode, bool br) : this(null, null, notOptimaExeMode, null, br)
        {
        }

        /// <summary>
        /// This constructor passes a null dataContext and then calls CreateDataContext(null). That
        /// call builds the context from the default config connection and applies it to the config
        /// database properties.
        /// </summary>
        /// <summary>
        /// Session over a sign-in made elsewhere (a module that signs in to Optima with its own COM login, when
        /// OptimaContext has no LoginData yet): the login is handed to the access object and the operator's data are
        /// read for its operator and company.
        /// </summary>
        public LoginService(ILogin login) : this(false, false)
        {
            // The supplied login is given to the access object first. The operator is then read
            // with setCompanyName false, so the operator's start company does not overwrite
            // CompanyName or CompanyId. The company is set only from login.Firm, and only when it
            // is present.
            optimaAccess.ProvideLogin(login);
            GetOperatorProperties(login.OperatorParam.Akronim, false);
            if (login.Firm != null)
            {
                GetFirmProperties(login.Firm.Name);
            }
        }

        /// <summary>
        /// The cast in the three-argument constructor runs before CreateDataContext(null). That
        /// call then finds a null context and builds one, which also writes the config database
        /// fields into the given loginData.
        /// </summary>
        public LoginService(IOptimaAccess optima, ILoginData loginData) : this(optima, loginData, null)
        {
            CreateDataContext(null);
        }

        /// <summary>
        /// Only stores the three values. It does not touch OptimaContext, does not subscribe to
        /// InternalLogout and does not check for null.
        /// </summary>
        public LoginService(IOptimaAccess optima, ILoginData loginData, IDataContext dataContext)
        {
            optimaAccess = optima;
            this.loginData = (LoginData)loginData;
            this.dataContext = dataContext;
        }

        #region interface members

        public ILogin LoginInfo { get { return Optima.LoginInfo; } }
        /// <summary>
        /// Goes through LoginInfo, so it can only be read once the access object holds a login.
        /// </summary>
        public IApplication Application { get { return Optima.LoginInfo.Application; } }

        private void ClearLoginDataOnInternalLogout(object sender, EventArgs e)
        {
            OptimaContext.Instance.Logout();
        }

        /// <summary>
        /// Metoda pobierająca ustawienia dla domyślnego operatora oraz jego ustawienia oraz ostatnio wybrane ustawienia firmy
        /// </summary>
        public void GetDefaultLoginProperties()
        {
            // GetLastOperatorName never returns an empty string, because it falls back to "ADMIN".
            // The emptiness test therefore always passes. If the stored operator has no active
            // row, for example a saved code "ABC" that was deleted, the properties are read again
            // for ADMIN. The result of that retry is not checked.
            loginData.LastOperatorName = GetLastOperatorName();

            if (!string.IsNullOrEmpty(loginData.LastOperatorName) && !GetOperatorProperties(loginData.LastOperatorName, true))
            {
                GetOperatorProperties("ADMIN", true);
            }
        }

        /// <summary>
        /// Builds the context only on the first call. Later calls return the same instance and
        /// ignore their argument. PostgreSQL gets a PgSqlDataContext and every other server type
        /// gets an MsSqlDataContext. Both receive the secure connection info, which is Item2 of the
        /// parsed pair.
        /// </summary>
        public IDataContext CreateDataContext(string cdnConfigConnectionString = null)
        {
            if (dataContext == null)
            {
                // Parses the same connection string separately to fill
                // loginData.ConfigDatabaseName and ServerName and to pass the config database
                // settings to the core login manager.
                SetAccessConfigDatabaseProperties(cdnConfigConnectionString);
                if (optimaAccess.DatabaseType == DbServerType.PostgreSql)
                    dataContext = new PgSqlDataContext(optimaAccess, PgSqlProvider.PgSqlConnectionStringProvider.Instance().GetConnection(cdnConfigConnectionString).Item2);
                else
                    dataContext = new MsSqlDataContext(optimaAccess, ConnectionInfoSource.NetConnectionPrefix.Instance().GetConnection(cdnConfigConnectionString).Item2);
            }
            return dataContext;
        }

        /// <summary>
        /// Set to true by a successful GetOperatorProperties and by Refresh. Nothing in this class
        /// sets it back to false. Together with LastGetOperatorPropertiesResult it lets
        /// GetOperatorPropertiesReloadOnlyIfOperatorNameChanged skip the query.
        /// </summary>
        private bool reloadOperatorProperties = false;

        /// <summary>
        /// Metoda pobierająca ustawienia dla danego operatora
        /// </summary>
        /// <param name="setCompanyName">ustawia nazwę firmy wraz z jej firmą z danych operatora</param>
        public bool GetOperatorProperties(string operatorName, bool setCompanyName = false)
        {
            // Stays false when no active operator (Ope_Nieaktywny = 0) has the given code. In that
            // case no loginData field except LastGetOperatorPropertiesResult is changed.
            bool result = false;

            using (IDbConnection connection = dataContext.CreateConfigConnection())
            using (IDbCommand cmd = connection.CreateCommand())
            {
                // Made by the command itself, so it is the provider's own parameter (SQL Server or PostgreSQL).
                IDbDataParameter operatorParameter = cmd.CreateParameter();
                // The operator code is bound as a parameter rather than written into the SQL text.
                operatorParameter.ParameterName = "@opeKod";
                operatorParameter.DbType = DbType.AnsiString;
                operatorParameter.Value = operatorName;
                cmd.Parameters.Add(operatorParameter);
                //Pobranie nazwy firmy dostępnej dla operatora jako firma startowa.
                cmd.CommandText = @"SELECT Ope_OpeID, Ope_Kod, Ope_Nazwisko, Ope_Haslo, Ope_HasloChk, Ope_Startowa, Ope_TylkoStartowa, Ope_Administrator, Ope_UproszczoneFakturowanie, Ope_PelneMenu, Ope_BlokadaTylkoWynagrodzen, Ope_BlokadaPlac, Baz_BazId, Baz_Nazwa FROM CDN.Operatorzy LEFT JOIN CDN.Bazy ON Ope_Startowa = Baz_BazId WHERE Ope_Kod = @opeKod AND Ope_Nieaktywny = 0";

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // The LEFT JOIN keeps operators that have no start company. For them
                        // Baz_Nazwa and Baz_BazId are DBNull, which the next lines turn into an
                        // empty name and id 0.
                        loginData.OperatorId = (int)reader["Ope_OpeID"];
                        var firmName = reader["Baz_Nazwa"];
                        var firmId = reader["Baz_BazId"];
                        loginData.StartCompanyName = firmName.IsNullOrDBNull() ? String.Empty : (string)firmName;
                        loginData.StartCompanyOnly = Convert.ToInt32(reader["Ope_TylkoStartowa"]) == 1;
                        loginData.StartCompanyId = firmId.IsNullOrDBNull() ? 0 : Convert.ToInt32(firmId);
                        // ToString turns a DBNull password or check value into an empty string.
                        // CheckOperatorHasPassword later passes these stored values on.
                        loginData.Password = reader["Ope_Haslo"].ToString();
                        loginData.PasswordChk = reader["Ope_HasloChk"].ToString();
                        loginData.FullAnalisisMenu = Convert.ToInt32(reader["Ope_PelneMenu"]) == 1;
                        loginData.SimpleVersion = Convert.ToInt32(reader["Ope_UproszczoneFakturowanie"]) == 1;
                        loginData.IsAdmin = Convert.ToInt32(reader["Ope_Administrator"]) == 1;
                        // The block is on when either of the two columns is 1. For example
                        // Ope_BlokadaTylkoWynagrodzen 0 and Ope_BlokadaPlac 1 gives true.
                        loginData.BlockFenvoVex = Convert.ToInt32(reader["Ope_BlokadaTylkoWynagrodzen"]) == 1 || Convert.ToInt32(reader["Ope_BlokadaPlac"]) == 1;
                        loginData.LastOperatorName = operatorName;
                        // Only here is the start company copied into the current company. Without
                        // it, CompanyName and CompanyId keep whatever an earlier call left.
                        if (setCompanyName)
                        {
                            loginData.CompanyName = loginData.StartCompanyName;
                            loginData.CompanyId = loginData.StartCompanyId;
                        }
                        loginData.LastGetOperatorPropertiesResult = true;
                        reloadOperatorProperties = true;

                        // Runs while the reader is still open and uses the Password and
                        // PasswordChk values that were just stored.
                        CheckOperatorHasPassword();
                        result = true;
                    }
                }
            }

            // Modules are reloaded after the connection is closed, for loginData.CompanyId. That
            // is the start company only when setCompanyName was true. Otherwise it is the previous
            // company, or 0 before any company was chosen.
            if (result)
            {
                ReloadModulesForFirm(loginData.CompanyId);
            }

            if (!result)
            {
                if (loginData != null)
                {
                    loginData.LastGetOperatorPropertiesResult = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Skips the database when the last successful read was for the same code. For example, two
        /// calls in a row with "ADMIN" run the query only once. When it does query, it uses
        /// setCompanyName true, so the start company becomes the current company.
        /// </summary>
        public bool GetOperatorPropertiesReloadOnlyIfOperatorNameChanged(string operatorName)
        {
            if (reloadOperatorProperties && loginData != null && loginData.LastGetOperatorPropertiesResult && operatorName == loginData.LastOperatorName)
            {
                return true;
            }
            else
            {
                return GetOperatorProperties(operatorName, true);
            }
        }

        /// <summary>
        /// Resolves the company name to its Baz_BazId and then reloads modules by id. A missing
        /// name, or a row whose id is 0, raises ApplicationException with the name in the message.
        /// </summary>
        public void ReloadModulesForFirm(string companyName)
        {
            int companyId = 0;
            using (IDbConnection conn = dataContext.CreateConfigConnection())
            using (IDbCommand cmd = conn.CreateCommand())
            {
                // Made by the command itself, so it is the provider's own parameter (SQL Server or PostgreSQL).
                IDbDataParameter companyParameter = cmd.CreateParameter();
                companyParameter.ParameterName = "@companyName";
                companyParameter.DbType = DbType.AnsiString;
                companyParameter.Value = companyName;
                cmd.Parameters.Add(companyParameter);
                cmd.CommandText = @"SELECT Baz_BazId FROM CDN.Bazy WHERE Baz_Nazwa=@companyName";

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        companyId = Convert.ToInt32(reader["Baz_BazId"]);
                    }
                }
            }
            if (0 == companyId)
                throw new ApplicationException(string.Format(Resources.LoginService_Nie_mozna_znalezc_bazy_o_nazwie_0, companyName));
            ReloadModulesForFirm(companyId);
        }

        /// <summary>
        /// Rebuilds loginData.Modules from scratch on one connection. Operator flags come first,
        /// then the operator's flags for this company, then subscription flags, which are skipped
        /// when CIV is set. Each later step replaces the modules of its own dictionary only when it
        /// applies. With companyID 0, the two company queries match only BazModulyOperatora rows
        /// whose BMO_BazID is 0.
        /// </summary>
        public void ReloadModulesForFirm(int companyID)
        {
            using (IDbConnection conn = dataContext.CreateConfigConnection())
            {
                // Clearing first stops modules of a previously chosen company from surviving the
                // reload.
                loginData.Modules.Clear();

                LoadModulesForAnalisis(conn); // moduły odpowiedzialne za widoczność menu usprawnień analiz        
                LoadModulesFromCompany(conn, companyID); // moduły odpowiedzialne za widoczność przycisków w konfiguracji baz
                if (!Optima.CIV)
                {
                    LoadModulesFromSubscription(conn, companyID); // moduły odpowiedzialne za widoczność przycisków w konfiguracji baz, wykluczone dla instalacji B2
                }
            }
        }
        /// <summary>
        /// Loads the operator's own module columns. The operator id is formatted into the SQL, so
        /// an inactive or unknown id gives no row and adds nothing. Every dictionary value must be
        /// a column in this SELECT, because the reader is indexed by those names.
        /// </summary>
        private void LoadModulesForAnalisis(IDbConnection connection)
        {
            using (IDbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = string.Format(@"
SELECT Ope_PelneMenu, Ope_ModulKP, Ope_ModulKH, Ope_ModulST, Ope_ModulFA, Ope_ModulMAG,Ope_ModulPK, Ope_ModulPKXL, Ope_ModulANL, Ope_ModulCRM, 
       Ope_ModulKHP, Ope_ModulDET, Ope_ModulBIU, Ope_ModulSRW, Ope_ModulOBD,Ope_ModulKB, Ope_ModulKBP, Ope_ModulHAP, Ope_ModulCRMP,
       Ope_ModulPodstawowy, Ope_ModulFinanseBasic, Ope_ModulFinansePro, Ope_ModulLogistykaBasic, Ope_ModulLogistykaPro, 
       Ope_ModulRetailBasic, Ope_ModulRetailPro, Ope_ModulHRBasic, Ope_ModulHRPro,
       Ope_ModulPodstawowyFA, Ope_ModulPodstawowyKP, Ope_ModulPodstawowyPK,
       Ope_ModulFinanseBasicFA, Ope_ModulFinanseBasicKP,
       Ope_ModulFinanseProKHP, Ope_ModulFinanseProST,
       Ope_ModulLogistykaProHAP, Ope_ModulLogistykaProSRW,
       Ope_ModulRetailProHAP, Ope_ModulRetailProSRW,
       Ope_ModulHRProPKP,
       Ope_ModulDodatkowyFA, Ope_ModulDodatkowyOBD, Ope_ModulDodatkowyCRM, Ope_ModulDodatkowyKH, Ope_ModulDodatkowyOW, Ope_ModulDodatkowyST
FROM CDN.Operatorzy
WHERE Ope_OpeID = {0} AND Ope_Nieaktywny = 0", loginData.OperatorId);

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        AddFirmModuleToLoginDataModules(reader, CompanyModules);

                        // The tree-license modules are read only when CIV is not set.
                        if (!Optima.CIV) // brak drzewa licencji dla B2
                        {
                            AddFirmModuleToLoginDataModules(reader, CompanyModulesWithTreeLicense);
                        }

                        // Sets FullAnalisisMenu from the operator row. A later company row may
                        // overwrite it.
                        loginData.FullAnalisisMenu = Convert.ToInt32(reader["Ope_PelneMenu"]) == 1;
                    }
                }
            }
        }
        /// <summary>
        /// Reads the operator's module flags stored for one company. The BMO_ columns are aliased
        /// to the Ope_ names so the CompanyModules dictionary can read them. Ope_ModulDET is a
        /// constant 0 and Ope_ModulBIU comes from the operator row through a subquery.
        /// Ope_PelneMenu is taken from BMO_ModulANLP.
        /// </summary>
        private void LoadModulesFromCompany(IDbConnection connection, int companyId)
        {
            using (IDbCommand cmd = connection.CreateCommand())
            {
                var fieldValueConverter = dataContext.FieldValueConverter;

                cmd.CommandText = string.Format(@"
    SELECT BMO_ModulKP AS Ope_ModulKP
    ,BMO_ModulKH AS Ope_ModulKH
    ,BMO_ModulST AS Ope_ModulST
    ,BMO_ModulFA AS Ope_ModulFA
    ,BMO_ModulHA AS Ope_ModulMAG
    ,BMO_ModulPK AS Ope_ModulPK
    ,BMO_ModulPKP AS Ope_ModulPKXL
    ,BMO_ModulANL AS Ope_ModulANL
    ,BMO_ModulANLP AS Ope_PelneMenu
    ,BMO_ModulCRM AS Ope_ModulCRM
    ,BMO_ModulCRMP AS Ope_ModulCRMP
    ,BMO_ModulKHP AS Ope_ModulKHP
    ,BMO_ModulSRW AS Ope_ModulSRW
    ,BMO_ModulOBD AS Ope_ModulOBD
    ,BMO_ModulKB AS Ope_ModulKB
    ,BMO_ModulKBP AS Ope_ModulKBP
    ,BMO_ModulHAP AS Ope_ModulHAP
    ,0 AS Ope_ModulDET
    ,(SELECT Ope_ModulBIU FROM CDN.Operatorzy WHERE Ope_OpeID={0}) AS Ope_ModulBIU
FROM CDN.BazModulyOperatora
WHERE BMO_OpeID = {0} AND BMO_BazID = {1}", loginData.OperatorId, companyId);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if(reader.Read())
                    {
                        // Sprawdza czy baza posiada choć jeden moduł.                        
                        bool baseModuleExist = false;
                        // Ope_ModulBIU is left out of the test because it is not a company-level
                        // value. A row whose only set flag is BIU, or with no flag set, leaves the
                        // operator-level modules as they are.
                        foreach (KeyValuePair<Module, string> i in CompanyModules)
                        {
                            if (i.Value != "Ope_ModulBIU" && Convert.ToInt32(reader[i.Value]) == 1)
                            {
                                baseModuleExist = true;
                                break;
                            }
                        }

                        // When it applies, each CompanyModules module is set to this row's flag.
                        // For example, operator KP 1 with company KP 0 and FA 1 ends with Faktury
                        // and without KsiegaPodatkowa.
                        if (baseModuleExist)
                        {
                            AddFirmModuleToLoginDataModules(reader, CompanyModules);
                            loginData.FullAnalisisMenu = Convert.ToInt32(reader["Ope_PelneMenu"]) == 1;
                            // Both the current and the selected full-analysis menu follow
                            // BMO_ModulANLP when the company row applies.
                            loginData.SelectedFullAnalisisMenu = Convert.ToInt32(reader["Ope_PelneMenu"]) == 1;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the subscription module columns from the join of the operator with its
        /// BazModulyOperatora row for the company. There is no row, and no change, when the
        /// operator has no entry for that company.
        /// </summary>
        private void LoadModulesFromSubscription(IDbConnection connection, int companyId)
        {
            using (IDbCommand cmd = connection.CreateCommand())
            {
                var fieldValueConverter = dataContext.FieldValueConverter;

                cmd.CommandText = string.Format(@"
    SELECT Ope_ModulPodstawowy
    ,Ope_ModulFinanseBasic
    ,Ope_ModulFinansePro
    ,Ope_ModulLogistykaBasic
    ,Ope_ModulLogistykaPro
    ,Ope_ModulRetailBasic
    ,Ope_ModulRetailPro
    ,Ope_ModulHRBasic
    ,Ope_ModulHRPro
    ,Ope_ModulPodstawowyFA
    ,Ope_ModulPodstawowyKP
    ,Ope_ModulPodstawowyPK
    ,Ope_ModulFinanseBasicFA
    ,Ope_ModulFinanseBasicKP
    ,Ope_ModulFinanseProKHP
    ,Ope_ModulFinanseProST
    ,Ope_ModulLogistykaProHAP
    ,Ope_ModulLogistykaProSRW
    ,Ope_ModulRetailProHAP
    ,Ope_ModulRetailProSRW
    ,Ope_ModulHRProPKP
    ,Ope_ModulDodatkowyFA
    ,Ope_ModulDodatkowyOBD
    ,Ope_ModulDodatkowyCRM
    ,Ope_ModulDodatkowyKH
    ,Ope_ModulDodatkowyOW
    ,Ope_ModulDodatkowyST
    ,0 AS Ope_ModulDET
FROM CDN.BazModulyOperatora
JOIN CDN.Operatorzy ON BMO_OpeID = Ope_OpeID
WHERE BMO_OpeID = {0} AND BMO_BazID = {1}", loginData.OperatorId, companyId);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {                        
                        // Sprawdza czy baza posiada choć jeden moduł.
                        bool subscriptionModuleExist = false;
                        // Ope_ModulDET is the constant 0 here, so the test is decided by the other
                        // tree-license columns.
                        foreach (KeyValuePair<Module, string> i in CompanyModulesWithTreeLicense)
                        {
                            if (Convert.ToInt32(reader[i.Value]) == 1)
                            {
                                subscriptionModuleExist = true;
                                break;
                            }
                        }

                        // When any subscription flag is 1, the tree-license modules are set to
                        // this row's flags and the full-analysis menu is switched off in both
                        // fields.
                        if (subscriptionModuleExist)
                        {
                            AddFirmModuleToLoginDataModules(reader, CompanyModulesWithTreeLicense);
                            loginData.FullAnalisisMenu = false;
                            loginData.SelectedFullAnalisisMenu = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For every pair in the dictionary the module is removed and then re-added only when its
        /// column is 1. The dictionary's modules therefore end up matching the row exactly, and
        /// modules outside the dictionary are untouched. Detal is in both dictionaries, so the last
        /// dictionary applied decides it.
        /// </summary>
        private void AddFirmModuleToLoginDataModules(IDataReader reader, IDictionary<Module, string> modules)
        {
            foreach (var module in modules)
            {
                if (loginData.Modules.Contains(module.Key))
                {
                    loginData.Modules.Remove(module.Key);
                }
                if (Convert.ToInt32(reader[module.Value]) == 1)
                {
                    loginData.Modules.Add(module.Key);
                }
            }

            // With CIV set, every call also filters the whole module set against the registry
            // list, so modules missing from that list are dropped.
            if (Optima.CIV)
            {
                LoadModulesFromRegistry();
            }
        }
        /// <summary>
        /// For an operator limited to the start company, the name argument is ignored. A valid
        /// start company (id above 0 and a non-empty name) reloads its modules and returns true
        /// without a query. Otherwise the fields are already set to the start values, and the
        /// lookup by name below runs.
        /// </summary>
        public bool GetFirmProperties(string name)
        {
            // operator restricted to the starting company - it is always chosen
            if (loginData.StartCompanyOnly)
            {
                loginData.CompanyId = loginData.StartCompanyId;
                loginData.CompanyName = loginData.StartCompanyName;
                
                if (loginData.CompanyId > 0 && !string.IsNullOrEmpty(loginData.CompanyName))
                {
                    ReloadModulesForFirm(loginData.CompanyId);
                    return true;
                }
            }
            bool result = false;
            using (IDbConnection conn = dataContext.CreateConfigConnection())
            using (IDbCommand cmd = conn.CreateCommand())
            {
                // Made by the command itself, so it is the provider's own parameter (SQL Server or PostgreSQL).
                IDbDataParameter companyParameter = cmd.CreateParameter();
                companyParameter.ParameterName = "@companyName";
                companyParameter.DbType = DbType.AnsiString;
                companyParameter.Value = name;
                cmd.Parameters.Add(companyParameter);
                cmd.CommandText = @"SELECT Baz_BazId, Baz_Nazwa FROM CDN.Bazy WHERE Baz_Nazwa = @companyName";

                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // A match overwrites CompanyId and CompanyName. When there is no match
                        // both keep their earlier values.
                        loginData.CompanyId = Convert.ToInt32(reader["Baz_BazId"]);
                        loginData.CompanyName = (string)reader["Baz_Nazwa"];
                        result = true;
                    }
                }
            }
            // On a failed lookup the modules are reloaded for id 0 rather than left unchanged,
            // while CompanyId and CompanyName keep their earlier values.
            if (result)
                ReloadModulesForFirm(loginData.CompanyId);
            else
                ReloadModulesForFirm(0);
            return result;
        }

        /// <summary>
        /// Takes the company id saved in the registry and looks up its name. loginData changes only
        /// when both are found, and no modules are reloaded here.
        /// </summary>
        public void GetLastUsedCompanyProperties()
        {
            int lastChosenCompanyId = GetLastChosenCompanyId();
            string lastChosenCompanyName = lastChosenCompanyId > 0 ? GetCompanyNameByCompanyId(lastChosenCompanyId) : "";

            if(lastChosenCompanyId > 0 && !lastChosenCompanyName.IsNullOrDBNullOrStringEmpty())
            {
                loginData.CompanyId = lastChosenCompanyId;
                loginData.CompanyName = lastChosenCompanyName;
            }
        }

        /// <summary>
        /// Opens the Login subkey of the application root for writing. If the root is null or has
        /// no Login key, it creates HKEY_CURRENT_USER plus the application subpath plus Login
        /// instead. A missing or non-numeric value gives 0.
        /// </summary>
        private int GetLastChosenCompanyId()
        {
            var optimaRegHelper = new RegistryHelper();
            using (var optimaRoot = optimaRegHelper.ApplicationRegistryRoot)
            {
                string subFolder = Path.Combine(optimaRegHelper.ApplicationRegistrySubPath, "Login");
                using (RegistryKey access = optimaRoot?.OpenSubKey("Login", true) ?? Registry.CurrentUser.CreateSubKey(subFolder))
                {
                    string lastChosenCompanyIdString = access?.GetValue("LastChosenCompanyId")?.ToString();

                    return int.TryParse(lastChosenCompanyIdString, out int result) ? result : 0;
                }
            }
        }

        /// <summary>
        /// Returns an empty string when no row has that id. ToString also turns a DBNull name into
        /// an empty string.
        /// </summary>
        private string GetCompanyNameByCompanyId(int companyID)
        {
            string companyName = "";
            using (IDbConnection conn = dataContext.CreateConfigConnection())
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = string.Format(@"SELECT Baz_Nazwa FROM CDN.Bazy WHERE Baz_BazId={0}", companyID);


                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        companyName = reader["Baz_Nazwa"].ToString();
                    }
                }
            }
            return companyName;
        }
        /// <summary>
        /// Looks up the license plan without a company, with ignoreOtherServerSettings false and an
        /// empty key number, for this operator.
        /// </summary>
        public void OperatorAuthorization(string oper, string password, ModuleCollection modules)
        {
            LicensePlan licensePlan = optimaAccess.GetLicensePlan(String.Empty, false, String.Empty, oper, String.Empty);
            OperatorAuthorization(oper, password, modules, licensePlan);
        }

        /// <param name="oper">Login operatora</param>
        /// <param name="password">Hasło operatora</param>
        /// <param name="modules">Wykupione moduły</param>
        public void OperatorAuthorization(string oper, string password, ModuleCollection modules, LicensePlan licensePlan)
        {
            // The plan is applied before the access object authorises the operator. Properties are
            // then read with setCompanyName true, so the start company becomes current.
            // UpdateLoginInfo comes after that because it merges the loginData.Modules that this
            // read has just rebuilt.
            optimaAccess.OptimaCoreLoginManager.ApplyLicensePlan(licensePlan);

            optimaAccess.OperatorAuthorization(oper, password, modules.ToByteArray());
            GetOperatorProperties(oper, true);
            UpdateLoginInfo(modules);
            // The password is kept as a SecureString built from the supplied text.
            loginData.RealPassword = SecureStringHelper.ToSecureString(password);
        }

        /// <summary>
        /// Login to all modules specified in moduleString.
        /// </summary>
        public void Login(string oper, string password, string company, ModuleCollection modules)
        {
            // Uses ignoreOtherServerSettings false and an empty key number, which the plan lookup
            // then receives.
            Login(oper, password, company, modules, false, String.Empty);
        }
        /// <summary>
        /// Login to all modules.
        /// </summary>
        public void Login(string oper, string password, string company, params Module[] modules)
        {
            // The collection holds exactly the modules passed in. An empty params array gives an
            // empty collection.
            var mods = new ModuleCollection(modules);
            Login(oper, password, company, mods);
        }
        /// <summary>
        /// Aktywacja modułów podczas logowania.
        /// </summary>
        /// <param name="modules">Żądane moduły w jednym łańcuchu z przecinkami jako separatorami.
        /// </param>
        public void Login(string oper, string password, string company, String modules)
        {
            ModuleCollection mc = new ModuleCollection();
            
            // Each comma-separated entry must be an integer, so "1,5" yields modules 1 and 5. An
            // empty entry, as in "1,,5" or a trailing comma, or any non-numeric text makes
            // int.Parse throw FormatException. Values are cast without checking them against
            // defined Module members.
            var tab = modules.Split(new[] { ',' });
            for (int i = 0; i < tab.Length; i++)
            {
                var v = int.Parse(tab[i]);
                mc.Add((Module)v);
            }
            Login(oper, password, company, mc);
        }


        public void Login(string oper, string password, string company, ModuleCollection modules, bool ignoreOtherServerSettings, String fullKeyNumber)
        {
            // The plan depends on the operator and company as well as the server and key settings,
            // so it is looked up per login.
            LicensePlan licensePlan = optimaAccess.GetLicensePlan(String.Empty, ignoreOtherServerSettings, fullKeyNumber, oper, company);
            Login(oper, password, company, modules, licensePlan);
        }

        /// <summary>
        /// Main login method
        /// </summary>
        public void Login(string oper, string password, string company, ModuleCollection modules, LicensePlan licensePlan)
        {
            // The plan must be applied before signing in. UpdateCompanyConnection then reads
            // LoginInfo.Firm.ID, so the login has to have opened a company. UpdateLoginInfo runs
            // with ChangeCompany false, so the login-window selection is overwritten too.
            optimaAccess.OptimaCoreLoginManager.ApplyLicensePlan(licensePlan);
                optimaAccess.Login(oper, password, company, modules.ToByteArray(), logManager);

            UpdateCompanyConnection();
            UpdateLoginInfo(modules, false);
            loginData.RealPassword = SecureStringHelper.ToSecureString(password);
        }
        public bool TryLoginDomain(string companyName, bool noLoginToCompany = false, bool noLicence = false)
        {
            LicensePlan licensePlan;
            //pobranie operatora z autologowania domenowego
            string operName = String.Empty;
            // With noLicence, the default plan and an empty operator code are used, and no domain
            // operator is looked up.
            if (noLicence)
            {
                licensePlan = default(LicensePlan);
            }
            else
            {
                operName = Optima.Application.GetOperatorCodeByDomainAccount();
                // Returns false before any plan is applied when no operator is linked to the
                // domain account.
                if (String.IsNullOrEmpty(operName))
                {
                    return false;
                }
                // With noLoginToCompany the plan is looked up without a company name.
                licensePlan = optimaAccess.GetLicensePlan(String.Empty, false, String.Empty, operName, noLoginToCompany ? string.Empty : companyName);
            }
            optimaAccess.OptimaCoreLoginManager.ApplyLicensePlan(licensePlan);
            bool result = optimaAccess.TryLoginDomain(companyName, operName, licensePlan, noLoginToCompany, noLicence);
            if (result)
            {
                loginData.Login = Optima.LoginInfo;
                // Operator properties are read with setCompanyName false, so the company comes
                // only from LoginInfo.Firm below.
                GetOperatorProperties(LoginInfo.OperatorParam.Akronim);
                loginData.SelectedFullAnalisisMenu = LoginInfo.OperatorParam.PelneMenu != 0;
                if (Optima.LoginInfo.Firm != null) // w przypadek wejścia do B2 bez otwarcia firmy nie ma informacji o firmie w tym miejscu takie wejście otworzy formularz wyboru firmy
                {
                    // GetFirmProperties runs only when the open company differs from the one
                    // already in loginData, while the connection update always runs.
                    if (loginData.CompanyName != Optima.LoginInfo.Firm.Name)
                        GetFirmProperties(Optima.LoginInfo.Firm.Name);
                    UpdateCompanyConnection();
                }

                List<Module> modules = new List<Module>();

                // Builds the module list from the plan's modules that the COM login marks as
                // bought. A module with a COM index counts when LoginInfo.Moduly at that index is
                // 1. A module without an index is skipped only when it is FX or a subscription
                // functionality, and any other such module throws.
                ModuleCollection licensePlanModules = new ModuleCollection(ModuleCollection.GetModules()).GetLicensePlanModules(Optima.CurrentLicensePlan); // pobranie modułów wspieranych przez używany plan licencji
                foreach (Module module in licensePlanModules)
                {
                    int? arrayIndexInCom = module.GetModuleFASArrayIndex();
                    if (arrayIndexInCom.HasValue) // moduł jest wspierany przez COM
                    {
                        if (LoginInfo.Moduly[arrayIndexInCom.Value] == 1) // moduł wykupiony w licencji
                        {
                            modules.Add(module);
                        }
                    }
                    else // moduł nie jest wspierany przez COM
                    {
                        if (module != Module.FX && !module.IsSubscriptionModuleFunctionality()) // moduł FX oraz funkcjonalności subskrypcji nie mają odpowiednika w COM
                        {
                            throw new Exception(string.Format("Brak mapowania modułu [{0}] na moduł w COM.", module));
                        }
                    }
                }

                var modColl = new ModuleCollection(modules);
                // The full-analysis menu chosen from the operator is switched off when Analizy is
                // not among the bought modules.
                if (!modColl.Contains(Module.Analizy))
                {
                    loginData.SelectedFullAnalisisMenu = false;
                }
                UpdateLoginInfo(modColl);
                // A domain sign-in has no typed password, so an empty SecureString is stored.
                loginData.RealPassword = SecureStringHelper.ToSecureString(String.Empty);
            }
            return result;
        }
        /// <summary>
        /// The out plan stays null when no domain operator is found. The plan's zero value selects
        /// BiuroRachunkowe and any other value selects DodatkowyOW. Nothing in loginData is
        /// updated.
        /// </summary>
        public bool TryLoginDomainBR(string brCompanyDatabase, out LicensePlan? licensePlan)
        {
            licensePlan = null;
            //pobranie operatora z autologowania domenowego
            string operName = Optima.Application.GetOperatorCodeByDomainAccount();
            if (String.IsNullOrEmpty(operName))
            {
                return false;
            }
            licensePlan = optimaAccess.GetLicensePlan(String.Empty, false, String.Empty, operName, brCompanyDatabase);
            optimaAccess.OptimaCoreLoginManager.ApplyLicensePlan(licensePlan.Value);
            ModuleCollection mc = new ModuleCollection() { licensePlan == 0 ? Module.BiuroRachunkowe : Module.DodatkowyOW };
            return optimaAccess.TryLoginDomain(string.Empty, mc.ToByteArray(), true, null);
        }
        /// <summary>
        /// Uses the plan it is given instead of looking one up. The domain operator is only checked
        /// for presence, and on success only loginData.Login is set.
        /// </summary>
        public bool TryLoginDomainBROperatorOnly(LicensePlan licensePlan)
        {
            //pobranie operatora z autologowania domenowego
            if (String.IsNullOrEmpty(Optima.Application.GetOperatorCodeByDomainAccount()))
            {
                return false;
            }
            optimaAccess.OptimaCoreLoginManager.ApplyLicensePlan(licensePlan);
            ModuleCollection mc = new ModuleCollection() { licensePlan == 0 ? Module.BiuroRachunkowe : Module.DodatkowyOW };
            bool result = optimaAccess.TryLoginDomain(string.Empty, mc.ToByteArray(), true, null);
            if (result)
            {
                loginData.Login = Optima.LoginInfo;
            }
            return result;
        }
        /// <summary>
        /// Copies the given modules into loginData's own collection after clearing it, so later
        /// changes to the argument do not reach it.
        /// </summary>
        public void SetModulesSelectedOnLoginWindow(ModuleCollection modules)
        {
            loginData.ModulesSelectedOnLoginWindow.Clear();
            foreach (Module m in modules)
            {
                loginData.ModulesSelectedOnLoginWindow.Add(m);
            }
        }

        /// <summary>
        /// Zmiana firmy w połączeniu z serwerem.
        /// </summary>
        public void ChangeCompany(string company, ModuleCollection modules)
        {
            // The plan for the operator and the new company must equal the current plan. Otherwise
            // an OptimaMessageException is thrown before anything changes.
            if(optimaAccess.GetLicensePlan(String.Empty, false, String.Empty, Optima.LoginInfo.OperatorParam.Akronim, company) != Optima.CurrentLicensePlan)
            {
                throw new OptimaMessageException(OptimaMessageId.ChangeCompany_LicensePlanMissmatch);
            }

            // After the access object switches company, the company and its modules are read
            // again, the company connection is rebuilt and the login info is updated.
            // ChangeCompany true keeps the login-window selection, and the configuration is
            // refreshed last.
            optimaAccess.ChangeCompany(company, modules.ToByteArray(),logManager);

            GetFirmProperties(company);
            UpdateCompanyConnection();
            UpdateLoginInfo(modules, true);
            Optima.RefreshConfiguration(OptimaContext.Instance.ConfigAccess, false);
        }

        /// <summary>
        /// Merges the given modules with loginData.Modules, using the administrator variant when
        /// the operator is an administrator. It expands the result with GetFullModuleCollection and
        /// stores it as CurrentModules. It needs Optima.LoginInfo to be set.
        /// </summary>
        public void UpdateLoginInfo(ModuleCollection modules, bool ChangeCompany = false)
        {
            ModuleCollection unionModules;
            // przygotowanie modułów do ustawienia, w zależności od tego czy operator jest adminem są dodawane do przekazane do logowania
            if (Optima.LoginInfo.OperatorParam.Administrator != 0)
            {
                unionModules = modules.AddSubscriptionFunctionalityModulesFromCollectionForAdministrator(loginData.Modules);
            }
            else
            {
                unionModules = modules.AddSubscriptionFunctionalityModulesFromCollection(loginData.Modules); // połączenie modułów wykupionych przez firmę z wykupionymi przez operatora          
            }

            // dodanie modułów z planów licencji
            ModuleCollection licencePlanModules = unionModules.GetFullModuleCollection();

            loginData.CurrentModules = licencePlanModules;
            Optima.LogowanieSerwisowe = modules.ContainsExaclty(Module.Serwis);
            loginData.Login = Optima.LoginInfo;

            // The login-window selection is replaced only on a normal login, not on a company
            // change.
            if (!ChangeCompany)
            {
                SetModulesSelectedOnLoginWindow(licencePlanModules);
            }
        }

        public void UpdateCompanyConnection()
        {
            OpDbConnectionStringBuilder companyConnectionStringBuilder;
            OpDbSecureConnectionInfo companyConnectionSecureInfo;

            // This reads the open company's access string (CDN.Bazy.Baz_Dostep: NET:/NETPGSQL:...; the Firm's GUID is
            // the company's identifier), so a company must already be open.
            string companyAccess = GetCompanyAccess(dataContext, optimaAccess.LoginInfo.Firm.ID);
            // The access string is parsed with the provider that matches the server type, just as
            // the config connection is.
            if (optimaAccess.DatabaseType == DbServerType.PostgreSql)
            {
                (companyConnectionStringBuilder, companyConnectionSecureInfo) = PgSqlProvider.PgSqlConnectionStringProvider.Instance().ParseConnectionString(companyAccess);
            }
            else
            {
                (companyConnectionStringBuilder, companyConnectionSecureInfo) = ConnectionInfoSource.NetConnectionPrefix.Instance().ParseConnectionString(companyAccess);
            }

            // The secure connection info for the company is kept in the data context, and the same
            // values are passed to the core login manager below.
            dataContext.CompanyConnectionInfo = companyConnectionSecureInfo;

            // Without a credential, the user and password are passed as empty strings together
            // with the IntegratedSecurity flag.
            OptimaContext.Instance.OptimaAccess.OptimaCoreLoginManager.SetCompanyDatabaseProperties(companyConnectionStringBuilder.InitialCatalog, companyConnectionStringBuilder.DataSource, companyConnectionSecureInfo.Credential?.UserId ?? string.Empty, companyConnectionSecureInfo.Credential?.Password?.ToInsecureString() ?? string.Empty, companyConnectionStringBuilder.IntegratedSecurity);
        }

        /// <summary>
        /// The access string of a company (CDN.Bazy.Baz_Dostep) from the configuration database.
        /// </summary>
        internal static string GetCompanyAccess(IDataContext context, int companyId)
        {
            // Convert.ToString turns both a null scalar, when no row matches, and a DBNull value
            // into an empty string.
            using (IDbConnection conn = context.CreateConfigConnection())
            using (IDbCommand cmd = conn.CreateCommand())
            {
                IDbDataParameter companyParameter = cmd.CreateParameter();
                companyParameter.ParameterName = "@companyId";
                companyParameter.DbType = DbType.Int32;
                companyParameter.Value = companyId;
                cmd.Parameters.Add(companyParameter);
                cmd.CommandText = @"SELECT Baz_Dostep FROM CDN.Bazy WHERE Baz_BazId = @companyId";
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Wylogowanie z systemu.
        /// </summary>
        public void Logout()
        {
            // Only delegates to the access object and does not clear loginData itself.
            optimaAccess.Logout();
        }

        /// <summary>
        /// Odświeża połączenie z bazą.
        /// </summary>
        public void Refresh()
        {
            // Does nothing unless both an operator and a company name are known. The operator is
            // read again when a login exists or the last read failed. Otherwise the reload flag is
            // set so a later call with the same code can skip the query. The company is then
            // re-read, which reloads its modules.
            string oper = loginData.LastOperatorName;
            string company = loginData.CompanyName;
            if (!string.IsNullOrEmpty(oper) && !string.IsNullOrEmpty(company))
            {
                if (loginData.Login != null || !loginData.LastGetOperatorPropertiesResult)
                {
                    // setCompanyName false keeps the company that is currently chosen instead of
                    // the start company.
                    GetOperatorProperties(oper, false);
                }
                else
                {
                    reloadOperatorProperties = true;
                }
                GetFirmProperties(company);
            }
        }

        public string GetConfigValue(int numer, int lp)
        {
            using (IDbConnection conn = dataContext.CreateConfigConnection())
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    // Returns null when no row matches the number and position pair.
                    cmd.CommandText = string.Format("SELECT Kon_Wartosc FROM CDN.Konfig WHERE Kon_Numer = {0} AND Kon_Lp = {1}", numer, lp);
                    return (string)cmd.ExecuteScalar();
                }
            }
        }

        public void CheckOperatorHasPassword()
        {
            // Reset first, so HavePassword is true only when VerifyBase raises a COMException
            // whose code maps to HasloOperatora. Other COM errors are caught and leave it false,
            // and exceptions of other types propagate.
            loginData.HavePassword = false;

            try
            {
                optimaAccess.Application.VerifyBase(loginData.Password, loginData.PasswordChk, string.Empty);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                var msgId = ex.ErrorCode.ToOptimaMessageId();
                if (msgId.HasValue && msgId.Value == OptimaMessageId.HasloOperatora)
                {
                    loginData.HavePassword = true;
                }
            }
        }

        public string KonfigConnectStrForApplication
        {
            get
            {
                // Returns an empty string when there is no access object or no application, and
                // the setter then does nothing.
                if (optimaAccess != null)
                    return optimaAccess.Application == null ? string.Empty : optimaAccess.Application.KonfigConnectStr;
                return string.Empty;
            }
            set
            {
                if (optimaAccess != null && optimaAccess.Application != null)
                    optimaAccess.Application.KonfigConnectStr = value;
            }
        }

        public void SaveLastChosenCompanyId()
        {
            var optimaRegHelper = new RegistryHelper();
            using (var optimaRoot = optimaRegHelper.ApplicationRegistryRoot)
            {
                string subFolder = Path.Combine(optimaRegHelper.ApplicationRegistrySubPath, "Login");
                // Uses the same key lookup as GetLastChosenCompanyId.
                using (RegistryKey access = optimaRoot?.OpenSubKey("Login", true) ?? Registry.CurrentUser.CreateSubKey(subFolder))
                {
                    if (access == null)
                        return;

                    // The id is stored as an integer value, or 0 without login data.
                    // GetLastChosenCompanyId reads it back through ToString and int.TryParse.
                    access.SetValue("LastChosenCompanyId", loginData?.CompanyId ?? 0);
                }
            }
        }


        #endregion

        private void SetAccessConfigDatabaseProperties(string cdnConfigConnectionString = null)
        {
            OpDbConnectionStringBuilder configConnectionStringBuilder;
            OpDbSecureConnectionInfo configConnectionSecureInfo;
            // A null cdnConfigConnectionString is passed straight to the provider's GetConnection.
            if (optimaAccess.DatabaseType == DbServerType.PostgreSql)
            {
                (configConnectionStringBuilder, configConnectionSecureInfo) = PgSqlProvider.PgSqlConnectionStringProvider.Instance().GetConnection(cdnConfigConnectionString);
            }
            else
            {
                (configConnectionStringBuilder, configConnectionSecureInfo) = ConnectionInfoSource.NetConnectionPrefix.Instance().GetConnection(cdnConfigConnectionString);
            }
            // Fills the config database name and server shown in loginData, then passes the same
            // values with the credentials to the core login manager.
            loginData.ConfigDatabaseName = configConnectionStringBuilder.InitialCatalog;
            loginData.ServerName = configConnectionStringBuilder.DataSource;

            OptimaContext.Instance.OptimaAccess.OptimaCoreLoginManager.SetConfigDatabaseProperties(configConnectionStringBuilder.InitialCatalog, configConnectionStringBuilder.DataSource, configConnectionSecureInfo.Credential?.UserId ?? string.Empty, configConnectionSecureInfo.Credential?.Password?.ToInsecureString() ?? string.Empty, configConnectionStringBuilder.IntegratedSecurity);
        }
        private string GetLastOperatorName()
        {
            // Reads the Operator value from the Login subkey of the application root. A missing
            // key, missing value or empty value falls back to "ADMIN".
            RegistryKey access = registryHelper.OpenApplicationRegistryRootSubKey("Login");
            string lastOperName = string.Empty;
            if (access != null)
            {
                object val = access.GetValue("Operator");
                if (val != null)
                {
                    lastOperName = Convert.ToString(val);
                }
            }

            if(string.IsNullOrEmpty(lastOperName))
            {
                lastOperName = "ADMIN";
            }

            return lastOperName;
        }


        /// <summary>
        /// Modules in Optima Handel B2 can be passed to Windows registry by CTL file. This method tries to get modules from registry and set this modules.
        /// </summary>
        private void LoadModulesFromRegistry()
        {
            // Reads the comma-separated Moduly value and maps each code through PrwCutMappings.
            // Unknown codes are ignored, and matching is exact, so " KP" does not match. Any
            // module in loginData.Modules that is not listed is then removed, and nothing is
            // added. For example, "FA,KP,XYZ" keeps only Faktury and KsiegaPodatkowa, and a
            // missing or empty value removes every module.
            RegistryKey registryLoginSection = registryHelper.OpenApplicationRegistryRootSubKey("Login");
            string modulesDescription = string.Empty;
            ModuleCollection modules = new ModuleCollection();

            // set modules on their description in registry
            if (registryLoginSection != null)
            {
                object val = registryLoginSection.GetValue("Moduly");
                if (val != null)
                {
                    modulesDescription = Convert.ToString(val);
                }
            }
            
            if (!string.IsNullOrEmpty(modulesDescription))
            {
                string[] modulesInString = modulesDescription.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string moduleName in modulesInString)
                {
                    if (PrwCutMappings.ContainsKey(moduleName)) // check if module from string can be mapped
                    {
                        modules.Add(PrwCutMappings[moduleName]);
                    }
                }
            }

            // remove modules that are in LoginData and not in registry
            foreach (Module m in loginData.Modules.Except(modules).ToArray())
            {
                loginData.Modules.Remove(m);
            }
        }
}
}
