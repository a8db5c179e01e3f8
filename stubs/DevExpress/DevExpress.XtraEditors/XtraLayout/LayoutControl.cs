// Stands in for DevExpress.XtraLayout: a layout control whose groups place their items (each a caption and a control) one under
// another (or side by side in a horizontal group).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
    public enum LayoutType { Horizontal, Vertical }
    public enum InsertLocation { After, Before }
    public enum InsertType { Left, Right, Top, Bottom }
    public enum MoveType { Inside, Outside }

    /// <summary>Spacing around an item (DevExpress.XtraLayout.Utils.Padding).</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public struct Padding
    {
        public Padding(int all) { Left = Top = Right = Bottom = all; }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int All { get => Left == Right && Left == Top && Left == Bottom ? Left : -1; set { Left = Right = Top = Bottom = value; } }
        public int Width => Left + Right;
        public int Height => Top + Bottom;
        public static Padding Empty => new Padding(0);
        public static bool operator ==(Padding a, Padding b) => a.Left == b.Left && a.Right == b.Right && a.Top == b.Top && a.Bottom == b.Bottom;
        public static bool operator !=(Padding a, Padding b) => !(a == b);
        public override bool Equals(object obj) => obj is Padding p && p == this;
        public override int GetHashCode() => Left ^ (Right << 8) ^ (Top << 16) ^ (Bottom << 24);
    }
}

