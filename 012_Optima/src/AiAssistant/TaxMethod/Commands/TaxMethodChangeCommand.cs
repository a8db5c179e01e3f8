/*
 * Changes an employee's tax setting from a start date through
 * PayrollEmployeeService.SetTaxBracket, for the ChangeEmployeeTaxMethod AI assistant command. Only
 * the acronym and okres_od come from the parameters; the remaining service argument is the fixed
 * value 1. The boolean the service returns goes to IsEnabled, and the acronym and the short date
 * string go to TaxMethodResult.
 */
using System;
using System.Collections.Generic;
using AbsenceLimitServices;
using AiAssistant.TaxMethod.Results;
using AiAssistantCommands;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;

namespace AiAssistant.TaxMethod.Commands
{
    [AiAssistantCommand(AiAssistantCommandType.ChangeEmployeeTaxMethod)]
    class TaxMethodChangeCommand : LicensedCommandBase<TaxMethodResult>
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
        protected override void ExecuteCore(IDictionary<string, object> parameters, TaxMethodResult result)
        {
            if (!IsValid(parameters))
            {
                result.IsEnabled(false);
                return;
            }
            string pracownik_akronim = parameters["pracownik_akronim"].ToString();
            // Parsed with the current culture; unparseable text throws FormatException before the
            // session is created.
            DateTime okres_od = Convert.ToDateTime(parameters["okres_od"].ToString());

            PayrollEmployeeService serMetodaOpodatkowania = new PayrollEmployeeService(this.Context);

            using (CDNBase.AdoSessionClass ses = this.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                // The last argument is the literal 1 on every call, so no parameter can choose a
                // different value through this command.
                result.IsEnabled(serMetodaOpodatkowania.SetTaxBracket(ses, pracownik_akronim, okres_od, 1));

                result.SetEmployeeAcronym(pracownik_akronim);
                // Re-rendered with ToShortDateString, so the message shows the date in the current
                // culture's format.
                result.Data = okres_od.ToShortDateString();
            }
        }
        //---------------------------------------------------------------------
        private bool IsValid(IDictionary<string, object> parameters)
        {
            // Only two keys are required, because the value passed to SetTaxBracket is not taken
            // from the parameters.
            return HasParameter(parameters, "pracownik_akronim")
                && HasParameter(parameters, "okres_od");
        }
        //---------------------------------------------------------------------
    }
}
