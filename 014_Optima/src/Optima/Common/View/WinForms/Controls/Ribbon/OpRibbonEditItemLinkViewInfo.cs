/*
 * Derives from the DevExpress edit-link view info with no new members; the constructor forwards
 * the draw parameters and link to the base.
 */
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   using DevExpress.XtraBars;
   using DevExpress.XtraBars.ViewInfo;

   public class OpRibbonEditItemLinkViewInfo : BarEditLinkViewInfo
   {
      public OpRibbonEditItemLinkViewInfo(BarDrawParameters parameters, BarItemLink link) : base(parameters, link)
      {
      }
   }
}
