// Stands in for DevExpress.XtraGrid.Views.BandedGrid: grid views whose columns sit in bands (shown as a flat row of the bands' visible columns).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridView : GridView
    {
        private GridBandCollection bands;
        public BandedGridView() { }
        public BandedGridView(GridControl ownerGrid) : base(ownerGrid) { }
        protected override string ViewName => "BandedGridView";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public GridBandCollection Bands => bands ?? (bands = CreateBands());
        protected virtual GridBandCollection CreateBands() => CreateBandCollection();
        protected virtual GridBandCollection CreateBandCollection() => new GridBandCollection(this, null);
        public new BandedGridColumnCollection Columns => (BandedGridColumnCollection)base.Columns;
        protected override GridColumnCollection CreateColumnCollection() => new BandedGridColumnCollection(this);
        public new BandedGridOptionsBehavior OptionsBehavior => base.OptionsBehavior as BandedGridOptionsBehavior;
        public new BandedGridOptionsView OptionsView => base.OptionsView as BandedGridOptionsView;
        public new BandedGridOptionsCustomization OptionsCustomization => base.OptionsCustomization as BandedGridOptionsCustomization;
        public new BandedGridOptionsHint OptionsHint => base.OptionsHint as BandedGridOptionsHint;
        public new BandedGridOptionsPrint OptionsPrint => base.OptionsPrint as BandedGridOptionsPrint;
        protected override ColumnViewOptionsBehavior CreateOptionsBehavior() => new BandedGridOptionsBehavior(this);
        protected override ColumnViewOptionsView CreateOptionsView() => new BandedGridOptionsView();
        protected override GridOptionsCustomization CreateOptionsCustomization() => new BandedGridOptionsCustomization();
        protected override GridOptionsHint CreateOptionsHint() => new BandedGridOptionsHint();
        protected override ViewPrintOptionsBase CreateOptionsPrint() => new BandedGridOptionsPrint();
        [DefaultValue(-1)] public int BandPanelRowHeight { get; set; } = -1;
        [DefaultValue(0)] public int MinBandPanelRowCount { get; set; }
        internal void OnBandChanged() => LayoutChanged();
        /// <summary>The view's state (the grid view's states and the band states).</summary>
        [Browsable(false)] public new BandedGridState State => (BandedGridState)StateInt;
    }

    public enum BandedGridState
    {
        Normal, Editing, Sizing, ColumnDown, ColumnDragging, ColumnSizing, RowSizing, Selection, Scrolling, IncrementalSearch, CellSelection, ColumnFilterDown,
        ColumnButtonDown, RowDetailSizing, FilterCloseButtonPressed, ColumnFilterEditing, GroupPanelButtonDown, BandDown, BandDragging, BandSizing
    }

    public class AdvBandedGridView : BandedGridView
    {
        public AdvBandedGridView() { }
        public AdvBandedGridView(GridControl ownerGrid) : base(ownerGrid) { }
        protected override string ViewName => "AdvBandedGridView";
        protected override ColumnViewOptionsView CreateOptionsView() => new AdvBandedGridOptionsView();
        protected override ColumnViewOptionsSelection CreateOptionsSelection() => new AdvBandedGridOptionsSelection();
        protected override GridOptionsNavigation CreateOptionsNavigation() => new AdvBandedGridOptionsNavigation();
        protected override GridOptionsClipboard CreateOptionsClipboard() => new AdvBandedGridOptionsClipboard();
    }

    /// <summary>A band: a caption over a group of columns, possibly with child bands.</summary>
    [DesignTimeVisible(false), ToolboxItem(false)]
    public class GridBand : Component
    {
        private bool visible = true;
        private string caption = string.Empty, name = string.Empty;
        private GridBandCollection children;
        private GridBandColumnCollection columns;
        private int width = 75;

        public GridBand() { AppearanceHeader = new AppearanceObjectEx(); }
        [Browsable(false)] public GridBandCollection Collection { get; internal set; }
        [Browsable(false)] public BandedGridView View => Collection?.View ?? Collection?.OwnerBand?.View;
        [Browsable(false)] public GridBand ParentBand => Collection?.OwnerBand;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public GridBandCollection Children => children ?? (children = CreateBandCollection());
        protected virtual GridBandCollection CreateBandCollection() => new GridBandCollection(null, this);
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public GridBandColumnCollection Columns => columns ?? (columns = new GridBandColumnCollection(this));
        [DefaultValue("")] public string Name { get => Site?.Name ?? name; set => name = value ?? string.Empty; }
        [Localizable(true), DefaultValue("")] public string Caption { get => caption; set { caption = value ?? string.Empty; View?.OnBandChanged(); } }
        [DefaultValue(true)] public virtual bool Visible { get => visible; set { if (visible == value) return; visible = value; View?.OnBandChanged(); } }
        /// <summary>
        /// The setter ignores its value, so assigning VisibleIndex never moves the band, unlike
        /// DevExpress, where it changes the band's place among the visible bands. The getter counts
        /// only the visible bands of the same collection: with bands A (hidden), B and C, C gives
        /// 1.
        /// </summary>
        [DefaultValue(-1)] public int VisibleIndex { get => Collection != null && visible ? Collection.Cast<GridBand>().Where(b => b.Visible).ToList().IndexOf(this) : -1; set { } }
        /// <summary>
        /// Setting Width only stores the value, without the OnBandChanged call that Caption and
        /// Visible make, so the view is not laid out again, unlike DevExpress.
        /// </summary>
        [DefaultValue(75)] public int Width { get => width; set => width = value; }
        [DefaultValue(0)] public int MinWidth { get; set; }
        [DefaultValue(null)] public object Tag { get; set; }
        [DefaultValue(FixedStyle.None)] public FixedStyle Fixed { get; set; }
        [DefaultValue(-1)] public int RowCount { get; set; } = 1;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public OptionsBand OptionsBand { get; } = new OptionsBand();
        [Browsable(false)] public int Index => Collection?.IndexOf(this) ?? -1;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public AppearanceObjectEx AppearanceHeader { get; }
        [Browsable(false)] public bool HasChildren => children != null && children.Count > 0;
        /// <summary>Visible, and so are all its parent bands.</summary>
        [Browsable(false)] public bool ReallyVisible => visible && (ParentBand == null || ParentBand.ReallyVisible);
        public override string ToString() => string.IsNullOrEmpty(caption) ? Name : caption;
    }

    public class OptionsBand : DevExpress.Utils.Controls.BaseOptions
    {
        [DefaultValue(true)] public virtual bool AllowMove { get; set; } = true;
        [DefaultValue(true)] public virtual bool AllowSize { get; set; } = true;
        [DefaultValue(true)] public virtual bool AllowHotTrack { get; set; } = true;
        [DefaultValue(true)] public virtual bool AllowPress { get; set; } = true;
        [DefaultValue(true)] public virtual bool ShowInCustomizationForm { get; set; } = true;
        [DefaultValue(true)] public virtual bool ShowCaption { get; set; } = true;
        [DefaultValue(false)] public virtual bool FixedWidth { get; set; }
    }

    /// <summary>The bands of a view or the child bands of a band.</summary>
    public class GridBandCollection : CollectionBase, IEnumerable<GridBand>
    {
        public GridBandCollection(BandedGridView view, GridBand ownerBand) { View = view; OwnerBand = ownerBand; }
        public BandedGridView View { get; }
        public GridBand OwnerBand { get; }
        public GridBand this[int index] => (GridBand)List[index];
        public GridBand this[string name] => InnerList.Cast<GridBand>().FirstOrDefault(b => b.Name == name);
        public virtual GridBand CreateBand() => new GridBand();
        public GridBand AddBand(string caption) { var b = CreateBand(); b.Caption = caption; Add(b); return b; }
        public GridBand Add() => Add(CreateBand());
        public GridBand Add(GridBand band) { if (!List.Contains(band)) List.Add(band); return band; }
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
        public void Insert(int index, GridBand band) => List.Insert(index, band);
        public void Remove(GridBand band) { if (List.Contains(band)) List.Remove(band); }
        public bool Contains(GridBand band) => List.Contains(band);
        public int IndexOf(GridBand band) => List.IndexOf(band);
        public int VisibleBandCount => InnerList.Cast<GridBand>().Count(b => b.Visible);
        protected override void OnInsertComplete(int index, object value) { ((GridBand)value).Collection = this; (View ?? OwnerBand?.View)?.OnBandChanged(); }
        protected override void OnRemoveComplete(int index, object value) { ((GridBand)value).Collection = null; (View ?? OwnerBand?.View)?.OnBandChanged(); }
        IEnumerator<GridBand> IEnumerable<GridBand>.GetEnumerator() => InnerList.Cast<GridBand>().GetEnumerator();
    }

    /// <summary>A band's columns (each column also belongs to the view's column collection).</summary>
    public class GridBandColumnCollection : IEnumerable<BandedGridColumn>
    {
        private readonly GridBand band;
        private readonly List<BandedGridColumn> list = new List<BandedGridColumn>();
        public GridBandColumnCollection(GridBand band) { this.band = band; }
        public int Count => list.Count;
        public int VisibleColumnCount => list.Count(c => c.Visible);
        public BandedGridColumn this[int index] => list[index];
        public void Add(BandedGridColumn column) { column.OwnerBand = band; }
        public void AddRange(BandedGridColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Remove(BandedGridColumn column) { if (column.OwnerBand == band) column.OwnerBand = null; }
        public bool Contains(BandedGridColumn column) => list.Contains(column);
        public int IndexOf(BandedGridColumn column) => list.IndexOf(column);
        internal void AddCore(BandedGridColumn column) { if (!list.Contains(column)) list.Add(column); }
        internal void RemoveCore(BandedGridColumn column) => list.Remove(column);
        public IEnumerator<BandedGridColumn> GetEnumerator() => list.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BandedGridColumn : GridColumn
    {
        private GridBand ownerBand;
        [DefaultValue(null)]
        public GridBand OwnerBand
        {
            get => ownerBand;
            set
            {
                if (ownerBand == value) return;
                ownerBand?.Columns.RemoveCore(this);
                ownerBand = value;
                ownerBand?.Columns.AddCore(this);
                if (value?.View != null && !value.View.Columns.Contains(this)) value.View.Columns.Add(this);
                Changed();
            }
        }
        /// <summary>
        /// RowIndex, ColVIndex, RowCount and AutoFillDown are only stored here and place nothing,
        /// since the bands' columns are shown as one flat row, unlike DevExpress, where an
        /// AdvBandedGridView arranges columns in rows by them.
        /// </summary>
        [DefaultValue(0)] public int RowIndex { get; set; }
        [DefaultValue(-1)] public int ColVIndex { get; set; } = -1;
        [DefaultValue(1)] public int RowCount { get; set; } = 1;
        [DefaultValue(false)] public bool AutoFillDown { get; set; }
        [Browsable(false)] public new BandedGridView View => base.View as BandedGridView;
    }

    public class BandedGridColumnCollection : GridColumnCollection
    {
        public BandedGridColumnCollection(ColumnView view) : base(view) { }
        public new BandedGridColumn this[int index] => (BandedGridColumn)base[index];
        public new BandedGridColumn this[string fieldName] => base[fieldName] as BandedGridColumn;
        protected override GridColumn CreateColumn() => new BandedGridColumn();
        public new BandedGridColumn Add() => (BandedGridColumn)base.Add();
        public new BandedGridColumn AddField(string fieldName) => (BandedGridColumn)base.AddField(fieldName);
        public new BandedGridColumn ColumnByFieldName(string fieldName) => base.ColumnByFieldName(fieldName) as BandedGridColumn;
    }
}
