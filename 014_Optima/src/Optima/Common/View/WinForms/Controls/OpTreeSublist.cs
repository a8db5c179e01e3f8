/*
 * A DevExpress tree list that lets the user edit the focused row in place, one row at a time, and
 * reports the result through ItemSaved, ItemCancelled, ValidatingItem, CellEditing and DataChanged
 * events. StartCurrentRowEditing asks CellEditing handlers which columns may be edited, focuses an
 * editable column, locks focus movement and opens the editor. The edit ends through
 * EndCurrentRowEditing (post editor, then EndCurrentEdit) or through CancelCurrentEdit; these
 * raise ItemSaved or ItemCancelled and reset the shared flags in ClearCurrentRowEditingInfo. The
 * overridden Raise* methods read those flags to decide whether an editor may open, whether node
 * validation passes and how invalid values are reported. While a row is in edit, adding, editing,
 * deleting, cloning and key processing report as disabled, and cells of the focused row that
 * cannot be edited get a read-only style.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Options.Sublist;

using OpTreeListBaseHandler = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeListBaseHandler;
using OpTreeSublistHandler = Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure.OpTreeSublistHandler;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Implements the change-tracking, sublist and in-place editing interfaces on one control, so a
    /// form can register it, end or cancel its edit, and subscribe to per-row save, cancel and
    /// validation events.
    /// </summary>
    public class OpTreeSublist : OpTreeListBase, IChangeTracker, ICustomColumnManipulationEnabledSublistControl, ISublistControl, IListControl, IReadOnlySupport, IEditableInPlaceListControl, IEditableDataViewer
    {
        /// <summary>
        /// Keys for handlers kept in the control's Events list. Each is its own object instance,
        /// created once in the static constructor, so add, remove and the Raise* helpers all use
        /// the same key.
        /// </summary>
        private static readonly object EventCellEditing;
        private static readonly object EventDataChanged;
        private static readonly object EventItemSaved;
        private static readonly object EventItemCancelled;
        private static readonly object EventValidatingItem;

        /// <summary>
        /// Set by every cell value change and cleared only by Reset; IsDirty also counts unsaved
        /// changes in the row being edited.
        /// </summary>
        private bool isDirty;
        private bool allowShowEditor;
        /// <summary>
        /// Set when an invalid node exception is handled during an unlocked edit;
        /// ValidateCurrentItem reports failure while it is set, and ClearCurrentRowEditingInfo
        /// clears it.
        /// </summary>
        private bool isInvalidRow;
        private bool isCurrentRowEditing;
        /// <summary>
        /// True once a cell value changed or the row was refreshed during the current edit; until
        /// then RaiseInvalidNodeException suppresses node errors unless editing is locked or row
        /// acceptance is disabled.
        /// </summary>
        private bool validNodeData;
        /// <summary>
        /// Set when StartCurrentRowEditing opens an editor. EndCurrentEdit and CancelCurrentEdit
        /// raise ItemSaved or ItemCancelled only while it is true and clear it when they do, so
        /// each started edit yields at most one of those events.
        /// </summary>
        private bool activeEditorChanged;
        /// <summary>
        /// True only while CancelCurrentEdit runs, so an EndCurrentEdit call made during the cancel
        /// does not raise ItemSaved.
        /// </summary>
        private bool invalidateEditValue;
        /// <summary>
        /// While true, StartCurrentRowEditing keeps the current focused column instead of applying
        /// the start-column mode, and RaiseShowingEditor opens the editor during an edit without
        /// asking CellEditing handlers.
        /// </summary>
        private bool keepEditor;
        /// <summary>
        /// Set from outside through IEditableDataViewer. While true, leaving the control or
        /// changing the focused node does not end the edit, node validation fails, and a cancel
        /// keeps the editing state.
        /// </summary>
        private bool isUpdateEditorLocked;
        /// <summary>
        /// While true, RaiseValidateNode rejects the row; RaiseInvalidNodeException clears it after
        /// handling the next node error during an edit.
        /// </summary>
        private bool disableAcceptRow;
        /// <summary>
        /// Cleared together with the rest of the editing state when an edit ends.
        /// </summary>
        private bool serialOperationStarted;
        private TreeListColumn focusedColumnOnStartEditing;
        /// <summary>
        /// Columns that no CellEditing handler refused for the current edit. StartCurrentRowEditing
        /// fills it, ClearCurrentRowEditingInfo empties it, and IsColumnEditable and the read-only
        /// cell style read it.
        /// </summary>
        private readonly System.Collections.Generic.List<TreeListColumn> updateEditColumnInfos;
        /// <summary>
        /// Created on the first LockControl call and disposed with the control.
        /// </summary>
        private ListFocusManager listFocusManager;

        static OpTreeSublist()
        {
            EventCellEditing = new object();
            EventDataChanged = new object();
            EventItemSaved = new object();
            EventItemCancelled = new object();
            EventValidatingItem = new object();
        }

        public OpTreeSublist()
        {
            isDirty = false;
            allowShowEditor = false;
            isInvalidRow = false;
            isCurrentRowEditing = false;
            activeEditorChanged = false;
            invalidateEditValue = false;
            validNodeData = false;
            keepEditor = false;
            isUpdateEditorLocked = false;
            disableAcceptRow = false;
            serialOperationStarted = false;
            focusedColumnOnStartEditing = null;
            updateEditColumnInfos = new System.Collections.Generic.List<TreeListColumn>();
            listFocusManager = null;
        }

        public event System.EventHandler DataChanged
        {
            add { Events.AddHandler(EventDataChanged, value); }
            remove { Events.RemoveHandler(EventDataChanged, value); }
        }

        /// <summary>
        /// Reads as true only when every column allows sorting (an AND fold starting from true, so
        /// a list with no columns reads true); setting writes the same value to all columns.
        /// </summary>
        bool ISublistControl.SortingEnabled
        {
            get { return Columns.Cast<TreeListColumn>().Aggregate(true, (current, column) => current & column.OptionsColumn.AllowSort); }
            set
            {
                foreach (TreeListColumn column in Columns) column.OptionsColumn.AllowSort = value;
            }
        }

        /// <summary>
        /// Reuses a column already bound to the field name, or adds an invisible one that is kept
        /// off the customization form. In both cases sorting is allowed exactly when the given
        /// order is not None, so passing None also turns off sorting on that column.
        /// </summary>
        void ICustomColumnManipulationEnabledSublistControl.AddHiddenColumnIfNotExist(string fieldName, SortOrder sortOrder)
        {
            var column = Columns.ColumnByFieldName(fieldName) as OpTreeListColumn;
            if (column == null)
            {
                column = (OpTreeListColumn)Columns.Add();
                column.FieldName = fieldName;
                column.OptionsColumn.ShowInCustomizationForm = false;
                column.Visible = false;
            }
            column.OptionsColumn.AllowSort = sortOrder != SortOrder.None;
            column.SortOrder = sortOrder;
        }

        event EventHandler<ValidatingEditInPlaceListEventArgs> IEditableInPlaceListControl.ValidatingItem
        {
            add { Events.AddHandler(EventValidatingItem, value); }
            remove { Events.RemoveHandler(EventValidatingItem, value); }
        }

        event EventHandler<EditInPlaceListEventArgs> IEditableInPlaceListControl.ItemSaved
        {
            add { Events.AddHandler(EventItemSaved, value); }
            remove { Events.RemoveHandler(EventItemSaved, value); }
        }

        event EventHandler<EditInPlaceListEventArgs> IEditableInPlaceListControl.ItemCancelled
        {
            add { Events.AddHandler(EventItemCancelled, value); }
            remove { Events.RemoveHandler(EventItemCancelled, value); }
        }

        /// <summary>
        /// The in-place editing state is the row-edit flag; new items are never reported as being
        /// edited here.
        /// </summary>
        bool IEditableInPlaceListControl.IsEditing
        {
            get { return IsCurrentRowEditing; }
        }

        bool IEditableInPlaceListControl.IsNewItemEditing
        {
            get { return false; }
        }

        void IEditableInPlaceListControl.AddItem()
        {
            return;
        }

        /// <summary>
        /// Takes focus, then starts a row edit unless one is already running, so a second call does
        /// not reset the editable column set.
        /// </summary>
        void IEditableInPlaceListControl.EditCurrentItem()
        {
            Focus();
            if (!IsCurrentRowEditing)
            {
                StartCurrentRowEditing();
            }
        }

        /// <summary>
        /// Returns true when nothing was being edited or the edit ended; false when validation kept
        /// the row in edit.
        /// </summary>
        bool IEditableInPlaceListControl.EndEdit()
        {
            return CheckCanEndEdit();
        }

        /// <summary>
        /// Exposes the update lock that makes focus changes, leaving the control and node
        /// validation keep the current row in edit.
        /// </summary>
        bool IEditableDataViewer.IsLockedCurrentRowEditning
        {
            get { return isUpdateEditorLocked; }
            set { isUpdateEditorLocked = value; }
        }

        /// <summary>
        /// KeepEditor is true only for this call, so the focused column is kept and
        /// RaiseShowingEditor does not consult CellEditing handlers if a row edit is already
        /// running; it is reset afterwards.
        /// </summary>
        void IEditableDataViewer.StartEditing()
        {
            KeepEditor = true;
            StartCurrentRowEditing();
            KeepEditor = false;
        }

        /// <summary>
        /// The item must be a TreeListNode. After redrawing the node, the data counts as changed,
        /// so a later invalid node error is reported instead of suppressed; with refreshEditor the
        /// active editor is focused and its contents selected.
        /// </summary>
        void IEditableDataViewer.Refresh(object item, IListColumn column, bool refreshEditor)
        {
            RefreshNode((TreeListNode)item);
            validNodeData = true;
            if (refreshEditor)
            {
                if (ActiveEditor != null)
                {
                    ((Control)ActiveEditor).Select();
                    ActiveEditor.SelectAll();
                }
            }
        }

        void IEditableDataViewer.MoveFocusedColumn(int direction)
        {
            DoMoveEditableColumn(direction);
        }

        /// <summary>
        /// True after any cell change since the last Reset, or while the edited row holds data the
        /// tree list reports as modified.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return isDirty || (IsCurrentRowEditing && IsFocusedNodeDataModified);
            }
        }

        /// <summary>
        /// Clears only the stored flag; pending changes in a row still in edit keep IsDirty true.
        /// </summary>
        public void Reset()
        {
            isDirty = false;
        }

        /// <summary>
        /// Posts the editor value and ends the edit only when a row edit is active; otherwise
        /// nothing happens.
        /// </summary>
        public void EndEdit()
        {
            if (IsCurrentRowEditing)
            {
                EndCurrentRowEditing();
            }
        }

        /// <summary>
        /// Does nothing when no row edit is active, so ItemCancelled is not raised outside an edit.
        /// </summary>
        public void CancelEdit()
        {
            if (IsCurrentRowEditing)
            {
                CancelCurrentEdit();
            }
        }

        /// <summary>
        /// Changes are reported per control through IsDirty rather than by tracking the list.
        /// </summary>
        bool IChangeTracker.TrackChangesOnList
        {
            get { return false; }
        }

        public event EventHandler<TreeListCellEditingEventArgs> CellEditing
        {
            add { Events.AddHandler(EventCellEditing, value); }
            remove { Events.RemoveHandler(EventCellEditing, value); }
        }

        /// <summary>
        /// After designer initialization the control registers itself with its form when the form
        /// implements ICanTrackChanges; a control not yet placed on such a form is not registered.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();
            var ctrl = FindForm() as ICanTrackChanges;
            if (ctrl != null)
            {
                ctrl.Register(this);
            }
        }

        /// <summary>
        /// Esc is reported as processed while a row is in edit, whatever value was stored.
        /// </summary>
        [DefaultValue(false)]
        public override bool EscProcess
        {
            get
            {
                return IsCurrentRowEditing || base.EscProcess;
            }
            set
            {
                base.EscProcess = value;
            }
        }

        /// <summary>
        /// The Options* properties return the base options cast to the sublist types that the
        /// Create* overrides below supply.
        /// </summary>
        [Category("Options")]
        [Description("Provides access to tree list's behavior options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsBehavior OptionsBehavior
        {
            get { return base.OptionsBehavior as OpTreeSublistOptionsBehavior; }
        }

        [DevExpress.XtraEditors.DXCategory("Options")]
        [Description("Provides access to tree list's clipboard options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsClipboard OptionsClipboard
        {
            get { return base.OptionsClipboard as OpTreeSublistOptionsClipboard; }
        }

        [Category("Options")]
        [Description("Provides access to tree list's customization options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsCustomization OptionsCustomization
        {
            get { return base.OptionsCustomization as OpTreeSublistOptionsCustomization; }
        }

        [Category("Options")]
        [Description("Provides access to tree list's drag and drop options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsDragAndDrop OptionsDragAndDrop
        {
            get { return base.OptionsDragAndDrop as OpTreeSublistOptionsDragAndDrop; }
        }

        [Category("Options")]
        [Description("Provides access to tree list's filter options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsFilter OptionsFilter
        {
            get { return base.OptionsFilter as OpTreeSublistOptionsFilter; }
        }

        [Category("Options")]
        [Description("Provides access to tree list's find options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsFind OptionsFind
        {
            get { return base.OptionsFind as OpTreeSublistOptionsFind; }
        }

        [Category("Options")]
        [Description("Provides access to tree list's layout options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsLayout OptionsLayout
        {
            get { return base.OptionsLayout as OpTreeSublistOptionsLayout; }
        }

        [Category("Options")]
        [Description("Provides access to tree list's menu options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsMenu OptionsMenu
        {
            get { return base.OptionsMenu as OpTreeSublistOptionsMenu; }
        }

        [Category("Options")]
        [Description("Provides access to tree list's navigation options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsNavigation OptionsNavigation
        {
            get { return base.OptionsNavigation as OpTreeSublistOptionsNavigation; }
        }

        [Category("Options")]
        [Description("Provides access to tree list's print options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsPrint OptionsPrint
        {
            get { return base.OptionsPrint as OpTreeSublistOptionsPrint; }
        }

        [Category("Options")]
        [Description("Provides access to tree list's selection options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsSelection OptionsSelection
        {
            get { return base.OptionsSelection as OpTreeSublistOptionsSelection; }
        }

        [Category("Options")]
        [Description("Provides access to tree list's view options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
        public OpTreeSublistOptionsView OptionsView
        {
            get { return base.OptionsView as OpTreeSublistOptionsView; }
        }

        /// <summary>
        /// Used when ColumnChooseModeOnStartEditing is ChoosenColumn and the value is not null.
        /// </summary>
        [DefaultValue(null)]
        [Description("Kolumna od której rozpoczynamy edytowanie")]
        public TreeListColumn FocusedColumnOnStartEditing
        {
            get => focusedColumnOnStartEditing;
            set => focusedColumnOnStartEditing = value;
        }

        [Description("Pobierz dane z podanego węzła")]
        [DefaultValue(null)]
        public object GetNodeData(TreeListNode node)
        {
            return node == null ? null : GetData(node);
        }

        /// <summary>
        /// The focused row is read as a data row before the base cancel, so ItemCancelled receives
        /// the row of the edit being cancelled (null when no node is focused).
        /// </summary>
        public override void CancelCurrentEdit()
        {
            invalidateEditValue = true;
            var rowForRaise = FocusedNode != null ? DataRowHelper.ConvertToDataRow(Data.GetDataRow(FocusedNode.Id)) : null;
            base.CancelCurrentEdit();
            // Under the update lock, the editing state is kept and no ItemCancelled is raised, so
            // the row stays in edit.
            if (!isUpdateEditorLocked)
            {
                if (activeEditorChanged)
                {
                    RaiseItemCancelled(rowForRaise);
                    activeEditorChanged = false;
                }
                ClearCurrentRowEditingInfo();
            }
            // Cleared even when the lock kept the editing state, so later EndCurrentEdit calls can
            // raise ItemSaved again.
            invalidateEditValue = false;
        }

        /// <summary>
        /// The row is captured before the base end. ItemSaved is raised and the editing state
        /// cleared only when an editor was opened by StartCurrentRowEditing, no cancel is in
        /// progress and a node was focused; otherwise IsCurrentRowEditing stays true, which
        /// CheckCanEndEdit reads as a failed end.
        /// </summary>
        public override void EndCurrentEdit()
        {
            var rowForRaise = FocusedNode != null ? DataRowHelper.ConvertToDataRow(Data.GetDataRow(FocusedNode.Id)) : null;
            base.EndCurrentEdit();
            if (activeEditorChanged && !invalidateEditValue && rowForRaise != null)
            {
                RaiseItemSaved(rowForRaise);
                activeEditorChanged = false;
                ClearCurrentRowEditingInfo();
            }
        }

        /// <summary>
        /// This and the next three properties report false while a row is in edit, whatever was
        /// stored; the setters store the value unchanged in the base.
        /// </summary>
        public override bool AddingEnabled
        {
            get
            {
                return base.AddingEnabled && !IsCurrentRowEditing;
            }
            set
            {
                base.AddingEnabled = value;
            }
        }

        public override bool EditingEnabled
        {
            get
            {
                return base.EditingEnabled && !IsCurrentRowEditing;
            }
            set
            {
                base.EditingEnabled = value;
            }
        }

        public override bool DeletingEnabled
        {
            get
            {
                return base.DeletingEnabled && !IsCurrentRowEditing;
            }
            set
            {
                base.DeletingEnabled = value;
            }
        }

        public override bool CloningEnabled
        {
            get
            {
                return base.CloningEnabled && !IsCurrentRowEditing;
            }
            set
            {
                base.CloningEnabled = value;
            }
        }

        /// <summary>
        /// The Create* overrides supply the sublist-specific option, view info and handler types;
        /// behavior, find, selection and view options get a reference to this control.
        /// </summary>
        protected override TreeListOptionsBehavior CreateOptionsBehavior()
        {
            return new OpTreeSublistOptionsBehavior(this);
        }

        protected override TreeListOptionsClipboard CreateOptionsClipboard()
        {
            return new OpTreeSublistOptionsClipboard();
        }

        protected override TreeListOptionsCustomization CreateOptionsCustomization()
        {
            return new OpTreeSublistOptionsCustomization();
        }

        protected override TreeListOptionsDragAndDrop CreateOptionsDragAndDrop()
        {
            return new OpTreeSublistOptionsDragAndDrop();
        }

        protected override TreeListOptionsFilter CreateOptionsFilter()
        {
            return new OpTreeSublistOptionsFilter();
        }

        protected override TreeListOptionsFind CreateOptionsFind()
        {
            return new OpTreeSublistOptionsFind(this);
        }

        protected override OptionsLayoutTreeList CreateOptionsLayout()
        {
            return new OpTreeSublistOptionsLayout();
        }

        protected override TreeListOptionsMenu CreateOptionsMenu()
        {
            return new OpTreeSublistOptionsMenu();
        }

        protected override TreeListOptionsNavigation CreateOptionsNavigation()
        {
            return new OpTreeSublistOptionsNavigation();
        }

        protected override TreeListOptionsPrint CreateOptionsPrint()
        {
            return new OpTreeSublistOptionsPrint();
        }

        protected override TreeListOptionsSelection CreateOptionsSelection()
        {
            return new OpTreeSublistOptionsSelection(this);
        }

        protected override TreeListOptionsView CreateOptionsView()
        {
            return new OpTreeSublistOptionsView(this);
        }

        protected override DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo CreateViewInfo()
        {
            return new OpTreeSublistViewInfo(this);
        }

        protected override OpTreeListBaseHandler CreateHandlerCore()
        {
            return new OpTreeSublistHandler(this);
        }

        /// <summary>
        /// Enter is also processed on an empty list when adding is allowed; AddingEnabled is false
        /// during a row edit, so this extra case never applies then.
        /// </summary>
        protected override bool CanProcessEnterKey
        {
            get
            {
                return base.CanProcessEnterKey || (AddingEnabled && IsEmpty);
            }
        }

        /// <summary>
        /// Set by RaiseShownEditor when the first editor opens after StartCurrentRowEditing, and
        /// cleared by ClearCurrentRowEditingInfo.
        /// </summary>
        protected internal bool IsCurrentRowEditing
        {
            get { return isCurrentRowEditing; }
            set { isCurrentRowEditing = value; }
        }

        protected internal bool IsUpdateEditorLocked
        {
            get { return isUpdateEditorLocked; }
        }

        /// <summary>
        /// Set only by StartCurrentRowEditing and cleared when the edit ends; without it
        /// RaiseShowingEditor cancels every editor.
        /// </summary>
        protected bool AllowShowEditor
        {
            get { return allowShowEditor; }
            set { allowShowEditor = value; }
        }

        protected internal bool IsInvalidRow
        {
            get { return isInvalidRow; }
        }

        protected internal bool StartedSerialOperation
        {
            get { return serialOperationStarted; }
            set { serialOperationStarted = value; }
        }

        /// <summary>
        /// The value the base handlers leave in cancel is replaced in every branch. Outside a
        /// started edit editors never open; with KeepEditor during an edit the editor is forced
        /// open; otherwise CellEditing handlers decide with the ShowingEditor context.
        /// </summary>
        protected override void RaiseShowingEditor(ref bool cancel)
        {
            base.RaiseShowingEditor(ref cancel);
            if (AllowShowEditor)
            {
                if (KeepEditor && IsCurrentRowEditing)
                {
                    cancel = false;
                }
                else
                {
                    var e2 = new TreeListCellEditingEventArgs(FocusedNode, GetData(FocusedNode), FocusedColumn as OpTreeListColumn, TreelistCellEditingContext.ShowingEditor);
                    RaiseCellEditing(e2);
                    cancel = e2.Cancel;
                }
            }
            else
            {
                cancel = true;
            }
        }

        /// <summary>
        /// The row is marked as in edit before the base handlers run, so they already see
        /// IsCurrentRowEditing as true.
        /// </summary>
        protected override void RaiseShownEditor()
        {
            if (AllowShowEditor && !IsCurrentRowEditing)
            {
                IsCurrentRowEditing = true;
            }
            base.RaiseShownEditor();
        }

        /// <summary>
        /// Invalid values are ignored by default; error display is turned on only during a row edit
        /// and only when ExceptionHelper.ShowInvalidValueMessage returns true.
        /// </summary>
        protected override void RaiseInvalidValueException(InvalidValueExceptionEventArgs e)
        {
            e.ExceptionMode = ExceptionMode.Ignore;
            if (IsCurrentRowEditing)
            {
                if (ExceptionHelper.ShowInvalidValueMessage(e))
                {
                    e.ExceptionMode = ExceptionMode.DisplayError;
                }
            }
            base.RaiseInvalidValueException(e);
        }

        /// <summary>
        /// Outside a row edit node errors are ignored. During an edit with no changed or refreshed
        /// data, no lock and no disabled acceptance, NoAction is used. Otherwise ExceptionHelper
        /// handles the error, the disabled-acceptance flag is cleared, and when not locked the row
        /// is marked invalid and focus movement is locked.
        /// </summary>
        protected override void RaiseInvalidNodeException(InvalidNodeExceptionEventArgs ex)
        {
            if (IsCurrentRowEditing)
            {
                if (validNodeData || isUpdateEditorLocked || DisableAcceptRow)
                {
                    ExceptionHelper.OnInvalidNodeException(ex);
                    if (DisableAcceptRow)
                    {
                        DisableAcceptRow = false;
                    }
                    if (!isUpdateEditorLocked)
                    {
                        isInvalidRow = true;
                        LockControl();
                    }
                }
                else
                {
                    ex.ExceptionMode = ExceptionMode.NoAction;
                }
            }
            else
            {
                ex.ExceptionMode = ExceptionMode.Ignore;
            }
            base.RaiseInvalidNodeException(ex);
        }

        protected bool CheckCanEndEdit()
        {
            // Returns true at once when no row is in edit.
            if (IsCurrentRowEditing)
            {
                EndCurrentRowEditing();
                // Returns whether the row left edit after the attempt to end it.
                return !IsCurrentRowEditing;
            }
            return true;
        }

        protected internal void StartCurrentRowEditing()
        {
            // Allows editors to open, and turns off the focused-row highlight and layout reset
            // until ClearCurrentRowEditingInfo restores them.
            AllowShowEditor = true;
            OptionsSelection.EnableAppearanceFocusedRow = false;
            OptionsBehavior.AllowResetLayout = false;
            updateEditColumnInfos.Clear();
            // Each column with AllowEdit is offered to CellEditing handlers with the
            // CheckCanEditCell context; the columns no handler cancels form the editable set for
            // this edit.
            foreach (TreeListColumn column in Columns)
            {
                if (column.OptionsColumn.AllowEdit)
                {
                    var e2 = new TreeListCellEditingEventArgs(FocusedNode, GetData(FocusedNode), column as OpTreeListColumn, TreelistCellEditingContext.CheckCanEditCell);
                    RaiseCellEditing(e2);
                    if (!e2.Cancel)
                    {
                        updateEditColumnInfos.Add(column as OpTreeListColumn);
                    }
                }
            }
            // With no editable column the edit finishes at once: ItemSaved is raised for the
            // focused row (null when none) and the state is reset, so no editor opens. For
            // example, if handlers cancel all three editable columns, the row is reported as saved
            // unchanged.
            if (updateEditColumnInfos.Count == 0)
            {
                object dataRowToRaise = FocusedNode != null ? DataRowHelper.ConvertToDataRow(Data.GetDataRow(FocusedNode.Id)) : null;
                RaiseItemSaved(dataRowToRaise);
                ClearCurrentRowEditingInfo();
            }
            else
            {
                // Unless KeepEditor is set, the start column is the configured one or the first
                // visible column; in any other mode the focused column is kept.
                if (!keepEditor)
                {
                    if (OptionsBehavior.ColumnChooseModeOnStartEditing == ColumnChooseModeOnStartEditing.ChoosenColumn && FocusedColumnOnStartEditing != null)
                    {
                        FocusedColumn = FocusedColumnOnStartEditing;
                    }
                    else if (OptionsBehavior.ColumnChooseModeOnStartEditing == ColumnChooseModeOnStartEditing.FirstEditableColumn)
                    {
                        DoMoveFirstColumn();
                    }
                }
                // If the chosen column is not in the editable set, focus moves to the next
                // editable column to the right, wrapping to the first editable one.
                if (!IsColumnEditable(FocusedColumn))
                {
                    DoMoveEditableColumn(1);
                }
                // Focus movement is locked through a ListFocusManager that is given
                // ValidateCurrentItem.
                LockControl();
                ShowEditor();
                if (ActiveEditor != null)
                {
                    ((Control)ActiveEditor).Select();
                    ActiveEditor.SelectAll();
                }
                // Marks that this edit must finish with ItemSaved or ItemCancelled.
                activeEditorChanged = true;
            }
        }

        /// <summary>
        /// Unlike CheckCanEndEdit, it always runs the end sequence, even when no row is in edit.
        /// </summary>
        protected internal bool CheckCanEndCurrentRowEditing()
        {
            EndCurrentRowEditing();
            return !IsCurrentRowEditing;
        }

        /// <summary>
        /// The pending editor value is posted first, so EndCurrentEdit works with the value the
        /// user typed.
        /// </summary>
        protected internal void EndCurrentRowEditing()
        {
            PostEditor();
            EndCurrentEdit();
        }

        /// <summary>
        /// Undoes everything StartCurrentRowEditing and the error handlers set: unlocks focus,
        /// clears column errors and flags, empties the editable set, and restores the focused-row
        /// highlight and layout reset.
        /// </summary>
        protected void ClearCurrentRowEditingInfo()
        {
            UnlockControl();
            ClearColumnErrors();
            validNodeData = false;
            isInvalidRow = false;
            AllowShowEditor = false;
            IsCurrentRowEditing = false;
            StartedSerialOperation = false;
            updateEditColumnInfos.Clear();
            OptionsSelection.EnableAppearanceFocusedRow = true;
            OptionsBehavior.AllowResetLayout = true;
        }

        /// <summary>
        /// Given to ListFocusManager; returns true only when the edit ended and the row is not
        /// marked invalid.
        /// </summary>
        protected bool ValidateCurrentItem()
        {
            PostEditor();
            EndCurrentEdit();
            return (!IsCurrentRowEditing) && (!IsInvalidRow);
        }

        /// <summary>
        /// During a row edit the base result is checked again through RaiseValidateItem. When
        /// e.Value is null, the active editor's value is used, or the node's cell value when no
        /// editor is active. The original validity is kept in b for InvalidColumnValue. The error
        /// text from the check always replaces e.ErrorText, even on success. Example: base valid,
        /// check invalid, so e.Valid becomes false and InvalidColumnValue is raised with b true.
        /// </summary>
        protected override void RaiseValidatingEditor(BaseContainerValidateEditorEventArgs e)
        {
            base.RaiseValidatingEditor(e);
            if (IsCurrentRowEditing)
            {
                var b = e.Valid;
                var value = e.Value ?? (ActiveEditor == null ? FocusedNode.GetValue(FocusedColumn) : ActiveEditor.EditValue);
                var args = new ValidateListColumnValueEventArgs(FocusedNode, FocusedColumn as IListColumn, value, EditorHelper.GetEditor(GetColumnEdit(FocusedColumn)), false);
                RaiseValidateItem(args);
                e.Valid = e.Valid && args.Valid;
                e.ErrorText = args.ErrorText;
                if (!e.Valid)
                {
                    RaiseInvalidColumnValue(new InvalidColumnValueEventArgs(args, b, this));
                }
            }
        }

        protected override void RaiseValidateNode(ValidateNodeEventArgs e)
        {
            // A modified editor is posted first, so node validation sees its latest value.
            if (ActiveEditor != null && ActiveEditor.IsModified)
            {
                PostEditor();
            }
            base.RaiseValidateNode(e);
            // When the row fails and the focused column shows no error, focus moves to the first
            // editable column that has one, so the user sees the cause.
            if (!e.Valid)
            {
                if (string.IsNullOrEmpty(GetColumnError(FocusedColumn)))
                {
                    DoMoveFirstEditableColumnWithErrorText();
                }
            }
            // The update lock and disabled acceptance each force failure; ValidatingItem handlers
            // are asked only when the row is still valid, and a cancel makes it invalid.
            if (e.Valid && isUpdateEditorLocked)
            {
                e.Valid = false;
            }
            if (e.Valid && DisableAcceptRow)
            {
                e.Valid = false;
            }
            if (e.Valid)
            {
                var args = new ValidatingEditInPlaceListEventArgs(GetData(e.Node));
                RaiseValidatingItem(args);
                e.Valid = !args.Cancel;
            }
        }

        /// <summary>
        /// Requires a non-null column with AllowEdit that is in the current editable set; outside
        /// an edit the set is empty, so no column counts.
        /// </summary>
        protected internal bool IsColumnEditable(TreeListColumn column)
        {
            return column != null && column.OptionsColumn.AllowEdit && updateEditColumnInfos.Contains(column);
        }

        /// <summary>
        /// A positive direction searches to the right of the focused column, zero or negative to
        /// the left, taking the nearest match. If nothing is found or no column is focused, it
        /// wraps to the first (or last) editable visible column, and it does nothing when none is
        /// editable. Example: the only editable column is focused and direction is 1, so nothing
        /// lies to the right and it wraps back to the same column, reopening its editor.
        /// </summary>
        protected internal void DoMoveEditableColumn(int direction)
        {
            if (FocusedColumn != null)
            {
                if (direction > 0)
                {
                    foreach (var column in VisibleColumns)
                    {
                        if (column.VisibleIndex > FocusedColumn.VisibleIndex && IsColumnEditable(column))
                        {
                            FocusedColumn = column;
                            ShowEditor();
                            return;
                        }
                    }
                }
                else
                {
                    for (var i = VisibleColumns.Count - 1; i >= 0; i--)
                    {
                        var column = VisibleColumns[i];
                        if (column.VisibleIndex < FocusedColumn.VisibleIndex && IsColumnEditable(column))
                        {
                            FocusedColumn = column;
                            ShowEditor();
                            return;
                        }
                    }
                }
            }
            if (direction > 0)
            {
                foreach (var column in VisibleColumns)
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
                for (var i = VisibleColumns.Count - 1; i >= 0; i--)
                {
                    var column = VisibleColumns[i];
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
        /// Leaves focus unchanged when no editable column has an error.
        /// </summary>
        protected internal void DoMoveFirstEditableColumnWithErrorText()
        {
            foreach (var column in VisibleColumns)
            {
                if (IsColumnEditable(column) && (!string.IsNullOrEmpty(GetColumnError(column))))
                {
                    FocusedColumn = column;
                    ShowEditor();
                    return;
                }
            }
        }

        /// <summary>
        /// Ignores editability; StartCurrentRowEditing then moves on when this column is not
        /// editable.
        /// </summary>
        protected internal void DoMoveFirstColumn()
        {
            if (VisibleColumns.Count > 0)
            {
                FocusedColumn = VisibleColumns[0];
            }
        }

        protected internal bool KeepEditor
        {
            get { return keepEditor; }
            set { keepEditor = value; }
        }

        protected internal bool DisableAcceptRow
        {
            get { return disableAcceptRow; }
            set { disableAcceptRow = value; }
        }

        /// <summary>
        /// Key processing is turned off for the whole time a row is in edit.
        /// </summary>
        protected override bool ProcessKeyEnabled
        {
            get
            {
                return !IsCurrentRowEditing;
            }
        }

        /// <summary>
        /// Leaving the control ends an unlocked row edit before the base leave handling runs.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            if (IsCurrentRowEditing && !isUpdateEditorLocked)
            {
                EndCurrentRowEditing();
            }
            base.OnLeave(e);
        }

        /// <summary>
        /// Every value set through this path raises DataChanged, but does not mark the control
        /// dirty.
        /// </summary>
        protected internal override void SetNodeValueCore(TreeListNode node, object columnId, object value)
        {
            base.SetNodeValueCore(node, columnId, value);
            RaiseDataChanged();
        }

        /// <summary>
        /// While the focused row is in edit, its cells outside the editable set get the read-only
        /// cell format applied over the base style.
        /// </summary>
        protected override DevExpress.Utils.AppearanceObject RaiseGetCustomNodeCellStyle(GetCustomNodeCellStyleEventArgs e)
        {
            var style = base.RaiseGetCustomNodeCellStyle(e);
            if (e.Node == FocusedNode && IsCurrentRowEditing)
            {
                if (!updateEditColumnInfos.Contains(e.Column as OpTreeListColumn))
                {
                    var newFormat = ListRowStyle.ReadOnlyCell;
                    newFormat.Apply(style);
                }
            }
            return style;
        }

        /// <summary>
        /// A changed cell marks the control dirty and the row data as changed, so later node errors
        /// are reported, and then raises DataChanged.
        /// </summary>
        protected override void RaiseCellValueChanged(CellValueChangedEventArgs e)
        {
            base.RaiseCellValueChanged(e);
            validNodeData = true;
            isDirty = true;
            RaiseDataChanged();
        }

        protected override void RaiseFocusedNodeChanged(TreeListNode oldNode, TreeListNode newNode)
        {
            // Changing the focused node ends an unlocked row edit before the base handlers run.
            if (IsCurrentRowEditing && !isUpdateEditorLocked)
            {
                EndCurrentRowEditing();
            }
            base.RaiseFocusedNodeChanged(oldNode, newNode);
        }

        /// <summary>
        /// The manager is created once with ValidateCurrentItem and reused for later locks.
        /// </summary>
        protected internal void LockControl()
        {
            if (listFocusManager == null)
            {
                listFocusManager = new ListFocusManager(this, ValidateCurrentItem);
            }
            listFocusManager.LockFocuseMove();
        }

        /// <summary>
        /// Does nothing when focus was never locked.
        /// </summary>
        protected internal void UnlockControl()
        {
            if (listFocusManager != null)
            {
                listFocusManager.UnockFocuseMove();
            }
        }

        /// <summary>
        /// The Raise* helpers look up the handler by its key and do nothing when nobody subscribed.
        /// </summary>
        protected internal void RaiseItemSaved(object item)
        {
            var handler = (EventHandler<EditInPlaceListEventArgs>)Events[EventItemSaved];
            if (handler != null)
            {
                handler(this, new EditInPlaceListEventArgs(item));
            }
        }

        protected internal void RaiseValidatingItem(ValidatingEditInPlaceListEventArgs args)
        {
            var handler = (EventHandler<ValidatingEditInPlaceListEventArgs>)Events[EventValidatingItem];
            if (handler != null)
            {
                handler(this, args);
            }
        }

        protected internal void RaiseItemCancelled(object item)
        {
            var handler = (EventHandler<EditInPlaceListEventArgs>)Events[EventItemCancelled];
            if (handler != null)
            {
                handler(this, new EditInPlaceListEventArgs(item));
            }
        }

        protected internal void RaiseDataChanged()
        {
            var handler = (System.EventHandler)Events[EventDataChanged];
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected void RaiseCellEditing(TreeListCellEditingEventArgs e)
        {
            var handler = (EventHandler<TreeListCellEditingEventArgs>)Events[EventCellEditing];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// The focus manager exists only if focus was ever locked, so it is disposed only when not
        /// null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                listFocusManager.DisposeIfNotNull();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Explicit implementation that selects this control through the base Select.
        /// </summary>
        void IListControl.Select()
        {
            base.Select();
        }
    }
}
