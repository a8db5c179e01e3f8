/*
 * Checks the statuses the EWOptima export writes back for each queued entry. Each test instance
 * copies the Sample folder that sits beside this source file into its own temporary directory and
 * runs EWOptimaApp.Execute there. It then reads the Eksport rows of gonet.xml and the printouts
 * under wydruki. The rows are checked by their position in the file, and Dispose deletes the
 * directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using EWOptima;
using Xunit;

namespace EWOptima.Tests
{
    /// <summary>Runs the export as Program.Main does, in a copy of Sample/ as the working directory.</summary>
    public class ExportRunTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own directory, named
        /// with a 32-digit hex Guid.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ewoptima-" + Guid.NewGuid().ToString("N"));

        public ExportRunTests()
        {
            // CallerFilePath supplies this file's compile-time path, so Sample is taken from the
            // source tree rather than from the build output.
            string sample = Path.Combine(Path.GetDirectoryName(SourceFile()), "Sample");
            // Only files are enumerated, so an empty folder in Sample is not recreated in the
            // copy.
            foreach (var file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                // Cutting the Sample path and its separator leaves the relative path. For example,
                // Sample/wydruki/a.xml becomes wydruki/a.xml under dir.
                var target = Path.Combine(dir, file.Substring(sample.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        private static string SourceFile([CallerFilePath] string path = null) => path;

        public void Dispose() => Directory.Delete(dir, true);

        private XElement[] RunExport()
        {
            // The current directory is process-wide. Restoring it in finally keeps a failing
            // export from leaving the process inside the temporary folder.
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try { new EWOptimaApp().Execute(); }
            finally { Environment.CurrentDirectory = cwd; }
            return XDocument.Load(Path.Combine(dir, "gonet.xml")).Root.Elements("Eksport").ToArray();
        }

        /// <summary>
        /// A missing element casts to null, so an absent field fails the comparison instead of
        /// throwing.
        /// </summary>
        private static string Field(XElement row, string name) => (string)row.Element(name);

        [Fact]
        public void Export_hands_over_sales_invoices_and_refuses_the_rest()
        {
            var rows = RunExport();

            Assert.Equal("2", Field(rows[0], "Status"));
            var printout = XDocument.Load(Path.Combine(dir, "wydruki", "FS_1_2024.xml")).Root;
            Assert.Equal("12", (string)printout.Attribute("IdWydruku"));
            Assert.Equal("101", (string)printout.Element("TraNag").Element("TrN_TrNID"));

            Assert.Equal("pobieranie możliwe jest tylko dla faktur sprzedażowych!", Field(rows[1], "Statusinfo"));
            Assert.Equal("pobieranie możliwe jest tylko dla faktur (nie dla korekt)!", Field(rows[2], "Statusinfo"));
            Assert.Equal("id faktury w GoNet różni się od id faktury w systemie zewnętrznym!", Field(rows[3], "Statusinfo"));
            Assert.Equal("nie znaleziono dokumentu FS/9/2024 w systemie FK!", Field(rows[4], "Statusinfo"));
            // customer, product and order: export is not possible
            Assert.All(rows.Skip(1).Take(7), r => Assert.Equal("3", Field(r, "Status")));
            // an entry for another target system stays queued
            Assert.Equal("1", Field(rows[8], "Status"));
            // Only the handed-over invoice leaves a printout in wydruki.
            Assert.Single(Directory.GetFiles(Path.Combine(dir, "wydruki"), "*.xml"));
        }

        [Fact]
        public void Invoice_fails_when_the_export_directory_is_missing()
        {
            // With wydruki gone, the first row, which otherwise succeeds, is refused with status
            // 3.
            Directory.Delete(Path.Combine(dir, "wydruki"), true);

            var rows = RunExport();

            Assert.Equal("3", Field(rows[0], "Status"));
            Assert.Equal("katalog \"wydruki\" nie istnieje", Field(rows[0], "Statusinfo"));
        }
    }
}
