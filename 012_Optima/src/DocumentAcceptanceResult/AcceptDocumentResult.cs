/*
 * Result for single-document acceptance: holds the full document number set by the command and
 * returns it as the only success argument, null if never set.
 */
using CDNBase;
using CDNHlmn;
using Newtonsoft.Json.Linq;
using AiAssistantParameters;

namespace DocumentAcceptanceResult
{
    class AcceptDocumentResult : FormattedCommandResult
    {

        string fullNumber;
        public string GetFullNumber()
        {
            return fullNumber;
        }

        public void SetFullNumber(string value)
        {
            fullNumber = value;
        }

        protected override object[] SuccessArguments() => new object[]
                {
                    GetFullNumber()
                };
    }
}
