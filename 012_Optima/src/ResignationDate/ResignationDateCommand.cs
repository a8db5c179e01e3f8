/*
 * Sets a PPK end date for one employee, named by acronym, as a licensed assistant command.
 * ExecuteCore checks both inputs, parses the date, calls the employee service inside a session and
 * passes its boolean outcome on. It then records the acronym and short-date text for the result's
 * arguments.
 */
using System;
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Licensing;
using AbsenceLimitServices;
using AiAssistantCommands;
using CommandAttributes;
using ResignationDateArgs;

namespace ResignationDate
{
    [AiAssistantCommand(AiAssistantCommandType.DateResignationFromPPK)]
    internal class ResignationDateCommand : LicensedCommandBase<ResignationDateParams>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[] { ProcedureId.Person_Edit };

        public override IReadOnlyCollection<License> Licenses() => new[] { License.Person_Management, License.Employee_Management };

        private static bool ContainsParamWithValue(IDictionary<string, object> execParams, string param)
        {
            return execParams.ContainsKey(param) && execParams[param] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> execParams, ResignationDateParams result)
        {
            // Each missing or null input disables the result and returns before parsing or opening
            // a session.
            if (!ContainsParamWithValue(execParams, "pracownik_akronim"))
            { result.IsEnabled(false); return; }
            if (!ContainsParamWithValue(execParams, "data"))
            { result.IsEnabled(false); return; }

            var akronim = execParams["pracownik_akronim"].ToString();
            var data = Convert.ToDateTime(execParams["data"].ToString());

            var logic = new PayrollEmployeeService(Context);
            using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(logic.SetPpkEndDate(session, akronim, data));
                result.SetEmployeeAcronym(akronim);
                // Written after the service call, so an exception thrown there leaves the acronym
                // and date unset; ToShortDateString formats by the current culture.
                result.Data = data.ToShortDateString();
            }
        }
    }
}
