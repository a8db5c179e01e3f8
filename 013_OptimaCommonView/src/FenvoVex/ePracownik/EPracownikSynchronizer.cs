/*
 * Synchronizes company data with the cloud ePracownik service. SynchronizeEpracownik first checks,
 * through a lazily built WCF client, that local and cloud database and structure versions match,
 * and runs any newer structure script the service sends inside one SQL transaction; when
 * cooperation with XL is on, the same happens for XL. It then runs a SyncManager for text data,
 * binary data or both, handing it callbacks for connections, logging and e-mails. A start
 * timestamp stored in the configuration guards against overlapping runs, and the session logger's
 * StopRequested can end a run through WriteLogHandler.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using log4net;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Messages;
using Optima.Common.View.ePracownikService;
using Optima.Common.View.FenvoVex.ePracownik;
using Optima.Common.View.FenvoVex.ePracownik.OptimaItems;
using Optima.Common.View.ViewResources;
using Optima.Common.Logic.Log;
using Optima.Common.View;
using HrmSyncFramework.Common.Enums;
using HrmSyncFramework.Common.Models;
using HrmSyncFramework.Manager;
using HrmSyncFramework.Client;
using HrmSyncFramework.Manager.Events;
using HrmSyncFramework.Manager.Enums;
using nMSh3eOlooapU3avwEl;

namespace Optima.Common.View.FenvoVex.ePracownik {
    class EPracownikSynchronizer
    {
        /// <summary>
        /// The log4net logger always receives entries. The logger field, when given, receives the
        /// same entries through LogInfo, LogWarn and LogError, and WriteLogHandler polls its
        /// StopRequested flag.
        /// </summary>
        private readonly log4net.ILog log;
        private readonly EPracownikDataHelper pracownikDataHelper;
        /// <summary>
        /// Both default to true in the constructor. SynchronizeEpracownik runs the text pass and
        /// the binary pass only when the matching flag is set.
        /// </summary>
        bool syncTextData, syncBinaryData;
        /// <summary>
        /// InitWebService creates this once, and it is reused for every version and structure call.
        /// </summary>
        IePracownikClient webService;
        /// <summary>
        /// Starts as Unknown and is updated only after a SyncManager.Run that returned true, with
        /// the status for that data type and sync kind.
        /// </summary>
        Status finalStatus;
        private readonly Optima.Common.Logic.OptimaContext optima1;
        /// <summary>
        /// Sent with every web-service call and also set as the client's user name.
        /// </summary>
        private readonly string ePracownikHash;
        /// <summary>
        /// Supplies, through IZLVO8BTU(0), the SQL connection that the structure scripts run on.
        /// </summary>
        private readonly Rt8ULsvl9XvtAneBT0.QB3qSAsZwhC6XTVZ7h ePra;
        private readonly Optima.Common.Logic.Log.ILog logger;
        /// <summary>
        /// Both fields exist only during one SynchronizeData call, and its finally block sets them
        /// back to null.
        /// </summary>
        private SyncManager syncManager;
        private SyncStatusInfo syncStatus;
        /// <summary>
        /// Reset at the start of each SynchronizeData call, so ForceEnd is called at most once per
        /// run.
        /// </summary>
        private bool stopRequested;

        public bool SyncTextData
        {
            get
            {
                return this.syncTextData;
            }
            set
            {
                this.syncTextData = value;
            }
        }

        public bool SyncBinaryData
        {
            get
            {
                return this.syncBinaryData;
            }
            set
            {
                this.syncBinaryData = value;
            }
        }

        /// <summary>
        /// The logger parameter is optional; without it, entries go only to log4net.
        /// </summary>
        public EPracownikSynchronizer(Optima.Common.Logic.OptimaContext optima, string ePracownikHash, Rt8ULsvl9XvtAneBT0.QB3qSAsZwhC6XTVZ7h ePra, Optima.Common.Logic.Log.ILog logger = null) {
            this.log = log4net.LogManager.GetLogger(typeof(EPracownikSynchronizer));
            this.optima1 = optima;
            this.ePracownikHash = ePracownikHash;
            this.ePra = ePra;
            this.logger = logger;
            this.pracownikDataHelper = new EPracownikDataHelper(optima);
            this.SyncTextData = true;
            this.SyncBinaryData = true;
            this.finalStatus = Status.Unknown;
        }

        /// <summary>
        /// isFull selects Full or Diff for both passes. The version check comes first, and when it
        /// fails a warning is logged and DatabaseStructureUpdateException is thrown, so no data
        /// pass runs.
        /// </summary>
        public bool SynchronizeEpracownik(bool isFull) {
            bool anySyncExecuted = false;
            if (!this.CheckStructureAndContractVersion()) {
        		this.LogWarn(ePracownikSynchronizationResources.AktualizacjaWersjiStrukturyBazy);
		throw new DatabaseStructureUpdateException(ePracownikSynchronizationResources.AktualizacjaWersjiStrukturyBazy);
            }
            if (isFull) this.LogInfo(ePracownikSynchronizationResources.ZostanieWykonanaPełnaSynchronizacjaDanych);
            if (this.SyncTextData) anySyncExecuted = this.SynchronizeData(isFull ? SyncType.Full : SyncType.Diff, DataType.Text);
            if (this.SyncBinaryData) anySyncExecuted = this.SynchronizeData(isFull ? SyncType.Full : SyncType.Diff, DataType.Binary);
            if (anySyncExecuted && this.finalStatus != Status.Failed) return false;
            return anySyncExecuted;
        }

        /// <summary>
        /// Builds the web client before any check. The XL check runs only after the main check
        /// passed, and only when SprawdzCzyWspolpracaZXl reports cooperation with XL.
        /// </summary>
        private bool CheckStructureAndContractVersion() {
            this.InitWebService();
            try {
                bool isStructureAndWersjaValid = this.CheckDbAndStructureVersion();
                if (!isStructureAndWersjaValid)
                    return false;
                bool isStructureXLAndWersjaValid = !this.pracownikDataHelper.SprawdzCzyWspolpracaZXl() || this.CheckXLDbAndStructureVersion();
                return isStructureAndWersjaValid && isStructureXLAndWersjaValid;
            }
            catch (Exception e) {
                string description = ExceptionExtensions.FullDescription(e);
                // A sign-in failure for a disabled SQL account, recognised by both phrases
                // appearing in the full exception text, is logged and treated as a failed check.
                // Every other exception is rethrown.
                if (description.Contains("Login failed for user") && description.Contains("The account is disabled")) {
                    this.log.Error(e);
                    return false;
                }
                throw e;
            }
        }

        private bool CheckDbAndStructureVersion() {
            string wersjaOptimy = this.GetWersjaOptimy();
            int wersjaEpracownika = this.GetWersjaStrukturyEP();
        	this.LogDiagnostic(string.Format("Sprawdzamy zgodność wersji bazy danych i struktury eP w chmurze. Wysłane informacje: wersja bazy danych={0}, wersja struktury eP={1}",wersjaOptimy,wersjaEpracownika));
            // When the first version comparison fails, the force-full flags are fetched and stored
            // before any structure update runs.
            if (!this.SprawdzWersjeBazy(wersjaOptimy, wersjaEpracownika)) {
                this.DeleteFullSyncClientFlag();
            }
            // The patch step runs first and may update the structure, and only then is the version
            // comparison asked again. The second comparison is skipped when the patch failed.
            if (!this.ApplyPatchWereEPStrukturaAktualizacjaWykonanaCheck(wersjaOptimy, wersjaEpracownika) || !this.SprawdzWersjeBazy(wersjaOptimy, wersjaEpracownika))
                return false;
            return true;
        }

        private bool SprawdzWersjeBazy(string wersjaOptimy, int wersjaEpracownika) {
            try {
                // Any exception from the service is logged and counted as a mismatch instead of
                // being thrown.
                return this.webService.SprawdzWersjeBazy(this.ePracownikHash, wersjaOptimy, wersjaEpracownika);
            }
            catch (Exception e) {
                this.log.Error("Nie udało się sprawdzić wersji struktury Dalnerix HRM", e);
                return false;
            }
        }

        private bool CheckXLDbAndStructureVersion() {
            string wersjaBaza = this.GetWersjaXl();
            int wersjaStruktura = this.GetWersjaStrukturyEPXL();
        	this.LogDiagnostic(string.Format("Sprawdzamy zgodność wersji bazy danych i struktury eP (XL) w chmurze. Wysłane informacje: wersja struktury XL={0}, wersja XL={1}",wersjaStruktura,wersjaBaza));
            // Unlike SprawdzWersjeBazy, exceptions from this call are not caught here and reach
            // the catch in CheckStructureAndContractVersion.
            bool isWersjaOk = this.webService.SprawdzWersjeBazyXl(this.ePracownikHash, wersjaBaza, wersjaStruktura);
            return isWersjaOk && this.ApplyPatchWereEPStrukturaAktualizacjaXLWykonanaCheck(wersjaBaza, wersjaStruktura);
        }

        private bool ApplyPatchWereEPStrukturaAktualizacjaWykonanaCheck(string wersjaOptimy, int wersjaEpracownika) {
        	this.LogDiagnostic(string.Format("Sprawdzamy czy istnieje nowsza struktura bazy eP. Wysłane informacje: HASH={0}, wersja bazy danych={1}, wersja struktury eP={2}",this.ePracownikHash,wersjaOptimy,wersjaEpracownika));
            // The service answers with a PlikStruktury, and SyncBinaryData is sent along with the
            // versions.
            PlikStruktury q = this.webService.AktualizujBaze(this.ePracownikHash, wersjaOptimy, wersjaEpracownika, this.SyncBinaryData);
            if (q.IstniejeNowsza) {
            	this.LogDiagnostic(string.Format("Otrzymaliśmy nowszą strukturę. Wersja: {0}",q.WersjaStrukturyEP));
                // The new version is stored only after its script ran without error. A newer
                // structure with empty content counts as success, so its version is still stored.
                if (this.WykonajSkryptStruktury(q.WersjaStrukturyEP, q.Zawartosc)) {
                    this.UpdateWersjaStrukturyEP(q.WersjaStrukturyEP);
                }
                else {
                    return false;
                }
            }
            return true;
        }

        private bool ApplyPatchWereEPStrukturaAktualizacjaXLWykonanaCheck(string wersjaOptimy, int wersjaEpracownika) {
        	this.LogDiagnostic(string.Format("Sprawdzamy czy istnieje nowsza struktura bazy eP. Wysłane informacje: HASH={0}, wersja bazy danych XL={1}, wersja struktury eP={2}",this.ePracownikHash,wersjaOptimy,wersjaEpracownika));
            PlikStruktury o = this.webService.AktualizujBazeXl(this.ePracownikHash, wersjaOptimy, wersjaEpracownika);
            if (o.IstniejeNowsza) {
            	this.LogDiagnostic(string.Format("Otrzymaliśmy nowszą strukturę. Wersja: {0}",o.WersjaStrukturyEP));
                if (this.WykonajSkryptStruktury(o.WersjaStrukturyEP, o.Zawartosc, true)) {
                    this.UpdateWersjaStrukturyEPXL(o.WersjaStrukturyEP);
                }
                else {
                    return false;
                }
            }
            return true;
        }

        private void InitWebService() {
            // Runs once, and later calls keep the existing client.
            if (this.webService != null) return;
            this.webService = new IePracownikClient(jl8CWuOVgl87mEvbWoS.dGBGLUO65AdwspIYKp0.jqAOeGbwu6(), jl8CWuOVgl87mEvbWoS.dGBGLUO65AdwspIYKp0.zl2OAFhWxl());
            var channelFactory = this.webService.ChannelFactory;
            // Every operation's serializer limit on object count is raised to int.MaxValue, so
            // large responses are not rejected by that limit.
            if (channelFactory != null) foreach (OperationDescription o in channelFactory.Endpoint.Contract.Operations) { DataContractSerializerOperationBehavior d = o.Behaviors.Find<DataContractSerializerOperationBehavior>(); if (d != null) d.MaxItemsInObjectGraph = int.MaxValue; }
            if (this.webService.ClientCredentials != null) this.webService.ClientCredentials.UserName.UserName = this.ePracownikHash;
        }

        private int GetWersjaStrukturyEP() {
            return this.pracownikDataHelper.WersjaStrukturyEP;
        }

        private string GetWersjaXl() {
            return this.pracownikDataHelper.WersjaXl;
        }

        private int GetWersjaStrukturyEPXL() {
            return this.pracownikDataHelper.WersjaStrukturyEPXl;
        }

        private string GetWersjaOptimy() {
            return this.pracownikDataHelper.WersjaOptimy;
        }

        /// <summary>
        /// Stores the version as text through the data helper; the XL variant below does the same
        /// with its own setter.
        /// </summary>
        public void UpdateWersjaStrukturyEP(int newVersion) {
            this.log.Info(string.Format("Zapisujemy do bazy informację o nowej wersji struktury eP. Wersja = {0}",newVersion));
            this.pracownikDataHelper.ZapiszWersjeStrukturyEPracownika(newVersion.ToString());
        }

        public void UpdateWersjaStrukturyEPXL(int newVersion) {
            this.log.Info(string.Format("Zapisujemy do bazy informację o nowej wersji struktury eP. Wersja struktury XL = {0}",newVersion));
            this.pracownikDataHelper.ZapiszWersjeStrukturyEPracownikaXl(newVersion.ToString());
        }

        public bool WykonajSkryptStruktury(int wersjaStruktury, string skrypt, bool isXl = false) {
            // An empty script means there is nothing to run, and it counts as success.
            if (string.IsNullOrEmpty(skrypt)) {
                return true;
            }
            // This is the SYS_ID checked in cdn.systemcdn to see whether this version's script is
            // already present: 1006 for the main structure and 1007 for XL.
            int sysId = isXl ? 1007 : 1006;
            if (isXl) {
                int rok;
                // The first four characters of the XL version are read as a year. "2023.1" gives
                // 2023 and takes the placeholder path below, "2024.0" gives 2024 and hands the
                // script to WykonajSkryptXL2, and non-numeric text gives 0 and throws.
                int.TryParse(this.GetWersjaXl().Substring(0, 4), out rok);
                if(rok == 0) {
        		this.LogError(ePracownikSynchronizationResources.NiePowiodlaSieAktualizacjaStrukturyXL);
		throw new DatabaseStructureUpdateException(ePracownikSynchronizationResources.NiePowiodlaSieAktualizacjaStrukturyXL);
                }
                else if(rok >= 2024) {
                    // This branch returns before the transaction below, so no cdn.systemcdn check
                    // happens here, and a failure throws instead of returning false.
                    bool isSukcess = this.pracownikDataHelper.WykonajSkryptXL2(skrypt);
                    if (!isSukcess) {
        			this.LogError(ePracownikSynchronizationResources.NiePowiodlaSieAktualizacjaStrukturyXL);
			throw new DatabaseStructureUpdateException(ePracownikSynchronizationResources.NiePowiodlaSieAktualizacjaStrukturyXL);
                    }
                    return true;
                }
                else {
                    string host = this.pracownikDataHelper.BazaXlPobierzHost();
                    string baza = this.pracownikDataHelper.BazaXlPobierzNazwe();
                    // Placeholders become bracketed names. With host SRV and base XLDB,
                    // "{host}.{baza}" turns into "[SRV].[XLDB]".
                    skrypt = skrypt.Replace("{host}", string.Format("[{0}]", host));
                    skrypt = skrypt.Replace("{baza}", string.Format("[{0}]", baza));
                }

            }
            // XL scripts older than 2024 run on this same connection once their placeholders are
            // filled in.
            using (SqlConnection connection = this.ePra.IZLVO8BTU(0)) {
                connection.Open();
                using (SqlCommand command = connection.CreateCommand()) {
                    this.LogDiagnostic("Rozpoczęcie transakcji");
                    // All batches and the version check share this one transaction, so a script
                    // runs in full or not at all.
                    SqlTransaction transaction = connection.BeginTransaction("skrypt");
                    command.Transaction = transaction;

                    command.CommandText = string.Format("select * from cdn.systemcdn where SYS_ID='{0}' and SYS_Wartosc='{1}'", sysId, wersjaStruktury);
                    using (SqlDataReader dr = command.ExecuteReader()) {
                        // An existing row for this SYS_ID and version means the script is treated
                        // as already applied: the transaction is rolled back and true is returned
                        // without running anything.
                        if (dr.HasRows) {
                            // The reader is closed before Rollback, so no reader is still open on
                            // the connection while the rollback runs.
                            dr.Close();
                            transaction.Rollback();
                            this.log.Info(string.Format("W bazie jest już wgrany skrypt o numerze {0}. Rollback transakcji", wersjaStruktury));
                            return true;
                        }
                    }

                    try {
                        // Batches are cut at GO surrounded by whitespace, in any letter case, so
                        // "A\nGO\nB" gives "A" and "B". A GO at the very start or end of the text
                        // stays inside its batch.
                        string[] splitString = Regex.Split(skrypt, @"\sGO\s", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        foreach (string query in splitString) {
                            command.CommandText = query;
                            command.ExecuteNonQuery();
                        }

                        // Commit happens only after every batch has succeeded.
                        transaction.Commit();
                    	this.LogDiagnostic("Commit transakcji");
                        return true;
                    }
                    catch (Exception ex) {
        			this.LogError("Podczas wykonania skryptu SQL wystąpił błąd: " + ExceptionExtensions.FullDescription(ex));
                        try {
        				this.LogDiagnostic("Wykonujemy Rollback transakcji");
                            transaction.Rollback();
                        }
                        catch (Exception ex2) {
        				this.LogError(string.Format("Błąd podcczas rollback. Typ: {0}, Wiadomość: {1}",ex2.GetType(),ExceptionExtensions.FullDescription(ex2)));
                        }
                        return false;
                    }
                }
            }
        }

        private void LogDiagnostic([Localizable(false)] string message) {
		if (DateTime.Now.Year == 2017)
		{
			if (DateTime.Now.Month == 1)
			{
				this.LogInfo(message);
			}
		}
        }

        /// <summary>
        /// Each of these logging methods writes to log4net and, when present, to the session logger
        /// with the matching EventType.
        /// </summary>
        private void LogInfo([Localizable(false)] string message) {
            this.log.Info(message);
            if (this.logger != null) this.logger.Append(EventType.Information, message);
        }

        private void LogWarn(string message) {
            this.log.Warn(message);
            if (this.logger != null) this.logger.Append(EventType.Warning, message);
        }

	private void LogError([Localizable(false)] string message)
	{
        this.log.Error(message);
            if (this.logger != null) this.logger.Append(EventType.Error, message);
	}


        /// <summary>
        /// A message carrying ##OPT followed by a code is logged as that MessageManager message.
        /// For "Błąd ##OPT01234 x" the five characters after the marker are "01234", which parses
        /// to 1234. Without a usable code, the exception itself is logged.
        /// </summary>
        private void LogError([Localizable(false)] Exception exc) {
            OptimaMessage message = null;
            if (exc.Message.Contains("##OPT")) {
                int start = exc.Message.IndexOf("##OPT") + 5;
                string code = exc.Message.Substring(start, 5);
                code = StringExtensions.RemoveNotDigit(code);
                int number;
                if (!StringExtensions.IsNullOrEmpty(code) && int.TryParse(code, out number))
                    message = this.optima1.MessageManager.GetMessage(number);
            }
            if (message == null) {
                this.log.Error(exc);
                if (this.logger != null) this.logger.Append(exc);
            }
            else {
                this.log.Error(message, exc);
                if (this.logger != null) this.logger.Append(message);
            }
        }

        /// <summary>
        /// Returns true when the run succeeded, when it was skipped, and when it ended in an
        /// exception; false comes only from SyncManager.Run.
        /// </summary>
        private bool SynchronizeData(SyncType syncType, DataType dataType) {
            try {
                this.stopRequested = false;
                // SyncManager gets its connections, log events and e-mail lists through these
                // three callbacks.
                this.syncManager = new SyncManager(syncType, dataType, this.GetDbConnection, this.WriteLogHandler, this.SendEmails);
                bool result;
                DateTime syncStartDateTime = this.GetSyncStartDateTime();
                // A stored start time marks a run in progress. Under two hours old it is trusted
                // outright, so a run started at 10:00 and checked at 11:30 is skipped. From two
                // hours on, for example checked at 12:30, SyncManager's own status decides, and
                // the pass runs unless text or binary sync is reported in progress.
                if (syncStartDateTime != DateTimeExtensions.NullDateTime) {
                    if ((DateTime.Now - syncStartDateTime).TotalHours >= 2) {
                        this.syncStatus = this.syncManager.GetSyncStatus();
                        if (this.syncStatus.BinarySyncStatus.SyncInProgress || this.syncStatus.TextSyncStatus.SyncInProgress) {
                            this.LogWarn(ePracownikSynchronizationResources.TrwaSynchronizacja);
                            return true;
                        }
                    }
                    else {
                        this.LogWarn(ePracownikSynchronizationResources.TrwaSynchronizacja);
                        return true;
                    }
                }
                // The start time is written before Run and cleared afterwards, whether Run
                // succeeds, fails or throws.
                this.WriteSyncStartDateTime(DateTime.Now);
                result = this.syncManager.Run();
                if (result) {
                    this.syncStatus = this.syncManager.GetSyncStatus();
                    switch (dataType) {
                        case DataType.Text:
                            this.finalStatus = syncType == SyncType.Full ? this.syncStatus.TextSyncStatus.FullSyncStatus : this.syncStatus.TextSyncStatus.DiffSyncStatus;
                            break;
                        case DataType.Binary:
                            this.finalStatus = syncType == SyncType.Full ? this.syncStatus.BinarySyncStatus.FullSyncStatus : this.finalStatus = this.syncStatus.BinarySyncStatus.DiffSyncStatus;
                            break;
                    }
                }
                this.WriteSyncStartDateTime(DateTimeExtensions.NullDateTime);
                return result;
            }
            catch (Exception exc) {
                this.LogError(exc);
                this.WriteSyncStartDateTime(DateTimeExtensions.NullDateTime);
            }
            finally {
                this.syncManager = null;
                this.syncStatus = null;
            }
            return true;
        }

        private void SendEmails(XDocument xmlEmails) {
            // Only the first MaileLista element is used, and only if it has child content. It is
            // stored as unindented XML text.
            XElement emailsNode = null;
            if (Enumerable.Count(xmlEmails.Descendants("MaileLista")) > 0) {
                emailsNode = Enumerable.First(xmlEmails.Descendants("MaileLista"));
            }
            if (emailsNode != null && Enumerable.Count(emailsNode.Descendants()) > 0) {
                string emails = emailsNode.ToString(SaveOptions.DisableFormatting);
                this.WriteEmailsToDatabase(emails);
            }
        }

        private void WriteEmailsToDatabase(string mails) {
            new whkxtgOZH3hAuupEKUW(this.optima1).Y0fOXD0mDB(mails);
        }

        /// <summary>
        /// Turns SyncManager's progress events into log entries built from resource texts, and
        /// SyncError also logs the exception when one is given. Actions not listed here log
        /// nothing.
        /// </summary>
        private void WriteLogHandler(SyncType syncType, DataType dataType, ActionType action, ReceiveOptions? dataReceivedType, Exception exception) {
            switch (action) {
                case ActionType.StartSync:
        		this.LogInfo(ePracownikSynchronizationResources.StartSync);
                    break;
                case ActionType.SyncError:
        		this.LogError(ePracownikSynchronizationResources.SyncError);
                    if (exception != null) this.LogError(exception);
                    break;
                case ActionType.FirstSync:
        		this.LogInfo(ePracownikSynchronizationResources.FirstSync);
                    break;
                case ActionType.GetData:
                    this.LogInfo(dataReceivedType != null ? string.Format(ePracownikSynchronizationResources.GetDataType, dataReceivedType.ToString()) : ePracownikSynchronizationResources.GetData);
                    break;
                case ActionType.SendData:
                    this.LogInfo(dataReceivedType != null ? string.Format(ePracownikSynchronizationResources.SendDataType, dataReceivedType.ToString()) : ePracownikSynchronizationResources.SendData);
                    break;
                case ActionType.SendFirstChunkPackage:
        		this.LogInfo(ePracownikSynchronizationResources.SendFirstChunkOfData);
                    break;
                case ActionType.SendLastChunkPackage:
        		this.LogInfo(ePracownikSynchronizationResources.SendLastChunkOfData);
                    break;
                case ActionType.ResponseReceived:
        		this.LogInfo(ePracownikSynchronizationResources.ResponseReceived);
                    break;
                case ActionType.SaveResponse:
        		this.LogInfo(ePracownikSynchronizationResources.SaveResponse);
                    break;
                case ActionType.ResponseSave:
        		this.LogInfo(ePracownikSynchronizationResources.ResponseSaved);
                    break;
                case ActionType.ResponseEmpty:
        		this.LogInfo(ePracownikSynchronizationResources.EmptyResponse);
                    break;
                case ActionType.EndSync:
        		this.LogInfo(ePracownikSynchronizationResources.EndSync);
                    break;
                case ActionType.SendEmails:
        		this.LogInfo(ePracownikSynchronizationResources.SendEmails);
                    break;
                case ActionType.Canceled:
        		this.LogInfo(ePracownikSynchronizationResources.SyncCanceledByUser);
                    break;
            }
            // After each event the session logger's stop request is checked. The first request
            // seen calls ForceEnd, and stopRequested keeps it from being sent again.
            if(this.logger != null && !this.stopRequested && this.logger.StopRequested) {
                this.stopRequested = true;
                this.syncManager.ForceEnd();
            }
        }

        private IDbConnection GetDbConnection(ConnectionType connectionType) {
            // Only company and configuration connections can be made; any other type throws.
            if(connectionType == ConnectionType.Company)
                return this.optima1.Data.CreateCompanyConnection();
            else if (connectionType == ConnectionType.Config)
                return this.optima1.Data.CreateConfigConnection();
            throw new Exception("Invalid conncetion to create. Can only create company or cfg connection.");
        }

        private DateTime GetSyncStartDateTime() {
            // The stored text must match yyyy-MM-dd HH:mm:ss exactly. Any other text makes
            // ParseExact throw, and SynchronizeData catches and logs that.
            return DateTime.ParseExact(this.optima1.Data.SqlUtils.GetSqlString("select fir_wartosc from cdn.firma where fir_numer = 3160", false) , "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private void WriteSyncStartDateTime(DateTime dateTime) {
            // Written in the same format that GetSyncStartDateTime parses. Clearing writes
            // DateTimeExtensions.NullDateTime in that format.
            this.optima1.ConfigAccess.SetValue("EPracownikSyncStatus", dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// Asks the service client built from ePracownikHash which full syncs it requires, and
        /// marks each required one through SetNeedSynchronization.
        /// </summary>
        private void DeleteFullSyncClientFlag() {
            var c = new DalnerixHrmSrvClient(this.ePracownikHash);
            ForceFullSyncInfo syncWymagany = c.GetForceFullSyncInfo();

            if (syncWymagany.ForceFullBinarySync)
                this.SetNeedSynchronization(DataType.Binary);

            if (syncWymagany.ForceFullTextSync)
                this.SetNeedSynchronization(DataType.Text);
        }

        private void SetNeedSynchronization(DataType dataType) {
            // Sets the scope key to 1 and the done key to 0 for the chosen data type: the Kadrowe
            // keys for text and the Binarne keys for binary.
            this.optima1.ConfigAccess.SetValue(dataType == DataType.Text ? "ePracownikModelUslugowyKadroweZakresSync" : "ePracownikModelUslugowyBinarneZakresSync", 1);
            this.optima1.ConfigAccess.SetValue(dataType == DataType.Text ? "ePracownikModelUslugowyKadroweWykonanoSync" : "ePracownikModelUslugowyBinarneWykonanoSync", 0);
        }
    }
}
