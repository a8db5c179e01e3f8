/*
 * Carries the employee acronym, date text and reason code that the insurance-deregistration
 * command fills in, and returns them in that order as both success and failure arguments. Fields
 * the command never reached remain null.
 */
using Optima.Common.Logic;
using AiAssistantParameters;

namespace InsuranceDeregistrationArgs
{
    internal class InsuranceDeregistrationParams : FormattedCommandResult
    {
        private string employeeCode;
        private string dataOd;
        private string kod;

        public string GetEmployeeAcronym()
        {
            return employeeCode;
        }

        public void SetEmployeeAcronym(string value)
        {
            employeeCode = value;
        }

        public string DataOd { get => dataOd; set => dataOd = value; }
        /// <summary>
        /// Holds the reason code text exactly as received, without parsing.
        /// </summary>
        public string Kod { get => kod; set => kod = value; }

        protected override object[] SuccessArguments() => new object[] { GetEmployeeAcronym(), DataOd, Kod };

        protected override object[] FailureArguments() => new object[] { GetEmployeeAcronym(), DataOd, Kod };
    }
}
