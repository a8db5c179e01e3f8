/*
 * Handles input for WinExplorer views with WinExplorerViewHandler's behavior unchanged, accepting
 * any BaseView rather than one view type.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.WinExplorer.Handler;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpWinExplorerViewHandler : WinExplorerViewHandler
    {
        public OpWinExplorerViewHandler(BaseView view) : base(view)
        {
        }
    }
}
