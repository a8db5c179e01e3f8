// Stands in for DevExpress.Utils.Html: HTML templates (markup and CSS text), a small element tree read from the markup, and the
// element events. There is no CSS engine: elements are laid out as lines of text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.Utils.Html
{
    public enum CssDisplay { None, Block, Inline, InlineBlock, Flex, InlineFlex, Table, TableRow, TableCell, ListItem, Grid, Contents }

    /// <summary>Markup and styles of an HTML template.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class HtmlTemplate
    {
        private string template = string.Empty, styles = string.Empty;
        public HtmlTemplate() { }
        public HtmlTemplate(string template, string styles) { this.template = template ?? string.Empty; this.styles = styles ?? string.Empty; }
        public event EventHandler Changed;
        public string Template { get => template; set { template = value ?? string.Empty; Changed?.Invoke(this, EventArgs.Empty); } }
        public string Styles { get => styles; set { styles = value ?? string.Empty; Changed?.Invoke(this, EventArgs.Empty); } }
        public string Name { get; set; }
        public object Tag { get; set; }
        public void Set(string template, string styles) { this.template = template ?? string.Empty; this.styles = styles ?? string.Empty; Changed?.Invoke(this, EventArgs.Empty); }
        public void Assign(HtmlTemplate source) { if (source != null) Set(source.template, source.styles); }
        public bool IsEmpty => string.IsNullOrEmpty(template);
    }

    public partial class HtmlTemplateCollection : List<HtmlTemplate>
    {
        public HtmlTemplate this[string name] => this.FirstOrDefault(t => t.Name == name);
    }

    public partial class CssStyle
    {
        public CssDisplay? Display { get; private set; }
        public void SetDisplay(CssDisplay display) => Display = display;
        public string this[string property] { get => properties.TryGetValue(property, out var v) ? v : null; set => properties[property] = value; }
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal void Parse(string inline)
        {
            if (string.IsNullOrEmpty(inline)) return;
            foreach (var part in inline.Split(';'))
            {
                var kv = part.Split(new[] { ':' }, 2);
                if (kv.Length != 2) continue;
                var key = kv[0].Trim(); var value = kv[1].Trim();
                properties[key] = value;
                // Display is only ever set to None, from an inline "display: none", and nothing
                // resets it. A later display value in the same attribute or a rule in Styles never
                // clears it. CSS, which DevExpress templates follow, lets the last declaration
                // win. So "display:none; display:block" shows the element there but hides it here.
                if (key.Equals("display", StringComparison.OrdinalIgnoreCase) && value.Equals("none", StringComparison.OrdinalIgnoreCase)) Display = CssDisplay.None;
            }
        }
    }

    public partial class DxHtmlElementBase
    {
        public string TagName { get; internal set; }
        public bool IsLink => TagName == "a" || Attributes.ContainsKey("href");
        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>An element of the template: tag, id, classes, text and children.</summary>
    public partial class DxHtmlElement : DxHtmlElementBase
    {
        private static readonly HashSet<string> blockTags = new HashSet<string> { "div", "p", "li", "ul", "ol", "h1", "h2", "h3", "h4", "h5", "h6", "tr", "table", "section", "header", "footer", "body", "html" };

        public string Id => Attributes.TryGetValue("id", out var v) ? v : null;
        public string ClassName => Attributes.TryGetValue("class", out var v) ? v : string.Empty;
        public IEnumerable<string> Classes => ClassName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        public bool Hidden { get; set; }
        public CssStyle Style { get; } = new CssStyle();
        public DxHtmlElement ParentElement { get; internal set; }
        public List<DxHtmlElement> Children { get; } = new List<DxHtmlElement>();
        public string Text { get; internal set; } = string.Empty;
        public string InnerText { get => Text + string.Concat(Children.Select(c => c.InnerText)); set { Text = value ?? string.Empty; Children.Clear(); } }
        public Rectangle Bounds { get; set; }
        public bool IsBlock => blockTags.Contains(TagName ?? string.Empty);
        public bool IsVisible => !Hidden && Style.Display != CssDisplay.None && (ParentElement == null || ParentElement.IsVisible);
        public string GetAttribute(string name) => Attributes.TryGetValue(name, out var v) ? v : null;
        public void SetAttribute(string name, string value) => Attributes[name] = value;
        public bool HasClass(string name) => Classes.Contains(name);

        public IEnumerable<DxHtmlElement> Descendants()
        {
            foreach (var c in Children) { yield return c; foreach (var d in c.Descendants()) yield return d; }
        }
        public DxHtmlElement FindElementById(string id) => Descendants().FirstOrDefault(e => e.Id == id);
        public IEnumerable<DxHtmlElement> FindElementsByClass(string className) => Descendants().Where(e => e.HasClass(className)).ToList();
        public IEnumerable<DxHtmlElement> FindElementsByTag(string tag) => Descendants().Where(e => e.TagName == tag).ToList();
    }

    /// <summary>The root of an element tree, read from markup.</summary>
    public partial class DxHtmlRootElement : DxHtmlElement
    {
        private static readonly HashSet<string> voidTags = new HashSet<string> { "br", "img", "input", "hr", "meta", "link" };

        public static DxHtmlRootElement Parse(string markup)
        {
            var root = new DxHtmlRootElement { TagName = "root" };
            DxHtmlElement current = root;
            foreach (Match m in Regex.Matches(markup ?? string.Empty, @"<!--.*?-->|<(/?)([a-zA-Z0-9\-]+)([^>]*?)(/?)>|([^<]+)", RegexOptions.Singleline))
            {
                if (m.Value.StartsWith("<!--")) continue;
                if (m.Groups[5].Success)
                {
                    var text = WebUtility.HtmlDecode(Regex.Replace(m.Groups[5].Value, @"\s+", " "));
                    if (text.Trim().Length == 0) continue;
                    var t = new DxHtmlElement { TagName = "#text", Text = text, ParentElement = current };
                    current.Children.Add(t);
                    continue;
                }
                var tag = m.Groups[2].Value.ToLowerInvariant();
                if (m.Groups[1].Value == "/")
                {
                    var e = current;
                    while (e != null && e != root && e.TagName != tag) e = e.ParentElement;
                    if (e != null && e != root) current = e.ParentElement ?? root;
                    continue;
                }
                var el = new DxHtmlElement { TagName = tag, ParentElement = current };
                foreach (Match a in Regex.Matches(m.Groups[3].Value, @"([a-zA-Z_:\-]+)\s*(?:=\s*(?:""([^""]*)""|'([^']*)'|([^\s""'>]+)))?"))
                    el.Attributes[a.Groups[1].Value] = WebUtility.HtmlDecode(a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Value);
                el.Style.Parse(el.GetAttribute("style"));
                if (el.Attributes.ContainsKey("hidden")) el.Hidden = true;
                current.Children.Add(el);
                if (m.Groups[4].Value != "/" && !voidTags.Contains(tag)) current = el;
            }
            return root;
        }
    }

    public partial class DxHtmlElementEventArgs : EventArgs
    {
        public DxHtmlElementEventArgs(DxHtmlElement element) { Element = element; }
        public DxHtmlElement Element { get; }
        public string ElementId => Element?.Id;
        public bool Handled { get; set; }
    }
    public delegate void DxHtmlElementEventHandler(object sender, DxHtmlElementEventArgs e);

    public partial class DxHtmlElementMouseEventArgs : DxHtmlElementEventArgs
    {
        public DxHtmlElementMouseEventArgs(DxHtmlElement element, MouseEventArgs mouseArgs) : base(element) { MouseArgs = mouseArgs; }
        public MouseEventArgs MouseArgs { get; }
        public MouseButtons Button => MouseArgs?.Button ?? MouseButtons.None;
        public Point Location => MouseArgs?.Location ?? Point.Empty;
        public int X => Location.X;
        public int Y => Location.Y;
        public HtmlHitInfo HitInfo => new HtmlHitInfo(Element);
    }
    public delegate void DxHtmlElementMouseEventHandler(object sender, DxHtmlElementMouseEventArgs e);

    public partial class HtmlHitInfo
    {
        public HtmlHitInfo(DxHtmlElement element) { Element = element; }
        public DxHtmlElement Element { get; }
        public string Href { get { for (var e = Element; e != null; e = e.ParentElement) { var h = e.GetAttribute("href"); if (h != null) return h; } return null; } }
    }

    public partial class DxHtmlOpenLinkEventArgs : DxHtmlElementMouseEventArgs
    {
        public DxHtmlOpenLinkEventArgs(DxHtmlElement element, MouseEventArgs mouseArgs) : base(element, mouseArgs) { }
    }

    public interface IHtmlContentControl { }

    /// <summary>Routes the element events of a control (a subclass may take over each one).</summary>
    public partial class DxHtmlContext
    {
        private readonly IHtmlContentControl owner;
        public DxHtmlContext() { }
        public DxHtmlContext(IHtmlContentControl owner) { this.owner = owner; }
        public virtual bool GetRightToLeft() => false;
        protected virtual object GetContainerCore() => null;
        protected virtual object SenderCore => owner;
        public virtual DevExpress.Skins.ISkinProvider SkinProvider => null;
        protected virtual void SetCursor(DxHtmlElementBase element) { }
        protected Cursor GetCursor(DxHtmlElementBase element) => element != null && element.IsLink ? Cursors.Hand : Cursors.Default;
        protected virtual void RaiseMouseDownCore(DxHtmlElementMouseEventArgs ev) { }
        protected virtual void RaiseMouseMoveCore(DxHtmlElementMouseEventArgs ev) { }
        protected virtual void RaiseMouseOutCore(DxHtmlElementMouseEventArgs ev) { }
        protected virtual void RaiseMouseOverCore(DxHtmlElementMouseEventArgs ev) { }
        protected virtual void RaiseMouseUpCore(DxHtmlElementMouseEventArgs ev) { }
        protected virtual void RaiseMouseClickCore(DxHtmlElementMouseEventArgs ev) { }
        protected virtual void RaiseMouseDoubleClickCore(DxHtmlElementMouseEventArgs ev) { }
        protected virtual void RaiseFocusCore(DxHtmlElementEventArgs ev) { }
        protected virtual void RaiseBlurCore(DxHtmlElementEventArgs ev) { }
        protected virtual void RaiseLoadCore(DxHtmlElementEventArgs ev) { }
        protected virtual void RaiseOpenLinkCore(DxHtmlOpenLinkEventArgs ev) { }
        protected virtual void OnSelectionChangedCallback(DxHtmlRootElement rootElement) { }
        protected virtual void OnInvalidatedCallback(DxHtmlRootElement rootElement) { }

        public void MouseDown(DxHtmlElementMouseEventArgs e) => RaiseMouseDownCore(e);
        public void MouseUp(DxHtmlElementMouseEventArgs e) => RaiseMouseUpCore(e);
        public void MouseMove(DxHtmlElementMouseEventArgs e) { SetCursor(e.Element); RaiseMouseMoveCore(e); }
        public void MouseOver(DxHtmlElementMouseEventArgs e) => RaiseMouseOverCore(e);
        public void MouseOut(DxHtmlElementMouseEventArgs e) => RaiseMouseOutCore(e);
        public void MouseClick(DxHtmlElementMouseEventArgs e) => RaiseMouseClickCore(e);
        public void MouseDoubleClick(DxHtmlElementMouseEventArgs e) => RaiseMouseDoubleClickCore(e);
        public void OpenLink(DxHtmlOpenLinkEventArgs e) => RaiseOpenLinkCore(e);
        public void Load(DxHtmlRootElement root) => RaiseLoadCore(new DxHtmlElementEventArgs(root));
        public void Invalidated(DxHtmlRootElement root) => OnInvalidatedCallback(root);
        public object Container => GetContainerCore();
        public object Sender => SenderCore;
    }

    public static partial class DxHtmlBinderHelper
    {
        public static object FindContainer(Control control) { for (var c = control; c != null; c = c.Parent) if (c is Form || c is UserControl) return c; return null; }
    }

    public static partial class DxHtmlElementExtensions
    {
        public static bool IsVisible(this DxHtmlElement element) => element != null && element.IsVisible;
    }

    /// <summary>Images an HTML template refers to by name.</summary>
    public partial class UniversalImageCollection : Dictionary<string, Image>
    {
        /// <summary>The images of an SVG collection, rendered, under their names.</summary>
        public static implicit operator UniversalImageCollection(DevExpress.Utils.SvgImageCollection images)
        {
            if (images == null) return null;
            var result = new UniversalImageCollection();
            for (int i = 0; i < images.Count; i++) result[images.GetName(i)] = images.GetImage(i);
            return result;
        }
        public void Add(string name, Image image, bool overwrite) { if (overwrite || !ContainsKey(name)) this[name] = image; }
        /// <summary>Adds a bitmap, or an SVG image rendered at its own size.</summary>
        public void Add(string name, object image) => base.Add(name, image is DevExpress.Utils.Svg.SvgImage svg ? svg.Render(null) : (Image)image);
    }
}

namespace DevExpress.Utils.Html.Internal
{
    internal static class InternalNamespace { }
}
