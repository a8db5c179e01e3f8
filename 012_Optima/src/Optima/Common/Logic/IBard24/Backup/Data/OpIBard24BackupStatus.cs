/*
 * Builds backup status objects for one server, database and UI name, either from a `BackupStatus`
 * returned by the REST client or as inactive or error placeholders. `FromClientStatus` marks the
 * task active, copies the schedule tag and run times, and gets its last-run text from
 * `getLastRunStatus`. The two placeholder factories use an empty schedule tag and leave
 * `LastRunStatus` and both times null. All properties have private setters, so instances can only
 * be filled through these factories.
 */
using System;
using RestApiClient.Communication.Response;
using Optima.Common.Logic.ViewResources;

namespace Optima.Common.Logic.IBard24.Backup.Data;

/// <summary>
/// Represents backup status.
/// </summary>
public class OpIBard24BackupStatus
{
    /// <summary>
    /// Gets task information.
    /// </summary>
    public OpIBard24BackupTaskInfo TaskInfo { get; private set; }

    /// <summary>
    /// Specifies whether the task is active.
    /// </summary>
    public bool IsActive { get; private set; }

    /// <summary>
    /// Gets task status.
    /// </summary>
    public string Status { get; private set; }

    /// <summary>
    /// Gets the last run outcome.
    /// </summary>
    public string LastRunStatus { get; private set; }

    /// <summary>
    /// Gets the last run datetime.
    /// </summary>
    public DateTime? LastRunTime { get; private set; }

    /// <summary>
    /// Gets the next run datetime.
    /// </summary>
    public DateTime? NextRunTime { get; private set; }

    /// <summary>
    /// Any client status passed in counts as active, and `LastRunTime` takes the client's
    /// `EndTime`. `clientStatus` is dereferenced without a check, so a null argument throws
    /// `NullReferenceException`.
    /// </summary>
    public static OpIBard24BackupStatus FromClientStatus(BackupStatus clientStatus, string serverName, string databaseName, string uiName)
    {
        var result = new OpIBard24BackupStatus
        {
            TaskInfo = new OpIBard24BackupTaskInfo(serverName, databaseName, uiName, clientStatus.ScheduleTag),
            IsActive = true,
            Status = OpIBard24BackupResources.TaskStatusActive,
            LastRunStatus = getLastRunStatus(clientStatus),
            LastRunTime = clientStatus.EndTime,
            NextRunTime = clientStatus.NextRunTime
        };
        return result;
    }

    /// <summary>
    /// The inactive and error factories differ only in their `Status` resource text. Both set
    /// `IsActive` to false, so callers must read `Status` to tell them apart.
    /// </summary>
    public static OpIBard24BackupStatus CreateInactiveStatus(string serverName, string databaseName, string uiName)
    {
        var result = new OpIBard24BackupStatus
        {
            TaskInfo = new OpIBard24BackupTaskInfo(serverName, databaseName, uiName, String.Empty),
            IsActive = false,
            Status = OpIBard24BackupResources.TaskStatusInactive
        };
        return result;
    }

    public static OpIBard24BackupStatus CreateErrorStatus(string serverName, string databaseName, string uiName)
    {
        var result = new OpIBard24BackupStatus
        {
            TaskInfo = new OpIBard24BackupTaskInfo(serverName, databaseName, uiName, String.Empty),
            IsActive = false,
            Status = OpIBard24BackupResources.TaskStatusError
        };
        return result;
    }

    /// <summary>
    /// For `Success`, `Error` and `Warning`, a non-empty `OutcomeErrorDescription` wins over the
    /// generic resource text. For example, `Warning` with the description "low space" returns "low
    /// space", while `Warning` with an empty description returns `LastRunStatusWarning`.
    /// </summary>
    private static string getLastRunStatus(BackupStatus clientStatus)
    {
        switch (clientStatus.Outcome)
        {
            case Outcome.Success:
                if (!string.IsNullOrEmpty(clientStatus.OutcomeErrorDescription))
                {
                    return clientStatus.OutcomeErrorDescription;
                }
                return OpIBard24BackupResources.LastRunStatusSuccess;
            case Outcome.Error:
                if (!string.IsNullOrEmpty(clientStatus.OutcomeErrorDescription))
                {
                    return clientStatus.OutcomeErrorDescription;
                }
                return OpIBard24BackupResources.LastRunStatusError;
            case Outcome.Warning:
                if (!string.IsNullOrEmpty(clientStatus.OutcomeErrorDescription))
                {
                    return clientStatus.OutcomeErrorDescription;
                }
                return OpIBard24BackupResources.LastRunStatusWarning;
            // Any other `Outcome` value returns the description as it is, which may be null or
            // empty.
            default:
                return clientStatus.OutcomeErrorDescription;
        }
    }
}
