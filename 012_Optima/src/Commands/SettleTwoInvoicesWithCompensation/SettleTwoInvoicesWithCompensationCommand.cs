/*
 * Declares the two procedure ids and two licenses that gate this command, plus the same null-aware
 * HasValue key check used by the other commands.
 */
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using AiAssistant.Attributes;

namespace Commands.SettleTwoInvoicesWithCompensation
{
	[AiCommand(AiAssistantCommandType.SettleTwoInvoicesAndAddCompensation)]
	internal class SettleTwoInvoicesWithCompensationCommand : kbKEghhMmdAtnTFA4bq.AiCommandBase<BIEQ5FJWYgmAGXthJGij.CompensationCommandResult>
	{
		public override IReadOnlyCollection<ProcedureId> GetProcedureIds()
		{
			return new ProcedureId[] { (ProcedureId)23014, (ProcedureId)23075 };
		}

		public override IReadOnlyCollection<Optima.Common.Licensing.License> GetLicenses()
		{
			// The product 128 * 128 is folded at compile time to 16384.
			return new Optima.Common.Licensing.License[] { (Optima.Common.Licensing.License)32768, (Optima.Common.Licensing.License)(128 * 128) };
		}

        private static bool HasValue(IDictionary<string, object> parameters, string key)
        {
            // True only for a present key whose value is not null.
            return parameters.ContainsKey(key) && parameters[key] != null;
        }
	}
}
