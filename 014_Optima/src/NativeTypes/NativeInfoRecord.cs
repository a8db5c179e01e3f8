/*
 * Sequential interop struct with four strings marshaled as pointers to null-terminated UTF-16
 * text, then an owner handle and unsigned flags. The LPWStr attributes override CharSet.Auto for
 * the strings.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeTypes
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    struct NativeInfoRecord
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Title;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string Path;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string Filter;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string DefaultExt;

        public IntPtr Owner;

        public uint Flags;
    }
}
