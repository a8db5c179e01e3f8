/*
 * Sets an employee's tax-deductible costs from a start date through
 * PayrollEmployeeService.SetTaxDeductibleCosts, for the matching AI assistant command. ExecuteCore
 * checks three parameters via IsValid, then reads the acronym and koszty_uzyskania as strings and
 * okres_od as a date. It calls the service inside a session that is disposed afterwards. IsEnabled
 * receives the service's boolean, and the acronym and cost value are recorded on
 * TaxDeductibleExpensesResult.
 */
using System;
using System.Collections.Generic;
using AbsenceLimitServices;
using AiAssistant.TaxDeductibleExpenses.Results;
using AiAssistantCommands;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;

namespace AiAssistant.TaxDeductibleExpenses.Commands
{
    [AiAssistantCommand(AiAssistantCommandType.ChangeEmployeeTaxDeducitbleExpanses)]
    class TaxDeductibleExpensesChangeCommand : LicensedCommandBase<TaxDeductibleExpensesResult>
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
        protected override void ExecuteCore(IDictionary<string, object> parameters, TaxDeductibleExpensesResult result)
        {
            // A missing parameter stops execution before parsing or opening any session, which
            // leaves both result fields null.
            if (!IsValid(parameters))
            {
                result.IsEnabled(false);
                return;
            }
            string pracownik_akronim = parameters["pracownik_akronim"].ToString();
            // The cost value is passed to the service as text, with no parsing or range check
            // here.
            string koszty_uzyskania = parameters["koszty_uzyskania"].ToString();
            // Parsed with the current culture; text that is not a date throws FormatException
            // before a session is opened. Unlike in the FTE command, this date is not copied to
            // the result.
            DateTime okres_od = Convert.ToDateTime(parameters["okres_od"].ToString());

            PayrollEmployeeService serKosztyUsyskania = new PayrollEmployeeService(this.Context);

            using (CDNBase.AdoSessionClass ses = this.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(serKosztyUsyskania.SetTaxDeductibleCosts(ses, pracownik_akronim, koszty_uzyskania, okres_od));

                // Both values are recorded whatever the service returned, so failure messages also
                // name the employee and the requested value.
                result.SetEmployeeAcronym(pracownik_akronim);
                result.SetDeductibleExpenses(koszty_uzyskania);
            }
        }
        //---------------------------------------------------------------------
        private bool IsValid(IDictionary<string, object> parameters)
        {
            // The && chain short-circuits and stops at the first absent key; the order of the
            // checks does not change the outcome.
            return HasParameter(parameters, "pracownik_akronim")
                && HasParameter(parameters, "koszty_uzyskania")
                && HasParameter(parameters, "okres_od");
        }
        //---------------------------------------------------------------------
    }//class TaxDeductibleExpensesChangeCommand
}//namespace AiAssistant.TaxDeductibleExpenses.Commands
