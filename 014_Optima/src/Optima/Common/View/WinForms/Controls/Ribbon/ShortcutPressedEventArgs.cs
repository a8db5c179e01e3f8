/*
 * Event data naming the bar item and the shortcut that triggered it, both set once at
 * construction.
 */
using DevExpress.XtraBars;
using System;


namespace Optima.Common.View.WinForms.Controls.Ribbon
{
   public class ShortcutPressedEventArgs : EventArgs
   {
      private readonly BarItem _item;
      private readonly BarShortcut _shortcut;

      public ShortcutPressedEventArgs(BarItem item, BarShortcut shortcut)
      {
         _item = item;
         _shortcut = shortcut;
      }

      public BarItem Item => _item;
      public BarShortcut Shortcut => _shortcut;
   }


}
