/*
 * Presents a COM-backed collection as a list view and turns the view's add, edit, clone and delete
 * requests into changes on that collection and its ADO session. When the view raises
 * CollectionChanged, the presenter wraps the collection in an OpCollection helper that snapshots
 * and restores item state, and it rebuilds the row-deleting strategy; add and edit need that
 * helper to exist first. Add and edit save an item's state, attach to the editing view's Saved and
 * Cancelled events, and on completion accept or restore that state and optionally save the
 * session. Whether the session is saved depends on the view's dirty flag, its save-session mode
 * and the SaveMode flags. Data-source loading, lookup selection, and filter and parameter hand-off
 * to analyses and printouts are also routed through here.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using CDNBase;
using App.ListBinding;
using Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Proxy;
using Optima.Common.View.DynamicParametersLanguage;
using Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources;
using Optima.Common.View.Presenters.Analizy;
using Optima.Common.View.Presenters.Helpers;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.Presenters.Strategies;
using Optima.Common.View.Presenters.Wydruki;
using Optima.Common.log4netExtensions;
using System.ServiceModel;
using Optima.Common.Exceptions;
using IVerifiable = CALREBEXBase.IVerifiable;

namespace Optima.Common.View.Presenters
{
	public class ComListPresenter<T> : ComplexPresenter<T>, IComListPresenter
		where T : IComListView
	{
		/// <summary>
		/// One logger shared by every instance of the same closed generic type;
		/// PrepareItemsToDelete uses it.
		/// </summary>
		static readonly log4net.ILog log = log4net.LogManager.GetLogger( typeof( ComListPresenter<T> ) );

		/// <summary>
		/// Set only when the view implements ILookupListView; when it is null, every lookup
		/// behaviour (SupportsLookup, AcceptItem, Cancel, closest-record search) is skipped.
		/// </summary>
		readonly ILookupListView lookupView;
		readonly string keyField;
		protected OpCollection collectionHelper;
		/// <summary>
		/// Created on the first DataSourceChanged and reused afterwards, so every check on it below
		/// is null until the view supplies a data source.
		/// </summary>
		ComListDataSourceBinder dataSourceHelper;
		/// <summary>
		/// Becomes true on the first LoadData and never goes back; until then, a change to
		/// FilterExpression does not trigger a reload.
		/// </summary>
		bool dataSourceHasValue;
		readonly GetItemKeyDelegate getItemKeyDelegate;

		/// <summary>
		/// These handler fields keep the lambdas that capture the event args so the same delegates
		/// can be unsubscribed later; each field holds one pair at a time.
		/// </summary>
		SavedEventHandler addingSavedHandler;
		EventHandler addingCancelledHandler;
		SavedEventHandler editingSavedHandler;
		EventHandler editingCancelledHandler;

		GetDataSourceDelegate dataSourceDelegate;
		string filterExpression = string.Empty;
		bool manageCollectionState;
		SearchStatePropertyMode searchStatePropMode;
		/// <summary>
		/// Maps each list item passed to Delete to its collection item; GetDeleteDescription and
		/// OnItemsDeleted read it, so it must be filled by PrepareItemsToDelete first.
		/// </summary>
		internal IDictionary<object, object> deletedItemsDict;
		bool customClone;

		public event EventHandler<ComListItemAddedEventArgs> ItemAdded;
		public event EventHandler<ComListItemEditedEventArgs> ItemEdited;
		public event EventHandler<ComListItemEditingEventArgs> ItemEditingCancelled;
		public event EventHandler<ComListItemsDeletedEventArgs> ItemsDeleted;
		public event EventHandler<ItemCountChangedEventArgs> ItemCountChanged;
		public event EventHandler<ComListItemDeleteDescriptionEventArgs> CustomDeleteDescription;

		/// <summary>
		/// Subscribes to the view's data-source, collection and load events, so the collection
		/// helper and binder are built in response to the view and not here.
		/// </summary>
		public ComListPresenter( T view, string keyField, GetItemKeyDelegate itemKeyDelegate )
			: base( view )
		{
			this.keyField = string.Empty;
			this.filterExpression = string.Empty;
			deletingStrategy = new CompositeChangingRowDeletingStrategy();
			view.DataSourceChanged += View_DataSourceChanged;
			view.CollectionChanged += View_CollectionChanged;
			view.LoadData += View_LoadData;
			getItemKeyDelegate = itemKeyDelegate;
			this.keyField = keyField;
			this.lookupView = view as ILookupListView;
		}

		public ComListPresenter( T view )
			: this( view, null, null )
		{
		}

		/// <summary>
		/// A lookup view decides the action mode itself; other views use the base presenter's rule.
		/// </summary>
		protected override ActionMode GetCurrentActionMode()
		{
			if( lookupView != null )
			{
				return lookupView.GetActionMode();
			}
			return base.GetCurrentActionMode();
		}

		/// <summary>
		/// The composite object never changes; only its embedded strategy is replaced, both by the
		/// protected setter and by every OnCollectionChanged, which overwrites whatever a subclass
		/// set.
		/// </summary>
		private readonly CompositeChangingRowDeletingStrategy deletingStrategy;
		public IRowDeletingStrategy DeletingStrategy
		{
			get
			{
				return deletingStrategy;
			}
			protected set
			{
				deletingStrategy.EmbdedStrategy = value;
			}
		}

		public virtual bool ManageCollectionState
		{
			get { return manageCollectionState; }
			set { manageCollectionState = value; }
		}

		public SearchStatePropertyMode SearchStatePropertyInAllInterfaces
		{
			get { return searchStatePropMode; }
			set { searchStatePropMode = value; }
		}

		public virtual bool CustomClone
		{
			get { return customClone; }
			set { customClone = value; }
		}

		/// <summary>
		/// Assigning the same value does nothing; a new value reloads the view only after data has
		/// been loaded once.
		/// </summary>
		public string FilterExpression
		{
			get
			{
				return filterExpression;
			}

			set
			{
				if( filterExpression != value )
				{
					filterExpression = value;
					if( dataSourceHasValue )
					{
						ReloadDataSource();
					}
				}
			}
		}

		#region Implementation of IListPresenter

		/// <summary>
		/// Does nothing if the args arrive already cancelled. If OnItemAdding throws, the args are
		/// marked cancelled before rethrowing, so the finally block rolls back a partly added item
		/// through OnItemAddingCancelled either way.
		/// </summary>
		public void AddNew( ComListItemAddingEventArgs e )
		{
			if( e.Cancel )
			{
				return;
			}

			try
			{
				OnItemAdding( e );
			}
			catch
			{
				e.Cancel = true;

				throw;
			}
			finally
			{
				if( e.Cancel )
				{
					OnItemAddingCancelled( e );
				}
			}
		}

		/// <summary>
		/// Same protocol as AddNew: pre-cancelled args are ignored, and an exception or a cancel
		/// during OnItemEditing restores the item's saved state.
		/// </summary>
		public void Edit( ComListItemEditingEventArgs e )
		{
			if( e.Cancel )
			{
				return;
			}

			try
			{
				OnItemEditing( e );
			}
			catch
			{
				e.Cancel = true;

				throw;
			}
			finally
			{
				if( e.Cancel )
				{
					OnItemEditingCancelled( e );
				}
			}
		}

		public void CancelAddNew( ComListItemAddingEventArgs e )
		{
			OnItemAddingCancelled( e );
		}

		public void CancelEdit( ComListItemEditingEventArgs e )
		{
			OnItemEditingCancelled( e );
		}

		/// <summary>
		/// Runs the normal add path with the Clone flag set, so OnItemAdding first looks up the
		/// source item behind the current list item.
		/// </summary>
		public void Clone( ComListItemAddingEventArgs e )
		{
			e.Clone = true;
			AddNew( e );
		}

		/// <summary>
		/// Requires that PrepareItemsToDelete has put the item into deletedItemsDict, otherwise the
		/// indexer throws. The default text is the named property of the list item or, when no
		/// field name is given, the key of the collection item; CustomDeleteDescription handlers
		/// may then overwrite it.
		/// </summary>
		public virtual string GetDeleteDescription( object item )
		{
			object collItem = this.deletedItemsDict[ item ];
			ComListItemDeleteDescriptionEventArgs args = new ComListItemDeleteDescriptionEventArgs( item, collItem );

			if( !string.IsNullOrEmpty( this.DeleteDecriptionFieldName ) )
			{
				args.DeleteDescription = ReflectionHelper.GetProperty( item, this.DeleteDecriptionFieldName ) as string;
			}
			else
			{
				args.DeleteDescription = GetItemKey( collItem ).ToString();
			}

			this.OnCustomDeleteDescription( args );

			return args.DeleteDescription;
		}

		private void OnCustomDeleteDescription( ComListItemDeleteDescriptionEventArgs args )
		{
			if( this.CustomDeleteDescription != null )
			{
				this.CustomDeleteDescription( this, args );
			}
		}

		public virtual string DeleteDecriptionFieldName
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Builds the item map first and then deletes its keys, so null list items, which make the
		/// map fail, leave an earlier map in place.
		/// </summary>
		public virtual void Delete( object[] items, bool log )
		{
			this.PrepareItemsToDelete( items );

			using( var deleter = new RowsDeletingManager( this.Context, this.View, this.DeletingStrategy, log, new Action<object[]>( OnItemsDeleted ), new Action<RowDeletingStrategyErrorEventArgs>( OnDeleteItemError ), new Func<object, string>( GetDeleteDescription ) ) )
			{
				deleter.Delete( this.deletedItemsDict.Keys.ToArray() );
			}
		}

		/// <summary>
		/// For key field ID and an item whose key is 42 this yields the filter "ID = 42", used to
		/// find the collection item by filter.
		/// </summary>
		protected string GetItemFilter( object item )
		{
			return KeyField + " = " + GetItemKey( item );
		}

		/// <summary>
		/// DataRow items are first looked up by collection index; if that gives nothing, the
		/// collection is queried with the key filter. Items that are not DataRows are unwrapped
		/// with GetRealItem and returned directly.
		/// </summary>
		public object GetCollectionItem( object item )
		{
			if( CanConvertListItem( item ) )
			{
				object collectionItem = null;
				if( collectionHelper != null && collectionHelper.HaveCount )
				{
					int index = GetCollectionItemIndex( item );
					if( index != -1 )
					{
						// The indexed lookup runs inside ComHelper.Try; if collectionItem is still
						// null afterwards, the filter lookup below is used.
						ComHelper.Try( () => collectionItem = Collection[ index ] );
					}
				}
				if( collectionItem == null )
				{
					string filter = GetItemFilter( item );
					collectionItem = Collection[ filter ];
				}
				return collectionItem;
			}

			return item.GetRealItem();
		}

		/// <summary>
		/// Data rows carry their own collection index; other items are located through the
		/// collection helper, and -1 means not found or no helper yet.
		/// </summary>
		public int GetCollectionItemIndex( object item )
		{
			int index = -1;

			if( ComListDataSourceBinder.IsDataRowObject( item.GetRealItem() ) )
			{
				index = ComListDataSourceBinder.GetRowCollectionIndex( item.GetRealItem() );
			}
			else if( collectionHelper != null )
			{
				index = collectionHelper.GetCollectionItemIndex( item.GetRealItem() );
			}

			return index;
		}

		public int GetDataSourceItemIndex( object item )
		{
			if( dataSourceHelper != null )
			{
				return dataSourceHelper.GetItemIndex( item );
			}
			return -1;
		}
		#endregion

		#region IList Members

		public void RefreshData()
		{
			base.View.RefreshData();
		}

		public void ReloadDataSource()
		{
			base.View.ReloadDataSource();
		}

		public void ReloadDataSource( bool keepPosition, bool keepSelection )
		{
			base.View.ReloadDataSource( keepPosition, keepSelection );
		}

		#endregion

		public void DataSourceHelperOnItemEditing( ComListItemEditingEventArgs e )
		{
			if( dataSourceHelper != null )
			{
				dataSourceHelper.OnItemEditing( e );
			}
		}

		#region Helper consumer methods

		/// <summary>
		/// Called when an add view starts: the view's Saved and Cancelled events are routed to
		/// OnAddingSaved and OnAddingCancelled with the original args, and in-place validation is
		/// hooked when the view supports it.
		/// </summary>
		void IComListPresenter.OnAddingStarted( ComListItemAddingEventArgs e )
		{
			addingSavedHandler = ( o, ev ) => OnAddingSaved( e, ev );
			addingCancelledHandler = ( o, ev ) => OnAddingCancelled( e, ev );

			e.SavableView.Saved += addingSavedHandler;
			e.SavableView.Cancelled += addingCancelledHandler;

			if( e.SavableView is ISavableViewExt )
			{
				( (ISavableViewExt)e.SavableView ).Validating += View_EditInPlaceValidating;
			}
		}

		/// <summary>
		/// Edit counterpart of OnAddingStarted, routing to OnEditingSaved and OnEditingCancelled.
		/// </summary>
		void IComListPresenter.OnEditingStarted( ComListItemEditingEventArgs e )
		{
			editingSavedHandler = ( o, ev ) => OnEditingSaved( e, ev );
			editingCancelledHandler = ( o, ev ) => OnEditingCancelled( e, ev );

			e.SavableView.Saved += editingSavedHandler;
			e.SavableView.Cancelled += editingCancelledHandler;

			if( e.SavableView is ISavableViewExt )
			{
				( (ISavableViewExt)e.SavableView ).Validating += View_EditInPlaceValidating;
			}
		}
		#endregion
		#region Public part

		protected string KeyField
		{
			get
			{
				return keyField;
			}
		}

		protected virtual IAdoSession Session
		{
			get
			{
				return SessionCore;
			}
		}

		/// <summary>
		/// Creates the session lazily on first access and stores it on the view, so the list and
		/// every sub-edit view registered later share one session.
		/// </summary>
		protected internal override IAdoSession SessionCore
		{
			get
			{
				if( base.View.Session == null )
				{
					base.View.Session = Context.OptimaAccess.CreateSession();
				}

				return base.View.Session;
			}
		}

		/// <summary>
		/// Saving needs a collection, a session and a dirty view; the view's save-session mode then
		/// decides, given whether the view is closing.
		/// </summary>
		protected virtual bool CanSave( bool closing )
		{
			if( ( Collection == null ) || ( Session == null ) )
			{
				return false;
			}
			if( this.View.IsDirty )
			{
				return this.View.SaveSession.Value( closing );
			}

			return false;
		}

		protected virtual ComListSessionSaveMode SaveMode
		{
			get
			{
				return ComListSessionSaveMode.Default;
			}
		}

		/// <summary>
		/// Both conditions must hold: for OnAdded, CanSave(false) must be true and SaveMode must
		/// include the OnAdded flag. The default SaveMode is Default.
		/// </summary>
		protected bool ShouldSaveSession( ComListSessionSaveMode action )
		{
			bool closing = ( action == ComListSessionSaveMode.OnClose );

			return CanSave( closing ) && SaveMode.ContainsFlag( action );
		}

		/// <summary>
		/// Returns true only when a save ran. That save skips the CanSave check and never closes
		/// the view.
		/// </summary>
		protected bool Save( ComListSessionSaveMode action )
		{
			if( ShouldSaveSession( action ) )
			{
				Save( false, false );
				return true;
			}
			return false;
		}

		public void Save()
		{
			Save( true );
		}

		public void Reset()
		{
			// Reloads the collection and then the view's data source, keeping the current position
			// but not the selection.
			collectionHelper.Reload();
			ReloadDataSource( true, false );
		}

		public void CancelChanges()
		{
			// Returns the collection to the snapshot taken in OnCollectionChanged.
			collectionHelper.RestoreFirstCollectionState();
		}

		private void Save( bool saveAndClose )
		{
			Save( saveAndClose, true );
		}

		/// <summary>
		/// Collection state is accepted before anything else, so even when no session save happens,
		/// pending item states are committed. A save that does not close resyncs the session if
		/// allowed and resets the view; a save with close closes the view without resync.
		/// </summary>
		private void Save( bool saveAndClose, bool unconditional )
		{
			collectionHelper.AcceptState();

			if( !unconditional || CanSave( saveAndClose ) )
			{
				Session.Save();
				if( AllowResyncAfterSave && !saveAndClose )
				{
					Session.Resync();
				}
			}

			if( saveAndClose )
			{
				base.View.Close();
			}
			else
			{
				base.View.Reset();
			}
		}

		protected virtual bool AllowResyncAfterSave
		{
			get
			{
				return true;
			}
		}

		public ICollection Collection
		{
			get { return View.Collection; }
			set { View.Collection = value; }
		}

		/// <summary>
		/// With no delegate or no collection the view gets a null data source.
		/// </summary>
		protected virtual object CreateDataSource()
		{
			if( dataSourceDelegate != null && Collection != null )
			{
				return dataSourceDelegate( Collection, FilterExpression );
			}
			return null;
		}

		/// <summary>
		/// The session is saved on close only when SaveMode includes OnClose and CanSave(true)
		/// allows it.
		/// </summary>
		protected override void OnClosed()
		{
			base.OnClosed();
			Save( ComListSessionSaveMode.OnClose );
		}

		public void RegisterSubEditView( IChangeableSessionView sessionView )
		{
			RegisterSubEditView( sessionView, ComListSubEditMode.Other );
		}

		/// <summary>
		/// The sub-view shares this session. It saves by itself only when the list's save mode is
		/// Always and SaveMode allows the sub-edit mode, otherwise never. State tracking is on only
		/// for the Other mode. Sub-views that never save are registered with the list view.
		/// </summary>
		public virtual void RegisterSubEditView( IChangeableSessionView sessionView, ComListSubEditMode comListSubEditMode )
		{
			if( sessionView != null )
			{
				sessionView.Session = Session;
				sessionView.SaveSession = View.SaveSession.Always() && SaveMode.CanSave( comListSubEditMode ) ? SaveSessionMode.Normal : SaveSessionMode.Never;
				sessionView.ManageSessionObjectState = comListSubEditMode == ComListSubEditMode.Other ? ManageSessionObjectStateMode.TrackState : ManageSessionObjectStateMode.None;
				if( !sessionView.SaveSession.Ever() )
				{
					View.Register( sessionView );
				}
			}
		}

		public virtual DeleteManyItems AllowDeleteManyItems { get; set; }

		public virtual bool KeepSelectionAfterDelete
		{
			get { return false; }
		}

		/// <summary>
		/// Key lookup order: the supplied delegate, then IIdentity.ID, then a DataRow's
		/// single-column primary key. A row with a two-column key, or any other object, gives null.
		/// </summary>
		public virtual object GetItemKey( object item )
		{
			if( getItemKeyDelegate != null )
			{
				return getItemKeyDelegate( item );
			}
			if( item is IIdentity )
			{
				return ( (IIdentity)item ).ID;
			}
			if( item is DataRow )
			{
				DataRow rowItem = (DataRow)item;
				if( rowItem.Table != null && rowItem.Table.PrimaryKey != null && rowItem.Table.PrimaryKey.Length == 1 )
				{
					return rowItem[ rowItem.Table.PrimaryKey[ 0 ] ];
				}
			}
			return null;
		}

		protected bool CanConvertListItem( object item )
		{
			return item is DataRow;
		}

		/// <summary>
		/// When cloning, the source collection item is found first. With CustomClone the source
		/// item's state is saved and it keeps its own index; otherwise the helper adds a new item
		/// from it and reports the new index. CloneHandled tells consumers whether this presenter
		/// handled the clone.
		/// </summary>
		protected virtual void OnItemAdding( ComListItemAddingEventArgs e )
		{
			e.Session = this.Session;
			e.Collection = Collection;

			object collItem = e.Clone ? GetCollectionItem( e.ListItem ) : null;
			if( e.Clone && CustomClone )
			{
				e.CollectionItem = collectionHelper.SaveState( collItem );
				e.CollectionItemIndex = GetCollectionItemIndex( e.ListItem );
			}
			else
			{
				e.CollectionItem = collectionHelper.AddNew( collItem );
				e.CollectionItemIndex = collectionHelper.GetCollectionNewItemIndex( e.CollectionItem );
			}
			e.CloneHandled = CustomClone == false;

			if( dataSourceHelper != null )
			{
				dataSourceHelper.OnItemAdding( e );
			}
		}

		/// <summary>
		/// The item's state is saved before editing so a cancel can restore it.
		/// </summary>
		protected virtual void OnItemEditing( ComListItemEditingEventArgs e )
		{
			e.Session = Session;
			e.Collection = Collection;
			e.CollectionItem = collectionHelper.SaveState( GetCollectionItem( e.ListItem ) );

			if( dataSourceHelper != null )
			{
				dataSourceHelper.OnItemEditing( e );
			}
		}

		/// <summary>
		/// ToDictionary throws ArgumentNullException on a null item, which is logged, leaving
		/// deletedItemsDict as it was. Duplicate items raise ArgumentException, which is not
		/// caught.
		/// </summary>
		protected virtual void PrepareItemsToDelete( object[] items )
		{
			try
			{
				deletedItemsDict = items.ToDictionary(
					key => key,
					value => GetCollectionItem( value ) );
			}
			catch( ArgumentNullException ex )
			{
				log.ErrorSpec( "Kolekcja zawiera argumenty, które mogą być nullem!", ex );
			}
		}

		/// <summary>
		/// Handlers are detached only when the add view closed; while it stays open, further saves
		/// of the same item arrive here again.
		/// </summary>
		void OnAddingSaved( ComListItemAddingEventArgs e, SavedEventArgs ev )
		{
			if( ev.ViewClosed )
			{
				DetachAddingSavableViewEvents( e.SavableView );
			}

			ComListItemAddedEventArgs addedEventArgs = CreateComListItemAddedEventArgs( e, ev );

			SavingCompleted( addedEventArgs );
		}

		/// <summary>
		/// Order matters: the view is marked dirty so CanSave can pass, the item state is accepted,
		/// the session may be saved, and for a view still open the state is saved again so a later
		/// cancel rolls back only to this point. ItemAdded is raised only once the add view has
		/// closed.
		/// </summary>
		private void SavingCompleted( ComListItemAddedEventArgs e )
		{
			CheckCollection();
			View.MakeDirty();

			collectionHelper.NotNull( c => c.AcceptState( e.CollectionItem ) );
			Save( ComListSessionSaveMode.OnAdded );
			if( !e.ViewClosed )
			{
				collectionHelper.NotNull( c => c.SaveState( e.CollectionItem ) );
			}

			if( dataSourceHelper != null )
			{
				dataSourceHelper.OnItemAdded( e );
			}
			if( e.ViewClosed )
			{
				OnItemAdded( e );
			}
			View.OnDataChanged();
		}

		protected virtual void CheckCollection()
		{
		}

		/// <summary>
		/// If the view asks for the item to be deleted on cancel, the new item is dropped through
		/// OnItemAddingCancelled. Otherwise the item is restored to its last saved state, the
		/// session may be saved, and ItemAdded is still raised.
		/// </summary>
		void OnAddingCancelled( ComListItemAddingEventArgs e, EventArgs ev )
		{
			DetachAddingSavableViewEvents( e.SavableView );

			if( e.SavableView.ShouldDeleteItemOnCancelled )
			{
				OnItemAddingCancelled( e );
				return;
			}
			collectionHelper.NotNull( c => c.RestoreState( e.CollectionItem ) );
			Save( ComListSessionSaveMode.OnAdded );

			OnItemAdded( CreateComListItemAddedEventArgs( e, ev is SavedEventArgs ? (SavedEventArgs)ev : new SavedEventArgs( true ) ) );
		}

		protected virtual void OnItemAdded( ComListItemAddedEventArgs e )
		{
			if( ItemAdded != null )
			{
				ItemAdded( this, e );
			}
			OnItemCountChanged();
		}

		/// <summary>
		/// A custom clone only restores the source item's saved state; every other add cancels the
		/// new item in the collection.
		/// </summary>
		protected virtual void OnItemAddingCancelled( ComListItemAddingEventArgs e )
		{
			if( CustomClone && e.Clone )
			{
				collectionHelper.RestoreState( e.CollectionItem );
			}
			else
			{
				collectionHelper.CancelNew( e.CollectionItem );
			}

			if( dataSourceHelper != null )
			{
				dataSourceHelper.OnItemAddingCompleted( e );
			}
		}

		void OnEditingSaved( ComListItemEditingEventArgs e, SavedEventArgs ev )
		{
			if( ev.ViewClosed )
			{
				DetachEditingSavableViewEvents( e.SavableView );
			}

			ComListItemEditedEventArgs editedEventArgs = CreateComListItemEditedEventArgs( e, ev );

			EditingCompleted( editedEventArgs );
		}

		/// <summary>
		/// Same steps as SavingCompleted, except that the state is saved again before the session
		/// save instead of after it; ItemEdited is raised only when the edit view has closed.
		/// </summary>
		private void EditingCompleted( ComListItemEditedEventArgs e )
		{
			CheckCollection();
			View.MakeDirty();

			collectionHelper.NotNull( c => c.AcceptState( e.CollectionItem ) );
			if( !e.ViewClosed )
			{
				collectionHelper.NotNull( c => c.SaveState( e.CollectionItem ) );
			}
			Save( ComListSessionSaveMode.OnEdited );

			if( dataSourceHelper != null )
			{
				dataSourceHelper.OnItemEdited( e );
			}
			if( e.ViewClosed )
			{
				OnItemEdited( e );
			}
			View.OnDataChanged();
		}

		protected virtual void OnItemEdited( ComListItemEditedEventArgs e )
		{
			if( ItemEdited != null )
			{
				ItemEdited( this, e );
			}
		}

		protected virtual void OnItemEditingCancelled( ComListItemEditingEventArgs e )
		{
			collectionHelper.RestoreState( e.CollectionItem );

			if( dataSourceHelper != null )
			{
				dataSourceHelper.OnItemEditingChanged( e );
			}
			if( ItemEditingCancelled != null )
			{
				ItemEditingCancelled( this, e );
			}
		}

		/// <summary>
		/// items holds only the rows actually deleted. For a prepared map with keys a, b and c
		/// where a and c were deleted, the event reports b as not deleted. The view is marked dirty
		/// only when something was deleted, so an empty result cannot pass CanSave's dirty check.
		/// </summary>
		protected virtual void OnItemsDeleted( object[] items )
		{
			if( items.Length != 0 )
			{
				View.MakeDirty();
			}
			Save( ComListSessionSaveMode.OnDeleted );
			if( dataSourceHelper != null )
			{
				dataSourceHelper.ReloadData( this.KeepSelectionAfterDelete );
			}
			if( ItemsDeleted != null )
			{
				object[] notDeletedItems = deletedItemsDict.Keys.Except( items ).ToArray();
				ItemsDeleted( this, new ComListItemsDeletedEventArgs( items, notDeletedItems ) );
			}
			OnItemCountChanged();
			View.OnDataChanged();
		}

		/// <summary>
		/// Reports the collection's current count, so Collection must not be null when an add or
		/// delete completes.
		/// </summary>
		protected virtual void OnItemCountChanged()
		{
			if( ItemCountChanged != null )
			{
				ItemCountChanged( this, new ItemCountChangedEventArgs( Collection.Count ) );
			}
		}

		/// <summary>
		/// Message exceptions go to the view as they are; any other error is passed on as message,
		/// code and exception.
		/// </summary>
		protected virtual void OnDeleteItemError( RowDeletingStrategyErrorEventArgs e )
		{
			if( e.Exception is OptimaMessageException )
			{
				View.OnDeleteFailed( ( (OptimaMessageException)e.Exception ) );
			}
			else
			{
				View.OnDeleteFailed( e.Message, e.ErrorCode, e.Exception );
			}
		}

		protected virtual void OnSavingError( COMException exception )
		{
			View.OnComError( exception );
		}

		/// <summary>
		/// Called on every collection change; subclasses can return another strategy to be embedded
		/// in the composite one.
		/// </summary>
		protected virtual IRowDeletingStrategy CreateRowDeletingStrategy( OpCollection collection )
		{
			return new ComListRowDeletingStrategy( collection );
		}

		protected int DataSourceItemCount
		{
			get
			{
				if( dataSourceHelper == null )
				{
					return 0;
				}
				return dataSourceHelper.Count;
			}
		}

		protected GetDataSourceDelegate DataSourceDelegate
		{
			get
			{
				return dataSourceDelegate;
			}
			set
			{
				dataSourceDelegate = value;
			}
		}

		internal ComListDataSourceBinder DataSourceHelper
		{
			get
			{
				return dataSourceHelper;
			}
		}
		#endregion

		#region Analizy i wydruki
		/// <summary>
		/// Adds a source for the list's collection only when it is an ADO collection.
		/// </summary>
		protected override IList<IDynamicVariablesSource> CreateDynamicVariablesSources()
		{
			IList<IDynamicVariablesSource> sources = base.CreateDynamicVariablesSources();
			if( View.Collection is IAdoCollection )
			{
				sources.Add( new COMListViewDynamicVariableSource( (IAdoCollection)View.Collection, View ) );
			}

			return sources;
		}

		/// <summary>
		/// A COM error while building the data source is reported and leaves e.DataSource
		/// unassigned, but the loaded flag is still set. In a lookup view the closest record to the
		/// pending search is selected once, and the search info is then cleared so later reloads do
		/// not move the cursor.
		/// </summary>
		void View_LoadData( object sender, DataSourceEventArgs e )
		{
			try
			{
				e.DataSource = CreateDataSource();
			}
			catch( COMException ex )
			{
				View.OnComError( ex );
			}
			if( !dataSourceHasValue )
			{
				dataSourceHasValue = true;
			}
			if( SupportsLookup && Collection != null && lookupView.SearchInfo != null )
			{
				ComListSearchInfoHelper helper = new ComListSearchInfoHelper( Collection );
				int index = helper.FindClosestRecordIndex( lookupView.SearchInfo, FilterExpression );
				if( index != -1 )
				{
					View.SetCurrentItemByIndex( index );
				}
				lookupView.SearchInfo = null;
			}
		}

		/// <summary>
		/// The first data source creates the binder; later ones are passed to the same binder.
		/// </summary>
		void View_DataSourceChanged( object sender, DataSourceEventArgs e )
		{
			if( dataSourceHelper == null )
			{
				dataSourceHelper = new ComListDataSourceBinder( e.DataSource, this, View );
			}
			else
			{
				dataSourceHelper.SetDataSource( e.DataSource );
			}
		}

		void View_CollectionChanged( object sender, EventArgs e )
		{
			OnCollectionChanged();
		}

		/// <summary>
		/// Each new collection gets a fresh helper whose initial state is saved for CancelChanges,
		/// and the deleting strategy is rebuilt over that helper. Add, edit, reset and cancel use
		/// collectionHelper directly, so this must run before any of them.
		/// </summary>
		public void OnCollectionChanged()
		{
			collectionHelper = new OpCollection( Collection, ManageCollectionState, SearchStatePropertyInAllInterfaces );
			collectionHelper.SaveCollectionState();
			deletingStrategy.EmbdedStrategy = CreateRowDeletingStrategy( collectionHelper );
		}

		internal virtual ComListItemAddedEventArgs CreateComListItemAddedEventArgs( ComListItemAddingEventArgs e, SavedEventArgs eventArgs )
		{
			return new ComListItemAddedEventArgs( e, eventArgs );
		}

		internal virtual ComListItemEditedEventArgs CreateComListItemEditedEventArgs( ComListItemEditingEventArgs e, SavedEventArgs eventArgs )
		{
			return new ComListItemEditedEventArgs( e, eventArgs );
		}

		/// <summary>
		/// Removes only the handlers still stored in the fields and clears them, so a second call
		/// does nothing more to Saved and Cancelled.
		/// </summary>
		private void DetachAddingSavableViewEvents( ISavableView addingView )
		{
			if( addingSavedHandler != null )
			{
				addingView.Saved -= addingSavedHandler;
				addingSavedHandler = null;
			}
			if( addingCancelledHandler != null )
			{
				addingView.Cancelled -= addingCancelledHandler;
				addingCancelledHandler = null;
			}
			if( addingView is ISavableViewExt )
			{
				( (ISavableViewExt)addingView ).Validating -= View_EditInPlaceValidating;
			}
		}

		/// <summary>
		/// Validates the collection item behind the edited row when it is IVerifiable; a COM error
		/// cancels the validation and is shown by the view.
		/// </summary>
		void View_EditInPlaceValidating( object sender, ValidatingEditInPlaceListEventArgs e )
		{
			IVerifiable verifiable = GetCollectionItem( e.Item ) as IVerifiable;
			if( verifiable != null )
			{
				try
				{
					verifiable.Verify();
				}
				catch( COMException ex )
				{
					e.Cancel = true;
					View.OnComError( ex );
				}
			}
		}

		/// <summary>
		/// If the edit view never saved, the item is restored and ItemEditingCancelled is raised.
		/// If it saved earlier, the item is rolled back to the last saved state, the session may be
		/// saved, and ItemEdited is raised.
		/// </summary>
		void OnEditingCancelled( ComListItemEditingEventArgs e, EventArgs ev )
		{
			DetachEditingSavableViewEvents( e.SavableView );

			if( !e.SavableView.WasSaved )
			{
				OnItemEditingCancelled( e );
				return;
			}
			collectionHelper.NotNull( c => c.RestoreState( e.CollectionItem ) );
			Save( ComListSessionSaveMode.OnEdited );

			OnItemEdited( CreateComListItemEditedEventArgs( e, ev is SavedEventArgs ? (SavedEventArgs)ev : new SavedEventArgs( true ) ) );
		}

		private void DetachEditingSavableViewEvents( ISavableView editingView )
		{
			if( editingSavedHandler != null )
			{
				editingView.Saved -= editingSavedHandler;
				editingSavedHandler = null;
			}
			if( editingCancelledHandler != null )
			{
				editingView.Cancelled -= editingCancelledHandler;
				editingCancelledHandler = null;
			}
			if( editingView is ISavableViewExt )
			{
				( (ISavableViewExt)editingView ).Validating -= View_EditInPlaceValidating;
			}
		}
		#endregion

		#region IComListPresenter Members

		protected bool SupportsLookup
		{
			get
			{
				return lookupView != null;
			}
		}

		/// <summary>
		/// The current item itself is stored as SelectedItemKey. With no current item, acceptance
		/// still happens when the lookup view accepts many items.
		/// </summary>
		public virtual void AcceptItem()
		{
			if( SupportsLookup )
			{
				object item = View.CurrentItem;
				if( item != null )
				{
					lookupView.SelectedItemKey = item;
					lookupView.OnItemAccepted();
				}
				else if( lookupView.CanAcceptManyItems )
				{
					lookupView.OnItemAccepted();
				}
			}
		}

		public virtual void Cancel()
		{
			if( SupportsLookup )
			{
				lookupView.OnChoiceCanceled();
			}
		}

		protected override void SetParameters( IManager manager )
		{
			base.SetParameters( manager );
		}

		protected override void SetAnalysesParameters( SetAnalysesParametersEventArgs args )
		{
			base.SetAnalysesParameters( args );
			// The list filter is passed to analyses as a global text variable named FiltrApp.
			args.Manager.UstawZmiennaDynamiczna( new DynamicVariable( "FiltrApp", GetFilterExpression(), DynamicVariableValueType.Text, DynamicVariableValueRange.GlobalApp ) );
		}

		/// <summary>
		/// Printouts receive the list filter and the list-window and no-edit modes, and the
		/// procedure id is passed as text.
		/// </summary>
		protected override void SetPrintoutsParameters( SetPrintoutsParametersEventArgs args )
		{
			base.SetPrintoutsParameters( args );
			args.Manager.FiltrAplikacji = GetFilterExpression();
			args.Manager.TypOkna = WydrukTypOkna.Lista;
			args.Manager.TrybEdycji = WydrukTrybEdycji.Brak;
			args.Manager.GenRapReportType = 1;
			args.Manager.GenRapContextAttribute = this.ProcedureId.ToString();
		}

		/// <summary>
		/// Each distinct sort entry of the view becomes one printout sort field, in the view's
		/// order.
		/// </summary>
		List<PoleSortowaniaWydruku> GetListOfFieldsBySort()
		{
			return View.CurrentSorting.Distinct().Select( s => new PoleSortowaniaWydruku( s ) ).ToList();
		}

		/// <summary>
		/// An empty filter is replaced by the expression 1=1, so analyses and printouts always
		/// receive a non-empty filter that matches every row.
		/// </summary>
		string GetFilterExpression()
		{
			if( !string.IsNullOrEmpty( FilterExpression ) )
			{
				return FilterExpression;
			}
			return "1=1";
		}

		protected override void SaveDataBeforeAnalysis( System.ComponentModel.CancelEventArgs args )
		{
			SaveData( ComListSessionSaveMode.OnBeforeAnalysis, args );
		}

		protected override void SaveDataBeforePrintout( System.ComponentModel.CancelEventArgs args )
		{
			SaveData( ComListSessionSaveMode.OnBeforePrintOut, args );
		}

		private void SaveData( ComListSessionSaveMode mode, System.ComponentModel.CancelEventArgs args )
		{
			string errorMessage = String.Empty;
			try
			{
				// When Save returns false, ShouldSaveSession is evaluated again, so the printout
				// or analysis is cancelled only when a save was due but did not run. When Save
				// throws a COMException, the printout or analysis is cancelled and the error
				// message is recorded.
				args.Cancel |= !Save( mode ) && ShouldSaveSession( mode );
			}
			catch( COMException ex )
			{
				args.Cancel = true;
				errorMessage = ex.Message;
			}
			// The message depends on the mode; its blad parameter holds the COM error text, or an
			// empty string when the save was due but did not run.
			if( args.Cancel )
			{
				Context.MessageShower.ShowMessage( mode == ComListSessionSaveMode.OnBeforePrintOut ? OptimaMessageId.PrintWhenSavingFailed : OptimaMessageId.AnalysisWhenSavingFailed,
					new MessageParameter( "blad", errorMessage ) );
			}
		}
		#endregion
	}
}
