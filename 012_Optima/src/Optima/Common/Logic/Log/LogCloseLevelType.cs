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
        Interrupt = 3,
        // Names the view layer's log (013 Log/) uses: a stage or progress action closed normally, or closed by
        // an interruption (a stop, or the user's cancel).
        ClosedSuccessfully = Normal,
        ProgressActionDone = Normal,
        Interrupted = Interrupt,
        Adviliser = Interrupt,
        Success = Normal // the name 014's UserColumnsSettingsView uses
    }
}
