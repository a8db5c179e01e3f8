/*
 * Drives add, clone, edit, preview and delete actions for a WinForms list, routing each through a
 * list presenter and then either a modal edit form or in-place editing on the list control.
 * PerformAdd and PerformEdit follow the same sequence: pick a mode, check permission, create a
 * form (or none for in-place), build event args, let the presenter react or cancel, then show the
 * form modally or start in-place work. The event args of the action in progress are held in
 * fields, so CurrentAddMode and CurrentEditMode reflect any mode the presenter puts on them. Form
 * events chain follow-up work: a saved serial add starts another add, and closing an edit form
 * with a next or previous request edits the neighbouring item. After delete, and when a form is
 * cancelled or its save passes SavedFilter, focus is handed back to the list control through
 * BeginInvoke on the parent.
 */
using System;
using System.Windows.Forms;
using log4net;
using Logging;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Strategies
{
  /// <summary>
  /// Each view-level event args type must derive from its presenter-level counterpart, so args
  /// created by the abstract factories can be cast to what the presenter's AddNew and Edit accept.
  /// </summary>
  public abstract class BaseViewItemManipulationStrategy<TListView, TListPresenter, TItemAddedEventArgs, TItemEditedEventArgs, TItemsDeletedEventArgs, TItemAddingEventArgs, TItemEditingEventArgs, TPresenterItemAddedEventArgs, TPresenterItemEditedEventArgs, TPresenterItemsDeletedEventArgs, TPresenterItemAddingEventArgs,
    TPresenterItemEditingEventArgs> : IListViewItemManipulationStrategy
    where TListView : class, IListView
    where TListPresenter : class, IListPresenterBase<TPresenterItemAddedEventArgs, TPresenterItemEditedEventArgs,
                               TPresenterItemsDeletedEventArgs, TPresenterItemAddingEventArgs,
                               TPresenterItemEditingEventArgs>
    where TItemAddedEventArgs : TPresenterItemAddedEventArgs
    where TItemEditedEventArgs : TPresenterItemEditedEventArgs
    where TItemsDeletedEventArgs : TPresenterItemsDeletedEventArgs
    where TItemAddingEventArgs : TPresenterItemAddingEventArgs
    where TItemEditingEventArgs : TPresenterItemEditingEventArgs
    where TPresenterItemAddedEventArgs : BasicListItemAddedEventArgs
    where TPresenterItemEditedEventArgs : BasicListItemEditedEventArgs
    where TPresenterItemsDeletedEventArgs : BasicListItemsDeletedEventArgs
    where TPresenterItemAddingEventArgs : BasicListItemAddingEventArgs
    where TPresenterItemEditingEventArgs : BasicListItemEditingEventArgs
  {
    /// <summary>
    /// Set only by the delegate constructor; Parent calls it lazily when no parent form was given.
    /// </summary>
    private readonly Func<OpForm> getParentDelegate;
    private OpForm parent;
    private readonly ViewContext viewContext;
    private TListPresenter presenter;
    private ICloneListPresenterBase<TItemAddingEventArgs> clonePresenter;
    private IListControl listControl;
    private readonly GetEditViewDelegate editViewDelegate;
    private ItemDeletingAssuranceStrategy deletingAssurenceStrategy;
    private TListView view;
    /// <summary>
    /// Non-null only while PerformAdd is running; it is reset on every normal exit from the add.
    /// </summary>
    private TItemAddingEventArgs currentAddItemEventArgs;
    private ListAddMode currentAddMode;
    /// <summary>
    /// Usually cleared when PerformEdit ends, but kept after an EditSerial edit so
    /// PerformEditSerial can read Cancel and EditMode afterwards; PerformEditSerial clears it in
    /// its finally block.
    /// </summary>
    private TItemEditingEventArgs currentItemEditingEventArgs;
    private ListEditMode currentEditMode;
    private EditInPlaceHelper editInPlaceHelper;
    private readonly GetAddModeDelegate getAddModeDelegate;
    private readonly GetEditModeDelegate getEditModeDelegate;
    /// <summary>
    /// Captured from a closing serial-edit form and applied once to the next form, then cleared.
    /// </summary>
    private ActiveControlInfo? editFormActiveControlInfo;

    protected abstract TItemAddingEventArgs CreateItemAddingEventArgs(AddCause cause, object item, OpEditForm form,
      object parameter, bool addingSerial);

    protected abstract TItemEditingEventArgs CreateItemEditingEventArgs(EditCause cause, object item, OpEditForm form);

    protected BaseViewItemManipulationStrategy(OpForm parent, ViewContext context, TListPresenter presenter,
      GetEditViewDelegate editViewDelegate, ItemDeletingAssuranceStrategy deletingAssurenceStrategy,
      GetAddModeDelegate addModeDelegate, GetEditModeDelegate editModeDelegate)
    {
      // Assigned through the property so OnPresenterChanged resolves View and the clone presenter.
      Presenter = presenter;
      this.parent = parent;
      viewContext = context;
      this.editViewDelegate = editViewDelegate;
      DeletingAssurenceStrategy = deletingAssurenceStrategy;
      getAddModeDelegate = addModeDelegate;
      getEditModeDelegate = editModeDelegate;
    }

    protected BaseViewItemManipulationStrategy(Func<OpForm> parentDelegate, ViewContext context,
      TListPresenter presenter, GetEditViewDelegate editViewDelegate,
      ItemDeletingAssuranceStrategy deletingAssurenceStrategy, GetAddModeDelegate addModeDelegate,
      GetEditModeDelegate editModeDelegate)
      : this((OpForm) null, context, presenter, editViewDelegate, deletingAssurenceStrategy, addModeDelegate,
        editModeDelegate)
    {
      // The chained constructor passes a null parent, so Parent resolves it through this delegate
      // on first use.
      getParentDelegate = parentDelegate;
    }


    public virtual IListControl ListControl
    {
      protected get { return listControl; }
      set
      {
        // Reassigning the same control returns early and keeps the existing EditInPlaceHelper.
        if (listControl == value)
        {
          return;
        }

        listControl = value;
        // A helper exists only for controls that support in-place editing; without one
        // CanEditInPlace is false and CheckCanEndEditing always passes.
        EditInPlaceHelper = ListControl is IEditableInPlaceListControl inPlaceListControl
          ? new EditInPlaceHelper(inPlaceListControl)
          : null;
      }
    }

    public void OnAddNewItem(AddCause cause)
    {
      OnAddNewItem(cause, null);
    }

    public void OnAddNewItem(AddCause cause, object parameter)
    {
      PerformAdd(false, cause, null, parameter, null);
    }

    public void OnCloneItem(AddCause cause)
    {
      OnCloneItem(cause, null);
    }

    public void OnCloneItem(AddCause cause, object parameter)
    {
      var item = GetItemToClone();
      // With no current item this runs as a plain add, passing the null item along.
      PerformAdd(item != null, cause, item, parameter, null);
    }

    public void OnEditItem(EditCause cause, object item)
    {
      PerformEdit(cause, EditMode.Preview, item);
    }

    public void OnPreviewItem(EditCause cause, object item)
    {
      PerformEdit(cause, EditMode.Preview, item);
    }

    public void OnDeleteSelected()
    {
      CheckPresenter();
      if (!CanDelete)
      {
        return;
      }

      // The strategy may ask the user through View.AskForDelete; the log it returns is handed to
      // the presenter with the items.
      var items = DeletingAssurenceStrategy.GetItemsToDelete(ListControl, out var log, View.AskForDelete);
      if (!CheckContinueDelete(items))
      {
        return;
      }

      Presenter.NotNull(p => p.Delete(items, log));
      // Queued with BeginInvoke, so focus returns to the list after the current message has been
      // handled.
      Parent?.BeginInvoke(
        (Action)(() => ListControl.Select()));
    }

    protected virtual bool CheckContinueDelete(object[] items)
    {
      // A null or empty selection stops the delete before the presenter is called.
      return items != null && items.Length > 0;
    }

    protected ListAddMode CurrentAddMode
    {
      // While an add runs, the mode on its args wins, so the presenter can switch between form and
      // in-place; otherwise the stored default is used.
      get { return currentAddItemEventArgs?.AddMode ?? currentAddMode; }
      private set { currentAddMode = value; }
    }

    protected virtual ListAddMode DefaultAddMode
    {
      // With no delegate, adds default to a form.
      get { return getAddModeDelegate == null ? ListAddMode.Form : getAddModeDelegate(); }
    }

    protected virtual void PerformAdd(bool clone, AddCause cause, object item, object parameter,
      object previousItem)
    {
      CheckPresenter();
      // Set before CreateForm, which reads CurrentAddMode to skip building a form when in-place
      // adding applies.
      CurrentAddMode = DefaultAddMode;
      if (!CanAdd(parameter, clone, item))
      {
        return;
      }

      var form = CreateForm(EditMode.Add, null, cause, item);
      try
      {
        // AddSerial marks the chained adds started from FormSavedFormAddingSerial after a serial
        // form is saved.
        var addSerial = cause == AddCause.AddSerial;
        var args = CreateItemAddingEventArgs(cause, item, form, parameter, addSerial);
        try
        {
          // Stored before the presenter call, so CurrentAddMode and the hooks see the args' mode.
          currentAddItemEventArgs = args;
          if (form != null)
          {
            OnFormAddingInit(form, addSerial, previousItem);
            // Tells OnFormAddingStarting that the form's EditMode is already set.
            args.FormInitialized = true;
          }

          // Cloning needs both a non-null item and a presenter implementing the clone interface;
          // otherwise the presenter's AddNew handles it.
          if (clone && SupportClonning)
          {
            ClonePresenter.Clone(args);
          }
          else
          {
            Presenter.NotNull(p => p.AddNew((TPresenterItemAddingEventArgs)args));
          }

          if (!CheckContinueAdd(args))
          {
            currentAddItemEventArgs = default(TItemAddingEventArgs);
            return;
          }

          // The hook may replace the form; the original is disposed when replaced, including when
          // the hook returns null.
          var newform = form;
          form = OnAddingStarting(args, item, previousItem, form);
          if (form != newform)
          {
            newform?.Dispose();
          }

          // A form is shown only in Form mode with a form present. Example: the mode starts as
          // Form, the presenter switches it to InPlace, and the control has no helper; the add is
          // reported cancelled and the unused form is disposed.
          if (CurrentAddMode == ListAddMode.Form && form != null)
          {
            OnFormAddingStarting(args, form, addSerial);
            try
            {
              viewContext.ViewManager.ShowModal(Parent, form);
            }
            catch
            {
              // A failure while showing is reported as a cancellation, which also unhooks the
              // serial handlers, before rethrowing.
              OnFormAddingCancelled(args, form, addSerial);
              throw;
            }
          }
          else
          {
            if (CurrentAddMode == ListAddMode.InPlace && CanEditInPlace)
            {
              OnInPlaceAddingStarting(args);
            }
            else
            {
              OnAddingCancelled(args);
            }

            form?.Dispose();
          }

          currentAddItemEventArgs = default(TItemAddingEventArgs);
        }
        finally
        {
          // Disposes the args on every path, including the early return after a presenter cancel.
          args?.Dispose();
        }
      }
      catch
      {
        // Any exception, from creating the args onward, disposes the form before rethrowing.
        form?.Dispose();
        throw;
      }
    }

    protected virtual void OnFormAddingInit(OpEditForm form, bool addingSerial, object previousItem)
    {
      form.EditMode = EditMode.Add;
      if (addingSerial)
      {
        form.AddingSerial = true;
        form.PreviousItem = previousItem;
      }
    }

    protected virtual bool CheckContinueAdd(TItemAddingEventArgs args)
    {
      return !args.Cancel;
    }

    protected virtual OpEditForm OnAddingStarting(TItemAddingEventArgs args, object item, object previousItem,
      OpEditForm form)
    {
      return form;
    }

    protected virtual void OnFormAddingStarting(TItemAddingEventArgs args, OpEditForm form,
      bool addingSerial)
    {
      if (!args.FormInitialized)
      {
        form.EditMode = EditMode.Add;
      }

      // Cancelling the form, or a save that passes SavedFilter, returns focus to the list.
      SubscribeFormSavedCancelled(form);

      // One-shot handler: a save that leaves the form open turns on serial edit navigation for it.
      form.Saved += FormSavedFormAddingStart;

      if (addingSerial)
      {
        // A serial add keeps chaining: each saved and closed form starts another add with its item
        // as the previous item.
        form.Saved += FormSavedFormAddingSerial;
        form.Cancelled += FormCancelledFormAddingSerial;

        StrategyLogger.Log.Info($"AddSerial {form.Guid}, Type: {form.GetType()}, ProcedureId: {form.ProcedureId}");
      }
    }

    protected virtual void OnFormAddingCancelled(TItemAddingEventArgs args, OpEditForm form,
      bool addingSerial)
    {
      OnAddingCancelled(args);

      if (addingSerial)
      {
        form.Saved -= FormSavedFormAddingSerial;
        form.Cancelled -= FormCancelledFormAddingSerial;
      }
    }

    /// <summary>
    /// Cancelling ends the serial add chain by removing both handlers.
    /// </summary>
    private void FormCancelledFormAddingSerial(object sender, EventArgs e)
    {
      if (sender is OpEditForm f)
      {
        f.Saved -= FormSavedFormAddingSerial;
        f.Cancelled -= FormCancelledFormAddingSerial;
      }
    }

    private void FormSavedFormAddingSerial(object sender, SavedEventArgs e)
    {
      // Saves that leave the form open are ignored, and the handlers stay attached for a later
      // save or cancel.
      if (!e.ViewClosed)
      {
        return;
      }

      if (!(sender is OpEditForm f))
      {
        return;
      }

      // Continues only for a form in Add mode that was saved and is not cancelling; its Item
      // reaches the next form as PreviousItem through OnFormAddingInit.
      if (CheckAddingSerial(f))
      {
        PerformAdd(false, AddCause.AddSerial, null, null, f.Item);
      }

      f.Saved -= FormSavedFormAddingSerial;
      f.Cancelled -= FormCancelledFormAddingSerial;

    }

    private void FormSavedFormAddingStart(object sender, SavedEventArgs e)
    {
      // The handler removes itself first, so it runs at most once per form.
      var f = (OpEditForm) sender;
      f.Saved -= FormSavedFormAddingStart;
      if (e.ViewClosed)
      {
        return;
      }

      // False because this form was opened by an add, not by serial editing.
      SubscribeForEditSerialSupport(f, false);
    }

    protected virtual void OnInPlaceAddingStarting(TItemAddingEventArgs args)
    {
      EditInPlaceHelper.AddNewItem();
    }

    protected virtual void OnAddingCancelled(TItemAddingEventArgs args)
    {
    }

    protected bool CheckAddingSerial(OpEditForm editView)
    {
      // All three conditions must hold; for example, a form saved while cancelling does not start
      // another add.
      return editView.EditMode == EditMode.Add && editView.WasSaved && !editView.Cancelling;
    }

    protected ListEditMode CurrentEditMode
    {
      get { return currentItemEditingEventArgs?.EditMode ?? currentEditMode; }
      private set { currentEditMode = value; }
    }

    protected virtual ListEditMode DefaultEditMode(EditCause cause)
    {
      // EditSerial always uses a form, because serial navigation is driven by an edit form
      // closing.
      return cause == EditCause.EditSerial || getEditModeDelegate == null
        ? ListEditMode.Form
        : getEditModeDelegate(cause);
    }

    protected virtual void PerformEdit(EditCause cause, EditMode mode, object item)
    {
      CheckPresenter();

      // Set before CreateForm, which reads CurrentEditMode to decide whether a form is needed.
      CurrentEditMode = DefaultEditMode(cause);

      if (!CanEdit)
      {
        return;
      }

      // A null item ends the call quietly, after the mode has already been set.
      if (item == null)
      {
        return;
      }

      CheckEditedItem(item);

      var form = CreateForm(mode, cause, null, item);
      try
      {
        var args = CreateItemEditingEventArgs(cause, item, form);
        try
        {
          currentItemEditingEventArgs = args;
          if (form != null)
          {
            OnFormEditingInit(mode, form);
            args.FormInitialized = true;
          }

          Presenter.NotNull(p => p.Edit((TPresenterItemEditingEventArgs) args));

          if (!CheckContinueEdit(args))
          {
            // For EditSerial the args stay in the field so PerformEditSerial can see whether the
            // presenter cancelled.
            if (cause != EditCause.EditSerial)
            {
              currentItemEditingEventArgs = default(TItemEditingEventArgs);
            }

            return;
          }

          var newform = form;
          // Same replacement rule as for adds: a substituted or null form disposes the original.
          form = OnEditingStarting(args, mode, item, form);
          if (form != newform)
          {
            newform?.Dispose();
          }

          // Only Form mode with a form present opens a modal view; otherwise the edit goes
          // in-place when a helper exists, or is reported cancelled.
          if (CurrentEditMode == ListEditMode.Form && form != null)
          {
            OnFormEditStarting(args, mode, form);
            try
            {
              viewContext.ViewManager.ShowModal(Parent, form);
            }
            catch (Exception)
            {
              OnFormEditingCancelled(args);
              throw;
            }
          }
          else
          {
            if (CurrentEditMode == ListEditMode.InPlace && CanEditInPlace)
            {
              OnInPlaceEditingStarting(args);
            }
            else
            {
              OnEditingCancelled(args);
            }

            form?.Dispose();
          }

          if (cause != EditCause.EditSerial)
          {
            currentItemEditingEventArgs = default(TItemEditingEventArgs);
          }
        }
        finally
        {
          args?.Dispose();
        }
      }
      catch
      {
        form?.Dispose();
        throw;
      }
    }

    protected virtual void CheckEditedItem(object item)
    {
    }

    protected virtual bool CheckContinueEdit(TItemEditingEventArgs args)
    {
      return !args.Cancel;
    }

    protected virtual OpEditForm OnEditingStarting(TItemEditingEventArgs args, EditMode mode, object item,
      OpEditForm form)
    {
      return form;
    }

    protected virtual void OnFormEditingInit(EditMode mode, OpEditForm form)
    {
      if (form == null)
      {
        return;
      }

      form.EditMode = mode;
      // init is true here; OnFormEditStarting repeats the call with false, so preview disabling
      // happens at exactly one of the two points.
      OnFormStartEditing(form, mode, true);
    }

    protected virtual void OnFormEditStarting(TItemEditingEventArgs args, EditMode mode, OpEditForm form)
    {
      if (!args.FormInitialized)
      {
        form.EditMode = mode;
      }
      // Whether the edit is serial comes from the args' cause, deciding if saved control focus is
      // restored.
      SubscribeForEditSerialSupport(form, args.EditCause == EditCause.EditSerial);

      OnFormStartEditing(form, mode, false);

      SubscribeFormSavedCancelled(form);
    }

    private void OnFormStartEditing(OpEditForm form, EditMode mode, bool init)
    {
      // Example: with the default DisableEditingOnInit of true, a Preview form is disabled during
      // init and the later call with init false does nothing.
      if (mode == EditMode.Preview && DisableEditingOnInit == init)
      {
        form.DisableEditing();
      }
    }

    protected virtual void OnFormEditingCancelled(TItemEditingEventArgs args)
    {
      OnEditingCancelled(args);
    }

    protected virtual void OnInPlaceEditingStarting(TItemEditingEventArgs args)
    {
      EditInPlaceHelper.EditCurrentItem();
    }

    protected virtual void OnEditingCancelled(TItemEditingEventArgs args)
    {
    }

    protected virtual bool DisableEditingOnInit
    {
      get { return true; }
    }

    private void SubscribeForEditSerialSupport(OpEditForm form, bool serialEditCurrentlyRunning)
    {
      // Navigation to neighbouring items is offered only when the current level has more than one
      // item.
      var allowEditSerial = ListControl.LevelItemCount > 1;
      form.AllowEditSerial = allowEditSerial;
      if (allowEditSerial)
      {
        // These handlers only remove themselves after the first save or cancel.
        form.Saved += OnAnyActionPerformedReactivateParrent;
        form.Cancelled += OnAnyActionPerformedReactivateParrent;

        // Closing the form may start editing the next or previous item.
        form.ViewClosed += EditSerialViewClosed;

      }

      // Restores the control focus the previous serial form had, then clears it so it is used
      // once.
      if (serialEditCurrentlyRunning && editFormActiveControlInfo.HasValue)
      {
        form.ActivateControls(editFormActiveControlInfo.Value);
        editFormActiveControlInfo = null;
      }

      if (serialEditCurrentlyRunning)
      {
        StrategyLogger.Log.Info($"EditSerial {form.Guid}, Type: {form.GetType()}, ProcedureId {form.ProcedureId}");
      }
    }

    private void EditSerialViewClosed(object sender, EventArgs e)
    {
      var f = (IEditSerialView)sender;
      f.ViewClosed -= EditSerialViewClosed;
      if (EditSerialNeedsReaction(f))
      {
        PerformEditSerial(f);
      }
    }

    private void OnAnyActionPerformedReactivateParrent(object sender, EventArgs e)
    {
      var f = (IEditSerialView)sender;
      f.Saved -= OnAnyActionPerformedReactivateParrent;
      f.Cancelled -= OnAnyActionPerformedReactivateParrent;
    }

    private bool EditSerialNeedsReaction(IEditSerialView f)
    {
      // Reacts when the form was not an unsaved add and a direction was chosen. Example: an Add
      // form closed without saving and with Next chosen gets no reaction.
      return (f.EditMode != EditMode.Add || f.WasSaved) && f.EditSerialResult != EditSerial.None;
    }

    private void PerformEditSerial(IEditSerialView f)
    {
      var item = GetSerialItem(f);
      if (item == null)
      {
        return;
      }

      // The closing form may not reactivate the list while the next edit starts; afterwards it may
      // only if the new edit was cancelled or did not use a form. If no args were created, it
      // stays false.
      f.AllowReactivateParent = false;
      try
      {
        editFormActiveControlInfo = f.ActiveControlInfo;
        // Starts the next edit through the view with the EditSerial cause, which keeps the args in
        // the field for the check below.
        View.OnEditItem(EditCause.EditSerial, item);
        f.AllowReactivateParent = currentItemEditingEventArgs != null &&
                                  (currentItemEditingEventArgs.Cancel ||
                                   currentItemEditingEventArgs.EditMode != ListEditMode.Form);
      }
      catch
      {
        // On failure the closing form is allowed to reactivate the list and is closed before
        // rethrowing.
        f.AllowReactivateParent = true;
        f.Close();
        throw;
      }
      finally
      {
        currentItemEditingEventArgs = default(TItemEditingEventArgs);
        editFormActiveControlInfo = null;
      }
    }

    private object GetSerialItem(IEditSerialView f)
    {
      // Next moves forward; any other requested direction moves back.
      return f.EditSerialResult == EditSerial.Next
        ? ListControl.NextItem(true, true)
        : ListControl.PreviousItem(true, true);
    }

    protected EditInPlaceHelper EditInPlaceHelper
    {
      get { return editInPlaceHelper; }
      private set { editInPlaceHelper = value; }
    }

    protected virtual object GetItemToClone()
    {
      return ListControl.CurrentItem;
    }

    protected virtual OpEditForm CreateForm(EditMode mode, EditCause? editCause, AddCause? addCause, object item)
    {
      // No form is built when in-place applies to the operation at hand. Example: Preview mode,
      // CurrentEditMode InPlace and a helper present give null.
      return CanEditInPlace &&
             (mode == EditMode.Add && CurrentAddMode == ListAddMode.InPlace ||
              mode != EditMode.Add && CurrentEditMode == ListEditMode.InPlace)
        ? null
        : CreateFormInner(mode, editCause, addCause, item);
    }

    private OpEditForm CreateFormInner(EditMode mode, EditCause? editCause, AddCause? addCause, object item)
    {
      // The delegate chooses the form from the mode, the cause and the item; ViewId.None is passed
      // as the id.
      return editViewDelegate(new GetEditViewIdEventArgs(ViewId.None, mode, editCause, addCause, item));
    }

    protected virtual bool CanDelete
    {
      get { return CanPertormAction; }
    }

    protected virtual bool CanAdd(object parameter, bool clone, object item)
    {
      return CanPertormAction;
    }

    protected virtual bool CanEdit
    {
      get { return CanPertormAction; }
    }

    /// <summary>
    /// Delete, add and edit permissions all default to whether a running in-place edit can be
    /// ended.
    /// </summary>
    protected virtual bool CanPertormAction
    {
      get { return CheckCanEndEditing(); }
    }

    protected virtual bool CanEditInPlace
    {
      get { return EditInPlaceHelper != null; }
    }

    protected virtual bool CheckCanEndEditing()
    {
      return EditInPlaceHelper == null || EditInPlaceHelper.CheckCanEndEdit();
    }

    protected OpForm Parent
    {
      // The resolved parent is cached after the first call.
      get { return parent ?? (parent = getParentDelegate()); }
    }

    protected bool SupportClonning
    {
      get { return ClonePresenter != null; }
    }

    protected ICloneListPresenterBase<TItemAddingEventArgs> ClonePresenter
    {
      get { return clonePresenter; }
    }

    public TListPresenter Presenter
    {
      get { return presenter; }
      set
      {
        // Assigning an equal presenter skips OnPresenterChanged.
        if (Equals(presenter, value))
        {
          return;
        }

        presenter = value;
        OnPresenterChanged();
      }
    }

    protected virtual void OnPresenterChanged()
    {
      Presenter.NotNull(p => View = p.GetView<TListView>());
      // Cloning is supported only when the presenter implements the clone interface for these
      // adding args.
      clonePresenter = Presenter as ICloneListPresenterBase<TItemAddingEventArgs>;
    }

    protected virtual bool AllowNoPresenter
    {
      get { return false; }
    }

    protected void CheckPresenter()
    {
      if (AllowNoPresenter)
      {
        return;
      }
    }

    protected TListView View
    {
      get { return view; }
      set { view = value; }
    }

    public ItemDeletingAssuranceStrategy DeletingAssurenceStrategy
    {
      get { return deletingAssurenceStrategy; }
      set { deletingAssurenceStrategy = value; }
    }

    private void SubscribeFormSavedCancelled(OpEditForm form)
    {
      form.Cancelled += HandleFormSavedCancelled;
      // Saves are routed through SavedFilter.OnSavedAndClosed before reaching the shared handler.
      form.Saved += SavedFilter.OnSavedAndClosed(HandleFormSavedCancelled);
    }

    private void ReactivateParrentForm(IEditSerialView sender)
    {
      // A sender that is not an IEditSerialView always returns focus to the list.
      if (sender == null || sender.AllowReactivateParent)
      {
        ListControl.Select();
      }
    }

    private void HandleFormSavedCancelled(object sender, EventArgs e)
    {
      // Queued on the parent's message loop, so reselecting the list runs after the form's event
      // handling finishes.
      Parent?.BeginInvoke((Action)(() => ReactivateParrentForm(sender as IEditSerialView)));
    }
  }

}
