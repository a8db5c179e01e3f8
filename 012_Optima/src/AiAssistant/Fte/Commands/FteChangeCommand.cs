/*
 * Changes an employee's employment fraction from a start date through
 * PayrollEmployeeService.SetEmploymentFraction, for the ChangeEmployeeFTE AI assistant command.
 * ExecuteCore checks three parameters, then reads the acronym and etat_wymiar as strings and
 * okres_od as a date. It calls the service inside a session that is disposed afterwards. The
 * boolean outcome goes to IsEnabled, and the acronym, the fraction text and the date are copied
 * onto FteChangeResult for its messages.
 */
using System;
using System.Collections.Generic;
using AbsenceLimitServices;
using AiAssistant.Fte.Results;
using AiAssistantCommands;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;

namespace AiAssistant.Fte.Commands
{
	[AiAssistantCommand(AiAssistantCommandType.ChangeEmployeeFTE)]
	class FteChangeCommand : LicensedCommandBase<FteChangeResult>
	{
		public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[]
		{
			ProcedureId.HrRcpAddCurrVer
		};
		//---------------------------------------------------------------------
		public override IReadOnlyCollection<License> Licenses() => new[]
		{
			License.HRMStandard,
			License.HRMBasic
		};
		//---------------------------------------------------------------------
		protected override void ExecuteCore(IDictionary<string, object> parameters, FteChangeResult result)
		{
			if (!IsValid(parameters))
			{
				result.IsEnabled(false);
				return;
			}
			string pracownik_akronim = parameters["pracownik_akronim"].ToString();
			// etat_wymiar is passed on as text with no parsing here, so its format is left to the
			// service.
			string etat_wymiar = parameters["etat_wymiar"].ToString();
			// Parsed with the current culture; text that is not a date throws FormatException
			// before any session is opened.
			DateTime okres_od = Convert.ToDateTime(parameters["okres_od"].ToString());

			PayrollEmployeeService serWymiarPrancy = new PayrollEmployeeService(this.Context);

			using (CDNBase.AdoSessionClass ses = this.Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
			{
				result.IsEnabled(serWymiarPrancy.SetEmploymentFraction(ses, pracownik_akronim, etat_wymiar, okres_od));

				result.SetEmployeeAcronym(pracownik_akronim);
				result.SetFteDimension(etat_wymiar);
				// Data holds the date re-rendered by ToShortDateString in the current culture, so
				// its format may differ from the text that came in.
				result.Data = okres_od.ToShortDateString();
			}
		}
		//---------------------------------------------------------------------
		private bool IsValid(IDictionary<string, object> parameters)
		{
			return HasParameter(parameters, "pracownik_akronim")
				&& HasParameter(parameters, "etat_wymiar")
				&& HasParameter(parameters, "okres_od");
		}
		//---------------------------------------------------------------------
	}//class FteChangeCommand
}//namespace AiAssistant.Fte.Commands
