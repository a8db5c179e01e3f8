/*
 * Footer menu type that the handler states create; it adds nothing to the DevExpress footer menu.
 */
using DevExpress.XtraTreeList;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
    public class OpTreeListFooterMenu : DevExpress.XtraTreeList.Menu.TreeListFooterMenu
    {
        public OpTreeListFooterMenu(TreeList treeList) : base(treeList)
        {
        }
    }
}
