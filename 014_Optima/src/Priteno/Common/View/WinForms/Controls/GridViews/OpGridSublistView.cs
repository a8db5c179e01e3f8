/*
 * Turns a DevExpress grid view into an in-place row editor for a sublist. StartCurrentRowEditing
 * opens an editing session on the focused row: CellEditing handlers decide which columns can be
 * edited, the owning grid control is locked, and the first editor is opened. During a session,
 * values are checked by RaiseValidatingEditor and RaiseValidateCell. Rejected values are parked in
 * a per-column dictionary, and GetRowCellValue returns them in place of the stored data. Row
 * acceptance can be refused by the lock flag, by DisableAcceptRow or by the owning sublist grid.
 * UpdateCurrentRow, CancelUpdateCurrentRow and EndCurrentRowEditing close the session through
 * ClearCurrentRowEditingInfo, and the view also builds the sublist context-menu items on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Optima.Common.Extensions;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Helpers;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.Presenters.ListEventArgs;
using HiddenColumns;
using ItemMenus;
using Grid.Models;
using MenuItemHelpers;
using HideException = DevExpress.Utils.HideException;
using CellValueChangedEventArgs = DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs;
using OpSublistGridOptionsBehavior = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsBehavior;
using OpSublistGridOptionsEditForm = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsEditForm;
using OpSublistGridOptionsHint = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsHint;
using OpSublistGridOptionsLayout = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsLayout;
using OpSublistGridOptionsPrint = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsPrint;
using OpSublistGridOptionsSelection = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsSelection;
using OpSublistGridOptionsView = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsView;
using OpSublistGridOptionsImageLoad = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsImageLoad;
using OpSublistGridOptionsCustomization = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsCustomization;
using OpSublistGridOptionsFind = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsFind;
using OpSublistGridOptionsScrollAnnotations = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsScrollAnnotations;
using OpSublistGridOptionsClipboard = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsClipboard;
using OpSublistGridOptionsNavigation = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsNavigation;
using OpSublistGridOptionsFilter = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsFilter;
using OpSublistGridOptionsMenu = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsMenu;
using OpSublistGridOptionsDetail = Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist.OpSublistGridOptionsDetail;
using DevExpress.XtraGrid.Views.Grid.Handler;

// Moved from Priteno.Common.View.WinForms.Controls.GridViews: its callers name it under Optima.Common.View.WinForms.Controls.GridViews.
using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.GridViews;
using AttributeValueGridColumnHelper = Optima.Common.View.WinForms.Controls.Helpers.AttributeValueGridColumnHelper;
using OpGridBase = Optima.Common.View.WinForms.Controls.Infrastructure.OpGridBase;
using ViewTypeVisibilityItem = Optima.Common.View.WinForms.Settings.Additional.ViewTypeVisibilityItem;
namespace Optima.Common.View.WinForms.Controls.GridViews
{
  /// <summary>
  /// The OpGridSublistView view.
  /// </summary>
  public class OpGridSublistView : OpGridViewBase, IEditInPlaceViewer, IColumnHider, IEditableDataViewer, IItemMenuProvider, IListItemManipulationDataViewer
  {

    #region Fields

    /// <summary>
    /// Keys for the CellEditing and CustomSublistMenuItems handlers in the inherited Events list.
    /// Because they are static, every instance uses the same key objects, but each instance keeps
    /// its own handler list.
    /// </summary>
    private static readonly object cellEditing              = new object();
    private static readonly object customSublistMenuItems   = new object();

    /// <summary>
    /// These menu items are built on first request by the Get...MenuItem methods and then reused
    /// for every popup. AddRowMenuItems resets their captions and enabled state each time it builds
    /// the menu.
    /// </summary>
    private DXMenuItem addNewItemMenuItem       = null;
    private DXMenuItem addSerialMenuItem        = null;
    private DXMenuItem editItemMenuItem         = null;
    private DXMenuItem deleteSelectedItemsMenuItem = null;

    /// <summary>
    /// Set true by StartCurrentRowEditing and false by ClearCurrentRowEditingInfo. Outside a
    /// session, RaiseShowingEditor opens editors only for check-box and immediate-edit columns.
    /// </summary>
    bool allowShowEditor            = false;

    /// <summary>
    /// Nesting depth of ShowEditor calls. A nonzero value means an editor is being opened, and
    /// RaiseValidateRow then skips moving focus to a column that has an error.
    /// </summary>
    int showingEditor               = 0;

    /// <summary>
    /// Set when full-column validation or an invalid-row exception finds an error. While it is
    /// true, AddNewItem does not add a row and ValidateCurrentItem returns false.
    /// </summary>
    bool invalidRow                 = false;

    /// <summary>
    /// True while a row editing session is open. While it holds, AddingEnabled, EditingEnabled,
    /// DeletingEnabled and CloningEnabled all report false.
    /// </summary>
    bool currentRowEditing          = false;

    /// <summary>
    /// Set at the end of a StartCurrentRowEditing that found editable columns. UpdateCurrentRow and
    /// CancelUpdateCurrentRow raise ItemSaved or ItemCancelled only while it is true, and then
    /// clear it.
    /// </summary>
    bool editing                    = false;

    /// <summary>
    /// True only while CancelUpdateCurrentRow runs, so an UpdateCurrentRow reached during the base
    /// cancel does not raise ItemSaved.
    /// </summary>
    bool cancelling                 = false;

    /// <summary>
    /// When true, ShowEditor works even under the lock flag, and RaiseShowingEditor opens an editor
    /// for an editing row without asking CellEditing handlers. SetState also reopens the editor
    /// after one state change, and StartCurrentRowEditing keeps the focused column.
    /// </summary>
    bool keepEditor                 = false;

    /// <summary>
    /// Lock set from outside through IEditableDataViewer.IsLockedCurrentRowEditning. While it is
    /// set, UpdateCurrentRow returns false, a valid row is still refused and ShowEditor is blocked
    /// unless KeepEditor is on. Leaving the view or cancelling also leaves the session open.
    /// </summary>
    bool lockCurrentRowEditning     = false;

    /// <summary>
    /// Columns whose editing was allowed by CellEditing handlers when the session started.
    /// IsColumnEditable and the read-only cell style depend on membership, and the list is emptied
    /// when the session ends.
    /// </summary>
    List<GridColumn> editableColumns         = new List<GridColumn> ();

    /// <summary>
    /// Set by RaiseAddSerial when serial adding is enabled, and cleared together with the rest of
    /// the session state.
    /// </summary>
    bool startedSerialOperation     = false;

    /// <summary>
    /// Set when IEditableDataViewer.Refresh asks for an editor refresh while no editor is open. The
    /// next RaiseShownEditor in an open session then refreshes and revalidates the editor once and
    /// clears the flag.
    /// </summary>
    bool showEditorCallRequired     = false;

    /// <summary>
    /// Start column used by StartCurrentRowEditing in ChoosenColumn mode.
    /// </summary>
    GridColumn _focusedColumnOnStartEditing = null;

    /// <summary>
    /// One-shot veto on accepting a row. RaiseValidateRow turns a valid row invalid while it is
    /// set, and RaiseInvalidRowException clears it after reporting the error.
    /// </summary>
    bool _DisableAcceptRow          = false;

    /// <summary>
    /// Raised around editor value changes and cell writes on check-box columns so that
    /// SetFocusedRowModified skips marking the row as modified.
    /// </summary>
    bool forceModifiedProperty      = false;

    /// <summary>
    /// Values rejected by validation, keyed by column. During a session GetRowCellValue returns
    /// these for the focused row instead of the stored values, so the cell keeps showing what was
    /// entered.
    /// </summary>
    Dictionary<GridColumn, object> dictInvalidValues = new Dictionary<GridColumn, object> ();

    /// <summary>
    /// Column being written by SetRowCellValueCore. When it is set, RaiseInvalidValueException
    /// attributes the error to this column instead of the focused column.
    /// </summary>
    GridColumn forceModifiedColumn  = null;

    /// <summary>
    /// Holds the original AllowEditCheckboxColumn value while DisableCheckBoxColumnInEip has
    /// switched editing off. Null means nothing is saved, and that check also stops a second
    /// session start from overwriting the original with the already-disabled value.
    /// </summary>
    bool? dictAllowEditCheckboxColumn = null;

    /// <summary>
    /// Handles attribute-value columns: it supplies their unbound data and per-cell repository
    /// items, and reports cells that hold binary values, which never get an editor.
    /// </summary>
    private readonly AttributeValueGridColumnHelper attributeValueHelper;

    #endregion

    #region Constructors

    /// <summary>
    /// Delegates to the grid constructor with no grid attached.
    /// </summary>
    public OpGridSublistView()
      : this((GridControl)null) {
    }

    public OpGridSublistView(GridControl grid)
      : base(grid) {
      // The helper receives this view, so it is created after the base constructor has run.
      this.attributeValueHelper = new AttributeValueGridColumnHelper(this);
    }

    #endregion

    #region Events

    /// <summary>
    /// Raised once per column with AllowEdit when a session starts (CheckCanEditCell), and again
    /// before an editor opens (ShowingEditor). Setting Cancel leaves the column out of the editable
    /// list or blocks the editor.
    /// </summary>
    public event EventHandler<SublistCellEditingEventArgs> CellEditing 
    {
      add            { Events.AddHandler(cellEditing, value); }
      remove         { Events.RemoveHandler(cellEditing, value); }
    }

    /// <summary>
    /// Raised from AddRowMenuItems with the sublist items built so far. Handlers can add, remove or
    /// change items before they are placed ahead of the base row items.
    /// </summary>
    public event EventHandler<CustomSublistMenuItemsEventArgs> CustomSublistMenuItems 
    {
      add            { Events.AddHandler(customSublistMenuItems, value); }
      remove         { Events.RemoveHandler(customSublistMenuItems, value); }
    }

    #endregion

    #region IEditInPlaceViewer

    /// <summary>
    /// Gets a value indicating whether the user is editing inf the current edit mode
    /// </summary>
    bool IEditInPlaceViewer.IsEditing {
      // The viewer's editing state is the session flag, not whether a cell editor happens to be
      // open.
      get { return this.IsCurrentRowEditing; }
    }

    /// <summary>
    /// Gets a value indicating whether the user is editing a new item in the current InPlace mode.
    /// </summary>
    bool IEditInPlaceViewer.IsNewItemEditing {
      // A new item counts as being edited only while a session is open on the new-item row.
      get { return this.IsCurrentRowEditing && this.IsNewItemRow (this.FocusedRowHandle); }
    }

    /// <summary>
    /// An open session is first posted and committed. If validation marked the row invalid, or the
    /// update fails, no row is added and the current session stays open. Otherwise a new row is
    /// added and a session is started on it.
    /// </summary>
    void IEditInPlaceViewer.AddNewItem () {
      this.Focus ();
      if (this.IsCurrentRowEditing) {
        this.PostEditor ();
        if (this.IsInvalidRow)
          return;
        if (!this.UpdateCurrentRow ())
          return;
      }
      this.AddNewRow ();
      this.StartCurrentRowEditing ();
    }

    /// <summary>
    /// Starts a session only when none is open, so a repeated call does not rebuild the
    /// editable-column list or move the start column.
    /// </summary>
    void IEditInPlaceViewer.EditCurrentItem () {
      this.Focus ();
      if (!this.IsCurrentRowEditing)
        this.StartCurrentRowEditing ();
    }

    /// <summary>
    /// Returns true when no session is open. Otherwise it returns the result of leaving the row,
    /// which is false while row validation refuses it.
    /// </summary>
    bool IEditInPlaceViewer.EndEdit () {
      if (this.IsCurrentRowEditing) {
        return this.EndCurrentRowEditing ();
      }
      return true;
    }

    /// <summary>
    /// With no open editor, every editable column is checked. With an editor, ValidateEditor checks
    /// the editor and then the other editable columns. Both paths update invalidRow during a
    /// session, and the result is false whenever that flag ends up set.
    /// </summary>
    bool IEditInPlaceViewer.ValidateCurrentItem () {
      bool result = this.ActiveEditor == null ? 
        this.ValidateAllColumns () : this.ValidateEditor ();
      return result && this.IsInvalidRow == false;
    }

    /// <summary>
    /// Exposes the lock flag that ShowEditor, UpdateCurrentRow, CancelUpdateCurrentRow, the
    /// validation overrides and OnLeave consult.
    /// </summary>
    bool IEditableDataViewer.IsLockedCurrentRowEditning {
      get {
        return this.lockCurrentRowEditning;
      }
      set {
        this.lockCurrentRowEditning = value;
      }
    }

    /// <summary>
    /// Cancels only when a session is open. CancelUpdateCurrentRow raises ItemCancelled and clears
    /// the session state unless the lock flag is set.
    /// </summary>
    void IEditInPlaceViewer.CancelEdit () {
      if (this.IsCurrentRowEditing)
        CancelUpdateCurrentRow ();
    }

    #endregion

    #region IEditableDataViewer

    /// <summary>
    /// KeepEditor is raised around starting the session and refreshing the editor. This lets
    /// ShowEditor work under the lock flag and keeps the focused column instead of choosing one by
    /// ColumnChooseModeOnStartEditing. It is lowered again afterwards.
    /// </summary>
    void IEditableDataViewer.StartEditing () {
      this.KeepEditor = true;
      this.StartCurrentRowEditing ();
      this.RefreshEditor (true);
      this.KeepEditor = false;
    }

    /// <summary>
    /// Set by Refresh and MakeDirty and cleared when the session ends. While it is set,
    /// RaiseInvalidRowException reports the row error and marks the row invalid instead of using
    /// NoAction.
    /// </summary>
    private bool keepInvalidValues = false;

    /// <summary>
    /// The item argument must be a row handle and the column a GridColumn, as the casts require.
    /// After the row is redrawn, a parked value for the column is dropped once the cell's value no
    /// longer equals it. With refreshEditor, an open editor is reloaded, its text selected and
    /// revalidated. Otherwise the refresh is deferred to the next RaiseShownEditor.
    /// </summary>
    void IEditableDataViewer.Refresh (object item, IListColumn column, bool refreshEditor) {
      base.RefreshRow ((int)item);
      this.keepInvalidValues = true;
      GridColumn gridColumn = (GridColumn)column;
      if (this.HasInvalidValue (gridColumn)) {
        object value = this.GetRowCellValue ((int)item, gridColumn, (OperationCompleted)null);
        if (!Object.Equals (value, this.GetInvalidValue (gridColumn)))
          this.ClearInvalidValue (gridColumn);
      }
      if (refreshEditor) {
        if (this.ActiveEditor != null) {
          this.RefreshEditor (true);
          this.ActiveEditor.Select ();
          this.ActiveEditor.SelectAll ();
          this.ValidateEditor ();
        } else {
          showEditorCallRequired = true;
        }
      }
    }

    /// <summary>
    /// A positive direction moves forward; zero or negative moves backward.
    /// </summary>
    void IEditableDataViewer.MoveFocusedColumn (int direction) {
      this.DoMoveEditableColumn (direction);
    }

    #endregion

    #region IColumnHider

    /// <summary>
    /// Reuses the column with this field name, or adds an invisible one that the customization form
    /// does not list. SortOrder.None turns sorting off and clears the sort. Ascending or Descending
    /// allows sorting and applies that order.
    /// </summary>
    void IColumnHider.AddHiddenColumn (string fieldName, SortOrder sortOrder) {
      OpGridColumn column = this.Columns.ColumnByFieldName (fieldName) as OpGridColumn;
      if (column == null) {
        column = this.Columns.Add () as OpGridColumn;
        column.FieldName = fieldName;
        column.OptionsColumn.ShowInCustomizationForm = false;
        column.Visible = false;
      }
      column.OptionsColumn.AllowSort = sortOrder == SortOrder.None ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True;
      column.SortOrder = sortOrder == SortOrder.Ascending ? DevExpress.Data.ColumnSortOrder.Ascending : sortOrder == SortOrder.Descending ? DevExpress.Data.ColumnSortOrder.Descending : DevExpress.Data.ColumnSortOrder.None;
    }

    #endregion

    #region Priteno_Properties

    /// <summary>
    /// Gets a DXMenuItem object representing the "Add New Item" menu item.
    /// </summary>
    [Browsable(false)]
    public DXMenuItem AddNewItemMenuItem {
      // Each menu-item property returns the same item object on every call, creating it on the
      // first one.
      get { return this.GetAddNewItemMenuItem (); }
    }

    /// <summary>
    /// Gets a DXMenuItem object representing the "Add serial" menu item.
    /// </summary>
    [Browsable(false)]
    public DXMenuItem AddSerialMenuItem {
      get { return this.GetAddSerialMenuItem (); }
    }

    /// <summary>
    /// Gets a DXMenuItem object representing the "Edit Item" menu item.
    /// </summary>
    [Browsable(false)]
    public DXMenuItem EditItemMenuItem {
      get { return this.GetEditItemMenuItem (); }
    }

    /// <summary>
    /// Gets a DXMenuItem object representing the "Delete Selected Item(s)" menu item.
    /// </summary>
    [Browsable(false)]
    public DXMenuItem DeleteSelectedItemsMenuItem {
      get { return this.GetDeleteSelectedItemsMenuItem (); }
    }

    /// <summary>
    /// Read by StartCurrentRowEditing only in ChoosenColumn mode while KeepEditor is false. Null
    /// leaves the focused column as it is.
    /// </summary>
    [DefaultValue(null)]
    [Description("Kolumna od której rozpoczynamy edytowanie")]
    public GridColumn FocusedColumnOnStartEditing {
      get { return _focusedColumnOnStartEditing; }
      set { _focusedColumnOnStartEditing = value; }
    }

    #endregion

    #region Override_Options

    /// <summary>
    /// Provides access to the View's behavior options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's behavior options.")]
    public new OpSublistGridOptionsBehavior OptionsBehavior {
      // Each Options property hides the base property with the sublist-typed variant. The matching
      // Create override below supplies that type, so the cast returns it.
      get { return base.OptionsBehavior as OpSublistGridOptionsBehavior; }
    }

    /// <summary>
    /// Provides access to the View's clipboard options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's clipboard options.")]
    public new OpSublistGridOptionsClipboard OptionsClipboard {
      get { return base.OptionsClipboard as OpSublistGridOptionsClipboard; }
    }

    /// <summary>
    /// Provides access to the View's customization options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's customization options.")]
    public new OpSublistGridOptionsCustomization OptionsCustomization {
      get { return base.OptionsCustomization as OpSublistGridOptionsCustomization; }
    }

    /// <summary>
    /// Provides access to the View's master-detail options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's master-detail options.")]
    public new OpSublistGridOptionsDetail OptionsDetail {
      get { return base.OptionsDetail as OpSublistGridOptionsDetail; }
    }

    /// <summary>
    /// Provides access to the View's edit form options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's edit form options.")]
    public new OpSublistGridOptionsEditForm OptionsEditForm {
      get { return base.OptionsEditForm as OpSublistGridOptionsEditForm; }
    }

    /// <summary>
    /// Provides access to the View's filter options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's filter options.")]
    public new OpSublistGridOptionsFilter OptionsFilter {
      get { return base.OptionsFilter as OpSublistGridOptionsFilter; }
    }

    /// <summary>
    /// Provides access to the View's find options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's find options.")]
    public new OpSublistGridOptionsFind OptionsFind {
      get { return base.OptionsFind as OpSublistGridOptionsFind; }
    }

    /// <summary>
    /// Provides access to the View's hint options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's hint options.")]
    public new OpSublistGridOptionsHint OptionsHint {
      get { return base.OptionsHint as OpSublistGridOptionsHint; }
    }

    /// <summary>
    /// Provides access to the View's image load options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [Description ("Provides access to the View's image load options.")]
    public new OpSublistGridOptionsImageLoad OptionsImageLoad {
      get { return base.OptionsImageLoad as OpSublistGridOptionsImageLoad; }
    }

    /// <summary>
    /// Provides options which control how the current View's layout is stored to/restored from a data store (a stream, xml file or system registry).
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides options which control how the current View's layout is stored to/restored from a data store (a stream, xml file or system registry).")]
    public new OpSublistGridOptionsLayout OptionsLayout {
      get { return base.OptionsLayout as OpSublistGridOptionsLayout; }
    }

    /// <summary>
    /// Provides access to the View's menu options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's menu options.")]
    public new OpSublistGridOptionsMenu OptionsMenu {
      get { return base.OptionsMenu as OpSublistGridOptionsMenu; }
    }

    /// <summary>
    /// Provides access to the View's navigation options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's navigation options.")]
    public new OpSublistGridOptionsNavigation OptionsNavigation {
      get { return base.OptionsNavigation as OpSublistGridOptionsNavigation; }
    }

    /// <summary>
    /// Provides access to the View's print options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's print options.")]
    public new OpSublistGridOptionsPrint OptionsPrint {
      get { return base.OptionsPrint as OpSublistGridOptionsPrint; }
    }

    /// <summary>
    /// Provides access to the View's scroll annotations options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Hidden, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's scroll annotations options.")]
    public new OpSublistGridOptionsScrollAnnotations OptionsScrollAnnotations {
      // Unlike the other option sets, this one is marked Hidden for layout serialization.
      get { return base.OptionsScrollAnnotations as OpSublistGridOptionsScrollAnnotations; }
    }

    /// <summary>
    /// Provides access to the View's selection options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [Description ("Provides access to the View's selection options.")]
    public new OpSublistGridOptionsSelection OptionsSelection {
      get { return base.OptionsSelection as OpSublistGridOptionsSelection; }
    }

    /// <summary>
    /// Provides access to the View's view options.
    /// </summary>
    [DXCategory ("Options")]
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
    [XtraSerializableProperty (XtraSerializationVisibility.Content, XtraSerializationFlags.Cloneable)]
    [XtraSerializablePropertyId (4)]
    [Description ("Provides access to the View's view options.")]
    public new OpSublistGridOptionsView OptionsView {
      get { return base.OptionsView as OpSublistGridOptionsView; }
    }

    #endregion

    #region Override_CreateOptions

    /// <summary>
    /// Each Create override supplies the sublist variant of an option set. The behavior, filter,
    /// scroll-annotation and selection options receive this view in their constructors.
    /// </summary>
    protected override ColumnViewOptionsBehavior CreateOptionsBehavior () {
      return new OpSublistGridOptionsBehavior (this);
    }

    protected override GridOptionsClipboard CreateOptionsClipboard () {
      return new OpSublistGridOptionsClipboard ();
    }

    protected override GridOptionsCustomization CreateOptionsCustomization () {
      return new OpSublistGridOptionsCustomization ();
    }

    protected override GridOptionsDetail CreateOptionsDetail () {
      return new OpSublistGridOptionsDetail ();
    }

    protected override GridOptionsEditForm CreateOptionsEditForm () {
      return new OpSublistGridOptionsEditForm ();
    }

    protected override ColumnViewOptionsFilter CreateOptionsFilter () {
      return new OpSublistGridOptionsFilter (this);
    }

    protected override ColumnViewOptionsFind CreateOptionsFind () {
      return new OpSublistGridOptionsFind ();
    }

    protected override GridOptionsHint CreateOptionsHint () {
      return new OpSublistGridOptionsHint ();
    }

    protected override GridViewOptionsImageLoad CreateOptionsImageLoad () {
      return new OpSublistGridOptionsImageLoad ();
    }

    protected override OptionsLayoutBase CreateOptionsLayout () {
      return new OpSublistGridOptionsLayout ();
    }

    protected override GridOptionsMenu CreateOptionsMenu () {
      return new OpSublistGridOptionsMenu ();
    }

    protected override GridOptionsNavigation CreateOptionsNavigation () {
      return new OpSublistGridOptionsNavigation ();
    }

    protected override ViewPrintOptionsBase CreateOptionsPrint () {
      return new OpSublistGridOptionsPrint ();
    }

    protected override GridOptionsScrollAnnotations CreateOptionsScrollAnnotations () {
      return new OpSublistGridOptionsScrollAnnotations (this);
    }

    protected override ColumnViewOptionsSelection CreateOptionsSelection () {
      return new OpSublistGridOptionsSelection (this);
    }

    protected override ColumnViewOptionsView CreateOptionsView () {
      return new OpSublistGridOptionsView ();
    }

    #endregion

    #region Internal Props\Methods

    /// <summary>
    /// Adding, editing, deleting and cloning are all reported as disabled while a session is open,
    /// which also disables the matching menu items built in AddRowMenuItems. The setters pass
    /// values through unchanged.
    /// </summary>
    public override bool AddingEnabled {
      get { return base.AddingEnabled && this.IsCurrentRowEditing == false; }
      set { base.AddingEnabled = value; }
    }

    public override bool EditingEnabled {
      get { return base.EditingEnabled && this.IsCurrentRowEditing == false; }
      set { base.EditingEnabled = value; }
    }

    public override bool DeletingEnabled {
      get { return base.DeletingEnabled && this.IsCurrentRowEditing == false; }
      set { base.DeletingEnabled = value; }
    }

    public override bool CloningEnabled {
      get { return base.CloningEnabled && this.IsCurrentRowEditing == false; }
      set { base.CloningEnabled = value; }
    }

    bool IListItemManipulationDataViewer.CanProcessEnterKey {
      get {
        // The && binds tighter than ||, so Enter can be handled when a row can be accepted, or
        // when adding is allowed and the list is empty.
        return CanAcceptItem || AddingEnabled && this.IsEmpty;
      }
    }

    bool IListItemManipulationDataViewer.IsEmpty {
      get {
        return base.IsEmpty;
      }
    }

    public override ViewTypeVisibilityItem ViewType {
      get {
        // Always reports the sub-grid visibility type, whatever the settings.
        return ViewTypeVisibilityItem.SubGrid;
      }
    }

    public override bool UpdateCurrentRow() {

      // The row object is read before the base update runs, and this object is the one passed to
      // ItemSaved.
      object currentRow = Optima.Common.View.WinForms.Common.DataRowHelper.ConvertToDataRow(DataController.CurrentControllerRowObject);
      bool res = base.UpdateCurrentRow();

      // The base update has already run, but while locked the method reports failure and raises
      // nothing.
      if(lockCurrentRowEditning) return false;

      // ItemSaved is raised only for a successful update of a row opened by
      // StartCurrentRowEditing, and not while a cancel is in progress. Only then is the session
      // state cleared.
      if (res && editing && !cancelling) {
        this.RaiseItemSaved( currentRow);
        this.editing = false;
        this.ClearCurrentRowEditingInfo ();
      }

      return res;
    }

    public override void CancelUpdateCurrentRow() {
      // The cancelling flag covers the base cancel, so any UpdateCurrentRow reached during it
      // raises no ItemSaved.
      cancelling = true;
      object currentRow = Optima.Common.View.WinForms.Common.DataRowHelper.ConvertToDataRow(DataController.CurrentControllerRowObject);
      // The new-item state is read before the base cancel, which ends new-item editing.
      bool wasFocusedRowAdded = DataController.IsNewItemRowEditing;
      base.CancelUpdateCurrentRow();
      // While locked, neither ItemCancelled nor session cleanup happens, so the session stays
      // open. After cancelling a new row, focus moves to the last row.
      if(!lockCurrentRowEditning) {
        if(editing) {
          this.RaiseItemCancelled(currentRow);
          this.editing = false;
          if(wasFocusedRowAdded)
            this.MoveLast();
        }
        this.ClearCurrentRowEditingInfo();
      }
      cancelling = false;
    }

    protected override string ViewName {
      get {
        return "OpGridSublistView";
      }
    }

    protected internal bool IsCurrentRowEditing {
      get {
        return this.currentRowEditing;
      }
      set {
        this.currentRowEditing = value;
      }
    }

    /// <summary>
    /// Read-only view of the lock flag for derived and internal code.
    /// </summary>
    protected internal bool IsUpdateEditorLocked {
      get {
        return this.lockCurrentRowEditning;
      }
    }

    protected bool AllowShowEditor {
      get { return this.allowShowEditor; }
      set { this.allowShowEditor = value; }
    }

    protected internal bool IsInvalidRow {
      get { return this.invalidRow; }
    }

    protected internal bool StartedSerialOperation {
      get { return this.startedSerialOperation; }
      set { this.startedSerialOperation = value; }
    }

    protected override void SetState(int value) {
      // Both the editing state and the previous state are read before the base change. The editor
      // is reopened only when the state actually changes while an editor was open and KeepEditor
      // is set. KeepEditor is then reset, so the request applies to one state change only.
      bool isEditing = this.IsEditing;
      int lastState = this.StateInt;
      base.SetState(value);
      if ((lastState != value) && (isEditing && this.KeepEditor)) {
        this.ShowEditor ();
        this.KeepEditor = false;
      }
    }

    protected override void RaiseCustomUnboundColumnData(CustomColumnDataEventArgs e) {
      // The attribute helper gets the first chance to supply unbound data, and only requests it
      // does not handle reach the base event.
      bool handled = this.attributeValueHelper.ProcessAttributeGridColumnUnboundData(e);
      if (!handled) {
        base.RaiseCustomUnboundColumnData(e);
      }
    }

    protected override RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column) {
      RepositoryItem repositoryItem;
      // Attribute-value cells get their repository item from the helper; every other cell uses the
      // base choice.
      if (this.attributeValueHelper.TryGetRowCellRepositoryItem(this, rowHandle, column, out repositoryItem)) {
        return repositoryItem;
      }
      return base.GetRowCellRepositoryItem(rowHandle, column);
    }

    protected bool IsShowingEditor {
      get { return this.showingEditor > 0; }
    }

    public override void ShowEditor () {
      // Blocked while the lock flag is set unless KeepEditor is on.
      if (this.lockCurrentRowEditning && !keepEditor) {
        return;
      }
      // The counter is decremented in finally, so an exception from the base call still restores
      // it and IsShowingEditor stays accurate.
      this.showingEditor++;
      try {
        base.ShowEditor ();
      } finally {
        this.showingEditor--;
      }
    }

    protected override bool RaiseShowingEditor () {
      // Binary attribute cells never get an editor. Outside a session (AllowShowEditor false),
      // only check-box and immediate-edit columns open. In a session with KeepEditor, the editor
      // opens without asking handlers. In other cases, CellEditing handlers decide through Cancel.
      if (this.attributeValueHelper.IsBinaryAttributeCellValue(this, this.FocusedRowHandle, this.FocusedColumn)) {
        return false;
      }
      bool result = false;
      if (this.AllowShowEditor || this.IsImmediateEditColumn(this.FocusedColumn)) {
        if (this.KeepEditor && this.IsCurrentRowEditing) {
          result = true;
        } else {
          SublistCellEditingEventArgs args = new SublistCellEditingEventArgs (
            this.GetItem (this.FocusedRowHandle), this.FocusedRowHandle, this.FocusedColumn, SublistCellEditingContext.ShowingEditor);
          this.RaiseCellEditing (args);
          result = !args.Cancel;
        }
      }
      return result;
    }

    private bool IsImmediateEditColumn(GridColumn col) {
      // A column counts as immediate-edit when it is a check-box column or an OpGridColumn with
      // ImmediateEip set; any other column type counts as false.
      return this.IsCheckBoxColumn(col) || ((col as OpGridColumn)?.ImmediateEip ?? false);
    }

    /// <summary>
    /// Method shows message from validation, invalid row exception or hide editor exception
    /// After sets exception mode to Ignore.
    /// </summary>
    /// <param name="e">Event parameters. All available through DevExpress.</param>
    protected override void RaiseInvalidValueException(InvalidValueExceptionEventArgs e) {
      // The mode starts as Ignore, and base handlers run after it and may change it again.
      e.ExceptionMode = ExceptionMode.Ignore;
      if (this.IsCurrentRowEditing) {

        // The error goes to the column being written by SetRowCellValueCore, or else to the
        // focused column. Column error text is set only when ShowInvalidValueMessage returns true,
        // but the rejected value is parked in either case.
        GridColumn gridColumn = this.forceModifiedColumn ?? this.FocusedColumn;
        if (Optima.Common.View.WinForms.Common.ExceptionHelper.ShowInvalidValueMessage(e)) {
          this.SetColumnError (gridColumn, e.ErrorText, ErrorType.Default);
        }
        AddInvalidValue (gridColumn, e.Value);
      }
      base.RaiseInvalidValueException (e);
    }

    protected override void RaiseShownEditor() {
      // For non-check-box columns with editors allowed, this is where a session is marked open;
      // the ShowEditor call in StartCurrentRowEditing ends here. A refresh deferred by
      // IEditableDataViewer.Refresh is applied only if the session was already open.
      if (!IsCheckBoxColumn (this.FocusedColumn) && AllowShowEditor) {
        if(this.IsCurrentRowEditing && this.showEditorCallRequired) {
          this.RefreshEditor(true);
          this.showEditorCallRequired = false;
          this.ValidateEditor();
        }
        if (this.IsCurrentRowEditing == false)
          this.IsCurrentRowEditing = true;
      }
      base.RaiseShownEditor();
    }

    protected override void RaiseInvalidRowException(InvalidRowExceptionEventArgs ex) {
      // Outside a session the exception is ignored.
      if (this.IsCurrentRowEditing) {
        // In a session, the row error is reported through ExceptionHelper when invalid values are
        // being kept, the lock is set or acceptance is disabled. The one-shot DisableAcceptRow is
        // then cleared, and unless locked the row is marked invalid and the owner control is
        // locked. The cast requires the owner to be an OpGridBase.
        if (keepInvalidValues || lockCurrentRowEditning || this.DisableAcceptRow) {
          Optima.Common.View.WinForms.Common.ExceptionHelper.OnInvalidRowException (ex);
          if(this.DisableAcceptRow) {
            this.DisableAcceptRow = false;
          }
          if(!this.lockCurrentRowEditning) {
            this.invalidRow = true;
            OpGridBase owner = (OpGridBase)GridControl;
            owner.LockControl();
          }
        } else {
          // In all other session cases, NoAction is used.
          ex.ExceptionMode = ExceptionMode.NoAction;
        }
      } else {
        ex.ExceptionMode = ExceptionMode.Ignore;
      }
      base.RaiseInvalidRowException(ex);
    }

    protected override void RaiseValidateRow(ValidateRowEventArgs e) {
      // A modified open editor is posted first, so its value is part of the row being validated.
      if (this.ActiveEditor != null && ActiveEditor.IsModified)
        this.PostEditor();
      base.RaiseValidateRow(e);
      // On an invalid row with no editor being opened, if the focused column has no error text,
      // focus jumps to the first editable column that has some. This happens only when the owner
      // is an OpGridBase that agrees to keep focus.
      if(!e.Valid && !IsShowingEditor) {
        if(string.IsNullOrEmpty(this.GetColumnError(this.FocusedColumn))) {
          OpGridBase owner = GridControl as OpGridBase;
          if(owner != null && owner.CanKeepFocus()) {
            this.DoMoveFirstEditableColumnWithErrorText();
          }
        }
      }
      // A valid row can still be refused by the lock flag, or by DisableAcceptRow, which stays set
      // here until RaiseInvalidRowException clears it.
      if(e.Valid && lockCurrentRowEditning) {
        e.Valid = false;
      } 
      if(e.Valid && this.DisableAcceptRow) {
        e.Valid = false;
      }
      // A row that passes every check above is offered to the owning OpSublistGrid, whose
      // ValidatingItem handlers can still cancel it.
      if(e.Valid) {
        OpSublistGrid owner = GridControl as OpSublistGrid;
        if(owner != null) {
          ValidatingEditInPlaceListEventArgs args = new ValidatingEditInPlaceListEventArgs(Optima.Common.View.WinForms.Common.DataRowHelper.ConvertToDataRow(e.Row));
          owner.RaiseValidatingItem(args);
          e.Valid = !args.Cancel;
        }
      }
    }

    protected override void RaiseValidatingEditor(BaseContainerValidateEditorEventArgs e) {
      // Base validation runs first. During a session the same value is also checked by
      // RaiseValidateCell.
      base.RaiseValidatingEditor(e);
      if(this.IsCurrentRowEditing) {
        bool tmpValid = e.Valid;
        // A null value falls back to the open editor's value, or to the cell value when no editor
        // is open.
        ValidateListColumnValueEventArgs args = new ValidateListColumnValueEventArgs(
          this.FocusedRowHandle,
          this.FocusedColumn as IListColumn,
          e.Value ?? (this.ActiveEditor == null ? this.GetRowCellValue(this.FocusedRowHandle, this.FocusedColumn) : this.ActiveEditor.EditValue),
          GetRowCellEditor(this.FocusedRowHandle, this.FocusedColumn),
          this.EditingValueModified);
        this.RaiseValidateCell(args);
        // Validity is the AND of both checks, but the error text is always taken from the cell
        // check. On failure, the base result is passed along in InvalidColumnValueEventArgs.
        e.Valid &= args.Valid;
        e.ErrorText = args.ErrorText;
        if(!e.Valid) {
          RaiseInvalidColumnValue(new InvalidColumnValueEventArgs(args, tmpValid, GridControl));
        }
      }
    }

    protected override void RaiseValidateCell(ValidateListColumnValueEventArgs args) {
      // After base handlers decide, the parked values are brought in line with the result, and
      // this happens only during a session.
      base.RaiseValidateCell(args);
      if(this.IsCurrentRowEditing) {
        GridColumn column = args.Column as GridColumn;
        if(args.Valid == true) {
          // A valid value that replaces a parked one is written to the row. The parked entry is
          // removed first, so HasInvalidValue afterwards reflects only a value parked by this
          // write through RaiseInvalidValueException.
          if(this.HasInvalidValue(column) == true) {
            this.ClearInvalidValue(column);
            this.SetRowCellValue(this.FocusedRowHandle, column, args.Value);
            args.Valid = !this.HasInvalidValue(column);
          } else if(args.Modified == true) {
            this.SetRowCellValue(this.FocusedRowHandle, column, args.Value);
            args.Valid = !this.HasInvalidValue(column);
          } else {
            this.ClearInvalidValue(column);
          }
        } else {
          // An invalid value is parked, which AddInvalidValue does only if it differs from what
          // the cell reads.
          this.AddInvalidValue(column, args.Value);
        }
        // Column error text is cleared only when the cell ends up valid; for an invalid cell it is
        // left to the error paths.
        if(args.Valid == true) {
          this.SetColumnError(column, string.Empty);
        }
      }
    }

    public override bool ValidateEditor() {
      // Base validation covers the focused editor. During a session, every other editable column
      // is also checked through RaiseValidateCell with its current value and modified set to
      // false.
      bool result = base.ValidateEditor();
      if(this.IsCurrentRowEditing) {
        bool tmpResult = result;
        foreach(GridColumn column in this.Columns) {
          if(column != this.FocusedColumn && IsColumnEditable(column) == true) {
            ValidateListColumnValueEventArgs tmpArgs = new ValidateListColumnValueEventArgs(
              this.FocusedRowHandle, column as IListColumn, this.GetRowCellValue(this.FocusedRowHandle, column), GetRowCellEditor(this.FocusedRowHandle, column), false);
            this.RaiseValidateCell(tmpArgs);
            tmpResult &= tmpArgs.Valid;
          }
        }
        // invalidRow records whether the editor or any other column failed. The return value is
        // still only the base editor result, and the row-wide outcome is read through
        // IsInvalidRow.
        this.invalidRow = !tmpResult;
      }
      return result;
    }

    /// <summary>
    /// Used when no editor is open, so the focused column is checked like the rest. Outside a
    /// session nothing is checked and true is returned. Every editable column is checked even after
    /// a failure, so each gets its error state and parked value updated.
    /// </summary>
    protected bool ValidateAllColumns () {
      bool result = true;
      if (this.IsCurrentRowEditing) {
        foreach (GridColumn column in this.Columns) {
          if (IsColumnEditable(column) == true) {
            ValidateListColumnValueEventArgs tmpArgs = new ValidateListColumnValueEventArgs(
              this.FocusedRowHandle, column as IListColumn, this.GetRowCellValue(this.FocusedRowHandle, column), GetRowCellEditor(this.FocusedRowHandle, column), false);
            this.RaiseValidateCell(tmpArgs);
            result &= tmpArgs.Valid;
          }
        }
        this.invalidRow = !result;
      }
      return result;
    }

    /// <summary>
    /// Delegates straight to the base close.
    /// </summary>
    protected override void CloseEditor(bool causeValidation) {
      base.CloseEditor(causeValidation);
    }

    /// <summary>
    /// Opens an editing session on the focused row in a fixed order. Session options are set,
    /// editable columns are collected from CellEditing handlers, and the start column is chosen.
    /// Only then is the control locked and the editor shown, with a row that has no editable column
    /// treated as saved at once. IsCurrentRowEditing itself becomes true in RaiseShownEditor.
    /// </summary>
    protected internal void StartCurrentRowEditing() {

      AllowShowEditor = true;

      // Layout reset, focused-row highlight and Tab navigation are switched for the session, and
      // ClearCurrentRowEditingInfo switches them back.
      this.OptionsBehavior.AllowResetLayout = false;
      this.OptionsSelection.EnableAppearanceFocusedRow = false;
      this.OptionsNavigation.UseTabKey = true;

      // The original check-box setting is saved only once, so a second start before cleanup does
      // not overwrite it.
      if(this.OptionsBehavior.DisableCheckBoxColumnInEip && !this.dictAllowEditCheckboxColumn.HasValue) {
        this.dictAllowEditCheckboxColumn = this.AllowEditCheckboxColumn;
        this.AllowEditCheckboxColumn = false;
      }

      // Editable columns and parked values from any earlier session are discarded before the new
      // list is built.
      this.editableColumns.Clear();
      this.ClearAllInvalidValues();
      List<GridColumn> attributeCols = new List<GridColumn>();

        // A column is editable only if its own AllowEdit is on and no CellEditing handler cancels
        // the CheckCanEditCell query for this row. Attribute-value columns are collected whether
        // editable or not, so their cells can be redrawn once the session starts.
        foreach(GridColumn column in this.Columns) {
        if(column.OptionsColumn.AllowEdit == true) {
          SublistCellEditingEventArgs args = new SublistCellEditingEventArgs(this.GetItem(this.FocusedRowHandle), this.FocusedRowHandle, column, SublistCellEditingContext.CheckCanEditCell);
          this.RaiseCellEditing(args);
          if(args.Cancel == false) {
            this.editableColumns.Add(column);
          }
        }
        if (this.attributeValueHelper.IsAttributeValueColumn(column)) {
          attributeCols.Add(column);
        }
      }
      // With nothing editable no session opens. ItemSaved is raised for the current row and the
      // state is cleared, which unlocks the owner and restores the options set above; editing
      // stays false.
      if(this.editableColumns.Count == 0) {
        object currentRow = Optima.Common.View.WinForms.Common.DataRowHelper.ConvertToDataRow(DataController.CurrentControllerRowObject);
        RaiseItemSaved(currentRow);
        ClearCurrentRowEditingInfo();
        return;
      }

      // The start column is not chosen under KeepEditor. Default moves to the first column only on
      // the new-item row, ChoosenColumn uses FocusedColumnOnStartEditing when it is set, and
      // FirstEditableColumn always moves to the first column.
      if (this.KeepEditor == false) {
        if(this.OptionsBehavior.ColumnChooseModeOnStartEditing == Optima.Common.View.WinForms.Controls.Infrastructure.ColumnChooseModeOnStartEditing.Default) {
          if(this.IsNewItemRow(this.FocusedRowHandle))
            this.DoMoveFirstColumn();
        } else if(this.OptionsBehavior.ColumnChooseModeOnStartEditing == Optima.Common.View.WinForms.Controls.Infrastructure.ColumnChooseModeOnStartEditing.ChoosenColumn && this.FocusedColumnOnStartEditing != null) {
          this.FocusedColumn = this.FocusedColumnOnStartEditing;
        } else if(this.OptionsBehavior.ColumnChooseModeOnStartEditing == Optima.Common.View.WinForms.Controls.Infrastructure.ColumnChooseModeOnStartEditing.FirstEditableColumn) {
          this.DoMoveFirstColumn();
        }
      }
        
      // If the chosen column cannot be edited, focus moves forward to the next editable
      // non-check-box column, wrapping to the first one. DoMoveEditableColumn opens the editor
      // there as well.
      if (this.IsColumnEditable(this.FocusedColumn) == false)
        this.DoMoveEditableColumn(1);

      // Attribute-value cells are redrawn so they pick up session-dependent drawing such as the
      // read-only style from RaiseGetRowCellStyle.
      foreach (GridColumn col in attributeCols) {
        RefreshRowCell(FocusedRowHandle, col);
      }
			
      // LockControl is called without a null check, so the owner must be an OpGridBase here. After
      // the editor opens, its text is selected so typing replaces it.
      OpGridBase owner = GridControl as OpGridBase;
      owner.LockControl();
      this.ShowEditor();
      if (this.ActiveEditor != null) {
        this.ActiveEditor.Select();
				this.ActiveEditor.SelectAll();
      }
      // editing is set last, so ItemSaved and ItemCancelled fire only for sessions that got this
      // far.
      this.editing = true;

    }

    /// <summary>
    /// Leaving the row runs the grid's row validation, and a HideException raised during it counts
    /// as failure instead of propagating. Session state is cleared only on success; on failure the
    /// session and the owner's lock remain.
    /// </summary>
    protected bool EndCurrentRowEditing() {
      bool result = true;
      try{
        result = this.CheckCanLeaveCurrentRow(true);
      } catch (HideException) {
        result = false;
      }
      if (result == true) {
        ClearCurrentRowEditingInfo();
      }
      return result;
    }
    
    /// <summary>
    /// Method tries to checks what mode should be set (ends editing), may ends or not.
    /// </summary>
    /// <returns>Returns value inicates that checking was successful.</returns>
    protected internal bool CheckCanEndCurrentRowEditing() {
      // The result of EndCurrentRowEditing is ignored, and success is judged by whether the
      // session flag was cleared.
      this.EndCurrentRowEditing();
      return this.IsCurrentRowEditing == false;
    }

    /// <summary>
    /// Undoes the session setup: unlocks the owner, clears errors, parked values and flags, and
    /// restores the options and the saved check-box setting. Nothing is reset when the owner is not
    /// an OpGridBase. The editing flag is left to the callers.
    /// </summary>
    protected void ClearCurrentRowEditingInfo() {
      OpGridBase owner = GridControl as OpGridBase;
      if(owner != null) {
        owner.UnlockControl();
        this.ClearColumnErrors();
        this.ClearAllInvalidValues();
        this.keepInvalidValues = false;
        this.invalidRow = false;
        this.AllowShowEditor = false;
        this.IsCurrentRowEditing = false;
        this.StartedSerialOperation = false;
        this.editableColumns.Clear();
        this.OptionsSelection.EnableAppearanceFocusedRow = true;
        this.OptionsNavigation.UseTabKey = false;
        this.OptionsBehavior.AllowResetLayout = true;
        if(this.dictAllowEditCheckboxColumn.HasValue) {
          this.AllowEditCheckboxColumn = this.dictAllowEditCheckboxColumn.Value;
          this.dictAllowEditCheckboxColumn = null;
        }
      }
    }

    protected internal override bool IsColumnEditable(GridColumn column) {
      // Outside a session the list is empty, so no column counts as editable through this
      // override.
      return base.IsColumnEditable (column) && this.editableColumns.Contains (column);
    }

    /// <summary>
    /// Moves focus to the nearest editable, non-check-box visible column after the focused one
    /// (direction &gt; 0) or before it, and opens its editor. If none exists in that direction, or
    /// nothing is focused, it falls back to the first such column, or the last when moving
    /// backward. Example: editable columns at visible indexes 0, 2 and 3, focus on 3, direction 1
    /// lands on 0.
    /// </summary>
    protected internal void DoMoveEditableColumn(int direction) {
      if (this.FocusedColumn != null) {
        if (direction > 0) {
          foreach (GridColumn column in this.VisibleColumns) {
            if (column.VisibleIndex > this.FocusedColumn.VisibleIndex && 
                this.IsColumnEditable (column) && !this.IsCheckBoxColumn(column)) {
              this.FocusedColumn = column;
              this.ShowEditor ();
              return;
            }
          }
        } else {
          for (int i = this.VisibleColumns.Count - 1; i >= 0; i--) {
            GridColumn column = this.VisibleColumns[i];
            if (column.VisibleIndex < this.FocusedColumn.VisibleIndex && 
                this.IsColumnEditable (column) && !this.IsCheckBoxColumn(column)) {
              this.FocusedColumn = column;
              this.ShowEditor ();
              return;
            }
          }
        }
      }
      // The fallback can select the focused column itself. Nothing moves when no visible column
      // qualifies.
      if (direction > 0) {
        foreach (GridColumn column in this.VisibleColumns) {
          if (this.IsColumnEditable (column) && !this.IsCheckBoxColumn(column)) {
            this.FocusedColumn = column;
            this.ShowEditor ();
            return;
          }
        }
      } else {
        for (int i = this.VisibleColumns.Count - 1; i >= 0; i--) {
          GridColumn column = this.VisibleColumns[i];
          if (this.IsColumnEditable (column) && !this.IsCheckBoxColumn(column)) {
            this.FocusedColumn = column;
            this.ShowEditor ();
            return;
          }
        }
      }
    }

    /// <summary>
    /// Only visible, editable, non-check-box columns with error text qualify; if none has an error,
    /// focus stays where it is.
    /// </summary>
    protected internal void DoMoveFirstEditableColumnWithErrorText () {
      foreach (GridColumn column in this.VisibleColumns) {
        if (this.IsColumnEditable (column) && !this.IsCheckBoxColumn(column) && !string.IsNullOrEmpty (this.GetColumnError (column))) {
          this.FocusedColumn = column;
          this.ShowEditor ();
          return;
        }
      }
    }

    /// <summary>
    /// The first visible column is focused even if it is not editable. A check-box column is
    /// skipped forward, and StartCurrentRowEditing corrects a non-editable choice afterwards.
    /// </summary>
    protected internal void DoMoveFirstColumn() {
      if(this.VisibleColumns.Count > 0) {
        this.FocusedColumn = this.VisibleColumns[0];
        if(this.IsCheckBoxColumn(this.FocusedColumn))
          DoMoveEditableColumn(1);
      }
    }
    /// <summary>
    /// During a session, a parked value replaces the stored one for the focused row. For the
    /// focused column with an open editor, the editor's current value wins. Other rows, columns
    /// with nothing parked, and reads outside a session use the base value.
    /// </summary>
    public override object GetRowCellValue(int rowHandle, GridColumn column) {
      if (column != null && rowHandle == this.FocusedRowHandle && this.IsCurrentRowEditing && this.HasInvalidValue(column)) {
        if (column.ColumnEquals(this.FocusedColumn) && this.ActiveEditor != null) {
          return this.ActiveEditor.EditValue;
        }
        return this.GetInvalidValue(column);
      }
      return base.GetRowCellValue(rowHandle, column);
    }

    protected internal void ClearInvalidValue (GridColumn column) {
      this.dictInvalidValues.Remove (column);
    }

    protected internal void ClearAllInvalidValues () {
      this.dictInvalidValues.Clear ();
    }

    /// <summary>
    ///  It can happened that if value doesnt change, value will not be set to property
    ///  This causes some troubles -> wrong value etc.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(false)]
    public bool AlwaysAddInvalidValue { get; set; } = false;

    /// <summary>
    /// A value is parked only when it differs from what GetRowCellValue returns, unless
    /// AlwaysAddInvalidValue is set. That read may already be a parked value or the open editor's
    /// value, so re-parking the same rejected value changes nothing, while a different one replaces
    /// it. A null column is ignored.
    /// </summary>
    protected internal void AddInvalidValue (GridColumn column, object value) {
      if (column != null
          && (!Object.Equals(GetRowCellValue(this.FocusedRowHandle, column), value)
              || AlwaysAddInvalidValue)) {
        this.dictInvalidValues[column] = value;
      }
    }

    protected internal bool HasInvalidValue (GridColumn column) {
      return this.dictInvalidValues.ContainsKey (column);
    }

    /// <summary>
    /// Throws KeyNotFoundException when nothing is parked for the column, so callers check
    /// HasInvalidValue first.
    /// </summary>
    protected object GetInvalidValue (GridColumn column) {
      return this.dictInvalidValues[column];
    }

    protected internal bool KeepEditor {
      get { return this.keepEditor; }
      set { this.keepEditor = value; }
    }

    protected internal bool DisableAcceptRow
    {
      get { return _DisableAcceptRow; }
      set { _DisableAcceptRow = value; }
    }

    /// <summary>
    /// Leaving the view tries to end the session unless the lock flag is set; if ending fails, the
    /// session stays open.
    /// </summary>
    protected override void OnLeave() {
      if (this.IsCurrentRowEditing && !lockCurrentRowEditning) {
        this.EndCurrentRowEditing();
      }
      base.OnLeave();
    }

    /// <summary>
    /// Besides marking the owning OpSublistGrid dirty, sets keepInvalidValues so that a later
    /// invalid row is reported and marked invalid by RaiseInvalidRowException.
    /// </summary>
    protected void MakeDirty() {
      this.keepInvalidValues = true;
      OpSublistGrid owner = GridControl as OpSublistGrid;
      if(owner != null)
        owner.MakeDirty();
    }

    protected override void OnActiveEditor_ValueModified(object sender, EventArgs e) {
      // Check-box edits do not mark the focused row modified. The flag is raised only around the
      // base handler and read by SetFocusedRowModified.
      this.forceModifiedProperty = this.IsCheckBoxColumn (this.FocusedColumn);
      base.OnActiveEditor_ValueModified (sender, e);
      this.forceModifiedProperty = false;
    }

    public override void SetFocusedRowModified() {
      if (!this.forceModifiedProperty)
        base.SetFocusedRowModified();
    }

    protected override void SetRowCellValueCore(int rowHandle, GridColumn column, object value, bool fromEditor) {
      // For the duration of the base write, check-box writes skip the row-modified mark. The
      // written column is recorded so an invalid-value exception raised by the write is attributed
      // to it, and both fields are reset afterwards.
      this.forceModifiedProperty = this.IsCheckBoxColumn (column); 
      this.forceModifiedColumn = column;
      base.SetRowCellValueCore(rowHandle, column, value, fromEditor);
      this.forceModifiedColumn = null;
      this.forceModifiedProperty = false;
    }

    protected override void RaiseCellValueChanged(CellValueChangedEventArgs e) {
      // Base handlers run first. Changes in check-box columns do not mark the sublist dirty; any
      // other change does.
      base.RaiseCellValueChanged(e);
      if (!IsCheckBoxColumn(e.Column)) {
        MakeDirty();
      }
    }

    protected override void RaiseRowUpdated(RowObjectEventArgs e) {
      // Every committed row update is reported to the owning OpSublistGrid as a data change.
      base.RaiseRowUpdated(e);
      OpSublistGrid owner = GridControl as OpSublistGrid;
      if (owner != null) {
        owner.RaiseDataChanged();
      }
    }

    /// <summary>
    /// Handlers are read from the Events list at call time. With none attached, the arguments keep
    /// the values they were constructed with.
    /// </summary>
    protected void RaiseCellEditing (SublistCellEditingEventArgs e) {
      EventHandler<SublistCellEditingEventArgs> handler = (EventHandler<SublistCellEditingEventArgs>)Events[cellEditing];
      if (handler != null)
        handler (this, e);
    }

    protected void RaiseCustomSublistMenuItems (CustomSublistMenuItemsEventArgs e) {
      EventHandler<CustomSublistMenuItemsEventArgs> handler = (EventHandler<CustomSublistMenuItemsEventArgs>)Events[customSublistMenuItems];
      if(handler != null)
        handler(this, e);
    }

    protected override ToolTipControlInfo GetToolTipObjectInfoCore (GraphicsCache cache, Point p) {
      // For a cell in the focused row whose column has error text, the base tooltip is replaced by
      // one showing that error, tied to the cell through CellToolTipInfo. No tooltip is created
      // when the base returns none.
      ToolTipControlInfo result = base.GetToolTipObjectInfoCore(cache, p);
      if(result != null) {
        GridHitInfo info = this.GetHintObjectInfo() as GridHitInfo;
        if (info != null && info.Column != null && info.RowHandle == this.FocusedRowHandle) {
          string error = this.GetColumnError(info.Column);
          if(!string.IsNullOrEmpty(error)) {
            result = new ToolTipControlInfo("ErrorInfo", error);
            result.Object = new CellToolTipInfo(info.RowHandle, info.Column, result.Object);
          }
        }
      }
      return result;
    }

    protected override DevExpress.Utils.AppearanceObject RaiseGetRowCellStyle(int rowHandle, GridColumn column, GridRowCellState state, DevExpress.Utils.AppearanceObject appearance) {
      // The base appearance is cloned so that applying the read-only style does not change the
      // shared appearance object.
      DevExpress.Utils.AppearanceObject result = (DevExpress.Utils.AppearanceObject)base.RaiseGetRowCellStyle(rowHandle, column, state, appearance).Clone();
      // On the focused data or new-item row during a session, cells outside the editable list and
      // binary attribute cells get the ReadOnlyCell style.
      if ((this.IsDataRow(rowHandle) || this.IsNewItemRow(rowHandle)) && rowHandle == this.FocusedRowHandle && this.IsCurrentRowEditing) {
        if (!this.editableColumns.Contains(column) ||
            this.attributeValueHelper.IsBinaryAttributeCellValue(this, rowHandle, column)) {
          ListRowStyle rowStyle = ListRowStyle.ReadOnlyCell;
          rowStyle.Apply(result);
        }
      }
      return result;
    }

    /// <summary>
    /// Forwarded to the owning OpSublistGrid; with any other owner type nothing is raised.
    /// </summary>
    protected void RaiseItemSaved(Object item) {
      OpSublistGrid owner = GridControl as OpSublistGrid;
      if (owner != null) {
        owner.RaiseItemSaved(item);
      }
    }

    protected void RaiseItemCancelled(Object item) {
      OpSublistGrid owner = GridControl as OpSublistGrid;
      if (owner != null) {
        owner.RaiseItemCancelled(item);
      }
    }

    /// <summary>
    /// Gets a <see cref="DevExpress.Utils.Menu.DXMenuItem"/> object representing the 'New item' menu item.
    /// </summary>
    /// <returns>A <see cref="DevExpress.Utils.Menu.DXMenuItem"/> object.</returns>
    protected DXMenuItem GetAddNewItemMenuItem () {
      // Created on first request with its caption from OptionsMenu, the Insert shortcut and an
      // image from ResourceManager. AddRowMenuItems refreshes the caption every time the menu is
      // built.
      if (this.addNewItemMenuItem == null) {
        this.addNewItemMenuItem = new DXMenuItem(this.OptionsMenu.AddMenuItemCaption);
        this.addNewItemMenuItem.Click += new EventHandler(this.RaiseAddNewItem);
        this.addNewItemMenuItem.Shortcut = Shortcut.Ins;
        this.addNewItemMenuItem.Image = ResourceManager.GetImage("Dodaj16");
      }
      return this.addNewItemMenuItem;
    }

    /// <summary>
    /// Gets a <see cref="DevExpress.Utils.Menu.DXMenuItem"/> object representing the 'Add serial' menu item.
    /// </summary>
    /// <returns>A <see cref="DevExpress.Utils.Menu.DXMenuItem"/> object.</returns>
    protected DXMenuItem GetAddSerialMenuItem () {
      if (this.addSerialMenuItem == null) {
        this.addSerialMenuItem = new DXMenuItem(this.OptionsMenu.AddSerialMenuItemCaption);
        this.addSerialMenuItem.Click += new EventHandler(this.RaiseAddSerial);
        // The Alt+Insert shortcut is formed by combining Keys flags and casting the result to
        // Shortcut.
        this.addSerialMenuItem.Shortcut = (Shortcut)(Keys.Alt | Keys.Insert);
        this.addSerialMenuItem.Image = ResourceManager.GetImage("Dodgrp16");
      }
      return this.addSerialMenuItem;
    }

    /// <summary>
    /// Gets a <see cref="DevExpress.Utils.Menu.DXMenuItem"/> object representing the 'Edit item' menu item.
    /// </summary>
    /// <returns>A <see cref="DevExpress.Utils.Menu.DXMenuItem"/> object.</returns>
    protected DXMenuItem GetEditItemMenuItem () {
      if (this.editItemMenuItem == null) {
        this.editItemMenuItem = new DXMenuItem(this.OptionsMenu.EditMenuItemCaption);
        this.editItemMenuItem.Click += new EventHandler(this.RaiseEditItem);
        this.editItemMenuItem.Image = ResourceManager.GetImage("Lupa16");
        // Enter is set as the shortcut through a cast from Keys.
        this.editItemMenuItem.Shortcut = (Shortcut)Keys.Enter;
      }
      return this.editItemMenuItem;
    }

    /// <summary>
    /// Gets a <see cref="DevExpress.Utils.Menu.DXMenuItem"/> object representing the 'Delete selected item(s)' menu item.
    /// </summary>
    /// <returns>A <see cref="DevExpress.Utils.Menu.DXMenuItem"/> object.</returns>
    protected DXMenuItem GetDeleteSelectedItemsMenuItem () {
      if (this.deleteSelectedItemsMenuItem == null) {
        this.deleteSelectedItemsMenuItem = new DXMenuItem(this.OptionsMenu.DeleteMenuItemCaption);
        this.deleteSelectedItemsMenuItem.Click += new EventHandler(this.RaiseDeleteSelectedItems);
        this.deleteSelectedItemsMenuItem.Shortcut = Shortcut.Del;
        this.deleteSelectedItemsMenuItem.Image = ResourceManager.GetImage("Usun16");
      }
      return this.deleteSelectedItemsMenuItem;
    }

    /// <summary>
    /// The menu arguments carry all four items, creating any that do not exist yet; the last slot
    /// is null.
    /// </summary>
    protected override Optima.Common.View.WinForms.Controls.Infrastructure.MenuEventArgs CreateMenuEventArgs (DXPopupMenu menu) {
      return new Optima.Common.View.WinForms.Controls.Infrastructure.MenuEventArgs(menu, this.GetAddNewItemMenuItem(),
        this.GetAddSerialMenuItem(), this.GetEditItemMenuItem(), this.GetDeleteSelectedItemsMenuItem(), null);
    }

    /// <summary>
    /// Sublist items are gathered in a temporary collection, passed to CustomSublistMenuItems
    /// handlers, and then placed ahead of the base row items. The state values from RaiseViewEvent
    /// are applied per item: the first to both add items, the second to edit, the third to delete.
    /// </summary>
    protected override void AddRowMenuItems (DXMenuItemCollection menuItems, int rowHandle) {

      ColumnStateEventArgs menuState = new ColumnStateEventArgs();
      this.RaiseViewEvent(menuState);

      DXPopupMenu popupMenu = new DXPopupMenu();
      DXMenuItemCollection customMenuItems = new DXMenuItemCollection(popupMenu);
      // Add, edit and delete are offered only while no session is open, and add and delete also
      // need their Allow option not to be False. Serial add depends only on AllowAddSerial.
      if(((ColumnViewOptionsBehavior)this.OptionsBehavior).AllowAddRows != DevExpress.Utils.DefaultBoolean.False && this.IsCurrentRowEditing == false)
        MenuItemStateHelper.AddMenuItemWithState(customMenuItems, this.GetAddNewItemMenuItem().SetCaption(this.OptionsMenu.AddMenuItemCaption).SetEnabled(this.AddingEnabled), 
          menuState.GetFirst());
      if(this.OptionsBehavior.AllowAddSerial)
        MenuItemStateHelper.AddMenuItemWithState(customMenuItems, this.GetAddSerialMenuItem().SetCaption(this.OptionsMenu.AddSerialMenuItemCaption).SetEnabled(this.AddingSerialEnabled),
          menuState.GetFirst());
      // The edit item reads as preview when multi-select is enabled, and it is enabled when either
      // editing or preview is allowed.
      if((this.OptionsBehavior.AllowEditRows || this.OptionsBehavior.AllowRowPreview) && this.IsCurrentRowEditing == false)
        MenuItemStateHelper.AddMenuItemWithState(customMenuItems, this.GetEditItemMenuItem().SetCaption(this.IsMultiSelectEnabled() ?
          this.OptionsMenu.PreviewMenuItemCaption : this.OptionsMenu.EditMenuItemCaption).SetEnabled(this.EditingEnabled || this.PreviewEnabled), 
          menuState.GetSecond());
      if(((ColumnViewOptionsBehavior)this.OptionsBehavior).AllowDeleteRows != DevExpress.Utils.DefaultBoolean.False && this.IsCurrentRowEditing == false) {
        MenuItemStateHelper.AddMenuItemWithState(customMenuItems, this.GetDeleteSelectedItemsMenuItem().SetCaption(this.OptionsMenu.DeleteMenuItemCaption).SetEnabled(this.DeletingEnabled),
          menuState.GetThird());
      }
      CustomSublistMenuItemsEventArgs args = new CustomSublistMenuItemsEventArgs(customMenuItems);
      this.RaiseCustomSublistMenuItems(args);
      // When any sublist item remains after the handlers, the first one starts a group, separating
      // the sublist items from the base items added after them.
      if(customMenuItems.Count > 0)
        customMenuItems[0].BeginGroup = true;
      foreach (DXMenuItem item in customMenuItems)
        menuItems.Add(item);

      base.AddRowMenuItems(menuItems, rowHandle);
    }

    protected override void RaiseAddSerial (object sender, EventArgs e) {
      // The serial flag is set before base handling and stays set until ClearCurrentRowEditingInfo
      // clears it.
      if (this.AddingSerialEnabled) {
        this.StartedSerialOperation = true;
      }
      base.RaiseAddSerial (sender, e);
    }

    public IList<int> GetAllSelectedId(bool sort = false) {
      // Passes true to GetSelectedItems and maps the selected items to their values under "ID"
      // through ToListOfIds.
      var selectedIndexes = this.GetSelectedItems(true);
      return selectedIndexes.ToListOfIds("ID");
    }

    #endregion

  }

}
