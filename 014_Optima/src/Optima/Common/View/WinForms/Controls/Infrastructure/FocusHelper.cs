using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Common;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public static class FocusHelper
    {
        /// <summary>
        /// Устанавливает фокус на первый элемент с типом DevExpress.XtraEditors.BaseEdit или IFocusable, начиная с указанного элемента, имеющий свойство Visible == true
        /// </summary>
        /// <param name="control"></param>
        public static void SetFocusToFirstEditableChild(Control control) { SetFocusToFirstEditableChild_Prvt(control); }

        /// <summary>
        /// Устанавливает фокус на первый элемент с типом DevExpress.XtraEditors.BaseEdit или IFocusable, начиная с указанного элемента, имеющий свойство Visible == true
        /// </summary>
        /// <param name="root"></param>
        private static bool SetFocusToFirstEditableChild_Prvt(Control root)
        {
            // Children are visited in TabIndex order. When two share a TabIndex, the later one in
            // Controls replaces the earlier, which is then never visited.
            SortedDictionary<int, Control> sortedChildControls = new SortedDictionary<int, Control>();
            foreach (Control control in root.Controls)
            {
                sortedChildControls[control.TabIndex] = control;
            }

            foreach (Control control in sortedChildControls.Values)
            {
                if (control is BaseEdit || control is IFocusable)
                {
                    // Hidden, disabled, read-only and non-tab-stop editors are passed over.
                    if (control.Visible && control.Enabled && ((control as IReadOnlySupport)?.ReadOnly != true) && ControlExtensions.GetTabStop(control))
                    {
                        control.SelectSelectingText();
                        return true;
                    }
                }

                // The search is depth-first: a child that is not a usable editor is still
                // searched, and the first hit ends everything.
                if (SetFocusToFirstEditableChild_Prvt(control))
                {
                    return true;
                }
            }

            // false tells the caller that nothing under root took focus, so it moves on to the
            // next sibling.
            return false;
        }
    }
}
