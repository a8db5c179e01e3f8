namespace Optima.Common.Logic.Log
{
    /// <summary>
    /// Starts at 1, so a default(EventType) of 0 matches no member. ILog.Append(int, ...) receives
    /// these same numbers as ints.
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// Informacja o grupie zdarzen (naglowek).
        /// </summary>
        Group = 1,
        /// <summary>
        /// Zdarzenie informacyjne.
        /// </summary>
        Info = 2,
        /// <summary>
        /// Zdarzenie ostrzegające.
        /// </summary>
        Warning = 3,
        /// <summary>
        /// Zdarzenie o bledzie.
        /// </summary>
        Error = 4,
        // Names the view layer's log (013 Log/) uses. Its per-level counters hold exactly Error, Warning, Attention and
        // Done and count every appended type, so each name it appends must be one of those four values: an
        // information entry is Info, a level's start/end marker is the group header.
        Information = Info,
        Attention = Info,
        Start = Group,
        Done = Group,
        // a debug entry (CustomerImportHelper) is an information entry
        Debug = Info,
        // Names the 014 log views (LogView/LogOverviewView) filter and count by: a message is an information entry,
        // a hard error is the error entry. AssertionFailure is its own type (LogView's error counter leaves it out);
        // no log appends it, so the level counters above never meet it.
        Message = Info,
        HardError = Error,
        AssertionFailure = 5
    }
}
