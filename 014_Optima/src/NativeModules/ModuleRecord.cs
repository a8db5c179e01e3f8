/*
 * Pack = 2 drops trailing padding, so the struct takes 6 bytes in 32-bit and 10 in 64-bit instead
 * of 8 and 16.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeModules;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 2)]
internal struct ModuleRecord
{
	public IntPtr Handle;

	public short Code;
}
