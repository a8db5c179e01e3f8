/*
 * Closes the generic list item strategy over the COM list view and presenter, using the same COM
 * add, edit and delete argument types for both sets of type parameters. The two constructors only
 * forward to the base: one takes the parent form directly and one takes a delegate that supplies
 * it. The overrides are the factories the base uses to build the adding and editing arguments.
 * Each stamps its arguments with the base's current add or edit mode and its EditInPlaceHelper.
 */
#region Using

using System;
using CDNBase;
using Optima.Common.Logic;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Controls;
#endregion

namespace Optima.Common.View.WinForms.Strategies
{
    /// <summary>
    /// Type arguments follow the base order: view, presenter, then the added, edited, deleted,
    /// adding and editing argument types, listed twice.
    /// </summary>
    public class ComListViewItemManipulationStrategy : ComListViewItemManipulationStrategyBase<
                                                                IComListView,
                                                                IComListPresenter,
                                                                ComListItemAddedEventArgs,
                                                                ComListItemEditedEventArgs,
                                                                ComListItemsDeletedEventArgs,
                                                                ComListItemAddingEventArgs,
                                                                ComListItemEditingEventArgs,
                                                                ComListItemAddedEventArgs,
                                                                ComListItemEditedEventArgs,
                                                                ComListItemsDeletedEventArgs,
                                                                ComListItemAddingEventArgs,
                                                                ComListItemEditingEventArgs>
    {
        #region Constructor

        /// <summary>
        /// Takes the parent form as an instance; all other collaborators go unchanged to the base.
        /// </summary>
        public ComListViewItemManipulationStrategy(OpForm parent,
                                                   ViewContext context,
                                                   IComListPresenter presenter,
                                                   GetEditViewDelegate editViewDelegate,
                                                   ItemDeletingAssuranceStrategy deletingAssurenceStrategy,
                                                   GetAddModeDelegate addModeDelegate,
                                                   GetEditModeDelegate editModeDelegate)
            : base(parent, context, presenter, editViewDelegate, deletingAssurenceStrategy, addModeDelegate, editModeDelegate)
        { }

        /// <summary>
        /// Same as the first constructor, but the parent form comes from a delegate, which is
        /// handed unchanged to the base.
        /// </summary>
        public ComListViewItemManipulationStrategy(Func<OpForm> parentDelegate,
                                                   ViewContext context,
                                                   IComListPresenter presenter,
                                                   GetEditViewDelegate editViewDelegate,
                                                   ItemDeletingAssuranceStrategy deletingAssurenceStrategy,
                                                   GetAddModeDelegate addModeDelegate,
                                                   GetEditModeDelegate editModeDelegate)
            : base(parentDelegate, context, presenter, editViewDelegate, deletingAssurenceStrategy, addModeDelegate, editModeDelegate)
        { }

        #endregion

        /// <summary>
        /// The parameter argument is passed on in the arguments object. The add
        /// mode is read from CurrentAddMode when the arguments are built.
        /// </summary>
        protected override ComListItemAddingEventArgs CreateItemAddingEventArgs(AddCause cause, object item, OpEditForm form,
                                                                                object parameter, bool addingSerial)
        {
            return new ComListItemAddingEventArgs(form, cause, CurrentAddMode, item, EditInPlaceHelper, parameter, addingSerial);
        }


        /// <summary>
        /// The edit mode is read from CurrentEditMode when the arguments are built. The form, cause
        /// and item are passed through as given, together with the base's EditInPlaceHelper.
        /// </summary>
        protected override ComListItemEditingEventArgs CreateItemEditingEventArgs(EditCause cause, object item, OpEditForm form)
        {
            return new ComListItemEditingEventArgs(form, cause, CurrentEditMode, item, EditInPlaceHelper);
        }

    }
}
