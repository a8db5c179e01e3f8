/*
 * Result of a command that reports a contractor name, a document number and an amount, all held as
 * strings. SuccessArguments hands them over in exactly that order.
 */
namespace ContractorDocument;

internal class ContractorDocumentArgs : AiAssistantParameters.FormattedCommandResult
{
	private string _kontrahentNazwa;

	private string _numerDokumentu;

	private string _kwota;

	public string kontrahent_nazwa
	{
		get
		{
			return _kontrahentNazwa;
		}
		set
		{
			_kontrahentNazwa = value;
		}
	}

	public string numer_dokumentu
	{
		get
		{
			return _numerDokumentu;
		}
		set
		{
			_numerDokumentu = value;
		}
	}

	public string kwota
	{
		get
		{
			return _kwota;
		}
		set
		{
			_kwota = value;
		}
	}

	protected override object[] SuccessArguments()
	{
		return new object[3] { kontrahent_nazwa, numer_dokumentu, kwota };
	}
}
