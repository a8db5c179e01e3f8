// Stands in for the GenRap report engine's COM server (genrap.ccw.server.GenRapMainImpl). A plain
// engine: it keeps the connection, definition, filter and print settings it is given, applies no
// security rules, reads no parameters from the definition, prints nowhere, opens no preview or
// designer window and exports by writing the file it is asked for. Only the members the print
// proxy calls.
using System;
using System.IO;

namespace genrap.ccw.server
{
    public class GenRapMainImpl
    {
        public string GenRapVersion => "13.0";
        public string ConnectString { get; set; }
        public string BodyFilePath { get; set; }
        public string StdSchemaFilePath { get; set; }
        public int DebugMode { get; set; }
        public int ReportType { get; set; }
        public string FilterTables { get; set; }
        public string Filter { get; set; } = string.Empty;
        public string SortOrder { get; set; } = string.Empty;
        public string LastError { get; private set; } = string.Empty;
        public string PrintToFilePath { get; set; }
        public int EditMode { get; set; }
        public int EditInProgress => 0;
        public int ViewInProgress => 0;
        public int EditReturnCode => 0;
        public int ReportSaved => 0;
        public string DeviceName { get; set; }
        public int Copies { get; set; }
        public int SortCopies { get; set; }
        public int PrintFromPage { get; set; }
        public int PrintToPage { get; set; }
        public int MarginL { get; set; }
        public int MarginT { get; set; }
        public int Duplex { get; set; }
        public int PaperSource { get; set; }
        public int ParametersCount => 0;

        public void AddContextAttribute(string attribute) { }
        public void AddSecurityAccessibleAttribute(string attribute) { }
        public void AddSecurityForbiddenObject(string name) { }
        public void AddSecurityForbiddenField(string name, string field) { }
        public void AddSecurityObligatoryFilter(string name, string filter) { }
        public void SetMassPrintoutGUID(string guid) { }

        public string GetParameterNameByIndex(int index) => throw new ArgumentOutOfRangeException(nameof(index));
        public string GetParameterTypeByIndex(int index) => throw new ArgumentOutOfRangeException(nameof(index));
        public string GetParameterValueByIndex(int index) => throw new ArgumentOutOfRangeException(nameof(index));
        public void SetParameterValueByName(string name, string value) { }

        public void PrintOut() { LastError = string.Empty; }
        public void View() { LastError = string.Empty; }
        public void Edit() { LastError = string.Empty; }

        public void ExportToPDF(int showDialog)
        {
            LastError = string.Empty;
            if (string.IsNullOrEmpty(PrintToFilePath)) { LastError = "PrintToFilePath is empty."; return; }
            File.WriteAllText(PrintToFilePath,
                "Report " + Path.GetFileName(BodyFilePath) + " exported as PDF (GenRap stand-in: no renderer)" + Environment.NewLine);
        }
    }
}
