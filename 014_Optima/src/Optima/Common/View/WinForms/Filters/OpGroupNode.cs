/*
 * Group node subclass that only passes the model on to GroupNode.
 */
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors.Filtering;

namespace Optima.Common.View.WinForms.Filters
{
	public class OpGroupNode : GroupNode
	{
		public OpGroupNode(FilterTreeNodeModel model) : base(model)
		{
		}
	}
}
