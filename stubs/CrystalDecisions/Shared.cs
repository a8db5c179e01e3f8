// Stands in for CrystalDecisions.Shared of the Crystal Reports .NET engine: connection data, enums and print options
// the printout executor sets.
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        NoFormat = 0,
        CrystalReport = 1,
        RichText = 2,
        WordForWindows = 3,
        Excel = 4,
        PortableDocFormat = 5,
        HTML32 = 6,
        HTML40 = 7,
        ExcelRecord = 8,
        EditableRTF = 9,
        Text = 10
    }

    public enum PaperOrientation
    {
        DefaultPaperOrientation = 0,
        Portrait = 1,
        Landscape = 2
    }

    public enum SortDirection
    {
        DescendingOrder = 0,
        AscendingOrder = 1
    }

    public enum ParameterValueKind
    {
        NumberParameter = 0,
        CurrencyParameter = 1,
        BooleanParameter = 2,
        DateParameter = 3,
        StringParameter = 4,
        DateTimeParameter = 5,
        TimeParameter = 6
    }

    public enum FieldValueType
    {
        Int8sField = 0,
        NumberField = 6,
        CurrencyField = 7,
        BooleanField = 8,
        DateField = 9,
        TimeField = 10,
        StringField = 11,
        DateTimeField = 15,
        UnknownField = 255
    }

    /// <summary>An attribute of a connection (name, value).</summary>
    public class NameValuePair2
    {
        public NameValuePair2(object name, object value)
        {
            Name = name;
            Value = value;
        }

        public object Name { get; set; }

        public object Value { get; set; }
    }

    public class DbConnectionAttributes
    {
        private readonly List<NameValuePair2> m_Collection = new List<NameValuePair2>();

        public List<NameValuePair2> Collection
        {
            get { return m_Collection; }
        }
    }

    public class ConnectionInfo
    {
        public ConnectionInfo()
        {
            ServerName = string.Empty;
            DatabaseName = string.Empty;
            UserID = string.Empty;
            Password = string.Empty;
            Attributes = new DbConnectionAttributes();
        }

        public string ServerName { get; set; }

        public string DatabaseName { get; set; }

        public string UserID { get; set; }

        public string Password { get; set; }

        public bool IntegratedSecurity { get; set; }

        public DbConnectionAttributes Attributes { get; set; }
    }

    public class TableLogOnInfo
    {
        public TableLogOnInfo()
        {
            ConnectionInfo = new ConnectionInfo();
        }

        public ConnectionInfo ConnectionInfo { get; set; }
    }

    /// <summary>Page margins in twips.</summary>
    public struct PageMargins
    {
        public int leftMargin;
        public int topMargin;
        public int rightMargin;
        public int bottomMargin;
    }

    /// <summary>One discrete value of a report parameter, as the engine holds it in a ParameterValues list.</summary>
    public class ParameterDiscreteValue
    {
        public object Value { get; set; }
    }

    /// <summary>The values given to a report parameter.</summary>
    public class ParameterValues : List<object>
    {
        public void AddValue(object value)
        {
            // The value is stored as given; the engine's AddValue wraps it in a discrete parameter
            // value, so items read back here are the raw objects, not ParameterDiscreteValue
            // instances.
            Add(value);
        }
    }
}
