/*
 * Tests the print proxy as a separate process reached over a named pipe. StartProxy launches the
 * executable found beside the tests, NewPipeName gives each run its own pipe, and Connect joins
 * that pipe as the client. WithProxy ties each proxy to a short-lived owner process and, in a
 * finally block, ends the owner and waits for the proxy to exit. Two tests go instead through
 * PrintProxyHost.BeginSession and PrintProxySession and check the files they export. The last two
 * check the proxy's exit codes when its owner ends and when its arguments are wrong.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using Optima.Common.Logic.Wydruki;
using Optima.PrintProxy.Contracts;
using Xunit;

// The proxy runs as its own process, started and joined the way the ERP's PrintProxyHost and
// PrintProxySession do it.
public class PrintProxyTests
{
    private static Process StartProxy(string arguments)
    {
        // The executable is looked up beside the test assembly, and its folder becomes the working
        // directory, so relative paths the proxy uses resolve against its own folder.
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DalnerixOptimaPrintProxy.exe");
        // Standard error is redirected so that BadArgumentsGiveUsageAndExitCode2 can read the
        // usage text. Without a shell, the returned Process is the proxy itself, which the tests
        // wait on and kill.
        return Process.Start(new ProcessStartInfo
        {
            FileName = exe,
            Arguments = arguments,
            UseShellExecute = false,
            CreateNoWindow = true,
            RedirectStandardError = true,
            WorkingDirectory = Path.GetDirectoryName(exe)
        });
    }

    private static string NewPipeName()
    {
        // The process id plus a dash-free GUID keeps pipe names apart across parallel runs and
        // tests, e.g. OptimaPrintProxy_1234_ followed by 32 hex digits.
        return "OptimaPrintProxy_" + Process.GetCurrentProcess().Id + "_" + Guid.NewGuid().ToString("N");
    }

    private static NamedPipeClientStream Connect(string pipeName)
    {
        var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut);
        // Waits up to 30 seconds for the proxy to create its pipe server. If the proxy never does,
        // Connect throws and the test fails.
        pipe.Connect(30000);
        return pipe;
    }

    // Runs the proxy for one test, owned by a process the test ends afterwards, so that the
    // proxy stops by itself.
    private static void WithProxy(Action<NamedPipesStream, NamedPipeClientStream> client)
    {
        string pipeName = NewPipeName();
        // The owner is a sleep process that ends by itself after 60 seconds, so a proxy left
        // behind by a failed test still stops within about a minute.
        using (Process owner = Process.Start("sleep", "60"))
        using (Process proxy = StartProxy("--pipe \"" + pipeName + "\" --owner-pid " + owner.Id))
        {
            try
            {
                // The pipe is disposed before the finally block runs, so the proxy sees its client
                // leave before the owner is killed.
                using (NamedPipeClientStream pipe = Connect(pipeName))
                    client(new NamedPipesStream(pipe), pipe);
            }
            finally
            {
                // Killing the owner is what makes the proxy exit. The 20 second wait is only a
                // bound: after it the proxy is killed, so the test host never hangs on it.
                owner.Kill();
                owner.WaitForExit();
                if (!proxy.WaitForExit(20000)) proxy.Kill();
            }
        }
    }

    [Fact]
    public void SessionDispatchesEachRequestToItsEngine()
    {
        WithProxy((session, pipe) =>
        {
            // Asking for introspection before any init must give an error text in the response
            // rather than break the session.
            session.SendData(new CrystalIntrospectRequest { Kind = CrystalIntrospectKind.ParameterDefinitions });
            Assert.Equal("Crystal session not initialised.", Assert.IsType<CrystalIntrospectResponse>(session.ReadData()).Error);

            // A string is no request type. The proxy answers with an ErrorResponse whose Detail is
            // the received type's full name, and the session stays usable for the next request.
            session.SendData("not a request");
            Assert.Equal("System.String", Assert.IsType<ErrorResponse>(session.ReadData()).Detail);

            session.SendData(new GenRapInitRequest
            {
                DefinitionBytes = new byte[] { 1, 2, 3 },
                Credentials = new GenRapCredentials { Server = "localhost", Database = "CDN_Firma", IntegratedSecurity = true }
            });
            // A GenRap init succeeds here, and its response names a file that holds exactly the
            // definition bytes that were sent.
            GenRapInitResponse init = Assert.IsType<GenRapInitResponse>(session.ReadData());
            Assert.True(init.Success, init.Error);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(init.ServerBodyFilePath));

            // After the GenRap init, a Crystal init is refused: a session accepts only one init,
            // of either engine.
            session.SendData(new CrystalInitRequest { RptBytes = new byte[] { 1 }, Credentials = new CrystalCredentials() });
            Assert.Equal("Session already initialised.", Assert.IsType<CrystalInitResponse>(session.ReadData()).Error);

            session.SendData(new CloseRequest());
            // After CloseRequest the proxy closes its end of the pipe, so a raw read returns -1
            // for end of stream instead of blocking.
            Assert.Equal(-1, pipe.ReadByte());
        });
    }

    [Fact]
    public void CrystalExportThroughTheErpsHostWritesTheRequestedFile()
    {
        // The file name is unique in the temp folder, so runs don't overwrite each other's output.
        string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
        // the ERP's own side: PrintProxyHost starts the proxy beside it and PrintProxySession talks to it
        using (PrintProxySession session = PrintProxyHost.BeginSession())
        {
            // The password is passed only in the form CredentialProtector.Protect gives it.
            CrystalInitResponse init = session.Init(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, new CrystalCredentials
            {
                Server = "localhost", Database = "CDN_Firma", User = "sa",
                EncryptedPassword = CredentialProtector.Protect("secret")
            });
            Assert.True(init.Success, init.Error);

            // The case-insensitive comparer lets parameter names match whatever their case.
            CrystalExecuteResponse export = session.Execute(new CrystalExecuteRequest
            {
                Action = CrystalActionKind.Export,
                Export = new CrystalExportSettings { Format = CrystalExportFormat.Pdf, DiskFileName = target },
                ParameterValues = new Dictionary<string, ParameterValue>(StringComparer.OrdinalIgnoreCase)
                {
                    ["NRKOPII"] = new ParameterValue { Kind = ParameterValue.ValueKind.Number, NumberValue = 1 }
                },
                FormulaValues = new Dictionary<string, FormulaValue>(StringComparer.OrdinalIgnoreCase)
            });
            Assert.True(export.Success, export.Error);
            // The response must report the exact path it was asked to write.
            Assert.Equal(target, export.OutputFilePath);
        }
        // The check runs after the session is disposed, so the file must outlive the proxy
        // session.
        Assert.True(new FileInfo(target).Length > 0);
        File.Delete(target);
    }

    // The stand-in engine notes the engine format it was given: each format is the engine's own (crEFTText 8,
    // crEFTRichText 4, crEFTEditableRichText 39, crEFTWordForWindows 14, crEFTCrystalReport 1, crEFTHTML40 32, crEFTXML 37).
    [Fact]
    public void CrystalExportAsksTheEngineForTheRequestedFormat()
    {
        var formats = new Dictionary<CrystalExportFormat, int>
        {
            [CrystalExportFormat.Txt] = 8, [CrystalExportFormat.RichText] = 4, [CrystalExportFormat.EditableRichText] = 39,
            [CrystalExportFormat.WordForWindows] = 14, [CrystalExportFormat.CrystalReport] = 1, [CrystalExportFormat.Html] = 32,
            [CrystalExportFormat.Xml] = 37
        };
        // One target file without an extension is reused: each export overwrites it, so each check
        // reads only the latest format.
        string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        using (PrintProxySession session = PrintProxyHost.BeginSession())
        {
            Assert.True(session.Init(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, new CrystalCredentials { Server = "localhost", Database = "CDN_Firma", IntegratedSecurity = true }).Success);
            foreach (var format in formats)
            {
                CrystalExecuteResponse export = session.Execute(new CrystalExecuteRequest
                {
                    Action = CrystalActionKind.Export,
                    Export = new CrystalExportSettings { Format = format.Key, DiskFileName = target },
                    ParameterValues = new Dictionary<string, ParameterValue>(),
                    FormulaValues = new Dictionary<string, FormulaValue>()
                });
                Assert.True(export.Success, export.Error);
                // The spaces on both sides keep one code from matching inside another: " exported
                // as 1 " does not match a note holding " exported as 14 ".
                Assert.Contains(" exported as " + format.Value + " ", File.ReadAllText(target));
            }
        }
        File.Delete(target);
    }

    [Fact]
    public void ProxyStopsWhenItsOwnerEnds()
    {
        // This sets things up as WithProxy does, but the test checks the outcome itself.
        string pipeName = NewPipeName();
        using (Process owner = Process.Start("sleep", "60"))
        using (Process proxy = StartProxy("--pipe \"" + pipeName + "\" --owner-pid " + owner.Id))
        using (Connect(pipeName))
        {
            // The client pipe stays open while the owner ends, so the proxy must stop because its
            // owner is gone, not because its client left.
            owner.Kill();
            owner.WaitForExit();
            bool stopped = proxy.WaitForExit(20000);
            if (!stopped) proxy.Kill();
            Assert.True(stopped);
            // Exit code 0 means that stopping after the owner ends counts as a normal end.
            Assert.Equal(0, proxy.ExitCode);
        }
    }

    [Fact]
    public void BadArgumentsGiveUsageAndExitCode2()
    {
        // The --pipe option is missing, so the proxy only prints its usage and exits with code 2.
        using (Process proxy = StartProxy("--owner-pid 1"))
        {
            // Standard error is read to the end before waiting, so a full error pipe can't block
            // the proxy while the test waits for it.
            string usage = proxy.StandardError.ReadToEnd();
            Assert.True(proxy.WaitForExit(20000));
            Assert.Equal(2, proxy.ExitCode);
            Assert.StartsWith("usage: RalnoVio --pipe <name> [--owner-pid <pid>]", usage);
        }
    }
}
