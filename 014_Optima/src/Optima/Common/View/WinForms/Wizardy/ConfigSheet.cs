/*
 * Runs a wizard that sets up a configuration database. The user either connects to or creates a
 * database by name, or restores one from a backup file. AddPage puts the wizard pages into
 * activePages, and their order there sets the page indexes. SetPageData fills a page's controls
 * from the shared presenter, and UpdatePageData writes the controls back to it. ValidatePage,
 * AllowNext and AllowFinish decide when the user may move on, and GetNextPageIndex picks the
 * branch for each forward step. A finish click saves the current page, sets Finished and closes
 * the form, and DoAction then calls Presenter.Create only if Finished is set.
 */
using CDNBase;
using Common.DataAccess;
using Common.Logic;
using Optima.Common.DataAccess;
using Optima.Common.View.Helpers;
using Optima.Common.View.Mapping;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Wizardy
{
    [View(ViewId.ConfigSheet)]
    public partial class ConfigSheet : BaseSheet, IConfigSheet
    {
        #region Private methods

        /// <summary>
        /// Picks the summary text shown on the test page. In NewDatabase mode it is NEW_CONFIG when
        /// CreateBase is true and EXISTS_CONFIG when it is false. Any other mode gives
        /// RESTORE_CONFIG.
        /// </summary>
        private string GetOperationType()
        {
            var result = string.Empty;

            if (Presenter.ConfigMode == BaseSheetPresenter.ConfigModeEnum.NewDatabase)
            {
                if (Presenter.CreateBase)
                {
                    result = OptimaWizards.NEW_CONFIG;
                }
                else
                {
                    result = OptimaWizards.EXISTS_CONFIG;
                }
            }
            else
            {
                result = OptimaWizards.RESTORE_CONFIG;
            }

            return result;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the controls but creates no presenter. Almost every member reads Presenter, so
        /// the context constructor is the one that gives a working sheet.
        /// </summary>
        public ConfigSheet()
        {
            InitializeComponent();
        }

        public ConfigSheet(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            // The presenter is created after InitializeComponent, so the controls already exist
            // when it gets this view.
            Presenter = new ConfigSheetPresenter(this);
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Routes seven editors to the shared OnWizardControls_EditValueChanged handler and hooks
        /// the finish click and the file dialog. Each call adds the handlers again, so this should
        /// run once per sheet.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this.text_config_databaseName.EditValueChanged += OnWizardControls_EditValueChanged;
            this.text_config_operatorCode.EditValueChanged += OnWizardControls_EditValueChanged;
            this.text_config_operatorFullName.EditValueChanged += OnWizardControls_EditValueChanged;
            this.edit_text_configDemo_DatabaseName.EditValueChanged += OnWizardControls_EditValueChanged;
            this.edit_dropDown_configName.EditValueChanged += OnWizardControls_EditValueChanged;
            this.filePicker_configFile.EditValueChanged += OnWizardControls_EditValueChanged;
            this.edit_check_configReplace.EditValueChanged += OnWizardControls_EditValueChanged;

            this.mainWizard.FinishClick += MainWizard_FinishClick;
            this.filePicker_configFile.DialogShowing += FilePicker_configFile_DialogShowing;
            this.filePicker_configFile.Filter = Resources.wizardy_baz_danych_file_filter;
        }

        /// <summary>
        /// For a server that is not local, this cancels the picker's normal file dialog and shows
        /// the server-side file browser instead, so the path is one the SQL server can see. For a
        /// local server, e.Cancel is set to false and the standard dialog opens.
        /// </summary>
        private void FilePicker_configFile_DialogShowing(object sender, CancelEventArgs e)
        {
            if (!Presenter.GetServerIsLocal(Presenter.ConfigBaseServer))
            {
                e.Cancel = true;
                // The unlocker and the dialog each get a connection from OpenADOConnection. The
                // unlocker's using block spans the whole time the dialog is shown.
                using (new XpCmdShellUnlocker(Presenter.OpenADOConnection(true, false), true))
                using (var dialog = Context.ViewManager.CreateView(ViewId.SqlFileServerDialog) as ISqlFileServerDialog)
                {
                    dialog.Connection = Presenter.OpenADOConnection(true, false);
                    // The picker's path changes only when the dialog returns OK. Cancelling leaves
                    // the previous path in place.
                    if (Context.ViewManager.ShowModalDialog(this, (OpForm)dialog) == DialogResult.OK)
                    {
                        this.filePicker_configFile.SelectedPath = dialog.SelectedPath;
                    }
                    // Returns early so the e.Cancel = false below is skipped and the standard
                    // dialog stays cancelled.
                    return;
                }
            }
            e.Cancel = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        /// <summary>
        /// Passes straight through to the presenter's Application.
        /// </summary>
        public IApplication Application
        {
            get
            {
                return presenter.Application;
            }
            set
            {
                presenter.Application = value;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Saves the current page into the presenter first, because clicking Finish skips the page
        /// change that would normally save it. DoAction later checks Finished before it calls
        /// Create.
        /// </summary>
        private void MainWizard_FinishClick(object sender, CancelEventArgs e)
        {
            UpdatePageData(this.PageIndex);
            Finished = true;
            this.Close();
        }


        #endregion

        #region Protected properties

        /// <summary>
        /// Casts the shared presenter field to ConfigSheetPresenter. Elsewhere this file uses both
        /// the field and this property, and they reach the same object.
        /// </summary>
        protected ConfigSheetPresenter Presenter
        {
            get { return (ConfigSheetPresenter)presenter; }
            set { presenter = value; }
        }

        #endregion Protected propertes

        #region IView Members

        /// <summary>
        /// The explicit IView members hand Load, Visible and Close on to the form's own members.
        /// </summary>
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

        bool IView.Visible
        {
            get
            {
                return Visible;
            }
        }

        void IView.Close()
        {
            base.Close();
        }

        #endregion  IView Members


        /// <summary>
        /// Maps each enum value to its page control and appends it to activePages after the base
        /// registration. Enum values not listed here add no page from this class. The order of the
        /// AddPage calls fixes the indexes used by the other page methods.
        /// </summary>
        public override void AddPage(WizardPagesEnum page)
        {
            base.AddPage(page);
            switch (page)
            {
                case WizardPagesEnum.ConfigInfo:
                    this.activePages.Add(this.pageConfigInfo);
                    break;
                case WizardPagesEnum.ConfigBase:
                    this.activePages.Add(this.pageConfigBase);
                    break;
                case WizardPagesEnum.ConfigTest:
                    this.activePages.Add(this.pageConfigTest);
                    break;
                case WizardPagesEnum.ConfigChoice:
                    this.activePages.Add(this.pageConfigChoice);
                    break;
                case WizardPagesEnum.ConfigFile:
                    this.activePages.Add(this.pageConfigFile);
                    break;
                case WizardPagesEnum.ConfigRestoreName:
                    this.activePages.Add(this.pageConfigRestoreName);
                    break;
                case WizardPagesEnum.ConfigAdmin:
                    this.activePages.Add(this.pageConfigAdmin);
                    break;
                case WizardPagesEnum.ConfigDemo:
                    this.activePages.Add(this.pageConfigDemo);
                    break;
                case WizardPagesEnum.ConfigReplace:
                    this.activePages.Add(this.pageConfigReplace);
                    break;
            }
        }

        /// <summary>
        /// Copies the current page's inputs into the presenter. Each branch returns, so only one
        /// page is handled per call. The base page and the restore-name page both write
        /// ConfigBaseName, so the page visited last decides the name.
        /// </summary>
        protected override void UpdatePageData(int page)
        {
            base.UpdatePageData(page);

            if (this.pageConfigBase == activePages[page])
            {
                presenter.ConfigBaseName = edit_dropDown_configName.EditValue.ToString();
                return;
            }
            if (this.pageConfigTest == activePages[page])
            {
                // Do nothing here.
                return;
            }
            if (this.pageConfigChoice == activePages[page])
            {
                // Any radio value other than NewDatabase's number becomes FileDatabase. For
                // example, radio_fromFile's value 1 gives FileDatabase unless NewDatabase is
                // itself 1.
                presenter.ConfigMode = Convert.ToInt32(edit_radio_configMode.EditValue) == (int)BaseSheetPresenter.ConfigModeEnum.NewDatabase ? BaseSheetPresenter.ConfigModeEnum.NewDatabase : BaseSheetPresenter.ConfigModeEnum.FileDatabase;
                return;
            }
            if (pageConfigFile == activePages[page])
            {
                presenter.ConfigFileName = filePicker_configFile.SelectedPath;
                return;
            }
            if (pageConfigRestoreName == activePages[page])
            {
                Presenter.ConfigBaseName = text_config_databaseName.Text;
                return;
            }
            if (pageConfigAdmin == activePages[page])
            {
                presenter.OperatorName = text_config_operatorFullName.Text;
                presenter.OperatorCode = text_config_operatorCode.Text;
                return;
            }
            if (pageConfigDemo == activePages[page])
            {
                presenter.FirmBaseName = edit_text_configDemo_DatabaseName.Text;
                return;
            }
            if (pageConfigReplace == activePages[page])
            {
                presenter.ReplaceDatabase = this.edit_check_configReplace.Checked;
                return;
            }
        }

        /// <summary>
        /// Fills the current page's controls from the presenter. It is the counterpart of
        /// UpdatePageData, so values entered earlier come back when the user revisits a page.
        /// </summary>
        protected override void SetPageData(int page)
        {
            base.SetPageData(page);
            if (this.pageConfigBase == activePages[page]) 
            {
                this.edit_label_firstPageMessage.Text = String.Format(Properties.Wizardy.EnterDatabaseNameToConnect, presenter.ErpName);
                edit_dropDown_configName.EditValue = presenter.ConfigBaseName;
                return;
            }
            if (this.pageConfigTest == activePages[page]) 
            {
                label_configInfo_Value.Text = GetOperationType();
                label_configServerSql_value.Text = Presenter.ConfigBaseServer;
                label_configDatabaseName_Value.Text = Presenter.ConfigBaseName;
                // The backup file row appears only in FileDatabase mode. The warning text below
                // appears only when ConfigDatabaseExists is true.
                label_configBackapFileName.Visible = label_configBackapFileName_Value.Visible = Presenter.ConfigMode == BaseSheetPresenter.ConfigModeEnum.FileDatabase;
                label_configBackapFileName_Value.Text = Presenter.ConfigFileName;
                this.label_testInfo2.Text = String.Format(Properties.Wizardy.DatabaseExistsInfo2, presenter.ConfigBaseName);
                this.label_testInfo2.Visible = presenter.ConfigDatabaseExists;
                return;
            }
            if (this.pageConfigChoice == activePages[page]) 
            {
                label_configDatabaseConnectionInfo1.Text = String.Format(Properties.Wizardy.ConfigDatabaseConnectionInfo1, presenter.ErpName);
                label_configDatabaseConnectionInfo2.Text = String.Format(Properties.Wizardy.ConfigDatabaseConnectionInfo2, presenter.ErpName);
                edit_radio_configMode.EditValue = (int)presenter.ConfigMode;
                return;
            }
            if (this.pageConfigFile == activePages[page])
            {
                // Local path checks run only for a local server. A remote path is chosen through
                // the server dialog in FilePicker_configFile_DialogShowing.
                filePicker_configFile.ValidateSelectedPath = Presenter.GetServerIsLocal(Presenter.ConfigBaseServer);
                filePicker_configFile.SelectedPath = presenter.ConfigFileName;
                return;
            }
            if (this.pageConfigRestoreName == activePages[page])
            {
                this.text_config_databaseName.Text = Presenter.ConfigBaseName;
                return;
            }
            if (this.pageConfigAdmin == activePages[page])
            {
                text_config_operatorFullName.EditValue = presenter.OperatorName;
                text_config_operatorCode.EditValue = presenter.OperatorCode;
                return;
            }
            if (this.pageConfigDemo == activePages[page])
            {
                edit_text_configDemo_DatabaseName.Text = presenter.FirmBaseName;
                return;
            }
            if (this.pageConfigReplace == activePages[page])
            {
                this.edit_check_configReplace.Checked = presenter.ReplaceDatabase;
                return;
            }
        }

        /// <summary>
        /// Any failure from the base check is returned at once. After that, the base page and the
        /// restore-name page need a name that is not blank once trimmed. The file page passes or
        /// fails on the presenter's CheckBackUpFile. Every other page keeps the base result.
        /// </summary>
        protected override bool ValidatePage(int page)
        {
            bool result = base.ValidatePage(page);

            if (!result)
            {
                return result;
            }
            else if (this.pageConfigBase == activePages[page])
            {
                result = this.edit_dropDown_configName.Text.Trim() != string.Empty;
            }
            else if (this.pageConfigFile == activePages[page])
            {
                result = this.Presenter.CheckBackUpFile();
            }
            else if (this.pageConfigRestoreName == activePages[page])
            {
                result = this.text_config_databaseName.Text.Trim() != string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Normalizes the entered name in two steps. NormalizeDatabaseName runs first, then
        /// NormalizeConfigDatabaseName. On the base page, CheckDatabase then runs on the normalized
        /// name before the wizard moves on.
        /// </summary>
        protected override void OnNextPage(int page)
        {
            base.OnNextPage(page);
            if (pageConfigBase == activePages[page])
            {
                presenter.ConfigBaseName = presenter.NormalizeConfigDatabaseName(presenter.NormalizeDatabaseName(presenter.ConfigBaseName));
                Presenter.CheckDatabase();
                return;
            }
            if (this.pageConfigRestoreName == activePages[page])
            {
                presenter.ConfigBaseName = presenter.NormalizeConfigDatabaseName(presenter.NormalizeDatabaseName(presenter.ConfigBaseName));
                return;
            }
        }

        /// <summary>
        /// Binds the drop-down to Bases only when that list has items. EditValue is set after
        /// DataSource so the stored name is matched against the new items. With an empty list the
        /// user types the name into the editable drop-down.
        /// </summary>
        public override void OnBeforeShowPage()
        {
            base.OnBeforeShowPage();

            if (this.pageConfigBase == activePages[this.PageIndex]) 
            {
                if (presenter.Bases.Count > 0)
                {
                    this.edit_dropDown_configName.DataSource = presenter.Bases;
                    this.edit_dropDown_configName.EditValue = presenter.ConfigBaseName;
                }
            }
        }

        /// <summary>
        /// Applies extra checks for each page after the base check passes. The admin page needs
        /// both operator fields to be non-empty, and these fields are not trimmed, so spaces pass.
        /// The demo and restore-name pages need a trimmed name. The base page needs a non-blank
        /// drop-down entry. The replace page lets the user go on only when the overwrite box is
        /// checked.
        /// </summary>
        protected override async System.Threading.Tasks.Task<Boolean> AllowNext()
        {
            var result = await base.AllowNext();
            if (!result)
                return false;
            if (this.pageConfigAdmin == activePages[this.PageIndex])
            {
                if (String.IsNullOrEmpty(text_config_operatorFullName.Text) || String.IsNullOrEmpty(text_config_operatorCode.Text))
                    result = false;
            }
            else if (this.pageConfigDemo == activePages[this.PageIndex])
            {
                if (String.IsNullOrEmpty(edit_text_configDemo_DatabaseName.Text.Trim()))
                    result = false;
            }
            else if (this.pageConfigFile == activePages[this.PageIndex])
            {
                // The existence check comes first and returns false straight away. Only a path
                // that exists then goes on to the empty-path test.
                if (!FileExists())
                    return false;
                else if (String.IsNullOrEmpty(this.filePicker_configFile.SelectedPath))
                    result = false;
            }
            else if (this.pageConfigRestoreName == activePages[this.PageIndex])
            {
                if (String.IsNullOrEmpty(text_config_databaseName.Text.Trim()))
                    result = false;
            }
            else if (this.pageConfigBase == activePages[this.PageIndex])
            {
                if (this.edit_dropDown_configName.Text.Trim() == String.Empty)
                    result = false;
            }
            else if (this.pageConfigReplace == activePages[this.PageIndex])
            {
                result = this.edit_check_configReplace.Checked;
            }
            return result;
        }

        /// <summary>
        /// For a remote server, asks the presenter to look for the file on the server. For a local
        /// server, uses the picker's own file check.
        /// </summary>
        private bool FileExists()
        {
            bool remoteExists = false;
            if (!Presenter.GetServerIsLocal(Presenter.ConfigBaseServer))
            {
                remoteExists = Presenter.FileOnServerExists(filePicker_configFile.SelectedPath, true);
            }
            else
            {
                return this.filePicker_configFile.FileExists();
            }

            return remoteExists;
        }

        /// <summary>
        /// Finishing is blocked on the restore-name and demo pages while their name box is blank
        /// after trimming. Every other page may finish once the base check allows it.
        /// </summary>
        protected override Boolean AllowFinish()
        {
            Boolean result = base.AllowFinish();

            if (!result)
                return false;

            if (this.pageConfigRestoreName == activePages[this.PageIndex])
            {
                if (String.IsNullOrEmpty(this.text_config_databaseName.Text.Trim()))
                    return false;
            }
            else if (this.pageConfigDemo == activePages[this.PageIndex])
            {
                if (String.IsNullOrEmpty(this.edit_text_configDemo_DatabaseName.Text.Trim()))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the configuration only after a finish click has set Finished, so closing the
        /// wizard any other way creates nothing.
        /// </summary>
        public override void DoAction()
        {
            if (Finished)
                Presenter.Create();
        }

        /// <summary>
        /// Chooses the next page from the current page's name and reads the pageIndex field, not
        /// value. Each branch looks its target up by name in activePages. First throws
        /// InvalidOperationException if no page has that name, so every target must have been
        /// added.
        /// </summary>
        private int GetNextPageIndex(int value)
        {
            int result = pageIndex;
            if (this.activePages[result].Name == "pageConfigChoice")
            {
                String pageToSearch = "";
                // Only NewDatabase and FileDatabase set a target. Any other mode leaves the empty
                // name, which matches only a page with an empty name.
                switch (presenter.ConfigMode)
                {
                    case BaseSheetPresenter.ConfigModeEnum.NewDatabase:
                        pageToSearch = this.pageConfigBase.Name;
                        break;
                    case BaseSheetPresenter.ConfigModeEnum.FileDatabase:
                        pageToSearch = this.pageConfigFile.Name;
                        break;
                }
                result = activePages
                    .Select((item, i) => new { Item = item, I = i })
                    .First(x => x.Item.Name == pageToSearch).I;
            }
            else if (this.activePages[result].Name == "pageConfigRestoreName")
            {
                // Goes to the overwrite confirmation page when the database already exists, and
                // otherwise straight to the summary page.
                String pageToSearch = presenter.ConfigDatabaseExists ? this.pageConfigReplace.Name : this.pageConfigTest.Name;
                result = activePages
                    .Select((item, i) => new { Item = item, I = i })
                    .First(x => x.Item.Name == pageToSearch).I;
            }
            else if (this.activePages[result].Name == "pageConfigFile")
            {
                // Goes to the confirmation page named here only when NoErpDatabase is true and
                // FirstRun is not 2. Otherwise it goes straight to the restore-name page.
                String pageToSearch = presenter.NoErpDatabase() && this.presenter.FirstRun != 2 ? "page_NoErpBaseRestoreConfirmation" : this.pageConfigRestoreName.Name;
                result = activePages
                    .Select((item, i) => new { Item = item, I = i })
                    .First(x => x.Item.Name == pageToSearch).I;
            }
            else if (this.activePages[result].Name == "page_NoErpBaseRestoreConfirmation")
            {
                String pageToSearch = this.pageConfigRestoreName.Name;
                result = activePages
                    .Select((item, i) => new { Item = item, I = i })
                    .First(x => x.Item.Name == pageToSearch).I;
            }
            else if (this.activePages[result].Name == "pageConfigBase" && this.presenter.FirstRun != 2)
            {
                // When FirstRun is not 2, the base page jumps straight to the summary page and
                // skips any pages between them.
                String pageToSearch = this.pageConfigTest.Name;
                result = activePages
                    .Select((item, i) => new { Item = item, I = i })
                    .First(x => x.Item.Name == pageToSearch).I;
            }
            else
            {
                // With no branch, the requested index is clamped into range. For example, with 5
                // active pages a value of 7 becomes 4 and a value of -1 becomes 0.
                result = value;
                if (result < 0)
                    result = 0;
                else if (result >= this.activePages.Count)
                    result = this.activePages.Count - 1;
            }

            return result;
        }
        /// <summary>
        /// Forward moves use the branch logic in GetNextPageIndex. Backward moves are left to
        /// GetPageIndex_Backward.
        /// </summary>
        protected override int GetPageIndex(int value)
        {
            int result = pageIndex;
            if (IsForwardMove(pageIndex, value))
                result = GetNextPageIndex(value);
            else
                result = GetPageIndex_Backward(value);
            return result;
        }

        /// <summary>
        /// Wired to mainWizard.DoubleClick in InitializeComponent. Its body is empty, so a
        /// double-click has no effect.
        /// </summary>
        private void ConfigSheet_DoubleClick(object sender, EventArgs e)
        {

        }
    }
}
