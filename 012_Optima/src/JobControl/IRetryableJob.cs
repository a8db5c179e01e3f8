/*
 * Read-only job id and outcome flags, plus a callback for when retries are exhausted.
 */
namespace JobControl
{
    internal interface IRetryableJob
    {
        int? JobId { get; }

        bool IsRepeatingJob { get; }

        bool ExecutionFailed { get; }

        bool Cancelled { get; }

        bool RetryRequested { get; }

        void OnRetriesExhausted();
    }
}
