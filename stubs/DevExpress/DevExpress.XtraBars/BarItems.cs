// Stands in for the DevExpress.XtraBars item kinds (button, check, static text, editor, sub menu, list, MDI children list,
// link container, button group) and their links, each shown as the matching ToolStrip item.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>Builds ToolStrip items from links: separators where a group begins, containers expanded where they inline.</summary>
    internal static class StripBuilder
    {
        internal const string SeparatorTag = "BarItemLink.Separator";

        internal static void Fill(ToolStripItemCollection target, IEnumerable<BarItemLink> links, bool inMenu)
        {
            foreach (ToolStripItem old in target.Cast<ToolStripItem>().ToArray())
                if (Equals(old.Tag, SeparatorTag) || old.Tag is BarInListItem) old.Dispose();
            target.Clear();
            bool any = false;
            foreach (BarItemLink link in links)
            {
                if (link.Item == null || link.IsDisposed) continue;
                if ((link.BeginGroup || link.GroupStart) && any && link.CanVisible)
                    target.Add(inMenu ? new ToolStripSeparator { Tag = SeparatorTag } : (ToolStripItem)new ToolStripSeparator { Tag = SeparatorTag });
                foreach (ToolStripItem item in link.Item.GetStripItems(link, inMenu))
                {
                    target.Add(item);
                    if (item.Available) any = true;
                }
            }
        }
    }

    #region buttons
    public class BarBaseButtonItem : BarItem
    {
        private static readonly object downChanged = new object(), checkedChanged = new object();
        private bool down;
        private BarButtonStyle buttonStyle;
        private PopupControl dropDownControl;

        public virtual BarButtonStyle ButtonStyle { get => buttonStyle; set { buttonStyle = value; OnItemChanged(); } }
        public bool AllowAllUp { get; set; }
        public bool RememberLastCommand { get; set; }
        public bool ActAsDropDown { get; set; }
        public bool DropDownEnabled { get; set; } = true;
        public virtual bool CanDown => ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown || this is BarCheckItem;

        public virtual bool Down
        {
            get => down;
            set
            {
                if (down == value) return;
                down = value;
                if (down && GroupIndex != 0 && Manager != null)
                    foreach (BarItem other in Manager.Items)
                        if (other != this && other is BarBaseButtonItem b && b.GroupIndex == GroupIndex) b.Down = false;
                OnItemChanged();
                OnDownChanged();
            }
        }

        [DefaultValue(null)]
        public virtual PopupControl DropDownControl
        {
            get => dropDownControl;
            set { dropDownControl = value; OnItemChanged(); }
        }

        public event ItemClickEventHandler DownChanged { add => Events.AddHandler(downChanged, value); remove => Events.RemoveHandler(downChanged, value); }
        public event ItemClickEventHandler CheckedChanged { add => Events.AddHandler(checkedChanged, value); remove => Events.RemoveHandler(checkedChanged, value); }
        protected virtual void OnDownChanged()
        {
            var e = new ItemClickEventArgs(this, Links.Count > 0 ? Links[0] : null);
            (Events[downChanged] as ItemClickEventHandler)?.Invoke(this, e);
            (Events[checkedChanged] as ItemClickEventHandler)?.Invoke(this, e);
        }

        public void Toggle() => Toggle(null);
        /// <summary>Flips Down (a grouped button that is down stays down unless AllowAllUp).</summary>
        public virtual void Toggle(BarItemLink link)
        {
            if (!CanDown) return;
            if (Down && GroupIndex != 0 && !AllowAllUp) return;
            Down = !Down;
        }

        protected override void OnClick(BarItemLink link)
        {
            if (CanDown) Toggle(link);
            if (ActAsDropDown && DropDownControl != null && link != null) { link.ShowPopup(); return; }
            base.OnClick(link);
        }

        protected internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            bool dropDown = ButtonStyle == BarButtonStyle.DropDown || ButtonStyle == BarButtonStyle.CheckDropDown || ActAsDropDown;
            ToolStripItem item;
            if (inMenu) item = new ToolStripMenuItem();
            else if (dropDown && ActAsDropDown) item = new ToolStripDropDownButton();
            else if (dropDown) item = new ToolStripSplitButton();
            else item = new ToolStripButton();
            if (item is ToolStripSplitButton split) split.ButtonClick += (s, e) => link.OnStripItemClick();
            else if (!(item is ToolStripDropDownButton)) item.Click += (s, e) => link.OnStripItemClick();
            if (item is ToolStripDropDownItem ddi)
                ddi.DropDownOpening += (s, e) => (DropDownControl as PopupMenuBase)?.PrepareFor(link, ddi);
            return item;
        }

        protected internal override void UpdateStripItem(BarItemLink link, ToolStripItem item)
        {
            base.UpdateStripItem(link, item);
            bool on = Down && CanDown;
            if ((ViewInfo.BarLinkViewInfo.Create(link).LinkState & BarLinkState.Checked) != 0) on = true;
            if (link.RibbonItemInfo != null && (link.RibbonItemInfo.State & DevExpress.Utils.Drawing.ObjectState.Pressed) != 0) on = true;
            if (item is ToolStripButton b) b.Checked = on;
            else if (item is ToolStripMenuItem m) m.Checked = on;
            if (item is ToolStripDropDownItem ddi && DropDownControl is PopupMenuBase menu && (ButtonStyle == BarButtonStyle.DropDown || ActAsDropDown))
                menu.AttachTo(ddi);
        }
    }

    public class BarButtonItem : BarBaseButtonItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : this() { Manager = manager; Caption = caption; }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
        public BarButtonItem(BarManager manager, string caption, int imageIndex, BarShortcut shortcut) : this(manager, caption, imageIndex) { ItemShortcut = shortcut; }
        protected internal override Type DefaultLinkType => typeof(BarButtonItemLink);
        public bool ShowCaptionOnBar { get; set; } = true;
        /// <summary>
        /// A plain int in this stub, where DevExpress types this property with its MenuDrawing
        /// enum.
        /// </summary>
        public int MenuDrawing { get; set; }
    }

    public class BarLargeButtonItem : BarButtonItem
    {
        public int CaptionAlignmentIndex { get; set; }
        public int MinSize { get; set; }
    }

    public class BarCheckItem : BarBaseButtonItem
    {
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager) : this() { Manager = manager; }
        public BarCheckItem(BarManager manager, bool isChecked) : this(manager) { Checked = isChecked; }
        protected internal override Type DefaultLinkType => typeof(BarCheckItemLink);
        [DefaultValue(false)] public virtual bool Checked { get => Down; set => Down = value; }
        public bool BindableChecked { get => Checked; set => Checked = value; }
        public CheckBoxVisibility CheckBoxVisibility { get; set; }
        public int CheckStyle { get; set; }
        public override bool CanDown => true;
    }
    public enum CheckBoxVisibility { None, BeforeText, AfterText }

    public class BarStaticItem : BarItem
    {
        public BarStaticItem() { }
        protected internal override Type DefaultLinkType => typeof(BarStaticItemLink);
        public BarStaticItemSize AutoSize { get; set; } = BarStaticItemSize.Content;
        public StringAlignment TextAlignment { get; set; } = StringAlignment.Near;
        public int LeftIndent { get; set; }
        public int RightIndent { get; set; }
        public bool ShowImageInToolbar { get; set; } = true;
        public override bool CausesValidation { get => false; set { } }

        protected internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            var label = new ToolStripStatusLabel();
            label.Click += (s, e) => link.OnStripItemClick();
            return label;
        }
        protected internal override void UpdateStripItem(BarItemLink link, ToolStripItem item)
        {
            base.UpdateStripItem(link, item);
            if (item is ToolStripStatusLabel l) l.Spring = AutoSize == BarStaticItemSize.Spring;
            if (!ShowImageInToolbar) item.Image = null;
        }
    }

    public class BarHeaderItem : BarStaticItem { public bool MultiColumn { get; set; } }

    /// <summary>An editor on a bar: the repository item's editor hosted in the strip; EditValue follows it.</summary>
    public class BarEditItem : BarItem
    {
        private static readonly object editValueChanged = new object(), shownEditor = new object(), hiddenEditor = new object(), showingEditor = new object();
        private object editValue;
        private RepositoryItem edit;

        public BarEditItem() { }
        public BarEditItem(BarManager manager) : this() { Manager = manager; }
        /// <summary>Whether a click outside the item's open editor popup closes it (kept).</summary>
        [DefaultValue(DefaultBoolean.Default)] public DefaultBoolean CloseOnMouseOuterClick { get; set; }
        public BarEditItem(BarManager manager, RepositoryItem edit) : this(manager) { Edit = edit; }
        protected internal override Type DefaultLinkType => typeof(BarEditItemLink);

        public RepositoryItem Edit { get => edit; set { edit = value; foreach (BarItemLink l in Links) l.Refresh(); } }
        public int EditWidth { get; set; } = 100;
        public int EditHeight { get; set; } = -1;
        public bool CanOpenEdit { get; set; } = true;
        public bool AutoFillWidth { get; set; }
        public bool AutoHideEdit { get; set; } = true;
        public bool CausesValidationOnEnter { get; set; }
        public BaseEdit ActiveEditor => Links.Cast<BarItemLink>().Select(l => (l as BarEditItemLink)?.Editor).FirstOrDefault(e => e != null && e.Focused);

        [Bindable(true)]
        public virtual object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                foreach (BarItemLink l in Links) (l as BarEditItemLink)?.PushValue();
                OnEditValueChanged();
            }
        }

        public event EventHandler EditValueChanged { add => Events.AddHandler(editValueChanged, value); remove => Events.RemoveHandler(editValueChanged, value); }
        public event ItemClickEventHandler ShownEditor { add => Events.AddHandler(shownEditor, value); remove => Events.RemoveHandler(shownEditor, value); }
        public event ItemClickEventHandler HiddenEditor { add => Events.AddHandler(hiddenEditor, value); remove => Events.RemoveHandler(hiddenEditor, value); }
        public event ShowingEditorEventHandler ShowingEditor { add => Events.AddHandler(showingEditor, value); remove => Events.RemoveHandler(showingEditor, value); }
        protected virtual void OnEditValueChanged() => (Events[editValueChanged] as EventHandler)?.Invoke(this, EventArgs.Empty);
        internal void RaiseShownEditor(BarItemLink link) => (Events[shownEditor] as ItemClickEventHandler)?.Invoke(this, new ItemClickEventArgs(this, link));
        internal void RaiseHiddenEditor(BarItemLink link) => (Events[hiddenEditor] as ItemClickEventHandler)?.Invoke(this, new ItemClickEventArgs(this, link));
        internal bool RaiseShowingEditor(BarItemLink link)
        {
            var e = new ItemCancelEventArgs(this, link);
            (Events[showingEditor] as ShowingEditorEventHandler)?.Invoke(this, e);
            return !e.Cancel;
        }

        protected internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            BaseEdit editor = edit?.CreateEditor();
            if (editor == null) return new ToolStripLabel();
            editor.Properties.Assign(edit);
            editor.Width = EditWidth > 0 ? EditWidth : 100;
            var host = new ToolStripControlHost(editor) { AutoSize = false, Width = editor.Width };
            ((BarEditItemLink)link).SetEditor(editor);
            return host;
        }
        protected internal override void UpdateStripItem(BarItemLink link, ToolStripItem item)
        {
            item.Enabled = Enabled;
            item.ToolTipText = Hint;
            item.Tag = link;
            (link as BarEditItemLink)?.PushValue();
        }
    }
    #endregion

    #region containers
    /// <summary>An item holding links of its own, opened as a drop-down (sub menu).</summary>
    public class BarCustomContainerItem : BarItem, BarLinksHolder, ILinksOwner
    {
        private static readonly object popup = new object(), closeUp = new object(), getItemData = new object();

        public BarCustomContainerItem()
        {
            ItemLinks = new BarItemLinkCollection(this);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public string MenuCaption { get; set; }
        public bool ShowMenuCaption { get; set; }
        public bool ShowNavigationHeader { get; set; }
        public DefaultBoolean MultiColumn { get; set; }
        /// <summary>
        /// A plain int in this stub, where DevExpress types this property with its MenuDrawing
        /// enum.
        /// </summary>
        public int MenuDrawing { get; set; }
        public bool HideWhenEmpty { get; set; }
        public bool AllowDrawArrowInSubMenu { get; set; } = true;
        public virtual bool CanOpenMenu => Enabled;

        public event EventHandler Popup { add => Events.AddHandler(popup, value); remove => Events.RemoveHandler(popup, value); }
        public event EventHandler CloseUp { add => Events.AddHandler(closeUp, value); remove => Events.RemoveHandler(closeUp, value); }
        public event EventHandler GetItemData { add => Events.AddHandler(getItemData, value); remove => Events.RemoveHandler(getItemData, value); }
        protected internal virtual void OnPopup()
        {
            (Events[getItemData] as EventHandler)?.Invoke(this, EventArgs.Empty);
            (Events[popup] as EventHandler)?.Invoke(this, EventArgs.Empty);
        }
        protected internal virtual void OnCloseUp() => (Events[closeUp] as EventHandler)?.Invoke(this, EventArgs.Empty);

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public BarItemLink InsertItem(BarItemLink beforeLink, BarItem item) => ItemLinks.Insert(beforeLink, item);
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);
        public void RemoveLink(BarItemLink link) => ItemLinks.Remove(link);
        public void ClearLinks() => ItemLinks.Clear();
        BarManager BarLinksHolder.Manager => Manager;

        void ILinksOwner.OnLinksChanged() { foreach (BarItemLink l in Links) RefillDropDown(l); }

        protected internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripDropDownItem item = inMenu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            item.DropDownOpening += (s, e) => { OnPopup(); RefillDropDown(link); };
            item.DropDownClosed += (s, e) => { OnCloseUp(); link.RaisePopupCloseUp(); };
            return item;
        }

        protected internal override void UpdateStripItem(BarItemLink link, ToolStripItem item)
        {
            base.UpdateStripItem(link, item);
            if (item is ToolStripDropDownItem ddi && !ddi.HasDropDownItems) RefillDropDown(link);
        }

        internal virtual void RefillDropDown(BarItemLink link)
        {
            if (link.StripItem is ToolStripDropDownItem ddi && !ddi.IsDisposed)
                StripBuilder.Fill(ddi.DropDownItems, ItemLinks.Cast<BarItemLink>(), true);
        }

        /// <summary>The links shown in this container's drop-down (lists expand to their entries).</summary>
        protected internal virtual IEnumerable<BarItemLink> VisibleLinks => ItemLinks.Cast<BarItemLink>().Where(l => l.CanVisible);
    }

    public class BarSubItem : BarCustomContainerItem
    {
        public BarSubItem() { }
        public BarSubItem(BarManager manager, string caption) : this() { Manager = manager; Caption = caption; }
        public BarSubItem(BarManager manager, string caption, BarItem[] items) : this(manager, caption) { AddItems(items); }
        protected internal override Type DefaultLinkType => typeof(BarSubItemLink);
        public bool ActAsButtonGroup { get; set; }
    }

    /// <summary>A container whose links show as one drop-down in bars and ribbon groups.</summary>
    public class BarLinkContainerItem : BarCustomContainerItem
    {
        protected internal override Type DefaultLinkType => typeof(BarLinkContainerItemLink);
    }
    public class BarLinkContainerExItem : BarLinkContainerItem
    {
        protected internal override Type DefaultLinkType => typeof(BarLinkContainerExItemLink);
    }

    public class BarToolbarsListItem : BarLinkContainerItem { public bool ShowCustomizationItem { get; set; } = true; }

    /// <summary>A group of buttons; its links show side by side where the group is.</summary>
    public class BarButtonGroup : BarCustomContainerItem
    {
        protected internal override Type DefaultLinkType => typeof(BarButtonGroupLink);
        public ButtonGroupsLayout ButtonGroupsLayout { get; set; }

        internal override IEnumerable<ToolStripItem> GetStripItems(BarItemLink link, bool inMenu)
        {
            foreach (BarItemLink inner in ItemLinks.Cast<BarItemLink>().ToArray())
                foreach (ToolStripItem i in inner.Item.GetStripItems(inner, inMenu)) yield return i;
        }
    }
    public enum ButtonGroupsLayout { Default, Auto, TwoRows, ThreeRows }

    /// <summary>An entry of a list item (a string of BarListItem, a child form of BarMdiChildrenListItem).</summary>
    public class BarInListItem : BarButtonItem
    {
        public BarInListItem() { }
        public BarInListItem(BarManager manager, string caption) { SetManager(manager); Caption = caption; }
        public new object Tag { get => base.Tag; set => base.Tag = value; }
        public bool Checked { get => Down; set => Down = value; }
        public override bool CanDown => true;
    }

    /// <summary>A list of strings shown as menu entries; clicking one sets ItemIndex and raises ListItemClick.</summary>
    public class BarListItem : BarLinkContainerItem
    {
        private static readonly object listItemClick = new object();
        private int itemIndex = -1;

        public BarListItem() { Strings = new StringCollection(); }
        protected internal override Type DefaultLinkType => typeof(BarListItemLink);
        public StringCollection Strings { get; }
        public bool ShowChecks { get; set; }
        public bool ShowNumbers { get; set; }
        public int DataIndex { get; set; } = -1;
        public virtual int ItemIndex { get => itemIndex; set { itemIndex = value; OnItemChanged(); } }

        public event ListItemClickEventHandler ListItemClick { add => Events.AddHandler(listItemClick, value); remove => Events.RemoveHandler(listItemClick, value); }
        protected virtual void OnListItemClick(int index) => (Events[listItemClick] as ListItemClickEventHandler)?.Invoke(this, new ListItemClickEventArgs(this, index));

        protected virtual int GetListCount() => Strings.Count;
        protected virtual string GetListCaption(int index) => Strings[index];

        /// <summary>Sets up one entry of the list (caption, check) before it is shown.</summary>
        protected virtual void UpdateListItem(BarInListItem listItem)
        {
            int index = (int)listItem.Tag;
            listItem.Caption = (ShowNumbers ? (index + 1) + " " : string.Empty) + GetListCaption(index);
            listItem.Checked = ShowChecks && index == ItemIndex;
        }

        protected virtual void OnListEntryClick(int index)
        {
            ItemIndex = index;
            OnListItemClick(index);
        }

        internal override void RefillDropDown(BarItemLink link)
        {
            if (!(link.StripItem is ToolStripDropDownItem ddi) || ddi.IsDisposed) return;
            foreach (ToolStripItem old in ddi.DropDownItems.Cast<ToolStripItem>().ToArray()) old.Dispose();
            ddi.DropDownItems.Clear();
            foreach (ToolStripItem entry in CreateEntries()) ddi.DropDownItems.Add(entry);
        }

        private IEnumerable<ToolStripItem> CreateEntries()
        {
            int count = GetListCount();
            for (int i = 0; i < count; i++)
            {
                var listItem = new BarInListItem(Manager, string.Empty) { Tag = i };
                UpdateListItem(listItem);
                int index = i;
                var mi = new ToolStripMenuItem(listItem.Caption) { Checked = listItem.Checked, Enabled = listItem.Enabled, Image = listItem.Glyph, Tag = listItem };
                mi.Click += (s, e) => OnListEntryClick(index);
                yield return mi;
            }
        }

        internal override IEnumerable<ToolStripItem> GetStripItems(BarItemLink link, bool inMenu)
        {
            if (inMenu) return CreateEntries().ToList();
            return base.GetStripItems(link, inMenu);
        }
    }

    /// <summary>The list of the manager form's MDI children; clicking one activates it.</summary>
    public class BarMdiChildrenListItem : BarListItem
    {
        protected internal override Type DefaultLinkType => typeof(BarMdiChildrenListItemLink);
        public bool ShowCheckBox { get; set; } = true;

        protected Form Form => Manager?.Form?.FindForm() ?? Manager?.Form as Form;
        private Form[] VisibleChildren => Form?.MdiChildren.Where(f => f.Visible).ToArray() ?? new Form[0];

        protected override int GetListCount() => VisibleChildren.Length;
        protected override string GetListCaption(int index) => VisibleChildren[index].Text;

        public override int ItemIndex
        {
            get { Form[] c = VisibleChildren; return Array.IndexOf(c, Form?.ActiveMdiChild); }
            set { Form[] c = VisibleChildren; if (value >= 0 && value < c.Length) c[value].Activate(); }
        }

        protected override void UpdateListItem(BarInListItem listItem)
        {
            int index = (int)listItem.Tag;
            Form[] c = VisibleChildren;
            listItem.Caption = (index + 1) + " " + c[index].Text;
            listItem.Checked = ShowCheckBox && c[index] == Form?.ActiveMdiChild;
            listItem.Enabled = c[index].Enabled;
        }
    }
    #endregion

    #region links
    public class BarBaseButtonItemLink : BarItemLink
    {
        public BarBaseButtonItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarBaseButtonItem Item => (BarBaseButtonItem)base.Item;
        public override BarLinkState State => Item.Down ? BarLinkState.Checked : base.State;
        public override bool CanPressDropDownButton => Item.DropDownControl != null;
        public override void ShowPopup()
        {
            if (Item.DropDownControl == null) return;
            Item.DropDownControl.Activator = this;
            if (StripItem is ToolStripDropDownItem ddi && ddi.Owner != null && ddi.Owner.Visible)
            {
                (Item.DropDownControl as PopupMenuBase)?.AttachTo(ddi);
                ddi.ShowDropDown();
            }
            else
            {
                Rectangle r = ScreenBounds;
                Item.DropDownControl.ShowPopup(r.IsEmpty ? Cursor.Position : new Point(r.Left, r.Bottom));
            }
        }
        public override void HidePopup() => Item.DropDownControl?.HidePopup();
        public override bool IsPopupVisible => Item.DropDownControl != null && Item.DropDownControl.Visible;
    }
    public class BarButtonItemLink : BarBaseButtonItemLink
    {
        public BarButtonItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarButtonItem Item => (BarButtonItem)base.Item;
    }
    public class BarLargeButtonItemLink : BarButtonItemLink
    {
        public BarLargeButtonItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
    }
    public class BarCheckItemLink : BarBaseButtonItemLink
    {
        public BarCheckItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarCheckItem Item => (BarCheckItem)base.Item;
    }
    public class BarStaticItemLink : BarItemLink
    {
        public BarStaticItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public BarStaticItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject, bool isGalleryLink) : base(links, item, linkedObject) { }
        public new BarStaticItem Item => (BarStaticItem)base.Item;
    }
    public class BarEditItemLink : BarItemLink
    {
        private BaseEdit editor;
        private bool pushing;
        public BarEditItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarEditItem Item => (BarEditItem)base.Item;
        /// <summary>The repository item the link edits with.</summary>
        public RepositoryItem Edit => Item?.Edit;
        public BaseEdit ActiveEditor => editor != null && editor.Focused ? editor : null;
        internal BaseEdit Editor => editor;
        public object EditValue { get => Item.EditValue; set => Item.EditValue = value; }
        public int EditWidth { get => Item.EditWidth; set => Item.EditWidth = value; }
        public virtual void ShowEditor() { if (editor != null && Item.RaiseShowingEditor(this)) { editor.Focus(); Item.RaiseShownEditor(this); } }
        public virtual void CloseEditor() => HideEditor();
        public virtual void HideEditor() { if (editor != null) { PullValue(); Item.RaiseHiddenEditor(this); } }
        public void PostEditor() => PullValue();

        internal void SetEditor(BaseEdit value)
        {
            editor = value;
            editor.EditValueChanged += (s, e) => PullValue();
            editor.Enter += (s, e) => Item.RaiseShownEditor(this);
            editor.Leave += (s, e) => Item.RaiseHiddenEditor(this);
            PushValue();
        }
        internal void PushValue()
        {
            if (editor == null || pushing) return;
            pushing = true;
            try { editor.EditValue = Item.EditValue; editor.Enabled = Item.Enabled; }
            finally { pushing = false; }
        }
        private void PullValue()
        {
            if (editor == null || pushing) return;
            pushing = true;
            try { Item.EditValue = editor.EditValue; }
            finally { pushing = false; }
        }
    }
    public class BarCustomContainerItemLink : BarItemLink
    {
        public BarCustomContainerItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarCustomContainerItem Item => (BarCustomContainerItem)base.Item;
        public override void ShowPopup()
        {
            if (StripItem is ToolStripDropDownItem ddi && ddi.Owner != null && ddi.Owner.Visible) ddi.ShowDropDown();
        }
        public virtual void OpenMenu() => ShowPopup();
        public override void HidePopup() { if (StripItem is ToolStripDropDownItem ddi) ddi.HideDropDown(); }
        public override bool IsPopupVisible => StripItem is ToolStripDropDownItem ddi && ddi.DropDown.Visible;
        public bool Opened => IsPopupVisible;
    }
    public class BarSubItemLink : BarCustomContainerItemLink
    {
        public BarSubItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarSubItem Item => (BarSubItem)base.Item;
    }
    public class BarLinkContainerItemLink : BarCustomContainerItemLink
    {
        public BarLinkContainerItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarLinkContainerItem Item => (BarLinkContainerItem)base.Item;
    }
    public class BarLinkContainerExItemLink : BarLinkContainerItemLink
    {
        public BarLinkContainerExItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
    }
    public class BarListItemLink : BarLinkContainerItemLink
    {
        public BarListItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarListItem Item => (BarListItem)base.Item;
    }
    public class BarMdiChildrenListItemLink : BarListItemLink
    {
        public BarMdiChildrenListItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
    }
    public class BarButtonGroupLink : BarCustomContainerItemLink
    {
        public BarButtonGroupLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
        public new BarButtonGroup Item => (BarButtonGroup)base.Item;
    }
    #endregion
}
