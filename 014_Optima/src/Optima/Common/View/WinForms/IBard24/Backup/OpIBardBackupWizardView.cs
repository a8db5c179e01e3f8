/*
 * Runs a backup setup wizard whose work is done by OpIBardBackupWizardPresenter: it lists the
 * servers to install on, installs on each one in turn, logs into an account, collects the chosen
 * firms and one backup schedule, and calls Finish. Control runs through the SelectedPageChanging
 * handler, which calls each page's show and hide hooks and cancels forward moves off the install
 * page so that one page loops over every server. The fields finishAction and accountsCreated carry
 * the install loop's state between that handler, InstallStart and InstallSkip. recursiveLayoutFix
 * and updatingGrid are guard flags that stop event handlers from acting while the code itself
 * changes wizard or grid state.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraWizard;
using Optima.Common.Helpers;
using Optima.Common.Logic.IBard24.Backup.Data;
using Optima.Common.Messages;
using Optima.Common.View.IBard24.Backup;
using Optima.Common.View.Presenters.IBard24.Backup;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.ViewResources;
using Priteno.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.IBard24.Backup
{
    [Procedure(ProcedureId.IBardBackupWizard)]
    [View(ViewId.IBardBackupWizard)]
    public partial class OpIBardBackupWizardView : OpForm, IOpIBardBackupWizardView
    {
        /// <summary>
        /// Holds the server list, current server index, login and finish logic; created only by the
        /// constructor that takes a ViewContext.
        /// </summary>
        private readonly OpIBardBackupWizardPresenter presenter;

        /// <summary>
        /// Format templates read from designer labels in the constructor; the install ones take the
        /// current server's VisibleName as {0}.
        /// </summary>
        private readonly string accountLabel;
        private readonly string accountLabelProgressInfo;
        private readonly string accountWaitError;
        private readonly string accountLabelError;

        /// <summary>
        /// Set only inside the SetAllow* helpers; while it is true,
        /// uxWizard_CustomizeCommandButtons leaves button locations alone.
        /// </summary>
        private bool recursiveLayoutFix;
        /// <summary>
        /// Unk means the current server waits for user input, Wait means an install was started for
        /// it, and Skip means the user skipped it.
        /// </summary>
        private InstallState finishAction;
        private enum InstallState { Unk, Wait, Skip }
        /// <summary>
        /// Counts successful installs; if the last server is skipped and this is still 0, the
        /// wizard shows a message and closes instead of going on.
        /// </summary>
        private int accountsCreated;
        /// <summary>
        /// True while the schedule grid's checkboxes are being changed in code, so the
        /// MultiSelectionChanged handler ignores the events that raises.
        /// </summary>
        private bool updatingGrid;

        #region IBardBackuoWizardView()
        /// <summary>
        /// Builds only the controls and leaves presenter null; the readonly strings are set to
        /// empty because this path never reads the label texts.
        /// </summary>
        public OpIBardBackupWizardView()
        {
            accountLabel = String.Empty;
            accountLabelProgressInfo = String.Empty;
            accountWaitError = String.Empty;
            accountLabelError = String.Empty;
            InitializeComponent();
        }

        /// <summary>
        /// Working constructor: the label texts can only be read as templates after
        /// InitializeComponent has loaded them from resources.
        /// </summary>
        public OpIBardBackupWizardView(ViewContext context)
            : base(context)
        {
            accountLabel = String.Empty;
            accountLabelProgressInfo = String.Empty;
            accountWaitError = String.Empty;
            accountLabelError = String.Empty;
            InitializeComponent();

            presenter = new OpIBardBackupWizardPresenter(this);

            accountLabel = uxWizardPageInstallLabelInfo.Text;
            accountLabelProgressInfo = uxWizardPageInstallLabelProgressInfo.Text;
            accountWaitError = uxWizardPageInstallLabelWaitError.Text;
            accountLabelError = uxWizardPageAccountWaitError.Text;

            // Starts on the custom welcome page instead of the default welcome page that is first
            // in Pages.
            uxWizard.SelectedPage = uxWizardPageWelcome;
            // The page-change handler raises or lowers this by one per step, so it follows the
            // page the user is on.
            HelpContextId = 1;
        }
        #endregion

        #region ShowSqlConfigView()
        /// <summary>
        /// Opens the SqlServerGateway view as a modal dialog for taskInfo and returns true only
        /// when it closes with OK; the using block disposes the view afterwards.
        /// </summary>
        public bool ShowSqlConfigView(OpIBard24BackupTaskInfo taskInfo)
        {
            using (var sqlView = (OpForm)Context.ViewManager.CreateView(ViewId.SqlServerGateway,
                new object[] { taskInfo }))
            {
                return Context.ViewManager.ShowDialog(this, sqlView) == DialogResult.OK;
            }
        }
        #endregion

        #region Events

        #region uxWizardPageWelcomeDefault_Changing()
        /// <summary>
        /// Handles every page change; the checks below are separate ifs, so one move can run both
        /// the hide hook of the page being left and the show hook of the page being entered.
        /// </summary>
        private void uxWizardPageWelcomeDefault_Changing(object sender, WizardPageChangingEventArgs e)
        {
            if (e.Direction == Direction.Forward)
                HelpContextId++;
            else
                HelpContextId--;

            if (e.Page == uxWizardPageServersInfo)
            {
                wizardPageServersInfo_Show();
            }

            if (e.Page == uxWizardPageInstall)
            {
                InstallShow();
            }

            // Leaving the install page forward is taken over to loop over the servers: the move is
            // cancelled until the last server is done and no install is pending.
            if (e.PrevPage == uxWizardPageInstall && e.Direction == Direction.Forward)
            {
                // Example with 3 servers: on index 0 or 1 a finished or skipped server makes
                // InstallNext load the next one; on index 2 the move goes through unless
                // finishAction is still Unk.
                if (presenter.CurrentServerIndex < presenter.InstallServers.Length - 1
                    || finishAction == InstallState.Unk)
                {
                    e.Cancel = true;

                    // Unk means the user typed credentials and pressed Next, so the install is
                    // retried with them; Wait or Skip means the current server is done.
                    if (finishAction == InstallState.Unk)
                        InstallStart();
                    else
                        InstallNext();
                }
                else if (finishAction == InstallState.Skip && accountsCreated == 0)
                {
                    // Reached when the last server was skipped and no install succeeded on any
                    // server.
                    e.Cancel = true;
                    Context.ViewManager.ShowMessage(MessageType.Information, OpIBardBackupWizardViewResources.IBardNotInstalled);
                    Close();
                }
            }

            // Login runs synchronously; a failed login cancels the move so the user stays on the
            // account page with the error shown.
            if (e.PrevPage == uxWizardPageAccount && e.Direction == Direction.Forward)
            {
                bool proceed = LoginToIBardNow();
                e.Cancel = !proceed;
            }

            if (e.Page == uxWizardPageFirms)
            {
                wizardPageFirms_Show();
            }

            // Runs on leaving the firms page in either direction, so the presenter always has the
            // last checked firms.
            if (e.PrevPage == uxWizardPageFirms)
            {
                wizardPageFirms_Hide();
            }

            if (e.Page == uxWizardPageSchedule)
            {
                wizardPageSchedule_Show();
            }
        }
        #endregion

        #region uxWizard_CancelClick()
        /// <summary>
        /// On the install page the cancel button is shown as the skip-server button, so it skips
        /// the current server instead of closing the wizard.
        /// </summary>
        private void uxWizard_CancelClick(object sender, CancelEventArgs e)
        {
            if (uxWizard.SelectedPage == uxWizardPageInstall)
            {
                e.Cancel = true;
                InstallSkip();
            }
        }
        #endregion

        #region uxWizard_FinishClick()
        /// <summary>
        /// Hands the chosen schedule to the presenter and runs Finish before the wizard closes.
        /// </summary>
        private void uxWizard_FinishClick(object sender, CancelEventArgs e)
        {
            wizardPageSchedule_Hide();
        }
        #endregion

        #region uxWizard_HelpClick()
        /// <summary>
        /// Maps each custom page to a help index from 4 to 9 and opens the matching help address
        /// through the presenter; the default welcome and completion pages keep -1 and open
        /// nothing.
        /// </summary>
        private void uxWizard_HelpClick(object sender, WizardButtonClickEventArgs e)
        {
            var idx = -1;
            if (e.Page == uxWizardPageWelcome)
                idx = 4;
            else if (e.Page == uxWizardPageServersInfo)
                idx = 5;
            else if (e.Page == uxWizardPageInstall)
                idx = 6;
            else if (e.Page == uxWizardPageAccount)
                idx = 7;
            else if (e.Page == uxWizardPageFirms)
                idx = 8;
            else if (e.Page == uxWizardPageSchedule)
                idx = 9;

            if (idx >= 0)
            {
                presenter.ShowHelpUrl(String.Format("https://www.help.example/pl/ogolne/1/{0}", idx));
            }
        }
        #endregion

        #region uxWizard_CustomizeCommandButtons()
        /// <summary>
        /// Lays out and renames the command buttons for each page: Help at the left, Next 20 pixels
        /// from the right edge, Back 4 pixels left of Next.
        /// </summary>
        private void uxWizard_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            // Extra widths are given in units scaled by ScaleFactor.Width, so a scale factor of
            // 1.5 adds 45 pixels for the 30-unit buttons.
            var cancelButtonWidth = Convert.ToInt32(ScaleFactor.Width * 50.0f);
            var nextButtonWidth = Convert.ToInt32(ScaleFactor.Width * 30.0f);
            var prevButtonWidth = Convert.ToInt32(ScaleFactor.Width * 30.0f);

            e.HelpButton.Button.TabIndex = 0;
            e.CancelButton.Button.TabIndex = 1;
            e.PrevButton.Button.TabIndex = 2;
            e.NextButton.Button.TabIndex = 3;
            e.FinishButton.Button.TabIndex = 4;

            e.CancelButton.Visible = false;
            e.NextButton.Button.Width += nextButtonWidth;
            e.PrevButton.Button.Width += prevButtonWidth;

            // When this runs during a SetAllow* call, locations are not recomputed; widths and
            // texts are still applied.
            if (!recursiveLayoutFix)
            {
                e.HelpButton.Location = new Point(20, e.HelpButton.Location.Y);
                e.NextButton.Location = new Point(Width - 20 - e.NextButton.Button.Width,
                    e.NextButton.Location.Y);
                e.PrevButton.Location = new Point(e.NextButton.Location.X - 4
                                                  - e.PrevButton.Button.Width, e.PrevButton.Location.Y);
            }

            // Servers info page: Next starts the install. Install page: Next retries with typed
            // credentials, and Cancel becomes the skip-server button placed 10 pixels left of
            // Back.
            if (e.Page == uxWizardPageServersInfo)
            {
                e.NextButton.Text = OpIBardBackupWizardViewResources.InstallNowButton + @" >";
            }
            else if (e.Page == uxWizardPageInstall)
            {
                e.NextButton.Text = OpIBardBackupWizardViewResources.InstallButton + @" >";

                e.CancelButton.Visible = true;
                e.CancelButton.Button.Width += cancelButtonWidth;
                if (!recursiveLayoutFix)
                {
                    e.CancelButton.Location = new Point(e.PrevButton.Location.X - 10
                        - e.CancelButton.Button.Width,
                        e.PrevButton.Location.Y);
                }
                e.CancelButton.Text = OpIBardBackupWizardViewResources.SkipServerButton;
            }
            else if (e.Page == uxWizardPageSchedule)
            {
                // On the schedule page Finish takes the place and size of the hidden Next button
                // and receives focus.
                e.NextButton.Visible = false;
                e.FinishButton.Visible = true;

                e.FinishButton.Button.Width = e.NextButton.Button.Width;
                e.FinishButton.Button.Height = e.NextButton.Button.Height;
                if (!recursiveLayoutFix)
                {
                    e.FinishButton.Location = e.NextButton.Location;
                }
                e.FinishButton.Button.Select();
            }
        }
        #endregion

        #region SetAllowBack()
        /// <summary>
        /// Each SetAllow* helper sets its page property with recursiveLayoutFix raised, so any
        /// button customization it triggers keeps the current locations.
        /// </summary>
        private void SetAllowBack(BaseWizardPage page, bool val)
        {
            recursiveLayoutFix = true;
            page.AllowBack = val;
            recursiveLayoutFix = false;

        }
        #endregion

        #region SetAllowNext()
        private void SetAllowNext(BaseWizardPage page, bool val)
        {
            recursiveLayoutFix = true;
            page.AllowNext = val;
            recursiveLayoutFix = false;
        }
        #endregion

        #region SetAllowCancel()
        private void SetAllowCancel(BaseWizardPage page, bool val)
        {
            recursiveLayoutFix = true;
            page.AllowCancel = val;
            recursiveLayoutFix = false;
        }
        #endregion

        #region SetAllowFinish()
        private void SetAllowFinish(BaseWizardPage page, bool val)
        {
            recursiveLayoutFix = true;
            page.AllowFinish = val;
            recursiveLayoutFix = false;
        }
        #endregion

        #region OnLoad()
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        #endregion

        #region TryFillUsingFile()
        [Conditional("DEBUG")]
        private void TryFillUsingFile()
        {
            var dir = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);
            if (String.IsNullOrEmpty(dir))
                return;

            var ibardFile = Path.Combine(dir, "IBARD.txt");

            if (!File.Exists(ibardFile))
                return;

            var lines = File.ReadLines(ibardFile).ToArray();

            if (lines.Length > 0)
            {
                uxWizardPageAccountLogin.Text = lines[0];
            }

            if (lines.Length > 1)
            {
                uxWizardPageAccountPassword.Text = lines[1];
            }
        }
        #endregion

        #region uxWizardWelcomeShowMoreLinkLabel_LinkClicked()
        private void uxWizardWelcomeShowMoreLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new UrlRunner(presenter.Context).Run("https://www.ibard.com", String.Empty);
        }
        #endregion

        #region wizardPageServersInfo_Show()
        /// <summary>
        /// Loads the server list on the first visit only; a list that is not empty means it has
        /// already been loaded.
        /// </summary>
        private void wizardPageServersInfo_Show()
        {
            if (presenter.InstallServers.Length > 0)
                return;

            Cursor = Cursors.WaitCursor;
            try
            {
                presenter.LoadInstallServerInfo();
            }
            finally
            {
                Cursor = DefaultCursor;
            }

            // Shows at most three names; with 5 servers it lists three and adds a MoreServers line
            // that formats the remaining count, 2.
            var serversToList = presenter.InstallServers.Take(3);
            var moreNum = Math.Max(0, presenter.InstallServers.Length - 3);

            var sb = new System.Text.StringBuilder();
            foreach (var server in serversToList)
            {
                if (sb.Length > 0)
                    sb.AppendLine();
                sb.Append("* ");
                sb.Append(server.VisibleName);
            }
            if (moreNum > 0)
            {
                sb.AppendLine();
                sb.Append("* ");
                sb.Append(String.Format(OpIBardBackupWizardViewResources.MoreServers, moreNum));
            }

            uxWizardPageServersInfoLabelServers.Text = sb.ToString();
        }
        #endregion

        #region InstallShow()
        /// <summary>
        /// Entering the install page restarts at the first server and starts its install at once
        /// with empty credentials.
        /// </summary>
        private void InstallShow()
        {
            presenter.SetFirstServer();
            uxWizardPageInstallLogin.Text = String.Empty;
            uxWizardPageInstallPassword.Text = String.Empty;

            ResetInstallPage(true);
        }
        #endregion

        #region InstallNext()
        /// <summary>
        /// Moves to the next server and starts its install at once; Back stays disabled once a
        /// server has been handled.
        /// </summary>
        private void InstallNext()
        {
            presenter.SetNextServer();
            uxWizardPageInstallLogin.Text = String.Empty;
            uxWizardPageInstallPassword.Text = String.Empty;

            // InstallStart also turns Back off; setting it here keeps it off even if the install
            // throws.
            SetAllowBack(uxWizardPageInstall, false);

            ResetInstallPage(true);
        }
        #endregion

        #region ResetInstallPage()
        /// <summary>
        /// Resets the page for the current server; with start true the credential fields stay
        /// hidden because the first attempt uses no credentials.
        /// </summary>
        private void ResetInstallPage(bool start = false)
        {
            finishAction = InstallState.Unk;

            // After a failed first attempt, the login fields are shown only for a server that is
            // not local.
            uxWizardPageInstallLabelInfo.Visible = !(presenter.IsCurrentServerLocal || start);
            uxWizardPageInstallLogin.Visible = !(presenter.IsCurrentServerLocal || start);
            uxWizardPageInstallPassword.Visible = !(presenter.IsCurrentServerLocal || start);
            uxWizardPageInstallLabelInfo.Text = String.Format(accountLabel, presenter.CurrentServer.VisibleName);

            uxWizardPageInstallLogin.ReadOnly = false;
            uxWizardPageInstallPassword.ReadOnly = false;
            ToggleWarningsInInstallName(false);
            // Integer percentage of servers already handled: index 1 of 4 servers gives 100 / 4 =
            // 25.
            uxWizardPageInstallProgressBar.EditValue = (presenter.CurrentServerIndex * 100) / presenter.InstallServers.Length;
            SetAllowNext(uxWizardPageInstall, false);
            SetAllowCancel(uxWizardPageInstall, true);

            if (start)
            {
                InstallStart();
            }
        }
        #endregion

        #region InstallStart()
        /// <summary>
        /// async void because it is started from UI handlers; InstallIBard runs on a pool thread
        /// and the code after await resumes on the UI thread.
        /// </summary>
        private async void InstallStart()
        {
            // Marks an install as running; on success finishAction stays Wait, so the forward move
            // it causes counts the server as done.
            finishAction = InstallState.Wait;
            uxWizardPageInstallLogin.ReadOnly = true;
            uxWizardPageInstallPassword.ReadOnly = true;
            ToggleWarningsInInstallName(true);
            SetAllowNext(uxWizardPageInstall, false);
            SetAllowBack(uxWizardPageInstall, false);
            SetAllowCancel(uxWizardPageInstall, false);

            Cursor = Cursors.AppStarting;
            bool proceed;
            bool errorShown;
            try
            {
                try
                {
                    // The text boxes are read on the pool thread through InstallRun, while the
                    // boxes are read-only.
                    proceed = await Task.Run(() => InstallRun());
                    errorShown = false;
                }
                catch (Exception ex)
                {
                    // An exception resets the page so the credential fields appear, then shows the
                    // message and enables Next if a login was typed.
                    ResetInstallPage(false);
                    ShowInstallError(ex.Message);
                    UpdateInstallAllowNext();
                    proceed = false;
                    errorShown = true;
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            // Success moves forward through the page-change handler, which either loads the next
            // server or, after the last one, goes to the account page.
            if (proceed)
            {
                accountsCreated++;
                uxWizard.SetNextPage();
            }
            else if (!errorShown)
            {
                // A false result without an error asks for credentials: finishAction returns to
                // Unk, so the next Next click calls InstallStart with the typed login.
                ResetInstallPage(false);
                ToggleWarningsInInstallName(false);
                UpdateInstallAllowNext();
            }
        }
        #endregion

        #region InstallRun()
        /// <summary>
        /// Returns the presenter's result for the typed login and password; empty strings on the
        /// first attempt for each server.
        /// </summary>
        private bool InstallRun()
        {
            return presenter.InstallIBard(uxWizardPageInstallLogin.Text, uxWizardPageInstallPassword.Text);
        }
        #endregion

        #region InstallSkip()
        /// <summary>
        /// Marks the server as skipped and triggers a forward move, which the page-change handler
        /// turns into loading the next server or leaving the page.
        /// </summary>
        private void InstallSkip()
        {
            finishAction = InstallState.Skip;
            uxWizard.SetNextPage();
        }
        #endregion

        #region uxWizardPageInstallLogin_TextChanged()
        private void uxWizardPageInstallLogin_TextChanged(object sender, EventArgs e)
        {
            UpdateInstallAllowNext();
        }
        #endregion

        #region UpdateInstallAllowNext()
        /// <summary>
        /// Next on the install page needs only a login; the password may be empty.
        /// </summary>
        private void UpdateInstallAllowNext()
        {
            SetAllowNext(uxWizardPageInstall, !String.IsNullOrEmpty(uxWizardPageInstallLogin.Text));
        }
        #endregion

        #region ShowInstallError()
        /// <summary>
        /// Shows InstallErrorText and the exception message in red in the two progress labels.
        /// </summary>
        private void ShowInstallError(string message)
        {
            uxWizardPageInstallLabelProgressInfo.ForeColor = Color.Red;
            uxWizardPageInstallLabelProgressInfo.Text = OpIBardBackupWizardViewResources.InstallErrorText;
            uxWizardPageInstallLabelProgressInfo.Visible = true;
            uxWizardPageInstallLabelWaitError.ForeColor = Color.Red;
            uxWizardPageInstallLabelWaitError.Text = message;
            uxWizardPageInstallLabelWaitError.Visible = true;
        }
        #endregion

        #region ToggleWarningsInInstallName()
        /// <summary>
        /// Restores the progress labels to the info label's color and their template texts, with
        /// the current server's name filled in.
        /// </summary>
        private void ToggleWarningsInInstallName(bool visible)
        {
            uxWizardPageInstallLabelProgressInfo.ForeColor = uxWizardPageInstallLabelInfo.ForeColor;
            uxWizardPageInstallLabelProgressInfo.Text = String.Format(accountLabelProgressInfo, presenter.CurrentServer.VisibleName);
            uxWizardPageInstallLabelProgressInfo.Visible = visible;
            uxWizardPageInstallLabelWaitError.ForeColor = uxWizardPageInstallLabelInfo.ForeColor;
            uxWizardPageInstallLabelWaitError.Text = accountWaitError;
            uxWizardPageInstallLabelWaitError.Visible = visible;
        }
        #endregion

        #region LoginToIBardNow()
        /// <summary>
        /// Runs on the UI thread, so the wizard waits for the login call; a thrown exception's
        /// message is shown and false is returned to cancel the page change.
        /// </summary>
        private bool LoginToIBardNow()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // The Refresh inside ShowLoginProgress repaints the wizard so the progress text is
                // visible before the blocking call.
                ShowLoginProgress(true);
                presenter.LoginToIBard(uxWizardPageAccountLogin.Text, uxWizardPageAccountPassword.Text);
                ShowLoginProgress(false);
                return true;
            }
            catch (Exception ex)
            {
                ShowLoginError(ex.Message);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        #endregion

        #region ShowLoginProgress()
        private void ShowLoginProgress(bool visible)
        {
            uxWizardPageAccountWaitError.Text = OpIBardBackupWizardViewResources.LoginProgress;
            uxWizardPageAccountWaitError.ForeColor = uxWizardPageAccountLabelInfo.ForeColor;
            uxWizardPageAccountWaitError.Visible = visible;
            uxWizardPageAccountErrorMessage.Visible = false;
            uxWizard.Refresh();
        }
        #endregion

        #region ShowLoginError()
        /// <summary>
        /// Puts the stored error template in the wait label and the exception message below it,
        /// both visible, in red.
        /// </summary>
        private void ShowLoginError(string message)
        {
            uxWizardPageAccountWaitError.Text = accountLabelError;
            uxWizardPageAccountWaitError.ForeColor = Color.Red;
            uxWizardPageAccountWaitError.Visible = true;
            uxWizardPageAccountErrorMessage.Text = message;
            uxWizardPageAccountErrorMessage.Visible = true;
            uxWizard.Refresh();
        }
        #endregion

        #region uxWizardPageAccountCredentials_TextChanged()
        /// <summary>
        /// Shared by both account text boxes: Next is enabled only when login and password are both
        /// not empty.
        /// </summary>
        private void uxWizardPageAccountCredentials_TextChanged(object sender, EventArgs e)
        {
            SetAllowNext(uxWizardPageAccount, !String.IsNullOrEmpty(uxWizardPageAccountLogin.Text)
                                              && !String.IsNullOrEmpty(uxWizardPageAccountPassword.Text));
        }
        #endregion

        #region uxWizardPageAccountForgotPassword_LinkClicked()
        private void uxWizardPageAccountForgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            presenter.ResetIBardPassword();
        }
        #endregion

        #region uxWizardPageAccountNewAccount_Click()
        private void uxWizardPageAccountNewAccount_Click(object sender, EventArgs e)
        {
            presenter.CreateIBardAccount();
        }
        #endregion

        #region wizardPageFirms_Show()
        /// <summary>
        /// Loads firms on the first visit only and checks every row, so all firms are selected by
        /// default.
        /// </summary>
        private void wizardPageFirms_Show()
        {
            if (uxWizardPageFirmsList.DataSource != null)
                return;

            Cursor = Cursors.WaitCursor;
            try
            {
                uxWizardPageFirmsList.DataSource = presenter.GetFirms();
                uxWizardPageFirmsListGridView.CheckboxSelectAllRows();
            }
            finally
            {
                Cursor = DefaultCursor;
            }
        }
        #endregion

        #region wizardPageFirms_Hide()
        private void wizardPageFirms_Hide()
        {
            // Each checked row is a DataRow whose Baz_BazId column is read as an int id.
            var indexes = uxWizardPageFirmsList.GetSelectedItems().Cast<System.Data.DataRow>().Select(row => (int)row["Baz_BazId"]);

            presenter.SetSelectedFirms(indexes.ToArray());
            presenter.SetAutoBackupForNewFirms(uxWizardPageFirmsAutoBackupNewFirm.Checked);
        }
        #endregion

        #region wizardPageSchedule_Show()
        /// <summary>
        /// Loads schedules on the first visit and checks the row whose Tag column is "optimal".
        /// </summary>
        private void wizardPageSchedule_Show()
        {
            if (uxWizardPageScheduleList.DataSource != null)
                return;

            Cursor = Cursors.WaitCursor;
            try
            {
                uxWizardPageScheduleList.DataSource = presenter.GetSchedules();
                var rowIdx = uxWizardPageScheduleListGridView.LocateByValue("Tag", "optimal");

                uxWizardPageScheduleListGridView.SetRowCheckboxSelection(rowIdx, true);
            }
            finally
            {
                Cursor = DefaultCursor;
            }
        }
        #endregion

        #region uxWizardPageScheduleList_MultiSelectionChanged()
        /// <summary>
        /// Keeps at most one schedule checked: any change other than ClearAll clears all rows and
        /// checks again only a single newly selected row.
        /// </summary>
        private void uxWizardPageScheduleList_MultiSelectionChanged(object sender, ListControlMultiSelectionChangedEventArgs e)
        {
            // CheckboxUnselectAllRows and SetRowCheckboxSelection raise this event again; the flag
            // makes those nested calls return at once.
            if (updatingGrid)
                return;

            if (!(e.ChangeType == ListControlMultiSelectionChangeType.ClearAll))
            {
                updatingGrid = true;
                try
                {
                    uxWizardPageScheduleListGridView.CheckboxUnselectAllRows();
                    // Selecting several rows in one change leaves none checked, so Finish turns
                    // off until one row is chosen.
                    if (e.ChangeType == ListControlMultiSelectionChangeType.Select && e.AffectedRows.Length == 1)
                    {
                        uxWizardPageScheduleListGridView.SetRowCheckboxSelection(e.AffectedRows[0], true);
                    }
                }
                finally
                {
                    updatingGrid = false;
                }
            }

            // Finish is allowed only with exactly one checked schedule, which
            // wizardPageSchedule_Hide reads at index 0.
            SetAllowFinish(uxWizardPageSchedule, uxWizardPageScheduleList.GetSelectedItems().Length == 1);
        }
        #endregion

        #region wizardPageSchedule_Hide()
        private void wizardPageSchedule_Hide()
        {
            // The selected item is cast to OpIBard24Schedule before Finish runs; the wait cursor
            // is restored even if Finish throws.
            presenter.ChosenSchedule = (OpIBard24Schedule)uxWizardPageScheduleList.GetSelectedItems()[0];
            Cursor = Cursors.WaitCursor;
            try
            {
                presenter.Finish();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        #endregion

        #endregion

        #region Private methods

        #region Dispose()
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #endregion
    }
}
