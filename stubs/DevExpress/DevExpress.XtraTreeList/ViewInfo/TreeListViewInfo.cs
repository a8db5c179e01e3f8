// Stands in for DevExpress.XtraTreeList.ViewInfo: the tree's layout information and hit tests (from the TreeView that shows it; no painting).
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>The tree's layout: a row per visible node (bounds from the TreeView), its cells, the summary footer.</summary>
    public class TreeListViewInfo
    {
        private readonly List<RowInfo> rowsInfo = new List<RowInfo>();
        public TreeListViewInfo(TreeList treeList) { TreeList = treeList; RC = new TreeListResourceInfo(); SummaryFooterInfo = new RowFooterInfo(null); }
        public TreeList TreeList { get; }
        public virtual Rectangle Bounds => TreeList.ClientRectangle;
        public bool IsValid { get; private set; }
        public List<RowInfo> RowsInfo => rowsInfo;
        public TreeListViewRects ViewRects => new TreeListViewRects(TreeList);
        public int RowHeight => TreeList.ViewHost.ItemHeight;
        /// <summary>How many rows fit fully in the tree's client area.</summary>
        public int VisibleRowCount => TreeList.ViewHost.VisibleCount;
        public TreeListResourceInfo RC { get; }
        public RowFooterInfo SummaryFooterInfo { get; }
        public TreeListAppearanceCollection PaintAppearance { get; } = new TreeListAppearanceCollection();
        /// <summary>Lays out the visible nodes' rows.</summary>
        public virtual void CalcViewInfo()
        {
            rowsInfo.Clear();
            var host = TreeList.ViewHost;
            foreach (var node in TreeList.GetNodeList())
            {
                var tn = host.Nodes.Count == 0 ? null : FindTreeNode(host.Nodes, node);
                if (tn == null || !tn.IsVisible) continue;
                var ri = new RowInfo(node) { Bounds = tn.Bounds };
                CalcRowIndentInfo(ri);
                CalcRowCellsInfo(ri);
                rowsInfo.Add(ri);
            }
            CalcSummaryFooterInfo();
            IsValid = true;
        }
        private static System.Windows.Forms.TreeNode FindTreeNode(System.Windows.Forms.TreeNodeCollection nodes, TreeListNode node)
        {
            foreach (System.Windows.Forms.TreeNode tn in nodes)
            {
                if (tn.Tag == node) return tn;
                var found = FindTreeNode(tn.Nodes, node);
                if (found != null) return found;
            }
            return null;
        }
        protected virtual void CalcRowIndentInfo(RowInfo ri) { }
        /// <summary>A cell per visible column.</summary>
        protected virtual void CalcRowCellsInfo(RowInfo rInfo)
        {
            rInfo.Cells.Clear();
            foreach (var c in TreeList.VisibleColumns)
            {
                var cell = new CellInfo(c, rInfo.Node) { RowInfo = rInfo, Bounds = rInfo.Bounds };
                UpdateCell(cell, c, rInfo.Node, true);
                rInfo.Cells.Add(cell);
            }
        }
        /// <summary>Fills a cell's editor view info with the node's value.</summary>
        protected void UpdateCell(CellInfo cell, TreeListColumn column, TreeListNode node, bool calc)
        {
            if (cell.EditorViewInfo == null) cell.EditorViewInfo = new DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo(column?.ColumnEdit) { Bounds = cell.Bounds };
            cell.EditorViewInfo.EditValue = node?.GetValue(column);
            cell.EditorViewInfo.DisplayText = node?.GetDisplayText(column);
        }
        protected void CheckIncreaseVisibleRows() => CalcViewInfo();
        /// <summary>The summary footer: an item per visible column with a footer summary.</summary>
        public virtual void CalcSummaryFooterInfo()
        {
            SummaryFooterInfo.FooterItems.Clear();
            foreach (var c in TreeList.VisibleColumns)
            {
                if (c.SummaryFooter == SummaryItemType.None) continue;
                var value = TreeList.GetSummaryValue(c);
                SummaryFooterInfo.FooterItems.Add(new FooterItem(c, c.SummaryFooter, value, string.IsNullOrEmpty(c.SummaryFooterStrFormat) ? System.Convert.ToString(value) : string.Format(c.SummaryFooterStrFormat, value)));
            }
            SummaryFooterInfo.NeedsRecalcAll = false;
        }
        /// <summary>What lies at a point of the tree (the node of the TreeView row there).</summary>
        public virtual TreeListHitTest GetHitTest(Point pt)
        {
            var info = TreeList.CalcHitInfo(pt);
            return new TreeListHitTest { HitInfoType = info.HitInfoType, Node = info.Node, Column = info.Column, MousePoint = pt };
        }
    }

    public class RowFooterInfo
    {
        public RowFooterInfo(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
        public Rectangle Bounds { get; set; }
        public List<FooterItem> FooterItems { get; } = new List<FooterItem>();
        /// <summary>The footer item of a column (null when the column has none).</summary>
        public FooterItem this[TreeListColumn column] => FooterItems.FirstOrDefault(i => i.Column == column);
        public bool NeedsRecalcAll { get; set; } = true;
    }

    /// <summary>A summary shown in a footer.</summary>
    public class FooterItem
    {
        public FooterItem(TreeListColumn column, SummaryItemType itemType, object value, string itemText) { Column = column; ItemType = itemType; Value = value; ItemText = itemText; }
        public TreeListColumn Column { get; }
        public SummaryItemType ItemType { get; }
        public object Value { get; }
        public string ItemText { get; set; }
        public Rectangle ItemBounds { get; set; }
    }

    /// <summary>A node's row: its bounds, cells and row footers.</summary>
    public class RowInfo
    {
        public RowInfo(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
        public Rectangle Bounds { get; set; }
        public List<CellInfo> Cells { get; } = new List<CellInfo>();
        public List<RowFooterInfo> Footers { get; } = new List<RowFooterInfo>();
    }

    /// <summary>Sizes of the tree's parts.</summary>
    public class TreeListResourceInfo
    {
        public Size CheckBoxSize { get; set; } = new Size(14, 14);
    }

    public class TreeListAppearanceCollection
    {
        public DevExpress.Utils.AppearanceObject Empty { get; } = new DevExpress.Utils.AppearanceObject("Empty");
        public DevExpress.Utils.AppearanceObject Row { get; } = new DevExpress.Utils.AppearanceObject("Row");
        public DevExpress.Utils.AppearanceObject FocusedRow { get; } = new DevExpress.Utils.AppearanceObject("FocusedRow");
        public DevExpress.Utils.AppearanceObject HideSelectionRow { get; } = new DevExpress.Utils.AppearanceObject("HideSelectionRow");
        public DevExpress.Utils.AppearanceObject FooterPanel { get; } = new DevExpress.Utils.AppearanceObject("FooterPanel");
    }

    /// <summary>The main areas of the tree.</summary>
    public class TreeListViewRects
    {
        public TreeListViewRects(TreeList treeList)
        {
            Client = treeList.ClientRectangle;
            Window = treeList.ClientRectangle;
            Rows = treeList.ClientRectangle;
            ColumnPanel = new Rectangle(0, 0, treeList.ClientSize.Width, 0);
            ColumnTotalWidth = treeList.VisibleColumns.Sum(c => c.Width);
            EmptyRows = Rectangle.Empty;
        }
        public Rectangle Client { get; }
        public Rectangle Window { get; }
        public Rectangle Rows { get; }
        public Rectangle ColumnPanel { get; }
        public Rectangle EmptyRows { get; }
        public int ColumnTotalWidth { get; }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo.Internal
{
    /// <summary>Placeholder of the internal view info namespace the code imports.</summary>
    internal static class InternalNamespace { }
}

namespace DevExpress.XtraTreeList
{
    /// <summary>The detailed result of a hit test.</summary>
    public class TreeListHitTest
    {
        public HitInfoType HitInfoType { get; set; } = HitInfoType.None;
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
        public Point MousePoint { get; set; }
        /// <summary>The header hit (its column), or null.</summary>
        public DevExpress.XtraTreeList.ViewInfo.ColumnInfo ColumnInfo { get; set; }
        public object FooterItem { get; set; }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>A column header of the tree.</summary>
    public class ColumnInfo
    {
        public ColumnInfo(TreeListColumn column) { Column = column; }
        public TreeListColumn Column { get; }
        public Rectangle Bounds { get; set; }
    }

    /// <summary>A cell of the tree: its node, column and bounds.</summary>
    public class CellInfo
    {
        public CellInfo(TreeListColumn column, TreeListNode node) { Column = column; Node = node; }
        public TreeListColumn Column { get; }
        public TreeListNode Node { get; }
        public Rectangle Bounds { get; set; }
        public object Value => Node?.GetValue(Column);
        public RowInfo RowInfo { get; set; }
        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo EditorViewInfo { get; set; }
    }
}
