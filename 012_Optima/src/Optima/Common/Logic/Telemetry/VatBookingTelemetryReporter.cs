/*
 * Sends the booking and unbooking of VAT documents to the telemetry collector. Both public methods
 * do nothing if telemetry was inactive at construction. Otherwise they look up the document's
 * import row id in the company database, combine it with the current company GUID through
 * VatDocumentKey.Compute, and emit an event from VatBookingAgentEvents. A missing row id or GUID
 * skips the event with a debug log, and any exception from the lookup or the emit is caught and
 * logged at debug level with the invoice id.
 */
using System;
using Dapper;
using Microsoft.Extensions.DependencyInjection;
using Optima.Common.Logic.Telemetry.Events;
using Optima.Core.Abstractions;
using log4net;

namespace Optima.Common.Logic.Telemetry
{
    public sealed class VatBookingTelemetryReporter
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(VatBookingTelemetryReporter));
        private readonly ITelemetryCollector _collector;
        private readonly IOptimaDbConnectionFactory _connectionFactory;
        private readonly bool _active;

        public VatBookingTelemetryReporter(ITelemetryCollector collector, IOptimaDbConnectionFactory connectionFactory, TelemetryOptions options)
        {
            _collector = collector;
            _connectionFactory = connectionFactory;
            _active = TelemetryHelper.IsActive(options);
        }

        /// <summary>
        /// schemaId and success go unchanged to VatBookingAgentEvents.Booking; only the invoice id
        /// is turned into a key.
        /// </summary>
        public void ReportBooked(int invoiceId, int? schemaId, bool success)
        {
            if (!_active)
            {
                return;
            }

            try
            {
                // The database read runs inside the try, so a connection or query failure only
                // loses this one event.
                var documentKey = ResolveDocumentKey(invoiceId);
                if (documentKey == null)
                {
                    return;
                }

                _collector.Emit(VatBookingAgentEvents.Booking(documentKey, schemaId, success));
            }
            catch (Exception ex)
            {
                Logger.Debug($"Telemetria: nie udało się zgłosić księgowania agentem dla dokumentu VAT {invoiceId}.", ex);
            }
        }

        /// <summary>
        /// Follows the same flow as ReportBooked with no extra fields, emitting
        /// VatBookingAgentEvents.Unbooked.
        /// </summary>
        public void ReportUnbooked(int invoiceId)
        {
            if (!_active)
            {
                return;
            }

            try
            {
                var documentKey = ResolveDocumentKey(invoiceId);
                if (documentKey == null)
                {
                    return;
                }

                _collector.Emit(VatBookingAgentEvents.Unbooked(documentKey));
            }
            catch (Exception ex)
            {
                Logger.Debug($"Telemetria: nie udało się zgłosić odksięgowania dokumentu VAT {invoiceId}.", ex);
            }
        }

        private string ResolveDocumentKey(int invoiceId)
        {
            // Two cases end here as blank and skip the event: a missing row, for which
            // QueryFirstOrDefault returns null, and a NULL column, which ISNULL turns into an
            // empty string.
            var rowId = LoadImportRowId(invoiceId);
            if (string.IsNullOrWhiteSpace(rowId))
            {
                Logger.Debug($"Telemetria: pominięto zdarzenie agenta księgującego — dokument VAT {invoiceId} nie ma VaN_ImportRowId.");
                return null;
            }

            // The GUID is read only once a usable row id exists, so documents that cannot be keyed
            // never touch the context.
            var companyGuid = ResolveCompanyGuid();
            if (string.IsNullOrWhiteSpace(companyGuid))
            {
                Logger.Debug("Telemetria: pominięto zdarzenie agenta księgującego — nie udało się odczytać GUID-u bazy firmowej.");
                return null;
            }

            return VatDocumentKey.Compute(rowId, companyGuid);
        }

        private string LoadImportRowId(int invoiceId)
        {
            // Each report opens a fresh company connection, and the using block disposes it on
            // return, before the key is computed.
            using (var connection = _connectionFactory.CreateCompanyConnection())
            {
                // The id is sent as the @Id parameter instead of being joined into the SQL text,
                // and TOP 1 returns at most one row even if several match.
                return connection.QueryFirstOrDefault<string>(
                    "SELECT TOP 1 ISNULL(VaN_ImportRowId, '') FROM CDN.VatNag WHERE VaN_VaNID = @Id",
                    new { Id = invoiceId });
            }
        }

        /// <summary>
        /// Same lookup as in TerminationAgentTelemetryReporter: read from OptimaContext.Instance on
        /// each call, and a null in the chain throws into the caller's catch.
        /// </summary>
        private static string ResolveCompanyGuid()
        {
            return OptimaContext.Instance.LoginData.Login.Firm.GUID;
        }
    }
}
