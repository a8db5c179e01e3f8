/*
 * Traces KSeFWorkModeDecider through a full outage and an offline suggestion. Each Decide call
 * takes the company's current mode, the remembered previous mode and KSeF's reported state, and
 * the tests feed each result's EffectiveMode and Previous into the next call, so the decider holds
 * no state between calls.
 */
using System;
using Optima.Common.Logic.KSeF;
using Optima.Core.KSeF.Availability;
using Xunit;

namespace Optima.Tests012
{
    /// <summary>
    /// The KSeF work-mode rule the availability check applies: an outage reported by KSeF takes a company working in
    /// Offline24 into the emergency mode, remembering Offline24, and KSeF's return to normal restores Offline24, not
    /// online; a return to normal outside an emergency changes nothing.
    /// </summary>
    public class KsefWorkModeDeciderTests
    {
        [Fact]
        public void OutageFromOffline24EndsBackInOffline24()
        {
            var from = new DateTimeOffset(2026, 2, 2, 8, 0, 0, TimeSpan.FromHours(1));
            var to = from.AddHours(6);

            // The outage window runs from 08:00 at UTC+1 to 14:00, six hours on; its end is passed
            // through unchanged as the decision's To.
            var enter = KSeFWorkModeDecider.Decide(KSeFWorkModeDecider.Offline24, "", new KSeFAvailabilityInfo(KSeFSystemWorkMode.Failure, from, to));
            Assert.Equal(KSeFWorkModeDecisionKind.EnterEmergency, enter.Kind);
            Assert.Equal(KSeFWorkModeDecider.Failure, enter.EffectiveMode);
            Assert.Equal("2", enter.Previous);
            Assert.Equal(to, enter.To);

            // A deeper outage while already in emergency switches to TotalFailure but keeps
            // Previous at "2", so the mode to return to survives it.
            var worse = KSeFWorkModeDecider.Decide(enter.EffectiveMode, enter.Previous, new KSeFAvailabilityInfo(KSeFSystemWorkMode.TotalFailure));
            Assert.Equal(KSeFWorkModeDecisionKind.ChangeEmergency, worse.Kind);
            Assert.Equal(KSeFWorkModeDecider.TotalFailure, worse.EffectiveMode);
            Assert.Equal("2", worse.Previous);

            var back = KSeFWorkModeDecider.Decide(worse.EffectiveMode, worse.Previous, new KSeFAvailabilityInfo(KSeFSystemWorkMode.Normal));
            Assert.Equal(KSeFWorkModeDecisionKind.RestoreOnline, back.Kind);
            Assert.Equal(KSeFWorkModeDecider.Offline24, back.EffectiveMode);
            Assert.Equal("", back.Previous);

            // Once Previous is cleared, a further Normal report finds no emergency to end.
            Assert.False(KSeFWorkModeDecider.Decide(back.EffectiveMode, back.Previous, new KSeFAvailabilityInfo(KSeFSystemWorkMode.Normal)).ChangesAnything);
        }

        [Fact]
        public void OfflineSuggestionChangesNoMode()
        {
            // Offline carries no window; from an emergency, Offline24 or Online it leaves the mode
            // untouched.
            var offline = new KSeFAvailabilityInfo(KSeFSystemWorkMode.Offline);
            Assert.False(KSeFWorkModeDecider.Decide(KSeFWorkModeDecider.Failure, "2", offline).ChangesAnything);
            Assert.False(KSeFWorkModeDecider.Decide(KSeFWorkModeDecider.Offline24, "", offline).ChangesAnything);
            Assert.False(KSeFWorkModeDecider.Decide(KSeFWorkModeDecider.Online, "", offline).ChangesAnything);
        }
    }
}
