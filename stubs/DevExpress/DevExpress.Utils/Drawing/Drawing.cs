// Stands in for DevExpress.Utils.Drawing: the painting helpers (GraphicsCache, ObjectInfoArgs, ObjectPainter) over System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    [Flags]
    /// <summary>What a check box draws: its text and glyph, one of them, or the text without the check.</summary>
    public enum TextGlyphDrawModeEnum { TextGlyph, Text, Glyph, HideCheck }
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>Wraps a Graphics and hands out brushes, pens and fonts (created on demand and disposed with the cache).</summary>
    public partial class GraphicsCache : IDisposable
    {
        private readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
        private readonly Dictionary<Color, Pen> pens = new Dictionary<Color, Pen>();

        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(PaintEventArgs e) : this(e.Graphics) { PaintArgs = e; }
        public GraphicsCache(DXPaintEventArgs e) : this(e.Graphics) { }

        public Graphics Graphics { get; set; }
        public PaintEventArgs PaintArgs { get; }
        public Rectangle ClipRectangle => PaintArgs?.ClipRectangle ?? Rectangle.Round(Graphics.ClipBounds);

        public Brush GetSolidBrush(Color color)
        {
            if (!brushes.TryGetValue(color, out var b)) brushes[color] = b = new SolidBrush(color);
            return b;
        }
        public Pen GetPen(Color color)
        {
            if (!pens.TryGetValue(color, out var p)) pens[color] = p = new Pen(color);
            return p;
        }
        public Pen GetPen(Color color, int width) => new Pen(color, width);
        public Font GetFont(Font font, FontStyle style) => new Font(font, style);
        public Brush GetGradientBrush(Rectangle rect, Color c1, Color c2, LinearGradientMode mode) => new LinearGradientBrush(rect, c1, c2, mode);

        public void FillRectangle(Brush brush, Rectangle rect) => Graphics.FillRectangle(brush, rect);
        public void FillRectangle(Color color, Rectangle rect) => Graphics.FillRectangle(GetSolidBrush(color), rect);
        public void DrawRectangle(Pen pen, Rectangle rect) => Graphics.DrawRectangle(pen, rect);
        public void DrawRectangle(Rectangle rect, Color color) => Graphics.DrawRectangle(GetPen(color), rect);
        public void DrawLine(Pen pen, Point p1, Point p2) => Graphics.DrawLine(pen, p1, p2);
        public void DrawLine(Point p1, Point p2, Color color, int width) { using (var p = new Pen(color, width)) Graphics.DrawLine(p, p1, p2); }
        public void DrawImage(Image image, Rectangle rect) { if (image != null) Graphics.DrawImage(image, rect); }
        public void DrawImage(Image image, Point p) { if (image != null) Graphics.DrawImage(image, p); }
        public void DrawImage(Image image, Rectangle dest, Rectangle src, GraphicsUnit unit) { if (image != null) Graphics.DrawImage(image, dest, src, unit); }
        public void DrawString(string text, Font font, Brush brush, Rectangle rect, StringFormat format) => Graphics.DrawString(text ?? string.Empty, font, brush, rect, format);
        public void DrawString(string text, Font font, Brush brush, RectangleF rect, StringFormat format) => Graphics.DrawString(text ?? string.Empty, font, brush, rect, format);
        public void DrawString(string text, Font font, Brush brush, Rectangle rect) => Graphics.DrawString(text ?? string.Empty, font, brush, rect);
        public SizeF CalcTextSize(string text, Font font, StringFormat format, int maxWidth) => Graphics.MeasureString(text ?? string.Empty, font, maxWidth, format);
        public SizeF CalcTextSize(string text, Font font, StringFormat format, int maxWidth, int maxHeight) => Graphics.MeasureString(text ?? string.Empty, font, new SizeF(maxWidth, maxHeight), format);
        public bool IsNeedDrawRect(Rectangle r) => r.IntersectsWith(ClipRectangle);

        public void Dispose()
        {
            foreach (var b in brushes.Values) b.Dispose();
            foreach (var p in pens.Values) p.Dispose();
            brushes.Clear(); pens.Clear();
        }
    }

    public partial class DXPaintEventArgs : EventArgs
    {
        public DXPaintEventArgs(PaintEventArgs e) { Graphics = e.Graphics; ClipRectangle = e.ClipRectangle; }
        public Graphics Graphics { get; }
        public Rectangle ClipRectangle { get; }
    }

    /// <summary>Graphics for measuring outside a paint event.</summary>
    public partial class GraphicsInfo
    {
        private static readonly GraphicsInfo defaultInfo = new GraphicsInfo();
        private Bitmap bitmap;
        private Graphics graphics;
        public static GraphicsInfo Default => defaultInfo;
        public Graphics Graphics => graphics;
        public GraphicsCache Cache => graphics == null ? null : new GraphicsCache(graphics);
        public Graphics AddGraphics(Graphics g)
        {
            if (g != null) return g;
            if (graphics == null) { bitmap = new Bitmap(1, 1); graphics = Graphics.FromImage(bitmap); }
            return graphics;
        }
        /// <summary>
        /// ReleaseGraphics has an empty body in this stub, and AddGraphics keeps no count of its
        /// callers. The 1×1 bitmap and its Graphics made on first use therefore stay for the life
        /// of the shared Default instance. In DevExpress, each AddGraphics is paired with a
        /// ReleaseGraphics that frees what it made.
        /// </summary>
        public void ReleaseGraphics() { }
    }

    /// <summary>Base of the draw info objects: where to draw.</summary>
    public partial class GraphicsInfoArgs
    {
        public Rectangle Bounds { get; set; }
    }

    public partial class ObjectInfoArgs : GraphicsInfoArgs
    {
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(GraphicsCache cache) { Cache = cache; }
        public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state) { Cache = cache; Bounds = bounds; State = state; }
        public ObjectInfoArgs(Rectangle bounds) { Bounds = bounds; }

        public virtual GraphicsCache Cache { get; set; }
        public Graphics Graphics => Cache?.Graphics;
        public ObjectState State { get; set; }
        public bool RightToLeft { get; set; }
        public virtual void Assign(ObjectInfoArgs info)
        {
            if (info == null) return;
            Bounds = info.Bounds; State = info.State; Cache = info.Cache; RightToLeft = info.RightToLeft;
        }
        public virtual void OffsetContent(int x, int y) { var b = Bounds; b.Offset(x, y); Bounds = b; }
    }

    public partial class StyleObjectInfoArgs : ObjectInfoArgs
    {
        private AppearanceObject appearance;
        public StyleObjectInfoArgs() { }
        public StyleObjectInfoArgs(GraphicsCache cache) : base(cache) { }
        public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) : this(cache, bounds, appearance, ObjectState.Normal) { }
        public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, ObjectState state) : base(cache, bounds, state) { this.appearance = appearance; }
        public AppearanceObject Appearance { get => appearance ?? (appearance = new AppearanceObject()); set => appearance = value; }
        public virtual void SetAppearance(AppearanceObject value) => appearance = value;
        public override void Assign(ObjectInfoArgs info)
        {
            base.Assign(info);
            if (info is StyleObjectInfoArgs s) appearance = s.appearance;
        }
    }

    /// <summary>Draws one kind of object from its info args.</summary>
    public partial class ObjectPainter
    {
        public virtual void DrawCaption(ObjectInfoArgs info, string caption, Font font, Brush brush, Rectangle bounds, StringFormat format) =>
            info?.Graphics?.DrawString(caption ?? string.Empty, font, brush, bounds, format);
        public virtual void DrawObject(ObjectInfoArgs e)
        {
            if (e is StyleObjectInfoArgs s && e.Cache != null && s.Appearance.Options.UseBackColor)
                s.Appearance.DrawBackground(e.Cache, e.Bounds);
        }
        public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e) => e.Bounds;
        public virtual Rectangle CalcObjectMinBounds(ObjectInfoArgs e) => new Rectangle(0, 0, 0, 0);
        public virtual Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) => client;
        public virtual Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e) => CalcBoundsByClientRectangle(e, e.Bounds);
        public virtual Rectangle GetFocusRectangle(ObjectInfoArgs e) => e.Bounds;
        public virtual AppearanceDefault DefaultAppearance => new AppearanceDefault(SystemColors.ControlText, SystemColors.Control);

        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null || e == null) return;
            var old = e.Cache;
            e.Cache = cache;
            try { painter.DrawObject(e); }
            finally { e.Cache = old; }
        }
        public static Rectangle CalcObjectMinBounds(Graphics g, ObjectPainter painter, ObjectInfoArgs e)
        {
            using (var cache = new GraphicsCache(GraphicsInfo.Default.AddGraphics(g)))
            {
                var old = e.Cache;
                e.Cache = cache;
                try { return painter.CalcObjectMinBounds(e); }
                finally { e.Cache = old; }
            }
        }
        public static Rectangle CalcBoundsByClientRectangle(Graphics g, ObjectPainter painter, ObjectInfoArgs e, Rectangle client) =>
            painter.CalcBoundsByClientRectangle(e, client);
        public static Rectangle GetObjectClientRectangle(Graphics g, ObjectPainter painter, ObjectInfoArgs e) => painter.GetObjectClientRectangle(e);
    }

    public partial class StyleObjectPainter : ObjectPainter { }

    public partial class BorderObjectInfoArgs : StyleObjectInfoArgs
    {
        public BorderObjectInfoArgs() { }
        public BorderObjectInfoArgs(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds) : base(cache, bounds, appearance) { }
        public BorderObjectInfoArgs(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds, ObjectState state) : base(cache, bounds, appearance, state) { }
    }

    public partial class BorderPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            if (e.Cache == null) return;
            var color = e is StyleObjectInfoArgs s && !s.Appearance.BorderColor.IsEmpty ? s.Appearance.BorderColor : SystemColors.ControlDark;
            var r = e.Bounds;
            r.Width--; r.Height--;
            e.Cache.DrawRectangle(e.Cache.GetPen(color), r);
        }
        public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e) => Rectangle.Inflate(e.Bounds, -1, -1);
        public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) => Rectangle.Inflate(client, 1, 1);
    }

    public partial class EmptyBorderPainter : BorderPainter
    {
        public override void DrawObject(ObjectInfoArgs e) { }
        public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e) => e.Bounds;
        public override Rectangle CalcBoundsByClientRectangle(ObjectInfoArgs e, Rectangle client) => client;
    }

    public partial class SimpleBorderPainter : BorderPainter { }
    public partial class FlatBorderPainter : BorderPainter { }

    public partial class SkinElementInfo : ObjectInfoArgs
    {
        public SkinElementInfo(DevExpress.Skins.SkinElement element) { Element = element; }
        public SkinElementInfo(DevExpress.Skins.SkinElement element, Rectangle bounds) : this(element) { Bounds = bounds; }
        public DevExpress.Skins.SkinElement Element { get; set; }
        public int ImageIndex { get; set; }
    }

    public partial class SkinElementPainter : ObjectPainter
    {
        public static SkinElementPainter Default { get; } = new SkinElementPainter();
    }

    public partial class HeaderObjectInfoArgs : StyleObjectInfoArgs
    {
        public string Caption { get; set; }
        public Rectangle CaptionRect { get; set; }
        public bool IsTopMost { get; set; }
        public HeaderPositionKind HeaderPosition { get; set; }
    }

    public enum HeaderPositionKind { Left, Center, Right, Special }

    public partial class HeaderObjectPainter : ObjectPainter { }

    /// <summary>Draw info of a group box: its caption, caption appearance and text bounds.</summary>
    public partial class GroupObjectInfoArgs : StyleObjectInfoArgs
    {
        public string Caption { get; set; }
        public Rectangle CaptionBounds { get; set; }
        public Rectangle TextBounds { get; set; }
        public Rectangle ControlClientBounds { get; set; }
        public bool ShowCaption { get; set; } = true;
        public Locations CaptionLocation { get; set; }
        public AppearanceObject AppearanceCaption { get; set; } = new AppearanceObject();
    }
}

