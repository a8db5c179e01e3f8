/*
 * Handles an AI assistant command that sets the NieWysylajDokumentuDoKSeF flag to 1 on one
 * contractor found by name. It requires kontrahent_nazwa, and without it it returns
 * IsEnabled(false) without touching the database. Otherwise it opens a session, loads the customer
 * with GetCustomerByName, sets the flag, saves and reports the input name with IsEnabled(true).
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AiAssistantCommands;
using App.Contractors.KsefArgs;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using Sales.Integration;
using SmartAssembly.Attributes;

namespace App.Contractors.KsefBlock
{
	[AiAssistantCommand(AiAssistantCommandType.ContractorBlockKSeF)]
	[DoNotPrune]
	[DoNotPruneType]
	internal class ContractorBlockKsefCommand : LicensedCommandBase<ContractorKsefArgs>
	{
		[SpecialName]
		public override IReadOnlyCollection<ProcedureId> ProcedureIds()
		{
			return new ProcedureId[]
			{
				(ProcedureId)20201
			};
		}
		private static bool AICommandParameterExist(IDictionary<string, object> dict, string key)
		{
			return dict.ContainsKey(key) && dict[key] != null;
		}

		protected override void ExecuteCore(IDictionary<string, object> args, ContractorKsefArgs input)
		{
			if (!AICommandParameterExist(args, "kontrahent_nazwa"))
			{
				input.IsEnabled(false);
				return;
			}
			string nazwaKnt = args["kontrahent_nazwa"].ToString();
			input.SetContractorName(nazwaKnt);
			SalesDataAccess builder = new SalesDataAccess(base.Context);
			using (CDNBase.AdoSessionClass sesja = base.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
			{
				// The flag is always set to 1, so running the command twice leaves the same state.
				builder.GetCustomerByName(nazwaKnt, sesja).NieWysylajDokumentuDoKSeF = 1;
				sesja.Save();
				// Unlike the price and discount commands, this reports the input text and not the
				// stored Nazwa1.
				input.SetContractorName(nazwaKnt);
				input.IsEnabled(true);
			}
		}
	}
}
