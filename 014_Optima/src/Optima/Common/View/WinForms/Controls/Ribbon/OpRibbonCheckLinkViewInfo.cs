/*
 * Derives from the DevExpress button-link view info and adds no members; the constructor forwards
 * the draw parameters and link unchanged.
 */
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   using DevExpress.XtraBars;
   using DevExpress.XtraBars.ViewInfo;

   public class OpRibbonCheckLinkViewInfo : BarBaseButtonLinkViewInfo
   {
      public OpRibbonCheckLinkViewInfo(BarDrawParameters parameters, BarItemLink link) : base(parameters, link)
      {
      }
   }
}
