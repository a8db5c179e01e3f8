namespace Optima.Common.Logic.AiAgent.Operations
{
    /// <summary>
    /// Separates a request the backend rejected (Failed) from one it never processed
    /// (BackendUnavailable), so only the latter is worth retrying as is.
    /// </summary>
    public enum AgentCallOutcome
    {
        /// <summary>
        /// Backed properly handled the request. 
        /// </summary>
        Success,
        /// <summary>
        /// Backend handled the request but a problem occurred, operation failed.
        /// </summary>
        Failed,
        /// <summary>
        /// Backend is unavailable or an unhandled error occurred so operation could not be handled.
        /// </summary>
        BackendUnavailable,
    }
}
