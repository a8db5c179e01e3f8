/*
 * Selection manager for a checked tree list that gets node keys through an ITreeListDataAdapter,
 * so the keys it stores match the adapter's data rows. When inversion is not ignored, it returns
 * the stored selectedItems directly, or in inverted mode asks the adapter for every loaded key
 * that is not among them.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;
using Priteno.Common.View.WinForms.Controls.TreeLists;
using TreeListChecking;

using OpTreeListBase = Optima.Common.View.WinForms.Controls.TreeLists.OpTreeListBase;
using ITreeListDataAdapter = Optima.Common.View.WinForms.Controls.TreeLists.ITreeListDataAdapter;
using TreeListNodeCheckMode = Optima.Common.View.WinForms.Controls.TreeLists.TreeListNodeCheckMode;
namespace TreeListCheckBase
{
    /// <summary>
    /// Dziedziczy z SelectionManager, zmienione GetNodeKey wykorzystuje ITreeListDataAdapter 
    /// do uzyskania klucza węzła dla danego węzła
    /// </summary>
    internal class CheckedTreeListSelector : SelectionManager
    {
        /// <summary>
        /// Maps data records to keys and computes inverted key sets; it is assigned once, in the
        /// constructor.
        /// </summary>
        private ITreeListDataAdapter adapter;

        public CheckedTreeListSelector(OpTreeListBase list, TreeListNodeCheckMode checkMode, ITreeListDataAdapter adapter)
            : base(list, checkMode)
        {
            this.adapter = adapter;
        }

        public override object[] GetSelectedItems(bool ignoreInverted)
        {
            if (!ignoreInverted)
            {
                // In inverted mode the stored keys are exclusions, so the adapter returns their
                // complement: rows keyed 1, 2, 3 with selectedItems {2} give {1, 3}.
                if (InvertedSelectionMode)
                {
                    return adapter.InvertedKeys(selectedItems);
                }
                return selectedItems.ToArray();
            }
            return base.GetSelectedItems(ignoreInverted);
        }
        
        protected override object GetNodeKey(TreeListNode node)
        {
            // Filter nodes have no data record of their own, so they get a null key.
            if (TreeList.IsFilterNode(node))
            {
                return null;
            }
            object dataRecord = TreeList.GetDataRecordByNode(node);
            // The adapter turns the node's data record into a key and may return null for a record
            // it cannot map.
            return adapter.GetNodeKey(dataRecord);
        }
    }
}
