/*
 * Changes an employee's tax-deductible expenses for one declaration period. ExecuteCore needs
 * three inputs: the employee acronym, the expenses value and the period start. It parses the
 * period as a date and passes all three to ResolvePersonelDeclarationPeriodMonth inside a new
 * session. The result's validity comes straight from that call's boolean.
 */
namespace Optima.Common.Logic.AiAssistant.Commands.PostRps {
    using System;
    using System.Collections.Generic;
    using Optima.Common;
    using Optima.Common.Logic.AiAssistant;
    using SmartAssembly.Attributes;

    /// <summary>
    /// Komenda umożliwia zmianę kosztów uzyskania w deklaracji
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.ChangeEmployeeTaxDeducitbleExpanses)]
    [DoNotPrune, DoNotPruneType]
    class ChangeEmployeeTaxExpansesCommand : PostRpsCommand<ChangeEmployeeTaxExpansesResult> {
        public override IReadOnlyCollection<ProcedureId> AssociatedProcedureIds => new[] { ProcedureId.PayrollDeclarations };

        public override IReadOnlyCollection<Optima.Common.Licensing.License> AssociatedLicenses => new[] { Optima.Common.Licensing.License.FLEX_MODULE_SZKOLENIA, Optima.Common.Licensing.License.FLEX_MODULE_PAYROLLS_DECLARATIONS };

        protected override void ExecuteCore(IDictionary<string, object> data, ChangeEmployeeTaxExpansesResult result) {
            if (!ValidateDeclarationParameters(data)) {
                result.SetValid(false);
                return;
            }
            string employeeAcronym = data["pracownik_akronim"].ToString();
            string additionalExpanses = data["koszty_uzyskania"].ToString();
            // Convert.ToDateTime(string) uses the current culture and throws FormatException on
            // text it cannot parse. That exception escapes ExecuteCore, so the result is not
            // filled in.
            var period = Convert.ToDateTime(data["okres_od"].ToString());

            ResolvePersonelDeclarationPeriodMonth command = new ResolvePersonelDeclarationPeriodMonth(Context);

            using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass) {
                bool success = command.UpdateEmployeeTaxExpansesOnPeriodMonth(session, employeeAcronym, additionalExpanses, period);
                result.SetValid(success);
                // The employee and the expenses value are copied to the result even when the
                // update returned false.
                result.employee = employeeAcronym;
                result.added_tax_expanses = additionalExpanses;
            }
        }

        private bool ValidateDeclarationParameters(IDictionary<string, object> data) {
            // The && chain stops at the first key that fails, so later keys are not checked.
            return ValidateParameter(data, "pracownik_akronim") && ValidateParameter(data, "koszty_uzyskania") && ValidateParameter(data, "okres_od");
        }
    }
}
