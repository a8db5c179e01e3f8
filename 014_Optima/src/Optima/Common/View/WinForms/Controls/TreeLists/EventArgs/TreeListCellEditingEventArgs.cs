/*
 * Cancelable arguments for editing a tree-list cell, carrying the node, its bound item, the column
 * and an editing context; a handler sets Cancel to stop the edit.
 */
using System.ComponentModel;
using DevExpress.XtraTreeList.Nodes;

namespace Optima.Common.View.WinForms.Controls.TreeLists.EventArgs
{
    public class TreeListCellEditingEventArgs : CancelEventArgs
    {
        private readonly TreeListNode _node;
        private readonly object _item;
        private readonly OpTreeListColumn _column;
        private readonly TreelistCellEditingContext _context;
        
        
        /// <summary>
        /// Every value is stored once here and can only be read later.
        /// </summary>
        public TreeListCellEditingEventArgs(TreeListNode node, object item, OpTreeListColumn column,
            TreelistCellEditingContext context) 
        {
            this._node = node;
            this._item = item;
            this._column = column;
            this._context = context;
        }
        
        public object Item => _item;

        public OpTreeListColumn Column => _column;

        public TreelistCellEditingContext Context => _context;

        public TreeListNode Node => _node;
    }
}
