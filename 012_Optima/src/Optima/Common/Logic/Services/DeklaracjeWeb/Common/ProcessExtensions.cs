using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common.ProcessExtensions
{
    /// <summary>
    /// The Windows account a process runs under (DeklaracjeWebProcess compares it with the current user's).
    /// </summary>
    public static class ProcessExtensions
    {
        private const uint TOKEN_QUERY = 0x0008;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>Owner of the process; throws when its token cannot be opened (e.g. a process of another user).</summary>
        public static System.Security.Principal.WindowsIdentity WindowsIdentity(this Process process)
        {
            IntPtr token;
            if (!OpenProcessToken(process.Handle, TOKEN_QUERY, out token))
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            try
            {
                return new System.Security.Principal.WindowsIdentity(token);
            }
            finally
            {
                CloseHandle(token);
            }
        }
    }
}
