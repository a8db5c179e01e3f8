/*
 * Reads whether UAC file and registry virtualization is enabled for the current process token.
 * TryGetVirtualizationEnabled opens the process token for query and asks GetTokenInformation to
 * write a 32-bit flag into a pinned buffer. It then reads the flag back and releases the token and
 * the pin in nested finally blocks.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Optima.Common.Helpers
{
    /// <summary>
    /// Contains functions for determining user account UAC virtualization settings.
    /// </summary>
    public partial class VirtualizationOnUac
    {
        // Access Rights
        public const uint STANDARD_RIGHTS_REQUIRED = 0x000F0000;
        public const uint STANDARD_RIGHTS_READ = 0x00020000;
        public const uint TOKEN_ASSIGN_PRIMARY = 0x00000001;
        public const uint TOKEN_DUPLICATE = 0x00000002;
        public const uint TOKEN_IMPERSONATE = 0x00000004;
        public const uint TOKEN_QUERY = 0x00000008;
        public const uint TOKEN_QUERY_SOURCE = 0x00000010;
        public const uint TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        public const uint TOKEN_ADJUST_GROUPS = 0x00000040;
        public const uint TOKEN_ADJUST_DEFAULT = 0x00000080;
        public const uint TOKEN_ADJUST_SESSIONID = 0x00000100;
        /// <summary>
        /// These are composite masks. TOKEN_READ is 0x00020000 | 0x8 = 0x00020008. TOKEN_ALL_ACCESS
        /// adds the nine token bits, 0x1FF, to 0x000F0000, giving 0x000F01FF.
        /// </summary>
        public const uint TOKEN_READ = STANDARD_RIGHTS_READ | TOKEN_QUERY;
        public const uint TOKEN_ALL_ACCESS = STANDARD_RIGHTS_REQUIRED | TOKEN_ASSIGN_PRIMARY |
          TOKEN_DUPLICATE | TOKEN_IMPERSONATE | TOKEN_QUERY | TOKEN_QUERY_SOURCE |
          TOKEN_ADJUST_PRIVILEGES | TOKEN_ADJUST_GROUPS | TOKEN_ADJUST_DEFAULT |
          TOKEN_ADJUST_SESSIONID;
        
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool GetTokenInformation(IntPtr TokenHandle,
            TOKEN_INFORMATION_CLASS TokenInformationClass, IntPtr TokenInformation,
            int TokenInformationLength, out uint ReturnLength);

        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool SetTokenInformation(IntPtr TokenHandle,
            TOKEN_INFORMATION_CLASS TokenInformationClass,
            ref uint TokenInformation, uint TokenInformationLength);

        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool OpenProcessToken(IntPtr ProcessHandle,
            uint DesiredAccess, out IntPtr TokenHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool CloseHandle(IntPtr hHandle);

        /// <summary>
        /// Gets a value indicating whether UAC is enabled for current user.
        /// </summary>
        /// <param name="enabled">Current UAC settings.</param>
        /// <returns>true if successful; false if not successful.</returns>
        public static bool TryGetVirtualizationEnabled(out bool enabled)
        {
            IntPtr procToken = System.Diagnostics.Process.GetCurrentProcess().Handle;
            IntPtr token;
            uint returnValue;
            // The uint is boxed so the pinned handle targets the box itself; the native call
            // writes into it, and the later unboxing of t reads that result.
            object t = (uint)0;
            // Stays false on every failure path.
            enabled = false;
            // Pinning keeps the garbage collector from moving the box while native code holds its
            // address.
            GCHandle gcPointer = GCHandle.Alloc(t, GCHandleType.Pinned);

            try
            {
                // Only TOKEN_QUERY is requested, which is what GetTokenInformation needs. On
                // failure no token exists, so only the pin is freed.
                if (!OpenProcessToken(procToken, TOKEN_QUERY, out token))
                    return false;

                try
                {
                    if (!GetTokenInformation(token,
                        TOKEN_INFORMATION_CLASS.TokenVirtualizationEnabled,
                        gcPointer.AddrOfPinnedObject(), Marshal.SizeOf(typeof(uint)), out returnValue))
                        return false;

                    // Any nonzero value counts as enabled.
                    enabled = (uint)t != 0;
                }
                finally
                {
                    // Runs whether or not the query succeeded, so an opened token handle is always
                    // closed.
                    CloseHandle(token);
                }
            }
            finally
            {
                gcPointer.Free();
            }
            return true;
        }
    }
}
