/*
 * HTML control that carries a settable Id used as its element identifier.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Interfaces
{
	public interface IIdentifiableHtmlControl : IHtmlControl
	{
		string Id { get; set; }
	}
}
