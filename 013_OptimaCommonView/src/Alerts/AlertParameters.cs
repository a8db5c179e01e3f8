/*
 * Mutable alert settings: severity, caption and text come from the constructor, while
 * AdditionalInformation and ClickEventHandler stay null until they are set.
 */
namespace Optima.Common.View.Alerts
{
    public class AlertParameters
    {
        public AlertParameters(AlertSeverity severity, string caption, string text)
        {
            Severity = severity;
            Caption = caption;
            Text = text;
        }

        public AlertSeverity Severity { get; set; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public object AdditionalInformation { get; set; }
        public HtmlAlertClickEventHandler ClickEventHandler { get; set; }
    }
}
