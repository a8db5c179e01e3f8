using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Log;
using CDNBase;
using ListEventArgs = Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.WinForms.Sublists
{
	/// <summary>
	/// Enhances display of object list with ability to dinamically alternating objects in list.
	/// </summary>
	[ToolboxItem(true)]
	public class OpSublistMoverManager : OpComponentView, IComSublistMoverView,
		IChangeableSessionView, IInitialableView, ISupportLogView, ICreationalView, ICanTrackSession
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="OpSublistMoverManager"/> class.
		/// </summary>
		public OpSublistMoverManager()
		{
			// One presenter is created per instance, is given this view, and is kept for the
			// instance's lifetime.
			mPresenter = new ComSubListMoverPresenter(this);
		}

		/// <summary>
		/// Gets or sets the control containing all elements available for addition.
		/// </summary>
		/// <value>The control containing all elements available for addition.</value>
		[DefaultValue(null)]
		[Description("Grid zawierający wszystkie elementy możliwe do dodania.")]
		[Category("CollectionMover")]
		public ISublistControl CollectionControl
		{
			get
			{
				return mCollectionControl;
			}
			set
			{
				// Handlers are detached from the previous control before the swap, so the old
				// control never keeps driving this manager. Assigning the same control again does
				// not double the subscriptions.
				if (mCollectionControl != null)
				{
					mCollectionControl.DataRefreshed -= CollectionChange_RowChange;
					mCollectionControl.AddNewItem -= AddButton_Click;
					mCollectionControl.ItemAccepted -= AddButton_Click;
					mCollectionControl.ItemSelected -= source_RowChange;
				}

				mCollectionControl = value;

				if (mCollectionControl != null)
				{
					// Accepting an item and the control's add-new action both take the same path
					// as the add button.
					mCollectionControl.DataRefreshed += CollectionChange_RowChange;
					mCollectionControl.ItemAccepted += AddButton_Click;
					mCollectionControl.AddNewItem += AddButton_Click;
					mCollectionControl.ItemSelected += source_RowChange;

					// The source list only offers adding and selection. Cloning, deleting and
					// editing are switched off there because removal goes through the sublist.
					mCollectionControl.AddingEnabled = true;
					mCollectionControl.CloningEnabled = false;
					mCollectionControl.DeletingEnabled = false;
					mCollectionControl.EditingEnabled = false;
					mCollectionControl.SelectionEnabled = true;
				}

			}
		}

		/// <summary>
		/// Gets or sets the control containing elements added to the collection.
		/// </summary>
		/// <value>The control containing elements added to the collection.</value>
		[DefaultValue(null)]
		[Description("Grid zawierający elementy dodane do kolekcji.")]
		[Category("CollectionMover")]
		public ISublistControl SubListControl
		{
			get
			{
				return mSubListControl;
			}
			set
			{
				if (mSubListControl != null)
				{
					mSubListControl.DataChanged -= OnSubListDataChangedHandler;
					mSubListControl.DeleteSelectedItems -= RemoveButton_Click;
					mSubListControl.DataRefreshed -= SubList_RowChange;
					mSubListControl.LoadData -= SubList_LoadData;
					// This runs while the field still holds the outgoing control, so that
					// control's original collection is cleared. Moved below the assignment, it
					// would clear the new control's instead.
					UpdateOriginalCollectionDataControl(null);
				}

				// From here on, UpdateOriginalCollectionDataControl reaches the incoming control
				// through SubListControl, so line 118 targets the new control.
				mSubListControl = value;

				if (mSubListControl != null)
				{
					mSubListControl.DataChanged += OnSubListDataChangedHandler;
					mSubListControl.DeleteSelectedItems += RemoveButton_Click;
					mSubListControl.DataRefreshed += SubList_RowChange;
					mSubListControl.LoadData += SubList_LoadData;
					
					// The chosen list is the reverse: only deletion is on. A delete arrives as
					// DeleteSelectedItems and goes through RemoveButton_Click with its
					// confirmation.
					mSubListControl.AddingEnabled = false;
					mSubListControl.CloningEnabled = false;
					mSubListControl.EditingEnabled = false;
					mSubListControl.DeletingEnabled = true;

					// The incoming control gets the current Collection as its original collection.
					// Nothing is pushed when UpdateControlOriginalCollection is false or the
					// control does not implement IOriginalCollectionDataControl.
					UpdateOriginalCollectionDataControl(Collection);
				}
			}
		}

		private void OnSubListDataChangedHandler(object sender, EventArgs args)
		{
			OnDataChanged();
		}

		/// <summary>
		/// Gets or sets the add button.
		/// </summary>
		/// <value>The add button.</value>
		[Description("Przycisk dodający element zaznaczony do kolekcji.")]
		[DefaultValue(null)]
		[Category("CollectionMover")]
		public OpButton AddButton
		{
			get
			{
				return mAddButton;
			}
			set
			{
				SetButton(ref mAddButton, value, AddButton_Click);
			}
		}

		/// <summary>
		/// Gets or sets the remove button.
		/// </summary>
		/// <value>The remove button.</value>
		[Category("CollectionMover")]
		[Description("Przycisk usuwający element zaznaczony z kolekcji.")]
		[DefaultValue(null)]
		public OpButton RemoveButton
		{
			get
			{
				return mRemoveButton;
			}
			set
			{
				SetButton(ref mRemoveButton, value, RemoveButton_Click);
			}
		}

		/// <summary>
		/// Gets or sets the clear button.
		/// </summary>
		/// <value>The clear button.</value>
		[DefaultValue(null)]
		[Description("Przycisk usuwający wszystkie elementy z kolekcji.")]
		[Category("CollectionMover")]
		public OpButton ClearButton
		{
			get
			{
				return mClearButton;
			}
			set
			{
				SetButton(ref mClearButton, value, ClearButton_Click);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICollection Collection
		{
			get
			{
				return mCollection;
			}
			set
			{
				// This is a reference comparison. Assigning the same collection raises no
				// CollectionChanged and leaves the sublist control untouched.
				if (mCollection != value)
				{
					mCollection = value;

					UpdateOriginalCollectionDataControl(Collection);
					OnCollectionChanged();
				}
			}
		}

		/// <summary>
		/// Occurs when request to load source data.
		/// </summary>
		public event EventHandler<DataSourceEventArgs> LoadData
		{
			add
			{
				Events.AddHandler(EventLoadData, value);
			}
			remove
			{
				Events.RemoveHandler(EventLoadData, value);
			}
		}

		/// <summary>
		/// Occurs when data source has changed.
		/// </summary>
		public event EventHandler<DataSourceEventArgs> DataSourceChanged
		{
			add
			{
				Events.AddHandler(EventDataSourceChanged, value);
			}
			remove
			{
				Events.RemoveHandler(EventDataSourceChanged, value);
			}
		}

		/// <summary>
		/// Occurs when data collection has changed.
		/// </summary>
		public event EventHandler CollectionChanged
		{
			add
			{
				Events.AddHandler(EventCollectionChanged, value);
			}
			remove
			{
				Events.RemoveHandler(EventCollectionChanged, value);
			}
		}

		/// <summary>
		/// Gets or sets the data source (collection of grid elements).
		/// </summary>
		/// <value>The data source.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DataSource
		{
			get
			{
				return mDataSource;
			}
			set
			{
				// Unlike Collection, there is no equality check here. Every assignment, including
				// the same object or null, rebinds the sublist control and raises
				// DataSourceChanged.
				mDataSource = value;
				if (mSubListControl != null)
				{
					mSubListControl.DataSource = mDataSource;
				}
				OnDataSourceChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [ask clear].
		/// </summary>
		/// <value><c>true</c> if [ask clear]; otherwise, <c>false</c>.</value>
		[DefaultValue(false)]
		[Description("Czy pytać przed czyszczeniem kolekcji.")]
		[Category("CollectionMover")]
		public bool AskClear
		{
			get
			{
				return mAskClear;
			}
			set
			{
				mAskClear = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [ask before delete].
		/// </summary>
		/// <value><c>true</c> if [ask before delete]; otherwise, <c>false</c>.</value>
		[Category("CollectionMover")]
		[Description("Czy pytać przed usunięciem elementu z kolekcji.")]
		[DefaultValue(true)]
		public bool AskForDelete
		{
			get
			{
				return mAskForDelete;
			}
			set
			{
				mAskForDelete = value;
			}
		}

		private void ClearButton_Click(object sender, EventArgs e)
		{
			// Because of short-circuiting, the confirmation is shown only when AskClear is set.
			// With AskClear off, the clear goes ahead at once.
			if (!mAskClear || mAskClear && ViewContext.ViewManager.ShowMessage(OptimaMessageId.ConfirmDelete).IsPositive())
			{
				// Clear carries no item, only the whole collection.
				var eventArgs = new SublistMoverEventArgs(mCollection, null, SublistMoverAction.Clear);
				mPresenter.Clear(eventArgs);
			}
		}

		private void RemoveButton_Click(object sender, EventArgs e)
		{
			// With no current item in the sublist, nothing happens and no confirmation is shown.
			if (CurrentItem != null)
			{
				// AskForDelete defaults to true, so removing asks for confirmation unless it is
				// turned off.
				if (!mAskForDelete || mAskForDelete &&
					ViewContext.ViewManager.ShowMessage(OptimaMessageId.ConfirmDelete).IsPositive())
				{
					var eventArgs = new SublistMoverEventArgs(mCollection, CurrentItem, SublistMoverAction.Remove);
					mPresenter.Remove(eventArgs);
				}
			}
		}

		private void AddButton_Click(object sender, EventArgs e)
		{
			// Adding never asks for confirmation. It only needs a current item in the source
			// control.
			if (CurrentCollectionItem != null)
			{
				var eventArgs = new SublistMoverEventArgs(mCollection, CurrentCollectionItem, SublistMoverAction.Add);
				mPresenter.Add(eventArgs);
			}
		}

		private void source_RowChange(object source, EventArgs args)
		{
			if (CurrentCollectionItem != null)
			{
				// The lock flag is the inverse of HasCurrentItem on the source control, and this
				// only runs while that control reports a current item.
				ControlReadOnlyExtensions.Lock(mAddButton, !mCollectionControl.HasCurrentItem);
			}
		}

		private void SetButton(ref OpButton target, OpButton source, EventHandler handleClick)
		{
			// Assigning the button already held does nothing, so its Click handler is never
			// attached twice. An outgoing button is detached before the new one is hooked.
			if (target != source)
			{
				if (target != null)
				{
					target.Click -= handleClick;
				}

				target = source;

				if (target != null)
				{
					target.Click += handleClick;
				}
			}
		}

		private void CollectionChange_RowChange(object a, EventArgs b)
		{
			if (mAddButton != null)
			{
				// After the source list refreshes, the add button's lock follows whether that list
				// has a current item.
				ControlReadOnlyExtensions.Lock(mAddButton, !mCollectionControl.HasCurrentItem);
			}
		}

		private void SubList_LoadData(object sender,EventArgs args)
		{
			// Without a LoadData subscriber the request is dropped and the data source stays as it
			// is.
			var listener = Events[EventLoadData] as EventHandler<DataSourceEventArgs>;
			if (listener != null)
			{
				var senderArgs = new DataSourceEventArgs(Collection);
				listener(this, senderArgs);

				// If the listener leaves DataSource null, the current data source is kept.
				// Otherwise, assigning it binds the sublist and raises DataSourceChanged.
				if (senderArgs.DataSource != null)
				{
					DataSource = senderArgs.DataSource;
				}
			}
		}

		private void SubList_RowChange(object sender, EventArgs args)
		{
			if (mRemoveButton != null)
			{
				// After the sublist refreshes, the remove button's lock follows whether the
				// sublist has a current item.
				ControlReadOnlyExtensions.Lock(mRemoveButton, !mSubListControl.HasCurrentItem);
			}
		}

		#region IChangeableSessionView Members
		/// <summary>
		/// Occurs when changes has been made in view.
		/// </summary>
		public event EventHandler DataChanged
		{
			add
			{
				Events.AddHandler(EventDataChanged, value);
			}
			remove
			{
				Events.RemoveHandler(EventDataChanged, value);
			}
		}

		/// <summary>
		/// Raises the data has been changed notification.
		/// This signals the data presenter that the view has been changed.
		/// </summary>
		public virtual void OnDataChanged()
		{
			var listener = Events[EventDataChanged] as EventHandler;
			if (listener != null)
			{
				listener(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the view has been changed.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDirty
		{
			get
			{
				return mIsDirty;
			}
		}

		/// <summary>
		/// The dirty flag changes only through these explicit members, never from the manager's own
		/// add, remove or clear paths.
		/// </summary>
		void IChangeableSessionView.MakeDirty()
		{
			mIsDirty = true;
		}

		void IChangeableSessionView.Reset()
		{
			mIsDirty = false;
		}

		SaveSessionMode IChangeableSessionView.SaveSession
		{
			// This view never saves the session, and any mode assigned to it is ignored.
			get { return SaveSessionMode.Never; }
			set { }
		}

		ManageSessionObjectStateMode IChangeableSessionView.ManageSessionObjectState
		{
			// Session object state is never managed here, and assignments are ignored.
			get { return ManageSessionObjectStateMode.None; }
			set { }
		}
		#endregion //IChangeableSessionView Members

		#region IListView Members
		/// <summary>
		/// Editing an item is not supported, so the request is ignored.
		/// </summary>
		void IListView.OnEditItem(ListEventArgs.EditCause cause, object item)
		{
		}

		/// <summary>
		/// Gets item with specifed key.
		/// </summary>
		/// <param name="key">The key.</param>
		public object GetItem(object key)
		{
			// Without a sublist control there is nothing to look up, so null is returned.
			if (SubListControl != null)
				return SubListControl.GetItem(key);
			return null;
		}

		ViewId IListView.GetEditViewId(object item, EditMode editMode)
		{
			// There is no edit view for items in this list.
			return ViewId.Unknown;
		}
		#endregion // IListView Members

		#region ListView Members
		/// <summary>
		/// Gets the current item.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object CurrentItem
		{
			get
			{
				return mSubListControl.CurrentItem;
			}
		}

		/// <summary>
		/// Gets the list params.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ListParameters ListParameters
		{
			get
			{
				return mListParameters;
			}
		}

		/// <summary>
		/// Refresh data from database.
		/// </summary>
		public void RefreshData()
		{
			mSubListControl.ReloadDataSource();
		}

		/// <summary>
		/// Refreshes the data.
		/// </summary>
		/// <param name="keepSelection">if set to <c>true</c> [keep selection].</param>
		public void RefreshData(bool keepSelection)
		{
			if (mSubListControl != null)
			{
				mSubListControl.RefreshData(keepSelection);
			}
		}

		/// <summary>
		/// Sets the added item by index.
		/// </summary>
		/// <param name="index">The index.</param>
		void IComListView.SetAddedItemByIndex(int index)
		{
			if (mSubListControl != null)
			{
				mSubListControl.SetAddedItemByIndex(index);
			}
		}

		/// <summary>
		/// Sets the current item by index.
		/// </summary>
		/// <param name="index">The index.</param>
		void IComListView.SetCurrentItemByIndex(int index)
		{
			if (mSubListControl != null)
			{
				mSubListControl.SetCurrentItemByIndex(index);
			}
		}

		/// <summary>
		/// Refreshes data from database.
		/// </summary>
		public void ReloadDataSource()
		{
			if (mSubListControl != null)
			{
				mSubListControl.ReloadDataSource();
			}
		}

		/// <summary>
		/// Refreshes data from database.
		/// </summary>
		public void ReloadDataSource(bool keepPosition,bool keepSelection)
		{
			if (mSubListControl != null)
			{
				mSubListControl.ReloadDataSource(keepPosition, keepSelection);
			}
		}

		/// <summary>
		/// Raises the COM error notification.
		/// </summary>
		/// <param name="exception">The exception.</param>
		public void OnComError(System.Runtime.InteropServices.COMException exception)
		{
			ViewContext.ViewManager.ShowMessage(exception);
		}
		#endregion

		bool iupdateControlOriginalCollection = true;

		[DefaultValue(true)]
		public bool UpdateControlOriginalCollection
		{
			get { return iupdateControlOriginalCollection; }
			set { iupdateControlOriginalCollection = value; }
		}

		#region IComMasterSublistView Members

		public string[] CurrentSorting
		{
			get { return SubListControl.SortingExpressions; }
		}

		/// <summary>
		/// Called when delete fails.
		/// </summary>
		/// <param name="errorMessage">The error message.</param>
		/// <param name="errorCode">The error code.</param>
		/// <param name="e">The exception.</param>
		public void OnDeleteFailed(string errorMessage, int errorCode, Exception e)
		{
			Context.ViewManager.ShowMessage(errorCode, errorMessage, e.ToStringOrEmpty());
		}

		/// <summary>
		/// Raises the delete failed event.
		/// </summary>
		/// <param name="e">The exception.</param>
		public void OnDeleteFailed(OptimaMessageException e)
		{
			mViewContext.ViewManager.ShowMessage(e);
		}

		#endregion


		#region IInitialableView Members
		/// <summary>
		/// Initializes the specified initializer.
		/// </summary>
		/// <param name="initializer">The initializer.</param>
		public void Init(IInitializer initializer)
		{
			initializer.Init(this);
		}
		#endregion

		#region ISessionView Members
		/// <summary>
		/// Views registering for session tracking are not kept.
		/// </summary>
		void ICanTrackSession.Register(IChangeableSessionView sessionView)
		{
		}

		/// <summary>
		/// Gets or sets the session.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IAdoSession Session
		{
			get
			{
				return mSession;
			}
			set
			{
				mSession = value;
			}
		}

		/// <summary>
		/// Gets or sets the view context.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewContext ViewContext
		{
			get
			{
				return mViewContext;
			}
			set
			{
				mViewContext = value;
			}
		}
		#endregion

		#region ISupportLogView Members
		/// <summary>
		/// Redirects messages of the view manager to the specified log.
		/// </summary>
		/// <param name="log">The log.</param>
		public void RedirectMessages(ILog log)
		{
			mViewContext.ViewManager.RedirectMessages(log);
		}
		#endregion

		#region ICreationalView Members
		IViewFactory ICreationalView.ViewFactory
		{
			get { return mViewContext.ViewManager; }
		}
		#endregion

		#region IComSublistMoverView Members
		/// <summary>
		/// Gets the current collection item.
		/// </summary>
		/// <value>The current collection item.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object CurrentCollectionItem
		{
			get
			{
				return mCollectionControl.CurrentItem;
			}
		}

		public event EventHandler<SublistMoverEventArgs> Remove
		{
			add
			{
				Events.AddHandler(EventRemoved, value);
			}
			remove
			{
				Events.RemoveHandler(EventRemoved, value);
			}
		}

		protected virtual void OnRemove(SublistMoverEventArgs e)
		{
			var listener = Events[EventRemoved] as EventHandler<SublistMoverEventArgs>;
			if (listener != null)
			{
				listener(this, e);
			}
		}

		public event EventHandler<SublistMoverEventArgs> Add
		{
			add
			{
				Events.AddHandler(EventAdded, value);
			}
			remove
			{
				Events.RemoveHandler(EventAdded, value);
			}
		}

		protected virtual void OnAdd(SublistMoverEventArgs e)
		{
			var listener = Events[EventAdded] as EventHandler<SublistMoverEventArgs>;
			if (listener != null)
			{
				listener(this, e);
			}
		}

		public event EventHandler<SublistMoverEventArgs> Select
		{
			add
			{
				Events.AddHandler(EventSelect, value);
			}
			remove
			{
				Events.RemoveHandler(EventSelect, value);
			}
		}
		
		protected virtual void OnSelect(SublistMoverEventArgs e)
		{
			var listener = Events[EventSelect] as EventHandler<SublistMoverEventArgs>;
			if (listener != null)
			{
				listener(this, e);
			}
		}


		/// <summary>
		/// Called when [remove].
		/// </summary>
		/// <param name="args">The <see cref="SublistMoverEventArgs"/> instance containing the event data.</param>
		void IComSublistMoverView.OnRemove(SublistMoverEventArgs args)
		{
			// The explicit interface member forwards to the protected virtual raiser, so a derived
			// class can override how the event is raised.
			OnRemove(args);
		}

		/// <summary>
		/// Called when [add].
		/// </summary>
		/// <param name="args">The <see cref="SublistMoverEventArgs"/> instance containing the event data.</param>
		void IComSublistMoverView.OnAdd(SublistMoverEventArgs args)
		{
			OnAdd(args);
		}

		/// <summary>
		/// Called when On Select.
		/// </summary>
		/// <param name="args">The <see cref="SublistMoverEventArgs"/> instance containing the event data.</param>
		void IComSublistMoverView.OnSelect(SublistMoverEventArgs args)
		{
			OnSelect(args);
		}

		#endregion

		public override System.Windows.Forms.ContainerControl ContainerControl
		{
			get { return base.ContainerControl; }
			set
			{
				base.ContainerControl = value;
				// The context is taken from the hosting container when it provides one. Otherwise
				// the previous ViewContext stays in place.
				if (value is IContextable)
				{
					mViewContext = ((IContextable)value).Context;
				}
				// A container that tracks changes gets this manager registered as one of its
				// changeable views.
				if (value is ICanTrackChanges)
				{
					((ICanTrackChanges)value).Register(this);

				}
			}
		}

		#region Private Methods
		private void OnDataSourceChanged()
		{
			var listener = Events[EventDataSourceChanged] as EventHandler<DataSourceEventArgs>;

			if (listener != null)
			{
				listener(this, new DataSourceEventArgs(Collection, mDataSource));
			}
		}

		private void OnCollectionChanged()
		{
			var listener = Events[EventCollectionChanged] as EventHandler;

			if (listener != null)
			{
				listener(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Variables
		/// <summary>
		/// These static keys name entries in the component's Events list. The keys are shared by
		/// all instances, but each instance holds its own handlers.
		/// </summary>
		static readonly object EventLoadData = new object();
		static readonly object EventDataSourceChanged = new object();
		static readonly object EventCollectionChanged = new object();
		static readonly object EventDataChanged = new object();
		static readonly object EventRemoved = new object();
		static readonly object EventAdded = new object();
		static readonly object EventSelect = new object();

		ISublistControl mCollectionControl = null;
		ISublistControl mSubListControl = null;
		OpButton mAddButton = null;
		OpButton mRemoveButton = null;
		OpButton mClearButton = null;
		ICollection mCollection = null;
		object mDataSource = null;
		ViewContext mViewContext = null;

		bool mAskForDelete = true;
		bool mAskClear = false;
		bool mIsDirty = false;
		IAdoSession mSession;
		ListParameters mListParameters = new ListParameters();
		private readonly ComSubListMoverPresenter mPresenter;

		private void UpdateOriginalCollectionDataControl(ICollection collection)
		{
			// When this is false, the sublist control's original collection is never set or
			// cleared, not even when the control is swapped.
			if (!UpdateControlOriginalCollection)
				return;

			var control = SubListControl as IOriginalCollectionDataControl;
			if (control != null)
			{
				control.OriginalDataSourceCollection = collection;
			}
		}

		#endregion //Variables
	}
}
