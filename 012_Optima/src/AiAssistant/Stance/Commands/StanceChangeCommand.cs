/*
 * Assigns a workstation to an employee as of a given date through
 * PayrollEmployeeService.AssignWorkstation, for the ChangeStance AI assistant command. Each of its
 * three parameters is tested with a local ContainsParameter helper, and the first one missing ends
 * the call. The service receives the Optima access object as well as the session. Its boolean
 * result goes to IsEnabled, and the acronym and the formatted date go to StanceResult.
 */
using System;
using System.Collections.Generic;
using AbsenceLimitServices;
using AiAssistant.Stance.Results;
using AiAssistantCommands;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;

namespace AiAssistant.Stance.Commands
{
    [AiAssistantCommand(AiAssistantCommandType.ChangeStance)]
    class StanceChangeCommand : LicensedCommandBase<StanceResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[]
        {
            ProcedureId.HrRcpAddCurrVer
        };
        //---------------------------------------------------------------------
        public override IReadOnlyCollection<License> Licenses() => new[]
        {
            License.HRMStandard,
            License.HRMBasic
        };
        //---------------------------------------------------------------------
        private static bool ContainsParameter(IDictionary<string, object> parameters, string paramName)
        {
            // A key that exists but maps to null counts as missing, while an empty string still
            // passes. ContainsKey runs first, so the indexer never throws KeyNotFoundException.
            return parameters.ContainsKey(paramName) && parameters[paramName] != null;
        }
        //---------------------------------------------------------------------
        protected override void ExecuteCore(IDictionary<string, object> parameters, StanceResult result)
        {
            // The checks run in this order and each one returns on its own. For example, a call
            // lacking both data and stanowisko_pracownika ends at the data check, with only
            // IsEnabled(false) set on the result.
            if (!ContainsParameter(parameters, "pracownik_akronim"))
            {
                result.IsEnabled(false);
                return;
            }
            if (!ContainsParameter(parameters, "data"))
            {
                result.IsEnabled(false);
                return;
            }
            if (!ContainsParameter(parameters, "stanowisko_pracownika"))
            {
                result.IsEnabled(false);
                return;
            }
            string pracownik_akronim = parameters["pracownik_akronim"].ToString();
            // Parsed with the current culture; unparseable text throws FormatException here,
            // before the session is created.
            DateTime data = Convert.ToDateTime(parameters["data"].ToString());
            string stanowisko = parameters["stanowisko_pracownika"].ToString();

            PayrollEmployeeService ser = new PayrollEmployeeService(this.Context);

            using (CDNBase.AdoSessionClass ses = this.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                // Unlike the other change commands, this call also takes Context.OptimaAccess
                // alongside the session.
                result.IsEnabled(ser.AssignWorkstation(this.Context.OptimaAccess, ses, pracownik_akronim, data, stanowisko));
                result.SetEmployeeAcronym(pracownik_akronim);
                // The stanowisko value is not stored on the result, so messages carry only the
                // acronym and the date.
                result.Data = data.ToShortDateString();
            }
        }
        //---------------------------------------------------------------------
    }//class StanceChangeCommand
}//namespace AiAssistant.Stance.Commands
