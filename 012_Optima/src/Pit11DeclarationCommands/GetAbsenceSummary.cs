/*
 * Creates a PIT-11 declaration for one employee and year and reports the outcome. ExecuteCore
 * requires non-null "rok" and "pracownik_akronim" values, converts the year to an int, and calls
 * PayrollEmployeeService.CreateTaxDeclaration over a new Optima session. The acronym and year are
 * then kept in Pit11Parameters, which returns them for success and failure alike.
 */
using System;
using System.Collections.Generic;
using AbsenceLimitServices;
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Pit11DeclarationModels;

namespace Pit11DeclarationCommands
{
    /// <summary>
    /// Command creating a PIT-11 declaration for a given year and employee.
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.AddPIT11Declaration)]
    internal class Pit11DeclarationCommand : LicensedCommandBase<Pit11Parameters>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() =>
            new List<ProcedureId>
            {
                (ProcedureId)24071,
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

        protected override void ExecuteCore(IDictionary<string, object> parameters, Pit11Parameters output)
        {
            // The year is checked before the acronym. If either is absent or null, the command is
            // disabled and the service call is skipped.
            if (!DoesKeyExistsInAndValueIsNotNull(parameters, "rok"))
            {
                output.IsEnabled(false);
                return;
            }

            if (!DoesKeyExistsInAndValueIsNotNull(parameters, "pracownik_akronim"))
            {
                output.IsEnabled(false);
                return;
            }

            // Convert.ToInt32 accepts a boxed number or numeric text but throws a FormatException
            // on other text, so a non-null value can still fail here.
            int year = Convert.ToInt32(parameters["rok"]);
            string acronym = parameters["pracownik_akronim"].ToString();

            var commandManager = new PayrollEmployeeService(Context);

            using (CDNBase.AdoSessionClass connection = (Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass))
            {
                output.IsEnabled(commandManager.CreateTaxDeclaration(connection, acronym, year));
                output.SetEmployeeAcronym(acronym);
                // Both values are stored after the call, so the result holds them whether the
                // declaration was created or not.
                output.Year = year;
            }
        }
    }
}

namespace Pit11DeclarationModels
{
    internal class Pit11Parameters : FormattedCommandResult
    {
        private string employeeAcronym;

        public string GetEmployeeAcronym()
        {
            return employeeAcronym;
        }

        public void SetEmployeeAcronym(string value)
        {
            employeeAcronym = value;
        }

        public int Year { get; set; }

        /// <summary>
        /// The acronym comes first and the year second.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[] { GetEmployeeAcronym(), Year };
        }

        protected override object[] FailureArguments()
        {
            return new object[] { GetEmployeeAcronym(), Year };
        }
    }
}
