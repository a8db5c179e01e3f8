/*
 * Sequential native struct in which Name is marshalled as a pointer to a UTF-16 string, and the
 * two IntPtr fields grow the layout in 64-bit processes.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeBuffers;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct NativeBufferInfo
{
	public uint Size;

	[MarshalAs(UnmanagedType.LPWStr)]
	public string Name;

	public uint Type;

	public IntPtr Buffer;

	public uint Offset;

	public uint Length;

	public IntPtr Pointer;
}
