/*
 * Implements the assistant command that assigns a named allowance to an employee from a given
 * date, and the result object that carries the values reported back. ExecuteCore checks that the
 * three required parameters are present and non-null, disabling the result and returning at the
 * first one missing. It then converts them, opens a session and asks the payroll employee service
 * to do the assignment, passing its boolean outcome to IsEnabled. The command declares one
 * procedure id and two licenses. The result keeps employee, allowance name and start date as
 * strings and hands them out in different orders for success and failure.
 */
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using System;
using System.Collections.Generic;
using Optima.Common;

namespace AddAllowance
{
    [AiAssistantCommand(AiAssistantCommandType.AddAllowance)]
    class AddAllowanceCommand : LicensedCommandBase<AddAllowanceData.AddAllowanceResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { Optima.Common.ProcedureIds.Shortcuts.HumanResource.WorkerAllowance_Insert };
        }

        public override IReadOnlyCollection<License> Licenses()
        {
            return new[] { License.PayrollHumanResources, License.PayrollHumanResourcesTeam };
        }

        /// <summary>
        /// True only when the key exists and its value is not null. Checking ContainsKey first
        /// keeps the indexer from throwing on an absent key in a standard dictionary, and an empty
        /// string still counts as present.
        /// </summary>
        private static bool HasArgument(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, AddAllowanceData.AddAllowanceResult result)
        {
            if (!HasArgument(parameters, "dodatek_nazwa"))
            {
                result.IsEnabled(false); return;
            }

            if (!HasArgument(parameters, "pracownik_akronim"))
            {
                result.IsEnabled(false); return;
            }

            if (!HasArgument(parameters, "data"))
            {
                result.IsEnabled(false); return;
            }

            var allowanceName = parameters["dodatek_nazwa"].ToString();
            var employee = parameters["pracownik_akronim"].ToString();
            // Parsed from the string form in the current culture; text that is not a date throws
            // FormatException, which is not caught here.
            var date = Convert.ToDateTime(parameters["data"].ToString());

            var service = new AbsenceLimitServices.PayrollEmployeeService(Context);
            // The as cast yields null if the created session is of another type; the session is
            // disposed when the block ends, after the service call has used it.
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(service.AssignSalaryComponent(session, employee, allowanceName, date));
                result.SetEmployee(employee);
                result.SetAllowanceName(allowanceName);
                result.DataOd = date.ToShortDateString();
            }
        }
    }
}

namespace AddAllowanceData
{
    class AddAllowanceResult : FormattedCommandResult
    {
        private string employee;
        private string allowanceName;
        private string dateFrom;
        public string GetEmployee() { return employee; }
        public void SetEmployee(string value) { employee = value; }
        public string GetAllowanceName() { return allowanceName; }
        public void SetAllowanceName(string value) { allowanceName = value; }
        public string DataOd { get { return dateFrom; } set { dateFrom = value; } }

        protected override object[] SuccessArguments()
        {
            return new object[] { GetAllowanceName(), GetEmployee(), DataOd };
        }

        protected override object[] FailureArguments()
        {
            // Same three values as SuccessArguments but with employee first, so an edit to one
            // list does not carry over to the other.
            return new object[] { GetEmployee(), GetAllowanceName(), DataOd };
        }
    }
}
