using System;

namespace Optima.Common.Logic.Log
{
    /// <summary>
    /// None is 0x01, not 0, so it is a real bit. Default = 0x02|0x04|0x08 = 0x0E.
    /// </summary>
    [Flags]
    public enum OpenProgressOptions
    {
        None = 0x01,
        DialogMode = 0x02,
        AllowUserStop = 0x04,
        AutoShowOverview = 0x08,
        /// <summary>
        /// The value is 0x10|0x08 = 0x18. Setting it also sets AutoShowOverview, so flag tests for
        /// AutoShowOverview are true.
        /// </summary>
        ForceShowOverwiew = 0x10 | AutoShowOverview,
        Default = DialogMode | AllowUserStop | AutoShowOverview,
        // Names the view layer's LogManager (013) uses. OverviewOK is the 0x10 bit that ForceShowOverwiew adds:
        // the overview opens even when the log holds no error or warning.
        Modal = DialogMode,
        Stoppable = AllowUserStop,
        WithOverview = AutoShowOverview,
        OverviewOK = 0x10,
        LogProgressOpenModal = DialogMode | AllowUserStop | ForceShowOverwiew,
        LogProgressOpenModalNoOverviewOnSuccess = Default,
        // The name 014's UserColumnsSettingsView uses: a modal progress closes by itself when its job ends (LogManager.OpenProgress).
        AutoClose = DialogMode
    }
}
