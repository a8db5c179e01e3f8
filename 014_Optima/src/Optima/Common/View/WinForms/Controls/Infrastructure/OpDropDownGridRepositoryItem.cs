/*
 * Extends the DevExpress grid lookup editor settings so a drop-down grid can hold typed text that
 * matches no row, can hide its drop-down button and can bind to a server-mode adapter. Data source
 * assignments pass through a selection helper, which wraps the value and pushes the result back
 * through a handler that sets the base data source. The unmatched text lives in one field, which
 * display-text formatting, change raising and new-value processing all read and write. An internal
 * flag swallows change events while this class clears the value itself, and a previous-text copy
 * lets a repeated notification for the same text be dropped. Lookup views created or assigned here
 * get row-key handlers that read and write the owner editor's value.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Controls.GridViews;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Controls;
using Data = System.Data;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using Optima.Common.View.WinForms.GridSupport;
using DevExpress.Accessibility;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using log4net;
using App.GridSelection;
using Events;
using RowKeyEvents;
using ServerMode;
using GridViewContracts;
using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
using IGridSelectionBridge = GridSelection.IGridSelectionBridge;
using OpDropDownGridViewInfo = Priteno.Common.View.WinForms.Controls.Infrastructure.OpDropDownGridViewInfo;
using OpGridLookupControl2 = Optima.Common.View.WinForms.Controls.Infrastructure.OpGridLookupControl2;
using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    /// <remarks>
    /// Jeżeli potrzebna będzie powtarzająca się zmiana właściwości kontrolki,
    /// zawsze lepiej jest użyć w tym celu odpowiedniego <see cref="RepositoryItem"/>,
    /// niż się do tego upierać w klasie kontrolki.
    /// Dzięki takiemu podejściu jest możliwe ujednolicenie stylu komponentów.
    /// </remarks>
    [UserRepositoryItem("Register")]
    public class OpDropDownGridRepositoryItem : RepositoryItemGridLookUpEdit,
        IGridColumnRepositoryItem
    {
        /// <summary>
        /// Wraps data sources for normal or server mode and raises the selection-changed event
        /// whose payload becomes the base data source.
        /// </summary>
        private readonly IGridSelectionBridge _ddgDisplayData;
        private bool _useServerMode;
        /// <summary>
        /// Read by GetDisplayText: while true, a null value shows the text typed in the mask box.
        /// </summary>
        private bool _popupClosing;
        private bool _acceptNotExistingValues;
        /// <summary>
        /// Typed text that matched no row. An empty string means there is no such text, so every
        /// check uses IsNullOrEmpty.
        /// </summary>
        private string _notExistingValue = string.Empty;
        /// <summary>
        /// Copy of _notExistingValue taken by StoreLastText. RaiseEditValueChangedCore compares the
        /// two so that the same text does not raise a change twice.
        /// </summary>
        private string _prevNotExistingValue = string.Empty;
        /// <summary>
        /// While true, StoreLastText does not copy; it is set only around the value clear in
        /// RaiseProcessNewValue.
        /// </summary>
        private bool _disableIsDisplayTextValid;
        private bool _checkNonExistingOnRefresh = true;
        private bool _allowDropDown = true;
        /// <summary>
        /// Set around edit value assignments made by this class, so RaiseEditValueChangedCore
        /// cancels the events they cause.
        /// </summary>
        private bool _internalValueChange;
        private readonly ErrorTextHelper _triggerHelper;
        /// <summary>
        /// Becomes true only at the end of the constructor; until then CreateViewInstance returns
        /// null and Setup skips the base setup, except in design mode.
        /// </summary>
        private bool _whereCreateViewInstance;
        bool _updateDisplayValueForNewValue;

        /// <summary>
        /// Runs once for the type before first use, so the editor is registered before any instance
        /// is created.
        /// </summary>
        static OpDropDownGridRepositoryItem()
        {
            Register();
        }

        public static void Register()
        {
            // Maps the name returned by EditorTypeName to the editor control, this item type, view
            // info, painter and accessibility class, so the editor can be created by that name.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpDropDownGrid",
                    typeof(OpDropDownGrid),
                    typeof(OpDropDownGridRepositoryItem),
                    typeof(OpDropDownGridViewInfo),
                    new OpButtonEditPainter(),
                    true,
                    EditImageIndexes.GridLookUpEdit,
                    typeof(PopupEditAccessible)));
        }

        public OpDropDownGridRepositoryItem()
        {
            // Created first, because the handler subscription below and every DataSource
            // assignment go through it.
            _ddgDisplayData = new GridSelectionHelper();
            // Tworzenie informacji o błędach musi być robione jak najwcześniej
            _triggerHelper = new ErrorTextHelper(this);
            // Dla wsteczno-kompatybilności z istniejącymi aplikacjami
            // musimy ustawić domyślną wartość, aby szerz nie robiła z edit'ów
            // Non-Nullable Data Type
            AllowNullInput = DefaultBoolean.True;
            ImmediatePopup = true;

            TextEditStyle = TextEditStyles.Standard;
            NullText = string.Empty;
            _ddgDisplayData.SetSelectionAllowed(false);
            // Subscribed before any DataSource is set, so each wrapped source reaches
            // base.DataSource through _ddgDisplayData_DataSourceChange.
            _ddgDisplayData.AddSelectionChangedHandler(new EventHandler<PayloadEventArgs>(_ddgDisplayData_DataSourceChange));
            // From here on, CreateViewInstance builds views and Setup runs the base setup outside
            // design mode as well.
            _whereCreateViewInstance = true;
        }

        protected override void OnOwnerEditChanged()
        {
            base.OnOwnerEditChanged();
            // Re-attaches the error text helper each time the owning editor changes.
            _triggerHelper.Retatch();
        }

        #region Properties

        [Description("Czy akceptować wartości nieistniejące w źródle danych?"), Category("Behavior"), DefaultValue(false)]
        public bool AcceptNonExistingValues
        {
            get { return _acceptNotExistingValues; }
            set
            {
                if (value != _acceptNotExistingValues)
                {
                    // The stored text is cleared before the flag is turned off, because
                    // SetNonExistingText changes nothing while acceptance is off.
                    if (value == false)
                    {
                        SetNonExistingText(string.Empty);
                    }
                    _acceptNotExistingValues = value;
                }
            }
        }

        [Description("Czy wyświetlać lookup z drop downem?"),
         DefaultValue(true),
         Category("Behavior")]
        public bool AllowDropDown
        {
            get { return _allowDropDown; }
            set
            {
                if (value != _allowDropDown)
                {
                    _allowDropDown = value;
                    // While loading, the buttons are left alone; OnLoaded hides the button
                    // afterwards if the value is false.
                    if (!IsLoading)
                    {
                        SetDropDownTrigger(_allowDropDown);
                    }
                }
            }
        }

        [DefaultValue(DefaultBoolean.True)]
        public override DefaultBoolean AllowNullInput
        {
            get
            {
                return base.AllowNullInput;
            }
            set
            {
                // Default is ignored, so the property keeps True or False and stays True unless
                // False is set explicitly.
                if (value != DefaultBoolean.Default)
                {
                    base.AllowNullInput = value;
                }
            }
        }

        [DefaultValue(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CheckNonExistingOnRefresh
        {
            get
            {
                return _checkNonExistingOnRefresh;
            }
            set
            {
                _checkNonExistingOnRefresh = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new object DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                // The previous source is passed to the helper's SetRowItem together with the view
                // before the new value is wrapped.
                if (base.DataSource != null)
                {
                    _ddgDisplayData.SetRowItem(base.DataSource, View);
                }

                // The wrapped object is what becomes the base source; in server mode it can be a
                // ServerModeGridDataAdapter.
                object source = _ddgDisplayData.GetRowItem(value, UseServerMode, View);

                if (this.UseServerMode)
                {
                    // jezeli serwer moda to musimy dolaczyc jeszcze jedno zachowania:
                    // mapowanie nazwy tekstu w pole z bazy danych.
                    ServerModeGridDataAdapter serverModeAdapter = source as ServerModeGridDataAdapter;
                    if (serverModeAdapter != null)
                    {
                        // The adapter receives the current DisplayMember as its filter expression
                        // field. A DisplayMember set after DataSource does not reach the adapter.
                        serverModeAdapter.SetFilterExpressionText(this.DisplayMember);
                    }
                }

                base.DataSource = source;
            }
        }

        public override string DisplayMember
        {
            get
            {
                return base.DisplayMember;
            }
            set
            {
                // When the configuration asks for lower-case field names, the name is lowered with
                // the invariant culture, for example "CustomerName" becomes "customername". Null
                // or empty names pass through unchanged.
                if (!String.IsNullOrEmpty(value) && ControlsConfig.UseLowerCaseFieldNames)
                {
                    base.DisplayMember = value.ToLowerInvariant();
                }
                else
                {
                    base.DisplayMember = value;
                }
            }
        }

        public override string EditorTypeName
        {
            // Must match the name given to EditorClassInfo in Register.
            get { return "OpDropDownGrid"; }
        }

        [DefaultValue(true)]
        public override bool ImmediatePopup
        {
            get
            {
                return base.ImmediatePopup;
            }
            set
            {
                base.ImmediatePopup = value;
            }
        }

        [DefaultValue("")]
        public override string NullText
        {
            get
            {
                return base.NullText;
            }
            set
            {
                base.NullText = value;
            }
        }

        public new OpDropDownGrid OwnerEdit
        {
            get
            {
                // Gives null when there is no owner or the owner is not an OpDropDownGrid.
                return base.OwnerEdit as OpDropDownGrid;
            }
        }

        /// <remarks>
        /// Readonly zapobiega też rozwinięciu fun gridu.
        /// </remarks>
        [DefaultValue(false)]
        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;

                // Runs after base.ReadOnly, so the tab stop follows the new read-only state.
                ControlReadOnlyExtensions.ApplyTabStopWhenEditable(OwnerEdit);
            }
        }

        [DefaultValue(false)]
        public bool UpdateDisplayValueForNewValue
        {
            get { return _updateDisplayValueForNewValue; }
            set
            {
                _updateDisplayValueForNewValue = value;
            }
        }

        [Category("Data"), Description("Czy używać trybu serwerowego?"), DefaultValue(false)]
        public bool UseServerMode
        {
            get
            {
                return _useServerMode;
            }
            set
            {
                if (value != _useServerMode)
                {
                    _useServerMode = value;
                    // The grid control behind the view is switched too when it is an OpGridBase.
                    // The data controller type is chosen separately from this flag in
                    // CreateDataControllerInstance.
                    if (View != null)
                    {
                        OpGridBase opGrid = View.GridControl as OpGridBase;
                        if (opGrid != null)
                        {
                            opGrid.UseServerMode = _useServerMode;
                        }
                    }
                }
            }
        }

        [DefaultValue(TextEditStyles.Standard)]
        public override TextEditStyles TextEditStyle
        {
            get
            {
                return base.TextEditStyle;
            }
            set
            {
                base.TextEditStyle = value;
            }
        }

        public override string ValueMember
        {
            get
            {
                return base.ValueMember;
            }
            set
            {
                if (!String.IsNullOrEmpty(value) && ControlsConfig.UseLowerCaseFieldNames)
                {
                    base.ValueMember = value.ToLowerInvariant();
                }
                else
                {
                    base.ValueMember = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public new GridView View
        {
            get
            {
                return base.View;
            }
            set
            {
                OpGridLookupListView view = value as OpGridLookupListView;
                if (view != null)
                {
                    // Handlers are attached only when a different OpGridLookupListView is
                    // assigned, so reassigning the same view does not subscribe twice.
                    if (!ReferenceEquals(view, base.View))
                    {
                        view.RowKeyRequested += new EventHandler<RowKeyEventArgs>(DropDownEditorListView_KeyAccessorInvoke);
                        view.RowKeyChanging += new EventHandler<RowKeyEventArgs>(DropDownEditorListView_KeySetterInvoke);
                    }
                }

                base.View = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new GridLookUpViewType ViewType
        {
            get
            {
                return base.ViewType;
            }
            set
            {
                base.ViewType = value;
            }
        }

        #endregion Properties

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            // For a null value, while the popup is closing the mask box text is shown, otherwise
            // any stored unmatched text. This branch is skipped when the owner reports its display
            // text as invalid. For example, a null value with stored "Smith" and no popup closing
            // returns "Smith".
            if ((OwnerEdit == null || OwnerEdit.IsDisplayTextValid) &&
                IsNullValue(editValue))
            {
                if (PopupClosing && OwnerEdit != null &&
                    OwnerEdit.IsMaskBoxAvailable)
                {
                    return OwnerEdit.MaskBox.MaskBoxText;
                }
                if (HasNonExistingText())
                {
                    return _notExistingValue;
                }
            }
            // An empty string value shows as empty and is not looked up as a key.
            if (editValue != null &&
                editValue.Equals(string.Empty))
            {
                return string.Empty;
            }
            else
            {
                return base.GetDisplayText(format, editValue);
            }
        }

        public override string GetDisplayTextByKeyValue(object keyValue)
        {
            // In server mode, a null key, or a key whose runtime type differs from the adapter's
            // key field type, returns empty text without a lookup. For example, an int key against
            // a long key field returns "".
            ServerModeGridDataAdapter serverModeAdapter = this.DataSource as ServerModeGridDataAdapter;
            if (serverModeAdapter != null)
            {
                if (keyValue == null)
                {
                    return string.Empty;
                }
                Type keyVlaueType = serverModeAdapter.GetKeyFieldType();
                if (keyVlaueType == null || !keyVlaueType.Equals(keyValue.GetType()))
                {
                    return string.Empty;
                }
            }
            return base.GetDisplayTextByKeyValue(keyValue);
        }

        /// <summary>
        /// Ustawia kontrolkę na zdefiniowanym kluczu.
        /// </summary>
        /// <param name="key">Klucz</param>
        /// <returns>Prawda jeżeli klucz został poprawnie ustawiony, fałsz
        /// jeżeli nie znaleziono rekordu w tabeli</returns>
        public bool SetCurrentItemByKey(object key)
        {
            // Without an owner editor nothing changes and false is returned. A found row clears
            // the stored text before the key is set; a missing row sets the value to null and
            // leaves any stored text in place.
            if (OwnerEdit != null)
            {
                object rowFound = GetRowByKeyValue(key);
                if (rowFound != null)
                {
                    SetNonExistingText(string.Empty);
                    OwnerEdit.EditValue = key;
                    return true;
                }
                else
                {
                    OwnerEdit.EditValue = null;
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public void SetDisplayValue(string displayValue)
        {
            if (OwnerEdit != null)
            {
                // The result is used as the key; null means no row has this display text.
                object rowFound = GetKeyValueByDisplayValue(displayValue);
                if (rowFound != null)
                {
                    SetNonExistingText(string.Empty);
                    OwnerEdit.EditValue = rowFound;
                }
                else
                {
                    // On no match the value is cleared, and the text is stored only while
                    // unmatched values are accepted.
                    OwnerEdit.EditValue = null;
                    if (AcceptNonExistingValues)
                    {
                        SetNonExistingText(displayValue);
                    }
                }
            }
        }

        /// <summary>
        /// Odświeża źródło danych.
        /// </summary>
        public void RefreshData()
        {
            RefreshData(true);
        }

        public void RefreshData(bool keepFocus)
        {
            // Text and unmatched state are captured before the refresh, because refreshing the
            // source and the editor can change both.
            string oldTextToRestore = OwnerEdit != null ? OwnerEdit.Text : String.Empty;
            bool hasNotExistingValue = HasNonExistingText();
            _ddgDisplayData.RefreshData(DataSource, View, keepFocus, false);
            if (OwnerEdit != null)
            {
                OwnerEdit.Refresh();
            }
            if (hasNotExistingValue)
            {
                // Stored text is matched again against the refreshed data. If a row with that text
                // now exists, its key is set; otherwise the value stays null and the same text
                // remains.
                if (CheckNonExistingOnRefresh)
                {
                    SetDisplayValue(oldTextToRestore);
                }
            }
            else
            {
                // Without stored text, a non-empty text that became empty after the refresh is
                // kept as unmatched text. For example, a value whose row left the source keeps
                // showing its old text.
                if (OwnerEdit != null && AcceptNonExistingValues &&
                    !string.IsNullOrEmpty(oldTextToRestore) &&
                    string.IsNullOrEmpty(OwnerEdit.Text))
                {
                    SetNonExistingText(oldTextToRestore);
                }
            }
        }

        /// <summary>
        /// Sprawdza, czy jest jakaś wartość nieodnaleziona w <see cref="DataSource"/>
        /// </summary>
        /// <returns><see langword="true"/> jeżeli istniej jakaś wartość nieodnaleziona
        /// w <see cref="DataSource"/>, <see langword="false"/> w przeciwnym wypadku.</returns>
        internal bool HasNonExistingText()
        {
            return !string.IsNullOrEmpty(_notExistingValue);
        }

        internal void AssureDataSourceInitialized()
        {
            // The grid source is activated only when the item has a source that the grid does not
            // yet have.
            if (DataSource != null && Grid.DataSource == null)
            {
                ActivateGridDataSource();
            }
        }

        internal void ClearNonExistingText()
        {
            _notExistingValue = String.Empty;
        }

        internal bool SetNonExistingText(string value)
        {
            // State changes only while acceptance is on and the text differs, and the result
            // reports whether it changed. Passing the same text twice returns false the second
            // time.
            if (_acceptNotExistingValues && _notExistingValue != value)
            {
                _notExistingValue = value;
                if (OwnerEdit != null)
                {
                    // A non-null value is cleared under _internalValueChange so that the
                    // assignment raises no event of its own; a single change event is raised
                    // explicitly below.
                    if (OwnerEdit.EditValue != null)
                    {
                        _internalValueChange = true;
                        OwnerEdit.EditValue = null;
                        _internalValueChange = false;
                    }
                    OwnerEdit.SetAutoSearchText(value);
                }
                RaiseEditValueChanged(EventArgs.Empty);
                // Runs after the raise, so while the event is handled _prevNotExistingValue still
                // holds the old text.
                StoreLastText();
                return true;
            }
            else
            {
                return false;
            }
        }

        internal void SyncDisplayText()
        {
            // When both a value and stored text exist, the value is cleared silently and the
            // editor's current text becomes the stored text.
            if (OwnerEdit != null && OwnerEdit.EditValue != null && HasNonExistingText())
            {
                _internalValueChange = true;
                OwnerEdit.ClearEditValue();
                _internalValueChange = false;
                _notExistingValue = OwnerEdit.Text;
            }
        }

        #region RepositoryItemLookUpEditBase support

        /// <summary>
        /// Set by code outside this class around popup closing; only GetDisplayText reads it.
        /// </summary>
        protected internal bool PopupClosing
        {
            get { return _popupClosing; }
            set { _popupClosing = value; }
        }

        /// <summary>
        /// Makes the base null check callable by the owner editor.
        /// </summary>
        protected internal new bool IsNullValue(object editValue)
        {
            return base.IsNullValue(editValue);
        }

        #endregion RepositoryItemLookUpEditBase support

        #region RepositoryItemGridLookUpEditBase support
        protected override void ActivateDataSource()
        {
            // In server mode, row focus is suppressed while the base activates the source and is
            // restored afterwards. With any other controller nothing is suppressed.
            // ActivateGridDataSource below follows the same pattern.
            ServerModeSortDataController controller = Controller as ServerModeSortDataController;
            if (controller != null)
            {
                controller.SetSuppressRowFocus(true);
            }

            base.ActivateDataSource();

            if (controller != null)
            {
                controller.SetSuppressRowFocus(false);
            }
        }

        protected override void ActivateGridDataSource()
        {
            ServerModeSortDataController controller = Controller as ServerModeSortDataController;
            if (controller != null)
            {
                controller.SetSuppressRowFocus(true);
            }

            base.ActivateGridDataSource();

            if (controller != null)
            {
                controller.SetSuppressRowFocus(false);
            }
        }

        /// <summary>
        /// Przepisanie właściwości z innego edytowanego <see cref="RepositoryItemGridLookUpEdit"/>.
        /// </summary>
        /// <param name="item">Edytowany obiekt, do którego przepisujemy właściwości.</param>
        public override void Assign(RepositoryItem item)
        {
            // Creates a view when none exists before the properties are copied.
            if (this.View == null)
            {
                this.View = (GridView)this.CreateViewInstance();
            }

            // Batches the copy, and EndUpdate in finally runs even when Assign throws.
            BeginUpdate();
            try
            {
                base.Assign(item);
                OpDropDownGridRepositoryItem focusedItem = item as OpDropDownGridRepositoryItem;
                if (focusedItem != null)
                {
                    // Handlers of the source item's AfterEditValueChanged are added here, so this
                    // copy raises them too.
                    Events.AddHandler(eventAfterEditValueChanged, focusedItem.Events[eventAfterEditValueChanged]);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        protected override BaseGridController CreateDataControllerInstance()
        {
            if (UseServerMode)
            {
                // Server mode uses a controller that does not keep the focused row on updates;
                // ActivateDataSource recognises this type to suppress row focus.
                return new ServerModeSortDataController() { KeepFocusedRowOnUpdate = false };
            }
            return base.CreateDataControllerInstance();
        }

        protected override GridControl CreateGrid()
        {
            return new OpGridLookupControl2();
        }

        protected override MaskProperties CreateMaskProperties()
        {
            // Mask settings default to the underscore placeholder and to using the mask as display
            // format.
            return new OpMaskProperties();
        }

        protected override ColumnView CreateViewInstance()
        {
            // Returns null outside design mode until the constructor has set the flag. Views
            // created here get the same row-key handlers as views assigned through View.
            if (!_whereCreateViewInstance && !DesignModeCheck.DesignMode)
                return null;
            OpGridLookupListView result = new OpGridLookupListView(Grid);
            result.RowKeyRequested += new EventHandler<RowKeyEventArgs>(DropDownEditorListView_KeyAccessorInvoke);
            result.RowKeyChanging += new EventHandler<RowKeyEventArgs>(DropDownEditorListView_KeySetterInvoke);
            return result;
        }

        protected override void Setup(BaseView view)
        {
            // Follows the same flag rule as CreateViewInstance.
            if (_whereCreateViewInstance || DesignModeCheck.DesignMode)
                base.Setup(view);
        }
        #endregion RepositoryItemGridLookUpEditBase support

        protected override void DestroyDataController()
        {
            base.DestroyDataController();
            // The lookup view's own data controller is destroyed after the base one when the view
            // implements IGridViewFacade.
            IGridViewFacade lookupListView = View as IGridViewFacade;
            if (lookupListView != null)
            {
                lookupListView.DestroyDataController();
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Applies a false AllowDropDown that was set while loading, because the setter skips
            // the buttons during loading.
            if (!AllowDropDown)
            {
                SetDropDownTrigger(false);
            }
        }

        protected override void RaiseCustomDisplayText(CustomDisplayTextEventArgs e)
        {
            // Base handlers run first, and this code then overrides their text. In server mode the
            // text becomes the DisplayMember column of the adapter row for the key, if one is
            // found.
            base.RaiseCustomDisplayText(e);
            if (UseServerMode && e.Value != null)
            {
                ServerModeGridDataAdapter serverModeAdapter = this.DataSource as ServerModeGridDataAdapter;
                if (serverModeAdapter != null)
                {
                    Data::DataRow row = serverModeAdapter.GetRowByKey(e.Value);
                    if (row != null)
                    {
                        e.DisplayText = row[this.DisplayMember].ToString();
                    }
                }
            }
            else
            {
                // With acceptance on, a null value shows the stored text. A non-null value, or an
                // empty stored text, clears it, and the previous copy is then updated.
                if (AcceptNonExistingValues)
                {
                    if (e.Value == null && !String.IsNullOrEmpty(_notExistingValue))
                    {
                        e.DisplayText = _notExistingValue;
                    }
                    else
                    {
                        _notExistingValue = String.Empty;
                    }
                    StoreLastText();
                }
            }
        }

        protected override void RaiseEditValueChangedCore(EventArgs e)
        {
            bool cancelEvent;
            // Events caused by this class's own assignments are always cancelled.
            if (_internalValueChange)
            {
                cancelEvent = true;
            }
            else
            {
                bool editValueIsNull = OwnerEdit != null && OwnerEdit.EditValue == null;
                bool notExistingValueIsEmpty = String.IsNullOrEmpty(_notExistingValue);
                bool displayTextIsNotTheSame = _notExistingValue != _prevNotExistingValue;

                // With acceptance on, the event is cancelled when the value is null or text is
                // stored, unless that text differs from the previous copy. For example, with "abc"
                // stored and copied and a null value, the event is cancelled; with "abd" stored
                // against a copy of "abc", it is raised. AfterEditValueChanged fires only when the
                // event is not cancelled.
                cancelEvent = AcceptNonExistingValues && (editValueIsNull || !notExistingValueIsEmpty) && !displayTextIsNotTheSame;
            }
            if (!cancelEvent)
            {
                base.RaiseEditValueChangedCore(e);
                OnAfterEditValueChanged(e);
            }
        }

        protected override void RaiseProcessNewValue(ProcessNewValueEventArgs e)
        {
            if (AcceptNonExistingValues)
            {
                // The typed text gets the editor's character casing, and with acceptance on
                // Handled is always set, so the base handler never runs.
                string newValue = ApplyCharacterCasing(e.DisplayValue);
                if (!string.IsNullOrEmpty(newValue) && newValue != _notExistingValue)
                {
                    _notExistingValue = newValue;
                    // A value equal to the typed string is cleared first so it is not kept as a
                    // key.
                    if (OwnerEdit.EditValue as string == newValue)
                    {
                        OwnerEdit.EditValue = null;
                    }
                    // A remaining value is cleared with StoreLastText disabled and the previous
                    // copy emptied, so the event caused by the clear differs from the copy and is
                    // raised.
                    if (OwnerEdit.EditValue != null)
                    {
                        _disableIsDisplayTextValid = true;
                        _prevNotExistingValue = string.Empty;
                        OwnerEdit.EditValue = null;
                        _disableIsDisplayTextValid = false;
                    }
                    else
                    {
                        // With no value to clear, the change is raised explicitly and the item is
                        // accepted; UpdateDisplayValueForNewValue then replaces the display value
                        // with the editor's text.
                        RaiseEditValueChanged(EventArgs.Empty);
                        OwnerEdit.AcceptItem(DropDownGridItemAcceptationCause.Other);
                        if (UpdateDisplayValueForNewValue)
                        {
                            e.DisplayValue = OwnerEdit.Text;
                        }
                    }
                }
                e.Handled = true;
            }
            else
            {
                // Without acceptance, stored text is dropped and the base handler decides what to
                // do with the new value.
                _notExistingValue = String.Empty;
                base.RaiseProcessNewValue(e);
                OwnerEdit.AcceptItem(DropDownGridItemAcceptationCause.Other);
            }
        }

        protected override void RaiseQueryPopUp(System.ComponentModel.CancelEventArgs e)
        {
            base.RaiseQueryPopUp(e);
            // Cancel is forced after the base handlers, so no handler can open a popup when the
            // drop-down is disabled.
            if (!AllowDropDown)
            {
                e.Cancel = true;
            }
        }

        #region helper methods

        private string ApplyCharacterCasing(object value)
        {
            // The value must not be null. Upper and Lower use the current culture, for example
            // "abc" becomes "ABC"; any other casing returns the text unchanged.
            string result = value.ToString();
            switch (CharacterCasing)
            {
                case CharacterCasing.Upper:
                    result = result.ToUpper();
                    break;
                case CharacterCasing.Lower:
                    result = result.ToLower();
                    break;
            }
            return result;
        }

        #endregion helper methods

        #region Event handling

        // Ustawianie DataSource para ServerMode / NoServerMode
        // <seealso cref="DataSource"/>
        void _ddgDisplayData_DataSourceChange(object sender, PayloadEventArgs e)
        {
            // When the payload is the source already set, the base source is set to null first, so
            // the same object is assigned again rather than left as it is.
            if (base.DataSource != null && ReferenceEquals(base.DataSource, e.Payload()))
            {
                base.DataSource = null;
            }

            base.DataSource = e.Payload();
        }

        private void DropDownEditorListView_KeyAccessorInvoke(object sender, RowKeyEventArgs e)
        {
            // Lets the list view read the current row key from the owner's edit value, so an owner
            // editor must exist when this runs.
            e.Key = OwnerEdit.EditValue;
        }

        private void DropDownEditorListView_KeySetterInvoke(object sender, RowKeyEventArgs e)
        {
            // Writing a key from the list view sets the owner's edit value, which raises the
            // normal change handling.
            OwnerEdit.EditValue = e.Key;
        }

        private void SetDropDownTrigger(bool visible)
        {
            foreach (EditorButton button in Buttons)
            {
                // Only Combo buttons are shown or hidden; other buttons keep their visibility.
                if (button.Kind == ButtonPredefines.Combo)
                {
                    button.Visible = visible;
                }
            }
        }

        #endregion Event handling

        private void StoreLastText()
        {
            // The copy is skipped while RaiseProcessNewValue clears the value and while the owner
            // has edit value firing disabled.
            if (!_disableIsDisplayTextValid &&
                (OwnerEdit == null || !OwnerEdit.IsEditValueFiringDisabled()))
            {
                _prevNotExistingValue = _notExistingValue;
            }
        }

        #region Event registering
        /// <summary>
        /// Key for this item's Events list; Assign copies the handlers stored under it.
        /// </summary>
        private static readonly object eventAfterEditValueChanged = new object();

        /// <summary>
        /// Metoda wywoływana po zatwierdzeniu EditValue.
        /// </summary>
        public event EventHandler AfterEditValueChanged
        {
            add { base.Events.AddHandler(eventAfterEditValueChanged, value); }
            remove { base.Events.RemoveHandler(eventAfterEditValueChanged, value); }
        }

        public void OnAfterEditValueChanged(EventArgs e)
        {
            // Includes handlers copied from another item by Assign.
            EventHandler afterEditValueChangedHandler = base.Events[eventAfterEditValueChanged] as EventHandler;
            if (afterEditValueChangedHandler != null)
                afterEditValueChangedHandler(this, e);
        }

        #endregion Event registering

        #region IGridColumnRepositoryItem Members

        /// <summary>
        /// Held only for the grid column interface; this class does not read it.
        /// </summary>
        IBestFittableGridColumn _ibfgc = null;

        IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit
        {
            get
            {
                return _ibfgc;
            }
            set
            {
                _ibfgc = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Mask settings whose DefaultValue attributes match the constructor's placeholder '_' and
    /// display-format setting, so the designer serialises only values that differ.
    /// </summary>
    public class OpMaskProperties : MaskProperties
    {
        public OpMaskProperties()
        {
            this.PlaceHolder = '_';
            this.UseMaskAsDisplayFormat = true;
        }

        /// <summary>
        /// Copies from the given properties instead of applying the defaults.
        /// </summary>
        public OpMaskProperties(MaskProperties properties)
            : base(properties)
        {
        }

        [Description("Gets or sets whether display values are still formatted using the mask when the editor is not focused."),
        Localizable(true), Category("Mask"), DefaultValue(true)]
        public override bool UseMaskAsDisplayFormat
        {
            get { return base.UseMaskAsDisplayFormat; }
            set { base.UseMaskAsDisplayFormat = value; }
        }

        [Localizable(true), RefreshProperties(RefreshProperties.All), Category("Mask"),
        Description("For the Simple, Regular and RegEx mask types this property gets or sets the character used as the placeholder in a masked editor."),
        DefaultValue('_')]
        public override char PlaceHolder
        {
            get { return base.PlaceHolder; }
            set { base.PlaceHolder = value; }
        }
    }
}
