/*
 * Collects the keys of checked nodes while a tree traversal visits them, sorting each checked node
 * into one of two lists. A node whose whole subtree is checked goes to the fully checked list, and
 * its descendants are then skipped. Any other checked node goes to the plain checked list. Results
 * are read through the two array accessors after the traversal.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using Optima.Common.View.WinForms.Controls.TreeLists;
using System;
using System.Collections.Generic;

internal class CheckedKeysCollector : TreeListOperation
{
	private OpTreeListBase treeListBase;

	private List<object> keyList;

	private List<object> keyFalseList;

	public CheckedKeysCollector(OpTreeListBase treeListBase)
	{
		this.keyList = new List<object>();
		this.keyFalseList = new List<object>();
		this.treeListBase = treeListBase;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object[] CheckedKeys()
	{
		return this.keyList.ToArray();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public object[] FullyCheckedKeys()
	{
		return this.keyFalseList.ToArray();
	}

	public override void Execute(TreeListNode node)
	{
		// A fully checked node is recorded here and not also in keyList, so the two lists never
		// share a key.
		bool flag = CheckParentChecked(node);
		if (flag)
		{
			object key = this.treeListBase.GetKey(node);
			this.keyFalseList.Add(key);
		}
		else
		{
			if (node.Checked)
			{
				object key2 = this.treeListBase.GetKey(node);
				this.keyList.Add(key2);
			}
		}
	}

	public override bool NeedsVisitChildren(TreeListNode node)
	{
		// This pruning works only if Execute has already recorded this node, because only Execute
		// fills keyFalseList.
		object key = this.treeListBase.GetKey(node);
		if (this.keyFalseList.Contains(key))
		{
			return false;
		}
		return node.Nodes.Count > 0;
	}

	private bool CheckParentChecked(TreeListNode node)
	{
		// True only when this node and every descendant are checked; a checked leaf is true. With
		// a checked parent whose children are A checked and B unchecked, the result is false, so
		// the parent lands in keyList.
		if (node.Checked)
		{
			bool flag = true;
			TreeListNodes nodes = node.Nodes;
			foreach (TreeListNode node2 in nodes)
			{
				flag &= this.CheckParentChecked(node2);
				if (!flag)
				{
					break;
				}
			}
			return flag;
		}
		return false;
	}
}
