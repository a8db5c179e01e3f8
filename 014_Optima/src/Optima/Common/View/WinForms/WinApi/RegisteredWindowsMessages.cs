/*
 * Registers two named window messages with Windows once and exposes the returned message
 * identifiers as read-only fields.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.WinApi
{
    public static class RegisteredWindowsMessages
    {
        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        public static extern int RegisterWindowMessage(
            string msg);

        public static readonly int WM_GETCONTROLNAME;
        public static readonly int WM_GETCONTROLTYPE;

        /// <summary>
        /// RegisterWindowMessage returns the same identifier for the same string in every process,
        /// or 0 if registration fails.
        /// </summary>
        static RegisteredWindowsMessages()
            {
            WM_GETCONTROLNAME = RegisterWindowMessage("WM_GETCONTROLNAME");
            WM_GETCONTROLTYPE = RegisterWindowMessage("WM_GETCONTROLTYPE");
            }
    }
}
