/*
 * Styled, identifiable HTML input control whose value is an untyped object.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Interfaces
{
	public interface IInputHtmlControl : IStylizedHtmlControl, IHtmlControl, IIdentifiableHtmlControl
	{
		object Value { get; set; }
	}
}
