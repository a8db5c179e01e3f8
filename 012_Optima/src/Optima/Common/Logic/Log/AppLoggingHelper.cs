/*
 * Sets up log4net from an XML configuration read from a resource in a subclass-chosen assembly, or
 * from log4net.config beside that assembly, and then logs any unhandled exception at Fatal level
 * before calling the finalize action passed to the constructor. Subclasses supply the assembly and
 * the resource path, and may override LogEnvironmentInfo to add details to the fatal report. Init
 * must run first, because it both creates the logger and subscribes the handler that uses it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using log4net.Config;
using Optima.Common.Helpers;
using System.Xml.Linq;

namespace Optima.Common.Logic.Log
{
    public abstract class AppLoggingHelper
    {
        protected AppLoggingHelper(Action finalizeApp)
        {
            this.finalizeApp = finalizeApp;
        }

        /// <summary>
        /// Configuration comes first because OnUnhandledException writes through log, which
        /// IniConfig assigns; calling Init twice subscribes the handler twice.
        /// </summary>
        public void Init(string logFileName)
        {
            IniConfig(logFileName);
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        protected abstract Assembly ExecutingAssembly { get; }
        protected abstract string ConfigLogXmlResourcePath { get; }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var exception = e.ExceptionObject as Exception;
            if (exception != null)
                log.Fatal("Fatalny błąd, działanie aplikacji zostanie zakończone.", exception);
            else
                log.FatalFormat("Fatalny błąd, działanie aplikacji zostanie zakończone. {0}", e.ExceptionObject);

            // Environment details are written only when the failing thread is a foreground thread.
            if (!Thread.CurrentThread.IsBackground)
                LogEnvironmentInfo();

            finalizeApp();
        }

        protected virtual void LogEnvironmentInfo()
        {
            log.Fatal(string.Empty);
        }

        private void IniConfig(string logFileName)
        {
            var configLogXml = GetConfigXml(logFileName);
            XmlConfigurator.Configure(configLogXml);
            log = log4net.LogManager.GetLogger(typeof(AppLoggingHelper));
        }

        private log4net.ILog log;
        private readonly Action finalizeApp;

        /// <summary>
        /// When the resource is missing, the null stream makes XDocument.Load throw, so control
        /// falls to the file fallback; a failure there is not caught and leaves this method. Null
        /// is returned when no document was loaded, or when passing logFileName through
        /// ChangeAtrValue or converting the document fails.
        /// </summary>
        private System.Xml.XmlElement GetConfigXml(string logFileName)
        {
            XDocument xDocument = null;
            var executingAssembly = ExecutingAssembly;
            try
            {
                xDocument = XDocument.Load(
                    OpenResourceStream(executingAssembly));
            }
            catch
            {
                var directory = Path.GetDirectoryName(executingAssembly.Location);
                if (directory != null)
                {
                    xDocument = XDocument.Load(
                        Path.Combine(directory, "log4net.config"));
                }
            }
            if (xDocument == null)
                return null;
            try
            {
                xDocument.ChangeAtrValue("log4net/appender/file", logFileName);
                return xDocument.ToXmlDocument().DocumentElement;
            }
            catch {
            }
            return null;
        }

        private Stream OpenResourceStream(Assembly executingAssembly)
        {
            if (executingAssembly == null)
                return null;
            return executingAssembly.GetManifestResourceStream(ConfigLogXmlResourcePath);
        }
    }
}
