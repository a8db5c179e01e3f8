/*
 * Status bar that plugs in OpRibbonStatusBarViewInfo, which in turn supplies the Op design-time
 * manager.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Drawing;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{   
   [ToolboxItem(true)]
   public class OpRibbonStatusBar : RibbonStatusBar
   {
      public OpRibbonStatusBar()
      {
      }

      public OpRibbonStatusBar(RibbonControl ribbon) : base(ribbon)
      {
      }

      protected override DevExpress.XtraBars.Ribbon.ViewInfo.RibbonStatusBarViewInfo CreateViewInfo()
      {
         return new OpRibbonStatusBarViewInfo(this);
      }
   }
}
