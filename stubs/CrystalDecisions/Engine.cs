// Stands in for CrystalDecisions.CrystalReports.Engine of the Crystal Reports .NET engine: the report document and its
// definition objects as the printout executor reads and sets them. No engine is present, so Load, Refresh, printing and
// exporting fail with a message saying so.
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class FieldDefinition
    {
        public string Name { get; set; }

        public FieldValueType ValueType { get; set; }
    }

    public class DatabaseFieldDefinition : FieldDefinition
    {
    }

    public class FormulaFieldDefinition : FieldDefinition
    {
        public string Text { get; set; }
    }

    public class SortField
    {
        public FieldDefinition Field { get; set; }

        public SortDirection SortDirection { get; set; }
    }

    public class SortFields : List<SortField>
    {
    }

    public class FormulaFieldDefinitions : List<FormulaFieldDefinition>
    {
    }

    public class DatabaseFieldDefinitions : List<DatabaseFieldDefinition>
    {
    }

    public class DataDefinition
    {
        public DataDefinition()
        {
            SortFields = new SortFields();
            FormulaFields = new FormulaFieldDefinitions();
        }

        public SortFields SortFields { get; private set; }

        public FormulaFieldDefinitions FormulaFields { get; private set; }
    }

    public class Table : IDisposable
    {
        public Table()
        {
            LogOnInfo = new TableLogOnInfo();
            Fields = new DatabaseFieldDefinitions();
        }

        public string Name { get; set; }

        public TableLogOnInfo LogOnInfo { get; private set; }

        public DatabaseFieldDefinitions Fields { get; private set; }

        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
        {
            LogOnInfo = logOnInfo;
        }

        public void Dispose()
        {
        }
    }

    public class Tables : List<Table>
    {
    }

    public class Database : IDisposable
    {
        public Database()
        {
            Tables = new Tables();
        }

        public Tables Tables { get; private set; }

        public void Dispose()
        {
            Tables.Clear();
        }
    }

    public class ParameterField
    {
        public ParameterField()
        {
            ReportName = string.Empty;
            DefaultValues = new ParameterValues();
            CurrentValues = new ParameterValues();
        }

        public string Name { get; set; }

        public string PromptText { get; set; }

        /// <summary>Empty for a parameter of the main report, the subreport's name otherwise.</summary>
        public string ReportName { get; set; }

        public ParameterValueKind ParameterValueType { get; set; }

        public ParameterValues DefaultValues { get; private set; }

        public ParameterValues CurrentValues { get; private set; }
    }

    public class ParameterFields : List<ParameterField>
    {
    }

    public class ReportObject
    {
        public string Name { get; set; }
    }

    public class ReportObjects : List<ReportObject>
    {
    }

    public class ReportDefinition
    {
        public ReportDefinition()
        {
            ReportObjects = new ReportObjects();
        }

        public ReportObjects ReportObjects { get; private set; }
    }

    public class PrintOptions
    {
        public PrintOptions()
        {
            PrinterName = string.Empty;
        }

        public PaperOrientation PaperOrientation { get; set; }

        public string PrinterName { get; set; }

        public Duplex PrinterDuplex { get; set; }

        public PageMargins PageMargins { get; private set; }

        public void ApplyPageMargins(PageMargins margins)
        {
            PageMargins = margins;
        }
    }

    public class ReportDocument : IDisposable
    {
        private const string NoEngine = "The Crystal Reports .NET engine is not present in this build.";

        public ReportDocument()
        {
            Database = new Database();
            DataDefinition = new DataDefinition();
            ParameterFields = new ParameterFields();
            ReportDefinition = new ReportDefinition();
            PrintOptions = new PrintOptions();
            RecordSelectionFormula = string.Empty;
        }

        public string FileName { get; set; }

        public string RecordSelectionFormula { get; set; }

        /// <summary>
        /// No code in this stub sets this, so it is always false; the engine reports whether the
        /// loaded report holds saved data.
        /// </summary>
        public bool HasSavedData { get; private set; }

        public Database Database { get; private set; }

        public DataDefinition DataDefinition { get; private set; }

        public ParameterFields ParameterFields { get; private set; }

        public ReportDefinition ReportDefinition { get; private set; }

        public PrintOptions PrintOptions { get; private set; }

        private string m_User;
        private string m_Server;
        private string m_DatabaseName;

        /// <summary>Logon data for every table of the report (the password is not kept).</summary>
        public void SetDatabaseLogon(string user, string password, string server, string database)
        {
            // Unlike the engine, which applies this logon to the connection of every table, this
            // stub only keeps user, server and database name in private fields, and the password
            // is dropped; Database.Tables and their LogOnInfo are left as they were.
            m_User = user;
            m_Server = server;
            m_DatabaseName = database;
        }

        public void Load(string fileName)
        {
            // FileName is set before the throw, so it keeps the path after the failed call; the
            // engine would load the report file here and fill the tables, parameters and
            // definitions, but in this stub they stay empty.
            FileName = fileName;
            throw new NotSupportedException(NoEngine);
        }

        public void Refresh()
        {
            throw new NotSupportedException(NoEngine);
        }

        public void PrintToPrinter(int copies, bool collated, int startPage, int endPage)
        {
            throw new NotSupportedException(NoEngine);
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            throw new NotSupportedException(NoEngine);
        }

        public void Close()
        {
            // Only FileName is cleared; the engine releases the loaded report, while this stub
            // leaves the tables, parameters and options as they were.
            FileName = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
