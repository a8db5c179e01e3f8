/*
 * Column-pressed state that only passes its handler to the DevExpress base;
 * OpServerModeColumnPressedState derives from it.
 */
using DevExpress.XtraTreeList.Handler;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
    public class OpColumnPressedState : TreeListHandler.ColumnPressedState
    {
        public OpColumnPressedState(TreeListHandler handler) : base(handler)
        {
        }
    }
}
