/*
 * Declares the operations a list presenter over a data provider offers, and the events it raises
 * once an item is added, edited or deleted, or once the item count changes.
 */
using System;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.Presenters {
	/// <summary>
	/// Prezenter listy opartej na dostawcy danych (IListDataProvider): dodawanie, klonowanie, edycja i usuwanie pozycji.
	/// </summary>
	public interface IProviderListPresenter : IListPresenterBase<ProviderListItemAddedEventArgs, ProviderListItemEditedEventArgs, ProviderListItemsDeletedEventArgs, ProviderListItemAddingEventArgs, ProviderListItemEditingEventArgs> {
		event EventHandler<ProviderListItemAddedEventArgs> ItemAdded;
		event EventHandler<ProviderListItemEditedEventArgs> ItemEdited;
		event EventHandler<ProviderListItemsDeletedEventArgs> ItemsDeleted;
		event EventHandler<ItemCountChangedEventArgs> ItemCountChanged;

		void AddNew(ProviderListItemAddingEventArgs e);
		void Clone(ProviderListItemAddingEventArgs e);
		void Edit(ProviderListItemEditingEventArgs e);
		/// <summary>
		/// Deletion works on keys, not items; GetItemKey is the member here that maps an item to
		/// such a key.
		/// </summary>
		void Delete(object[] keys, bool log);

		DeleteManyItems AllowDeleteManyItems { get; }
		object GetItemKey(object item);
		void Search();
	}
}
