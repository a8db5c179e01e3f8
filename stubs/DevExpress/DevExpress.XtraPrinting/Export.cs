// Stands in for DevExpress.Export and DevExpress.Export.Xl (the streaming spreadsheet writer): sheets, rows, columns and
// cells written in order into a ClosedXML workbook that is saved to the document's stream when the document is disposed.
using System;
using System.Collections.Generic;
using System.IO;
using ClosedXML.Excel;
using DevExpress.Export.Xl;
using DevExpress.Utils;

namespace DevExpress.Export
{
    public delegate void CustomizeCellEventHandler(CustomizeCellEventArgs e);
    /// <summary>A cell a data-aware export is about to write (handlers may change its value and formatting).</summary>
    public class CustomizeCellEventArgs : EventArgs
    {
        public string ColumnFieldName { get; set; }
        public object Value { get; set; }
        public int RowHandle { get; set; }
        public int DataSourceRowIndex { get; set; } = -1;
        public SheetAreaType AreaType { get; set; }
        public XlFormattingObject Formatting { get; set; } = new XlFormattingObject();
        public ISummaryItemEx SummaryItem { get; set; }
        public bool Handled { get; set; }
    }
    public enum SheetAreaType { Header, GroupHeader, DataArea, GroupFooter, TotalFooter }
    public interface ISummaryItemEx
    {
        XlSummary SummaryType { get; }
        string FieldName { get; }
    }
}

namespace DevExpress.Export.Xl
{
    public enum XlDocumentFormat { Xlsx, Xls, Csv }
    public enum XlSummary { Sum = 1, Average, Count, CountA, Max, Min }
    public enum XlHorizontalAlignment { General, Left, Center, Right, Fill, Justify }
    public enum XlVerticalAlignment { Top, Center, Bottom, Justify }

    public class XlFont
    {
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public double Size { get; set; }
        public string Name { get; set; }
        public System.Drawing.Color Color { get; set; }
    }
    public class XlCellFont : XlFont { }

    public class XlCellAlignment
    {
        public XlHorizontalAlignment HorizontalAlignment { get; set; }
        public XlVerticalAlignment VerticalAlignment { get; set; }
        public bool WrapText { get; set; }
        public static XlCellAlignment FromHV(XlHorizontalAlignment h, XlVerticalAlignment v) => new XlCellAlignment { HorizontalAlignment = h, VerticalAlignment = v };
    }

    /// <summary>An Excel number format code.</summary>
    public class XlNumberFormat
    {
        public XlNumberFormat(string code) { FormatCode = code; }
        public string FormatCode { get; }
        public static XlNumberFormat General { get; } = new XlNumberFormat("General");
        public static XlNumberFormat Number { get; } = new XlNumberFormat("0");
        public static XlNumberFormat Number2 { get; } = new XlNumberFormat("0.00");
        public static XlNumberFormat NumberWithThousandSeparator2 { get; } = new XlNumberFormat("#,##0.00");
        public static XlNumberFormat ShortDate { get; } = new XlNumberFormat("yyyy-mm-dd");
        public static XlNumberFormat ShortDateTime { get; } = new XlNumberFormat("yyyy-mm-dd hh:mm");
        public static XlNumberFormat ShortTime { get; } = new XlNumberFormat("hh:mm");
        public static XlNumberFormat Text { get; } = new XlNumberFormat("@");
        public static implicit operator XlNumberFormat(string code) => new XlNumberFormat(code);
    }

    public class XlCellFormatting
    {
        public XlFont Font { get; set; }
        public XlCellAlignment Alignment { get; set; }
        public XlNumberFormat NumberFormat { get; set; }
        public static implicit operator XlCellFormatting(XlNumberFormat format) => format == null ? null : new XlCellFormatting { NumberFormat = format };
        public static implicit operator XlCellFormatting(XlCellAlignment alignment) => alignment == null ? null : new XlCellFormatting { Alignment = alignment };
        public static implicit operator XlCellFormatting(XlFont font) => font == null ? null : new XlCellFormatting { Font = font };
    }

