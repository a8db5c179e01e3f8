/*
 * Implements a WinForms lookup control whose value is edited in a drop-down grid, while loading,
 * filtering and inactive-value rules are handled by a wrapped OpGridLookup component. The
 * constructor builds the grid, its view, three columns and the component, then reorders the flow
 * panel. Initialize links the component to the grid and its columns and registers callbacks, so
 * the component asks this control whether a value or display value may be accepted, which filter
 * flags apply and when typed text becomes a non-existing value. SetCheckValue and CheckValue share
 * currentCheckValue to suspend the check while such text is shown. ApplyGlobalSettings hooks popup
 * sizing so the drop-down size is restored and saved per list view and display fields, and Persist
 * unhooks it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.Lookups;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.Settings.Global;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Editors;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Events.ValueArgs;
using Events.FlagArgs;
using Events.TextArgs;

namespace Optima.Common.View.WinForms.Lookups
{
    [Designer(typeof(Optima.Common.View.WinForms.Design.Designers.OpGridLookupControlDesigner))]
    public class OpGridLookupControl : OpLookupControl, IDropDownLookupView, IProviderLookupView, IView, ISupportInactiveValuesLookupView, IPersistDefaultSettings, IPersistGlobalSettings, IApplyGlobalSettings
    {
        /// <summary>
        /// Key under which ValueAccepting handlers are stored in the component's Events list;
        /// CanAcceptValue reads them back from there.
        /// </summary>
        private static readonly object ValueAcceptingEventKey = new object();

        /// <summary>
        /// Parked CheckValue: null means nothing is parked; non-null holds the caller's CheckValue
        /// while base.CheckValue is forced to false because the grid shows text that is not in the
        /// list.
        /// </summary>
        private bool? currentCheckValue;
        /// <summary>
        /// Backing field for DropDownGridVisible, compared in its setter so repeated sets of the
        /// same value do nothing.
        /// </summary>
        private bool showDropDownGrid;
        /// <summary>
        /// Passed to the component as the second flag by GridLookupValueLookupFilter.
        /// </summary>
        private bool ignoreFilterExpressionForValueLookup;
        /// <summary>
        /// Passed to the component as the first flag by GridLookupValueLookupFilter, and exposed
        /// through IDropDownLookupView.
        /// </summary>
        private bool useDropDownFilteringExpressionForValueLookup;

        /// <summary>
        /// Last value that passed the inactive check in CanAcceptValue; while non-null the check is
        /// skipped. OnDropDownGridModified resets it to null.
        /// </summary>
        private object valueLookupAcceptedInactiveUiValue;
        /// <summary>
        /// Display-value counterpart of valueLookupAcceptedInactiveUiValue, used by
        /// CanAcceptDisplayValue; empty means no display value has been accepted yet.
        /// </summary>
        private string descriptionLookupAcceptedInactiveDisplayValue;

        private ControlSettingPersistenceMode persistenceMode;

        /// <summary>
        /// Operator settings collection taken from the last ApplyGlobalSettings call and read and
        /// written by the popup size handlers.
        /// </summary>
        private GlobalViewSettingsCollection settings;
        /// <summary>
        /// True while the popup size handlers are subscribed; it prevents a second subscription and
        /// lets Persist unsubscribe them only once.
        /// </summary>
        private bool IsGlobalSettingsSet;

        private IContainer components;
        private OpGridLookupListView uxDropDownGridView;
        private OpGridLookup Lookup;
        private OpGridColumn uxDropDownEditColumn1;
        private OpGridColumn uxDropDownEditColumn2;
        private OpGridColumn uxDropDownEditColumn3;
        protected OpInnerDropDownGrid uxDropDownGrid;

        public OpGridLookupControl() : this(true) { }

        /// <summary>
        /// InitializeComponent must run first because it creates the grid and component that
        /// WireupChildComponents and ReorderDownControl reorder inside the flow panel.
        /// </summary>
        public OpGridLookupControl(bool createLookupButton)
            : base(createLookupButton)
        {
            this.currentCheckValue = null;
            this.showDropDownGrid = true;
            this.ignoreFilterExpressionForValueLookup = false;
            this.useDropDownFilteringExpressionForValueLookup = false;
            this.valueLookupAcceptedInactiveUiValue = null;
            this.descriptionLookupAcceptedInactiveDisplayValue = string.Empty;
            this.IsGlobalSettingsSet = false;
            this.components = null;

            InitializeComponent();
            WireupChildComponents();
            ReorderDownControl();

            this.PersistenceMode = ControlSettingPersistenceMode.Never;
        }

        #region Grid Lookup API

        /// <summary>
        /// The loading events are forwarded, so subscriptions are stored on the grid lookup
        /// component and not on this control.
        /// </summary>
        public event EventHandler<LookupProviderLoadingEventArgs> DataProviderLoading
        {
            add { this.GridLookupComponent.DataProviderLoading += value; }
            remove { this.GridLookupComponent.DataProviderLoading -= value; }
        }
        public event EventHandler DataProviderLoaded
        {
            add { this.GridLookupComponent.DataProviderLoaded += value; }
            remove { this.GridLookupComponent.DataProviderLoaded -= value; }
        }
        event EventHandler IProviderLookupView.AfterDataProviderLoaded
        {
            add { this.GridLookupComponent.AfterDataProviderLoaded += value; }
            remove { this.GridLookupComponent.AfterDataProviderLoaded -= value; }
        }
        /// <summary>
        /// Write-only; the provider is handed straight to the component, which does the loading.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IListDataProvider DataProvider
        {
            set { this.GridLookupComponent.DataProvider = value; }
        }
        [Browsable(false)]
        public bool IsDataProviderLoaded
        {
            get { return this.GridLookupComponent.IsDataProviderLoaded; }
        }
        public void RefreshData()
        {
            this.GridLookupComponent.RefreshData();
        }

        public void UnloadDataProvider()
        {
            this.GridLookupComponent.UnloadDataProvider();
        }

        #endregion

        #region Inactive values support

        /// <summary>
        /// The inactive-value properties below only forward to the component, which applies them
        /// when it checks items and filters the list.
        /// </summary>
        [Category("Lookup")]
        [Description("Określa, czy dopuszczalne są nieaktywne wartości z tym samym DisplayValue, rozróżniane po kluczach")]
        [DefaultValue(false)]
        public virtual bool AllowAmbiguousInactiveDisplayValues
        {
            get { return this.GridLookupComponent.AllowAmbiguousInactiveDisplayValues; }
            set { this.GridLookupComponent.AllowAmbiguousInactiveDisplayValues = value; }
        }
        [Category("Lookup")]
        [Description("Nazwa pola określającego nieaktywność elementu")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public virtual string InactiveField
        {
            get { return this.GridLookupComponent.InactiveField; }
            set { this.GridLookupComponent.InactiveField = value; }
        }
        [Category("Lookup")]
        [Description("Nazwa właściwości określającej nieaktywność elementu")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public virtual string InactiveProperty
        {
            get { return this.GridLookupComponent.InactiveProperty; }
            set { this.GridLookupComponent.InactiveProperty = value; }
        }
        [Editor(typeof(UIObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ObjectEditorTypeConverter))]
        [Category("Lookup")]
        [Description("Wartość (InactiveField oraz InactiveProperty), dla której element jest nieaktywny")]
        [DefaultValue(1)]
        public object InactiveValue
        {
            get { return this.GridLookupComponent.InactiveValue; }
            set { this.GridLookupComponent.InactiveValue = value; }
        }
        string ISupportInactiveValuesLookupView.InactiveFieldForObjectFilter
        {
            get { return this.GridLookupComponent.InactiveFieldForObjectFilter; }
        }
        [Browsable(false)]
        public bool InactiveValuesSupportEnabled
        {
            get { return this.GridLookupComponent.InactiveValuesSupportEnabled; }
        }
        [Browsable(false)]
        public bool IsInactiveValueSet
        {
            get { return this.GridLookupComponent.IsInactiveValueSet; }
        }
        /// <summary>
        /// Marks the current item as inactive by its key; the component keeps that state, and
        /// IsInactiveValueSet reflects it.
        /// </summary>
        public void SetInactiveCurrentKey(int value)
        {
            this.GridLookupComponent.SetInactiveCurrentKey(value);
        }
        public void SetInactiveCurrentValue(object value)
        {
            this.GridLookupComponent.SetInactiveCurrentValue(value);
        }

        #endregion

        #region Filtering expressions support

        [Description("Wyrażenie filtrujące dla dropdowna. Używane tylko jeśli ustawiona jest właściwość UseDifferentFilteringExpressionForDropDown.")]
        [Category("Lookup")]
        public virtual string DropDownFilteringExpression
        {
            get { return this.GridLookupComponent.DropDownFilteringExpression; }
            set { this.GridLookupComponent.DropDownFilteringExpression = value; }
        }
        /// <summary>
        /// Designer serialization hook: the expression is written to designer code only when it is
        /// not empty, and Reset restores that empty state.
        /// </summary>
        protected virtual bool ShouldSerializeDropDownFilteringExpression()
        {
            return DropDownFilteringExpression != string.Empty;
        }
        protected virtual void ResetDropDownFilteringExpression()
        {
            DropDownFilteringExpression = string.Empty;
        }
        [Description("Czy uzywać innego wyrażenia filtrującego dla dropdowna? Jeśli true - jako filtr zostanie użyte DropDownFilteringExpression, jeśli false - standardowy filtr lookupu.")]
        [Category("Lookup")]
        [DefaultValue(false)]
        public virtual bool UseDifferentFilteringExpressionForDropDown
        {
            get { return this.GridLookupComponent.UseDifferentFilteringExpressionForDropDown; }
            set { this.GridLookupComponent.UseDifferentFilteringExpressionForDropDown = value; }
        }

        [Description("Wyrażenie filtrujące dla stawiania obiektu z kolekcji. Używane tylko jeśli ustawiona jest właściwość UseValueLookupFilterExpression.")]
        [Category("Lookup")]
        [DefaultValue("")]
        public string ValueLookupFilterExpression
        {
            get { return this.GridLookupComponent.ValueLookupFilterExpression; }
            set { this.GridLookupComponent.ValueLookupFilterExpression = value; }
        }
        [Description("Czy używać osobnego wyrażenia filtrującego - ValueLookupFilterExpression - do stawiania obiektu z kolekcji?")]
        [Category("Lookup")]
        [DefaultValue(false)]
        public bool UseValueLookupFilterExpression
        {
            get { return this.GridLookupComponent.UseValueLookupFilterExpression; }
            set { this.GridLookupComponent.UseValueLookupFilterExpression = value; }
        }

        /// <summary>
        /// Returns this control's own flag rather than the component's, so the flag set on the
        /// control is the one the component sees.
        /// </summary>
        bool IDropDownLookupView.UseDropDownFilteringExpressionForValueLookup
        {
            get { return this.UseDropDownFilteringExpressionForValueLookup; }
        }

        bool IDropDownLookupView.IsNonExistingValueSet
        {
            get { return ((IDropDownLookupView)this.GridLookupComponent).IsNonExistingValueSet; }
        }

        bool IDropDownLookupView.CanAcceptValue(object value, bool isDefault)
        {
            return ((IDropDownLookupView)this.GridLookupComponent).CanAcceptValue(value, isDefault);
        }

        bool IDropDownLookupView.CanAcceptDisplayValue()
        {
            return ((IDropDownLookupView)this.GridLookupComponent).CanAcceptDisplayValue();
        }

        /// <summary>
        /// Places text that is not in the list into the grid. Value-changed notification is raised
        /// only when the grid accepted the text, that is, when SetNonExistingText returned true.
        /// </summary>
        public void SetNonExistingValue(string displayValue)
        {
            bool result = this.DropDownGrid.Properties.SetNonExistingText(displayValue);
            if (result)
            {
                this.BaseLookupComponent.OnValueChanged();
            }
        }

        bool IDropDownLookupView.UseSourceAndObjectFilterExpressions
        {
            get { return this.GridLookupComponent.UseSourceAndObjectFilterExpressions; }
        }
        string IDropDownLookupView.DisplayFieldForSourceFilter
        {
            get { return this.GridLookupComponent.DisplayFieldForSourceFilter; }
        }
        string IDropDownLookupView.DisplayField2ForSourceFilter
        {
            get { return this.GridLookupComponent.DisplayField2ForSourceFilter; }
        }
        string IDropDownLookupView.DisplayField3ForSourceFilter
        {
            get { return this.GridLookupComponent.DisplayField3ForSourceFilter; }
        }
        string IDropDownLookupView.KeyFieldForSourceFilter
        {
            get { return this.GridLookupComponent.KeyFieldForSourceFilter; }
        }

        [DefaultValue("")]
        [Category("Lookup")]
        [Description("Nazwa pola do załadowania opisu w przypadku użycia SkipObjectLoadByDisplayValue")]
        public string DescriptionField
        {
            get { return this.GridLookupComponent.DescriptionField; }
            set { this.GridLookupComponent.DescriptionField = value; }
        }
        #endregion

        #region Events
        
        /// <summary>
        /// Handlers are kept in the Events list under ValueAcceptingEventKey and raised only from
        /// CanAcceptValue, after the inactive check has passed.
        /// </summary>
        public event EventHandler<GridLookupValueAcceptingEventArgs> ValueAccepting
        {
            add { this.Events.AddHandler(ValueAcceptingEventKey, value); }
            remove { this.Events.RemoveHandler(ValueAcceptingEventKey, value); }
        }

        public event System.EventHandler DropDownRefreshed
        {
            add { this.GridLookupComponent.DropDownRefreshed += value;}
            remove{ this.GridLookupComponent.DropDownRefreshed -= value;}
        }
        #endregion

        #region UI-only Properties

        /// <summary>
        /// The setter clears the lookup component's own container reference before the base setter
        /// assigns the new container.
        /// </summary>
        public override ContainerControl ContainerControl
        {
            get
            {
                return base.ContainerControl;
            }
            set
            {
                base.LookupComponent.ContainerControl = null;
                base.ContainerControl = value;
            }
        }

        [DefaultValue("")]
        public string FromClause
        {
            get { return this.GridLookupComponent.FromClause; }
            set { this.GridLookupComponent.FromClause = value; }
        }
        
        /// <summary>
        /// While a value is parked in currentCheckValue, a new setting replaces the parked value
        /// instead of changing base.CheckValue. This keeps the forced false in place until
        /// SetCheckValue restores the caller's latest choice.
        /// </summary>
        public override bool CheckValue
        {
            get { return base.CheckValue; }
            set
            {
                if (this.currentCheckValue == null)
                {
                    base.CheckValue = value;
                }
                else
                {
                    this.currentCheckValue = value;
                }
            }
        }
        #endregion
        
        #region Nested Components Properties
        
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override OpInnerTextBox Editor
        {
            // The plain text editor of the base control is not used here; every access throws, and
            // callers must use DropDownGrid instead.
            get { throw new NotSupportedException("Właściwość Editor nie jest wspierana w OpGridLookupie, użyj właściowści DropDownGrid"); }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerDropDownGrid DropDownGrid
        {
            get { return this.uxDropDownGrid; }
        }

        [Description("Określa, czy widoczny jest DropDownGrid lookupu")]
        [Category("LookupLayout")]
        [DefaultValue(true)]
        public bool DropDownGridVisible
        {
            get
            {
                return showDropDownGrid;
            }
            // Hiding the grid also detaches it from the flow panel by clearing its Parent, and
            // showing it attaches it to uxFlowLayoutPanel again. A value equal to the current one
            // changes nothing.
            set
            {
                if (value != this.showDropDownGrid)
                {
                    this.showDropDownGrid = value;
                    this.DropDownGrid.Visible = value;
                    if (value)
                    {
                        this.DropDownGrid.Parent = this.uxFlowLayoutPanel;
                    }
                    else
                    {
                        this.DropDownGrid.Parent = null;
                    }
                }
            }
        }


        [Category("Lookup")]
        [Description("Czy zezwalać na wpisanie wartości nieistniejących w źródle danych?")]
        [DefaultValue(false)]
        public virtual bool AllowNonExistingValues
        {
            get { return this.GridLookupComponent.AllowNonExistingValues; }
            set { this.GridLookupComponent.AllowNonExistingValues = value; }
        }

        [DefaultValue(true)]
        [Category("Lookup")]
        [Description("Czy wyświetlać lookup z drop downem?")]
        public bool ShowDropDown
        {
            // Maps directly to the grid's AllowDropDown, so this property keeps no state of its
            // own.
            get { return this.uxDropDownGrid.Properties.AllowDropDown; }
            set { this.uxDropDownGrid.Properties.AllowDropDown = value; }
        }

        #endregion
        
        #region Lookup API
        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            // Returns early when the value is unchanged. Otherwise the new state is pushed to the
            // base control, the grid editor and the component.
            set
            {
                if (this.ReadOnly == value)
                {
                    return;
                }
                base.ReadOnly = value;
                this.uxDropDownGrid.ReadOnly = this.ReadOnly;
                this.GridLookupComponent.ReadOnly = value;
            }
        }

        [DefaultValue(false)]
        public bool IgnoreFilterExpressionForValueLookup
        {
            get { return this.ignoreFilterExpressionForValueLookup; }
            set { this.ignoreFilterExpressionForValueLookup = value; }
        }

        [Description("Określa, czy do szukania obiektu w kolekcji używać DropDownFilteringExpression (true) czy FilterExpression (false)")]
        [Category("Lookup")]
        [DefaultValue(false)]
        public virtual bool UseDropDownFilteringExpressionForValueLookup
        {
            get { return this.useDropDownFilteringExpressionForValueLookup; }
            set { this.useDropDownFilteringExpressionForValueLookup = value; }
        }

        [Description("Pozwala zablokować ukrywanie nieaktywnych wartości, jeśli obsługa nieaktywnych jest włączona")]
        [Category("Lookup")]
        [DefaultValue(false)]
        [Browsable(false)]
        public virtual bool DisableInactiveItemsHiding
        {
            get { return this.GridLookupComponent.DisableInactiveItemsHiding; }
            set { this.GridLookupComponent.DisableInactiveItemsHiding = value; }
        }
        [Description("Czy lookup ma ustawiać ShowInactiveItems w widoku listy. Jeśli false, to ShowInactiveItems ustawi się (na true) tylko w przypadku, gdy w lookupie wybrana jest nieaktywna wartość.")]
        [Category("Lookup")]
        [DefaultValue(true)]
        public bool SetListViewShowInactiveItems
        {
            get { return this.GridLookupComponent.SetListViewShowInactiveItems; }
            set { this.GridLookupComponent.SetListViewShowInactiveItems = value; }
        }
        [Category("Lookup")]
        [DefaultValue(-1)]
        public virtual int NullKey
        {
            get { return this.GridLookupComponent.NullKey; }
            set { this.GridLookupComponent.NullKey = value; }
        }
        #endregion

        #region Overrideable Properties

        /// <summary>
        /// Connects the component to the grid, which serves as both drop-down editor and value
        /// editor, and to the three columns. It then registers the callbacks the component uses
        /// during acceptance and validation. The EditValueChanged, KeyUp and Modified subscriptions
        /// use +=, so calling this again would attach those handlers a second time.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            this.GridLookupComponent.DropDownColumn1 = this.DropDownColumn1;
            this.GridLookupComponent.DropDownColumn2 = this.DropDownColumn2;
            this.GridLookupComponent.DropDownColumn3 = this.DropDownColumn3;
            this.GridLookupComponent.DropDownEditor = this.DropDownGrid;
            this.GridLookupComponent.ValueEditor = this.DropDownGrid;
            this.GridLookupComponent.AddCanAcceptValueHandler(this.GridLookupValueAccepting);
            this.GridLookupComponent.AddCanAcceptDisplayValueHandler(this.GridLookupDisplayValueAccepting);
            this.GridLookupComponent.AddValueLookupFilterHandler(this.GridLookupValueLookupFilter);
            this.GridLookupComponent.AddCheckValidatingHandler(this.OnLookupCheckValidating);
            this.GridLookupComponent.AddNonExistingValueSetHandler(this.GridLookupNonExistingValueSet);
            this.DropDownGrid.EditValueChanged += this.OpGridLookupControl_EditValueChanged;
            this.DropDownGrid.KeyUp += DropDownGrid_KeyUp;
            this.DropDownGrid.Modified += this.OnDropDownGridModified;
        }

        /// <summary>
        /// Replaces the base value editor with the drop-down grid, so base logic that uses
        /// ValueEditor works on the grid.
        /// </summary>
        protected override TextEdit ValueEditor
        {
            get
            {
                return this.DropDownGrid;
            }
        }

        protected override OpBaseLookup BaseLookupComponent
        {
            get
            {
                return this.GridLookupComponent;
            }
        }

        protected override OpLookup LookupComponent
        {
            get
            {
                return this.GridLookupComponent;
            }
        }

        /// <summary>
        /// Every lookup role the base classes ask for (BaseLookupComponent, LookupComponent)
        /// resolves to this one component created in InitializeComponent.
        /// </summary>
        protected virtual OpGridLookup GridLookupComponent
        {
            get
            {
                return this.Lookup;
            }
        }

        protected OpGridColumn DropDownColumn1
        {
            get
            {
                return this.uxDropDownEditColumn1;
            }
        }

        protected OpGridColumn DropDownColumn2
        {
            get
            {
                return this.uxDropDownEditColumn2;
            }
        }

        protected OpGridColumn DropDownColumn3
        {
            get
            {
                return this.uxDropDownEditColumn3;
            }
        }

        #endregion

        #region Overrideable Methods and Properties

        /// <summary>
        /// Getter: when the grid shows non-existing text, has no edit value and no inactive value
        /// is set, the typed text (DisplayValue) is returned as the value. Setter: a non-empty
        /// string is treated as display text. For example, with DisplayValue "XYZ", setting "ABC"
        /// clears CurrentValue and sets DisplayValue to "ABC", while setting "XYZ" does nothing.
        /// Null, empty strings and non-string values go to the base setter.
        /// </summary>
        protected override object EditValue
        {
            get
            {
                if (this.DropDownGrid.Properties.HasNonExistingText() && this.DropDownGrid.EditValue == null && !this.IsInactiveValueSet)
                {
                    return this.DisplayValue;
                }
                else
                {
                    return base.EditValue;
                }
            }
            set
            {
                string displayText = value as string;
                if (!string.IsNullOrEmpty(displayText))
                {
                    if (displayText != this.DisplayValue)
                    {
                        this.CurrentValue = null;
                        this.DisplayValue = displayText;
                    }
                }
                else
                {
                    base.EditValue = value;
                }
            }
        }

        /// <summary>
        /// Non-existing text counts as content, so the editor is empty only when it has no edit
        /// value and no such text.
        /// </summary>
        protected override bool IsValueEditorEditValueEmpty
        {
            get
            {
                return this.DropDownGrid.EditValue == null && !this.DropDownGrid.Properties.HasNonExistingText();
            }
        }

        /// <summary>
        /// Also lets an unchanged value be accepted again when the user modified the editor while
        /// the component is accepting an item.
        /// </summary>
        protected override bool AllowFireSameValueAccepted
        {
            get
            {
                return base.AllowFireSameValueAccepted || (this.IsModified && this.GridLookupComponent.IsItemAccepting);
            }
        }

        /// <summary>
        /// The null check covers calls made before the grid has been created.
        /// </summary>
        protected override bool IsEditorValidatingOnEnterKey
        {
            get
            {
                return this.DropDownGrid != null && this.DropDownGrid.IsValidatingOnEnterKey;
            }
        }

        /// <summary>
        /// The inactive check runs only when support is enabled, the value is non-null and no value
        /// has already passed it. The actual test runs only for user edits, that is, when the
        /// control is modified and the component is not accepting a list item or binding. A passing
        /// value is remembered, so later calls skip the check until the grid is modified again.
        /// Only then are ValueAccepting handlers asked, and any handler that sets Cancel rejects
        /// the value. An inactive rejection never reaches the handlers.
        /// </summary>
        protected virtual bool CanAcceptValue(object value, bool isDefault)
        {
            bool result = true;

            // sprawdzamy czy wybrana wartość nieaktywna, jeśli w tym miejscu nie pokazywalibyśmy komunikatu
            // że wybrana wartość jest nieaktywna, to nie sprawdzamy tego tutaj
            if (this.InactiveValuesSupportEnabled && (value != null) && (this.valueLookupAcceptedInactiveUiValue == null))
            {
                if (!this.LookupComponent.IsListItemAccepting && !this.LookupComponent.IsBinding && this.IsModified)
                {
                    result = !this.GridLookupComponent.IsValueInactive(value);
                }

                if (result)
                {
                    this.valueLookupAcceptedInactiveUiValue = value;
                }
            }

            if (result)
            {
                EventHandler<GridLookupValueAcceptingEventArgs> handler =
                    (EventHandler<GridLookupValueAcceptingEventArgs>)this.Events[ValueAcceptingEventKey];
                if (handler != null)
                {
                    GridLookupValueAcceptingEventArgs e = new GridLookupValueAcceptingEventArgs(value);
                    handler(this, e);
                    result = !e.Cancel;
                }
            }

            return result;
        }

        /// <summary>
        /// Same pattern as CanAcceptValue, for a display value typed while
        /// SkipObjectLoadByDisplayValue is on. It rejects the value only when the component reports
        /// the provider's display value as inactive during a user edit, and it remembers the
        /// accepted text in descriptionLookupAcceptedInactiveDisplayValue.
        /// </summary>
        protected virtual bool CanAcceptDisplayValue()
        {
            bool result = true;
            if (this.SkipObjectLoadByDisplayValue && this.InactiveValuesSupportEnabled &&
                (!string.IsNullOrEmpty(this.DisplayValue)) && (string.IsNullOrEmpty(this.descriptionLookupAcceptedInactiveDisplayValue)))
            {
                if (!this.LookupComponent.IsListItemAccepting && !this.LookupComponent.IsBinding && this.IsModified)
                {
                    result = !this.GridLookupComponent.IsProviderDisplayValueInactive();
                }

                if (result)
                {
                    this.descriptionLookupAcceptedInactiveDisplayValue = this.DisplayValue;
                }
            }

            return result;
        }

        /// <summary>
        /// After the value changes, the preview button is enabled or disabled again to match the
        /// new value.
        /// </summary>
        protected override void OnLookupValueChanged()
        {
            base.OnLookupValueChanged();
            this.UpdatePreviewButtonEnabled();
        }

        /// <summary>
        /// After the base stores the display value, text that did not resolve to a grid value is
        /// kept as non-existing text, but only when AllowNonExistingValues is set.
        /// </summary>
        protected override void SetDisplayValueCore(string displayValue)
        {
            base.SetDisplayValueCore(displayValue);

            if (AllowNonExistingValues && (DropDownGrid.EditValue == null) && !string.IsNullOrEmpty(displayValue))
            {
                SetNonExistingValue(displayValue);
            }
        }
        
        /// <summary>
        /// Acts only when the grid's text differs from the new text. It first clears the grid's
        /// value, then sets the text as non-existing when that is allowed. With
        /// AllowNonExistingValues off, or with empty text, the grid is left empty.
        /// </summary>
        protected override void SetValueEditorDisplayText(string displayText)
        {
            if (this.DropDownGrid.Text != displayText)
            {
                this.DropDownGrid.EditValue = null;
                if (this.AllowNonExistingValues && !string.IsNullOrEmpty(displayText))
                {
                    this.SetNonExistingValue(displayText);
                }
            }
        }

        /// <summary>
        /// When Enter should perform a lookup, the grid's edit-value events are suppressed through
        /// this flag.
        /// </summary>
        protected override void SetValueEditorPerformLookupOnEnter(bool value)
        {
            this.DropDownGrid.SuppressEditValueEvents = value;
        }

        /// <summary>
        /// Runs after the base ordering so the base value editor always ends up last in the panel.
        /// </summary>
        protected override void ReorderLayoutPanelControls()
        {
            base.ReorderLayoutPanelControls();
            ReorderDownControl();
        }
        #endregion

        #region Internals

        /// <summary>
        /// Example: with CheckValue true, the user types "Foo", which is not in the list, and
        /// leaves the editor. The grid keeps the text with a null value, so true is parked and
        /// base.CheckValue becomes false. If the user later picks an existing item, the next call
        /// finds no such text, restores true and clears the parked value. The parked value is saved
        /// only once, so repeated calls do not overwrite it with the forced false.
        /// </summary>
        private void SetCheckValue()
        {
            bool setValue = true;
            if (this.DropDownGrid.Properties.AcceptNonExistingValues)
            {
                this.DropDownGrid.UpdateNonExistingValue();
                if (this.DropDownGrid.Properties.HasNonExistingText() && this.DropDownGrid.EditValue == null)
                {
                    // opuściliśmy edytor przez wpisanie nieistniejącej wartości, nie wymagamy jej ustawienia
                    setValue = false;
                    if (this.currentCheckValue == null)
                    {
                        this.currentCheckValue = this.CheckValue;
                        base.CheckValue = false;
                    }
                }
            }
            if (setValue && (this.currentCheckValue != null))
            {
                base.CheckValue = (bool)this.currentCheckValue;
                this.currentCheckValue = null;
            }
        }

        /// <summary>
        /// Alt+Down opens the full lookup instead of only the drop-down, unless the control is
        /// read-only.
        /// </summary>
        private void DropDownGrid_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyData == (Keys.Alt | Keys.Down) && !this.ReadOnly)
            {
                this.PerformLookup();
            }
        }

        /// <summary>
        /// Each change of the grid's value re-evaluates whether the check must be suspended or
        /// restored.
        /// </summary>
        private void OpGridLookupControl_EditValueChanged(object sender, EventArgs e)
        {
            this.SetCheckValue();
        }

        /// <summary>
        /// Any user edit disables the preview button and forgets accepted inactive values, so the
        /// next acceptance checks inactivity again.
        /// </summary>
        private void OnDropDownGridModified(object sender, EventArgs e)
        {
            this.SetPreviewButtonEnabled(false);
            this.valueLookupAcceptedInactiveUiValue = null;
            this.descriptionLookupAcceptedInactiveDisplayValue = string.Empty;
        }

        /// <summary>
        /// The component invokes this before it validates the check, so CheckValue already reflects
        /// any non-existing text in the grid.
        /// </summary>
        private void OnLookupCheckValidating(object sender, EventArgs e)
        {
            this.SetCheckValue();
        }

        /// <summary>
        /// Puts the lookup button first in the flow panel; the button may be null when the control
        /// was built without one.
        /// </summary>
        private void WireupChildComponents()
        {
            if (this.uxLookupButton != null)
            {
                this.uxFlowLayoutPanel.Controls.SetChildIndex(this.uxLookupButton, 0);
            }
        }

        /// <summary>
        /// Uses the base class's own value editor, not the grid returned by this class's override,
        /// and moves it to the end of the panel's controls.
        /// </summary>
        private void ReorderDownControl()
        {
            if (base.ValueEditor != null)
            {
                this.uxFlowLayoutPanel.Controls.SetChildIndex(base.ValueEditor, int.MaxValue);
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Converts the component's callback into a call to CanAcceptValue; the primary flag is
        /// passed as isDefault, and the result decides whether the value becomes active.
        /// </summary>
        private void GridLookupValueAccepting(object sender, ValueChangedEventArgs e)
        {
            e.SetActive(this.CanAcceptValue(e.Value, e.GetIsPrimary()));
        }

        private void GridLookupDisplayValueAccepting(object sender, ValueChangedEventArgs e)
        {
            e.SetActive(this.CanAcceptDisplayValue());
        }

        /// <summary>
        /// First flag: search using the drop-down filtering expression. Second flag: ignore the
        /// filter expression entirely.
        /// </summary>
        private void GridLookupValueLookupFilter(object sender, FlagChangedEventArgs e)
        {
            e.SetFirstFlag(this.UseDropDownFilteringExpressionForValueLookup);
            e.SetSecondFlag(this.IgnoreFilterExpressionForValueLookup);
        }

        /// <summary>
        /// Lets the component push typed text into the grid through the same path as the public
        /// SetNonExistingValue.
        /// </summary>
        private void GridLookupNonExistingValueSet(object sender, DisplayTextEventArgs e)
        {
            this.SetNonExistingValue(e.DisplayValue);
        }

        #endregion

        #region Settings

        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        public ControlSettingPersistenceMode PersistenceMode
        {
            get { return this.persistenceMode; }
            set { this.persistenceMode = value; }
        }

        /// <summary>
        /// The default is stored as display text, not as a key, so loading it goes through
        /// display-value resolution.
        /// </summary>
        public virtual void SaveDefaultSettings(IControlSettings settings)
        {
            settings.Default = this.DisplayValue;
        }

        /// <summary>
        /// IsSettingDefaultValue is set only for the duration of the assignment, so the component
        /// can tell a restored default from a user edit.
        /// </summary>
        public virtual void LoadDefaultSettings(IControlSettings settings)
        {
            this.GridLookupComponent.IsSettingDefaultValue = true;
            this.DisplayValue = settings.Default;
            this.GridLookupComponent.IsSettingDefaultValue = false;
        }

        /// <summary>
        /// Only unsubscribes the popup size handlers; sizes are written to the settings collection
        /// when the popup closes, not here.
        /// </summary>
        public void Persist(GlobalSettings globalSettings)
        {
            if (this.IsGlobalSettingsSet)
            {
                this.DropDownGrid.Closed -= this.OnPopupFormClosed;
                this.DropDownGrid.BeforeCalculatePopupFormSize -= this.OnBeforeCalculatePopupFormSize;
                this.IsGlobalSettingsSet = false;
            }
        }

        /// <summary>
        /// The settings reference is replaced on every call, while the handlers are subscribed only
        /// on the first call after construction or after Persist.
        /// </summary>
        public void ApplyGlobalSettings(GlobalSettings globalSettings)
        {
            this.settings = globalSettings.Operator;
            if (!this.IsGlobalSettingsSet)
            {
                this.DropDownGrid.BeforeCalculatePopupFormSize += OnBeforeCalculatePopupFormSize;
                this.DropDownGrid.Closed += OnPopupFormClosed;
                this.IsGlobalSettingsSet = true;
            }
        }
        
        /// <summary>
        /// Reads a stored "width,height" string; for example, "640,300" gives a popup of 640 by
        /// 300. It relies on ApplyGlobalSettings having set the settings field, which happens
        /// before these handlers are subscribed.
        /// </summary>
        private void OnBeforeCalculatePopupFormSize(object sender, EventArgs e)
        {
            string key = this.GetDropDownSizeSettingKey();
            if (this.settings.Contains(key))
            {
                string[] parts = this.settings[key].Split(',');
                this.DropDownGrid.PopupSize = new Size(int.Parse(parts[0]), int.Parse(parts[1]));
            }
        }

        /// <summary>
        /// Saves the size of the popup window that just closed under the same key, for example 640
        /// by 300 as "640,300"; nothing is saved when there is no popup window.
        /// </summary>
        private void OnPopupFormClosed(object sender, ClosedEventArgs e)
        {
            Control popup = ((IPopupControl)this.DropDownGrid).PopupWindow;
            if (popup != null)
            {
                this.settings[this.GetDropDownSizeSettingKey()] = popup.Size.Width + "," + popup.Size.Height;
            }
        }

        /// <summary>
        /// NOTE: klucze z DisplayField i DisplayFieldLocalized raczej nie przechowują 
        /// znaków ':' i ',' - będziemy uznawać je za niedozwolone
        /// </summary>
        private string GetDropDownSizeSettingKey()
        {
            // The key is the list view id as an integer followed by the three display field names,
            // all joined by commas. For example, id 12 with fields "Kod", "Nazwa" and an empty
            // third field gives "12,Kod,Nazwa,".
            return string.Join(",", ((int)this.ListViewId).ToString(), this.DisplayField, this.DisplayField2, this.DisplayField3);
        }
        #endregion
        #region Disposable Support

        /// <summary>
        /// Disposes the designer component container when it exists, then lets the base release the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Creates the grid, its view, the three columns and the component, and adds the grid to
        /// the flow panel at index 0. The view is sorted ascending by the first column, and the
        /// component's container is set to this control. Each BeginInit is paired with an EndInit
        /// and each SuspendLayout with a ResumeLayout, so properties are applied as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpGridLookupControl));
            this.uxDropDownGrid = new OpInnerDropDownGrid();
            this.uxDropDownGridView = new OpGridLookupListView();
            this.uxDropDownEditColumn1 = new OpGridColumn();
            this.uxDropDownEditColumn2 = new OpGridColumn();
            this.uxDropDownEditColumn3 = new OpGridColumn();
            this.Lookup = new OpGridLookup();
            ((ISupportInitialize)(this.uxDescriptionEditor.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxDescriptionEditor2.Properties)).BeginInit();
            this.uxFlowLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((ISupportInitialize)(this.uxDropDownGrid.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxDropDownGridView)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxFlowLayoutPanel
            // 
            this.uxFlowLayoutPanel.Controls.Add(this.uxDropDownGrid);
            this.uxFlowLayoutPanel.Controls.SetChildIndex(this.uxDropDownGrid, 0);
            // 
            // uxDescriptionEditor
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDescriptionEditor, resources.GetString("uxDescriptionEditor.StatusMessage"));
            // 
            // uxDropDownGrid
            // 
            resources.ApplyResources(this.uxDropDownGrid, "uxDropDownGrid");
            this.uxDropDownGrid.Name = "uxDropDownGrid";
            ((RepositoryItemGridLookUpEditBase)this.uxDropDownGrid.Properties).PopupView = this.uxDropDownGridView;
            this.uxDropDownGrid.Properties.View = this.uxDropDownGridView;
            // 
            // uxDropDownGridView
            // 
            this.uxDropDownGridView.Columns.AddRange(new GridColumn[] {
                this.uxDropDownEditColumn1,
                this.uxDropDownEditColumn2,
                this.uxDropDownEditColumn3});
            this.uxDropDownGridView.Name = "uxDropDownGridView";
            this.uxDropDownGridView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxDropDownGridView.SortInfo.AddRange(new GridColumnSortInfo[] {
                new GridColumnSortInfo(this.uxDropDownEditColumn1, ColumnSortOrder.Ascending)});
            // 
            // uxDropDownEditColumn1
            // 
            resources.ApplyResources(this.uxDropDownEditColumn1, "uxDisplayColumn");
            this.uxDropDownEditColumn1.Name = "uxDisplayColumn";
            // 
            // uxDropDownEditColumn2
            // 
            resources.ApplyResources(this.uxDropDownEditColumn2, "uxDisplayColumn2");
            this.uxDropDownEditColumn2.Name = "uxDisplayColumn2";
            // 
            // uxDropDownEditColumn3
            // 
            resources.ApplyResources(this.uxDropDownEditColumn3, "uxDisplayColumn3");
            this.uxDropDownEditColumn3.Name = "uxDisplayColumn3";
            // 
            // Lookup
            // 
            this.Lookup.ContainerControl = this;
            // 
            // OpGridLookupControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "OpGridLookupControl";
            ((ISupportInitialize)(this.uxDescriptionEditor.Properties)).EndInit();
            ((ISupportInitialize)(this.uxDescriptionEditor2.Properties)).EndInit();
            this.uxFlowLayoutPanel.ResumeLayout(false);
            ((ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((ISupportInitialize)(this.uxDropDownGrid.Properties)).EndInit();
            ((ISupportInitialize)(this.uxDropDownGridView)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region OpGridLookup.cs events ovverides
        /// <summary>
        /// IView.Load maps onto the control's own Load event.
        /// </summary>
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }
        /// <summary>
        /// IView.Visible reports the base control's visibility.
        /// </summary>
        bool IView.Visible { get => base.Visible; }

        #endregion

        /// <summary>
        /// Carries the candidate value to ValueAccepting handlers; setting Cancel makes
        /// CanAcceptValue reject it.
        /// </summary>
        public class GridLookupValueAcceptingEventArgs : CancelEventArgs
        {
            private object value;

            public GridLookupValueAcceptingEventArgs(object value)
            {
                this.value = value;
            }

            public object Value
            {
                get { return this.value; }
            }
        }
    }
}
