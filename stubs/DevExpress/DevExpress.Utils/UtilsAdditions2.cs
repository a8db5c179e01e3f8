// Stands in for more DevExpress.Utils / Data / Skins members the screens use: image options, serializable appearances, resource
// images, scaling, native window hooks, column layout options, the skinned form-caption painter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    /// <summary>Image settings of a control or item (image, large image, svg, index in an image list).</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class ImageOptions
    {
        private Image image;
        public event EventHandler Changed;
        public Image Image { get => image; set { image = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Icon Icon { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public Image LargeImage { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public string ImageUri { get; set; }
        public virtual void Assign(ImageOptions source)
        {
            if (source == null) return;
            Image = source.Image; Icon = source.Icon; SvgImage = source.SvgImage; SvgImageSize = source.SvgImageSize; LargeImage = source.LargeImage;
            ImageIndex = source.ImageIndex; LargeImageIndex = source.LargeImageIndex; Images = source.Images; LargeImages = source.LargeImages; AllowGlyphSkinning = source.AllowGlyphSkinning;
        }
    }

    /// <summary>An appearance the designer writes out (the same as AppearanceObject).</summary>
    public partial class SerializableAppearanceObject : AppearanceObject
    {
        public SerializableAppearanceObject() { }
        public SerializableAppearanceObject(string name) : base(name) { }
    }

    public partial class HideException : Exception
    {
        public HideException() { }
        public HideException(string message) : base(message) { }
    }

    /// <summary>Images kept as resources (strips cut into an image list).</summary>
    public static partial class ResourceImageHelper
    {
        public static ImageCollection CreateImageCollectionFromResources(string name, Assembly asm, Size size)
        {
            var c = new ImageCollection { ImageSize = size };
            var strip = CreateImageFromResources(name, asm);
            if (strip != null) c.Images.AddImageStrip(strip); 
            return c;
        }
        public static ImageList CreateImageListFromResources(string name, Assembly asm, Size size)
        {
            var list = new ImageList { ImageSize = size, ColorDepth = ColorDepth.Depth32Bit };
            var strip = CreateImageFromResources(name, asm);
            if (strip != null) list.Images.AddStrip(strip);
            else for (int i = 0; i < 6; i++) list.Images.Add(new Bitmap(size.Width, size.Height));
            return list;
        }
        public static Image CreateImageFromResources(string name, Assembly asm)
        {
            var stream = asm?.GetManifestResourceStream(name);
            return stream == null ? null : Image.FromStream(stream);
        }
    }

    /// <summary>Scales sizes by a factor (DPI scaling).</summary>
    public static partial class ScaleUtils
    {
        /// <summary>
        /// Starts at 1 by 1 and changes only when code sets it, while DevExpress works the factor
        /// out from the screen DPI.
        /// </summary>
        public static SizeF ScaleFactor { get; set; } = new SizeF(1f, 1f);
        public static int ScaleHorizontal(int value, float factor) => (int)Math.Round(value * factor);
        public static int ScaleVertical(int value, float factor) => (int)Math.Round(value * factor);
        public static int ScaleHorizontal(int value) => ScaleHorizontal(value, ScaleFactor.Width);
        public static int ScaleVertical(int value) => ScaleVertical(value, ScaleFactor.Height);
        public static Size ScaleSize(Size size) => new Size(ScaleHorizontal(size.Width), ScaleVertical(size.Height));
    }

    /// <summary>Which column settings a layout saves.</summary>
    public partial class OptionsColumnLayout : BaseOptions
    {
        public bool StoreAppearance { get; set; }
        public bool StoreAllOptions { get; set; }
        public bool AddNewColumns { get; set; } = true;
        public bool RemoveOldColumns { get; set; } = true;
        public bool StoreLayout { get; set; } = true;
    }

    /// <summary>A NativeWindow on a control's handle: a subclass sees the control's messages first.</summary>
    public partial class ControlNativeWindow : NativeWindow
    {
        public ControlNativeWindow(Control control)
        {
            Control = control;
            if (control == null) return;
            if (control.IsHandleCreated) AssignHandle(control.Handle);
            control.HandleCreated += (s, e) => { if (Handle == IntPtr.Zero) AssignHandle(control.Handle); };
            control.HandleDestroyed += (s, e) => ReleaseHandle();
        }
        public Control Control { get; }
    }

}

namespace DevExpress.Utils.Drawing.Helpers
{
    /// <summary>The Win32 calls the screens make (user32/gdi32).</summary>
    public static partial class NativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left, Top, Right, Bottom;
            public RECT(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
            public RECT(Rectangle r) : this(r.Left, r.Top, r.Right, r.Bottom) { }
            public int Width => Right - Left;
            public int Height => Bottom - Top;
            public Rectangle ToRectangle() => Rectangle.FromLTRB(Left, Top, Right, Bottom);
        }

        [DllImport("user32.dll")] public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);
        [DllImport("user32.dll")] public static extern bool IsZoomed(IntPtr hWnd);
        [DllImport("user32.dll")] public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")] public static extern bool ReleaseCapture();
        [DllImport("user32.dll")] public static extern IntPtr SetCapture(IntPtr hWnd);
        [DllImport("user32.dll")] public static extern IntPtr GetWindowDC(IntPtr hWnd);
        [DllImport("user32.dll")] public static extern IntPtr GetDCEx(IntPtr hWnd, IntPtr hrgnClip, int flags);
        [DllImport("user32.dll")] public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("user32.dll")] public static extern IntPtr TrackPopupMenu(IntPtr hMenu, int uFlags, int x, int y, int nReserved, IntPtr hWnd, IntPtr prcRect);
        [DllImport("gdi32.dll")] public static extern IntPtr CreateRectRgn(int left, int top, int right, int bottom);
        [DllImport("gdi32.dll")] public static extern int CombineRgn(IntPtr dest, IntPtr src1, IntPtr src2, int mode);
    }
}

