/*
 * Reads one worksheet of an .xlsx file and passes each data row to a callback as a dictionary
 * keyed by header text. The constructor fixes the path and sheet number. ForEachRow opens the
 * workbook anew on every call, treats the first used row as headers and each later used row as
 * data. IsValidXlsxFile only checks that the file opens and the sheet can be fetched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.XlsxTools
{
    public class XlsxRowEnumerator
    {
        private readonly string _filePath;
        private readonly int _worksheetIndex;

        public XlsxRowEnumerator(string filePath, int worksheetIndex = 1)
        {
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentNullException(nameof(filePath));
            _filePath = filePath;
            // Sheet numbers are 1-based; zero or negative values fall back to the first sheet.
            _worksheetIndex = worksheetIndex > 0 ? worksheetIndex : 1;
        }

        /// <summary>
        /// Sprawdza, czy plik XLSX jest poprawny i można go otworzyć.
        /// </summary>
        /// <param name="filePath">Ścieżka do pliku XLSX.</param>
        /// <param name="worksheetIndex">Indeks arkusza (domyślnie 1).</param>
        /// <returns>true jeśli plik jest poprawny, false w przeciwnym razie.</returns>
        public static bool IsValidXlsxFile(string filePath, int worksheetIndex = 1)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                return false;

            try
            {
                // Any failure to open the workbook or fetch the sheet is reported as false, not
                // thrown.
                using (var workbook = new XLWorkbook(filePath))
                {
                    var worksheet = workbook.Worksheet(worksheetIndex > 0 ? worksheetIndex : 1);
                    if (worksheet == null)
                        return false;
                    return true;
                     
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Szybki odczyt: każda linia jako słownika kolumn
        /// </summary>
        public void ForEachRow(Action<Dictionary<string, object>> rowAction)
        {
            if (rowAction == null)
                throw new ArgumentNullException(nameof(rowAction));
            // These checks sit outside the try, so their exceptions reach the caller unchanged.
            if (!File.Exists(_filePath))
                throw new FileNotFoundException($"Nie znaleziono pliku XLSX", _filePath);

            try
            {
                using (var workbook = new XLWorkbook(_filePath))
                {
                    var worksheet = workbook.Worksheet(_worksheetIndex);
                    // The used range starts at the first non-empty cell, so headers come from the
                    // first non-empty row even when it is not row 1. An empty sheet calls
                    // rowAction zero times.
                    var rangeUsed = worksheet.RangeUsed();
                    if (rangeUsed == null)
                        return;
                    var rows = rangeUsed.RowsUsed();
                    if (!rows.Any())
                        return;
                    // Odczyt nagłówków
                    var headerRow = rows.First();
                    var headers = new List<string>();
                    foreach (var cell in headerRow.Cells())
                    {
                        headers.Add(cell.GetValue<string>());
                    }

                    foreach (var row in rows.Skip(1))
                    {
                        // Rows shorter than the header list get null for the missing columns. A
                        // repeated header text keeps only the value of its last column.
                        var dict = new Dictionary<string, object>(headers.Count);
                        var cells = row.Cells().ToList();
                        for (int i = 0; i < headers.Count; i++)
                        {
                            string key = headers[i];
                            object value = i < cells.Count ? cells[i].Value : null;
                            dict[key] = value;
                        }
                        rowAction(dict);
                    }
                }
            }
            catch (Exception)
            {
                // Every exception inside the try, including one thrown by rowAction, is replaced
                // by this FormatException, without the original as inner exception.
                throw new FormatException(Properties.Resources.BlednyFormatPlikuXlsx);
            }
        }
    }
}
