/*
 * Status bar designer manager that makes sure the editors menu exists before the base class
 * rebuilds the group menu.
 */
using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Helpers;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public class OpRibbonStatusBarDesignTimeManager : RibbonStatusBarDesignTimeManager
   {
      public OpRibbonStatusBarDesignTimeManager(RibbonStatusBar statusBar)
          : base(statusBar)
      {
      }

      protected override void UpdateGroupMenu(bool enableGallery, bool enableButtonGroup)
      {
         // Created on the first call only, so base.UpdateGroupMenu always finds it set; later
         // calls reuse it.
         if (editorsMenu == null)
         {
            editorsMenu = this.CreateEditorsMenu();
         }
         base.UpdateGroupMenu(enableGallery, enableButtonGroup);
      }
   }


}
