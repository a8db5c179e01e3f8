/*
 * Builds telemetry keys for termination events: an employee key from the import row id and the
 * database GUID, and a reason value from the reason name, both passed through Subject.Tag.Compute.
 */
using System;
using System.Security.Cryptography;

namespace Optima.Common.Logic.Telemetry.Events
{
    public static class TerminationEmployeeKey
    {
        /// <summary>
        /// Klucz pracownika w domenie HR. GUID normalizowany formatem <c>D</c>.
        /// </summary>
        public static string Compute(string employeeImportRowId, string databaseGuid)
        {
            var key = Trimmed(employeeImportRowId) + ";" + Trimmed(databaseGuid);
            return Subject.Tag.Compute(key);
        }

        private static string Trimmed(string value)
        {
            // Each part is trimmed and, when it parses as a GUID, rewritten in D form, so the row
            // id and the database GUID are normalized alike.
            var raw = (value ?? string.Empty).Trim();
            Guid guid;
            return Guid.TryParse(raw, out guid) ? guid.ToString("D") : raw;
        }
    }

    // Hash nazwy powodu zwolnienia; pusta nazwa daje null.
    public static class TerminationReasonHash
    {
        public static string Compute(string reasonName)
        {
            var key = (reasonName ?? string.Empty).Trim();
            // A null or whitespace-only reason returns null without calling Subject.Tag.Compute.
            return key.Length == 0 ? null : Subject.Tag.Compute(key);
        }
    }
}
