using AiAssistantParameters;
using CommandAttributes;
using DateArguments;

namespace VatPeriodArguments;
/// <summary>
/// Result for a VAT period that holds a document number, a year and a month. SuccessArguments
/// reports only the month followed by the year, leaving out the document number.
/// </summary>
internal class VatPeriodArgs : AiAssistantParameters.FormattedCommandResult
{
	private string _documentNumber;

	private int _rok;

	private int _month;

	public string GetDocumentNumber()
	{
		return _documentNumber;
	}

	public void SetDocumentNumber(string documentNumber)
	{
		_documentNumber = documentNumber;
	}

	public int Rok
	{
		get
		{
			return _rok;
		}
		set
		{
			_rok = value;
		}
	}

	public int GetMonth()
	{
		return _month;
	}

	public void SetMonth(int month)
	{
		_month = month;
	}

	protected override object[] SuccessArguments()
	{
		return new object[2] { GetMonth(), Rok };
	}
}