    /// <summary>The formatting a data-aware export gives a cell.</summary>
    public class XlFormattingObject
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public XlCellFont Font { get; set; } = new XlCellFont();
        public XlCellAlignment Alignment { get; set; } = new XlCellAlignment();
        public System.Drawing.Color BackColor { get; set; }
    }

    /// <summary>A cell value: empty, text, number, date or boolean.</summary>
    public struct XlVariantValue : IEquatable<XlVariantValue>
    {
        private readonly object value;
        private XlVariantValue(object value) { this.value = value; }
        public static XlVariantValue Empty => new XlVariantValue(null);
        public bool IsEmpty => value == null;
        public bool IsNumeric => value is double;
        public bool IsText => value is string;
        public bool IsDateTime => value is DateTime;
        public bool IsBoolean => value is bool;
        public double NumericValue => value is double d ? d : 0;
        public string TextValue => value as string ?? string.Empty;
        public DateTime DateTimeValue => value is DateTime d ? d : DateTime.MinValue;
        public bool BooleanValue => value is bool b && b;
        internal object Raw => value;

        public static XlVariantValue FromObject(object obj)
        {
            switch (obj)
            {
                case null: case DBNull _: return Empty;
                case string s: return new XlVariantValue(s);
                case bool b: return new XlVariantValue(b);
                case DateTime d: return new XlVariantValue(d);
                case char c: return new XlVariantValue(c.ToString());
                case Enum e: return new XlVariantValue(e.ToString());
                case IConvertible conv when obj is byte || obj is sbyte || obj is short || obj is ushort || obj is int || obj is uint || obj is long || obj is ulong || obj is float || obj is double || obj is decimal:
                    return new XlVariantValue(conv.ToDouble(System.Globalization.CultureInfo.InvariantCulture));
                default: return new XlVariantValue(obj.ToString());
            }
        }

        public static implicit operator XlVariantValue(string v) => FromObject(v);
        public static implicit operator XlVariantValue(double v) => new XlVariantValue(v);
        public static implicit operator XlVariantValue(int v) => new XlVariantValue((double)v);
        public static implicit operator XlVariantValue(long v) => new XlVariantValue((double)v);
        public static implicit operator XlVariantValue(decimal v) => new XlVariantValue((double)v);
        public static implicit operator XlVariantValue(bool v) => new XlVariantValue(v);
        public static implicit operator XlVariantValue(DateTime v) => new XlVariantValue(v);
        public bool Equals(XlVariantValue other) => Equals(value, other.value);
        public override bool Equals(object obj) => obj is XlVariantValue v && Equals(v);
        public override int GetHashCode() => value?.GetHashCode() ?? 0;
        public static bool operator ==(XlVariantValue a, XlVariantValue b) => a.Equals(b);
        public static bool operator !=(XlVariantValue a, XlVariantValue b) => !a.Equals(b);
        public override string ToString() => Convert.ToString(value) ?? string.Empty;
    }

    public interface IXlExporter { IXlDocument CreateDocument(Stream stream); }
    public interface IXlDocument : IDisposable { IXlSheet CreateSheet(); }
    public interface IXlSheet : IDisposable { string Name { get; set; } IXlColumn CreateColumn(); IXlColumn CreateColumn(int columnIndex); IXlRow CreateRow(); IXlRow CreateRow(int rowIndex); void SkipRows(int count); void BeginGroup(bool collapsed); void EndGroup(); }
    public interface IXlColumn : IDisposable { int WidthInPixels { get; set; } int ColumnIndex { get; } XlCellFormatting Formatting { get; set; } }
    public interface IXlRow : IDisposable { int RowIndex { get; } IXlCell CreateCell(); IXlCell CreateCell(int columnIndex); void SkipCells(int count); }
    public interface IXlCell : IDisposable
    {
        XlVariantValue Value { get; set; }
        XlCellFormatting Formatting { get; set; }
        void ApplyFormatting(XlCellFormatting formatting);
        void ApplyFormatting(XlCellAlignment alignment);
        void ApplyFormatting(XlNumberFormat format);
    }

    public static class XlExport
    {
        public static IXlExporter CreateExporter(XlDocumentFormat format) => new ClosedXmlExporter();
    }

    internal sealed class ClosedXmlExporter : IXlExporter
    {
        public IXlDocument CreateDocument(Stream stream) => new Document(stream);

        private sealed class Document : IXlDocument
        {
            private readonly Stream stream;
            private readonly XLWorkbook book = new XLWorkbook();
            public Document(Stream stream) { this.stream = stream; }
            public IXlSheet CreateSheet() => new Sheet(book.AddWorksheet("Sheet" + (book.Worksheets.Count + 1)));
            public void Dispose()
            {
                if (book.Worksheets.Count == 0) book.AddWorksheet("Sheet1");
                book.SaveAs(stream);
                book.Dispose();
            }
        }

        private sealed class Sheet : IXlSheet
        {
            private readonly IXLWorksheet ws;
            private int rowIndex = -1, columnIndex = -1;
            public Sheet(IXLWorksheet ws) { this.ws = ws; }
            public string Name { get => ws.Name; set => ws.Name = value.Length > 31 ? value.Substring(0, 31) : value; }
            public IXlColumn CreateColumn() => CreateColumn(columnIndex + 1);
            public IXlColumn CreateColumn(int index) { columnIndex = index; return new Column(ws.Column(index + 1), index); }
            public IXlRow CreateRow() => CreateRow(rowIndex + 1);
            public IXlRow CreateRow(int index) { rowIndex = index; return new Row(ws, index); }
            public void SkipRows(int count) => rowIndex += count;

            private readonly Stack<Tuple<int, bool>> groups = new Stack<Tuple<int, bool>>();
            /// <summary>The rows written until EndGroup form an outline group.</summary>
            public void BeginGroup(bool collapsed) => groups.Push(Tuple.Create(rowIndex + 1, collapsed));
            public void EndGroup()
            {
                if (groups.Count == 0) return;
                Tuple<int, bool> g = groups.Pop();
                if (rowIndex >= g.Item1)
                {
                    IXLRows rows = ws.Rows(g.Item1 + 1, rowIndex + 1);
                    rows.Group(g.Item2);
                }
            }
            public void Dispose() { }
        }

        private sealed class Column : IXlColumn
        {
            private readonly IXLColumn column;
            private XlCellFormatting formatting;
            public Column(IXLColumn column, int index) { this.column = column; ColumnIndex = index; }
            public int ColumnIndex { get; }
            public int WidthInPixels { get => (int)(column.Width * 7); set => column.Width = value / 7.0; }
            public XlCellFormatting Formatting { get => formatting; set { formatting = value; Apply(column.Style, value); } }
            public void Dispose() { }
        }

        private sealed class Row : IXlRow
        {
            private readonly IXLWorksheet ws;
            private int cellIndex = -1;
            public Row(IXLWorksheet ws, int index) { this.ws = ws; RowIndex = index; }
            public int RowIndex { get; }
            public IXlCell CreateCell() => CreateCell(cellIndex + 1);
            public IXlCell CreateCell(int index) { cellIndex = index; return new Cell(ws.Cell(RowIndex + 1, index + 1)); }
            public void SkipCells(int count) => cellIndex += count;
            public void Dispose() { }
        }

        private sealed class Cell : IXlCell
        {
            private readonly IXLCell cell;
            private XlVariantValue value;
            private XlCellFormatting formatting;
            public Cell(IXLCell cell) { this.cell = cell; }
            public XlVariantValue Value
            {
                get => value;
                set
                {
                    this.value = value;
                    switch (value.Raw)
                    {
                        case null: cell.Clear(XLClearOptions.Contents); break;
                        case double d: cell.Value = d; break;
                        case DateTime dt: cell.Value = dt; break;
                        case bool b: cell.Value = b; break;
                        default: cell.SetValue(value.ToString()); break;
                    }
                }
            }
            public XlCellFormatting Formatting { get => formatting; set { formatting = value; Apply(cell.Style, value); } }
            public void ApplyFormatting(XlCellFormatting f) => Apply(cell.Style, f);
            public void ApplyFormatting(XlCellAlignment a) => Apply(cell.Style, new XlCellFormatting { Alignment = a });
            public void ApplyFormatting(XlNumberFormat n) => Apply(cell.Style, new XlCellFormatting { NumberFormat = n });
            public void Dispose() { }
        }

        private static void Apply(IXLStyle style, XlCellFormatting f)
        {
            if (f == null) return;
            if (f.NumberFormat != null) style.NumberFormat.Format = f.NumberFormat.FormatCode;
            if (f.Font != null)
            {
                style.Font.Bold = f.Font.Bold;
                style.Font.Italic = f.Font.Italic;
                if (f.Font.Size > 0) style.Font.FontSize = f.Font.Size;
                if (!string.IsNullOrEmpty(f.Font.Name)) style.Font.FontName = f.Font.Name;
            }
            if (f.Alignment != null)
            {
                style.Alignment.Horizontal = f.Alignment.HorizontalAlignment == XlHorizontalAlignment.Right ? XLAlignmentHorizontalValues.Right
                    : f.Alignment.HorizontalAlignment == XlHorizontalAlignment.Center ? XLAlignmentHorizontalValues.Center
                    : f.Alignment.HorizontalAlignment == XlHorizontalAlignment.Left ? XLAlignmentHorizontalValues.Left : XLAlignmentHorizontalValues.General;
                style.Alignment.Vertical = f.Alignment.VerticalAlignment == XlVerticalAlignment.Center ? XLAlignmentVerticalValues.Center
                    : f.Alignment.VerticalAlignment == XlVerticalAlignment.Top ? XLAlignmentVerticalValues.Top : XLAlignmentVerticalValues.Bottom;
                style.Alignment.WrapText = f.Alignment.WrapText;
            }
        }
    }
}
