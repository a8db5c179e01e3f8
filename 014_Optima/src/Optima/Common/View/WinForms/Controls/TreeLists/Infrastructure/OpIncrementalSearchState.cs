/*
 * Limits incremental search to sorted trees, searching the first sort column and restarting from
 * the first root node unless the start node is skipped. The constructor hooks UseCustomPopupMenu
 * so node, column or footer menus are picked by hit test; all members use TreeList, the base tree
 * cast to OpTreeListBase.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure {
	public class OpIncrementalSearchState : TreeListHandler.IncrementalSearchState {
		public OpIncrementalSearchState(TreeListHandler handler) : base(handler) {
            TreeList.UseCustomPopupMenu += TreeList_UseCustomPopupMenu;
		}
		protected override bool DoIncrementalSearch(string text) {
			// No sorted column means there is nothing to search, so the search fails.
			if(TreeList.SortedColumnCount == 0)
				return false;
			TreeList.FocusedColumn = TreeList.GetSortColumn(0);
			return base.DoIncrementalSearch(text);
		}
		protected override bool DoIncrementalSearchKeyDown(System.Windows.Forms.KeyEventArgs e) {
			var result = base.DoIncrementalSearchKeyDown(e);
			// When the base handler declines the key, two fixed Control-modified key combinations
			// are still reported as handled.
			if(!result && (e.KeyData == (System.Windows.Forms.Keys.Back|System.Windows.Forms.Keys.Space|System.Windows.Forms.Keys.Control) || e.KeyData == (System.Windows.Forms.Keys.RButton|System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control))) {
				return true;
			}
			return result;
		}
		protected override TreeListNode FindNode(FindNodeArgs e) {
			e = GetFindNodeParameters(e);
			return base.FindNode(e);
		}
		protected FindNodeArgs GetFindNodeParameters(FindNodeArgs e) {
			// Searches that don't skip their start node begin at the first root node, keeping the
			// column, text, loop and direction.
			if(!e.IgnoreStartNode) {
				return new FindNodeArgs(TreeList.Nodes.FirstNode, e.Column, e.Text, e.IgnoreStartNode, e.AllowLoop, e.Down);
			}
			return e;
		}
		protected virtual void TreeList_UseCustomPopupMenu(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e) {
			TreeListMenu menu = null;
			var ht = e.HitInfo?.HitTest;
			if(ht != null) {
				// The checks run in order and each later match replaces the menu, so footer beats
				// column beats node; with no match the menu is set to null.
				if(IsHitTestNodeArea(ht.HitInfoType) ||
					ht.HitInfoType == HitInfoType.EmptyRow ||
					ht.HitInfoType == HitInfoType.SourceIndicator) {
					menu = new OpTreeListNodeMenu(TreeList);
					menu.Init(ht.Node);
				}
				if(TreeList.OptionsMenu.EnableColumnMenu && 
					(ht.HitInfoType == HitInfoType.Column || ht.HitInfoType == HitInfoType.Filter)) {
					menu = new OpTreeListColumnMenu(TreeList);
					menu.Init(ht.ColumnInfo.Column);
				}
				if(TreeList.OptionsMenu.EnableFooterMenu &&
					ht.FooterItem != null) {
					menu = new OpTreeListFooterMenu(TreeList);
					menu.Init(ht);
				}
				e.Menu = menu;
			}
		}
		protected OpTreeListBase TreeList { get { return base.TreeList as OpTreeListBase; } }
	}
}
