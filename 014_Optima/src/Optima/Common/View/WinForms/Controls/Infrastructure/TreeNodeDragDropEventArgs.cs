using System;
using DevExpress.XtraTreeList.Nodes;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Przyjmuje węzeł źródłowy i docelowy Drag'n'Drop
    /// </summary>
    public class TreeNodeDragDropEventArgs : System.EventArgs
    {
        /// <summary>
        /// Both nodes are fixed at construction; the args cannot be changed afterwards.
        /// </summary>
        private readonly DevExpress.XtraTreeList.Nodes.TreeListNode dragSourceNode;
        private readonly DevExpress.XtraTreeList.Nodes.TreeListNode dropTargetNode;

        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public TreeNodeDragDropEventArgs(TreeListNode dragSourceNode, TreeListNode dropTargetNode)
        {
            this.dragSourceNode = dragSourceNode;
            this.dropTargetNode = dropTargetNode;
        }
        /// <summary>
        /// Węzeł źródłowy
        /// </summary>
        public DevExpress.XtraTreeList.Nodes.TreeListNode DragSourceNode => dragSourceNode;
        /// <summary>
        /// Węzeł docelowy
        /// </summary>
        public DevExpress.XtraTreeList.Nodes.TreeListNode DropTargetNode => dropTargetNode;
    }
}
