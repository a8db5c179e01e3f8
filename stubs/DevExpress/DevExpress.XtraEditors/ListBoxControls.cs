// Stands in for DevExpress.XtraEditors list boxes (ListBoxControl, CheckedListBoxControl, ImageListBoxControl): they host a
// System.Windows.Forms ListBox/CheckedListBox; items come from Items or a data source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Html;
using DevExpress.XtraEditors.Controls;
using ItemCheckEventArgs = DevExpress.XtraEditors.Controls.ItemCheckEventArgs;
using ItemCheckEventHandler = DevExpress.XtraEditors.Controls.ItemCheckEventHandler;

namespace DevExpress.XtraEditors
{
    public partial class CustomItemTemplateEventArgs : EventArgs
    {
        public CustomItemTemplateEventArgs(object item, int index, HtmlTemplate template) { Item = item; Index = index; HtmlTemplate = template; }
        public object Item { get; }
        public int Index { get; }
        public HtmlTemplate HtmlTemplate { get; }
        public HtmlTemplateCollection Templates { get; set; }
    }
    public delegate void CustomItemTemplateEventHandler(object sender, CustomItemTemplateEventArgs e);

    public partial class BaseListBoxControl : BaseStyleControl
    {
        private readonly ListBox list;
        private object dataSource;
        private string displayMember = string.Empty, valueMember = string.Empty;
        private bool syncing;

        public BaseListBoxControl()
        {
            list = CreateListBox();
            list.Dock = DockStyle.Fill;
            list.IntegralHeight = false;
            list.BorderStyle = System.Windows.Forms.BorderStyle.None;
            list.SelectedIndexChanged += (s, e) => { if (!syncing) RaiseSelectedIndexChanged(); };
            list.Click += (s, e) => OnClick(e);
            list.DoubleClick += (s, e) => OnDoubleClick(e);
            list.MouseDown += (s, e) => OnMouseDown(e);
            list.MouseUp += (s, e) => OnMouseUp(e);
            list.MouseMove += (s, e) => OnMouseMove(e);
            list.KeyDown += (s, e) => OnKeyDown(e);
            list.KeyPress += (s, e) => OnKeyPress(e);
            list.DrawMode = DrawMode.OwnerDrawFixed;
            list.DrawItem += OnListDrawItem;
            Controls.Add(list);
            HtmlTemplates = new HtmlTemplateCollection();
        }

        protected virtual ListBox CreateListBox() => new ListBox();
        protected ListBox InnerListBox => list;
        protected internal override Control[] GetInnerControls() => new Control[] { list };
        protected override Size DefaultSize => new Size(120, 95);

        public HtmlTemplateCollection HtmlTemplates { get; }
        /// <summary>
        /// HtmlImages is never read here, so templates show no images.
        /// </summary>
        public object HtmlImages { get; set; }
        public int ItemHeight { get => list.ItemHeight; set => list.ItemHeight = Math.Max(1, value); }
        public bool MultiColumn { get => list.MultiColumn; set => list.MultiColumn = value; }
        public int ColumnWidth { get => list.ColumnWidth; set => list.ColumnWidth = value; }
        public SelectionMode SelectionMode { get => list.SelectionMode; set => list.SelectionMode = value; }
        /// <summary>
        /// HotTrackItems is not read here, and items are never highlighted under the pointer,
        /// unlike DevExpress.
        /// </summary>
        public bool HotTrackItems { get; set; }
        /// <summary>
        /// WinForms ListBox only sorts ascending, so Descending also gives an ascending list here,
        /// whereas DevExpress sorts in reverse order.
        /// </summary>
        public SortOrder SortOrder { get => list.Sorted ? SortOrder.Ascending : SortOrder.None; set => list.Sorted = value != SortOrder.None; }
        public int ItemCount => list.Items.Count;
        public int TopIndex { get => list.TopIndex; set => list.TopIndex = value; }

        [AttributeProvider(typeof(IListSource))]
        public object DataSource { get => dataSource; set { dataSource = value; RefreshItems(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? string.Empty; RefreshItems(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? string.Empty; RefreshItems(); } }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public event ListBoxDrawItemEventHandler DrawItem;
        public event CustomItemTemplateEventHandler CustomItemTemplate;

        /// <summary>The items the list shows (the data source's rows, else Items).</summary>
        protected virtual IList GetSourceItems()
        {
            var ds = dataSource is IListSource ls ? ls.GetList() : dataSource;
            return ds as IList ?? (ds is IEnumerable e ? e.Cast<object>().ToList() : null);
        }
        protected virtual IList GetOwnItems() => new object[0];

        protected internal void RefreshItems()
        {
            syncing = true;
            try
            {
                var selected = SelectedValue;
                list.BeginUpdate();
                list.Items.Clear();
                foreach (var item in GetSourceItems() ?? GetOwnItems()) list.Items.Add(item);
                list.EndUpdate();
                OnItemsRefreshed();
                if (selected != null) SelectedValue = selected;
            }
            finally { syncing = false; }
        }

