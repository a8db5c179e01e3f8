/*
 * Subclasses the DevExpress tree list print options, adding no members or behaviour.
 */
using DevExpress.XtraTreeList;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options
{
    public class OpTreeListOptionsPrintBase : TreeListOptionsPrint
    {
        public OpTreeListOptionsPrintBase()
        {
        }
    }
}
