/*
 * Handles an AI assistant command that gives one default price type to every qualifying contractor
 * in a matching group. The price name becomes a DfC_Lp number as in the single-contractor command,
 * and a match with Resources.domyślna leaves it at 0. A query then lists the IDs of contractors
 * whose group contains the given text. Each listed contractor is opened, updated and saved in its
 * own session. Success is reported only when at least one contractor was saved.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using AiAssistantCommands;
using App.Contractors.GroupPriceArgs;
using CdnDefPricesReaders;
using CommandAttributes;
using Optima.Common;
using Optima.Common.DataAccess.Properties;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.DataReaders;
using Optima.Common.Logic.DataReaders.Handel;
using Sales.Integration;
using SmartAssembly.Attributes;

namespace App.Contractors.GroupPrice
{
	[AiAssistantCommand(AiAssistantCommandType.ContractorGroupSetDefaultPrice)]
	[DoNotPrune]
	[DoNotPruneType]
	internal class ContractorGroupDefaultPriceCommand : LicensedCommandBase<ContractorGroupPriceArgs>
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

		protected override void ExecuteCore(IDictionary<string, object> args, ContractorGroupPriceArgs input)
		{
			if (!AICommandParameterExist(args, "kontrahent_grupa"))
			{
				input.IsEnabled(false);
				return;
			}
			if (!AICommandParameterExist(args, "cena"))
			{
				input.IsEnabled(false);
				return;
			}
			string groupName = args["kontrahent_grupa"].ToString();
			string priceGroupName = args["cena"].ToString();
			input.SetContractorGroup(groupName);
			input.SetPrice(priceGroupName);
			int priceId = 0;
			// On a match with Resources.domyślna no lookup runs, and 0 is written to each
			// contractor.
			if (priceGroupName.ToLower() != Resources.domyślna)
			{
				SqlParameter nameParameter = new SqlParameter("@Name", System.Data.SqlDbType.NVarChar)
				{
					Value = priceGroupName
				};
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

			// Stays false when the query returns no rows, so an empty or unmatched group reports
			// failure.
			bool sucess = false;
			KntListaDataReader result = new KntListaDataReader(base.Context);
			SqlParameter groupParameter = new SqlParameter("@Group", System.Data.SqlDbType.NVarChar)
			{
				Value = groupName
			};
			// Only rows with Knt_Nieaktywny=0, no Knt_NadID and Knt_LpAnonimizacji=0 qualify. The
			// group is a substring match, so "AB" matches both "AB" and "XABY".
			foreach (System.Data.DataRow row in result.Select("Knt_KntID")
				.FromDefaultSource()
				.Where("Knt_Nieaktywny=0 AND Knt_NadID Is Null AND Knt_LpAnonimizacji=0 AND Knt_Grupa LIKE '%'+ @Group +'%'")
				.GetSqlDataTable(new SqlParameter[] { groupParameter }).Rows)
			{
				SalesDataAccess builder = new SalesDataAccess(base.Context);

				// Each contractor has its own session and Save, so if a later row throws, the
				// earlier rows are already saved.
				using (CDNBase.AdoSessionClass sesja = base.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
				{
					// The filter text is built by joining the Knt_KntID value read from the query
					// row onto "Knt_KntId=".
					CDNHeal.IKontrahent kontrahent = (CDNHeal.IKontrahent)sesja.CreateObject("CDN.Kontrahenci", "Knt_KntId=" + row["Knt_KntID"]?.ToString());
					kontrahent.Ceny = priceId;
					sesja.Save();
					sucess = true;
				}
			}

			input.IsEnabled(sucess);
		}
	}
}
