/*
 * Handles an AI assistant command that sets a contractor's credit limit. It is offered only to
 * operators whose ZmianaLimituKred parameter is non-zero. ExecuteCore takes the contractor
 * identifier from kontrahent_nazwa, or failing that from kontrahent_kod, and requires a limit. It
 * then loads the customer by that text in a session, sets LimitFlag to 1 and LimitKredytu to the
 * limit parsed as a double, and saves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using AiAssistantCommands;
using App.Contractors.SaleLimitArgs;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using Sales.Integration;
using SmartAssembly.Attributes;

namespace App.Contractors.SaleLimit
{
	[AiAssistantCommand(AiAssistantCommandType.ContractorSetSaleLimit)]
	[DoNotPrune]
	[DoNotPruneType]
	internal class ContractorSaleLimitCommand : LicensedCommandBase<ContractorSaleLimitArgs>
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

		protected override void ExecuteCore(IDictionary<string, object> args, ContractorSaleLimitArgs input)
		{
			string knt_name = null;
			if (AICommandParameterExist(args, "kontrahent_kod"))
			{
				knt_name = args["kontrahent_kod"].ToString();
			}

			// This check runs after the code check, so when both are given the name wins;
			// whichever value is chosen is passed to GetCustomerByName.
			if (AICommandParameterExist(args, "kontrahent_nazwa"))
			{
				knt_name = args["kontrahent_nazwa"].ToString();
			}

			// Also catches empty strings, not only missing keys.
			if (string.IsNullOrEmpty(knt_name))
			{
				input.IsEnabled(false);
				return;
			}

			if (!AICommandParameterExist(args, "limit"))
			{
				input.IsEnabled(false);
				return;
			}
			input.SetContractorCode(knt_name);
			// The limit is reported as the original text, so "1000.50" is echoed exactly as given
			// and not as the parsed double.
			input.SetLimit(args["limit"].ToString());

			SalesDataAccess builder = new SalesDataAccess(base.Context);
			using (CDNBase.AdoSessionClass sesja = base.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
			{
				CDNHeal.IKontrahent Kontrahent = builder.GetCustomerByName(knt_name, sesja);
				Kontrahent.LimitFlag = 1;
				// With invariant culture, "1500.5" parses as 1500.5; non-numeric text throws after
				// the session is opened and before Save.
				Kontrahent.LimitKredytu = Convert.ToDouble(args["limit"], CultureInfo.InvariantCulture);

				sesja.Save();
				input.SetContractorCode(knt_name);
				input.SetLimit(args["limit"].ToString());
				input.IsEnabled(true);
			}
		}

		public override bool IsEligible()
		{
			// The operator parameter is checked before the base eligibility, so an operator whose
			// ZmianaLimituKred is 0 is refused whatever the base check would say.
			if (((CDNBase.IParametryOperatora)Context.LoginData.Login.OperatorParam).ZmianaLimituKred == 0)
			{
				return false;
			}
			return base.IsEligible();
		}
	}
}
