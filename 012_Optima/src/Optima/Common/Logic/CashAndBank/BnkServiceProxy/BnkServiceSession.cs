// Stand-in for the bank web-service client library (BnkService): it stands nowhere in the repo and no
// bank service can be reached from here. Only the members the program calls, written from its callers.
using System;

namespace BnkService
{
    /// <summary>
    /// Where the program runs: on the user's machine (BOX) or in a remote desktop session (RDP),
    /// where the bank session lives on the terminal client.
    /// </summary>
    public enum RunningOn
    {
        BOX,
        RDP
    }

    public class LogOutResponse
    {
        /// <summary>
        /// True when the log-out request reached the bank service.
        /// </summary>
        public bool RequestSentOK { get; set; }
    }
}

namespace BnkService.PKOBP
{
    /// <summary>
    /// The PKO BP session kept open between calls. No bank service is reachable here, so no session
    /// is ever opened and a log-out sends nothing.
    /// </summary>
    public static class PKOBPSession
    {
        public static LogOutResponse LogOut(RunningOn runningOn)
        {
            return new LogOutResponse { RequestSentOK = false };
        }
    }
}
