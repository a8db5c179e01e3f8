using System;

namespace Optima.Common.View
{
    [Flags]
    public enum PrintingModes
    {
        /// <summary>
        /// Flags; Data | View means both printing modes.
        /// </summary>
        None = 0,
        Data = 1,
        View = 2
    }
}
