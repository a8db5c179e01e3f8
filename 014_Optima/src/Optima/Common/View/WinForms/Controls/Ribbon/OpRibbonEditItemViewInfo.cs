/*
 * Derives from the DevExpress ribbon edit-item view info and adds nothing; the constructor passes
 * the ribbon view info and item straight to the base.
 */
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   using DevExpress.XtraBars.Ribbon.ViewInfo;
   using DevExpress.XtraBars.Ribbon;

   public class OpRibbonEditItemViewInfo : RibbonEditItemViewInfo
   {
      public OpRibbonEditItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item) : base(viewInfo, item)
      {
      }
   }
}
