namespace Optima.Common.View.Alerts
{
    /// <summary>
    /// Callback, do którego zostanie wysłane zdarzenie kliknięcia na wywołany alert.
    /// </summary>
    public delegate void HtmlAlertClickEventHandler(object sender, HtmlAlertClickEventArgs args);
}
