// WindowsAccountHelper: declared nowhere in the first commit; OpIBardBackupStatusListView asks whether the user runs the
// program as a Windows administrator and, when not, restarts it elevated (as AllBaseSheet.RestartAsAdmin does).
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    public static class WindowsAccountHelper
    {
        public static bool IsAdministrator
        {
            get
            {
                using (var id = WindowsIdentity.GetCurrent())
                {
                    return new WindowsPrincipal(id).IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
        }

        /// <summary>
        /// Starts a new copy of the program with the "runas" verb (Windows asks for elevation) and closes this one.
        /// If the user declines the prompt, this copy keeps running.
        /// </summary>
        public static void RestartAsAdministrator()
        {
            var p = new Process();
            p.StartInfo.FileName = Application.ExecutablePath;
            p.StartInfo.Verb = "runas";
            p.StartInfo.UseShellExecute = true;
            try
            {
                p.Start();
            }
            catch (Win32Exception)
            {
                return;
            }
            Application.Exit();
        }
    }
}
