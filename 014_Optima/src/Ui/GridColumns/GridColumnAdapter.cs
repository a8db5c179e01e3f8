/*
 * Wraps a DevExpress grid column that must also implement IGridColumn. It applies option,
 * customization and visibility rules that keep the column's visibility, grouping and show/hide
 * option consistent. The constructor rejects a null column and one without IGridColumn, so both
 * fields are set afterwards.
 */
namespace Ui.GridColumns
{
    using DevExpress.XtraGrid.Columns;
    using Optima.Common.View.WinForms.Controls;
    using System;
    using System.ComponentModel;

    internal class GridColumnAdapter
    {
        #region Fields (2) 

        private readonly GridColumn column;
        private readonly IGridColumn gridColumn;

        #endregion Fields 

        #region Constructors (1) 

        internal GridColumnAdapter(GridColumn column)
        {
            _ = column ?? throw new ArgumentNullException(nameof(column));
            this.column = column;
            this.gridColumn = column as IGridColumn;
            _ = this.gridColumn ?? throw new ArgumentException("Column must implement the IGridColumn interface.", nameof(column));
        }

        #endregion Constructors 

        #region Methods (3) 

        // Internal Methods (3) 

        internal bool TryGetColumnOption([Localizable(false)]string propertyName, out bool value)
        {
            // Returns true only for names it knows. FilterMode and SortMode report false,
            // OptionsFilter reports true, and any other name returns false with value false.
            switch (propertyName)
            {
                case nameof(GridColumn.FilterMode):
                case nameof(GridColumn.SortMode):
                    value = false;
                    return true;

                case nameof(GridColumn.OptionsFilter):
                    value = true;
                    return true;

                default:
                    value = false;
                    return false;
            }
        }

        internal void ApplyCustomization(bool allowShow, bool allowShowHide)
        {
            if (this.gridColumn != null)
                this.gridColumn.IsCustomizationAllowShow = allowShow;

            // A column that may not be shown is also ungrouped (GroupIndex -1), so it cannot stay
            // a grouping column.
            if (!allowShow)
            {
                this.column.OptionsColumn.AllowShowHide = false;
                this.column.Visible = false;
                this.column.GroupIndex = -1;
                return;
            }

            this.column.OptionsColumn.AllowShowHide = allowShowHide;
            // When the user may not show or hide the column, a hidden column is made visible, so
            // it does not stay hidden while that option is off.
            if (!this.column.OptionsColumn.AllowShowHide && !this.column.Visible)
                this.column.Visible = true;
        }

        internal void ApplyVisibility(bool visible)
        {
            // A grouped column (GroupIndex 0 or more) is left as it is when asked to show. To hide
            // it, it is first ungrouped and then hidden.
            if (this.column.GroupIndex >= 0)
            {
                if (visible)
                    return;
                this.column.GroupIndex = -1;
                this.column.Visible = false;
            }
            else
                this.column.Visible = visible;
        }

        #endregion Methods 
    }
}
