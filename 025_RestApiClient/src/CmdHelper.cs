/*
 * Starts a process without a shell or window, waits for it to exit and returns its exit code, or
 * null when no process was started.
 */
using System.Diagnostics;

namespace RestApiClient
{
    internal static class CmdHelper
    {
        public static int? RunProcess(string processName, string arguments)
        {
            var process = Process.Start(new ProcessStartInfo(processName, arguments) { UseShellExecute = false, CreateNoWindow = true });
            process?.WaitForExit();
            return process?.ExitCode;
        }
    }
}
