using System.Windows.Forms;

namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Control służy do wyświetlania elementów html
    /// EN:An element used to display HTML contents.
    /// </summary>
    public class OpWebBrowser : WebBrowser
    {

        #region Ctor

        public OpWebBrowser()
        {
            // Turns off the built-in browser context menu, so right-clicking the displayed HTML
            // shows no menu.
            IsWebBrowserContextMenuEnabled = false;
            // Handler is attached here but its body is empty, so navigation currently goes ahead
            // as usual.
            Navigating += OpWebBrowser_Navigating;
        }


        #endregion

        #region Events

        private void OpWebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
        }

        #endregion

        #region Methods


        /// <summary>
        /// Method of loading browser content from HTML code
        /// EN:Method of loading browser content from HTML code
        /// </summary>
        /// <param name="html">HTML string</param>
        public void DisplayHtml(string html)
        {
            // Assigning DocumentText loads the page asynchronously, so the document may not be
            // ready right after this returns.
            DocumentText = html;
        }
        #endregion
    }
}
