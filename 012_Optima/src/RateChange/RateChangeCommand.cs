/*
 * Changes the employment rate of one employee, named by acronym, from a given date. ExecuteCore
 * requires the acronym, date and rate, converts the date and rate, calls the employee service
 * inside a session and forwards its boolean outcome to the result. It then stores the acronym,
 * short-date text and rate for the result's messages.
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
using RateChangeArgs;

namespace RateChange
{
    [AiAssistantCommand(AiAssistantCommandType.ChangeRate)]
    internal class RateChangeCommand : LicensedCommandBase<RateChangeParams>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[] { ProcedureId.Person_Edit };

        public override IReadOnlyCollection<License> Licenses() => new[] { License.Person_Management, License.Employee_Management };

        private static bool ContainsParamWithValue(IDictionary<string, object> execParams, string param)
        {
            return execParams.ContainsKey(param) && execParams[param] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> execParams, RateChangeParams result)
        {
            if (!ContainsParamWithValue(execParams, "pracownik_akronim"))
            { result.IsEnabled(false); return; }
            if (!ContainsParamWithValue(execParams, "data"))
            { result.IsEnabled(false); return; }
            if (!ContainsParamWithValue(execParams, "stawka"))
            { result.IsEnabled(false); return; }

            var akronim = execParams["pracownik_akronim"].ToString();
            var data = Convert.ToDateTime(execParams["data"].ToString());
            // Convert.ToDecimal parses a string by the current culture, so the decimal separator
            // depends on locale; text that cannot be parsed throws FormatException before any
            // session opens.
            var stawka = Convert.ToDecimal(execParams["stawka"]);

            var logic = new PayrollEmployeeService(Context);
            // The as cast yields null rather than throwing when the session is of another type,
            // and using accepts a null resource.
            using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(logic.SetEmploymentRate(session, akronim, data, stawka));
                result.SetEmployeeAcronym(akronim);
                result.DataOd = data.ToShortDateString();
                result.Stawka = stawka;
            }
        }
    }
}
