using Optima.Common.Helpers;
using Optima.Common.View.Presenters.ListEventArgs;
using System;
using System.ComponentModel;
using System.Linq;

namespace Optima.Common.View.Presenters
{
    /// <remarks><preliminary/></remarks>
    public class ComSublistPresenter : ComListPresenter<IComSublistView>, IAutoNumerationPresenter, ICloneListPresenterBase<ComSublistItemAddingEventArgs>
    {
        /// <summary>
        /// Optional callback taking two ints; it is passed to the collection renumbering as
        /// RenumerationCollection.
        /// </summary>
        private readonly Action<int, int> _afterRenumberLpOnRecordset;

        /// <remarks><preliminary/></remarks>
        public ComSublistPresenter(IComSublistView view, GetDataSourceDelegate dataSourceDelegate) : base(view)
        {
            DataSourceDelegate = dataSourceDelegate;
        }

        /// <remarks><preliminary/></remarks>
        public ComSublistPresenter(IComSublistView view, [Localizable(false)]string keyField, GetItemKeyDelegate itemKeyDelegate) : base(view, keyField, itemKeyDelegate)
        {
        }

        /// <remarks><preliminary/></remarks>
        public ComSublistPresenter(IComSublistView view, [Localizable(false)]string keyField, GetItemKeyDelegate itemKeyDelegate, GetDataSourceDelegate dataSourceDelegate, Action<int, int> afterRenumberLpOnRecordset = null)
            : this(view, keyField, itemKeyDelegate)
        {
            DataSourceDelegate = dataSourceDelegate;
            _afterRenumberLpOnRecordset = afterRenumberLpOnRecordset;
        }

        /// <remarks/>
        public void RefreshNumeration()
        {
            // && binds tighter than ||. Collection-based renumbering runs when there is no data
            // source, or when it is a writable DataTable. Otherwise it refreshes by the ordering
            // property, but only if it is writable.
            if (DataSourceHelper == null || DataSourceHelper.HasDataTable() && !DataSourceHelper.IsReadOnly)
            {
                if (!string.IsNullOrEmpty(View.OrderingFieldName))
                {
                    // Skipped when the view names no ordering field, so the numbering is left as
                    // it is.
                    CollectionHelper.RefreshNumeration(Collection, FilterExpression, View.OrderingFieldName, string.Empty,
                        RenumerationCollection);
                }
            }              
            else
                if (!DataSourceHelper.IsReadOnly && !string.IsNullOrEmpty(View.OrderingProperty))
                {
                    DataSourceHelper.RenumberByProperty(View.OrderingProperty);
                }
        }

        /// <summary>
        /// Called before default behaviour which sets list index. Allows to change default behaviour.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnItemAddingBeforeRenumeration(ComListItemAddingEventArgs e)
        {
        }

        /// <remarks><preliminary/></remarks>
        protected override void OnItemAdding(ComListItemAddingEventArgs e)
        {
            // The base handler runs first, then the hook. Only then is the position number set, so
            // the hook can still change or clear CollectionItem; a null item gets no number.
            base.OnItemAdding(e);
            OnItemAddingBeforeRenumeration(e);

            // The new item takes the next number after the current rows. For example, with 3 rows
            // it gets 4.
            if (View.EnableAutoNumeration && e.CollectionItem != null)
                if (!string.IsNullOrEmpty(View.OrderingProperty))
                    ReflectionHelper.SetProperty(e.CollectionItem, View.OrderingProperty, DataSourceItemCount + 1);
        }

        internal override ComListItemAddedEventArgs CreateComListItemAddedEventArgs(ComListItemAddingEventArgs e, SavedEventArgs ev)
        {
            // Sublist presenters must receive sublist-specific arguments; any other type makes
            // this cast throw InvalidCastException.
            return new ComSublistItemAddedEventArgs((ComSublistItemAddingEventArgs)e, ev);
        }

        internal override ComListItemEditedEventArgs CreateComListItemEditedEventArgs(ComListItemEditingEventArgs e, SavedEventArgs ev)
        {
            return new ComSublistItemEditedEventArgs((ComSublistItemEditingEventArgs)e, ev);
        }

        /// <remarks><preliminary/></remarks>
        protected override void OnItemAdded(ComListItemAddedEventArgs e)
        {
            base.OnItemAdded(e);
            // The view gets the sublist-typed arguments after the base has finished its own
            // handling.
            View.OnItemAdded((ComSublistItemAddedEventArgs)e);
        }

        /// <summary>
        ///   <para>A service method that is called when adding an item is aborted. To be used only when a detail list item is added. Otherwise, the <see cref="OnItemAddingCancelled" /> method is called.</para>
        /// </summary>
        /// <param name="e">A collection with arguments of the event.</param>
        /// <remarks><preliminary/></remarks>
        protected override void OnItemAddingCancelled(ComListItemAddingEventArgs e)
        {
            base.OnItemAddingCancelled(e);
            View.OnItemAddingCancelled((ComSublistItemAddingEventArgs)e);
        }

        /// <remarks><preliminary/></remarks>
        protected override void OnItemEdited(ComListItemEditedEventArgs e)
        {
            base.OnItemEdited(e);
            View.OnItemEdited((ComSublistItemEditedEventArgs)e);
        }

        /// <remarks><preliminary/></remarks>
        protected override void OnItemEditingCancelled(ComListItemEditingEventArgs e)
        {
            base.OnItemEditingCancelled(e);
            View.OnItemEditingCancelled((ComSublistItemEditingEventArgs)e);
        }

        /// <remarks><preliminary/></remarks>
        protected override void OnItemsDeleted(object[] items)
        {
            // For a DataTable source the numbers are rebuilt over the collection before the base removes
            // the items. Otherwise the data source is refreshed after removal.
            if (ShouldRenumerate() && DataSourceHelper.HasDataTable())
            {
                if (!string.IsNullOrEmpty(View.OrderingFieldName))
                {
                    CollectionHelper.RefreshNumeration(Collection, FilterExpression, View.OrderingFieldName, string.Empty,
                        RenumerationCollection);
                }
            }

            base.OnItemsDeleted(items);

            if (ShouldRenumerate() && !DataSourceHelper.HasDataTable())
            {
                if (!string.IsNullOrEmpty(View.OrderingProperty))
                {
                    DataSourceHelper.RenumberByProperty(View.OrderingProperty);
                }
            }
            // The items asked for (PrepareItemsToDelete) that were not deleted.
            object[] remainingItems = deletedItemsDict.Keys.Except(items).ToArray();
            View.OnItemsDeleted(new ComSublistItemsDeletedEventArgs(items, remainingItems));
        }

        /// <summary>
        /// Passes the pair on to the optional callback; does nothing when none was given.
        /// </summary>
        private void RenumerationCollection(int a, int b)
        {
            _afterRenumberLpOnRecordset?.Invoke(a, b);
        }

		private bool ShouldRenumerate()
		{
			// Numbers are maintained only when the view enables it and the source is writable.
			return View.EnableAutoNumeration && !DataSourceHelper.IsReadOnly;
		}

        /// <remarks><preliminary/></remarks>
        public override string DeleteDecriptionFieldName
        {
            get { return View.DeleteDecriptionFieldName; }
        }
        
        /// <summary>
        /// The explicit interface implementation forwards to the inherited Clone.
        /// </summary>
        void ICloneListPresenterBase<ComSublistItemAddingEventArgs>.Clone(ComSublistItemAddingEventArgs e)
        {
            Clone(e);
        }

    }
}
