/*
 * Mirrors the Win32 WINDOWPOS structure, and sequential layout keeps its fields in native order
 * for marshalling.
 */
using System.Runtime.InteropServices;
using IntPtr = System.IntPtr;

namespace Optima.Common.View.WinForms.WinApi
{
    /// <summary>
    /// WINDOWPOS stucture.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WindowPos
    {
        public IntPtr hwnd;
        public IntPtr hWndInsertAfter;
        public int x;
        public int y;
        public int cx;
        public int cy;
        public int flags;
    }

}
