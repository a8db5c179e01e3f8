/*
 * Builds a drop-down "insert" menu whose entries are each identified by a tag of type T, and
 * mirrors every entry into the context menus of one or more grid views. A derived class fills the
 * menu in AddItemsToMenu by calling AddMenuItem and AddSubItem; each call creates a ribbon button
 * and, when grids are attached, a matching grid menu item, and records the pair so both can be
 * hidden or disabled together. Clicking a button raises OnClick with its tag. The chosen default
 * item is exposed for direct invocation, and its tag is persisted through the settings interface
 * under a key derived from the parent form's name.
 */
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Settings.View;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.Helpers;

using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
using OpKeepMenuItemsAfterButton = Priteno.Common.View.WinForms.Components.OpKeepMenuItemsAfterButton;
namespace Optima.Common.View.WinForms.Components
{
    public abstract class OpMultiInsertPopupMenu<T> : IPersistDefaultSettings, IOpMultiInsertPopupMenu<T>
    {
        #region Properties

        /// <summary>
        /// Ribbon the popup menu is bound to; it comes from the parent form or is passed in
        /// directly.
        /// </summary>
        private readonly OpRibbon _opRibbon;
        private OpDropDownButton _dropDownButton;
        protected readonly OpForm ParentForm;

        /// <summary>
        /// Grids whose context menus receive copies of the entries; stays null when there is no
        /// ribbon, and then entries get no grid menu item.
        /// </summary>
        private OpGridViewBase[] _parentGridViews;
        /// <summary>
        /// Called with an entry's tag whenever the menu opens; a true result hides that entry in
        /// both the drop-down and the grid menus.
        /// </summary>
        public GetIsValidDelegate MakeMenuItemHidden { get; set; }
        /// <summary>
        /// Called with an entry's tag whenever the menu opens; a true result leaves that entry
        /// visible but disabled.
        /// </summary>
        public GetIsValidDelegate MakeMenuItemDisabled { get; set; }
        /// <summary>
        /// While set, AddMenuItem puts new buttons into this sub item instead of the top level of
        /// the popup.
        /// </summary>
        protected OpRibbonSubItem currentSubItem;

        private OpPopupMenu _popupMenu;
        /// <summary>
        /// One record per added entry, pairing the drop-down button with its grid menu item (null
        /// when no grids are attached); used for visibility, enabling, default lookup and cleanup.
        /// </summary>
        private readonly List<OpKeepMenuItemsAfterButton> _menuItemsAfterButton;
        /// <summary>
        /// Grid menu items keyed by the position in a grid's context menu where they are inserted
        /// each time that menu is shown.
        /// </summary>
        private readonly Dictionary<int, DXMenuItem> _oldMenuItem;
        private readonly List<DXMenuItem> _runtimeMenuItem;

        public event EventHandler<ValueEventArgs<T>> OnClick; 
        #endregion

        #region Constructors
        /// <summary>
        /// The parent form must implement IRibbonView, or the cast below throws; its ribbon becomes
        /// the popup's ribbon.
        /// </summary>
        protected OpMultiInsertPopupMenu(OpForm parentFormView)
        {
            ParentForm = parentFormView;
            _opRibbon = ((IRibbonView)ParentForm).Ribbon;
            _menuItemsAfterButton = new List<OpKeepMenuItemsAfterButton>();
            _oldMenuItem = new Dictionary<int, DXMenuItem>();
            _runtimeMenuItem = new List<DXMenuItem>();
            ClearCurrentSubItem();
        }
        /// <summary>
        /// InitializePopupMenu runs from here, so overrides of AddItemsToMenu execute before any
        /// derived constructor body and cannot rely on state that body sets.
        /// </summary>
        protected OpMultiInsertPopupMenu(OpForm parentFormView, OpDropDownButton insertButton) : this(parentFormView)
        {
            InitializePopupMenu(insertButton);
        }
        protected OpMultiInsertPopupMenu(OpRibbon ribbon, OpDropDownButton insertButton) : this(ribbon)
        {
            InitializePopupMenu(insertButton);
        }
        /// <summary>
        /// ParentForm stays null on this path, so the settings prefix falls back to "ManView".
        /// </summary>
        private OpMultiInsertPopupMenu(OpRibbon opRibbon)
        {
            _opRibbon = opRibbon;
            _menuItemsAfterButton = new List<OpKeepMenuItemsAfterButton>();
            _oldMenuItem = new Dictionary<int, DXMenuItem>();
            _runtimeMenuItem = new List<DXMenuItem>();
            ClearCurrentSubItem();
        }

