/*
 * Adapts the generic list item manipulation base to a sublist view. Each add, edit and delete
 * check first defers to the base logic, then raises a matching event on the IComSublistViewExt
 * view, so handlers can cancel the step or take it over by marking it handled. In form view mode,
 * when no handler has supplied an edit view, the add and edit paths build and initialize the form
 * themselves and dispose it if initialization throws. A separate static class holds one log4net
 * logger for the strategies.
 */
using log4net;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.ListEventArgs;
using System;

namespace ComListViewStrategies
{    
    /// <summary>
    /// Every override here reads View, and both constructors set it, so the view must be supplied
    /// at construction.
    /// </summary>
    internal class ComSublistItemManipulationStrategy : Optima.Common.View.WinForms.Strategies.ComListViewItemManipulationStrategyBase<Optima.Common.View.WinForms.Sublists.IComSublistViewExt, Optima.Common.View.Presenters.IComListPresenter, Optima.Common.View.Presenters.ListEventArgs.ComSublistItemAddedEventArgs, Optima.Common.View.Presenters.ListEventArgs.ComSublistItemEditedEventArgs, Optima.Common.View.Presenters.ListEventArgs.ComSublistItemsDeletedEventArgs, Optima.Common.View.Presenters.ListEventArgs.ComSublistItemAddingEventArgs, Optima.Common.View.Presenters.ListEventArgs.ComSublistItemEditingEventArgs, Optima.Common.View.Presenters.ListEventArgs.ComListItemAddedEventArgs, Optima.Common.View.Presenters.ListEventArgs.ComListItemEditedEventArgs, Optima.Common.View.Presenters.ListEventArgs.ComListItemsDeletedEventArgs, Optima.Common.View.Presenters.ListEventArgs.ComListItemAddingEventArgs, Optima.Common.View.Presenters.ListEventArgs.ComListItemEditingEventArgs>
    {
        internal ComSublistItemManipulationStrategy(Optima.Common.View.WinForms.OpForm form, Optima.Common.View.WinForms.ViewContext viewContext, Optima.Common.View.Presenters.IComListPresenter presenter, Optima.Common.View.WinForms.Strategies.GetEditViewDelegate getEditView, Optima.Common.View.WinForms.Strategies.ItemDeletingAssuranceStrategy deletingAssurance, Optima.Common.View.WinForms.Strategies.GetAddModeDelegate getAddMode, Optima.Common.View.WinForms.Strategies.GetEditModeDelegate getEditMode, Optima.Common.View.WinForms.Sublists.IComSublistViewExt view) : base(form, viewContext, presenter, getEditView, deletingAssurance, getAddMode, getEditMode)
        {
            this.View = view;
        }
        /// <summary>
        /// Same as the constructor above, except that it takes a function returning the form rather
        /// than the form itself.
        /// </summary>
        internal ComSublistItemManipulationStrategy(System.Func<Optima.Common.View.WinForms.OpForm> formProvider, Optima.Common.View.WinForms.ViewContext viewContext, Optima.Common.View.Presenters.IComListPresenter presenter, Optima.Common.View.WinForms.Strategies.GetEditViewDelegate getEditView, Optima.Common.View.WinForms.Strategies.ItemDeletingAssuranceStrategy deletingAssurance, Optima.Common.View.WinForms.Strategies.GetAddModeDelegate getAddMode, Optima.Common.View.WinForms.Strategies.GetEditModeDelegate getEditMode, Optima.Common.View.WinForms.Sublists.IComSublistViewExt view) : base(formProvider, viewContext, presenter, getEditView, deletingAssurance, getAddMode, getEditMode)
        {
            this.View = view;
        }
        protected override bool CheckContinueDelete(object[] items)
        {
            // The view event is raised only if the base check agrees. For example, if the base
            // returns true and a handler sets Handled, the result is false, so the base deletion
            // does not go ahead.
            bool result = base.CheckContinueDelete(items);
            if (result)
            {
                Optima.Common.View.Presenters.ListEventArgs.ComSublistItemsDeletingEventArgs deletingArgs = new Optima.Common.View.Presenters.ListEventArgs.ComSublistItemsDeletingEventArgs(items);
                View.RaiseItemDeleting(deletingArgs);
                result = !deletingArgs.Cancel && !deletingArgs.Handled;
            }

            return result;
        }
        protected override Optima.Common.View.Presenters.ListEventArgs.ComSublistItemAddingEventArgs CreateItemAddingEventArgs(Optima.Common.View.Presenters.ListEventArgs.AddCause addCause, object item, Optima.Common.View.WinForms.OpEditForm editForm, object context, bool option)
        {
            return new Optima.Common.View.Presenters.ListEventArgs.ComSublistItemAddingEventArgs(editForm, item, addCause, this.CurrentAddMode, this.EditInPlaceHelper, context, option);
        }
        protected override bool CanAdd(object item, bool option, object context)
        {
            if (base.CanAdd(item, option, context))
            {
                // Only the item and option reach the handlers here, not the context. Any handler
                // that sets Cancel vetoes the add.
                Optima.Common.View.Presenters.ListEventArgs.ComSublistBeforeItemAddingEventArgs beforeAddingArgs = new Optima.Common.View.Presenters.ListEventArgs.ComSublistBeforeItemAddingEventArgs(item, option);
                View.RaiseBeforeItemAdding(beforeAddingArgs);
                return !beforeAddingArgs.Cancel;
            }
            else
            {
                return false;
            }
        }

