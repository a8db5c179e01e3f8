/*
 * HTML list kinds: ordered, unordered, or a plain div.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
	public enum HtmlListType
	{
		Ordered, Unordered, Div
	}
}
