/*
 * Exposes, as instance methods, the RestApiClient check for a local installation and the call that
 * starts the application.
 */
namespace Optima.Common.Logic.IBard24.Backup
{
    using RestApiClient;

    public class OpIBard24Utils
    {
        public bool IsIBardInstalledLocally()
        {
            return Utils.CheckIfCYMEVELIsLocallyInstalled();
        }

        public void RunIBard()
        {
            Utils.RunApplication();
        }
    }
}
