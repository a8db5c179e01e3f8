/*
 * Lets a handler choose the image for a tree-list node, given the node and its bound record.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.EventArgs
{
    public class TreeListNodeImageEventArgs : System.EventArgs
    {
        private readonly OpTreeListNode _node;
        
        private readonly object _item;
        
        private int _imageIndex;

        public TreeListNodeImageEventArgs(OpTreeListNode node, object record)
        {
            // Starts at -1, the value left in place when no handler picks an image.
            _imageIndex = -1;
            _node = node;
            _item = record;
        }

        public OpTreeListNode Node => _node;

        public object Item => _item;

        public int ImageIndex
        {
            get => _imageIndex;
            set => _imageIndex = value;
        }
    }
}
