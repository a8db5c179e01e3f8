/*
 * A WinExplorer grid view hidden from the toolbox. Both constructors create a component container
 * through InitializeComponent. Dispose releases that container before the base view only when
 * disposing is true, and the null check skips it if it was never created.
 */
using DevExpress.XtraGrid.Views.WinExplorer;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.GridViews;

[ToolboxItem(false)]
public class OpWinExplorerView : WinExplorerView
{
    private IContainer opDefaultView;

    public OpWinExplorerView()
    {
        opDefaultView = null;
        InitializeComponent();
    }

    public OpWinExplorerView(DevExpress.XtraGrid.GridControl grid) : base(grid)
    {
        opDefaultView = null;
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && opDefaultView != null)
        {
            opDefaultView.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Gives the view a fresh empty Container; Dispose depends on this field, so any components
    /// placed in it are released with the view.
    /// </summary>
    private void InitializeComponent()
    {
        opDefaultView = new Container();
    }
}
