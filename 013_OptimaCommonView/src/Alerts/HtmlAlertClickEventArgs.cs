/*
 * Read-only event data for an alert click. It carries the same severity, caption, text and
 * additional information that AlertParameters holds, but no click handler. The constructor fixes
 * all four values, and get-only properties expose them. AdditionalInformation keeps the reference
 * that was passed in.
 */
using System;

namespace Optima.Common.View.Alerts
{
    public class HtmlAlertClickEventArgs : EventArgs
    {
        private readonly AlertSeverity severity;
        private readonly string caption;
        private readonly string text;
        private readonly object additionalInformation;

        public HtmlAlertClickEventArgs(AlertSeverity severity, string caption, string text, object additionalInformation)
        {
            this.severity = severity;
            this.caption = caption;
            this.text = text;
            this.additionalInformation = additionalInformation;
        }

        public AlertSeverity Severity
        {
            get { return severity; }
        }

        public string Caption
        {
            get { return caption; }
        }

        public string Text
        {
            get { return text; }
        }

        public object AdditionalInformation
        {
            get { return additionalInformation; }
        }
    }
}
