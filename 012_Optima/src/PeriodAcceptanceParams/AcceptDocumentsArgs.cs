/*
 * Holds the raw period start and end strings for period-wide acceptance, copied from the request
 * before parsing, and returns them in start-then-end order as the success arguments.
 */
using CDNBase;
using CDNHlmn;
using Newtonsoft.Json.Linq;
using AiAssistantParameters;

namespace PeriodAcceptanceParams
{
    class AcceptDocumentsArgs : FormattedCommandResult
    {

        string okresOd;
        public string OkresOd
        {
            get => okresOd;
            set => okresOd = value;
        }
        string okresDo;
        public string OkresDo
        {
            get => okresDo;
            set => okresDo = value;
        }

        protected override object[] SuccessArguments() => new object[]
                {
                    OkresOd,
                    OkresDo
                };
    }
}
