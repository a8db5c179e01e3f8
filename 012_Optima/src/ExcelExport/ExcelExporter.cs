/*
 * Writes DataTables to .xlsx workbooks, one worksheet per table. Each public Save method builds an
 * XLWorkbook, adds a sheet per table and saves it to the given path. Each sheet is filled by
 * ExportTableToWorksheet, which first classifies every column as Decimal or String from a random
 * sample of up to five rows, then writes a header row and the data, and finally styles the columns
 * from that same classification. Decimal columns hold numbers with a two-decimal format, other
 * values are written as left-aligned text, and columns whose names contain an identifier token
 * always stay text.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace ExcelExport
{
    internal class ExcelExporter
    {
        /// <summary>
        /// Runs type detection again for each column on its own and styles the whole worksheet
        /// column to match; worksheet columns are 1-based, hence col + 1.
        /// </summary>
        private static void FormatColumns(IXLWorksheet worksheet, DataTable table)
        {
            for (int col = 0; col < table.Columns.Count; col++)
            {
                var columnType = DetermineColumnDataType(table, col);
                var column = worksheet.Column(col + 1);

                switch (columnType)
                {
                    case ColDT.Integer:
                        column.Style.NumberFormat.Format = "#,##0";
                        column.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                        break;

                    case ColDT.Decimal:
                        column.Style.NumberFormat.Format = "#,##0.00";
                        column.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                        break;

                    case ColDT.Date:
                        column.Style.NumberFormat.Format = "dd.mm.yyyy";
                        column.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        break;

                    case ColDT.DateTime:
                        column.Style.NumberFormat.Format = "dd.mm.yyyy hh:mm:ss";
                        column.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        break;

                    default: // String
                        column.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                        break;
                }
            }
        }

        /// <summary>
        /// Column kinds the styling switches handle; DetermineColumnDataType only ever yields
        /// String or Decimal.
        /// </summary>
        private enum ColDT
        {
            String,
            Integer,
            Decimal,
            Date,
            DateTime
        }

        /// <summary>
        /// Default number of rows sampled per column when detecting its type.
        /// </summary>
        const int _reperkusjaCountToCheckType = 5;
        /// <summary>
        /// An empty table, an identifier-named column or a sample with no non-blank value gives
        /// String. Otherwise the column is Decimal only when every non-blank sampled value passes
        /// DecimalSzczegol. Example: a sample "12.50", "", "3.10" judges two values and gives
        /// Decimal, while "12.50", "7" gives String because "7" has no dot.
        /// </summary>
        private static ColDT DetermineColumnDataType(DataTable table, int columnIndex, int takeCount = _reperkusjaCountToCheckType)
        {
            if (table.Rows.Count == 0) return ColDT.String;

            var columnName = table.Columns[columnIndex].ColumnName;
            // Unikamy konwersji kolumn numerycznych typu KSeF, NIP, PESEL, REGON itp.
            if (IsIdentifierColumn(columnName)) return ColDT.String;
            // Ordering by a fresh random key shuffles the rows, so the sample is not tied to the
            // top of the table and may differ between calls.
            System.Random rng = new System.Random();
            int sampleSize = Math.Min(takeCount, table.Rows.Count);

            // Blanks are dropped after Take, so fewer than sampleSize values may be judged.
            // Invariant Convert.ToString renders numbers with a dot to match DecimalSzczegol, and
            // DBNull becomes an empty string that is filtered out.
            var sampleValues = table.Rows.Cast<DataRow>()
                .OrderBy(x => rng.Next())
                .Take(sampleSize)
                .Select(row => Convert.ToString(row[columnIndex], CultureInfo.InvariantCulture)?.Trim())
                .Where(value => !string.IsNullOrEmpty(value))
                .ToList();
            if (!sampleValues.Any()) return ColDT.String;

            // Sprawdź typy danych
            if (sampleValues.All(s => DecimalSzczegol(s))) return ColDT.Decimal;
            else return ColDT.String;
        }

        /// <summary>
        /// Accepts a value only if it contains a dot, parses as an invariant-culture number
        /// (thousands commas and a sign are allowed) and has no leading zero in a multi-digit
        /// integer part. Examples: "1,234.50" passes, "1250" fails for lack of a dot and "1.2.3"
        /// fails to parse.
        /// </summary>
        static bool DecimalSzczegol(string s)
        {

            if (!s.Contains("."))
            {
                return false;
            }
            bool res = decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out _);
            if (!res)
            {
                return false;
            }
            // Takes the text before the first dot with any leading minus removed, so "-05.1" gives
            // "05" and is rejected, while "-0.5" gives "0" and is kept.
            var integerPart = s.Split(new[] { '.' })[0].TrimStart(new[] { '-' });
            if (integerPart.Length > 1 && integerPart[0] == '0')
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Case-insensitive substring match, so names such as "NIP_Kontrahenta" or "nrKsef" match;
        /// a null or empty name never does.
        /// </summary>
        static bool IsIdentifierColumn(string columnName)
        {
            if (string.IsNullOrEmpty(columnName)) return false;
            string name = columnName.ToUpperInvariant();
            string[] identifiers = new[] { "KSEF", "NIP", "REGON", "PESEL" };
            foreach (var ident in identifiers)
            {
                if (name.Contains(ident)) return true;
            }
            return false;
        }

        /// <summary>
        /// Eksportuje pojedynczą tabelę do Excela z ujednoliconym typowaniem kolumn
        /// </summary>
        private static void ExportTableToWorksheet(IXLWorksheet worksheet, DataTable table)
        {
            // Types are fixed once per column here and reused both for converting cells and for
            // styling, so stored values and number formats agree.
            var columnTypes = new ColDT[table.Columns.Count];

            // Wstępne typowanie kolumn
            for (int col = 0; col < table.Columns.Count; col++)
            {
                columnTypes[col] = DetermineColumnDataType(table, col);
            }

            // Nagłówki
            for (int col = 0; col < table.Columns.Count; col++)
            {
                // Row 1 holds the column names, and data starts at row 2.
                worksheet.Cell(1, col + 1).Value = table.Columns[col].ColumnName;
            }

            // Dane z konwersją według wcześniej ustalonego typu
            for (int row = 0; row < table.Rows.Count; row++)
            {
                for (int col = 0; col < table.Columns.Count; col++)
                {
                    // Decimal columns are stringified with the invariant culture so the parse
                    // below sees a dot; other columns use the current culture. Null and DBNull
                    // both end up empty.
                    var value = (columnTypes[col] == ColDT.Decimal
                        ? Convert.ToString(table.Rows[row][col], CultureInfo.InvariantCulture)
                        : table.Rows[row][col]?.ToString())?.Trim();
                    var cell = worksheet.Cell(row + 2, col + 1);
                    if (string.IsNullOrEmpty(value))
                    {
                        cell.Value = "";
                    }
                    else if ((columnTypes[col] == ColDT.Decimal && decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal decVal)))
                    {
                        cell.Value = (double)decVal; // Excel lepiej radzi sobie z double
                    }
                    else
                    {
                        cell.Value = value;
                    }
                }
            }

            // Formatowanie kolumn Excel bazując na wykrytym typie
            FormatColumnsWithTypes(worksheet, columnTypes, table.Rows.Count + 1);
        }

        /// <summary>
        /// Nakłada formatowanie Excelowe na podstawie wykrytych typów kolumn
        /// </summary>
        private static void FormatColumnsWithTypes(IXLWorksheet worksheet, ColDT[] columnTypes, int rowCount)
        {
            // Styles apply to whole columns including the header cell, so a Decimal column's
            // header is right-aligned too.
            for (int col = 0; col < columnTypes.Length; col++)
            {
                var column = worksheet.Column(col + 1);

                switch (columnTypes[col])
                {
                    case ColDT.Integer:
                        column.Style.NumberFormat.Format = "#,##0";
                        column.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                        break;

                    case ColDT.Decimal:
                        column.Style.NumberFormat.Format = "#,##0.00";
                        column.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                        break;

                    case ColDT.Date:
                        column.Style.NumberFormat.Format = "dd.mm.yyyy";
                        column.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        break;

                    case ColDT.DateTime:
                        column.Style.NumberFormat.Format = "dd.mm.yyyy hh:mm:ss";
                        column.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        break;

                    default: // String
                        column.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                        break;
                }
            }
        }

        /// <summary>
        /// Eksportuje DataTable do Excela z automatycznym typowaniem kolumn
        /// </summary>
        public static void SaveTableToXlsx(string sheetName, DataTable table, string filePath)
        {
            // sheetName is used as given, and the using block disposes the workbook after it is
            // saved.
            using (var workbook = new XLWorkbook())
            {
                var worksheet = workbook.Worksheets.Add(sheetName);
                ExportTableToWorksheet(worksheet, table);
                workbook.SaveAs(filePath);
            }
        }

        /// <summary>
        /// Eksportuje słownik nazwa->DataTable do Excela (każda tabela w osobnym arkuszu)
        /// </summary>
        public static void SaveTablesToXlsx(Dictionary<string, DataTable> tablesByName, string filePath)
        {
            // Sheets are added in the dictionary's enumeration order and named by its keys; the
            // file is written once, after every table is exported.
            using (var workbook = new XLWorkbook())
            {
                foreach (var kvp in tablesByName)
                {
                    var worksheet = workbook.Worksheets.Add(kvp.Key);
                    ExportTableToWorksheet(worksheet, kvp.Value);
                }
                workbook.SaveAs(filePath);
            }
        }

        /// <summary>Eksport DataSet do ExcelXlsx</summary>
        public static void SaveTableCollectionToXlsx(DataTableCollection tables, string filePath)
        {
            using (var workbook = new XLWorkbook())
            {
                // Each table becomes a sheet named by its TableName, in collection order.
                foreach (DataTable table in tables)
                {
                    var worksheet = workbook.Worksheets.Add(table.TableName);
                    ExportTableToWorksheet(worksheet, table);
                }
                workbook.SaveAs(filePath);
            }
        }

        /// <summary> Eksport DataSet do ExcelXlsx</summary>
        public static void SaveDataSetToXlsx(DataSet dataSet, string filePath)
        {
            SaveTableCollectionToXlsx(dataSet.Tables, filePath);
        }
    }
}
