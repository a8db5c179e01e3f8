namespace Optima.Common.View.Alerts
{
    /// <summary>
    /// Określa nasilenie alertu
    /// </summary>
    public enum AlertSeverity
    {
        /// <summary>
        /// Success is 0, so default(AlertSeverity) is Success, not Info.
        /// </summary>
        Success,
        Warning,
        Error,
        Info
    }
}