        /// <summary>
        /// Uses no grids, makes the first entry the default and leaves the button visible even if
        /// the menu ends up empty.
        /// </summary>
        public void InitializePopupMenu(OpDropDownButton insertButton)
        {
            InitializePopupMenu(insertButton, null, true, false);
        }

        public void InitializePopupMenu(OpDropDownButton insertButton, OpGridViewBase parentGridView)
        {
            InitializePopupMenu(insertButton, new[] { parentGridView });
        }

        public void InitializePopupMenu(OpDropDownButton insertButton, OpGridViewBase[] parentGridViews, bool setDefaultItemToFirst = true, bool hideInsertButtonIfNoMenu = false, bool changeTooltip = true)
        {
            // With no button nothing is set up and the popup menu is never created.
            if (insertButton == null) return;

            _dropDownButton = insertButton;
            // Item visibility and enabled state are recalculated every time the drop-down opens.
            _dropDownButton.ShowDropDownControl += dropDownButton_ShowDropDownControl;

            if (_opRibbon != null)
            {
                _parentGridViews = parentGridViews;
                if (_parentGridViews != null)
                    foreach (var gridView in parentGridViews.Where(gridView=> gridView != null))
                    {
                        gridView.PopupMenuShowing += gridView_PopupMenuShowing;
                    }

                // Grids are only recorded when a ribbon exists; without a ribbon the popup below
                // is created standalone.
                _popupMenu = new OpPopupMenu(_opRibbon);
            }

            if (_popupMenu == null) _popupMenu = new OpPopupMenu();

            // Must run after the popup and the grid list are set, because AddMenuItem writes into
            // both.
            AddItemsToMenu();

            // An empty menu hides the button only when asked to; a non-empty one always forces the
            // button visible.
            if (_popupMenu.ItemLinks.Count == 0)
            {
                if (hideInsertButtonIfNoMenu)
                {
                    _dropDownButton.Visible = false;
                }
            }
            else
            {
                if (!_dropDownButton.Visible)
                {
                    _dropDownButton.Visible = true;
                }

                // If the first top-level link is a sub item, its first child becomes the default;
                // an empty sub item leaves no default.
                if (setDefaultItemToFirst)
                    if (_popupMenu.ItemLinks != null && _popupMenu.ItemLinks.Count > 0)
                    {
                        var item = _popupMenu.ItemLinks[0].Item;
                        if (item is OpRibbonSubItem)
                        {
                            var subItem = (item as OpRibbonSubItem);
                            if (subItem.ItemLinks != null && subItem.ItemLinks.Count > 0)
                            {
                                _popupMenu.DefaultItem = subItem.ItemLinks[0].Item;
                            }
                        }
                        else
                        {
                            _popupMenu.DefaultItem = _popupMenu.ItemLinks[0].Item;
                        }
                    }

                _dropDownButton.DropDownControl = _popupMenu;
                _dropDownButton.SuppressClickEventOnOtherAction = true;

                // The tooltip shows the default item's caption so the user sees what a plain click
                // will insert.
                if (_popupMenu.DefaultItem != null & changeTooltip) _dropDownButton.ToolTip = _popupMenu.DefaultItem.Caption;
            }
        }

        public void ClearDefaultItem()
        {
            _popupMenu.DefaultItem = null;

            if (_dropDownButton != null) _dropDownButton.ToolTip = string.Empty;
        }

