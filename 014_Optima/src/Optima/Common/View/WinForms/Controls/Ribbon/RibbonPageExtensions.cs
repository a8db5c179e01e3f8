/*
 * Reads and writes page visibility through OpRibbonPage's own Visible when the page is one, so
 * VisibleChanged is raised.
 */
using DevExpress.XtraBars.Ribbon;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public static class RibbonPageExtensions
   {
      public static bool GetVisibility(this RibbonPage page)
      {
         if (page is OpRibbonPage)
         {
            return (page as OpRibbonPage).Visible;
         }
         return page.Visible;
      }

      public static void SetVisibility(this RibbonPage page, bool visible)
      {
         // Setting through the base reference would skip the shadowing property and its event.
         if (page is OpRibbonPage)
         {
            (page as OpRibbonPage).Visible = visible;
         }
         else
         {
            page.Visible = visible;
         }
      }
   }


}
