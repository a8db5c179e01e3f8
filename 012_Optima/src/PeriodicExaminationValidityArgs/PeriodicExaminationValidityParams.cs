/*
 * Holds the employee acronym and date text set by the examination-validity command and returns
 * them, acronym first, as both success and failure arguments. Either is null if the command exited
 * before setting it.
 */
using Optima.Common.Logic;
using AiAssistantParameters;

namespace PeriodicExaminationValidityArgs
{
    internal class PeriodicExaminationValidityParams : FormattedCommandResult
    {
        private string employeeCode;
        private string data;

        public string GetEmployeeAcronym()
        {
            return employeeCode;
        }

        public void SetEmployeeAcronym(string value)
        {
            employeeCode = value;
        }

        public string Data { get => data; set => data = value; }

        protected override object[] SuccessArguments() => new object[] { GetEmployeeAcronym(), Data };

        protected override object[] FailureArguments() => new object[] { GetEmployeeAcronym(), Data };
    }
}
