/*
 * Builds per-company context ids for the purchase and sales schedulers from configuration and
 * reads their status rows from CDN.KsefScheduler. A context id joins the tax identifier, the
 * direction and a remapped working mode. The status getters build that id and then run a
 * parameterized single-row query, which is turned into a KSeFSchedulerStatus. All lookups go
 * through the one context passed to the constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Optima.Common.Logic.KSeF
{
    public class KSeFSchedulerStatusProvider
    {
        private readonly OptimaContext _context;

        public KSeFSchedulerStatusProvider(OptimaContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Pobiera IdentyfikatorWewnetrzny (domyślnie NIP)
        /// </summary>
        public string GetTaxIdentificationId()
        {
            // A non-empty internal identifier takes precedence and is returned without
            // normalization. A null or empty value falls back to the NIP.
            var internalIdentifier = _context.ConfigAccess.GetValue("KsefIdWewnetrzny");
            if (!string.IsNullOrEmpty(internalIdentifier))
                return internalIdentifier;

            var nip = _context.ConfigAccess.GetValue("FirmaNIP");
            // Dashes and spaces are stripped, so "123-456-78-90" becomes "1234567890". A missing
            // NIP gives an empty string instead of null.
            return nip?.Replace("-", "").Replace(" ", "") ?? string.Empty;
        }
        /// <summary>
        /// Pobiera identyfikator scheduler'a zakupowego (inbound/purchase invoices)
        /// </summary>
        public string GetPurchaseContextId()
        {
            int workMode = GetWorkingModeValue();
            // With a tax id of 1234567890 and KSeFTrybPracy set to 0, this gives
            // "1234567890_Purchase_2".
            return $"{GetTaxIdentificationId()}_Purchase_{workMode}";
        }

        /// <summary>
        /// Pobiera identyfikator scheduler'a sprzedażowego (outbound/sales invoices)
        /// </summary>
        public string GetSalesContextId()
        {
            int workMode = GetWorkingModeValue();
            return $"{GetTaxIdentificationId()}_Sales_{workMode}";
        }
        private int GetWorkingModeValue()
        {
            // Configured values are remapped as 0→2, 1→0 and 2→1.
            var mode = _context.ConfigAccess.GetIntValue("KSeFTrybPracy");

            switch (mode)
            {
                case 0:
                    return 2;

                case 1:
                    return 0;

                case 2:
                    return 1;

                default:
                    // Any other value throws, and the exception propagates through both context-id
                    // getters and both status getters.
                    throw new ArgumentOutOfRangeException("ksefTrybPracy", "Incorrect KSeF connection mode");
            }
        }

        /// <summary>
        /// Odczytuje status schedulera z bazy danych
        /// </summary>
        public KSeFSchedulerStatus ReadSchedulerStatus(string contextId)
        {
            string sql = @"SELECT KSS_ContextId, KSS_LastRunStart, KSS_LastRunEnd, KSS_LastRunStatus, 
                           KSS_LastError, KSS_RunningHost, KSS_RunningUser, KSS_LastSyncPoint, 
                           KSS_LastHeartbeat, KSS_InvoicesAdded 
                           FROM CDN.KsefScheduler WHERE KSS_ContextId = @contextId";

            var result = _context.Data.SqlUtils.GetSqlDataTable(sql, false, new[]
            {
                new SqlParameter("@contextId", contextId)
            });

            // A missing row yields null, so callers of the status getters must handle null.
            if (result.Rows.Count == 0)
                return null;

            // Only the first matching row is read; any further rows are ignored.
            return new KSeFSchedulerStatus(result.Rows[0]);
        }

        /// <summary>
        /// Pobiera status schedulera zakupowego
        /// </summary>
        public KSeFSchedulerStatus GetPurchaseDownloadStatus()
        {
            return ReadSchedulerStatus(GetPurchaseContextId());
        }

        /// <summary>
        /// Pobiera status schedulera sprzedażowego
        /// </summary>
        public KSeFSchedulerStatus GetSalesDownloadStatus()
        {
            return ReadSchedulerStatus(GetSalesContextId());
        }

        /// <summary>
        /// Sprawdza czy scheduler działa (status RUNNING i heartbeat < 1 minuty)
        /// </summary>
        public bool IsSchedulerRunning(KSeFSchedulerStatus status)
        {
            // Combined with IsRunning's ≤ 1 minute test, this strict check means a heartbeat
            // exactly one minute old is treated as not running. A null status returns false.
            return status != null && status.IsRunning
                && status.LastHeartbeat.HasValue
                && DateTime.Now < status.LastHeartbeat.Value.AddMinutes(1);
        }
    }
}
