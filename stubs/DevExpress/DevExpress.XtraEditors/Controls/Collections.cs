// Stands in for the item collections of list editors (ComboBoxItemCollection, RadioGroupItemCollection, CheckedListBoxItemCollection,
// ImageComboBoxItemCollection, LookUpColumnInfoCollection, ListBoxItemCollection).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A list of items that reports changes (BeginUpdate/EndUpdate group them into one).</summary>
    public partial class ItemCollectionBase : CollectionBase
    {
        private int updateCount;
        private bool changed;

        public event CollectionChangeEventHandler CollectionChanged;

        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0 && changed) { changed = false; RaiseChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null)); } }
        protected void RaiseChanged(CollectionChangeEventArgs e)
        {
            if (updateCount > 0) { changed = true; return; }
            CollectionChanged?.Invoke(this, e);
        }
        protected override void OnInsertComplete(int index, object value) => RaiseChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
        protected override void OnRemoveComplete(int index, object value) => RaiseChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
        protected override void OnSetComplete(int index, object oldValue, object newValue) => RaiseChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, newValue));
        protected override void OnClearComplete() => RaiseChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
        public object[] ToArray() { var a = new object[Count]; InnerList.CopyTo(a); return a; }
    }

    public partial class ComboBoxItemCollection : ItemCollectionBase
    {
        public ComboBoxItemCollection() { }
        /// <summary>
        /// The properties argument is ignored in this stub, so the list keeps no link back to its
        /// editor and its changes reach others only through CollectionChanged; the library's
        /// collection keeps the RepositoryItemComboBox it is given as its owner.
        /// </summary>
        public ComboBoxItemCollection(DevExpress.XtraEditors.Repository.RepositoryItemComboBox properties) { }
        public object this[int index] { get => List[index]; set => List[index] = value; }
        public int Add(object item) => List.Add(item);
        // A null item is skipped: designer code adds resources.GetString("x.Properties.Items") results, null while the form's .resx is absent.
        public void AddRange(object[] items) { BeginUpdate(); try { foreach (var i in items) if (i != null) List.Add(i); } finally { EndUpdate(); } }
        public void AddRange(ICollection items) { BeginUpdate(); try { foreach (var i in items) List.Add(i); } finally { EndUpdate(); } }
        public void Insert(int index, object item) => List.Insert(index, item);
        public void Remove(object item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(object item) => List.Contains(item);
        public virtual int IndexOf(object item) => List.IndexOf(item);
        /// <summary>The text shown for an item.</summary>
        public virtual string GetItemDescription(object item) => item?.ToString() ?? string.Empty;
        public virtual void Assign(ComboBoxItemCollection source) { BeginUpdate(); try { Clear(); if (source != null) foreach (var i in source) List.Add(i); } finally { EndUpdate(); } }
    }

    public partial class ListBoxItemCollection : ComboBoxItemCollection { }

    public partial class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int index] => (ImageComboBoxItem)List[index];
        public int Add(ImageComboBoxItem item) => List.Add(item);
        public void AddRange(ImageComboBoxItem[] items) { BeginUpdate(); try { foreach (var i in items) List.Add(i); } finally { EndUpdate(); } }
        public ImageComboBoxItem GetItem(object value) { foreach (ImageComboBoxItem i in List) if (Equals(i.Value, value)) return i; return null; }
        public void AddEnum(Type enumType) { foreach (var v in Enum.GetValues(enumType)) Add(new ImageComboBoxItem(v.ToString(), v)); }
        public void AddEnum<T>() => AddEnum(typeof(T));
    }

    public partial class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public RadioGroupItem(object value, string description, bool enabled) : this(value, description) { Enabled = enabled; }
        public RadioGroupItem(object value, string description, bool enabled, object tag) : this(value, description, enabled) { Tag = tag; }
        public virtual object Value { get; set; }
        private string description;
        /// <summary>The item's text; a change shows in the radio group holding it.</summary>
        public virtual string Description { get => description; set { description = value; ItemChanged(); } }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        internal RadioGroupItemCollection Owner { get; set; }
        /// <summary>Tells the collection holding the item (and so the radio group) that the item changed.</summary>
        protected void ItemChanged() => Owner?.OnItemChanged(this);
        public virtual void Assign(RadioGroupItem source) { Value = source.Value; Description = source.Description; Enabled = source.Enabled; Tag = source.Tag; Visible = source.Visible; }
        public override string ToString() => Description ?? Value?.ToString() ?? string.Empty;
    }

    public partial class RadioGroupItemCollection : ItemCollectionBase
    {
        public RadioGroupItem this[int index] { get => (RadioGroupItem)List[index]; set => List[index] = value; }
        public int Add(RadioGroupItem item) => List.Add(item);
        public void AddRange(RadioGroupItem[] items) { BeginUpdate(); try { foreach (var i in items) List.Add(i); } finally { EndUpdate(); } }
        public void Insert(int index, RadioGroupItem item) => List.Insert(index, item);
        public void Remove(RadioGroupItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(RadioGroupItem item) => List.Contains(item);
        public int IndexOf(RadioGroupItem item) => List.IndexOf(item);
        public int GetItemIndexByValue(object value) { for (int i = 0; i < Count; i++) if (Equals(this[i].Value, value)) return i; return -1; }
        public RadioGroupItem GetItemByValue(object value) { int i = GetItemIndexByValue(value); return i < 0 ? null : this[i]; }
        internal void OnItemChanged(RadioGroupItem item) => RaiseChanged(new System.ComponentModel.CollectionChangeEventArgs(System.ComponentModel.CollectionChangeAction.Refresh, item));
        protected override void OnInsertComplete(int index, object value) { ((RadioGroupItem)value).Owner = this; base.OnInsertComplete(index, value); }
        public virtual void Assign(RadioGroupItemCollection source)
        {
            BeginUpdate();
            try { Clear(); if (source != null) foreach (RadioGroupItem i in source) { var c = new RadioGroupItem(); c.Assign(i); Add(c); } }
            finally { EndUpdate(); }
        }
    }

    public partial class CheckedListBoxItemCollection : ItemCollectionBase
    {
        public CheckedListBoxItem this[int index] => (CheckedListBoxItem)List[index];
        public CheckedListBoxItem this[object value] { get { foreach (CheckedListBoxItem i in List) if (Equals(i.Value, value)) return i; return null; } }
        public int Add(CheckedListBoxItem item) => List.Add(item);
        public int Add(object value) => List.Add(value as CheckedListBoxItem ?? new CheckedListBoxItem(value));
        public int Add(object value, bool isChecked) => List.Add(new CheckedListBoxItem(value, isChecked));
        public int Add(object value, string description) => List.Add(new CheckedListBoxItem(value, description));
        public int Add(object value, string description, CheckState state, bool enabled) => List.Add(new CheckedListBoxItem(value, description, state, enabled));
        public int Add(object value, CheckState state, bool enabled) => List.Add(new CheckedListBoxItem(value, state, enabled));
        public void AddRange(CheckedListBoxItem[] items) { BeginUpdate(); try { foreach (var i in items) List.Add(i); } finally { EndUpdate(); } }
        public void AddRange(object[] items) { BeginUpdate(); try { foreach (var i in items) Add(i); } finally { EndUpdate(); } }
        public void Insert(int index, CheckedListBoxItem item) => List.Insert(index, item);
        public void Remove(CheckedListBoxItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(CheckedListBoxItem item) => List.Contains(item);
        public int IndexOf(CheckedListBoxItem item) => List.IndexOf(item);
        /// <summary>
        /// This stub yields the checked CheckedListBoxItem objects themselves, in list order, while
        /// the library method returns a List&lt;object&gt; holding the Value of each checked item.
        /// </summary>
        public IEnumerable<CheckedListBoxItem> GetCheckedValues() { foreach (CheckedListBoxItem i in List) if (i.CheckState == System.Windows.Forms.CheckState.Checked) yield return i; }
        public virtual void Assign(CheckedListBoxItemCollection source)
        {
            BeginUpdate();
            try { Clear(); if (source != null) foreach (CheckedListBoxItem i in source) Add(new CheckedListBoxItem(i.Value, i.Description, i.CheckState, i.Enabled) { Tag = i.Tag }); }
            finally { EndUpdate(); }
        }
    }

    public partial class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName) { FieldName = fieldName; }
        public LookUpColumnInfo(string fieldName, string caption) : this(fieldName) { Caption = caption; }
        public LookUpColumnInfo(string fieldName, string caption, int width) : this(fieldName, caption) { Width = width; }
        public LookUpColumnInfo(string fieldName, int width) : this(fieldName) { Width = width; }
        public LookUpColumnInfo(string fieldName, int width, string caption) : this(fieldName, caption, width) { }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment)
            : this(fieldName, caption, width) { FormatType = formatType; FormatString = formatString; Visible = visible; Alignment = alignment; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 20;
        public bool Visible { get; set; } = true;
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public HorzAlignment Alignment { get; set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public override string ToString() => Caption ?? FieldName;
    }

    public partial class LookUpColumnInfoCollection : CollectionBase
    {
        public LookUpColumnInfo this[int index] => (LookUpColumnInfo)List[index];
        public LookUpColumnInfo this[string fieldName] { get { foreach (LookUpColumnInfo c in List) if (c.FieldName == fieldName) return c; return null; } }
        public int VisibleCount { get { int n = 0; foreach (LookUpColumnInfo c in List) if (c.Visible) n++; return n; } }
        public virtual LookUpColumnInfo CreateColumn() => new LookUpColumnInfo();
        public int Add(LookUpColumnInfo column) => List.Add(column);
        public void AddRange(LookUpColumnInfo[] columns) { foreach (var c in columns) Add(c); }
        public void Remove(LookUpColumnInfo column) { if (List.Contains(column)) List.Remove(column); }
        public int IndexOf(LookUpColumnInfo column) => List.IndexOf(column);
    }
}
