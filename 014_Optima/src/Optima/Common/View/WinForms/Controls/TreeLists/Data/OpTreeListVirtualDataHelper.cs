/*
 * Base helper for the tree list's virtual data; it keeps the OpTreeListBase it was created for, so
 * subclasses can reach it through a typed TreeList property.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Data
{
    public class OpTreeListVirtualDataHelper : DevExpress.XtraTreeList.TreeList.TreeListVirtualDataHelper
    {
        readonly OpTreeListBase _treeList;

        public OpTreeListVirtualDataHelper(OpTreeListBase treeList) : base(treeList)
        {
            _treeList = treeList;
        }

        protected OpTreeListBase TreeList
        {
            get { return this._treeList; }
        }
    }
}
