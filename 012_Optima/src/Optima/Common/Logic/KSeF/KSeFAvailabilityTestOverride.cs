/*
 * Reads an optional JSON override of KSeF availability from KSeFLatarnia.txt in the application
 * base directory, but only when the appSettings key KSeFTest is exactly "true". TryGet and
 * TryGetCheckInterval each reread and parse the file through TryReadFile on every call, so a
 * change to the file is seen on the next call. A missing file, empty content or any read or parse
 * error makes both return false. TryGet turns the parsed status and messages into a
 * KSeFAvailabilityInfo through Map and ParseMode, while TryGetCheckInterval exposes only the
 * optional polling interval.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Optima.Core.KSeF.Availability;

namespace Optima.Common.Logic.KSeF
{
    public static class KSeFAvailabilityTestOverride
    {
        public static bool TryGet(out KSeFAvailabilityInfo info)
        {
            info = null;
            LatarniaFile file = TryReadFile();
            if (file == null) return false;
            info = Map(file);
            return true;
        }

        public static bool TryGetCheckInterval(out TimeSpan interval)
        {
            interval = TimeSpan.Zero;
            LatarniaFile file = TryReadFile();
            if (file == null || !file.CheckIntervalSeconds.HasValue) return false;
            // Intervals under 10 seconds are raised to 10, so a file value of 3 or -5 gives 10 s
            // while 60 gives 60 s.
            int seconds = Math.Max(10, file.CheckIntervalSeconds.Value);
            interval = TimeSpan.FromSeconds(seconds);
            return true;
        }

        private static LatarniaFile TryReadFile()
        {
            if (!IsTestModeEnabled()) return null;
            // Any I/O or JSON error is swallowed and treated as no override, so a broken file
            // behaves like a missing one.
            try
            {
                string base_dir = AppDomain.CurrentDomain.BaseDirectory ?? string.Empty;
                string path = Path.Combine(base_dir, "KSeFLatarnia.txt");
                if (!File.Exists(path)) return null;
                // Lines whose first non-blank character is # are dropped as comments before the
                // rest is joined and parsed as JSON.
                string payload = string.Join(
                    Environment.NewLine,
                    File.ReadAllLines(path).Where(line => !line.TrimStart().StartsWith("#")));
                payload = payload.Trim();
                if (string.IsNullOrWhiteSpace(payload)) return null;
                return JsonConvert.DeserializeObject<LatarniaFile>(payload);
            }
            catch { return null; }
        }

        private static bool IsTestModeEnabled()
        {
            string raw = ConfigurationManager.AppSettings["KSeFTest"];
            // The comparison is case-sensitive, so "True" or "1" leave test mode off.
            return !string.IsNullOrEmpty(raw) && raw == "true";
        }

        private static KSeFAvailabilityInfo Map(LatarniaFile file)
        {
            KSeFSystemWorkMode mode = ParseMode(file.Status);
            // Unknown, which covers a missing or unrecognised status, counts as available, so any
            // messages are ignored and the info carries no window or title.
            bool isAvailable = mode == KSeFSystemWorkMode.Available || mode == KSeFSystemWorkMode.Unknown;
            List<LatarniaFileMessage> messages = file.Messages;
            if (isAvailable || messages == null || messages.Count == 0)
                return new KSeFAvailabilityInfo(mode, null, null, null);
            // The window starts at the earliest message Start and ends at the latest End, unless
            // any message has no End, in which case the end stays open. Example: starts 10:00 and
            // 12:00 with ends 11:00 and none give start 10:00 and no end.
            DateTimeOffset? maxStart = messages.Min(m => m.Start);
            DateTimeOffset? maxEnd = messages.Any(m => !m.End.HasValue)
                ? (DateTimeOffset?)null
                : messages.Max(m => m.End);
            // The title comes from the most recently published message.
            string lastTitle = messages.OrderByDescending(m => m.Published).First().Title;
            return new KSeFAvailabilityInfo(mode, maxStart, maxEnd, lastTitle);
        }

        private static KSeFSystemWorkMode ParseMode(string value)
        {
            // Status is matched after trimming and upper-casing, so " maintenance " parses, while
            // null or any other text gives Unknown.
            switch ((value ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "AVAILABLE": return KSeFSystemWorkMode.Available;
                case "MAINTENANCE": return KSeFSystemWorkMode.Maintenance;
                case "FAILURE": return KSeFSystemWorkMode.Failure;
                case "TOTAL_FAILURE": return KSeFSystemWorkMode.TotalFailure;
                default: return KSeFSystemWorkMode.Unknown;
            }
        }

        /// <summary>
        /// JSON shape of the override file, bound by Newtonsoft to the keys Status, Messages and
        /// CheckIntervalSeconds.
        /// </summary>
        private class LatarniaFile
        {
            public string Status { get; set; }
            public List<LatarniaFileMessage> Messages { get; set; }
            public int? CheckIntervalSeconds { get; set; }
        }

        private class LatarniaFileMessage
        {
            public DateTimeOffset Start { get; set; }
            public DateTimeOffset? End { get; set; }
            public DateTimeOffset Published { get; set; }
            public string Title { get; set; }
        }
    }
}
