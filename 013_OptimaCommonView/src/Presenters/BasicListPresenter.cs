/*
 * Handles adding, editing and deleting items in a list view, and supplies the view's data source.
 * AddNew and Edit first run an overridable hook that may cancel the operation. If it is not
 * cancelled, they subscribe to the edit view's Saved and Cancelled events, and ItemAdded or
 * ItemEdited is raised once that view reports it was closed after saving. The handler delegates
 * are kept in fields so the same instances can be detached later, and each call replaces the
 * previously stored pair. Deleting removes items from the IBindingList that ConvertDataSource
 * captured when the source was assigned or reloaded.
 */
using System;
using System.ComponentModel;

using Optima.Common.Helpers;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Querying;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.Presenters
{
    public class BasicListPresenter<T> : ComplexPresenter<T>, IListPresenter where T : ISimpleListView, IProceduralView, IInitialableView
    {
        /// <summary>
        /// Maps a list item to its key; GetItemKey forwards to it, and ReloadDataSource hands
        /// GetItemKey to the view so the view can find its position again after a reload.
        /// </summary>
        private readonly GetItemKeyDelegate keyDelegate;
        /// <summary>
        /// Anonymous delegates can only be unsubscribed through the same reference, so the
        /// subscribed instances are stored here and cleared once they are detached.
        /// </summary>
        private SavedEventHandler addingSavedHandler;
        private EventHandler addingCancelledHandler;
        private SavedEventHandler editingSavedHandler;
        private EventHandler editingCancelledHandler;
        /// <summary>
        /// Set only by ConvertDataSource, and null when the source offers no IBindingList; in that
        /// case DeleteItem removes nothing.
        /// </summary>
        private IBindingList dataSource;

		public BasicListPresenter(T view, GetItemKeyDelegate itemKeyDelegate)
            : base(view)
        {
            this.keyDelegate = itemKeyDelegate;
        }

        #region Events

        public event EventHandler<BasicListItemAddedEventArgs> ItemAdded;
        public event EventHandler<BasicListItemEditedEventArgs> ItemEdited;
        public event EventHandler<BasicListItemsDeletedEventArgs> ItemsDeleted;

		public event System.EventHandler<Optima.Common.View.Presenters.ListEventArgs.ItemCountChangedEventArgs> ItemCountChanged;

        #endregion

        #region Adding

        /// <summary>
        /// If the hook throws, Cancel is forced to true so the finally block runs the cancellation
        /// hook before the exception propagates; no handlers are attached in that case.
        /// </summary>
        public void AddNew(BasicListItemAddingEventArgs e)
        {
            try
            {
                this.OnItemAdding(e);
            }
            catch
            {
                e.Cancel = true;
                throw;
            }
            finally
            {
                if (e.Cancel)
                {
                    this.OnAddingItemCancelled(e);
                }
            }

            if (!e.Cancel)
            {
                // The closures capture e, so later Saved and Cancelled callbacks know which add
                // request they complete.
                this.addingSavedHandler = delegate(object o, SavedEventArgs ev)
                {
                    this.HandleAddingSaved(e, ev);
                };
                this.addingCancelledHandler = delegate(object o, EventArgs ev)
                { 
                    this.HandleAddingCancelled(e, ev); 
                };

                e.EditView.Saved += this.addingSavedHandler;
                e.EditView.Cancelled += this.addingCancelledHandler;
            }
        }

        protected virtual void OnItemAdding(BasicListItemAddingEventArgs e)
        {
        }

        private void RaiseItemAddedWhenClosed(BasicListItemAddedEventArgs e)
        {
            if (e.ViewClosed)
            {
                this.OnItemAdded(e);
            }
        }

        protected virtual void OnItemAdded(BasicListItemAddedEventArgs e)
        {
            if (this.ItemAdded != null)
            {
                this.ItemAdded(this, e);
            }
        }

        protected void OnAddingItemCancelled(BasicListItemAddingEventArgs e)
        {
        }

        /// <summary>
        /// Saved can arrive while the view stays open, so handlers are detached only when
        /// ViewClosed is set, and ItemAdded is raised only in that same case.
        /// </summary>
        private void HandleAddingSaved(BasicListItemAddingEventArgs e, SavedEventArgs savedArgs)
        {
            if (savedArgs.ViewClosed)
            {
                this.DetachAddingHandlers(e.EditView);
            }

            this.RaiseItemAddedWhenClosed(new BasicListItemAddedEventArgs(e, savedArgs));
        }

        /// <summary>
        /// A cancel that follows an earlier save counts as a completed add. Cancelled normally
        /// carries plain EventArgs, so the cast yields null and new SavedEventArgs(true) is used
        /// instead.
        /// </summary>
        private void HandleAddingCancelled(BasicListItemAddingEventArgs e, EventArgs args)
        {
            this.DetachAddingHandlers(e.EditView);

            if (e.EditView.WasSaved)
            {
                this.RaiseItemAddedWhenClosed(new BasicListItemAddedEventArgs(e, args as SavedEventArgs ?? new SavedEventArgs(true)));
                return;
            }

            this.OnAddingItemCancelled(e);
        }

        /// <summary>
        /// The null checks make repeated calls harmless; for example, a save that closes the view
        /// detaches both handlers, and a later cancel finds both fields null.
        /// </summary>
        private void DetachAddingHandlers(ISavableView view)
        {
            if (this.addingSavedHandler != null)
            {
                view.Saved -= this.addingSavedHandler;
                this.addingSavedHandler = null;
            }

            if (this.addingCancelledHandler != null)
            {
                view.Cancelled -= this.addingCancelledHandler;
                this.addingCancelledHandler = null;
            }
        }

        #endregion

        #region Editing

        /// <summary>
        /// Mirrors AddNew for editing: the hook may cancel or throw, and only a request that is not
        /// cancelled subscribes to the edit view's events.
        /// </summary>
        public void Edit(BasicListItemEditingEventArgs e)
        {
            try
            {
                this.OnItemEditing(e);
            }
            catch
            {
                e.Cancel = true;
                throw;
            }
            finally
            {
                if (e.Cancel)
                {
                    this.OnEditingItemCancelled(e);
                }
            }

            if (!e.Cancel)
            {
                this.editingSavedHandler = delegate(object o, SavedEventArgs ev)
                { 
                    this.HandleEditingSaved(e, ev); 
                };
                this.editingCancelledHandler = delegate(object o, EventArgs ev) 
                { 
                    this.HandleEditingCancelled(e, ev); 
                };

                e.EditView.Saved += this.editingSavedHandler;
                e.EditView.Cancelled += this.editingCancelledHandler;
            }
        }

        protected virtual void OnItemEditing(BasicListItemEditingEventArgs e)
        {
        }

        private void RaiseItemEditedWhenClosed(BasicListItemEditedEventArgs e)
        {
            if (e.ViewClosed)
            {
                this.OnItemEdited(e);
            }
        }

        protected virtual void OnItemEdited(BasicListItemEditedEventArgs e)
        {
            if (this.ItemEdited != null)
            {
                this.ItemEdited(this, e);
            }
        }

        protected void OnEditingItemCancelled(BasicListItemEditingEventArgs e)
        {
        }

        /// <summary>
        /// As with adding, ItemEdited is raised and the handlers are detached only when the save
        /// also closed the view.
        /// </summary>
        private void HandleEditingSaved(BasicListItemEditingEventArgs e, SavedEventArgs savedArgs)
        {
            if (savedArgs.ViewClosed)
            {
                this.DetachEditingHandlers(e.EditView);
            }

            this.RaiseItemEditedWhenClosed(new BasicListItemEditedEventArgs(e, savedArgs));
        }

        private void HandleEditingCancelled(BasicListItemEditingEventArgs e, EventArgs args)
        {
            this.DetachEditingHandlers(e.EditView);

            // This path calls OnItemEdited directly rather than RaiseItemEditedWhenClosed, so no
            // ViewClosed check is made here.
            if (e.EditView.WasSaved)
            {
                this.OnItemEdited(new BasicListItemEditedEventArgs(e, args as SavedEventArgs ?? new SavedEventArgs(true)));
                return;
            }

            this.OnEditingItemCancelled(e);
        }

        private void DetachEditingHandlers(ISavableView view)
        {
            if (this.editingSavedHandler != null)
            {
                view.Saved -= this.editingSavedHandler;
                this.editingSavedHandler = null;
            }

            if (this.editingCancelledHandler != null)
            {
                view.Cancelled -= this.editingCancelledHandler;
                this.editingCancelledHandler = null;
            }
        }

        #endregion

        #region Deleting

        public void Delete(object[] items, bool log)
        {
            this.Delete(items);
        }

        /// <summary>
        /// Subclasses override this to change the multi-delete mode; the base class always returns
        /// WhenNotBlocked.
        /// </summary>
        public virtual DeleteManyItems AllowDeleteManyItems
        {
            get
            {
                return DeleteManyItems.WhenNotBlocked;
            }
        }
 
        /// <summary>
        /// Each item is removed through DeleteItem, and then one ItemsDeleted event is raised for
        /// the whole array. An empty array still raises that event.
        /// </summary>
        public void Delete(object[] items)
        {
            foreach (var item in items)
            {
                this.DeleteItem(item);
            }
            OnItemsDeleted(items);
        }

        protected virtual void DeleteItem(object item)
        {
            if (this.dataSource != null)
            {
                this.dataSource.Remove(item);
            }
        }

        protected virtual void OnItemsDeleted(object[] items)
        {
            if (this.ItemsDeleted != null)
            {
                this.ItemsDeleted(this, new BasicListItemsDeletedEventArgs(items));
            }
        }

        #endregion

		public object GetItemKey(object item)
		{
			return this.keyDelegate(item);
		}

        /// <summary>
        /// A DataTable, for example, is an IListSource whose GetList returns a DataView, which is
        /// an IBindingList, so that view is stored and returned. Any other object is returned
        /// unchanged, and dataSource is left null.
        /// </summary>
        protected object ConvertDataSource(object dataSource)
        {
            this.dataSource = null;
            if (dataSource is IBindingList)
            {
                this.dataSource = (IBindingList)dataSource;
            }
            else if (dataSource is IListSource)
            {
                var list = ((IListSource)dataSource).GetList();
                if (list is IBindingList)
                {
                    this.dataSource = (IBindingList)list;
                }
            }

            if (this.dataSource != null)
            {
                return this.dataSource;
            }

            return dataSource;
        }

        protected virtual object CreateDataSource()
        {
            return null;
        }

        /// <summary>
        /// When CreateDataSource returns null, the view's current data source is left untouched.
        /// </summary>
        void IListPresenter.AssignDataSource()
        {
            var newDataSource = this.CreateDataSource();
            if (newDataSource != null)
            {
                this.View.DataSource = this.ConvertDataSource(newDataSource);
            }
        }

        /// <summary>
        /// With no new source, the view just refreshes its existing data; otherwise it receives the
        /// converted source plus the key function it uses to restore the current item.
        /// </summary>
        void IListPresenter.ReloadDataSource(bool resyncDesiredPosition)
        {
            var newDataSource = this.CreateDataSource();
            if (newDataSource != null)
            {
                this.View.ReloadDataSource(this.ConvertDataSource(newDataSource), this.GetItemKey, resyncDesiredPosition);
            }
            else
            {
                this.View.RefreshData();
            }
        }
    }

	public class BazEdycjaPresenter : ComEditPresenter<IBazEdycjaView>
	{
		public BazEdycjaPresenter(IBazEdycjaView view) : base(view) { }

		/// <summary>
		/// Always returns true for BlockInCIV.
		/// </summary>
		protected override bool BlockInCIV { get { return true; } }
	}
}
