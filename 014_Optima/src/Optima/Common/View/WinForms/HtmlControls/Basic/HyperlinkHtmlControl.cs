/*
 * Renders an anchor with the given URL and text plus the style attributes.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
	public class HyperlinkHtmlControl : BaseStylizedHtmlControl 
	{
        private string url;
        private string text;
        public HyperlinkHtmlControl(string url, string text)
        {
            this.url = url;
            this.text = text;
        }

        /// <summary>
        /// The URL stays null here, and string concatenation renders that as href="".
        /// </summary>
        public HyperlinkHtmlControl(string text)
        {
            this.text = text;
        }

        public override string Html 
        { 
            get
            {
                return "<a href=\"" + url + "\" "+ StyleAttributes + ">" + text +"</a>";
            }
        }
    }
}
