/*
 * Carries the employee acronym and disability code back from DisabilityCodeChangeCommand and hands
 * them to the FormattedCommandResult base as formatting arguments. The command fills both fields
 * through the setters after its service call. Both argument methods return the same two values in
 * the same order, acronym first, so success and failure texts use identical placeholder positions.
 */
using AiAssistantParameters;

namespace AiAssistant.DisabilityCode.Results
{
    class DisabilityCodeResult : FormattedCommandResult
    {
        /// <summary>
        /// Both fields remain null until the command sets them, and the command does not set them
        /// when its parameter check fails.
        /// </summary>
        private string employeeAcronym;
        /// <summary>
        /// Holds the code exactly as the command received it as text; nothing here validates it.
        /// </summary>
        private string disabilityCode;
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
        public string GetDisabilityCode()
        {
            return disabilityCode;
        }
        //---------------------------------------------------------------------
        public void SetDisabilityCode(string value)
        {
            disabilityCode = value;
        }
        //---------------------------------------------------------------------
        protected override object[] SuccessArguments() => new object[] { GetEmployeeAcronym(), GetDisabilityCode() };
        //---------------------------------------------------------------------
        protected override object[] FailureArguments() => new object[] { GetEmployeeAcronym(), GetDisabilityCode() };
        //---------------------------------------------------------------------
    }//class DisabilityCodeResult
}//namespace AiAssistant.DisabilityCode.Results
