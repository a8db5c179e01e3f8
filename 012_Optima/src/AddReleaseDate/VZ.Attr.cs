/*
 * Implements the assistant command that sets an employee's employment end date, and the result
 * reporting the employee and date. ExecuteCore needs pracownik_akronim and data present and
 * non-null, disabling the result and returning at the first one missing. Otherwise it parses the
 * date, opens a session, passes SetEmploymentEndDate's boolean outcome to IsEnabled, and stores
 * the employee and the date as short-date text. It is registered against the leave record insert
 * procedure and the two payroll licenses.
 */
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using System;
using System.Collections.Generic;
using Optima.Common;

namespace AddReleaseDate
{
    [AiAssistantCommand(AiAssistantCommandType.AddReleaseDate)]
    class AddReleaseDateCommand : LicensedCommandBase<AddReleaseDateData.AddReleaseDateResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { Optima.Common.ProcedureIds.Shortcuts.HumanResource.LeaveRecord_Insert };
        }

        public override IReadOnlyCollection<License> Licenses()
        {
            return new[] { License.PayrollHumanResources, License.PayrollHumanResourcesTeam };
        }

        private static bool HasArgument(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, AddReleaseDateData.AddReleaseDateResult result)
        {
            if (!HasArgument(parameters, "pracownik_akronim"))
            {
                result.IsEnabled(false); return;
            }
            if (!HasArgument(parameters, "data"))
            {
                result.IsEnabled(false); return;
            }

            var employee = parameters["pracownik_akronim"].ToString();
            // The value goes through ToString before parsing, so a DateTime argument is formatted
            // and reparsed in the current culture; text that is not a date throws FormatException.
            var date = Convert.ToDateTime(parameters["data"].ToString());

            var service = new AbsenceLimitServices.PayrollEmployeeService(Context);
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(service.SetEmploymentEndDate(session, employee, date));
                result.SetEmployee(employee);
                result.Data = date.ToShortDateString();
            }
        }
    }
}

namespace AddReleaseDateData
{
    class AddReleaseDateResult : FormattedCommandResult
    {
        private string employee;
        private string date;
        public string GetEmployee() { return employee; }
        public void SetEmployee(string value) { employee = value; }
        public string Data { get { return date; } set { date = value; } }

        protected override object[] SuccessArguments()
        {
            return new object[] { GetEmployee(), Data };
        }

        protected override object[] FailureArguments()
        {
            // Identical to SuccessArguments, so the result reports the same two values whatever
            // the outcome.
            return new object[] { GetEmployee(), Data };
        }
    }
}
