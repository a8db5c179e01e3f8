using System;
using DevExpress.Utils.Html;

namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Udostępnia informacje o zdarzeniu otwierania linku.
    /// </summary>
    public class HtmlContentControlLinkOpeningEventArgs : EventArgs
    {
        private readonly DxHtmlElement linkHtmlElement;
        private string url;
        /// <summary>
        /// Starts as false, so the default opening runs unless a handler sets Cancel.
        /// </summary>
        private bool cancel;

        /// <summary>
        /// Only the element is fixed. A handler may still replace Url or set Cancel after
        /// construction.
        /// </summary>
        public HtmlContentControlLinkOpeningEventArgs(DxHtmlElement linkHtmlElement, string url)
        {
            this.linkHtmlElement = linkHtmlElement;
            // No check is made here, so a null or empty URL is stored as given.
            Url = url;
        }

        /// <summary>
        /// Gets a link HTML element.
        /// </summary>
        /// <value>A DxHtmlElement object.</value>
        public DxHtmlElement LinkHtmlElement
        {
            get { return linkHtmlElement; }
        }

        /// <summary>
        /// Gets or sets a URL for a link.
        /// </summary>
        /// <value>A line, a URL.</value>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// Gets or sets whether to suppress the default link opening or not.
        /// </summary>
        /// <value>true if suppress the opening, otherwise false. By default, false.</value>
        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }
    }
}