        protected virtual void OnItemsRefreshed() { }
        public object GetItem(int index) => index >= 0 && index < list.Items.Count ? list.Items[index] : null;
        public virtual string GetItemText(int index) => ItemText(GetItem(index));
        public object GetItemValue(int index) => ItemValue(GetItem(index));
        protected virtual string ItemText(object item)
        {
            if (item == null) return string.Empty;
            if (!string.IsNullOrEmpty(displayMember)) return Convert.ToString(DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase.GetMemberValue(item, displayMember));
            return item.ToString();
        }
        protected virtual object ItemValue(object item) =>
            item != null && !string.IsNullOrEmpty(valueMember) ? DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase.GetMemberValue(item, valueMember) : item;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex { get => list.SelectedIndex; set { if (value < list.Items.Count) list.SelectedIndex = value; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem { get => list.SelectedItem; set => list.SelectedItem = value; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            get => ItemValue(list.SelectedItem);
            set
            {
                for (int i = 0; i < list.Items.Count; i++) if (Equals(ItemValue(list.Items[i]), value)) { list.SelectedIndex = i; return; }
                list.SelectedIndex = -1;
            }
        }
        public ListBox.SelectedIndexCollection SelectedIndices => list.SelectedIndices;
        public ListBox.SelectedObjectCollection SelectedItems => list.SelectedItems;
        public void SetSelected(int index, bool value) => list.SetSelected(index, value);
        public void UnSelectAll() => list.ClearSelected();
        public void SelectAll() { for (int i = 0; i < list.Items.Count; i++) list.SetSelected(i, true); }
        public int IndexFromPoint(Point p) => list.IndexFromPoint(p);
        public Rectangle GetItemRectangle(int index) => list.GetItemRectangle(index);
        public int FindString(string s) => list.FindString(s);
        public void BeginUpdate() => list.BeginUpdate();
        public void EndUpdate() => list.EndUpdate();

        /// <summary>The selection moved: SelectedIndexChanged and SelectedValueChanged handlers run.</summary>
        protected virtual void RaiseSelectedIndexChanged()
        {
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            SelectedValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnListDrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= list.Items.Count) return;
            var item = list.Items[e.Index];
            var appearance = new AppearanceObject();
            appearance.Assign(Appearance);
            var args = new ListBoxDrawItemEventArgs(e.Graphics, appearance, e.Bounds, item, e.Index, e.State);
            DrawItem?.Invoke(this, args);
            if (args.Handled) return;
            e.DrawBackground();
            var text = ItemText(item);
            if (CustomItemTemplate != null || HtmlTemplates.Count > 0)
            {
                var template = new HtmlTemplate();
                if (HtmlTemplates.Count > 0) template.Assign(HtmlTemplates[0]);
                CustomItemTemplate?.Invoke(this, new CustomItemTemplateEventArgs(item, e.Index, template) { Templates = HtmlTemplates });
                // The template is not rendered here. Its text nodes are trimmed and joined by
                // single spaces into one line drawn like plain item text, and styles and images
                // are lost.
                if (!template.IsEmpty) text = string.Join(" ", DxHtmlRootElement.Parse(template.Template).Descendants().Where(d => d.TagName == "#text").Select(d => d.Text.Trim()).Where(t => t.Length > 0));
            }
            TextRenderer.DrawText(e.Graphics, text, e.Font, e.Bounds, (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : (appearance.Options.UseForeColor ? appearance.ForeColor : e.ForeColor), TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (list.CanFocus) list.Focus(); }
        public override bool Focused => base.Focused || list.Focused;
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); list.Font = Font; }
        protected override void OnBackColorChanged(EventArgs e) { base.OnBackColorChanged(e); if (BackColor.A == 255) list.BackColor = BackColor; }
    }

    public partial class ListBoxControl : BaseListBoxControl
    {
        public ListBoxControl()
        {
            Items = new ListBoxItemCollection();
            Items.CollectionChanged += (s, e) => RefreshItems();
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ListBoxItemCollection Items { get; }
        protected override IList GetOwnItems() => Items?.ToArray() ?? new object[0];
    }

    public partial class ImageListBoxControl : ListBoxControl
    {
        /// <summary>
        /// ImageList is never read here, so no item images are drawn, unlike the DevExpress
        /// ImageListBoxControl.
        /// </summary>
        public object ImageList { get; set; }
    }

