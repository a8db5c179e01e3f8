/*
 * Connects data providers to DevExpress grid views: it wraps a provider in a server-mode or
 * client-mode adapter, tracks one schema-change handler per viewer, and reads or changes the
 * focused row and the multi-selection. With an IGridDataAdapter source it works in row keys; with
 * a DataTable or plain list it works in row objects, and keys need a single-column primary key.
 * The instance keeps state between calls. SaveSelection takes a snapshot that RestoreSelection
 * consumes, and RefreshData runs that pair around an adapter reload. ApplyItemSelection and
 * UpdateItemSelection form a second pair for non-adapter sources, and each pair must be called in
 * that order.
 */
using Events;
using GridViewContracts;
using GroupExpansion;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.GridSupport;
using PartialSummaryViews;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IGridSelectionBridge = GridSelection.IGridSelectionBridge;
using IGroupKeepingSource = GroupKeeping.IGroupKeepingSource;
using IRowSelectionViewer = RowSelection.IRowSelectionViewer;
namespace App.GridSelection
{

    /// <summary>
    /// The class is not thread-aware. Every saved and kept field belongs to whichever grid view was
    /// passed to the matching save call, so one instance should pair its calls on the same view.
    /// </summary>
    internal class GridSelectionHelper : IGridSelectionBridge
    {
        #region Private Fields
        // * * * * * * * * * * * * * * * * * * * * * * * * * * * *
        // * * * F I E L D S  ************* * * * * * * * * * * *

        private object storedCurrentItem;
        /// <summary>
        /// Key of the focused row at SaveSelection time. It is null when the focus was not on a
        /// data row or no key could be read. RestoreSelection tries it first.
        /// </summary>
        private object savedCurrentKey;
        /// <summary>
        /// Data-source index of the focused row, saved only for non-adapter sources when no key was
        /// found. RestoreSelection uses it as the second choice after the key.
        /// </summary>
        private int? savedDataSourceIndex;
        /// <summary>
        /// Keys of the selected rows, filled only when SaveSelection ran with fillTable.
        /// RestoreSelection reapplies them through SelectItemsByKeys.
        /// </summary>
        private object[] savedSelectedKeys;
        private bool? savedInvertedSelection;
        /// <summary>
        /// Int32.MinValue means nothing has been saved. RestoreSelection changes the scroll
        /// position only when this value is zero or more.
        /// </summary>
        private int savedTopRowIndex = Int32.MinValue;
        private int savedCurrentRow = Int32.MinValue;
        /// <summary>
        /// Distance in visible rows from the top row to the focused row at save time. For example,
        /// a top row of 10 and a focused visible index of 12 give an offset of 2, which
        /// RestoreSelection keeps after the refresh.
        /// </summary>
        private int? savedCurrentOffset;
        /// <summary>
        /// Row counts captured at save time. They let RestoreSelection detect that rows were
        /// removed and clamp the new top row to the page height.
        /// </summary>
        private int savedDataRowCount;
        private int savedPageRowCount;
        /// <summary>
        /// Set at the end of SaveSelection and cleared at the end of RestoreSelection. A second
        /// save before a restore is ignored, so the first snapshot wins.
        /// </summary>
        private bool selectionSaved;
        /// <summary>
        /// One handler per viewer. Keeping the same delegate instance lets GetRowItem detach it
        /// before attaching it again, and lets SetRowItem detach it at all.
        /// </summary>
        private Dictionary<IListDataViewer, EventHandler<DataProviderSchemaChangedEventArgs>> schemaChangedHandlers = new Dictionary<IListDataViewer, EventHandler<DataProviderSchemaChangedEventArgs>>();
        /// <summary>
        /// Snapshot taken by ApplyItemSelection: the focused item object itself plus its visible
        /// and top row indices. UpdateItemSelection consumes and resets it.
        /// </summary>
        private object keptItem;
        private int keptTopRowIndex;
        private int keptVisibleIndex;
        /// <summary>
        /// When false, RestoreSelection does not fall back to focusing row 0 if the saved row could
        /// not be found.
        /// </summary>
        private bool selectionAllowed = true;

        #endregion Private Fields

        #region Private Events

        // * * * * * * * * * * * * * * * * * * * * * * * * * * * *
        // * * * E V E N T S * * * * * * * * * * * * * * * * * * *

        /// <summary>
        /// Event which is raised after a client mode adapter has reloaded all its data
        /// </summary>
        private event EventHandler<PayloadEventArgs> DataReloaded;

        #endregion Private Events

        #region Public Methods

        // * * * * * * * * * * * * * * * * * * * * * * * * * * * *
        // **  M E T H O D S  ************* * * * * * * * * * * *

        public void AddSelectionChangedHandler(EventHandler<PayloadEventArgs> handler)
        {
            // The handler is subscribed to DataReloaded, which RefreshAdapterData raises after a
            // client-mode adapter reloads.
            DataReloaded += handler;
        }

        public void RemoveSelectionChangedHandler(EventHandler<PayloadEventArgs> handler)
        {
            DataReloaded -= handler;
        }

        /// <summary>
        /// This only reports the flag. Its sole effect in this class is in RestoreSelection.
        /// </summary>
        public bool GetSelectionAllowed()
        {
            return selectionAllowed;
        }

        public void SetSelectionAllowed(bool value)
        {
            selectionAllowed = value;
        }

