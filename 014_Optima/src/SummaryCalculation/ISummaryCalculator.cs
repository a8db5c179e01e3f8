/*
 * Computes one summary value over a node collection for a named field, summary type and summary
 * mode.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms.Controls.TreeLists;

namespace SummaryCalculation;

internal interface ISummaryCalculator
{
	object GetSummaryValue(TreeListNodes nodes, string name, SummaryItemType type, TreeListSummaryMode summaryMode);
}
