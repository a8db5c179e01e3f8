/*
 * Manages one shared online-service session object held in the program's global variables,
 * together with the UI work around it: starting the object, checking whether the service still
 * accepts its session, re-logging through SSO either silently or with a dialog, and tearing it
 * down. The user-facing actions (client list, chat, GoToBetterfly, OCR package sharing) each call
 * IsUnauthorizedAccess first. When the object is missing or rejected, they run
 * PrepareAndShowiKsg24OrSSOLoginView, which builds the object through
 * CreateIKsiegowosc24ServiceObject inside a wait window. Creating the object resets the
 * verification timestamp and starts listening for push notifications, whose handlers are attached
 * to that exact object and raise alerts on the main thread. EnsureAuthorizedSilently lets callers
 * on other threads re-check the session under a lock, trusting a successful check for ten seconds,
 * while Dispose and ResetForRelogin clear the shared object so the next access rebuilds it.
 */
using CDNBase;
using iKsiegowosc24Service;
using iKsiegowosc24Service.Enums;
using iKsiegowosc24Service.Notifications.Model;
using Optima.Common.Domain.DefinicjeEnum;
using Optima.Common.Enums.FormatoweWgKategorii;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.ApiIntegration;
using Optima.Common.Logic.Iwd;
using Optima.Common.Logic.SSO;
using Optima.Common.Logic.Telemetry;
using Optima.Common.View.Alerts;
using Optima.Common.View.InternetWarmDesk;
using Optima.Common.View.iKsiegowosc24;
using Optima.Common.View.iKsiegowosc24.Sync;
using Optima.Common.View.InternetWarmDesk.Opt.AF;
using Optima.Common.View.OptimaExceptionHandling;
using Optima.Common.View.Properties;
using Optima.Common.View.SSO;
using Optima.Common.View.WinForms.InternetWarmDesk;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.SSO;
using log4net;
using log4net.Core;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Optima.Common.View.iKsg24;

namespace Optima.Common.View.WinForms.iKsiegowosc24
{
    /// <summary>
    /// Registers itself with the session ensurer holder only when constructed with
    /// actAsSessionEnsurer. Instances built without that flag still read and replace the same
    /// global service object.
    /// </summary>
    public class iKsg24APIHelper : IDisposable, IIKsg24SessionEnsurer
    {
        #region Prywatne pola
        OptimaContext optimaContext;
        ViewContext viewContext;
        /// <summary>
        /// Owner window for modal views. After DetachFromForm sets it to null, ShowClientsList and
        /// ShowChat dispose the view they created and return without showing it.
        /// </summary>
        private Form parentForm;

        /// <summary>
        /// The holder this instance registered itself in. It is kept so Dispose can remove only its
        /// own registration.
        /// </summary>
        private IKsg24SessionEnsurerHolder sessionEnsurerHolder;
        /// <summary>
        /// UTC time of the last successful session check or object creation; it is not an expiry
        /// time. ClearServiceAndNotifications sets it to default(DateTime), which forces the next
        /// EnsureAuthorizedSilently call to probe.
        /// </summary>
        private DateTime verifiedUntil;
        /// <summary>
        /// Window during which an earlier check is trusted. If a check passed at 12:00:00, a call
        /// at 12:00:07 skips GetSession, while a call at 12:00:11 probes again.
        /// </summary>
        private static readonly TimeSpan VerificationTtl = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Lock taken by EnsureAuthorizedSilently. InvokeOnUiThread exits it temporarily around a
        /// cross-thread Invoke.
        /// </summary>
        private readonly object sessionGate = new object();
        private static readonly ILog _log = LogManager.GetLogger(typeof(iKsg24APIHelper));
        /// <summary>
        /// Name the service reports once listening starts. It stays empty until then and is used
        /// only in log messages.
        /// </summary>
        private string notificationSystemName = string.Empty;
        /// <summary>
        /// Created on first need by GoToBetterfly and replaced each time
        /// StartListeningForNotifications runs. OpenPotentialClientsPanel relies on it being set.
        /// </summary>
        private UrlRunner urlRunner;
        #endregion

        #region Powiadomienia - pola prywatne
        /// <summary>
        /// True after SubscribeToNotifications has attached the four handlers.
        /// CreateIKsiegowosc24ServiceObject resets it so that a new service object gets its own
        /// subscriptions.
        /// </summary>
        bool subscribedToNotifications = false;
        /// <summary>
        /// The exact object the handlers were attached to. UnsubscribeFromNotifications uses it to
        /// detach them from that object even after the global variable points to another one.
        /// </summary>
        iKsiegowosc24Service.iKsiegowosc24Service subscribedToNotificationService = null;
        AccountOfficeHelper accountOfficeHelper;
        #endregion

        #region Powiadomienia - zmienne prywatne na potrzeby alertu informacyjnego w okienku Windows
        /// <summary>
        /// True when the per-operator setting says the "connected" alert has not been shown yet. It
        /// is set once in the constructor and cleared after the first alert.
        /// </summary>
        bool bConnectedInfoNotShownBefore = false;
        /// <summary>
        /// Set by DisposeWhenClosingApp before Dispose, so the disconnection caused by shutting
        /// down raises no warning alert.
        /// </summary>
        bool bShutDownInProgress = false; //czy wyszliśmy z programu
        #endregion

