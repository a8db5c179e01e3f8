/*
 * P/Invoke bindings to kernel32: GlobalLock returns a pointer for a global memory handle, and
 * GlobalUnlock releases that lock.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeMemory
{
    class ClipboardNative
    {
        [DllImport("kernel32.dll", EntryPoint = "GlobalLock")]
        public static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll", EntryPoint = "GlobalUnlock")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GlobalUnlock(IntPtr hMem);
    }
}
