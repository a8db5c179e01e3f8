/*
 * AI command for the Wyplaty procedure, tied to the PlaceKadry and PlaceKadryPlus licenses. It
 * checks that four input parameters are present, converts the three dates, and has
 * ExaminationService create payouts inside a new session. The result and the inputs are written
 * back to the ProcedureContext.
 */
using Optima.Common;
using Optima.Common.Licensing;
using System;
using System.Collections.Generic;

namespace Optima.Procedures.Payout
{
	internal class PayoutProcedure : AiCommandBase<ProcedureContext>
	{
		public override IReadOnlyCollection<ProcedureId> GetProcedureIds()
		{
			return new ProcedureId[] { ProcedureId.Wyplaty };
		}

		public override IReadOnlyCollection<License> GetRequiredLicenses()
		{
			return new License[] { License.PlaceKadry, License.PlaceKadryPlus };
		}

		/// <summary>
		/// A key that is present but holds null counts as missing.
		/// </summary>
		private static bool ParameterExists(IDictionary<string, object> inputParams, string name)
		{
			return inputParams.ContainsKey(name) && inputParams[name] != null;
		}

		protected override void ExecuteCore(IDictionary<string, object> inputParams, ProcedureContext aiContext)
		{
			//Sprawdza wymagane parametry wejściowe 

			if (!ParameterExists(inputParams, "symbol"))
			{
				// The first missing parameter ends the command with CommandSuccessful false and
				// leaves the other context fields unset.
				aiContext.CommandSuccessful = false;
				return;
			}

			if (!ParameterExists(inputParams, "okres_od"))
			{
				aiContext.CommandSuccessful = false;
				return;
			}

			if (!ParameterExists(inputParams, "okres_do"))
			{
				aiContext.CommandSuccessful = false;
				return;
			}

			if (!ParameterExists(inputParams, "data_wyplaty"))
			{
				aiContext.CommandSuccessful = false;
				return;
			}

			string symbolValue = inputParams["symbol"].ToString();
			// Convert.ToDateTime parses with the current culture; text it cannot parse throws
			// FormatException instead of setting CommandSuccessful.
			DateTime periodFrom = Convert.ToDateTime(inputParams["okres_od"].ToString());
			DateTime periodTo = Convert.ToDateTime(inputParams["okres_do"].ToString());
			DateTime paymentDate = Convert.ToDateTime(inputParams["data_wyplaty"].ToString());

			ExaminationService helper = new ExaminationService(Context);

			using (var session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
			{
				aiContext.CommandSuccessful = helper.CreatePayouts(session, symbolValue, periodFrom, periodTo, paymentDate);
				aiContext.Symbol = symbolValue;
				// The dates are echoed back as short date strings in the current culture, not as
				// the raw input.
				aiContext.DataOd = periodFrom.ToShortDateString();
				aiContext.DataDo = periodTo.ToShortDateString();
				aiContext.DataWyplaty = paymentDate.ToShortDateString();
			}
		}
	}
}
