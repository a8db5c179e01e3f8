/*
 * Tests how SPrintDocumentPrinter finds an sPrint installation, using a temp root unique to each
 * test. current-version.json names a version folder whose integration-dll folder must hold a
 * compatible backend assembly, and that assembly answers GetSqlQuery from the report bytes. The
 * constructor creates the root folder and Dispose removes it recursively.
 */
using System;
using System.IO;
using System.Text;
using Dalnerix.BI.sPrint.Integration;
using Dalnerix.BI.sPrint.Integration.Models;
using Xunit;

namespace Dalnerix.BI.sPrint.Integration.Tests
{
    public class SPrintInstallationTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "sprint-" + Guid.NewGuid().ToString("N"));

        public SPrintInstallationTests() => Directory.CreateDirectory(_root);

        public void Dispose() => Directory.Delete(_root, true);

        /// <summary>
        /// The default empty report suits the tests that fail before the report is ever read.
        /// </summary>
        private SPrintDocumentPrinter Printer(string reportId, string report = "") =>
            new SPrintDocumentPrinter(new SPrintInstallation(_root), new ClientInfo("test", "Test", "pl-PL"), reportId, "user", Encoding.UTF8.GetBytes(report));

        [Fact]
        public void LoadsTheIntegrationAssemblyNamedByCurrentVersionJson()
        {
            var versionFolder = Path.Combine(_root, "v1");
            Directory.CreateDirectory(Path.Combine(versionFolder, "integration-dll"));
            // the sPrint backend stand-in (stubs/sPrint) as the build lays it out beside the program
            const string backend = "Dalnerix.BI.Sprint.Integration.Backend.dll";
            // Copies the backend assembly shipped in the test output into the version folder.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sPrint", "baseVersion", "integration-dll", backend), Path.Combine(versionFolder, "integration-dll", backend));
            // Backslashes are doubled so that a Windows path stays a valid JSON string.
            File.WriteAllText(Path.Combine(_root, "current-version.json"), "{ \"currentVersionPath\":\n \"" + versionFolder.Replace("\\", "\\\\") + "\" }");

            Assert.Equal("SELECT * FROM report1", Printer("report1", "<report><query>SELECT * FROM report1</query></report>").GetSqlQuery());
        }

        [Fact]
        public void ReportsAMissingInstallation()
        {
            var error = Assert.Throws<FileNotFoundException>(() => Printer("report1").GetSqlQuery());
            Assert.Contains("current-version.json", error.Message);
        }

        [Fact]
        public void ReportsAVersionFolderWithoutACompatibleAssembly()
        {
            Directory.CreateDirectory(Path.Combine(_root, "baseVersion", "integration-dll"));
            // The empty JSON object names no version path, and the only folder present is an empty
            // baseVersion, so no compatible assembly can be found.
            File.WriteAllText(Path.Combine(_root, "current-version.json"), "{}");

            var error = Assert.Throws<FileNotFoundException>(() => Printer("report1").GetSqlQuery());
            Assert.Contains("Could not found compatible version", error.Message);
        }
    }
}
