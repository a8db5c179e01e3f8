/*
 * Runs a multi-step wizard dialog where the user picks a SQL server and credentials and confirms a
 * backup restore; the page sequence is chosen at run time. Pages are appended with AddPage in
 * display order, and EndAddPage then selects the first one and attaches the page-change handlers.
 * Navigation keeps three things in step: pageIndex into activePages, the PageStack of visited page
 * names, and the wizard control's selected page. Each step copies controls into the presenter
 * (UpdatePageData), validates, copies presenter state back into controls (SetPageData), and
 * recomputes button flags. OnLoad fills the server drop-down asynchronously.
 */
using Optima.Common.Extensions;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using System.Threading.Tasks;

using DevExpress.Utils;
using System.Drawing;
using Optima.Common.View.WinForms.Components;
using DevExpress.XtraWizard;

namespace Optima.Common.View.WinForms.Wizardy
{
    public partial class BaseSheet : OpForm, IBaseSheet
    {
        #region Private Members
        /// <summary>
        /// Button locations are cached on the first OnCustomizeCommandButtons call, and the point
        /// (0,0) means "not computed yet".
        /// </summary>
        private Point buttonNextPosition = new Point();
        private Point buttonPrevPosition = new Point();
        private Point buttonFinishPosition = new Point();
        private Point buttonCancelPosition = new Point();
        bool _finished = false;
        /// <summary>
        /// Set only after OnLoad has the full server list; until then OnPageChanged shows a waiting
        /// hint on the server drop-down.
        /// </summary>
        bool _readyToDownload = false;
        #endregion

        #region constructor
        /// <summary>
        /// Returns true when the hosting process is named devenv, so OnLoad can skip presenter and
        /// server work when the form is not running inside the application.
        /// </summary>
        public static bool IsInDesignMode()
        {
            return Process.GetCurrentProcess().ProcessName == "devenv";
        }

        public BaseSheet()
            : base()
        {
            InitializeComponent();
        }

        public BaseSheet(ViewContext context)
            : base(context)
        {
            InitializeComponent();
        }
        #endregion

        #region method
        /// <summary>
        /// Many members dereference this without a null check (Initialize, OnLoad, SetPageData,
        /// ValidatePage), so it must be set before the form is initialized or loaded; only
        /// OptimaAccess and OperatorId guard against null.
        /// </summary>
        protected BaseSheetPresenter presenter;

        public virtual void Open(object _parent)
        {
            ViewManager.ShowModalDialog(_parent as Form, this);
        }

        protected int pageIndex = 0;
        /// <summary>
        /// Every write to PageIndex, including PageIndex++ and PageIndex--, goes through this
        /// mapping. The base version returns 0 for any input, so overriding it decides which index
        /// navigation actually lands on.
        /// </summary>
        protected virtual int GetPageIndex(int value)
        {
            int result = 0;
            return result;
        }

        public int PageIndex
        {
            get { return pageIndex; }
            set
            {
                pageIndex = GetPageIndex(value);
            }
        }

        /// <summary>
        /// Finds the position in activePages of the page named on top of PageStack. Peek throws
        /// when the stack is empty, and First throws when no active page has that name.
        /// </summary>
        protected virtual int GetPageIndex_Backward(int value)
        {
            var page = PageStack.Peek();
            var indexPage = activePages.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.Name == page).Index;

            return indexPage;
        }

        public IOptimaAccess OptimaAccess
        {
            get { return presenter != null ? presenter.OptimaAccess : null; }
            set
            {
                if (presenter != null) presenter.OptimaAccess = value;
            }
        }

        public int OperatorId
        {
            get { return presenter != null ? presenter.OperatorID : 0; }
            set
            {
                if (presenter != null) presenter.OperatorID = value;
            }
        }

        public bool Finished
        {
            get { return _finished; }
            set { _finished = value; }
        }

