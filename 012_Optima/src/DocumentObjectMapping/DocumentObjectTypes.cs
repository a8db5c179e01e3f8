/*
 * Maps each document kind to the session object name passed to CreateObject and to the primary key
 * column used to filter it. Name returns the first half of the pair and Id the second.
 */
using System;
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.AiAssistant.Ksiegowosc;
using Optima.Common.Logic.DataReaders.Ksiegowosc;


namespace DocumentObjectMapping;

internal partial class DocumentObjectTypes
{
	// Format: <EnumValue, (NazwaObiektuWSessionCreateObject, NazwaKluczaGlownegoCreateObject)>
	public static Dictionary<DocumentObjectKind, System.Tuple<string, string>> GetMappings()
	{
		// A new dictionary is built on every call, including each Name or Id call. A kind missing
		// from the map throws KeyNotFoundException.
		return new Dictionary<DocumentObjectKind, System.Tuple<string, string>>()
		{
			// Rejestr vat
			{ DocumentObjectKind.RejestrVat, new System.Tuple<string, string>("CDN.RejestryVAT", "VaN_VaNId") },
			{ DocumentObjectKind.KontoKsiegowe, new System.Tuple<string, string>("CDN.Konta", "Acc_AccId") },
			{ DocumentObjectKind.DekretKsiegowy, new System.Tuple<string, string>("CDN.Dekrety", "DeN_DeNId") },
			{ DocumentObjectKind.EwidencjaDodatkowa, new System.Tuple<string, string>("CDN.EwidencjeDodatkowe", "EDN_EDNId") },
		};
	}

	public static string Name(DocumentObjectKind type)
	{
		return GetMappings()[type].Item1;
	}

	public static string Id(DocumentObjectKind type)
	{
		return GetMappings()[type].Item2;
	}
}
