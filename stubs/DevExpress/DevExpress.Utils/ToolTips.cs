// Stands in for DevExpress.Utils tool tips (SuperToolTip, ToolTipController and their event args) over System.Windows.Forms.ToolTip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public abstract partial class BaseToolTipItem
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DefaultBoolean AllowHtmlText { get; set; }
        public virtual string GetText() => string.Empty;
    }

    public partial class ToolTipItem : BaseToolTipItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
        public Icon Icon { get; set; }
        public int LeftIndent { get; set; }
        public int MaxWidth { get; set; }
        public ToolTipItemImageOptions ImageOptions { get; } = new ToolTipItemImageOptions();
        public override string GetText() => Text ?? string.Empty;
    }

    public partial class ToolTipItemImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public partial class ToolTipTitleItem : ToolTipItem { }
    public partial class ToolTipSeparatorItem : BaseToolTipItem { }

    public partial class ToolTipItemCollection : CollectionBase
    {
        public BaseToolTipItem this[int index] => (BaseToolTipItem)List[index];
        public int Add(BaseToolTipItem item) => List.Add(item);
        public ToolTipItem Add(string text) { var item = new ToolTipItem { Text = text }; List.Add(item); return item; }
        public ToolTipTitleItem AddTitle(string text) { var item = new ToolTipTitleItem { Text = text }; List.Add(item); return item; }
        public ToolTipSeparatorItem AddSeparator() { var item = new ToolTipSeparatorItem(); List.Add(item); return item; }
        public void Insert(int index, BaseToolTipItem item) => List.Insert(index, item);
        public void Remove(BaseToolTipItem item) => List.Remove(item);
    }

    public partial class SuperToolTipSetupArgs
    {
        public SuperToolTipSetupArgs() { }
        public SuperToolTipSetupArgs(SuperToolTip superTip) { }
        public ToolTipTitleItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
        public ToolTipTitleItem Footer { get; } = new ToolTipTitleItem();
        public bool ShowFooterSeparator { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public DefaultBoolean AllowHtmlText { get; set; }
        public int MaxWidth { get; set; }
        public bool FixedTooltipWidth { get; set; }
        public Padding Padding { get; set; }
        public bool IsEmpty => Items.Count == 0;

        public void Setup(SuperToolTipSetupArgs info)
        {
            Items.Clear();
            if (info == null) return;
            AllowHtmlText = info.AllowHtmlText;
            if (!string.IsNullOrEmpty(info.Title.Text)) Items.Add(info.Title);
            if (!string.IsNullOrEmpty(info.Contents.Text) || info.Contents.Image != null) Items.Add(info.Contents);
            if (!string.IsNullOrEmpty(info.Footer.Text))
            {
                if (info.ShowFooterSeparator) Items.AddSeparator();
                Items.Add(info.Footer);
            }
        }

        /// <summary>The plain text of all items, one a line.</summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (BaseToolTipItem item in Items)
            {
                var text = item.GetText();
                if (text.Length == 0) continue;
                if (sb.Length > 0) sb.AppendLine();
                sb.Append(text);
            }
            return sb.ToString();
        }
    }

    /// <summary>What a tool tip shows for one object of a control.</summary>
    public partial class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public ToolTipControlInfo(object obj, string text, ToolTipIconType iconType) : this(obj, text) { IconType = iconType; }
        public ToolTipControlInfo(object obj, string text, string title, ToolTipIconType iconType) : this(obj, text, title) { IconType = iconType; }
        public ToolTipControlInfo(object obj, string text, bool immediateToolTip, ToolTipIconType iconType) : this(obj, text, iconType) { ImmediateToolTip = immediateToolTip; }

        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public ToolTipIconType IconType { get; set; }
        public bool ImmediateToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public Point ToolTipPosition { get; set; } = new Point(-10000, -10000);
        public ToolTipLocation ToolTipLocation { get; set; }
        public ToolTipAnchor ToolTipAnchor { get; set; }
        public Image ToolTipImage { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public bool HideHintOnMouseMove { get; set; }
        public bool ApplyCursorOffset { get; set; }
        public int Interval { get; set; } = -1;
        public Rectangle ObjectBounds { get; set; }

        internal string PlainText => SuperTip != null && !SuperTip.IsEmpty ? SuperTip.ToString() : Text;
    }

    public partial class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        {
            SelectedControl = control; SelectedObject = selectedObject; Info = info; ControlMousePosition = controlMousePosition;
        }
        public Control SelectedControl { get; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public partial class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs() { }
        public ToolTipControllerShowEventArgs(Control control, object selectedObject, string toolTip) { SelectedControl = control; SelectedObject = selectedObject; ToolTip = toolTip; }
        public Control SelectedControl { get; set; }
        public object SelectedObject { get; set; }
        public string ToolTip { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipIconType IconType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public bool Show { get; set; } = true;
        public bool ShowBeak { get; set; }
        public bool Rounded { get; set; }
        public bool AutoHide { get; set; } = true;
        public int AutoHideDelay { get; set; }
        public Image ToolTipImage { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
        public DefaultBoolean AllowHtmlText { get; set; }
        public object ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
    }
    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

    public partial class ToolTipControllerCustomDrawEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
    public delegate void ToolTipControllerCustomDrawEventHandler(object sender, ToolTipControllerCustomDrawEventArgs e);

    public partial class ToolTipControllerCalcSizeEventArgs : EventArgs
    {
        public Size Size { get; set; }
    }
    public delegate void ToolTipControllerCalcSizeEventHandler(object sender, ToolTipControllerCalcSizeEventArgs e);

    public interface IToolTipControlClient
    {
        ToolTipControlInfo GetObjectInfo(Point point);
        bool ShowToolTips { get; }
    }

    /// <summary>
    /// Shows tool tips for the controls it is set on (SetToolTip/SetSuperTip) and for objects a handler of GetActiveObjectInfo
    /// names, through a System.Windows.Forms.ToolTip.
    /// </summary>
    [ProvideProperty("ToolTip", typeof(Control))]
    [ProvideProperty("SuperTip", typeof(Control))]
    [ProvideProperty("Title", typeof(Control))]
    [ProvideProperty("ToolTipIconType", typeof(Control))]
    [ProvideProperty("AllowHtmlText", typeof(Control))]
    public partial class ToolTipController : Component, IExtenderProvider
    {
        private static ToolTipController defaultController;
        private readonly Dictionary<Control, string> texts = new Dictionary<Control, string>();
        private readonly Dictionary<Control, SuperToolTip> superTips = new Dictionary<Control, SuperToolTip>();
        private readonly Dictionary<Control, string> titles = new Dictionary<Control, string>();
        private readonly Dictionary<Control, ToolTipIconType> icons = new Dictionary<Control, ToolTipIconType>();
        private readonly Dictionary<Control, DefaultBoolean> html = new Dictionary<Control, DefaultBoolean>();
        private readonly HashSet<Control> hooked = new HashSet<Control>();
        private ToolTip toolTip;
        private object lastObject;
        private int initialDelay = 500, autoPopDelay = 5000, reshowDelay = 100;

        public ToolTipController() { }
        public ToolTipController(IContainer container) : this() { container?.Add(this); }

        public static ToolTipController DefaultController
        {
            get => defaultController ?? (defaultController = new ToolTipController());
            set => defaultController = value;
        }

        public bool Active { get; set; } = true;
        public int InitialDelay { get => initialDelay; set { initialDelay = value; if (toolTip != null) toolTip.InitialDelay = value; } }
        public int AutoPopDelay { get => autoPopDelay; set { autoPopDelay = value; if (toolTip != null) toolTip.AutoPopDelay = value; } }
        public int ReshowDelay { get => reshowDelay; set { reshowDelay = value; if (toolTip != null) toolTip.ReshowDelay = value; } }
        public bool KeepWhileHovered { get; set; }
        public bool Rounded { get; set; }
        public int RoundRadius { get; set; }
        public bool ShowBeak { get; set; }
        public bool ShowShadow { get; set; }
        public DefaultBoolean CloseOnClick { get; set; }
        public bool HideHintOnMouseMove { get; set; }
        public bool UseFading { get; set; }
        public bool AllowHtmlText { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public ToolTipAnchor ToolTipAnchor { get; set; }
        public ToolTipIconType IconType { get; set; }
        public ToolTipIconSize IconSize { get; set; }
        public object ImageList { get; set; }
        public int ToolTipStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
        public ToolTipControllerAppearances AppearancesTitle => null;

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public event ToolTipControllerBeforeShowEventHandler BeforeShow;
        public event ToolTipControllerCustomDrawEventHandler CustomDraw;
        public event ToolTipControllerCalcSizeEventHandler CalcSize;
        public event EventHandler HyperlinkClick;

        private ToolTip Tip
        {
            get
            {
                if (toolTip == null)
                    toolTip = new ToolTip { InitialDelay = initialDelay, AutoPopDelay = autoPopDelay, ReshowDelay = reshowDelay, ShowAlways = true };
                return toolTip;
            }
        }

        bool IExtenderProvider.CanExtend(object extendee) => extendee is Control && !(extendee is Form);

        [DefaultValue("")] public string GetToolTip(Control control) => control != null && texts.TryGetValue(control, out var t) ? t : string.Empty;
        public void SetToolTip(Control control, string value)
        {
            if (control == null) return;
            if (string.IsNullOrEmpty(value)) texts.Remove(control); else texts[control] = value;
            Attach(control);
        }
        public SuperToolTip GetSuperTip(Control control) => control != null && superTips.TryGetValue(control, out var t) ? t : null;
        public void SetSuperTip(Control control, SuperToolTip value)
        {
            if (control == null) return;
            if (value == null) superTips.Remove(control); else superTips[control] = value;
            Attach(control);
        }
        [DefaultValue("")] public string GetTitle(Control control) => control != null && titles.TryGetValue(control, out var t) ? t : string.Empty;
        public void SetTitle(Control control, string value) { if (control != null) titles[control] = value; }
        public ToolTipIconType GetToolTipIconType(Control control) => control != null && icons.TryGetValue(control, out var t) ? t : ToolTipIconType.None;
        public void SetToolTipIconType(Control control, ToolTipIconType value) { if (control != null) icons[control] = value; }
        public DefaultBoolean GetAllowHtmlText(Control control) => control != null && html.TryGetValue(control, out var t) ? t : DefaultBoolean.Default;
        public void SetAllowHtmlText(Control control, DefaultBoolean value) { if (control != null) html[control] = value; }

        private void Attach(Control control)
        {
            if (!hooked.Add(control)) { UpdateStaticTip(control); return; }
            control.MouseMove += OnControlMouseMove;
            control.MouseLeave += OnControlMouseLeave;
            control.Disposed += (s, e) => { hooked.Remove(control); texts.Remove(control); superTips.Remove(control); };
            UpdateStaticTip(control);
        }

        private void UpdateStaticTip(Control control)
        {
            if (GetActiveObjectInfo != null) return;
            var text = superTips.TryGetValue(control, out var st) && !st.IsEmpty ? st.ToString() : GetToolTip(control);
            if (Active) Tip.SetToolTip(control, text);
        }

        /// <summary>Lets a control show the tool tips of the objects under the mouse (the GetActiveObjectInfo event).</summary>
        public void AddClientControl(Control control) => Attach(control);
        public void AddClientControl(Control control, IToolTipControlClient client) => Attach(control);
        public void RemoveClientControl(Control control)
        {
            if (control == null || !hooked.Remove(control)) return;
            control.MouseMove -= OnControlMouseMove;
            control.MouseLeave -= OnControlMouseLeave;
        }

        private Control activeControl;
        /// <summary>The client control under the mouse; setting another (or null) hides the hint shown over the old one.</summary>
        public Control ActiveControl
        {
            get => activeControl;
            set { if (activeControl == value) return; if (activeControl != null) { HideHint(); lastObject = null; } activeControl = value; }
        }

        private void OnControlMouseMove(object sender, MouseEventArgs e)
        {
            var control = (Control)sender;
            ActiveControl = control;
            if (!Active || GetActiveObjectInfo == null) return;
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, e.Location);
            GetActiveObjectInfo(this, args);
            var info = args.Info;
            if (info == null)
            {
                var text = GetToolTip(control);
                if (lastObject != null) { HideHint(); lastObject = null; }
                if (!string.IsNullOrEmpty(text) && lastObject != control) { lastObject = control; Tip.SetToolTip(control, text); }
                return;
            }
            if (Equals(info.Object, lastObject)) return;
            lastObject = info.Object;
            ShowHint(info, control.PointToScreen(new Point(e.X + 16, e.Y + 16)), control);
        }

        private void OnControlMouseLeave(object sender, EventArgs e)
        {
            if (activeControl == sender) activeControl = null;
            if (GetActiveObjectInfo == null) return;
            lastObject = null;
            HideHint();
        }

        public void SetToolTipIconType(Control control, string value) { }

        public void ShowHint(ToolTipControlInfo info) => ShowHint(info, Cursor.Position);
        public void ShowHint(ToolTipControlInfo info, Point screenPosition) => ShowHint(info, screenPosition, Form.ActiveForm);
        private void ShowHint(ToolTipControlInfo info, Point screenPosition, Control owner)
        {
            if (info == null) return;
            var args = new ToolTipControllerShowEventArgs(owner, info.Object, info.PlainText) { Title = info.Title, SuperTip = info.SuperTip, IconType = info.IconType, ToolTipType = info.ToolTipType };
            ShowHint(args, screenPosition, owner);
        }
        public void ShowHint(ToolTipControllerShowEventArgs args) => ShowHint(args, Cursor.Position, args?.SelectedControl ?? Form.ActiveForm);
        public void ShowHint(ToolTipControllerShowEventArgs args, Point screenPosition) => ShowHint(args, screenPosition, args?.SelectedControl ?? Form.ActiveForm);
        public void ShowHint(ToolTipControllerShowEventArgs args, Control control) => ShowHint(args, Cursor.Position, control);
        private void ShowHint(ToolTipControllerShowEventArgs args, Point screenPosition, Control owner)
        {
            if (args == null || !Active) return;
            BeforeShow?.Invoke(this, args);
            if (!args.Show) return;
            var text = args.SuperTip != null && !args.SuperTip.IsEmpty ? args.SuperTip.ToString() : args.ToolTip;
            if (string.IsNullOrEmpty(text) || owner == null || owner.IsDisposed) return;
            Tip.ToolTipTitle = args.Title ?? string.Empty;
            var p = owner.PointToClient(screenPosition);
            Tip.Show(text, owner, p, autoPopDelay > 0 ? autoPopDelay : 5000);
            shownOn = owner;
            activeController = this;
        }
        public void ShowHint(string toolTip) => ShowHint(new ToolTipControllerShowEventArgs { ToolTip = toolTip });
        public void ShowHint(string toolTip, Point screenPosition) => ShowHint(new ToolTipControllerShowEventArgs { ToolTip = toolTip }, screenPosition);
        public void ShowHint(string toolTip, string title) => ShowHint(new ToolTipControllerShowEventArgs { ToolTip = toolTip, Title = title });
        public void ShowHint(string toolTip, Control control, ToolTipLocation location) => ShowHint(new ToolTipControllerShowEventArgs(control, null, toolTip) { ToolTipLocation = location }, control.PointToScreen(new Point(0, control.Height)), control);
        public void ShowHint(string toolTip, ToolTipLocation location, Point screenPosition) => ShowHint(new ToolTipControllerShowEventArgs { ToolTip = toolTip, ToolTipLocation = location }, screenPosition);

        private Control shownOn;
        /// <summary>The controller whose hint is on screen.</summary>
        private static ToolTipController activeController;
        public void HideHint()
        {
            if (toolTip != null && shownOn != null && !shownOn.IsDisposed) toolTip.Hide(shownOn);
            shownOn = null;
            if (activeController == this) activeController = null;
        }
        /// <summary>Takes the hint window down; with destroy, its window is released too (made again on the next hint).</summary>
        private void DestroyToolWindow(bool destroy)
        {
            HideHint();
            if (destroy) { toolTip?.Dispose(); toolTip = null; }
        }

        public ToolTipControllerShowEventArgs CreateShowArgs() => new ToolTipControllerShowEventArgs();

        protected override void Dispose(bool disposing)
        {
            if (disposing) { toolTip?.Dispose(); toolTip = null; }
            base.Dispose(disposing);
        }
    }

    public partial class ToolTipControllerAppearances { }
}
