/*
 * Implements the assistant command that records a leave day for an employee on a given date, plus
 * the result that reports back the employee and date. ExecuteCore requires pracownik_akronim and
 * data, disabling the result and returning at the first one that is absent or null. Otherwise it
 * opens a session, calls AddAbsenceDay and passes the boolean outcome to IsEnabled. It is tied to
 * the leave record insert procedure and two payroll licenses, and the result's success and failure
 * arguments are identical.
 */
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using System;
using System.Collections.Generic;
using Optima.Common;

namespace AddAnnualLeave
{
    [AiAssistantCommand(AiAssistantCommandType.AddAnnualLeave)]
    class AddAnnualLeaveCommand : LicensedCommandBase<AddAnnualLeaveData.AddAnnualLeaveResult>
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

        protected override void ExecuteCore(IDictionary<string, object> parameters, AddAnnualLeaveData.AddAnnualLeaveResult result)
        {
            if (!HasArgument(parameters, "pracownik_akronim"))
            {
                // Returning here leaves the employee and date on the result unset (null).
                result.IsEnabled(false); return;
            }
            if (!HasArgument(parameters, "data"))
            {
                result.IsEnabled(false); return;
            }

            var employee = parameters["pracownik_akronim"].ToString();
            var date = Convert.ToDateTime(parameters["data"].ToString());

            var service = new AbsenceLimitServices.PayrollEmployeeService(Context);
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(service.AddAbsenceDay(session, employee, date));
                result.SetEmployee(employee);
                // The fields are filled after the service call whatever it returned. The date is
                // stored as short-date text in the current culture, not as a DateTime.
                result.Data = date.ToShortDateString();
            }
        }
    }
}

namespace AddAnnualLeaveData
{
    class AddAnnualLeaveResult : FormattedCommandResult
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
            return new object[] { GetEmployee(), Data };
        }
    }
}
