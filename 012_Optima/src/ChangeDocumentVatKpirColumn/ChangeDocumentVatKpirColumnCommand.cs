/*
 * Finds a VAT document by number, sets a fixed KPiR column on each of its items, saves, and then
 * posts the document through the KPiR service. The result starts disabled and is enabled only when
 * posting returns non-zero. The column change is saved before posting, so it stays even if posting
 * fails.
 */
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Helpers;
using SmartAssembly.Attributes;



using AiAssistantParameters;
using AiAssistantCommands;
using CommandAttributes;
using DateArguments;
using VatDocumentData;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.AiAssistant.Ksiegowosc;



namespace ChangeDocumentVatKpirColumn;
[DoNotPruneType]
[AiAssistantCommand(AiAssistantCommandType.ChangeColumnKPiROnDocumentVATAndPost)]
[DoNotPrune]
internal class ChangeDocumentVatKpirColumnCommand : LicensedCommandBase<DocumentNumberArguments.DocumentNumberArgs>
{
	public override IReadOnlyCollection<ProcedureId> ProcedureIds()
	{
		return new ProcedureId[1] { (ProcedureId)20100 };
	}

	public override IReadOnlyCollection<License> Licenses()
	{
		return new License[1] { (License)262144 };
	}

	private static bool HasValue(IDictionary<string, object> arguments, string key)
	{
		if (arguments.ContainsKey(key))
		{
			return arguments[key] != null;
		}
		return false;
	}

	protected override void ExecuteCore(IDictionary<string, object> arguments, DocumentNumberArguments.DocumentNumberArgs result)
	{
		// Disabling first makes every early return below report failure.
		result.IsEnabled(false);
		if (HasValue(arguments, "numer_dokumentu"))
		{
			string text = arguments["numer_dokumentu"].ToString();
			if (!string.IsNullOrEmpty(text))
			{
				using CDNBase.AdoSessionClass adoSessionClass = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass;
				CDNRVAT.IVAT iVATDaneDokumentu = VatDocumentRepository.FindVatDocument(text, adoSessionClass);
				// A missing document or one with no items is left unchanged and the result stays
				// disabled.
				if (iVATDaneDokumentu == null || iVATDaneDokumentu.Elementy.Count == 0)
				{
					return;
				}
				foreach (CDNRVAT.IVATElement elementy in iVATDaneDokumentu.Elementy)
				{
					elementy.KolumnaKPR = 7;
				}
				adoSessionClass.Save();
				CDNKPRR.ISerwisKPR val = adoSessionClass.CreateObject("CDN.SerwisKPR", null) as CDNKPRR.ISerwisKPR;
				val.DataOpe = OptimaContext.Instance.OptimaAccess.GlobalVariables.LogicToday;
				val.ZaOkres = 1;
				// Posting uses the document's ID; a zero return leaves the result disabled.
				if (val.KsiegujDokument(2, iVATDaneDokumentu.ID) != 0)
				{
					result.IsEnabled(true);
				}
				// The document number is stored whether or not posting succeeded.
				result.numer_dokumentu = text;
			}
		}
	}
}
