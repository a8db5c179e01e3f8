// Stands in for DevExpress.XtraTab: a tab control (a System.Windows.Forms.TabControl) whose pages can be hidden (PageVisible)
// and whose page changes raise the DevExpress events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
    public enum TabOrientation { Default, Horizontal, Vertical }
    public enum ClosePageButtonShowMode { Default, InActiveTabPageHeader, InAllTabPageHeaders, InActiveTabPageAndTabControlHeader, InAllTabPagesAndTabControlHeader, InTabControlHeader, InAllTabPageHeadersAndActiveTabControlHeader }
    public enum PageImagePosition { Near, Far, Center }
    [Flags] public enum TabButtons { None = 0, Prev = 1, Next = 2, Close = 4, Default = 8 }
    public enum TabButtonShowMode { Default, Always, WhenNeeded, Never }

    public interface IXtraTabPage
    {
        string Text { get; }
        bool PageVisible { get; }
        bool PageEnabled { get; }
        Image Image { get; }
        IXtraTab TabControl { get; }
    }

    public interface IXtraTab { Control OwnerControl { get; } }

    public partial class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
        public AppearanceObject HeaderDisabled { get; } = new AppearanceObject();
        public AppearanceObject HeaderHotTracked { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    /// <summary>A tab page; PageVisible=false takes its header out of the tab control while it stays in TabPages.</summary>
    [ToolboxItem(false)]
    public partial class XtraTabPage : TabPage, IXtraTabPage
    {
        private bool pageVisible = true, pageEnabled = true;
        private Image image;

        public XtraTabPage() { UseVisualStyleBackColor = true; }
        /// <summary>A page whose Text is not set yet (a subclass's caption left null) gets its window with an empty caption.</summary>
        protected override CreateParams CreateParams { get { var cp = base.CreateParams; if (cp.Caption == null) cp.Caption = string.Empty; return cp; } }

        public XtraTabControl TabControl { get; internal set; }
        IXtraTab IXtraTabPage.TabControl => TabControl;
        [DefaultValue(true)]
        public virtual bool PageVisible
        {
            get => pageVisible;
            set { if (pageVisible == value) return; pageVisible = value; TabControl?.UpdatePageVisibility(this); }
        }
        [DefaultValue(true)]
        public bool PageEnabled { get => pageEnabled; set { pageEnabled = value; Enabled = value; } }
        public virtual Image Image { get => image; set { image = value; TabControl?.UpdatePageImage(this); } }
        /// <summary>
        /// This stub keeps ImageOptions apart from Image and never shows it. Only the Image
        /// property reaches the header. In DevExpress, an image set through ImageOptions appears on
        /// the tab.
        /// </summary>
        public XtraTabPageImageOptions ImageOptions { get; } = new XtraTabPageImageOptions();
        public PageAppearance Appearance { get; } = new PageAppearance();
        public string Tooltip { get => ToolTipText; set => ToolTipText = value; }
        public string TooltipTitle { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public DefaultBoolean ShowCloseButton { get; set; }
        /// <summary>
        /// TabPageWidth is only stored here. DevExpress gives the page's header that width.
        /// </summary>
        public int TabPageWidth { get; set; }
    }

    public partial class XtraTabPageImageOptions
    {
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
    }

    public partial class XtraTabPageCollection : CollectionBase
    {
        public XtraTabPageCollection(XtraTabControl tabControl) { TabControl = tabControl; }
        public XtraTabControl TabControl { get; }
        public XtraTabPage this[int index] => (XtraTabPage)List[index];
        /// <summary>The page's place among the visible pages (-1 when it is hidden or not in the collection).</summary>
        public int GetVisibleIndex(XtraTabPage page)
        {
            int i = 0;
            foreach (XtraTabPage p in List) { if (p == page) return p.PageVisible ? i : -1; if (p.PageVisible) i++; }
            return -1;
        }
        public XtraTabPage this[string name] { get { foreach (XtraTabPage p in List) if (p.Name == name) return p; return null; } }
        public event CollectionChangeEventHandler CollectionChanged;

        public int Add(XtraTabPage page) => List.Contains(page) ? List.IndexOf(page) : List.Add(page);
        public XtraTabPage Add(string text) { var page = new XtraTabPage { Text = text }; Add(page); return page; }
        public XtraTabPage Add() => Add(string.Empty);
        public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) Add(p); }
        public void Insert(int index, XtraTabPage page) => List.Insert(index, page);
        public void Remove(XtraTabPage page) { if (List.Contains(page)) List.Remove(page); }
        public bool Contains(XtraTabPage page) => List.Contains(page);
        public int IndexOf(XtraTabPage page) => List.IndexOf(page);
        public void Move(int newIndex, XtraTabPage page) { List.Remove(page); List.Insert(Math.Min(newIndex, List.Count), page); }

        protected override void OnInsertComplete(int index, object value)
        {
            var page = (XtraTabPage)value;
            page.TabControl = TabControl;
            TabControl.UpdatePageVisibility(page);
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            var page = (XtraTabPage)value;
            TabControl.RemoveHeader(page);
            page.TabControl = null;
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
        }
        protected override void OnClearComplete() => CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
    }

    public partial class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public partial class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public partial class TabPageEventArgs : EventArgs
    {
        public TabPageEventArgs(XtraTabPage page) { Page = page; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);

    /// <summary>The tab control: TabPages holds every page; the WinForms tab headers show the visible ones.</summary>
    public partial class XtraTabControl : TabControl, IXtraTab, ISupportInitialize
    {
        /// <summary>Where the pages lie (the tab control's display rectangle).</summary>
        protected DevExpress.XtraTab.ViewInfo.BaseTabControlViewInfo ViewInfo => new DevExpress.XtraTab.ViewInfo.BaseTabControlViewInfo(this);
        Control IXtraTab.OwnerControl => this;
        private readonly XtraTabPageCollection pages;
        private XtraTabPage lastSelected;
        private bool syncing;
        private int initCount;
        private DefaultBoolean showTabHeader = DefaultBoolean.Default;

        public XtraTabControl()
        {
            pages = CreateTabCollection();
            pages.CollectionChanged += (s, e) => OnTagPagesCollectionChanged(s, e);
            LookAndFeel = new UserLookAndFeel(this);
            AppearancePage = new PageAppearance();
        }

        protected virtual XtraTabPageCollection CreateTabCollection() => new XtraTabPageCollection(this);
        protected virtual void OnTagPagesCollectionChanged(object sender, CollectionChangeEventArgs e) { }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new XtraTabPageCollection TabPages => pages;
        public UserLookAndFeel LookAndFeel { get; }
        public PageAppearance AppearancePage { get; }
        /// <summary>
        /// Appearance and AppearancePage, like a page's Appearance, are never applied to painting
        /// in this stub, unlike DevExpress.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStylePage { get; set; }
        /// <summary>
        /// ClosePageButtonShowMode, HeaderButtons, HeaderOrientation, HeaderAutoFill and the other
        /// header settings below are only stored and never change the headers here. DevExpress uses
        /// them to draw close buttons, header buttons and rotated or stretched headers.
        /// </summary>
        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public TabButtons HeaderButtons { get; set; }
        public TabButtonShowMode HeaderButtonsShowMode { get; set; }
        public TabOrientation HeaderOrientation { get; set; }
        public DefaultBoolean HeaderAutoFill { get; set; }
        public DefaultBoolean ShowToolTips { get; set; }
        public DefaultBoolean ShowHeaderFocus { get; set; }
        public DefaultBoolean AllowHotTrack { get; set; }
        public Padding PageImagePadding { get; set; }
        public object Images { get; set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public bool IsLoading => initCount > 0;

        public TabHeaderLocation HeaderLocation
        {
            get => Alignment == TabAlignment.Bottom ? TabHeaderLocation.Bottom : Alignment == TabAlignment.Left ? TabHeaderLocation.Left : Alignment == TabAlignment.Right ? TabHeaderLocation.Right : TabHeaderLocation.Top;
            set => Alignment = value == TabHeaderLocation.Bottom ? TabAlignment.Bottom : value == TabHeaderLocation.Left ? TabAlignment.Left : value == TabHeaderLocation.Right ? TabAlignment.Right : TabAlignment.Top;
        }

        /// <summary>False hides the tab headers (the pages are switched in code).</summary>
        public DefaultBoolean ShowTabHeader
        {
            get => showTabHeader;
            set
            {
                showTabHeader = value;
                // Unlike DevExpress, which removes the header area, False here only turns the
                // headers into flat buttons and sets a fixed item size of 0 by 1 pixel, so a thin
                // strip stays.
                if (value == DefaultBoolean.False) { Appearance2 = TabAppearance.FlatButtons; ItemSize = new Size(0, 1); SizeMode = TabSizeMode.Fixed; }
                else { Appearance2 = TabAppearance.Normal; SizeMode = TabSizeMode.Normal; }
            }
        }
        private TabAppearance Appearance2 { get => base.Appearance; set => base.Appearance = value; }

        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        /// <summary>
        /// This stub never raises CloseButtonClick. DevExpress raises it when a close button in a
        /// header is clicked.
        /// </summary>
        public event EventHandler CloseButtonClick;
        public event TabPageEventHandler TabPageAdded;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set { if (value != null && value.PageVisible && base.TabPages.Contains(value)) SelectedTab = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedTabPageIndex
        {
            get => SelectedTabPage == null ? -1 : pages.IndexOf(SelectedTabPage);
            set { if (value >= 0 && value < pages.Count) SelectedTabPage = pages[value]; }
        }

        /// <summary>Puts a page's header in or out of the WinForms tab control, in TabPages order.</summary>
        internal void UpdatePageVisibility(XtraTabPage page)
        {
            if (syncing) return;
            syncing = true;
            try
            {
                bool shown = base.TabPages.Contains(page);
                if (page.PageVisible && !shown)
                {
                    int index = 0;
                    foreach (XtraTabPage p in pages) { if (p == page) break; if (base.TabPages.Contains(p)) index++; }
                    if (index >= base.TabPages.Count) base.TabPages.Add(page); else base.TabPages.Insert(index, page);
                    TabPageAdded?.Invoke(this, new TabPageEventArgs(page));
                }
                else if (!page.PageVisible && shown) base.TabPages.Remove(page);
            }
            finally { syncing = false; }
            if (SelectedTab as XtraTabPage != lastSelected) RaiseChanged(lastSelected, SelectedTab as XtraTabPage);
        }

        internal void RemoveHeader(XtraTabPage page)
        {
            syncing = true;
            try { if (base.TabPages.Contains(page)) base.TabPages.Remove(page); }
            finally { syncing = false; }
        }

        internal void UpdatePageImage(XtraTabPage page)
        {
            if (page.Image == null) { page.ImageKey = string.Empty; return; }
            if (ImageList == null) ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
            var key = "img" + page.GetHashCode();
            if (ImageList.Images.ContainsKey(key)) ImageList.Images.RemoveByKey(key);
            ImageList.Images.Add(key, page.Image);
            page.ImageKey = key;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!syncing && e.Control is XtraTabPage page && !pages.Contains(page)) pages.Add(page);
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (syncing || e.Cancel) return;
            var page = e.TabPage as XtraTabPage;
            if (page != null && !page.PageEnabled) { e.Cancel = true; return; }
            var args = new ViewInfoTabPageChangingEventArgs(lastSelected, page);
            OnSelectedPageChanging(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var page = SelectedTab as XtraTabPage;
            if (page != lastSelected) RaiseChanged(lastSelected, page);
        }

        private void RaiseChanged(XtraTabPage prev, XtraTabPage page)
        {
            lastSelected = page;
            if (!IsLoading) OnSelectedPageChanged(this, new ViewInfoTabPageChangedEventArgs(prev, page));
        }

        protected virtual void OnSelectedPageChanging(object sender, ViewInfoTabPageChangingEventArgs e) => SelectedPageChanging?.Invoke(this, e);
        protected virtual void OnSelectedPageChanged(object sender, ViewInfoTabPageChangedEventArgs e) => SelectedPageChanged?.Invoke(this, e);

        public XtraTabHitInfo CalcHitInfo(Point point)
        {
            var info = new XtraTabHitInfo { HitPoint = point };
            for (int i = 0; i < base.TabPages.Count; i++)
            {
                // This stub draws no header buttons, so CalcHitInfo never reports
                // PageHeaderButtons or HeaderButtons, unlike DevExpress.
                if (GetTabRect(i).Contains(point)) { info.HitTest = XtraTabHitTest.PageHeader; info.Page = base.TabPages[i] as XtraTabPage; return info; }
            }
            if (DisplayRectangle.Contains(point)) { info.HitTest = XtraTabHitTest.PageClient; info.Page = SelectedTabPage; }
            return info;
        }

        /// <summary>
        /// This stub selects the page. DevExpress only scrolls the page's header into view and
        /// leaves the selection as it is.
        /// </summary>
        public void MakePageVisible(XtraTabPage page) => SelectedTabPage = page;
        public virtual void BeginInit() => initCount++;
        public virtual void EndInit()
        {
            if (initCount == 0 || --initCount > 0) return;
            lastSelected = SelectedTab as XtraTabPage;
        }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    /// <summary>The areas of a tab control.</summary>
    public class BaseTabControlViewInfo
    {
        public BaseTabControlViewInfo(XtraTabControl owner) { Owner = owner; }
        public XtraTabControl Owner { get; }
        public System.Drawing.Rectangle PageClientBounds => Owner.DisplayRectangle;
    }
    public enum XtraTabHitTest { None, PageHeader, PageHeaderButtons, PageClient, PageClientBounds, HeaderButtons }

    public partial class XtraTabHitInfo
    {
        public XtraTabHitTest HitTest { get; set; }
        public XtraTabPage Page { get; set; }
        public Point HitPoint { get; set; }
    }


    public partial class ViewInfoTabPageChangedEventArgs : TabPageChangedEventArgs
    {
        public ViewInfoTabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
    }
    public partial class ViewInfoTabPageChangingEventArgs : TabPageChangingEventArgs
    {
        public ViewInfoTabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
    }
}
