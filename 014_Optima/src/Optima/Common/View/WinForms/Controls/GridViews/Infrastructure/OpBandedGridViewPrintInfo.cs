/*
 * Banded grid print info that routes each row cell to a GridCellPrinter built over this instance.
 * It exposes its merged-cell members through IMergedCellsView, so code holding only that interface
 * can read them and update merged status.
 */
using System.Drawing;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Printing;
using GridViewPrinting;

using IMergedCellsView = MergedCells.IMergedCellsView;
namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
  public class OpBandedGridViewPrintInfo : BandedGridViewPrintInfo, IMergedCellsView
  {
    private readonly GridCellPrinter opHandler;

    public OpBandedGridViewPrintInfo(PrintInfoArgs args) : base(args) 
    {
      this.opHandler = null;
      // One printer is created per print info and reused for every cell passed to PrintRowCell.
      this.opHandler = new GridCellPrinter(this);
    }
    /// <summary>
    /// The base cell printing is not called, so all cell output comes from the GridCellPrinter.
    /// </summary>
    protected override void PrintRowCell(int rowHandle, GridCellInfo cell, Rectangle r)
    {
      this.opHandler.DrawCell(rowHandle, cell, r);
    }

    /// <summary>
    /// The explicit interface members only forward to this class's members of the same names,
    /// making them reachable through IMergedCellsView.
    /// </summary>
    bool IMergedCellsView.AllowProcessMergedInfo
    {
      get { return this.AllowProcessMergedInfo; }
    }
    Color IMergedCellsView.LineColor
    {
      get { return this.LineColor; }
    }
    GridViewInfo IMergedCellsView.ViewViewInfo
    {
      get { return this.ViewViewInfo; }
    }
    void IMergedCellsView.UpdateMergedStatus(GridCellInfo cell, VisualBrick brick)
    {
      this.UpdateMergedStatus(cell, brick);
    }
  }
}
