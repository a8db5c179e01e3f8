using System;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using Optima.Common.DataAccess;
using DevExpress.XtraEditors.DXErrorProvider;
using System.ComponentModel;
using Optima.Common.View.Presenters.Lookups;
using DevExpress.Utils.Drawing;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.Logic;
using Optima.Common.View.Lookups;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
using Events.FlagArgs;
using Events.ValueArgs;
using Events.TextArgs;

using LookupEventArgs = Priteno.Common.View.WinForms.Lookups.LookupEventArgs;
namespace Optima.Common.View.WinForms.Lookups
{
    [System.ComponentModel.ToolboxItem(false)]
    public class OpGridLookup : OpLookup, IDropDownLookupView, ISupportInactiveValuesLookupView, ILoadSensitiveInitialableView
    {
        #region Private fields

        /// <summary>
        /// The one value editor of this lookup. It is assigned only through the DropDownEditor
        /// setter, which wires its events and its key and display members.
        /// </summary>
        private OpDropDownGrid dropDownEditor;
        private OpGridColumn dropDownColumn1;
        private OpGridColumn dropDownColumn2;
        private OpGridColumn dropDownColumn3;
        /// <summary>
        /// Used only while useDifferentFilteringExpressionForDropDown is true. Otherwise the
        /// drop-down follows FilterExpression.
        /// </summary>
        private string dropDownFilteringExpression = string.Empty;
        private bool useDifferentFilteringExpressionForDropDown = false;
        private string valueLookupFilterExpression = string.Empty;
        private bool useValueLookupFilterExpression = false;
        private string fromClause = string.Empty;
        /// <summary>
        /// True from a completed LoadDataProvider until UnloadDataProvider.
        /// </summary>
        private bool isDataProviderLoaded = false;
        /// <summary>
        /// True while this control is subscribed to the current editor's ControlCreated event. It
        /// prevents a second subscription and tells the unsubscribe code whether there is anything
        /// to detach.
        /// </summary>
        private bool IsDataProviderLoadingEnabled = false;
        /// <summary>
        /// Set once the editor's ControlCreated has fired, and never reset in this class. It is one
        /// of the preconditions of LoadDataProvider.
        /// </summary>
        private bool subsribedToControlCreated = false;
        private string inactiveField = String.Empty;
        private string inactiveProperty = String.Empty;
        private object inactiveValue = 1;
        /// <summary>
        /// Zero means no inactive key is stored. Any other value overrides base.CurrentKey in the
        /// CurrentKey getter.
        /// </summary>
        private int inactiveCurrentKey = 0;
        /// <summary>
        /// Null means no inactive value is selected. Otherwise it overrides base.CurrentValue and
        /// makes IsInactiveValueSet true when inactive support is enabled.
        /// </summary>
        private object inactiveCurrentValue;
        private bool disableInactiveItemsHiding = false;
        private bool setListViewShowInactiveItems = true;
        private bool allowAmbiguousInactiveDisplayValues = false;
        /// <summary>
        /// The acceptance setting actually pushed to the editor.
        /// </summary>
        private bool acceptNonExistingValues = false;
        /// <summary>
        /// The user's own AllowNonExistingValues setting, saved while inactive support forces
        /// acceptance on. It is null whenever nothing is saved.
        /// </summary>
        private bool? allowNonExistingValues;
        /// <summary>
        /// True from the editor's ItemAccepting event until ItemAccepted has finished its work. It
        /// is exposed as IsItemAccepting.
        /// </summary>
        private bool acceptingItem = false;
        private bool readOnly = false;
        private bool useSourceAndObjectFilterExpressions = false;
        private string displayFieldForSourceFilter = string.Empty;
        private string displayField2ForSourceFilter = string.Empty;
        private string displayField3ForSourceFilter = string.Empty;
        private string keyFieldForSourceFilter = string.Empty;
        private string inactiveFieldForObjectFilter = string.Empty;
        private string descriptionField = string.Empty;
        private bool isSettingDefaultValue = false;
        /// <summary>
        /// Result of the last free-text validation run in ValueEditor_ItemAccepted. It gates
        /// ValidateValueEditor and AllowFocusChangeCore, and OnAfterPerformLookup resets it to
        /// true.
        /// </summary>
        private bool validationPassed = true;

        #endregion Private fields

        /// <summary>
        /// Raised by LoadDataProvider with the provider, before the presenter and the editor
        /// receive it.
        /// </summary>
        public event EventHandler<LookupProviderLoadingEventArgs> DataProviderLoading
        {
            add { Events.AddHandler(LookupProviderLoadingKey, value); }
            remove { Events.RemoveHandler(LookupProviderLoadingKey, value); }
        }

        /// <summary>
        /// Raised after the provider is installed and the current key has been re-applied.
        /// AfterDataProviderLoaded follows immediately.
        /// </summary>
        public event EventHandler DataProviderLoaded
        {
            add { Events.AddHandler(LookupProviderLoadedKey, value); }
            remove { Events.RemoveHandler(LookupProviderLoadedKey, value); }
        }

        public event EventHandler AfterDataProviderLoaded
        {
            add { Events.AddHandler(AfterLookupProviderLoadedKey, value); }
            remove { Events.RemoveHandler(AfterLookupProviderLoadedKey, value); }
        }

        #region Public properties

        /// <summary>
        /// Write-only. Assigning stores the provider and tries to load it at once. If the editor,
        /// control creation or load state is not ready yet, the provider waits in the field until
        /// the missing step triggers the load.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IListDataProvider DataProvider
        {
            set
            {
                this.dataProvider = value;
                LoadDataProvider();
            }
        }

