namespace Optima.Common.Logic.Log
{
    /// <summary>
    /// When the progress log's overview opens (OperatorParam.RaportProgressLoga, cast; read by 013's LogManager):
    /// Automatic (the default: on errors/warnings, by the detail level) or Always. Written from its callers.
    /// </summary>
    public enum ReportState
    {
        Automatic = 0,
        Always = 1
    }
}