namespace DevExpress.XtraLayout
{
    public enum TextLocation { Default, Left, Top, Right, Bottom }
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }
    public enum TextAlignMode { AlignInLayoutControl, AlignInGroups, AlignInGroupsRecursive, AutoSize, CustomSize }
    /// <summary>The layout control's switches for the user's customization (the form and the customization mode).</summary>
    public interface ILayoutControl
    {
        bool EnableCustomizationForm { get; set; }
        bool EnableCustomizationMode { get; set; }
    }

    public abstract partial class BaseLayoutItem : Component, ISupportInitialize
    {
        /// <summary>Designer initialisation: the item's layout control lays out again once it is set up.</summary>
        public virtual void BeginInit() { }
        public virtual void EndInit() => Owner?.RequestLayout();
        private string text = string.Empty;
        private bool textVisible = true;
        private LayoutVisibility visibility = LayoutVisibility.Always;

        public string Name { get; set; }
        [Localizable(true)] public virtual string Text { get => text; set { text = value ?? string.Empty; Owner?.RequestLayout(); } }
        public bool TextVisible { get => textVisible; set { textVisible = value; Owner?.RequestLayout(); } }
        public DevExpress.Utils.Locations TextLocation { get; set; }
        public Size TextSize { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        /// <summary>
        /// Location and Size are only stored in this stub, and the parent group's stacking alone
        /// decides where an item goes, unlike DevExpress, where an item's position and size in the
        /// layout define the arrangement.
        /// </summary>
        public Point Location { get; set; }
        public Size Size { get; set; }
        public int Width { get => Size.Width; set => Size = new Size(value, Size.Height); }
        public int Height { get => Size.Height; set => Size = new Size(Size.Width, value); }
        public LayoutVisibility Visibility { get => visibility; set { visibility = value; Owner?.RequestLayout(); } }
        /// <summary>
        /// An item set to OnlyInCustomization is always hidden in this stub, unlike DevExpress,
        /// which shows such items while the layout is being customized.
        /// </summary>
        public bool Visible => visibility == LayoutVisibility.Always || visibility == LayoutVisibility.OnlyInRuntime;
        public Utils.Padding Padding { get; set; } = new Utils.Padding(5);
        public Utils.Padding Spacing { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowHide { get; set; } = true;
        public string CustomizationFormText { get; set; }
        public object Tag { get; set; }
        public LayoutControlGroup Parent { get; internal set; }
        private LayoutControl owner;
        /// <summary>The layout control the item lies in: the one set on it (a root group, or a group built in code) or its parent group's.</summary>
        public LayoutControl Owner { get => owner ?? Parent?.Owner; set { owner = value; OnOwnerChanged(); } }
        internal virtual void OnOwnerChanged() { }
        /// <summary>
        /// MinSize, MaxSize and SizeConstraintsType are stored but never applied when arranging,
        /// unlike DevExpress, which keeps an item within these limits when SizeConstraintsType is
        /// Custom.
        /// </summary>
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public int StartIndex { get; set; }
        public bool IsHidden => !Visible;
        public void RestoreFromCustomization() => Visibility = LayoutVisibility.Always;
        /// <summary>
        /// This stub ignores baseItem and insertType and only makes the item visible again where it
        /// already lies, unlike DevExpress, which puts the restored item next to baseItem on the
        /// given side.
        /// </summary>
        public void RestoreFromCustomization(BaseLayoutItem baseItem, InsertType insertType) => Visibility = LayoutVisibility.Always;

        /// <summary>Places the item in the rectangle it is given.</summary>
        internal abstract void Arrange(Rectangle bounds);
        internal abstract int PreferredHeight(int width);
    }

    /// <summary>An item showing a control with its caption (Text) to the left or above.</summary>
    public partial class LayoutControlItem : BaseLayoutItem
    {
        private Control control;
        private Label caption;

        public string ParentName => Parent?.Name;
        public OptionsToolTip OptionsToolTip { get; } = new OptionsToolTip();
        /// <summary>False hides the control and caption while the item keeps its place.</summary>
        public bool ContentVisible { get => contentVisible; set { contentVisible = value; if (control != null) control.Visible = value && Visible; if (caption != null) caption.Visible = value && Visible && TextVisible; } }
        private bool contentVisible = true;

        public Control Control
        {
            get => control;
            set { control = value; naturalHeight = value?.Height ?? 0; Owner?.AttachControl(control); Owner?.RequestLayout(); }
        }
        private int naturalHeight;
        /// <summary>Single-line editors keep the height they had when placed; other controls take the item's full height.</summary>
        private bool KeepsHeight => control is BaseEdit && !(control is MemoEdit) && !(control is RadioGroup) && !(control is PictureEdit) && !(control is ListBoxControl);
        private int NaturalHeight => naturalHeight > 1 ? naturalHeight : 20;
        private int ControlHeight(int available) => KeepsHeight ? Math.Min(NaturalHeight, Math.Max(available, 1)) : Math.Max(available, 1);
        public TextAlignModeItem TextAlignMode { get; set; }
        public ImageOptions2 ImageOptions { get; } = new ImageOptions2();

        internal Label Caption(LayoutControl owner)
        {
            if (caption == null) { caption = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft }; owner.Controls.Add(caption); }
            return caption;
        }

        internal override int PreferredHeight(int width)
        {
            int h = control == null ? 20 : NaturalHeight;
            if (TextVisible && Text.Length > 0 && TextLocation == DevExpress.Utils.Locations.Top) h += 18;
            return h + Padding.Height;
        }

        internal override void Arrange(Rectangle bounds)
        {
            var owner = Owner;
            if (owner == null) return;
            var inner = new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top, Math.Max(0, bounds.Width - Padding.Width), Math.Max(0, bounds.Height - Padding.Height));
            bool showText = TextVisible && Text.Length > 0 && Visible;
            var label = showText ? Caption(owner) : caption;
            if (label != null) { label.Visible = showText; label.Text = Text; }
            if (control != null) control.Visible = Visible;
            if (!Visible) return;
            if (showText && TextLocation == DevExpress.Utils.Locations.Top)
            {
                label.Bounds = new Rectangle(inner.X, inner.Y, inner.Width, 16);
                if (control != null) control.Bounds = new Rectangle(inner.X, inner.Y + 18, inner.Width, ControlHeight(inner.Height - 18));
            }
            else if (showText)
            {
                // The caption width is this item's own measured text unless TextSize is set, and
                // every TextAlignMode option is ignored, unlike DevExpress, which by default
                // aligns caption widths across the layout control.
                int textWidth = TextSize.Width > 0 ? TextSize.Width : TextRenderer.MeasureText(Text, owner.Font).Width + 4;
                label.Bounds = new Rectangle(inner.X, inner.Y, textWidth, Math.Min(inner.Height, 20));
                if (control != null) control.Bounds = new Rectangle(inner.X + textWidth + TextToControlDistance, inner.Y, Math.Max(0, inner.Width - textWidth - TextToControlDistance), ControlHeight(inner.Height));
            }
            else if (control != null) control.Bounds = new Rectangle(inner.X, inner.Y, inner.Width, ControlHeight(inner.Height));
        }
    }

    public partial class ImageOptions2 { public Image Image { get; set; } }

    public partial class OptionsToolTip
    {
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public bool CanShowToolTip() => !string.IsNullOrEmpty(ToolTip);
    }

    public partial class EmptySpaceItem : BaseLayoutItem
    {
        internal override int PreferredHeight(int width) => Size.Height > 0 ? Size.Height : 10;
        /// <summary>
        /// Arrange does nothing in this stub, so a SimpleLabelItem shows no text, a SimpleSeparator
        /// draws no line and a SplitterItem cannot be dragged; in DevExpress these items do show
        /// text, draw a line and resize their neighbours.
        /// </summary>
        internal override void Arrange(Rectangle bounds) { }
    }
    public partial class SplitterItem : EmptySpaceItem { }
    public partial class SimpleSeparator : EmptySpaceItem { }
    public partial class SimpleLabelItem : EmptySpaceItem { }

    public partial class LayoutGroupItemCollection : CollectionBase
    {
        private readonly LayoutControlGroup owner;
        public LayoutGroupItemCollection(LayoutControlGroup owner) { this.owner = owner; }
        public BaseLayoutItem this[int index] => (BaseLayoutItem)List[index];
        public int Add(BaseLayoutItem item) => List.Contains(item) ? List.IndexOf(item) : List.Add(item);
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(BaseLayoutItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(BaseLayoutItem item) => List.Contains(item);
        public int IndexOf(BaseLayoutItem item) => List.IndexOf(item);
        public void Insert(int index, BaseLayoutItem item) { if (!List.Contains(item)) List.Insert(index, item); }
        protected override void OnInsertComplete(int index, object value)
        {
            var item = (BaseLayoutItem)value;
            item.Parent = owner;
            if (item is LayoutControlItem lci && lci.Control != null) owner.Owner?.AttachControl(lci.Control);
            owner.Owner?.RequestLayout();
        }
        protected override void OnRemoveComplete(int index, object value) { ((BaseLayoutItem)value).Parent = null; owner.Owner?.RequestLayout(); }
    }

    /// <summary>A group of items laid out one under another (LayoutMode Vertical) or side by side.</summary>
    public partial class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutControlGroup() { Items = new LayoutGroupItemCollection(this); }
        public LayoutGroupItemCollection Items { get; }
        public int Count => Items.Count;
        public BaseLayoutItem this[int index] => Items[index];
        public void Remove(BaseLayoutItem item) => Items.Remove(item);
        internal void SetOwner(LayoutControl layout) => Owner = layout;
        /// <summary>The group's items' controls go onto the layout control it now lies in.</summary>
        internal override void OnOwnerChanged()
        {
            var layout = Owner;
            if (layout == null) return;
            foreach (var item in LayoutControl.Flatten(this)) if (item is LayoutControlItem lci) layout.AttachControl(lci.Control);
            layout.RequestLayout();
        }
        public bool GroupBordersVisible { get; set; } = true;
        public LayoutType DefaultLayoutType { get; set; } = LayoutType.Vertical;
        public bool EnableIndentsWithoutBorders { get; set; }
        public bool AllowCustomizeChildren { get; set; } = true;
        public TextAlignModeGroup TextAlignMode { get; set; }
        public bool ExpandButtonVisible { get; set; }
        /// <summary>
        /// Expanded and ExpandButtonVisible are only stored, and Arrange lays out a collapsed
        /// group's items as usual, unlike DevExpress, which collapses the group to its header.
        /// </summary>
        public bool Expanded { get; set; } = true;
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();

        public LayoutControlItem AddItem(string text, Control control) { var item = new LayoutControlItem { Text = text, Control = control }; Items.Add(item); return item; }
        public LayoutControlItem AddItem() { var item = new LayoutControlItem(); Items.Add(item); return item; }
        public BaseLayoutItem AddItem(BaseLayoutItem item) { Items.Add(item); return item; }
        public LayoutControlGroup AddGroup() { var g = new LayoutControlGroup(); Items.Add(g); return g; }
        public LayoutControlGroup AddGroup(string text) { var g = new LayoutControlGroup { Text = text }; Items.Add(g); return g; }
        /// <summary>Adds an item next to another item of the group (before it for Left/Top, after it for Right/Bottom).</summary>
        public BaseLayoutItem AddItem(BaseLayoutItem item, BaseLayoutItem baseItem, DevExpress.XtraLayout.Utils.InsertType insertType)
        {
            int at = baseItem == null ? -1 : Items.IndexOf(baseItem);
            if (at < 0) Items.Add(item);
            else Items.Insert(insertType == DevExpress.XtraLayout.Utils.InsertType.Left || insertType == DevExpress.XtraLayout.Utils.InsertType.Top ? at : at + 1, item);
            return item;
        }
        public LayoutControlGroup AddGroup(BaseLayoutItem baseItem, DevExpress.XtraLayout.Utils.InsertType insertType) => (LayoutControlGroup)AddItem(new LayoutControlGroup(), baseItem, insertType);
        public void BeginUpdate() => Owner?.BeginUpdate();
        public void EndUpdate() => Owner?.EndUpdate();
        public void Clear() => Items.Clear();

        internal override int PreferredHeight(int width)
        {
            var visible = Items.Cast<BaseLayoutItem>().Where(i => i.Visible).ToList();
            int h = DefaultLayoutType == LayoutType.Vertical ? visible.Sum(i => i.PreferredHeight(width)) : visible.Select(i => i.PreferredHeight(width)).DefaultIfEmpty(0).Max();
            return h + (GroupBordersVisible && Parent != null ? 24 : 0);
        }

        internal override void Arrange(Rectangle bounds)
        {
            if (GroupBordersVisible && Parent != null) bounds = new Rectangle(bounds.X + 4, bounds.Y + 20, Math.Max(0, bounds.Width - 8), Math.Max(0, bounds.Height - 24));
            var visible = Items.Cast<BaseLayoutItem>().ToList();
            if (DefaultLayoutType == LayoutType.Horizontal)
            {
                // In this stub the width is split evenly among the visible items, and any
                // remainder is left empty. For example, 100 pixels across 3 items gives each 33.
                // DevExpress instead sizes horizontal items by their own widths.
                int count = Math.Max(1, visible.Count(i => i.Visible)), x = bounds.X, w = bounds.Width / count;
                foreach (var item in visible) { if (!item.Visible) { item.Arrange(Rectangle.Empty); continue; } item.Arrange(new Rectangle(x, bounds.Y, w, bounds.Height)); x += w; }
                return;
            }
            int y = bounds.Y;
            var last = visible.LastOrDefault(i => i.Visible);
            foreach (var item in visible)
            {
                if (!item.Visible) { item.Arrange(Rectangle.Empty); continue; }
                int h = item == last ? Math.Max(item.PreferredHeight(bounds.Width), bounds.Bottom - y) : item.PreferredHeight(bounds.Width);
                item.Arrange(new Rectangle(bounds.X, y, bounds.Width, h));
                y += h;
            }
        }
    }

    public partial class TabbedControlGroup : LayoutControlGroup
    {
        /// <summary>
        /// In this stub the tab pages are laid out like a vertical group, all shown one under
        /// another with no tab headers, and the selected page is only stored. DevExpress shows only
        /// the selected page, under a row of tab headers.
        /// </summary>
        public LayoutGroupItemCollection TabPages => Items;
        public DevExpress.XtraTab.Buttons.CustomHeaderButtonCollection CustomHeaderButtons { get; } = new DevExpress.XtraTab.Buttons.CustomHeaderButtonCollection();
        public int SelectedTabPageIndex { get; set; }
        public LayoutControlGroup SelectedTabPage { get; set; }
        /// <summary>
        /// The body is empty in this stub, so no page moves, unlike DevExpress, which moves the
        /// dragged tab page to the place the controller describes.
        /// </summary>
        public void MoveTabPage(Customization.LayoutItemDragController controller) { }
    }

    public interface ILayoutControlOwner { }

    public partial class LayoutControlImplementor
    {
        public LayoutControlImplementor(ILayoutControlOwner owner) { Owner = owner; }
        public ILayoutControlOwner Owner { get; }
        public virtual bool AllowCustomizationMenu { get; set; } = true;
    }

    public partial class OptionsCustomizationForm
    {
        public bool ShowSaveButton { get; set; } = true;
        public bool ShowLoadButton { get; set; } = true;
        public bool AllowHandleDeleteKey { get; set; } = true;
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }
    public partial class OptionsFocus { public bool AllowFocusTabbedGroups { get; set; } = true; public bool AllowFocusGroups { get; set; } = true; }
    public partial class OptionsItemText { public TextAlignMode TextAlignMode { get; set; } public int TextToControlDistance { get; set; } = 5; }
    public partial class OptionsView { public bool UseDefaultDragAndDropRendering { get; set; } = true; public bool AlwaysScrollActiveControlIntoView { get; set; } = true; }

    /// <summary>The layout control: holds the controls of its items and places them as its Root group lays them out.</summary>
    public partial class LayoutControl : ContainerControl, ILayoutControlOwner, ILayoutControl, ISupportInitialize, DevExpress.XtraEditors.IStyleController
    {
        private LayoutControlGroup root;
        private int updateCount;
        private LayoutControlImplementor implementor;

        public LayoutControl()
        {
            root = new LayoutControlGroup { GroupBordersVisible = false, Name = "Root" };
            root.SetOwner(this);
            LookAndFeel = new UserLookAndFeel(this);
        }

        protected override Size DefaultSize => new Size(180, 120);
        public LayoutControlGroup Root
        {
            get => root;
            set { root = value ?? new LayoutControlGroup(); root.SetOwner(this); RequestLayout(); }
        }
        public IEnumerable<BaseLayoutItem> Items => Flatten(root);
        public UserLookAndFeel LookAndFeel { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsFocus OptionsFocus { get; } = new OptionsFocus();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public OptionsView OptionsView { get; } = new OptionsView();
        public ToolTipController ToolTipController { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public LayoutControlImplementor Implementor => implementor ?? (implementor = CreateILayoutControlImplementorCore());
        protected virtual LayoutControlImplementor CreateILayoutControlImplementorCore() => new LayoutControlImplementor(this);
        public bool AllowCustomizationMenu { get => Implementor.AllowCustomizationMenu; set => Implementor.AllowCustomizationMenu = value; }

        internal static IEnumerable<BaseLayoutItem> Flatten(LayoutControlGroup group)
        {
            foreach (BaseLayoutItem item in group.Items)
            {
                yield return item;
                if (item is LayoutControlGroup g) foreach (var c in Flatten(g)) yield return c;
            }
        }

        internal void AttachControl(Control control) { if (control != null && control.Parent != this) Controls.Add(control); }
        internal void RequestLayout() { if (updateCount == 0) PerformLayout(); }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) PerformLayout(); }
        public void BeginInit() => updateCount++;
        public void EndInit() => EndUpdate();
        public LayoutControlItem GetItemByControl(Control control) => Items.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);
        public BaseLayoutItem GetItemByName(string name) => Items.FirstOrDefault(i => i.Name == name);
        public void Clear() { Root.Clear(); }
        private Type customizationFormType = typeof(DevExpress.XtraLayout.Customization.CustomizationForm);
        private Form customizationForm;
        /// <summary>The customization form this control shows (a CustomizationForm of the caller's own).</summary>
        protected void RegisterUserCustomizationForm(Type formType)
        {
            if (formType != null && typeof(DevExpress.XtraLayout.Customization.CustomizationForm).IsAssignableFrom(formType)) customizationFormType = formType;
        }
        private bool enableCustomizationForm = true, enableCustomizationMode = true;
        bool ILayoutControl.EnableCustomizationForm { get => enableCustomizationForm; set { enableCustomizationForm = value; if (!value) HideCustomizationForm(); } }
        bool ILayoutControl.EnableCustomizationMode { get => enableCustomizationMode; set { enableCustomizationMode = value; if (!value) HideCustomizationForm(); } }
        public void ShowCustomizationForm()
        {
            if (!enableCustomizationForm || !enableCustomizationMode) return;
            if (customizationForm == null || customizationForm.IsDisposed) customizationForm = (Form)Activator.CreateInstance(customizationFormType);
            customizationForm.Show(FindForm());
        }
        public void HideCustomizationForm() => customizationForm?.Hide();
        public void BestFit() => PerformLayout();
        /// <summary>Adds a captioned item with the control to the root group.</summary>
        public LayoutControlItem AddItem(string text, Control control) => Root.AddItem(text, control);

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (updateCount == 0 && root != null) root.Arrange(DisplayRectangle);
        }
    }
}

