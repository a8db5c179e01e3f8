/*
 * Wraps a grid column that must also implement IGridColumn and applies customization and
 * visibility rules to it; the constructor throws for null or for a column without that interface.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using Optima.Common.View.WinForms.Controls;

namespace GridColumnCustomization
{
  internal class GridColumnWrapper
  {
    private readonly GridColumn _column;

    private readonly IGridColumn _extColumn;

    internal GridColumnWrapper(GridColumn column)
    {
      if (column == null)
      {
        throw new ArgumentNullException("column");
      }

      _column = column;
      _extColumn = column as IGridColumn;

      if (_extColumn == null)
      {
        throw new ArgumentException(
          "Column must implement the IGridColumn interface.",
          "column");
      }
    }

    internal Boolean TryGetPropertyPolicy(
      [Localizable(false)]
      String propertyName,
      out Boolean propertyValue)
    {
      // Gives a fixed answer for three property names and returns false for any other, leaving the
      // value false.
      switch (propertyName)
      {
        case "FilterMode":
        case "SortMode":
          propertyValue = false;
          return true;

        case "OptionsFilter":
          propertyValue = true;
          return true;

        default:
          propertyValue = false;
          return false;
      }
    }

    internal void ApplyCustomization(Boolean allowCustomizationShow, Boolean allowShowHide)
    {
      if (_extColumn != null)
      {
        _extColumn.IsCustomizationAllowShow = allowCustomizationShow;
      }

      if (allowCustomizationShow)
      {
        _column.OptionsColumn.AllowShowHide = allowShowHide;
        // A column the user cannot hide is forced visible, so it can't stay hidden with no way to
        // show it again.
        if (!_column.OptionsColumn.AllowShowHide && !_column.Visible)
        {
          _column.Visible = true;
        }
      }
      else
      {
        _column.OptionsColumn.AllowShowHide = false;
        _column.Visible = false;
        _column.GroupIndex = -1;
      }
    }

    internal void ApplyVisibility(Boolean visible)
    {
      // A grouped column (GroupIndex 0 or more) is only changed when hiding, which also ungroups
      // it; showing leaves it as is.
      if (_column.GroupIndex >= 0)
      {
        if (!visible)
        {
          _column.GroupIndex = -1;
          _column.Visible = false;
        }
      }
      else
      {
        _column.Visible = visible;
      }
    }
  }
}
