/*
 * Two event-argument classes carry a tree-list node and its data item to handlers, and each has
 * one settable property through which the handlers answer. One decides whether the node's checkbox
 * is shown. The other supplies a row style for the node. Both are read-only apart from that one
 * property, so a handler can change only the answer and not which node or item the event is about.
 */
using System;

using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using ListRowStyle = Optima.Common.View.WinForms.Controls.ListRowStyle;
using OpTreeListNode = Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListNode;
// Stood under the Priteno namespace; joined to Optima.Common.View.WinForms.Controls.TreeLists, where OpTreeListBase and its callers read these.
namespace Optima.Common.View.WinForms.Controls.TreeLists
{
    public class TreeListNodeCheckBoxEventArgs : System.EventArgs
    {
        public TreeListNodeCheckBoxEventArgs(OpTreeListNode node, object record)
        {
            this.node = node;
            this.record = record;
        }

        public OpTreeListNode Node
        {
            get { return node; }
        }

        /// <summary>
        /// Gets underlying data item that corresponds to the checkbox clicked.
        /// </summary>
        public object Item
        {
            get { return record; }
        }

        /// <summary>
        /// Determines whether a checkbox should be shown.
        /// </summary>
        public bool ShowCheckBox
        {
            get { return showCheckBox; }
            set { showCheckBox = value; }
        }

        private OpTreeListNode node;
        private object record;
        /// <summary>
        /// Starts true, so the checkbox is shown unless a handler clears it.
        /// </summary>
        private bool showCheckBox = true;
    }

    public class NodeStyleEventArgs : System.EventArgs
    {
        public NodeStyleEventArgs(object item, OpTreeListNode node)
        {
            this.item = item;
            this.node = node;
        }

        public OpTreeListNode Node
        {
            get { return node; }
        }

        public object Item
        {
            get { return item; }
        }

        /// <summary>
        /// Handlers set this to give the node a style. It is left untouched when they have none to
        /// give.
        /// </summary>
        public ListRowStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        private object item;
        private OpTreeListNode node;
        /// <summary>
        /// Null until a handler assigns a style, so a reader must treat null as no style supplied.
        /// </summary>
        private ListRowStyle style = null;
    }
}