namespace DevExpress.XtraLayout.Customization
{
    public partial class LayoutItemDragController
    {
        public LayoutItemDragController(BaseLayoutItem dragItem, BaseLayoutItem baseItem, InsertLocation location, LayoutType layoutType)
        {
            DragItem = dragItem; BaseItem = baseItem; InsertLocation = location; LayoutType = layoutType;
        }
        public BaseLayoutItem DragItem { get; }
        public BaseLayoutItem BaseItem { get; }
        public InsertLocation InsertLocation { get; }
        public LayoutType LayoutType { get; }
    }

    /// <summary>The customization form of a layout control: tabs with the layout tree, the hidden items and the templates,
    /// and a property grid (the parts a derived form places; the stand-in does not customize the layout).</summary>
    public partial class CustomizationForm : DevExpress.XtraEditors.XtraForm
    {
        protected LayoutControl layoutControl1 = new LayoutControl();
        protected LayoutControlGroup layoutControlGroup1;
        protected TabbedControlGroup tabbedControlGroup1 = new TabbedControlGroup();
        protected LayoutControlGroup layoutTreeViewGroup = new LayoutControlGroup();
        protected LayoutControlGroup hiddenItemsGroup = new LayoutControlGroup();
        protected LayoutControlGroup templateListGroup = new LayoutControlGroup();
        protected TreeView layoutTreeView1 = new TreeView();
        protected DevExpress.XtraEditors.ListBoxControl hiddenItemsList1 = new DevExpress.XtraEditors.ListBoxControl();
        protected DevExpress.XtraEditors.ListBoxControl templateList = new DevExpress.XtraEditors.ListBoxControl();
        protected DevExpress.XtraEditors.TextEdit searchControlForLayoutTreeView = new DevExpress.XtraEditors.TextEdit();
        protected DevExpress.XtraEditors.TextEdit searchControlForHiddenItems = new DevExpress.XtraEditors.TextEdit();
        protected DevExpress.XtraEditors.TextEdit searchControlForTemplateList = new DevExpress.XtraEditors.TextEdit();
        protected PropertyGrid customizationPropertyGrid1 = new PropertyGrid();
        protected DevExpress.XtraEditors.PanelControl panelTemplate = new DevExpress.XtraEditors.PanelControl();
        protected LayoutControlItem layoutTreeViewItem, searchControlForLayoutTreeViewItem, hiddenItemsListItem, searchControlForHiddenItemsItem,
            templatesListLCI, searchControlForTemplateListItem, panelTemplateItem, propertyGridItem;
        protected SplitterItem splitterItem1 = new SplitterItem(), panelTemplateItemSplitterItem = new SplitterItem();

