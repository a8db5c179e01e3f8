/*
 * Calls ExaminationService.e6fJx72BInK for one employee from a start date, with a fixed last
 * argument of 1, and reports its boolean outcome as the result's enabled state. pracownik_akronim
 * and okres_od are both required and checked in that order. The acronym and the date as a short
 * date string are written into the result whichever way the call goes.
 */
using System;
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Licensing;

namespace Commands.PeriodicExaminationsFromDate
{
	internal class PeriodicExaminationsFromDateCommand : kbKEghhMmdAtnTFA4bq.AiCommandBase<inxvZNz8rocw2podfRJ.ExaminationCommandResult>
	{
		public override IReadOnlyCollection<ProcedureId> GetProcedureIds()
		{
			return new ProcedureId[] { (ProcedureId)24001 };
		}

		public override IReadOnlyCollection<Optima.Common.Licensing.License> GetLicenses()
		{
			return new Optima.Common.Licensing.License[] { (Optima.Common.Licensing.License)8388608, (Optima.Common.Licensing.License)67108864 };
		}

        private static bool HasValue(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, inxvZNz8rocw2podfRJ.ExaminationCommandResult result)
        {
            if (!HasValue(parameters, "pracownik_akronim"))
            {
                result.IsEnabled(false);
                return;
            }
            if (!HasValue(parameters, "okres_od"))
            {
                result.IsEnabled(false);
                return;
            }
            string text = parameters["pracownik_akronim"].ToString();
            // Unlike AcceptDocumentsCommand, okres_od is parsed by Convert.ToDateTime with the
            // current culture rather than a fixed format, so the accepted layouts depend on the
            // machine; an empty string throws FormatException.
            DateTime date = Convert.ToDateTime(parameters["okres_od"].ToString());
            VjOT8jJxaKIVaHEJb6pQ.ExaminationService examinationService = new VjOT8jJxaKIVaHEJb6pQ.ExaminationService(Context);
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(examinationService.e6fJx72BInK(session, text, date, 1));
                result.Ldkzb1Wkbb(text);
                result.Data = date.ToShortDateString();
            }
        }
	}
}
