/*
 * Result holding one document number, read and written through a getter and setter pair.
 * SuccessArguments returns it as the single argument.
 */
namespace CopyVatDocumentArguments;

internal class CopyVatDocumentArgs : AiAssistantParameters.FormattedCommandResult
{
	private string _documentNumber;

	public string GetDocumentNumber()
	{
		return _documentNumber;
	}

	public void SetDocumentNumber(string documentNumber)
	{
		_documentNumber = documentNumber;
	}

	protected override object[] SuccessArguments()
	{
		return new object[1] { GetDocumentNumber() };
	}
}