        /// <summary>
        /// Creates grid data adapter for specified data source.
        /// </summary>
        /// <param name="dataProvider">Optima data provider to use as a data source.</param>
        /// <param name="useServerMode">Determines whether grid should work in server mode. Does not guarantees server mode - if data provider doesn't
        /// supports server mode grid will work in client mode.</param>
        /// <param name="gridView"><see cref="DevExpress.XtraGrid.Views.Base.BaseView"/> to associate with created adapter.</param>
        /// <returns>Initialized grid data adapter.</returns>
        public object GetRowItem(object dataProvider, bool useServerMode, DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            // A provider is wrapped only when it is an IListDataProvider and the view is an
            // IListDataViewer. Otherwise the input is returned unchanged, so callers get either an
            // IGridDataAdapter or the raw source.
            var optimaDataProvider = dataProvider as IListDataProvider;
            var viewer = gridView as IListDataViewer;
            if (optimaDataProvider != null && viewer != null)
            {
                var serverModeViewer = gridView as IServerModeListDataViewer;
                IGridDataAdapter gridDataAdapter;
                // Server mode needs both the request and a view that supports it. In every other
                // case the client-mode adapter is used.
                if (useServerMode && serverModeViewer != null)
                {
                    gridDataAdapter = new ServerModeGridDataAdapter(optimaDataProvider, serverModeViewer);
                }
                else
                {
                    gridDataAdapter = new ClientModeGridDataAdapter(optimaDataProvider, viewer);
                }

                EventHandler<DataProviderSchemaChangedEventArgs> handler;
                if (!schemaChangedHandlers.TryGetValue(viewer, out handler))
                {
                    // The lambda captures the gridView from the first call for this viewer. Later
                    // calls reuse the cached delegate instead of building a new one.
                    handler = schemaChangedHandlers[viewer] = (o, e) =>
                    {
                        // A schema change on the provider is forwarded to BindingChanged, which
                        // decides whether the grid control must reload.
                        BindingChanged(gridView, e.ModifiedExpressions, e.RequireReloadAll);
                    };
                }
                // The handler is attached every time an adapter is made. It is detached first so
                // repeated calls for one provider subscribe it only once.
                optimaDataProvider.SchemaChanged -= handler;
                optimaDataProvider.SchemaChanged += handler;

                return gridDataAdapter;
            }

            // A source that cannot be wrapped is returned as it is. The other methods then take
            // their non-adapter branches for it.
            return dataProvider;
        }

        /// <summary>
        /// Unsubscribes adapter and grid view from viewer events.
        /// </summary>
        /// <param name="gridDataAdapter">Grid data adapter provided by viewer.</param>
        /// <param name="gridView">Grid view instance for the provided data adapter.</param>
        public void SetRowItem(object gridDataAdapter, DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            // Nothing happens unless both arguments have the expected types and the adapter still
            // has a provider. The cached handler stays in the dictionary, so a later GetRowItem
            // for the same viewer reuses it.
            var adapter = gridDataAdapter as IGridDataAdapter;
            var viewer = gridView as IListDataViewer;
            if (viewer != null && adapter != null && adapter.DataProvider != null)
            {
                EventHandler<DataProviderSchemaChangedEventArgs> handler;
                if (schemaChangedHandlers.TryGetValue(viewer, out handler))
                {
                    adapter.DataProvider.SchemaChanged -= handler;
                }

                adapter.UnsubscribeFromViewerEvents(viewer);
            }
        }

        /// <summary>
        /// Retrieves <see cref="ISelectionDataViewer.CurrentItem"/> from specified grid view.
        /// </summary>
        /// <param name="gridView">Viewer instance to retrieve <see cref="ISelectionDataViewer.CurrentItem"/> from.</param>
        /// <returns>Currently selected item retrieved from specified view.</returns>
        public object GetFocusedItem(DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            // Views that cannot report a current item fall back to the item recorded by
            // StoreDataRow, which may be stale or null after ReloadItems.
            var viewer = gridView as ISelectionDataViewer;
            if (viewer != null)
            {
                return viewer.CurrentItem;
            }

            return storedCurrentItem;
        }

        /// <summary>
        /// Checks if there is a currently selected item in specified grid view.
        /// </summary>
        /// <param name="gridView">Grid view instance to check for <see cref="ISelectionDataViewer.CurrentItem"/>.</param>
        /// <returns><c>true</c> if there is a currently selected item in specified grid view, and
        /// <c>false</c> otherwise.</returns>
        public bool HasFocusedItem(DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            var viewer = gridView as ISelectionDataViewer;
            if (viewer != null)
            {
                return viewer.HasCurrentItem;
            }

            return storedCurrentItem != null;
        }

        /// <summary>
        /// Converts a DataRow into its key using the adapter. A null row, or a source that is not
        /// an adapter, gives null.
        /// </summary>
        public object GetPropertyValue(object gridDataAdapter, object dataRow)
        {
            if (dataRow != null)
            {
                var adapter = gridDataAdapter as IGridDataAdapter;
                if (adapter != null)
                {
                    return adapter.GetRowKey(dataRow as DataRow);
                }
            }
            return null;
        }

        /// <summary>
        /// This is the reverse of GetPropertyValue: it returns the adapter's row for a key, or null
        /// for non-adapter sources.
        /// </summary>
        public object ResolveItemValue(object gridDataAdapter, object rowKey)
        {
            var adapter = gridDataAdapter as IGridDataAdapter;
            if (adapter != null)
            {
                return adapter.GetRowByKey(rowKey);
            }
            return null;
        }

        /// <summary>
        /// Возвращает все выделенные объекты
        /// </summary>
        public object[] GetSelectedItems(object currentDataSource, DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            return GetSelectedItems(currentDataSource, gridView, false);
        }

