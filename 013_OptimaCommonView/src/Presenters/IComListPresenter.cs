/*
 * List presenter contract that fixes the generic list presenter to the ComList event-argument
 * types and adds cloning with the same adding args. Beyond the inherited add, edit and delete, it
 * offers cancel paths for pending adds and edits. It also maps items and indexes between data
 * source and collection, reloads, registers sub-edit views, and saves or resets.
 */
using System;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.Presenters.Strategies;

namespace Optima.Common.View.Presenters {
	public interface IComListPresenter : IListPresenterBase<ComListItemAddedEventArgs, ComListItemEditedEventArgs, ComListItemsDeletedEventArgs, ComListItemAddingEventArgs, ComListItemEditingEventArgs>, ICloneListPresenterBase<ComListItemAddingEventArgs> {
		event EventHandler<ComListItemEditingEventArgs> ItemEditingCancelled;
		event EventHandler<ComListItemDeleteDescriptionEventArgs> CustomDeleteDescription;

		IRowDeletingStrategy DeletingStrategy { get; }
		bool ManageCollectionState { get; set; }
		SearchStatePropertyMode SearchStatePropertyInAllInterfaces { get; set; }
		bool CustomClone { get; set; }
		string FilterExpression { get; set; }

		/// <summary>
		/// CancelAddNew and CancelEdit take the same args types as AddNew and Edit.
		/// </summary>
		void CancelAddNew(ComListItemAddingEventArgs e);
		void CancelEdit(ComListItemEditingEventArgs e);

		object GetCollectionItem(object item);
		/// <summary>
		/// Two separate index lookups, one against the data source and one against the collection,
		/// so callers must pick the one matching where the index is used.
		/// </summary>
		int GetDataSourceItemIndex(object item);
		int GetCollectionItemIndex(object item);

		void RefreshData();
		void ReloadDataSource();
		/// <summary>
		/// The overload chooses whether current position and selection are kept across the reload.
		/// </summary>
		void ReloadDataSource(bool keepPosition, bool keepSelection);

		void RegisterSubEditView(IChangeableSessionView sessionView);
		/// <summary>
		/// The overload adds a ComListSubEditMode; the shorter form leaves the mode to the
		/// implementer.
		/// </summary>
		void RegisterSubEditView(IChangeableSessionView sessionView, ComListSubEditMode comListSubEditMode);

		void OnAddingStarted(ComListItemAddingEventArgs e);
		void OnEditingStarted(ComListItemEditingEventArgs e);

		void Save();
		void Reset();
		void OnCollectionChanged();
	}
}
