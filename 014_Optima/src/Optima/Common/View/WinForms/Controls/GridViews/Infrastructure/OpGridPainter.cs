/*
 * Draws grid column headers with an optional icon at the left edge of the caption area. For an
 * OpGridColumn whose HeaderIcon has an image, the caption rectangle is narrowed before base
 * drawing, then restored, and the image is drawn in the freed space; the icon bounds are saved on
 * the column, or set empty when there is no image. Columns of other types are drawn by the base
 * alone.
 */
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.Utils;
using DevExpress.Utils.Text;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
  public class OpGridPainter : GridPainter
  {
    public OpGridPainter(GridView view) : base(view) { }
    protected override void DrawColumnCore(GridViewDrawArgs e, GridColumnInfoArgs ci)
    {
      Rectangle columnRect = ci.CaptionRect;
      OpGridColumn col = ci.Column as OpGridColumn;
      if ((col != null) && (col.HeaderIcon.Image != null))
      {
        // A 16-pixel-wide image with Margin 4 moves the caption 20 pixels right and shrinks it by
        // 20.
        int margin = col.HeaderIcon.Image.Width + col.HeaderIcon.Margin;
        ci.CaptionRect = new Rectangle(columnRect.X + margin, columnRect.Y, columnRect.Width - margin, columnRect.Height);
      }
      base.DrawColumnCore(e, ci);
      if (col != null)
      {
        if (col.HeaderIcon.Image != null)
        {
          // Restoring the rectangle leaves ci with its original caption bounds after this call.
          ci.CaptionRect = columnRect;
          int x = columnRect.X;
          // Centers the icon vertically in the header: Bounds.Y 10, height 24 and a 16-pixel image
          // give y = 10 + 12 - 8 = 14.
          int y = (ci.Bounds.Y + ci.Bounds.Height / 2) - (col.HeaderIcon.Image.Height / 2);
          Rectangle iconRect = new Rectangle(x, y, col.HeaderIcon.Image.Width, col.HeaderIcon.Image.Height);
          col.HeaderRectangle = iconRect;
          e.Graphics.DrawImage(col.HeaderIcon.Image, iconRect);
        }
        else {
          col.HeaderRectangle = Rectangle.Empty;
        }
      }
    }    
  }
}
