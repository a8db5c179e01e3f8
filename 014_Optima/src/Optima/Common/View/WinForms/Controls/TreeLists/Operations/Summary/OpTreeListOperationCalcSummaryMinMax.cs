/*
 * Passes a node to the base min/max calculation only when IsNodeSummarized accepts it for the
 * stored mode.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using TreeListHelpers;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations.Summary;

public class OpTreeListOperationCalcSummaryMinMax : TreeListOperationCalcSummaryMinMax
{
    private TreeListSummaryMode mode;

    public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
    {
        if (TreeListSummaryHelper.IsNodeSummarized(mode, node))
            base.Execute(node);
    }
}
