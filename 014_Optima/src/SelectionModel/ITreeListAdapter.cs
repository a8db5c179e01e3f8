/*
 * Key-based node queries over a tree list that combine the data adapter and column handler
 * contracts, with children, ancestors and descendants all addressed by an object key.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraTreeList.Nodes;
using Optima.Common.View.WinForms.Controls.TreeLists;
using TreeListColumns;

namespace SelectionModel;

internal interface ITreeListAdapter : ITreeListDataAdapter, ITreeListColumnHandler
{
	int GetTopLevelNodeCount();

	int GetNodeCount();

	int GetChildCount(object pKey);

	bool HasChildren(object pKey);

	TreeListNode FindNode(object pKey);

	IList GetChildNodes(object pKey);

	IList GetAncestors(object pKey);

	object[] GetCurrentAndDescendantKeys(object pKey);

	IList GetDescendants(object pKey);

	object[] GetKeysForRange(string pTable, string pKeysFieldName);

	object ResolveNode(object pParentKey, object[] pKeys, bool pKeysUnion, bool pOnlyDescendants, bool pIgnoreCutRootNode);

	/// <summary>
	/// Takes a list of keys and returns an array, and pRemoveDescendants decides whether descendant
	/// keys are kept.
	/// </summary>
	object[] ExpandKeys(IList<object> pKeys, bool pRemoveDescendants);

	/// <summary>
	/// BeginUpdate and EndUpdate bracket batched changes and belong together, while RebuildIndex is
	/// a separate step.
	/// </summary>
	void BeginUpdate();

	void EndUpdate();

	void RebuildIndex();

	DataColumnCollection GetDataColumns();
}
