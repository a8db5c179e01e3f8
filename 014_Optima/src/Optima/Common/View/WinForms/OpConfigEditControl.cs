/*
 * Hosts an editor for configuration settings: two binder components write stored values into
 * controls when the control loads and read them back on save. A composite change tracker, fed by
 * two tracking providers plus any registered trackers and session views, decides whether the view
 * is dirty. Saving runs through OnSave: validation with data-source updates suspended, then
 * EndEdit, then either the attached presenter's Save or, with no presenter, OnSaving and OnSaved.
 * Cancelling resets the trackers, calls the presenter or OnCancelled, then reloads the settings.
 * The shouldCloseView and closing flags, set by Initialize, OnSaved, OnCancelled and
 * PerformCancel, decide in OnClosing whether a close goes ahead, is blocked, or becomes a cancel.
 */
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Messages;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings.Common;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms
{
	[ToolboxItem(false)]
	public partial class OpConfigEditControl : OpConfigUserControl, IEditByKeyView, IEditView, IProceduralView, IView, IDisposable, IChangeableSessionView, ISessionView, ISavableView, IExtendedInitialableView, IInitialableView, IComplexView, IAfterLoadView, IIdentifiedView, ISupportLogView, IContextualView, ICanTrackSession, IValidatingView, IEditCollectionItemView, ICanTrackChanges, ICanTrackBindings
	{
		#region Events

		/// <summary>
		/// Keys for the inherited Events handler list; only their identity matters, and a static
		/// key means each instance stores entries only for events that actually have subscribers.
		/// </summary>
		private static readonly object EVENT_AFTER_LOAD = new object();

		private static readonly object EVENT_CANCELLED = new object();

		private static readonly object EVENT_SAVED = new object();

		private static readonly object EVENT_SHOWN = new object();

		/// <summary>
		/// Implemented explicitly, so it is reachable only through IAfterLoadView; CheckAfterLoad
		/// raises it at most once per instance.
		/// </summary>
		event EventHandler IAfterLoadView.AfterLoad
		{
			add { this.Events.AddHandler(EVENT_AFTER_LOAD, value); }
			remove { this.Events.RemoveHandler(EVENT_AFTER_LOAD, value); }
		}

		public event SavedEventHandler Saved
		{
			add { this.Events.AddHandler(EVENT_SAVED, value); }
			remove { this.Events.RemoveHandler(EVENT_SAVED, value); }
		}

		public event EventHandler Cancelled
		{
			add { this.Events.AddHandler(EVENT_CANCELLED, value); }
			remove { this.Events.RemoveHandler(EVENT_CANCELLED, value); }
		}

		public event EventHandler Shown
		{
			add { this.Events.AddHandler(EVENT_SHOWN, value); }
			remove { this.Events.RemoveHandler(EVENT_SHOWN, value); }
		}

		#endregion Events

		/// <summary>
		/// Optional presenter; while it is null, OnSave and OnCancel finish saving and cancelling
		/// locally instead of delegating.
		/// </summary>
		private IEditPresenter presenter;
		/// <summary>
		/// Aggregates the two designer tracking providers, added in Initialize, with trackers and
		/// session views registered through ICanTrackChanges and ICanTrackSession; IsDirty, Reset,
		/// EndEdit and CancelEdit all go through it.
		/// </summary>
		private readonly CompositeChangeTracker changeTracker;
		private readonly BindingManager bindingManager;
		private object itemKey;
		private CDNBase.IAdoSession session;
		private CDNBase.ICollection collection;
		private object item;
		private object previousItem;
		private EditMode editMode;
		private bool clone;
		/// <summary>
		/// When shouldCloseView is false, OnClosing intercepts a close; closing then chooses
		/// between cancelling the edit (true) and simply blocking the close (false).
		/// </summary>
		private bool shouldCloseView;
		private bool closing;
		private SaveSessionMode saveSession;
		private bool wasAfterLoad;
		private bool cloneHandled;
		private bool isAddingSerial;
		private ManageSessionObjectStateMode manageSessionObjectState;
		private bool afterFirstValidated;
		private bool bulkValidation;
		private bool onShownValidating;
		private bool validateOnShow;
		private bool wasSaved;

		public OpConfigEditControl()
		{
			this.presenter = null;
			this.changeTracker = new CompositeChangeTracker();

			this.itemKey = null;
			this.session = null;
			this.collection = null;
			this.item = null;
			this.previousItem = null;
			// Starting in Add mode makes ShouldSave true until the first save, even before any
			// edits.
			this.editMode = EditMode.Add;

			this.clone = false;
			// Both flags start true, so until Initialize runs, OnClosing never blocks closing.
			this.shouldCloseView = true;
			this.closing = true;

			this.saveSession = SaveSessionMode.None;

			this.cloneHandled = false;
			this.isAddingSerial = false;
			this.wasSaved = false;

			this.validateOnShow = true;

			this.InitializeComponent();
			// Created after InitializeComponent because the options provider it takes is built
			// there; the field is readonly, so only a constructor can set it.
			this.bindingManager = new BindingManager(this.uxBindingOptionsProvider);
		}

		/// <summary>
		/// Sets the same initial state as the parameterless constructor, but also passes the
		/// context's ViewManager to the BindingManager.
		/// </summary>
		public OpConfigEditControl(ViewContext context)
					: base(context)
		{
			this.presenter = null;
			this.changeTracker = new CompositeChangeTracker();

			this.itemKey = null;
			this.session = null;
			this.collection = null;
			this.item = null;
			this.previousItem = null;
			this.editMode = EditMode.Add;

			this.clone = false;
			this.shouldCloseView = true;
			this.closing = true;

			this.saveSession = SaveSessionMode.None;

			this.cloneHandled = false;
			this.isAddingSerial = false;
			this.wasSaved = false;

			this.validateOnShow = true;

			this.InitializeComponent();
			this.bindingManager = new BindingManager(context.ViewManager, this.uxBindingOptionsProvider);
		}

		#region IEditView members

		public virtual bool PerformSave(bool requestClose)
		{
			return OnSave(requestClose);
		}

		public bool PerformSave()
		{
			return PerformSave(true);
		}

		public void PerformCancel()
		{
			// LoadConfigSettings writes stored values back into the controls, which can register
			// as changes; resetting on both sides of the reload leaves the view clean afterwards.
			ChangeTracker.Reset();
			OnCancel();
			LoadConfigSettings();
			ChangeTracker.Reset();
			// Keeps the view open after a cancel, overriding the true that OnCancelled sets on the
			// presenter-less path.
			shouldCloseView = false;
		}

		[DefaultValue(true)]
		[Description("Czy walidować kontrolkę w momencie pojawienia się")]
		[Category("Behavior")]
		public bool ValidateOnShow
		{
			get { return validateOnShow; }
			set { validateOnShow = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public object ItemKey
		{
			get { return itemKey; }
			set { itemKey = value; }
		}

		[Browsable(false)]
		public bool ShouldSave
		{
			get
			{
				// In Add mode an item never saved must be saved even if unchanged: a fresh control
				// gives WasSaved false, so true; after one save with no further edits, WasSaved
				// true and IsDirty false give false. Other modes depend only on IsDirty.
				switch (this.EditMode)
				{
					case EditMode.Add:
						return !WasSaved || IsDirty;
					default:
						return IsDirty;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Clone
		{
			get { return clone; }
			set { clone = value; }
		}

		[Category("Analizy/Wydruki")]
		[Description("Czy automatycznie zapisywać sesje (przy wydrukach i analizach)")]
		[DefaultValue(SaveSessionMode.None)]
		[Browsable(false)]
		public SaveSessionMode SaveSession
		{
			get { return saveSession; }
			set { saveSession = value; }
		}

		ManageSessionObjectStateMode IChangeableSessionView.ManageSessionObjectState
		{
			get
			{
				return this.manageSessionObjectState;
			}
			set
			{
				this.manageSessionObjectState = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CDNBase.IAdoSession Session
		{
			get { return session; }
			set { session = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CDNBase.ICollection Collection
		{
			get { return collection; }
			set { collection = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public object Item
		{
			get { return item; }
			set { item = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object PreviousItem
		{
			get { return previousItem; }
			set { previousItem = value; }
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool CloneHandled
		{
			get { return cloneHandled; }
			set { cloneHandled = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EditSerial EditSerialResult
		{
			get
			{
				// Always None for this view.
				return EditSerial.None;
			}
		}

		[Browsable(false)]
		public bool WasSaved
		{
			get { return wasSaved; }
		}

		[Browsable(false)]
		public bool ShouldDeleteItemOnCancelled
		{
			// True until OnSaved has run once, so an added item that was never saved is reported
			// for deletion on cancel.
			get { return (!WasSaved); }
		}

		#endregion IEditView members

		#region IChangeableSessionView members

		[Browsable(false)]
		public bool IsDirty
		{
			get { return changeTracker.IsDirty; }
		}

		public virtual void MakeDirty()
		{
			changeTracker.MakeDirty();
		}

		void IChangeableSessionView.Reset()
		{
			changeTracker.Reset();
		}

		#endregion IChangeableSessionView members

		#region ISavableView members

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EditMode EditMode
		{
			get { return editMode; }
			set { editMode = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AddingSerial
		{
			get { return this.isAddingSerial; }
			set { this.isAddingSerial = value; }
		}

		/// <summary>
		/// Empty and not virtual, so on the presenter-less path in OnSave, e.Cancel stays false and
		/// OnSaved always follows.
		/// </summary>
		public void OnSaving(System.ComponentModel.CancelEventArgs e)
		{
		}

		public void OnSaved()
		{
			this.OnSaved(true);
		}

		public virtual void OnSaved(bool requestClose)
		{
			// Set before the settings are written, so it stays true even when SaveConfigSettings
			// throws a COMException that is routed to OnComError.
			wasSaved = true;
			try
			{
				SaveConfigSettings();
				ChangeTracker.Reset();
				// While Saved handlers run, both flags mirror requestClose: with false, a close
				// attempted by a handler hits OnClosing with shouldCloseView and closing both
				// false and is blocked without cancelling the edit; with true, the close proceeds.
				shouldCloseView = requestClose;
				closing = requestClose;
				try
				{
					RaiseSaved(new SavedEventArgs(requestClose));
				}
				finally
				{
					// Restored to true even if a handler throws, so later closes are again turned
					// into cancels.
					closing = true;
				}
			}
			catch (System.Runtime.InteropServices.COMException exc)
			{
				OnComError(exc);
			}
		}

		public virtual void OnCancelled()
		{
			// Rolls back tracked edits before raising Cancelled, then marks the view closable so a
			// following close is not intercepted.
			CancelEdit();

			RaiseCancelled();
			cancelling = false;
			this.shouldCloseView = true;
		}

		private void RaiseSaved(SavedEventArgs e)
		{
			SavedEventHandler eventHandler = this.Events[EVENT_SAVED] as SavedEventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, e);
			}
		}

		private void RaiseCancelled()
		{
			EventHandler eventHandler = this.Events[EVENT_CANCELLED] as EventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, System.EventArgs.Empty);
			}
		}

		public void OnNotCancelled()
		{
			this.RaiseNotCancelled();
		}

		internal override void BeforeClosing()
		{
		}

		public bool AskToDiscardChanges()
		{
			// Returns true only for No. Yes saves with close requested and returns false; Cancel
			// or any other result also returns false.
			var dialogResult = this.AskSaveChanges();

			// wybrano 'tak'
			if (dialogResult == DialogResult.Yes)
			{
				this.PerformSave();
				return false;
			}

			// wybrano 'nie'
			if (dialogResult == DialogResult.No)
			{
				return true;
			}

			// wybrano 'anuluj'
			return false;
		}

		protected virtual DialogResult AskSaveChanges()
		{
			var message = this.Context.MessageManager.GetMessage(OptimaMessageId.UnableSaveCancelDataQuestion);
			var result = this.Context.ViewManager.ShowMessage(message);

			return result;
		}

		public void OnSavingError(global::Optima.Common.Exceptions.OptimaMessageException optimaMessageException)
		{
			// The exception's parameters are formatted into the message looked up by its id before
			// it is shown.
			var message = this.Context.MessageManager.GetMessage(optimaMessageException.MessageId);
			message.Format(optimaMessageException.Parameters);
			this.ViewManager.ShowMessage(message);
		}

		public bool ValidateInput(ValidationOptions options)
		{
			// Forced validates even with nothing to save; otherwise, when ShouldSave is false (for
			// example Edit mode with no changes), validation is skipped and true is returned.
			// ShowInvalid also focuses the first invalid control.
			if (options.ContainsFlag(ValidationOptions.Forced) || this.ShouldSave)
			{
				return options.ContainsFlag(ValidationOptions.ShowInvalid) ? this.ValidateInputShowInvalid() : this.ValidateInput();
			}

			return true;
		}

		#endregion ISavableView members

		#region ICanTrackChanges members

		void ICanTrackChanges.Register(IChangeTracker tracker)
		{
			changeTracker.AddTracker(tracker);
		}

		#endregion ICanTrackChanges members

		#region ICanTrackSession members

		void ICanTrackSession.Register(IChangeableSessionView sessionView)
		{
			changeTracker.AddSessionView(sessionView);
		}

		#endregion ICanTrackSession members
		
		#region ICanTrackBindings members
		
		void ICanTrackBindings.Register(IBindingView bindingView)
		{
			// Binding views go to the BindingManager, not to the change tracker.
			this.BindingManager.Register(bindingView);
		}

		#endregion ICanTrackBindings members

		#region IContextualView members

		public override void Initialize()
		{
			// Clearing shouldCloseView arms OnClosing; the designer providers join the composite
			// tracker before base initialization runs.
			this.shouldCloseView = false;
			this.changeTracker.AddTracker(this.uxChangeTrackingProvider);
			this.changeTracker.AddTracker(this.tidyChangeTrackingProvider);
			base.Initialize();
		}

		#endregion IContextualView members

		protected CompositeChangeTracker ChangeTracker
		{
			get { return changeTracker; }
		}

		public override void DisableEditing(bool lockForm)
		{
			base.DisableEditing(lockForm);
			// Disabling editing always switches EditMode to Preview.
			this.EditMode = EditMode.Preview;
		}

		public override void EnableEditing(System.Collections.Generic.IEnumerable<Control> exceptions)
		{
			// In ReadOnly view mode nothing is enabled and EditMode is left as it was.
			if (this.ViewMode != ViewMode.ReadOnly)
			{
				base.EnableEditing(exceptions);
				this.EditMode = EditMode.Edit;
			}
		}

		protected void AttachPresenter(IEditPresenter presenter)
		{
			this.presenter = presenter;
		}

		protected virtual bool OnSave(bool requestClose)
		{
			// Wstrzymujemy propagowanie danych w procesie walidacji.
			this.BindingManager.SuspendBinding(Optima.Common.View.WinForms.BindingContext.DataSourceUpdate);
			bool validated;
			bool result = false;
			try
			{
				// Wykonujemy walidację wszystkich kontrolek masterBindingManager, 
				// następnie walidację wszystkich dzieci.
				result = validated = ValidateInput();
				if (validated)
				{
					EndEdit();
				}
			}
			finally
			{
				this.BindingManager.ResumeBinding(Optima.Common.View.WinForms.BindingContext.DataSourceUpdate);				
			}
			// Returns false after a failed validation, with the first invalid control shown; the
			// presenter's Save result on the presenter path; and true on the presenter-less path
			// once OnSaved has run.
			if (validated)
			{
				if (this.presenter == null)
				{
					var e = new CancelEventArgs();
					this.OnSaving(e);
					if (e.Cancel)
					{
						return false;
					}
					this.OnSaved(requestClose);
				}
				else
				{
					// Propagujemy dane.
					result = this.presenter.Save(requestClose);
				}			
			}
			else
			{
				this.ShowFirstInvalidControl();
			}

			return result;
		}

		protected virtual void OnCancel(bool onClosing = false)
		{
			// Set before delegating, so the presenter or OnCancelled can see that a cancel is in
			// progress.
			this.cancelling = true;
			if (this.presenter == null)
			{
				this.OnCancelled();
			}
			else
			{
				this.presenter.Cancel();
			}
		}

		public override void OnAttatched()
		{
			// OnShownValidating is true only for this initial validation, letting other code tell
			// it apart from user-driven validation.
			onShownValidating = true;
			if (validateOnShow)
			{
				// The full validation runs with data-source updates suspended; when ValidateOnShow
				// is false the CustomOnShownValidate hook runs instead.
				this.BindingManager.SuspendBinding(Optima.Common.View.WinForms.BindingContext.DataSourceUpdate);
				try
				{
					ValidateInput();
				}
				finally
				{
					this.BindingManager.ResumeBinding(Optima.Common.View.WinForms.BindingContext.DataSourceUpdate);
				}
			}
			else
			{
				CustomOnShownValidate();
			}

			onShownValidating = false;
			afterFirstValidated = true;
			base.OnAttatched();
			// Reset last, so whatever the initial validation and base attach changed does not
			// count as dirty.
			ChangeTracker.Reset();
		}

		/// <summary>
		/// Empty by default; runs on attach only when ValidateOnShow is false.
		/// </summary>
		protected virtual void CustomOnShownValidate()
		{
		}

		/// <summary>
		/// 	Wykonuje walidację wszystkich kontrolek Forma
		/// 	oraz wszystkich zdefiniowanych walidatorów typu
		/// 	Control.
		/// </summary>
		/// <returns>true, jeżeli walidacja się powiodła, false w przeciwnym przypadku</returns>
		public virtual bool ValidateInput()
		{
			// Exposed through BulkValidation while whole-view validation is running.
			bulkValidation = true;
			// Ustawiamy to na true, żeby anulować efekt podwójnej walidacji kontrolek DevExpress.
			bool result = true;
			// In design mode or when ViewMode is not CanEdit, validation is skipped and true is
			// returned.
			if (!DesignModeCheck.DesignMode && (this.ViewMode == ViewMode.CanEdit))
			{
				// Ustawiany domyślną wartość walidacji na true - zlikwidowanie błędów otrzymywania focusa obchodzenia walidacji.
				DevExpress.XtraEditors.DXErrorProvider.ValidationMode previousValidationMode = this.uxValidationProvider.ValidationMode;
				try
				{
					this.uxValidationProvider.ValidationMode = DevExpress.XtraEditors.DXErrorProvider.ValidationMode.Auto;
					// Compound &= still evaluates its right side, so both the provider and the
					// child controls are validated and set their error texts even after an earlier
					// failure.
					result &= this.uxValidationProvider.Validate();
					result &= this.ValidateChildren(ValidationConstraints.Enabled);
				}
				finally
				{
					uxValidationProvider.ValidationMode = previousValidationMode;
				}
			}

			bulkValidation = false;
			return result;
		}

		public bool ValidateInputShowInvalid()
		{
			// Starting at false means the first invalid control is also shown when ValidateInput
			// throws.
			bool result = false;
			try
			{
				result = this.ValidateInput();
			}
			finally
			{
				if (!result)
				{
					this.ShowFirstInvalidControl();
				}
			}

			return result;
		}

		[Browsable(false)]
		public bool IsCurrentDirty
		{
			get { return changeTracker.IsCurrentDirty; }
		}

		[Browsable(false)]
		IBindingManager IEditView.BindingManager
		{
			get { return this.BindingManager; }
		}

		protected virtual void EndEdit()
		{
			// Commits pending edits in every tracker the composite holds; OnSave calls it only
			// after validation succeeds.
			changeTracker.EndEdit();
		}

		protected virtual void CancelEdit()
		{
			changeTracker.CancelEdit();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// With shouldCloseView true the close proceeds. With it false and closing true, the
			// edit is cancelled, and the close proceeds only if the cancel set shouldCloseView, as
			// OnCancelled does. With closing false, which happens only while Saved handlers run
			// with requestClose false, the close is blocked.
			if (!this.shouldCloseView)
			{
				if (this.closing)
				{
					this.OnCancel(true);
					if (!this.shouldCloseView)
					{
						e.Cancel = true;
					}
				}
				else
				{
					e.Cancel = true;
				}
			}
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Cancel keys are handled only when there are changes; otherwise they fall through to
			// the base handler.
			if (keyData.IsCancel() && this.IsDirty)
			{
				this.PerformCancel();
				return true;
			}
			else
			{
				if (keyData.IsSaveForm())
				{
					// The save key clicks the save button, so the Shift check in its handler
					// applies, and the key is still passed to the base handler.
					this.uxSaveButton.PerformClick();
				}

				return base.ProcessDialogKey(keyData);
			}
		}

		protected void RegisterSublistHandler(Sublists.OpSublistManager sublistHandler)
		{
			// ParentForm is cast to OpForm before it is handed to the sublist handler, along with
			// this view's context.
			sublistHandler.Parent = (OpForm)this.ParentForm;
			sublistHandler.ViewContext = this.Context;
		}

		protected virtual void SaveConfigSettings()
		{
			// Both binders write to the same configAccess, the value binder first.
			this.uxConfigValueBinder.SaveConfigSettings(configAccess);
			this.uxConfigItemProvider.SaveConfigSettings(configAccess);
		}

		protected virtual void LoadConfigSettings() 
		{
			this.uxConfigValueBinder.LoadConfigSettings(configAccess);
			this.uxConfigItemProvider.LoadConfigSettings(configAccess);
		}

		protected override void OnLoad(EventArgs e)
		{
			// Subscribed before the initial load, so each time the item provider finishes loading,
			// its tracker is reset and loaded values are not counted as edits.
			this.uxConfigItemProvider.SettingsLoaded += (s, a) => this.tidyChangeTrackingProvider.Reset();

			foreach (var monthEdit in this.uxConfigItemProvider.MonthEdits)
			{
				monthEdit.DateChanging += this.UxMonthEdit_DateChanging;
			}

			base.OnLoad(e);

			if (!DesignModeCheck.DesignMode)
			{
				this.LoadConfigSettings();
			}

			// Tracking is enabled only after settings are loaded, so the loaded values are already
			// in place when tracking starts.
			this.uxChangeTrackingProvider.EnableTrackingFor(uxConfigValueBinder.TrackChangesControls);
			this.tidyChangeTrackingProvider.EnableTrackingFor(uxConfigItemProvider.TrackChangesControls);
		}

		private void UxMonthEdit_DateChanging(object sender, CancelEventArgs e)
		{
			// Only unsaved changes in the item provider's controls trigger the question; answering
			// No cancels the date change, Yes lets it proceed.
			if (this.tidyChangeTrackingProvider.IsDirty)
			{
				var result = this.Context.ViewManager.ShowMessage(MessageType.Question, Optima.Common.View.WinForms.ViewResources.OpConfigEditControlResources.ChangeIndicatorsQuestion, Optima.Common.View.WinForms.ViewResources.OpConfigEditControlResources.Warning, MessageButtons.YesNo);
				e.Cancel = result == DialogResult.No;
			}
		}

		private void uxSaveButton_Click(object sender, EventArgs e)
		{
			// Holding Shift saves without requesting close, which leaves the view open.
			this.PerformSave(!Control.ModifierKeys.ContainsFlag(Keys.Shift));
		}

		private void uxCancelButton_Click(object sender, EventArgs e)
		{
			this.PerformCancel();
		}

		/// <summary>
		/// Prawidłowo focusuje pierwszą niepoprawną kontrolkę
		/// </summary>
		protected void ShowFirstInvalidControl()
		{
			// Focuses the first control, in traversal order, whose error text is not empty; if
			// none has an error, nothing happens.
			ControlRecursiveTraverser traverser = new ControlRecursiveTraverser(this);
			Control control = traverser.FirstControlWithNotEmptyErrorText;
			if (control != null)
			{
				traverser.ShowAndSelectControl(control);
			}
		}

		#region IAfterLoadView members

		bool IAfterLoadView.AfterLoadFired
		{
			get { return AfterLoadFiredInternal; }
		}

		#endregion // IAfterLoadView members

		private bool AfterLoadFiredInternal
		{
			get { return wasAfterLoad; }
			set { wasAfterLoad = value; }
		}

		private void RaiseAfterLoad()
		{
			EventHandler eventHandler = (EventHandler)this.Events[EVENT_AFTER_LOAD];
			if (eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
		}

		private void CheckAfterLoad()
		{
			// Called from both OnCreateControl and OnVisibleChanged; whichever runs first raises
			// AfterLoad, and the flag stops any repeat.
			if (!AfterLoadFiredInternal)
			{
				RaiseAfterLoad();
				AfterLoadFiredInternal = true;
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			// Runs before the base call, so AfterLoad subscribers are notified before
			// VisibleChanged handlers.
			this.CheckAfterLoad();
			base.OnVisibleChanged(e);
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			this.CheckAfterLoad();
		}

		public void RedirectMessages(ILog log)
		{
			this.ViewManager.RedirectMessages(log);
		}

		#region ISupportLog members

		[Browsable(false)]
		public bool BulkValidation
		{
			get { return bulkValidation; }
		}

		#endregion

		[Browsable(false)]
		public bool OnShownValidating
		{
			get { return this.onShownValidating; }
		}

		[Browsable(false)]
		public bool AfterFirstValidated
		{
			get { return this.afterFirstValidated; }
		}

		protected override void Dispose(bool disposing)
		{
			// The BindingManager is disposed only when disposing with a non-null components
			// container.
			if (disposing && (components != null))
			{
				components.Dispose();
				this.BindingManager.Dispose();
			}

			base.Dispose(disposing);
		}

		#region AutoValidate stuff

		public override AutoValidate AutoValidate
		{
			get
			{
				// The getter passes the binding manager and the stored base value to an
				// AutoValidate helper; the setter only changes the base value.
				return this.AutoValidate(this.bindingManager, base.AutoValidate);
			}
			set
			{
				base.AutoValidate = value;
			}
		}

		#endregion AutoValidate stuff

		protected BindingManager BindingManager
		{
			get
			{
				return bindingManager;
			}
		}
	}
}