        #region Konstruktor
        /// <summary>
        /// With actAsSessionEnsurer set, the instance becomes the holder's Current, replacing any
        /// earlier one. The constructor reads operator settings immediately, so viewContext must be
        /// usable at construction.
        /// </summary>
        public iKsg24APIHelper(OptimaContext optimaContext, ViewContext viewContext, Form form, bool actAsSessionEnsurer = false)
        {
            this.optimaContext = optimaContext;
            this.viewContext = viewContext;
            this.parentForm = form;

            SetbConnectedInfoShown();

            // Only the main helper sets itself as the session ensurer;
            // transient sub-page helpers leave the registration alone.
            if (actAsSessionEnsurer)
            {
                try
                {
                    // If Services does not implement IOptimaServiceAccessor, this cast throws.
                    // That failure, like any other here, is only logged and leaves
                    // sessionEnsurerHolder null, so Dispose never touches the holder.
                    var holder = ((IOptimaServiceAccessor)optimaContext.Services).GetService<IKsg24SessionEnsurerHolder>();
                    if (holder != null)
                    {
                        holder.Current = this;
                        sessionEnsurerHolder = holder;
                    }
                }
                catch (Exception ex)
                {
                    _log.Debug("iKsg24APIHelper - IKsg24SessionEnsurerHolder unavailable", ex);
                }
            }
        }
        #endregion

        #region Metody publiczne
        /// <summary>
        /// Reads the globals of the static OptimaContext.Instance, not the optimaContext field.
        /// StartService, ClearServiceAndNotifications and StopListeningForNotifications do the
        /// same.
        /// </summary>
        public bool IsServiceCreated
        {
            get { return OptimaContext.Instance.OptimaAccess.GlobalVariables.iKsiegowosc24Service != null; }
        }

        /// <summary>
        /// Does nothing when a service object already exists. Otherwise it runs the full login
        /// flow, which may show the SSO dialog with calledForNotifications passed on. The flow's
        /// result and asyncStarted are discarded, so the outcome can only be seen through
        /// IsServiceCreated.
        /// </summary>
        public void StartService(bool calledForNotifications = false)
        {
            if (OptimaContext.Instance.OptimaAccess.GlobalVariables.iKsiegowosc24Service != null) return;

                _log.Debug("Starting service");
                bool asyncStarted = true;
                PrepareAndShowiKsg24OrSSOLoginView(false, calledForNotifications, out asyncStarted);
        }

        /// <summary>
        /// Always clears first, then runs the flow with restart true. The SSO token is therefore
        /// requested again and the new object is probed before it is accepted; the login dialog may
        /// appear.
        /// </summary>
        public void RestartService()
        {
            _log.Debug("Restarting service");
            ClearServiceAndNotifications();
            bool started = true;
            PrepareAndShowiKsg24OrSSOLoginView(restart: true, calledForNotifications: false, asyncStarted: out started);
        }

        /// <summary>
        /// The order matters. Handlers are detached and listening is stopped while the object still
        /// exists; only then is it disposed and the global slot emptied. Resetting verifiedUntil
        /// makes the next silent check probe instead of trusting the old session.
        /// </summary>
        private void ClearServiceAndNotifications()
        {
            _log.Debug("Clearing service");
            var iKsiegowosc24Service = OptimaContext.Instance.OptimaAccess.GlobalVariables.iKsiegowosc24Service;
            if (iKsiegowosc24Service != null && iKsiegowosc24Service.IsNotificationStarted)
            {
                UnsubscribeFromNotifications();
                StopListeningForNotifications();
            }
            iKsiegowosc24Service?.Dispose();
            OptimaContext.Instance.OptimaAccess.GlobalVariables.iKsiegowosc24Service = null;
            verifiedUntil = default(DateTime);
            subscribedToNotificationService = null;
        }

        /// <summary>
        /// Retires the iKsiegowosc24 session on operator switch or full relogin so the next
        /// access re-establishes it from scratch.
        /// </summary>
        public void ResetForRelogin()
        {
            _log.Debug("ResetForRelogin - clearing iKsiegowosc24 session on relogin");
            ClearServiceAndNotifications();
        }

        /// <summary>
        /// Never shows the SSO dialog, so only a token obtainable from the stored SSO account can
        /// create the object. Returns true at once when an object exists, otherwise whether one
        /// exists after the attempt. An offline machine yields false.
        /// </summary>
        public bool EnsureServiceStartedSilently()
        {
            _log.Debug("EnsureServiceStartedSilently");
            if (optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service != null)
                return true;

                bool asyncStarted;
                PrepareAndShowiKsg24OrSSOLoginView(false, false, out asyncStarted, showSSOLoginView: false);
                bool created = optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service != null;
                _log.Debug($"EnsureServiceStartedSilently - created = {created}");
                return created;
        }

        public bool EnsureAuthorizedSilently()
        {
            // Serializes concurrent callers so only one of them probes at a time; the gate is released
            // while waiting on the UI thread.
            // The others then see the fresh verifiedUntil and skip the probe.
            lock (sessionGate)
            {
                return EnsureAuthorizedSilentlyCore();
            }
        }

