/*
 * Builds a collapsible filter panel that wraps an inner OpFilter, adds its optional button, prompt
 * and drop-down controls, and tracks which child filter element controls differ from their default
 * values. As a designer extender provider it keeps per-control DefaultValue,
 * EnableRestoreDefaultValue and DynamicVariable values keyed by IFilterElementControl. EndInit
 * hooks the panel to its form: after an IComplexView loads, FillFilterControls walks the child
 * tree, subscribes to value changes and seeds the active list. Edits go through
 * OnFilterControlChanged into activeFilterControls and actualFilterControls; Enter or a
 * RefreshFiltering request asks OpFilter to rebuild the filter, and OpFilter's FilterChanged
 * resets that tracking and is raised again to the panel's own subscribers. Silent cleaning puts
 * default values back on filterable controls the user did not touch after the form was
 * initialized.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using FilterPanelDesigners;
using SilentCleaning;
using Optima.Common.View.Filters;
using Optima.Common.View.Presenters.Filters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Design.Controls;
using Optima.Common.View.WinForms.Filters;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.Helpers;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Filters;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using ResourcesCommon = Optima.Common.View.WinForms.Properties.Resources;

using DefaultValueRegistrationInfo = Priteno.Common.View.WinForms.Controls.DefaultValueRegistrationInfo;
using OpButtonUnreparentable = Priteno.Common.View.WinForms.Design.Controls.OpButtonUnreparentable;
using OpCheckButtonUnreparentable = Priteno.Common.View.WinForms.Design.Controls.OpCheckButtonUnreparentable;
using OpDropDownUnreparentable = Priteno.Common.View.WinForms.Design.Controls.OpDropDownUnreparentable;
using OpLabelUnreparentable = Priteno.Common.View.WinForms.Design.Controls.OpLabelUnreparentable;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
using FilterChangedEventArgs = Optima.Common.View.Filters.FilterChangedEventArgs;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Panel filtrujący listy danych
    /// </summary>
    [Designer(typeof(FilterPanelDesigner))]
    [ProvideProperty("DynamicVariable", typeof(Control))] // moze rozszerzac wszystkie kontrolki (jako typ nadklasy)
    [ProvideProperty("EnableRestoreDefaultValue", typeof(Control))]
    [ProvideProperty("DefaultValue", typeof(Control))]
    public class OpFilterPanel : OpGroup, ICustomizationPreparable,IFilterHandlerView,IManagedByRollableControl, IInitializableViewWinForms, IStatusMessageProviderView, IExtenderProvider, ISilentCleaner, IDynamicVariableSourceFactory, IForceControlCreation
    {
        #region Events        
        /// <summary>
        /// Zdarzenie występujące w celu zainicjalizowania filtrów na kontrolce
        /// </summary>
        public event EventHandler<FilterEventArgs> InitializeFilters
        {
            // Handlers are attached to the inner OpFilter, not to the panel's Events list, so
            // uxFilter raises this event itself. InitializeComponent creates uxFilter in the
            // constructor, so it exists before any handler can be added.
            add
            {
                uxFilter.InitializeFilters += value;
            }
            remove
            {
                uxFilter.InitializeFilters -= value;
            }
        }

        /// <summary>
        /// Zdarzenie wyczyszczenia filtrów na kontrolkach
        /// </summary>
        public event EventHandler FilterControlsCleared
        {
            add
            {
                // Kept in the component's EventHandlerList under a private static key.
                // OnFilterControlsCleared raises it, and only the parameterless
                // ClearFilterControls calls that, after every discovered control has been
                // processed.
                Events.AddHandler(EventFilterControlsClearedKey, value);
            }
            remove
            {
                Events.RemoveHandler(EventFilterControlsClearedKey, value);
            }
        }

        /// <summary>
        /// Zdarzenie modyfikacji filtra
        /// </summary>
        public event EventHandler FilterModified
        {
            add
            {
                // Raised by OnFilterControlChanged when a control's active state is updated, by
                // OnRefreshFiltering, and, once FillFilterControls has run, on every FilterChanged
                // of the inner filter.
                Events.AddHandler(EventFilterModifiedKey, value);
            }
            remove
            {
                Events.RemoveHandler(EventFilterModifiedKey, value);
            }
        }

        /// <summary>
        /// Zdarzenie wystepuje,KIEDY ZOSTANIE ZBUDOWANE NOWE ZAPYTANIE. To Oznacza, ze biezace
        /// parametry filtra uległy zmianie.
        /// </summary>
        public event EventHandler<FilterChangedEventArgs> FilterChanged
        {
            add
            {
                // Raised again by OnUxFilterOnFilterChangedNotify with the inner filter's own
                // arguments. That handler was subscribed after OnUxFilterOnFilterChanged, so the
                // tracking reset has already run when subscribers see this event.
                Events.AddHandler(EventFilterChangedKey, value);
            }

            remove
            {
                Events.RemoveHandler(EventFilterChangedKey, value);
            }
        }

        #endregion Events

        #region Fields

        /// <summary>
        /// Each key is a unique object used only as an identity for the EventHandlerList lookups.
        /// Because the keys are static, all panels share them.
        /// </summary>
        private static readonly object EventFilterControlsClearedKey = new object();
        private static readonly object EventFilterModifiedKey = new object();
        private static readonly object EventFilterChangedKey = new object();

        /// <summary>
        /// Selects which of the six extra controls get parented to the panel; AddAdditionalControls
        /// turns this value into parent assignments.
        /// </summary>
        private FilterPanelAdditionalControls additionalControls;

        /// <summary>
        /// The six extra controls are created lazily by the Initialize* methods, and each one is
        /// registered with uxFilter when it is created. Until then they are null, which is why
        /// nearly every helper checks them for null.
        /// </summary>
        private OpButtonUnreparentable clearButton;
        private OpButtonUnreparentable wizardButton;
        private OpButtonUnreparentable funnelCheckButton;
        private OpCheckButtonUnreparentable pinCheckButton;
        private OpLabelUnreparentable filterPrompt;
        private OpDropDownUnreparentable filterList;

        private OpStatusMessageProvider statusMessageProvider;

        private OpFilter uxFilter;

        /// <summary>
        /// Per-control extender values. IsControlFilterable reads m_EnableRestoreDefaultValue, and
        /// the default values feed every active/inactive comparison.
        /// </summary>
        private readonly ExtenderProviderSerializationDecisionMakingStrategy<IFilterElementControl, object> m_DefaultValues;
        private readonly ExtenderProviderSerializationDecisionMakingStrategy<IFilterElementControl, bool> m_EnableRestoreDefaultValue;
        private readonly ExtenderProviderSerializationDecisionMakingStrategy<IFilterElementControl, DynamicVariableSource> m_DynamicVariables;
        /// <summary>
        /// Every IFilterElementControl found by FillFilterControlsInternal. ClearFilterControls()
        /// iterates this list.
        /// </summary>
        private readonly List<IFilterElementControl> filterControls;
        /// <summary>
        /// The filterable controls whose current EditValue differs from their default. Its count
        /// decides IsActive and whether the clear button is locked.
        /// </summary>
        private readonly List<IFilterElementControl> activeFilterControls;
        private readonly List<IFilterElementControl> actualFilterControls;//kontrolki uzywane w konstrukcji filtra
        private Control listControl;

        /// <summary>
        /// Stores the panel height just before a collapse step, then the drop in height after the
        /// step. CollapseListControlDown uses that drop to resize the list control.
        /// </summary>
        private int previousHeight;
        private readonly DrawingSuspender drawingSuspender;

        /// <summary>
        /// Set by BeforeCustomization when it had to expand a collapsed panel, so that
        /// AfterCustomization knows to call CollapsingChange again.
        /// </summary>
        private bool isCollapsedShouldBeRestored;
        private bool isActive;
        private bool setDefaultValuesForControlsWhileNoSettings;
        /// <summary>
        /// Both lists are created only by the OpForm.Initialized handler in EndInit. CleanSilently
        /// enumerates and clears them, so it depends on that handler having run.
        /// </summary>
        private List<IFilterElementControl> previousActiveFilterControls;
        private List<IFilterElementControl> changedFilterControls;
        private readonly DefaultDynamicVariableValueType defaultVariableValueType;
        private ICollection<IPersistDefaultSettings> childrenPersisters;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Panel filtrujący listy danych
        /// </summary>
        public OpFilterPanel()
        {
            // The lists are readonly and created before InitializeComponent. Later code only adds
            // to or clears them and never replaces them.
            filterControls = new List<IFilterElementControl>();
            activeFilterControls = new List<IFilterElementControl>();
            actualFilterControls = new List<IFilterElementControl>();

            listControl = null;

            previousHeight = 0;
            drawingSuspender = new DrawingSuspender();

            isCollapsedShouldBeRestored = false;
            isActive = false;
            setDefaultValuesForControlsWhileNoSettings = true;
            defaultVariableValueType = new DefaultDynamicVariableValueType();

            // Must run before the Initialize* methods below, because each of them assigns its
            // control to a property of uxFilter.
            InitializeComponent();

            // In design mode all six extra controls are created up front so the designer can show
            // and serialize them. At run time they appear only through their properties or
            // ForceCreation.
            if (DesignModeCheck.DesignMode)
            {
                InitializeButtonAddFavorites();
                InitializeButtonClear();
                InitializeButtonDrawingPin();
                InitializeButtonFilter();
                InitializeFilterPrompt();
                InitializeFilterList();
            }

            // isActive is still false here, so the overridden Text setter accepts this initial
            // caption.
            TopDownCollapse = false;
            Text = ResourcesCommon.OpFilterPanel_Text;

            if (DesignModeCheck.DesignMode)
            {
                InitializeComponentVisibleState();
            }

            // In design mode this setter also calls AddAdditionalControls(true), which parents and
            // aligns the controls created just above.
            AdditionalControls = FilterPanelAdditionalControls.All;
            // 34 is the value that ShouldSerializeUncollapsibleAreaHeight treats as default, so
            // the designer leaves it out of generated code.
            UncollapsibleAreaHeight = 34;
            Anchor = (AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

            // When no default was stored for a control, the default-value store falls back to
            // whatever DefaultValueRegistrationInfo returns for that control.
            var defaultValueRegistrationInfo = new DefaultValueRegistrationInfo();
            m_DefaultValues = new ExtenderProviderSerializationDecisionMakingStrategy<IFilterElementControl, object>(
                control => defaultValueRegistrationInfo.GetDefaultValue((Control)control));
            m_EnableRestoreDefaultValue = new ExtenderProviderSerializationDecisionMakingStrategy<IFilterElementControl, bool>(true, false);
            // The default dynamic variable for a control is a new DynamicVariableSource with this
            // panel as factory. The control is cast to INamedValue, so the control must implement
            // that interface.
            m_DynamicVariables = new ExtenderProviderSerializationDecisionMakingStrategy<IFilterElementControl, DynamicVariableSource>(
                c => new DynamicVariableSource(this, (INamedValue)c), false, true);

            collapseNeeded = true;
        }

        #endregion Constructors

        #region Properties    
                
        /// <summary>
        /// Kontrolka, która dostosowuje swój rozmiar i położenie. W akordeonie jest to kontrolka listy.
        /// </summary>
        [DefaultValue(null)]
        [Category("Behavior")]
        [Description("Kontrolka, która dostosowuje swój rozmiar i położenie. W akordeonie jest to kontrolka listy.")]
        public IManagedByRollableControl ListControl
        {
            // Both accessors cast: a value that is not a Control throws InvalidCastException when
            // set, and a stored control that is not IManagedByRollableControl throws when read.
            // Null passes through both.
            get { return (IManagedByRollableControl)listControl; }
            set { listControl = (Control)value; }
        }

        /// <summary>
        /// Kontrolka OtFilterPanel jest bez wątpienia kontrolką..
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control AsControl { get { return this; } }

        /// <summary>
        /// Rozwijanie bottomdown bedzie zawsze pieczolowicie przez filtr opanowane
        /// </summary>
        [DefaultValue(false)]
        public override bool TopDownCollapse
        {
            get
            {
                return base.TopDownCollapse;
            }
            set
            {
                base.TopDownCollapse = value;
            }
        }

        /// <summary>
        /// Nadpisuje zwiniecia. Dzieki temu mozemy zaczekac z przesuwaniem kontrolek dynamicznie wiazanych, a
        /// takze zarzadzac rysowaniem, tak aby nie bylo widac ruchu podczas przesuwania
        /// </summary>
        public override void CollapsingChange(bool animate)
        {
            // Public entry point. It calls the protected overload with userCalled false.
            CollapsingChange(animate, false);
        }

        /// <summary>
        /// Nadpisuje zwiniecia. Dzieki temu mozemy zaczekac z przesuwaniem kontrolek dynamicznie wiazanych, a
        /// takze zarzadzac rysowaniem, tak aby nie bylo widac ruchu podczas przesuwania
        /// </summary>
        protected override void CollapsingChange(bool animate, bool userCalled)
        {
            // Skipped while collapsing is disabled or while the base animation timer is running.
            // This keeps a second collapse from starting in the middle of the steps TimerTick is
            // applying.
            if (CollapsingEnabled && !timer.Enabled)
            {
                // Prepares the panel and suspends layout on its controls so the collapse and the
                // list-control resize are laid out together when ResumeLayoutForControls runs.
                InitPanel();
                SuspendLayoutForControls();

                // Painting of the parent is held only for animated, non-primary collapses, so the
                // intermediate positions of the panel and list control are not drawn.
                if (!primaryCollapse && animate)
                    drawingSuspender.Suspend(Parent);

                // previousHeight ends up holding how much the panel shrank. For example, 120
                // before and 34 after gives 86, which CollapseListControlDown adds to the list
                // control; expanding gives a negative value and shrinks the list instead.
                previousHeight = Size.Height;
                suspendCallRolled = true;
                base.CollapsingChange(animate, userCalled);
                suspendCallRolled = false;
                previousHeight = previousHeight - Size.Height;
                CollapseListControlDown();
                // Raised only after the list control has been resized, so handlers see the final
                // layout.
                OnCollapsingEnded(EventArgs.Empty);

                if (!primaryCollapse && animate)
                   drawingSuspender.Resume(Parent);

                ResumeLayoutForControls();
            }
        }

        /// <summary>
        /// Customization needs the expanded panel. If the panel is collapsed, it is expanded
        /// without animation and the flag is set so it can be collapsed again later. No extra
        /// controls are returned.
        /// </summary>
        List<Control> ICustomizationPreparable.BeforeCustomization()
        {
            if (IsCollapsed)
            {
                isCollapsedShouldBeRestored = true;
                CollapsingChange(false);
            }
            return new List<Control>();
        }

        /// <summary>
        /// The clone is not used. CollapsingChange is called only if BeforeCustomization set the
        /// flag, and the flag is reset so that a later customization starts clean.
        /// </summary>
        void ICustomizationPreparable.AfterCustomization(Control clone)
        {
            if (isCollapsedShouldBeRestored)
            {
                CollapsingChange(false);
                isCollapsedShouldBeRestored = false;
            }
        }

        /// <summary>
        /// Warunek filtra, słuzy do pobierania w celu dodania w innym miejscu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CurrentFilterExpression { get { return uxFilter.CurrentFilterExpression; } }

        /// <summary>
        /// Wskazuje czy bieżący stan zmiana filtrów powinien spowodować odświeżenie danych
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CurrentFilterImmediateChange { get { return uxFilter.IsPinChecked(); } }
        
        /// <summary>
        /// Typ filtra jaki zostal zbudowany
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FilterKind CurrentFilterKind { get{return uxFilter.CurrentFilterKind;} }


        /// <summary>
        /// Bieżący tekst filtra
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CurrentFilter { get { return uxFilter.CurrentFilter; } }


        /// <summary>
        /// Nazwa listy dla której konstruowany jest filtr
        /// </summary>
        [Category("Filter")]
        [DefaultValue(null)]
        [Description("Nazwa listy dla której konstruowany jest filtr")]
        public string ListName
        {
            get { return uxFilter.ListName; }
            set { uxFilter.ListName = value; }
        }

        /// <summary>
        /// Identyfikator listy
        /// </summary>
        [Category("Filter")]
        [DefaultValue(1)]
        [Description("ID listy")]
        public int ListID { get { return uxFilter.ListID; }  set { uxFilter.ListID = value; } }


        /// <summary>
        /// Nazwy tabel dla których będzie konstruowany filtr
        /// </summary>
        [Category("Filter")]
        [DefaultValue(null)]
        [Description("Nazwy tabel dla których będzie konstruowany filtr (bez 'CDN.' oddzielone ',')")]
        public string TableNames
        {
            get { return uxFilter.TableNames; }
            set { uxFilter.TableNames = value; }
        }

        /// <summary>
        /// Powiadamia, ze filtr zostal zastosowany
        /// </summary>
        public void NotifyFilterApplied()
        {
            // After the inner filter is told, the active flag, the clear button lock and
            // actualFilterControls are brought back to match the current activeFilterControls.
            uxFilter.NotifyFilterApplied();
            ResetHandlingFilterChanges();
        }
        
        public void Init(IWinFormsInitializer initializer)
        {
            // The initializer receives the panel itself and performs the initialization.
            initializer.Init(this);
        }
        /// <summary>
        /// Statusowy komunikat kontrolki
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpStatusMessageProvider StatusMessageProvider { get { return statusMessageProvider; } }

        /// <summary>
        /// Walks the whole control subtree on every call. It returns true only for Control
        /// instances that implement IFilterElementControl and are inside this panel, so only those
        /// get the extender properties.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            ControlRecursiveTraverser traverser = new ControlRecursiveTraverser(this);
            return extendee is Control && traverser.FindAll(o => o is IFilterElementControl, false).Contains(extendee as Control);
        }

        /// <summary>
        /// Przycisk czyszczący filtry
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpButton ClearButton => clearButton ?? InitializeButtonClear();

        /// <summary>
        /// Przycisk uruchamiający kreator filtra
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public OpButton WizardButton => wizardButton ?? InitializeButtonAddFavorites();

        /// <summary>
        /// Przycisk zatwierdzający filtr
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpButton FunnelCheckButton => funnelCheckButton ?? InitializeButtonFilter();

        /// <summary>
        /// Przycisk "przypiecia" filtra do okna
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpCheckButton PinCheckButton => pinCheckButton ?? InitializeButtonDrawingPin();

        /// <summary>
        /// Etykieta wyświetlająca obok listy rozwijalnej nazwę z listy
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpLabel FilterPrompt => filterPrompt ?? InitializeFilterPrompt();

        /// <summary>
        /// Rozwijane listy z wyborem
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpDropDown FilterList
        {
            get
            {
                // The prompt is created first when needed, because InitializeFilterList positions
                // the drop-down using filterPrompt's location and width.
                if (filterList == null)
                {
                    if (filterPrompt == null)
                        InitializeFilterPrompt();
                    return InitializeFilterList();
                }
                return filterList;
            }
        }

        /// <summary>
        /// Przyjmuje wartosc true, jesli filtr jest uzywany
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                // Only real transitions change the caption. isActive is assigned before the text
                // changes, so the Text override and SetToolTipInfo see the new state.
                if (isActive != value)
                {
                    isActive = value;

                    if (value)
                    {
                        // base.Text is used because the overridden Text setter ignores writes
                        // while the panel is active.
                        base.Text = Priteno.Common.View.WinForms.ViewResources.OpFilterPanelResources.FilterIsActive;
                    }
                    else
                    {
                        if (CollapsingEnabled)
                        {
                            // When the panel can collapse, the inactive caption becomes the expand
                            // or collapse hint that matches the current collapsed state.
                            SetToolTipInfo(IsCollapsed);
                        }
                        else
                        {
                            base.Text = Priteno.Common.View.WinForms.ViewResources.OpFilterPanelResources.FilterIsNotActive;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tryb pracy komponentu (jakie kontrolki maja byc wyswietlone)
        /// </summary>
        [DefaultValue(FilterPanelAdditionalControls.All)]
        [Category("Mode")]
        [Description("Tryb dostępności kontrolek")]
        public FilterPanelAdditionalControls AdditionalControls
        {
            get
            {
                return additionalControls;
            }
            set
            {
                // At run time only the value is stored; EndInit applies it. In design mode the
                // controls are re-parented and aligned at once.
                additionalControls = value;

                if (DesignModeCheck.DesignMode)
                {
                    AddAdditionalControls(true);
                }
            }
        }

        /// <summary>
        /// Lista zawierajaca nazwy pol, po ktorych realizowany bedzie filtr
        /// </summary>
        [Category("Filter")]
        [Description("Kolekcja nazw pól z których będzie konstruowany filtr")]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
            typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [MergableProperty(false)]
        public FilteredFieldsCollection FilteredFields
        {
            // The collection belongs to uxFilter. Content serialization makes the designer write
            // its items instead of assigning a new collection.
            get { return uxFilter.FilteredFields; }
        }

        /// <summary>
        /// Tekst wyświetlany w OpFilterPanel - stan na filtrze (aktywny/nieaktywny)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return base.Text; }
            // Writes are ignored while the filter is active, so the "filter active" caption is not
            // overwritten. Writes before activation, or after deactivation, are applied.
            set { if (!isActive) base.Text = value; }
        }

        /// <summary>
        /// Zakotwiczenie panelu
        /// </summary>
        [DefaultValue(AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)]
        public override AnchorStyles Anchor
        {
            get { return base.Anchor; }
            set { base.Anchor = value; }
        }

        /// <summary>
        /// Pobieranie wartosci domyslnej kontrolki
        /// </summary>
        [Category("Data")]
        [Description("Domyślna wartość dla kontrolki")]
        [Editor(typeof(DevExpress.Utils.Editors.UIObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(DevExpress.Utils.Editors.ObjectEditorTypeConverter))]
        public object GetDefaultValue(Control control)
        {
            // The getter of the DefaultValue extender property. A control that is not an
            // IFilterElementControl has no entry and gets null.
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                return m_DefaultValues.GetValue(filterElementControl);
            }
            return null;
        }

        /// <summary>
        /// Ustawienie wartosci domyslnej kontrolki
        /// </summary>
        public void SetDefaultValue(Control control, object value)
        {
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                m_DefaultValues.SetValue(filterElementControl, value);
            }
        }

        /// <summary>
        /// Ustawienie informacji o przywracaniu wartosci domyslnej kontrolki
        /// </summary>
        public void SetEnableRestoreDefaultValue(Control control, bool value)
        {
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                m_EnableRestoreDefaultValue.SetValue(filterElementControl, value);
            }
        }

        /// <summary>
        /// Pobiera informacje o przywracaniu wartosci domyslnej kontrolki
        /// </summary>
        [Category("Data")]
        [Description("Czy przywracać wartość domyślną dla kontrolki")]
        public bool GetEnableRestoreDefaultValue(Control control)
        {
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                // Controls that are not filter elements report false, so CanExtend-excluded
                // controls never show up as restorable.
                return m_EnableRestoreDefaultValue.GetValue(filterElementControl);
            }
            return false;
        }

        /// <summary>
        /// Pobieranie dostarczanej zmiennej dynamicznej
        /// </summary>
        [Description("Zmienna dynamiczna")]
        [Category("Dynamic Variable")]
        public DynamicVariableSource GetDynamicVariable(Control control)
        {
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                // Returns the stored source if there is one. Otherwise it returns the store's
                // default, which comes from the constructor factory that builds a
                // DynamicVariableSource for the control.
                return m_DynamicVariables.HasValue(filterElementControl)
                           ? m_DynamicVariables.GetValue(filterElementControl)
                           : m_DynamicVariables.DefaultValue(filterElementControl);
            }
            return null;
        }

        /// <summary>
        /// Ustawia dostarczaną zmienną dynamiczną
        /// </summary>
        public void SetDynamicVariable(Control control, DynamicVariableSource value)
        {
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                m_DynamicVariables.SetValue(filterElementControl, value);
            }
        }

        /// <summary>
        /// The designer finds ShouldSerialize&lt;Property&gt; and Reset&lt;Property&gt; methods for
        /// an extender property by name and passes the extended control. These private methods are
        /// reached that way, not through direct calls.
        /// </summary>
        private bool ShouldSerializeDynamicVariable(Control control)
        {
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                return m_DynamicVariables.ShouldSerializeValue(filterElementControl);
            }
            return false;
        }

        private void ResetDynamicVariable(Control control)
        {
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                m_DynamicVariables.ResetValue(filterElementControl);
            }
        }        
        /// <summary>
        /// Begins initialization on the three extender stores. It also suspends layout on any extra
        /// controls that already exist, which in design mode the constructor created.
        /// </summary>
        public override void BeginInit()
        {
            base.BeginInit();
            m_DefaultValues.BeginInit();
            m_EnableRestoreDefaultValue.BeginInit();
            m_DynamicVariables.BeginInit();

            ApplySuspendResumeLayoutToUnreparentableControl(clearButton);
            ApplySuspendResumeLayoutToUnreparentableControl(wizardButton);
            ApplySuspendResumeLayoutToUnreparentableControl(funnelCheckButton);
            ApplySuspendResumeLayoutToUnreparentableControl(pinCheckButton);
            ApplySuspendResumeLayoutToUnreparentableControl(filterPrompt);
            ApplySuspendResumeLayoutToUnreparentableControl(filterList);
        }

        /// <summary>
        /// Runs after the designer-generated code has set all properties. The form found here
        /// decides which hooks are attached; with no form, each `as` cast is null and none are
        /// attached.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();

            Form form = FindForm();
            uxFilter.ContainerControl = form;

            OpForm opForm = form as OpForm;
            if (opForm != null)
            {
                // The save-tracking lists are created, and value-change subscriptions are made,
                // only once the OpForm reports Initialized. Values set while the form was loading
                // therefore never count as user changes.
                opForm.Initialized += (o, e) =>
                {
                    previousActiveFilterControls = new List<IFilterElementControl>();
                    changedFilterControls = new List<IFilterElementControl>();
                    PrepareSaving(this);
                };
            }

            // A list form gets this panel as its filter handler.
            if (form is OpListForm)
            {
                (form as OpListForm).FilterHandler = this;
            }

            IComplexView complexView = form as IComplexView;
            if (complexView != null)
            {
                // Filter controls are scanned only after the view has loaded, so their loaded
                // values are what gets compared with the defaults.
                complexView.AfterLoad += (o, e) => FillFilterControls();
            }

            ICanSupportInitializeWinFormsView canSupportInitializeWinFormsView =
                form as ICanSupportInitializeWinFormsView;
            if (canSupportInitializeWinFormsView != null)
            {
                canSupportInitializeWinFormsView.Register(this);
            }


            IFilterableProviderListView filterableProviderListView = form as IFilterableProviderListView;
            if (filterableProviderListView != null)
            {
                // The data provider is read when the form's Load event fires, not during EndInit.
                form.Load += new EventHandler(delegate
                    {
                        uxFilter.FilterableListDataProvider = filterableProviderListView.FilterableListDataProvider;
                    });
            }

            IFilterableMultiListView filterableMultiListView = form as IFilterableMultiListView;
            if (filterableMultiListView != null)
            {
                form.Load += new EventHandler(delegate
                    {
                        // For a multi-list view, the provider is chosen by this panel's ListID.
                        uxFilter.FilterableListDataProvider = filterableMultiListView.GetDataProviderForFiltering(ListID);
                    });
            }

            // The extender stores finish initialization only after the form hooks are attached.
            m_DefaultValues.EndInit();
            m_EnableRestoreDefaultValue.EndInit();
            m_DynamicVariables.EndInit();

            // With None, the extra controls are left unparented and their layout is not resumed
            // here.
            if (additionalControls != FilterPanelAdditionalControls.None)
            {
                AddAdditionalControls(false);

                // Tab order is assigned after the extra controls are parented, so they are part of
                // the Controls collection that the method scans.
                InitializeComponentVisibleState();

                SuspendLayoutForControl(clearButton);
                SuspendLayoutForControl(wizardButton);
                SuspendLayoutForControl(funnelCheckButton);
                SuspendLayoutForControl(pinCheckButton);
                SuspendLayoutForControl(filterPrompt);
                SuspendLayoutForControl(filterList);
            }
        }

        /// <summary>
        /// Only suspends layout on an existing extra control. The matching resume is
        /// SuspendLayoutForControl, which EndInit calls.
        /// </summary>
        private void ApplySuspendResumeLayoutToUnreparentableControl(Control control)
        {
            if (control != null)
                control.SuspendLayout();
        }

        /// <summary>
        /// Calls ResumeLayout(false), which resumes layout without forcing an immediate layout
        /// pass. It pairs with the SuspendLayout calls made in the Initialize* methods and in
        /// BeginInit.
        /// </summary>
        private void SuspendLayoutForControl(Control control)
        {
            if (control != null)
                control.ResumeLayout(false);
        }
        #endregion Properties

        #region Methods  

        /// <summary>
        /// Restores the default only when restoring is enabled for that control, but removes it
        /// from the active list in either case. The work is wrapped in BeginUpdate and
        /// EndUpdate(true) on uxFilter.
        /// </summary>
        public void ClearFilterControls(IFilterElementControl control)
        {
            uxFilter.BeginUpdate();

            if (IsControlFilterable(control))
            {
                RestoreFilterControl(control);
            }

            activeFilterControls.RemoveIfContains(control);

            uxFilter.EndUpdate(true);
        }

        /// <summary>
        /// Czyszczenie kontrolek filtrujących
        /// </summary>
        public void ClearFilterControls()
        {
            // Each per-control call opens its own BeginUpdate/EndUpdate pair nested inside this
            // outer pair. FilterControlsCleared is raised before the outer EndUpdate.
            uxFilter.BeginUpdate();

            filterControls.ForEach(ClearFilterControls);
            
            // The active list is emptied as a whole, including any control whose restore is
            // disabled and which therefore kept its value.
            activeFilterControls.Clear();

            OnFilterControlsCleared();

            uxFilter.EndUpdate(true);
        }

        /// <summary>
        /// Must be paired with ResumeFilterRefresh. These two methods are the public form of
        /// uxFilter's BeginUpdate and EndUpdate(true).
        /// </summary>
        public void SuspendFilterRefresh()
        {
            uxFilter.BeginUpdate();
        }

        public void ResumeFilterRefresh()
        {
            uxFilter.EndUpdate(true);
        }

        /// <summary>
        /// Ustawiam obecny stan filtrów jako wartości domyślne dla podanych kontrolek
        /// </summary>
        public void SetCurrentFilterControlsValuesAsDefault(params IFilterElementControl[] controls)
        {
            // Each control is cast to Control, so each one must be a Control. activeFilterControls
            // is not recalculated here; a control is compared with its new default only on its
            // next value change.
            controls.ForEach(c => SetDefaultValue((Control)c, c.EditValue));
        }

        /// <summary>
        /// Ustawiam obecny stan filtrów jako wartości domyślne dla wszystkich kontrolek
        /// </summary>
        public void SetCurrentFilterControlsValuesAsDefault()
        {
            // Starts from the panel's direct children; SetControlsValuesAsDefault recurses through
            // every level below them.
            SetControlsValuesAsDefault(Controls);
        }

        /// <summary>
        /// Unlike FillFilterControlsInternal, this walk takes no account of containers or
        /// INonFilterableControl. Every IFilterElementControl in the subtree gets its current value
        /// stored as default, and its children are visited too.
        /// </summary>
        private void SetControlsValuesAsDefault(ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                var filterElementControl = control as IFilterElementControl;
                if (filterElementControl != null)
                {
                    SetDefaultValue(control, filterElementControl.EditValue);
                }

                SetControlsValuesAsDefault(control.Controls);
            }
        }

        /// <summary>
        /// Stan zwinięcia panelu
        /// </summary>
        [DefaultValue(true)]
        public override bool IsCollapsed
        {
            get { return base.IsCollapsed; }
            set { base.IsCollapsed = value; }
        }

        /// <summary>
        /// Czy w przypadku braku ustawień na starcie okna zmieniać kontrolkom filtrującym wartości na wartości domyślne
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        [Description("Czy w przypadku braku ustawień na starcie okna zmieniać kontrolkom filtrującym wartości na wartości domyślne")]
        public bool SetDefaultValuesForControlsWhileNoSettings
        {
            get { return setDefaultValuesForControlsWhileNoSettings; }
            set { setDefaultValuesForControlsWhileNoSettings = value; }
        }

        /// <summary>
        /// True only for the six extra controls. A null argument matches any of them that has not
        /// been created.
        /// </summary>
        public bool IsManagedControl(Control control)
        {
            return control == filterPrompt || control == filterList || control == funnelCheckButton ||
                   control == pinCheckButton || control == wizardButton || control == clearButton;
        }

        /// <summary>
        /// Wyłącza wszystkie persystery
        /// </summary>
        public void DisableSettingsPersistenceForChildren(ICollection<IPersistDefaultSettings> controls)
        {
            // Sets PersistSameValueAsWasRestored on the panel and on every descendant that
            // implements IPersistDefaultSettings. The list of those persisters is collected during
            // the walk and emptied afterwards.
            childrenPersisters = new List<IPersistDefaultSettings>();

            DisableSettingsPersistenceFor(this);

            childrenPersisters.Clear();
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// One animation step. The panel height change from this tick is applied to the list
        /// control right away, with painting of the parent held so panel and list move together.
        /// </summary>
        protected override void TimerTick(object sender, EventArgs e)
        {
            drawingSuspender.Suspend(Parent);
            previousHeight = Size.Height;
            base.TimerTick(sender, e);
            previousHeight = previousHeight - Size.Height;
            CollapseListControlDown();
            drawingSuspender.Resume(Parent);
        }

        /// <summary>
        /// When the splitter docking changes, the extra controls are moved to the top or bottom
        /// edge to match.
        /// </summary>
        protected override void OnSplitterDockChanged()
        {
            base.OnSplitterDockChanged();
            AlignComponentsSplitterPosition();
        }

        /// <summary>
        /// The hint goes to the collapse button tooltip every time. It goes to the caption only
        /// when the filter is inactive and the panel can collapse, so the "filter active" caption
        /// is kept.
        /// </summary>
        protected internal override void SetToolTipInfo(bool isCollapsedInfo)
        {
            if (Button != null)
            {
                string info = isCollapsedInfo
                                    ? Priteno.Common.View.WinForms.ViewResources.OpFilterPanelResources.ExpandSpur
                                    : Priteno.Common.View.WinForms.ViewResources.OpFilterPanelResources.CollapseSpur;
                Button.ToolTip = info;
                if (!isActive && CollapsingEnabled)
                    Text = info;
            }
        }

        protected override Size DefaultSize
        {
            // Size used when the panel is first dropped on a surface. The alignment examples below
            // assume its width of 250.
            get { return new Size(250, 100); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Align clear button to right.
        /// </summary>
        private void AlignClearButton()
        {
            // Keeps an 8-pixel right margin. With width 250 and a 33-pixel button, X is 250 - 33 -
            // 8 = 209.
            if (clearButton != null)
            {
                clearButton.Location = new Point(Width - clearButton.Width - 8, clearButton.Location.Y);
            }
        }

        private void AlignWizardButtonBesideClearButton()
        {
            if (wizardButton != null)
            {
                // Puts the wizard button 8 pixels to the left of the clear button. With width 250
                // and two 33-pixel buttons, X is 250 - 33 - 33 - 16 = 168, so it ends at 201, 8
                // pixels before 209.
                wizardButton.Location = new Point(Width - clearButton.Width - wizardButton.Width - 16, wizardButton.Location.Y);
            }
        }

        private void AlignFilterListToPromptOrFilterButton()
        {
            if (filterList != null)
            {
                // Stretches the drop-down so it ends 8 pixels before the funnel button; for
                // example, list at X 38 and funnel at 107 gives a width of 61.
                filterList.Width = funnelCheckButton.Location.X - filterList.Location.X - 8;
            }
        }

        private void AlignFunnelAndPinButtonsLeft()
        {
            if (additionalControls != FilterPanelAdditionalControls.None)
            {
                // With All and width 250, the pin is at 250 - 33 - 21 - 16 - (33 + 8) = 139 and
                // the funnel at 139 - 33 + 1 = 107, so the two share one pixel of edge. Without
                // the wizard button, the pin is at 180 and ends 8 pixels before the clear button.
                int xCoord = Width - clearButton.Width - pinCheckButton.Width - 16;
                if (additionalControls == FilterPanelAdditionalControls.All)
                {
                    xCoord -= wizardButton.Width + 8;
                }
                int xt = xCoord - funnelCheckButton.Width + 1;
                pinCheckButton.Location = new Point(xCoord, pinCheckButton.Location.Y);
                funnelCheckButton.Location = new Point(xt, funnelCheckButton.Location.Y);
            }
        }
        
        /// <summary>
        /// Only the prompt label is passed true, which gives it 3 extra pixels of vertical offset
        /// compared with the buttons and the drop-down.
        /// </summary>
        private void AlignComponentsSplitterPosition()
        {
            AlignComponent(wizardButton, dockBottom, false);
            AlignComponent(clearButton, dockBottom, false);
            AlignComponent(funnelCheckButton, dockBottom, false);
            AlignComponent(pinCheckButton, dockBottom, false);
            AlignComponent(filterPrompt, dockBottom, true);
            AlignComponent(filterList, dockBottom, false);
        }

        /// <summary>
        /// Passing true parents the control to the panel and false detaches it. A detached control
        /// stays in its field and is not disposed, so it can be attached again later.
        /// </summary>
        private void SetComponentsParentToNull(Control component, bool parentValue)
        {
            if (component != null)
                component.Parent = parentValue ? this : null;
        }

        /// <summary>
        /// With dock at the bottom and height 100, a 20-pixel button goes to Y = 100 - 20 - 8 = 72
        /// and the 13-pixel prompt to 100 - 13 - 11 = 76. At the top, Y is captionHeight plus 8 or
        /// 11. The vertical anchor is replaced and any Left or Right anchor is kept.
        /// </summary>
        private void AlignComponent(Control component, bool isDockBottom, bool hasLabel)
        {
            if (component != null)
            {
                int down = 8 + (hasLabel ? 3 : 0);
                component.Location = new Point(component.Location.X, (isDockBottom)
                                                                          ? Height - component.Height - down
                                                                          : captionHeight + down);

                AnchorStyles styles = isDockBottom ? AnchorStyles.Bottom : AnchorStyles.Top;

                if ((component.Anchor & AnchorStyles.Left) == AnchorStyles.Left)
                    styles |= AnchorStyles.Left;

                if ((component.Anchor & AnchorStyles.Right) == AnchorStyles.Right)
                    styles |= AnchorStyles.Right;

                component.Anchor = styles;
            }
        }

        /// <summary>
        /// None detaches all six. All attaches all six. AllButFilterWizard attaches all but the
        /// wizard. Any other non-None value attaches only the clear, funnel and pin buttons.
        /// </summary>
        private void AddAdditionalControls(bool alignControlsPosition)
        {
            var showAdditionalComponentsWithFilterImageSet = additionalControls != FilterPanelAdditionalControls.None;
            var showAdditionalComponentsWithPromptAndFilterList =
                additionalControls == FilterPanelAdditionalControls.All || additionalControls == FilterPanelAdditionalControls.AllButFilterWizard;
            
            //teraz trzeba ustawic, których kontrolek chcemy tak naprawde uzywac
            SetComponentsParentToNull(wizardButton, additionalControls == FilterPanelAdditionalControls.All);
            SetComponentsParentToNull(clearButton, showAdditionalComponentsWithFilterImageSet);
            SetComponentsParentToNull(funnelCheckButton, showAdditionalComponentsWithFilterImageSet);
            SetComponentsParentToNull(pinCheckButton, showAdditionalComponentsWithFilterImageSet);
            SetComponentsParentToNull(filterPrompt, showAdditionalComponentsWithPromptAndFilterList);
            SetComponentsParentToNull(filterList, showAdditionalComponentsWithPromptAndFilterList);

            // Positions are recalculated only in design mode. At run time the serialized locations
            // from the designer are used.
            if (alignControlsPosition && DesignModeCheck.DesignMode)
            {
                AlignComponentsSplitterPosition();
                AlignClearButton();
                AlignWizardButtonBesideClearButton();
                AlignFunnelAndPinButtonsLeft();
                
                if (filterPrompt != null)
                    filterPrompt.Location = new Point(8, filterPrompt.Location.Y);

                AlignFilterListToPromptOrFilterButton();
            }

            // Raises the extra controls above the filter controls in z-order so overlapping filter
            // controls cannot hide them.
            BringToFront(clearButton);
            BringToFront(wizardButton);
            BringToFront(funnelCheckButton);
            BringToFront(pinCheckButton);
            BringToFront(filterPrompt);
            BringToFront(filterList);
        }

        private void BringToFront(Control control)
        {
            if (control != null) control.BringToFront();
        }

        /// <summary>
        /// A second call, for example through ForceCreation, replaces the field and registers the
        /// new button with uxFilter in place of the old one.
        /// </summary>
        private OpButton InitializeButtonClear()
        {
            clearButton = new OpButtonUnreparentable();
            clearButton.SuspendLayout();
            clearButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            clearButton.Image = "Czysc18";
            clearButton.Size = new Size(33, 20);
            // With CausesValidation off, clicking Clear does not first validate the editor that
            // has focus, so clearing still works when that editor holds an invalid value.
            clearButton.CausesValidation = false;

            // All extra controls share one status message provider, created on first use.
            InitializeStatusMessageProvider().SetStatusMessage(clearButton, ResourcesCommon.OpFilterPanel_Clear);
            clearButton.ToolTip = ResourcesCommon.OpFilterPanel_Clear;
            uxFilter.FilterClearButton = clearButton;

            return clearButton;
        }

        private OpButton InitializeButtonAddFavorites()
        {
            wizardButton = new OpButtonUnreparentable();
            wizardButton.SuspendLayout();
            wizardButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            wizardButton.Image = "Konstr18";
            wizardButton.Size = new Size(33, 20);

            InitializeStatusMessageProvider().SetStatusMessage(wizardButton, ResourcesCommon.OpFilterPanel_Wizard);
            wizardButton.ToolTip = ResourcesCommon.OpFilterPanel_Wizard;
            // uxFilter receives the button, so the wizard button's behaviour is handled by the
            // inner filter rather than by this panel.
            uxFilter.FilterWizardButton = wizardButton;

            return wizardButton;
        }

        private OpCheckButton InitializeButtonDrawingPin()
        {
            pinCheckButton = new OpCheckButtonUnreparentable();
            pinCheckButton.SuspendLayout();
            pinCheckButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            pinCheckButton.Name = "uxDrawingPinButton";
            pinCheckButton.Image = "Pin_O18";
            pinCheckButton.PictureChecked = "Pin_O18";
            pinCheckButton.PictureUnchecked = "Pin_Z18";
            pinCheckButton.UseDarkCheckedImage = false;

            // Starts checked. CurrentFilterImmediateChange and OnRefreshFiltering read this state
            // through uxFilter.IsPinChecked, and LoadDefaultSettings may replace it with a saved
            // value.
            pinCheckButton.Checked = true;
            pinCheckButton.Size = new Size(21, 20);

            InitializeStatusMessageProvider().SetStatusMessage(pinCheckButton, ResourcesCommon.OpFilterPanel_Pin);
            pinCheckButton.ToolTip = ResourcesCommon.OpFilterPanel_Pin;
            uxFilter.FilterDrawingPin = pinCheckButton;

            return pinCheckButton;
        }

        private OpButton InitializeButtonFilter()
        {
            funnelCheckButton = new OpButtonUnreparentable();
            funnelCheckButton.SuspendLayout();
            funnelCheckButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            funnelCheckButton.Image = "Lejek18";
            funnelCheckButton.Size = new Size(33, 20);

            InitializeStatusMessageProvider().SetStatusMessage(funnelCheckButton, ResourcesCommon.OpFilterPanel_Funnel);
            funnelCheckButton.ToolTip = ResourcesCommon.OpFilterPanel_Funnel;
            // Registered with uxFilter as its apply button; this panel adds no click handling of
            // its own.
            uxFilter.FilterApplyButton = funnelCheckButton;

            return funnelCheckButton;
        }

        private OpLabel InitializeFilterPrompt()
        {
            filterPrompt = new OpLabelUnreparentable();
            filterPrompt.SuspendLayout();
            filterPrompt.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            filterPrompt.Size = new Size(22, 13);
            // The leading ampersand makes the next character a mnemonic, so Alt with that letter
            // moves focus to the next control in tab order, the drop-down.
            filterPrompt.Text = "&" + ResourcesCommon.OpFilterPanel_Prompt + ":";
            filterPrompt.Location = new Point(8, filterPrompt.Location.Y);

            return filterPrompt;
        }

        private OpDropDown InitializeFilterList()
        {
            // Needs filterPrompt to exist already, because the drop-down is placed 8 pixels to the
            // right of it; with the prompt at X 8 and width 22, the drop-down starts at X 38.
            filterList = new OpDropDownUnreparentable();
            filterList.SuspendLayout();
            filterList.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            filterList.EnterProcess = true;
            // The drop-down shows at most 10 rows and accepts at most 255 characters of typed
            // text.
            filterList.Properties.DropDownRows = 10;
            filterList.Properties.MaxLength = 255;
            filterList.Properties.TextEditStyle = TextEditStyles.Standard;
            filterList.Height = 20;

            filterList.Location = new Point(filterPrompt.Location.X + filterPrompt.Width + 8, filterList.Location.Y);

            InitializeStatusMessageProvider().SetStatusMessage(filterList, ResourcesCommon.OpFilterPanel_String);
            filterList.ToolTip = ResourcesCommon.OpFilterPanel_String;
            uxFilter.FilterListDropDown = filterList;

            return filterList;
        }

        private OpStatusMessageProvider InitializeStatusMessageProvider()
        {
            return statusMessageProvider ?? (statusMessageProvider = new OpStatusMessageProvider());
        }
       
        /// <summary>
        /// Obsługa klawisza enter. W momencie, gdy kursor znajduje się na filtrze i naciśnięty jest enter po wpisaniu czegoś w to pole,
        /// podejmowana jest próba odfiltrowania.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter asks for a rebuild only if some control changed since the last build or the
            // drop-down has focus. The key is always passed on to the base handling afterwards.
            if (keyData == Keys.Return)
            {
                bool isDropDown = filterList != null && FocusFinder.GetFocusedControl() == filterList;
                if (actualFilterControls.Count > 0 || isDropDown)
                {
                    // True when the drop-down was edited since the last build or currently has
                    // focus.
                    bool isLatestChangedDropDownOrIsFocus = (filterList != null && actualFilterControls.Contains((IFilterElementControl)filterList)) || isDropDown;
                    bool anyActiveFilterControls = activeFilterControls.Count > 0;
                    // The second argument is true only when the panel is inactive and no control
                    // differs from its default.
                    uxFilter.UpdateFilterState(true, !isActive && !anyActiveFilterControls, isLatestChangedDropDownOrIsFocus);
                }
            }
            return base.ProcessDialogKey(keyData);                                                                                        
        }
        
        protected override string GetCustomizationText()
        {
            // The customization caption depends only on the active state, so it matches the state
            // captions set by IsActive.
            return isActive
                       ? Priteno.Common.View.WinForms.ViewResources.OpFilterPanelResources.FilterIsActive
                       : Priteno.Common.View.WinForms.ViewResources.OpFilterPanelResources.FilterIsNotActive;
        }

        /// <summary>
        /// If the panel shrank by 86 pixels, the list control grows by 86. With TopDownCollapse it
        /// also moves up 86 so that its bottom edge stays in place.
        /// </summary>
        private void CollapseListControlDown()
        {
            if (listControl != null)
            {
                listControl.Size = new Size(listControl.Size.Width, listControl.Size.Height + previousHeight);
                if (TopDownCollapse) 
                    listControl.Location = new Point(listControl.Location.X, listControl.Location.Y - previousHeight);
            }
        }

        private bool ShouldSerializeText()
        {
            // The caption is written by the designer only when it differs from the resource text
            // the constructor sets.
            return Text != ResourcesCommon.OpFilterPanel_Text;
        }

        private bool ShouldSerializeUncollapsibleAreaHeight()
        {
            return UncollapsibleAreaHeight != 34;
        }

        /// <summary>
        /// Creates the inner filter before anything else touches it. The two FilterChanged handlers
        /// run in the order they are subscribed: first the tracking reset, then the event for
        /// outside subscribers.
        /// </summary>
        private void InitializeComponent()
        {
            uxFilter = new OpFilter();
            uxFilter.FilterClear += OnUxFilterOnFilterClear;
            uxFilter.FilterChanged += OnUxFilterOnFilterChanged;
            uxFilter.FilterChanged += OnUxFilterOnFilterChangedNotify;
        }

        private void OnUxFilterOnFilterClear(object sender, EventArgs eventArgs)
        {
            // A clear request from the inner filter restores defaults on all discovered controls
            // through the same path as a public ClearFilterControls call.
            ClearFilterControls();
        }

        private void OnUxFilterOnFilterChanged(object sender, FilterChangedEventArgs filterChangedEventArgs)
        {
            ResetHandlingFilterChanges();
        }

        private void OnUxFilterOnFilterChangedNotify(object sender, FilterChangedEventArgs filterChangedEventArgs)
        {
            OnFilterChanged(filterChangedEventArgs);
        }

        private void InitializeComponentVisibleState()
        {
            // If the fixed area stays at the bottom, the extra controls follow the highest filter
            // control; a maximum TabIndex of 4 gives them 5 to 10. With no filter controls,
            // maxValue stays -1 and they get 0 to 5.
            if (UncollapsibleAreaAlwaysAtTheBottom)
            {
                int maxValue = -1;
                foreach (Control control in Controls)
                {
                    if (IsControlFilterElement(control) && control.TabIndex > maxValue)
                    {
                        maxValue = control.TabIndex;
                    }
                }

                AssignTabIndexesToComponents(maxValue + 1);
            }
            else
            {
                // Otherwise the extra controls take 0 to 5 and the filter controls are renumbered
                // from 6 in their previous TabIndex order. SortedDictionary.Add throws
                // ArgumentException if two filter controls share a TabIndex.
                var orderedControls = new SortedDictionary<int, Control>();
                int newTabIndex;
                foreach (Control control in Controls)
                {
                    if (IsControlFilterElement(control))
                    {
                        orderedControls.Add(control.TabIndex, control);
                    }
                }

                AssignTabIndexesToComponents(0);

                newTabIndex = 6;
                foreach (var pair in orderedControls.Values)
                {
                    pair.TabIndex = newTabIndex;
                    newTabIndex++;
                }
            }
        }

        private bool IsControlFilterElement(Control c)
        {
            // Excludes the six extra controls and anything the base IsManaged check rejects.
            return c != filterPrompt && c != filterList && c != funnelCheckButton && c != pinCheckButton && c != wizardButton && c != clearButton && IsManaged(c);
        }

        private void AssignTabIndexesToComponents(int startValue)
        {
            SetPropertyTabIndex(filterPrompt, startValue + 0);
            SetPropertyTabIndex(filterList, startValue + 1);
            SetPropertyTabIndex(funnelCheckButton, startValue + 2);
            SetPropertyTabIndex(pinCheckButton, startValue + 3);
            SetPropertyTabIndex(wizardButton, startValue + 4);
            SetPropertyTabIndex(clearButton, startValue + 5);
        }

        private void SetPropertyTabIndex(Control control, int value)
        {
            if (control != null)
                control.TabIndex = value;
        }

        #endregion Private Methods        

        #region IFilterHandlerVIew Members

        private void FillFilterControls()
        {
            // The panel is marked inactive and uxFilter updates are suspended while the tree is
            // scanned, so subscriptions made during the scan do not trigger rebuilds part way
            // through.
            IsActive = false;
            uxFilter.BeginUpdate();
            FillFilterControlsInternal(this);
            // Controls that start out different from their defaults count as changed since the
            // last build, so a first Enter press includes them.
            actualFilterControls.AddRange(activeFilterControls);
            uxFilter.EndUpdate(false);
            // From here on, every rebuild of the inner filter also raises FilterModified.
            uxFilter.FilterChanged += (sender, e) => OnFilterModified();

            bool anyActiveFilterControls = activeFilterControls.Count > 0;
            // The panel is active, and the clear button unlocked, exactly when some filterable
            // control starts out different from its default.
            IsActive = anyActiveFilterControls;

            if (clearButton != null)
                clearButton.Lock(!anyActiveFilterControls);
        }

        /// <summary>
        /// Pobieram informacje o elementach reagujących na filtr
        /// </summary>
        private void FillFilterControlsInternal(Control parent)
        {
            // A filter element counts when its parent is not a filter container or the container
            // accepts it as a child. Accepted containers are searched further. Every other control
            // is searched unless it is marked INonFilterableControl.
            foreach (Control control in parent.Controls)
            {
                if (control is IFilterElementControl && (!(parent is IFilterElementContainerControl) || ((IFilterElementContainerControl) parent).ChildIsFilterElementControl(control)))
                {
                    IFilterElementControl filterElementControl = (IFilterElementControl) control;
                    filterControls.Add(filterElementControl);

                    if (control is IEnterValidateControl)
                    {
                        IEnterValidateControl filterControl = (IEnterValidateControl) control;
                        // Filter controls are switched to validate on Enter, which makes Enter
                        // commit the edited value before ProcessDialogKey asks for a rebuild.
                        filterControl.ValidateOnEnterKey = true;
                    }

                    // Only controls with restore enabled can become active, and only when their
                    // loaded value differs from the stored default.
                    if (IsControlFilterable(filterElementControl) &&
                        !IsEditValueEqual(filterElementControl, GetDefaultValue(filterElementControl), filterElementControl.EditValue))
                        activeFilterControls.AddIfNotContains(filterElementControl);

                    // These subscriptions connect the control's later edits and refresh requests
                    // to the panel's tracking.
                    filterElementControl.EditValueChanged += OnFilterControlChanged;
                    filterElementControl.RefreshFiltering += OnRefreshFiltering;

                    if (control is IFilterElementContainerControl)
                        FillFilterControlsInternal(control);
                }
                else
                {
                    if (control is INonFilterableControl) continue;
                    FillFilterControlsInternal(control);
                }
            }
        }

        //dla dat ignorujemy godziny, minuty, sekundy
        //chcemy w filtrze znacznie latwiejsza zmiane daty niz czasu
        private bool IsEditValueEqual(IFilterElementControl control, object editValue, object newEditValue)
        {
            //dla pol daty. godziny, minut, sekund pomijamy
            if (control is OpDateEdit && editValue is DateTime && newEditValue is DateTime)
            {
                // Only the date parts are compared, so two values on the same day at different
                // times count as equal and do not activate the filter.
                return DateTime.Equals(((DateTime) editValue).Date, ((DateTime) newEditValue).Date);
            }
            else
            {
                // Null, DBNull and empty string all count as equal to each other. Other values use
                // object.Equals, which also handles a null on either side.
                return (editValue.IsNullOrDBNullOrStringEmpty() && newEditValue.IsNullOrDBNullOrStringEmpty()) || Equals(newEditValue, editValue);
            }
        }

        private void OnFilterControlChanged(object sender, EventArgs e)
        {
            IFilterElementControl ictrl = (IFilterElementControl) sender;
            // Nothing happens unless the control is filterable and either differs from its default
            // or has just left the active list.
            if (HandleFilterControlChanges(ictrl))
            {
                bool anyActiveFilterControls = activeFilterControls.Count > 0;

                if (clearButton != null)
                    clearButton.Lock(!anyActiveFilterControls);

                // Called with true only when no control differs from its default any longer.
                uxFilter.SetFilterDirty(!anyActiveFilterControls);
                // The control is recorded as changed since the last build, so a later Enter or
                // RefreshFiltering from it leads to a rebuild.
                actualFilterControls.AddIfNotContains(ictrl);
                OnFilterModified();
            }
        }

        /// <summary>
        /// Obsługa żądania odświeżenia filtrowania zgłoszonego przez kontrolkę filtrującą
        /// </summary>
        private void OnRefreshFiltering(object sender, RefreshFilteringEventArgs filterElementEventArgs)
        {
            // A refresh request is ignored unless the requesting control changed since the last
            // build.
            if (actualFilterControls.Contains((IFilterElementControl)sender))
            {
                // A rebuild happens when the pin is checked or the request forces a refresh. If
                // neither applies, only FilterModified is raised.
                bool shouldChangeFilterTypeIfBasic = uxFilter.IsPinChecked() ||
                                                     filterElementEventArgs.ForceRefresh;

                if (shouldChangeFilterTypeIfBasic)
                {
                    // True when the drop-down is among the controls changed since the last build.
                    // A drop-down that was never created does not match.
                    bool isLatestChangedDropDownOrIsFocus = uxFilter != null && actualFilterControls.Contains((IFilterElementControl)filterList);
                    bool anyActiveFilterControls = activeFilterControls.Count > 0;
                    uxFilter.UpdateFilterState(
                        filterElementEventArgs.ForceRefresh,
                        !isActive && !anyActiveFilterControls,
                        isLatestChangedDropDownOrIsFocus);
                }
                OnFilterModified();
            }
        }

        /// <summary>
        /// Aktualizuje listę aktywnych kontrolek filtrujących
        /// </summary>
        /// <returns>Zwraca informację czy stan jakiejś kontrolki od wartości domyślnej zmienił się (czyli również czy przybyła/ubyła kontrolka z aktywnego filtra)</returns>
        private bool HandleFilterControlChanges(IFilterElementControl fc)
        {
            // Returns true whenever a filterable control differs from its default, even if it was
            // already active. For a control at its default, it returns true only if the control
            // was removed from the active list just now.
            bool result = false;
            if (fc != null && IsControlFilterable(fc))
            {
                if (!IsEditValueEqual(fc, GetDefaultValue(fc), fc.EditValue))
                {
                    activeFilterControls.AddIfNotContains(fc);
                    result = true;
                }
                else
                {
                    result = activeFilterControls.RemoveIfContains(fc);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs after each filter build. It updates the active flag and the clear button lock from
        /// activeFilterControls and starts a new change set.
        /// </summary>
        private void ResetHandlingFilterChanges()
        {
            bool anyActiveFilterControls = activeFilterControls.Count > 0;
            IsActive = anyActiveFilterControls;

            if (clearButton != null)
                clearButton.Lock(!anyActiveFilterControls);

            actualFilterControls.Clear();//wyzerowac kontrolki uzyte do konstrukcji filtra
        }

        /// <summary>
        /// Reads the stored or registered default without the cast to Control and the null fallback
        /// of the public GetDefaultValue.
        /// </summary>
        private object GetDefaultValue(IFilterElementControl filterElementControl)
        {
            return m_DefaultValues.GetValue(filterElementControl);
        }

        private bool IsControlFilterable(IFilterElementControl fc)
        {
            // A control's EnableRestoreDefaultValue setting decides both whether it can be
            // restored and whether it can ever count as active.
            return m_EnableRestoreDefaultValue.GetValue(fc);
        }

        private void RestoreFilterControl(IFilterElementControl fc)
        {
            // Assigns the default through the control's EditValue setter. Any EditValueChanged
            // this raises reaches OnFilterControlChanged, which updates the active list.
            fc.EditValue = GetDefaultValue(fc);
        }

        private bool ShouldSerializeDefaultValue(Control control)
        {
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                return m_DefaultValues.ShouldSerializeValue(filterElementControl);
            }
            return false;
        }

        private void ResetDefaultValue(Control control)
        {
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                m_DefaultValues.ResetValue(filterElementControl);
            }
        }

        private bool ShouldSerializeEnableRestoreDefaultValue(Control control)
        {
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                return m_EnableRestoreDefaultValue.ShouldSerializeValue(filterElementControl);
            }
            return false;
        }

        private void ResetEnableRestoreDefaultValue(Control control)
        {
            var filterElementControl = control as IFilterElementControl;
            if (filterElementControl != null)
            {
                m_EnableRestoreDefaultValue.ResetValue(filterElementControl);
            }
        }

        private void OnFilterControlsCleared()
        {
            // The handler is fetched at raise time, so handlers added or removed up to that moment
            // are respected. With no subscribers, nothing is called.
            var handler = Events[EventFilterControlsClearedKey] as EventHandler;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnFilterModified()
        {
            var handler = Events[EventFilterModifiedKey] as EventHandler;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnFilterChanged(FilterChangedEventArgs e)
        {
            // The cast matches the generic handler type that the FilterChanged accessors store
            // under this key.
            var handler = Events[EventFilterChangedKey] as EventHandler<FilterChangedEventArgs>;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region ISilentCleaner
        public override void SaveDefaultSettings(IControlSettings settings)
        {
            base.SaveDefaultSettings(settings);

            if (pinCheckButton != null)
            {
                // The pin state is saved as the text of bool.ToString next to whatever the base
                // class stores. The key matches the one LoadDefaultSettings reads.
                settings["PinChecked"] = pinCheckButton.Checked.ToString();
            }
        }

        public override void LoadDefaultSettings(IControlSettings settings)
        {
            base.LoadDefaultSettings(settings);

            if (pinCheckButton != null)
            {
                // If the setting is missing, GetBoolean falls back to the current checked state,
                // so the button keeps its value.
                pinCheckButton.Checked = settings.GetBoolean("PinChecked", pinCheckButton.Checked);
            }
        }

        void ISilentCleaner.CleanSilently(bool emptySettings)
        {
            // Stops tracking user edits first, so the restores below are not recorded as user
            // changes.
            foreach (var control in changedFilterControls)
            {
                control.EditValueChanged -= OnChildControlValueChanged;
            }

            // When there are no saved settings and default-on-empty is switched off, nothing is
            // restored. The tracking lists are emptied either way.
            if (!emptySettings || setDefaultValuesForControlsWhileNoSettings)
                CleanSilently(emptySettings, this);

            changedFilterControls.Clear();
            previousActiveFilterControls.Clear();
        }

        /// <summary>
        /// Filterable controls the user did not touch since initialization are restored when
        /// settings are empty or the control reports that restoring its settings failed. Filter
        /// elements are not searched for children.
        /// </summary>
        private void CleanSilently(bool emptySettings, Control parent)
        {
            foreach (Control childControl in parent.Controls)
            {
                if (childControl is IFilterElementControl)
                {
                    var ctrl = (IFilterElementControl)childControl;
                    var ctrlOption = IsControlFilterable(ctrl);
                    
                    if (ctrlOption && !previousActiveFilterControls.Contains(ctrl))
                    {
                        if (emptySettings || (childControl is IInformAboutSettingsRestoreResult && (((IInformAboutSettingsRestoreResult)childControl).RestoreSettingsFail)))
                        {
                            RestoreFilterControl(ctrl);
                        }
                    }
                }
                else
                {
                    CleanSilently(emptySettings, childControl);
                }
            }
        }

        private void DisableSettingsPersistenceFor(Control parent)
        {
            if (parent is IPersistDefaultSettings)
            {
                IPersistDefaultSettings settings = (IPersistDefaultSettings) parent;

                // Applied to the panel itself and to every descendant that implements the
                // interface, and each such object is recorded in childrenPersisters.
                settings.PersistenceMode = ControlSettingPersistenceMode.PersistSameValueAsWasRestored;
                childrenPersisters.Add(settings);
            }

            foreach (Control control in parent.Controls)
            {
                DisableSettingsPersistenceFor(control);
            }
        }

        private void PrepareSaving(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                // Only the first filter element on each branch is subscribed. Filter elements
                // nested inside another filter element are not, unlike in
                // FillFilterControlsInternal.
                if (control is IFilterElementControl)
                {   
                    IFilterElementControl filterElementControl = (IFilterElementControl) control;
                    changedFilterControls.Add(filterElementControl);
                    filterElementControl.EditValueChanged += OnChildControlValueChanged;
                }
                else
                {
                    PrepareSaving(control);
                }
            }
        }

        private void OnChildControlValueChanged(object sender,EventArgs e)
        {
            IFilterElementControl childControl = (IFilterElementControl) sender;
            // An edit counts as a user change unless the control offers the switch and has change
            // registration turned off.
            if (!(childControl is IFilterElementControlWithRegisterChangedsTurnedOffOption) ||
                !((IFilterElementControlWithRegisterChangedsTurnedOffOption) childControl).RegisterChangesTurnedOff)
            {
                previousActiveFilterControls.AddIfNotContains(childControl);
            }
        }

        #endregion

        #region IDynamicVariableSourceFactory Members

        /// <summary>
        /// Builds the default variable name. A control named uxStatus gives filtrStatus, and a name
        /// without the ux prefix is used as it is.
        /// </summary>
        public string GetDefaultName(DynamicVariableSource source)
        {
            return "filtr" + GetNameWithoutPrefix(source.Parent);
        }

        private static string GetNameWithoutPrefix(INamedValue namedValue)
        {
            // Names of length two or less, including "ux" itself, are kept whole, because the
            // Substring call needs at least one character after the prefix.
            return namedValue.Name.Length > 2 && namedValue.Name.StartsWith("ux") ? namedValue.Name.Substring(2) : namedValue.Name;
        }

        public DynamicVariableValueType GetDefaultType(DynamicVariableSource source)
        {
            // The default type is chosen from the control that the dynamic variable belongs to.
            return defaultVariableValueType.GetDefaultValue((Control)source.Parent);
        }

        public string GetDefaultFormatParameters(DynamicVariableSource source)
        {
            return string.Empty;
        }

        public IEnumerable<DynamicVariableSource> DynamicVariableSources
        {
            get
            {
                // Selects the same filter elements that FillFilterControlsInternal accepts,
                // including how containers decide, and maps each one to its stored or default
                // dynamic variable.
                return new ControlRecursiveTraverser(this)
                    .FindAll(o => o is IFilterElementControl &&
                                  (!(o.Parent != null && o.Parent is IFilterElementContainerControl) ||
                                   ((IFilterElementContainerControl)o.Parent).ChildIsFilterElementControl(o)),
                             o => o is IFilterElementContainerControl)
                    .Select(o => GetDynamicVariable(o));
            }
        }
        #endregion

        public void ForceCreation(string controlName)
        {
            // Each known name creates the matching extra control again, replacing any existing
            // one. Unknown names are ignored. "uxFilterList" expects the prompt to exist already,
            // because the drop-down is placed next to it.
            switch (controlName)
            {
                case "uxWizard":
                    InitializeButtonAddFavorites();
                    break;
                case "uxClear":
                    InitializeButtonClear();
                    break;
                case "uxPin":
                    InitializeButtonDrawingPin();
                    break;
                case "uxFunnel":
                    InitializeButtonFilter();
                    break;
                case "uxFilterPrompt":
                    InitializeFilterPrompt();
                    break;
                case "uxFilterList":
                    InitializeFilterList();
                    break;
            }
        }

    }
}
