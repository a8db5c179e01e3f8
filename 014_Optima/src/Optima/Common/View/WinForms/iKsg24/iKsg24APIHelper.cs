/*
 * Keeps one iKsiegowosc24 service object in a shared global slot on the Optima context, building
 * it through SSO login when it is missing or the server rejects it. Each entry point first calls
 * UnauthorizedAccess, which probes an existing service with GetSession. If the slot is empty or
 * the probe reports an authorization failure, _createServiceIfNeeded silently reuses the
 * operator's SSO account or falls back to the SSO login dialog, then stores a new service. The
 * view methods then open modal windows, and the OCR sharing methods call the service and turn
 * failures into OptimaMessageException. ClearService empties the slot so the next call rebuilds
 * it.
 */
using System;
using System.Windows.Forms;
using Optima.Common.Logic;
using log4net;
using CDNBase;
using iKsiegowosc24Service;
using Optima.Common.View.WinForms.SSO;
using System.ServiceModel;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;


using iKsg24KlienciListaView = Optima.Common.View.WinForms.iKsg24.iKsg24KlienciListaView;
namespace Optima.Common.View.WinForms.iKsg24
{
    /// <summary>
    /// iKsiegowość24 API Helper
    /// </summary>
    public class iKsg24APIHelper
    {
        /// <summary>
        /// Supplies the shared service slot in OptimaAccess.GlobalVariables and the operator
        /// parameters that hold the access rights and SSO login.
        /// </summary>
        private OptimaContext _optimaContext;
        private ViewContext _viewContext;
        /// <summary>
        /// Owner window for the modal client list and chat views.
        /// </summary>
        private Form _form;
        private static readonly ILog _log = LogManager.GetLogger(typeof(iKsg24APIHelper));

        /// <summary>
        /// konstruktor
        /// </summary>
        public iKsg24APIHelper(OptimaContext _optimaContext, ViewContext _viewContext, Form _form)
        {
            this._optimaContext = null;
            this._viewContext = null;
            this._form = null;

            this._optimaContext = _optimaContext;
            this._viewContext = _viewContext;
            this._form = _form;
        }

        /// <summary>
        /// Metoda tworząca obiekt iKsiegowosc24Service i zapisująca go w polu optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.
        /// </summary>
        public void CreateService(bool _restart = false)
        {
            if (_restart)
                _log.Debug("Creating service in RESTART mode");
            else
                _log.Debug("Creating service");

            bool iFinished = true;
            // The success result and the out flag are both discarded, so a failure here shows only
            // in the log and in the state of the global slot.
            _createServiceIfNeeded(_restart, out iFinished);
        }

        /// <summary>
        /// Metoda usuwająca obiekt iKsiegowosc24Service (nowe połączenie zostanie utworzone przy kolejnej próbie połączenia)
        /// </summary>
        public static void ClearService()
        {
            _log.Debug("Clearing service");
            // Works on the static singleton context rather than an instance field, so it can be
            // called without a helper object.
            Optima.Common.Logic.OptimaContext.Instance.OptimaAccess.GlobalVariables.iKsiegowosc24Service = null;
        }

        /// <summary>
        /// Metoda wymuszająca stworzenie nowego połączenia z serwerem
        /// </summary>
        public void RestartService()
        {
            _log.Debug("Restarting service");
            ClearService();
            // Passing true makes _createServiceIfNeeded ask SSO for a fresh token and check the
            // new service at once.
            CreateService(true);
        }

        public void ShowClientsList()
        {
            // A right value of 0 means no access; the exception is thrown before any connection or
            // login is attempted.
            if (((IParametryOperatora)_optimaContext.OptimaAccess.LoginInfo.OperatorParam).iKsg24_PrawoDoPrzegladaniaIDodawaniaKlientow == 0)
            {
                throw new OptimaMessageException(OptimaMessageId.OperatorNoRightsForClientsListInIKsiegowosc24Service);
            }
            bool iKsgLogged = true;
            bool iFinished = true;
            // True only when an existing service answered with an authorization error; it is
            // passed on as restart mode so SSO fetches a new token.
            bool skipSSOCheck = UnauthorizedAccess();
            if ((_optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null) || skipSSOCheck)
            {
                iKsgLogged = _createServiceIfNeeded(skipSSOCheck, out iFinished);
            }

            // The view also opens when iFinished is false, which happens only with no internet
            // connection. A login the user cancels gives false and true, so nothing opens. An
            // authorized existing service keeps both defaults at true.
            if (iKsgLogged || !iFinished)
            {
                iKsg24KlienciListaView cv = new iKsg24KlienciListaView(_viewContext);
                _viewContext.ViewManager.ShowModal(_form, cv);
            }
        }

