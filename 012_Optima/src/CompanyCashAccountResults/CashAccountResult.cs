/*
 * Carries the created account's symbol and number back to the caller. SuccessArguments hands them
 * over in that order, symbol first.
 */
using Optima.Common.Logic.AiAssistant;
using AiAssistantParameters;

namespace CompanyCashAccountResults
{
    class CashAccountResult : FormattedCommandResult
    {
        public string symbol_rachunku { get; set; }
        public string numer_rachunku { get; set; }

        protected override object[] SuccessArguments()
        {
            return new object[]
            {
                symbol_rachunku,
                numer_rachunku
            };
        }
    }
}
