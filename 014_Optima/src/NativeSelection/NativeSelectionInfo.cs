/*
 * Sequential native struct with two uint fields followed by an array of text records.
 */
using System.Runtime.InteropServices;
using NativeTextRecords;

namespace NativeSelection;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal struct NativeSelectionInfo
{
	public uint Flags;

	public uint Version;

	public NativeTextRecord[] Items;
}
