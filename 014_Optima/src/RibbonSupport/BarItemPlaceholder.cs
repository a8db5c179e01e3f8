/*
 * Internal type built from a BarItem, with no members other than its constructor.
 */
using DevExpress.XtraBars;

namespace RibbonSupport
{
   internal class BarItemPlaceholder
   {
      public BarItemPlaceholder(BarItem item)
      {
      }
   }
}
