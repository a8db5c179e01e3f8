/*
 * Tells whether a process with a given name is already running with a given command line. It scans
 * every local process and reads the command line either through the CDN.OptimaTools COM object or
 * through a WMI query on Win32_Process. A process whose details raise a Win32Exception is skipped,
 * and the scan goes on. GetCommandLinesParsed reuses the WMI read and splits the result into
 * arguments with a quote-aware splitter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Management;

namespace Optima.Common.Logic.ExternalApp
{
    using log4net;

    [Localizable(false)]
    public class ProcessHelper
    {
        public bool TheSameProcessIsActiveA(string processName, string args)
        {
            var log = LogManager.GetLogger(typeof (ProcessHelper));

            log.Info("TheSameProcessIsActiveA: " + processName + " | " + args);

            // Sprawdzamy czy zarejestrowany jest: CDN.OptimaTools (potrzebny dla dllex).
            bool feat = (Type.GetTypeFromProgID("CDN.OptimaTools") != null);
            if (feat == false)
            {
                return false;
            }

            dynamic util = null;
            try
            {
                // The COM object is created once and reused for every matching process. If
                // creation throws, the error is logged and the method reports no match.
                util = Activator.CreateInstance(Type.GetTypeFromProgID("CDN.OptimaTools"));

            }
            catch (Exception exception)
            {
                log.Error(exception);
                return false;
            }

            foreach (Process oPr in Process.GetProcesses())
            {
                log.Info(oPr.ProcessName);
                // ProcessName carries no .exe suffix and string.Equals is ordinal and
                // case-sensitive, so processName must be given without the suffix and in matching
                // case.
                if (processName.Equals(oPr.ProcessName))
                {
                    try
                    {
                        // Unlike TheSameProcessIsActive, this comparison is exact, with no
                        // trimming on either side.
                        if (((string)util.GetCommandLine(oPr.Id)).Equals(args))
                        {
                            return true;
                        }
                    }
                        // AccessDenied przychodzi m.in. wtedy jak pobieram sobie super z os X.
                    catch (System.ComponentModel.Win32Exception)
                    {
                    }
                }
            }
            return false;
        }

        public bool TheSameProcessIsActive(string processName, string args)
        {
            foreach (Process oPr in Process.GetProcesses())
            {
                if (processName.Equals(oPr.ProcessName))
                {
                    try
                    {
                        // Both sides are trimmed, so leading or trailing spaces in the read
                        // command line or in args do not prevent a match.
                        if (GetCommandLine(oPr).Trim().Equals(args.Trim()))
                        {
                            return true;
                        }
                    }
                        // AccessDenied przychodzi m.in. wtedy jak pobieram sobie super z os X.
                    catch (System.ComponentModel.Win32Exception)
                    {
                    }
                }
            }
            return false;
        }

        private static string GetCommandLine(Process process)
        {
            var commandLine = "";
            using (var searcher =
                new ManagementObjectSearcher($"SELECT CommandLine FROM Win32_Process WHERE ProcessId = {process.Id}"))
            {
                commandLine = "";
                // The rows returned are concatenated. A null CommandLine value adds nothing, so
                // the result stays empty when nothing could be read.
                foreach (var @object in searcher.Get())
                {
                    if (@object != null)
                        commandLine += @object["CommandLine"];
                }
            }

            return commandLine;
        }

        public static string[] GetCommandLinesParsed(Process process)
        {
            return SplitCommandLine(GetCommandLine(process));
        }

        /// <summary>
        /// Splits on single spaces outside quotes. A double quote toggles quoting and is dropped,
        /// and closing a quote always adds the argument, even an empty one. Example: a "b c" d
        /// gives a, b c and d, while x"y z" gives xy z, because an opening quote does not flush the
        /// text before it. Tabs are not separators, backslash escapes are not handled, and after an
        /// unclosed quote the rest of the line becomes one argument.
        /// </summary>
        private static string[] SplitCommandLine(string commandLine)
        {
            List<string> parameters = new List<string>();
            bool inQuote = false;
            string currentArgument = "";

            for (int index = 0; index < commandLine.Length; index++)
            {
                if (commandLine.Substring(index, 1) == "\"")
                {
                    if (inQuote)
                    {
                        parameters.Add(currentArgument);
                        currentArgument = "";
                        inQuote = false;
                    }
                    else
                    {
                        inQuote = true;
                    }

                    continue;
                }

                if (commandLine.Substring(index, 1) == "".PadRight(1))
                {
                    if (inQuote)
                    {
                        currentArgument += commandLine.Substring(index, 1);
                    }
                    else if (currentArgument.Length > 0)
                    {
                        parameters.Add(currentArgument);
                        currentArgument = "";
                    }

                    continue;
                }
                else
                {
                    currentArgument += commandLine.Substring(index, 1);
                }
            }

            // Adds the last argument when the line does not end in a space or a closing quote.
            if (currentArgument.Length > 0)
            {
                parameters.Add(currentArgument);
            }

            return parameters.ToArray();
        }
    }
}
