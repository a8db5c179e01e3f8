using System;
using System.Runtime.InteropServices;

namespace Optima.Common.View.WinForms.TWAIN
{
	/// <summary>
	/// Stands in for the TWAIN scanner session (a device this machine lacks; no part declares it). It holds only
	/// what its callers use: the memory-block calls TwainCapability makes for a capability's value block, done on
	/// the process heap (a fixed block: locking gives its address, unlocking has nothing to do).
	/// </summary>
	public class Twain
	{
		internal static IntPtr GlobalAlloc(int flags, int size)
		{
			IntPtr block = Marshal.AllocHGlobal(size);
			// GMEM_ZEROINIT (0x40), as the callers ask with 0x42.
			if ((flags & 0x40) != 0) for (int i = 0; i < size; i++) Marshal.WriteByte(block, i, 0);
			return block;
		}

		internal static IntPtr GlobalLock(IntPtr handle) => handle;

		internal static bool GlobalUnlock(IntPtr handle) => true;

		internal static IntPtr GlobalFree(IntPtr handle)
		{
			Marshal.FreeHGlobal(handle);
			return IntPtr.Zero;
		}
	}
}
