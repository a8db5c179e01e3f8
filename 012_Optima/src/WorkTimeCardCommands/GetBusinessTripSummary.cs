/*
 * Adds a time-clock card for an employee from a given date and reports the outcome. ExecuteCore
 * requires non-null "pracownik_akronim", "numer_karty_RCP" and "okres_od" values. It passes the
 * acronym, start date and card number to PayrollEmployeeService.AddTimeClockCard over a new Optima
 * session. WorkTimeCardParameters keeps a single string, set after the call, which is the only
 * argument for both success and failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AbsenceLimitServices;
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using WorkTimeCardModels;

namespace WorkTimeCardCommands
{
    /// <summary>
    /// Command adding a time-clock card for a given employee from a given date.
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.AddWTRCard)]
    internal class WorkTimeCardCommand : LicensedCommandBase<WorkTimeCardParameters>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() =>
            new List<ProcedureId>
            {
                (ProcedureId)24001,
            };

        public override IReadOnlyCollection<License> Licenses() =>
            new List<License>
            {
                License.OptymaKPE,
                License.OptymaRCP,
            };

        private static bool DoesKeyExistsInAndValueIsNotNull(IDictionary<string, object> dict, string key)
        {
            return dict.ContainsKey(key) && dict[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, WorkTimeCardParameters output)
        {
            if (!DoesKeyExistsInAndValueIsNotNull(parameters, "pracownik_akronim"))
            {
                output.IsEnabled(false);
                return;
            }

            // The card number is checked before the start date, and the first absent or null input
            // disables the command.
            if (!DoesKeyExistsInAndValueIsNotNull(parameters, "numer_karty_RCP"))
            {
                output.IsEnabled(false);
                return;
            }


            if (!DoesKeyExistsInAndValueIsNotNull(parameters, "okres_od"))
            {
                output.IsEnabled(false);
                return;
            }

            string employeeAcronym = parameters["pracownik_akronim"].ToString();
            // okres_od is read as text and parsed with Convert.ToDateTime, which throws a
            // FormatException on text the current culture cannot read.
            DateTime dateFrom = Convert.ToDateTime(parameters["okres_od"].ToString());
            string numberRCP = parameters["numer_karty_RCP"].ToString();

            var commandManager = new PayrollEmployeeService(Context);

            using (CDNBase.AdoSessionClass connection = (Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass))
            {
                // The enabled state is the boolean returned by AddTimeClockCard, and no date is
                // stored in the result.
                output.IsEnabled(commandManager.AddTimeClockCard(connection, employeeAcronym, dateFrom, numberRCP));
                output.SetCardNumber(employeeAcronym);
            }
        }
    }
}

namespace WorkTimeCardModels
{
    internal class WorkTimeCardParameters : FormattedCommandResult
    {
        private string cardNumber;

        public string GetCardNumber()
        {
            return cardNumber;
        }

        public void SetCardNumber(string value)
        {
            cardNumber = value;
        }

        /// <summary>
        /// The array always has exactly one element, the stored string. That string is null on the
        /// early returns, because SetCardNumber is not called there.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[] { GetCardNumber() };
        }

        protected override object[] FailureArguments()
        {
            return new object[] { GetCardNumber() };
        }
    }
}
