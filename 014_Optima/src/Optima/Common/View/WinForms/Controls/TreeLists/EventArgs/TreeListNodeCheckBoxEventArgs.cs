/*
 * Lets a handler decide whether a tree-list node shows a check box, with the node and its bound
 * item passed in.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.EventArgs
{
    public class TreeListNodeCheckBoxEventArgs : System.EventArgs
    {
        private readonly OpTreeListNode _node;
        
        private readonly object _item;
        
        private bool _showCheckBox;

        public TreeListNodeCheckBoxEventArgs(OpTreeListNode node, object record)
        {
            // Check boxes are shown unless a handler sets this to false.
            this._showCheckBox = true;
            this._node = node;
            this._item = record;
        }

        public OpTreeListNode Node => _node;
        
        public object Item => _item;
        
        public bool ShowCheckBox
        {
            get => _showCheckBox;
            set => _showCheckBox = value;
        }
    }
}
