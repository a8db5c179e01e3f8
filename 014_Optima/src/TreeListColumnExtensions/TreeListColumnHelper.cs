/*
 * Sets Visible only for a TreeListColumn; any other component, or null, is ignored.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraTreeList.Columns;

namespace TreeListColumnExtensions
{
  internal static class TreeListColumnHelper
  {
    internal static void SetVisible(Component component, Boolean visible)
    {
      if (component is TreeListColumn column)
      {
        column.Visible = visible;
      }
    }
  }
}
