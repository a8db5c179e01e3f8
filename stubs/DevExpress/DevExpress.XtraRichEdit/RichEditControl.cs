// Stands in for DevExpress.XtraRichEdit.RichEditControl (over a RichTextBox) and RichEditDocumentServer (over a string):
// documents load and save as HTML, RTF (read through RtfPipe) or plain text, export raises BeforeExport with the format's
// options, and ExportToPdf writes the text as a PDF page set.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Office.Services;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Export.Html;
using DevExpress.XtraRichEdit.Forms;
using DevExpress.XtraRichEdit.Services;

namespace DevExpress.XtraRichEdit
{
    /// <summary>A document format, compared by id.</summary>
    public class DocumentFormat
    {
        public DocumentFormat(int value) { Value = value; }
        public int Value { get; }
        public static readonly DocumentFormat Undefined = new DocumentFormat(0);
        public static readonly DocumentFormat PlainText = new DocumentFormat(1);
        public static readonly DocumentFormat Rtf = new DocumentFormat(2);
        public static readonly DocumentFormat Html = new DocumentFormat(3);
        public static readonly DocumentFormat OpenXml = new DocumentFormat(4);
        public static readonly DocumentFormat Mht = new DocumentFormat(5);
        public static readonly DocumentFormat Doc = new DocumentFormat(8);
        public override bool Equals(object obj) => obj is DocumentFormat f && f.Value == Value;
        public override int GetHashCode() => Value;
        public static bool operator ==(DocumentFormat a, DocumentFormat b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        public static bool operator !=(DocumentFormat a, DocumentFormat b) => !(a == b);
        public override string ToString() => Value == 3 ? "Html" : Value == 2 ? "Rtf" : Value == 1 ? "PlainText" : Value.ToString();
    }

    public enum DocumentLayoutUnit { Document, Twip, Pixel }
    public enum RichEditViewType { PrintLayout, Draft, Simple }
    public enum RichEditRulerVisibility { Auto, Visible, Hidden }
    public enum FieldsHighlightMode { Auto, Never, Always }
    public enum DocumentCapability { Default, Disabled, Enabled, Hidden }

    public delegate void BeforeExportEventHandler(object sender, BeforeExportEventArgs e);
    public class BeforeExportEventArgs : EventArgs
    {
        public BeforeExportEventArgs(DocumentFormat format, IExporterOptions options) { DocumentFormat = format; Options = options; }
        public DocumentFormat DocumentFormat { get; }
        public IExporterOptions Options { get; }
    }

    public delegate void RichEditUnhandledExceptionEventHandler(object sender, RichEditUnhandledExceptionEventArgs e);
    public class RichEditUnhandledExceptionEventArgs : EventArgs
    {
        public RichEditUnhandledExceptionEventArgs(Exception e) { Exception = e; }
        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);
    public class HyperlinkClickEventArgs : EventArgs
    {
        public HyperlinkClickEventArgs(Hyperlink hyperlink, Keys modifierKeys) { Hyperlink = hyperlink; ModifierKeys = modifierKeys; }
        public Hyperlink Hyperlink { get; }
        public Keys ModifierKeys { get; }
        public bool Handled { get; set; }
    }

    public delegate void BorderShadingFormShowingEventHandler(object sender, BorderShadingFormShowingEventArgs e);
    public class BorderShadingFormShowingEventArgs : EventArgs
    {
        public BorderShadingFormShowingEventArgs(BorderShadingFormControllerParameters parameters) { ControllerParameters = parameters; }
        public BorderShadingFormControllerParameters ControllerParameters { get; }
        public DialogResult DialogResult { get; set; }
        public bool Handled { get; set; }
    }

