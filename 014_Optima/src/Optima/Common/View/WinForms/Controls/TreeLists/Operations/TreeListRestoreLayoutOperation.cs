/*
 * A node visitor that reapplies a saved layout by key: check marks, expanded nodes and the focused
 * node. It records which saved keys it met, so the caller can read RestoredSelection,
 * RestoredOpenNodes and RestoredFocusedNode after the traversal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations;

public class TreeListRestoreLayoutOperation : TreeListOperation
{
    private bool invertedSelectionMode;
    private IList<object> selectionList;
    private OpTreeListBase treeList;
    private object selectedKey;
    private IList<object> openNodes;
    private List<object> restoredSelection = new();
    private List<object> restoredOpenNodes = new();
    private TreeListNode restoredFocusedNode;
    private bool keepSelection = true;

    public TreeListRestoreLayoutOperation(OpTreeListBase treeList, IList<object> selectionList, bool invertedSelectionMode, bool keepSelection, object selectedKey, IList<object> openNodes)
    {
        this.treeList = treeList;
        this.invertedSelectionMode = invertedSelectionMode;
        this.selectionList = selectionList;
        this.selectedKey = selectedKey;
        this.openNodes = openNodes;
        this.keepSelection = keepSelection;
    }

    public IList<object> RestoredSelection
    {
        get { return restoredSelection; }
    }
    public IList<object> RestoredOpenNodes
    {
        get
        {
            return restoredOpenNodes;
        }
    }
    public TreeListNode RestoredFocusedNode
    {
        get { return restoredFocusedNode; }
    }

    /// <summary>
    /// Check marks are only ever set to true, never cleared. In normal mode, listed keys get
    /// checked. In inverted mode, every unlisted node gets checked and listed nodes are left as
    /// they are. For example, with list {2} in inverted mode, nodes 1 and 3 are checked and key 2
    /// is still recorded in restoredSelection. When keepSelection is false, this step is skipped
    /// entirely.
    /// </summary>
    public override void Execute(TreeListNode node)
    {
        var currentNodeKey = treeList.GetNodeKey(node);

        if (keepSelection)
        {
            if (selectionList.Contains(currentNodeKey))
            {
                if (!invertedSelectionMode)
                {
                    node.Checked = true;
                }
                restoredSelection.Add(currentNodeKey);
            }
            else if (invertedSelectionMode)
            {
                node.Checked = true;
            }
        }

        // Each node whose key is in openNodes is expanded and recorded, whether or not it was
        // already expanded.
        if (openNodes.Contains(currentNodeKey))
        {
            node.Expanded = true;
            restoredOpenNodes.Add(currentNodeKey);
        }

        // With a null selectedKey no node is focused. If several nodes share the key, the last one
        // visited is kept.
        if (selectedKey != null && selectedKey.Equals(currentNodeKey))
        {
            restoredFocusedNode = node;
        }
    }
    /// <summary>
    /// Children are visited only for nodes that have them.
    /// </summary>
    public override bool NeedsVisitChildren(TreeListNode node)
    {
        return node.HasChildren;
    }
}
