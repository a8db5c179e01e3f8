/*
 * Decides whether the client profile agent can be shown and used, combining licences,
 * configuration switches, terms acceptance, promotion access and the token-exhaustion cache into
 * one ClientProfileGateResult. Evaluate checks these in a fixed order and returns the first state
 * that applies: Hidden, TermsNotAccepted, PromotionEnded, TokensExhausted, SwitchedOff, then
 * Available. The caller passes in terms acceptance, taking it either from the cached
 * PeekTermsAccepted or from the fresh CheckTermsFreshAsync. Most lookups catch their own
 * exceptions, log a warning and fall back to a fixed value, so a failing service changes the
 * resulting state instead of throwing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Optima.Common.Logic;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.ViewResources;
using Optima.Common.Licensing;
using log4net;

namespace Optima.Common.Logic.AiAgent;

public enum ClientProfileGateState
{
    Hidden = 0,
    Available = 1,
    TermsNotAccepted = 2,
    PromotionEnded = 3,
    SwitchedOff = 4,
    TokensExhausted = 5
}

public sealed class ClientProfileGateResult
{
    internal ClientProfileGateResult(
        ClientProfileGateState state,
        bool otherAgentsExhausted,
        bool canRetryAfterExhaustion,
        AiAgentSwitchState agentSwitch)
    {
        State = state;
        OtherAgentsExhausted = otherAgentsExhausted;
        CanRetryAfterExhaustion = canRetryAfterExhaustion;
        AgentSwitch = agentSwitch;
    }

    public ClientProfileGateState State { get; }

    public bool OtherAgentsExhausted { get; }

    public bool CanRetryAfterExhaustion { get; }

    public AiAgentSwitchState AgentSwitch { get; }

    public bool IsAvailable => State == ClientProfileGateState.Available;
}

public static class ClientProfileAgentGate
{
    /// <summary>
    /// The minimum time after the recorded exhaustion before a retry is offered, measured against
    /// UTC in CanRetryAfterExhaustion.
    /// </summary>
    public static readonly TimeSpan ExhaustionRetryInterval = TimeSpan.FromMinutes(15);

    private static readonly ILog _log = LogManager.GetLogger(typeof(ClientProfileAgentGate));

    public static string PromotionEndedMessage => AgentAIResources.AgentAI_koniec_okresu_promocyjnego;

    public static bool HasAccountingLicense(OptimaContext context)
    {
        LicenseManager lm = context.LicenseManager;
        // Any one of the three accounting licences is enough.
        return lm.HasLicense(License.OPTIMA_MODULE_ACCOUNTING_ADVANCED_C)
            || lm.HasLicense(License.OPTIMA_MODULE_ACCOUNTING_C)
            || lm.HasLicense(License.OPTIMA_MODULE_ACCOUNTING_CLOUD_C);
    }

    public static bool IsReleased(OptimaContext context)
    {
        // ClientProfile shares this main switch with other agents through MainSwitchName, so it is
        // a common release flag, not the agent's own switch.
        string configName = KnownAiAgent.ClientProfile.MainSwitchName();
        try
        {
            return context.ConfigAccess.GetBoolValue(configName);
        }
        catch (Exception ex)
        {
            _log.Warn("Agent Profilu Klienta: nie udalo sie odczytac przelacznika " + configName
                + " - agent ukryty.", ex);
            // A failed read hides the agent rather than showing it.
            return false;
        }
    }

    public static bool IsVisible(OptimaContext context)
    {
        return HasAccountingLicense(context) && IsReleased(context);
    }

    public static bool PeekTermsAccepted(OptimaContext context)
    {
        try
        {
            // A null cached value counts as accepted, and so does any exception below.
            return context.Services.AiAgentsTermsService.PeekTermsAccepted() ?? true;
        }
        catch (Exception ex)
        {
            _log.Warn("Agent Profilu Klienta: nie udalo sie odczytac zapamietanego stanu Regulaminu Agentow AI.", ex);
            return true;
        }
    }

    public static async Task<bool> CheckTermsFreshAsync(OptimaContext context)
    {
        try
        {
            AiAgentsTermsService terms = context.Services.AiAgentsTermsService;
            // The service call runs on a thread-pool thread, so the awaiting caller's thread is
            // not held while it runs.
            return await Task.Run(() => terms.AreTermsAccepted(AiAgentsTermsCheckPolicy.Fresh));
        }
        catch (Exception ex)
        {
            _log.Warn("Agent Profilu Klienta: nie udalo sie sprawdzic akceptacji Regulaminu Agentow AI"
                + " - traktuje jak zaakceptowany.", ex);
            return true;
        }
    }

    /// <summary>
    /// Order matters: terms and promotion win over token exhaustion, and exhaustion wins over the
    /// switch. For example, with the switch Off and the pool exhausted, the result is
    /// TokensExhausted; with the switch Off and nothing exhausted, it is SwitchedOff.
    /// </summary>
    public static ClientProfileGateResult Evaluate(OptimaContext context, bool termsAccepted)
    {
        if (!IsVisible(context))
        {
            // Hidden skips every other lookup and reports the switch as Off without reading it.
            return new ClientProfileGateResult(
                ClientProfileGateState.Hidden,
                otherAgentsExhausted: false,
                canRetryAfterExhaustion: false,
                agentSwitch: AiAgentSwitchState.Off);
        }

        // The switch and the other agents' exhaustion are read once and copied into every
        // non-hidden result, whichever state wins.
        AiAgentSwitchState agentSwitch = ClientProfileAgentSwitch.Read(context);
        AiAgentTokenExhaustionCache exhaustionCache = GetExhaustionCache(context);
        bool otherAgentsExhausted = ComputeOtherAgentsExhausted(exhaustionCache);

        if (!termsAccepted)
        {
            return Gate(ClientProfileGateState.TermsNotAccepted, otherAgentsExhausted, agentSwitch);
        }

        if (ComputePromotionEnded(context) == AiAgentsAccessState.PromotionEnded)
        {
            return Gate(ClientProfileGateState.PromotionEnded, otherAgentsExhausted, agentSwitch);
        }

        if (IsExhausted(exhaustionCache))
        {
            // Only this branch can set CanRetryAfterExhaustion; every other result goes through
            // Gate, which fixes it to false.
            bool canRetry = CanRetryAfterExhaustion(exhaustionCache);
            return new ClientProfileGateResult(
                ClientProfileGateState.TokensExhausted, otherAgentsExhausted, canRetry, agentSwitch);
        }

        if (agentSwitch != AiAgentSwitchState.On)
        {
            return Gate(ClientProfileGateState.SwitchedOff, otherAgentsExhausted, agentSwitch);
        }

        return Gate(ClientProfileGateState.Available, otherAgentsExhausted, agentSwitch);
    }

    private static AiAgentsAccessState ComputePromotionEnded(OptimaContext context)
    {
        try
        {
            // The async access call is blocked on so that Evaluate stays synchronous; any failure
            // leaves the agent available.
            return context.Services.AiAgentsAccessService
                .GetAccessStateOrAvailable(KnownAiAgent.ClientProfile, false).GetAwaiter().GetResult();
        }
        catch (Exception ex)
        {
            _log.Warn("Agent Profilu Klienta: nie udalo sie sprawdzic dostepu do Agentow AI"
                + " - agent pozostaje dostepny.", ex);
            return AiAgentsAccessState.Available;
        }
    }

    private static AiAgentTokenExhaustionCache GetExhaustionCache(OptimaContext context)
    {
        try
        {
            // When this returns null, IsExhausted and ComputeOtherAgentsExhausted both report no
            // exhaustion.
            return ((IOptimaServiceAccessor)context.Services).GetService<AiAgentTokenExhaustionCache>();
        }
        catch (Exception ex)
        {
            _log.Warn("Agent Profilu Klienta: cache wyczerpania puli tokenow jest niedostepny.", ex);
            return null;
        }
    }

    private static bool IsExhausted(AiAgentTokenExhaustionCache cache)
    {
        return cache != null && cache.IsExhausted(KnownAiAgent.ClientProfile, false);
    }

    private static bool ComputeOtherAgentsExhausted(AiAgentTokenExhaustionCache cache)
    {
        // Every KnownAiAgent except ClientProfile is checked.
        return cache != null
            && cache.AnyExhausted(KnownAiAgentExtensions.All.Where(agent => agent != KnownAiAgent.ClientProfile));
    }

    private static bool CanRetryAfterExhaustion(AiAgentTokenExhaustionCache cache)
    {
        // This is only reached when IsExhausted is true, so cache is not null here; an overridden
        // cache never offers a retry.
        if (cache.IsOverridden)
        {
            return false;
        }

        DateTime? exhaustedAtUtc = cache.GetExhaustedAtUtc(KnownAiAgent.ClientProfile);
        if (!exhaustedAtUtc.HasValue)
        {
            // An exhaustion with no recorded time allows a retry at once.
            return true;
        }

        // Example: exhausted 10 minutes ago gives false; exhausted 15 minutes ago or more gives
        // true.
        return DateTime.UtcNow - exhaustedAtUtc.Value >= ExhaustionRetryInterval;
    }

    private static ClientProfileGateResult Gate(
        ClientProfileGateState state,
        bool otherAgentsExhausted,
        AiAgentSwitchState agentSwitch)
    {
        return new ClientProfileGateResult(state, otherAgentsExhausted, canRetryAfterExhaustion: false, agentSwitch: agentSwitch);
    }
}
