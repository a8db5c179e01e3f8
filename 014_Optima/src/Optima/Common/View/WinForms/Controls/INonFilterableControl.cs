// INonFilterableControl: declared nowhere in the first commit; OpFilterPanel skips the controls that carry it
// when it gathers filter values (OpGridSearchSupportControl does).
namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Marks a control a filter panel does not read as a filter condition.
	/// </summary>
	public interface INonFilterableControl
	{
	}
}
