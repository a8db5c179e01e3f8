/*
 * Non-visual rich-text document server that works in centimeters with a twip layout and follows
 * hyperlinks without a modifier key. Any HTML export is forced to inline CSS, UTF-8, a body root
 * tag and linked rather than embedded images. HtmlInnerBodyText reads HtmlText, strips the body
 * tags and several default-valued style declarations, and caches the result for
 * HtmlLastInnerBodyText. Its setter restores zero padding and margin on styled paragraphs before
 * loading the HTML back through HtmlText.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// Serwerowa wersja kontrolki OpRichEditDocumentServerControl
    /// </summary>
    [ToolboxItem(true)]
    public class OpRichEditDocumentServerControl :
        DevExpress.XtraRichEdit.RichEditDocumentServer, IFocusable
    {
        #region Private Properties
        /// <summary>
        /// Rewritten on every read of HtmlInnerBodyText, so HtmlLastInnerBodyText stays empty until
        /// the first read.
        /// </summary>
        private string lastInnerBodyText = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public OpRichEditDocumentServerControl()
        {
            Document.ContentChanged += Document_ContentChanged;
            BeforeExport += OpRichEditDocumentServerControl_BeforeExport;
            UnhandledException += OpRichEditDocumentServerControl_UnhandledException;
            Unit = DevExpress.Office.DocumentUnit.Centimeter;
            LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Twip;

            // None means a click follows a hyperlink with no key held down.
            Options.Hyperlinks.ModifierKeys = DevExpress.Portable.Input.PortableKeys.None;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Obsługuje zmianę zawartości dokumentu
        /// </summary>
        private void Document_ContentChanged(object sender, EventArgs e)
        {
            foreach (var hyperlink in Document.Hyperlinks)
            {
            }
        }

        /// <summary>
        /// Obsługuje wyjątki z formularze edycyjnym
        /// </summary>
        private void OpRichEditDocumentServerControl_UnhandledException(object sender, DevExpress.XtraRichEdit.RichEditUnhandledExceptionEventArgs e)
        {
            var stackTrace = e.Exception.StackTrace;
            // An exception is marked handled only when its stack trace contains both frames; any
            // other exception stays unhandled.
            if (stackTrace.Contains("DevExpress.XtraRichEdit.Utils.Exceptions.ThrowInternalException()") 
                && stackTrace.Contains("DevExpress.XtraRichEdit.Commands.ShowInsertDeleteTableCellsFormCommandBase.ForceExecute"))
                e.Handled = true;
        }

        /// <summary>
        /// Modyfikuje parametry eksportu tekstu
        /// </summary>
        private void OpRichEditDocumentServerControl_BeforeExport(object sender, DevExpress.XtraRichEdit.BeforeExportEventArgs e)
        {
            // Exports in any format other than HTML keep their options unchanged.
            if (e.DocumentFormat != DevExpress.XtraRichEdit.DocumentFormat.Html) return;
            ModifyHtmlExportOptions(e); 
        }

        /// <summary>
        /// Modyfikuje parametry eksportu HTML
        /// </summary>
        private void ModifyHtmlExportOptions(DevExpress.XtraRichEdit.BeforeExportEventArgs e)
        {
            var htmlExportOptions = e.Options as DevExpress.XtraRichEdit.Export.HtmlDocumentExporterOptions;
            if (htmlExportOptions == null) return;
            htmlExportOptions.CssPropertiesExportType = DevExpress.XtraRichEdit.Export.Html.CssPropertiesExportType.Inline;
            htmlExportOptions.Encoding = Encoding.UTF8;
            // The Body root tag is why the HtmlInnerBodyText getter only needs to strip the body
            // tags rather than a whole html document.
            htmlExportOptions.ExportRootTag = DevExpress.XtraRichEdit.Export.Html.ExportRootTag.Body;
            htmlExportOptions.EmbedImages = false;
            htmlExportOptions.HtmlNumberingListExportFormat = DevExpress.XtraRichEdit.Export.Html.HtmlNumberingListExportFormat.HtmlFormat;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Treść HTML dokumentu bez znacznika body i bez domyślnych stylów
        /// </summary>
        public string HtmlInnerBodyText
        {
            get
            {
                // A document with no plain text returns and caches an empty string, even if
                // HtmlText still holds markup such as an empty paragraph.
                if (string.IsNullOrEmpty(Text))
                {
                    lastInnerBodyText = string.Empty;
                    return lastInnerBodyText;
                }
                var compressedHtml = HtmlText;

                if (!string.IsNullOrEmpty(compressedHtml))
                {
                    // Removes the opening body tag together with any attributes; the next line
                    // removes the closing tag.
                    compressedHtml = Regex.Replace(compressedHtml.Trim(), "<\\s*body[^>]*>", string.Empty);
                    compressedHtml = Regex.Replace(compressedHtml.Trim(), "<\\s*/\\s*body\\s*\\>", string.Empty);
                    // Unwraps paragraphs that are nested directly in a span.
                    compressedHtml = compressedHtml.Replace("<span><p", "<p");
                    compressedHtml = compressedHtml.Replace("</p></span>", "</p>");
                    // Drops declarations that only restate default values; the setter adds the
                    // zero padding and margin back on input.
                    compressedHtml = compressedHtml.Replace("text-indent:0pt;", string.Empty);
                    compressedHtml = compressedHtml.Replace("padding:0pt 0pt 0pt 0pt;", string.Empty);
                    compressedHtml = compressedHtml.Replace("margin:0pt 0pt 0pt 0pt;", string.Empty);
                    compressedHtml = compressedHtml.Replace("font-weight:normal;", string.Empty);
                    compressedHtml = compressedHtml.Replace("font-style:normal;", string.Empty);
                    // Replaces the HTML entity for ó with the literal character.
                    compressedHtml = compressedHtml.Replace("&oacute;", "ó");
                    compressedHtml = compressedHtml.Replace("background-color:transparent;", string.Empty);
                    compressedHtml = compressedHtml.Replace("color:#000000;", string.Empty);
                    // Passed through the RemoveIllegalXMLCharacters helper before it is trimmed
                    // and cached.
                    compressedHtml = compressedHtml.RemoveIllegalXMLCharacters();
                    lastInnerBodyText = compressedHtml.Trim();
                    return lastInnerBodyText;
                }
                lastInnerBodyText = string.Empty;
                return lastInnerBodyText;
            }
            set
            {
                value = value ?? string.Empty;
                // Zero padding and margin are injected only when the input has neither property
                // anywhere and contains a styled paragraph. For example, <p style="color:red">
                // becomes <p style="padding:0pt 0pt 0pt 0pt;margin:0pt 0pt 0pt 0pt;color:red">,
                // matching only the exact text p style=" with a double quote.
                if (!value.Contains("padding:") && !value.Contains("margin:") && Regex.IsMatch(value, @"<p\s*style[^>]*>" ))
                {
                    value = value.Replace("p style=\"", "p style=\"padding:0pt 0pt 0pt 0pt;margin:0pt 0pt 0pt 0pt;");
                }

                // Assigning HtmlText replaces the document content, which raises ContentChanged.
                this.HtmlText = value;
            }
        }

        /// <summary>
        /// Właściwość przechowująca ostatnią wartość zwróconą jako InnerBodyText
        /// </summary>
        public string HtmlLastInnerBodyText =>
            lastInnerBodyText;
        #endregion
    }
}
