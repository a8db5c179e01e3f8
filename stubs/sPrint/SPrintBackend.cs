// Stands in for the sPrint backend (the report engine behind 007's SPrintDocumentPrinter, SPrintDocumentPreview and
// SPrintDocumentEditor). The sPrint report package format is not known here: a report is read only when it is plain
// XML in the report text the program hands over (Windows-1250): <report><query>SQL</query>
// <parameter name="..." type="String|Int64|Double|Boolean|DateTime">value</parameter></report>; any other report has no
// query and no parameters. Nothing is rendered and no database is read: PrintToFile writes the requested file as a
// short text note (report, format, query, parameters, connection; not a real PDF, DOCX or XLSX), PrintToDevice prints
// nowhere, the preview and the designer open no window and hand back no changed report. Where the program hands the
// backend its licence server (LicenseInfo in the custom data), the backend checks its licence there first: no licence
// server answers here (as the program's key answers, it refuses), so each of these operations is refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Dalnerix.BI.sPrint.Integration;
using Dalnerix.BI.sPrint.Integration.Models;

namespace Dalnerix.BI.Sprint.Integration.Backend
{
    /// <summary>A report as the stand-in reads it: its query and its parameters with their values.</summary>
    internal sealed class Report
    {
        public string Query = string.Empty;
        public List<DocumentParameter> Parameters = new List<DocumentParameter>();

        public static Report Read(byte[] bytes)
        {
            var report = new Report();
            XElement root;
            try
            {
                root = XElement.Parse(Encoding.GetEncoding(1250).GetString(bytes ?? new byte[0]));
            }
            catch (Exception)
            {
                return report;
            }
            report.Query = (string)root.Element("query") ?? string.Empty;
            foreach (XElement p in root.Elements("parameter"))
                report.Parameters.Add(Parameter((string)p.Attribute("name"), (string)p.Attribute("type"), p.Value));
            return report;
        }

