/*
 * Sets an employee's disability status between two dates through
 * PayrollEmployeeService.SetDisabilityStatus, in answer to the ChangeEmployeeInabilityCode AI
 * assistant command. ExecuteCore first checks that all four parameters are present. It then reads
 * the acronym and code as strings and okres_od and okres_do as dates, and passes them to the
 * service inside a session opened from Context.OptimaAccess. The service's boolean result goes
 * into IsEnabled, and the acronym and code are stored on DisabilityCodeResult for its messages.
 */
using System;
using System.Collections.Generic;
using AbsenceLimitServices;
using AiAssistant.DisabilityCode.Results;
using AiAssistantCommands;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;

namespace AiAssistant.DisabilityCode.Commands
{
    [AiAssistantCommand(AiAssistantCommandType.ChangeEmployeeInabilityCode)]
    class DisabilityCodeChangeCommand : LicensedCommandBase<DisabilityCodeResult>
    {
        /// <summary>
        /// Both overrides build a new array on each call. The procedure list and the licence list
        /// match those of every other change command here.
        /// </summary>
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
        protected override void ExecuteCore(IDictionary<string, object> parameters, DisabilityCodeResult result)
        {
            // A failed check returns before any parsing or session work. The acronym and code then
            // stay null on the result, so its message arguments carry nulls.
            if(!IsValid(parameters))
            {
                result.IsEnabled(false);
                return;
            }

            string pracownik_akronim = parameters["pracownik_akronim"].ToString();
            string kod_niepelnosprawnosci = parameters["kod_niepelnosprawnosci"].ToString();
            // Convert.ToDateTime parses with the current culture and throws FormatException on
            // unparseable text, before a session is opened. Nothing checks that okres_od comes
            // before okres_do.
            DateTime okres_od = Convert.ToDateTime(parameters["okres_od"].ToString());
            DateTime okres_do = Convert.ToDateTime(parameters["okres_do"].ToString());

            PayrollEmployeeService ser = new PayrollEmployeeService(this.Context);

            // The using block disposes the session after the service call and both result setters
            // have run.
            using (CDNBase.AdoSessionClass ses = this.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                // The acronym and code are stored after this call whatever it returns, so both
                // success and failure messages can name them.
                result.IsEnabled(ser.SetDisabilityStatus(ses, pracownik_akronim, kod_niepelnosprawnosci, okres_od, okres_do));

                result.SetEmployeeAcronym(pracownik_akronim);
                result.SetDisabilityCode(kod_niepelnosprawnosci);
            }

        }
        //---------------------------------------------------------------------
        private bool IsValid(IDictionary<string, object> parameters)
        {
            return HasParameter(parameters, "pracownik_akronim")
                && HasParameter(parameters, "kod_niepelnosprawnosci")
                && HasParameter(parameters, "okres_od")
                && HasParameter(parameters, "okres_do");
        }
        //---------------------------------------------------------------------
    }//class DisabilityCodeChangeCommand
}//namespace AiAssistant.DisabilityCode.Commands
