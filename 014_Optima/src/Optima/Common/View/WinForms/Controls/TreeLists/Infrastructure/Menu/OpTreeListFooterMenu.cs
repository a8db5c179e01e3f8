/*
 * Subclasses the DevExpress tree list footer menu, only forwarding the tree list to the base.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Menu;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.Menu
{
    public class OpTreeListFooterMenu : TreeListFooterMenu
    {
        public OpTreeListFooterMenu(TreeList treeList) : base(treeList)
        {
        }
    }
}
