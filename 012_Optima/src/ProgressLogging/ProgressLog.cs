/*
 * Null-tolerant helpers that forward progress updates and log entries to events.InnerLog, doing
 * nothing when events or its InnerLog is null. Callers open a level with OpenLogLevel and close it
 * with CloseLogLevel or AppendAndCloseLevel. The large progress bar is set up with
 * SetLargeProgressRange and stepped with AdvanceLargeProgress.
 */
using Optima.Common.Logic.Log;

namespace ProgressLogging;

internal static class ProgressLog
{
    /// <summary>
    /// Sets the range to 0..max and turns MoveProgress off, so Position changes only through
    /// AdvanceLargeProgress; for max = 10, ten advances reach Max.
    /// </summary>
    public static void SetLargeProgressRange(IProgressEvents events, int max)
    {
        if (events == null)
        {
            return;
        }
        ILog innerLog = events.InnerLog;
        if (innerLog != null)
        {
            innerLog.LargeProgress.Min = 0;
            innerLog.LargeProgress.Max = max;
            innerLog.LargeProgress.MoveProgress = false;
        }
    }

    public static void OpenLogLevel(IProgressEvents events, string message)
    {
        if (events?.InnerLog == null)
        {
            return;
        }
        events.InnerLog.OpenLevel(message);
    }

    public static void AppendAndCloseLevel(IProgressEvents events, string message, bool asWarning)
    {
        if (events?.InnerLog != null)
        {
            // asWarning picks Warning and otherwise Error; the entry is appended before the level
            // is closed, so it lands inside that level.
            events.InnerLog.Append(asWarning ? EventType.Warning : EventType.Error, message);
            events.InnerLog.CloseLevel();
        }
    }

    public static void CloseLogLevel(IProgressEvents events)
    {
        if (events?.InnerLog != null)
        {
            events.InnerLog.CloseLevel();
        }
    }

    public static void LogInfo(IProgressEvents events, string message)
    {
        if (events?.InnerLog != null)
        {
            events.InnerLog.Append(EventType.Info, message);
        }
    }

    public static void LogError(IProgressEvents events, string message)
    {
        if (events?.InnerLog != null)
        {
            events.InnerLog.Append(EventType.Error, message);
        }
    }

    public static void LogWarning(IProgressEvents events, string message)
    {
        if (events?.InnerLog != null)
        {
            events.InnerLog.Append(EventType.Warning, message);
        }
    }

    public static void AdvanceLargeProgress(IProgressEvents events)
    {
        if (events?.InnerLog != null)
        {
            events.InnerLog.LargeProgress.Position++;
            events.InnerLog.RefreshProgress();
        }
    }
}
