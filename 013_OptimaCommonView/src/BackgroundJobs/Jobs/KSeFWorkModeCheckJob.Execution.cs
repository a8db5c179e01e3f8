/*
 * Runs cyclically and reads KSeF availability for the check window, but only when the configured
 * switch equals 1. KSeFWorkModeApplier then decides from configuration whether the work mode must
 * change and applies that decision. Only real mode changes produce an alert: a restore to online
 * mode shows as a success, and any other change shows as a warning naming the suggested status and
 * the effective mode. Every path returns an already completed task, and exceptions during the
 * check are logged rather than raised, leaving the alert off.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using log4net;

using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.Licensing;
using Optima.Common.View.Alerts;
using Optima.Common.View.Properties;

using Optima.Common.Logic.KSeF;
using Optima.Core.KSeF.Availability;

namespace Optima.Common.View.BackgroundJobs.Jobs
{
    /*
        Cykliczne sprawdzanie stanu KSeF (Latarnia) i — po zmianach — automatyczne
        przestawianie trybu pracy z KSeF.
    */
    [BackgroundJobType(BackgroundJobType.KSeFWorkModeCheck, BackgroundJobKind.Cyclic)]
    [Optima.Common.Licensing.LicensesNeeded(new[] { Optima.Common.Licensing.License.KSeF })]
    public class KSeFWorkModeCheckJob :
        BaseAlertableBackgroundJob<KSeFWorkModeCheckJobParameters, KSeFWorkModeCheckJobResult, IAlertableBackgroundJobContext>
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(KSeFWorkModeCheckJob));

        protected override Task<KSeFWorkModeCheckJobResult> ExecuteCore(KSeFWorkModeCheckJobParameters parameters,
            IAlertableBackgroundJobContext context, CancellationToken cancellationToken)
        {
            // The alert starts off, so every early return below reports nothing to the user.
            KSeFWorkModeCheckJobResult result = new KSeFWorkModeCheckJobResult { ShowAlert = false };

            // Wyłączony (kill-switch) — job nic nie robi
            if (context.OptimaContext.ConfigAccess.GetIntValue("AktywujWymianeDanychZKSeF") != 1)
            {
                return Task.FromResult(result);
            }

            try
            {
                // Stan KSeF w oknie sprawdzania
                KSeFAvailabilityInfo availability = KSeFAvailabilityGateway.Get(context.OptimaContext, KSeFAvailabilityCheckStamp.CheckWindow);

                // Stan nieustalony — żadnej zmiany trybu
                if (availability.SuggestedWorkMode == KSeFSystemWorkMode.Undetermined)
                {
                    return Task.FromResult(result);
                }

                // The decision kind selects between doing nothing, updating only the outage
                // window, restoring online mode and any other mode change.
                KSeFWorkModeDecision decision = KSeFWorkModeApplier.DecideFromConfig(context.OptimaContext, availability);

                // Bez zmiany — nic nie zapisujemy ani nie raportujemy
                if (decision.Kind == KSeFWorkModeDecisionKind.NoChange)
                {
                    return Task.FromResult(result);
                }

                // Zastosuj zmianę trybu
                KSeFWorkModeApplier.Apply(context.OptimaContext, decision);

                // An outage-window-only update (mode unchanged) has already been applied above but is
                // not shown to the user, so no alert is set.
                if (decision.Kind == KSeFWorkModeDecisionKind.UpdateOutageWindow)
                {
                    return Task.FromResult(result);
                }

                // The description of decision.EffectiveMode is the only format argument of the
                // restore message and the second argument of the warning.
                string poprzedni = KSeFWorkModeDecider.DescribeMode(decision.EffectiveMode);

                if (decision.Kind == KSeFWorkModeDecisionKind.RestoreOnline)
                {
                    result.SetAlert(string.Format(Optima.Common.View.Properties.BackgroundJobs_Resources.KSeFWorkModeCheck_PowrotKSeF, poprzedni), AlertSeverity.Success);
                }
                else
                {
                    result.SetAlert(string.Format(Optima.Common.View.Properties.BackgroundJobs_Resources.KSeFWorkModeCheck_ZmianaStanu,
                        KSeFWorkModeDecider.DescribeStatus(availability.SuggestedWorkMode), poprzedni), AlertSeverity.Warning);
                }

                // Set only after SetAlert succeeds, so an exception while building the message
                // leaves ShowAlert false.
                result.ShowAlert = true;
            }
            catch (Exception ex)
            {
                log.Error("Błąd sprawdzania stanu KSeF (Latarnia) w zadaniu cyklicznym.", ex);
                // Zadanie cykliczne nie przerywa pracy użytkownika — wyjątek tylko do logu
                result.ShowAlert = false;
            }

            return Task.FromResult(result);
        }

        protected override string GetAlertCaption(KSeFWorkModeCheckJobParameters parameters)
        {
            return Optima.Common.View.Properties.BackgroundJobs_Resources.KSeFWorkModeCheck_Caption;
        }

        protected override string GetGenericErrorDescription(KSeFWorkModeCheckJobParameters parameters)
        {
            // No generic error description is provided for this job.
            return string.Empty;
        }

        protected override ViewId? GetDefaultViewId(KSeFWorkModeCheckJobParameters parameters)
        {
            // By default, alerts from this job point to the user KSeF settings view.
            return ViewId.UserKsefSettings;
        }
    }
}