        public void SetDefaultItem(T defaultItem, bool changeTooltip = true)
        {
            // Compares every entry's tag with defaultItem; if several match, the last one becomes
            // the default, and if none match the previous default is kept.
            foreach (var keepMenuItemsAfterButton in _menuItemsAfterButton
                .Select(menuItemsAfterButton => new { menuItemsAfterButton, itemTag = (T)menuItemsAfterButton.PopupMenuItemButton.Tag })
                .Where((a)=> a.itemTag.Equals(defaultItem))
                .Select(a => a.menuItemsAfterButton)
            )
            {
               _popupMenu.DefaultItem = keepMenuItemsAfterButton.PopupMenuItemButton;
            }
            // The button's text is replaced only when it already shows text, so an icon-only
            // button stays without text.
            if (!string.IsNullOrEmpty(_dropDownButton.Text)) if (_popupMenu.DefaultItem != null) _dropDownButton.Text = _popupMenu.DefaultItem.Caption;
            if (_popupMenu.DefaultItem != null & changeTooltip) _dropDownButton.ToolTip = _popupMenu.DefaultItem.Caption;
        }

        /// <summary>
        /// Looks only at the links the popup itself holds and returns the first ribbon button whose
        /// tag equals itemTag, or null when none does.
        /// </summary>
        public BarButtonItem GetButtonItem(T itemTag)
        {
            return
                _popupMenu.ItemLinks.OfType<BarItemLink>().ToArray().Select(link => link.Item).OfType<OpRibbonButton>()
                    .FirstOrDefault(
                        ribbonButton =>
                            itemTag.Equals(ribbonButton.Tag));
        }

        #endregion


        private void dropDownButton_ShowDropDownControl(object sender, ShowDropDownControlEventArgs e)
        {
            DisableMenuItems();            
        }

        /// <summary>
        /// The order matters: positional items are inserted first, then AddingRuntimeMenuItems
        /// handlers can add their own items, and finally visibility and enabling are applied to the
        /// assembled menu.
        /// </summary>
        private void gridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            RemoveOldMenuItems(e.Menu);
            RemoveRuntimeMenuItems(sender as OpGridViewBase);
            DisableMenuItems();
        }

        /// <summary>
        /// Raises AddingRuntimeMenuItems for the grid whose menu is opening.
        /// </summary>
        private void RemoveRuntimeMenuItems(OpGridViewBase gridView)
        {
            OnAddingRuntimeMenuItems(new ValueEventArgs<OpGridViewBase>(gridView));
        }

        private void OnAddingRuntimeMenuItems(ValueEventArgs<OpGridViewBase> e)
        {
            // Handlers are looked up in the per-instance EventHandlerList under a static key, so
            // nothing runs when none were added.
            if (Events[AddingRuntimeMenuItemsEvent] is EventHandler<ValueEventArgs<OpGridViewBase>> handler) handler(this, e);
        }

        private void OnClearingRuntimeMenuItems(OpGridViewBase gridView)
        {
            OnClearingRuntimeMenuItems(new ValueEventArgs<OpGridViewBase>(gridView));
        }

        private void OnClearingRuntimeMenuItems(ValueEventArgs<OpGridViewBase> e)
        {
            if (Events[ClearingRuntimeMenuItemsEvent] is EventHandler<ValueEventArgs<OpGridViewBase>> handler) handler(this, e);
        }

        virtual protected void DisableMenuItems(DXMenuItemCollection menuItemCollection)
        {
        }

        /// <summary>
        /// Visibility starts from the drop-down button's own visibility, so a hidden button hides
        /// every entry whenever a hide predicate is set. Example: button visible and enabled,
        /// MakeMenuItemHidden returns false and MakeMenuItemDisabled returns true, so the entry
        /// stays visible but both its button and its grid item are disabled.
        /// </summary>
        virtual protected void DisableMenuItems()
        {
            if (_menuItemsAfterButton != null && (this.MakeMenuItemDisabled != null || this.MakeMenuItemHidden != null))
            {
                foreach (var item in _menuItemsAfterButton)
                {
                    var isVisible = _dropDownButton.Visible;
                    if(this.MakeMenuItemHidden != null)
                    {
                        isVisible = isVisible && !this.MakeMenuItemHidden((T)item.PopupMenuItemButton.Tag);			
                        if(item.PopupMenuItemButton != null)item.PopupMenuItemButton.Visibility = isVisible ? BarItemVisibility.Always : BarItemVisibility.Never;			
                        if(item.MenuItem != null)
                        {
                            item.MenuItem.Visible = isVisible;			
                        }
                    }
                    
                    // Hidden entries keep whatever enabled state they had.
                    if (!isVisible)
                        continue;
                        
                    var isEnable = true;
                    // A read-only or disabled drop-down button disables every visible entry
                    // regardless of the predicate.
                    if(_dropDownButton.ReadOnly || !_dropDownButton.Enabled) isEnable = false;
                    if(this.MakeMenuItemDisabled != null)isEnable = isEnable && !this.MakeMenuItemDisabled((T)item.PopupMenuItemButton.Tag);			
                    if(item.PopupMenuItemButton != null)item.PopupMenuItemButton.Enabled = isEnable;			
                    if(item.MenuItem != null)item.MenuItem.Enabled = isEnable;			
                }
            }
        }

