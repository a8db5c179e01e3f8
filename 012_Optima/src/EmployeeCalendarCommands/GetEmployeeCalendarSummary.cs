/*
 * Assigns a named calendar to an employee from a given date and reports the outcome. ExecuteCore
 * validates the "kalendarz_nazwa", "pracownik_akronim" and "data" inputs through
 * AreParametersValid, then calls PayrollEmployeeService.AssignCalendar over a new Optima session.
 * After the call, the calendar name, acronym and short-form date are stored in
 * EmployeeCalendarParameters. That object returns them in that order for both success and failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AbsenceLimitServices;
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using EmployeeCalendarModels;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;

namespace EmployeeCalendarCommands
{
    /// <summary>
    /// Command assigning a calendar to a given employee from a given date.
    /// </summary>
    [AiAssistantCommand(AiAssistantCommandType.ChangeEmployeeCalendar)]
    internal class EmployeeCalendarCommand : LicensedCommandBase<EmployeeCalendarParameters>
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

        protected override void ExecuteCore(IDictionary<string, object> parameters, EmployeeCalendarParameters output)
        {
            // Any failed check disables the command and returns before values are converted or a
            // session is opened.
            if (!AreParametersValid(parameters))
            {
                output.IsEnabled(false);
                return;
            }

            string calendarName = parameters["kalendarz_nazwa"].ToString();
            string employeeAcronym = parameters["pracownik_akronim"].ToString();
            // The two strings are read first. Convert.ToDateTime then parses the date text with
            // the current culture and throws a FormatException when it cannot.
            DateTime date = Convert.ToDateTime(parameters["data"].ToString());

            var commandManager = new PayrollEmployeeService(Context);

            using (CDNBase.AdoSessionClass connection = (Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass))
            {
                // The service's boolean result alone decides the enabled state. The stored values
                // are set whatever it returns.
                output.IsEnabled(commandManager.AssignCalendar(connection, employeeAcronym, date, calendarName));
                output.SetCalendarName(calendarName);
                output.SetEmployeeAcronym(employeeAcronym);
                output.Data = date.ToShortDateString();
            }
        }

        /// <summary>
        /// This relies on the inherited HasParameter, and &amp;&amp; stops at the first input that
        /// is rejected.
        /// </summary>
        private bool AreParametersValid(IDictionary<string, object> parameters)
        {
            return HasParameter(parameters, "kalendarz_nazwa")
                && HasParameter(parameters, "pracownik_akronim")
                && HasParameter(parameters, "data");
        }
    }
}

namespace EmployeeCalendarModels
{
    internal class EmployeeCalendarParameters : FormattedCommandResult
    {
        private string calendarName;
        private string employeeAcronym;

        public string GetCalendarName()
        {
            return calendarName;
        }

        public void SetCalendarName(string value)
        {
            calendarName = value;
        }

        public string GetEmployeeAcronym()
        {
            return employeeAcronym;
        }

        public void SetEmployeeAcronym(string value)
        {
            employeeAcronym = value;
        }

        public string Data { get; set; }

        /// <summary>
        /// The calendar name comes first, then the acronym, then the date string.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[] { GetCalendarName(), GetEmployeeAcronym(), Data };
        }

        protected override object[] FailureArguments()
        {
            return new object[] { GetCalendarName(), GetEmployeeAcronym(), Data };
        }
    }
}
