/*
 * Holds shared session state: the log4net logger, the owner session id that tags every log line,
 * and the COM application, report and credentials that InitializeReport fills in.
 */
using CRAXDRT;
using log4net;
using Optima.PrintProxy.Contracts;

namespace CrystalReporting
{
    internal sealed partial class CrystalReportSession
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(CrystalReportSession));

        private readonly string _ownerSessionId;
        private CRAXDRT.Application _app;
        private CRAXDRT.Report _report;
        private CrystalCredentials _credentials;

        public CrystalReportSession(string ownerSessionId)
        {
            _ownerSessionId = ownerSessionId;
        }
    }
}
