/*
 * Sums a column as decimal over the nodes that IsNodeSummarized accepts. A null, DBNull or
 * unconvertible value adds 0 instead of failing the summary.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using Optima.Common.Helpers;
using System;
using TreeListHelpers;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations.Summary;

public class OpTreeListOperationCalcSummarySum : TreeListOperationCalcSummarySum
{
    protected TreeListSummaryMode mode;

    public override void Execute(DevExpress.XtraTreeList.Nodes.TreeListNode node)
    {
        if (TreeListSummaryHelper.IsNodeSummarized(mode, node))
        {
            object obj = node[Column];

            decimal d = 0;
            if (!CommonExtensions.IsNullOrDBNull(obj))
            {
                try
                {
                    // A value that Convert.ToDecimal rejects, such as the string "abc", is caught
                    // here and contributes 0.
                    d = Convert.ToDecimal(obj);
                }
                catch
                {
                    d = 0;
                }
            }
            fSum = fSum + d;
        }
    }
}
