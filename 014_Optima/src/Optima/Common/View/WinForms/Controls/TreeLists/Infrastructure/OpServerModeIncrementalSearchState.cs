/*
 * Incremental search for a server-mode tree list, done in two phases. FindNode first walks the
 * loaded nodes from the start node, matching the column's display text against the typed text, as
 * long as each node reports GetPendingChange(). When it reaches a node that does not, or after a
 * full loop, it asks the server-mode source for keys that match the text. It then locates one of
 * those keys, either through the source (ResolveNode, then FindNode) or by walking the visible
 * nodes. Compare is a separate static helper.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
    /// <summary>
    /// Reprezentuje stan przeszukiwania danych w treelist - umożliwia wyszukiwanie po wpisanym tekście w wierszach w których nie ma wyświetlonego sztucznego węzła służacego do obsługi jego rozwijania
    /// Zmiana zachodzi w mothodzie FindNode()
    /// </summary>
    public class OpServerModeIncrementalSearchState : OpIncrementalSearchState
    {
        public OpServerModeIncrementalSearchState(TreeListHandler handler) : base(handler)
        {

        }

        protected override DevExpress.XtraTreeList.Nodes.TreeListNode FindNode(TreeListHandler.IncrementalSearchState.FindNodeArgs e)
        {
            // e is replaced by GetFindNodeParameters before any field is read. Empty text, or a
            // tree without a server-mode source, skips both phases and returns null.
            e = GetFindNodeParameters(e);
            string str = e.Text;
            DevExpress.XtraTreeList.Nodes.TreeListNode startNode = e.StartNode;
            if ((str != string.Empty) && (TreeList.GetServerModeSource() != null))
            {
                str = str.ToLower();
                // If the column has no view info, or its view info does not support incremental
                // search, neither phase runs.
                BaseEditViewInfo vi = TreeList.GetViewInfo(e.Column);
                if ((vi == null) || !vi.IsSupportIncrementalSearch)
                {
                    return null;
                }
                DevExpress.XtraTreeList.Nodes.TreeListNode node = startNode;
                // flag is true only on the first pass, so with IgnoreStartNode the start node is
                // skipped once and the match begins at its neighbour.
                bool flag = true;
                do
                {
                    if (flag && e.IgnoreStartNode)
                    {
                        flag = false;
                    }
                    else
                    {
                        // Each visited node must be an OpTreeListNode, or the cast throws. The
                        // first node whose GetPendingChange() is false ends phase 1 and becomes
                        // the starting point of phase 2.
                        if (((OpTreeListNode)node).GetPendingChange())
                        {
                            // One view info is reused for every node. Assigning this node's cell
                            // value to EditValue makes DisplayText show it as the column editor
                            // would, and both sides are lowercased so the match ignores case.
                            vi.EditValue = node.GetValue((int)e.Column.AbsoluteIndex);
                            if (BaseEdit.StringStartsWidth(vi.DisplayText.ToLower(), str))
                            {
                                return node;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    // With ExpandNodesOnIncrementalSearch the walk steps with the base
                    // GetNextNode/GetPrevNode; otherwise it steps only through visible nodes.
                    // Running off either end returns null unless AllowLoop is set, which wraps to
                    // visible index 0 going down or to VisibleNodesCount - 1 going up.
                    if (e.Down)
                    {
                        if (TreeList.OptionsBehavior.ExpandNodesOnIncrementalSearch)
                        {
                            node = base.GetNextNode(node);
                        }
                        else
                        {
                            node = node.NextVisibleNode;
                        }
                        if (node == null)
                        {
                            if (!e.AllowLoop)
                            {
                                return null;
                            }
                            node = TreeList.GetNodeByVisibleIndex(0);
                        }
                    }
                    else
                    {
                        if (TreeList.OptionsBehavior.ExpandNodesOnIncrementalSearch)
                        {
                            node = base.GetPrevNode(node);
                        }
                        else
                        {
                            node = node.PrevVisibleNode;
                        }
                        if (node == null)
                        {
                            if (!e.AllowLoop)
                            {
                                return null;
                            }
                            node = TreeList.GetNodeByVisibleIndex(TreeList.VisibleNodesCount - 1);
                        }
                    }
                } while (node != startNode);
                // Phase 2: the source returns keys for the column's field name and the lowercased
                // text, and an empty or null result means no match.
                object[] keys = TreeList.GetServerModeSource().GetKeysForRange(e.Column.FieldName, str);
                if (keys == null || keys.Length == 0)
                {
                    return null;
                }
                if (TreeList.OptionsBehavior.ExpandNodesOnIncrementalSearch)
                {
                    // The source picks the next key from the start node's key plus the direction,
                    // ignore and loop options. A null key falls through to the final return null.
                    object startKey = ((OpTreeListNode)e.StartNode).Key;
                    object key = TreeList.GetServerModeSource().ResolveNode(startKey, keys, e.Down, e.IgnoreStartNode, e.AllowLoop);
                    if (key != null)
                    {
                        return TreeList.GetServerModeSource().FindNode(key);
                    }
                }
                else
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode node2 = node;
                    // The start node is skipped only when phase 2 begins on it, for example after
                    // phase 1 made a full loop. Starting at node X, the walk checks X and its
                    // successors, wrapping as above, and stops on reaching the start node. It
                    // returns the first node whose Key is in keys.
                    flag = node == startNode;
                    do
                    {
                        if (flag && e.IgnoreStartNode)
                        {
                            flag = false;
                        }
                        else
                        {
                            object startVisibleKey = ((OpTreeListNode)node2).Key;
                            if (keys.Contains(startVisibleKey))
                            {
                                return node2;
                            }
                        }
                        if (e.Down)
                        {
                            if (TreeList.OptionsBehavior.ExpandNodesOnIncrementalSearch)
                            {
                                node2 = base.GetNextNode(node2);
                            }
                            else
                            {
                                node2 = node2.NextVisibleNode;
                            }
                            if (node2 == null)
                            {
                                if (!e.AllowLoop)
                                {
                                    return null;
                                }
                                node2 = TreeList.GetNodeByVisibleIndex(0);
                            }
                        }
                        else
                        {
                            if (TreeList.OptionsBehavior.ExpandNodesOnIncrementalSearch)
                            {
                                node2 = base.GetPrevNode(node2);
                            }
                            else
                            {
                                node2 = node2.PrevVisibleNode;
                            }
                            if (node2 == null)
                            {
                                if (!e.AllowLoop)
                                {
                                    return null;
                                }
                                node2 = TreeList.GetNodeByVisibleIndex(TreeList.VisibleNodesCount - 1);
                            }
                        }
                    } while (node2 != startNode);
                }
            }
            return null;
        }

        /// <summary>
        /// Removes every whitespace character from both strings, then compares them ignoring case,
        /// so Compare("Ab c", "a bC") returns 0. The sign follows string.Compare.
        /// </summary>
        public static int Compare( string source, string part)
        {

            string noWhiteSourceSpaces = Regex.Replace(source, @"\s", "");
            string noWhiteUserSearchStringSpaces = Regex.Replace(part, @"\s", "");

            return string.Compare(noWhiteSourceSpaces, noWhiteUserSearchStringSpaces, true);
        }

        /// <summary>
        /// Casts the base tree list to OpTreeList; FindNode relies on this cast succeeding.
        /// </summary>
        protected OpTreeList TreeList => base.TreeList as OpTreeList;
    }
}
