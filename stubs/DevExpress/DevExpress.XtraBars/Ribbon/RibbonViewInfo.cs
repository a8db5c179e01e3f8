// Stands in for DevExpress.XtraBars.Ribbon.ViewInfo: the state the ribbon shows its pages and links in (hot, pressed,
// disabled), its hit testing and tooltips, and its selection/shortcut handling. No painting: the strips draw themselves.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraBars.Ribbon.Helpers;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>Something the ribbon lays out as an item (a bar item link).</summary>
    public interface IRibbonItem
    {
        bool IsLargeButton { get; }
    }
}

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    public abstract class BaseRibbonViewInfo
    {
        private BaseRibbonDesignTimeManager designTimeManager;
        protected BaseRibbonViewInfo(BarManager manager, Control ownerControl) { Manager = manager; OwnerControl = ownerControl; }
        public BarManager Manager { get; }
        public Control OwnerControl { get; }
        public Rectangle Bounds => OwnerControl?.ClientRectangle ?? Rectangle.Empty;
        public bool IsReady => OwnerControl != null && OwnerControl.IsHandleCreated;
        public BaseRibbonDesignTimeManager DesignTimeManager => designTimeManager ?? (designTimeManager = CreateDesignTimeManager());
        protected virtual BaseRibbonDesignTimeManager CreateDesignTimeManager() => null;
        /// <summary>
        /// This returns a hit info that holds only the point and names no element, where DevExpress
        /// works out which page, group or link lies under the point. The status bar's view info
        /// keeps this base version, so GetToolTipInfo never finds a link there and always gives
        /// null.
        /// </summary>
        public virtual RibbonHitInfo CalcHitInfo(Point pt) => new RibbonHitInfo { HitPoint = pt };

        /// <summary>The tooltip of the link under the point (its super tip, else its hint).</summary>
        public virtual ToolTipControlInfo GetToolTipInfo(Point point)
        {
            RibbonHitInfo hi = CalcHitInfo(point);
            BarItem item = hi.Item?.Item;
            if (item == null) return null;
            string text = item.SuperTip != null && !item.SuperTip.IsEmpty ? item.SuperTip.ToString() : item.Hint;
            if (string.IsNullOrEmpty(text)) return null;
            return new ToolTipControlInfo(hi.Item, text) { SuperTip = item.SuperTip };
        }
        public virtual void Invalidate() => OwnerControl?.Invalidate();
    }

    public class RibbonViewInfo : BaseRibbonViewInfo
    {
        private RibbonPageHeaderViewInfo header;
        public RibbonViewInfo(RibbonControl ribbon) : base(ribbon?.Manager, ribbon) { Ribbon = ribbon; }
        public RibbonControl Ribbon { get; }
        public RibbonPageHeaderViewInfo Header => header ?? (header = CreateHeaderInfo());
        protected virtual RibbonPageHeaderViewInfo CreateHeaderInfo() => new RibbonPageHeaderViewInfo(this);
        protected override BaseRibbonDesignTimeManager CreateDesignTimeManager() => new RibbonDesignTimeManager(Ribbon, Ribbon?.Site);
        public override RibbonHitInfo CalcHitInfo(Point pt) => Ribbon?.CalcHitInfo(pt) ?? base.CalcHitInfo(pt);
        /// <summary>The least height the ribbon needs (its header strip).</summary>
        protected virtual int CalcMinHeight() => Ribbon?.HeaderStrip.PreferredSize.Height ?? 0;
        public int MinHeight => CalcMinHeight();
    }

    public class RibbonStatusBarViewInfo : BaseRibbonViewInfo
    {
        public RibbonStatusBarViewInfo(RibbonStatusBar statusBar) : base(statusBar?.Manager, statusBar) { StatusBar = statusBar; }
        public RibbonStatusBar StatusBar { get; }
        protected override BaseRibbonDesignTimeManager CreateDesignTimeManager() => new RibbonStatusBarDesignTimeManager(StatusBar);
    }

    /// <summary>The page headers; keeps one view info per page.</summary>
    public class RibbonPageHeaderViewInfo
    {
        private readonly Dictionary<RibbonPage, RibbonPageViewInfo> pages = new Dictionary<RibbonPage, RibbonPageViewInfo>();
        public RibbonPageHeaderViewInfo(RibbonViewInfo viewInfo) { ViewInfo = viewInfo; }
        public RibbonViewInfo ViewInfo { get; }
        public List<RibbonPageViewInfo> Pages => pages.Values.ToList();
        protected virtual RibbonPageViewInfo CreatePageViewInfo(RibbonPage page) => new RibbonPageViewInfo(ViewInfo, page);
        public RibbonPageViewInfo GetPageInfo(RibbonPage page)
        {
            if (!pages.TryGetValue(page, out RibbonPageViewInfo info)) pages[page] = info = CreatePageViewInfo(page);
            return info;
        }
    }

    public class RibbonPageViewInfo
    {
        public RibbonPageViewInfo(RibbonViewInfo viewInfo, RibbonPage page) { ViewInfo = viewInfo; Page = page; }
        public RibbonViewInfo ViewInfo { get; }
        public RibbonPage Page { get; }
        public Rectangle Bounds { get; set; }
        /// <summary>The state the page header shows in: selected when it is the ribbon's selected page.</summary>
        public virtual ObjectState CalcState()
        {
            // Only Selected is ever set here, where the DevExpress ribbon also shows a page header
            // under the mouse as hot.
            ObjectState state = ObjectState.Normal;
            if (ViewInfo?.Ribbon?.SelectedPage == Page) state |= ObjectState.Selected;
            return state;
        }
    }

    /// <summary>The ribbon's information about one link: the state it shows in.</summary>
    public class RibbonItemViewInfo
    {
        public RibbonItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item) { ViewInfo = viewInfo; Item = item; }
        public BaseRibbonViewInfo ViewInfo { get; }
        public IRibbonItem Item { get; }
        public BarItemLink Link => Item as BarItemLink;
        public Rectangle Bounds => Link?.Bounds ?? Rectangle.Empty;
        public ObjectState State => CalcState();
        /// <summary>
        /// Only Disabled and Pressed (from a button's Down) are produced, and never a Hot state,
        /// unlike the DevExpress ribbon, where a link under the mouse shows hot.
        /// </summary>
        protected virtual ObjectState CalcState()
        {
            BarItemLink link = Link;
            if (link?.Item == null) return ObjectState.Normal;
            ObjectState state = ObjectState.Normal;
            if (!link.Item.Enabled) state |= ObjectState.Disabled;
            if (link.Item is BarBaseButtonItem b && b.Down) state |= ObjectState.Pressed;
            return state;
        }
        public virtual void Invalidate() => Link?.Refresh();
    }
    public class RibbonButtonItemViewInfo : RibbonItemViewInfo { public RibbonButtonItemViewInfo(BaseRibbonViewInfo v, IRibbonItem i) : base(v, i) { } }
    public class RibbonCheckItemViewInfo : RibbonButtonItemViewInfo { public RibbonCheckItemViewInfo(BaseRibbonViewInfo v, IRibbonItem i) : base(v, i) { } }
    public class RibbonDropDownItemViewInfo : RibbonButtonItemViewInfo { public RibbonDropDownItemViewInfo(BaseRibbonViewInfo v, IRibbonItem i) : base(v, i) { } }
    public class RibbonSplitButtonItemViewInfo : RibbonButtonItemViewInfo
    {
        public RibbonSplitButtonItemViewInfo(BaseRibbonViewInfo v, IRibbonItem i) : base(v, i) { }
        public ObjectState DropState => CalcDropState();
        protected virtual ObjectState CalcDropState() => Link != null && Link.IsPopupVisible ? ObjectState.Pressed : ObjectState.Normal;
    }
    public class RibbonStaticItemViewInfo : RibbonItemViewInfo { public RibbonStaticItemViewInfo(BaseRibbonViewInfo v, IRibbonItem i) : base(v, i) { } }
    public class RibbonEditItemViewInfo : RibbonItemViewInfo { public RibbonEditItemViewInfo(BaseRibbonViewInfo v, IRibbonItem i) : base(v, i) { } }
    public class RibbonButtonGroupItemViewInfo : RibbonItemViewInfo { public RibbonButtonGroupItemViewInfo(BaseRibbonViewInfo v, IRibbonItem i) : base(v, i) { } }
    public class InRibbonGalleryRibbonItemViewInfo : RibbonItemViewInfo { public InRibbonGalleryRibbonItemViewInfo(BaseRibbonViewInfo v, IRibbonItem i) : base(v, i) { } }

    /// <summary>The ribbon manager's selection and shortcut handling.</summary>
    public class RibbonSelectionInfo : BarSelectionInfo
    {
        public RibbonSelectionInfo(RibbonBarManager manager) : base(manager) { }
        public new RibbonBarManager Manager => (RibbonBarManager)base.Manager;
        public RibbonControl Ribbon => Manager.Ribbon;
    }

}