        /// <summary>
        /// With an adapter the result is row keys; without one it is row objects. A view without
        /// multi-selection support gives an empty array.
        /// </summary>
        public object[] GetSelectedItems(object currentDataSource, DevExpress.XtraGrid.Views.Base.BaseView gridView, bool visibleOnly)
        {
            var viewer = gridView as IMultiSelectionDataViewer;
            if (viewer != null)
            {
                var adapter = currentDataSource as IGridDataAdapter;

                if (adapter != null)
                {
                    // In inverted mode the view's marked keys are the excluded ones. All of them
                    // are fetched regardless of visibleOnly, because the visibleOnly filter is
                    // applied to the candidate keys instead.
                    var selectedIds = viewer.GetSelectedKeys(visibleOnly && !viewer.InvertedSelectionMode);

                    if (viewer.InvertedSelectionMode)
                    {
                        // The selection is the complement of the marked keys. For example, visible
                        // keys {1,2,3,4} with key 2 marked give {1,3,4}. Contains is a linear
                        // search, so this costs marked count times visible count.
                        var visibleIds = adapter.GetVisibleKeys(visibleOnly);
                        var inSelection = new List<object>(visibleIds.Length);

                        foreach (var visibleId in visibleIds)
                        {
                            if (!selectedIds.Contains(visibleId))
                            {
                                inSelection.Add(visibleId);
                            }
                        }

                        return inSelection.ToArray();
                    }
                    else
                    {
                        return selectedIds;
                    }
                }
                else
                {
                    if (viewer.InvertedSelectionMode)
                    {
                        // For non-adapter sources the complement is built over every data row
                        // index from 0 to DataRowCount-1. It uses GetItem on OpGridViewBase views
                        // and GetRow on others, and keeps each item that is not among the marked
                        // ones.
                        var selectedRows = viewer.GetSelectedItems(false);

                        var allItems = new List<object>(gridView.DataRowCount);
                        var ogView = gridView as OpGridViewBase;
                        for (var i = 0; i < gridView.DataRowCount; i++)
                        {
                            var item = ogView != null ? ogView.GetItem(i) : gridView.GetRow(i);
                            if (!selectedRows.Contains(item))
                            {
                                allItems.Add(item);
                            }
                        }
                        return allItems.ToArray();
                    }
                    else
                    {
                        return viewer.GetSelectedItems(visibleOnly);
                    }
                }
            }
            return new object[0];
        }

        /// <summary>
        /// Возвращает текущий и выделенный объекты
        /// </summary>
        public object[] GetCheckedItems(object currentDataSource, DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            return GetCheckedItems(currentDataSource, gridView, false);
        }

        /// <summary>
        /// Возвращает текущий и выделенные объекты с учетом визуализации
        /// </summary>
        public object[] GetCheckedItems(object currentDataSource, DevExpress.XtraGrid.Views.Base.BaseView gridView, bool visibleOnly)
        {
            // GetSelectedItems handles inverted mode, so the fallback below is reached only when
            // the effective selection is empty.
            var idItems = GetSelectedItems(currentDataSource, gridView, visibleOnly);
            if (idItems.Length == 0)
            {
                var viewer = gridView as ISelectionDataViewer;
                if (viewer != null)
                {
                    var dataRow = viewer.CurrentItem;
                    if (dataRow != null)
                    {
                        var adapter = currentDataSource as IGridDataAdapter;
                        if (adapter != null)
                        {
                            // With an adapter the current row is converted to its key, so the
                            // single-element result has the same form as GetSelectedItems returns
                            // for that source.
                            dataRow = adapter.GetRowKey(dataRow as DataRow);
                        }
                        return new object[] { dataRow };
                    }
                }
            }
            return idItems;
        }

        /// <summary>
        /// Checks if there are selected items in specified grid view.
        /// </summary>
        /// <param name="gridView">Grid view instance to check for selected items.</param>
        /// <returns><c>true</c> if there are any user selected items in specified grid view, and
        /// <c>false</c> otherwise.</returns>
        public bool HasSelection(DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            var viewer = gridView as IMultiSelectionDataViewer;
            if (viewer != null)
            {
                return viewer.HasSelectedItems;
            }
            return false;
        }

        /// <summary>
        /// Устанавливает отображаемую запись- переход в окне грида на отображение записи, 
        /// на указанную, при условии, что она загружена в текущую выборку
        /// </summary>
        /// <param name="dataSource">Источник данных</param>
        /// <param name="key">Ключ записи</param>
        /// <param name="gridView">Внешний вид для грида</param>
        /// <returns>true- устанавена, false- нет</returns>
        public bool SetCurrentItemByKey(object dataSource, object key, DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            // The returned result is whatever SetCurrentRow reports. RestoreSelection uses it to
            // decide whether to fall back to a position-based focus.
            bool result = false;
            var viewer = gridView as ISelectionDataViewer;
            if (viewer != null)
            {
                // Int32.MinValue stays in place when the source is neither an adapter nor a
                // DataTable with a single-column primary key. It is still passed to SetCurrentRow
                // and StoreDataRow.
                int rowHandle = Int32.MinValue;

                var adapter = dataSource as IGridDataAdapter;
                if (adapter != null)
                {
                    rowHandle = adapter.GetRowIndexByKey(key);
                }
                else
                {
                    var dt = dataSource as DataTable;
                    // Composite primary keys are not looked up. FindRowByValue searches the single
                    // key column by name.
                    if (dt != null && dt.PrimaryKey.Length == 1)
                    {
                        rowHandle = gridView.DataController.FindRowByValue(dt.PrimaryKey[0].ColumnName, key);
                    }
                }

                result = viewer.SetCurrentRow(rowHandle);
                // StoreDataRow runs after the focus change, whether or not it succeeded.
                StoreDataRow(rowHandle, gridView);
            }

            return result;
        }

