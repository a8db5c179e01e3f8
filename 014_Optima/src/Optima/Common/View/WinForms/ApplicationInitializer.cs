/*
 * Runs the startup sequence of a WinForms application whose main form T is also an IRootView.
 * Initialize checks a gate, then opens the OptimaContext singleton and a ViewContext, each in its
 * own using scope. Inside them, InitViewLevel configures file logging and DevExpress, creates the
 * main view and builds the view and call registries from the module view inits. It then creates
 * the ViewManager and completes the context wiring before Application.Run blocks until the main
 * form closes. The fields optimaContext, viewContext and mainView are filled step by step, so each
 * helper needs the earlier ones to have run. Subclasses adjust the sequence through virtual hooks.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.Logic.Filters;
using Optima.Common.Logic.Filters.Parser;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.Logic.Services;
using Optima.Common.View.Log;
using Optima.Common.View.WinForms.Alerts;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Filters.Parser;
using Optima.Common.View.WinForms.Log;
using Optima.Common.View.WinForms.LookAndFeel;
using Optima.Common.View.WinForms.Localizers;
using Optima.Common.View.WinForms.Messages;
using Optima.Common.View.WinForms.Settings.Additional;
using Optima.Common.View.WinForms.Settings.View;
using log4net;

using AdditionalSettingsRepositoryFake = Optima.Common.View.WinForms.ViewResources.AdditionalSettingsRepositoryFake;
using MessageShower = Priteno.Common.View.WinForms.Messages.MessageShower;
using RootViewFinalizeObserver = Priteno.Common.View.WinForms.RootViewFinalizeObserver;
namespace Optima.Common.View.WinForms
{
	[SuppressMessage("Microsoft.Maintainability", 
		"CA1506:AvoidExcessiveClassCoupling", 
		Justification = "Uakceptowane - jest to klasa inicjalizująca.")]
	public abstract class ApplicationInitializer<T> where T : Form, IRootView
	{
		protected ApplicationInitializer()
		{
			finalizeObserver = new RootViewFinalizeObserver();
			viewContext = null;
			// This reads a virtual property from the base constructor. An override runs before the
			// derived constructor body, so it must not depend on fields set there. The array is
			// captured once and reused by every registration loop.
			viewInits = ViewInits;
		}

		/// <summary>
		/// Inicjalizuje i uruchamia aplikację.
		/// </summary>
		public virtual void Initialize(string[] args)
		{
			// When this returns false, no context is created and no message loop runs.
			if (!BeforeRunMainView(args))
			{
				return;
			}
			// The context is disposed when Application.Run returns, after the nested ViewContext
			// has already been disposed.
			using (optimaContext = OptimaContext.Instance)
			{
				loginService = new LoginService(true);
				InitWinForms();
				OnBeforeCreatingViewContext();
				using(viewContext = new ViewContext())
				{
					OnAfterCreatingViewContext();
					InitViewLevel();
					// Blocks on the message loop until mainView closes.
					Application.Run(mainView);
				}
			}
		}
		
		protected virtual bool BeforeRunMainView(string[] args)
		{
			return true;
		}

		/// <summary>
		/// Widoki używane na danej konfiguracji.
		/// </summary>
		protected virtual IModuleViewInit[] ViewInits
		{
			get { return new IModuleViewInit[] { }; }
		}

		/// <summary>
		/// Repozytorium konfiguracji okien.
		/// </summary>
		protected virtual IViewSettingsRepository ViewSettingsRepository
		{
			get { return new ViewSettingsRepositoryFake(); }
		}

		/// <summary>
		/// Repozytorium ustawień dodatkowych.
		/// </summary>
		protected virtual IAdditionalSettingsRepository AdditionalSettingsRepository
		{
			get { return new AdditionalSettingsRepositoryFake(); }
		}

        /// <summary>
        /// Rejestruje dodatkowe widoki.
        /// </summary>
        protected virtual void RegisterAdditionalViews(ViewTypeRegistry registry)
        {

        }

		/// <summary>
		/// Marks the file name as text that must not be translated.
		/// </summary>
		[Localizable(false)]
		protected virtual string Log4netConfigFileName
		{ 
			get { return "log4net.config"; }
		}

        protected virtual string ActiveSkinName
        {
            get { return SkinDefaults.DefaultSkin; }
        }

		/// <summary>
		/// Undoes the process-wide setup done in InitDevExpress. It is subscribed to the main
		/// view's finalization and also handed to LoggingHelper as a callback.
		/// </summary>
		protected virtual void FinalizeOptima()
		{
			KeysCustomConverter.Uninstall();

			// The enhancer is assigned only in InitDevExpress, so it is still null if finalization
			// happens before that step.
			if (toolTipEnhancer != null)
			{
				toolTipEnhancer.Dispose();
			}

            // To powinno być na końcu:
            log4net.LogManager.Shutdown();
		}

		protected virtual bool OptimaCiv()
		{
			return false;
		}

        protected virtual void OnBeforeCreatingViewContext()
        {
            
        }

        protected virtual void OnAfterCreatingViewContext()
        {

        }

		protected void InitWinForms()
		{
			// The thread culture is set before any visual styles or skins are enabled.
			InitThreadCulture();

            Application.EnableVisualStyles();
			try
			{
				// WinForms throws InvalidOperationException from this call once any window has
				// been created in the process.
				Application.SetCompatibleTextRenderingDefault(false);
			}
			catch (InvalidOperationException)
			{
				// błąd już był na etapie Application.EnableVisualStyles()
				// nie przejmujemy się
			}
		    
            SkinManager.EnableFormSkins();
		    SkinManager.EnableMdiFormSkins();
		}
		
		protected ViewTypeRegistry CreateViewTypeRegistry()
		{
			// The order matters: the registry is complete (EndInit) before the context receives it
			// as ProcedureViewConverter.
			ViewTypeRegistry viewTypeRegistry = RegisterViews();
			RegisterCallLookups();
			InitOptimaContextWithoutViewManager(viewTypeRegistry);
			SetLog4NetOptimaParameters();
			return viewTypeRegistry;
		}

		/// <summary>
		/// Needs viewContext.ViewManager and mainView to exist, which is why InitViewLevel calls
		/// this last.
		/// </summary>
		protected void InitOptimaContextWithViewManager()
		{
			optimaContext.MessageShower = new MessageShower(viewContext.ViewManager);
			optimaContext.LogManager = new Optima.Common.View.Log.LogManager(viewContext.ViewManager, optimaContext);
			optimaContext.MainThreadInvoker = new ControlThreadInvoker(mainView);
		}

		protected virtual void InitView()
		{
			// Basic is kept when the setting is missing, is not an integer, or reading it throws.
			FileLogLevel loggingLevel = FileLogLevel.Basic;
			bool parsingResult = false;
			Exception loggingParsingException = null;
			// An exception here, including one from creating the COM object, is only stored. It is
			// logged as a warning after LoggingHelper has been constructed.
			try
			{
				CDNKONFIGLib.SimpleKonfig simpleKonfig = new CDNKONFIGLib.SimpleKonfig();
				int intLoggingLevel;
				parsingResult = int.TryParse(simpleKonfig.get_Value("LogowaniePoziomPlik"), out intLoggingLevel);

				if (parsingResult)
				{
                    // 0 gives None, 1 gives Basic and 2 gives Debug. Any other integer, such as 5 or
                    // -1, falls back to Basic.
                    switch (intLoggingLevel)
					{
                        case 0:
                            loggingLevel = FileLogLevel.None;
                            break;
                        case 1:
                            loggingLevel = FileLogLevel.Basic;
                            break;
                        case 2:
                            loggingLevel = FileLogLevel.Debug;
                            break;
                        default:
                            loggingLevel = FileLogLevel.Basic;
                            break;
					}
				}
			}
			catch (Exception exc)
			{
				loggingParsingException = exc;
			}

			// The helper is created only for its effect and is not kept. It receives the config
			// file name, the chosen level and FinalizeOptima.
			new LoggingHelper(Log4netConfigFileName, loggingLevel, () => FinalizeOptima());

			if (loggingParsingException != null)
			{
				logger.Warn(loggingParsingException);
			}

			InitDevExpress();
		}

		protected void InitDevExpress()
		{
			// Uses reflection to replace the private static defaultLookAndFeel field of
			// UserLookAndFeel. This depends on DevExpress keeping that internal field name.
			ReflectionHelper.SetStaticField(typeof(UserLookAndFeel), "defaultLookAndFeel", new OpUserLookAndFeelDefault());

			BonusSkins.Register();
			// The FlattenedSkins assembly is registered unless a subclass overrides OptimaCiv to
			// return true.
			if (!OptimaCiv())
				SkinManager.Default.RegisterAssembly(typeof(FlattenedSkins).Assembly);
			
			BackgroundPaintHelper.DefaultDisabledColor = System.Drawing.Color.Transparent;

			new DevExpressInitializer().Initialize();
			
			// Kept in a field so that FinalizeOptima can dispose it.
			toolTipEnhancer = new ToolTipEnhancer();

			WindowsFormsSettings.PreferredDateTimeCulture = DateTimeCulture.CurrentCulture;
			DevExpress.XtraGrid.Localization.GridLocalizer.Active = new OpGridLocalizer();
			DevExpress.XtraTreeList.Localization.TreeListLocalizer.Active = new OpTreeListResLocalizer();

            // Paired with KeysCustomConverter.Uninstall in FinalizeOptima.
            KeysCustomConverter.Install();

		    DevExpress.XtraBars.MessageFilter.BarManagerHook.FilterMouseEvents();
		}

		protected void InitTls()
		{
			try
			{
				// ORs TLS 1.1 and 1.2 into the protocols already set, so none of the existing ones
				// are dropped.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | ServicePointManager.SecurityProtocol;
			}
			catch (NotSupportedException exc)
			{
				// If the runtime rejects these values, startup continues with only a warning in
				// the log.
				logger.Warn("Nie udało się włączyć protokołu TLS 1.1 i 1.2. " + exc.Message + Environment.NewLine + exc.StackTrace);
			}
		}

		protected virtual void InitOptimaContextWithoutViewManager(ViewTypeRegistry viewTypeRegistry)
		{
			optimaContext.FilterParserFactory = new FilterParserFactory();
			optimaContext.FilterRepositoryFactory = new FilterRepositoryFactory();
			optimaContext.ApplicationInfo = new ApplicationInfo();
			optimaContext.ProcedureViewConverter = viewTypeRegistry;
			// Sets a static, so every list data provider in the process shares this context.
			ListDataProviderBase.Context = optimaContext;
		}

		protected ViewTypeRegistry RegisterViews()
		{
			ViewTypeRegistry viewTypeRegistry = new ViewTypeRegistry();
			// Registrations from every module happen between BeginInit and EndInit. They run in
			// array order, followed by the subclass's additional views.
			viewTypeRegistry.BeginInit();
			
			foreach (IModuleViewInit viewInit in viewInits)
			{
				viewInit.RegisterViews(viewTypeRegistry);
			}
            RegisterAdditionalViews(viewTypeRegistry);
			
			viewTypeRegistry.EndInit();
			return viewTypeRegistry;
		}

		protected void RegisterCallLookups()
		{
			// Each module registers its call members into the process-wide CallRegistry singleton.
			CallRegistry callRegistry = CallRegistry.Instance;
			foreach (IModuleViewInit viewInit in viewInits)
			{
				viewInit.RegisterCallMembers(callRegistry);
			}
		}

		protected void RegisterBackgroundJobs()
		{
			BackgroundJobRegistry jobRegistry = BackgroundJobRegistry.Instance;
			foreach (IModuleViewInit viewInit in viewInits)
			{
				viewInit.RegisterBackgroundJobs(jobRegistry);
			}
		}

		protected void CreateViewManager(ViewTypeRegistry viewTypeRegistry)
		{
			// ViewSettingsRepository and AdditionalSettingsRepository are each read once here.
			// Their default getters create a new fake object on every read.
			viewContext.ViewManager = new ViewManager(viewContext,
			                                          mainView, 
			                                          viewTypeRegistry, 
			                                          ViewSettingsRepository,
                                                      AdditionalSettingsRepository,
			                                          optimaContext);
			// The view-settings export (ViewSettingsStorage.ExportViewSettings: the log zipper's UstawieniaWidoku.xml):
			// the manager's repository and the view context's global settings of the logged-in operator.
			Settings.ViewStorage.ViewSettingsStorage.ExportViewSettingsFunc = (path, saveLocallyOnAsp) =>
			{
				// viewContext.ViewManager is read when an export runs, not when the delegate is
				// assigned. A null optimaContext passes a null operator id.
				new Settings.ViewStorage.ViewSettingsStorage().Save(path, optimaContext?.GetLoggedOperatorId(), viewContext.ViewManager.ViewSettingsRepository, viewContext.GlobalSettings);
				return true;
			};
		}

		protected void CreateAlertManager()
		{
			// Needs mainView and optimaContext to be assigned first.
			viewContext.AlertManager = new AlertManager(mainView, optimaContext);
		}

		protected virtual void SetLog4NetOptimaParameters()
		{
			// These are log4net global properties, readable in layouts as %property{processId} and
			// %property{userId}. userId starts as an empty string.
			GlobalContext.Properties["processId"] = System.Diagnostics.Process.GetCurrentProcess().Id;
			GlobalContext.Properties["userId"] = string.Empty;
		}

		protected virtual void InitThreadCulture()
		{
			ViewContext.InitThreadCulture();
		}

		private void InitViewLevel()
		{
			// Logging is configured first, so the later steps here, including InitTls, write
			// through the configured logger.
			InitView();
			
			viewContext.ActiveSkinName = ActiveSkinName;

			// The abstract getter is read once, and its result is kept in mainView for the rest of
			// the run.
			mainView = CreateMainView;
			// FinalizeOptima runs when the observer reports that the main view is finalized.
			finalizeObserver.Subscribe(mainView, FinalizeOptima);

			ViewTypeRegistry viewTypeRegistry = CreateViewTypeRegistry();
			RegisterBackgroundJobs();
			
			InitTls();
			
			// The registries are populated before the main view initializes. The ViewManager is
			// created only afterward, because it needs the view and the registry.
			mainView.Initialize();

			CreateViewManager(viewTypeRegistry);

			InitOptimaContextWithViewManager();
		}

		protected readonly IModuleViewInit[] viewInits;
		protected ViewContext viewContext;
		protected OptimaContext optimaContext;
		/// <summary>
		/// Each closed generic type T gets its own static logger, named after
		/// ApplicationInitializer&lt;T&gt;.
		/// </summary>
		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ApplicationInitializer<T>));
		private ToolTipEnhancer toolTipEnhancer;
		private RootViewFinalizeObserver finalizeObserver;

		/// <summary>
		/// Stays null until InitViewLevel assigns it.
		/// </summary>
		protected T mainView;
		protected abstract T CreateMainView { get; }
		protected LoginService loginService;
	}
}
