/*
 * Builds a VAT document key for telemetry from the trimmed import row id and database GUID, joined
 * by a semicolon and passed to Subject.Tag.Compute.
 */
using System;
using System.Security.Cryptography;

namespace Optima.Common.Logic.Telemetry.Events
{
    public static class VatDocumentKey
    {
        /// <summary>
        /// Klucz dokumentu w domenie VAT. GUID normalizowany formatem <c>D</c>.
        /// </summary>
        public static string Compute(string importRowId, string databaseGuid)
        {
            var key = Trimmed(importRowId) + ";" + Trimmed(databaseGuid);
            return Subject.Tag.Compute(key);
        }

        private static string Trimmed(string value)
        {
            // GUID-shaped parts are rewritten in D form, so the braced and unbraced forms of the
            // same GUID give the same key.
            var raw = (value ?? string.Empty).Trim();
            Guid guid;
            return Guid.TryParse(raw, out guid) ? guid.ToString("D") : raw;
        }
    }
}