        /// <summary>
        /// Ordered list of the pages this sheet actually shows. Indexes used by navigation refer to
        /// this list, not to mainWizard.Pages, which also contains page_firstFakePage.
        /// </summary>
        protected List<WizardPage> activePages = new List<WizardPage>();
        /// <summary>
        /// Starts activePages over with a new empty list, so any pages added before this call are
        /// discarded.
        /// </summary>
        public override void Initialize()
        {
            activePages = new List<WizardPage>();
            base.Initialize();
            UpdateCtrls();

            // The server drop-down reacts on Validating, not on each keystroke, and each checkbox
            // on CheckedChanged. All three run the same refresh, which re-tests the server and
            // recomputes the buttons.
            this.drop_configServerServerNames.Validating += OnWizardControls_EditValueChanged;
            this.check_YesRestoreBackup.CheckedChanged += OnWizardControls_EditValueChanged;
            this.check_NoErpBaseYesRestoreBackup.CheckedChanged += OnWizardControls_EditValueChanged;
            // Switching the authentication radio first stores the choice in the presenter, then
            // reapplies it, so the user name and password boxes become read-only or editable right
            // away.
            this.group_pageConfigServer_autentication.EditValueChanged += (sender, args) =>
            {
                UpdatePageData(PageIndex);
                SetPageData(PageIndex);
            };
            this.group_pageServerConnection_autentication.EditValueChanged += (sender, args) =>
            {
                UpdatePageData(PageIndex);
                SetPageData(PageIndex);
            };

            this.label_NoErpBaseInfo.Text = string.Format(Properties.Wizardy.NoErpDatabase, presenter.ErpName ); 
        }

        private void OnConfigServerServer_Validated(object sender, EventArgs e)
        {
            Write2Log("OnConfigServerServer_Validated");
        }

        /// <summary>
        /// Forward moves are gated by validation, and an exception from ValidatePage is shown to
        /// the user and treated as invalid. Backward moves are never blocked. In both directions
        /// e.Page is replaced with the page from activePages, so the wizard follows this list
        /// instead of its own page order.
        /// </summary>
        private void OnSelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (e.Direction == Direction.Forward)
            {
                UpdatePageData(PageIndex);

                Write2Log("Start OnSelectedPageChanging");

#pragma warning disable S1066 // Mergeable "if" statements should be combined
                bool valid = false;
                try
                {
                    valid = ValidatePage(PageIndex);
                }
                catch (Exception ex)
                {
                    valid = false;
                    presenter.Context.MessageShower.ShowMessage(ex);
                }
#pragma warning restore S1066 // Mergeable "if" statements should be combined

                Write2Log("stop OnSelectedPageChanging valid({valid})");
                // Cancelling keeps the current page; also pointing e.Page at it stops the control
                // from jumping to the page it picked itself.
                e.Cancel = !valid;

                if (!valid)
                {
                    e.Page = GetActivePage();
                    return;
                }
                else
                {
                    OnNextPage(PageIndex);
                    // The index is advanced before the push, so PageStack receives the name of the
                    // page being entered. The top of the stack is always the page on screen.
                    PageIndex++;
                    PageStack.Push(activePages[PageIndex].Name);
                    OnBeforeShowPage();
                }
            }
            else if (e.Direction == Direction.Backward)
            {
                // Pop and decrement happen together, so the stack depth stays equal to PageIndex +
                // 1.
                PageStack.Pop();
                PageIndex--;
            }

            SetPageData(PageIndex);
            e.Page = GetActivePage();
            UpdateWizardButton();
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when PageIndex is outside activePages, for example
        /// before any page has been added.
        /// </summary>
        private WizardPage GetActivePage()
        {
            return activePages[PageIndex];
        }


        protected virtual void UpdateCtrls()
        {
            UpdatePageData(PageIndex);
            SetPageData(PageIndex);
        }

        private void ExtendInit()
        {

        }

