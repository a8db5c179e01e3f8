/*
 * Carries the normalized inventory number, month number and year that the depreciation command
 * fills in, and returns them in that order as the success arguments.
 */
using CDNBase;
using CDNHlmn;
using Newtonsoft.Json.Linq;
using AiAssistantParameters;

namespace AssetDepreciationParams
{
    class DepreciationArgs : FormattedCommandResult
    {

        public string srodek_trwaly { get; set; }
        public int miesiac { get; set; }
        public int rok { get; set; }

        protected override object[] SuccessArguments() => new object[]
                {
                    srodek_trwaly,
                    miesiac,
                    rok
                };
    }
}
