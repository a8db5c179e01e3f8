/*
 * Binds a grid column to a modal lookup list and to COM objects loaded through a collection
 * loader. The component finds its host view through Site and ContainerControl. When the host
 * loads, it builds its loader and attaches to the column's data viewer. From then on, an invalid
 * cell value or a direct PerformLookup call opens the list view, and the accepted key is loaded as
 * an object, written to the row's ValueProperty and refreshed in the grid. ValidateLookupValue and
 * ConvertLookupValue handle typed text instead, matching it against up to three display fields.
 * These paths all share the inLookup flag, the viewer's row-editing lock and the remembered key in
 * keyToSelectWhenItemAccepted.
 */
using DevExpress.Utils.Editors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Filters;
using Optima.Common.Messages;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Filters.AdoConversion;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using DevExpress.Data.Filtering.Helpers;


using LookupEventArgs = Priteno.Common.View.WinForms.Lookups.LookupEventArgs;
using LookupInPlaceCustomValidateValueEventArgs = Priteno.Common.View.WinForms.Lookups.LookupInPlaceCustomValidateValueEventArgs;
using LookupInPlaceValue = Priteno.Common.View.WinForms.Lookups.LookupInPlaceValue;
using LookupInPlaceValueChangedEventArgs = Priteno.Common.View.WinForms.Lookups.LookupInPlaceValueChangedEventArgs;
namespace Optima.Common.View.WinForms.Lookups
{
    public class OpLookupInPlace : Component, IInitialableView, ISessionView
    {
        /// <summary>
        /// Keys into the component's EventHandlerList. Each custom event accessor stores its
        /// handlers under one of these objects, and the raise methods read them back by the same
        /// key.
        /// </summary>
        private static readonly object eventBeforePerformLookup = new object();
        private static readonly object eventValueChanged = new object();
        private static readonly object eventCustomValidateValue = new object();
        private static readonly object eventListItemAccepted = new object();

        private CDNBase.IAdoSession session;
        private Optima.Common.View.WinForms.ViewContext context;
        private IView containedView;
        [Localizable(false)]
        private string displayProperty = "Kod";
        [Localizable(false)]
        private string keyProperty = "ID";
        private string collectionClass = string.Empty;
        private CDNBase.ICollection collection;
        private string keyField = string.Empty;
        private ViewId listViewId;
        private string displayField = string.Empty;
        private string displayField2 = string.Empty;
        private string displayField3 = string.Empty;
        private string valueProperty = string.Empty;
        private string inactiveProperty = string.Empty;
        /// <summary>
        /// Compared with Object.Equals against the InactiveProperty value in isInactive. The
        /// default is a boxed int, so a property that returns another numeric type, such as a short
        /// 1, does not match it.
        /// </summary>
        private object inactiveValue = 1;
        private bool inactiveValuesSupportEnabled = false;
        private string inactiveValueErrorText = string.Empty;
        private Optima.Common.ProcedureId procedureId;
        private int listId = 1;
        private System.Windows.Forms.ContainerControl containerControl;
        private OptimaComLoader comLoader;
        private Optima.Common.Logic.Filters.FilterManager filterManager;
        private IEditableDataViewer dataViewer;
        private IListColumn column;
        private LookupType defaultLookupType = LookupType.None;
        /// <summary>
        /// Set when the modal list is about to be shown. It is cleared only in
        /// baseLookupForm_ViewClosed or when showing fails. While set, it blocks a second lookup
        /// and silences COM error messages.
        /// </summary>
        private bool inLookup = false;
        private LookupValueType valueType = LookupValueType.Object;
        private string lookupValueKeyField = string.Empty;
        private bool acceptNonExistingValues = false;
        private bool customValidateLookupValue = false;
        /// <summary>
        /// The last accepted or converted key. It preselects a row when the next lookup opens with
        /// an empty, null or zero current value.
        /// </summary>
        private object keyToSelectWhenItemAccepted = null;
        /// <summary>
        /// Guards OnLoad so the loader and data viewer are prepared once. It also decides whether
        /// assigning a new Session rebuilds the loader at once.
        /// </summary>
        private bool isInitialized = false;
        /// <summary>
        /// Snapshot of the pending navigation key, taken when a lookup opens. After a valid
        /// acceptance, Tab moves focus one column forward and any other recorded key moves it one
        /// column back.
        /// </summary>
        private Keys keyUsedToMoveFocusedColumn = Keys.None;
        /// <summary>
        /// Rewrites the filter strings built in setObjValue and getObjForDisplayValue into ADO
        /// filter syntax before the loader uses them.
        /// </summary>
        private readonly AdoFilterConverter afConverter = new AdoFilterConverter();

        /// <summary>
        /// Resets every field to the same defaults the initializers give. A fresh instance
        /// therefore starts with no session, loader, viewer or column, with display and key
        /// properties "Kod" and "ID", list id 1 and both filter expressions empty.
        /// </summary>
        public OpLookupInPlace() : base()
        {
			context = null;
            session = null;
            containedView = null;
            displayProperty = "Kod";
            keyProperty = "ID";
            collectionClass = string.Empty;
            collection = null;
            keyField = string.Empty;
            listViewId = 0;
            displayField = string.Empty;
            displayField2 = string.Empty;
            displayField3 = string.Empty;
            valueProperty = string.Empty;
            inactiveProperty = string.Empty;
            inactiveValue = 1;
            inactiveValuesSupportEnabled = false;
            inactiveValueErrorText = string.Empty;
            procedureId = 0;
            listId = 1;
            comLoader = null;
            filterManager = null;
            dataViewer = null;
            column = null;
            defaultLookupType = LookupType.None;
            inLookup = false;
            valueType = LookupValueType.Object;
            lookupValueKeyField = string.Empty;
            acceptNonExistingValues = false;
            customValidateLookupValue = false;
            keyToSelectWhenItemAccepted = null;
            isInitialized = false;
            keyUsedToMoveFocusedColumn = Keys.None;
            this.FilterExpression = string.Empty;
            this.DefaultFilterExpression = string.Empty;
            afConverter = new AdoFilterConverter();
        }

        /// <summary>
        /// Hands this component to the initializer in its ISessionView role. What the initializer
        /// assigns is decided outside this class.
        /// </summary>
        public virtual void Init(IInitializer initializer)
        {
            initializer.Init((ISessionView)this);
        }

