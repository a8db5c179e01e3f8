/*
 * Derives from the DevExpress ribbon check-item view info with no added behavior; the constructor
 * only forwards its arguments to the base.
 */
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   using DevExpress.XtraBars.Ribbon.ViewInfo;
   using DevExpress.XtraBars.Ribbon;

   public class OpRibbonCheckViewInfo : RibbonCheckItemViewInfo
   {
      public OpRibbonCheckViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item) : base(viewInfo, item)
      {
      }
   }
}
