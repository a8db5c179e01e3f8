// Stands in for DevExpress.XtraEditors.HtmlContentControl: shows the text of an HTML template (elements laid out as lines, hidden
// ones left out) and raises element mouse events for the element under the pointer.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Html;

namespace DevExpress.XtraEditors
{
    public partial class HtmlContentControlScrollInfo
    {
        public HtmlContentControlScrollInfo(HtmlContentControl owner) { VScrollBar = new System.Windows.Forms.VScrollBar { Dock = DockStyle.Right, Visible = false }; }
        public System.Windows.Forms.VScrollBar VScrollBar { get; }
        public void ResetScroll() { if (VScrollBar.Value != 0) VScrollBar.Value = 0; }
    }

    public partial class HtmlContentControl : BaseStyleControl, IHtmlContentControl
    {
        private DxHtmlRootElement root;
        private DxHtmlContext context;
        private HtmlContentControlScrollInfo scrollInfo;
        private DxHtmlElement hot;
        private int scrollOffset;

        public HtmlContentControl()
        {
            HtmlTemplate = new HtmlTemplate();
            HtmlTemplate.Changed += (s, e) => Reload();
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = SystemColors.Window;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public HtmlTemplate HtmlTemplate { get; }
        public UniversalImageCollection HtmlImages { get; set; }
        /// <summary>
        /// DataContext and HtmlImages are never read here, so ${...} bindings stay unfilled and img
        /// elements show no picture, unlike DevExpress, which binds the template to DataContext and
        /// takes images from HtmlImages.
        /// </summary>
        public object DataContext { get; set; }
        public bool AutoScroll { get; set; }
        public bool IsRightToLeft => RightToLeft == RightToLeft.Yes;
        public DxHtmlRootElement Root => root;
        protected DxHtmlContext Context => context ?? (context = CreateHtmlContext());
        protected HtmlContentControlScrollInfo ScrollInfo => scrollInfo ?? (scrollInfo = CreateScrollInfo());

        public event DxHtmlElementMouseEventHandler ElementMouseClick;
        public event DxHtmlElementMouseEventHandler ElementMouseDoubleClick;
        public event DxHtmlElementMouseEventHandler ElementMouseDown;
        public event DxHtmlElementMouseEventHandler ElementMouseUp;
        public event DxHtmlElementMouseEventHandler ElementMouseMove;
        public event DxHtmlElementMouseEventHandler ElementMouseOver;
        public event DxHtmlElementMouseEventHandler ElementMouseOut;

        protected virtual DxHtmlContext CreateHtmlContext() => new DxHtmlContext(this);
        protected virtual HtmlContentControlScrollInfo CreateScrollInfo()
        {
            var info = new HtmlContentControlScrollInfo(this);
            Controls.Add(info.VScrollBar);
            info.VScrollBar.ValueChanged += (s, e) => { scrollOffset = info.VScrollBar.Value; Invalidate(); };
            return info;
        }

        private void Reload()
        {
            root = DxHtmlRootElement.Parse(HtmlTemplate.Template);
            var _ = ScrollInfo;
            Context.Load(root);
            Invalidate();
        }

        public DxHtmlElement FindElementById(string id) => root?.FindElementById(id);
        public IEnumerable<DxHtmlElement> FindElementsByClass(string className) => root?.FindElementsByClass(className) ?? Enumerable.Empty<DxHtmlElement>();
        public IEnumerable<DxHtmlElement> FindElementsByTag(string tag) => root?.FindElementsByTag(tag) ?? Enumerable.Empty<DxHtmlElement>();

        /// <summary>Raises ElementMouseClick (a context subclass calls it for the elements it passes on).</summary>
        public void RaiseElementMouseClick(DxHtmlElementMouseEventArgs e) => ElementMouseClick?.Invoke(this, e);
        public void RaiseElementMouseDown(DxHtmlElementMouseEventArgs e) => ElementMouseDown?.Invoke(this, e);
        public void RaiseElementMouseUp(DxHtmlElementMouseEventArgs e) => ElementMouseUp?.Invoke(this, e);
        public void RaiseElementMouseMove(DxHtmlElementMouseEventArgs e) => ElementMouseMove?.Invoke(this, e);
        public void RaiseElementMouseOver(DxHtmlElementMouseEventArgs e) => ElementMouseOver?.Invoke(this, e);
        public void RaiseElementMouseOut(DxHtmlElementMouseEventArgs e) => ElementMouseOut?.Invoke(this, e);
        /// <summary>Raised when the selected text changes.</summary>
        public event EventHandler SelectedTextChanged;
        public void RaiseSelectedTextChanged() => SelectedTextChanged?.Invoke(this, EventArgs.Empty);
        protected void CheckFocusControl(DxHtmlElement element) { }

        /// <summary>Lays the visible elements out as lines of text and paints them.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Only text is painted here: CSS from the template is not applied, images are not
            // drawn, IsRightToLeft does not change the layout, and text inside a link is simply
            // drawn blue. DevExpress renders the template's full HTML and CSS.
            base.OnPaint(e);
            if (root == null) return;
            int y = Padding.Top - scrollOffset;
            var font = Appearance.Options.UseFont ? Appearance.Font : Font;
            var color = Appearance.Options.UseForeColor ? Appearance.ForeColor : ForeColor;
            var width = Math.Max(1, ClientSize.Width - Padding.Horizontal - (scrollInfo?.VScrollBar.Visible == true ? scrollInfo.VScrollBar.Width : 0));
            y = Layout(e.Graphics, root, Padding.Left, y, width, font, color);
            int total = y + scrollOffset;
            if (scrollInfo != null)
            {
                bool need = AutoScroll && total > ClientSize.Height;
                scrollInfo.VScrollBar.Visible = need;
                if (need) { scrollInfo.VScrollBar.Maximum = total; scrollInfo.VScrollBar.LargeChange = Math.Max(1, ClientSize.Height); }
            }
        }

