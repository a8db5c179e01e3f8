/*
 * Immutable value object carrying one work-mode decision: its kind, the mode to apply, the value
 * to store as the previous mode, and an optional outage window as offsets. Instances come only
 * from the internal NoChange and For factories, so code outside this assembly can read decisions
 * but not build them.
 */
using System;
using Optima.Core.KSeF.Availability;

namespace Optima.Common.Logic.KSeF
{
    /// <summary>
    /// Result of <see cref="KSeFWorkModeDecider.Decide"/>. The computation
    /// classifies the situation into a <see cref="KSeFWorkModeDecisionKind"/>; the caller decides
    /// whether and how to persist it (see <see cref="KSeFWorkModeApplier"/>).
    /// </summary>
    public sealed class KSeFWorkModeDecision
    {
        private readonly KSeFWorkModeDecisionKind kind;
        private readonly int effectiveMode;
        private readonly string previous;
        private readonly DateTimeOffset? from;
        private readonly DateTimeOffset? to;

        private KSeFWorkModeDecision(
            KSeFWorkModeDecisionKind kind,
            int effectiveMode,
            string previous,
            DateTimeOffset? from,
            DateTimeOffset? to)
        {
            this.kind = kind;
            this.effectiveMode = effectiveMode;
            this.previous = previous;
            this.from = from;
            this.to = to;
        }

        public KSeFWorkModeDecisionKind Kind { get { return kind; } }
        public int EffectiveMode { get { return effectiveMode; } }
        public string Previous { get { return previous; } }
        public DateTimeOffset? From { get { return from; } }
        public DateTimeOffset? To { get { return to; } }

        /// <summary>
        /// False only for NoChange, and any other kind, including UpdateOutageWindow, counts as a
        /// change.
        /// </summary>
        public bool ChangesAnything { get { return kind != KSeFWorkModeDecisionKind.NoChange; } }

        internal static KSeFWorkModeDecision NoChange()
        {
            // NoChange carries mode 0 with no previous value or window, and Apply returns before
            // reading any of them.
            return new KSeFWorkModeDecision(KSeFWorkModeDecisionKind.NoChange, 0, null, null, null);
        }

        internal static KSeFWorkModeDecision For(
            KSeFWorkModeDecisionKind kind, int effectiveMode, string previous, DateTimeOffset? from, DateTimeOffset? to)
        {
            // Values are stored exactly as given without checks, and for UpdateOutageWindow the
            // applier drops the decision when From is null.
            return new KSeFWorkModeDecision(kind, effectiveMode, previous, from, to);
        }
    }
}
