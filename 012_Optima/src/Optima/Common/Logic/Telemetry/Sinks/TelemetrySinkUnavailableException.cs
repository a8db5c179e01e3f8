/*
 * Exceptions a telemetry sink can raise when it cannot take events; the forbidden one derives from
 * the unavailable one, so a catch for TelemetrySinkUnavailableException also catches it.
 */
using System;

namespace Optima.Common.Logic.Telemetry.Sinks
{
    public class TelemetrySinkUnavailableException : Exception
    {
        public TelemetrySinkUnavailableException(string message) : base(message)
        {
        }

        public TelemetrySinkUnavailableException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public sealed class TelemetrySinkForbiddenException : TelemetrySinkUnavailableException
    {
        public TelemetrySinkForbiddenException(string message) : base(message)
        {
        }
    }
}
