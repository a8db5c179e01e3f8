/*
 * Connects the add and edit workflow of the base item-manipulation strategy to a COM list
 * presenter by overriding its start and cancel hooks. When adding or editing starts, the presenter
 * is told first and the base hook runs afterwards. When adding or editing is cancelled, the order
 * is reversed: the base hook runs first and the presenter is told to cancel afterwards. Form-based
 * starts also register the edit view with the presenter, tagged Add or Edit, while in-place starts
 * do not. Every presenter call goes through the NotNull helper on the Presenter property.
 */
using Optima.Common.Helpers;


namespace Optima.Common.View.WinForms.Strategies
{
    /// <summary>
    /// Subclasses fix the twelve type parameters. Each view-side argument type must derive from its
    /// presenter-side counterpart, so the args object a hook receives can be handed on to the
    /// presenter unchanged.
    /// </summary>
    public abstract class ComListViewItemManipulationStrategyBase<TListView, TListPresenter,
        TItemAddedEventArgs, TItemEditedEventArgs, TItemsDeletedEventArgs, TItemAddingEventArgs,
        TItemEditingEventArgs, TPresenterItemAddedEventArgs, TPresenterItemEditedEventArgs,
        TPresenterItemsDeletedEventArgs, TPresenterItemAddingEventArgs, TPresenterItemEditingEventArgs>
            : BaseViewItemManipulationStrategy<TListView, TListPresenter, TItemAddedEventArgs,
            TItemEditedEventArgs, TItemsDeletedEventArgs, TItemAddingEventArgs, TItemEditingEventArgs,
            TPresenterItemAddedEventArgs, TPresenterItemEditedEventArgs, TPresenterItemsDeletedEventArgs,
            TPresenterItemAddingEventArgs, TPresenterItemEditingEventArgs>
            where TListView : class, IComListView
            where TListPresenter : class, Optima.Common.View.Presenters.IListPresenterBase<TPresenterItemAddedEventArgs,
                TPresenterItemEditedEventArgs, TPresenterItemsDeletedEventArgs, TPresenterItemAddingEventArgs,
                TPresenterItemEditingEventArgs>, Optima.Common.View.Presenters.IComListPresenter
            where TItemAddedEventArgs : TPresenterItemAddedEventArgs
            where TItemEditedEventArgs : TPresenterItemEditedEventArgs
            where TItemsDeletedEventArgs : TPresenterItemsDeletedEventArgs
            where TItemAddingEventArgs : TPresenterItemAddingEventArgs
            where TItemEditingEventArgs : TPresenterItemEditingEventArgs
            where TPresenterItemAddedEventArgs : Optima.Common.View.Presenters.ListEventArgs.ComListItemAddedEventArgs
            where TPresenterItemEditedEventArgs : Optima.Common.View.Presenters.ListEventArgs.ComListItemEditedEventArgs
            where TPresenterItemsDeletedEventArgs : Optima.Common.View.Presenters.ListEventArgs.ComListItemsDeletedEventArgs
            where TPresenterItemAddingEventArgs : Optima.Common.View.Presenters.ListEventArgs.ComListItemAddingEventArgs
            where TPresenterItemEditingEventArgs : Optima.Common.View.Presenters.ListEventArgs.ComListItemEditingEventArgs
    {
        #region Constructors
        // Takes a fixed parent form and passes every argument to the base unchanged.
        protected ComListViewItemManipulationStrategyBase(OpForm parent, ViewContext context, TListPresenter presenter, GetEditViewDelegate editViewDelegate,
            ItemDeletingAssuranceStrategy deletingAssurenceStrategy, GetAddModeDelegate addModeDelegate, GetEditModeDelegate editModeDelegate)
            : base(parent, context, presenter, editViewDelegate, deletingAssurenceStrategy, addModeDelegate, editModeDelegate) { }

        // Same as the other constructor, except that a delegate supplies the parent form instead
        // of an instance.
        protected ComListViewItemManipulationStrategyBase(System.Func<OpForm> parentDelegate, ViewContext context, TListPresenter presenter, GetEditViewDelegate editViewDelegate,
            ItemDeletingAssuranceStrategy deletingAssurenceStrategy, GetAddModeDelegate addModeDelegate, GetEditModeDelegate editModeDelegate)
            : base(parentDelegate, context, presenter, editViewDelegate, deletingAssurenceStrategy, addModeDelegate, editModeDelegate) { }
        #endregion


        #region OnFormAddingStarting
        protected override void OnFormAddingStarting(TItemAddingEventArgs args, OpEditForm form, bool addingSerial)
        {
            // The edit view is registered as an Add sub-view before OnAddingStarted is called, so
            // it is already registered when the start is reported.
            Presenter.NotNull((p) => p.RegisterSubEditView(args.EditView, Optima.Common.View.Presenters.ComListSubEditMode.Add));
            Presenter.NotNull((p) => p.OnAddingStarted(args));
            // The base hook runs only after both presenter calls have been made.
            base.OnFormAddingStarting(args, form, addingSerial);
        }
        #endregion


        #region OnInPlaceAddingStarting
        // Unlike the form-based path, this hook receives no form and registers no sub-view. It
        // only reports the start to the presenter.
        protected override void OnInPlaceAddingStarting(TItemAddingEventArgs args)
        {
            Presenter.NotNull((p) => p.OnAddingStarted(args));
            base.OnInPlaceAddingStarting(args);
        }
        #endregion


        #region OnAddingCancelled
        protected override void OnAddingCancelled(TItemAddingEventArgs args)
        {
            // The base cancellation runs first, and then CancelAddNew on the presenter receives
            // the same args.
            base.OnAddingCancelled(args);
            Presenter.NotNull((p) => p.CancelAddNew(args));
        }
        #endregion


        #region OnFormEditStarting
        protected override void OnFormEditStarting(TItemEditingEventArgs args, EditMode mode, OpEditForm form)
        {
            // Mirrors the adding path, but registers the view with the Edit mode instead of Add.
            Presenter.NotNull((p) => p.RegisterSubEditView(args.EditView, Optima.Common.View.Presenters.ComListSubEditMode.Edit));
            Presenter.NotNull((p) => p.OnEditingStarted(args));
            base.OnFormEditStarting(args, mode, form);
        }
        #endregion


        #region OnInPlaceEditingStarting
        // As with in-place adding, only the start notification goes to the presenter.
        protected override void OnInPlaceEditingStarting(TItemEditingEventArgs args)
        {
            Presenter.NotNull((p) => p.OnEditingStarted(args));
            base.OnInPlaceEditingStarting(args);
        }
        #endregion


        #region OnEditingCancelled
        protected override void OnEditingCancelled(TItemEditingEventArgs args)
        {
            // The base cancellation runs first, then CancelEdit on the presenter, in the same
            // order as OnAddingCancelled.
            base.OnEditingCancelled(args);
            Presenter.NotNull((p) => p.CancelEdit(args));
        }
        #endregion
    }
}
