/*
 * Policy for deleting several items; IListPresenterBase exposes it as AllowDeleteManyItems.
 */
namespace Optima.Common.View.Presenters
{
	public enum DeleteManyItems
	{
		WhenNotBlocked = 0, 
		Always = 1, 
		Never = 2
	}
}
