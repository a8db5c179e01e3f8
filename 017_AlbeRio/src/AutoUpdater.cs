using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;

namespace AlbeRio
{
    /// <summary>
    /// Downloads the update the last check found and hands over to its installer, which waits for
    /// this process to exit, replaces the files and starts the program again.
    /// </summary>
    public static class AutoUpdater
    {
        /// <summary>The update the last check found and the confirm dialog showed.</summary>
        public static UpdateInfoEventArgs UpdateInfo { get; set; }

        /// <summary>The database the installer updates along with the files.</summary>
        public static string DataBaseName { get; set; } = "";

        public static bool DownloadUpdate()
        {
            var update = UpdateInfo;
            if (update == null || string.IsNullOrWhiteSpace(update.DownloadURL))
                return false;
            try
            {
                var installerPath = Path.Combine(Path.GetTempPath(),
                    Path.GetFileName(new Uri(update.DownloadURL).LocalPath));
                using (var client = new WebClient())
                    client.DownloadFile(update.DownloadURL, installerPath);

                var current = Process.GetCurrentProcess();
                var startExePath = Assembly.GetEntryAssembly()?.Location ?? current.MainModule.FileName;
                var arguments = UpdaterProcessArgumentsBuilder.Build(DataBaseName, installerPath,
                    AppDomain.CurrentDomain.BaseDirectory, startExePath, null, false, true, false,
                    current.ProcessName, current.Id, Environment.GetCommandLineArgs());
                Process.Start(new ProcessStartInfo(installerPath, arguments) { UseShellExecute = false });
                return true;
            }
            catch (Exception ex) when (ex is WebException || ex is IOException || ex is Win32Exception || ex is UriFormatException)
            {
                return false;
            }
        }

        /// <summary>Ends this process so the waiting installer can replace its files.</summary>
        public static void Exit() => Environment.Exit(0);
    }
}
