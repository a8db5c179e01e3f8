/*
 * Handles the assistant command that adds an absence limit for one employee and year. ExecuteCore
 * checks that both required parameters are present and not null, then converts them. It opens an
 * Optima session and passes the values to LimitAbsenceRepository.DodajLimitNieobecnosci. The
 * repository's boolean answer is copied into the result, together with the acronym and year used.
 */
using System;
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.AiAssistant.Commands.Models;
using Optima.Common.Logic.AiAssistant.Models;
using SmartAssembly.Attributes;

namespace Optima.Common.Logic.AiAssistant.Commands
{
    /// <summary>
    /// Komenda dodania limitu nieobecności dla pracownika
    /// Procedura: 24035
    /// 
    /// Licencje: 8388608, 67108864
    /// 
    /// Parametry wymagane:
    /// - rok: int
    /// - pracownik_akronim: string
    /// </summary>
    [AiCommand(AiAssistantCommandType.AddAbsenceLimit188)]
    [DoNotPrune]
    [DoNotPruneType]
    internal class AddAbsenceLimitCommand : OptimaCommandBase<AddAbsenceLimitResult>
    {
        /// <summary>
        /// Procedura Optimy wymagana do wykonania komendy
        /// </summary>
        public override IReadOnlyCollection<ProcedureId> GetRequiredLegacyProcedures()
        {
            return new[] { CommonProcedures.PR_IMP_ABS_LIMITS_PROCEDURA };
        }

        /// <summary>
        /// Licencje wymagane do wykonania komendy
        /// </summary>
        public override IReadOnlyCollection<License> GetMinimumRequiredLicenses()
        {
            return new[] { License.AXC, License.AXE }; // 8388608, 67108864
        }

        /// <summary>
        /// A key that is present but mapped to null counts as missing, so both checks below reject
        /// it the same way.
        /// </summary>
        private static bool HasValue(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(
            IDictionary<string, object> commandParameters, 
            AddAbsenceLimitResult result)
        {
            // Sprawdź parametry wymagane
            if (!HasValue(commandParameters, "rok"))
            {
                // A missing parameter ends the command without an exception: the result only
                // reports failure, and the acronym and year stay unset.
                result.SetSuccess(false);
                return;
            }

            if (!HasValue(commandParameters, "pracownik_akronim"))
            {
                result.SetSuccess(false);
                return;
            }

            // Convert.ToInt32 accepts a boxed number or a numeric string such as "2024"; a
            // non-numeric string throws FormatException, which this method does not catch.
            var rok = Convert.ToInt32(commandParameters["rok"]);
            var pracownikAkronim = commandParameters["pracownik_akronim"].ToString();

            var limitAbsenceRepository = new LimitAbsenceRepository(Context);

            // With the as-cast, a session of any other type becomes null; using accepts null, and
            // that null is what reaches the repository.
            using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                // Success mirrors the repository's return value. The acronym and year are set
                // after the call, so they are filled in whether or not the limit was added, before
                // the session is disposed.
                result.SetSuccess(limitAbsenceRepository.DodajLimitNieobecnosci(session, pracownikAkronim, rok));
                result.SetPracownikAkronim(pracownikAkronim);
                result.Rok = rok;
            }
        }
    }
}
