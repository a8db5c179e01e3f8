/*
 * Reads and writes group visibility through OpRibbonPageGroup's own Visible when the group is one.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public static class RibbonPageGroupExtensions
   {
      public static bool GetVisibility(this RibbonPageGroup group)
      {
         if (group is OpRibbonPageGroup)
         {
            return (group as OpRibbonPageGroup).Visible;
         }
         return group.Visible;
      }

      public static void SetVisibility(this RibbonPageGroup group, bool visible)
      {
         // The cast is needed: the new Visible is reached only through the derived type, and only
         // that path raises VisibleChanged.
         if (group is OpRibbonPageGroup)
         {
            (group as OpRibbonPageGroup).Visible = visible;
         }
         else
         {
            group.Visible = visible;
         }
      }
   }
}
