/*
 * Finds the WinForms control that has keyboard focus by mapping the focused window handle back to
 * a Control. It then swaps a DevExpress inner edit box for its owning editor and, when asked,
 * swaps a focused tab control for its selected page.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    public static class FocusFinder
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal extern static IntPtr GetFocus();

        public static Control GetFocusedControl()
        {
            Control focusedControl = null;
            // GetFocus only reports a window attached to the calling thread's message queue. If it
            // reports none, or the handle belongs to no WinForms control, the result stays null.
            IntPtr focHandle = GetFocus();
            if (focHandle != IntPtr.Zero)
            {
                focusedControl = Control.FromHandle(focHandle);
            }
            return GerRealFocusedControl(focusedControl);
        }

        public static Control GerRealFocusedControl(Control focusedControl)
        {
            if (focusedControl is TextBoxMaskBox)
            {
                focusedControl = ((TextBoxMaskBox)focusedControl).OwnerEdit;
            }

            return focusedControl;
        }

        public static Control GetFocusedControlOrTab()
        {
            Control c = GetFocusedControl();

            XtraTabControl tc = c as XtraTabControl;
            return tc != null ? tc.SelectedTabPage : c;
        }
    }
}
