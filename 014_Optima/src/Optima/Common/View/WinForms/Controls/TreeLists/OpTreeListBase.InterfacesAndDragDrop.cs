/*
 * Gives the tree list its explicit interface members for column choice, display mode, key capture,
 * locking and mail sending, plus node drag and drop. The column-choice members record each
 * column's original customization flags on first use, override them from a settings collection,
 * and list columns for a chooser. Drag and drop runs in a fixed order: a left mouse press records
 * hit info, a move past the system drag size starts a Move drag of that node, drag-over accepts
 * only when the pointer is over a node, and the drop raises NodeDragDrop with the source and
 * target nodes.
 */
#nullable enable

using Contracts2;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using MailSerialSending;
using Grid.Models;
using log4net;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Layout;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.SettingItems;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using ParentVisibility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

using IMailSerialSendingView = MailSerialSending.IMailSerialSendingView;
using SettingListControlName = Optima.Common.View.WinForms.Settings.SettingItems.SettingListControlName;
namespace Optima.Common.View.WinForms.Controls.TreeLists
{
    public abstract partial class OpTreeListBase : TreeList, IPersistDefaultSettings, ISettingVersionDependent, IGlobalResourceBackgroundImage, ITreeListControl, IListControl, IReadOnlySupport,
        ILayoutResetableView, IInitialableView, IEnterSensitiveControl, IApplyGlobalSettings, IEditableDataViewer, ICustomizableListControl, IColumnChoice, IRefreshableDataControl,
        IManagedByRollableControl, IDataViewer, ISuspendUpdate, IEscapeSensitiveControl, ILockable, ICustomMenuItemsControl, IExtendedPrintableControl, DevExpress.XtraPrinting.IPrintable, IExtendedExportableComponent, IExportableComponent, ISearchSupportListControl,
        ICaptureKeyControl, IParentVisibilityListener, IChangeableDisplayMode, IMailSerialSendingView, ICustomizableUnboundListControl, IOriginalCollectionDataControl, ICustomizableUnboundListViewer, ITreeNodeDragDropControl
    {
        #region Private Methods
        /// <summary>
        /// Walks Columns once, so every column lands in exactly one of the two new lists, in
        /// Columns order; with no columns both lists come back empty.
        /// </summary>
        private void SplitColumnsByVisibility(out List<TreeListColumn> shownColumns, out List<TreeListColumn> hiddenColumns)
        {
            shownColumns = new List<TreeListColumn>();
            hiddenColumns = new List<TreeListColumn>();
            foreach (TreeListColumn column in Columns)
            {
                if (column.Visible)
                    shownColumns.Add(column);
                else
                    hiddenColumns.Add(column);
            }
        }

        /// <summary>
        /// Hides the columns in sortedColumns and shows those in visibleColumns inside one
        /// BeginUpdate/EndUpdate pair, so the tree redraws once; either list may be null and is
        /// then skipped.
        /// </summary>
        private void ApplyColumnVisibilityLists()
        {
            BeginUpdate();
            try
            {
                // Hiding runs before showing, so a column in both lists ends up visible.
                if (sortedColumns != null)
                {
                    foreach (var column in sortedColumns)
                    {
                        if (column.Visible)
                            column.Visible = false;
                    }
                }
                if(visibleColumns != null)
                {
                    foreach (var column in visibleColumns)
                    {
                        // A non-negative VisibleIndex makes a hidden column visible; int.MaxValue
                        // puts it after every shown column.
                        if (!column.Visible)
                            column.VisibleIndex = int.MaxValue;
                    }
                }
            }
            finally
            {
                // In finally so an exception while toggling columns cannot leave the control stuck
                // in update mode.
                EndUpdate();
            }
        }
        #endregion
        #region IListControl Members
        void IListControl.Select()
        {
            Select();
        }

        /// <summary>
        /// Locking stores the flag in isPaintSuspended and clears the Selectable and UserMouse
        /// styles, so a locked control can't take focus and doesn't handle the mouse itself;
        /// unlocking restores both styles.
        /// </summary>
        bool ILockable.Locked
        {
            get { return isPaintSuspended; }
            set
            {
                isPaintSuspended = value;
                SetStyle(ControlStyles.Selectable, !isPaintSuspended);
                SetStyle(ControlStyles.UserMouse, !isPaintSuspended);
            }
        }

        /// <summary>
        /// Passes the schema change on, so the list refreshes only when the modified expressions or
        /// a required full reload call for it.
        /// </summary>
        private void OnDataProviderSchemaChanged(object sender, DataProviderSchemaChangedEventArgs e)
        {
            RefreshIfFieldsChanged(e.ModifiedExpressions, e.RequireReloadAll);
        }

        /// <summary>
        /// Context-menu click handlers; each passes straight to the matching list operation, and
        /// the accept handler tags the cause as MenuItem.
        /// </summary>
        private void OnMenuItemAcceptedClick(object sender, System.EventArgs e)
        {
            OnItemAccepted(ListControlAcceptCause.MenuItem);
        }

        private void OnEditItemClick(object sender, System.EventArgs e)
        {
            RaiseEditItem();
        }

        private void OnDeleteSelectedItemsClick(object sender, System.EventArgs e)
        {
            RaiseDeleteSelectedItems();
        }

        private void OnAddItemToSelectionClick(object sender, System.EventArgs e)
        {
            AddItemToSelection();
        }

        private void OnCheckBoxSelectAllClick(object sender, System.EventArgs e)
        {
            CheckBoxSelectAll();
        }

        private void OnInvertSelectionClick(object sender, System.EventArgs e)
        {
            InvertSelection();
        }

        private void OnCheckBoxUnselectAllClick(object sender, System.EventArgs e)
        {
            CheckBoxUnselectAll();
        }

        private void OnCopyCurrentNodeToClipboardClick(object sender, System.EventArgs e)
        {
            CopyCurrentNodeToClipboard();
        }

        private void OnCopyCurrentCellToClipboardClick(object sender, System.EventArgs e)
        {
            CopyCurrentCellToClipboard();
        }

        private void OnCopyTotalSummariesToClipboardClick(object sender, System.EventArgs e)
        {
            CopyTotalSummariesToClipboard();
        }

        /// <summary>
        /// The auxiliary menu item saves the layout, subject to the check inside
        /// SaveLayoutIfAllowed.
        /// </summary>
        private void OnAuxiliaryItemClick(object sender, System.EventArgs e)
        {
            SaveLayoutIfAllowed();
        }

        private void OnClearColumnsFilterClick(object sender, System.EventArgs e)
        {
            ClearColumnsFilter();
        }

        private void RemoveColumn(OpTreeListColumn column)
        {
            Columns.Remove(column);
        }

        /// <summary>
        /// MouseDown and MouseMove handlers wired by NodeDragDropEnabled; they start the row drag
        /// sequence.
        /// </summary>
        private void OnRowMouseDownForDragDrop(object sender, MouseEventArgs e)
        {
            ProcessRowDragDropOnMouseDown(e);
        }

        private void OnRowMouseMoveForDragDrop(object sender, MouseEventArgs e)
        {
            ProcessRowDragDropOnMouseMove(e);
        }
        #endregion

        #region Construction

        /// <summary>
        /// Each key is a distinct object, so its identity alone selects one event's handlers in the
        /// Events list; two keys are never equal even though all are plain objects.
        /// </summary>
        static OpTreeListBase()
        {
            itemAcceptedKey = new object();
            itemSelectedKey = new object();
            multiSelectionChangedKey = new object();
            addNewItemKey = new object();
            editItemKey = new object();
            cloneItemKey = new object();
            beforePopupMenuKey = new object();
            useCustomPopupMenuKey = new object();
            dataReloadedKey = new object();
            deleteSelectedItemsKey = new object();
            dataBoundKey = new object();
            customizationChangedKey = new object();
            customShowNodeCheckBoxKey = new object();
            editingStartedKey = new object();
            editingFinishedKey = new object();
            layoutResetKey = new object();
            dataRefreshedKey = new object();
            serialNumberKey = new object();
            invalidColumnValueKey = new object();
            checkBoxSelectionChangedKey = new object();
            addSerialKey = new object();
            beforeSaveDefaultLayoutKey = new object();
            auxiliaryEventKey = new object();
            beforeFilterNodesKey = new object();
            afterFilterNodesKey = new object();
            fieldNamesChangedKey = new object();
            valueChangedKey = new object();
            selectionRestoredKey = new object();
            nodeChangedKey = new object();
            columnPropertyChangedKey = new object();
            settingListChangedKey = new object();
            dragDropKey = new object();
        }

        #endregion
        #region Implementation of ICaptureKeyControl



        /// <summary>
        /// Derived lists can return false to stop this control from taking any captured key.
        /// </summary>
        protected virtual bool ProcessKeyEnabled { get { return true; } }

        /// <summary>
        /// Claims a key only when processing is enabled and the control is visible and enabled, and
        /// the key is Insert, Shift+Insert, Shift+Enter, Shift+Delete, or one the refresh,
        /// select-active-list or focus-first-filter checks accept; Ctrl+Insert, for example, is not
        /// claimed.
        /// </summary>
        bool ICaptureKeyControl.SupportProcessKey(KeyEventArgs e)
        {
            return ProcessKeyEnabled && Visible && Enabled
                && (e.KeyData == Keys.Insert || e.KeyData == (Keys.Insert | Keys.Shift)
                    || e.KeyData == (Keys.Enter | Keys.Shift)
                    || e.KeyData == (Keys.Delete | Keys.Shift) || e.KeyData.IsListRefresh()
                    || e.KeyData.IsSelectActiveList() || e.KeyData.IsFocusFirstVisibleFilter());
        }

        void ICaptureKeyControl.ProcessKey(KeyEventArgs e)
        {
            // Routes the captured key through OnKeyDown, so it gets the same handling as a key
            // typed into the list.
            OnKeyDown(e);
        }
        #endregion
        #region Implementation of IChangeableDisplayMode
        void IParentVisibilityListener.OnParentVisibleChanged()
        {
            // Runs when a parent's visibility changes; the handler state is reset only if the list
            // is now hidden.
            ResetHandlerStateIfHidden();
        }

        /// <summary>
        /// Backed by isSelectionLocked; setting it also sets the scroll tooltip to the full-screen
        /// hint when true, or clears it when false.
        /// </summary>
        bool IChangeableDisplayMode.SupportDisplayModeChange
        {
            get { return isSelectionLocked; }
            set
            {
                isSelectionLocked = value;
                ScrollInfo.SetScrollToolTip(isSelectionLocked ? OpTreeListResources.FullScreenInfo : string.Empty);
            }
        }

        DisplayMode IChangeableDisplayMode.DisplayMode
        {
            get { return displayMode; }
            // Does nothing unless display mode change is supported and the mode really changes;
            // the hint tooltip shows only in Normal mode.
            set
            {
                if (isSelectionLocked && displayMode != value)
                {
                    displayMode = value;
                    ScrollInfo.SetScrollToolTip(displayMode == DisplayMode.Normal ? OpTreeListResources.FullScreenInfo : string.Empty);
                    if (displayMode == DisplayMode.Normal)
                    {
                        // Back in Normal mode, scrolls so the focused node is on screen.
                        RevealNode(FocusedNode);
                    }
                }
            }
        }


        /// <summary>
        /// Expands all ancestors first so the node gets a visible index, then makes it the top row;
        /// a null node or a negative index leaves scrolling unchanged.
        /// </summary>
        private void RevealNode(TreeListNode node)
        {
            if (node != null)
            {
                ExpandToRoot(node);
                int visibleIndex = GetVisibleIndexByNode(node);
                if(visibleIndex >= 0)
                    TopVisibleNodeIndex = visibleIndex;
            }
        }
        #endregion
        #region Implementation of IColumnChoice

        /// <summary>
        /// Stores the permission in isAllowExport and applies it to every column's
        /// AllowCustomization; when choosing is not allowed the customization form is also
        /// destroyed.
        /// </summary>
        void IColumnChoice.ApplyColumnChoiceSetting(bool canChoose)
        {
            isAllowExport = canChoose;
            // The loop casts each column to OpTreeListColumn, so the collection is expected to
            // hold only that type.
            foreach (OpTreeListColumn column in Columns)
            {
                column.OptionsColumn.AllowCustomization = canChoose;
            }

            if (!canChoose)
            {
                DestroyCustomization();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        List<ColumnViewItem> IColumnChoice.AvailableColumnNames
        {
            // Builds chooser entries for columns with a non-empty caption. A visible column can
            // move to the chooser per columnEditableMap, or its own flag when no map exists yet,
            // except the focused column, which always can; a hidden column is listed only if
            // columnSortMap, or ShowInCustomizationForm, allows it.
            get
            {
                List<ColumnViewItem> cols = new List<ColumnViewItem>();

                int visible = 0;
                ColumnViewItem columnViewItem = null;
                foreach (TreeListColumn column in Columns)
                {
                    bool isValid = !string.IsNullOrEmpty(column.Caption);

                    if (isValid)
                    {
                        bool isVisibleEnabled = true;
                        bool moveToSheet = true;
                        if (column.Visible)
                        {
                            if (column != focusedColumn)
                            {
                                moveToSheet = columnEditableMap == null ? column.OptionsColumn.AllowMoveToCustomizationForm : columnEditableMap[column];
                            }
                        }
                        else
                        {
                            if (columnSortMap == null)
                            {
                                if (!column.OptionsColumn.ShowInCustomizationForm)
                                    isVisibleEnabled = false;
                            }
                            else
                            {
                                if (!columnSortMap[column])
                                    isVisibleEnabled = false;
                            }
                        }
                        if (isVisibleEnabled)
                        {
                            IUserColumn userColumn = column as IUserColumn;
                            bool isUserColumn = userColumn != null && userColumn.IsUserColumn;
                            columnViewItem = new ColumnViewItem(column.Caption, column.Name, column.VisibleIndex, ((IColumnChoice)this).CustomizationName, string.Empty,
                                false, moveToSheet, 1, isUserColumn);
                            cols.Add(columnViewItem);
                            visible++;
                        }
                    }
                }

                // Sorts with ColumnViewItemComparer; entry order no longer follows Columns.
                cols.Sort(new ColumnViewItemComparer());
                // visible counts the entries added and columnViewItem is the last one, so with a
                // count of one it is the only entry, which is then marked as not editable.
                if (visible == 1)
                    columnViewItem.CanEditAvailability = false;
                // With one or no entries the chooser gets an empty list, unless the call comes
                // through AllAvailableColumnNames, which sets isHotTracking to get the full list.
                return (visible <= 1 && !isHotTracking) ? new List<ColumnViewItem>() : cols;
            }
        }

        List<ColumnViewItem> IColumnChoice.AllAvailableColumnNames
        {
            get
            {
                // isHotTracking is raised only for this call, so AvailableColumnNames skips its
                // empty-list rule.
                isHotTracking = true;
                List<ColumnViewItem> cols = ((IColumnChoice)this).AvailableColumnNames;
                isHotTracking = false;
                return cols;
            }
        }

        /// <summary>
        /// On the first call, records each column's original AllowMoveToCustomizationForm and
        /// ShowInCustomizationForm, so later calls can restore them. Columns the setting marks
        /// false are locked out of the chooser, hidden and added to selectedColumns. Columns marked
        /// true get their original flags back and are shown again if they are hidden and may not be
        /// moved to the chooser.
        /// </summary>
        void IColumnChoice.ApplyAllowShowColumnSetting(SettingListControlName settingListControlName)
        {
            if (columnEditableMap == null)
            {
                columnEditableMap = new Dictionary<TreeListColumn, bool>();
                foreach (TreeListColumn column in Columns)
                {
                    columnEditableMap[column] = column.OptionsColumn.AllowMoveToCustomizationForm;
                }
            }
            if (columnSortMap == null)
            {
                columnSortMap = new Dictionary<TreeListColumn, bool>();
                foreach (TreeListColumn column in Columns)
                {
                    columnSortMap[column] = column.OptionsColumn.ShowInCustomizationForm;
                }
            }
            selectedColumns = new List<TreeListColumn>();
            // Reads only the first entry of the setting's Collection, so that collection must not
            // be empty; names with no matching column are skipped.
            foreach (SettingListColumnName column in settingListControlName.Collection[0].Collection)
            {
                TreeListColumn gridColumn = Columns.ColumnByName(column.Name);
                if (gridColumn != null)
                {
                    if (!column.Value)
                    {
                        gridColumn.OptionsColumn.AllowMoveToCustomizationForm = column.Value;
                        gridColumn.OptionsColumn.ShowInCustomizationForm = column.Value;
                        gridColumn.Visible = false;
                        selectedColumns.Add(gridColumn);
                    }
                    else
                    {
                        // Looks up maps filled from Columns on the first call; a column added
                        // after that first call has no entry here.
                        gridColumn.OptionsColumn.AllowMoveToCustomizationForm = columnEditableMap[gridColumn];
                        gridColumn.OptionsColumn.ShowInCustomizationForm = columnSortMap[gridColumn];
                        if (!gridColumn.OptionsColumn.AllowMoveToCustomizationForm && !gridColumn.Visible)
                        {
                            gridColumn.Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always stores the column names from the setting. If isSummaryVisible is set, applying is
        /// deferred through a flag that is set when the setting changed or export is not allowed;
        /// otherwise the names are applied at once, but only when changed is true.
        /// </summary>
        void IColumnChoice.ApplyColumnVisibilitySetting(SettingListControlName settingListControlName, bool changed)
        {
            settingColumnNames = settingListControlName.Collection[0].Collection;
            if (isSummaryVisible)
            {
                needToApplyVisibilityOnFocusSetting = changed || !isAllowExport;
            }
            else
            {
                if (changed)
                    ApplyColumnVisibilityFromSettings();
            }
        }

        /// <summary>
        /// This tree list exposes a single view, and this is its fixed id.
        /// </summary>
        public int MainViewId
        {
            get { return 1; }
        }

        /// <summary>
        /// Sets each named column's Visible from the setting and skips unknown names; with no
        /// stored names it does nothing. isExpandingAll stays true only while columns are toggled.
        /// </summary>
        private void ApplyColumnVisibilityFromSettings()
        {
            if (settingColumnNames == null) return;
            isExpandingAll = true;
            foreach (SettingListColumnName column in settingColumnNames)
            {
                TreeListColumn gridColumn = Columns.ColumnByName(column.Name);
                if (gridColumn != null)
                    gridColumn.Visible = column.Value;
            }
            isExpandingAll = false;
            // Runs after every visibility change, so the unlock/lock and sorting checks see the
            // final set of visible columns.
            UnlockSingleColumn();
            LockLastVisibleColumn();
            CheckColumnSorting();
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        string IColumnChoice.MainViewName
        {
            get { return string.Empty; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        IDictionary<string, ViewTypeVisibilityItem> IColumnChoice.ViewsTypes
        {
            // A single Tree entry under the empty name, which matches the empty MainViewName.
            get
            {
                return new Dictionary<string, ViewTypeVisibilityItem> { { string.Empty, ViewTypeVisibilityItem.Tree } };
            }
        }

        /// <summary>
        /// viewName is ignored because there is one view; the default layout is saved the first
        /// time it is empty, so the call always returns a saved default.
        /// </summary>
        string IColumnChoice.GetDefaultLayoutByViewName(string viewName)
        {
            if (string.IsNullOrEmpty(DefaultLayout)) SaveDefaultLayout();
            return DefaultLayout;
        }
        string IColumnChoice.GetCurrentLayoutByViewName(string viewName)
        {
            return GetLayoutXml();
        }

        /// <summary>
        /// viewName is ignored; returns null when no column has that name.
        /// </summary>
        Component IColumnChoice.GetColumnByName(string viewName, string columnName)
        {
            return Columns.ColumnByName(columnName);
        }

        string IColumnChoice.CustomizationName
        {
            get { return this.NameForCustomization(); }
        }


        #endregion
        #region Implementation of IMailSerialSendingView

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string ViewSettingsName
        {
            // Mail serial sending finds this view's settings under the control's Name.
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Handlers are stored in the Events list under valueChangedKey.
        /// </summary>
        event EventHandler<ColumnStateEventArgs> IMailSerialSendingView.BeforeSetMenuItemAvailability
        {
            add { Events.AddHandler(valueChangedKey, value); }
            remove { Events.RemoveHandler(valueChangedKey, value); }
        }

        /// <summary>
        /// Both setters only store the flag in a field, isRestoringLayout and isSearchPanelVisible;
        /// they have no getters.
        /// </summary>
        bool IMailSerialSendingView.MailSerialSendingAccessible
        {
            set { isRestoringLayout = value; }
        }

        bool IMailSerialSendingView.MailSerialSendingRepresentativeAccessible
        {
            set { isSearchPanelVisible = value; }
        }

        /// <summary>
        /// Reads and writes the isMenuBuilt field.
        /// </summary>
        public bool FocusedNodeIsDirty { get => isMenuBuilt; set => isMenuBuilt = value; }

        /// <summary>
        /// Stored under selectionRestoredKey; RaiseMailSerialSendingClick reads handlers back from
        /// the same key.
        /// </summary>
        event EventHandler<MailSerialSendTypeEventArgs> IMailSerialSendingView.MailSerialSendingClick
        {
            add { Events.AddHandler(selectionRestoredKey, value); }
            remove { Events.RemoveHandler(selectionRestoredKey, value); }
        }

        /// <summary>
        /// Skips the call when no handler is attached; sender is not passed on, and handlers always
        /// get this control as sender.
        /// </summary>
        private void RaiseMailSerialSendingClick(object sender, MailSerialSendTypeEventArgs e)
        {
            EventHandler<MailSerialSendTypeEventArgs> handler = Events[selectionRestoredKey] as EventHandler<MailSerialSendTypeEventArgs>;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Lets derived lists start a mail serial send; the request reaches MailSerialSendingClick
        /// subscribers.
        /// </summary>
        protected void SendSerialMail(MailSerialSendTypeEventArgs e)
        {
            RaiseMailSerialSendingClick(this, e);
        }

        #endregion

        #region Row Drag&Drop

        /// <summary>
        /// The base paint and drag handlers run first, so the tree list's own behaviour and events
        /// come before the row drag-and-drop step.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ProcessRowDragDropOnPaint(e);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            ProcessRowDragDropOnDragOver(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            ProcessRowDragDropOnDragDrop(drgevent);
        }

        [DefaultValue(false)]
        [Description("Włącza i wyłącza funkcjonalność przeciągnij/upuść dla wierszy")]
        public bool NodeDragDropEnabled
        {
            // The flag lives in isHeaderLocked. Setting true enables AllowDrop and subscribes the
            // mouse handlers that start a drag.
            get { return isHeaderLocked; }
            set
            {
                isHeaderLocked = value;
                if (isHeaderLocked)
                {
                    AllowDrop = true;
                    MouseDown += OnRowMouseDownForDragDrop;
                    MouseMove += OnRowMouseMoveForDragDrop;
                }
            }
        }

        [Description("Zdarzenie - upuszczenie przeciągniętego wiersza. Wymaga ustawienia właściwości RowDragDropEnabled na true.")]
        public event EventHandler<TreeNodeDragDropEventArgs> NodeDragDrop
        {
            add
            {
                Events.AddHandler(dragDropKey, value);
            }
            remove
            {
                Events.RemoveHandler(dragDropKey, value);
            }
        }

        /// <summary>
        /// Wraps the source and target nodes in the event arguments; nothing is raised when no
        /// handler is attached.
        /// </summary>
        protected void RaiseNodeDragDrop(TreeListNode dragSourceItems, TreeListNode dropTargetNode)
        {
            var handler = (EventHandler<TreeNodeDragDropEventArgs>)Events[dragDropKey];
            if (handler != null)
            {
                handler(this, new TreeNodeDragDropEventArgs(dragSourceItems, dropTargetNode));
            }
        }

        /// <summary>
        /// Clears the drag start on every press, then records it only for a left click with no
        /// modifier keys that is not on a column header or header edge. Header clicks are left to
        /// column sizing and moving.
        /// </summary>
        protected void ProcessRowDragDropOnMouseDown(MouseEventArgs e)
        {
            hitInfo = null;

            if (!NodeDragDropEnabled)
                return;

            if (e.Button == MouseButtons.Left && ModifierKeys == Keys.None)
            {
                TreeListHitInfo nodeHitInfo = CalcHitInfo(new Point(e.X, e.Y));

                if (nodeHitInfo.HitInfoType != HitInfoType.ColumnEdge && nodeHitInfo.HitInfoType != HitInfoType.Column)
                {
                    hitInfo = nodeHitInfo;
                }
            }
        }

        /// <summary>
        /// Starts a drag only after a recorded press, while the left button is held and the pointer
        /// has left a rectangle of the system drag size centred on the press point. For example,
        /// with a 4x4 drag size and a press at (100,50), the rectangle runs from (98,48) to
        /// (102,52): a move to (101,51) does nothing, and one to (103,50) starts the drag.
        /// </summary>
        protected void ProcessRowDragDropOnMouseMove(MouseEventArgs e)
        {
            if (!NodeDragDropEnabled)
                return;

            if (hitInfo == null)
                return;

            if (e.Button != MouseButtons.Left || hitInfo == null)
                return;

            Size dragSize = SystemInformation.DragSize;
            Rectangle dragRect = new Rectangle(new Point(
                hitInfo.MousePoint.X - dragSize.Width / 2,
                hitInfo.MousePoint.Y - dragSize.Height / 2), dragSize);
            if (dragRect.Contains(new Point(e.X, e.Y)))
                return;

            // No drag starts while CurrentItem is null.
            if (CurrentItem == null)
                return;

            TreeListNode node = hitInfo.Node;

            // The node travels in an object[] so the drop side can fetch it with
            // GetData(typeof(object[])).
            object[] dragSourceItems = new object[] { node };

            // Only Move is offered; the drag ends in DragOver and DragDrop on whichever control
            // receives it.
            DoDragDrop(dragSourceItems, DragDropEffects.Move);
        }

        protected void ProcessRowDragDropOnPaint(PaintEventArgs e)
        {
            if (!NodeDragDropEnabled)
                return;
        }

        /// <summary>
        /// Missing data forbids the drop. Data without an object[] leaves the effect unchanged.
        /// Otherwise Move is allowed only when the pointer, converted from screen to client
        /// coordinates, is over a node.
        /// </summary>
        protected void ProcessRowDragDropOnDragOver(DragEventArgs e)
        {
            if (e.Data == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (e.Data.GetData(typeof(object[])) == null)
                return;

            TreeListNode targetItemNode = CalcHitInfo(PointToClient(new Point(e.X, e.Y))).Node;
            e.Effect = targetItemNode == null ? DragDropEffects.None : DragDropEffects.Move;
        }

        /// <summary>
        /// Drops the recorded press, so a later move does not start a drag from it.
        /// </summary>
        protected void ProcessRowDragDropOnDragLeave(System.EventArgs e)
        {
            if (!NodeDragDropEnabled)
                return;

            hitInfo = null;
        }

        /// <summary>
        /// Focuses the node under the drop point before any other check. With no target node the
        /// recorded press is dropped; with no recorded press or no data nothing is raised.
        /// </summary>
        protected void ProcessRowDragDropOnDragDrop(DragEventArgs e)
        {
            if (!NodeDragDropEnabled)
                return;

            TreeListNode targetItemNode = CalcHitInfo(PointToClient(new Point(e.X, e.Y))).Node;
            FocusedNode = targetItemNode;

            if (targetItemNode == null)
            {
                hitInfo = null;
                return;
            }

            if (hitInfo == null)
                return;

            if (e.Data == null)
                return;

            object[] sourceItems = (object[])e.Data.GetData(typeof(object[]));

            // Only the first dragged item is passed; if it is not a TreeListNode, the source
            // passed on is null.
            if (sourceItems != null && sourceItems.Length > 0)
            {
                var dragSource = sourceItems[0] as TreeListNode;

                RaiseNodeDragDrop(dragSource, targetItemNode);
            }
        }

        #endregion
    }
}