        /// <summary>
        /// Checks run in this order. With no object, it tries a silent start on the UI thread. If
        /// the last check falls within VerificationTtl, it returns true. If GetSession succeeds, it
        /// stamps the time and returns true. If the session is rejected, it recreates silently and
        /// probes a second time. A GetSession failure other than an UnauthorizedAccessException
        /// also counts as accepted here, because IsUnauthorizedAccess returns false for it.
        /// </summary>
        private bool EnsureAuthorizedSilentlyCore()
        {
            _log.Debug("EnsureAuthorizedSilently");

            if (optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null)
                return InvokeOnUiThread(() => EnsureServiceStartedSilently());

            if (DateTime.UtcNow - verifiedUntil < VerificationTtl)
                return true;

            if (!IsUnauthorizedAccess())
            {
                verifiedUntil = DateTime.UtcNow;
                return true;
            }

            // Session rejected - silently re-login on the UI thread.
            bool recreated = InvokeOnUiThread(() => RecreateServiceSilently());

            // Verify the session is really valid afterwards - declare it valid only when the probe passes.
            bool ok = recreated && !IsUnauthorizedAccess();
            if (ok)
            {
                verifiedUntil = DateTime.UtcNow;
            }
            else
            {
                _log.Error("iKsg24 silent re-login failed - sync will be skipped");
            }
            return ok;
        }

        /// <summary>
        /// Runs the given session operation, marshalling it onto the UI (MainThreadInvoker) thread
        /// when the caller is elsewhere. The silent session bootstrap constructs System.Windows.Forms
        /// objects, which must not run on a background worker thread. Returns false if the UI thread
        /// is unavailable or the marshal fails.
        /// </summary>
        private bool InvokeOnUiThread(Func<bool> operation)
        {
            // Without an invoker there is no way to reach the UI thread, so the UI-bound operation
            // is skipped and reported as failed.
            if (optimaContext == null || optimaContext.MainThreadInvoker == null)
            {
                _log.Warn("iKsg24 - MainThreadInvoker unavailable, skipping UI-bound session operation");
                return false;
            }

            try
            {
                // When no marshalling is needed, the operation runs directly and the gate stays
                // held.
                if (!optimaContext.MainThreadInvoker.InvokeRequired)
                {
                    return operation();
                }

                bool uiResult = false;
                // uiResult is read as soon as Invoke returns, so this relies on Invoke running the
                // delegate synchronously on the UI thread.
                // The session gate is released while waiting so a UI-thread caller cannot block on it.
                bool heldGate = Monitor.IsEntered(sessionGate);
                // Monitor.Exit releases one level of the lock held by this thread. Monitor.Enter
                // in the finally block takes it back even when Invoke throws, so the lock
                // statement in EnsureAuthorizedSilently still exits a lock it owns.
                if (heldGate) Monitor.Exit(sessionGate);
                try
                {
                    optimaContext.MainThreadInvoker.Invoke(new Action(() => uiResult = operation()));
                }
                finally
                {
                    if (heldGate) Monitor.Enter(sessionGate);
                }
                return uiResult;
            }
            catch (Exception ex)
            {
                // An exception thrown by the operation itself on the direct path also ends up here
                // and is reported as false.
                _log.Warn("iKsg24 - could not marshal UI-bound session operation onto the UI thread", ex);
                return false;
            }
        }
        
        /// <summary>
        /// With restart true, PrepareServiceURL asks for a fresh token and the new object is probed
        /// inside the flow; showSSOLoginView false makes a rejected token end the attempt. The
        /// restart branch assigns the global object before probing it, so a rejected object can
        /// remain and this method still returns true. That is why EnsureAuthorizedSilentlyCore
        /// probes again afterwards.
        /// </summary>
        private bool RecreateServiceSilently()
        {
            _log.Debug("RecreateServiceSilently");

            ClearServiceAndNotifications();

            bool asyncStarted;
            PrepareAndShowiKsg24OrSSOLoginView(restart: true, calledForNotifications: false, asyncStarted: out asyncStarted, showSSOLoginView: false);

            return optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service != null;
        }

        #region Sync operatorów i klientów biura rachunkowego do iKsg24 (auto na logowanie + ręczny w menu)

        /// <summary>
        /// Automatyczna synchronizacja operatorów i bazy klientów do iKsg24 dla biur rachunkowych.
        /// </summary>
        public void SyncOperatorsAndClientsToIKsg24OnStartup()
        {
            // Once the company is eligible, both sync calls are made, operators first with delayMs
            // 0 and then clients. Neither call checks here whether a service session exists.
            if (!IKsiegowosc24SyncEligibility.ShouldAutoSyncOperatorsAndClientsBaseCond(optimaContext))
            {
                _log.Debug("Startup iKsg24 sync skipped - not an accounting office");
                return;
            }

            _log.Debug("Startup iKsg24 sync starting - operators and clients");
            IKsiegowosc24SyncOperators.SyncOperatorsInBackground(optimaContext, delayMs: 0);
            IKsiegowosc24SyncClients.SyncClientsInBackground(optimaContext);
        }
        #endregion

        /// <summary>
        /// Returns true only when GetSession throws the service library's
        /// UnauthorizedAccessException, either directly or as the inner exception. A missing
        /// object, a successful call and any other error all return false; other errors are logged
        /// as errors and not rethrown.
        /// </summary>
        public bool IsUnauthorizedAccess()
        {
            _log.Debug("Checking Unauthorized Access");
            if (optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null)
            {
                _log.Debug("Checking Unauthorized Access - exiting because of optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null");
                return false;
            }

            try
            {
                optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetSession();
            }
            catch (Exception ex)
            {
                if (ex is iKsiegowosc24Service.Errors.UnauthorizedAccessException || ex.InnerException is iKsiegowosc24Service.Errors.UnauthorizedAccessException)
                {
                    _log.Warn("Checking Unauthorized Access - NO ACCESS - UnauthorizedAccessException OCCURRED. Will try to silently re-login...");
                    return true;
                }
                else
                {
                    _log.Error("Checking Unauthorized Access - NO ACCESS - OTHER ERROR OCCURRED:", ex);
                }
            }
            _log.Debug("Checking Unauthorized Access - ACCESS OK (returning false)");
            return false;
        }

