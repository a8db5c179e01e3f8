/*
 * Changes an employee's rate from a given date. The acronym, date and rate parameters are
 * required; they are converted and passed to ExaminationService.SetEmploymentRate inside a new
 * session. Whatever that call returns becomes the enabled state. The acronym, the date as a short
 * date string and the rate are then copied into the EmployeeRateParameters result, whether the
 * call succeeded or not.
 */
using System;
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using AiAssistant.Attributes;

namespace Commands.ChangeEmployeeRate
{
	[AiCommand(AiAssistantCommandType.ChangeRate)]
	internal class ChangeEmployeeRateCommand : kbKEghhMmdAtnTFA4bq.AiCommandBase<Parameters.EmployeeRate.EmployeeRateParameters>
	{
		public override IReadOnlyCollection<ProcedureId> GetProcedureIds()
		{
			return new ProcedureId[] { (ProcedureId)24001 };
		}

		public override IReadOnlyCollection<Optima.Common.Licensing.License> GetLicenses()
		{
			return new Optima.Common.Licensing.License[] { (Optima.Common.Licensing.License)8388608, (Optima.Common.Licensing.License)67108864 };
		}

        /// <summary>
        /// True only when the key exists and its value is not null; an empty string still passes,
        /// so a data value of "" reaches Convert.ToDateTime and throws FormatException.
        /// </summary>
        private static bool HasValue(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, Parameters.EmployeeRate.EmployeeRateParameters result)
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
            if (!HasValue(parameters, "stawka"))
            {
                result.IsEnabled(false);
                return;
            }
            string text = parameters["pracownik_akronim"].ToString();
            // Convert.ToDateTime and the Convert.ToDecimal below read strings with the current
            // culture, so the accepted date layout and the decimal separator of stawka depend on
            // the machine's settings.
            DateTime date = Convert.ToDateTime(parameters["data"].ToString());
            decimal num = Convert.ToDecimal(parameters["stawka"]);
            VjOT8jJxaKIVaHEJb6pQ.ExaminationService examinationService = new VjOT8jJxaKIVaHEJb6pQ.ExaminationService(Context);
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(examinationService.SetEmploymentRate(session, text, date, num));
                result.SetEmployeeAcronym(text);
                result.DataOd = date.ToShortDateString();
                result.Stawka = num;
            }
        }
	}
}