        public void ShowChat()
        {
            // Same gate as the client list, but using the right for corresponding with office
            // clients.
            if (((IParametryOperatora)_optimaContext.OptimaAccess.LoginInfo.OperatorParam).iKsg24_PrawoDoKorespondowaniaZKlientamiBiura == 0)
            {
                throw new OptimaMessageException(OptimaMessageId.OperatorNoRightsForChatInIKsiegowosc24Service);
            }
            bool iKsgLogged = true;
            bool iFinished = true;
            bool skipSSOCheck = UnauthorizedAccess();
            if ((_optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null) || skipSSOCheck)
            {
                iKsgLogged = _createServiceIfNeeded(skipSSOCheck, out iFinished);
            }

            // Same rule as the client list: shown when logged in or offline, skipped when login
            // was cancelled.
            if (iKsgLogged || !iFinished)
            {
                iKsg24ChatView cv = new iKsg24ChatView(_viewContext);
                _viewContext.ViewManager.ShowModal(_form, cv);
            }
        }

        /// <summary>
        /// Returns the server's sharing flag. It sets _userCancelled and returns false when the
        /// connection exists but no service was created, and throws when offline or when the
        /// service call fails.
        /// </summary>
        public bool GetOCRPackageSharing(out bool _userCancelled)
        {
            bool iKsgLogged = true;
            bool iFinished = true;
            _userCancelled = false;
            bool skipSSOCheck = UnauthorizedAccess();
            if ((_optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null) || skipSSOCheck)
            {
                iKsgLogged = _createServiceIfNeeded(skipSSOCheck, out iFinished);
            }

            // Unlike the view methods, this needs both a successful login and a completed attempt
            // before calling the server.
            if (iKsgLogged && iFinished)
            {
                try
                {
                    return _optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetOCRPackageSharing().ShareOcrPacketWithClients;
                }
                catch (Exception ex)
                {
                    _log.Error("Wystąpił błąd przy pobieraniu CRPackageSharing w iKsiegowosc24", ex);
                    throw new OptimaMessageException(OptimaMessageId.ErrorRetrievingOCRPackageSharing);
                }
            }
            else
            {
                // Here iFinished is false only because the internet check failed.
                if (!iFinished)
                {
                    _log.Error("Wystąpił błąd przy pobieraniu CRPackageSharing w iKsiegowosc24");
                    throw new OptimaMessageException(OptimaMessageId.ErrorRetrievingOCRPackageSharing);
                }
                else
                {
                    // Also reached when an exception inside the SSO step was caught and logged,
                    // because that leaves the success flag false with the attempt marked finished.
                    _userCancelled = true;
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns true only when the server's response carries a non-null Success. Offline state,
        /// cancelled login, a null Success and exceptions all end in an OptimaMessageException with
        /// the retrieval message id.
        /// </summary>
        public bool SetOCRPackageSharing(bool _value)
        {
            bool iKsgLogged = true;
            bool iFinished = true;
            bool skipSSOCheck = UnauthorizedAccess();
            if ((_optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null) || skipSSOCheck)
            {
                iKsgLogged = _createServiceIfNeeded(skipSSOCheck, out iFinished);
            }

            if (iKsgLogged && iFinished)
            {
                try
                {
                    var response = _optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.SetOCRPackageSharing(_value);
                    // A null Success falls out of the try block to the shared throw below.
                    if (response.Success != null)
                        return true;
                }
                catch (Exception ex)
                {
                    _log.Error("Wystąpił błąd przy ustawianiu CRPackageSharing w iKsiegowosc24", ex);
                    throw new OptimaMessageException(OptimaMessageId.ErrorRetrievingOCRPackageSharing);
                }
            }
            // Shared exit for a failed or cancelled login, no connection, or a response without
            // Success.
            _log.Error("Wystąpił błąd przy ustawianiu CRPackageSharing w iKsiegowosc24");
            throw new OptimaMessageException(OptimaMessageId.ErrorRetrievingOCRPackageSharing);
        }

        /// <summary>
        /// Returns true only when a new service object was stored in the global slot. _finished is
        /// set false only when there is no internet connection.
        /// </summary>
        private bool _createServiceIfNeeded(bool restart, out bool _finished)
        {
            if (restart)
                _log.Debug("Restarting service after UnauthorizedAccessException error");

            _finished = true;

            // Offline, it returns before any wait window or login dialog is shown.
            if (!InternetConnectionChecker.IsInternetConnected())
            {
                _finished = false;
                return false;
            }

            Exception subException = null;
            bool succeeded = false;
            // The login work runs inside a wait message. Its exceptions are caught inside the
            // lambda and kept in subException, so none propagates out of this method.
            _optimaContext.LogManager.StartOpenWait(Properties.iKsiegowosc24Resources.ConnectingToDalnerixServer, () =>
            {
                try
                {
                    string serviceURL = "";
                    string websiteURL = "";
                    // Fills serviceURL, which is used both for the token request and for the
                    // service constructor.
                    SSOHelper.SetupUrls(SSORodzajUslugi.iKsiegowosc24, ref serviceURL, ref websiteURL);

                    string resultOfPrepareServiceURL = string.Empty;
                    SSOService sso = new SSOService(_optimaContext);
                    bool result = false;
                    bool flag = false;
                    // With a stored SSO account it first tries to get a tokenized URL without a
                    // dialog, using the operator's SSO login and an empty password.
                    if (sso.HasAccount)
                    {
                        string login = ((IParametryOperatora)_optimaContext.LoginData.Login.OperatorParam).SSOLogin;
                        string pass = string.Empty;
                        
                        var ret = sso.PrepareServiceURL(login, pass, serviceURL, restart, out resultOfPrepareServiceURL);
                        // Only the Zakoncz result counts as success; any other result leads to the
                        // login dialog.
                        result = ret == SSODialogResult.Zakoncz;
                        _log.Debug($"urlWithGtwToken received = {!string.IsNullOrEmpty(resultOfPrepareServiceURL)}, done = {result}");
                        // In restart mode the new service is stored and probed at once. If it is
                        // still rejected, the operator's SSO token is cleared and result is reset
                        // so the dialog runs. Otherwise flag stops a second construction below.
                        if (result && restart)
                        {
                            _log.Debug("Creating new iKsiegowosc24Service object in restart mode, with new urlWithGtwToken");
                            _optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service = new iKsiegowosc24Service.iKsiegowosc24Service(SSOService.IsProdEnv, resultOfPrepareServiceURL, serviceURL, null, true, true);
                            if (UnauthorizedAccess())
                            {
                                ((IParametryOperatora)_optimaContext.LoginData.Login.OperatorParam).SSOToken = null;
                                result = false;
                            }
                            else
                            {
                                flag = true;
                                succeeded = true;
                            }
                        }
                    }

                    // Reached when there is no SSO account, the silent preparation failed, or the
                    // restarted service was still unauthorized.
                    if (!result)
                    {
                        _log.Debug("Showing SSOLoginView...");
                        sso.Reset();

                        Optima.Common.View.WinForms.SSOLoginView sv = new Optima.Common.View.WinForms.SSOLoginView(_viewContext);
                        sv.RodzajUslugi = SSORodzajUslugi.iKsiegowosc24;
                        sv.Url = serviceURL;
                        sv.OpenWebrowserAfterSuccess = false;
                        sv.ShowDialog();
                        // Any other dialog outcome leaves result false, so the method returns
                        // false with _finished true, which callers read as cancellation.
                        if (sv.ActionAfter == SSODialogResult.Zakoncz)
                        {
                            resultOfPrepareServiceURL = sv.UrlWithGtwToken;
                            result = true;
                        }
                    }

                    // Builds the service for a silent non-restart success or a dialog login;
                    // skipped when the restart branch already stored and checked one.
                    if (result && !flag)
                    {
                        _log.Debug("Creating new iKsiegowosc24Service object");
                        _optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service = new iKsiegowosc24Service.iKsiegowosc24Service(SSOService.IsProdEnv, resultOfPrepareServiceURL, serviceURL, null, true, true);
                        succeeded = true;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is kept and logged after the wait instead of rethrown, so the
                    // method returns false.
                    subException = ex;
                }
            });


            if (subException != null)
            {
                _log.Error("Wystąpił błąd przy inicjalizacji iKsiegowosc24Helper", subException);
            }

            return succeeded;
        }

        /// <summary>
        /// Metoda sprawdzająca czy dostęp do iKsg24 został odrzucony (true -> brak autoryzacji)
        /// </summary>
        public bool UnauthorizedAccess()
        {
            // Calls the server through GetSession on every check. With an empty slot it returns
            // false without any call, so callers then take the null-slot path to creation.
            _log.Debug("Checking Unauthorized Access");
            if (_optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null)
            {
                _log.Debug("Checking Unauthorized Access - exiting because of optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service == null");
                return false;
            }

            try
            {
                _optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetSession();
            }
            catch (Exception ex)
            {
                // Detects the authorization error either thrown directly or wrapped once as the
                // inner exception; deeper nesting is not examined.
                if (ex is iKsiegowosc24Service.Errors.UnauthorizedAccessException || (ex.InnerException != null && ex.InnerException is iKsiegowosc24Service.Errors.UnauthorizedAccessException))
                {
                    _log.Error("Checking Unauthorized Access - NO ACCESS - UnauthorizedAccessException OCCURRED");
                    return true;
                }
                else
                {
                    // Any other error is logged but falls through to false, so callers keep the
                    // existing service and do not restart login.
                    _log.Error("Checking Unauthorized Access - NO ACCESS - OTHER ERROR OCCURRED:", ex);
                }
            }

            _log.Debug("Checking Unauthorized Access - ACCESS OK (returning false)");
            return false;
        }
    }
}
