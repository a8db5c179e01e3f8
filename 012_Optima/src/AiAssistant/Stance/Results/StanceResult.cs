/*
 * Returns the employee acronym and the date string set by StanceChangeCommand as formatting
 * arguments for the FormattedCommandResult base. Success and failure use the same pair in the same
 * order, acronym then Data, so message templates can rely on fixed positions.
 */
using AiAssistantParameters;

namespace AiAssistant.Stance.Results
{
    class StanceResult : FormattedCommandResult
    {
        /// <summary>
        /// Null when the command exits on a missing parameter, because the command sets it only
        /// after the service call.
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
    }//class StanceResult
}//namespace AiAssistant.Stance.Results
