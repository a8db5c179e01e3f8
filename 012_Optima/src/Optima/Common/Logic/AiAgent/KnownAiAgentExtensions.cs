/*
 * Maps each KnownAiAgent value to the names and ids that the AI agent code looks up: its own
 * configuration switch, a shared main release switch, its agent id from AgentOptions and, for some
 * agents, a web id. All holds every enum value, so loops over it, such as the gate's check of the
 * other agents, pick up new values automatically. ConfigSwitchName, MainSwitchName and ResolveId
 * throw ArgumentOutOfRangeException for any value they do not list, while ResolveWebId returns
 * null, so a new enum value needs a case in the first three.
 */
using System;

namespace Optima.Common.Logic.AiAgent;

public static class KnownAiAgentExtensions
{
    /// <summary>
    /// Enum.GetValues returns the values sorted by their numeric value.
    /// </summary>
    public static readonly KnownAiAgent[] All =
    (KnownAiAgent[])Enum.GetValues(typeof(KnownAiAgent));

    public static string ConfigSwitchName(this KnownAiAgent agent)
    {
        switch (agent)
        {
            case KnownAiAgent.VatBooking:
                return "VatPurchaseInvoiceBookingAgentOn";
            case KnownAiAgent.HrTermination:
                return "ContractTerminationAgentOn";
            case KnownAiAgent.KsefAntiFraud:
                return "KSeFAntiFraudAgentOn";
            case KnownAiAgent.KsefCategorizer:
                return "KSeFInvoiceCategorizerOn";
            case KnownAiAgent.KsefQualifier:
                return "KSeFInvoiceQualifierOn";
            // The four HR alert agents share one switch, so setting it affects all four together.
            case KnownAiAgent.HrContractAlerts:
            case KnownAiAgent.HrHealthAlerts:
            case KnownAiAgent.HrTaxAlerts:
            case KnownAiAgent.HrZusAlerts:
                return "HrAssistantAgentOn";
            case KnownAiAgent.PaymentVoice:
                return "PaymentVoiceAgentOn";
            case KnownAiAgent.PaymentSettlement:
                return "PaymentSettlementAgentOn";
            case KnownAiAgent.ClientProfile:
                // This is the same name as ClientProfileAgentSwitch.ConfigName, which is read
                // together with a separate release flag.
                return "ClientProfileAgentOn";
            default:
                throw new ArgumentOutOfRangeException(nameof(agent), agent, null);
        }
    }

    /// <summary>
    /// Agents are grouped under release flags: the first five share one, the HR alert agents,
    /// PaymentSettlement and ClientProfile share another, and PaymentVoice has its own.
    /// ClientProfileAgentGate.IsReleased reads the flag for ClientProfile.
    /// </summary>
    public static string MainSwitchName(this KnownAiAgent agent)
    {
        switch (agent)
        {
            case KnownAiAgent.VatBooking:
            case KnownAiAgent.HrTermination:
            case KnownAiAgent.KsefAntiFraud:
            case KnownAiAgent.KsefCategorizer:
            case KnownAiAgent.KsefQualifier:
                return "AIAgentsOn";
            case KnownAiAgent.HrContractAlerts:
            case KnownAiAgent.HrHealthAlerts:
            case KnownAiAgent.HrTaxAlerts:
            case KnownAiAgent.HrZusAlerts:
            case KnownAiAgent.PaymentSettlement:
            case KnownAiAgent.ClientProfile:
                return "AIAgents202701On";
            case KnownAiAgent.PaymentVoice:
                return "AIAgentPaymentVoice202701On";
            default:
                throw new ArgumentOutOfRangeException(nameof(agent), agent, null);
        }
    }

    public static string ResolveId(this KnownAiAgent agent, AgentOptions options)
    {
        // Options are checked before the agent, so null options throw ArgumentNullException even
        // for an unlisted agent value.
        if (options == null) throw new ArgumentNullException(nameof(options));
        switch (agent)
        {
            case KnownAiAgent.VatBooking:
                // The option value is returned as stored; nothing here checks it for null or
                // empty.
                return options.RecommendSchemaAgentId;
            case KnownAiAgent.HrTermination:
                return options.RecommendTerminationDataAgentId;
            case KnownAiAgent.KsefAntiFraud:
                return options.VerifyContractorAgentId;
            case KnownAiAgent.KsefCategorizer:
                return options.CategorizeKsefDocumentAgentId;
            case KnownAiAgent.KsefQualifier:
                return options.QualifyKsefInvoiceAgentId;
            case KnownAiAgent.HrContractAlerts:
                return options.HrContractAlertsAgentId;
            case KnownAiAgent.HrHealthAlerts:
                return options.HrHealthAlertsAgentId;
            case KnownAiAgent.HrTaxAlerts:
                return options.HrTaxAlertsAgentId;
            case KnownAiAgent.HrZusAlerts:
                return options.HrZusAlertsAgentId;
            case KnownAiAgent.PaymentVoice:
                return options.PaymentVoiceAgentId;
            case KnownAiAgent.PaymentSettlement:
                return options.PaymentSettlementAgentId;
            case KnownAiAgent.ClientProfile:
                return options.ClientProfileAgentId;
            default:
                throw new ArgumentOutOfRangeException(nameof(agent), agent, null);
        }
    }

    /// <summary>
    /// Only the three KSeF agents and ClientProfile have a web id; every other value, including
    /// unlisted ones, yields null instead of throwing.
    /// </summary>
    public static string ResolveWebId(this KnownAiAgent agent)
    {
        switch (agent)
        {
            case KnownAiAgent.KsefAntiFraud:
                return "optimawww-ksef-anti-fraud";
            case KnownAiAgent.KsefCategorizer:
                return "optimawww-ksef-document-categorizer";
            case KnownAiAgent.KsefQualifier:
                return "optimawww-ksef-invoice-qualifier";
            case KnownAiAgent.ClientProfile:
                return "optimawww-client-profile";
            default:
                return null;
        }
    }
}
