/*
 * Holds layout for WinExplorer views with WinExplorerViewInfo's behavior unchanged, accepting any
 * WinExplorerView.
 */
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraGrid.Views.WinExplorer.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
    public class OpWinExplorerViewInfo : WinExplorerViewInfo
    {
        public OpWinExplorerViewInfo(WinExplorerView view) : base(view)
        {
        }
    }
}
