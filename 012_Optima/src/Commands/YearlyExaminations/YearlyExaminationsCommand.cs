/*
 * Calls ExaminationService.VKmJx6LlqEI for one employee and a year, and reports its boolean
 * outcome as the result's enabled state. rok is checked before pracownik_akronim, and both must be
 * present and non-null. After the call, the acronym and the year are stored in the result whether
 * it succeeded or not.
 */
using System;
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Licensing;

namespace Commands.YearlyExaminations
{
	internal class YearlyExaminationsCommand : kbKEghhMmdAtnTFA4bq.AiCommandBase<C8dhpuznJLX4kWoopw6.YearlyExaminationResult>
	{
		public override IReadOnlyCollection<ProcedureId> GetProcedureIds()
		{
			return new ProcedureId[] { (ProcedureId)24071 };
		}

		public override IReadOnlyCollection<Optima.Common.Licensing.License> GetLicenses()
		{
			return new Optima.Common.Licensing.License[] { (Optima.Common.Licensing.License)8388608, (Optima.Common.Licensing.License)67108864 };
		}

        private static bool HasValue(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, C8dhpuznJLX4kWoopw6.YearlyExaminationResult result)
        {
            if (!HasValue(parameters, "rok"))
            {
                result.IsEnabled(false);
                return;
            }
            if (!HasValue(parameters, "pracownik_akronim"))
            {
                result.IsEnabled(false);
                return;
            }
            // Convert.ToInt32 accepts a boxed integer or a digit string. A floating value is
            // rounded to the nearest integer with ties to even, so 2.5 becomes 2. Text that is not
            // an integer throws FormatException.
            int num = Convert.ToInt32(parameters["rok"]);
            string text = parameters["pracownik_akronim"].ToString();
            VjOT8jJxaKIVaHEJb6pQ.ExaminationService examinationService = new VjOT8jJxaKIVaHEJb6pQ.ExaminationService(Context);
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(examinationService.VKmJx6LlqEI(session, text, num));
                result.zxCzQYcRHU(text);
                result.Rok = num;
            }
        }
	}
}
