/*
 * Walks a control tree depth-first and gives each control whose accessible name is empty a name
 * taken from its Name, skipping forms themselves but still visiting their children. DevExpress
 * editors receive the name on their Properties object instead of on the control.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure.Accessibility
{
    public static class AccessibilityHelper
    {
        public static void InitControlAccessibility(Control control)
        {
            InitControlAccessibilityRecursive(control);
        }
        private static void InitControlAccessibilityRecursive(Control control)
        {
            if (string.IsNullOrEmpty(control.AccessibleName) && !(control is Form))
            {
                string accessibleName;
                // An unnamed control falls back to its type name plus tab index, so an unnamed
                // TextBox with TabIndex 3 becomes "TextBox3".
                if (string.IsNullOrEmpty(control.Name))
                    accessibleName = control.GetType().Name + control.TabIndex.ToString();
                else
                    accessibleName = control.Name;

                if (control is DevExpress.XtraEditors.BaseEdit)
                {
                    (control as DevExpress.XtraEditors.BaseEdit).Properties.AccessibleName = accessibleName;
                }
                else
                {
                    control.AccessibleName = accessibleName;
                }
            }

            if (control.Controls != null && control.Controls.Count > 0)
            {
                foreach (Control ctrl in control.Controls)
                    InitControlAccessibilityRecursive(ctrl);
            }
        }
    }
}
