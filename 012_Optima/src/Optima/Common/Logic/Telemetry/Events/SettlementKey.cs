/*
 * Builds a settlement key for telemetry from the id written in invariant digits, a semicolon and
 * the trimmed database GUID, passed to Subject.Tag.Compute.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;

namespace Optima.Common.Logic.Telemetry.Events
{
    public static class SettlementKey
    {
        public static string Compute(int settlementId, string databaseGuid)
        {
            var key = settlementId.ToString(CultureInfo.InvariantCulture) + ";" + Trimmed(databaseGuid);
            return Subject.Tag.Compute(key);
        }

        private static string Trimmed(string value)
        {
            var raw = (value ?? string.Empty).Trim();
            Guid guid;
            // A parseable GUID is rewritten in D form, so braces or letter case do not change the
            // key; other text, empty included, is kept trimmed.
            return Guid.TryParse(raw, out guid) ? guid.ToString("D") : raw;
        }
    }
}
