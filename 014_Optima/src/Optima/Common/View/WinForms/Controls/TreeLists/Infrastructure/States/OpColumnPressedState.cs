/*
 * Subclasses the DevExpress column-pressed handler state without changes, only passing the handler
 * to the base constructor.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Handler;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.States
{
    public class OpColumnPressedState : TreeListHandler.ColumnPressedState
    {
        public OpColumnPressedState(TreeListHandler handler) : base(handler)
        {
        }
    }
}