    #region options
    public class DocumentCapabilitiesOptions
    {
        public DocumentCapability Bookmarks { get; set; }
        public DocumentCapability InlinePictures { get; set; }
        public DocumentCapability Hyperlinks { get; set; }
        public DocumentCapability Tables { get; set; }
        public DocumentCapability CharacterFormatting { get; set; }
        public DocumentCapability ParagraphFormatting { get; set; }
        public DocumentCapability Numbering { get; set; }
        public DocumentCapability Undo { get; set; }
    }
    public class DocumentSaveOptions
    {
        public DocumentFormat CurrentFormat { get; set; } = DocumentFormat.Undefined;
        public DocumentFormat DefaultFormat { get; set; } = DocumentFormat.Rtf;
        public string CurrentFileName { get; set; }
        public string DefaultFileName { get; set; }
    }
    public class RichEditExportOptions
    {
        public HtmlDocumentExporterOptions Html { get; } = new HtmlDocumentExporterOptions();
        public RtfDocumentExporterOptions Rtf { get; } = new RtfDocumentExporterOptions();
        public PlainTextDocumentExporterOptions PlainText { get; } = new PlainTextDocumentExporterOptions();
    }
    public class HyperlinkOptions
    {
        public DevExpress.Portable.Input.PortableKeys ModifierKeys { get; set; } = DevExpress.Portable.Input.PortableKeys.Control;
        public bool ShowToolTip { get; set; } = true;
    }
    public class FieldOptions { public FieldsHighlightMode HighlightMode { get; set; } public Color HighlightColor { get; set; } }
    public class RulerOptions { public RichEditRulerVisibility Visibility { get; set; } }
    public class BehaviorOptions
    {
        public DocumentCapability Copy { get; set; }
        public DocumentCapability Paste { get; set; }
        public DocumentCapability Cut { get; set; }
        public DocumentCapability Drop { get; set; }
        public DocumentCapability ShowPopupMenu { get; set; }
    }
    public class RichEditControlOptions
    {
        public DocumentCapabilitiesOptions DocumentCapabilities { get; } = new DocumentCapabilitiesOptions();
        public DocumentSaveOptions DocumentSaveOptions { get; } = new DocumentSaveOptions();
        public RichEditExportOptions Export { get; } = new RichEditExportOptions();
        public HyperlinkOptions Hyperlinks { get; } = new HyperlinkOptions();
        public FieldOptions Fields { get; } = new FieldOptions();
        public RulerOptions HorizontalRuler { get; } = new RulerOptions();
        public RulerOptions VerticalRuler { get; } = new RulerOptions();
        public BehaviorOptions Behavior { get; } = new BehaviorOptions();
    }
    public class RichEditAppearance
    {
        public AppearanceObject Text { get; } = new AppearanceObject();
    }
    /// <summary>The view the control shows its document in.</summary>
    public class RichEditView
    {
        private readonly Control owner;
        internal RichEditView(Control owner, RichEditViewType type) { this.owner = owner; Type = type; }
        public RichEditViewType Type { get; }
        public Color BackColor { get => owner.BackColor; set => owner.BackColor = value; }
        public float ZoomFactor { get; set; } = 1f;
    }
    #endregion

    /// <summary>The document, its events, services and load/save shared by the control and the server.</summary>
    internal sealed class DocumentCore
    {
        private readonly object sender;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        public DocumentCore(object sender, ITextHost host)
        {
            this.sender = sender;
            Document = new Document(host);
            services[typeof(IUriProviderService)] = new UriProviderService();
            services[typeof(IDocumentImportManagerService)] = new DocumentImportManagerService();
            services[typeof(IDocumentExportManagerService)] = new DocumentExportManagerService();
            services[typeof(IRichEditCommandFactoryService)] = new RichEditCommandFactoryService();
        }
        public Document Document { get; }
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public BeforeExportEventHandler BeforeExport;
        public RichEditUnhandledExceptionEventHandler UnhandledException;

        public object GetService(Type t) => services.TryGetValue(t, out object s) ? s : null;
        public void AddService(Type t, object s) => services[t] = s;
        public void RemoveService(Type t) => services.Remove(t);