        [Browsable(false)]
        public bool IsDataProviderLoaded
        {
            get
            {
                return isDataProviderLoaded;
            }
        }

        /// <summary>
        /// Re-reads the editor's data and then reconciles it with the lookup. A current value that
        /// vanished from the refreshed data is cleared, unless ambiguous inactive values are
        /// allowed. With no current value but an int key in the editor, that key is pushed to the
        /// presenter. The refresh event is raised only when an editor exists.
        /// </summary>
        public void RefreshData()
        {
            if (DropDownEditor != null)
            {
                this.DropDownEditor.RefreshData(false);
                if (CurrentValue != null)
                {
                    if (DropDownEditor.EditValue == null && !AllowAmbiguousInactiveDisplayValues)
                        ClearCurrentValue();
                }
                else
                {
                    var editValue = DropDownEditor.EditValue as int?;
                    if (editValue.HasValue)
                        Presenter.SetValueByKey(editValue.Value, false);
                }
                OnDropDownRefreshed();
            }
        }

        /// <summary>
        /// Detaches the provider from the presenter and the editor. Because the pending provider
        /// field is cleared as well, LoadDataProviderIfNeeded does nothing until a new DataProvider
        /// is assigned.
        /// </summary>
        public void UnloadDataProvider()
        {
            dataProvider = null;
            this.GridLookupPresenter.LoadDataProvider(null);
            isDataProviderLoaded = false;
            DropDownEditor.DataSource = null;
        }

        [Description(@"Określa, czy dopuszczalne są nieaktywne wartości z tym samym DisplayValue, rozróżniane po kluczach")]
        [DefaultValue(false)]
        public bool AllowAmbiguousInactiveDisplayValues
        {
            get
            {
                return allowAmbiguousInactiveDisplayValues;
            }
            set
            {
                // The editor's CheckNonExistingOnRefresh is always the inverse of this flag. The
                // DropDownEditor setter applies it again, so a value set before the editor exists
                // still takes effect.
                if (value != allowAmbiguousInactiveDisplayValues)
                {
                    allowAmbiguousInactiveDisplayValues = value;
                    if (DropDownEditor != null)
                        DropDownEditor.Properties.CheckNonExistingOnRefresh = !allowAmbiguousInactiveDisplayValues;
                }
            }
        }

        [Description(@"Nazwa pola określającego nieaktywność elementu")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category(@"Lookup")]
        public string InactiveField
        {
            get
            {
                return this.inactiveField;
            }
            // Changing either inactive name can switch inactive support on or off, which saves or
            // restores the non-existing-values setting.
            set
            {
                inactiveField = value;
                UpdateAllowNonExistingValuesForInactives();
            }
        }

        [Description(@"Nazwa właściwości określającej nieaktywność elementu")]
        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category(@"Lookup")]
        public string InactiveProperty
        {
            get
            {
                return this.inactiveProperty;
            }
            // Same as InactiveField: the support check is re-run on every assignment.
            set
            {
                inactiveProperty = value;
                UpdateAllowNonExistingValuesForInactives();
            }
        }

