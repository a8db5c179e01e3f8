// Stands in for DevExpress.XtraTreeList.Localization: the tree's string ids and the active localizer (English text from the id's name unless a subclass gives another).
using DevExpress.Utils.Localization;

namespace DevExpress.XtraTreeList.Localization
{
    public enum TreeListStringId
    {
        BestFitAllColumns, BestFitMenu, ClearAllSorting, MenuAddChildNode, MenuAddItem, MenuAddSiblingNode, MenuAddSubItem, MenuCollapse, MenuColumnBestFit,
        MenuColumnBestFitAllColumns, MenuColumnSortAscending, MenuColumnSortDescending, MenuExpand, MenuFooterAllNodes, MenuFooterAverage, MenuFooterCount,
        MenuFooterMax, MenuFooterMin, MenuFooterNone, MenuFooterSum, MenuHideChildren, MenuShowChildren, SortAscending, SortDescending, UngroupColumn
    }

    public class TreeListLocalizer : XtraLocalizer<TreeListStringId>
    {
        private static TreeListLocalizer active;
        /// <summary>The localizer the tree takes its texts from.</summary>
        public static TreeListLocalizer Active { get => active ?? (active = CreateDefaultLocalizer()); set => active = value; }
        public static TreeListLocalizer CreateDefaultLocalizer() => new TreeListResLocalizer();
    }

    public class TreeListResLocalizer : TreeListLocalizer { }
}
