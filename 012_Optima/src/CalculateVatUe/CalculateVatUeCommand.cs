/*
 * Builds and locks a VAT-UE declaration for a month and year taken from the arguments, then
 * reports the resulting document. ExecuteCore reads "miesiac" and "rok" into the private fields
 * and marks the result enabled or disabled from that read. Only when the read succeeds does it run
 * CalculateDeclaration, which reads those same fields, so they must be set before the declaration
 * is built.
 */
using System;
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Helpers;
using SmartAssembly.Attributes;

using AiAssistantParameters;
using AiAssistantCommands;
using CommandAttributes;
using DateArguments;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.AiAssistant.Ksiegowosc;


namespace CalculateVatUe;
[DoNotPruneType]
[AiAssistantCommand(AiAssistantCommandType.CalculateVATUE)]
[DoNotPrune]
internal class CalculateVatUeCommand : LicensedCommandBase<VatPeriodArguments.VatPeriodArgs>
{
	private int _rok;

	private int _month;

	public override IReadOnlyCollection<ProcedureId> ProcedureIds()
	{
		return new ProcedureId[1] { (ProcedureId)20351 };
	}

	private static bool HasValue(IDictionary<string, object> arguments, string key)
	{
		if (arguments.ContainsKey(key))
		{
			return arguments[key] != null;
		}
		return false;
	}

	/// <summary>
	/// IsEnabled gets the read outcome before any work is done, so missing arguments leave the
	/// result disabled and no session is opened.
	/// </summary>
	protected override void ExecuteCore(IDictionary<string, object> arguments, VatPeriodArguments.VatPeriodArgs result)
	{
		bool num;
		result.IsEnabled(num = ReadParameters(arguments));
		if (num)
		{
			CalculateDeclaration(result);
		}
	}

	private int Rok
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

	private int GetMonth()
	{
		return _month;
	}

	private void SetMonth(int month)
	{
		_month = month;
	}

	/// <summary>
	/// Both keys are checked before either is converted, so a missing year also leaves the month
	/// unchanged.
	/// </summary>
	private bool ReadParameters(IDictionary<string, object> arguments)
	{
		if (!HasValue(arguments, "miesiac"))
		{
			return false;
		}
		if (!HasValue(arguments, "rok"))
		{
			return false;
		}
		SetMonth(arguments["miesiac"].ToInt());
		Rok = arguments["rok"].ToInt();
		return true;
	}

	/// <summary>
	/// The fixed type and version, the year and the month are set before Policz computes the
	/// declaration, and the lock is set before Save. The full number is read only after Save.
	/// GC.KeepAlive keeps the session reachable until after the save; the using statement disposes
	/// it on return.
	/// </summary>
	private void CalculateDeclaration(VatPeriodArguments.VatPeriodArgs result)
	{
		using CDNBase.AdoSessionClass adoSessionClass = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass;
		CDNDeklaracje.IDeklaracja2 iDeklaracja = ((CDNBase.ICollection)adoSessionClass.CreateObject("CDNDeklaracje.Deklaracje", null))
			.AddNew(Type.Missing) as CDNDeklaracje.IDeklaracja2;
		iDeklaracja.TypDeklar = (CDNDeklaracje.TypDeklarEnum)11;
		iDeklaracja.Wersja = 5;
		iDeklaracja.Rok = Rok;
		iDeklaracja.Miesiac = GetMonth();
		iDeklaracja.Policz();
		iDeklaracja.Zablokowana = 1;
		adoSessionClass.Save();
		GC.KeepAlive(adoSessionClass);
		result.SetDocumentNumber(iDeklaracja.NumerPelny);
		result.Rok = iDeklaracja.Rok;
		result.SetMonth(iDeklaracja.Miesiac);
		result.IsEnabled(true);
	}
}
