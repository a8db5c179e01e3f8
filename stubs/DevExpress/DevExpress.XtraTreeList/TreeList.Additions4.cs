// Stands in for more DevExpress.XtraTreeList.TreeList members the 014 tree lists use: the layout events (BeforeLoadLayout may
// veto a restore, LayoutUpgrade tells of a saved layout of another version), whether the tree has been initialized, and a
// node's change notice, the GetNodeDisplayValue event (raised when a cell's text is made), clearing one column's filter, and
// the export to files (as the grid stand-in: tab-separated captions and display texts).
using System;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        private static readonly object beforeLoadLayout = new object(), layoutUpgrade = new object();
        public event LayoutAllowEventHandler BeforeLoadLayout { add => Events.AddHandler(beforeLoadLayout, value); remove => Events.RemoveHandler(beforeLoadLayout, value); }
        public event LayoutUpgradeEventHandler LayoutUpgrade { add => Events.AddHandler(layoutUpgrade, value); remove => Events.RemoveHandler(layoutUpgrade, value); }
        protected virtual void RaiseBeforeLoadLayout(LayoutAllowEventArgs e) => (Events[beforeLoadLayout] as LayoutAllowEventHandler)?.Invoke(this, e);
        protected virtual void RaiseLayoutUpgrade(LayoutUpgradeEventArgs e) => (Events[layoutUpgrade] as LayoutUpgradeEventHandler)?.Invoke(this, e);
        internal bool OnBeforeLoadLayout(string savedVersion)
        {
            var e = new LayoutAllowEventArgs(savedVersion);
            RaiseBeforeLoadLayout(e);
            return e.Allow;
        }
        internal void OnLayoutUpgrade(string savedVersion) => RaiseLayoutUpgrade(new LayoutUpgradeEventArgs(savedVersion));

        private DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel;
        /// <summary>The tree's look and feel (the skin its painters ask for).</summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => lookAndFeel ?? (lookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel(this));

        private DevExpress.XtraTreeList.ViewInfo.TreeListAppearanceCollection appearance;
        /// <summary>The tree's appearances; the rows' colours (and the empty area's back colour) are the TreeView's colours.</summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public DevExpress.XtraTreeList.ViewInfo.TreeListAppearanceCollection Appearance
        {
            get
            {
                if (appearance == null)
                {
                    appearance = new DevExpress.XtraTreeList.ViewInfo.TreeListAppearanceCollection();
                    appearance.Row.Changed += (s, e) => ApplyAppearance();
                    appearance.Empty.Changed += (s, e) => ApplyAppearance();
                }
                return appearance;
            }
        }
        private void ApplyAppearance()
        {
            var row = appearance.Row;
            ViewHost.ForeColor = row.ForeColor.IsEmpty ? System.Drawing.SystemColors.WindowText : row.ForeColor;
            ViewHost.BackColor = !row.BackColor.IsEmpty ? row.BackColor : !appearance.Empty.BackColor.IsEmpty ? appearance.Empty.BackColor : System.Drawing.SystemColors.Window;
        }

        /// <summary>The tool tip controller of the tree's cells (kept; the tree's own hints are the nodes' texts).</summary>
        [System.ComponentModel.DefaultValue(null)]
        public ToolTipController ToolTipController { get; set; }

        /// <summary>True once the tree has ended its first initialization (EndInit or ForceInitialize) and is not inside another.</summary>
        protected bool IsInitialized => loaded && initCount == 0;

        /// <summary>Loads the nodes from the data source again (the focus goes back to the node with the same id), or only lays the tree out again.</summary>
        protected void LoadDataSource(bool reloadNodes, bool layoutChanged)
        {
            if (reloadNodes) ReloadNodes();
            else if (layoutChanged) LayoutChanged();
        }

        internal void OnNodeChangedCore(TreeListNode node, NodeChangeTypeEnum changeType) => RaiseNodeChanged(new NodeChangedEventArgs(node, changeType));

        /// <summary>Drops the column's conditions from the tree's filter (the whole filter when it is only about that column).</summary>
        public void ClearColumnFilter(DevExpress.XtraTreeList.Columns.TreeListColumn column)
        {
            var criteria = ActiveFilterCriteria;
            if (column == null || ReferenceEquals(criteria, null)) return;
            string field = "[" + column.FieldName + "]";
            if (criteria is DevExpress.Data.Filtering.GroupOperator group && group.OperatorType == DevExpress.Data.Filtering.GroupOperatorType.And)
            {
                var kept = group.Operands.Cast<DevExpress.Data.Filtering.CriteriaOperator>().Where(o => !ReferenceEquals(o, null) && !o.ToString().Contains(field)).ToList();
                if (kept.Count == group.Operands.Count) return;
                ActiveFilterCriteria = kept.Count == 0 ? null : kept.Count == 1 ? kept[0] : new DevExpress.Data.Filtering.GroupOperator(DevExpress.Data.Filtering.GroupOperatorType.And, kept);
            }
            else if (criteria.ToString().Contains(field)) ActiveFilterCriteria = null;
        }

        /// <summary>Writes the visible columns' captions, then one line per visible node (its display texts, indented by level).</summary>
        private void ExportText(string path, string separator)
        {
            var columns = VisibleColumns.Cast<DevExpress.XtraTreeList.Columns.TreeListColumn>().ToList();
            using (var w = new System.IO.StreamWriter(path, false, System.Text.Encoding.UTF8))
            {
                w.WriteLine(string.Join(separator, columns.Select(c => string.IsNullOrEmpty(c.Caption) ? c.FieldName : c.Caption)));
                foreach (var node in GetNodeList().Where(n => n.Visible))
                    w.WriteLine(string.Join(separator, columns.Select((c, i) => (i == 0 ? new string(' ', 2 * node.Level) : string.Empty) + GetNodeDisplayText(node, c))));
            }
        }
        public void ExportToXlsx(string filePath) => ExportText(filePath, "\t");
        public void ExportToXlsx(string filePath, DevExpress.XtraPrinting.XlsxExportOptions options) => ExportToXlsx(filePath);
        public void ExportToXls(string filePath) => ExportText(filePath, "\t");
        public void ExportToXls(string filePath, DevExpress.XtraPrinting.XlsExportOptions options) => ExportToXls(filePath);
        public void ExportToHtml(string filePath) => ExportText(filePath, "\t");
        public void ExportToRtf(string filePath) => ExportText(filePath, "\t");
        public void ExportToPdf(string filePath) => ExportText(filePath, "\t");

        private static readonly object getNodeDisplayValue = new object();
        /// <summary>Lets handlers give the value a cell shows (before it is formatted).</summary>
        public event GetNodeDisplayValueEventHandler GetNodeDisplayValue { add => Events.AddHandler(getNodeDisplayValue, value); remove => Events.RemoveHandler(getNodeDisplayValue, value); }
        protected internal virtual void RaiseGetNodeDisplayValue(GetNodeDisplayValueEventArgs e) => (Events[getNodeDisplayValue] as GetNodeDisplayValueEventHandler)?.Invoke(this, e);
    }

    /// <summary>The value a node shows in a column; handlers may replace Value.</summary>
    public class GetNodeDisplayValueEventArgs : NodeEventArgs
    {
        public GetNodeDisplayValueEventArgs(DevExpress.XtraTreeList.Columns.TreeListColumn column, TreeListNode node) : base(node) { Column = column; }
        public DevExpress.XtraTreeList.Columns.TreeListColumn Column { get; }
        public object Value { get; set; }
    }
    public delegate void GetNodeDisplayValueEventHandler(object sender, GetNodeDisplayValueEventArgs e);
}
