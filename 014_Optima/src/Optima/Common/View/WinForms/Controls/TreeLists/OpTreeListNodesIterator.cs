using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace Optima.Common.View.WinForms.Controls.TreeLists
{
	/// <summary>
	/// Obiekt iteratora node xtrki reprezentującego listę węzłów drzewa (node lub w rozumieniu listy rodzeństwo węzłów)
	/// </summary>
	public class OpTreeListNodesIterator : TreeListNodesIterator
	{
		private OpTreeList treeList;

		/// <summary>
		/// Derived iterators must pass an OpTreeList.
		/// </summary>
		protected OpTreeListNodesIterator(OpTreeList treeList)
		: base(treeList)
		{
			this.treeList = treeList;
		}

		/// <summary>
		/// Internal entry point that forwards to the protected constructor.
		/// </summary>
		internal OpTreeListNodesIterator(OpTreeList treeList, bool inner)
			: this(treeList)
		{
		}
	}
}
