/*
 * Carries a tree-list node and its bound item to a handler, which chooses the row style by setting
 * Style; the sender reads it back afterwards.
 */
using DevExpress.XtraTreeList.StyleFormatConditions;

namespace Optima.Common.View.WinForms.Controls.TreeLists.EventArgs
{
    public class NodeStyleEventArgs : System.EventArgs
    {
        private readonly object _item;
        
        private readonly OpTreeListNode _node;
            
        private ListRowStyle _style;

        public NodeStyleEventArgs(object item, OpTreeListNode node)
        {
            this._item = item;
            this._node = node;
        }

        public OpTreeListNode Node => _node;

        public object Item => _item;
        
        /// <summary>
        /// Left unset until a handler assigns a style.
        /// </summary>
        public ListRowStyle Style
        {
            get => this._style;
            set => this._style = value;
        }
    }
}