        #region events
        /// <summary>
        /// Raised from OnBeforePerformLookup after the list's static filter is set and before the
        /// accept, cancel and close handlers are attached.
        /// </summary>
        public event EventHandler<LookupEventArgs> BeforePerformLookup
        {
            add { Events.AddHandler(eventBeforePerformLookup, value); }
            remove { Events.RemoveHandler(eventBeforePerformLookup, value); }
        }

        /// <summary>
        /// Raised after an accepted key has been loaded and before the value is written into the
        /// row.
        /// </summary>
        public event EventHandler<LookupEventArgs> ListItemAccepted
        {
            add { Events.AddHandler(eventListItemAccepted, value); }
            remove { Events.RemoveHandler(eventListItemAccepted, value); }
        }

        /// <summary>
        /// Raised only when CustomValidateLookupValue is true. The handler decides validity, the
        /// optional key and the display text for typed input.
        /// </summary>
        public event EventHandler<LookupInPlaceCustomValidateValueEventArgs> CustomValidateValue
        {
            add { Events.AddHandler(eventCustomValidateValue, value); }
            remove { Events.RemoveHandler(eventCustomValidateValue, value); }
        }

        /// <summary>
        /// Raised from setColumnValue once the data source item is found. A handler that leaves the
        /// args invalid makes the lookup value invalid.
        /// </summary>
        public event EventHandler<LookupInPlaceValueChangedEventArgs> ValueChanged
        {
            add { Events.AddHandler(eventValueChanged, value); }
            remove { Events.RemoveHandler(eventValueChanged, value); }
        }
        #endregion

        #region properties
        /// <summary>
        /// Changing the class name triggers a loader rebuild, but prepareComLoader uses the name
        /// only when Collection is null.
        /// </summary>
        [Description("Nazwa kolekcji COM")]
        [DefaultValue("")]
        public string CollectionClass
        {
            get { return collectionClass; }
            set 
            { 
                if (value != collectionClass)
                {
                    collectionClass = value;
                    prepareComLoader();
                }
            }
        }

        /// <summary>
        /// Takes priority over CollectionClass when the loader is built. Assigning a different
        /// reference triggers a rebuild.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDNBase.ICollection Collection
        {
            get { return collection; }
            set 
            {
                if (!ReferenceEquals(collection, value))
                {
                    collection = value;
                    prepareComLoader();
                }
            }
        }

        /// <summary>
        /// Before OnLoad, a new session is only stored and OnLoad builds the loader later. After
        /// initialization, assigning a different session object rebuilds the loader at once.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDNBase.IAdoSession Session
        {
            get { return session; }
            set 
            { 
                if (!ReferenceEquals(session, value))
                {
                    session = value;
                    if (isInitialized)
                    {
                        prepareComLoader();
                    }
                }
            }
        }

        [Description("Klucz główny (pole z tabeli)")]
        [DefaultValue("")]
        public string KeyField
        {
            get { return keyField; }
            set { keyField = value; }
        }

        [Description("Property COM zawierające klucz obiektu")]
        [DefaultValue("ID")]
        public string KeyProperty
        {
            get { return keyProperty; }
            set { keyProperty = value; }
        }

        [DefaultValue("Kod")]
        [Description("Property COM wyświetlane w ValueEditor")]
        public string DisplayProperty
        {
            get { return displayProperty; }
            set { displayProperty = value; }
        }

        [DefaultValue("")]
        public string DisplayField
        {
            get { return displayField; }
            set { displayField = value; }
        }

        [DefaultValue("")]
        public string DisplayField2
        {
            get { return displayField2; }
            set { displayField2 = value; }
        }

        [DefaultValue("")]
        public string DisplayField3
        {
            get { return displayField3; }
            set { displayField3 = value; }
        }

        [DefaultValue(Optima.Common.ProcedureId.None)]
        [Description("Id procedury powiązane z wybieranym obiektem")]
        [Category("Filtering")]
        public Optima.Common.ProcedureId ProcedureId
        {
            get { return procedureId; }
            set { procedureId = value; }
        }

        [DefaultValue(1)]
        [Description("Id listy powiązane z wybieranym obiektem")]
        [Category("Filtering")]
        public int ListId
        {
            get { return listId; }
            set { listId = value; }
        }

        [Description("Id widoku listy")]
        [DefaultValue(ViewId.None)]
        public ViewId ListViewId
        {
            get { return listViewId; }
            set { listViewId = value; }
        }

        /// <summary>
        /// Assigning a column switches its filter mode to display text. The column's DataViewer is
        /// picked up only in OnLoad, through prepareDataViewerColumn.
        /// </summary>
        [DefaultValue(null)]
        [Description("Kolumna do której przypisany jest lookup")]
        public IListColumn Column
        {
            get { return column; }
            set
            {
                if (!ReferenceEquals(column, value))
                {
                    column = value;
                    if (column != null)
                    {
                        column.FilterMode = ColumnFilterMode.DisplayText;
                    }
                }
            }
        }

        [DefaultValue(LookupValueType.Object)]
        [Description("Typ wartości: wybrany obiekt COM, klucz obiektu lub wartość wyswietlana")]
        public LookupValueType ValueType
        {
            get { return valueType; }
            set { valueType = value; }
        }

        [DefaultValue("")]
        [Description("Właściwość do której podstawiana jest wartość")]
        public string ValueProperty
        {
            get { return valueProperty; }
            set { valueProperty = value; }
        }

        [DefaultValue(false)]
        public bool AcceptNonExistingValues
        {
            get { return acceptNonExistingValues; }
            set { acceptNonExistingValues = value; }
        }

        [DefaultValue(false)]
        public bool CustomValidateLookupValue
        {
            get { return customValidateLookupValue; }
            set { customValidateLookupValue = value; }
        }

        [DefaultValue(false)]
        [Description("Czy sprawdzanie nieaktywności elementu jest dostępne")]
        public bool InactiveValuesSupportEnabled
        {
            get { return inactiveValuesSupportEnabled; }
            set { inactiveValuesSupportEnabled = value; }
        }

        [Description("Error text dla nieaktywego elementu")]
        [DefaultValue("")]
        public string InactiveValueErrorText
        {
            get { return inactiveValueErrorText; }
            set { inactiveValueErrorText = value; }
        }

        [Description("Nazwa właściwości określającej nieaktywność elementu")]
        [DefaultValue("")]
        public string InactiveProperty
        {
            get { return inactiveProperty; }
            set { inactiveProperty = value; }
        }

