/*
 * Control with no markup, for places that require a control but should render nothing.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
    public class EmptyHtmlControl : Interfaces.IHtmlControl
    {
        public string Html => string.Empty;
    }
}
