// Stands in for DevExpress.XtraBars.Ribbon.RibbonForm, RibbonStatusBar, RibbonBarManager and the ribbon gallery controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonVisibility { Auto, Visible, Hidden }

    /// <summary>A form with a ribbon at the top and a ribbon status bar at the bottom.</summary>
    public class RibbonForm : XtraForm
    {
        private RibbonControl ribbon;
        private RibbonStatusBar statusBar;

        public RibbonForm() { }

        /// <summary>The form's ribbon: the one assigned, else the first ribbon among the form's controls.</summary>
        [DefaultValue(null)]
        public RibbonControl Ribbon
        {
            get => ribbon ?? Controls.OfType<RibbonControl>().FirstOrDefault();
            set => ribbon = value;
        }
        [DefaultValue(null)]
        public RibbonStatusBar StatusBar
        {
            get => statusBar ?? Controls.OfType<RibbonStatusBar>().FirstOrDefault();
            set { statusBar = value; if (value != null && Ribbon != null) Ribbon.StatusBar = value; }
        }
        public RibbonVisibility RibbonVisibility { get; set; }
        public bool AllowMdiBar { get; set; }
        public DefaultBoolean AllowDisplayRibbon { get; set; }
        public bool AllowRibbonFormGlass { get; set; }
        public bool IsMdiChildRibbonMerged => Ribbon?.MergeOwner != null;

        protected override void OnLoad(EventArgs e)
        {
            RibbonControl r = Ribbon;
            if (r != null && StatusBar != null && r.StatusBar == null) r.StatusBar = StatusBar;
            if (RibbonVisibility == RibbonVisibility.Hidden && r != null) r.Visible = false;
            base.OnLoad(e);
        }
    }

    /// <summary>The ribbon's status bar: a StatusStrip of links.</summary>
    [ToolboxItem(true)]
    public class RibbonStatusBar : Control, BarLinksHolder, ILinksOwner
    {
        private readonly StatusStrip strip;
        private RibbonControl ribbon;
        private RibbonStatusBarViewInfo viewInfo;
        private RibbonStatusBar mergedStatusBar;

        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom;
            TabStop = false;
            ItemLinks = new BarItemLinkCollection(this);
            LinksPersistInfo = new LinksInfo(ItemLinks);
            strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = true };
            Controls.Add(strip);
            Height = strip.PreferredSize.Height;
        }
        public RibbonStatusBar(RibbonControl ribbon) : this() { Ribbon = ribbon; }

        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public bool ShowSizeGrip { get => strip.SizingGrip; set => strip.SizingGrip = value; }
        public bool AutoHeight { get; set; } = true;
        public RibbonStatusBar MergedStatusBar => mergedStatusBar;
        public RibbonControl Ribbon
        {
            get => ribbon;
            set { if (ribbon == value) return; ribbon = value; if (value != null && value.StatusBar != this) value.StatusBar = this; Rebuild(); }
        }
        public BarManager Manager => ribbon?.Manager;
        public RibbonStatusBarViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateViewInfo());
        protected virtual RibbonStatusBarViewInfo CreateViewInfo() => new RibbonStatusBarViewInfo(this);

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public BarItemLink InsertItem(BarItemLink beforeLink, BarItem item) => ItemLinks.Insert(beforeLink, item);
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);
        public void RemoveLink(BarItemLink link) => ItemLinks.Remove(link);
        public void ClearLinks() => ItemLinks.Clear();
        void ILinksOwner.OnLinksChanged() => Rebuild();

        public void MergeStatusBar(RibbonStatusBar child) { mergedStatusBar = child; child.strip.Items.Clear(); Rebuild(); }
        public void UnMergeStatusBar() { RibbonStatusBar child = mergedStatusBar; mergedStatusBar = null; Rebuild(); child?.Rebuild(); }

        internal void Rebuild()
        {
            IEnumerable<BarItemLink> links = ItemLinks.Cast<BarItemLink>();
            if (mergedStatusBar != null) links = links.Concat(mergedStatusBar.ItemLinks.Cast<BarItemLink>());
            StripBuilder.Fill(strip.Items, links.ToList(), false);
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }
    }

    /// <summary>The ribbon's own bar manager: its items, shortcuts and the view infos of ribbon links.</summary>
    public class RibbonBarManager : BarManager
    {
        public RibbonBarManager(RibbonControl ribbon) { Ribbon = ribbon; }
        public RibbonControl Ribbon { get; }

        /// <summary>The layout information the ribbon keeps for one of its links.</summary>
        protected virtual RibbonItemViewInfo CreateItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item)
        {
            BarItemLink link = item as BarItemLink;
            switch (link?.Item)
            {
                case RibbonGalleryBarItem _: return new InRibbonGalleryRibbonItemViewInfo(viewInfo, item);
                case BarCheckItem _: return new RibbonCheckItemViewInfo(viewInfo, item);
                case BarButtonGroup _: return new RibbonButtonGroupItemViewInfo(viewInfo, item);
                case BarCustomContainerItem _: return new RibbonDropDownItemViewInfo(viewInfo, item);
                case BarButtonItem b when b.ActAsDropDown: return new RibbonDropDownItemViewInfo(viewInfo, item);
                case BarButtonItem b when b.ButtonStyle == BarButtonStyle.DropDown: return new RibbonSplitButtonItemViewInfo(viewInfo, item);
                case BarBaseButtonItem _: return new RibbonButtonItemViewInfo(viewInfo, item);
                case BarStaticItem _: return new RibbonStaticItemViewInfo(viewInfo, item);
                case BarEditItem _: return new RibbonEditItemViewInfo(viewInfo, item);
            }
            return new RibbonItemViewInfo(viewInfo, item);
        }
        internal override bool HandlesFormKeys => false;
        internal RibbonItemViewInfo CreateItemViewInfoFor(BaseRibbonViewInfo viewInfo, IRibbonItem item) => CreateItemViewInfo(viewInfo, item);
        protected override BarSelectionInfo CreateSelectionInfo() => new RibbonSelectionInfo(this);
    }

    /// <summary>A gallery of image items (shown as a flow of image buttons).</summary>
    public class GalleryControl : Panel
    {
        /// <summary>
        /// This control only holds the gallery. Nothing in it turns the groups and items into child
        /// controls or paints them, so the panel shows none of them. The DevExpress GalleryControl
        /// draws its items and raises ItemClick when one is clicked.
        /// </summary>
        public GalleryControl() { Gallery = new GalleryControlGallery(this); AutoScroll = true; }
        public GalleryControlGallery Gallery { get; }
        public GalleryControlClient Client => null;
        public BorderStyles BorderStyle { get; set; }
    }
    public class GalleryControlClient : Panel { }

    public class GalleryItem
    {
        public GalleryItem() { }
        public GalleryItem(Image image, string caption, string description) { Image = image; Caption = caption; Description = description; }
        public Image Image { get; set; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public string Hint { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }
        public bool Checked { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public int ImageIndex { get; set; } = -1;
    }
    public class GalleryItemCollection : System.Collections.ObjectModel.Collection<GalleryItem>
    {
        public void AddRange(GalleryItem[] items) { foreach (var i in items) Add(i); }
    }
    public class GalleryItemGroup
    {
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public GalleryItemCollection Items { get; } = new GalleryItemCollection();
    }
    public class GalleryItemGroupCollection : System.Collections.ObjectModel.Collection<GalleryItemGroup>
    {
        public void AddRange(GalleryItemGroup[] groups) { foreach (var g in groups) Add(g); }
    }
    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);
    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(BaseGallery gallery, GalleryItem item) { Gallery = gallery; Item = item; }
        public BaseGallery Gallery { get; }
        public GalleryItem Item { get; }
    }
    public class BaseGallery
    {
        public GalleryItemGroupCollection Groups { get; } = new GalleryItemGroupCollection();
        public int ColumnCount { get; set; }
        public int RowCount { get; set; }
        public bool ShowGroupCaption { get; set; } = true;
        public bool ShowItemText { get; set; }
        public bool AllowHoverImages { get; set; }
        public Size ImageSize { get; set; } = new Size(32, 32);
        public object Images { get; set; }
        public event GalleryItemClickEventHandler ItemClick;
        internal void RaiseItemClick(GalleryItem item) => ItemClick?.Invoke(this, new GalleryItemClickEventArgs(this, item));
        public List<GalleryItem> GetCheckedItems() => Groups.SelectMany(g => g.Items).Where(i => i.Checked).ToList();
    }
    public class GalleryControlGallery : BaseGallery
    {
        public GalleryControlGallery(GalleryControl control) { Control = control; }
        public GalleryControl Control { get; }
    }
    public class RibbonGalleryBarItemGallery : BaseGallery { }

}

