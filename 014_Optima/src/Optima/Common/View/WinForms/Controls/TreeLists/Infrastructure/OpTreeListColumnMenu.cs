/*
 * Column header menu for OpTreeListBase. CreateItems keeps the DevExpress items but renames the
 * two best-fit entries using project resources. OnMenuItemClick sends sort commands to the tree
 * list's UpdateSortInfo instead of the base handler.
 */
using Optima.Common.View.WinForms.ViewResources;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Menu;
using System;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
    /// <summary>
    /// Reprezentuje menu kolumny treelisty dostosowane do potrzeb projektu Optima
    /// </summary>
    public class OpTreeListColumnMenu : TreeListColumnMenu
    {
        public OpTreeListColumnMenu(TreeList treeList)
            : base(treeList)
        {
        }

        /// <summary>
        /// Kolumna, dla której jest przygotowywane menu
        /// </summary>
        public OpTreeListColumn Column => base.Column as OpTreeListColumn;

        /// <summary>
        /// Powiązana treelista
        /// </summary>
        public OpTreeListBase TreeList => base.TreeList as OpTreeListBase;

        protected override void CreateItems()
        {
            // Items are matched by their Tag (a TreeListStringId) after the base has built them,
            // so only captions change; items with no Tag are left as they are.
            base.CreateItems();

            // tłómaczenie części elementów menu

            foreach (DXMenuItem item in Items)
            {
                if (item.Tag != null)
                {
                    if (item.Tag.Equals(TreeListStringId.MenuColumnBestFit))
                    {
                        item.Caption = ViewResources.OpTreeListResources.BestFit;
                    }
                    else if (item.Tag.Equals(TreeListStringId.MenuColumnBestFitAllColumns))
                    {
                        item.Caption = ViewResources.OpTreeListResources.BestFitAllColumns;
                    }
                }
            }
        }

        protected override void OnMenuItemClick(object sender, System.EventArgs e)
        {
            DXMenuItem item = sender as DXMenuItem;

            // Ascending and descending sort clicks go to UpdateSortInfo and return without calling
            // the base. When Column is null, the click does nothing.
            if (item.Tag is TreeListStringId)
            {
                if ((TreeListStringId)item.Tag == TreeListStringId.MenuColumnSortAscending)
                {
                    if (Column != null)
                    {
                        TreeList.UpdateSortInfo(Column, System.Windows.Forms.SortOrder.Ascending);
                    }
                    return;
                }
                else if ((TreeListStringId)item.Tag == TreeListStringId.MenuColumnSortDescending)
                {
                    if (Column != null)
                    {
                        TreeList.UpdateSortInfo(Column, System.Windows.Forms.SortOrder.Descending);
                    }
                    return;
                }

            }
            // Every other item, including any whose Tag is not a TreeListStringId, keeps the base
            // behaviour.
            base.OnMenuItemClick(sender, e);
        }
    }
}
