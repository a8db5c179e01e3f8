/*
 * Carries the contractor name and the discount for the discount command's result. SuccessArguments
 * returns the discount first and the name second, and any success message format has to use that
 * order.
 */
using System.Runtime.CompilerServices;
using AiAssistantParameters;

namespace App.Contractors.DiscountArgs
{
	internal class ContractorDiscountArgs : FormattedCommandResult
	{
		private string contractorName;

		private decimal discount;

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
		public decimal GetDiscount()
		{
			return discount;
		}

		[SpecialName]
		public void SetDiscount(decimal value)
		{
			discount = value;
		}
	
		[SpecialName]
		protected override object[] SuccessArguments()
		{
			return new object[]
			{
				this.GetDiscount(),
				this.GetContractorName()
			};
		}
	}
}
