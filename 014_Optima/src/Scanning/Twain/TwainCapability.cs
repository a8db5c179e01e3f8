/*
 * Builds TWAIN capability containers to pass to a data source; the value constructor stores a
 * one-value item in moveable global memory, and the finalizer frees that memory.
 */
using System;
using System.Runtime.InteropServices;

namespace Scanning.Twain
{
	#region TWAIN Structures
	/// <summary>
	/// Container structure - Description of data contained in handle MemoryHandle
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	internal class TwainCapability
	{
		public short CapabilityId;
		public short ContainerType;
		public IntPtr MemoryHandle;
		public TwainCapability(CapabilityCode c)
		{
			CapabilityId = (short)c;
			ContainerType = -1;    // TWON_DONTCARE16
			MemoryHandle = IntPtr.Zero;
		}
		public TwainCapability(CapabilityCode c, short value)
		{
			CapabilityId = (short)c;
			ContainerType = 5;     // TWON_ONEVALUE
			// 0x42 requests moveable, zero-initialized memory, so the block must be locked to get
			// a writable pointer.
			MemoryHandle = Optima.Common.View.WinForms.TWAIN.Twain.GlobalAlloc(0x42, 6); // 6 bytes
			IntPtr pv = Optima.Common.View.WinForms.TWAIN.Twain.GlobalLock(MemoryHandle);
			Marshal.WriteInt16(pv, 0, (short)1);    // ItemType
			// The 16-bit value is widened and written after the 2-byte item type, filling offsets
			// 2 to 5.
			Marshal.WriteInt32(pv, 2, (int)value);  // Item
			Optima.Common.View.WinForms.TWAIN.Twain.GlobalUnlock(MemoryHandle);
		}
		~TwainCapability()
		{
			if (MemoryHandle != IntPtr.Zero)
				Optima.Common.View.WinForms.TWAIN.Twain.GlobalFree(MemoryHandle);
		}
	};
	#endregion // TWAIN Structures
}
