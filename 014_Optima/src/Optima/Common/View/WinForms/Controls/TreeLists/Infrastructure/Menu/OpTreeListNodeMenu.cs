/*
 * Context menu for a tree-list node that rebuilds its items on each CreateItems call: an expand or
 * collapse entry, followed by the add-item and add-subitem entries when the tree list's options
 * allow them and the node is an ordinary one.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Menu;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.Menu
{
    public class OpTreeListNodeMenu : TreeListNodeMenu
    {
        /// <summary>
        /// Nodes with either of these Ids never get the add entries.
        /// </summary>
        private const int AddNewNodeId = -100000;
        private const int FilterNodeId = -100001;

        public OpTreeListNodeMenu(TreeList treeList) : base(treeList)
        {
        }

        protected override void CreateItems()
        {
            // Cleared first, so items from a previous build are not carried over.
            this.Items.Clear();
            if (TreeList.OptionsMenu.ShowExpandCollapseItems && Node != null && Node.HasChildren)
            {
                // A collapsed node offers "show children" and an expanded one offers "hide
                // children".
                var id = !Node.Expanded ? TreeListStringId.MenuShowChildren : TreeListStringId.MenuHideChildren;
                this.Items.Add(CreateMenuItem(id, null));
            }

            // && binds tighter than ||, so Default blocks the add entries only when the new-item
            // row is not at the top; True always allows them.
            if ((TreeList.OptionsMenu.ShowAddNodeItems == DevExpress.Utils.DefaultBoolean.False
                || TreeList.OptionsMenu.ShowAddNodeItems == DevExpress.Utils.DefaultBoolean.Default
                && TreeList.OptionsView.NewItemRowPosition != NewItemRowPosition.Top)
                || Node == null || Node.Id == AddNewNodeId
                || Node.Id == FilterNodeId) return;

            // The last argument is true only when the expand or collapse entry was added above.
            this.Items.Add(CreateMenuItem(TreeListStringId.MenuAddItem, null, true, this.Items.Count > 0));
            this.Items.Add(CreateMenuItem(TreeListStringId.MenuAddSubItem, null));
        }
    }
}
