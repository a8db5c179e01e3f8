/*
 * Checked list that deselects or reselects an item by id, or deselects all items.
 */
namespace Optima.Common.View.Common
{
	public interface ICheckedListView
	{
		void DeselectItem(object id);
		void DeselectAllItems();
		void ReselectItem(object id);
	}
}
