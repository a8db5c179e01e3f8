using Optima.Common.View.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System;

using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using ListControlEditItemArgs = Priteno.Common.View.WinForms.Controls.ListControlEditItemArgs;
using ListControlItemAcceptedEventArgs = Priteno.Common.View.WinForms.Controls.ListControlItemAcceptedEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Contract for list controls. Add, edit, clone and delete are requested through events, so the
	/// host does the actual data change.
	/// </summary>
	public interface IListControl : IReadOnlySupport
	{
		/// <summary>
		/// Event that occurs when list item has been accepted.
		/// </summary>
		event EventHandler<ListControlItemAcceptedEventArgs> ItemAccepted;

		/// <summary>
		/// Event that occurs when item has been selected and never release on mouse down event.
		/// </summary>
		event EventHandler ItemSelected;

		/// <summary>
		/// Raised when the set of selected items changes, apart from the current-item change.
		/// </summary>
		event EventHandler<ListControlMultiSelectionChangedEventArgs> MultiSelectionChanged;

		/// <summary>
		/// Event that occurs when user interface activated add functionality.
		/// </summary>
		event EventHandler<ListControlAddNewItemArgs> AddNewItem;

		event EventHandler<ListControlAddSerialArgs> AddSerial;

		/// <summary>
		/// Event that occurs when user interface activated edit functionality.
		/// </summary>
		event EventHandler<ListControlEditItemArgs> EditItem;

		/// <summary>
		/// Event that occurs when user interface activated clone functionality.
		/// </summary>
		event EventHandler<ListControlCloneItemArgs> CloneItem;

		/// <summary>
		/// Event that occurs when user interface activated delete functionality.
		/// </summary>
		event EventHandler DeleteSelectedItems;

		/// <summary>
		/// Event that occurs when control lazy loads data.
		/// </summary>
		event EventHandler LoadData;

		/// <summary>
		/// Raised after the data source has been reloaded, in contrast to DataRefreshed, which
		/// follows a refresh of existing data.
		/// </summary>
		event EventHandler DataReloaded;

		event EventHandler DataRefreshed;

		/// <summary>
		/// Raised before the context menu opens, so handlers can change its items.
		/// </summary>
		event EventHandler<Infrastructure.MenuEventArgs> BeforePopupMenu;

		event EventHandler AfterRestoreLayout;

		/// <summary>
		/// True when the list has no items. Check it or HasCurrentItem before reading CurrentItem.
		/// </summary>
		bool IsEmpty { get; }

		int ItemCount { get; }

		object DataSource { get; set; }

		object CurrentItem { get; }

		bool HasCurrentItem { get; }

		/// <summary>
		/// When cyclic is true, moving past the last item wraps to the first; otherwise the end is
		/// reported, not wrapped.
		/// </summary>
		object NextItem(bool cyclic);

		/// <summary>
		/// setAsCurrent controls whether the found item also becomes the current item or is only
		/// returned.
		/// </summary>
		object NextItem(bool cyclic, bool setAsCurrent);

		object PreviousItem(bool cyclic);

		object PreviousItem(bool cyclic, bool setAsCurrent);

		/// <summary>
		/// Count of items on the current level, which can be smaller than ItemCount in grouped or
		/// hierarchical lists.
		/// </summary>
		int LevelItemCount { get; }

		object CurrentKey { get; }

		bool AddingEnabled { get; set; }

		bool AddingSerialEnabled { get; set; }

		bool EditingEnabled { get; set; }

		bool PreviewEnabled { get; set; }

		bool CloningEnabled { get; set; }

		bool DeletingEnabled { get; set; }

		bool SelectionEnabled { get; set; }

		bool MultiSelectionEnabled { get; set; }

		bool HasSelectedItems { get; }

		int SelectedItemCount { get; }

		string[] SortingExpressions { get; }

		object[] GetSelectedItems();

		object[] GetSelectedItems(bool sort);

		/// <summary>
		/// Returns the selection, or the current item when nothing is selected, so commands can act
		/// on either.
		/// </summary>
		object[] GetSelectedOrCurrent();

		/// <summary>
		/// Returns false when no item has the given key.
		/// </summary>
		bool SetAddedItemByKey(object key);

		void SetAddedItemByIndex(int index);

		bool SetCurrentItemByKey(object key);

		/// <summary>
		/// The index refers to the data source, not to the visible sorted or filtered position.
		/// </summary>
		void SetCurrentItemByIndex(int dataSourceIndex);

		void SelectAll();

		void UnselectAll();

		void AddItemsToSelection(object[] items);

		void RemoveItemsFromSelection(object[] items);

		void Select();

		/// <summary>
		/// Binds lazily: the delegate is called only when data is first needed, not at binding
		/// time.
		/// </summary>
		void LazyBind(LoadDataSourceDelegate loadDataSource);

		/// <summary>
		/// afterDataLoaded runs once the delegate's data has been loaded.
		/// </summary>
		void LazyBind(LoadDataSourceDelegate loadDataSource, Action afterDataLoaded);

		/// <summary>
		/// Refreshes and shows the changes in current data source.
		/// </summary>
		void RefreshData();

		void RefreshData(bool keepSelection);

		void ReloadDataSource();

		/// <summary>
		/// Lets a reload keep the current position and the selection. Both are lost when these are
		/// false.
		/// </summary>
		void ReloadDataSource(bool keepPosition, bool keepSelection);

		object GetItem(object key);
		
		void MoveFirstItem();
		
		void MoveLastItem();
	}
}
