/*
 * Runs the data exchange with a remote server. It reads exchange settings from configuration and
 * SQL tables, prepares export and import COM objects for automatic runs, asks a web service
 * whether the exchange is active, and sends the current company's exchange settings to the server.
 * The public automatic entry points all go through PerformAutoAction. That method takes a
 * configured object from PrepareComObjectForAutomaticAction and runs it through ExportOrImportPR,
 * either inside a progress window or directly. The password and upload methods share static
 * fields, and CheckIwdPassword must run first because it sets the context, session, connection
 * object and account id that the later calls use.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.XPath;
using ADODB;
using OP_IMPEXPLib;
using log4net;
using Microsoft.Win32;
using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Enums;
using Optima.Common.Logic.IWDService;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Properties;
using Optima.Common.Logic.Services;
using CDNBase;
using StringSplitOptions = System.StringSplitOptions;
using System.Text;

namespace Optima.Common.Logic.Iwd
{
    public static class IWDHelper
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof (IWDHelper));
        /// <summary>
        /// Holds the context from the last CheckIwdPassword call; the upload and revert paths read
        /// it afterwards.
        /// </summary>
        private static OptimaContext optimaContext = null;

        //stan konta (Biuro rachunkowe lub klient bez uprawnień lub klient)
        private static IAdoSession adoSession = null;
        /// <summary>
        /// Created only on the first Connect call and reused by every later call, even when a
        /// different context is passed in.
        /// </summary>
        private static AdeClient.IAdmin ade = null;
        /// <summary>
        /// Account id taken from the connection object; it stays 0 when the connection reports an
        /// id below 1.
        /// </summary>
        private static int adeCompanyId = 0;
        private static AccountState m_accountState;
        /// <summary>
        /// Once this is true, CheckIwdRights returns true without calling SetCredentials again;
        /// nothing in this class sets it back to false.
        /// </summary>
        private static bool WasUsedAdeSetCredentials = false;

        /// <summary>
        /// The native routine writes its result into the StringBuilder buffer that GenGuid passes
        /// in.
        /// </summary>
        [DllImport("cdnlib.dll", EntryPoint = "GenGuid")]
        private static extern void CrelibGenGuid([MarshalAs(UnmanagedType.BStr)] string param0, [MarshalAs(UnmanagedType.LPStr)] StringBuilder param1);

        public static bool IwdOnServerActivated(OptimaContext _optimaContext)
        {
            // Any positive setting counts as enabled; 0 or a negative value means off.
            return _optimaContext.ConfigAccess.GetIntValue("PrRozpStatusServer") > 0;
        }

        public static string IwdDepartment(OptimaContext _optimaContext)
        {
            return _optimaContext.Data.SqlUtils.GetSqlString("SELECT KTx_Value FROM CDN.KonfigText WHERE KTx_Key = 'ADE.CurrentDivision.Symbol'", true);
        }

        public static bool IsIwdForThisDbConfigured(OptimaContext _optimaContext, string _dbGuid = null)
        {
            // A non-empty guid is mapped to its database id; otherwise the id of the company the
            // user is logged into is used.
            int dbID = !string.IsNullOrEmpty(_dbGuid) ? AccountOfficeHelper.GetDbIDByGuid(_optimaContext, _dbGuid) :  _optimaContext.LoginData.CompanyId;

            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@bazID", dbID)
            };

            // IsNull turns a NULL application into 0, so Convert.ToInt32 below never receives
            // DBNull, which it would reject with an InvalidCastException.
            DataTable dtUWDKonfig = _optimaContext.Data.SqlUtils.GetSqlDataTable("SELECT UKn_TypWymiany, UKn_Aplikacja = IsNull(UKn_Aplikacja, 0) FROM cdn.UWDKonfig WHERE UKn_BazID = @bazID", true, parameters);
            // A database with no configuration row is treated as not configured.
            if (dtUWDKonfig.Rows.Count == 0)
            {
                return false;
            }
            // Only the first row is read if the query returns more than one.
            var iwdType = Convert.ToInt32(dtUWDKonfig.Rows[0]["UKn_TypWymiany"]);
            var iwdAppId = Convert.ToInt32(dtUWDKonfig.Rows[0]["UKn_Aplikacja"]);
            // Both the exchange type (3) and the application must match; either one alone gives
            // false.
            return iwdType == 3 && iwdAppId == Convert.ToInt32(IwdApplicationID.XTMBR);
        }

        public static bool WillAutoExportOBD(OptimaContext _optimaContext)
        {
            // Thanks to the && short-circuit, the costly COM check runs only when the
            // configuration flag is nonzero.
            return _optimaContext.ConfigAccess.GetIntValue("PRPrzenosOBD") != 0 && CanRunExportOBD(_optimaContext);
        }

        private static bool CanRunExportOBD(OptimaContext optimaContext)
        {
            // The method creates its own session and disposes it on both return paths.
            var session = optimaContext.OptimaAccess.LoginInfo.CreateSession();
            // Builds a complete export object only to run the OBD check, so any messages raised
            // during preparation can reach the user here too.
            var offLineExpImp = PrepareComObjectForAutomaticAction(ImportExportType.Export, false, false, null, optimaContext, session);
            if (offLineExpImp == null)
            {
                session?.Dispose();
                return false;
            }

            // A nonzero result from the COM check means the export may run.
            var result = offLineExpImp.CheckOBDBeforeExport() != 0;
            session?.Dispose();
            return result;
        }

        public static void AutomaticExport(bool _allItems, OptimaContext _optimaContext, bool _tylkoZamkniecieMiesiaca = false, bool _noScreenLog = false)
        {
            PerformAutoAction(ImportExportType.Export, _allItems, _tylkoZamkniecieMiesiaca, null, _optimaContext, _noScreenLog);
        }

        public static void ExportZamkniecieMiesiaca(string _clientDbGuid, OptimaContext _optimaContext, bool doNotExportMonthClosingWhenConfigParameterIsUnchecked)
        {
            // Passes month closing only together with the client database guid; that pair is what
            // makes PrepareComObjectForAutomaticAction switch to the client database.
            PerformAutoAction(ImportExportType.Export, false, true, _clientDbGuid, _optimaContext, false,doNotExportMonthClosingWhenConfigParameterIsUnchecked);
        }

        public static void AutomaticImport(bool _onlyNew, OptimaContext _optimaContext, bool _tylkoZamkniecieMiesiaca = false)
        {
            // The _onlyNew flag goes into the slot named _allItems and ends up as OnlyNew: true
            // gives 1, false gives 0.
            PerformAutoAction(ImportExportType.Import,  _onlyNew,  _tylkoZamkniecieMiesiaca, null, _optimaContext, false);
        }

        public static IwdApplicationID GetIwdApplicationId(OptimaContext _optimaContext, int _dbID = 0)
        {
            IAdoSession session = _optimaContext.OptimaAccess.CreateSession();
            // The object is loaded with a filter such as "UKn_BazID=5"; an id of 0 falls back to
            // the id of the session's logged-in company.
            IKonfBazy konfig = (IKonfBazy)session.CreateObject("CDN.KonfiguracjaBaz", $"UKn_BazID={(_dbID != 0 ? _dbID : session.Login.Firm.ID)}");
            int aplikacja = konfig.Aplikacja;
            // The value is read before the session is disposed, because konfig comes from that
            // session.
            session?.Dispose();
            return (IwdApplicationID)aplikacja;
        }

        private static void PerformAutoAction(ImportExportType _importExportType, bool _allItems, bool _tylkoZamkniecieMiesiaca, string _dbGuid, OptimaContext _optimaContext, bool _noScreenLog, bool doNotExportMonthClosingWhenConfigParameterIsUnchecked = false)
        {
            logger.Debug(
                $"PerformAutomaticAction - START for _importExportType = {_importExportType}, _tylkoZamkniecieMiesiaca = {_tylkoZamkniecieMiesiaca}, _dbGuid = {_dbGuid}");

            // Progress events are created before preparation so the same instance can be handed to
            // the COM object and to the progress window.
            var progressEvents = _optimaContext.LogManager.StartProgressEvents();

            var session = _optimaContext.OptimaAccess.LoginInfo.CreateSession();
            var offLineExpImp = PrepareComObjectForAutomaticAction(_importExportType, _allItems, _tylkoZamkniecieMiesiaca, _dbGuid, _optimaContext, session, doNotExportMonthClosingWhenConfigParameterIsUnchecked);

            // A failed preparation ends the action here and runs nothing.
            if (offLineExpImp == null)
            {
                return;
            }

            if (!_noScreenLog)
            {
                // With the screen log on, the work happens inside the callback given to Advise,
                // which OpenProgress then starts; the session is disposed at the end of that
                // callback rather than in this method.
                progressEvents.Advise(
                    delegate(IProgressEvents p)
                    {
                        // Progress is attached to the COM object only for the run; the finally
                        // block detaches it even when the run throws.
                        offLineExpImp.AdviseProgress(progressEvents);
                        try
                        {
                            ExportOrImportPR(_importExportType, offLineExpImp);
                        }
                        finally
                        {
                            offLineExpImp.UnAdviseProgress();
                        }

                        session?.Dispose();
                    });

                _optimaContext.LogManager.OpenProgress(progressEvents);
            }
            else
            {
                // Without the screen log, the action runs straight away on the calling thread.
                ExportOrImportPR(_importExportType, offLineExpImp);
                session?.Dispose();
            }
        }

        private static void ExportOrImportPR(ImportExportType _importExportType, IOffLineExpImp offLineExpImp)
        {
            logger.Debug(
                $"ExportOrImportPR - START for _importExportType = {_importExportType}");
            // WithServer is set to 1 on every run, before either branch.
            offLineExpImp.WithServer = 1;
            if (_importExportType == ImportExportType.Export)
            {
                offLineExpImp.Eksport();
            }
            else
            {
                offLineExpImp.Import();
            }

            logger.Debug(
                $"ExportOrImportPR - END");
        }

        private static IOffLineExpImp PrepareComObjectForAutomaticAction(ImportExportType _importExportType, bool _allItems, bool _tylkoZamkniecieMiesiaca, string _dbGuid, OptimaContext _optimaContext, IAdoSession _session, bool doNotExportMonthClosingWhenConfigParameterIsUnchecked = false)
        {
            logger.Debug(
                $"PrepareComObjectForAutomaticAction - START for _importExportType = {_importExportType}, _tylkoZamkniecieMiesiaca = {_tylkoZamkniecieMiesiaca}, _dbGuid = {_dbGuid}");

            int dbId = _optimaContext.LoginData.CompanyId;
            // Only a month-closing run for a given client guid switches to the client database id;
            // every other run uses the logged-in company.
            if (_tylkoZamkniecieMiesiaca && !string.IsNullOrEmpty(_dbGuid))
            {
                dbId = AccountOfficeHelper.GetDbIDByGuid(_optimaContext, _dbGuid);
                logger.Debug(
                    $"dbID = {dbId}");
            }

            IwdApplicationID applicationID = IwdApplicationID.Brak;

            // Imports keep Brak here; the application id for an import is resolved after InitDoc.
            if (_importExportType == ImportExportType.Export)
            {
                applicationID = GetIwdApplicationId(_optimaContext, dbId);
            }

            logger.Debug(
                $"applicationID = {applicationID}");

            int siPrzenosiZaklady;
            // Uses the same condition as above: a month-closing run for a client reads the setting
            // from that client's Firma table, and every other run reads the local configuration
            // value.
            if (_tylkoZamkniecieMiesiaca && !string.IsNullOrEmpty(_dbGuid))
            {
                // The returned prefix is placed in front of cdn.Firma so the query reads the
                // client database.
                var remoteSession = AccountOfficeHelper.ComputeSqlAccessToClientDB(_optimaContext, _dbGuid);
                siPrzenosiZaklady = _optimaContext.Data.SqlUtils.GetSqlInt(
                    $"SELECT Fir_Wartosc FROM {remoteSession}cdn.Firma WHERE Fir_Numer = 1470", false);
            }
            else
            {
                siPrzenosiZaklady = _optimaContext.ConfigAccess.GetIntValue("PracaRozproszona");
            }

            logger.Debug($"applicationID typBazy = {siPrzenosiZaklady}");

            IOffLineExpImp  offLineExpImp = null;
            IExpImpConfig expImpConfig = null;

            try
            {
                logger.Debug("Creating CDN.ExpImpConfig object...");
                // The object is created in the session supplied by the caller, and the caller
                // stays in charge of disposing that session.
                expImpConfig = (IExpImpConfig) _session.CreateObjectEx("CDN.ExpImpConfig", "", "");
                if (!string.IsNullOrEmpty(_dbGuid))
                {
                    // Logs the value that is about to be replaced.
                    logger.Debug($"Setting rExpImpCfg.ClientDB_GUID to {expImpConfig.ClientDB_GUID}");
                    expImpConfig.ClientDB_GUID = _dbGuid;
                }

                offLineExpImp = (IOffLineExpImp) _session.CreateObjectEx("CDN.OffLineExpImp", "", "");

                offLineExpImp.ExpImpCfg = (ExpImpConfig) expImpConfig;

                expImpConfig.TypBazy = siPrzenosiZaklady;

                expImpConfig.WithLog = 1;
            }
            catch (COMException e)
            {
                // COM errors are logged and shown, not rethrown; if offLineExpImp was never
                // created, the null check below returns null.
                logger.Error("Error creating or setting CDN.ExpImpConfig object.", e);
                _optimaContext.MessageShower.ShowMessage(e);
            }

            // For any value other than 2 or 3, a message is shown, but preparation still goes on.
            if (siPrzenosiZaklady != 2 && siPrzenosiZaklady != 3)
            {
                _optimaContext.MessageShower.ShowMessage(
                    OptimaMessageId.TransferRemoteDatabasesConfigurationSaved);
            }

            if (offLineExpImp == null)
            {
                logger.Info("rOffLineExpImp == null, returning...");
                return null;
            }

            logger.Debug(
                $"Setting CDN.ExpImpConfig object...");

            // The default destination is set before the fields below are assigned.
            expImpConfig.SetDefaultDestination();
            logger.Debug($"After rExpImpCfg.SetDefaultDestination()");

            // with all items
            expImpConfig.WithDate = 0;
            // With WithDate at 0, both dates are simply set to the current time.
            expImpConfig.StartDate = DateTime.Now;
            expImpConfig.EndDate = DateTime.Now;
            expImpConfig.FileName = "";


            // 0 - (all), 1 - only new
            expImpConfig.OnlyNew = Convert.ToInt32(_allItems);

            // OBD uses the same configuration value that WillAutoExportOBD checks.
            expImpConfig.OBD = _optimaContext.ConfigAccess.GetIntValue("PRPrzenosOBD");

            // InitDoc runs before any SetItem call, and the item selection below depends on it.
            offLineExpImp.InitDoc();

            // An import that has not resolved the application id yet looks it up here before
            // the items are chosen.
            if ((int)applicationID == 0)
            {
                applicationID = GetIwdApplicationId(_optimaContext, dbId);
            }

            // wszystkie paczki
            if (!_tylkoZamkniecieMiesiaca)
            {
                // An export for XTMBR selects only items 9, 34 and 35; every other case selects
                // items 0 to 33, which is 34 items, and adds 34 and 35 for XTMBR.
                if (_importExportType == ImportExportType.Export && applicationID == IwdApplicationID.XTMBR)
                {
                    offLineExpImp.SetItem(9, 1);
                    offLineExpImp.SetItem(34, 1);
                    offLineExpImp.SetItem(35, 1);
                }
                else
                {
                    for (int i = 0; i <= 33; i++)
                    {
                        offLineExpImp.SetItem(i, 1);
                    }

                    if (applicationID == IwdApplicationID.XTMBR)
                    {
                        offLineExpImp.SetItem(34, 1);
                        offLineExpImp.SetItem(35, 1);
                    }
                }
            }

            // domyślnie ZAMKNIĘCIE MIESIĄCA
            if (applicationID == IwdApplicationID.XTMBR)
            {
                // When the flag argument is false, item 58 is always selected for XTMBR; when it
                // is true, item 58 is selected only if ZamkniecieMiesiacaFlaga is nonzero.
                if(!doNotExportMonthClosingWhenConfigParameterIsUnchecked || _optimaContext.ConfigAccess.GetIntValue("ZamkniecieMiesiacaFlaga") != 0)
                    offLineExpImp.SetItem(58, 1);
            }

            // Item 59 is selected on every run, whatever the application or mode.
            offLineExpImp.SetItem(59, 1);

            // Item 60 needs both the XTMBR application and a nonzero PRPrzenosOBD setting.
            if (applicationID == IwdApplicationID.XTMBR && _optimaContext.ConfigAccess.GetIntValue("PRPrzenosOBD") != 0)
            {
                logger.Debug(
                    $"Setting rOffLineExpImp.SetItem(60, 1); //IT_WYDRUKI_DLA_KLIENTOW_BR");
                offLineExpImp.SetItem(60, 1); //IT_WYDRUKI_DLA_KLIENTOW_BR
            }

            logger.Debug(
                $"PrepareComObjectForAutomaticAction - END");

            return offLineExpImp;
        }

        public static bool GetPartnerDataFromIwdServer(OptimaContext _optimaContext, out bool _gwarancjaBrak, out string _partnerID, out string _partnerEMail)
        {
            // Collects the division symbol and the office credentials; the credentials stay 0 and
            // empty unless CIV is set.
            GetGeneralInfoForIwdWebMethod(_optimaContext, out var iwdDivision, out int iwdOfficeId, out var iwdOfficePIN, out var iwdOfficeNIP);

            // Dashes and spaces are removed from the stamp NIP before it is sent.
            var iwdNip = NormalizeNip(_optimaContext.OptimaAccess.GlobalVariables.PieczatkaNipE);
            _gwarancjaBrak = false;
            _partnerID = "";
            _partnerEMail = "";
            bool wymianaAktywowana = false;

            var basic = ZasobyOptimaExServices.CustomBinding;
            var endpoint = new System.ServiceModel.EndpointAddress("https://services.example/zasobyoptimaex/IWD.asmx");
            var client = new WDSoapClient(basic, endpoint);
            // The request holds the caller's IP, the office or key data, the division and the
            // normalized client NIP.
            IsExchangeActivatedRequest request = PrepareWebMethodRequest(_optimaContext, iwdOfficeId, iwdOfficePIN, iwdOfficeNIP, iwdDivision, iwdNip);

            var result = client.CzyWymianaAktywna(request);
            // When a gwarancja_brak element is present, only that flag is set: the partner id and
            // email stay empty and the method returns false.
            if (result.XPathSelectElement("gwarancja_brak") != null)
            {
                _gwarancjaBrak = true;
            }
            else
            {
                var isExchangeActivatedNode = result.XPathSelectElement("WymianaAktywowana");
                if (isExchangeActivatedNode != null)
                {
                    // The text must be exactly "true", case included; any other text leaves the
                    // exchange marked inactive.
                    wymianaAktywowana = isExchangeActivatedNode.Value == "true";
                }

                var kliendIdNode = result.XPathSelectElement("KlientID");
                if (kliendIdNode != null)
                {
                    _partnerID = kliendIdNode.Value;
                }

                var klientEmailNode = result.XPathSelectElement("KlientEmail");
                if (klientEmailNode != null)
                {
                    _partnerEMail = klientEmailNode.Value;
                }
            }

            // Returns false when gwarancja_brak is present or when the WymianaAktywowana element
            // is missing.
            return wymianaAktywowana;
        }

        private static void GetGeneralInfoForIwdWebMethod(OptimaContext context, out string division, out int iwdOfficeId, out string iwdOfficePIN, out string iwdOfficeNIP)
        {
            division = context.Data.SqlUtils.GetSqlString("SELECT KTx_Value FROM CDN.KonfigText WHERE KTx_Key = 'ADE.CurrentDivision.Symbol'", true);

            // The office identifiers come from the registry only when CIV is set; otherwise they
            // are 0 and empty strings.
            if (context.OptimaAccess.CIV)
            {
                GetIwdConfigDataFromRegistry(context, out iwdOfficeId, out iwdOfficePIN, out iwdOfficeNIP);
            }
            else
            {
                iwdOfficeId = 0;
                iwdOfficePIN = "";
                iwdOfficeNIP = "";
            }
        }

        private static void GetIwdConfigDataFromRegistry(OptimaContext _context, out int _iwdOfficeId, out string _iwdOfficePIN, out string _iwdOfficeNIP)
        {
            _iwdOfficeId = 0;
            _iwdOfficePIN = "";
            _iwdOfficeNIP = "";

            // The CIV check is repeated so the method also returns defaults when it is called on
            // its own.
            if (!_context.OptimaAccess.CIV)
            {
                return;
            }

            RegistryHelper registryHelper = new RegistryHelper();
            RegistryKey registryKey = registryHelper.OpenApplicationRegistryRootSubKey("Login");
            string value;
            // A missing Login key leaves all three outputs at their defaults.
            if(registryKey != null)
            {
                value = registryKey.GetValue("ID") as string;
                if (!string.IsNullOrEmpty(value))
                {
                    // Stored values can hold several entries separated by ';'; only the first
                    // non-empty entry is used, so "17;5" gives 17.
                    string[] idChain = value.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    _iwdOfficeId = Convert.ToInt32(idChain[0]);
                }

                value = registryKey.GetValue("PIN") as string;
                if (!string.IsNullOrEmpty(value))
                {
                    string[] pinChain = value.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    _iwdOfficePIN = pinChain[0];
                }

                value = registryKey.GetValue("NIP") as string;
                if (!string.IsNullOrEmpty(value))
                {
                    string[] nipChain = value.Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // Dashes and surrounding spaces are removed from each entry, so
                    // "123-456-78-90" becomes "1234567890".
                    nipChain = nipChain.Select(nip => nip.Replace("-", string.Empty).Trim()).ToArray();
                    _iwdOfficeNIP = nipChain[0];
                }
            }
        }

        private static string GenGuid(string s)
        {
            // The native call writes into this 40-character buffer, and the result is whatever
            // text it writes there.
            StringBuilder stringBuilder = new StringBuilder(40);
            CrelibGenGuid(s, stringBuilder);
            return stringBuilder.ToString();
        }

        private static IsExchangeActivatedRequest PrepareWebMethodRequest(OptimaContext _context, int _iwdOfficeId, string _iwdOfficePIN, string _iwdOfficeNIP, string _iwdDivision, string _iwdNip)
        {
            IsExchangeActivatedRequest isExchangeActivatedRequest = new IsExchangeActivatedRequest();
            // AdresIP receives whatever string Machine.LocalIPAddress returns.
            isExchangeActivatedRequest.AdresIP = GetMachineCurrentIpAsHex();

            // With CIV set, the office is identified by its registry id, PIN and NIP; otherwise it
            // is identified by the processed key number and a NIP read from the key server.
            if (_context.OptimaAccess.Application.CIV != 0)
            {
                isExchangeActivatedRequest.BiuroKlientID = _iwdOfficeId;
                isExchangeActivatedRequest.BiuroPIN = _iwdOfficePIN;
                isExchangeActivatedRequest.BiuroNIP = _iwdOfficeNIP;
            }
            else
            {
                isExchangeActivatedRequest.NumerKlucza = GenGuid(_context.OptimaAccess.Application.HASPKeyNumberEx);
                isExchangeActivatedRequest.BiuroNIP = GetBiuroNIP(_context.OptimaAccess.Application);
            }
            isExchangeActivatedRequest.BiuroOddzial = _iwdDivision;
            isExchangeActivatedRequest.KlientNIP = _iwdNip;

            return isExchangeActivatedRequest;
        }

        private static string GetMachineCurrentIpAsHex()
        {
            return Machine.LocalIPAddress();
        }

        private static string GetBiuroNIP(IApplication _application)
        {
            try
            {
                string secCode = "0000000000000000";
                Connection haspConnection = _application.HASPConnection;
                string haspKeyServer = _application.HASPKeyServer;
                // Single quotes are doubled because the server name is placed inside a quoted SQL
                // literal.
                string quotedKeyServer = (haspKeyServer ?? string.Empty).Replace("'", "''");
                Recordset recordset;
                string cmd = string.Format("set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo2 @SecurityCode=@SC, @QualifiedName='{1}';set nocount off", secCode, quotedKeyServer);

                object cmdResult;
                try
                {
                    // First tries the procedure that takes a qualified server name.
                    recordset = haspConnection.Execute(cmd, out cmdResult, 1);
                }
                catch
                {
                    // If that fails, the older procedure is used; the qualified name is passed
                    // only when the server string contains "::". Any error here reaches the outer
                    // catch, and the method returns "".
                    if (haspKeyServer.Contains("::"))
                    {
                        cmd = string.Format("set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo @SecurityCode=@SC, @QualifiedName='{1}';set nocount off", secCode, quotedKeyServer);
                    }
                    else
                    {
                        cmd = string.Format("set nocount on;DECLARE @SC varbinary(100);SET @SC=0x{0};EXEC master..xp_HASPGetKeyInfo @SecurityCode=@SC;set nocount off", secCode);
                    }
                    recordset = haspConnection.Execute(cmd, out cmdResult, 1);
                }
                while (!recordset.EOF)
                {
                    // Only the first row is read: the User Name text is cut at the first '\0'
                    // character, because new char[1] holds a single null character, and then
                    // trimmed.
                    return recordset.Fields["User Name"].Value.ToString().Split(new char[1])[0].Trim();
                }
            }
            catch
            {
            }

            // An empty string means no row was found or some step threw.
            return "";
        }

        private static AccountState AccountState
        {
            get { return m_accountState; }
            set { m_accountState = value; }
        }

        public static bool CheckIwdPassword(OptimaContext _context, string _password)
        {
            // Stores the context and a new session in the static fields, where Connect and the
            // later upload steps read them.
            optimaContext = _context;
            adoSession = optimaContext.LoginData.Login.CreateSession();
            
            // Connect runs behind a wait window on a single thread; it creates the connection
            // object only if none exists yet.
            StartWait(Connect);
            
            adeCompanyId = ade.CurrentAccountId < 1 ? 0 : ade.CurrentAccountId;
            if (adeCompanyId > 0)
            {
                // A non-blank division symbol marks the account WithDepartment; otherwise it is
                // WithoutDepartment.
                AccountState = AccountState.WithoutDepartment;
                if (ade.CurrentDivisionSymbol.Trim().Length > 0)
                {
                    AccountState = AccountState.WithDepartment;
                    string adress = ade.CurrentDivisionAddress;
                }
            }
            else
            {
                // Without a valid account id, no credentials are tried.
                return false;
            }

            try
            {
                // Credentials the server accepts give true; a COMException gives false.
                ade.SetCredentials(adeCompanyId, _password);
                return true;
            }
            catch (COMException)
            {
                return false;
            }
        }

        public static bool UploadCurrentCompanySettingToIwdServer(OptimaContext _context, int _partnerID, string _iwdPassword)
        {
            // Accounting offices never send these settings.
            if (new AccountOfficeHelper(_context).IsAccountingOffice)
            {
                return false;
            }
            if (!CheckIwdPassword(_context, _iwdPassword))
            {
                return false;
            }
            else if (AccountState == AccountState.WithDepartment)
            {
                // CheckIwdRights repeats SetCredentials only on its first call; after that it
                // relies on the earlier success.
                if (!CheckIwdRights(_iwdPassword))
                {
                    return false;
                }

                // Loads the configuration collection through the session that CheckIwdPassword
                // created.
                OP_IMPEXPLib.KonfiguracjaBaz konfigBaz = (OP_IMPEXPLib.KonfiguracjaBaz) new OptimaComLoader(adoSession, "CDN.KonfiguracjaBaz").Collection;
                bool foundCurrentCompany = false;

                foreach (OP_IMPEXPLib.IKonfBazy item in konfigBaz)
                {
                    // Only the first row whose name matches the logged-in company is changed.
                    if (item.BazNazwa == optimaContext.LoginData.CompanyName)
                    {
                        // A nonzero partner id turns on two-way exchange for that partner; 0 turns
                        // the exchange off and clears the partner.
                        if (_partnerID != 0)
                        {
                            item.TypWymiany = 3; // IDW dwukierunkowe
                            item.PartnerID = _partnerID;
                        }
                        else
                        {
                            item.TypWymiany = 0; // IDW wyłączona
                            item.PartnerID = 0;
                        }

                        foundCurrentCompany = true;
                        break;
                    }
                }

                if (foundCurrentCompany)
                {
                    // Sends the whole collection, including rows that were not changed.
                    var uploadResult = ade.UploadPermissionsWithResult(konfigBaz);
                    if (uploadResult.Success)
                        return true;
                    else
                    {
                        // When the server reports a conflicting partner id that also appears
                        // locally, the local rows for that partner are reset before the error is
                        // thrown.
                        int newPartnerID = uploadResult.Error.PartnerID;
                        foreach (var item in konfigBaz)
                        {
                            if (((OP_IMPEXPLib.IKonfBazy) item).PartnerID == newPartnerID)
                            {
                                RevertConfigToLocalValuesAsThisWouldBePartnerID(newPartnerID);
                                break;
                            }
                        }
                        throw new OptimaMessageException(OptimaMessageId.List_entry_Error_update, new MessageParameter("1", uploadResult.Error.ErrorMessage));
                    }
                }
            }

            // Also returns false when the password is accepted but the account has no department,
            // or when no row matches the company.
            return false;
        }

        private static void RevertConfigToLocalValuesAsThisWouldBePartnerID(int _newPartnerID)
        {
            try
            {
                // Resets every exchange column for all rows linked to that partner.
                string sql = "UPDATE CDN.UWDKonfig SET UKn_TypWymiany = 0, UKn_PartnerID = 0, UKn_OddzialID = '', UKn_Aplikacja = 0, UKn_SoaSync = 0";
                optimaContext.Data.SqlUtils.ExecuteSqlQuery(sql + " WHERE UKn_PartnerID = @PartnerID", true, new SqlParameter("@PartnerID", _newPartnerID));
            }
            catch (DbException _e)
            {
                // Database errors are only logged, so the caller still goes on to throw the upload
                // error.
                logger.Error(_e);
                //silent mode, just write error to log
            }
        }

        public static bool CheckIwdRights(string _iwdPassword)
        {
            
            // The first successful call sets the flag; any later call returns true without
            // contacting the server.
            if (!WasUsedAdeSetCredentials)
            {
                try
                {
                    ade.SetCredentials(adeCompanyId, _iwdPassword);
                    WasUsedAdeSetCredentials = true;
                }
                catch (COMException _e)
                {
                    // A COMException is rethrown as an unknown-user message, and the flag stays
                    // false.
                    throw new OptimaMessageException(OptimaMessageId.LoginUserUnknown, _e);
                }
            }
            return WasUsedAdeSetCredentials;
        }

        private static void Connect()
        {
            if (ade != null)
            {
                return;
            }

            ade = (AdeClient.IAdmin)adoSession.CreateObject("AdeClient.CommunicationAdmin", null);
            // The connection object gets the current login before its first use.
            ade.SetLogin(optimaContext.LoginData.Login);
        }

        private static void StartWait(Action _action)
        {
            optimaContext.LogManager.StartOpenWait(Properties.Resources.CfgUWD_PobieranieInformacjiZSerwera, _action, LogAdviseThreading.SingleThread);
        }

        public static string ReadSavedIwdPassword(OptimaContext _optimaContext)
        {
            // Reverses SaveIwdPassword: reads the Base64 value, turns it into a secure string and
            // converts that to plain text.
            return SecureStringHelper.ToInsecureString(SecureStringHelper.SecureStringFromBase64(_optimaContext.ConfigAccess.GetValue("IwdPassword")));
        }

        public static void SaveIwdPassword(string _password, OptimaContext _optimaContext)
        {
            // Stores the password as the Base64 form of a secure string under the IwdPassword key.
            _optimaContext.ConfigAccess.SetValue("IwdPassword", SecureStringHelper.SecureStringToBase64(SecureStringHelper.ToSecureString(_password)));
        }

        public static string NormalizeNip(string nip)
        {
            // Removes dashes and spaces, so "123-456 78 90" becomes "1234567890".
            return nip.Replace("-", string.Empty).Replace(" ", string.Empty);
        }
    }
}
