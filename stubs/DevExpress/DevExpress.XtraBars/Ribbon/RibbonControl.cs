// Stands in for DevExpress.XtraBars.Ribbon.RibbonControl: a header strip (quick access links, one button per page, header
// links) above a content strip with the selected page's groups; merging shows a child ribbon's pages and categories.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, TabletOffice, OfficeUniversal, Office2019, MacOffice }
    public enum RibbonControlColorScheme { Default, Blue, Yellow, Green, Orange, Purple, Red, DarkBlue }
    public enum ShowPageHeadersMode { Default, Show, ShowOnMultiplePages, Hide }
    public enum RibbonPageGroupItemsLayout { Default, OneRow, TwoRows, ThreeRows }
    public enum ItemsVertAlign { Center, Top }

    public delegate void RibbonMergeEventHandler(object sender, RibbonMergeEventArgs e);
    public class RibbonMergeEventArgs : EventArgs
    {
        public RibbonMergeEventArgs(RibbonControl mergeOwner, RibbonControl mergedChild) { MergeOwner = mergeOwner; MergedChild = mergedChild; }
        public RibbonControl MergeOwner { get; }
        public RibbonControl MergedChild { get; }
    }

    public delegate void RibbonPageChangingEventHandler(object sender, RibbonPageChangingEventArgs e);
    public class RibbonPageChangingEventArgs : CancelEventArgs
    {
        public RibbonPageChangingEventArgs(RibbonPage page) { Page = page; }
        public RibbonPage Page { get; }
    }

    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);
    public class RibbonCustomizationMenuEventArgs : CancelEventArgs
    {
        public RibbonCustomizationMenuEventArgs(PopupMenu menu, RibbonHitInfo hitInfo) { CustomizationMenu = menu; HitInfo = hitInfo; }
        public PopupMenu CustomizationMenu { get; }
        public RibbonHitInfo HitInfo { get; }
        public BarItemLink Link => HitInfo?.Item;
        public bool ShowCustomizationMenu { get => !Cancel; set => Cancel = !value; }
    }

    /// <summary>The quick access toolbar: links shown at the left of the page headers.</summary>
    public class RibbonQuickAccessToolbar
    {
        public RibbonQuickAccessToolbar(RibbonControl ribbon)
        {
            Ribbon = ribbon;
            ItemLinks = new RibbonQuickToolbarItemLinkCollection(this);
        }
        public RibbonControl Ribbon { get; }
        public RibbonQuickToolbarItemLinkCollection ItemLinks { get; }
        public bool ShowCustomizeItem { get; set; } = true;
        public LinksInfo LinksPersistInfo => new LinksInfo(ItemLinks);
        public void Reset() => ItemLinks.Clear();
    }
    public class RibbonQuickToolbarItemLinkCollection : BarItemLinkCollection
    {
        public RibbonQuickToolbarItemLinkCollection(RibbonQuickAccessToolbar toolbar) : base(toolbar.Ribbon) { Toolbar = toolbar; }
        public RibbonQuickAccessToolbar Toolbar { get; }
        protected override object LinkedObject => Toolbar;
    }
    public class RibbonPageHeaderItemLinkCollection : BarItemLinkCollection
    {
        public RibbonPageHeaderItemLinkCollection(RibbonControl ribbon) : base(ribbon) { }
    }

    public class RibbonHitInfo
    {
        public RibbonHitInfo() { }
        public Point HitPoint { get; set; }
        public BarItemLink Item { get; set; }
        public RibbonPage Page { get; set; }
        public RibbonPageGroup PageGroup { get; set; }
        public RibbonPageCategory PageCategory { get; set; }
        public bool InItem => Item != null;
        public bool InPage => Page != null && Item == null;
        public bool InPageGroup => PageGroup != null;
        public bool InPageItem => Page != null;
        public bool InPageCategory => PageCategory != null;
        public bool InToolbar { get; set; }
        public bool InApplicationButton { get; set; }
    }

    [ToolboxItem(true), Designer("System.Windows.Forms.Design.ControlDesigner, System.Design")]
    public partial class RibbonControl : Control, ISupportInitialize, IDXMenuManager, IToolTipControlClient
    {
        private static readonly object selectedPageChanged = new object(), selectedPageChanging = new object(), merge = new object(), unMerge = new object(),
            showCustomizationMenu = new object(), minimizedChanged = new object(), itemClick = new object(), itemPress = new object();

        private readonly ToolStrip headerStrip, contentStrip;
        private RibbonBarManager manager;
        private RibbonViewInfo viewInfo;
        private RibbonPage selectedPage;
        private RibbonControl mergedRibbon, mergeOwner;
        private RibbonStatusBar statusBar;
        private ToolTipController toolTipController;
        private BarAndDockingController controller;
        private bool minimized, keyboardActive, rebuildPending;
        private int initCount;
        private RibbonQuickAccessToolbarLocation toolbarLocation;
        private Form hookedForm;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            TabStop = false;
            Pages = new RibbonPageCollection(this);
            PageCategories = new RibbonPageCategoryCollection(this);
            MergedPages = new RibbonPageCollection((RibbonControl)null);
            MergedCategories = new RibbonPageCategoryCollection(null);
            DefaultPageCategory = new RibbonPageCategory { Text = string.Empty };
            DefaultPageCategory.SetRibbon(this);
            Toolbar = new RibbonQuickAccessToolbar(this);
            PageHeaderItemLinks = new RibbonPageHeaderItemLinkCollection(this);
            manager = CreateBarManager();
            BarManagerPaintStyle unused = manager.PaintStyle;
            ExpandCollapseItem = new BarButtonItem { Caption = "^", Hint = "Minimize the Ribbon" };
            ExpandCollapseItem.ItemClick += (s, e) => Minimized = !Minimized;
            SearchEditItem = new RibbonSearchEditItem { Visibility = BarItemVisibility.Never };
            manager.Items.Add(ExpandCollapseItem);
            manager.Items.Add(SearchEditItem);
            PageHeaderItemLinks.Add(ExpandCollapseItem).Data = this;

            contentStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Stretch = true, ImageScalingSize = new Size(16, 16), TabStop = false };
            headerStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Stretch = true, TabStop = false };
            Controls.Add(contentStrip);
            Controls.Add(headerStrip);
            headerStrip.MouseUp += OnStripMouseUp;
            contentStrip.MouseUp += OnStripMouseUp;
            Height = headerStrip.PreferredSize.Height + 60;
            BarManagerAppearances.ItemsFontChanged += OnItemsFontChanged;
        }

        /// <summary>Shows the items in the controller's bar item font.</summary>
        private void OnItemsFontChanged(object sender, EventArgs e)
        {
            if (sender != GetController().AppearancesBar) return;
            Font font = GetController().AppearancesBar.ItemsFont ?? DefaultFont;
            headerStrip.Font = font;
            contentStrip.Font = font;
            UpdateHeight();
        }

        #region parts
        protected virtual RibbonBarManager CreateBarManager() => new RibbonBarManager(this);
        protected virtual RibbonViewInfo CreateViewInfo() => new RibbonViewInfo(this);
        [Browsable(false)] public RibbonBarManager Manager => manager;
        [Browsable(false)] public RibbonViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateViewInfo());
        [Browsable(false)] public BarItems Items => manager.Items;
        public BarManagerCategoryCollection Categories => manager.Categories;
        public RepositoryItemCollection RepositoryItems => manager.RepositoryItems;
        public RibbonPageCollection Pages { get; }
        public RibbonPageCategoryCollection PageCategories { get; }
        [Browsable(false)] public RibbonPageCollection MergedPages { get; }
        [Browsable(false)] public RibbonPageCategoryCollection MergedCategories { get; }
        [Browsable(false)] public RibbonPageCategory DefaultPageCategory { get; }
        public RibbonQuickAccessToolbar Toolbar { get; }
        public RibbonQuickToolbarItemLinkCollection QuickToolbarItemLinks => Toolbar.ItemLinks;
        public RibbonPageHeaderItemLinkCollection PageHeaderItemLinks { get; }
        [Browsable(false)] public BarButtonItem ExpandCollapseItem { get; }
        [Browsable(false)] public RibbonSearchEditItem SearchEditItem { get; }
        [Browsable(false)] public RibbonControl MergedRibbon => mergedRibbon;
        [Browsable(false)] public RibbonControl MergeOwner => mergeOwner;
        [Browsable(false)] public bool IsMerged => mergeOwner != null;
        #endregion

        #region settings kept as values
        public object Images { get => manager.Images; set => manager.Images = value; }
        public object LargeImages { get => manager.LargeImages; set => manager.LargeImages = value; }
        public int MaxItemId { get => manager.MaxItemId; set => manager.MaxItemId = value; }
        public int PageAnimationLength { get; set; }
        public int GroupAnimationLength { get; set; }
        public int ItemAnimationLength { get; set; }
        public int GalleryAnimationLength { get; set; }
        public int ApplicationButtonAnimationLength { get; set; }
        public int OptionsMenuMinWidth { get; set; }
        public bool TransparentEditors { get; set; }
        /// <summary>
        /// Kept as a plain value that nothing here reads, so setting it does not change the
        /// ribbon's look, whereas in DevExpress the ribbon style changes how the whole ribbon is
        /// drawn.
        /// </summary>
        public RibbonControlStyle RibbonStyle { get; set; }
        public RibbonControlColorScheme ColorScheme { get; set; }
        /// <summary>
        /// Rebuild always adds one header button per visible page whatever this holds, whereas in
        /// DevExpress the Hide mode hides the page headers.
        /// </summary>
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; } = true;
        public bool ShowExpandCollapseButton { get; set; } = true;
        public bool ShowCategoryInCaption { get; set; } = true;
        public bool ShowQatLocationSelector { get; set; } = true;
        public DefaultBoolean ShowSearchItem { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public DefaultBoolean ShowMoreCommandsButton { get; set; }
        public bool ShowFullScreenButton { get; set; }
        public DefaultBoolean ShowItemCaptionsInPageHeader { get; set; }
        public DefaultBoolean ShowItemCaptionsInQAT { get; set; }
        public DefaultBoolean ShowItemCaptionsInCaptionBar { get; set; }
        public bool AllowMinimizeRibbon { get; set; } = true;
        public bool AllowKeyTips { get; set; } = true;
        public bool AllowTrimPageText { get; set; } = true;
        public bool AllowCustomization { get; set; }
        public bool AllowMdiChildButtons { get; set; } = true;
        public bool AllowGlyphSkinning { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public bool AutoHideEmptyItems { get; set; }
        public bool AutoSizeItems { get; set; }
        public bool DrawGroupCaptions { get; set; } = true;
        public DefaultBoolean DrawGroupsBorder { get; set; }
        public ButtonGroupsLayout ButtonGroupsLayout { get; set; }
        public ItemsVertAlign ItemsVertAlign { get; set; }
        public RibbonMdiMergeStyle MdiMergeStyle { get; set; }
        public object ApplicationButtonDropDownControl { get; set; }
        public Image ApplicationIcon { get; set; }
        public string ApplicationButtonText { get; set; }
        public string ApplicationCaption { get; set; }
        public string ApplicationDocumentCaption { get; set; }
        public Image ApplicationButtonImageOptions { get; set; }
        public RibbonEmptyAreaImageOptions EmptyAreaImageOptions { get; } = new RibbonEmptyAreaImageOptions();
        public RibbonOptionsTouch OptionsTouch { get; } = new RibbonOptionsTouch();
        public RibbonOptionsMenuMinWidth OptionsMenuMinWidthOptions { get; } = new RibbonOptionsMenuMinWidth();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        /// <summary>Whether Alt and F10 may put the keyboard into the ribbon.</summary>
        public static bool AllowSystemShortcuts { get; set; } = true;
        protected bool IsKeyboardActive => keyboardActive;
        public bool IsLoading => initCount > 0;

        public virtual ToolTipController ToolTipController { get => toolTipController; set => toolTipController = value; }
        public virtual BarAndDockingController Controller
        {
            get => controller;
            set { if (controller == value) return; controller = value; manager.Controller = value; OnControllerChanged(); }
        }
        public BarAndDockingController GetController() => controller ?? BarAndDockingController.Default;
        protected virtual void OnControllerChanged() { }

        public RibbonStatusBar StatusBar
        {
            get => statusBar;
            set { if (statusBar == value) return; statusBar = value; if (value != null && value.Ribbon != this) value.Ribbon = this; }
        }

        public RibbonQuickAccessToolbarLocation ToolbarLocation
        {
            get => toolbarLocation;
            set { toolbarLocation = value; RequestRebuild(); }
        }

        public bool Minimized
        {
            get => minimized;
            set
            {
                if (minimized == value) return;
                minimized = value;
                ExpandCollapseItem.Caption = minimized ? "v" : "^";
                UpdateHeight();
                (Events[minimizedChanged] as EventHandler)?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>Shows the content of a minimized ribbon again.</summary>
        public void ShowMinimizedRibbon() => Minimized = false;
        /// <summary>
        /// Does nothing here; in DevExpress it hides the popup that ShowMinimizedRibbon opened.
        /// </summary>
        public void HideMinimizedRibbon() { }
        #endregion

        #region events
        public event EventHandler SelectedPageChanged { add => Events.AddHandler(selectedPageChanged, value); remove => Events.RemoveHandler(selectedPageChanged, value); }
        public event RibbonPageChangingEventHandler SelectedPageChanging { add => Events.AddHandler(selectedPageChanging, value); remove => Events.RemoveHandler(selectedPageChanging, value); }
        public event RibbonMergeEventHandler Merge { add => Events.AddHandler(merge, value); remove => Events.RemoveHandler(merge, value); }
        public event RibbonMergeEventHandler UnMerge { add => Events.AddHandler(unMerge, value); remove => Events.RemoveHandler(unMerge, value); }
        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu { add => Events.AddHandler(showCustomizationMenu, value); remove => Events.RemoveHandler(showCustomizationMenu, value); }
        public event EventHandler MinimizedChanged { add => Events.AddHandler(minimizedChanged, value); remove => Events.RemoveHandler(minimizedChanged, value); }
        public event ItemClickEventHandler ItemClick { add => manager.ItemClick += value; remove => manager.ItemClick -= value; }
        public event ItemClickEventHandler ItemPress { add => manager.ItemPress += value; remove => manager.ItemPress -= value; }
        public event HighlightedLinkChangedEventHandler HighlightedLinkChanged { add => manager.HighlightedLinkChanged += value; remove => manager.HighlightedLinkChanged -= value; }
        #endregion

        #region pages and merging
        /// <summary>The pages the header shows: own default pages, merged pages, then category pages (own and merged).</summary>
        [Browsable(false)]
        public IEnumerable<RibbonPage> TotalPages
        {
            get
            {
                foreach (RibbonPage p in Pages) yield return p;
                foreach (RibbonPage p in MergedPages) yield return p;
                foreach (RibbonPageCategory c in PageCategories) foreach (RibbonPage p in c.Pages) yield return p;
                foreach (RibbonPageCategory c in MergedCategories) foreach (RibbonPage p in c.Pages) yield return p;
            }
        }

        private IEnumerable<RibbonPage> VisiblePages => TotalPages.Where(p => p.Visible && (p.Category == null || p.Category.Visible || p.Category == DefaultPageCategory));

        [Browsable(false)]
        public RibbonPage SelectedPage
        {
            get => selectedPage;
            set
            {
                if (selectedPage == value) return;
                var changing = new RibbonPageChangingEventArgs(value);
                (Events[selectedPageChanging] as RibbonPageChangingEventHandler)?.Invoke(this, changing);
                if (changing.Cancel) return;
                selectedPage = value;
                RequestRebuild();
                OnSelectedPageChanged();
            }
        }
        protected virtual void OnSelectedPageChanged() => (Events[selectedPageChanged] as EventHandler)?.Invoke(this, EventArgs.Empty);

        /// <summary>Shows a child ribbon's pages and categories in this ribbon (the child is hidden meanwhile).</summary>
        public virtual void MergeRibbon(RibbonControl ribbon)
        {
            if (ribbon == null || ribbon == this) return;
            if (mergedRibbon != null) UnMergeRibbon();
            mergedRibbon = ribbon;
            ribbon.mergeOwner = this;
            ribbon.contentStrip.Items.Clear();
            ribbon.headerStrip.Items.Clear();
            // Each child page is added as a separate page, even when the parent has a page with
            // the same caption, whereas DevExpress merges pages with matching captions into one
            // page that holds both pages' groups.
            foreach (RibbonPage p in ribbon.Pages) MergedPages.AddMerged(p);
            foreach (RibbonPageCategory c in ribbon.PageCategories) MergedCategories.AddMerged(c);
            ribbon.Visible = false;
            if (ribbon.StatusBar != null && StatusBar != null) StatusBar.MergeStatusBar(ribbon.StatusBar);
            (Events[merge] as RibbonMergeEventHandler)?.Invoke(this, new RibbonMergeEventArgs(this, ribbon));
            RequestRebuild();
        }

        public virtual void UnMergeRibbon()
        {
            RibbonControl child = mergedRibbon;
            if (child == null) return;
            RibbonPage selected = selectedPage;
            bool selectedWasMerged = selected != null && (MergedPages.Contains(selected) || MergedCategories.Cast<RibbonPageCategory>().Any(c => c.Pages.Contains(selected)));
            MergedPages.ClearMerged();
            MergedCategories.ClearMerged();
            mergedRibbon = null;
            child.mergeOwner = null;
            if (child.FindForm()?.IsMdiChild != true) child.Visible = true;
            StatusBar?.UnMergeStatusBar();
            if (selectedWasMerged) SelectedPage = VisiblePages.FirstOrDefault();
            (Events[unMerge] as RibbonMergeEventHandler)?.Invoke(this, new RibbonMergeEventArgs(this, child));
            child.RequestRebuild();
            RequestRebuild();
        }
        #endregion

        #region building the strips
        internal void RequestRebuild()
        {
            if (initCount > 0 || IsDisposed) { rebuildPending = true; return; }
            Rebuild();
        }

        /// <summary>Fills the header strip with page buttons and the content strip with the selected page's groups.</summary>
        protected internal virtual void Rebuild()
        {
            rebuildPending = false;
            if (mergeOwner != null) { mergeOwner.RequestRebuild(); return; }
            List<RibbonPage> visible = VisiblePages.ToList();
            if (selectedPage == null || !visible.Contains(selectedPage))
            {
                RibbonPage first = visible.FirstOrDefault();
                if (first != selectedPage) { selectedPage = first; OnSelectedPageChanged(); }
            }

            headerStrip.SuspendLayout();
            foreach (ToolStripItem old in headerStrip.Items.Cast<ToolStripItem>().ToArray()) if (old.Tag is RibbonPage || Equals(old.Tag, StripBuilder.SeparatorTag)) old.Dispose();
            headerStrip.Items.Clear();
            if (toolbarLocation != RibbonQuickAccessToolbarLocation.Hidden && Toolbar.ItemLinks.Count > 0)
            {
                StripBuilder.Fill(headerStrip.Items, Toolbar.ItemLinks.Cast<BarItemLink>(), false);
                headerStrip.Items.Add(new ToolStripSeparator { Tag = StripBuilder.SeparatorTag });
            }
            RibbonPageHeaderViewInfo header = ViewInfo.Header;
            foreach (RibbonPage page in visible)
            {
                RibbonPage p = page;
                ObjectState state = header.GetPageInfo(p).CalcState();
                var button = new ToolStripButton(p.Text) { Tag = p, Checked = p == selectedPage, ToolTipText = p.Category != null && p.Category != DefaultPageCategory ? p.Category.Text : null };
                if ((state & ObjectState.Hot) != 0) button.Font = new Font(headerStrip.Font, FontStyle.Bold);
                // Clicking a page button here also expands a minimized ribbon, whereas in
                // DevExpress clicking a page of a minimized ribbon opens its content as a popup
                // and the ribbon stays minimized.
                button.Click += (s, e) => { SelectedPage = p; if (Minimized) Minimized = false; };
                headerStrip.Items.Add(button);
            }
            var tail = new List<ToolStripItem>();
            foreach (BarItemLink link in PageHeaderItemLinks.Cast<BarItemLink>())
                foreach (ToolStripItem i in link.Item.GetStripItems(link, false)) { i.Alignment = ToolStripItemAlignment.Right; tail.Add(i); }
            if (SearchEditItem.Links.Count > 0 && SearchEditItem.IsVisible)
                foreach (BarItemLink link in SearchEditItem.Links.Cast<BarItemLink>()) tail.Add(link.GetStripItem(false));
            foreach (ToolStripItem i in tail) headerStrip.Items.Add(i);
            ExpandCollapseItem.Visibility = AllowMinimizeRibbon && ShowExpandCollapseButton ? BarItemVisibility.Always : BarItemVisibility.Never;
            headerStrip.ResumeLayout();

            contentStrip.SuspendLayout();
            var links = new List<BarItemLink>();
            bool firstGroup = true;
            if (selectedPage != null)
                foreach (RibbonPageGroup group in selectedPage.TotalGroups)
                {
                    if (!group.Visible) continue;
                    bool firstLink = true;
                    foreach (BarItemLink link in group.ItemLinks.Cast<BarItemLink>())
                    {
                        if (link.RibbonItemInfo == null) link.RibbonItemInfo = manager.CreateItemViewInfoFor(ViewInfo, link);
                        if (firstLink && !firstGroup) link.GroupStart = true;
                        else link.GroupStart = false;
                        firstLink = false;
                        links.Add(link);
                    }
                    if (!firstLink) firstGroup = false;
                }
            StripBuilder.Fill(contentStrip.Items, links, false);
            contentStrip.ResumeLayout();
            UpdateHeight();
        }

        private void UpdateHeight()
        {
            contentStrip.Visible = !minimized;
            int h = headerStrip.PreferredSize.Height + (minimized ? 0 : Math.Max(contentStrip.PreferredSize.Height, 48));
            if (Dock == DockStyle.Top || Dock == DockStyle.None) Height = h;
        }

        [Browsable(false)] public ToolStrip HeaderStrip => headerStrip;
        [Browsable(false)] public ToolStrip ContentStrip => contentStrip;
        #endregion

        #region keyboard, hit test
        /// <summary>Moves the keyboard into the ribbon (the selected page's button).</summary>
        protected virtual void ActivateKeyboardNavigation(bool byShortcut)
        {
            keyboardActive = true;
            headerStrip.Focus();
            ToolStripItem selected = headerStrip.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Tag == selectedPage);
            selected?.Select();
        }
        internal void DeactivateKeyboardNavigation() => keyboardActive = false;

        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled) return;
            RibbonControl target = mergedRibbon ?? this;
            if (target.manager.ProcessShortcut(e.KeyData) || (target != this && manager.ProcessShortcut(e.KeyData)))
            {
                e.Handled = true; e.SuppressKeyPress = true;
                return;
            }
            if (e.KeyCode == Keys.F10 && e.Modifiers == Keys.None && manager.UseF10KeyForMenu && AllowSystemShortcuts)
            {
                if (manager.SelectionInfoCore.DoCheckActivateBar(false, out _)) { ActivateKeyboardNavigation(true); e.Handled = true; }
            }
        }

        public RibbonHitInfo CalcHitInfo(Point pt)
        {
            var hi = new RibbonHitInfo { HitPoint = pt };
            foreach (ToolStrip strip in new[] { headerStrip, contentStrip })
            {
                if (!strip.Visible || !strip.Bounds.Contains(pt)) continue;
                ToolStripItem item = strip.GetItemAt(new Point(pt.X - strip.Left, pt.Y - strip.Top));
                if (item?.Tag is RibbonPage page) hi.Page = page;
                else if (item?.Tag is BarItemLink link)
                {
                    hi.Item = link;
                    hi.PageGroup = (link.LinkedObject as RibbonPageGroupItemLinkCollection)?.PageGroup;
                    hi.Page = hi.PageGroup?.Page;
                    hi.InToolbar = link.LinkedObject is RibbonQuickAccessToolbar;
                }
            }
            return hi;
        }
        #endregion

        private PopupMenu customizationMenu;
        private BarButtonItem addToToolbarItem, toolbarBelowItem, minimizeItem;

        /// <summary>A right click on the ribbon offers its customization menu (add to / remove from the quick access toolbar,
        /// toolbar position, minimize), after ShowCustomizationMenu handlers have seen it.</summary>
        private void OnStripMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var strip = (ToolStrip)sender;
            RibbonHitInfo hi = CalcHitInfo(new Point(strip.Left + e.X, strip.Top + e.Y));
            if (customizationMenu == null)
            {
                customizationMenu = new PopupMenu();
                addToToolbarItem = new BarButtonItem { Caption = "Add to Quick Access Toolbar" };
                toolbarBelowItem = new BarButtonItem { Caption = "Show Quick Access Toolbar Below the Ribbon" };
                minimizeItem = new BarButtonItem { Caption = "Minimize the Ribbon" };
                addToToolbarItem.ItemClick += (s, a) =>
                {
                    BarItem target = (customizationMenu.Activator as BarItemLink)?.Item;
                    if (target == null) return;
                    if (Toolbar.ItemLinks.Contains(target)) Toolbar.ItemLinks.Remove(target); else Toolbar.ItemLinks.Add(target);
                    RequestRebuild();
                };
                toolbarBelowItem.ItemClick += (s, a) => ToolbarLocation = ToolbarLocation == RibbonQuickAccessToolbarLocation.Below ? RibbonQuickAccessToolbarLocation.Above : RibbonQuickAccessToolbarLocation.Below;
                minimizeItem.ItemClick += (s, a) => Minimized = !Minimized;
                customizationMenu.ItemLinks.Add(addToToolbarItem);
                customizationMenu.ItemLinks.Add(toolbarBelowItem, true);
                customizationMenu.ItemLinks.Add(minimizeItem, true);
            }
            addToToolbarItem.Visibility = hi.Item != null ? BarItemVisibility.Always : BarItemVisibility.Never;
            addToToolbarItem.Caption = hi.Item != null && Toolbar.ItemLinks.Contains(hi.Item.Item) ? "Remove from Quick Access Toolbar" : "Add to Quick Access Toolbar";
            minimizeItem.Caption = Minimized ? "Expand the Ribbon" : "Minimize the Ribbon";
            customizationMenu.Activator = hi.Item;
            var args = new RibbonCustomizationMenuEventArgs(customizationMenu, hi);
            (Events[showCustomizationMenu] as RibbonCustomizationMenuEventHandler)?.Invoke(this, args);
            if (!args.Cancel) customizationMenu.ShowPopup(strip.PointToScreen(e.Location));
        }

        #region form hookup
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            HookForm(FindForm());
            if (Parent != null) SendToBack();
        }

        private void HookForm(Form form)
        {
            if (hookedForm == form) return;
            if (hookedForm != null)
            {
                hookedForm.KeyDown -= OnFormKeyDown;
                hookedForm.MdiChildActivate -= OnMdiChildActivate;
            }
            hookedForm = form;
            manager.Form = form;
            if (form != null)
            {
                form.KeyPreview = true;
                form.KeyDown += OnFormKeyDown;
                form.MdiChildActivate += OnMdiChildActivate;
            }
        }

        /// <summary>An MDI parent's ribbon shows the ribbon of the active child ribbon form.</summary>
        private void OnMdiChildActivate(object sender, EventArgs e)
        {
            // Only Never is checked, so OnlyWhenMaximized merges here even when the active child
            // form is not maximized, unlike DevExpress, which merges in that mode only for a
            // maximized child.
            if (MdiMergeStyle == RibbonMdiMergeStyle.Never) return;
            RibbonControl childRibbon = (hookedForm?.ActiveMdiChild as RibbonForm)?.Ribbon;
            if (childRibbon == mergedRibbon) return;
            UnMergeRibbon();
            if (childRibbon != null) MergeRibbon(childRibbon);
        }
        #endregion

        #region IDXMenuManager, tooltips
        void IDXMenuManager.ShowPopupMenu(DXPopupMenu menu, Control control, Point pos) => MenuManagerHelper.Standard.ShowPopupMenu(menu, control, pos);
        IDXMenuManager IDXMenuManager.Clone(Control newForm) => this;
        void IDXMenuManager.DisposeManager() { }
        public void SetPopupContextMenu(Control control, PopupMenuBase menu) => manager.SetPopupContextMenu(control, menu);
        public PopupMenuBase GetPopupContextMenu(Control control) => manager.GetPopupContextMenu(control);
        ToolTipControlInfo IToolTipControlClient.GetObjectInfo(Point point) => GetObjectInfo(point);
        /// <summary>The tool tip of the ribbon's element under the point.</summary>
        public ToolTipControlInfo GetObjectInfo(Point point) => ViewInfo.GetToolTipInfo(point);
        bool IToolTipControlClient.ShowToolTips => true;
        #endregion

        public virtual void BeginInit() => initCount++;
        public virtual void EndInit()
        {
            if (initCount > 0 && --initCount == 0 && rebuildPending) Rebuild();
        }
        public void BeginUpdate() => BeginInit();
        public void EndUpdate() => EndInit();
        public void ForceInitialize() => Rebuild();
        public override void Refresh() { Rebuild(); base.Refresh(); }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Rebuild();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BarManagerAppearances.ItemsFontChanged -= OnItemsFontChanged;
                mergeOwner?.UnMergeRibbon();
                UnMergeRibbon();
                HookForm(null);
                manager.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public enum RibbonMdiMergeStyle { Default, Always, OnlyWhenMaximized, Never }

    public class RibbonEmptyAreaImageOptions
    {
        public Image Image { get; set; }
        public Padding ImagePadding { get; set; }
        public int ImageAlignment { get; set; }
        public int ImageToolTip { get; set; }
    }
    public class RibbonOptionsTouch { public bool ShowTouchUISelectorInQAT { get; set; } public bool TouchUI { get; set; } }
    public class RibbonOptionsMenuMinWidth { public int Value { get; set; } }

    /// <summary>The search box at the right of the page headers.</summary>
    public class RibbonSearchEditItem : BarEditItem
    {
        public RibbonSearchEditItem() { Edit = new RepositoryItemTextEdit(); EditWidth = 150; }
    }
}
