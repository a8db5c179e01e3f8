/*
 * Subclasses the DevExpress check-item link without adding any behavior of its own.
 */
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   using DevExpress.XtraBars;
   using DevExpress.XtraBars.Ribbon.ViewInfo;

   public class OpRibbonCheckLink : BarCheckItemLink
   {
      /// <summary>
      /// Protected, so only derived types can call it directly; it passes all three arguments
      /// unchanged to the base.
      /// </summary>
      protected OpRibbonCheckLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, object ALinkedObject) : base(ALinks, AItem, ALinkedObject)
      {
      }
   }
}
