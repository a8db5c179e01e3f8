/*
 * Serializable messages for a Crystal Reports job sent over the pipe: an init request carries the
 * .rpt bytes and database credentials, an introspect request names a bitmask of report facts to
 * return, a SQL request replaces the query, and an execute request carries parameter and formula
 * values, device settings and the settings for one chosen action. Every response pairs Success
 * with an Error text. Enums travel as their numbers, so a member's value, explicit or by position,
 * must match on both ends.
 */
using System;
using System.Collections.Generic;

namespace Optima.PrintProxy.Contracts
{
    // ─── CR — Init ─────────────────────────────────────────────────────────
    [Serializable]
    public sealed class CrystalCredentials
    {
        public string Server;
        public string Database;
        public bool IntegratedSecurity;
        public string User;
        /// <summary>DPAPI-CurrentUser encrypted UTF-16 password.</summary>
        public byte[] EncryptedPassword;
    }

    [Serializable]
    public sealed class CrystalInitRequest
    {
        /// <summary>
        /// Has no initializer, so an unset Engine is Crystal, the enum's zero value.
        /// </summary>
        public PrintEngine Engine;
        /// <summary>Entire .rpt file content.</summary>
        public byte[] RptBytes;
        public CrystalCredentials Credentials;
    }

    [Serializable]
    public sealed class CrystalInitResponse
    {
        public bool Success;
        public string Error;
    }

    // ─── CR — Introspect ───────────────────────────────────────────────────

    [Serializable]
    public sealed class CrystalIntrospectRequest
    {
        public CrystalIntrospectKind Kind;
        public Dictionary<string, ParameterValue> ParameterValues;
        public Dictionary<string, FormulaValue> FormulaValues;
    }

    /// <summary>One declared report parameter (prompt).</summary>
    [Serializable]
    public sealed class ParameterDef
    {
        /// <summary>Display name.</summary>
        public string Name;
        /// <summary>Internal report name.</summary>
        public string ReportName;
        public string Prompt;
        public CrystalFieldValueType ValueType;
        public bool IsDefaultValueSet;
        /// <summary>
        /// Its runtime type must be one the binder in NamedPipesStream admits, such as a primitive,
        /// string or DateTime, or ReadData throws.
        /// </summary>
        public object DefaultValue;
    }

    /// <summary>One formula field.</summary>
    [Serializable]
    public sealed class FormulaFieldDef
    {
        public string Name;
        public CrystalFieldValueType ValueType;
    }

    [Serializable]
    public sealed class CrystalIntrospectResponse
    {
        public bool Success;
        public string Error;
        public ParameterDef[] Parameters;
        public FormulaFieldDef[] FormulaFields;
        public bool? PaperOrientationIsLandscape;
        public string SqlQueryString;
        public string[] DatabaseFieldNames;
    }

    // ─── CR — SQL query string ─────────────────────────────────────────────

    [Serializable]
    public sealed class CrystalSetSqlRequest
    {
        public string SqlQueryString;
    }

    [Serializable]
    public sealed class CrystalSetSqlResponse
    {
        public bool Success;
        public string Error;
    }

    // ─── CR — Execute (Device + Action) ────────────────────────────────────

    [Serializable]
    public sealed class ParameterValue
    {
        /// <summary>
        /// Says which value field is meaningful; the rest keep their defaults, and Null uses none.
        /// A value of 2.5 is Kind = Number with NumberValue = 2.5.
        /// </summary>
        public ValueKind Kind;
        public string StringValue;     // for ValueKind.String
        public bool BooleanValue;      // for ValueKind.Boolean
        public double NumberValue;     // for ValueKind.Number
        public DateTime DateTimeValue; // for ValueKind.DateTime
        /// <summary>SDK type of the target report parameter.</summary>
        public CrystalFieldValueType TargetType;

        /// <summary>
        /// Null is 0, so a new ParameterValue starts as Null.
        /// </summary>
        public enum ValueKind { Null, String, Boolean, Number, DateTime }
    }

    /// <summary>A textual Crystal formula, keyed by formula-field name.</summary>
    [Serializable]
    public sealed class FormulaValue
    {
        public string Text;
    }

