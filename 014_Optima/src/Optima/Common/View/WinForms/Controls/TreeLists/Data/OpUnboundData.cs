/*
 * Unbound tree data that writes cell values straight through SetValueCore and reads user columns
 * from the owning OpTreeListBase. For a user column it passes the node's editable object to
 * TryGetUnboundUserColumnCellValue. When the column is not a user column, the tree is not an
 * OpTreeListBase, or no value is supplied, the base value is returned.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Data
{
    public class OpUnboundData : UnboundData, ITreeListData
    {
        public OpUnboundData(TreeList treeList) : base(treeList) {}

        void ITreeListData.SetValue(int nodeId, object columnId, object value)
        {
            this.SetValueCore(nodeId, columnId, value);
        }

        public override object GetValue(int nodeID, object columnID)
        {
            OpTreeListColumn column = GetTreeListColumnByID(columnID) as OpTreeListColumn;

            // Get original data
            if (column == null || column.IsUserColumn == false)
            {
                return base.GetValue(nodeID, columnID);
            }

            // Try to get value for unbound column
            OpTreeListBase treeList = column.TreeList as OpTreeListBase;
            if (treeList != null)
            {
                object val;
                if (treeList.TryGetUnboundUserColumnCellValue(column, GetEditableObject(nodeID), out val))
                {
                    return val;
                }
            }

            return base.GetValue(nodeID, columnID);
        }
    }
}
