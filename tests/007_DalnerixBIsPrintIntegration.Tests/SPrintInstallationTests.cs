using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Dalnerix.BI.sPrint.Integration;
using Dalnerix.BI.sPrint.Integration.Models;
using Xunit;

namespace Dalnerix.BI.sPrint.Integration.Tests
{
    /// <summary>The integration assembly the proxy loads: this test assembly, copied into the version folder.</summary>
    public class FakeIntegrationPrinter : ISPrintDocumentPrinter
    {
        private readonly string _reportId;

        public FakeIntegrationPrinter(SPrintInstallation installation, ClientInfo clientInfo, string reportId, string userId, byte[] encryptedReport,
            ILogger logger, Options options, Dictionary<string, object> customData)
        {
            _reportId = reportId;
        }

        public string GetSqlQuery() => "SELECT * FROM " + _reportId;
        public IEnumerable<DocumentParameter> GetParameters() => new DocumentParameter[0];
        public ICollection<DatabaseConnectionInfo> GetConnections() => new List<DatabaseConnectionInfo>();
        public Task<OperationResult> PrintToDevice(PrintingSettings printingSettings, PackageModification packageModification) => throw new NotSupportedException();
        public Task<OperationResult> PrintToFile(PackageModification packageModification, string outFilePath) => throw new NotSupportedException();
    }

    public class SPrintInstallationTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "sprint-" + Guid.NewGuid().ToString("N"));

        public SPrintInstallationTests() => Directory.CreateDirectory(_root);

        public void Dispose() => Directory.Delete(_root, true);

        private SPrintDocumentPrinter Printer(string reportId) =>
            new SPrintDocumentPrinter(new SPrintInstallation(_root), new ClientInfo("test", "Test", "pl-PL"), reportId, "user", new byte[0]);

        [Fact]
        public void LoadsTheIntegrationAssemblyNamedByCurrentVersionJson()
        {
            var versionFolder = Path.Combine(_root, "v1");
            Directory.CreateDirectory(Path.Combine(versionFolder, "integration-dll"));
            File.Copy(typeof(FakeIntegrationPrinter).Assembly.Location, Path.Combine(versionFolder, "integration-dll", "Dalnerix.BI.Sprint.Integration.Test.dll"));
            File.WriteAllText(Path.Combine(_root, "current-version.json"), "{ \"currentVersionPath\":\n \"" + versionFolder.Replace("\\", "\\\\") + "\" }");

            Assert.Equal("SELECT * FROM report1", Printer("report1").GetSqlQuery());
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
            File.WriteAllText(Path.Combine(_root, "current-version.json"), "{}");

            var error = Assert.Throws<FileNotFoundException>(() => Printer("report1").GetSqlQuery());
            Assert.Contains("Could not found compatible version", error.Message);
        }
    }
}
