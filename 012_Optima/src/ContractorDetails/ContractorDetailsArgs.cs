/*
 * Holds a contractor's code and name for a command result. It hands them back as the formatted
 * result's success arguments, code first and name second. Both stay null until their setters are
 * called.
 */
namespace ContractorDetails
{
    class ContractorDetailsArgs : AiAssistantParameters.FormattedCommandResult
    {
        string contractorName;
        string contractorCode;

        public string GetContractorName()
        {
            return contractorName;
        }

        public void SetContractorName(string value)
        {
            contractorName = value;
        }

        public string GetContractorCode()
        {
            return contractorCode;
        }

        public void SetContractorCode(string value)
        {
            contractorCode = value;
        }

        protected override object[] SuccessArguments()
        {
            var code = GetContractorCode();
            return new object[]
            {
          code,
          GetContractorName()
            };
        }
    }
}
