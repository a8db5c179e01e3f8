/*
 * Persists KSeF work-mode decisions into company configuration and reads back the outage window
 * stored there. DecideFromConfig feeds the current mode and the stored previous value into
 * KSeFWorkModeDecider, and Apply writes the result. A full mode change rewrites the mode, the
 * previous value and both window dates, while an outage-window update rewrites only the dates that
 * differ. Dates are stored as invariant yyyy-MM-dd HH:mm:ss text in local time, with
 * EmptyDateValue marking no date. After any write the in-memory configuration is refreshed so
 * later reads see the new values.
 */
using System;
using System.Globalization;
using Optima.Common;
using Optima.Core.KSeF.Availability;

namespace Optima.Common.Logic.KSeF
{
    /// <summary>
    /// Apply the KSeF work mode decision made by <see cref="KSeFWorkModeDecider"/>
    /// to Optima ConfigAccess. Persistence of work modes is done
    /// here, not in the decider.
    /// </summary>
    public static class KSeFWorkModeApplier
    {
        // Empty date in Optima is 1899-12-30.
        public static readonly DateTime EmptyDateValue = new DateTime(1899, 12, 30);

        public static bool IsEmptyDate(DateTime date)
        {
            // Any year before 1900 counts as empty, not only the exact EmptyDateValue.
            return date.Year < 1900;
        }

        public static DateTime ReadConfigDate(OptimaContext context, string configKey)
        {
            string val = context.ConfigAccess.GetValue(configKey);
            if (string.IsNullOrWhiteSpace(val)) return EmptyDateValue;

            DateTime parsed;
            // Invariant-culture parsing is tried first, matching the format this class writes,
            // then the current culture. Text that neither can parse becomes the empty date.
            if (DateTime.TryParse(val, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed)) return parsed;
            if (DateTime.TryParse(val, out parsed)) return parsed;
            return EmptyDateValue;
        }

        public static bool IsIssuedWithinOutageWindow(OptimaContext context, DateTime issueDate)
        {
            DateTime from = ReadConfigDate(context, "KSeFTrybPracySystemuAwariaDataOd");
            DateTime to = ReadConfigDate(context, "KSeFTrybPracySystemuAwariaDataDo");
            // Only whole days are compared, and an empty end leaves the window open. Example: a
            // window from day 5 to day 7 accepts an issue at 23:59 on day 7 but not one on day 8.
            return issueDate.Date >= from.Date && (IsEmptyDate(to) || issueDate.Date <= to.Date);
        }

        public static KSeFWorkModeDecision DecideFromConfig(OptimaContext context, KSeFAvailabilityInfo info)
        {
            int current = context.ConfigAccess.GetIntValue("KSeFTrybPracySystemu");
            string previous = context.ConfigAccess.GetValue("KSeFTrybPracySystemuPoprzedni");
            return KSeFWorkModeDecider.Decide(current, previous, info);
        }

        /// <summary>
        /// Apply the decision to ConfigAccess and refresh in-memory Optima config.
        /// No-op when the decision indicates no change.
        /// </summary>
        public static void Apply(OptimaContext context, KSeFWorkModeDecision decision)
        {
            if (decision.Kind == KSeFWorkModeDecisionKind.NoChange) return;

            if (decision.Kind == KSeFWorkModeDecisionKind.UpdateOutageWindow)
            {
                ApplyOutageWindowUpdate(context, decision);
                return;
            }

            ConfigAccess config = context.ConfigAccess;
            config.SetValue("KSeFTrybPracySystemu", decision.EffectiveMode.ToString());
            config.SetValue("KSeFTrybPracySystemuPoprzedni", decision.Previous ?? string.Empty);

            // Modes 3 and 4 store the window. A missing From falls back to the current time and a
            // missing To stores the empty date, meaning an open-ended window, while every other
            // mode clears both dates.
            if (decision.EffectiveMode == 3 || decision.EffectiveMode == 4)
            {
                config.SetValue("KSeFTrybPracySystemuAwariaDataOd",
                    (decision.From?.LocalDateTime ?? DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                config.SetValue("KSeFTrybPracySystemuAwariaDataDo",
                    decision.To.HasValue
                        ? decision.To.Value.LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                        : "1899-12-30 00:00:00");
            }
            else
            {
                config.SetValue("KSeFTrybPracySystemuAwariaDataOd", "1899-12-30 00:00:00");
                config.SetValue("KSeFTrybPracySystemuAwariaDataDo", "1899-12-30 00:00:00");
            }

            context.OptimaAccess.RefreshConfiguration(context.ConfigAccess);
        }

        private static void ApplyOutageWindowUpdate(OptimaContext context, KSeFWorkModeDecision decision)
        {
            // Without a start there is nothing to store, so the update is dropped.
            if (decision.From == null) return;

            string fromStr = decision.From.Value.LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            string toStr = decision.To.HasValue
                ? decision.To.Value.LocalDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                : "1899-12-30 00:00:00";

            DateTime storedFrom = ReadConfigDate(context, "KSeFTrybPracySystemuAwariaDataOd");
            // Stored values are compared with the decision's local times so that configuration is
            // written and refreshed only when something differs. The stored text keeps whole
            // seconds, so any sub-second part in the decision makes the comparison see a change.
            bool fromChanged = storedFrom != decision.From.Value.LocalDateTime;

            DateTime storedTo = ReadConfigDate(context, "KSeFTrybPracySystemuAwariaDataDo");
            bool toChanged = storedTo != (decision.To.HasValue ? decision.To.Value.LocalDateTime : EmptyDateValue);

            if (!fromChanged && !toChanged) return;

            ConfigAccess config = context.ConfigAccess;
            if (fromChanged) config.SetValue("KSeFTrybPracySystemuAwariaDataOd", fromStr);
            if (toChanged) config.SetValue("KSeFTrybPracySystemuAwariaDataDo", toStr);

            context.OptimaAccess.RefreshConfiguration(context.ConfigAccess);
        }
    }
}
