/*
 * Drives a wizard that sets up backups of the company databases to the backup service. It gathers
 * the SQL servers hosting active databases and steps through them by index, installing or logging
 * in on each. Per-server credentials collected on the way later let LoginToIBard generate and save
 * tokens for registered instances. The chosen firms and schedule are held until Finish, which
 * saves the schedule as default and adds a backup task per database. The current server, its
 * cached login state and the servers whose SQL access was declined are shared across these steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Optima.Common.Helpers;
using Optima.Common.Logic.IBard24.Backup;
using Optima.Common.Logic.IBard24.Backup.Data;
using Optima.Common.Logic.IBard24.Backup.Exceptions;
using Optima.Common.Logic.IBard24.Backup.Helpers;
using Optima.Common.Messages;
using Optima.Common.View.IBard24.Backup;
using JetBrains.Annotations;

namespace Optima.Common.View.Presenters.IBard24.Backup
{
    public class OpIBardBackupWizardPresenter : ComplexPresenter<IOpIBardBackupWizardView>
    {
        private readonly UriStarter _uriStarter;
        private readonly OpIBard24Installer _installer;
        private readonly OpIBard24Connector _connector;
        private readonly OpIBard24Utils _utils;
        private readonly OpIBard24TokenHelper _tokenHelper;
        private readonly OpIBard24FirmHelper _firmHelper;
        /// <summary>
        /// Holds one entry per IP address or, when the IP is unknown, one per case-insensitive
        /// server name.
        /// </summary>
        private OpIBardBackupHostServerInfo[] _installServers;
        /// <summary>
        /// The index may run past the end of InstallServers; CurrentServer then becomes the empty
        /// server info.
        /// </summary>
        private int _currentServerIndex;
        private OpIBardBackupHostServerInfo _currentServer;
        private bool _isCurrentServerLocal;
        /// <summary>
        /// Null means not yet checked. The first read of IsCurrentServerLoggedIn fills it, and
        /// every server change clears it.
        /// </summary>
        private bool? _isCurrentServerLoggedIn;
        /// <summary>
        /// Keyed by server name. Local installs store default credentials with no login or
        /// password.
        /// </summary>
        private readonly IDictionary<string, Credentials> _loginCredentials;
        /// <summary>
        /// Database ids from the view; id 0 is handled as the configuration database.
        /// </summary>
        private int[] _selectedFirms;
        private OpIBard24Schedule _chosenSchedule;
        /// <summary>
        /// Holds names of servers, not databases, for which the user declined the SQL configuration
        /// dialog.
        /// </summary>
        private readonly List<string> _unaccessibleDatabases;

        public OpIBardBackupWizardPresenter(IOpIBardBackupWizardView view)
            : base(view)
        {
            _installer = new OpIBard24Installer();
            _connector = new OpIBard24Connector();
            _utils = new OpIBard24Utils();
            _installServers = new OpIBardBackupHostServerInfo[0];
            _loginCredentials = new Dictionary<string, Credentials>();
            _selectedFirms = new int[0];
            _unaccessibleDatabases =new List<string>();

            _uriStarter = new UriStarter(this.Context.MainThreadInvoker);
            _tokenHelper = new OpIBard24TokenHelper(this.Context);
            _firmHelper = new OpIBard24FirmHelper(this.Context);
        }

        public OpIBardBackupHostServerInfo[] InstallServers
        {
            get { return _installServers; }
            private set { _installServers = value; }
        }

        public int CurrentServerIndex
        {
            get { return _currentServerIndex; }
            private set { _currentServerIndex = value; }
        }

        public OpIBardBackupHostServerInfo CurrentServer
        {
            get { return _currentServer; }
            private set { _currentServer = value; }
        }

        public bool IsCurrentServerLocal
        {
            get { return _isCurrentServerLocal; }
            private set { _isCurrentServerLocal = value; }
        }

        public bool IsCurrentServerLoggedIn
        {
            [UsedImplicitly]
            get
            {
                if (!_isCurrentServerLoggedIn.HasValue)
                {
                    _isCurrentServerLoggedIn = CheckIsCurrentServerLoggedIn();
                }

                return _isCurrentServerLoggedIn.Value;
            }
        }

        public void LoadInstallServerInfo()
        {
            // Each distinct server name of a database with Baz_Nieaktywna = 0 becomes a candidate
            // install target.
            var serverNames =
                ((List<object>) Context.Data.SqlUtils.GetSqlList(
                    "SELECT DISTINCT [Baz_NazwaSerwera] FROM [CDN].[Bazy] WHERE [Baz_Nieaktywna] = 0", true))
                    .Cast<string>().ToArray();

            var servers = new List<OpIBardBackupHostServerInfo>(serverNames.Length);

            foreach (string serverName in serverNames)
            {
                var info = OpIBardBackupHostServerInfo.FromSqlServerName(serverName, true);
                // Servers with a known IP are merged by IP and the rest by name, ignoring case.
                if (info.HasKnownIp)
                {
                    // When the IP is already listed, the first entry is kept unless it has an
                    // alias and the new one has none; in that case the new one replaces it.
                    int existingIndex = servers.IndexOf<OpIBardBackupHostServerInfo>(i => i.Ip == info.Ip);
                    if (existingIndex < 0)
                    {
                        servers.Add(info);
                    }
                    else if (!info.HasAlias)
                    {
                        if (servers[existingIndex].HasAlias)
                        {
                            servers[existingIndex] = info;
                        }
                    }
                }
                else if (!servers.Any(i => string.Equals(i.Name, info.Name, StringComparison.InvariantCultureIgnoreCase)))
                {
                    servers.Add(info);
                }
            }

            InstallServers = servers.ToArray();
            // The current index is kept, so after a reload the current server is whatever now sits
            // at that position, or empty if the index is out of range.
            UpdateCurrentServer();
        }

        public void SetFirstServer()
        {
            CurrentServerIndex = 0;
            UpdateCurrentServer();
        }

        public void SetNextServer()
        {
            // No bound is checked here; stepping past the last server makes UpdateCurrentServer
            // set the empty server info.
            CurrentServerIndex++;
            UpdateCurrentServer();
        }

        private void UpdateCurrentServer()
        {
            if (CurrentServerIndex < 0 || CurrentServerIndex >= InstallServers.Length)
            {
                CurrentServer = OpIBardBackupHostServerInfo.Empty;
                IsCurrentServerLocal = false;
            }
            else
            {
                CurrentServer = InstallServers[CurrentServerIndex];
                // A server counts as local only when its IP is known and its name resolves to this
                // machine; one with an unknown IP is always treated as remote.
                IsCurrentServerLocal = CurrentServer.HasKnownIp &&
                                       DnsHelper.IsLocalHostName(CurrentServer.Name);
            }

            _isCurrentServerLoggedIn = null;
        }

        private bool CheckIsCurrentServerLoggedIn()
        {
            OpIBard24ConnectionData connectionData = _tokenHelper.GetIBardConnectionDataForServer(CurrentServer.Name,
                false);
            // Logged in means saved connection data exists for the server and its API address
            // answers a test connection.
            return connectionData.HasData && _connector.TestConnection(connectionData.ApiAddress);
        }

        private bool TryLogin(string login, string password)
        {
            // Local servers never log in here, which lets InstallIBard go on to a local install.
            if (IsCurrentServerLocal)
            {
                return false;
            }

            // A server that is already reachable counts as logged in, whatever login and password
            // are passed.
            if (IsCurrentServerLoggedIn)
            {
                return true;
            }

            if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password))
            {
                return false;
            }

            // Without a known IP there is no API address, so the login fails and InstallIBard
            // installs remotely by server name.
            string apiAddress = CurrentServer.HasKnownIp
                ? _connector.GetApiAddressForIp(CurrentServer.Ip)
                : string.Empty;
            var result = !string.IsNullOrEmpty(apiAddress) && _connector.TestConnection(apiAddress);

            if (result)
            {
                // Credentials are stored only after the API answers, and the working address is
                // saved for this server.
                _loginCredentials[CurrentServer.Name] = new Credentials(login, password);
                SaveApiAddress(apiAddress);
            }

            return result;
        }

        public bool InstallIBard(string login, string password)
        {
            if (TryLogin(login, password))
            {
                return true;
            }

            if (IsCurrentServerLocal)
            {
                try
                {
                    // An existing installation is not an error; the wizard just goes on to look
                    // for its API address.
                    _installer.InstallLocal();
                }
                catch (OpIBard24AlreadyInstalledException)
                {
                    // Ignore
                }

                _loginCredentials[CurrentServer.Name] = new Credentials();
            }
            else
            {
                if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password))
                {
                    return false;
                }

                try
                {
                    // The IP is preferred as the install target, and the server name is used when
                    // the IP is unknown.
                    string serverAddressString = CurrentServer.HasKnownIp ? CurrentServer.Ip : CurrentServer.Name;
                    _installer.InstallRemote(serverAddressString, login, password);
                }
                catch (OpIBard24AlreadyInstalledException)
                {
                    // Ignore
                }

                _loginCredentials[CurrentServer.Name] = new Credentials(login, password);
            }

            // The method returns true even when no API address is found, because that step saves
            // nothing when it finds none.
            RetrieveApiAddressFromAlreadyInstalled();
            return true;
        }

        private void RetrieveApiAddressFromAlreadyInstalled()
        {
            string alreadyInstalledApiAddress = string.Empty;

            if (IsCurrentServerLocal)
            {
                string ownIp = DnsHelper.GetLocalIpAddress();
                if (!string.IsNullOrEmpty(ownIp))
                {
                    // For a local server, the API address derived from this machine's IP is tried
                    // first.
                    alreadyInstalledApiAddress = _connector.GetApiAddressForIp(ownIp);
                }
            }

            if (string.IsNullOrEmpty(alreadyInstalledApiAddress))
            {
                var installedInstances =
                    ((List<object>) DataContext.SqlUtils.GetSqlList(
                        "SELECT [BIB_ConnectionString] FROM [CDN].[BackupIBard]", true)).Cast<string>();

                // Otherwise the first API address the connector reports is taken, provided it is
                // neither in the BackupIBard table nor the default local address.
                alreadyInstalledApiAddress = _connector.GetApiAddresses()
                    .Except(installedInstances)
                    .Except(new[] {"https://127.0.0.1:8247" /*default port*/}).FirstOrDefault();
            }

            if (string.IsNullOrEmpty(alreadyInstalledApiAddress))
            {
                return;
            }

            SaveApiAddress(alreadyInstalledApiAddress);
        }

        private void SaveApiAddress(string apiAddress)
        {
            _tokenHelper.SaveApiAddress(CurrentServer.Name, apiAddress);
        }
        
        public void LoginToIBard(string login, string password)
        {
            var tokens = new Dictionary<string, string>();

            DataTable instances = DataContext.SqlUtils.GetSqlDataTable("SELECT [BIB_Serwer], [BIB_ConnectionString] FROM [CDN].[BackupIBard]", true);
            foreach (DataRow row in instances.Rows)
            {
                string serverName = (string)row[0];
                string apiAddress = (string)row[1];

                // Only servers with credentials stored during this wizard get a token. The account
                // login and password are combined with that server's credentials.
                if (_loginCredentials.TryGetValue(serverName, out Credentials credentials))
                {
                    var connectionData = new OpIBard24ConnectionData(serverName, apiAddress, string.Empty);
                    string token = _connector.GenerateToken(connectionData, login, password, credentials.Login,
                        credentials.Password);
                    tokens[serverName] = token;
                }
            }

            // Tokens are saved only after all have been generated, so an exception from
            // GenerateToken leaves none saved. A server listed twice keeps its last token.
            foreach (var kvp in tokens)
            {
                _tokenHelper.SaveToken(kvp.Key, kvp.Value);
            }
        }

        public void ResetIBardPassword()
        {
            _uriStarter.Start("https://www.ibard.com/app/reset-password");
        }

        public void CreateIBardAccount()
        {
            // The account page address carries the HASP key number and the NIP when both are
            // known; otherwise the generic page opens.
            string hasPKeyNumber = Context.OptimaAccess?.Application?.HASPKeyNumberEx;
            if (!string.IsNullOrEmpty(hasPKeyNumber))
            {
                string nip = Context.ConfigAccess?.GetValue("NIP");
                if (string.IsNullOrEmpty(nip))
                {
                    // With no NIP in configuration, it is read through a new session from the
                    // CDN.Pieczatki object selected by PC_Aktualna = 1.
                    var session = Context.OptimaAccess.CreateSession();
                    nip = ((CDNHeal.IPieczatka) session.CreateObject("CDN.Pieczatki", "PC_Aktualna = 1"))?.NipE;
                    // Keeps the session reachable until the COM object has been read.
                    GC.KeepAlive(session);
                }

                if (!string.IsNullOrEmpty(nip))
                {
                    _uriStarter.Start(
                        $"https://www.dalnerix-cloud.pl/market/#/erp-ibard/{hasPKeyNumber}/{nip}");
                    return;
                }
            }

            _uriStarter.Start($"https://www.dalnerix-cloud.pl/market/#/erp-ibard");
        }

        public DataTable GetFirms()
        {
            return _firmHelper.GetFirmsDataTable();
        }

        public void SetSelectedFirms(int[] ids)
        {
            _selectedFirms = ids;
        }

        public void SetAutoBackupForNewFirms(bool value)
        {
            Context.ConfigAccess.SetValue("IBardAutomatycznaKopiaDlaNowychFirm", value);
        }

        public OpIBard24Schedule[] GetSchedules()
        {
            OpIBard24ConnectionData connectionData = _tokenHelper.GetIBardConnectionDataForAnyServer();
            if (!connectionData.HasData)
            {
                // With no saved connection data for any server, the result is an empty array
                // rather than an error.
                return new OpIBard24Schedule[0];
            }

            return _connector.GetSchedules(connectionData, true);
        }

        public OpIBard24Schedule ChosenSchedule
        {
            get { return _chosenSchedule; }
            set { _chosenSchedule = value; }
        }

        private void SaveDefaultSchedule()
        {
            // Stores the chosen schedule's tag, or null when no schedule was chosen.
            Context.ConfigAccess.SetValue("IBardDomyslnyHarmonogram", ChosenSchedule?.Tag);
        }

        public void Finish()
        {
            // Runs under a wait window, and the default schedule is saved before any backup task
            // is added.
            Context.LogManager.StartOpenWait(ViewResources.OpIBardBackupWizardResources.SaveWait, () =>
            {
                SaveDefaultSchedule();
                AddBackupTasks();
            });
        }

        private void AddBackupTasks()
        {
            // This is a copy, so removing the configuration id does not change _selectedFirms.
            var unsavedBackupTasks = new List<int>(_selectedFirms);

            // 0 = Baza konfiguracyjna
            if (unsavedBackupTasks.RemoveIfContains(0))
            {
                string configDbServer = Context.OptimaAccess?.ConfigDatabase?.Server;
                string configDb = Context.OptimaAccess?.ConfigDatabase?.Database;
                AddBackupTask(configDbServer, configDb, ViewResources.OpIBardBackupWizardResources.ConfigDbName);
            }

            foreach (int firmId in unsavedBackupTasks)
            {
                // The id is converted to its SQL literal before it is placed in the query text.
                var dbIdObj = DataContext.FieldValueConverter.ConvertValue(firmId, false);
                string sqlFindDatabase =
                    $"SELECT [Baz_Nazwa], [Baz_NazwaBazy], [Baz_NazwaSerwera] FROM [CDN].[Bazy] WHERE [Baz_BazID] = {dbIdObj}";
                var sqlValues = DataContext.SqlUtils.GetSqlValues(sqlFindDatabase, true);

                string firmName = (string) sqlValues[0];
                string dbName = (string) sqlValues[1];
                string serverName = (string) sqlValues[2];

                AddBackupTask(serverName, dbName, firmName);

                string sqlUpdateBaz = $"UPDATE [CDN].[BAZY] SET [Baz_AutomatycznyBackup] = 1 WHERE [Baz_BazId] = {dbIdObj}";
                DataContext.SqlUtils.ExecuteSqlQuery(sqlUpdateBaz, true);
            }
        }

        private void AddBackupTask(string serverName, string dbName, string displayName)
        {
            try
            {
                _firmHelper.AddFirmBackupTask(_connector, serverName, dbName, ChosenSchedule?.Tag);
            }
            catch (OpIBard24SqlConnectionException)
            {
                // A server the user has already declined is skipped silently, so the dialog
                // appears once per server rather than once per database.
                if (this._unaccessibleDatabases.Contains(serverName))
                {
                    return;
                }

                var taskInfo =
                    new OpIBard24BackupTaskInfo(serverName, dbName, displayName, ChosenSchedule?.Tag);
                // The SQL configuration view receives the task details; a false result records the
                // server as declined.
                if (!View.ShowSqlConfigView(taskInfo))
                {
                    _unaccessibleDatabases.Add(serverName);
                }
            }
            catch (Exception exc)
            {
                var sb = new StringBuilder();
                sb.Append(string.Format(ViewResources.OpIBardBackupWizardResources.AddBackupTaskError, dbName,
                    serverName));
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
                sb.Append(exc.Message);
                // Any other failure is reported with the database and server names plus the
                // exception text, and the remaining tasks still run.
                Context.MessageShower.ShowMessage(MessageType.Error, sb.ToString(), string.Empty, string.Empty, string.Empty, exc.ToString());
            }
        }

        public void ShowHelpUrl([Localizable(false)] string url)
        {
            _uriStarter.Start(url);
        }

        /// <summary>
        /// Holds an immutable login pair. A default-constructed value has a null login and
        /// password, which is what local installs store.
        /// </summary>
        private readonly struct Credentials
        {
            private readonly string _login;
            private readonly string _password;

            public Credentials(string login, string password)
            {
                _login = login;
                _password = password;
            }

            [UsedImplicitly]
            public string Login => _login;

            [UsedImplicitly]
            public string Password => _password;
        }
    }
}
