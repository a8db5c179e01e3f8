/*
 * Status bar view info whose only change is to create OpRibbonStatusBarDesignTimeManager for the
 * status bar.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Helpers;


namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public class OpRibbonStatusBarViewInfo : DevExpress.XtraBars.Ribbon.ViewInfo.RibbonStatusBarViewInfo
   {
      public OpRibbonStatusBarViewInfo(RibbonStatusBar statusBar)
          : base(statusBar)
      {
      }

      protected override BaseRibbonDesignTimeManager CreateDesignTimeManager()
      {
         return new OpRibbonStatusBarDesignTimeManager(StatusBar);
      }
   }
}