namespace DevExpress.XtraEditors.ButtonPanel
{
    public enum ImageLocation { Default, BeforeText, AfterText, AboveText, BelowText }
}

namespace DevExpress.Data
{
    public interface IBoundProperty
    {
        string Name { get; }
        string DisplayName { get; }
        Type Type { get; }
        bool IsAggregate { get; }
        bool IsList { get; }
        bool HasChildren { get; }
    }

    public partial class DataController : DevExpress.Data.GridDataController { }

    public partial class SummaryItem
    {
        public DataColumnInfo ColumnInfo { get; set; }
    }

}

namespace DevExpress.Data.Helpers
{
    public partial class ListDataControllerHelper : BaseDataControllerHelper
    {
        public ListDataControllerHelper(DataControllerBase controller) : base(controller) { }
    }
}

namespace DevExpress.Data.Access
{
    /// <summary>Reads a (possibly dotted, "Address.City") property path of an object by reflection.</summary>
    public partial class ComplexPropertyDescriptorReflection : PropertyDescriptor
    {
        private readonly string path;
        private readonly Type componentType;

        public ComplexPropertyDescriptorReflection(object sourceObject, string path) : base(path, null)
        {
            this.path = path; componentType = sourceObject?.GetType() ?? typeof(object);
        }

        private PropertyDescriptor Last(object component, out object owner)
        {
            owner = component;
            PropertyDescriptor p = null;
            var parts = path.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                if (owner == null) return null;
                p = TypeDescriptor.GetProperties(owner)[parts[i]];
                if (p == null) return null;
                if (i < parts.Length - 1) owner = p.GetValue(owner);
            }
            return p;
        }

        public override object GetValue(object component) { var p = Last(component, out var owner); return p == null || owner == null ? null : p.GetValue(owner); }
        public override void SetValue(object component, object value) { var p = Last(component, out var owner); if (p != null && owner != null) p.SetValue(owner, value); }
        public override bool CanResetValue(object component) => false;
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) => false;
        public override Type ComponentType => componentType;
        public override bool IsReadOnly => false;
        public override Type PropertyType => typeof(object);
    }
}

namespace DevExpress.Skins
{
    public static partial class SkinCollectionHelper
    {
        private static readonly HashSet<string> bonus = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Coffee", "Liquid Sky", "London Liquid Sky", "Glass Oceans", "Stardust", "Xmas 2008 Blue", "Valentine", "McSkin", "Summer 2008", "Pumpkin", "Dark Side", "Springtime", "Foggy", "High Contrast", "Seven", "Sharp", "Sharp Plus", "Darkroom", "Blueprint", "Whiteprint" };
        public static bool IsBonusSkin(string skinName) => skinName != null && bonus.Contains(skinName);
    }
}

namespace DevExpress.Skins.XtraForm
{
    public enum FormCaptionButtonKind { None, Close, Maximize, Minimize, Help, Custom, FullScreen, Pin }

    public enum FormCaptionButtonAction { None, Close, Minimize, Maximize, Restore, Iconic, Help, Custom, FullScreen, HeadClose, Windowed }

