// Stands in for DevExpress.XtraNavBar.NavBarControl: a scrolling panel with a header button per group and, under an
// expanded group, a link button per item link; clicking a link raises the item's and the control's LinkClicked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }
    public enum NavBarImage { Default, Large, Small }
    [Flags] public enum NavBarDragDrop { Default = 0, None = 1, AllowDrag = 2, AllowDrop = 4, AllowOuterDrop = 8 }
    public enum LinkSelectionModeType { None, OneInGroup, OneInGroupAndAllowAutoSelect, OneInControl }
    public enum SkinExplorerBarViewScrollStyle { Default, Buttons, ScrollBar }

    /// <summary>An element a navbar collection creates (a group or an item).</summary>
    public interface ICollectionItem
    {
        string ItemName { get; }
        Collection Collection { get; set; }
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; }
    }

    public delegate void NavBarGroupEventHandler(object sender, NavBarGroupEventArgs e);
    public class NavBarGroupEventArgs : EventArgs
    {
        public NavBarGroupEventArgs(NavBarGroup group) { Group = group; }
        public NavBarGroup Group { get; }
    }

    /// <summary>Appearances of the navbar parts; enumerates them all.</summary>
    public class NavBarAppearances : IEnumerable
    {
        public AppearanceObject Background { get; } = new AppearanceObject();
        public AppearanceObject GroupHeader { get; } = new AppearanceObject();
        public AppearanceObject GroupHeaderActive { get; } = new AppearanceObject();
        public AppearanceObject GroupHeaderHotTracked { get; } = new AppearanceObject();
        public AppearanceObject GroupHeaderPressed { get; } = new AppearanceObject();
        public AppearanceObject GroupBackground { get; } = new AppearanceObject();
        public AppearanceObject Item { get; } = new AppearanceObject();
        public AppearanceObject ItemActive { get; } = new AppearanceObject();
        public AppearanceObject ItemDisabled { get; } = new AppearanceObject();
        public AppearanceObject ItemHotTracked { get; } = new AppearanceObject();
        public AppearanceObject ItemPressed { get; } = new AppearanceObject();
        public AppearanceObject Hint { get; } = new AppearanceObject();
        public AppearanceObject NavigationPaneHeader { get; } = new AppearanceObject();
        public IEnumerator GetEnumerator() => new[] { Background, GroupHeader, GroupHeaderActive, GroupHeaderHotTracked, GroupHeaderPressed, GroupBackground, Item, ItemActive, ItemDisabled, ItemHotTracked, ItemPressed, Hint, NavigationPaneHeader }.GetEnumerator();
    }

    [ToolboxItem(true)]
    public class NavBarControl : Panel
    {
        private static readonly object linkClicked = new object(), linkPressed = new object(), groupExpanded = new object(), groupCollapsed = new object(), activeGroupChanged = new object();
        private readonly NavItemCollection items;
        private readonly NavGroupCollection groups;
        private NavBarViewInfo viewInfo;
        private NavBarGroup activeGroup;
        private NavBarItemLink selectedLink;
        private int updateCount;
        private string paintStyleName = "NavigationPane";

        public NavBarControl()
        {
            AutoScroll = true;
            AvailableNavBarViews = new NavBarViewCollection();
            RegisterAvailableNavBarViews();
            RegisterSkinViews();
            items = CreateItemCollection();
            groups = CreateGroupCollection();
        }

        #region collections and views
        protected virtual NavItemCollection CreateItemCollection() => new NavItemCollection(this);
        protected virtual NavGroupCollection CreateGroupCollection() => new NavGroupCollection(this);
        public NavItemCollection Items => items;
        public NavGroupCollection Groups => groups;

        /// <summary>The views the navbar can be shown in, by name.</summary>
        [Browsable(false)] public NavBarViewCollection AvailableNavBarViews { get; }
        protected virtual void RegisterAvailableNavBarViews()
        {
            AvailableNavBarViews.Add(new NavigationPaneViewInfoRegistrator());
            AvailableNavBarViews.Add(new SkinNavigationPaneViewInfoRegistrator());
            AvailableNavBarViews.Add(new ExplorerBarViewInfoRegistrator());
        }
        protected virtual void RegisterSkinViews() { }

        /// <summary>The name of the view the navbar uses (changing it creates the view's view info).</summary>
        public string PaintStyleName
        {
            get => paintStyleName;
            set { paintStyleName = value; viewInfo = null; OnViewChanged(); }
        }
        [Browsable(false)]
        public NavBarViewInfo ViewInfo => viewInfo ?? (viewInfo = (AvailableNavBarViews[paintStyleName] ?? AvailableNavBarViews.FirstOrDefault())?.CreateViewInfo(this) ?? new NavBarViewInfo(this));
        protected virtual void OnViewChanged() { var unused = ViewInfo; Rebuild(); }
        #endregion

        #region settings kept as values
        public NavBarAppearances Appearance { get; } = new NavBarAppearances();
        public NavBarAppearances PaintAppearance { get; } = new NavBarAppearances();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public IDXMenuManager MenuManager { get; set; }
        public string LayoutVersion { get; set; }
        public int ExplorerBarGroupInterval { get; set; } = 3;
        public int ExplorerBarGroupOuterIndent { get; set; } = 3;
        public SkinExplorerBarViewScrollStyle SkinExplorerBarViewScrollStyle { get; set; }
        public bool ExplorerBarShowGroupButtons { get; set; } = true;
        public bool NavigationPaneOverflowPanelUseSmallImages { get; set; } = true;
        public bool NavigationPaneGroupClientHeight { get; set; }
        public bool ShowGroupHint { get; set; } = true;
        public bool ShowLinkHint { get; set; } = true;
        public virtual NavBarDragDrop DragDropFlags { get; set; }
        public int LinkInterval { get; set; } = 2;
        public new BorderStyles BorderStyle { get; set; }
        public bool SelectLinkOnPress { get; set; } = true;
        public LinkSelectionModeType LinkSelectionMode { get; set; }
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public int StoreDefaultPaintStyleName { get; set; }
        public bool AllowSelectedLink { get; set; }
        public NavBarItemLink SelectedLink { get => selectedLink; set { selectedLink = value; Rebuild(); } }
        public NavBarGroup ActiveGroup
        {
            get => activeGroup;
            set { if (activeGroup == value) return; activeGroup = value; Rebuild(); (Events[activeGroupChanged] as NavBarGroupEventHandler)?.Invoke(this, new NavBarGroupEventArgs(value)); }
        }
        #endregion

        #region events
        public event NavBarLinkEventHandler LinkClicked { add => Events.AddHandler(linkClicked, value); remove => Events.RemoveHandler(linkClicked, value); }
        public event NavBarLinkEventHandler LinkPressed { add => Events.AddHandler(linkPressed, value); remove => Events.RemoveHandler(linkPressed, value); }
        public event NavBarGroupEventHandler GroupExpanded { add => Events.AddHandler(groupExpanded, value); remove => Events.RemoveHandler(groupExpanded, value); }
        public event NavBarGroupEventHandler GroupCollapsed { add => Events.AddHandler(groupCollapsed, value); remove => Events.RemoveHandler(groupCollapsed, value); }
        public event NavBarGroupEventHandler ActiveGroupChanged { add => Events.AddHandler(activeGroupChanged, value); remove => Events.RemoveHandler(activeGroupChanged, value); }
        internal void RaiseLinkClicked(NavBarLinkEventArgs e) => (Events[linkClicked] as NavBarLinkEventHandler)?.Invoke(this, e);
        internal void RaiseLinkPressed(NavBarLinkEventArgs e) => (Events[linkPressed] as NavBarLinkEventHandler)?.Invoke(this, e);
        internal void RaiseGroupExpanded(NavBarGroup g, bool expanded) => (Events[expanded ? groupExpanded : groupCollapsed] as NavBarGroupEventHandler)?.Invoke(this, new NavBarGroupEventArgs(g));
        #endregion

        #region layout
        /// <summary>
        /// This stub writes nothing here, and SaveLayoutToXml does the same. The real control saves
        /// its layout to the file.
        /// </summary>
        public void SaveToXml(string path) { }
        public void RestoreFromXml(string path) => RestoreLayoutCore(new XmlXtraSerializer(), path);
        public void SaveLayoutToXml(string path) { }
        public void RestoreLayoutFromXml(string path) => RestoreLayoutCore(new XmlXtraSerializer(), path);
        public void RestoreLayoutFromStream(System.IO.Stream stream) => RestoreLayoutCore(new XmlXtraSerializer(), stream);
        /// <summary>Reads a saved layout (nothing is kept in the stand-in; the groups stay as built).</summary>
        protected virtual void RestoreLayoutCore(XtraSerializer serializer, object path) => Rebuild();
        #endregion

        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) Rebuild(); }

        /// <summary>Lays out a header button per visible group and, under expanded groups, a link button per visible link.</summary>
        internal void Rebuild()
        {
            if (updateCount > 0 || IsDisposed) return;
            SuspendLayout();
            // Only the controls Rebuild made itself, tagged with a group or a link, are removed
            // and disposed; other child controls stay.
            foreach (Control c in Controls.Cast<Control>().ToArray()) if (c.Tag is NavBarGroup || c.Tag is NavBarItemLink) { Controls.Remove(c); c.Dispose(); }
            var added = new List<Control>();
            foreach (NavBarGroup g in groups.Cast<NavBarGroup>().Where(g => g.Visible))
            {
                NavBarGroup group = g;
                var header = new Button { Text = g.Caption, Tag = g, Dock = DockStyle.Top, TextAlign = ContentAlignment.MiddleLeft, FlatStyle = FlatStyle.Flat, Height = 26 };
                header.Font = new Font(Font, FontStyle.Bold);
                header.Click += (s, e) => { ActiveGroup = group; group.Expanded = !group.Expanded; };
                added.Add(header);
                if (!g.Expanded) continue;
                foreach (NavBarItemLink link in g.ItemLinks.Cast<NavBarItemLink>().Where(l => l.Visible && l.Item.Visible))
                {
                    NavBarItemLink target = link;
                    var b = new LinkLabel { Text = link.Caption, Tag = link, Dock = DockStyle.Top, Height = 22, Enabled = link.Item.Enabled, Padding = new Padding(12, 0, 0, 0), LinkBehavior = LinkBehavior.HoverUnderline, Image = link.Item.SmallImage, ImageAlign = ContentAlignment.MiddleLeft };
                    if (ShowLinkHint && !string.IsNullOrEmpty(link.Item.Hint)) new ToolTip().SetToolTip(b, link.Item.Hint);
                    if (link == selectedLink) b.Font = new Font(Font, FontStyle.Bold);
                    b.LinkClicked += (s, e) => target.PerformClick();
                    added.Add(b);
                }
            }
            // The controls are added last to first because WinForms docks from the end of the
            // Controls collection, so the first group's header lands at the top.
            for (int i = added.Count - 1; i >= 0; i--) Controls.Add(added[i]);
            ResumeLayout();
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }
    }

    /// <summary>The view registrations of a navbar, by view name.</summary>
    public class NavBarViewCollection : CollectionBase, IEnumerable<BaseViewInfoRegistrator>
    {
        public BaseViewInfoRegistrator this[int index] => (BaseViewInfoRegistrator)List[index];
        public BaseViewInfoRegistrator this[string name] => InnerList.Cast<BaseViewInfoRegistrator>().FirstOrDefault(r => r.ViewName == name);
        public int Add(BaseViewInfoRegistrator r) => List.Add(r);
        public void Remove(BaseViewInfoRegistrator r) { if (r != null && List.Contains(r)) List.Remove(r); }
        IEnumerator<BaseViewInfoRegistrator> IEnumerable<BaseViewInfoRegistrator>.GetEnumerator() => InnerList.Cast<BaseViewInfoRegistrator>().ToList().GetEnumerator();
    }

    /// <summary>A group or item of a navbar.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class NavElement : Component, ICollectionItem
    {
        private string caption = string.Empty;
        private bool visible = true;
        public string Caption { get => caption; set { caption = value ?? string.Empty; Changed(); } }
        public string Name { get; set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public bool Visible { get => visible; set { visible = value; Changed(); } }
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public Image LargeImage { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public NavBarControl NavBar => (Collection as NavBarCollectionBase)?.NavBar;
        string ICollectionItem.ItemName => Name ?? Caption;
        public Collection Collection { get; set; }
        protected void Changed() => NavBar?.Rebuild();
        public override string ToString() => Caption;
    }

    public class NavBarGroup : NavElement
    {
        private bool expanded = true;
        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
        public NavBarGroup(string caption) : this() { Caption = caption; }
        public NavLinkCollection ItemLinks { get; }
        public bool Expanded
        {
            get => expanded;
            set { if (expanded == value) return; expanded = value; Changed(); NavBar?.RaiseGroupExpanded(this, value); }
        }
        public virtual int GroupClientHeight { get; set; } = -1;
        public virtual NavBarGroupStyle GroupStyle { get; set; }
        public virtual NavBarDragDrop DragDropFlags { get; set; }
        public virtual NavBarImage GroupCaptionUseImage { get; set; }
        public virtual string ControlContainerName { get; set; }
        public Control ControlContainer { get; set; }
        public bool UseSmallImage { get; set; } = true;
        public NavBarItemLink AddItem() { var item = new NavBarItem(); NavBar?.Items.Add(item); return ItemLinks.Add(item); }
    }

    public class NavBarItem : NavElement
    {
        private static readonly object linkClicked = new object(), linkPressed = new object();
        private Image smallImage;
        private bool enabled = true;
        public NavBarItem() { }
        public NavBarItem(string caption) : this() { Caption = caption; }
        public Image SmallImage { get => smallImage; set { smallImage = value; Changed(); } }
        public bool Enabled { get => enabled; set { enabled = value; Changed(); } }
        public bool CanDrag { get; set; } = true;
        public List<NavBarItemLink> Links { get; } = new List<NavBarItemLink>();
        public event NavBarLinkEventHandler LinkClicked { add => Events.AddHandler(linkClicked, value); remove => Events.RemoveHandler(linkClicked, value); }
        public event NavBarLinkEventHandler LinkPressed { add => Events.AddHandler(linkPressed, value); remove => Events.RemoveHandler(linkPressed, value); }

        /// <summary>Raised when a link of the item is clicked: the item's handlers, then the navbar's.</summary>
        protected virtual void RaiseLinkClicked(NavBarItemLink link)
        {
            var e = new NavBarLinkEventArgs(link);
            (Events[linkClicked] as NavBarLinkEventHandler)?.Invoke(this, e);
            link.NavBar?.RaiseLinkClicked(e);
        }
        protected virtual void RaiseLinkPressed(NavBarItemLink link)
        {
            var e = new NavBarLinkEventArgs(link);
            (Events[linkPressed] as NavBarLinkEventHandler)?.Invoke(this, e);
            link.NavBar?.RaiseLinkPressed(e);
        }
        internal void ClickLink(NavBarItemLink link) { if (!enabled) return; RaiseLinkPressed(link); RaiseLinkClicked(link); }

        /// <summary>The appearance the item's links are shown in for a state.</summary>
        public AppearanceObject GetItemAppearance(ObjectState state)
        {
            NavBarAppearances a = NavBar?.PaintAppearance;
            AppearanceObject result = a == null ? new AppearanceObject() : (state & ObjectState.Disabled) != 0 ? a.ItemDisabled : (state & ObjectState.Hot) != 0 ? a.ItemHotTracked : (state & ObjectState.Pressed) != 0 ? a.ItemPressed : a.Item;
            return result.Font != null ? result : new AppearanceObject { Font = NavBar?.Font ?? Control.DefaultFont };
        }
    }

    public class NavBarItemLink
    {
        private bool visible = true;
        public NavBarItemLink(NavBarItem item) { Item = item; item.Links.Add(this); }
        public NavBarItem Item { get; }
        public NavBarGroup Group { get; internal set; }
        public NavBarControl NavBar => Group?.NavBar ?? Item.NavBar;
        public string Caption => Item.Caption;
        public bool Visible { get => visible; set { visible = value; NavBar?.Rebuild(); } }
        public bool Enabled => Item.Enabled;
        public void PerformClick() => Item.ClickLink(this);
    }

    public class NavLinkCollection : CollectionBase, IEnumerable<NavBarItemLink>
    {
        public NavLinkCollection(NavBarGroup group) { Group = group; }
        public NavBarGroup Group { get; }
        public NavBarItemLink this[int index] => (NavBarItemLink)List[index];
        public NavBarItemLink Add(NavBarItem item) { var link = new NavBarItemLink(item) { Group = Group }; List.Add(link); return link; }
        public void AddRange(NavBarItemLink[] links) { foreach (var l in links) { l.Group = Group; List.Add(l); } }
        public NavBarItemLink Insert(int index, NavBarItem item) { var link = new NavBarItemLink(item) { Group = Group }; List.Insert(index, link); return link; }
        public void Remove(NavBarItemLink link) { if (List.Contains(link)) List.Remove(link); }
        public bool Contains(NavBarItemLink link) => List.Contains(link);
        public int IndexOf(NavBarItemLink link) => List.IndexOf(link);
        IEnumerator<NavBarItemLink> IEnumerable<NavBarItemLink>.GetEnumerator() => InnerList.Cast<NavBarItemLink>().ToList().GetEnumerator();
        protected override void OnInsertComplete(int index, object value) => Group.NavBar?.Rebuild();
        protected override void OnRemoveComplete(int index, object value) { ((NavBarItemLink)value).Item.Links.Remove((NavBarItemLink)value); Group.NavBar?.Rebuild(); }
    }

    /// <summary>A navbar's collection of groups or items; Add() creates the element with CreateItem.</summary>
    public class NavBarCollectionBase : Collection
    {
        public NavBarCollectionBase(NavBarControl navBar) { NavBar = navBar; }
        public NavBarControl NavBar { get; }
        protected override void OnInsertComplete(int index, object value) { ((ICollectionItem)value).Collection = this; NavBar?.Rebuild(); }
        protected override void OnRemoveComplete(int index, object value) { NavBar?.Rebuild(); }
    }

    /// <summary>A collection that creates its own elements.</summary>
    public class Collection : CollectionBase
    {
        protected virtual ICollectionItem CreateItem() => null;
        public ICollectionItem Add() { ICollectionItem item = CreateItem(); if (item != null) List.Add(item); return item; }
        public int Add(ICollectionItem item) => List.Contains(item) ? List.IndexOf(item) : List.Add(item);
        public void AddRange(ICollectionItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(ICollectionItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(ICollectionItem item) => List.Contains(item);
        public int IndexOf(ICollectionItem item) => List.IndexOf(item);
    }

    public class NavGroupCollection : NavBarCollectionBase, IEnumerable<NavBarGroup>
    {
        public NavGroupCollection(NavBarControl navBar) : base(navBar) { }
        protected override ICollectionItem CreateItem() => new NavBarGroup();
        public NavBarGroup this[int index] => (NavBarGroup)List[index];
        public NavBarGroup this[string caption] => InnerList.Cast<NavBarGroup>().FirstOrDefault(g => g.Caption == caption || g.Name == caption);
        public new NavBarGroup Add() => (NavBarGroup)base.Add();
        public NavBarGroup Add(NavBarGroup group) { base.Add(group); return group; }
        IEnumerator<NavBarGroup> IEnumerable<NavBarGroup>.GetEnumerator() => InnerList.Cast<NavBarGroup>().ToList().GetEnumerator();
    }

    public class NavItemCollection : NavBarCollectionBase, IEnumerable<NavBarItem>
    {
        public NavItemCollection(NavBarControl navBar) : base(navBar) { }
        protected override ICollectionItem CreateItem() => new NavBarItem();
        public NavBarItem this[int index] => (NavBarItem)List[index];
        public NavBarItem this[string caption] => InnerList.Cast<NavBarItem>().FirstOrDefault(g => g.Caption == caption || g.Name == caption);
        public new NavBarItem Add() => (NavBarItem)base.Add();
        public NavBarItem Add(NavBarItem item) { base.Add(item); return item; }
        IEnumerator<NavBarItem> IEnumerable<NavBarItem>.GetEnumerator() => InnerList.Cast<NavBarItem>().ToList().GetEnumerator();
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    /// <summary>A navbar view: the overflow menu and the mouse position it opens at.</summary>
    public class NavBarViewInfo
    {
        public NavBarViewInfo(NavBarControl navBar) { NavBar = navBar; }
        public NavBarControl NavBar { get; }
        protected Point MousePosition => NavBar != null && NavBar.IsHandleCreated ? NavBar.PointToClient(Control.MousePosition) : Point.Empty;

        /// <summary>The overflow menu: one entry per group, activating it.</summary>
        public void ShowOverflowMenu()
        {
            // The menu lists only the visible groups. The real navigation pane's overflow menu
            // also offers commands such as showing more or fewer buttons.
            var menu = new DXPopupMenu();
            foreach (NavBarGroup g in NavBar.Groups.Cast<NavBarGroup>().Where(g => g.Visible))
            {
                NavBarGroup group = g;
                menu.Items.Add(new DXMenuItem(g.Caption, (s, e) => NavBar.ActiveGroup = group));
            }
            OnOverflowMenu_BeforePopup(menu, EventArgs.Empty);
            ShowMenu(menu);
        }
        protected virtual void OnOverflowMenu_BeforePopup(object sender, EventArgs e) { }
        protected virtual void ShowMenu(DXPopupMenu menu) => MenuManagerHelper.ShowMenu(menu, NavBar.LookAndFeel, NavBar.MenuManager, NavBar, MousePosition);
    }
    public class NavigationPaneViewInfo : NavBarViewInfo { public NavigationPaneViewInfo(NavBarControl navBar) : base(navBar) { } }
    public class SkinNavigationPaneViewInfo : NavigationPaneViewInfo { public SkinNavigationPaneViewInfo(NavBarControl navBar) : base(navBar) { } }
    public class ExplorerBarNavBarViewInfo : NavBarViewInfo { public ExplorerBarNavBarViewInfo(NavBarControl navBar) : base(navBar) { } }

    /// <summary>Registers a view under its name and creates its view info.</summary>
    public class BaseViewInfoRegistrator
    {
        public BaseViewInfoRegistrator(string viewName) { ViewName = viewName; }
        public virtual string ViewName { get; }
        public virtual NavBarViewInfo CreateViewInfo(NavBarControl navBar) => new NavBarViewInfo(navBar);
    }
    public class NavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator
    {
        public NavigationPaneViewInfoRegistrator() : base("NavigationPane") { }
        public override NavBarViewInfo CreateViewInfo(NavBarControl navBar) => new NavigationPaneViewInfo(navBar);
    }
    public class SkinNavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator
    {
        public SkinNavigationPaneViewInfoRegistrator() : base("SkinNavigationPane") { }
        protected SkinNavigationPaneViewInfoRegistrator(string viewName) : base(viewName) { }
        public override NavBarViewInfo CreateViewInfo(NavBarControl navBar) => new SkinNavigationPaneViewInfo(navBar);
    }
    public class StandardSkinNavigationPaneViewInfoRegistrator : SkinNavigationPaneViewInfoRegistrator
    {
        public StandardSkinNavigationPaneViewInfoRegistrator(string skinName) : base(skinName + ":NavigationPane") { SkinName = skinName; }
        public string SkinName { get; }
    }
    public class ExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator
    {
        public ExplorerBarViewInfoRegistrator() : base("ExplorerBar") { }
        protected ExplorerBarViewInfoRegistrator(string viewName) : base(viewName) { }
        public override NavBarViewInfo CreateViewInfo(NavBarControl navBar) => new ExplorerBarNavBarViewInfo(navBar);
    }
    public class StandardSkinExplorerBarViewInfoRegistrator : ExplorerBarViewInfoRegistrator
    {
        public StandardSkinExplorerBarViewInfoRegistrator(string skinName) : base(skinName + ":ExplorerBar") { SkinName = skinName; }
        public string SkinName { get; }
    }

    /// <summary>The overflow panel of a navigation pane: its buttons and bounds.</summary>
    public class NavigationPaneOverflowPanelInfo : ObjectInfoArgs
    {
        public NavigationPaneOverflowPanelInfo(NavBarControl navBar) { NavBar = navBar; }
        public NavBarControl NavBar { get; }
        public List<NavigationPaneOverflowPanelObjectInfo> Buttons { get; } = new List<NavigationPaneOverflowPanelObjectInfo>();
    }
    public class NavigationPaneOverflowPanelObjectInfo : ObjectInfoArgs
    {
        public NavigationPaneOverflowPanelObjectInfo(NavBarGroup group) { Group = group; }
        public NavBarGroup Group { get; }
    }

    /// <summary>Works out the overflow panel's buttons (sizes and states; the panel is not drawn).</summary>
    public class SkinNavigationPaneOverflowPanelPainter
    {
        public SkinNavigationPaneOverflowPanelPainter(NavBarControl navBar) { NavBar = navBar; }
        public NavBarControl NavBar { get; }
        /// <summary>
        /// Every button gets the same 22 by 22 square at the panel's top-left corner in this stub.
        /// The real painter lines the buttons up side by side.
        /// </summary>
        protected virtual NavigationPaneOverflowPanelObjectInfo CalcButtonInfo(NavigationPaneOverflowPanelInfo info, NavBarGroup group)
            => new NavigationPaneOverflowPanelObjectInfo(group) { Bounds = new Rectangle(info.Bounds.Location, new Size(22, 22)) };
        protected virtual void DrawButtons(NavigationPaneOverflowPanelInfo info) { }
    }
}

namespace DevExpress.XtraNavBar.Base { internal static class BaseNamespace { } }
namespace DevExpress.XtraNavBar.Controls { internal static class ControlsNamespace { } }
namespace DevExpress.XtraNavBar.Internal { internal static class InternalNamespace { } }
