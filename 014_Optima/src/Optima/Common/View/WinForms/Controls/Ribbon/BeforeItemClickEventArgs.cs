/*
 * Click event data that also carries a menu default item, which is set once in the constructor and
 * exposed read-only.
 */
using DevExpress.XtraBars;


namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public class BeforeItemClickEventArgs : ItemClickEventArgs
   {
      private readonly BarItem _menuDefaultItem;

      public BeforeItemClickEventArgs(BarItem barItem, BarItemLink link, BarItem menuDefaultItem)
          : base(barItem, link)
      {
         _menuDefaultItem = menuDefaultItem;
      }        

      public BarItem MenuDefaultItem => _menuDefaultItem;
   }


}
