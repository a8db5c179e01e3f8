/*
 * Holds the document number of a created warehouse transfer and returns it as the single success
 * argument.
 */
using System.Runtime.CompilerServices;
using AiAssistantParameters;

namespace App.Warehouse.MovementArgs
{
	internal class WarehouseMovementArgs : FormattedCommandResult
	{
		private string documentNumber;

		[SpecialName]
		public string GetDocumentNumber()
		{
			return documentNumber;
		}

		[SpecialName]
		public void SetDocumentNumber(string value)
		{
			documentNumber = value;
		}
	
		[SpecialName]
		protected override object[] SuccessArguments()
		{
			return new object[]
			{
				this.GetDocumentNumber()
			};
		}
	}
}
