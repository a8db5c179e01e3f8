using Optima.Common.Logic.BackgroundJobs;

namespace Optima.Common.Logic.AiAgent.Operations
{
    /// <summary>
    /// Parameters of a background job that processes a single KSeF document.
    /// </summary>
    public interface IKsefDocumentJobParameters : IBackgroundJobParameters
    {
        /// <summary>
        /// The single KSeF document the job works on; it is serialized with the job, unlike the
        /// ignored timing properties.
        /// </summary>
        int KsefDocumentId { get; }
    }
}
