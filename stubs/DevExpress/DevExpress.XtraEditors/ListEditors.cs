// Stands in for the DevExpress list editors (ComboBoxEdit, MRUEdit, ImageComboBoxEdit, LookUpEditBase, LookUpEdit, CheckedComboBoxEdit,
// FontEdit): a text box with a drop-down list popup.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using ItemCheckEventArgs = DevExpress.XtraEditors.Controls.ItemCheckEventArgs;
using ItemCheckEventHandler = DevExpress.XtraEditors.Controls.ItemCheckEventHandler;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox : RepositoryItemPopupBaseAutoSearchEdit
    {
        private static readonly object selectedIndexChanged = new object(), selectedValueChanged = new object(), dropDownCustomDrawItem = new object();

        public RepositoryItemComboBox()
        {
            Items = CreateItemCollection();
            Items.CollectionChanged += (s, e) => OnItems_CollectionChanged(s, e);
        }

        public override string EditorTypeName => "ComboBoxEdit";
        [Browsable(false)] public new ComboBoxEdit OwnerEdit => base.OwnerEdit as ComboBoxEdit;
        protected virtual ComboBoxItemCollection CreateItemCollection() => new ComboBoxItemCollection(this);
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ComboBoxItemCollection Items { get; }
        [DefaultValue(7)] public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        /// <summary>
        /// Sorted is only stored in this stub and nothing here reorders Items, unlike DevExpress,
        /// where a sorted combo box keeps its items in alphabetical order.
        /// </summary>
        public virtual bool Sorted { get; set; }
        /// <summary>
        /// CaseSensitiveSearch is only stored in this stub, and ComboBoxEdit.ParseTextToValue
        /// always matches text case-sensitively, unlike DevExpress, where this flag being false
        /// makes the search ignore case.
        /// </summary>
        public bool CaseSensitiveSearch { get; set; }
        public bool HotTrackItems { get; set; } = true;
        public bool UseCtrlScroll { get; set; }
        public bool AutoComplete { get; set; } = true;
        public HighlightStyle HighlightedItemStyle { get; set; }
        public bool CycleOnDblClick { get; set; } = true;

        public event EventHandler SelectedIndexChanged { add => Events.AddHandler(selectedIndexChanged, value); remove => Events.RemoveHandler(selectedIndexChanged, value); }
        public event EventHandler SelectedValueChanged { add => Events.AddHandler(selectedValueChanged, value); remove => Events.RemoveHandler(selectedValueChanged, value); }
        public event ListBoxDrawItemEventHandler DrawItem { add => Events.AddHandler(dropDownCustomDrawItem, value); remove => Events.RemoveHandler(dropDownCustomDrawItem, value); }
        protected internal virtual void RaiseSelectedIndexChanged(EventArgs e) => (Events[selectedIndexChanged] as EventHandler)?.Invoke(EventSender, e);
        protected internal virtual void RaiseSelectedValueChanged(EventArgs e) => (Events[selectedValueChanged] as EventHandler)?.Invoke(EventSender, e);
        protected internal virtual void RaiseDropDownCustomDrawItem(ListBoxDrawItemEventArgs e) => (Events[dropDownCustomDrawItem] as ListBoxDrawItemEventHandler)?.Invoke(EventSender, e);

        protected virtual void OnItemsChanged() => OnPropertiesChanged();
        protected virtual void OnItems_CollectionChanged(object sender, CollectionChangeEventArgs e) => OnItemsChanged();
        protected virtual void OnItems() => OnItemsChanged();

        /// <summary>The text of an item in the list.</summary>
        protected internal virtual string GetItemDisplayText(object item) => item == null ? string.Empty : Items.GetItemDescription(item);

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemComboBox source)) return;
            // Only these settings and Items are copied, so HotTrackItems, DropDownItemHeight,
            // HighlightedItemStyle and CycleOnDblClick keep the target's values, unlike
            // DevExpress, whose Assign copies these settings too.
            DropDownRows = source.DropDownRows; Sorted = source.Sorted; CaseSensitiveSearch = source.CaseSensitiveSearch; UseCtrlScroll = source.UseCtrlScroll; AutoComplete = source.AutoComplete;
            Items.Assign(source.Items);
        }
    }


    public partial class RepositoryItemMRUEdit : RepositoryItemComboBox
    {
        private static readonly object addingMRUItem = new object(), removingMRUItem = new object();
        public override string EditorTypeName => "MRUEdit";
        public virtual int MaxItemCount { get; set; } = 10;
        public bool AllowRemoveMRUItems { get; set; } = true;
        public event AddingMRUItemEventHandler AddingMRUItem { add => Events.AddHandler(addingMRUItem, value); remove => Events.RemoveHandler(addingMRUItem, value); }
        protected internal virtual void RaiseAddingMRUItem(AddingMRUItemEventArgs e) => (Events[addingMRUItem] as AddingMRUItemEventHandler)?.Invoke(EventSender, e);
    }

    public partial class AddingMRUItemEventArgs : CancelEventArgs
    {
        public AddingMRUItemEventArgs(object item) { Item = item; }
        public object Item { get; set; }
    }
    public delegate void AddingMRUItemEventHandler(object sender, AddingMRUItemEventArgs e);

    public partial class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public override string EditorTypeName => "ImageComboBoxEdit";
        protected override ComboBoxItemCollection CreateItemCollection() => new ImageComboBoxItemCollection();
        public new ImageComboBoxItemCollection Items => (ImageComboBoxItemCollection)base.Items;
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }

        protected internal override string GetItemDisplayText(object item) => item is ImageComboBoxItem i ? i.Description ?? i.Value?.ToString() : base.GetItemDisplayText(item);

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var item = Items.GetItem(editValue);
            if (item == null) return base.GetDisplayText(format, editValue);
            var e = new CustomDisplayTextEventArgs(editValue, item.Description ?? string.Empty);
            RaiseCustomDisplayText(e);
            return e.DisplayText;
        }
    }

    /// <summary>Settings of editors that show a value looked up in a data source (ValueMember -> DisplayMember).</summary>
    public partial class RepositoryItemLookUpEditBase : RepositoryItemPopupBaseAutoSearchEdit
    {
        private static readonly object processNewValue = new object(), getNotInListValue = new object();
        private object dataSource;
        private string valueMember = string.Empty, displayMember = string.Empty;

        public override string EditorTypeName => "LookUpEditBase";
        [Browsable(false)] public new LookUpEditBase OwnerEdit => base.OwnerEdit as LookUpEditBase;

        [AttributeProvider(typeof(IListSource))]
        public virtual object DataSource { get => dataSource; set { if (dataSource == value) return; dataSource = value; OnDataSourceChanged(); } }
        [DefaultValue("")] public virtual string ValueMember { get => valueMember; set { valueMember = value ?? string.Empty; OnDataSourceChanged(); } }
        [DefaultValue("")] public virtual string DisplayMember { get => displayMember; set { displayMember = value ?? string.Empty; OnDataSourceChanged(); } }
        public virtual string KeyMember { get; set; } = string.Empty;
        public int PopupWidth { get; set; }
        [DefaultValue(false)] public bool AcceptEditorTextAsNewValue { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public int DropDownRows { get; set; } = 7;

        public event ProcessNewValueEventHandler ProcessNewValue { add => Events.AddHandler(processNewValue, value); remove => Events.RemoveHandler(processNewValue, value); }
        protected internal virtual void RaiseProcessNewValue(ProcessNewValueEventArgs e) => (Events[processNewValue] as ProcessNewValueEventHandler)?.Invoke(EventSender, e);

        protected virtual void OnDataSourceChanged() { ActivateDataSource(); OnPropertiesChanged(); }
        protected virtual void ActivateDataSource() { }

        /// <summary>The rows of the data source as a list (DataTable/DataView, IListSource, IList, IEnumerable).</summary>
        protected internal IList GetRows()
        {
            var ds = dataSource;
            if (ds is IListSource ls) ds = ls.GetList();
            if (ds is IList list) return list;
            if (ds is IEnumerable e) return e.Cast<object>().ToList();
            return new object[0];
        }

        protected internal static object GetMemberValue(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return row;
            if (row is DataRowView drv) return drv.Row.Table.Columns.Contains(member) ? drv[member] : null;
            if (row is DataRow dr) return dr.Table.Columns.Contains(member) ? dr[member] : null;
            var p = TypeDescriptor.GetProperties(row)[member];
            return p?.GetValue(row);
        }

        public virtual object GetDataSourceRowByKeyValue(object keyValue)
        {
            foreach (var row in GetRows())
            {
                var v = GetMemberValue(row, ValueMember);
                if (Equals(v, keyValue) || v != null && keyValue != null && v.ToString() == keyValue.ToString() && v.GetType() != keyValue.GetType() && IsNumeric(v) && IsNumeric(keyValue)) return row;
            }
            return null;
        }
        private static bool IsNumeric(object o) => o is int || o is long || o is short || o is decimal || o is double || o is float || o is byte;
        public virtual object GetDisplayValueByKeyValue(object keyValue)
        {
            var row = GetDataSourceRowByKeyValue(keyValue);
            return row == null ? null : GetMemberValue(row, DisplayMember);
        }
        public virtual object GetKeyValueByDisplayText(string displayText)
        {
            foreach (var row in GetRows())
                if (Convert.ToString(GetMemberValue(row, DisplayMember)) == displayText) return GetMemberValue(row, ValueMember);
            return null;
        }
        public virtual string GetDisplayTextByKeyValue(object keyValue)
        {
            var v = GetDisplayValueByKeyValue(keyValue);
            return v == null ? (IsNullValue(keyValue) ? NullText : keyValue.ToString()) : Convert.ToString(v);
        }
        public virtual object GetDataSourceValue(string fieldName, int rowIndex)
        {
            var rows = GetRows();
            return rowIndex >= 0 && rowIndex < rows.Count ? GetMemberValue(rows[rowIndex], fieldName) : null;
        }
        public virtual object GetDataSourceRowByDisplayValue(object displayValue)
        {
            foreach (var row in GetRows()) if (Equals(GetMemberValue(row, DisplayMember), displayValue)) return row;
            return null;
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (IsNullValue(editValue)) return base.GetDisplayText(format, editValue);
            if (dataSource == null || string.IsNullOrEmpty(ValueMember)) return base.GetDisplayText(format, editValue);
            var display = GetDisplayValueByKeyValue(editValue);
            var text = display == null ? editValue.ToString() : (format ?? DisplayFormat).GetDisplayText(display);
            var e = new CustomDisplayTextEventArgs(editValue, text);
            RaiseCustomDisplayText(e);
            return e.DisplayText;
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemLookUpEditBase source)) return;
            // The fields are set directly, so neither ActivateDataSource nor OnPropertiesChanged
            // runs on the copy. AcceptEditorTextAsNewValue and BestFitMode are not copied, unlike
            // DevExpress, whose Assign carries them over.
            dataSource = source.dataSource; valueMember = source.valueMember; displayMember = source.displayMember; KeyMember = source.KeyMember; PopupWidth = source.PopupWidth;
            DropDownRows = source.DropDownRows;
        }
    }

    public partial class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public RepositoryItemLookUpEdit() { Columns = CreateColumns(); }
        public override string EditorTypeName => "LookUpEdit";
        protected virtual LookUpColumnInfoCollection CreateColumns() => new LookUpColumnInfoCollection();
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LookUpColumnInfoCollection Columns { get; }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public int AutoSearchColumnIndex { get; set; }
        public bool HighlightedItemStyle { get; set; }
        public void PopulateColumns()
        {
            Columns.Clear();
            var rows = GetRows();
            if (rows.Count == 0) return;
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(rows[0])) Columns.Add(new LookUpColumnInfo(p.Name, p.DisplayName));
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemLookUpEdit source)) return;
            Columns.Clear();
            foreach (LookUpColumnInfo c in source.Columns) Columns.Add(c);
            ShowHeader = source.ShowHeader; ShowFooter = source.ShowFooter;
        }
    }

    public partial class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        private static readonly object itemCheck = new object();
        public RepositoryItemCheckedComboBoxEdit() { Items = new CheckedListBoxItemCollection(); }
        public override string EditorTypeName => "CheckedComboBoxEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CheckedListBoxItemCollection Items { get; }
        public char SeparatorChar { get; set; } = ',';
        public bool SelectAllItemVisible { get; set; } = true;
        public string SelectAllItemCaption { get; set; } = "(Select All)";
        public int DropDownRows { get; set; } = 7;
        /// <summary>
        /// DataSource, ValueMember and DisplayMember are only stored in this stub, and Items is
        /// never filled from them, unlike DevExpress, which builds the check list from the bound
        /// data source.
        /// </summary>
        public object DataSource { get; set; }
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
        public Type EditValueType { get; set; }
        public bool AllowMultiSelect { get; set; }
        public event ItemCheckEventHandler ItemCheck { add => Events.AddHandler(itemCheck, value); remove => Events.RemoveHandler(itemCheck, value); }
        protected internal virtual void RaiseItemCheck(ItemCheckEventArgs e) => (Events[itemCheck] as ItemCheckEventHandler)?.Invoke(EventSender, e);

        /// <summary>The values of the checked items joined by the separator.</summary>
        public string GetCheckedItems() => string.Join(SeparatorChar + " ", Items.GetCheckedValues().Select(i => Convert.ToString(i.Value)));
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (IsNullValue(editValue)) return base.GetDisplayText(format, editValue);
            var values = Convert.ToString(editValue).Split(SeparatorChar).Select(v => v.Trim()).ToList();
            var texts = new List<string>();
            foreach (CheckedListBoxItem i in Items) if (values.Contains(Convert.ToString(i.Value))) texts.Add(i.ToString());
            var text = texts.Count > 0 ? string.Join(SeparatorChar + " ", texts) : Convert.ToString(editValue);
            var e = new CustomDisplayTextEventArgs(editValue, text);
            RaiseCustomDisplayText(e);
            return e.DisplayText;
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (!(item is RepositoryItemCheckedComboBoxEdit source)) return;
            Items.Assign(source.Items); SeparatorChar = source.SeparatorChar; SelectAllItemVisible = source.SelectAllItemVisible; DropDownRows = source.DropDownRows;
        }
    }

    public partial class RepositoryItemFontEdit : RepositoryItemComboBox
    {
        public RepositoryItemFontEdit()
        {
            try { foreach (var f in FontFamily.Families) Items.Add(f.Name); } catch (Exception) { }
        }
        public override string EditorTypeName => "FontEdit";
        public bool ShowOnlyRegularStyles { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A text box with a drop-down list of Properties.Items; the chosen item becomes the value.</summary>
    public partial class ComboBoxEdit : PopupBaseAutoSearchEdit
    {
        private int selectedIndex = -1;

        public override string EditorTypeName => "ComboBoxEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemComboBox Properties => base.Properties as RepositoryItemComboBox;

        public event EventHandler SelectedIndexChanged { add => Properties.SelectedIndexChanged += value; remove => Properties.SelectedIndexChanged -= value; }
        public event EventHandler SelectedValueChanged { add => Properties.SelectedValueChanged += value; remove => Properties.SelectedValueChanged -= value; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (value < -1 || value >= Properties.Items.Count) value = -1;
                EditValue = value < 0 ? null : Properties.Items[value];
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object SelectedItem { get => selectedIndex < 0 ? null : Properties.Items[selectedIndex]; set => EditValue = value; }

        protected override void OnEditValueChanged()
        {
            int prev = selectedIndex;
            selectedIndex = Properties.Items.IndexOf(EditValue);
            if (selectedIndex < 0 && EditValue != null)
                for (int i = 0; i < Properties.Items.Count; i++) if (Properties.GetItemDisplayText(Properties.Items[i]) == Convert.ToString(EditValue) && !(Properties.Items[i] is string)) { selectedIndex = i; break; }
            base.OnEditValueChanged();
            if (prev != selectedIndex) UpdatePopupEditValueIndex(prev);
        }

        /// <summary>The selected index moved: SelectedIndexChanged handlers run.</summary>
        protected virtual void UpdatePopupEditValueIndex(int prevIndex)
        {
            Properties.RaiseSelectedIndexChanged(EventArgs.Empty);
            Properties.RaiseSelectedValueChanged(EventArgs.Empty);
        }

        protected override PopupBaseForm CreatePopupForm()
        {
            var form = new PopupListBoxForm(this);
            if (Properties.DropDownItemHeight > 0) form.ListBox.ItemHeight = Properties.DropDownItemHeight;
            return form;
        }

        protected override void DoShowPopup()
        {
            base.DoShowPopup();
            if (PopupForm is PopupListBoxForm lf)
            {
                lf.ListBox.BeginUpdate();
                lf.ListBox.Items.Clear();
                foreach (var item in Properties.Items) lf.ListBox.Items.Add(new ListItem(item, Properties.GetItemDisplayText(item)));
                lf.ListBox.SelectedIndex = selectedIndex;
                lf.ListBox.EndUpdate();
                var rows = Math.Max(1, Math.Min(Properties.DropDownRows, Math.Max(1, Properties.Items.Count)));
                lf.Height = rows * lf.ListBox.ItemHeight + lf.Padding.Vertical + 4;
            }
        }

        private sealed class ListItem
        {
            public ListItem(object value, string text) { Value = value; Text = text; }
            public object Value { get; }
            public string Text { get; }
            public override string ToString() => Text;
        }

        protected override void UpdateEditValueOnClose(PopupCloseMode closeMode, bool acceptValue, object newValue, object oldValue)
        {
            if (acceptValue && PopupForm is PopupListBoxForm lf && lf.ListBox.SelectedItem is ListItem li) newValue = li.Value;
            base.UpdateEditValueOnClose(closeMode, acceptValue, newValue, oldValue);
        }

        /// <summary>Up/Down move through the items when the popup is closed.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!IsPopupOpen && !e.Alt && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !Properties.ReadOnly && Properties.Items.Count > 0)
            {
                base.OnEditorKeyDown(e);
                if (!e.Handled)
                {
                    int index = GetNewScrollIndex(e.KeyCode == Keys.Down ? 1 : -1);
                    if (index != selectedIndex) { SelectedIndex = index; IsModified = true; }
                    e.Handled = true; e.SuppressKeyPress = true;
                }
                return;
            }
            base.OnKeyDown(e);
        }

        protected virtual int GetNewScrollIndex(int delta) => Math.Max(0, Math.Min(Properties.Items.Count - 1, selectedIndex + delta));

        protected override object ParseTextToValue(string text)
        {
            for (int i = 0; i < Properties.Items.Count; i++)
                if (string.Equals(Properties.GetItemDisplayText(Properties.Items[i]), text, StringComparison.CurrentCulture)) return Properties.Items[i];
            return base.ParseTextToValue(text);
        }
        protected override bool AllowSpin => false;
    }

    public partial class MRUEdit : ComboBoxEdit
    {
        public override string EditorTypeName => "MRUEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemMRUEdit Properties => base.Properties as RepositoryItemMRUEdit;

        /// <summary>A validated text goes to the top of the item list.</summary>
        public override bool DoValidate(PopupCloseMode closeMode)
        {
            var ok = base.DoValidate(closeMode);
            if (ok) AddItem(EditValue);
            return ok;
        }
        protected void AddItem(object item)
        {
            if (item == null || item is string s && s.Length == 0) return;
            var e = new AddingMRUItemEventArgs(item);
            Properties.RaiseAddingMRUItem(e);
            if (e.Cancel) return;
            Properties.Items.Remove(e.Item);
            Properties.Items.Insert(0, e.Item);
            while (Properties.Items.Count > Properties.MaxItemCount && Properties.Items.Count > 0) Properties.Items.RemoveAt(Properties.Items.Count - 1);
        }
        protected override object ParseTextToValue(string text) => text;
    }

    public partial class ImageComboBoxEdit : ComboBoxEdit
    {
        public override string EditorTypeName => "ImageComboBoxEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemImageComboBox Properties => base.Properties as RepositoryItemImageComboBox;
        public override object SelectedItem { get => SelectedIndex < 0 ? null : Properties.Items[SelectedIndex]; set => EditValue = value is ImageComboBoxItem i ? i.Value : value; }
        public override int SelectedIndex
        {
            get { var item = Properties.Items.GetItem(EditValue); return item == null ? -1 : Properties.Items.IndexOf(item); }
            set => EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
        }
        protected override void UpdateEditValueOnClose(PopupCloseMode closeMode, bool acceptValue, object newValue, object oldValue)
        {
            if (acceptValue && PopupForm is PopupListBoxForm lf && lf.ListBox.SelectedIndex >= 0)
            {
                EditValue = Properties.Items[lf.ListBox.SelectedIndex].Value;
                IsModified = true;
                return;
            }
            base.UpdateEditValueOnClose(closeMode, acceptValue, newValue, oldValue);
        }
        protected override int GetNewScrollIndex(int delta) => Math.Max(0, Math.Min(Properties.Items.Count - 1, SelectedIndex + delta));
        protected override object ParseTextToValue(string text)
        {
            foreach (ImageComboBoxItem i in Properties.Items) if (i.Description == text) return i.Value;
            return null;
        }
    }

    public partial class FontEdit : ComboBoxEdit
    {
        public override string EditorTypeName => "FontEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemFontEdit Properties => base.Properties as RepositoryItemFontEdit;
        protected override object ParseTextToValue(string text) => text;
    }

    /// <summary>Base of editors whose value is a key looked up in a data source.</summary>
    public partial class LookUpEditBase : PopupBaseAutoSearchEdit
    {
        public override string EditorTypeName => "LookUpEditBase";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEditBase Properties => base.Properties as RepositoryItemLookUpEditBase;

        public event ProcessNewValueEventHandler ProcessNewValue { add => Properties.ProcessNewValue += value; remove => Properties.ProcessNewValue -= value; }

        [Browsable(false)] public object ItemIndexRow => Properties.GetDataSourceRowByKeyValue(EditValue);
        public object GetSelectedDataRow() => Properties.GetDataSourceRowByKeyValue(EditValue);
        public object GetColumnValue(string fieldName) => RepositoryItemLookUpEditBase.GetMemberValue(GetSelectedDataRow(), fieldName);

        protected override object ParseTextToValue(string text)
        {
            if (text.Length == 0) return null;
            return Properties.GetKeyValueByDisplayText(text) ?? EditValue;
        }
        /// <summary>True when the text is empty or shows a row of the list (or the current value).</summary>
        public override bool IsDisplayTextValid
        {
            get
            {
                var text = MaskBox.Text;
                return text.Length == 0 || Properties.GetKeyValueByDisplayText(text) != null || text == Properties.GetDisplayText(Properties.DisplayFormat, EditValue);
            }
        }

        /// <summary>On validation a text no row shows goes to the ProcessNewValue handlers.</summary>
        protected override void ParseEditorValue()
        {
            var text = MaskBox.Text;
            if (text.Length > 0 && Properties.GetKeyValueByDisplayText(text) == null && text != Properties.GetDisplayText(Properties.DisplayFormat, EditValue))
            {
                var e = new ProcessNewValueEventArgs(text);
                Properties.RaiseProcessNewValue(e);
                if (e.Handled) { EditValue = Properties.GetKeyValueByDisplayText(Convert.ToString(e.DisplayValue)) ?? e.DisplayValue; return; }
            }
            base.ParseEditorValue();
        }

        protected override PopupBaseForm CreatePopupForm() => new PopupLookUpEditForm(this);

        protected override void UpdateEditValueOnClose(PopupCloseMode closeMode, bool acceptValue, object newValue, object oldValue)
        {
            if (acceptValue && PopupForm is PopupLookUpEditForm lf) newValue = lf.ResultValue;
            base.UpdateEditValueOnClose(closeMode, acceptValue, newValue, oldValue);
        }
        protected override bool AllowSpin => false;
    }

    public partial class LookUpEdit : LookUpEditBase
    {
        public override string EditorTypeName => "LookUpEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEdit Properties => base.Properties as RepositoryItemLookUpEdit;
        public int ItemIndex
        {
            get { var row = GetSelectedDataRow(); return row == null ? -1 : Properties.GetRows().IndexOf(row); }
            set { var rows = Properties.GetRows(); EditValue = value >= 0 && value < rows.Count ? RepositoryItemLookUpEditBase.GetMemberValue(rows[value], Properties.ValueMember) : null; }
        }
    }

    /// <summary>A text box with a drop-down list of check boxes; the value is the checked items' values joined by the separator.</summary>
    public partial class CheckedComboBoxEdit : PopupBaseEdit
    {
        public override string EditorTypeName => "CheckedComboBoxEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCheckedComboBoxEdit Properties => base.Properties as RepositoryItemCheckedComboBoxEdit;
        public event ItemCheckEventHandler ItemCheck { add => Properties.ItemCheck += value; remove => Properties.ItemCheck -= value; }

        protected override PopupBaseForm CreatePopupForm() => new CheckedPopupContainerForm(this);

        public void SetEditValue(object value) => EditValue = value;
        public void CheckAll() { foreach (CheckedListBoxItem i in Properties.Items) i.CheckState = CheckState.Checked; RefreshEditValue(); }
        public void UnCheckAll() { foreach (CheckedListBoxItem i in Properties.Items) i.CheckState = CheckState.Unchecked; RefreshEditValue(); }
        public void RefreshEditValue() => EditValue = Properties.GetCheckedItems();

        protected override void OnEditValueChanged()
        {
            var values = Convert.ToString(EditValue).Split(Properties.SeparatorChar).Select(v => v.Trim()).Where(v => v.Length > 0).ToList();
            foreach (CheckedListBoxItem i in Properties.Items) i.CheckState = values.Contains(Convert.ToString(i.Value)) ? CheckState.Checked : CheckState.Unchecked;
            base.OnEditValueChanged();
        }

        protected override object ParseTextToValue(string text) => EditValue;
        protected override bool IsTextEditorReadOnly => true;
    }
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The popup of a look-up editor: the data source's rows in a list (display member shown).</summary>
    public partial class PopupLookUpEditForm : PopupBaseSizeableForm
    {
        /// <summary>
        /// The popup is one plain list of display-member texts. Columns, ShowHeader, ShowFooter and
        /// ShowLines from RepositoryItemLookUpEdit are never read here, unlike DevExpress, whose
        /// LookUpEdit popup shows the Columns as a grid with a header and a footer.
        /// </summary>
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, IntegralHeight = false };
        private readonly List<object> rows = new List<object>();

        public PopupLookUpEditForm(LookUpEditBase ownerEdit) : base(ownerEdit)
        {
            Controls.Add(list);
            list.MouseClick += (s, e) => { if (list.IndexFromPoint(e.Location) >= 0) OwnerEdit.ClosePopup(); };
        }
        public new LookUpEditBase OwnerEdit => (LookUpEditBase)base.OwnerEdit;
        public new RepositoryItemLookUpEditBase Properties => OwnerEdit.Properties;
        public override bool AllowAccept => list.SelectedIndex >= 0;

        public override void ShowPopupForm()
        {
            rows.Clear();
            list.Items.Clear();
            var p = Properties;
            int selected = -1;
            foreach (var row in p.GetRows())
            {
                rows.Add(row);
                list.Items.Add(Convert.ToString(RepositoryItemLookUpEditBase.GetMemberValue(row, p.DisplayMember)));
                if (Equals(RepositoryItemLookUpEditBase.GetMemberValue(row, p.ValueMember), OwnerEdit.EditValue)) selected = rows.Count - 1;
            }
            list.SelectedIndex = selected;
            if (p.PopupWidth > 0) Width = p.PopupWidth;
            // The height counts list rows only. For example, 3 rows with DropDownRows 7 gives 3
            // item heights plus the vertical padding plus 4, with no room for a header or footer,
            // unlike DevExpress, which also sizes the popup for those parts when they are shown.
            Height = Math.Min(p.DropDownRows, Math.Max(1, rows.Count)) * list.ItemHeight + Padding.Vertical + 4;
            base.ShowPopupForm();
        }

        public override object ResultValue =>
            list.SelectedIndex >= 0 ? RepositoryItemLookUpEditBase.GetMemberValue(rows[list.SelectedIndex], Properties.ValueMember) : OwnerEdit.EditValue;
    }
}
