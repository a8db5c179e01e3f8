/*
 * Holds the employee acronym and start-date text that the PPK start-date command writes, and
 * supplies them in that order as both success and failure arguments. Either stays null if the
 * command returned before setting it.
 */
using Optima.Common.Logic;
using AiAssistantParameters;

namespace AccessionDateArgs
{
    internal class AccessionDateParams : FormattedCommandResult
    {
        private string employeeCode;
        private string dataOd;

        public string GetEmployeeAcronym()
        {
            return employeeCode;
        }

        public void SetEmployeeAcronym(string value)
        {
            employeeCode = value;
        }

        public string DataOd { get => dataOd; set => dataOd = value; }

        protected override object[] SuccessArguments() => new object[] { GetEmployeeAcronym(), DataOd };

        protected override object[] FailureArguments() => new object[] { GetEmployeeAcronym(), DataOd };
    }
}
