/*
 * Performs an automatic login from the login view's startup parameters. It tries the standard
 * user-and-password path first and falls back to a domain-account login. TryAutoLogin maps
 * procedure ids to view ids and then calls TryStandardAutoLogin and, if needed, TryForceAutoLogin.
 * Both of these go through DoLogin, which runs DoSilentLogin and then either opens the requested
 * views with DoInitializeViews or clears connection pools. DoSilentLogin sets the HASP server and
 * initialises the application, stores a new LoginData on the presenter's context, and checks the
 * configuration database before logging in by domain (TryDomainAutoLogin, which may ask for a
 * company) or by user and password. The view, presenter and context given to the constructor are
 * shared by every step.
 */
namespace Optima.Common.View.WinForms.Login {
    #region using

using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Optima.Common.Logic;
using Optima.Common.Helpers;
using Optima.Common.Logic.Services;
using Microsoft.Win32;
using OPTIMA = Optima.Common;
using OPTIMAresource = Optima.Common.View.WinForms.Properties.Resources;
using Optima.Common.Messages;
using Optima.Common.View.MainViewInterfaces;
using Optima.Common.DomainAccount;
using Optima.Common.View.WinForms.Login;
using Optima.Common.log4netExtensions;
using log4net;

#endregion using

    /// <summary>
    /// Wykonuje automatyczne połączenie poprzez podane argumenty
    /// </summary>
    public class AutoLoginHelper {
        /// <summary>
        /// Login form whose StartupParameters drive every step; its OnLoginSuccessful is called
        /// once a login succeeds.
        /// </summary>
        private readonly IViewForLogin view;
        /// <summary>
        /// Presenter whose Context receives the LoginData, data context and licence selection
        /// created during login.
        /// </summary>
        private readonly OPTIMA.View.MainViewInterfaces.IPresenterForLogin presenter;
        /// <summary>
        /// Supplies the ViewManager used to create and show views, dialogs and error messages.
        /// </summary>
        private readonly ViewContext context;

        private readonly log4net.ILog logApplication;

        /// <summary>
        /// Konstruktor pomocnika
        /// </summary>
        /// <param name="view">Widok formy logowania</param>
        /// <param name="presenter">Presenter formy logowania</param>
        /// <param name="context">Kontekst aplikacji</param>
        public AutoLoginHelper(IViewForLogin view, OPTIMA.View.MainViewInterfaces.IPresenterForLogin presenter, ViewContext context) {

            this.view = view;
            this.presenter = presenter;
            this.context = context;

            logApplication = LogManager.GetLogger(GetType());
        }

        /// <summary>
        /// Metoda startowa
        /// </summary>
        /// <param name="noLoginToCompany"></param>
        /// <param name="noLicence"></param>
        /// <returns>true (jeśli połączenie się powiodło), w przeciwnym wypadku false</returns>
        public bool TryAutoLogin(bool noLoginToCompany = false, bool noLicence = false) {
            bool success = false;
            try {
                if (!success) {
                    // Procedure ids must be turned into view ids before logging in, because
                    // DoInitializeViews reads only ViewIds after a successful login.
                    AutoLoginHelperEnv();
                    success = TryStandardAutoLogin();
					if (!success) {
						// Reached when the standard attempt returns false, including when
						// StartupParameters is null or CanTryAutoLogin is false; the domain path
						// always runs with forced set to true.
						success = TryForceAutoLogin(noLoginToCompany, noLicence);
					}
                }

            } catch (Exception e) {
                // Exceptions not caught inside the steps, such as those rethrown by
                // TryDomainAutoLogin, are logged and shown here, and the method returns false.
                logApplication.ErrorSpec("Automatyczny login", e);
                context.ViewManager.ShowMessage(MessageType.Error, e.FullDescription(), OPTIMAresource.AutoLoginHelper_Automatyczny_login);
            }

            return success;
        }

        /// <summary>
        /// Dodaje widoki odpowiadające procedurom przekazanym z linii poleceń
        /// </summary>
        private void AutoLoginHelperEnv() {
            if(this.view.StartupParameters != null) {
                // Converted ids are appended after any ViewIds already present, so views listed
                // directly are opened first.
                this.view.StartupParameters.ProcedureIds.ForEach(a =>
                    this.view.StartupParameters.ViewIds.Add(context.ViewManager.ProcedureViewConverter.GetViewId(a)));
            }
        }

