/*
 * A node visitor that re-expands collapsed nodes whose key, taken from OpTreeListBase.GetNodeKey,
 * appears in the given list. The keys it actually expanded are collected in RestoredExpandedNodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Operations;

public class TreeListRestoreExpandedNodesOperation : TreeListOperation
{
    private OpTreeListBase treeList;
    private IList<object> expandedNodes;
    private List<object> restoredExpandedNodes = new List<object>();

    public TreeListRestoreExpandedNodesOperation(OpTreeListBase treeList, IList<object> expandedNodes)
    {
        this.treeList = treeList;
        this.expandedNodes = expandedNodes;
    }

    public IList<object> RestoredExpandedNodes
    {
        get { return restoredExpandedNodes; }
    }
    public override void Execute(TreeListNode node)
    {
        // Nodes that are already expanded are skipped and not recorded, so RestoredExpandedNodes
        // holds only the nodes this pass changed.
        if (!node.Expanded)
        {
            var currentNodeKey = treeList.GetNodeKey(node);
            if (expandedNodes.Contains(currentNodeKey))
            {
                node.Expanded = true;
                restoredExpandedNodes.Add(currentNodeKey);
            }
        }
    }


    /// <summary>
    /// Only nodes with children are descended into.
    /// </summary>
    public override bool NeedsVisitChildren(TreeListNode node)
    {
        return node.HasChildren;
    }
}
