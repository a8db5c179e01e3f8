using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Nodes;

using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.TreeLists
{
    /// <summary>
    /// Rozwijanie wszystkich węzłów w drzewie drzewie. W parametrze przekazujemy listę danych (kolekcja rekordów w kolekcji DataSet), 
    /// za które zostaną rozwinięte wszystkie węzły 
    /// </summary>
    public class TreeListRestoreExpandedNodesOperation : TreeListOperation
    {
        private OpTreeListBase treeList = null;
        private IList<object> expandedNodes = null;
        private List<object> restoredExpandedNodes = new List<object>();

        /// <summary>
        /// Rozwijanie wszystkich węzłów w drzewie drzewie. W parametrze przekazujemy listę danych (kolekcja rekordów w kolekcji DataSet), 
        /// za które zostaną rozwinięte wszystkie węzły 
        /// </summary>
        /// <param name="treeList">Kontrolka drzewa</param>
        /// <param name="expandedNodes">Lista danych (kolekcja rekordów w kolekcji DataSet), za które zostaną rozwinięte wszystkie węzły</param>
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
            // Nodes that are already open are skipped, so RestoredExpandedNodes lists only the
            // keys this pass opened itself.
            if (!node.Expanded)
            {
                object nodeKey = treeList.GetNodeKey(node);
                // Keys are compared with the values GetNodeKey returns, so the list must hold keys
                // of the same type and value.
                if (expandedNodes.Contains(nodeKey))
                {
                    node.Expanded = true;
                    restoredExpandedNodes.Add(nodeKey);
                }
            }
        }

        /// <summary>
        /// Descent depends on HasChildren, not Expanded, so a listed branch inside an unlisted,
        /// collapsed parent is still opened.
        /// </summary>
        public override bool NeedsVisitChildren(TreeListNode node)
        {
            return node.HasChildren;
        }
    }
}
