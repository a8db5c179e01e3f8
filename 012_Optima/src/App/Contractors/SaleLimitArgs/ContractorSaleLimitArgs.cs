/*
 * Carries the contractor identifier and the limit text for the credit limit command's result.
 * SuccessArguments returns the limit first and the contractor second, and a success message format
 * has to follow that order.
 */
using System.Runtime.CompilerServices;
using AiAssistantParameters;

namespace App.Contractors.SaleLimitArgs
{
	internal class ContractorSaleLimitArgs : FormattedCommandResult
	{
		private string contractorCode;

		private string limit;

		[SpecialName]
		public string GetContractorCode()
		{
			return contractorCode;
		}

		[SpecialName]
		public void SetContractorCode(string value)
		{
			contractorCode = value;
		}

		[SpecialName]
		public string GetLimit()
		{
			return limit;
		}

		[SpecialName]
		public void SetLimit(string value)
		{
			limit = value;
		}
	
		[SpecialName]
		protected override object[] SuccessArguments()
		{
			return new object[]
			{
				this.GetLimit(),
				this.GetContractorCode()
			};
		}
	}
}
