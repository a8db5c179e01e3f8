/*
 * Tree list data in virtual mode, built on the tree list's virtual data helper, exposing SetValue
 * through ITreeListData.
 */
using DevExpress.XtraTreeList;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Data
{
    public class OpTreeListVirtualData : DevExpress.XtraTreeList.Data.TreeListVirtualData, ITreeListData
    {
        public OpTreeListVirtualData(TreeList treeList, TreeList.TreeListVirtualDataHelper virtualDataHelper)
            : base(treeList, virtualDataHelper)
        {
        }

        /// <summary>
        /// Explicit interface implementation, so SetValue is reachable only through an
        /// ITreeListData reference, unlike the public method on OpListData.
        /// </summary>
        void ITreeListData.SetValue(int nodeId, object columnId, object value)
        {
            SetValueCore(nodeId, columnId, value);
        }
    }
}
