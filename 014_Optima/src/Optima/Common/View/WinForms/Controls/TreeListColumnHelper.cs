/*
 * Sets the Visible property of a component only when it is a DevExpress tree list column; any
 * other component, including null, is left untouched.
 */
namespace Optima.Common.View.WinForms.Controls
{
    static class TreeListColumnHelper
    {
        internal static void SetTreeListColumnVisible(System.ComponentModel.Component control, bool setVisibleValue)
        {
            if (control is DevExpress.XtraTreeList.Columns.TreeListColumn)
            {
                ((DevExpress.XtraTreeList.Columns.TreeListColumn)control).Visible = setVisibleValue;
            }
        }
    }
}
