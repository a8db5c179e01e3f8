/*
 * Office 2003 banded paint style whose painter is an OpBandedGridPainter built from the view cast
 * to BandedGridView, or null if the cast fails.
 */
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
  public class OpBandedGridOffice2003PaintStyle : BandedGridOffice2003PaintStyle
  {
    public override BaseViewPainter CreatePainter(BaseView view)
    {
      return new OpBandedGridPainter(view as BandedGridView);
    }
  }
}
