/*
 * Incremental search for tree lists backed by a VirtualTreeGetter. It first scans the loaded nodes
 * by display text. If the scan finds no match, it asks the getter for matching row keys and
 * locates a node by key. It starts from the normalized arguments of the base state, and returns
 * null when the text is empty or no getter is set.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using static DevExpress.XtraTreeList.Handler.TreeListHandler;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure.States;

public class OpServerModeIncrementalSearchState : OpIncrementalSearchState
{
    public OpServerModeIncrementalSearchState(TreeListHandler handler)
        : base(handler)
    {
    }

    /// <summary>
    /// GetFindNodeParameters runs first, so unless the start node is skipped, the search begins at
    /// the first root node.
    /// </summary>
    protected override TreeListNode FindNode(FindNodeArgs e)
    {
        e = GetFindNodeParameters(e);

        string text = e.Text;
        TreeListNode startNode = e.StartNode;
        // Matching is case-insensitive because both the search text and each display text are
        // lowercased.
        if (text != string.Empty && TreeList.VirtualTreeGetter != null)
        {
            text = text.ToLower();
            BaseEditViewInfo viewInfo = TreeList.GetViewInfo(e.Column);
            // Returns null at once when the column's editor has no view info or does not support
            // incremental search.
            if (viewInfo == null || !viewInfo.IsSupportIncrementalSearch) return null;

            TreeListNode node = startNode;
            bool isFirst = true;

            // The first pass walks from the start node in the search direction. It stops at the
            // first node whose NodeAvailable returns false, and node is left pointing at that
            // node. It also stops after coming back around to startNode.
            do
            {
                if (isFirst && e.IgnoreStartNode)
                {
                    isFirst = false;
                }
                else
                {
                    // A node that is not available ends the local scan, so only the run of
                    // available nodes next to the start is compared.
                    if (((OpTreeListNode)node).NodeAvailable())
                    {
                        // The column value is fed into the shared view info to get the formatted
                        // DisplayText. For example, text "Ab" becomes "ab" and matches a display
                        // text "Abc" by prefix.
                        viewInfo.EditValue = node.GetValue(e.Column.AbsoluteIndex);

                        if (BaseEdit.StringStartsWidth(viewInfo.DisplayText.ToLower(), text))
                        {
                            return node;
                        }
                    }
                    else
                        break;
                }
                // With ExpandNodesOnIncrementalSearch the base state's GetNextNode or GetPrevNode
                // is used; otherwise only visible nodes are stepped. At the end of the list the
                // walk wraps to the first or last visible node when AllowLoop is set, and returns
                // null when it is not.
                if (e.Down)
                {
                    if (TreeList.OptionsBehavior.ExpandNodesOnIncrementalSearch)
                    {
                        node = GetNextNode(node);
                    }
                    else
                    {
                        node = node.NextVisibleNode;
                    }
                    if (node == null)
                    {
                        if (!e.AllowLoop) return null;
                        node = TreeList.GetNodeByVisibleIndex(0);
                    }
                }
                else
                {
                    if (TreeList.OptionsBehavior.ExpandNodesOnIncrementalSearch)
                    {
                        node = GetPrevNode(node);
                    }
                    else
                    {
                        node = node.PrevVisibleNode;
                    }
                    if (node == null)
                    {
                        if (!e.AllowLoop) return null;
                        node = TreeList.GetNodeByVisibleIndex(TreeList.VisibleNodesCount - 1);
                    }
                }
            } while (node != startNode);

            // The second pass asks the getter for the keys of rows whose FieldName value matches
            // the lowercased text. No keys means no result.
            object[] findKeys = TreeList.VirtualTreeGetter.FindRows(e.Column.FieldName, text);
            if (findKeys == null || findKeys.Length == 0) return null;

            // In expand mode the getter picks the target key relative to the start node's key and
            // resolves it to a node. A null key falls through to return null.
            if (TreeList.OptionsBehavior.ExpandNodesOnIncrementalSearch)
            {
                object startKey = ((OpTreeListNode)e.StartNode).Key;
                object nodeKey = TreeList.VirtualTreeGetter.FindNodeByFieldValueCore(startKey, findKeys, e.Down, e.IgnoreStartNode, e.AllowLoop);
                if (nodeKey != null)
                {
                    return TreeList.VirtualTreeGetter.GetNodeByIdentifierCore(nodeKey);
                }
            }
            else
            {
                // The walk resumes from where the first pass stopped and compares each node's Key
                // against the found keys. The start node is skipped only if the walk begins on it
                // and IgnoreStartNode is set.
                TreeListNode node2 = node;
                isFirst = node == startNode;
                do
                {
                    if (isFirst && e.IgnoreStartNode)
                    {
                        isFirst = false;
                    }
                    else
                    {
                        object nodeKey = ((OpTreeListNode)node2).Key;
                        if (findKeys.Contains(nodeKey))
                        {
                            return node2;
                        }
                    }
                    if (e.Down)
                    {
                        if (TreeList.OptionsBehavior.ExpandNodesOnIncrementalSearch)
                        {
                            node2 = GetNextNode(node2);
                        }
                        else
                        {
                            node2 = node2.NextVisibleNode;
                        }
                        if (node2 == null)
                        {
                            if (!e.AllowLoop) return null;
                            node2 = TreeList.GetNodeByVisibleIndex(0);
                        }
                    }
                    else
                    {
                        if (TreeList.OptionsBehavior.ExpandNodesOnIncrementalSearch)
                        {
                            node2 = GetPrevNode(node2);
                        }
                        else
                        {
                            node2 = node2.PrevVisibleNode;
                        }
                        if (node2 == null)
                        {
                            if (!e.AllowLoop) return null;
                            node2 = TreeList.GetNodeByVisibleIndex(TreeList.VisibleNodesCount - 1);
                        }
                    }
                }
                while (node2 != startNode);
            }
        }
        return null;
    }

    /// <summary>
    /// Removes every whitespace character from both strings and then compares them ignoring case,
    /// so "A b" and "ab" compare as 0.
    /// </summary>
    public static int Compare(string source, string part)
    {
        string staffSource = Regex.Replace(source, "\\s", "");
        string staffPart = Regex.Replace(part, "\\s", "");
        return string.Compare(staffSource, staffPart, true);
    }
    protected OpTreeList TreeList => base.TreeList as OpTreeList;
}
