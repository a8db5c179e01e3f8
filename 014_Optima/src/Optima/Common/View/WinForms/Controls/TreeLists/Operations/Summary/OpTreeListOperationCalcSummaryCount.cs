/*
 * Counts the nodes that TreeListSummaryHelper.IsNodeSummarized accepts for the stored mode. Node
 * values are not read, so nulls are counted too.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using TreeListHelpers;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations.Summary;

public class OpTreeListOperationCalcSummaryCount : TreeListOperationCalcSummary
{
    private int count;
    private TreeListSummaryMode mode;

    public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
    {
        if (TreeListSummaryHelper.IsNodeSummarized(mode, node))
            count++;
    }

    public override object Result => count;
}
