using Optima.Common.Logic.BackgroundJobs;

namespace Optima.Common.Logic.AiAgent.Operations.CategorizeKsefDocument
{
	public class CategorizeKsefDocumentJobParameters : IKsefDocumentJobParameters, IBackgroundJobParameters
	{
		/// <summary>
		/// Zero means the job is scheduled with no delay.
		/// </summary>
		public int StartInSeconds => 0;

		/// <summary>
		/// ID of the KSeF document to categorize.
		/// </summary>
		public int KsefDocumentId { get; set; }
	}
}
