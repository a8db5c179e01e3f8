// Stands in for the DevExpress.XtraRichEdit document API (Document, sections, paragraphs, hyperlinks, images) and
// DevExpress.Office units/services: a document is its text (over a RichTextBox or a string buffer) with its hyperlinks
// and images; HTML is read to text and written back as paragraphs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Office.Services;
using DevExpress.Office.Utils;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Export.Html;

namespace DevExpress.Office
{
    public enum DocumentUnit { Document, Inch, Millimeter, Centimeter, Point }
}

namespace DevExpress.Office.Utils
{
    /// <summary>Converts lengths to document units (1/300 inch).</summary>
    public static class Units
    {
        public static float CentimetersToDocumentsF(float value) => value * 300f / 2.54f;
        public static float MillimetersToDocumentsF(float value) => value * 30f / 2.54f;
        public static float InchesToDocumentsF(float value) => value * 300f;
        public static float PointsToDocumentsF(float value) => value * 300f / 72f;
        public static float DocumentsToPointsF(float value) => value * 72f / 300f;
        public static int CentimetersToDocuments(float value) => (int)Math.Round(CentimetersToDocumentsF(value));
    }

    /// <summary>An image of a document as an exporter sees it.</summary>
    public enum OfficeImageFormat { None, Bmp, Emf, Exif, Gif, Icon, Jpeg, MemoryBmp, Png, Tiff, Wmf }

    public class OfficeImage
    {
        public OfficeImage(Image image, string uri) { NativeImage = image; Uri = uri; }
        public Image NativeImage { get; }
        public string Uri { get; set; }
        /// <summary>The format the image was read in (from its data, else from the uri's extension).</summary>
        public OfficeImageFormat RawFormat
        {
            get
            {
                System.Drawing.Imaging.ImageFormat f = NativeImage?.RawFormat;
                if (f != null)
                {
                    if (f.Guid == System.Drawing.Imaging.ImageFormat.Jpeg.Guid) return OfficeImageFormat.Jpeg;
                    if (f.Guid == System.Drawing.Imaging.ImageFormat.Gif.Guid) return OfficeImageFormat.Gif;
                    if (f.Guid == System.Drawing.Imaging.ImageFormat.Png.Guid) return OfficeImageFormat.Png;
                    if (f.Guid == System.Drawing.Imaging.ImageFormat.Bmp.Guid) return OfficeImageFormat.Bmp;
                    if (f.Guid == System.Drawing.Imaging.ImageFormat.Tiff.Guid) return OfficeImageFormat.Tiff;
                    if (f.Guid == System.Drawing.Imaging.ImageFormat.Icon.Guid) return OfficeImageFormat.Icon;
                }
                switch (Path.GetExtension(Uri ?? string.Empty).ToLowerInvariant())
                {
                    case ".jpg": case ".jpeg": return OfficeImageFormat.Jpeg;
                    case ".gif": return OfficeImageFormat.Gif;
                    case ".png": return OfficeImageFormat.Png;
                    case ".bmp": return OfficeImageFormat.Bmp;
                    default: return OfficeImageFormat.None;
                }
            }
        }
    }
}

namespace DevExpress.Office.Services
{
    /// <summary>Names the files images and styles are written to when a document is saved as HTML.</summary>
    public interface IUriProvider
    {
        string CreateImageUri(string rootUri, OfficeImage image, string relativeUri);
        string CreateCssUri(string rootUri, string styleText, string relativeUri);
    }
    public interface IUriProviderService
    {
        void RegisterProvider(IUriProvider provider);
        void UnregisterProvider(IUriProvider provider);
        string CreateImageUri(string rootUri, OfficeImage image, string relativeUri);
    }
    internal class UriProviderService : IUriProviderService
    {
        private readonly List<IUriProvider> providers = new List<IUriProvider>();
        public void RegisterProvider(IUriProvider provider) { if (provider != null) providers.Insert(0, provider); }
        public void UnregisterProvider(IUriProvider provider) => providers.Remove(provider);
        public string CreateImageUri(string rootUri, OfficeImage image, string relativeUri)
        {
            foreach (IUriProvider p in providers)
            {
                string uri = p.CreateImageUri(rootUri, image, relativeUri);
                if (!string.IsNullOrEmpty(uri)) return uri;
            }
            return image.Uri;
        }
    }
}

