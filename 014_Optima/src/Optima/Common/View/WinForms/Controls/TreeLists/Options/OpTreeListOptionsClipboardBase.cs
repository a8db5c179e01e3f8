/*
 * Clipboard options for tree lists, created by passing true to the base TreeListOptionsClipboard
 * constructor.
 */
using DevExpress.XtraTreeList;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options
{
    public class OpTreeListOptionsClipboardBase : TreeListOptionsClipboard
    {
        public OpTreeListOptionsClipboardBase()
            : base(true)
        {
        }
    }
}