namespace DevExpress.Utils.Drawing.Helpers
{
    internal static class HelpersNamespace { }
}

namespace DevExpress.Utils.Drawing.Animation
{
    using DevExpress.Utils.Drawing;
    /// <summary>A control whose parts can be animated.</summary>
    public interface ISupportXtraAnimation { }

    /// <summary>The animations in progress; the stand-in runs none, so there is never a frame to draw.</summary>
    public class XtraAnimator
    {
        public static XtraAnimator Current { get; } = new XtraAnimator();
        /// <summary>Draws the running frame of an object's animation; false when none runs (the caller then draws it still).</summary>
        public bool DrawFrame(GraphicsCache cache, ISupportXtraAnimation anim, object animId) => false;
    }
}

namespace DevExpress.Utils.Paint
{
    using System.Drawing;
    using System.Windows.Forms;
    /// <summary>Paint helpers.</summary>
    public partial class XPaint
    {
        public static XPaint Graphics { get; } = new XPaint();
        public virtual void DrawFocusRectangle(System.Drawing.Graphics g, Rectangle r, Color foreColor, Color backColor) => ControlPaint.DrawFocusRectangle(g, r, foreColor, backColor);
        public virtual void DrawLine(System.Drawing.Graphics g, Pen pen, int x1, int y1, int x2, int y2) => g.DrawLine(pen, x1, y1, x2, y2);
        public virtual void DrawRectangle(System.Drawing.Graphics g, Brush brush, Rectangle r) { using (var pen = new Pen(brush)) g.DrawRectangle(pen, r); }

