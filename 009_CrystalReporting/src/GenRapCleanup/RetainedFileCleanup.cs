using System.Collections.Concurrent;
using System.IO;
using log4net;

namespace GenRapCleanup
{
    internal static class RetainedFileCleanup
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(RetainedFileCleanup));

        /// <summary>
        /// The bag lets sessions add paths from any thread without a lock. Order is not kept.
        /// </summary>
        private static readonly ConcurrentBag<string> HandedOffBodyFiles = new ConcurrentBag<string>();

        /// <summary>
        /// Keep a disposed session's staged .grs path for deletion at shutdown.
        /// Empty paths are ignored.
        /// </summary>
        public static void RetainForCleanup(string path, string sessionTag)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            HandedOffBodyFiles.Add(path);
            // The pending count is a snapshot taken at the moment of logging.
            Log.InfoFormat("[{0}] engine abandoned to GC; .grs retained for shutdown cleanup ({1} pending)", sessionTag, HandedOffBodyFiles.Count);
        }

        /// <summary>
        /// Unconditionally delete every retained .grs on shutdown. Files that cannot be
        /// deleted are skipped.
        /// </summary>
        public static void DeleteRetainedFiles()
        {
            int deleted = 0;
            // Each path is taken out of the bag before deletion is tried, so a path whose deletion
            // fails is not retried.
            while (HandedOffBodyFiles.TryTake(out string path))
            {
                try
                {
                    File.Delete(path);
                    // File.Delete does not throw for a missing file, so such paths are still
                    // counted as deleted.
                    deleted++;
                }
                catch
                {
                    // best effort
                }
            }
            if (deleted > 0)
            {
                Log.InfoFormat("shutdown: deleted {0} retained .grs file(s)", deleted);
            }
        }
    }
}
