namespace Optima.Common.Logic.Log
{
    /// <summary>
    /// The values start at 1. Summary closes the whole log, and Interrupt marks an aborted process.
    /// </summary>
    public enum LogCloseLevelType
    {
        /// <summary>
        /// Zakończenie etapu.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Końcowe zakończenie.
        /// </summary>
        Summary = 2,

        /// <summary>
        /// Przerwanie procesu.
        /// </summary>
        Interrupt = 3
    }
}
