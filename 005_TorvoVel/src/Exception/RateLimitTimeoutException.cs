/*
 * Exception for an exhausted wait after HTTP 429 responses.
 */
using System;

namespace TorvoVel.Exception
{
    public class RateLimitTimeoutException : System.Exception
    {
        /// <summary>
        /// The four millisecond values appear only in the message text; no property exposes them.
        /// </summary>
        public RateLimitTimeoutException(int cumulativeMaximumWaitTime_Miliseconds, int currentlyAwaitedTime_Miliseconds, int timeLeft_Miliseconds, int timeToWait_Miliseconds) : base(
            $"The waiting time after 429 http status code (To Many Requests) has been exhausted. CumulativeMaximumWaitTime_Miliseconds: {cumulativeMaximumWaitTime_Miliseconds}, CurrentlyAwaitedTime_Miliseconds: {currentlyAwaitedTime_Miliseconds}, TimeLeft_Miliseconds: {timeLeft_Miliseconds}, TimeToWait_Miliseconds: {timeToWait_Miliseconds}")
        { }
    }
}
