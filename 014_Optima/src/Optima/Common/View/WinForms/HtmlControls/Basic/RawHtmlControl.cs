/*
 * Passes a given HTML string through unchanged, for markup that no other control builds.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
    public class RawHtmlControl : Interfaces.IHtmlControl
    {
        private readonly string html;

        public RawHtmlControl(string html)
        {
            this.html = html;
        }

        public string Html => html;
    }
}
