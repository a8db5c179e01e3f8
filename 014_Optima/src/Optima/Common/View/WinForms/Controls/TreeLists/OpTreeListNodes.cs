using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;

namespace Optima.Common.View.WinForms.Controls.TreeLists
{
	/// <summary>
	/// Listy kolekcja uchwytów do węzłów drzewa
	/// </summary>
	public class OpTreeListNodes : TreeListNodes
	{
		/// <summary>
		/// This is null when the owner is a plain TreeList, because the "as" cast does not throw.
		/// </summary>
		private OpTreeList treeList;

		/// <summary>
		/// Root collection: the base receives a null parent node.
		/// </summary>
		public OpTreeListNodes(TreeList treeList) : base(treeList, null)
		{
			this.treeList = treeList as OpTreeList;
		}

		/// <summary>
		/// Konstruktor używany do konstruowania nowej kolekcji na potrzeby list dzieci utworzonych node'ów
		/// </summary>
		/// <param name="treeList"></param>
		/// <param name="parentNode"></param>
		public OpTreeListNodes(TreeList treeList, OpTreeListNode parentNode)
			: base(treeList, parentNode)
		{
			// Child collection created by OpTreeListNode.CreateNodes for that node's children.
			this.treeList = treeList as OpTreeList;
		}
	}
}
