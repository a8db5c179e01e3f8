/*
 * Passes the employee acronym and the date string set by TaxReliefChangeCommand to the
 * FormattedCommandResult base, as the arguments for both its success and failure messages: acronym
 * first, Data second. The two relief values the command sends to the service are not kept here.
 */
using AiAssistantParameters;

namespace AiAssistant.TaxRelief.Results
{
    class TaxReliefResult : FormattedCommandResult
    {
        /// <summary>
        /// Remains null when the command stops at a missing parameter, since the setter is called
        /// only after the service call.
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
    }//class TaxReliefResult
}//namespace AiAssistant.TaxRelief.Results
