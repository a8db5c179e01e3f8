/*
 * An immutable snapshot of one scheduler status row, built from a DataRow that holds the KSS_
 * columns. Database nulls become C# nulls through three small typed helpers. IsRunning works out
 * liveness from the status text and the heartbeat age.
 */
using Optima.Common.Helpers;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Optima.Common.Logic.KSeF
{
    public class KSeFSchedulerStatus
    {
        public string ContextId { get; }
        public DateTime? LastRunStart { get; }
        public DateTime? LastRunEnd { get; }
        public string LastRunStatus { get; }
        public string LastError { get; }
        public string RunningHost { get; }
        public string RunningUser { get; }
        public DateTime? LastSyncPoint { get; }
        public DateTime? LastHeartbeat { get; }
        public int? InvoicesAdded { get; }

        /// <summary>
        /// The match is a case-insensitive substring test, so any status containing RUNNING counts.
        /// The heartbeat is compared with local DateTime.Now: with a heartbeat at 10:00:00, the
        /// check is true at 10:00:59 (0.98 min) and false at 10:01:30 (1.5 min). A heartbeat later
        /// than now gives a negative age and also passes.
        /// </summary>
        public bool IsRunning => 
            LastRunStatus != null 
            && LastRunStatus.IndexOf("RUNNING", StringComparison.OrdinalIgnoreCase) >= 0 
            && LastHeartbeat.HasValue && (DateTime.Now - LastHeartbeat.Value).TotalMinutes <= 1;

        /// <summary>
        /// Indexing a column that is not in the row throws ArgumentException, so the source query
        /// must select all ten columns.
        /// </summary>
        public KSeFSchedulerStatus(DataRow row)
        {
            // ContextId bypasses the null helpers, so a database null becomes DBNull's string form
            // here rather than null.
            ContextId = row["KSS_ContextId"]?.ToString();
            LastRunStart = GetNullableDate(row, "KSS_LastRunStart");
            LastRunEnd = GetNullableDate(row, "KSS_LastRunEnd");
            LastRunStatus = GetNullableString(row, "KSS_LastRunStatus");
            LastError = GetNullableString(row, "KSS_LastError");
            RunningHost = GetNullableString(row, "KSS_RunningHost");
            RunningUser = GetNullableString(row, "KSS_RunningUser");
            LastSyncPoint = GetNullableDate(row, "KSS_LastSyncPoint");
            LastHeartbeat = GetNullableDate(row, "KSS_LastHeartbeat");
            InvoicesAdded = GetNullableInt(row, "KSS_InvoicesAdded");
        }

        private static string GetNullableString(DataRow row, string columnName)
        {
            var value = row[columnName];
            return CommonExtensions.IsNullOrDBNull(value) ? null : value.ToString();
        }

        private static DateTime? GetNullableDate(DataRow row, string columnName)
        {
            var value = row[columnName];
            // Convert.ToDateTime throws on values that cannot be converted to a date.
            return CommonExtensions.IsNullOrDBNull(value) ? (DateTime?)null : Convert.ToDateTime(value);
        }

        private static int? GetNullableInt(DataRow row, string columnName)
        {
            var value = row[columnName];
            // Convert.ToInt32 throws OverflowException for values outside the int range.
            return CommonExtensions.IsNullOrDBNull(value) ? (int?)null : Convert.ToInt32(value);
        }
    }
}