        /// <summary>Draws text with the first occurrence of matchedText (a prefix, or anywhere when useContains) in highlight colours.</summary>
        public virtual void DrawMultiColorString(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, string text, string matchedText,
            DevExpress.Utils.AppearanceObject appearance, Color highlightForeColor, Color highlightBackColor, bool invert) =>
            DrawMultiColorString(cache, bounds, text, matchedText, appearance, highlightForeColor, highlightBackColor, invert, false);

        public virtual void DrawMultiColorString(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, string text, string matchedText,
            DevExpress.Utils.AppearanceObject appearance, Color highlightForeColor, Color highlightBackColor, bool invert, bool useContains)
        {
            if (cache?.Graphics == null || appearance == null) return;
            text = text ?? string.Empty;
            var format = appearance.GetStringFormat();
            appearance.DrawString(cache, text, bounds, format);
            if (string.IsNullOrEmpty(matchedText)) return;
            int start = useContains ? text.IndexOf(matchedText, StringComparison.CurrentCultureIgnoreCase)
                : text.StartsWith(matchedText, StringComparison.CurrentCultureIgnoreCase) ? 0 : -1;
            if (start < 0) return;
            if (invert) { var c = highlightForeColor; highlightForeColor = highlightBackColor; highlightBackColor = c; }
            var font = appearance.GetFont() ?? Control.DefaultFont;
            var g = cache.Graphics;
            using (var measure = new StringFormat(format) { FormatFlags = format.FormatFlags | StringFormatFlags.MeasureTrailingSpaces })
            {
                measure.SetMeasurableCharacterRanges(new[] { new CharacterRange(start, Math.Min(matchedText.Length, text.Length - start)) });
                var regions = g.MeasureCharacterRanges(text, font, bounds, measure);
                if (regions.Length == 0) return;
                var r = Rectangle.Round(regions[0].GetBounds(g));
                r.Intersect(bounds);
                if (r.IsEmpty) return;
                using (var back = new SolidBrush(highlightBackColor)) g.FillRectangle(back, r);
                var state = g.Save();
                g.SetClip(r);
                using (var fore = new SolidBrush(highlightForeColor)) g.DrawString(text, font, fore, bounds, format);
                g.Restore(state);
            }
        }
    }

}
