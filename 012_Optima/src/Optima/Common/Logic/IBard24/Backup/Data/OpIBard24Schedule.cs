using System;
using RestApiClient.Communication.Response;

namespace Optima.Common.Logic.IBard24.Backup.Data;

/// <summary>
/// Represents schedule definition.
/// </summary>
public class OpIBard24Schedule
{
    /// <summary>
    /// Gets or sets the schedule name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the schedule description.
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Gets or sets a unique schedule tag.
    /// </summary>
    public string Tag { get; set; }

    /// <summary>
    /// The description lines are joined with the platform newline, "\r\n" on Windows.
    /// </summary>
    public static OpIBard24Schedule FromClientSchedule(Schedule clientSchedule)
    {
        var result = new OpIBard24Schedule
        {
            Name = clientSchedule.Name,
            Description = string.Join(Environment.NewLine, clientSchedule.Description),
            Tag = clientSchedule.ScheduleTag
        };
        return result;
    }

    /// <summary>
    /// Returns Name, so a schedule shown in a list control displays its name.
    /// </summary>
    public override string ToString()
    {
        return Name;
    }
}
