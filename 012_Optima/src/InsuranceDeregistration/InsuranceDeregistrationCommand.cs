/*
 * Records an insurance deregistration for one employee, named by acronym, with a date and a reason
 * code. ExecuteCore requires all three inputs, converts the date, calls the employee service
 * within a session and passes its boolean outcome to the result. It then copies the acronym, date
 * text and code into the result for its messages.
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
using InsuranceDeregistrationArgs;

namespace InsuranceDeregistration
{
    [AiAssistantCommand(AiAssistantCommandType.DeregistrationFromInsurance)]
    internal class InsuranceDeregistrationCommand : LicensedCommandBase<InsuranceDeregistrationParams>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[] { ProcedureId.Person_Edit };

        public override IReadOnlyCollection<License> Licenses() => new[] { License.Person_Management, License.Employee_Management };

        private static bool ContainsParamWithValue(IDictionary<string, object> execParams, string param)
        {
            return execParams.ContainsKey(param) && execParams[param] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> execParams, InsuranceDeregistrationParams result)
        {
            if (!ContainsParamWithValue(execParams, "pracownik_akronim"))
            { result.IsEnabled(false); return; }
            if (!ContainsParamWithValue(execParams, "data"))
            { result.IsEnabled(false); return; }
            // Each missing or null input ends the command disabled without opening a session; with
            // any one absent, the acronym, date and code all stay null in the result.
            if (!ContainsParamWithValue(execParams, "przyczyna_kod"))
            { result.IsEnabled(false); return; }

            var akronim = execParams["pracownik_akronim"].ToString();
            // Convert.ToDateTime parses the text by the current culture and throws FormatException
            // if it cannot, before any session exists.
            var data = Convert.ToDateTime(execParams["data"].ToString());
            var przyczyna = execParams["przyczyna_kod"].ToString();

            var logic = new PayrollEmployeeService(Context);
            using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(logic.SetInsuranceDetails(session, akronim, data, przyczyna));
                result.SetEmployeeAcronym(akronim);
                result.DataOd = data.ToShortDateString();
                result.Kod = przyczyna;
            }
        }
    }
}
