// DWM, CustomMessages and SetTopMostNonActivate: window helpers RootViewHelper calls, declared nowhere in the first commit.
// They stand in for the Windows API calls behind them (dwmapi / user32) with what WinForms offers on every platform.
using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    /// <summary>Desktop Window Manager (glass frame) calls.</summary>
    public static class DWM
    {
        /// <summary>Takes the form out of the glass frame; without desktop composition (Mono, Linux) the form has none.</summary>
        public static void RemoveFromAeroGlass(Form form)
        {
        }
    }

    /// <summary>Window messages the main window sends to other windows.</summary>
    public static class CustomMessages
    {
        /// <summary>Brings the window of the handle to the front, when it is a form of this program.</summary>
        public static void SetForegroundWindow(IntPtr hWnd)
        {
            var form = Control.FromHandle(hWnd) as Form;
            if (form != null)
                form.Activate();
        }
    }

    public static class FormTopMostExtensions
    {
        /// <summary>Keeps the tool window above the others (or not) without activating it.</summary>
        public static void SetTopMostNonActivate(this Form form, bool topMost)
        {
            if (form.TopMost != topMost)
                form.TopMost = topMost;
        }
    }
}
