/*
 * Interop struct with 2-byte packing: four Int16 fields followed by an inline 34-byte ANSI text
 * buffer, so longer strings are truncated.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeRecords
{
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack = 2)]
    struct PackedRecord
    {
        public Int16 Major;
        public Int16 Minor;
        public Int16 Build;
        public Int16 Revision;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public String Text;
    }
}
