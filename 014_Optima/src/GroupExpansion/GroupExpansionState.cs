/*
 * Remembers which group rows of a grouped DevExpress grid view are expanded and re-expands them
 * after the grid has been reloaded or regrouped. Saving records each expanded group as the key of
 * one of its data rows plus its nesting level. Restoring collapses everything, maps each key back
 * to a row and climbs to the group at the saved level. SaveExpandedGroups must run before
 * RestoreExpandedGroups, or restore does nothing.
 */
using System;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.GridSupport;
namespace GroupExpansion {
    internal class GroupExpansionState {
        private readonly GridView view;
        private readonly IGridDataAdapter dataAdapter;
        private System.Collections.ArrayList expandedGroups;
        public GroupExpansionState(GridView gridView, IGridDataAdapter gridDataAdapter) {
            view = null;
            dataAdapter = null;
            expandedGroups = null;
            view = gridView;
            dataAdapter = gridDataAdapter;
        }
        public void SaveExpandedGroups() {
            if (view.GroupedColumns.Count == 0)
                return;
            expandedGroups = new System.Collections.ArrayList();
            // Group row handles are negative, starting at -1, so counting down until the first
            // invalid handle visits every group row once.
            for (var i = (-1); i > int.MinValue; i--) {
                if (!view.IsValidRowHandle(i)) return;
                if (view.GetRowExpanded(i)) {
                    var groupInfoEx = new GroupInfo();
                    // A group is identified by a data row it contains, resolved to a stable key
                    // through the adapter, because group handles change when the grid reloads.
                    var nDataRowHandle = view.GetDataRowHandleByGroupRowHandle(i);
                    groupInfoEx.Value = dataAdapter.GetRowKeyByIndex(nDataRowHandle);
                    groupInfoEx.Level = view.GetRowLevel(i);
                    expandedGroups.Add(groupInfoEx);
                }
            }
        }
        public void RestoreExpandedGroups() {
            // Restore is skipped when nothing was saved or the grid is no longer grouped.
            if (expandedGroups == null || view.GroupedColumns.Count == 0)
                return;
            view.BeginUpdate();
            try {
                // Collapsing first ensures only the saved groups end up expanded.
                view.CollapseAllGroups();
                foreach (GroupInfo groupInfoEx in expandedGroups)
                    ExpandGroup(groupInfoEx);
            }
            finally {
                view.EndUpdate();
            }
        }
        private int FindGroupRowHandle(GroupInfo groupInfo, int rowHandle) {
            int parentRowHandle = view.GetParentRowHandle(rowHandle);
            // Walks up the parents until it reaches the saved level, or past the top parent if that
            // level no longer exists above the row.
            for (; view.IsValidRowHandle(parentRowHandle) && view.GetRowLevel(parentRowHandle) != groupInfo.Level; parentRowHandle = view.GetParentRowHandle(parentRowHandle)) ;
            return parentRowHandle;
        }
        private void ExpandGroup(GroupInfo groupInfo) {
            // The returned index is used directly as a data row handle; int.MinValue means the key
            // no longer exists, so that group is skipped.
            var nIndex = dataAdapter.GetRowIndexByKey(groupInfo.Value);
            if (nIndex == int.MinValue) return;
            int groupRowHandle = FindGroupRowHandle(groupInfo, nIndex);
            if (!view.IsValidRowHandle(groupRowHandle)) return;
            // The last argument keeps nested child groups from expanding with it.
            view.SetRowExpanded(groupRowHandle, true, false);
        }
        [Serializable]
        private struct GroupInfo {
            public object Value;
            public int Level;
        }
    }
}
