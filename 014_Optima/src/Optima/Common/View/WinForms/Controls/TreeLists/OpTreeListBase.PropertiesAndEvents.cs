/*
 * Adapts a DevExpress TreeList to the application's list and editing interfaces. It maps nodes and
 * columns to the plain objects those interfaces use, runs an incremental text search across rows
 * and columns, and declares the control's events and typed option properties. The search keeps the
 * last match in PainterHelper between calls, and a repeated call starts from that match, so each
 * call moves to the next hit. Every event stores its handlers in the component's Events list under
 * a key field, and whatever raises an event must read the same key. Print and export hooks change
 * row heights and expect to be called in before/after pairs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Contracts2;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using MailSerialSending;
using Optima.Common.Helpers;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists.Options;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using ParentVisibility;
using IMailSerialSendingView = MailSerialSending.IMailSerialSendingView;
using OpTreeListOptionsBehaviorBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsBehaviorBase;
using OpTreeListOptionsMenuBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsMenuBase;
using OpTreeListOptionsSelectionBase = Priteno.Common.View.WinForms.Controls.TreeLists.Options.OpTreeListOptionsSelectionBase;
namespace Optima.Common.View.WinForms.Controls.TreeLists
{
    public abstract partial class OpTreeListBase : TreeList, IPersistDefaultSettings, ISettingVersionDependent, IGlobalResourceBackgroundImage, ITreeListControl, IListControl, IReadOnlySupport, ILayoutResetableView, IInitialableView, IEnterSensitiveControl, IApplyGlobalSettings, IEditableDataViewer, ICustomizableListControl, IColumnChoice, IRefreshableDataControl, IManagedByRollableControl, IDataViewer, ISuspendUpdate, IEscapeSensitiveControl, ILockable, ICustomMenuItemsControl, IExtendedPrintableControl, IPrintable, IBasePrintable, IExtendedExportableComponent, IExportableComponent, ISearchSupportListControl, ICaptureKeyControl, IParentVisibilityListener, IChangeableDisplayMode, IMailSerialSendingView, ICustomizableUnboundListControl, IOriginalCollectionDataControl, ICustomizableUnboundListViewer, ITreeNodeDragDropControl
    {
        /// <summary>
        /// Finds the node whose data record equals the given row by testing each node with Equals,
        /// then steps to the previous visible node. It returns null when the row is not found or
        /// when it is the first visible row.
        /// </summary>
        object ICustomizableUnboundListViewer.GetPrevVisibleRow(object row)
        {
            var node = FindNode(n => Equals(GetDataRecordByNode(n), row));
            var prevNode = node?.PrevVisibleNode;
            return prevNode == null ? null : GetDataRecordByNode(prevNode);
        }
        /// <summary>
        /// Works like GetPrevVisibleRow but moves forward. It returns null when the row is missing
        /// or is the last visible row.
        /// </summary>
        object ICustomizableUnboundListViewer.GetNextVisibleRow(object row)
        {
            var node = FindNode(n => Equals(GetDataRecordByNode(n), row));
            var nextNode = node?.NextVisibleNode;
            return nextNode == null ? null : GetDataRecordByNode(nextNode);
        }
        /// <summary>
        /// Builds one name per column, in column order, only in client unbound mode; in any other
        /// mode the list is empty. Spaces in captions become underscores. A data column with an
        /// empty caption gets a generated name. User columns give an empty string so that list
        /// positions still line up with Columns. Example: captions "Net Value", "" and a user
        /// column give "Net_Value", "UnboundColumn1" and "".
        /// </summary>
        public IList<string> GetUnboundDataColumnNames()
        {
            List<string> result = new List<string>();
            if (IsClientUnboundMode)
            {
                // Counts only generated names, so a second caption-less column becomes
                // UnboundColumn2 whatever its position.
                int i = 1;
                foreach (OpTreeListColumn column in Columns)
                {
                    if (!column.IsUserColumn)
                    {
                        string name = column.Caption.Replace(' ', '_');
                        if (string.IsNullOrEmpty(name))
                        {
                            name = "UnboundColumn" + (i++);
                        }
                        result.Add(name);
                    }
                    else
                    {
                        // This placeholder keeps index i of the result matching column i.
                        result.Add(string.Empty);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Only user columns are touched. When unbound customization is off, each one goes back to
        /// Object and loses its "type set" flag. When it is on, only columns without an explicitly
        /// set type switch to Bound, and explicitly chosen types stay as they are.
        /// </summary>
        void ICustomizableUnboundListViewer.UpdateUserColumnsUnboundTypes(bool canCustomizeUnbound)
        {
            foreach (TreeListColumn column in Columns)
            {
                OpTreeListColumn opColumn = column as OpTreeListColumn;
                if (opColumn != null && opColumn.IsUserColumn)
                {
                    if (!canCustomizeUnbound)
                    {
                        opColumn.UnboundType = UnboundColumnType.Object;
                        opColumn.UnboundTypeSet = false;
                    }
                    else if (!opColumn.UnboundTypeSet)
                    {
                        opColumn.UnboundType = UnboundColumnType.Bound;
                    }
                }
            }
        }
        /// <summary>
        /// At runtime the stored flag is combined with CanProcessEnterKey. In design mode the raw
        /// flag is returned, so the designer sees and serializes the stored value and not the
        /// current runtime state.
        /// </summary>
        [DefaultValue(true), Category("Behavior"), Description("Czy wci\u015bni\u0119cie klawisza ENTER ma by\u0107 zawsze przekazywane do kontrolki")]
        public bool EnterProcess
        {
            get
            {
                if (!DesignModeCheck.DesignMode)
                    return this.enterProcessEnabled && CanProcessEnterKey;
                else
                    return this.enterProcessEnabled;
            }
            set { this.enterProcessEnabled = value; }
        }
        [Category("Behavior"), Description("Czy wci\u015bni\u0119cie klawisza ESC ma by\u0107 zawsze przekazywane do kontrolki"), DefaultValue(false)]
        public virtual bool EscProcess { get => escProcessEnabled; set => escProcessEnabled = value; }
        /// <summary>
        /// Handlers are stored under nodeChangedKey, and OnReadOnlyChanged reads that same key to
        /// raise the event.
        /// </summary>
        [Category("Behavior"), Description("Tryb tylko do odczytu został zmieniony.")]
        public event EventHandler ReadOnlyChanged
        {
            add { Events.AddHandler(nodeChangedKey, value); }
            remove { Events.RemoveHandler(nodeChangedKey, value); }
        }
        /// <summary>
        /// Raises ReadOnlyChanged with this control as sender, and only if at least one handler is
        /// attached.
        /// </summary>
        protected void OnReadOnlyChanged(System.EventArgs e)
        {
            EventHandler handler = Events[nodeChangedKey] as EventHandler;
            if (handler != null) handler(this, e);
        }
        /// <summary>
        /// The value is kept in the isPrinting field. The setter raises ReadOnlyChanged only when
        /// the value actually changes, so assigning the current value does nothing.
        /// </summary>
        [Category("Properties"), Description("Tryb tylko do odczytu."), DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return isPrinting;
            }
            set
            {
                if (ReadOnly != value)
                {
                    isPrinting = value;
                    OnReadOnlyChanged(System.EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Hands the whole control to the initializer. The initializer must not be null.
        /// </summary>
        public void Init(IInitializer initializer)
        {
            initializer.Init(this);
        }
        /// <summary>
        /// Global view settings have no effect on this control.
        /// </summary>
        public void ApplyGlobalSettings(GlobalSettings globalViewSettings)
        {
        }
        /// <summary>
        /// Handlers are stored under serialNumberKey. Code that raises validation must read the
        /// same key.
        /// </summary>
        public event EventHandler<ValidateListColumnValueEventArgs> ValidateColumnValue
        {
            add { Events.AddHandler(serialNumberKey, value); }
            remove { Events.RemoveHandler(serialNumberKey, value); }
        }
        event EventHandler<InvalidColumnValueEventArgs> IEditableDataViewer.InvalidColumnValue
        {
            add { Events.AddHandler(invalidColumnValueKey, value); }
            remove { Events.RemoveHandler(invalidColumnValueKey, value); }
        }
        /// <summary>
        /// Always reports that the current row is not locked for editing, and ignores any
        /// assignment.
        /// </summary>
        bool IEditableDataViewer.IsLockedCurrentRowEditning
        {
            get { return false; }
            set { }
        }
        /// <summary>
        /// The getter returns the focused node. The setter accepts only OpTreeListNode and ignores
        /// any other value, including null, so focus cannot be cleared through this property.
        /// </summary>
        object IEditableDataViewer.FocusedItem
        {
            get
            {
                return FocusedNode;
            }
            set
            {
                if (value is OpTreeListNode)
                {
                    FocusedNode = (OpTreeListNode)value;
                }
            }
        }
        /// <summary>
        /// The getter returns null when the focused column is not an OpTreeListColumn. The setter
        /// ignores values of any other type.
        /// </summary>
        IListColumn IEditableDataViewer.FocusedColumn
        {
            get
            {
                return FocusedColumn as OpTreeListColumn;
            }
            set
            {
                if (value is OpTreeListColumn)
                {
                    FocusedColumn = (OpTreeListColumn)value;
                }
            }
        }
        /// <summary>
        /// Maps a node to the data record behind it. Anything that is not an OpTreeListNode gives
        /// null.
        /// </summary>
        object IEditableDataViewer.GetDataSourceItem(object item)
        {
            if (item is OpTreeListNode)
            {
                return GetDataRecordByNode((OpTreeListNode)item);
            }
            return null;
        }
        /// <summary>
        /// Returns null both for a node/column type mismatch and for a real null cell value, so the
        /// caller cannot tell these two cases apart.
        /// </summary>
        object IEditableDataViewer.GetCellValue(object item, IListColumn column)
        {
            var node = item as OpTreeListNode;
            var opColumn = column as OpTreeListColumn;
            if (node != null && opColumn != null)
            {
                return node.GetValue(opColumn);
            }
            return null;
        }
        /// <summary>
        /// Reads by field name, so it also works for fields that have no column of their own.
        /// </summary>
        object IEditableDataViewer.GetCellValue(object item, string fieldName)
        {
            var node = item as OpTreeListNode;
            if (node != null)
            {
                return node.GetValue(fieldName);
            }
            return null;
        }
        /// <summary>
        /// Does nothing when the item or column is of an unexpected type, and gives no signal that
        /// the write was skipped.
        /// </summary>
        void IEditableDataViewer.SetCellValue(object item, IListColumn column, object value)
        {
            var node = item as OpTreeListNode;
            var opColumn = column as OpTreeListColumn;
            if (node != null && opColumn != null)
            {
                node.SetValue(opColumn, value);
            }
        }
        /// <summary>
        /// Only OpTreeListColumn columns can have an error. Any other column reports null.
        /// </summary>
        string IEditableDataViewer.GetColumnError(IListColumn column)
        {
            if (column is OpTreeListColumn)
            {
                return GetColumnError((OpTreeListColumn)column);
            }
            return null;
        }
        /// <summary>
        /// Errors set on columns of other types are dropped without notice.
        /// </summary>
        void IEditableDataViewer.SetColumnError(IListColumn column, string errorText)
        {
            if (column is OpTreeListColumn)
            {
                SetColumnError((OpTreeListColumn)column, errorText);
            }
        }
        /// <summary>
        /// Returns null when the tree's data list does not implement IList.
        /// </summary>
        System.Collections.IList IEditableDataViewer.ListSource => Data.DataList as System.Collections.IList;
        /// <summary>
        /// Returns the focused node's position among visible rows, not its index in the data
        /// source.
        /// </summary>
        int IEditableDataViewer.FocusedItemIndex
        {
            get
            {
                return GetVisibleIndexByNode(FocusedNode);
            }
        }
        /// <summary>
        /// Reads straight from the data layer by data-source index. The field name is first
        /// resolved to a column handle, and no node is involved.
        /// </summary>
        object IEditableDataViewer.GetDataSourceColumnValue(int dataSourceIndex, string fieldName)
        {
            return Data.GetValue(dataSourceIndex, Data.GetColumnHandleByFieldName(fieldName));
        }
        /// <summary>
        /// Same as the two-argument overload, but also passes the error type for the icon.
        /// </summary>
        void IEditableDataViewer.SetColumnError(IListColumn column, string errorText, ErrorType errorType)
        {
            if (column is OpTreeListColumn)
            {
                SetColumnError((OpTreeListColumn)column, errorText, errorType);
            }
        }
        /// <summary>
        /// Marks the focused node's data as modified by writing the base TreeList's private
        /// isFocusedNodeDataModified field through reflection. This only works while the base class
        /// has a field with that exact name.
        /// </summary>
        void IEditableDataViewer.SetFocusedItemModified()
        {
            ReflectionHelper.SetField(typeof(TreeList), this, "isFocusedNodeDataModified", true);
        }
        /// <summary>
        /// Opens the in-place editor on the focused cell.
        /// </summary>
        void IEditableDataViewer.StartEditing()
        {
            ShowEditor();
        }
        /// <summary>
        /// The item, column and refreshEditor arguments are ignored, and the whole control is
        /// repainted.
        /// </summary>
        void IEditableDataViewer.Refresh(object item, IListColumn column, bool refreshEditor)
        {
            this.Refresh();
        }
        [Category("Behavior"), Description("Odpalane wtedy, gdy TreeList ma zosta\u0107 po raz pierwszy pokazany i \u0142aduje dane")]
        public event EventHandler LoadData
        {
            add { Events.AddHandler(dataBoundKey, value); }
            remove { Events.RemoveHandler(dataBoundKey, value); }
        }
        /// <summary>
        /// Raised after a node is created so that subscribers can choose its image index.
        /// </summary>
        [Category("Appearance"), Description("Ustawienie ImageIndex dla node'a, odpalane po utworzeniu node'a")]
        public event EventHandler<TreeListNodeImageEventArgs> SetNodeImageIndex
        {
            add { Events.AddHandler(customizationChangedKey, value); }
            remove { Events.RemoveHandler(customizationChangedKey, value); }
        }
        [Category("Appearance"), Description("Ustawienie czy checkBox dla noda ma by\u0107 widoczny")]
        public event EventHandler<TreeListNodeCheckBoxEventArgs> CustomShowNodeCheckBox
        {
            add { Events.AddHandler(customShowNodeCheckBoxKey, value); }
            remove { Events.RemoveHandler(customShowNodeCheckBoxKey, value); }
        }
        [Category("Appearance"), Description("Pobranie specjalnego stylu dla node'a")]
        public event EventHandler<NodeStyleEventArgs> NodeStyle
        {
            add { Events.AddHandler(editingStartedKey, value); }
            remove { Events.RemoveHandler(editingStartedKey, value); }
        }
        /// <summary>
        /// Moving the focused column through this interface has no effect.
        /// </summary>
        void IEditableDataViewer.MoveFocusedColumn(int direction)
        {
        }
        /// <summary>
        /// Drawing is suspended before the export preparation changes row heights, so the screen
        /// never shows the temporary heights. Every call must be followed by OnAfterPrint, which
        /// resumes drawing.
        /// </summary>
        public virtual void OnBeforePrint()
        {
            drawingSuspender.Suspend(this);
            this.OnBeforeExport();
        }
        /// <summary>
        /// Reverses OnBeforePrint in the opposite order: row heights are restored first and drawing
        /// is resumed last.
        /// </summary>
        public virtual void OnAfterPrint()
        {
            this.OnAfterExport();
            drawingSuspender.Resume(this);
        }
        /// <summary>
        /// Adjusts row heights so that images fit in the export. OnAfterExport must follow to
        /// restore the heights.
        /// </summary>
        public virtual void OnBeforeExport()
        {
            AdjustRowHeightForImages();
        }
        public virtual void OnAfterExport()
        {
            RestoreRowHeight();
        }
        /// <summary>
        /// Runs an incremental search. It returns with the highlight cleared in server mode, on an
        /// empty tree or for empty text. Otherwise it checks the rest of the current row first,
        /// then the following nodes, wrapping from the last node to the first root. The hit becomes
        /// the focused cell, and PainterHelper keeps the matched text, node and column for
        /// highlighting and for the next call.
        /// </summary>
        public void SearchText(string text)
        {
            if (ServerMode || IsEmpty || string.IsNullOrEmpty(text))
            {
                PainterHelper.MatchedString = string.Empty;
                PainterHelper.MatchedNode = null;
                PainterHelper.MatchedColumn = null;
                return;
            }
            // With no focused node the search starts at the first root node. The IsEmpty check
            // above guarantees that Nodes[0] exists.
            TreeListNode node = FocusedNode ?? Nodes[0];
            bool searchMatched = false;
            var helper = new StringHelper();
            string pattern = helper.ParsePattern(text);
            string matchedString = string.Empty;
            TreeListColumn matchedColumn = null;
            // When the focused column already holds the previous match, scanning starts one column
            // further on, so that repeated calls move on. Example: a match at visible index 2
            // makes the next scan of this row start at 3.
            int beginVisibleIndex = FocusedColumn == null ? 0 : FocusedColumn.VisibleIndex;
            if (FocusedColumn != null && FocusedColumn == PainterHelper.MatchedColumn)
            {
                beginVisibleIndex++;
            }
            for (int columnIndex = beginVisibleIndex; columnIndex < VisibleColumns.Count; columnIndex++)
            {
                TreeListColumn column = VisibleColumns[columnIndex];
                string displayText = node.GetDisplayText(column);
                // On success, Search returns the matched part of the display text through
                // matchedString, which the painter then highlights.
                if (helper.Search(displayText, pattern, out matchedString))
                {
                    searchMatched = true;
                    matchedColumn = column;
                    break;
                }
            }
            if (searchMatched)
            {
                // If the match is already the focused cell, setting focus would not repaint it, so
                // the cell is invalidated to show the new highlight.
                if (FocusedColumn == matchedColumn && FocusedNode == node)
                    InvalidateCell(FocusedNode, FocusedColumn);
                else
                {
                    FocusedNode = node;
                    FocusedColumn = matchedColumn;
                }
                PainterHelper.MatchedString = matchedString;
                PainterHelper.MatchedNode = node;
                PainterHelper.MatchedColumn = matchedColumn;
            }
            else // Szukamy na kolejnych
            {
                // Walks node by node from the start node and wraps to Nodes[0] at the end. It
                // stops when it comes back to the start node. Example: with nodes A, B, C and
                // focus on B, it checks C, then A, then all columns of B, including those before
                // the focused column, and then ends.
                TreeListNode n = node;
                do
                {
                    n = GetNextNode(n);
                    if (n == null) // Przechodzimy na pocz\u0105tek listy
                    {
                        n = Nodes[0];
                    }
                    // Every following node is scanned from its first visible column.
                    for (int columnIndex = 0; columnIndex < VisibleColumns.Count; columnIndex++)
                    {
                        TreeListColumn column = VisibleColumns[columnIndex];
                        string displayText = n.GetDisplayText(column);
                        if (helper.Search(displayText, pattern, out matchedString))
                        {
                            searchMatched = true;
                            matchedColumn = column;
                            break;
                        }
                    }
                    if (searchMatched)
                    {
                        if (FocusedColumn == matchedColumn && FocusedNode == n)
                            InvalidateCell(FocusedNode, FocusedColumn);
                        else
                        {
                            FocusedNode = n;
                            FocusedColumn = matchedColumn;
                        }
                        PainterHelper.MatchedString = matchedString;
                        PainterHelper.MatchedNode = n;
                        PainterHelper.MatchedColumn = matchedColumn;
                        return;
                    }
                } while (node != n);
                // The loop went all the way around without a hit, so the highlight state is
                // cleared.
                PainterHelper.MatchedString = string.Empty;
                PainterHelper.MatchedNode = null;
                PainterHelper.MatchedColumn = null;
            }
        }
        /// <summary>
        /// Subscribers can set Cancel on the CancelEventArgs to stop the layout reset. Handlers are
        /// stored under editingFinishedKey.
        /// </summary>
        [Category("Behavior"), Description("Pozwala zablokowa\u0107 resetowanie layoutu")]
        public event CancelEventHandler LayoutResetting
        {
            add { Events.AddHandler(editingFinishedKey, value); }
            remove { Events.RemoveHandler(editingFinishedKey, value); }
        }
        [Category("Behavior"), Description("Odpalane po zresetowaniu layoutu")]
        public event EventHandler LayoutReset
        {
            add { Events.AddHandler(layoutResetKey, value); }
            remove { Events.RemoveHandler(layoutResetKey, value); }
        }
        [Category("Behavior"), Description("Odpalane przed zapisem domy\u015blnego layoutu")]
        public event EventHandler BeforeSaveDefaultLayout
        {
            add { Events.AddHandler(beforeSaveDefaultLayoutKey, value); }
            remove { Events.RemoveHandler(beforeSaveDefaultLayoutKey, value); }
        }
        /// <summary>
        /// Handlers are stored under checkBoxSelectionChangedKey.
        /// </summary>
        [Category("Behavior"), Description("Pozwala zablokowa\u0107 resetowanie layoutu")]
        public event EventHandler CheckBoxSelectionChanged
        {
            add { Events.AddHandler(checkBoxSelectionChangedKey, value); }
            remove { Events.RemoveHandler(checkBoxSelectionChangedKey, value); }
        }

        /// <summary>
        /// Subscribers can set Cancel to stop node filtering.
        /// </summary>
        [Category("Behavior"), Description("Pozwala zablokowa\u0107 filtrowanie nodów")]
        public event CancelEventHandler BeforeFilterNodes
        {
            add { Events.AddHandler(beforeFilterNodesKey, value); }
            remove { Events.RemoveHandler(beforeFilterNodesKey, value); }
        }

        [Category("Behavior")]
        public event EventHandler AfterFilterNodes
        {
            add { Events.AddHandler(afterFilterNodesKey, value); }
            remove { Events.RemoveHandler(afterFilterNodesKey, value); }
        }
        /// <summary>
        /// Each Options property returns the base options object cast to its Op-specific type. The
        /// as-cast gives null if the base holds an options object of another type. The
        /// serialization attributes keep the options' content included in designer code and in
        /// saved layouts.
        /// </summary>
        [Category("Options"), Description("Provides access to tree list's behavior options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsBehaviorBase OptionsBehavior { get => base.OptionsBehavior as OpTreeListOptionsBehaviorBase; }
        [DevExpress.XtraEditors.DXCategory("Options"), Description("Provides access to tree list's clipboard options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsClipboardBase OptionsClipboard { get => base.OptionsClipboard as OpTreeListOptionsClipboardBase; }
        [Category("Options"), Description("Provides access to tree list's customization options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsCustomizationBase OptionsCustomization { get => base.OptionsCustomization as OpTreeListOptionsCustomizationBase; }
        [Category("Options"), Description("Provides access to tree list's drag and drop options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsDragAndDropBase OptionsDragAndDrop { get => base.OptionsDragAndDrop as OpTreeListOptionsDragAndDropBase; }
        [Category("Options"), Description("Provides access to tree list's filter options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsFilterBase OptionsFilter { get => base.OptionsFilter as OpTreeListOptionsFilterBase; }
        [Category("Options"), Description("Provides access to tree list's find options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsFindBase OptionsFind { get => base.OptionsFind as OpTreeListOptionsFindBase; }
        [Category("Options"), Description("Provides access to tree list's layout options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsLayoutBase OptionsLayout { get => base.OptionsLayout as OpTreeListOptionsLayoutBase; }
        [Category("Options"), Description("Provides access to tree list's menu options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsMenuBase OptionsMenu { get => base.OptionsMenu as OpTreeListOptionsMenuBase; }
        [Category("Options"), Description("Provides access to tree list's navigation options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsNavigationBase OptionsNavigation { get => base.OptionsNavigation as OpTreeListOptionsNavigationBase; }
        [Category("Options"), Description("Provides access to tree list's print options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsPrintBase OptionsPrint { get => base.OptionsPrint as OpTreeListOptionsPrintBase; }
        [Category("Options"), Description("Provides access to tree list's selection options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsSelectionBase OptionsSelection { get => base.OptionsSelection as OpTreeListOptionsSelectionBase; }
        [Category("Options"), Description("Provides access to tree list's view options."), DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Content, DevExpress.Utils.Serializing.XtraSerializationFlags.DefaultValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpTreeListOptionsViewBase OptionsView { get => base.OptionsView as OpTreeListOptionsViewBase; }
        /// <summary>
        /// Returns null if the base view info is not an OpTreeListBaseViewInfo.
        /// </summary>
        [Browsable(false)]
        public OpTreeListBaseViewInfo ViewInfo
        {
            get
            {
                return base.ViewInfo as OpTreeListBaseViewInfo;
            }
        }
        /// <summary>
        /// Hides the base property only to declare its own designer default; the value is still
        /// kept in the base TreeList.
        /// </summary>
        [DefaultValue(ShowButtonModeEnum.ShowOnlyInEditor), Category("Appearance"), Description("Gets or sets a value specifying editor button display mode.")]
        public new ShowButtonModeEnum ShowButtonMode
        {
            get { return base.ShowButtonMode; }
            set { base.ShowButtonMode = value; }
        }
        /// <summary>
        /// Only a plain stored string, used at design time to suggest field names.
        /// </summary>
        [DefaultValue(""), Category("Data"), Description("Nazwa typu providera danych. Umo\u017cliwia podpowiadanie p\u00f3l w designerze")]
        public string DataProviderTypeName
        {
            get
            {
                return dataProviderTypeName;
            }
            set
            {
                dataProviderTypeName = value;
            }
        }

        [DefaultValue(true), Description("Okre\u015bla, czy przy przywracaniu layoutu dodawa\u0107 kolumny istniej\u0105ce w TreeLi\u015bcie, ale nieistniej\u0105ce w layoucie")]
        public bool AddNewColumns
        {
            get
            {
                return addNewColumnsEnabled;
            }
            set
            {
                addNewColumnsEnabled = value;
            }
        }

        /// <summary>
        /// The value is kept in the isFocusTracking field. The DefaultValue attribute only guides
        /// the designer and does not set the initial value.
        /// </summary>
        [DefaultValue(true), Description("Okre\u015bla, czy przy przywracaniu layoutu pomija\u0107 kolumny istniej\u0105ce w layoucie, ale nieistniej\u0105ce w TreeLi\u015bcie")]
        public bool RemoveOldColumns
        {
            get
            {
                return isFocusTracking;
            }
            set
            {
                isFocusTracking = value;
            }
        }

        /// <summary>
        /// Always false here, and any assignment is ignored. Server-mode trees must override it,
        /// and SearchText turns itself off when it is true.
        /// </summary>
        [Browsable(false), Description("Czy drzewo dzia\u0142a w trybie serwerowym, kolejne ga\u0142\u0119zie s\u0105 do\u0142adowywane dopiero kiedy s\u0105 rozwijane"), Category("Data"), RefreshProperties(RefreshProperties.Repaint), DefaultValue(false)]
        public virtual bool ServerMode { get => false; set { } }

        /// <summary>
        /// Must be set for a tree bound to a standard data provider so that column customization
        /// works.
        /// </summary>
        [DefaultValue(false), Category("Data"), Description("Czy drzewo dzia\u0142a w trybie klienckim zbindowanym do standardowego DataProvidera. Ustawienie tej w\u0142a\u015bciwo\u015bci jest w tej sytuacji niezb\u0119dne do poprawnego dzia\u0142ania personalizacji kolumn.")]
        public bool ClientBoundMode { get => clientBoundModeEnabled; set => clientBoundModeEnabled = value; }

        /// <summary>
        /// The value is kept in the isOptionsApplied field. The DefaultValue attribute does not set
        /// its initial value.
        /// </summary>
        [DefaultValue(true)]
        public bool RememberExpandedNodes { get => isOptionsApplied; set => isOptionsApplied = value; }

        /// <summary>
        /// The menu item is read through GetSelectItemMenuItem on every access. It is hidden from
        /// the designer and not serialized.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public DXMenuItem SelectItemMenuItem
        {
            get
            {
                return this.GetSelectItemMenuItem();
            }
        }
        /// <summary>
        /// Read through GetAddNewItemMenuItem on every access.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public DXMenuItem AddNewItemMenuItem
        {
            get { return GetAddNewItemMenuItem(); }
        }
        /// <summary>
        /// Read through GetAddSerialMenuItem on every access. Unlike the two properties above, it
        /// carries only Browsable(false).
        /// </summary>
        [Browsable(false)]
        public DXMenuItem AddSerialMenuItem
        {
            get { return GetAddSerialMenuItem(); }
        }
    }
}
