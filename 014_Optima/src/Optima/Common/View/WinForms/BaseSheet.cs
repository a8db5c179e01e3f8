/*
 * Drives a DevExpress wizard whose visible sequence is the list activePages, built by AddPage
 * calls and closed by EndAddPage, which selects the first page and only then hooks the
 * page-changing events. On each forward move the current page's controls are copied into the
 * presenter by UpdatePageData and checked by ValidatePage. Only if the page is valid does the
 * index advance and the new page name go onto PageStack; a backward move pops the stack and
 * decrements the index. SetPageData then writes presenter state back into the controls of the page
 * now shown, and UpdateWizardButton recomputes which buttons are enabled. OnLoad fills the server
 * drop-down in two stages, a local list first and a slower asynchronous list later, and a flag
 * records when the second stage is done so a waiting hint can be shown meanwhile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraWizard;
using DevExpress.XtraEditors;
using System.Threading.Tasks;
using DevExpress.Utils;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using System.Diagnostics;
using System.ComponentModel;

using Wizardy = Priteno.Common.View.WinForms.Properties.Wizardy;
namespace Optima.Common.View.WinForms
{
    public partial class BaseSheet : OpForm, IBaseSheet
    {
        private bool finished = false;
        protected BaseSheetPresenter presenter = null;
        /// <summary>
        /// Position within activePages, not within mainWizard.Pages; IsFirstPage and IsLastPage
        /// read this field directly, while navigation writes it through PageIndex.
        /// </summary>
        protected int pageIndex = 0;
        /// <summary>
        /// Ordered pages this sheet actually uses; it is created empty in Initialize and filled by
        /// AddPage, so it is null until Initialize runs.
        /// </summary>
        protected List<WizardPage> activePages;
        /// <summary>
        /// Cached command button positions; (0,0) means not yet computed, and
        /// OnWizardCustomizeCommandButtons fills each one once and reuses it afterwards.
        /// </summary>
        System.Drawing.Point lastPoint = new System.Drawing.Point(0, 0);
        System.Drawing.Point lastPointPrev = new System.Drawing.Point(0, 0);
        System.Drawing.Point lastPointFin = new System.Drawing.Point(0, 0);
        System.Drawing.Point lastPointCancel = new System.Drawing.Point(0, 0);
        /// <summary>
        /// Becomes true once OnLoad has received the full server list; until then OnPageChanged
        /// shows a waiting hint on the server page.
        /// </summary>
        bool m_CheckServerChangesAllowed = false;
        /// <summary>
        /// Names of the visited pages, with the current one on top; backing field for the lazily
        /// created PageStack.
        /// </summary>
        private Stack<string> m_PageStack;

        public static bool IsInDesignMode()
        {
              // Compares the running process name with the Visual Studio process, so this is true
              // whenever the form is created inside the IDE, not only on a design surface.
              if (System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv")
                    return true; // In Visual Studio Designer
              return false;
        }
 
        /// <summary>
        /// 
        /// </summary>
        public BaseSheet():base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 
        /// </summary>
        public BaseSheet(ViewContext context) : base(context)
        {
            InitializeComponent();
        }

        public virtual void Open(object _parent)
        {
            // A parent that is not a Form reaches ShowModalDialog as null.
            var parentForm = _parent as Form;
            this.ViewManager.ShowModalDialog(parentForm, this);
        }

        /// <summary>
        /// Funkcja zwracająca numer strony na którą przenosi użytkownika ribbon zakładki domyślnie można zostawić wartość parametru (strona nie zmienia się)
        /// </summary>
        /// <param name="value">Obecny indeks strony</param>
        /// <returns>nowy indeks strony</returns>
        protected virtual int GetPageIndex(int value)
        {
            // This base version ignores value and returns 0, so every assignment through
            // PageIndex, including PageIndex++ and PageIndex--, stores 0 unless a subclass
            // overrides it.
            return 0;
        }

        public int PageIndex
        {
            get
            {
                return pageIndex;
            }
            set
            {
                // Each write is mapped through GetPageIndex; for example, setting 2 on the base
                // class stores 0.
                pageIndex = GetPageIndex(value);
            }
        }


        protected virtual int GetPageIndex_Backward(int value)
        {
            // Peek throws if the stack is empty, and First throws if no active page carries the
            // name on top; otherwise the result is that page's position in activePages.
            var previusPage = PageStack.Peek();

            return activePages.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.Name == previusPage).Index;
        }

        public IOptimaAccess OptimaAccess
        {
            get
            {
                // Without a presenter the getter yields null and the setter drops the value;
                // OperatorId below follows the same rule with 0.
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

        public override void Initialize()
        {
            // The list must exist before base.Initialize and UpdateCtrls, because UpdateCtrls
            // indexes activePages at PageIndex.
            activePages = new List<WizardPage>();
            base.Initialize();
            UpdateCtrls();
            // This uses Validating rather than a value-changed event, so the server name is
            // committed and tested when the drop-down validates, not on every keystroke. The
            // handler never sets Cancel, so focus is not held.
            this.drop_configServerServerNames.Validating += new System.ComponentModel.CancelEventHandler(this.OnWizardControls_EditValueChanged);
            this.check_YesRestoreBackup.CheckedChanged += new System.EventHandler(this.OnWizardControls_EditValueChanged);
            this.check_NoErpBaseYesRestoreBackup.CheckedChanged += new System.EventHandler(this.OnWizardControls_EditValueChanged);

            // Both radio groups share one handler that copies the page into the presenter and
            // redraws it, which is how the user and password boxes switch between editable and
            // read-only.
            this.group_pageConfigServer_autentication.EditValueChanged += new System.EventHandler(this.Group_Connection_EditValueChanged);
            this.group_pageServerConnection_autentication.EditValueChanged += new System.EventHandler(this.Group_Connection_EditValueChanged);

            // Requires presenter to be set by this point, since its ErpName is read here.
            this.label_NoErpBaseInfo.Text = string.Format(Wizardy.NoErpDatabase, this.presenter.ErpName);
        }

        void Group_Connection_EditValueChanged(object sender, EventArgs e)
        {
            // Order matters: the new radio value must reach the presenter before SetPageData reads
            // NoTrustedConnection back.
            UpdatePageData(PageIndex);
            SetPageData(PageIndex);
        }

        private void OnSelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            bool valid;
            if (e.Direction == Direction.Forward)
            {
                // Copies the controls into the presenter first, so ValidatePage checks what the
                // user just entered rather than older values.
                UpdatePageData(PageIndex);
                Write2Log("Start OnSelectedPageChanging");
                valid = false;
                try
                {
                    valid = ValidatePage(PageIndex);
                } 
                catch (Exception exc)
                {
                    valid = false;
                    // An exception from validation is shown to the user and treated as an invalid
                    // page instead of leaving the event handler.
                    presenter.Context.MessageShower.ShowMessage(exc);
                }
                Write2Log("stop OnSelectedPageChanging valid({valid})");
                e.Cancel = !valid;
                if (!valid)
                //do not move- user must do sth to move forward
                {
                    // Cancelling and pointing e.Page back at the current page keeps the wizard
                    // where it is.
                    e.Page = ActivePage();
                    return;
                }
                else
                {
                    // OnNextPage runs for the page being left, before the index moves. The index
                    // then advances and the reached page's name is pushed, keeping the stack top
                    // equal to the shown page.
                    OnNextPage(PageIndex);
                    PageIndex++;
                    PageStack.Push(this.activePages[PageIndex].Name);
                    OnBeforeShowPage();
                }
            }
            else if (e.Direction == Direction.Backward)
            {
                // Going back drops the top entry and moves the index down one step; no validation
                // or data copying happens in this direction.
                PageStack.Pop();
                PageIndex--;
            }
            SetPageData(PageIndex);
            // The target is always replaced with activePages[PageIndex], so navigation follows
            // activePages and not the order of mainWizard.Pages.
            e.Page = ActivePage();
            UpdateWizardButton();
        }

        private WizardPage ActivePage()
        {
            return this.activePages[this.PageIndex];
        }

        protected virtual void UpdateCtrls()
        {
            UpdatePageData(PageIndex);
            SetPageData(PageIndex);
        }

        private void FillPageName()
        {
        }
      
        /// <summary>
        /// This is async void, so the awaits below resume on the UI thread after the form is shown,
        /// and exceptions from them are not returned to any caller.
        /// </summary>
        protected async override void OnLoad(EventArgs e)
        {
            // Returns before base.OnLoad, so nothing below, including the presenter calls, runs
            // inside the IDE.
            if (IsInDesignMode())
                return;
            base.OnLoad(e); 

            FillPageName();

            UpdateCtrls();
            var list = presenter.LocalSqlServerDataSource();
            this.drop_configServerServerNames.DataSource = list;
            // A configured server is preselected, otherwise the first local entry if there is one.
            // With an empty list and no configured server the text stays empty, and AllowNext
            // keeps Next disabled on that page.
            if (presenter.ConfigBaseServer != string.Empty)
                this.drop_configServerServerNames.EditValue = presenter.ConfigBaseServer;
            else if(list.Count > 0)
                this.drop_configServerServerNames.SelectedIndex = 0;

            await presenter.TestSqlServer(this.drop_configServerServerNames.Text);
            // The slower search uses the form's cancellation token; once cancellation is
            // requested, the local list stays and the flag stays false.
            var otherNames = await presenter.SqlServerDataSourceAsync(this.FormCancellationTokenSource.Token);
            if (!this.FormCancellationTokenSource.IsCancellationRequested)
            {
                this.drop_configServerServerNames.DataSource = otherNames;
                m_CheckServerChangesAllowed = true;
                toolTipController.HideHint();
            }
        }

        private void OnWizardCancelClick(object sender, CancelEventArgs e)
        {
            this.Close();
        }

        private void OnWizardFinishClick(object sender, CancelEventArgs e)
        {
        }

        private void OnAxWizzardControlNextClick(object sender, WizardCommandButtonClickEventArgs e)
        {
        }

        private void OnWizardCustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            if (this.DesignMode)
                return;
            e.HelpButton.Visible = false;
            e.CancelButton.Visible = true;
            e.FinishButton.Visible = IsLastPage();
            e.PrevButton.Visible = !IsFirstPage();
            e.NextButton.Visible = !IsLastPage();
            UpdateWizardButton();
            UpdateWizardButtonFocus(e);
            // Each position is computed from the wizard width once and then reused. For example,
            // width 600 and button width 75 put Next and Finish at x 500 and Prev at x 400, with
            // Cancel at x 20. Next and Finish can share a spot because Finish shows only on the
            // last page and Next never does.
            if (lastPoint.X == 0 && lastPoint.Y == 0)
                lastPoint = new System.Drawing.Point(mainWizard.Size.Width - (e.NextButton.Size.Width + 25), e.NextButton.Location.Y);
            if (lastPointPrev.X == 0 && lastPointPrev.Y == 0)
                lastPointPrev = new System.Drawing.Point(mainWizard.Size.Width - 2 * (e.NextButton.Size.Width + 25), e.NextButton.Location.Y);
            if (lastPointFin.X == 0 && lastPointFin.Y == 0)
                lastPointFin = new System.Drawing.Point(mainWizard.Size.Width - (e.NextButton.Size.Width + 25), e.NextButton.Location.Y);
            if (lastPointCancel.X == 0 && lastPointCancel.Y == 0)
                lastPointCancel = new System.Drawing.Point(20, e.NextButton.Location.Y);
            e.NextButton.Location = lastPoint;
            e.PrevButton.Location = lastPointPrev;
            e.FinishButton.Location = lastPointFin;
            e.CancelButton.Location = lastPointCancel;
        }

        /// <summary>
        /// This is async void, so the Allow flags are applied only after AllowNext completes; an
        /// override that truly awaits leaves the previous button state in place until then.
        /// </summary>
        protected async void UpdateWizardButton()
        {
            var page = ActivePage();
            if (page == null)
                return;
            Write2Log("UpdateWizardButton");
            page.AllowNext = await AllowNext();
            page.AllowCancel = AllowCancel();
            page.AllowFinish = AllowFinish();
            page.AllowBack = AllowBack();
        }

        protected void UpdateWizardButtonFocus(CustomizeCommandButtonsEventArgs e)
        {
            var page = ActivePage();
            if (page == null)
                return;
            // Chooses the button Enter presses, preferring Finish, then Next, Prev and Cancel, and
            // only among buttons that are both visible and enabled; with none of them, Enter
            // presses nothing.
            if (e.FinishButton.Button.Visible && e.FinishButton.Button.Enabled)
                this.AcceptButton = e.FinishButton.Button;
            else if (e.NextButton.Button.Visible && e.NextButton.Button.Enabled)
                this.AcceptButton = e.NextButton.Button;
            else if (e.PrevButton.Button.Visible && e.PrevButton.Button.Enabled)
                this.AcceptButton = e.PrevButton.Button;
            else if (e.CancelButton.Button.Visible && e.CancelButton.Button.Enabled)
                this.AcceptButton = e.CancelButton.Button;
            else
                this.AcceptButton = null;
        }

        protected virtual async Task<bool> AllowNext()
        {
            // Next is off on the last page. Otherwise the server page needs a non-empty server
            // name, each confirmation page needs its checkbox ticked, and any other page allows
            // it.
            if (IsLastPage())
                return false;
            bool allow = true;
            var page = ActivePage();
            if (page == this.pageConfigServer)
                allow = this.drop_configServerServerNames.Text.Length != 0;
            else if (page == this.page_NoErpBaseRestoreConfirmation)
                allow = this.check_NoErpBaseYesRestoreBackup.Checked;
            else if (page == this.pageRestoreConfirmation)
                allow = this.check_YesRestoreBackup.Checked;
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
            if (IsFirstPage())
                return false;
            return true;
        }

        public void ClearPages()
        {
        }

        protected bool IsFirstPage()
        {
            return pageIndex == 0;
        }

        protected bool IsLastPage()
        {
            // With an empty list Count - 1 is -1, so no index counts as last.
            return activePages.Count - 1 == pageIndex;
        }

        public virtual void AddPage(WizardPagesEnum page)
        {
            // Pages are appended in call order, which becomes the wizard order. Repeating a value
            // adds the page again, an enum value without a case is ignored, and page_firstFakePage
            // cannot be added here.
            switch (page)
            {
                case WizardPagesEnum.ConfigServer:
                    activePages.Add(this.pageConfigServer);
                    break;
                case WizardPagesEnum.ServerConnection:
                    activePages.Add(this.pageServerConnection);
                    break;
                case WizardPagesEnum.RestoreConfirmation:
                    activePages.Add(this.pageRestoreConfirmation);
                    break;
                case WizardPagesEnum.NoErpBaseRestoreConfirmation:
                    activePages.Add(this.page_NoErpBaseRestoreConfirmation);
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

        protected virtual void OnNextPage(int page)
        {
            // Dispatches on the page being left; the per-page hooks are empty here, and a page
            // without a case does nothing.
            if (this.pageConfigServer == activePages[page])
                OnNextPage_pageConfigServer();
            else if (this.pageServerConnection == activePages[page])
                OnNextPage_pageServerConnection();
            else if (this.pageRestoreConfirmation == activePages[page])
                OnNextPage_pageRestoreConfirmation();
        }

        private void SetPageData_pageConfigServer()
        {
            Write2Log("SetPageData_pageConfigServer");
            // The permissions label and group are hidden only when the server check succeeded and
            // the presenter reports SAOperator; otherwise the credentials stay visible.
            if (presenter.SqlServerOk && presenter.SAOperator)
                this.label_uprawnieni.Visible = this.group_Uprawnienia.Visible = false;
            else
                this.label_uprawnieni.Visible = this.group_Uprawnienia.Visible = true;

            // 1 when NoTrustedConnection is false, otherwise 2, the same values given to the two
            // radio items.
            int authentication = !presenter.NoTrustedConnection ? 1 : 2;
            // Writing only on a difference matters: setting EditValue raises EditValueChanged,
            // whose handler calls SetPageData again, and on that second pass the values match, so
            // the loop stops. Convert.ToInt32 of a null value gives 0, which differs from both and
            // forces a write.
            if (authentication != Convert.ToInt32(this.group_pageConfigServer_autentication.EditValue))
                this.group_pageConfigServer_autentication.EditValue = authentication;
            // User and password are editable only when NoTrustedConnection is true.
            this.text_serverUserName.ReadOnly = this.text_serverPassword.ReadOnly = !presenter.NoTrustedConnection;
            this.label_configServerErpName.Text = string.Format(Wizardy.EnterDatabaseServerName, presenter.ErpName);
        }

        protected virtual void SetPageData(int page)
        {
            if (this.pageConfigServer == activePages[page])
            {
                SetPageData_pageConfigServer();
            }
            else if (this.pageServerConnection == activePages[page])
            {
                // Same rule on this page; its radio group is not set from the presenter here.
                this.text_ServerConnection_UserName.ReadOnly = this.text_ServerConnection_Password.ReadOnly = !presenter.NoTrustedConnection;
            }
            else if (this.pageRestoreConfirmation == activePages[page])
            {
            }
        }

        protected virtual bool ValidatePage(int page)
        {
            bool valid = true;
            if (this.pageConfigServer == activePages[page])
            {
                // The page is valid when SqlServerOk, read after CheckServerName, is true.
                presenter.CheckServerName();
                valid = presenter.SqlServerOk;
            }
            else if (this.pageServerConnection == activePages[page])
            {
            }
            else if (this.pageRestoreConfirmation == activePages[page])
            {
            }
            return valid;
        }

        private void UpdatePageData_pageConfigServer()
        {
            Write2Log("UpdatePageData_pageConfigServer");
            presenter.DataBaseServer = this.drop_configServerServerNames.Text;
            // Any value other than 1, including an empty selection that converts to 0, sets
            // NoTrustedConnection.
            presenter.NoTrustedConnection = Convert.ToInt32(this.group_pageConfigServer_autentication.EditValue) != 1;
            // The server page also mirrors the connection settings into the *Config properties.
            presenter.NoTrustedConnectionConfig = presenter.NoTrustedConnection;
            presenter.User = this.text_serverUserName.Text;
            presenter.Password = this.text_serverPassword.Text;
            presenter.UserConfig = presenter.User;
            presenter.PasswordConfig = presenter.Password;
        }

        protected virtual void UpdatePageData(int page)
        {
            if (this.pageConfigServer == activePages[page])
            {
                UpdatePageData_pageConfigServer();
            }
            else if (this.pageServerConnection == activePages[page])
            {
                // Unlike the server page, only the working values are set here; the *Config copies
                // keep what the server page stored.
                presenter.NoTrustedConnection = Convert.ToInt32(this.group_pageServerConnection_autentication.EditValue) != 1;
                presenter.User = this.text_ServerConnection_UserName.Text;
                presenter.Password = this.text_ServerConnection_Password.Text;
            }
            else if (this.pageRestoreConfirmation == activePages[page])
            {
            }
        }

        public virtual void OnBeforeShowPage()
        {
            if (this.pageConfigServer == activePages[PageIndex])
            {
            }
            else if (this.pageServerConnection == activePages[PageIndex])
            {
            }
            else if (this.pageRestoreConfirmation == activePages[PageIndex])
            {
            }
        }

        public virtual void OnPageChanged(WizardPage page, Direction direction)
        {
            if (this.pageConfigServer == page)
            {
                // The hint stays until OnLoad receives the full list and hides it, or until
                // another page is shown.
                if (!m_CheckServerChangesAllowed)
                    toolTipController.ShowHint(Wizardy.WaitingForServerNames, this.drop_configServerServerNames, ToolTipLocation.LeftBottom);
            }
            else
            {
                if (this.pageServerConnection == page)
                {
                }
                else if (this.pageRestoreConfirmation == page)
                {
                }
                toolTipController.HideHint();
            }
        }

        public void EndAddPage()
        {
            // Call this once after all AddPage calls; with no pages it does nothing and leaves the
            // page events unhooked.
            if (activePages.Count > 0)
            {
                SetPageData(0);
                this.mainWizard.SelectedPage = activePages[0];
                PageStack.Push(activePages[0].Name);
                // Hooked after the first page is selected, so that initial selection does not pass
                // through OnSelectedPageChanging and its validation.
                this.mainWizard.SelectedPageChanging += new WizardPageChangingEventHandler(this.OnSelectedPageChanging);
                this.mainWizard.SelectedPageChanged += new WizardPageChangedEventHandler(this.OnSelectedPageChanged);
            }
        }

        private void OnSelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            OnPageChanged(e.Page as WizardPage, e.Direction);
        }

        private void OnSheetLeave(object sender, EventArgs e)
        {
            
        }

        protected virtual async Task<bool> ValidateData(int page)
        {
            if (activePages[page] == this.pageConfigServer)
            {
                // Only the server page tests anything; the method returns true on every path.
                await presenter.TestSqlServer(this.drop_configServerServerNames.Text);
            }
            else if (activePages[page] == this.pageServerConnection)
            {
            }
            else if (activePages[page] == pageRestoreConfirmation)
            {

            }
            return true;
        }

        protected async void OnWizardControls_EditValueChanged(object sender, EventArgs e)
        {
            Write2Log("OnWizardControls_EditValueChanged");
            // Commits the edited value first; on the server page the presenter's SQL settings are
            // then reset before the new value is tested.
            UpdatePageData(PageIndex);
            if (activePages[PageIndex] == this.pageConfigServer)
                presenter.ResetSqlSettings();
            UpdateWizardButton();
            Write2Log("OnWizardControls_EditValueChanged ->> await ValidateData(PageIndex);");
            // ValidateData runs on the UI thread, since it reads the drop-down's Text.
            await ValidateData(PageIndex);
            Write2Log("OnWizardControls_EditValueChanged ->> SetPageData(PageIndex);");
            // After the test, UpdateCtrls copies and redraws the page again and the buttons are
            // recomputed, so Next reflects the tested server.
            UpdateCtrls();
            UpdateWizardButton();
        }

        public object Firm
        {
            get { return presenter.Firma; } 
        }

        public virtual void DoAction()
        {
        }
  
        public bool IsForwardMove(int currentPageIndex, int newPageIndex)
        {
            // Forward means a strictly larger index; equal indexes count as not forward.
            return  currentPageIndex < newPageIndex; 
        }

        public void SetTextError(IErrorControl control, string errorMessage, bool isError)
        {
            // A null control is ignored; when isError is false every message is removed, and
            // errorMessage is not used.
            if (control == null)
                return;

            if (isError)
            { 
                control.SetErrorMessage(errorMessage);
            }
            else
            { 
                control.RemoveAllErrorMessages();
            }
        }



        public object MainView { get; set; }

      
        public void RestartAsAdmin(string userWrittenServerName, string serverName)
        {
            // Shows the message before closing anything, then closes this sheet and the outermost
            // form from GetRootAndParentForm. Finally it starts the same executable with the runas
            // verb, which needs UseShellExecute and asks Windows for elevation. If the prompt is
            // declined, Process.Start throws Win32Exception after the forms are already closed.
            presenter.Context.MessageShower.ShowMessage(OptimaMessageId.ServerNameChanged, userWrittenServerName, serverName);
            var rootForm = GetRootAndParentForm();
            this.Close();
            rootForm?.Close();
            Process process = new Process();
            process.StartInfo.FileName = Application.ExecutablePath;
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.Verb = "runas";
            process.Start();
        }

        private Form GetRootAndParentForm()
        {
            OpForm p_caller = this;
            // First climbs the CallerView chain to the form that started it, then the ParentForm
            // chain to its container; since it starts from this, the result is never null.
            while (p_caller.CallerView != null)
            {
                p_caller = p_caller.CallerView;
            }
            Form rootForm = p_caller;
            while(rootForm.ParentForm!= null)
            {
                rootForm = rootForm.ParentForm;
            }
            return rootForm;
        }

        public Stack<string> PageStack
        {
            get
            {
                // Created on first access, so the getter only returns null if null was assigned
                // through the setter.
                if (m_PageStack == null)
                    m_PageStack = new Stack<string>();

                return  m_PageStack;
            }
            set
            {
                this.m_PageStack = value;
            }
        }

        protected void Write2Log(string _line)
        {
        }
    }
}
