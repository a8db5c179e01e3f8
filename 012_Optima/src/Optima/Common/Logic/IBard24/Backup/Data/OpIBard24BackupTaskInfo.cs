using System;
using RestApiClient.Communication.Response;

namespace Optima.Common.Logic.IBard24.Backup.Data;

/// <summary>
/// Represents backup task information.
/// </summary>
public class OpIBard24BackupTaskInfo
{
    /// <summary>
    /// The names are fixed at construction; only ScheduleTag and TaskId can change later.
    /// </summary>
    private readonly string _serverName;
    private readonly string _databaseName;
    private readonly string _uiName;

    /// <summary>
    /// Initializes a new instance of the <see cref="OpIBard24BackupTaskInfo"/> class.
    /// </summary>
    /// <param name="serverName">Server name</param>
    /// <param name="databaseName">Database name</param>
    /// <param name="uiName">UI component name</param>
    /// <param name="scheduleTag">Schedule tag</param>
    public OpIBard24BackupTaskInfo(string serverName, string databaseName, string uiName, string scheduleTag)
    {
        _serverName = serverName;
        _databaseName = databaseName;
        _uiName = uiName;
        ScheduleTag = scheduleTag;
    }

    /// <summary>
    /// Gets the server name.
    /// </summary>
    public string ServerName
    {
        get { return _serverName; }
    }

    /// <summary>
    /// Gets the database name.
    /// </summary>
    public string DatabaseName
    {
        get { return _databaseName; }
    }

    /// <summary>
    /// Gets the UI component name.
    /// </summary>
    public string UiName
    {
        get { return _uiName; }
    }

    /// <summary>
    /// Gets or sets the schedule tag.
    /// </summary>
    public string ScheduleTag { get; set; }

    /// <summary>
    /// Gets or sets the task ID.
    /// </summary>
    public long TaskId { get; set; }

    /// <summary>
    /// The UI name is left empty. TaskId takes the task's DatabaseId, not a separate task id.
    /// </summary>
    public static OpIBard24BackupTaskInfo FromDatabaseTask(DatabaseTask task)
    {
        var result = new OpIBard24BackupTaskInfo(task.Server, task.Name, String.Empty, task.ScheduleTag)
        {
            TaskId = task.DatabaseId
        };
        return result;
    }
}
