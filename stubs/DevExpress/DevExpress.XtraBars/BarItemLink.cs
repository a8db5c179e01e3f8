// Stands in for DevExpress.XtraBars.BarItemLink and the link collections: one appearance of a bar item in a bar, ribbon group
// or menu, shown as a ToolStrip item whose Click clicks the bar item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace DevExpress.XtraBars
{
    public class BarItemLink : IDisposable, IRibbonItem
    {
        private bool beginGroup, visible = true;
        private string userCaption;
        private ToolStripItem stripItem;
        private bool stripInMenu;

        public BarItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject)
        {
            Links = links;
            Item = item;
            LinkedObject = linkedObject;
            item?.AddLink(this);
        }

        internal static BarItemLink Create(Type linkType, BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject)
        {
            return (BarItemLink)Activator.CreateInstance(linkType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { links, item, linkedObject }, null);
        }

        public BarItem Item { get; }
        public object LinkedObject { get; internal set; }
        public BarItemLinkReadOnlyCollection Links { get; internal set; }
        public BarLinksHolder Holder => (Links as BarItemLinkCollection)?.Owner as BarLinksHolder;
        public BarManager Manager => Item?.Manager;
        public Bar Bar => (Links as BarItemLinkCollection)?.Owner as Bar;
        public RibbonControl Ribbon => Item?.Ribbon;
        public BarItemLink ClonedFromLink { get; set; }
        public object Data { get; set; }
        public int ItemId => Item?.Id ?? -1;
        public BarShortcut ItemShortcut => Item?.ItemShortcut ?? BarShortcut.Empty;

        public virtual bool BeginGroup { get => beginGroup; set { if (beginGroup == value) return; beginGroup = value; OnLinkChanged(); } }
        public virtual bool Visible { get => visible; set { if (visible == value) return; visible = value; UpdateStripItem(); OnLinkChanged(); } }
        /// <summary>True when the link and its item are shown at run time.</summary>
        public bool CanVisible => visible && Item != null && Item.IsVisible;
        public virtual bool Enabled => Item != null && Item.Enabled;
        public virtual string Caption { get => userCaption ?? Item?.Caption ?? string.Empty; set { userCaption = value; UpdateStripItem(); } }
        public string UserCaption { get => userCaption; set => Caption = value; }
        public virtual string DisplayCaption => Caption;
        public virtual Image Glyph => Item?.Glyph;
        public int Width { get; set; }
        public int UserWidth { get; set; }
        public string KeyTip { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemPaintStyle UserPaintStyle { get; set; }
        public RibbonItemStyles UserRibbonStyle { get; set; } = RibbonItemStyles.All;
        public BarLinkUserDefines UserDefine { get; set; }
        public bool ActAsButtonGroup { get; set; }
        /// <summary>Set by the ribbon on the first link of every group but the first (a separator goes before it).</summary>
        internal bool GroupStart { get; set; }
        public bool IsLargeButton => Item != null && (Item.RibbonStyle & RibbonItemStyles.Large) != 0 && Item.LargeGlyph != null;
        public BarItemLinkAlignment Alignment => Item?.Alignment ?? BarItemLinkAlignment.Default;
        public virtual BarLinkState State => !Enabled ? BarLinkState.Disabled : BarLinkState.Normal;
        public bool IsLinkInMenu => stripInMenu;
        public virtual bool CanPressDropDownButton => false;

        /// <summary>The ribbon's layout information of this link, kept by the ribbon view info.</summary>
        public RibbonItemViewInfo RibbonItemInfo { get; set; }
        public ViewInfo.BarLinkViewInfo LinkViewInfo { get; set; }

        public Rectangle Bounds
        {
            get
            {
                if (stripItem == null || stripItem.IsDisposed) return Rectangle.Empty;
                return stripItem.Bounds;
            }
        }
        public Rectangle ScreenBounds
        {
            get
            {
                ToolStrip owner = stripItem?.Owner;
                if (owner == null || !owner.IsHandleCreated) return Rectangle.Empty;
                return owner.RectangleToScreen(stripItem.Bounds);
            }
        }

        /// <summary>The ToolStrip item this link shows now (null until a bar, group or menu builds it).</summary>
        public ToolStripItem StripItem => stripItem;

        internal ToolStripItem GetStripItem(bool inMenu)
        {
            if (stripItem == null || stripItem.IsDisposed || stripInMenu != inMenu)
            {
                stripItem?.Dispose();
                stripInMenu = inMenu;
                stripItem = Item.CreateStripItem(this, inMenu);
                UpdateStripItem();
            }
            return stripItem;
        }

        internal void UpdateStripItem()
        {
            if (stripItem == null || stripItem.IsDisposed || Item == null) return;
            Item.UpdateStripItem(this, stripItem);
            stripItem.Visible = CanVisible;
        }

        protected virtual void OnLinkChanged() => (Links as BarItemLinkCollection)?.RaiseChanged();

        internal void OnStripItemClick() => OnLinkActionCore(BarLinkAction.MouseClick, null);

        protected virtual bool ActDoubleClickAsSingle => true;

        /// <summary>Runs an action on the link: a click clicks the item, a drop-down opens the item's popup.</summary>
        protected virtual void OnLinkActionCore(BarLinkAction action, object value)
        {
            switch (action)
            {
                case BarLinkAction.DropDown:
                case BarLinkAction.PressArrow:
                    ShowPopup();
                    break;
                case BarLinkAction.MouseDoubleClick:
                    if (ActDoubleClickAsSingle) OnLinkClick();
                    else Item?.RaiseItemDoubleClick(new ItemClickEventArgs(Item, this));
                    break;
                default:
                    OnLinkClick();
                    break;
            }
        }
        protected virtual void OnLinkClick() => Item?.ClickFromLink(this);
        public virtual void OnLinkAction(BarLinkAction action, object value) => OnLinkActionCore(action, value);

        public virtual void ShowPopup() { }
        public virtual void HidePopup() { }
        public virtual bool IsPopupVisible => false;
        protected virtual void OnPopupCloseUpCore() { }
        internal void RaisePopupCloseUp() => OnPopupCloseUpCore();

        public virtual void Focus()
        {
            if (stripItem != null && !stripItem.IsDisposed && stripItem.Owner != null) stripItem.Select();
        }
        public virtual void Refresh() => UpdateStripItem();
        public virtual void Invalidate() => UpdateStripItem();

        public bool IsDisposed { get; private set; }
        public virtual void Dispose()
        {
            if (IsDisposed) return;
            IsDisposed = true;
            (Links as BarItemLinkCollection)?.RemoveLinkCore(this);
            Item?.RemoveLink(this);
            stripItem?.Dispose();
            stripItem = null;
        }

        public override string ToString() => Caption;
    }

    /// <summary>A read-only list of links (the links of one item, or of one holder).</summary>
    public class BarItemLinkReadOnlyCollection : IList, IEnumerable<BarItemLink>
    {
        internal readonly List<BarItemLink> list;
        public BarItemLinkReadOnlyCollection() : this(new List<BarItemLink>()) { }
        internal BarItemLinkReadOnlyCollection(List<BarItemLink> list) { this.list = list; }

        public int Count => list.Count;
        public BarItemLink this[int index] => list[index];
        public BarItemLink this[BarItem item] => list.Find(l => l.Item == item);
        public int IndexOf(BarItemLink link) => list.IndexOf(link);
        public bool Contains(BarItemLink link) => list.Contains(link);
        public bool Contains(BarItem item) => list.Exists(l => l.Item == item);
        public BarItemLink FirstVisibleLink => list.Find(l => l.CanVisible);
        public IEnumerator GetEnumerator() => list.ToArray().GetEnumerator();
        IEnumerator<BarItemLink> IEnumerable<BarItemLink>.GetEnumerator() => ((IEnumerable<BarItemLink>)list.ToArray()).GetEnumerator();
        public BarItemLink[] ToArray() => list.ToArray();

        object IList.this[int index] { get => list[index]; set => throw new NotSupportedException(); }
        bool IList.IsReadOnly => true;
        bool IList.IsFixedSize => false;
        int IList.Add(object value) => throw new NotSupportedException();
        void IList.Clear() => throw new NotSupportedException();
        bool IList.Contains(object value) => value is BarItemLink l && list.Contains(l);
        int IList.IndexOf(object value) => value is BarItemLink l ? list.IndexOf(l) : -1;
        void IList.Insert(int index, object value) => throw new NotSupportedException();
        void IList.Remove(object value) => throw new NotSupportedException();
        void IList.RemoveAt(int index) => throw new NotSupportedException();
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => list;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)list).CopyTo(array, index);
    }

    /// <summary>The links of a holder (bar, ribbon group, menu, sub item); adding an item creates its link.</summary>
    public class BarItemLinkCollection : BarItemLinkReadOnlyCollection
    {
        private int updateCount;
        public BarItemLinkCollection() { }
        public BarItemLinkCollection(object owner) { Owner = owner; }

        public object Owner { get; internal set; }
        /// <summary>What the links of this collection report as their LinkedObject.</summary>
        protected virtual object LinkedObject => Owner;

        public event CollectionChangeEventHandler CollectionChanged;

        public virtual BarItemLink Add(BarItem item) => Insert(Count, item);
        public virtual BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = Add(item);
            if (link != null) link.BeginGroup = beginGroup;
            return link;
        }
        public BarItemLink Add(BarItem item, bool beginGroup, string keyTip, string dropDownKeyTip, bool assignKeyTip)
        {
            BarItemLink link = Add(item, beginGroup);
            if (link != null && assignKeyTip) link.KeyTip = keyTip;
            return link;
        }
        public BarItemLink Add(BarItem item, string keyTip) { BarItemLink link = Add(item); if (link != null) link.KeyTip = keyTip; return link; }
        public BarItemLink Add(BarItemLink link) => Insert(Count, link);
        public void AddRange(BarItem[] items)
        {
            BeginUpdate();
            try { foreach (BarItem item in items) Add(item); }
            finally { EndUpdate(); }
        }

        public virtual BarItemLink Insert(int index, BarItem item)
        {
            if (item == null) return null;
            if (item.Manager == null) (Owner as BarLinksHolder)?.Manager?.Items.Add(item);
            BarItemLink link = item.CreateLink(this, LinkedObject);
            InsertLink(index, link);
            return link;
        }
        public BarItemLink Insert(BarItemLink beforeLink, BarItem item) => Insert(beforeLink == null ? Count : Math.Max(0, IndexOf(beforeLink)), item);
        public BarItemLink Insert(int index, BarItemLink link)
        {
            if (link == null) return null;
            return Insert(index, link.Item);
        }

        internal void InsertLink(int index, BarItemLink link)
        {
            link.Links = this;
            if (index < 0 || index > list.Count) index = list.Count;
            list.Insert(index, link);
            RaiseChanged(CollectionChangeAction.Add, link);
        }

        public virtual void Remove(BarItemLink link)
        {
            if (link == null || !list.Contains(link)) return;
            link.Dispose();
        }
        public void Remove(BarItem item) { foreach (BarItemLink l in list.ToArray()) if (l.Item == item) Remove(l); }
        public void RemoveAt(int index) => Remove(list[index]);
        public virtual void Clear()
        {
            BeginUpdate();
            try { foreach (BarItemLink l in list.ToArray()) l.Dispose(); list.Clear(); }
            finally { EndUpdate(); }
        }

        internal void RemoveLinkCore(BarItemLink link)
        {
            if (list.Remove(link)) RaiseChanged(CollectionChangeAction.Remove, link);
        }

        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) RaiseChanged(CollectionChangeAction.Refresh, null); }

        internal void RaiseChanged() => RaiseChanged(CollectionChangeAction.Refresh, null);
        protected virtual void RaiseChanged(CollectionChangeAction action, BarItemLink link)
        {
            if (updateCount > 0) return;
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(action, link));
            (Owner as ILinksOwner)?.OnLinksChanged();
        }
    }

    /// <summary>Implemented by holders that rebuild their ToolStrip items when their links change.</summary>
    internal interface ILinksOwner { void OnLinksChanged(); }

    /// <summary>Something that holds bar item links: a bar, menu, sub item or ribbon group.</summary>
    public interface BarLinksHolder
    {
        BarItemLinkCollection ItemLinks { get; }
        BarManager Manager { get; }
        BarItemLink AddItem(BarItem item);
        BarItemLink InsertItem(BarItemLink beforeLink, BarItem item);
        void AddItems(BarItem[] items);
        void RemoveLink(BarItemLink link);
        void ClearLinks();
        LinksInfo LinksPersistInfo { get; }
    }

    /// <summary>A link as the designer writes it: the item and whether a group begins there.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo() { }
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, bool beginGroup, string caption, string keyTip, string dropDownKeyTip)
            : this(item, beginGroup) { UserDefine = userDefine; UserCaption = caption; KeyTip = keyTip; }
        /// <summary>
        /// The width and image index arguments are dropped in this stub and reach no link, unlike
        /// DevExpress, where a link keeps them as its user-defined width and image.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, int width, int imageIndex, BarItemPaintStyle paintStyle)
            : this(item, beginGroup) { UserDefine = userDefine; UserCaption = caption; Visible = visible; PaintStyle = paintStyle; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, int width, int imageIndex, BarItemPaintStyle paintStyle, string keyTip, string dropDownKeyTip)
            : this(userDefine, item, caption, beginGroup, visible, width, imageIndex, paintStyle) { KeyTip = keyTip; }
        public LinkPersistInfo(BarItem item, bool beginGroup, BarItemPaintStyle paintStyle) : this(item, beginGroup) { PaintStyle = paintStyle; UserDefine = BarLinkUserDefines.PaintStyle; }

        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
        public BarLinkUserDefines UserDefine { get; set; }
        public string UserCaption { get; set; }
        public string KeyTip { get; set; }
        public bool Visible { get; set; } = true;
        public BarItemPaintStyle PaintStyle { get; set; }
    }

    /// <summary>The designer's list of links of a holder: adding entries creates the links.</summary>
    public class LinksInfo : CollectionBase
    {
        private readonly BarItemLinkCollection links;
        public LinksInfo() { }
        public LinksInfo(BarItemLinkCollection links) { this.links = links; }
        public LinkPersistInfo this[int index] => (LinkPersistInfo)List[index];
        public int Add(LinkPersistInfo info)
        {
            int i = List.Add(info);
            if (links != null && info?.Item != null)
            {
                BarItemLink link = links.Add(info.Item, info.BeginGroup);
                if (link != null)
                {
                    if ((info.UserDefine & BarLinkUserDefines.Caption) != 0 && info.UserCaption != null) link.Caption = info.UserCaption;
                    if (!info.Visible) link.Visible = false;
                    if (info.KeyTip != null) link.KeyTip = info.KeyTip;
                    link.UserPaintStyle = info.PaintStyle;
                }
            }
            return i;
        }
        public void AddRange(LinkPersistInfo[] infos)
        {
            links?.BeginUpdate();
            try { foreach (LinkPersistInfo info in infos) Add(info); }
            finally { links?.EndUpdate(); }
        }
    }
}
