/*
 * Handles an AI assistant command that sets one contractor's default discount. It needs both the
 * contractor name and the discount in the argument dictionary and parses the discount as a
 * decimal. It then loads the customer by name in a new session, writes the value into its Rabat
 * object, calls UpdateInfo on its Stempel and saves. The result carries the stored Nazwa1 and the
 * discount as read back from the object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using AiAssistantCommands;
using App.Contractors.DiscountArgs;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using Sales.Integration;
using SmartAssembly.Attributes;

namespace App.Contractors.Discount
{
	[AiAssistantCommand(AiAssistantCommandType.ContractorSetDefaultDiscount)]
	[DoNotPrune]
	[DoNotPruneType]
	internal class ContractorDefaultDiscountCommand : LicensedCommandBase<ContractorDiscountArgs>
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

		protected override void ExecuteCore(IDictionary<string, object> args, ContractorDiscountArgs input)
		{
			if (!AICommandParameterExist(args, "kontrahent_nazwa"))
			{
				input.IsEnabled(false);
				return;
			}
			if (!AICommandParameterExist(args, "rabat"))
			{
				input.IsEnabled(false);
				return;
			}
			string nazwaKnt = args["kontrahent_nazwa"].ToString();
			// With invariant culture, "12.5" parses as 12.5 whatever the user's locale; text that
			// is not numeric throws here, before any session is opened.
			decimal Rabat = Convert.ToDecimal(args["rabat"], CultureInfo.InvariantCulture);
			input.SetContractorName(nazwaKnt);
			input.SetDiscount(Rabat);
			SalesDataAccess builder = new SalesDataAccess(base.Context);
			using (CDNBase.AdoSessionClass sesja = base.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
			{
				var Kontrahent = builder.GetCustomerByName(nazwaKnt, sesja);
				((CDNTwrb1.IRabat)Kontrahent.Rabat).Wartosc = Rabat;
				((CDNBase.IStempel)Kontrahent.Stempel).UpdateInfo();
				sesja.Save();

				input.SetContractorName(Kontrahent.Nazwa1);
				// Reading Wartosc back reports the value the object holds after saving, not the
				// parsed input.
				input.SetDiscount(((CDNTwrb1.IRabat)Kontrahent.Rabat).Wartosc);
				input.IsEnabled(true);
			}
		}
	}
}
