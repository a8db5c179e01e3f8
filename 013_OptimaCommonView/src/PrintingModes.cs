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
        View = 2,
        // the names the 014 forms use: printouts over the data, printing the view (control), no printing
        Print = Data,
        Standard = Data,
        Preview = View,
        CurrentView = View,
        Control = View,
        PrintableControl = View,
        PrintNone = None,
        Disabled = None,
        DoNotSupport = None
    }
}
