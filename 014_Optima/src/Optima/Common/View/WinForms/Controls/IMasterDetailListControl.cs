/*
 * List control that also reports its active view, whether the details view has focus, and the
 * current master item.
 */
namespace Optima.Common.View.WinForms.Controls
{
	public interface IMasterDetailListControl : IListControl, IReadOnlySupport
	{
		string CurrentViewName { get; }

		bool IsDetailsViewFocused { get; }

		object GetCurrentMasterItem();
	}
}
