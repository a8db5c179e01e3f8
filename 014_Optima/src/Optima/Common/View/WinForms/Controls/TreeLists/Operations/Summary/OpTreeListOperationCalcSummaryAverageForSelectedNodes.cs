/*
 * Averages only nodes whose CheckState is Checked. Unchecked and indeterminate nodes change
 * neither the sum nor the count.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations.Summary;

public class OpTreeListOperationCalcSummaryAverageForSelectedNodes : OpTreeListOperationCalcSummaryAverage
{
    public OpTreeListOperationCalcSummaryAverageForSelectedNodes(TreeListColumn column, SummaryItemType item, TreeListSummaryMode mode) : base(column, item, mode) { }

    public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
    {
        if (node.CheckState == CheckState.Checked)
            base.Execute(node);
    }
}
