/*
 * Ties a licensed AI assistant command that returns DateArgs to two fixed procedure ids, and
 * checks a "date" argument through ConversionHelper. The checks run in order: the key must exist
 * with a non-null value, then that value must convert to DateTime.
 */
using System;
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.AiAssistant.Ksiegowosc;
using Optima.Common.Logic.DataReaders.Ksiegowosc;
using Optima.Common.Logic.DataReaders;
using SmartAssembly.Attributes;

using AiAssistantParameters;
using AiAssistantCommands;
using CommandAttributes;
using DateArguments;


namespace CalculateJpkV7;

[DoNotPruneType]
[AiAssistantCommand(AiAssistantCommandType.CalculateJpkV7)]
[DoNotPrune]
internal class CalculateJpkV7Command : LicensedCommandBase<DateArgs>
{
	public override IReadOnlyCollection<ProcedureId> ProcedureIds()
	{
		return new ProcedureId[2]
		{
			(ProcedureId)30816,
			(ProcedureId)30817
		};
	}

	/// <summary>
	/// Returns false both when the key is absent and when it maps to null, so a true result means
	/// arguments[key] can be read and holds an object.
	/// </summary>
	private static bool HasValue(IDictionary<string, object> arguments, string key)
	{
		if (arguments.ContainsKey(key))
		{
			return arguments[key] != null;
		}
		return false;
	}

	/// <summary>
	/// TryConvert tries the default "yyyy-MM-dd" format first and then general parsing, so other
	/// readable date strings also pass.
	/// </summary>
	private static bool IsDateValid(IDictionary<string, object> arguments)
	{
		DateTime result;
		if (HasValue(arguments, "date"))
		{
			return ConversionHelper.TryConvert<DateTime>(
				arguments["date"], out result, null, new string[1] { ConversionHelper.DefaultDateFormat });
		}
		return false;
	}
}