namespace DevExpress.Office.Internal { internal static class InternalNamespace { } }

namespace DevExpress.Portable.Input
{
    [Flags] public enum PortableKeys { None = 0, Shift = 0x10000, Control = 0x20000, Alt = 0x40000 }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    /// <summary>A position in the document's text.</summary>
    public class DocumentPosition
    {
        public DocumentPosition(int offset) { ToInt = offset; }
        public int ToInt { get; }
        public override string ToString() => ToInt.ToString();
    }
    public class DocumentRange
    {
        public DocumentRange(int start, int length) { Start = new DocumentPosition(start); End = new DocumentPosition(start + length); Length = length; }
        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }
        public int Length { get; }
        public bool Contains(DocumentPosition pos) => pos.ToInt >= Start.ToInt && pos.ToInt <= End.ToInt;
    }

    public class Hyperlink
    {
        internal Hyperlink(DocumentRange range, string uri) { Range = range; NavigateUri = uri; }
        public DocumentRange Range { get; internal set; }
        public string NavigateUri { get; set; }
        public string ToolTip { get; set; }
        public string Target { get; set; }
        public string Anchor { get; set; }
    }
    public class HyperlinkCollection : List<Hyperlink>
    {
        public Hyperlink Create(DocumentRange range) { var h = new Hyperlink(range, string.Empty); Add(h); return h; }
    }

    public class DocumentImageSource
    {
        private DocumentImageSource() { }
        public Image Image { get; private set; }
        public string Uri { get; private set; }
        /// <summary>
        /// This stub keeps only the uri: it loads no image, so Image stays null, and the
        /// serviceProvider argument is ignored. DevExpress instead loads the picture from the given
        /// uri.
        /// </summary>
        public static DocumentImageSource FromUri(string uri, object serviceProvider) => new DocumentImageSource { Uri = uri };
        public static DocumentImageSource FromImage(Image image) => new DocumentImageSource { Image = image };
        public static DocumentImageSource FromFile(string fileName) => new DocumentImageSource { Uri = fileName, Image = File.Exists(fileName) ? Image.FromFile(fileName) : null };
        public static DocumentImageSource FromStream(Stream stream) => new DocumentImageSource { Image = Image.FromStream(stream) };
    }
    public class DocumentImage
    {
        internal DocumentImage(DocumentImageSource source, DocumentRange range) { Image = new OfficeImage(source.Image, source.Uri); Range = range; }
        public OfficeImage Image { get; }
        public DocumentRange Range { get; }
        public string Uri { get => Image.Uri; set => Image.Uri = value; }
        public SizeF Size { get; set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
    }
    public class ReadOnlyDocumentImageCollection : List<DocumentImage>
    {
        public ReadOnlyDocumentImageCollection() { }
        public ReadOnlyDocumentImageCollection(IEnumerable<DocumentImage> items) : base(items) { }
    }
    public class DocumentImageCollection : ReadOnlyDocumentImageCollection
    {
        /// <summary>
        /// In this stub the image never enters the text: the range has length 0 and the document's
        /// text and positions are unchanged. DevExpress inserts an inline picture that takes up one
        /// character of the document at that position.
        /// </summary>
        public DocumentImage Insert(DocumentPosition pos, DocumentImageSource source)
        {
            var img = new DocumentImage(source, new DocumentRange(pos?.ToInt ?? 0, 0));
            Add(img);
            return img;
        }
        public DocumentImage Insert(DocumentPosition pos, Image image) => Insert(pos, DocumentImageSource.FromImage(image));
        public ReadOnlyDocumentImageCollection Get(DocumentRange range) => new ReadOnlyDocumentImageCollection(this.Where(i => i.Range.Start.ToInt >= range.Start.ToInt && i.Range.Start.ToInt <= range.End.ToInt));
    }

    public class CharacterProperties
    {
        public string FontName { get; set; }
        public float? FontSize { get; set; }
        public bool? Bold { get; set; }
        public bool? Italic { get; set; }
        public Color? ForeColor { get; set; }
        public Color? BackColor { get; set; }
    }

    public enum LineNumberingRestart { NewPage, NewSection, Continuous }
    public class SectionLineNumbering { public int CountBy { get; set; } public LineNumberingRestart RestartType { get; set; } public int Start { get; set; } = 1; }
    public class SectionPage
    {
        public DevExpress.Drawing.Printing.DXPaperKind PaperKind { get; set; } = DevExpress.Drawing.Printing.DXPaperKind.A4;
        public bool Landscape { get; set; }
        /// <summary>Width and height in document units (A4 unless set).</summary>
        public float Width { get; set; } = Units.MillimetersToDocumentsF(210);
        public float Height { get; set; } = Units.MillimetersToDocumentsF(297);
    }
    public class SectionMargins
    {
        public float Left { get; set; } = Units.CentimetersToDocumentsF(2.5f);
        public float Right { get; set; } = Units.CentimetersToDocumentsF(2.5f);
        public float Top { get; set; } = Units.CentimetersToDocumentsF(2.5f);
        public float Bottom { get; set; } = Units.CentimetersToDocumentsF(2.5f);
    }
    public class Section
    {
        public SectionPage Page { get; } = new SectionPage();
        public SectionMargins Margins { get; } = new SectionMargins();
        public SectionLineNumbering LineNumbering { get; } = new SectionLineNumbering();
    }

    public class TabInfo { public float Position { get; set; } }
    public class TabInfoCollection : List<TabInfo> { }
    public class Paragraph
    {
        internal Paragraph(int start, int length, int index) { Range = new DocumentRange(start, length); Index = index; }
        public DocumentRange Range { get; }
        public int Index { get; }
        public TabInfoCollection Tabs { get; private set; } = new TabInfoCollection();
        /// <summary>
        /// This stub always returns a new, empty collection and ignores onlyOwnTabs. DevExpress
        /// returns the paragraph's current tab stops for editing. Passing the result to
        /// EndUpdateTabs replaces Tabs wholesale.
        /// </summary>
        public TabInfoCollection BeginUpdateTabs(bool onlyOwnTabs) => new TabInfoCollection();
        public void EndUpdateTabs(TabInfoCollection tabs) { if (tabs != null) Tabs = tabs; }
    }

    public class SyntaxHighlightProperties { public Color? ForeColor { get; set; } public Color? BackColor { get; set; } }
    public class SyntaxHighlightToken
    {
        public SyntaxHighlightToken(int start, int length, SyntaxHighlightProperties properties) { Start = start; Length = length; Properties = properties; }
        public int Start { get; }
        public int Length { get; }
        public int End => Start + Length;
        public SyntaxHighlightProperties Properties { get; }
    }

    public static class DocumentHelper
    {
        public static int GetParagraphStart(Paragraph paragraph) => paragraph.Range.Start.ToInt;
    }

    /// <summary>Where a document's text lives: a RichTextBox (the control) or a string (the document server).</summary>
    internal interface ITextHost
    {
        string Text { get; set; }
        int CaretOffset { get; }
        void Insert(int offset, string text);
        void Highlight(int start, int length, Color color);
    }

    /// <summary>The document: its text, paragraphs (lines), hyperlinks and images.</summary>
    public class Document
    {
        private readonly ITextHost host;
        private int updateCount;
        internal Document(ITextHost host) { this.host = host; }

        public event EventHandler ContentChanged;
        internal void RaiseContentChanged() { if (updateCount == 0) ContentChanged?.Invoke(this, EventArgs.Empty); }

        public string Text
        {
            get => host.Text ?? string.Empty;
            set { Hyperlinks.Clear(); Images.Clear(); host.Text = value ?? string.Empty; RaiseContentChanged(); }
        }
        public bool IsEmpty => string.IsNullOrEmpty(Text);
        public int Length => Text.Length;
        public DocumentRange Range => new DocumentRange(0, Length);
        public DocumentPosition CaretPosition => new DocumentPosition(host.CaretOffset);
        public HyperlinkCollection Hyperlinks { get; } = new HyperlinkCollection();
        public DocumentImageCollection Images { get; } = new DocumentImageCollection();
        public List<Section> Sections { get; } = new List<Section> { new Section() };
        public CharacterProperties DefaultCharacterProperties { get; } = new CharacterProperties();
        public DevExpress.Office.DocumentUnit Unit { get; set; }

        /// <summary>One paragraph per line of the text.</summary>
        public IList<Paragraph> Paragraphs
        {
            get
            {
                var list = new List<Paragraph>();
                string text = Text;
                int start = 0, index = 0;
                for (int i = 0; i <= text.Length; i++)
                {
                    if (i == text.Length || text[i] == '\n')
                    {
                        int end = i > start && text[i - 1] == '\r' ? i - 1 : i;
                        list.Add(new Paragraph(start, end - start, index++));
                        start = i + 1;
                    }
                }
                return list;
            }
        }

        public string GetText(DocumentRange range) => Text.Substring(Math.Min(range.Start.ToInt, Length), Math.Min(range.Length, Math.Max(0, Length - range.Start.ToInt)));
        public DocumentRange InsertText(DocumentPosition pos, string text)
        {
            int at = Math.Max(0, Math.Min(pos?.ToInt ?? 0, Length));
            host.Insert(at, text ?? string.Empty);
            RaiseContentChanged();
            return new DocumentRange(at, text?.Length ?? 0);
        }
        public DocumentRange AppendText(string text) => InsertText(new DocumentPosition(Length), text);
        public void Delete(DocumentRange range) { string t = Text; host.Text = t.Remove(range.Start.ToInt, Math.Min(range.Length, t.Length - range.Start.ToInt)); RaiseContentChanged(); }
        public DocumentPosition CreatePosition(int offset) => new DocumentPosition(offset);
        public DocumentRange CreateRange(int start, int length) => new DocumentRange(start, length);

        /// <summary>Pastes the clipboard's text (as plain text) at the caret.</summary>
        public void Paste(DocumentFormat format)
        {
            // The format argument is ignored: only the clipboard's plain text is inserted, and
            // nothing happens when the clipboard holds no text. DevExpress pastes the clipboard
            // content in the requested format.
            if (System.Windows.Forms.Clipboard.ContainsText()) InsertText(CaretPosition, System.Windows.Forms.Clipboard.GetText());
        }

        /// <summary>
        /// Both overloads return a detached CharacterProperties, and EndUpdateCharacters discards
        /// it, so setting font, size, bold or colours through them changes nothing in this stub. In
        /// DevExpress, the same calls apply the formatting to the range.
        /// </summary>
        public CharacterProperties BeginUpdateCharacters(int start, int length) => new CharacterProperties();
        public CharacterProperties BeginUpdateCharacters(DocumentRange range) => new CharacterProperties();
        public void EndUpdateCharacters(CharacterProperties properties) { }
        /// <summary>Colours the tokens' text (where the text is shown in a control).</summary>
        public void ApplySyntaxHighlight(List<SyntaxHighlightToken> tokens)
        {
            // Only ForeColor is applied: BackColor is ignored, and a token without a ForeColor
            // leaves its text untouched. DevExpress applies both colours from the token's
            // properties.
            foreach (SyntaxHighlightToken t in tokens)
                if (t.Properties?.ForeColor != null) host.Highlight(t.Start, t.Length, t.Properties.ForeColor.Value);
        }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) RaiseContentChanged(); }

        #region HTML
        /// <summary>The document as HTML: a paragraph per line, hyperlinks as links, images after the text.</summary>
        public string HtmlText { get => ToHtml(new HtmlDocumentExporterOptions(), null); set => LoadHtml(value); }

        /// <summary>
        /// Unlike the DevExpress importer, which keeps formatting, this stub keeps only text, line
        /// breaks, link ranges and image positions; styles, fonts and tables other than
        /// tab-separated cells are dropped.
        /// </summary>
        internal void LoadHtml(string html)
        {
            var links = new List<Tuple<int, int, string>>();
            var imgs = new List<Tuple<int, string>>();
            var sb = new StringBuilder();
            string body = html ?? string.Empty;
            Match bm = Regex.Match(body, @"<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (bm.Success) body = bm.Groups[1].Value;
            body = Regex.Replace(body, @"<(style|script|head)[^>]*>.*?</\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            body = Regex.Replace(body, @"\s+", " ");
            int linkStart = -1; string href = null;
            foreach (Match m in Regex.Matches(body, @"<(/?)([a-zA-Z0-9]+)([^>]*)>|([^<]+)"))
            {
                if (m.Groups[4].Success) { sb.Append(WebUtility.HtmlDecode(m.Groups[4].Value)); continue; }
                string tag = m.Groups[2].Value.ToLowerInvariant();
                bool close = m.Groups[1].Value == "/";
                string attrs = m.Groups[3].Value;
                switch (tag)
                {
                    case "br": sb.Append('\n'); break;
                    case "p": case "div": case "tr": case "h1": case "h2": case "h3": case "h4": case "h5": case "h6": case "li": case "table":
                        if (close || sb.Length > 0 && sb[sb.Length - 1] != '\n') { if (sb.Length > 0 && sb[sb.Length - 1] != '\n') sb.Append('\n'); }
                        if (!close && tag == "li") sb.Append("\u2022 ");
                        break;
                    case "td": if (close) sb.Append('\t'); break;
                    case "a":
                        if (!close) { linkStart = sb.Length; href = Attr(attrs, "href"); }
                        else if (linkStart >= 0 && href != null) { links.Add(Tuple.Create(linkStart, sb.Length - linkStart, href)); linkStart = -1; href = null; }
                        break;
                    case "img": imgs.Add(Tuple.Create(sb.Length, Attr(attrs, "src"))); break;
                }
            }
            string text = sb.ToString().TrimEnd('\n').Replace(" \n", "\n").Replace("\n ", "\n");
            Text = text.Replace("\n", Environment.NewLine == "\r\n" ? "\r\n" : "\n");
            foreach (var l in links) Hyperlinks.Add(new Hyperlink(new DocumentRange(l.Item1, l.Item2), l.Item3));
            foreach (var i in imgs) Images.Add(new DocumentImage(DocumentImageSource.FromUri(i.Item2, null), new DocumentRange(i.Item1, 0)));
            RaiseContentChanged();
        }

        private static string Attr(string attrs, string name)
        {
            Match m = Regex.Match(attrs, name + @"\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }

        /// <summary>
        /// Unlike the DevExpress exporter, which writes the document's formatting, this stub writes
        /// unstyled paragraphs. Images are written at the end of their line's paragraph rather than
        /// at their offset. Options other than TargetUri, ExportRootTag and Encoding are ignored.
        /// </summary>
        internal string ToHtml(HtmlDocumentExporterOptions options, IUriProviderService uris)
        {
            string text = Text.Replace("\r\n", "\n");
            var body = new StringBuilder();
            int offset = 0;
            foreach (string line in text.Split('\n'))
            {
                body.Append("<p>");
                int pos = 0;
                foreach (Hyperlink h in Hyperlinks.Where(h => h.Range.Start.ToInt >= offset && h.Range.Start.ToInt < offset + line.Length + 1).OrderBy(h => h.Range.Start.ToInt))
                {
                    int s = h.Range.Start.ToInt - offset, len = Math.Min(h.Range.Length, line.Length - s);
                    if (s < pos || len < 0) continue;
                    body.Append(WebUtility.HtmlEncode(line.Substring(pos, s - pos)));
                    body.Append("<a href=\"").Append(WebUtility.HtmlEncode(h.NavigateUri ?? string.Empty)).Append("\">").Append(WebUtility.HtmlEncode(line.Substring(s, len))).Append("</a>");
                    pos = s + len;
                }
                body.Append(WebUtility.HtmlEncode(line.Substring(pos)));
                foreach (DocumentImage img in Images.Where(i => i.Range.Start.ToInt >= offset && i.Range.Start.ToInt <= offset + line.Length))
                {
                    string uri = uris?.CreateImageUri(options.TargetUri, img.Image, string.Empty) ?? img.Uri;
                    body.Append("<img src=\"").Append(WebUtility.HtmlEncode(uri ?? string.Empty)).Append("\"/>");
                }
                body.Append("</p>");
                offset += line.Length + 1;
            }
            if (options.ExportRootTag == ExportRootTag.Body) return "<body>" + body + "</body>";
            return "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + (options.Encoding ?? Encoding.UTF8).WebName + "\"/></head><body>" + body + "</body></html>";
        }
        #endregion
    }
}
