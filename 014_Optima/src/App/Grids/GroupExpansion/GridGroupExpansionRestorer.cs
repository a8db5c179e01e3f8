/*
 * Records which group rows of a grouped GridView are expanded and later reapplies that state.
 * SaveExpandedGroups stores each expanded group as a key of one of its data rows, fetched through
 * the adapter, plus the group's nesting level. RestoreExpandedGroups collapses every group and
 * then finds each saved group again from that key. Save must run before Restore; until then
 * Restore does nothing.
 */
using System;
using System.Collections;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.View.WinForms.GridSupport;

namespace App.Grids.GroupExpansion
{
	internal class GridGroupExpansionRestorer
	{
		private readonly GridView view;

		private readonly IGridDataAdapter dataAdapter;

		private ArrayList expandedGroups;

		public GridGroupExpansionRestorer(GridView view, IGridDataAdapter dataAdapter)
		{
			this.view = view;
			this.dataAdapter = dataAdapter;
		}

		public void SaveExpandedGroups()
		{
			// With no grouping the earlier saved list is kept as it is, not cleared.
			if (this.view.GroupedColumns.Count == 0)
			{
				return;
			}
			this.expandedGroups = new ArrayList();
			// Group row handles are negative and count down from -1, so the loop stops at the
			// first handle that is not valid.
			for (int rowHandle = -1; rowHandle > -2147483648; rowHandle--)
			{
				if (!this.view.IsValidRowHandle(rowHandle))
				{
					break;
				}
				if (this.view.GetRowExpanded(rowHandle))
				{
					// A data row key is stored instead of the group handle, so the group is found
					// again by its data, not by its position.
					int dataRowHandleByGroupRowHandle = this.view.GetDataRowHandleByGroupRowHandle(rowHandle);
					GridGroupExpansionRestorer.GroupInfo groupInfo;
					groupInfo.Value = this.dataAdapter.GetRowKeyByIndex(dataRowHandleByGroupRowHandle);
					groupInfo.Level = this.view.GetRowLevel(rowHandle);
					this.expandedGroups.Add(groupInfo);
				}
			}
		}

		public void RestoreExpandedGroups()
		{
			if (this.expandedGroups == null || this.view.GroupedColumns.Count == 0)
			{
				return;
			}
			this.view.BeginUpdate();
			try
			{
				// Collapsing first means only the saved groups end up expanded.
				this.view.CollapseAllGroups();
				foreach (object obj in this.expandedGroups)
				{
					GridGroupExpansionRestorer.GroupInfo groupInfo = (GridGroupExpansionRestorer.GroupInfo)obj;
					this.ExpandGroup(groupInfo);
				}
			}
			finally
			{
				this.view.EndUpdate();
			}
		}

		private int FindGroupRowHandle(GridGroupExpansionRestorer.GroupInfo group, int rowIndex)
		{
			// The search climbs from the data row through its parent groups until the level
			// matches. With two grouped columns and saved Level 0, the first parent is at level 1,
			// so one more step reaches level 0.
			int result = this.view.GetParentRowHandle(rowIndex);
			while (this.view.GetRowLevel(result) != group.Level)
			{
				result = this.view.GetParentRowHandle(result);
			}
			return result;
		}

		private void ExpandGroup(GridGroupExpansionRestorer.GroupInfo group)
		{
			int rowIndexByKey = this.dataAdapter.GetRowIndexByKey(group.Value);
			// int.MinValue means the key is no longer found, so that group is skipped.
			if (rowIndexByKey != -2147483648)
			{
				int rowHandle = this.FindGroupRowHandle(group, rowIndexByKey);
				// The last argument is false, so only this group is expanded and its child groups
				// are not.
				this.view.SetRowExpanded(rowHandle, true, false);
			}
		}

		[Serializable]
		private struct GroupInfo
		{
			public object Value;

			public int Level;
		}
	}
}