        /// <summary>
        /// Próbuje wykonać automatyczne połączenie sprawdzając czy użytkownik
        /// jest zalogowany w domenie
        /// </summary>
        /// <returns></returns>
		private bool TryForceAutoLogin(bool a, bool b) {
			// Only whether domain info for the current user is available matters; d is not passed
			// on, and a and b become DoLogin's cancel and noLicence.
			DomainAccountInfo d = DomainAccountInfo.GetCurrentUserInfo();
            return d != null && DoLogin(view.StartupParameters, true, a, b);
		}
		        /// <summary>
        /// Próbuje wykonać normalne automatyczne połączenie
        /// </summary>
        /// <returns></returns>
		private bool TryStandardAutoLogin() {
			if (view.StartupParameters == null) {return false;}
			else if (view.StartupParameters.CanTryAutoLogin) {
				// When login fails but ShowLogin is set, ShowLogin is cleared and true is
				// returned, so no domain fallback follows; with ShowLogin false the result is
				// false and TryForceAutoLogin runs.
				bool a= DoLogin(view.StartupParameters);
                if (!a) {
                    if (view.StartupParameters.ShowLogin) {
                        view.StartupParameters.ShowLogin = false;
                        return true;
                    }
                }
                return a;
			}else {return false;}
		}

        /// <summary>
        /// Wykonuje automatyczne połączenie poprzez wcześniej przygotowany obiekt StartupParameters
        /// </summary>
        /// <param name="startupParameters">Parametry połączenia</param>
        /// <param name="forced"></param>
        /// <param name="cancel"></param>
        /// <param name="noLicence"></param>
        /// <returns></returns>
		private bool DoLogin(StartupParameters startupParameters, bool forced = false, 
            bool cancel=false, bool noLicence = false) {
            
            // forced bypasses the CanTrySilentLogin check, and the && short-circuits, so
            // DoSilentLogin runs only when forced or when silent login is allowed.
            bool success = (forced || (startupParameters != null && startupParameters.CanTrySilentLogin)) && DoSilentLogin(startupParameters, forced, cancel, noLicence);
            if (success) {
				DoInitializeViews(startupParameters);
			}else {
                // Each level is null-checked because a failure can occur before Context or Data
                // has been set.
                if ((object)presenter.Context != null) if ((object)presenter.Context.Data != null) presenter.Context.Data.ClearAllConnectionPools();
            }

            return success;
        }

        /// <summary>
        /// Próbuje połączyć się z biblioteką bez tworzenia zakłądek i formatek
        /// </summary>
        /// <param name="startupParameters">Parametry wywołania</param>
        /// <param name="force"></param>
        /// <param name="cancel"></param>
        /// <param name="noLicence"></param>
        /// <returns></returns>
		private bool DoSilentLogin(StartupParameters startupParameters, bool force, 
            bool cancel=false, bool noLicence = false) {
            // The HASP server is written to the registry before InitApplication runs.
            SetHaspServer(startupParameters);
           
			presenter.InitApplication();

			LoginData loginData = new LoginData(presenter.Context);
        	// Non-forced calls arrive only with non-null startupParameters, guaranteed by
        	// DoLogin's check; on the forced path no command-line modules are added to LoginData.
        	if (!force)  {
				loginData.Modules.AddRange(startupParameters.Modules);
			}

			// LoginData must be on the context before logging in, since TryDomainAutoLogin reads
			// presenter.Context.LoginData.
			presenter.Context.LoginData = loginData;
		
            // Login is abandoned with false when the configuration database is not enabled.
            if(presenter.Context.OptimaAccess.ConfigDatabase.State !=
                        CDNBase.FirmStateEnum.fsEnabled)
                return false;
            LoginService loginService =
                           new LoginService(presenter.Context.OptimaAccess, loginData);


            //logowanie do bazy konfiguracyjnej
            presenter.Context.Data = loginService.CreateDataContext(null);
            try {
                // Opening and immediately disposing a config connection only tests connectivity;
                // any exception makes the whole attempt return false.
                using (presenter.Context.Data.CreateConfigConnection()) {
                }
                
            }catch {
                return false;
            }

            loginService.GetDefaultLoginProperties();


            //logowanie domenowe
            if (force)
            {
				
                // On the forced path startupParameters may be null, which gives an empty firm
                // name, and then GetFirmProperties is skipped.
                string firm = 
                    (object)startupParameters == null ? string.Empty 
                    : startupParameters.Company;
                
                if(!firm.IsNullOrEmpty())
                    loginService.GetFirmProperties(firm);
                
				DomainAutoLoginResult res = TryDomainAutoLogin(loginService, firm, cancel, noLicence);
                // On cancel, pools and context state are cleared; only Success returns true, while
                // Failed and CanceledLogin both return false.
                if (res==DomainAutoLoginResult.CanceledLogin) {
                    if ((object)presenter.Context != null) if ((object)presenter.Context.Data != null) presenter.Context.Data.ClearAllConnectionPools();
                    presenter.Context.ClearAlfterCancelDomainLogin();
                }
				return (res == DomainAutoLoginResult.Success);
			}

            //logowanie standard
            if (loginService.GetOperatorPropertiesReloadOnlyIfOperatorNameChanged(startupParameters.User))
            {               
                if (loginService.GetFirmProperties(startupParameters.Company))
                {
                    //ustawienie poprawnego licznika dla okrnej
                    presenter.Context.LicenseManager.SetUserLicenses(loginData.Modules);

                    try
                    {
                        // If Login throws, the licence selection made just above is undone, the
                        // exception is logged at debug level, and false is returned.
                        loginService.Login(startupParameters.User, startupParameters.Password,
                            startupParameters.Company, loginData.Modules);

                    }
                    catch(Exception e)
                    {
                        // reset last try license selection
                        presenter.Context.LicenseManager.ClearUserLicenses();
                        logApplication.Debug("Login-service", e);
                        return false;
                    }

                    
                    
                    #region zalogowanie do BiAnalysis
                    // BI login uses the same credentials and runs only after Login succeeded; its
                    // exceptions reach TryAutoLogin.
                    presenter.Context.BiAnalyses.Login(startupParameters.User, startupParameters.Password);
                    #endregion

                    view.OnLoginSuccessful();
                    return true;
                }
            }

            return false;
		}

