/*
 * Handles an AI assistant command that gives one contractor, found by name, a default price type.
 * ExecuteCore reads the contractor name and the price name from the argument dictionary. Unless
 * the price name matches Resources.domyślna, it turns that name into a DfC_Lp number; on a match
 * the number stays 0. It then opens a session, loads the customer, sets its Ceny field and saves.
 * Success is reported with IsEnabled(true), and a missing argument or an unmatched price name
 * returns early with IsEnabled(false).
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using AiAssistantCommands;
using CdnDefPricesReaders;
using CommandAttributes;
using Optima.Common;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.DataReaders;
using Sales.Integration;
using SmartAssembly.Attributes;

namespace App.Contractors.DefaultPrice
{
	[AiAssistantCommand(AiAssistantCommandType.ContractorSetDefaultPrice)]
	[DoNotPrune]
	[DoNotPruneType]
	internal class ContractorDefaultPriceCommand : LicensedCommandBase<ContractorDetails.ContractorDetailsArgs>
	{
		[SpecialName]
		public override IReadOnlyCollection<ProcedureId> ProcedureIds()
		{
			return new ProcedureId[]
			{
				(ProcedureId)20201
			};
		}
		/// <summary>
		/// True only when the key is present and its value is not null, so an empty string still
		/// counts as present.
		/// </summary>
		private static bool AICommandParameterExist(IDictionary<string, object> dict, string key)
		{
			return dict.ContainsKey(key) && dict[key] != null;
		}

		protected override void ExecuteCore(IDictionary<string, object> args, ContractorDetails.ContractorDetailsArgs input)
		{
			if (!AICommandParameterExist(args, "kontrahent_nazwa"))
			{
				input.IsEnabled(false);
				return;
			}
			if (!AICommandParameterExist(args, "cena"))
			{
				input.IsEnabled(false);
				return;
			}
			string nazwaKnt = args["kontrahent_nazwa"].ToString();
			string cena = args["cena"].ToString();
			input.SetContractorName(nazwaKnt);
			input.SetContractorCode(cena);
			int priceId = 0;

			// Only the input is lowercased, so a match needs Resources.domyślna to be lowercase;
			// on a match priceId stays 0 and 0 is what gets written to Ceny.
			if (cena.ToLower() != Resources.domyślna)
			{
				SqlParameter nameParameter = new SqlParameter("@Name", System.Data.SqlDbType.NVarChar)
				{
					Value = cena
				};
				// The name is bound as a parameter and matched as a substring, so "A" also matches
				// a price named "Price A1"; the code treats a result of 0 as no match.
				priceId = new CdnDefPricesDataReader(Context)
					.Select("DfC_Lp")
					.FromDefaultSource()
					.Where("DFC_Nazwa LIKE '%'+ @Name +'%'").GetSqlInt(new SqlParameter[] { nameParameter });

				if (priceId == 0)
				{
					input.IsEnabled(false);
					return;
				}
			}

			SalesDataAccess builder = new SalesDataAccess(base.Context);

			using (CDNBase.AdoSessionClass sesja = base.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
			{
				// The customer is loaded inside this session so that sesja.Save persists the Ceny
				// change.
				var Kontrahent = builder.GetCustomerByName(nazwaKnt, sesja);
				Kontrahent.Ceny = priceId;
				sesja.Save();

				// The reported name is replaced by the stored Nazwa1, which can differ from the
				// text that was searched for.
				input.SetContractorName(Kontrahent.Nazwa1);
				input.SetContractorCode(cena);
				input.IsEnabled(true);
			}
		}
	}
}
