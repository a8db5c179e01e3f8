/*
 * Page header layout that creates OpRibbonPageViewInfo for each page, so headers get that class's
 * state calculation.
 */
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;


namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public class OpRibbonPageHeaderViewInfo : RibbonPageHeaderViewInfo
   {
      public OpRibbonPageHeaderViewInfo(OpRibbonViewInfo opRibbonViewInfo) : base(opRibbonViewInfo)
      {
      }

      protected override RibbonPageViewInfo CreatePageViewInfo(RibbonPage page)
      {
         return new OpRibbonPageViewInfo(ViewInfo, page);
      }
   }
}