        public void Load(Stream stream, DocumentFormat format)
        {
            string content = new StreamReader(stream, Encoding.UTF8, true).ReadToEnd();
            Load(content, format);
        }
        public void Load(string content, DocumentFormat format)
        {
            // Content is always read as text: HTML and MHT go to LoadHtml, RTF is turned into HTML
            // by RtfPipe, and every other format, OpenXml and Doc included, becomes the document's
            // plain text. DevExpress instead parses DOCX and DOC files as binary packages, so such
            // files loaded through this stub show up as unreadable text.
            if (format == DocumentFormat.Html || format == DocumentFormat.Mht) Document.LoadHtml(content);
            else if (format == DocumentFormat.Rtf) Document.LoadHtml(RtfPipe.Rtf.ToHtml(content ?? string.Empty));
            else Document.Text = content;
        }

        /// <summary>The document in a format, after BeforeExport saw the format's options.</summary>
        public string Save(DocumentFormat format)
        {
            // Only HTML output keeps markup. RTF output is the plain text wrapped by
            // PlainTextToRtf with one fixed Arial 10-point font, so formatting is lost. OpenXml
            // and Doc saves write plain text and hand handlers the PlainText options. DevExpress
            // writes formatted RTF, DOCX and DOC files and passes each format's own exporter
            // options.
            IExporterOptions options = format == DocumentFormat.Html ? Options.Export.Html.Clone() : format == DocumentFormat.Rtf ? (IExporterOptions)Options.Export.Rtf : Options.Export.PlainText;
            BeforeExport?.Invoke(sender, new BeforeExportEventArgs(format, options));
            if (format == DocumentFormat.Html) return Document.ToHtml((HtmlDocumentExporterOptions)options, (IUriProviderService)GetService(typeof(IUriProviderService)));
            if (format == DocumentFormat.Rtf) return PlainTextToRtf(Document.Text);
            return Document.Text;
        }
        public void Save(Stream stream, DocumentFormat format)
        {
            Encoding enc = format == DocumentFormat.Html ? (Options.Export.Html.Encoding ?? Encoding.UTF8) : Encoding.UTF8;
            byte[] bytes = enc.GetBytes(Save(format));
            stream.Write(bytes, 0, bytes.Length);
        }
        public void Save(string path, DocumentFormat format)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Options.Export.Html.TargetUri = dir;
            using (var f = File.Create(path)) Save(f, format);
        }

