/*
 * Connects a list control's data source to its presenter and view. An IList or IListSource is held
 * as collection, and when the source is a DataTable or an IAddingNewBindingList the binder listens
 * for new rows or new objects. OnItemAdding stores the item and index the caller prepared. The
 * next AddingNew hands that item to the list, and the next TableNewRow stamps that index on the
 * new DataRow. OnItemAdded, OnItemEdited and OnItemEditingChanged then ask the presenter to
 * refresh or reload, choosing by edit mode and by whether the source is a DataTable, so
 * OnItemAdding must run before the list creates the row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.ListEventArgs;
using DataRowExtensions = Optima.Common.Helpers.DataRowExtensions;

namespace App.ListBinding
{
    internal class ComListDataSourceBinder
    {
        /// <summary>
        /// The collection cast to IAddingNewBindingList, or null; kept so SetDataSource can detach
        /// OnAddingNew before switching sources.
        /// </summary>
        private IAddingNewBindingList addingNewList;
        private DataTable dataTable;
        private IList collection;
        /// <summary>
        /// Set by OnItemAdding and consumed by OnAddingNew; it is also cleared once an add
        /// finishes, so a stale item is never handed to a later add.
        /// </summary>
        private object pendingNewItem;
        /// <summary>
        /// Consumed by the first TableNewRow that follows OnItemAdding.
        /// </summary>
        private int pendingCollectionIndex;
        private IComListView view;
        private IComListPresenter presenter;

        public ComListDataSourceBinder(object dataSource, IComListPresenter presenter, IComListView view)
        {
            // No index is pending until OnItemAdding is called; -1 means no index is pending.
            pendingCollectionIndex = -1;
            this.view = view;
            this.presenter = presenter;
            SetDataSource(dataSource);
        }

        public int Count
        {
            // Reports 0 while no list source has been set.
            get { return collection != null ? collection.Count : 0; }
        }

        public bool IsCollectionEmpty()
        {
            return collection == null || collection.Count == 0;
        }

        public bool HasDataTable()
        {
            return dataTable != null;
        }

        /// <summary>
        /// True when there is no source or its list cannot be changed (ComSublistPresenter then keeps no numbering).
        /// </summary>
        public bool IsReadOnly
        {
            get { return collection == null || collection.IsReadOnly; }
        }

        public void OnItemAdding(ComListItemAddingEventArgs args)
        {
            pendingNewItem = args.CollectionItem;
            pendingCollectionIndex = args.CollectionItemIndex;
        }

        public void OnItemAdded(ComListItemAddedEventArgs args)
        {
            // In form mode the source is reloaded first, so the added item's index is looked up in
            // the reloaded collection before the view selects it.
            if (args.AddMode == ListAddMode.Form)
            {
                presenter.ReloadDataSource();

                int index;
                if (dataTable != null)
                {
                    // DataTable rows are matched by the collection index OnTableNewRow stamped on
                    // them; for example, an add with ItemIndex 4 selects the position of the row
                    // whose stored index is 4.
                    index = SequenceExtensions.IndexOf<DataRowView>(collection,
                        row => DataRowExtensions.GetCollectionIndex(row) == args.ItemIndex);
                }
                else
                {
                    index = GetItemIndex(args.CollectionItem);
                }

                view.SetAddedItemByIndex(index);
            }
            else
            {
                presenter.RefreshData();
            }

            // Cleared for every mode, so an unused pending item is not supplied to the next
            // AddingNew.
            pendingNewItem = null;
        }

        public void OnItemAddingCompleted(ComListItemAddingEventArgs args)
        {
            presenter.ReloadDataSource(true, true);
            pendingNewItem = null;
        }

        public void OnItemEditing(ComListItemEditingEventArgs args)
        {
        }

        public void OnItemEdited(ComListItemEditedEventArgs args)
        {
            // Edits in any other mode return without a refresh or reload.
            if (args.EditMode != ListEditMode.Form)
            {
                return;
            }

            // A plain list is refreshed in place; a DataTable source is reloaded.
            if (IsPlainList())
            {
                presenter.RefreshData();
                return;
            }

            presenter.ReloadDataSource();
        }

        public void OnItemEditingChanged(ComListItemEditingEventArgs args)
        {
            if (args.EditMode == ListEditMode.Form)
            {
                presenter.RefreshData();
                return;
            }

            // Outside form mode only DataTable sources are reloaded, and a plain list is left
            // unchanged.
            if (!IsPlainList())
            {
                presenter.ReloadDataSource();
            }
        }

        public void ReloadData(bool fullReload = false)
        {
            presenter.ReloadDataSource(true, fullReload);
        }

        internal void RenumberByProperty(string propertyName)
        {
            // Items are keyed by their current number, so iteration runs in ascending order; a
            // duplicate number makes Add throw ArgumentException.
            SortedDictionary<int, object> itemsByNumber = new SortedDictionary<int, object>();

            foreach (object element in collection)
            {
                // A DataRowView is unwrapped to its DataRow before the presenter maps it to a
                // collection item.
                object source = element is DataRowView ? ((DataRowView)element).Row : element;
                object collectionItem = presenter.GetCollectionItem(source);
                int number = Convert.ToInt32(ReflectionHelper.GetProperty(collectionItem, propertyName));
                itemsByNumber.Add(number, collectionItem);
            }

            // Numbers are reassigned from 1 without gaps: current numbers 3, 7 and 5 become 1, 3
            // and 2.
            int counter = 1;
            foreach (KeyValuePair<int, object> pair in itemsByNumber)
            {
                ReflectionHelper.SetProperty(pair.Value, propertyName, counter++);
            }
        }

        public void SetDataSource(object dataSource)
        {
            if (dataSource is IList)
            {
                collection = (IList)dataSource;
            }
            else if (dataSource is IListSource)
            {
                collection = ((IListSource)dataSource).GetList();
            }

            // Handlers are detached from the previous list and table before the fields are
            // replaced, so a swapped-out source no longer feeds this binder and repeated calls do
            // not subscribe twice.
            if (addingNewList != null)
            {
                addingNewList.AddingNew -= OnAddingNew;
            }

            if (dataTable != null)
            {
                dataTable.TableNewRow -= OnTableNewRow;
            }

            addingNewList = collection as IAddingNewBindingList;
            // The DataTable is taken from the original dataSource, because collection then holds
            // the DataView returned by GetList.
            dataTable = dataSource as DataTable;

            if (addingNewList != null)
            {
                addingNewList.AddingNew += OnAddingNew;
            }

            if (dataTable != null)
            {
                dataTable.TableNewRow += OnTableNewRow;
            }
        }

        private void OnTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // Rows created without a preceding OnItemAdding are left unstamped.
            if (pendingCollectionIndex == -1)
            {
                return;
            }

            DataRowExtensions.SetCollectionIndex(e.Row, pendingCollectionIndex);
            // Reset so that only the first new row after OnItemAdding receives the index.
            pendingCollectionIndex = -1;
        }

        public int GetItemIndex(object item)
        {
            // A DataRow's position comes from its row-index extension, because for a DataTable the
            // collection holds DataRowView objects, not DataRow.
            if (item is DataRow)
            {
                return DataRowExtensions.GetRowIndex((DataRow)item);
            }

            return collection.IndexOf(item);
        }

        public static bool IsDataRowObject(object item)
        {
            return item is DataRow || item is DataRowView;
        }

        public static int GetRowCollectionIndex(object item)
        {
            if (item is DataRow)
            {
                return DataRowExtensions.GetCollectionIndex((DataRow)item);
            }

            if (item is DataRowView)
            {
                return DataRowExtensions.GetCollectionIndex((DataRowView)item);
            }

            // -1 marks items that are neither DataRow nor DataRowView.
            return -1;
        }

        private void OnAddingNew(object sender, AddingNewEventArgs e)
        {
            if (pendingNewItem == null)
            {
                return;
            }

            // Setting NewObject hands the prepared item to the list, and clearing the field makes
            // sure it is used only once.
            e.NewObject = pendingNewItem;
            pendingNewItem = null;
        }

        private bool IsPlainList()
        {
            return dataTable == null;
        }
    }
}