        private int Layout(Graphics g, DxHtmlElement element, int x, int y, int width, Font font, Color color)
        {
            if (!element.IsVisible) { element.Bounds = Rectangle.Empty; return y; }
            int top = y;
            var line = new List<DxHtmlElement>();
            Action flush = () =>
            {
                if (line.Count == 0) return;
                var text = string.Concat(line.Select(l => l.Text)).Trim();
                var flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;
                var size = TextRenderer.MeasureText(g, text.Length == 0 ? " " : text, font, new Size(width, int.MaxValue), flags);
                var bounds = new Rectangle(x, y, width, size.Height);
                TextRenderer.DrawText(g, text, font, bounds, line.Any(l => l.ParentElement?.IsLink == true) ? Color.Blue : color, flags);
                foreach (var l in line) l.Bounds = bounds;
                y += size.Height;
                line.Clear();
            };
            foreach (var child in element.Children)
            {
                if (child.TagName == "#text") { line.Add(child); continue; }
                if (child.TagName == "br") { flush(); continue; }
                if (child.IsBlock || child.Children.Any(c => c.IsBlock)) { flush(); y = Layout(g, child, x + (child.TagName == "li" ? 12 : 0), y, width, font, color); }
                else
                {
                    if (!child.IsVisible) { child.Bounds = Rectangle.Empty; continue; }
                    foreach (var t in child.Descendants().Where(d => d.TagName == "#text" && d.IsVisible)) line.Add(t);
                    if (child.TagName == "img" || !child.Descendants().Any()) { child.Bounds = new Rectangle(x, y, 16, 16); }
                }
            }
            flush();
            element.Bounds = new Rectangle(x, top, width, Math.Max(0, y - top));
            foreach (var child in element.Children.Where(c => !c.IsBlock && c.TagName != "#text" && c.Bounds == Rectangle.Empty && c.IsVisible))
            {
                var texts = child.Descendants().Where(d => d.TagName == "#text").ToList();
                if (texts.Count > 0) child.Bounds = texts[0].Bounds;
            }
            return y;
        }

        private DxHtmlElement HitTest(Point p)
        {
            if (root == null) return null;
            DxHtmlElement best = null;
            foreach (var e in root.Descendants())
                if (e.IsVisible && e.Bounds.Contains(p) && (e.Id != null || e.IsLink || e.Attributes.Count > 0)) best = e;
            return best;
        }

        private DxHtmlElementMouseEventArgs Args(MouseEventArgs e) { var el = HitTest(e.Location); return el == null ? null : new DxHtmlElementMouseEventArgs(el, e); }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var a = Args(e); if (a == null) return;
            Context.MouseDown(a); if (!a.Handled) ElementMouseDown?.Invoke(this, a);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var a = Args(e); if (a == null) return;
            Context.MouseUp(a); if (!a.Handled) ElementMouseUp?.Invoke(this, a);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            var a = Args(e); if (a == null) return;
            Context.MouseClick(a);
            if (!a.Handled) ElementMouseClick?.Invoke(this, a);
            if (a.Element.IsLink && !a.Handled) Context.OpenLink(new DxHtmlOpenLinkEventArgs(a.Element, e));
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var a = Args(e); if (a == null) return;
            Context.MouseDoubleClick(a); if (!a.Handled) ElementMouseDoubleClick?.Invoke(this, a);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var el = HitTest(e.Location);
            if (el != hot)
            {
                if (hot != null) { var o = new DxHtmlElementMouseEventArgs(hot, e); Context.MouseOut(o); ElementMouseOut?.Invoke(this, o); }
                hot = el;
                if (el != null) { var o = new DxHtmlElementMouseEventArgs(el, e); Context.MouseOver(o); ElementMouseOver?.Invoke(this, o); }
            }
            if (el != null) { var a = new DxHtmlElementMouseEventArgs(el, e); Context.MouseMove(a); ElementMouseMove?.Invoke(this, a); }
            Cursor = el != null && (el.IsLink || el.Id != null) ? Cursors.Hand : Cursors.Default;
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (scrollInfo != null && scrollInfo.VScrollBar.Visible)
                scrollInfo.VScrollBar.Value = Math.Max(0, Math.Min(scrollInfo.VScrollBar.Maximum - scrollInfo.VScrollBar.LargeChange + 1, scrollInfo.VScrollBar.Value - e.Delta / 4));
        }
    }
}
