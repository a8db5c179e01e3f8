/*
 * Set-only versions of the job id and flags that IRetryableJob reads.
 */
namespace JobStateWriters
{
    internal interface IJobStateWriter
    {
        int? JobId { set; }

        bool ExecutionFailed { set; }

        bool Cancelled { set; }

        bool RetryRequested { set; }
    }
}
