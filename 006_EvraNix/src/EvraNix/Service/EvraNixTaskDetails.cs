using System;

namespace EvraNix.Service
{
    /// <summary>
    /// The task being retried: its action, when it was first processed and how often it was released.
    /// </summary>
    public sealed class EvraNixTaskDetails
    {
        public int ProcessActionCode { get; set; }
        public DateTime ProcessDate { get; set; }
        public int ReleaseCount { get; set; }
    }
}
