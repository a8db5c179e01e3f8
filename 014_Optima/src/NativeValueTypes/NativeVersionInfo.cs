/*
 * Three consecutive uint fields, so the native layout is 12 bytes with no padding.
 */
using System.Runtime.InteropServices;

namespace NativeValueTypes;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct NativeVersionInfo
{
	public uint Major;

	public uint Minor;

	public uint Build;
}
