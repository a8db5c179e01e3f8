/*
 * Sums only nodes whose CheckState is Checked. The rest of the filtering and the conversion happen
 * in the base Execute.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations.Summary;

public class OpTreeListOperationCalcSummarySumForSelectedNodes : OpTreeListOperationCalcSummarySum
{
    public OpTreeListOperationCalcSummarySumForSelectedNodes(TreeListColumn column, SummaryItemType item, TreeListSummaryMode mode) : base(column, item, mode) { }

    public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
    {
        if (node.CheckState == CheckState.Checked)
            base.Execute(node);
    }
}
