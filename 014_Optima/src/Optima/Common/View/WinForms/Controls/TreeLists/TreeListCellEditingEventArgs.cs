/*
 * Event data for a tree list cell edit, carrying the node, bound item, column and editing context.
 * Because it derives from CancelEventArgs, a handler can set Cancel for the raising code to read.
 */
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

namespace Optima.Common.View.WinForms.Controls.TreeLists
{
    public class TreeListCellEditingEventArgs : System.ComponentModel.CancelEventArgs
    {
        readonly TreeListNode node;
        readonly object item;
        readonly OpTreeListColumn column;
        readonly TreelistCellEditingContext context;
        /// <summary>
        /// All four values are fixed here and exposed read-only.
        /// </summary>
        public TreeListCellEditingEventArgs(TreeListNode node, object item, OpTreeListColumn column, TreelistCellEditingContext context)
        {
            this.node = node;
            this.item = item;
            this.column = column;
            this.context = context;
        }
        public object Item { get { return item; } }
        public OpTreeListColumn Column { get { return column; } }
        public TreelistCellEditingContext Context { get { return context; } }
        public TreeListNode Node { get { return node; } }
    }

}
