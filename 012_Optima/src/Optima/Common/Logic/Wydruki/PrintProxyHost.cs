/*
 * Starts and tracks one out-of-process print helper and hands out the named pipe it listens on.
 * EnsureRunning holds a shared lock while it either reuses the live helper or launches a new one.
 * A new helper gets a fresh pipe name and this process's ID on its command line. BeginSession then
 * connects a PrintProxySession to that pipe. The first start also registers exit and unload
 * handlers that stop the helper.
 */
using System;
using System.Diagnostics;
using System.IO;
using Optima.PrintProxy.Contracts;

namespace Optima.Common.Logic.Wydruki
{
public static class PrintProxyHost
{
private static readonly object sync = new object();
private static Process helper;
private static string pipeName;
private static bool processExitHooked;
private static bool domainUnloadHooked;
/// <summary>
/// Read on every BeginSession call, so a change applies only to sessions opened afterwards.
/// </summary>
private static TimeSpan connectTimeout = TimeSpan.FromSeconds(30);

public static TimeSpan ConnectTimeout
{
get { return connectTimeout; }
set { connectTimeout = value; }
}

public static PrintProxySession BeginSession()
{
string pipe = EnsureRunning();
return PrintProxySession.Connect(pipe, ConnectTimeout);
}

public static string EnsureRunning()
{
lock (sync)
{
if (helper == null || helper.HasExited)
{
if (helper != null)
{
try { helper.Dispose(); } catch { }
helper = null;
}

// Each launch gets a new name built from this process ID plus a GUID, so a restarted helper never
// shares a pipe name with an earlier one.
pipeName = "OptimaPrintProxy_" + Process.GetCurrentProcess().Id.ToString()
+ "_" + Guid.NewGuid().ToString("N");

string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DalnerixOptimaPrintProxy.exe");
if (!File.Exists(exe))
throw new FileNotFoundException("OptimaPrintProxy helper executable not found.", exe);

helper = Process.Start(new ProcessStartInfo {
FileName = exe,
Arguments = "--pipe \"" + pipeName + "\" --owner-pid " + Process.GetCurrentProcess().Id.ToString(),
UseShellExecute = false,
CreateNoWindow = true,
WorkingDirectory = Path.GetDirectoryName(exe) ?? string.Empty
});

if (helper == null)
throw new InvalidOperationException("Failed to start " + exe);
}

HookCleanup();
return pipeName;
}
}

private static void HookCleanup()
{
if (processExitHooked)
return;
processExitHooked = true;

AppDomain.CurrentDomain.ProcessExit += delegate(object s, EventArgs a) { KillHelper(); };
AppDomain.CurrentDomain.DomainUnload += delegate(object s, EventArgs a) { KillHelper(); };
}

private static void KillHelper()
{
lock (sync)
{
if (helper == null)
return;
try
{
// Gives the helper up to 2000 ms to exit on its own before killing it. Errors are swallowed so
// shutdown continues, and helper is set to null so the next EnsureRunning starts a new one.
if (!helper.HasExited && !helper.WaitForExit(2000))
helper.Kill();
}
catch { }
try { helper.Dispose(); } catch { }
helper = null;
}
}
}
}
