/*
 * Connects a form's view to shared services: a session created on first use, lookups, sublists,
 * printing, analyses, CRM item panels, and dynamic variables filled into print and analysis
 * managers. The constructor probes the view once for optional capability interfaces, and
 * OnInitialize passes the presenter to View.Init, twice for a main presenter, first with
 * BeforeLoad true and then false. Printing and analysis sub-presenters raise events that private
 * handlers route to virtual hooks, which fill the manager's variable dictionary through
 * SetParameters and the sources built from registered parameter edit views. A subclass makes the
 * session public, and a separate presenter adds, removes and clears items in a view's collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Optima.Common.Logic;
using Optima.Common.Helpers;
using Optima.Common.DataAccess;
using Optima.Common.View.Lookups;
using Optima.Common.View.Wydruki;
using Optima.Common.View.Analizy;
using CDNBase;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Presenters.Wydruki;
using Optima.Common.View.Presenters.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.DynamicParametersLanguage;
using Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources;
using Optima.Common.View.Logistyka;
using Optima.Common.View.Presenters.Logistyka;
using Optima.Common.Logic.Messages;

namespace Optima.Common.View.Presenters
{
  /// <summary>
  /// Presenter współpracujący z widokiem, który ma do dyspozycji wszystkie języki Optimy
  /// </summary>
  /// <typeparam name="T">Typ widoku, z którym ten presenter komunikuje się</typeparam>
  public abstract class ComplexPresenter<T> : Presenter<T>, IInitializer, IScriptRunnerInitializer
    where T : IProceduralView, IInitialableView
  {
    #region Fields

    /// <summary>
    /// Stays null until SessionCore is first read; after that the same instance is returned for the
    /// presenter's lifetime.
    /// </summary>
    IAdoSession session;

    /// <summary>
    /// Null when the view does not implement IContextualView, in which case ContextId falls back to
    /// 1.
    /// </summary>
    private readonly IContextualView contextualView;
    /// <summary>
    /// Filled by each Init call for a parameter edit view; CreateDynamicVariablesSources later
    /// wraps every entry, so views registered after the sources are built are not picked up until
    /// ReCreateDynamicVariablesSources runs again.
    /// </summary>
    private readonly IList<IDynamicParametersEditView> dynamicParametersEditViews = new List<IDynamicParametersEditView>();
    IList<IDynamicVariablesSource> dynamicVariablesSources;
    /// <summary>
    /// True until the second View.Init pass in OnInitialize; a non-main presenter never reaches
    /// that pass, so it reports BeforeLoad as true permanently.
    /// </summary>
    bool beforLoadInitialized = true;

    /// <summary>
    /// Each capability field is the view cast with "as", so it is null when the view lacks that
    /// interface, and every use below checks for null first.
    /// </summary>
    private readonly ISupportAnalysesView analysesSupportView;
    private readonly ISupportPrintingView printingSupportView;
    private readonly ISupportCrmItemsView crmItemsSupportView;
    private readonly IChangeableSessionView changeableSessionView;
    private readonly IAfterLoadView afterLoadView;
    /// <summary>
    /// Set by ReCreateDynamicVariablesSources so that AfterLoad does not rebuild sources that
    /// SetParameters or a subclass has already created.
    /// </summary>
    bool wasCreatedDynamicVariablesSources = false;
    #endregion

    #region Constructors
    /// <summary>
    /// The casts happen once here; the AfterLoad subscription is paired with the unsubscription in
    /// OnDisposed.
    /// </summary>
    internal ComplexPresenter(T view, bool isMainPresenter)
      : base(view, isMainPresenter)
    {
      contextualView = view as IContextualView;
      analysesSupportView = view as ISupportAnalysesView;
      printingSupportView = view as ISupportPrintingView;
      crmItemsSupportView = view as ISupportCrmItemsView;
      changeableSessionView = view as IChangeableSessionView;
      afterLoadView = view as IAfterLoadView;
      if (afterLoadView != null)
        afterLoadView.AfterLoad += AfterLoadView_AfterLoad;
    }

    /// <summary>
    /// Konstruktor tworzący główny <see cref="Presenter{T}"/>
    /// </summary>
    /// <param name="view">Widok rządący presenterem</param>
    protected ComplexPresenter(T view)
      : this(view, true)
    {
    }

    #endregion

    #region Properties
    /// <summary>
    /// Identyfikator kontekstu
    /// </summary>
    protected int ContextId
    {
      // For example, a view without IContextualView yields 1, which SetParameters then publishes
      // as the KontID variable.
      get { return contextualView != null ? contextualView.ContextId : 1; }
    }
    #endregion

    /// <summary>
    /// Only the main presenter builds the dynamic variable sources at load, and only once; later
    /// rebuilds must call ReCreateDynamicVariablesSources directly.
    /// </summary>
    internal virtual void AfterLoad()
    {
      if (isMainPresenter && !wasCreatedDynamicVariablesSources)
        ReCreateDynamicVariablesSources();
    }

    ISupportCrmItemsView SupportCrmItemsView
    {
      get { return crmItemsSupportView; }
    }
    ISupportAnalysesView SupportAnalysesView
    {
      get { return analysesSupportView; }
    }
    ISupportPrintingView SupportPrintingView
    {
      get { return printingSupportView; }
    }
    IChangeableSessionView ChangeableSessionView
    {
      get { return changeableSessionView; }
    }

    /// <summary>
    /// Uaktualnia sesję w widoku
    /// </summary>
    /// <param name="sessionView">Widok sesji</param>
    void IInitializer.Init(ISessionView sessionView)
    {
      // Reading SessionCore here creates the session if it does not exist yet, so a session view
      // can trigger the first session creation.
      sessionView.Session = SessionCore;
    }

    /// <summary>
    /// Inicjalizuje widok komercyjnych pozycji CRM
    /// </summary>
    /// <param name="customerRelatedItemsView">Widok komercyjnych pozycji linii czasu CRM</param>
    void IInitializer.Init(ICustomerRelatedItemsView customerRelatedItemsView)
    {
      // The CRM panel gets a presenter only when the view implements ISupportCrmItemsView and its
      // SupportCrmItems flag is set; otherwise the panel is left without one.
      if (this.SupportCrmItemsView != null && this.SupportCrmItemsView.SupportCrmItems)
      {
        CustomerRelatedItemsPresenter presenter = new CustomerRelatedItemsPresenter(customerRelatedItemsView);
        customerRelatedItemsView.AtatchPresenter(presenter);
      }

    }
    /// <summary>
    /// Inicjalizuje widok analiz
    /// </summary>
    /// <param name="analysesView">Widok analiz</param>
    void IInitializer.Init(IAnalysesView analysesView)
    {
      if (this.SupportAnalysesView != null && this.SupportAnalysesView.SupportAnalyses)
      {
        IAnalysesPresenter presenter = new AnalysesPresenter(analysesView);
        // The three handlers route the analysis presenter's events to the virtual hooks below, so
        // subclasses override the hooks rather than subscribing themselves.
        presenter.SetAnalysesParameters += AnalysesPresenter_SetAnalysesParameters;
        presenter.BeforeInvokeAnalysis += AnalysesPresenter_BeforeInvokeAnalysis;
        presenter.AfterInvokeAnalysis += AnalysesPresenter_AfterInvokeAnalysis;
        analysesView.AtatchPresenter(presenter);
      }
    }

    /// <summary>
    /// Every resettable view passed here gets the handler, which forwards the cancelable event to
    /// OnResetLayout.
    /// </summary>
    void IInitializer.Init(ILayoutResetableView resetableView)
    {
      resetableView.LayoutResetting += ResetableView_LayoutResetting;
    }

    /// <summary>
    /// Inicjalizuje widok wydruków
    /// </summary>
    /// <param name="printingView">Widok wydruków</param>
    void IInitializer.Init(IPrintingView printingView)
    {
      // The printing presenter is attached only when the supported modes contain the Data flag; a
      // view offering other printing modes without Data gets none.
      if (this.SupportPrintingView != null && EnumHelper.ContainsFlag(this.SupportPrintingView.SupportPrinting, PrintingModes.Data))
        InitPrinting(printingView);
    }

    /// <summary>
    /// Inicjalizuje widok wydruków
    /// </summary>
    /// <param name="printingView">Widok wydruków</param>
    protected virtual void InitPrinting(IPrintingView printingView)
    {
      IPrintingPresenter presenter = new PrintingPresenter(printingView);
      presenter.SetPrintoutsParameters += PrintingPresenter_SetPrintoutsParameters;
      presenter.BeforeInvokePrintout += PrintingPresenter_BeforeInvokePrintout;
      presenter.AfterInvokePrintout += PrintingPresenter_AfterInvokePrintout;
      // Passing this presenter as the script runner initializer lets printouts that run scripts
      // receive the session as "CurrentSession" through InitializeScriptRunner.
      presenter.ScriptRunnerInitializer = this;
      printingView.AtatchPresenter(presenter);
    }
    /// <summary>
    /// Inicjalizuje widok edycji parametrów dynamicznych
    /// </summary>
    void IInitializer.Init(IDynamicParametersEditView dynamicParametersEditView)
    {
      // Only records the view; it takes part in variables once the sources are created, at
      // AfterLoad or on the first SetParameters call.
      dynamicParametersEditViews.Add(dynamicParametersEditView);
    }

    /// <summary>
    /// Inicjalizuje widok lookupu z autoinicjalizowanym dostawcą danych
    /// </summary>
    /// <param name="providerLookupView">Widok lookupu</param>
    void IInitializer.Init(IAutoInitializedProviderLookupView providerLookupView)
    {
      // DataContext comes from the base presenter, so the lookup shares the presenter's data
      // access.
      providerLookupView.InitializeDataProvider(DataContext);
    }

    /// <summary>
    /// Inicjalizuje widok lookupu z autoinicjalizowanym dostawcą danych
    /// </summary>
    /// <param name="podmiotEmailDropDownView">Widok lookupu</param>
    void IInitializer.Init(IPodmiotEmailDropDownView podmiotEmailDropDownView)
    {
      podmiotEmailDropDownView.InitializeDropDown(DataContext);
    }

    /// <summary>
    /// Określa, czy właśnie ładowane są dane dla widoku do przycisków przed załadowaniem
    /// </summary>
    bool IInitializer.BeforeLoad { get { return beforLoadInitialized; } }

    /// <summary>
    /// Tworzy nową sesję, jeśli taka jeszcze nie istnieje
    /// </summary>
    protected internal virtual IAdoSession SessionCore
    {
      get
      {
        // Creation goes through the main-thread invoker, and the result is stored in the field, so
        // only the first read creates a session.
        if (session == null)
          Context.MainThreadInvoker.Invoke(new Action(() =>
            session = Context.OptimaAccess.CreateSession()));
        return session;
      }
    }

    #region Methods
    /// <summary>
    /// Wywołuje się, gdy <see cref="PresenterBase"/> jest inicjalizowany
    /// </summary>
    protected override void OnInitialize()
    {
      // For a main presenter the view is initialized once before base initialization with
      // BeforeLoad true, then again afterwards with BeforeLoad false; non-main presenters skip
      // both passes.
      if (isMainPresenter)
        View.Init(this);
      base.OnInitialize();
      if (isMainPresenter)
      {
        beforLoadInitialized = false;
        View.Init(this);
      }
    }
    /// <summary>
    /// Helpers for subclasses that bind a lookup to a data provider or to a fixed option list.
    /// </summary>
    protected void InitLookup(IProviderLookupView lookupView, IListDataProvider dataProvider)
    {
      lookupView.DataProvider = dataProvider;
    }
    protected void InitLookup(IMultiOptionLookupView lookupView, LookupOption[] options)
    {
      lookupView.LookupOptions = options;
    }

    /// <summary>
    /// Each InitSublist overload builds a ComSublistPresenter, attaches it to the view and returns
    /// it; the overloads that take a collection assign it only after attaching.
    /// </summary>
    protected IComListPresenter InitSublist(IComSublistView sublistView, string keyField, GetItemKeyDelegate itemKeyDelegate)
    {
      var presenter = new ComSublistPresenter(sublistView, keyField, itemKeyDelegate);
      sublistView.AttachPresenter(presenter);
      return presenter;
    }

    protected IComListPresenter InitSublist(IComSublistView sublistView, string keyField, GetItemKeyDelegate itemKeyDelegate, bool customClone)
    {
      IComListPresenter presenter = new ComSublistPresenter(sublistView, keyField, itemKeyDelegate);
      // CustomClone and, in later overloads, FilterExpression are set before attaching so the
      // presenter carries them when the view receives it.
      presenter.CustomClone = customClone;
      sublistView.AttachPresenter(presenter);
      return presenter;
    }

    protected IComListPresenter InitSublist(IComSublistView sublistView, string keyField, GetItemKeyDelegate itemKeyDelegate, ICollection collection)
    {
      var presenter = new ComSublistPresenter(sublistView, keyField, itemKeyDelegate);
      sublistView.AttachPresenter(presenter);
      sublistView.Collection = collection;
      return presenter;
    }

    protected IComListPresenter InitSublist(IComSublistView sublistView, GetDataSourceDelegate dataSourceDelegate, ICollection collection)
    {
      var presenter = new ComSublistPresenter(sublistView, dataSourceDelegate);
      sublistView.AttachPresenter(presenter);
      sublistView.Collection = collection;
      return presenter;
    }

    protected IComListPresenter InitSublist(IComSublistView sublistView, string keyField, GetItemKeyDelegate itemKeyDelegate, GetDataSourceDelegate dataSourceDelegate, ICollection collection)
    {
      var presenter = new ComSublistPresenter(sublistView, keyField, itemKeyDelegate, dataSourceDelegate, null);
      sublistView.AttachPresenter(presenter);
      sublistView.Collection = collection;
      return presenter;
    }

    protected IComListPresenter InitSublist(IComSublistView sublistView, string keyField, GetItemKeyDelegate itemKeyDelegate, GetDataSourceDelegate dataSourceDelegate, ICollection collection, string filterExpression)
    {
      IComListPresenter presenter = new ComSublistPresenter(sublistView, keyField, itemKeyDelegate, dataSourceDelegate, null);
      presenter.FilterExpression = filterExpression;
      sublistView.AttachPresenter(presenter);
      sublistView.Collection = collection;
      return presenter;
    }

    protected IComListPresenter InitSublist(IComSublistView sublistView, GetDataSourceDelegate dataSourceDelegate, ICollection collection, string filterExpression)
    {
      IComListPresenter presenter = new ComSublistPresenter(sublistView, dataSourceDelegate);
      presenter.FilterExpression = filterExpression;
      sublistView.AttachPresenter(presenter);
      sublistView.Collection = collection;
      return presenter;
    }

    /// <summary>
    /// The mover sublist receives no presenter here, only its collection and the shared session,
    /// which is created at this point if needed.
    /// </summary>
    protected void InitMoverSublist(IComSublistMoverView moverSublistView, ICollection collection)
    {
      moverSublistView.Collection = collection;
      moverSublistView.Session = this.SessionCore;
    }

    /// <summary>
    /// Obsługa zdarzenia definiującego parametry analizy
    /// </summary>
    /// <param name="args">Parametry zdarzenia</param>
    protected virtual void SetAnalysesParameters(SetAnalysesParametersEventArgs args)
    {
      // Analyses get only the procedure and context variables plus the source values, none of the
      // printout date and text variables.
      SetParameters(args.Manager);
    }

    /// <summary>
    /// Obsługa zdarzenia wywołującego się przed wykonaniem analizy
    /// </summary>
    /// <param name="args">Parametry zdarzenia</param>
    protected virtual void OnBeforeAnalisisExcecution(AnalysisEventArgs args)
    {
      // Parameters are applied again just before execution, so values changed since
      // SetAnalysesParameters reach the manager.
      SetParameters(args.Manager);
    }

    /// <summary>
    /// Obsługa zdarzenia wywołującego się po wykonaniu analizy
    /// </summary>
    /// <param name="args">Parametry zdarzenia</param>
    protected virtual void OnAfterAnalisisExcecution(AnalysisEventArgs args)
    {
    }

    protected virtual void SaveDataBeforeAnalysis(System.ComponentModel.CancelEventArgs args)
    {
    }
    /// <summary>
    /// Obsługa zdarzenia definiującego parametry wydruku
    /// </summary>
    /// <param name="args">Parametry zdarzenia</param>
    protected virtual void SetPrintoutsParameters(SetPrintoutsParametersEventArgs args)
    {
      // Because AddDynamicVariable overwrites existing entries, each run resets these client
      // variables; for example, an existing CDN_Data1 holding a date goes back to
      // DateTime.MinValue and CDN_Tekst1 back to an empty string.
      AddDynamicVariable(args.Manager, "CDN_Data1", DateTime.MinValue, DynamicVariableValueType.DateTimeValue, DynamicVariableValueRange.Client);
      AddDynamicVariable(args.Manager, "CDN_Data2", DateTime.MinValue, DynamicVariableValueType.DateTimeValue, DynamicVariableValueRange.Client);
      AddDynamicVariable(args.Manager, "CDN_Data3", DateTime.MinValue, DynamicVariableValueType.DateTimeValue, DynamicVariableValueRange.Client);
      AddDynamicVariable(args.Manager, "CDN_Seria1", String.Empty, DynamicVariableValueType.StringValue, DynamicVariableValueRange.Client); AddDynamicVariable(args.Manager, "CDN_Seria2", String.Empty, DynamicVariableValueType.StringValue, DynamicVariableValueRange.Client);
      AddDynamicVariable(args.Manager, "CDN_Seria3", String.Empty, DynamicVariableValueType.StringValue, DynamicVariableValueRange.Client);
      AddDynamicVariable(args.Manager, "CDN_Tekst1", String.Empty, DynamicVariableValueType.StringValue, DynamicVariableValueRange.Client);
      AddDynamicVariable(args.Manager, "CDN_Tekst2", String.Empty, DynamicVariableValueType.StringValue, DynamicVariableValueRange.Client);
      AddDynamicVariable(args.Manager, "CDN_Tekst3", String.Empty, DynamicVariableValueType.StringValue, DynamicVariableValueRange.Client);
      // The two global date variables take the current values of the shared global variables
      // rather than fixed defaults.
      AddDynamicVariable(args.Manager, "CDN_DataNaWydruku", Context.OptimaAccess.GlobalVariables.DataNaWydrukach, DynamicVariableValueType.DateTimeValue, DynamicVariableValueRange.Global);
      AddDynamicVariable(args.Manager, "CDN_DataBiezaca", Context.OptimaAccess.GlobalVariables.Today, DynamicVariableValueType.DateTimeValue, DynamicVariableValueRange.Global);
      // Runs last so the procedure, context and source values are applied after the defaults above
      // and may overwrite them.
      SetParameters(args.Manager);
    }

    /// <summary>
    /// Obsługa zdarzenia wywołującego się przed wykonaniem wydruku
    /// </summary>
    /// <param name="args">Parametry zdarzenia</param>
    protected virtual void OnBeforePrintoutExcecution(PrintoutEventArgs args)
    {
      // Parameters are set again right before the printout runs, as in the analysis path.
      RodzajWydruku printoutType = args.PrintoutType;
      SetParameters(args.Manager);
    }
    /// <summary>
    /// Obsługa zdarzenia wywoływanego po wykonaniu wydruku
    /// </summary>
    /// <param name="args">Parametry zdarzenia</param>
    protected virtual void OnAfterPrintoutExcecution(PrintoutEventArgs args)
    {
      // Data is reloaded only when the printout may have changed the edited object and no
      // automatic follow-up action is set.
      if (args.EditedObjectCouldChange && args.autoAkcja == WydrukAutoAkcja.Brak)
        ReloadDataAfterPrintout(args.Printout);
    }
    /// <summary>
    /// Odświeża dane po WYDRUKU, gdy wydruk ma opcję odświeżania danych
    /// </summary>
    protected virtual void ReloadDataAfterPrintout(Wydruk printout) 
    {
      // Reloads through the printing-capable view, then marks a session-changeable view dirty;
      // either step is skipped when the view lacks that interface.
      if (SupportPrintingView != null)
        SupportPrintingView.ReloadData();
      if (ChangeableSessionView != null)
        ChangeableSessionView.MakeDirty();
    }

    protected virtual void SaveDataBeforePrintout(System.ComponentModel.CancelEventArgs args)
    {
    }

    void IScriptRunnerInitializer.InitializeScriptRunner(IScriptRunner scriptRunner)
    {
      InitializeScriptRunner(scriptRunner);
    }

    void IScriptRunnerInitializer.FinalizeScriptRunner(IScriptRunner scriptRunner)
    {
      FinalizeScriptRunner(scriptRunner);
    }

    protected virtual void InitializeScriptRunner(IScriptRunner scriptRunner)
    {
      // The session's finalization is suppressed while a script runner holds it and re-registered
      // in FinalizeScriptRunner, so the two calls are expected in pairs.
      GC.SuppressFinalize(SessionCore);
      scriptRunner.AddObject("CurrentSession", SessionCore);
    }

    protected virtual void FinalizeScriptRunner(IScriptRunner scriptRunner)
    {
      GC.ReRegisterForFinalize(SessionCore);
    }

    #endregion

    #region FromXmlTransformation
    /// <summary>
    /// With the default argument the previous sources are disposed before being replaced; passing
    /// false replaces the list without disposing the old sources.
    /// </summary>
    protected void ReCreateDynamicVariablesSources(bool _withClear = true)
    {
      wasCreatedDynamicVariablesSources = true;
      if (_withClear)
        ClearDynamicVariablesSources();
      dynamicVariablesSources = CreateDynamicVariablesSources();
    }

    void ClearDynamicVariablesSources()
    {
      if (dynamicVariablesSources != null)
        dynamicVariablesSources.ForEach(s => s.Dispose());
    }
    /// <summary>
    /// Create dynamic variables sources
    /// </summary>
    protected virtual IList<IDynamicVariablesSource> CreateDynamicVariablesSources()
    {
      var result = new List<IDynamicVariablesSource>();
      // One source per registered edit view, in registration order, so when two views set the same
      // variable the later one is applied last.
      result.AddRange(this.dynamicParametersEditViews.Select(dpv => (IDynamicVariablesSource)new IDynamicParametersEditViewDynamicVariablesSource(dpv)));
      return result;
    }
    /// <summary>
    /// Dodaje zmienną w sekcji zmiennych dynamicznych
    /// </summary>
    /// <param name="manager">Manager zawierający zmienne dynamiczne</param>
    /// <param name="dynVarName">Nazwa zmiennej</param>
    /// <param name="dynVarValue">Wartość zmiennej</param>
    /// <param name="dynVarType">Typ zmiennej</param>
    /// <param name="dynVarRange">Zasięg zmiennej</param>
    protected void AddDynamicVariable(IManager manager, [Localizable(false)]string dynVarName, object dynVarValue, DynamicVariableValueType dynVarType, DynamicVariableValueRange dynVarRange)
    {
      // Keys are stored upper-cased, so lookups ignore case; for example "ProcID" is stored under
      // "PROCID", while the new variable keeps the name as given.
      IDictionary<string, DynamicVariable> dynamicVariables = manager.ZmienneDynamiczne;
      if (!dynamicVariables.TryGetValue(dynVarName.ToUpper(), out DynamicVariable dynamicVariable))
        dynamicVariables.Add(dynVarName.ToUpper(), new DynamicVariable(dynVarName, dynVarValue, dynVarType, dynVarRange));
      else
      {
        // An existing variable keeps its original type and range; only its value changes, and its
        // DateTimeValue is refreshed for date values, with Convert.ToDateTime turning null into
        // DateTime.MinValue.
        dynamicVariable.Value = dynVarValue;
        if (dynVarType == DynamicVariableValueType.DateTimeValue)
          dynamicVariable.DateTimeValue = Convert.ToDateTime(dynVarValue);
      }
    }

    /// <summary>
    /// Ustawia parametry dla dynamicznych zmiennych w menagerze 
    /// </summary>
    protected virtual void SetParameters(IManager manager)
    {
      // Procedure and context ids are written first, so the sources applied below can override
      // them.
      AddDynamicVariable(manager, "ProcID", (int)this.ProcedureId, DynamicVariableValueType.IntValue, DynamicVariableValueRange.SqlUser); // parametr procedury
      AddDynamicVariable(manager, "KontID", this.ContextId, DynamicVariableValueType.IntValue, DynamicVariableValueRange.SqlUser); // kontekst
      // Builds the sources lazily when SetParameters runs before AfterLoad has done so, for
      // example on a non-main presenter.
      if (dynamicVariablesSources == null)
        ReCreateDynamicVariablesSources();
      dynamicVariablesSources.ForEach(s => s.Apply(manager.ZmienneDynamiczne));
    }

    #endregion

    /// <summary>
    /// Disposes the dynamic variable sources and detaches from the view's AfterLoad event so a
    /// disposed presenter is not called back.
    /// </summary>
    protected override void OnDisposed()
    {
      base.OnDisposed();
      ClearDynamicVariablesSources();
      if (afterLoadView != null)
        afterLoadView.AfterLoad -= AfterLoadView_AfterLoad;
    }

    /// <summary>
    /// Wyświetlanie jedynie informacji
    /// </summary>
    /// <param name="message">Informacja do wyświetlenia</param>
    public void ShowMessage(string message)
    {
      // Any answer the user gives is discarded; this overload only informs.
      Context.MessageShower.ShowMessage(OptimaMessageId.GenericForm_GenericMessage, message);
    }

    /// <summary>
    /// Wyświetlanie komunikatu Yes/No
    /// </summary>
    /// <param name="optimaMessageId">Id komunikatu</param>
    /// <param name="message">Wiadomość</param>
    /// <returns>Wynik logiczny</returns>
    public bool ShowMessage(OptimaMessageId optimaMessageId, string message = "")
    {
      var result = Context.MessageShower.ShowMessage(optimaMessageId, message);
      // Yes and OK both count as agreement; every other result, such as No or Cancel, gives false.
      return (result == ViewResult.Yes || result == ViewResult.OK);
    }

    #region EventHandlers

    private void AfterLoadView_AfterLoad(object sender, EventArgs e)
    {
      AfterLoad();
    }

    private void AnalysesPresenter_SetAnalysesParameters(object sender, SetAnalysesParametersEventArgs e)
    {
      // The save hook receives the same cancelable arguments; if it sets Cancel, parameters are
      // not filled.
      if (e.ShouldSaveBeforeAnalysis)
        SaveDataBeforeAnalysis(e);
      if (!e.Cancel) 
        SetAnalysesParameters(e);
    }
    
    private void AnalysesPresenter_BeforeInvokeAnalysis(object sender, AnalysisEventArgs e)
    {
      OnBeforeAnalisisExcecution(e);
    }

    private void AnalysesPresenter_AfterInvokeAnalysis(object sender, AnalysisEventArgs e)
    {
      OnAfterAnalisisExcecution(e);
    }
    private void ResetableView_LayoutResetting(object sender, System.ComponentModel.CancelEventArgs e)
    {
      OnResetLayout(e);
    }

    private void OnResetLayout(System.ComponentModel.CancelEventArgs a)
    {
      
    }

    private void PrintingPresenter_SetPrintoutsParameters(object sender, SetPrintoutsParametersEventArgs e)
    {
      // Same order as for analyses: optional save first, and the parameters only when the save did
      // not cancel.
      if (e.ShouldSaveBeforePrintout)
        SaveDataBeforePrintout(e);
      if (!e.Cancel)
        SetPrintoutsParameters(e);
    }
    
    private void PrintingPresenter_BeforeInvokePrintout(object sender, PrintoutEventArgs e)
    {
      OnBeforePrintoutExcecution(e);
    }

    private void PrintingPresenter_AfterInvokePrintout(object sender, PrintoutEventArgs e)
    {
      OnAfterPrintoutExcecution(e);
    }
    #endregion

  }

  /// <summary>
  /// Identical to ComplexPresenter except that it makes the lazily created session publicly
  /// readable.
  /// </summary>
  public abstract class ComplexPresenterWithPublicSession<T> : ComplexPresenter<T>, IInitializer, IScriptRunnerInitializer
    where T : IProceduralView, IInitialableView
  {
    #region Constructors

    internal ComplexPresenterWithPublicSession(T view, bool isMainPresenter)
      : base(view, isMainPresenter)
    {

    }

    /// <summary>
    /// Konstruktor tworzący główny <see cref="Presenter{T}"/>
    /// </summary>
    /// <param name="view">Widok rządący presenterem</param>
    protected ComplexPresenterWithPublicSession(T view)
      : this(view, true)
    {

    }
    #endregion
    /// <summary>
    /// Sesja na żądanie
    /// </summary>
    public IAdoSession Session
    {
      get { return SessionCore; }
    }
  }

  /// <summary>
  /// Prezenter przenoszący listę obiektów
  /// </summary>
  public class ComSubListMoverPresenter : Presenter<IComSublistMoverView>
  {
    /// <summary>
    /// Konstruktor prezentera
    /// </summary>
    /// <param name="view">widok</param>
    public ComSubListMoverPresenter(IComSublistMoverView view)
      : base(view)
    {
    }

    /// <summary>
    /// Czyszczenie arg.Action = Clear
    /// </summary>
    /// <param name="args">Parametry transformacji</param>
    public void Clear(SublistMoverEventArgs args)
    {
      // The collection is copied to an array first because OnRemoveCore deletes items while the
      // loop runs; Cancel is reset per item so one item's veto does not carry over.
      foreach (var item in Collection.OfType<object>().ToArray())
      {
        args.Item = item;
        args.Cancel = false;
        OnRemoveCore(args);
      }
      // A single reload after the loop replaces the per-item reloads, which OnRemoveCore skips
      // when the action is Clear.
      View.ReloadDataSource();
    }
    /// <summary>
    /// Przenosi obiekty arg.Action = Remove
    /// </summary>
    /// <param name="args">Parametry transformacji</param>
    public void Remove(SublistMoverEventArgs args)
    {
      OnRemoveCore(args);
    }

    /// <summary>
    /// Dodaje obiekty arg.Action = Add
    /// </summary>
    /// <param name="args">Parametry transformacji</param>
    public void Add(SublistMoverEventArgs args)
    {
      // The view is marked dirty and notified before the item is added; if the view handled the
      // add itself, the collection is left untouched.
      View.MakeDirty();
      View.OnAdd(args);
      if (!args.Hanlded)
        Collection.AddNew(args.Item);
      if (!args.Cancel)
      {
        View.ReloadDataSource();
        // Selects the last position; for example, with three items before the add the new item
        // sits at index 3.
        View.SetAddedItemByIndex(Collection.Count - 1);
      }
    }

    private void OnRemoveCore(SublistMoverEventArgs a)
    {
      View.MakeDirty();
      // The view may handle the removal itself by setting Hanlded, in which case the item is not
      // deleted from the collection here.
      View.OnRemove(a);
      if (!a.Hanlded)
        Collection.Delete(a.Item);
      if (a.Action != SublistMoverAction.Clear && !a.Cancel)
        View.ReloadDataSource(true, false);
    }
    /// <summary>
    /// Kolekcja, która ulegnie wymianie
    /// </summary>
    protected ICollection Collection
    {
      // The collection lives on the view, so this presenter always works on whatever collection
      // the view currently holds.
      get { return View.Collection; }
    }
  }

}
