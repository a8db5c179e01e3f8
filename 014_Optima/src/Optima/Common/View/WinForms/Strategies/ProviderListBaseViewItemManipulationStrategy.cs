/*
 * Specialises the base item-manipulation strategy for provider-backed lists by fixing every event
 * argument type, on the view side and the presenter side alike, to the matching ProviderList
 * class. Its real work is building the adding and editing argument objects, in which the item
 * travels as a DataRow. The clone and check overrides only forward to the base implementation. The
 * two constructors differ only in whether the parent form is given directly or through a delegate.
 */
using System.Data;
using Optima.Common.View.Presenters.ListEventArgs;


namespace Optima.Common.View.WinForms.Strategies
{
    /// <summary>
    /// Provider based list strategy
    /// </summary>
    public abstract class ProviderListBaseViewItemManipulationStrategy<TListView, TListPresenter>
        : BaseViewItemManipulationStrategy<TListView, TListPresenter, ProviderListItemAddedEventArgs, ProviderListItemEditedEventArgs, ProviderListItemsDeletedEventArgs, ProviderListItemAddingEventArgs, ProviderListItemEditingEventArgs, ProviderListItemAddedEventArgs, ProviderListItemEditedEventArgs, ProviderListItemsDeletedEventArgs, ProviderListItemAddingEventArgs, ProviderListItemEditingEventArgs>
        where TListView : class, IProviderListViewBase
        where TListPresenter : class, Optima.Common.View.Presenters.IProviderListPresenter
    {
        #region Constructors
        /// <summary>
        /// Passes the fixed parent form and all other arguments to the base unchanged.
        /// </summary>
        protected ProviderListBaseViewItemManipulationStrategy(OpForm parent, ViewContext context, TListPresenter presenter, GetEditViewDelegate editViewDelegate,
                                                              ItemDeletingAssuranceStrategy deletingAssurenceStrategy, GetAddModeDelegate addModeDelegate, GetEditModeDelegate editModeDelegate)
            : base(parent, context, presenter, editViewDelegate, deletingAssurenceStrategy, addModeDelegate, editModeDelegate) { }
        /// <summary>
        /// Passes the parent-form delegate and all other arguments to the base unchanged.
        /// </summary>
        protected ProviderListBaseViewItemManipulationStrategy(System.Func<OpForm> parentDelegate, ViewContext context, TListPresenter presenter, GetEditViewDelegate editViewDelegate,
                                                              ItemDeletingAssuranceStrategy deletingAssurenceStrategy, GetAddModeDelegate addModeDelegate, GetEditModeDelegate editModeDelegate)
            : base(parentDelegate, context, presenter, editViewDelegate, deletingAssurenceStrategy, addModeDelegate, editModeDelegate) { }
        #endregion

        #region BaseViewItemManipulationStrategy implementation
        /// <summary>
        /// Returns the base result as it is, with no conversion to DataRow here.
        /// </summary>
        protected override object GetItemToClone()
        {
            var item = base.GetItemToClone();
            return item;
        }

        /// <summary>
        /// The add mode stored in the args is CurrentAddMode as read at the moment the args are
        /// created.
        /// </summary>
        protected override ProviderListItemAddingEventArgs CreateItemAddingEventArgs(AddCause cause, object item, OpEditForm form, object parameter, bool addingSerial)
        {
            // The item is passed on as a DataRow. Any item of another type arrives in the
            // arguments as null. The parameter is passed on.
            return new ProviderListItemAddingEventArgs(form, cause, CurrentAddMode, item as DataRow, addingSerial) { Parameter = parameter };
        }

        /// <summary>
        /// Only forwards to the base check and adds nothing of its own.
        /// </summary>
        protected override void CheckEditedItem(object item)
        {
            base.CheckEditedItem(item);
        }

        /// <summary>
        /// As with adding, an item that is not a DataRow becomes null in the args. The final
        /// argument is false only for EditCause.InPlace and true for every other cause.
        /// </summary>
        protected override ProviderListItemEditingEventArgs CreateItemEditingEventArgs(EditCause cause, object item, OpEditForm form)
        {
            return new ProviderListItemEditingEventArgs(form, cause, CurrentEditMode, item as DataRow, cause != EditCause.InPlace);
        }

        #endregion
    }
}
