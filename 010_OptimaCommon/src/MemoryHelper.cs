/*
 * Reports the current process's managed heap, virtual memory and private memory, either in bytes
 * or in whole megabytes.
 */
using System.Diagnostics;

namespace Optima.Common
{
    public static class MemoryHelper
    {
        public static long GetManagedMemory()
        {
            // Passing false reads the current estimate without forcing a garbage collection first.
            return System.GC.GetTotalMemory(false);
        }

        public static long GetManagedMemoryMegaBytes()
        {
            // Both divisions are integer divisions and truncate, so 1572864 bytes gives 1, not
            // 1.5.
            return GetManagedMemory() / 1024L / 1024L;
        }

        public static long GetVirtualMemory()
        {
            return Process.GetCurrentProcess().VirtualMemorySize64;
        }

        public static long GetVirtualMemoryMegaBytes()
        {
            return GetVirtualMemory() / 1024L / 1024L;
        }

        public static long GetPrivateMemory()
        {
            return Process.GetCurrentProcess().PrivateMemorySize64;
        }

        public static long GetPrivateMemoryMegaBytes()
        {
            return GetPrivateMemory() / 1024L / 1024L;
        }
    }
}
