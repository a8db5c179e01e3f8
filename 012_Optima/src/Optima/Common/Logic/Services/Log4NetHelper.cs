using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using Optima.Common.Helpers;
using Optima.Common.log4netExtensions;
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
    namespace Optima.Common.Logic.Services
    {
        /// <summary>
        /// Klasa bedaca wrapperem na log4net
        /// </summary>
    [ComVisible(true)]
    [ProgId("CDN.Log4NetHelper")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CE75740E-3B19-4F50-A53C-FC15A42776C3")]
    [ComDefaultInterface(typeof(ILog4NetHelper))]
        public class Log4NetHelper : ILog4NetHelper
        {
        // wyrazenie regularne szukajace tresci pomiedzy znakami %...% (bez znakow procenta)
        // i znakiem rownosci, np. %Nazwa=%=Wartosc%
        private static readonly Regex regexForRemoveLicenseInformation = new Regex(@"(?<Parameter>%(?<ParameterName>[^%]+)%=(?<ParameterValue>([^%]|%(?![^%]+%=))+))+", RegexOptions.Compiled);

        /// <summary>
        /// Every instance shares the logger named after Log4NetHelper, so all COM callers write
        /// under one logger name.
        /// </summary>
        private readonly ILog log;

        /// <summary>
        /// Inicjalizuje logger - do inicjalizacji używany jest obiekt <see cref="log4net.ILog"/>, który inicjalizowany jest <c>log4net.LogManager.GetLogger(typeof(Log4NetHelper))</c>
        /// </summary>
        public Log4NetHelper()
        {
            log = log4net.LogManager.GetLogger(typeof(Log4NetHelper));
        }

            /// <summary>
            /// Loguje informacje na poziomie Info
            /// </summary>
            /// <param name="message"></param>
        public void Info(string message)
        {
            // Null or empty messages are dropped silently, so the Regex never sees a null input.
            if (message.IsNullOrEmpty())
                return;
            // Every %Name%=Value run is removed, and the value extends until the next %Name%=
            // begins. Example: "Start %LIC%=ABC%x rest" becomes "Start ". Only Info strips this;
            // Debug and Error log text unchanged.
            message = regexForRemoveLicenseInformation.Replace(message, "");
            log.Info(message);
        }

        /// <summary>
        /// Loguje informacje na poziomie Debug lub wyższym, jeżeli stopień logowania jest Debug albo wyższy
        /// </summary>
        /// <param name="message"></param>
        public void Debug(string message)
        {
            // The message is not built or formatted unless debug is enabled.
            if (log.IsDebugEnabled)
            log.Debug(message);
        }

        /// <summary>
            /// Loguje komunikat o błędzie
            /// </summary>
            /// <param name="message"></param>
        public void Error(string message)
        {
            log.Error(message);
        }

        /// <summary>
            /// Loguje komunikat o błędzie
            /// </summary>
            /// <param name="message"></param>
            /// <param name="ex"></param>
        public void Error(string message, Exception ex)
        {
            log.Error(message, ex);
        }

        /// <summary>
            /// Przypiecie FileAppendera do Root-a umozliwia analize logu podrzednych loggerow w locie.
        /// </summary>
            /// <param name="appender"></param>
        public void AttachAppender(FileAppender appender)
        {
            if (appender == null)
                return;
            try
            {
                // The cast assumes the default repository is a log4net Hierarchy; any other
                // repository type throws InvalidCastException, which is caught below.
                log4net.Repository.Hierarchy.Logger root = ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root;
                if (root != null)
                    root.AddAppender(appender);
            }
            catch (Exception ex)
            {
                // Attach failures are logged and swallowed, so callers cannot tell that the
                // appender was never attached.
                log.ErrorSpec("Error creating data log appender " + appender.Name, ex);
            }
        }

        /// <summary>
            /// Zdejmuje FileAppendera z Root-a
        /// </summary>
            /// <param name="appender"></param>
        public void DetachAppender(FileAppender appender)
        {
            if (appender == null)
                return;
            // No try/catch here, unlike AttachAppender, so a failing cast or removal reaches the
            // caller.
            log4net.Repository.Hierarchy.Logger root = ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root;
            if (root != null)
                root.RemoveAppender(appender);
        }

        /// <summary>
            /// Tworzy nowy appender
            /// </summary>
            /// <param name="appenderName">Nazwa appender-a. Uwaga - musi być unikalna, w przeciwnym wypadku bieżący appender zostanie zastąpiony przez nowy o tej samej nazwie</param>
            /// <param name="fileName"></param>
            /// <returns></returns>
        public static log4net.Appender.RollingFileAppender CreateAppender(String appenderName, string fileName)
        {
            PatternLayout layout = new PatternLayout()   
            {
                Header = "Session Start" + Environment.NewLine
                , Footer = "Session End" + Environment.NewLine
                , ConversionPattern = "%date %-5level %logger - %message%newline%exception%newline"
            };
            // The layout must be activated before the appender uses it, or the ConversionPattern
            // has no effect.
            layout.ActivateOptions();
            RollingFileAppender appender = new RollingFileAppender()
            {
                Layout = layout
                , AppendToFile = true
                , File = fileName
                , Name = appenderName
                , MaxSizeRollBackups = 5
                , MaxFileSize = 1000000
            };
            // Opens the file; the appender is returned ready to use but is attached only after a
            // call to AttachAppender.
            appender.ActivateOptions();
            return appender;
        }
    }
}
