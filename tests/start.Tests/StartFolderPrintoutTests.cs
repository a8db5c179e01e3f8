/*
 * Runs a print-proxy PDF export inside a separate AppDomain whose base directory and configuration
 * file are those of the start program's output folder. Assembly loading and settings therefore
 * resolve as they would beside the start exe. StartFolderExport derives from MarshalByRefObject,
 * so the test calls it through a proxy across the domain boundary. Run returns either the output
 * path or the error text, so a failure shows up in the Equal assertion. The output file is checked
 * and deleted only after the domain is unloaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Optima.Common.Logic.Wydruki;
using Optima.PrintProxy.Contracts;
using Xunit;

namespace Start.Tests
{
    public class StartFolderPrintoutTests
    {
        /// <summary>
        /// A printout export run with the start's own output folder as the program's folder (README: start/bin/Debug/net48,
        /// or $OPTIMA_OUT/OptimaStart/bin/Debug/net48) reaches the print proxy PrintProxyHost starts from beside the exe.
        /// </summary>
        [Fact]
        public void PrintoutExportFromTheStartsFolderReachesThePrintProxy()
        {
            var testBin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Four parents up from the test's net48 folder is the folder holding the test project;
            // for X/proj/bin/Debug/net48 this gives X/start/bin/Debug/net48, or OptimaStart when
            // OPTIMA_OUT is set, reusing the test's configuration and framework folder names.
            string startBin = Path.Combine(testBin.Parent.Parent.Parent.Parent.FullName,
                string.IsNullOrEmpty(Environment.GetEnvironmentVariable("OPTIMA_OUT")) ? "start" : "OptimaStart", "bin", testBin.Parent.Name, testBin.Name);
            // A fresh GUID name keeps runs from finding or clobbering an earlier file.
            string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            AppDomain start = AppDomain.CreateDomain("start", null, new AppDomainSetup
            {
                ApplicationBase = startBin,
                ConfigurationFile = Path.Combine(startBin, "OptimaStart.exe.config")
            });
            try
            {
                // The type is loaded from the test assembly's own path, since the start folder's
                // probing path need not contain it.
                var export = (StartFolderExport)start.CreateInstanceFromAndUnwrap(typeof(StartFolderExport).Assembly.Location, typeof(StartFolderExport).FullName);
                Assert.Equal(target, export.Run(target));
            }
            finally
            {
                // Unloading in finally releases the domain even when the assertion throws.
                AppDomain.Unload(start);
            }
            Assert.True(new FileInfo(target).Length > 0);
            File.Delete(target);
        }
    }

    /// <summary>The ERP's side of a Crystal export (PrintProxyHost and its session), run in the start's folder.</summary>
    public class StartFolderExport : MarshalByRefObject
    {
        public string Run(string target)
        {
            using (PrintProxySession session = PrintProxyHost.BeginSession())
            {
                // Init takes fixed report bytes and credentials; on failure its error text is
                // returned in place of a path.
                CrystalInitResponse init = session.Init(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, new CrystalCredentials { Server = "localhost", Database = "CDN_Firma" });
                if (!init.Success)
                    return init.Error;
                CrystalExecuteResponse export = session.Execute(new CrystalExecuteRequest
                {
                    Action = CrystalActionKind.Export,
                    Export = new CrystalExportSettings { Format = CrystalExportFormat.Pdf, DiskFileName = target },
                    ParameterValues = new Dictionary<string, ParameterValue>(),
                    FormulaValues = new Dictionary<string, FormulaValue>()
                });
                return export.Success ? export.OutputFilePath : export.Error;
            }
        }
    }
}
