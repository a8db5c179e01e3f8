// Stands in for the DevExpress.XtraTreeList events: their arguments, delegates and the TreeList's Raise methods.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; }
        public bool CanFocus { get; set; } = true;
    }
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    public class BeforeExpandEventArgs : NodeEventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node) : base(node) { }
        public bool CanExpand { get; set; } = true;
    }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node) { }
        public bool CanCollapse { get; set; } = true;
    }
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);

    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node) { PrevState = prevState; State = state; }
        public CheckState PrevState { get; }
        public CheckState State { get; set; }
        public bool CanCheck { get; set; } = true;
    }
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; }
        public TreeListColumn Column { get; }
        public object Value { get; }
        public object OldValue { get; set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public enum NodeChangeTypeEnum { Add, Remove, Expanded, CheckedState, CheckStateChange, AdvancedCheckStateChange, SelectedChange, Values, ImageIndex, SelectImageIndex, StateImageIndex, Tag, HasChildren, Visible, User1, User2, User3 }

    public class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType) : base(node) { ChangeType = changeType; }
        public NodeChangeTypeEnum ChangeType { get; }
    }
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);

    public class CompareNodeValuesEventArgs : EventArgs
    {
        public CompareNodeValuesEventArgs(TreeListNode node1, TreeListNode node2, object nodeValue1, object nodeValue2, TreeListColumn column, System.Windows.Forms.SortOrder sortOrder)
        {
            Node1 = node1; Node2 = node2; NodeValue1 = nodeValue1; NodeValue2 = nodeValue2; Column = column; SortOrder = sortOrder;
            Result = TreeList.CompareValues(nodeValue1, nodeValue2);
        }
        public TreeListNode Node1 { get; }
        public TreeListNode Node2 { get; }
        public object NodeValue1 { get; }
        public object NodeValue2 { get; }
        public TreeListColumn Column { get; }
        public System.Windows.Forms.SortOrder SortOrder { get; }
        public int Result { get; set; }
    }
    public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);

    public class FilterNodeEventArgs : NodeEventArgs
    {
        public FilterNodeEventArgs(TreeListNode node) : base(node) { }
        public bool Handled { get; set; }
    }
    public delegate void FilterNodeEventHandler(object sender, FilterNodeEventArgs e);

    public class TreeListCustomColumnDataEventArgs : EventArgs
    {
        public TreeListCustomColumnDataEventArgs(TreeListColumn column, TreeListNode node, object value, bool isGetData) { Column = column; Node = node; Value = value; IsGetData = isGetData; }
        public TreeListColumn Column { get; }
        public TreeListNode Node { get; }
        public object Value { get; set; }
        public bool IsGetData { get; }
        public bool IsSetData => !IsGetData;
        public object Row => Node?.TreeList?.GetDataRecordByNode(Node);
    }
    public delegate void CustomColumnDataEventHandler(object sender, TreeListCustomColumnDataEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(TreeListColumn column, TreeListNode node, object value, string displayText) { Column = column; Node = node; Value = value; DisplayText = displayText; }
        public TreeListColumn Column { get; }
        public TreeListNode Node { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class ValidateNodeEventArgs : NodeEventArgs
    {
        public ValidateNodeEventArgs(TreeListNode node) : base(node) { }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; } = string.Empty;
    }
    public delegate void ValidateNodeEventHandler(object sender, ValidateNodeEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListColumn column, TreeListNode node, AppearanceObject appearance) : base(node) { Column = column; Appearance = appearance; }
        public TreeListColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) { Cache = cache; Bounds = bounds; Appearance = appearance; }
        public DevExpress.Utils.Drawing.ObjectPainter Painter { get; set; }
        public DevExpress.Utils.Drawing.ObjectInfoArgs ObjectArgs { get; set; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Graphics Graphics => Cache?.Graphics;
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public bool Handled { get; set; }
        /// <summary>
        /// DefaultDraw has an empty body in this stub, so calling it paints nothing and leaves
        /// Bounds untouched, unlike DevExpress, where it draws the element in its default look from
        /// inside a custom draw handler.
        /// </summary>
        public void DefaultDraw() { }
    }
    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);

    public class CustomDrawEmptyAreaEventArgs : CustomDrawEventArgs
    {
        public CustomDrawEmptyAreaEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) : base(cache, bounds, appearance) { }
    }

    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
    {
        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo EditViewInfo { get; set; }
        public DevExpress.XtraEditors.Drawing.BaseEditPainter EditPainter { get; set; }
        public bool Focused { get; set; }
        public CustomDrawNodeCellEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListColumn column, TreeListNode node, object cellValue, string cellText)
            : base(cache, bounds, appearance) { Column = column; Node = node; CellValue = cellValue; CellText = cellText; }
        public TreeListColumn Column { get; }
        public TreeListNode Node { get; }
        public object CellValue { get; }
        public string CellText { get; set; }
    }
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class CustomDrawNodeCheckBoxEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeCheckBoxEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node) : base(cache, bounds, appearance) { Node = node; }
        public TreeListNode Node { get; }
    }
    public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);

    public class CustomDrawRowFooterEventArgs : CustomDrawEventArgs
    {
        public CustomDrawRowFooterEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node) : base(cache, bounds, appearance) { Node = node; }
        public TreeListNode Node { get; }
    }
    public delegate void CustomDrawRowFooterEventHandler(object sender, CustomDrawRowFooterEventArgs e);

    public class TreeListMenuItemClickEventArgs : EventArgs
    {
        public TreeListMenuItemClickEventArgs(TreeListColumn column, bool isFooter, SummaryItemType summaryType, string summaryFormat, DevExpress.Utils.Menu.DXMenuItem menuItem)
        {
            Column = column; IsFooter = isFooter; SummaryType = summaryType; SummaryFormat = summaryFormat; MenuItem = menuItem;
        }
        public TreeListColumn Column { get; }
        public bool IsFooter { get; }
        public SummaryItemType SummaryType { get; set; }
        public string SummaryFormat { get; set; }
        public DevExpress.Utils.Menu.DXMenuItem MenuItem { get; }
        public bool Handled { get; set; }
    }
    public delegate void TreeListMenuItemClickEventHandler(object sender, TreeListMenuItemClickEventArgs e);

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DevExpress.XtraTreeList.Menu.TreeListMenu menu, Point point, bool allow) { Menu = menu; Point = point; Allow = allow; }
        public DevExpress.XtraTreeList.Menu.TreeListMenu Menu { get; set; }
        public Point Point { get; }
        public bool Allow { get; set; }
        public TreeListHitInfo HitInfo { get; set; }
        public DevExpress.XtraTreeList.Menu.TreeListMenuType MenuType { get; set; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs me, TreeListNode node, TreeListColumn column, object cellValue) : base(me.Button, me.Clicks, me.X, me.Y, me.Delta) { Node = node; Column = column; CellValue = cellValue; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public object CellValue { get; }
        public bool Handled { get; set; }
    }
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    /// <summary>The object a cell's tool tip is about.</summary>
    public class TreeListCellToolTipInfo
    {
        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object normal) { Node = node; Column = column; Normal = normal; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public object Normal { get; }
        public override bool Equals(object obj) => obj is TreeListCellToolTipInfo o && o.Node == Node && o.Column == Column;
        public override int GetHashCode() => (Node?.GetHashCode() ?? 0) ^ (Column?.GetHashCode() ?? 0);
    }

    public class BeforeDragNodeEventArgs : NodeEventArgs
    {
        public BeforeDragNodeEventArgs(TreeListNode node) : base(node) { }
        public bool CanDrag { get; set; } = true;
    }
    public delegate void BeforeDragNodeEventHandler(object sender, BeforeDragNodeEventArgs e);

    public class AfterDragNodeEventArgs : NodeEventArgs
    {
        public AfterDragNodeEventArgs(TreeListNode node, TreeListNode oldParent, TreeListNode newParent) : base(node) { OldParent = oldParent; NewParent = newParent; }
        public TreeListNode OldParent { get; }
        public TreeListNode NewParent { get; }
    }
    public delegate void AfterDragNodeEventHandler(object sender, AfterDragNodeEventArgs e);

    public class CalcNodeDragImageIndexEventArgs : NodeEventArgs
    {
        public CalcNodeDragImageIndexEventArgs(TreeListNode node, Point pt, DragEventArgs dragArgs) : base(node) { PtClient = pt; DragArgs = dragArgs; }
        public Point PtClient { get; }
        public DragEventArgs DragArgs { get; }
        public int ImageIndex { get; set; } = -1;
    }
    public delegate void CalcNodeDragImageIndexEventHandler(object sender, CalcNodeDragImageIndexEventArgs e);

    public partial class TreeList
    {
        private static readonly object rowCellClick = new object();
        public event RowCellClickEventHandler RowCellClick { add => Events.AddHandler(rowCellClick, value); remove => Events.RemoveHandler(rowCellClick, value); }
        internal void RaiseRowCellClick(RowCellClickEventArgs e) => (Events[rowCellClick] as RowCellClickEventHandler)?.Invoke(this, e);
    }

    public partial class TreeList
    {
        private static readonly object beforeDragNode = new object(), afterDragNode = new object(), calcNodeDragImageIndex = new object();
        public event BeforeDragNodeEventHandler BeforeDragNode { add => Events.AddHandler(beforeDragNode, value); remove => Events.RemoveHandler(beforeDragNode, value); }
        public event AfterDragNodeEventHandler AfterDragNode { add => Events.AddHandler(afterDragNode, value); remove => Events.RemoveHandler(afterDragNode, value); }
        public event CalcNodeDragImageIndexEventHandler CalcNodeDragImageIndex { add => Events.AddHandler(calcNodeDragImageIndex, value); remove => Events.RemoveHandler(calcNodeDragImageIndex, value); }
    }

    public partial class TreeList
    {
        private static readonly object focusedNodeChanged = new object(), beforeFocusNode = new object(), afterFocusNode = new object(),
            beforeExpand = new object(), afterExpand = new object(), beforeCollapse = new object(), afterCollapse = new object(),
            beforeCheckNode = new object(), afterCheckNode = new object(), cellValueChanged = new object(), cellValueChanging = new object(),
            nodeChanged = new object(), nodesReloaded = new object(), compareNodeValues = new object(), filterNode = new object(),
            customUnboundColumnData = new object(), customColumnDisplayText = new object(), validateNode = new object(),
            nodeCellStyle = new object(), customDrawNodeCell = new object(), customDrawNodeCheckBox = new object(), customDrawFooter = new object(),
            customDrawRowFooter = new object(), popupMenuShowing = new object(), treeListMenuItemClick = new object(), showingEditor = new object(),
            focusedColumnChanged = new object(), selectionChanged = new object();

        public event FocusedNodeChangedEventHandler FocusedNodeChanged { add => Events.AddHandler(focusedNodeChanged, value); remove => Events.RemoveHandler(focusedNodeChanged, value); }
        public event BeforeFocusNodeEventHandler BeforeFocusNode { add => Events.AddHandler(beforeFocusNode, value); remove => Events.RemoveHandler(beforeFocusNode, value); }
        public event NodeEventHandler AfterFocusNode { add => Events.AddHandler(afterFocusNode, value); remove => Events.RemoveHandler(afterFocusNode, value); }
        public event BeforeExpandEventHandler BeforeExpand { add => Events.AddHandler(beforeExpand, value); remove => Events.RemoveHandler(beforeExpand, value); }
        public event NodeEventHandler AfterExpand { add => Events.AddHandler(afterExpand, value); remove => Events.RemoveHandler(afterExpand, value); }
        public event BeforeCollapseEventHandler BeforeCollapse { add => Events.AddHandler(beforeCollapse, value); remove => Events.RemoveHandler(beforeCollapse, value); }
        public event NodeEventHandler AfterCollapse { add => Events.AddHandler(afterCollapse, value); remove => Events.RemoveHandler(afterCollapse, value); }
        public event CheckNodeEventHandler BeforeCheckNode { add => Events.AddHandler(beforeCheckNode, value); remove => Events.RemoveHandler(beforeCheckNode, value); }
        public event NodeEventHandler AfterCheckNode { add => Events.AddHandler(afterCheckNode, value); remove => Events.RemoveHandler(afterCheckNode, value); }
        public event CellValueChangedEventHandler CellValueChanged { add => Events.AddHandler(cellValueChanged, value); remove => Events.RemoveHandler(cellValueChanged, value); }
        public event CellValueChangedEventHandler CellValueChanging { add => Events.AddHandler(cellValueChanging, value); remove => Events.RemoveHandler(cellValueChanging, value); }
        public event NodeChangedEventHandler NodeChanged { add => Events.AddHandler(nodeChanged, value); remove => Events.RemoveHandler(nodeChanged, value); }
        public event EventHandler NodesReloaded { add => Events.AddHandler(nodesReloaded, value); remove => Events.RemoveHandler(nodesReloaded, value); }
        public event CompareNodeValuesEventHandler CompareNodeValues { add => Events.AddHandler(compareNodeValues, value); remove => Events.RemoveHandler(compareNodeValues, value); }
        public event FilterNodeEventHandler FilterNode { add => Events.AddHandler(filterNode, value); remove => Events.RemoveHandler(filterNode, value); }
        public event CustomColumnDataEventHandler CustomUnboundColumnData { add => Events.AddHandler(customUnboundColumnData, value); remove => Events.RemoveHandler(customUnboundColumnData, value); }
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText { add => Events.AddHandler(customColumnDisplayText, value); remove => Events.RemoveHandler(customColumnDisplayText, value); }
        public event ValidateNodeEventHandler ValidateNode { add => Events.AddHandler(validateNode, value); remove => Events.RemoveHandler(validateNode, value); }
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle { add => Events.AddHandler(nodeCellStyle, value); remove => Events.RemoveHandler(nodeCellStyle, value); }
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell { add => Events.AddHandler(customDrawNodeCell, value); remove => Events.RemoveHandler(customDrawNodeCell, value); }
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox { add => Events.AddHandler(customDrawNodeCheckBox, value); remove => Events.RemoveHandler(customDrawNodeCheckBox, value); }
        public event CustomDrawEventHandler CustomDrawFooter { add => Events.AddHandler(customDrawFooter, value); remove => Events.RemoveHandler(customDrawFooter, value); }
        public event CustomDrawRowFooterEventHandler CustomDrawRowFooter { add => Events.AddHandler(customDrawRowFooter, value); remove => Events.RemoveHandler(customDrawRowFooter, value); }
        public event PopupMenuShowingEventHandler PopupMenuShowing { add => Events.AddHandler(popupMenuShowing, value); remove => Events.RemoveHandler(popupMenuShowing, value); }
        public event TreeListMenuItemClickEventHandler TreeListMenuItemClick { add => Events.AddHandler(treeListMenuItemClick, value); remove => Events.RemoveHandler(treeListMenuItemClick, value); }
        public event CancelEventHandler ShowingEditor { add => Events.AddHandler(showingEditor, value); remove => Events.RemoveHandler(showingEditor, value); }
        public event FocusedColumnChangedEventHandler FocusedColumnChanged { add => Events.AddHandler(focusedColumnChanged, value); remove => Events.RemoveHandler(focusedColumnChanged, value); }
        public event EventHandler SelectionChanged { add => Events.AddHandler(selectionChanged, value); remove => Events.RemoveHandler(selectionChanged, value); }

        protected virtual void RaiseFocusedNodeChanged(TreeListNode oldNode, TreeListNode newNode) => (Events[focusedNodeChanged] as FocusedNodeChangedEventHandler)?.Invoke(this, new FocusedNodeChangedEventArgs(oldNode, newNode));
        protected virtual void RaiseBeforeFocusNode(TreeListNode oldNode, TreeListNode node, ref bool canFocus)
        {
            if (!(Events[beforeFocusNode] is BeforeFocusNodeEventHandler h)) return;
            var e = new BeforeFocusNodeEventArgs(oldNode, node) { CanFocus = canFocus };
            h(this, e);
            canFocus = e.CanFocus;
        }
        protected virtual void RaiseAfterFocusNode(TreeListNode node) => (Events[afterFocusNode] as NodeEventHandler)?.Invoke(this, new NodeEventArgs(node));
        protected virtual void RaiseBeforeExpand(BeforeExpandEventArgs e) => (Events[beforeExpand] as BeforeExpandEventHandler)?.Invoke(this, e);
        protected virtual void RaiseAfterExpand(TreeListNode node) => (Events[afterExpand] as NodeEventHandler)?.Invoke(this, new NodeEventArgs(node));
        protected virtual bool RaiseBeforeCollapse(TreeListNode node)
        {
            var e = new BeforeCollapseEventArgs(node);
            (Events[beforeCollapse] as BeforeCollapseEventHandler)?.Invoke(this, e);
            return e.CanCollapse;
        }
        protected virtual void RaiseAfterCollapse(TreeListNode node) => (Events[afterCollapse] as NodeEventHandler)?.Invoke(this, new NodeEventArgs(node));
        internal bool RaiseBeforeCheckNode(TreeListNode node, CheckState newState)
        {
            var e = new CheckNodeEventArgs(node, node.CheckState, newState);
            (Events[beforeCheckNode] as CheckNodeEventHandler)?.Invoke(this, e);
            return e.CanCheck;
        }
        protected virtual void RaiseAfterCheckNode(TreeListNode node) => (Events[afterCheckNode] as NodeEventHandler)?.Invoke(this, new NodeEventArgs(node));
        protected virtual void RaiseCellValueChanged(CellValueChangedEventArgs e) => (Events[cellValueChanged] as CellValueChangedEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCellValueChanging(CellValueChangedEventArgs e) => (Events[cellValueChanging] as CellValueChangedEventHandler)?.Invoke(this, e);
        protected virtual void RaiseNodeChanged(NodeChangedEventArgs e) => (Events[nodeChanged] as NodeChangedEventHandler)?.Invoke(this, e);
        protected virtual void RaiseNodesReloaded() => (Events[nodesReloaded] as EventHandler)?.Invoke(this, EventArgs.Empty);
        protected virtual void RaiseCompareNodeValues(CompareNodeValuesEventArgs e) => (Events[compareNodeValues] as CompareNodeValuesEventHandler)?.Invoke(this, e);
        protected virtual void RaiseFilterNode(FilterNodeEventArgs e) => (Events[filterNode] as FilterNodeEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomUnboundColumnData(TreeListCustomColumnDataEventArgs e) => (Events[customUnboundColumnData] as CustomColumnDataEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomColumnDisplayText(CustomColumnDisplayTextEventArgs e) => (Events[customColumnDisplayText] as CustomColumnDisplayTextEventHandler)?.Invoke(this, e);
        protected virtual void RaiseValidateNode(ValidateNodeEventArgs e) => (Events[validateNode] as ValidateNodeEventHandler)?.Invoke(this, e);
        protected virtual AppearanceObject RaiseGetCustomNodeCellStyle(GetCustomNodeCellStyleEventArgs e)
        {
            (Events[nodeCellStyle] as GetCustomNodeCellStyleEventHandler)?.Invoke(this, e);
            return e.Appearance;
        }
        internal AppearanceObject GetNodeCellStyle(TreeListNode node, TreeListColumn column) => RaiseGetCustomNodeCellStyle(new GetCustomNodeCellStyleEventArgs(column, node, new AppearanceObject()));
        protected virtual void RaiseCustomDrawNodeCell(CustomDrawNodeCellEventArgs e) => (Events[customDrawNodeCell] as CustomDrawNodeCellEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomDrawNodeCheckBox(CustomDrawNodeCheckBoxEventArgs e) => (Events[customDrawNodeCheckBox] as CustomDrawNodeCheckBoxEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomDrawFooter(CustomDrawEventArgs e) => (Events[customDrawFooter] as CustomDrawEventHandler)?.Invoke(this, e);
        protected virtual void RaiseCustomDrawRowFooter(CustomDrawRowFooterEventArgs e) => (Events[customDrawRowFooter] as CustomDrawRowFooterEventHandler)?.Invoke(this, e);
        protected virtual void RaisePopupMenuShowing(PopupMenuShowingEventArgs e) => (Events[popupMenuShowing] as PopupMenuShowingEventHandler)?.Invoke(this, e);
        internal void RaisePopupMenuShowingInternal(PopupMenuShowingEventArgs e) => RaisePopupMenuShowing(e);
        protected virtual void RaiseTreeListMenuItemClick(TreeListMenuItemClickEventArgs e) => (Events[treeListMenuItemClick] as TreeListMenuItemClickEventHandler)?.Invoke(this, e);
        internal void RaiseTreeListMenuItemClickInternal(TreeListMenuItemClickEventArgs e) => RaiseTreeListMenuItemClick(e);
        protected virtual void RaiseShowingEditor(ref bool cancel)
        {
            var e = new CancelEventArgs(cancel);
            (Events[showingEditor] as CancelEventHandler)?.Invoke(this, e);
            cancel = e.Cancel;
        }
        protected virtual void RaiseFocusedColumnChanged(int newVisibleIndex, int oldVisibleIndex) =>
            (Events[focusedColumnChanged] as FocusedColumnChangedEventHandler)?.Invoke(this, new FocusedColumnChangedEventArgs(GetColumnByVisibleIndex(newVisibleIndex), GetColumnByVisibleIndex(oldVisibleIndex)));
        internal void RaiseSelectionChanged() => (Events[selectionChanged] as EventHandler)?.Invoke(this, EventArgs.Empty);
    }

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(TreeListColumn column, TreeListColumn oldColumn) { Column = column; OldColumn = oldColumn; }
        public TreeListColumn Column { get; }
        public TreeListColumn OldColumn { get; }
    }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
}
