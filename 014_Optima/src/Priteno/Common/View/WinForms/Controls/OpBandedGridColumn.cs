/*
 * Extends the DevExpress banded grid column with the project's column interfaces and behavior. It
 * supplies its own column and filter option objects through the Create overrides, and the
 * OptionsColumn and OptionsFilter casts depend on those overrides. Visibility and
 * layout-serialization decisions are handed to a ColumnVisibilityController built around the
 * column. Changes to Visible or VisibleIndex that actually show or hide the column are reported to
 * an owning OpBandedGridView. Summary types forbidden by the Disable*Summary options are cleared
 * when those options change or when ApplyDefaultSummaryType runs.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.Data;
using DevExpress.Data.Utils;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using Grid.Columns;
using GridViewContracts;
using Optima.Common.Helpers;
using Priteno.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.GridViews.Options.Column;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using ControlsConfig = Optima.Common.View.WinForms.Controls.ControlsConfig;
using OpBandedGridView = Optima.Common.View.WinForms.Controls.GridViews.OpBandedGridView;

using IEditableDataViewer = Optima.Common.View.WinForms.Controls.IEditableDataViewer;
using IGridColumn = Optima.Common.View.WinForms.Controls.IGridColumn;
using IListColumn = Optima.Common.View.WinForms.Controls.IListColumn;
using IUserColumn = Optima.Common.View.WinForms.Controls.IUserColumn;
using OpOptionsColumn = Optima.Common.View.WinForms.Controls.GridViews.Options.Column.OpOptionsColumn;
using OpOptionsColumnFilter = Optima.Common.View.WinForms.Controls.GridViews.Options.Column.OpOptionsColumnFilter;
namespace Priteno.Common.View.WinForms.Controls
{
  /// <summary>
  /// Kolumna <see cref="OpBandedGridView"/>
  /// </summary>
  public class OpBandedGridColumn : BandedGridColumn, IGridColumn, IListColumn, IUserColumn
  {
    #region Fields & properties

    /// <summary>
    /// Built in the constructor around this column; it serves ApplyAllowShowColumnSetting,
    /// SetVisibilityIncludingGrouping and layout serialization.
    /// </summary>
    private readonly ColumnVisibilityController columnDefaults;
    private readonly StringHelper stringHelper = new StringHelper();
    private int maxPrintoutWidth = 200;
    private bool showValueAsDataSourceOrder = false;
    private bool visibleInDefaultLayout = false;
    private bool allowShowAsCustomizationItem = true;
    private bool isUserColumn = false;
    /// <summary>
    /// Starts as an empty array, so readers need no null check unless a caller assigns null.
    /// </summary>
    private string[] styleFieldNames = new string[0];
    private bool unboundTypeSet = false;
    #endregion

    public OpBandedGridColumn()
    {
      columnDefaults = new ColumnVisibilityController(this);
    }

    /// <summary>
    /// Null when the owning view does not implement IEditableDataViewer.
    /// </summary>
    IEditableDataViewer IListColumn.DataViewer
    {
      get { return View as IEditableDataViewer; }
    }

    HorzAlignment IGridColumn.DefaultValueAlignment
    {
      get { return base.DefaultValueAlignment; }
    }

    bool IGridColumn.ExportAsText
    {
      get { return OptionsColumn.ExportAsText; }
      set { OptionsColumn.ExportAsText = value; }
    }

    bool IGridColumn.IsCustomizationAllowShow
    {
      get { return allowShowAsCustomizationItem; }
      set { allowShowAsCustomizationItem = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    string IGridColumn.PrefixFieldName
    {
      get { return string.Empty; }
    }

    /// <summary>
    /// Maksymalna szerokość kolumny na wydruku
    /// </summary>
    [DefaultValue(200)]
    [Description(@"Maksymalna szerokość kolumny na wydruku")]
    [Category("Behavior")]
    public int MaxPrintoutWidth
    {
      get { return maxPrintoutWidth; }
      set { maxPrintoutWidth = value; }
    }

    /// <summary>
    /// For this column, the interface members ShowValueAsYesNo and EditableInEip are fixed to
    /// false.
    /// </summary>
    bool IGridColumn.ShowValueAsYesNo { get { return false; } }

    bool IGridColumn.VisibleInDefaultLayout
    {
      get { return visibleInDefaultLayout; }
      set { visibleInDefaultLayout = value; }
    }

    string IGridColumn.GetExportCaption()
    {
      // The export caption joins the owning band caption and the column caption with " - " through
      // StringHelper.JoinNonEmpty. OwnerBand is read without a check.
      return stringHelper.JoinNonEmpty(" - ", OwnerBand.Caption, Caption);
    }

    bool IGridColumn.EditableInEip
    {
      get { return false; }
    }

    void IGridColumn.ApplyAllowShowColumnSetting(bool allowShow, bool columnAllowShowBeforeCustomization)
    {
      columnDefaults.ApplyVisibility(allowShow, columnAllowShowBeforeCustomization);
    }

    void IGridColumn.SetVisibilityIncludingGrouping(bool visibility)
    {
      columnDefaults.ApplyGroupedVisibility(visibility);
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsUserColumn
    {
      get { return isUserColumn; }
      set { isUserColumn = value; }
    }

    #region StyleFieldNames

    /// <summary>
    /// Nazwy pól decydujących o stylu (kolor tła i czcionki) komórki.
    /// Wartości w polach powinny być w formacie OpAppearance.FlagValues.
    /// </summary>
    [Category("Data")]
    [Description("Nazwy pól określających styl kolumny")]
    public string[] StyleFieldNames
    {
      get { return styleFieldNames; }
      set { styleFieldNames = value; }
    }

    /// <summary>
    /// ResetStyleFieldNames and ShouldSerializeStyleFieldNames follow the designer naming pattern.
    /// The property is written to designer code only when it holds at least one name, and a reset
    /// restores the empty array.
    /// </summary>
    private void ResetStyleFieldNames()
    {
      StyleFieldNames = new string[0];
    }

    private bool ShouldSerializeStyleFieldNames()
    {
      return StyleFieldNames != null && StyleFieldNames.Length > 0;
    }

    #endregion

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool UnboundTypeSet
    {
      get { return unboundTypeSet; }
      set { unboundTypeSet = value; }
    }

    [DefaultValue("")]
    [XtraSerializableProperty]
    [DXCategory("Data")]
    [Editor("DevExpress.XtraGrid.Design.GridColumnNameEditor, DevExpress.XtraGrid.v24.2.Design", typeof(UITypeEditor))]
    [TypeConverter("DevExpress.XtraGrid.TypeConverters.FieldNameTypeConverter, DevExpress.XtraGrid.v24.2.Design")]
    [Description("Gets or sets the name of the database field assigned to the current column.")]
    public new string FieldName
    {
      get { return base.FieldName; }
      set
      {
        // Null or empty names pass through unchanged. Otherwise, with
        // ControlsConfig.UseLowerCaseFieldNames on, a name such as "Kwota" is stored as "kwota".
        if (!string.IsNullOrEmpty(value) && ControlsConfig.UseLowerCaseFieldNames)
          base.FieldName = value.ToLowerInvariant();
        else
          base.FieldName = value;
      }
    }

    public override bool Visible
    {
      get
      {
        return base.Visible;
      }
      set
      {
        var oldVisibility = base.Visible;
        // VisibleIndex is read after this assignment, so the view is notified only when the index
        // has followed the change. Hiding (true to false) notifies only if VisibleIndex is now
        // negative. Showing (false to true) notifies only if it is now zero or more. An unchanged
        // value never notifies.
        base.Visible = value;

        // Dzięki temu, że taka konstrukcja jest MUSI zaktualizować się current column (tylko z powodu visible)
        if (oldVisibility != value && oldVisibility == (VisibleIndex < 0))
        {
          var opBandedGridView = View as OpBandedGridView;
          if (opBandedGridView != null)
            opBandedGridView.OnColumnVisibilityChanged(this);
        }
      }
    }

    public override int VisibleIndex
    {
      get
      {
        return base.VisibleIndex;
      }
      set
      {
        // Both old values are captured before the base setter runs. With oldVisibleIndex -1, value
        // 3 and the column not visible before, the view is notified. With oldVisibleIndex 2, value
        // -1 and the column visible before, it is notified. Moving from 2 to 5 does not notify.
        int oldVisibleIndex = base.VisibleIndex;
        bool oldVisible = Visible;
        base.VisibleIndex = value;

        if ((oldVisibleIndex < 0 && value >= 0 && !oldVisible) ||
          // W przypadku chowania (samej kolumny pozostawiając visible = true) ustawiana jest wartość -1 jest też sytuacja odwrotna
          (oldVisibleIndex >= 0 && value < 0 && oldVisible))
        {
          // Dzięki temu, że taka konstrukcja jest MUSI zaktualizować się current column
          var opBandedGridView = View as OpBandedGridView;
          if (opBandedGridView != null)
            opBandedGridView.OnColumnVisibilityChanged(this);
        }
      }
    }

    [Category("Options")]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloned)]
    [Description("Provides access to the column's options.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new OpOptionsColumn OptionsColumn
    {
      // The cast holds because CreateOptionsColumn below supplies an OpOptionsColumn.
      get { return (OpOptionsColumn)base.OptionsColumn; }
    }
    
    [Category("Options")]
    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cloned)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Provides access to the filter options for the current column.")]
    public new OpOptionsColumnFilter OptionsFilter
    {
      // Likewise, this cast relies on CreateOptionsFilter returning an OpOptionsColumnFilter.
      get { return (OpOptionsColumnFilter)base.OptionsFilter; }
    }


    protected override OptionsColumn CreateOptionsColumn()
    {
      return new OpOptionsColumn();
    }

    protected override OptionsColumnFilter CreateOptionsFilter()
    {
      return new OpOptionsColumnFilter(this);
    }
    
    protected override bool GetAllowSort()
    {
      // When the view is an IGridViewFacade, ImmitateLevelDefault is true only while the base sort
      // check runs. The finally block sets it back to false even if the check throws, whatever
      // value it held before.
      var tbView = View as IGridViewFacade;
      if (tbView != null)
        tbView.ImmitateLevelDefault = true;
      try
      {
        return base.GetAllowSort();
      }
      finally
      {
        if (tbView != null)
          tbView.ImmitateLevelDefault = false;
      }
    }

    protected override bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id)
    {
      // The controller answers first for the property names it handles; all others fall through to
      // the base rule. columnDefaults is tested for null because a virtual override can run from
      // the base constructor before this class's constructor assigns the field.
      bool result;
      if (columnDefaults != null && columnDefaults.TryGetColumnOption(propertyName, out result))
        return result;

      return base.OnAllowSerializationProperty(options, propertyName, id);
    }

    protected override void OnOptionsChanged(object sender, BaseOptionChangedEventArgs e)
    {
      // Turning on a Disable*Summary option clears the summary only when the option matches the
      // current type. For example, with a Sum summary, setting DisableSumSummary to true makes it
      // None. Turning an option off, or disabling a different type, leaves the summary unchanged.
      // This check runs before the base handler.
      if ( e.Name == @"DisableAverageSummary" && SummaryItem.SummaryType == SummaryItemType.Average ||
        e.Name == @"DisableCountSummary" && SummaryItem.SummaryType == SummaryItemType.Count ||
        e.Name == @"DisableMaxSummary" && SummaryItem.SummaryType == SummaryItemType.Max ||
        e.Name == @"DisableMinSummary" && SummaryItem.SummaryType == SummaryItemType.Min ||
        e.Name == @"DisableSumSummary" && SummaryItem.SummaryType == SummaryItemType.Sum)
      {
        if (Convert.ToBoolean(e.NewValue))
          SummaryItem.SummaryType = SummaryItemType.None;
      }
      base.OnOptionsChanged(sender, e);
    }

    /// <summary>
    /// Włącza, wyłącza usiąganie wartości wprost ze źródła danych ( wykorzysta unbound column )
    /// </summary>
    [Browsable(true)]
    [DefaultValue(false)]
    [Category("Data")]
    [Description(@"Określa, czy wyświetlać kolejność z dataSourca")]
    public bool ShowValueAsDataSourceOrder
    {
      get {return showValueAsDataSourceOrder;}
      set
      {
        //Tak dla pewności, jeżeli ktoś by coś ustawił
        if (showValueAsDataSourceOrder == value)
          return;

        // The early return above leaves UnboundType untouched when the value is unchanged. True
        // makes the column unbound Integer and disables the average, max, min and sum summaries.
        // False restores Bound and re-enables those four. DisableCountSummary stays as it is in
        // both cases.
        showValueAsDataSourceOrder = value;
        UnboundType = value ? UnboundColumnType.Integer : UnboundColumnType.Bound;
        OptionsColumn.DisableAverageSummary = OptionsColumn.DisableMaxSummary = OptionsColumn.DisableMinSummary =
          OptionsColumn.DisableSumSummary = value;
      }
    }

    protected override void Assign(GridColumn column)
    {
      // After the base copy, the three custom properties are taken from another
      // OpBandedGridColumn. ShowValueAsDataSourceOrder goes through its setter, so UnboundType and
      // the summary flags follow it. StyleFieldNames shares the same array instance.
      base.Assign(column);
      var bgc = column as OpBandedGridColumn;
      if (bgc != null)
      {
        MaxPrintoutWidth = bgc.MaxPrintoutWidth;
        ShowValueAsDataSourceOrder = bgc.ShowValueAsDataSourceOrder;
        StyleFieldNames = bgc.StyleFieldNames;
      }
    }

    internal void ApplyDefaultSummaryType()
    {
      // DisableAllSummaries clears any summary type. Otherwise a type is cleared only when its own
      // Disable option is set. Unlike OnOptionsChanged, this also covers Count and the
      // all-summaries flag.
      if (OptionsColumn.DisableAllSummaries || OptionsColumn.DisableAverageSummary && SummaryItem.SummaryType == SummaryItemType.Average ||
        OptionsColumn.DisableCountSummary && SummaryItem.SummaryType == SummaryItemType.Count ||
        OptionsColumn.DisableMaxSummary && SummaryItem.SummaryType == SummaryItemType.Max ||
        OptionsColumn.DisableMinSummary && SummaryItem.SummaryType == SummaryItemType.Min ||
        OptionsColumn.DisableSumSummary && SummaryItem.SummaryType == SummaryItemType.Sum)
      {
        SummaryItem.SummaryType = SummaryItemType.None;
      }
    }

    public override AnnotationAttributes ColumnAnnotationAttributes
    {
      get
      {
        try
        {
          // On ArgumentException, AnnotationAttributes.Reset is called and the base getter is
          // retried once. A second failure propagates.
          return base.ColumnAnnotationAttributes;
        }
        catch (ArgumentException)
        {
          AnnotationAttributes.Reset(); // Jeżeli static ctor AnnotationAttributes nie jest zresetowany to wyrzuca ArgumentException. Reset utworzy tę instancję.
          return base.ColumnAnnotationAttributes;
        }
      }
    }
    
    /// <summary>
    /// Gives code in this assembly access to the protected base FilterFieldName.
    /// </summary>
    internal string GetFilterFieldName() => base.FilterFieldName;

    FormatInfo IListColumn.DisplayFormat
    {
      get { return base.DisplayFormat; }
    }

    ColumnFilterMode IListColumn.FilterMode
    {
      get { return base.FilterMode; }
      set { base.FilterMode = value; }
    }
  }
}
