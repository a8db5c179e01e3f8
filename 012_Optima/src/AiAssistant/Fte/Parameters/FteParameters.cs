/*
 * Holds an employee acronym and a Data string, and passes them as the formatting arguments for
 * both the success and failure messages of FormattedCommandResult, acronym first. Unlike
 * FteChangeResult, it carries no fraction value.
 */
using AiAssistantParameters;

namespace AiAssistant.Fte.Parameters
{
	class FteParameters : FormattedCommandResult
	{
		/// <summary>
		/// Stays null until SetEmployeeAcronym is called, and is then passed on as a null
		/// formatting argument.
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
	}//class FteParameters
}//namespace AiAssistant.Fte.Parameters
