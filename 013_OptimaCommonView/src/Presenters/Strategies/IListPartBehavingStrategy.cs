/*
 * Strategy supplying one part of a provider list's behaviour: a custom filter expression, add and
 * edit handling, and after-add, after-edit and after-delete callbacks. It also provides factory
 * methods for the data provider and the row deleting strategy.
 */
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.Presenters.Strategies {
	public interface IListPartBehavingStrategy {
		string CustomFilterExpression { get; }
		void AddNewItem(ProviderListItemAddingEventArgs e);
		void EditItem(ProviderListItemEditingEventArgs e);
		void OnItemAdded(ProviderListItemAddedEventArgs e);
		void OnItemEdited(ProviderListItemEditedEventArgs e);
		void OnItemsDeleted(object[] keys);
		IListDataProvider CreateDataProvider();
        IRowDeletingStrategy CreateDeletingStrategy();
	}
}
