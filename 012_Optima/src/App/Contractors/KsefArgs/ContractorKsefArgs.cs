/*
 * Holds the contractor name for the KSeF block command's result and returns it as the single
 * success argument.
 */
using System.Runtime.CompilerServices;
using AiAssistantParameters;

namespace App.Contractors.KsefArgs
{
	internal class ContractorKsefArgs : FormattedCommandResult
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
