/*
 * Configures log4net from an XML file, overrides the root level according to FileLogLevel, and
 * then hooks unhandled exceptions so that they are logged at Fatal level before the finalize
 * action passed in runs. The logger is protected so that subclasses overriding LogEnvironmentInfo
 * can write extra details to the fatal report.
 */
using System;
using System.IO;
using System.Threading;
using log4net.Config;
using log4net.Repository.Hierarchy;

namespace Optima.Common.Logic.Log
{
    public class LoggingHelperBase
    {
        public LoggingHelperBase(string fileName, FileLogLevel logLevel, Action finalizeOptima)
        {
            this.finalizeOptima = finalizeOptima;
            XmlConfigurator.Configure(new FileInfo(fileName));
            // None still lets warnings and errors through, Basic adds Info, and Debug logs
            // everything; any other value keeps the level from the file.
            switch (logLevel)
            {
                case FileLogLevel.None:
                    ((Hierarchy)log4net.LogManager.GetRepository()).Root.Level = log4net.Core.Level.Warn;
                    break;
                case FileLogLevel.Basic:
                    ((Hierarchy)log4net.LogManager.GetRepository()).Root.Level = log4net.Core.Level.Info;
                    break;
                case FileLogLevel.Debug:
                    ((Hierarchy)log4net.LogManager.GetRepository()).Root.Level = log4net.Core.Level.Debug;
                    break;
            }
            ((Hierarchy)log4net.LogManager.GetRepository()).RaiseConfigurationChanged(EventArgs.Empty);
            log = log4net.LogManager.GetLogger(typeof(LoggingHelperBase));
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var exception = e.ExceptionObject as Exception;
            if (exception != null)
                log.Fatal("Fatalny błąd, działanie aplikacji zostanie zakończone.", exception);
            else
                log.FatalFormat("Fatalny błąd, działanie aplikacji zostanie zakończone. {0}", e.ExceptionObject);

            if (!Thread.CurrentThread.IsBackground)
                LogEnvironmentInfo();

            finalizeOptima();
        }

        protected virtual void LogEnvironmentInfo()
        {
            log.Fatal(string.Empty);
        }

        protected readonly log4net.ILog log;
        private readonly Action finalizeOptima;
    }
}
