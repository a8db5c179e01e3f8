/*
 * Turns one profile-report run into an AgentDiagnosticRecord. Create captures a run that reached
 * the agent: the input passes through Mask, and the request and the agent's result are serialised
 * to JSON tokens. Failed captures only the exception text. Both stamp the same agent name and the
 * library version read from the assembly. Mask works on a JSON round-trip copy, so the caller's
 * data object is not modified.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Optima.Common.Logic.AiAgent.ClientProfile.Agent;
using Optima.Common.Logic.AiAgent.ClientProfile.Models;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Diagnostics
{
    /// <summary>
    /// Builds the diagnostic record for one profile-report run.
    /// </summary>
    public static class ClientProfileDiagnostics
    {
        /// <summary>
        /// Used both as the record's Agent field and, after sanitising, as the per-agent
        /// subdirectory name in FileAgentDiagnostics.
        /// </summary>
        private const string AgentName = "optima-client-profile";

        /// <summary>Diagnostic record for a run that reached the agent.</summary>
        public static AgentDiagnosticRecord Create(
            ClientProfileReportStatus outcome,
            string reason,
            ClientProfileData data,
            ClientProfileAgentRequest request,
            ClientProfileAgentResult agentResult,
            DateTime createdAt)
        {
            // Only Input is masked; the request is stored as built. With no agent result,
            // RequestId and Response stay null.
            return new AgentDiagnosticRecord
            {
                Agent = AgentName,
                CreatedAt = createdAt,
                LibraryVersion = GetLibraryVersion(),
                Outcome = outcome.ToString(),
                Reason = reason,
                RequestId = agentResult?.RequestId,
                Input = JToken.FromObject(Mask(data)),
                Request = JToken.FromObject(request),
                Response = agentResult == null ? null : JToken.FromObject(agentResult),
            };
        }

        /// <summary>Diagnostic record for a run that failed before/while reporting.</summary>
        public static AgentDiagnosticRecord Failed(Exception exception, DateTime createdAt)
        {
            // Leaves Input, Request and Response unset, so ClientProfileReplay.Run refuses such a
            // bundle for having no input.
            return new AgentDiagnosticRecord
            {
                Agent = AgentName,
                CreatedAt = createdAt,
                LibraryVersion = GetLibraryVersion(),
                Outcome = "Exception",
                Reason = exception.ToString(),
            };
        }

        /// <summary>
        /// Copy of the payload with direct identifiers masked — owner names
        /// become numbered, account numbers keep only their last digits.
        /// </summary>
        public static ClientProfileData Mask(ClientProfileData data)
        {
            ClientProfileData masked = JsonConvert.DeserializeObject<ClientProfileData>(JsonConvert.SerializeObject(data));
            // NIP keeps its last two characters, and the tax micro-account and bank account
            // numbers keep their last four. Each other identity field becomes a bare "***" when
            // present.
            masked.Nip = MaskEnd(masked.Nip, 2);
            masked.Regon = MaskIdentity(masked.Regon);
            masked.Address = MaskIdentity(masked.Address);
            masked.Phone = MaskIdentity(masked.Phone);
            masked.Email = MaskIdentity(masked.Email);
            masked.CompanyName = MaskIdentity(masked.CompanyName);
            masked.TaxMicroAccount = MaskEnd(masked.TaxMicroAccount, 4);
            // The counter advances for every owner, named or not: owners [empty, "A", "B"] become
            // empty, number 2 and number 3.
            int i = 0;
            foreach (OwnerProfile owner in masked.Owners)
            {
                i++;
                owner.Name = string.IsNullOrEmpty(owner.Name) ? owner.Name : "Właściciel " + i;
                owner.BankAccounts = new System.Collections.Generic.List<string>(
                    System.Linq.Enumerable.Select(owner.BankAccounts, a => MaskEnd(a, 4)));
            }
            foreach (CompanyBankAccount account in masked.BankAccounts)
                account.Number = MaskEnd(account.Number, 4);
            return masked;
        }

        private static string MaskIdentity(string value) =>
            string.IsNullOrEmpty(value) ? value : "***";

        private static string MaskEnd(string value, int keep)
        {
            // Null and empty pass through unchanged, so absent fields stay absent in the bundle.
            if (string.IsNullOrEmpty(value))
                return value;
            string trimmed = value.Trim();
            // Example with keep 4: " 12 3456 7890 " trims to 12 characters and becomes "***7890".
            // A value no longer than keep, such as "12" with keep 2, gives only "***".
            return trimmed.Length <= keep ? "***" : "***" + trimmed.Substring(trimmed.Length - keep);
        }

        private static string GetLibraryVersion()
        {
            var assembly = typeof(ClientProfileDiagnostics).Assembly;
            var informational = (System.Reflection.AssemblyInformationalVersionAttribute)
                Attribute.GetCustomAttribute(assembly, typeof(System.Reflection.AssemblyInformationalVersionAttribute));
            // Prefers the informational version, then falls back to the assembly version, then to
            // an empty string when neither is available.
            return string.IsNullOrEmpty(informational?.InformationalVersion)
                ? assembly.GetName().Version?.ToString() ?? string.Empty
                : informational.InformationalVersion;
        }
    }
}