        /// <summary>
        /// Hook where derived classes add their entries; the base menu stays empty.
        /// </summary>
        virtual protected void AddItemsToMenu()
        {
        }

        protected void AddMenuItem(string barItemCaption, Image image, T itemTag)
        {
            AddMenuItem(barItemCaption, "", image, false, itemTag);
        }

        protected void AddMenuItem(string barItemCaption, string menuItemCaption, Image image, T itemTag)
        {
            AddMenuItem(barItemCaption, menuItemCaption, image, false, itemTag);
        }

        protected void AddMenuItem(string barItemCaption, T itemTag)
        {
            AddMenuItem(barItemCaption, "", null, false, itemTag);
        }

        protected void AddMenuItem(string barItemCaption, string menuItemCaption, bool separator, T itemTag)
        {
            AddMenuItem(barItemCaption, menuItemCaption, null, separator, itemTag);
        }

        protected void AddMenuItem(string barItemCaption, string menuItemCaption, Image image, bool addSeparator, T itemTag)
        {
            AddMenuItem(barItemCaption, menuItemCaption, image, addSeparator, -1, itemTag);
        }
        /// <summary>
        /// Adds to the top level of the popup even while a sub item is current, and clicking runs
        /// the given handler rather than raising OnClick. The grid item is only recorded, not added
        /// to any grid.
        /// </summary>
        protected void AddMenuItem(string menuItemCaption, bool addSeparator, object itemTag, EventHandler<ItemClickEventArgs> menuItemClick)
        {
            if (menuItemCaption.IsNullOrEmpty()) return;

            var button = _popupMenu.AddItem(menuItemCaption, addSeparator,
                (o, ee) => menuItemClick(o, ee));
            button.Tag = itemTag;
            var item = button.ToMenuItem();
            if (!String.IsNullOrEmpty(menuItemCaption)) item.Caption = menuItemCaption;
            item.BeginGroup = addSeparator;
            _menuItemsAfterButton.Add(new OpKeepMenuItemsAfterButton(_dropDownButton, button, item));
        }

        /// <summary>
        /// The button's tag carries itemTag, which later drives OnClick, SetDefaultItem,
        /// GetButtonItem and the hide and disable predicates.
        /// </summary>
        protected void AddMenuItem(string barItemCaption, string menuItemCaption, Image image, bool addSeparator, int indexItemMenu, T itemTag)
        {
            var button = currentSubItem == null ? _popupMenu.AddItem(barItemCaption, addSeparator,
                    PopupMenuItem_ItemClick) :
                currentSubItem.AddItem(barItemCaption, addSeparator,
                    PopupMenuItem_ItemClick);
            button.Tag = (object) itemTag;
            if (_parentGridViews == null)
                _menuItemsAfterButton.Add(new OpKeepMenuItemsAfterButton(_dropDownButton, button, null));
            else
            {
                var item = button.ToMenuItem();
                if (image != null) item.Image = image;
                if (!String.IsNullOrEmpty(menuItemCaption)) item.Caption = menuItemCaption;
                item.BeginGroup = addSeparator;
                // A non-negative index reserves that position in grid context menus;
                // Dictionary.Add throws if two entries use the same index.
                if (indexItemMenu > -1)
                {
                    _oldMenuItem.Add(indexItemMenu, item);
                }
                else
                    foreach (var gridView in _parentGridViews.Where(gridView => gridView != null))
                    {
                        // A negative index appends the item to every attached grid's custom menu
                        // items instead.
                        gridView.AddCustomMenuItem(item);
                    }

                _menuItemsAfterButton.Add(new OpKeepMenuItemsAfterButton(_dropDownButton, button, item));
            }
        }