        [TypeConverter(typeof(ObjectEditorTypeConverter))]
        [Editor(typeof(UIObjectEditor), typeof(UITypeEditor))]
        [Description("Wartość InactiveProperty, dla której element jest nieaktywny")]
        [DefaultValue(1)]
        public object InactiveValue
        {
            get { return inactiveValue; }
            set { inactiveValue = value; }
        }

        [Browsable(false)]
        public ContainerControl ContainerControl
        {
            get { return containerControl; }
            set
            {
                containerControl = value;

                // Resolves the host view. OpForm and OpConfigUserControl are the view themselves,
                // and any other control uses its form. A null value leaves the previous view in
                // place. The context needed by CreateView, ShowModal and ShowMessage comes from
                // this view, so without an IContextable host no lookup can open.
                if (value is OpForm || value is OpConfigUserControl)
                {
                    this.containedView = value as IView;
                }
                else if (value != null) 
                {
                    this.containedView = value.FindForm() as IView;
                }

                if (containedView != null)
                {
                    // The Load handler is attached only when Initialized fires. A host that raised
                    // Initialized before this runs never calls OnLoad through this path.
                    containedView.Initialized += (a,b) => containedView.Load += (i, u) => OnLoad();

                    if (containedView is IContextable)
                    {
                        context = (containedView as IContextable).Context;
                    }

                    if (this.containedView is ICanSupportInitializeView)
                    {
                        (this.containedView as ICanSupportInitializeView).Register(this);
                    }
                }
            }
        }

        public override System.ComponentModel.ISite Site
        {
            get
            {
                return base.Site;
            }
            set
            {
                // Setting the site also locates the containing control, which runs the whole
                // ContainerControl setter with its hookups.
                base.Site = value;
                ContainerControl = ContainerControlFinder.GetContainerControl(value);
            }
        }

