// Stands in for DevExpress.XtraEditors.ViewInfo and .Drawing: the layout/painting info objects of the editors. The stand-in lays
// out and paints through the WinForms controls it hosts, so these keep the values the callers set and read.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public partial class BaseControlViewInfo : IDisposable
    {
        public Rectangle Bounds { get; set; }
        public Rectangle ClientRect { get; set; }
        public Rectangle ContentRect { get; set; }
        public ObjectState State { get; set; }
        public bool IsReady { get; set; }
        /// <summary>
        /// In this stub CalcViewInfo only sets IsReady and leaves Bounds, ClientRect, ContentRect
        /// and the other rectangles as the caller set them, unlike DevExpress, where this call lays
        /// out the editor and its parts.
        /// </summary>
        public virtual void CalcViewInfo(Graphics g) { IsReady = true; }
        public virtual void UpdateBoundValues() { }
        public virtual void Dispose() { }
    }

    public partial class BaseStyleControlViewInfo : BaseControlViewInfo
    {
        public BaseStyleControlViewInfo(BaseStyleControl owner) { OwnerControl = owner; PaintAppearance = new AppearanceObject(); if (owner != null) PaintAppearance.Assign(owner.Appearance); }
        public BaseStyleControl OwnerControl { get; }
        public AppearanceObject PaintAppearance { get; }
        public virtual UserLookAndFeel LookAndFeel => OwnerControl?.LookAndFeel ?? UserLookAndFeel.Default;
        public virtual AppearanceDefault DefaultAppearance => CreateDefaultAppearance();
        public virtual void UpdatePaintAppearance() { if (OwnerControl != null) PaintAppearance.Assign(OwnerControl.Appearance); }
        public virtual BorderPainter BorderPainter => new BorderPainter();
        protected virtual AppearanceDefault CreateDefaultAppearance() => new AppearanceDefault(SystemColors.ControlText, SystemColors.Control);
        protected Color GetSystemColor(Color color) => DevExpress.LookAndFeel.LookAndFeelHelper.GetSystemColor(LookAndFeel, color);
        /// <summary>The width of a drop-down arrow part (drop-down buttons).</summary>
        public virtual int ArrowButtonWidth => 16;
        public bool IsArrowButtonContainsPoint(Point p) => OwnerControl != null && p.X >= OwnerControl.Width - ArrowButtonWidth;
    }

    public partial class BaseEditViewInfo : BaseStyleControlViewInfo
    {
        private bool drawFocusRect;
        public BaseEditViewInfo(RepositoryItem item) : base(null) { Item = item; }
        public RepositoryItem Item { get; }
        public BaseEdit OwnerEdit => Item?.OwnerEdit;
        public BaseEdit Owner => OwnerEdit;
        public override UserLookAndFeel LookAndFeel => Item?.LookAndFeel ?? UserLookAndFeel.Default;
        public object EditValue { get; set; }
        public virtual string DisplayText { get; set; }
        /// <summary>Text searched for (incremental search / find panel), painted highlighted in the display text.</summary>
        public string MatchedString { get; set; } = string.Empty;
        public bool MatchedStringUseContains { get; set; }
        public bool IsInvertIncrementalSearchString { get; set; }
        public string ErrorIconText { get; set; }
        public bool ShowErrorIcon { get; set; }
        public bool Focused { get; set; }
        public virtual bool DrawFocusRect { get => drawFocusRect; set => drawFocusRect = value; }
        public bool AllowDrawFocusRect { get; set; }
        public bool AllowDrawContent { get; set; } = true;
        public bool FillBackground { get; set; } = true;
        public bool UseParentBackground { get; set; }
        public int FocusRectThin { get; set; }
        protected Rectangle fFocusRect;
        public Rectangle FocusRect { get => fFocusRect; set => fFocusRect = value; }
        public virtual bool IsSupportIncrementalSearch => false;
        public EditorButtonObjectInfoArgs PressedInfo { get; set; }
        public EditorButtonObjectInfoArgs HotInfo { get; set; }
        public InplaceType InplaceType { get; set; }
        public DetailLevel DetailLevel { get; set; }
        public Rectangle MaskBoxRect { get; set; }
        public Rectangle ErrorIconBounds { get; set; }
        public virtual bool IsRequiredUpdateOnMouseMove => false;
        public virtual ToolTipControlInfo GetToolTipInfo(Point point) => null;
        /// <summary>
        /// The hit info returned here only records the point and leaves HitTest at None whatever
        /// the point hits, whereas DevExpress resolves the point to the part of the editor under
        /// it.
        /// </summary>
        public virtual EditHitInfo CalcHitInfo(Point p) => new EditHitInfo(p);
        public virtual bool DefaultAllowDrawFocusRect => true;
        public virtual Size CalcBestFit(Graphics g)
        {
            var text = DisplayText ?? Item?.GetDisplayText(EditValue) ?? string.Empty;
            return Size.Ceiling(g.MeasureString(text + "W", (Item?.Appearance ?? PaintAppearance).GetFont()));
        }
        protected virtual void UpdateContentRectByFocusRect() { }
        protected virtual void UpdateFromEditor() { if (OwnerEdit != null) { EditValue = OwnerEdit.EditValue; Focused = OwnerEdit.Focused; } }
        public virtual void Assign(BaseControlViewInfo info)
        {
            if (!(info is BaseEditViewInfo e)) return;
            Bounds = e.Bounds; EditValue = e.EditValue; DisplayText = e.DisplayText; Focused = e.Focused;
        }
    }

    public partial class EditHitInfo
    {
        public EditHitInfo(Point hitPoint) { HitPoint = hitPoint; }
        public Point HitPoint { get; }
        public EditHitTest HitTest { get; set; }
        public object HitObject { get; set; }
    }
    public enum EditHitTest { None, Bounds, Button, Glyph, MaskBox, Link }

    public partial class TextEditViewInfo : BaseEditViewInfo
    {
        public TextEditViewInfo(RepositoryItem item) : base(item) { }
        public Rectangle TextRect { get; set; }
        /// <summary>
        /// This stub returns the colour unchanged. DevExpress maps system colours through the
        /// current look and feel or skin.
        /// </summary>
        public new virtual Color GetSystemColor(Color color) => color;
    }
    /// <summary>A view info whose height follows its content at a given width.</summary>
    public interface IHeightAdaptable { int CalcHeight(DevExpress.Utils.Drawing.GraphicsCache cache, int width); }

    public partial class MemoEditViewInfo : TextEditViewInfo, IHeightAdaptable
    {
        public MemoEditViewInfo(RepositoryItem item) : base(item) { }
        /// <summary>Height of the memo's text wrapped at the width, in the editor's font.</summary>
        public virtual int CalcHeight(DevExpress.Utils.Drawing.GraphicsCache cache, int width)
        {
            var text = DisplayText ?? Item?.GetDisplayText(EditValue) ?? string.Empty;
            var font = OwnerEdit?.Font ?? (Item?.Appearance ?? PaintAppearance).GetFont();
            return (int)Math.Ceiling(cache.Graphics.MeasureString(text.Length == 0 ? "W" : text, font, Math.Max(width, 1)).Height);
        }
    }

    public partial class ButtonEditViewInfo : TextEditViewInfo
    {
        public ButtonEditViewInfo(RepositoryItem item) : base(item) { }
        public EditorButtonObjectCollection RightButtons { get; } = new EditorButtonObjectCollection();
        public EditorButtonObjectCollection LeftButtons { get; } = new EditorButtonObjectCollection();
        public EditorButtonPainter EditorButtonPainter { get; set; } = new EditorButtonPainter();
        protected virtual bool IsAutoHotSingleButton => false;
        protected virtual EditorButtonObjectInfoArgs CreateButtonInfo(EditorButton button, int index) => new EditorButtonObjectInfoArgs(button, button.Appearance);
        protected virtual Size CalcMinButtonBounds(EditorButtonObjectInfoArgs info) => new Size(info.Button?.Width > 0 ? info.Button.Width : 16, 16);
        protected virtual bool CalcButtonState(EditorButtonObjectInfoArgs info, int index) => false;
        protected virtual void UpdatePainters() { }
        public virtual ObjectPainter GetButtonPainter(EditorButtonObjectInfoArgs e) => EditorButtonPainter;
        public virtual EditorButtonObjectInfoArgs ButtonInfoById(int buttonId)
        {
            foreach (EditorButtonObjectInfoArgs b in RightButtons) if (b.Button?.Index == buttonId) return b;
            foreach (EditorButtonObjectInfoArgs b in LeftButtons) if (b.Button?.Index == buttonId) return b;
            return null;
        }
        public virtual EditorButtonObjectInfoArgs ButtonInfoByPoint(Point p)
        {
            foreach (EditorButtonObjectInfoArgs b in RightButtons) if (b.Bounds.Contains(p)) return b;
            foreach (EditorButtonObjectInfoArgs b in LeftButtons) if (b.Bounds.Contains(p)) return b;
            return null;
        }
    }
    public partial class EditorButtonObjectCollection : System.Collections.CollectionBase
    {
        public EditorButtonObjectInfoArgs this[int index] => (EditorButtonObjectInfoArgs)List[index];
        public int Add(EditorButtonObjectInfoArgs info) => List.Add(info);
    }
    public partial class PopupBaseEditViewInfo : ButtonEditViewInfo { public PopupBaseEditViewInfo(RepositoryItem item) : base(item) { } }
    public partial class PopupBaseAutoSearchEditViewInfo : PopupBaseEditViewInfo { public PopupBaseAutoSearchEditViewInfo(RepositoryItem item) : base(item) { } }
    public partial class ComboBoxViewInfo : PopupBaseAutoSearchEditViewInfo
    {
        public ComboBoxViewInfo(RepositoryItem item) : base(item) { }
        protected virtual Padding GetTextBoxContentPadding() => Padding.Empty;
    }
    public partial class MRUEditViewInfo : ComboBoxViewInfo { public MRUEditViewInfo(RepositoryItem item) : base(item) { } }
    public partial class ImageComboBoxEditViewInfo : ComboBoxViewInfo { public ImageComboBoxEditViewInfo(RepositoryItem item) : base(item) { } public Rectangle ImageRect { get; set; } }
    public partial class LookUpEditViewInfo : PopupBaseAutoSearchEditViewInfo { public LookUpEditViewInfo(RepositoryItem item) : base(item) { } }
    public partial class DateEditViewInfo : PopupBaseEditViewInfo { public DateEditViewInfo(RepositoryItem item) : base(item) { } }
    public partial class CalcEditViewInfo : PopupBaseEditViewInfo { public CalcEditViewInfo(RepositoryItem item) : base(item) { } }
    public partial class BlobBaseEditViewInfo : PopupBaseEditViewInfo { public BlobBaseEditViewInfo(RepositoryItem item) : base(item) { } }
    public partial class MemoExEditViewInfo : BlobBaseEditViewInfo { public MemoExEditViewInfo(RepositoryItem item) : base(item) { } }
    public partial class PopupContainerEditViewInfo : PopupBaseEditViewInfo { public PopupContainerEditViewInfo(RepositoryItem item) : base(item) { } }
    public partial class ColorEditViewInfo : PopupBaseEditViewInfo { public ColorEditViewInfo(RepositoryItem item) : base(item) { } }
    public partial class BaseSpinEditViewInfo : PopupBaseEditViewInfo { public BaseSpinEditViewInfo(RepositoryItem item) : base(item) { } }
    public partial class HyperLinkEditViewInfo : ButtonEditViewInfo { public HyperLinkEditViewInfo(RepositoryItem item) : base(item) { } }

    public partial class CheckEditViewInfo : BaseEditViewInfo
    {
        public CheckEditViewInfo(RepositoryItem item) : base(item) { }
        public CheckObjectInfoArgs CheckInfo { get; } = new CheckObjectInfoArgs();
        public CheckState CheckState { get; set; }
        public Rectangle CaptionRect { get; set; }
        public Rectangle GlyphRect { get; set; }
        protected virtual void CalcContentRect(Rectangle bounds) { ContentRect = bounds; }
    }
    public partial class CheckObjectInfoArgs : StyleObjectInfoArgs
    {
        public CheckState CheckState { get; set; }
        public string Caption { get; set; }
        public Rectangle GlyphRect { get; set; }
        public Rectangle CaptionRect { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public TextGlyphDrawModeEnum GlyphDrawMode { get; set; }
    }

    public partial class RadioGroupViewInfo : BaseEditViewInfo
    {
        private int lockSelectedIndex;
        public RadioGroupViewInfo(RepositoryItem item) : base(item) { }
        public RadioGroupItemViewInfoCollection ItemsInfo { get; } = new RadioGroupItemViewInfoCollection();
        public int FocusedItemIndex { get; set; } = -1;
        public int HotIndex { get; set; } = -1;
        public int PressedIndex { get; set; } = -1;
        public bool Enabled => OwnerEdit?.Enabled ?? true;
        public ObjectPainter RadioPainter { get; set; } = new ObjectPainter();
        protected bool IsSelectedIndexLocked => lockSelectedIndex > 0;
        public virtual int GetItemIndexByPoint(Point p) { for (int i = 0; i < ItemsInfo.Count; i++) if (ItemsInfo[i].Bounds.Contains(p)) return i; return -1; }
        protected virtual RadioGroupItemViewInfo CreateItemInfo(RadioGroupItem item) => new RadioGroupItemViewInfo(item);
        public virtual Rectangle GetFocusRect(RadioGroupItemViewInfo itemInfo) => itemInfo?.Bounds ?? Rectangle.Empty;
        public virtual void BeginLockSelectedIndex() => lockSelectedIndex++;
        public virtual void EndLockSelectedIndex() { if (lockSelectedIndex > 0) lockSelectedIndex--; }
        private int selectedIndex = -1;
        /// <summary>The index of the item holding the edit value, as last calculated.</summary>
        public int SelectedIndex => selectedIndex;
        /// <summary>Whether CalcConstants may recalculate SelectedIndex while the index is locked.</summary>
        protected bool CanRecalcSelectedIndex { get; set; }
        /// <summary>Takes the owner's value and recalculates SelectedIndex unless the index is locked.</summary>
        protected virtual void CalcConstants()
        {
            UpdateFromEditor();
            if (IsSelectedIndexLocked && !CanRecalcSelectedIndex) return;
            selectedIndex = Item is RepositoryItemRadioGroup rg ? rg.Items.GetItemIndexByValue(EditValue) : -1;
        }
    }
    public partial class RadioGroupItemViewInfo : CheckObjectInfoArgs
    {
        public RadioGroupItemViewInfo() { }
        public RadioGroupItemViewInfo(RadioGroupItem item) { Item = item; Caption = item?.Description; }
        public RadioGroupItemViewInfo(RadioGroupItem item, int index) : this(item) { Index = index; }
        public RadioGroupItemViewInfo(RadioGroupItem item, AppearanceObject appearance) : this(item) { if (appearance != null) Appearance.Assign(appearance); }
        public RadioGroupItem Item { get; set; }
        public int Index { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Focused { get; set; }
    }
    public partial class RadioGroupItemViewInfoCollection : System.Collections.CollectionBase
    {
        public RadioGroupItemViewInfo this[int index] => (RadioGroupItemViewInfo)List[index];
        public int Add(RadioGroupItemViewInfo info) => List.Add(info);
    }
    public partial class PictureEditViewInfo : BaseEditViewInfo { public PictureEditViewInfo(RepositoryItem item) : base(item) { } public Image Image { get; set; } }
    public partial class ProgressBarViewInfo : BaseEditViewInfo { public ProgressBarViewInfo(RepositoryItem item) : base(item) { } public int Position { get; set; } public float Percents { get; set; } }

    public partial class BaseButtonViewInfo : BaseStyleControlViewInfo
    {
        public BaseButtonViewInfo(BaseButton owner) : base(owner) { ButtonInfo = new EditorButtonObjectInfoArgs(new EditorButton(), PaintAppearance); }
        public new BaseButton OwnerControl => (BaseButton)base.OwnerControl;
        public EditorButtonObjectInfoArgs ButtonInfo { get; set; }
        protected virtual ObjectState CalcButtonState(EditorButtonObjectInfoArgs buttonInfo, ObjectState state) => state;
        protected virtual EditorButtonPainter GetButtonPainter() => new EditorButtonPainter();
        protected virtual void UpdateButton(EditorButtonObjectInfoArgs buttonInfo) { }
    }
    public partial class SimpleButtonViewInfo : BaseButtonViewInfo
    {
        public SimpleButtonViewInfo(SimpleButton owner) : base(owner) { }
        public new SimpleButton OwnerControl => (SimpleButton)base.OwnerControl;
        public Rectangle ImageBounds { get; set; }
        public Rectangle TextBounds { get; set; }
        public virtual Image Image => OwnerControl?.Image;
    }
    public partial class DropDownButtonViewInfo : SimpleButtonViewInfo
    {
        public DropDownButtonViewInfo(DropDownButton owner) : base(owner) { }
        public DropDownButtonObjectInfoArgs DropDownInfo { get; set; }
        public Rectangle DropDownButtonBounds { get; set; }

        protected virtual bool IsButtonEnabled(EditorButton button) => button == null || button.Enabled;
        protected virtual bool UpdateObjectState(bool checkDesignMode) => false;
    }
    public partial class DropDownButtonObjectInfoArgs : EditorButtonObjectInfoArgs
    {
        public DropDownButtonObjectInfoArgs(GraphicsCache cache, EditorButton button, AppearanceObject appearance) : base(cache, button, appearance) { }
        public DropDownButtonObjectInfoArgs(EditorButton button, AppearanceObject appearance) : base(button, appearance) { }
        public DropDownButtonObjectInfoArgs(GraphicsCache cache, DropDownButtonViewInfo viewInfo, EditorButton button, AppearanceObject appearance) : base(cache, button, appearance) { ViewInfo = viewInfo; }
        public DropDownButtonObjectInfoArgs(DropDownButtonViewInfo viewInfo, EditorButton button, AppearanceObject appearance) : base(button, appearance) { ViewInfo = viewInfo; }
        public DropDownButtonViewInfo ViewInfo { get; }
    }
    public partial class CheckButtonViewInfo : SimpleButtonViewInfo { public CheckButtonViewInfo(SimpleButton owner) : base(owner) { } }
    public partial class LabelControlViewInfo : BaseStyleControlViewInfo
    {
        public LabelControlViewInfo(BaseStyleControl owner) : base(owner) { }
        public Rectangle TextRect { get; set; }
        public Rectangle ImageBounds { get; set; }
        public string DisplayText => OwnerControl?.Text;
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    using DevExpress.XtraEditors.ViewInfo;

    /// <summary>Draw info of one editor button.</summary>
    public partial class EditorButtonObjectInfoArgs : StyleObjectInfoArgs
    {
        private GraphicsCache cache;
        public EditorButtonObjectInfoArgs(EditorButton button, AppearanceObject backStyle) : this(null, button, backStyle) { }
        public EditorButtonObjectInfoArgs(GraphicsCache cache, EditorButton button, AppearanceObject backStyle) : base(cache, Rectangle.Empty, backStyle) { Button = button; this.cache = cache; }
        public EditorButton Button { get; set; }
        public BaseButtonViewInfo OwnerViewInfo { get; set; }
        public EditorButtonObjectInfoArgs ParentButtonInfo { get; set; }
        public override GraphicsCache Cache { get => cache; set => cache = value; }
        public virtual DevExpress.Utils.Paint.XPaint Paint => DevExpress.Utils.Paint.XPaint.Graphics;
        public bool Transparent { get; set; }
        public bool FillBackground { get; set; } = true;
        public bool Compact { get; set; }
        public bool AllowHtmlDraw { get; set; }
        public bool BuiltIn { get; set; }
        public bool AllowGlyphSkinning { get; set; }
        public bool ShowHotKeyPrefix { get; set; }
        public object HitObject { get; set; }
        public EditHitTest HitTest { get; set; }
        public Image Glyph { get; set; }
        public string Caption => Button?.Caption;
        public bool DrawBackground { get; set; } = true;
        public virtual EditorButtonObjectInfoArgs ArrowButtonInfo => null;
        public virtual EditorButtonObjectInfoArgs BaseButtonInfo => this;
        protected virtual EditorButtonObjectInfoArgs CreateInstance() => new EditorButtonObjectInfoArgs(Cache, Button, Appearance);
        public EditorButtonObjectInfoArgs Clone() { var c = CreateInstance(); c.Assign(this); return c; }
        public virtual bool Compare(EditorButtonObjectInfoArgs info) => info != null && info.Button == Button && info.State == State && info.Bounds == Bounds;
        public override void Assign(ObjectInfoArgs info)
        {
            base.Assign(info);
            if (info is EditorButtonObjectInfoArgs b) { Button = b.Button; Transparent = b.Transparent; FillBackground = b.FillBackground; Glyph = b.Glyph; ParentButtonInfo = b.ParentButtonInfo; }
        }
    }

    public partial class BaseEditPainter : ObjectPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info) { DrawContent(info); DrawFocusRectCore(info); }
        /// <summary>
        /// DrawContent is empty in this stub, so Draw paints only the focus rectangle. DevExpress
        /// editor painters also paint the editor's background, border and content here.
        /// </summary>
        protected virtual void DrawContent(ControlGraphicsInfoArgs info) { }
        protected virtual void DrawFocusRectCore(ControlGraphicsInfoArgs info)
        {
            if (info.ViewInfo is BaseEditViewInfo vi && vi.DrawFocusRect && info.Graphics != null) ControlPaint.DrawFocusRectangle(info.Graphics, vi.FocusRect);
        }
        /// <summary>Draws a frame of the given thickness (the focus frame of editors and cells).</summary>
        protected void DrawRectangle(ControlGraphicsInfoArgs info, Brush brush, Rectangle r, int thin)
        {
            if (info.Graphics == null || thin <= 0) return;
            using (var pen = new Pen(brush, thin)) info.Graphics.DrawRectangle(pen, r);
        }
        public static void DrawFocusRectangle(Graphics g, Rectangle r) => ControlPaint.DrawFocusRectangle(g, r);
    }

    public partial class ControlGraphicsInfoArgs : EventArgs
    {
        public ControlGraphicsInfoArgs(BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) { ViewInfo = viewInfo; Cache = cache; Bounds = bounds; }
        public ControlGraphicsInfoArgs(BaseControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) : this(viewInfo as BaseEditViewInfo, cache, bounds) { }
        public BaseEditViewInfo ViewInfo { get; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache?.Graphics;
        public Rectangle Bounds { get; }
    }

    public partial class TextEditPainter : BaseEditPainter { }
    public partial class MemoEditPainter : TextEditPainter { }
    public partial class ButtonEditPainter : TextEditPainter { }
    /// <summary>Paints a blob (popup text/memo/image) editor: as a button editor.</summary>
    public partial class BlobBaseEditPainter : ButtonEditPainter { }
    /// <summary>Paints a colour editor as a button editor (the swatch is the text box's back colour).</summary>
    public partial class ColorEditPainter : ButtonEditPainter { }
    public partial class ImageComboBoxEditPainter : ButtonEditPainter { }
    public partial class LookUpEditPainter : ButtonEditPainter { public static void DrawListFocusRectangle(Graphics g, Rectangle r) => ControlPaint.DrawFocusRectangle(g, r); }
    public partial class CheckEditPainter : BaseEditPainter { }
    public partial class RadioGroupPainter : BaseEditPainter
    {
        /// <summary>
        /// The items are never drawn in this stub, because this method is empty. DevExpress paints
        /// each radio item's glyph and caption here.
        /// </summary>
        protected virtual void DrawRadioGroupItems(ControlGraphicsInfoArgs info) { }
        protected override void DrawContent(ControlGraphicsInfoArgs info) => DrawRadioGroupItems(info);
    }
    public partial class PictureEditPainter : BaseEditPainter { }
    public partial class ProgressBarPainter : BaseEditPainter { }

    public partial class EditorButtonPainter : ObjectPainter
    {
        public EditorButtonPainter() : this(new ObjectPainter()) { }
        public EditorButtonPainter(ObjectPainter buttonPainter) { ButtonPainter = buttonPainter ?? new ObjectPainter(); }
        /// <summary>The size of the button's image (empty when it has none).</summary>
        protected virtual Size CalcKindSize(EditorButtonObjectInfoArgs e) => e?.Button?.ImageOptions.Image?.Size ?? Size.Empty;
        /// <summary>The size the caption takes in the button's font.</summary>
        protected virtual Size CalcCaptionSize(EditorButtonObjectInfoArgs e)
        {
            var text = e?.Button?.Caption;
            if (string.IsNullOrEmpty(text)) return Size.Empty;
            var font = e.Appearance?.Font ?? SystemFonts.DefaultFont;
            return e.Graphics != null ? Size.Ceiling(e.Graphics.MeasureString(text, font)) : TextRenderer.MeasureText(text, font);
        }
        protected virtual void DrawKindImage(EditorButtonObjectInfoArgs e, Rectangle bounds)
        {
            var image = e?.Button?.ImageOptions.Image;
            if (image != null && e.Graphics != null && !bounds.IsEmpty) e.Graphics.DrawImage(image, bounds);
        }
        protected virtual Brush GetForeBrush(EditorButtonObjectInfoArgs e) => e?.Cache != null && e.Appearance != null ? e.Appearance.GetForeBrush(e.Cache) : SystemBrushes.ControlText;
        public ObjectPainter ButtonPainter { get; }
        public override void DrawObject(ObjectInfoArgs e)
        {
            if (e.Cache == null) return;
            DrawContent(e);
        }
        protected virtual void DrawContent(ObjectInfoArgs e)
        {
            if (!(e is EditorButtonObjectInfoArgs b) || e.Graphics == null) return;
            // This stub paints through the WinForms ButtonRenderer. It always uses
            // SystemFonts.DefaultFont and never passes a focused state, so the button's Appearance
            // font and colours are ignored. DevExpress paints editor buttons with its own
            // look-and-feel or skin painters, using the button's appearance.
            ButtonRenderer.DrawButton(e.Graphics, e.Bounds, b.Button?.DisplayText ?? string.Empty, SystemFonts.DefaultFont, false,
                (e.State & ObjectState.Pressed) != 0 ? System.Windows.Forms.VisualStyles.PushButtonState.Pressed : (e.State & ObjectState.Hot) != 0 ? System.Windows.Forms.VisualStyles.PushButtonState.Hot : System.Windows.Forms.VisualStyles.PushButtonState.Normal);
        }
    }
    /// <summary>Paints editor buttons in the Windows XP theme (drawn as the other editor buttons).</summary>
    public partial class WindowsXPEditorButtonPainter : EditorButtonPainter { }
    public partial class SkinEditorButtonPainter : EditorButtonPainter
    {
        public SkinEditorButtonPainter() { }
        /// <summary>
        /// The provider argument is ignored in this stub and in the constructor below, so this
        /// painter draws exactly as EditorButtonPainter does. The DevExpress skin painter draws
        /// buttons from the provider's skin.
        /// </summary>
        public SkinEditorButtonPainter(UserLookAndFeel provider) { }
        public SkinEditorButtonPainter(DevExpress.Skins.ISkinProvider provider) { }
    }
    public partial class SpinButtonObjectInfoArgs : EditorButtonObjectInfoArgs
    {
        public SpinButtonObjectInfoArgs(GraphicsCache cache, EditorButton button, AppearanceObject appearance) : base(cache, button, appearance)
        {
            UpButton = new EditorButton(ButtonPredefines.SpinUp); DownButton = new EditorButton(ButtonPredefines.SpinDown);
            UpButtonInfo = new EditorButtonObjectInfoArgs(cache, UpButton, appearance) { ParentButtonInfo = this };
            DownButtonInfo = new EditorButtonObjectInfoArgs(cache, DownButton, appearance) { ParentButtonInfo = this };
        }
        public EditorButton UpButton { get; }
        public EditorButton DownButton { get; }
        public EditorButtonObjectInfoArgs UpButtonInfo { get; }
        public EditorButtonObjectInfoArgs DownButtonInfo { get; }
        public DevExpress.XtraEditors.Repository.SpinStyles SpinStyle { get; set; }
        protected override EditorButtonObjectInfoArgs CreateInstance() => new SpinButtonObjectInfoArgs(Cache, Button, Appearance);
    }
    public partial class SpinButtonObjectPainter : EditorButtonPainter
    {
        public SpinButtonObjectPainter() { }
        public SpinButtonObjectPainter(ObjectPainter buttonPainter) : base(buttonPainter) { }
        protected virtual void DrawButton(SpinButtonObjectInfoArgs ee, EditorButtonObjectInfoArgs info, int buttonId) => base.DrawObject(info);
        public override void DrawObject(ObjectInfoArgs e)
        {
            if (!(e is SpinButtonObjectInfoArgs s)) { base.DrawObject(e); return; }
            DrawButton(s, s.UpButtonInfo, 0);
            DrawButton(s, s.DownButtonInfo, 1);
        }
    }

    public interface IPanelControlOwner { }
}

namespace DevExpress.Utils.Drawing
{
    using DevExpress.LookAndFeel;
    using System.Drawing;

    public partial class GroupObjectPainter : ObjectPainter
    {
        public GroupObjectPainter() { }
        /// <summary>
        /// The owner and look-and-feel arguments are dropped by these constructors and by those of
        /// the derived group painters in this stub, so every group painter here behaves alike.
        /// DevExpress uses them to pick the style the group frame is drawn in.
        /// </summary>
        public GroupObjectPainter(DevExpress.XtraEditors.Drawing.IPanelControlOwner owner) { }
        public GroupObjectPainter(DevExpress.XtraEditors.Drawing.IPanelControlOwner owner, UserLookAndFeel provider) { }
        /// <summary>Lays out the caption: the text takes the caption area.</summary>
        protected virtual void CalcCaptionElements(GroupObjectInfoArgs info, Rectangle caption)
        {
            info.CaptionBounds = caption;
            info.TextBounds = caption;
        }
    }
    public partial class FlatGroupObjectPainter : GroupObjectPainter { public FlatGroupObjectPainter() { } public FlatGroupObjectPainter(DevExpress.XtraEditors.Drawing.IPanelControlOwner owner) : base(owner) { } }
    public partial class WindowsXPGroupObjectPainter : GroupObjectPainter { public WindowsXPGroupObjectPainter() { } public WindowsXPGroupObjectPainter(DevExpress.XtraEditors.Drawing.IPanelControlOwner owner) : base(owner) { } public WindowsXPGroupObjectPainter(DevExpress.XtraEditors.Drawing.IPanelControlOwner owner, UserLookAndFeel provider) : base(owner) { } }
    public partial class SkinGroupObjectPainter : GroupObjectPainter
    {
        public SkinGroupObjectPainter() { }
        public SkinGroupObjectPainter(DevExpress.XtraEditors.Drawing.IPanelControlOwner owner, UserLookAndFeel provider) : base(owner) { }
        public SkinGroupObjectPainter(DevExpress.XtraEditors.Drawing.IPanelControlOwner owner, DevExpress.Skins.ISkinProvider provider) : base(owner) { }
    }
}