        /// <summary>
        /// Próbuje wykonać automatyczne połączenie za pomocą logowania domenowego
        /// </summary>
        /// <param name="loginService">Serwis logowania</param>
        /// <param name="firmName">Nazwa podmiotu</param>
        /// <param name="cancel"></param>
        /// <param name="noLicence"></param>
        /// <returns></returns>
		private DomainAutoLoginResult TryDomainAutoLogin(LoginService loginService, string firmName, bool cancel=false,
            bool noLicence=false) {
			bool success;
			bool canceled=false;
           

			try {
				// When cancel is true, the company check below is skipped and the result rests on
				// TryLoginDomain alone.
				success = loginService.TryLoginDomain(firmName, cancel, noLicence);

                // A domain login can succeed without a company; success is then reset and the user
                // must pick one from the Firms list in lookup mode.
                if (success && !cancel &&  presenter.Context.LoginData.Login.Firm == null)
                {
                    success = false;

                     string selectedCompanyName = string.Empty;
                    //konieczny wybór innego podmiotu
                    using (OPTIMA.View.IBazListaView view =
                                (OPTIMA.View.IBazListaView)context.
                                ViewManager.CreateView(ViewId.Firms))
                    {
                        view.CheckProhibitions = true;
                        view.LookupMode = true;
                        ((OPTIMA.View.IInactiveItemsView)view).ShowInactiveItems = false;
                        if (context.ViewManager.ShowDialog(null, (OpForm)view) == System.Windows.Forms.DialogResult.OK)
                        {
                            selectedCompanyName = view.SelectedCompanyName;
                        }
                    }

                    // An empty name means the dialog was not confirmed with OK or returned no
                    // company, so the user is logged out and the result becomes CanceledLogin.
                    if (!string.IsNullOrEmpty(selectedCompanyName))
                    {
                        // logManager is assigned only around ReloadModulesForFirm and
                        // ChangeCompany and set back to null after them.
                        loginService.logManager = presenter.Context.LogManager;
                        loginService.ReloadModulesForFirm(selectedCompanyName);
                        //zmiana podmiotu
                        loginService.ChangeCompany(selectedCompanyName, presenter.Context.LoginData.Modules);
                        loginService.logManager = null;
                        success = true;
                    }
                    else
                    {
                        //wylogowanie
                        loginService.Logout();
                        canceled = true;
                    }

                }


                // Licences and module check boxes are updated only for a successful login,
                // including one finished through the company dialog.
                if (success)
                {
                    //przepięcie licencji użytkownika
                    presenter.Context.LicenseManager.SetUserLicenses(presenter.Context.LoginData.Modules);
                    //ustawienie stanu checkboksow modulow na oknie logowania
                    loginService.SetModulesSelectedOnLoginWindow(presenter.Context.LoginData.Modules);
                }

            } catch (Exception) {
                // clear last time license selection
                presenter.Context.LicenseManager.ClearUserLicenses();
                // The licence selection is cleared before rethrowing, so TryAutoLogin handles the
                // error.
                throw;
            }

            if (success)
            {
                #region zalogowanie do BiAnalysis
                // Domain login has no password, so the BI login uses the operator's Akronim with
                // an empty password.
                presenter.Context.BiAnalyses.Login(presenter.Context.LoginData.Login.OperatorParam.Akronim, string.Empty);
                #endregion

                #region sprawdzenie komunikatu na zabezpieczeniu

                // A non-zero HASP key state with a non-empty description shows a security message,
                // but the login still counts as successful.
                if (presenter.Context.LoginData.Login.Application.HASPKeyState != 0)
                {
                    string hASPErrorDesc = presenter.Context.LoginData.Login.Application.HASPErrorDesc;
                    if (!hASPErrorDesc.IsNullOrEmpty())
                    {
                        presenter.Context.MessageShower.ShowMessage(OptimaMessageId.SecurityMessage, hASPErrorDesc);
                    }
                }
                #endregion

                view.OnLoginSuccessful();
            }
			// Cancel takes priority; an empty company selection leaves success false and canceled
			// true, so the result is CanceledLogin.
			if (canceled) {
				return DomainAutoLoginResult.CanceledLogin;
			}else {
                return (success ? DomainAutoLoginResult.Success : DomainAutoLoginResult.Failed);
			}
		}

