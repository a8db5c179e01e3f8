/*
 * Checks that the xlsx export of a DataTable writes decimal columns as numeric cells even when the
 * thread culture uses a decimal comma. The exporter type is found by its full name in the assembly
 * that holds OptimaContext. Its static SaveTableToXlsx is then called by reflection with a sheet
 * name, the table and a target path, and ClosedXML reads the result back.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using ClosedXML.Excel;
using Optima.Common.Logic;
using Xunit;

namespace Optima.Tests012.Printing
{
    /// <summary>
    /// The xlsx export of a table (the JPK exports' sheets): decimal columns land in Excel as numbers.
    /// </summary>
    public class ExcelExporterTests
    {
        [Fact]
        public void DecimalsAreWrittenAsNumbersUnderACommaCulture()
        {
            // The true argument makes GetType throw when the type is missing, so the test fails
            // here with a clear error rather than on a null later.
            var type = typeof(OptimaContext).Assembly.GetType("ExcelExport.ExcelExporter", true);
            var table = new DataTable("Dane");
            table.Columns.Add("Kwota", typeof(decimal));
            table.Rows.Add(12.50m);
            table.Rows.Add(3.75m);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Under pl-PL, 12.50 formats as "12,50", so any conversion through
                // culture-dependent text would land in the sheet as a string.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
                type.GetMethod("SaveTableToXlsx").Invoke(null, new object[] { "Arkusz", table, path });
            }
            finally
            {
                // The thread's culture is restored before the workbook is read back, so
                // ClosedXML's own reading is not done under pl-PL.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            try
            {
                using (var workbook = new XLWorkbook(path))
                {
                    // Row 1 holds the column header "Kwota", so the first value, 12.50, is in row
                    // 2, column 1.
                    IXLCell cell = workbook.Worksheet(1).Cell(2, 1);
                    Assert.Equal(XLDataType.Number, cell.DataType);
                    Assert.Equal(12.5, cell.GetDouble());
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
