namespace Optima.Common.View.WinForms.Controls.TreeLists
{
	using System;
	using System.Collections.Generic;
	using DevExpress.XtraTreeList.Nodes.Operations;
	using DevExpress.XtraTreeList.Nodes;

	/// <summary>
	/// Операция восстановления раскрытых узлов и отмеченных при помощи SelectionFilterController с сохраненными ключами в OpTreeListBase.
	/// </summary>
	public class TreeListRestoreLayoutOperation : TreeListOperation
    {
        /// <summary>
        /// Maps keys from before the tree was rebuilt onto the new nodes, matching them by key
        /// equality.
        /// </summary>
        private bool invertedSelectionMode = false;
        private IList<object> selectionList = null;
        private OpTreeListBase treeList = null;
        private object selectedKey = null;
        private IList<object> openNodes = null;
        private TreeListNode restoredFocusedNode = null;
        private List<object> restoredSelection = new List<object>();
        private List<object> restoredOpenNodes = new List<object>();
        private bool keepSelection = true;

        /// <summary>
        /// Создает экземпляр.
        /// </summary>
        /// <param name="treeList">Список.</param>
        /// <param name="selectionList">Выбранные ключи до перестроения.</param>
        /// <param name="invertedSelectionMode">При invertedSelectionMode = true выделение узлов не снимается. В противном случае происходит частичное Uncheck узлов.</param>
        /// <param name="keepSelection">При keepSelection = false откл. восстановление выделения.</param>
        /// <param name="selectedKey">Ключ фокусного узла до перестроения.</param>
        /// <param name="openNodes">Ключи до перестроения раскрытых узлов.</param>
        public TreeListRestoreLayoutOperation(OpTreeListBase treeList, IList<object> selectionList, bool invertedSelectionMode, bool keepSelection, object selectedKey, IList<object> openNodes)
        {
            this.invertedSelectionMode = invertedSelectionMode;
            this.selectionList = selectionList;
            this.treeList = treeList;
            this.selectedKey = selectedKey;
            this.openNodes = openNodes;
            this.keepSelection = keepSelection;
        }

        /// <summary>
        /// Отмеченные узлы после выполнения операции.
        /// </summary>
        public IList<object> RestoredSelection
        {
            get { return restoredSelection; }
        }

        /// <summary>
        /// Ключи перестроенных раскрытых узлов.
        /// </summary>
        public IList<object> RestoredOpenNodes
        {
            get { return restoredOpenNodes; }
        }

        /// <summary>
        /// Фокусный узел после перестроения.
        /// </summary>
        public TreeListNode RestoredFocusedNode
        {
            get { return restoredFocusedNode; }
        }

        /// <summary>
        /// This only ever sets Checked and Expanded to true. Nodes that were already checked or
        /// expanded stay that way.
        /// </summary>
        public override void Execute(TreeListNode node)
        {
            object key = treeList.GetNodeKey(node);

            // When keepSelection is true, selectionList must not be null. openNodes must never be
            // null.
            if (keepSelection)
            {
                if (selectionList.Contains(key))
                {
                    // In inverted mode, a listed key marks a node that is left alone, and every
                    // unlisted node gets checked. The key is still recorded as restored.
                    if (!invertedSelectionMode)
                    {
                        node.Checked = true;
                    }
                    // If the same key appears on two nodes, it is added twice.
                    restoredSelection.Add(key);
                }
                else
                {
                    if (invertedSelectionMode)
                    {
                        node.Checked = true;
                    }
                }
            }

            if (openNodes.Contains(key))
            {
                node.Expanded = true;
                restoredOpenNodes.Add(key);
            }

            // If several nodes share the focused key, the last one visited wins. A null
            // selectedKey never restores focus.
            if (selectedKey != null && selectedKey.Equals(key))
            {
                restoredFocusedNode = node;
            }
        }

        public override bool NeedsVisitChildren(TreeListNode node)
        {
            return node.HasChildren;
        }
    }
}
