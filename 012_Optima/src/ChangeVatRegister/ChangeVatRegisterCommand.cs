/*
 * Moves a VAT document, found by number, to the register named in the arguments. Both
 * "numer_dokumentu" and "rejestr" must be present and non-empty, and the document must be found.
 * Otherwise the result stays disabled and nothing is saved.
 */
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using SmartAssembly.Attributes;

using AiAssistantCommands;
using CommandAttributes;
using VatDocumentData;


namespace ChangeVatRegister;
[DoNotPruneType]
[AiAssistantCommand(AiAssistantCommandType.ChangeRegisterOnDocumentVATWithAccountingIdUpdate)]
[DoNotPrune]
internal class ChangeVatRegisterCommand : LicensedCommandBase<VatRegisterArguments.VatRegisterArgs>
{
	public override IReadOnlyCollection<ProcedureId> ProcedureIds()
	{
		return new ProcedureId[1] { (ProcedureId)20100 };
	}

	private static bool HasValue(IDictionary<string, object> arguments, string key)
	{
		if (arguments.ContainsKey(key))
		{
			return arguments[key] != null;
		}
		return false;
	}

	protected override void ExecuteCore(IDictionary<string, object> arguments, VatRegisterArguments.VatRegisterArgs result)
	{
		result.IsEnabled(false);
		if (!HasValue(arguments, "numer_dokumentu"))
		{
			return;
		}
		string numerDokumentu = arguments["numer_dokumentu"].ToString();
		if (string.IsNullOrEmpty(numerDokumentu))
		{
			return;
		}
		if (!HasValue(arguments, "rejestr"))
		{
			return;
		}
		string rejestr = arguments["rejestr"].ToString();
		if (string.IsNullOrEmpty(rejestr))
		{
			return;
		}
		using CDNBase.AdoSessionClass adoSessionClass = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass;
		CDNRVAT.IVAT dokumentVat = VatDocumentRepository.FindVatDocument(numerDokumentu, adoSessionClass);
		if (dokumentVat == null)
		{
			return;
		}
		// The accounting identifier and Lp are reset in the same save as the register change.
		dokumentVat.Rejestr = rejestr;
		dokumentVat.IdentKsieg = "";
		dokumentVat.Lp = 0;
		adoSessionClass.Save();
		// The result gets its success values only after Save returns.
		result.IsEnabled(true);
		result.numer_dokumentu = numerDokumentu;
		result.rejestr = rejestr;
	}
}
