/*
 * Implements the clock interface with local system time, read afresh on each access.
 */
#nullable enable

using System;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Host
{
    public sealed class SystemClock : IClock
    {
        public DateTime Now => DateTime.Now;

        public DateTime Today => DateTime.Today;
    }
}
