using AutoScroll;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Printing;
using Grid.Models;
using GridAutoScroll;
using GridSummaryControllers;
using GridViewBehaviors;
using GridViewContracts;
using HiddenColumns;
using ItemMenus;
using MenuItemHelpers;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews.Options.Banded;
using Optima.Common.View.WinForms.Controls.Helpers;
using Optima.Common.View.WinForms.GridSupport;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.SettingItems;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Components;
using ServerMode;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using OpBandedGridColumn = Priteno.Common.View.WinForms.Controls.OpBandedGridColumn;
using OpBandedGridOptionsClipboard = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsClipboard;
using OpBandedGridOptionsDetail = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsDetail;
using OpBandedGridOptionsEditForm = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsEditForm;
using OpBandedGridOptionsFilter = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsFilter;
using OpBandedGridOptionsFind = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsFind;
using OpBandedGridOptionsHint = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsHint;
using OpBandedGridOptionsImageLoad = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsImageLoad;
using OpBandedGridOptionsLayout = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsLayout;
using OpBandedGridOptionsNavigation = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsNavigation;
using OpBandedGridOptionsPrint = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsPrint;
using OpBandedGridOptionsScrollAnnotations = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsScrollAnnotations;
using OpBandedGridOptionsSelection = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsSelection;
using OpBandedGridOptionsView = Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsView;
namespace Optima.Common.View.WinForms.Controls.GridViews
{
    /// <summary>
    /// Representuje kontrolkę OpGridControl w formie widoku zrzutowanego (Banded).
    /// Dziedziczy z <see cref="BandedGridView"/>
    /// </summary>
    public class OpBandedGridView : BandedGridView, IEditInPlaceViewer, RowSelection.IRowSelectionViewer, ISelectionDataViewer, GroupKeeping.IGroupKeepingSource, IListItemManipulationDataViewer, ISuspendUpdate, IEditableDataViewer, IColumnHider, IGridViewFacade, IExportableComponent, IItemMenuProvider, IAutoScrollable
    {
        /// <summary>
        /// Keys for the inherited Events handler list. Each key is a distinct object whose identity
        /// is all that matters. The add/remove accessors below store subscribers under these keys,
        /// and the matching Raise methods read them back with Events[key].
        /// </summary>
        private static readonly object ValidateColumnValueEvent = new object();
        private static readonly object InvalidColumnValueEvent = new object();
        private static readonly object ColumnVisibilityChangedEvent = new object();
        private static readonly object CellEditingEvent = new object();
        private static readonly object RowStyleEvent = new object();
        private static readonly object BeforeSetMenuItemAvailabilityEvent = new object();
        private static readonly object MailSerialSendingAreaLoadedEvent = new object();
        
        /// <summary>
        /// Controller created at the end of the constructor with this view as its argument. Layout
        /// storage, default sorting, export, summary menu entries, incremental search and filter
        /// criteria are handed to it. It is null while the base constructor runs, which is why many
        /// overrides check it for null before use.
        /// </summary>
        private readonly GridViewController handler;
        /// <summary>
        /// Receives the DoAutoScroll calls made through IAutoScrollable and updates its edge flags
        /// for this view.
        /// </summary>
        private GridAutoScroller autoScrollDataHandler;
        /// <summary>
        /// Gate for cell editors while a whole row is being edited. RaiseShowingEditor returns
        /// false while it is off, so outside StartCurrentRowEditing no cell editor opens.
        /// ClearCurrentRowEditingInfo switches it off again.
        /// </summary>
        private bool allowShowEditor;
        /// <summary>
        /// Set from the focused cell's result in ValidateEditor and by RaiseInvalidRowException.
        /// AddNewItem and ValidateCurrentItem refuse to go on while it is true, and
        /// ClearCurrentRowEditingInfo resets it.
        /// </summary>
        private bool invalidRow;
        /// <summary>
        /// True from the first editor shown after StartCurrentRowEditing until
        /// ClearCurrentRowEditingInfo. Most editing logic, the read-only cell style and the
        /// invalid-value lookup in GetRowCellValue depend on it.
        /// </summary>
        private bool isCurrentRowEditing;
        /// <summary>
        /// Marks that row data changed during the current edit. MakeDirty and
        /// IEditableDataViewer.Refresh set it. RaiseInvalidRowException reports a row error only
        /// while this, the lock or DisableAcceptRow is set, and otherwise ignores the error.
        /// </summary>
        private bool isEditing;
        /// <summary>
        /// Set as the last step of a successful StartCurrentRowEditing. UpdateCurrentRow raises
        /// ItemSaved and CancelUpdateCurrentRow raises ItemCancelled only while it is true, and
        /// each resets it, so one edit session produces at most one of these events.
        /// </summary>
        private bool editingStarted;
        /// <summary>
        /// True only for the duration of CancelUpdateCurrentRow. Any UpdateCurrentRow that runs
        /// meanwhile skips ItemSaved and the state cleanup.
        /// </summary>
        private bool isCancelling;
        /// <summary>
        /// When true, StartCurrentRowEditing keeps the currently focused column instead of applying
        /// ColumnChooseModeOnStartEditing. SetState also uses it to reopen the editor once after a
        /// state change that happened while editing.
        /// </summary>
        private bool keepEditor;
        /// <summary>
        /// Lock set from outside through IEditableDataViewer.IsLockedCurrentRowEditning. While it
        /// is set, UpdateCurrentRow returns false, RaiseValidateRow forces the row invalid,
        /// CancelUpdateCurrentRow skips its events and cleanup, and OnLeave does not end editing.
        /// </summary>
        private bool isUpdateEditorLocked;
        /// <summary>
        /// Columns that may be edited in the current row session. It is rebuilt in
        /// StartCurrentRowEditing from columns with AllowEdit that no CellEditing subscriber
        /// cancelled, and emptied in ClearCurrentRowEditingInfo. IsColumnEditable and the read-only
        /// cell style test membership in it.
        /// </summary>
        private List<GridColumn> editableColumns = new System.Collections.Generic.List<GridColumn>();
        /// <summary>
        /// Backing field for StartedSerialOperation. RaiseAddSerial sets it before raising
        /// AddSerial, and ClearCurrentRowEditingInfo clears it.
        /// </summary>
        private bool startedSerialOperation;
        /// <summary>
        /// Deferred refresh request. IEditableDataViewer.Refresh sets it when asked to refresh the
        /// editor while none is open, and RaiseShownEditor consumes it by refreshing and
        /// revalidating the next editor shown during row editing.
        /// </summary>
        private bool refreshEditor;
        /// <summary>
        /// Column that StartCurrentRowEditing focuses when the ChoosenColumn start mode is active.
        /// It is ignored while it is null.
        /// </summary>
        private GridColumn focusedColumnOnStartEditing;
        /// <summary>
        /// Backing field for DisableAcceptRow. While it is set, RaiseValidateRow rejects the row,
        /// and RaiseInvalidRowException reports the error and then clears the flag, so it affects
        /// one rejected row.
        /// </summary>
        private bool disableAcceptRow;

        /// <summary>
        /// Słownik w którym przechowujemy wartość niepoprawną, jest wykorzystywany
        /// w metodzie GetRowCellValue gdzie zwracamy niepoprawną wartość a nie wartość z ItemsSource.
        /// W takassytuacji nie ma potrzeby wykonywanie wyrażenia reflekcyjnego (które i tak zamyka sie w cachu)
        /// ale najczęściej tworzy wyrażenie typu ConvertBack w którym konwercja lub wyjątek bedą wykonywane wielokrotnie.
        /// Zastosowanie prostego słownika, który obsługuje tylko jeden rekord zapobiega tego typu sytuacjom.
        /// </summary>
        private Dictionary<GridColumn, Object> notValidValuesByColumn = new Dictionary<GridColumn,object>();
        /// <summary>
        /// Column currently being written by SetRowCellValueCore, or null.
        /// RaiseInvalidValueException uses it to file the rejected value under the column actually
        /// being set, falling back to FocusedColumn, so a programmatic write to another column is
        /// not blamed on the focused cell.
        /// </summary>
        private GridColumn setCellValueColumn; // Do poprawnego resetowania invalidValue

        /// <summary>
        /// Menu items created lazily by the matching Get…MenuItem methods and then reused on every
        /// popup. Each Click or CheckedChanged handler is therefore subscribed only once, and the
        /// caption, enabled state and checked state are refreshed each time the menu is built.
        /// </summary>
        private DXMenuItem menuItemAddNewItem;
        private DXMenuItem menuItemEditItem;
        private DXMenuItem menuItemDeleteSelectedItems;
        private DXMenuItemCollection customMenuItems;
        private DXMenuItem menuItemAddSerial;
        private DXMenuCheckItem menuItemShowSummaries;
        private DXMenuCheckItem menuItemShowGroupSummaries;
        private DXMenuItem menuItemResetLayout;
        private DXMenuItem menuItemMailSerialSending;

        /// <summary>
        /// Local permission flags behind the AddingEnabled, EditingEnabled, DeletingEnabled,
        /// AddingSerialEnabled, CloningEnabled and PreviewEnabled properties. The getters combine
        /// them with OptionsBehavior, ReadOnly, emptiness and the row-editing state.
        /// </summary>
        private bool allowDeleteItem = true;
        private bool allowEditItem = true;
        private bool allowAddNewItem = true;
        private bool allowAddSerial = true;
        private bool allowPreviewItem;
        private bool allowCloneItem = true;
        private bool readonlyMode;
        /// <summary>
        /// Row handle to focus once the view can show it. Int32.MinValue, the DevExpress invalid
        /// row handle, means nothing is pending, because IsValidRowHandle rejects it. LayoutChanged
        /// and OnVisibleChanged consume it and reset it to this sentinel.
        /// </summary>
        private int pendingNewCurrentRow = Int32.MinValue;
        /// <summary>
        /// True until the view first becomes visible. OnVisibleChanged then performs the one-time
        /// setup of focused column, last-visible column and band checks, and grouping checks, and
        /// clears it.
        /// </summary>
        private bool visibilityChanged = true;
        /// <summary>
        /// Set when the focused row changes while the view is hidden. OnVisibleChanged then raises
        /// SelectItem once the view is shown, so the notification is delayed rather than lost.
        /// </summary>
        private bool selectItemNeeded;
        /// <summary>
        /// True only while GetRowCellDisplayText runs. GetRowCellValue consults it so that, if the
        /// base display-text code reads the value through that override, it returns the raw value
        /// and does not call back into GetRowCellDisplayText. The flag is also passed to the
        /// handler's export value conversion.
        /// </summary>
        private bool fixIgnoreOnIDataChangeInCellPresenter;
        /// <summary>
        /// Nesting counter for LockSelectionKeep and UnlockSelectionKeep. Unlock never takes it
        /// below zero.
        /// </summary>
        private int selectionLockKeep;
        /// <summary>
        /// Set through IGridViewFacade.ImmitateLevelDefault. When true, IsLevelDefault reports true
        /// whatever the base reports.
        /// </summary>
        private bool immitateLevelDefault;
        /// <summary>
        /// One-shot flag for OnColumnVisibilityChanged. It is set just before that method hides a
        /// column itself, and the next call only clears it and returns, so the reverted visibility
        /// change is not processed as a user action.
        /// </summary>
        private bool ignoreColumnVisibilityChanged;
        /// <summary>
        /// Nesting depth of BeginRefreshData and EndRefreshData calls. IsRefreshingData is true
        /// while it is above zero. For example, two Begins and one End leave it at 1, which still
        /// counts as refreshing.
        /// </summary>
        private int refreshDataUpdateRefreshingData;
        /// <summary>
        /// Backing field for the private IsDataSourceChanging property, which also forwards the
        /// value to a server-mode data controller.
        /// </summary>
        private bool isClientSourceChanging;
        private bool allowExportToiBard24 = true;
        /// <summary>
        /// Column width scaling factor that can be set only once. The facade setter ignores new
        /// values once it holds one. CaptureColumnWidthScalingFactor fills it from
        /// OptionsLayout.LayoutScaleFactor before a layout is loaded.
        /// </summary>
        private float? columnWidthScalingFactor;
        /// <summary>
        /// Set through IGridViewFacade. The first flag makes AddRowMenuItems append the mail serial
        /// sending item to row menus.
        /// </summary>
        private bool sendMailSerialAccessible, sendMailSerialRepresentative;

