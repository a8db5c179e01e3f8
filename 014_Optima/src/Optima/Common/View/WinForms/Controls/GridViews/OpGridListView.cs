/*
 * Builds a DevExpress grid view for item lists. It swaps every options object for a list-specific
 * subclass and builds a row context menu of select, add, add-serial, edit/preview and delete
 * commands. Each command is one cached menu item, created on first request by its Get method with
 * its Click handler, shortcut and image. After creation, AddRowMenuItems and CreateMenuEventArgs
 * reuse that same instance. Each time the row menu is built, AddRowMenuItems re-applies caption,
 * enabled state and some shortcuts to the cached items, using the options and the base view's
 * Enabled flags. EndInit can force a Count summary on the first visible column before base
 * initialization finishes.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;

using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using WForms = System.Windows.Forms;
using Optima.Common.View.WinForms.ViewResources;

using Grid.Models;
using ItemMenus;
using MenuItemHelpers;

namespace Optima.Common.View.WinForms.Controls.GridViews {
    /// <summary>
    /// Grid view for lists whose options objects come from the Options.List types created below,
    /// and whose row menu is filled from lazily created, cached command items.
    /// </summary>
    public class OpGridListView : OpGridViewBase, IItemMenuProvider {
        /// <summary>
        /// The parameterless form chains to the grid constructor with a null grid.
        /// </summary>
        public OpGridListView() : this(null) { }
        public OpGridListView(GridControl grid)
            : base(grid) {
            // Runs after the base constructor; every menu item field starts null and is filled
            // only by its Get method on first use.
            FSelectItemMenuItem = null;
            FAddNewItemMenuItem = null;
            FAddSerialMenuItem = null;
            FEditItemMenuItem = null;
            FDeleteItemMenuItem = null;
        }

        /// <summary>
        /// Each Options property hides the base property with `new` and casts the base object to
        /// the list-specific type with `as`; the cast matches because the Create overrides below
        /// build exactly these types.
        /// </summary>
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's behavior options.")]
        new public Options.List.OpListGridOptionsBehavior OptionsBehavior { get { return base.OptionsBehavior as Options.List.OpListGridOptionsBehavior; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's clipboard options.")]
        new public Options.List.OpListGridOptionsClipboard OptionsClipboard { get { return base.OptionsClipboard as Options.List.OpListGridOptionsClipboard; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's customization options.")]
        new public Options.List.OpListGridOptionsCustomization OptionsCustomization { get { return base.OptionsCustomization as Options.List.OpListGridOptionsCustomization; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's master-detail options.")]
        new public Options.List.OpListGridOptionsDetail OptionsDetail { get { return base.OptionsDetail as Options.List.OpListGridOptionsDetail; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's edit form options.")]
        new public Options.List.OpListGridOptionsEditForm OptionsEditForm { get { return base.OptionsEditForm as Options.List.OpListGridOptionsEditForm; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's filter options.")]
        new public Options.List.OpListGridOptionsFilter OptionsFilter { get { return base.OptionsFilter as Options.List.OpListGridOptionsFilter; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's find options.")]
        new public Options.List.OpListGridOptionsFind OptionsFind { get { return base.OptionsFind as Options.List.OpListGridOptionsFind; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's hint options.")]
        new public Options.List.OpListGridOptionsHint OptionsHint { get { return base.OptionsHint as Options.List.OpListGridOptionsHint; } }
        /// <summary>
        /// Unlike its neighbours, this property carries no XtraSerializableProperty attribute, so
        /// it is not marked for Xtra layout serialization.
        /// </summary>
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        Description("Provides access to the View's image load options.")]
        new public Options.List.OpListGridOptionsImageLoad OptionsImageLoad { get { return base.OptionsImageLoad as Options.List.OpListGridOptionsImageLoad; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides options which control how the current View's layout is stored to/restored from a data store (a stream, xml file or system registry).")]
        new public Options.List.OpListGridOptionsLayout OptionsLayout { get { return base.OptionsLayout as Options.List.OpListGridOptionsLayout; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's menu options.")]
        new public Options.List.OpListGridOptionsMenu OptionsMenu { get { return base.OptionsMenu as Options.List.OpListGridOptionsMenu; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's navigation options.")]
        new public Options.List.OpListGridOptionsNavigation OptionsNavigation { get { return base.OptionsNavigation as Options.List.OpListGridOptionsNavigation; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's print options.")]
        new public Options.List.OpListGridOptionsPrint OptionsPrint { get { return base.OptionsPrint as Options.List.OpListGridOptionsPrint; } }
        /// <summary>
        /// Marked Hidden for Xtra serialization, so these options are not written when the layout
        /// is saved, although the designer still serializes their content.
        /// </summary>
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Hidden, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's scroll annotations options.")]
        new public Options.List.OpListGridOptionsScrollAnnotations OptionsScrollAnnotations { get { return base.OptionsScrollAnnotations as Options.List.OpListGridOptionsScrollAnnotations; } }
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        Description("Provides access to the View's selection options.")]
        new public Options.List.OpListGridOptionsSelection OptionsSelection { get { return base.OptionsSelection as Options.List.OpListGridOptionsSelection; } }
        /// <summary>
        /// Carries an explicit XtraSerializablePropertyId of 4, which no other options property
        /// here has.
        /// </summary>
        [DevExpress.XtraEditors.DXCategory("Options"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
        XtraSerializablePropertyId(4),
        Description("Provides access to the View's view options.")]
        new public Options.List.OpListGridOptionsView OptionsView { get { return base.OptionsView as Options.List.OpListGridOptionsView; } }

        /// <summary>
        /// Factory overrides that the base view uses to build its options objects; four of them
        /// (behavior, filter, scroll annotations, selection) pass this view to the options
        /// constructor.
        /// </summary>
        protected override ColumnViewOptionsBehavior CreateOptionsBehavior() { return new Options.List.OpListGridOptionsBehavior(this); }
        protected override GridOptionsClipboard CreateOptionsClipboard() { return new Options.List.OpListGridOptionsClipboard(); }
        protected override GridOptionsCustomization CreateOptionsCustomization() { return new Options.List.OpListGridOptionsCustomization(); }
        protected override GridOptionsDetail CreateOptionsDetail() { return new Options.List.OpListGridOptionsDetail(); }
        protected override GridOptionsEditForm CreateOptionsEditForm() { return new Options.List.OpListGridOptionsEditForm(); }
        protected override ColumnViewOptionsFilter CreateOptionsFilter() { return new Options.List.OpListGridOptionsFilter(this); }
        protected override ColumnViewOptionsFind CreateOptionsFind() { return new Options.List.OpListGridOptionsFind(); }
        protected override GridOptionsHint CreateOptionsHint() { return new Options.List.OpListGridOptionsHint(); }
        protected override GridViewOptionsImageLoad CreateOptionsImageLoad() { return new Options.List.OpListGridOptionsImageLoad(); }
        protected override OptionsLayoutBase CreateOptionsLayout() { return new Options.List.OpListGridOptionsLayout(); }
        protected override GridOptionsMenu CreateOptionsMenu() { return new Options.List.OpListGridOptionsMenu(); }
        protected override GridOptionsNavigation CreateOptionsNavigation() { return new Options.List.OpListGridOptionsNavigation(); }
        protected override ViewPrintOptionsBase CreateOptionsPrint() { return new Options.List.OpListGridOptionsPrint(); }
        protected override GridOptionsScrollAnnotations CreateOptionsScrollAnnotations() { return new Options.List.OpListGridOptionsScrollAnnotations(this); }
        protected override ColumnViewOptionsSelection CreateOptionsSelection() { return new Options.List.OpListGridOptionsSelection(this); }
        protected override ColumnViewOptionsView CreateOptionsView() { return new Options.List.OpListGridOptionsView(); }

        /// <summary>
        /// Backing fields for the cached menu items; each is null until its Get method first runs,
        /// and then holds the same instance for the life of the view.
        /// </summary>
        DevExpress.Utils.Menu.DXMenuItem FSelectItemMenuItem;
        DevExpress.Utils.Menu.DXMenuItem FAddNewItemMenuItem;
        DevExpress.Utils.Menu.DXMenuItem FAddSerialMenuItem;
        DevExpress.Utils.Menu.DXMenuItem FEditItemMenuItem;
        DevExpress.Utils.Menu.DXMenuItem FDeleteItemMenuItem;
        /// <summary>
        /// Not shown in the property grid; reading any of these properties creates the item if it
        /// does not yet exist.
        /// </summary>
        [Browsable(false)]
        public DevExpress.Utils.Menu.DXMenuItem SelectItemMenuItem { get { return GetSelectItemMenuItem(); } }
        [Browsable(false)]
        public DevExpress.Utils.Menu.DXMenuItem AddNewItemMenuItem { get { return GetAddNewItemMenuItem(); } }
        [Browsable(false)]
        public DevExpress.Utils.Menu.DXMenuItem AddSerialMenuItem { get { return GetAddSerialMenuItem(); } }
        [Browsable(false)]
        public DevExpress.Utils.Menu.DXMenuItem EditItemMenuItem { get { return GetEditItemMenuItem(); } }
        [Browsable(false)]
        public DevExpress.Utils.Menu.DXMenuItem DeleteSelectedItemsMenuItem { get { return GetDeleteSelectedItemsMenuItem(); } }

        /// <summary>
        /// Applies the first-column count summary only at run time, and only when the footer is
        /// shown and OverrideFirstSummary is set.
        /// </summary>
        public override void EndInit() {
            if (!Optima.Common.View.WinForms.DesignModeCheck.DesignMode && OptionsView.ShowFooter && OptionsView.OverrideFirstSummary) {
                // The loop casts each column to OpGridColumn and stops at the first one with
                // VisibleIndex 0. For columns A (index 1), B (0) and C (-1, hidden), only B gets a
                // Count summary. If no column is visible, nothing changes.
                foreach (OpGridColumn c in this.Columns) {
                    if (c.VisibleIndex == 0) {
                        c.SummaryItem.SummaryType = SummaryItemType.Count;
                        break;
                    }
                }
            }
            // The summary type is set before the base EndInit runs, so base initialization already
            // sees it.
            base.EndInit();
        }

        /// <summary>
        /// Name under which the base view identifies this view type.
        /// </summary>
        protected override string ViewName { get { return "OpGridListView"; } }

        /// <summary>
        /// Passes all five cached items in a fixed order: add new, add serial, edit, delete,
        /// select. Any item not created yet is created here.
        /// </summary>
        protected override MenuEventArgs CreateMenuEventArgs(DXPopupMenu menu) {
            return new MenuEventArgs(menu, GetAddNewItemMenuItem(), GetAddSerialMenuItem(), GetEditItemMenuItem(), GetDeleteSelectedItemsMenuItem(), GetSelectItemMenuItem());
        }
        /// <summary>
        /// Builds the list command items into a separate collection, copies them into menuItems in
        /// the same order, and then lets the base add its own items after them.
        /// </summary>
        protected override void AddRowMenuItems(DevExpress.Utils.Menu.DXMenuItemCollection menuItems, int rowHandle) {
            // Raised before any item is added, so handlers of the view event can fill the column
            // state. Its first slot goes to add and add-serial, the second to edit and the third
            // to delete.
            ColumnStateEventArgs columnState = new ColumnStateEventArgs();
            RaiseViewEvent(columnState);
            // The temporary collection belongs to a fresh popup menu and is only used to gather
            // items before they are copied into menuItems.
            DXPopupMenu listMenu = new DXPopupMenu();
            DXMenuItemCollection listMenuItems = new DXMenuItemCollection(listMenu);
            // The select item appears only when row selection is allowed. It is enabled by
            // SelectionEnabled and takes the Enter shortcut only while selection is enabled.
            if (OptionsBehavior.AllowSelectRows) {
                DevExpress.Utils.Menu.DXMenuItem menuItem0 = GetSelectItemMenuItem().SetEnabled(SelectionEnabled);
                if (SelectionEnabled)
                    menuItem0.Shortcut = (WForms.Shortcut)WForms.Keys.Enter;
                listMenuItems.Add(menuItem0);
            }
            // Add is hidden only when AllowAddRows is explicitly False, so both Default and True
            // show it. It begins a new group only if the select item was already added above it.
            if (OptionsBehavior.AllowAddRows != DevExpress.Utils.DefaultBoolean.False)
                MenuItemStateHelper.AddMenuItemWithState(listMenuItems, GetAddNewItemMenuItem().SetCaption(OptionsMenu.AddMenuItemCaption).SetEnabled(AddingEnabled).SetBeginGroup(listMenuItems.Count > 0), columnState.GetFirst());
            // Add-serial is shown only when AddingSerialEnabled is true, and is then always
            // enabled. Its caption is re-applied from OptionsMenu on every build.
            if (AddingSerialEnabled)
                MenuItemStateHelper.AddMenuItemWithState(listMenuItems, GetAddSerialMenuItem().SetCaption(OptionsMenu.AddSerialMenuItemCaption).SetEnabled(AddingSerialEnabled), columnState.GetFirst());
            // One shared item serves both editing and preview. It shows the preview caption when
            // multi-select is enabled and the edit caption otherwise, and it is enabled if either
            // editing or preview is enabled.
            if (OptionsBehavior.AllowEditRows || OptionsBehavior.AllowRowPreview) {
                DevExpress.Utils.Menu.DXMenuItem menuItem = GetEditItemMenuItem().SetCaption(IsMultiSelectEnabled() ? OptionsMenu.PreviewMenuItemCaption : OptionsMenu.EditMenuItemCaption).SetEnabled(EditingEnabled || PreviewEnabled);
                // Enter goes to edit only when selection is disabled. When selection is enabled,
                // Enter is given to the select item instead.
                if (!SelectionEnabled)
                    menuItem.Shortcut = (WForms.Shortcut)WForms.Keys.Enter;
                MenuItemStateHelper.AddMenuItemWithState(listMenuItems, menuItem, columnState.GetSecond());
            }
            // Delete follows the same rule as add: it is hidden only when AllowDeleteRows is
            // explicitly False.
            if (OptionsBehavior.AllowDeleteRows != DevExpress.Utils.DefaultBoolean.False)
                MenuItemStateHelper.AddMenuItemWithState(listMenuItems, GetDeleteSelectedItemsMenuItem().SetCaption(OptionsMenu.DeleteMenuItemCaption).SetEnabled(DeletingEnabled), columnState.GetThird());
            // Copying keeps the order select, add, add serial, edit, delete ahead of whatever the
            // base appends.
            foreach (DevExpress.Utils.Menu.DXMenuItem menuItem in listMenuItems)
                menuItems.Add(menuItem);
            base.AddRowMenuItems(menuItems, rowHandle);
        }
        /// <summary>
        /// Lazy getter: the first call builds the item with its caption, Click handler and image,
        /// and later calls return the same instance. The handler is therefore attached only once,
        /// even though AddRowMenuItems runs on every menu build.
        /// </summary>
        protected DevExpress.Utils.Menu.DXMenuItem GetSelectItemMenuItem() {
            if (FSelectItemMenuItem == null) {
                FSelectItemMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OpGridViewResources.SelectItem);
                // Unlike the other items, select takes its caption from a resource string, and
                // AddRowMenuItems never overwrites it.
                FSelectItemMenuItem.Click += new EventHandler(RaiseAcceptItem);
                FSelectItemMenuItem.Image = ResourceManager.GetImage("Wybor16");
            }
            return FSelectItemMenuItem;
        }
        /// <summary>
        /// The initial caption comes from OptionsMenu at creation, and AddRowMenuItems sets it
        /// again on each build. Insert is the fixed shortcut.
        /// </summary>
        protected DevExpress.Utils.Menu.DXMenuItem GetAddNewItemMenuItem() {
            if (FAddNewItemMenuItem == null) {
                FAddNewItemMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OptionsMenu.AddMenuItemCaption);
                FAddNewItemMenuItem.Click += new EventHandler(RaiseAddNewItem);
                FAddNewItemMenuItem.Shortcut = WForms.Shortcut.Ins;
                FAddNewItemMenuItem.Image = ResourceManager.GetImage("Dodaj16");
            }
            return FAddNewItemMenuItem;
        }
        /// <summary>
        /// The shortcut is built from key flags (Alt plus Insert) and cast to Shortcut.
        /// </summary>
        protected DevExpress.Utils.Menu.DXMenuItem GetAddSerialMenuItem() {
            if (FAddSerialMenuItem == null) {
                FAddSerialMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OptionsMenu.AddSerialMenuItemCaption);
                FAddSerialMenuItem.Click += new EventHandler(RaiseAddSerial);
                FAddSerialMenuItem.Shortcut = (WForms.Shortcut)(WForms.Keys.Alt | WForms.Keys.Insert);
                FAddSerialMenuItem.Image = ResourceManager.GetImage("Dodgrp16");
            }
            return FAddSerialMenuItem;
        }
        /// <summary>
        /// No shortcut is set here; AddRowMenuItems assigns Enter to this item when selection is
        /// disabled.
        /// </summary>
        protected DevExpress.Utils.Menu.DXMenuItem GetEditItemMenuItem() {
            if (FEditItemMenuItem == null) {
                FEditItemMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OptionsMenu.EditMenuItemCaption);
                FEditItemMenuItem.Click += new EventHandler(RaiseEditItem);
                FEditItemMenuItem.Image = ResourceManager.GetImage("Lupa16");
            }
            return FEditItemMenuItem;
        }
        /// <summary>
        /// Backs both the DeleteSelectedItemsMenuItem property and the delete entry of the row
        /// menu, with Delete as its fixed shortcut.
        /// </summary>
        protected DevExpress.Utils.Menu.DXMenuItem GetDeleteSelectedItemsMenuItem() {
            if (FDeleteItemMenuItem == null) {
                FDeleteItemMenuItem = new DevExpress.Utils.Menu.DXMenuItem(OptionsMenu.DeleteMenuItemCaption);
                FDeleteItemMenuItem.Click += new EventHandler(RaiseDeleteSelectedItems);
                FDeleteItemMenuItem.Shortcut = WForms.Shortcut.Del;
                FDeleteItemMenuItem.Image = ResourceManager.GetImage("Usun16");
            }
            return FDeleteItemMenuItem;
        }
    }
}