        /// <summary>
        /// Without the operator right, this throws before any network call. The list opens when the
        /// session is fine or the login succeeds, and also when there is no internet connection
        /// (asyncStarted false). It stays closed only when the flow ran online and produced no
        /// session, for example when the user cancelled the SSO dialog.
        /// </summary>
        public void ShowClientsList()
        {
            if (((IParametryOperatora)optimaContext.OptimaAccess.LoginInfo.OperatorParam).iKsg24_PrawoDoPrzegladaniaIDodawaniaKlientow == 0)
                throw new OptimaMessageException(OptimaMessageId.Iks24BrakPrawaDoListyKlientow);

            bool urodzenieSieUdalo = true;

            bool asyncStarted = true;

            bool unauthorized = IsUnauthorizedAccess();

            // unauthorized doubles as the restart flag. A rejected session re-requests the token,
            // while a missing object starts normally.
            if (optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null || unauthorized)
            {
                urodzenieSieUdalo = PrepareAndShowiKsg24OrSSOLoginView(unauthorized, false, out asyncStarted, true);
            }

            if (urodzenieSieUdalo || !asyncStarted)
            {
                var f = new iKsg24KlienciListaView(viewContext);
                if (this.parentForm == null)
                {
                    _log.Debug("ShowClientsList - brak okna rodzica, pomijam wyświetlenie listy klientów.");
                    f.Dispose();
                    return;
                }
                viewContext.ViewManager.ShowModal(this.parentForm, f);
            }
        }

        /// <summary>
        /// Same gating as ShowClientsList, but checks the chat right and opens the chat view.
        /// </summary>
        public void ShowChat()
        {
            if (((IParametryOperatora)optimaContext.OptimaAccess.LoginInfo.OperatorParam).iKsg24_PrawoDoKorespondowaniaZKlientamiBiura == 0)
                throw new OptimaMessageException(OptimaMessageId.Iks24BrakPrawaDoChatu);

            bool urodzenieSieUdalo = true;

            bool asyncStarted = true;

            bool unauthorized = IsUnauthorizedAccess();

            if (optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null || unauthorized)
            {
                urodzenieSieUdalo = PrepareAndShowiKsg24OrSSOLoginView(unauthorized, false, out asyncStarted, true);
            }
            if (urodzenieSieUdalo || !asyncStarted)
            {
                var f = new iKsg24ChatView(viewContext);
                if (this.parentForm == null)
                {
                    _log.Debug("ShowChat - brak okna rodzica, pomijam wyświetlenie chatu.");
                    f.Dispose();
                    return;
                }
                viewContext.ViewManager.ShowModal(this.parentForm, f);
            }
        }
        /// <summary>
        /// Przejscie do naszego darmowego programu Betterfly
        /// </summary>
        public void GoToBetterfly()
        {
            // Unlike ShowClientsList, being offline raises an error instead of opening anything. A
            // login that produces no session while online simply returns without a message.
            bool urodzenieSieUdalo = true;
            bool asyncStarted = true;
            bool unauthorized = IsUnauthorizedAccess();

            if (optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null || unauthorized)
            {
                urodzenieSieUdalo = PrepareAndShowiKsg24OrSSOLoginView(unauthorized, false, out asyncStarted, true);
            }

            if (urodzenieSieUdalo && asyncStarted)
            {
                // A null response or an empty RedirectUrl is treated as a service error.
                iKsiegowosc24Service.BetterflyAccessResponse bfResponse = BetterflyHelper.GetBetterflyAccess(optimaContext);
                if (bfResponse == null || string.IsNullOrEmpty(bfResponse.RedirectUrl))
                {
                    _log.Error("Nie udało się uzyskać adresu przekierowania do Betterfly (pusta lub błędna odpowiedź serwisu iKsiegowosc24)");
                    throw new OptimaMessageException(OptimaMessageId.Iks24BetterflyServiceError);
                }
                urlRunner ??= new UrlRunner(optimaContext);
                urlRunner.Run(bfResponse.RedirectUrl, "");
            }
            else if (!asyncStarted)
            {
                _log.Error("Brak połączenia z internetem przy przejściu do Betterfly w iKsiegowosc24");
                throw new OptimaMessageException(OptimaMessageId.Iks24BetterflyServiceError);
            }
        }
        #endregion
        #region Powiadomienia
        private AccountOfficeHelper GetAccountOfficeHelper()
        {
            if (accountOfficeHelper == null)
                accountOfficeHelper = new AccountOfficeHelper(optimaContext);
            return accountOfficeHelper;
        }