        /// <summary>
        /// Later AddMenuItem calls go into this sub item until ClearCurrentSubItem is called.
        /// </summary>
        protected void AddSubItem(string caption)
        {
            currentSubItem = _popupMenu.AddSubItem(caption);
        }

        protected void ClearCurrentSubItem()
        {
            currentSubItem = null;
        }

        /// <summary>
        /// Passes index -1, so the entry is appended to the grids rather than placed at a fixed
        /// position.
        /// </summary>
        protected void AddMenuItem(T typDokumentu)
        {
            AddMenuItem(typDokumentu, -1);
        }
        protected void AddMenuItem(T typDokumentu, bool addSeparator)
        {
            AddMenuItem(BarItemCaption(typDokumentu), MenuItemCaption(typDokumentu), addSeparator, typDokumentu);
        }

        protected void AddMenuItem(T typDokumentu, bool addSeparator, int runtimeMenuParentIndex)
        {
        }

        protected void AddMenuItem(T typDokumentu, int oldMenuIndex)
        {
            AddMenuItem(BarItemCaption(typDokumentu), MenuItemCaption(typDokumentu), oldMenuIndex, typDokumentu);
        }

        private void AddMenuItem(string barItemCaption, string menuItemCaption, int oldMenuIndex, T typDokumentu)
        {
            AddMenuItem(barItemCaption, menuItemCaption, null, false, oldMenuIndex, typDokumentu);
        }

        protected void AddMenuItem(string barItemCaption, string menuItemCaption, T itemTag)
        {
            AddMenuItem(barItemCaption, menuItemCaption, null, false, -1, itemTag);
        }

        /// <summary>
        /// Defaults to the menu caption; with neither overridden both captions are empty.
        /// </summary>
        virtual protected string BarItemCaption(T typDokumentu)
        {
            return MenuItemCaption(typDokumentu);
        }

        virtual protected string MenuItemCaption(T typDokumentu)
		{
            return String.Empty;
        }

        /// <summary>
        /// Measures with the popup's menu caption font, so widths match what the menu will draw.
        /// </summary>
        protected Size TextSize(string text)
        {
            return TextRenderer.MeasureText(text, _popupMenu.MenuAppearance.MenuCaption.Font);
        }

        protected int TextWidth(string text)
        {
            var size = TextSize(text);
            return size.Width;
        }

