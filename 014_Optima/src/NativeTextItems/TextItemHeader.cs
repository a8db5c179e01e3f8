/*
 * The four shorts take 8 bytes, then Caption is an inline 34-byte ANSI buffer that holds at most
 * 33 characters plus the terminator, for 42 bytes in total.
 */
using System.Runtime.InteropServices;

namespace NativeTextItems;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 2)]
internal struct TextItemHeader
{
	public short Kind;

	public short Level;

	public short Depth;

	public short Status;

	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
	public string Caption;
}