        /// <summary>
        /// Design-time hosting returns before base.OnLoad. The drop-down first gets the presenter's
        /// local list and a preselected value so the user can work at once. The full server list is
        /// then fetched with the form's cancellation token. If the form was cancelled meanwhile,
        /// the method returns without touching controls.
        /// </summary>
        protected override async void OnLoad(EventArgs e)
        {
            if (IsInDesignMode()) return;
            base.OnLoad(e);
            ExtendInit();
            UpdateCtrls();
            var _sqlServerDataSource = presenter.LocalSqlServerDataSource();
            this.drop_configServerServerNames.DataSource = _sqlServerDataSource;
            // Only an exact empty string counts as "no stored server"; a null value passes this
            // test and is assigned as the edit value.
            if (presenter.ConfigBaseServer != string.Empty)
                this.drop_configServerServerNames.EditValue = presenter.ConfigBaseServer;
            else if (_sqlServerDataSource.Count > 0)
            {
                this.drop_configServerServerNames.SelectedIndex = 0;
            }
            await presenter.TestSqlServer(drop_configServerServerNames.Text);
            var serverList = await presenter.SqlServerDataSourceAsync(FormCancellationTokenSource.Token);
            if (FormCancellationTokenSource.IsCancellationRequested)
            {
                return;
            }
            this.drop_configServerServerNames.DataSource = serverList;
            _readyToDownload = true;
            this.toolTipController.HideHint();
        }

