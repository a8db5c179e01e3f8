/*
 * Implements the assistant command that creates a payroll list identified by a symbol, for a
 * period and with a payment date, and the result reporting those values. ExecuteCore delegates
 * validation to HasRequiredParameters and disables the result if it fails. Otherwise the three
 * dates are parsed, a session is opened and CreatePayrollList's boolean outcome goes to IsEnabled.
 * The symbol is then stored along with the dates as short-date text. The result returns the same
 * four values for success and failure.
 */
using AiAssistantCommands;
using AiAssistantParameters;
using CommandAttributes;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using System;
using System.Collections.Generic;
using Optima.Common;

namespace AddPayroll
{
    [AiAssistantCommand(AiAssistantCommandType.AddPayroll)]
    class AddPayrollCommand : LicensedCommandBase<AddPayrollData.AddPayrollResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new[] { Optima.Common.ProcedureIds.Shortcuts.HumanResource.AccountingRecord_Insert };
        }

        public override IReadOnlyCollection<License> Licenses()
        {
            return new[] { License.PayrollHumanResources, License.PayrollHumanResourcesTeam };
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, AddPayrollData.AddPayrollResult result)
        {
            if (!HasRequiredParameters(parameters))
            {
                result.IsEnabled(false); return;
            }

            var symbol = parameters["symbol"].ToString();
            var dateFrom = Convert.ToDateTime(parameters["okres_od"].ToString());
            var dateTo = Convert.ToDateTime(parameters["okres_do"].ToString());
            // Each of the three dates is parsed from its string in the current culture; any
            // unparseable one throws FormatException before a session is opened.
            var paymentDate = Convert.ToDateTime(parameters["data_wyplaty"].ToString());

            var service = new AbsenceLimitServices.PayrollEmployeeService(Context);
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                result.IsEnabled(service.CreatePayrollList(session, symbol, dateFrom, dateTo, paymentDate));
                result.Symbol = symbol;
                result.DataOd = dateFrom.ToShortDateString();
                result.DataDo = dateTo.ToShortDateString();
                result.SetPaymentDate(paymentDate.ToShortDateString());
            }
        }

        /// <summary>
        /// Chained with &amp;&amp;, so checking stops at the first missing parameter. All four keys
        /// read in ExecuteCore are covered here, which keeps its indexers from running on keys that
        /// were not validated.
        /// </summary>
        private bool HasRequiredParameters(IDictionary<string, object> parameters)
        {
            return HasParameter(parameters, "symbol")
                && HasParameter(parameters, "okres_od")
                && HasParameter(parameters, "okres_do")
                && HasParameter(parameters, "data_wyplaty");
        }
    }
}

namespace AddPayrollData
{
    class AddPayrollResult : FormattedCommandResult
    {
        private string symbol;
        private string dateFrom;
        private string dateTo;
        private string paymentDate;
        public string Symbol { get { return symbol; } set { symbol = value; } }
        public string DataOd { get { return dateFrom; } set { dateFrom = value; } }
        public string DataDo { get { return dateTo; } set { dateTo = value; } }
        public string GetPaymentDate() { return paymentDate; }
        public void SetPaymentDate(string value) { paymentDate = value; }

        protected override object[] SuccessArguments()
        {
            return new object[] { Symbol, DataOd, DataDo, GetPaymentDate() };
        }

        protected override object[] FailureArguments()
        {
            return new object[] { Symbol, DataOd, DataDo, GetPaymentDate() };
        }
    }
}
