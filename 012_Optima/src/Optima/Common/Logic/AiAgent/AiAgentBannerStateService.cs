using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Optima.Common.Logic.AiAgent
{
    /// <summary>
    /// Oblicza stan belki informacyjnej Agentow AI (KRLD-3.4 §6).
    /// Calkowicie niezalezny od UI — zwraca <see cref="AiAgentBannerState"/>.
    /// Wspoldzielony przez Panel Administratora i Uzytkownik.
    /// </summary>
    public class AiAgentBannerStateService
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(AiAgentBannerStateService));

        private readonly AiAgentsAccessService accessService;
        private readonly AiAgentTokenExhaustionCache tokenExhaustionCache;
        private readonly AiAgentsTermsService termsService;

        /// <summary>
        /// Tworzy serwis. Konstruktor wstrzykiwany — bez singletonow (validate-input-code §11).
        /// </summary>
        public AiAgentBannerStateService(AiAgentsAccessService accessService, AiAgentTokenExhaustionCache tokenExhaustionCache, AiAgentsTermsService termsService)
        {
            this.accessService = accessService ?? throw new ArgumentNullException(nameof(accessService));
            this.tokenExhaustionCache = tokenExhaustionCache ?? throw new ArgumentNullException(nameof(tokenExhaustionCache));
            this.termsService = termsService ?? throw new ArgumentNullException(nameof(termsService));
        }

        /// <summary>
        /// Wyznacza stan belki w kolejnosci priorytetowej §6.4: koniec promocji →
        /// nieakceptowany Regulamin → wyczerpane pakiety tokenow → brak.
        /// Stan wyznaczany wylacznie dla agentow wlaczonych per-agent
        /// (<see cref="KnownAiAgentExtensions.ConfigSwitchName"/>).
        /// </summary>
        /// <param name="agents">Agenci wskazujacy belke (moga byc wlaczeni i wylaczeni per-agent).</param>
        /// <param name="checkTerms">Czy belka powinna sprawdzac akceptacje Regulaminu (KRLD-3.4 §6.3).</param>
        /// <param name="reportDisabled">Czy belka uwzglednia swiadome wylaczenie Agenta (campaign-only agent, np. Metadata Navigator) -
        /// adapter dostarcza <c>AiBannerDisabledReport.HasAnyReport</c>.</param>
        public async Task<AiAgentBannerState> ComputeAsync(IReadOnlyCollection<KnownAiAgent> agents, bool checkTerms, bool reportDisabled = false, CancellationToken ct = default)
        {
            // An empty or null agent list hides the banner entirely, rather than reporting the
            // assistants as switched off.
            if (agents == null || agents.Count == 0)
            {
                return AiAgentBannerState.Hidden;
            }

            // The caller's reportDisabled flag only picks which disabled notice to show; it takes
            // effect only when no agent survives the per-agent filter.
            AiAgentBannerState disabledState = reportDisabled ? AiAgentBannerState.ReportDisabled : AiAgentBannerState.AgentDisabled;

            IReadOnlyList<KnownAiAgent> activeAgents = GetActiveAgents(agents);
            if (activeAgents.Count == 0)
            {
                return disabledState;
            }

            // Cancellation is checked between the awaited steps, so a cancelled call never reaches
            // the later, lower-priority checks.
            ct.ThrowIfCancellationRequested();

            // Okres promocyjny dotyczy calych Agentow AI — reprezentuje go pierwszy wlaczony agent.
            AiAgentsAccessState access = await accessService.GetAccessStateOrAvailable(activeAgents[0]).ConfigureAwait(false);
            // Priority order matters: an ended access period outranks unaccepted terms and used-up
            // token packages, so this check must stay first.
            if (access == AiAgentsAccessState.PromotionEnded)
            {
                return AiAgentBannerState.PromotionEnded;
            }

            ct.ThrowIfCancellationRequested();

            // When checkTerms is false, the terms service is never called and the step always
            // passes.
            bool termsAccepted = !checkTerms || await AreTermsAccepted().ConfigureAwait(false);
            if (!termsAccepted)
            {
                return AiAgentBannerState.TermsNotAccepted;
            }

            ct.ThrowIfCancellationRequested();

            // A single exhausted agent among the active ones is enough to show the
            // no-token-package notice.
            bool anyExhausted = await tokenExhaustionCache.AnyExhaustedAsync(activeAgents).ConfigureAwait(false);
            return anyExhausted ? AiAgentBannerState.TokensExhausted : AiAgentBannerState.Normal;
        }

        /// <summary>
        /// Sprawdza akceptacje Regulaminu z pamieci (nie ryzykuje false positive — KRLD-3.4 §13.3).
        /// Blad traktowany jako zaakceptowany.
        /// </summary>
        private async Task<bool> AreTermsAccepted()
        {
            // A failed terms check counts as accepted, so a lookup error never shows a terms
            // notice the user may not deserve.
            try
            {
                return await termsService.AreTermsAccepted(AiAgentsTermsCheckPolicy.Cached).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Log.Warn("Nie udalo sie sprawdzic akceptacji Regulaminu Agentow AI — belka nie pokaze braku akceptacji.", ex);
                return true;
            }
        }

        /// <summary>
        /// Filtruje agentow do tych wlaczonych per-agent. Braki switcha per-agent sa
        /// logowane i pomijane (adapter dostarcza maks. zestaw roboczy; switch per-agent
        /// to kontrakt deweloperski, nie aktywny tryb).
        /// </summary>
        private static IReadOnlyList<KnownAiAgent> GetActiveAgents(IReadOnlyCollection<KnownAiAgent> agents)
        {
            List<KnownAiAgent> active = new List<KnownAiAgent>(agents.Count);
            foreach (KnownAiAgent agent in agents)
            {
                string switchName;
                try
                {
                    // An agent without a per-agent switch throws ArgumentOutOfRangeException here;
                    // it is logged and left out instead of failing the whole banner.
                    switchName = agent.ConfigSwitchName();
                }
                catch (ArgumentOutOfRangeException)
                {
                    Log.Warn($"Agent {agent} nie ma przelacznika per-agent (KnownAiAgentExtensions.ConfigSwitchName) — " +
                        "pominiety przy liczeniu stanu belki Agentow AI.");
                    continue;
                }

                ConfigAccess configAccess = OptimaContext.Instance.ConfigAccess;
                // An agent is active only when both its main switch and its own switch are on;
                // ClientProfile reads its own switch through ClientProfileAgentSwitch instead of
                // the config value.
                if (configAccess.GetBoolValue(agent.MainSwitchName())
                    && (agent == KnownAiAgent.ClientProfile
                        ? ClientProfileAgentSwitch.IsOn(OptimaContext.Instance)
                        : configAccess.GetBoolValue(switchName)))
                {
                    active.Add(agent);
                }
            }

            return active;
        }
    }
}
