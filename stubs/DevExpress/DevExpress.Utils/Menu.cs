// Stands in for DevExpress.Utils.Menu (DXMenuItem, DXSubMenuItem, DXMenuCheckItem, DXPopupMenu): menu items shown through a ContextMenuStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public enum DXMenuItemPriority { Low, Normal, High }
    public enum MenuViewType { Menu, Toolbar, RibbonMiniToolbar }

    public partial class DXMenuItem : IDisposable
    {
        private string caption;
        private bool enabled = true, visible = true;

        public DXMenuItem() : this(string.Empty) { }
        public DXMenuItem(string caption) : this(caption, null) { }
        public DXMenuItem(string caption, EventHandler click) : this(caption, click, (Image)null) { }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click, image, null) { }
        public DXMenuItem(string caption, EventHandler click, Image image, Image imageDisabled)
        {
            this.caption = caption;
            Image = image;
            ImageDisabled = imageDisabled;
            if (click != null) Click += click;
        }
        public DXMenuItem(string caption, EventHandler click, DevExpress.Utils.Svg.SvgImage svgImage) : this(caption, click)
        {
            SvgImage = svgImage;
        }

        public virtual string Caption { get => caption; set { caption = value; OnChanged(); } }
        public virtual bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public virtual bool Visible { get => visible; set { visible = value; OnChanged(); } }
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Image Image { get; set; }
        public Image ImageDisabled { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public DXImageOptions ImageOptions { get; } = new DXImageOptions();
        public Shortcut Shortcut { get; set; }
        public string ShortcutDisplayText { get; set; }
        public DXMenuItemPriority Priority { get; set; } = DXMenuItemPriority.Normal;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public SuperToolTip SuperTip { get; set; }
        public DXSubMenuItem Collection { get; internal set; }
        public DXSubMenuItem Parent => Collection;
        public string Name { get; set; }
        public object Owner { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        /// <summary>
        /// Stored but never read: the ToolStripMenuItem built for the item always closes its menu
        /// when clicked, unlike DevExpress, which keeps the menu open when this is false.
        /// </summary>
        public bool CloseMenuOnClick { get; set; } = true;
        public bool IsRightToLeft { get; set; }
        public bool IsDisposed { get; private set; }
        public MenuItemUpdateElement UpdateElement { get; set; }

        public event EventHandler Click;
        public event EventHandler Changed;

        protected virtual void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        protected internal virtual void OnClick() => OnClickCore(EventArgs.Empty);
        protected virtual void OnClickCore(EventArgs e) => Click?.Invoke(this, e);
        public void GenerateClickEvent() => OnClick();
        public virtual void Dispose() { IsDisposed = true; }
        public override string ToString() => caption;

        /// <summary>Builds the WinForms item shown for this menu item.</summary>
        protected internal virtual ToolStripItem CreateToolStripItem()
        {
            // Only the caption, Image, Enabled and Shortcut reach the WinForms item. SvgImage,
            // ImageOptions, the Appearance objects and SuperTip are never drawn, unlike
            // DevExpress, which shows them.
            var item = new ToolStripMenuItem(caption, Image) { Enabled = enabled, Tag = this };
            if (Shortcut != Shortcut.None) { try { item.ShortcutKeys = (Keys)Shortcut; } catch (InvalidEnumArgumentException) { } }
            item.Click += (s, e) => OnClick();
            return item;
        }
    }

    public partial class DXMenuCheckItem : DXMenuItem
    {
        private bool isChecked;
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { isChecked = check; }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption, null, image)
        {
            isChecked = check;
            if (checkedChanged != null) CheckedChanged += checkedChanged;
        }

        public bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; OnCheckedChanged(); }
        }
        public event EventHandler CheckedChanged;
        protected virtual void OnCheckedChanged() => CheckedChanged?.Invoke(this, EventArgs.Empty);
        protected override void OnClickCore(EventArgs e)
        {
            Checked = !Checked;
            base.OnClickCore(e);
        }
        protected internal override ToolStripItem CreateToolStripItem()
        {
            var item = (ToolStripMenuItem)base.CreateToolStripItem();
            item.Checked = isChecked;
            return item;
        }
    }

    public partial class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() : this(string.Empty) { }
        public DXSubMenuItem(string caption) : this(caption, null) { }
        public DXSubMenuItem(string caption, EventHandler beforePopup) : base(caption)
        {
            Items = new DXMenuItemCollection(this);
            if (beforePopup != null) BeforePopup += beforePopup;
        }

        public DXMenuItemCollection Items { get; }
        public event EventHandler BeforePopup;
        public event EventHandler CloseUp;

        protected internal virtual void OnBeforePopup() => BeforePopup?.Invoke(this, EventArgs.Empty);
        protected internal virtual void OnCloseUp() => CloseUp?.Invoke(this, EventArgs.Empty);

        protected internal override ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Tag = this };
            item.DropDownOpening += (s, e) =>
            {
                OnBeforePopup();
                item.DropDownItems.Clear();
                DXPopupMenu.FillItems(item.DropDownItems, Items);
            };
            item.DropDownClosed += (s, e) => OnCloseUp();
            DXPopupMenu.FillItems(item.DropDownItems, Items);
            return item;
        }
    }

    public partial class DXPopupMenu : DXSubMenuItem
    {
        private ContextMenuStrip strip;

        public DXPopupMenu() { }
        public DXPopupMenu(EventHandler beforePopup, EventHandler closeUp) : base(string.Empty, beforePopup)
        {
            if (closeUp != null) CloseUp += closeUp;
        }

        /// <summary>
        /// Stored but never read: the menu always shows as a ContextMenuStrip list, unlike
        /// DevExpress, which can show it as a toolbar or a mini toolbar.
        /// </summary>
        public MenuViewType MenuViewType { get; set; }
        public bool IsRightToLeft { get; set; }
        public bool IsVisible => strip != null && strip.Visible;

        internal static void FillItems(ToolStripItemCollection target, DXMenuItemCollection items)
        {
            foreach (DXMenuItem item in items)
            {
                item.UpdateElement?.Update();
                if (!item.Visible) continue;
                if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(item.CreateToolStripItem());
            }
        }

        /// <summary>Shows the items as a context menu at the point (client coordinates of control).</summary>
        public void ShowPopup(Control control, Point pos)
        {
            OnBeforePopup();
            HidePopup();
            strip = new ContextMenuStrip();
            FillItems(strip.Items, Items);
            strip.Closed += (s, e) => OnCloseUp();
            if (control != null && !control.IsDisposed) strip.Show(control, pos);
            else strip.Show(pos);
        }

        public void HidePopup()
        {
            if (strip == null) return;
            strip.Close();
            strip.Dispose();
            strip = null;
        }
    }

    public delegate void MenuItemUpdateHandler(DXMenuItem sender, EventArgs e);

    /// <summary>Brings a menu item up to date (enabled, caption...) each time before its menu is shown.</summary>
    public partial class MenuItemUpdateElement
    {
        private readonly DXMenuItem item;
        private readonly MenuItemUpdateHandler handler;
        public MenuItemUpdateElement(DXMenuItem item, MenuItemUpdateHandler handler) { this.item = item; this.handler = handler; }
        public void Update() => handler?.Invoke(item, EventArgs.Empty);
    }

    public partial class DXMenuItemCollection : CollectionBase
    {
        private readonly DXSubMenuItem owner;

        public DXMenuItemCollection() { }
        public DXMenuItemCollection(DXSubMenuItem owner) { this.owner = owner; }

        public DXSubMenuItem Owner => owner;
        public DXMenuItem this[int index] { get => (DXMenuItem)List[index]; set => List[index] = value; }
        public DXMenuItem this[string caption]
        {
            get { foreach (DXMenuItem item in List) if (item.Caption == caption) return item; return null; }
        }

        public int Add(DXMenuItem item) => List.Add(item);
        public void AddRange(IEnumerable<DXMenuItem> items) { foreach (var i in items) Add(i); }
        public void Insert(int index, DXMenuItem item) => List.Insert(index, item);
        public void Remove(DXMenuItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(DXMenuItem item) => List.Contains(item);
        public int IndexOf(DXMenuItem item) => List.IndexOf(item);

        protected override void OnInsertComplete(int index, object value) { if (owner != null) ((DXMenuItem)value).Collection = owner; }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { if (owner != null) ((DXMenuItem)newValue).Collection = owner; }
        protected override void OnRemoveComplete(int index, object value) { if (((DXMenuItem)value).Collection == owner) ((DXMenuItem)value).Collection = null; }
    }

    /// <summary>Image settings of a menu item.</summary>
    public partial class DXImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public object Images { get; set; }
        public int ImageIndex { get; set; } = -1;
    }

    public interface IDXMenuManager
    {
        void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos);
        IDXMenuManager Clone(Control newForm);
        void DisposeManager();
    }

    /// <summary>Shows DXPopupMenus through their own ContextMenuStrip.</summary>
    public partial class SkinMenuManager : IDXMenuManager
    {
        public SkinMenuManager() { }
        /// <summary>
        /// The look and feel is ignored in this stub, unlike DevExpress, whose skin menu manager
        /// paints its menus with that skin.
        /// </summary>
        public SkinMenuManager(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) { }
        public void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos) => menu.ShowPopup(control, pos);
        public IDXMenuManager Clone(Control newForm) => this;
        public void DisposeManager() { }
    }

    public static partial class MenuManagerHelper
    {
        public static IDXMenuManager Standard { get; } = new SkinMenuManager();
        public static IDXMenuManager GetMenuManager(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) => Standard;
        public static IDXMenuManager GetMenuManager(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, IDXMenuManager manager) => manager ?? Standard;
        public static void ShowMenu(DXPopupMenu menu, DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, IDXMenuManager manager, Control control, Point pos) =>
            (manager ?? Standard).ShowPopupMenu(menu, control, pos);
    }
}
