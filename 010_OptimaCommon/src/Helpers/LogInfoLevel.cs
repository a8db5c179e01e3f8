using System;

namespace Optima.Common.Helpers
{
    /// <summary>
    /// Levels rise from None, 0, to SuperDetail, 3, so a threshold can be checked with &gt;=.
    /// </summary>
    [Serializable]
    public enum LogInfoLevel
    {
        None        = 0,
        General     = 1,
        Detail      = 2,
        SuperDetail = 3
    }
}
