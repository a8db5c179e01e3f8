/*
 * Implements the assistant command that adds a per diem for an employee over a date range,
 * optionally for a country, and the result reporting those values. ExecuteCore requires kwota,
 * pracownik_akronim, okres_od and okres_do, disabling the result and returning at the first one
 * that is absent or null. kraj_nazwa is optional and falls back to an empty string. The values are
 * then converted, a session is opened and AddPerDiem's boolean outcome goes to IsEnabled, after
 * which all values are stored on the result. The result hands out the same four values on success
 * and failure.
 */
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using System;
using System.Collections.Generic;
using Optima.Common;

namespace AddDriverAllowance
{
    [AiAssistantCommand(AiAssistantCommandType.AddDriverAllowance)]
    class AddDriverAllowanceCommand : LicensedCommandBase<AddDriverAllowanceData.AddDriverAllowanceResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { Optima.Common.ProcedureIds.Shortcuts.HumanResource.WorkerAllowance_Insert };
        }

        private static bool HasArgument(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        public override IReadOnlyCollection<License> Licenses()
        {
            return new[] { License.PayrollHumanResources, License.PayrollHumanResourcesTeam };
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, AddDriverAllowanceData.AddDriverAllowanceResult result)
        {
            if (!HasArgument(parameters, "kwota"))
            {
                result.IsEnabled(false); return;
            }
            if (!HasArgument(parameters, "pracownik_akronim"))
            {
                result.IsEnabled(false); return;
            }
            if (!HasArgument(parameters, "okres_od"))
            {
                result.IsEnabled(false); return;
            }
            if (!HasArgument(parameters, "okres_do"))
            {
                result.IsEnabled(false); return;
            }

            // Optional country: when kraj_nazwa is missing or null, the empty string is passed to
            // the service and stored on the result instead of null.
            var countryName = string.Empty;
            if (HasArgument(parameters, "kraj_nazwa"))
            {
                countryName = parameters["kraj_nazwa"].ToString();
            }

            var employee = parameters["pracownik_akronim"].ToString();
            var dateFrom = Convert.ToDateTime(parameters["okres_od"].ToString());
            // Both ends are parsed separately and never compared, so a range whose end precedes
            // its start reaches the service unchanged.
            var dateTo = Convert.ToDateTime(parameters["okres_do"].ToString());
            // Converted from the raw object, not its string. For example, the string "150" parses
            // to 150 under the current culture, a numeric value converts directly, and non-numeric
            // text throws FormatException.
            var sum = Convert.ToDecimal(parameters["kwota"]);

            var service = new AbsenceLimitServices.PayrollEmployeeService(Context);
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(service.AddPerDiem(session, employee, dateFrom, dateTo, sum, countryName));
                result.SetEmployee(employee);
                result.SetAmount(sum);
                result.DataOd = dateFrom.ToShortDateString();
                result.DataDo = dateTo.ToShortDateString();
                result.SetCountryName(countryName);
            }
        }
    }
}

namespace AddDriverAllowanceData
{
    class AddDriverAllowanceResult : FormattedCommandResult
    {
        private string employee;
        private decimal amount;
        private string dateFrom;
        private string dateTo;
        private string countryName;
        public string GetEmployee() { return employee; }
        public void SetEmployee(string value) { employee = value; }
        public decimal GetAmount() { return amount; }
        public void SetAmount(decimal value) { amount = value; }
        public string DataOd { get { return dateFrom; } set { dateFrom = value; } }
        public string DataDo { get { return dateTo; } set { dateTo = value; } }
        public string GetCountryName() { return countryName; }
        public void SetCountryName(string value) { countryName = value; }

        protected override object[] SuccessArguments()
        {
            return new object[] { GetEmployee(), DataOd, DataDo, GetCountryName() };
        }

        protected override object[] FailureArguments()
        {
            return new object[] { GetEmployee(), DataOd, DataDo, GetCountryName() };
        }
    }
}