        [Description(@"Wartość (InactiveField oraz InactiveProperty), dla której element jest nieaktywny")]
        [DefaultValue(1)]
        [TypeConverter(typeof(DevExpress.Utils.Editors.ObjectEditorTypeConverter))]
        [Editor(typeof(DevExpress.Utils.Editors.UIObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category(@"Lookup")]
        public object InactiveValue
        {
            get
            {
                return this.inactiveValue;
            }
            set
            {
                inactiveValue = value;
            }
        }

        /// <summary>
        /// Falls back to InactiveField while no separate name is set, so an empty assignment
        /// restores the fallback.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InactiveFieldForObjectFilter
        {
            get
            {
                if (string.IsNullOrEmpty(inactiveFieldForObjectFilter))
                    return InactiveField;
                return inactiveFieldForObjectFilter;
            }
            set
            {
                inactiveFieldForObjectFilter = value;
            }
        }

        /// <summary>
        /// Requires hiding not to be disabled and both InactiveField and InactiveProperty to be
        /// non-empty. For example, InactiveField "X" with an empty InactiveProperty gives false.
        /// </summary>
        [Browsable(false)]
        public virtual bool InactiveValuesSupportEnabled
        {
            get
            {
                return !this.DisableInactiveItemsHiding &&
                    !string.IsNullOrEmpty(this.InactiveField) && !string.IsNullOrEmpty(this.InactiveProperty);
            }
        }

        /// <summary>
        /// True only when an inactive value is stored and support is currently enabled. Disabling
        /// support hides a stored value without clearing it.
        /// </summary>
        [Browsable(false)]
        public bool IsInactiveValueSet
        {
            get
            {
                return this.inactiveCurrentValue != null && this.InactiveValuesSupportEnabled;
            }
        }

        /// <summary>
        /// Writes the override directly, bypassing the CurrentKey setter, so nothing else is
        /// cleared. Passing 0 removes the override.
        /// </summary>
        public void SetInactiveCurrentKey(int value)
        {
            inactiveCurrentKey = value;
        }

        /// <summary>
        /// Stores the override directly. Null removes it.
        /// </summary>
        public void SetInactiveCurrentValue(object value)
        {
            this.inactiveCurrentValue = value;
        }


        [Description(@"Wyrażenie filtrujące dla dropdowna. Używane tylko jeśli ustawiona jest właściwość UseDifferentFilteringExpressionForDropDown.")]
        [DefaultValue("")]
        [Category(@"Lookup")]
        public string DropDownFilteringExpression
        {
            get
            {
                return this.dropDownFilteringExpression;
            }
            set
            {
                // The presenter is always told that the drop-down filter changed, but provider
                // filters are re-applied only when this expression is the one in use.
                if (value != this.dropDownFilteringExpression)
                {
                    this.dropDownFilteringExpression = value;
                    this.GridLookupPresenter.OnDropDownFilterChanged();
                    if (this.UseDifferentFilteringExpressionForDropDown)
                        this.GridLookupPresenter.ApplyProviderFilters();
                }
            }
        }

        [Description(@"Czy używać innego wyrażenia filtrującego dla dropdowna? Jeśli true - jako filtr zostanie użyte DropDownFilteringExpression, jeśli false - standardowy filtr lookupu.")]
        [DefaultValue(false)]
        [Category(@"Lookup")]
        public bool UseDifferentFilteringExpressionForDropDown
        {
            get
            {
                return this.useDifferentFilteringExpressionForDropDown;
            }
            set
            {
                // Switching changes which expression the drop-down filters by, so provider filters
                // are re-applied at once.
                if (value != this.useDifferentFilteringExpressionForDropDown)
                {
                    this.useDifferentFilteringExpressionForDropDown = value;
                    this.GridLookupPresenter.ApplyProviderFilters();
                }
            }
        }

        [Description(@"Wyrażenie filtrujące dla stawiania obiektu z kolekcji. Używane tylko jeśli ustawiona jest właściwość UseValueLookupFilterExpression.")]
        [DefaultValue("")]
        [Category(@"Lookup")]
        public string ValueLookupFilterExpression
        {
            get
            {
                return this.valueLookupFilterExpression;
            }
            // Only stored here, with no refresh. It takes effect the next time a value is looked
            // up.
            set
            {
                this.valueLookupFilterExpression = value;
            }
        }

        [Description(@"Czy używać osobnego wyrażenia filtrującego - ValueLookupFilterExpression - do stawiania obiektu z kolekcji?")]
        [DefaultValue(false)]
        [Category(@"Lookup")]
        public bool UseValueLookupFilterExpression
        {
            get
            {
                return this.useValueLookupFilterExpression;
            }
            set
            {
                this.useValueLookupFilterExpression = value;
            }
        }

        [Description(@"Czy zezwalać na wpisanie wartości nieistniejących w źródle danych?")]
        [DefaultValue(false)]
        [Category(@"Lookup")]
        public virtual bool AllowNonExistingValues
        {
            // While inactive support is on, the saved user setting is returned; otherwise the
            // applied setting is returned. In the first case the setter updates only the saved
            // value, so the editor keeps accepting non-existing values until support is switched
            // off and the saved value is restored.
            get
            {
                return allowNonExistingValues ?? this.acceptNonExistingValues;
            }
            set
            {
                if (this.allowNonExistingValues != null)
                    this.allowNonExistingValues = value;
                else
                    SetAcceptNonExistingValues(value);
            }
        }

        bool IDropDownLookupView.UseDropDownFilteringExpressionForValueLookup
        {
            get
            {
                // Asks the subscribed handlers through a fresh FlagChangedEventArgs each time the
                // property is read. With no handler the answer is false.
                EventHandler<FlagChangedEventArgs> h = (EventHandler<FlagChangedEventArgs>)Events[UseDropDownFilteringExpressionForValueLookupKey];
                if (h != null)
                {
                    FlagChangedEventArgs e = new FlagChangedEventArgs();
                    h(this, e);
                    return e.GetFirstFlag();
                }
                else
                    return false;
            }
        }

        bool IDropDownLookupView.IgnoreFilterExpressionForValueLookup
        {
            get
            {
                // Uses the same handler key as UseDropDownFilteringExpressionForValueLookup but
                // reads the second flag. Both properties therefore invoke the handlers again on
                // every read.
                EventHandler<FlagChangedEventArgs> h = (EventHandler<FlagChangedEventArgs>)Events[UseDropDownFilteringExpressionForValueLookupKey];
                if (h != null)
                {
                    FlagChangedEventArgs e = new FlagChangedEventArgs();
                    h(this, e);
                    return e.GetSecondFlag();
                }
                else
                    return false;
            }
        }

        bool IDropDownLookupView.IsNonExistingValueSet
        {
            get
            {
                // True when the editor shows non-existing text and has no key. A missing editor
                // gives false.
                return this.DropDownEditor != null && this.DropDownEditor.Properties.HasNonExistingText() && this.DropDownEditor.EditValue == null;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            internal set
            {
                // Provider filters are re-applied whenever the read-only state actually changes.
                if (value != readOnly)
                {
                    this.readOnly = value;
                    GridLookupPresenter.ApplyProviderFilters();
                }
            }
        }

        bool IDropDownLookupView.CanAcceptValue(object value, bool isDefault)
        {
            // When value lookup ignores the filter expression and FromClause is set, the presenter
            // checks the value first. A rejection there is returned without asking the handlers.
            // Otherwise the handler's answer is used, and with no handler the value is accepted.
            var def = true;
            if (((IDropDownLookupView)this).IgnoreFilterExpressionForValueLookup)
            {
                if (!string.IsNullOrEmpty(this.FromClause))
                    def = this.GridLookupPresenter.CheckAcceptValue(this.FromClause, isDefault);
            }
            if (def)
            {
                EventHandler<ValueChangedEventArgs> h = (EventHandler<ValueChangedEventArgs>)Events[CanAcceptValueKey];
                if (h != null)
                {
                    ValueChangedEventArgs e = new ValueChangedEventArgs(value, isDefault);
                    h(this, e);
                    return e.GetActive();
                }
                else
                    return true;
            }
            else
                return def;
        }

        bool IDropDownLookupView.CanAcceptDisplayValue()
        {
            // With no subscribed handler every display value is accepted.
            EventHandler<ValueChangedEventArgs> h = (EventHandler<ValueChangedEventArgs>)Events[CanAcceptDisplayValueKey];
            if (h != null)
            {
                ValueChangedEventArgs e = new ValueChangedEventArgs(null, false);
                h(this, e);
                return e.GetActive();
            }
            else
                return true;
        }

        void IDropDownLookupView.SetNonExistingValue(string displayValue)
        {
            // Only forwards the text to the handlers. Nothing happens here without one.
            EventHandler<DisplayTextEventArgs> h = (EventHandler<DisplayTextEventArgs>)Events[SetNonExistingValueKey];
            if (h != null)
            {
                DisplayTextEventArgs e = new DisplayTextEventArgs(displayValue);
                h(this, e);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool UseSourceAndObjectFilterExpressions
        {
            get
            {
                return useSourceAndObjectFilterExpressions;
            }
            // Plain flag with no side effect on assignment.
            set
            {
                useSourceAndObjectFilterExpressions = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string DisplayFieldForSourceFilter
        {
            // Falls back to DisplayField while empty. The same fallback pattern holds for the
            // second and third display fields and for the key field below.
            get
            {
                if (string.IsNullOrEmpty(displayFieldForSourceFilter))
                    return DisplayField;
                else
                    return displayFieldForSourceFilter;
            }
            set
            {
                displayFieldForSourceFilter = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DisplayField2ForSourceFilter
        {
            get
            {
                if (string.IsNullOrEmpty(displayField2ForSourceFilter))
                    return DisplayField2;
                else
                    return displayField2ForSourceFilter;
            }
            set
            {
                displayField2ForSourceFilter = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DisplayField3ForSourceFilter
        {
            get
            {
                if (string.IsNullOrEmpty(displayField3ForSourceFilter))
                    return DisplayField3;
                else
                    return displayField3ForSourceFilter;
            }
            set
            {
                displayField3ForSourceFilter = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string KeyFieldForSourceFilter
        {
            get
            {
                if (string.IsNullOrEmpty(keyFieldForSourceFilter))
                    return KeyField;
                else
                    return keyFieldForSourceFilter;
            }
            set
            {
                keyFieldForSourceFilter = value;
            }
        }

        [DefaultValue("")]
        [Description(@"Nazwa pola do załadowania opisu w przypadku użycia SkipObjectLoadByDisplayValue")]
        public string DescriptionField
        {
            // Plain stored name with no side effect on assignment.
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        #endregion Public properties

        #region IInitialableView Members

        /// <summary>
        /// The view asks to be initialized before load and not after it.
        /// </summary>
        public bool InitializeBeforeLoad
        {
            get { return true; }
        }

        public bool InitializeAfterLoad
        {
            get { return false; }
        }

        #endregion

        #region Core

        protected Optima.Common.View.Presenters.Lookups.GridLookupPresenter GridLookupPresenter
        {
            // The cast is valid because CreatePresenter always builds a GridLookupPresenter.
            get
            {
                return (Optima.Common.View.Presenters.Lookups.GridLookupPresenter)this.Presenter;
            }
        }

        protected override Optima.Common.View.Presenters.Lookups.LookupPresenter CreatePresenter()
        {
            // The presenter gets this control through IDropDownLookupView, whose explicit members
            // above answer its questions.
            return new Optima.Common.View.Presenters.Lookups.GridLookupPresenter((IDropDownLookupView)this);
        }

        protected override LookupEventArgs OnBeforePerformLookup(ILookupListView lookupView)
        {
            // The flags are computed now and captured, but applied only when the list view raises
            // FilterReady. Example: SetListViewShowInactiveItems false and no inactive value give
            // show=false and apply=false, so the view's own setting is left alone. Selecting an
            // inactive value makes both true.
            var inactiveView = lookupView as IInactiveItemsView;
            if (inactiveView != null)
            {
                bool showInactiveItems = this.DisableInactiveItemsHiding
                    || (this.InactiveValuesSupportEnabled && this.inactiveCurrentValue != null);
                bool enableShowInactive = this.SetListViewShowInactiveItems || showInactiveItems;
                inactiveView.FilterReady += delegate(object o, EventArgs e)
                {
                    ApplyShowInactiveItems(inactiveView, showInactiveItems, enableShowInactive);
                };
            }

            return base.OnBeforePerformLookup(lookupView);
        }

        protected override void OnAfterPerformLookup(object o, EventArgs e)
        {
            // A finished lookup clears any failed free-text validation, so focus and validation
            // are no longer blocked.
            base.OnAfterPerformLookup(o, e);
            validationPassed = true;
        }

        protected override void OnLoad()
        {
            // When the editor's control already exists, loading is the last missing precondition,
            // so the provider is loaded here.
            base.OnLoad();
            if (subsribedToControlCreated)
                LoadDataProviderIfNeeded();
        }

        private void ValueEditor_ItemAccepting(object sender, EventArgs e)
        {
            // Marks the start of an acceptance. ValueEditor_ItemAccepted clears the flag when it
            // ends.
            acceptingItem = true;
        }

        private void ValueEditor_ItemAccepted(object sender, DropDownGridItemAcceptedEventArgs e)
        {
            // Acceptance triggered by validation skips the presenter's pre-acceptance step.
            if (e.Cause != DropDownGridItemAcceptationCause.Validation)
                GridLookupPresenter.BeforeAcceptGridItem();

            var keyValue = DropDownEditor.EditValue as int?;
            // Free text, non-existing text, or SkipObjectLoadByDisplayValue cannot be resolved by
            // key, so the editor is validated instead. The validation timer is paused meanwhile
            // and restarted even if validation throws.
            if (!keyValue.HasValue || DropDownEditor.Properties.HasNonExistingText() || SkipObjectLoadByDisplayValue)
            {
                PauseValidationTimer();
                try
                {
                    validationPassed = ValidateValueEditorCore(true);
                }
                finally
                {
                    RestartValidationTimer();
                }
            }
            else
            {
                // A real int key is set through the presenter. The last argument is true only when
                // acceptance came from validation.
                this.GridLookupPresenter.SetValueByKey(keyValue.Value, false, e.Cause == DropDownGridItemAcceptationCause.Validation);
            }
            acceptingItem = false;
        }

        private void ValueEditor_ControlCreated(object sender, EventArgs e)
        {
            // Control creation is one precondition of loading. If the lookup is already loaded the
            // provider is loaded now; otherwise OnLoad will do it. The handler then unsubscribes,
            // because it is needed once per editor.
            subsribedToControlCreated = true;
            if (IsLoaded)
                LoadDataProviderIfNeeded();
            if (IsDataProviderLoadingEnabled)
            {
                DropDownEditor.ControlCreated -= new EventHandler(ValueEditor_ControlCreated);
                IsDataProviderLoadingEnabled = false;
            }
        }

        internal override bool AllowFocusChangeCore(bool allowFocusChangeWhenPerformingLookup)
        {
            // A failed free-text validation blocks focus changes, except when the caller allows
            // them during a lookup.
            return base.AllowFocusChangeCore(allowFocusChangeWhenPerformingLookup) && (validationPassed || allowFocusChangeWhenPerformingLookup);
        }

        protected override bool ValidateValueEditor(bool notifyChange)
        {
            // A failed acceptance-time validation fails the whole validation without running the
            // base check.
            return validationPassed && base.ValidateValueEditor(notifyChange);
        }

        #endregion Core

        private void LoadDataProviderIfNeeded()
        {
            // Bindings are suspended during the load and resumed even when loading throws. Once a
            // provider is loaded, calls do nothing until UnloadDataProvider.
            if (!IsDataProviderLoaded)
            {
                SuspendBinding();
                try
                {
                    LoadDataProvider();
                }
                finally
                {
                    ResumeBinding(false, false);
                }
            }
        }

        private void LoadDataProvider()
        {
            // All four preconditions must hold. Otherwise the provider stays pending in the field
            // and a later setter, ControlCreated or OnLoad retries.
            if (DropDownEditor != null && subsribedToControlCreated && IsLoaded && this.dataProvider != null)
            {
                OnDataProviderLoading(new LookupProviderLoadingEventArgs(dataProvider));
                this.GridLookupPresenter.LoadDataProvider(this.dataProvider);
                isDataProviderLoaded = true;
                DropDownEditor.DataSource = this.dataProvider;
                // Clearing the pending provider makes a repeated call a no-op until a new
                // DataProvider is assigned.
                this.dataProvider = null;
                // A key set before the data arrived could not be shown, so it is re-applied once
                // the editor's value differs from it. For example, CurrentKey 5 with EditValue
                // null triggers SetValueByKey(5, ...).
                if (this.CurrentKeySet && (DropDownEditor.EditValue == null || !DropDownEditor.EditValue.Equals(this.CurrentKey)))
                    this.GridLookupPresenter.SetValueByKey(this.CurrentKey, this.IsBindingCurrentKey);
                OnDataProviderLoaded();
                OnAfterDataProviderLoaded();
            }
        }

        /// <summary>
        /// Raised before the presenter receives the provider, so handlers can still prepare it.
        /// </summary>
        private void OnDataProviderLoading(LookupProviderLoadingEventArgs e)
        {
            EventHandler<LookupProviderLoadingEventArgs> h = (EventHandler<LookupProviderLoadingEventArgs>)Events[LookupProviderLoadingKey];
            if (h != null)
                h(this, e);
        }

        /// <summary>
        /// Called when the data provider has been set it's DataSource and is ready to be used on this view.
        /// </summary>
        private void OnDataProviderLoaded()
        {
            EventHandler h = (EventHandler)Events[LookupProviderLoadedKey];
            if (h != null)
                h(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised right after DataProviderLoaded, so handlers of this event run after every
        /// DataProviderLoaded handler.
        /// </summary>
        private void OnAfterDataProviderLoaded()
        {
            EventHandler h = (EventHandler)Events[AfterLookupProviderLoadedKey];
            if (h != null)
                h(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised at the end of RefreshData.
        /// </summary>
        private void OnDropDownRefreshed()
        {
            EventHandler h = Events[DropDownRefreshedEventKey] as EventHandler;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps the field and the editor's property in step. When no editor exists yet, the
        /// DropDownEditor setter copies the field later.
        /// </summary>
        private void SetAcceptNonExistingValues(bool value)
        {
            acceptNonExistingValues = value;
            if (DropDownEditor != null)
                DropDownEditor.Properties.AcceptNonExistingValues = value;
        }

        /// <summary>
        /// Turning inactive support on saves the current effective setting and forces acceptance,
        /// because inactive values may be missing from the filtered data. Repeated calls keep the
        /// first saved value, since the getter returns it. Turning support off restores and forgets
        /// it. Example: the setting is false, both names are set, so false is saved and acceptance
        /// becomes true; clearing InactiveField restores false.
        /// </summary>
        protected void UpdateAllowNonExistingValuesForInactives()
        {
            if (InactiveValuesSupportEnabled)
            {
                allowNonExistingValues = AllowNonExistingValues;
                SetAcceptNonExistingValues(true);
            }
            else if (allowNonExistingValues.HasValue)
            {
                SetAcceptNonExistingValues(allowNonExistingValues.Value);
                allowNonExistingValues = null;
            }
        }

        #region Properties

        [DefaultValue(null)]
        public virtual OpDropDownGrid DropDownEditor
        {
            get
            {
                return dropDownEditor;
            }
            set
            {
                // Replacing the editor first detaches handlers from the old one, including a
                // pending ControlCreated subscription.
                if (value != dropDownEditor)
                {
                    if (dropDownEditor != null)
                    {
                        dropDownEditor.ItemAccepting -= new EventHandler(ValueEditor_ItemAccepting);
                        dropDownEditor.ItemAccepted -= new EventHandler<DropDownGridItemAcceptedEventArgs>(ValueEditor_ItemAccepted);
                        if (IsDataProviderLoadingEnabled)
                        {
                            dropDownEditor.ControlCreated -= new EventHandler(ValueEditor_ControlCreated);
                            IsDataProviderLoadingEnabled = false;
                        }
                    }
                    base.ValueEditor = value;
                    dropDownEditor = value;
                    if (dropDownEditor != null)
                    {
                        // A newly attached editor receives every setting that may have been
                        // assigned before it existed.
                        dropDownEditor.Properties.ValueMember = KeyField;
                        dropDownEditor.Properties.DisplayMember = DisplayField;
                        dropDownEditor.Properties.AcceptNonExistingValues = acceptNonExistingValues;
                        dropDownEditor.Properties.CheckNonExistingOnRefresh = !allowAmbiguousInactiveDisplayValues;
                        dropDownEditor.ItemAccepting += new EventHandler(ValueEditor_ItemAccepting);
                        dropDownEditor.ItemAccepted += new EventHandler<DropDownGridItemAcceptedEventArgs>(ValueEditor_ItemAccepted);
                        // Creation of the editor's control was already seen, so loading is tried
                        // at once. Otherwise the control waits for ControlCreated, subscribing
                        // only once.
                        if (subsribedToControlCreated)
                            LoadDataProvider();
                        else if (!IsDataProviderLoadingEnabled)
                        {
                            dropDownEditor.ControlCreated += new EventHandler(ValueEditor_ControlCreated);
                            IsDataProviderLoadingEnabled = true;
                        }
                    }
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DevExpress.XtraEditors.TextEdit ValueEditor
        {
            // Always returns DropDownEditor. The setter ignores assignments, so an editor can be
            // replaced only through DropDownEditor, which does the wiring.
            get
            {
                return DropDownEditor;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpGridColumn DropDownColumn1
        {
            get
            {
                return dropDownColumn1;
            }
            // The first column always shows DisplayField. Assigning null here throws when
            // FieldName is set.
            set
            {
                dropDownColumn1 = value;
                dropDownColumn1.FieldName = DisplayField;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpGridColumn DropDownColumn2
        {
            get
            {
                return dropDownColumn2;
            }
            set
            {
                // The second column is hidden while DisplayField2 is empty. The third column works
                // the same way with DisplayField3.
                dropDownColumn2 = value;
                dropDownColumn2.FieldName = DisplayField2;
                dropDownColumn2.Visible = !string.IsNullOrEmpty(DisplayField2);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpGridColumn DropDownColumn3
        {
            get
            {
                return dropDownColumn3;
            }
            set
            {
                dropDownColumn3 = value;
                dropDownColumn3.FieldName = DisplayField3;
                dropDownColumn3.Visible = !string.IsNullOrEmpty(DisplayField3);
            }
        }

        /// <summary>
        /// When value lookup ignores the filter expression, a non-empty clause makes CanAcceptValue
        /// ask the presenter to check the value against it.
        /// </summary>
        [DefaultValue("")]
        public string FromClause
        {
            get
            {
                return this.fromClause;
            }
            set
            {
                this.fromClause = value;
            }
        }

        public override string FilterExpression
        {
            get
            {
                return base.FilterExpression;
            }
            set
            {
                // The drop-down follows this expression only when no separate drop-down expression
                // is in use. Only in that case are the presenter and the provider filters updated.
                if (value != base.FilterExpression)
                {
                    base.FilterExpression = value;
                    if (!this.UseDifferentFilteringExpressionForDropDown)
                    {
                        this.GridLookupPresenter.OnDropDownFilterChanged();
                        this.GridLookupPresenter.ApplyProviderFilters();
                    }
                }
            }
        }

        public override string KeyField
        {
            get
            {
                return base.KeyField;
            }
            set
            {
                // Kept in step with the editor's ValueMember.
                base.KeyField = value;
                if (DropDownEditor != null)
                {
                    DropDownEditor.Properties.ValueMember = value;
                }
            }
        }

        public override string DisplayField
        {
            get
            {
                return base.DisplayField;
            }
            set
            {
                // Kept in step with the editor's DisplayMember and the first column's field.
                base.DisplayField = value;
                if (DropDownEditor != null)
                {
                    DropDownEditor.Properties.DisplayMember = value;
                }
                if (DropDownColumn1 != null)
                {
                    DropDownColumn1.FieldName = value;
                }
            }
        }

        public override string DisplayField2
        {
            get
            {
                return base.DisplayField2;
            }

            set
            {
                // Also shows or hides the second column depending on whether the field name is
                // empty.
                base.DisplayField2 = value;
                if (DropDownColumn2 != null)
                {
                    DropDownColumn2.FieldName = value;
                    DropDownColumn2.Visible = !string.IsNullOrEmpty(value);
                }
            }
        }

        public override string DisplayField3
        {
            get
            {
                return base.DisplayField3;
            }

            set
            {
                // Also shows or hides the third column depending on whether the field name is
                // empty.
                base.DisplayField3 = value;
                if (DropDownColumn3 != null)
                {
                    DropDownColumn3.FieldName = value;
                    DropDownColumn3.Visible = !string.IsNullOrEmpty(value);
                }
            }
        }

        public override int CurrentKey
        {
            get
            {
                // A stored inactive key wins over the base key.
                return inactiveCurrentKey != 0 ? inactiveCurrentKey : base.CurrentKey;
            }
            set
            {
                // Setting a different key drops the inactive override. Example: inactive key 7
                // over base key 3 returns 7; setting 5 clears the override and returns 5, while
                // setting 7 keeps it.
                if (value != CurrentKey)
                    inactiveCurrentKey = 0;
                base.CurrentKey = value;
            }
        }

        public override object CurrentValue
        {
            get
            {
                // A stored inactive value wins over the base value.
                return inactiveCurrentValue ?? base.CurrentValue;
            }
            set
            {
                // Setting a value that differs from the current one drops the inactive override.
                if (!ValueEquals(value, this.CurrentValue))
                    inactiveCurrentValue = null;
                base.CurrentValue = value;
            }
        }

        public override bool CheckValue
        {
            get
            {
                // Display text found among the presenter's custom values is not checked against
                // the data.
                if (!string.IsNullOrEmpty(DisplayValue) && GridLookupPresenter.CustomValues.Contains(DisplayValue))
                    return false;
                else
                    return base.CheckValue;
            }
            set
            {
                base.CheckValue = value;
            }
        }

        public override string DisplayValue
        {
            get
            {
                // Returns an empty string in design mode or without an editor. When the editor
                // shows no text, a string EditValue is returned instead.
                if (!Optima.Common.View.WinForms.DesignModeCheck.DesignMode)
                {
                    if (DropDownEditor != null)
                    {
                        string reVal = DropDownEditor.Text;
                        if (string.IsNullOrEmpty(reVal))
                        {
                            string editValue = DropDownEditor.EditValue as string;
                            if(!string.IsNullOrEmpty(editValue))
                                reVal = editValue;
                        }
                        return reVal;
                    }
                }
                return string.Empty;
            }
            set
            {
                if (!Optima.Common.View.WinForms.DesignModeCheck.DesignMode)
                {
                    // Acts only when the text or the key actually differs from the editor's state.
                    if (this.DropDownEditor != null && (this.DropDownEditor.Text != value || !object.Equals(DropDownEditor.EditValue, this.CurrentKey)))
                    {
                        if (!IsLocked)
                        {
                            // Unlocked: the presenter resolves the text. Empty text also clears
                            // any non-existing text the editor still shows.
                            this.GridLookupPresenter.SetValueByDisplayText(value, false, this.IsSettingDefaultValue);
                            if (string.IsNullOrEmpty(value) && this.DropDownEditor.Properties.AcceptNonExistingValues)
                                this.DropDownEditor.Properties.SetNonExistingText(string.Empty);
                        }
                        else
                        {
                            // Locked: the editor is synced to CurrentKey without the presenter.
                            // The key equal to NullKey clears the editor when NullKey is positive,
                            // or zero with AcceptZeroKey. With the default NullKey of -1 this
                            // branch never applies.
                            if ((this.NullKey > 0 || (this.AcceptZeroKey && this.NullKey == 0)) &&
                                CurrentKey == this.NullKey)
                            {
                                DropDownEditor.EditValue = null;
                            }
                            else
                            {
                                var b = false;
                                // Key 0 without AcceptZeroKey means no value. Any other key is
                                // looked up in the editor's items.
                                if (CurrentKey == 0 && !this.AcceptZeroKey)
                                {
                                    DropDownEditor.EditValue = null;
                                }
                                else
                                    b = DropDownEditor.SetCurrentItemByKey(CurrentKey);
                                // A found item is repainted when its text differs from the
                                // requested text. A key that is not found can still be shown as
                                // non-existing text if the editor accepts such values.
                                if (b)
                                {
                                    if (DropDownEditor.Text != value)
                                        DropDownEditor.Refresh();
                                }
                                else
                                {
                                    if (this.DropDownEditor.Properties.AcceptNonExistingValues)
                                        this.DropDownEditor.Properties.SetNonExistingText(value);
                                }
                            }
                        }
                    }
                }
            }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        [Description(@"Pozwala zablokować ukrywanie nieaktywnych wartości, jeśli obsługa nieaktywnych jest włączona")]
        [Category(@"Lookup")]
        public virtual bool DisableInactiveItemsHiding
        {
            get
            {
                return disableInactiveItemsHiding;
            }
            set
            {
                // Assigning this does not re-run the check that saves the non-existing-values
                // setting. It affects InactiveValuesSupportEnabled and the list view's inactive
                // items.
                disableInactiveItemsHiding = value;
            }
        }

        [DefaultValue(true)]
        [Description(@"Czy lookup ma ustawiać ShowInactiveItems w widoku listy. Jeśli false, to ShowInactiveItems ustawi się (na true) tylko w przypadku, gdy w lookupie wybrana jest nieaktywna wartość.")]
        [Category(@"Lookup")]
        public bool SetListViewShowInactiveItems
        {
            get
            {
                return setListViewShowInactiveItems;
            }
            set
            {
                // Read by OnBeforePerformLookup when it decides whether the list view's
                // ShowInactiveItems is written at all.
                setListViewShowInactiveItems = value;
            }
        }

        [DefaultValue(-1)]
        [Category(@"Lookup")]
        public int NullKey { get; set; } = -1;

        #endregion Properties

        public override void UpdateRealDisplayValue()
        {
            if (DropDownEditor != null)
            {
                // DisplayValue may fall back to a string EditValue, so the editor's own display
                // value is rewritten only when it differs from the shown text.
                string dv = DisplayValue;
                if (dv != DropDownEditor.Text)
                    DropDownEditor.DisplayValue = dv;
            }
        }

        public bool IsValueInactive(object value)
        {
            return GridLookupPresenter.IsValueInactive(value);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSettingDefaultValue
        {
            // Passed to the presenter when display text is set, so it can tell default values from
            // user input.
            get
            {
                return isSettingDefaultValue;
            }
            set
            {
                isSettingDefaultValue = value;
            }
        }

        /// <summary>
        /// Holds an assigned provider only until LoadDataProvider hands it over, then it is set
        /// back to null.
        /// </summary>
        private IListDataProvider dataProvider;

        /// <summary>
        /// Identity-only keys for the Events list. Each key holds handlers for one hook.
        /// </summary>
        static readonly object UseDropDownFilteringExpressionForValueLookupKey = new object();
        static readonly object CanAcceptValueKey = new object();
        static readonly object CanAcceptDisplayValueKey = new object();
        static readonly object SetNonExistingValueKey = new object();
        static readonly object LookupProviderLoadingKey = new object();
        static readonly object LookupProviderLoadedKey = new object();
        static readonly object AfterLookupProviderLoadedKey = new object();
        static readonly object DropDownRefreshedEventKey = new object();

        /// <summary>
        /// Internal hooks for the presenter callbacks. They are registered in pairs because only
        /// the explicit IDropDownLookupView members read them.
        /// </summary>
        internal void AddCanAcceptValueHandler(EventHandler<ValueChangedEventArgs> value)
        {
            Events.AddHandler(CanAcceptValueKey, value);
        }

        internal void RemoveCanAcceptValueHandler(EventHandler<ValueChangedEventArgs> value)
        {
            Events.RemoveHandler(CanAcceptValueKey, value);
        }

        internal void AddCanAcceptDisplayValueHandler(EventHandler<ValueChangedEventArgs> value)
        {
            Events.AddHandler(CanAcceptDisplayValueKey, value);
        }

        internal void RemoveCanAcceptDisplayValueHandler(EventHandler<ValueChangedEventArgs> value)
        {
            Events.RemoveHandler(CanAcceptDisplayValueKey, value);
        }

        internal void AddValueLookupFilterHandler(EventHandler<FlagChangedEventArgs> value)
        {
            Events.AddHandler(UseDropDownFilteringExpressionForValueLookupKey, value);
        }

        internal void RemoveValueLookupFilterHandler(EventHandler<FlagChangedEventArgs> value)
        {
            Events.RemoveHandler(UseDropDownFilteringExpressionForValueLookupKey, value);
        }

        internal void AddNonExistingValueSetHandler(EventHandler<DisplayTextEventArgs> value)
        {
            Events.AddHandler(SetNonExistingValueKey, value);
        }

        internal void RemoveNonExistingValueSetHandler(EventHandler<DisplayTextEventArgs> value)
        {
            Events.RemoveHandler(SetNonExistingValueKey, value);
        }

        /// <summary>
        /// Raised after RefreshData has refreshed and reconciled the editor.
        /// </summary>
        public event EventHandler DropDownRefreshed
        {
            add { Events.AddHandler(DropDownRefreshedEventKey, value); }
            remove { Events.RemoveHandler(DropDownRefreshedEventKey, value); }
        }

        #region Internal state

        [Browsable(false)]
        internal bool IsItemAccepting
        {
            // Lets other code tell whether a change happens inside a grid item acceptance.
            get
            {
                return this.acceptingItem;
            }
        }

        internal bool IsProviderDisplayValueInactive()
        {
            // Delegates to the presenter, which checks the display value against the provider.
            return GridLookupPresenter.ProviderCheckDisplayValueInactive();
        }

        #endregion Internal state

        private void ApplyShowInactiveItems(IInactiveItemsView view, bool showInactiveItems, bool apply)
        {
            // When apply is false the view keeps its own ShowInactiveItems setting.
            if (apply)
                view.ShowInactiveItems = showInactiveItems;
        }
    }
}
