using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Nodes.Operations;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
    /// <summary>
    /// Reprezentuje stan stan dla treelisty pracującej w trybie server mode, dopuszczający zmianę sortowania - współpracuje z klasą OpTreeListBase
    /// </summary>
    public class OpServerModeColumnPressedState : OpColumnPressedState
    {
        public OpServerModeColumnPressedState(TreeListHandler handler) : base(handler)
        {
        }

        protected OpTreeListBase TreeList => base.TreeList as OpTreeListBase;

        protected override void SetSortOrder(DevExpress.XtraTreeList.Columns.TreeListColumn column)
        {
            // The horizontal scroll position is saved before the base sort runs, so it can be
            // restored after the server-mode reload.
            TreeList.ScrollInfo.SaveHScrollPos();
            base.SetSortOrder(column);
        }

    }
}
