/*
 * A wizard form that lets the user back up a database or restore one from a backup file, choosing
 * the SQL Server and its authentication on the way. A caller adds pages with AddPage and then
 * calls EndAddPage. Only those pages are shown, in the order they were added, and activePages,
 * pageIndex and PageStack track where the user is. For the current page, SetPageData copies
 * presenter state into the controls, UpdatePageData copies control values back, ValidatePage gates
 * each forward move, and AllowNext enables the Next button. When the chosen server is not local,
 * the file pickers swap the local file dialog for a server-side file browser.
 */
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using log4net;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.Common;
using Optima.Common.View.Helpers;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.View.WinForms.Settings.View;
using ADODB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms
{
    public partial class AllBaseSheet : OpForm, IBaseSheet
    {
        /// <summary>
        /// Fixed address that linkLabel1_LinkClicked opens, whether the user clicks either link
        /// label or either image on the two destination-file pages.
        /// </summary>
        private static string SiteIBardPL = "https://www.ibard.com";

        /// <summary>
        /// Backing field for Finished; nothing else in this class reads or writes it.
        /// </summary>
        bool finished = false;
        // indeks aktualnie wyświetlanej strony

        #region Private Field

        protected BaseSheetPresenter presenter;
        /// <summary>
        /// Read and written through PageIndex, whose setter passes every value through
        /// GetPageIndex. IsFirstPage and IsLastPage read the field directly.
        /// </summary>
        protected int pageIndex;

        /// <summary>
        /// Lista aktywnych stron kreatora 
        /// </summary>        

        protected List<WizardPage> activePages;
        /// <summary>
        /// The four button positions use (0,0) to mean "not yet computed". OnCustomizeButtons
        /// computes each one on its first run and reuses it on every later run.
        /// </summary>
        private Point WizardPage1_NextButton_Location = new Point(0, 0);
        private Point WizardPage1_PreviousButton_Location = new Point(0, 0);
        private Point WizardPage1_FinishButton_Location = new Point(0, 0);
        private Point WizardPage1_CancelButton_Location = new Point(0, 0);
        /// <summary>
        /// Becomes true once OnLoad has replaced the drop-down's data with the full server list.
        /// Until then, OnPageChanged shows a waiting hint on the server page.
        /// </summary>
        private bool setServerNamesResult;
        /// <summary>
        /// Created lazily by the AuthorizationManager property, and only once a presenter exists.
        /// </summary>
        private AuthorizationManager authorizationManager;
        private object mainView;
        /// <summary>
        /// Holds the names of visited pages, most recent on top. It is reached only through
        /// PageStack, which creates it on first use.
        /// </summary>
        private Stack<string> pageStack;

        #endregion

        /// <summary>
        /// Compares the current process name with the Visual Studio host process name. OnLoad uses
        /// this to skip server lookups while the form is open in the designer.
        /// </summary>
        public static bool IsInDesignMode()
        {
            if (Process.GetCurrentProcess().ProcessName == "devenv")
                return true;
            return false;
        }

        public AllBaseSheet()
        {
            InitializeComponent();
        }

        public AllBaseSheet(ViewContext context)
            : base(context)
        {
            InitializeComponent();
        }

        #region Interface implementation
        /// <summary>
        /// A parent that is not a Form is passed on as null, the same as no parent.
        /// </summary>
        public virtual void Open(object _parent)
        {
            Form parentForm = _parent == null ? null : _parent as Form;
            ViewManager.ShowModalDialog(parentForm, this);
        }

        /// <summary>
        /// Returns the position of the first active page whose Name matches. For example, with
        /// active pages named A, B, C, the name "B" gives 1. First throws when nothing matches; the
        /// empty catch turns that into the _default value.
        /// </summary>
        protected virtual int GetPageIndexFromName(string _pageName, int _default)
        {
            int result = _default;

            try
            {
                result = activePages
                    .Select((item, i) => new { item, i })
                    .First(x => x.item.Name == _pageName)
                    .i;
            }
            catch { }

            return result;
        }
        /// <summary>
        /// Tries each name in the array order and stops at the first one found among the active
        /// pages. For example, with names {"X", "C"} and pages A, B, C, "X" fails and "C" gives 2.
        /// If no name matches, _default is returned. A null array throws from Count, which is
        /// outside the try.
        /// </summary>
        protected virtual int GetPageIndexFromName(string[] _pageNames, int _default)
        {
            int result = _default;
            var length = _pageNames.Count();

            for(var n = 0; n < length; n++)
            {
                try
                {
                    result = activePages
                        .Select((item, i) => new { item, i })
                        .First(x => x.item.Name == _pageNames[n])
                        .i;
                    break;
                }
                catch { }
            }

            return result;
        }

        /// <summary>
        /// The base version returns 0 for any value. Because the PageIndex setter routes every
        /// assignment through this method, an override decides how a requested index maps to the
        /// stored one.
        /// </summary>
        protected virtual int GetPageIndex(int value)
        {
            return 0;
        }

        protected virtual int GetPageIndex_Backward(int value)
        {
            // Peek on an empty stack, or First when no active page has the peeked name, throws;
            // this method catches neither.
            var dest = PageStack.Peek();
            var result = activePages
                .Select((item, i) => new { item, i })
                .First(x => x.item.Name == dest)
                .i;

            return result;
        }

        public int PageIndex
        {
            get
            {
                return pageIndex;
            }
            set
            {
                // Every assignment, including the increment and decrement in
                // OnSelectedPageChanging, goes through GetPageIndex rather than being stored as
                // given.
                pageIndex = GetPageIndex(value);
            }
        }

        public IOptimaAccess OptimaAccess
        {
            get
            {
                // Without a presenter the getter returns null and the setter drops the value.
                if (presenter != null)
                    return presenter.OptimaAccess;
                return null;
            }
            set
            {
                if (presenter != null)
                    presenter.OptimaAccess = value;
            }
        }

        public int OperatorId
        {
            get
            {
                // Without a presenter the getter returns 0 and the setter drops the value.
                if (presenter != null)
                    return presenter.OperatorID;
                return 0;
            }
            set
            {
                if (presenter != null)
                    presenter.OperatorID = value;
            }
        }

        public bool Finished
        {
            get
            {
                return finished;
            }
            set
            {
                finished = value;
            }
        }

        #endregion
        public override void Initialize()
        {
            // The list must exist before anything calls AddPage, or the Add call throws. Creating
            // it before base.Initialize means any pages added during that call find it.
            activePages = new List<WizardPage>();
            base.Initialize();

            Initialize_page_backupContent();
            // UpdateCtrls reads activePages at PageIndex, so at least one page must have been
            // added by this point. It runs before the handlers below are attached, so the values
            // it writes into controls do not trigger them.
            UpdateCtrls();

            // The Validating event of the drop-down and the value-change events of the text box,
            // pickers and check boxes all go to one handler. The three authentication radio groups
            // go to OnRadio_CheckedChanged instead.
            this.drop_configServerServerNames.Validating += new System.ComponentModel.CancelEventHandler(this.OnWizardControls_EditValueChanged);
            this.group_pageConfigServer_autentication.EditValueChanged += new System.EventHandler(this.OnRadio_CheckedChanged);
            this.group_Server_Autentication.EditValueChanged += new System.EventHandler(this.OnRadio_CheckedChanged);
            this.group_ServerConfig_Autentication.EditValueChanged += new System.EventHandler(this.OnRadio_CheckedChanged);
            this.text_databaseName.EditValueChanged += new System.EventHandler(this.OnWizardControls_EditValueChanged);
            this.sourceFilePicker.Mode = Optima.Common.View.Common.FilePickerMode.OpenFile;
            this.firmDestinationFilePicker.Mode = Optima.Common.View.Common.FilePickerMode.SaveFile;
            this.configDestinationFilePicker.Mode = Optima.Common.View.Common.FilePickerMode.SaveFile;

            this.sourceFilePicker.EditValueChanged += new System.EventHandler(this.OnWizardControls_EditValueChanged);
            this.firmDestinationFilePicker.EditValueChanged += new System.EventHandler(this.OnWizardControls_EditValueChanged);
            this.configDestinationFilePicker.EditValueChanged += new System.EventHandler(this.OnWizardControls_EditValueChanged);
            this.sourceFilePicker.DialogShowing += this.OnSourceFilePicker_DialogShowing;
            this.firmDestinationFilePicker.DialogShowing += this.OnDestFilePicker_DialogShowing;
            this.configDestinationFilePicker.DialogShowing += this.btnconfigFilePath_DialogShowing;          
            this.check_YesRestoreBackup.CheckedChanged += new System.EventHandler(this.OnWizardControls_EditValueChanged);
            this.check_NoErpBaseYesRestoreBackup.CheckedChanged += new System.EventHandler(this.OnWizardControls_EditValueChanged);
            // All three pickers share one file filter, so backup source and destination files are
            // offered with the same extensions.
            this.sourceFilePicker.Filter = Optima.Common.View.WinForms.Properties.Resources.wizardy_baz_danych_file_filter;
            this.firmDestinationFilePicker.Filter = Optima.Common.View.WinForms.Properties.Resources.wizardy_baz_danych_file_filter;
            this.configDestinationFilePicker.Filter = Optima.Common.View.WinForms.Properties.Resources.wizardy_baz_danych_file_filter;

            // Needs the presenter to be set already, because ErpName is read here.
            label_NoErpBaseInfo.Text = String.Format(global::Priteno.Common.View.WinForms.Properties.Wizardy.NoErpDatabase, presenter.ErpName);

            ibardLink1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            ibardLink2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);

            // The image Click handlers pass null event args; linkLabel1_LinkClicked does not read
            // them.
            this.ibardImage1.Click += (sender, e) => linkLabel1_LinkClicked(sender, null);
            this.ibardImage2.Click += (sender, e) => linkLabel1_LinkClicked(sender, null);

        }

        protected internal override void OnAfterLoad()
        {
            base.OnAfterLoad();
            // Attached only after load. After a destination picker loses validation focus, this
            // marks it with a message when the chosen file already exists, and clears the message
            // otherwise.
            this.firmDestinationFilePicker.Validated += this.ValidatingConfigDataBaseFilePickerWithMessage;
            this.configDestinationFilePicker.Validated += this.ValidatingConfigDataBaseFilePickerWithMessage;
        }

        void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens SiteIBardPL through the presenter's context with an empty second argument,
            // whichever link or image raised the event.
            var runner = new Optima.Common.Helpers.UrlRunner(presenter.Context);
            runner.Run(SiteIBardPL, "");
        }
        protected void Initialize_page_backupContent()
        {
        }

        /// <summary>
        /// Pushes the new radio choice into the presenter, then reads the presenter back so the
        /// credential boxes follow it. For example, on the server page choosing value 2 sets
        /// NoTrustedConnection to !(2==1), which is true. SetPageData then sets both text boxes'
        /// ReadOnly to !true, which makes them editable.
        /// </summary>
        private void OnRadio_CheckedChanged(object a, EventArgs b)
        {
            this.UpdatePageData(PageIndex);
            this.SetPageData(PageIndex);
        }

        private void OnConfigServerServer_Validated(object sender, EventArgs e)
        {
            // Passes its own name to Write2Log and does nothing else.
            Write2Log("OnConfigServerServer_Validated");
        }

        /// <summary>
        /// EndAddPage attaches this handler. It replaces the wizard's own page order: whichever
        /// page the wizard was heading to, b.Page is overwritten with activePages at the new
        /// PageIndex. That way only added pages are shown, in AddPage order.
        /// </summary>
        private void OnSelectedPageChanging(object a, WizardPageChangingEventArgs b)
        {
            if (b.Direction == Direction.Forward)
            {
                // The current page's controls are committed to the presenter first, so
                // ValidatePage checks the values the user just entered.
                this.UpdatePageData(this.PageIndex);
                Write2Log("Start OnSelectedPageChanging");

                bool isValid = false;
                try
                {
                    isValid = ValidatePage(this.PageIndex);
                }
                catch (Exception ee)
                {
                    // A validation exception is shown to the user and treated as a failed check,
                    // so the wizard stays on the current page instead of failing.
                    isValid = false;
                    presenter.Context.MessageShower.ShowMessage(ee);
                }
                Write2Log(string.Format("stop OnSelectedPageChanging({0})", isValid));
                b.Cancel = !isValid;

                if (!isValid)
                {
                    // Cancel alone is not relied on; the target is also pinned to the current
                    // active page.
                    b.Page = this.getCurrentPage();
                    return;
                }

                // OnNextPage runs for the page being left, before the index moves. The name of the
                // page being entered is then pushed so GetPageIndex_Backward can find it.
                this.OnNextPage(this.PageIndex);
                this.PageIndex = this.PageIndex + 1;
                PageStack.Push(activePages[PageIndex].Name);
                this.OnBeforeShowPage();
            }
            else if (b.Direction == Direction.Backward)
            {
                {
                    // Going back drops the current page's name and moves the index one step down.
                    // The page's data is not committed first, unlike a forward move.
                    PageStack.Pop();
                    this.PageIndex = this.PageIndex - 1;
                }
            }
            // Runs for both directions and for a rejected forward move, so the shown page always
            // reflects presenter state.
            SetPageData(this.PageIndex);

            b.Page = this.getCurrentPage();
            this.UpdateWizardButton();
        }

        private WizardPage getCurrentPage()
        {
            // Throws if PageIndex is outside activePages, for example before any page has been
            // added.
            return activePages[PageIndex];
        }

        protected virtual void UpdateCtrls()
        {
            // Commits the current page's controls to the presenter, then refills them from it.
            // This picks up values the presenter derived or normalised.
            UpdatePageData(this.PageIndex);
            SetPageData(this.PageIndex);
        }

        private void SetSpecialParentSize()
        {
        }



        protected override async void OnLoad(EventArgs e)
        {
            // In the designer the presenter and servers are not available, so the whole load path
            // is skipped.
            if (IsInDesignMode())
                return;
            base.OnLoad(e);
            this.SetSpecialParentSize();
            this.UpdateCtrls();

            // A quick first list so the user sees local servers right away. The full list is
            // fetched below and replaces it.
            var sqlServerNames = presenter.LocalSqlServerDataSource();

            drop_configServerServerNames.DataSource = sqlServerNames;
            // A configured server name wins. Otherwise the first local server is preselected, and
            // an empty list leaves the selection untouched.
            if (presenter.ConfigBaseServer != String.Empty)
                drop_configServerServerNames.EditValue = presenter.ConfigBaseServer;
            else if (sqlServerNames.Count > 0)
                drop_configServerServerNames.SelectedIndex = 0;

            // The server shown in the drop-down is tested before the slow search for all servers
            // starts.
            await presenter.TestSqlServer(drop_configServerServerNames.Text);
            var sqlserverDataSource = await presenter.SqlServerDataSourceAsync(this.FormCancellationTokenSource.Token);

            // If the form's token was cancelled during the search, the method returns without
            // touching the controls.
            if (this.FormCancellationTokenSource.IsCancellationRequested)
                return;
            drop_configServerServerNames.DataSource = sqlserverDataSource;
            // Marks the full list as loaded and hides any waiting hint that OnPageChanged showed
            // on the server page.
            setServerNamesResult = true;
            toolTipController.HideHint();
        }

        /// <summary>
        /// async void event handler. Controls are read into the presenter synchronously, and
        /// ValidateData runs on the UI thread too.
        /// </summary>
        protected async void OnWizardControls_EditValueChanged(object sender, EventArgs e)
        {
            Write2Log("OnConfigServerServer_Validated");

            // Every edit is committed to the presenter at once. AllowNext and ValidateData
            // therefore see the new value, and on the database-name page each keystroke also runs
            // CheckFirmDatabaseExisting.
            this.UpdatePageData(PageIndex);

            // On the server page a changed server or credential resets the presenter's SQL
            // settings before ValidateData re-tests the server.
            if (this.activePages[this.PageIndex] == this.page_ConfigServer)
                presenter.ResetSqlSettings();

            this.UpdateWizardButton();

            Write2Log("OnConfigServerServer_Validated ->> await ValidateData(PageIndex);");
            // ValidateData runs on the UI thread, since it reads the drop-down's Text.
            await this.ValidateData(this.PageIndex);

            Write2Log("OnConfigServerServer_Validated ->> SetPageData(PageIndex);");
            // After the async test, controls are refilled from the presenter and the buttons
            // recomputed, so Next reflects the new test result.
            this.UpdateCtrls();
            this.UpdateWizardButton();
        }

        private void OnWizardCancelClick(object a, CancelEventArgs b)
        {
            // Cancel closes the form immediately, with no confirmation and no check of the page
            // state.
            Close();
        }

        private void OnWizardFinishClick(object a, CancelEventArgs b)
        {
        }

        private void OnWizardButtonClicked(object a, WizardCommandButtonClickEventArgs b)
        {
        }

        private void OnCustomizeButtons(object a, CustomizeCommandButtonsEventArgs b)
        {
            if (DesignMode)
                return;

            // Finish is visible only on the last active page and Next on every other page, so they
            // never show together. Back is hidden on the first page.
            b.HelpButton.Visible = false;
            b.CancelButton.Visible = true;

            b.FinishButton.Visible = IsLastPage();
            b.PrevButton.Visible = !IsFirstPage();
            b.NextButton.Visible = !IsLastPage();

            UpdateWizardButton();

            UpdateWizardButtonFocus(b);

            // Button positions are computed once from the wizard width and the Next button size,
            // then pinned. For example, with a wizard 600 wide and Next 75 wide, Next and Finish
            // go to x=500, Back to x=400, and Cancel to x=20. All of them use Next's y.
            if (WizardPage1_NextButton_Location.X == 0 && WizardPage1_NextButton_Location.Y == 0)
                WizardPage1_NextButton_Location = new Point(mainWizard.Size.Width - (b.NextButton.Size.Width + 25), b.NextButton.Location.Y);
            if (WizardPage1_PreviousButton_Location.X == 0 && WizardPage1_PreviousButton_Location.Y == 0)
                WizardPage1_PreviousButton_Location = new Point(mainWizard.Size.Width - 2 * (b.NextButton.Size.Width + 25), b.NextButton.Location.Y);
            if (WizardPage1_FinishButton_Location.X == 0 && WizardPage1_FinishButton_Location.Y == 0)
                WizardPage1_FinishButton_Location = new Point(mainWizard.Size.Width - (b.NextButton.Size.Width + 25), b.NextButton.Location.Y);
            if (WizardPage1_CancelButton_Location.X == 0 && WizardPage1_CancelButton_Location.Y == 0)
                WizardPage1_CancelButton_Location = new Point(20, b.NextButton.Location.Y);

            b.NextButton.Location = WizardPage1_NextButton_Location;
            b.PrevButton.Location = WizardPage1_PreviousButton_Location;
            b.FinishButton.Location = WizardPage1_FinishButton_Location;
            b.CancelButton.Location = WizardPage1_CancelButton_Location;
        }

        /// <summary>
        /// An async void method. The Allow values are set after AllowNext completes. The base
        /// AllowNext never awaits, so all four are set before this call returns, but an override
        /// that truly awaits would delay them.
        /// </summary>
        protected async void UpdateWizardButton()
        {
            var selectedPage = this.getCurrentPage();
            if (selectedPage != null)
            {
                selectedPage.AllowNext = await AllowNext();
                selectedPage.AllowCancel = AllowCancel();
                selectedPage.AllowFinish = AllowFinish();
                selectedPage.AllowBack = AllowBack();
            }

        }

        protected void UpdateWizardButtonFocus(CustomizeCommandButtonsEventArgs e)
        {
            var selectedPage = this.getCurrentPage();
            if (selectedPage != null)
            {
                // The Enter key goes to the first visible and enabled button in the order Finish,
                // Next, Back, Cancel. If none qualifies, no accept button is set.
                if (e.FinishButton.Button.Visible == true && e.FinishButton.Button.Enabled == true)
                    this.AcceptButton = e.FinishButton.Button;
                else if (e.NextButton.Button.Visible == true && e.NextButton.Button.Enabled == true)
                    this.AcceptButton = e.NextButton.Button;
                else if (e.PrevButton.Button.Visible == true && e.PrevButton.Button.Enabled == true)
                    this.AcceptButton = e.PrevButton.Button;
                else if (e.CancelButton.Button.Visible == true && e.CancelButton.Button.Enabled == true)
                    this.AcceptButton = e.CancelButton.Button;
                else
                    this.AcceptButton = null;
            }
        }

        protected virtual async Task<bool> AllowNext()
        {
            // There is no Next on the last page, so it is disabled whatever the page's state.
            if (IsLastPage()) return false;

            var allow = true;
            var selectedPage = getCurrentPage();
            // Each page enables Next only when its input is present: a server name, a database
            // name, an existing source file, a destination path, or a ticked confirmation box.
            // Pages with no branch here always allow Next.
            if (selectedPage == page_ConfigServer)
                allow = drop_configServerServerNames.Text.Length != 0;
            else if (selectedPage == page_DatabaseName)
                allow = !String.IsNullOrEmpty(text_databaseName.Text);
            else if (selectedPage == page_SourceFileName)
            {
                // Existence is checked before emptiness. For a remote server this asks the
                // presenter on every button update.
                if (!SourceFileExists())
                    allow = false;
                else if (String.IsNullOrEmpty(sourceFilePicker.SelectedPath))
                    allow = false;
            }
            else if (selectedPage == page_FirmDestinationFileName)
            {
                if (String.IsNullOrEmpty(firmDestinationFilePicker.SelectedPath))
                    allow = false;
            }
            else if (selectedPage == page_ConfigDestinationFileName)
            {
                if (String.IsNullOrEmpty(configDestinationFilePicker.SelectedPath))
                    allow = false;
            }
            else if (selectedPage == page_RestoreConfirmation)
                allow = check_YesRestoreBackup.Checked;
            else if (selectedPage == page_NoErpBaseRestoreConfirmation)
                allow = check_NoErpBaseYesRestoreBackup.Checked;

            return allow;
        }

        protected virtual bool AllowCancel()
        {
            return true;
        }

        protected virtual bool AllowFinish()
        {
            return true;
        }
        protected virtual bool AllowBack()
        {
            // Back is blocked only on the first active page.
            if (IsFirstPage()) return false;

            return true;
        }


        private Control GetControlNext()
        {
            // Finds the Next button among the wizard's child controls by matching its text against
            // the wizard's NextText. Returns null if no child has that text.
            foreach (Control ctrl in mainWizard.Controls)
                if (ctrl.Text == mainWizard.NextText)
                    return ctrl;
            return null;

        }

        private Control GetControlPrevious()
        {
            // Same search as GetControlNext, matching against PreviousText.
            foreach (Control ctrl in mainWizard.Controls)
                if (ctrl.Text == mainWizard.PreviousText)
                    return ctrl;
            return null;
        }

        public void ClearPages()
        {

        }

        protected bool IsFirstPage()
        {
            // With an empty list, index 0 still counts as the first page.
            return (pageIndex == 0);
        }

        protected bool IsLastPage()
        {
            // With no active pages, Count - 1 is -1, so no index counts as last.
            return ((activePages.Count - 1) == pageIndex);
        }

        /// <summary>
        /// The order of calls sets the order in which the wizard shows pages. A page added twice
        /// appears twice, and name lookups find its first position. The last three enum values add
        /// no page. PageFinal adds page_RestoreFirmStartPage.
        /// </summary>
        public virtual void AddPage(WizardPagesEnum page)
        {
            switch (page)
            {
                case WizardPagesEnum.PageFinal:
                    activePages.Add(this.page_RestoreFirmStartPage);
                    break;
                case WizardPagesEnum.PageNoErpDatabase:
                    activePages.Add(this.page_NoErpBaseRestoreConfirmation);
                    break;
                case WizardPagesEnum.PageConfigServer:
                    activePages.Add(page_ConfigServer);
                    break;
                case WizardPagesEnum.PageSourceFileName:
                    activePages.Add(page_SourceFileName);
                    break;
                case WizardPagesEnum.PageFirmDestinationFileName:
                    activePages.Add(this.page_FirmDestinationFileName);
                    break;
                case WizardPagesEnum.PageConfigDestinationFileName:
                    activePages.Add(this.page_ConfigDestinationFileName);
                    break;
                case WizardPagesEnum.PageAutenticationMethod:
                    activePages.Add(this.page_ServerAutenticationMethod);
                    break;
                case WizardPagesEnum.PageConfigAutentication:
                    activePages.Add(this.page_ServerConfigAutenticationMethod);
                    break;
                case WizardPagesEnum.PageConfirmation:
                    activePages.Add(this.page_RestoreConfirmation);
                    break;
                case WizardPagesEnum.PageDatabaseName:
                    activePages.Add(page_DatabaseName);
                    break;
                case WizardPagesEnum.PageFirmParams:
                    activePages.Add(page_Summary);
                    break;
                case WizardPagesEnum.PageStartBackup:
                    activePages.Add(page_backupFirmStartPage);
                    break;
                case WizardPagesEnum.PageContentBackup:
                    activePages.Add(this.page_backupContent);
                    break;
                case WizardPagesEnum.PageLocalBackupOrIBard:
                    activePages.Add(this.page_backupLocalOrIBard);
                    break;
                case WizardPagesEnum.PageBackupVerify:
                    activePages.Add(page_backupVerify);
                    break;
                case WizardPagesEnum.PageSummaryBackup:
                    activePages.Add(page_backupSummary);
                    break;
                case WizardPagesEnum.PageExterior:
                    break;
                case WizardPagesEnum.PageMoveProgressBarCapabilities:
                    break;
                case WizardPagesEnum.PageRestrictNextPrevButton:
                    break;
            }
        }

        void page_pageConfigServer_nextPage()
        {
        }

        void page_pageAutenticationMethod_nextPage()
        {
        }

        void page_pageConfigAutentication_nextPage()
        {
        }

        void page_pageConfirmation_nextPage()
        {
        }

        void page_pageSourceFileName_nextPage()
        {
            // Leaving the source-file page asks the presenter to check the chosen backup file. It
            // runs after ValidatePage has passed for that page.
            presenter.CheckFirmFile();
        }

        /// <summary>
        /// Called from OnSelectedPageChanging only after the page passed ValidatePage. Of the pages
        /// listed here, only the source-file page does any work.
        /// </summary>
        protected virtual void OnNextPage(int page)
        {
            if (page_ConfigServer == activePages[page])
            {
                page_pageConfigServer_nextPage();
            }

            else if (page_ServerAutenticationMethod == activePages[page])
            {
                page_pageAutenticationMethod_nextPage();
            }
            else if (page_ServerConfigAutenticationMethod == activePages[page])
            {
                page_pageConfigAutentication_nextPage();
            }
            else if (page_RestoreConfirmation == activePages[page])
            {
                page_pageConfirmation_nextPage();
            }
            else if (page_SourceFileName == activePages[page])
            {
                page_pageSourceFileName_nextPage();
            }

            else if (page_FirmDestinationFileName == activePages[page])
            {
            }

            else if (page_ConfigDestinationFileName == activePages[page])
            {

            }
        }
        private void SetPageData_pageConfigServer()
        {
            Write2Log("SetPageData_pageConfigServer");

            // The credentials group and its caption are hidden when the server test passed and the
            // operator is SA. Otherwise both are shown.
            if (presenter.SqlServerOk && presenter.SAOperator)
                group_Uprawnienia.Visible = label_uprawnieni.Visible = false;
            else
                group_Uprawnienia.Visible = label_uprawnieni.Visible = true;

            // Radio value 2 means SQL login and 1 means Windows authentication, matching the item
            // values set in InitializeComponent. Convert.ToInt32 turns a null EditValue into 0, so
            // an unset group always gets a value here.
            var authentication_type = presenter.NoTrustedConnection ? 2 : 1;
            // Writing only when the value differs skips a write when the group already matches. A
            // write raises EditValueChanged, which runs OnRadio_CheckedChanged and therefore
            // UpdatePageData and SetPageData again.
            if (authentication_type != Convert.ToInt32(group_pageConfigServer_autentication.EditValue))
                group_pageConfigServer_autentication.EditValue = authentication_type;

            // The login boxes are editable only for SQL login.
            text_serverPassword.ReadOnly = text_serverUserName.ReadOnly = !presenter.NoTrustedConnection;

            label_configServerErpName.Text = string.Format(global::Priteno.Common.View.WinForms.Properties.Wizardy.EnterDatabaseServerName, presenter.ErpName);          
        }

        protected virtual void SetPageData(int page)
        {
            if (page_ConfigServer == activePages[page])
            {
                this.SetPageData_pageConfigServer();
            }
            else if (page_ServerAutenticationMethod == activePages[page])
            {
                var authentication_type = presenter.NoTrustedConnectionFirm ? 2 : 1;
                if (authentication_type != Convert.ToInt32(group_Server_Autentication.EditValue))
                    group_Server_Autentication.EditValue = authentication_type;

                text_Server_UserName.ReadOnly = text_Server_Password.ReadOnly = !presenter.NoTrustedConnectionFirm;

                // Stored login values are loaded only for SQL login. With Windows authentication
                // the boxes keep whatever text they had but stay read-only.
                if (presenter.NoTrustedConnectionFirm)
                {
                    text_Server_UserName.Text = presenter.GetUserNameFirm();
                    text_Server_Password.Text = presenter.GetPasswordFirm();
                }
            }
            else if (page_ServerConfigAutenticationMethod == activePages[page])
            {
                var authentication_type = presenter.NoTrustedConnectionConfig ? 2 : 1;
                if (authentication_type != Convert.ToInt32(group_ServerConfig_Autentication.EditValue))
                    group_ServerConfig_Autentication.EditValue = authentication_type;

                text_ServerConfig_UserName.ReadOnly = text_ServerConfig_Password.ReadOnly = !presenter.NoTrustedConnectionConfig;

                if (presenter.NoTrustedConnectionConfig)
                {
                    text_ServerConfig_UserName.Text = presenter.GetUserNameConfig();
                    text_ServerConfig_Password.Text = presenter.GetPasswordConfig();
                }


            }
            else if (page_RestoreConfirmation == activePages[page])
            {
            }
            else if (page_DatabaseName == activePages[page])
            {
                text_databaseName.Text = presenter.FirmBaseName;
                text_databaseDescription.Text = presenter.DatabaseDescription;
            }
            else if (page_SourceFileName == activePages[page])
            {
                // A typed path is checked for existence on this machine only when the server is
                // local. A remote server's paths are checked through the presenter in
                // SourceFileExists.
                sourceFilePicker.ValidateSelectedPath = presenter.GetServerIsLocal(presenter.FirmBaseServer);
                sourceFilePicker.SelectedPath = presenter.FirmFileName;
            }
            else if (page_Summary == activePages[page])
            {
                // These labels use AutoEllipsis, so each value is also set as the tooltip to show
                // the full text when it is cut off.
                label_configInfo_Value.Text = presenter.DatabaseDescription;
                label_configInfo_Value.ToolTip = presenter.DatabaseDescription;
                label_configServerSql_value.Text = presenter.FirmBaseServer;
                label_configServerSql_value.ToolTip = presenter.FirmBaseServer;
                label_configDatabaseName_Value.Text = presenter.FirmBaseName;
                label_configDatabaseName_Value.ToolTip = presenter.FirmBaseName;
                label_configBackapFileName_Value.Text = presenter.FirmFileName;
                label_configBackapFileName_Value.ToolTip = presenter.FirmFileName;
                check_disableAnotherOperator.Checked = presenter.DisableAnotherOperator;
            }
            else if (page_backupVerify == activePages[page])
            {
                checkBackUpVerify.Checked = presenter.VerifyDatabase;

            }else if(page_backupSummary == activePages[page])
            {
                // Parts left out of the backup show "---". OnlyConfig blanks the database and file
                // name, OnlyMain blanks the configuration entries, and MainAndConfig fills all
                // four.
                if (presenter.BackupMode != BaseSheetPresenter.BackupModeEnum.OnlyConfig)
                {
                    label_BackupSummary_Database.Text = presenter.FirmBaseName; 
                    label_BackupSummary_FileName.Text = presenter.FirmFileName;
                }
                else
                {
                    label_BackupSummary_Database.Text = "---";
                    label_BackupSummary_FileName.Text = "---";
                }
                if (presenter.BackupMode != BaseSheetPresenter.BackupModeEnum.OnlyMain)
                {
                    label_BackupSummary_Configuration.Text = presenter.ConfigBaseName;
                    label_BackupSummary_Configuration_FileName.Text = presenter.ConfigFileName;
                }
                else
                {
                    label_BackupSummary_Configuration.Text = "---";
                    label_BackupSummary_Configuration_FileName.Text = "---";
                }
                label_BackupSummary_Info.Text = "";
            }
            else if (page_backupContent == activePages[page])
            {
                // The enum's integer value must match the radio item values 0, 1 and 2 set in
                // InitializeComponent for MainAndConfig, OnlyMain and OnlyConfig.
                this.radioBackupMode.EditValue = Convert.ToInt32( presenter.BackupMode);
            }
            else if (page_FirmDestinationFileName == activePages[page]) 
            {
                // A destination is a file to be created, so path validation is turned off before
                // the presenter's file name is loaded.
                firmDestinationFilePicker.ValidateSelectedPath = false;
                firmDestinationFilePicker.SelectedPath = presenter.FirmFileName;
            }
            else if (page_ConfigDestinationFileName == activePages[page])
            {
                configDestinationFilePicker.ValidateSelectedPath = false;
                configDestinationFilePicker.SelectedPath = presenter.ConfigFileName;
            }
        }

        protected virtual bool ValidatePage(int page)
        {
            var result = true;
            if (page_ConfigServer == activePages[page])
            {
                // CheckServerName updates the presenter's state first; the page passes only if the
                // server then reports OK.
                presenter.CheckServerName();
                result = presenter.SqlServerOk;
            }
            else if (page_ServerAutenticationMethod == activePages[page])
            {
                result = presenter.CheckServerFirm(true);
            }
            else if (page_ServerConfigAutenticationMethod == activePages[page])
            {
                result = presenter.CheckServerConfig(true);
            }
            else if (page_RestoreConfirmation == activePages[page])
            {
            }
            else if (page_DatabaseName == activePages[page])
            {
                // Pages without a branch, and the restore confirmation page, always pass. Their
                // gating is done by AllowNext instead.
                result = text_databaseName.Text != String.Empty;
            }
            else if (page_SourceFileName == activePages[page])
            {
                result = sourceFilePicker.SelectedPath != String.Empty;
            }
            else if (page_FirmDestinationFileName == activePages[page]) 
            {
                result = firmDestinationFilePicker.SelectedPath != String.Empty;
            }
            else if (page_ConfigDestinationFileName == activePages[page])
            {
                result = configDestinationFilePicker.SelectedPath != String.Empty;
            }

            return result;
        }

        private void UpdatePageData_pageConfigServer()
        {
            Write2Log("UpdatePageData_pageConfigServer");
            // The drop-down's typed text is used rather than its selected item, so a name not in
            // the list still reaches the presenter.
            presenter.DataBaseServer = drop_configServerServerNames.Text;
            // Only radio value 1 means a trusted connection. Value 2, or an unset group that
            // converts to 0, turns on SQL login.
            presenter.NoTrustedConnection = !(Convert.ToInt32(group_pageConfigServer_autentication.EditValue) == 1);
            presenter.User = text_serverUserName.Text;
            presenter.Password = text_serverPassword.Text;
        }
        protected virtual void UpdatePageData(int page)
        {
            if (page_ConfigServer == activePages[page])
            {
                UpdatePageData_pageConfigServer();
            }
            else if (page_ServerAutenticationMethod == activePages[page])
            {
                // The firm authentication choice is copied into the general and the config
                // settings too. A config authentication page shown afterwards starts from the same
                // choice until the user changes it.
                presenter.NoTrustedConnectionFirm = !(Convert.ToInt32(group_Server_Autentication.EditValue) == 1);
                presenter.NoTrustedConnection = presenter.NoTrustedConnectionFirm;
                presenter.User = text_Server_UserName.Text;
                presenter.Password = text_Server_Password.Text;
                presenter.NoTrustedConnectionConfig = presenter.NoTrustedConnectionFirm;
                presenter.UserConfig = presenter.User;
                presenter.PasswordConfig = presenter.Password;
            }
            else if (page_ServerConfigAutenticationMethod == activePages[page])
            {
                presenter.NoTrustedConnectionConfig = !(Convert.ToInt32(group_ServerConfig_Autentication.EditValue) == 1);
                presenter.UserConfig = text_ServerConfig_UserName.Text;
                presenter.PasswordConfig = text_ServerConfig_Password.Text;
            }
            else if (page_RestoreConfirmation == activePages[page])
            {
                presenter.ReplaceDatabase = check_YesRestoreBackup.Checked;
            }
            else if (page_DatabaseName == activePages[page])
            {
                presenter.FirmBaseName = text_databaseName.Text;
                presenter.DatabaseDescription = text_databaseDescription.Text;
                // Runs on every commit of this page, and so on every edit of the database name,
                // through OnWizardControls_EditValueChanged.
                presenter.CheckFirmDatabaseExisting();
            }
            else if (page_SourceFileName == activePages[page])
            {
                presenter.FirmFileName = sourceFilePicker.SelectedPath;
            }
            else if (page_FirmDestinationFileName == activePages[page]) 
            {
                presenter.FirmFileName = firmDestinationFilePicker.SelectedPath;
            }
            else if (page_ConfigDestinationFileName == activePages[page])
            {
                presenter.ConfigFileName = configDestinationFilePicker.SelectedPath;
            }
            else if (page_Summary == activePages[page])
            {
                presenter.DisableAnotherOperator = check_disableAnotherOperator.Checked;
            }
            else if (page_backupVerify == activePages[page])
            {
                presenter.VerifyDatabase = checkBackUpVerify.Checked;

            }
            else if (page_backupContent == activePages[page])
            {
                // Relies on the selected item's value being a boxed integer 0 to 2 that matches a
                // BackupModeEnum value.
                presenter.BackupMode = (Optima.Common.View.Presenters.BaseSheetPresenter.BackupModeEnum)this.radioBackupMode.EditValue;
            }


        }

        public virtual void OnBeforeShowPage()
        {
        }
        /// <summary>
		/// Occurs when the selected page is changed.
		/// </summary>
		public virtual void OnPageChanged(WizardPage page, Direction direction)
        {
            // While the full server list is still loading, showing the server page pops a waiting
            // hint next to the drop-down. Any other page hides it.
            if (this.page_ConfigServer == page)
            {
                if (setServerNamesResult == false) toolTipController.ShowHint(global::Priteno.Common.View.WinForms.Properties.Wizardy.WaitingForServerNames, drop_configServerServerNames, DevExpress.Utils.ToolTipLocation.LeftBottom);
            }
            else toolTipController.HideHint();
        }
        /// <summary>
		/// Occurs when the EndAddPage method of the WizardControl is called.
		/// </summary>
		public void EndAddPage()
        {
            // With no active pages, nothing is selected and the navigation handlers are not
            // attached, so the wizard's own page order applies.
            if (this.activePages.Count > 0)
            {
                // The first page is filled and pushed onto PageStack before the handlers are
                // attached. This initial selection therefore does not pass through
                // OnSelectedPageChanging.
                SetPageData(0);
                mainWizard.SelectedPage = this.activePages[0];
                PageStack.Push(activePages[0].Name);
                mainWizard.SelectedPageChanging += new WizardPageChangingEventHandler(this.OnSelectedPageChanging);
                mainWizard.SelectedPageChanged += (sender, e) => OnPageChanged(e.Page as WizardPage, e.Direction);
            }
        }

        private void OnDatabaseNewCustomChoice(object sender, EventArgs e)
        {
        }

        protected virtual async Task<bool> ValidateData(int page)
        {
            if (this.page_ConfigServer == activePages[page])
            {
                // Only the server page does async work here: it re-tests the typed server. The
                // result is always true; the test's outcome reaches the UI through the presenter's
                // state in UpdateCtrls and AllowNext.
                await presenter.TestSqlServer(drop_configServerServerNames.Text);                    
            }
            else if (this.page_ServerAutenticationMethod == activePages[page])
            {
                
            }
            else if (this.page_RestoreConfirmation == activePages[page])
            {
                
            }

            return true;
        }

        public object Firm
        {
            get
            {
                return presenter.Firma;
            }

        }

        public AuthorizationManager AuthorizationManager
        {
            get
            {
                if ((authorizationManager == null) && (presenter != null))
                    authorizationManager = new AuthorizationManager(presenter.Context);

                return authorizationManager;
            }
        }

        public IStartStopMailThread StartStopMailThread
        {
            get
            {
                // Non-null only when the object assigned to MainView implements
                // IStartStopMailThread.
                if (MainView is IStartStopMailThread)
                    return MainView as IStartStopMailThread;

                return null;
            }
        }

        public object MainView
        {
            get { return mainView; }
            set { mainView = value; }
        }

        public virtual void DoAction()
        {
        }

        public bool IsForwardMove(int currentPageIndex, int newPageIndex)
        {
            // For example, moving from index 2 to 3 is forward, and staying on 2 is not.
            return currentPageIndex < newPageIndex;
        }

        public void SetTextError(IErrorControl control, string errorMessage, bool isError)
        {
            // A null control is ignored. isError true sets the message, and false removes every
            // message from the control.
            if (control != null)
            {
                if (isError)
                    (control as IErrorControl).SetErrorMessage(errorMessage);
                else
                    (control as IErrorControl).RemoveAllErrorMessages();
            }
        }

        void OnSourceFilePicker_DialogShowing(object a, CancelEventArgs b)
        {
            // For a remote server the local file dialog is cancelled and a server-side file
            // browser opens instead. The XpCmdShellUnlocker stays in scope only while that browser
            // is open.
            if (!presenter.GetServerIsLocal(presenter.FirmBaseServer))
            {
                b.Cancel = true;
                var conn = presenter.OpenADOConnection(false, false);
                using(new XpCmdShellUnlocker(conn, true))
                {                
                    ISqlFileServerDialog sfdView = Context.ViewManager.CreateView(ViewId.SqlFileServerDialog) as ISqlFileServerDialog;
                    sfdView.Connection = presenter.OpenADOConnection(false, false);
                    if(Context.ViewManager.ShowModalDialog(this, sfdView as OpForm) == DialogResult.OK)
                    {
                        // The picker is updated only when the browser returns OK. Cancelling
                        // leaves the previous path.
                        sourceFilePicker.SelectedPath = sfdView.SelectedPath;
                    }
                }
            }
            else
            {
                b.Cancel = false;
            }
        }
        void OnDestFilePicker_DialogShowing(object a, CancelEventArgs b)
        {
            if (!presenter.GetServerIsLocal(presenter.FirmBaseServer))
            {
                b.Cancel = true;
                var conn = presenter.OpenADOConnection(false, false);
                using (new XpCmdShellUnlocker(conn, true))
                {
                    ISqlFileServerDialog sfdView = Context.ViewManager.CreateView(ViewId.SqlFileServerDialog) as ISqlFileServerDialog;
                    // The firm authentication mode is set before the browser's connection is
                    // opened, so that connection uses it. The unlocker's connection was opened
                    // before this assignment.
                    presenter.NoTrustedConnection = presenter.NoTrustedConnectionFirm;
                    sfdView.Connection = presenter.OpenADOConnection(false, false);
                    // The current path is passed in so the browser starts from the file name
                    // already chosen.
                    sfdView.DestinationFileName = firmDestinationFilePicker.SelectedPath;
                    if (Context.ViewManager.ShowModalDialog(this, sfdView as OpForm) == DialogResult.OK)
                    {
                        firmDestinationFilePicker.SelectedPath = sfdView.SelectedPath;
                    }
                }
            }
            else
            {
                b.Cancel = false;
            }
        }

        void btnconfigFilePath_DialogShowing(object a, CancelEventArgs b)
        {
            // Same flow as the firm destination, but against the config server: the first
            // OpenADOConnection argument is true, and the config authentication mode is used.
            if (!presenter.GetServerIsLocal(presenter.ConfigBaseServer))
            {
                b.Cancel = true;
                var conn = presenter.OpenADOConnection(true, false);
                using(new XpCmdShellUnlocker(conn, true))
                {                
                    ISqlFileServerDialog sfdView = Context.ViewManager.CreateView(ViewId.SqlFileServerDialog) as ISqlFileServerDialog;
                    presenter.NoTrustedConnection = presenter.NoTrustedConnectionConfig;
                    sfdView.Connection = presenter.OpenADOConnection(true, false);
                    sfdView.DestinationFileName = configDestinationFilePicker.SelectedPath;
                    if (Context.ViewManager.ShowModalDialog(this, sfdView as OpForm) == DialogResult.OK)
                    {
                        configDestinationFilePicker.SelectedPath = sfdView.SelectedPath;
                    }
                }
            }
            else
            {
                b.Cancel = false;
            }
        }

        bool SourceFileExists()
        {
            var result = false;
            // A remote server's file is checked through the presenter (false marks the firm
            // server); a local one is checked by the picker on this machine.
            if (!presenter.GetServerIsLocal(presenter.FirmBaseServer))
                result = presenter.FileOnServerExists(sourceFilePicker.SelectedPath, false);
            else
                result = sourceFilePicker.FileExists();

            return result;
        }

        bool DestinationFileExists(OpMultiSourceFilePicker picker, bool isConfig)
        {
            var result = false;

            // isConfig picks which server, and which presenter check, decides existence.
            var ServerForChecking = isConfig ?  presenter.ConfigBaseServer : presenter.FirmBaseServer;
            if (!presenter.GetServerIsLocal(ServerForChecking))
                result = presenter.FileOnServerExists(picker.SelectedPath, isConfig);
            else
                result = picker.FileExists();

            return result;
        }

        private void ValidatingConfigDataBaseFilePickerWithMessage(object sender, EventArgs e)
        {
            var control = sender as OpMultiSourceFilePicker;
            // Whether the sender is the config picker is decided by reference, so the right server
            // is checked for each picker.
            var isConfig = this.configDestinationFilePicker == control;
            if (control != null)
            {
                var result = DestinationFileExists(control, isConfig);

                // Here "error" means the file already exists. The message is shown when
                // DestinationFileExists is true and cleared otherwise.
                SetTextError(control, global::Priteno.Common.View.WinForms.Properties.Wizardy.FileExists, result);
            }
        }


        public Boolean ShowDatabaseNameMessage(string _databaseName)
        {
            // The database name fills message parameter "1".
            return ShowOptimaMessage(OptimaMessageId.DatabaseExists, new MessageParameter("1", _databaseName));
        }

        public Stack<string> PageStack
        {
            get
            {
                // Created on first use. Setting null makes the next read create a new empty stack.
                if (pageStack == null)
                    pageStack = new Stack<string>();

                return pageStack;
            }
            set
            {
                pageStack = value;
            }
        }

        public OpRadioGroupItem BackupModeOnlyConfig
        {
            get{ return backupModeOnlyConfig; }
        }
        #region IBaseSheet Members

        public void RestartAsAdmin(string userWrittenServerName, string serverName)
        {
            presenter.Context.MessageShower.ShowMessage(OptimaMessageId.SQLSeverNameChanged, userWrittenServerName, serverName);
            // The outermost caller form is found before anything closes, since both this form and
            // that one are closed next.
            Form _firstCallerForm = FindCallerView();

            this.Close();
            _firstCallerForm?.Close();
            // Starts a new copy of the same executable with the runas verb; the verb takes effect
            // only with UseShellExecute set to true. This method does not end the current process
            // itself.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = System.Windows.Forms.Application.ExecutablePath;
            p.StartInfo.Verb = "runas"; // nazwa akcji otwarcia nowego procesu z uprawnieniami podniesionymi

            p.StartInfo.UseShellExecute = true;
            p.Start();
        }

        private Form FindCallerView()
        {
            // First follows CallerView links to the view that opened the chain, then ParentForm
            // links to its top form. For example, if this form was opened by form A, which sits
            // inside form B, the result is B.
            OpForm view = this;
            while (view.CallerView != null)
            {
                view = view.CallerView;
            }
            Form form = view;

            while (form.ParentForm != null)
            {
                form = form.ParentForm;
            }
            return form;
        }
        #endregion
        /// <summary>
        /// The body is empty, so every Write2Log call in this class has no effect.
        /// </summary>
        protected void Write2Log(string _line)
        {
        }
    }
}
