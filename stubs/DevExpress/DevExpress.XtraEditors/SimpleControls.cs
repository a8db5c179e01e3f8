// Stands in for the simple DevExpress controls: LabelControl (paints its text), SimpleButton/DropDownButton/CheckButton (host a Button),
// PanelControl (a Panel), GroupControl (a GroupBox), XtraForm, XtraUserControl, XtraScrollableControl, SplitContainerControl, separators, scroll bars.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>Image settings of buttons and labels.</summary>
    /// <summary>Image settings of buttons and labels.</summary>
    public partial class BaseButtonImageOptions : DevExpress.Utils.ImageOptions
    {
        public ImageLocation Location { get; set; }
        public object ImageList { get; set; }
        public Padding ImagePadding { get; set; }
        public int ImageToTextIndent { get; set; } = -1;
        public ImageAlignToText ImageToTextAlignment { get; set; }
    }
    public partial class SimpleButtonImageOptions : BaseButtonImageOptions { }
    public partial class LabelControlImageOptions : BaseButtonImageOptions { public ContentAlignment Alignment { get; set; } }

    public partial class LabelControlAppearanceObject : AppearanceObject { }

    /// <summary>A label: paints its text (Appearance font, colour, alignment); AutoSizeMode sizes it to the text.</summary>
    public partial class LabelControl : BaseStyleControl
    {
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        private bool useMnemonic = true;

        public LabelControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
            TabStop = false;
            BackColor = Color.Transparent;
            ImageOptions.Changed += (s, e) => LayoutChanged();
        }

        protected override Size DefaultSize => new Size(63, 13);
        public LabelControlImageOptions ImageOptions { get; } = new LabelControlImageOptions();
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public ImageAlignToText ImageAlignToText { get; set; }
        [DefaultValue(LabelAutoSizeMode.Default)]
        public LabelAutoSizeMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; AdjustSize(); } }
        public bool AllowHtmlString { get; set; }
        public bool UseMnemonic { get => useMnemonic; set { useMnemonic = value; Invalidate(); } }
        public bool AutoEllipsis { get; set; }
        public bool ShowLineShadow { get; set; }
        public bool LineVisible { get; set; }
        public LabelLineOrientation LineOrientation { get; set; }
        public LineLocation LineLocation { get; set; }
        public LineStyle LineStyle { get; set; }
        public Color LineColor { get; set; }
        [Localizable(true), Bindable(true)]
        public override string Text { get => base.Text; set { base.Text = value; AdjustSize(); Invalidate(); } }

        public event HyperlinkClickEventHandler HyperlinkClick;
        protected virtual void OnHyperlinkClick(HyperlinkClickEventArgs e) => HyperlinkClick?.Invoke(this, e);

        /// <summary>
        /// With AllowHtmlString on, this stub strips the tags and paints only plain text, unlike
        /// the DevExpress LabelControl, which renders the HTML formatting (bold, italic, colour and
        /// similar tags) in the label.
        /// </summary>
        private string PlainText => AllowHtmlString ? HtmlText.Strip(Text) : Text ?? string.Empty;

        private TextFormatFlags Flags
        {
            get
            {
                var f = TextFormatFlags.Default;
                var t = Appearance.TextOptions;
                f |= t.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : t.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
                f |= t.VAlignment == VertAlignment.Bottom ? TextFormatFlags.Bottom : t.VAlignment == VertAlignment.Center ? TextFormatFlags.VerticalCenter : TextFormatFlags.Top;
                if (t.WordWrap == WordWrap.Wrap || autoSizeMode == LabelAutoSizeMode.Vertical) f |= TextFormatFlags.WordBreak;
                if (!useMnemonic) f |= TextFormatFlags.NoPrefix;
                if (AutoEllipsis || t.Trimming == Trimming.EllipsisCharacter) f |= TextFormatFlags.EndEllipsis;
                return f;
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var width = autoSizeMode == LabelAutoSizeMode.Vertical ? Math.Max(1, Width - Padding.Horizontal) : int.MaxValue;
            var s = TextRenderer.MeasureText(PlainText.Length == 0 ? " " : PlainText, Font, new Size(width, int.MaxValue), Flags);
            if (ImageOptions.Image != null) s = new Size(s.Width + ImageOptions.Image.Width + 4, Math.Max(s.Height, ImageOptions.Image.Height));
            return new Size(s.Width + Padding.Horizontal, s.Height + Padding.Vertical);
        }

        protected void AdjustSize()
        {
            if (autoSizeMode == LabelAutoSizeMode.None) return;
            var s = GetPreferredSize(Size.Empty);
            if (autoSizeMode == LabelAutoSizeMode.Vertical) Height = s.Height;
            else if (autoSizeMode == LabelAutoSizeMode.Horizontal) Width = s.Width;
            else Size = s;
        }

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); AdjustSize(); }
        protected override void OnAppearanceChanged() { base.OnAppearanceChanged(); AdjustSize(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); if (autoSizeMode == LabelAutoSizeMode.Vertical) BeginInvokeAdjust(); }
        private bool adjusting;
        private void BeginInvokeAdjust() { if (adjusting) return; adjusting = true; try { AdjustSize(); } finally { adjusting = false; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var r = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            if (ImageOptions.Image != null)
            {
                e.Graphics.DrawImage(ImageOptions.Image, r.Left, r.Top + (r.Height - ImageOptions.Image.Height) / 2);
                r.X += ImageOptions.Image.Width + 4; r.Width -= ImageOptions.Image.Width + 4;
            }
            var color = Enabled ? (Appearance.Options.UseForeColor ? Appearance.ForeColor : ForeColor) : SystemColors.GrayText;
            TextRenderer.DrawText(e.Graphics, PlainText, Font, r, color, Flags);
            // In this stub the line is always drawn horizontally, to the right of the text, with a
            // plain pen. LineOrientation, LineLocation, LineStyle and ShowLineShadow are stored
            // but ignored here, while the DevExpress label takes them into account.
            if (LineVisible)
                using (var pen = new Pen(LineColor.IsEmpty ? SystemColors.ControlDark : LineColor))
                {
                    var textWidth = TextRenderer.MeasureText(PlainText, Font).Width + 4;
                    if (textWidth < Width) e.Graphics.DrawLine(pen, textWidth, Height / 2, Width, Height / 2);
                }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (AllowHtmlString)
            {
                var href = HtmlText.FirstLink(Text);
                if (href != null) OnHyperlinkClick(new HyperlinkClickEventArgs(href, PlainText) { MouseArgs = e });
            }
        }

        protected override bool ProcessMnemonic(char charCode)
        {
            if (!useMnemonic || !IsMnemonic(charCode, Text) || Parent == null) return false;
            Parent.SelectNextControl(this, true, true, true, false);
            return true;
        }
    }

    public enum LabelLineOrientation { Default, Horizontal, Vertical }
    public enum LineLocation { Default, Top, Bottom, Left, Right, Center }
    public enum LineStyle { Default, Solid, Dash, Dot }

    /// <summary>Plain-text form of the small HTML the labels allow.</summary>
    internal static class HtmlText
    {
        public static string Strip(string html)
        {
            if (string.IsNullOrEmpty(html)) return string.Empty;
            var s = System.Text.RegularExpressions.Regex.Replace(html, @"<br\s*/?>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            s = System.Text.RegularExpressions.Regex.Replace(s, "<[^>]*>", string.Empty);
            return System.Net.WebUtility.HtmlDecode(s);
        }
        public static string FirstLink(string html)
        {
            if (string.IsNullOrEmpty(html)) return null;
            var m = System.Text.RegularExpressions.Regex.Match(html, "<href\\s*=\\s*\"?([^\">]*)\"?\\s*>|<a\\s+href\\s*=\\s*\"([^\"]*)\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return m.Success ? (m.Groups[1].Success && m.Groups[1].Length > 0 ? m.Groups[1].Value : m.Groups[2].Value) : null;
        }
    }

    /// <summary>Base of the buttons: hosts a System.Windows.Forms.Button that gives the look, focus and keyboard; clicks are raised on this control.</summary>
    [DefaultEvent("Click")]
    public partial class BaseButton : BaseStyleControl, IButtonControl
    {
        private readonly Button button;
        private DialogResult dialogResult;

        public BaseButton()
        {
            button = new Button { Dock = DockStyle.Fill, UseVisualStyleBackColor = true, UseMnemonic = true };
            button.Click += (s, e) => OnClick(e);
            button.MouseDown += (s, e) => OnMouseDown(e);
            button.MouseUp += (s, e) => OnMouseUp(e);
            button.MouseMove += (s, e) => OnMouseMove(e);
            button.MouseEnter += (s, e) => OnMouseEnter(e);
            button.MouseLeave += (s, e) => OnMouseLeave(e);
            button.KeyDown += (s, e) => OnKeyDown(e);
            button.KeyUp += (s, e) => OnKeyUp(e);
            button.KeyPress += (s, e) => OnKeyPress(e);
            button.GotFocus += (s, e) => OnGotFocus(e);
            Controls.Add(button);
            SetStyle(ControlStyles.Selectable, true);
        }

        protected override Size DefaultSize => new Size(75, 23);
        protected Button InnerButton => button;
        protected internal override Control[] GetInnerControls() => new Control[] { button };

        [Localizable(true)]
        public override string Text { get => base.Text; set { base.Text = value; button.Text = value; } }
        [DefaultValue(DialogResult.None)]
        public DialogResult DialogResult { get => dialogResult; set { dialogResult = value; button.DialogResult = value; } }
        /// <summary>
        /// AllowHtmlDraw is only stored in this stub: the inner Button shows the raw text, tags
        /// included. A DevExpress button renders HTML tags in its caption when this is on.
        /// </summary>
        public bool AllowHtmlDraw { get; set; }
        public bool UseMnemonic { get => button.UseMnemonic; set => button.UseMnemonic = value; }
        public bool ShowFocusRectangle { get; set; } = true;
        /// <summary>False keeps the focus where it is when the button is clicked with the mouse.</summary>
        protected bool FocusOnMouseDown { get => InnerButton.TabStop; set => InnerButton.TabStop = value; }
        public Padding ButtonPadding { get; set; }

        public void NotifyDefault(bool value) => ((IButtonControl)button).NotifyDefault(value);
        public void PerformClick() { if (CanSelect || Visible && Enabled) OnClick(EventArgs.Empty); }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (dialogResult != DialogResult.None && FindForm() is Form f && f.Modal) f.DialogResult = dialogResult;
        }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (!button.Focused && button.CanFocus) button.Focus(); }
        public override bool Focused => base.Focused || button.Focused;
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); button.Enabled = Enabled; }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); button.Font = Font; }
        protected override void OnForeColorChanged(EventArgs e) { base.OnForeColorChanged(e); button.ForeColor = ForeColor; }
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (BackColor != Color.Transparent && BackColor != SystemColors.Control) { button.BackColor = BackColor; button.UseVisualStyleBackColor = false; }
        }
        protected override void OnBackgroundImageChanged(EventArgs e) { base.OnBackgroundImageChanged(e); button.BackgroundImage = BackgroundImage; }
        protected override bool ProcessMnemonic(char charCode)
        {
            if (UseMnemonic && CanSelect && IsMnemonic(charCode, Text)) { PerformClick(); return true; }
            return base.ProcessMnemonic(charCode);
        }
    }

    /// <summary>A push button with an optional image (ImageOptions).</summary>
    public partial class SimpleButton : BaseButton
    {
        private ImageLocation imageLocation;

        public SimpleButton()
        {
            ImageOptions.Changed += (s, e) => UpdateImage();
        }

        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public virtual Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public virtual ImageLocation ImageLocation { get => imageLocation; set { imageLocation = value; ImageOptions.Location = value; UpdateImage(); } }
        public object ImageList { get => ImageOptions.ImageList; set => ImageOptions.ImageList = value; }
        public int ImageIndex { get => ImageOptions.ImageIndex; set { ImageOptions.ImageIndex = value; UpdateImage(); } }
        public bool AllowFocus2 => AllowFocus;
        public bool AutoWidthInLayoutControl { get; set; }
        /// <summary>
        /// PaintStyle is only stored here and never changes the inner Button's look, unlike the
        /// DevExpress button, which paints differently in the Light style.
        /// </summary>
        public PaintStyles PaintStyle { get; set; }

        private void UpdateImage()
        {
            var image = ImageOptions.Image ?? DevExpress.Utils.ImageCollection.GetImageListImage(ImageOptions.ImageList ?? ImageOptions.Images, ImageOptions.ImageIndex);
            InnerButton.Image = image;
            var loc = ImageOptions.Location != ImageLocation.Default ? ImageOptions.Location : imageLocation;
            switch (loc)
            {
                case ImageLocation.TopCenter: InnerButton.ImageAlign = ContentAlignment.TopCenter; InnerButton.TextImageRelation = TextImageRelation.ImageAboveText; break;
                case ImageLocation.MiddleRight: InnerButton.ImageAlign = ContentAlignment.MiddleRight; InnerButton.TextImageRelation = TextImageRelation.TextBeforeImage; break;
                case ImageLocation.MiddleCenter: InnerButton.ImageAlign = ContentAlignment.MiddleCenter; InnerButton.TextImageRelation = TextImageRelation.Overlay; break;
                case ImageLocation.BottomCenter: InnerButton.ImageAlign = ContentAlignment.BottomCenter; InnerButton.TextImageRelation = TextImageRelation.TextAboveImage; break;
                default: InnerButton.ImageAlign = ContentAlignment.MiddleLeft; InnerButton.TextImageRelation = image != null && !string.IsNullOrEmpty(Text) ? TextImageRelation.ImageBeforeText : TextImageRelation.Overlay; break;
            }
        }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); UpdateImage(); }
    }

    public enum PaintStyles { Default, Light }

    /// <summary>A button with a drop-down (a DXPopupMenu or any object with a ShowPopup method) shown by its arrow part.</summary>
    public partial class DropDownButton : SimpleButton
    {
        private object dropDownControl;

        public event EventHandler ArrowButtonClick;
        public event ShowDropDownControlEventHandler ShowDropDownControl;

        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public object DropDownControl { get => dropDownControl; set => dropDownControl = value; }
        public bool IsPopupOpen { get; private set; }

        /// <summary>The arrow part was clicked: the drop-down opens.</summary>
        protected virtual void OnArrowClick()
        {
            ArrowButtonClick?.Invoke(this, EventArgs.Empty);
            ShowDropDown();
        }

        public void ShowDropDown()
        {
            ShowDropDownControl?.Invoke(this, new ShowDropDownControlEventArgs(dropDownControl));
            var p = new Point(0, Height);
            switch (dropDownControl)
            {
                case DXPopupMenu menu: menu.ShowPopup(this, p); break;
                case ContextMenuStrip strip: strip.Show(this, p); break;
                case null: return;
                default:
                    var m = dropDownControl.GetType().GetMethod("ShowPopup", new[] { typeof(Point) });
                    if (m != null) m.Invoke(dropDownControl, new object[] { PointToScreen(p) });
                    break;
            }
            IsPopupOpen = true;
        }
        /// <summary>
        /// This stub only clears the flag and leaves any shown menu or strip open, unlike
        /// DevExpress, where HideDropDown closes the drop-down.
        /// </summary>
        public void HideDropDown() => IsPopupOpen = false;

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && (e.X >= Width - 16 && DropDownArrowStyle != DropDownArrowStyle.Hide)) OnArrowClick();
        }
        protected override void OnClick(EventArgs e)
        {
            if (ActAsDropDown) { OnArrowClick(); return; }
            base.OnClick(e);
        }
        protected override void OnPaint(PaintEventArgs e) => base.OnPaint(e);
    }

    public partial class BaseCheckButton : SimpleButton
    {
        private bool isChecked;
        public event EventHandler CheckedChanged;
        public int GroupIndex { get; set; } = -1;
        public bool AllowAllUnchecked { get; set; }
        [DefaultValue(false)]
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                InnerButton.FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
                if (value && GroupIndex >= 0 && Parent != null)
                    foreach (Control c in Parent.Controls) if (c != this && c is BaseCheckButton b && b.GroupIndex == GroupIndex) b.Checked = false;
            }
        }
        protected override void OnClick(EventArgs e)
        {
            if (GroupIndex < 0 || !Checked || AllowAllUnchecked) Checked = !Checked;
            base.OnClick(e);
        }
    }
    public partial class CheckButton : BaseCheckButton { }

    /// <summary>A panel (a System.Windows.Forms.Panel) with the DevExpress border/appearance settings.</summary>
    public partial class PanelControl : Panel, ISupportInitialize, DevExpress.XtraEditors.Drawing.IPanelControlOwner
    {
        private BorderStyles borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => OnAppearanceChanged();
            LookAndFeel = new UserLookAndFeel(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public AppearanceObject Appearance { get; }
        public UserLookAndFeel LookAndFeel { get; }
        public new BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; UpdatePadding(); Invalidate(); } }
        public bool AllowTouchScroll { get; set; }
        public bool ShowCaption { get; set; }
        public bool UseDisabledStatePainter { get; set; } = true;
        public ToolTipController ToolTipController { get; set; }
        public bool IsLoading { get; private set; }
        public PanelControlContentImageOptions ContentImageOptions { get; } = new PanelControlContentImageOptions();
        public Image ContentImage { get; set; }
        public ContentAlignment ContentImageAlignment { get; set; }

        protected virtual void OnAppearanceChanged()
        {
            if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseFont) Font = Appearance.Font;
            Invalidate();
        }

        protected virtual bool DrawsBorder => borderStyle != BorderStyles.NoBorder;
        private void UpdatePadding() { }
        public override Rectangle DisplayRectangle
        {
            get { var r = base.DisplayRectangle; return DrawsBorder && !(this is GroupControl) ? Rectangle.Inflate(r, -1, -1) : r; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ContentImage != null) e.Graphics.DrawImage(ContentImage, 0, 0);
            if (DrawsBorder && !(this is GroupControl))
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Appearance.Options.UseBorderColor ? Appearance.BorderColor : SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        public virtual void BeginInit() => IsLoading = true;
        public virtual void EndInit() { IsLoading = false; OnLoaded(); }
        protected virtual void OnLoaded() { }
        public virtual void LayoutChanged() => Invalidate();
        protected virtual DevExpress.Utils.Drawing.ObjectPainter CreatePainter() => new DevExpress.Utils.Drawing.ObjectPainter();
    }

    public partial class PanelControlContentImageOptions
    {
        public Image Image { get; set; }
        public ContentAlignment Alignment { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
    }

    /// <summary>A panel with a caption bar (painted above the content).</summary>
    public partial class GroupControl : PanelControl
    {
        private bool showCaption = true;

        public GroupControl()
        {
            AppearanceCaption = new AppearanceObject();
            AppearanceCaption.Changed += (s, e) => { PerformLayout(); Invalidate(); };
            CustomHeaderButtons = new DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection();
        }

        public AppearanceObject AppearanceCaption { get; }
        /// <summary>Lays the caption and client area out again (always when force).</summary>
        protected void CheckInfo(bool force) { if (force || IsHandleCreated) { PerformLayout(); Invalidate(); } }
        public new bool ShowCaption { get => showCaption; set { showCaption = value; PerformLayout(); Invalidate(); } }
        public Locations CaptionLocation { get; set; }
        public GroupStyle GroupStyle { get; set; }
        public GroupElementLocation CaptionImageLocation { get; set; }
        /// <summary>
        /// The custom header buttons are only kept in this collection: this stub never paints them
        /// or raises CustomButtonClick from a click. A DevExpress GroupControl shows them in its
        /// caption bar.
        /// </summary>
        public DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection CustomHeaderButtons { get; }
        public GroupCaptionImageOptions CaptionImageOptions { get; } = new GroupCaptionImageOptions();
        public event CustomButtonEventHandler CustomButtonClick;
        public event CustomButtonCheckedEventHandler CustomButtonChecked;
        public event CustomButtonCheckedEventHandler CustomButtonUnchecked;
        public event GroupCaptionCustomDrawEventHandler CustomDrawCaption;

        protected int CaptionHeight => showCaption ? CaptionFont.Height + 6 : 0;
        /// <summary>Where the group's caption and client area lie (computed from the current size).</summary>
        protected DevExpress.Utils.Drawing.GroupObjectInfoArgs ViewInfo =>
            new DevExpress.Utils.Drawing.GroupObjectInfoArgs { Caption = Text, ShowCaption = showCaption, AppearanceCaption = AppearanceCaption, CaptionBounds = new Rectangle(0, 0, Width, CaptionHeight), ControlClientBounds = DisplayRectangle };
        protected internal int GetTextTopLine() => showCaption ? (CaptionHeight + CaptionFont.Height) / 2 : 0;
        protected internal int GetTextBottomLine() => GetTextTopLine() + CaptionFont.Height;
        protected internal int GetTextLeftLine() => 4 + (CaptionImageOptions.Image != null ? CaptionImageOptions.Image.Width + 4 : 0);
        protected internal int GetTextRightLine() => GetTextLeftLine() + TextRenderer.MeasureText(Text ?? string.Empty, CaptionFont).Width;
        private Font CaptionFont => AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font;

        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = base.DisplayRectangle;
                int top = CaptionHeight + (DrawsBorder ? 1 : 0);
                int side = DrawsBorder ? 1 : 0;
                return new Rectangle(r.X + side, r.Y + top, Math.Max(0, r.Width - 2 * side), Math.Max(0, r.Height - top - side));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var border = SystemColors.ControlDark;
            if (showCaption)
            {
                var cap = new Rectangle(0, 0, Width, CaptionHeight);
                var textX = 4 + (CaptionImageOptions.Image != null ? CaptionImageOptions.Image.Width + 4 : 0);
                Action draw = () =>
                {
                    using (var b = new SolidBrush(AppearanceCaption.Options.UseBackColor && !AppearanceCaption.BackColor.IsEmpty ? AppearanceCaption.BackColor : SystemColors.ControlLight))
                        e.Graphics.FillRectangle(b, cap);
                    if (CaptionImageOptions.Image != null) e.Graphics.DrawImage(CaptionImageOptions.Image, 4, (cap.Height - CaptionImageOptions.Image.Height) / 2);
                    TextRenderer.DrawText(e.Graphics, Text, CaptionFont, new Rectangle(textX, 0, Width - textX, cap.Height),
                        AppearanceCaption.Options.UseForeColor ? AppearanceCaption.ForeColor : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
                };
                var textSize = TextRenderer.MeasureText(Text ?? string.Empty, CaptionFont);
                var args = new GroupCaptionCustomDrawEventArgs(e.Graphics, cap, Text, draw);
                args.Info.TextBounds = new Rectangle(textX, (cap.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
                args.Info.AppearanceCaption.Assign(AppearanceCaption);
                if (!AppearanceCaption.Options.UseFont) args.Info.AppearanceCaption.Font = CaptionFont;
                CustomDrawCaption?.Invoke(this, args);
                if (!args.Handled) draw();
            }
            if (DrawsBorder) ControlPaint.DrawBorder(e.Graphics, ClientRectangle, border, ButtonBorderStyle.Solid);
        }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected void RaiseCustomButtonClick(DevExpress.XtraEditors.ButtonPanel.BaseButtonEventArgs e) => CustomButtonClick?.Invoke(this, e);
    }

    public enum GroupElementLocation { Default, BeforeText, AfterText }
    public partial class GroupCaptionImageOptions : BaseButtonImageOptions { }
    public delegate void CustomButtonEventHandler(object sender, DevExpress.XtraEditors.ButtonPanel.BaseButtonEventArgs e);
    public delegate void CustomButtonCheckedEventHandler(object sender, DevExpress.XtraEditors.ButtonPanel.BaseButtonEventArgs e);

    public partial class GroupCaptionCustomDrawEventArgs : EventArgs
    {
        private readonly Action defaultDraw;
        public GroupCaptionCustomDrawEventArgs(Graphics graphics, Rectangle captionBounds, string caption, Action defaultDraw)
        {
            Graphics = graphics; CaptionBounds = captionBounds; Caption = caption; this.defaultDraw = defaultDraw;
            Cache = new DevExpress.Utils.Drawing.GraphicsCache(graphics);
            Info = new DevExpress.Utils.Drawing.GroupObjectInfoArgs { Caption = caption, CaptionBounds = captionBounds, TextBounds = captionBounds, Bounds = captionBounds, Cache = Cache };
        }
        public Graphics Graphics { get; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Rectangle CaptionBounds { get; }
        public string Caption { get; }
        public bool Handled { get; set; }
        public AppearanceObject Appearance => Info.AppearanceCaption;
        public DevExpress.Utils.Drawing.GroupObjectInfoArgs Info { get; }
        public DevExpress.Utils.Drawing.ObjectPainter Painter { get; } = new DevExpress.Utils.Drawing.ObjectPainter();
        /// <summary>Draws the caption as it is drawn without a handler.</summary>
        public void DefaultDraw() => defaultDraw?.Invoke();
    }
    public delegate void GroupCaptionCustomDrawEventHandler(object sender, GroupCaptionCustomDrawEventArgs e);

    public class FormIconOptions : ImageOptions
    {
        private readonly Form form;
        public FormIconOptions(Form form)
        {
            this.form = form;
            Changed += (s, e) => { if (Image is Bitmap b) try { form.Icon = System.Drawing.Icon.FromHandle(b.GetHicon()); } catch (Exception) { } };
        }
        [DefaultValue(true)] public bool ShowIcon { get => form.ShowIcon; set => form.ShowIcon = value; }
    }

    /// <summary>A record navigator (first/previous/next/last buttons) under a data control.</summary>
    public partial class ControlNavigator : Control { }

    /// <summary>A form with the DevExpress look-and-feel settings.</summary>
    public partial class XtraForm : Form, ISupportLookAndFeel
    {
        /// <summary>The form's own background image (the one the designer stores).</summary>
        [Browsable(false)] public Image BackgroundImageStore { get => base.BackgroundImage; set => base.BackgroundImage = value; }
        bool ISupportLookAndFeel.IgnoreChildren => false;
        public XtraForm()
        {
            LookAndFeel = new UserLookAndFeel(this);
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => OnAppearance_Changed();
        }
        /// <summary>The form's appearance changed: its font and back colour are applied to the form.</summary>
        protected void OnAppearance_Changed()
        {
            if (Appearance.Options.UseFont) Font = Appearance.Font;
            if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor;
        }
        public UserLookAndFeel LookAndFeel { get; }
        public AppearanceObject Appearance { get; }
        public DefaultBoolean AllowFormGlass { get; set; }
        public DefaultBoolean FormBorderEffect { get; set; }
        private FormIconOptions iconOptions;
        /// <summary>The form's icon settings: the image becomes the window icon, ShowIcon shows or hides it.</summary>
        public FormIconOptions IconOptions => iconOptions ?? (iconOptions = new FormIconOptions(this));
        public bool ShowMdiChildCaptionInParentTitle { get; set; }
        public string MdiChildCaptionFormatString { get; set; }
        public HorzAlignment TextAlign { get; set; }
        public bool IsLoading => false;
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    /// <summary>A user control with the DevExpress look-and-feel settings.</summary>
    public partial class XtraUserControl : UserControl, ISupportLookAndFeel
    {
        bool ISupportLookAndFeel.IgnoreChildren => false;
        /// <summary>The appearance the control falls back to (its back colour is applied when set).</summary>
        protected AppearanceDefault DefaultAppearance { get; } = new AppearanceDefault();
        protected virtual bool CheckDoubleScaling => true;
        public XtraUserControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            Appearance = new AppearanceObject();
        }
        public UserLookAndFeel LookAndFeel { get; }
        public AppearanceObject Appearance { get; }
    }

    /// <summary>A scrollable container.</summary>
    public partial class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            Appearance = new AppearanceObject();
            AutoScroll = true;
            SetStyle(ControlStyles.ContainerControl, true);
        }
        public UserLookAndFeel LookAndFeel { get; }
        public AppearanceObject Appearance { get; }
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
        public bool FireScrollEventOnMouseWheel { get; set; }
        public ScrollProperties VerticalScrollProperties => VerticalScroll;
    }
    public partial class XtraScrollEventArgs : ScrollEventArgs { public XtraScrollEventArgs(ScrollEventType type, int newValue) : base(type, newValue) { } }
    public delegate void XtraScrollEventHandler(object sender, XtraScrollEventArgs e);

    /// <summary>Two panels and a splitter between them.</summary>
    public partial class SplitContainerControl : Control, ISupportInitialize
    {
        private readonly Splitter splitter = new Splitter { Width = 5, Height = 5 };
        private bool horizontal = true;
        private int splitterPosition = 100;
        private SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;
        private SplitPanelVisibility panelVisibility = SplitPanelVisibility.Both;

        public SplitContainerControl()
        {
            Panel1 = CreatePanel();
            Panel2 = CreatePanel();
            Controls.Add(Panel2);
            Controls.Add(splitter);
            Controls.Add(Panel1);
            splitter.SplitterMoved += (s, e) => { splitterPosition = horizontal ? Panel1.Width : Panel1.Height; SplitterPositionChanged?.Invoke(this, EventArgs.Empty); SplitterMoved?.Invoke(this, EventArgs.Empty); };
            LookAndFeel = new UserLookAndFeel(this);
            ApplyLayout();
        }

        protected override Size DefaultSize => new Size(300, 200);
        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }
        public UserLookAndFeel LookAndFeel { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public bool Horizontal { get => horizontal; set { horizontal = value; ApplyLayout(); } }
        public int SplitterPosition { get => splitterPosition; set { splitterPosition = value; ApplyLayout(); } }
        public SplitFixedPanel FixedPanel { get => fixedPanel; set { fixedPanel = value; ApplyLayout(); } }
        public SplitPanelVisibility PanelVisibility { get => panelVisibility; set { panelVisibility = value; ApplyLayout(); } }
        public bool IsSplitterFixed { get => !splitter.Enabled; set => splitter.Enabled = !value; }
        public BorderStyles BorderStyle { get; set; }
        public bool ShowCaption { get; set; }
        public bool AllowTouchScroll { get; set; }
        public bool Collapsed { get; set; }
        public SplitCollapsePanel CollapsePanel { get; set; }
        public bool ShowSplitGlyph { get; set; }
        public int SplitterSize => 5;
        public System.Drawing.Image ContentImage { get; set; }
        protected virtual SplitGroupPanel CreatePanel() => new SplitGroupPanel(this);
        protected virtual SplitterControl CreateSplitter() => new SplitterControl();

        public event EventHandler SplitterPositionChanged;
        public event EventHandler SplitterMoved;
        public event EventHandler SplitGroupPanelCollapsed;

        private void ApplyLayout()
        {
            if (Panel1 == null) return;
            SuspendLayout();
            var dock1 = horizontal ? DockStyle.Left : DockStyle.Top;
            Panel1.Visible = panelVisibility != SplitPanelVisibility.Panel2;
            Panel2.Visible = panelVisibility != SplitPanelVisibility.Panel1;
            splitter.Visible = panelVisibility == SplitPanelVisibility.Both;
            if (!Panel1.Visible) { Panel2.Dock = DockStyle.Fill; }
            else if (!Panel2.Visible) { Panel1.Dock = DockStyle.Fill; }
            else
            {
                Panel2.Dock = DockStyle.Fill;
                Panel1.Dock = fixedPanel == SplitFixedPanel.Panel2 ? (horizontal ? DockStyle.Right : DockStyle.Bottom) : dock1;
                splitter.Dock = Panel1.Dock;
                if (fixedPanel == SplitFixedPanel.Panel2)
                {
                    if (horizontal) Panel1.Width = Math.Max(0, Width - splitterPosition - 5); else Panel1.Height = Math.Max(0, Height - splitterPosition - 5);
                }
                else if (horizontal) Panel1.Width = splitterPosition; else Panel1.Height = splitterPosition;
            }
            Controls.SetChildIndex(Panel2, 0);
            Controls.SetChildIndex(splitter, 1);
            Controls.SetChildIndex(Panel1, 2);
            ResumeLayout();
        }

        public SplitGroupPanel GetPanel(int index) => index == 1 ? Panel1 : Panel2;
        /// <summary>
        /// This stub only records the flag: ApplyLayout never reads Collapsed, so no panel is
        /// hidden. In DevExpress, SetPanelCollapsed collapses the panel that CollapsePanel names.
        /// </summary>
        public void SetPanelCollapsed(bool collapsed) { Collapsed = collapsed; }
        public void BeginInit() { }
        public void EndInit() => ApplyLayout();
    }
    public enum SplitCollapsePanel { None, Panel1, Panel2 }

    public partial class SplitGroupPanel : GroupControl
    {
        public SplitGroupPanel(SplitContainerControl owner) { Owner = owner; ShowCaption = false; BorderStyle = BorderStyles.NoBorder; }
        public SplitContainerControl Owner { get; }
        public int MinSize { get; set; }
    }

    /// <summary>A horizontal or vertical separator line.</summary>
    public partial class SeparatorControl : Control, ISupportInitialize
    {
        /// <summary>Designer initialisation: the line is drawn again once it is set up.</summary>
        public void BeginInit() { }
        public void EndInit() => Invalidate();
        public SeparatorControl() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true); TabStop = false; }
        protected override Size DefaultSize => new Size(100, 20);
        public Orientation LineOrientation { get; set; } = Orientation.Horizontal;
        public float LineThickness { get; set; } = 1;
        public Color LineColor { get; set; }
        public DashStyle LineStyle { get; set; }
        public LineAlignment LineAlignment { get; set; }
        public bool AutoSizeMode { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(LineColor.IsEmpty ? SystemColors.ControlDark : LineColor, LineThickness))
            {
                if (LineOrientation == Orientation.Horizontal) e.Graphics.DrawLine(pen, Padding.Left, Height / 2, Width - Padding.Right, Height / 2);
                else e.Graphics.DrawLine(pen, Width / 2, Padding.Top, Width / 2, Height - Padding.Bottom);
            }
        }
    }
    public enum DashStyle { Solid, Dash, Dot, DashDot, DashDotDot }
    public enum LineAlignment { Default, Near, Center, Far }

    public partial class HScrollBar : System.Windows.Forms.HScrollBar
    {
        public ScrollUIMode ScrollBarMode { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
    }
    public partial class VScrollBar : System.Windows.Forms.VScrollBar
    {
        public ScrollUIMode ScrollBarMode { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
    }
    public partial class SplitterControl : Splitter
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
    }

    /// <summary>Message boxes (over System.Windows.Forms.MessageBox).</summary>
    public static partial class XtraMessageBox
    {
        public static bool AllowHtmlText { get; set; }
        public static bool SmartTextWrap { get; set; }
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text);
        public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, text, caption, buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text, caption, buttons, icon, defaultButton);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        /// <summary>
        /// The lookAndFeel argument is ignored and a plain Windows MessageBox is shown, unlike
        /// DevExpress, whose XtraMessageBox paints a skinned dialog that follows the look-and-feel.
        /// AllowHtmlText and SmartTextWrap likewise have no effect on any Show overload in this
        /// stub.
        /// </summary>
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
    }

    public static partial class WindowsFormsSettings
    {
        public static ScrollUIMode ScrollUIMode { get; set; }
        public static DateTimeCulture PreferredDateTimeCulture { get; set; }
        public static DefaultBoolean AllowDpiScale { get; set; }
        public static DefaultBoolean AllowDefaultSvgImages { get; set; }
        public static bool AllowAutoFilterConditionChange { get; set; }
        public static DefaultBoolean AllowHoverAnimation { get; set; }
        public static TouchUIMode TouchUIMode { get; set; }
        public static FontBehavior FontBehavior { get; set; }
        public static DefaultBoolean AnimationMode2 { get; set; }
        /// <summary>
        /// These four methods have empty bodies in this stub. In DevExpress, EnableFormSkins turns
        /// on skinning of form borders and title bars, ForceDirectXPaint switches control painting
        /// to DirectX, and SetDPIAware marks the process as DPI-aware, so none of these takes
        /// effect here.
        /// </summary>
        public static void EnableFormSkins() { }
        public static void ForceDirectXPaint() { }
        public static void SetDPIAware() { }
        public static void LoadApplicationSettings() { }
    }
    public enum DateTimeCulture { Default, CurrentCulture, CurrentUICulture }
    public enum TouchUIMode { Default, True, False }
    public enum FontBehavior { Default, UseTahoma, UseControlFont, UseWindowsFont, UseSegoeUI, ForceTahoma, ForceWindowsFont, ForceSegoeUI }
}

namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IBaseButton { object Tag { get; set; } string Caption { get; set; } bool Visible { get; set; } bool Enabled { get; set; } }
    public interface IButtonProperties { object Tag { get; set; } string Caption { get; set; } bool Visible { get; set; } bool Enabled { get; set; } }
    public interface IButtonsPanel { BaseButtonCollection Buttons { get; } }

    public partial class BaseButtonEventArgs : EventArgs
    {
        public BaseButtonEventArgs(IBaseButton button) { Button = button; }
        public IBaseButton Button { get; }
    }

    public interface IButtonsPanelOwner { }

    public partial class BaseButtonCollection : System.Collections.CollectionBase, System.Collections.Generic.IEnumerable<IBaseButton>
    {
        System.Collections.Generic.IEnumerator<IBaseButton> System.Collections.Generic.IEnumerable<IBaseButton>.GetEnumerator() { foreach (IBaseButton b in List) yield return b; }
        public BaseButtonCollection() { }
        public BaseButtonCollection(IButtonsPanel owner) { Owner = owner; }
        public IButtonsPanel Owner { get; }
        public void RemoveRange(System.Collections.Generic.IEnumerable<IBaseButton> buttons) { foreach (var b in System.Linq.Enumerable.ToList(buttons)) List.Remove(b); }
        public IBaseButton this[int index] => (IBaseButton)List[index];
        public virtual bool Add(IBaseButton button) { if (button == null || List.Contains(button)) return false; List.Add(button); return true; }
        public virtual void AddRange(IBaseButton[] buttons) { foreach (var b in buttons) Add(b); }
    }
}
