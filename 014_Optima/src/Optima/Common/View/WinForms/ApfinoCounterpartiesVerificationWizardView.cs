/*
 * Runs a DevExpress wizard dialog that checks an exchange key and account, reads the chosen
 * counterparties from the database, fetches or orders verification reports through the presenter,
 * and ends on a single result page. The caller must call InitializeWizardBeforeOpeningWindow
 * before the form is shown; it creates the presenter, checks the stored key, and leaves the page
 * to open in StartPage, which OnLoad then selects. If the key check fails, the user types a key on
 * one of two key pages, and wizard_SelectedPageChanging repeats the check, report reading and
 * ordering before redirecting navigation to the result page. Several boolean flags shared by these
 * methods stop the page-change handler from reacting while the code itself switches pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using DevExpress.Utils;
using DevExpress.Utils.Menu;

using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.Helpers;

using log4net;
using Optima.Common.Logic.Resources;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.Presenters;
using Optima.Common.Logic.Apfino;
using ApfinoService.Wrapper.Model;

namespace Optima.Common.View.WinForms
{
    [Optima.Common.Procedure(ProcedureId.ApfinoCounterpartiesVerification)]	
    [View(ViewId.ApfinoCounterpartiesVerificationWizard)]	
    public class ApfinoCounterpartiesVerificationWizardView : OpForm, IApfinoCounterpartiesVerificationWizardView
    {
        #region field

        /// <summary>
        /// Becomes true only through SetDBDataChanged. This class resets it to false when the
        /// repeat-verification answer is None, and callers read it through DBDataChanged.
        /// </summary>
        private bool DBDataChangedProperty = false;
        public bool DBDataChanged { get { return DBDataChangedProperty; } }


        public void SetDBDataChanged() { DBDataChangedProperty = true; }


        #endregion

        #region Const


        public Optima.Common.Logic.Apfino.ApfinoCounterpartyVerificationMode WizardMode = ApfinoCounterpartyVerificationMode.OnExchangeKeyCheck;

        #endregion

        #region field properties

        public string ReportUrl = null;
        private DateTime SmartLinkRefreshTimeLimit = DateTime.MinValue;

        /// <summary>
        /// Counterparty IDs given by the caller. They are read back through KontrahenciIDMethod and
        /// passed to the presenter's filter, WillOrderReports and OrderReports.
        /// </summary>
        private int[] KontrahenciIDProperty;

        /// <summary>
        /// Forwarded unchanged to Presenter.GetNewReports and Presenter.OrderReports.
        /// </summary>
        private bool showWaitWindow;

        /// <summary>
        /// Created in InitializeWizardBeforeOpeningWindow. Every handler, including the hyperlink
        /// handlers, dereferences it, so they depend on that call having run first.
        /// </summary>
        private Optima.Common.View.Presenters.ApfinoCounterpartiesVerificationWizardPresenter Presenter = null;
        private Optima.Common.Logic.Apfino.ApfinoOptimaWrapper ApfinoOptimaWrapperProperty = null;

        /// <summary>
        /// These three flags are filled through the out parameters of CheckAccountAndSmart.
        /// Available hides the invalid-key page, NoLimit skips the WillOrderReports check, and
        /// NoAuthorization sends the flow to the NoAuth page before any other outcome.
        /// </summary>
        private bool ConnectionWithAccountAvailable = false;
        private bool ConnectionWithAccountNoLimit = false;
        private bool ConnectionWithAccountNoAuthorization = false;
        /// <summary>
        /// True only while CheckAccountAndSmart is running; the try/finally there clears it even
        /// when the presenter throws. While it is set, the page-changing handler returns at once,
        /// so a second forward event raised during a check starts no second check.
        /// </summary>
        private bool CheckExchangeKeyExecuting = false;
        /// <summary>
        /// Defaults to All. ReadReportsMethod overwrites it only when at least one counterparty
        /// falls into the repeat group. The value None stops the whole process.
        /// </summary>
        private Optima.Common.Logic.Apfino.RepeatVerification RepeatVerificationProperty = RepeatVerification.All;
        private static readonly ILog log = LogManager.GetLogger(typeof(
            ApfinoCounterpartiesVerificationWizardView));

        /// <summary>
        /// Page to open when the form loads. A null value means nothing is selected. It is also
        /// passed as an out argument to InitializeWizardPageMethod, so for that call the parameter
        /// and this field share the same storage.
        /// </summary>
        public BaseWizardPage StartPage = null;

        /// <summary>
        /// Stays false until OnLoad. Until then SelectWizardPageDuringProgram does nothing, so the
        /// page visibility set during initialization is kept.
        /// </summary>
        private bool ShowExistent = false;
        /// <summary>
        /// True during initialization and during OnLoad. While it is true, SelectedPageChanging
        /// ignores events, so selecting StartPage from code triggers no key check.
        /// </summary>
        private bool WizardSwitch;
        /// <summary>
        /// Set while the page-changing handler reads and orders reports. Both
        /// SelectWizardPageDuringProgram and SelectedPageChanging return early while it is true.
        /// </summary>
        private bool SelectWizardPageDuringProgramSwitch = false;
        /// <summary>
        /// Set around the handler's own e.Page and Visible changes, so any nested
        /// SelectedPageChanging raised meanwhile returns without doing anything.
        /// </summary>
        private bool PageChangingSwitch = false;

        #endregion

        #region controls

        private System.ComponentModel.IContainer components = null;
        private Optima.Common.View.WinForms.Controls.OpWizard uxWizard;
        private DevExpress.XtraWizard.WizardPage uxWizardPageSetExchangeKey;
        private DevExpress.XtraWizard.WizardPage uxWizardPageInvalidExchangeKey;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoService;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoSubscription;
        private DevExpress.XtraWizard.WizardPage uxWizardPageTimeout;
        private Optima.Common.View.WinForms.Components.OpValidationProvider opValidationProvider1;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxDalnerixApfinoHyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel8;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxExchangeKey;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel9;
        private Optima.Common.View.WinForms.Controls.OpLabel uxKonaktHyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel11;
        private Optima.Common.View.WinForms.Controls.OpImage opImage2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxArtykulHyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxExchangeKey2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxLabel1;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel12;
        private Optima.Common.View.WinForms.Controls.OpImage opImage1;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel13;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel14;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
        private Optima.Common.View.WinForms.Controls.OpImage opImage3;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel26;
        private DevExpress.XtraWizard.WizardPage uxWizardPageOtherError;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel36;
        private Optima.Common.View.WinForms.Controls.OpImage opImage9;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel37;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel38;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel3;
        private Optima.Common.View.WinForms.Controls.OpImage opImage4;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel4;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel5;
        private DevExpress.XtraWizard.WizardPage uxWizardPageSubscriptionLimitExceeded;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel6;
        private Optima.Common.View.WinForms.Controls.OpImage opImage5;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel10;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel15;
        private DevExpress.XtraWizard.WizardPage uxWizardPageFailed;
        private Optima.Common.View.WinForms.Controls.OpLabel uxContactUsHyperlink;
        private Optima.Common.View.WinForms.Controls.OpImage opImage8;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel20;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel21;
        private DevExpress.XtraWizard.WizardPage uxWizardPageOK;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel7;
        private Optima.Common.View.WinForms.Controls.OpImage opImage6;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel31;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoAccount_BROnClientDB;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel16;
        private Optima.Common.View.WinForms.Controls.OpImage opImage7;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel17;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel18;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoAuth_BROnClientDB;
        private Optima.Common.View.WinForms.Controls.OpImage opImage10;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel22;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel23;

        #endregion

        #region method

        /// <summary>
        /// Getter and setter pair over KontrahenciIDProperty. Only the array reference is stored,
        /// so the caller's later changes to the array elements are visible here.
        /// </summary>
        private int[] KontrahenciIDMethod() { return KontrahenciIDProperty; }
        private void KontrahenciIDMethod(int[] value) { KontrahenciIDProperty = value; }


        /// <summary>
        /// Only builds the controls. Presenter stays null until InitializeWizardBeforeOpeningWindow
        /// runs.
        /// </summary>
        public ApfinoCounterpartiesVerificationWizardView()		
        {
            InitializeComponent();
        }


        public ApfinoCounterpartiesVerificationWizardView(ViewContext _context)		
            : base(_context)		
        {
            InitializeComponent();
        }

        
        /// <summary>
        /// Must run before the form is shown. It checks the stored key with _secondAttempt true and
        /// an empty key string. If the check fails, it returns with StartPage already set by
        /// InitializeWizardPageMethod to the key page, NoService, NoAuth or OtherError. Otherwise
        /// it reads the counterparties, fetches pending reports and orders new ones, and picks the
        /// result page.
        /// </summary>
        public void InitializeWizardBeforeOpeningWindow(Optima.Common.Logic.Apfino.ApfinoOptimaWrapper _apfinoOptimaWrapper, int[] _kontrahenciID, bool _showWaitWindow)
        {
            WizardSwitch = true;
            ApfinoOptimaWrapperProperty = _apfinoOptimaWrapper;
            KontrahenciIDMethod(_kontrahenciID);
            showWaitWindow = _showWaitWindow;
            Presenter = new ApfinoCounterpartiesVerificationWizardPresenter(this, ApfinoOptimaWrapperProperty, log);
            log.Info("Verify Counterparties Wizard");
            bool CheckStatus;
            // StartPage is passed as the out argument, so assignments to StartPage inside the
            // method and to its out parameter both land in this field.
            if (InitializeWizardPageMethod(true, "", out CheckStatus, out StartPage) == false)
                return;
            {
                BaseWizardPage tempStartPage;
                List<ApfinoVycReport> tempNewReports = null;
                // May open the modal repeat-question dialog, which changes
                // RepeatVerificationProperty.
                ReadReportsMethod();
                if (RepeatVerificationProperty == RepeatVerification.None)
                {
                    // The user declined to repeat, so StartPage is left null and OnLoad selects no
                    // page.
                    DBDataChangedProperty = false;
                    StartPage = null;
                    return;
                }
                else
                {
                    // Pending reports are fetched first. A non-null page means the fetch status
                    // was something other than Ok, and in that case ordering is skipped.
                    tempNewReports = GetNewReportsAndSelectWizardPageForDisplayFromThemMethod(out tempStartPage);
                    if (tempStartPage != null)
                        StartPage = tempStartPage;
                    else
                    {
                        // Ordering runs only after a fetch that returned Ok. A null result from
                        // ordering also means Ok, so the OK page is used.
                        tempStartPage = OrderReportsIfNessesaryAndSelectWizardPageForDisplayMethod(tempNewReports);
                        if (tempStartPage != null)
                            StartPage = tempStartPage;
                        else
                            StartPage = uxWizardPageOK;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the status is true, the account is available and there is no
        /// authorization problem. In second-attempt mode it checks the stored key without a wait
        /// window and writes failures to StartPage. In first-attempt mode it checks the typed key
        /// inside StartOpenWait, returns the error page through the out parameter and makes that
        /// page visible. Example: first attempt, status true, account unavailable gives the
        /// NoService page, made visible, and the method returns false.
        /// </summary>
        private bool InitializeWizardPageMethod(bool _secondAttempt, string _exchangeKey, out bool _status, out BaseWizardPage _errorOnCheckWizardPage)
        {
            _status = false;
            _errorOnCheckWizardPage = null;
            if (_secondAttempt)
            {
                try
                {
                    // When the stored key is empty, no check runs. The connection flags keep their
                    // earlier values, false at first, so the flow below ends on the key entry
                    // page.
                    if (Presenter.ExchangeKeyIsEmpty == false)
                    {
                        CheckAccountAndSmart("", out _status, out ConnectionWithAccountAvailable, out ConnectionWithAccountNoLimit, out ConnectionWithAccountNoAuthorization);
                    }
                    else
                    {
                        _status = false;
                        log.Debug("  Null secret...");
                    }
                }
                catch (Exception)
                {
                    // Any exception from the check ends on the OtherError page before any
                    // visibility logic runs.
                    StartPage = uxWizardPageOtherError;
                    return false;
                }
            }

            else
            {
                bool status = false;
                // A lambda cannot assign a method's out parameter, so the result goes through the
                // local status and is copied into _status afterwards. The connection flags are
                // fields, so the lambda can pass them as out directly.
                Presenter.Context.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontrahentaWRejestrachDluznikow, () => CheckAccountAndSmart(_exchangeKey, out status,
                    out ConnectionWithAccountAvailable,
                    out ConnectionWithAccountNoLimit, out ConnectionWithAccountNoAuthorization));
                _status = status;
            }
                
            // The invalid-key page is only needed when the account cannot be reached, so a
            // reachable account hides it.
            if (ConnectionWithAccountAvailable == true) uxWizardPageInvalidExchangeKey.Visible = false;
            // This test comes before the status tests, so a missing authorization wins in both
            // modes and hides both key pages.
            if (ConnectionWithAccountNoAuthorization == true)
            {
                uxWizardPageSetExchangeKey.Visible = false;
                uxWizardPageInvalidExchangeKey.Visible = false;
                StartPage = uxWizardPageNoAuth_BROnClientDB;
                _errorOnCheckWizardPage = uxWizardPageNoAuth_BROnClientDB;
                return false;
            }

            if (_secondAttempt)
            {
                // A false status leads to key entry. A true status with an unreachable account
                // leads to NoService.
                if (_status == false || ConnectionWithAccountAvailable == false)
                {
                    if (_status == false)
                    {
                        StartPage = uxWizardPageSetExchangeKey;
                        return false;
                    }
                    else if (ConnectionWithAccountAvailable == false)
                    {
                        StartPage = uxWizardPageNoService;
                        return false;
                    }
                }
            }
            else
            {
                // In the first-attempt mode a wrong key leads to the invalid-key page, where the
                // user can try again in uxExchangeKey2.
                if (_status == false)
                {
                    _errorOnCheckWizardPage = uxWizardPageInvalidExchangeKey;
                    _errorOnCheckWizardPage.Visible = true;
                    return false;
                }
                if (ConnectionWithAccountAvailable == false)
                {
                    _errorOnCheckWizardPage = uxWizardPageNoService;
                    _errorOnCheckWizardPage.Visible = true;
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Splits the counterparties into two groups. A row goes to the first list when
        /// IsCounterpartyToAct accepts it with _AHK, and otherwise to the repeat list when it
        /// accepts it with _AHP. Only a non-empty repeat list has an effect here: it opens the
        /// repeat question. Example: for IDs {5, 7}, where 5 passes _AHK and 7 passes only _AHP,
        /// the dialog is shown.
        /// </summary>
        private void ReadReportsMethod()
        {
            List<int> kontrahenciForCounterpartiesVerification = new List<int>();
            List<int> kontrahenciForCounterpartiesVerificationRepeat = new List<int>();

            // The presenter builds the filter text from the ID array, and it is appended directly
            // after WHERE.
            string kontrahenciFilter = Presenter.GetCounterpartyInFilter(KontrahenciIDMethod());
            string sqlText = "SELECT " +
                                "Knt_KntID, " +
                                "Knt_Nip, " +
                                "Knt_NipKraj, " +
                                "Knt_ApfinoVerifDate " +
                                "FROM cdn.Kontrahenci " +
                                "WHERE " + kontrahenciFilter;

            DataTable kontrahenciForCheck = Presenter.Context.Data.SqlUtils.GetSqlDataTable(sqlText, false);
            foreach (DataRow kontrahentForCheck in kontrahenciForCheck.Rows)
            {
                // Convert.ToInt32 throws if Knt_KntID is DBNull.
                int kntID = Convert.ToInt32(kontrahentForCheck["Knt_KntID"]);
                if (ApfinoOptimaWrapper.IsCounterpartyToAct(kontrahentForCheck, Presenter.Context, ActionType._AHK, false))
                    kontrahenciForCounterpartiesVerification.Add(kntID);
                else if (ApfinoOptimaWrapper.IsCounterpartyToAct(kontrahentForCheck, Presenter.Context, ActionType._AHP, false))
                    kontrahenciForCounterpartiesVerificationRepeat.Add(kntID);
            }
            if (kontrahenciForCounterpartiesVerificationRepeat.Count > 0)
            {
                // The dialog is modal. Its answer is read before the using block disposes it, and
                // it replaces the earlier RepeatVerificationProperty.
                using (ApfinoCounterpartiesVerificationRepeatQuestionView repeatVerfication = new ApfinoCounterpartiesVerificationRepeatQuestionView(Context))
                {
                    repeatVerfication.ShowDialog();
                    RepeatVerificationProperty = repeatVerfication.RepeatVerification;
                }
            }
        }

        /// <summary>
        /// Setting ShowExistent turns on SelectWizardPageDuringProgram. WizardSwitch stays true
        /// around base.OnLoad and the page selection, so the page-changing handler ignores the
        /// events these cause. It is cleared afterwards so user navigation is handled. When
        /// StartPage is null, every page is hidden and none is selected.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            ShowExistent = true;
            WizardSwitch = true;
            base.OnLoad(e);
            SelectWizardPageDuringProgram(StartPage, true);
            WizardSwitch = false;
        }

        /// <summary>
        /// Metoda odpowiadająca za wyświetlenie kolejnej strony wizarda.
        /// </summary>
        private void SelectWizardPageDuringProgram(BaseWizardPage _page, bool _newPageAsSelectedPage = false)
        {
            // The method does nothing before OnLoad and while the handler is reading or ordering
            // reports.
            if (ShowExistent == false || SelectWizardPageDuringProgramSwitch == true)
                return;

            // A null page hides every page and selects nothing.
            if (_page != null)
                _page.Visible = true;

            // Ukrywanie wszystkich stron, oprócz wybranej
            if (_page != uxWizardPageSetExchangeKey)
                uxWizardPageSetExchangeKey.Visible = false;
            if (_page != uxWizardPageInvalidExchangeKey)
                uxWizardPageInvalidExchangeKey.Visible = false;
            if (_page != uxWizardPageNoService)
                uxWizardPageNoService.Visible = false;
            if (_page != uxWizardPageNoSubscription)
                uxWizardPageNoSubscription.Visible = false;
            if (_page != uxWizardPageSubscriptionLimitExceeded)
                uxWizardPageSubscriptionLimitExceeded.Visible = false;
            if (_page != uxWizardPageFailed)
                uxWizardPageFailed.Visible = false;
            if (_page != uxWizardPageOK)
                uxWizardPageOK.Visible = false;
            if (_page != uxWizardPageNoAccount_BROnClientDB)
                uxWizardPageNoAccount_BROnClientDB.Visible = false;
            if (_page != uxWizardPageTimeout)
                uxWizardPageTimeout.Visible = false;
            if (_page != uxWizardPageOtherError)
                uxWizardPageOtherError.Visible = false;
            if (_page != uxWizardPageNoAuth_BROnClientDB)
                uxWizardPageNoAuth_BROnClientDB.Visible = false;
            // Jeżeli wyświetlana jest strona, gdzie można wypełnić klucz wymiany, wyświetlanie stron błędów sprawdzania ustawiane jest na true.
            if (_page == uxWizardPageSetExchangeKey || _page == uxWizardPageInvalidExchangeKey)
            {
                // Example: selecting uxWizardPageSetExchangeKey leaves three pages visible: the
                // key page, the invalid-key page and NoService. The handler can then redirect
                // navigation to either error page.
                uxWizardPageInvalidExchangeKey.Visible = true;
                uxWizardPageNoService.Visible = true;
            }
            // The page-changing handler passes false because it moves the wizard by setting e.Page
            // instead of SelectedPage.
            if (_newPageAsSelectedPage && _page != null)
                uxWizard.SelectedPage = _page;
        }


        #region Obsługa zdarzeń

        /// <summary>
        /// Handles only forward moves from the two key pages; every other change passes through
        /// untouched. Each branch cancels on an empty key, checks the typed key, and on success
        /// reads the counterparties, fetches and orders reports, and redirects e.Page to the result
        /// page. The two branches differ in how they react when GetSecretAndClientID throws and
        /// when the check fails.
        /// </summary>
        private void wizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (WizardSwitch == true || SelectWizardPageDuringProgramSwitch == true || PageChangingSwitch == true) return;

            // The key is first sent to the wrapper. If that call throws, the outer catch only logs
            // it and leaves e unchanged.
            if (e.PrevPage == uxWizardPageSetExchangeKey && e.Direction == Direction.Forward)
            {
                if (string.IsNullOrEmpty(uxExchangeKey.Text)) // Puste pole
                {
                    e.Cancel = true;
                    uxExchangeKey.Select();
                    return;
                }
                
                // Ochrona przed wykonaniem kilkukrotnie kodu od jednego wywołania zdarzenia
                if (CheckExchangeKeyExecuting == true)
                    return;

                BaseWizardPage page = null;
                try
                {
                    ApfinoOptimaWrapperProperty.GetSecretAndClientID(uxExchangeKey.Text);
                    bool status = true;
                    // Runs in first-attempt mode with the typed key. On failure, page holds the
                    // invalid-key, NoService or NoAuth page.
                    if (InitializeWizardPageMethod(false, uxExchangeKey.Text, out status, out page))
                    {
                        // Jeżeli sprawdzenie konta zwróciło status true, przypisano nowy klucz wymiany i nie nastąpiła blokada konta
                        uxWizardPageNoService.Visible = false;
                        uxWizardPageNoSubscription.Visible = false;

                        // Both flags stay set while reports are processed, so page changes made
                        // from code during this work are ignored.
                        SelectWizardPageDuringProgramSwitch = true;
                        PageChangingSwitch = true;
                        try
                        {
                            List<ApfinoVycReport> tempNewReports = null;
                            ReadReportsMethod();
                            if (RepeatVerificationProperty == RepeatVerification.None)
                            {
                                // Close is called on a declined repeat, but the finally block
                                // below still runs, so page falls back to the OK page and is
                                // assigned to e.Page.
                                DBDataChangedProperty = false;
                                Close();
                                return;
                            }
                            // The lambda can assign page through out because page is a captured
                            // local. A non-null page means the fetch status was not Ok, so
                            // ordering is skipped.
                            Presenter.Context.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontrahentaWRejestrachDluznikow, () => tempNewReports = GetNewReportsAndSelectWizardPageForDisplayFromThemMethod(out page));
                            if (page == null)
                            {
                                Presenter.Context.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontrahentaWRejestrachDluznikow, () => page = OrderReportsIfNessesaryAndSelectWizardPageForDisplayMethod(tempNewReports));
                            }
                        }
                        catch
                        {
                            // The rethrow reaches the outer catch, which logs it. The finally
                            // block runs first, so the wizard still lands on the OtherError page.
                            page = uxWizardPageOtherError;
                            throw;
                        }
                        finally
                        {
                            // Cleared first so that the SelectWizardPageDuringProgram call below
                            // is not skipped by its own guard.
                            SelectWizardPageDuringProgramSwitch = false;
                            if (page == null)
                                page = uxWizardPageOK;
                            if (!page.Visible)
                                page.Visible = true;
                            SelectWizardPageDuringProgram(page, false);
                            e.Page = page;
                            PageChangingSwitch = false;
                        }
                    }
                    else
                    {
                        // The invalid-key page is already visible from the key page setup, so it
                        // only needs the redirect. Other error pages are first made visible while
                        // PageChangingSwitch holds off nested handling.
                        if (page == uxWizardPageInvalidExchangeKey)
                            e.Page = page;
                        else
                        {
                            PageChangingSwitch = true;
                            if (!page.Visible)
                                page.Visible = true;
                            e.Page = page;
                            PageChangingSwitch = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Błąd wizarda ApfinoCounterpartiesVerificationWizard", ex);
                }
            }
            else if (e.PrevPage == uxWizardPageInvalidExchangeKey && e.Direction == Direction.Forward)
            {
                if (string.IsNullOrEmpty(uxExchangeKey2.Text)) // Puste pole
                {
                    uxExchangeKey2.Select();
                    e.Cancel = true;
                    return;
                }

                if (CheckExchangeKeyExecuting == true)
                    return;

                BaseWizardPage page = null;
                try
                {
                    try
                    {
                        ApfinoOptimaWrapperProperty.GetSecretAndClientID(uxExchangeKey2.Text);
                    }
                    catch (Exception ex)
                    {
                        // Rejestracja sprawdzania klucza została przerwana.
                        log.Error("Błąd wizarda ApfinoCounterpartiesVerificationWizard", ex);
                        e.Cancel = true;
                        return;
                    }

                    // Receives the check status so that a wrong key can be told apart from an
                    // unreachable account or missing authorization.
                    bool tempStatusForPositiveConnectionWithAccount = false;
                    // Jeżeli sprawdzenie konta zwróciło status true, przypisano nowy klucz wymiany i nie nastąpiła blokada konta
                    if (InitializeWizardPageMethod(false, uxExchangeKey2.Text, out tempStatusForPositiveConnectionWithAccount, out page))
                    {
                        uxWizardPageNoService.Visible = false;
                        uxWizardPageNoSubscription.Visible = false;

                        SelectWizardPageDuringProgramSwitch = true;
                        PageChangingSwitch = true;
                        try
                        {
                            List<ApfinoVycReport> tempNewReports = null;
                            ReadReportsMethod();
                            if (RepeatVerificationProperty == RepeatVerification.None)
                            {
                                DBDataChangedProperty = false;
                                Close();
                                return;
                            }
                            Presenter.Context.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontrahentaWRejestrachDluznikow, () => tempNewReports = GetNewReportsAndSelectWizardPageForDisplayFromThemMethod(out page));
                            if (page == null)
                            {
                                Presenter.Context.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontrahentaWRejestrachDluznikow, () => page = OrderReportsIfNessesaryAndSelectWizardPageForDisplayMethod(tempNewReports));
                            }
                        }
                        catch
                        {
                            page = uxWizardPageOtherError;
                            throw;
                        }
                        finally
                        {
                            SelectWizardPageDuringProgramSwitch = false;
                            if (page == null)
                                page = uxWizardPageOK;
                            if (!page.Visible)
                                page.Visible = true;
                            SelectWizardPageDuringProgram(page, false);
                            e.Page = page;
                            PageChangingSwitch = false;
                        }
                    }
                    else
                    {
                        // A wrong key keeps the user on this page with the box focused. Otherwise
                        // the key was accepted but the account is unreachable or unauthorized, and
                        // navigation goes to that error page.
                        if (tempStatusForPositiveConnectionWithAccount == false)
                        {
                            uxExchangeKey2.Select();
                            e.Cancel = true;
                            return;
                        }
                        PageChangingSwitch = true;
                        if (!page.Visible)
                            page.Visible = true;
                        e.Page = page;
                        PageChangingSwitch = false;
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Błąd wizarda ApfinoCounterpartiesVerificationWizard", ex);
                }
            }            
        }

        /// <summary>
        /// Puts focus in the key box of the page just shown. For the first key page, BeginInvoke
        /// posts the Select to the message loop, so it runs after the wizard has finished switching
        /// pages.
        /// </summary>
        private void wizard_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            if (e.Page == uxWizardPageSetExchangeKey)
            {
                if (uxWizardPageSetExchangeKey.Visible)
                {
                    BeginInvoke(new Action(() =>
                    {
                        uxExchangeKey.Select();
                    }));
                }
            }
            else if (e.Page == uxWizardPageInvalidExchangeKey)
            {
                if (uxWizardPageInvalidExchangeKey.Visible)
                    uxExchangeKey2.Select();
            }
        }

        /// <summary>
        /// Opens a fixed address through UrlRunner with the presenter context. The designer also
        /// wires several error-page labels to this handler.
        /// </summary>
        private void uxDalnerixApfinoHyperlinkLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            var uo = new UrlRunner(Presenter.Context);
            uo.Run("https://app.registry-service.example/ext/erp/", "");
        }

        private void uxAddHyperlinkLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            var uo = new UrlRunner(Presenter.Context);
            uo.Run("https://help.erp-vendor.example/docs/integration-confirmation/", "");
        }

        private void uxKonakt_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            var uo = new UrlRunner(Presenter.Context);
            uo.Run("https://registry-service.example/contact/", "");
        }

        /// <summary>
        /// Opens the fixed contact address shown on the Failed page.
        /// </summary>
        private void uxContactUsHyperlink_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            var uo = new UrlRunner(Presenter.Context);
            uo.Run("https://registry-service.example/c/erp/contact/(?)", "");
        }

        /// <summary>
        /// Sizes are scaled through FontFactory.CalcWidth. The next, finish and cancel X positions
        /// use the same formula, so these buttons share one spot at the right edge. Example: if the
        /// form is 600 wide and CalcWidth returns 45 and 132, each button's X is 600 - 45 - 132 =
        /// 423.
        /// </summary>
        private int helpButtonPosX { get { return FontFactory.CalcWidth(30); } }
        private int nextButtonPosX { get { return this.Width - FontFactory.CalcWidth(45) - nextButtonWidth; } }
        private int finishButtonPosX { get { return this.Width - FontFactory.CalcWidth(45) - nextButtonWidth; } }
        private int cancelButtonPosX { get { return this.Width - FontFactory.CalcWidth(45) - nextButtonWidth; } }
        private int nextButtonWidth { get { return FontFactory.CalcWidth(132); } }

        /// <summary>
        /// The Prev button is always hidden. Next shows the Dalej text on the two key pages and the
        /// Zamknij text elsewhere.
        /// </summary>
        private void wizard_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            e.HelpButton.Button.Width = nextButtonWidth;
            e.HelpButton.Location = new System.Drawing.Point(helpButtonPosX, e.NextButton.Button.Location.Y);

            e.PrevButton.Visible = false;
            e.NextButton.Button.Width = nextButtonWidth;
            e.NextButton.Location = new System.Drawing.Point(nextButtonPosX, e.NextButton.Button.Location.Y);

            e.FinishButton.Button.Width = nextButtonWidth;
            e.FinishButton.Location = new System.Drawing.Point(finishButtonPosX, e.NextButton.Button.Location.Y);

            e.CancelButton.Button.Width = nextButtonWidth;

            if (e.Page == uxWizardPageSetExchangeKey || e.Page == uxWizardPageInvalidExchangeKey)
                e.NextButton.Text = ApfinoResources.Dalej;
            else
                e.NextButton.Text = ApfinoResources.Zamknij;
            // Hides Next and Finish on NoService, NoSubscription, Failed, NoAccount, NoAuth,
            // Timeout, OtherError and OK. They stay visible on the two key pages and on
            // SubscriptionLimitExceeded, where Next then carries the Zamknij text.
            if (!(e.Page != uxWizardPageNoService && e.Page != uxWizardPageNoSubscription && e.Page != uxWizardPageFailed && e.Page != uxWizardPageNoAccount_BROnClientDB && e.Page != uxWizardPageNoAuth_BROnClientDB && e.Page != uxWizardPageTimeout && e.Page != uxWizardPageOtherError) || (e.Page == uxWizardPageOK))
            {
                e.NextButton.Visible = false;
                e.FinishButton.Visible = false;
            }
            else
            {
                e.NextButton.Visible = true;
                e.FinishButton.Visible = true;
            }
            // Cancel is shown exactly when both Next and Finish are hidden, so each page offers
            // one way onward in the shared button spot.
            e.CancelButton.Visible = !(e.NextButton.Visible || e.FinishButton.Visible);
            e.CancelButton.Location = new System.Drawing.Point(cancelButtonPosX, e.NextButton.Button.Location.Y);
        }

        /// <summary>
        /// Opens a fixed help address through UrlRunner.
        /// </summary>
        private void wizard_HelpClick(object sender, WizardButtonClickEventArgs e)
        {
            var uo = new UrlRunner(Presenter.Context);
            uo.Run("https://www.erp-vendor.example/help/erp/pl/ogolne/16/1", "");
        }
        #endregion

        #region Prezenter

        /// <summary>
        /// Wraps the presenter's check so that CheckExchangeKeyExecuting is true for its whole
        /// duration. The finally block resets it even on an exception, so a failed check does not
        /// block later navigation.
        /// </summary>
        private void CheckAccountAndSmart(string _exchangeKey, out bool _result, out bool _connectionWithAccountAvailable,
            out bool _connectionWithAccountNoLimit, out bool _connectionWithAccountNoAuthorization)
        {
            CheckExchangeKeyExecuting = true;
            try
            {
                Presenter.CheckAccountAndSmart(_exchangeKey, out _result,
                    out _connectionWithAccountAvailable,
                    out _connectionWithAccountNoLimit,
                    out _connectionWithAccountNoAuthorization);
            }
            finally
            {
                CheckExchangeKeyExecuting = false;
            }
        }

        /// <summary>
        /// Fetches pending reports and maps the status to a page: NegativeReport to NoService,
        /// PositiveReportTypeAReport to NoSubscription, Wait to Timeout, PositiveReportTypePReport
        /// to NoAuth, and Error to OtherError. The status starts as Ok and is passed by ref, so if
        /// the presenter leaves it unchanged the result is null, meaning the caller should go on to
        /// ordering. The reports list is returned in every case.
        /// </summary>
        private List<ApfinoVycReport> GetNewReportsAndSelectWizardPageForDisplayFromThemMethod(out BaseWizardPage _wizardPage)
        {
            _wizardPage = null;
            Optima.Common.Logic.Apfino.ApfinoCounterpartiesVerificationReportsStatus verificationStatus = ApfinoCounterpartiesVerificationReportsStatus.Ok;
            List<ApfinoVycReport> tempNewReports = Presenter.GetNewReports(showWaitWindow, ref verificationStatus);
            switch (verificationStatus)
            {
                case ApfinoCounterpartiesVerificationReportsStatus.Ok:
                    _wizardPage = null;
                    break;                 
                case ApfinoCounterpartiesVerificationReportsStatus.NegativeReport:
                    _wizardPage = uxWizardPageNoService;
                    break;
                case ApfinoCounterpartiesVerificationReportsStatus.PositiveReportTypeAReport:
                    _wizardPage = uxWizardPageNoSubscription;
                    break;
                case ApfinoCounterpartiesVerificationReportsStatus.Wait:
                    _wizardPage = uxWizardPageTimeout;
                    break;
                case ApfinoCounterpartiesVerificationReportsStatus.PositiveReportTypePReport:
                    _wizardPage = uxWizardPageNoAuth_BROnClientDB;
                    break;
                case ApfinoCounterpartiesVerificationReportsStatus.Error:
                    _wizardPage = uxWizardPageOtherError;
                    break;
            }
            return tempNewReports;
        }

        /// <summary>
        /// When the account lacks the no-limit flag and WillOrderReports returns true, the method
        /// returns NoSubscription without ordering. When NoLimit is true, the &amp;&amp;
        /// short-circuits and WillOrderReports is not called. Otherwise reports are ordered and the
        /// status is mapped like the fetch statuses, with LimitExceeded added. Ok returns null.
        /// </summary>
        private BaseWizardPage OrderReportsIfNessesaryAndSelectWizardPageForDisplayMethod(List<ApfinoVycReport> tempNewReports)
        {
            string[] tempAccountNumber;
            if (ConnectionWithAccountNoLimit == false && Presenter.WillOrderReports(KontrahenciIDMethod(), RepeatVerificationProperty, out tempAccountNumber))
            {
                return uxWizardPageNoSubscription;
            }
            else
            {
                BaseWizardPage tempStartPage = null;
                ApfinoCounterpartyVerificationOrderReportStatus orderStatus = Presenter.OrderReports(KontrahenciIDMethod(), RepeatVerificationProperty, showWaitWindow);
                switch (orderStatus)
                {
                    case ApfinoCounterpartyVerificationOrderReportStatus.Ok:
                        tempStartPage = null;
                        break;
                    case ApfinoCounterpartyVerificationOrderReportStatus.NegativeReport:
                        tempStartPage = uxWizardPageNoService;
                        break;
                    case ApfinoCounterpartyVerificationOrderReportStatus.PositiveReportTypeAReport:
                        tempStartPage = uxWizardPageNoSubscription;
                        break;
                    case ApfinoCounterpartyVerificationOrderReportStatus.LimitExceeded:
                        tempStartPage = uxWizardPageSubscriptionLimitExceeded;
                        break;
                    case ApfinoCounterpartyVerificationOrderReportStatus.Wait:
                        tempStartPage = uxWizardPageTimeout;
                        break;
                    case ApfinoCounterpartyVerificationOrderReportStatus.PositiveReportTypePReport:
                        tempStartPage = uxWizardPageNoAuth_BROnClientDB;
                        break;
                    case ApfinoCounterpartyVerificationOrderReportStatus.Error:
                        tempStartPage = uxWizardPageOtherError;
                        break;
                }
                return tempStartPage;
            }
        }        
        #endregion

        #region IView

        /// <summary>
        /// These explicit IView members forward to the form's own Load event, Visible property and
        /// Close method.
        /// </summary>
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        bool IView.Visible
        {
            get { return Visible; }
        }

        void IView.Close()
        {
            Close();
        }

        #endregion

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds eleven wizard pages in Pages order, wires the four wizard events and the
        /// hyperlink handlers, and masks both key boxes with '*' while marking them required. It
        /// also configures uxRibbon, uxStatusMessageProvider and uxHotKeyProvider, which come from
        /// the base form. The minimum size is fixed to the designed size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoCounterpartiesVerificationWizardView));
            this.uxWizard = new Optima.Common.View.WinForms.Controls.OpWizard();
            this.uxWizardPageSetExchangeKey = new DevExpress.XtraWizard.WizardPage();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxDalnerixApfinoHyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel8 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxExchangeKey = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel9 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageInvalidExchangeKey = new DevExpress.XtraWizard.WizardPage();
            this.uxKonaktHyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel11 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage2 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxArtykulHyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxExchangeKey2 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNoService = new DevExpress.XtraWizard.WizardPage();
            this.opLabel12 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage1 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel13 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel14 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNoSubscription = new DevExpress.XtraWizard.WizardPage();
            this.opLabel3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage4 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel4 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel5 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageTimeout = new DevExpress.XtraWizard.WizardPage();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage3 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel26 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageOtherError = new DevExpress.XtraWizard.WizardPage();
            this.opLabel36 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage9 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel37 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel38 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageSubscriptionLimitExceeded = new DevExpress.XtraWizard.WizardPage();
            this.opLabel6 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage5 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel10 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel15 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageFailed = new DevExpress.XtraWizard.WizardPage();
            this.uxContactUsHyperlink = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage8 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel20 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel21 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageOK = new DevExpress.XtraWizard.WizardPage();
            this.opLabel7 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage6 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel31 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNoAccount_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
            this.opLabel16 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage7 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel17 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel18 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNoAuth_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
            this.opImage10 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel22 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel23 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.opValidationProvider1 = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).BeginInit();
            this.uxWizard.SuspendLayout();
            this.uxWizardPageSetExchangeKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey.Properties)).BeginInit();
            this.uxWizardPageInvalidExchangeKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey2.Properties)).BeginInit();
            this.uxWizardPageNoService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).BeginInit();
            this.uxWizardPageNoSubscription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage4)).BeginInit();
            this.uxWizardPageTimeout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage3)).BeginInit();
            this.uxWizardPageOtherError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage9)).BeginInit();
            this.uxWizardPageSubscriptionLimitExceeded.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage5)).BeginInit();
            this.uxWizardPageFailed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage8)).BeginInit();
            this.uxWizardPageOK.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage6)).BeginInit();
            this.uxWizardPageNoAccount_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage7)).BeginInit();
            this.uxWizardPageNoAuth_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opValidationProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxWizard
            // 
            this.uxWizard.AllowHtmlText = true;
            this.uxWizard.Appearance.PageTitle.Font = ((System.Drawing.Font)(resources.GetObject("uxWizard.Appearance.PageTitle.Font")));
            this.uxWizard.Appearance.PageTitle.Options.UseFont = true;
            resources.ApplyResources(this.uxWizard, "uxWizard");
            this.uxWizard.Controls.Add(this.uxWizardPageSetExchangeKey);
            this.uxWizard.Controls.Add(this.uxWizardPageInvalidExchangeKey);
            this.uxWizard.Controls.Add(this.uxWizardPageNoService);
            this.uxWizard.Controls.Add(this.uxWizardPageNoSubscription);
            this.uxWizard.Controls.Add(this.uxWizardPageTimeout);
            this.uxWizard.Controls.Add(this.uxWizardPageOtherError);
            this.uxWizard.Controls.Add(this.uxWizardPageSubscriptionLimitExceeded);
            this.uxWizard.Controls.Add(this.uxWizardPageFailed);
            this.uxWizard.Controls.Add(this.uxWizardPageOK);
            this.uxWizard.Controls.Add(this.uxWizardPageNoAccount_BROnClientDB);
            this.uxWizard.Controls.Add(this.uxWizardPageNoAuth_BROnClientDB);
            this.uxWizard.HelpVisible = true;
            this.uxWizard.Name = "uxWizard";
            this.uxWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.uxWizardPageSetExchangeKey,
            this.uxWizardPageInvalidExchangeKey,
            this.uxWizardPageNoService,
            this.uxWizardPageNoSubscription,
            this.uxWizardPageSubscriptionLimitExceeded,
            this.uxWizardPageFailed,
            this.uxWizardPageNoAccount_BROnClientDB,
            this.uxWizardPageNoAuth_BROnClientDB,
            this.uxWizardPageTimeout,
            this.uxWizardPageOtherError,
            this.uxWizardPageOK});
            this.uxWizard.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.wizard_SelectedPageChanged);
            this.uxWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizard_SelectedPageChanging);
            this.uxWizard.HelpClick += new DevExpress.XtraWizard.WizardButtonClickEventHandler(this.wizard_HelpClick);
            this.uxWizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.wizard_CustomizeCommandButtons);
            // 
            // uxWizardPageSetExchangeKey
            // 
            this.uxWizardPageSetExchangeKey.Controls.Add(this.opLabel1);
            this.uxWizardPageSetExchangeKey.Controls.Add(this.uxDalnerixApfinoHyperlinkLabel);
            this.uxWizardPageSetExchangeKey.Controls.Add(this.opLabel8);
            this.uxWizardPageSetExchangeKey.Controls.Add(this.uxExchangeKey);
            this.uxWizardPageSetExchangeKey.Controls.Add(this.opLabel9);
            resources.ApplyResources(this.uxWizardPageSetExchangeKey, "uxWizardPageSetExchangeKey");
            this.uxWizardPageSetExchangeKey.Name = "uxWizardPageSetExchangeKey";
            // 
            // opLabel1
            // 
            this.opLabel1.Appearance.Options.UseTextOptions = true;
            this.opLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxDalnerixApfinoHyperlinkLabel
            // 
            this.uxDalnerixApfinoHyperlinkLabel.AllowHtmlString = true;
            this.uxDalnerixApfinoHyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxDalnerixApfinoHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxDalnerixApfinoHyperlinkLabel, "uxDalnerixApfinoHyperlinkLabel");
            this.uxDalnerixApfinoHyperlinkLabel.Name = "uxDalnerixApfinoHyperlinkLabel";
            this.uxDalnerixApfinoHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel8
            // 
            this.opLabel8.Appearance.Options.UseTextOptions = true;
            this.opLabel8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel8, "opLabel8");
            this.opLabel8.Name = "opLabel8";
            // 
            // uxExchangeKey
            // 
            resources.ApplyResources(this.uxExchangeKey, "uxExchangeKey");
            this.uxExchangeKey.MenuManager = this.uxRibbon;
            this.uxExchangeKey.Name = "uxExchangeKey";
            this.uxExchangeKey.Properties.NullValuePrompt = resources.GetString("uxExchangeKey.Properties.NullValuePrompt");
            this.uxExchangeKey.Properties.PasswordChar = '*';
            this.opValidationProvider1.SetRequired(this.uxExchangeKey, true);
            // 
            // opLabel9
            // 
            this.opLabel9.Appearance.Options.UseTextOptions = true;
            this.opLabel9.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel9, "opLabel9");
            this.opLabel9.Name = "opLabel9";
            // 
            // uxWizardPageInvalidExchangeKey
            // 
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxKonaktHyperlinkLabel);
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.opLabel11);
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.opImage2);
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxArtykulHyperlinkLabel);
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxExchangeKey2);
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxLabel1);
            resources.ApplyResources(this.uxWizardPageInvalidExchangeKey, "uxWizardPageInvalidExchangeKey");
            this.uxWizardPageInvalidExchangeKey.Name = "uxWizardPageInvalidExchangeKey";
            // 
            // uxKonaktHyperlinkLabel
            // 
            this.uxKonaktHyperlinkLabel.AllowHtmlString = true;
            this.uxKonaktHyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxKonaktHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxKonaktHyperlinkLabel, "uxKonaktHyperlinkLabel");
            this.uxKonaktHyperlinkLabel.Name = "uxKonaktHyperlinkLabel";
            this.uxKonaktHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxKonakt_HyperlinkClick);
            // 
            // opLabel11
            // 
            this.opLabel11.AllowHtmlString = true;
            this.opLabel11.Appearance.Options.UseTextOptions = true;
            this.opLabel11.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel11, "opLabel11");
            this.opLabel11.Name = "opLabel11";
            this.opLabel11.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opImage2
            // 
            this.opImage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            resources.ApplyResources(this.opImage2, "opImage2");
            this.opImage2.Name = "opImage2";
            this.opImage2.TabStop = false;
            // 
            // uxArtykulHyperlinkLabel
            // 
            this.uxArtykulHyperlinkLabel.AllowHtmlString = true;
            this.uxArtykulHyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxArtykulHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxArtykulHyperlinkLabel, "uxArtykulHyperlinkLabel");
            this.uxArtykulHyperlinkLabel.Name = "uxArtykulHyperlinkLabel";
            this.uxArtykulHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxAddHyperlinkLabel_HyperlinkClick);
            // 
            // uxExchangeKey2
            // 
            resources.ApplyResources(this.uxExchangeKey2, "uxExchangeKey2");
            this.uxExchangeKey2.MenuManager = this.uxRibbon;
            this.uxExchangeKey2.Name = "uxExchangeKey2";
            this.uxExchangeKey2.Properties.NullValuePrompt = resources.GetString("uxExchangeKey2.Properties.NullValuePrompt");
            this.uxExchangeKey2.Properties.PasswordChar = '*';
            this.opValidationProvider1.SetRequired(this.uxExchangeKey2, true);
            // 
            // uxLabel1
            // 
            this.uxLabel1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxLabel1.Appearance.Font")));
            this.uxLabel1.Appearance.Options.UseFont = true;
            this.uxLabel1.Appearance.Options.UseTextOptions = true;
            this.uxLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxLabel1, "uxLabel1");
            this.uxLabel1.Name = "uxLabel1";
            // 
            // uxWizardPageNoService
            // 
            this.uxWizardPageNoService.Controls.Add(this.opLabel12);
            this.uxWizardPageNoService.Controls.Add(this.opImage1);
            this.uxWizardPageNoService.Controls.Add(this.opLabel13);
            this.uxWizardPageNoService.Controls.Add(this.opLabel14);
            resources.ApplyResources(this.uxWizardPageNoService, "uxWizardPageNoService");
            this.uxWizardPageNoService.Name = "uxWizardPageNoService";
            // 
            // opLabel12
            // 
            this.opLabel12.AllowHtmlString = true;
            this.opLabel12.Appearance.Options.UseTextOptions = true;
            this.opLabel12.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel12, "opLabel12");
            this.opLabel12.Name = "opLabel12";
            // 
            // opImage1
            // 
            resources.ApplyResources(this.opImage1, "opImage1");
            this.opImage1.Name = "opImage1";
            this.opImage1.TabStop = false;
            // 
            // opLabel13
            // 
            this.opLabel13.AllowHtmlString = true;
            this.opLabel13.Appearance.Options.UseTextOptions = true;
            this.opLabel13.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel13, "opLabel13");
            this.opLabel13.Name = "opLabel13";
            this.opLabel13.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel14
            // 
            this.opLabel14.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel14.Appearance.Font")));
            this.opLabel14.Appearance.Options.UseFont = true;
            this.opLabel14.Appearance.Options.UseTextOptions = true;
            this.opLabel14.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel14, "opLabel14");
            this.opLabel14.Name = "opLabel14";
            // 
            // uxWizardPageNoSubscription
            // 
            this.uxWizardPageNoSubscription.Controls.Add(this.opLabel3);
            this.uxWizardPageNoSubscription.Controls.Add(this.opImage4);
            this.uxWizardPageNoSubscription.Controls.Add(this.opLabel4);
            this.uxWizardPageNoSubscription.Controls.Add(this.opLabel5);
            resources.ApplyResources(this.uxWizardPageNoSubscription, "uxWizardPageNoSubscription");
            this.uxWizardPageNoSubscription.Name = "uxWizardPageNoSubscription";
            // 
            // opLabel3
            // 
            this.opLabel3.AllowHtmlString = true;
            this.opLabel3.Appearance.Options.UseTextOptions = true;
            this.opLabel3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // opImage4
            // 
            resources.ApplyResources(this.opImage4, "opImage4");
            this.opImage4.Name = "opImage4";
            this.opImage4.TabStop = false;
            // 
            // opLabel4
            // 
            this.opLabel4.AllowHtmlString = true;
            this.opLabel4.Appearance.Options.UseTextOptions = true;
            this.opLabel4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel4, "opLabel4");
            this.opLabel4.Name = "opLabel4";
            this.opLabel4.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel5
            // 
            this.opLabel5.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel5.Appearance.Font")));
            this.opLabel5.Appearance.Options.UseFont = true;
            this.opLabel5.Appearance.Options.UseTextOptions = true;
            this.opLabel5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel5, "opLabel5");
            this.opLabel5.Name = "opLabel5";
            // 
            // uxWizardPageTimeout
            // 
            this.uxWizardPageTimeout.Controls.Add(this.opLabel2);
            this.uxWizardPageTimeout.Controls.Add(this.opImage3);
            this.uxWizardPageTimeout.Controls.Add(this.opLabel26);
            resources.ApplyResources(this.uxWizardPageTimeout, "uxWizardPageTimeout");
            this.uxWizardPageTimeout.Name = "uxWizardPageTimeout";
            // 
            // opLabel2
            // 
            this.opLabel2.Appearance.Options.UseTextOptions = true;
            this.opLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // opImage3
            // 
            resources.ApplyResources(this.opImage3, "opImage3");
            this.opImage3.Name = "opImage3";
            this.opImage3.TabStop = false;
            // 
            // opLabel26
            // 
            this.opLabel26.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel26.Appearance.Font")));
            this.opLabel26.Appearance.Options.UseFont = true;
            this.opLabel26.Appearance.Options.UseTextOptions = true;
            this.opLabel26.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel26, "opLabel26");
            this.opLabel26.Name = "opLabel26";
            // 
            // uxWizardPageOtherError
            // 
            this.uxWizardPageOtherError.Controls.Add(this.opLabel36);
            this.uxWizardPageOtherError.Controls.Add(this.opImage9);
            this.uxWizardPageOtherError.Controls.Add(this.opLabel37);
            this.uxWizardPageOtherError.Controls.Add(this.opLabel38);
            resources.ApplyResources(this.uxWizardPageOtherError, "uxWizardPageOtherError");
            this.uxWizardPageOtherError.Name = "uxWizardPageOtherError";
            // 
            // opLabel36
            // 
            this.opLabel36.AllowHtmlString = true;
            this.opLabel36.Appearance.Options.UseTextOptions = true;
            this.opLabel36.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel36, "opLabel36");
            this.opLabel36.Name = "opLabel36";
            // 
            // opImage9
            // 
            resources.ApplyResources(this.opImage9, "opImage9");
            this.opImage9.Name = "opImage9";
            this.opImage9.TabStop = false;
            // 
            // opLabel37
            // 
            this.opLabel37.AllowHtmlString = true;
            this.opLabel37.Appearance.Options.UseTextOptions = true;
            this.opLabel37.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel37, "opLabel37");
            this.opLabel37.Name = "opLabel37";
            this.opLabel37.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel38
            // 
            this.opLabel38.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel38.Appearance.Font")));
            this.opLabel38.Appearance.Options.UseFont = true;
            this.opLabel38.Appearance.Options.UseTextOptions = true;
            this.opLabel38.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel38, "opLabel38");
            this.opLabel38.Name = "opLabel38";
            // 
            // uxWizardPageSubscriptionLimitExceeded
            // 
            this.uxWizardPageSubscriptionLimitExceeded.Controls.Add(this.opLabel6);
            this.uxWizardPageSubscriptionLimitExceeded.Controls.Add(this.opImage5);
            this.uxWizardPageSubscriptionLimitExceeded.Controls.Add(this.opLabel10);
            this.uxWizardPageSubscriptionLimitExceeded.Controls.Add(this.opLabel15);
            resources.ApplyResources(this.uxWizardPageSubscriptionLimitExceeded, "uxWizardPageSubscriptionLimitExceeded");
            this.uxWizardPageSubscriptionLimitExceeded.Name = "uxWizardPageSubscriptionLimitExceeded";
            // 
            // opLabel6
            // 
            this.opLabel6.AllowHtmlString = true;
            this.opLabel6.Appearance.Options.UseTextOptions = true;
            this.opLabel6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel6, "opLabel6");
            this.opLabel6.Name = "opLabel6";
            // 
            // opImage5
            // 
            resources.ApplyResources(this.opImage5, "opImage5");
            this.opImage5.Name = "opImage5";
            this.opImage5.TabStop = false;
            // 
            // opLabel10
            // 
            this.opLabel10.AllowHtmlString = true;
            this.opLabel10.Appearance.Options.UseTextOptions = true;
            this.opLabel10.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel10, "opLabel10");
            this.opLabel10.Name = "opLabel10";
            this.opLabel10.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel15
            // 
            this.opLabel15.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel15.Appearance.Font")));
            this.opLabel15.Appearance.Options.UseFont = true;
            this.opLabel15.Appearance.Options.UseTextOptions = true;
            this.opLabel15.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel15, "opLabel15");
            this.opLabel15.Name = "opLabel15";
            // 
            // uxWizardPageFailed
            // 
            this.uxWizardPageFailed.Controls.Add(this.uxContactUsHyperlink);
            this.uxWizardPageFailed.Controls.Add(this.opImage8);
            this.uxWizardPageFailed.Controls.Add(this.opLabel20);
            this.uxWizardPageFailed.Controls.Add(this.opLabel21);
            resources.ApplyResources(this.uxWizardPageFailed, "uxWizardPageFailed");
            this.uxWizardPageFailed.Name = "uxWizardPageFailed";
            // 
            // uxContactUsHyperlink
            // 
            this.uxContactUsHyperlink.AllowHtmlString = true;
            this.uxContactUsHyperlink.Appearance.Options.UseTextOptions = true;
            this.uxContactUsHyperlink.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxContactUsHyperlink, "uxContactUsHyperlink");
            this.uxContactUsHyperlink.Name = "uxContactUsHyperlink";
            this.uxContactUsHyperlink.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxContactUsHyperlink_HyperlinkClick);
            // 
            // opImage8
            // 
            resources.ApplyResources(this.opImage8, "opImage8");
            this.opImage8.Name = "opImage8";
            this.opImage8.TabStop = false;
            // 
            // opLabel20
            // 
            this.opLabel20.AllowHtmlString = true;
            this.opLabel20.Appearance.Options.UseTextOptions = true;
            this.opLabel20.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel20, "opLabel20");
            this.opLabel20.Name = "opLabel20";
            this.opLabel20.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel21
            // 
            this.opLabel21.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel21.Appearance.Font")));
            this.opLabel21.Appearance.Options.UseFont = true;
            this.opLabel21.Appearance.Options.UseTextOptions = true;
            this.opLabel21.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel21, "opLabel21");
            this.opLabel21.Name = "opLabel21";
            // 
            // uxWizardPageOK
            // 
            this.uxWizardPageOK.Controls.Add(this.opLabel7);
            this.uxWizardPageOK.Controls.Add(this.opImage6);
            this.uxWizardPageOK.Controls.Add(this.opLabel31);
            resources.ApplyResources(this.uxWizardPageOK, "uxWizardPageOK");
            this.uxWizardPageOK.Name = "uxWizardPageOK";
            // 
            // opLabel7
            // 
            this.opLabel7.AllowHtmlString = true;
            this.opLabel7.Appearance.Options.UseTextOptions = true;
            this.opLabel7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel7, "opLabel7");
            this.opLabel7.Name = "opLabel7";
            // 
            // opImage6
            // 
            resources.ApplyResources(this.opImage6, "opImage6");
            this.opImage6.Name = "opImage6";
            this.opImage6.TabStop = false;
            // 
            // opLabel31
            // 
            this.opLabel31.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel31.Appearance.Font")));
            this.opLabel31.Appearance.Options.UseFont = true;
            this.opLabel31.Appearance.Options.UseTextOptions = true;
            this.opLabel31.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel31, "opLabel31");
            this.opLabel31.Name = "opLabel31";
            // 
            // uxWizardPageNoAccount_BROnClientDB
            // 
            this.uxWizardPageNoAccount_BROnClientDB.Controls.Add(this.opLabel16);
            this.uxWizardPageNoAccount_BROnClientDB.Controls.Add(this.opImage7);
            this.uxWizardPageNoAccount_BROnClientDB.Controls.Add(this.opLabel17);
            this.uxWizardPageNoAccount_BROnClientDB.Controls.Add(this.opLabel18);
            resources.ApplyResources(this.uxWizardPageNoAccount_BROnClientDB, "uxWizardPageNoAccount_BROnClientDB");
            this.uxWizardPageNoAccount_BROnClientDB.Name = "uxWizardPageNoAccount_BROnClientDB";
            // 
            // opLabel16
            // 
            this.opLabel16.AllowHtmlString = true;
            this.opLabel16.Appearance.Options.UseTextOptions = true;
            this.opLabel16.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel16, "opLabel16");
            this.opLabel16.Name = "opLabel16";
            // 
            // opImage7
            // 
            resources.ApplyResources(this.opImage7, "opImage7");
            this.opImage7.Name = "opImage7";
            this.opImage7.TabStop = false;
            // 
            // opLabel17
            // 
            this.opLabel17.AllowHtmlString = true;
            this.opLabel17.Appearance.Options.UseTextOptions = true;
            this.opLabel17.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel17, "opLabel17");
            this.opLabel17.Name = "opLabel17";
            this.opLabel17.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel18
            // 
            this.opLabel18.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel18.Appearance.Font")));
            this.opLabel18.Appearance.Options.UseFont = true;
            this.opLabel18.Appearance.Options.UseTextOptions = true;
            this.opLabel18.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel18, "opLabel18");
            this.opLabel18.Name = "opLabel18";
            // 
            // uxWizardPageNoAuth_BROnClientDB
            // 
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opImage10);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel22);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel23);
            resources.ApplyResources(this.uxWizardPageNoAuth_BROnClientDB, "uxWizardPageNoAuth_BROnClientDB");
            this.uxWizardPageNoAuth_BROnClientDB.Name = "uxWizardPageNoAuth_BROnClientDB";
            // 
            // opImage10
            // 
            resources.ApplyResources(this.opImage10, "opImage10");
            this.opImage10.Name = "opImage10";
            this.opImage10.TabStop = false;
            // 
            // opLabel22
            // 
            this.opLabel22.AllowHtmlString = true;
            this.opLabel22.Appearance.Options.UseTextOptions = true;
            this.opLabel22.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel22, "opLabel22");
            this.opLabel22.Name = "opLabel22";
            this.opLabel22.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel23
            // 
            this.opLabel23.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel23.Appearance.Font")));
            this.opLabel23.Appearance.Options.UseFont = true;
            this.opLabel23.Appearance.Options.UseTextOptions = true;
            this.opLabel23.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel23, "opLabel23");
            this.opLabel23.Name = "opLabel23";
            // 
            // ApfinoCounterpartiesVerificationWizardView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoCounterpartiesVerificationWizardView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ApfinoCounterpartiesVerificationWizardView";
            this.Controls.SetChildIndex(this.uxWizard, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).EndInit();
            this.uxWizard.ResumeLayout(false);
            this.uxWizardPageSetExchangeKey.ResumeLayout(false);
            this.uxWizardPageSetExchangeKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey.Properties)).EndInit();
            this.uxWizardPageInvalidExchangeKey.ResumeLayout(false);
            this.uxWizardPageInvalidExchangeKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey2.Properties)).EndInit();
            this.uxWizardPageNoService.ResumeLayout(false);
            this.uxWizardPageNoService.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).EndInit();
            this.uxWizardPageNoSubscription.ResumeLayout(false);
            this.uxWizardPageNoSubscription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage4)).EndInit();
            this.uxWizardPageTimeout.ResumeLayout(false);
            this.uxWizardPageTimeout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage3)).EndInit();
            this.uxWizardPageOtherError.ResumeLayout(false);
            this.uxWizardPageOtherError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage9)).EndInit();
            this.uxWizardPageSubscriptionLimitExceeded.ResumeLayout(false);
            this.uxWizardPageSubscriptionLimitExceeded.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage5)).EndInit();
            this.uxWizardPageFailed.ResumeLayout(false);
            this.uxWizardPageFailed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage8)).EndInit();
            this.uxWizardPageOK.ResumeLayout(false);
            this.uxWizardPageOK.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage6)).EndInit();
            this.uxWizardPageNoAccount_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageNoAccount_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage7)).EndInit();
            this.uxWizardPageNoAuth_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageNoAuth_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opValidationProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
