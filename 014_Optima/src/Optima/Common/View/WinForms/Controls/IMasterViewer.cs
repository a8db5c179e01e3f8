/*
 * List viewer that owns detail views and can refresh them.
 */
namespace Optima.Common.View.WinForms.Controls
{
	public interface IMasterViewer : IListDataViewer, IDataViewer
	{
		int RelationCount { get; }

		IDetailViewer[] DetailViews { get; }

		void RefreshDetails();
	}
}
