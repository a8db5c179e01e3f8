/*
 * Windows platform ids 0 to 3, in the order of System.PlatformID. Unknown takes Int32.MaxValue so
 * it stays clear of them.
 */
using System;

namespace Optima.Common.Versioning
{
    public enum OSPlatformId
    {
        Unknown         = Int32.MaxValue,
        Win32s          = 0,
        Win32Windows    = 1,
        Win32NT         = 2,
        WinCE           = 3
    }
}
