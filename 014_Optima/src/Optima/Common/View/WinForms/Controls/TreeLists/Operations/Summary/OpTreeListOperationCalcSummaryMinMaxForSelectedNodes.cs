/*
 * Min/max over checked nodes only: a node must have CheckState Checked before the mode filter of
 * the base class is applied.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations.Summary;

public class OpTreeListOperationCalcSummaryMinMaxForSelectedNodes : OpTreeListOperationCalcSummaryMinMax
{
    public OpTreeListOperationCalcSummaryMinMaxForSelectedNodes(TreeListColumn column, SummaryItemType item, TreeListSummaryMode mode) : base(column, item, mode) { }

    public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
    {
        if (node.CheckState == CheckState.Checked)
            base.Execute(node);
    }
}
