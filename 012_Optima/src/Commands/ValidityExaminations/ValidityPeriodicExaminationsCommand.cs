/*
 * Calls ExaminationService.SetHealthCheckValidity in a new session, passing the acronym, the data
 * date and the badania_okresowe date. All three parameters are required and are checked in that
 * order. The call's return value becomes the enabled state. The acronym and the data date are
 * copied into the result either way.
 */
using System;
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using AiAssistant.Attributes;

namespace Commands.ValidityExaminations
{
	[AiCommand(AiAssistantCommandType.ValidityPeriodicExaminations)]
	internal class ValidityPeriodicExaminationsCommand : kbKEghhMmdAtnTFA4bq.AiCommandBase<cdR3M4SESqM9NR2BMSy.CommandResult>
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

        protected override void ExecuteCore(IDictionary<string, object> parameters, cdR3M4SESqM9NR2BMSy.CommandResult result)
        {
            if (!HasValue(parameters, "pracownik_akronim"))
            {
                result.IsEnabled(false);
                return;
            }
            if (!HasValue(parameters, "data"))
            {
                result.IsEnabled(false);
                return;
            }
            if (!HasValue(parameters, "badania_okresowe"))
            {
                result.IsEnabled(false);
                return;
            }
            string text = parameters["pracownik_akronim"].ToString();
            DateTime date = Convert.ToDateTime(parameters["data"].ToString());
            // Unlike data, this value goes to Convert.ToDateTime(object) without ToString. A
            // DateTime passes through unchanged and a string is parsed with the current culture. A
            // value such as an integer throws InvalidCastException.
            DateTime periodicExaminationsdateTo = Convert.ToDateTime(parameters["badania_okresowe"]);
            VjOT8jJxaKIVaHEJb6pQ.ExaminationService examinationService = new VjOT8jJxaKIVaHEJb6pQ.ExaminationService(Context);
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(examinationService.SetHealthCheckValidity(session, text, date, periodicExaminationsdateTo));
                result.SetEmployeeAcronym(text);
                result.Data = date.ToShortDateString();
            }
        }
	}
}
