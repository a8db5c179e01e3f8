/*
 * Holds the employee acronym and date text set by the PPK end-date command and returns them,
 * acronym first, as both success and failure arguments. Unset fields are null.
 */
using Optima.Common.Logic;
using AiAssistantParameters;

namespace ResignationDateArgs
{
    internal class ResignationDateParams : FormattedCommandResult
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
