// Stands in for further DevExpress.XtraTreeList.TreeList members the code uses: column errors, sorting events, custom summaries, focus helpers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class GetCustomSummaryValueEventArgs : EventArgs
    {
        public GetCustomSummaryValueEventArgs(TreeListNodes nodes, TreeListColumn column, bool isSummaryFooter) { Nodes = nodes; Column = column; IsSummaryFooter = isSummaryFooter; }
        public TreeListNodes Nodes { get; }
        public TreeListColumn Column { get; }
        public bool IsSummaryFooter { get; }
        public object CustomValue { get; set; }
    }
    public delegate void GetCustomSummaryValueEventHandler(object sender, GetCustomSummaryValueEventArgs e);

    public partial class TreeList
    {
        private static readonly object startSorting = new object(), endSorting = new object(), getCustomSummaryValue = new object();
        private readonly Dictionary<TreeListColumn, KeyValuePair<string, ErrorType>> columnErrors = new Dictionary<TreeListColumn, KeyValuePair<string, ErrorType>>();
        private TreeListAutoFilterNode autoFilterNode;
        private int rowHeight = -1;

        public event EventHandler StartSorting { add => Events.AddHandler(startSorting, value); remove => Events.RemoveHandler(startSorting, value); }
        public event EventHandler EndSorting { add => Events.AddHandler(endSorting, value); remove => Events.RemoveHandler(endSorting, value); }
        public event GetCustomSummaryValueEventHandler GetCustomSummaryValue { add => Events.AddHandler(getCustomSummaryValue, value); remove => Events.RemoveHandler(getCustomSummaryValue, value); }
        protected void RaiseStartSorting() => (Events[startSorting] as EventHandler)?.Invoke(this, EventArgs.Empty);
        protected void RaiseEndSorting() => (Events[endSorting] as EventHandler)?.Invoke(this, EventArgs.Empty);
        /// <summary>Asks the GetCustomSummaryValue handlers for a custom summary.</summary>
        protected void RaiseGetCustomSummaryValue(TreeListNodes nodes, TreeListColumn column, ref object result, bool isSummaryFooter)
        {
            var e = new GetCustomSummaryValueEventArgs(nodes, column, isSummaryFooter) { CustomValue = result };
            (Events[getCustomSummaryValue] as GetCustomSummaryValueEventHandler)?.Invoke(this, e);
            result = e.CustomValue;
        }

        #region column errors (of the focused node)
        public void SetColumnError(TreeListColumn column, string errorText) => SetColumnError(column, errorText, ErrorType.Default);
        public void SetColumnError(TreeListColumn column, string errorText, ErrorType errorType)
        {
            if (column == null) return;
            if (string.IsNullOrEmpty(errorText)) columnErrors.Remove(column); else columnErrors[column] = new KeyValuePair<string, ErrorType>(errorText, errorType);
        }
        public string GetColumnError(TreeListColumn column) => column != null && columnErrors.TryGetValue(column, out var e) ? e.Key : string.Empty;
        public ErrorType GetColumnErrorType(TreeListColumn column) => column != null && columnErrors.TryGetValue(column, out var e) ? e.Value : ErrorType.None;
        [Browsable(false)] public bool HasColumnErrors => columnErrors.Count > 0;
        public void ClearColumnErrors() => columnErrors.Clear();
        #endregion

        [DefaultValue(-1)]
        public int RowHeight
        {
            get => rowHeight > 0 ? rowHeight : ViewHost.ItemHeight;
            set { rowHeight = value; if (value > 0) ViewHost.ItemHeight = value; }
        }
        [DefaultValue(null)] public object SelectImageList { get; set; }
        [DefaultValue(null)] public object StateImageList { get; set; }
        [Browsable(false)] public List<TreeListColumn> SortedColumns => columns.Cast<TreeListColumn>().Where(c => c.SortOrder != System.Windows.Forms.SortOrder.None).OrderBy(c => c.SortIndex).ToList();
        protected int FocusedRowIndex { get => GetVisibleIndexByNode(FocusedNode); set => FocusedNode = GetNodeByVisibleIndex(value); }
        /// <summary>The node of the auto filter row.</summary>
        [Browsable(false)] public TreeListAutoFilterNode AutoFilterNode => autoFilterNode ?? (autoFilterNode = new TreeListAutoFilterNode(new TreeListNodes(this)));
        protected bool IsIniting => IsLoading;
        protected bool IsUnboundLoad => unboundLoadCount > 0;
        private bool isFocusedNodeDataModified;
        [Browsable(false)] public bool IsFocusedNodeDataModified { get => isFocusedNodeDataModified; private set => isFocusedNodeDataModified = value; }
        internal void SetFocusedNodeModified(bool value) => IsFocusedNodeDataModified = value;
        /// <summary>Whether a visible row is the auto filter row (there is none).</summary>
        protected bool IsFilterRow(int visibleIndex) => false;
        protected virtual bool CanChangeFilterMode() => true;
        public void InvalidateCell(TreeListNode node, TreeListColumn column) => OnNodeLayoutChanged(node);
        public void RefreshNode(TreeListNode node) => OnNodeLayoutChanged(node);
        /// <summary>Expands a node's ancestors.</summary>
        protected void ExpandToRoot(TreeListNode node) { for (var p = node?.ParentNode; p != null; p = p.ParentNode) p.Expanded = true; }
        /// <summary>Numbers the visible columns 0, 1, 2... in their current order.</summary>
        protected void NormalizeVisibleColumnIndices()
        {
            int i = 0;
            foreach (var c in VisibleColumns) c.VisibleIndex = i++;
        }
        [Browsable(false)] public System.Windows.Forms.Form CustomizationForm { get; protected set; }
        [Browsable(false)] public Rectangle CustomizationFormBounds { get; set; }
        /// <summary>The editor a column's cells use.</summary>
        protected DevExpress.XtraEditors.Repository.RepositoryItem GetColumnEdit(TreeListColumn column) => column?.ColumnEdit ?? new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        /// <summary>A view info for a column's editor.</summary>
        protected DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateColumnEditViewInfo(TreeListColumn column) => new DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo(column?.ColumnEdit);
    }
}
