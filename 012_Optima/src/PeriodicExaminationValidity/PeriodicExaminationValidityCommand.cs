/*
 * Sets the validity of periodic health examinations for one employee, named by acronym.
 * ExecuteCore requires three inputs, converts two dates, calls the employee service within a
 * session and passes its boolean outcome to the result. It then stores the acronym and the first
 * date as short text; the examination date is not copied to the result.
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
using PeriodicExaminationValidityArgs;

namespace PeriodicExaminationValidity
{
    [AiAssistantCommand(AiAssistantCommandType.ValidityPeriodicExaminations)]
    internal class PeriodicExaminationValidityCommand : LicensedCommandBase<PeriodicExaminationValidityParams>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[] { ProcedureId.Person_Edit };

        public override IReadOnlyCollection<License> Licenses() => new[] { License.Person_Management, License.Employee_Management };

        private static bool ContainsParamWithValue(IDictionary<string, object> execParams, string param)
        {
            return execParams.ContainsKey(param) && execParams[param] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> execParams, PeriodicExaminationValidityParams result)
        {
            if (!ContainsParamWithValue(execParams, "pracownik_akronim"))
            { result.IsEnabled(false); return; }
            if (!ContainsParamWithValue(execParams, "data"))
            { result.IsEnabled(false); return; }
            // Any missing or null input disables the result before conversion, so no parse error
            // can arise from an absent value.
            if (!ContainsParamWithValue(execParams, "badania_okresowe"))
            { result.IsEnabled(false); return; }

            var akronim = execParams["pracownik_akronim"].ToString();
            var data = Convert.ToDateTime(execParams["data"].ToString());
            // Converted from the raw object rather than its text, so a boxed DateTime passes
            // through as is, while a string is parsed by the current culture.
            var badaniaOkresowe = Convert.ToDateTime(execParams["badania_okresowe"]);

            var logic = new PayrollEmployeeService(Context);
            using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(logic.SetHealthCheckValidity(session, akronim, data, badaniaOkresowe));
                result.SetEmployeeAcronym(akronim);
                result.Data = data.ToShortDateString();
            }
        }
    }
}
