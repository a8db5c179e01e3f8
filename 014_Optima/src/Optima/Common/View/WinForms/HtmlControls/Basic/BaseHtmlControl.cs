/*
 * Root of the HTML control types; each subclass supplies its markup through Html.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
    public abstract class BaseHtmlControl : Interfaces.IHtmlControl
    {
        public abstract string Html { get; }
    }
}
