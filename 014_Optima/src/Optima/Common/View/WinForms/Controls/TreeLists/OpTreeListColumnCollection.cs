/*
 * Column collection for the tree list whose factory override makes each column it creates an
 * OpTreeListColumn instead of a plain TreeListColumn.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;

namespace Optima.Common.View.WinForms.Controls.TreeLists
{
	/// <summary>
	/// Kolekcja kolumn dodanych do drzewa
	/// </summary>
	public class OpTreeListColumnCollection : TreeListColumnCollection
	{
		public OpTreeListColumnCollection(TreeList owner) : base(owner)
		{
		}

		protected override TreeListColumn CreateColumn()
		{
			return new OpTreeListColumn();
		}
	}
}
