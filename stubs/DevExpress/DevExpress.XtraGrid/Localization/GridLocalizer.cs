// Stands in for DevExpress.XtraGrid.Localization: the grid's string ids and the active localizer (English text from the id's name unless a subclass gives another).
using DevExpress.Utils.Localization;

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId
    {
        ColumnViewCustomizationFormTabLayoutNewCustomization, CustomizationFormColumnHint, FilterOlder, MenuColumnBestFit, MenuColumnClearGrouping,
        MenuColumnClearSorting, MenuColumnColumnCustomization, MenuColumnGroup, MenuColumnGroupBox, MenuColumnRemoveColumn, MenuColumnShowColumnCustomization,
        MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnUnGroup, MenuFooterAverage, MenuFooterCount, MenuFooterMax, MenuFooterMin,
        MenuFooterNone, MenuFooterSum, MenuFooterSummary, MenuGroupPanelFullCollapse, MenuGroupPanelFullExpand
    }

    public class GridLocalizer : XtraLocalizer<GridStringId>
    {
        private static GridLocalizer active;
        /// <summary>The localizer the grid takes its texts from.</summary>
        public static GridLocalizer Active { get => active ?? (active = CreateDefaultLocalizer()); set => active = value; }
        public static GridLocalizer CreateDefaultLocalizer() => new GridResLocalizer();
    }

    public class GridResLocalizer : GridLocalizer { }
}