        /// <summary>
        /// Устанавливает отображаемую запись- переход в окне грида на отображение записи, 
        /// на указанную, при условии, что она загружена в текущую выборку
        /// </summary>
        /// <param name="rowIndex">индекс строки, с которой связана запись в источнике данных</param>
        /// <param name="gridView">Внешний вид для грида</param>
        public void SetCurrentItemByIndex(int rowIndex, DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            var viewer = gridView as IGridViewFacade;
            if (viewer != null)
            {
                // rowIndex is a data-source index. It is converted into a view row handle because
                // grouping and sorting make the two differ. RestoreSelection and
                // UpdateItemSelection depend on this conversion.
                var rowHandle = viewer.GetRowHandle(rowIndex);
                viewer.SetCurrentRow(rowHandle);
                StoreDataRow(rowHandle, gridView);
            }
        }

        /// <summary>
        /// Устанавливает фокус на строку в таблице
        /// </summary>
        /// <param name="rowHandle">Дескриптор строки</param>
        /// <param name="gridView">Вид</param>
        public void SetCurrentItemHandle(int rowHandle, DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            // The handle is used as it is, with no conversion. UpdateItemSelection calls this
            // after it has already mapped a visible index to a handle.
            var viewer = gridView as ISelectionDataViewer;
            if (viewer != null)
            {
                viewer.SetCurrentRow(rowHandle);
                StoreDataRow(rowHandle, gridView);
            }
        }

        /// <summary>
        /// Сброс указателей на текущие объекты
        /// </summary>
        public void ReloadItems()
        {
            // Only the fallback focused item is cleared. The saved and kept snapshots are left
            // alone.
            storedCurrentItem = null;
        }

