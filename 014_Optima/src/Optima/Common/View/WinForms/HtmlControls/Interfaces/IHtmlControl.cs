/*
 * Base HTML control contract: every implementer exposes its markup through Html.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Interfaces
{
	public interface IHtmlControl
	{
		string Html { get; }
	}
}
