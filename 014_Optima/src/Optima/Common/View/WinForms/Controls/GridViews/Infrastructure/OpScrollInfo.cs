/*
 * Scroll info for a grid view that creates OpHCrkScrollBar and OpVCrkScrollBar with left-to-right
 * layout and registers both with the default tooltip controller. One text set through
 * SetScrollToolTip then shows as a hint on either bar. Dispose unregisters both bars before the
 * base dispose runs.
 */
using DevExpress.XtraGrid.Scrolling;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
  public class OpScrollInfo : ScrollInfo
  {
    public OpScrollInfo(BaseView view) : base(view) 
    {
      ToolTipController.DefaultController.AddClientControl(VScroll);
      ToolTipController.DefaultController.AddClientControl(HScroll);
    }
    /// <summary>
    /// Yields null if the base bar is not an OpHCrkScrollBar; the bar made by CreateHScroll is of
    /// that type.
    /// </summary>
    public new OpHCrkScrollBar HScroll
    {
      get { return base.HScroll as OpHCrkScrollBar; }
    }
    public new OpVCrkScrollBar VScroll
    {
      get { return base.VScroll as OpVCrkScrollBar; }
    }
    /// <summary>
    /// Both bars get the same text; an empty or null text means neither bar returns tooltip info,
    /// so no hint shows.
    /// </summary>
    public void SetScrollToolTip(string toolTip)
    {
      this.VScroll.ToolTip = toolTip;
      this.HScroll.ToolTip = toolTip;
    }
    protected override HCrkScrollBar CreateHScroll()
    {
      OpHCrkScrollBar scrollBar = new Infrastructure.OpHCrkScrollBar(this);
      scrollBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
      return scrollBar;

    }
    protected override VCrkScrollBar CreateVScroll()
    {
      OpVCrkScrollBar scrollBar = new Infrastructure.OpVCrkScrollBar(this);
      scrollBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
      return scrollBar;
    }
    public override void Dispose()
    {
      // Unregistering comes before base.Dispose, while the bars are still reachable through the
      // properties.
      ToolTipController.DefaultController.RemoveClientControl(VScroll);
      ToolTipController.DefaultController.RemoveClientControl(HScroll);
      base.Dispose();
    }
  }
}
