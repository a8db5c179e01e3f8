namespace Optima.Common.View.WinForms.IBard24.Backup
{
    partial class OpIBardBackupWizardView
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpIBardBackupWizardView));
            this.uxWizard = new Optima.Common.View.WinForms.Controls.OpWizard();
            this.uxWizardPageWelcomeDefault = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.uxWizardPageServersInfo = new DevExpress.XtraWizard.WizardPage();
            this.uxWizardPageServersInfoLabelServers = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageServersInfoLabellnfo2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageServersInfoLabelInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCompletionWizardPage = new DevExpress.XtraWizard.CompletionWizardPage();
            this.uxWizardPageAccount = new DevExpress.XtraWizard.WizardPage();
            this.uxWizardPageAccountErrorMessage = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageAccountWaitError = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageAccountButtonNewAccount = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxWizardPageAccountLabelNoAccount = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageAccountForgotPassword = new Optima.Common.View.WinForms.Controls.OpLinkLabel();
            this.uxWizardPageAccountPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxWizardPageAccountLogin = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxWizardPageAccountLabelInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageInstall = new DevExpress.XtraWizard.WizardPage();
            this.uxWizardPageInstallLabelWaitError = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageInstallLabelProgressInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageInstallProgressBar = new Optima.Common.View.WinForms.Controls.OpProgressBar();
            this.uxWizardPageInstallPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxWizardPageInstallLogin = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxWizardPageInstallLabelInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageFirms = new DevExpress.XtraWizard.WizardPage();
            this.uxWizardPageFirmsAutoBackupNewFirm = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxWizardPageFirmsList = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxWizardPageFirmsListGridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxWizardPageFirmsGridColumnFirmName = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxWizardPageFirmsGridColumnDbName = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxWizardPageFirmsGridColumnServerName = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxWizardPageFirmsLabelInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageSchedule = new DevExpress.XtraWizard.WizardPage();
            this.uxWizardPageScheduleList = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxWizardPageScheduleListGridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxWizardPageScheduleGridColumnSchedule = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxWizardPageScheduleGridColumnDescription = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxWizardPageScheduleLabelInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageWelcome = new DevExpress.XtraWizard.WizardPage();
            this.uxWizardWelcomeShowMoreLinkLabel = new Optima.Common.View.WinForms.Controls.OpLinkLabel();
            this.uxWizardPageWelcomeInfoLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageWelcomeInfoLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).BeginInit();
            this.uxWizard.SuspendLayout();
            this.uxWizardPageServersInfo.SuspendLayout();
            this.uxWizardPageAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageAccountPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageAccountLogin.Properties)).BeginInit();
            this.uxWizardPageInstall.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageInstallProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageInstallPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageInstallLogin.Properties)).BeginInit();
            this.uxWizardPageFirms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageFirmsAutoBackupNewFirm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageFirmsAutoBackupNewFirm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageFirmsList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageFirmsListGridView)).BeginInit();
            this.uxWizardPageSchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageScheduleList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageScheduleListGridView)).BeginInit();
            this.uxWizardPageWelcome.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxWizard
            // 
            this.uxWizard.Appearance.PageTitle.Font = ((System.Drawing.Font)(resources.GetObject("uxWizard.Appearance.PageTitle.Font")));
            this.uxWizard.Appearance.PageTitle.Options.UseFont = true;
            this.uxWizard.Appearance.PageTitle.Options.UseTextOptions = true;
            this.uxWizard.Appearance.PageTitle.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.uxWizard.Controls.Add(this.uxWizardPageWelcomeDefault);
            this.uxWizard.Controls.Add(this.uxWizardPageServersInfo);
            this.uxWizard.Controls.Add(this.uxCompletionWizardPage);
            this.uxWizard.Controls.Add(this.uxWizardPageAccount);
            this.uxWizard.Controls.Add(this.uxWizardPageInstall);
            this.uxWizard.Controls.Add(this.uxWizardPageFirms);
            this.uxWizard.Controls.Add(this.uxWizardPageSchedule);
            this.uxWizard.Controls.Add(this.uxWizardPageWelcome);
            resources.ApplyResources(this.uxWizard, "uxWizard");
            this.uxWizard.HelpVisible = true;
            this.uxWizard.ImageWidth = 29;
            this.uxWizard.Name = "uxWizard";
            this.uxWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.uxWizardPageWelcomeDefault,
            this.uxWizardPageWelcome,
            this.uxWizardPageServersInfo,
            this.uxWizardPageInstall,
            this.uxWizardPageAccount,
            this.uxWizardPageFirms,
            this.uxWizardPageSchedule,
            this.uxCompletionWizardPage});
            this.uxWizard.UseCancelButton = false;
            this.uxWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.uxWizardPageWelcomeDefault_Changing);
            this.uxWizard.CancelClick += new System.ComponentModel.CancelEventHandler(this.uxWizard_CancelClick);
            this.uxWizard.FinishClick += new System.ComponentModel.CancelEventHandler(this.uxWizard_FinishClick);
            this.uxWizard.HelpClick += new DevExpress.XtraWizard.WizardButtonClickEventHandler(this.uxWizard_HelpClick);
            this.uxWizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.uxWizard_CustomizeCommandButtons);
            // 
            // uxWizardPageWelcomeDefault
            // 
            this.uxWizardPageWelcomeDefault.Name = "uxWizardPageWelcomeDefault";
            resources.ApplyResources(this.uxWizardPageWelcomeDefault, "uxWizardPageWelcomeDefault");
            // 
            // uxWizardPageServersInfo
            // 
            this.uxWizardPageServersInfo.Controls.Add(this.uxWizardPageServersInfoLabelServers);
            this.uxWizardPageServersInfo.Controls.Add(this.uxWizardPageServersInfoLabellnfo2);
            this.uxWizardPageServersInfo.Controls.Add(this.uxWizardPageServersInfoLabelInfo);
            resources.ApplyResources(this.uxWizardPageServersInfo, "uxWizardPageServersInfo");
            this.uxWizardPageServersInfo.Name = "uxWizardPageServersInfo";
            // 
            // uxWizardPageServersInfoLabelServers
            // 
            resources.ApplyResources(this.uxWizardPageServersInfoLabelServers, "uxWizardPageServersInfoLabelServers");
            this.uxWizardPageServersInfoLabelServers.Name = "uxWizardPageServersInfoLabelServers";
            // 
            // uxWizardPageServersInfoLabellnfo2
            // 
            resources.ApplyResources(this.uxWizardPageServersInfoLabellnfo2, "uxWizardPageServersInfoLabellnfo2");
            this.uxWizardPageServersInfoLabellnfo2.Name = "uxWizardPageServersInfoLabellnfo2";
            // 
            // uxWizardPageServersInfoLabelInfo
            // 
            resources.ApplyResources(this.uxWizardPageServersInfoLabelInfo, "uxWizardPageServersInfoLabelInfo");
            this.uxWizardPageServersInfoLabelInfo.Name = "uxWizardPageServersInfoLabelInfo";
            // 
            // uxCompletionWizardPage
            // 
            this.uxCompletionWizardPage.Name = "uxCompletionWizardPage";
            resources.ApplyResources(this.uxCompletionWizardPage, "uxCompletionWizardPage");
            // 
            // uxWizardPageAccount
            // 
            this.uxWizardPageAccount.AllowBack = false;
            this.uxWizardPageAccount.AllowNext = false;
            this.uxWizardPageAccount.Controls.Add(this.uxWizardPageAccountErrorMessage);
            this.uxWizardPageAccount.Controls.Add(this.uxWizardPageAccountWaitError);
            this.uxWizardPageAccount.Controls.Add(this.uxWizardPageAccountButtonNewAccount);
            this.uxWizardPageAccount.Controls.Add(this.uxWizardPageAccountLabelNoAccount);
            this.uxWizardPageAccount.Controls.Add(this.uxWizardPageAccountForgotPassword);
            this.uxWizardPageAccount.Controls.Add(this.uxWizardPageAccountPassword);
            this.uxWizardPageAccount.Controls.Add(this.uxWizardPageAccountLogin);
            this.uxWizardPageAccount.Controls.Add(this.uxWizardPageAccountLabelInfo);
            resources.ApplyResources(this.uxWizardPageAccount, "uxWizardPageAccount");
            this.uxWizardPageAccount.Name = "uxWizardPageAccount";
            // 
            // uxWizardPageAccountErrorMessage
            // 
            resources.ApplyResources(this.uxWizardPageAccountErrorMessage, "uxWizardPageAccountErrorMessage");
            this.uxWizardPageAccountErrorMessage.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxWizardPageAccountErrorMessage.Appearance.Options.UseForeColor = true;
            this.uxWizardPageAccountErrorMessage.Name = "uxWizardPageAccountErrorMessage";
            // 
            // uxWizardPageAccountWaitError
            // 
            this.uxWizardPageAccountWaitError.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxWizardPageAccountWaitError.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxWizardPageAccountWaitError, "uxWizardPageAccountWaitError");
            this.uxWizardPageAccountWaitError.Name = "uxWizardPageAccountWaitError";
            // 
            // uxWizardPageAccountButtonNewAccount
            // 
            resources.ApplyResources(this.uxWizardPageAccountButtonNewAccount, "uxWizardPageAccountButtonNewAccount");
            this.uxWizardPageAccountButtonNewAccount.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.uxWizardPageAccountButtonNewAccount.Name = "uxWizardPageAccountButtonNewAccount";
            this.uxWizardPageAccountButtonNewAccount.Click += new System.EventHandler(this.uxWizardPageAccountNewAccount_Click);
            // 
            // uxWizardPageAccountLabelNoAccount
            // 
            resources.ApplyResources(this.uxWizardPageAccountLabelNoAccount, "uxWizardPageAccountLabelNoAccount");
            this.uxWizardPageAccountLabelNoAccount.Name = "uxWizardPageAccountLabelNoAccount";
            // 
            // uxWizardPageAccountForgotPassword
            // 
            resources.ApplyResources(this.uxWizardPageAccountForgotPassword, "uxWizardPageAccountForgotPassword");
            this.uxWizardPageAccountForgotPassword.Name = "uxWizardPageAccountForgotPassword";
            this.uxWizardPageAccountForgotPassword.TabStop = true;
            this.uxWizardPageAccountForgotPassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.uxWizardPageAccountForgotPassword_LinkClicked);
            // 
            // uxWizardPageAccountPassword
            // 
            resources.ApplyResources(this.uxWizardPageAccountPassword, "uxWizardPageAccountPassword");
            this.uxWizardPageAccountPassword.MenuManager = this.uxRibbon;
            this.uxWizardPageAccountPassword.Name = "uxWizardPageAccountPassword";
            this.uxWizardPageAccountPassword.Properties.NullValuePrompt = resources.GetString("uxWizardPageAccountPassword.Properties.NullValuePrompt");
            this.uxWizardPageAccountPassword.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("uxWizardPageAccountPassword.Properties.NullValuePromptShowForEmptyValue")));
            this.uxWizardPageAccountPassword.Properties.PasswordChar = '*';
            this.uxWizardPageAccountPassword.TextChanged += new System.EventHandler(this.uxWizardPageAccountCredentials_TextChanged);
            // 
            // uxWizardPageAccountLogin
            // 
            resources.ApplyResources(this.uxWizardPageAccountLogin, "uxWizardPageAccountLogin");
            this.uxWizardPageAccountLogin.MenuManager = this.uxRibbon;
            this.uxWizardPageAccountLogin.Name = "uxWizardPageAccountLogin";
            this.uxWizardPageAccountLogin.Properties.NullValuePrompt = resources.GetString("uxWizardPageAccountLogin.Properties.NullValuePrompt");
            this.uxWizardPageAccountLogin.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("uxWizardPageAccountLogin.Properties.NullValuePromptShowForEmptyValue")));
            this.uxWizardPageAccountLogin.TextChanged += new System.EventHandler(this.uxWizardPageAccountCredentials_TextChanged);
            // 
            // uxWizardPageAccountLabelInfo
            // 
            resources.ApplyResources(this.uxWizardPageAccountLabelInfo, "uxWizardPageAccountLabelInfo");
            this.uxWizardPageAccountLabelInfo.Name = "uxWizardPageAccountLabelInfo";
            // 
            // uxWizardPageInstall
            // 
            this.uxWizardPageInstall.AllowNext = false;
            this.uxWizardPageInstall.Controls.Add(this.uxWizardPageInstallLabelWaitError);
            this.uxWizardPageInstall.Controls.Add(this.uxWizardPageInstallLabelProgressInfo);
            this.uxWizardPageInstall.Controls.Add(this.uxWizardPageInstallProgressBar);
            this.uxWizardPageInstall.Controls.Add(this.uxWizardPageInstallPassword);
            this.uxWizardPageInstall.Controls.Add(this.uxWizardPageInstallLogin);
            this.uxWizardPageInstall.Controls.Add(this.uxWizardPageInstallLabelInfo);
            resources.ApplyResources(this.uxWizardPageInstall, "uxWizardPageInstall");
            this.uxWizardPageInstall.Name = "uxWizardPageInstall";
            // 
            // uxWizardPageInstallLabelWaitError
            // 
            resources.ApplyResources(this.uxWizardPageInstallLabelWaitError, "uxWizardPageInstallLabelWaitError");
            this.uxWizardPageInstallLabelWaitError.Name = "uxWizardPageInstallLabelWaitError";
            // 
            // uxWizardPageInstallLabelProgressInfo
            // 
            this.uxWizardPageInstallLabelProgressInfo.AllowHtmlString = true;
            resources.ApplyResources(this.uxWizardPageInstallLabelProgressInfo, "uxWizardPageInstallLabelProgressInfo");
            this.uxWizardPageInstallLabelProgressInfo.Name = "uxWizardPageInstallLabelProgressInfo";
            // 
            // uxWizardPageInstallProgressBar
            // 
            resources.ApplyResources(this.uxWizardPageInstallProgressBar, "uxWizardPageInstallProgressBar");
            this.uxWizardPageInstallProgressBar.MenuManager = this.uxRibbon;
            this.uxWizardPageInstallProgressBar.Name = "uxWizardPageInstallProgressBar";
            // 
            // uxWizardPageInstallPassword
            // 
            resources.ApplyResources(this.uxWizardPageInstallPassword, "uxWizardPageInstallPassword");
            this.uxWizardPageInstallPassword.MenuManager = this.uxRibbon;
            this.uxWizardPageInstallPassword.Name = "uxWizardPageInstallPassword";
            this.uxWizardPageInstallPassword.Properties.NullValuePrompt = resources.GetString("uxWizardPageInstallPassword.Properties.NullValuePrompt");
            this.uxWizardPageInstallPassword.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("uxWizardPageInstallPassword.Properties.NullValuePromptShowForEmptyValue")));
            this.uxWizardPageInstallPassword.Properties.PasswordChar = '*';
            // 
            // uxWizardPageInstallLogin
            // 
            resources.ApplyResources(this.uxWizardPageInstallLogin, "uxWizardPageInstallLogin");
            this.uxWizardPageInstallLogin.MenuManager = this.uxRibbon;
            this.uxWizardPageInstallLogin.Name = "uxWizardPageInstallLogin";
            this.uxWizardPageInstallLogin.Properties.NullValuePrompt = resources.GetString("uxWizardPageInstallLogin.Properties.NullValuePrompt");
            this.uxWizardPageInstallLogin.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("uxWizardPageInstallLogin.Properties.NullValuePromptShowForEmptyValue")));
            this.uxWizardPageInstallLogin.TextChanged += new System.EventHandler(this.uxWizardPageInstallLogin_TextChanged);
            // 
            // uxWizardPageInstallLabelInfo
            // 
            this.uxWizardPageInstallLabelInfo.AllowHtmlString = true;
            resources.ApplyResources(this.uxWizardPageInstallLabelInfo, "uxWizardPageInstallLabelInfo");
            this.uxWizardPageInstallLabelInfo.Name = "uxWizardPageInstallLabelInfo";
            // 
            // uxWizardPageFirms
            // 
            this.uxWizardPageFirms.Controls.Add(this.uxWizardPageFirmsAutoBackupNewFirm);
            this.uxWizardPageFirms.Controls.Add(this.uxWizardPageFirmsList);
            this.uxWizardPageFirms.Controls.Add(this.uxWizardPageFirmsLabelInfo);
            resources.ApplyResources(this.uxWizardPageFirms, "uxWizardPageFirms");
            this.uxWizardPageFirms.Name = "uxWizardPageFirms";
            // 
            // uxWizardPageFirmsAutoBackupNewFirm
            // 
            resources.ApplyResources(this.uxWizardPageFirmsAutoBackupNewFirm, "uxWizardPageFirmsAutoBackupNewFirm");
            this.uxWizardPageFirmsAutoBackupNewFirm.MenuManager = this.uxRibbon;
            this.uxWizardPageFirmsAutoBackupNewFirm.Name = "uxWizardPageFirmsAutoBackupNewFirm";
            this.uxWizardPageFirmsAutoBackupNewFirm.Properties.Caption = resources.GetString("uxWizardPageFirmsAutoBackupNewFirm.Properties.Caption");
            // 
            // uxWizardPageFirmsList
            // 
            resources.ApplyResources(this.uxWizardPageFirmsList, "uxWizardPageFirmsList");
            this.uxWizardPageFirmsList.ContainerControl = this;
            this.uxWizardPageFirmsList.MainView = this.uxWizardPageFirmsListGridView;
            this.uxWizardPageFirmsList.MenuManager = this.uxRibbon;
            this.uxWizardPageFirmsList.Name = "uxWizardPageFirmsList";
            this.uxWizardPageFirmsList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxWizardPageFirmsListGridView});
            // 
            // uxWizardPageFirmsListGridView
            // 
            this.uxWizardPageFirmsListGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxWizardPageFirmsGridColumnFirmName,
            this.uxWizardPageFirmsGridColumnDbName,
            this.uxWizardPageFirmsGridColumnServerName});
            this.uxWizardPageFirmsListGridView.GridControl = this.uxWizardPageFirmsList;
            this.uxWizardPageFirmsListGridView.Name = "uxWizardPageFirmsListGridView";
            this.uxWizardPageFirmsListGridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.uxWizardPageFirmsListGridView.OptionsView.ShowGroupPanel = false;
            // 
            // uxWizardPageFirmsGridColumnFirmName
            // 
            resources.ApplyResources(this.uxWizardPageFirmsGridColumnFirmName, "uxWizardPageFirmsGridColumnFirmName");
            this.uxWizardPageFirmsGridColumnFirmName.FieldName = "Baz_Nazwa";
            this.uxWizardPageFirmsGridColumnFirmName.Name = "uxWizardPageFirmsGridColumnFirmName";
            // 
            // uxWizardPageFirmsGridColumnDbName
            // 
            resources.ApplyResources(this.uxWizardPageFirmsGridColumnDbName, "uxWizardPageFirmsGridColumnDbName");
            this.uxWizardPageFirmsGridColumnDbName.FieldName = "Baz_NazwaBazy";
            this.uxWizardPageFirmsGridColumnDbName.Name = "uxWizardPageFirmsGridColumnDbName";
            // 
            // uxWizardPageFirmsGridColumnServerName
            // 
            resources.ApplyResources(this.uxWizardPageFirmsGridColumnServerName, "uxWizardPageFirmsGridColumnServerName");
            this.uxWizardPageFirmsGridColumnServerName.FieldName = "Baz_NazwaSerwera";
            this.uxWizardPageFirmsGridColumnServerName.Name = "uxWizardPageFirmsGridColumnServerName";
            // 
            // uxWizardPageFirmsLabelInfo
            // 
            resources.ApplyResources(this.uxWizardPageFirmsLabelInfo, "uxWizardPageFirmsLabelInfo");
            this.uxWizardPageFirmsLabelInfo.Name = "uxWizardPageFirmsLabelInfo";
            // 
            // uxWizardPageSchedule
            // 
            this.uxWizardPageSchedule.Controls.Add(this.uxWizardPageScheduleList);
            this.uxWizardPageSchedule.Controls.Add(this.uxWizardPageScheduleLabelInfo);
            resources.ApplyResources(this.uxWizardPageSchedule, "uxWizardPageSchedule");
            this.uxWizardPageSchedule.Name = "uxWizardPageSchedule";
            // 
            // uxWizardPageScheduleList
            // 
            resources.ApplyResources(this.uxWizardPageScheduleList, "uxWizardPageScheduleList");
            this.uxWizardPageScheduleList.ContainerControl = this;
            this.uxWizardPageScheduleList.MainView = this.uxWizardPageScheduleListGridView;
            this.uxWizardPageScheduleList.MenuManager = this.uxRibbon;
            this.uxWizardPageScheduleList.Name = "uxWizardPageScheduleList";
            this.uxWizardPageScheduleList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxWizardPageScheduleListGridView});
            this.uxWizardPageScheduleList.MultiSelectionChanged += new System.EventHandler<Optima.Common.View.WinForms.Controls.ListControlMultiSelectionChangedEventArgs>(this.uxWizardPageScheduleList_MultiSelectionChanged);
            // 
            // uxWizardPageScheduleListGridView
            // 
            this.uxWizardPageScheduleListGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxWizardPageScheduleGridColumnSchedule,
            this.uxWizardPageScheduleGridColumnDescription});
            this.uxWizardPageScheduleListGridView.GridControl = this.uxWizardPageScheduleList;
            this.uxWizardPageScheduleListGridView.Name = "uxWizardPageScheduleListGridView";
            this.uxWizardPageScheduleListGridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.uxWizardPageScheduleListGridView.OptionsView.ShowGroupPanel = false;
            // 
            // uxWizardPageScheduleGridColumnSchedule
            // 
            resources.ApplyResources(this.uxWizardPageScheduleGridColumnSchedule, "uxWizardPageScheduleGridColumnSchedule");
            this.uxWizardPageScheduleGridColumnSchedule.FieldName = "Name";
            this.uxWizardPageScheduleGridColumnSchedule.Name = "uxWizardPageScheduleGridColumnSchedule";
            // 
            // uxWizardPageScheduleGridColumnDescription
            // 
            resources.ApplyResources(this.uxWizardPageScheduleGridColumnDescription, "uxWizardPageScheduleGridColumnDescription");
            this.uxWizardPageScheduleGridColumnDescription.FieldName = "Description";
            this.uxWizardPageScheduleGridColumnDescription.Name = "uxWizardPageScheduleGridColumnDescription";
            // 
            // uxWizardPageScheduleLabelInfo
            // 
            resources.ApplyResources(this.uxWizardPageScheduleLabelInfo, "uxWizardPageScheduleLabelInfo");
            this.uxWizardPageScheduleLabelInfo.Name = "uxWizardPageScheduleLabelInfo";
            // 
            // uxWizardPageWelcome
            // 
            this.uxWizardPageWelcome.AllowBack = false;
            this.uxWizardPageWelcome.Controls.Add(this.uxWizardWelcomeShowMoreLinkLabel);
            this.uxWizardPageWelcome.Controls.Add(this.uxWizardPageWelcomeInfoLabel2);
            this.uxWizardPageWelcome.Controls.Add(this.uxWizardPageWelcomeInfoLabel1);
            resources.ApplyResources(this.uxWizardPageWelcome, "uxWizardPageWelcome");
            this.uxWizardPageWelcome.Name = "uxWizardPageWelcome";
            // 
            // uxWizardWelcomeShowMoreLinkLabel
            // 
            resources.ApplyResources(this.uxWizardWelcomeShowMoreLinkLabel, "uxWizardWelcomeShowMoreLinkLabel");
            this.uxWizardWelcomeShowMoreLinkLabel.Name = "uxWizardWelcomeShowMoreLinkLabel";
            this.uxWizardWelcomeShowMoreLinkLabel.TabStop = true;
            this.uxWizardWelcomeShowMoreLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.uxWizardWelcomeShowMoreLinkLabel_LinkClicked);
            // 
            // uxWizardPageWelcomeInfoLabel2
            // 
            resources.ApplyResources(this.uxWizardPageWelcomeInfoLabel2, "uxWizardPageWelcomeInfoLabel2");
            this.uxWizardPageWelcomeInfoLabel2.Name = "uxWizardPageWelcomeInfoLabel2";
            // 
            // uxWizardPageWelcomeInfoLabel1
            // 
            resources.ApplyResources(this.uxWizardPageWelcomeInfoLabel1, "uxWizardPageWelcomeInfoLabel1");
            this.uxWizardPageWelcomeInfoLabel1.Name = "uxWizardPageWelcomeInfoLabel1";
            // 
            // OpIBardBackupWizardView
            // 
            this.AutoPersistSettings = false;
            this.AutoPersistSettingsForChildren = false;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxWizard);
            this.Customizable = false;
            this.EnableUserCustomizationByDefault = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpIBardBackupWizardView";
            this.ShowIcon = false;
            this.Controls.SetChildIndex(this.uxWizard, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).EndInit();
            this.uxWizard.ResumeLayout(false);
            this.uxWizardPageServersInfo.ResumeLayout(false);
            this.uxWizardPageAccount.ResumeLayout(false);
            this.uxWizardPageAccount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageAccountPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageAccountLogin.Properties)).EndInit();
            this.uxWizardPageInstall.ResumeLayout(false);
            this.uxWizardPageInstall.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageInstallProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageInstallPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageInstallLogin.Properties)).EndInit();
            this.uxWizardPageFirms.ResumeLayout(false);
            this.uxWizardPageFirms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageFirmsAutoBackupNewFirm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageFirmsAutoBackupNewFirm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageFirmsList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageFirmsListGridView)).EndInit();
            this.uxWizardPageSchedule.ResumeLayout(false);
            this.uxWizardPageSchedule.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageScheduleList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizardPageScheduleListGridView)).EndInit();
            this.uxWizardPageWelcome.ResumeLayout(false);
            this.uxWizardPageWelcome.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Optima.Common.View.WinForms.Controls.OpWizard uxWizard;
        private DevExpress.XtraWizard.WelcomeWizardPage uxWizardPageWelcomeDefault;
        private DevExpress.XtraWizard.WizardPage uxWizardPageServersInfo;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageServersInfoLabellnfo2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageServersInfoLabelInfo;
        private DevExpress.XtraWizard.CompletionWizardPage uxCompletionWizardPage;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageServersInfoLabelServers;
        private DevExpress.XtraWizard.WizardPage uxWizardPageAccount;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxWizardPageAccountPassword;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxWizardPageAccountLogin;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageAccountLabelInfo;
        private Optima.Common.View.WinForms.Controls.OpButton uxWizardPageAccountButtonNewAccount;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageAccountLabelNoAccount;
        private Optima.Common.View.WinForms.Controls.OpLinkLabel uxWizardPageAccountForgotPassword;
        private DevExpress.XtraWizard.WizardPage uxWizardPageInstall;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxWizardPageInstallPassword;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxWizardPageInstallLogin;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageInstallLabelInfo;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageInstallLabelWaitError;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageInstallLabelProgressInfo;
        private Optima.Common.View.WinForms.Controls.OpProgressBar uxWizardPageInstallProgressBar;
        private DevExpress.XtraWizard.WizardPage uxWizardPageFirms;
        private DevExpress.XtraWizard.WizardPage uxWizardPageSchedule;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxWizardPageFirmsAutoBackupNewFirm;
        private Optima.Common.View.WinForms.Controls.OpListGrid uxWizardPageFirmsList;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxWizardPageFirmsListGridView;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxWizardPageFirmsGridColumnFirmName;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxWizardPageFirmsGridColumnDbName;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxWizardPageFirmsGridColumnServerName;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageFirmsLabelInfo;
        private Optima.Common.View.WinForms.Controls.OpListGrid uxWizardPageScheduleList;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxWizardPageScheduleListGridView;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxWizardPageScheduleGridColumnSchedule;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxWizardPageScheduleGridColumnDescription;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageScheduleLabelInfo;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageAccountErrorMessage;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageAccountWaitError;
        private DevExpress.XtraWizard.WizardPage uxWizardPageWelcome;
        private Optima.Common.View.WinForms.Controls.OpLinkLabel uxWizardWelcomeShowMoreLinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageWelcomeInfoLabel2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxWizardPageWelcomeInfoLabel1;
    }
}
