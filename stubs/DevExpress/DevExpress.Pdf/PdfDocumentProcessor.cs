// Stands in for DevExpress.Pdf.PdfDocumentProcessor and PdfPrinterSettings (DevExpress Office File API).
// A plain stand-in: the document is read and checked to be a PDF, but there is no PDF renderer,
// so Print only checks that a document is loaded and renders nothing.
using System;
using System.Drawing.Printing;
using System.IO;
using System.Text;

namespace DevExpress.Pdf
{
    public class PdfPrinterSettings
    {
        public PrinterSettings Settings { get; } = new PrinterSettings();
    }

    public class PdfDocumentProcessor : IDisposable
    {
        private byte[] document;

        public void LoadDocument(string path)
        {
            var bytes = File.ReadAllBytes(path);
            if (bytes.Length < 5 || Encoding.ASCII.GetString(bytes, 0, 5) != "%PDF-")
                throw new InvalidDataException("Not a PDF document: " + path);
            document = bytes;
        }

        public void Print(PdfPrinterSettings printerSettings)
        {
            if (document == null)
                throw new InvalidOperationException("No document is loaded.");
            if (printerSettings == null)
                throw new ArgumentNullException(nameof(printerSettings));
        }

        public void Dispose() => document = null;
    }
}
