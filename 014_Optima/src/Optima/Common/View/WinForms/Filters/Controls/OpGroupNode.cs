/*
 * Subclasses the DevExpress filter GroupNode and passes the node model to its base unchanged.
 */
using DevExpress.XtraEditors.Filtering;

namespace Optima.Common.View.WinForms.Filters.Controls
{
    public class OpGroupNode : GroupNode
    {
        public OpGroupNode(FilterTreeNodeModel model) : base(model)
        {
        }
    }
}
