/*
 * Subclasses the DevExpress edit-item link and leaves its behavior unchanged.
 */
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   using DevExpress.XtraBars;

   public class OpRibbonEditItemLink : BarEditItemLink
   {
      /// <summary>
      /// Protected, so only derived types reach it; it hands every argument straight to the base.
      /// </summary>
      protected OpRibbonEditItemLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, object ALinkedObject) : base(ALinks, AItem, ALinkedObject)
      {
      }
   }
}
