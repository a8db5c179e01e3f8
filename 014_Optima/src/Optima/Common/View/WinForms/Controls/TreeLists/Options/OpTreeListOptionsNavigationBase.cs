/*
 * Navigation options for tree lists that keep every inherited TreeListOptionsNavigation setting
 * unchanged.
 */
using DevExpress.XtraTreeList;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Options
{
    public class OpTreeListOptionsNavigationBase : TreeListOptionsNavigation
    {
        public OpTreeListOptionsNavigationBase()
        {
        }
    }
}