        /// <summary>
        /// Always false in BRMode. The conditions short-circuit left to right, so
        /// IWDHelper.IwdOnServerActivated is called only when the operator right is set, the
        /// company is an accounting office and BazaBRID is non-zero.
        /// </summary>
        public bool CheckIfNotificationsAvaliable()
        {
            if (optimaContext.OptimaAccess.BRMode) return false;

            var accountOfficeHelper = GetAccountOfficeHelper();
            return ((IParametryOperatora)optimaContext.OptimaAccess.LoginInfo.OperatorParam).iKsg24_PrawoDoPowiadomienOPotencjalnychKlientach != 0 //Czy mamy dostęp do usługi powiadomień o potencjalnych klientach
                    && accountOfficeHelper.IsAccountingOffice   //Nie interesuje nas nic dopóki nie mamy do czynienia z biurem
                    && accountOfficeHelper.BazaBRID != 0    //Dodatkowy warunek, na wszelki wypadek
                    && IWDHelper.IwdOnServerActivated(optimaContext);//Czy jest aktywowana usługa IWD na firmie
        }

        /// <summary>
        /// Brings listening in line with CheckIfNotificationsAvaliable. If notifications are
        /// allowed and no object exists, StartService runs, and CreateIKsiegowosc24ServiceObject
        /// starts listening once the object is built. If they are allowed and not yet listening,
        /// listening starts. If they are not allowed and listening is on, it stops.
        /// </summary>
        public void StartStopNotifications()
        {
            var iKsiegowosc24Service = optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service;

            var activateIwd = CheckIfNotificationsAvaliable();

            if (activateIwd)
            {
                if (iKsiegowosc24Service == null)
                    StartService(true);
                else if (!iKsiegowosc24Service.IsNotificationStarted)
                    StartListeningForNotifications();
            }
            else if(iKsiegowosc24Service?.IsNotificationStarted == true)
            {
                StopListeningForNotifications();
            }
        }

        /// <summary>
        /// This is async void: the caller regains control at the first await, and every exception,
        /// including one from the awaited start, is caught and only logged. A listener that is
        /// already running is stopped first. urlRunner is created before the handlers are attached,
        /// so the alert click handler always has a runner.
        /// </summary>
        async void StartListeningForNotifications()
        {
            if (!CheckIfNotificationsAvaliable()) return;

            try
            {
                urlRunner = new UrlRunner(optimaContext);

                var iKsiegowosc24Service = optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service;

                if (iKsiegowosc24Service?.IsNotificationStarted == true)
                {
                    StopListeningForNotifications();
                }
                if (!subscribedToNotifications)
                {
                    SubscribeToNotifications();
                }

                await iKsiegowosc24Service.StartListeningNotificationsAsync();
                notificationSystemName = optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.NotificationSystemName;
                _log.Debug($"✅ Notifications started successfully ({notificationSystemName})");
            }
            catch (Exception ex)
            {
                LogNotificationsServerError(ex);
            }
        }

        private void StopListeningForNotifications()
        {
            var iKsiegowosc24Service = OptimaContext.Instance.OptimaAccess.GlobalVariables.iKsiegowosc24Service;
            if (iKsiegowosc24Service != null && iKsiegowosc24Service.IsNotificationStarted)
            {
                try
                {
                    // Task.Run runs the async stop on a pool thread, so its continuations do not
                    // need the calling thread's synchronization context while Wait blocks that
                    // thread. Failures, which Wait wraps in an AggregateException, are logged and
                    // not rethrown.
                    Task.Run(() => iKsiegowosc24Service.StopListeningNotificationsAsync()).Wait();
                    _log.Debug($"Notifications stopped ({notificationSystemName})");
                }
                catch (Exception ex)
                {
                    _log.Error($"Error stopping notifications ({notificationSystemName})", ex);
                }
            }
        }

        /// <summary>
        /// Does nothing when there is no global object, which leaves subscribedToNotifications
        /// false.
        /// </summary>
        private void SubscribeToNotifications()
        {
            var iKsiegowosc24Service = optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service;
            if (iKsiegowosc24Service != null)
            {
                iKsiegowosc24Service.SubscribeToOnTicketReceivedEvent(TicketReceived);
                iKsiegowosc24Service.SubscribeToOnTicketReceivingErrorEvent(TicketReceivingError);
                iKsiegowosc24Service.SubscribeToOnConnectedEvent(NotificationsServerConnected);
                iKsiegowosc24Service.SubscribeToOnDisconnectedEvent(NotificationsServerDisconnected);
                _log.Debug($"Notifications events subscribed ({notificationSystemName})");
                subscribedToNotifications = true;
                subscribedToNotificationService = iKsiegowosc24Service;
            }
        }

        private void UnsubscribeFromNotifications()
        {
            // Prefers the object the handlers were attached to and falls back to the current
            // global object only when none is recorded.
            var iKsiegowosc24Service = subscribedToNotificationService ??
                                       optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service;
            if (iKsiegowosc24Service != null)
            {
                iKsiegowosc24Service.UnsubscribeFromTicketReceivedEvent(TicketReceived);
                iKsiegowosc24Service.UnsubscribeFromOnTicketReceivingErrorEvent(TicketReceivingError);
                iKsiegowosc24Service.UnsubscribeFromConnectedEvent(NotificationsServerConnected);
                iKsiegowosc24Service.UnsubscribeFromDisconnectedEvent(NotificationsServerDisconnected);
                _log.Debug($"Notifications events unsubscribed ({notificationSystemName})");
                subscribedToNotifications = false;
                subscribedToNotificationService = null;
            }
        }

