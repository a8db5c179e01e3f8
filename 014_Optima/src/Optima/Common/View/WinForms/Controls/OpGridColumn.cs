/*
 * Extends the DevExpress grid column with extra settings that can be set in the designer: a prefix
 * field with its width and margin, lists of format, required, sort and style field names, field
 * names for in-place edited attribute values, a printout width cap and a header icon. Explicit
 * interface members expose this state to grid-view infrastructure, such as best-fit widths and
 * edit rights. Visibility is delegated to a ColumnVisibilityController built in the constructor,
 * and that controller also decides first which properties are layout-serialized. The Visible and
 * VisibleIndex setters notify an owning OpGridViewBase when the shown state really changes.
 * Disabled-summary flags clear a matching summary type, both when a flag changes and on request.
 */
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Grid.Columns;
using GridViewContracts;
using log4net;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.GridViews.Infrastructure;
using Optima.Common.View.WinForms.Controls.GridViews.Options.Column;
using System;
using System.ComponentModel;
using System.Drawing;

using OpGridColumnHeaderIcon = Priteno.Common.View.WinForms.Controls.GridViews.Infrastructure.OpGridColumnHeaderIcon;
namespace Optima.Common.View.WinForms.Controls
{
	public class OpGridColumn : GridColumn, IGridColumn, IListColumn, IUserColumn, Optima.Common.View.WinForms.Controls.Infrastructure.IBestFittableGridColumn, IEditableAttributeValueListColumn
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(OpGridColumn));

		/// <summary>
		/// Created in the constructor and used for visibility changes and serialization decisions.
		/// OnAllowSerializationProperty still null-checks it, so a call that arrives before the
		/// constructor body has assigned it falls through to the base logic.
		/// </summary>
		private readonly ColumnVisibilityController visibilityController_;
		private string formatFields_ = string.Empty;
		private string[] requiredFields_ = new string[0];
		private string prefixFieldName_ = string.Empty;
		/// <summary>
		/// These initial values must stay equal to the DefaultValue attributes on PrefixMargin (5)
		/// and PrefixWidth (20). Otherwise the designer would treat defaults as changed values, or
		/// the reverse.
		/// </summary>
		private int prefixMargin_ = 5;
		private int prefixWidth_ = 20;
		private bool showValueAsYesNo_;
		private OpGridColumn thisPrecedingColumn_;
		private string objectBehindRecordsetFieldName_ = string.Empty;
		private string[] sortFieldNames_ = new string[0];
		/// <summary>
		/// Matches DefaultValue(200) on MaxPrintoutWidth.
		/// </summary>
		private int maxPrintoutColumnWidth_ = 200;
		private string[] valueSeparators_ = new string[0];
		private bool showValueAsDataSourceOrder_;
		private bool visibleInDefaultLayout;
		/// <summary>
		/// Starts as true. It is only read and written through
		/// IGridColumn.IsCustomizationAllowShow.
		/// </summary>
		private bool isCustomizationAllowShow = true;
		/// <summary>
		/// Read-only and serialized as Content, so the designer writes the icon's own properties
		/// into this single instance rather than replacing it.
		/// </summary>
		private readonly OpGridColumnHeaderIcon headerIcon_ = new OpGridColumnHeaderIcon();
		private Rectangle headerRectangle_ = Rectangle.Empty;
		private bool isUserColumn_;
		private string[] styleFieldNames_ = new string[0];
		private bool unboundTypeSet_;
		private string attributeDataFieldName_ = string.Empty;
		private string editableAttributeDefinitionFieldName_ = string.Empty;
		private string editableAttributeValueFieldName_ = string.Empty;
		private string editableAttributeValueFormattedFieldName_ = string.Empty;

		public OpGridColumn()
		{
			visibilityController_ = new ColumnVisibilityController(this);
		}

		IEditableDataViewer IListColumn.DataViewer
		{
			// Returns null when the owning view does not implement IEditableDataViewer, because
			// the cast uses 'as'.
			get { return View as IEditableDataViewer; }
		}

		DevExpress.Utils.HorzAlignment IGridColumn.DefaultValueAlignment
		{
			get { return DefaultValueAlignment; }
		}

		bool IGridColumn.ExportAsText
		{
			get { return OptionsColumn.ExportAsText; }
			set { OptionsColumn.ExportAsText = value; }
		}

		bool IGridColumn.IsCustomizationAllowShow
		{
			get { return isCustomizationAllowShow; }
			set { isCustomizationAllowShow = value; }
		}

		string IGridColumn.PrefixFieldName
		{
			get { return PrefixFieldName; }
		}

		bool IGridColumn.VisibleInDefaultLayout
		{
			get => visibleInDefaultLayout;
			set => visibleInDefaultLayout = value;
		}

		string IGridColumn.GetExportCaption()
		{ return Caption; }

		bool IGridColumn.EditableInEip
		{
			get
			{
				// In-place editing needs both the view-level Editable flag and this column's
				// AllowEdit. Either one set to false makes the column read-only.
				return View.OptionsBehavior.Editable && OptionsColumn.AllowEdit;
			}
		}

		void IGridColumn.ApplyAllowShowColumnSetting(bool allowShow, bool columnAllowShowBeforeCustomization)
		{
			// The controller receives the current allowShow setting together with the value it had
			// before customization, so it can decide how to restore the column.
			visibilityController_.ApplyVisibility(allowShow, columnAllowShowBeforeCustomization);
		}

		void IGridColumn.SetVisibilityIncludingGrouping(bool visibility)
		{
			visibilityController_.ApplyGroupedVisibility(visibility);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsUserColumn
		{
			get => isUserColumn_;
			set => isUserColumn_ = value;
		}

        [Description("Nazwy pól określających styl kolumny")]
        [Category("Data")]
        public string[] StyleFieldNames
        {
            get => styleFieldNames_;
            set => styleFieldNames_ = value;
        }

        /// <summary>
        /// Found by name through the component-model ResetX/ShouldSerializeX convention.
        /// ShouldSerialize returns false for a null or empty array, so only non-empty lists are
        /// written to designer code.
        /// </summary>
        void ResetStyleFieldNames()
        {
            StyleFieldNames = new string[0];
        }

        bool ShouldSerializeStyleFieldNames()
        {
            return StyleFieldNames != null && StyleFieldNames.Length > 0;
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool UnboundTypeSet
		{
            get => unboundTypeSet_;
            set => unboundTypeSet_ = value;
        }

        int Optima.Common.View.WinForms.Controls.Infrastructure.IBestFittableGridColumn.CustomImageWidth
		{
			get
			{
				// Reserves image space only when custom images are allowed. In that case the
				// option's maximum width is used, not the width of an actual image.
				return OptionsColumn.AllowCustomImage ? OptionsColumn.MaxCustomImageWidth : 0;
			}
		}

		int Optima.Common.View.WinForms.Controls.Infrastructure.IBestFittableGridColumn.CustomImageMargin
		{
			// A fixed 4-pixel margin next to a custom image, or none when custom images are off.
			get { return OptionsColumn.AllowCustomImage ? 4 : 0; }
		}

		int Optima.Common.View.WinForms.Controls.Infrastructure.IBestFittableGridColumn.PrefixWidth
		{
			// With an empty PrefixFieldName this returns 0, even though PrefixWidth still holds
			// 20. Best fit then reserves no prefix space. Once a prefix field is set, the
			// configured width is used.
			get { return string.IsNullOrEmpty(PrefixFieldName) ? 0 : PrefixWidth; }
		}

		int Optima.Common.View.WinForms.Controls.Infrastructure.IBestFittableGridColumn.PrefixMargin
		{
			get { return string.IsNullOrEmpty(PrefixFieldName) ? 0 : PrefixMargin; }
		}

        [Description("Nazwa pola z definicją atrybutu, którego wartość jest wyświetlana w kolumnie z możliwością edycji in-place")]
        [Category("Data")]
        [DefaultValue("")]
        [TypeConverter(typeof(Optima.Common.View.WinForms.Controls.Infrastructure.OpColumnFieldNameTypeConverter))]
        public string EditableAttributeDefinitionFieldName
        {
            get => editableAttributeDefinitionFieldName_;
            set => editableAttributeDefinitionFieldName_ = value;
        }

        [Description("Nazwa pola z wartością atrybutu, którego wartość jest wyświetlana w kolumnie z możliwością edycji in-place")]
        [TypeConverter(typeof(Optima.Common.View.WinForms.Controls.Infrastructure.OpColumnFieldNameTypeConverter))]
        [DefaultValue("")]
        [Category("Data")]
        public string EditableAttributeValueFieldName
        {
            get => editableAttributeValueFieldName_;
            set => editableAttributeValueFieldName_ = value;
        }

        [Category("Data")]
        [DefaultValue("")]
        [TypeConverter(typeof(Optima.Common.View.WinForms.Controls.Infrastructure.OpColumnFieldNameTypeConverter))]
        [Description("Nazwa pola z wartością sformatowaną atrybutu, którego wartość jest wyświetlana w kolumnie z możliwością edycji in-place")]
        public string EditableAttributeValueFormattedFieldName
        {
            get => editableAttributeValueFormattedFieldName_;
            set => editableAttributeValueFormattedFieldName_ = value;
        }

		/// <summary>
		/// Switches the column to an unbound Object column that filters on display text.
		/// ResetDefaults undoes exactly these two settings.
		/// </summary>
		void IEditableAttributeValueListColumn.SetDefaults()
		{
			FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			UnboundType = DevExpress.Data.UnboundColumnType.Object;
		}

		void IEditableAttributeValueListColumn.ResetDefaults()
		{
			// Sets filtering back to raw values even if ShowValueAsYesNo had earlier forced
			// DisplayText.
			FilterMode = DevExpress.XtraGrid.ColumnFilterMode.Value;
			UnboundType = DevExpress.Data.UnboundColumnType.Bound;
		}

		/// <summary>
		/// Two columns are equal if object.Equals says so, or if both are non-null and share a
		/// non-empty FieldName. The name comparison with == is case-sensitive. Two different
		/// columns that both have an empty FieldName are never equal.
		/// </summary>
		public static bool ColumnEquals(GridColumn column1, GridColumn column2)
		{
			if (object.Equals(column1, column2))
				return true;
			else
				return column1 != null && column2 != null && !string.IsNullOrEmpty(column1.FieldName) && column1.FieldName == column2.FieldName;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Provides access to the column's options.")]
		[Category("Options")]
		[XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cached)]
		public new OpOptionsColumn OptionsColumn
		{
			// CreateOptionsColumn creates an OpOptionsColumn, which this 'as' cast relies on. If
			// the base options were of another type, this would return null.
			get { return base.OptionsColumn as OpOptionsColumn; }
		}

		[Category("Options")]
		[XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.Cached)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Provides access to the filter options for the current column.")]
		public new OpOptionsColumnFilter OptionsFilter
		{
			get
			{
				// Relies on CreateOptionsFilter creating an OpOptionsColumnFilter.
				return base.OptionsFilter as OpOptionsColumnFilter;
			}
		}

		[DXCategory("Data")]
		[DefaultValue("")]
		[TypeConverter(typeof(Optima.Common.View.WinForms.Controls.Infrastructure.OpColumnFieldNameTypeConverter))]
		[Description("Gets or sets the name of the database field assigned to the current column.")]
		public new string FieldName
		{
			get { return base.FieldName; }
			set
			{
				// When ControlsConfig.UseLowerCaseFieldNames is on, non-empty names are stored in
				// lower case, for example "Kod" becomes "kod". This property hides the base one
				// with 'new', so code that sets FieldName through a GridColumn reference skips the
				// lowercasing.
				if (!string.IsNullOrEmpty(value) && ControlsConfig.UseLowerCaseFieldNames)
				{ base.FieldName = value.ToLowerInvariant(); }
				else
				{ base.FieldName = value; }
			}
		}

		[Category("Data")]
		[DefaultValue("")]
		[TypeConverter(typeof(Optima.Common.View.WinForms.Controls.Infrastructure.OpColumnFieldNameTypeConverter))]
		[Description("Gets or sets the name of the database field assigned to the current column.")]
		public new string FieldNameSortGroup
		{
			// Redeclared only to attach this class's designer attributes and type converter.
			// Values pass straight through to the base.
			get { return base.FieldNameSortGroup; } set { base.FieldNameSortGroup = value; }
		}

		[Category("Data")]
		[DefaultValue("")]
		[Description("Tylko do edycji in-place na rekordsetach! Nazwa pola w obiekcie odpowiadającego polu FieldName dla rekordseta.")]
		public string ObjectBehindRecordsetFieldName
		{
            get => objectBehindRecordsetFieldName_;
            set => objectBehindRecordsetFieldName_ = value;
		}

		[Category("Data")]
		[Description("Lista pól ze źródła danych, które mają być wstawione do wyrażenia w DisplayFormat (ma znaczenie tylko dla kolumn z UnboundType.String)")]
		[Browsable(true)]
		[DefaultValue("")]
		public string FormatFields
		{
            get => formatFields_;
            set => formatFields_ = value;
		}

        [Category("Data")]
        [Description("Lista dodatkowych pól wymaganych przez kolumnę")]
        public string[] RequiredFields
        {
            get => requiredFields_;
            set => requiredFields_ = value;
        }

        void ResetRequiredFields()
        {
            RequiredFields = new string[0];
        }

        bool ShouldSerializeRequiredFields()
        {
            return RequiredFields != null && RequiredFields.Length > 0;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Ikonka w nagłówku kolumny")]
		[Category("Appearance")]
		public OpGridColumnHeaderIcon HeaderIcon
		{
			// Get-only. Callers change the icon through its properties, never by swapping the
			// instance.
			get { return headerIcon_; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal Rectangle HeaderRectangle
		{
            // Internal and hidden from the designer and from serialization.
            get => headerRectangle_;
            set => headerRectangle_ = value;
		}


		[DefaultValue(false)]
		[Description("Określa, czy w trybie edycji EIP kolumna może być edytowana natychmiast, bez włączania standardowego trybu edycji wiersza")]
		[Category("Behavior")]
		public bool ImmediateEip { get; set; }

		[Description("Nazwa pola w źródle danych, które jest przypisane do prefiksu kolumny")]
		[Browsable(true)]
		[DefaultValue("")]
		[Category("Data")]
		public string PrefixFieldName
		{
            get => prefixFieldName_;
            set => prefixFieldName_ = value;
		}

		[Description("Margines prefiksu kolumny")]
		[Browsable(true)]
		[DefaultValue(5)]
		[XtraSerializableProperty]
		[Category("Appearance")]
		public int PrefixMargin
		{
            get => prefixMargin_;
            set => prefixMargin_ = value;
		}

		[Browsable(true)]
		[Category("Appearance")]
		[Description("Szerokość prefiksu kolumny")]
		[DefaultValue(20)]
		[XtraSerializableProperty]
		public int PrefixWidth
		{
            get => prefixWidth_;
            set => prefixWidth_ = value;
		}

        [Description("Określa, czy zamieniać wartości 1 i 0 na \"Tak\" i \"Nie\"")]
        [Category("Data")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool ShowValueAsYesNo
        {
            get => showValueAsYesNo_;
            set
            {
                // Setting true forces DisplayText filtering, so the filter works on the shown
                // text. Setting false leaves FilterMode as it was.
                showValueAsYesNo_ = value;
                if (showValueAsYesNo_)
                {
                    FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
                }
            }
        }

		[DefaultValue(false)]
		[Description("Określa, czy wyświetlać kolejność z dataSourca")]
		[Browsable(true)]
		[Category("Data")]
		public bool ShowValueAsDataSourceOrder
		{
            get => showValueAsDataSourceOrder_;
            set
            {
                // Acts only on a real change, so assigning the current value keeps UnboundType and
                // the summary flags untouched.
                if (showValueAsDataSourceOrder_ != value)
                {
                    showValueAsDataSourceOrder_ = value;
                    // True makes this an unbound Integer column and disables average, max, min and
                    // sum summaries, while Count stays available. False goes back to Bound and
                    // re-enables those four flags, even if they had been disabled on their own
                    // before.
                    UnboundType = value ? DevExpress.Data.UnboundColumnType.Integer : DevExpress.Data.UnboundColumnType.Bound;
                    OptionsColumn.DisableAverageSummary = value;
                    OptionsColumn.DisableMaxSummary = value;
                    OptionsColumn.DisableMinSummary = value;
                    OptionsColumn.DisableSumSummary = value;
                }
            }
		}

		[Description("Określa, czy podczas grupowania po tej kolumnie jako nagłówek grupy wyświetlać wartość CustomizationCaption zamiast Caption")]
		[DefaultValue(false)]
		[Category("Appearance")]
		public bool UseCustomizationCaptionAsGroupCaption { get; set; }

        public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				// The notification fires only if the value changed and VisibleIndex afterwards
				// shows the change. Hiding fires when the index is now negative; showing fires
				// when the index is now zero or more.
				var wasVisible = base.Visible;
				base.Visible = value;
				if (wasVisible != value && wasVisible == (VisibleIndex < 0))
				{
					if (View is OpGridViewBase vwb)
					{ vwb.OnColumnVisibilityChanged(this); }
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
				// The view is notified only when the index crosses zero in a way that changes the
				// shown state. Going from -1 to 3 while Visible was false counts as showing. Going
				// from 2 to -1 while Visible was true counts as hiding. Going from 2 to 5 fires
				// nothing.
				var wasVisible = base.VisibleIndex;
				var wasVisibleVisibility = Visible;
				base.VisibleIndex = value;
				if ((wasVisible < 0 && value >= 0 && !wasVisibleVisibility) || (wasVisible >= 0 && value < 0 && wasVisibleVisibility))
				{
					if (View is OpGridViewBase vwb)
					{ vwb.OnColumnVisibilityChanged(this); }
				}
			}
		}

		[Category("Behavior")]
		[DefaultValue(null)]
		[Description("Kolumna, za którą zostanie umieszczona dana kolumna po wczytywaniu starszego layoutu, który jej nie zawiera")]
		public OpGridColumn PrecedingColumn
		{
			get
			{
                return thisPrecedingColumn_;
            }
			set
			{
                // Holds a direct reference to another column. Assign copies this reference as is.
                thisPrecedingColumn_ = value;
            }
		}

		[Description("Nazwy pól, po których kolumna będzie sortowana. Można dodać ASC lub DESC.")]
		[Category("Data")]
		public string[] SortFieldNames
		{
            get => sortFieldNames_;
            set => sortFieldNames_ = value;
		}

		[Description("Maksymalna szerokość kolumny na wydruku")]
		[DefaultValue(200)]
		[Category("Behavior")]
		public int MaxPrintoutWidth
		{
            get => maxPrintoutColumnWidth_;
            set => maxPrintoutColumnWidth_ = value;
		}

        void ResetSortFieldNames()
        {
            SortFieldNames = new string[0];
        }

        bool ShouldSerializeSortFieldNames()
        {
            return SortFieldNames != null && SortFieldNames.Length > 0;
        }

        internal string GetFilterFieldName()
		{
			// Exposes the protected FilterFieldName to code in the same assembly.
			return FilterFieldName;
		}

		[Description("Separatory wartości, które będą pomijane przy filtrowaniu przez wiersz filtra oraz przy autouzupełnianiu DropDownGrida")]
		[Category("Data")]
		public string[] ValueSeparators
		{
			get { return valueSeparators_; }
			set { valueSeparators_ = value; }
		}

        void ResetValueSeparators()
        {
            ValueSeparators = new string[0];
        }

        bool ShouldSerializeValueSeparators()
        {
            return ValueSeparators != null && ValueSeparators.Length > 0;
        }

        [Description("Nazwa pola z danymi atrybutów wyświetlanych w kolumnie")]
        [Category("Data")]
        [DefaultValue("")]
        [TypeConverter(typeof(Optima.Common.View.WinForms.Controls.Infrastructure.OpColumnFieldNameTypeConverter))]
        public string AttributeDataFieldName
        {
            get => attributeDataFieldName_;
            set => attributeDataFieldName_ = value;
        }

        public void PublicAssign(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            // Gives outside callers access to the protected Assign, including the copy of this
            // class's own properties.
            Assign(column);
        }

        internal void ResetDisabledSummaryTypes()
        {
            // Resets the summary to None when all summaries are disabled, or when the current
            // summary type has its own Disable flag set. For example, SummaryType Min with
            // DisableMinSummary on becomes None. Unlike OnOptionsChanged, this also checks
            // DisableAllSummaries and does not require any summary items.
            if (OptionsColumn.DisableAllSummaries
            || (OptionsColumn.DisableAverageSummary && SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Average)
            || (OptionsColumn.DisableCountSummary && SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Count)
            || (OptionsColumn.DisableMaxSummary && SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Max)
            || (OptionsColumn.DisableMinSummary && SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Min)
            || (OptionsColumn.DisableSumSummary && SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Sum))
            {
                SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.None;
            }
        }

        protected override OptionsColumnFilter CreateOptionsFilter()
        {
            // Builds the filter options object that the OptionsFilter property casts back to
            // OpOptionsFilter's derived type.
            return new OpOptionsColumnFilter(this);
        }

        protected override OptionsColumn CreateOptionsColumn()
        {
            return new OpOptionsColumn();
        }

        protected override bool GetAllowSort()
        {
            var view = View as IGridViewFacade;
            if (view != null)
            {
                // ImmitateLevelDefault is set only while the base decides whether sorting is
                // allowed. The finally block clears it again even if the base call throws, so the
                // flag never stays set afterwards.
                view.ImmitateLevelDefault = true;
            }

            try
            {
                return base.GetAllowSort();
            }
            finally
            {
                if (view != null)
                {
                    view.ImmitateLevelDefault = false;
                }
            }
        }

        protected override FilterPopupMode GetFilterPopupMode()
        {
            // An explicit popup mode is returned unchanged. Default becomes DateSmart for DateTime
            // and DateTime? columns, and CheckedList for every other type.
            var mode = OptionsFilter.FilterPopupMode;
            if (mode == FilterPopupMode.Default &&
                (this.ColumnType.Equals(typeof(DateTime)) || this.ColumnType.Equals(typeof(Nullable<DateTime>))))
            {
                mode = FilterPopupMode.DateSmart;
            }
            if (mode == FilterPopupMode.Default)
                mode = FilterPopupMode.CheckedList;
            return mode;
        }

        protected override void Assign(GridColumn column)
        {
            // The base copy runs first, so setters with side effects below, such as
            // ShowValueAsYesNo forcing DisplayText filtering, override values it has just copied.
            base.Assign(column);
            OpGridColumn newColumn = column as OpGridColumn;
            if (newColumn != null)
            {
                MaxPrintoutWidth = newColumn.MaxPrintoutWidth;
                FormatFields = newColumn.FormatFields;
                ObjectBehindRecordsetFieldName = newColumn.ObjectBehindRecordsetFieldName;
                PrecedingColumn = newColumn.PrecedingColumn;
                PrefixFieldName = newColumn.PrefixFieldName;
                PrefixMargin = newColumn.PrefixMargin;
                PrefixWidth = newColumn.PrefixWidth;
                ShowValueAsYesNo = newColumn.ShowValueAsYesNo;
                // Arrays are assigned by reference, so after Assign both columns share the same
                // SortFieldNames, ValueSeparators, RequiredFields and StyleFieldNames instances.
                SortFieldNames = newColumn.SortFieldNames;
                // This setter acts only when the value differs. It then also sets UnboundType
                // (Integer or Bound) and the four summary Disable flags, overwriting what
                // base.Assign copied.
                ShowValueAsDataSourceOrder = newColumn.ShowValueAsDataSourceOrder;
                ValueSeparators = newColumn.ValueSeparators;
                RequiredFields = newColumn.RequiredFields;
                StyleFieldNames = newColumn.StyleFieldNames;
                // HeaderIcon, IsUserColumn, UnboundTypeSet, the attribute field names and
                // UseCustomizationCaptionAsGroupCaption are not in this list, so this column keeps
                // its own values for them.
                ImmediateEip = newColumn.ImmediateEip;
            }
        }

        protected override bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName,
            int id)
        {
            if (visibilityController_ != null)
            {
                bool result;

                // Whenever the controller has an answer for a property name, that answer replaces
                // the base decision.
                if (visibilityController_.TryGetColumnOption(propertyName, out result))
                {
                    return result;
                }
            }

            return base.OnAllowSerializationProperty(options, propertyName, id);
        }

        protected override void OnOptionsChanged(object sender, DevExpress.Utils.Controls.BaseOptionChangedEventArgs e)
        {
            // Changing this option rebuilds the owner view's drop-down editors, but not while the
            // view is loading.
            if (e.Name == "UseUniqueValuesDropDownAsFilterRowEditor")
            {
                if (View is OpGridViewBase ownerView && !((BaseView)ownerView).IsLoading)
                {
                    ownerView.RebuildDropDownEditors();
                }
            }
            else
            {
                // Reacts only when one of the Disable flags changes and the current summary type
                // is the one it disables. For example, with SummaryType Sum, setting
                // DisableSumSummary to true switches the summary to None. Setting a flag to false
                // never restores a summary.
                if (Summary.Count > 0)
                {
                    if ((e.Name == nameof(OpOptionsColumn.DisableAverageSummary) && SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Average)
                    || (e.Name == nameof(OpOptionsColumn.DisableCountSummary) && SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Count)
                    || (e.Name == nameof(OpOptionsColumn.DisableMaxSummary) && SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Max)
                    || (e.Name == nameof(OpOptionsColumn.DisableMinSummary) && SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Min)
                    || (e.Name == nameof(OpOptionsColumn.DisableSumSummary) && SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.Sum))
                    {
                        if (Convert.ToBoolean(e.NewValue) == true)
                        {
                            SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.None;
                        }
                    }
                }
            }
            // Runs for every option change, after the handling above.
            base.OnOptionsChanged(sender, e);
        }

        public override DevExpress.Data.Utils.AnnotationAttributes ColumnAnnotationAttributes
        {
            get
            {
                try
                {
                    return base.ColumnAnnotationAttributes;
                }
                catch (ArgumentException)
                {
                    // After an ArgumentException the annotation cache is reset and the read is
                    // tried once more. A second failure is passed on to the caller.
                    DevExpress.Data.Utils.AnnotationAttributes.Reset();
                    return base.ColumnAnnotationAttributes;
                }
            }
        }

        /// <summary>
        /// Ukrywa kolumnę całkowicie
        /// </summary>
        public void HideColumnAtAll()
        {
            // Hides the column and also blocks the user from showing it again through show/hide or
            // the customization form.
            Visible = false;
            OptionsColumn.AllowShowHide = false;
            OptionsColumn.ShowInCustomizationForm = false;
        }

        /// <summary>
        /// Ukrywa kolumnę w oknach customizacji
        /// </summary>
        public void HideColumnForCustomization()
        {
            // Unlike HideColumnAtAll, this leaves Visible unchanged, so a column that is shown
            // stays shown.
            OptionsColumn.AllowShowHide = false;
            OptionsColumn.ShowInCustomizationForm = false;
        }

        /// <summary>
        /// Metoda powoduje, że w sumach pokazywane są funkcje: Liczba (dlatego, że nie potrzebuje wartości nulli), Brak
        /// Używac dlatego, ze ustawienie "Brak" nie pobiera się z layouotu w tej kolumnie...
        /// </summary>
        public void DisableSummariesButCountAndNone()
        {
            OptionsColumn.DisableAverageSummary = true;
            OptionsColumn.DisableMaxSummary = true;
            OptionsColumn.DisableMinSummary = true;
            OptionsColumn.DisableSumSummary = true;
        }

        DevExpress.Utils.FormatInfo IListColumn.DisplayFormat
        {
            get
            {
                return DisplayFormat;
            }
        }

        DevExpress.XtraGrid.ColumnFilterMode IListColumn.FilterMode
        {
            // Plain pass-through to the column's own FilterMode, so setters such as
            // ShowValueAsYesNo and SetDefaults affect what this returns.
            get { return FilterMode; }
            set { FilterMode = value; }
        }
    }
}
