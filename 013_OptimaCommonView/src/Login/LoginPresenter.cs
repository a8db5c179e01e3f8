/*
 * Drives the login window: it picks the operator and the company, checks the password, works out
 * the license plan from the key server, and then logs in through a login service built in OnLoad.
 * OnLoad must run first, because it creates loginService and companyDataProvider, which almost
 * every other method uses. Operator and company changes reload properties through the service,
 * refilter the company list, reload licences and re-check the password. LoginUser chains these
 * checks in a fixed order and stops at the first failure, reporting COM and message exceptions
 * through the message shower. The key and license state is read through recordsets and cached in
 * fields, so key numbers and the license plan are not fetched again on every call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ADODB;
using CDNBase;
using CDNKONFIGLib;
using log4net;
using Microsoft.Win32;
using Optima.Base.Abstractions.License;
using Optima.Common.DataAccess;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using Optima.Common.View.Presenters;
using Optima.Common.View.Properties;
using Optima.Common.View.ViewResources;
using Optima.DBDataAccessHelper;
using Optima.ERP;

namespace Optima.Common.View.Login
{
    public partial class LoginPresenter : Presenter<ILoginView>
    {
        public LoginPresenter(ILoginView view)
            : base(view)
        {
            // Caches, per SQL server name, whether that server still uses a default password, so
            // each server is queried at most once for the life of the presenter.
            contextViewList = new Dictionary<string, bool>();
            urlRunner       = new UrlRunner(Context);
        }

        #region Private members

        /// <summary>
        /// Created in OnLoad and null before it, so every method that calls the service assumes
        /// OnLoad has already run.
        /// </summary>
        private Logic.Services.LoginService loginService;
        /// <summary>
        /// Company list shown in the view; it is created in OnLoad and refiltered by operator id
        /// whenever the operator changes.
        /// </summary>
        private IListDataProvider companyDataProvider;
        /// <summary>
        /// Result of the last GetAvailableKeyNumbers call, which IsKeyAvailable reads; it stays
        /// null until that method has run.
        /// </summary>
        private IEnumerable<string>        _availableKeyNumbers;
        /// <summary>
        /// Cached result of GetCurrentLicensePlan; it is null when it was never read, when a read
        /// failed, or when it is to be fetched again.
        /// </summary>
        private LicensePlan? currentLicensePlan;
        private readonly UrlRunner urlRunner;
        private static readonly ILog Log         = LogManager.GetLogger(typeof(LoginPresenter));
        /// <summary>
        /// Set only by CheckPassword; it records whether the last password check passed without an
        /// exception.
        /// </summary>
        private                 bool _isPasswordValid;
        private                 Dictionary<string, bool> contextViewList;
        private ILoginData loginOpe;
        #endregion

        #region Private methods

        private void bazListaView_ViewClosed(object sender, EventArgs e)
        {
            // The company list may have been edited while the lookup was open, so the drop-down is
            // reloaded from its data provider.
            View.RefreshDropDown();
        }

        private void zmienHasloView_Saved(object sender, EventArgs e)
        {
            // Copies the operator's new stored password and check value into the shared login
            // data, so that later VerifyBase calls compare against the changed password and not
            // the old one.
            IZmienHasloView view = sender as IZmienHasloView;
            ILoginData      data = Context.LoginData;
            data.Password          = view.OperatorHaslo;
            data.PasswordChk       = view.OperatorHasloChk;
            data.HavePassword      = true;
            View.ShowPassword      = true;
            View.Password          = view.NoweHasloText;
            // Re-runs the silent password check with the new plain text, which also re-enables the
            // controls and recomputes whether a company may be chosen.
            CheckPassword(view.NoweHasloText);
            View.SelectFirm();
        }

        private void HandleCOMException(COMException ex)
        {
            //trzeba obsłużyć żeby wyświetlić treść błędu bo wyskakuje tylko "Unknown error"
            Context.MessageShower.ShowMessage(ex);
            // The COM error code is mapped to a message id; codes with no mapping still show their
            // message but cause no further action in the view.
            OptimaMessageId? messageId = ex.ErrorCode.ToOptimaMessageId();
            if (messageId != null)
            {
                switch ((int)messageId)
                {
                    case (int)OptimaMessageId.Login_Wygaslo_haslo:
                        // All three password-expiry or change-required codes lead to the same
                        // prompt to change the password.
                        View.AskForChangePassword();
                        break;
                    case (int)OptimaMessageId.Login_Wygaslo_haslo_nowy:
                        View.AskForChangePassword();
                        break;
                    case (int)OptimaMessageId.Login_Wymagana_zmiana_hasla:
                        View.AskForChangePassword();
                        break;
                    case (int)OptimaMessageId.NieZnalezionoKlucza:
                        // For a missing key the focus moves back to the password field.
                        View.SelectPassword();
                        break;
                }
            }
        }

        /// <summary>
        /// Sprawdza, czy operator może się automatycznie zalogować tylko po wyborze z listy operatorów 
        /// </summary>
        private bool OperatorSelectionMustBeConfirmed()
        {
            // An empty value means that selection must be confirmed, and so does a value that
            // parses to 0: "0" gives true and "1" gives false. int.Parse throws on text that is
            // not numeric.
            string logowaniePomijajacePodanieHasla = loginService.GetConfigValue(257, 0);
            return string.IsNullOrEmpty(logowaniePomijajacePodanieHasla) || int.Parse(logowaniePomijajacePodanieHasla) == 0;
        }

        /// <summary>
        /// A company database converted elsewhere (by the administrator) is busy: the login then waits for it,
        /// showing its message through the log manager (OptimaAccess.Login/ChangeCompany take it from the service).
        /// </summary>
        private void SetBusyMessageForAdministrator()
        {
            // Hands the shared log manager to the service before Login or OperatorAuthorization is
            // called, so that busy messages during those calls have somewhere to go.
            loginService.logManager = Context.LogManager;
        }

        private bool CheckFirmStateAndConfigureConversionAction(IFirm firm)
        {
            switch (firm.State)
            {
                case FirmStateEnum.firmStateToConvert:
                    // The wizard may convert the database. State is read again after it returns,
                    // so the login goes on only if the firm is now correct; a cancelled or failed
                    // conversion stops the login.
                    View.ShowFirmDatabaseConversionWizard(firm);
                    return firm.State == FirmStateEnum.firmStateCorrect;
                case FirmStateEnum.firmStateNewerVersion:
                    // A database newer than the application stops the login after showing the
                    // firm's version.
                    Context.MessageShower.ShowMessage(OptimaMessageId.Login_BazaWNowszejWersji, firm.Version.GetVersion());
                    return false;
                default:
                    // Every other state lets the login continue.
                    return true;
            }
        }

        private string GetHaspKeyFromCommandLine()
        {
            // A key server given on the command line wins over both registry locations.
            string keyServer = Context.OptimaAccess.Application.HASPServerCommandLine;
            if (string.IsNullOrEmpty(keyServer))
            {
                // Falls back first to the current user's registry "Serwer" value. If that key is
                // missing it is created, so that a value found below can be written back to it.
                RegistryHelper registryHelper = new RegistryHelper();
                RegistryKey userKeyServerKey = registryHelper.KeyServerRegistryKey;
                if (userKeyServerKey != null)
                    keyServer = userKeyServerKey.GetValue("Serwer", string.Empty).ToString();
                else
                    userKeyServerKey = Registry.CurrentUser.CreateSubKey(registryHelper.KeyServerRegistrySubPath);

                if (string.IsNullOrEmpty(keyServer))
                {
                    // Neither the command line nor the user key gave a server, so the machine-wide
                    // key is read. Its value, even an empty one, is then copied to the user key,
                    // and later reads find it there first.
                    RegistryKey machineKeyServerKey = registryHelper.LocalMachineKeyServerRegistryKey;
                    if (machineKeyServerKey != null)
                        keyServer = machineKeyServerKey.GetValue("Serwer", string.Empty).ToString();
                    if (userKeyServerKey != null)
                        userKeyServerKey.SetValue("Serwer", keyServer);
                }
            }
            return keyServer;
        }

        private void AutoRCP(string akronim, string haslo)
        {
            // Does nothing unless the "AutoRCP" configuration flag is set.
            if (!Context.ConfigAccess.GetBoolValue("AutoRCP"))
                return;

            // The condition reduces to "the BIU module condition holds, or the operator is an
            // admin", so admins always start the process.
            if (((IParametryOperatora)Context.OptimaAccess.LoginInfo.OperatorParam).ModulBIU.Condition() && !Context.LoginData.IsAdmin || Context.LoginData.IsAdmin)
            {
                Log.Info(CommonViewResources.LoginPresenter_AutoRCP_Aplikacja_RCP_zostanie_uruchomiona);
                Process process = new Process();
                process.StartInfo = new ProcessStartInfo(Path.Combine(Directory.GetCurrentDirectory(), "CDN.Biuror.RCP.exe"));
                // The arguments are the quoted operator acronym, the quoted password and a literal
                // 1.
                process.StartInfo.Arguments = QuoteArgument(akronim) + " " + QuoteArgument(haslo) + " 1";
                process.Start();
            }
        }

        private static string QuoteArgument(string value)
        {
            // Wraps the value in double quotes and puts a backslash before each inner quote: a"b
            // becomes "a\"b". A null value gives "".
            return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
        }

        #endregion

        #region IBasePresenter members

        protected override void OnLoad()
        {
            base.OnLoad();

            if (Context.OptimaAccess.Beta)
                View.ShowVersionInfo();

            if (Context.OptimaAccess.CIV)
                View.HideKeyServerInfo();

            // The service has to exist before the operator checks, the password check and the
            // first-company lookup below, because they all use it.
            loginService = new Logic.Services.LoginService(Context.OptimaAccess, Context.LoginData, Context.Data);
            loginService.Refresh();
            ILoginData loginData = Context.LoginData;
            companyDataProvider = new Optima.Common.DataAccess.Main.BazListaDataProvider(DataContext, (int)DataProviderSort.BazNazwa);
            // Service login is offered only when the last operator was ADMIN, compared exactly and
            // case-sensitively.
            View.AllowServiceLogin = loginData.LastOperatorName == "ADMIN";

            View.Server = Context.OptimaAccess.ConfigDatabase.Server;
            View.ConfigDatabase = Context.OptimaAccess.ConfigDatabase.Database;
            
            if (!Context.OptimaAccess.CIV)
            {
                // In non-CIV mode the key server comes from the command line or the registry. The
                // key-number list is loaded for that server before KeyNumber is set, which also
                // fills _availableKeyNumbers for IsKeyAvailable.
                var haspKey = HaspKey.FromString(GetHaspKeyFromCommandLine());
                View.KeyServer = haspKey.KeyServer;
                View.KeyNumberDataSource = GetAvailableKeyNumbers(View.KeyServer);
                View.KeyNumber = haspKey.KeyNumber;
            }

            var config = new SimpleKonfigClass();

            // Any stored value other than "0" counts as true, and that includes an empty or
            // missing value.
            View.IgnoreOtherHASPServerSettings = config.Value["WymusDomyslnySerwerKlucza"] != "0";


            if (loginData.HavePassword)
                CheckPassword(View.Password);

            View.LoginData = loginData;
            // The true flag drops any cached license plan, so the plan is fetched fresh for the
            // initial view state.
            LoadLicences(loginData.Modules, true);

            if (loginData.OperatorId != 0)
            {
                View.AllowUserToChooseCompany = CheckIfUserHasPermissionToChooseCompany(loginData);
                // Hides inactive companies and those listed in CDN.BazZakazy for this operator.
                // The id is an int, so the filter string is a plain number.
                companyDataProvider.ApplyDynamicFilters($"Baz_Nieaktywna = 0 AND Baz_BazID NOT In(Select BZa_BazID From CDN.BazZakazy Where BZa_OpeID = {loginData.OperatorId})");
            }
            else
            {
                View.AllowUserToChooseCompany = false; // jezeli operator nie jest wybrany, to nie pozwalaj na wybor firmy
            }

            View.CompanyDataSource = companyDataProvider;

            // If exactly one company remains after filtering, it is preselected.
            FirstCompanyLoginIfSimpleConfiguration();
        }

        /// <summary>
        /// These two overrides skip the base class checks; the login methods below call the license
        /// manager and HasPermission themselves with their own arguments.
        /// </summary>
        protected override bool CheckLicences => false;  // wyłącz sprawdzenie licencji przy naciśnięciu przycisku z ekranu logowania

        protected override bool CheckPermissions => false;  // wyłącz sprawdzenie praw przy naciśnięciu przycisku z ekranu logowania

        #endregion

        #region ILoginPresenter members

        private bool NoCompanyLogin(string login, string password, ModuleCollection modules, LicensePlan licensePlan)
        {
            // Returns false only when the view is not in no-company mode. In every other case it
            // returns true, which tells LoginUser that the request was handled, even after a
            // failure.
            if (!View.NoCompanyLogin)
                return false;

            if (loginService.GetOperatorPropertiesReloadOnlyIfOperatorNameChanged(login))
            {
                // An operator without a password is authorised with an empty password, whatever
                // was typed.
                if (!Context.LoginData.HavePassword)
                    password = string.Empty;
                try
                {
                    LoadLicences(modules);
                    SetBusyMessageForAdministrator();
                    // In no-licence mode both the licence and the permission checks are skipped.
                    // Otherwise each check throws on failure, and the catch blocks below handle
                    // that.
                    if(View.NoLicenceLogin || (Context.LicenseManager.HasLicense(ProcedureId, NoLicenseAction.ThrowException)
                                               && Context.LoginData.HasPermission(ProcedureId, ActionMode.Edit, NoPermissionAction.ThrowException)))
                        loginService.OperatorAuthorization(login, password, modules, licensePlan);
                }
                catch (COMException ex)
                {
                    View.OnLoginFailed();
                    HandleCOMException(ex);
                    // After a COM failure the application lock is released and then taken again in
                    // LockApreCzyscr mode.
                    Context.OptimaAccess.ApplicationUnlockApp();
                    Context.OptimaAccess.ApplicationLockApp((int)LockApp.LockApreCzyscr);
                    return true;
                }
                catch (OptimaMessageException e)
                {
                    Context.MessageShower.ShowMessage(e);
                    View.OnLoginFailed();
                    return true;
                }

                OnLoginSuccessful();
            }
            else if (OperatorSelectionMustBeConfirmed())
            {
                // The operator could not be loaded; the operator prompt is shown only when
                // selection must be confirmed.
                View.AskForOperator();
            }

            return true;
        }

        private void OnLoginSuccessful()
        {
            // The analysis-menu choice is stored before the last company id is saved and the view
            // is told that the login succeeded.
            Context.LoginData.SelectedFullAnalisisMenu = View.SelectedFullAnalisisMenu;
            loginService.SaveLastChosenCompanyId();
            View.OnLoginSuccessful();
        }

        public void LoginUser(string oper, string password, string company, ModuleCollection modules)
        {
            // Steps run in order, and the first failure ends the call: no-company login, operator
            // properties, firm properties, firm state, licences and login, key state, then success
            // handling.
            if (NoCompanyLogin(oper, password, modules, GetCurrentLicensePlan()))
                return;

            if (!loginService.GetOperatorPropertiesReloadOnlyIfOperatorNameChanged(oper))
            {
                if (OperatorSelectionMustBeConfirmed())
                    View.AskForOperator();
                return;
            }

            // An unknown or unreadable company sends the user back to choosing a company.
            if (!loginService.GetFirmProperties(company))
            {
                CompanyChangeRequest();
                return;
            }
            ILoginData loginData = Context.LoginData;
            IFirm firm = Context.OptimaAccess.Application[loginData.CompanyName];

            // Credentials cached on the firm object are reset before the state check and the login
            // use it.
            firm.ResetCredentials();

            var loginContinue = CheckFirmStateAndConfigureConversionAction(firm);
            if (!loginContinue)
                return;

            try
            {
                LoadLicences(modules);
                SetBusyMessageForAdministrator();
                // An admin with no modules selected is refused before any licence or permission
                // check.
                if (loginData.IsAdmin && modules.Count == 0)   // zabezpieczenie
                {
                    Context.MessageShower.ShowMessage(OptimaMessageId.KM_LogikaKluczaZablokowanaLogowanieWymagaAdministratora);
                    View.OnLoginFailed();
                    return;
                }

                if (Context.LicenseManager.HasLicense(ProcedureId, NoLicenseAction.ThrowException, true, GetCurrentLicensePlan())
                    && Context.LoginData.HasPermission(ProcedureId, ActionMode.Edit, NoPermissionAction.ThrowException))
                {
                    // The licence plan is read again here; it is cached, so unless a reset
                    // happened it matches the plan used for the check above.
                    loginService.Login(loginData.LastOperatorName, password, loginData.CompanyName, modules, GetCurrentLicensePlan());
                }
            }
            catch (COMException ex)
            {
                View.OnLoginFailed();
                HandleCOMException(ex);
                return;
            }
            catch (OptimaMessageException ex)
            {
                Context.MessageShower.ShowMessage(ex);
                View.OnLoginFailed();
                return;
            }
            string moduleMessage;
            // The key state is checked only after a successful login; a non-correct state is
            // always reported to the view first.
            var keyStatus =  Context.OptimaAccess.HaspKeyStateCorrect(out moduleMessage);
            if (keyStatus != HASPKeyState.Correct)
            {
                View.CallHaspError(moduleMessage);
                if (keyStatus == HASPKeyState.ReadOnlyMode)
                {
                    // Read-only mode ends the call, so BiAnalyses login, OnLoginSuccessful and
                    // AutoRCP are all skipped.
                    OnReadOnlyModeTriggered();
                    return; 
                }
                if (keyStatus == HASPKeyState.AccessingNetworkModuleNotAllowed)
                {
                    // When the network module may not be reached, the Arch module is dropped and
                    // the licences are reloaded without it, and the login goes on.
                    modules.Remove(Module.Arch);
                    LoadLicences(modules);
                }
            }

            // The analyses login, the success handling and the optional process launch happen only
            // on the full success path.
            Context.BiAnalyses.Login(oper, password);

            OnLoginSuccessful();

            AutoRCP(oper, password);
        }

        private void OnReadOnlyModeTriggered()
        {
            Context.LoginData.SelectedFullAnalisisMenu = View.SelectedFullAnalisisMenu;
            View.OnReadOnlyModeTriggered();
        }

        public void Cancel()
        {
            // Connection pools are cleared before the view is told that the login was cancelled.
            DataContext.ClearAllConnectionPools();               
            View.OnLoginCancelled();
        }

        public bool OperatorAuthorization(string password)
        {
            ILoginData loginData = Context.LoginData;

            //jesli poprzednie wywolanie GetOperatorPropertiesReloadOnlyIfOperatorNameChanged zakonczylo sie bledem, to nie wykonuj nastepnych wywolan z komunikatem bledu
            if (!loginData.LastGetOperatorPropertiesResult)
                return false;

            bool wasError = false;
            // The plan is refreshed and the licences are loaded for the selected modules before
            // the permission check, so that check sees the current licences.
            View.RefreshActiveLicensePlan();
            ModuleCollection modules = View.GetSelectedModules();
            LoadLicences(modules);
            try
            {
                var checkPermissions = true;
                try
                {
                    // If the operator has no permissions known yet and would have them with the
                    // ObsUpr module, a failed check still counts as passed. Any other failure is
                    // rethrown and reported by the outer catch.
                    checkPermissions = Context.LoginData.HasPermission(ProcedureId, ActionMode.Edit, NoPermissionAction.ThrowException, GetCurrentLicensePlan());
                }
                catch (OptimaMessageException)
                {
                    if (View.OperatorHasNoKnownPermissions && 
                        Context.LoginData.WouldHavePermission(ProcedureId, ActionMode.Edit, NoPermissionAction.NoAction, new ModuleCollection { Module.ObsUpr }, GetCurrentLicensePlan()))
                    {
                        checkPermissions = true;
                    }
                    else
                    {
                        throw;
                    }
                }

                if (checkPermissions)
                {
                    // VerifyBase signals a wrong password by throwing; a normal return means the
                    // password matches.
                    Context.OptimaAccess.Application.VerifyBase(loginData.Password, loginData.PasswordChk,
                        password);
                }
            }
            catch (COMException ex)
            {
                wasError = true;
                HandleCOMException(ex);
            }
            catch (OptimaMessageException e)
            {
                wasError = true;
                Context.MessageShower.ShowMessage(e);
            }

            // Returns true only when neither the permission check nor the password check threw.
            return !wasError;            
        }

        public bool OperatorValidate(string name)
        {
            ILoginData loginData = Context.LoginData;
            // A case-insensitive match with a successful last load returns true at once. Otherwise
            // OperatorChanged runs, with all its view side effects, and its result is returned.
            return string.Compare(name, loginData.LastOperatorName, true) == 0 && loginData.LastGetOperatorPropertiesResult || OperatorChanged(name);
        }

        public bool CheckPassword(string password)
        {
            ILoginData loginData = Context.LoginData;
            bool wasError = false;
            try
            {
                // Unlike OperatorAuthorization, failures here are swallowed and no message is
                // shown.
                Context.OptimaAccess.Application.VerifyBase(loginData.Password, loginData.PasswordChk, password);
            }
            catch (COMException)
            {
                wasError = true;
            }
            catch (OptimaMessageException)
            {
                wasError = true;
            }

            var isPasswordValid = !wasError;
            IsPasswordValid         = isPasswordValid;
            // A company may be chosen only when the password is valid and the permission check
            // passes.
            View.AllowUserToChooseCompany = isPasswordValid && CheckIfUserHasPermissionToChooseCompany(loginData);
            if (isPasswordValid)
            {
                View.EnableControlsAfterPasswordOK();
            }
            else
            {
                View.ShowPassword = true;
            }

            return isPasswordValid;
        }

  

        /// <summary>
        /// Metoda służąca do zmiany operatora. Metoda zwraca informację czy
        /// operator został prawidłowo zmieniony
        /// </summary>
        public bool OperatorChanged(string newOperatorName)
        {
            ILoginData loginData = Context.LoginData;

            if (loginService.GetOperatorPropertiesReloadOnlyIfOperatorNameChanged(newOperatorName))
            {
                // The view is refilled in order: login data, operator-change handling, the
                // service-login flag, and the company filter for the new operator id. Only then is
                // the drop-down refreshed.
                View.NoCompanyLoginSetData(loginData, newOperatorName);

                View.LoginData = loginData;
                View.OnOperatorChanged();
                View.AllowServiceLogin = loginData.LastOperatorName == "ADMIN";
                companyDataProvider.ApplyDynamicFilters($"Baz_Nieaktywna = 0 AND Baz_BazID NOT In(Select BZa_BazID From CDN.BazZakazy Where BZa_OpeID = {loginData.OperatorId})");
               
                View.RefreshDropDown();

                // The single-company preselect runs before the plan refresh and the key manager
                // attempt, so both of them see the selected company.
                FirstCompanyLoginIfSimpleConfiguration();
                View.RefreshActiveLicensePlan();
                View.TryToLoginIntoKeyManager();
                LoadLicences(View.GetSelectedModules());
                // An operator with a password gets a silent check of the typed text. An operator
                // without one skips straight to the company field and has the controls enabled.
                if (loginData.HavePassword)
                {
                    View.SelectPassword();
                    CheckPassword(View.Password);
                }
                else
                {
                    View.AllowUserToChooseCompany = CheckIfUserHasPermissionToChooseCompany(loginData);
                    View.SelectFirm();
                    View.EnableControlsAfterPasswordOK();
                }
                return true;
            }

            // After a failed operator change no company is selected and no company choice is
            // allowed.
            View.AllowUserToChooseCompany = false; //domyślnie nie pozwalaj na wybór firm, dopóki operator nie zostanie wybrany.
            View.ClearCompany();

            if (OperatorSelectionMustBeConfirmed())
            {
                View.AskForOperator();
            }
            else
            {
                View.SelectOperator();
            }

            return false;
        }

        public void ModulesChanged()
        {
            // The licences follow the new module selection; the company permission is then
            // recomputed, through CheckPassword when a password exists.
            LoadLicences(View.GetSelectedModules());
            ILoginData loginData = Context.LoginData;
            if (loginData.HavePassword)
            {
                
                CheckPassword(View.Password);
            }
            else
            {
                View.AllowUserToChooseCompany = CheckIfUserHasPermissionToChooseCompany(loginData);
            }
        }

        public void LoadLicences(ModuleCollection modules, bool resetCachedLicensePlanValue = false)
        {
            // The selected modules are narrowed to those the current plan covers before they are
            // handed to the license manager; resetCachedLicensePlanValue forces the plan to be
            // fetched again.
            ModuleCollection licensePlanModules = modules.GetLicensePlanModules(GetCurrentLicensePlan(resetCachedLicensePlanValue));
            Context.LicenseManager.SetUserLicenses(licensePlanModules);
        }

        private void FirstCompanyLoginIfSimpleConfiguration()
        {
            // An empty filter counts every row that the current dynamic filters leave, so a
            // preselect happens only when the operator can see exactly one company.
            if (companyDataProvider.GetTotalCount("") == 1)
            {
                DataRow company = companyDataProvider.GetFirstMatchingRow(new[] { "Baz_BazId", "Baz_Nazwa" }, "", new string[0]);
                int bazId;
                // A non-numeric id skips the preselect without any error.
                if(int.TryParse(company["Baz_BazId"].ToString(), out bazId))
                {
                    View.SelectedCompanyId = bazId;
                    loginService.GetFirmProperties(company["Baz_Nazwa"].ToString());
                    View.ResetModules();
                }                 
            }
        }

        public void CompanyChanged(string newFirmName)
        {
            if (loginService.GetFirmProperties(newFirmName))
            {
                ILoginData loginData = Context.LoginData;
                // The typed password is read before View.LoginData is reassigned and written back
                // afterwards, then checked against the new company's data.
                string password = View.Password;

                View.LoginData = loginData;
                View.Password = password;
                CheckPassword(password);

                View.SelectedCompanyId = loginData.CompanyId;
                LoadLicences(View.GetSelectedModules());
                View.OnCompanyChanged();
            }
            else
            {
                // Firm properties could not be loaded, so the company choice starts again.
                CompanyChangeRequest();
            }
        }

        public void OperatorChangeRequest()
        {
            // The operator list opens only when selection must be confirmed; otherwise a message
            // says the list is blocked.
            if (OperatorSelectionMustBeConfirmed())
            {
                View.AskForOperator();
            }
            else
            {
                OptimaMessage message = Context.MessageManager.GetMessage(OptimaMessageId.OperatorSelectionMustBeConfirmed);
                message.Format(Properties.Resources.LoginPresenter_Dostep_do_listy_operatorow_zostal_zablokowany_przez_administratora);
                Context.MessageShower.ShowMessage(message);
            }
        }

        public void CompanyChangeRequest()
        {
            LoadLicences(View.GetSelectedModules());
            ILoginData loginData = Context.LoginData;
            // With StartCompanyOnly the lookup is skipped and the start company is forced.
            if (!loginData.StartCompanyOnly)
                View.AskForCompany();
            else 
                View.SelectedCompanyId = loginData.StartCompanyId;
        }

        public void LookupCompany(IBazListaView bazListaView)
        {
            bazListaView.LookupMode = true;
            bazListaView.OperatorId = Context.LoginData.OperatorId;
            // Handlers are added to this view instance, so each lookup view is wired once per
            // call.
            bazListaView.ItemAccepted += BazListaView_ItemAccepted;
            bazListaView.ViewClosed += bazListaView_ViewClosed;
        }

        private void BazListaView_ItemAccepted(object sender, EventArgs e)
        {
            IBazListaView view = (IBazListaView)sender;
            // Choosing the company that is already selected only moves the focus to the company
            // field.
            if (View.SelectedCompanyName != view.SelectedCompanyName)
            {
                CompanyChanged(view.SelectedCompanyName);
                // A changed company affects the key location and the plan, so the plan is
                // refreshed, the key manager login is retried and the modules are reset.
                View.RefreshActiveLicensePlan();
                View.TryToLoginIntoKeyManager();
                View.ResetModules();
            }
            View.SelectFirm();
        }

        public void LookupOperator(IOpeListaLoginView listaLoginView)
        {
            listaLoginView.LookupMode = true;
            listaLoginView.ItemAccepted += ListaLoginView_ItemAccepted;
        }

        private void ListaLoginView_ItemAccepted(object sender, EventArgs e)
        {
            IOpeListaLoginView view = (IOpeListaLoginView)sender;
            OperatorChanged(view.SelectedOperatorName);
        }

        public void LookupPasswordChange(IZmienHasloView view, string password)
        {
            ILoginData loginData = Context.LoginData;
            // The view is set up to take only a new password, using the operator data and stored
            // password already held rather than loading them itself.
            view.PobierajDaneOperatora = false;
            view.TylkoNowe = true;
            view.OperatorName = loginData.LastOperatorName;
            view.OperatorId = loginData.OperatorId;
            view.OperatorHaslo = loginData.Password;
            view.OperatorHasloChk = loginData.PasswordChk;
            view.StareHasloText = password;
            // The saved handler goes through SavedFilter.OnSavedAndClosed and not straight onto
            // Saved.
            view.Saved += SavedFilter.OnSavedAndClosed((sender, e) => zmienHasloView_Saved(sender, e));
        }

        public IEnumerable<Module> GetAvailableModules()
        {
            // 1 pobranie danych ze sterownika
            Recordset rs = Context.OptimaAccess.Application.CurrentModulesState(string.Empty, View.IgnoreOtherHASPServerSettings, View.FullKeyNumber, View.SelectedOperatorName, View.SelectedCompanyName);

            var availableModules = new List<Module>();
            // State 1 is ADO's open state; a closed recordset or an empty one gives an empty list.
            if (rs.State == 1 && !rs.EOF)
            {
                do
                {
                    int hrModuleId;

                    // Rows whose MODULE is not numeric are skipped.
                    if (int.TryParse(rs.Fields["MODULE"].Value.ToString(), out hrModuleId))
                    {
                        // A module is added only when its Count is above zero and it maps to a
                        // known module. A direct mapping is tried first, then the subscription
                        // mapping for XL or non-XL.
                        var alreadyAdded = (int)rs.Fields["Count"].Value > 0;
                        Module? optimaModul = GetModuleFromHrModul(hrModuleId) ?? (ErpInfo.IsXL ? hrModuleId.GetModuleFromRawPrimaModulXLHrSubscription() : hrModuleId.GetModuleFromRawPrimaModulHrSubscription());
                        if (alreadyAdded && optimaModul.HasValue)
                        {
                            availableModules.Add(optimaModul.Value);
                        }
                    }
                    rs.MoveNext();
                } while (!rs.EOF);
            }

            return availableModules;
        }

        private Module? GetModuleFromHrModul(int hrModuleId)
        {
            // These two values always take the subscription mapping, because this method returns
            // null for them.
            if (hrModuleId == (int)PrimaModul.ZarzadzanieKapitalemLudzkim || hrModuleId == (int)PrimaModul.RCP)
                return null;

            // Enum.TryParse accepts any numeric string, so "9999" parses even with no such member;
            // IsDefined rejects those values.
            var isEnumValue = Enum.TryParse(hrModuleId.ToString(), out PrimaModul prmModul) && Enum.IsDefined(typeof(PrimaModul), prmModul);
            if (isEnumValue)
            {
                var module = prmModul.GetModule();
                if (module != Module.Unknown)
                    return module;
            }
            return null;
        }

        public IEnumerable<string> GetAvailableKeyNumbers(string keyServer)
        {
            Recordset rs = null;
            try
            {
                // Any failure is logged and yields an empty list rather than an exception.
                rs = Context.OptimaAccess.Application.AvailableKeyNumbers(keyServer);
            }
            catch (Exception e)
            {
                Log?.Error(e);
            }

            var availableKeys = new List<string>();
            if (rs != null && rs.State == 1 && !rs.EOF)
            {
                do
                {
                    // Key numbers may carry trailing NUL characters, which are removed before
                    // comparing.
                    var rootElement = rs.Fields["Key Number"].Value.ToString().Trim('\0');
                    availableKeys.Add(rootElement);
                    rs.MoveNext();
                } while (!rs.EOF);
            }

            // Cached for IsKeyAvailable; every call replaces the previous list.
            _availableKeyNumbers = availableKeys;
            return availableKeys;
        }

        public bool IsKeyAvailable(string keyNumber)
        {
            // Relies on GetAvailableKeyNumbers having run first, which OnLoad does outside CIV
            // mode.
            return _availableKeyNumbers.Contains(keyNumber);
        }

        public void RunUrl(string url)
        {
            urlRunner.Run(url);
        }

        public void RunDatabaseServerSecurityUrl()
        {
            // Opens a fixed help page about protecting the database server.
            RunUrl(@"https://help.example/optima/pl/2024/index.php/dokumentacja/jak-zabezpieczyc-serwer-baz-danych/");
        }

        public LicensePlan GetCurrentLicensePlan(bool resetCachedValue = false)
        {
            // CIV mode always uses plan None and never touches the cache.
            if (CIV)
                return LicensePlan.None;

            // With no company chosen and the key server on the configuration server, the plan is
            // NoKeyLicensing and the cache is left alone.
            if (string.IsNullOrWhiteSpace(View.SelectedCompanyName) && View.KeyServerIsConfigServer)
                return LicensePlan.NoKeyLicensing;

            try
            {
                if(!currentLicensePlan.HasValue || resetCachedValue)
                {
                    // Server settings from elsewhere are ignored whenever the operator or the
                    // company is missing, as well as when the view says so.
                    bool ignoreOtherHASPServerSettings = string.IsNullOrEmpty(View.SelectedOperatorName) ||
                                                         string.IsNullOrEmpty(View.SelectedCompanyName) ||
                                                         View.IgnoreOtherHASPServerSettings;
                    currentLicensePlan = Context.OptimaAccess.GetLicensePlan(string.Empty, ignoreOtherHASPServerSettings,
                                                                             View.FullKeyNumber, View.SelectedOperatorName ?? string.Empty,
                                                                             View.SelectedCompanyName ?? string.Empty);
                    // A successful read clears any license error shown earlier.
                    View.HideLicenseErrorLabel();
                }
                return currentLicensePlan.Value;
            }
            catch (Exception ex)
            {
                // A failure clears the cache, so the next call tries again. A failure in the
                // key-info stored procedure gets a "key server not found" text; any other failure
                // shows its own message.
                currentLicensePlan = null;
                Log.Error(ex);
                if (ex.Message.Contains("master..xp_HASPGetKeyInfo2"))
                    View.ShowLicenseErrorLabel(Properties.Resources.NieZnalezionoSerweraKlucza);
                else
                    View.ShowLicenseErrorLabel(ex.Message);
                return LicensePlan.NoKeyLicensing;
            }
        }

        /// <summary>
        /// Check if default password is set for SQL with which the application can operate
        /// </summary>
        public bool ShowDefaultSQLPasswordError()
        {
            // Only admins are checked; everyone else gets false.
            if (Context.LoginData.IsAdmin)
            {
                bool result;
                var serverName = Context.LoginData.ServerName;
                if (!contextViewList.ContainsKey(serverName))
                {
                    // The configuration server is checked first, and its cached result is returned
                    // as it is when it is true or when no company is selected.
                    result = SqlSecurityHelper.HasDefaultPassword(serverName);
                    contextViewList.Add(serverName, result);
                }
                else
                {
                    result = contextViewList[serverName];
                }

                // If the configuration server has no default password, the selected company's
                // server is checked, and that result replaces it.
                if (!string.IsNullOrEmpty(View.SelectedCompanyName) && !result)
                {
                    IFirm firm = null;
                    try
                    {
                        // An unknown company name only means its server is not checked.
                        firm = Context.OptimaAccess.Application[View.SelectedCompanyName];
                    }
                    catch
                    {
                        // do nothing
                    }
                    if (firm != null)
                    {
                        var server = firm.Server;
                        if (!string.IsNullOrEmpty(server))
                        {
                            if (!contextViewList.ContainsKey(server))
                            {
                                result = SqlSecurityHelper.HasDefaultPassword(server);
                                contextViewList.Add(server, result);
                            }
                            else
                            {
                                result = contextViewList[server];
                            }
                        }
                    }
                }
                return result;
            }

            return false;
        }

        public bool DoesUserNeedToLoginIntoKeyManager(out KeyManagerConnectionStatus connectionStatus)
        {
            Log.Info($"CheckKeyManagerConnectionStatus ignoreOtherSettings: {View.IgnoreOtherHASPServerSettings}, server: {View.FullKeyNumber}, " +
                     $"operator: {View.SelectedOperatorName}, company: {View.SelectedCompanyName}");
            
            // The status is logged before and after the call, together with the key, operator and
            // company it was asked for.
            connectionStatus = Context.OptimaAccess.Application.TestHASPConnectionStatus(string.Empty, View.IgnoreOtherHASPServerSettings, View.FullKeyNumber, View.SelectedOperatorName, View.SelectedCompanyName);
            Log.Info($"CheckKeyManagerConnectionStatus result: {connectionStatus}");
            
            // True only for NoLogonWithCurrentOperator or LogonRequired.
            return connectionStatus.In(KeyManagerConnectionStatus.NoLogonWithCurrentOperator, KeyManagerConnectionStatus.LogonRequired);
        }

        public HaspKey GetHaspKey()
        {
            string hasplocation =
                Context.OptimaAccess.Application
                       .GetKeyManagerLocation(string.Empty, View.IgnoreOtherHASPServerSettings, View.FullKeyNumber,
                                              View.SelectedOperatorName, View.SelectedCompanyName);
            // The key manager location comes back as a string and is parsed into a HaspKey, just
            // as the server from the registry is in OnLoad.
            return HaspKey.FromString(hasplocation);
        }
        
        private void SetIgnoreOtherHASPServerSettings(bool value)
        {
            var config = new SimpleKonfigClass();
            // Stores "1" or "0"; OnLoad reads every value other than "0" as true.
            config.Value["WymusDomyslnySerwerKlucza"] = value ? "1" : "0";
        }

        private void SaveKeyServerInRegistry(string server)
        {
            // Clears any command-line server so that GetHaspKeyFromCommandLine reads the registry
            // value written here. If the user key is missing, nothing is written.
            if (!string.IsNullOrEmpty(Context.OptimaAccess.Application.HASPServerCommandLine))
                Context.OptimaAccess.Application.HASPServerCommandLine = string.Empty;
            RegistryHelper registryHelper = new RegistryHelper();
            var keyServerRegistryKey = registryHelper.KeyServerRegistryKey;
            keyServerRegistryKey?.SetValue("Serwer", server);
        }

        public bool HasHRBasicLicenseOnKey()
        {
            Recordset rs = null;
            try
            {
                rs = Context.OptimaAccess.Application.CurrentModulesState(string.Empty, View.IgnoreOtherHASPServerSettings,
                                                                          View.FullKeyNumber, View.SelectedOperatorName,
                                                                          View.SelectedCompanyName);
            }
            catch
            {
                
            }

            // A failed or missing module read means no HR licence.
            if (rs == null)
                return false;
            var pks = new []{
                ((int)PrimaModul.Platnik).ToString(),
                ((int)PrimaModul.PracownikHR).ToString(),
                ((int)PrimaModul.AnalitykaHRStandard).ToString(),
                ((int)PrimaModul.AnalitykaHRPremium).ToString(),
                ((int)PrimaModul.OfertyPracyHR).ToString(),
                ((int)PrimaModul.AnalitykaHRWynagrodzenia).ToString(),
                ((int)PrimaModul.SwiadczeniaPracownicze).ToString(),
                ((int)PrimaModul.KwestionariuszeHR).ToString(),
                ((int)PrimaModul.SzkoleniaBHP).ToString(),
                ((int)PrimaModul.PlanyUrlopoweHR).ToString()
            };

            // Builds an ADO filter such as "(MODULE = 'a') OR (MODULE = 'b')" from the HR module
            // ids. Any matching row gives true, whatever its Count.
            var filterQuery = string.Join(" OR ", pks.Select<string, string>(m => $"(MODULE = '{m}')").ToList());
            rs.Filter = filterQuery;

            if (rs.State == 1 && !rs.EOF)
                return true;
            
            return false;
        }

        bool CheckIfUserHasPermissionToChooseCompany(ILoginData loginData)
        {
            // With StartCompanyOnly the user never chooses a company.
            if (loginData.StartCompanyOnly)
                return false;
            if (!loginData.HasPermission(ProcedureId.ObsWybInneFirmy, ActionMode.Edit, NoPermissionAction.NoAction))
            {
                // An operator with no known permissions may choose a company when they would have
                // the permission with ObsUpr added.
                if(View.OperatorHasNoKnownPermissions)
                    return loginData.WouldHavePermission(ProcedureId.ObsWybInneFirmy, ActionMode.Edit, NoPermissionAction.NoAction, new ModuleCollection { Module.ObsUpr });
                return false;
            }
            return true;
        }

        public ILoginData LoginOpe
        {
            get => loginOpe;
            private set => loginOpe = value;
        }

        public bool CIV => Context.OptimaAccess.CIV;

        public bool IsPasswordValid
        {
            get => _isPasswordValid;
            private set => _isPasswordValid = value;
        }

        #endregion
    }
}