        /// <summary>
        /// 
        /// </summary>
        public OpBandedGridView()
            : this(null)
        {

        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="grid"></param>
        public OpBandedGridView(DevExpress.XtraGrid.GridControl grid)
            : base(grid)
        {
            // These assignments repeat the field initializers. What matters is the tail of the
            // constructor: handler and autoScrollDataHandler are created only after base(grid) has
            // finished, so any override reached during base construction sees them as null.
            handler = null;
            autoScrollDataHandler = null;
            allowShowEditor = false;
            invalidRow = false;
            isCurrentRowEditing = false;
            isEditing = false;
            editingStarted = false;
            isCancelling = false;
            keepEditor = false;
            isUpdateEditorLocked = false;
            editableColumns = new List<GridColumn>();
            startedSerialOperation = false;
            refreshEditor = false;
            focusedColumnOnStartEditing = null;
            disableAcceptRow = false;

            notValidValuesByColumn = new Dictionary<GridColumn, Object>();
            setCellValueColumn = null;

            menuItemAddNewItem = null;
            menuItemEditItem = null;
            menuItemDeleteSelectedItems = null;
            customMenuItems = null;
            menuItemAddSerial = null;
            menuItemShowSummaries = null;
            menuItemShowGroupSummaries = null;
            menuItemResetLayout = null;
            menuItemMailSerialSending = null;

            allowDeleteItem = true;
            allowEditItem = true;
            allowAddNewItem = true;
            allowAddSerial = true;
            allowPreviewItem = false;
            allowCloneItem = true;
            readonlyMode = false;
            pendingNewCurrentRow = Int32.MinValue;
            visibilityChanged = true;
            selectItemNeeded = false;

            fixIgnoreOnIDataChangeInCellPresenter = false;
            selectionLockKeep = 0;
            immitateLevelDefault = false;
            ignoreColumnVisibilityChanged = false;
            refreshDataUpdateRefreshingData = 0;
            isClientSourceChanging = false;
            allowExportToiBard24 = true;
            columnWidthScalingFactor = null;
            // The controller receives this view. Everything that calls handler without a null
            // check assumes construction has passed this line.
            handler = new GridViewController(this);
            autoScrollDataHandler = new GridAutoScroller(this);
            // Both subscriptions last for the life of the view. OnCustomDrawCell reapplies row
            // styles to the focused row, and the menu click handler rewrites summary formats.
            CustomDrawCell += OnCustomDrawCell;
            GridMenuItemClick += OpBandedGridView_GridMenuItemClick;
        }

        /// <summary>
        /// Handles summary-type choices from the grid's footer menu. When the chosen type is None,
        /// everything up to and including the first '=' is cut from the suggested format. For
        /// example, "Sum={0}" has '=' at index 3, so Remove(0, 4) leaves "{0}". A format without
        /// '=' is kept unchanged.
        /// </summary>
        private void OpBandedGridView_GridMenuItemClick(object sender, GridMenuItemClickEventArgs e)
        {
            if (e.SummaryType == DevExpress.Data.SummaryItemType.None)
            {
                string format = e.SummaryFormat;
                int i = format.IndexOf('=');
                if (i >= 0)
                {
                    e.SummaryFormat = format.Remove(0, i + 1);
                }
            }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/CurrentItem/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object CurrentItem
        {
            get
            {
                // The current item comes from handler.GetDataRow for the focused row handle, so it
                // is whatever the controller maps that handle to, not a row handle.
                return GetItem(FocusedRowHandle);
            }

        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/HasCurrentItem/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCurrentItem
        {
            get
            {
                // The controller decides whether the focused handle is a data row. Group rows, the
                // new-item row or an invalid handle can make this false.
                return this.handler.IsDataRowHandle(CurrentRow);
            }
        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/CurrentRow/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentRow
        {
            get { return FocusedRowHandle; }
        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/SetCurrentRow/*"/>
        public bool SetCurrentRow(int rowHandle)
        {
            // Focus moves only to a valid handle that is not the auto filter row. The return value
            // reports whether the assignment was made, and an empty view or a filter-row handle
            // gives false with focus unchanged.
            if (IsValidRowHandle(rowHandle) && !IsFilterRow(rowHandle))
            {
                FocusedRowHandle = rowHandle;
                return true;
            }
            return false;
        }
        #region IEditInPlaceViewer Members
        bool IEditInPlaceViewer.IsEditing
        {
            get { return IsCurrentRowEditing; }
        }

        bool IEditInPlaceViewer.IsNewItemEditing
        {
            get { return IsCurrentRowEditing && IsNewItemRow(FocusedRowHandle); }
        }

        /// <summary>
        /// Adds a row from outside the grid. An open row edit is first finished: PostEditor pushes
        /// the active editor's value into the row, validation may mark the row invalid, and
        /// UpdateCurrentRow commits. Any failure stops the add, so unsaved or invalid data is never
        /// left behind a new row. Only then is the new row added and row editing started on it.
        /// </summary>
        void IEditInPlaceViewer.AddNewItem()
        {
            Focus();
            if (IsCurrentRowEditing)
            {
                // Posting must come before UpdateCurrentRow, or the commit would miss the value
                // still held in the active editor.
                PostEditor();
                if (IsInvalidRow)
                    return;
                else
                {
                    bool success = UpdateCurrentRow();
                    if (!success)
                        return;
                }
            }
            AddNewRow();
            StartCurrentRowEditing();
        }

        /// <summary>
        /// Starts row editing for the focused row unless a row edit is already running. The view is
        /// focused first so the editor opened by StartCurrentRowEditing can take input.
        /// </summary>
        void IEditInPlaceViewer.EditCurrentItem()
        {
            Focus();
            if (!IsCurrentRowEditing)
                StartCurrentRowEditing();
        }

        /// <summary>
        /// Returns true when nothing is being edited. Otherwise it returns EndCurrentRowEditing's
        /// verdict on whether the row could be left and its state cleared.
        /// </summary>
        bool IEditInPlaceViewer.EndEdit()
        {
            if (IsCurrentRowEditing)
                return EndCurrentRowEditing();
            return true;
        }

        /// <summary>
        /// ValidateEditor runs first because, during row editing, it recomputes invalidRow from the
        /// focused cell. If the editor itself fails, the short-circuit skips the row flag.
        /// </summary>
        bool IEditInPlaceViewer.ValidateCurrentItem()
        {
            return ValidateEditor() && !IsInvalidRow;
        }

        /// <summary>
        /// External lock of the row-edit cycle. See isUpdateEditorLocked for every place that
        /// honours it.
        /// </summary>
        bool IEditableDataViewer.IsLockedCurrentRowEditning
        {
            get { return this.isUpdateEditorLocked; }
            set { this.isUpdateEditorLocked = value; }
        }

        /// <summary>
        /// Cancelling runs CancelUpdateCurrentRow, which raises ItemCancelled only if editing had
        /// fully started.
        /// </summary>
        void IEditInPlaceViewer.CancelEdit()
        {
            if (IsCurrentRowEditing)
                CancelUpdateCurrentRow();
        }
        #endregion

        #region IEditableDataViewer Members

        /// <summary>
        /// Starts row editing while keeping the column the user is already on. KeepEditor is raised
        /// only around the call so later starts use the configured start mode again. SetState may
        /// already have reset it during the call.
        /// </summary>
        void IEditableDataViewer.StartEditing()
        {
            KeepEditor = true;
            StartCurrentRowEditing();
            KeepEditor = false;
        }

        /// <summary>
        /// The item must be a boxed int row handle, matching FocusedItem and GetItemByIndex in this
        /// view. The row is repainted and marked as edited. When an editor refresh is asked for, an
        /// open editor is reloaded, its text selected and revalidated at once. With no editor open,
        /// the request is stored in the refreshEditor field and carried out by RaiseShownEditor.
        /// </summary>
        void IEditableDataViewer.Refresh(object item, IListColumn column, bool refreshEditor)
        {
            RefreshRow((int)item);
            isEditing = true;

            if (refreshEditor)
            {
                if (ActiveEditor != null)
                {
                    RefreshEditor(true);
                    ActiveEditor.Select();
                    ActiveEditor.SelectAll();
                    ValidateEditor();
                }
                else
                    this.refreshEditor = true;
            }
        }

        /// <include file='..\Common.Xml\DataViewers.xml' path="doc/ValidateColumnValue/*"/>
        public event EventHandler<ValidateListColumnValueEventArgs> ValidateColumnValue
        {
            // Subscribers are stored in the Events list. RaiseValidateCell invokes them, and after
            // they run it copies their error text onto the column.
            add { Events.AddHandler(ValidateColumnValueEvent, value); }
            remove { Events.RemoveHandler(ValidateColumnValueEvent, value); }
        }

        event EventHandler<InvalidColumnValueEventArgs> IEditableDataViewer.InvalidColumnValue
        {
            add { Events.AddHandler(InvalidColumnValueEvent, value); }
            remove { Events.RemoveHandler(InvalidColumnValueEvent, value); }
        }

        /// <summary>
        /// In this view an item is a row handle. The getter returns the focused handle, and the
        /// setter accepts only an int and ignores anything else.
        /// </summary>
        object IEditableDataViewer.FocusedItem
        {
            get { return FocusedRowHandle; }
            set
            {
                if (value is int)
                    FocusedRowHandle = (int)value;
            }
        }

        /// <summary>
        /// Only OpBandedGridColumn instances cross this interface. The getter yields null for any
        /// other focused column type, and the setter ignores other column types.
        /// </summary>
        IListColumn IEditableDataViewer.FocusedColumn
        {
            get { return (FocusedColumn as OpBandedGridColumn); }
            set
            {
                if (value is OpBandedGridColumn)
                    FocusedColumn = value as OpBandedGridColumn;
            }
        }

        object IEditableDataViewer.GetDataSourceItem(object item)
        {
            // The item is cast to a row handle and resolved with GetRow, the view's data row
            // object, rather than through handler.GetDataRow as GetItem does.
            return GetRow((int)item);
        }

        /// <include file='..\Common.Xml\DataViewers.xml' path="doc/GGetCellValue/*"/>
        object IEditableDataViewer.GetCellValue(object item, IListColumn column)
        {
            // Goes through the GetRowCellValue override, so during row editing a stored invalid
            // value of the focused row is returned instead of the source value. Non-int items or
            // other column types give null.
            if (item is int && column is OpBandedGridColumn)
                return GetRowCellValue((int)item, column as OpBandedGridColumn);
            return null;
        }

        object IEditableDataViewer.GetCellValue(object item, string fieldName)
        {
            if (item is int)
                return GetRowCellValue((int)item, fieldName);
            return null;
        }

        /// <include file='..\Common.Xml\DataViewers.xml' path="doc/SetCellValue/*"/>
        void IEditableDataViewer.SetCellValue(object item, IListColumn column, object value)
        {
            // Writes through SetRowCellValue, which ends in SetRowCellValueCore, so a conversion
            // failure is attributed to this column. Unsupported argument types are silently
            // ignored.
            if (item is int && column is OpBandedGridColumn)
                SetRowCellValue((int)item, column as OpBandedGridColumn, value);
        }

        string IEditableDataViewer.GetColumnError(IListColumn column)
        {
            if (column is OpBandedGridColumn)
                return GetColumnError(column as OpBandedGridColumn);
            return null;
        }

        void IEditableDataViewer.SetColumnError(IListColumn column, string errorText)
        {
            if (column is OpBandedGridColumn)
                this.SetColumnError(column as OpBandedGridColumn, errorText);
        }

        /// <summary>
        /// Flags the focused row as modified in the grid's data controller without changing any
        /// cell value.
        /// </summary>
        void IEditableDataViewer.SetFocusedItemModified()
        {
            SetFocusedRowModifiedCore(true);
        }

        System.Collections.IList IEditableDataViewer.ListSource
        {
            get { return DataController.ListSource; }
        }

        int IEditableDataViewer.FocusedItemIndex
        {
            get { return FocusedRowHandle; }
        }

        /// <summary>
        /// Indexes and items are both row handles here, so the index is returned as the item
        /// unchanged.
        /// </summary>
        object IEditableDataViewer.GetItemByIndex(int index)
        {
            return index;
        }

        /// <summary>
        /// Reads straight from the list source by data-source index, bypassing sorting, filtering
        /// and the invalid-value dictionary.
        /// </summary>
        object IEditableDataViewer.GetDataSourceColumnValue(int dataSourceIndex, string fieldName)
        {
            return DataController.GetListSourceRowValue(dataSourceIndex, fieldName);
        }

        void IEditableDataViewer.SetColumnError(IListColumn column, string errorText,
            ErrorType errorType)
        {
            if (column is OpBandedGridColumn)
                this.SetColumnError(column as OpBandedGridColumn, errorText, errorType);
        }

        void IEditableDataViewer.MoveFocusedColumn(int direction)
        {
            // Moves to the next (positive direction) or previous editable column, wrapping around.
            // See DoMoveEditableColumn.
            DoMoveEditableColumn(direction);
        }

        #endregion

        #region IListItemManipulationDataViewer Members
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/ItemCount/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ItemCount
        {
            get { return RowCount; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/SelectedItemCount/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedItemCount
        {
            // Multi-selection is reported as unsupported (SelectionEnabled and
            // MultiSelectionEnabled are false), so this count is fixed at zero.
            get { return 0; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/CanAcceptItem/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CanAcceptItem
        {
            // SelectionEnabled is always false here, so in practice this is EditingEnabled or
            // PreviewEnabled.
            get { return (EditingEnabled || SelectionEnabled) || PreviewEnabled; }
        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/AddingEnabled/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AddingEnabled
        {
            get
            {
                // Adding is blocked while a row is being edited, in read-only mode, or when
                // AllowAddRows is explicitly False. Default and True both allow it.
                return allowAddNewItem && OptionsBehavior.AllowAddRows != DevExpress.Utils.DefaultBoolean.False
                    && !ReadOnly && !IsCurrentRowEditing;
            }
            // The stored flag is the requested value ANDed with the option at the moment of
            // setting. Enabling while AllowAddRows is False stores false, and later changing the
            // option does not restore it.
            set { allowAddNewItem = (value && OptionsBehavior.AllowAddRows != DevExpress.Utils.DefaultBoolean.False); }
        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/AddingSerialEnabled/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AddingSerialEnabled
        {
            // Serial adding also requires plain adding to be available, so every AddingEnabled
            // condition applies here as well.
            get { return allowAddSerial && OptionsBehavior.AllowAddSerial && AddingEnabled && !ReadOnly; }
            set { allowAddSerial = (value && OptionsBehavior.AllowAddSerial); }
        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/EditingEnabled/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EditingEnabled
        {
            get
            {
                // Editing needs at least one row, so an empty view reports false even when
                // everything else allows it.
                return allowEditItem && OptionsBehavior.AllowEditRows
                    && !IsEmpty && !ReadOnly && !IsCurrentRowEditing;
            }
            set
            {
                // Editing and preview exclude each other. Enabling editing outside read-only mode
                // turns preview off, and enabling preview turns editing off. The two setters
                // cannot loop, because each only calls the other when its own result is true, and
                // the nested call sets a false value.
                allowEditItem = (value && OptionsBehavior.AllowEditRows);
                //kiedy włączoną edycję gridu to nie chcemy mieć włączonego przeglądu
                if (allowEditItem && !this.ReadOnly)
                {
                    this.PreviewEnabled = false;
                }
            }
        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/DeletingEnabled/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DeletingEnabled
        {
            get
            {
                // Same rules as EditingEnabled, checked against AllowDeleteRows, which is a
                // DefaultBoolean where only False blocks deleting.
                return allowDeleteItem && OptionsBehavior.AllowDeleteRows != DevExpress.Utils.DefaultBoolean.False
                   && !IsEmpty && !ReadOnly && !IsCurrentRowEditing;
            }
            set { allowDeleteItem = (value && OptionsBehavior.AllowDeleteRows != DevExpress.Utils.DefaultBoolean.False); }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/CloningEnabled/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CloningEnabled
        {
            // Unlike the other setters, this one stores the raw value. The option check happens in
            // the getter, which also requires AddingEnabled because cloning creates a new row.
            get { return allowCloneItem && OptionsBehavior.AllowCloneRows && !IsEmpty && !IsCurrentRowEditing && AddingEnabled; }
            set { allowCloneItem = value; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/SelectionEnabled/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SelectionEnabled
        {
            // Selection-driven acceptance is not supported by this view, and the setter discards
            // assignments.
            get
            {
                //kontrolka nie obsługuje takiego sposobu
                return false;
            }
            set
            {
            }
        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/PreviewEnabled/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PreviewEnabled
        {
            // Preview also needs a non-empty view. See EditingEnabled for the mutual exclusion.
            get { return allowPreviewItem && OptionsBehavior.AllowRowPreview && !IsEmpty; }
            set
            {
                allowPreviewItem = (value && OptionsBehavior.AllowRowPreview);
                //kiedy włączony jest przegląd to chcemy mie edytowanie gridu wyłączone
                if (allowPreviewItem)
                {
                    this.EditingEnabled = false;
                }
            }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/ReadOnly/*"/>
        /// <summary>
        /// Pobiera lub ustawia, czy grid może być edytowany.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly
        {
            // Only a local flag. It does not change OptionsBehavior and takes effect solely
            // through the Enabled properties that test ReadOnly.
            get { return readonlyMode; }
            set
            {
                readonlyMode = value;
            }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/MultiSelectionEnabled/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MultiSelectionEnabled
        {
            get
            {
                //kontrolka nie obsługuje takiego sposobu
                return false;
            }
            set
            {
            }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/SortingEnabled/*"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SortingEnabled
        {
            // Passes straight through to the customization option. No local state is kept.
            get
            {
                return OptionsCustomization.AllowSort;
            }
            set { OptionsCustomization.AllowSort = value; }
        }

        bool IListItemManipulationDataViewer.CanProcessEnterKey
        {
            get
            {
                // The second term lets Enter start adding in an empty list. CanAcceptItem is false
                // there, because editing and preview both require a non-empty view.
                return this.CanAcceptItem || (this.AddingEnabled && this.IsEmpty);
            }
        }

        bool IListItemManipulationDataViewer.IsEmpty
        {
            get { return IsEmpty; }
        }

        #endregion

        #region IPageDataViewer Members
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/NextItem/*" />
        public object NextItem(bool cyclic, bool setAsCurrent)
        {
            // Next and previous share TransferItem and differ only in direction.
            return this.TransferItem(true, cyclic, setAsCurrent);
        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/PreviousItem/*" />
        public object PreviousItem(bool cyclic, bool setAsCurrent)
        {
            return this.TransferItem(false, cyclic, setAsCurrent);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="next"></param>
        /// <param name="cyclic"></param>
        /// <param name="setAsCurrent"></param>
        /// <returns></returns>
        private object TransferItem(bool next, bool cyclic, bool setAsCurrent)
        {
            // The neighbouring handle comes from GetNearRowHandle. Focus moves only to a data row,
            // but the item for the computed handle is returned either way, so callers may get an
            // item without the focus having moved.
            int rowHandle = this.GetNearRowHandle(next, cyclic);
            if (setAsCurrent && IsDataRow(rowHandle))
                FocusedRowHandle = rowHandle;
            return GetItem(rowHandle);
        }
        #endregion

        #region IClientModelDataViewer members
        void IColumnHider.AddHiddenColumn(String fieldName, SortOrder sortOrder)
        {
            // Ensures a column for fieldName exists so it can take part in sorting while staying
            // hidden. An existing column is reused as it is. A missing one is created invisible
            // and kept out of the customization form, and the cast assumes Columns.Add() yields an
            // OpBandedGridColumn.
            OpBandedGridColumn opBandedGridColumn = Columns.ColumnByFieldName(fieldName) as OpBandedGridColumn;
            if (opBandedGridColumn == null)
            {
                opBandedGridColumn = Columns.Add() as OpBandedGridColumn;
                opBandedGridColumn.FieldName = fieldName;
                opBandedGridColumn.OptionsColumn.ShowInCustomizationForm = false;
                opBandedGridColumn.Visible = false;
            }

            // Sort settings are applied in both cases. None disables sorting on the column and
            // clears its order. Ascending or Descending enables sorting and sets the matching
            // ColumnSortOrder, for example Descending gives AllowSort True and
            // ColumnSortOrder.Descending.
            opBandedGridColumn.OptionsColumn.AllowSort = (sortOrder != SortOrder.None) ? DefaultBoolean.True : DefaultBoolean.False;
            opBandedGridColumn.SortOrder = (sortOrder == SortOrder.Ascending) ? ColumnSortOrder.Ascending : (sortOrder == SortOrder.Descending) ? ColumnSortOrder.Descending : ColumnSortOrder.None;
        }
        #endregion

        #region IGridViewFacade Members

        bool IGridViewFacade.AllowColumnCustomization
        {
            // The IGridViewFacade members from here on mostly forward to base-class members or to
            // the handler, which exposes protected base behaviour to code that only holds the
            // facade.
            get { return OptionsCustomization.AllowColumnCustomization; }
            set { OptionsCustomization.AllowColumnCustomization = value; }
        }

        bool IGridViewFacade.AllowSortByFirstColumnWhenNoSorting
        {
            get { return this.OptionsBehavior.SortByFirstColumnWhenNoSorting; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string GridLayout
        {
            // The layout string is produced and applied by the handler rather than by the base
            // layout methods.
            get { return this.handler.GetGridLayoutFromView(); }
            set { handler.SetGridLayout(value); }
        }

        GridViewController IGridViewFacade.Handler
        {
            get { return handler; }
        }

        string IGridViewFacade.IncrementalText
        {
            get
            {
                return IncrementalText;
            }
            set
            {
                IncrementalText = value;
            }
        }

        bool IGridViewFacade.IsInitialized
        {
            get { return IsInitialized; }
        }

        bool IGridViewFacade.IsLookupView
        {
            // This view never acts as a lookup view.
            get { return false; }
        }

        bool IGridViewFacade.LayoutStoreSortInfo
        {
            get { return OptionsLayout.StoreSortInfo; }
        }

        bool IGridViewFacade.ViewShowAutoFilterRow
        {
            get { return OptionsView.ShowAutoFilterRow; }
            set { OptionsView.ShowAutoFilterRow = value; }
        }

        bool IGridViewFacade.LayoutStoreShowAutoFilterRow
        {
            get { return OptionsLayout.StoreShowAutoFilterRow; }
        }

        ViewFilter IGridViewFacade.LastValidFilter
        {
            // Write-only access to the base LastValidFilter for facade callers.
            set { LastValidFilter = value; }
        }

        object IGridViewFacade.SortData
        {
            get { return base.SortData; }
        }

        GridViewInfo IGridViewFacade.ViewInfo
        {
            get { return base.ViewInfo; }
        }

        bool IGridViewFacade.ImmitateLevelDefault
        {
            // Stored for IsLevelDefault, which ORs it with the base result.
            set { this.immitateLevelDefault = value; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/ApplyColumnChoiceSetting/*" />
        public void ApplyColumnChoiceSetting(Boolean canChoose)
        {
            // Null check because the handler does not exist yet while the base constructor runs.
            if (this.handler != null)
            {
                this.handler.SetAllowColumnCustomization(canChoose);
            }
        }

        CriteriaOperator IGridViewFacade.CreateAutoFilterCriterion(GridColumn column, AutoFilterCondition condition, object val, string strVal)
        {
            // Calls the base implementation explicitly. The class's own CreateAutoFilterCriterion
            // override routes to the handler, so facade callers get the stock criterion without
            // passing through that override.
            return base.CreateAutoFilterCriterion(column, condition, val, strVal);
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/CreateNewColumn/*"/>
        public GridColumn CreateNewColumn()
        {
            // Columns created for this view are always OpBandedGridColumn, which the IListColumn
            // casts elsewhere in the class rely on.
            return new OpBandedGridColumn();
        }

        void IGridViewFacade.DestroyDataController()
        {
            // Forwarded to the protected base member so facade holders can rebuild or drop the
            // data controller.
            DestroyDataController();
        }

        void IGridViewFacade.GetDataRowText(System.Text.StringBuilder sb, int rowHandle)
        {
            this.GetDataRowText(sb, rowHandle);
        }

        public Image GetRowCellCustomImage(int rowHandle, int absoluteColumnIndex)
        {
            return null;
        }

        HorzAlignment IGridViewFacade.GetRowCellDefaultAlignment(int rowHandle, GridColumn column, HorzAlignment currentAlignment)
        {
            return this.GetRowCellDefaultAlignment(rowHandle, column, currentAlignment);
        }

        RepositoryItem IGridViewFacade.GetRowCellRepositoryItem(int rowHandle, GridColumn column)
        {
            return this.GetRowCellRepositoryItem(rowHandle, column);
        }

        void IGridViewFacade.RaiseFieldNamesChanged(bool fieldNamesAdded, ICollection<string> shownFieldNames, ICollection<string> hiddenFieldNames)
        {
        }

        void IGridViewFacade.RecreateDataController()
        {
            RecreateDataController();
        }

        void IGridViewFacade.Refresh(bool refreshData)
        {
            RefreshData();
        }

        void IGridViewFacade.RefreshAutoFilterRow()
        {
        }

        void IGridViewFacade.RestoreActiveFilter()
        {
            this.RestoreActiveFilter();
        }

        void IGridViewFacade.HideColumnCustomization()
        {
            // The customization form is destroyed only when the grid is hidden, not on a form, or
            // on a hidden form. If a column drag was in progress, the view is returned to Normal
            // so it does not stay in the dragging state without its form.
            if (GridControl != null && (!GridControl.Visible || GridControl.FindForm() == null || !GridControl.FindForm().Visible))
            {
                base.DestroyCustomization();
                if (this.State == BandedGridState.ColumnDragging)
                    this.SetState((int)BandedGridState.Normal);
            }
        }

        void IGridViewFacade.OnBeforePrint()
        {
            // Printing and export hooks are handed to the handler's before and after methods and
            // are expected to be called in pairs.
            this.handler.BeforePrint();
        }

        void IGridViewFacade.OnAfterPrint()
        {
            this.handler.AfterPrint();
        }

        void IGridViewFacade.OnBeforeExport()
        {
            this.handler.PlaceholderHandlerA();
        }

        void IGridViewFacade.OnAfterExport()
        {
            this.handler.PlaceholderHandlerB();
        }

        void IGridViewFacade.CheckColumnSorting()
        {
            // Facade entry for the handler's default-sort check, also run after grouping and after
            // hiding a column.
            this.handler.EnsureDefaultSort();
        }

        void IGridViewFacade.SynchronizeHandler(IGridViewFacade view)
        {
            // State is copied only when both views have a controller.
            if (handler != null && view != null && view.Handler != null)
                handler.CopyStateFrom(view.Handler);
        }

        GridColumn[] IGridViewFacade.GetReallyVisibleColumns()
        {
            // Returns columns actually on screen: visible, owned by a band, and with that band
            // ReallyVisible, ordered by VisibleIndex. A visible column without a band or inside a
            // hidden band is left out.
            return Columns.FindAll<BandedGridColumn>(c => c.Visible && c.OwnerBand != null && c.OwnerBand.ReallyVisible)
                .OrderBy(o => o.VisibleIndex)
                .ToArray();
        }

        ViewTypeVisibilityItem IGridViewFacade.ViewType
        {
            get { return ViewTypeVisibilityItem.BandedGrid; }
        }

        ICollection<GridColumn> IGridViewFacade.CustomizableColumns
        { get
            {
                // A new list on each call, holding every column in the view, hidden ones included.
                // Changing it does not change Columns.
                List<GridColumn> list = new List<GridColumn>();
                list.AddRange(Columns.FindAll<GridColumn>(item => true));
                return list;
            }
        }

        void IGridViewFacade.SetLazyColumnVisibilitySettings(List<SettingListColumnName> settings, bool changed)
        {
            // Column visibility settings are stored by the handler together with the changed flag.
            this.handler.SetColumnSettings(settings, changed);
        }


        #region IColumnCustomizeVisibleSetting Members

        /// <summary>
        /// Sprawdza, czy podana kolumna jest jedyną widoczną kolumną widoku.
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public bool IsLastVisibleColumn(GridColumn column)
        {
            // True only when the column is visible and it is the single visible column. A hidden
            // column always gives false.
            return column.Visible && this.VisibleColumns.Count == 1;
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/LastVisibleColumnAllowShowHide/*" />
        public Boolean? LastVisibleColumnAllowShowHide
        {
            // Saved AllowShowHide state kept by the handler for the last visible column, or null
            // when none is stored.
            get { return this.handler.GetSavedAllowShowHide(); }
        }

        #endregion

        void IGridViewFacade.BeginRefreshData()
        {
            // Begin and End must be paired, and nesting is counted. See
            // refreshDataUpdateRefreshingData.
            refreshDataUpdateRefreshingData++;
        }

        void IGridViewFacade.EndRefreshData()
        {
            refreshDataUpdateRefreshingData--;
        }

        bool IGridViewFacade.IsRefreshingData
        {
            get { return refreshDataUpdateRefreshingData > 0; }
        }

        event EventHandler<ColumnStateEventArgs> IGridViewFacade.BeforeSetMenuItemAvailability
        {
            // Raised by RaiseBeforeSetMenuItemAvailability at the start of AddRowMenuItems, so
            // subscribers can supply item states before the row menu is built.
            add { Events.AddHandler(BeforeSetMenuItemAvailabilityEvent, value); }
            remove { Events.RemoveHandler(BeforeSetMenuItemAvailabilityEvent, value); }
        }

        bool IGridViewFacade.IsDataSourceChanging
        {
            // Goes through the private IsDataSourceChanging property, which also forwards the
            // value to a server-mode data controller.
            get { return IsDataSourceChanging; }
            set { IsDataSourceChanging = value; }
        }

        event EventHandler<MailSerialSendTypeEventArgs> IGridViewFacade.MailSerialSendingClick
        {
            // Stored under MailSerialSendingAreaLoadedEvent and raised by
            // RaiseMailSerialSendingClick when the mail serial sending menu item is clicked.
            add { Events.AddHandler(MailSerialSendingAreaLoadedEvent, value); }
            remove { Events.RemoveHandler(MailSerialSendingAreaLoadedEvent, value); }
        }

        event PopupMenuShowingEventHandler IGridViewFacade.PopupMenuShowing
        {
            // Forwards directly to the base event, so subscribers see the menu as
            // RaisePopupMenuShowing leaves it, since the base call there comes last.
            add { base.PopupMenuShowing += value; }
            remove { base.PopupMenuShowing -= value; }
        }

        event EventHandler IGridViewFacade.ColumnFilterChanged
        {
            add { base.ColumnFilterChanged += value; }
            remove { base.ColumnFilterChanged -= value; }
        }

        CriteriaOperator IGridViewFacade.ActiveFilterCriteria
        {
            get { return base.ActiveFilterCriteria; }
        }

        int IGridViewFacade.GetRowHandle(int dataSourceIndex)
        {
            // Converts between list-source indexes and view row handles through the base view,
            // which accounts for sorting, grouping and filtering.
            return base.GetRowHandle(dataSourceIndex);
        }

        int IGridViewFacade.GetDataSourceRowIndex(int rowHandle)
        {
            return base.GetDataSourceRowIndex(rowHandle);
        }

        BaseGridController IGridViewFacade.DataController
        {
            get { return base.DataController; }
        }

        int IGridViewFacade.DataRowCount
        {
            get { return base.DataRowCount; }
        }
        #endregion


        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/SuspendDataRefresh/*"/>
        public void SuspendDataRefresh()
        {
            // Suspend and resume are delegated to the handler and should be paired. While the
            // handler is updating, LayoutChanged only records a pending relayout.
            this.handler.BeginUpdate2();
        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/ResumeDataRefresh/*"/>
        public void ResumeDataRefresh()
        {
            this.handler.EndUpdate2();
        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/NeedsRefreshOnResume/*"/>
        public bool NeedsRefreshOnResume
        {
            // True when the handler has queued updates, such as the relayout recorded by
            // LayoutChanged, that resuming will apply.
            get { return this.handler.GetPendingUpdates().IsActive; }
        }


        void IGridViewFacade.SaveSelection()
        {
        }

        void IGridViewFacade.RestoreSelection()
        {
        }

        #region IMailSerialSendingControl Members

        bool IGridViewFacade.MailSerialSendingAccessible
        {
            // Setting this adds or omits the mail serial sending item when AddRowMenuItems builds
            // row menus.
            set { this.sendMailSerialAccessible = value; }
        }

        bool IGridViewFacade.MailSerialSendingRepresentative
        {
            set { this.sendMailSerialRepresentative = value; }
        }

        #endregion

        #region IUISynchronizableFilteredOpDataViewer

        void IGridViewFacade.BeforeRestoreGridLayout(string layout)
        {
        }

        void IGridViewFacade.OnLayoutRestored()
        {
            OnLayoutRestored();
        }

        void IGridViewFacade.SetFocusedRowAfterDataSourceChanged()
        {
            // Focuses handle 0, the first row. SetCurrentRow leaves focus unchanged if that handle
            // is not valid, for example when the new source is empty.
            SetCurrentRow(0);
        }

        public IDictionary<string, Type> GetFilterColumnTypes()
        {
            // Maps each column's filter field name to its value type. An OpBandedGridColumn
            // supplies GetFilterFieldName, falling back to FieldName when that is null. If two
            // columns share a name, the later column's type overwrites the earlier one.
            Dictionary<string, Type> columnTypes = new Dictionary<string, Type>(this.Columns.Count);
            foreach (BandedGridColumn gridColumn in this.Columns)
            {
                string fieldName = (gridColumn as OpBandedGridColumn)?.GetFilterFieldName() ?? gridColumn.FieldName;
                columnTypes[fieldName] = gridColumn.ColumnType;
            }
            return columnTypes;
        }

        void IGridViewFacade.UpdateColumnFilterModeInServerMode(GridColumn column)
        {
        }

        void IGridViewFacade.UpdateNumericColumnAutoFilterCondition(GridColumn column)
        {
        }

        void IGridViewFacade.UpdateColumnsGroupCaptions()
        {
        }


        void IGridViewFacade.RemoveColumnWhenReady(GridColumn column)
        {
            // Removes the column at once. No deferral happens in this view.
            this.Columns.Remove(column);
        }

        
        float? IGridViewFacade.ColumnWidthScalingFactor
        {
            get
            {
                return columnWidthScalingFactor;
            }
            set
            {
                // Accepts the first non-null value and ignores later ones. For example, setting
                // 1.25 and then 1.5 leaves 1.25. Assigning null while empty keeps it empty, so a
                // later value can still be stored.
                if (!columnWidthScalingFactor.HasValue)
                    columnWidthScalingFactor = value;
            }
        }
        public string GetLayoutSettings()
        {
            // Layout settings pass through the handler: SetLayoutSettings stores a pending layout,
            // TryRestoreLayout applies it, and GetLayoutSettings returns the layout the handler
            // would apply.
            return this.handler.GetLayoutToApply();
        }

        public void SetLayoutSettings(string layout)
        {
            this.handler.SetPendingLayout(layout);
        }

        void IGridViewFacade.TryRestoreLayout()
        {
            this.handler.ApplyPendingLayout();
        }

        string IGridViewFacade.GetDefaultGridLayout()
        {
            return this.handler.GetGridLayout();
        }

        #endregion IUISynchronizableFilteredOpDataViewer

        #region IExportableComponent Members

        [DefaultValue(true)]
        [Description("Czy przy eksporcie bieżącego widoku dostępny ma być zapis do iBard24?")]
        public bool AllowExportToIBard24
        {
            // Export option flag. It defaults to true, which matches the DefaultValue attribute,
            // so the designer serializes it only when it is turned off.
            get { return allowExportToiBard24; }
            set { allowExportToiBard24 = value; }
        }

        public bool SupportsSelectedOnlyExport
        {
            // Selection is not supported by this view, so exports always cover all rows and the
            // selectedOnly arguments have no subset to use.
            get { return false; }
        }

        public void ExportDataToXls(string filePath, string sheetName, bool selectedOnly)
        {
            // The export methods hand all work to the handler with the same arguments.
            this.handler.ExportToXls(filePath, sheetName, selectedOnly);
        }

        public void ExportView(string filePath, string sheetName, ViewExportType exportType, bool selectedOnly)
        {
            this.handler.ExportView(filePath, sheetName, exportType, selectedOnly);
        }

        public void ExportToClipboard(string title, bool selectedOnly)
        {
            this.handler.CopyViewToClipboard(title, selectedOnly);
        }

        #endregion

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/PageRowCount/*" />
        int RowSelection.IRowSelectionViewer.PageRowCount
        {
            get
            {
                // Counts fully visible data rows on one screen. Example: 20 loaded rows with the
                // auto filter row shown gives 19. If both the top and the bottom row are only
                // partly visible, it drops to 17.
                int count = 0;

                // Before the view has been laid out there is no view info, and the page size is
                // reported as zero.
                if (ViewInfo == null)
                    return 0;

                if (ViewInfo.RowsLoadInfo != null)
                {
                    count = ViewInfo.RowsLoadInfo.ResultRowCount;

                    // The auto filter row takes a row slot but is not a page row.
                    if (OptionsView.ShowAutoFilterRow)
                        count--;

                    // The first and last handles in the loaded range are checked separately,
                    // because a partly scrolled-in row should not count as a whole page row.
                    int topHandle = GetVisibleRowHandle(TopRowIndex);
                    int bottomHandle = GetVisibleRowHandle(TopRowIndex + count - 1);

                    if (this.IsRowVisible(topHandle) != RowVisibleState.Visible)
                        count--;

                    if (this.IsRowVisible(bottomHandle) != RowVisibleState.Visible)
                        count--;
                }

                // When no rows are loaded or every row was discounted, the page size is estimated
                // from the control height. For example, 400 pixels with a minimum row height of 20
                // gives 20 rows.
                return count > 0 ? count : GridControl.Height / ViewInfo.MinRowHeight;
            }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/LockSelectionKeep/*" />
        void RowSelection.IRowSelectionViewer.LockSelectionKeep()
        {
            // Nested lock for keeping the selection. Each LockSelectionKeep should be matched by
            // an UnlockSelectionKeep.
            this.selectionLockKeep++;
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/UnlockSelectionKeep/*" />
        void RowSelection.IRowSelectionViewer.UnlockSelectionKeep()
        {
            // The guard keeps the counter from going negative when unlock is called more often
            // than lock.
            if (this.selectionLockKeep > 0)
            {
                this.selectionLockKeep--;
            }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/RequiresGroupKeepOnRefresh/*" />
        bool GroupKeeping.IGroupKeepingSource.RequiresGroupKeepOnRefresh
        {
            get
            {
                // Groups need to be kept across a refresh only when the grid is bound to a
                // ClientModeGridDataAdapter. Any other source, or no grid, gives false.
                return this.GridControl != null && this.GridControl.DataSource is ClientModeGridDataAdapter;
            }
        }

        int RowSelection.IRowSelectionViewer.TopRowIndex
        {
            get { return TopRowIndex; }
            set { TopRowIndex = value; }
        }

        void IAutoScrollable.DoAutoScroll()
        {
            // Each auto-scroll tick only recomputes the scroller's edge flags.
            this.autoScrollDataHandler.UpdateEdgeFlags();
        }

        /// <summary>
        /// Zdarzenie generowane wtedy gdy zmieni się widoczność kolumny.
        /// </summary>
        public event EventHandler<ColumnEventArgs> ColumnVisibilityChanged
        {
            // Raised at the end of OnColumnVisibilityChanged, after sorting, band visibility and
            // last-column checks have been adjusted, and not for changes that method reverts.
            add { Events.AddHandler(ColumnVisibilityChangedEvent, value); }
            remove { Events.RemoveHandler(ColumnVisibilityChangedEvent, value); }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/CellEditing/*"/>
        public event EventHandler<SublistCellEditingEventArgs> CellEditing
        {
            // Raised with context CheckCanEditCell for each AllowEdit column when row editing
            // starts, and with ShowingEditor before a cell editor opens. Setting Cancel excludes
            // the column or blocks the editor.
            add { Events.AddHandler(CellEditingEvent, value); }
            remove { Events.RemoveHandler(CellEditingEvent, value); }
        }

        #region SetMenuItemAvailability

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/RowStyle/*"/>
        [Category("Appearance"),
        Description("Enables the appearance settings of individual rows to be changed.")]
        public event EventHandler<ListRowStyleEventArgs> RowStyle
        {
            // Raised from RaiseGetRowStyle for data and new-item rows and from OnCustomDrawCell
            // for the focused row. Rows whose item is null never reach subscribers.
            add { Events.AddHandler(RowStyleEvent, value); }
            remove { Events.RemoveHandler(RowStyleEvent, value); }
        }

        #endregion



        #region OptimaGridView interface

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/CustomMenuItems/*"/>
        [Category("Behavior"),
        Description("Definiowane elementy menu kontekstowego GridView"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DXMenuItemCollection CustomMenuItems
        {
            // Created on first access. Items added here are appended to row context menus by
            // AddRowMenuItems.
            get { return GetCustomMenuItems(); }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/AddNewItemMenuItem/*"/>
        [Browsable(false)]
        public DXMenuItem AddNewItemMenuItem
        {
            // The menu item properties return the same cached instance that AddRowMenuItems
            // updates on each popup, so changes made by callers may be overwritten then.
            get { return GetAddNewItemMenuItem(); }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/AddSerialMenuItem/*"/>
        [Browsable(false)]
        public DXMenuItem AddSerialMenuItem
        {
            get { return GetAddSerialMenuItem(); }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/EditItemMenuItem/*"/>
        [Browsable(false)]
        public DXMenuItem EditItemMenuItem
        {
            get { return GetEditItemMenuItem(); }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/DeleteSelectedItemsMenuItem/*"/>
        [Browsable(false)]
        public DXMenuItem DeleteSelectedItemsMenuItem
        {
            get { return GetDeleteSelectedItemsMenuItem(); }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/FocusedColumnOnStartEditing/*"/>
        [Description("Kolumna od której rozpoczynamy edytowanie"),
        DefaultValue(null)]
        public GridColumn FocusedColumnOnStartEditing
        {
            // Used only with ColumnChooseModeOnStartEditing.ChoosenColumn. See
            // StartCurrentRowEditing.
            get { return focusedColumnOnStartEditing; }
            set { focusedColumnOnStartEditing = value; }
        }
        #endregion

        #region Xtra GridView properties

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/ActiveFilterEnabled/*"/>
        [Category("Behavior")]
        [XtraSerializableProperty(XtraSerializationVisibility.Visible), DefaultValue(true)]
        public override bool ActiveFilterEnabled
        {
            get
            {
                // Overridden only to attach serialization and designer attributes. Behaviour is
                // the base behaviour.
                return base.ActiveFilterEnabled;
            }
            set
            {
                base.ActiveFilterEnabled = value;
            }
        }
        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/FindFilterText/*"/>
        [XtraSerializableProperty(XtraSerializationVisibility.Visible),
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FindFilterText
        {
            get { return base.FindFilterText; }
            set { base.FindFilterText = value; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/FindPanelVisible/*"/>
        [XtraSerializableProperty(XtraSerializationVisibility.Visible),
      EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FindPanelVisible
        {
            get { return base.FindPanelVisible; }
            set { base.FindPanelVisible = value; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsBehavior/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's behavior options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsBehavior OptionsBehavior
        {
            // Each Options property hides the base one to expose the subtype created by the
            // matching Create… override below. The 'as' cast yields null if the base holds an
            // instance of another type.
            get { return base.OptionsBehavior as OpBandedGridOptionsBehavior; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsClipboard/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's clipboard options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsClipboard OptionsClipboard
        {
            get { return base.OptionsClipboard as OpBandedGridOptionsClipboard; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsCustomization/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's customization options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsCustomization OptionsCustomization
        {
            get { return base.OptionsCustomization as OpBandedGridOptionsCustomization; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsDetail/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's master-detail options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsDetail OptionsDetail
        {
            get { return base.OptionsDetail as OpBandedGridOptionsDetail; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsEditForm/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's edit form options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsEditForm OptionsEditForm
        {
            get { return base.OptionsEditForm as OpBandedGridOptionsEditForm; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsFilter/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's filter options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsFilter OptionsFilter
        {
            get { return base.OptionsFilter as OpBandedGridOptionsFilter; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsFind/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's find options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsFind OptionsFind
        {
            get { return base.OptionsFind as OpBandedGridOptionsFind; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsHint/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's hint options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsHint OptionsHint
        {
            get { return base.OptionsHint as OpBandedGridOptionsHint; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsImageLoad/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's image load options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpBandedGridOptionsImageLoad OptionsImageLoad
        {
            get { return base.OptionsImageLoad as OpBandedGridOptionsImageLoad; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsLayout/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides options which control how the current View's layout is stored to/restored from a data store (a stream, xml file or system registry)."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsLayout OptionsLayout
        {
            get { return base.OptionsLayout as OpBandedGridOptionsLayout; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsMenu/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's menu options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsMenu OptionsMenu
        {
            get { return base.OptionsMenu as OpBandedGridOptionsMenu; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsNavigation/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's navigation options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsNavigation OptionsNavigation
        {
            get { return base.OptionsNavigation as OpBandedGridOptionsNavigation; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsPrint/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's print options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsPrint OptionsPrint
        {
            get { return base.OptionsPrint as OpBandedGridOptionsPrint; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsScrollAnnotations/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's scroll annotations options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Visible, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsScrollAnnotations OptionsScrollAnnotations
        {
            get { return base.OptionsScrollAnnotations as OpBandedGridOptionsScrollAnnotations; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsSelection/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's selection options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public new OpBandedGridOptionsSelection OptionsSelection
        {
            get { return base.OptionsSelection as OpBandedGridOptionsSelection; }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/OptionsView/*"/>
        [DXCategory(CategoryName.Options),
        Description("Provides access to the View's view options."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        XtraSerializablePropertyId(4)]
        public new OpBandedGridOptionsView OptionsView
        {
            get { return base.OptionsView as OpBandedGridOptionsView; }
        }
        #endregion Xtra GridView properties

        #region OptimaGridView methods

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/AddCustomMenuItem/*"/>
        public void AddCustomMenuItem(DXMenuItem item)
        {
            // The same collection is read every time a row menu is built, so an item added here
            // shows up from the next popup on.
            GetCustomMenuItems().Add(item);
        }
        

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/AddCustomMenuItem/*"/>
        public void AddCustomMenuItem(DXMenuItem item, DevExpress.XtraEditors.BaseButton synchronizeReadOnlyButton)
        {
            GetCustomMenuItems().Add(item, synchronizeReadOnlyButton);
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/RemoveCustomMenuItem/*"/>
        public void RemoveCustomMenuItem(DXMenuItem item)
        {
            GetCustomMenuItems().Remove(item);
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/GetItem/*"/>
        public object GetItem(int rowHandle)
        {
            // Item lookup is done by the handler. Row handles of group rows or invalid handles
            // depend on how it maps them.
            return handler.GetDataRow(rowHandle);
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/ConvertRowToItem/*"/>
        public object ConvertRowToItem(object row)
        {
            return handler.UnwrapDataRowView(row);
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/UpdateCurrentRow/*"/>
        public override bool UpdateCurrentRow()
        {
            // The edited object is captured before base.UpdateCurrentRow, so ItemSaved receives
            // the object that was being edited even if the controller's current row changes during
            // the commit.
            object item = DataRowHelper.ConvertToDataRow(DataController.CurrentControllerRowObject);

            bool success = base.UpdateCurrentRow();

            // While locked, the caller gets false even if the base commit succeeded.
            // editingStarted and the edit state stay as they were, so the session continues.
            if (this.isUpdateEditorLocked)
                return false;

            // ItemSaved fires once per started session and not during a cancel. Afterwards the
            // whole edit state is cleared, which also unlocks the grid.
            if (success && editingStarted && !isCancelling)
            {
                RaiseItemSaved(item);
                editingStarted = false;
                ClearCurrentRowEditingInfo();
            }

            return success;
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/CancelUpdateCurrentRow/*"/>
        public override void CancelUpdateCurrentRow()
        {
            // The flag stops ItemSaved from firing if UpdateCurrentRow runs during the cancel. The
            // item and its new-row status are read before the base cancel, because cancelling a
            // new row removes it.
            this.isCancelling = true;
            object item = DataRowHelper.ConvertToDataRow(DataController.CurrentControllerRowObject);
            bool currentRowIsNew = DataController.IsNewItemRowEditing;

            base.CancelUpdateCurrentRow();

            if (!this.isUpdateEditorLocked)
            {
                if (editingStarted)
                {
                    RaiseItemCancelled(item);
                    editingStarted = false;
                    // After a new row is dropped, focus goes to the last row rather than to
                    // whatever the removal left focused.
                    if (currentRowIsNew)
                    {
                        this.MoveLast();
                    }
                }

                // Cleanup runs even if editing never fully started, so a half-started session is
                // also unwound. It is skipped only while the lock is set.
                ClearCurrentRowEditingInfo();
            }
            this.isCancelling = false;
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/GetRowCellDisplayText/*"/>
        public override string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            // The flag is raised around the base call so GetRowCellValue returns raw values inside
            // it. The handler then removes the number group separator from the text depending on
            // the column.
            fixIgnoreOnIDataChangeInCellPresenter = true;
            string result = base.GetRowCellDisplayText(rowHandle, column);
            result = handler.RemoveNumberGroupSeparator(result, column);
            fixIgnoreOnIDataChangeInCellPresenter = false;
            return result;
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/GetRowCellDisplayText/*"/>
        public override object GetRowCellValue(int rowHandle, GridColumn column)
        {
            // The value is resolved in three stages. For the focused row during row editing,
            // stored invalid input wins, so the cell keeps showing what the user typed. Otherwise,
            // for columns the handler exports as display text, the formatted text is returned,
            // unless display text is being computed. Else the base value is passed through the
            // handler's export conversion.
            if (column != null && rowHandle == FocusedRowHandle && IsCurrentRowEditing && HasInvalidValue(column))
            {
                return GetInvalidValue(column);
            }
            if (!fixIgnoreOnIDataChangeInCellPresenter && handler.CanExportDisplayText(column))
            {
                return this.GetRowCellDisplayText(rowHandle, column);
            }
            var value = base.GetRowCellValue(rowHandle, column);
            value = this.handler.GetExportCellValue(value, rowHandle, column, fixIgnoreOnIDataChangeInCellPresenter);
            return value;
        }

        /// <summary>
        /// Same rules as the column overload except there is no invalid-value lookup. The column is
        /// found by field name and may be null when no column has that name; it is passed to the
        /// handler as it is.
        /// </summary>
        public override object GetRowCellValue(int rowHandle, string fieldName)
        {
            GridColumn col = this.Columns.ColumnByFieldName(fieldName);
            if (!fixIgnoreOnIDataChangeInCellPresenter && handler.CanExportDisplayText(col))
            {
                return this.GetRowCellDisplayText(rowHandle, col);
            }

            var value = base.GetRowCellValue(rowHandle, fieldName);
            value = this.handler.GetExportCellValue(value, rowHandle, col, fixIgnoreOnIDataChangeInCellPresenter);
            return value;
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/SaveLayout/*"/>
        public void SaveDefaultLayout()
        {
            // The handler makes sure the current layout has been captured as the default.
            // RestoreDefaultLayout applies it.
            this.handler.EnsureLayoutCaptured();
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/RestoreLayout/*"/>
        public void RestoreDefaultLayout()
        {
            this.handler.ApplyGridLayout();
        }

        /// <summary>
        /// While the handler is inside an update, the relayout is only recorded in its pending
        /// updates and base.LayoutChanged is skipped. Resuming is expected to replay it.
        /// </summary>
        public override void LayoutChanged()
        {
            if (this.handler != null && this.handler.IsUpdating())
            {
                this.handler.GetPendingUpdates().Relayout = true;
                return;
            }

            // A pending focus request is applied only when the view is visible and the handle is
            // valid. The row is then scrolled to the top, and the request is cleared.
            if (IsVisible && IsValidRowHandle(pendingNewCurrentRow))
            {
                SetCurrentRow(pendingNewCurrentRow);
                InternalSetTopRowIndex(FocusedRowHandle);
                pendingNewCurrentRow = Int32.MinValue;
            }
            base.LayoutChanged();
        }

        public void ResetLayout()
        {
            if (this.handler != null)
                this.handler.ResetLayout();
        }
        #endregion

        #region BandedGridView event handler

        /// <summary>
        /// Reacts to a column being shown or hidden. Showing a column whose
        /// IsCustomizationAllowShow is false is reverted. Hiding clears the column's sort, lets the
        /// handler restore a default sort, and hides the owning band if no visible columns remain.
        /// The last-column and last-band guards are then rechecked inside one data update.
        /// ColumnVisibilityChanged is raised only for changes that stand.
        /// </summary>
        internal void OnColumnVisibilityChanged(BandedGridColumn column)
        {
            if (ignoreColumnVisibilityChanged) // Return here if the event was initiated by this grid.
            {
                ignoreColumnVisibilityChanged = false;
                return;
            }
            if (column.Visible)
            {
                IGridColumn optimaColumn = column as IGridColumn;
                if (optimaColumn != null && optimaColumn.IsCustomizationAllowShow == false)
                {
                    // The flag is set before Visible is changed back, so the notification that
                    // change brings is swallowed by the check above.
                    ignoreColumnVisibilityChanged = true;
                    column.Visible = false;
                    return;
                }
            }

            // Batching the sort reset, default sort and band changes in one data update avoids
            // re-sorting the data after each step. The finally makes sure the update is always
            // closed.
            BeginDataUpdate();
            try
            {
                if (!column.Visible)
                {
                    // A hidden column must not keep sorting the data unseen, so its sort order is
                    // cleared before the handler picks a default sort.
                    column.SortOrder = ColumnSortOrder.None;
                    if (this.handler != null)
                        this.handler.EnsureDefaultSort();

                    // hide band if there are no visible columns
                    if (column.OwnerBand != null && column.OwnerBand.Columns.VisibleColumnCount == 0)
                        column.OwnerBand.Visible = false;
                }
                CheckLastVisibleColumn();
                CheckLastVisibleBand();
            }
            finally
            {
                EndDataUpdate();
            }

            // Raised after EndDataUpdate, so subscribers see the data already re-sorted.
            var visibilityChangedHandler = Events[ColumnVisibilityChangedEvent] as EventHandler<ColumnEventArgs>;
            if (visibilityChangedHandler != null)
                visibilityChangedHandler(this, new ColumnEventArgs(column));
        }

        internal void OnBandVisibilityChanged(GridBand band)
        {
            // A band change can leave a single visible band or column, so both guards are
            // rechecked.
            CheckLastVisibleBand();
            CheckLastVisibleColumn();
        }

        internal void RaiseBeforeSetMenuItemAvailability(ColumnStateEventArgs e)
        {
            // No-op when nobody subscribed. The caller then uses the arguments as constructed.
            System.EventHandler<ColumnStateEventArgs> handler =
                Events[BeforeSetMenuItemAvailabilityEvent] as System.EventHandler<ColumnStateEventArgs>;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region IEditInPlaceViewer helper

        /// <summary>
        /// Wywołuje zdarzenie <see cref="OpSublistGrid.AddNewItem"/>
        /// </summary>
        /// <include file='..\Common.Xml\OpSublistGrid.Doc.xml' path="doc/AddNewItem/*"/>
        protected void RaiseAddNewItem(object sender, EventArgs e)
        {
            // Menu handler for adding a row. The request goes to the owning OpGridBase with cause
            // MenuItem, and only when adding is currently enabled, because a shortcut can trigger
            // the item even while it is shown disabled.
            OpGridBase grid = GridControl as OpGridBase;
            if (grid != null && AddingEnabled)
            {
                ListControlAddNewItemArgs args = new ListControlAddNewItemArgs(ListControlAddCause.MenuItem);
                grid.RaiseAddNewItem(args);
            }
        }

        /// <summary>
        /// Wywołuje zdarzenie <see cref="OpSublistGrid.AddSerialItem"/>
        /// </summary>
        /// <include file='..\Common.Xml\OpSublistGrid.Doc.xml' path="doc/AddSerialItem/*"/>
        protected void RaiseAddSerial(object sender, EventArgs e)
        {
            OpGridBase grid = GridControl as OpGridBase;
            if (grid != null && AddingSerialEnabled)
            {
                // The serial flag is set before the event so handlers already see it.
                // ClearCurrentRowEditingInfo resets it at the end of the edit.
                StartedSerialOperation = true;
                ListControlAddSerialArgs args = new ListControlAddSerialArgs(ListControlAddSerialCause.MenuItem);
                grid.RaiseAddSerial(args);
            }
        }

        /// <summary>
        /// Wywołuje zdarzenie <see cref="OpSublistGrid.EditItem"/>
        /// </summary>
        /// <include file='..\Common.Xml\OpSublistGrid.Doc.xml' path="doc/EditItem/*"/>
        protected void RaiseEditItem(object sender, EventArgs e)
        {
            OpGridBase grid = GridControl as OpGridBase;
            // Editing also opens in preview mode, so either permission is enough.
            if (grid != null && (EditingEnabled || PreviewEnabled))
            {
                grid.RaiseEditItem();
            }
        }

        /// <summary>
        /// Wywołuje zdarzenie <see cref="OpSublistGrid.DeleteSelectedItems"/>
        /// </summary>
        /// <include file='..\Common.Xml\OpSublistGrid.Doc.xml' path="doc/DeleteSelectedItems/*"/>
        protected void RaiseDeleteSelectedItems(object sender, EventArgs e)
        {
            OpGridBase grid = GridControl as OpGridBase;
            // Deleting is re-checked here for the same reason as adding: the Del shortcut may
            // reach the item while it is disabled.
            if (grid != null && DeletingEnabled)
            {
                grid.RaiseDeleteSelectedItems();
            }
        }

        /// <summary>
        /// Tworzy kolekcję kolumn.
        /// </summary>
        /// <returns></returns>
        protected override GridColumnCollection CreateColumnCollection()
        {
            // Uses the Op column collection so columns added through Columns are of the Op column
            // type.
            return new Optima.Common.View.WinForms.Controls.Infrastructure.OpBandedGridColumnCollection(this);
        }

        /// <summary>
        /// Zwraca tworzoną dla <see cref="BandedGridView"/> kolekcję Band(ów)
        /// </summary>
        /// <returns></returns>
        protected override GridBandCollection CreateBands()
        {
            // Bands are created as an OpGridBandCollection without a parent band.
            return new OpGridBandCollection(this, null);
        }

        /// <summary>
        /// Tworzy instancje klasy <see cref="OpBandedGridOptionsBehavior"/>. Używana do parametryzacjji zachowania widoku.
        /// </summary>
        /// <returns></returns>
        protected override ColumnViewOptionsBehavior CreateOptionsBehavior()
        {
            // The base view calls these factories while it is being built. Their result types are
            // what the typed Options properties above cast to.
            return new Optima.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsBehavior(this);
        }

        /// <summary>
        /// Tworzy instancje klasy <see cref="OpBandedGridOptionsClipboard"/>. Używana do parametryzacji widoku clipboar.
        /// </summary>
        /// <returns></returns>
        protected override GridOptionsClipboard CreateOptionsClipboard()
        {
            return new Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsClipboard();
        }

        /// <summary>
        /// Tworzy instancje klasy <see cref="OpBandedGridOptionsCustomization"/>. Używana do parametryzacji customization.
        /// </summary>
        /// <returns></returns>
        protected override GridOptionsCustomization CreateOptionsCustomization()
        {
            return new Optima.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsCustomization();
        }

        /// <summary>
        /// Tworzy instancje klasy <see cref="OpBandedGridOptionsDetail"/>. Używana do parametryzacji widoku w trybie Detail.
        /// </summary>
        /// <returns></returns>
        protected override GridOptionsDetail CreateOptionsDetail()
        {
            return new Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsDetail();
        }

        /// <summary>
        /// Tworzy instancje klasy <see cref="OpBandedGridOptionsEditForm"/>. Używana do parametryzacji edit formy.
        /// </summary>
        /// <returns></returns>
        protected override GridOptionsEditForm CreateOptionsEditForm()
        {
            return new Priteno.Common.View.WinForms.Controls.GridViews.Options.Banded.OpBandedGridOptionsEditForm();
        }

        /// <summary>
        /// Tworzy instancję klasy OpBandedGridOptionsFilter. Używana do parametryzacji filtra.
        /// </summary>
        /// <returns></returns>
        protected override ColumnViewOptionsFilter CreateOptionsFilter()
        {
            // The filter options receive the view.
            return new OpBandedGridOptionsFilter(this);
        }

        /// <summary>
        /// Tworzy instancję klasy OpBandedGridOptionsFind. Używana do parametryzacji wyszukiwania.
        /// </summary>
        /// <returns></returns>
        protected override ColumnViewOptionsFind CreateOptionsFind()
        {
            return new OpBandedGridOptionsFind();
        }

        /// <summary>
        /// Tworzy instancję klasy OpBandedGridOptionsHint. Używana do parametryzacji hintu.
        /// </summary>
        /// <returns></returns>
        protected override GridOptionsHint CreateOptionsHint()
        {
            return new OpBandedGridOptionsHint();
        }

        /// <summary>
        /// Tworzy instancję klasy OpBandedGridOptionsImageLoad. Używana do parametryzacji ładowania obrazków.
        /// </summary>
        /// <returns></returns>
        protected override GridViewOptionsImageLoad CreateOptionsImageLoad()
        {
            return new OpBandedGridOptionsImageLoad();
        }

        /// <summary>
        /// Tworzy instancję klasy OpBandedGridOptionsLayout. Używana do parametryzacji layout.
        /// </summary>
        /// <returns></returns>
        protected override OptionsLayoutBase CreateOptionsLayout()
        {
            return new OpBandedGridOptionsLayout();
        }

        /// <summary>
        /// Tworzy instancję klasy OpBandedGridOptionsMenu. Używana do parametryzacji menu.
        /// </summary>
        /// <returns></returns>
        protected override GridOptionsMenu CreateOptionsMenu()
        {
            return new OpBandedGridOptionsMenu();
        }

        /// <summary>
        /// Tworzy instancję klasy OpBandedGridOptionsNavigation. Używana do parametryzacji nawigacji.
        /// </summary>
        /// <returns></returns>
        protected override GridOptionsNavigation CreateOptionsNavigation()
        {
            return new OpBandedGridOptionsNavigation();
        }

        /// <summary>
        /// Tworzy instancję klasy OpBandedGridOptionsPrint. Używana do parametrów printu.
        /// </summary>
        /// <returns></returns>
        protected override ViewPrintOptionsBase CreateOptionsPrint()
        {
            return new OpBandedGridOptionsPrint();
        }

        /// <summary>
        /// Tworzy instancję klasy OpBandedGridOptionsScrollAnnotations. Używana do parametryzacji scroll annotations.
        /// </summary>
        /// <returns></returns>
        protected override GridOptionsScrollAnnotations CreateOptionsScrollAnnotations()
        {
            // The scroll annotation options receive the view.
            return new OpBandedGridOptionsScrollAnnotations(this);
        }

        /// <summary>
        /// Tworzy instancję klasy OpBandedGridOptionsSelection. Używana do parametryzacji selection.
        /// </summary>
        /// <returns></returns>
        protected override ColumnViewOptionsSelection CreateOptionsSelection()
        {
            return new OpBandedGridOptionsSelection();
        }

        /// <summary>
        /// Tworzy instancję klasy OpBandedGridOptionsView. Używana do parametryzacji widoków kolumn i wierszy.
        /// </summary>
        /// <returns></returns>
        protected override ColumnViewOptionsView CreateOptionsView()
        {
            return new OpBandedGridOptionsView();
        }

        /// <summary>
        /// Picks the data controller by how the owning grid is bound. A server-mode OpGridBase gets
        /// a ServerModeSortDataController, which IsDataSourceChanging can tell to suppress row
        /// focus. With the currency manager disabled a plain GridDataController is used. Otherwise
        /// a GridSummaryDataController is used.
        /// </summary>
        protected override BaseGridController CreateDataController()
        {
            BaseGridController result;
            OpGridBase grid = this.GridControl as OpGridBase;
            if (grid != null && grid.UseServerMode)
            {
                result = new ServerModeSortDataController();
            }
            else if (DisableCurrencyManager)
            {
                result = new GridDataController();
            }
            else
            {
                result = new GridSummaryDataController();
            }
            return result;
        }

        /// <summary>
        /// Pozwala zainicjalizować kontroler danych (można nadpisać metode w klasie pochodnej).
        /// </summary>
        protected override void InitializeDataController()
        {
            // During base construction the handler is still null and this step is skipped. Later
            // the handler turns off keeping the focused row across updates before the base
            // initializes the controller.
            if (this.handler != null)
            {
                this.handler.DisableKeepFocusedRowOnUpdate();
            }
            base.InitializeDataController();
        }

        #endregion

        protected override string ViewName
        {
            get
            {
                // Fixed view name used by the grid for this view type.
                return "OpBandedGridView";
            }
        }

        /// <summary>
        /// Pobiera lub ustawia wartość określającą, czy bieżący wiersz podlega edycji.
        /// Gdy wartośc jest ustawiona na <c>True</c> to edycj wiersz jest aktywny. 
        /// </summary>
        protected internal bool IsCurrentRowEditing
        {
            // Set to true in RaiseShownEditor once the first editor of a row session opens, and
            // back to false in ClearCurrentRowEditingInfo.
            get { return isCurrentRowEditing; }
            set
            {
                this.isCurrentRowEditing = value;
            }
        }

        protected internal bool IsUpdateEditorLocked
        {
            get { return isUpdateEditorLocked; }
        }

        /// <summary>
        /// Pozwala ustawi czy pozwalamy uruchomić editor pojediczej komóki
        /// gdy wykonujemy edycje ca łego wiersza
        /// </summary>
        protected bool AllowShowEditor
        {
            // Switched on by StartCurrentRowEditing and off by ClearCurrentRowEditingInfo. See
            // allowShowEditor.
            get { return allowShowEditor; }
            set { allowShowEditor = value; }
        }

        /// <summary>
        /// Sprawdza czy wiersz w trakcie edycji jest niepoprawny
        /// Gdy zwraca <c>True</c> to wiersz w trakcie edycji zawiera niepoprawne dane.
        /// </summary>
        protected internal bool IsInvalidRow
        {
            get { return invalidRow; }
        }

        /// <summary>
        /// Pobiera lub ustawia wartość określającą, czy rozpoczęto dodawanie seryjne.
        /// </summary>
        protected internal bool StartedSerialOperation
        {
            get { return startedSerialOperation; }
            set { startedSerialOperation = value; }
        }

        /// <summary>
        /// Odpowiada za generowanie zdarzenia <see cref="CellEditing"/>
        /// </summary>
        /// <returns></returns>
        protected override bool RaiseShowingEditor()
        {
            // Replaces the base check entirely. Outside row editing no editor may open. During it,
            // CellEditing subscribers with the ShowingEditor context can cancel. The base
            // ShowingEditor event is not raised from here.
            bool result = false;
            if (AllowShowEditor)
            {
                SublistCellEditingEventArgs e = new SublistCellEditingEventArgs(GetItem(FocusedRowHandle), FocusedRowHandle, FocusedColumn, SublistCellEditingContext.ShowingEditor);
                RaiseCellEditing(e);
                result = !e.Cancel;
            }
            return result;
        }

        /// <summary>
        /// Uaktualnia komórkę z nieprawidłową wartością i wykonuje wyjątek dla kontrolki
        /// </summary>
        /// <param name="e">InvalidValueExceptionEventArgs</param>
        protected override void RaiseInvalidValueException(InvalidValueExceptionEventArgs e)
        {
            // NoAction stops the grid from handling the invalid value itself. During row editing
            // the error is set on the affected column when ExceptionHelper decides to show it, and
            // the rejected input is stored so the cell keeps displaying it.
            e.ExceptionMode = ExceptionMode.NoAction;
            if (IsCurrentRowEditing)
            {
                // A value rejected while SetRowCellValueCore writes a column belongs to that
                // column. Only editor input falls back to the focused column.
                GridColumn column = setCellValueColumn ?? FocusedColumn;
                if (ExceptionHelper.ShowInvalidValueMessage(e))
                {
                    SetColumnError(column, e.ErrorText, ErrorType.Default);
                }
                // Stored only if it differs from the value the cell currently yields. See
                // AddInvalidValue.
                AddInvalidValue(column, e.Value);
            }
            base.RaiseInvalidValueException(e);
        }

            /// <summary>
            /// Changes the state of the View and raises the StateChanged event when the state actually changes.
            /// </summary>
            /// <param name="value"></param>

            protected override void SetState(int value)
            {
                // The editing state is read before the base changes the state.
                bool wasEditing = IsEditing;
                int oldState = StateInt;
                base.SetState(value);
                // If a state change closed an editor while KeepEditor was set, the editor is
                // reopened once and the flag cleared, so the row edit keeps its active cell.
                if (oldState != value && wasEditing && KeepEditor)
                {
                    KeepEditor = false;
                    ShowEditor();
                }
            }

            /// <summary>
            /// Generuje zdarzenie <see cref="CellEditing"/>
            /// </summary>

            protected override void RaiseShownEditor()
            {
                // Outside row editing nothing extra happens. Inside it, a refresh deferred by
                // IEditableDataViewer.Refresh is carried out on the newly shown editor and
                // revalidated.
                if (AllowShowEditor)
                {
                    if (IsCurrentRowEditing && refreshEditor)
                    {
                        RefreshEditor(true);
                        refreshEditor = false;
                        ValidateEditor();
                    }
                    // The first editor shown after StartCurrentRowEditing is what switches the
                    // view into row-editing mode.
                    if (!IsCurrentRowEditing)
                        this.IsCurrentRowEditing = true;
                }
                base.RaiseShownEditor();
            }

            /// <summary>
            /// Generuje zdarzenie <see cref="InvalidRowException"/>
            /// </summary>

            protected override void RaiseInvalidRowException(InvalidRowExceptionEventArgs ex)
            {
                // Decides how a rejected row is handled. Outside row editing it is NoAction. When
                // the row was changed, the edit is locked or DisableAcceptRow is set, the error is
                // reported through ExceptionHelper and, unless locked, the row is marked invalid
                // and the grid locked. An unchanged, unlocked row gets ExceptionMode.Ignore
                // instead.
                if (IsCurrentRowEditing)
                {
                    if (isEditing || isUpdateEditorLocked || DisableAcceptRow)
                    {
                        ExceptionHelper.OnInvalidRowException(ex);
                        // DisableAcceptRow covers one rejection and is cleared once used.
                        if (DisableAcceptRow)
                            DisableAcceptRow = false;
                        if (!isUpdateEditorLocked)
                        {
                            // The owning control is locked so the user stays on the invalid row.
                            // The cast assumes GridControl is an OpGridBase.
                            this.invalidRow = true;
                            OpGridBase grid = (OpGridBase)GridControl;
                            grid.LockControl();
                        }
                    }
                    else
                    {
                        ex.ExceptionMode = ExceptionMode.Ignore;
                    }
                }
                else
                {
                    ex.ExceptionMode = ExceptionMode.NoAction;
                }

                base.RaiseInvalidRowException(ex);
            }

            /// <summary>
            /// Generuje zdarzenie <see cref="ValidateColumnValue"/>
            /// </summary>
            /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/RaiseValidating/*"/>
            protected override void RaiseValidateRow(ValidateRowEventArgs e)
            {
                // A modified editor is posted first, so its value is part of the row being
                // validated.
                if (ActiveEditor != null && ActiveEditor.IsModified)
                {
                    PostEditor();
                }
                base.RaiseValidateRow(e);

                // Each editable column is checked through ValidateColumnValue, and one failing
                // column makes the whole row invalid. Columns outside editableColumns are not
                // validated here.
                foreach (GridColumn column in Columns)
                {
                    if (IsColumnEditable(column))
                    {
                        ValidateListColumnValueEventArgs eventArgs = new ValidateListColumnValueEventArgs(e.RowHandle,
                            column as IListColumn, GetRowCellValue(e.RowHandle, column), GetRowCellEditor(e.RowHandle, column), false);
                        RaiseValidateCell(eventArgs);
                        e.Valid &= eventArgs.Valid;
                    }
                }

                // When the row fails but the focused cell shows no error, focus jumps to the first
                // editable column that has error text, if the grid allows keeping focus, so the
                // user sees why the row was rejected.
                if (!e.Valid)
                {
                    if (string.IsNullOrEmpty(GetColumnError(FocusedColumn)))
                    {
                        OpGridBase grid = GridControl as OpGridBase;
                        if (grid != null && grid.CanKeepFocus())
                            DoMoveFirstEditableColumnWithErrorText();
                    }
                }

                // A lock or DisableAcceptRow rejects the row even when every cell passed.
                if (e.Valid && isUpdateEditorLocked)
                    e.Valid = false;

                if (e.Valid && DisableAcceptRow)
                    e.Valid = false;

                // Only a row valid so far is offered to an OpSublistGrid's ValidatingItem event,
                // whose Cancel rejects it.
                if (e.Valid)
                {
                    var gridView = GridControl as OpSublistGrid;
                    if (gridView != null)
                    {
                        ValidatingEditInPlaceListEventArgs eventArgs = new ValidatingEditInPlaceListEventArgs(DataRowHelper.ConvertToDataRow(e.Row));
                        gridView.RaiseValidatingItem(eventArgs);
                        e.Valid = !eventArgs.Cancel;
                    }
                }
            }

            /// <summary>
            /// Generuje zdarzenie <see cref="ValidateColumnValue"/>
            /// </summary>
            /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/RaiseValidatingEditor/*"/>
            protected override void RaiseValidatingEditor(BaseContainerValidateEditorEventArgs e)
            {
                // The base validation runs first. Outside row editing its result stands unchanged.
                base.RaiseValidatingEditor(e);

                if (IsCurrentRowEditing)
                {
                    // The base result is kept to be passed to InvalidColumnValue subscribers
                    // alongside the column check.
                    bool isValid = e.Valid;

                    // The value to check is taken in this order: the value under validation, else
                    // the active editor's EditValue, else the cell value. For example, with a null
                    // e.Value and no editor open, the current cell value is validated.
                    object value = e.Value ?? (ActiveEditor == null ?
                        GetRowCellValue(FocusedRowHandle, FocusedColumn) : ActiveEditor.EditValue);

                    ValidateListColumnValueEventArgs eventArgs = new ValidateListColumnValueEventArgs(FocusedRowHandle, FocusedColumn as IListColumn, value, GetRowCellEditor(FocusedRowHandle, FocusedColumn), false);
                    RaiseValidateCell(eventArgs);

                    e.Valid &= eventArgs.Valid;
                    // The error text always comes from the column check and replaces any text the
                    // base put there, even an empty one.
                    e.ErrorText = eventArgs.ErrorText;
                    if (!e.Valid)
                        RaiseInvalidColumnValue(new InvalidColumnValueEventArgs(eventArgs, isValid, GridControl));
                }
            }

            protected override void SetRowCellValueCore(int rowHandle, GridColumn column, object value, bool fromEditor)
            {
                // The column being written is recorded for RaiseInvalidValueException and cleared
                // after the base write.
                setCellValueColumn = column;
                base.SetRowCellValueCore(rowHandle, column, value, fromEditor);
                setCellValueColumn = null;
            }

            /// <summary>
            /// Generuje zdarzenia <see cref="ValidateColumnValue"/>
            /// </summary>

            public override bool ValidateEditor()
            {
                // The focused editor is validated by the base. During row editing every other
                // editable column is then re-run through ValidateColumnValue to refresh its error
                // marks and stored invalid values. invalidRow reflects only the focused cell's
                // result, and the return value is the base result.
                bool valid = base.ValidateEditor();
                if (IsCurrentRowEditing)
                {
                    bool validCurrentCell = valid;
                    foreach (GridColumn column in Columns)
                    {
                        if (column != FocusedColumn && IsColumnEditable(column))
                        {
                            ValidateListColumnValueEventArgs eventArgs = new ValidateListColumnValueEventArgs(FocusedRowHandle,
                                column as IListColumn, GetRowCellValue(FocusedRowHandle, column), GetRowCellEditor(FocusedRowHandle, column), false);
                            RaiseValidateCell(eventArgs);
                        }
                    }
                    invalidRow = !validCurrentCell;
                }
                return valid;
            }

            #region Metody edytora

            /// <summary>
            /// <see cref="DevExpress.XtraGrid.Views.Grid.GridView.OnActiveEditor_LostFocus"/>
            /// </summary>

            protected override void OnActiveEditor_LostFocus(object sender, EventArgs e)
            {
                if (IsCurrentRowEditing && !ActiveEditor.IsModified)
                {
                    // Wymuszenie zatwierdzenia edytora przy wyborze innej kolumny, modyfikowana jest flaga IsModified
                    ActiveEditor.IsModified = true;
                }
                base.OnActiveEditor_LostFocus(sender, e);
            }

            /// <summary>
            /// Podejmuje działania związane z inicjalizacja stanu edycji.
            /// </summary>
            protected internal void StartCurrentRowEditing()
            {
                // Enters row-edit mode for the focused row. It enables cell editors, hides the
                // focused-row highlight, makes Tab move between cells, rebuilds the editable
                // column set, picks the starting column, locks the owning grid, opens and selects
                // the editor, and finally marks the session started.
                AllowShowEditor = true;

                // These two option changes are reverted by ClearCurrentRowEditingInfo.
                OptionsSelection.EnableAppearanceFocusedRow = false;
                OptionsNavigation.UseTabKey = true;

                // Both the editable set and stored invalid values start empty, so nothing from a
                // previous row carries over.
                editableColumns.Clear();

                ClearAllInvalidValues();

                // A column is editable for this row only if it allows editing and no CellEditing
                // subscriber cancels it in the CheckCanEditCell context.
                foreach (GridColumn column in Columns)
                {
                    if (column.OptionsColumn.AllowEdit)
                    {
                        SublistCellEditingEventArgs args = new SublistCellEditingEventArgs(GetItem(FocusedRowHandle), FocusedRowHandle, column, SublistCellEditingContext.CheckCanEditCell);
                        RaiseCellEditing(args);
                        if (!args.Cancel)
                        {
                            editableColumns.Add(column);
                        }
                    }
                }

                // With nothing editable the session ends at once. The current item is reported as
                // saved and the state cleared, so editingStarted never becomes true.
                if (editableColumns.Count == 0)
                {
                    object item = DataRowHelper.ConvertToDataRow(DataController.CurrentControllerRowObject);
                    RaiseItemSaved(item);
                    ClearCurrentRowEditingInfo();
                    return;
                }

                // KeepEditor skips column selection so the column already focused is kept.
                if (!KeepEditor)
                {
                    // Default focuses the first visible column only for the new-item row and
                    // leaves existing rows on their column. ChoosenColumn uses
                    // FocusedColumnOnStartEditing when it is set. FirstEditableColumn moves to the
                    // first visible column, which may not be editable. The next step corrects
                    // that.
                    if (OptionsBehavior.ColumnChooseModeOnStartEditing == ColumnChooseModeOnStartEditing.Default)
                    {
                        if (IsNewItemRow(FocusedRowHandle))
                        {
                            this.DoMoveFirstColumn();
                        }

                    }
                    else if (OptionsBehavior.ColumnChooseModeOnStartEditing == ColumnChooseModeOnStartEditing.ChoosenColumn && FocusedColumnOnStartEditing != null)
                    {
                        this.FocusedColumn = FocusedColumnOnStartEditing;
                    }
                    else if (OptionsBehavior.ColumnChooseModeOnStartEditing == ColumnChooseModeOnStartEditing.FirstEditableColumn)
                    {
                        DoMoveFirstColumn();
                    }
                }


                // If the chosen column is not editable, focus moves right to the next editable
                // one, wrapping to the first from the left.
                if (!IsColumnEditable(FocusedColumn))
                {
                    DoMoveEditableColumn(1);
                }

                // The owning control is locked during the edit and unlocked in
                // ClearCurrentRowEditingInfo. The code assumes the grid is an OpGridBase.
                OpGridBase grid = GridControl as OpGridBase;
                grid.LockControl();
                this.ShowEditor();
                // The whole editor text is selected so typing replaces the old value.
                if (ActiveEditor != null)
                {
                    ActiveEditor.Select();
                    ActiveEditor.SelectAll();
                }
                // Only now can UpdateCurrentRow and CancelUpdateCurrentRow raise ItemSaved or
                // ItemCancelled for this session.
                editingStarted = true;
            }

            /// <summary>
            /// Kończy edycje aktualnego rekordu
            /// Metoda zwraca <c>false</c> jeśli nie udało się ustawić edytora 
            /// po opuszczeniu komórki lub gdy edytowany wiersz znajduje się w 
            /// stanie nieprawidłowym.
            /// </summary>

            protected bool EndCurrentRowEditing()
            {
                // Returns false, leaving the edit state intact, when the row cannot be left. That
                // covers both a false result from CheckCanLeaveCurrentRow and a HideException
                // thrown while checking, which is treated as a refusal.
                bool result = true;
                try
                {
                    result = CheckCanLeaveCurrentRow(true);
                }
                catch (DevExpress.Utils.HideException)
                {
                    result = false;
                }

                // State is cleared only on success, so a rejected row stays in edit mode with its
                // errors shown.
                if (result)
                    ClearCurrentRowEditingInfo();

                return result;
            }

            /// <summary>
            /// Sprawdza czy bieżący wiersz może zmienić aktywność (zwraca wartość <c>True</c>)
            /// oraz podejmuje stosowne działania jeżeli jest taka potrzeba .
            /// </summary>

            protected internal bool CheckCanEndCurrentRowEditing()
            {
                // The result of EndCurrentRowEditing is not used. What counts is whether the view
                // is still in row-edit mode afterwards.
                EndCurrentRowEditing();
                return !IsCurrentRowEditing;
            }

            /// <summary>
            /// Resetuje wszystkie informacje dotyczącę aktualnej edycji wiersza.
            /// </summary>

            protected void ClearCurrentRowEditingInfo()
            {
                // Undoes StartCurrentRowEditing: unlocks the grid, drops column errors and stored
                // invalid values, resets every session flag and the editable set, and restores the
                // focused-row highlight and normal Tab behaviour. If GridControl is not an
                // OpGridBase, nothing is reset.
                OpGridBase grid = GridControl as OpGridBase;
                if (grid != null)
                {
                    grid.UnlockControl();
                    this.ClearColumnErrors();
                    ClearAllInvalidValues();

                    isEditing = false;
                    invalidRow = false;
                    AllowShowEditor = false;
                    IsCurrentRowEditing = false;
                    StartedSerialOperation = false;
                    editableColumns.Clear();

                    OptionsSelection.EnableAppearanceFocusedRow = true;
                    OptionsNavigation.UseTabKey = false;
                }
            }

            /// <summary>
            /// Sprawdza czy dana kolumna jest edytowalna
            /// </summary>
            /// <param name="column">Sprawdzana kolumna</param>

            protected internal bool IsColumnEditable(GridColumn column)
            {
                // Null gives false. A column must still allow editing now and must have passed the
                // CellEditing check when the session started.
                return column != null && column.OptionsColumn.AllowEdit && editableColumns.Contains(column);
            }

            /// <summary>
            /// Wykonuje próbę ustawienia fokusu na nastepną kolumne w zadanej kierunku,
            /// w przypadku niepowodzenia szukanie rozpoczyna sie od pierwszej kolumny.
            /// </summary>
            /// <param name="direction">
            /// <para>większe od 0 gdy w prawo</para>
            /// <para>w pozostałych przypadkach w lewo</para>
            /// </param>
            protected internal void DoMoveEditableColumn(int direction)
            {

                // Example with visible indexes 0–4, editable columns at 1 and 3, and focus on 3.
                // Direction 1 finds nothing after 3 in the first pass, so the second pass wraps to
                // column 1. Direction -1 from 3 finds column 1 directly.
                if (FocusedColumn != null)
                {
                    if (direction > 0)
                    {
                        foreach (GridColumn column in VisibleColumns)
                        {
                            if (column.VisibleIndex > FocusedColumn.VisibleIndex &&
                                IsColumnEditable(column))
                            {
                                FocusedColumn = column;
                                ShowEditor();
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Walks visible columns from the right end to find the nearest editable
                        // column to the left of the focused one.
                        for (int i = VisibleColumns.Count - 1; i >= 0; i--)
                        {
                            GridColumn column = VisibleColumns[i];
                            if (column.VisibleIndex < FocusedColumn.VisibleIndex &&
                                IsColumnEditable(column))
                            {
                                FocusedColumn = column;
                                ShowEditor();
                                return;
                            }
                        }
                    }
                }

                // Wrap-around pass, also used when no column is focused. It picks the first
                // editable column from the left for a positive direction and the last from the
                // right otherwise. If no visible column is editable, focus stays put and no editor
                // opens.
                if (direction > 0)
                {
                    foreach (GridColumn column in VisibleColumns)
                    {
                        if (IsColumnEditable(column))
                        {
                            FocusedColumn = column;
                            ShowEditor();
                            return;
                        }
                    }
                }
                else
                {
                    for (int i = VisibleColumns.Count - 1; i >= 0; i--)
                    {
                        GridColumn column = VisibleColumns[i];
                        if (IsColumnEditable(column))
                        {
                            FocusedColumn = column;
                            ShowEditor();
                            return;
                        }
                    }
                }
            }

            /// <summary>
            /// Ustawia fokus na pierwszą edytowalną kolumnę, która zawiera błędne dane.
            /// </summary>
            protected internal void DoMoveFirstEditableColumnWithErrorText()
            {
                // Searches visible columns left to right. If no editable column has error text,
                // nothing changes.
                foreach (GridColumn column in VisibleColumns)
                {
                    if (IsColumnEditable(column) &&
                        !String.IsNullOrEmpty(GetColumnError(column)))
                    {
                        FocusedColumn = column;
                        ShowEditor();
                        return;
                    }
                }
            }

            /// <summary>
            /// Ustawia fokus na pierwszą widoczną kolumnę.
            /// </summary>
            protected internal void DoMoveFirstColumn()
            {
                // Takes the first visible column whether or not it is editable. Callers that need
                // an editable column check afterwards.
                if (this.VisibleColumns.Count > 0)
                {
                    FocusedColumn = VisibleColumns[0];
                }
            }


            /// <summary>
            /// Usuwa niepoprawną wartość zapisaną w słowniku notValidValuesByColumn
            /// </summary>
            /// <param name="column">GridColumn</param>
            protected internal void ClearInvalidValue(GridColumn column)
            {
                notValidValuesByColumn.Remove(column);
            }

            /// <summary>
            /// Usuwa wszystkie niepoprawne wartości zapisane w słowniku notValidValuesByColumn
            /// </summary>
            protected internal void ClearAllInvalidValues()
            {
                notValidValuesByColumn.Clear();
            }

            /// <summary>
            /// Jest to metoda pozwalająca sprawdzić czy kolumna ta dla danego wiersza ma 
            /// wpisaną niepoprawną wartość, wartości te są przechowywane w slowniku notValidValuesByColumn
            /// </summary>
            /// <param name="column">GridColumn</param>
            /// <returns></returns>
            protected internal bool HasInvalidValue(GridColumn column)
            {
                return notValidValuesByColumn.ContainsKey(column);
            }

            /// <summary>
            /// Metoda ta jest wykorzystywana w czasie rysowania komórki, staaram się w niej ograniczyć jak TYLKO się da
            /// operację np. tworzenia obiektu. Metoda stosowana po sprawdzeniu czy takie coś istnieje w slowniku
            /// </summary>
            /// <param name="column">GridColumn</param>
            /// <returns></returns>
            protected object GetInvalidValue(GridColumn column)
            {
                return notValidValuesByColumn[column];
            }

            /// <summary>
            /// Metoda pozwala na dodanie kolumny wraz z jej wartością do słownika z niepoprawnymi
            /// wartościami do wyświetlenia.
            /// </summary>
            /// <param name="column">GridColumn</param>
            /// <param name="value">Object value</param>
            protected internal void AddInvalidValue(GridColumn column, object value)
            {
                // The value is stored only when it differs from what the cell yields now. For
                // example, typing "12x" into a cell holding 12 stores "12x". Re-storing the value
                // the cell already shows does nothing. A null column is ignored.
                if (column != null && !object.Equals(GetRowCellValue(FocusedRowHandle, column), value))
                {
                    notValidValuesByColumn[column] = value;
                }
            }

            /// <summary>
            /// Zwraca edytor używany aktualnie do rysowania.
            /// </summary>
            /// <param name="rowHandle"></param>
            /// <param name="column"></param>

            protected BaseEdit GetRowCellEditor(int rowHandle, GridColumn column)
            {
                // Returns a shared editor instance from the grid's EditorHelper for the cell's
                // repository item. Its events are reset and the item's settings assigned inside
                // BeginUpdate/EndUpdate, so handlers left from earlier use do not fire and the
                // settings are applied in one step. The editor travels in the validation event
                // arguments.
                RepositoryItem item = GetRowCellRepositoryItem(rowHandle, column);
                BaseEdit editor = ((OpGridBase)GridControl).EditorHelper.GetEditor(item);
                editor.Properties.BeginUpdate();
                try
                {
                    editor.Properties.ResetEvents();
                    editor.Properties.Assign(item);
                }
                finally
                {
                    editor.Properties.EndUpdate();
                }
                return editor;
            }
          
            /// <summary>
            /// Property used in several places with interior knowledge of calling it
            /// work mode.
            /// </summary>
            protected internal bool KeepEditor
            {
                // Temporary switch. See keepEditor for where it is read and reset.
                get { return keepEditor; }
                set { keepEditor = value; }
            }

            /// <summary>
            /// Property is used when state of data are different like filtered data
            /// and we do not want to acceptChanges.
            /// </summary>
            protected internal bool DisableAcceptRow
            {
                // Rejects the next row validation and is cleared by RaiseInvalidRowException once
                // reported.
                get { return disableAcceptRow; }
                set { disableAcceptRow = value; }
            }
        #endregion

        protected override void OnLeave()
        {
            // Leaving the view tries to finish the row edit unless it is locked. If the row cannot
            // be left, editing simply stays active.
            if (IsCurrentRowEditing && !isUpdateEditorLocked)
            {
                EndCurrentRowEditing();
            }

            base.OnLeave();
        }

        /// <summary>
        /// Wywołuje metodę MakeDirty z GridControl
        /// </summary>
        protected void MakeDirty()
        {
            // Marks the session as changed for RaiseInvalidRowException and tells an owning
            // OpSublistGrid that its data is dirty.
            isEditing = true;
            OpSublistGrid grid = GridControl as OpSublistGrid;
            if (grid != null)
            {
                grid.MakeDirty();
            }
        }


        protected override void RaiseCellValueChanged(CellValueChangedEventArgs e)
        {
            base.RaiseCellValueChanged(e);
            // Every cell value change marks the edit dirty after the base has raised
            // CellValueChanged.
            MakeDirty();
        }

        protected override ToolTipControlInfo GetToolTipObjectInfoCore(GraphicsCache cache, Point p)
        {
            // The base tooltip is computed first. The handler may then replace or fill it for
            // column headers using the hit info of the hint location.
            ToolTipControlInfo info = base.GetToolTipObjectInfoCore(cache, p);
            if (handler != null)
            {
                GridHitInfo hitInfo = GetHintObjectInfo() as GridHitInfo;
                this.handler.ProvideHeaderToolTip(ref info, hitInfo);
            }

            return info;
        }

        /// <summary>
        /// Zwraca styl komórki, dla komórek nieedytowalnych edytowanego wiersza stosuje styl tylko do odczytu.
        /// </summary>
        /// <param name="rowHandle">Index wiersza w tym samym układzie co FocusedRowHandle</param>
        /// <param name="column">Określa kolumnę komórki</param>
        /// <param name="state"><see cref="GridRowCellState"/></param>
        /// <param name="appearance">Określa styl komórki</param>
        protected override AppearanceObject RaiseGetRowCellStyle(int rowHandle, GridColumn column,
            GridRowCellState state, AppearanceObject appearance)
        {
            // The appearance is cloned, so changes here do not modify the shared appearance the
            // base returns.
            AppearanceObject apparienceObject = (AppearanceObject)base.RaiseGetRowCellStyle(rowHandle, column, state, appearance).Clone();

            // In the row being edited, cells outside editableColumns are drawn with the read-only
            // cell style, showing which cells cannot be edited.
            if ((IsDataRow(rowHandle) || IsNewItemRow(rowHandle)) && rowHandle == FocusedRowHandle &&
                IsCurrentRowEditing)
            {
                if (!editableColumns.Contains(column))
                {
                    ListRowStyle apperienceStyle = ListRowStyle.ReadOnlyCell;
                    apperienceStyle.Apply(apparienceObject);
                }
            }
            return apparienceObject;
        }

        protected override void RaiseFocusedRowChanged(int prevFocused, int focusedRowHandle)
        {
            // SelectItem is raised at once when visible. Otherwise it is postponed until
            // OnVisibleChanged shows the view.
            base.RaiseFocusedRowChanged(prevFocused, focusedRowHandle);

            if (IsVisible)
            {
                RaiseSelectItem();
            }
            else
            {
                selectItemNeeded = true;
            }
        }

        /// <summary>
        /// Generuje zdarzenie <see cref="IGrid.SelectItem"/>, jest to działanie w przypadku zmiany
        /// stanu IsVisible grida.
        /// </summary>
        protected override void OnVisibleChanged()
        {
            // On becoming visible, three pieces of deferred work run: a pending focus request, the
            // one-time first-show setup, and a SelectItem postponed while hidden.
            base.OnVisibleChanged();
            if (IsVisible)
            {
                if (IsValidRowHandle(pendingNewCurrentRow))
                {
                    SetCurrentRow(pendingNewCurrentRow);
                    pendingNewCurrentRow = Int32.MinValue;
                }

                // First-show setup focuses the first visible column and runs the last-column,
                // last-band and grouping checks once.
                if (this.visibilityChanged)
                {
                    if (VisibleColumns.Count > 0)
                    {
                        this.FocusedColumn = VisibleColumns[0];
                    }
                    CheckLastVisibleColumn();
                    CheckLastVisibleBand();
                    this.CheckAllowGroup();
                    visibilityChanged = false;
                }
                if (selectItemNeeded)
                {
                    RaiseSelectItem();
                    selectItemNeeded = false;
                }
            }
        }

        /// <summary>
        /// Jeżeli w tym gridzie pozostała tylko jedna widzialna kolumna, to ustawiamy jej właściwość
        /// AllowShowHide = false, co powoduje, że kolumna nie może się schować.
        /// </summary>
        protected void CheckLastVisibleColumn()
        {
            // This check and the band and grouping checks below are skipped while the handler
            // suppresses sorting and run once it stops.
            if (this.handler != null && !this.handler.IsSortSuppressed())
            {
                this.handler.HideReallyVisibleColumn();
            }
        }

        /// <summary>
        /// Jeżeli w tym gridzie pozostał tylko jeden widzialny band, to ustawiamy jego właściwość
        /// AllowShowHide = false, co powoduje, że band nie może się schować.
        /// </summary>
        protected void CheckLastVisibleBand()
        {
            if (this.handler != null && !this.handler.IsSortSuppressed())
            {
                this.handler.UpdateSingleBandMove();
            }
        }

        /// <summary>
        /// Sprawdza, czy widok jest zdolny do sortowania jeżeli będzie grupowany.
        /// </summary>
        protected void CheckAllowGroup()
        {
            if (this.handler != null && !this.handler.IsSortSuppressed())
            {
                this.handler.UpdateGroupingState();
            }
        }

        /// <summary>
        /// Generuje zdarzenie <see cref="IGrid.SelectItem"/>
        /// </summary>
        protected void RaiseSelectItem()
        {
            OpGridBase grid = GridControl as OpGridBase;
            if (grid != null)
            {
                grid.RaiseSelectItem();
            }
        }

        /// <summary>
        /// Generuje zdarzenie <see cref="RowUpdatedEventArgs"/>
        /// </summary>
        /// <param name="e">RowObjectEventArgs</param>
        protected override void RaiseRowUpdated(RowObjectEventArgs e)
        {
            base.RaiseRowUpdated(e);
            // A completed row update is reported to an owning OpSublistGrid as a data change.
            var gridView = GridControl as OpSublistGrid;
            if (gridView != null)
            {
                gridView.RaiseDataChanged();
            }

        }

        /// <summary>
        /// Generuje zdarzenie <see cref="CellEditing"/>
        /// </summary>
        /// <param name="e">SublistCellEditingEventArgs</param>
        protected void RaiseCellEditing(SublistCellEditingEventArgs e)
        {
            // Invokes CellEditing subscribers. With none, the arguments are left as constructed.
            EventHandler<SublistCellEditingEventArgs> eventHandler =
                (EventHandler<SublistCellEditingEventArgs>)Events[CellEditingEvent];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Generuje zdarzenie <see cref="ValidateColumnValue"/>
        /// </summary>

        protected void RaiseValidateCell(ValidateListColumnValueEventArgs args)
        {
            // Runs ValidateColumnValue subscribers and copies their error text onto the column,
            // turning ErrorType.None into Default. Without subscribers the column error is left
            // untouched.
            System.EventHandler<ValidateListColumnValueEventArgs> handler1 =
                 Events[ValidateColumnValueEvent] as System.EventHandler<ValidateListColumnValueEventArgs>;
            if (handler1 != null)
            {
                handler1(this, args);

                SetColumnError((GridColumn)args.Column, args.ErrorText, args.ErrorType == ErrorType.None ? ErrorType.Default : args.ErrorType);
            }

            // During row editing, the result also updates the invalid-value dictionary. A valid
            // result clears the stored entry, and an invalid one stores the value.
            if (IsCurrentRowEditing)
            {
                GridColumn column = args.Column as GridColumn;
                if (args.Valid)
                {
                    // A previously rejected value that now validates is written back to the row.
                    if (HasInvalidValue(column))
                    {
                        ClearInvalidValue(column);
                        SetRowCellValue(FocusedRowHandle, column, args.Value);
                        // If that write is rejected again, RaiseInvalidValueException stores it
                        // anew, and the column is reported invalid after all.
                        args.Valid = !HasInvalidValue(column);
                    }
                    else
                        ClearInvalidValue(column);
                }
                else
                    AddInvalidValue(column, args.Value);
            }
        }

        /// <summary>
        /// Generuje zdarzenie InvalidColumnValue
        /// </summary>
        /// <param name="args"></param>
        protected void RaiseInvalidColumnValue(InvalidColumnValueEventArgs args)
        {
            // Raised from RaiseValidatingEditor when a column check fails.
            EventHandler<InvalidColumnValueEventArgs> handler1 = Events[InvalidColumnValueEvent] as EventHandler<InvalidColumnValueEventArgs>;
            if (handler1 != null)
            {
                handler1(this, args);
            }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/RaiseRowStyle/*"/>
        protected override AppearanceObject RaiseGetRowStyle(int rowHandle, GridRowCellState state, AppearanceObject appearance, out bool highPriority)
        {
            // Appearance is cloned as in RaiseGetRowCellStyle. Data and new-item rows get the
            // style chosen by RowStyle subscribers, or Normal when none is set. The auto filter
            // row then gets the FilterRow style.
            AppearanceObject apparienceObject = (AppearanceObject) base.RaiseGetRowStyle(rowHandle, state, appearance, out highPriority).Clone();

            if (IsDataRow(rowHandle) || IsNewItemRow(rowHandle))
            {
                object item = GetRow(rowHandle);
                ListRowStyleEventArgs e = new ListRowStyleEventArgs(item, rowHandle, state);
                RaiseRowStyle(e);
                ListRowStyle style = e.Style ?? ListRowStyle.Normal;
                style.Apply(apparienceObject);

            }

            if (IsFilterRow(rowHandle))
            {
                ListRowStyle style = ListRowStyle.FilterRow;
                style.Apply(apparienceObject);
            }
            return apparienceObject;
        }

        /// <summary>
        /// Stosuje styl wiersza dla komórek wiersza z fokusem.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // When the focused data row is drawn, the subscriber's style is applied to each cell
            // again with the Selected state, so a row style also shows on the focused row.
            if (FocusedRowHandle == e.RowHandle && IsDataRow(e.RowHandle))
            {
                ListRowStyleEventArgs eventArgs = new ListRowStyleEventArgs(GetRow(e.RowHandle), e.RowHandle, GridRowCellState.Selected);
                RaiseRowStyle(eventArgs);
                if (eventArgs.Style != null)
                {
                    eventArgs.Style.Apply(e.Appearance, true);
                }
            }
        }

        /// <summary>
        /// Generuje zdarzenie <see cref="RowStyle"/>
        /// </summary>
        protected virtual void RaiseRowStyle(ListRowStyleEventArgs e)
        {
            // Rows without an item are skipped, so subscribers never receive null items.
            if (e.Item == null)
                return;
            System.EventHandler<ListRowStyleEventArgs> eventHandler =
                (System.EventHandler<ListRowStyleEventArgs>)Events[RowStyleEvent];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Generuje zdarzenie <see cref="PopupMenuShowingEventArgs"/>
        /// </summary>
        /// <param name="e"></param>
        protected override void RaisePopupMenuShowing(PopupMenuShowingEventArgs e)
        {
            // Builds the context menu. Row menus get the add, edit, delete, mail and custom items.
            // Column and group menus get adjusted standard items. Unless default menus are
            // disabled, footer summaries, group expand and collapse, ungroup, summary toggles and
            // reset layout are added. The base event is raised last, after all items are in place.
            if (e.Menu == null)
            {
                e.Menu = new GridViewMenu(this);
            }

            DXMenuItemCollection menuItems = e.Menu.Items;
            GridHitTest hitTest = e.HitInfo.HitTest;

            // The row commands are offered only for data rows. Group rows and the auto filter row
            // are excluded.
            switch (hitTest)
            {
                case GridHitTest.RowCell:
                case GridHitTest.RowIndicator:
                case GridHitTest.RowPreview:
                case GridHitTest.Row:
                case GridHitTest.RowGroupCheckSelector:
                    if (!IsFilterRow(e.HitInfo.RowHandle) && !IsGroupRow(e.HitInfo.RowHandle))
                        AddRowMenuItems(menuItems);
                    break;
            }

            // Standard column and group menu items are adjusted here. The column may be null.
            if (e.MenuType == GridMenuType.Column || e.MenuType == GridMenuType.Group)
            {
                AddMenuItemsAssistedForGridColumns(menuItems, e.HitInfo.Column);
            }

            // Everything below is skipped when default menus are disabled.
            if (!OptionsMenu.DisableDefaultMenu)
            {
                OpBandedGridColumn clickedColumn = (e.HitInfo.Column as OpBandedGridColumn);

                // Footer clicks edit the total summary items, and row footer clicks edit the group
                // summary items.
                if (hitTest == GridHitTest.Footer)
                {
                    this.handler.UpdateSummaryMenuItems(menuItems, clickedColumn, false);
                }
                else if (hitTest == GridHitTest.RowFooter)
                {
                    this.handler.UpdateSummaryMenuItems(menuItems, clickedColumn, true);
                }
                else if ((hitTest == GridHitTest.Row || hitTest == GridHitTest.RowIndicator) && !IsFilterRow(e.HitInfo.RowHandle))
                {
                    // Expand-all and collapse-all are added for row or indicator clicks on grouped
                    // data. A group row also gets an ungroup item for its own grouping level.
                    AddRowOperationMenuItems(menuItems);

                    if (IsGroupRow(e.HitInfo.RowHandle))
                        AddUngroupMenuItemsForSelectedGroupRowIfNeeded(e, menuItems);
                }

                // Grouping entries are removed when grouping is not allowed.
                if (!OptionsCustomization.AllowGroup)
                {
                    RemoveGroupingByMenuItems(menuItems);
                }

                AddSummaryMenusAndResetMenuItem(menuItems, hitTest);

                // The reset layout item comes last, begins its own group, and is not offered in
                // design mode.
                if (!DesignModeCheck.DesignMode && OptionsBehavior.AllowResetLayout)
                    e.Menu.Items.Add(GetResetLayoutMenuItem());

            }
            // Called last so base subscribers see and can change the finished menu.
            base.RaisePopupMenuShowing(e);
        }



        /// <summary>
        /// Adds the footer toggle when summaries are allowed, and the group footer toggle only when
        /// the data is grouped.
        /// </summary>
        private void AddSummaryMenusAndResetMenuItem(DXMenuItemCollection menuItems, GridHitTest gridHitTest)
        {
            //podsumowania
            if (OptionsBehavior.AllowSummaries)
                AddShowSummariesMenuItem(menuItems);

            if (OptionsBehavior.AllowGroupSummaries && GroupCount > 0)
                AddShowGroupSummariesMenuItem(menuItems);
        }

        /// <summary>
        /// Uzupełnia standardowe elementy menu kolumn
        /// </summary>
        /// <param name="menuItems"></param>
        /// <param name="column"></param>
        private void AddMenuItemsAssistedForGridColumns(DXMenuItemCollection menuItems, GridColumn column)
        {
            // Standard items are recognised by their Tag, which holds a GridStringId.
            foreach (DXMenuItem item in menuItems)
            {
                if (item.Tag != null)
                {
                    if (item.Tag.Equals(GridStringId.MenuGroupPanelFullExpand))
                    {
                        item.Image = ResourceManager.GetImage("Lvl_Dn16");
                    }
                    else if (item.Tag.Equals(GridStringId.MenuGroupPanelFullCollapse))
                    {
                        item.Image = ResourceManager.GetImage("Lvl_Up16");
                    }
                    else if (item.Tag.Equals(GridStringId.MenuColumnClearSorting))
                    {
                        // Clear sorting is re-captioned and, with &=, stays disabled if it already
                        // was. It is enabled only when more than one column is sorted. For
                        // example, one sorted column disables it.
                        item.Caption = OpGridViewResources.ClearSorting;
                        item.Enabled &= SortedColumns.Count > 1;
                    }
                    else if (item.Tag.Equals(GridStringId.MenuColumnColumnCustomization) ||
                        item.Tag.Equals(GridStringId.MenuColumnShowColumnCustomization))
                    {
                        // The column chooser entries are disabled when column customization is
                        // off.
                        if (!OptionsCustomization.AllowColumnCustomization)
                        {
                            item.Enabled = false;
                        }
                    }
                    else if (item.Tag.Equals(GridStringId.MenuColumnGroup))
                    {
                        // Grouping by a time-span column is not offered.
                        if (column != null && column.ColumnEdit is OpTimeSpanEditRepositoryItem)
                        {
                            item.Visible = false;
                        }
                    }
                }
            }
        }

        private void AddRowOperationMenuItems(DXMenuItemCollection menuItems)
        {
            // Group commands appear only when at least one column is grouped. BeginGroup draws a
            // separator only when items come before them.
            if (GroupCount > 0)
            {
                DXMenuItem expandItem = new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuGroupPanelFullExpand), new EventHandler(OnMenuItemClick_ExpandAllGroups), ResourceManager.GetImage("Lvl_Dn16"));
                expandItem.Tag = GridStringId.MenuGroupPanelFullExpand;
                expandItem.BeginGroup = menuItems.Count > 0;
                DXMenuItem collapseItem = new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuGroupPanelFullCollapse), new EventHandler(OnMenuItemClick_CollapseAllGroups), ResourceManager.GetImage("Lvl_Up16"));
                collapseItem.Tag = GridStringId.MenuGroupPanelFullCollapse;
                menuItems.Add(expandItem);
                menuItems.Add(collapseItem);
            }
        }

        private void AddUngroupMenuItemsForSelectedGroupRowIfNeeded(PopupMenuShowingEventArgs e, DXMenuItemCollection menuItems)
        {
            // The group row's level indexes the grouping columns. Level 0 is the first grouped
            // column. A level at or above GroupCount has no grouping column, and no item is added.
            int rowLevel = GetRowLevel(e.HitInfo.RowHandle);
            var column = rowLevel < SortInfo.GroupCount ? SortInfo[rowLevel].Column : null;

            if (column != null)
            {
                // The lambda captures the column, so the click ungroups the column of the level
                // that was clicked, not the one under the mouse later.
                DXMenuItem groupColumnItem = new DXMenuItem(GridLocalizer.Active.GetLocalizedString(GridStringId.MenuColumnUnGroup), (sender, args) => column.UnGroup(), GridMenuImages.Column.Images[3]);
                groupColumnItem.BeginGroup = menuItems.Count > 0;

                menuItems.Add(groupColumnItem);
            }
        }

        private void AddShowSummariesMenuItem(DXMenuItemCollection menuItems)
        {
            // The cached check item is synced to ShowFooter on every popup, and gets a separator
            // when other items come before it.
            menuItems.Add(GetShowSummariesMenuItem()
                .SetChecked(OptionsView.ShowFooter)
                .SetBeginGroup(menuItems.Count > 0));
        }

        private void AddShowGroupSummariesMenuItem(DXMenuItemCollection menuItems)
        {
            // The group footer toggle starts a new group only when the summaries toggle has not
            // already done so. With AllowSummaries on, they share one group.
            menuItems.Add(GetShowGroupSummariesMenuItem()
                .SetEnabled(GroupCount > 0)
                .SetBeginGroup(menuItems.Count > 0 && !OptionsBehavior.AllowSummaries));
        }

        /// <summary>
        /// Forwards to an owning OpSublistGrid. Other grid types get no notification.
        /// </summary>
        protected void RaiseItemSaved(object item)
        {
            OpSublistGrid grid = GridControl as OpSublistGrid;
            if (grid != null)
            {
                grid.RaiseItemSaved(item);
            }
        }

        protected void RaiseItemCancelled(object item)
        {
            OpSublistGrid grid = GridControl as OpSublistGrid;
            if (grid != null)
            {
                grid.RaiseItemCancelled(item);
            }
        }

        protected virtual void AddRowMenuItems(DXMenuItemCollection menuItems)
        {
            // Subscribers to BeforeSetMenuItemAvailability fill the arguments first. GetFirst
            // supplies the state for the add and serial-add items, GetSecond for edit, and
            // GetThird for delete.
            ColumnStateEventArgs eventArgs = new ColumnStateEventArgs();
            RaiseBeforeSetMenuItemAvailability(eventArgs);

            // Items are gathered in a separate collection through MenuItemStateHelper and only
            // then copied into the popup, in a fixed order.
            DXPopupMenu menu = new DXPopupMenu();
            DXMenuItemCollection localMenu = new DXMenuItemCollection(menu);

            // An item is included when its option allows the command at all, and enabled only when
            // the matching Enabled property allows it now, so an unavailable command stays visible
            // but greyed.
            if (OptionsBehavior.AllowAddRows != DefaultBoolean.False)
            {
                MenuItemStateHelper.AddMenuItemWithState(localMenu, GetAddNewItemMenuItem()
                                .SetCaption(OptionsMenu.AddMenuItemCaption)
                                .SetEnabled(AddingEnabled), eventArgs.GetFirst());
            }

            if (OptionsBehavior.AllowAddSerial)
            {
                MenuItemStateHelper.AddMenuItemWithState(localMenu, GetAddSerialMenuItem()
               .SetCaption(OptionsMenu.AddSerialMenuItemCaption)
               .SetEnabled(AddingSerialEnabled), eventArgs.GetFirst());
            }

            if ((OptionsBehavior.AllowEditRows || OptionsBehavior.AllowRowPreview) && !IsCurrentRowEditing)
            {
                // The edit item is hidden during row editing. Its caption switches to preview when
                // preview is the stored mode.
                MenuItemStateHelper.AddMenuItemWithState(localMenu, GetEditItemMenuItem()
                               .SetCaption(allowPreviewItem ? OptionsMenu.PreviewMenuItemCaption : OptionsMenu.EditMenuItemCaption)
                               .SetEnabled(EditingEnabled || PreviewEnabled), eventArgs.GetSecond());
            }
            if (OptionsBehavior.AllowDeleteRows != DefaultBoolean.False)
            {
                MenuItemStateHelper.AddMenuItemWithState(localMenu, GetDeleteSelectedItemsMenuItem()
                .SetCaption(OptionsMenu.DeleteMenuItemCaption)
                .SetEnabled(DeletingEnabled), eventArgs.GetThird());
            }


            // Copied in the order add, serial add, edit, delete.
            foreach (DXMenuItem t in localMenu)
            {
                menuItems.Add(t);
            }

            // The mail serial sending item is appended only when that was made accessible through
            // the facade.
            if (this.sendMailSerialAccessible)
                menuItems.Add(GetMailSerialSendingMenuItem());

            // Custom items follow the built-in ones. The first starts a separator group when
            // anything precedes it.
            var customMenuItems = GetCustomMenuItems();
            if (customMenuItems.Count > 0)
            {
                // For an owning control that is read-only, the cached custom items are disabled.
                var readOnly = GridControl is IReadOnlySupport ? ((IReadOnlySupport)GridControl).ReadOnly : false;
                customMenuItems[0].BeginGroup = menuItems.Count > 0;
                foreach (DXMenuItem t in customMenuItems)
                {
                    if (readOnly)
                        t.Enabled = false;
                    menuItems.Add(t);
                }
            }
        }

        protected override void OnEnter()
        {
            // Entering the view is processed by the base only when the view is visible.
            if (IsVisible)
                base.OnEnter();
        }

        #region Implementacja context menu itemów row operations

        protected override void RecreateDataController()
        {
            // The handler is notified around the controller rebuild so it can save state before
            // and restore it after.
            if (this.handler != null)
            {
                this.handler.BeforeDataControllerChange();
            }
            base.RecreateDataController();

            if (this.handler != null)
            {
                this.handler.AfterDataControllerChange();
            }
        }

        /// <summary>
        /// Wywoływana po odtworzeniu układu widoku.
        /// </summary>
        protected virtual void OnLayoutRestored()
        {
        }

        protected DXMenuItemCollection GetCustomMenuItems()
        {
            // Created on first use, owned by a private popup menu, and kept for the life of the
            // view.
            if (customMenuItems == null)
            {
                DXPopupMenu menu = new DXPopupMenu();
                this.customMenuItems = new DXMenuItemCollection(menu);
            }
            return customMenuItems;
        }

        protected DXMenuItem GetAddNewItemMenuItem()
        {
            if (menuItemAddNewItem == null)
            {
                // The caption set here is replaced by SetCaption each time AddRowMenuItems builds
                // the menu.
                menuItemAddNewItem = new DXMenuItem(OptionsMenu.AddMenuItemCaption);
                menuItemAddNewItem.Click += RaiseAddNewItem;
                // The shortcut is displayed on the item, and RaiseAddNewItem re-checks
                // AddingEnabled in case it fires while the item is disabled.
                menuItemAddNewItem.Shortcut = Shortcut.Ins;
                menuItemAddNewItem.Image = ResourceManager.GetImage("Dodaj16");
            }
            return menuItemAddNewItem;
        }

        protected DXMenuItem GetAddSerialMenuItem()
        {
            if (menuItemAddSerial == null)
            {
                menuItemAddSerial = new DXMenuItem(OptionsMenu.AddSerialMenuItemCaption);
                menuItemAddSerial.Click += RaiseAddSerial;
                // Alt and Insert are combined as Keys flags and cast to a Shortcut value.
                menuItemAddSerial.Shortcut = (Shortcut)(Keys.Alt | Keys.Insert);
                menuItemAddSerial.Image = ResourceManager.GetImage("Dodgrp16");
            }
            return menuItemAddSerial;
        }

        protected DXMenuItem GetEditItemMenuItem()
        {
            if (menuItemEditItem == null)
            {
                menuItemEditItem = new DXMenuItem(OptionsMenu.EditMenuItemCaption);
                menuItemEditItem.Click += RaiseEditItem;
                menuItemEditItem.Image = ResourceManager.GetImage("Lupa16");
                menuItemEditItem.Shortcut = (Shortcut)Keys.Enter;
            }
            return menuItemEditItem;
        }

        protected DXMenuItem GetDeleteSelectedItemsMenuItem()
        {
            if (menuItemDeleteSelectedItems == null)
            {
                menuItemDeleteSelectedItems = new DXMenuItem(OptionsMenu.DeleteMenuItemCaption);
                menuItemDeleteSelectedItems.Click += RaiseDeleteSelectedItems;
                menuItemDeleteSelectedItems.Shortcut = Shortcut.Del;
                menuItemDeleteSelectedItems.Image = ResourceManager.GetImage("Usun16");
            }
            return menuItemDeleteSelectedItems;
        }

        protected DXMenuCheckItem GetShowSummariesMenuItem()
        {
            if (menuItemShowSummaries == null)
            {
                // The initial checked state comes from the options at creation.
                // AddShowSummariesMenuItem re-syncs it on each popup, and the handler writes the
                // toggle back to ShowFooter.
                menuItemShowSummaries = new DXMenuCheckItem(OpGridViewResources.ShowFooter, OptionsView.ShowFooter);
                menuItemShowSummaries.CheckedChanged += new EventHandler(OnShowColumnSummaryCheckedChanged);
                menuItemShowSummaries.Image = ResourceManager.GetImage("Suma16");

            }
            return menuItemShowSummaries;
        }

        protected DXMenuCheckItem GetShowGroupSummariesMenuItem()
        {
            if (menuItemShowGroupSummaries == null)
            {
                // Checked means group footers are always visible. Unchecking sets them to Hidden,
                // as done by OnShowColumnGroupSummaryCheckedChanged.
                menuItemShowGroupSummaries = new DXMenuCheckItem(OpGridViewResources.ShowGroupFooters, OptionsView.GroupFooterShowMode == GroupFooterShowMode.VisibleAlways);
                menuItemShowGroupSummaries.CheckedChanged += new EventHandler(OnShowColumnGroupSummaryCheckedChanged);
                menuItemShowGroupSummaries.Image = ResourceManager.GetImage("Suma16");

            }
            return menuItemShowGroupSummaries;
        }

        protected DXMenuItem GetResetLayoutMenuItem()
        {
            if (menuItemResetLayout == null)
            {
                // Always starts its own group, separating it from the items above.
                menuItemResetLayout = new DXMenuItem(OpGridViewResources.ResetLayout, new EventHandler(OnMenuItemClick_ResetLayout));
                menuItemResetLayout.BeginGroup = true;
            }
            return menuItemResetLayout;
        }

        protected DXMenuItem GetMailSerialSendingMenuItem()
        {
            if (menuItemMailSerialSending == null)
            {
                menuItemMailSerialSending = new DXMenuItem(OpPrintingResources.MailSerialSender, new EventHandler(OnMenuItemClick_SendSerialMail));
            }
            return menuItemMailSerialSending;
        }

        protected void SendSerialMail()
        {
            // Raises MailSerialSendingClick with fresh arguments.
            RaiseMailSerialSendingClick(new MailSerialSendTypeEventArgs());
        }

        private void RaiseMailSerialSendingClick(MailSerialSendTypeEventArgs e)
        {
            EventHandler<MailSerialSendTypeEventArgs> eventHandler = Events[MailSerialSendingAreaLoadedEvent] as EventHandler<MailSerialSendTypeEventArgs>;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/IsLevelDefault/*" />
        public override bool IsLevelDefault
        {
            // True if the facade asked to imitate the default level or the base already reports
            // it.
            get { return this.immitateLevelDefault || base.IsLevelDefault; }
        }
        #endregion

        /// <include file='..\Common.Xml\GridsCommon.xml' path="doc/ShowColumnChooser/*" />
        public override void ColumnsCustomization(Point showPoint)
        {
            // Stored customization form bounds are cleared first, so the chooser opens at
            // showPoint instead of its last position.
            base.CustomizationFormBounds = Rectangle.Empty;
            base.ColumnsCustomization(showPoint);
        }

        protected override CriteriaOperator CreateAutoFilterCriterion(GridColumn column, AutoFilterCondition condition, object _value, string strVal)
        {
            // Auto filter criteria are built by the handler, which accounts for separators in the
            // filter text. The facade method gives access to the base version.
            return this.handler.CreateAutoFilterCriterionWithSeparators(column, condition, _value, strVal);
        }

        protected override BaseViewPrintInfo CreatePrintInfoInstance(PrintInfoArgs args)
        {
            return new OpBandedGridViewPrintInfo(args);
        }

        protected override bool CanIncrementalSearch(GridColumn column)
        {
            return this.handler.AllowColumnInteraction(column);
        }

        protected override bool DoIncrementalSearch(string text)
        {
            // The handler decides whether the default search should run. When it does not, the
            // method returns true without calling the base. Otherwise the base search runs and the
            // handler is told it ended.
            bool doGridDefaultIncrementalSearch = this.handler.TryStartIncrementalSearch(text);

            if (!doGridDefaultIncrementalSearch)
                return true;
            else
            {
                bool result = base.DoIncrementalSearch(text);
                this.handler.EndIncrementalSearch(text);
                return result;
            }
        }

        protected override string GetGroupRowDisplayText(int rowHandle, GridColumn column, object value, FormatInfo format)
        {
            // The base text is passed through the handler's export text conversion when the
            // handler exists.
            string displayText = base.GetGroupRowDisplayText(rowHandle, column, value, format);

            if (this.handler != null)
            {
                displayText = this.handler.GetDisplayTextForExport(displayText);
            }

            return displayText;
        }

        protected override string GetGroupRowDisplayText(int rowHandle, bool fullText, out string groupValueDisplayText)
        {
            // The handler adjusts day-name formatting before the base formats the group row text.
            if (this.handler != null)
                this.handler.FixPolishDayNames();

            return base.GetGroupRowDisplayText(rowHandle, fullText, out groupValueDisplayText);
        }

        protected override void RaiseCustomUnboundColumnData(CustomColumnDataEventArgs e)
        {
            // Columns flagged ShowValueAsDataSourceOrder show the 1-based list source position.
            // For example, list index 0 shows 1. The value is set before the base call, so event
            // subscribers can still override it.
            if (e.IsGetData)
            {
                var col = e.Column as OpBandedGridColumn;
                if (col != null && col.ShowValueAsDataSourceOrder)
                    e.Value = e.ListSourceRowIndex + 1;
            }
            base.RaiseCustomUnboundColumnData(e);
        }

        protected override void RaiseCustomDrawFooter(RowObjectCustomDrawEventArgs e)
        {
            // The default footer is painted first, then a vertical separator in the skin's
            // fixed-line colour is drawn at the right edge of each footer cell.
            base.RaiseCustomDrawFooter(e);
            e.Painter.DrawObject(e.Info);

            Color lineColor = DevExpress.Skins.GridSkins.GetSkin(LookAndFeel)[DevExpress.Skins.GridSkins.SkinGridFixedLine].Color.BackColor;
            Pen pen = new Pen(lineColor);

            foreach (GridFooterCellInfoArgs cell in ViewInfo.FooterInfo.Cells)
            {
                int x = cell.Bounds.Right;
                e.Graphics.DrawLine(pen, new Point(x, e.Bounds.Top), new Point(x, e.Bounds.Bottom - 1));
            }

            // Marked handled so the grid does not paint the footer again over the lines.
            e.Handled = true;
        }

        protected override void RaiseCustomDrawRowFooter(RowObjectCustomDrawEventArgs e)
        {
            // Same line painting for group row footers.
            base.RaiseCustomDrawRowFooter(e);

            GridRowInfo ri = ViewInfo.GetGridRowInfo(e.RowHandle);
            // For an expanded group the footer comes after its children, so the row info of the
            // last child is used. For example, with 3 children it is the child at index 2.
            if (GetRowExpanded(e.RowHandle))
            {
                int nextHandle = GetChildRowHandle(e.RowHandle, GetChildRowCount(e.RowHandle) - 1);
                ri = ViewInfo.GetGridRowInfo(nextHandle);
            }

            // If the row info is not available, nothing extra is drawn and the footer is left to
            // the grid.
            if (ri != null)
            {
                e.Painter.DrawObject(e.Info);
                Color lineColor = DevExpress.Skins.GridSkins.GetSkin(LookAndFeel)[DevExpress.Skins.GridSkins.SkinGridFixedLine].Color.BackColor;
                Pen pen = new Pen(lineColor);

                foreach (GridRowFooterInfo rfi in ri.RowFooters)
                {
                    foreach (GridFooterCellInfoArgs cell in rfi.Cells)
                    {
                        int x = cell.Bounds.Right;
                        e.Graphics.DrawLine(pen, new Point(x, e.Bounds.Top), new Point(x, e.Bounds.Bottom - 1));
                    }
                }

                e.Handled = true;
            }
        }

        public override void EndInit()
        {
            // After base initialization, loaded-state handling runs, then the last-column and band
            // checks, date format normalization by the handler, and the focused-row appearance is
            // set to match the hide-selection appearance.
            base.EndInit();
            this.OnLoaded();
            CheckLastVisibleColumn();
            CheckLastVisibleBand();
            this.handler.NormalizeDateFormatStrings();
            ViewAppearanceHelper.SetAppearance(Appearance.FocusedRow, Appearance.HideSelectionRow);
        }

        protected override void OnActiveFilterChanged(object sender, EventArgs e)
        {
            // Filter change processing is skipped while the handler restores a layout, so
            // restoring does not trigger it halfway through.
            if (this.handler == null || !this.handler.IsRestoringLayout())
            {
                base.OnActiveFilterChanged(sender, e);
            }
        }

        protected override bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id)
        {
            bool allow;
            // The handler may decide whether a property is serialized. When it gives no answer,
            // the base rule applies.
            if (this.handler != null && this.handler.TryGetLayoutProperty(options, propertyName, out allow))
                return allow;
            return base.OnAllowSerializationProperty(options, propertyName, id);
        }

        protected override void OnResetSerializationProperties(OptionsLayoutBase options)
        {
            // The base reset is passed to the handler as a delegate, so the handler controls when
            // it runs and can keep the auto filter settings around it.
            this.handler?.ApplyLayoutPreservingAutoFilter(options, base.OnResetSerializationProperties);
        }

        protected override void OnAfterSorting()
        {
            // Sorting notifications are suppressed during layout restore, like filter changes.
            if (this.handler == null || !this.handler.IsRestoringLayout())
            {
                base.OnAfterSorting();
            }
        }

        protected override void OnBeforeSorting()
        {
            if (this.handler == null || !this.handler.IsRestoringLayout())
            {
                base.OnBeforeSorting();
            }
        }

        protected override void OnColumnsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Column collection changes reach the base only while the handler is not suppressing
            // summary work.
            if (!this.handler.IsSummarySuppressed())
            {
                base.OnColumnsCollectionChanged(sender, e);
            }
        }

        protected override void OnSummaryCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Outside layout restore, default summary types are reapplied before the base
            // processes the change. A new column summary's field name is lower-cased when
            // ControlsConfig asks for lower-case field names.
            if (this.handler == null || !this.handler.IsRestoringLayout())
            {
                ApplyDefaultSummaryTypes();
                base.OnSummaryCollectionChanged(sender, e);
                GridColumnSummaryItem summaryItem = e.Element as GridColumnSummaryItem;
                if (summaryItem != null && !string.IsNullOrEmpty(summaryItem.FieldName) && ControlsConfig.UseLowerCaseFieldNames)
                {
                    summaryItem.FieldName = summaryItem.FieldName.ToLowerInvariant();
                }
            }
        }

        protected override void OnAfterGrouping()
        {
            // After grouping, the handler restores a default sort if needed and the last-visible
            // column check runs again.
            base.OnAfterGrouping();
            if (this.handler != null)
            {
                this.handler.EnsureDefaultSort();
            }
            CheckLastVisibleColumn();
        }

        protected override void RaiseBeforeLoadLayout(LayoutAllowEventArgs e)
        {
            if (!this.handler.IsRestoringLayout())
            {
                // The scaling factor is captured before the layout is read. The handler may then
                // change the allow decision after the base event.
                CaptureColumnWidthScalingFactor();
                base.RaiseBeforeLoadLayout(e);
                this.handler.HandleLayoutAllow(e);
            }
        }

        protected override void RaiseLayoutUpgrade(LayoutUpgradeEventArgs e)
        {
            if (!this.handler.IsRestoringLayout())
            {
                // Column visible indexes are restored before the base raises the layout upgrade.
                this.handler.RestoreColumnVisibleIndexes();
                base.RaiseLayoutUpgrade(e);
            }
        }

        protected override void SynchronizeDataController()
        {
            // Data controller synchronization is skipped while a layout is being restored.
            if (this.handler == null || !this.handler.IsRestoringLayout())
            {
                base.SynchronizeDataController();
            }
        }

        private bool IsDataSourceChanging
        {
            get { return isClientSourceChanging; }
            set
            {
                isClientSourceChanging = value;

                // With a server-mode controller, row focusing is suppressed for as long as the
                // source is changing.
                ServerModeSortDataController dataController = DataController as ServerModeSortDataController;
                if (dataController != null)
                    dataController.SetSuppressRowFocus(value);
            }
        }

        private void ApplyDefaultSummaryTypes()
        {
            // All default summary types are applied inside one summary update, so the summaries
            // are recalculated once. The loop casts every column to OpBandedGridColumn.
            BeginSummaryUpdate();
            foreach (OpBandedGridColumn column in Columns)
            {
                column.ApplyDefaultSummaryType();
            }
            EndSummaryUpdate();
        }

        private void OnShowColumnSummaryCheckedChanged(object sender, EventArgs e)
        {
            OptionsView.ShowFooter = ((DXMenuCheckItem)sender).Checked;
        }

        private void OnShowColumnGroupSummaryCheckedChanged(object sender, EventArgs e)
        {
            // Checked maps to VisibleAlways and unchecked to Hidden.
            OptionsView.GroupFooterShowMode = ((DXMenuCheckItem)sender).Checked ? GroupFooterShowMode.VisibleAlways : GroupFooterShowMode.Hidden;
        }

        private void CaptureColumnWidthScalingFactor()
        {
            IGridViewFacade facade = this;
            // The factor is taken from the layout scale width only when it differs from 1 and none
            // has been captured yet. For example, a width of 1.5 stores 1.5, while 1.0 leaves the
            // factor unset.
            if (OptionsLayout.LayoutScaleFactor.HasValue && OptionsLayout.LayoutScaleFactor.Value.Width != 1f && !facade.ColumnWidthScalingFactor.HasValue)
            {
                facade.ColumnWidthScalingFactor = OptionsLayout.LayoutScaleFactor.Value.Width;
            }
        }

        private void OnMenuItemClick_ExpandAllGroups(object sender, EventArgs e)
        {
            this.ExpandAllGroups();
        }

        private void OnMenuItemClick_CollapseAllGroups(object sender, EventArgs e)
        {
            this.CollapseAllGroups();
        }

        private void OnMenuItemClick_ResetLayout(object sender, EventArgs e)
        {
            ResetLayout();
        }

        private void OnMenuItemClick_SendSerialMail(object sender, EventArgs e)
        {
            SendSerialMail();
        }

        #region Implementacja obsługi context menu

        private void RemoveGroupingByMenuItems(DXMenuItemCollection menuItems)
        {

            // Matching items are removed by their Tag. RemoveAt(i--) steps back one place, so the
            // item that slides into slot i is also checked. Without it, two adjacent matches would
            // leave the second one in place.
            for (int i = 0; i < menuItems.Count; i++)
            {
                object value1 = menuItems[i].Tag;
                if (value1 != null && (value1.Equals(GridStringId.MenuColumnClearGrouping) ||
                        value1.Equals(GridStringId.MenuColumnGroupBox)))
                {
                    menuItems.RemoveAt(i--);
                }
            }
        }
        #endregion
    }
}
