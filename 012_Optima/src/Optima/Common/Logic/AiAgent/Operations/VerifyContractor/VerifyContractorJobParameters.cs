using Optima.Common.Logic.BackgroundJobs;

namespace Optima.Common.Logic.AiAgent.Operations.VerifyContractor
{
    public class VerifyContractorJobParameters : IKsefDocumentJobParameters, IBackgroundJobParameters
    {
        /// <summary>
        /// Zero means the job may start immediately.
        /// </summary>
        public int StartInSeconds => 0;
        public int KsefDocumentId { get; set; }
    }
}
