/*
 * Result carrying one document number in the numer_dokumentu property. SuccessArguments returns it
 * as the only argument, or null if it was never set.
 */
using AiAssistantParameters;
using CommandAttributes;
using DateArguments;

namespace DocumentNumberArguments;

internal class DocumentNumberArgs : AiAssistantParameters.FormattedCommandResult
{
	private string _numerDokumentu;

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

	protected override object[] SuccessArguments()
	{
		return new object[1] { numer_dokumentu };
	}
}
