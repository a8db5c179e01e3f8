/*
 * Restricts the count to nodes whose CheckState is exactly Checked, so indeterminate nodes are
 * left out.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations.Summary;

public class OpTreeListOperationCalcSummaryCountForSelectedNodes : OpTreeListOperationCalcSummaryCount
{
    public OpTreeListOperationCalcSummaryCountForSelectedNodes(TreeListColumn column, SummaryItemType item, TreeListSummaryMode mode) : base(column, item, mode) { }

    public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
    {
        if (node.CheckState == CheckState.Checked)
            base.Execute(node);
    }
}
