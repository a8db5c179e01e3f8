/*
 * Runs the login dialog: it collects the operator, password, company, chosen modules and key
 * server and number, hands them to a LoginPresenter, and reports the result through events kept in
 * the form's inherited Events list. Only the context constructor creates the presenter, which then
 * drives the form through the ILoginView members. Assigning LoginData fills the fields, rebuilds
 * the module checkboxes and loads the operator's global settings. OnLoad attaches the checkbox and
 * key handlers, and OnShown sets started. From then on a 500 ms System.Timers timer asks the
 * presenter which modules the key allows whenever a flag requests it, or after 10 s. UI work is
 * sent back through MainThreadInvoker, and checkbox validation then marks checked modules that the
 * key lacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading;
using Optima.Common.Helpers;
using System.Windows.Forms;
using Common;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Global;
using CDNBase;
using Optima.Common.View.Login;
using Optima.Common.View.Presenters;
using Optima.ERP;
using Optima.Common.View.MainViewInterfaces;
using Optima.Common;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using log4net;

using ModuleStateEventArgs = Priteno.Common.View.WinForms.Components.ModuleStateEventArgs;
using OpCheckBoxModuleExtensionProvider = Priteno.Common.View.WinForms.Components.OpCheckBoxModuleExtensionProvider;
using OpFlowLayoutPanel = Priteno.Common.View.WinForms.Controls.OpFlowLayoutPanel;
namespace Optima.Common.View.WinForms.Login {
    [Procedure(ProcedureId.ResumeLogin)]
    [View(ViewId.LoginView)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    public class LoginView : OpFormWithHeader, ILoginView
    {
        /// <summary>
        /// Each of these objects is a key into the inherited Events list. The custom add and remove
        /// accessors below store handlers under their key, and the On… methods look them up by the
        /// same key to raise the event.
        /// </summary>
        private static readonly object LoginSuccessfulEvent = new object();
        private static readonly object LoginFailedEvent = new object();
        private static readonly object LoginCancelledEvent = new object();
        private static readonly object ReadOnlyModeTriggeredEvent = new object();
        private static readonly object OperatorChangedEvent = new object();
        private static readonly object CompanyChangedEvent = new object();
        private static readonly object SizeSetEvent = new object();

        /// <summary>
        /// Null when the parameterless constructor is used. Members that call the presenter, such
        /// as the KeyNumber setter and SubscribeControlsExtensions, need an instance built with a
        /// ViewContext.
        /// </summary>
        private readonly LoginPresenter presenter;

        /// <summary>
        /// Raised by OnLoginSuccessful after the form has been closed. The form also subscribes to
        /// it itself in initialize(), to stop the module refresh timer.
        /// </summary>
        public event EventHandler LoginSuccessful
        {
            add { Events.AddHandler(LoginSuccessfulEvent, value); }
            remove { Events.RemoveHandler(LoginSuccessfulEvent, value); }
        }

        public event EventHandler LoginFailed
        {
            add { Events.AddHandler(LoginFailedEvent, value); }
            remove { Events.RemoveHandler(LoginFailedEvent, value); }
        }

        public event EventHandler LoginCancelled
        {
            add { Events.AddHandler(LoginCancelledEvent, value); }
            remove { Events.RemoveHandler(LoginCancelledEvent, value); }
        }

        public event EventHandler ReadOnlyModeTriggered
        {
            add { Events.AddHandler(ReadOnlyModeTriggeredEvent, value); }
            remove { Events.RemoveHandler(ReadOnlyModeTriggeredEvent, value); }
        }

        public event EventHandler OperatorChanged
        {
            add { Events.AddHandler(OperatorChangedEvent, value); }
            remove { Events.RemoveHandler(OperatorChangedEvent, value); }
        }

        public event EventHandler CompanyChanged
        {
            add { Events.AddHandler(CompanyChangedEvent, value); }
            remove { Events.RemoveHandler(CompanyChangedEvent, value); }
        }

        public string SelectedCompanyName
        {
            get { return CompaniesDropDown.Text; }
        }

        /// <summary>
        /// Reads the value bound through ValueMember "Baz_BazId". An empty selection gives 0, which
        /// the LoginData setter also treats as "no company".
        /// </summary>
        public int SelectedCompanyId
        {
            get { return CompaniesDropDown.EditValue != null ? Convert.ToInt32(CompaniesDropDown.EditValue) : 0; }
            set { CompaniesDropDown.EditValue = value; }
        }

        public object CompanyDataSource
        {
            set { CompaniesDropDown.DataSource = value; }
        }

        public string SelectedOperatorName
        {
            get { return OperatorComboBox.Text; }
            set { OperatorComboBox.Text = value; }
        }

        public bool IgnoreOtherHASPServerSettings
        {
            get { return ignoreOtherHASPServerSettingsCheckBox.Checked; }
            set { ignoreOtherHASPServerSettingsCheckBox.Checked = value; }
        }

        /// <summary>
        /// Joins server and number with "::". With KeyServer "SRV" and KeyNumber "12" the result is
        /// "SRV::12"; with an empty number it is just "SRV". The setter splits at "::": "SRV::12"
        /// sets both parts, "SRV" sets only the server, and a third part as in "A::B::C" is
        /// ignored. The number is still subject to the presenter check in the KeyNumber setter.
        /// </summary>
        public string FullKeyNumber
        {
            get { return !String.IsNullOrEmpty(KeyNumber) ? KeyServer + "::" + KeyNumber : KeyServer; }
            set {
                string[] values = value.Split(new string[] { "::" }, StringSplitOptions.None);
                KeyServer = values[0];
                if (values.Length > 1)
                    KeyNumber = values[1];
            }
        }

        public string KeyServer
        {
            // When the box is empty or still shows the SerwerBazyKonfiguracyjnej placeholder, the
            // effective key server is the database Server. The setter marks KeyChanged even when
            // the value is the same.
            get { return !String.IsNullOrEmpty(haspServerTextBox.Text) && haspServerTextBox.Text != Properties.Resources.SerwerBazyKonfiguracyjnej ? haspServerTextBox.Text : Server;}
            set { haspServerTextBox.Text = value; KeyChanged = true; }
        }

        /// <summary>
        /// Only the KeyServer and KeyNumber setters change this, and only to true.
        /// </summary>
        public bool KeyChanged { get; private set; }

        public string KeyNumber
        {
            get { return keyNumberDropDown.Text; }
            set {
                // A number the presenter does not accept is dropped silently: neither the text nor
                // KeyChanged changes.
                if (presenter.IsKeyAvailable(value)) {
                    keyNumberDropDown.Text = value;
                    KeyChanged = true;
                }
            }
        }

        public object KeyNumberDataSource
        {
            set { keyNumberDropDown.DataSource = value; }
        }

        public string Server
        {
            get { return serverTextBox.Text; }
            set { serverTextBox.Text = value; }
        }

        public string ConfigDatabase
        {
            get { return configDatabaseTextBox.Text; }
            set { configDatabaseTextBox.Text = value; }
        }

        /// <summary>
        /// The setter also stores the wanted state in tryShowPassword, which the enabling rules
        /// read. Control.Visible reports false while the form is still hidden, so OnShown copies
        /// this getter into tryShowPassword again once the form is shown.
        /// </summary>
        public bool ShowPassword
        {
            get { return passwordTextBox.Visible; }
            set
            {
                tryShowPassword = value;
                passwordTextBox.Visible = value;
                passwordLabel.Visible = value;                
                
                SetModuleControlsState();
                UpdateLoginButton();

                // While a password is required, the company cannot be changed.
                // EnableControlsAfterPasswordOK unlocks it again once the password is accepted.
                if (value)
                {
                    if(ErpInfo.IsAltum)
                        modulesPanel.Visible = false;

                    companyButton.ReadOnly = true;
                    CompaniesDropDown.ReadOnly = true;
                    
                }
            }
        }

        /// <summary>
        /// Re-enables the login button and the module checkboxes after a correct password. The
        /// company is unlocked only if AllowUserToChooseCompany did not forbid it. With
        /// noCompanyLogin only the login button is updated.
        /// </summary>
        public void EnableControlsAfterPasswordOK() {
            UpdateLoginButton();

            if (noCompanyLogin)
                return;

            SetModuleControlsState();

            if (allowUserToChooseCompany) {
                companyButton.ReadOnly = false;
                CompaniesDropDown.ReadOnly = false;
            }
        }

        public string Password
        {
            get { return passwordTextBox.Text; }
            set { passwordTextBox.Text = value; }
        }

        public bool AllowUserToChooseCompany
        {
            // The flag is kept so that EnableControlsAfterPasswordOK does not unlock a company
            // choice that was switched off here.
            set { allowUserToChooseCompany = value; CompaniesDropDown.ReadOnly = !value; companyButton.ReadOnly = !value; }
        }

        public void RefreshDropDown()
        {
            CompaniesDropDown.RefreshData();
        }

        /// <summary>
        /// Switches to the general tab first, because a control on a hidden tab page cannot take
        /// focus. lastSelected lets gotoNextComponent return focus here after a lookup button
        /// click.
        /// </summary>
        public void SelectOperator()
        {
            if (!Equals(uxTabControl.SelectedTabPage, uxOgolneTabPage))
            {
                uxTabControl.SelectedTabPage = uxOgolneTabPage;
            }
            lastSelected = OperatorComboBox;
            OperatorComboBox.Select();
        }

        public void SelectFirm()
        {
            if (noCompanyLogin)
                return;

            if (!Equals(uxTabControl.SelectedTabPage, uxOgolneTabPage))
            {
                uxTabControl.SelectedTabPage = uxOgolneTabPage;
            }

            lastSelected = CompaniesDropDown;
            CompaniesDropDown.Select();
        }

        public bool SelectedFullAnalisisMenu {  
            get { return uxModuleANLFullCheckbox.Checked; }
        }

        /// <summary>
        /// Reacts only to a real change. The service checkbox is cleared on each change so an
        /// earlier tick does not carry over, and its panel stays hidden under noCompanyLogin.
        /// </summary>
        public bool AllowServiceLogin
        {
            set
            {
                if (value != servisLoginAvailable)
                {
                    servisLoginAvailable = value;
                    uxNoLicenseLoginPanel.Visible = servisLoginAvailable && !noCompanyLogin;
                    uxNoLicenceLoginCheckbox.Checked = false;
                }
            }
        }

        /// <summary>
        /// Puts the beta panel in the info panel's place and grows the form by the difference in
        /// their heights including margins. For example, a beta panel of 40+3+3 against an info
        /// panel of 30+3+3 gives +10 px: the form gets 10 px taller and the tab panel moves down 10
        /// px.
        /// </summary>
        public void ShowVersionInfo()
        {
            if (!uxBetaMessagePanel.Visible) // bo to mogłoby się wykonać 2x.
            {
                HeaderText = Properties.Resources.Wersja_BETA + " - " + HeaderText;

                int bMarginsHeight = uxBetaMessagePanel.Height + uxBetaMessagePanel.Margin.Top + uxBetaMessagePanel.Margin.Bottom;
                int iPMarginsHeight = uxInfoPanel.Height + uxInfoPanel.Margin.Top + uxInfoPanel.Margin.Bottom;
                int height = bMarginsHeight - iPMarginsHeight;

                uxInfoPanel.Visible = false;
                uxBetaMessagePanel.Location = uxInfoPanel.Location;
                Height += height;

                uxTabPanel.Location = new Point(uxTabPanel.Location.X, uxTabPanel.Location.Y + height);
                uxBetaMessagePanel.Visible = true;
            }
        }

        public void HideKeyServerInfo()
        {
            uxKeyServerLabel.Visible = false;
            haspServerTextBox.Visible = false;
            uxChangeKeyServerButton.Visible = false;
            uxIgnoreOtherKeyServerSettingsPanel.Visible = false; // tę panelkę trzeba schować specjalnie, bo ona jest w osobnej flow panelce
        }

        /// <summary>
        /// KeyServer falls back to Server when the key server box is empty or shows the
        /// placeholder, so both cases count as the configuration database server.
        /// </summary>
        public bool KeyServerIsConfigServer
        {
            get { return String.Equals(KeyServer, Server, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Permissions come with the modules chosen on the window; with none chosen nothing is known yet.
        /// </summary>
        public bool OperatorHasNoKnownPermissions
        {
            get { return GetSelectedModules().Count == 0; }
        }

        public void OnComError(System.Runtime.InteropServices.COMException exception)
        {
            ViewManager.ShowMessage(exception);
        }

        /// <summary>
        /// The plan depends on the key server and number, the operator and the company: it is read
        /// again, and the modules available in the key with it.
        /// </summary>
        public void RefreshActiveLicensePlan()
        {
            presenter.GetCurrentLicensePlan(true);
            // Only sets the flag; the recompute itself runs on the next timer tick in
            // uxRefreshModulesTimer_Elapsed.
            recalculateAvalaibleModules = true;
        }

        /// <summary>
        /// The licence error shares the warning label of the module panel with the module update
        /// error; the SQL password warning wins, as there.
        /// </summary>
        public void ShowLicenseErrorLabel(string message)
        {
            uxModulesUpdateErrorLabel.Text = message;
            uxModulesUpdateErrorLabel.ToolTip = message;
            if (!uxDefaultSQLPasswordErrorLabel.Visible)
                uxModulesUpdateErrorLabel.Visible = true;
        }

        public void HideLicenseErrorLabel()
        {
            uxModulesUpdateErrorLabel.Visible = false;
        }

        /// <summary>
        /// After another company is chosen its login data decides the modules again.
        /// </summary>
        public void ResetModules()
        {
            // With no login data there are no modules to apply yet, so only the key check is
            // queued again.
            if (loginData != null)
                SetModulesState();
            recalculateAvalaibleModules = true;
        }

        public void SelectPassword()
        {
            if (!Equals(uxTabControl.SelectedTabPage, uxOgolneTabPage))
            {
                uxTabControl.SelectedTabPage = uxOgolneTabPage;
            }

            lastSelected = passwordTextBox;
            passwordTextBox.Select();
        }

        public void ClearCompany()
        {
            CompaniesDropDown.EditValue = null;
        }

        public ILoginData LoginData
        {
            set

            {
                // Stored first, because SetModulesState, IsAdminWithoutCompany and
                // isContainsModuleFromLicenence all read this field.
                loginData = value;
                
                configDatabaseTextBox.Text = loginData.ConfigDatabaseName;
                serverTextBox.Text = loginData.ServerName;

                bool userChanged = false;
                // The operator counts as changed when the name differs or the user has edited the
                // box. Only then is the password cleared and its visibility taken from
                // HavePassword.
                if (OperatorComboBox.Text != loginData.LastOperatorName || OperatorComboBox.IsModified)
                {
                    OperatorComboBox.Text = loginData.LastOperatorName;
                    userChanged = true;
                }

                CompaniesDropDown.EditValue = loginData.CompanyId;
                // CompanyId 0 means no company is bound: the name is shown as plain display text
                // and the StartFirmInfo line is added to the tooltip. The EndsWith check stops
                // repeated assignments from adding it twice. A real company removes that line
                // again.
                if (loginData.CompanyId == 0) {
                    CompaniesDropDown.DisplayValue = loginData.CompanyName;
                    string toolTip = CompaniesDropDown.ToolTip;
                    CompaniesDropDown.ToolTip = toolTip.EndsWith(Properties.Resources.StartFirmInfo) ? toolTip : (toolTip).AppendNewLine(Properties.Resources.StartFirmInfo);
                } else {
                    CompaniesDropDown.ToolTip = CompaniesDropDown.ToolTip.Replace(Properties.Resources.StartFirmInfo, String.Empty).RemoveNewLine();    
                }

                if (userChanged)
                {
                    passwordTextBox.Text = String.Empty;
                    passwordTextBox.Visible = loginData.HavePassword;
                }


                // The CIV settings are only ever switched on here, never back off.
                if (presenter.CIV) {
                    uxModulesPanel.SetCIV(true);
                    uxModulesPanel.DisableFullAnalysesMenuInCIV = true;
                } 
                
                // The assignment inside the expression sets the full-analysis checkbox from
                // FullAnalisisMenu. The menu is allowed if that flag is set or the operator is an
                // admin. For example, FullAnalisisMenu false with IsAdmin true leaves the box
                // unchecked but the menu allowed.
                uxModulesPanel.AllowFullAnalysesMenu = (uxModuleANLFullCheckbox.Checked = loginData.FullAnalisisMenu) || loginData.IsAdmin;
                // The panel is initialised before SetModulesState applies loginData.Modules to it.
                uxModulesPanel.Initialize();

                SetModulesState();

                // Runs after the modules are applied, so the SetModuleControlsState call inside
                // the ShowPassword setter sees the new modules.
                if (userChanged)
                {
                    ShowPassword = loginData.HavePassword;
                }

                // An OperatorId of 0 clears the settings of the previous operator, so
                // AskForCompany then passes null settings to the company list.
                if (loginData.OperatorId != 0)
                {
                    globalSettings = ViewManager.LoadGlobalSettings(loginData.OperatorId);

                    if (globalSettings != null)
                    {
                        CompaniesDropDown.ApplyGlobalSettings(globalSettings);
                    }
                }
                else
                {
                    globalSettings = null;
                    
                }

                // Startup values are applied after the login data, so user, company, password and
                // key server from the parameters replace what was just filled in.
                ProcessStartupParameters();
                ProcessNoCompanyLogin();
                ResizeOnNoCompanyLogin();
            }
        }

        /// <summary>
        /// The setter applies the parameters at once. The LoginData setter applies them again
        /// later.
        /// </summary>
        public StartupParameters StartupParameters
        {
            get
            {
                return startupParameters;
            }
            set
            {
                startupParameters = value;

                ProcessStartupParameters();
            }
        }

        /// <summary>
        /// Does nothing without parameters or when ShowLogin is false. The key server goes straight
        /// into the text box, bypassing the KeyServer setter, so KeyChanged is not set.
        /// </summary>
        private void ProcessStartupParameters()
        {
            if (startupParameters == null)
                return;

            if (!startupParameters.ShowLogin)
                return;

            OperatorComboBox.Text = startupParameters.User;
            CompaniesDropDown.Text = startupParameters.Company;
            passwordTextBox.Text = startupParameters.Password;
            haspServerTextBox.Text = startupParameters.HaspServer;
        }

        /// <summary>
        /// Checked in order: a no-licence login gets an empty collection; a no-company login gets
        /// the fixed list from GetDefaultModules; otherwise the panel's collection is used, with
        /// Serwis added when service login is offered and ticked.
        /// </summary>
        public ModuleCollection GetSelectedModules() {
            if (noLicenceLogin)
                return new ModuleCollection();

            if (noCompanyLogin) {
                return GetDefaultModules();
            } else {
                ModuleCollection selectedModules = uxModulesPanel.ModuleCollection;

                if (servisLoginAvailable && uxNoLicenceLoginCheckbox.Checked)
                    selectedModules.Add(Module.Serwis);
                return selectedModules;
            }
        }

        /// <summary>
        /// The company list opens only after the presenter authorizes the operator with the typed
        /// password. The dialog starts at the current company name, and the presenter wires it up
        /// before it is shown modally. The dialog is disposed afterwards.
        /// </summary>
        public void AskForCompany()
        {
            if (presenter.OperatorAuthorization(passwordTextBox.Text))
            {
                using (BazListaView companyListView = new BazListaView(Context))
                {
                    companyListView.ShowInactiveItems = false;
                    companyListView.SelectedCompanyName = CompaniesDropDown.Text;
                    companyListView.CheckProhibitions = true;
                    companyListView.Settings = globalSettings;
                    presenter.LookupCompany(companyListView);
                    companyListView.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Unlike AskForCompany, no authorization happens before the operator list opens.
        /// </summary>
        public void AskForOperator()
        {
            using (OpeListaLoginView operatorListView = new OpeListaLoginView(Context))
            {
                operatorListView.ShowInactiveCheck = false;
                operatorListView.ShowInactiveItems = false;
                operatorListView.SelectedOperatorName = OperatorComboBox.Text;
                presenter.LookupOperator(operatorListView);
                operatorListView.ShowDialog(this);
            }
        }

        public void AskForChangePassword()
        {
            using(ZmienHasloView changePasswordView = new ZmienHasloView(Context))
            {
                presenter.LookupPasswordChange(changePasswordView, passwordTextBox.Text);
                changePasswordView.ShowDialog(this);
            }
        }

        /// <summary>
        /// An empty or null description shows nothing. Otherwise the description is formatted into
        /// the LoginHaspError message.
        /// </summary>
        public void CallHaspError(string errorDescription)
        {
            if(!String.IsNullOrEmpty(errorDescription)) {
                Optima.Common.Logic.Messages.OptimaMessage message = Context.MessageManager.GetMessage(OptimaMessageId.LoginHaspError);
                message.Format(errorDescription);
                Context.ViewManager.ShowMessage(message);
            } 
        }      

        /// <summary>
        /// The form is closed before the handlers run, and IsLogged becomes true only after them,
        /// so handlers still read false.
        /// </summary>
        public void OnLoginSuccessful()
        {
            Close();
            EventHandler eventHandler = Events[LoginSuccessfulEvent] as EventHandler;

            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
            IsLogged = true;
        }

        public bool IsLogged { get; private set; }

        /// <summary>
        /// Closes and raises the event like a successful login, but IsLogged stays false.
        /// </summary>
        public void OnReadOnlyModeTriggered()
        {
            Close();
            EventHandler eventHandler = Events[ReadOnlyModeTriggeredEvent] as EventHandler;

            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only raises the event; the form stays open so the user can try again.
        /// </summary>
        public void OnLoginFailed()
        {
            EventHandler eventHandler = Events[LoginFailedEvent] as EventHandler;

            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unlike OnLoginSuccessful, this raises the event first and closes afterwards.
        /// </summary>
        public void OnLoginCancelled()
        {
            EventHandler eventHandler = Events[LoginCancelledEvent] as EventHandler;

            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
            Close();
        }

        public void OnOperatorChanged()
        {
            EventHandler eventHandler = Events[OperatorChangedEvent] as EventHandler;

            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }
            
        }

        public void OnCompanyChanged()
        {
            EventHandler eventHandler = Events[CompanyChangedEvent] as EventHandler;

            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);                
            }                        
        }

        /// <summary>
        /// The backup sheet comes from ViewManager and is cast to BackupSheet. It gets the
        /// presenter's access object and operator id, converts the given firm's database with this
        /// form as owner, and is disposed afterwards.
        /// </summary>
        public void ShowFirmDatabaseConversionWizard(IFirm firm)
        {
            using (BackupSheet backupSheet = (BackupSheet) ViewManager.CreateView(ViewId.FirmBackupSheet))
            {
                backupSheet.OptimaAccess = presenter.Context.OptimaAccess;
                backupSheet.OperatorId = presenter.Context.LoginData.OperatorId;
                backupSheet.ConvertDatabase(this, firm, "Title", "mainTitle");
            }
        }

        /// <summary>
        /// gotKeyManagerSessionId is cleared first and blocks the module timer until a run gets
        /// past the early returns. In CIV mode, or without a company or operator, it stays false.
        /// If a login to the key manager is needed and the key server is the one of the last
        /// dialog, no dialog is shown. For example, a first call for server S shows the dialog, and
        /// a second call for S returns at once.
        /// </summary>
        public void TryToLoginIntoKeyManager()
        {
            gotKeyManagerSessionId = false;

            if (presenter.CIV || String.IsNullOrEmpty(SelectedCompanyName) || String.IsNullOrEmpty(SelectedOperatorName))
                return;

            KeyManagerConnectionStatus status;

            if (presenter.DoesUserNeedToLoginIntoKeyManager(out status))
            {
                HaspKey targetHaspKey = presenter.GetHaspKey();

                if (lastKeyServerOrKeyNumber == targetHaspKey.KeyServer)
                {
                    gotKeyManagerSessionId = true;
                    return;
                }

                KeyManagerLoginView loginView = new KeyManagerLoginView(Context, status, targetHaspKey.KeyServer);
                loginView.ShowDialog(this);
                lastKeyServerOrKeyNumber = targetHaspKey.KeyServer;
                RefreshNumberKeyDropDown();
            }
            // Requests a recompute only on paths that reach the end; the early return for a
            // repeated server does not set the flag.
            gotKeyManagerSessionId = true;
            recalculateAvalaibleModules = true;
        }

        /// <summary>
        /// Plain flags set through NoCompanyLogin and NoLicenceLogin. They are read when layout and
        /// module selection are decided, not when they are set.
        /// </summary>
        private bool noCompanyLogin = false;
        private bool noLicenceLogin = false;

        /// <summary>
        /// Raised at the start of OnLoad, before any text or layout changes made there.
        /// </summary>
        public event EventHandler<EventArgs> SizeSet
        {
            add { Events.AddHandler(SizeSetEvent, value); }
            remove { Events.RemoveHandler(SizeSetEvent, value); }
        }


        /// <summary>
        /// Leaves presenter null, so this form cannot load or log in.
        /// </summary>
        public LoginView()
        {
            InitializeComponent();
            presenter = null;
            loginData = null;
            lastSelected = null;
            servisLoginAvailable = false;
            globalSettings = null;
            IsLogged = false;
            noCompanyLogin = false;
            noLicenceLogin = false;
            // Must follow InitializeComponent, because the step is measured from the designer
            // positions of two checkboxes.
            loginComponentHeightWithMargins = CalculateLoginComponentHeightWithMargins();
        }

        public LoginView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            presenter = null;
            loginData = null;
            lastSelected = null;
            servisLoginAvailable = false;
            globalSettings = null;
            IsLogged = false;
            loginComponentHeightWithMargins = CalculateLoginComponentHeightWithMargins();
            // Created after InitializeComponent, so the controls exist when the presenter is built
            // with this view.
            presenter = new LoginPresenter(this);
        }

        /// <summary>
        /// The SizeSet handlers run first. After that the beta text gets the ERP name. The second
        /// info label is filled with {0} the help URL and {1} that URL shortened by riskyLinkCode.
        /// The extension handlers are attached last, so changes made before load, for example by
        /// the LoginData setter, do not trigger them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            EventHandler<EventArgs> eventHandler = Events[SizeSetEvent] as EventHandler<EventArgs>;

            if (eventHandler != null)
            {
                eventHandler(this, e);
            }

            uxBetaMessageLabel.Text = ErpResources.FormatErpName(uxBetaMessageLabel.Text);
            uxInfoLabel2.Text = String.Format(uxInfoLabel2.Text, ErpResources.HelpUrl, riskyLinkCode(ErpResources.HelpUrl));

            if (noCompanyLogin)
            {
                HeaderText = Properties.Resources.WybierzOperatora;
                uxInfoLabel1.Text = Properties.Resources.WybierzOperatoraAbyRozpoczac;
            }

            SubscribeControlsExtensions();
        }

        /// <summary>
        /// started unlocks SetModuleControlsState, which does nothing before this point. The key
        /// manager login may show a modal dialog, so the focus is set only after it returns.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            tryShowPassword = ShowPassword;
            started = true;
            SetModuleControlsState();
            UpdateLoginButton();
            base.OnShown(e);
            TryToLoginIntoKeyManager();
            SetFocus();
        }

        /// <summary>
        /// Attaches the validation and state handlers to every OpCheckBox placed directly in
        /// modulesPanel. It then hides or moves checkboxes for the ERP variant and places the
        /// bottom rows. In CIV mode it hides the key number controls and skips initialize(), so the
        /// module timer is never started.
        /// </summary>
        private void SubscribeControlsExtensions() {
            modulesPanel.Controls.OfType<OpCheckBox>().ForEach(SubscribeCheckbox);
            uxNoLicenceLoginCheckbox.CheckedChanged += uxModulesPanel_GroupCheckboxCheckedChanged;
            CompaniesDropDown.ItemAccepted += CompaniesDropDown_ItemAccepted;
            uxTabControl.SelectedPageChanged += uxTabControl_SelectedPageChanged;
            haspServerTextBox.Leave += haspServerTextBox_Leave;
            haspServerTextBox.Enter += haspServerTextBox_Enter;
            keyNumberDropDown.AfterEditValueChanged += keyNumberDropDown_EditValueChanged;
            uxInfoLabel2.HyperlinkClick += uxCompanyDefinituionLink_OnHyperlinkClick;
            registerPlugins();
            calculateFromGridConstantHeight();
            
            if (presenter.CIV) {
                setCivView();
            } else {
                initialize();
            }
        }

        #region Autozaznaczanie modułów
        /// <summary>
        /// Evaluated again on every enumeration, so checkboxes added to the panel later are
        /// included.
        /// </summary>
        private IEnumerable<OpCheckBox> modulesCheckboxes => modulesPanel.Controls.OfType<OpCheckBox>();
        private void refreshModulesPanelLayout() => modulesPanel.Refresh();

        /// <summary>
        /// Runs only outside design mode and when ErpInfo.IsOptima is false. First it hides a
        /// common set of module boxes, then each variant branch hides its own extras and moves the
        /// remaining boxes into the freed slots of the FA, HA, HAP and SRW boxes. For example, with
        /// IsXL the OBD box takes FA's place, CRM takes HA's and PKP takes HAP's. IsAltum and
        /// IsEnterprise also hide the whole panel.
        /// </summary>
        private void registerPlugins() {
            if (!DesignModeCheck.DesignMode && !ErpInfo.IsOptima) {
                //Region WSZYSTKIE
                uxModuleFACheckbox.Visible = false;
                uxModuleHACheckbox.Visible = false;
                uxModuleHAPCheckbox.Visible = false;
                uxModuleSRWCheckbox.Visible = false;
                uxModuleCRMPCheckbox.Visible = false;
                uxModuleKPCheckbox.Visible = false;
                uxModulePKCheckbox.Visible = false;
                uxModuleANLCheckbox.Visible = false;
                uxModuleANLFullCheckbox.Visible = false;
                uxModuleRPACheckbox.Visible = false;
                uxModuleAICheckbox.Visible = false;


                //Region ALTUM
                if (ErpInfo.IsAltum) {
                    uxModuleOBDCheckbox.Visible = false;
                    uxModuleCRMCheckbox.Visible = false;
                    uxModuleSTCheckbox.Location = uxModuleFACheckbox.Location;
                    uxModuleKHCheckbox.Location = uxModuleHACheckbox.Location;
                    uxModuleKHPCheckbox.Location = uxModuleHAPCheckbox.Location;
                    uxModulePKPCheckbox.Location = uxModuleSRWCheckbox.Location;
                    modulesPanel.Visible = false;
                }
                //Region XL
                if (ErpInfo.IsXL) {
                    uxModuleSTCheckbox.Visible = false;
                    uxModuleKHCheckbox.Visible = false;
                    uxModuleKHPCheckbox.Visible = false;
                    uxModuleOBDCheckbox.Location = uxModuleFACheckbox.Location;
                    uxModuleCRMCheckbox.Location = uxModuleHACheckbox.Location;
                    uxModulePKPCheckbox.Location = uxModuleHAPCheckbox.Location;
                }
                //Region ENTERPRISE
                if (ErpInfo.IsEnterprise) {
                    uxModuleSTCheckbox.Visible = false;
                    uxModuleOBDCheckbox.Visible = false;
                    uxModuleCRMCheckbox.Visible = false;
                    uxModuleKHCheckbox.Location = uxModuleFACheckbox.Location;
                    uxModuleKHPCheckbox.Location = uxModuleHACheckbox.Location;
                    uxModulePKPCheckbox.Location = uxModuleHAPCheckbox.Location;
                    modulesPanel.Visible = false;
                }
            }
        }

        private void CompaniesDropDown_ItemAccepted(object sender, DropDownGridItemAcceptedEventArgs e) {
            DataTable dataTable = CompaniesDropDown.DataSource as DataTable;
            // Acts only when the text matches column 1 of a row in the bound table and differs
            // from the last company handled. Accepting the same company again therefore does
            // nothing.
            if (dataTable != null && dataTable.Rows.Cast<DataRow>().Any(a => a[1].ToString() == CompaniesDropDown.Text) && CompaniesDropDown.Text != lastFirm) {
                presenter.CompanyChanged(CompaniesDropDown.Text);
                TryToLoginIntoKeyManager();
                SelectFirm();
                refreshModulesPanelLayout();
                refreshModulesCheckboxesValidation();
                lastFirm = CompaniesDropDown.Text;
            }
        }

        /// <summary>
        /// The service panel first follows servisLoginAvailable alone, and ProcessNoCompanyLogin
        /// then hides it again for a no-company login. A recompute deferred while the other tab was
        /// open is queued again when the general tab comes back. With display scaling the buttons
        /// on the other tab get the height of their editors.
        /// </summary>
        private void uxTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e) {
            uxNoLicenseLoginPanel.Visible = servisLoginAvailable;
            ProcessNoCompanyLogin();
            if (Equals(uxTabControl.SelectedTabPage, uxOgolneTabPage) && setFocusAfterAvalaibleModulesFromKeyCzytanieSet) {
                recalculateAvalaibleModules = true;
                setFocusAfterAvalaibleModulesFromKeyCzytanieSet = false;
            } else if (Equals(uxTabControl.SelectedTabPage, uxPozostaleTabPage) &&  FontFactory.CurrentScaleFactor != new SizeF(1, 1)) {
                uxChangeKeyServerButton.Height = haspServerTextBox.Height;
                uxCreateKeyNumberButton.Height = keyNumberDropDown.Height;
            }                        
        }
        
        private void uxCompanyDefinituionLink_OnHyperlinkClick(object sender, HyperlinkClickEventArgs e) {
            presenter.RunUrl(e.Link);
        }

        /// <summary>
        /// Every leave queues a recompute. An empty box gets the placeholder back, so KeyServer
        /// falls back to Server. The re-login and key list reload happen only if the effective
        /// server differs from the one recorded on Enter. For example, Server "A" with the box left
        /// empty gives "A" both times, so nothing more is done.
        /// </summary>
        private void haspServerTextBox_Leave(object sender, EventArgs e) {
            recalculateAvalaibleModules = true;
            if (String.IsNullOrEmpty(haspServerTextBox.Text))
                haspServerTextBox.Text = Properties.Resources.SerwerBazyKonfiguracyjnej;

            if (lastKeyChangeServer != KeyServer) {
                TryToLoginIntoKeyManager();
                RefreshNumberKeyDropDown();
            }
        }

        /// <summary>
        /// Records the effective server before editing for the comparison in Leave, and clears the
        /// placeholder so the user types into an empty box.
        /// </summary>
        private void haspServerTextBox_Enter(object sender, EventArgs e) {
            lastKeyChangeServer = KeyServer;
            if(haspServerTextBox.Text == Properties.Resources.SerwerBazyKonfiguracyjnej)
                haspServerTextBox.Text = null;
        }

        private void keyNumberDropDown_EditValueChanged(object sender, EventArgs e)
        {
            recalculateAvalaibleModules = true;                          
        }
        
        /// <summary>
        /// After OK the number list is reloaded for the current server before the new number is
        /// set, because the KeyNumber setter accepts only numbers the presenter reports as
        /// available.
        /// </summary>
        private void uxCreateKeyNumberButton_OnClick(object sender, EventArgs e)
        {
            using (NowyKluczView w = new NowyKluczView(Context, KeyServer))
            {
                DialogResult dr = w.ShowDialog(this);
                if (dr == DialogResult.OK) {
                    KeyNumberDataSource = presenter.GetAvailableKeyNumbers(KeyServer);
                    KeyNumber = w.KeyNumber;
                }
            }
        }
        
        private void uxRefreshModulesTimer_Elapsed(object sender, EventArgs e)
        {
            // Each tick adds the 500 ms interval. With no flag set, 20 ticks reach the 10000 ms
            // limit and force a recompute. recalculateInProgress skips ticks that come while a
            // slow recompute is running, since System.Timers can raise Elapsed again on another
            // thread before the last handler ends.
            elapsedTimeSoFar += recalculateModulesTimer.Interval;

            if (!recalculateInProgress && gotKeyManagerSessionId && (recalculateAvalaibleModules || rozpakowujeNaStarcie <= elapsedTimeSoFar)) {
                recalculateAvalaibleModulesIfNeeded();
                recalculateAvalaibleModules = false;
                elapsedTimeSoFar = 0;
            }
        }

        /// <summary>
        /// On the other tab this only sets the deferred flag, because the caller clears
        /// recalculateAvalaibleModules after the call. The tab-change handler restores it from the
        /// deferred flag. The key is queried only when company and operator are filled in. If the
        /// form was closed during the query, nothing more is done; otherwise the visible checkboxes
        /// are revalidated on the UI thread.
        /// </summary>
        private void recalculateAvalaibleModulesIfNeeded() {            
            if (!Equals(uxTabControl.SelectedTabPage, uxOgolneTabPage)) {
                setFocusAfterAvalaibleModulesFromKeyCzytanieSet = true;
                return;
            }
            recalculateInProgress = true;
            try {
                if (!String.IsNullOrEmpty(SelectedCompanyName) && !String.IsNullOrEmpty(SelectedOperatorName))
                    recalculateAvailableModulesIfNeeded();
                if (IsClosed)
                    return;

                presenter.Context.MainThreadInvoker.Invoke(new Action(() => modulesCheckboxes.Where(c => c.Visible).ForEach(c => c.ForceValidate())));
            } finally {
                recalculateInProgress = false;
            }
        }

        /// <summary>
        /// Tells the presenter about the change and revalidates the box at once, so its warning
        /// follows the new checked state.
        /// </summary>
        private void uxAutoModules_CheckedChanged(object sender, EventArgs e)
        {
            presenter.ModulesChanged();

            OpCheckBox check = sender as OpCheckBox;
            if (check != null) {
                check.ForceValidate();
            }
        }

        /// <summary>
        /// A visible, enabled and checked box whose module is missing from the modules read from
        /// the key gets a warning icon and message. It is moved left once by the icon width plus 4
        /// px, and the list remembers the move. For a 16 px icon the box moves 20 px left. When the
        /// warning no longer applies it moves 20 px back. CIV mode skips all of this.
        /// </summary>
        private void uxCheckbox_OnValidate(object sender, CancelEventArgs e) {
            OpCheckBox check = sender as OpCheckBox;
            if (check == null || presenter.CIV)
                return;

            Image errorIcon = DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIconInternal(ErrorType.Warning);
            int imageWidth = errorIcon.Width + 4;
            if (check.Visible && check.Enabled && check.Checked && availableModulesRead) {
                Module module = uxModulesPanel.GetModuleForCheckBox(check);
                if (module != Module.None && !avalaibleModules.Contains(module)) {
                    IErrorControl errorToSetIcon = check;
                    errorToSetIcon.AppendErrorMessage(Properties.Resources.NoAvailableModuleLicensesInKey);
                    errorToSetIcon.ErrorIcon = errorIcon;
                    if (!moveCheckBoxesMadeRoomForErrorIcon.Contains(check)) {
                        check.Location = new Point(check.Location.X - imageWidth, check.Location.Y);
                        moveCheckBoxesMadeRoomForErrorIcon.Add(check);
                    }
                    return;
                }
            }

            if (moveCheckBoxesMadeRoomForErrorIcon.Contains(check)) {                
                check.Location = new Point(check.Location.X + imageWidth, check.Location.Y);
                moveCheckBoxesMadeRoomForErrorIcon.Remove(check);                
            }
        }

        /// <summary>
        /// Revalidates only when the box becomes visible; hidden boxes keep their state.
        /// </summary>
        private void OnModulesCheckboxVisibleChanged(object sender, EventArgs e) {
            OpCheckBox moduleCheckbox = sender as OpCheckBox;
            if (moduleCheckbox != null && moduleCheckbox.Visible) moduleCheckbox.ForceValidate();

        }

        private void OnModulesCheckboxEnableChanged(object sender, EventArgs e) {
            OpCheckBox moduleCheckbox = sender as OpCheckBox;
            if (moduleCheckbox != null && moduleCheckbox.Visible) moduleCheckbox.ForceValidate();
        }
        #endregion

        /// <summary>
        /// After the presenter handles the request, focus moves to whatever SelectOperator,
        /// SelectFirm or SelectPassword stored in the meantime.
        /// </summary>
        private void operatorButton_Click(object sender, EventArgs e)
        {
            presenter.OperatorChangeRequest();
            gotoNextComponent();
        }        

        private void companyButton_Click(object sender, EventArgs e)
        {
            presenter.CompanyChangeRequest();
            gotoNextComponent();
        }

        /// <summary>
        /// Runs only for edits by the user. The presenter checks the name, then the module and
        /// login button states are worked out again.
        /// </summary>
        private void operatorTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (OperatorComboBox.IsModified)
            {
                presenter.OperatorValidate(OperatorComboBox.Text);
                SetModuleControlsState();
                UpdateLoginButton();
            }
        }

        /// <summary>
        /// A wrong password cancels validation, which keeps focus in the box, and appends an error
        /// message to it.
        /// </summary>
        private void passwordTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (passwordTextBox.IsModified)
            {
                
                if (!presenter.CheckPassword(passwordTextBox.Text))
                {
                    e.Cancel = true;
                    passwordTextBox.AppendErrorMessage(Properties.Resources.LoginView_NiepoprawneHaslo, ErrorType.Default);
                }
            }
        }

        private void companiesDropDown_Validating(object sender, CancelEventArgs e)
        {
            if (CompaniesDropDown.IsModified)
            {
                presenter.CompanyChanged(CompaniesDropDown.Text);
                SetModuleControlsState();
            }            
        }

        /// <summary>
        /// Bound to the service-login checkbox. Ticking it empties the module selection, and
        /// unticking it applies loginData.Modules again, so loginData must already be set.
        /// </summary>
        private void uxModulesPanel_GroupCheckboxCheckedChanged(object sender, EventArgs e)
        {
            presenter.ModulesChanged();
            if (uxNoLicenceLoginCheckbox.Checked)
            {
                uxModulesPanel.ModuleCollection = new ModuleCollection();
            }
            else
            {
                SetModulesState();
            }
        }

        /// <summary>
        /// Unlocks the server and number fields and widens the server box into the space of the
        /// hidden button and the gap around it. For example, a 75 px button with 3 px margins on
        /// each side gives +81 px.
        /// </summary>
        private void uxChangeKeyServerButton_OnClick(object sender, EventArgs e) {

            haspServerTextBox.ReadOnly = false;
            keyNumberDropDown.ReadOnly = false;
            uxChangeKeyServerButton.Visible = false;
            haspServerTextBox.Width += uxChangeKeyServerButton.Width + haspServerTextBox.Margin.Right + uxChangeKeyServerButton.Margin.Left;
            haspServerTextBox.Select();
        }

        private void ignoreOtherHASPServerSettingsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            TryToLoginIntoKeyManager();
        }

        /// <summary>
        /// Passes the operator, password and company as typed, together with the module selection
        /// rules of GetSelectedModules.
        /// </summary>
        private void loginButton_Click(object sender, EventArgs e)
        {
            presenter.LoginUser(OperatorComboBox.Text, passwordTextBox.Text, CompaniesDropDown.Text, GetSelectedModules());
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            presenter.Cancel();
        }

        /// <summary>
        /// Focus moves only once per stored control, because the slot is cleared after use.
        /// </summary>
        private void gotoNextComponent()
        {
            if (lastSelected != null)
            {
                ActiveControl = lastSelected;
                lastSelected = null;
            }
        }

        /// <summary>
        /// Drawing is paused while the checkboxes change. hasChangedModules makes the
        /// SetModuleControlsState calls triggered by the assignment return early, and the explicit
        /// call after it sees the final state.
        /// </summary>
        private void SetModulesState()
        {
            suspender.SuspendRecursive(modulesPanel, true);
            try
            {
                enableCheckboxes();
                hasChangedModules = true;
                uxModulesPanel.ModuleCollection = loginData.Modules;
                hasChangedModules = false;
                SetModuleControlsState();
            }
            finally
            {
                suspender.ResumeRecursive(modulesPanel, false);
            }
        }
        
        /// <summary>
        /// Called through the provider's CustomModuleState event for each checkbox. A module box
        /// stays enabled and checked only if service login is off and the licence contains the
        /// module. For example, Handel missing from the licence for a non-admin gives false for
        /// both. The enabled result is recorded for enableCheckboxes. Among boxes without a module,
        /// only the full-analysis box is recorded.
        /// </summary>
        private void uxModules_BeforeCheckModule(object sender, ModuleStateEventArgs e) {
            if (e.Module != Module.None) {
                bool hasModuleInLicence = isContainsModuleFromLicenence(e.Module);
                e.Enabled = e.Enabled && !uxNoLicenceLoginCheckbox.Checked && hasModuleInLicence;
                e.Checked = e.Checked && !uxNoLicenceLoginCheckbox.Checked && hasModuleInLicence;
                moduleCheckBoxState[e.CheckBox] = e.Enabled;
            } else {
                if (e.CheckBox == uxModulesPanel.FullAnalysesMenuCheckBox) {
                    moduleCheckBoxState[e.CheckBox] = e.Enabled;
                }       
            }       
        }

        private void throttledValidationTimer_Elapsed(object sender, EventArgs e)
        {
            
            // DateTime.MinValue means no keystroke is waiting. The password is validated once 500
            // ms have passed since the last key. For example, keys at 0 ms and 300 ms lead to
            // validation near 800 ms.
            if (lastValidationRequest > DateTime.MinValue)
            {
                TimeSpan elapsedTime = DateTime.Now - lastValidationRequest;
                if (elapsedTime.TotalMilliseconds >= 500)
                {
                    lastValidationRequest = DateTime.MinValue;
                    passwordTextBox.DoValidate();
                }
            }
        }

        /// <summary>
        /// Each visit to the password box starts with no keystroke pending.
        /// </summary>
        private void passwordTextBox_Enter(object sender, EventArgs e)
        {
            passwordBoxGotFocus = true;
            lastValidationRequest = DateTime.MinValue;

            throttleValidationOnTabTimer.Start();
        }

        /// <summary>
        /// Stopping the timer and clearing the request makes sure no delayed validation fires after
        /// focus has left.
        /// </summary>
        private void passwordTextBox_Leave(object sender, EventArgs e)
        {
            passwordBoxGotFocus = false;
            throttleValidationOnTabTimer.Stop();
            lastValidationRequest = DateTime.MinValue;
        }

        private void passwordTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            lastValidationRequest = DateTime.Now;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 0x100 is the Windows key-down message. Tab in the password box validates at once,
            // before focus moves on.
            if (keyData == Keys.Tab && msg.Msg == 0x100)
            {
                if (passwordBoxGotFocus)
                    passwordTextBox.DoValidate();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        
        private void uxModuleANLFullCheckbox_VisibleChanged(object sender, EventArgs e) {
            calculateFromGridConstantHeight();
        }
        
        /// <summary>
        /// RPA goes one row below the full-analysis box, or into its place when that box is hidden,
        /// and AI goes one row below RPA. With ANL at y=100 and ANLFull at y=125 the step is 25:
        /// visible gives RPA 150 and AI 175, hidden gives RPA 125 and AI 150.
        /// </summary>
        private void calculateFromGridConstantHeight() {
            int modulesPositionOffset = uxModuleANLFullCheckbox.Visible ? loginComponentHeightWithMargins : 0;

            uxModuleRPACheckbox.SetBounds(0, uxModuleANLFullCheckbox.Location.Y + modulesPositionOffset, 0, 0, BoundsSpecified.Y);
            uxModuleAICheckbox.SetBounds(0, uxModuleRPACheckbox.Location.Y + loginComponentHeightWithMargins, 0, 0, BoundsSpecified.Y);
        }

        /// <summary>
        /// The row step is the vertical distance between the ANL and full-analysis boxes as laid
        /// out by the designer.
        /// </summary>
        private int CalculateLoginComponentHeightWithMargins() {
            return uxModuleANLFullCheckbox.Location.Y - uxModuleANLCheckbox.Location.Y;
        }
        
        private void SubscribeCheckbox(OpCheckBox a) {
            a.CheckedChanged += uxAutoModules_CheckedChanged;            
            a.Validating += uxCheckbox_OnValidate;
            a.VisibleChanged += OnModulesCheckboxVisibleChanged;
            a.EnabledChanged += OnModulesCheckboxEnableChanged;
        }
        
        /// <summary>
        /// Saves each box's enabled state only on the first call, so repeated calls do not
        /// overwrite the saved state with false.
        /// </summary>
        private void disableCheckboxes() {
            if (!checkboxesDisabled) {
                startingEnabledCheckboxes.Clear();
                foreach (OpCheckBox checkbox in modulesCheckboxes) {
                    startingEnabledCheckboxes[checkbox] = checkbox.Enabled;
                    checkbox.Enabled = false;
                }
                checkboxesDisabled = true;
            }
        }

        /// <summary>
        /// Does nothing while service login is ticked. A box is re-enabled only if it was enabled
        /// before and the licence state recorded for it, if any, is true. For example, saved true
        /// with recorded false stays disabled.
        /// </summary>
        private void enableCheckboxes() {
            if (checkboxesDisabled && !uxNoLicenceLoginCheckbox.Checked) {
                foreach (OpCheckBox checkbox in startingEnabledCheckboxes.Keys) {
                    checkbox.Enabled = (!moduleCheckBoxState.ContainsKey(checkbox) || moduleCheckBoxState[checkbox]) && startingEnabledCheckboxes[checkbox];
                }
                startingEnabledCheckboxes.Clear();
                checkboxesDisabled = false;
            }
        }
        
        /// <summary>
        /// Before OnShown, or while modules are being assigned, nothing changes. The rules are
        /// tried in order: an admin with no company enables; an empty operator or company disables;
        /// a typed password enables if the presenter accepted it and disables if not; with no
        /// password typed, the boxes are enabled only when no password is expected.
        /// </summary>
        private void SetModuleControlsState()
        {
            if (!started || hasChangedModules)
                return;

            if (IsAdminWithoutCompany())
                enableCheckboxes();
            else if (String.IsNullOrEmpty(OperatorComboBox.Text))
                disableCheckboxes();
            else if (String.IsNullOrEmpty(CompaniesDropDown.Text))
                disableCheckboxes();
            else if (!String.IsNullOrEmpty(passwordTextBox.Text) && presenter.IsPasswordValid)
                enableCheckboxes();
            else if (!String.IsNullOrEmpty(passwordTextBox.Text) && !presenter.IsPasswordValid)
                disableCheckboxes();
            else if (!tryShowPassword)
                enableCheckboxes();
            else
                disableCheckboxes();
        }
        
        /// <summary>
        /// Uses the same steps as SetModuleControlsState except the company step, so an empty
        /// company does not block login. The SQL warning is then refreshed for the new button
        /// state.
        /// </summary>
        private void UpdateLoginButton()
        {
            if (String.IsNullOrEmpty(OperatorComboBox.Text)) {
                loginButton.Enabled = false;
            } else if (!String.IsNullOrEmpty(passwordTextBox.Text) && presenter.IsPasswordValid)
                loginButton.Enabled = true;
            else if (!String.IsNullOrEmpty(passwordTextBox.Text) && !presenter.IsPasswordValid)
                loginButton.Enabled = false;
            else if (!tryShowPassword)
                loginButton.Enabled = true;
            else
                loginButton.Enabled = false;

            refreshModulesCheckboxesValidation();
        }

        /// <summary>
        /// The default SQL password warning needs an enabled login button, a finished key read, at
        /// least one available module and the presenter's approval. When shown it hides the module
        /// error label, since both use the same place.
        /// </summary>
        private void refreshModulesCheckboxesValidation() {
            if (loginButton.Enabled && availableModulesRead) {
                uxDefaultSQLPasswordErrorLabel.Visible = avalaibleModules.Any() && presenter.ShowDefaultSQLPasswordError();
                if (uxDefaultSQLPasswordErrorLabel.Visible) {
                    uxModulesUpdateErrorLabel.Visible = false;
                }
            } else {
                uxDefaultSQLPasswordErrorLabel.Visible = false;
            }
        }

        /// <summary>
        /// Focus goes to the first thing still missing: operator, then password, then an editable
        /// company, otherwise the login button.
        /// </summary>
        private void SetFocus()
        {
            if (String.IsNullOrEmpty(OperatorComboBox.Text))
            {
                OperatorComboBox.Select();
            }
            else if (ShowPassword)
            {
                passwordTextBox.Select();
            }
            else if (!ShowPassword && !CompaniesDropDown.ReadOnly)
            {
                CompaniesDropDown.Select();
            }
            else
            {
                loginButton.Select();
            }
        }

        private bool IsAdminWithoutCompany()
        {
            bool result = false;
            // Requires loginData. True for an admin with no company selected, when no password is
            // expected or the typed password was accepted.
            result |= loginData.IsAdmin && (!tryShowPassword || (!String.IsNullOrEmpty(passwordTextBox.Text) && presenter.IsPasswordValid)) && String.IsNullOrEmpty(SelectedCompanyName);
            return result;
        }

        /// <summary>
        /// Runs on the timer thread. On success, warnings are refreshed and the error label hidden
        /// on the UI thread. On failure the error is logged and the label shows the original label
        /// text followed by the exception message, unless the SQL warning is showing.
        /// availableModulesRead is set in both cases, so after a failure the previous list stays in
        /// use.
        /// </summary>
        private void recalculateAvailableModulesIfNeeded()
        {
            try
            {
                avalaibleModules = presenter.GetAvailableModules();
                availableModulesRead = true;
                presenter.Context.MainThreadInvoker.Invoke(new Action(() => {
                    refreshModulesCheckboxesValidation();
                    uxModulesUpdateErrorLabel.Visible = false;
                }));
            }
            catch (Exception e)
            {
                log.Error(e);
                presenter.Context.MainThreadInvoker.Invoke(new Action(() => {
                    string defaultMessage = modulesUpdateErrorText + " " + e.Message;
                    uxModulesUpdateErrorLabel.Text = defaultMessage;
                    uxModulesUpdateErrorLabel.ToolTip = defaultMessage;
                    if (!uxDefaultSQLPasswordErrorLabel.Visible)
                        uxModulesUpdateErrorLabel.Visible = true;
                }));
            }
            finally
            {
                availableModulesRead = true;
            }
        }

        /// <summary>
        /// An admin passes the licence check for every module. A simple version still limits it to
        /// simple modules. A BlockFenvoVex flag removes both FenvoVex modules, even for an
        /// admin.
        /// </summary>
        private bool isContainsModuleFromLicenence(Module a) {
            bool result = loginData.Modules.ContainsExaclty(a) || loginData.IsAdmin;
            if (loginData.SimpleVersion)
                result = result && a.IsSimpleModule();
            result = result && !(loginData.BlockFenvoVex && a.In(Module.FenvoVex, Module.FenvoVexPlus));
            return result;
        }

        /// <summary>
        /// A lookup that is still running is aborted first, and the list and text are cleared at
        /// once. A new thread then asks the presenter for the server's numbers and assigns them on
        /// the UI thread. If the popup is open at that moment, it is shown again so it lists the
        /// new items.
        /// </summary>
        private void RefreshNumberKeyDropDown()
        {
            if (checkingLoginToKeyServerThread != null && checkingLoginToKeyServerThread.IsAlive)
            {
                checkingLoginToKeyServerThread.Abort();
            }
            KeyNumberDataSource = new List<string>();
            keyNumberDropDown.Text = String.Empty;
            checkingLoginToKeyServerThread = new Thread(() =>
            {
                IEnumerable<string> keys = this.presenter.GetAvailableKeyNumbers(KeyServer);
                this.presenter.Context.MainThreadInvoker.Invoke(new Action(() => {
                    bool isPopupOpened = keyNumberDropDown.IsPopupOpen;

                    this.KeyNumberDataSource = keys;
                    if (isPopupOpened)
                        keyNumberDropDown.ShowPopup();
                }));
            });
            checkingLoginToKeyServerThread.Start();
        }

        /// <summary>
        /// Hides the key number label, list and add button; the key server fields stay visible.
        /// </summary>
        private void setCivView() {
            uxKeyNumberLabel.Visible = false;
            keyNumberDropDown.Visible = false;
            uxCreateKeyNumberButton.Visible = false;
        }

        private string riskyLinkCode(string link) {
            string[] arr = link.Split(new char[] { ':' });
            return arr[arr.Length > 1 ? 1 : 0].TrimStart(new char[] { '/' });
        }                

        private void uxDefaultSQLPasswordErrorLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            presenter.RunDatabaseServerSecurityUrl();
        }

        /// <summary>
        /// Saves the designer text of the error label as the prefix for later errors. It queues the
        /// first recompute, starts the timer, and stops it again on a successful login.
        /// </summary>
        private void initialize() {
            OperatorChanged += LoginView_OperatorChanged;
            CompanyChanged += LoginView_CompanyChanged;
            modulesUpdateErrorText = uxModulesUpdateErrorLabel.Text;
            recalculateAvalaibleModules = true;
            recalculateModulesTimer.Elapsed += uxRefreshModulesTimer_Elapsed;
            LoginSuccessful += LoginView_LoginSuccessful;
            recalculateModulesTimer.Start();
        }

        /// <summary>
        /// Besides the designer components, the module timer is disposed and a running key lookup
        /// thread is aborted.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                recalculateModulesTimer?.Dispose();
                checkingLoginToKeyServerThread?.Abort();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Plain setters: the layout follows the flag only at the next LoginData assignment, in
        /// OnLoad, or on a tab change.
        /// </summary>
        public bool NoCompanyLogin {
            get { return noCompanyLogin; }
            set { noCompanyLogin = value; }
        }
        public bool NoLicenceLogin
        {
            get { return noLicenceLogin; }
            set { noLicenceLogin = value; }
        }

        /// <summary>
        /// Only hides controls; setting the flag back to false does not show them again.
        /// </summary>
        private void ProcessNoCompanyLogin() {
            if (!noCompanyLogin)
                return;

            modulesPanel.Visible = false;
            companyButton.Visible = false;
            CompaniesDropDown.Visible = false;
            uxNoLicenseLoginPanel.Visible = false;
            uxIgnoreOtherKeyServerSettingsPanel.Visible = false;
        }

        /// <summary>
        /// Shrinks the form by the height of the service-login panel that ProcessNoCompanyLogin
        /// hid.
        /// </summary>
        private void ResizeOnNoCompanyLogin() {
            if (noCompanyLogin) {
                Height -= uxNoLicenseLoginPanel.Height;
            }
        }

        public void NoCompanyLoginSetData(ILoginData data, string user) {
            if (!noCompanyLogin)
                return;
        }

        /// <summary>
        /// A fixed list of 15 modules used for a no-company login, chosen regardless of the licence
        /// and the checkboxes. Analizy is not in it.
        /// </summary>
        private ModuleCollection GetDefaultModules()
        {
            return new ModuleCollection {
                Module.KsiegaPodatkowa,
                Module.KsiegaHandlowa,
                Module.KsiegaHandlowaPlus,
                Module.SrodkiTrwale,
                Module.Faktury,
                Module.Handel,
                Module.HandelPlus,
                Module.FenvoVex,
                Module.FenvoVexPlus,
                Module.CRM,
                Module.CRMPlus,
                Module.Serwis,
                Module.ObiegDokumentow,
                Module.KasaBank,
                Module.KasaBankPlus
            };
        }

        /// <summary>
        /// These explicit IView members forward to the form's own Close, Load and Visible.
        /// </summary>
        void IView.Close()
        {
            Close();
        }

        event EventHandler IView.Load
        {
            add
            {
                Load += value;
            }

            remove
            {
                Load -= value;
            }
        }

        bool IView.Visible { get { return Visible; } }

        /// <summary>
        /// Vertical step between rows of module checkboxes, measured once in the constructor.
        /// </summary>
        private readonly int loginComponentHeightWithMargins;
        #region Sprawdzenie kluczy
        /// <summary>
        /// Null until the LoginData setter runs; several private methods read it without a check.
        /// </summary>
        private ILoginData loginData;
        /// <summary>
        /// Control to return focus to after a lookup button click, set by SelectOperator,
        /// SelectFirm and SelectPassword.
        /// </summary>
        private Control lastSelected;
        private GlobalSettings globalSettings;
        private bool servisLoginAvailable;
        /// <summary>
        /// Enabled state of each checkbox saved by disableCheckboxes, used and cleared by
        /// enableCheckboxes.
        /// </summary>
        private readonly IDictionary<OpCheckBox, bool> startingEnabledCheckboxes = new Dictionary<OpCheckBox, bool>();
        private bool checkboxesDisabled;
        /// <summary>
        /// Set in OnShown; until then SetModuleControlsState does nothing.
        /// </summary>
        private bool started;
        /// <summary>
        /// Whether a password is expected, kept apart from passwordTextBox.Visible because that
        /// reads false while the form is hidden.
        /// </summary>
        private bool tryShowPassword;
        private StartupParameters startupParameters;
        /// <summary>
        /// Written on the timer thread by the recompute and read on the UI thread by checkbox
        /// validation. It starts empty.
        /// </summary>
        private IEnumerable<Module> avalaibleModules = new List<Module>();
        /// <summary>
        /// Its Elapsed handler runs on a pool thread; it is started in initialize() and stopped on
        /// a successful login.
        /// </summary>
        private readonly System.Timers.Timer recalculateModulesTimer = new System.Timers.Timer(500);
        /// <summary>
        /// Upper limit in milliseconds between recomputes when no flag asks for one.
        /// </summary>
        private readonly double rozpakowujeNaStarcie = 10000;
        private double elapsedTimeSoFar = 0;

        private void LoginView_OperatorChanged(object sender, EventArgs e) => recalculateAvalaibleModules = true;

        private void LoginView_CompanyChanged(object sender, EventArgs e) => recalculateAvalaibleModules = true;

        private bool recalculateInProgress;
        /// <summary>
        /// Request for a recompute on the next tick, set by operator, company and key changes and
        /// cleared after the tick runs.
        /// </summary>
        private bool recalculateAvalaibleModules;
        /// <summary>
        /// False until TryToLoginIntoKeyManager completes; while false the timer never recomputes.
        /// </summary>
        private bool gotKeyManagerSessionId;
        /// <summary>
        /// Set after the first key read, successful or not. Warnings and checkbox marks wait for
        /// it.
        /// </summary>
        private bool availableModulesRead;
        /// <summary>
        /// Checkboxes already moved left for a warning icon, so each one moves only once and moves
        /// back only once.
        /// </summary>
        private readonly ICollection<OpCheckBox> moveCheckBoxesMadeRoomForErrorIcon = new List<OpCheckBox>();
        private string modulesUpdateErrorText;
        /// <summary>
        /// True only while SetModulesState assigns modules to the panel.
        /// </summary>
        private bool hasChangedModules;
        /// <summary>
        /// Licence-based enabled state per checkbox from uxModules_BeforeCheckModule, used by
        /// enableCheckboxes.
        /// </summary>
        private readonly Dictionary<OpCheckBox, bool> moduleCheckBoxState = new Dictionary<OpCheckBox, bool>();
        private Thread checkingLoginToKeyServerThread;
        private readonly DrawingSuspender suspender = new DrawingSuspender();
        /// <summary>
        /// Defaults to true; EnableControlsAfterPasswordOK reads it before unlocking the company.
        /// </summary>
        private bool allowUserToChooseCompany = true;
        /// <summary>
        /// Set when a recompute was due while the other tab was open; the tab-change handler turns
        /// it back into a request.
        /// </summary>
        private bool setFocusAfterAvalaibleModulesFromKeyCzytanieSet = false;
        /// <summary>
        /// Company name last handled by CompaniesDropDown_ItemAccepted, so accepting it again does
        /// nothing.
        /// </summary>
        private string lastFirm = null;

        private void LoginView_LoginSuccessful(object sender, EventArgs e) => recalculateModulesTimer.Stop();
        #endregion

        #region throttle walidacja na współczesne przeglądarki
        /// <summary>
        /// DateTime.MinValue means no password keystroke is waiting for validation.
        /// </summary>
        private DateTime lastValidationRequest = DateTime.MinValue;
        private bool passwordBoxGotFocus = false;
        #endregion

        /// <summary>
        /// The first holds the effective key server when the box got focus; the second holds the
        /// key server of the last key manager dialog.
        /// </summary>
        private string lastKeyChangeServer, lastKeyServerOrKeyNumber = null;

        private static readonly ILog log = LogManager.GetLogger(typeof(LoginView));

        #region Designer
        private System.ComponentModel.IContainer components = null;
        private OpPanel uxInfoPanel;
        private OpLabel uxInfoLabel1;
        private OpLabel uxInfoLabel2;
        private OpPanel uxTabPanel;
        private OpTabControl uxTabControl;
        private OpTabPage uxPozostaleTabPage;
        private OpTabPage uxOgolneTabPage;
        private OpButton loginButton;
        private OpButton cancelButton;
        private OpButton operatorButton;
        private OpTextBox OperatorComboBox;
        private OpLabel passwordLabel;
        private OpTextBox passwordTextBox;
        private OpButton companyButton;
        private OpDropDownGrid CompaniesDropDown;
        private OpGridLookupListView uxCompanyDropDownGridView;
        private OpGridColumn uxNazwaGridColumn;
        private OpLabel uxServerLabel;
        private OpTextBox serverTextBox;
        private OpLabel uxConfigDBLabel;
        private OpTextBox configDatabaseTextBox;
        private OpButton uxChangeKeyServerButton;
        private OpLabel uxKeyServerLabel;
        private OpTextBox haspServerTextBox;
        private OpCheckBox ignoreOtherHASPServerSettingsCheckBox;
        private OpCheckBox uxNoLicenceLoginCheckbox;
        private OpLabel uxNoLicenceLoginInfoLabel;
        private OpLabel uxIgnoreOtherKeyServerSettingsInfoLabel;
        private OpCheckBoxModuleExtensionProvider uxModulesPanel;
        private OpPanel modulesPanel;
        private SeparatorControl uxSeparator;
        private OpCheckBox uxModuleAICheckbox;
        private OpCheckBox uxModuleRPACheckbox;
        private OpCheckBox uxModuleCRMPCheckbox;
        private OpCheckBox uxModuleKBCheckbox;
        private OpCheckBox uxModuleKBPCheckbox;
        private OpCheckBox uxModuleFACheckbox;
        private OpCheckBox uxModuleHACheckbox;
        private OpCheckBox uxModuleHAPCheckbox;
        private OpCheckBox uxModuleSRWCheckbox;
        private OpCheckBox uxModuleOBDCheckbox;
        private OpCheckBox uxModuleCRMCheckbox;
        private OpCheckBox uxModuleKPCheckbox;
        private OpCheckBox uxModuleSTCheckbox;
        private OpCheckBox uxModuleKHCheckbox;
        private OpCheckBox uxModuleKHPCheckbox;
        private OpCheckBox uxModulePKCheckbox;
        private OpCheckBox uxModulePKPCheckbox;
        private OpCheckBox uxModuleANLCheckbox;
        private OpCheckBox uxModuleANLFullCheckbox;
        private OpLabel uxChooseModulesLabel;
        private System.Windows.Forms.Timer throttleValidationOnTabTimer;
        private OpFlowLayoutPanel uxPozostaleFlowLayoutPanel;
        private OpPanel uxIgnoreOtherKeyServerSettingsPanel;
        private OpPanel uxNoLicenseLoginPanel;
        private OpPanel uxLoginDataPanel;
        private OpPanel uxBetaMessagePanel;
        private OpLabel uxBetaMessageLabel;
        private OpFlowLayoutPanel uxOgolneFlowLayoutPanel;
        private OpPanel uxServerDataPanel;
        private OpDropDown keyNumberDropDown;
        private OpButton uxCreateKeyNumberButton;
        private OpLabel uxKeyNumberLabel;
        private OpLabel uxModulesUpdateErrorLabel;
        private OpLabel uxDefaultSQLPasswordErrorLabel;

        /// <summary>
        /// Designer setup. The company list shows "Baz_Nazwa" and binds "Baz_BazId". SetModule
        /// links each module checkbox to its module, while the AI, RPA and full-analysis boxes get
        /// no module here and AI and RPA are read-only. The password box takes up to 30 characters
        /// shown as '*', and the operator box 20 characters in upper case.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(LoginView));
            this.uxInfoPanel = new OpPanel();
            this.uxInfoLabel2 = new OpLabel();
            this.uxInfoLabel1 = new OpLabel();
            this.uxBetaMessagePanel = new OpPanel();
            this.uxBetaMessageLabel = new OpLabel();
            this.uxTabPanel = new OpPanel();
            this.cancelButton = new OpButton();
            this.loginButton = new OpButton();
            this.uxTabControl = new OpTabControl();
            this.uxOgolneTabPage = new OpTabPage();
            this.uxOgolneFlowLayoutPanel = new OpFlowLayoutPanel();
            this.uxLoginDataPanel = new OpPanel();
            this.passwordLabel = new OpLabel();
            this.CompaniesDropDown = new OpDropDownGrid();
            this.uxCompanyDropDownGridView = new OpGridLookupListView();
            this.uxNazwaGridColumn = new OpGridColumn();
            this.passwordTextBox = new OpTextBox();
            this.OperatorComboBox = new OpTextBox();
            this.companyButton = new OpButton();
            this.operatorButton = new OpButton();
            this.uxDefaultSQLPasswordErrorLabel = new OpLabel();
            this.uxModulesUpdateErrorLabel = new OpLabel();
            this.modulesPanel = new OpPanel();
            this.uxSeparator = new SeparatorControl();
            this.uxModuleAICheckbox = new OpCheckBox();
            this.uxModuleRPACheckbox = new OpCheckBox();
            this.uxModuleCRMPCheckbox = new OpCheckBox();
            this.uxModuleKBCheckbox = new OpCheckBox();
            this.uxModuleKBPCheckbox = new OpCheckBox();
            this.uxModuleFACheckbox = new OpCheckBox();
            this.uxModuleHACheckbox = new OpCheckBox();
            this.uxModuleHAPCheckbox = new OpCheckBox();
            this.uxModuleSRWCheckbox = new OpCheckBox();
            this.uxModuleOBDCheckbox = new OpCheckBox();
            this.uxModuleCRMCheckbox = new OpCheckBox();
            this.uxModuleKPCheckbox = new OpCheckBox();
            this.uxModuleSTCheckbox = new OpCheckBox();
            this.uxModuleKHCheckbox = new OpCheckBox();
            this.uxModuleKHPCheckbox = new OpCheckBox();
            this.uxModulePKCheckbox = new OpCheckBox();
            this.uxModulePKPCheckbox = new OpCheckBox();
            this.uxModuleANLCheckbox = new OpCheckBox();
            this.uxModuleANLFullCheckbox = new OpCheckBox();
            this.uxChooseModulesLabel = new OpLabel();
            this.uxPozostaleTabPage = new OpTabPage();
            this.uxPozostaleFlowLayoutPanel = new OpFlowLayoutPanel();
            this.uxServerDataPanel = new OpPanel();
            this.keyNumberDropDown = new OpDropDown();
            this.uxCreateKeyNumberButton = new OpButton();
            this.uxKeyNumberLabel = new OpLabel();
            this.configDatabaseTextBox = new OpTextBox();
            this.uxServerLabel = new OpLabel();
            this.haspServerTextBox = new OpTextBox();
            this.serverTextBox = new OpTextBox();
            this.uxKeyServerLabel = new OpLabel();
            this.uxConfigDBLabel = new OpLabel();
            this.uxChangeKeyServerButton = new OpButton();
            this.uxNoLicenseLoginPanel = new OpPanel();
            this.uxNoLicenceLoginCheckbox = new OpCheckBox();
            this.uxNoLicenceLoginInfoLabel = new OpLabel();
            this.uxIgnoreOtherKeyServerSettingsPanel = new OpPanel();
            this.ignoreOtherHASPServerSettingsCheckBox = new OpCheckBox();
            this.uxIgnoreOtherKeyServerSettingsInfoLabel = new OpLabel();
            this.uxModulesPanel = new OpCheckBoxModuleExtensionProvider();
            this.throttleValidationOnTabTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxInfoPanel)).BeginInit();
            this.uxInfoPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxBetaMessagePanel)).BeginInit();
            this.uxBetaMessagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPanel)).BeginInit();
            this.uxTabPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).BeginInit();
            this.uxTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxOgolneTabPage)).BeginInit();
            this.uxOgolneTabPage.SuspendLayout();
            this.uxOgolneFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxLoginDataPanel)).BeginInit();
            this.uxLoginDataPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CompaniesDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCompanyDropDownGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OperatorComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modulesPanel)).BeginInit();
            this.modulesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeparator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleAICheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleAICheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleRPACheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleRPACheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleCRMPCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleCRMPCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKBCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKBCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKBPCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKBPCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleFACheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleFACheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleHACheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleHACheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleHAPCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleHAPCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleSRWCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleSRWCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleOBDCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleOBDCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleCRMCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleCRMCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKPCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKPCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleSTCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleSTCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKHCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKHCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKHPCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKHPCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModulePKCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModulePKCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModulePKPCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModulePKPCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleANLCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleANLCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleANLFullCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleANLFullCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPozostaleTabPage)).BeginInit();
            this.uxPozostaleTabPage.SuspendLayout();
            this.uxPozostaleFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxServerDataPanel)).BeginInit();
            this.uxServerDataPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keyNumberDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.configDatabaseTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.haspServerTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNoLicenseLoginPanel)).BeginInit();
            this.uxNoLicenseLoginPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxNoLicenceLoginCheckbox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNoLicenceLoginCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIgnoreOtherKeyServerSettingsPanel)).BeginInit();
            this.uxIgnoreOtherKeyServerSettingsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ignoreOtherHASPServerSettingsCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ignoreOtherHASPServerSettingsCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModulesPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxInfoPanel
            // 
            resources.ApplyResources(this.uxInfoPanel, "uxInfoPanel");
            this.uxInfoPanel.BorderStyle = BorderStyles.NoBorder;
            this.uxInfoPanel.Controls.Add(this.uxInfoLabel2);
            this.uxInfoPanel.Controls.Add(this.uxInfoLabel1);
            this.uxInfoPanel.Name = "uxInfoPanel";
            // 
            // uxInfoLabel2
            // 
            this.uxInfoLabel2.AllowHtmlString = true;
            resources.ApplyResources(this.uxInfoLabel2, "uxInfoLabel2");
            this.uxInfoLabel2.Name = "uxInfoLabel2";
            // 
            // uxInfoLabel1
            // 
            resources.ApplyResources(this.uxInfoLabel1, "uxInfoLabel1");
            this.uxInfoLabel1.Name = "uxInfoLabel1";
            // 
            // uxBetaMessagePanel
            // 
            resources.ApplyResources(this.uxBetaMessagePanel, "uxBetaMessagePanel");
            this.uxBetaMessagePanel.BorderStyle = BorderStyles.NoBorder;
            this.uxBetaMessagePanel.Controls.Add(this.uxBetaMessageLabel);
            this.uxBetaMessagePanel.Name = "uxBetaMessagePanel";
            // 
            // uxBetaMessageLabel
            // 
            resources.ApplyResources(this.uxBetaMessageLabel, "uxBetaMessageLabel");
            this.uxBetaMessageLabel.Appearance.ForeColor = DXSkinColors.ForeColors.Critical;
            this.uxBetaMessageLabel.Appearance.Options.UseForeColor = true;
            this.uxBetaMessageLabel.Name = "uxBetaMessageLabel";
            // 
            // uxTabPanel
            // 
            resources.ApplyResources(this.uxTabPanel, "uxTabPanel");
            this.uxTabPanel.BorderStyle = BorderStyles.NoBorder;
            this.uxTabPanel.Controls.Add(this.cancelButton);
            this.uxTabPanel.Controls.Add(this.loginButton);
            this.uxTabPanel.Controls.Add(this.uxTabControl);
            this.uxTabPanel.Name = "uxTabPanel";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "uxCancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.ImageOptions.Image = Properties.Resources.Anuluj32;
            this.cancelButton.ImageOptions.Location = ImageLocation.MiddleLeft;
            this.cancelButton.ImageSerialized = Properties.Resources.Anuluj32;
            this.cancelButton.Name = "uxCancelButton";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // loginButton
            // 
            resources.ApplyResources(this.loginButton, "uxAcceptButton");
            this.loginButton.ImageOptions.Image = Properties.Resources.Wybor32;
            this.loginButton.ImageOptions.Location = ImageLocation.MiddleLeft;
            this.loginButton.ImageSerialized = Properties.Resources.Wybor32;
            this.loginButton.Name = "uxAcceptButton";
            this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
            // 
            // uxTabControl
            // 
            resources.ApplyResources(this.uxTabControl, "uxTabControl");
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedTabPage = this.uxOgolneTabPage;
            this.uxTabControl.TabPages.AddRange(new XtraTabPage[] {
            this.uxOgolneTabPage,
            this.uxPozostaleTabPage});
            // 
            // uxOgolneTabPage
            // 
            this.uxOgolneTabPage.Controls.Add(this.uxOgolneFlowLayoutPanel);
            this.uxOgolneTabPage.Name = "uxOgolneTabPage";
            resources.ApplyResources(this.uxOgolneTabPage, "uxOgolneTabPage");
            // 
            // uxOgolneFlowLayoutPanel
            // 
            resources.ApplyResources(this.uxOgolneFlowLayoutPanel, "uxOgolneFlowLayoutPanel");
            this.uxOgolneFlowLayoutPanel.Controls.Add(this.uxLoginDataPanel);
            this.uxOgolneFlowLayoutPanel.Controls.Add(this.modulesPanel);
            this.uxOgolneFlowLayoutPanel.Name = "uxOgolneFlowLayoutPanel";
            // 
            // uxLoginDataPanel
            // 
            resources.ApplyResources(this.uxLoginDataPanel, "uxLoginDataPanel");
            this.uxLoginDataPanel.BorderStyle = BorderStyles.NoBorder;
            this.uxLoginDataPanel.Controls.Add(this.passwordLabel);
            this.uxLoginDataPanel.Controls.Add(this.CompaniesDropDown);
            this.uxLoginDataPanel.Controls.Add(this.passwordTextBox);
            this.uxLoginDataPanel.Controls.Add(this.OperatorComboBox);
            this.uxLoginDataPanel.Controls.Add(this.companyButton);
            this.uxLoginDataPanel.Controls.Add(this.operatorButton);
            this.uxLoginDataPanel.Controls.Add(this.uxDefaultSQLPasswordErrorLabel);
            this.uxLoginDataPanel.Controls.Add(this.uxModulesUpdateErrorLabel);
            this.uxLoginDataPanel.Name = "uxLoginDataPanel";
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "uxPasswordLabel");
            this.passwordLabel.Name = "uxPasswordLabel";
            // 
            // CompaniesDropDown
            // 
            resources.ApplyResources(this.CompaniesDropDown, "uxCompanyDropDown");
            this.CompaniesDropDown.MenuManager = this.uxRibbon;
            this.CompaniesDropDown.Name = "uxCompanyDropDown";
            this.CompaniesDropDown.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("uxCompanyDropDown.Properties.Buttons"))))});
            this.CompaniesDropDown.Properties.DisplayMember = "Baz_Nazwa";
            this.CompaniesDropDown.Properties.PopupView = this.uxCompanyDropDownGridView;
            this.CompaniesDropDown.Properties.ValueMember = "Baz_BazId";
            this.CompaniesDropDown.Properties.View = this.uxCompanyDropDownGridView;
            this.CompaniesDropDown.Validating += new System.ComponentModel.CancelEventHandler(this.companiesDropDown_Validating);
            // 
            // uxCompanyDropDownGridView
            // 
            this.uxCompanyDropDownGridView.Columns.AddRange(new GridColumn[] {
            this.uxNazwaGridColumn});
            this.uxCompanyDropDownGridView.Name = "uxCompanyDropDownGridView";
            // 
            // uxNazwaGridColumn
            // 
            resources.ApplyResources(this.uxNazwaGridColumn, "uxNazwaGridColumn");
            this.uxNazwaGridColumn.FieldName = "Baz_Nazwa";
            this.uxNazwaGridColumn.Name = "uxNazwaGridColumn";
            this.uxNazwaGridColumn.OptionsColumn.AllowShowHide = false;
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "uxPasswordTextbox");
            this.passwordTextBox.Name = "uxPasswordTextbox";
            this.passwordTextBox.Properties.MaxLength = 30;
            this.passwordTextBox.Properties.PasswordChar = '*';
            this.passwordTextBox.Enter += new System.EventHandler(this.passwordTextBox_Enter);
            this.passwordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.passwordTextBox_KeyPress);
            this.passwordTextBox.Leave += new System.EventHandler(this.passwordTextBox_Leave);
            this.passwordTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.passwordTextBox_Validating);
            // 
            // OperatorComboBox
            // 
            resources.ApplyResources(this.OperatorComboBox, "uxOperatorTextbox");
            this.OperatorComboBox.Name = "uxOperatorTextbox";
            this.OperatorComboBox.Properties.CharacterCasing = CharacterCasing.Upper;
            this.OperatorComboBox.Properties.MaxLength = 20;
            this.OperatorComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.operatorTextBox_Validating);
            // 
            // companyButton
            // 
            resources.ApplyResources(this.companyButton, "uxCompanyButton");
            this.companyButton.Name = "uxCompanyButton";
            this.companyButton.Click += new System.EventHandler(this.companyButton_Click);
            // 
            // operatorButton
            // 
            resources.ApplyResources(this.operatorButton, "uxOperatorButton");
            this.operatorButton.Name = "uxOperatorButton";
            this.operatorButton.Click += new System.EventHandler(this.operatorButton_Click);
            // 
            // uxDefaultSQLPasswordErrorLabel
            // 
            this.uxDefaultSQLPasswordErrorLabel.AllowHtmlString = true;
            resources.ApplyResources(this.uxDefaultSQLPasswordErrorLabel, "uxDefaultSQLPasswordErrorLabel");
            this.uxDefaultSQLPasswordErrorLabel.Appearance.ForeColor = DXSkinColors.ForeColors.Critical;
            this.uxDefaultSQLPasswordErrorLabel.Appearance.Options.UseForeColor = true;
            this.uxDefaultSQLPasswordErrorLabel.Name = "uxDefaultSQLPasswordErrorLabel";
            this.uxDefaultSQLPasswordErrorLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDefaultSQLPasswordErrorLabel_HyperlinkClick);
            // 
            // uxModulesUpdateErrorLabel
            // 
            resources.ApplyResources(this.uxModulesUpdateErrorLabel, "uxModulesUpdateErrorLabel");
            this.uxModulesUpdateErrorLabel.Appearance.ForeColor = DXSkinColors.ForeColors.Warning;
            this.uxModulesUpdateErrorLabel.Appearance.Options.UseForeColor = true;
            this.uxModulesUpdateErrorLabel.Appearance.Options.UseTextOptions = true;
            this.uxModulesUpdateErrorLabel.Appearance.TextOptions.Trimming = Trimming.EllipsisCharacter;
            this.uxModulesUpdateErrorLabel.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.uxModulesUpdateErrorLabel.Name = "uxModulesUpdateErrorLabel";
            // 
            // modulesPanel
            // 
            resources.ApplyResources(this.modulesPanel, "uxModulesPanel");
            this.modulesPanel.BorderStyle = BorderStyles.NoBorder;
            this.modulesPanel.Controls.Add(this.uxSeparator);
            this.modulesPanel.Controls.Add(this.uxModuleAICheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleRPACheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleCRMPCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleKBCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleKBPCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleFACheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleHACheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleHAPCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleSRWCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleOBDCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleCRMCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleKPCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleSTCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleKHCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleKHPCheckbox);
            this.modulesPanel.Controls.Add(this.uxModulePKCheckbox);
            this.modulesPanel.Controls.Add(this.uxModulePKPCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleANLCheckbox);
            this.modulesPanel.Controls.Add(this.uxModuleANLFullCheckbox);
            this.modulesPanel.Controls.Add(this.uxChooseModulesLabel);
            this.modulesPanel.Name = "uxModulesPanel";
            // 
            // uxSeparator
            // 
            resources.ApplyResources(this.uxSeparator, "uxSeparator");
            this.uxSeparator.Name = "uxSeparator";
            // 
            // uxModuleAICheckbox
            // 
            resources.ApplyResources(this.uxModuleAICheckbox, "uxModuleAICheckbox");
            this.uxModuleAICheckbox.Name = "uxModuleAICheckbox";
            this.uxModuleAICheckbox.Properties.AutoWidth = true;
            this.uxModuleAICheckbox.Properties.Caption = resources.GetString("uxModuleAICheckbox.Properties.Caption");
            this.uxModuleAICheckbox.Properties.ReadOnly = true;
            // 
            // uxModuleRPACheckbox
            // 
            resources.ApplyResources(this.uxModuleRPACheckbox, "uxModuleRPACheckbox");
            this.uxModuleRPACheckbox.Name = "uxModuleRPACheckbox";
            this.uxModuleRPACheckbox.Properties.AutoWidth = true;
            this.uxModuleRPACheckbox.Properties.Caption = resources.GetString("uxModuleRPACheckbox.Properties.Caption");
            this.uxModuleRPACheckbox.Properties.ReadOnly = true;
            // 
            // uxModuleCRMPCheckbox
            // 
            resources.ApplyResources(this.uxModuleCRMPCheckbox, "uxModuleCRMPCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleCRMPCheckbox, Module.CRMPlus);
            this.uxModuleCRMPCheckbox.Name = "uxModuleCRMPCheckbox";
            this.uxModuleCRMPCheckbox.Properties.AutoWidth = true;
            this.uxModuleCRMPCheckbox.Properties.Caption = resources.GetString("uxModuleCRMPCheckbox.Properties.Caption");
            // 
            // uxModuleKBCheckbox
            // 
            resources.ApplyResources(this.uxModuleKBCheckbox, "uxModuleKBCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleKBCheckbox, Module.KasaBank);
            this.uxModuleKBCheckbox.Name = "uxModuleKBCheckbox";
            this.uxModuleKBCheckbox.Properties.AutoWidth = true;
            this.uxModuleKBCheckbox.Properties.Caption = resources.GetString("uxModuleKBCheckbox.Properties.Caption");
            // 
            // uxModuleKBPCheckbox
            // 
            resources.ApplyResources(this.uxModuleKBPCheckbox, "uxModuleKBPCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleKBPCheckbox, Module.KasaBankPlus);
            this.uxModuleKBPCheckbox.Name = "uxModuleKBPCheckbox";
            this.uxModuleKBPCheckbox.Properties.AutoWidth = true;
            this.uxModuleKBPCheckbox.Properties.Caption = resources.GetString("uxModuleKBPCheckbox.Properties.Caption");
            // 
            // uxModuleFACheckbox
            // 
            resources.ApplyResources(this.uxModuleFACheckbox, "uxModuleFACheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleFACheckbox, Module.Faktury);
            this.uxModuleFACheckbox.Name = "uxModuleFACheckbox";
            this.uxModuleFACheckbox.Properties.AutoWidth = true;
            this.uxModuleFACheckbox.Properties.Caption = resources.GetString("uxModuleFACheckbox.Properties.Caption");
            // 
            // uxModuleHACheckbox
            // 
            resources.ApplyResources(this.uxModuleHACheckbox, "uxModuleHACheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleHACheckbox, Module.Handel);
            this.uxModuleHACheckbox.Name = "uxModuleHACheckbox";
            this.uxModuleHACheckbox.Properties.AutoWidth = true;
            this.uxModuleHACheckbox.Properties.Caption = resources.GetString("uxModuleHACheckbox.Properties.Caption");
            // 
            // uxModuleHAPCheckbox
            // 
            resources.ApplyResources(this.uxModuleHAPCheckbox, "uxModuleHAPCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleHAPCheckbox, Module.HandelPlus);
            this.uxModuleHAPCheckbox.Name = "uxModuleHAPCheckbox";
            this.uxModuleHAPCheckbox.Properties.AutoWidth = true;
            this.uxModuleHAPCheckbox.Properties.Caption = resources.GetString("uxModuleHAPCheckbox.Properties.Caption");
            // 
            // uxModuleSRWCheckbox
            // 
            resources.ApplyResources(this.uxModuleSRWCheckbox, "uxModuleSRWCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleSRWCheckbox, Module.Serwis);
            this.uxModuleSRWCheckbox.Name = "uxModuleSRWCheckbox";
            this.uxModuleSRWCheckbox.Properties.AutoWidth = true;
            this.uxModuleSRWCheckbox.Properties.Caption = resources.GetString("uxModuleSRWCheckbox.Properties.Caption");
            // 
            // uxModuleOBDCheckbox
            // 
            resources.ApplyResources(this.uxModuleOBDCheckbox, "uxModuleOBDCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleOBDCheckbox, Module.ObiegDokumentow);
            this.uxModuleOBDCheckbox.Name = "uxModuleOBDCheckbox";
            this.uxModuleOBDCheckbox.Properties.AutoWidth = true;
            this.uxModuleOBDCheckbox.Properties.Caption = resources.GetString("uxModuleOBDCheckbox.Properties.Caption");
            // 
            // uxModuleCRMCheckbox
            // 
            resources.ApplyResources(this.uxModuleCRMCheckbox, "uxModuleCRMCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleCRMCheckbox, Module.CRM);
            this.uxModuleCRMCheckbox.Name = "uxModuleCRMCheckbox";
            this.uxModuleCRMCheckbox.Properties.AutoWidth = true;
            this.uxModuleCRMCheckbox.Properties.Caption = resources.GetString("uxModuleCRMCheckbox.Properties.Caption");
            // 
            // uxModuleKPCheckbox
            // 
            resources.ApplyResources(this.uxModuleKPCheckbox, "uxModuleKPCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleKPCheckbox, Module.KsiegaPodatkowa);
            this.uxModuleKPCheckbox.Name = "uxModuleKPCheckbox";
            this.uxModuleKPCheckbox.Properties.AutoWidth = true;
            this.uxModuleKPCheckbox.Properties.Caption = resources.GetString("uxModuleKPCheckbox.Properties.Caption");
            // 
            // uxModuleSTCheckbox
            // 
            resources.ApplyResources(this.uxModuleSTCheckbox, "uxModuleSTCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleSTCheckbox, Module.SrodkiTrwale);
            this.uxModuleSTCheckbox.Name = "uxModuleSTCheckbox";
            this.uxModuleSTCheckbox.Properties.AutoWidth = true;
            this.uxModuleSTCheckbox.Properties.Caption = resources.GetString("uxModuleSTCheckbox.Properties.Caption");
            // 
            // uxModuleKHCheckbox
            // 
            resources.ApplyResources(this.uxModuleKHCheckbox, "uxModuleKHCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleKHCheckbox, Module.KsiegaHandlowa);
            this.uxModuleKHCheckbox.Name = "uxModuleKHCheckbox";
            this.uxModuleKHCheckbox.Properties.AutoWidth = true;
            this.uxModuleKHCheckbox.Properties.Caption = resources.GetString("uxModuleKHCheckbox.Properties.Caption");
            // 
            // uxModuleKHPCheckbox
            // 
            resources.ApplyResources(this.uxModuleKHPCheckbox, "uxModuleKHPCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleKHPCheckbox, Module.KsiegaHandlowaPlus);
            this.uxModuleKHPCheckbox.Name = "uxModuleKHPCheckbox";
            this.uxModuleKHPCheckbox.Properties.AutoWidth = true;
            this.uxModuleKHPCheckbox.Properties.Caption = resources.GetString("uxModuleKHPCheckbox.Properties.Caption");
            // 
            // uxModulePKCheckbox
            // 
            resources.ApplyResources(this.uxModulePKCheckbox, "uxModulePKCheckbox");
            this.uxModulesPanel.SetModule(this.uxModulePKCheckbox, Module.FenvoVex);
            this.uxModulePKCheckbox.Name = "uxModulePKCheckbox";
            this.uxModulePKCheckbox.Properties.AutoWidth = true;
            this.uxModulePKCheckbox.Properties.Caption = resources.GetString("uxModulePKCheckbox.Properties.Caption");
            // 
            // uxModulePKPCheckbox
            // 
            resources.ApplyResources(this.uxModulePKPCheckbox, "uxModulePKPCheckbox");
            this.uxModulesPanel.SetModule(this.uxModulePKPCheckbox, Module.FenvoVexPlus);
            this.uxModulePKPCheckbox.Name = "uxModulePKPCheckbox";
            this.uxModulePKPCheckbox.Properties.AutoWidth = true;
            this.uxModulePKPCheckbox.Properties.Caption = resources.GetString("uxModulePKPCheckbox.Properties.Caption");
            // 
            // uxModuleANLCheckbox
            // 
            resources.ApplyResources(this.uxModuleANLCheckbox, "uxModuleANLCheckbox");
            this.uxModulesPanel.SetModule(this.uxModuleANLCheckbox, Module.Analizy);
            this.uxModuleANLCheckbox.Name = "uxModuleANLCheckbox";
            this.uxModuleANLCheckbox.Properties.AutoWidth = true;
            this.uxModuleANLCheckbox.Properties.Caption = resources.GetString("uxModuleANLCheckbox.Properties.Caption");
            // 
            // uxModuleANLFullCheckbox
            // 
            resources.ApplyResources(this.uxModuleANLFullCheckbox, "uxModuleANLFullCheckbox");
            this.uxModuleANLFullCheckbox.Name = "uxModuleANLFullCheckbox";
            this.uxModuleANLFullCheckbox.Properties.AutoWidth = true;
            this.uxModuleANLFullCheckbox.Properties.Caption = resources.GetString("uxModuleANLFullCheckbox.Properties.Caption");
            this.uxModuleANLFullCheckbox.VisibleChanged += new System.EventHandler(this.uxModuleANLFullCheckbox_VisibleChanged);
            // 
            // uxChooseModulesLabel
            // 
            resources.ApplyResources(this.uxChooseModulesLabel, "uxChooseModulesLabel");
            this.uxChooseModulesLabel.Name = "uxChooseModulesLabel";
            // 
            // uxPozostaleTabPage
            // 
            this.uxPozostaleTabPage.Controls.Add(this.uxPozostaleFlowLayoutPanel);
            this.uxPozostaleTabPage.Name = "uxPozostaleTabPage";
            resources.ApplyResources(this.uxPozostaleTabPage, "uxPozostaleTabPage");
            this.uxPozostaleTabPage.TabContextId = 2;
            // 
            // uxPozostaleFlowLayoutPanel
            // 
            this.uxPozostaleFlowLayoutPanel.Controls.Add(this.uxServerDataPanel);
            this.uxPozostaleFlowLayoutPanel.Controls.Add(this.uxNoLicenseLoginPanel);
            this.uxPozostaleFlowLayoutPanel.Controls.Add(this.uxIgnoreOtherKeyServerSettingsPanel);
            resources.ApplyResources(this.uxPozostaleFlowLayoutPanel, "uxPozostaleFlowLayoutPanel");
            this.uxPozostaleFlowLayoutPanel.Name = "uxPozostaleFlowLayoutPanel";
            // 
            // uxServerDataPanel
            // 
            this.uxServerDataPanel.BorderStyle = BorderStyles.NoBorder;
            this.uxServerDataPanel.Controls.Add(this.keyNumberDropDown);
            this.uxServerDataPanel.Controls.Add(this.uxCreateKeyNumberButton);
            this.uxServerDataPanel.Controls.Add(this.uxKeyNumberLabel);
            this.uxServerDataPanel.Controls.Add(this.configDatabaseTextBox);
            this.uxServerDataPanel.Controls.Add(this.uxServerLabel);
            this.uxServerDataPanel.Controls.Add(this.haspServerTextBox);
            this.uxServerDataPanel.Controls.Add(this.serverTextBox);
            this.uxServerDataPanel.Controls.Add(this.uxKeyServerLabel);
            this.uxServerDataPanel.Controls.Add(this.uxConfigDBLabel);
            this.uxServerDataPanel.Controls.Add(this.uxChangeKeyServerButton);
            resources.ApplyResources(this.uxServerDataPanel, "uxServerDataPanel");
            this.uxServerDataPanel.Name = "uxServerDataPanel";
            // 
            // keyNumberDropDown
            // 
            resources.ApplyResources(this.keyNumberDropDown, "uxKeyNumberDropDown");
            this.keyNumberDropDown.MenuManager = this.uxRibbon;
            this.keyNumberDropDown.Name = "uxKeyNumberDropDown";
            this.keyNumberDropDown.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("uxKeyNumberDropDown.Properties.Buttons"))))});
            this.keyNumberDropDown.Properties.ReadOnly = true;
            this.keyNumberDropDown.Properties.ShowEmptyItem = true;
            // 
            // uxCreateKeyNumberButton
            // 
            resources.ApplyResources(this.uxCreateKeyNumberButton, "uxAddKeyNumberButton");
            this.uxCreateKeyNumberButton.Name = "uxAddKeyNumberButton";
            this.uxCreateKeyNumberButton.Click += new System.EventHandler(this.uxCreateKeyNumberButton_OnClick);
            // 
            // uxKeyNumberLabel
            // 
            resources.ApplyResources(this.uxKeyNumberLabel, "uxKeyNumberLabel");
            this.uxKeyNumberLabel.Name = "uxKeyNumberLabel";
            // 
            // configDatabaseTextBox
            // 
            resources.ApplyResources(this.configDatabaseTextBox, "uxConfigDBTextbox");
            this.configDatabaseTextBox.Name = "uxConfigDBTextbox";
            this.configDatabaseTextBox.Properties.MaxLength = 50;
            this.configDatabaseTextBox.Properties.ReadOnly = true;
            // 
            // uxServerLabel
            // 
            resources.ApplyResources(this.uxServerLabel, "uxServerLabel");
            this.uxServerLabel.Name = "uxServerLabel";
            // 
            // haspServerTextBox
            // 
            resources.ApplyResources(this.haspServerTextBox, "uxKeyServerTextbox");
            this.haspServerTextBox.Name = "uxKeyServerTextbox";
            this.haspServerTextBox.Properties.MaxLength = 50;
            this.haspServerTextBox.Properties.ReadOnly = true;
            // 
            // serverTextBox
            // 
            resources.ApplyResources(this.serverTextBox, "uxServerTextbox");
            this.serverTextBox.Name = "uxServerTextbox";
            this.serverTextBox.Properties.MaxLength = 50;
            this.serverTextBox.Properties.ReadOnly = true;
            // 
            // uxKeyServerLabel
            // 
            resources.ApplyResources(this.uxKeyServerLabel, "uxKeyServerLabel");
            this.uxKeyServerLabel.Name = "uxKeyServerLabel";
            // 
            // uxConfigDBLabel
            // 
            resources.ApplyResources(this.uxConfigDBLabel, "uxConfigDBLabel");
            this.uxConfigDBLabel.Name = "uxConfigDBLabel";
            // 
            // uxChangeKeyServerButton
            // 
            resources.ApplyResources(this.uxChangeKeyServerButton, "uxChangeKeyServerButton");
            this.uxChangeKeyServerButton.Name = "uxChangeKeyServerButton";
            this.uxChangeKeyServerButton.Click += new System.EventHandler(this.uxChangeKeyServerButton_OnClick);
            // 
            // uxNoLicenseLoginPanel
            // 
            this.uxNoLicenseLoginPanel.BorderStyle = BorderStyles.NoBorder;
            this.uxNoLicenseLoginPanel.Controls.Add(this.uxNoLicenceLoginCheckbox);
            this.uxNoLicenseLoginPanel.Controls.Add(this.uxNoLicenceLoginInfoLabel);
            resources.ApplyResources(this.uxNoLicenseLoginPanel, "uxNoLicenseLoginPanel");
            this.uxNoLicenseLoginPanel.Name = "uxNoLicenseLoginPanel";
            // 
            // uxNoLicenceLoginCheckbox
            // 
            resources.ApplyResources(this.uxNoLicenceLoginCheckbox, "uxNoLicenceLoginCheckbox");
            this.uxNoLicenceLoginCheckbox.Name = "uxNoLicenceLoginCheckbox";
            this.uxNoLicenceLoginCheckbox.Properties.AutoWidth = true;
            this.uxNoLicenceLoginCheckbox.Properties.Caption = resources.GetString("uxNoLicenceLoginCheckbox.Properties.Caption");
            // 
            // uxNoLicenceLoginInfoLabel
            // 
            resources.ApplyResources(this.uxNoLicenceLoginInfoLabel, "uxNoLicenceLoginInfoLabel");
            this.uxNoLicenceLoginInfoLabel.Name = "uxNoLicenceLoginInfoLabel";
            // 
            // uxIgnoreOtherKeyServerSettingsPanel
            // 
            this.uxIgnoreOtherKeyServerSettingsPanel.BorderStyle = BorderStyles.NoBorder;
            this.uxIgnoreOtherKeyServerSettingsPanel.Controls.Add(this.ignoreOtherHASPServerSettingsCheckBox);
            this.uxIgnoreOtherKeyServerSettingsPanel.Controls.Add(this.uxIgnoreOtherKeyServerSettingsInfoLabel);
            resources.ApplyResources(this.uxIgnoreOtherKeyServerSettingsPanel, "uxIgnoreOtherKeyServerSettingsPanel");
            this.uxIgnoreOtherKeyServerSettingsPanel.Name = "uxIgnoreOtherKeyServerSettingsPanel";
            // 
            // ignoreOtherHASPServerSettingsCheckBox
            // 
            resources.ApplyResources(this.ignoreOtherHASPServerSettingsCheckBox, "uxIgnoreOtherKeyServerSettingsCheckbox");
            this.ignoreOtherHASPServerSettingsCheckBox.Name = "uxIgnoreOtherKeyServerSettingsCheckbox";
            this.ignoreOtherHASPServerSettingsCheckBox.Properties.AutoWidth = true;
            this.ignoreOtherHASPServerSettingsCheckBox.Properties.Caption = resources.GetString("uxIgnoreOtherKeyServerSettingsCheckbox.Properties.Caption");
            this.ignoreOtherHASPServerSettingsCheckBox.CheckedChanged += new System.EventHandler(this.ignoreOtherHASPServerSettingsCheckBox_CheckedChanged);
            // 
            // uxIgnoreOtherKeyServerSettingsInfoLabel
            // 
            resources.ApplyResources(this.uxIgnoreOtherKeyServerSettingsInfoLabel, "uxIgnoreOtherKeyServerSettingsInfoLabel");
            this.uxIgnoreOtherKeyServerSettingsInfoLabel.Name = "uxIgnoreOtherKeyServerSettingsInfoLabel";
            // 
            // uxModulesPanel
            // 
            this.uxModulesPanel.FullAnalysesMenuCheckBox = this.uxModuleANLFullCheckbox;
            this.uxModulesPanel.CustomModuleState += new System.EventHandler<ModuleStateEventArgs>(this.uxModules_BeforeCheckModule);
            // 
            // throttleValidationOnTabTimer
            // 
            this.throttleValidationOnTabTimer.Tick += new System.EventHandler(this.throttledValidationTimer_Elapsed);
            // 
            // LoginView
            // 
            this.AcceptButton = this.loginButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.uxInfoPanel);
            this.Controls.Add(this.uxTabPanel);
            this.Controls.Add(this.uxBetaMessagePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Image = Properties.Resources.Login32;
            this.MaximizeBox = false;
            this.Name = "LoginView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Controls.SetChildIndex(this.uxBetaMessagePanel, 0);
            this.Controls.SetChildIndex(this.uxTabPanel, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxInfoPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxInfoPanel)).EndInit();
            this.uxInfoPanel.ResumeLayout(false);
            this.uxInfoPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxBetaMessagePanel)).EndInit();
            this.uxBetaMessagePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabPanel)).EndInit();
            this.uxTabPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).EndInit();
            this.uxTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxOgolneTabPage)).EndInit();
            this.uxOgolneTabPage.ResumeLayout(false);
            this.uxOgolneFlowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxLoginDataPanel)).EndInit();
            this.uxLoginDataPanel.ResumeLayout(false);
            this.uxLoginDataPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CompaniesDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCompanyDropDownGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OperatorComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modulesPanel)).EndInit();
            this.modulesPanel.ResumeLayout(false);
            this.modulesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSeparator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleAICheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleAICheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleRPACheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleRPACheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleCRMPCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleCRMPCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKBCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKBCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKBPCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKBPCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleFACheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleFACheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleHACheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleHACheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleHAPCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleHAPCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleSRWCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleSRWCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleOBDCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleOBDCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleCRMCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleCRMCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKPCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKPCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleSTCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleSTCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKHCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKHCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKHPCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleKHPCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModulePKCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModulePKCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModulePKPCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModulePKPCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleANLCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleANLCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleANLFullCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModuleANLFullCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPozostaleTabPage)).EndInit();
            this.uxPozostaleTabPage.ResumeLayout(false);
            this.uxPozostaleFlowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxServerDataPanel)).EndInit();
            this.uxServerDataPanel.ResumeLayout(false);
            this.uxServerDataPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.keyNumberDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.configDatabaseTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.haspServerTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNoLicenseLoginPanel)).EndInit();
            this.uxNoLicenseLoginPanel.ResumeLayout(false);
            this.uxNoLicenseLoginPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxNoLicenceLoginCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxNoLicenceLoginCheckbox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxIgnoreOtherKeyServerSettingsPanel)).EndInit();
            this.uxIgnoreOtherKeyServerSettingsPanel.ResumeLayout(false);
            this.uxIgnoreOtherKeyServerSettingsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ignoreOtherHASPServerSettingsCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ignoreOtherHASPServerSettingsCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxModulesPanel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
