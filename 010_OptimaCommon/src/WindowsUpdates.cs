/*
 * Reads the Windows Update history through the WUApiLib COM interop and keeps only installations
 * that succeeded, fully or with errors, ordered by title. GetWindowsUpdatesString formats them as
 * one "title : date" line each. A failure while querying is logged and gives an empty result
 * instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Interop.WUApiLib;
using Optima.Common.Helpers;
using Optima.Common.log4netExtensions;
using log4net;

namespace Optima.Common
{
    public static class WindowsUpdates
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(WindowsUpdates));

        public static IEnumerable<IUpdateHistoryEntry> GetWindowsUpdates()
        {
            try
            {
                var session = new UpdateSessionClass();
                var updateSearcher = session.CreateUpdateSearcher();

                var historyCount = updateSearcher.GetTotalHistoryCount();

                // An empty history returns early, so QueryHistory is never called with a count of
                // zero.
                if (historyCount == 0)
                    return new IUpdateHistoryEntry[0];

                var updateHistory = updateSearcher.QueryHistory(0, historyCount).Cast<IUpdateHistoryEntry>().OrderBy(h => h.Title);
                // OrderBy and Where run lazily, so this filter runs when the caller enumerates,
                // after the try block has already returned; that is why WasSuccessfullyInstalled
                // catches its own exceptions and treats an unreadable entry as not installed.
                return updateHistory.Where(a => WasSuccessfullyInstalled(a));
            }
            catch (Exception e)
            {
                log.ErrorSpec("Nie udało się pobrać Windows Update", e);
                return new IUpdateHistoryEntry[0];
            }

        }

        private static bool WasSuccessfullyInstalled(IUpdateHistoryEntry a)
        {
            try
            {
                return a.Operation == UpdateOperation.uoInstallation
                    && (a.ResultCode == OperationResultCode.orcSucceeded || a.ResultCode == OperationResultCode.orcSucceededWithErrors);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string GetWindowsUpdatesString()
        {
            var sb = new StringBuilder();

            GetWindowsUpdates().ForEach(u => sb.AppendFormat("{0} : {1}{2}", u.Title, u.Date, Environment.NewLine));

            return sb.ToString();
        }
    }
}
