// Stands in for DevExpress.XtraEditors.BaseControl / BaseStyleControl: WinForms controls with tool tips, an appearance and a look and feel.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Accessibility;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    /// <summary>Base of the stand-in controls: tool tips (shown by a ToolTipController), focus settings and load state.</summary>
    public partial class BaseControl : Control, ISupportLookAndFeel, IToolTipControlClient, ISupportInitialize
    {
        private string toolTip = string.Empty, toolTipTitle = string.Empty;
        private SuperToolTip superTip;
        private ToolTipController toolTipController;
        private bool allowFocus = true;
        private int initCount;
        private UserLookAndFeel lookAndFeel;
        private BaseAccessible accessible;

        public BaseControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        [Browsable(false)] public bool IsLoading => initCount > 0;
        [Browsable(false)] public bool IsDesignMode => DesignMode;
        [Browsable(false)] public virtual bool IsLoaded { get; private set; }
        [Browsable(false)] public bool IgnoreChildren => false;

        public virtual UserLookAndFeel LookAndFeel => lookAndFeel ?? (lookAndFeel = CreateLookAndFeel());
        protected virtual UserLookAndFeel CreateLookAndFeel()
        {
            var l = new UserLookAndFeel(this);
            l.StyleChanged += (s, e) => OnLookAndFeelChanged(s, e);
            return l;
        }
        protected virtual void OnLookAndFeelChanged(object sender, EventArgs e) => LayoutChanged();

        [DefaultValue(true)]
        public virtual bool AllowFocus
        {
            get => allowFocus;
            set { allowFocus = value; SetStyle(ControlStyles.Selectable, value); }
        }

        #region tool tips
        [DefaultValue(""), Localizable(true)]
        public virtual string ToolTip { get => toolTip; set { toolTip = value ?? string.Empty; UpdateToolTip(); } }
        [DefaultValue(""), Localizable(true)]
        public virtual string ToolTipTitle { get => toolTipTitle; set => toolTipTitle = value ?? string.Empty; }
        [DefaultValue(null)]
        public virtual SuperToolTip SuperTip { get => superTip; set { superTip = value; UpdateToolTip(); } }
        public ToolTipIconType ToolTipIconType { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public ToolTipAnchor ToolTipAnchor { get; set; }
        [DefaultValue(null)]
        public virtual ToolTipController ToolTipController
        {
            get => toolTipController;
            set
            {
                if (toolTipController == value) return;
                ActiveController.SetToolTip(this, null);
                toolTipController = value;
                UpdateToolTip();
            }
        }
        protected ToolTipController ActiveController => toolTipController ?? ToolTipController.DefaultController;
        private bool showToolTips = true;
        /// <summary>Whether the control shows its tool tip.</summary>
        [DefaultValue(true)]
        public virtual bool ShowToolTips { get => showToolTips; set { if (showToolTips == value) return; showToolTips = value; UpdateToolTip(); } }
        bool IToolTipControlClient.ShowToolTips => showToolTips;
        ToolTipControlInfo IToolTipControlClient.GetObjectInfo(Point point) => GetToolTipInfo(point);

        /// <summary>What the tool tip shows at a point of the control.</summary>
        protected virtual ToolTipControlInfo GetToolTipInfo(Point point)
        {
            if (superTip != null && !superTip.IsEmpty) return new ToolTipControlInfo(this, superTip.ToString()) { SuperTip = superTip, Title = toolTipTitle };
            if (string.IsNullOrEmpty(toolTip)) return null;
            return new ToolTipControlInfo(this, toolTip, toolTipTitle, ToolTipIconType);
        }

        /// <summary>Sets the text the tool tip shows on this control and on the controls the stand-in puts inside it.</summary>
        protected internal void UpdateToolTip()
        {
            var info = showToolTips ? GetToolTipInfo(Point.Empty) : null;
            var text = info == null ? null : info.SuperTip != null && !info.SuperTip.IsEmpty ? info.SuperTip.ToString() : info.Text;
            var controller = ActiveController;
            controller.SetToolTip(this, text);
            foreach (var inner in GetInnerControls()) controller.SetToolTip(inner, text);
        }
        /// <summary>The WinForms controls the stand-in hosts to give this control its input.</summary>
        protected internal virtual Control[] GetInnerControls() => new Control[0];
        #endregion

        #region init, layout
        public virtual void BeginInit() => initCount++;
        public virtual void EndInit()
        {
            if (initCount == 0 || --initCount > 0) return;
            OnLoaded();
        }
        protected virtual void OnLoaded() { IsLoaded = true; LayoutChanged(); }
        protected internal virtual void LayoutChanged() { if (IsHandleCreated) Invalidate(); }
        public virtual Size CalcBestSize() => PreferredSize;
        #endregion

        #region accessibility
        protected virtual BaseAccessible CreateAccessibleInstance() => null;
        public BaseAccessible DXAccessible => accessible ?? (accessible = CreateAccessibleInstance());
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            var dx = DXAccessible;
            if (dx != null) { dx.Owner = this; if (dx.Role != AccessibleRole.Client && AccessibleRole == AccessibleRole.Default) AccessibleRole = dx.Role; }
            return base.CreateAccessibilityInstance();
        }
        #endregion

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!IsLoaded && initCount == 0) OnLoaded();
        }
    }

    /// <summary>A control with an appearance (font, colours, text options) and a border style.</summary>
    public partial class BaseStyleControl : BaseControl
    {
        private BorderStyles borderStyle = BorderStyles.Default;
        private BaseStyleControlViewInfo viewInfo;
        private ObjectPainter painter;
        private IStyleController styleController;
        private bool syncingAppearance;

        public BaseStyleControl()
        {
            Appearance = new AppearanceObject("Appearance");
            Appearance.Changed += (s, e) => OnAppearanceChanged();
        }

        public virtual AppearanceObject Appearance { get; }
        [DefaultValue(BorderStyles.Default)]
        public virtual BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; OnBorderStyleChanged(); LayoutChanged(); } }
        protected virtual void OnBorderStyleChanged() { }
        [DefaultValue(null)]
        public virtual IStyleController StyleController
        {
            get => styleController;
            set
            {
                // The controller's appearance and border style are copied only once, when it is
                // assigned, and its LookAndFeel is not taken at all. In DevExpress, a control
                // keeps following later changes made to its style controller.
                styleController = value;
                if (value is StyleController sc)
                {
                    Appearance.Combine(sc.Appearance);
                    if (sc.BorderStyle != BorderStyles.Default) BorderStyle = sc.BorderStyle;
                }
            }
        }

        public BaseStyleControlViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateViewInfo());
        protected virtual BaseStyleControlViewInfo CreateViewInfo() => new BaseStyleControlViewInfo(this);
        protected internal ObjectPainter Painter => painter ?? (painter = CreatePainter());
        protected virtual ObjectPainter CreatePainter() => new ObjectPainter();

        /// <summary>Puts the appearance's font and colours on the WinForms control.</summary>
        protected virtual void OnAppearanceChanged()
        {
            if (syncingAppearance) return;
            syncingAppearance = true;
            try
            {
                if (Appearance.Options.UseFont && !Equals(base.Font, Appearance.Font)) base.Font = Appearance.Font;
                if (Appearance.Options.UseForeColor && base.ForeColor != Appearance.ForeColor) base.ForeColor = Appearance.ForeColor;
                if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty && base.BackColor != Appearance.BackColor) base.BackColor = Appearance.BackColor;
            }
            finally { syncingAppearance = false; }
            LayoutChanged();
        }

        public override Font Font
        {
            get => base.Font;
            set { base.Font = value; if (!syncingAppearance && value != null) { syncingAppearance = true; try { Appearance.Font = value; } finally { syncingAppearance = false; } } }
        }
        public override Color ForeColor
        {
            get => base.ForeColor;
            set { base.ForeColor = value; if (!syncingAppearance) { syncingAppearance = true; try { Appearance.ForeColor = value; } finally { syncingAppearance = false; } } }
        }
        public override Color BackColor
        {
            get => base.BackColor;
            set { base.BackColor = value; if (!syncingAppearance) { syncingAppearance = true; try { Appearance.BackColor = value; } finally { syncingAppearance = false; } } }
        }

        protected void DrawBorder(Graphics g)
        {
            // Draws only a flat one-pixel rectangle in the border colour. DevExpress paints the
            // border through the control's look and feel (skin) painter instead.
            if (borderStyle == BorderStyles.NoBorder) return;
            var color = Appearance.Options.UseBorderColor ? Appearance.BorderColor : SystemColors.ControlDark;
            using (var pen = new Pen(color)) g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }
    }

    public interface IStyleController
    {
        AppearanceObject Appearance { get; }
        UserLookAndFeel LookAndFeel { get; }
        BorderStyles BorderStyle { get; }
        event EventHandler PropertiesChanged;
    }

    /// <summary>Shared appearance/look settings several controls take (their StyleController).</summary>
    public partial class StyleController : Component, IStyleController, ISupportLookAndFeel
    {
        public StyleController() { LookAndFeel = new UserLookAndFeel(this); }
        public StyleController(IContainer container) : this() { container?.Add(this); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDropDownHeader { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; }
        public BorderStyles BorderStyle { get; set; }
        public BorderStyles ButtonsStyle { get; set; }
        public BorderStyles PopupBorderStyle { get; set; }
        public bool IgnoreChildren => false;
        public event EventHandler PropertiesChanged;
        public void BeginInit() { }
        public void EndInit() => PropertiesChanged?.Invoke(this, EventArgs.Empty);
    }
}
