using System.Collections.Generic;

namespace Optima.Common.Logic.AiAgent.Operations.RecommendTerminationData
{
    /// <summary>
    /// The HR agent's recommendation for ending an employment: dictionary codes proposed by the
    /// agent and, filled in by TerminationRecommender, the names they resolve to in the company's
    /// dictionaries plus warnings about codes that could not be applied.
    /// </summary>
    public class RecommendTerminationDataResponseDto
    {
        public int? TerminationModeCode { get; set; }

        public string InitiatingParty { get; set; }

        public int? LegalBasisCode { get; set; }

        public string LegalBasisDescription { get; set; }

        public int? InsuranceDeregisterCode { get; set; }

        public string ResolvedTerminationModeCode { get; set; }

        public string ResolvedLegalBasisCode { get; set; }

        public string ResolvedInsuranceDeregisterCode { get; set; }

        public List<string> Warnings { get; set; }
    }
}
