/*
 * Node context menu that clears the base items and builds its own.
 */
using DevExpress.XtraTreeList.Localization;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
    /// <summary>
    /// Reprezenujte menu kontekstowe treelisty
    /// </summary>
    public class OpTreeListNodeMenu : DevExpress.XtraTreeList.Menu.TreeListNodeMenu
    {
        public OpTreeListNodeMenu(DevExpress.XtraTreeList.TreeList treeList) : base(treeList)
        {
        }

        protected override void CreateItems()
        {
            this.Items.Clear();
            if (TreeList.OptionsMenu.ShowExpandCollapseItems)
            {
                // One expand or collapse item is added, only for a node with children, chosen by
                // the node's current Expanded state.
                if (Node != null && Node.HasChildren)
                {
                    this.Items.Add(CreateMenuItem(Node.Expanded ? TreeListStringId.MenuCollapse : TreeListStringId.MenuExpand, null));
                }
            }
            // Add-child and add-sibling items appear when ShowAddNodeItems is True, or is Default
            // while a new-item row is shown, for a non-null node whose Id is neither -100000 nor
            // -100001.
            if ((TreeList.OptionsMenu.ShowAddNodeItems == DevExpress.Utils.DefaultBoolean.True || (TreeList.OptionsMenu.ShowAddNodeItems == DevExpress.Utils.DefaultBoolean.Default && TreeList.OptionsView.NewItemRowPosition != DevExpress.XtraTreeList.NewItemRowPosition.None)) && (this.Node != null && this.Node.Id != -100000 && this.Node.Id != -100001))
            {
                this.Items.Add(CreateMenuItem(TreeListStringId.MenuAddChildNode, null, true, this.Items.Count > 0));
                this.Items.Add(CreateMenuItem(TreeListStringId.MenuAddSiblingNode, null, true, false));
            }
        }
    }
}