        internal static string PlainTextToRtf(string text)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            foreach (char c in text ?? string.Empty)
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\n') sb.Append(@"\par ");
                else if (c == '\r') continue;
                else if (c > 127) sb.Append(@"\u").Append((int)(short)c).Append('?');
                else sb.Append(c);
            }
            return sb.Append('}').ToString();
        }

        public void ExportToPdf(Stream stream) => SimplePdfWriter.Write(stream, Document);
    }

    /// <summary>A rich text editor: the document in a RichTextBox.</summary>
    [ToolboxItem(true)]
    public partial class RichEditControl : RichTextBox, IRichEditControl, ITextHost, ISupportInitialize
    {
        private static readonly object hyperlinkClick = new object(), borderShadingFormShowing = new object(), initializeDocument = new object(), contentChangedKey = new object();
        private readonly DocumentCore core;
        private RichEditViewType viewType = RichEditViewType.PrintLayout;

        public RichEditControl()
        {
            core = new DocumentCore(this, this);
            DetectUrls = false;
            TextChanged += (s, e) => core.Document.RaiseContentChanged();
            LinkClicked += (s, e) => OnRichTextLinkClicked(e.LinkText);
            HandleCreated += (s, e) => (Events[initializeDocument] as EventHandler)?.Invoke(this, EventArgs.Empty);
        }

        public Document Document => core.Document;
        public RichEditControlOptions Options => core.Options;
        public RichEditAppearance Appearance { get; } = new RichEditAppearance();
        public DevExpress.Office.DocumentUnit Unit { get => core.Document.Unit; set => core.Document.Unit = value; }
        public DocumentLayoutUnit LayoutUnit { get; set; }
        public IDXMenuManager MenuManager { get; set; }
        public RichEditViewType ActiveViewType { get => viewType; set => viewType = value; }
        /// <summary>
        /// Each read builds a new RichEditView. A ZoomFactor set through ActiveView is therefore
        /// lost on the next read, unlike DevExpress, where ActiveView returns the current view
        /// object and keeps what is set on it. BackColor does persist, because it writes through to
        /// the control.
        /// </summary>
        public RichEditView ActiveView => new RichEditView(this, viewType);
        public string HtmlText { get => core.Save(DocumentFormat.Html); set => core.Document.LoadHtml(value); }
        public string RtfText { get => Rtf; set { try { Rtf = value; } catch (ArgumentException) { core.Load(value, DocumentFormat.Rtf); } } }
        public string WordMLText { get; set; }

        public event BeforeExportEventHandler BeforeExport { add => core.BeforeExport += value; remove => core.BeforeExport -= value; }
        public event RichEditUnhandledExceptionEventHandler UnhandledException { add => core.UnhandledException += value; remove => core.UnhandledException -= value; }
        public event HyperlinkClickEventHandler HyperlinkClick { add => Events.AddHandler(hyperlinkClick, value); remove => Events.RemoveHandler(hyperlinkClick, value); }
        public event BorderShadingFormShowingEventHandler BorderShadingFormShowing { add => Events.AddHandler(borderShadingFormShowing, value); remove => Events.RemoveHandler(borderShadingFormShowing, value); }
        public event EventHandler InitializeDocument { add => Events.AddHandler(initializeDocument, value); remove => Events.RemoveHandler(initializeDocument, value); }
        public event EventHandler ContentChanged { add => Document.ContentChanged += value; remove => Document.ContentChanged -= value; }

        /// <summary>A click on a link (with the modifier the options ask for) raises HyperlinkClick.</summary>
        private void OnRichTextLinkClicked(string uri)
        {
            // Any click on a link raises HyperlinkClick, whatever keys are held;
            // Options.Hyperlinks.ModifierKeys is never checked. Handled is ignored and the link is
            // never opened, whereas DevExpress follows a link clicked with the configured modifier
            // unless a handler sets Handled.
            Hyperlink h = Document.Hyperlinks.FirstOrDefault(l => l.NavigateUri == uri) ?? new Hyperlink(new DocumentRange(SelectionStart, 0), uri);
            var e = new HyperlinkClickEventArgs(h, ModifierKeys);
            (Events[hyperlinkClick] as HyperlinkClickEventHandler)?.Invoke(this, e);
        }

        /// <summary>Opens the border and shading dialog (handlers may show their own).</summary>
        public void ShowBorderShadingForm()
        {
            var e = new BorderShadingFormShowingEventArgs(new BorderShadingFormControllerParameters(this));
            (Events[borderShadingFormShowing] as BorderShadingFormShowingEventHandler)?.Invoke(this, e);
            if (!e.Handled) using (var f = new BorderShadingForm(e.ControllerParameters)) f.ShowDialog(this);
        }

        public void LoadDocument(Stream stream, DocumentFormat format) => Run(() => core.Load(stream, format));
        public void LoadDocument(string path, DocumentFormat format) => Run(() => { using (var f = File.OpenRead(path)) core.Load(f, format); });
        public void SaveDocument(Stream stream, DocumentFormat format) => Run(() => core.Save(stream, format));
        public void SaveDocument(string path, DocumentFormat format) => Run(() => core.Save(path, format));
        public void ExportToPdf(Stream stream) => core.ExportToPdf(stream);
        public void ExportToPdf(string path) { using (var f = File.Create(path)) core.ExportToPdf(f); }
        public void CreateNewDocument() => Document.Text = string.Empty;

        private void Run(Action action)
        {
            try { action(); }
            catch (Exception ex)
            {
                var e = new RichEditUnhandledExceptionEventArgs(ex);
                core.UnhandledException?.Invoke(this, e);
                if (!e.Handled) throw;
            }
        }

        public new object GetService(Type serviceType) => core.GetService(serviceType) ?? base.GetService(serviceType);
        public T GetService<T>() where T : class => core.GetService(typeof(T)) as T;
        public void AddService(Type serviceType, object service) => core.AddService(serviceType, service);
        public void RemoveService(Type serviceType) => core.RemoveService(serviceType);
        public SizeF MeasureSingleLineString(string text, CharacterProperties properties)
        {
            using (Font f = new Font(properties?.FontName ?? Font.FontFamily.Name, properties?.FontSize ?? Font.Size))
                return TextRenderer.MeasureText(text, f);
        }
        public void BeginUpdate() => Document.BeginUpdate();
        public void EndUpdate() => Document.EndUpdate();
        public void BeginInit() { }
        public void EndInit() { }

        string ITextHost.Text { get => Text; set => Text = value; }
        int ITextHost.CaretOffset => SelectionStart;
        void ITextHost.Insert(int offset, string text) { SelectionStart = offset; SelectionLength = 0; SelectedText = text; }
        void ITextHost.Highlight(int start, int length, Color color)
        {
            int ss = SelectionStart, sl = SelectionLength;
            Select(start, length); SelectionColor = color; Select(ss, sl);
        }
        Document IRichEditControl.Document => Document;
    }

    /// <summary>A document without a control (load, edit, save, export).</summary>
    [ToolboxItem(false)]
    public class RichEditDocumentServer : Component, ITextHost, IRichEditControl
    {
        private readonly DocumentCore core;
        private readonly StringBuilder text = new StringBuilder();
        public RichEditDocumentServer() { core = new DocumentCore(this, this); }

        public Document Document => core.Document;
        public RichEditControlOptions Options => core.Options;
        public string Text { get => text.ToString(); set => Document.Text = value; }
        public string HtmlText { get => core.Save(DocumentFormat.Html); set => core.Document.LoadHtml(value); }
        public string RtfText { get => core.Save(DocumentFormat.Rtf); set => core.Load(value, DocumentFormat.Rtf); }
        public DevExpress.Office.DocumentUnit Unit { get => core.Document.Unit; set => core.Document.Unit = value; }
        public DocumentLayoutUnit LayoutUnit { get; set; }
        public bool Modified { get; set; }

        public event BeforeExportEventHandler BeforeExport { add => core.BeforeExport += value; remove => core.BeforeExport -= value; }
        public event RichEditUnhandledExceptionEventHandler UnhandledException { add => core.UnhandledException += value; remove => core.UnhandledException -= value; }
        public event EventHandler ContentChanged { add => Document.ContentChanged += value; remove => Document.ContentChanged -= value; }

        public void LoadDocument(Stream stream, DocumentFormat format) => Run(() => core.Load(stream, format));
        public void LoadDocument(string path, DocumentFormat format) => Run(() => { using (var f = File.OpenRead(path)) core.Load(f, format); });
        public void SaveDocument(Stream stream, DocumentFormat format) => Run(() => core.Save(stream, format));
        public void SaveDocument(string path, DocumentFormat format) => Run(() => core.Save(path, format));
        public void ExportToPdf(Stream stream) => core.ExportToPdf(stream);
        public void ExportToPdf(string path) { using (var f = File.Create(path)) core.ExportToPdf(f); }
        public void CreateNewDocument() => Document.Text = string.Empty;

        private void Run(Action action)
        {
            try { action(); }
            catch (Exception ex)
            {
                var e = new RichEditUnhandledExceptionEventArgs(ex);
                core.UnhandledException?.Invoke(this, e);
                if (!e.Handled) throw;
            }
        }

        public new object GetService(Type serviceType) => core.GetService(serviceType) ?? base.GetService(serviceType);
        public T GetService<T>() where T : class => core.GetService(typeof(T)) as T;
        public void AddService(Type serviceType, object service) => core.AddService(serviceType, service);
        public void RemoveService(Type serviceType) => core.RemoveService(serviceType);
        public void BeginUpdate() => Document.BeginUpdate();
        public void EndUpdate() => Document.EndUpdate();

        string ITextHost.Text { get => text.ToString(); set { text.Clear(); text.Append(value); Modified = true; } }
        int ITextHost.CaretOffset => text.Length;
        void ITextHost.Insert(int offset, string value) { text.Insert(offset, value); Modified = true; }
        void ITextHost.Highlight(int start, int length, Color color) { }
    }

    /// <summary>Something the rich-edit commands act on.</summary>
    public interface IRichEditControl
    {
        Document Document { get; }
    }

    /// <summary>Writes a document's text as a PDF (Helvetica, the first section's page size and margins).</summary>
    internal static class SimplePdfWriter
    {
        /// <summary>
        /// The PDF holds only the document's text, in 10-point Helvetica with fixed 12-point lines
        /// and wrapping by character count, so formatting, tables and pictures are dropped.
        /// DevExpress exports the laid-out, formatted document instead. The text is encoded as code
        /// page 1252, whose default replacement fallback turns any character outside that code page
        /// into '?'.
        /// </summary>
        public static void Write(Stream stream, Document document)
        {
            Section section = document.Sections.FirstOrDefault() ?? new Section();
            // Page size and margins are always converted as 1/300-inch document units, whatever
            // Unit the document is set to.
            float toPt(float d) => d * 72f / 300f;
            float pageW = toPt(section.Page.Width), pageH = toPt(section.Page.Height);
            if (section.Page.Landscape) { float t = pageW; pageW = pageH; pageH = t; }
            float left = toPt(section.Margins.Left), top = toPt(section.Margins.Top), bottom = toPt(section.Margins.Bottom), right = toPt(section.Margins.Right);
            const float fontSize = 10f, lineHeight = 12f;
            int charsPerLine = Math.Max(10, (int)((pageW - left - right) / (fontSize * 0.5f)));
            var lines = new List<string>();
            foreach (string para in document.Text.Replace("\r\n", "\n").Split('\n'))
            {
                string rest = para;
                do
                {
                    if (rest.Length <= charsPerLine) { lines.Add(rest); break; }
                    int cut = rest.LastIndexOf(' ', charsPerLine);
                    if (cut <= 0) cut = charsPerLine;
                    lines.Add(rest.Substring(0, cut));
                    rest = rest.Substring(cut).TrimStart();
                } while (rest.Length > 0);
            }
            int perPage = Math.Max(1, (int)((pageH - top - bottom) / lineHeight));
            var pages = new List<List<string>>();
            for (int i = 0; i < Math.Max(1, lines.Count); i += perPage) pages.Add(lines.Skip(i).Take(perPage).ToList());

            var objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add(null);
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            var kids = new List<int>();
            foreach (List<string> page in pages)
            {
                var content = new StringBuilder();
                content.Append("BT /F1 ").Append(fontSize.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(" Tf ")
                    .Append(lineHeight.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(" TL ")
                    .Append(left.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).Append(' ')
                    .Append((pageH - top - fontSize).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).Append(" Td\n");
                foreach (string line in page) content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                byte[] bytes = Encoding.GetEncoding(1252).GetBytes(content.ToString());
                objects.Add("<< /Length " + bytes.Length + " >>\nstream\n" + Encoding.GetEncoding(1252).GetString(bytes) + "\nendstream");
                int contentId = objects.Count;
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + F(pageW) + " " + F(pageH) + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + contentId + " 0 R >>");
                kids.Add(objects.Count);
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids.Select(k => k + " 0 R")) + "] /Count " + kids.Count + " >>";

            Encoding enc = Encoding.GetEncoding(1252);
            var offsets = new List<long>();
            var ms = new MemoryStream();
            void put(string s) { byte[] b = enc.GetBytes(s); ms.Write(b, 0, b.Length); }
            put("%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++) { offsets.Add(ms.Position); put((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n"); }
            long xref = ms.Position;
            put("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long o in offsets) put(o.ToString("D10") + " 00000 n \n");
            put("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            ms.Position = 0;
            ms.CopyTo(stream);
        }
        private static string F(float v) => v.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
        private static string Escape(string s) => (s ?? string.Empty).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\t", "    ");
    }
}