        /// <summary>
        /// Shows the first-connection alert only once per operator. After it is shown, the flag is
        /// cleared and the setting is saved, so later reconnects only log.
        /// </summary>
        private void NotificationsServerConnected(ConnectedInfo connectedInfo)
        {
            if (bConnectedInfoNotShownBefore)
            {
                InvokeOnOurCulture(() => viewContext.AlertManager.ShowAlert(AlertSeverity.Info, iKsiegowosc24Resources.Notifications_Connected_Title, iKsiegowosc24Resources.Notifications_Connected_Body, null));
                bConnectedInfoNotShownBefore = false;
                MarkNotificationAsShown();
            }

            _log.Debug($"🔗 Connected to notifications system ({notificationSystemName}): " + connectedInfo.ConnectionId);
        }
        /// <summary>
        /// Mapping of the stored value: "0" means not shown before, any other integer such as "1"
        /// means already shown, and missing or non-numeric text means not shown before.
        /// </summary>
        private void SetbConnectedInfoShown()
        {
            string oprVal = viewContext.GlobalSettings.Operator[ConnectedInfoShownSettingName];

            if (int.TryParse(oprVal, out int val))
            {
                //jesli wartosc to 0
                bConnectedInfoNotShownBefore = val == 0;
            }
            else
            {
                bConnectedInfoNotShownBefore = true;
            }
        }
        private void MarkNotificationAsShown()
        {
            viewContext.GlobalSettings.Operator[ConnectedInfoShownSettingName] = "1";
        }
        /// <summary>
        /// Keyed by operator id, so operator 7 gets the key iKsg24_ConnectedInfoShown_7 and each
        /// operator sees the alert once.
        /// </summary>
        private string ConnectedInfoShownSettingName
        {
            get { return $"iKsg24_ConnectedInfoShown_{optimaContext.LoginData.OperatorId}"; }
        }
        /// <summary>
        /// The alert's click handler opens the potential clients panel; the ticket details go only
        /// to the log.
        /// </summary>
        private void TicketReceived(Ticket ticket)
        {
            InvokeOnOurCulture(() => viewContext.AlertManager.ShowAlert(AlertSeverity.Info, iKsiegowosc24Resources.Notifications_TicketReceived_NewClient_Title, iKsiegowosc24Resources.Notifications_TicketReceived_NewClient_Body, NotificationsAlert_Click));
            _log.Debug("Received notification ticket: " + ticket.TicketId + " - " + PrepareNofiticationDescription(ticket));
        }

        /// <summary>
        /// Example: CompanyStartupIntent "no" with AccountingService "remote" gives "Nowy klient -
        /// nie ma firmy (zdalna obsługa)". Any AccountingService other than "remote" gets the
        /// second suffix, and an unknown intent gets the default text.
        /// </summary>
        private string PrepareNofiticationDescription(Ticket ticket)
        {
            string text1 = ticket.CompanyStartupIntent switch
            {
                "yes" => "chce założyć firmę",
                "alreadyHave" => "ma już firmę",
                "no" => "nie ma firmy",
                _ => "nieznany status",
            };

            string text2 = ticket.AccountingService == "remote" ? "(zdalna obsługa)" : "(zdalna + stacjonarna)";
            return $"Nowy klient - {text1} {text2}";
        }

        /// <summary>
        /// Shows a warning with no title and no click action.
        /// </summary>
        private void TicketReceivingError(Exception ex)
        {
            string message = iKsiegowosc24Resources.Notifications_TicketReceivingError_NewClient;
            InvokeOnOurCulture(() => viewContext.AlertManager.ShowAlert(AlertSeverity.Warning, null, message, null));
            _log.Error("Error receiving notification ticket", ex);
        }
        /// <summary>
        /// A null exception marks a normal disconnect and is only logged. A disconnect with an
        /// error also raises a warning, unless the application is shutting down.
        /// </summary>
        private void NotificationsServerDisconnected(Exception ex)
        {
            if (ex != null)
            {
                if (!bShutDownInProgress)
                    InvokeOnOurCulture(() => viewContext.AlertManager.ShowAlert(AlertSeverity.Warning, iKsiegowosc24Resources.Notifications_DisconnectionError_Title, iKsiegowosc24Resources.Notifications_DisconnectionError_Body, null));

                _log.Error($"❌ Disconnection error from notifications system ({notificationSystemName})", ex);
            }
            else
                _log.Debug($"❌ Disconnected from notifications system ({notificationSystemName})");
        }

        /// <summary>
        /// Runs the action through the main-thread invoker when the current thread needs
        /// marshalling, otherwise runs it directly. On the direct path a null action is ignored.
        /// </summary>
        private void InvokeOnOurCulture(Action action)
        {
            if (optimaContext != null && optimaContext.MainThreadInvoker != null && optimaContext.MainThreadInvoker.InvokeRequired)
            {
                optimaContext.MainThreadInvoker.Invoke(action);
            }
            else
            {
                action?.Invoke();
            }
        }
        /// <summary>
        /// Uses urlRunner, which StartListeningForNotifications creates before attaching the
        /// handler that leads here.
        /// </summary>
        private void OpenPotentialClientsPanel()
        {
            urlRunner.Run("https://panel.iksiegowosc24.pl/potencjalni-klienci/nowi", "");
        }
        private void NotificationsAlert_Click(object sender, HtmlAlertClickEventArgs e)
        {
            OpenPotentialClientsPanel();
        }
        #endregion

