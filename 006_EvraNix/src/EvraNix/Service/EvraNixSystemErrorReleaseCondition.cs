using System;

namespace EvraNix.Service
{
    /// <summary>
    /// When to stop retrying a failing task of one module and action: after Timeout since the task's
    /// ProcessDate, after MaxReleaseCount releases, or when TimeoutFunction says so for the exception.
    /// An empty SystemErrorCode matches any error.
    /// </summary>
    public sealed class EvraNixSystemErrorReleaseCondition
    {
        public EvraNixProcessModule ProcessModule { get; set; }
        public int ActionCode { get; set; }
        public string SystemErrorCode { get; set; }
        public TimeSpan? Timeout { get; set; }
        public int? MaxReleaseCount { get; set; }
        public Func<Exception, bool> TimeoutFunction { get; set; }
    }
}