        private static DocumentParameter Parameter(string name, string type, string value)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            switch ((ParameterType)Enum.Parse(typeof(ParameterType), type ?? nameof(ParameterType.String), true))
            {
                case ParameterType.Int64: return new IntParameter(name, int.Parse(value, c));
                case ParameterType.Double: return new DoubleParameter(name, double.Parse(value, c));
                case ParameterType.Boolean: return new BoolParameter(name, bool.Parse(value));
                case ParameterType.DateTime: return new DateTimeParameter(name, DateTime.Parse(value, c));
                default: return new StringParameter(name, value);
            }
        }
    }

    /// <summary>The backend's licence check against the licence server the program hands over: it refuses.</summary>
    internal static class Licence
    {
        public static OperationResult Refusal(Dictionary<string, object> customData)
        {
            object info;
            if (customData == null || !customData.TryGetValue(LicenseInfo.CustomDataKey, out info) || !(info is LicenseInfo licence))
                return null;
            return new OperationResult(false, "sPrint: the licence server " + licence.Server + " refused the licence of key " + licence.Key + ".");
        }
    }

    public class DocumentPrinter : ISPrintDocumentPrinter
    {
        private readonly string _reportId;
        private readonly string _userId;
        private readonly Report _report;
        private readonly ILogger _logger;
        private readonly Dictionary<string, object> _customData;

        public DocumentPrinter(SPrintInstallation installation, ClientInfo clientInfo, string reportId, string userId, byte[] encryptedReport,
            ILogger logger, Options options, Dictionary<string, object> customData)
        {
            _reportId = reportId;
            _userId = userId;
            _report = Report.Read(encryptedReport);
            _logger = logger;
            _customData = customData;
        }

        public string GetSqlQuery() => _report.Query;

        public IEnumerable<DocumentParameter> GetParameters() => _report.Parameters;

        public ICollection<DatabaseConnectionInfo> GetConnections() => new List<DatabaseConnectionInfo>();

        public Task<OperationResult> PrintToDevice(PrintingSettings printingSettings, PackageModification packageModification)
        {
            OperationResult refusal = Licence.Refusal(_customData);
            if (refusal != null)
                return Task.FromResult(refusal);
            _logger?.LogInformation("sPrint stand-in: report " + _reportId + " printed nowhere (printer " + printingSettings?.PrinterName + ")");
            return Task.FromResult(new OperationResult(true, null));
        }

        public Task<OperationResult> PrintToFile(PackageModification packageModification, string outFilePath)
        {
            OperationResult refusal = Licence.Refusal(_customData);
            if (refusal != null)
                return Task.FromResult(refusal);
            object format;
            if (_customData == null || !_customData.TryGetValue("FileFormat", out format))
                format = FileFormat.Pdf;
            var note = new StringBuilder();
            note.AppendLine("sPrint stand-in: no report rendered");
            note.AppendLine("Report: " + _reportId + " (user " + _userId + ")");
            note.AppendLine("Format: " + format);
            note.AppendLine("Query: " + packageModification?.Query);
            foreach (DocumentParameter p in packageModification?.Parameters ?? Enumerable.Empty<DocumentParameter>())
                note.AppendLine("Parameter " + p.Name + " (" + p.Type + ") = " + p.ValueToString());
            DatabaseConnectionInfo c = packageModification?.Connection;
            note.AppendLine(c == null ? "Connection: none"
                : "Connection: " + c.ConnectionType + " server " + c.Server + " database " + c.DatabaseName
                  + (c.Credentials == null ? " (Windows account)" : " login " + c.Credentials.Login));
            File.WriteAllText(outFilePath, note.ToString());
            return Task.FromResult(new OperationResult(true, null));
        }
    }

    public class DocumentPreview : ISPrintDocumentPreview
    {
        private readonly Report _report;
        private readonly ILogger _logger;
        private readonly Dictionary<string, object> _customData;

        public DocumentPreview(SPrintInstallation installation, ClientInfo clientInfo, byte[] encryptedReport, ILogger logger, Options options,
            Dictionary<string, object> customData)
        {
            _report = Report.Read(encryptedReport);
            _logger = logger;
            _customData = customData;
        }

        public string GetSqlQuery() => _report.Query;

        public IEnumerable<DocumentParameter> GetParameters() => _report.Parameters;

        public ICollection<DatabaseConnectionInfo> GetConnections() => new List<DatabaseConnectionInfo>();

        public Task<OperationResult> OpenPreviewReport(PackageModification packageModification)
        {
            OperationResult refusal = Licence.Refusal(_customData);
            if (refusal != null)
                return Task.FromResult(refusal);
            _logger?.LogInformation("sPrint stand-in: no preview window");
            return Task.FromResult(new OperationResult(true, null));
        }
    }

    public class DocumentEditor : ISPrintDocumentEditor
    {
        private readonly ILogger _logger;
        private readonly Dictionary<string, object> _customData;

        public DocumentEditor(SPrintInstallation installation, ClientInfo clientInfo, string reportId, string userId, Func<byte[], Task<bool>> reportSaveCallback,
            byte[] encryptedReport, ILogger logger, Options options, Dictionary<string, object> customData)
        {
            _logger = logger;
            _customData = customData;
        }

        public ICollection<DatabaseConnectionInfo> GetConnections() => new List<DatabaseConnectionInfo>();

        public Task<OperationResult> OpenEditorNewReport(DatabaseConnectionInfo databaseConnectionInfo) => NoDesigner();

        public Task<OperationResult> OpenEditorExistingReport(DatabaseConnectionInfo databaseConnectionInfo) => NoDesigner();

        private Task<OperationResult> NoDesigner()
        {
            OperationResult refusal = Licence.Refusal(_customData);
            if (refusal != null)
                return Task.FromResult(refusal);
            _logger?.LogInformation("sPrint stand-in: no designer window, the report is unchanged");
            return Task.FromResult(new OperationResult(true, null));
        }
    }
}
