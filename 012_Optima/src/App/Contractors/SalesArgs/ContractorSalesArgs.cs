/*
 * Holds the contractor name for the sales block command's result and returns it as the single
 * success argument.
 */
using System.Runtime.CompilerServices;
using AiAssistantParameters;

namespace App.Contractors.SalesArgs
{
	internal class ContractorSalesArgs : FormattedCommandResult
	{
		private string contractorName;

		[SpecialName]
		public string GetContractorName()
		{
			return contractorName;
		}

		[SpecialName]
		public void SetContractorName(string value)
		{
			contractorName = value;
		}
	
		[SpecialName]
		protected override object[] SuccessArguments()
		{
			return new object[]
			{
				this.GetContractorName()
			};
		}
	}
}
