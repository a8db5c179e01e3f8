/*
 * Declares the Chat ERP command for settling two invoices and issuing a compensation. It is
 * registered through its attribute, limited to Administrator and Operator licences, and has a
 * helper for checking parameters.
 */
using System.Collections.Generic;
using AiAssistantCommands;
using CommandAttributes;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Licensing;
using Optima.Common;
using SmartAssembly.Attributes;
using TwoInvoiceSettlementData;

namespace TwoInvoiceSettlement
{
	/// <summary>
	/// Rozliczenie dwóch faktur i wystawienie kompensaty
	/// </summary>
	[AiAssistantCommandAttribute(AiAssistantCommandType.SettleTwoInvoicesAndAddCompensation)]
	[DoNotPrune]
	[DoNotPruneType]
	internal class SettleTwoInvoicesCommand : LicensedCommandBase<SettleTwoInvoicesArgs>
	{
		/// <summary>
		/// The procedure identifiers returned to the licensed command base for this command.
		/// </summary>
		public override IReadOnlyCollection<ProcedureId> ProcedureIds()
		{
			return new[] { ProcedureId.ViewAndEditCashDeskTransactionSettlementEURAdd, ProcedureId.SettleInvoiceWithTheSamePartner };
		}

		public override IReadOnlyCollection<License> Licenses()
		{
			return new[] { License.Administrator, License.Operator };
		}

		/// <summary>
		/// True only when the key is present and its value is non-null.
		/// </summary>
		private static bool ContainsParameter(IDictionary<string, object> parameters, string name)
		{
			return parameters.ContainsKey(name) && parameters[name] != null;
		}
	}
}
