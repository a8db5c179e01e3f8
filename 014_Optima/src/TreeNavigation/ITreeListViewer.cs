/*
 * Extends IDataViewer with a read-only top visible node, its integer index, and an integer page
 * size.
 */
using DevExpress.XtraTreeList.Nodes;

namespace TreeNavigation
{
    internal interface ITreeListViewer :
        Optima.Common.View.WinForms.Controls.IDataViewer
    {
        TreeListNode TopVisibleNode { get; }
        int TopVisibleNodeIndex { get; }
        int PageSize { get; }
    }
}
