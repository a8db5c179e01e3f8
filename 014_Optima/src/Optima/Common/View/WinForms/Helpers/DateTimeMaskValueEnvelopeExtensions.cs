/*
 * Converts a DevExpress date-time mask value to DateTime by parsing the unpacked value's text with
 * the current culture.
 */
namespace Optima.Common.View.WinForms.Helpers
{
    using System;
    using DevExpress.Data.Mask.Internal;

    public static class DateTimeMaskValueEnvelopeExtensions
    {
        public static DateTime ToDateTime(this DateTimeMaskValueEnvelope envelope)
        {
            return DateTime.Parse(envelope.Unpack().ToString());
        }
    }
}
