/*
 * Copies a VAT document found by number. It looks up the document id, loads that document in a new
 * session, adds a new register entry with the loaded document passed to AddNew, saves, and reports
 * the new entry's document number. The result is disabled when "dokument_numer" is missing or no
 * document id is found.
 */
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.AiAssistant.Ksiegowosc;
using System;
using System.Collections.Generic;
using SmartAssembly.Attributes;
using AiAssistantParameters;
using AiAssistantCommands;
using CommandAttributes;
using DateArguments;
using VatDocumentData;


namespace CopyVatDocument;

[DoNotPruneType]
[AiAssistantCommand(AiAssistantCommandType.CopyVatDocument)]
[DoNotPrune]
internal class CopyVatDocumentCommand : LicensedCommandBase<CopyVatDocumentArguments.CopyVatDocumentArgs>
{
	public override IReadOnlyCollection<ProcedureId> ProcedureIds()
	{
		return new ProcedureId[2]
		{
			(ProcedureId)20100,
			(ProcedureId)20101
		};
	}

	private static bool HasValue(IDictionary<string, object> arguments, string key)
	{
		if (arguments.ContainsKey(key))
		{
			return arguments[key] != null;
		}
		return false;
	}

	protected override void ExecuteCore(IDictionary<string, object> arguments, CopyVatDocumentArguments.CopyVatDocumentArgs result)
	{
		if (!HasValue(arguments, "dokument_numer"))
		{
			result.IsEnabled(false);
			return;
		}
		string text2 = arguments["dokument_numer"].ToString();
		// The searched number is stored first, so a failed lookup still reports what was asked
		// for. On success it is replaced with the new entry's number.
		result.SetDocumentNumber(text2);
		int dokumentVatIdByDokument = VatDocumentRepository.CountVatDocumentsByNumber(text2);
		if (dokumentVatIdByDokument == 0)
		{
			result.IsEnabled(false);
			return;
		}
		
		using CDNBase.AdoSessionClass adoSessionClass = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass;
		// The non-zero value from the lookup is used as the VaN_VaNID filter value.
		CDNRVAT.IVAT val = (CDNRVAT.IVAT)adoSessionClass.CreateObject("CDN.RejestryVAT", $"VaN_VaNID={dokumentVatIdByDokument}");
		CDNRVAT.IVAT val2 = (CDNRVAT.IVAT)((CDNBase.ICollection)adoSessionClass.CreateObject("CDN.RejestryVAT", null)).AddNew(val);
		adoSessionClass.Save();
		GC.KeepAlive(adoSessionClass);
		result.SetDocumentNumber(val2.Dokument);
		result.IsEnabled(true);
	}

}
