/*
 * Event data for choosing a tree list node's image: it carries the node and its record, and
 * ImageIndex is the only writable value.
 */
using DevExpress.XtraTreeList.Nodes;
using System;

namespace Optima.Common.View.WinForms.Controls.TreeLists
{
    public class TreeListNodeImageEventArgs : System.EventArgs
    {
        OpTreeListNode node;
        object item;
        int imageIndex;
        public TreeListNodeImageEventArgs(OpTreeListNode node, object record)
        {
            // ImageIndex stays -1 unless a handler assigns another value.
            this.imageIndex = -1;
            this.node = node;
            this.item = record;
        }
        public OpTreeListNode Node { get { return node; } }
        public object Item { get { return item; } }
        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; } }
    }
}
