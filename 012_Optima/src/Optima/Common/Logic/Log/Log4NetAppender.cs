/*
 * Attaches a log4net file appender for as long as the object lives, and detaches and closes it on
 * Dispose; a second Dispose does nothing because the field is cleared.
 */
using System;
using System.IO;
using Optima.Common.Helpers;
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Log
{
    public class Log4NetAppender : IDisposable
    {
        public void Attach(string appenderName, string fileName = "")
        {
            // Attach("Import") writes to Import.log in the Logs folder under the user's
            // application data, while Attach("Import", "run1") keeps the appender name but writes
            // to run1.log.
            var logName = fileName.IsNullOrEmpty() ? appenderName : fileName;
            var location = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    string.Format("Fabrikam/Opt!ma/Logs/{0}.log", logName));
            appender = Log4NetHelper.CreateAppender(appenderName, location);
            var log4NetHelper = new Log4NetHelper();
            log4NetHelper.AttachAppender(appender);
        }

        public void Dispose()
        {
            if (appender != null)
            {
                var log4NetHelper = new Log4NetHelper();
                log4NetHelper.DetachAppender(appender);
                appender.Close();
                appender = null;
            }
        }

        private log4net.Appender.FileAppender appender;
    }
}
