/*
 * Limits node check boxes in a tree list to nodes at a chosen level or deeper. Level -1 allows all
 * levels, and each value set is also copied to the tree's CheckLevel. For shallower nodes,
 * BeforeCheckNode refuses the check and the draw handler paints the box disabled; when NeedHide is
 * true it also marks the event handled, so the default box is not drawn. Example: with Level 2, a
 * node at level 1 cannot be checked and shows no box, while a node at level 3 behaves normally.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms.Controls.Inner;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options
{
    public class OpTreeListHideCheckBoxHelper
    {
        int _level;
        readonly OpInnerTreeSublist_WithCellMerging _treeList;

        bool _needHide;

        public OpTreeListHideCheckBoxHelper(OpInnerTreeSublist_WithCellMerging treeList)
        {
            _level = -1;
            _needHide = true;

            _treeList = treeList;

            _treeList.CustomDrawNodeCheckBox += _treeList_CustomDrawNodeCheckBox;
            _treeList.BeforeCheckNode += _treeList_BeforeCheckNode;
        }

        public int Level
        {
            get { return _level; }
            set
            {
                _level = value;
                _treeList.CheckLevel = value;
            }
        }

        public bool NeedHide
        {
            get { return _needHide; }
            set
            {
                _needHide = value;
                // Refreshing repaints the tree so that existing check boxes switch between hidden
                // and disabled at once.
                _treeList.Refresh();
            }
        }

        bool IsLevelAssociated(TreeListNode node)
        {
            if (Level == -1) return true;
            return node.Level >= Level;
        }

        private void _treeList_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            e.CanCheck = IsLevelAssociated(e.Node);
        }

        private void _treeList_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            bool isLevelAssociated = IsLevelAssociated(e.Node);

            if (isLevelAssociated)
            {
                return;
            }

            // Hides checkboxes
            e.ObjectArgs.State = ObjectState.Disabled;
            e.Handled = NeedHide;
        }
    }
}
