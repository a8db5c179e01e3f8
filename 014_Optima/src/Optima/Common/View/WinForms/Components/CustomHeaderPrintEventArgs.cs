/*
 * Event data with one header text that handlers can read and replace; it starts as an empty
 * string, not null.
 */
using System;

namespace Optima.Common.View.WinForms.Components
{
    public class CustomHeaderPrintEventArgs : EventArgs
    {
        private string customHeaderText;

        public string CustomHeaderText
        {
            set { customHeaderText = value; }
            get { return customHeaderText; }
        }

        public CustomHeaderPrintEventArgs()
        {
            customHeaderText = string.Empty;
        }
    }
}