        #region Opcja opt.AF
        /// <summary>
        /// Pobranie flagi oznaczającej czy paczki OCR z tej firmy mają trafiać do wspólnego obszaru do przetwarzania paczek OCR.  <br/>
        /// działanie:
        /// <list type="bullet">
        /// <item>0 - Opcja wyłączona</item>
        /// <item>1 - Wspólny obszar do przetwarzania paczek OCR - opcja włączona</item>
        /// </list>
        /// </summary>
        /// <param name="userCancelled">Czy użytkownik przerwał operację, jeżeli tak to zwracany parametr powinien być ignorowany</param>
        /// <returns>Ustawienie dla bieżącej firmy</returns>
        public bool GetOCRPackageSharing(out bool userCancelled)
        {
            // There are three outcomes. With a session, the flag is read from the service. With no
            // internet connection, the method throws. If the login flow ran online but produced no
            // session, userCancelled is set and false is returned. Errors from the service call
            // are logged and rethrown as a message exception.
            bool urodzenieSieUdalo = true;
            bool asyncStarted = true;
            userCancelled = false;
            bool unauthorized = IsUnauthorizedAccess();

            if (optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null || unauthorized)
            {
                urodzenieSieUdalo = PrepareAndShowiKsg24OrSSOLoginView(unauthorized, false, out asyncStarted, true);
            }

            if (urodzenieSieUdalo && asyncStarted)
            {
                try
                {
                    var result = optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetOCRPackageSharing();
                    return result.ShareOcrPacketWithClients;
                }
                catch (Exception e)
                {
                    _log.Error("Wystąpił błąd przy pobieraniu CRPackageSharing w iKsiegowosc24", e);
                    throw new OptimaMessageException(OptimaMessageId.Iks24BetterflyServiceError);
                }
            }
            else if (!asyncStarted)
            {
                _log.Error("Wystąpił błąd przy pobieraniu CRPackageSharing w iKsiegowosc24");
                throw new OptimaMessageException(OptimaMessageId.Iks24BetterflyServiceError);
            }

            //jest to cancel
            userCancelled = true;
            return false;
        }
        /// <summary>
        /// Ustawienie flagi oznaczającej czy paczki OCR z tej firmy mają trafiać do wspólnego obszaru do przetwarzania paczek OCR.  <br/>
        /// działanie:
        /// <list type="bullet">
        /// <item>0 - Opcja wyłączona</item>
        /// <item>1 - Wspólny obszar do przetwarzania paczek OCR - opcja włączona</item>
        /// </list>
        /// </summary>
        /// <param name="value"></param>
        /// <returns>Ustawienie dla bieżącej firmy</returns>
        public bool SetOCRPackageSharing(bool value)
        {
            // Returns true only when the service result has a non-null Success. Every other path
            // throws, including a cancelled login, no connection and a null Success, so this
            // method never returns false.
            bool urodzenieSieUdalo = true;
            bool asyncStarted = true;
            bool unauthorized = IsUnauthorizedAccess();

            if (optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null || unauthorized)
            {
                urodzenieSieUdalo = PrepareAndShowiKsg24OrSSOLoginView(unauthorized, false, out asyncStarted, true);
            }

            if (urodzenieSieUdalo && asyncStarted)
            {
                try
                {
                    var result = optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.SetOCRPackageSharing(value);
                    if (result.Success != null)
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                    _log.Error("Wystąpił błąd przy ustawianiu CRPackageSharing w iKsiegowosc24", e);
                    throw new OptimaMessageException(OptimaMessageId.Iks24BetterflyServiceError);
                }
            }

            _log.Error("Wystąpił błąd przy ustawianiu CRPackageSharing w iKsiegowosc24");
            throw new OptimaMessageException(OptimaMessageId.Iks24BetterflyServiceError);
        }
        #endregion

