/*
 * Carries the group text and the price name for the group price command's result. SuccessArguments
 * returns the price first and the group second, and a success message format has to follow that
 * order.
 */
using System.Runtime.CompilerServices;
using AiAssistantParameters;

namespace App.Contractors.GroupPriceArgs
{
	internal class ContractorGroupPriceArgs : FormattedCommandResult
	{
		private string contractorGroup;

		private string price;

		[SpecialName]
		public string GetContractorGroup()
		{
			return contractorGroup;
		}

		[SpecialName]
		public void SetContractorGroup(string value)
		{
			contractorGroup = value;
		}

		[SpecialName]
		public string GetPrice()
		{
			return price;
		}

		[SpecialName]
		public void SetPrice(string value)
		{
			price = value;
		}
	
		[SpecialName]
		protected override object[] SuccessArguments()
		{
			return new object[]
			{
				this.GetPrice(),
				this.GetContractorGroup()
			};
		}
	}
}