        public CustomizationForm()
        {
            layoutControl1.Dock = DockStyle.Fill;
            layoutControlGroup1 = layoutControl1.Root;
            layoutControl1.BeginUpdate();
            layoutControlGroup1.AddItem(tabbedControlGroup1);
            layoutControlGroup1.AddItem(splitterItem1);
            propertyGridItem = layoutControlGroup1.AddItem(string.Empty, customizationPropertyGrid1);
            tabbedControlGroup1.AddItem(layoutTreeViewGroup);
            tabbedControlGroup1.AddItem(hiddenItemsGroup);
            tabbedControlGroup1.AddItem(templateListGroup);
            searchControlForLayoutTreeViewItem = layoutTreeViewGroup.AddItem(string.Empty, searchControlForLayoutTreeView);
            layoutTreeViewItem = layoutTreeViewGroup.AddItem(string.Empty, layoutTreeView1);
            searchControlForHiddenItemsItem = hiddenItemsGroup.AddItem(string.Empty, searchControlForHiddenItems);
            hiddenItemsListItem = hiddenItemsGroup.AddItem(string.Empty, hiddenItemsList1);
            searchControlForTemplateListItem = templateListGroup.AddItem(string.Empty, searchControlForTemplateList);
            templatesListLCI = templateListGroup.AddItem(string.Empty, templateList);
            templateListGroup.AddItem(panelTemplateItemSplitterItem);
            panelTemplateItem = templateListGroup.AddItem(string.Empty, panelTemplate);
            tabbedControlGroup1.SelectedTabPage = layoutTreeViewGroup;
            layoutControl1.EndUpdate();
            Controls.Add(layoutControl1);
        }
    }
}
