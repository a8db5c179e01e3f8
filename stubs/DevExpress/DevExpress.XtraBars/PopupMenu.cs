// Stands in for DevExpress.XtraBars.PopupControl / PopupMenuBase / PopupMenu: a menu of bar item links shown as a ContextMenuStrip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Controls;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    /// <summary>Something a bar link opens as its drop-down.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class PopupControl : Component, ISupportInitialize
    {
        private static readonly object popup = new object(), closeUp = new object(), beforePopup = new object();
        private BarManager manager;
        private RibbonControl ribbon;
        private int initCount;

        public PopupControl() { }
        public PopupControl(IContainer container) : this() { container?.Add(this); }

        /// <summary>The link (or control) that opened the popup last.</summary>
        [Browsable(false)] public object Activator { get; set; }
        public string Name { get; set; }
        public virtual BarManager Manager { get => manager ?? ribbon?.Manager; set => manager = value; }
        public virtual RibbonControl Ribbon { get => ribbon; set => ribbon = value; }
        [Browsable(false)] public virtual bool Visible => false;
        [Browsable(false)] public bool IsLoading => initCount > 0;

        public event EventHandler Popup { add => Events.AddHandler(popup, value); remove => Events.RemoveHandler(popup, value); }
        public event EventHandler CloseUp { add => Events.AddHandler(closeUp, value); remove => Events.RemoveHandler(closeUp, value); }
        public event CancelEventHandler BeforePopup { add => Events.AddHandler(beforePopup, value); remove => Events.RemoveHandler(beforePopup, value); }

        protected virtual void OnPopup() => (Events[popup] as EventHandler)?.Invoke(this, EventArgs.Empty);
        protected virtual void OnCloseUp() => (Events[closeUp] as EventHandler)?.Invoke(this, EventArgs.Empty);
        protected virtual bool OnBeforePopup()
        {
            var e = new CancelEventArgs();
            (Events[beforePopup] as CancelEventHandler)?.Invoke(this, e);
            return !e.Cancel;
        }
        internal void RaisePopup() => OnPopup();
        internal void RaiseCloseUp() => OnCloseUp();
        internal bool RaiseBeforePopup() => OnBeforePopup();

        public virtual void ShowPopup(Point p) { }
        public void ShowPopup(BarManager manager, Point p) { if (manager != null) Manager = manager; ShowPopup(p); }
        public virtual void HidePopup() { }

        public virtual void BeginInit() => initCount++;
        public virtual void EndInit() { if (initCount > 0) initCount--; }
    }

    /// <summary>A popup of bar item links.</summary>
    public class PopupMenuBase : PopupControl, BarLinksHolder, ILinksOwner, IPopup
    {
        internal static readonly List<PopupMenuBase> OpenMenus = new List<PopupMenuBase>();
        private CustomLinksControl strip;
        private bool building;

        public PopupMenuBase()
        {
            ItemLinks = new BarItemLinkCollection(this);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }
        public PopupMenuBase(BarManager manager) : this() { Manager = manager; }
        public PopupMenuBase(IContainer container) : this() { container?.Add(this); }

        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public string MenuCaption { get; set; }
        public bool ShowCaption { get; set; }
        public bool ShowNavigationHeader { get; set; }
        public int MinWidth { get; set; }
        public bool DrawMenuSideStrip { get; set; } = true;
        public bool DrawMenuRightIndent { get; set; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public bool AllowRibbonQATMenu { get; set; } = true;
        public bool CanCloseByTimer => true;
        public override bool Visible => strip != null && !strip.IsDisposed && strip.Visible;

        /// <summary>The ContextMenuStrip the menu shows (its items are rebuilt from the links on every opening).</summary>
        public CustomLinksControl SubControl => strip ?? (strip = CreateStrip());
        internal ContextMenuStrip Strip => SubControl;

        private CustomLinksControl CreateStrip()
        {
            var s = new CustomLinksControl(this);
            s.Opening += OnStripOpening;
            s.Opened += (o, e) => { if (!OpenMenus.Contains(this)) OpenMenus.Add(this); OnPopup(); };
            s.Closed += (o, e) =>
            {
                OpenMenus.Remove(this);
                OnCloseUp();
                (Activator as BarItemLink)?.RaisePopupCloseUp();
            };
            return s;
        }

        private void OnStripOpening(object sender, CancelEventArgs e)
        {
            if (building) return;
            if (!OnBeforePopup()) { e.Cancel = true; return; }
            RebuildItems();
            if (strip.Items.Count == 0) e.Cancel = true;
        }

        internal void RebuildItems()
        {
            building = true;
            try { StripBuilder.Fill(SubControl.Items, ItemLinks.Cast<BarItemLink>(), true); }
            finally { building = false; }
        }

        /// <summary>Makes this menu the drop-down of a link's ToolStrip item.</summary>
        internal void AttachTo(ToolStripDropDownItem owner)
        {
            if (owner.DropDown != SubControl) owner.DropDown = SubControl;
        }
        internal void PrepareFor(BarItemLink link, ToolStripDropDownItem owner)
        {
            Activator = link;
            AttachTo(owner);
        }

        public override void ShowPopup(Point p)
        {
            if (IsLoading) return;
            SubControl.Show(p);
        }
        public void ShowPopup(Point p, object activator) { Activator = activator; ShowPopup(p); }
        public override void HidePopup() { if (strip != null && strip.Visible) strip.Close(); }

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public BarItemLink InsertItem(BarItemLink beforeLink, BarItem item) => ItemLinks.Insert(beforeLink, item);
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);
        public void RemoveLink(BarItemLink link) => ItemLinks.Remove(link);
        public virtual void ClearLinks() => ItemLinks.Clear();
        private int updateCount;
        /// <summary>Holds back rebuilding the open menu while its links change; EndUpdate rebuilds it once.</summary>
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0 && Visible) RebuildItems(); }
        void ILinksOwner.OnLinksChanged() { if (Visible && updateCount == 0) RebuildItems(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                OpenMenus.Remove(this);
                strip?.Dispose();
                strip = null;
            }
            base.Dispose(disposing);
        }
    }

    public enum MenuDrawMode { Default, LargeImagesText, SmallImagesText, LargeImagesTextDescription }

    public class PopupMenu : PopupMenuBase
    {
        public PopupMenu() { }
        public PopupMenu(BarManager manager) : base(manager) { }
        public PopupMenu(IContainer container) : base(container) { }
        /// <summary>The appearance of the menu's caption and items (kept; the context menu draws with the system font).</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MenuAppearance MenuAppearance { get; } = new MenuAppearance();
    }

    public class MenuAppearance
    {
        public DevExpress.Utils.AppearanceObject MenuCaption { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject HeaderItemAppearance { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject SideStrip { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Menu { get; } = new DevExpress.Utils.AppearanceObject();
    }

    /// <summary>A popup that is open (a menu or drop-down).</summary>
    public interface IPopup
    {
        bool CanCloseByTimer { get; }
    }

    /// <summary>A panel shown as the drop-down of a bar link.</summary>
    public class PopupControlContainer : Panel
    {
        private static readonly object popup = new object(), closeUp = new object();
        private ToolStripDropDown dropDown;
        public BarManager Manager { get; set; }
        public RibbonControl Ribbon { get; set; }
        /// <summary>
        /// CloseOnOuterMouseClick, ShowCloseButton and ShowSizeGrip are only stored in this stub.
        /// The ToolStripDropDown closes on an outside click whatever they hold and shows no close
        /// button or size grip, unlike DevExpress, which honours all three.
        /// </summary>
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool ShowCloseButton { get; set; }
        public bool ShowSizeGrip { get; set; }
        public event EventHandler Popup { add => Events.AddHandler(popup, value); remove => Events.RemoveHandler(popup, value); }
        public event EventHandler CloseUp { add => Events.AddHandler(closeUp, value); remove => Events.RemoveHandler(closeUp, value); }
        public void ShowPopup(Point p)
        {
            if (dropDown == null)
            {
                dropDown = new ToolStripDropDown();
                dropDown.Items.Add(new ToolStripControlHost(this) { AutoSize = false, Size = Size });
                dropDown.Closed += (s, e) => (Events[closeUp] as EventHandler)?.Invoke(this, EventArgs.Empty);
            }
            Visible = true;
            dropDown.Show(p);
            (Events[popup] as EventHandler)?.Invoke(this, EventArgs.Empty);
        }
        public void ShowPopup(BarManager manager, Point p) { Manager = manager; ShowPopup(p); }
        public void HidePopup() => dropDown?.Close();
    }
}

namespace DevExpress.XtraBars.Controls
{
    /// <summary>The menu window of a popup menu: a ContextMenuStrip of the menu's links.</summary>
    public class CustomLinksControl : ContextMenuStrip
    {
        public CustomLinksControl(BarLinksHolder holder) { Holder = holder; }
        public BarLinksHolder Holder { get; }
        public IEnumerable<BarItemLink> GetVisibleLinks() => Holder.ItemLinks.Cast<BarItemLink>().Where(l => l.CanVisible);
    }
}
