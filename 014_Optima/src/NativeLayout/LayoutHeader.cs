/*
 * Sequential native header that, with default packing, spans 20 bytes in a 32-bit process and 32
 * bytes in a 64-bit one.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeLayout;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
internal struct LayoutHeader
{
	public int Size;

	public IntPtr Handle;

	public uint Flags;

	public int Count;

	public uint Reserved;
}
