// Stands in for DevExpress.Pdf.PdfDocumentProcessor and PdfPrinterSettings (DevExpress Office File API).
// A plain stand-in: the document is read and checked to be a PDF, but there is no PDF renderer,
// so Print only checks that a document is loaded and renders nothing. Creating, appending and saving documents
// is handed on to PDFsharp.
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
        private PdfSharp.Pdf.PdfDocument pdf;

        public void LoadDocument(string path)
        {
            var bytes = File.ReadAllBytes(path);
            if (bytes.Length < 5 || Encoding.ASCII.GetString(bytes, 0, 5) != "%PDF-")
                throw new InvalidDataException("Not a PDF document: " + path);
            document = bytes;
            pdf?.Dispose();
            pdf = null;
        }

        /// <summary>The loaded document, opened for changes on first use.</summary>
        private PdfSharp.Pdf.PdfDocument Editable
        {
            get
            {
                if (pdf != null) return pdf;
                if (document == null) throw new InvalidOperationException("No document is loaded.");
                using (var ms = new MemoryStream(document)) pdf = PdfSharp.Pdf.IO.PdfReader.Open(ms, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Modify);
                return pdf;
            }
        }

        /// <summary>Starts a new document without pages (written to the path by SaveDocument).</summary>
        public void CreateEmptyDocument(string path)
        {
            pdf?.Dispose();
            pdf = new PdfSharp.Pdf.PdfDocument();
            document = null;
        }

        /// <summary>Appends the pages of another PDF file.</summary>
        public void AppendDocument(string path)
        {
            using (var source = PdfSharp.Pdf.IO.PdfReader.Open(path, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                foreach (PdfSharp.Pdf.PdfPage page in source.Pages) Editable.AddPage(page);
        }

        public void SaveDocument(string path)
        {
            using (var ms = new MemoryStream())
            {
                Editable.Save(ms, false);
                document = ms.ToArray();
            }
            File.WriteAllBytes(path, document);
        }

        public void CloseDocument()
        {
            pdf?.Dispose();
            pdf = null;
            document = null;
        }

        public void Print(PdfPrinterSettings printerSettings)
        {
            if (document == null)
                throw new InvalidOperationException("No document is loaded.");
            if (printerSettings == null)
                throw new ArgumentNullException(nameof(printerSettings));
        }

        public void Dispose() => CloseDocument();
    }
}