        /// <summary>
        /// Turns a click on any tagged button into OnClick, carrying that button's tag as the
        /// value.
        /// </summary>
        private void PopupMenuItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            var itemTag = (T)e.Item.Tag;
            OnClick?.Invoke(this, new ValueEventArgs<T>(itemTag));
        }

        protected EventHandlerList Events
        {
            get { return eventHandlerList; }
        }

        public event EventHandler<ValueEventArgs<OpGridViewBase>> AddingRuntimeMenuItems {
            add { Events.AddHandler(AddingRuntimeMenuItemsEvent, value); }
            remove { Events.RemoveHandler(AddingRuntimeMenuItemsEvent, value); }
        }

        public event EventHandler<ValueEventArgs<OpGridViewBase>> ClearingRuntimeMenuItems {
            add { Events.AddHandler(ClearingRuntimeMenuItemsEvent, value); }
            remove { Events.RemoveHandler(ClearingRuntimeMenuItemsEvent, value); }
        }

        private static readonly object AddingRuntimeMenuItemsEvent     = new object();
        private static readonly object ClearingRuntimeMenuItemsEvent = new object();
        /// <summary>
        /// Backing store for the two custom events, created per instance while the key objects are
        /// shared by all instances.
        /// </summary>
        private readonly EventHandlerList eventHandlerList = new EventHandlerList();

        /// <summary>
        /// For each attached grid this detaches the context-menu handler, lets
        /// ClearingRuntimeMenuItems handlers remove what they added, and removes every recorded
        /// grid item before the popup itself is disposed.
        /// </summary>
        public void Dispose()
        {
            if (_parentGridViews != null)
            {
                foreach (var gridView in _parentGridViews)
                {
                    if (gridView != null)
                    {
                        gridView.PopupMenuShowing -= gridView_PopupMenuShowing;
                        OnClearingRuntimeMenuItems(gridView);
                        foreach (var defaultMenuItemsAfterButton in _menuItemsAfterButton)
                        {
                            gridView.CustomMenuItems.Remove(defaultMenuItemsAfterButton.MenuItem);
                        }
                    }
                }
            }
            _menuItemsAfterButton.Clear();
            _oldMenuItem.Clear();
            _popupMenu.Dispose();
        }

        private void RemoveOldMenu(GridViewMenu gridMenu)
        {
            for (var i = 0; i < gridMenu.Items.Count; i++)
            {
                if (_oldMenuItem.ContainsKey(i)) gridMenu.Items.RemoveAt(i);
            }
        }

        private void RemoveOldMenuItems(GridViewMenu gridMenu)
        {
            // Only row and user context menus are changed, and only when positional items exist.
            if (gridMenu.MenuType != GridMenuType.Row && gridMenu.MenuType != GridMenuType.User) return;
            if (_oldMenuItem == null || _oldMenuItem.Count == 0) return;

            // Example: with a key of 2 and menu items A, B and C, where C has a tag, C is hidden
            // and the mapped item is inserted at position 2, pushing C to position 3.
            for (int i = 0; i < gridMenu.Items.Count; i++)
            {
                if (!_oldMenuItem.ContainsKey(i)) continue;
                // Nothing is inserted while the focused row is the filter row.
                if (gridMenu.View.IsFilterRow(gridMenu.View.FocusedRowHandle)) continue;

                if (gridMenu.Items[i].Tag != null)
                {
                    gridMenu.Items[i].Visible = false;
                    gridMenu.Items.Insert(i, _oldMenuItem[i]);
                }
            }
        }

        private void RemoveOldMenuItemsFromRuntimeMenu(GridViewMenu gridMenu)
        {
            if (gridMenu.MenuType != GridMenuType.Row && gridMenu.MenuType != GridMenuType.User) return;
            if(_runtimeMenuItem == null || _runtimeMenuItem.Count == 0) return;

            foreach (var item in _runtimeMenuItem)
            {
                gridMenu.Items.Remove(item);
            }
        }

        /// <summary>
        /// Returns the last entry of the grid's custom menu items, or null when the grid is null or
        /// has none.
        /// </summary>
        private DXMenuItem FindAddedMenu(OpGridViewBase gridView, int menuItem)
        {
            if (gridView == null)
            {
                return null;
            }

            DXMenuItem menuItemAdded = null;
            for (int i = 0; i < gridView.CustomMenuItems.Count; i++)
            {
                var currentMenuItem = gridView.CustomMenuItems[i];
                    menuItemAdded = currentMenuItem;
            }
            return menuItemAdded;
        }

        public void InvokeDefaultItem()
        {
            // Clicking the default item goes through its own click handler, so a normal entry
            // raises OnClick with its tag; nothing happens without a default.
            _popupMenu.DefaultItem?.PerformClick();
        }

        public BarItem GetDefaultItem()
        {
            return _popupMenu.DefaultItem;
        }

        /// <summary>
        /// Defaults to following the parent view's persistence setting.
        /// </summary>
        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.SameAsParentView)]
        public ControlSettingPersistenceMode PersistenceMode { get; set; } = ControlSettingPersistenceMode.SameAsParentView;

        /// <summary>
        /// The key is the prefix plus "LastChoosenItem", for example "OrderFormLastChoosenItem".
        /// It stores the default item's Tag as ToString; without either nothing is stored.
        /// </summary>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            if (_popupMenu.DefaultItem?.Tag == null) return;
            var settingsPrefix = CalculateSettingsPrefix();
            settings[settingsPrefix +"LastChoosenItem"] = _popupMenu.DefaultItem.Tag.ToString();
        }

        private string CalculateSettingsPrefix()
        {
            // Without a parent form, as with the ribbon constructor, every instance shares this
            // prefix.
            string settingsPrefix = "ManView";
            if (ParentForm != null)
            {
                settingsPrefix = ParentForm.Name;
            }

            return settingsPrefix;
        }

        public void LoadDefaultSettings(IControlSettings settings)
        {
        }
    }
}
