/*
 * Makes the 3D grid paint style create OpGridPainter, so headers of OpGridColumn columns can show
 * an icon left of the caption. The view is cast with as, so a view that is not a GridView reaches
 * the painter as null.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Printing;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Calendar;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Card.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
  public class OpGrid3DPaintStyle : Grid3DPaintStyle
  {
    public override BaseViewPainter CreatePainter(BaseView view)
    {
      return new OpGridPainter(view as GridView);
    }
  }
}
