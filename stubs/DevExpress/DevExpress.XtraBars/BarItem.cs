// Stands in for DevExpress.XtraBars.BarItem: a command shown through its links (ToolStrip items) in bars, ribbon groups and menus.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    /// <summary>Images of a bar item (small, large, disabled, by index into the manager's image lists).</summary>
    public class BarItemImageOptions : ImageOptions
    {
        private readonly BarItem owner;
        private Image disabledImage, disabledLargeImage;
        public BarItemImageOptions() { }
        public BarItemImageOptions(BarItem owner) { this.owner = owner; Changed += (s, e) => owner?.OnItemChanged(); }
        private void OnOwnerChanged() => owner?.OnItemChanged();
        public Image DisabledImage { get => disabledImage; set { disabledImage = value; OnOwnerChanged(); } }
        public Image DisabledLargeImage { get => disabledLargeImage; set { disabledLargeImage = value; OnOwnerChanged(); } }
        public int ImageIndexDisabled { get; set; } = -1;
        public int LargeImageIndexDisabled { get; set; } = -1;
        public DefaultBoolean AllowStubGlyph { get; set; }
        public bool HasImage => Image != null || ImageIndex >= 0;
        public bool HasLargeImage => LargeImage != null || LargeImageIndex >= 0;
    }

    [DesignTimeVisible(false), ToolboxItem(false)]
    public class BarItem : Component
    {
        private static readonly object itemClick = new object(), itemDoubleClick = new object(), itemPress = new object(), hyperlinkClick = new object();

        private readonly List<BarItemLink> links = new List<BarItemLink>();
        private string caption = string.Empty, description, hint;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private BarShortcut itemShortcut = BarShortcut.Empty;
        private BarManager manager;
        private int updateCount;

        public BarItem()
        {
            ImageOptions = new BarItemImageOptions(this);
            LinksReadOnly = new BarItemLinkReadOnlyCollection(links);
            Appearance = new AppearanceObject();
            ItemAppearance = new StateAppearances();
            ItemInMenuAppearance = new StateAppearances();
        }
        public BarItem(BarManager manager) : this() { Manager = manager; }
        public BarItem(BarManager manager, string caption) : this(manager) { Caption = caption; }

        #region properties
        [Localizable(true)]
        public virtual string Caption { get => caption; set { caption = value ?? string.Empty; OnItemChanged(); } }
        [Localizable(true)] public virtual string Description { get => description; set => description = value; }
        [Localizable(true)] public virtual string Hint { get => hint; set { hint = value; OnItemChanged(); } }
        public string Name { get; set; }
        public int Id { get; set; } = -1;
        [DefaultValue(null)] public object Tag { get; set; }
        public virtual bool Enabled { get => enabled; set { if (enabled == value) return; enabled = value; OnItemChanged(); } }
        public virtual BarItemVisibility Visibility { get => visibility; set { if (visibility == value) return; visibility = value; OnItemChanged(); } }
        public bool IsVisible => visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime;
        public virtual BarShortcut ItemShortcut { get => itemShortcut; set { itemShortcut = value ?? BarShortcut.Empty; OnItemChanged(); } }
        public string ShortcutKeyDisplayString { get; set; }
        public bool ShowItemShortcut { get; set; } = true;
        public virtual bool CausesValidation { get; set; }
        /// <summary>
        /// UpdateStripItem sets text and image whatever PaintStyle holds, while in DevExpress
        /// PaintStyle decides whether a bar link shows its caption, its glyph or both.
        /// </summary>
        public virtual BarItemPaintStyle PaintStyle { get; set; }
        public virtual RibbonItemStyles RibbonStyle { get; set; } = RibbonItemStyles.All;
        public BarItemLinkAlignment Alignment { get; set; }
        public BarItemBorderStyle Border { get; set; }
        public BarItemCaptionAlignment CaptionAlignment { get; set; }
        public BarManagerCategory Category { get; set; }
        public Guid CategoryGuid { get; set; }
        public int Width { get; set; }
        public Size Size { get; set; }
        public int SmallWithTextWidth { get; set; }
        public int SmallWithoutTextWidth { get; set; }
        public int LargeWidth { get; set; }
        public int GroupIndex { get; set; }
        public bool AllowRightClickInMenu { get; set; } = true;
        /// <summary>
        /// Captions go onto ToolStrip items as plain text, so HTML tags are not interpreted
        /// whatever AllowHtmlText holds, unlike DevExpress.
        /// </summary>
        public DefaultBoolean AllowHtmlText { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public bool AllowDrawArrow { get; set; } = true;
        public DefaultBoolean AllowDrawArrowInMenu { get; set; }
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        /// <summary>
        /// KeyTip is not used for any display here; DevExpress shows it as the ribbon key tip when
        /// Alt is pressed.
        /// </summary>
        public string KeyTip { get; set; }
        public string SearchTags { get; set; }
        public int MergeOrder { get; set; }
        public BarMenuMerge MergeType { get; set; }
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; OnItemChanged(); } }
        private SuperToolTip superTip;
        public ToolTipIconType HintIconType { get; set; }
        /// <summary>
        /// Appearance, ItemAppearance and ItemInMenuAppearance are not applied to the ToolStrip
        /// items, which keep their default look, while DevExpress paints links with them.
        /// </summary>
        public AppearanceObject Appearance { get; }
        public StateAppearances ItemAppearance { get; }
        public StateAppearances ItemInMenuAppearance { get; }
        public BarItemImageOptions ImageOptions { get; }
        /// <summary>
        /// UpdateStripItem sets the text-image relation only for large ribbon glyphs, so
        /// ImageToTextAlignment has no effect here, unlike DevExpress.
        /// </summary>
        public ImageToTextAlignment ImageToTextAlignment { get; set; }
        public Padding Padding { get; set; }

        public virtual Image Glyph { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public virtual Image LargeGlyph { get => ImageOptions.LargeImage; set { ImageOptions.LargeImage = value; OnItemChanged(); } }
        public virtual Image GlyphDisabled { get => ImageOptions.DisabledImage; set => ImageOptions.DisabledImage = value; }
        public virtual Image LargeGlyphDisabled { get => ImageOptions.DisabledLargeImage; set => ImageOptions.DisabledLargeImage = value; }
        public virtual int ImageIndex { get => ImageOptions.ImageIndex; set { ImageOptions.ImageIndex = value; OnItemChanged(); } }
        public virtual int LargeImageIndex { get => ImageOptions.LargeImageIndex; set => ImageOptions.LargeImageIndex = value; }
        public int ImageIndexDisabled { get => ImageOptions.ImageIndexDisabled; set => ImageOptions.ImageIndexDisabled = value; }
        public int LargeImageIndexDisabled { get => ImageOptions.LargeImageIndexDisabled; set => ImageOptions.LargeImageIndexDisabled = value; }

        /// <summary>The image the item shows: its own glyph, else the manager's image list entry.</summary>
        public virtual Image GetImage()
        {
            Image img = enabled ? Glyph : (GlyphDisabled ?? Glyph);
            if (img == null && ImageIndex >= 0) img = ImageFromList(Manager?.Images, ImageIndex);
            return img;
        }
        internal static Image ImageFromList(object images, int index)
        {
            if (images is ImageList il) return index < il.Images.Count ? il.Images[index] : null;
            if (images is ImageCollection ic) return index < ic.Images.Count ? ic.Images[index] : null;
            return null;
        }

        [Browsable(false)]
        public virtual BarManager Manager
        {
            get => manager;
            set
            {
                if (manager == value) return;
                if (manager != null && manager.Items.Contains(this)) manager.Items.Remove(this);
                manager = value;
                if (manager != null && !manager.Items.Contains(this)) manager.Items.Add(this);
            }
        }
        internal void SetManager(BarManager value) => manager = value;
        [Browsable(false)] public RibbonControl Ribbon => (manager as RibbonBarManager)?.Ribbon;
        [Browsable(false)] public BarItemLinkReadOnlyCollection Links => LinksReadOnly;
        private BarItemLinkReadOnlyCollection LinksReadOnly { get; }
        internal List<BarItemLink> LinkList => links;
        [Browsable(false)] public bool IsLoading => Manager != null && Manager.IsLoading;
        [Browsable(false)] public bool IsLockUpdate => updateCount > 0;
        [Browsable(false)] public virtual bool IsDesignMode => DesignMode;
        [Browsable(false)] public new bool DesignMode => Site != null && Site.DesignMode;
        [Browsable(false)] public virtual bool IsFocusedItem => false;
        #endregion

        #region events
        public event ItemClickEventHandler ItemClick { add => Events.AddHandler(itemClick, value); remove => Events.RemoveHandler(itemClick, value); }
        public event ItemClickEventHandler ItemDoubleClick { add => Events.AddHandler(itemDoubleClick, value); remove => Events.RemoveHandler(itemDoubleClick, value); }
        public event ItemClickEventHandler ItemPress { add => Events.AddHandler(itemPress, value); remove => Events.RemoveHandler(itemPress, value); }
        public event HyperlinkClickEventHandler HyperlinkClick { add => Events.AddHandler(hyperlinkClick, value); remove => Events.RemoveHandler(hyperlinkClick, value); }

        protected internal virtual void RaiseItemClick(ItemClickEventArgs e)
        {
            (Events[itemClick] as ItemClickEventHandler)?.Invoke(this, e);
            Manager?.RaiseItemClick(e);
        }
        protected internal virtual void RaiseItemDoubleClick(ItemClickEventArgs e) => (Events[itemDoubleClick] as ItemClickEventHandler)?.Invoke(this, e);
        protected internal virtual void RaiseItemPress(ItemClickEventArgs e)
        {
            (Events[itemPress] as ItemClickEventHandler)?.Invoke(this, e);
            Manager?.RaiseItemPress(e);
        }
        #endregion

        #region behaviour
        /// <summary>Clicks the item through its first link (or without a link).</summary>
        public virtual void PerformClick() => PerformClick(links.Count > 0 ? links[0] : null);
        public virtual void PerformClick(BarItemLink link)
        {
            if (!Enabled) return;
            if (CausesValidation && !PerformValidation()) return;
            OnClick(link);
        }

        /// <summary>Validates the focused control of the item's form; false keeps the click from running.</summary>
        protected virtual bool PerformValidation()
        {
            Form form = Manager?.Form?.FindForm() ?? Form.ActiveForm;
            if (form == null) return true;
            Control c = form.ActiveControl;
            while (c is ContainerControl cc && cc.ActiveControl != null) c = cc.ActiveControl;
            return c == null || form.Validate();
        }

        protected virtual void OnClick(BarItemLink link)
        {
            var e = new ItemClickEventArgs(this, link);
            RaiseItemPress(e);
            RaiseItemClick(e);
        }

        internal void ClickFromLink(BarItemLink link)
        {
            if (!Enabled) return;
            if (CausesValidation && !PerformValidation()) return;
            OnClick(link);
        }

        public void Refresh() => OnItemChanged();
        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnItemChanged(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public virtual void ResetSuperTip() => SuperTip = null;
        public virtual void Reset() { }

        /// <summary>Pushes the item's state to the ToolStrip items of all its links.</summary>
        protected internal void OnItemChanged(bool onlyInvalidate) => OnItemChanged();
        protected internal virtual void OnItemChanged()
        {
            if (updateCount > 0) return;
            foreach (BarItemLink link in links.ToArray()) link.UpdateStripItem();
            OnItemChangedCore();
        }
        protected virtual void OnItemChangedCore() { }

        internal void AddLink(BarItemLink link) { if (!links.Contains(link)) links.Add(link); }
        internal void RemoveLink(BarItemLink link) => links.Remove(link);

        public virtual BarItemLink CreateLink(BarItemLinkReadOnlyCollection links, object linkedObject)
        {
            Type linkType = Manager?.GetLinkType(GetType()) ?? DefaultLinkType;
            return BarItemLink.Create(linkType, links, this, linkedObject);
        }
        protected internal virtual Type DefaultLinkType => typeof(BarItemLink);

        /// <summary>The ToolStrip item a link of this item shows: a menu item inside menus, a button on a strip.</summary>
        protected internal virtual ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem item = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            item.Click += (s, e) => link.OnStripItemClick();
            return item;
        }

        /// <summary>The ToolStrip items a link contributes to a strip or menu (containers that inline give several).</summary>
        internal virtual IEnumerable<ToolStripItem> GetStripItems(BarItemLink link, bool inMenu)
        {
            yield return link.GetStripItem(inMenu);
        }

        protected internal virtual void UpdateStripItem(BarItemLink link, ToolStripItem item)
        {
            item.Text = link.Caption;
            item.Enabled = Enabled;
            Image image = GetImage();
            if (link.LinkedObject is RibbonPageGroupItemLinkCollection && !(item is ToolStripMenuItem) && RibbonStyle != RibbonItemStyles.SmallWithText && RibbonStyle != RibbonItemStyles.SmallWithoutText)
            {
                Image large = Enabled ? LargeGlyph : (LargeGlyphDisabled ?? LargeGlyph);
                if (large == null && LargeImageIndex >= 0) large = ImageFromList(Manager?.LargeImages, LargeImageIndex);
                if (large != null)
                {
                    image = large;
                    item.TextImageRelation = TextImageRelation.ImageAboveText;
                    item.ImageScaling = ToolStripItemImageScaling.None;
                }
            }
            item.Image = image;
            // A super tip becomes the item's plain ToolTipText through its ToString, not the
            // formatted multi-part tooltip that DevExpress shows, and HintIconType has no effect.
            item.ToolTipText = superTip != null && !superTip.IsEmpty ? superTip.ToString() : Hint;
            item.Tag = link;
            item.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            if (item is ToolStripMenuItem mi)
            {
                // The shortcut text is shown in menus whatever ShowItemShortcut holds; in
                // DevExpress, setting ShowItemShortcut to false hides it.
                mi.ShortcutKeyDisplayString = string.IsNullOrEmpty(ShortcutKeyDisplayString) ? ItemShortcut.ToString() : ShortcutKeyDisplayString;
            }
            else if (item.Image != null && string.IsNullOrEmpty(item.Text))
                item.DisplayStyle = ToolStripItemDisplayStyle.Image;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (BarItemLink link in links.ToArray()) link.Dispose();
                links.Clear();
                if (manager != null && manager.Items.Contains(this)) manager.Items.Remove(this);
            }
            base.Dispose(disposing);
        }
        #endregion

        public override string ToString() => string.IsNullOrEmpty(Caption) ? (Name ?? GetType().Name) : Caption;
    }

    public class StateAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    public enum ImageToTextAlignment { None, BeforeText, AfterText, AboveText, BelowText }
}
