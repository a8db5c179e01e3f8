/*
 * Adjusts a DevExpress grid column's chooser, show/hide and grouping state from boolean settings;
 * the column must also implement IGridColumn, which is checked once at construction.
 * ApplyVisibility ties whether the column appears in the chooser to its visibility and grouping.
 * ApplyGroupedVisibility shows or hides the field while keeping an existing grouping.
 * TryGetColumnOption answers fixed values for a few option names.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;

namespace Grid.Columns
{
    internal class ColumnVisibilityController
    {
        private readonly GridColumn column;
        private readonly Optima.Common.View.WinForms.Controls.IGridColumn dxgridColumn;

        internal ColumnVisibilityController(GridColumn column)
        {
            if (column == null)
            {
                throw new ArgumentNullException("column");
            }

            this.column = column;

            // The as-cast gives null for a column without the interface, so the constructor fails
            // here with an ArgumentException rather than on a later null dereference.
            dxgridColumn = column as Optima.Common.View.WinForms.Controls.IGridColumn;
            if (dxgridColumn == null)
            {
                throw new ArgumentException("Column must implement the IGridColumn interface.", "column");
            }
        }

        /// <summary>
        /// Names match exactly and case-sensitively; any other name, including null, returns false
        /// with val false.
        /// </summary>
        internal bool TryGetColumnOption([Localizable(false)]string propertyName, out bool val)
        {
            switch (propertyName)
            {
                case "FilterMode":
                case "SortMode":
                    val = false;
                    return true;
                case "OptionsFilter":
                    val = true;
                    return true;
                default:
                    val = false;
                    return false;
            }
        }

        internal void ApplyVisibility(bool showColumnInChooser, bool showColumnVisibility)
        {
            if (dxgridColumn != null)
            {
                dxgridColumn.IsCustomizationAllowShow = showColumnInChooser;
            }

            // A column kept out of the chooser is also hidden, locked against show/hide and
            // removed from grouping, so it cannot stay in the group panel.
            if (!showColumnInChooser)
            {
                column.OptionsColumn.AllowShowHide = false;
                column.Visible = false;
                column.GroupIndex = -1;
            }
            else
            {
                column.OptionsColumn.AllowShowHide = showColumnVisibility;
                // If the user cannot toggle the column, a hidden column is forced visible; for
                // example, (true, false) on a hidden column makes it visible.
                if (!column.OptionsColumn.AllowShowHide && !column.Visible)
                {
                    column.Visible = true;
                }
            }
        }

        internal void ApplyGroupedVisibility(bool showColumnField)
        {
            // A grouped column is ungrouped and hidden only when hiding is asked for; asking to
            // show it leaves it grouped.
            if (column.GroupIndex >= 0)
            {
                if (!showColumnField)
                {
                    column.GroupIndex = -1;
                    column.Visible = false;
                }
            }
            else
            {
                column.Visible = showColumnField;
            }
        }
    }
}
