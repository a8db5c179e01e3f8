/*
 * Per-proxy settings in which every property is nullable; a proxy may also receive null Options.
 */
using System;

namespace Dalnerix.BI.sPrint.Integration
{
    public class Options
    {
        public TimeSpan? RetryTimeout { get; set; }
        public TimeSpan? DesktopTimeout { get; set; }
        public TimeSpan? DesktopDelay { get; set; }
        public int? Port { get; set; }
    }
}