        /// <summary>
        /// Ustawienie serwera haspowego
        /// </summary>
        /// <param name="startupParameters">Parametry połączenia</param>
		private void SetHaspServer(StartupParameters startupParameters) {

			// Nothing is written when there are no parameters, no HASP server, or no registry key;
			// the server name is stored trimmed.
			if ((object)startupParameters== null) {return;}
			if (!startupParameters.HasHaspServer) {return;}
			
            RegistryKey key = new RegistryHelper().KeyServerRegistryKey;
            if (key!= null) {
                    key.SetValue("Serwer", startupParameters.HaspServer.Trim());
            }

            
		}

        /// <summary>
        /// Inicjalizuje widoki po wykonaniu automatycznego połączenia
        /// </summary>
        /// <param name="startupParameters">Parametry połączenia</param>
        private void DoInitializeViews(StartupParameters startupParameters) {
            if ((object)startupParameters == null) {return;}
			
            var viewIds = startupParameters.ViewIds;
            // Each id is handled in its own try, so one failing view shows an error and the loop
            // continues with the next.
            for (int i = 0; i < viewIds.Count; i++) {
                try {
                    ViewId viewId = viewIds[i];
					OpForm form = null;
					switch (viewId) {
						case ViewId.None:
							break;
						case ViewId.ConfigTreeView:
                            // ConfigTreeView consumes the following id as its module argument; for
                            // example, [ConfigTreeView, X] opens one tree for X, while a trailing
                            // ConfigTreeView opens the tree without a module.
                            if (i + 1 < viewIds.Count)
                            {
                                i++;
                                ViewId viewIdModule = viewIds[i];
                                form = (OpForm)context.ViewManager.CreateView(ViewId.ConfigTreeView, this.view.BuildConfigTree, viewIdModule);
                            }
                            else
                            {
                                form = (OpForm)context.ViewManager.CreateView(ViewId.ConfigTreeView, this.view.BuildConfigTree);
                            }
							break;
						default:
							form = (OpForm)context.ViewManager.CreateView(viewId);
							break;
					}
					if ((object)form != null) {
						// Only the form for the last id gets ProcedureParameter; when that id was
						// consumed by ConfigTreeView, i already equals the last index, so the tree
						// form receives it.
						if ((i + 1) == viewIds.Count) {
							if ((object)startupParameters.ProcedureParameter != null) {
								form.CommandLineParameter = new CommandLineParameter(startupParameters.ProcedureParameter, form.ProcedureId);
							}
						}
						// Each created form is shown as an MDI child of the login view, which is
						// cast to Form for this call.
						context.ViewManager.ShowMdiChild((System.Windows.Forms.Form)this.view, form);
					}
                } catch (Exception e) {
                    logApplication.Debug("Login-InitView", e);
                    context.ViewManager.ShowMessage(MessageType.Error, e.FullDescription(), OPTIMAresource.AutoLoginHelper_Automatyczny_login);
                }
            }
        }
    }
}
