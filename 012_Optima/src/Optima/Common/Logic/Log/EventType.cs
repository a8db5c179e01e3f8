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
        Error = 4
    }
}
