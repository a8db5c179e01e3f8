/*
 * Follows one list data source and links the presenter's add and edit events to it. The source may
 * be an IList, the list of an IListSource or a DataTable. OnItemAdding stores the pending item and
 * its collection index. When the source then raises AddingNew or TableNewRow, the handlers hand
 * over that item or stamp that index on the new row, and clear the stored value. The completed and
 * cancelled events then refresh or reload data through the presenter, and whether the source is a
 * DataTable decides which. SetDataSource moves the handlers from the previous source to the new
 * one.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.Presenters.Helpers
{
    internal class ComListDataSourceTracker
    {
        private Optima.Common.IAddingNewBindingList addingNewList;
        private DataTable dataTable;
        private IList list;
        /// <summary>
        /// -1 means no index is waiting. OnTableNewRow stamps a row only when this is not -1 and
        /// then resets it, so one adding event marks at most one new row.
        /// </summary>
        private int pendingCollectionIndex = -1;
        private object pendingItem;
        private IComListView view;
        private IComListPresenter presenter;

        public ComListDataSourceTracker(object dataSource, IComListPresenter presenter, IComListView view)
        {
            this.view = view;
            this.presenter = presenter;
            SetDataSource(dataSource);
        }

        /// <summary>
        /// Zero while no list has been resolved from the data source.
        /// </summary>
        public int Count => list?.Count ?? 0;

        public bool IsEmpty
        {
            get { return list == null || list.Count == 0; }
        }

        public bool IsDataTableSource
        {
            get { return dataTable != null; }
        }

        /// <summary>
        /// Must run before the source raises its own new-item event, because OnAddingNew and
        /// OnTableNewRow read these two fields.
        /// </summary>
        public void OnItemAdding(ComListItemAddingEventArgs e)
        {
            pendingItem = e.CollectionItem;
            pendingCollectionIndex = e.CollectionIndex;
        }

        public void OnItemAdded(ComListItemAddedEventArgs e)
        {
            // Imports reload the data and then look up the inserted row again. For a DataTable the
            // row is found by comparing each row's stored collection index with InsertedRowIndex.
            // Otherwise the item's position in the list is used. The first value given to index is
            // overwritten in both branches.
            if (e.AddMode == AddMode.ByImport)
            {
                presenter.ReloadDataSource();
                int index = e.InsertedRowIndex;
                if (dataTable != null)
                {
                    index = list.IndexOf<DataRowView>(o => o.GetCollectionIndex() == e.InsertedRowIndex);
                }
                else
                {
                    index = GetItemIndex(e.CollectionItem);
                }

                view.SetAddedItemByIndex(index);
            }
            else
            {
                presenter.RefreshData();
            }

            // Cleared here as well, because the source may never have asked for the item through
            // AddingNew.
            pendingItem = null;
        }


        public void OnItemAddingCancelled(ComListItemAddingEventArgs e)
        {
            // Reloads with the same arguments as Reload(true). It drops the pending item so that a
            // later AddingNew does not pick it up.
            presenter.ReloadDataSource(true, true);
            pendingItem = null;
        }

        public void OnItemEditing(ComListItemEditingEventArgs e)
        {
        }

        public void OnItemEdited(ComListItemEditedEventArgs e)
        {
            // Only Change is handled: object sources are refreshed and DataTable sources are
            // reloaded. Other edit modes do nothing here.
            if (e.EditMode == EditMode.Change)
            {
                if (IsObjectSource())
                {
                    presenter.RefreshData();
                }
                else
                {
                    presenter.ReloadDataSource();
                }
            }
        }

        public void OnItemEditingFinished(ComListItemEditingEventArgs e)
        {
            // Change refreshes every kind of source. Other modes reload only DataTable sources and
            // leave object sources untouched.
            if (e.EditMode == EditMode.Change)
            {
                presenter.RefreshData();
            }
            else
            {
                if (!IsObjectSource())
                {
                    presenter.ReloadDataSource();
                }
            }
        }

        public void Reload(bool initView = false)
        {
            presenter.ReloadDataSource(true, initView);
        }

        #region numeracja

        /// <summary>
        /// Rewrites the ordering property as 1, 2, 3… while keeping the existing order. Each item
        /// is placed in a SortedDictionary keyed by its current number, and the values are then
        /// assigned in ascending key order. For example, numbers 5, 2 and 9 become 2, 1 and 3. Two
        /// items with the same number make Add throw ArgumentException.
        /// </summary>
        internal void Renumber(string orderingPropertyName)
        {
            var orderedItems = new System.Collections.Generic.SortedDictionary<int, object>();
            foreach (var rowOrItem in list)
            {
                var row = rowOrItem;
                if (rowOrItem is DataRowView)
                {
                    // Views are unwrapped to their DataRow before the presenter maps them to
                    // collection items.
                    row = ((DataRowView)rowOrItem).Row;
                }

                var item = presenter.GetCollectionItem(row);
                var orderNo = Convert.ToInt32(item.GetProperty(orderingPropertyName));
                orderedItems.Add(orderNo, item);
            }

            var seqNo = 1;
            foreach (var orderedItem in orderedItems)
            {
                orderedItem.Value.SetProperty(orderingPropertyName, seqNo++);
            }
        }

        #endregion

        #region prywatnie

        public void SetDataSource(object dataSource)
        {
            // A DataTable is an IListSource, so in that case list becomes its default view. Any
            // other kind of source leaves list unchanged.
            if (dataSource is IList)
            {
                list = (IList)dataSource;
            }
            else if (dataSource is IListSource)
            {
                list = ((IListSource)dataSource).GetList();
            }

            // Handlers are detached from the old source before the fields are replaced, so a
            // source that is set again is not subscribed twice.
            if (addingNewList != null)
            {
                addingNewList.AddingNew -= OnAddingNew;
            }

            if (dataTable != null)
            {
                dataTable.TableNewRow -= OnTableNewRow;
            }

            addingNewList = list as Optima.Common.IAddingNewBindingList;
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
            if (pendingCollectionIndex != -1)
            {
                e.Row.SetCollectionIndex(pendingCollectionIndex);
                pendingCollectionIndex = -1;
            }
        }

        /// <summary>
        /// DataRows report their own row index. Other items use the list position, which is -1 when
        /// the item is absent.
        /// </summary>
        public int GetItemIndex(object item)
        {
            if (item is DataRow)
            {
                return ((DataRow)item).GetRowIndex();
            }

            return list.IndexOf(item);
        }

        public static bool IsDataRow(object item)
        {
            return item is DataRow || item is DataRowView;
        }

        /// <summary>
        /// Returns -1 for anything that is not a DataRow or DataRowView.
        /// </summary>
        public static int GetItemCollectionIndex(object item)
        {
            int index = -1;
            if (item is DataRow)
            {
                index = ((DataRow)item).GetCollectionIndex();
            }
            else if (item is DataRowView)
            {
                index = ((DataRowView)item).GetCollectionIndex();
            }

            return index;
        }

        /// <summary>
        /// Gives the list the stored item in place of one it would create itself, and then clears
        /// the stored item.
        /// </summary>
        private void OnAddingNew(object sender, AddingNewEventArgs e)
        {
            if (pendingItem != null)
            {
                e.NewObject = pendingItem;
                pendingItem = null;
            }
        }

        private bool IsObjectSource()
        {
            return dataTable == null;
        }

        #endregion
    }
}
