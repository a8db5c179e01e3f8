/*
 * An average summary built on the summing operation. The base Execute adds each summarized node's
 * value to fSum, and fCount counts the same nodes, so Result is their mean.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using TreeListHelpers;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations.Summary;

public class OpTreeListOperationCalcSummaryAverage : OpTreeListOperationCalcSummarySum
{
    int fCount;

    public OpTreeListOperationCalcSummaryAverage(TreeListColumn column, SummaryItemType item, TreeListSummaryMode mode)
        : base(column, item, mode)
    {
        this.fCount = 0;
    }

    /// <summary>
    /// The count uses the same IsNodeSummarized test as the sum, so null or non-numeric values
    /// count as 0 but still count. For example, 10, 20 and null give 30 / 3 = 10.
    /// </summary>
    public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
    {
        base.Execute(node);
        if (TreeListSummaryHelper.IsNodeSummarized(mode, node))
            this.fCount++;
    }

    public override object Result
    {
        get
        {
            // With no summarized nodes the result is decimal 0, which avoids dividing by zero.
            if (fCount == 0) return 0m;
            return fSum / fCount;
        }
    }
}