        /// <summary>
        /// Устанавливает множественное выделение в таблице
        /// </summary>
        /// <param name="dataSource">Источник данных</param>
        /// <param name="gridView">Вид</param>
        /// <param name="items">Элементы для выделения</param>
        /// <param name="unselectItems">Если true, то элементы снимаются с выделения, если false добавятся</param>
        /// <param name="getIndexOverride">Переопределение получения индекса строки</param>
        public void SortAndSelectItems(
            object dataSource,
            DevExpress.XtraGrid.Views.Base.BaseView gridView,
            object[] items,
            bool unselectItems,
            Func<object, int> getIndexOverride)
        {
            // Despite the name, this method only maps items to row handles and adds them to or
            // removes them from the selection. Updates are suspended around the change when the
            // view supports it.
            var viewer = gridView as IMultiSelectionDataViewer;
            if (viewer != null)
            {
                var suspendedUpdateViewer = gridView as ISuspendUpdate;
                if (suspendedUpdateViewer != null)
                {
                    suspendedUpdateViewer.BeginUpdate();
                }

                List<int> rows = new List<int>();
                var adapter = dataSource as IGridDataAdapter;
                if (adapter != null)
                {
                    // For adapter sources the items must be row keys, and each is mapped through
                    // GetRowIndexByKey.
                    rows.AddRange(items.Select(t => adapter.GetRowIndexByKey(t)));
                }
                else
                {
                    // Without an override, ListSource.IndexOf maps each item to its position in
                    // the bound list. GetRowHandle then turns that position into a view handle,
                    // and items that are not found (-1) are skipped.
                    if (getIndexOverride == null && gridView.DataController != null && gridView.DataController.ListSource != null)
                    {
                        getIndexOverride = gridView.DataController.ListSource.IndexOf;
                    }

                    var cView = gridView as DevExpress.XtraGrid.Views.Base.ColumnView;
                    if (cView != null && getIndexOverride != null)
                    {
                        foreach (var t in items)
                        {
                            var i = getIndexOverride(t);
                            if (i == -1)
                            {
                                continue;
                            }
                            rows.Add(cView.GetRowHandle(i));
                        }
                    }
                }

                if (rows.Count > 0)
                {
                    // In inverted mode the marked rows are the unselected ones, so the XOR flips
                    // the operation. For example, selecting in inverted mode means removing marks,
                    // while unselecting in inverted mode means adding them.
                    if (viewer.InvertedSelectionMode ^ unselectItems)
                    {
                        viewer.RemoveRowsFromSelection(rows.ToArray());
                    }
                    else
                    {
                        viewer.AddRowsToSelection(rows.ToArray());
                    }
                }

                if (suspendedUpdateViewer != null)
                {
                    suspendedUpdateViewer.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Обновляет данные в гриде
        /// </summary>
        /// <param name="gridDataAdapter">Адаптер данных</param>
        /// <param name="gridView">Вид</param>
        /// <param name="saveSelection">Признак сохранения выделения во время обновления</param>
        /// <param name="fillTable">Признак заполнения таблицы (не применимо для сервера)</param>
        public void RefreshData(object gridDataAdapter, DevExpress.XtraGrid.Views.Base.BaseView gridView, bool saveSelection, bool fillTable)
        {
            // The short overload performs no single-row refresh and always refreshes the viewer.
            RefreshData(gridDataAdapter, gridView, saveSelection, fillTable, null, true);
        }

        /// <summary>
        /// Обновляет данные в гриде с возможностью отключения обновления визуализации (не применимо для сервера)
        /// </summary>
        /// <param name="gridDataAdapter">Адаптер данных</param>
        /// <param name="gridView">Вид</param>
        /// <param name="saveSelection">Признак сохранения выделения во время обновления</param>
        /// <param name="fillTable">Признак заполнения таблицы (не применимо для сервера)</param>
        /// <param name="keyToRefresh">Обновляемая строка (не применимо для клиента)</param>
        /// <param name="refreshViewer">Признак обновления визуализации (не применимо для сервера)</param>
        public void RefreshData(
            object gridDataAdapter,
            DevExpress.XtraGrid.Views.Base.BaseView gridView,
            bool saveSelection,
            bool fillTable,
            object keyToRefresh,
            bool refreshViewer)
        {
            var adapter = gridDataAdapter as IGridDataAdapter;
            if (adapter != null)
            {
                // A server-mode refresh of a single key leaves focus and selection alone. No
                // snapshot is taken and the row selection is not cleared.
                bool isServerRefreshByKey = keyToRefresh != null && adapter is ServerModeGridDataAdapter;
                var autoFilterGridView = gridView as IRowSelectionViewer;
                bool lockSelection = false;
                if (!isServerRefreshByKey && saveSelection)
                {
                    if (autoFilterGridView != null)
                    {
                        // The selection-keep lock is taken before the snapshot and released only
                        // after RestoreSelection. This keeps the view's own selection keeping from
                        // interfering while rows are replaced. The lock and the restore happen
                        // only for IRowSelectionViewer views.
                        autoFilterGridView.LockSelectionKeep();
                        SaveSelection(gridDataAdapter, gridView, fillTable);
                        lockSelection = true;
                    }

                    // The row selection is cleared before the reload whenever the selection is
                    // being saved, even on views that took no snapshot.
                    var multiSelViewer = gridView as IMultiSelectionDataViewer;
                    if (multiSelViewer != null)
                        multiSelViewer.ClearRowSelection();
                }

                GroupExpansionState gridGroupKeeper = null;
                var myGv = gridView as DevExpress.XtraGrid.Views.Grid.GridView;
                var ogView = gridView as IGroupKeepingSource;
                // Group expansion is saved only when the view asks for it and is a GridView. It is
                // restored after the reload and viewer refresh so that expanded groups survive.
                if (ogView != null && ogView.RequiresGroupKeepOnRefresh)
                {
                    if (myGv != null)
                    {
                        gridGroupKeeper = new GroupExpansionState(myGv, adapter);
                        gridGroupKeeper.SaveExpandedGroups();
                    }
                }
                if (myGv != null)
                {
                    // BeginDataUpdate and EndDataUpdate batch the view's reaction to the reload.
                    // The finally block ensures EndDataUpdate runs even if the adapter reload
                    // throws.
                    myGv.BeginDataUpdate();
                }
                try
                {
                    RefreshAdapterData(adapter, keyToRefresh);
                }
                finally
                {
                    if (myGv != null)
                    {
                        myGv.EndDataUpdate();
                    }
                }

                // The viewer refresh is skipped only for a server-mode single-key refresh with
                // refreshViewer set to false.
                if (refreshViewer || !isServerRefreshByKey)
                {
                    var viewer = gridView as IListDataViewer;
                    if (viewer != null)
                    {
                        viewer.Refresh();
                    }
                }

                if (gridGroupKeeper != null)
                {
                    gridGroupKeeper.RestoreExpandedGroups();
                }

                if (lockSelection)
                {
                    // The selection is restored after the groups are re-expanded, because
                    // RestoreSelection works in visible row indices that depend on which groups
                    // are open.
                    RestoreSelection(gridDataAdapter, gridView, fillTable);
                    autoFilterGridView.UnlockSelectionKeep();
                }
            }
            else
            {
                // Sources that are not adapters just get the view's own RefreshData, with no
                // selection or group handling.
                gridView.RefreshData();
            }
        }

        /// <summary>
        /// Сохраняет выделение в гриде
        /// </summary>
        /// <param name="dataSource">Источник данных</param>
        /// <param name="gridView">Вид</param>
        public void SaveSelection(object dataSource, DevExpress.XtraGrid.Views.Base.BaseView gridView, bool fillTable)
        {
            // Repeated saves keep the first snapshot until RestoreSelection runs. selectionSaved
            // is set even when the view is not an IRowSelectionViewer, in which case the restore
            // only resets the fields.
            if (selectionSaved)
                return;

            var autoFilterView = gridView as IRowSelectionViewer;
            if (autoFilterView != null)
            {
                savedCurrentKey = null;
                savedDataSourceIndex = null;

                savedInvertedSelection = null;
                savedTopRowIndex = autoFilterView.TopRowIndex;
                var currentRow = autoFilterView.CurrentRow;
                var isDataRow = autoFilterView.IsDataRow(currentRow);
                if (!isDataRow)
                {
                    // A focused group or other non-data row is recorded as row 0 with offset 0,
                    // and no key or index is saved for it.
                    currentRow = 0;
                    savedCurrentOffset = 0;
                }
                else
                {
                    savedCurrentOffset = autoFilterView.GetVisibleIndex(currentRow) - savedTopRowIndex;
                }

                int[] selectedRows = new int[0];
                savedDataRowCount = gridView.DataRowCount;
                savedCurrentRow = currentRow;
                savedPageRowCount = autoFilterView.PageRowCount;

                // The inverted mode and the selected rows are captured only when fillTable is set.
                // Otherwise savedSelectedKeys ends up empty and RestoreSelection clears the
                // selection.
                if (fillTable)
                {
                    var multiSelViewer = gridView as IMultiSelectionDataViewer;
                    if (multiSelViewer != null)
                    {
                        savedInvertedSelection = multiSelViewer.InvertedSelectionMode;
                        selectedRows = fillTable ? multiSelViewer.SelectedRows : new int[0];
                    }
                }

                var adapter = dataSource as IGridDataAdapter;

                if (adapter != null)
                {
                    if (isDataRow)
                    {
                        // Keys rather than row positions are saved, so the same records can be
                        // found after the reload has reordered or removed rows.
                        savedCurrentKey = adapter.GetRowKeyByIndex(currentRow);
                    }
                    savedSelectedKeys = new object[selectedRows.Length];
                    for (int i = 0; i < selectedRows.Length; i++)
                    {
                        savedSelectedKeys[i] = adapter.GetRowKeyByIndex(selectedRows[i]);
                    }
                }
                else
                {
                    var dt = dataSource as DataTable;
                    var dView = gridView as IGridViewFacade;
                    if (dView != null && dt != null && dt.PrimaryKey.Length == 1)
                    {
                        if (isDataRow)
                        {
                            // Keys are read from the single primary-key column. A selected row
                            // that is not a DataRow leaves a null entry in savedSelectedKeys.
                            var dataRow = dView.GetItem(currentRow) as DataRow;
                            if (dataRow != null)
                            {
                                savedCurrentKey = dataRow[dt.PrimaryKey[0]];
                            }
                        }
                        savedSelectedKeys = new object[selectedRows.Length];
                        for (int i = 0; i < selectedRows.Length; i++)
                        {
                            var dataRow = dView.GetItem(selectedRows[i]) as DataRow;
                            if (dataRow != null)
                            {
                                savedSelectedKeys[i] = dataRow[dt.PrimaryKey[0]];
                            }
                        }
                    }

                    // Only non-adapter sources fall back to a data-source index, and only when the
                    // focused data row's key could not be read.
                    if (savedCurrentKey == null && dView != null && isDataRow)
                    {
                        savedDataSourceIndex = dView.GetDataSourceRowIndex(currentRow);
                    }
                }
            }
            selectionSaved = true;
        }

        /// <summary>
        /// Восстанавливает выделение в гриде
        /// </summary>
        /// <param name="dataSource">Источник данных</param>
        /// <param name="gridView">Вид</param>
        public void RestoreSelection(object dataSource, DevExpress.XtraGrid.Views.Base.BaseView gridView, bool fillTable)
        {
            if (!selectionSaved)
                return;

            var autoFilterView = gridView as IRowSelectionViewer;
            if (autoFilterView != null)
            {
                var rowFound = false;
                // The current row is found by the saved key first, then by the saved data-source
                // index. If neither was saved, the fallback focused item is cleared.
                if (savedCurrentKey != null)
                {
                    var folder = SetCurrentItemByKey(dataSource, savedCurrentKey, gridView);
                    rowFound = folder;
                }
                else
                {
                    if (savedDataSourceIndex != null)
                    {
                        SetCurrentItemByIndex(savedDataSourceIndex.Value, gridView);
                        // SetCurrentItemByIndex reports nothing, so the index path is always
                        // treated as found.
                        rowFound = true;
                    }
                    else
                        ReloadItems();
                }

                if (savedTopRowIndex >= 0)
                {
                    if (savedCurrentOffset != null)
                    {
                        if (!rowFound)
                        {
                            // A position-based fallback runs only if a row was saved but could not
                            // be located again. A saved non-data focus skips it.
                            if ((savedCurrentKey != null || savedDataSourceIndex != null))
                            {
                                // This handles the case where the list shrank past the old focus.
                                // For example, 50 rows cut to 40 with the focus saved at 45 move
                                // the focus to 39, the last data row.
                                if (gridView.DataRowCount > 0 && savedDataRowCount > gridView.DataRowCount && savedCurrentRow >= gridView.DataRowCount)
                                {
                                    rowFound = autoFilterView.SetCurrentRow(gridView.DataRowCount - 1);
                                }
                                else
                                {
                                    // Otherwise the old screen position is kept. For example, top
                                    // 10 plus offset 2 focuses visible row 12, capped at
                                    // RowCount-1.
                                    var newCurrentIndex = Math.Min(savedTopRowIndex + savedCurrentOffset.Value, gridView.RowCount - 1);
                                    var rowHandle = autoFilterView.GetVisibleRowHandle(newCurrentIndex);
                                    rowFound = autoFilterView.SetCurrentRow(rowHandle);
                                }
                            }
                        }
                        // The top row is set so that the focused row keeps its old offset. For
                        // example, focus at visible 15 with offset 2 gives top 13. With a page of
                        // 20 and 30 rows, 13+20 exceeds 30, so the top becomes 10.
                        var newTopRowIndex = Math.Max(0, autoFilterView.GetVisibleIndex(autoFilterView.CurrentRow) - savedCurrentOffset.Value);
                        if (newTopRowIndex + savedPageRowCount > gridView.RowCount)
                        {
                            newTopRowIndex = Math.Max(0, gridView.RowCount - savedPageRowCount);
                        }
                        autoFilterView.TopRowIndex = newTopRowIndex;
                    }
                    else
                    {
                        if (!rowFound)
                        {
                            // Without an offset, the row at the saved top index is focused and
                            // becomes the top row.
                            var rowHandle = autoFilterView.GetVisibleRowHandle(savedTopRowIndex);
                            rowFound = autoFilterView.SetCurrentRow(rowHandle);
                        }
                        autoFilterView.TopRowIndex = autoFilterView.GetVisibleIndex(autoFilterView.CurrentRow);
                    }
                }
                // As a last resort row 0 is focused, unless focusing has been disallowed through
                // SetSelectionAllowed.
                if (!rowFound && selectionAllowed)
                {
                    autoFilterView.SetCurrentRow(0);
                }

                var multiSelViewer = gridView as IMultiSelectionDataViewer;
                if (multiSelViewer != null)
                {
                    if (savedSelectedKeys != null && fillTable)
                    {
                        // The inverted mode is restored before the keys are reapplied, because
                        // SelectItemsByKeys always adds marks and their meaning depends on the
                        // mode.
                        if (savedInvertedSelection != null)
                        {
                            multiSelViewer.InvertedSelectionMode = savedInvertedSelection.Value;
                        }

                        SelectItemsByKeys(dataSource, savedSelectedKeys, gridView);
                    }
                    else
                    {
                        multiSelViewer.ClearRowSelection();
                    }

                    var cGridView = gridView as IPartialSummaryViewer;
                    // Partial summaries are recalculated after the selection changes, when the
                    // view computes them.
                    if (cGridView != null && cGridView.CalcPartialSummaries)
                    {
                        cGridView.RefreshSummaries();
                    }
                }
            }

            // Every snapshot field goes back to its unsaved value, so the next SaveSelection
            // starts fresh. storedCurrentItem and the kept fields are not touched.
            savedCurrentKey = null;
            savedInvertedSelection = null;
            savedSelectedKeys = null;
            savedDataRowCount = 0;
            savedPageRowCount = 0;
            savedCurrentRow = Int32.MinValue;
            savedTopRowIndex = Int32.MinValue;
            savedCurrentOffset = null;
            savedDataSourceIndex = null;

            selectionSaved = false;
        }

        /// <summary>
        /// Salveaza rowHandle si topRow
        /// </summary>
        public void ApplyItemSelection(object dataSource, DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            // Only non-adapter sources are handled. Adapter sources return before any state is
            // kept or any lock is taken.
            IGridDataAdapter adapter = dataSource as IGridDataAdapter;
            if (adapter != null)
            {
                return;
            }

            var autoFilterView = gridView as IRowSelectionViewer;
            if (autoFilterView != null)
            {

                // The item object itself is kept, not a key. UpdateItemSelection looks it up again
                // in the list source.
                keptItem = autoFilterView.CurrentItem;
                keptTopRowIndex = autoFilterView.TopRowIndex;
                var currentRow = autoFilterView.CurrentRow;
                if (!autoFilterView.IsDataRow(currentRow))
                {
                    keptVisibleIndex = 0;
                    // A non-data focus is kept as visible index 0 with top 0.
                    keptTopRowIndex = 0;
                }
                else
                {
                    keptVisibleIndex = autoFilterView.GetVisibleIndex(currentRow);
                }

                // The lock taken here is released by UpdateItemSelection, which must follow with a
                // non-adapter source and an IRowSelectionViewer view.
                autoFilterView.LockSelectionKeep();
            }
        }

        /// <summary>
        /// Восстанавливает текущую строку и topRow
        /// </summary>
        public void UpdateItemSelection(object dataSource, DevExpress.XtraGrid.Views.Base.BaseView gridView, bool saveSelection, bool fillTable)
        {
            IGridDataAdapter adapter = dataSource as IGridDataAdapter;
            if (adapter != null)
                return;

            var ogView = gridView as IRowSelectionViewer;
            if (ogView != null)
            {
                var currentRowSetted = false;
                if (keptItem != null)
                {
                    // The index is -1 when the kept item is no longer in the list source. In that
                    // case the focus is placed by position below.
                    var dataSourceIndex = ClientModeDataSourceHelper.GetDataSourceIndex(keptItem, gridView.DataController.ListSource);
                    if (dataSourceIndex != -1)
                    {
                        SetCurrentItemByIndex(dataSourceIndex, gridView);

                        var currentRow = ogView.CurrentRow;
                        var visibleIndex = ogView.GetVisibleIndex(currentRow);
                        // The old distance between focus and top row is kept. For example, kept
                        // visible 12 and top 10 give distance 2, so an item now at visible 20 gets
                        // top 18, clamped to fit one page.
                        var newTopRowIndex = Math.Max(0, visibleIndex - (keptVisibleIndex - keptTopRowIndex));
                        if (newTopRowIndex + ogView.PageRowCount > gridView.RowCount)
                        {
                            newTopRowIndex = Math.Max(0, gridView.RowCount - ogView.PageRowCount);
                        }
                        ogView.TopRowIndex = newTopRowIndex;
                        currentRowSetted = true;
                    }
                }

                // The position fallback runs only when saveSelection is set. The kept visible
                // index is capped at RowCount-1, so a shortened list focuses its last visible row.
                if (saveSelection && !currentRowSetted)
                {
                    var rowHandle = keptVisibleIndex;
                    if (keptVisibleIndex >= gridView.RowCount)
                        rowHandle = gridView.RowCount - 1;
                    var newTopRowIndex = Math.Max(0, rowHandle - (keptVisibleIndex - keptTopRowIndex));

                    // The visible index is converted to a row handle only after the top row has
                    // been computed from the visible index.
                    rowHandle = ogView.GetVisibleRowHandle(rowHandle);
                    SetCurrentItemHandle(rowHandle, gridView);
                    if (newTopRowIndex + ogView.PageRowCount > gridView.RowCount)
                    {
                        newTopRowIndex = Math.Max(0, gridView.RowCount - ogView.PageRowCount);
                    }

                    ogView.TopRowIndex = newTopRowIndex;
                }
                // The lock from ApplyItemSelection is released whether or not the focus was
                // restored.
                ogView.UnlockSelectionKeep();
            }

            var multiSelViewer = gridView as IMultiSelectionDataViewer;
            if (multiSelViewer != null)
            {
                // Without fillTable the multi-selection is dropped and partial summaries are
                // recalculated, as RestoreSelection does.
                if (!fillTable)
                {
                    multiSelViewer.ClearRowSelection();
                    var cGridView = gridView as IPartialSummaryViewer;
                    if (cGridView != null && cGridView.CalcPartialSummaries)
                    {
                        cGridView.RefreshSummaries();
                    }
                }
            }
            // The kept state is reset so that a later UpdateItemSelection without a new
            // ApplyItemSelection restores nothing by item.
            keptItem = null;
            keptTopRowIndex = 0;
            keptVisibleIndex = 0;
        }

        #endregion Public Methods

        #region Private Methods

        // * * * * * * * * * * * * * * * * * * * * * * * * * * * *
        // * * * ***** PRIVATE METHODS * * * * * * * * * * * * * *

        private void RefreshAdapterData(IGridDataAdapter adapter, object keyToRefresh)
        {
            // A server adapter refreshes one row when a key is given and everything otherwise. An
            // adapter of any other type is not refreshed at all.
            var serverDataAdapter = adapter as ServerModeGridDataAdapter;
            var clientDataAdapter = adapter as ClientModeGridDataAdapter;
            if (serverDataAdapter != null)
            {
                if (keyToRefresh != null)
                {
                    serverDataAdapter.RefreshRow(keyToRefresh);
                }
                else
                {
                    serverDataAdapter.Refresh();
                }
            }
            else if (clientDataAdapter != null)
            {
                // The client adapter always reloads. DataReloaded is raised only when someone
                // subscribed to it.
                clientDataAdapter.LoadAllData();
                if (DataReloaded != null)
                {
                    DataReloaded(this, new PayloadEventArgs(clientDataAdapter));
                }
            }
        }

        /// <summary>
        /// Called from the schema-change handler set up in GetRowItem. A reload is requested only
        /// through a grid control that implements IListControl.
        /// </summary>
        private void BindingChanged(DevExpress.XtraGrid.Views.Base.BaseView view, string[] modifiedExpressions, bool requireReloadAll)
        {
            var container = view != null ? view.GridControl as IListControl : null;
            if (container != null)
            {
                var dataViewer = view as IDataViewer;
                if (dataViewer != null)
                {
                    // The view reloads when everything must be reloaded, or when a modified
                    // expression matches one of its field names. For example, fields
                    // {"Name","Price"} and modified {"Price"} call RefreshData(true), while a full
                    // reload calls RefreshData(false).
                    bool fieldsChanged = modifiedExpressions != null
                                         && dataViewer.FieldNames.Intersect(modifiedExpressions).Count() > 0;
                    if (requireReloadAll || fieldsChanged)
                    {
                        container.RefreshData(!requireReloadAll);
                    }
                }
                else if (requireReloadAll)
                {
                    container.RefreshData(false);
                }
            }
        }

        private void StoreDataRow(int rowHandle, DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            // DataRowView wrappers are unwrapped, so the fallback item is a DataRow for table
            // sources and the raw row object otherwise.
            object dataRow = gridView.GetRow(rowHandle);
            if (dataRow is DataRowView)
            {
                storedCurrentItem = (dataRow as DataRowView).Row;
            }
            else
            {
                storedCurrentItem = dataRow;
            }
        }

        /// <summary>
        /// Устанавливает выделение в таблице
        /// </summary>
        /// <param name="dataSource">Источник данных</param>
        /// <param name="items">Элементы для выделения</param>
        /// <param name="gridView">Вид</param>
        private void SelectItemsByKeys(object dataSource, object[] items, DevExpress.XtraGrid.Views.Base.BaseView gridView)
        {
            // Called only by RestoreSelection, after the inverted mode has been set. Rows are
            // always added to the selection here, never removed.
            var viewer = gridView as IMultiSelectionDataViewer;
            if (viewer != null)
            {
                var suspendedUpdateViewer = gridView as ISuspendUpdate;
                if (suspendedUpdateViewer != null)
                {
                    suspendedUpdateViewer.BeginUpdate();
                }

                int[] rows = null;
                var adapter = dataSource as IGridDataAdapter;
                if (adapter != null)
                {
                    rows = new int[items.Length];
                    for (int i = 0; i < items.Length; i++)
                    {
                        rows[i] = adapter.GetRowIndexByKey(items[i]);
                    }
                }
                else
                {
                    var dt = dataSource as DataTable;
                    // Without an adapter, keys are looked up in the single primary-key column. Any
                    // other source leaves rows null, and nothing is selected.
                    if (dt != null && dt.PrimaryKey.Length == 1)
                    {
                        rows = new int[items.Length];
                        for (int i = 0; i < items.Length; i++)
                        {
                            rows[i] = gridView.DataController.FindRowByValue(dt.PrimaryKey[0].ColumnName, items[i]);
                        }
                    }
                }

                if (rows != null)
                {
                    viewer.AddRowsToSelection(rows);
                }

                if (suspendedUpdateViewer != null)
                {
                    suspendedUpdateViewer.EndUpdate();
                }
            }
        }
        #endregion Private Methods
    }
}
