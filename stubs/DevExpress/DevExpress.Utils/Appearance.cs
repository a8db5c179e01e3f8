// Stands in for DevExpress.Utils appearance objects: plain holders of colours, fonts and text options, with Use* flags.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public partial class TextOptions
    {
        private readonly AppearanceObject owner;
        private HorzAlignment hAlignment;
        private VertAlignment vAlignment;
        private WordWrap wordWrap;
        private Trimming trimming;
        private HKeyPrefix hotkeyPrefix;

        public TextOptions() { }
        public TextOptions(AppearanceObject owner) { this.owner = owner; }

        public HorzAlignment HAlignment { get => hAlignment; set { hAlignment = value; Changed(); } }
        public VertAlignment VAlignment { get => vAlignment; set { vAlignment = value; Changed(); } }
        public WordWrap WordWrap { get => wordWrap; set { wordWrap = value; Changed(); } }
        public Trimming Trimming { get => trimming; set { trimming = value; Changed(); } }
        public HKeyPrefix HotkeyPrefix { get => hotkeyPrefix; set { hotkeyPrefix = value; Changed(); } }

        private void Changed()
        {
            if (owner != null) { owner.Options.UseTextOptions = true; owner.RaiseChanged(); }
        }

        public void Assign(TextOptions source)
        {
            if (source == null) return;
            hAlignment = source.hAlignment; vAlignment = source.vAlignment; wordWrap = source.wordWrap;
            trimming = source.trimming; hotkeyPrefix = source.hotkeyPrefix;
        }

        public StringFormat GetStringFormat()
        {
            var format = new StringFormat(StringFormat.GenericDefault);
            format.Alignment = ToAlignment(hAlignment);
            format.LineAlignment = vAlignment == VertAlignment.Top ? StringAlignment.Near : vAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (wordWrap == WordWrap.NoWrap) format.FormatFlags |= StringFormatFlags.NoWrap;
            if (trimming == Trimming.EllipsisCharacter) format.Trimming = StringTrimming.EllipsisCharacter;
            else if (trimming == Trimming.EllipsisWord) format.Trimming = StringTrimming.EllipsisWord;
            if (hotkeyPrefix == HKeyPrefix.Show) format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            return format;
        }

        /// <summary>
        /// The default options are ignored, so the result is the same as the overload without
        /// arguments; DevExpress takes properties left at Default from defaultOptions.
        /// </summary>
        public StringFormat GetStringFormat(TextOptions defaultOptions) => GetStringFormat();

        internal static StringAlignment ToAlignment(HorzAlignment a) =>
            a == HorzAlignment.Center ? StringAlignment.Center : a == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
    }

    public partial class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }

        public void Assign(AppearanceOptions source)
        {
            if (source == null) return;
            UseBackColor = source.UseBackColor; UseForeColor = source.UseForeColor; UseBorderColor = source.UseBorderColor;
            UseFont = source.UseFont; UseTextOptions = source.UseTextOptions; UseImage = source.UseImage;
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class AppearanceObject : ICloneable, IDisposable
    {
        private static Font defaultFont = Control_DefaultFont();
        private Color backColor = Color.Empty, backColor2 = Color.Empty, foreColor = Color.Empty, borderColor = Color.Empty;
        private Font font;
        private Image image;
        private int updateCount;

        public AppearanceObject() { Options = new AppearanceOptions(); TextOptions = new TextOptions(this); }
        public AppearanceObject(string name) : this() { Name = name; }
        public AppearanceObject(AppearanceObject parent) : this() { ParentAppearance = parent; }
        /// <summary>
        /// The owner is ignored and no reference to it is kept, unlike DevExpress, where the
        /// appearance keeps its owner.
        /// </summary>
        public AppearanceObject(IAppearanceOwner owner, bool reserved) : this() { }
        public AppearanceObject(IAppearanceOwner owner, AppearanceObject parent, string name) : this() { ParentAppearance = parent; Name = name; }

        private static Font Control_DefaultFont() => System.Windows.Forms.Control.DefaultFont;

        public static Font DefaultFont { get => defaultFont; set => defaultFont = value ?? Control_DefaultFont(); }
        public static AppearanceObject EmptyAppearance { get; } = new AppearanceObject("Empty");
        public static AppearanceObject ControlAppearance { get; } = new AppearanceObject("Control");

        public string Name { get; set; }
        public AppearanceObject ParentAppearance { get; set; }
        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }
        public bool IsDisposed { get; private set; }

        public event EventHandler Changed;
        public event EventHandler SizeChanged;
        public event EventHandler PaintChanged;

        internal void RaiseChanged()
        {
            if (updateCount > 0) return;
            Changed?.Invoke(this, EventArgs.Empty);
            PaintChanged?.Invoke(this, EventArgs.Empty);
        }

        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = !value.IsEmpty; RaiseChanged(); } }
        public Color BackColor2 { get => backColor2; set { backColor2 = value; RaiseChanged(); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = !value.IsEmpty; RaiseChanged(); } }
        public Color BorderColor { get => borderColor; set { borderColor = value; Options.UseBorderColor = !value.IsEmpty; RaiseChanged(); } }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
        public Image Image { get => image; set { image = value; Options.UseImage = value != null; RaiseChanged(); } }
        public FontStyle FontStyleDelta { get; set; }
        public float FontSizeDelta { get; set; }

        public Font Font
        {
            get
            {
                if (font != null) return font;
                if (ParentAppearance != null && ParentAppearance != this) return ParentAppearance.Font;
                return DefaultFont;
            }
            set
            {
                font = value;
                Options.UseFont = value != null;
                if (updateCount == 0) SizeChanged?.Invoke(this, EventArgs.Empty);
                RaiseChanged();
            }
        }

        public HorzAlignment HAlignment { get => TextOptions.HAlignment; set => TextOptions.HAlignment = value; }

        public virtual Color GetBackColor() => !backColor.IsEmpty ? backColor : ParentAppearance != null && ParentAppearance != this ? ParentAppearance.GetBackColor() : SystemColors.Window;
        public virtual Color GetForeColor() => !foreColor.IsEmpty ? foreColor : ParentAppearance != null && ParentAppearance != this ? ParentAppearance.GetForeColor() : SystemColors.WindowText;
        public virtual Color GetBorderColor() => borderColor;
        public virtual Font GetFont() => Font;
        /// <summary>
        /// The cache is ignored and a new SolidBrush is made on every call, so the caller must
        /// dispose it; DevExpress hands out brushes held by the GraphicsCache, which the caller
        /// does not dispose.
        /// </summary>
        public Brush GetBackBrush(DevExpress.Utils.Drawing.GraphicsCache cache) => new SolidBrush(GetBackColor());
        public Brush GetForeBrush(DevExpress.Utils.Drawing.GraphicsCache cache) => new SolidBrush(GetForeColor());
        public StringFormat GetStringFormat() => TextOptions.GetStringFormat();
        /// <summary>
        /// As in TextOptions, defaultOptions is ignored here and only this appearance's own
        /// TextOptions shape the format.
        /// </summary>
        public StringFormat GetStringFormat(TextOptions defaultOptions) => TextOptions.GetStringFormat();
        public TextOptions GetTextOptions() => TextOptions;

        public SizeF CalcTextSize(Graphics g, string text, int width) =>
            g.MeasureString(text ?? string.Empty, GetFont(), width <= 0 ? int.MaxValue : width, GetStringFormat());
        public SizeF CalcTextSize(DevExpress.Utils.Drawing.GraphicsCache cache, string text, int width) =>
            CalcTextSize(cache.Graphics, text, width);
        public Size CalcDefaultTextSize(Graphics g) => Size.Ceiling(CalcTextSize(g, "Wg", 0));
        public Size CalcDefaultTextSize() { using (var b = new Bitmap(1, 1)) using (var g = Graphics.FromImage(b)) return CalcDefaultTextSize(g); }

        public void DrawBackground(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds)
        {
            using (var brush = new SolidBrush(GetBackColor())) cache.Graphics.FillRectangle(brush, bounds);
        }
        public void DrawBackground(Graphics g, DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds) => DrawBackground(cache, bounds);

        public void DrawString(DevExpress.Utils.Drawing.GraphicsCache cache, string text, Rectangle bounds) =>
            DrawString(cache, text, bounds, GetStringFormat());
        public void DrawString(DevExpress.Utils.Drawing.GraphicsCache cache, string text, Rectangle bounds, StringFormat format)
        {
            using (var brush = new SolidBrush(GetForeColor())) cache.Graphics.DrawString(text ?? string.Empty, GetFont(), brush, bounds, format);
        }
        public void DrawString(DevExpress.Utils.Drawing.GraphicsCache cache, string text, Rectangle bounds, Brush brush) =>
            cache.Graphics.DrawString(text ?? string.Empty, GetFont(), brush, bounds, GetStringFormat());
        public void DrawString(DevExpress.Utils.Drawing.GraphicsCache cache, string text, Rectangle bounds, Font font, Brush brush, StringFormat format) =>
            cache.Graphics.DrawString(text ?? string.Empty, font ?? GetFont(), brush, bounds, format);

        public virtual void Assign(AppearanceObject source)
        {
            if (source == null) return;
            BeginUpdate();
            try
            {
                backColor = source.backColor; backColor2 = source.backColor2; foreColor = source.foreColor; borderColor = source.borderColor;
                font = source.font; image = source.image; GradientMode = source.GradientMode;
                FontStyleDelta = source.FontStyleDelta; FontSizeDelta = source.FontSizeDelta;
                Options.Assign(source.Options); TextOptions.Assign(source.TextOptions);
            }
            finally { EndUpdate(); }
        }
        public void Assign(AppearanceDefault source)
        {
            if (source == null) return;
            if (!source.BackColor.IsEmpty) BackColor = source.BackColor;
            if (!source.ForeColor.IsEmpty) ForeColor = source.ForeColor;
            if (!source.BorderColor.IsEmpty) BorderColor = source.BorderColor;
            if (source.Font != null) Font = source.Font;
            if (source.HAlignment != HorzAlignment.Default) TextOptions.HAlignment = source.HAlignment;
            if (source.VAlignment != VertAlignment.Default) TextOptions.VAlignment = source.VAlignment;
        }
        public void Combine(AppearanceObject source)
        {
            if (source == null) return;
            if (!Options.UseBackColor && source.Options.UseBackColor) BackColor = source.BackColor;
            if (!Options.UseForeColor && source.Options.UseForeColor) ForeColor = source.ForeColor;
            if (!Options.UseFont && source.Options.UseFont) Font = source.Font;
            if (!Options.UseTextOptions && source.Options.UseTextOptions) TextOptions.Assign(source.TextOptions);
        }

        public virtual void Reset()
        {
            BeginUpdate();
            backColor = backColor2 = foreColor = borderColor = Color.Empty; font = null; image = null;
            Options.Assign(new AppearanceOptions()); TextOptions.Assign(new TextOptions());
            EndUpdate();
        }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) RaiseChanged(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public bool ShouldSerialize() => Options.UseBackColor || Options.UseForeColor || Options.UseFont || Options.UseTextOptions || Options.UseBorderColor;

        public virtual object Clone() { var clone = new AppearanceObject(Name); clone.Assign(this); clone.ParentAppearance = ParentAppearance; return clone; }
        public virtual void Dispose() { IsDisposed = true; }
        public override string ToString() => Name ?? base.ToString();
    }

    public partial class FrozenAppearance : AppearanceObject
    {
        public FrozenAppearance() { }
        public FrozenAppearance(AppearanceObject source) { Assign(source); }
    }

    public partial class AppearanceObjectEx : AppearanceObject
    {
        public AppearanceObjectEx() { }
        public AppearanceObjectEx(string name) : base(name) { }
        public AppearanceObjectEx(IAppearanceOwner owner, AppearanceObject parent, string name) : base(owner, parent, name) { }
        public AppearanceOptionsEx OptionsEx { get; } = new AppearanceOptionsEx();
    }

    public partial class AppearanceOptionsEx
    {
        public bool HighPriority { get; set; }
        public bool AllowBlend { get; set; } = true;
    }

    public interface IAppearanceOwner
    {
        bool IsLoading { get; }
    }

    public partial class AppearanceDefault
    {
        public AppearanceDefault() { }
        public AppearanceDefault(Color foreColor, Color backColor) { ForeColor = foreColor; BackColor = backColor; }
        public AppearanceDefault(Color foreColor, Color backColor, HorzAlignment hAlignment) : this(foreColor, backColor) { HAlignment = hAlignment; }
        public AppearanceDefault(Color foreColor, Color backColor, Font font) : this(foreColor, backColor) { Font = font; }
        public AppearanceDefault(Color foreColor, Color backColor, Color borderColor) : this(foreColor, backColor) { BorderColor = borderColor; }
        public AppearanceDefault(Color foreColor, Color backColor, Color borderColor, Color backColor2) : this(foreColor, backColor, borderColor) { BackColor2 = backColor2; }
        public AppearanceDefault(Color foreColor, Color backColor, HorzAlignment hAlignment, VertAlignment vAlignment) : this(foreColor, backColor, hAlignment) { VAlignment = vAlignment; }

        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
    }

    /// <summary>A named set of appearances (each view/control property holding several AppearanceObjects).</summary>
    public partial class BaseAppearanceCollection : IDisposable
    {
        private readonly Hashtable appearances = new Hashtable();
        private int updateCount;

        public event EventHandler Changed;

        protected AppearanceObject CreateAppearance(string name)
        {
            var a = new AppearanceObject(name);
            a.Changed += (s, e) => OnChanged();
            appearances[name] = a;
            return a;
        }
        protected virtual void CreateAppearances() { }
        protected AppearanceObject GetAppearance(string name)
        {
            var a = appearances[name] as AppearanceObject;
            return a ?? CreateAppearance(name);
        }
        public AppearanceObject this[string name] => GetAppearance(name);
        public ICollection Appearances => appearances.Values;

        protected virtual void OnChanged() { if (updateCount == 0) Changed?.Invoke(this, EventArgs.Empty); }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (--updateCount <= 0) { updateCount = 0; OnChanged(); } }
        public virtual void Assign(BaseAppearanceCollection source)
        {
            if (source == null) return;
            foreach (DictionaryEntry e in source.appearances) GetAppearance((string)e.Key).Assign((AppearanceObject)e.Value);
        }
        public virtual void Reset() { foreach (AppearanceObject a in appearances.Values) a.Reset(); }
        public virtual void Dispose() { }
    }

    /// <summary>Appearance helper used to copy a set of appearances onto another.</summary>
    public static partial class AppearanceHelper
    {
        public static void Combine(AppearanceObject target, AppearanceObject[] sources)
        {
            foreach (var s in sources) target.Combine(s);
        }
    }
}
