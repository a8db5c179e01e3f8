// Helpers the Apfino integration names without declaring them: LogHandleBlock runs a logging step so that a
// failure of the logging itself never hides the error being logged; Bool is the 0/1 of the flag columns.
using System;
using log4net;

namespace Optima.Common.Logic.Apfino
{
    /// <summary>Whether a failure inside a logging block is shown to the user.</summary>
    public enum DisplayMode
    {
        Never,
    }

    public static class LogHandleBlock
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(LogHandleBlock));

        /// <summary>
        /// Runs the logging action; an exception it throws is written to the log and, with DisplayMode.Never,
        /// shown to no one.
        /// </summary>
        public static void CreateLogWithErrorHandling(Action _logAction, DisplayMode _displayMode)
        {
            try
            {
                _logAction();
            }
            catch (Exception ex)
            {
                logger.Warn("Logging failed: " + ex.Message, ex);
            }
        }
    }

    /// <summary>The values of the 0/1 flag columns (BZd_Rozliczono, Knt_Apfino...).</summary>
    public enum Bool
    {
        False = 0,
        True = 1,
    }
}
