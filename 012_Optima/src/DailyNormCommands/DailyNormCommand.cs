/*
 * Sets an employee's daily work norm from a given date. ExecuteCore checks three inputs, converts
 * them and passes them to PayrollEmployeeService.SetNormDailyHours over a new Optima session. It
 * then records the outcome, the employee acronym and the date in FteParameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AbsenceLimitServices;
using AiAssistant.Fte.Parameters;
using AiAssistantCommands;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;

namespace DailyNormCommands
{
    /// <summary>
	/// Command setting the daily work norm of a given employee from a given date.
	/// </summary>
	[AiAssistantCommand(AiAssistantCommandType.ChangeDailyNorm)]
    internal class DailyNormCommand : LicensedCommandBase<FteParameters>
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

        /// <summary>
        /// This returns true only when the key is present and its value is not null, so an empty
        /// string still passes.
        /// </summary>
        private static bool DoesKeyExistsInAndValueIsNotNull(IDictionary<string, object> dict, string key)
        {
            return dict.ContainsKey(key) && dict[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, FteParameters output)
        {
            // Each check returns early with the command disabled. The first absent or null input
            // stops the run, and later inputs are not examined.
            if (!DoesKeyExistsInAndValueIsNotNull(parameters, "pracownik_akronim"))
            {
                output.IsEnabled(false);
                return;
            }

            if (!DoesKeyExistsInAndValueIsNotNull(parameters, "data"))
            {
                output.IsEnabled(false);
                return;
            }

            if (!DoesKeyExistsInAndValueIsNotNull(parameters, "norma_dobowa"))
            {
                output.IsEnabled(false);
                return;
            }

            string employeeAcronym = parameters["pracownik_akronim"].ToString();
            // Convert.ToDateTime parses the text with the current culture and throws a
            // FormatException on text it cannot read.
            DateTime date = Convert.ToDateTime(parameters["data"].ToString());
            // The norm is also converted to a DateTime, here without a ToString step, and it
            // reaches the service in that form.
            DateTime dobowaNorma = Convert.ToDateTime(parameters["norma_dobowa"]);

            var commandManager = new PayrollEmployeeService(Context);

            using (CDNBase.AdoSessionClass connection = (Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass))
            {
                output.IsEnabled(commandManager.SetNormDailyHours(connection, employeeAcronym, date, dobowaNorma));
                output.SetEmployeeAcronym(employeeAcronym);
                // The stored date uses the current culture's short date format, so the same day
                // can read differently on machines with other settings.
                output.Data = date.ToShortDateString();
            }
        }
    }
}
