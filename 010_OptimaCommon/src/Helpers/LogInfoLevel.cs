/*
 * Four ordered, serializable log verbosity levels numbered 0 to 3, from None to SuperDetail. Each
 * further name is an alias for one of those four values.
 */
using System;

namespace Optima.Common.Helpers
{
    [Serializable]
    public enum LogInfoLevel
    {
        None        = 0,
        General     = 1,
        Detail      = 2,
        SuperDetail = 3,

        // Names the printout and log code use, each at the level it belongs to.
        AlwaysLog        = None,
        /// <summary>
        /// Aliases share a numeric value, so Error, Info and StartEnd are the same enum value once
        /// stored, and ToString on it may return any of the matching names.
        /// </summary>
        Error            = General,
        BriefMessageOnly = General,
        AssertOnly       = General,
        Message          = General,
        Info             = General,
        AppInfo          = General,
        StartEnd         = General,
        Debug            = Detail,
        AppDebug         = Detail,
        DebugInfo        = Detail,
        DebugAddInfo     = Detail,
        EnterLeaveMethod = Detail,
        InnerException   = Detail,
        Verbose          = SuperDetail,
        SmallData        = SuperDetail,
        AllMessages      = SuperDetail
    }
}
