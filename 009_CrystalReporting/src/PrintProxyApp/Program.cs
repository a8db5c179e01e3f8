/*
 * Starts the pipe host from the command line. It configures logging, parses the pipe name and an
 * optional owner pid, and runs PipeServer's accept loop on the main thread. When an owner pid is
 * given, a ParentWatchdog calls WakeAcceptLoop once that process is gone, which ends the loop.
 * Retained files are cleaned up after the loop however it ends. The exit code is 0 for a normal
 * stop, 1 for an unhandled exception and 2 for bad arguments.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using GenRapCleanup;
using log4net;
using log4net.Config;
using PipeHost;
using ProcessWatch;

namespace PrintProxyApp
{
    /// <summary>
    /// Entry point. Logging is configured from an embedded log4net configuration;
    /// usage errors are written to the console.
    /// </summary>
    internal static class Program
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Program));

        [STAThread]
        private static int Main(string[] args)
        {
            // Pin the console code page to 1250 before anything else touches the console.
            try { Console.InputEncoding  = Encoding.GetEncoding(1250); } catch { }
            try { Console.OutputEncoding = Encoding.GetEncoding(1250); } catch { }

            // Runs before argument parsing so the startup and fatal messages below can be logged;
            // if it fails, execution continues without the embedded configuration.
            ConfigureLogging();

            try
            {
                if (!TryParseArgs(args, out string pipeName, out int ownerPid))
                {
                    Console.Error.WriteLine("usage: RalnoVio --pipe <name> [--owner-pid <pid>]");
                    Console.Error.WriteLine("  --owner-pid: optional; when set the helper exits if that process dies.");
                    Console.Error.WriteLine("               Omit it (or pass 0) to keep the helper alive across debug sessions.");
                    return 2;
                }

                log.InfoFormat("----- OptimaPrintProxy starting (pid={0}, pipe='{1}', owner-pid={2}) -----",
                    Process.GetCurrentProcess().Id, pipeName,
                    ownerPid > 0 ? ownerPid.ToString() : "<none>");

                PipeServer host = new PipeServer(pipeName);

                ParentWatchdog watchdog = null;
                // Zero, negative and unparseable pids all end up in the else branch, because
                // TryParseArgs leaves 0 on a parse failure and only positive values start the
                // watchdog.
                if (ownerPid > 0)
                {
                    // The callback runs on the watchdog thread, which is why WakeAcceptLoop works
                    // through a volatile flag and a self-connect.
                    watchdog = new ParentWatchdog(ownerPid, host.WakeAcceptLoop);
                    watchdog.Start();
                }
                else
                {
                    log.Info("no --owner-pid supplied; watchdog disabled (standalone/debug mode)");
                }

                try
                {
                    // Blocks the main thread until stop is set and a connection wakes the loop.
                    host.RunAcceptLoop();
                    host.WaitForStop(TimeSpan.FromSeconds(5));
                }
                finally
                {
                    // Stop only sets a flag; the watchdog thread is a background thread and does
                    // not delay exit.
                    watchdog?.Stop();
                    // Runs even when the accept loop throws, before control reaches the catch
                    // below.
                    RetainedFileCleanup.DeleteRetainedFiles();
                }

                log.Info("exiting normally");
                return 0;
            }
            catch (Exception ex)
            {
                log.Fatal("unhandled exception in Main", ex);
                return 1;
            }
        }

        private static void ConfigureLogging()
        {
            try
            {
                Assembly asm = typeof(Program).Assembly;
                using (Stream s = asm.GetManifestResourceStream(
                    "Optima.PrintProxy.Host.Resources.OptimaPrintProxy.log4net.config.xml"))
                {
                    // A missing resource leaves logging unconfigured without raising an error.
                    if (s == null) return;
                    XmlDocument xml = new XmlDocument();
                    xml.Load(s);
                    if (xml.DocumentElement != null)
                        XmlConfigurator.Configure(xml.DocumentElement);
                }
            }
            catch { /* logging failure must not break startup */ }
        }

        private static bool TryParseArgs(string[] args, out string pipeName, out int ownerPid)
        {
            pipeName = null;
            ownerPid = 0;
            if (args == null) return false;
            // Stops one short of the end because each flag consumes the next argument, so a flag
            // given last is ignored, and a repeated flag keeps its last value. Example: "--pipe p
            // --owner-pid abc" gives pipeName "p" and ownerPid 0, because TryParse writes 0 on
            // failure.
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (string.Equals(args[i], "--pipe",      StringComparison.OrdinalIgnoreCase)) pipeName = args[i + 1];
                else if (string.Equals(args[i], "--owner-pid", StringComparison.OrdinalIgnoreCase)) int.TryParse(args[i + 1], out ownerPid);
            }
            return !string.IsNullOrEmpty(pipeName);
        }
    }
}
