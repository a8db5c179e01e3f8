/*
 * Decides which KSeF availability state the desktop sees, either by asking the KSeF service or by
 * rebuilding the state saved at the last check. The three public Get overloads all pass into the
 * private Get. That method may return Unknown early, may reuse the saved state while the shared
 * check window in KSeFAvailabilityCheckStamp has not elapsed, and otherwise takes the test
 * override or a live answer. Only production queries write the check stamp and the last known
 * status, and TryReadFromConfig later rebuilds a state from that status plus the failure dates
 * held in configuration.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using log4net;
using Optima.Common.Logic.ApiIntegration;
using Optima.Core.KSeF;
using Optima.Core.KSeF.Availability;

namespace Optima.Common.Logic.KSeF
{
    /// <summary>
    /// Bramka zapytania o stan KSeF w desktopie.
    /// </summary>
    public static class KSeFAvailabilityGateway
    {
        /// <summary>
        /// The work-mode setting gates the production path; the two failure keys hold the start and
        /// end of a failure period, read back through ReadUtcValue.
        /// </summary>
        private const string ConfigWorkMode = "KSeFTrybPracy";
        private const string ConfigFailureFrom = "KSeFTrybPracySystemuAwariaDataOd";
        private const string ConfigFailureTo = "KSeFTrybPracySystemuAwariaDataDo";

        /// <summary>
        /// A maxAge of zero turns off reuse of saved state, so every call that passes the work-mode
        /// gate goes to the test override or the service.
        /// </summary>
        public static KSeFAvailabilityInfo Get(OptimaContext context)
        {
            return Get(context, TimeSpan.Zero, KSeFAvailabilityEnvironment.Production);
        }

        public static KSeFAvailabilityInfo Get(OptimaContext context, KSeFAvailabilityEnvironment environment)
        {
            return Get(context, TimeSpan.Zero, environment);
        }

        /// <summary>
        /// Wariant zapytania o stan ograniczający zapytania do KSeF.
        /// </summary>
        /// <param name="maxAge">Odstęp, w którym wystarcza stan z ostatniego sprawdzenia.
        /// <see cref="TimeSpan.Zero"/> — zawsze pytaj KSeF.</param>
        public static KSeFAvailabilityInfo Get(OptimaContext context, TimeSpan maxAge)
        {
            return Get(context, maxAge, KSeFAvailabilityEnvironment.Production);
        }

        /// <summary>
        /// The stamp is written only after an answer exists, so a service call that throws leaves
        /// the window open and the next call asks again.
        /// </summary>
        private static KSeFAvailabilityInfo Get(
            OptimaContext context,
            TimeSpan maxAge,
            KSeFAvailabilityEnvironment environment)
        {
            // The override is read first because it can change the check interval and also
            // replaces the live answer further down.
            var hasOverride = KSeFAvailabilityTestOverride.TryGet(out var overriddenInfo);

            // Gałąź produkcyjna: firma bez KSeF nie ma się o czym pytać.
            if (context.ConfigAccess.GetIntValue(ConfigWorkMode) != 2 &&
                environment == KSeFAvailabilityEnvironment.Production)
                return Unknown();

            // Nadpisanie testowe może ustawić własny odstęp sprawdzeń.
            if (maxAge > TimeSpan.Zero && hasOverride &&
                KSeFAvailabilityTestOverride.TryGetCheckInterval(out var overriddenCheckInterval))
                maxAge = overriddenCheckInterval;

            // Example with a maxAge of 15 minutes: a stamp written 5 minutes ago makes ShouldCheck
            // false and the saved state is served; a stamp 20 minutes old, a missing stamp row or
            // a failed read lets the code fall through to a fresh query.
            if (maxAge > TimeSpan.Zero && !KSeFAvailabilityCheckStamp.ShouldCheck(context, maxAge))
            {
                var fromMemory = TryReadFromConfig(context);
                // Null comes back only for a saved failure mode without a start date; a missing
                // saved status yields Unknown, which is returned here without asking KSeF.
                if (fromMemory != null)
                    return fromMemory;
            }

            // Non-production environments neither write the stamp nor overwrite the saved status,
            // so they cannot restart or refresh the production window.
            var liveQuery = environment == KSeFAvailabilityEnvironment.Production;
            if (hasOverride)
            {
                if (liveQuery)
                {
                    // The stamp comes before PersistStatus; if PersistStatus skips saving, the
                    // window still restarts and calls inside it get the previously saved status.
                    KSeFAvailabilityCheckStamp.Stamp(context);
                    PersistStatus(context, overriddenInfo);
                }
                return overriddenInfo;
            }

            using (var scope = context.Services.CreateScope())
            {
                // Task.Run moves the asynchronous call to a thread pool thread, so its
                // continuations do not need the calling thread blocked in GetResult; GetResult
                // rethrows the original exception rather than an AggregateException, and in that
                // case nothing is stamped.
                var liveInfo = Task.Run(() =>
                    scope.KSeFService.GetAvailability(environment)
                ).GetAwaiter().GetResult();

                if (liveQuery)
                {
                    KSeFAvailabilityCheckStamp.Stamp(context);
                    PersistStatus(context, liveInfo);
                }
                return liveInfo;
            }
        }

        /// <summary>
        /// Odtwarza stan z ostatniego zapisanego sprawdzenia. Bez zapisanego stanu zwraca
        /// stan nieznany; awaria bez daty początku nie daje się odtworzyć.
        /// </summary>
        /// <returns>Stan z ostatniego sprawdzenia, stan nieznany albo null.</returns>
        private static KSeFAvailabilityInfo TryReadFromConfig(OptimaContext context)
        {
            var stored = KSeFAvailabilityCheckStamp.ReadLastKnownStatus(context);
            if (stored is null)
                return Unknown();

            // Unknown, Normal and VerificationMode carry no dates, so the mode alone rebuilds
            // them; any other mode needs its failure period.
            var workMode = KSeFWorkModeDecider.ToSuggestedWorkMode(stored.Value);
            if (workMode == KSeFSystemWorkMode.Unknown ||
                workMode == KSeFSystemWorkMode.Normal ||
                workMode == KSeFSystemWorkMode.VerificationMode)
                return new KSeFAvailabilityInfo(workMode);

            // Without a start date the failure cannot be rebuilt, and the null makes Get query
            // KSeF instead; a missing end date is passed on as null.
            var fromDate = ReadUtcValue(context, ConfigFailureFrom);
            if (fromDate is null)
                return null;

            return new KSeFAvailabilityInfo(
                workMode,
                fromDate,
                ReadUtcValue(context, ConfigFailureTo)
            );
        }

        private static DateTimeOffset? ReadUtcValue(OptimaContext context, string configKey)
        {
            // Blank text gives null. Parsing tries the invariant culture first and then the
            // current culture, so a value written in either format is accepted.
            var raw = context.ConfigAccess.GetValue(configKey);
            if (string.IsNullOrWhiteSpace(raw))
                return null;
            // Próba InvariantCulture, potem bieżącej kultury.
            if (!DateTime.TryParse(raw, CultureInfo.InvariantCulture, DateTimeStyles.None, out var sparsed) &&
                !DateTime.TryParse(raw, out sparsed))
                return null;

            // Years before 1900 count as no date. No style flags are passed, so text without zone
            // information parses with Unspecified kind, which the DateTimeOffset constructor takes
            // as local time.
            return sparsed.Year < 1900 ? (DateTimeOffset?)null : new DateTimeOffset(sparsed);
        }

        private static void PersistStatus(OptimaContext context, KSeFAvailabilityInfo info)
        {
            // Modes with no config equivalent are not saved, which leaves the earlier saved status
            // in place.
            var configValue = KSeFWorkModeDecider.ToConfigWorkMode(info.SuggestedWorkMode);
            if (configValue is null)
                return;

            KSeFAvailabilityCheckStamp.SaveLastKnownStatus(context, configValue.Value);
        }

        private static KSeFAvailabilityInfo Unknown()
        {
            return new KSeFAvailabilityInfo(KSeFSystemWorkMode.Unknown);
        }
    }
}
