// Stands in for DevExpress.XtraTreeList.Internal.TreeListFilterHelper: whether a node is shown (not filtered out, its ancestors shown).
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Internal
{
    public static class TreeListFilterHelper
    {
        public static bool IsNodeVisible(TreeListNode node)
        {
            for (var n = node; n != null; n = n.ParentNode) if (!n.Visible) return false;
            return node != null;
        }
    }
}
