using DevExpress.XtraTreeList.Nodes;

using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls.TreeLists
{
	public static class TreeListNodeExtensions
	{
		/// <summary>
		/// Obiekt TreeListNodes w którym siedzi node
		/// </summary>
		/// <param name="node">Węzeł</param>
		/// <returns>TreeListNodes</returns>
		public static TreeListNodes GetOwner(this TreeListNode node)
		{
			// Nawet jeżeli node jest korzeniem to i tak node.ParentNode zwraca stoicko null,
			// więc jeżeli rzeczywiście będziemy chcieli pobrać owner z którego jest ten node.
			// Jeżeli owner faktycznie jest null to będziemy mieli wyjątek informujący o tym
			// że próbujemy odnieść się do nullowej referencji
			if (node.ParentNode != null)
			{
				return node.ParentNode.Nodes;
			}

			// Reached only without a parent; OpTreeListNode exposes its owner, skipping
			// reflection.
			if (node is OpTreeListNode)
			{
				return ((OpTreeListNode)node).Owner;
			}

			// Last resort reads the private "owner" field by name; "as" yields null if the value
			// isn't a TreeListNodes.
			return ReflectionHelper.GetField(typeof(TreeListNode), node, "owner") as TreeListNodes;
		}
	}
}
