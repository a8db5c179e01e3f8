// Stands in for DevExpress.XtraBars.Ribbon pages, page groups, page categories and their collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class RibbonPage : Component
    {
        private string text = string.Empty;
        private bool visible = true;
        private RibbonControl ribbon;

        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
        public RibbonPage(string text) : this() { Text = text; }

        [Localizable(true)] public string Text { get => text; set { text = value ?? string.Empty; Changed(); } }
        public string Name { get; set; }
        [DefaultValue(true)] public bool Visible { get => visible; set { if (visible == value) return; visible = value; Changed(); } }
        public RibbonPageGroupCollection Groups { get; }
        public object Tag { get; set; }
        public string KeyTip { get; set; }
        public int MergeOrder { get; set; }
        /// <summary>
        /// Image and ImageIndex are kept apart from ImageOptions here, unlike the group's Glyph and
        /// ImageIndex below; in DevExpress the page's Image and ImageIndex read and write
        /// ImageOptions.
        /// </summary>
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AllowTextClipping { get; set; } = true;
        [Browsable(false)] public RibbonPageCategory Category { get; internal set; }
        [Browsable(false)] public RibbonControl Ribbon => ribbon ?? Category?.Ribbon;
        [Browsable(false)] public bool IsInDefaultCategory => Category == null || Category == Ribbon?.DefaultPageCategory;
        [Browsable(false)] public int PageIndex => (Category?.Pages ?? Ribbon?.Pages)?.IndexOf(this) ?? -1;
        [Browsable(false)] public RibbonPageCollection Collection { get; internal set; }
        /// <summary>The groups the ribbon shows for this page.</summary>
        [Browsable(false)] public IEnumerable<RibbonPageGroup> TotalGroups => Groups.Cast<RibbonPageGroup>();
        internal void SetRibbon(RibbonControl value) => ribbon = value;

        internal void Changed() => Ribbon?.RequestRebuild();
        public override string ToString() => Text;
    }

    public class RibbonPageCollection : CollectionBase, IEnumerable<RibbonPage>
    {
        private bool merged;
        public RibbonPageCollection(RibbonControl ribbon) { Ribbon = ribbon; }
        internal RibbonPageCollection(RibbonPageCategory category) { Category = category; }
        public RibbonControl Ribbon { get; }
        public RibbonPageCategory Category { get; }
        public RibbonPage this[int index] => (RibbonPage)List[index];
        public RibbonPage this[string text] => InnerList.Cast<RibbonPage>().FirstOrDefault(p => p.Text == text);
        public int Add(RibbonPage page) => List.Contains(page) ? List.IndexOf(page) : List.Add(page);
        public RibbonPage Add(string text) { var p = new RibbonPage(text); Add(p); return p; }
        public void AddRange(RibbonPage[] pages) { foreach (RibbonPage p in pages) Add(p); }
        public void Insert(int index, RibbonPage page) { if (!List.Contains(page)) List.Insert(index, page); }
        public void Remove(RibbonPage page) { if (List.Contains(page)) List.Remove(page); }
        public bool Contains(RibbonPage page) => List.Contains(page);
        public int IndexOf(RibbonPage page) => List.IndexOf(page);
        public RibbonPage GetPageByName(string name) => InnerList.Cast<RibbonPage>().FirstOrDefault(p => p.Name == name);
        public RibbonPage GetPageByText(string text) => this[text];
        IEnumerator<RibbonPage> IEnumerable<RibbonPage>.GetEnumerator() => InnerList.Cast<RibbonPage>().ToList().GetEnumerator();

        internal void AddMerged(RibbonPage page) { merged = true; InnerList.Add(page); merged = false; }
        internal void ClearMerged() => InnerList.Clear();

        private RibbonControl OwnerRibbon => Ribbon ?? Category?.Ribbon;
        protected override void OnInsertComplete(int index, object value)
        {
            if (merged) return;
            var page = (RibbonPage)value;
            page.Collection = this;
            if (Category != null) page.Category = Category;
            else page.SetRibbon(Ribbon);
            OwnerRibbon?.RequestRebuild();
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            var page = (RibbonPage)value;
            if (page.Collection == this) page.Collection = null;
            OwnerRibbon?.RequestRebuild();
        }
        protected override void OnClearComplete() => OwnerRibbon?.RequestRebuild();
    }

    [ToolboxItem(false), DesignTimeVisible(false)]
    public class RibbonPageGroup : Component, BarLinksHolder, ILinksOwner
    {
        private static readonly object captionButtonClick = new object();
        private string text = string.Empty;
        private bool visible = true, showCaptionButton = true, allowTextClipping = true;

        public RibbonPageGroup()
        {
            ItemLinks = new RibbonPageGroupItemLinkCollection(this);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }
        public RibbonPageGroup(string text) : this() { Text = text; }

        [Localizable(true)] public string Text { get => text; set { text = value ?? string.Empty; Changed(); } }
        public string Name { get; set; }
        [DefaultValue(true)] public bool Visible { get => visible; set { if (visible == value) return; visible = value; Changed(); } }
        public RibbonPageGroupItemLinkCollection ItemLinks { get; }
        BarItemLinkCollection BarLinksHolder.ItemLinks => ItemLinks;
        public LinksInfo LinksPersistInfo { get; }
        public virtual bool ShowCaptionButton { get => showCaptionButton; set => showCaptionButton = value; }
        public DefaultBoolean CaptionButtonVisible { get; set; }
        public virtual bool AllowTextClipping { get => allowTextClipping; set => allowTextClipping = value; }
        public bool AllowMinimize { get; set; } = true;
        public RibbonPageGroupItemsLayout ItemsLayout { get; set; }
        public string KeyTip { get; set; }
        public string CaptionButtonKeyTip { get; set; }
        public int MergeOrder { get; set; }
        public object Tag { get; set; }
        public Image Glyph { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public int ImageIndex { get => ImageOptions.ImageIndex; set => ImageOptions.ImageIndex = value; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public SuperToolTip SuperTip { get; set; }
        [Browsable(false)] public RibbonPage Page { get; internal set; }
        [Browsable(false)] public RibbonControl Ribbon => Page?.Ribbon;
        [Browsable(false)] public BarManager Manager => Ribbon?.Manager;
        [Browsable(false)] public RibbonPageGroupCollection Collection { get; internal set; }

        public event RibbonPageGroupEventHandler CaptionButtonClick { add => Events.AddHandler(captionButtonClick, value); remove => Events.RemoveHandler(captionButtonClick, value); }
        public void PerformCaptionButtonClick() => (Events[captionButtonClick] as RibbonPageGroupEventHandler)?.Invoke(this, new RibbonPageGroupEventArgs(this));

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public BarItemLink InsertItem(BarItemLink beforeLink, BarItem item) => ItemLinks.Insert(beforeLink, item);
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);
        public void RemoveLink(BarItemLink link) => ItemLinks.Remove(link);
        public void ClearLinks() => ItemLinks.Clear();
        void ILinksOwner.OnLinksChanged() => Changed();

        internal void Changed() { if (Page != null && Ribbon?.SelectedPage == Page) Ribbon.RequestRebuild(); }
        public override string ToString() => Text;
    }

    public delegate void RibbonPageGroupEventHandler(object sender, RibbonPageGroupEventArgs e);
    public class RibbonPageGroupEventArgs : EventArgs
    {
        public RibbonPageGroupEventArgs(RibbonPageGroup group) { PageGroup = group; }
        public RibbonPageGroup PageGroup { get; }
    }

    /// <summary>The links of a page group: each link reports this collection as its LinkedObject.</summary>
    public class RibbonPageGroupItemLinkCollection : BarItemLinkCollection
    {
        public RibbonPageGroupItemLinkCollection(RibbonPageGroup group) : base(group) { PageGroup = group; }
        public RibbonPageGroup PageGroup { get; }
        protected override object LinkedObject => this;
    }

    public class RibbonPageGroupCollection : CollectionBase, IEnumerable<RibbonPageGroup>
    {
        public RibbonPageGroupCollection(RibbonPage page) { Page = page; }
        public RibbonPage Page { get; }
        public RibbonPageGroup this[int index] => (RibbonPageGroup)List[index];
        public RibbonPageGroup this[string text] => InnerList.Cast<RibbonPageGroup>().FirstOrDefault(g => g.Text == text);
        public int Add(RibbonPageGroup group) => List.Contains(group) ? List.IndexOf(group) : List.Add(group);
        public RibbonPageGroup Add(string text) { var g = new RibbonPageGroup(text); Add(g); return g; }
        public void AddRange(RibbonPageGroup[] groups) { foreach (RibbonPageGroup g in groups) Add(g); }
        public void Insert(int index, RibbonPageGroup group) { if (!List.Contains(group)) List.Insert(index, group); }
        public void Remove(RibbonPageGroup group) { if (List.Contains(group)) List.Remove(group); }
        public bool Contains(RibbonPageGroup group) => List.Contains(group);
        public int IndexOf(RibbonPageGroup group) => List.IndexOf(group);
        public RibbonPageGroup GetGroupByName(string name) => InnerList.Cast<RibbonPageGroup>().FirstOrDefault(g => g.Name == name);
        public RibbonPageGroup GetGroupByText(string text) => this[text];
        IEnumerator<RibbonPageGroup> IEnumerable<RibbonPageGroup>.GetEnumerator() => InnerList.Cast<RibbonPageGroup>().ToList().GetEnumerator();
        protected override void OnInsertComplete(int index, object value)
        {
            var g = (RibbonPageGroup)value;
            g.Page = Page; g.Collection = this;
            Page?.Changed();
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            var g = (RibbonPageGroup)value;
            if (g.Collection == this) { g.Page = null; g.Collection = null; }
            Page?.Changed();
        }
    }

    [ToolboxItem(false), DesignTimeVisible(false)]
    public class RibbonPageCategory : Component
    {
        private string text = string.Empty;
        private bool visible = true;
        private RibbonControl ribbon;

        public RibbonPageCategory() { Pages = new RibbonPageCollection(this); }
        public RibbonPageCategory(string text, Color color) : this() { Text = text; Color = color; }
        public RibbonPageCategory(string text, Color color, bool visible) : this(text, color) { Visible = visible; }

        [Localizable(true)] public string Text { get => text; set { text = value ?? string.Empty; ribbon?.RequestRebuild(); } }
        public string Name { get; set; }
        [DefaultValue(true)] public bool Visible { get => visible; set { if (visible == value) return; visible = value; ribbon?.RequestRebuild(); } }
        public Color Color { get; set; }
        public object Tag { get; set; }
        public int MergeOrder { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public RibbonPageCollection Pages { get; }
        [Browsable(false)] public RibbonControl Ribbon => ribbon;
        internal void SetRibbon(RibbonControl value) => ribbon = value;
        public override string ToString() => Text;
    }

    public class RibbonPageCategoryCollection : CollectionBase, IEnumerable<RibbonPageCategory>
    {
        private bool merged;
        public RibbonPageCategoryCollection(RibbonControl ribbon) { Ribbon = ribbon; }
        public RibbonControl Ribbon { get; }
        public RibbonPageCategory this[int index] => (RibbonPageCategory)List[index];
        public RibbonPageCategory this[string text] => InnerList.Cast<RibbonPageCategory>().FirstOrDefault(c => c.Text == text);
        public int Add(RibbonPageCategory category) => List.Contains(category) ? List.IndexOf(category) : List.Add(category);
        public void AddRange(RibbonPageCategory[] categories) { foreach (var c in categories) Add(c); }
        public void Remove(RibbonPageCategory category) { if (List.Contains(category)) List.Remove(category); }
        public bool Contains(RibbonPageCategory category) => List.Contains(category);
        public int IndexOf(RibbonPageCategory category) => List.IndexOf(category);
        IEnumerator<RibbonPageCategory> IEnumerable<RibbonPageCategory>.GetEnumerator() => InnerList.Cast<RibbonPageCategory>().ToList().GetEnumerator();

        internal void AddMerged(RibbonPageCategory category) { merged = true; InnerList.Add(category); merged = false; }
        internal void ClearMerged() => InnerList.Clear();

        protected override void OnInsertComplete(int index, object value)
        {
            if (merged || Ribbon == null) return;
            ((RibbonPageCategory)value).SetRibbon(Ribbon);
            Ribbon.RequestRebuild();
        }
        protected override void OnRemoveComplete(int index, object value) => Ribbon?.RequestRebuild();
    }
}
