/*
 * Event data that carries the bar item link a popup concerns, set once at construction.
 */
using DevExpress.XtraBars;
using System;


namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public class ItemPopupEventArgs : EventArgs
   {
      private readonly BarItemLink _link;

      public ItemPopupEventArgs(BarItemLink link)
      {
         _link = link;
      }

      public BarItemLink Link => _link;
   }
}
