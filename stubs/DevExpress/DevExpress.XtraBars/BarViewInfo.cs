// Stands in for DevExpress.XtraBars.ViewInfo (link view infos, selection info) and DevExpress.XtraBars.Painters: the state a
// bar link is shown in, and the manager's selection/shortcut handling. No painting: the links are ToolStrip items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Painters;

namespace DevExpress.XtraBars.ViewInfo
{
    /// <summary>What a bar link view info is built with: the manager's paint style.</summary>
    public class BarDrawParameters
    {
        public BarDrawParameters() { }
        public BarDrawParameters(BarManager manager) { Manager = manager; }
        public BarManager Manager { get; }
    }

    /// <summary>The state of one bar link as its bar shows it.</summary>
    public class BarLinkViewInfo
    {
        public BarLinkViewInfo(BarDrawParameters parameters, BarItemLink link) { DrawParameters = parameters; Link = link; }
        public BarDrawParameters DrawParameters { get; }
        public BarItemLink Link { get; }
        public BarLinkState LinkState => CalcLinkState();

        /// <summary>
        /// This stub works out the state only from the item's Enabled flag and, for button items,
        /// its Down flag, so a highlighted or pressed link still reads as Normal. DevExpress also
        /// reflects the link's hot and pressed states here.
        /// </summary>
        protected virtual BarLinkState CalcLinkState()
        {
            BarLinkState state = BarLinkState.Normal;
            if (Link?.Item == null) return state;
            if (!Link.Item.Enabled) state |= BarLinkState.Disabled;
            if (Link.Item is BarBaseButtonItem b && b.Down) state |= BarLinkState.Checked;
            return state;
        }

        internal static BarLinkViewInfo Create(BarItemLink link)
        {
            Type type = null;
            for (Type t = link.Item?.GetType(); t != null && type == null && t != typeof(object); t = t.BaseType)
                type = BarManagerPaintStyle.Default.ItemInfoCollection[t]?.ViewInfoType;
            if (type == null || !typeof(BarLinkViewInfo).IsAssignableFrom(type)) return new BarLinkViewInfo(new BarDrawParameters(link.Manager), link);
            return (BarLinkViewInfo)Activator.CreateInstance(type, new BarDrawParameters(link.Manager), link);
        }
    }
    public class BarCustomContainerLinkViewInfo : BarLinkViewInfo { public BarCustomContainerLinkViewInfo(BarDrawParameters p, BarItemLink link) : base(p, link) { } }
    public class BarBaseButtonLinkViewInfo : BarLinkViewInfo { public BarBaseButtonLinkViewInfo(BarDrawParameters p, BarItemLink link) : base(p, link) { } }
    public class BarButtonLinkViewInfo : BarBaseButtonLinkViewInfo { public BarButtonLinkViewInfo(BarDrawParameters p, BarItemLink link) : base(p, link) { } }
    public class BarSubItemLinkViewInfo : BarCustomContainerLinkViewInfo { public BarSubItemLinkViewInfo(BarDrawParameters p, BarItemLink link) : base(p, link) { } }
    public class BarLinkContainerLinkViewInfo : BarCustomContainerLinkViewInfo { public BarLinkContainerLinkViewInfo(BarDrawParameters p, BarItemLink link) : base(p, link) { } }
    public class BarListLinkViewInfo : BarLinkContainerLinkViewInfo { public BarListLinkViewInfo(BarDrawParameters p, BarItemLink link) : base(p, link) { } }
    public class BarStaticLinkViewInfo : BarLinkViewInfo { public BarStaticLinkViewInfo(BarDrawParameters p, BarItemLink link) : base(p, link) { } }
    public class BarEditLinkViewInfo : BarLinkViewInfo { public BarEditLinkViewInfo(BarDrawParameters p, BarItemLink link) : base(p, link) { } }

    /// <summary>The manager's selection: highlighted and pressed links, open popups, and the items that shortcuts click.</summary>
    public class BarSelectionInfo
    {
        private BarItemLink highlightedLink, pressedLink;

        public BarSelectionInfo(BarManager manager) { Manager = manager; }
        public BarManager Manager { get; }
        public List<IPopup> OpenedPopups => PopupMenuBase.OpenMenus.Cast<IPopup>().ToList();

