/*
 * Wraps an IList as tree list data and adds a public SetValue that writes one cell through the
 * base SetValueCore.
 */
using DevExpress.XtraTreeList;
using System.Collections;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Data
{
    public class OpListData : DevExpress.XtraTreeList.Data.ListData, ITreeListData
    {
        public OpListData(TreeList treeList, IList list) : base(treeList, list)
        {
        }

        /// <summary>
        /// Public, so callers can use it without casting to ITreeListData.
        /// </summary>
        public void SetValue(int nodeId, object columnId, object value)
        {
            SetValueCore(nodeId, columnId, value);
        }
    }
}