    /// <summary>A caption button of a form (its draw info: bounds and state).</summary>
    public partial class FormCaptionButton : ObjectInfoArgs
    {
        public FormCaptionButton(FormCaptionButtonKind kind) { Kind = kind; Action = (FormCaptionButtonAction)Enum.Parse(typeof(FormCaptionButtonAction), kind == FormCaptionButtonKind.Pin || kind == FormCaptionButtonKind.None ? "None" : kind.ToString()); }
        public FormCaptionButtonKind Kind { get; }
        private FormCaptionButtonAction action;
        public FormCaptionButtonAction Action { get => action; set => action = value; }
        public bool Inactive { get; set; }
        /// <summary>Sets the action of a maximize/restore button from the window state.</summary>
        public void UpdateAction(IntPtr handle)
        {
            if (Kind != FormCaptionButtonKind.Maximize && Kind != FormCaptionButtonKind.Minimize) return;
            var form = System.Windows.Forms.Control.FromHandle(handle) as Form;
            if (form == null) return;
            if (Kind == FormCaptionButtonKind.Maximize) Action = form.WindowState == FormWindowState.Maximized ? FormCaptionButtonAction.Restore : FormCaptionButtonAction.Maximize;
            else Action = form.WindowState == FormWindowState.Minimized ? FormCaptionButtonAction.Restore : FormCaptionButtonAction.Iconic;
        }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public string ToolTip { get; set; }
    }

    public partial class FormCaptionButtonCollection : IEnumerable<FormCaptionButton>
    {
        public FormCaptionButtonCollection() { }
        public FormCaptionButtonCollection(FormPainter owner) { Owner = owner; }
        public FormPainter Owner { get; }
        private readonly List<FormCaptionButton> buttons = new List<FormCaptionButton>();
        public FormCaptionButton this[FormCaptionButtonKind kind] => buttons.FirstOrDefault(b => b.Kind == kind);
        public FormCaptionButton this[int index] => buttons[index];
        public int Count => buttons.Count;
        public Rectangle ButtonsBounds { get; set; }
        public void Add(FormCaptionButton button) => buttons.Add(button);
        public void Clear() => buttons.Clear();
        public FormCaptionButton GetButton(Point pt) => buttons.FirstOrDefault(b => b.Visible && b.Bounds.Contains(pt));
        public FormCaptionButton GetButton(MouseEventArgs e) => GetButton(e.Location);
        public void Draw(GraphicsCache cache, ObjectPainter painter, bool useClip)
        {
            foreach (var b in buttons) if (b.Visible) { b.Cache = cache; painter?.DrawObject(b); }
        }
        /// <summary>Lays the buttons out right to left inside bounds, before the given right edge; returns the area they take.</summary>
        public Rectangle CalcBounds(Graphics g, ObjectPainter painter, Rectangle bounds, Rectangle rightEdge)
        {
            int x = rightEdge.IsEmpty ? bounds.Right : rightEdge.Left;
            int left = x;
            foreach (var b in buttons.Where(b => b.Visible))
            {
                // Each button here is a square as tall as the given bounds, rather than taking the
                // size that the DevExpress skin gives its caption-button element.
                x -= bounds.Height;
                b.Bounds = new Rectangle(x, bounds.Top, bounds.Height, bounds.Height);
                left = x;
            }
            return left >= (rightEdge.IsEmpty ? bounds.Right : rightEdge.Left) ? Rectangle.Empty : Rectangle.FromLTRB(left, bounds.Top, rightEdge.IsEmpty ? bounds.Right : rightEdge.Left, bounds.Bottom);
        }
        public IEnumerator<FormCaptionButton> GetEnumerator() => buttons.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal static class NativeFrame
    {
        [DllImport("user32.dll")] internal static extern bool RedrawWindow(IntPtr hWnd, IntPtr rect, IntPtr region, int flags);
    }

    public partial class FormCaptionButtonSkinPainter : ObjectPainter
    {
        public FormCaptionButtonSkinPainter(ISkinProvider provider) { Provider = provider; }
        public ISkinProvider Provider { get; }
        protected virtual SkinElement GetSkinElement(ObjectInfoArgs e) => CommonSkins.GetSkin(Provider)["FormCaptionButton"];
    }

