/*
 * Generic list presenter contract on top of IListPresenterBase. Each type parameter fixes the
 * event-args class for one operation and is constrained to its matching Basic base class. Derived
 * presenters such as IComListPresenter therefore get typed added, edited and deleted events and
 * typed AddNew and Edit calls.
 */
using System;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.Presenters {
	public interface IListPresenterBase<TItemAddedEventArgs, TItemEditedEventArgs, TItemsDeletedEventArgs, TItemAddingEventArgs, TItemEditingEventArgs> : IListPresenterBase
		where TItemAddedEventArgs : BasicListItemAddedEventArgs
		where TItemEditedEventArgs : BasicListItemEditedEventArgs
		where TItemsDeletedEventArgs : BasicListItemsDeletedEventArgs
		where TItemAddingEventArgs : BasicListItemAddingEventArgs
		where TItemEditingEventArgs : BasicListItemEditingEventArgs {
		event EventHandler<TItemAddedEventArgs> ItemAdded;
		event EventHandler<TItemEditedEventArgs> ItemEdited;
		event EventHandler<TItemsDeletedEventArgs> ItemsDeleted;
		/// <summary>
		/// ItemCountChanged uses the fixed ItemCountChangedEventArgs, not a type parameter.
		/// </summary>
		event EventHandler<ItemCountChangedEventArgs> ItemCountChanged;

		void AddNew(TItemAddingEventArgs e);
		void Edit(TItemEditingEventArgs e);
		/// <summary>
		/// Delete takes items as an object array with a log flag, not a typed args object.
		/// </summary>
		void Delete(object[] items, bool log);

		DeleteManyItems AllowDeleteManyItems { get; }
	}
}
