// Stands in for DevExpress.XtraBars.BarManager: owns the bar items, shows its bars as ToolStrips in the form's dock controls,
// and clicks items by their shortcuts (the form's key preview).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Painters;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    [ProvideProperty("PopupContextMenu", typeof(Control))]
    public class BarManager : Component, ISupportInitialize, IDXMenuManager, IExtenderProvider
    {
        private static readonly object itemClick = new object(), itemPress = new object(), highlightedLinkChanged = new object(),
            queryShowPopupMenu = new object(), shortcutItemClick = new object(), closeButtonClick = new object(), endCustomization = new object();

        private Control form;
        private int initCount, updateCount;
        private BarSelectionInfo selectionInfo;
        private readonly Dictionary<Control, PopupMenuBase> contextMenus = new Dictionary<Control, PopupMenuBase>();

        public BarManager()
        {
            Items = new BarItems(this);
            Bars = new Bars(this);
            Categories = new BarManagerCategoryCollection(this);
            DockControls = new BarDockControls(this);
            RepositoryItems = new RepositoryItemCollection();
        }
        public BarManager(IContainer container) : this() { container?.Add(this); }

        #region properties
        public BarItems Items { get; }
        public Bars Bars { get; }
        public BarManagerCategoryCollection Categories { get; }
        public BarDockControls DockControls { get; }
        public RepositoryItemCollection RepositoryItems { get; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public object HtmlImages { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowItemAnimatedHighlighting { get; set; }
        public bool ShowFullMenus { get; set; }
        public bool ShowFullMenusAfterDelay { get; set; } = true;
        public bool ShowScreenTipsInToolbars { get; set; } = true;
        public bool ShowShortcutInScreenTips { get; set; } = true;
        public bool ShowCloseButton { get; set; }
        public bool TransparentEditors { get; set; }
        public bool UseAltKeyForMenu { get; set; } = true;
        public bool UseF10KeyForMenu { get; set; } = true;
        public bool CloseButtonAffectAllTabs { get; set; } = true;
        public string MdiMenuMergeStyle { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public BarAndDockingController Controller { get; set; }
        [Browsable(false)] public BarAndDockingController GetController() => Controller ?? BarAndDockingController.Default;
        public virtual bool IsLoading => initCount > 0;
        public bool IsDesignMode => Site != null && Site.DesignMode;
        /// <summary>
        /// Always false in this stub, unlike DevExpress, where it is true while the bar manager's
        /// customization window is open.
        /// </summary>
        public bool IsCustomizing => false;
        public bool IsDestroying { get; private set; }

        [DefaultValue(null)]
        public virtual Control Form
        {
            get => form;
            set { if (form != value) SetForm(value); }
        }

        /// <summary>The paint style: holds the registry of item types and the link types they create.</summary>
        protected internal virtual BarManagerPaintStyle PaintStyle => BarManagerPaintStyle.Default;

        internal BarSelectionInfo SelectionInfoCore => selectionInfo ?? (selectionInfo = CreateSelectionInfo());
        protected virtual BarSelectionInfo CreateSelectionInfo() => new BarSelectionInfo(this);
        #endregion

        #region events
        public event ItemClickEventHandler ItemClick { add => Events.AddHandler(itemClick, value); remove => Events.RemoveHandler(itemClick, value); }
        public event ItemClickEventHandler ItemPress { add => Events.AddHandler(itemPress, value); remove => Events.RemoveHandler(itemPress, value); }
        public event HighlightedLinkChangedEventHandler HighlightedLinkChanged { add => Events.AddHandler(highlightedLinkChanged, value); remove => Events.RemoveHandler(highlightedLinkChanged, value); }
        public event QueryShowPopupMenuEventHandler QueryShowPopupMenu { add => Events.AddHandler(queryShowPopupMenu, value); remove => Events.RemoveHandler(queryShowPopupMenu, value); }
        public event ShortcutItemClickEventHandler ShortcutItemClick { add => Events.AddHandler(shortcutItemClick, value); remove => Events.RemoveHandler(shortcutItemClick, value); }
        public event EventHandler CloseButtonClick { add => Events.AddHandler(closeButtonClick, value); remove => Events.RemoveHandler(closeButtonClick, value); }
        public event EventHandler EndCustomization { add => Events.AddHandler(endCustomization, value); remove => Events.RemoveHandler(endCustomization, value); }

        protected internal virtual void RaiseItemClick(ItemClickEventArgs e) => (Events[itemClick] as ItemClickEventHandler)?.Invoke(this, e);
        protected internal virtual void RaiseItemPress(ItemClickEventArgs e) => (Events[itemPress] as ItemClickEventHandler)?.Invoke(this, e);
        protected internal virtual void RaiseHighlightedLinkChanged(HighlightedLinkChangedEventArgs e) => (Events[highlightedLinkChanged] as HighlightedLinkChangedEventHandler)?.Invoke(this, e);
        protected internal virtual void RaiseQueryShowPopupMenu(QueryShowPopupMenuEventArgs e) => (Events[queryShowPopupMenu] as QueryShowPopupMenuEventHandler)?.Invoke(this, e);
        protected virtual void RaiseShortcutItemClick(ShortcutItemClickEventArgs e) => (Events[shortcutItemClick] as ShortcutItemClickEventHandler)?.Invoke(this, e);
        internal void RaiseShortcutItemClickCore(ShortcutItemClickEventArgs e) => RaiseShortcutItemClick(e);
        #endregion

        #region form, bars, shortcuts
        protected virtual void SetForm(Control value)
        {
            if (form != null)
            {
                if (form is Form f) f.KeyDown -= OnFormKeyDown;
                form.HandleCreated -= OnFormHandleCreated;
            }
            form = value;
            if (form != null)
            {
                BarSelectionInfo unused = SelectionInfoCore;
                if (form is Form f && HandlesFormKeys) { f.KeyPreview = true; f.KeyDown += OnFormKeyDown; }
                form.HandleCreated += OnFormHandleCreated;
                if (!IsLoading) UpdateBars();
            }
        }

        /// <summary>False where the owner (the ribbon) routes the form's keys itself.</summary>
        internal virtual bool HandlesFormKeys => true;

        private void OnFormHandleCreated(object sender, EventArgs e) => UpdateBars();

        /// <summary>The manager's handler of the form's window messages. The stand-in takes the form's keys from its
        /// KeyDown (key preview) instead, so no window hook calls this; it is here for code that detaches it.</summary>
        protected virtual void OnForm_WindowProc(object sender, ref Message msg) { }

        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled) return;
            if (ProcessShortcut(e.KeyData)) { e.Handled = true; e.SuppressKeyPress = true; }
        }

        /// <summary>Clicks the item whose shortcut is these keys; true when a handler processed it.</summary>
        protected internal virtual bool ProcessShortcut(Keys keyData)
        {
            BarShortcut shortcut = new BarShortcut(keyData);
            if (!shortcut.IsExist) return false;
            BarItem item = SelectionInfoCore.FindItemByShortcut(shortcut);
            if (item == null) return false;
            BarManagerHookResult result = SelectionInfoCore.DoShortcutItemClick(item, shortcut);
            return result != BarManagerHookResult.NotProcessed;
        }

        /// <summary>Places every bar's ToolStrip into the dock control of its side.</summary>
        protected internal virtual void UpdateBars()
        {
            if (form == null || IsLoading || IsDestroying) return;
            foreach (Bar bar in Bars) bar.UpdateStrip();
            foreach (BarDockControl dc in DockControls) dc.UpdateHeight();
        }

        internal BarDockControl GetDockControl(BarDockStyle style)
        {
            foreach (BarDockControl dc in DockControls) if (dc.DockStyle == style) return dc;
            if (form == null || style == BarDockStyle.None || style == BarDockStyle.Standalone) return null;
            var created = new BarDockControl { Manager = this };
            created.SetDockStyle(style);
            form.Controls.Add(created);
            return created;
        }
        #endregion

        #region items
        public int GetNewItemId() => ++MaxItemId;
        public BarItem FindItemById(int id) => Items.FindById(id);

        /// <summary>The link type registered for an item type (its own or the nearest base type's).</summary>
        internal Type GetLinkType(Type itemType) => PaintStyle?.ItemInfoCollection?.GetLinkType(itemType);

        protected virtual void FillAdditionalBarItemInfoCollection(BarItemInfoCollection coll) { }

        internal void OnItemAdded(BarItem item)
        {
            item.SetManager(this);
            if (item.Id < 0) item.Id = GetNewItemId();
            else if (item.Id > MaxItemId) MaxItemId = item.Id;
        }
        #endregion

        #region popup menus, IDXMenuManager
        public PopupMenuBase GetPopupContextMenu(Control control) => control != null && contextMenus.TryGetValue(control, out var m) ? m : null;
        public void SetPopupContextMenu(Control control, PopupMenuBase menu)
        {
            if (control == null) return;
            if (contextMenus.ContainsKey(control)) control.MouseUp -= OnContextControlMouseUp;
            if (menu == null) { contextMenus.Remove(control); return; }
            contextMenus[control] = menu;
            control.MouseUp += OnContextControlMouseUp;
        }
        private void OnContextControlMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || !(sender is Control c)) return;
            var q = new QueryShowPopupMenuEventArgs(c, e.Location);
            RaiseQueryShowPopupMenu(q);
            if (!q.Cancel) GetPopupContextMenu(c)?.ShowPopup(c.PointToScreen(e.Location));
        }
        bool IExtenderProvider.CanExtend(object extendee) => extendee is Control && !(extendee is Form);

        void IDXMenuManager.ShowPopupMenu(DXPopupMenu menu, Control control, Point pos) => MenuManagerHelper.Standard.ShowPopupMenu(menu, control, pos);
        IDXMenuManager IDXMenuManager.Clone(Control newForm) => this;
        void IDXMenuManager.DisposeManager() { }
        #endregion

        public void BeginInit() => initCount++;
        public void EndInit() { if (initCount > 0 && --initCount == 0) UpdateBars(); }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) UpdateBars(); }
        public void ForceInitialize() => UpdateBars();
        /// <summary>
        /// Does nothing in this stub; in DevExpress it forces the links of the bars' items to be
        /// created.
        /// </summary>
        public void ForceLinkCreate() { }
        public void CloseMenus() { foreach (var m in PopupMenuBase.OpenMenus.ToArray()) m.HidePopup(); }
        /// <summary>
        /// Does nothing in this stub, which opens no customization window; in DevExpress it closes
        /// that window.
        /// </summary>
        public void HideCustomization() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDestroying)
            {
                IsDestroying = true;
                SetForm(null);
                foreach (BarItem item in Items.ToArray()) item.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The items a bar manager owns.</summary>
    public class BarItems : CollectionBase, IEnumerable<BarItem>
    {
        public BarItems(BarManager manager) { Manager = manager; }
        public event CollectionChangeEventHandler CollectionChanged;
        public BarManager Manager { get; }
        public BarItem this[int index] => (BarItem)List[index];
        public BarItem this[string name] => InnerList.Cast<BarItem>().FirstOrDefault(i => i.Name == name);
        public int Add(BarItem item)
        {
            if (item == null) return -1;
            int i = List.IndexOf(item);
            return i >= 0 ? i : List.Add(item);
        }
        public void AddRange(BarItem[] items) { foreach (BarItem item in items) Add(item); }
        public void Remove(BarItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(BarItem item) => List.Contains(item);
        public int IndexOf(BarItem item) => List.IndexOf(item);
        public void Insert(int index, BarItem item) { if (!List.Contains(item)) List.Insert(index, item); }
        public BarItem FindById(int id) => InnerList.Cast<BarItem>().FirstOrDefault(i => i.Id == id);
        public BarItem[] ToArray() => InnerList.Cast<BarItem>().ToArray();
        IEnumerator<BarItem> IEnumerable<BarItem>.GetEnumerator() => InnerList.Cast<BarItem>().ToList().GetEnumerator();
        protected override void OnInsertComplete(int index, object value)
        {
            Manager.OnItemAdded((BarItem)value);
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            var item = (BarItem)value;
            if (item.Manager == Manager) item.SetManager(null);
            CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
        }
        protected override void OnClearComplete() => CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
    }

    public class BarManagerCategory
    {
        public BarManagerCategory() { }
        public BarManagerCategory(string name) { Name = name; Caption = name; }
        public BarManagerCategory(string name, Guid guid) : this(name) { Guid = guid; }
        public BarManagerCategory(string name, Guid guid, bool visible) : this(name, guid) { Visible = visible; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public Guid Guid { get; set; } = Guid.NewGuid();
        public bool Visible { get; set; } = true;
        public int Index { get; internal set; }
        public override string ToString() => Caption ?? Name;
    }

    public class BarManagerCategoryCollection : CollectionBase
    {
        public BarManagerCategoryCollection(BarManager manager) { Manager = manager; }
        public BarManager Manager { get; }
        public BarManagerCategory this[int index] => (BarManagerCategory)List[index];
        public BarManagerCategory this[string name] => InnerList.Cast<BarManagerCategory>().FirstOrDefault(c => c.Name == name);
        public BarManagerCategory this[Guid guid] => InnerList.Cast<BarManagerCategory>().FirstOrDefault(c => c.Guid == guid);
        public int Add(BarManagerCategory category) => List.Add(category);
        public BarManagerCategory Add(string name) { var c = new BarManagerCategory(name); Add(c); return c; }
        /// <summary>Adds the categories; one the designer's resources do not hold (null) is left out.</summary>
        public void AddRange(BarManagerCategory[] categories) { foreach (var c in categories) if (c != null) Add(c); }
        public void Remove(BarManagerCategory category) => List.Remove(category);
        public bool Contains(BarManagerCategory category) => List.Contains(category);
        public int IndexOf(BarManagerCategory category) => List.IndexOf(category);
    }

    /// <summary>Skins and appearance defaults shared by bar managers (kept as values).</summary>
    public class BarAndDockingController : Component, ISupportInitialize
    {
        private static BarAndDockingController defaultController;
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) : this() { container?.Add(this); }
        public static BarAndDockingController Default => defaultController ?? (defaultController = new BarAndDockingController());
        public BarManagerAppearances AppearancesBar { get; } = new BarManagerAppearances();
        public BarManagerAppearances AppearancesRibbon { get; } = new BarManagerAppearances();
        public BarManagerAppearances AppearancesDocking { get; } = new BarManagerAppearances();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public string PaintStyleName { get; set; } = "Skin";
        public BarAndDockingControllerPropertiesBar PropertiesBar { get; } = new BarAndDockingControllerPropertiesBar();
        public void BeginInit() { }
        public void EndInit() { }
        public event EventHandler Changed;
        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class BarAndDockingControllerPropertiesBar
    {
        public bool AllowLinkLighting { get; set; } = true;
        public DefaultBoolean ScaleIcons { get; set; }
        public DefaultBoolean MenuAnimationType { get; set; }
        public int DefaultGlyphSize { get; set; }
        public int DefaultLargeGlyphSize { get; set; }
    }

    public class BarManagerAppearances
    {
        private Font itemsFont;
        /// <summary>The font of the bar and ribbon items; every ribbon and bar shows its items in it.</summary>
        public Font ItemsFont { get => itemsFont; set { itemsFont = value; ItemsFontChanged?.Invoke(this, EventArgs.Empty); } }
        internal static event EventHandler ItemsFontChanged;
        public AppearanceObject Bar { get; } = new AppearanceObject();
        public AppearanceObject Dock { get; } = new AppearanceObject();
        public AppearanceObject MainMenu { get; } = new AppearanceObject();
        public AppearanceObject StatusBar { get; } = new AppearanceObject();
        public AppearanceObject SubMenu { get; } = new AppearanceObject();
        public AppearanceObject Item { get; } = new AppearanceObject();
        public AppearanceObject PageHeader { get; } = new AppearanceObject();
        public AppearanceObject PageGroupCaption { get; } = new AppearanceObject();
        public AppearanceObject FormCaption { get; } = new AppearanceObject();
        public AppearanceObject Panel { get; } = new AppearanceObject();
        public AppearanceObject PanelCaption { get; } = new AppearanceObject();
    }

    /// <summary>A bar manager's paint style: here only the registry of item types.</summary>
    public class BarManagerPaintStyle
    {
        private static BarManagerPaintStyle defaultStyle;
        public BarManagerPaintStyle() : this("Skin") { }
        public BarManagerPaintStyle(string name) { Name = name; ItemInfoCollection = new BarItemInfoCollection(this); ItemInfoCollection.FillDefaults(); }
        internal static BarManagerPaintStyle Default => defaultStyle ?? (defaultStyle = new BarManagerPaintStyle());
        public string Name { get; }
        public string AlternatePaintStyleName { get; set; }
        public BarItemInfoCollection ItemInfoCollection { get; }
    }

    public class BarClassInfo
    {
        private string name, caption;
        private bool designTimeVisible;
        public BarClassInfo(string name, string caption, int imageIndex, bool designTimeVisible)
        {
            this.name = name; this.caption = caption; ImageIndex = imageIndex; this.designTimeVisible = designTimeVisible;
        }
        public string Name => name;
        public string Caption => caption;
        public int ImageIndex { get; }
        public bool DesignTimeVisible => designTimeVisible;
        public override string ToString() => caption;
    }

    /// <summary>A registered item type: the link type its links are created as, and its link view info type and painter.</summary>
    public class BarItemInfo : BarClassInfo
    {
        private bool supportRibbon;
        public BarItemInfo(string name, string caption, int imageIndex, Type itemType, Type linkType, Type viewInfoType, BarLinkPainter painter, bool designTimeVisible, bool supportRibbon)
            : base(name, caption, imageIndex, designTimeVisible)
        {
            ItemType = itemType; LinkType = linkType; ViewInfoType = viewInfoType; Painter = painter; this.supportRibbon = supportRibbon;
        }
        public BarItemInfo(string name, string caption, int imageIndex, Type itemType, Type linkType, Type viewInfoType, BarLinkPainter painter, bool designTimeVisible)
            : this(name, caption, imageIndex, itemType, linkType, viewInfoType, painter, designTimeVisible, true) { }
        public Type ItemType { get; }
        public Type LinkType { get; }
        public Type ViewInfoType { get; }
        public BarLinkPainter Painter { get; }
        public bool SupportRibbon => supportRibbon;
    }

    public class BarItemInfoCollection : CollectionBase
    {
        public BarItemInfoCollection(BarManagerPaintStyle paintStyle) { PaintStyle = paintStyle; }
        public BarManagerPaintStyle PaintStyle { get; }
        public BarItemInfo this[int index] => (BarItemInfo)List[index];
        public BarItemInfo this[string name] => InnerList.Cast<BarItemInfo>().FirstOrDefault(i => i.Name == name);
        public BarItemInfo this[Type itemType] => InnerList.Cast<BarItemInfo>().FirstOrDefault(i => i.ItemType == itemType);
        public int Add(BarItemInfo info) => List.Add(info);
        public void Remove(BarItemInfo info) { if (info != null && List.Contains(info)) List.Remove(info); }
        public bool Contains(BarItemInfo info) => List.Contains(info);

        internal Type GetLinkType(Type itemType)
        {
            for (Type t = itemType; t != null && t != typeof(object); t = t.BaseType)
            {
                BarItemInfo info = this[t];
                if (info != null && info.LinkType != null) return info.LinkType;
            }
            return null;
        }

        internal void FillDefaults()
        {
            Add(new BarItemInfo("BarButtonItem", "Button", 0, typeof(BarButtonItem), typeof(BarButtonItemLink), typeof(BarButtonLinkViewInfo), null, true, true));
            Add(new BarItemInfo("BarCheckItem", "Check", 9, typeof(BarCheckItem), typeof(BarCheckItemLink), typeof(BarBaseButtonLinkViewInfo), null, true, true));
            Add(new BarItemInfo("BarSubItem", "Menu", 1, typeof(BarSubItem), typeof(BarSubItemLink), typeof(BarSubItemLinkViewInfo), null, true, true));
            Add(new BarItemInfo("BarStaticItem", "Static Text", 2, typeof(BarStaticItem), typeof(BarStaticItemLink), typeof(BarStaticLinkViewInfo), null, true, true));
            Add(new BarItemInfo("BarEditItem", "Edit", 3, typeof(BarEditItem), typeof(BarEditItemLink), typeof(BarEditLinkViewInfo), null, true, true));
            Add(new BarItemInfo("BarLinkContainerItem", "Link Container", 4, typeof(BarLinkContainerItem), typeof(BarLinkContainerItemLink), typeof(BarLinkContainerLinkViewInfo), null, true, true));
            Add(new BarItemInfo("BarLinkContainerExItem", "Link Container Ex", 4, typeof(BarLinkContainerExItem), typeof(BarLinkContainerExItemLink), typeof(BarLinkContainerLinkViewInfo), null, true, true));
            Add(new BarItemInfo("BarListItem", "String List", 6, typeof(BarListItem), typeof(BarListItemLink), typeof(BarListLinkViewInfo), null, true, true));
            Add(new BarItemInfo("BarMdiChildrenListItem", "Mdi children list", 7, typeof(BarMdiChildrenListItem), typeof(BarMdiChildrenListItemLink), typeof(BarListLinkViewInfo), null, true, true));
            Add(new BarItemInfo("BarButtonGroup", "Button Group", 10, typeof(BarButtonGroup), typeof(BarButtonGroupLink), typeof(BarSubItemLinkViewInfo), null, true, true));
        }
    }
}
