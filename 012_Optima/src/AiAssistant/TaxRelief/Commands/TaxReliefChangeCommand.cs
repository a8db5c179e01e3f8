/*
 * Sets an employee's tax relief multiplier from a given date through
 * PayrollEmployeeService.SetTaxReliefMultiplier, for the ChangeTaxRelief AI assistant command. A
 * local ContainsParameter helper checks the four parameters one by one, and the first missing one
 * ends the call with IsEnabled(false). The date is parsed from text, and the two relief parts are
 * converted to integers and passed separately to the service inside a session. The service's
 * boolean goes to IsEnabled, and the acronym and short date go to TaxReliefResult.
 */
using System;
using System.Collections.Generic;
using AbsenceLimitServices;
using AiAssistant.TaxRelief.Results;
using AiAssistantCommands;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;

namespace AiAssistant.TaxRelief.Commands
{
    [AiAssistantCommand(AiAssistantCommandType.ChangeTaxRelief)]
    class TaxReliefChangeCommand : LicensedCommandBase<TaxReliefResult>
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
            // A key mapped to null fails the test just as an absent key does. ContainsKey runs
            // first, so the indexer cannot throw.
            return parameters.ContainsKey(paramName) && parameters[paramName] != null;
        }
        //---------------------------------------------------------------------
        protected override void ExecuteCore(IDictionary<string, object> parameters, TaxReliefResult result)
        {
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
            // Both relief parts must be present; a call that gives only one of them stops here
            // without reaching the service.
            if (!ContainsParameter(parameters, "licznik_ulgi"))
            {
                result.IsEnabled(false);
                return;
            }

            if (!ContainsParameter(parameters, "mianownik_ulgi"))
            {
                result.IsEnabled(false);
                return;
            }

            string pracownik_akronim = parameters["pracownik_akronim"].ToString();
            // Parsed with the current culture; unparseable text throws FormatException before the
            // session is created.
            DateTime data = Convert.ToDateTime(parameters["data"].ToString());
            // Convert.ToInt32 takes the raw object, so a string is parsed with the current culture
            // and a double is rounded to the nearest integer with ties to even. For example, 2.5
            // becomes 2 and 3.5 becomes 4. A value outside the Int32 range throws
            // OverflowException. Nothing here rules out zero or negative values.
            int licznik_ulgi = Convert.ToInt32(parameters["licznik_ulgi"]);
            int mianownik_ulgi = Convert.ToInt32(parameters["mianownik_ulgi"]);

            PayrollEmployeeService ser = new PayrollEmployeeService(this.Context);

            using (CDNBase.AdoSessionClass ses = this.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(ser.SetTaxReliefMultiplier(ses, pracownik_akronim, data, licznik_ulgi, mianownik_ulgi));
                result.SetEmployeeAcronym(pracownik_akronim);
                // Only the acronym and the date reach the result, so messages do not show the
                // relief values.
                result.Data = data.ToShortDateString();
            }
        }
        //---------------------------------------------------------------------
    }//class TaxReliefChangeCommand
}//namespace AiAssistant.TaxRelief.Commands
