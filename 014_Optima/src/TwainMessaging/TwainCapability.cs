/*
 * Native TWAIN capability record with fields packed sequentially on 2-byte boundaries. The second
 * constructor allocates a 6-byte block holding a 16-bit 1 followed by the 32-bit event code (2 + 4
 * bytes).
 */
using System;
using System.Runtime.InteropServices;
using TwainDefinitions;

using TwainMessage = TwainInterop.TwainMessage;
namespace TwainMessaging
{
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwainCapability
    {
        public Int16 MessageId;
        public Int16 Kind;
        public IntPtr Handle;

        public TwainCapability(TwainMessage message)
        {
            MessageId = (Int16)message;
            Kind = -1;
        }

        public TwainCapability(TwainMessage message, Int16 eventCode)
        {
            MessageId = (Int16)message;
            Kind = 5;
            Handle = Twain.GlobalAlloc(66, 6);
            IntPtr ptr = Twain.GlobalLock(Handle);
            Marshal.WriteInt16(ptr, 0, 1);
            Marshal.WriteInt32(ptr, 2, (Int32)eventCode);
            Twain.GlobalUnlock(Handle);
        }

        /// <summary>
        /// Frees the block only when one was allocated, so instances from the first constructor
        /// release nothing.
        /// </summary>
        ~TwainCapability()
        {
            if (Handle != IntPtr.Zero)
            {
                Twain.GlobalFree(Handle);
            }
        }
    }
}
