/*
 * Holds a TWAIN capability request laid out for native interop with 2-byte packing: a command
 * code, an item type and a global memory handle. The one-argument constructor leaves the handle
 * zero. The two-argument constructor allocates and fills a 6-byte block, and the finalizer frees
 * any nonzero handle.
 */
using System;
using System.Runtime.InteropServices;
using Optima.Common.View.WinForms.TWAIN;

namespace TwainInterop
{
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainMessage
    {
        public TwainMessage(Scanning.Twain.CapabilityCode command)
        {
            this.Command = (short)command;
            this.ItemType = (short)-1;
        }

        /// <summary>
        /// Writes a 16-bit 1 at offset 0 and the value, widened to 32 bits, at offset 2, which
        /// fills exactly the 6 bytes allocated.
        /// </summary>
        public TwainMessage(Scanning.Twain.CapabilityCode command, short value)
        {
            this.Command = (short)command;
            this.ItemType = (short)5;
            this.Handle = Twain.GlobalAlloc(66, new IntPtr(6));
            IntPtr pointer = Twain.GlobalLock(this.Handle);
            System.Runtime.InteropServices.Marshal.WriteInt16(pointer, 0, (short)1);
            System.Runtime.InteropServices.Marshal.WriteInt32(pointer, 2, (int)value);
            Twain.GlobalUnlock(this.Handle);
        }

        /// <summary>
        /// With Sequential layout these fields reach native code in declaration order, so
        /// reordering them changes the native structure.
        /// </summary>
        public short  Command;
        public short  ItemType;
        public IntPtr Handle;

        ~TwainMessage()
        {
            if (this.Handle != IntPtr.Zero)
            {
                Twain.GlobalFree(this.Handle);
            }
        }
    }
}
