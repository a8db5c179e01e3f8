/*
 * Locates log files through log4net's configured file appenders and opens the log directory or
 * file with UriStarter. Buffered appenders are flushed first so that recent entries are written
 * out before the file is opened.
 */
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Helpers;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using UriStarter = Optima.Common.UriStarter;

namespace Optima.Common.log4netExtensions
{
    public static class LogManagerExtensions
    {
        public static string GetLogsDirectory()
        {
            Flush();
            // Only appenders attached to the root logger are searched and the first FileAppender
            // wins; with none, the directory is an empty string.
            var fileAppender = GetFileAppenders().FirstOrDefault();
            if (fileAppender != null)
            {
                return System.IO.Path.GetDirectoryName(fileAppender.File);
            }
            return string.Empty;
        }

        private static IEnumerable<FileAppender> GetFileAppenders()
        {
            return ((Hierarchy)LogManager.GetRepository()).Root.Appenders.OfType<FileAppender>();
        }

        public static void OpenLogFilesDirectory()
        {
            var path = GetLogsDirectory();
            // An empty path means no file appender was found, so nothing is opened.
            if (!string.IsNullOrEmpty(path))
            {
                new UriStarter(new MockThreadInvoker()).Start(UriStarter.GetPathUri(path));
            }
        }

        public static void OpenDebugLogFile()
        {
            Flush();

            var fileAppender = GetFileAppenders().FirstOrDefault();
            if (fileAppender != null)
            {
                new UriStarter(new MockThreadInvoker()).Start(UriStarter.GetPathUri(fileAppender.File));
            }
        }

        private static void Flush()
        {
            // Flushes every buffering appender in the repository, not only the root ones.
            LogManager.GetRepository().GetAppenders()
                .OfType<BufferingAppenderSkeleton>()
                .ForEach(a => a.Flush());
        }
    }
}
