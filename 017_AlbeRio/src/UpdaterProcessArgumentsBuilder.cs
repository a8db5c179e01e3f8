/*
 * Builds one command-line string for an updater process, wrapping each value in double quotes and
 * joining them with spaces. Four paths always come first. When the caller waits for or requires
 * exit of the current process, Build adds start arguments, a restart flag, and the current process
 * name and id. It then adds the original command line and, if restart is ignored, trailing restart
 * tokens.
 */
using System.Text;

namespace AlbeRio
{
    internal static class UpdaterProcessArgumentsBuilder
    {
        internal const string NoStartArgumentsMarker = "__TALDERIX_NO_START_ARGUMENTS__";
        internal const string RequireCurrentProcessExitMarker = "__TALDERIX_REQUIRE_CURRENT_PROCESS_EXIT__";

        internal static string Build(
            string dataBaseName,
            string installerPath,
            string updatePath,
            string startExePath,
            string startExeArguments,
            bool ignoreRestart,
            bool waitForCurrentProcess,
            bool requireCurrentProcessExit,
            string currentProcessName,
            int currentProcessId,
            string[] commandLineArguments)
        {
            var arguments = new StringBuilder(
                "\"" + dataBaseName + "\" \"" + installerPath + "\" \"" + updatePath + "\" \"" + startExePath + "\"");

            if (waitForCurrentProcess || requireCurrentProcessExit)
            {
                // "0" means restart is ignored and "1" means restart, as this flag is positioned
                // before the process name.
                string startExeArgumentsFlag = ignoreRestart ? "0" : "1";
                string normalizedStartExeArguments = string.IsNullOrWhiteSpace(startExeArguments) ? "0" : startExeArguments;

                if (requireCurrentProcessExit && normalizedStartExeArguments == "0")
                {
                    // Stands in for the "0" placeholder only when exit is required, so no start
                    // arguments reads differently from a literal "0".
                    normalizedStartExeArguments = NoStartArgumentsMarker;
                }

                arguments.Append(
                    string.Format(
                        " \"{0}\" \"{1}\" \"{2}\" \"{3}\"",
                        normalizedStartExeArguments,
                        startExeArgumentsFlag,
                        currentProcessName,
                        currentProcessId));

                if (requireCurrentProcessExit)
                {
                    arguments.Append(
                        " \"" + RequireCurrentProcessExitMarker + "\"");
                }
            }

            AppendOriginalCommandLine(arguments, commandLineArguments);

            if (ignoreRestart)
            {
                // The empty quoted token fills the slot the original command line would occupy, so
                // the trailing "0" keeps the same position either way.
                if (commandLineArguments == null || commandLineArguments.Length <= 1)
                {
                    arguments.Append(" \"\"");
                }

                arguments.Append(" \"0\"");
            }

            return arguments.ToString();
        }

        private static void AppendOriginalCommandLine(StringBuilder arguments, string[] commandLineArguments)
        {
            if (commandLineArguments == null || commandLineArguments.Length <= 1)
            {
                return;
            }

            // Element 0 is skipped and the rest are joined by single spaces into one quoted token,
            // e.g. {"app.exe","-a","b"} appends ` "-a b"`.
            arguments.Append(" \"");
            for (int i = 1; i < commandLineArguments.Length; i++)
            {
                arguments.Append(commandLineArguments[i]);
                arguments.Append(i == commandLineArguments.Length - 1 ? "\"" : " ");
            }
        }
    }
}
