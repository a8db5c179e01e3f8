/*
 * Finds the first tree list node whose key, from OpTreeListBase.GetNodeKey, equals a given value:
 * the tree list calls Execute on each visited node, and CanContinueIteration stops it once Node
 * holds a match.
 */
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations;

public class TreeListOperationFindNodeByKeyFieldValue
	: TreeListOperation
{
	#region Fields
	private readonly object value;
	private readonly string fieldName;
	private readonly bool isNullValue;
	private TreeListNode node;
	#endregion //Fields

	public TreeListOperationFindNodeByKeyFieldValue(object val, string fieldName)
		: base()
	{
		this.value = val;
		this.fieldName = fieldName;
		this.node = null;
		this.isNullValue = TreeListData.IsNull(val);
	}

	public override bool CanContinueIteration(TreeListNode node)
	{
		// Returning false after a match ends the iteration, so Node keeps the first match.
		return Node == null;
	}

	public override void Execute(TreeListNode node)
	{
		object key = (node.TreeList as OpTreeListBase).GetNodeKey(node);
		if (Equals(key))
			this.node = node;
	}

	private bool Equals(object a)
	{
		// A search value that counts as null matches only by reference; other values use
		// Object.Equals, so a boxed 5 equals a key boxed 5.
		if (IsNull)
			return ReferenceEquals(value, a);

		return global::System.Object.Equals(value, a);
	}

	#region Other Properties

	protected bool IsNull
	{
		get
		{
			return isNullValue;
		}
	}

	public TreeListNode Node
	{
		get
		{
			return node;
		}
	}

	#endregion //Other Properties
}
