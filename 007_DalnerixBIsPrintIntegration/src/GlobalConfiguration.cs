/*
 * Process-wide settable timing and port values; the nullable ones start null, and RetryTimeout
 * starts at TimeSpan.Zero.
 */
using System;

namespace Dalnerix.BI.sPrint.Integration
{
    public static class GlobalConfiguration
    {
        public static TimeSpan RetryTimeout { get; set; }

        public static TimeSpan? DesktopTimeout { get; set; } = null;

        public static TimeSpan? DesktopDelay { get; set; } = null;

        public static int? Port { get; set; } = null;
    }
}
