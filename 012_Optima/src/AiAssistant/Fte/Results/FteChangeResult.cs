/*
 * Collects what FteChangeCommand reports about a fraction change: the employee acronym, the
 * etat_wymiar text and the start date already rendered as a short date string. SuccessArguments
 * and FailureArguments both return these three in the order acronym, dimension, Data. The message
 * templates of the FormattedCommandResult base therefore see the same argument positions for
 * either outcome.
 */
using AiAssistantParameters;

namespace AiAssistant.Fte.Results
{
	class FteChangeResult : FormattedCommandResult
	{
		private string employeeAcronym;
		/// <summary>
		/// Kept as the raw parameter text, not a number, so it is shown exactly as the caller sent
		/// it.
		/// </summary>
		private string fteDimension;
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
		public string GetFteDimension()
		{
			return fteDimension;
		}
		//---------------------------------------------------------------------
		public void SetFteDimension(string value)
		{
			fteDimension = value;
		}
		//---------------------------------------------------------------------
		public string Data { get; set; }
		//---------------------------------------------------------------------
		protected override object[] SuccessArguments() => new object[] { GetEmployeeAcronym(), GetFteDimension(), Data };
		//---------------------------------------------------------------------
		protected override object[] FailureArguments() => new object[] { GetEmployeeAcronym(), GetFteDimension(), Data };
		//---------------------------------------------------------------------
	}//class FteChangeResult
}//namespace AiAssistant.Fte.Results
