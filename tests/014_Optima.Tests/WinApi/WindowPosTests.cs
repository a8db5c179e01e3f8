using System;
using System.Runtime.InteropServices;
using Optima.Common.View.WinForms.WinApi;
using Xunit;

namespace Optima.Tests.WinForms.WinApi
{
    /// <summary>
    /// WindowPos reads a WINDOWPOS as the system lays it out: two window handles, then x, y, cx, cy and flags.
    /// </summary>
    public class WindowPosTests
    {
        [Fact]
        public void FieldsAfterTheHandlesReadTheirOwnValues()
        {
            int handles = 2 * IntPtr.Size;
            IntPtr native = Marshal.AllocHGlobal(handles + 5 * sizeof(int));
            try
            {
                Marshal.WriteIntPtr(native, 0, new IntPtr(0x1234));
                Marshal.WriteIntPtr(native, IntPtr.Size, new IntPtr(-1)); // HWND_TOPMOST
                int[] values = { 10, 20, 300, 200, 0x0040 };
                for (int i = 0; i < values.Length; i++)
                    Marshal.WriteInt32(native, handles + i * sizeof(int), values[i]);
                var pos = (WindowPos)Marshal.PtrToStructure(native, typeof(WindowPos));
                Assert.Equal(new[] { 10, 20, 300, 200, 0x0040 }, new[] { pos.x, pos.y, pos.cx, pos.cy, pos.flags });
            }
            finally
            {
                Marshal.FreeHGlobal(native);
            }
        }
    }
}