        #region Metody prywatne
        /// <summary>
        /// Returns true only when a service object was created inside the wait window. In the
        /// restart path, that object must also have passed its probe or been replaced after an
        /// interactive login. asyncStarted is false only when there is no internet connection,
        /// which ends the method before any SSO call.
        /// </summary>
        private bool PrepareAndShowiKsg24OrSSOLoginView(bool restart, bool calledForNotifications, out bool asyncStarted, bool showSSOLoginView = true)
        {
            bool success = true;
            asyncStarted = true;

            if (restart)
            {
                _log.Debug("Restarting service after UnauthorizedAccessException error");
            }

            if (!InternetConnectionChecker.IsInternetConnected())
            {
                asyncStarted = false;
                return false;
            }

            // Both variables are captured by the delegate given to StartOpenWait and read after it
            // returns. Exceptions inside the delegate are only logged, so a failure appears as a
            // false return.
            Exception exceptionToThrowAfter = null;
            bool userDidNotCancel = false;

            optimaContext.LogManager.StartOpenWait(iKsiegowosc24Resources.ConnectingToDalnerixServer, delegate
            {
                try
                {
                    string iKsiegowosc24Url = "";
                    string urlWithGtwToken = "";

                    SSOHelper.SetupUrls(SSORodzajUslugi.IKsg24oAPIAFService, ref iKsiegowosc24Url, ref urlWithGtwToken);

                    SSOService ssoService = new SSOService(optimaContext);

                    bool tokenOK = false;
                    // Stored SSO account path: asks for a token-bearing URL without a dialog,
                    // passing restart so a fresh token can be requested.
                    if (ssoService.HasAccount)
                    {
                        string serviceLogin = ((IParametryOperatora)optimaContext.LoginData.Login.OperatorParam).SSOLogin;
                        string serviceHaslo = "";

                        SSODialogResult result = ssoService.PrepareServiceURL(serviceLogin, serviceHaslo, iKsiegowosc24Url, restart, out urlWithGtwToken);

                        tokenOK = result == SSODialogResult.OK;

                        // Logs only whether a token URL exists and masks its value.
                        _log.Debug($"urlWithGtwToken = {(string.IsNullOrEmpty(urlWithGtwToken) ? "" : "***")}, done = {tokenOK}");

                        // In restart mode the new object is probed right away. If the service
                        // still rejects it, the stored SSO token is cleared and tokenOK becomes
                        // false, so the flow falls through to the dialog when that is allowed. If
                        // the service accepts it, the method is done.
                        if (tokenOK && restart)
                        {
                            _log.Debug($"Creating new iKsiegowosc24Service object in restart mode, with new urlWithGtwToken");

                            CreateIKsiegowosc24ServiceObject(iKsiegowosc24Url, urlWithGtwToken);

                            if (IsUnauthorizedAccess())
                            {
                                ((IParametryOperatora)optimaContext.LoginData.Login.OperatorParam).SSOToken = null;
                                tokenOK = false;
                            }
                            else
                            {
                                userDidNotCancel = true; 
                                return;
                            }

                        }
                    }

                    // The dialog is reached when there is no stored account, the token request
                    // failed or the restart probe failed. With showSSOLoginView false, any of
                    // these becomes a silent failure.
                    if (showSSOLoginView && !tokenOK)
                    {
                        _log.Debug($"Showing SSOLoginView...");

                        ssoService.Reset();

                        SSOLoginView ssoLoginView = new SSOLoginView(viewContext);

                        //Tu podajemy oryginalne dane...
                        ssoLoginView.RodzajUslugi = SSORodzajUslugi.IKsg24oAPIAFService;
                        ssoLoginView.Url = iKsiegowosc24Url;
                        ssoLoginView.OpenWebrowserAfterSuccess = false;
                        ssoLoginView.CalledForNotifications = calledForNotifications;

                        ssoLoginView.ShowDialog();

                        if (ssoLoginView.ActionAfter == SSODialogResult.OK)
                        {
                            urlWithGtwToken = ssoLoginView.UrlWithGtwToken;
                            tokenOK = true;
                        }
                    }

                    // Reached with a token from either the stored account (non-restart) or the
                    // dialog. Creating the object here marks the call as successful.
                    if (tokenOK)
                    {
                        CreateIKsiegowosc24ServiceObject(iKsiegowosc24Url, urlWithGtwToken);

                        userDidNotCancel = true;
                        return;
                    }
                }
                catch (Exception e)
                {
                    exceptionToThrowAfter = e;
                }
            });

            if (exceptionToThrowAfter != null)
            {
                _log.Error("Wystąpił błąd przy inicjalizacji iKsiegowosc24Helper", exceptionToThrowAfter);
            }

            return userDidNotCancel;
        }
        private void CreateIKsiegowosc24ServiceObject(string iKsiegowosc24Url, string urlWithGtwToken)
        {
            _log.Debug($"Creating new iKsiegowosc24Service object");

            // Assigning the global object and stamping verifiedUntil makes the new session count
            // as freshly verified for VerificationTtl.
            optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service = new iKsiegowosc24Service.iKsiegowosc24Service(SSOService.IsProdEnv, urlWithGtwToken, iKsiegowosc24Url, null, true, true);
            verifiedUntil = DateTime.UtcNow;

            // Cleared so that StartListeningForNotifications subscribes to this new object's
            // events instead of relying on an earlier subscription.
            subscribedToNotifications = false;
            if (CheckIfNotificationsAvaliable())
            {
                StartListeningForNotifications();
            }

            // The static AlertManager of both sync classes is set again each time an object is
            // created.
            IKsiegowosc24SyncOperators.AlertManager = viewContext.AlertManager;
            IKsiegowosc24SyncClients.AlertManager = viewContext.AlertManager;
        }

        #region Pomocnicze powiadomienia
        private void LogNotificationsServerError(Exception ex)
        {
            _log.Error($"❌ Notifications start failed ({notificationSystemName})", ex);
        }
        #endregion

        #endregion

        #region Implementacja IDisposable
        /// <summary>
        /// Setting bShutDownInProgress before Dispose means the disconnection caused by closing the
        /// application raises no warning alert.
        /// </summary>
        public void DisposeWhenClosingApp()
        {
            bShutDownInProgress = true;
            Dispose();
        }

        /// <summary>
        /// Detaches the event handlers and forgets the form but, unlike Dispose, keeps the shared
        /// service object alive. Errors are only logged at debug level.
        /// </summary>
        public void DetachFromForm()
        {
            try
            {
                if (subscribedToNotifications)
                {
                    UnsubscribeFromNotifications();
                }
                subscribedToNotificationService = null;
                parentForm = null;
            }
            catch (Exception ex)
            {
                _log.Debug("iKsg24APIHelper.DetachFromForm - błąd przy odpinaniu od okna", ex);
            }
        }

        /// <summary>
        /// Clears the shared global service object, so disposing any instance ends the session for
        /// every user of it. The holder is reset only when Current is still this instance, which
        /// leaves a newer registered helper in place.
        /// </summary>
        public void Dispose()
        {
            ClearServiceAndNotifications();

            // Wyrejestruj ensurer tylko gdy jestesmy aktualnie zarejestrowani (Current == this).
            if (sessionEnsurerHolder != null && ReferenceEquals(sessionEnsurerHolder.Current, this))
                sessionEnsurerHolder.Current = null;
        }
        #endregion
    }
}
