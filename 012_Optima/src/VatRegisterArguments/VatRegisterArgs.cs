/*
 * Result holding a document number and a register name as strings. SuccessArguments returns them
 * in that order, with null for any value not set.
 */
namespace VatRegisterArguments;

internal class VatRegisterArgs : AiAssistantParameters.FormattedCommandResult
{
	private string _numerDokumentu;

	private string _rejestr;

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

	public string rejestr
	{
		get
		{
			return _rejestr;
		}
		set
		{
			_rejestr = value;
		}
	}

	protected override object[] SuccessArguments()
	{
		return new object[2] { numer_dokumentu, rejestr };
	}
}
