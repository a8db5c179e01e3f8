using System;

namespace Optima.Common.Messages
{
    /// <summary>
    /// Each single button is its own bit, so + in the combinations gives the same result as |.
    /// </summary>
    [Flags]
    public enum MessageButtons
    {
        Default       = 0,
        Ok            = 1,
        Yes           = 2,
        No            = 4,
        Abort         = 8,
        Retry         = 16,
        Ignore        = 32,
        Cancel        = 64,
        Help          = 128,
        /// <summary>
        /// OkNo is 1 + 4 = 5. Test for a single button with HasFlag or a mask.
        /// </summary>
        OkNo          = Ok + No,
        YesNo         = Yes + No,
        OkAbort       = Ok + Abort,
        YesNoAbort    = Yes + No + Abort,
        AbortRetry    = Abort + Retry,
        AbortRetryIgnore = Abort + Retry + Ignore,
        OkCancel      = Ok + Cancel,
        YesCancel     = Yes + Cancel,
        YesNoCancel   = Yes + No + Cancel,
        RetryCancel   = Retry + Cancel,
        YesNoHelp     = Yes + No + Help ,
        /// <summary>
        /// None is its own bit, 256, and is not zero. Zero is Default.
        /// </summary>
        None          = 256,
        /// <summary>
        /// The flag MessageView skips when it lays out buttons (the one bit of 1..256 that is no button).
        /// </summary>
        Details       = None,
        OK            = Ok
    }
}
