/*
 * Editable COM sublist contract. Before-add, adding, editing and deleting events come with
 * matching added, edited, deleted and cancelled events, and the On methods take the same argument
 * types as those events. It also adds auto-numeration and modification-disable settings, a parent
 * view, select-all helpers, a presenter hook, and events for a custom edit-view id and a custom
 * delete description.
 */
using System;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View
{
    public interface IComSublistView : IComListView, IModificationDisable, IAutoNumerationView
    {
        event EventHandler<ComSublistBeforeItemAddingEventArgs> BeforeItemAdding;
        event EventHandler<ComSublistItemAddingEventArgs> ItemAdding;
        event EventHandler<ComSublistItemEditingEventArgs> ItemEditing;
        event EventHandler<ComSublistItemsDeletingEventArgs> ItemsDeleting;
        event EventHandler<ComSublistItemAddedEventArgs> ItemAdded;
        /// <summary>
        /// The cancelled events reuse the adding and editing argument types, so a handler receives
        /// the same kind of args that the matching start event used.
        /// </summary>
        event EventHandler<ComSublistItemAddingEventArgs> ItemAddingCancelled;
        void OnItemAddingCancelled(ComSublistItemAddingEventArgs e);

        event EventHandler<ComSublistItemEditedEventArgs> ItemEdited;
        event EventHandler<ComSublistItemEditingEventArgs> ItemEditingCancelled;
        event EventHandler<ComSublistItemsDeletedEventArgs> ItemsDeleted;

        event EventHandler<GetEditViewIdEventArgs> CustomEditViewId;

        event EventHandler<ComListItemDeleteDescriptionEventArgs> CustomDeleteDescription;

        IView ParentView { get; }
        
        bool ManageCollectionState { get; set; }
        
        SearchStatePropertyMode SearchStatePropertyInAllInterfaces { set; get; }

        String DeleteDecriptionFieldName { get; }
        
        Object GetCollectionItem(Object item);

        void AttachPresenter(IComListPresenter presenter);

        void OnItemAdded(ComSublistItemAddedEventArgs e);
        void OnItemEdited(ComSublistItemEditedEventArgs e);
        void OnItemEditingCancelled(ComSublistItemEditingEventArgs e);
        void OnItemsDeleted(ComSublistItemsDeletedEventArgs e);

        void SelectAll();
        void UnselectAll();

        void SetCurrentDataSourceItem(Object item); 
        void MoveLastItem();

    }
}
