/*
 * Hands the employee acronym and the start date string set by TaxMethodChangeCommand to the
 * FormattedCommandResult base as message arguments. Success and failure use the same two values,
 * acronym first, then Data. No field records the tax setting itself, since the command always
 * passes the same value.
 */
using AiAssistantParameters;

namespace AiAssistant.TaxMethod.Results
{
    class TaxMethodResult : FormattedCommandResult
    {
        /// <summary>
        /// Null if the command stops at its parameter check, and then passed to the messages as
        /// null.
        /// </summary>
        private string employeeAcronym;
        //---------------------------------------------------------------------
        public string GetEmployeeAcronym()
        {
            return employeeAcronym;
        }
        //---------------------------------------------------------------------
        public void SetEmployeeAcronym(string value)
        {
            employeeAcronym = value;
        }
        //---------------------------------------------------------------------
        public string Data { get; set; }
        //---------------------------------------------------------------------
        protected override object[] SuccessArguments() => new object[] { GetEmployeeAcronym(), Data };
        //---------------------------------------------------------------------
        protected override object[] FailureArguments() => new object[] { GetEmployeeAcronym(), Data };
        //---------------------------------------------------------------------
    }//class TaxMethodResult
}//namespace AiAssistant.TaxMethod.Results