namespace DevExpress.XtraBars.Ribbon.Helpers
{
    using DevExpress.XtraBars.Ribbon.ViewInfo;

    /// <summary>The ribbon's design-time helper (the designer's menus); kept for the code that configures it.</summary>
    public class BaseRibbonDesignTimeManager
    {
        protected DXPopupMenu editorsMenu;
        public BaseRibbonDesignTimeManager(BaseRibbonViewInfo viewInfo, ISite site) { ViewInfo = viewInfo; Site = site; }
        public BaseRibbonViewInfo ViewInfo { get; }
        public ISite Site { get; }
        protected virtual DXPopupMenu CreateEditorsMenu() => new DXPopupMenu();
        protected virtual void UpdateGroupMenu(bool enableGallery, bool enableButtonGroup) { }
    }
    public class RibbonDesignTimeManager : BaseRibbonDesignTimeManager
    {
        public RibbonDesignTimeManager(RibbonControl ribbon, ISite site) : base(null, site) { Ribbon = ribbon; }
        public RibbonControl Ribbon { get; }
    }
    public class RibbonStatusBarDesignTimeManager : BaseRibbonDesignTimeManager
    {
        public RibbonStatusBarDesignTimeManager(RibbonStatusBar statusBar) : base(null, statusBar?.Site) { StatusBar = statusBar; }
        public RibbonStatusBar StatusBar { get; }
    }
}
