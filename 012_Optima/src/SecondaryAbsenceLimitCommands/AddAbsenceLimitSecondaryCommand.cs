/*
 * Handles the assistant's add-absence-limit request registered under AddAbsenceLimit, with the
 * same licence, permission and parameter rules as the AddAbsenceLimit188 handler. It validates the
 * year and employee acronym, opens a database session, and lets PayrollEmployeeService set the
 * leave limit. The boolean outcome, acronym and year are written into
 * AbsenceLimitSecondaryCommandResult for message formatting.
 */
using CommandAttributes;
using SmartAssembly.Attributes;
using AiAssistantCommands;
using SecondaryAbsenceLimitResults;
using AbsenceLimitServices;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using System;
using System.Collections.Generic;

namespace SecondaryAbsenceLimitCommands
{
    /// <summary>
    /// Obsługa zlecenia dodania limitu absencji.
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.AddAbsenceLimit)]
    [DoNotPrune]
    [DoNotPruneType]
    class AddAbsenceLimitSecondaryCommand : LicensedCommandBase<AbsenceLimitSecondaryCommandResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[] { ProcedureId.FunHRHR };
        public override IReadOnlyCollection<License> Licenses() => new[] { License.HRKSIEMKAM1, License.HRKSIEMKAM50 };

        protected override void ExecuteCore(IDictionary<string, object> parameters, AbsenceLimitSecondaryCommandResult operationResult)
        {
            // Either parameter missing or null fails the command early, leaving the acronym null
            // and the year 0 in the failure message.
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

            // Text such as "abc" makes Convert.ToInt32 throw; the base Execute logs it and reports
            // failure.
            int rok = Convert.ToInt32(parameters[@"rok"]);
            string akronim = parameters[@"pracownik_akronim"].ToString();

            var approver = new PayrollEmployeeService(Context);

            using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {

                // Whatever SetLeaveLimit returns decides which template Validate will use.
                operationResult.IsEnabled(approver.SetLeaveLimit(session, akronim, rok));

                // Set after the service call, whatever its outcome, so both templates can include
                // the employee and year.
                operationResult.SetEmployeeAcronym(akronim);
                operationResult.Rok = rok;
            }
        }
    }
}
