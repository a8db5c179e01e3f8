/*
 * Handles the assistant's add-absence-limit request registered under AddAbsenceLimit188. It
 * requires the FunHRHR procedure and either of two HR licences, reads the year and employee
 * acronym from the parameter dictionary, and asks PayrollEmployeeService to set that employee's
 * leave limit inside a new database session. The outcome flag and both values go into
 * AbsenceLimitCommandResult, which later fills them into the success or failure message.
 */
using CommandAttributes;
using SmartAssembly.Attributes;
using AiAssistantCommands;
using AbsenceLimitResults;
using AbsenceLimitServices;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using System;
using System.Collections.Generic;

namespace AbsenceLimitCommands
{
    /// <summary>
    /// Obsługa zlecenia dodania limitu absencji.
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.AddAbsenceLimit188)]
    [DoNotPrune]
    [DoNotPruneType]
    class AddAbsenceLimitCommand : LicensedCommandBase<AbsenceLimitCommandResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[] { ProcedureId.FunHRHR };
        public override IReadOnlyCollection<License> Licenses() => new[] { License.HRKSIEMKAM1, License.HRKSIEMKAM50 };

        protected override void ExecuteCore(IDictionary<string, object> parameters, AbsenceLimitCommandResult operationResult)
        {
            // A missing or null parameter ends the command as a failure before any session is
            // opened, so the failure message sees a null acronym and year 0.
            if (!HasParameter(parameters, @"rok"))
            {
                operationResult.IsEnabled(false);
                return;
            }

            if (!HasParameter(parameters, @"pracownik_akronim"))
            {
                operationResult.IsEnabled(false);
                return;
            }

            // Convert.ToInt32 throws on non-numeric text such as "abc"; the base class Execute
            // catches that, logs it and reports failure.
            int rok = Convert.ToInt32(parameters[@"rok"]);
            string akronim = parameters[@"pracownik_akronim"].ToString();

            var approver = new PayrollEmployeeService(Context);

            using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {

                // The service's boolean return becomes the result's success flag.
                operationResult.IsEnabled(approver.SetLeaveLimit(session, akronim, rok));

                // Acronym and year are stored even when SetLeaveLimit returned false, so the
                // failure message can name them too.
                operationResult.SetEmployeeAcronym(akronim);
                operationResult.Rok = rok;
            }
        }
    }
}
