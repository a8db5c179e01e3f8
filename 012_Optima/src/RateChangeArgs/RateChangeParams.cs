/*
 * Holds the acronym, start-date text and rate that the rate-change command fills in, and exposes
 * them as message arguments. The two arrays differ in order: success gives acronym, rate, date,
 * while failure gives acronym, date, rate.
 */
using Optima.Common.Logic;
using AiAssistantParameters;

namespace RateChangeArgs
{
    internal class RateChangeParams : FormattedCommandResult
    {
        private string employeeCode;
        private string dataOd;
        private decimal stawka;

        public string GetEmployeeAcronym()
        {
            return employeeCode;
        }

        public void SetEmployeeAcronym(string value)
        {
            employeeCode = value;
        }

        public string DataOd { get => dataOd; set => dataOd = value; }
        public decimal Stawka { get => stawka; set => stawka = value; }

        protected override object[] SuccessArguments() => new object[] { GetEmployeeAcronym(), Stawka, DataOd };

        protected override object[] FailureArguments() => new object[] { GetEmployeeAcronym(), DataOd, Stawka };
    }
}