    [Serializable]
    public sealed class CrystalPrintSettings
    {
        public string PrinterName;
        public int Copies;
        public bool Collate;
        /// <summary>
        /// Nullable ints keep "not given" apart from every real value, 0 included.
        /// </summary>
        public int? FromPage;
        public int? ToPage;
        public int? PaperSize;
        public int? PaperSource;
        public int? Duplex;
    }

    [Serializable]
    public sealed class CrystalDeviceSettings
    {
        public string PrinterName;
        public string PrinterDriver;
        public string PrinterPort;
        public bool? Landscape;
        /// <summary>Twips (1/1440 inch).</summary>
        public int? LeftMarginTwips;
        /// <summary>
        /// All four margins use twips: a half-inch margin is 720 and 1 cm is about 567.
        /// </summary>
        public int? TopMarginTwips;
        public int? RightMarginTwips;
        public int? BottomMarginTwips;
        /// <summary>
        /// Typed enums here, whereas CrystalPrintSettings carries duplex and paper source as plain
        /// ints.
        /// </summary>
        public CrystalPrinterDuplex? Duplex;
        public CrystalPaperSource? PaperSource;
    }

    [Serializable]
    public sealed class CrystalExportSettings
    {
        public CrystalExportFormat Format;
        public string DiskFileName;
    }

    [Serializable]
    public sealed class CrystalSaveAsSettings
    {
        public string DiskFileName;
    }

    [Serializable]
    public sealed class CrystalExecuteRequest
    {
        /// <summary>
        /// Picks which of Print, Export or SaveAs applies; Print is 0, so an unset Action means
        /// print.
        /// </summary>
        public CrystalActionKind Action;
        public Dictionary<string, ParameterValue> ParameterValues;
        /// <summary>Keyed by formula-field name.</summary>
        public Dictionary<string, FormulaValue> FormulaValues;
        public CrystalDeviceSettings Device;
        public CrystalPrintSettings Print;
        public CrystalExportSettings Export;
        public CrystalSaveAsSettings SaveAs;
    }

    [Serializable]
    public sealed class CrystalExecuteResponse
    {
        public bool Success;
        public string Error;
        public string OutputFilePath;
    }

    public enum PrintEngine { Crystal, GenRap }

    public enum CrystalActionKind { Print, Export, SaveAs }

    /// <summary>
    /// No explicit numbers: members run from Pdf = 0 to Xml = 12 in declared order, so inserting or
    /// reordering entries shifts every later value.
    /// </summary>
    public enum CrystalExportFormat
    {
        Pdf,
        PdfWithPassword,
        Html,
        Excel,
        ExcelDataOnly,
        WordForWindows,
        CrystalReport,
        RichText,
        EditableRichText,
        PdfDefaultValues,
        PdfArchive,
        Txt,
        Xml,
    }

    public enum CrystalPrinterDuplex { Default, Simplex, Vertical, Horizontal }

    /// <summary>
    /// Numbering skips 12 and 13, so those raw values cast to no named member.
    /// </summary>
    public enum CrystalPaperSource
    {
        Upper = 1,
        Lower = 2,
        Middle = 3,
        Manual = 4,
        Envelope = 5,
        EnvManual = 6,
        Auto = 7,
        Tractor = 8,
        SmallFmt = 9,
        LargeFmt = 10,
        LargeCapacity = 11,
        Cassette = 14,
        FormSource = 15,
    }

    /// <summary>SDK CrFieldValueType codes.</summary>
    public enum CrystalFieldValueType
    {
        Int8s = 1,
        Int8u = 2,
        Int16s = 3,
        Int16u = 4,
        Int32s = 5,
        Int32u = 6,
        Number = 7,
        Currency = 8,
        Boolean = 9,
        Date = 10,
        Time = 11,
        String = 12,
        TransientMemo = 13,
        PersistentMemo = 14,
        Blob = 15,
        DateTime = 16,
        Bitmap = 17,
        Icon = 18,
        Picture = 19,
        Ole = 20,
        Chart = 21,
        Unknown = 22,
    }

    /// <summary>
    /// Powers of two combine by OR: ParameterDefinitions | SqlQueryString is 9 and asks for both;
    /// None (0) asks for nothing.
    /// </summary>
    [Flags]
    public enum CrystalIntrospectKind
    {
        None = 0,
        ParameterDefinitions = 1,
        FormulaFieldNames = 2,
        PaperOrientation = 4,
        SqlQueryString = 8,
        DatabaseFieldNames = 16,
    }
}
