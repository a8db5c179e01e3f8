using System.Runtime.CompilerServices;
using log4net;

namespace Optima.Common.View.WinForms.Analizy
{
    /// <summary>
    /// Trace of entry into a method (DodanieWstawkiAnalizyView's constructors call Logger.Log()); the class was declared
    /// nowhere. Writes the caller's file and member at debug level through log4net.
    /// </summary>
    internal static class Logger
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Logger));

        public static void Log([CallerFilePath] string file = "", [CallerMemberName] string member = "")
        {
            if (log.IsDebugEnabled)
                log.Debug(System.IO.Path.GetFileNameWithoutExtension(file) + "." + member);
        }
    }
}
