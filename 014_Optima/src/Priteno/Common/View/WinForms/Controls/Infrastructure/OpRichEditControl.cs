/*
 * A rich text editor configured in its constructor: centimetre units, twip layout, a custom border
 * and shading dialog, hyperlinks that open on a plain click, HTML export settings, and suppression
 * of one internal table-cells exception. HtmlInnerBodyText reads the document as HTML and strips
 * the body tags and several default inline styles, so the string stays stable between reads. It
 * caches the result in lastInnerBodyText. Its setter restores zero paragraph padding and margin
 * before handing the HTML to the base control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Import;
using DevExpress.XtraRichEdit.Utils.Exceptions;


using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpRichEditBorderShadingForm = Optima.Common.View.WinForms.Controls.Infrastructure.OpRichEditBorderShadingForm;
using IFocusable = Optima.Common.View.WinForms.Controls.IFocusable;
using PritenoContext = Optima.Common.Logic.OptimaContext;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    /// <summary>
    /// 2013.10.05 Komponent typu RichEditControl zawierający Hyperlinki i modyfikację HtmlInnerBodyText. Nie naruszać składni znaczników! Komenda Hyperlinki.
    /// </summary>
    [ToolboxItem(true)]
    public class OpRichEditControl : DevExpress.XtraRichEdit.RichEditControl, IFocusable
    {
        #region Elementy klasy

        /// <summary>
        /// Last value produced by the HtmlInnerBodyText getter, empty until the first read;
        /// HtmlLastInnerBodyText exposes it.
        /// </summary>
        string lastInnerBodyText;

        #endregion

        #region Konstruktory klasy

        public OpRichEditControl()
        {
            lastInnerBodyText = string.Empty;
            Document.ContentChanged += new EventHandler(Document_ContentChanged);
            BeforeExport += new BeforeExportEventHandler(OpRichEditControl_BeforeExport);
            Appearance.Text.ForeColor = Color.Transparent;
            UnhandledException += new RichEditUnhandledExceptionEventHandler(OpRichEditControl_UnhandledException);
            Unit = DevExpress.Office.DocumentUnit.Centimeter;
            LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Twip;
            BorderShadingFormShowing += OpRichEditControl_BorderShadingFormShowing;
            var capabilities = Options.DocumentCapabilities;

            // With no modifier key required, a plain click on a link raises HyperlinkClick.
            Options.Hyperlinks.ModifierKeys = DevExpress.Portable.Input.PortableKeys.None;
            HyperlinkClick += OpRichEditControl_HyperlinkClick;
        }

        

        #endregion

        #region Metody klasy

        void OpRichEditControl_BorderShadingFormShowing(object sender, BorderShadingFormShowingEventArgs e)
        {
            // The form is disposed after the modal call, and Handled stops the built-in dialog
            // from also appearing.
            using (OpRichEditBorderShadingForm form = new OpRichEditBorderShadingForm(e.ControllerParameters))
            {
                e.DialogResult = form.ShowDialog();
            }
            e.Handled = true;
        }

        void Document_ContentChanged(object sender, EventArgs e)
        {
            foreach (Hyperlink hyperlink in Document.Hyperlinks)
            {
            }
        }

        /// <summary>
        /// Wyjątek wewnętrzny XtraRichEdita wyrzucany w przypadku próby dodania Tabeli (bez uprzedniej modyfikacji wiersza/cell)
        /// Na obecną chwilę najwyżej zaszkodzi UIowi :/
        /// </summary>
        private void OpRichEditControl_UnhandledException(object sender, RichEditUnhandledExceptionEventArgs e)
        {
            string stackTrace = e.Exception.StackTrace;
            // Only an exception whose stack trace holds both the internal throw helper and the
            // insert or delete table cells command is swallowed; every other exception stays
            // unhandled.
            if (stackTrace.Contains("DevExpress.XtraRichEdit.Utils.Exceptions.ThrowInternalException()")
                && stackTrace.Contains("DevExpress.XtraRichEdit.Commands.ShowInsertDeleteTableCellsFormCommandBase.ForceExecute")) //patrz stack trace
                e.Handled = true;
        }

        void OpRichEditControl_BeforeExport(object sender, BeforeExportEventArgs e)
        {
            // Only HTML exports are adjusted; other formats keep their options.
            if (e.DocumentFormat != DevExpress.XtraRichEdit.DocumentFormat.Html)
                return;
            UstawOpcjeEksportuHtml(e);
        }

        private void UstawOpcjeEksportuHtml(BeforeExportEventArgs args)
        {
            // If the options object is not the HTML exporter type, nothing is changed.
            HtmlDocumentExporterOptions options = args.Options as HtmlDocumentExporterOptions;
            if (options == null)
                return;
            // Styles go inline, text is UTF-8, output is rooted at the body element, images are
            // not embedded, and numbered lists become plain text.
            options.CssPropertiesExportType = DevExpress.XtraRichEdit.Export.Html.CssPropertiesExportType.Inline;
            options.Encoding = Encoding.UTF8;
            options.ExportRootTag = DevExpress.XtraRichEdit.Export.Html.ExportRootTag.Body;
            options.EmbedImages = false;
            options.HtmlNumberingListExportFormat = DevExpress.XtraRichEdit.Export.Html.HtmlNumberingListExportFormat.PlainTextFormat;
        }

        /// <summary>
        /// 2015.05.05 Zwraca/ustawia html innerBodyContent bez znacznika body
        /// </summary>
        public string HtmlInnerBodyText
        {
            get
            {
                // A document without plain text yields empty and clears the cache, even if its
                // HTML would still hold markup.
                if (string.IsNullOrEmpty(Text))
                {
                    lastInnerBodyText = string.Empty;
                    return lastInnerBodyText;
                }
                string html = base.HtmlText;
                if (!string.IsNullOrEmpty(html))
                {
                    // Drops the opening body tag with any attributes, e.g. <body dir="ltr">, and
                    // then the closing tag.
                    html = Regex.Replace(html.Trim(), @"<\s*body[^>]*>", string.Empty);
                    html = Regex.Replace(html.Trim(), @"<\s*/\s*body\s*\>", string.Empty);

                    //na ten moment trzeba na sile takie rzeczy usunac, zeby nie bylo zmiany jak leci html (czyli nie zmieniac zawartosci tego co chcemy wyciagnac + na logikę patrzeć)
                    html = html.Replace("<span><p", "<p");
                    // Example: <span><p style="margin:0pt 0pt 0pt 0pt;">x</p></span> becomes <p
                    // style="">x</p> after the unwrapping and the margin removal.
                    html = html.Replace("</p></span>", "</p>");
                    html = html.Replace("text-indent:0pt;", string.Empty);
                    html = html.Replace("padding:0pt 0pt 0pt 0pt;", string.Empty);
                    html = html.Replace("margin:0pt 0pt 0pt 0pt;", string.Empty);
                    html = html.Replace("font-weight:normal;", string.Empty);
                    html = html.Replace("font-style:normal;", string.Empty);

                    // Only this one named entity is turned back into its character; other entities
                    // stay encoded.
                    html = html.Replace("&oacute;", "ó");

                    html = html.Replace("background-color:transparent;", string.Empty);
                    html = html.Replace("color:#000000;", string.Empty);

                    //Usunięcie znaków kontrolnych niedozwolonych w XMLu specyfikacji
                    html = Optima.Common.Helpers.StringExtensions.RemoveIllegalXMLCharacters(html);

                    lastInnerBodyText = html.Trim();
                    return lastInnerBodyText;
                }
                lastInnerBodyText = string.Empty;
                return lastInnerBodyText;
            }
            set
            {
                // Null is stored as empty text.
                value = value ?? string.Empty;
                // Zero padding and margin are prepended only when the incoming HTML has no
                // padding: or margin: anywhere and has at least one styled paragraph, which
                // restores what the getter stripped. E.g. <p style="color:red"> becomes <p
                // style="padding:0pt 0pt 0pt 0pt;margin:0pt 0pt 0pt 0pt;color:red">. Only the
                // exact text p style=" is rewritten.
                if (!(value.Contains("padding:") || value.Contains("margin:")) && Regex.IsMatch(value, @"<p\s*style[^>]*>"))
                {
                    value = value.Replace("p style=\"", "p style=\"padding:0pt 0pt 0pt 0pt;margin:0pt 0pt 0pt 0pt;");
                }
                base.HtmlText = value;
            }
        }

        /// <summary>
        /// 2015.07.01 Przekazuje ostatnio pobrany HtmlInnerBodyText, kiedy RE jest czyszczony. Jest to przypadek dla .htm rekordu z pustym opisem (istniejącego)
        /// </summary>
        public string HtmlLastInnerBodyText { get { return lastInnerBodyText; } }


        /// <summary>
        /// 2013.10.05 Odsyła domyślnym programem przeglądarki na podany adres
        /// </summary>
        private void OpRichEditControl_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            Hyperlink hyperlink = e.Hyperlink;
            // Opens the link's NavigateUri through UrlRunner with the application context, and
            // Handled stops the control's own link handling.
            new Optima.Common.Helpers.UrlRunner(Optima.Common.Logic.OptimaContext.Instance).Run(hyperlink.NavigateUri, "");
            e.Handled = true;
        }
        #endregion
    }
}
