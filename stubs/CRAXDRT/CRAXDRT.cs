// Stands in for the Crystal Reports RDC runtime (CRAXDRT COM interop). A plain engine: it opens a
// report file without reading its layout (no tables, sections, parameters or formulas), keeps the
// settings it is given, prints nowhere, exports by writing the file it is asked for and saves the
// report file under a new name. Only the members the print proxy calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace CRAXDRT
{
    public enum CRPaperOrientation { crDefaultPaperOrientation = 0, crLandscape = 2 }
    public enum CRPrinterDuplexType { }
    public enum CRPaperSource { }
    public enum CRReportFileFormat { }
    public enum CRFieldValueType { }
    public enum CRExportFormatType { crEFTPortableDocFormat = 31, crEFTExcel97 = 36 }
    public enum CRExportDestinationType { crEDTDiskFile = 1 }

    public class Application
    {
        public Report OpenReport(string filePathName, object openMethod)
        {
            if (!File.Exists(filePathName)) throw new FileNotFoundException("Report file not found.", filePathName);
            // The returned report has empty tables, sections, parameters and formulas in this
            // stub, unlike Crystal Reports, which fills them from the report file.
            return new Report(filePathName);
        }

        public void LogOnServer(string dllName, string server, string database, string user, string password) { }

        public void SetMatchLogOnInfo(bool match) { }
    }

    public class ApplicationClass : Application { }

    public class Report
    {
        private readonly string _path;

        internal Report(string path) { _path = path; }

        public Database Database { get; } = new Database();
        public List<Section> Sections { get; } = new List<Section>();
        public List<ParameterFieldDefinition> ParameterFields { get; } = new List<ParameterFieldDefinition>();
        public List<FormulaFieldDefinition> FormulaFields { get; } = new List<FormulaFieldDefinition>();
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public string SQLQueryString { get; set; } = string.Empty;
        public CRPaperOrientation PaperOrientation { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int TopMargin { get; set; }
        public int BottomMargin { get; set; }
        public CRPrinterDuplexType PrinterDuplex { get; set; }
        public CRPaperSource PaperSource { get; set; }

        public void DiscardSavedData() { }

        public void SelectPrinter(string driverName, string printerName, string portName) { }

        /// <summary>
        /// Nothing is printed here, unlike Crystal Reports, which sends the report to the selected
        /// printer.
        /// </summary>
        public void PrintOut(object promptUser, object numberOfCopy, object collated, object startPageN, object stopPageN) { }

        /// <summary>
        /// Writes one line of text instead of a rendered PDF or Excel file, and accepts only a
        /// disk-file destination, unlike Crystal Reports.
        /// </summary>
        public void Export(object promptUser)
        {
            if (ExportOptions.DestinationType != CRExportDestinationType.crEDTDiskFile || string.IsNullOrEmpty(ExportOptions.DiskFileName))
                throw new InvalidOperationException("Export needs a disk file destination.");
            File.WriteAllText(ExportOptions.DiskFileName,
                "Report " + Path.GetFileName(_path) + " exported as " + ExportOptions.FormatType + " (CRAXDRT stand-in: no renderer)" + Environment.NewLine);
        }

        public void SaveAs(string filePath, CRReportFileFormat fileFormat)
        {
            // Copies the opened file as it is, ignoring fileFormat and any settings made since
            // opening, unlike Crystal Reports, which saves the changed report.
            File.Copy(_path, filePath, true);
        }
    }

    public class ExportOptions
    {
        public CRExportFormatType FormatType { get; set; }
        public CRExportDestinationType DestinationType { get; set; }
        public string DiskFileName { get; set; }
    }

    public class Database
    {
        public DatabaseTables Tables { get; } = new DatabaseTables();

        public void LogOnServer(string dllName, string server, string database, string user, string password) { }
    }

    /// <summary>A COM collection, indexed from 1.</summary>
    public class ComCollection<T> : IEnumerable
    {
        protected readonly List<T> Items = new List<T>();
        public int Count => Items.Count;
        public T this[int index] => Items[index - 1];
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class DatabaseTables : ComCollection<DatabaseTable> { }

    public class DatabaseTable
    {
        public string DllName { get; set; }
        public string ConnectBufferString { get; set; }
        public string Location { get; set; }
        public ComCollection<string> Qualifiers { get; } = new ComCollection<string>();
        public List<DatabaseFieldDefinition> Fields { get; } = new List<DatabaseFieldDefinition>();

        public void SetTableLocation(string location, string subLocation, object connectBufferString)
        {
            Location = location;
            ConnectBufferString = Convert.ToString(connectBufferString);
        }
    }

    public class DatabaseFieldDefinition
    {
        public string DatabaseFieldName { get; set; }
    }

    public class Section
    {
        public ComCollection<object> ReportObjects { get; } = new ComCollection<object>();
    }

    public class SubreportObject
    {
        public Report OpenSubreport() => throw new NotSupportedException("The CRAXDRT stand-in reads no subreports.");
    }

    public class ParameterFieldDefinition
    {
        public string ParameterFieldName { get; set; }
        public string ReportName { get; set; }
        public string Prompt { get; set; }
        public CRFieldValueType ValueType { get; set; }
        public bool IsDefaultValueSet { get; set; }
        public object DefaultValue { get; set; }

        public void ClearCurrentValueAndRange() { }

        public void AddCurrentValue(object currentValue) { }
    }

    public class FormulaFieldDefinition
    {
        public string FormulaFieldName { get; set; }
        public CRFieldValueType ValueType { get; set; }
        public string Text { get; set; }
    }
}
