/*
 * Declares the AI assistant command registered as AddSalesOrderReleaseToInvoice, typed on
 * SalesOrderReleaseArgs and tied to procedure ID 25022. Its helper counts an argument as present
 * only when the key exists with a non-null value.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AiAssistantCommands;
using App.Sales.ReleaseArgs;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using SmartAssembly.Attributes;

namespace App.Sales.Orders
{
	[AiAssistantCommand(AiAssistantCommandType.AddSalesOrderReleaseToInvoice)]
	[DoNotPrune]
	[DoNotPruneType]
	internal class SalesOrderReleaseToInvoiceCommand : LicensedCommandBase<SalesOrderReleaseArgs>
	{
		[SpecialName]
		public override IReadOnlyCollection<ProcedureId> ProcedureIds()
		{
			return new ProcedureId[]
			{
				(ProcedureId)25022
			};
		}

		private static bool AICommandParameterExist(IDictionary<string, object> dict, string key)
		{
			return dict.ContainsKey(key) && dict[key] != null;
		}
	}
}
