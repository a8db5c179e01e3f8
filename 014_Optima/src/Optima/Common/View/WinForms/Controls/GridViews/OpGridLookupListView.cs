/*
 * Provides a grid view for lookup lists that can track the current row by key instead of by
 * focused row handle. When something subscribes to RowKeyRequested or RowKeyChanging, the grid is
 * an OpGridBase and its DataSource is an IGridDataAdapter, reads and moves of the current row go
 * through those events and the adapter's key lookups. In every other case the view falls back to
 * FocusedRowHandle. It also swaps in lookup-specific option objects, turns off popup menus and
 * layout persistence, and builds the lookup text filter as an OR of LIKE conditions over the
 * visible columns. RowKeyEventArgs carries the key in both directions: handlers write it on
 * request and read it on change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.GridSupport;
using RowKeyEvents;
using OpGridColumn = Optima.Common.View.WinForms.Controls.OpGridColumn;

namespace Optima.Common.View.WinForms.Controls.GridViews
{
    #region OpGridLookupListView
    public class OpGridLookupListView : OpGridViewBase
    {
        /// <summary>
        /// A handler is expected to store the current key in the args' Key; if none does, Key stays
        /// null and that null is passed to the adapter lookup.
        /// </summary>
        internal event EventHandler<RowKeyEventArgs> RowKeyRequested;
        /// <summary>
        /// Raised in place of moving focus, with the key found at the requested row index, so the
        /// subscriber decides how the current row changes.
        /// </summary>
        internal event EventHandler<RowKeyEventArgs> RowKeyChanging;

        /// <summary>
        /// Chains to the grid constructor with no grid, so the two constructors share one setup
        /// path.
        /// </summary>
        public OpGridLookupListView() : this(null) { }
        public OpGridLookupListView(DevExpress.XtraGrid.GridControl grid) : base(grid)
        {
            // These two assignments match the DefaultValue attributes on the properties below, so
            // the designer treats them as defaults and does not serialize them.
            this.ActiveFilterEnabled = false;
            this.FocusRectStyle = DrawFocusRectStyle.RowFocus;
        }

        public override object CurrentItem
        {
            // Key path: ask a handler for the current key, then have the adapter resolve it to a
            // row object. Without a handler, an OpGridBase grid or an IGridDataAdapter source, it
            // returns the row at FocusedRowHandle instead.
            get
            {
                if(this.RowKeyRequested != null &&  this.GridControl is OpGridBase)
                {
                    var ds = this.GridControl.DataSource as IGridDataAdapter;
                    if(ds != null)
                    {
                        var arg = new RowKeyEventArgs();
                        this.RowKeyRequested(this, arg);
                        return ds.GetRowByKey(arg.Key);
                    }
                }
                return this.GetRow(this.FocusedRowHandle);
            }
        }

        public override int CurrentRow
        {
            get
            {
                // Mirrors CurrentItem but resolves the key to a row index through
                // GetRowIndexByKey, so both properties agree on which row is current when keys are
                // in use.
                if (this.RowKeyRequested != null && this.GridControl is OpGridBase)
                {
                    var ds = this.GridControl.DataSource as IGridDataAdapter;
                    if (ds != null)
                    {
                        var arg = new RowKeyEventArgs();
                        this.RowKeyRequested(this, arg);
                        return ds.GetRowIndexByKey(arg.Key);
                    }
                }
                return this.FocusedRowHandle;
            }
        }

        public override bool SetCurrentRow(int rowHandle)
        {
            // While the data source is changing, nothing is moved, and the result only reports
            // whether the existing focused handle is valid.
            if (!this.IsDataSourceChanging)
            {
                if (this.RowKeyChanging != null && this.GridControl is OpGridBase)
                {
                    var ds = this.GridControl.DataSource as IGridDataAdapter;
                    if (ds != null)
                    {
                        // In the key path rowHandle is treated as an index into the adapter; focus
                        // is not changed here, and true is returned only when a key was found at
                        // that index.
                        var key = ds.GetRowKeyByIndex(rowHandle);
                        this.RowKeyChanging(this, new RowKeyEventArgs(key));
                        return key != null;
                    }
                }
                // Fallback when no key-based tracking is available: focus the handle directly and
                // report success by validity. For example, an out-of-range handle returns false.
                this.FocusedRowHandle = rowHandle;
            }
            return this.IsValidRowHandle(this.FocusedRowHandle);
        }

        [DefaultValue(false)]
        public override bool ActiveFilterEnabled { get => base.ActiveFilterEnabled; set => base.ActiveFilterEnabled = value; }

        /// <summary>
        /// Re-exposes the base property so its DefaultValue can be RowFocus, matching the
        /// constructor.
        /// </summary>
        [Category("Appearance"), XtraSerializableProperty(), Description("Gets or sets a value specifying how the focus rectangle is painted."), DefaultValue(DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus)]
        public DrawFocusRectStyle FocusRectStyle { get => base.FocusRectStyle; set => base.FocusRectStyle = value; }

        public override string GetLayoutSettings()
        {
            return string.Empty;
        }

        public override void SetLayoutSettings(string layout)
        {
        }

        /// <summary>
        /// Each Options property casts the base object with 'as'. The matching Create override
        /// below constructs that exact type, so the cast succeeds; any other object would read back
        /// as null.
        /// </summary>
        [Description("Provides access to the View's behavior options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsBehavior OptionsBehavior { get => base.OptionsBehavior as OpLookupListGridOptionsBehavior; }

        [Description("Provides access to the View's clipboard options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsClipboard OptionsClipboard { get => base.OptionsClipboard as OpLookupListGridOptionsClipboard; }

        [Description("Provides access to the View's customization options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsCustomization OptionsCustomization { get => base.OptionsCustomization as OpLookupListGridOptionsCustomization; }

        [Description("Provides access to the View's master-detail options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsDetail OptionsDetail { get => base.OptionsDetail as OpLookupListGridOptionsDetail; }

        [Description("Provides access to the View's edit form options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsEditForm OptionsEditForm { get => base.OptionsEditForm as OpLookupListGridOptionsEditForm; }

        [Description("Provides access to the View's filter options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsFilter OptionsFilter { get => base.OptionsFilter as OpLookupListGridOptionsFilter; }

        [Description("Provides access to the View's find options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsFind OptionsFind { get => base.OptionsFind as OpLookupListGridOptionsFind; }

        [Description("Provides access to the View's hint options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsHint OptionsHint { get => base.OptionsHint as OpLookupListGridOptionsHint; }

        /// <summary>
        /// Unlike the other option groups, image-load options carry no XtraSerializableProperty
        /// attribute, and scroll annotations below are marked Hidden for layout serialization.
        /// </summary>
        [Description("Provides access to the View's image load options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpLookupListGridOptionsImageLoad OptionsImageLoad { get => base.OptionsImageLoad as OpLookupListGridOptionsImageLoad; }

        [Description("Provides options which control how the current View's layout is stored to/restored from a data store (a stream, xml file or system registry)."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsLayout OptionsLayout { get => base.OptionsLayout as OpLookupListGridOptionsLayout; }

        [Description("Provides access to the View's menu options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsMenu OptionsMenu { get => base.OptionsMenu as OpLookupListGridOptionsMenu; }

        [Description("Provides access to the View's navigation options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsNavigation OptionsNavigation { get => base.OptionsNavigation as OpLookupListGridOptionsNavigation; }

        [Description("Provides access to the View's print options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsPrint OptionsPrint { get => base.OptionsPrint as OpLookupListGridOptionsPrint; }

        [Description("Provides access to the View's scroll annotations options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Hidden, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsScrollAnnotations OptionsScrollAnnotations { get => base.OptionsScrollAnnotations as OpLookupListGridOptionsScrollAnnotations; }

        [Description("Provides access to the View's selection options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign)]
        public OpLookupListGridOptionsSelection OptionsSelection { get => base.OptionsSelection as OpLookupListGridOptionsSelection; }

        [Description("Provides access to the View's view options."), DXCategory("Options"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.UseAssign), XtraSerializablePropertyId(4)]
        public OpLookupListGridOptionsView OptionsView { get => base.OptionsView as OpLookupListGridOptionsView; }

        /// <summary>
        /// Factory overrides called by the base view to build its option objects. Behavior, filter,
        /// scroll-annotation and selection options receive this view, while the rest are created
        /// without it.
        /// </summary>
        protected override ColumnViewOptionsBehavior CreateOptionsBehavior()
        {
            return new OpLookupListGridOptionsBehavior(this);
        }

        protected override DevExpress.XtraGrid.Views.Grid.GridOptionsClipboard CreateOptionsClipboard()
        {
            return new OpLookupListGridOptionsClipboard();
        }

        protected override DevExpress.XtraGrid.Views.Grid.GridOptionsCustomization CreateOptionsCustomization()
        {
            return new OpLookupListGridOptionsCustomization();
        }

        protected override DevExpress.XtraGrid.Views.Grid.GridOptionsDetail CreateOptionsDetail()
        {
            return new OpLookupListGridOptionsDetail();
        }

        protected override DevExpress.XtraGrid.Views.Grid.GridOptionsEditForm CreateOptionsEditForm()
        {
            return new OpLookupListGridOptionsEditForm();
        }

        protected override ColumnViewOptionsFilter CreateOptionsFilter() { return new OpLookupListGridOptionsFilter(this); }

        protected override ColumnViewOptionsFind CreateOptionsFind()
        {
            return new OpLookupListGridOptionsFind();
        }

        protected override DevExpress.XtraGrid.Views.Grid.GridOptionsHint CreateOptionsHint()
        {
            return new OpLookupListGridOptionsHint();
        }

        protected override DevExpress.XtraGrid.Views.Grid.GridViewOptionsImageLoad CreateOptionsImageLoad()
        {
            return new OpLookupListGridOptionsImageLoad();
        }

        protected override DevExpress.Utils.OptionsLayoutBase CreateOptionsLayout()
        {
            return new OpLookupListGridOptionsLayout();
        }

        protected override DevExpress.XtraGrid.Views.Grid.GridOptionsMenu CreateOptionsMenu()
        {
            return new OpLookupListGridOptionsMenu();
        }

        protected override DevExpress.XtraGrid.Views.Grid.GridOptionsNavigation CreateOptionsNavigation()
        {
            return new OpLookupListGridOptionsNavigation();
        }

        protected override ViewPrintOptionsBase CreateOptionsPrint()
        {
            return new OpLookupListGridOptionsPrint();
        }

        protected override DevExpress.XtraGrid.Views.Grid.GridOptionsScrollAnnotations CreateOptionsScrollAnnotations()
        {
            return new OpLookupListGridOptionsScrollAnnotations(this);
        }

        protected override DevExpress.XtraGrid.Views.Base.ColumnViewOptionsSelection CreateOptionsSelection()
        {
            return new OpLookupListGridOptionsSelection(this);
        }

        protected override DevExpress.XtraGrid.Views.Base.ColumnViewOptionsView CreateOptionsView()
        {
            return new OpLookupListGridOptionsView();
        }

        /// <summary>
        /// Identifies this view to the base class as a lookup view and gives it its own view name.
        /// </summary>
        protected override bool IsLookupView { get { return true; } }

        protected override string ViewName { get { return "OpGridLookupListView"; } }

        protected override bool AllowColumnVisibleOrderBehavior => false;

        /// <summary>
        /// Outside design mode no print appearance collection is created, so AppearancePrint can be
        /// null at runtime.
        /// </summary>
        protected override DevExpress.XtraGrid.Views.Base.BaseViewAppearanceCollection CreateAppearancesPrint()
        {
            if (!DesignModeCheck.DesignMode)
                return null;
            return base.CreateAppearancesPrint();
        }

        /// <summary>
        /// Because of the override above, AppearancePrint may be null here. A collection is built
        /// with the base factory and handed to ReflectionHelper.SetField for the BaseView field
        /// named appearancePrint before base.Assign copies from the other view.
        /// </summary>
        public override void Assign(DevExpress.XtraGrid.Views.Base.BaseView v, bool copyEvents)
        {
            if (this.AppearancePrint == null)
            {
                var apc = base.CreateAppearancesPrint();
                ReflectionHelper.SetField(typeof(DevExpress.XtraGrid.Views.Base.BaseView), this, "appearancePrint", apc);
            }
            base.Assign(v, copyEvents);
        }


        /// <summary>
        /// Denies the menu without calling the base, so no popup menu is shown for this view.
        /// </summary>
        protected override void RaisePopupMenuShowing(DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            e.Allow = false;
        }

        /// <summary>
        /// Any request for menu event args throws NotSupportedException, consistent with menus
        /// being disabled above.
        /// </summary>
        protected override MenuEventArgs CreateMenuEventArgs(DevExpress.Utils.Menu.DXPopupMenu menu)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds one LIKE condition per visible column that allows auto filter and joins them with
        /// OR. For example, with text "12-34", a "-" value separator and columns Code and Name, the
        /// result is Code LIKE '%1234%' OR Name LIKE '%1234%'.
        /// </summary>
        protected override string OnCreateLookupDisplayFilter(string text, string displayMember)
        {
            List<CriteriaOperator> crit = new List<CriteriaOperator>(this.VisibleColumns.Count);
            // Every visible column is cast to OpGridColumn by the foreach, so a visible column of
            // another type throws InvalidCastException.
            foreach (OpGridColumn col in this.VisibleColumns)
            {
                if (col.OptionsFilter.AllowAutoFilter)
                {
                    string textEx = text;
                    // Separators are stripped from the typed text so formatted input matches the
                    // unformatted stored value.
                    foreach (string s in col.ValueSeparators)
                    {
                        textEx = textEx.Replace(s, string.Empty);
                    }
                    string filterText = "%" + textEx + "%";
                    // Prefers the column's filter field name when it is non-empty and otherwise
                    // filters on the bound FieldName.
                    string fName = !string.IsNullOrEmpty(col.GetFilterFieldName()) ? col.GetFilterFieldName() : col.FieldName;
                    crit.Add(new BinaryOperator(fName, filterText, BinaryOperatorType.Like));
                }
            }
            // When no column qualifies, the array is empty. The null-conditional and ?? operators
            // then turn a null Or result into string.Empty, meaning no filter.
            return CriteriaOperator.Or(crit.ToArray())?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Left empty so that whatever the base does here is skipped for this view.
        /// </summary>
        protected override void ChangeColorAppearance()
        {
        }
    }
    #endregion
}

namespace RowKeyEvents
{
    /// <summary>
    /// A mutable key holder: the parameterless form starts with a null Key for RowKeyRequested
    /// handlers to fill in, and the keyed form carries the target key for RowKeyChanging.
    /// </summary>
    internal class RowKeyEventArgs : EventArgs
    {
        public RowKeyEventArgs() { this.key = null; }
        public RowKeyEventArgs(object key) { this.key = key; }

        public object Key { get => this.key; set => this.key = value; }

        private object key;
    }
}
