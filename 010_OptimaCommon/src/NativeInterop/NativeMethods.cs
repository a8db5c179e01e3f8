using System.Runtime.InteropServices;
using NativeInterop.Enums;

namespace NativeInterop
{
    /// <summary>
    /// Acces to metrics of the screen.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// GetSystemMetrics returns 0 on failure. SetLastError lets Marshal.GetLastWin32Error
        /// report the cause.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetSystemMetrics", SetLastError=true)]
        internal static extern int GetSystemMetrics(SystemMetric metric);
    }
}