    /// <summary>Paints a form's non-client area with skin elements; the stand-in leaves the system frame and keeps the button layout.</summary>
    public partial class FormPainter : ISkinProvider, IDisposable
    {
        public FormPainter(Control owner, ISkinProvider provider) { Owner = owner; Provider = provider; }
        public Control Owner { get; }
        public ISkinProvider Provider { get; }
        string ISkinProvider.SkinName => Provider?.SkinName;
        public FormCaptionButtonCollection Buttons { get; } = new FormCaptionButtonCollection();
        public FormCaptionButtonCollection CustomButtons { get; } = new FormCaptionButtonCollection();
        public FormCaptionButtonKind HotButton { get; protected set; }
        public FormCaptionButtonKind PressedButton { get; protected set; }
        public Rectangle CaptionBounds => new Rectangle(0, 0, Owner?.Width ?? 0, SystemInformation.CaptionHeight);
        private Rectangle textBounds;
        public Rectangle TextBounds { get => textBounds; protected set => textBounds = value; }
        public ObjectPainter ButtonPainter { get; } = new ObjectPainter();
        protected Rectangle GetCaptionClient(Rectangle caption) => caption;
        /// <summary>Repaints the non-client area (caption, frame) of a window.</summary>
        public static void InvalidateNC(Control control)
        {
            if (control == null || !control.IsHandleCreated) return;
            try { NativeFrame.RedrawWindow(control.Handle, IntPtr.Zero, IntPtr.Zero, 0x0400 | 0x0001 | 0x0100); }
            catch (Exception) { control.Invalidate(); }
        }
        /// <summary>Whether the caption layout (button and text bounds) is computed; cleared, it is computed again.</summary>
        protected bool IsReady { get; set; }
        protected virtual void CheckReady() => IsReady = true;
        /// <summary>The window handle of the painted form (zero before it is created).</summary>
        protected IntPtr Handle => Owner != null && Owner.IsHandleCreated ? Owner.Handle : IntPtr.Zero;
        /// <summary>Whether the painted form is the active window.</summary>
        protected bool IsWindowActive => Owner is Form f && (Form.ActiveForm == f || f.IsMdiChild && f.MdiParent?.ActiveMdiChild == f);
        /// <summary>Whether the form has a caption to draw.</summary>
        protected bool IsDrawCaption => Owner is Form f && f.FormBorderStyle != FormBorderStyle.None;
        /// <summary>Whether the painter draws the non-client area itself: the stand-in leaves the frame to the system.</summary>
        protected virtual bool IsAllowNCDraw => false;
        /// <summary>Whether caption-button mouse messages are handled here (only where the painter draws the frame).</summary>
        protected bool IsAllowButtonMessages => IsAllowNCDraw;
        /// <summary>The skin's margins of a maximized window (none with the system frame).</summary>
        protected SkinPaddingEdges GetZoomedMargins() => new SkinPaddingEdges();
        /// <summary>A screen point packed in a message's LParam, relative to the form's window bounds.</summary>
        protected Point PointToFormBounds(IntPtr lParam)
        {
            long v = lParam.ToInt64();
            var screen = new Point((short)(v & 0xFFFF), (short)((v >> 16) & 0xFFFF));
            var origin = Owner == null ? Point.Empty : (Owner.Parent == null ? Owner.Location : Owner.Parent.PointToScreen(Owner.Location));
            return new Point(screen.X - origin.X, screen.Y - origin.Y);
        }
        /// <summary>Repaints the caption buttons (the non-client area).</summary>
        protected void RedrawButtons() => InvalidateNC(Owner);
        /// <summary>The draw state of a standard caption button: pressed, hot, disabled or normal.</summary>
        protected ObjectState CalcButtonState(FormCaptionButton button)
        {
            if (button == null) return ObjectState.Normal;
            if (!button.Enabled) return ObjectState.Disabled;
            if (PressedButton == button.Kind && button.Kind != FormCaptionButtonKind.None) return ObjectState.Pressed;
            if (HotButton == button.Kind && button.Kind != FormCaptionButtonKind.None) return ObjectState.Hot;
            return ObjectState.Normal;
        }
        public virtual void DrawButtons(GraphicsCache cache, bool useClip) => Buttons.Draw(cache, ButtonPainter, useClip);
        /// <summary>
        /// Handles no message and returns false, so every message goes on to the default window
        /// procedure, whereas the DevExpress painter processes non-client messages to draw its
        /// skinned frame and caption buttons.
        /// </summary>
        public virtual bool DoWndProc(ref Message msg) => false;
        protected virtual void WMNCHitTest(ref Message msg) { }
        /// <summary>
        /// These mouse handlers do nothing and report the event as unhandled, so HotButton and
        /// PressedButton never change here; DevExpress tracks hot and pressed caption buttons
        /// through them.
        /// </summary>
        public virtual bool OnMouseMove(MouseEventArgs e) => false;
        public virtual bool OnMouseDown(MouseEventArgs e) => false;
        public virtual bool OnMouseUp(MouseEventArgs e) => false;
        public virtual void OnMouseLeave() { }
        public virtual void Dispose() { }
    }
}