        private void OnCancelClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Close();
        }

        private void OnFinishClick(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void OnNextClick(object sender, WizardCommandButtonClickEventArgs e)
        {

        }

        /// <summary>
        /// Finish is shown only on the last page and Next only elsewhere, so both can share one
        /// cached location. Example: wizard width 500 and Next width 75 give Next and Finish x =
        /// 500 - 100 = 400, Prev x = 500 - 2 * 100 = 300, and Cancel x = 20. All take the Next
        /// button's Y.
        /// </summary>
        private void OnCustomizeCommandButtons(object sender, DevExpress.XtraWizard.CustomizeCommandButtonsEventArgs e)
        {
            if (DesignMode) return;
            e.HelpButton.Visible = false;
            e.CancelButton.Visible = true;
            e.FinishButton.Visible = IsLastPage();
            e.PrevButton.Visible = !IsFirstPage();
            e.NextButton.Visible = !IsLastPage();

            UpdateWizardButton();
            UpdateWizardButtonFocus(e);

            if (buttonNextPosition.X == 0 && buttonNextPosition.Y == 0)
                buttonNextPosition = new Point(mainWizard.Size.Width - (e.NextButton.Size.Width + 25), e.NextButton.Location.Y);
            if (buttonPrevPosition.X == 0 && buttonPrevPosition.Y == 0)
                buttonPrevPosition = new Point(mainWizard.Size.Width - 2 * (e.NextButton.Size.Width + 25), e.NextButton.Location.Y);

            if (buttonFinishPosition.X == 0 && buttonFinishPosition.Y == 0)
                buttonFinishPosition = new Point(mainWizard.Size.Width - (e.NextButton.Size.Width + 25), e.NextButton.Location.Y);
            if (buttonCancelPosition.X == 0 && buttonCancelPosition.Y == 0)
                buttonCancelPosition = new Point(20, e.NextButton.Location.Y);

            e.NextButton.Location = buttonNextPosition;
            e.PrevButton.Location = buttonPrevPosition;

            e.FinishButton.Location = buttonFinishPosition;
            e.CancelButton.Location = buttonCancelPosition;
        }

        /// <summary>
        /// This is async void: AllowNext is awaited first, so the Cancel, Finish and Back flags are
        /// set only after it completes, and callers continue without waiting.
        /// </summary>
        protected async void UpdateWizardButton()
        {
            var activePage = GetActivePage();
            if (activePage == null)
            {
                return;
            }

            Write2Log("UpdateWizardButton");

            activePage.AllowNext = await AllowNext();
            activePage.AllowCancel = AllowCancel();
            activePage.AllowFinish = AllowFinish();
            activePage.AllowBack = AllowBack();

        }

        /// <summary>
        /// Picks the button the Enter key triggers, in priority Finish, Next, Previous, Cancel.
        /// Only a visible and enabled button is chosen; if none qualifies, AcceptButton is cleared.
        /// </summary>
        protected void UpdateWizardButtonFocus(DevExpress.XtraWizard.CustomizeCommandButtonsEventArgs e)
        {
            var activePage = GetActivePage();
            if (activePage == null)
            {
                return;
            }
            if (e.FinishButton.Button.Visible && e.FinishButton.Button.Enabled == true)
            {
                AcceptButton = e.FinishButton.Button;
            }
            else if (e.NextButton.Button.Visible && e.NextButton.Button.Enabled == true)
            {
                AcceptButton = e.NextButton.Button;
            }
            else if (e.PrevButton.Button.Visible && e.PrevButton.Button.Enabled == true)
            {
                AcceptButton = e.PrevButton.Button;
            }
            else if (e.CancelButton.Button.Visible && e.CancelButton.Button.Enabled == true)
            {
                AcceptButton = e.CancelButton.Button;
            }
            else
            {
                AcceptButton = null;
            }
        }

        /// <summary>
        /// Next is disabled on the last page. The server page needs non-empty drop-down text, and
        /// each restore confirmation page needs its checkbox ticked. Any other page allows Next.
        /// </summary>
        protected virtual async Task<bool> AllowNext()
        {
            if (IsLastPage()) return false;
            var result = true;
            WizardPage activePage = GetActivePage();
            if (pageConfigServer == activePage)
            {
                result = drop_configServerServerNames.Text.Length != 0;
            }
            else if (page_NoErpBaseRestoreConfirmation == activePage)
            {
                result = check_NoErpBaseYesRestoreBackup.Checked;
            }
            else if (pageRestoreConfirmation == activePage)
            {
                result = check_YesRestoreBackup.Checked;
            }

            return result;
        }

        protected virtual bool AllowCancel()
        {
            bool result = true;
            return result;
        }

        protected virtual bool AllowFinish()
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// Back is allowed on every page except index 0.
        /// </summary>
        protected virtual bool AllowBack()
        {
            bool result = true;
            if (IsFirstPage()) result = false;
            return result;
        }

        /// <summary>
        /// Looks only at the direct children of parent and returns the first whose Text matches
        /// exactly, or null.
        /// </summary>
        Control FindControlByText(Control parent, string searchText)
        {
            foreach (Control control in parent.Controls)
            {
                if (control.Text == searchText) return control;
            }
            return null;
        }

        /// <summary>
        /// Finds the wizard's Next button by matching its caption against mainWizard.NextText.
        /// </summary>
        Control FindButtonNext()
        {
            return FindControlByText(mainWizard, mainWizard.NextText);
        }

        Control FindButtonPrev()
        {
            return FindControlByText(mainWizard, mainWizard.PreviousText);
        }

        public void ClearPages()
        {

        }  

        protected bool IsFirstPage()
        {
            bool result = pageIndex == 0;
            return result;
        }

        /// <summary>
        /// True only when pageIndex equals activePages.Count - 1. With no pages this is -1, so
        /// index 0 is not treated as last.
        /// </summary>
        protected bool IsLastPage()
        {
            bool result = true;
            if (activePages.Count - 1 != pageIndex) result = false;
            return result;
        }

        /// <summary>
        /// Appends in call order, which becomes the navigation order. Adding the same page twice
        /// adds two entries, and enum values without a case here add nothing.
        /// </summary>
        public virtual void AddPage(WizardPagesEnum page)
        {
            switch (page)
            {
                case WizardPagesEnum.pageConfigServer:
                    activePages.Add(pageConfigServer);
                    break;
                case WizardPagesEnum.pageServerConnection:
                    activePages.Add(pageServerConnection);
                    break;
                case WizardPagesEnum.pageRestoreConfirmation:
                    activePages.Add(pageRestoreConfirmation);
                    break;
                case WizardPagesEnum.pageNoErpBaseRestoreConfirmation:
                    activePages.Add(page_NoErpBaseRestoreConfirmation);
                    break;
            }
        }        

        private void OnNextPage_pageConfigServer()
        {
        }

        private void OnNextPage_pageServerConnection()
        {
        }

        private void OnNextPage_pageRestoreConfirmation()
        {
        }

        /// <summary>
        /// Chooses the handler by reference equality between the active page and the page fields;
        /// pages with no branch do nothing.
        /// </summary>
        protected virtual void OnNextPage(int page)
        {

            if (pageConfigServer == activePages[page])
            {
                OnNextPage_pageConfigServer();
            }
            else if (activePages[page] == pageServerConnection)
            {
                OnNextPage_pageServerConnection();
            }
            else if (pageRestoreConfirmation == activePages[page])
            {
                OnNextPage_pageRestoreConfirmation();
            }
        }

        //Ustawia dane
        private void SetPageData_pageConfigServer()
        {
            Write2Log("SetPageData_pageConfigServer");
            // The credentials group is hidden only when the server check succeeded and the
            // operator has SA rights; otherwise the user must see it and can enter a login.
            if (presenter.SqlServerOk && presenter.SAOperator)
            {
                this.label_uprawnieni.Visible = false;
                group_Uprawnienia.Visible = false;
            }
            else
            {
                this.label_uprawnieni.Visible = true;
                group_Uprawnienia.Visible = true;
            }
            // NoTrustedConnection false maps to radio value 1 and true maps to 2. The assignment
            // is skipped when the value already matches, because changing EditValue fires the
            // radio handler, which calls UpdatePageData and SetPageData again.
            var _ntAuthorization = presenter.NoTrustedConnection == false ? 1 : 2;
            if (_ntAuthorization != Convert.ToInt32(group_pageConfigServer_autentication.EditValue))
                group_pageConfigServer_autentication.EditValue = _ntAuthorization;
            // With a trusted connection (value 1) both boxes become read-only, and with value 2
            // they can be edited.
            text_serverUserName.ReadOnly = text_serverPassword.ReadOnly = !presenter.NoTrustedConnection;
            label_configServerErpName.Text = string.Format(Properties.Wizardy.EnterDatabaseServerName,presenter.ErpName);
        }

        //ustawia dane
        protected virtual void SetPageData(int page)
        {
            if (pageConfigServer == activePages[page])
            {
                SetPageData_pageConfigServer();
            }            
            else if (activePages[page] == pageServerConnection)
            {
                // The connection page uses its own pair of boxes, driven by the same presenter
                // flag.
                text_ServerConnection_UserName.ReadOnly = text_ServerConnection_Password.ReadOnly = !presenter.NoTrustedConnection;
            }
            else if (activePages[page] == pageRestoreConfirmation)
            {

            }
        }

        //Sprawdzanie poprawności
        protected virtual bool ValidatePage(int page)
        {
            bool result = true;
            // Only the server page has a real check: CheckServerName runs, and its outcome is read
            // back from SqlServerOk. Other pages always pass.
            if (pageConfigServer == activePages[page])
            {
                presenter.CheckServerName();
                result = presenter.SqlServerOk;
            }
            else if (activePages[page] == pageServerConnection)
            {

            }
            else if (activePages[page] == pageRestoreConfirmation)
            {

            }
            return result;
        }

        //uaktualnienie danych
        private void UpdatePageData_pageConfigServer()
        {
            Write2Log("UpdatePageData_pageConfigServer");
            // Radio value 1 sets NoTrustedConnection false. Any other value, including 0 from
            // Convert.ToInt32(null) when nothing is selected, sets it true.
            presenter.DataBaseServer = drop_configServerServerNames.Text;
            presenter.NoTrustedConnection = !(Convert.ToInt32(group_pageConfigServer_autentication.EditValue) == 1);
            // The config-server copies keep these values after the connection page later
            // overwrites NoTrustedConnection, User and Password.
            presenter.NoTrustedConnectionConfig = presenter.NoTrustedConnection;
            presenter.User = text_serverUserName.Text;
            presenter.Password = text_serverPassword.Text;
            presenter.UserConfig = presenter.User;
            presenter.PasswordConfig = presenter.Password;
        }

        //uaktualnienie danych
        protected virtual void UpdatePageData(int page)
        {
            if (pageConfigServer == activePages[page])
            {
                UpdatePageData_pageConfigServer();
            }            
            else if (activePages[page] == pageServerConnection)
            {               
                presenter.NoTrustedConnection = !(Convert.ToInt32(group_pageServerConnection_autentication.EditValue) == 1);

                presenter.User = text_ServerConnection_UserName.Text;
                presenter.Password = text_ServerConnection_Password.Text;
            }
            else if (activePages[page] == pageRestoreConfirmation) { }
        }

        /// <summary>
        /// Runs after a forward move has advanced PageIndex, so activePages[PageIndex] is the page
        /// about to be shown; overriders get it before SetPageData.
        /// </summary>
        public virtual void OnBeforeShowPage()
        {
            if (pageConfigServer == activePages[PageIndex])
            {

            }
            else if (activePages[PageIndex] == pageServerConnection)
            {

            }
            else if (activePages[PageIndex] == pageRestoreConfirmation)
            {

            }
        }

        /// <summary>
        /// On the server page the waiting hint is shown while the list is still loading, and the
        /// early return leaves any hint in place. Every other page hides it.
        /// </summary>
        public virtual void OnPageChanged(WizardPage page, Direction direction)
        {
            if (pageConfigServer == page)
            {
                if (!_readyToDownload)
                {
                    toolTipController.ShowHint(Properties.Wizardy.WaitingForServerNames, drop_configServerServerNames, ToolTipLocation.BottomLeft);
                }
                return;
            }
            else if (pageServerConnection == page)
            {

            }
            else if (pageRestoreConfirmation == page)
            {

            }
            toolTipController.HideHint();
        }

        /// <summary>
        /// Call after the last AddPage. It fills and selects the first page, records it as the
        /// stack's bottom entry, and only then attaches the navigation handlers. With no pages
        /// nothing is attached, and each further call attaches the handlers again.
        /// </summary>
        public void EndAddPage()
        {
            if (activePages.Count > 0)
            {
                SetPageData(0);
                this.mainWizard.SelectedPage = activePages[0];
                PageStack.Push(activePages[0].Name);
                this.mainWizard.SelectedPageChanging += OnSelectedPageChanging;
                this.mainWizard.SelectedPageChanged += (sender, args) => OnPageChanged(args.Page as WizardPage, args.Direction);
            }
        }

        private void OnLeave(object sender, EventArgs e)
        {

        }
        #endregion

        #region IBaseSheet Members
        /// <summary>
        /// For the server page this awaits a connection test of the typed name. The result is
        /// always true, so callers use it to wait for the test, not to decide validity.
        /// </summary>
        protected virtual async Task<bool> ValidateData(int page)
        {
            var result = true;
            if (pageConfigServer == activePages[page])
            {
                await presenter.TestSqlServer(drop_configServerServerNames.Text);
            }
            else if (activePages[page] == pageServerConnection) { }
            else if (activePages[page] == pageRestoreConfirmation) { }
            return result;
        }        

        /// <summary>
        /// Order matters: the edited values reach the presenter first, and on the server page the
        /// earlier SQL test results are reset. Buttons are then recomputed, and after the server
        /// test completes the page is refilled and the buttons are recomputed again.
        /// </summary>
        protected async void OnWizardControls_EditValueChanged(object sender, EventArgs e)
        {
            Write2Log($"OnWizardControls_EditValueChanged");

            UpdatePageData(PageIndex);

            if (pageConfigServer == activePages[PageIndex])
            {
                presenter.ResetSqlSettings();
            }

            UpdateWizardButton();

            Write2Log($"OnWizardControls_EditValueChanged ->> await ValidateData(PageIndex);");

            // ValidateData starts on the UI thread, and it reads PageIndex when it starts.
            // After the await, execution resumes on the UI thread, so UpdateCtrls and
            // UpdateWizardButton can touch controls.
            await ValidateData(PageIndex);

            Write2Log($"OnWizardControls_EditValueChanged ->> SetPageData(PageIndex);");

            UpdateCtrls();            

            UpdateWizardButton();
        }

        public object Firm
        {
            get
            {
                return presenter.Firma;
            }
        }

        public virtual void DoAction()
        {

        }

        /// <summary>
        /// Compares indexes only; equal indexes count as not forward.
        /// </summary>
        public bool IsForwardMove(int currentPageIndex, int newPageIndex)
        {
            bool result = currentPageIndex < newPageIndex;
            return result;
        }

        /// <summary>
        /// A null control is ignored. When isError is false all messages on the control are
        /// removed, not just errorMessage.
        /// </summary>
        public void SetTextError(IErrorControl control, string errorMessage, bool isError)
        {
            if (control != null)
            {
                if (isError) control.SetErrorMessage(errorMessage);
                else control.RemoveAllErrorMessages();
            }
        }
        object mainView;
        public object MainView
        {
            get => mainView;
            set => mainView = value;
        }      

        /// <summary>
        /// After the message, this sheet and the topmost owning form are closed. The same
        /// executable is then started with the "runas" verb, which asks Windows for elevation and
        /// requires UseShellExecute.
        /// </summary>
        public void RestartAsAdmin(string userWrittenServerName, string serverName)
        {
            presenter.Context.MessageShower.ShowMessage(OptimaMessageId.BackupDatabaseWithBasebackupWinRmNotReachableDifferentServer, userWrittenServerName, serverName);

            System.Windows.Forms.Form form_ = FindMainForm();
            this.Close();
            form_?.Close();

            var _processInfo_ = new ProcessStartInfo
            {
                FileName = Application.ExecutablePath,
                UseShellExecute = true,
                Verb = "runas",
            };

            var _process_ = new Process { StartInfo = _processInfo_ };

            _process_.Start();
        }

        /// <summary>
        /// Walks the CallerView chain to the first form that has no caller, then follows ParentForm
        /// up to the top-level form.
        /// </summary>
        System.Windows.Forms.Form FindMainForm()
        {
            OpForm tmp = this;

            for (; tmp.CallerView != null;)
            {
                tmp = tmp.CallerView as OpForm;
            }

            Form tmp2 = tmp;

            for (; tmp2.ParentForm != null;)
            {
                tmp2 = tmp2.ParentForm;
            }

            return tmp2;
        }

        /// <summary>
        /// Names of the visited pages, with the current page on top. It is created lazily on first
        /// read, and the setter can replace it.
        /// </summary>
        Stack<string> pageStack;
        public Stack<string> PageStack
        {
            get
            {
                if (pageStack == null)
                {
                    pageStack = new Stack<string>();
                }
                return pageStack;
            }
            set
            {
                pageStack = value;
            }
        }
        protected void Write2Log(string _line)
        {
        }

        #endregion IBaseSheet Members

        #region IView Members
        /// <summary>
        /// The IView members forward to the Form's own Load event, Visible state and Close.
        /// </summary>
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        bool IView.Visible
        {
            get { return base.Visible; }
        }

        void IView.Close()
        {
            base.Close();
        }
        #endregion

    }
}
