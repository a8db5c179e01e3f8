/*
 * Moves an employee to a department from a given date and reports the outcome. ExecuteCore
 * requires the "pracownik_akronim", "wydzial" and "data" values, then calls
 * PayrollEmployeeService.AssignDepartment over a new Optima session. The acronym, the department
 * and the short-form date are written into DivisionChangeParameters after the call. That object
 * hands the same three values to its success and failure arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AbsenceLimitServices;
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using DivisionChangeModels;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;

namespace DivisionChangeCommands
{
    /// <summary>
    /// Command transferring a given employee to a given department from a given date.
    /// </summary>
	[AiAssistantCommand(AiAssistantCommandType.ChangeDivision)]
    internal class DivisionChangeCommand : LicensedCommandBase<DivisionChangeParameters>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() =>
            new List<ProcedureId>
            {
                (ProcedureId)24001,
            };

        /// <summary>
        /// Only License.OptymaRCP is listed for this command.
        /// </summary>
        public override IReadOnlyCollection<License> Licenses() =>
            new List<License>
            {
                License.OptymaRCP,
            };

        private static bool DoesKeyExistsInAndValueIsNotNull(IDictionary<string, object> dict, string key)
        {
            return dict.ContainsKey(key) && dict[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, DivisionChangeParameters output)
        {
            // The three checks are joined with ||, so evaluation stops at the first key that is
            // absent or null. The command is then disabled without opening a session.
            if (!DoesKeyExistsInAndValueIsNotNull(parameters, "pracownik_akronim")
                || !DoesKeyExistsInAndValueIsNotNull(parameters, "wydzial")
                || !DoesKeyExistsInAndValueIsNotNull(parameters, "data"))
            {
                output.IsEnabled(false);
                return;
            }

            string employeeAcronym = parameters["pracownik_akronim"].ToString();
            // The date is parsed before the department is read, so an unreadable date throws a
            // FormatException before any session exists.
            DateTime dateFrom = Convert.ToDateTime(parameters["data"].ToString());
            string department = parameters["wydzial"].ToString();

            var commandManager = new PayrollEmployeeService(Context);

            using (CDNBase.AdoSessionClass connection = (Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass))
            {
                output.IsEnabled(commandManager.AssignDepartment(connection, employeeAcronym, dateFrom, department));
                output.SetEmployeeAcronym(employeeAcronym);
                output.SetDivision(department);
                // DataOd holds the date as a culture-dependent short date string, not as a
                // DateTime.
                output.DataOd = dateFrom.ToShortDateString();
            }
        }
    }
}

namespace DivisionChangeModels
{
    internal class DivisionChangeParameters : FormattedCommandResult
    {
        private string employeeAcronym;
        private string division;

        public string GetEmployeeAcronym()
        {
            return employeeAcronym;
        }

        public void SetEmployeeAcronym(string value)
        {
            employeeAcronym = value;
        }

        public string GetDivision()
        {
            return division;
        }

        public void SetDivision(string value)
        {
            division = value;
        }

        public string DataOd { get; set; }

        /// <summary>
        /// Success and failure both return acronym, department and date, in that order.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[] { GetEmployeeAcronym(), GetDivision(), DataOd };
        }

        protected override object[] FailureArguments()
        {
            return new object[] { GetEmployeeAcronym(), GetDivision(), DataOd };
        }
    }
}