namespace DevExpress.XtraBars
{
    using DevExpress.XtraBars.Ribbon;

    /// <summary>A gallery placed on a ribbon page group; in the strip it opens its items as a menu.</summary>
    public class RibbonGalleryBarItem : BarItem
    {
        public RibbonGalleryBarItem() { }
        public RibbonGalleryBarItem(BarManager manager) : this() { Manager = manager; }
        protected internal override Type DefaultLinkType => typeof(RibbonGalleryBarItemLink);
        public RibbonGalleryBarItemGallery Gallery { get; } = new RibbonGalleryBarItemGallery();
        public PopupMenu GalleryDropDown { get; set; }

        /// <summary>
        /// This builds a plain drop-down whose menu is refilled from the gallery items each time it
        /// opens. It has no columns, group captions or image sizing, and it does not use
        /// GalleryDropDown. The DevExpress item shows the gallery inline on the page group. Items
        /// of a group whose Visible is false are still listed here, because only each item's own
        /// Visible is checked.
        /// </summary>
        protected internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripDropDownItem item = inMenu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            item.DropDownOpening += (s, e) =>
            {
                item.DropDownItems.Clear();
                foreach (GalleryItem gi in Gallery.Groups.SelectMany(g => g.Items).Where(i => i.Visible))
                {
                    GalleryItem target = gi;
                    var mi = new ToolStripMenuItem(gi.Caption, gi.Image) { Checked = gi.Checked, Enabled = gi.Enabled, ToolTipText = gi.Hint };
                    mi.Click += (o, a) => Gallery.RaiseItemClick(target);
                    item.DropDownItems.Add(mi);
                }
            };
            item.DropDownItems.Add(new ToolStripMenuItem(string.Empty) { Visible = false });
            return item;
        }
    }
    public class RibbonGalleryBarItemLink : BarItemLink
    {
        public RibbonGalleryBarItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new RibbonGalleryBarItem Item => (RibbonGalleryBarItem)base.Item;
    }
}
