/*
 * Holds the single process-wide context through which the program's logic reaches the signed-in
 * session: the data access object, login and configuration data, the license manager, and a set of
 * domain services and caches created on first use. A static constructor builds the one instance
 * and records the id of the thread that first touched the type. Hosts assign the session pieces
 * through property setters such as OptimaAccess, Data and LoginData, and services then read them
 * back through this context. ClearCacheOnLogout, Logout, ClearAlfterCancelDomainLogin and Dispose
 * tear that state down, and each of them closes a bank web-service session that was marked as
 * open. Replacing the data access object is announced through OptimaAccessChanged, and date
 * changes become main-thread updates of the working dates.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web.Services.Protocols;
using Optima.Common.Adobe;
using Optima.Common.DataAccess;
using Optima.Common.Date;
using Optima.Common.FileService;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.Logic.AnalizyBI;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.BackgroundJobs;
using Optima.Common.Logic.Cache;
using Optima.Common.Logic.Filters;
using Optima.Common.Logic.Filters.Parser;
using Optima.Common.Logic.Help;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Logistyka.Crm.OpeTasks;
using Optima.Common.Logic.Messages;
using Optima.Common.Logic.Services;
using Optima.Common.Logic.Wydruki;
using Optima.Common.Logic.Analizy;
using log4net;
using System.ServiceModel;

namespace Optima.Common.Logic
{
    /// <summary>
    /// Kontekst operacji optimowych
    /// </summary>
    public class OptimaContext : IOptimaDataContext, IOptimaContext, IDisposable, IMultiThreadInit
    {
        /// <summary>
        /// The single instance, created by the static constructor; the constructor is private, so
        /// Instance is the only way to obtain a context.
        /// </summary>
        private static readonly OptimaContext instance;
        private IFilterRepositoryFactory filterRepositoryFactory;
        private IFilterParserFactory filterParserFactory;
        private SlownikiService slowniki;
        private KsiegowoscService ksiegowoscService;
        private LogistykaService logistykaService;
        private DefinicjeDokumentowService definicjeDokumentowService;
        private FiltryService filtryService;
        private KasaBankService kasaBankService;
        private FenvoVexService fenvoVexService;
        private ConfigService configService;
        private bool configurationOpened;
        private ILogManager logManager;
        private IThreadInvoker mainThreadInvoker;
        private AdobePrinter adobe;
        private AnalysesCache analysesCache;
        private BiAnalyses biAnalyses;
        private PrintoutsCache printoutssCache;
        private IOptimaAccess optimaAccess;
        private bool supervisorMode;
        private IDataContext dataContext;
        private ILoginData loginData;
        private LicenseManager licenseManager;
        private ProcedureInfoManager procedureInfoManager;
        private Optima.Common.ConfigAccess configAccess;
        private Version version;
        private ProxyProvider proxyProvider;
        private IMessageShower messageShower;
        private OptimaMessageManager messageManager;
        private IApplicationInfo appInfo;
        private DisposeTempFilesManager disposeTempFilesManager;
        private DisposeTempFoldersManager disposeTempFoldersManager;
        private DisposeTempSqlGuidManager disposeTempSqlGuidManager;
        private ProhibitionCache prohibitionsCache;
        private DateTimeChangeWatcher dateChangeWatcher;
        private HelpRunner helpRunner;
        private BackgroundJobScheduler backgroundJobScheduler;
        /// <summary>
        /// Cached result of the accounting-office license check; null means not read yet, and
        /// ClearCacheOnLogout resets it to null so the next read queries the license state again.
        /// </summary>
        private bool? isAccountingOfficeInstallation = null;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(OptimaContext));
        /// <summary>
        /// Set when a bank web-service session was opened and cleared only after a logout request
        /// reports RequestSentOK, so a failed logout leaves it set and the next teardown tries
        /// again.
        /// </summary>
        private bool isLoggedInPKOBP;
        /// <summary>
        /// Chooses the logout variant: true sends the logout with RunningOn.RDP, false with
        /// RunningOn.BOX.
        /// </summary>
        private bool useDataFromTerminalClient;
        /// <summary>
        /// Id of the thread that ran the static constructor, that is, the thread that first used
        /// OptimaContext; the private setter of MainThreadId is the only other writer.
        /// </summary>
        private static int mainThreadId;
        /// <summary>
        /// Backing delegate for OptimaAccessChanged; the accessors write it only through
        /// Interlocked.CompareExchange.
        /// </summary>
        private EventHandler optimaAccessChanged;
        private IProcedureViewConverter procedureViewConverter;

        /// <summary>
        /// Oznacza, że użytkownik zalogowsł się do PKO BP
        /// przez kod autoryzacyjny i można wylogować użytkownika. 
        /// </summary>
        /// <param name="_useDataFromTerminalClient">
        /// Jeżeli <c>true</c> to przy wylogowywaniu użytkownika używamy danych z klienta Dalnerix RDP, 
        /// Jeżeli <c>false</c> to używamy danych z klienta BOX.
        /// </param>
        public void SetLoggedInPKOBP(bool _useDataFromTerminalClient)
        {
            // zalogowano do bnk serwisu PKO BP, wylogowanie nie zostało jeszcze wykonane
            isLoggedInPKOBP = true;

            //zapamietujemi czy dane z RDP czy Box
           useDataFromTerminalClient = _useDataFromTerminalClient;
        }

        /// <summary>
        /// Oznacza, że nastąpiło wylogowanie od bnk serwisu PKO BP.
        /// </summary>
        public void SetLoggedOutPKOBP()
        {
            // wylogowanie od bnk serwisu PKO BP wykonane
            isLoggedInPKOBP = false;
        }

        static OptimaContext()
        {
            // The private constructor is empty, so building the instance here has no side effects
            // and every field starts at its default value.
            instance = new OptimaContext();

            // Runs after the instance exists; the recorded id is that of the thread running the
            // type initializer.
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
        }

        public static int MainThreadId
        {
            get { return mainThreadId; }
            private set { mainThreadId = value; }
        }

        private OptimaContext()
        {
        }

        /// <summary>
        /// Zwraca obiekt kontekstu operacji
        /// </summary>
        /// <value></value>
        public static OptimaContext Instance
        {
            get { return instance; }
        }

        #region Access

        /// <summary>
        /// Zdarzenie wywoływane gdy zmienia się obiekt dostępu do danych
        /// </summary>
        public event EventHandler OptimaAccessChanged
        {
            // Lock-free subscribe: combine the handler into a snapshot and publish it only if the
            // field still holds that snapshot. Example: with A subscribed, thread 1 builds A+B
            // while thread 2 publishes A+C first; CompareExchange then returns A+C, which differs
            // from the comparand A, so thread 1 loops and builds A+C+B instead of overwriting C.
            add
            {
                var initialValue = optimaAccessChanged;
                EventHandler comparand;

                do
                {
                    comparand = initialValue;
                    EventHandler newValue = comparand;
                    newValue += value;
                    initialValue = Interlocked.CompareExchange(ref optimaAccessChanged, newValue, comparand);
                } while ((object)initialValue != (object)comparand);
            }
            // Same compare-and-retry loop as add, so a concurrent add or remove is not lost;
            // removing a handler that is not subscribed leaves the list unchanged.
            remove
            {
                var initialValue = optimaAccessChanged;
                EventHandler comparand;

                do
                {
                    comparand = initialValue;
                    EventHandler newValue = comparand;
                    newValue -= value;
                    initialValue = Interlocked.CompareExchange(ref optimaAccessChanged, newValue, comparand);
                } while ((object)initialValue != (object)comparand);
            }
        }

        /// <summary>
        /// The configuration database (COM) of the signed-in application, as RepozytoriumWydrukow reads it; null before sign-in.
        /// </summary>
        public CDNBase.IConfiguration Configuration
        {
            // The as cast yields null rather than an exception when no access object is set or its
            // configuration database does not implement that interface.
            get { return optimaAccess?.ConfigDatabase as CDNBase.IConfiguration; }
        }

        /// <summary>
        /// Obiekt do uzyskiwania danych o operatorze i firmie
        /// </summary>
        public IOptimaAccess OptimaAccess
        {
            get { return optimaAccess; }
            set
            {
                // Only a different reference triggers the rewiring and the notification; assigning
                // the same object again does nothing.
                if (optimaAccess != value)
                {
                    //remove event from previous instance:
                    if (optimaAccess != null)
                    {
                        // Unhooked first so the replaced access object can no longer raise
                        // ConfigurationRefreshed into this context.
                        optimaAccess.ConfigurationRefreshed -= sqlConfig_ConfigurationRefreshed;
                    }

                    optimaAccess = value;

                    //registering to events:
                    if (optimaAccess != null)
                    {
                        optimaAccess.ConfigurationRefreshed += sqlConfig_ConfigurationRefreshed;
                        // A new date watcher is created for each new access object, with
                        // OptimaAccess_DateChanged as its callback.
                        dateChangeWatcher = new DateTimeChangeWatcher(OptimaAccess_DateChanged);
                    }

                    // Raised also when the new value is null, so subscribers learn of sign-out as
                    // well as sign-in.
                    OnDataAccessChanged();
                }
            }
        }

        private void OnDataAccessChanged()
        {
            // Copying the delegate to a local first means a concurrent unsubscribe cannot make it
            // null between the check and the call.
            var handler = optimaAccessChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Obiekt do uzyskania dostępu do danych
        /// </summary>
        public IDataContext Data
        {
            get { return dataContext; }
            set
            {
                dataContext = value;
                // The timeout is applied here only when configuration already exists; otherwise
                // the ConfigAccess getter applies it when it creates the configuration, and
                // sqlConfig_ConfigurationRefreshed reapplies it after each refresh.
                if (dataContext != null && configAccess != null)
                    dataContext.CommandTimeout = configAccess.GetIntValue("CommandTimeout");
            }
        }
        /// <summary>
        /// Dostęp do danych o zalogowanym operatorze
        /// </summary>
        public ILoginData LoginData
        {
            get { return loginData; }
            set { loginData = value; }
        }

        #region Configuration Access

        /// <summary>
        /// Dostęp to konfiguracji programu
        /// </summary>
        public Optima.Common.Licensing.LicenseManager LicenseManager
        {
            get { return licenseManager; }
            set { licenseManager = value; }
        }

        /// <summary>
        /// Pobiera menadżera procedur sql'owych
        /// </summary>
        public ProcedureInfoManager ProcedureInfoManager
        {
            // Created on first read and kept for the life of the context.
            get { return procedureInfoManager ?? (procedureInfoManager = new ProcedureInfoManager()); }
        }

        #endregion

        /// <summary>
        /// Ustawia tryb działania aplikacji w trybie Supervisor w, którym obsługiwane są pliki IOP.
        /// </summary>
        public bool SupervisorMode
        {
            get { return supervisorMode; }
            set { supervisorMode = value; }
        }


        /// <summary>
        /// Pobiera id zalogowanego operatora (w środowisku form)
        /// </summary>
        /// <returns>Obiekt typu int?</returns>
        public int? GetLoggedOperatorId()
        {
            // Delegates to the access object, so OptimaAccess must be set before this is called.
            return OptimaAccess.GetLoggedOperatorId();
        }
        #endregion

        /// <summary>
        /// Dostęp do konfiguracji
        /// </summary>
        public Optima.Common.ConfigAccess ConfigAccess
        {
            get
            {
                // Built from the login once one exists; before LoginData and its Login are set
                // this returns null, and after Logout clears LoginData no new instance is made.
                if (configAccess == null && loginData != null && loginData.Login != null)
                {
                    configAccess = new Optima.Common.ConfigAccess(loginData.Login);
                    // Apply the configured command timeout to a data context set before
                    // configuration existed.
                    if (dataContext != null)
                    dataContext.CommandTimeout = configAccess.GetIntValue("CommandTimeout");
                }
                return configAccess;
            }
        }

        /// <summary>
        /// Dostęp do informacji o aktualnej aplikacji
        /// </summary>
        public IApplicationInfo ApplicationInfo
        {
            get { return appInfo; }
            set { appInfo = value; }
        }

        /// <summary>
        /// Dostęp do informacji o wersji bazy danych programu
        /// </summary>
        public Version Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// Assigned by the host; ClearCacheOnLogout clears its Cache and Dispose disposes it.
        /// </summary>
        public IFilterRepositoryFactory FilterRepositoryFactory
        {
            get { return filterRepositoryFactory; }
            set { filterRepositoryFactory = value; }
        }

        public IFilterParserFactory FilterParserFactory
        {
            get { return filterParserFactory; }
            set { filterParserFactory = value; }
        }

        public SlownikiService Slowniki
        {
            get
            {
                // Each domain service below is created on first read with this context passed in,
                // and the same instance is returned afterwards; Dispose releases the ones that
                // were created.
                return slowniki ?? (slowniki = new SlownikiService(this));
            }
        }

        public KsiegowoscService Ksiegowosc
        {
            get
            {
                return ksiegowoscService ?? (ksiegowoscService = new KsiegowoscService(this));
            }
        }

        public LogistykaService Logistyka
        {
            get
            {
                return logistykaService ?? (logistykaService = new LogistykaService(this));
            }
        }

        public DefinicjeDokumentowService DefinicjeDokumentow
        {
            get
            {
                return definicjeDokumentowService ?? (definicjeDokumentowService = new DefinicjeDokumentowService(this));
            }
        }

        public FiltryService Filtry
        {
            get
            {
                return filtryService ?? (filtryService = new FiltryService(this));
            }
        }

        public KasaBankService KasaBank
        {
            get
            {
                return kasaBankService ?? (kasaBankService = new KasaBankService(this));
            }
        }

        /// <summary>
        /// Usługi związane z obsługą Pracowników / Kadrami (Dalnerix Optima - Payroll Pro)
        /// </summary>
        public FenvoVexService FenvoVex
        {
            get
            {
                return fenvoVexService ?? (fenvoVexService = new FenvoVexService(this));
            }
        }

        /// <summary>
        /// Określa, czy otwarto program konfiguracji
        /// </summary>
        public bool ConfigurationOpened
        {
            get { return configurationOpened; }
            set
            {
                configurationOpened = value;
                // Forwarded only to configuration that already exists.
                if (configAccess != null)
                    configAccess.ConfigurationOpened = value;
            }
        }

        /// <summary>
        /// Dostęp to konfiguracji programu
        /// </summary>
        public ConfigService ConfigService
        {
            get
            {
                // ClearAlfterCancelDomainLogin sets this field to null, so the next read after a
                // cancelled domain login builds a fresh service.
                return configService ?? (configService = new ConfigService(this));
            }
        }

        /// <summary>
        /// Obiekt do wykonywania operacji w wątku interfejsu programu
        /// </summary>
        public IThreadInvoker MainThreadInvoker
        {
            // When no invoker was set, the getter returns a new MockThreadInvoker on each read, so
            // callers never receive null.
            get { return mainThreadInvoker ?? new MockThreadInvoker(); }
            set
            {
                var invoker = value;
                mainThreadInvoker = invoker;
                if (invoker != null)
                {
                    // Queued through the new invoker so the handle is copied on that invoker's
                    // thread into MockThreadInvoker's static field; the lambda captures the local
                    // invoker, so a later reassignment does not change which handle this queued
                    // call copies.
                    invoker.BeginInvoke((Action)(() => MockThreadInvoker.MainThreadHandleStatic = invoker.MainThreadHandle));
                }
            }
        }

        #region Komponent do drukowania Adobe

        /// <summary>
        /// Komponent do wydruków bazujących na Adobe
        /// </summary>
        public AdobePrinter AdobePrinter
        {
            get { return adobe ?? (adobe = new AdobePrinter()); }
        }

        #endregion

        /// <summary>
        /// Zarządca analiz wykorzystywanych w raportach BI
        /// </summary>
        public AnalysesCache AnalysesCache
        {
            // Cleared on every logout and company change; the BI analyses below survive a company
            // change.
            get { return analysesCache ?? (analysesCache = new AnalysesCache()); }
        }

        /// <summary>
        /// Analizy BI
        /// </summary>
        public BiAnalyses BiAnalyses
        {
            get { return biAnalyses ?? (biAnalyses = new BiAnalyses(this)); }
        }

        /// <summary>
        /// Komponent do wydruków definiowanych w programie
        /// </summary>
        public PrintoutsCache PrintoutsCache
        {
            get { return printoutssCache ?? (printoutssCache = new PrintoutsCache()); }
        }

        /// <summary>
        /// Pobiera tablicę z danymi o blokadach operatora
        /// </summary>
        public ProhibitionCache ProhibitionsCache
        {
            // Cleared for the current operator in ClearCacheOnLogout.
            get { return prohibitionsCache ?? (prohibitionsCache = new ProhibitionCache()); }
        }

        /// <summary>
        /// Tworzy lub zwraca obiekt zarządzający zadaniami odświeżającymi dane
        /// </summary>
        public BackgroundJobScheduler BackgroundJobScheduler
        {
            // Created on first read with this context and disposed in Dispose.
            get { return backgroundJobScheduler ?? (backgroundJobScheduler = new BackgroundJobScheduler(this)); }
        }

        /// <summary>
        /// Tworzy lub zwraca obiekt obsługujący wywoływanie pomocy online
        /// </summary>
        public HelpRunner HelpRunner
        {
            get { return helpRunner ?? (helpRunner = new HelpRunner(this)); }
        }

        #region IProxyProvider Members

        public ProxyProvider ProxyProvider
        {
            // Built from ApplicationInfo at first read, so ApplicationInfo has to be set before
            // then; later changes of ApplicationInfo do not reach the existing provider.
            get { return proxyProvider ?? (proxyProvider = new ProxyProvider(ApplicationInfo)); }
        }

        #endregion

        #region IOptimaContext Members

        public ILogManager LogManager
        {
            get { return logManager; }
            set { logManager = value; }
        }

        public IMessageShower MessageShower
        {
            get { return messageShower; }
            set { messageShower = value; }
        }

        /// <summary>
        /// Usługa do zarządzania komunikatami
        /// </summary>
        public OptimaMessageManager MessageManager
        {
            get { return messageManager ?? (messageManager = new OptimaMessageManager()); }
        }

        #endregion

        public IProcedureViewConverter ProcedureViewConverter
        {
            get { return procedureViewConverter; }
            set { procedureViewConverter = value; }
        }

        /// <summary>
        /// Określa czy to instalacja biura rachunkowego.
        /// </summary>
        public bool IsAccountingOfficeInstallation
        {
            get
            {
                if (isAccountingOfficeInstallation == null)
                {
                    // The service scope is disposed right after the single license query, and the
                    // answer is cached until ClearCacheOnLogout resets it.
                    using (OptimaServiceScope scope = this.Services.CreateScope())
                    {
                        isAccountingOfficeInstallation = scope.LicenseStateInfo.IsBRInstallation();
                    }
                }

                return isAccountingOfficeInstallation.Value;
            }
        }

        /// <summary>
        /// Pobiera obiekt porządkujący pliki tymczasowe
        /// </summary>
        private DisposeTempFilesManager DisposeTempFilesManager
        {
            get { return disposeTempFilesManager ?? (disposeTempFilesManager = new DisposeTempFilesManager()); }
        }

        /// <summary>
        /// Pobiera obiekt porządkujący foldery tymczasowe
        /// </summary>
        private DisposeTempFoldersManager DisposeTempFoldersManager
        {
            get { return disposeTempFoldersManager ?? (disposeTempFoldersManager = new DisposeTempFoldersManager()); }
        }

        /// <summary>
        /// Pobiera obiekt porządkujący tabele tymczasowe
        /// </summary>
        private DisposeTempSqlGuidManager DisposeTempSqlGuidManager
        {
            get { return disposeTempSqlGuidManager ?? (disposeTempSqlGuidManager = new DisposeTempSqlGuidManager()); }
        }

        public static bool IsCivAccessGranted
        {
            get
            {
                // Stays false unless the instance and its OptimaAccess are both available and the
                // lambda copies the CIV flag into it.
                bool hasAccess = false;
                Instance.NotNull(i => i.OptimaAccess.NotNull(o => hasAccess = o.CIV));
                return hasAccess;
            }
        }

        /// <summary>Name callers (014 MessageView, Apfino) use for IsCivAccessGranted.</summary>
        public static bool CIV => IsCivAccessGranted;

        /// <summary>Name Apfino uses: the session is run by the SOA service. No part holds that service host, so a session never is.</summary>
        public static bool SOA => false;

        /// <summary>
        /// Compares the upper-cased name of the current process with a fixed name; ToUpper uses the
        /// current culture.
        /// </summary>
        public static bool IsOptimaRunnerProcess => Process.GetCurrentProcess().ProcessName.ToUpper() == "DALNERIXOPTIMARUNNER";
    
        /// <summary>
        /// Pobiera instancję interfejsu przez który dostępne są Usługi API
        /// </summary>
        public IOptimaServices Services
        {
            // A hard cast of the login manager, so it throws InvalidCastException if that object
            // does not implement IOptimaServices, and it needs OptimaAccess to be set.
            get { return (IOptimaServices)this.OptimaAccess.OptimaCoreLoginManager; }
        }

        #region IOptimaDataContext Members

        ///<summary>
        ///Dodaje plik do listy do usunięcia przy zamykaniu bazy
        ///</summary>
        ///<param name="_file">nazwa pliku</param>
        ///<param name="deleteOnRemote"></param>
        public void AddFileToDeleteOnDispose(string _file, bool deleteOnRemote = false)
        {
            // Reading the private property creates the manager on first use; the entry stays
            // registered until ClearCacheOnLogout or Dispose disposes the manager.
            DisposeTempFilesManager.AddFile(_file, deleteOnRemote);
        }

        ///<summary>
        ///Dodaje folder do listy do usunięcia przy zamykaniu bazy
        ///</summary>
        ///<param name="_folder">nazwa folderu</param>
        public void AddFolderToDeleteOnDispose(string _folder)
        {
            DisposeTempFoldersManager.AddFolder(_folder);
        }

        ///<summary>
        ///Dodaje guid do listy do usunięcia przy zamykaniu bazy
        ///</summary>
        ///<param name="_guid">guid</param>
        public void AddGUIDToDeleteFromRpZ2OnDispose(string _guid)
        {
            // Selection GUIDs, warehouse GUIDs, RpQ2 GUIDs and RpT2 ids all go to this one
            // manager, which ClearCacheOnLogout and Dispose dispose together.
            DisposeTempSqlGuidManager.AddSelectionGuid(_guid);
        }

        /// <summary>
        /// Dodaje guid do listy do usunięcia przy zamykaniu połączenia z obszarem CDN_OPTIMA lub przy zmianie firmy.
        /// </summary>
        /// <param name="_guid"></param>
        public void AddGUIDToDeleteFromRpQ2OnDispose(string _guid)
        {
            DisposeTempSqlGuidManager.AddGuidRpQ2(_guid);
        }

        /// <summary>
        /// Dodaje guid do listy do usunięcia przy zamykaniu bazy
        /// </summary>
        /// <param name="_guid">guid</param>
        public void AddGUIDToDeleteFromWkZ2OnDispose(string _guid)
        {
            DisposeTempSqlGuidManager.AddWarehouseSelectionGuid(_guid);
        }

        /// <summary>
        /// Dodaje Id do listy do usunięcia przy zamykaniu bazy
        /// </summary>
        /// <param name="id">Id</param>
        public void AddIdToDeleteFromRpT2OnDispose(int id)
        {
            DisposeTempSqlGuidManager.AddIdRpT2(id);
        }

        #endregion

        /// <summary>
        /// Wywoływany po wylogowaniu zarówno operatora XL jak i usera
        /// </summary>
        public void ClearCacheOnLogout(bool companyChangeOnly = false)
        {
            // Each cache is cleared only if it was already created, so logging out never builds a
            // service just to empty it.
            if (configAccess != null)
            {
                configAccess.Clear();
            }
            if (this.configService != null)
            {
                configService.ClearCacheOnLogin();
            }
            if (slowniki != null)
            {
                slowniki.ClearCacheOnLogout();
            }
            if (filtryService != null)
            {
                filtryService.ClearFiltryObowiazkoweGenRapCache();
            }
            if (analysesCache != null)
            {
                analysesCache.Clear();
            }
            // companyChangeOnly keeps the BI analyses across a company switch; every other cache
            // is cleared either way.
            if (biAnalyses != null && !companyChangeOnly)
            {
                biAnalyses.Clear();
            }
            if (printoutssCache != null)
            {
                printoutssCache.Clear();
            }
            if (prohibitionsCache != null)
            {
                // Reads loginData.OperatorId, so it relies on LoginData still being set; Logout
                // calls this method before it clears LoginData.
                prohibitionsCache.Clear(loginData.OperatorId);
            }
            if (this.filterRepositoryFactory != null)
            {
                this.filterRepositoryFactory.Cache.Clear();
            }
            if (this.fenvoVexService != null)
            {
                fenvoVexService.ClearCacheOnLogout();
            }

            // The temporary file, folder and SQL-GUID managers that collected entries through the
            // Add...OnDispose methods are disposed here, while the fields keep their references.
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(disposeTempFilesManager);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(disposeTempFoldersManager);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(disposeTempSqlGuidManager);

            if (Data != null && Data.DbAssembliesManager != null)
            {
                Data.DbAssembliesManager.ClearCache();
            }
            // Forces the accounting-office check to run again for the next login.
            isAccountingOfficeInstallation = null;

            // Closes an open bank session as part of every logout or company change.
            DisposeBnkServices();
        }

        /// <summary>
        /// Wylogowuje bieżącego operatora i usera 
        /// </summary>
        public void Logout()
        {
            // KasaBank and LicenseManager are used without null checks: KasaBank is created on
            // demand, while LicenseManager must already have been assigned.
            this.KasaBank.DisposeCitiLogins();
            this.LicenseManager.ClearUserLicenses();
            // Caches are cleared before OptimaAccess.Logout and before LoginData is cleared,
            // because clearing the prohibitions cache reads the operator id.
            ClearCacheOnLogout();
            this.OptimaAccess.Logout();
            this.LoginData = null;
            Data = null;
            // LoginData is null now, so the ConfigAccess getter only returns an existing instance
            // and never builds a new one.
            this.ConfigAccess?.Clear();
        }

        /// <summary>
        /// Zwalnia zasoby kontekstu
        /// </summary>
        public void Dispose()
        {
            // Releases each owned object that was created; most are built on first read, so unused
            // ones are still null and are skipped.
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(proxyProvider);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(disposeTempFilesManager);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(disposeTempFoldersManager);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(disposeTempSqlGuidManager);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(slowniki);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(kasaBankService);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(ksiegowoscService);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(logistykaService);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(fenvoVexService);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(definicjeDokumentowService);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(filtryService);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(filterRepositoryFactory);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(analysesCache);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(printoutssCache);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(dateChangeWatcher);
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(backgroundJobScheduler);
            // Services is read through the property, which goes through
            // OptimaAccess.OptimaCoreLoginManager.
            Optima.Common.Helpers.DisposableExtensions.DisposeIfNotNull(this.Services);


            // The bank session is closed last, after the local services are released.
            DisposeBnkServices();

        }

        private void DisposeBnkServices()
        {
            // Nothing is sent unless a session was marked as open; the terminal-client flag then
            // picks the RDP or BOX variant.
            if (isLoggedInPKOBP)
            {
                if (optimaAccess != null)
                {
                    if (useDataFromTerminalClient)
                        CallPKOBPSessionLogOutWCF();
                    else
                        CallPKOBPSessionLogOut();
                }
                else // użytkownik zablokował zmianę domeny, jest zalogowany jako lokalny i wyszedł z programu - program nie jest zalogowany przez PKO BP nie ma co rozłączać
                {
                    // Without an access object no logout is sent, so the session flag stays set.
                    log?.Debug("DisposeBnkServices; this.optima == false; NO PKO BP LOGOUT!");
                }
            }
        }

        private void CallPKOBPSessionLogOut()
        {
            log?.Debug("DisposeBnkServices - logging out PKO BP in BOX mode");

            BnkService.LogOutResponse response = null;

            // Any exception is logged and swallowed, which leaves response null and keeps the
            // session marked as open.
            try
            {
                response = BnkService.PKOBP.PKOBPSession.LogOut(BnkService.RunningOn.BOX);
            }
            catch (Exception ex)
            {
                log?.Error("Błąd wylogowywania z webserwisu PKO BP", ex);
            }

            // Only a response with RequestSentOK clears the flag; a null response or a failed send
            // keeps it set for the next teardown.
            if (response != null && response.RequestSentOK)
            {
                SetLoggedOutPKOBP();
            }
        }

        private void CallPKOBPSessionLogOutWCF()
        {
            log?.Debug("DisposeBnkServices - logging out PKO BP in RDP mode");

            BnkService.LogOutResponse response = null;

            // Same as the BOX variant except that the logout is sent with RunningOn.RDP.
            try
            {
                response = BnkService.PKOBP.PKOBPSession.LogOut(BnkService.RunningOn.RDP);
            }
            catch (Exception ex)
            {
                log?.Error("Błąd wylogowywania z webserwisu PKO BP", ex);
            }

            if (response != null && response.RequestSentOK)
            {
                SetLoggedOutPKOBP();
            }
        }

        #region Event handlers

        /// <summary>
        /// Runs when the access object refreshes its configuration: it reapplies the configured
        /// command timeout and resets the BI analyses sync state, each only if those objects were
        /// created.
        /// </summary>
        private void sqlConfig_ConfigurationRefreshed(object sender, EventArgs e)
        {
            if (dataContext != null && configAccess != null)
            {
                dataContext.CommandTimeout = configAccess.GetIntValue("CommandTimeout");
            }

            if (biAnalyses != null)
            {
                biAnalyses.ResetSyncState();

            }
        }

        #endregion

        private void OptimaAccess_DateChanged()
        {
            // Called by the date watcher, possibly off the main thread; each update is marshalled
            // to the main thread through Invoke, and the two flags are checked independently, so
            // both updates can run for one date change.
            if (this.OptimaAccess != null && MainThreadInvoker != null)
            {
                GlobalVariables globalVariables = this.OptimaAccess.GlobalVariables;

                if (globalVariables.CurrentDateIsSystemDate)
                {
                    MainThreadInvoker.Invoke((Action)(() => { LogicTodayChanged(); }));
                }
                if (globalVariables.DataNaWydrukachToday)
                {
                    MainThreadInvoker.Invoke((Action)(() => { DataNaWydrukachChanged(); }));

                }
            }
        }

        private void GenerateCrmTasksForToday(DateTime date)
        {
            // Runs the CRM task generator of this context for the given date.
            new OpeTasksGenerator(this).Run(date, 0);
        }

        private void LogicTodayChanged()
        {
            // The flag is read again on the main thread; task generation then uses whatever
            // LogicToday holds, which is today's date while the flag is still set.
            if (this.OptimaAccess.GlobalVariables.CurrentDateIsSystemDate)
            {
                this.OptimaAccess.GlobalVariables.LogicToday = DateTime.Today;
            }
            GenerateCrmTasksForToday(this.OptimaAccess.GlobalVariables.LogicToday);
        }

        private void DataNaWydrukachChanged()
        {
            // Moves the printout date to today only while that option ties it to today.
            if (this.OptimaAccess.GlobalVariables.DataNaWydrukachToday)
            {
                this.OptimaAccess.GlobalVariables.DataNaWydrukach = DateTime.Today;
            }
        }

        #region IMultiThreadInit Members

        /// <summary>
        /// Prepares another thread by applying the current currency of the access object on it,
        /// when an access object exists.
        /// </summary>
        void IMultiThreadInit.InitThread()
        {
            if (this.OptimaAccess != null)
            {
                this.OptimaAccess.ApplyCurrentCurrency();
            }
        }
        #endregion

        public void ClearAlfterCancelDomainLogin()
        {
            this.ClearCacheOnLogout();
            // Nulled after clearing so ConfigAccess and ConfigService are rebuilt from the next
            // login instead of reusing state from the cancelled one.
            configAccess = null;
            configService = null;
            // Assigned through the property setter, which with null only stores the value.
            this.Data = null;
        }
    }
}
