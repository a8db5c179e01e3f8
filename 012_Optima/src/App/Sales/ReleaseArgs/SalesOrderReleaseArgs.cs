/*
 * Holds an order number for the sales order release command's result and returns it as the single
 * success argument.
 */
using System.Runtime.CompilerServices;
using AiAssistantParameters;

namespace App.Sales.ReleaseArgs
{
	internal class SalesOrderReleaseArgs : FormattedCommandResult
	{
		private string orderNumber;

		[SpecialName]
		public string GetOrderNumber()
		{
			return orderNumber;
		}

		[SpecialName]
		public void SetOrderNumber(string value)
		{
			orderNumber = value;
		}

		[SpecialName]
		protected override object[] SuccessArguments()
		{
			return new object[]
			{
				this.GetOrderNumber()
			};
		}
	}
}
