/*
 * Asks the AI agent for termination recommendations, then checks each returned code against the
 * company dictionaries through TerminationDataRepository. The repository builds the request from
 * the employee's data, and the agent client returns a response DTO. ResolveCodes then rewrites
 * that same object in place: valid codes get resolved text, and unknown ones fall back to fixed
 * codes or are cleared. Most substitutions and removals add a warning. A blank reason or an empty
 * agent response produces null.
 */
using AiAgentOperations;
using EmployeeDataAccess;
using log4net;
using Optima.Common.Logic.AiAgent.Operations.RecommendTerminationData;
using Optima.Common.Logic.ViewResources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace TerminationRecommendation
{
    /// <summary>
    /// Zbiera dane pracownika → agent dobiera tryb rozwiązania, podstawę prawną
    /// i kod wyrejestrowania; kody są sprawdzane w słownikach systemu.
    /// </summary>
    internal class TerminationRecommender
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(TerminationRecommender));
        private readonly IAiAgentClient agent;
        private readonly TerminationDataRepository dataProvider;

        public TerminationRecommender(
            IAiAgentClient agentClient,
            TerminationDataRepository repository)
        {
            agent = agentClient;
            dataProvider = repository;
        }

        /// <param name="employeeId">Id pracownika (OPT.PracId).</param>
        /// <param name="terminationReason">Powód zwolnienia od użytkownika — wg niego przyczyna i PPP m.in.</param>
        public async Task<RecommendTerminationDataResponseDto> RecommendTerminationAsync(
            int employeeId,
            string terminationReason,
            CancellationToken cancellationToken = default)
        {
            // A blank or whitespace-only reason returns null before any database or agent call is
            // made.
            if (string.IsNullOrWhiteSpace(terminationReason))
            {
                return null;
            }
            try
            {
                // BuildRequest runs its database queries synchronously, before the agent call
                // starts.
                var request = dataProvider.BuildRequest(employeeId, terminationReason);

                // With ConfigureAwait(false), ResolveCodes and its database lookups may continue
                // on a thread-pool thread rather than the caller's context.
                var response = await agent.RecommendTerminationDataAsync(request, cancellationToken).ConfigureAwait(false);

                if (response == null)
                {
                    return null;
                }

                ResolveCodes(response);

                return response;
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates without logging; every other exception is logged below
                // and then rethrown, so callers see the failure either way.
                throw;
            }
            catch (Exception ex)
            {
                Logger.Error(AgentAIResources.AgentHR_trigger_fail, ex);
                throw;
            }
        }

        /// <summary>
        /// Rozstrzyga kody zwrócone przez agenta z wiedzą systemu: przyczyna/PPP dostają pola
        /// Rozwiązane (z rejestru systemu); nierozstrzygalna przyczyna → null (pole ręczne).
        /// Bez kodu wyrejestrowania od agenta przyjmowany jest kod 100.
        /// </summary>
        private void ResolveCodes(RecommendTerminationDataResponseDto model)
        {
            // Warnings must exist before any lookup, including those in
            // ResolveInsuranceDeregisterCode, because every warning path calls Add on it.
            if (model.Warnings == null)
            {
                model.Warnings = new List<string>();
            }

            // Checks the code against dictionary kind 1. An unknown mode clears both the code and
            // InitiatingParty, so the two are dropped together.
            if (model.TerminationModeCode.HasValue)
            {
                var resolved = dataProvider.FindTerminationModeName(model.TerminationModeCode.Value);

                if (resolved == null)
                {
                    model.Warnings.Add(string.Format(
                        CultureInfo.CurrentCulture,
                        AgentAIResources.AgentHR_warning_termination_mode_not_applied,
                        model.TerminationModeCode.Value));

                    model.TerminationModeCode = null;
                    model.InitiatingParty = null;
                }
                else
                {
                    model.ResolvedTerminationModeCode = resolved;
                }
            }

            if (model.LegalBasisCode.HasValue)
            {
                var resolved = dataProvider.FindLegalBasisName(model.LegalBasisCode.Value);

                if (resolved != null)
                {
                    model.ResolvedLegalBasisCode = resolved;
                }
                else
                {
                    // An unknown legal basis falls back to the entry for code 550. The agent's
                    // LegalBasisCode stays as it was while the resolved text comes from the
                    // fallback, and the warning names both.
                    var generic = dataProvider.FindLegalBasisName(550);

                    if (generic != null)
                    {
                        model.Warnings.Add(string.Format(
                            CultureInfo.CurrentCulture,
                            AgentAIResources.AgentHR_warning_legal_basis_fallback,
                            model.LegalBasisCode.Value,
                            generic));

                        model.ResolvedLegalBasisCode = generic;
                    }
                    else
                    {
                        // Only when code 550 is also missing are the code and its description
                        // cleared.
                        model.Warnings.Add(string.Format(
                            CultureInfo.CurrentCulture,
                            AgentAIResources.AgentHR_warning_legal_basis_not_applied,
                            model.LegalBasisCode.Value));

                        model.LegalBasisCode = null;
                        model.LegalBasisDescription = null;
                    }
                }
            }

            // Runs last, so any deregistration warning comes after the mode and legal-basis
            // warnings.
            model.ResolvedInsuranceDeregisterCode = ResolveInsuranceDeregisterCode(model);
        }

        private string ResolveInsuranceDeregisterCode(RecommendTerminationDataResponseDto model)
        {
            // A code that exists and is selectable is returned unchanged. Otherwise code 100 is
            // tried, with a warning only when that fallback exists, so a missing fallback returns
            // null with no warning.
            if (model.InsuranceDeregisterCode.HasValue)
            {
                var resolved = dataProvider.FindInsuranceDeregisterName(model.InsuranceDeregisterCode.Value);

                if (resolved != null)
                {
                    return resolved;
                }

                var fallback = dataProvider.FindInsuranceDeregisterName(100);

                if (fallback != null)
                {
                    model.Warnings.Add(string.Format(
                        CultureInfo.CurrentCulture,
                        AgentAIResources.AgentHR_warning_insurance_deregister_fallback,
                        model.InsuranceDeregisterCode.Value,
                        fallback));
                }

                return fallback;
            }

            // Without an agent code, the code-100 lookup is returned with no warning, and it may
            // itself be null.
            return dataProvider.FindInsuranceDeregisterName(100);
        }
    }
}
