/*
 * Prints a PDF file through the DevExpress document processor, optionally directed at a named
 * printer.
 */
using DevExpress.Pdf;
using System.Drawing.Printing;

namespace QuataRel.Services
{
    public static class PrintDxService
    {
        public static void PrintFile(string pdfFilePath, string printerName)
        {
            // The using block disposes the processor, and the document it loaded, once printing
            // returns.
            using (var processor = new PdfDocumentProcessor())
            {
                processor.LoadDocument(pdfFilePath);
                PdfPrinterSettings printerSettings = new PdfPrinterSettings();
                // A null or blank name leaves PrinterName unset, so the system default printer is
                // used.
                if (!string.IsNullOrWhiteSpace(printerName))
                {
                    printerSettings.Settings.PrinterName = printerName;
                }
                processor.Print(printerSettings);

            }
        }
    }
}