        protected override bool CheckContinueAdd(Optima.Common.View.Presenters.ListEventArgs.ComSublistItemAddingEventArgs args)
        {
            // The base return value is discarded. The outcome is read from args.Cancel, which the
            // base call may have set.
            base.CheckContinueAdd(args);
            if (!args.Cancel)
            {
                try
                {
                    // If a handler throws, Cancel is forced to true so that the finally block
                    // reports the cancellation before the exception propagates.
                    View.RaiseItemAdding(args);
                }
                catch
                {
                    args.Cancel = true;
                    throw;
                }
                finally
                {
                    if (args.Cancel)
                    {
                        this.OnAddingCancelled(args);
                    }
                }
            }

            // A handled add returns false as well, because the handler has done the work and the
            // base must not add the item again.
            return !args.Cancel && !args.Handled;
        }

        protected override Optima.Common.View.WinForms.OpEditForm OnAddingStarting(Optima.Common.View.Presenters.ListEventArgs.ComSublistItemAddingEventArgs args, object item, object context, Optima.Common.View.WinForms.OpEditForm form)
        {
            // Forms are created only in FormView mode. In any other mode the incoming form is
            // passed to the base unchanged.
            if (args.AddMode == Optima.Common.View.ListAddMode.FormView)
            {
                if (args.EditView == null)
                {
                    // The new form is stored both in args.EditView and in the local variable. Add
                    // mode has no edit cause, so the add cause is taken from args.
                    args.EditView = form = this.CreateForm(Optima.Common.View.EditMode.Add, default(Optima.Common.View.Presenters.ListEventArgs.EditCause?), args.AddCause, item);
                    try
                    {
                        this.OnFormAddingInit(form, args.AddingSerial, context);
                    }
                    catch
                    {
                        // Initialization failed, so the form created just above is disposed before
                        // the exception is rethrown.
                        if (form != null)
                        {
                            form.Dispose();
                        }

                        throw;
                    }
                }
                else
                {
                    // A handler-supplied view that is not an OpEditForm leaves the incoming form
                    // in place.
                    form = args.EditView as Optima.Common.View.WinForms.OpEditForm ?? form;
                }
            }

            return base.OnAddingStarting(args, item, context, form);
        }

        protected override Optima.Common.View.Presenters.ListEventArgs.ComSublistItemEditingEventArgs CreateItemEditingEventArgs(Optima.Common.View.Presenters.ListEventArgs.EditCause editCause, object item, Optima.Common.View.WinForms.OpEditForm editForm)
        {
            return new Optima.Common.View.Presenters.ListEventArgs.ComSublistItemEditingEventArgs(editForm, item, editCause, this.CurrentEditMode, this.EditInPlaceHelper);
        }
        protected override bool CheckContinueEdit(Optima.Common.View.Presenters.ListEventArgs.ComSublistItemEditingEventArgs args)
        {
            // As with adding, only args.Cancel decides here, and the base return value is ignored.
            base.CheckContinueEdit(args);
            if (!args.Cancel)
            {
                try
                {
                    // A throwing handler marks the edit cancelled, so OnEditingCancelled runs in
                    // the finally block before the rethrow.
                    View.RaiseItemEditing(args);
                }
                catch
                {
                    args.Cancel = true;
                    throw;
                }
                finally
                {
                    if (args.Cancel)
                    {
                        this.OnEditingCancelled(args);
                    }
                }
            }

            // Both a cancelled edit and a handled edit stop the base edit.
            return !args.Cancel && !args.Handled;
        }

        protected override Optima.Common.View.WinForms.OpEditForm OnEditingStarting(Optima.Common.View.Presenters.ListEventArgs.ComSublistItemEditingEventArgs args, Optima.Common.View.EditMode editMode, object item, Optima.Common.View.WinForms.OpEditForm form)
        {
            // The edit path mirrors the add path, but it checks EditMode and passes the caller's
            // editMode to the form instead of EditMode.Add.
            if (args.EditMode == Optima.Common.View.ListEditMode.FormView)
            {
                if (args.EditView == null)
                {
                    // There is no add cause when editing, so the null AddCause is passed and the
                    // edit cause comes from args.
                    args.EditView = form = this.CreateForm(editMode, args.EditCause, default(Optima.Common.View.Presenters.ListEventArgs.AddCause?), item);
                    try
                    { 
                        // The form is disposed and the exception rethrown if initialization fails,
                        // as in the add path.
                        this.OnFormEditingInit(editMode, form);
                    }
                    catch
                    {
                        if (form != null)
                        {
                            form.Dispose();
                        }

                        throw;
                    }
                }
                else
                {
                    form = args.EditView as Optima.Common.View.WinForms.OpEditForm ?? form;
                }
            }

            return base.OnEditingStarting(args, editMode, item, form);
        }

        /// <summary>
        /// Overridden to return false.
        /// </summary>
        protected override bool DisableEditingOnInit
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Overridden to return true.
        /// </summary>
        protected override bool AllowNoPresenter
        {
            get
            {
                return true;
            }
        }

        protected override bool CanEditInPlace
        {
            get
            {
                // In-place editing needs both the base permission and a list control that is not
                // read-only. A read-only control turns it off even when the base allows it.
                return base.CanEditInPlace && !View.IsListControlReadOnly;
            }
        }
    }
}

namespace Logging
{
    /// <summary>
    /// Holds one logger that is created once by the static constructor and shared through the
    /// readonly Log field.
    /// </summary>
    internal static class StrategyLogger
    {
        internal readonly static log4net.ILog Log;
        static StrategyLogger()
        {
            // The logger is named after the open generic base strategy type, which takes twelve
            // type arguments.
            Log = log4net.LogManager.GetLogger(typeof(Optima.Common.View.WinForms.Strategies.BaseViewItemManipulationStrategy<,,,,,,,,,,,>));
        }
    }
}
