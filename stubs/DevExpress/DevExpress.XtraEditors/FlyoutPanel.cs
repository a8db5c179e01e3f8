// Stands in for DevExpress.Utils.FlyoutPanel: a panel shown as a pop-up beside its owner control (a borderless tool form), with an
// optional button panel.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Utils
{
    public enum FlyoutPanelButtonPanelLocation { Default, Top, Bottom }
    public enum BeakPanelBeakLocation { Default, Top, Bottom, Left, Right }
    public enum PopupToolWindowAnchor { Default, Left, Top, Right, Bottom, Center, Manual, TopLeft, TopRight }

    public partial class FlyoutPanelOptions : BaseOptions
    {
        public PopupToolWindowAnchor AnchorType { get; set; }
        public Point Location { get; set; }
        public bool CloseOnOuterClick { get; set; } = true;
        public int HorzIndent { get; set; }
        public int VertIndent { get; set; }
    }
    public partial class BeakFlyoutPanelOptions : FlyoutPanelOptions
    {
        public BeakFlyoutPanelOptions() { }
        public BeakFlyoutPanelOptions(BeakPanelBeakLocation beakLocation) { BeakLocation = beakLocation; }
        public BeakPanelBeakLocation BeakLocation { get; set; }
    }

    public partial class BeakPanelOptions : BaseOptions
    {
        private Color backColor = SystemColors.Info, borderColor = SystemColors.ControlDark;
        public BeakPanelOptions(FlyoutPanel owner) { Owner = owner; }
        public FlyoutPanel Owner { get; }
        public virtual Color BackColor { get => backColor; set { var old = backColor; backColor = value; OnChanged("BackColor", old, value); } }
        public virtual Color BorderColor { get => borderColor; set { var old = borderColor; borderColor = value; OnChanged("BorderColor", old, value); } }
        public BeakPanelBeakLocation BeakLocation { get; set; }
        public bool CloseOnOuterClick { get; set; } = true;
        public Point Offset { get; set; }
    }

    public partial class FlyoutPanelButtonOptions : BaseOptions
    {
        public FlyoutPanelButtonOptions(FlyoutPanel owner) { Owner = owner; }
        public FlyoutPanel Owner { get; }
        public bool AllowGlyphSkinning { get; set; }
        public int ButtonPanelHeight { get; set; } = 30;
        public bool ShowButtonPanel { get; set; }
        public FlyoutPanelButtonPanelLocation ButtonPanelLocation { get; set; }
        public BaseButtonCollection Buttons => Owner.ButtonPanelInternal.Buttons;
        public ContentAlignment ButtonPanelContentAlignment { get; set; }
        public AppearanceObject AppearanceButton { get; } = new AppearanceObject();
    }

    public partial class FlyoutPanelEventArgs : EventArgs { }
    public delegate void FlyoutPanelEventHandler(object sender, FlyoutPanelEventArgs e);

    public partial class FlyoutPanelButtonClickEventArgs : EventArgs
    {
        public FlyoutPanelButtonClickEventArgs(IBaseButton button) { Button = button; }
        public IBaseButton Button { get; }
    }
    public delegate void FlyoutPanelButtonClickEventHandler(object sender, FlyoutPanelButtonClickEventArgs e);

    public partial class FlyoutPanelObjectInfoArgs : ObjectInfoArgs { }

    public partial class FlyoutPanelPainter : ObjectPainter
    {
        protected virtual void DrawDesignTimeHint(FlyoutPanelObjectInfoArgs args) { }
    }

    public partial class FlyoutPanelViewInfo
    {
        public FlyoutPanelViewInfo(FlyoutPanel owner) { Owner = owner; }
        public FlyoutPanel Owner { get; }
        public Rectangle Bounds => Owner.ClientRectangle;
        public Rectangle ContentBounds => Owner.DisplayRectangle;
        public virtual Padding GetBestContentPaddings() => Owner.ContentPadding;
    }

    /// <summary>A row of buttons (the flyout's button panel): one Button per button object.</summary>
    public partial class ButtonsPanelControl : Control, IButtonsPanel
    {
        private BaseButtonCollection buttons;
        private readonly FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };

        public ButtonsPanelControl(IButtonsPanelOwner owner) { Owner = owner; Controls.Add(flow); }
        public IButtonsPanelOwner Owner { get; }
        public BaseButtonCollection Buttons => buttons ?? (buttons = CreateButtons());
        protected virtual BaseButtonCollection CreateButtons() => new BaseButtonCollection(this);
        public event FlyoutPanelButtonClickEventHandler ButtonClick;

        /// <summary>Shows one button per button object.</summary>
        public void RefreshButtons()
        {
            flow.Controls.Clear();
            foreach (IBaseButton b in Buttons)
            {
                if (!b.Visible) continue;
                // Each button here is a plain WinForms Button showing only caption, image and
                // enabled state. Checked, Checkable, ToolTip, SuperTip, UseCaption, GroupIndex and
                // VisibleIndex are not applied, and ButtonPanelContentAlignment, AppearanceButton
                // and AllowGlyphSkinning are not read. Unlike the DevExpress button panel, buttons
                // always flow from the right edge.
                var button = new Button { Text = b.Caption, Enabled = b.Enabled, AutoSize = true, Tag = b };
                if (b is IButtonImage img && img.Image != null) button.Image = img.Image;
                button.Click += (s, e) => ButtonClick?.Invoke(this, new FlyoutPanelButtonClickEventArgs((IBaseButton)((Button)s).Tag));
                flow.Controls.Add(button);
            }
        }
    }
    public interface IButtonImage { Image Image { get; } }

    /// <summary>The content panel of a flyout panel.</summary>
    public partial class FlyoutPanelControl : PanelControl
    {
        /// <summary>The flyout panel that shows this content (setting it puts the control into that panel).</summary>
        public FlyoutPanel FlyoutPanel
        {
            get => Parent as FlyoutPanel;
            set { if (value != null && Parent != value) value.Controls.Add(this); }
        }
    }

    /// <summary>A button of a button panel (flyout panels, peek forms).</summary>
    public partial class PeekFormButton : DevExpress.XtraEditors.ButtonPanel.IBaseButton, DevExpress.XtraEditors.ButtonPanel.IButtonProperties, IButtonImage
    {
        public PeekFormButton() { }
        /// <summary>The form the designer writes: caption, image options, style and state of the button (the style is kept as given).</summary>
        public PeekFormButton(string caption, bool isChecked, DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions imageOptions, object style, string toolTip, int groupIndex,
            bool enabled, SuperToolTip superTip, bool visible, bool useCaption, bool useImage, object tag, int visibleIndex, bool isLeft)
        {
            // useImage, isLeft and the image options other than Image are dropped here, while
            // DevExpress keeps them on the button.
            Caption = caption; Checked = isChecked; Image = imageOptions?.Image; Style = style; ToolTip = toolTip; GroupIndex = groupIndex; Enabled = enabled;
            SuperTip = superTip; Visible = visible; UseCaption = useCaption; Tag = tag; VisibleIndex = visibleIndex;
        }
        public object Style { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public PeekFormButton(string caption, Image image, int imageIndex, DevExpress.XtraEditors.ButtonPanel.ImageLocation imageLocation, object style, string toolTip,
            bool useCaption, int width, bool visible, SuperToolTip superTip, bool checkable, bool isChecked, bool enabled, Image glyph, object tag, int groupIndex, bool isLeft)
        {
            // imageLocation, width, isLeft and style are dropped here, and glyph is used only when
            // image is null.
            Caption = caption; Image = image ?? glyph; ImageIndex = imageIndex; ToolTip = toolTip; UseCaption = useCaption; Visible = visible; SuperTip = superTip;
            Checkable = checkable; Checked = isChecked; Enabled = enabled; Tag = tag; GroupIndex = groupIndex;
        }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public string ToolTip { get; set; }
        public bool UseCaption { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public SuperToolTip SuperTip { get; set; }
        public bool Checkable { get; set; }
        public bool Checked { get; set; }
        public object Tag { get; set; }
        public int GroupIndex { get; set; } = -1;
    }

    public partial class FlyoutButtonPanelControl : ButtonsPanelControl
    {
        public FlyoutButtonPanelControl(IButtonsPanelOwner owner) : base(owner) { }
    }

    /// <summary>The pop-up form a flyout panel is shown in.</summary>
    public partial class FlyoutPanelToolForm : Form
    {
        public FlyoutPanelToolForm(Control owner, FlyoutPanel content, FlyoutPanelOptions options)
        {
            OwnerControl = owner; Content = content; Options = options;
            FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; StartPosition = FormStartPosition.Manual; TopMost = true;
            if (owner != null) owner.VisibleChanged += (s, e) => OnOwnerControlVisibleChangedCore(owner);
        }
        public Control OwnerControl { get; }
        public FlyoutPanel Content { get; }
        public FlyoutPanelOptions Options { get; }
        protected virtual void OnOwnerControlVisibleChangedCore(Control ownerControl) { if (!ownerControl.Visible) Hide(); }
        protected override void OnDeactivate(EventArgs e) { base.OnDeactivate(e); if (Options == null || Options.CloseOnOuterClick) Content?.HidePopup(); }
    }
    public partial class FlyoutPanelBeakForm : FlyoutPanelToolForm
    {
        public FlyoutPanelBeakForm(Control owner, FlyoutPanel content, FlyoutPanelOptions options) : base(owner, content, options) { }
    }

    /// <summary>A panel shown as a pop-up next to OwnerControl (ShowPopup/ShowBeakForm), hidden by HidePopup or a click outside.</summary>
    public partial class FlyoutPanel : PanelControl, IButtonsPanelOwner
    {
        private FlyoutPanelToolForm form;
        private Control parentBeforeShow;
        private ButtonsPanelControl buttonPanel;
        private FlyoutPanelViewInfo viewInfo;
        private FlyoutPanelPainter painter;

        public FlyoutPanel()
        {
            Options = CreateFlyoutPanelOptions();
            OptionsBeakPanel = CreateBeakPanelOptions();
            OptionsButtonPanel = CreateButtonPanelOptions();
            Visible = false;
        }

        /// <summary>The panel that holds the content (the FlyoutPanelControl inside, else the flyout panel itself).</summary>
        protected PanelControl GetContentPanel() => System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<FlyoutPanelControl>(Controls)) ?? (PanelControl)this;
        public FlyoutPanelOptions Options { get; }
        public BeakPanelOptions OptionsBeakPanel { get; }
        public FlyoutPanelButtonOptions OptionsButtonPanel { get; }
        public Control OwnerControl { get; set; }
        public bool IsPopupOpen => form != null && form.Visible;
        public Padding ContentPadding { get; set; }
        public bool AllowAdjustContentPaddings { get; set; } = true;
        public bool WasShown { get; private set; }
        protected ButtonsPanelControl ButtonPanel => buttonPanel ?? (buttonPanel = CreateButtonPanel());
        protected FlyoutPanelViewInfo PanelViewInfo => viewInfo ?? (viewInfo = CreatePanelViewInfo());
        protected FlyoutPanelPainter PanelPainter => painter ?? (painter = CreatePanelPainter());
        internal ButtonsPanelControl ButtonPanelInternal => ButtonPanel;

        public event FlyoutPanelEventHandler Shown;
        public event FlyoutPanelEventHandler Hidden;
        public event FlyoutPanelButtonClickEventHandler ButtonClick;

        protected virtual FlyoutPanelOptions CreateFlyoutPanelOptions() => new FlyoutPanelOptions();
        protected virtual BeakPanelOptions CreateBeakPanelOptions() => new BeakPanelOptions(this);
        protected virtual FlyoutPanelButtonOptions CreateButtonPanelOptions() => new FlyoutPanelButtonOptions(this);
        protected virtual FlyoutPanelViewInfo CreatePanelViewInfo() => new FlyoutPanelViewInfo(this);
        protected virtual FlyoutPanelPainter CreatePanelPainter() => new FlyoutPanelPainter();
        protected virtual ButtonsPanelControl CreateButtonsPanel() => new FlyoutButtonPanelControl(this);
        private ButtonsPanelControl CreateButtonPanel()
        {
            var panel = CreateButtonsPanel();
            panel.ButtonClick += (s, e) => OnButtonClick(e);
            return panel;
        }
        protected virtual FlyoutPanelToolForm CreateFlyoutPanelBeakFormInstance(Control owner, FlyoutPanel content, BeakFlyoutPanelOptions beakOptions) => new FlyoutPanelBeakForm(owner, content, beakOptions);
        protected virtual FlyoutPanelToolForm CreateFlyoutPanelToolFormInstance(Control owner, FlyoutPanel content, FlyoutPanelOptions options) => new FlyoutPanelToolForm(owner, content, options);

        protected FlyoutPanelButtonPanelLocation GetButtonPanelLocation() =>
            OptionsButtonPanel.ButtonPanelLocation == FlyoutPanelButtonPanelLocation.Default ? FlyoutPanelButtonPanelLocation.Top : OptionsButtonPanel.ButtonPanelLocation;
        protected void UpdateContentPaddingsCore() { if (AllowAdjustContentPaddings) Padding = PanelViewInfo.GetBestContentPaddings(); }

        protected virtual void OnButtonClick(FlyoutPanelButtonClickEventArgs e) => ButtonClick?.Invoke(this, e);
        protected virtual void OnShown(FlyoutPanelEventArgs e) => Shown?.Invoke(this, e);
        protected virtual void OnHidden(FlyoutPanelEventArgs e) => Hidden?.Invoke(this, e);

        public void ShowPopup() => ShowPopup(false);
        /// <summary>
        /// The immediate argument is ignored here and no animation is ever played, unlike
        /// DevExpress, which uses it to choose between an animated and an instant show; the same
        /// holds for ShowBeakForm and for HidePopup(bool).
        /// </summary>
        public void ShowPopup(bool immediate) => ShowIn(CreateFlyoutPanelToolFormInstance(OwnerControl, this, Options), null);
        public void ShowBeakForm() => ShowBeakForm(false);
        /// <summary>
        /// The beak form here draws no beak, and only BeakLocation is copied from OptionsBeakPanel.
        /// Offset and BorderColor are not used. Because the new BeakFlyoutPanelOptions keeps
        /// CloseOnOuterClick at true, the form hides on deactivation whatever
        /// OptionsBeakPanel.CloseOnOuterClick says.
        /// </summary>
        public void ShowBeakForm(bool immediate) => ShowIn(CreateFlyoutPanelBeakFormInstance(OwnerControl, this, new BeakFlyoutPanelOptions(OptionsBeakPanel.BeakLocation)), null);
        public void ShowBeakForm(Point location) => ShowBeakForm(location, false);
        public void ShowBeakForm(Point location, bool immediate) => ShowIn(CreateFlyoutPanelBeakFormInstance(OwnerControl, this, new BeakFlyoutPanelOptions(OptionsBeakPanel.BeakLocation)), location);

        private void ShowIn(FlyoutPanelToolForm newForm, Point? location)
        {
            HidePopup(true);
            form = newForm;
            parentBeforeShow = Parent;
            if (OptionsButtonPanel.ShowButtonPanel)
            {
                ButtonPanel.Height = OptionsButtonPanel.ButtonPanelHeight;
                ButtonPanel.Dock = GetButtonPanelLocation() == FlyoutPanelButtonPanelLocation.Bottom ? DockStyle.Bottom : DockStyle.Top;
                ButtonPanel.RefreshButtons();
                form.Controls.Add(ButtonPanel);
            }
            Dock = DockStyle.Fill;
            form.Controls.Add(this);
            BringToFront();
            Visible = true;
            form.ClientSize = new Size(Math.Max(Width, 50), Math.Max(Height, 30) + (OptionsButtonPanel.ShowButtonPanel ? OptionsButtonPanel.ButtonPanelHeight : 0));
            form.BackColor = OptionsBeakPanel.BackColor;
            var owner = OwnerControl;
            // Options.AnchorType, Location, HorzIndent and VertIndent are never read here. The
            // form always opens at the owner's lower-left corner, or at the cursor when there is
            // no owner, unlike DevExpress, which places the flyout by AnchorType and the indents.
            var p = location ?? (owner != null ? owner.PointToScreen(new Point(0, owner.Height)) : Cursor.Position);
            form.Location = p;
            form.Show(owner?.FindForm());
            WasShown = true;
            OnShown(new FlyoutPanelEventArgs());
        }

        public void HidePopup() => HidePopup(false);
        public void HidePopup(bool immediate)
        {
            if (form == null) return;
            var f = form;
            form = null;
            f.Controls.Remove(this);
            Dock = DockStyle.None;
            Visible = false;
            if (parentBeforeShow != null && !parentBeforeShow.IsDisposed) parentBeforeShow.Controls.Add(this);
            f.Close();
            f.Dispose();
            OnHidden(new FlyoutPanelEventArgs());
        }

        protected virtual AppearanceDefault CreateDefaultAppearance() => new AppearanceDefault(SystemColors.ControlText, OptionsBeakPanel?.BackColor ?? SystemColors.Info);
    }
}
