/*
 * HTML control with a settable CSS class list and a hidden flag.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Interfaces
{
	public interface IStylizedHtmlControl : IHtmlControl, IIdentifiableHtmlControl
	{
		string CssClasses { get; set; }
		bool Hidden { get; set; }
	}
}