        public BarItemLink HighlightedLink
        {
            get => highlightedLink;
            set
            {
                if (highlightedLink == value) return;
                BarItemLink prev = highlightedLink;
                highlightedLink = value;
                value?.Focus();
                Manager.RaiseHighlightedLinkChanged(new HighlightedLinkChangedEventArgs(value, prev));
            }
        }
        public BarItemLink PressedLink { get => pressedLink; set => pressedLink = value; }
        public BarItemLink EditingLink { get; set; }

        /// <summary>Opens the drop-down of a link (the arrow of a split button, the menu of a sub item).</summary>
        public virtual void PressLinkArrow(BarItemLink link) => link?.OnLinkAction(BarLinkAction.PressArrow, null);

        /// <summary>The first enabled, shown item whose shortcut is this one.</summary>
        protected virtual BarItem ItemByShortcut(BarShortcut shortcut)
        {
            if (shortcut == null || !shortcut.IsExist) return null;
            foreach (BarItem item in Manager.Items)
                if (item.ItemShortcut == shortcut && item.Enabled && item.IsVisible) return item;
            return null;
        }

        /// <summary>Clicks the item a shortcut found (through its first shown link).</summary>
        protected virtual BarManagerHookResult OnShortcutItemClick(BarItem item, BarShortcut shortcut)
        {
            if (item == null || !item.Enabled) return BarManagerHookResult.NotProcessed;
            var e = new ShortcutItemClickEventArgs(item, shortcut);
            Manager.RaiseShortcutItemClickCore(e);
            if (e.Cancel) return BarManagerHookResult.NotProcessed;
            BarItemLink link = item.Links.Cast<BarItemLink>().FirstOrDefault(l => l.CanVisible) ?? (item.Links.Count > 0 ? item.Links[0] : null);
            if (link != null && item is BarCustomContainerItem) link.OnLinkAction(BarLinkAction.DropDown, null);
            else item.PerformClick(link);
            return BarManagerHookResult.ProcessedExit;
        }

        /// <summary>Whether pressing Alt/F10 may move the keyboard into the bars.</summary>
        protected virtual bool CheckActivateBar(bool keyUp, out bool skipOtherManagers)
        {
            skipOtherManagers = false;
            return true;
        }

        internal BarItem FindItemByShortcut(BarShortcut shortcut) => ItemByShortcut(shortcut);
        internal BarManagerHookResult DoShortcutItemClick(BarItem item, BarShortcut shortcut) => OnShortcutItemClick(item, shortcut);
        internal bool DoCheckActivateBar(bool keyUp, out bool skip) => CheckActivateBar(keyUp, out skip);
        public virtual void Clear() { highlightedLink = null; pressedLink = null; }
    }
}

namespace DevExpress.XtraBars.Painters
{
    /// <summary>Draws one kind of bar link (kept as a registry entry; the ToolStrip draws the link).</summary>
    public class BarLinkPainter
    {
        /// <summary>
        /// In this stub a painter only holds its paint style and draws nothing, unlike DevExpress,
        /// whose link painters draw the links.
        /// </summary>
        public BarLinkPainter(BarManagerPaintStyle paintStyle) { PaintStyle = paintStyle; }
        public BarManagerPaintStyle PaintStyle { get; }
    }
    public class BarCustomContainerLinkPainter : BarLinkPainter { public BarCustomContainerLinkPainter(BarManagerPaintStyle s) : base(s) { } }
    public class BarBaseButtonLinkPainter : BarLinkPainter { public BarBaseButtonLinkPainter(BarManagerPaintStyle s) : base(s) { } }
    public class BarButtonLinkPainter : BarBaseButtonLinkPainter { public BarButtonLinkPainter(BarManagerPaintStyle s) : base(s) { } }
    public class BarStaticLinkPainter : BarLinkPainter { public BarStaticLinkPainter(BarManagerPaintStyle s) : base(s) { } }
    public class BarEditLinkPainter : BarLinkPainter { public BarEditLinkPainter(BarManagerPaintStyle s) : base(s) { } }
}
