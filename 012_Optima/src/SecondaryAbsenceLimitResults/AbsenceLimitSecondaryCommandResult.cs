/*
 * Result of the secondary add-absence-limit command. It stores the acronym and year written by the
 * command and supplies them as arguments (0) and (1) to whichever template
 * FormattedCommandResult.Validate selects, for success and failure alike.
 */
using AiAssistantParameters;

namespace SecondaryAbsenceLimitResults
{
    class AbsenceLimitSecondaryCommandResult : FormattedCommandResult
    {
        private string employeeCode;

        public string GetEmployeeAcronym()
        {
            return employeeCode;
        }

        public void SetEmployeeAcronym(string value)
        {
            employeeCode = value;
        }

        public int Rok { get; set; }

        protected override object[] SuccessArguments()
        {
            return new object[] { this.GetEmployeeAcronym(), this.Rok };
        }


        protected override object[] FailureArguments()
        {
            return new object[] { this.GetEmployeeAcronym(), this.Rok };
        }
    }
}
