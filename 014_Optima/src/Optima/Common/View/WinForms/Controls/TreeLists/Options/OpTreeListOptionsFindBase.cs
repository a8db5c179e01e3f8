/*
 * Find options for tree lists that enable incremental search with node expansion and hide the find
 * panel.
 */
using DevExpress.XtraTreeList.Columns;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options
{
    public class OpTreeListOptionsFindBase : TreeListOptionsFind
    {
        /// <summary>
        /// Requires the owning OpTreeListBase, which is handed to the base options class.
        /// </summary>
        public OpTreeListOptionsFindBase(OpTreeListBase treeList) : base(treeList)
        {
            AllowIncrementalSearch = true;
            ExpandNodesOnIncrementalSearch = true;
            AllowFindPanel = false;
        }

        /// <summary>
        /// Each DefaultValue here matches the value set in the constructor, so the designer writes
        /// only changed settings.
        /// </summary>
        [DefaultValue(true)]
        public override bool AllowIncrementalSearch
        {
            get => base.AllowIncrementalSearch;
            set => base.AllowIncrementalSearch = value;
        }

        [DefaultValue(true)]
        public override bool ExpandNodesOnIncrementalSearch
        {
            get => base.ExpandNodesOnIncrementalSearch;
            set => base.ExpandNodesOnIncrementalSearch = value;
        }

        [DefaultValue(false)]
        public override bool AllowFindPanel
        {
            get => base.AllowFindPanel;
            set => base.AllowFindPanel = value;
        }
    }
}
