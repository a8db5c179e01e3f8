/*
 * A non-visual component that connects a DevExpress TextEdit, and optionally a button, to a lookup
 * presenter, so the user can pick an item from a COM collection by typing text that is validated
 * or by opening a modal list view. The host assigns ValueEditor and LookupButton, and the
 * ContainerControl (set directly or through Site) hooks the parent view's Initialized, ViewClosed
 * and later Load events, which drive Initialize, Close and OnLoad. The key, value and display-text
 * setters forward to the presenter unless updates are locked, in which case they only store the
 * raw value. When editor validation fails, or a forced lookup is requested, a 50 ms WinForms timer
 * defers PerformLookup until the current Validating handler and pending messages have finished.
 * Public and internal events are kept in the Component's Events list under static keys, while the
 * view lifecycle events use private delegate fields.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using CancellableLookups;
using DevExpress.XtraEditors;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.View.Lookups;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Lookups;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Common;

using LookupEventArgs = Priteno.Common.View.WinForms.Lookups.LookupEventArgs;
using LookupGetListViewIdEventArgs = Priteno.Common.View.WinForms.Lookups.LookupGetListViewIdEventArgs;
namespace Optima.Common.View.WinForms.Lookups
{
    /// <summary>
    /// Baza kontrolek odpowiedzialnych za operowanie po listach.
    /// </summary>
    [ToolboxItem(false)]
    public class OpBaseLookup : Component, IBaseLookupView, ISessionView, ILockSupportView, IProceduralView, IView, IDisposable, IChangeTracker, IInitialableView
    {
        #region Fields

        /// <summary>
        /// Static identity keys for the Component.Events handler list; each event or internal
        /// handler group stores and finds its delegates under one of these objects, so every event
        /// needs its own distinct key.
        /// </summary>
        private static readonly object eventBeforePerformLookup = new object();
        private static readonly object eventComException = new object();
        private static readonly object eventCheckValidating = new object();
        private static readonly object eventAllowValueChange = new object();
        private static readonly object eventCustomValidate = new object();
        private static readonly object eventValueValidating = new object();
        private static readonly object eventValueValidated = new object();
        private static readonly object eventGetListViewId = new object();
        private static readonly object eventSelectedValueChanged = new object();
        private static readonly object eventInternalSelectedValueChanged = new object();
        private static readonly object eventValueChanged = new object();
        [Localizable(false)]
        private string keyProperty = "ID";
        /// <summary>
        /// Replaced only through the ValueEditor setter, which moves the Validating and Validated
        /// subscriptions; assigning the field directly would leave the handlers on the old editor.
        /// </summary>
        private TextEdit valueEditor = null;
        /// <summary>
        /// Set by AttachPresenter. Most setters and members call it without a null check, so it has
        /// to be attached before they are used at run time; PerformLookup and
        /// ValidateValueEditorCore are the places that test it for null.
        /// </summary>
        private ILookupPresenter presenter = null;
        private BaseButton lookupButton = null;
        private CDNBase.IAdoSession session = null;
        private ViewContext context = null;
        private IView parent = null;
        /// <summary>
        /// Filled by FindLookupContainer on the first successful search up the control tree and
        /// reused by later calls; the ContainerControl setter does not reset it.
        /// </summary>
        private ICancellableLookup lookupContainer = null;
        [Localizable(false)]
        private string displayProperty = "Kod";
        private string filterExpression = string.Empty;
        private string collectionClass = string.Empty;
        private CDNBase.ICollection collection = null;
        private string keyField = string.Empty;
        /// <summary>
        /// Applied once as CurrentKey inside Initialize, when the parent view raises Initialized.
        /// </summary>
        private int? defaultKey = null;
        /// <summary>
        /// In this class the field is written only by the locked branch of the CurrentValue setter;
        /// the unlocked getter reads it only as input to the presenter's synchronization.
        /// </summary>
        private object currentValue = null;
        /// <summary>
        /// The CurrentKey getter always returns this field, while an unlocked set goes to the
        /// presenter; in this class the field is written only by the locked branch of the setter.
        /// </summary>
        private int currentKey = 0;
        private bool checkValue = true;
        /// <summary>
        /// Nesting depth of ILockSupportView locks; IsLocked is true while it is above zero, and
        /// UnlockUpdate never takes it below zero, so two locks followed by three unlocks leave it
        /// at 0.
        /// </summary>
        private int lockCount = 0;
        private bool isModified = false;
        private ContainerControl containerControl = null;
        private bool isInitialized = false;
        /// <summary>
        /// Created in the constructor with a 50 ms interval and disposed in Dispose(true); it
        /// drives the deferred PerformLookup after a failed or forced validation.
        /// </summary>
        private readonly System.Windows.Forms.Timer validationLookupTimer;
        /// <summary>
        /// True from the moment the timer is started until it is stopped or a tick finishes; while
        /// it is true ValidateValueEditorCore returns false without asking the presenter.
        /// </summary>
        private bool isValidationTimerRunning = false;
        /// <summary>
        /// True between the list view's Load and ViewClosed events; the timer tick does not open
        /// another lookup during that window.
        /// </summary>
        private bool isLookupOpening = false;
        /// <summary>
        /// Set at the end of OnLoad; before that, FilterExpression and Session changes do not
        /// trigger presenter work.
        /// </summary>
        private bool valueLoaded = false;
        /// <summary>
        /// True only when a nonzero key has been stored while locked; ClearCurrentValue resets it.
        /// </summary>
        private bool currentKeySet = false;
        /// <summary>
        /// When true, RaiseSelectedValueChanged and OnLookupValueChanged do not raise the public
        /// events.
        /// </summary>
        private bool raisesInternalChange = false;
        /// <summary>
        /// The list view currently shown by PerformLookup, cleared when that view is disposed;
        /// AllowFocusChange reads its IsFocusing flag.
        /// </summary>
        private ICancellableLookup openedListView = null;
        /// <summary>
        /// Re-entrancy guard for OnValueEditorValidating; while it is set, OnValueEditorValidated
        /// also does not forward Validated.
        /// </summary>
        private bool isValueEditorValidating = false;
        /// <summary>
        /// Nesting counters for binding-driven sets of CurrentKey, CurrentValue and DisplayValue;
        /// each is above zero between its Begin and End calls and is passed to the presenter as the
        /// binding flag.
        /// </summary>
        private int currentKeyBindingCounter = 0;
        private int currentValueBindingCounter = 0;
        private int displayValueBindingCounter = 0;
        /// <summary>
        /// Text recorded after the last successful validation; PerformLookup restores it into
        /// DisplayValue when the lookup fails with one of the item-not-found message ids.
        /// </summary>
        private string lastDisplayValue = string.Empty;
        /// <summary>
        /// Editor text captured at the start of an outermost validation and passed to the list view
        /// as the search text and to GetListViewId handlers; cleared after a successful non-nested
        /// validation unless a forced lookup is pending.
        /// </summary>
        private string pauseLookupValue = string.Empty;
        /// <summary>
        /// Depth of presenter.Validate calls in progress; pauseLookupValue is captured or cleared
        /// only at depth 0, so a validation nested inside Validate does not overwrite the text the
        /// user typed.
        /// </summary>
        private int validatingEventSuppressionLevel = 0;
        /// <summary>
        /// Set by PauseValidationTimer when it stops a running timer; RestartValidationTimer acts
        /// only while this is true.
        /// </summary>
        private bool isValidationTimerPaused = false;
        /// <summary>
        /// Holds pauseLookupValue across a pause, so the restarted timer opens the list with the
        /// same search text.
        /// </summary>
        private string pausePerformLookupValue = string.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool forcePerformLookupAfterValidation = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler initialized;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler load;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CancelEventHandler viewClosing;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler viewClosed;
        /// <summary>
        /// Optional help ids copied to the list view only when they have a value and the view
        /// implements IHelpContextView.
        /// </summary>
        private ProcedureId? helpProcedureId = null;
        private int? helpContextId = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor kontrolki bazowej
        /// </summary>
        public OpBaseLookup()
        {
            // By default a timer tick opens the list view; when this is set to false the tick only
            // reselects the editor with the cursor at the end.
            DoPerformLookupOnValidationLookupTimerTick = true;

            // The short interval makes PerformLookup run from a later pass of the message loop
            // rather than inside the editor's Validating handler.
            validationLookupTimer = new System.Windows.Forms.Timer { Interval = 50 };
            this.validationLookupTimer.Tick += new EventHandler(OnValidationLookupTimerTick);     
        }

        /// <summary>
        /// Uwalnia wykorzystywane zasoby
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is the only object this component creates, so it is the only resource
                // disposed here.
                validationLookupTimer.Dispose();
            }

            // Component.Dispose also removes the component from its site container and raises
            // Disposed.
            base.Dispose(disposing);
        }

        #endregion

        #region Events

        /// <summary>
        /// Zdarzenie - przed wywołaniem listy lookupu
        /// </summary>
        public event EventHandler<LookupEventArgs> BeforePerformLookup
        {
            // AddHandler combines delegates under the key, so every subscriber runs when
            // OnBeforePerformLookup raises the event.
            add { Events.AddHandler(eventBeforePerformLookup, value); }
            remove { Events.RemoveHandler(eventBeforePerformLookup, value); }
        }

        /// <summary>
        /// Zdarzenie - wystąpił błąd COM przy ładowaniu elementu do lookupu
        /// </summary>
        [Description("Zdarzenie - wystąpił błąd COM przy ładowaniu elementu do lookupu")]
        public event EventHandler<LookupComExceptionEventArgs> ComException
        {
            add { Events.AddHandler(eventComException, value); }
            remove { Events.RemoveHandler(eventComException, value); }
        }

        /// <summary>
        /// Zdarzenie - potrzeba ręcznej walidacji lookupu
        /// </summary>
        [Description("Zdarzenie - potrzeba ręcznej walidacji lookupu")]
        public event EventHandler<CancelEventArgs> CustomValidate
        {
            add { Events.AddHandler(eventCustomValidate, value); }
            remove { Events.RemoveHandler(eventCustomValidate, value); }
        }

        /// <summary>
        /// Zdarzenie - ustawienie id widoku listy
        /// </summary>
        [Description("Zdarzenie - ustawienie id widoku listy")]
        public event EventHandler<LookupGetListViewIdEventArgs> GetListViewId
        {
            add { Events.AddHandler(eventGetListViewId, value); }
            remove { Events.RemoveHandler(eventGetListViewId, value); }
        }

        #endregion

        #region IChangeTracker Members

        /// <summary>
        /// Flaga - czy kontrolka była edytowana
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsDirty
        {
            // Becomes true in OnSelectedValueChanged and returns to false only through Reset.
            get { return isModified; }
        }

        /// <summary>
        /// Resetowanie statusu edycji kontrolki
        /// </summary>
        public void Reset()
        {
            isModified = false;
        }

        /// <summary>
        /// Has no effect for this component; IsDirty and Reset carry all of its change state.
        /// </summary>
        public void EndEdit()
        {
        }

        public void CancelEdit()
        {
        }

        /// <summary>
        /// Reports to the change tracker that this component does not track changes on a list.
        /// </summary>
        bool IChangeTracker.TrackChangesOnList => false;

        #endregion

        /// <summary>
        /// Zdarzenie - wartość kontrolki została zmieniona
        /// </summary>
        public event EventHandler ValueChanged
        {
            // Raised by OnLookupValueChanged, and only while RaisesInternalChange is false.
            add { Events.AddHandler(eventValueChanged, value); }
            remove { Events.RemoveHandler(eventValueChanged, value); }
        }

        /// <summary>
        /// Zdarzenie - Selected value changed
        /// </summary>
        public event EventHandler SelectedValueChanged
        {
            // Raised by RaiseSelectedValueChanged only while RaisesInternalChange is false; the
            // internal variant is used otherwise.
            add { Events.AddHandler(eventSelectedValueChanged, value); }
            remove { Events.RemoveHandler(eventSelectedValueChanged, value); }
        }

        #region IBaseLookupView

        /// <summary>
        /// Wyrażenie używane do filtrowania danych
        /// </summary>
        [Description("Wyrażenie filtrujące")]
        [DefaultValue("")]
        public virtual string FilterExpression
        {
            get
            {
                return filterExpression;
            }
            set
            {
                // Same value is ignored, so reassigning an unchanged filter causes no
                // revalidation.
                if (filterExpression != value)
                {
                    filterExpression = value;

                    // After the parent has loaded, a new filter re-runs presenter validation with
                    // change notification, so the current selection is checked against the new
                    // filter.
                    if (!DesignModeCheck.DesignMode && valueLoaded)
                    {
                        presenter.Validate(true);
                    }
                }
            }
        }

        /// <summary>
        /// Nazwa kolekcji COM
        /// </summary>
        [DefaultValue("")]
        [Description("Nazwa kolekcji COM")]
        public virtual string CollectionClass
        {
            get
            {
                return collectionClass;
            }
            set
            {
                // A changed collection name always notifies the presenter at run time, even before
                // load, unlike the Session setter.
                if (value != collectionClass)
                {
                    collectionClass = value;

                    if (!DesignModeCheck.DesignMode)
                    {
                        presenter.OnCollectionChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Bezpośrednia kolekcja połączona z kontrolką. Ma pierwszeństwo przed parametrem CollectionClass
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CDNBase.ICollection Collection
        {
            get
            {
                return collection;
            }
            set
            {
                // Compared by reference; assigning the same collection object again does nothing.
                if (collection != value)
                {
                    collection = value;

                    if (!DesignModeCheck.DesignMode)
                    {
                        presenter.OnCollectionChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Sesja, którą wykorzystuje kontrolka do pobrania danych
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDNBase.IAdoSession Session
        {
            get
            {
                return session;
            }
            set
            {
                if (session != value)
                {
                    session = value;

                    // A new session reaches the presenter only after load; earlier assignments are
                    // just stored.
                    if (valueLoaded)
                    {
                        presenter.OnCollectionChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Sprawdzać poprawność wpisanej wartości
        /// </summary>
        [DefaultValue(true)]
        [Description("Sprawdzać poprawność wpisanej wartości")]
        public virtual bool CheckValue
        {
            get
            {
                return checkValue;
            }
            set
            {
                // Plain storage; this class does not read the flag itself.
                checkValue = value;
            }
        }

        /// <summary>
        /// Klucz główny na liście
        /// </summary>
        [DefaultValue("")]
        [Description("Klucz główny (pole z tabeli)")]
        public virtual string KeyField
        {
            get
            {
                return keyField;
            }
            set
            {
                keyField = value;
            }
        }

        /// <summary>
        /// Klucz głowny obiektu listy(właściwość COM)
        /// </summary>
        [DefaultValue("ID")]
        [Description("Klucz główny (property COM)")]
        public virtual string KeyProperty
        {
            get
            {
                return keyProperty;
            }
            set
            {
                keyProperty = value;
            }
        }

        /// <summary>
        /// Wartość wyświetlana w kontrolce ValueEditor
        /// </summary>
        [DefaultValue("Kod")]
        [Description("Property COM wyświetlane w ValueEditor")]
        public virtual string DisplayProperty
        {
            get
            {
                return displayProperty;
            }
            set
            {
                displayProperty = value;
            }
        }

        /// <summary>
        /// Klucz domyślnie ustawiany w kontrolce
        /// </summary>
        [Description("Klucz elementu, który ma być wybrany domyślnie; jeśli wartość pusta, to nic nie zostanie wybrane")]
        [DefaultValue(null)]
        public int? DefaultKey
        {
            get
            {
                return defaultKey;
            }
            set
            {
                defaultKey = value;
            }
        }

        /// <summary>
        /// Aktualnie wybrany obiekt
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual object CurrentValue
        {
            get
            {
                // While updates are locked the raw field is returned, so presenter code that locks
                // the control can read the value without calling back into itself.
                if (IsLocked)
                {
                    return currentValue;
                }

                try
                {
                    // Unlocked reads let the presenter synchronize the stored object with the
                    // collection before returning it.
                    return presenter.GetSynchronizedValue(currentValue);
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // A COM failure during synchronization clears the value, key and loaded item
                    // under a lock, and the getter then returns null.
                    ClearCurrentValue();
                }

                return null;
            }
            set
            {
                if (!IsLocked)
                {
                    // The binding flag lets the presenter tell a data-binding write from a user or
                    // code write.
                    presenter.SetValueByObject(value, IsBindingCurrentValue);
                }
                else
                {
                    this.currentValue = value;
                }
            }
        }

        /// <summary>
        /// Aktualnie wyświetlana wartość (kolumna DisplayProperty aktualnie wybranego obiektu)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual string DisplayValue
        {
            get
            {
                // The text comes from EditValue, not Text; an empty string is returned in design
                // mode, without an editor or when EditValue is null.
                if (!DesignModeCheck.DesignMode)
                {
                    if (valueEditor != null && valueEditor.EditValue != null)
                    {
                        return valueEditor.EditValue.ToString();
                    }
                }

                return string.Empty;
            }
            set
            {
                if (!DesignModeCheck.DesignMode)
                {
                    // Equal text is ignored, and so is any set when there is no editor.
                    if (valueEditor != null && valueEditor.Text != value)
                    {
                        if (!IsLocked)
                        {
                            // Unlocked, the presenter resolves the item from the typed text; the
                            // third argument is always false from this setter.
                            presenter.SetValueByDisplayText(value, IsBindingDisplayValue, false);
                        }
                        else
                        {
                            // Locked, only the editor text changes, without any lookup in the
                            // collection.
                            valueEditor.Text = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Klucz dla aktualnie wybranej wartości
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual int CurrentKey
        {
            get
            {
                return currentKey;
            }
            set
            {
                if (!IsLocked)
                {
                    presenter.SetValueByKey(value, IsBindingCurrentKey);
                }
                else
                {
                    this.currentKey = value;
                    // Zero means no key: setting 0 while locked stores 0 and leaves currentKeySet
                    // false, while setting 5 stores 5 and sets it true.
                    this.currentKeySet = this.currentKey != 0;
                }
            }
        }

        /// <summary>
        /// Czy przy zmianie kolekcji wartość ma być zerowana
        /// </summary>
        [Browsable(false)]
        public virtual bool ClearCurrentValueOnCollectionChange
        {
            get
            {
                // Always true here; the member is virtual so a derived control can keep its value
                // when the collection changes.
                return true;
            }
        }

        #endregion

        #region IBaseLookupView Members

        bool IBaseLookupView.IsModified
        {
            // Returns the same flag as IsDirty.
            get { return isModified; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ForcePerformLookupAfterValidation
        {
            // Read by ValidateValueEditorCore: when true, a successful validation still starts the
            // timer and keeps the search text.
            get => forcePerformLookupAfterValidation;
            set => forcePerformLookupAfterValidation = value;
        }

        /// <summary>
        /// Metoda przypinająca presenter do aktualnej kontrolki
        /// </summary>
        /// <param name="presenter">Presenter</param>
        public virtual void AttachPresenter(ILookupPresenter presenter)
        {
            // Only stores the presenter; no events are wired here.
            this.presenter = presenter;
        }

        /// <summary>
        /// Metoda przypinająca dodatkowe Value do właściwego wyboru z list
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="value"></param>
        public void BindValue(System.Linq.Expressions.Expression<Func<object, object>> expression, object value)
        {
            // Forwards to the presenter, which must already be attached.
            presenter.BindValue(expression, value);
        }

        /// <summary>
        /// Metoda przypinająca dodatkowe Keys do właściwego wyboru z list
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="value"></param>
        public void BindKey(System.Linq.Expressions.Expression<Func<object, object>> expression, object value)
        {
            presenter.BindKey(expression, value);
        }

        /// <summary>
        /// Występuje przy wyborze nowego elementu kolekcji lookupa.
        /// Hak pozwalający sprawdzić, czy można zmienić bieżący element
        /// </summary>
        /// <param name="oldValue">Aktualnie wybrany element</param>
        /// <param name="newValue">Element nowy</param>
        /// <returns>Czy można zmienić wybór</returns>
        public bool AllowValueChange(object oldValue, object newValue)
        {
            // The internal AllowValueChange handlers all receive one args object, so the result is
            // the allowed flag as left by the last handler that set it.
            EventHandler<ValueChangeEventArgs> handler = Events[eventAllowValueChange] as EventHandler<ValueChangeEventArgs>;

            if (handler != null)
            {
                ValueChangeEventArgs e = new ValueChangeEventArgs(oldValue, newValue);
                handler(this, e);
                // A handler can veto with SetAllowed(false), but a later handler in the chain can
                // set it back to true.
                return e.IsAllowed();
            }

            // Without any handler every change is allowed.
            return true;
        }

        /// <summary>
        /// Metoda sprawdza, czy obiekty reprezentują tą samą wartość
        /// Konieczne by checkbox mógł prównywać wartość
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public virtual bool ValueEquals(object value1, object value2)
        {
            // Virtual so a derived control can compare its own value kinds; the base uses the
            // two-way equality helper.
            return ObjectHelper.TwoWayEquals(value1, value2);
        }

        /// <summary>
        /// Rozpoczęcie wyszukiwania konkretnego elementu na liście
        /// </summary>
        public void PerformLookup()
        {
            // jeżeli kontener jest zamknięty, to nie wykonujemy lookupa.
            if (HasLookupContainer() && FindLookupContainer().IsClosed) return;

            // Cleared up front, so a validation that runs while the list is open does not schedule
            // another lookup on its own.
            ForcePerformLookupAfterValidation = false;
            // The list view is built from pauseLookupValue, the text of the last outermost
            // validation; without a Context no view is created and the method does nothing.
            IView view = CreateListView(pauseLookupValue);

            if (view != null)
            {
                // Records whether presenter.BeforeLookupValue ran, so the error path can call
                // OnAfterPerformLookup and keep the presenter's before and after calls paired.
                bool afterLookupInvoked = false;

                // The current text is kept as the fallback only when no successful validation has
                // recorded one.
                if (string.IsNullOrEmpty(lastDisplayValue) && !string.IsNullOrEmpty(DisplayValue))
                {
                    this.lastDisplayValue = DisplayValue;
                }

                try
                {
                    // Only views implementing ILookupListView are shown; others are disposed at
                    // once.
                    ILookupListView listView = view as ILookupListView;

                    if (listView != null)
                    {                        
                        // The list view must also implement ICancellableLookup; otherwise the cast
                        // throws, the view is disposed in the catch block and the exception is
                        // rethrown.
                        this.openedListView = (ICancellableLookup)listView;                        
                        ((IView)listView).Disposed += OnListViewDisposed;
                        
                        // The view starts as not focusing; AllowFocusChange passes true to the
                        // presenter only after the view sets this flag.
                        openedListView.IsFocusing = false;
                        listView.LookupMode = true;

                        ILookupEditView editVew = view as ILookupEditView;
                        
                        if (editVew != null)
                        {
                            // An editable list view is pre-filled with the text the user typed, so
                            // the list opens already searched.
                            editVew.SetLookupValue(pauseLookupValue);
                        }

                        IHelpContextView helpContextView = listView as IHelpContextView;

                        if (helpContextView != null)
                        {
                            // Help ids are copied only when set, so a view's own help settings
                            // stay in place otherwise.
                            if (HelpProcedureId.HasValue)
                            {
                                helpContextView.HelpProcedureId = HelpProcedureId.Value;
                            }

                            if (HelpContextId.HasValue)
                            {
                                helpContextView.HelpContextId = HelpContextId.Value;
                            }
                        }

                        // BeforePerformLookup handlers receive the list view and the current
                        // FilterExpression and may mark the selected item as handled.
                        LookupEventArgs e = OnBeforePerformLookup(listView);

                        if (presenter != null)
                        {
                            // BeforeLookupValue runs before the flag is set, and LookupValue
                            // after, so a failure in LookupValue still leads to AfterLookupValue
                            // on the error path.
                            presenter.BeforeLookupValue();
                            afterLookupInvoked = true;

                            presenter.LookupValue(listView, e.ListViewSelectedItemHandled);

                            ((IView)listView).ViewClosed += OnAfterPerformLookup;
                        }

                        // Wires the list view's Load and ViewClosed to isLookupOpening and marks
                        // this control valid in the container.
                        InitLookupList(listView);
                        
                        // The view must be an OpForm; after it closes, the editor is reselected
                        // with the cursor at the end.
                        OpForm frmView = ((OpForm)view);
                        frmView.FormClosed += OnPreviewViewClosed;
                        // ShowModalView chooses the owner by parent type; with a parent that is
                        // neither OpForm nor OpConfigUserControl nothing is shown.
                        ShowModalView(frmView);
                    }
                    else
                    {
                        // A view that is not a lookup list view is disposed without being shown.
                        view.Dispose();
                    }
                }
                catch (OptimaMessageException ex)
                {
                    // For the two lookup message ids the text from the last successful validation
                    // is restored before cleanup.
                    if (ex.MessageId.In(OptimaMessageId.T6022_LookupItemNotFoundMessage, OptimaMessageId.T1031_Lookup))
                    {
                        DisplayValue = lastDisplayValue;
                    }
                    // Cleanup calls the presenter's after-lookup step only if the before step ran,
                    // then disposes the view; throw keeps the original stack.
                    DisposePreviewView(view, afterLookupInvoked);
                    throw;
                }
                catch (Exception)
                {
                    // Any other failure gets the same cleanup and is rethrown unchanged.
                    DisposePreviewView(view, afterLookupInvoked);
                    throw;
                }
            }
        }

        /// <summary>
        /// Metoda zakańczająca wyszukiwanie konkretnego elementu na liście
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        protected virtual void OnAfterPerformLookup(object o, EventArgs e)
        {
            // Called when the list view closes, or from the error path of PerformLookup.
            presenter.AfterLookupValue();

            // A timer started by a validation while the list was open is stopped, so the closed
            // list is not reopened by it.
            if (isValidationTimerRunning)
            {
                validationLookupTimer.Stop();
                isValidationTimerRunning = false;
            }
        }

        /// <summary>
        /// Metoda inicjująca zdarzenia po zmianie wyboru kontrolki
        /// </summary>
        public void OnSelectedValueChanged()
        {
            // The parameterless overload keeps the current error text.
            OnSelectedValueChanged(false);
        }

        /// <summary>
        /// Metoda inicjująca zdarzenia po zmianie wyboru kontrolki
        /// </summary>
        /// <param name="clearError">Flaga określająca, czy mają być zerowane komunikaty o błędach</param>
        public void OnSelectedValueChanged(bool clearError)
        {
            // The control is marked dirty before subscribers run, so they already see IsDirty as
            // true.
            isModified = true;

            if (clearError)
            {
                // Clearing the error text needs a ValueEditor to be assigned.
                valueEditor.ErrorText = string.Empty;
            }

            RaiseSelectedValueChanged();
        }

        public void ValidateLookupValue()
        {
            // Runs validation with change notification; the result is discarded here.
            ValidateValueEditor(true);
        }

        public void OnValueChanged()
        {
            // Subject to the same RaisesInternalChange check as the ValueChanged event.
            OnLookupValueChanged();
        }

        /// <summary>
        /// Obsługa COM Exception
        /// </summary>
        /// <param name="e"></param>
        public void OnComException(LookupComExceptionEventArgs e)
        {
            // Without subscribers the COM error is not reported anywhere from this method.
            EventHandler<LookupComExceptionEventArgs> handler = Events[eventComException] as EventHandler<LookupComExceptionEventArgs>;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Procedura pozwalająca na ręczne zmodyfikowanie lookupa
        /// Jeżeli ustawiony Cancel, to lookup nie odda focusu dla wskazaniej kontrolki.
        /// </summary>
        /// <returns>
        /// <c>true</c>, jeżeli lookup jest prawidłowo wypełniony; w przeciwnym przypadku <c>false</c>
        /// </returns>
        public bool OnCustomValidate()
        {
            // All CustomValidate handlers share one CancelEventArgs, so the result reflects Cancel
            // as the last handler left it.
            EventHandler<CancelEventArgs> handler = Events[eventCustomValidate] as EventHandler<CancelEventArgs>;

            if (handler != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                handler(this, e);

                // Returns false when Cancel ended up true; with no handler the lookup counts as
                // valid.
                return !(e.Cancel);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Procedura wyświetlająca customowy ErrorIcon 
        /// </summary>
        public void OnCheckValidating()
        {
            // Raises the internal CheckValidating handlers with this component as sender.
            OnCheckValidatingCore();
        }

        public void BeginBindingCurrentKeySet()
        {
            // Begin and End calls nest: Begin, Begin, End leaves the counter at 1, so
            // IsBindingCurrentKey is still true.
            this.currentKeyBindingCounter++;
        }

        public void EndBindingCurrentKeySet()
        {
            // An extra End leaves the counter at zero instead of making it negative.
            if (this.currentKeyBindingCounter > 0)
            {
                this.currentKeyBindingCounter--;
            }
        }

        public void BeginBindingCurrentValueSet()
        {
            // Same nesting rule for binding-driven sets of CurrentValue.
            this.currentValueBindingCounter++;
        }

        public void EndBindingCurrentValueSet()
        {
            if (this.currentValueBindingCounter > 0)
            {
                this.currentValueBindingCounter--;
            }
        }

        public void BeginBindingDisplayValueSet()
        {
            // Same nesting rule for binding-driven sets of DisplayValue.
            this.displayValueBindingCounter++;
        }

        public void EndBindingDisplayValueSet()
        {
            if (this.displayValueBindingCounter > 0)
            {
                this.displayValueBindingCounter--;
            }
        }

        #endregion

        #region ILockSupportView Members

        void ILockSupportView.LockUpdate()
        {
            // While the count is above zero the CurrentValue, CurrentKey and DisplayValue setters
            // only store raw values.
            lockCount++;
        }

        void ILockSupportView.UnlockUpdate()
        {
            // Unlocking below zero is ignored, so unbalanced calls cannot make IsLocked stay false
            // after a later lock.
            if (lockCount > 0)
            {
                lockCount--;
            }
        }

        #endregion

        #region ISessionView Members

        /// <summary>
        /// Zdarzenie - zainicjalizowano widok
        /// </summary>
        public event EventHandler Initialized
        {
            // Delegate.Combine and Delegate.Remove keep these handlers in a private field rather
            // than in the Events list.
            add { initialized = (EventHandler)Delegate.Combine(initialized, value); }
            remove { initialized = (EventHandler)Delegate.Remove(initialized, value); }
        }

        /// <summary>
        /// Zdarzenie - widok został załadowany
        /// </summary>
        public event EventHandler Load
        {
            add { load = (EventHandler)Delegate.Combine(load, value); }
            remove { load = (EventHandler)Delegate.Remove(load, value); }
        }

        /// <summary>
        /// Zdarzenie - zmiana etapu - faza zamykania widoku
        /// </summary>
        public event CancelEventHandler ViewClosing
        {
            add { viewClosing = (CancelEventHandler)Delegate.Combine(viewClosing, value); }
            remove { viewClosing = (CancelEventHandler)Delegate.Remove(viewClosing, value); }
        }

        /// <summary>
        /// Zdarzenie - widok został zamknięty
        /// </summary>
        public event EventHandler ViewClosed
        {
            add { viewClosed = (EventHandler)Delegate.Combine(viewClosed, value); }
            remove { viewClosed = (EventHandler)Delegate.Remove(viewClosed, value); }
        }

        /// <summary>
        /// Id procedury powiązane z przeglądaniem wskazanego w kontrolce obiektu
        /// </summary>
        [Description("Id procedury powiązane z wybieranym obiektem")]
        [Category("Filtering")]
        [System.ComponentModel.DefaultValue(ProcedureId.None)]
        public virtual ProcedureId ProcedureId
        {
            // Always None in this class, and the setter ignores the value; derived controls can
            // override both.
            get { return ProcedureId.None; }
            set { }
        }

        /// <summary>
        /// Flaga - czy kontrolka jest widoczna
        /// </summary>
        bool IView.Visible
        {
            // The control counts as visible only while it has a parent view that is visible.
            get { return (Parent != null) && Parent.Visible; }
        }

        /// <summary>
        /// Zamknięcie widoku - wywołuje zdarzenia ViewClosing i ViewClosed
        /// </summary>
        public void Close()
        {
            // Stays true when there are no ViewClosing subscribers.
            bool canClose = true;

            if (viewClosing != null)
            {
                CancelEventArgs e = new CancelEventArgs(false);
                viewClosing(this, e);
                // Any ViewClosing handler can cancel by leaving Cancel true, and then ViewClosed
                // is not raised.
                canClose = !e.Cancel;
            }

            if (canClose)
            {
                if (viewClosed != null)
                {
                    // Close is called when the parent view closes, so subscribers learn of it
                    // through this event.
                    viewClosed(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Metoda inicjalizacji widoku
        /// </summary>
        /// <param name="initializer"></param>
        public virtual void Init(IInitializer initializer)
        {
            // The initializer receives this component as an ISessionView.
            initializer.Init((ISessionView)this);
        }

        #endregion

        #region IBaseValueEditorView

        /// <summary>
        /// Edytor wyświetlający aktualnie wybraną wartość z kolumny DisplayProperty ustawionej kolekcji lub wpisaną przez użytkownika.
        /// </summary>
        [Description("Główne pole tekstowe")]
        [DefaultValue(null)]
        public virtual TextEdit ValueEditor
        {
            get
            {
                return valueEditor;
            }
            set
            {
                // Handlers are detached from the previous editor first, so reassigning the same
                // editor does not subscribe twice.
                if (valueEditor != null)
                {
                    valueEditor.Validating -= OnValueEditorValidating;
                    valueEditor.Validated -= OnValueEditorValidated;
                }

                valueEditor = value;

                if (valueEditor != null)
                {
                    // Validation of the new editor is routed through OnValueEditorValidating and
                    // OnValueEditorValidated.
                    valueEditor.Validating += OnValueEditorValidating;
                    valueEditor.Validated += OnValueEditorValidated;
                }
            }
        }

        #endregion

        #region IBaseLookupButtonView i IBaseLookupListView Members

        /// <summary>
        /// Id widoku listy
        /// </summary>
        [DefaultValue(ViewId.None)]
        [Description("Id widoku listy")]
        public virtual ViewId ListViewId
        {
            // Always None in this class; DoGetListViewId starts from this value and GetListViewId
            // handlers may replace it.
            get { return ViewId.None; }
            set { }
        }

        /// <summary>
        /// Id widoku do podglądu wybranego elementu
        /// </summary>
        [DefaultValue(ViewId.None)]
        [Description("Id widoku podglądu wybranego elementu")]
        public virtual ViewId PreviewViewId
        {
            // Always None in this class, and the setter ignores the value.
            get { return ViewId.None; }
            set { }
        }

        /// <summary>
        /// Przycisk - powoduje otwarcie okna z rozszerzoną listą
        /// </summary>
        [Description("Przycisk odpalający dodatkową listę")]
        [DefaultValue(null)]
        public virtual BaseButton LookupButton
        {
            get
            {
                return lookupButton;
            }
            set
            {
                // The click handler moves from the old button to the new one; a null value leaves
                // no button wired.
                if (lookupButton != null)
                {
                    lookupButton.Click -= OnLookupButtonClick;
                }

                lookupButton = value;

                if (lookupButton != null)
                {
                    lookupButton.Click += OnLookupButtonClick;
                }
            }
        }

        #endregion

        #region ISessionSupportView Members

        /// <summary>
        /// Kontener (kontrolka), do którego podpięty jest obiekt
        /// </summary>
        [Browsable(false)]
        public ContainerControl ContainerControl
        {
            get
            {
                return containerControl;
            }
            set
            {
                // The previous parent is unhooked and the context dropped before the new container
                // is examined.
                if (parent != null)
                {
                    parent.Initialized -= OnParentInitialized;
                    parent.ViewClosed -= OnParentClosed;

                    context = null;
                }

                containerControl = value;

                // OpForm and OpConfigUserControl are used directly as the parent view; any other
                // control uses its form, and a form that is not an IView, or no form yet, gives a
                // null parent.
                if (value is OpForm || value is OpConfigUserControl)
                {
                    parent = value as IView;
                }
                else if (value != null)
                {
                    parent = value.FindForm() as IView;
                }
                else
                {
                    parent = null;
                }

                if (parent != null)
                {
                    // Parent Initialized leads to Initialize and parent ViewClosed leads to Close.
                    parent.Initialized += OnParentInitialized;
                    parent.ViewClosed += OnParentClosed;

                    IContextable parentContext = parent as IContextable;

                    if (parentContext != null)
                    {
                        // The view context used by CreateListView and ShowModalView comes from the
                        // parent when it supports contexts.
                        this.context = parentContext.Context;
                    }

                    // AllowTrackChanges is read only when the container is assigned; changing it
                    // afterwards does not register or unregister this component.
                    if (AllowTrackChanges)
                    {
                        ICanTrackChanges ctc = parent as ICanTrackChanges;
                        if (ctc != null)
                        {
                            ctc.Register(this);
                        }
                    }

                    ICanSupportInitializeView isiv = parent as ICanSupportInitializeView;
                    if (isiv != null)
                    {
                        // Registration with a parent that supports view initialization.
                        isiv.Register(this);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Zezwolić na śledzenie zmian w kontrolce
        /// </summary>
        [Category("Data")]
        [DefaultValue(true)]
        [Description("Określa, czy zezwalać na podpinanie się ChangeTrackera do Lookupu")]
        public bool AllowTrackChanges { get; set; } = true;
        
        /// <summary>
        /// Zwraca text displayValue dla niestandardowego obiektu
        /// </summary>
        /// <param name="item"> niestandardowa lista </param>
        public string GetObjectDisplayValue(object item)
        {
            // Requires an attached presenter, which produces the display text for the given item.
            return this.Presenter.GetObjectDisplayValue(item);
        }

        /// <summary>
        /// helpProcedureId dla kontrolki
        /// </summary>
        [Description("ProcedureId dla pomocy okna listy")]
        [DefaultValue(null)]
        [Category("Lookup")]
        public ProcedureId? HelpProcedureId
        {
            // Copied to the list view's HelpProcedureId in PerformLookup when set.
            get { return helpProcedureId; }
            set { helpProcedureId = value; }
        }

        /// <summary>
        /// helpContextId dla kontrolki
        /// </summary>
        [Description("ContextId dla pomocy okna listy")]
        [DefaultValue(null)]
        [Category("Lookup")]
        public int? HelpContextId
        {
            // Copied to the list view's HelpContextId in PerformLookup when set.
            get { return helpContextId; }
            set { helpContextId = value; }
        }

        public override ISite Site
        {
            get { return base.Site; }
            set
            {
                // Setting the site also finds the hosting container control and assigns it, which
                // wires the parent view events.
                base.Site = value;

                // A null site passes through the finder as well; the resulting container, possibly
                // null, replaces the current one.
                ContainerControl = ContainerControlFinder.GetContainerControl(value);
            }
        }

        #region Wewnętrzne zdarzenia i stan lookup'a

        /// <summary>
        /// Internal subscriptions for the AllowValueChange check that AllowValueChange raises.
        /// </summary>
        internal void AddAllowValueChangeHandler(EventHandler<ValueChangeEventArgs> value)
        {
            Events.AddHandler(eventAllowValueChange, value);
        }

        internal void RemoveAllowValueChangeHandler(EventHandler<ValueChangeEventArgs> value)
        {
            Events.RemoveHandler(eventAllowValueChange, value);
        }

        /// <summary>
        /// Handlers that run only when both RaisesInternalChange and
        /// CanFireInternalSelectedValueChanged are true.
        /// </summary>
        internal void AddInternalSelectedValueChangedHandler(EventHandler value)
        {
            Events.AddHandler(eventInternalSelectedValueChanged, value);
        }

        internal void RemoveInternalSelectedValueChangedHandler(EventHandler value)
        {
            Events.RemoveHandler(eventInternalSelectedValueChanged, value);
        }

        /// <summary>
        /// Handlers raised by OnCheckValidating.
        /// </summary>
        internal void AddCheckValidatingHandler(EventHandler value)
        {
            Events.AddHandler(eventCheckValidating, value);
        }

        internal void RemoveCheckValidatingHandler(EventHandler value)
        {
            Events.RemoveHandler(eventCheckValidating, value);
        }

        #region Validating

        /// <summary>
        /// Handlers invoked from OnValueEditorValidating with the editor as sender and the shared
        /// CancelEventArgs.
        /// </summary>
        internal void AddValueValidatingHandler(CancelEventHandler value)
        {
            Events.AddHandler(eventValueValidating, value);
        }

        internal void RemoveValueValidatingHandler(CancelEventHandler value)
        {
            Events.RemoveHandler(eventValueValidating, value);
        }

        #endregion

        #region Validated

        /// <summary>
        /// Handlers invoked from OnValueEditorValidated with the editor as sender.
        /// </summary>
        internal void AddValueValidatedHandler(EventHandler value)
        {
            Events.AddHandler(eventValueValidated, value);
        }

        internal void RemoveValueValidatedHandler(EventHandler value)
        {
            Events.RemoveHandler(eventValueValidated, value);
        }

        #endregion

        /// <summary>
        /// Reads the presenter's flag for text changes since the last validation; requires an
        /// attached presenter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal bool DisplayValueChanged { get { return this.Presenter.DisplayValueChangedSinceLastValidation; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal bool IsBindingCurrentKey
        {
            // True between BeginBindingCurrentKeySet and the matching EndBindingCurrentKeySet.
            get { return this.currentKeyBindingCounter > 0; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal bool IsBindingCurrentValue
        {
            get { return currentValueBindingCounter > 0; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsBindingDisplayValue
        {
            get { return displayValueBindingCounter > 0; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsBinding
        {
            // True while any of the three binding counters is above zero.
            get { return IsBindingCurrentValue || IsBindingCurrentKey || IsBindingDisplayValue; }
        }

        [Browsable(false)]
        internal bool IsValueEditorValidating
        {
            // True only while OnValueEditorValidating is running its validation.
            get { return this.isValueEditorValidating; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool RaisesInternalChange
        {
            // Read by RaiseSelectedValueChanged and OnLookupValueChanged to choose between public,
            // internal or no notification.
            get { return this.raisesInternalChange; }
            set { this.raisesInternalChange = value; }
        }

        /// <summary>
        /// Zezwolenie na zmianę focus-a.
        /// </summary>
        internal bool AllowFocusChange()
        {
            // Passes true only while a list view is open and has set IsFocusing.
            return this.AllowFocusChangeCore(this.openedListView != null && this.openedListView.IsFocusing); 
        }

        internal virtual bool AllowFocusChangeCore(bool allowFocusChangeWhenPerformingLookup)
        {
            // Virtual so a derived control can change the decision; the base delegates it to the
            // presenter.
            return this.Presenter.AllowFocusChange(allowFocusChangeWhenPerformingLookup);
        }

        internal void ClearCurrentValue()
        {
            // Locking makes the CurrentValue and CurrentKey setters below only write fields
            // instead of calling the presenter.
            ILockSupportView pause = this;
            pause.LockUpdate();
            try
            {
                CurrentValue = null;
                // Setting the key to 0 while locked leaves currentKeySet false; the next line
                // resets it anyway for a key set earlier.
                CurrentKey = 0;
                currentKeySet = false;
                // The presenter's loaded item is cleared while the lock is still held.
                presenter.ClearLoadedItem();
            }
            finally
            {
                // The lock is released even if clearing the loaded item throws, so lockCount
                // returns to its previous value, for example 1 back to 0.
                pause.UnlockUpdate();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Kontekst z projektu warstwy widoku
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected ViewContext Context
        {
            // Normally filled from the parent view in the ContainerControl setter; derived
            // controls can replace it.
            get { return this.context; }
            set { this.context = value; }
        }

        /// <summary>
        /// Widok, na którym znajduje się kontrolka (kontener)
        /// </summary>
        protected IView Parent
        {
            // Null until a container whose parent view can be found is assigned.
            get { return parent; }
        }

        /// <summary>
        /// Presenter odpowiadający za walidacje
        /// </summary>
        protected ILookupPresenter Presenter
        {
            // Null until AttachPresenter is called.
            get { return presenter; }
        }

        /// <summary>
        /// Flaga - czy kontrolka jest zainicjalizowana
        /// </summary>
        protected bool IsInitialized
        {
            // Set by Initialize after the default key is applied and before Initialized
            // subscribers run.
            get { return isInitialized; }
        }

        /// <summary>
        /// Flaga - czy kontrolka została załadowana do kontenera
        /// </summary>
        protected bool IsLoaded
        {
            // Becomes true at the end of OnLoad.
            get { return valueLoaded; }
        }

        /// <summary>
        /// Flaga - czy zablokowane jest odświeżania sterowania
        /// </summary>
        protected bool IsLocked
        {
            // True while lockCount is above zero.
            get { return lockCount > 0; }
        }

        /// <summary>
        /// Flaga - czy klucz został ustawiony 
        /// </summary>
        protected bool CurrentKeySet
        {
            // Read by derived controls to tell a real stored key from 0.
            get { return currentKeySet; }
        }

        /// <summary>
        /// Public setter with a private getter, so only this class reads it, in the timer tick.
        /// </summary>
        [ToolboxItem(false)]
        public bool DoPerformLookupOnValidationLookupTimerTick { private get; set; }
      
        #endregion
        
        /// <summary>
        /// Metoda inicjalizujące kontrolkę z lookupa
        /// </summary>
        /// <param name="listView">Widok list (zawsze powinien być typu ILookupListView)</param>
        protected virtual void InitLookupList(ILookupListView listView)
        {
            ((IView)listView).Load += OnLookupViewLoad;
            ((IView)listView).ViewClosed += OnLookupViewClosed;
                        
            // Opening the list marks this control valid in the container's LookupValid map,
            // replacing the false written by a failed validation.
            if (HasLookupContainer())
            {
                FindLookupContainer().LookupValid[this] = true;
            }
        }

        /// <summary>
        /// Metoda inicjalizujące kontrolkę
        /// </summary>
        protected virtual void Initialize()
        {
            // The parent's Load is subscribed here, so OnLoad runs only after the parent has
            // raised Initialized.
            parent.Load += new EventHandler(OnParentLoad);

            if (DefaultKey.HasValue)
            {
                // Unlocked, the default key goes through the presenter like any other CurrentKey
                // set.
                CurrentKey = DefaultKey.Value;
            }

            // Marked initialized before Initialized subscribers run, so they see IsInitialized as
            // true.
            isInitialized = true;

            if (initialized != null)
            {
                initialized(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Metoda wywoływana po załadowaniu widoku nadrzędnego
        /// </summary>
        protected virtual void OnLoad()
        {
            // Load subscribers run before valueLoaded is set, so property changes made in them do
            // not trigger presenter work yet.
            if (load != null)
            {
                load(this, EventArgs.Empty);
            }

            valueLoaded = true;
        }

        /// <summary>
        /// Tworzenie widoku dla listy wyboru
        /// </summary>
        /// <param name="displayValue">Wartość pola wyszukiwania</param>
        protected virtual IView CreateListView(string displayValue)
        {
            // Without a context there is no view manager, and PerformLookup then does nothing.
            if (Context != null)
            {
                ViewId id = DoGetListViewId(displayValue);

                return Context.ViewManager.CreateView(id);
            }

            return null;
        }

        /// <summary>
        /// Wyliczanie id listy widoku, użyte przede wszystkim przy wywołaniu events, żeby sprawdzić warunki
        /// </summary> 
        protected ViewId DoGetListViewId(string displayValue)
        {
            // Starts from ListViewId with the search text; for example, a handler can switch to
            // another list id when the text matches some condition, and the id it leaves in the
            // args is returned.
            LookupGetListViewIdEventArgs eventArgs = new LookupGetListViewIdEventArgs(ListViewId, displayValue);
            RaiseGetListViewId(eventArgs);
            return eventArgs.ListViewId;
        }

        /// <summary>
        /// Zdarzenie - ustawiane jest Id formu z listy
        /// </summary>
        /// <param name="e">Atrybuty</param>
        protected void RaiseGetListViewId(LookupGetListViewIdEventArgs e)
        {
            // Without subscribers the id passed in is returned unchanged.
            EventHandler<LookupGetListViewIdEventArgs> handler = Events[eventGetListViewId] as EventHandler<LookupGetListViewIdEventArgs>;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// False in the base class, so the internal SelectedValueChanged handlers run only in
        /// derived controls that override this.
        /// </summary>
        protected virtual bool CanFireInternalSelectedValueChanged { get { return false; } }

        /// <summary>
        /// Zdarzenie - wybrano element
        /// </summary>
        protected void RaiseSelectedValueChanged()
        {
            // An external change raises the public SelectedValueChanged event.
            if (!RaisesInternalChange)
            {
                EventHandler handler = Events[eventSelectedValueChanged] as EventHandler;

                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            else if (CanFireInternalSelectedValueChanged)
            {
                // An internal change reaches only the internal handlers, and only if the derived
                // control allows it; otherwise nothing is raised.
                EventHandler handler = Events[eventInternalSelectedValueChanged] as EventHandler;

                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Zdarzenie - zmieniono wartość w kontrolce
        /// </summary>
        protected void OnLookupValueChanged()
        {
            // Internal changes do not raise ValueChanged, and there is no internal variant.
            if (!RaisesInternalChange)
            {
                EventHandler handler = Events[eventValueChanged] as EventHandler;

                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Obsługa występuje przed wywołaniem listy lookupu
        /// </summary>
        /// <param name="lookupView">Lookup na którym występuje zdarzenie</param>
        /// <returns></returns>
        protected virtual LookupEventArgs OnBeforePerformLookup(ILookupListView lookupView)
        {
            // The args carry the list view and the current filter; subscribers may set
            // ListViewSelectedItemHandled, which PerformLookup passes to the presenter.
            LookupEventArgs e = new LookupEventArgs(lookupView, FilterExpression);
            OnBeforePerformLookup(e);
            return e;
        }

        /// <summary>
        /// Obsługa występuje przed wywołaniem listy lookupu
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBeforePerformLookup(LookupEventArgs e)
        {
            // Virtual so derived controls can act before or after the BeforePerformLookup
            // subscribers.
            EventHandler<LookupEventArgs> handler = Events[eventBeforePerformLookup] as EventHandler<LookupEventArgs>;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Otwarcie widoku modalnie, na parencie
        /// </summary>
        /// <param name="previewView">Widok listy</param>
        protected void ShowModalView(IView previewView)
        {
            // The owner is the parent form, or a config user control; the shown view must be an
            // OpForm in both branches.
            if (parent is OpForm)
            {
                Context.ViewManager.ShowModal((OpForm)parent, (OpForm)previewView);
            }
            else
            {
                OpConfigUserControl p = parent as OpConfigUserControl;

                if (p != null)
                {
                    Context.ViewManager.ShowModal(p, (OpForm)previewView);
                }
            }
        }

        /// <summary>
        /// Wstrzymuje timer odpowiadający za walidację edytora
        /// </summary>
        protected void PauseValidationTimer()
        {
            // Only a running timer is paused; its pending search text is saved, because later
            // validations may overwrite pauseLookupValue.
            if (isValidationTimerRunning)
            {
                validationLookupTimer.Stop();
                pausePerformLookupValue = pauseLookupValue;
                isValidationTimerRunning = false;
                isValidationTimerPaused = true;
            }
        }

        /// <summary>
        /// Przywraca działanie timera odpowiadającego za walidację edytora
        /// </summary>
        protected void RestartValidationTimer()
        {
            // Acts only after a pause, restores the saved search text and starts the timer unless
            // it is already running.
            if (isValidationTimerPaused)
            {
                isValidationTimerPaused = false;
                pauseLookupValue = pausePerformLookupValue;
                pausePerformLookupValue = string.Empty;

                if (!isValidationTimerRunning)
                {
                    isValidationTimerRunning = true;
                    this.validationLookupTimer.Start();
                }
            }
        }

        #region event handlers

        private void OnLookupButtonClick(object sender, EventArgs e)
        {
            // A button click opens the list at once, using the text from the last validation as
            // the search value.
            PerformLookup();
        }

        private void OnValueEditorValidating(object sender, CancelEventArgs e)
        {
            // Validation runs only inside a lookup container and not re-entrantly, so a Validating
            // event raised during presenter validation is ignored.
            if (HasLookupContainer() && !isValueEditorValidating)
            {
                isValueEditorValidating = true;

                bool valid = this.ValidateValueEditor(true);
                // The result is OR-ed into Cancel, so a cancel set by an earlier handler is kept.
                e.Cancel |= !valid;
                // The container learns whether this lookup is valid after each editor validation.
                FindLookupContainer().LookupValid[this] = valid;

                // Internal Validating handlers see the same args and may still set Cancel.
                Validating(e);

                isValueEditorValidating = false;
            }
        }

        /// <summary>
        /// Zdarzenie - Występuje przy walidacji kontrolki
        /// </summary>
        /// <param name="e">Atrybuty</param>
        private void Validating(CancelEventArgs e)
        {
            // The editor, not this component, is the sender.
            CancelEventHandler handler = Events[eventValueValidating] as CancelEventHandler;

            if (handler != null)
            {
                handler(ValueEditor, e);
            }
        }

        private void OnValueEditorValidated(object sender, EventArgs e)
        {
            // Validated is forwarded only inside a lookup container and not during this control's
            // own validation.
            if (HasLookupContainer() && !isValueEditorValidating)
            {
                Validated(e);
            }
        }

        /// <summary>
        /// Zdarzenie - Występuje po walidacji kontrolki
        /// </summary>
        /// <param name="e">Atrybuty</param>
        private void Validated(EventArgs e)
        {
            EventHandler handler = Events[eventValueValidated] as EventHandler;

            if (handler != null)
            {
                handler(ValueEditor, e);
            }
        }

        private void OnParentClosed(object sender, EventArgs e)
        {
            // Closing the parent view closes this view, which lets ViewClosing handlers cancel the
            // ViewClosed notification.
            Close();
        }

        private void OnParentInitialized(object sender, EventArgs e)
        {
            // The parent's initialization triggers this control's initialization.
            Initialize();
        }

        private void OnParentLoad(object sender, EventArgs e)
        {
            // The parent's load triggers this control's OnLoad.
            OnLoad();
        }

        /// <summary>
        /// Metoda waliduje wartości w kontrolce
        /// </summary>
        /// <param name="notifyChange">Flaga określająca czy powiadomić o zmianie</param>
        protected virtual bool ValidateValueEditor(bool notifyChange)
        {
            // Virtual entry point; the base runs the shared core validation.
            return ValidateValueEditorCore(notifyChange);
        }

        /// <summary>
        /// Metoda waliduje wartości w kontrolce
        /// </summary>
        /// <param name="notifyChange">Flaga określająca czy powiadomić o zmianie</param>
        /// <returns></returns>
        protected bool ValidateValueEditorCore(bool notifyChange)
        {
            // While a deferred lookup is pending the value counts as invalid without asking the
            // presenter, so the editor's Validating handler cancels and focus stays until the list
            // opens.
            if (isValidationTimerRunning)
            {
                return false;
            }
            else
            {
                if (this.validatingEventSuppressionLevel == 0)
                {
                    // Only an outermost validation records the typed text used as the search
                    // value.
                    pauseLookupValue = this.DisplayValue;
                }

                // Without a presenter the value counts as valid, and the container and timer are
                // not touched.
                bool valid = true;

                if (presenter != null)
                {
                    // podniesienie poziomu pauzy walidacji warunkowo włączonej procedurą walidatingEventu
                    this.validatingEventSuppressionLevel++;
                    try
                    {
                        // The depth is raised around Validate and lowered in finally, so a nested
                        // validation does not capture or clear pauseLookupValue, and an exception
                        // still restores the depth.
                        valid = presenter.Validate(notifyChange);
                    }
                    finally
                    {
                        // obniżenie pauzy walidacji warunkowo włączonej procedurą walidatingEventu
                        this.validatingEventSuppressionLevel--;
                    }

                    // Needs a lookup container; the result is stored there for this control.
                    this.FindLookupContainer().LookupValid[this] = valid;

                    // For example, typed text that matches no item makes Validate return false;
                    // the timer starts, and about 50 ms later the tick opens the list searched
                    // with that text.
                    if ((!valid || this.ForcePerformLookupAfterValidation) && !isValidationTimerRunning)
                    {
                        isValidationTimerRunning = true;
                        this.validationLookupTimer.Start();
                    }
                }

                if (valid)
                {
                    // A successful result becomes the fallback text that PerformLookup restores
                    // when a lookup fails.
                    lastDisplayValue = this.DisplayValue;
                    // The search text is cleared only after an outermost validation with no forced
                    // lookup pending, so a forced lookup still opens with it.
                    if ((this.validatingEventSuppressionLevel == 0) && !this.ForcePerformLookupAfterValidation)
                    {
                        pauseLookupValue = string.Empty;
                    }
                }

                // The value is also passed back to OnValueEditorValidating to decide Cancel.
                return valid;
            }
        }

        private void OnValidationLookupTimerTick(object sender, EventArgs e)
        {
            // Stopped first so each start produces a single tick.
            this.validationLookupTimer.Stop();

            // DoEvents handles pending messages, such as a focus change, before deciding; other
            // handlers can run in this window.
            System.Windows.Forms.Application.DoEvents();

            if (!this.isLookupOpening)
            {
                // While the container is cancelling, the lookup waits for its NotCancelled event
                // instead of opening now.
                if (this.FindLookupContainer().Cancelling == true)
                {
                    this.FindLookupContainer().NotCancelled += OnNotCanceled;
                }
                else
                {
                    // By default the list opens; otherwise only the editor is reselected with the
                    // cursor at the end.
                    if (this.DoPerformLookupOnValidationLookupTimerTick == true)
                        this.PerformLookup();
                    else
                        ControlExtensions.SelectSettingCursorAtEnd(this.ValueEditor);
                }
            }

            // Cleared after the tick's work, so validations started inside PerformLookup still see
            // the timer as running.
            isValidationTimerRunning = false;
        }

        private void OnNotCanceled(object sender, EventArgs e)
        {
            // Unsubscribed before the lookup, so each NotCancelled subscription opens the list
            // once.
            this.FindLookupContainer().NotCancelled -= new EventHandler(OnNotCanceled);

            PerformLookup();
        }
        
        private bool ShouldSerializeFilterExpression()
        {
            // Designer convention: FilterExpression is written to designer code only when it is
            // not empty.
            return !string.IsNullOrEmpty(filterExpression);
        }

        internal ICancellableLookup FindLookupContainer()
        {
            if (lookupContainer == null)
            {
                // Walks from the container control itself up through its parents and stops at the
                // first control implementing ICancellableLookup.
                for (Control ctrl = containerControl; lookupContainer == null && ctrl != null; ctrl = ctrl.Parent)
                {
                    lookupContainer = ctrl as ICancellableLookup;
                }
            }

            return lookupContainer;
        }

        private bool HasLookupContainer()
        {
            // Also performs and caches the search when it has not run yet.
            return FindLookupContainer() != null;
        }

        #region Parametry statyczne LOOKUP'a

        private void OnCheckValidatingCore()
        {
            // Without subscribers nothing happens.
            EventHandler handler = Events[eventCheckValidating] as EventHandler;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #region Events for disposing Windows form related to Lookup

        private void DisposePreviewView(IView view, bool afterLookupInvoked)
        {
            // The presenter's after-lookup step runs only if the before step ran in PerformLookup.
            if (afterLookupInvoked)
            {
                OnAfterPerformLookup(this, EventArgs.Empty);
            }

            // The view is disposed in every error case, after the optional after-lookup step.
            view.Dispose();
        }

        private void OnListViewDisposed(object sender, EventArgs e)
        {
            // Once the list view is gone, AllowFocusChange no longer consults its focusing flag.
            this.openedListView = null;
        }

        private void OnPreviewViewClosed(object sender, FormClosedEventArgs e)
        {
            // After the modal list closes, focus returns to the editor with the cursor at the end.
            ControlExtensions.SelectSettingCursorAtEnd(ValueEditor);
        }

        private void OnLookupViewLoad(object sender, EventArgs e)
        {
            // Set while the list view is loaded, so a timer tick does not open a second list.
            this.isLookupOpening = true;
        }

        private void OnLookupViewClosed(object sender, EventArgs e)
        {
            // Cleared when the list view closes, allowing later ticks to open a list again.
            this.isLookupOpening = false;
        }

        #endregion

        #endregion Parametry statyczne LOOKUP'a
        #endregion

        /// <summary>
        /// Argumenty zdarzenia pozwalającego sprawdzić, czy można zmienić wybrany element
        /// </summary>
        internal class ValueChangeEventArgs : EventArgs
        {
            /// <summary>
            /// Old and new values are fixed at construction; only the allowed flag can change.
            /// </summary>
            private readonly object oldValue = null;
            private readonly object newValue = null;
            /// <summary>
            /// Starts as true, so handlers that never call SetAllowed leave the change allowed.
            /// </summary>
            private bool allowed = true;

            public ValueChangeEventArgs(object oldValue, object newValue)
            {
                this.oldValue = oldValue;
                this.newValue = newValue;
            }

            public object GetOldValue()
            {
                return oldValue;
            }

            public object GetNewValue()
            {
                return newValue;
            }

            public bool IsAllowed()
            {
                return allowed;
            }

            /// <summary>
            /// Each call overwrites the flag, so the last handler that calls it decides the result.
            /// </summary>
            public void SetAllowed(bool allowed)
            {
                this.allowed = allowed;
            }
        }
    }
}
