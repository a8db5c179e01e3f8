/*
 * Applies holidays to a named calendar for a given year through PayrollEmployeeService, using a
 * new session for the call. The response is enabled exactly when ApplyHolidayCalendar returns
 * true. The calendar name and year are written to SetCalendarHolidaysData2 in both outcomes, so
 * success and failure messages share them.
 */
using System;
using System.Collections.Generic;
using AbsenceLimitServices;
using AiAssistantCommands;
using AiAssistantParameters;
using CDNBase;
using CommandAttributes;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using SetCalendarHolidaysData;
using SmartAssembly.Attributes;

namespace SetCalendarHolidays
{
    [AiAssistantCommand(AiAssistantCommandType.SetCalendarHolidays)]
    [DoNotPrune]
    [DoNotPruneType]
    internal class SetCalendarHolidaysCommand : LicensedCommandBase<SetCalendarHolidaysData2>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds() => new[] { ProcedureId.KadryNieobecnosciSlownikiKalendarzeZmiany };
        public override IReadOnlyCollection<License> Licenses() => new[] { License.Common, License.CommonHr };

        protected override void ExecuteCore(IDictionary<string, object> parameters, SetCalendarHolidaysData2 response)
        {
            // A missing parameter disables the response before anything is converted or opened.
            if (!IsAllNeededParamtersPresent(parameters))
            {
                response.IsEnabled(false);
                return;
            }

            var kalendarzNazwa = parameters["kalendarz_nazwa"].ToString();
            // Convert.ToInt32 accepts a number or numeric text; other text throws instead of
            // disabling.
            int rok = Convert.ToInt32(parameters["rok"]);
            var payrollService = new PayrollEmployeeService(Context);
            using (var sessionClass = Context.OptimaAccess.CreateSession() as AdoSessionClass)
            {
                response.IsEnabled(payrollService.ApplyHolidayCalendar(sessionClass, kalendarzNazwa, rok));
                response.SetCalendarName(kalendarzNazwa);
                response.Rok = rok;
            }
        }

        /// <summary>
        /// Both keys must pass the base class's HasParameter; their order only decides which check
        /// runs first.
        /// </summary>
        private bool IsAllNeededParamtersPresent(IDictionary<string, object> parameters)
        {
            return
                HasParameter(parameters, "kalendarz_nazwa") &&
                HasParameter(parameters, "rok");
        }
    }
}

namespace SetCalendarHolidaysData
{
    internal class SetCalendarHolidaysData2 : FormattedCommandResult
    {
        private string kalendarzNazwa;
        private int rok;

        public string GetCalendarName()
        {
            return kalendarzNazwa;
        }

        public void SetCalendarName(string value)
        {
            kalendarzNazwa = value;
        }

        /// <summary>
        /// Held as an int, so the year reaches the formatted messages as a number.
        /// </summary>
        public int Rok { get => rok; set => rok = value; }

        #region FormattedCommandResult override

        protected override object[] SuccessArguments() => new object[]
        {
            GetCalendarName(),
            Rok
        };

        /// <summary>
        /// Same values as on success, so a failure message still names the calendar and year.
        /// </summary>
        protected override object[] FailureArguments() => new object[]
        {
            GetCalendarName(),
            Rok
        };

        #endregion
    }
}