    public partial class BaseCheckedListBoxControl : BaseListBoxControl
    {
        public BaseCheckedListBoxControl()
        {
            Items = new CheckedListBoxItemCollection();
            Items.CollectionChanged += (s, e) => RefreshItems();
            CheckedBox.ItemCheck += (s, e) =>
            {
                if (e.Index < 0 || e.Index >= CheckedBox.Items.Count) return;
                var item = CheckedBox.Items[e.Index] as CheckedListBoxItem;
                if (item != null && !item.Enabled) { e.NewValue = e.CurrentValue; return; }
                if (item != null) item.CheckState = e.NewValue;
                OnChangeCheck(e.Index);
                ItemCheck?.Invoke(this, new ItemCheckEventArgs(e.Index, e.NewValue));
            };
        }
        protected override ListBox CreateListBox() => new CheckedListBox { CheckOnClick = true };
        private CheckedListBox CheckedBox => (CheckedListBox)InnerListBox;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CheckedListBoxItemCollection Items { get; }
        public bool CheckOnClick { get => CheckedBox.CheckOnClick; set => CheckedBox.CheckOnClick = value; }
        public CheckStyles CheckStyle { get; set; }
        /// <summary>
        /// CheckMember is not read here, so check states come only from
        /// CheckedListBoxItem.CheckState and are never bound to a data-source field as in
        /// DevExpress.
        /// </summary>
        public string CheckMember { get; set; }
        public event ItemCheckEventHandler ItemCheck;

        protected override IList GetOwnItems() => Items?.ToArray() ?? new object[0];
        protected override string ItemText(object item) => item is CheckedListBoxItem c ? c.ToString() : base.ItemText(item);
        protected override object ItemValue(object item) => item is CheckedListBoxItem c ? c.Value : base.ItemValue(item);
        protected virtual void OnChangeCheck(int index) { }

        public void SetItemChecked(int index, bool value) => SetItemCheckState(index, value ? CheckState.Checked : CheckState.Unchecked);
        public void SetItemCheckState(int index, CheckState state) { if (index >= 0 && index < CheckedBox.Items.Count) CheckedBox.SetItemCheckState(index, state); }
        public bool GetItemChecked(int index) => index >= 0 && index < CheckedBox.Items.Count && CheckedBox.GetItemChecked(index);
        public CheckState GetItemCheckState(int index) => index >= 0 && index < CheckedBox.Items.Count ? CheckedBox.GetItemCheckState(index) : CheckState.Unchecked;
        public IList<object> CheckedItems => CheckedBox.CheckedItems.Cast<object>().ToList();
        public IList<int> CheckedIndices => CheckedBox.CheckedIndices.Cast<int>().ToList();
        public void CheckAll() { for (int i = 0; i < CheckedBox.Items.Count; i++) SetItemChecked(i, true); }
        public void UnCheckAll() { for (int i = 0; i < CheckedBox.Items.Count; i++) SetItemChecked(i, false); }

        protected override void OnItemsRefreshed() => RefreshItemsChecks();
        protected internal void RefreshItemsChecks()
        {
            for (int i = 0; i < CheckedBox.Items.Count; i++)
                if (CheckedBox.Items[i] is CheckedListBoxItem c) CheckedBox.SetItemCheckState(i, c.CheckState);
        }
    }

    public partial class CheckedListBoxControl : BaseCheckedListBoxControl { }

    /// <summary>What a printed cell shows (the printing of in-place editors).</summary>
    public partial class PrintCellHelperInfo
    {
        public PrintCellHelperInfo(Color lineColor, object printingSystem, object editValue, AppearanceObject appearance, string displayText, Rectangle rectangle, object graph,
            HorzAlignment defaultAlignment, bool printHorzLines, bool printVertLines, string formatString)
        {
            LineColor = lineColor; PS = printingSystem; EditValue = editValue; Appearance = appearance; DisplayText = displayText; Rectangle = rectangle; Graph = graph;
            DefaultAlignment = defaultAlignment; PrintHorzLines = printHorzLines; PrintVertLines = printVertLines; FormatString = formatString;
        }
        public Color LineColor { get; }
        public object PS { get; }
        public object EditValue { get; }
        public AppearanceObject Appearance { get; }
        public string DisplayText { get; }
        public Rectangle Rectangle { get; }
        public object Graph { get; }
        public HorzAlignment DefaultAlignment { get; }
        public bool PrintHorzLines { get; }
        public bool PrintVertLines { get; }
        public string FormatString { get; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public interface IAutoHeightControl
    {
        bool SupportsAutoHeight { get; }
        event EventHandler HeightChanged;
        int CalcHeight(DevExpress.Utils.Drawing.GraphicsCache cache, int width);
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public partial class TimeEditMaskProperties : MaskProperties
    {
        public TimeEditMaskProperties() { MaskType = MaskType.DateTime; EditMask = "T"; }
        public TimeEditMaskProperties(MaskProperties properties) : base(properties) { }
        /// <summary>
        /// The item argument is ignored, and the mask is the same DateTime "T" mask the
        /// parameterless constructor sets.
        /// </summary>
        public TimeEditMaskProperties(DevExpress.XtraEditors.Repository.RepositoryItem item) : this() { }
    }
}
