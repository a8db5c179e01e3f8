/*
 * Rows come back as DataRow, either the current one or one found by key; SetAddedItem and
 * SetCurrentItem take a key and return bool, and the other members add, edit, clone or move to the
 * last item.
 */
using System.Data;

namespace Optima.Common.View
{
	/// <summary>
	/// Bazowy interfejs dla list opartych o providera danych
	/// </summary>
	public interface IProviderListViewBase : IListView, IProceduralView, IInitialableView, ISupportLogView, ICreationalView, IModificationDisable
	{
		DataRow CurrentRow { get; }
		DataRow GetRow(object key);
		string ActiveListFilterExpression { get; }
		bool SetAddedItem(object itemKey);
		bool SetCurrentItem(object itemKey);
		void AddNewItem();
		void EditCurrentItem();
		void EditItem(object item);
		void CloneCurrentItem();
		void OnActiveFilterChanged();
		void MoveLastItem();
	}
}
