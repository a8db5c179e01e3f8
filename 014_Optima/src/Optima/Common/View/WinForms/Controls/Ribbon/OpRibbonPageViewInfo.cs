/*
 * Page header view info that marks every page outside the default category as hot on top of the
 * state the base class works out.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Frames;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Internal;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;


namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public class OpRibbonPageViewInfo : RibbonPageViewInfo
   {
      public OpRibbonPageViewInfo(RibbonViewInfo viewInfo, RibbonPage page)
         : base(viewInfo, page)
      {
      }

      public override ObjectState CalcState()
      {
         var state = base.CalcState();

         // The flag is ORed in. For example, a selected page in a custom category becomes Selected
         // plus Hot, while default-category pages keep the base state unchanged.
         if (!Page.IsInDefaultCategory)
         {
            state |= ObjectState.Hot;
         }
         return state;
      }
   }
}
