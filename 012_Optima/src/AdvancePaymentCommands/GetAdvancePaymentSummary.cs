/*
 * Creates PIT-4 advance payment declarations for one month and year and reports the outcome.
 * ExecuteCore checks the "rok" and "miesiac" inputs, calls
 * PayrollEmployeeService.CreateMonthlyDeclaration over a new Optima session, and records the
 * result, month and year in AdvancePaymentsParameters. That result object returns month and year
 * as both its success and its failure arguments.
 */
using System;
using System.Collections.Generic;
using AbsenceLimitServices;
using AdvancePaymentModels;
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;

namespace AdvancePaymentCommands
{
    /// <summary>
    /// Command creating PIT-4 advance payment declarations for a given month and year.
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.AddPIT4AdvancePayments)]
    internal class AdvancePaymentsCommand : LicensedCommandBase<AdvancePaymentsParameters>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() =>
            new List<ProcedureId>
            {
                (ProcedureId)20331,
            };

        public override IReadOnlyCollection<License> Licenses() =>
            new List<License>
            {
                License.OptymaKPE,
                License.OptymaRCP,
            };

        protected override void ExecuteCore(IDictionary<string, object> parameters, AdvancePaymentsParameters output)
        {
            // A missing input disables the command before any session opens, which leaves month
            // and year at zero in the result.
            if (!AreParametersValid(parameters))
            {
                output.IsEnabled(false);
                return;
            }

            // Convert.ToInt32 throws a FormatException on non-numeric text, and this method does
            // not catch it.
            int year = Convert.ToInt32(parameters["rok"]);
            int month = Convert.ToInt32(parameters["miesiac"]);

            var commandManager = new PayrollEmployeeService(Context);

            // The as cast gives null instead of throwing if the session has another type. The
            // using block disposes a real session even when the service call throws.
            using (CDNBase.AdoSessionClass connection = (Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass))
            {
                // Month and year are stored after the call, so the result carries them for both
                // outcomes.
                output.IsEnabled(commandManager.CreateMonthlyDeclaration(connection, month, year));
                output.SetMonth(month);
                output.Year = year;
            }
        }

        private bool AreParametersValid(IDictionary<string, object> parameters)
        {
            return HasParameter(parameters, "rok")
                && HasParameter(parameters, "miesiac");
        }
    }
}

namespace AdvancePaymentModels
{
    internal class AdvancePaymentsParameters : FormattedCommandResult
    {
        private int month;

        public int GetMonth()
        {
            return month;
        }

        public void SetMonth(int value)
        {
            month = value;
        }

        public int Year { get; set; }

        protected override object[] SuccessArguments()
        {
            return new object[] { GetMonth(), Year };
        }

        protected override object[] FailureArguments()
        {
            return new object[] { GetMonth(), Year };
        }
    }
}
