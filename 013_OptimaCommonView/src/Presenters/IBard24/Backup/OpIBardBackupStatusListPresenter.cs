/*
 * Presenter for the iBard24 backup window that builds one backup status per company database and
 * keeps that list in sync with what the user changes. DoLoadStatusList fills statusList inside a
 * wait dialog, and LoadStatusList passes the list to the view only if no error was reported. The
 * schedule-change, disable and reset actions work on entries of that list. After a change they
 * call DoLoadMoreForFirms, which fetches fresh statuses and writes them back into statusList at
 * the same positions. Connection data, task lists and schedules are fetched per SQL server, and
 * the task lists are cached for the duration of one pass so repeated firms on one server cost one
 * GetTasks call.
 */
namespace Optima.Common.View.Presenters.IBard24.Backup
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;

    using Optima.Common.Helpers;
    using Optima.Common.Logic.Helpers;
    using Optima.Common.Logic.IBard24.Backup;
    using Optima.Common.Logic.IBard24.Backup.Data;
    using Optima.Common.Logic.IBard24.Backup.Exceptions;
    using Optima.Common.Logic.IBard24.Backup.Helpers;
    using Optima.Common.Logic.Log;
    using Optima.Common.Messages;
    using Optima.Common.View.IBard24.Backup;
    using Optima.Common.View.ViewResources;

    /// <summary>
    /// Presenter listy stanów backupów.
    /// </summary>
    public class OpIBardBackupStatusListPresenter : ComplexPresenter<IOpIBardBackupStatusListView>
    {
        /// <summary>
        /// Connector do IBard24.
        /// </summary>
        private readonly OpIBard24Connector iBard24Connector;

        /// <summary>
        /// Narzędzia IBard24.
        /// </summary>
        private readonly OpIBard24Utils iBard24Utils;

        /// <summary>
        /// Pomocnik do operacji na tokenach.
        /// </summary>
        private readonly OpIBard24TokenHelper tokenHelper;

        /// <summary>
        /// Pomocnik do operacji na firmach.
        /// </summary>
        private readonly OpIBard24FirmHelper firmHelper;

        /// <summary>
        /// Lista statusów backupów.
        /// </summary>
        private OpIBard24BackupStatus[] statusList;

        /// <summary>
        /// Flaga określająca, czy wystąpił błąd.
        /// </summary>
        private bool hadException;

        /// <summary>
        /// Lista wszystkich harmonogramów.
        /// </summary>
        private OpIBard24Schedule[] allSchedules;

        /// <summary>
        /// Lista predefiniowanych harmonogramów.
        /// </summary>
        private OpIBard24Schedule[] predefinedSchedules;

        /// <summary>
        /// Wybrany harmonogram.
        /// </summary>
        private OpIBard24Schedule chosenSchedule;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpIBardBackupStatusListPresenter"/> class.
        /// Tworzy nową instancję klasy <see cref="OpIBardBackupStatusListPresenter"/>.
        /// </summary>
        /// <param name="view">Widok.</param>
        public OpIBardBackupStatusListPresenter(IOpIBardBackupStatusListView view)
            : base(view)
        {
            this.iBard24Connector = new OpIBard24Connector();
            this.iBard24Utils = new OpIBard24Utils();
            // Starting with an empty array lets GetSqlInstances, GetSqlHosts and ResetSettings run
            // before the first load and simply find no entries.
            this.statusList = new OpIBard24BackupStatus[0];
            // Both helpers get the presenter Context, so the constructor needs Context to be
            // available once the base constructor has run.
            this.tokenHelper = new OpIBard24TokenHelper(Context);
            this.firmHelper = new OpIBard24FirmHelper(Context);
        }

        /// <summary>
        /// Wczytuje listę statusów backupów.
        /// </summary>
        /// <returns>Czy wczytano pomyślnie.</returns>
        public bool LoadStatusList()
        {
            // Resetting the flag first is needed because the presenter can be reloaded, and a
            // stale true from an earlier failed load would otherwise hide a good result.
            this.hadException = false;
            Context.LogManager.StartOpenWait(
                OpIBardBackupStatusListResources.LoadWait,
                this.DoLoadStatusList,
                this.LogManager_OpenWaitCancelError);

            // hadException is only set by LogManager_OpenWaitCancelError, the error or cancel
            // callback passed to StartOpenWait above, and it is read as soon as StartOpenWait
            // returns.
            if (!this.hadException)
            {
                this.View.StatusList = this.statusList;
            }

            return !this.hadException;
        }

        /// <summary>
        /// Wczytuje listę statusów backupów.
        /// </summary>
        private void DoLoadStatusList()
        {
            // Each row is one company database; the loop below adds exactly one status per row, in
            // row order, so statusList has as many entries as the table has rows.
            var firms = this.firmHelper.GetFirmsDataTable();
            var taskInfosPerServer = new Dictionary<string, OpIBard24BackupTaskInfo[]>();

            var list = new List<OpIBard24BackupStatus>();
            var knownErrorServers = new List<string>();

            foreach (DataRow firm in firms.Rows)
            {
                // Direct casts, so a DBNull in any of these three columns throws
                // InvalidCastException and ends the whole load.
                var serverName = (string)firm["Baz_NazwaSerwera"];
                var databaseName = (string)firm["Baz_NazwaBazy"];
                var firmName = (string)firm["Baz_Nazwa"];

                // A server already known to fail gets Empty connection data, which skips both the
                // token lookup and the connection test for every later firm on it.
                var alreadyKnownError = knownErrorServers.Contains(serverName);
                var connectionData = alreadyKnownError
                    ? OpIBard24ConnectionData.Empty
                    : this.tokenHelper.GetIBardConnectionDataForSqlServer(serverName, true);

                OpIBard24BackupStatus status;

                // Local connections skip TestConnection. Example: three firms on server A, whose
                // test fails: the first firm runs the test and adds A to knownErrorServers, and
                // the next two get an error status without any call.
                if (alreadyKnownError || !connectionData.HasData || (!connectionData.IsLocal && !this.iBard24Connector.TestConnection(connectionData.ApiAddress)))
                {
                    // Połączenie nieudane: dla wszystkich firm z tego serwera dodajemy status błędu, żeby nie zalażyć serwera głupimi próbami.

                    status = OpIBard24BackupStatus.CreateErrorStatus(serverName, databaseName, firmName);
                    // Servers with no connection data are not recorded, so each of their firms
                    // repeats the token lookup and gets its own error status.
                    if (!alreadyKnownError && connectionData.HasData)
                    {
                        knownErrorServers.Add(serverName);
                    }
                }
                else
                {
                    // The task list is fetched once per server and reused for later firms on the
                    // same server in this loop.
                    if (!taskInfosPerServer.TryGetValue(serverName, out var taskInfos))
                    {
                        taskInfos = this.iBard24Connector.GetTasks(connectionData);
                        taskInfosPerServer[serverName] = taskInfos;
                    }

                    // The status itself is still fetched per firm; only the task list is shared,
                    // and it supplies the TaskId merged in on the next line.
                    status = this.iBard24Connector.GetDatabaseBackupStatus(connectionData, serverName, databaseName, firmName);
                    FixAndMergeTaskInfo(status.TaskInfo, taskInfos);
                }

                list.Add(status);
            }

            // Assigning only at the end means an exception part way through leaves the previous
            // list in place.
            this.statusList = list.ToArray();
        }

        /// <summary>
        /// Copies the TaskId of the first task whose server and database names match the target,
        /// ignoring case. Example: target ("SRV\\SQL", "firma1") matches a task ("srv\\sql",
        /// "FIRMA1") with id 42, so the target gets TaskId 42; with no match the target's TaskId is
        /// left as it was.
        /// </summary>
        private static void FixAndMergeTaskInfo(OpIBard24BackupTaskInfo targetInfo, IEnumerable<OpIBard24BackupTaskInfo> taskInfos)
        {
            foreach (var taskInfo in taskInfos)
            {
                if (string.Equals(taskInfo.ServerName, targetInfo.ServerName, StringComparison.InvariantCultureIgnoreCase) &&
                    string.Equals(taskInfo.DatabaseName, targetInfo.DatabaseName, StringComparison.InvariantCultureIgnoreCase))
                {
                    targetInfo.TaskId = taskInfo.TaskId;
                    break;
                }
            }
        }

        /// <summary>
        /// Reloads the given entries inside a wait dialog and then refreshes the view; an empty
        /// input returns before either step.
        /// </summary>
        private void LoadMoreForFirms(IEnumerable<OpIBard24BackupStatus> list)
        {
            // An array is used as it is, and any other sequence is copied once, so the lambda
            // below works on a fixed snapshot.
            var array = list as OpIBard24BackupStatus[] ?? list.ToArray();
            if (array.Length == 0)
            {
                return;
            }

            Context.LogManager.StartOpenWait(OpIBardBackupStatusListResources.LoadWait, () => this.DoLoadMoreForFirms(array));
            this.View.RefreshData();
        }

        /// <summary>
        /// Refetches the status of each given entry and writes it over the matching entry of
        /// statusList, so the view keeps the same row order.
        /// </summary>
        private void DoLoadMoreForFirms(IEnumerable<OpIBard24BackupStatus> array)
        {
            // Unlike DoLoadStatusList, this cache is keyed by the host name taken from the SQL
            // alias, so two instances on one host share one GetTasks result.
            var taskInfosPerServer = new Dictionary<string, OpIBard24BackupTaskInfo[]>();

            // Sprawdzamy, czy jest połączenie dla żądanego serwera WZ24.
            foreach (var status in array)
            {
                var connectionData = this.tokenHelper.GetIBardConnectionDataForSqlServer(status.TaskInfo.ServerName, true);
                // Entries whose server has no connection data are left unchanged in statusList.
                if (connectionData.HasData)
                {
                    var hostName = ServerNameHelper.GetHostNameFromSqlAlias(status.TaskInfo.ServerName);
                    if (!taskInfosPerServer.TryGetValue(hostName, out var taskInfos))
                    {
                        taskInfos = this.iBard24Connector.GetTasks(connectionData);
                        taskInfosPerServer[hostName] = taskInfos;
                    }

                    // The position comes from the current statusList; a given entry not found
                    // there ends the method, and entries after it are not refreshed.
                    var ix = this.statusList.IndexOf(status);
                    if (ix < 0)
                    {
                        return;
                    }

                    // The old entry's server, database and UI name identify the firm, because only
                    // the old status is available here and not the firm row.
                    var newStatus = this.iBard24Connector.GetDatabaseBackupStatus(connectionData, status.TaskInfo.ServerName, status.TaskInfo.DatabaseName, status.TaskInfo.UiName);
                    FixAndMergeTaskInfo(newStatus.TaskInfo, taskInfos);
                    this.statusList[ix] = newStatus;
                }
            }
        }

        /// <summary>
        /// Pobiera listę wszystkich harmonogramów.
        /// </summary>
        public OpIBard24Schedule[] AllSchedules => this.allSchedules ??= this.GetSchedules(false);

        /// <summary>
        /// Pobiera listę predefiniowanych harmonogramów.
        /// </summary>
        public OpIBard24Schedule[] PredefinedSchedules => this.predefinedSchedules ??= this.GetSchedules(true);

        /// <summary>
        /// Pobiera lub ustawia wybrany harmonogram.
        /// </summary>
        public OpIBard24Schedule ChosenSchedule
        {
            // Lazily taken from the config the first time it is read, and recomputed whenever the
            // field is null.
            get { return this.chosenSchedule ??= this.GetStartSchedule(); }

            set
            {
                this.chosenSchedule = value;
                // Every assignment is persisted at once, including one that sets the same schedule
                // again.
                this.SaveChosenSchedule();
            }
        }

        /// <summary>
        /// Pobiera harmonogramy.
        /// </summary>
        /// <param name="predefinedOnly">Czy tylko predefiniowane.</param>
        /// <returns>Lista harmonogramów.</returns>
        private OpIBard24Schedule[] GetSchedules(bool predefinedOnly)
        {
            // Dla pobierania harmonogramów, nie znając serwera WZ24, wystarczy łączyć się z dowolnym serwerem.
            var connectionData = this.tokenHelper.GetIBardConnectionDataForAnyServer();
            // With no connection data for any server there is nothing to ask, and the empty array
            // is what the lazy properties cache.
            if (!connectionData.HasData)
            {
                return new OpIBard24Schedule[0];
            }

            return this.iBard24Connector.GetSchedules(connectionData, predefinedOnly);
        }

        /// <summary>
        /// Pobiera spośród predefiniowanych harmonogramów domyślny harmonogram wybrany w configu.
        /// </summary>
        /// <returns>Harmonogram.</returns>
        private OpIBard24Schedule GetStartSchedule()
        {
            var defaultSchedule = this.Context.ConfigAccess.GetValue("IBardDomyslnyHarmonogram");
            // Null when the config value matches no predefined schedule's Tag or when no schedules
            // could be fetched.
            return this.PredefinedSchedules.FirstOrDefault(s => s.Tag == defaultSchedule);
        }

        /// <summary>
        /// Zapisuje w configu wybrany harmonogram.
        /// </summary>
        /// <remarks>
        /// Harmonogram zmianiany przez użytkownika zostanie zapisany w configu jako domyślna wartość, która będzie
        /// wybrana przy kolejnym otwarciu okna zarządzania kopiami.
        /// </remarks>
        private void SaveChosenSchedule()
        {
            // Reads through the getter, so after setting null the value saved is the Tag of the
            // config-derived start schedule, or null when none matches.
            this.Context.ConfigAccess.SetValue("IBardDomyslnyHarmonogram", this.ChosenSchedule?.Tag);
        }

        /// <summary>
        /// Returns true when at least one firm's schedule was changed or its task created; the list
        /// is filled inside the wait dialog and read once it closes.
        /// </summary>
        public bool UpdateScheduleForFirms(object[] firms, string scheduleTag)
        {
            var updatedStatusList = new List<OpIBard24BackupStatus>();
            this.Context.LogManager.StartOpenWait(OpIBardBackupStatusListResources.UpdateScheduleWait, () => this.DoUpdateScheduleForFirms(firms, scheduleTag, updatedStatusList));
            return updatedStatusList.Count > 0;
        }

        private void DoUpdateScheduleForFirms(IEnumerable<object> firms, string scheduleTag, ICollection<OpIBard24BackupStatus> updatedStatusList)
        {
            // Cleared so the caller's count reflects only this call.
            updatedStatusList.Clear();
            var servicesWithoutLogin = new List<string>();

            // The foreach casts each object, so an element of any other type throws
            // InvalidCastException.
            foreach (OpIBard24BackupStatus backupStatus in firms)
            {
                if (backupStatus.TaskInfo.ScheduleTag == scheduleTag)
                {
                    // Nie ma sensu zmieniać harmonogramy na ten sam.
                    continue;
                }

                var parameterChanged = false;
                // A non-zero TaskId, taken from the server's task list by FixAndMergeTaskInfo,
                // means a backup task already exists and only its schedule is changed; zero means
                // a task has to be created.
                if (backupStatus.TaskInfo.TaskId != 0)
                {
                    var connectionData = this.tokenHelper.GetIBardConnectionDataForSqlServer(backupStatus.TaskInfo.ServerName, true);
                    if (connectionData.HasData)
                    {
                        this.UpdateScheduleForExistingBackupTask(connectionData, backupStatus.TaskInfo, scheduleTag);
                        // Set whenever connection data exists, because
                        // UpdateScheduleForExistingBackupTask catches and shows its own errors
                        // instead of reporting them.
                        parameterChanged = true;
                    }
                }
                else
                {
                    parameterChanged = this.UpdateScheduleForNewBackupTask(backupStatus.TaskInfo, scheduleTag, servicesWithoutLogin);
                }

                if (parameterChanged)
                {
                    updatedStatusList.Add(backupStatus);
                }
            }

            // Nothing changed, so no refresh round-trip to the servers is needed.
            if (updatedStatusList.Count == 0)
            {
                return;
            }

            // Called directly rather than through LoadMoreForFirms, as this already runs inside
            // the wait dialog started by UpdateScheduleForFirms.
            this.DoLoadMoreForFirms(updatedStatusList);
        }

        private void UpdateScheduleForExistingBackupTask(OpIBard24ConnectionData connectionData, OpIBard24BackupTaskInfo taskInfo, string scheduleTag)
        {
            try
            {
                // Any exception is caught and shown as an information message with the database
                // and server names; the caller is not told that it failed.
                this.iBard24Connector.ChangeDatabaseBackupSchedule(connectionData, taskInfo.TaskId, scheduleTag);
            }
            catch (Exception ex)
            {
                var messageBuilder = new StringBuilder();
                messageBuilder.Append(string.Format(OpIBardBackupStatusListResources.ChangeBackupScheduleError, taskInfo.DatabaseName, taskInfo.ServerName));
                messageBuilder.Append(Environment.NewLine);
                messageBuilder.Append(Environment.NewLine);
                messageBuilder.Append(ex.Message);
                this.Context.MessageShower.ShowMessage(MessageType.Information, messageBuilder.ToString(), string.Empty, string.Empty, string.Empty, ex.ToString());
            }
        }

        /// <summary>
        /// Creates a backup task with the given schedule and returns whether the caller should
        /// treat the firm as updated.
        /// </summary>
        private bool UpdateScheduleForNewBackupTask(OpIBard24BackupTaskInfo taskInfo, string scheduleTag, ICollection<string> servicesWithoutLogin)
        {
            try
            {
                this.firmHelper.AddFirmBackupTask(this.iBard24Connector, taskInfo.ServerName, taskInfo.DatabaseName, scheduleTag);
            }
            catch (OpIBard24SqlConnectionException)
            {
                // The user already declined the SQL configuration for this server during this
                // pass, so later firms on it are skipped without asking again.
                if (servicesWithoutLogin.Contains(taskInfo.ServerName))
                {
                    return false;
                }

                // When the user confirms the SQL configuration dialog, control leaves the catch
                // and the method returns true at its end.
                if (!this.View.ShowSqlConfigView(new OpIBard24BackupTaskInfo(taskInfo.ServerName, taskInfo.DatabaseName, string.Empty, scheduleTag)))
                {
                    // Użytkownik nie poprawił w konfiguracji połączenia z tym serwerem WZ24.
                    servicesWithoutLogin.Add(taskInfo.ServerName);
                    return false;
                }
            }
            catch (OpIBard24NoLoginDataException)
            {
                // The login view's result becomes the return value, so firms on that server are
                // counted as updated only when it returns true.
                return this.View.ShowIBardLoginView(OpIBardBackupHostServerInfo.FromSqlServerName(taskInfo.ServerName, true));
            }
            catch (Exception ex)
            {
                var messageBuilder = new StringBuilder();
                messageBuilder.Append(string.Format(OpIBardBackupStatusListResources.ChangeBackupScheduleError, taskInfo.DatabaseName, taskInfo.ServerName));
                messageBuilder.Append(Environment.NewLine);
                messageBuilder.Append(Environment.NewLine);
                messageBuilder.Append(ex.Message);
                this.Context.MessageShower.ShowMessage(MessageType.Information, messageBuilder.ToString(), string.Empty, string.Empty, string.Empty, ex.ToString());
                return false;
            }

            // Reached after a successful AddFirmBackupTask and also after a confirmed SQL
            // configuration dialog.
            return true;
        }

        /// <summary>
        /// Pobiera lub ustawia wartość określającą, czy po dodaniu nowej firmy powinna zostać automatycznie włączona kopia.
        /// </summary>
        public bool AutoBackupForNewFirms
        {
            get
            {
                // Read from the config on every access and not cached, so the value always comes
                // from the config.
                return this.Context.ConfigAccess.GetBoolValue("IBardAutomatycznaKopiaDlaNowychFirm");
            }

            set
            {
                this.Context.ConfigAccess.SetValue("IBardAutomatycznaKopiaDlaNowychFirm", value);
            }
        }

        /// <summary>
        /// Wyłącza kopie dla wskazanych firm.
        /// </summary>
        /// <param name="firms">Lista firm.</param>
        public void DisableBackupForFirms(object[] firms)
        {
            // Cast copies the firms into an array, and the same array is used for removal and
            // reload, so LoadMoreForFirms does not copy it again.
            var backupStatuses = firms.Cast<OpIBard24BackupStatus>().ToArray();
            this.RemoveBackupTasksForFirms(backupStatuses);
            this.LoadMoreForFirms(backupStatuses);
        }

        private void RemoveBackupTasksForFirms(IEnumerable<OpIBard24BackupStatus> fimrs)
        {
            foreach (var firm in fimrs)
            {
                // Only active entries touch the server and the database; inactive ones are passed
                // over.
                if (firm.IsActive)
                {
                    this.firmHelper.RemoveFirmBackupTask(this.iBard24Connector, firm.TaskInfo.ServerName, firm.TaskInfo.DatabaseName);
                    // Both values go through the field value converter before they are put into
                    // the UPDATE text below.
                    var serverName = DataContext.FieldValueConverter.ConvertValue(firm.TaskInfo.ServerName, false);
                    var databaseName = DataContext.FieldValueConverter.ConvertValue(firm.TaskInfo.DatabaseName, false);

                    // Clears the automatic backup flag on the matching company database row once
                    // the iBard task has been removed.
                    var sql = $"UPDATE [CDN].[Bazy] SET [Baz_AutomatycznyBackup] = 0 WHERE [Baz_NazwaSerwera] = {serverName} AND [Baz_NazwaBazy] = {databaseName}";
                    DataContext.SqlUtils.ExecuteSqlQuery(sql, true);
                }
            }
        }

        /// <summary>
        /// Sprawdza, czy program iBard24 jest zainstalowany na maszynie lokalnej.
        /// </summary>
        /// <returns>Czy program iBard24 jest zainstalowany na maszynie lokalnej.</returns>
        public bool IsIBardInstalledLocally()
        {
            return this.iBard24Utils.IsIBardInstalledLocally();
        }

        /// <summary>
        /// Uruchamia program iBard24.
        /// </summary>
        public void RunIBard()
        {
            this.iBard24Utils.RunIBard();
        }

        /// <summary>
        /// Resetuje kopie iBard dla wszystkich serwerów i firm.
        /// </summary>
        public void ResetSettings()
        {
            // Tasks are removed using the current statusList before the table is emptied, so a
            // reset before any load removes no tasks but still deletes the rows.
            this.RemoveBackupTasksForFirms(this.statusList);
            this.DataContext.SqlUtils.ExecuteSqlQuery("DELETE FROM [CDN].[BackupIBard]", true);
            // The view is closed because its list no longer matches the deleted settings.
            this.View.Close();
        }

        /// <summary>
        /// Pobiera instancje SQL w systemie Optima.
        /// </summary>
        /// <returns>Instancje SQL.</returns>
        public OpIBardBackupSqlServerInfo[] GetSqlInstances()
        {
            // One entry per distinct VisibleName, sorted by that name; with an empty statusList
            // the result is empty.
            return this.statusList
                .Select(status => OpIBardBackupSqlServerInfo.FromSqlServerName(status.TaskInfo.ServerName))
                .Distinct(new SqlServerInfoComparer())
                .OrderBy(info => info.VisibleName)
                .ToArray();
        }

        /// <summary>
        /// Pobiera hosty SQL w systemie Optima.
        /// </summary>
        /// <returns>Hosty SQL.</returns>
        public OpIBardBackupHostServerInfo[] GetSqlHosts()
        {
            return this.statusList
                .Select(status => OpIBardBackupHostServerInfo.FromSqlServerName(status.TaskInfo.ServerName, false))
                .Distinct(new HostServerInfoComparer())
                .OrderBy(info => info.VisibleName)
                .ToArray();
        }

        /// <summary>
        /// Zdarzenie wywoływane w razie błędu.
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia.</param>
        /// <param name="e">Parametry zdarzenia.</param>
        private void LogManager_OpenWaitCancelError(object sender, AdviseExceptionEventArgs e)
        {
            // Only records the failure; LoadStatusList reads the flag once the wait dialog
            // returns.
            this.hadException = true;
        }

        /// <summary>
        /// Porównuje instancje SQL po nazwie widocznej.
        /// </summary>
        private class SqlServerInfoComparer : IEqualityComparer<OpIBardBackupSqlServerInfo>
        {
            public bool Equals(OpIBardBackupSqlServerInfo x, OpIBardBackupSqlServerInfo y)
            {
                // object.Equals treats two null names as equal, but GetHashCode below needs
                // VisibleName to be non-null.
                return object.Equals(x.VisibleName, y.VisibleName);
            }

            public int GetHashCode(OpIBardBackupSqlServerInfo obj)
            {
                // Must agree with Equals, so equal names give equal hashes and Distinct keeps the
                // first entry for each name.
                return obj.VisibleName.GetHashCode();
            }
        }

        /// <summary>
        /// Porównuje hosty SQL po nazwie widocznej.
        /// </summary>
        private class HostServerInfoComparer : IEqualityComparer<OpIBardBackupHostServerInfo>
        {
            public bool Equals(OpIBardBackupHostServerInfo x, OpIBardBackupHostServerInfo y)
            {
                // Same rule as SqlServerInfoComparer: hosts with the same VisibleName are treated
                // as one.
                return object.Equals(x.VisibleName, y.VisibleName);
            }

            public int GetHashCode(OpIBardBackupHostServerInfo obj)
            {
                // VisibleName must be non-null here, or GetHashCode throws NullReferenceException.
                return obj.VisibleName.GetHashCode();
            }
        }
    }
}
