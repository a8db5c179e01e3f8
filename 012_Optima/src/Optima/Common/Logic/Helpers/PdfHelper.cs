using System;
using System.Diagnostics;
using System.IO;
using log4net;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Wydruki;
using RDPFileLib;

namespace Optima.Common.Logic.Helpers
{
    /// <summary>
    /// Exports HTML to PDF and opens the file, on the terminal client when running remotely.
    /// </summary>
    public static class PdfHelper
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(PdfHelper));

        /// <summary>
        /// Eksportuje zawartość HTML do pliku PDF
        /// </summary>
        /// <param name="htmlContent">Zawartość HTML do wyeksportowania</param>
        /// <param name="pdfPath">Ścieżka do pliku PDF, w którym zostanie zapisana wygenerowana zawartość HTML</param>
        public static void ExportHtmlAsPdf(string htmlContent, string pdfPath)
        {
            // Empty or whitespace-only content is logged and raised as a user message before any
            // file is created.
            if (string.IsNullOrWhiteSpace(htmlContent))
            {
                logger.Error("Nie można skonwertować do PDF - pusta zawartość HTML.");
                throw new OptimaMessageException(OptimaMessageId.HtmlToPdfEmptyContent);
            }

            try
            {
                // The PDF path is registered for later deletion before it is written, so the temp
                // file is cleaned up even if the export fails.
                WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(pdfPath);

                using (var p = new DevExpress.XtraRichEdit.RichEditDocumentServer())
                {
                        p.HtmlText = htmlContent;

                        // Page size and margins are set only on the first section.
                        var dxp1 = p.Document.Sections[0];

                        // Wymiary strony DIN-A4
                        dxp1.Page.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.A4;
                        dxp1.Page.Landscape = false;

                        // Marginesy
                        dxp1.Margins.Left = DevExpress.Office.Utils.Units.CentimetersToDocumentsF(1.5f);
                        dxp1.Margins.Right = DevExpress.Office.Utils.Units.CentimetersToDocumentsF(1.5f);
                        dxp1.Margins.Top = DevExpress.Office.Utils.Units.CentimetersToDocumentsF(1.5f);
                        dxp1.Margins.Bottom = DevExpress.Office.Utils.Units.CentimetersToDocumentsF(1.5f);

                        using (var fs = new FileStream(pdfPath, FileMode.Create))
                        {
                            p.ExportToPdf(fs);
                        }
                }
            }
            catch (Exception ex)
            {
                logger.Error("Błąd podczas generowania PDF", ex);
                // Any export error is logged with its details and shown to the user as a generic
                // PDF error message.
                throw new OptimaMessageException(OptimaMessageId.HtmlToPdfError);
            }
        }

        /// <summary>
        /// Wyświetla podgląd pliku PDF wygenerowany na podstawie zawartości HTML
        /// </summary>
        /// <param name="htmlContent">Zawartość HTML do wyeksportowania</param>
        /// <param name="fileName">Nazwa pliku jaka ma pojawić się podczas podglądu PDF</param>
        public static void PreviewHtmlAsPdf(string htmlContent, string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                // A missing name defaults to KSeF.
                fileName = "KSeF";
            }

            string pdfPath = GenerateTempFilePath(fileName);
            ExportHtmlAsPdf(htmlContent, pdfPath);

            OpenPdfFile(pdfPath);
        }

        /// <summary>
        /// Generuje nową ścieżkę dla pliku tymczasowego z sufixem o aktualnej dacie jeżeli plik już istnieje
        /// </summary>
        /// <param name="fileName">Żądana nazwa pliku</param>
        /// <returns>Ścieżka do pliku tymczasowego</returns>
        public static string GenerateTempFilePath(string fileName)
        {
            var validFileName = FileHelper.MakeValidPath(fileName);
            string pdfPath = Path.Combine(Path.GetTempPath(), validFileName + ".pdf");

            // If the plain name is taken, a timestamp to the second is added, for example
            // Doc_20240101120000.pdf. Two calls in the same second can produce the same path.
            if (File.Exists(pdfPath))
            {
                pdfPath = Path.Combine(Path.GetTempPath(), $"{validFileName}_{DateTime.Now:yyyyMMddHHmmss}.pdf");
            }

            return pdfPath;
        }

        /// <summary>
        /// Otwiera plik PDF
        /// </summary>
        /// <param name="path">Ścieżka pliku</param>
        private static void OpenPdfFile(string path)
        {
            // In a terminal session the file is copied to the client's temp folder and opened
            // there. Otherwise it opens in the local default PDF viewer.
            if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                var rdpFile = new RDPFile();
                var tempFilePath = Path.Combine(rdpFile.GetTempPath(), Path.GetFileName(path));
                rdpFile.SaveFileToRemoteClient(tempFilePath, path);
                rdpFile.ExecuteFile(tempFilePath);
            }
            else
            {
                Process.Start(new ProcessStartInfo(path)
                {
                    UseShellExecute = true
                });
            }
        }
    }
}
