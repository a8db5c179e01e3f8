/*
 * Extends the DevExpress virtual tree list data row with an Expanded flag that the row keeps on
 * its own, apart from the bound node's expansion. Both constructors pass their arguments unchanged
 * to the base row and start the flag as false. Nothing in this class reads or changes the flag
 * except the property.
 */
using DevExpress.XtraTreeList.Nodes;
using System.Collections;
using DevExpress.XtraTreeList.Data;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Data
{
    public class OpVirtualDataRow : VirtualDataRow
    {
        private bool _Expanded;

        public OpVirtualDataRow(ICollection collection, TreeListVirtualData table, object virtualNode, object virtualParent, IList children, TreeListNode node)
            : base(collection, table, virtualNode, virtualParent, children, node)
        {
            _Expanded = false;
        }

        public OpVirtualDataRow(int valuesCount, TreeListVirtualData table, object virtualNode, object virtualParent, IList children, TreeListNode node)
            : base(valuesCount, table, virtualNode, virtualParent, children, node)
        {
            _Expanded = false;
        }

        public bool Expanded
        {
            get
            {
                return _Expanded;
            }
            set
            {
                _Expanded = value;
            }
        }
    }
}
