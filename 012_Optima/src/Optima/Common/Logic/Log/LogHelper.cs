/*
 * Works out where logs go and writes errors to two sinks. LogFolderInProgramData and AppDirectory
 * are recomputed on every access. OptimaLogFolder reads the OptimaAppender file path from the
 * log4net.config next to the entry assembly and falls back to a folder under the user's
 * application data. ChangeFileAppenderLogPath retargets one rolling file appender at run time.
 * LogError sends an error to a log4net logger and, as plain text, to an application log.
 */
using Optima.Common.Helpers;
using Optima.ERP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;

namespace Optima.Common.Logic.Log
{
    [Localizable(false)]
    public class LogHelper
    {
        public static string LogFolderInProgramData =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dalnerix");

        public static string AppDirectory => Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

        public static string OptimaLogFolder
        {
            get
            {
                string path = Path.Combine(AppDirectory, "log4net.config");
                // The XPath selects the value attribute of the file element of the appender named
                // OptimaAppender, so a different appender name in the config leads to the fallback
                // below.
                string text = new XDocumentHelper().GetAttrValue(path, "configuration/log4net/appender[@name='OptimaAppender']/file", "value");
                if (!text.IsNullOrEmpty())
                {
                    // Keeps only the directory part, so a configured "logs\optima.log" gives
                    // "logs".
                    text = Path.GetDirectoryName(text);
                }
                // Tested again after GetDirectoryName, because a bare file name with no folder
                // yields an empty string and must also use the fallback.
                if (text.IsNullOrEmpty())
                {
                    text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ErpResources.DefaultLogFilePath);
                }
                return text;
            }
        }

        /// <summary>
        /// Points the appender named DalnerixOptimaRunnerAppender (matched ignoring case) at a new
        /// file. Does nothing if the repository is not a Hierarchy or no such appender exists.
        /// </summary>
        private void ChangeFileAppenderLogPath(string newLogPath)
        {
            Hierarchy hierarchy = LogManager.GetRepository() as Hierarchy;
            if (hierarchy == null)
            {
                return;
            }
            // The matching appender is cast directly, so an appender with that name that is not a
            // RollingFileAppender throws InvalidCastException rather than being skipped.
            RollingFileAppender rollingFileAppender = (RollingFileAppender)hierarchy.GetAppenders().FirstOrDefault((IAppender appender) => string.Equals(appender.Name, "DalnerixOptimaRunnerAppender", StringComparison.InvariantCultureIgnoreCase));
            if (rollingFileAppender == null)
            {
                return;
            }
            rollingFileAppender.File = newLogPath;
            // log4net applies the changed File property only when ActivateOptions runs; without it
            // the appender keeps writing to the old file.
            rollingFileAppender.ActivateOptions();
        }

        /// <summary>
        /// Either logger may be null and is then skipped. log4net receives message and exception,
        /// the exception alone, or the message alone, depending on which is given. Nothing is
        /// written when the message is empty and ex is null.
        /// </summary>
        public static void LogError(log4net.ILog log4Net, ILog log, string errorMessage, Exception ex = null)
        {
            if (ex != null)
            {
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    if (log4Net != null)
                    {
                        log4Net.Error(errorMessage, ex);
                    }
                }
                else if (log4Net != null)
                {
                    log4Net.Error(ex);
                }
            }
            else if (!string.IsNullOrEmpty(errorMessage) && log4Net != null)
            {
                log4Net.Error(errorMessage);
            }
            // The application log only ever receives the message text; an exception without a
            // message never reaches it.
            if (!string.IsNullOrEmpty(errorMessage) && log != null)
            {
                log.Append(EventType.Error, errorMessage);
            }
        }
    }
}