        [DefaultValue(LookupType.None)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LookupType DefaultLookupType
        {
            get { return defaultLookupType; }
            set
            {
                // Changing the type first lets LookupInPlacePropertyTransporter apply its settings
                // to this instance, then rebuilds the loader from whatever collection settings are
                // now in place. checkProvider also reads this value.
                if (!(defaultLookupType == value))
                {
                    defaultLookupType = value;
                    Priteno.Common.View.WinForms.Lookups.LookupInPlacePropertyTransporter.ApplyLookupType(this, defaultLookupType);
                    prepareComLoader();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DefaultFilterExpression { get; set; } = string.Empty;
        [ Localizable(false)]
        [DefaultValue("")]
        [ Description("Wyrażenie filtrujące")]
        public string FilterExpression { get; set; } = string.Empty;

        /// <summary>
        /// Combines both filters. For example, default "A = 1" and filter "B = 2" give "A = 1 AND B
        /// = 2". If either is empty the other is returned alone, so both empty gives an empty
        /// string. Every object load uses the result, and it is also passed to the list view and to
        /// the events.
        /// </summary>
        private string DetermineFilterExpression()
        {
            if (string.IsNullOrEmpty(FilterExpression))
            {
                return DefaultFilterExpression;
            }
            else if (string.IsNullOrEmpty(DefaultFilterExpression))
            {
                return FilterExpression;
            }
            return DefaultFilterExpression + " AND " + FilterExpression;
        }

        [DefaultValue("")]
        public string LookupValueKeyField
        {
            get { return lookupValueKeyField; }
            set { lookupValueKeyField = value; }
        }
        #endregion

        public void PerformLookup(Control parentControl, object currentValue)
        {
            // Opens a lookup only when none is active and a context can create the list view. The
            // view is shown only if it implements ILookupListView and a data viewer is attached.
            // Before showing, the row is locked so dataViewer_InvalidColumnValue cannot reopen a
            // lookup, and the pending navigation key is captured. On any failure, the flag and
            // lock are reset, handlers are detached, the view is disposed and the exception is
            // rethrown.
            if (!inLookup)
            {
                IView viewToShow = createLookupListView();

                if (viewToShow != null)
                {
                    try
                    {
                        ILookupListView lookupListView = viewToShow as ILookupListView;

                        if ((lookupListView != null) && (DataViewer != null))
                        {
                            OnBeforePerformLookup(lookupListView, currentValue);

                            DataViewer.IsLockedCurrentRowEditning = true;
                            inLookup = true;
                            keyUsedToMoveFocusedColumn = GetPendingKeys();
                            ShowModalView(viewToShow);
                        }
                    }
                    catch (Exception)
                    {
                        inLookup = false;
                        DataViewer.IsLockedCurrentRowEditning = false;
                        OnPerformLookupException(viewToShow);
                        throw;
                    }
                }
            }
        }
        
        /// <summary>
        /// Copies configuration and handlers from another lookup and shares its loader, filter
        /// manager and host view by reference. Setters run in order, so CollectionClass and
        /// Collection may build a loader that the copied one then replaces. The later Session
        /// assignment rebuilds it again only if this instance is already initialized and the
        /// session differs. defaultLookupType is copied to the field, bypassing ApplyLookupType.
        /// </summary>
        public void Assign(OpLookupInPlace lookup)
        {
            CollectionClass = lookup.CollectionClass;
            Collection = lookup.Collection;
            context = lookup.context;
            DisplayField = lookup.DisplayField;
            DisplayField2 = lookup.DisplayField2;
            DisplayField3 = lookup.DisplayField3;
            KeyProperty = lookup.KeyProperty;
            DisplayProperty = lookup.DisplayProperty;
            DefaultFilterExpression = lookup.DefaultFilterExpression;
            FilterExpression = lookup.FilterExpression;
            KeyField = lookup.KeyField;
            ListId = lookup.ListId;
            ListViewId = lookup.ListViewId;
            comLoader = lookup.comLoader;
            filterManager = lookup.filterManager;
            containedView = lookup.containedView;
            ProcedureId = lookup.ProcedureId;
            Session = lookup.Session;
            DataViewer = lookup.DataViewer;
            Column = lookup.Column;
            ValueProperty = lookup.ValueProperty;
            ValueType = lookup.ValueType;
            InactiveValuesSupportEnabled = lookup.InactiveValuesSupportEnabled;
            InactiveValueErrorText = lookup.InactiveValueErrorText;
            InactiveProperty = lookup.InactiveProperty;
            InactiveValue = lookup.InactiveValue;
            AcceptNonExistingValues = lookup.AcceptNonExistingValues;
            CustomValidateLookupValue = lookup.CustomValidateLookupValue;
            LookupValueKeyField = lookup.LookupValueKeyField;
            defaultLookupType = lookup.defaultLookupType;
            isInitialized = lookup.isInitialized;

            // Handlers are appended, so any already on this instance stay subscribed alongside the
            // copied ones.
            Events.AddHandler(eventBeforePerformLookup, lookup.Events[eventBeforePerformLookup]);
            Events.AddHandler(eventValueChanged, lookup.Events[eventValueChanged]);
            Events.AddHandler(eventCustomValidateValue, lookup.Events[eventCustomValidateValue]);
            Events.AddHandler(eventListItemAccepted, lookup.Events[eventListItemAccepted]);
        }

        internal LookupValueType GetLookupValueType()
        {
            // Derives the value kind from the column's data type, not from ValueType. String
            // columns hold display text, int columns hold keys, and any other type holds the
            // object. With no column, display text is assumed.
            if (column != null)
            {
                if (column.ColumnType == typeof(string))
                {
                    return LookupValueType.DisplayValue;
                }
                else if (column.ColumnType == typeof(int))
                {
                    return LookupValueType.Key;
                }
                return LookupValueType.Object;
            }
            return LookupValueType.DisplayValue;
        }
        internal string ResolveDisplayText(object val)
        {
            string retVal = string.Empty;
            LookupInPlaceValue lookupValue = new LookupInPlaceValue();

            // Produces the text to show for a cell value. An int is treated as a key and its
            // object is loaded to read DisplayProperty. A string is returned unchanged, and any
            // other value has DisplayProperty read from it directly. Null, DBNull or an empty
            // DisplayProperty give an empty string.
            if (!val.IsNullOrDBNull() && !string.IsNullOrEmpty(DisplayProperty))
            {
                if (val is int)
                {
                    setObjValue(lookupValue, val);
                    if (lookupValue.Valid)
                    {
                        ComHelper.Try(() => retVal = (string)ReflectionHelper.GetProperty(lookupValue.ObjValue, DisplayProperty));
                    }
                }
                else if (val is string)
                {
                    retVal = (string)val;
                }
                else
                {
                    ComHelper.Try(() => retVal = (string)ReflectionHelper.GetProperty(val, DisplayProperty));
                }
            }

            return retVal;
        }
        internal void ValidateLookupValue(LookupInPlaceValue value)
        {
            // Checks typed text after trailing spaces are trimmed. With custom validation, the
            // CustomValidateValue handler sets validity and whether a lookup may open. A key it
            // returns is loaded and the value is marked Saved, which later stops setColumnValue
            // from writing the row itself. For text columns, the handler's text is kept
            // unconverted. Otherwise the text is matched against the display fields. Inactivity is
            // checked only for a valid, converted value when support is enabled.
            string dv = value.DisplayValue.TrimEnd();
            if (CustomValidateLookupValue)
            {
                LookupInPlaceCustomValidateValueEventArgs args = new LookupInPlaceCustomValidateValueEventArgs(dv);
                onCustomValidateValue(args);
                value.Valid = args.Valid;
                value.CanPerformLookup = args.CanPerformLookup;
                if (args.Valid)
                {
                    if (args.Key != null)
                    {
                        value.Saved = true;
                        setObjValue(value, args.Key);
                    }

                    if (GetLookupValueType() == LookupValueType.DisplayValue)
                    {
                        value.Convert = false;
                        value.CustomValue = args.DisplayValue;
                    }

                    if (value.Convert && InactiveValuesSupportEnabled)
                    {
                        bool isInactiveElement = isInactive(value.ObjValue);
                        value.Inactive = isInactiveElement;
                    }
                }
            }
            else
            {
                getObjForDisplayValue(value, dv);
                if (value.Valid && InactiveValuesSupportEnabled)
                {
                    bool isInactiveElement = isInactive(value.ObjValue);
                    value.Inactive = isInactiveElement;
                }
            }
        }
        internal void ConvertLookupValue(LookupInPlaceValue value)
        {
            // Turns a validated value into what the cell stores, by column type. For a key column,
            // a missing object gives 0, otherwise its KeyProperty. For a text column, a missing
            // object gives an empty string, otherwise its DisplayProperty. Any other column gets
            // the object itself. Unconverted values take CustomValue.
            if (value.Convert)
            {
                switch (GetLookupValueType())
                {
                    case LookupValueType.Key:
                        if (value.ObjValue == null)
                        {
                            value.ConvertedValue = 0;
                        }
                        else
                        {
                            ComHelper.Try(() => value.ConvertedValue = ReflectionHelper.GetProperty(value.ObjValue, KeyProperty));
                        }
                        break;
                    case LookupValueType.DisplayValue:
                        if (value.ObjValue == null)
                        {
                            value.ConvertedValue = string.Empty;
                        }
                        else
                        {
                            ComHelper.Try(() => value.ConvertedValue = ReflectionHelper.GetProperty(value.ObjValue, DisplayProperty));
                        }
                        break;
                    default:
                        value.ConvertedValue = value.ObjValue;
                        break;
                }
            }
            else
            {
                value.ConvertedValue = value.CustomValue;
            }
            // The row write happens whether or not the value is valid; setColumnValue can only
            // clear Valid further. If the value is still valid afterwards, the cell is refreshed
            // and a converted object's key is remembered. Otherwise ConvertedValue is reset to
            // null.
            setColumnValue(DataViewer.FocusedItem, value);

            if (value.Valid)
            {
                DataViewer.Refresh(DataViewer.FocusedItem, Column, false);
                if (value.Convert)
                {
                    updateValueProperty(value.ObjValue);
                }
            }
            else
            {
                value.ConvertedValue = null;
            }
        }
        internal void DisposeEvents()
        {
            // Disposes the handler list, dropping the subscribers of all four events.
            Events.Dispose();
        }

        /// <summary>
        /// Zwraca informację, czy właśnie wykonywany jest lookup (wyświetlony jest widok).
        /// </summary>
        public bool LookupMode
        {
            get { return inLookup; }
        }

        /// <summary>
        /// Set from outside through SetPendingKeys before a lookup opens, then copied into
        /// keyUsedToMoveFocusedColumn by PerformLookup.
        /// </summary>
        private Keys keyPressedToMoveFocusedColumn = Keys.None;

        internal Keys GetPendingKeys()
        {
            return keyPressedToMoveFocusedColumn;
        }

        internal void SetPendingKeys(Keys keys)
        {
            keyPressedToMoveFocusedColumn = keys;
        }

        /// <summary>
        /// Obiekt wyświetlający kontrolkę wyszukującą. 
        /// </summary>
        protected IEditableDataViewer DataViewer
        {
            get { return dataViewer; }
            set
            {
                // Handlers move with the viewer: the old viewer is unsubscribed before the new one
                // subscribes. Reassigning through Assign or OnLoad therefore never leaves this
                // component subscribed twice or still listening to a replaced viewer.
                if (!ReferenceEquals(dataViewer, value))
                {
                    if (dataViewer != null)
                    {
                        dataViewer.InvalidColumnValue -= new EventHandler<InvalidColumnValueEventArgs>(dataViewer_InvalidColumnValue);
                        dataViewer.ValidateColumnValue -= new EventHandler<ValidateListColumnValueEventArgs>(dataViewer_ValidateColumnValue);
                    }
                    dataViewer = value;
                    if (dataViewer != null)
                    {
                        dataViewer.InvalidColumnValue += new EventHandler<InvalidColumnValueEventArgs>(dataViewer_InvalidColumnValue);
                        dataViewer.ValidateColumnValue += new EventHandler<ValidateListColumnValueEventArgs>(dataViewer_ValidateColumnValue);
                    }
                }
            }
        }

        protected void ShowModalView(IView view)
        {
            // Shows the list modally through the context's view manager, with the host as owner.
            // The created view must be an OpForm or the cast throws, which PerformLookup then
            // handles. Hosts other than OpForm or OpConfigUserControl show nothing.
            if (containedView is OpForm)
            {
                OpForm form = (OpForm)containedView;
                context.ViewManager.ShowModal(form, (OpForm)view);
            }
            else if (containedView is OpConfigUserControl)
            {
                OpConfigUserControl ctrl = (OpConfigUserControl)containedView;
                context.ViewManager.ShowModal(ctrl, (OpForm)view);
            }
        }

        private void PrepareSelectedItemKey(ILookupListView view, object currentValue)
        {
            // Decides where the list opens. For text input, empty text preselects the remembered
            // key and other text becomes a search over the three display fields. For other input,
            // an int in a key column is the key and an object in an object column gives its
            // KeyProperty. For example, 0 in an int column counts as zero, so the remembered key
            // is used instead, as it is for null, DBNull or any other combination.
            if (currentValue is String)
            {
                if (string.IsNullOrEmpty(currentValue.ToString()))
                {
                    view.SelectedItemKey = keyToSelectWhenItemAccepted;
                }
                else
                {
                    view.SearchInfo = new LookupSearchInfo(
                        currentValue.ToString(),
                        DisplayField,
                        DisplayField2,
                        DisplayField3
                        );
                }
            }
            else
            {
                object keyValue = null;
                if (currentValue != null)
                {
                    if (GetLookupValueType() == LookupValueType.Key && currentValue is int)
                    {
                        keyValue = currentValue;
                    }
                    else if (GetLookupValueType() == LookupValueType.Object)
                    {
                        ComHelper.Try(() => keyValue = ReflectionHelper.GetProperty(currentValue, KeyProperty));
                    }
                }

                if (keyValue.IsNullOrDBNullOrZero())
                {
                    keyValue = keyToSelectWhenItemAccepted;
                }
                view.SelectedItemKey = keyValue;
            }
        }

        private void dataViewer_ValidateColumnValue(object sender, ValidateListColumnValueEventArgs e)
        {
            // Rejects an inactive item in this column. prepareObject turns the cell value into an
            // object, which is then compared with InactiveValue. Tagging the args with this
            // component marks the error as its own, so dataViewer_InvalidColumnValue does not open
            // a lookup for it.
            if (ReferenceEquals(e.Column, this.Column) && this.InactiveValuesSupportEnabled && !string.IsNullOrEmpty(this.InactiveProperty))
            {
                object objVal = this.prepareObject(e.Value);
                bool isInactive = this.isInactive(objVal);
                if (isInactive)
                {
                    e.Valid = false;
                    e.Tag = this;
                    e.ErrorText = this.InactiveValueErrorText;
                }
            }
        }

        void dataViewer_InvalidColumnValue(object sender, InvalidColumnValueEventArgs e)
        {
            // Opens a lookup for an invalid value in this column, except when the control reports
            // itself invalid, when the error came from the inactivity check, or while a running
            // lookup has locked the row.
            if (ReferenceEquals(e.Column, Column) && e.ControlValid && (!ReferenceEquals(e.Tag, this) && !DataViewer.IsLockedCurrentRowEditning))
            {
                PerformLookup(e.ParentControl, e.Value);
            }
        }

        void lView_ItemAccepted(object sender, EventArgs e)
        {
            // Handles acceptance in the list. The accept and cancel handlers are detached at once,
            // while ViewClosed stays attached until its own handler runs. The accepted key is
            // remembered, the collection is resynced for it with COM and not-implemented errors
            // ignored, and the object is loaded under the current filter.
            ILookupListView lView = sender as ILookupListView;
            lView.ItemAccepted -= new EventHandler(lView_ItemAccepted);
            lView.ChoiceCanceled -= new EventHandler(lView_ChoiceCanceled);
            LookupInPlaceValue lookupValue = new LookupInPlaceValue();

            if ((lView != null) && (lView.SelectedItemKey != null))
            {
                object selItemKey = lView.SelectedItemKey;

                keyToSelectWhenItemAccepted = selItemKey;

                try
                {
                    comLoader.Collection.Resync(selItemKey.ToString());
                }
                catch (COMException)
                { }
                catch (NotImplementedException)
                { }

                // setObjValue already marks the value invalid on a COM error. inLookup is still
                // set during this handler, so OnComException shows no message here.
                try
                {
                    setObjValue(lookupValue, selItemKey);
                }
                catch (COMException ex)
                {
                    OnComException(ex);
                }

                // Listeners learn of the acceptance before the row is written. A valid write then
                // marks the row modified and refreshes the cell.
                OnListItemAccepted(
                    new LookupEventArgs(lView, DetermineFilterExpression())
                );

                setColumnValue(DataViewer.FocusedItem, lookupValue);

                if (lookupValue.Valid)
                {
                    DataViewer.SetFocusedItemModified();
                    DataViewer.Refresh(DataViewer.FocusedItem, Column, true);
                }

                // Editing restarts and the lock is released before any navigation, so moving focus
                // ends this cell's edit first.
                DataViewer.StartEditing();
                DataViewer.IsLockedCurrentRowEditning = false;

                // jeżeli wciśnięty był klawisz do wymuszenia przejścia kursora, najpierw kończymy edycję aktualnej komórki, a po jej
                // zakończeniu rozpoczynamy edycję kolejnej lub poprzedniej
                if (lookupValue.Valid && keyUsedToMoveFocusedColumn != Keys.None)
                {
                    // Tab gives +1 and every other recorded key gives -1. The key is cleared
                    // afterwards so it acts only once.
                    DataViewer.MoveFocusedColumn(
                        keyUsedToMoveFocusedColumn == Keys.Tab ? +1 : -1
                    );
                    keyUsedToMoveFocusedColumn = Keys.None;
                }
            }
        }

        private void lView_ChoiceCanceled(object sender, EventArgs e)
        {
            // Handles a cancelled choice. It detaches the accept and cancel handlers, restarts
            // editing, and refreshes the cell so it shows its unchanged value. It then unlocks the
            // row and forgets the navigation key so focus stays put. inLookup stays set until
            // ViewClosed.
            ILookupListView lookupView = sender as ILookupListView;
            lookupView.ItemAccepted -= new EventHandler(lView_ItemAccepted);
            lookupView.ChoiceCanceled -= new EventHandler(lView_ChoiceCanceled);

            DataViewer.StartEditing();
            DataViewer.Refresh(dataViewer.FocusedItem, Column, true);
            DataViewer.IsLockedCurrentRowEditning = false;
            keyUsedToMoveFocusedColumn = Keys.None;
        }
            
        private void baseLookupForm_ViewClosed(object sender, EventArgs e)
        {
            // Detaches itself and puts focus back on this lookup's column if the list moved it.
            // Only here does inLookup clear, allowing a new lookup to start.
            ILookupListView lookupView = sender as ILookupListView;
            lookupView.ViewClosed -= new EventHandler(baseLookupForm_ViewClosed);

            if (!ReferenceEquals(DataViewer.FocusedColumn, Column))
            {
                DataViewer.FocusedColumn = Column;
            }
            inLookup = false;
        }
       
        private void updateValueProperty(object val)
        {
            // Stores the object's KeyProperty as the key to preselect next time; it does not write
            // ValueProperty. A null object leaves the previous key in place.
            if (val != null)
            {
                ComHelper.Try(() => keyToSelectWhenItemAccepted = ReflectionHelper.GetProperty(val, KeyProperty));
            }
        }

        public void OnLoad()
        {
            // Runs from the host view's Load event, and the flag makes repeat loads do nothing.
            // The loader is built before the data viewer is attached. From here on, Session
            // changes rebuild the loader directly.
            if (!this.isInitialized)
            {
                this.isInitialized = true;

                prepareComLoader();
                prepareDataViewerColumn();
            }
        }

        private void prepareDataViewerColumn()
        {
            // With no column, the viewer is detached and its handlers removed by the DataViewer
            // setter.
            DataViewer = Column == null ? null : Column.DataViewer;
        }

        private IView createLookupListView()
        {
            // A missing context, when the host is not IContextable, yields null, so PerformLookup
            // does nothing.
            if (context != null)
            {
                return context.ViewManager.CreateView(ListViewId);
            }
            return null;
        }

        private void setColumnValue(object item, LookupInPlaceValue lookupValue)
        {
            // Writes the lookup result to ValueProperty of the row's data source item.
            // checkProvider may first swap an IPracownik object for its history or reject it. The
            // value form follows ValueType, not the column type: a key (0 for no object), display
            // text or the object itself. A Saved value is not written here, but ValueChanged is
            // still raised.
            bool result = checkProvider(lookupValue);

            // przechodzimy dalej tylko jeżeli ustawiania jest właściwość wartości lookupa
            if (!string.IsNullOrEmpty(ValueProperty))
            {
                object val = null;
                switch (ValueType)
                {
                    case LookupValueType.Key:
                        if (lookupValue.ObjValue == null)
                        {
                            val = 0;
                        }
                        else
                        {
                            ComHelper.Try(() => val = ReflectionHelper.GetProperty(lookupValue.ObjValue, KeyProperty));
                        }
                        break;
                    case LookupValueType.DisplayValue:
                        val = prepareDisplayValue(lookupValue);
                        break;
                    default:
                        val = lookupValue.ObjValue;
                        break;
                }

                object dataSourceItem = DataViewer.GetDataSourceItem(item);
                if (dataSourceItem != null)
                {
                    // sprawdzamy, czy nie trzeba ustawić właściwości niezależnie od validacji lookupa
                    if (!lookupValue.Saved)
                    {
                        // When a write happens, its outcome replaces the checkProvider flag. A
                        // failed write or a handler reporting invalid then clears Valid. With no
                        // ValueProperty or no data source item, only the checkProvider result
                        // counts.
                        result = !setDataSourceItemValue(dataSourceItem, ValueProperty, val);
                    }

                    result |= !onValueChanged(val, lookupValue.Saved);
                }
            }

            lookupValue.Valid &= !result;
        }

        private string prepareDisplayValue(LookupInPlaceValue val)
        {
            // Builds the text for ValueType DisplayValue. An unconverted value keeps its typed
            // DisplayValue. A converted one reads DisplayProperty from the object, giving empty
            // text if the object is null or DBNull or the property name is empty.
            string result = string.Empty;

            if (!val.Convert)
            {
                result = val.DisplayValue;
            }
            else
            {
                if (!val.ObjValue.IsNullOrDBNull() && !string.IsNullOrEmpty(DisplayProperty))
                {
                    ComHelper.Try(() => result = (string)ReflectionHelper.GetProperty(val.ObjValue, DisplayProperty));
                }
            }

            return result;
        }

        private object prepareObject(object dispValue)
        {
            // Turns a raw cell value into a COM object for the inactivity check. Null, DBNull and
            // empty text give null, and an int is loaded as a key. Text is resolved through the
            // row's LookupValueKeyField cell when that field is set, otherwise through the display
            // fields. Any other value is returned as the object itself.
            LookupInPlaceValue lookupValue = new LookupInPlaceValue();

            if (!dispValue.IsNullOrDBNullOrStringEmpty())
            {
                if (dispValue is int)
                {
                    setObjValue(lookupValue, dispValue);
                }
                else if (dispValue is string)
                {
                    if (!string.IsNullOrEmpty(LookupValueKeyField))
                    {
                        getKeyValueFromDataViewer(lookupValue);
                    }
                    else
                    {
                        getObjForDisplayValue(lookupValue, dispValue.ToString());
                    }
                }
                else
                {
                    lookupValue.ObjValue = dispValue;
                }
            }

            return lookupValue.ObjValue;
        }

        private bool isInactive(object objVal)
        {
            // Reads InactiveProperty by reflection and compares it with InactiveValue. With no
            // object or no property name, the item counts as active. This read is not wrapped in
            // ComHelper.Try, so a failure propagates to the caller.
            bool isInactiveElement = false;
            if (!objVal.IsNullOrDBNull() && !string.IsNullOrEmpty(InactiveProperty))
            {
                object val = ReflectionHelper.GetProperty(objVal, InactiveProperty);
                isInactiveElement = Object.Equals(val, InactiveValue);
            }
            return isInactiveElement;
        }


        private bool checkProvider(LookupInPlaceValue value)
        {
            // Applies only to IPracownik objects, fetching the history from
            // GetHistoriaAktualna(DateTime.Today, 0). The result is true, meaning reject, for
            // LookupType.Pracownik when TypPracownika is 1 and for LookupType.Wspolnik when it is
            // not 1. A rejected value loses its object and validity. Otherwise, including for
            // every other lookup type, the object is replaced by its history, so later key or
            // display reads use the history object.
            bool result = false;
            if (value.ObjValue is CDNPrac.IPracownik)
            {
                CDNPrac.IHistoria historyPracownika = (value.ObjValue as CDNPrac.IPracownik).GetHistoriaAktualna(DateTime.Today, 0);
                if (DefaultLookupType == LookupType.Pracownik || DefaultLookupType == LookupType.Wspolnik)
                {
                    result = (DefaultLookupType != LookupType.Wspolnik || historyPracownika.TypPracownika != 1) &&
                        (DefaultLookupType != LookupType.Pracownik || historyPracownika.TypPracownika == 1);
                }

                if (!result)
                {
                    value.ObjValue = historyPracownika;
                }
                else
                {
                    value.Valid = false;
                    value.ObjValue = null;
                }
            }

            return result;
        }

        protected void OnBeforePerformLookup(ILookupListView lookupView, object currentValue)
        {
            // Prepares the list before it is shown. A list that implements IProviderListView gets
            // the combined filter as its static filter, and BeforePerformLookup listeners then see
            // the view. After that, the three result handlers are attached, lookup mode is
            // switched on, and the start row or search is chosen.
            String filterExpression = DetermineFilterExpression();

            IProviderListView providerListView = lookupView as IProviderListView;
            if (providerListView != null)
            {
                providerListView.StaticFilterExpression = filterExpression;
            }
            LookupEventArgs lea = new LookupEventArgs(lookupView, filterExpression);
            RaiseBeforePerformLookup(lea);
            
            lookupView.ItemAccepted += new EventHandler(lView_ItemAccepted);
            lookupView.ChoiceCanceled += new EventHandler(lView_ChoiceCanceled);
            lookupView.ViewClosed += new EventHandler(baseLookupForm_ViewClosed);
            lookupView.LookupMode = true;

            PrepareSelectedItemKey(lookupView, currentValue);
        }

        protected void OnPerformLookupException(IView view)
        {
            // Detaches the handlers that OnBeforePerformLookup attached and disposes the view,
            // which is not reused.
            if (view != null)
            {
                ILookupListView lookupView = view as ILookupListView;
                if (lookupView != null)
                {
                    lookupView.ItemAccepted -= new EventHandler(lView_ItemAccepted);
                    lookupView.ChoiceCanceled -= new EventHandler(lView_ChoiceCanceled);
                    lookupView.ViewClosed -= new EventHandler(baseLookupForm_ViewClosed);
                }
                view.Dispose();
            }
        }

        protected void RaiseBeforePerformLookup(LookupEventArgs e)
        {
            // Reads the delegate stored under its key; with no subscriber nothing runs.
            // OnListItemAccepted and onCustomValidateValue follow the same pattern.
            EventHandler<LookupEventArgs> eh = (EventHandler<LookupEventArgs>)Events[eventBeforePerformLookup];
            if (eh != null)
            {
                eh(this, e);
            }
        }

        protected void OnListItemAccepted(LookupEventArgs e)
        {
            EventHandler<LookupEventArgs> eh = (EventHandler<LookupEventArgs>)Events[eventListItemAccepted];
            if (eh != null)
            {
                eh(this, e);
            }
        }

        private bool onValueChanged(object val, bool saved)
        {
            // Returns the verdict left in e.Valid. With no subscriber, the args' initial Valid
            // value is returned.
            LookupInPlaceValueChangedEventArgs e = new LookupInPlaceValueChangedEventArgs(val, ValueProperty, saved);
            EventHandler<LookupInPlaceValueChangedEventArgs> eh = (EventHandler<LookupInPlaceValueChangedEventArgs>)Events[eventValueChanged];
            if (eh != null)
            {
                eh(this, e);
            }
            return e.Valid;
        }

        private void onCustomValidateValue(LookupInPlaceCustomValidateValueEventArgs e)
        {
            EventHandler<LookupInPlaceCustomValidateValueEventArgs> eh = (EventHandler<LookupInPlaceCustomValidateValueEventArgs>)Events[eventCustomValidateValue];
            if (eh != null)
            {
                eh(this, e);
            }
        }

        private void setObjValue(LookupInPlaceValue value, object key)
		{
			// Loads the object with the given key under the current filter. For example, filter "A
			// = 1", KeyField X and key 42 give "A = 1 AND X = 42" before conversion to ADO syntax.
			// The key is appended in its string form without quotes. A COM error clears Valid and
			// may show a message; other exceptions pass to the caller.
			StringBuilder filterBuilder = new StringBuilder();
			string flt = DetermineFilterExpression();
			if (!string.IsNullOrEmpty(flt))
			{
				filterBuilder.Append(flt);
				filterBuilder.Append(" AND ");
			}
			filterBuilder.Append(KeyField);
			filterBuilder.Append(" = ");
			filterBuilder.Append(key);
			
			string filter = afConverter.ConvertToAdoFilter(filterBuilder.ToString());
			try
			{
				value.ObjValue = comLoader.LoadItem(filter);
			}
			catch (COMException comEx)
			{
				value.Valid = false;
				OnComException(comEx);
			}
		}

        private void getObjForDisplayValue(LookupInPlaceValue value, [Localizable(false)] string displValue)
        {
            // Finds the object whose first, second or third display field equals the text, after
            // escaping the text for ADO. With fields F1 and F2, text abc and filter A = 1, the
            // expression is "( F1 = 'abc' OR F2 = 'abc' ) AND A = 1". Nothing is loaded when
            // DisplayField or the text is empty, leaving the value untouched. COM errors are
            // handled as in setObjValue.
            if (!string.IsNullOrEmpty(DisplayField) && !string.IsNullOrEmpty(displValue))
            {
				string escaped = StringHelper.EscapeAdoSpecialCharacters(displValue);
                StringBuilder sbFilter = new StringBuilder();
                if (!string.IsNullOrEmpty(DisplayField))
                {
                    sbFilter.Append(String.Format("{0} = '{1}'", DisplayField, escaped));
                }

                if (!string.IsNullOrEmpty(DisplayField2))
                {
                    if (sbFilter.Length > 0)
                    {
                        sbFilter.Append(" OR ");
                    }
                    sbFilter.Append(String.Format("{0} = '{1}'", DisplayField2, escaped));
                }

                if (!string.IsNullOrEmpty(DisplayField3))
                {
                    if (sbFilter.Length > 0)
                    {
                        sbFilter.Append(" OR ");
                    }
                    sbFilter.Append(String.Format("{0} = '{1}'", DisplayField3, escaped));
                }

                string kFilterExp = DetermineFilterExpression();
                if (!string.IsNullOrEmpty(kFilterExp))
                {
                    if (sbFilter.Length > 0)
                    {
                        sbFilter.Insert(0, "( ");
                        sbFilter.Append(" ) AND ");
                        sbFilter.Append(kFilterExp);
                    }
                    else
                    {
                        sbFilter.Append(kFilterExp);
                    }
                }

                if (sbFilter.Length > 0)
                {
                    string filter = afConverter.ConvertToAdoFilter(sbFilter.ToString());
                    try
                    {
                        value.ObjValue = comLoader.LoadItem(filter);
                    }
                    catch (COMException comEx)
                    {
                        value.Valid = false;
                        OnComException(comEx);
                    }
                }
            }
        }

        // pobiera obiekt formularza na podstawie klucza zawartego w wierszu siatki, na której znajduje się komórka.
        private void getKeyValueFromDataViewer(LookupInPlaceValue lookupValue)
        {
            if ((DataViewer != null) && !string.IsNullOrEmpty(LookupValueKeyField))
            {
                // Reads LookupValueKeyField from the viewer's focused row and loads by that key. A
                // null cell loads nothing.
                object val = DataViewer.GetCellValue(DataViewer.FocusedItem, LookupValueKeyField);
                if (val != null)
                {
                    setObjValue(lookupValue, val);
                }
            }
        }

        private void prepareComLoader()
        {
            // Builds the loader only at run time and only with a session. An assigned Collection
            // is wrapped together with KeyField; otherwise a non-empty CollectionClass is used.
            // With neither, or without a session, the previous loader is kept, possibly null.
            if ((!DesignModeCheck.DesignMode) && (session != null))
            {
                if (Collection != null)
                {
                    comLoader = new OptimaComLoader(session, Collection, KeyField);
                }
                else if (!string.IsNullOrEmpty(CollectionClass))
                {
                    comLoader = new OptimaComLoader(session, CollectionClass);
                }
            }
        }

        private bool setDataSourceItemValue(object dsItem, string propertyName, object val)
        {
            // Returns false only when setting the property raises an ExternalException, after
            // reporting it. A missing property or an unchanged value returns true with no write. A
            // read failure is tolerated only when its inner exception is a COMException, in which
            // case the old value is treated as null; any other read failure is rethrown.
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(dsItem);
            PropertyDescriptor prop = findProperty(dsItem, propertyName, props);

            if (prop != null)
            {
                object propVal = null;
                try
                {
                    propVal = prop.GetValue(dsItem);
                }
                catch (Exception ex)
                {
                    if (!(ex.InnerException is COMException))
                    {
                        throw;
                    }
                }

                // Writes only when the values differ. Old 5 and new 5 skip the write, as do null
                // and null; one null side always writes; otherwise Equals decides.
                if ((propVal != null || val != null) && (propVal == null || val == null || !propVal.Equals(val)))
                {
                    try
                    {
                        prop.SetValue(dsItem, val);
                    }
                    catch (ExternalException ex)
                    {
                        OnComException(ex);
                        return false;
                    }
                }
            }

            return true;
        }

        private PropertyDescriptor findProperty(object dsItem, string propertyName, PropertyDescriptorCollection propDescs)
        {
            // sprawdzamy czy przypadkiem nie ma wielokrotnie złożonej nazwy właściwości - czyli w drzewku coś w stylu ColumnName1.ColumnName2....ColumnNameM
            if (propertyName.Contains('.'))
            {
                return new DevExpress.Data.Access.ComplexPropertyDescriptorReflection(dsItem, propertyName);
            }
            else
            {
                return propDescs[propertyName];
            }
        }

        private void OnComException(ExternalException exc)
        {
            // Stays silent while a lookup is active. Otherwise it shows the error only when the
            // code maps to a known message other than OperationFailed or RecordDoesNotExist, so
            // missing records and generic failures never produce a dialog. It relies on the
            // context taken from the host view.
            if (!inLookup)
            {
                OptimaMessageId? id = exc.ErrorCode.ToOptimaMessageId();
                if (id.HasValue && (id != OptimaMessageId.OperationFailed) && (id != OptimaMessageId.RecordDoesNotExist))
                {
                    context.ViewManager.ShowMessage(exc.ErrorCode, exc.Message, exc.ToString());
                }
            }
        }

        public void MoveFocusedColumn(int direction)
        {
            // Delegates to the attached data viewer, so one must be attached before this is
            // called.
            DataViewer.MoveFocusedColumn(direction);
        }
	}
}
