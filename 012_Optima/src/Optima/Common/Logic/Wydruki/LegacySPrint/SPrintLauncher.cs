/*
 * Starts sPrint by resolving the installation path and handing the installation, the client info
 * and a log4net-backed logger to SPrintForceLauncher. The installation is looked up again on every
 * Launch call.
 */
using System;
using Dalnerix.BI.sPrint.Integration;
using log4net;
using Logging;
using Optima.Common.Exceptions;

namespace Optima.Common.Logic.Wydruki.LegacySPrint
{
    public static class SPrintLauncher
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(SPrintLauncher));

        private static readonly Log4NetSPrintLogger Logger = new Log4NetSPrintLogger(Log);

        public static void Launch()
        {
            var sPrintForceLauncher = new SPrintForceLauncher(
                    GetSPrintInstallation(),
                    WykonywaczWydrukuDedykowany_sPrint2_ActionBase.GetClientInfo(),
                    Logger
                );

            sPrintForceLauncher.LaunchSPrint();
        }

        private static SPrintInstallation GetSPrintInstallation()
        {
            // The empty handler drops registry read errors, so GetPath quietly falls back to the
            // sPrint folder beside the executing assembly.
            var sPrintInstallationPathProvider = new SPrintInstallationPathProvider(ex => { });

            var sPrintInstallationPath = sPrintInstallationPathProvider.GetPath();

            try
            {
                return new SPrintInstallation(sPrintInstallationPath);
            }
            catch (Exception innerException)
            {
                // Any failure opening the installation at that path becomes an
                // OptimaMessageException about the printing service, with the original error kept
                // as the inner exception.
                throw new OptimaMessageException(OptimaMessageId.PrintingPrintout_FailedToAccessPrintingService, innerException);
            }
        }
    }
}
