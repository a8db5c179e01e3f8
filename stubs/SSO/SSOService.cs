// Stands in for the client of the single-sign-on server (Dalnerix Cloud sign-in): the real one sends the operator's
// login and password to that server, keeps the session it opens (SessionTgt/SessionRid) and builds the address of a
// service with a sign-in ticket. That server is not here, so this stand-in signs nobody in: there is never an
// account, and every sign-in ends the way the callers handle a failed one (the login window stays open for another
// try; no ticket, no address), so the rest of the program runs on as without the cloud services.
using Optima.Common.Logic;
using Optima.Common.View;

namespace Optima.Common.Helpers
{
    public class SSOService
    {
        public SSOService(OptimaContext context)
        {
        }

        /// <summary>No sign-in server stands behind this client, so it is never the production one.</summary>
        public static bool IsProdEnv => false;

        /// <summary>Whether a signed-in account (session) is held: never, nobody is signed in.</summary>
        public bool HasAccount => false;

        /// <summary>Session ticket of the signed-in account: none.</summary>
        public string SessionTgt => null;

        /// <summary>Session identifier of the signed-in account: none.</summary>
        public string SessionRid => null;

        /// <summary>Closes the session held by the process: none is held.</summary>
        public static void KillSession()
        {
        }

        /// <summary>Forgets the account held by this client: none is held.</summary>
        public void Reset()
        {
        }

        /// <summary>Opens the address with the held account: there is none, so the sign-in is cancelled.</summary>
        public SSODialogResult Go(string url)
        {
            return SSODialogResult.Anuluj;
        }

        /// <summary>Signs in with the login and password: refused, the login window stays open for another try.</summary>
        public SSODialogResult Go(string login, string password, string url, out string urlWithGtwToken, bool openWebBrowserAfterSuccess)
        {
            urlWithGtwToken = null;
            return SSODialogResult.PozwolNaPonownyWybor;
        }

        /// <summary>Builds the service address with a sign-in ticket: no ticket, no address.</summary>
        public SSODialogResult PrepareServiceURL(string url, out string serviceURL)
        {
            serviceURL = null;
            return SSODialogResult.Anuluj;
        }

        /// <summary>Builds the service address with a sign-in ticket for the login: no ticket, no address.</summary>
        public SSODialogResult PrepareServiceURL(string login, string password, string url, bool restart, out string serviceURL)
        {
            serviceURL = null;
            return SSODialogResult.Anuluj;
        }
    }
}
