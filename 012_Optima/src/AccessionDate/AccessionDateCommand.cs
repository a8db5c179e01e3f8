/*
 * Sets a PPK start date for one employee, named by acronym, as a licensed assistant command.
 * ExecuteCore rejects missing inputs, parses the date, calls the employee service inside a session
 * and hands its boolean outcome to the result. It then fills in the acronym and short-date text
 * that the result's argument arrays read.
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
using AccessionDateArgs;

namespace AccessionDate
{
    [AiAssistantCommand(AiAssistantCommandType.DateAccessionToPPK)]
    internal class AccessionDateCommand : LicensedCommandBase<AccessionDateParams>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[] { ProcedureId.Person_Edit };

        public override IReadOnlyCollection<License> Licenses() => new[] { License.Person_Management, License.Employee_Management };

        /// <summary>
        /// True only if the key exists and its value is non-null; an empty string still passes.
        /// </summary>
        private static bool ContainsParamWithValue(IDictionary<string, object> execParams, string param)
        {
            return execParams.ContainsKey(param) && execParams[param] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> execParams, AccessionDateParams result)
        {
            // A missing input disables the result and returns early, leaving its acronym and date
            // null.
            if (!ContainsParamWithValue(execParams, "pracownik_akronim"))
            { result.IsEnabled(false); return; }
            if (!ContainsParamWithValue(execParams, "data"))
            { result.IsEnabled(false); return; }

            var akronim = execParams["pracownik_akronim"].ToString();
            var data = Convert.ToDateTime(execParams["data"].ToString());

            var logic = new PayrollEmployeeService(Context);
            using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(logic.SetPpkStartDate(session, akronim, data));
                result.SetEmployeeAcronym(akronim);
                result.DataOd = data.ToShortDateString();
            }
        }
    }
}
