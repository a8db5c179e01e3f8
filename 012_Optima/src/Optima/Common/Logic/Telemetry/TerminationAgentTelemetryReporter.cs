/*
 * Sends termination agent activity to the telemetry collector. Each public method returns at once
 * if telemetry was inactive at construction. Otherwise it builds an employee key from the import
 * row id and the current company GUID, and skips the event with a debug log when either is
 * missing. TerminationAgentEvents builds the events, and any exception from key resolution or
 * emitting is caught and logged at debug level, not passed to the caller.
 */
using System;
using Optima.Common.Logic.Telemetry.Events;
using log4net;

namespace Optima.Common.Logic.Telemetry
{
    public sealed class TerminationAgentTelemetryReporter
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(TerminationAgentTelemetryReporter));
        private readonly ITelemetryCollector _collector;
        private readonly bool _active;

        public TerminationAgentTelemetryReporter(ITelemetryCollector collector, TelemetryOptions options)
        {
            _collector = collector;
            // The flag is read once here, so changing the options later does not switch an
            // existing reporter on or off.
            _active = TelemetryHelper.IsActive(options);
        }

        public void ReportInvoked(string employeeImportRowId, string aiHubRequestId, bool success, string terminationReason, TerminationAgentProposal proposal)
        {
            if (!_active)
            {
                return;
            }

            try
            {
                // A null key means the event is skipped; ResolveEmployeeKey has already logged
                // why.
                var employeeKey = ResolveEmployeeKey(employeeImportRowId);
                if (employeeKey == null)
                {
                    return;
                }

                _collector.Emit(TerminationAgentEvents.Invoked(employeeKey, aiHubRequestId, success, terminationReason, proposal));
            }
            catch (Exception ex)
            {
                Logger.Debug("Telemetria: nie udało się zgłosić wywołania agenta rozwiązania umowy.", ex);
            }
        }

        public void ReportSuggestions(string employeeImportRowId, System.Collections.Generic.IReadOnlyList<TerminationSuggestionValue> suggestions)
        {
            // A null or empty list returns before key resolution, so nothing is read from the
            // context when there is nothing to report.
            if (!_active || suggestions == null || suggestions.Count == 0)
            {
                return;
            }

            try
            {
                var employeeKey = ResolveEmployeeKey(employeeImportRowId);
                if (employeeKey == null)
                {
                    return;
                }

                // The key is resolved once and reused for every suggestion. If an emit throws, the
                // catch ends the loop: later suggestions go unreported, while earlier ones stay
                // emitted.
                foreach (var suggestion in suggestions)
                {
                    _collector.Emit(TerminationAgentEvents.Suggestion(employeeKey, suggestion));
                }
            }
            catch (Exception ex)
            {
                Logger.Debug("Telemetria: nie udało się zgłosić decyzji o propozycjach agenta rozwiązania umowy.", ex);
            }
        }

        /// <summary>
        /// Checks the row id before the company GUID, so the GUID is not read when the row id is
        /// blank. Returns null if either is blank; otherwise the key comes from
        /// TerminationEmployeeKey.Compute.
        /// </summary>
        private string ResolveEmployeeKey(string employeeImportRowId)
        {
            if (string.IsNullOrWhiteSpace(employeeImportRowId))
            {
                Logger.Debug("Telemetria: pominięto zdarzenie agenta rozwiązania umowy — pracownik nie ma PRA_ImportRowId.");
                return null;
            }

            var companyGuid = ResolveCompanyGuid();
            if (string.IsNullOrWhiteSpace(companyGuid))
            {
                Logger.Debug("Telemetria: pominięto zdarzenie agenta rozwiązania umowy — nie udało się odczytać GUID-u bazy firmowej.");
                return null;
            }

            return TerminationEmployeeKey.Compute(employeeImportRowId, companyGuid);
        }

        /// <summary>
        /// Read from OptimaContext.Instance on every call, so it follows whatever company the
        /// context holds at that moment; a null anywhere in the chain throws, and the callers'
        /// catch blocks absorb it.
        /// </summary>
        private static string ResolveCompanyGuid()
        {
            return OptimaContext.Instance.LoginData.Login.Firm.GUID;
        }
    }
}
