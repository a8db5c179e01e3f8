/*
 * Carries the employee acronym and the requested koszty_uzyskania text from
 * TaxDeductibleExpensesChangeCommand to the FormattedCommandResult base. The success and failure
 * argument arrays both hold these two values in the order acronym, expenses, so a message template
 * for either outcome reads them from the same positions. There is no date field, so messages
 * cannot show when the change applies.
 */
using AiAssistantParameters;

namespace AiAssistant.TaxDeductibleExpenses.Results
{
    class TaxDeductibleExpensesResult : FormattedCommandResult
    {
        private string employeeAcronym;
        /// <summary>
        /// Stored as the raw parameter text; nothing here checks that it is a valid value.
        /// </summary>
        private string deductibleExpenses;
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
        public string GetDeductibleExpenses()
        {
            return deductibleExpenses;
        }
        //---------------------------------------------------------------------
        public void SetDeductibleExpenses(string value)
        {
            deductibleExpenses = value;
        }
        //---------------------------------------------------------------------
        protected override object[] SuccessArguments() => new object[] { GetEmployeeAcronym(), GetDeductibleExpenses() };
        //---------------------------------------------------------------------
        protected override object[] FailureArguments() => new object[] { GetEmployeeAcronym(), GetDeductibleExpenses() };
        //---------------------------------------------------------------------
    }//class TaxDeductibleExpensesResult
}//namespace AiAssistant.TaxDeductibleExpenses.Results
