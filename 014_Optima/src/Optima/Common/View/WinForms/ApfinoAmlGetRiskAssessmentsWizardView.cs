/*
 * A DevExpress wizard form that looks up anti-money-laundering risk assessments for an array of
 * counterparty IDs and shows exactly one result page or error page. Before the form is shown,
 * InitializeWizardBeforeOpeningWindow creates the presenter and checks the account and service
 * state, storing the chosen page in StartPage. If that check passes, GetRiskAssessments fetches
 * the data and picks a single-result page, the multi-result grid, or null (open a web address
 * instead). OnLoad then shows StartPage and hides every other page, and WindowActionsForPage fills
 * that page's labels or grid. When the user types an exchange key and presses Next,
 * SelectedPageChanging repeats the check and the fetch. The flags firstTimeOpen,
 * inWizardPageSelectionChanging and inUpDate keep the form's own page changes from re-entering
 * that handler.
 */
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Layout.Painters;
using DevExpress.Utils.Menu;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraWizard;
using Microsoft.SqlServer.Server;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.Apfino;
using Optima.Common.Logic.Resources;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.ViewResources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// The form implements the view interface that the presenter works with; the presenter receives
    /// this instance in InitializeWizardBeforeOpeningWindow.
    /// </summary>
    [Procedure(ProcedureId.Wizard_ApfinoAmlGetRiskAssessments)]
    [View(ViewId.ApfinoAmlGetRiskAssessmentsWizardView)]
    public class ApfinoAmlGetRiskAssessmentsWizardView : OpForm, IApfinoAmlGetRiskAssessmentsWizardView
    {
        #region Fields

        /// <summary>
        /// Only SetDBDataChanged sets this flag, and nothing in this class clears it, so once
        /// raised it stays true for the life of the form.
        /// </summary>
        private bool dbDataChanged = false;
        public bool DBDataChanged { get { return dbDataChanged; } }
        public void SetDBDataChanged()
        {
            dbDataChanged = true;
        }

        /// <summary>
        /// Counterparty IDs passed unchanged to presenter.GetRiskAssessments on every fetch.
        /// </summary>
        private int[] kontrahenciID { get; set; }
        /// <summary>
        /// Forwarded to the presenter's fetch together with the IDs.
        /// </summary>
        private bool showWaitWindow;
        private ApfinoAmlGetRiskAssessmentsWizardPresenter presenter = null;
        private ApfinoOptimaWrapper apfinoOptimaWrapper = null;
        /// <summary>
        /// These four flags are written as out arguments by CheckAccountAndServiceDetails and read
        /// by InitializeStartPage to choose an error page.
        /// </summary>
        private bool linkAccountToOptima = false;
        private bool serviceAvailable = false;
        private bool subscriptionActive = false;
        private bool noAuth = false;
        /// <summary>
        /// Both addresses are copied from the assessment that GetRiskAssessments picks. A null page
        /// with a non-empty riskAssessmentURL means: open that address and show no wizard page.
        /// </summary>
        private string detailsURL = string.Empty;
        private string riskAssessmentURL = string.Empty;
        /// <summary>
        /// True only while the presenter's account check runs. SelectedPageChanging returns early
        /// while it is set, so a nested Next press does not start a second check.
        /// </summary>
        private bool inCallCheckAccountAndServiceDetails = false;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ApfinoAmlGetRiskAssessmentsWizardView));
        /// <summary>
        /// The page OnLoad selects. It is written both directly and through the out argument of
        /// InitializeStartPage, which aliases this field.
        /// </summary>
        public BaseWizardPage StartPage = null;
        /// <summary>
        /// Holds evaluated assessments only, because NotEvalAtAll entries are filtered out. With
        /// one element, WindowActionsForPage fills that entry's date label; otherwise it binds the
        /// grid.
        /// </summary>
        private List<ApfinoAmlCounterpartyRiskAssessmentData> amlCounterpartyRiskAssessmentList = null;
        /// <summary>
        /// Filled as an out argument by the presenter's account check and opened by the no-service
        /// and no-subscription hyperlinks.
        /// </summary>
        private string settingsURL = null;
        /// <summary>
        /// Built only in the multi-result branch of GetRiskAssessments and bound to the grid in
        /// WindowActionsForPage.
        /// </summary>
        private DataTable riskAssessmentsDT = null;
        /// <summary>
        /// OpenPageComplente does nothing until OnLoad sets this flag, because the pages cannot be
        /// shown before the window exists.
        /// </summary>
        private bool wizardWindowLoaded = false;
        /// <summary>
        /// While true, SelectedPageChanging ignores events, and InitializeStartPage skips the
        /// re-check in its after-key mode. This stops OnLoad's own page selection from being
        /// treated as a Next press.
        /// </summary>
        private bool firstTimeOpen;
        /// <summary>
        /// Set while a fetch runs inside SelectedPageChanging, so OpenPageComplente and the handler
        /// itself do nothing during that time.
        /// </summary>
        private bool inWizardPageSelectionChanging = false;
        /// <summary>
        /// Set around the handler's own assignments of e.Page, so any page-change event they raise
        /// is ignored.
        /// </summary>
        private bool inUpDate = false;

        /// <summary>
        /// Width unit passed to FontFactory.CalcWidth; it sets the button width and the right-hand
        /// offset of the buttons.
        /// </summary>
        private const int cReset = 132;

        private System.ComponentModel.IContainer components = null;
        private OpWizard uxWizard;
        private WizardPage uxWizardPageSetExchangeKey;
        private WizardPage uxWizardPageInvalidExchangeKey;
        private WizardPage uxWizardPageNoService;
        private WizardPage uxWizardPageNoSubscription;
        private WizardPage uxWizardPageTimeout;
        private OpValidationProvider uxValidationProvider;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager;
        private OpLabel opLabel1;
        private OpLabel uxDalnerixApfinoHyperlinkLabel;
        private OpLabel opLabel8;
        private OpTextBox uxExchangeKey;
        private OpLabel opLabel9;
        private OpLabel uxKonaktHyperlinkLabel;
        private OpLabel opLabel11;
        private OpImage opImage2;
        private OpLabel uxArtykulHyperlinkLabel;
        private OpTextBox uxExchangeKey2;
        private OpLabel uxLabel1;
        private OpLabel opLabel12;
        private OpImage opImage1;
        private OpLabel uxNoServiceGoToLabel;
        private OpLabel opLabel14;
        private OpLabel opLabel2;
        private OpImage opImage3;
        private OpLabel opLabel26;
        private WizardPage uxWizardPageOtherError;
        private OpLabel opLabel36;
        private OpImage opImage9;
        private OpLabel opLabel37;
        private OpLabel opLabel38;
        private OpLabel opLabel3;
        private OpImage opImage4;
        private OpLabel uxNoSubscriptionGoToLabel;
        private OpLabel opLabel5;
        private WizardPage uxWizardPageFailed;
        private OpLabel uxContactUsHyperlink;
        private OpImage opImage8;
        private OpLabel opLabel20;
        private OpLabel opLabel21;
        private WizardPage uxWizardPage_LOW;
        private OpLabel uxNextEvalDate_Low;
        private OpImage opImage6;
        private OpLabel uxRiskLevel_LOW_OR_STANDARD;
        private OpLabel uxGoToRiskDetails_Low;
        private WizardPage uxWizardPage_HIGH;
        private OpLabel uxGoToRiskDetails_High;
        private OpLabel uxNextEvalDate_High;
        private OpImage opImage5;
        private OpLabel uxRiskLevel_HIGH;
        private WizardPage uxWizardPageNoAuth;
        private OpLabel opLabel17;
        private OpImage opImage7;
        private OpLabel opLabel18;
        private OpLabel opLabel19;
        private WizardPage uxWizardPage_UNACCEPTABLE;
        private OpLabel uxGoToRiskDetails_Unacceptable;
        private OpLabel uxNextEvalDate_Unacceptable;
        private OpImage opImage10;
        private OpLabel uxRiskLevel_UNACCEPTABLE;
        private WizardPage uxWizardPage_STANDARD;
        private OpLabel uxGoToRiskDetails_Standard;
        private OpLabel uxNextEvalDate_Standard;
        private OpImage opImage11;
        private OpLabel opLabel16;
        private WizardPage uxWizardPage_LOW_TODAY_OR_OLDER;
        private OpLabel uxGoToRiskDetails_Low_TodayOrOlder;
        private OpLabel uxNextEvalDate_Low_TodayOrOlder;
        private OpImage opImage12;
        private OpLabel opLabel15;
        private WizardPage uxWizardPage_STANDARD_TODAY_OR_OLDER;
        private OpLabel uxGoToRiskDetails_Standard_TodayOrOlder;
        private OpLabel uxNextEvalDate_Standard_TodayOrOlder;
        private OpImage opImage13;
        private OpLabel opLabel22;
        private WizardPage uxWizardPage_HIGH_TODAY_OR_OLDER;
        private OpLabel uxGoToRiskDetails_High_TodayOrOlder;
        private OpLabel uxNextEvalDate_High_TodayOrOlder;
        private OpImage opImage14;
        private OpLabel opLabel23;
        private WizardPage uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER;
        private OpLabel uxGoToRiskDetails_Unacceptable_TodayOrOlder;
        private OpLabel uxNextEvalDate_Unacceptable_TodayOrOlder;
        private OpImage opImage15;
        private OpLabel opLabel24;
        private WizardPage uxWizardPage_MULTIRESULT;
        private OpLabel uxRiskAssessmentsListDescription2;
        private OpLabel uxMzN;
        private OpSublistGrid uxRiskAssessmentsList;
        private OpGridSublistView uxGridView;
        private OpGridColumn uxRiskAssessmentsList_Cnt;
        private OpGridColumn uxRiskAssessmentsList_CounterpartyName;
        private OpGridColumn uxRiskAssessmentsList_RiskLevel;
        private OpGridColumn uxRiskAssessmentsList_NextEvalDate;
        private OpGridColumn uxRiskAssessmentsList_RiskEvalLinkDisplayText;
        #endregion

        #region Constructors

        /// <summary>
        /// Both constructors only build the controls. The presenter, IDs and start page are
        /// supplied later by InitializeWizardBeforeOpeningWindow.
        /// </summary>
        public ApfinoAmlGetRiskAssessmentsWizardView()
        {
            InitializeComponent();
        }

        public ApfinoAmlGetRiskAssessmentsWizardView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// Prepares the form before it is shown: creates the presenter, checks the account, and
        /// fetches assessments to decide StartPage, which OnLoad then displays.
        /// </summary>
        public void InitializeWizardBeforeOpeningWindow(ApfinoOptimaWrapper _apfinoOptimaWrapper, int[] _kontrahenciID, bool _showWaitWindow)
        {
            // Set here so that any page-change event raised before OnLoad finishes is ignored.
            firstTimeOpen = true;

            apfinoOptimaWrapper = _apfinoOptimaWrapper;
            kontrahenciID = _kontrahenciID;
            showWaitWindow = _showWaitWindow;

            presenter = new ApfinoAmlGetRiskAssessmentsWizardPresenter(this, apfinoOptimaWrapper, log);

            log.Info("Get Risk Assessments Wizard");
            bool exceptionInCheckAccount;

            // On failure, InitializeStartPage has already stored the key-entry page or an error
            // page in StartPage, so the fetch is skipped.
            if (InitializeStartPage(true, "", out exceptionInCheckAccount, out StartPage) == false)
                return;

            // A null result means there is no page to show. The fetch returned nothing, or only
            // NotEvalAtAll entries, in which case riskAssessmentURL was set.
            StartPage = GetRiskAssessments();

            if (StartPage == null)
            {
                // zostanie wyswietlona tylko jedna ocena ryzyka
                if (!string.IsNullOrEmpty(riskAssessmentURL))
                {
                    // The address opens right away and StartPage stays null, so OnLoad selects no
                    // page.
                    var context = presenter.Context;
                    var urlr = new UrlRunner(context);
                    urlr.Run(riskAssessmentURL);
                }
                return;
            }
        }

        /// <summary>
        /// Runs the account check in one of two modes. With checkData true (initial open), the
        /// stored key is used and the chosen page goes into StartPage. With checkData false (after
        /// the user types a key), the typed key is checked inside a wait window and the chosen page
        /// is returned through _changePageOnError and made visible. Returns true only if the
        /// account is valid, there is no error, and service, subscription and authorization are all
        /// present. The first failing test in that order picks the page. For example, a valid
        /// account with neither service nor subscription gets the no-service page.
        /// </summary>
        private bool InitializeStartPage(bool checkData, string _exchangeKey, out bool _exceptionInCheckAccount, out BaseWizardPage _changePageOnError)
        {
            _exceptionInCheckAccount = false;

            _changePageOnError = null;

            bool hasError = false;
            if (checkData)
            {
                try
                {

                    // With no stored key, no check is made. The account flag stays false, so the
                    // chain below picks the key-entry page.
                    if (!presenter.ExchangeKeyIsEmpty)
                    {
                        CheckAccountAndServiceDetails("", out _exceptionInCheckAccount, out linkAccountToOptima, out serviceAvailable, out subscriptionActive, out noAuth, out hasError);
                    }
                    else
                    {
                        _exceptionInCheckAccount = false;
                        log.Debug("  Null secret...");
                    }

                }
                catch (Exception)
                {
                    // Any exception from the check selects the generic error page and skips the
                    // page chain.
                    StartPage = uxWizardPageOtherError;
                    return false;
                }
            }
            else  //testy po zalogowaniu
            {
                // On the first open this mode makes no check. The account flag then stays false
                // and the invalid-key page is returned.
                if (!firstTimeOpen)
                {
                    bool initializeStartPageResult = false;

                    // The lambda writes to a local because C# does not allow an out parameter to
                    // be captured in a lambda. The value is copied into the out parameter
                    // afterwards.
                    presenter.Context.LogManager.StartOpenWait(ApfinoResource.TrwaPobieranieOcenRyzykKontrahentow, () =>
                     {
                         CheckAccountAndServiceDetails(_exchangeKey, out initializeStartPageResult, out linkAccountToOptima, out serviceAvailable, out subscriptionActive, out noAuth, out hasError);
                     }
                     );

                    _exceptionInCheckAccount = initializeStartPageResult;
                }
            }

            if (checkData)
            {
                // In the initial mode an invalid account leads to the key-entry page, not the
                // invalid-key page used after the user has typed a key.
                if (_exceptionInCheckAccount == false)
                {
                    StartPage = uxWizardPageSetExchangeKey;
                    return false;
                }
                else if (hasError)
                {
                    StartPage = uxWizardPageOtherError;
                    return false;
                }
                else if (!serviceAvailable)
                {
                    StartPage = uxWizardPageNoService;
                    return false;
                }
                else if (!subscriptionActive)
                {
                    StartPage = uxWizardPageNoSubscription;
                    return false;
                }
                else if (noAuth)
                {
                    StartPage = uxWizardPageNoAuth;
                    return false;
                }
            }
            else  //testy po zalogowaniu
            {
                if (_exceptionInCheckAccount == false)
                {
                    _changePageOnError = uxWizardPageInvalidExchangeKey;
                    // Made visible here because OpenPageComplente may have hidden it, and the
                    // caller navigates to it by setting e.Page.
                    _changePageOnError.Visible = true;
                    return false;
                }
                else if (hasError)
                {
                    _changePageOnError = uxWizardPageOtherError;
                    _changePageOnError.Visible = true;
                    return false;
                }
                else if (!serviceAvailable)
                {
                    _changePageOnError = uxWizardPageNoService;
                    _changePageOnError.Visible = true;
                    return false;
                }
                else if (!subscriptionActive)
                {
                    _changePageOnError = uxWizardPageNoSubscription;
                    _changePageOnError.Visible = true;
                    return false;
                }
                else if (noAuth)
                {
                    _changePageOnError = uxWizardPageNoAuth;
                    _changePageOnError.Visible = true;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// wizardWindowLoaded must be true before OpenPageComplente runs, and firstTimeOpen blocks
        /// SelectedPageChanging while the start page is selected. firstTimeOpen is cleared at the
        /// end so that later Next presses are validated.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            wizardWindowLoaded = true;
            firstTimeOpen = true;

            base.OnLoad(e);

            OpenPageComplente(StartPage, true);

            if (StartPage != null)
            {
                // Fills the date label or grid for a result page, or opens the address and closes
                // the form when the page is null.
                WindowActionsForPage(StartPage);
            }

            firstTimeOpen = false;
        }

        /// <summary>
        /// Shows one page and hides every other page listed here, so the wizard displays only the
        /// chosen one. A null argument hides them all.
        /// </summary>
        private void OpenPageComplente(BaseWizardPage _pageComplente, bool _sectedPage = false)
        {
            // Does nothing before load, or while SelectedPageChanging is running a fetch.
            if (wizardWindowLoaded == false || inWizardPageSelectionChanging)
                return;

            if (_pageComplente != null)
                _pageComplente.Visible = true;

            if (_pageComplente != uxWizardPageSetExchangeKey)
                uxWizardPageSetExchangeKey.Visible = false;
            if (_pageComplente != uxWizardPageInvalidExchangeKey)
                uxWizardPageInvalidExchangeKey.Visible = false;
            if (_pageComplente != uxWizardPageNoService)
                uxWizardPageNoService.Visible = false;
            if (_pageComplente != uxWizardPageNoSubscription)
                uxWizardPageNoSubscription.Visible = false;
            if (_pageComplente != uxWizardPageFailed)
                uxWizardPageFailed.Visible = false;
            if (_pageComplente != uxWizardPageNoAuth)
                uxWizardPageNoAuth.Visible = false;
            if (_pageComplente != uxWizardPageTimeout)
                uxWizardPageTimeout.Visible = false;
            if (_pageComplente != uxWizardPageOtherError)
                uxWizardPageOtherError.Visible = false;
            if (_pageComplente != uxWizardPage_LOW)
                uxWizardPage_LOW.Visible = false;
            if (_pageComplente != uxWizardPage_LOW_TODAY_OR_OLDER)
                uxWizardPage_LOW_TODAY_OR_OLDER.Visible = false;
            if (_pageComplente != uxWizardPage_STANDARD)
                uxWizardPage_STANDARD.Visible = false;
            if (_pageComplente != uxWizardPage_STANDARD_TODAY_OR_OLDER)
                uxWizardPage_STANDARD_TODAY_OR_OLDER.Visible = false;
            if (_pageComplente != uxWizardPage_HIGH)
                uxWizardPage_HIGH.Visible = false;
            if (_pageComplente != uxWizardPage_HIGH_TODAY_OR_OLDER)
                uxWizardPage_HIGH_TODAY_OR_OLDER.Visible = false;
            if (_pageComplente != uxWizardPage_UNACCEPTABLE)
                uxWizardPage_UNACCEPTABLE.Visible = false;
            if (_pageComplente != uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER)
                uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER.Visible = false;
            if (_pageComplente != uxWizardPage_MULTIRESULT)
                uxWizardPage_MULTIRESULT.Visible = false;


            // For the two key-entry pages, the invalid-key and no-service pages are shown again
            // after being hidden above.
            if (_pageComplente == uxWizardPageSetExchangeKey || _pageComplente == uxWizardPageInvalidExchangeKey)
            {
                uxWizardPageInvalidExchangeKey.Visible = true;
                uxWizardPageNoService.Visible = true;
            }

            // Only OnLoad passes true, so only the start page is selected here.
            if (_sectedPage && _pageComplente != null)
                uxWizard.SelectedPage = _pageComplente;
        }

        /// <summary>
        /// Handles Next on the two key-entry pages. It checks the typed key, fetches the
        /// assessments, and redirects to the result page or error page by setting e.Page. Other
        /// transitions pass through untouched.
        /// </summary>
        private void uxWizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // Ignored while OnLoad selects the start page, while a fetch runs, or while this
            // handler reassigns e.Page.
            if (firstTimeOpen || inWizardPageSelectionChanging || inUpDate)
                return;
            
            if (e.PrevPage == uxWizardPageSetExchangeKey && e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                // An empty key cancels the move and puts focus back in the key box.
                if (string.IsNullOrEmpty(uxExchangeKey.Text))
                {
                    e.Cancel = true;
                    uxExchangeKey.Select();
                }
                else
                {
                    // Returns without cancelling if an account check is already running.
                    if (inCallCheckAccountAndServiceDetails)
                        return;

                    BaseWizardPage _pageComplente = null;

                    try
                    {
                        // Passes the typed key to the wrapper before the check. If this throws,
                        // the outer catch logs the error and returns without cancelling.
                        apfinoOptimaWrapper.GetSecretAndClientID(uxExchangeKey.Text);

                        bool exceptionInCheckAccount = true;
                        if (InitializeStartPage(false, uxExchangeKey.Text, out exceptionInCheckAccount, out _pageComplente))
                        {
                            uxWizardPageNoService.Visible = false;
                            uxWizardPageInvalidExchangeKey.Visible = false;
                            uxWizardPageNoSubscription.Visible = false;

                            // Both flags stay set for the whole fetch and are cleared in finally,
                            // even if the fetch throws.
                            inWizardPageSelectionChanging = true;
                            inUpDate = true;

                            try
                            {
                                presenter.Context.LogManager.StartOpenWait(ApfinoResource.TrwaPobieranieOcenRyzykKontrahentow, () =>
                                {
                                    _pageComplente = GetRiskAssessments();
                                }
                                );
                            }
                            finally
                            {
                                inWizardPageSelectionChanging = false;

                                if (_pageComplente != null)
                                {
                                    if (_pageComplente.Visible == false)
                                        _pageComplente.Visible = true;

                                    // Makes the fetched page the target. The event is then
                                    // cancelled, and WindowActionsForPage handles the page; for a
                                    // null page with an address, it opens the address and closes
                                    // the form.
                                    e.Page = _pageComplente;
                                }

                                e.Cancel = true;
                                WindowActionsForPage(_pageComplente);
                                inUpDate = false;
                            }
                        }
                        else
                        {
                            // The invalid-key page is set as the target directly. Any other error
                            // page is first made visible under inUpDate.
                            if (_pageComplente == uxWizardPageInvalidExchangeKey)
                                e.Page = _pageComplente;
                            else
                            {
                                inUpDate = true;

                                if (_pageComplente.Visible == false)
                                    _pageComplente.Visible = true;
                                e.Page = _pageComplente;

                                inUpDate = false;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        log.Error("Błąd wizarda ApfinoAmlGetRiskAssessmentsWizardView", exc);

                        return;
                    }
                }
            }
            else if (e.PrevPage == uxWizardPageInvalidExchangeKey  && e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                // Same flow as the first key page, but it reads the second key box on the
                // invalid-key page.
                if (string.IsNullOrEmpty(uxExchangeKey2.Text))
                {
                    uxExchangeKey2.Select();
                    e.Cancel = true;
                }
                else
                {
                    if (inCallCheckAccountAndServiceDetails)
                        return;

                    BaseWizardPage _pageComplente = null;

                    try
                    {
                        try
                        {
                            // Here a failure to read the key cancels the move, so the user stays
                            // on the invalid-key page. In the first branch the move is not
                            // cancelled.
                            apfinoOptimaWrapper.GetSecretAndClientID(uxExchangeKey2.Text);
                        }
                        catch (Exception exc)
                        {
                            log.Error("Błąd wizarda ApfinoAmlGetRiskAssessmentsWizardView", exc);
                            e.Cancel = true;
                            return;
                        }

                        bool exceptionInCheckAccount = false;

                        if (InitializeStartPage(false, uxExchangeKey2.Text, out exceptionInCheckAccount, out _pageComplente))
                        {
                            uxWizardPageNoService.Visible = false;
                            uxWizardPageNoSubscription.Visible = false;

                            inWizardPageSelectionChanging = true;
                            inUpDate = true;

                            try
                            {
                                presenter.Context.LogManager.StartOpenWait(ApfinoResource.TrwaPobieranieOcenRyzykKontrahentow, () =>
                                {
                                    _pageComplente = GetRiskAssessments();
                                }
                                );
                            }
                            finally
                            {
                                inWizardPageSelectionChanging = false;

                                if (_pageComplente != null)
                                {
                                    if (_pageComplente.Visible == false)
                                        _pageComplente.Visible = true;

                                    e.Page = _pageComplente;
                                }

                                e.Cancel = true;
                                WindowActionsForPage(_pageComplente);
                                inUpDate = false;
                            }
                        }
                        else
                        {
                            // The key is still invalid, so the user stays on this page with focus
                            // in the key box. Other failures redirect to their error page.
                            if (exceptionInCheckAccount == false)
                            {
                                uxExchangeKey2.Select();
                                e.Cancel = true;

                                return;
                            }
                            else
                            {
                                inUpDate = true;

                                if (_pageComplente.Visible == false)
                                    _pageComplente.Visible = true;
                                e.Page = _pageComplente;

                                inUpDate = false;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        log.Error("Błąd wizarda ApfinoAmlGetRiskAssessmentsWizardView", exc);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Puts focus in the key box of whichever key page became selected. For the first page,
        /// Select is queued with BeginInvoke so it runs after the current page-change processing
        /// ends.
        /// </summary>
        private void uxWizard_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            if (e.Page == uxWizardPageSetExchangeKey && uxWizardPageSetExchangeKey.Visible)
                this.BeginInvoke((Action)(() => { uxExchangeKey.Select(); }));
            else if (e.Page == uxWizardPageInvalidExchangeKey && uxWizardPageInvalidExchangeKey.Visible)
                uxExchangeKey2.Select();
        }

        /// <summary>
        /// Completes a page after selection. If the page is null and there is an address, it opens
        /// the address and closes the form. For a single-result page it fills the date label. For
        /// the multi-result page it binds the grid. Error pages and a null page with no address
        /// need nothing here.
        /// </summary>
        private void WindowActionsForPage(BaseWizardPage _pageComplente)
        {
            if (_pageComplente == null && !string.IsNullOrEmpty(riskAssessmentURL))
            {
                if (!string.IsNullOrEmpty(riskAssessmentURL))
                {
                    var context = presenter.Context;
                    var urlr = new UrlRunner(context);
                    urlr.Run(riskAssessmentURL);
                }
                this.Close();
            }
            else if (IsStandardWizardPage(_pageComplente))
            {
                // A single entry chooses the label by status and date. For example, status High
                // with a next date of yesterday gives actualDateNow true, so
                // uxNextEvalDate_High_TodayOrOlder gets the NextEvalDate_TodayOrOlder format.
                if (amlCounterpartyRiskAssessmentList.Count == 1)
                {
                    ApfinoAmlCounterpartyRiskAssessmentData p = amlCounterpartyRiskAssessmentList[0];
                    bool actualDateNow = p.NextRiskAssessmentDate <= DateTime.Today;

                    switch (p.Status)
                    {
                        case ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.Low:
                            if (actualDateNow)
                                uxNextEvalDate_Low_TodayOrOlder.Text = string.Format(ApfinoResources.NextEvalDate_TodayOrOlder, p.NextRiskAssessmentDate.ToShortDateString());
                            else
                                uxNextEvalDate_Low.Text = string.Format(ApfinoResources.NextEvalDate, p.NextRiskAssessmentDate.ToShortDateString());
                            break;
                        case ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.Standard:
                            if (actualDateNow)
                                uxNextEvalDate_Standard_TodayOrOlder.Text = string.Format(ApfinoResources.NextEvalDate_TodayOrOlder, p.NextRiskAssessmentDate.ToShortDateString());
                            else
                                uxNextEvalDate_Standard.Text = string.Format(ApfinoResources.NextEvalDate, p.NextRiskAssessmentDate.ToShortDateString());
                            break;
                        case ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.High:
                            if (actualDateNow)
                                uxNextEvalDate_High_TodayOrOlder.Text = string.Format(ApfinoResources.NextEvalDate_TodayOrOlder, p.NextRiskAssessmentDate.ToShortDateString());
                            else
                                uxNextEvalDate_High.Text = string.Format(ApfinoResources.NextEvalDate, p.NextRiskAssessmentDate.ToShortDateString());
                            break;
                        case ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.Unacceptable:
                            if (actualDateNow)
                                uxNextEvalDate_Unacceptable_TodayOrOlder.Text = string.Format(ApfinoResources.NextEvalDate_TodayOrOlder, p.NextRiskAssessmentDate.ToShortDateString());
                            else
                                uxNextEvalDate_Unacceptable.Text = string.Format(ApfinoResources.NextEvalDate, p.NextRiskAssessmentDate.ToShortDateString());
                            break;
                        // Opens a web address built from the counterparty's tax id, then closes
                        // the form.
                        case ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.NotEvalAtAll:
                            var context = presenter.Context;
                            var urlr = new UrlRunner(context);
                            urlr.Run(string.Format("https://app.apfino.pl/cfc/aml/counterparties/risk-assessment?taxId={0}", p.CounterpartyBasicData.TaxId));
                            this.Close();
                            break;
                    }
                }
                else
                {
                    // With more than one evaluated entry the page is the multi-result grid, filled
                    // from the table GetRiskAssessments built.
                    uxRiskAssessmentsList.DataSource = riskAssessmentsDT;
                }
            }
        }

        /// <summary>
        /// True for the eight single-result pages and the multi-result page, which are the pages
        /// WindowActionsForPage fills with data.
        /// </summary>
        private bool IsStandardWizardPage(BaseWizardPage _pageComplente)
        {
            return  _pageComplente == uxWizardPage_LOW ||
                    _pageComplente == uxWizardPage_LOW_TODAY_OR_OLDER ||
                    _pageComplente == uxWizardPage_STANDARD ||
                    _pageComplente == uxWizardPage_STANDARD_TODAY_OR_OLDER ||
                    _pageComplente == uxWizardPage_HIGH ||
                    _pageComplente == uxWizardPage_HIGH_TODAY_OR_OLDER ||
                    _pageComplente == uxWizardPage_UNACCEPTABLE ||
                    _pageComplente == uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER ||
                    _pageComplente == uxWizardPage_MULTIRESULT;
        }

        /// <summary>
        /// Draws the link column in blue with a regular font so its cells read as hyperlinks.
        /// </summary>
        private void uxGridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (e.Column == uxRiskAssessmentsList_RiskEvalLinkDisplayText)
            {
                e.Appearance.ForeColor = Color.Blue;
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Regular);
            }
        }

        /// <summary>
        /// A left click on a link cell opens the address in that row's RiskEvalLink column.
        /// RiskEvalLink is a table column with no grid column, so it is read through the row's
        /// DataRowView. Negative row handles, which are not data rows, are ignored, and so are
        /// empty links.
        /// </summary>
        private void uxGridView_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (e.Column == uxRiskAssessmentsList_RiskEvalLinkDisplayText)
                {
                    int rowHandle = e.RowHandle;
                    if (rowHandle >= 0)
                    {
                        string link = Convert.ToString((uxGridView.GetRow(rowHandle) as DataRowView).Row["RiskEvalLink"]);
                        if (!string.IsNullOrEmpty(link))
                            new UrlRunner(presenter.Context).Run(link);
                    }
                }
            }
        }

        /// <summary>
        /// Turns on the custom cursor only for data cells of the link column; it is off everywhere
        /// else.
        /// </summary>
        private void uxGridView_CustomCursorInGridCell(object sender, OpGridViewBase.CustomCursorInGridCellEventArgs e)
        {
            bool useCustomCursor = false;
            GridHitInfo hi = e.HitInfo;

            if (hi.InRowCell && hi.Column == uxRiskAssessmentsList_RiskEvalLinkDisplayText)
            {
                useCustomCursor = true;
            }
            e.UseCustomCursor = useCustomCursor;
        }

        /// <summary>
        /// Opens a fixed web address. It is wired to hyperlinks on the key-entry, invalid-key,
        /// error and failed pages.
        /// </summary>
        private void uxApfinoLinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            var context = presenter.Context;
            var urlr = new UrlRunner(context);
            urlr.Run("https://app.apfino.pl/ext/optima/");
        }

        /// <summary>
        /// Wired to uxArtykulHyperlinkLabel on the invalid-key page; opens a fixed help address.
        /// </summary>
        private void uxKonaktLinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            var context = presenter.Context;
            var urlr = new UrlRunner(context);
            urlr.Run("https://pomoc.dalnerix.pl/optima/pl/2022/index.php/dokumentacja/jak-potwierdzic-integracje-z-dalnerix-apfino/");
        }

        /// <summary>
        /// Wired to uxKonaktHyperlinkLabel on the invalid-key page; opens a fixed address.
        /// </summary>
        private void uxContactUsHyperlink_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            var context = presenter.Context;
            var urlr = new UrlRunner(context);
            urlr.Run("https://apfino.pl/o-nas/kontakt/");
        }

        /// <summary>
        /// Wired to uxContactUsHyperlink on the failed page; opens a fixed address.
        /// </summary>
        private void uxNoServiceGoToLink_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            var context = presenter.Context;
            var urlr = new UrlRunner(context);
            urlr.Run("https://apfino.pl/c/optima/kontakt/(?)");
        }

        /// <summary>
        /// Wired to the go-to label on the no-service page. This handler and the next one both open
        /// settingsURL.
        /// </summary>
        private void uxNoSubscriptionGoToLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            ShowRiskDetailsForUnavalabilityOfService();
        }

        /// <summary>
        /// Wired to the go-to label on the no-subscription page.
        /// </summary>
        private void uxGoToRiskDetailsLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            ShowRiskDetailsForUnavalabilityOfService();
        }

        /// <summary>
        /// Opens the settings address that the last account check returned.
        /// </summary>
        private void ShowRiskDetailsForUnavalabilityOfService()
        {
            var context = presenter.Context;
            var urlr = new UrlRunner(context);
            urlr.Run(settingsURL);
        }

        /// <summary>
        /// The four undated result pages open detailsURL. Their TodayOrOlder variants go through
        /// ShowRiskDetails, which picks the address by the link's name.
        /// </summary>
        private void uxGoToRiskDetailsLabel_LowAccept_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            ShowRiskDetailsForUnavalabilityOfService2();
        }

        private void uxGoToRiskDetailsLabel_LowAccept_TodayOrOlder_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            ShowRiskDetails(e);
        }

        private void uxGoToRiskDetailsLabel_Standard_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            ShowRiskDetailsForUnavalabilityOfService2();
        }

        private void uxGoToRiskDetailsLabel_Standard_TodayOrOlder_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            ShowRiskDetails(e);
        }

        private void uxGoToRiskDetailsLabel_High_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            ShowRiskDetailsForUnavalabilityOfService2();
        }

        private void uxGoToRiskDetailsLabel_High_TodayOrOlder_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            ShowRiskDetails(e);
        }

        private void uxGoToRiskDetailsLabel_Unacceptable_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            ShowRiskDetailsForUnavalabilityOfService2();
        }

        private void uxGoToRiskDetailsLabel_Unacceptable_TodayOrOlder_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            ShowRiskDetails(e);
        }

        /// <summary>
        /// Wired to the description label on the multi-result page; opens a fixed address.
        /// </summary>
        private void uxRiskAssessmentsListDescription2_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            var context = presenter.Context;
            var urlr = new UrlRunner(context);
            urlr.Run("https://app.apfino.pl/cfc/?utm_source=dalnerix_erp&utm_medium=optima&utm_campaign=komunikat_systemowy");
        }

        /// <summary>
        /// Opens detailsURL as stored by GetRiskAssessments, without the empty check that
        /// ShowRiskDetails makes.
        /// </summary>
        private void ShowRiskDetailsForUnavalabilityOfService2()
        {
            var context = presenter.Context;
            var urlr = new UrlRunner(context);
            urlr.Run(detailsURL);
        }

        /// <summary>
        /// A link named "hr1" opens detailsURL; any other link name opens riskAssessmentURL.
        /// Nothing happens if the chosen address is empty.
        /// </summary>
        private void ShowRiskDetails(DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            string currentURL = e.Link == "hr1" ? detailsURL : riskAssessmentURL;

            if (!string.IsNullOrEmpty(currentURL))
            {
                var context = presenter.Context;
                var urlr = new UrlRunner(context);
                urlr.Run(currentURL);
            }
        }

        #endregion

        #region Customize Buttons

        /// <summary>
        /// Next, Finish and Cancel all get the same x position: the form width minus CalcWidth(32)
        /// minus one button width. This puts them at the same spot on the right.
        /// </summary>
        int pageButtonWidth => FontFactory.CalcWidth(cReset);
        int startButtonTextXPos => FontFactory.CalcWidth(30);

        int nextButtonXPos => this.Width - FontFactory.CalcWidth(32) - (FontFactory.CalcWidth(cReset));
        int finishButtonXPos => this.Width - FontFactory.CalcWidth(32) - (FontFactory.CalcWidth(cReset));
        int vancelButtonXPos => this.Width - FontFactory.CalcWidth(32) - (FontFactory.CalcWidth(cReset));

        /// <summary>
        /// Runs for each page to size and place the command buttons. Back is always hidden, and the
        /// Next caption and button visibility depend on the current page.
        /// </summary>
        private void wizard_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            // Set the width of the buttons
            e.HelpButton.Button.Width = pageButtonWidth;   // Set the width of the buttons
            e.HelpButton.Location = new Point(startButtonTextXPos, e.NextButton.Button.Location.Y); //Set the HelpButton LocationX

            e.PrevButton.Visible = false;

            e.NextButton.Button.Width = pageButtonWidth;   // Set the width of the buttons
            e.NextButton.Location = new Point(nextButtonXPos, e.NextButton.Button.Location.Y); //Set the NextButton LocationX

            e.FinishButton.Button.Width = pageButtonWidth; // Set the width of the buttons
            e.FinishButton.Location = new Point(finishButtonXPos, e.NextButton.Button.Location.Y); //Set the FinishButton LocationX

            e.CancelButton.Button.Width = pageButtonWidth; // Set the width of the buttons

            // Only the two key-entry pages get the Dalej caption; every other page gets Zamknij.
            if (e.Page == uxWizardPageSetExchangeKey || e.Page == uxWizardPageInvalidExchangeKey)
                e.NextButton.Text = ApfinoResources.Dalej;
            else
                e.NextButton.Text = ApfinoResources.Zamknij;

            // On result and error pages Next and Finish are hidden, so Cancel, shown only when
            // both are hidden, takes their place.
            if (e.Page == uxWizardPageNoService ||
                e.Page == uxWizardPageNoSubscription ||
                e.Page == uxWizardPageFailed ||
                e.Page == uxWizardPageNoAuth ||
                e.Page == uxWizardPageTimeout ||
                e.Page == uxWizardPageOtherError ||
                e.Page == uxWizardPage_LOW ||
                e.Page == uxWizardPage_LOW_TODAY_OR_OLDER ||
                e.Page == uxWizardPage_STANDARD ||
                e.Page == uxWizardPage_STANDARD_TODAY_OR_OLDER ||
                e.Page == uxWizardPage_HIGH ||
                e.Page == uxWizardPage_HIGH_TODAY_OR_OLDER ||
                e.Page == uxWizardPage_UNACCEPTABLE ||
                e.Page == uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER ||
                e.Page == uxWizardPage_MULTIRESULT)
            {
                e.NextButton.Visible = false;
                e.FinishButton.Visible = false;
            }
            else
            {
                e.NextButton.Visible = true;
                e.FinishButton.Visible = true;
            }
            e.CancelButton.Visible = !e.NextButton.Visible && !e.FinishButton.Visible;
            e.CancelButton.Location = new Point(vancelButtonXPos, e.NextButton.Button.Location.Y); //Set the CancelButton LocationX
        }

        /// <summary>
        /// The wizard's help button opens a fixed help address.
        /// </summary>
        private void uxWizard_HelpClick(object sender, WizardButtonClickEventArgs e)
        {
            var context = presenter.Context;
            var urlr = new UrlRunner(context);
            urlr.Run("https://www.erp.dalnerix.pl/help/optima/pl/ogolne/16/1");
        }

        #endregion

        #region Data

        /// <summary>
        /// Wraps the presenter's check and sets inCallCheckAccountAndServiceDetails for its
        /// duration. The flag is reset in finally even if the presenter throws. The presenter also
        /// writes settingsURL through an out argument.
        /// </summary>
        private void CheckAccountAndServiceDetails(string exchangeKey, out bool accountValid, out bool linkAccount, out bool hasService, out bool hasSubscription, out bool noAuthorization, out bool hasError)
        {
            inCallCheckAccountAndServiceDetails = true;
            try
            {
                presenter.CheckAccountAndServiceDetails(exchangeKey, out accountValid, out linkAccount, out hasService, out hasSubscription, out settingsURL, out noAuthorization, out hasError);
            }
            finally
            {
                inCallCheckAccountAndServiceDetails = false;
            }
        }

        /// <summary>
        /// Fetches the assessments and picks the page. Known service exceptions map to the
        /// no-subscription, no-auth or timeout page, and any other exception to the generic error
        /// page. An empty result, or one made only of NotEvalAtAll entries, returns null. Exactly
        /// one evaluated entry gives a level page. More than one gives the multi-result grid. For
        /// example, 5 results with 2 NotEvalAtAll give the grid with rows numbered 1 to 3, and
        /// uxMzN is formatted with 3 and 5.
        /// </summary>
        private BaseWizardPage GetRiskAssessments()
        {
            // Cleared first so an earlier fetch's list does not survive a failed or empty one; the
            // address fields are not cleared here.
            amlCounterpartyRiskAssessmentList = null;
            List<ApfinoAmlCounterpartyRiskAssessmentData> riskAssessments = null;

            try
            {
                riskAssessments = presenter.GetRiskAssessments(kontrahenciID, showWaitWindow);
            }
            catch (ApfinoService.Errors.AmlCounterpartiesNoSubscriptionException)
            {
                return uxWizardPageNoSubscription;
            }
            catch (ApfinoService.Errors.AuthClientAccessDeniedException)
            {
                return uxWizardPageNoAuth;
            }
            catch (ApfinoService.Errors.ApfinoTimeoutException)
            {
                return uxWizardPageTimeout;
            }
            catch (Exception)
            {
                return uxWizardPageOtherError;
            }

            if (riskAssessments == null || riskAssessments.Count == 0)
                return null;

            if (riskAssessments.All(x => x.Status == ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.NotEvalAtAll))
            {
                // Every entry is NotEvalAtAll here, so the first one supplies both addresses for
                // the caller to open.
                ApfinoAmlCounterpartyRiskAssessmentData notEvaluated = riskAssessments.Where(x => x.Status == ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.NotEvalAtAll).ToList()[0];
                detailsURL = notEvaluated.DetailsUrl;
                riskAssessmentURL = notEvaluated.RiskAssessmentUrl;
                return null;
            }

            BaseWizardPage page = null;

            if (riskAssessments.Count(x => x.Status != ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.NotEvalAtAll) == 1)
            {
                ApfinoAmlCounterpartyRiskAssessmentData assessment = riskAssessments.Where(x => x.Status != ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.NotEvalAtAll).ToList()[0];
                amlCounterpartyRiskAssessmentList = new List<ApfinoAmlCounterpartyRiskAssessmentData>() { assessment };
                // A next date of today or earlier selects the TodayOrOlder variant. For example, a
                // next date equal to today gives todayOrOlder true.
                bool todayOrOlder = assessment.NextRiskAssessmentDate <= DateTime.Today;

                switch (assessment.Status)
                {
                    case ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.Low:
                        page = todayOrOlder ? uxWizardPage_LOW_TODAY_OR_OLDER : uxWizardPage_LOW;
                        break;
                    case ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.Standard:
                        page = todayOrOlder ? uxWizardPage_STANDARD_TODAY_OR_OLDER : uxWizardPage_STANDARD;
                        break;
                    case ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.High:
                        page = todayOrOlder ? uxWizardPage_HIGH_TODAY_OR_OLDER : uxWizardPage_HIGH;
                        break;
                    case ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.Unacceptable:
                        page = todayOrOlder ? uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER : uxWizardPage_UNACCEPTABLE;
                        break;
                }

                detailsURL = assessment.DetailsUrl;
                riskAssessmentURL = assessment.RiskAssessmentUrl;

                // All eight single-result pages get the same title with the counterparty's
                // acronym, so whichever page was chosen shows it.
                uxWizardPage_LOW.Text =
                    uxWizardPage_LOW_TODAY_OR_OLDER.Text =
                    uxWizardPage_STANDARD.Text =
                    uxWizardPage_STANDARD_TODAY_OR_OLDER.Text =
                    uxWizardPage_HIGH.Text =
                    uxWizardPage_HIGH_TODAY_OR_OLDER.Text =
                    uxWizardPage_UNACCEPTABLE.Text =
                    uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER.Text = string.Format(ApfinoResources.AML_OcenaRyzykaKontrahenta, assessment.CounterpartyBasicData.Acronym);
            }
            else
            {
                amlCounterpartyRiskAssessmentList = riskAssessments.Where(x => x.Status != ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.NotEvalAtAll).ToList();
                riskAssessmentsDT = CreateRiskAssessmentsTable();

                int cnt = 1;
                // The value order must match the column order in CreateRiskAssessmentsTable.
                // DetailsUrl goes into RiskEvalLink, which RowCellClick reads, and the date is
                // stored as a string in "d" format.
                foreach (ApfinoAmlCounterpartyRiskAssessmentData assessment in riskAssessments.Where(x => x.Status != ApfinoAmlGetCounterpartiesRiskAssessmentsStatus.NotEvalAtAll))
                {
                    riskAssessmentsDT.Rows.Add(new object[] { cnt++, assessment.CounterpartyBasicData.Name, assessment.RiskLevelDescription, assessment.NextRiskAssessmentDate.ToString("d"), assessment.DetailsUrlDisplayText, assessment.DetailsUrl });
                }

                int allCount = riskAssessments.Count;
                int evaluatedCount = riskAssessmentsDT.Rows.Count;

                if (evaluatedCount != 0)
                    uxMzN.Text = string.Format(ApfinoResources.AML_MzNOcenionych, evaluatedCount, allCount);
                else
                    uxMzN.Text = string.Empty;

                page = uxWizardPage_MULTIRESULT;
            }

            return page;
        }

        /// <summary>
        /// Column names must match the FieldName of the grid columns, and RiskEvalLink must match
        /// the name RowCellClick reads.
        /// </summary>
        private DataTable CreateRiskAssessmentsTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Cnt", typeof(int));
            table.Columns.Add("CounterpartyName", typeof(string));
            table.Columns.Add("RiskLevel", typeof(string));
            table.Columns.Add("NextEvalDate", typeof(string));
            table.Columns.Add("RiskEvalLinkDisplayText", typeof(string));
            table.Columns.Add("RiskEvalLink", typeof(string));
            return table;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer's component container before the base form.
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
        /// Designer-built layout. It creates the seventeen wizard pages and their labels, images
        /// and grid, loads texts and layout from resources, and wires the wizard, hyperlink and
        /// grid events to the handlers above. Both key boxes mask input with '*' and are marked
        /// required in the validation provider.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoAmlGetRiskAssessmentsWizardView));
            this.uxWizard = new OpWizard();
            this.uxWizardPageSetExchangeKey = new WizardPage();
            this.opLabel1 = new OpLabel();
            this.uxDalnerixApfinoHyperlinkLabel = new OpLabel();
            this.opLabel8 = new OpLabel();
            this.uxExchangeKey = new OpTextBox();
            this.opLabel9 = new OpLabel();
            this.uxWizardPageInvalidExchangeKey = new WizardPage();
            this.uxKonaktHyperlinkLabel = new OpLabel();
            this.opLabel11 = new OpLabel();
            this.opImage2 = new OpImage();
            this.uxArtykulHyperlinkLabel = new OpLabel();
            this.uxExchangeKey2 = new OpTextBox();
            this.uxLabel1 = new OpLabel();
            this.uxWizardPageNoService = new WizardPage();
            this.opLabel12 = new OpLabel();
            this.opImage1 = new OpImage();
            this.uxNoServiceGoToLabel = new OpLabel();
            this.opLabel14 = new OpLabel();
            this.uxWizardPageNoSubscription = new WizardPage();
            this.opLabel3 = new OpLabel();
            this.opImage4 = new OpImage();
            this.uxNoSubscriptionGoToLabel = new OpLabel();
            this.opLabel5 = new OpLabel();
            this.uxWizardPageTimeout = new WizardPage();
            this.opLabel2 = new OpLabel();
            this.opImage3 = new OpImage();
            this.opLabel26 = new OpLabel();
            this.uxWizardPageOtherError = new WizardPage();
            this.opLabel36 = new OpLabel();
            this.opImage9 = new OpImage();
            this.opLabel37 = new OpLabel();
            this.opLabel38 = new OpLabel();
            this.uxWizardPageFailed = new WizardPage();
            this.uxContactUsHyperlink = new OpLabel();
            this.opImage8 = new OpImage();
            this.opLabel20 = new OpLabel();
            this.opLabel21 = new OpLabel();
            this.uxWizardPage_LOW = new WizardPage();
            this.uxGoToRiskDetails_Low = new OpLabel();
            this.uxNextEvalDate_Low = new OpLabel();
            this.opImage6 = new OpImage();
            this.uxRiskLevel_LOW_OR_STANDARD = new OpLabel();
            this.uxWizardPage_HIGH = new WizardPage();
            this.uxGoToRiskDetails_High = new OpLabel();
            this.uxNextEvalDate_High = new OpLabel();
            this.opImage5 = new OpImage();
            this.uxRiskLevel_HIGH = new OpLabel();
            this.uxWizardPageNoAuth = new WizardPage();
            this.opLabel17 = new OpLabel();
            this.opImage7 = new OpImage();
            this.opLabel18 = new OpLabel();
            this.opLabel19 = new OpLabel();
            this.uxWizardPage_UNACCEPTABLE = new WizardPage();
            this.uxGoToRiskDetails_Unacceptable = new OpLabel();
            this.uxNextEvalDate_Unacceptable = new OpLabel();
            this.opImage10 = new OpImage();
            this.uxRiskLevel_UNACCEPTABLE = new OpLabel();
            this.uxWizardPage_STANDARD = new WizardPage();
            this.uxGoToRiskDetails_Standard = new OpLabel();
            this.uxNextEvalDate_Standard = new OpLabel();
            this.opImage11 = new OpImage();
            this.opLabel16 = new OpLabel();
            this.uxWizardPage_LOW_TODAY_OR_OLDER = new WizardPage();
            this.uxGoToRiskDetails_Low_TodayOrOlder = new OpLabel();
            this.uxNextEvalDate_Low_TodayOrOlder = new OpLabel();
            this.opImage12 = new OpImage();
            this.opLabel15 = new OpLabel();
            this.uxWizardPage_STANDARD_TODAY_OR_OLDER = new WizardPage();
            this.uxGoToRiskDetails_Standard_TodayOrOlder = new OpLabel();
            this.uxNextEvalDate_Standard_TodayOrOlder = new OpLabel();
            this.opImage13 = new OpImage();
            this.opLabel22 = new OpLabel();
            this.uxWizardPage_HIGH_TODAY_OR_OLDER = new WizardPage();
            this.uxGoToRiskDetails_High_TodayOrOlder = new OpLabel();
            this.uxNextEvalDate_High_TodayOrOlder = new OpLabel();
            this.opImage14 = new OpImage();
            this.opLabel23 = new OpLabel();
            this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER = new WizardPage();
            this.uxGoToRiskDetails_Unacceptable_TodayOrOlder = new OpLabel();
            this.uxNextEvalDate_Unacceptable_TodayOrOlder = new OpLabel();
            this.opImage15 = new OpImage();
            this.opLabel24 = new OpLabel();
            this.uxWizardPage_MULTIRESULT = new WizardPage();
            this.uxRiskAssessmentsList = new OpSublistGrid();
            this.uxGridView = new OpGridSublistView();
            this.uxRiskAssessmentsList_Cnt = new OpGridColumn();
            this.uxRiskAssessmentsList_CounterpartyName = new OpGridColumn();
            this.uxRiskAssessmentsList_RiskLevel = new OpGridColumn();
            this.uxRiskAssessmentsList_NextEvalDate = new OpGridColumn();
            this.uxRiskAssessmentsList_RiskEvalLinkDisplayText = new OpGridColumn();
            this.uxRiskAssessmentsListDescription2 = new OpLabel();
            this.uxMzN = new OpLabel();
            this.behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.uxValidationProvider = new OpValidationProvider(this.components);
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
            this.uxWizardPageFailed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage8)).BeginInit();
            this.uxWizardPage_LOW.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage6)).BeginInit();
            this.uxWizardPage_HIGH.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage5)).BeginInit();
            this.uxWizardPageNoAuth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage7)).BeginInit();
            this.uxWizardPage_UNACCEPTABLE.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage10)).BeginInit();
            this.uxWizardPage_STANDARD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage11)).BeginInit();
            this.uxWizardPage_LOW_TODAY_OR_OLDER.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage12)).BeginInit();
            this.uxWizardPage_STANDARD_TODAY_OR_OLDER.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage13)).BeginInit();
            this.uxWizardPage_HIGH_TODAY_OR_OLDER.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage14)).BeginInit();
            this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage15)).BeginInit();
            this.uxWizardPage_MULTIRESULT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxRiskAssessmentsList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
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
            this.uxWizard.Controls.Add(this.uxWizardPageFailed);
            this.uxWizard.Controls.Add(this.uxWizardPage_LOW);
            this.uxWizard.Controls.Add(this.uxWizardPage_HIGH);
            this.uxWizard.Controls.Add(this.uxWizardPageNoAuth);
            this.uxWizard.Controls.Add(this.uxWizardPage_UNACCEPTABLE);
            this.uxWizard.Controls.Add(this.uxWizardPage_STANDARD);
            this.uxWizard.Controls.Add(this.uxWizardPage_LOW_TODAY_OR_OLDER);
            this.uxWizard.Controls.Add(this.uxWizardPage_STANDARD_TODAY_OR_OLDER);
            this.uxWizard.Controls.Add(this.uxWizardPage_HIGH_TODAY_OR_OLDER);
            this.uxWizard.Controls.Add(this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER);
            this.uxWizard.Controls.Add(this.uxWizardPage_MULTIRESULT);
            this.uxWizard.HelpVisible = true;
            this.uxWizard.Name = "uxWizard";
            this.uxWizard.Pages.AddRange(new BaseWizardPage[] {
            this.uxWizardPageSetExchangeKey,
            this.uxWizardPageInvalidExchangeKey,
            this.uxWizardPageNoService,
            this.uxWizardPageNoSubscription,
            this.uxWizardPageNoAuth,
            this.uxWizardPageFailed,
            this.uxWizardPageTimeout,
            this.uxWizardPageOtherError,
            this.uxWizardPage_LOW,
            this.uxWizardPage_LOW_TODAY_OR_OLDER,
            this.uxWizardPage_STANDARD,
            this.uxWizardPage_STANDARD_TODAY_OR_OLDER,
            this.uxWizardPage_HIGH,
            this.uxWizardPage_HIGH_TODAY_OR_OLDER,
            this.uxWizardPage_UNACCEPTABLE,
            this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER,
            this.uxWizardPage_MULTIRESULT});
            this.uxWizard.SelectedPageChanged += new WizardPageChangedEventHandler(this.uxWizard_SelectedPageChanged);
            this.uxWizard.SelectedPageChanging += new WizardPageChangingEventHandler(this.uxWizard_SelectedPageChanging);
            this.uxWizard.HelpClick += new WizardButtonClickEventHandler(this.uxWizard_HelpClick);
            this.uxWizard.CustomizeCommandButtons += new WizardCustomizeCommandButtonsEventHandler(this.wizard_CustomizeCommandButtons);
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
            this.uxDalnerixApfinoHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxApfinoLinkClick);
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
            this.uxValidationProvider.SetRequired(this.uxExchangeKey, true);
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
            this.uxKonaktHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxContactUsHyperlink_HyperlinkClick);
            // 
            // opLabel11
            // 
            this.opLabel11.AllowHtmlString = true;
            this.opLabel11.Appearance.Options.UseTextOptions = true;
            this.opLabel11.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel11, "opLabel11");
            this.opLabel11.Name = "opLabel11";
            this.opLabel11.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxApfinoLinkClick);
            // 
            // opImage2
            // 
            this.opImage2.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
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
            this.uxArtykulHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxKonaktLinkClick);
            // 
            // uxExchangeKey2
            // 
            resources.ApplyResources(this.uxExchangeKey2, "uxExchangeKey2");
            this.uxExchangeKey2.MenuManager = this.uxRibbon;
            this.uxExchangeKey2.Name = "uxExchangeKey2";
            this.uxExchangeKey2.Properties.NullValuePrompt = resources.GetString("uxExchangeKey2.Properties.NullValuePrompt");
            this.uxExchangeKey2.Properties.PasswordChar = '*';
            this.uxValidationProvider.SetRequired(this.uxExchangeKey2, true);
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
            this.uxWizardPageNoService.Controls.Add(this.uxNoServiceGoToLabel);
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
            // uxNoServiceGoToLabel
            // 
            this.uxNoServiceGoToLabel.AllowHtmlString = true;
            this.uxNoServiceGoToLabel.Appearance.Options.UseTextOptions = true;
            this.uxNoServiceGoToLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNoServiceGoToLabel, "uxNoServiceGoToLabel");
            this.uxNoServiceGoToLabel.Name = "uxNoServiceGoToLabel";
            this.uxNoServiceGoToLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxNoSubscriptionGoToLabel_HyperlinkClick);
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
            this.uxWizardPageNoSubscription.Controls.Add(this.uxNoSubscriptionGoToLabel);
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
            // uxNoSubscriptionGoToLabel
            // 
            this.uxNoSubscriptionGoToLabel.AllowHtmlString = true;
            this.uxNoSubscriptionGoToLabel.Appearance.Options.UseTextOptions = true;
            this.uxNoSubscriptionGoToLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNoSubscriptionGoToLabel, "uxNoSubscriptionGoToLabel");
            this.uxNoSubscriptionGoToLabel.Name = "uxNoSubscriptionGoToLabel";
            this.uxNoSubscriptionGoToLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToRiskDetailsLabel_HyperlinkClick);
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
            this.opLabel37.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxApfinoLinkClick);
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
            this.uxContactUsHyperlink.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxNoServiceGoToLink_HyperlinkClick);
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
            this.opLabel20.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxApfinoLinkClick);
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
            // uxWizardPage_LOW
            // 
            this.uxWizardPage_LOW.Controls.Add(this.uxGoToRiskDetails_Low);
            this.uxWizardPage_LOW.Controls.Add(this.uxNextEvalDate_Low);
            this.uxWizardPage_LOW.Controls.Add(this.opImage6);
            this.uxWizardPage_LOW.Controls.Add(this.uxRiskLevel_LOW_OR_STANDARD);
            resources.ApplyResources(this.uxWizardPage_LOW, "uxWizardPage_LOW");
            this.uxWizardPage_LOW.Name = "uxWizardPage_LOW";
            // 
            // uxGoToRiskDetails_Low
            // 
            this.uxGoToRiskDetails_Low.AllowHtmlString = true;
            this.uxGoToRiskDetails_Low.Appearance.Options.UseTextOptions = true;
            this.uxGoToRiskDetails_Low.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToRiskDetails_Low, "uxGoToRiskDetails_Low");
            this.uxGoToRiskDetails_Low.Name = "uxGoToRiskDetails_Low";
            this.uxGoToRiskDetails_Low.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToRiskDetailsLabel_LowAccept_HyperlinkClick);
            // 
            // uxNextEvalDate_Low
            // 
            this.uxNextEvalDate_Low.AllowHtmlString = true;
            this.uxNextEvalDate_Low.Appearance.Options.UseTextOptions = true;
            this.uxNextEvalDate_Low.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNextEvalDate_Low, "uxNextEvalDate_Low");
            this.uxNextEvalDate_Low.Name = "uxNextEvalDate_Low";
            // 
            // opImage6
            // 
            resources.ApplyResources(this.opImage6, "opImage6");
            this.opImage6.Name = "opImage6";
            this.opImage6.TabStop = false;
            // 
            // uxRiskLevel_LOW_OR_STANDARD
            // 
            this.uxRiskLevel_LOW_OR_STANDARD.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxRiskLevel_LOW_OR_STANDARD.Appearance.Font")));
            this.uxRiskLevel_LOW_OR_STANDARD.Appearance.Options.UseFont = true;
            this.uxRiskLevel_LOW_OR_STANDARD.Appearance.Options.UseTextOptions = true;
            this.uxRiskLevel_LOW_OR_STANDARD.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxRiskLevel_LOW_OR_STANDARD, "uxRiskLevel_LOW_OR_STANDARD");
            this.uxRiskLevel_LOW_OR_STANDARD.Name = "uxRiskLevel_LOW_OR_STANDARD";
            // 
            // uxWizardPage_HIGH
            // 
            this.uxWizardPage_HIGH.Controls.Add(this.uxGoToRiskDetails_High);
            this.uxWizardPage_HIGH.Controls.Add(this.uxNextEvalDate_High);
            this.uxWizardPage_HIGH.Controls.Add(this.opImage5);
            this.uxWizardPage_HIGH.Controls.Add(this.uxRiskLevel_HIGH);
            resources.ApplyResources(this.uxWizardPage_HIGH, "uxWizardPage_HIGH");
            this.uxWizardPage_HIGH.Name = "uxWizardPage_HIGH";
            // 
            // uxGoToRiskDetails_High
            // 
            this.uxGoToRiskDetails_High.AllowHtmlString = true;
            this.uxGoToRiskDetails_High.Appearance.Options.UseTextOptions = true;
            this.uxGoToRiskDetails_High.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToRiskDetails_High, "uxGoToRiskDetails_High");
            this.uxGoToRiskDetails_High.Name = "uxGoToRiskDetails_High";
            this.uxGoToRiskDetails_High.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToRiskDetailsLabel_High_HyperlinkClick);
            // 
            // uxNextEvalDate_High
            // 
            this.uxNextEvalDate_High.AllowHtmlString = true;
            this.uxNextEvalDate_High.Appearance.Options.UseTextOptions = true;
            this.uxNextEvalDate_High.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNextEvalDate_High, "uxNextEvalDate_High");
            this.uxNextEvalDate_High.Name = "uxNextEvalDate_High";
            // 
            // opImage5
            // 
            resources.ApplyResources(this.opImage5, "opImage5");
            this.opImage5.Name = "opImage5";
            this.opImage5.TabStop = false;
            // 
            // uxRiskLevel_HIGH
            // 
            this.uxRiskLevel_HIGH.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxRiskLevel_HIGH.Appearance.Font")));
            this.uxRiskLevel_HIGH.Appearance.Options.UseFont = true;
            this.uxRiskLevel_HIGH.Appearance.Options.UseTextOptions = true;
            this.uxRiskLevel_HIGH.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxRiskLevel_HIGH, "uxRiskLevel_HIGH");
            this.uxRiskLevel_HIGH.Name = "uxRiskLevel_HIGH";
            // 
            // uxWizardPageNoAuth
            // 
            this.uxWizardPageNoAuth.Controls.Add(this.opLabel17);
            this.uxWizardPageNoAuth.Controls.Add(this.opImage7);
            this.uxWizardPageNoAuth.Controls.Add(this.opLabel18);
            this.uxWizardPageNoAuth.Controls.Add(this.opLabel19);
            resources.ApplyResources(this.uxWizardPageNoAuth, "uxWizardPageNoAuth");
            this.uxWizardPageNoAuth.Name = "uxWizardPageNoAuth";
            // 
            // opLabel17
            // 
            this.opLabel17.AllowHtmlString = true;
            this.opLabel17.Appearance.Options.UseTextOptions = true;
            this.opLabel17.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel17, "opLabel17");
            this.opLabel17.Name = "opLabel17";
            // 
            // opImage7
            // 
            resources.ApplyResources(this.opImage7, "opImage7");
            this.opImage7.Name = "opImage7";
            this.opImage7.TabStop = false;
            // 
            // opLabel18
            // 
            this.opLabel18.AllowHtmlString = true;
            this.opLabel18.Appearance.Options.UseTextOptions = true;
            this.opLabel18.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel18, "opLabel18");
            this.opLabel18.Name = "opLabel18";
            // 
            // opLabel19
            // 
            this.opLabel19.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel19.Appearance.Font")));
            this.opLabel19.Appearance.Options.UseFont = true;
            this.opLabel19.Appearance.Options.UseTextOptions = true;
            this.opLabel19.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel19, "opLabel19");
            this.opLabel19.Name = "opLabel19";
            // 
            // uxWizardPage_UNACCEPTABLE
            // 
            this.uxWizardPage_UNACCEPTABLE.Controls.Add(this.uxGoToRiskDetails_Unacceptable);
            this.uxWizardPage_UNACCEPTABLE.Controls.Add(this.uxNextEvalDate_Unacceptable);
            this.uxWizardPage_UNACCEPTABLE.Controls.Add(this.opImage10);
            this.uxWizardPage_UNACCEPTABLE.Controls.Add(this.uxRiskLevel_UNACCEPTABLE);
            resources.ApplyResources(this.uxWizardPage_UNACCEPTABLE, "uxWizardPage_UNACCEPTABLE");
            this.uxWizardPage_UNACCEPTABLE.Name = "uxWizardPage_UNACCEPTABLE";
            // 
            // uxGoToRiskDetails_Unacceptable
            // 
            this.uxGoToRiskDetails_Unacceptable.AllowHtmlString = true;
            this.uxGoToRiskDetails_Unacceptable.Appearance.Options.UseTextOptions = true;
            this.uxGoToRiskDetails_Unacceptable.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToRiskDetails_Unacceptable, "uxGoToRiskDetails_Unacceptable");
            this.uxGoToRiskDetails_Unacceptable.Name = "uxGoToRiskDetails_Unacceptable";
            this.uxGoToRiskDetails_Unacceptable.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToRiskDetailsLabel_Unacceptable_HyperlinkClick);
            // 
            // uxNextEvalDate_Unacceptable
            // 
            this.uxNextEvalDate_Unacceptable.AllowHtmlString = true;
            this.uxNextEvalDate_Unacceptable.Appearance.Options.UseTextOptions = true;
            this.uxNextEvalDate_Unacceptable.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNextEvalDate_Unacceptable, "uxNextEvalDate_Unacceptable");
            this.uxNextEvalDate_Unacceptable.Name = "uxNextEvalDate_Unacceptable";
            // 
            // opImage10
            // 
            resources.ApplyResources(this.opImage10, "opImage10");
            this.opImage10.Name = "opImage10";
            this.opImage10.TabStop = false;
            // 
            // uxRiskLevel_UNACCEPTABLE
            // 
            this.uxRiskLevel_UNACCEPTABLE.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxRiskLevel_UNACCEPTABLE.Appearance.Font")));
            this.uxRiskLevel_UNACCEPTABLE.Appearance.Options.UseFont = true;
            this.uxRiskLevel_UNACCEPTABLE.Appearance.Options.UseTextOptions = true;
            this.uxRiskLevel_UNACCEPTABLE.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxRiskLevel_UNACCEPTABLE, "uxRiskLevel_UNACCEPTABLE");
            this.uxRiskLevel_UNACCEPTABLE.Name = "uxRiskLevel_UNACCEPTABLE";
            // 
            // uxWizardPage_STANDARD
            // 
            this.uxWizardPage_STANDARD.Controls.Add(this.uxGoToRiskDetails_Standard);
            this.uxWizardPage_STANDARD.Controls.Add(this.uxNextEvalDate_Standard);
            this.uxWizardPage_STANDARD.Controls.Add(this.opImage11);
            this.uxWizardPage_STANDARD.Controls.Add(this.opLabel16);
            resources.ApplyResources(this.uxWizardPage_STANDARD, "uxWizardPage_STANDARD");
            this.uxWizardPage_STANDARD.Name = "uxWizardPage_STANDARD";
            // 
            // uxGoToRiskDetails_Standard
            // 
            this.uxGoToRiskDetails_Standard.AllowHtmlString = true;
            this.uxGoToRiskDetails_Standard.Appearance.Options.UseTextOptions = true;
            this.uxGoToRiskDetails_Standard.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToRiskDetails_Standard, "uxGoToRiskDetails_Standard");
            this.uxGoToRiskDetails_Standard.Name = "uxGoToRiskDetails_Standard";
            this.uxGoToRiskDetails_Standard.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToRiskDetailsLabel_Standard_HyperlinkClick);
            // 
            // uxNextEvalDate_Standard
            // 
            this.uxNextEvalDate_Standard.AllowHtmlString = true;
            this.uxNextEvalDate_Standard.Appearance.Options.UseTextOptions = true;
            this.uxNextEvalDate_Standard.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNextEvalDate_Standard, "uxNextEvalDate_Standard");
            this.uxNextEvalDate_Standard.Name = "uxNextEvalDate_Standard";
            // 
            // opImage11
            // 
            resources.ApplyResources(this.opImage11, "opImage11");
            this.opImage11.Name = "opImage11";
            this.opImage11.TabStop = false;
            // 
            // opLabel16
            // 
            this.opLabel16.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel16.Appearance.Font")));
            this.opLabel16.Appearance.Options.UseFont = true;
            this.opLabel16.Appearance.Options.UseTextOptions = true;
            this.opLabel16.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel16, "opLabel16");
            this.opLabel16.Name = "opLabel16";
            // 
            // uxWizardPage_LOW_TODAY_OR_OLDER
            // 
            this.uxWizardPage_LOW_TODAY_OR_OLDER.Controls.Add(this.uxGoToRiskDetails_Low_TodayOrOlder);
            this.uxWizardPage_LOW_TODAY_OR_OLDER.Controls.Add(this.uxNextEvalDate_Low_TodayOrOlder);
            this.uxWizardPage_LOW_TODAY_OR_OLDER.Controls.Add(this.opImage12);
            this.uxWizardPage_LOW_TODAY_OR_OLDER.Controls.Add(this.opLabel15);
            resources.ApplyResources(this.uxWizardPage_LOW_TODAY_OR_OLDER, "uxWizardPage_LOW_TODAY_OR_OLDER");
            this.uxWizardPage_LOW_TODAY_OR_OLDER.Name = "uxWizardPage_LOW_TODAY_OR_OLDER";
            // 
            // uxGoToRiskDetails_Low_TodayOrOlder
            // 
            this.uxGoToRiskDetails_Low_TodayOrOlder.AllowHtmlString = true;
            this.uxGoToRiskDetails_Low_TodayOrOlder.Appearance.Options.UseTextOptions = true;
            this.uxGoToRiskDetails_Low_TodayOrOlder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToRiskDetails_Low_TodayOrOlder, "uxGoToRiskDetails_Low_TodayOrOlder");
            this.uxGoToRiskDetails_Low_TodayOrOlder.Name = "uxGoToRiskDetails_Low_TodayOrOlder";
            this.uxGoToRiskDetails_Low_TodayOrOlder.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToRiskDetailsLabel_LowAccept_TodayOrOlder_HyperlinkClick);
            // 
            // uxNextEvalDate_Low_TodayOrOlder
            // 
            this.uxNextEvalDate_Low_TodayOrOlder.AllowHtmlString = true;
            this.uxNextEvalDate_Low_TodayOrOlder.Appearance.Options.UseTextOptions = true;
            this.uxNextEvalDate_Low_TodayOrOlder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNextEvalDate_Low_TodayOrOlder, "uxNextEvalDate_Low_TodayOrOlder");
            this.uxNextEvalDate_Low_TodayOrOlder.Name = "uxNextEvalDate_Low_TodayOrOlder";
            // 
            // opImage12
            // 
            resources.ApplyResources(this.opImage12, "opImage12");
            this.opImage12.Name = "opImage12";
            this.opImage12.TabStop = false;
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
            // uxWizardPage_STANDARD_TODAY_OR_OLDER
            // 
            this.uxWizardPage_STANDARD_TODAY_OR_OLDER.Controls.Add(this.uxGoToRiskDetails_Standard_TodayOrOlder);
            this.uxWizardPage_STANDARD_TODAY_OR_OLDER.Controls.Add(this.uxNextEvalDate_Standard_TodayOrOlder);
            this.uxWizardPage_STANDARD_TODAY_OR_OLDER.Controls.Add(this.opImage13);
            this.uxWizardPage_STANDARD_TODAY_OR_OLDER.Controls.Add(this.opLabel22);
            resources.ApplyResources(this.uxWizardPage_STANDARD_TODAY_OR_OLDER, "uxWizardPage_STANDARD_TODAY_OR_OLDER");
            this.uxWizardPage_STANDARD_TODAY_OR_OLDER.Name = "uxWizardPage_STANDARD_TODAY_OR_OLDER";
            // 
            // uxGoToRiskDetails_Standard_TodayOrOlder
            // 
            this.uxGoToRiskDetails_Standard_TodayOrOlder.AllowHtmlString = true;
            this.uxGoToRiskDetails_Standard_TodayOrOlder.Appearance.Options.UseTextOptions = true;
            this.uxGoToRiskDetails_Standard_TodayOrOlder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToRiskDetails_Standard_TodayOrOlder, "uxGoToRiskDetails_Standard_TodayOrOlder");
            this.uxGoToRiskDetails_Standard_TodayOrOlder.Name = "uxGoToRiskDetails_Standard_TodayOrOlder";
            this.uxGoToRiskDetails_Standard_TodayOrOlder.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToRiskDetailsLabel_Standard_TodayOrOlder_HyperlinkClick);
            // 
            // uxNextEvalDate_Standard_TodayOrOlder
            // 
            this.uxNextEvalDate_Standard_TodayOrOlder.AllowHtmlString = true;
            this.uxNextEvalDate_Standard_TodayOrOlder.Appearance.Options.UseTextOptions = true;
            this.uxNextEvalDate_Standard_TodayOrOlder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNextEvalDate_Standard_TodayOrOlder, "uxNextEvalDate_Standard_TodayOrOlder");
            this.uxNextEvalDate_Standard_TodayOrOlder.Name = "uxNextEvalDate_Standard_TodayOrOlder";
            // 
            // opImage13
            // 
            resources.ApplyResources(this.opImage13, "opImage13");
            this.opImage13.Name = "opImage13";
            this.opImage13.TabStop = false;
            // 
            // opLabel22
            // 
            this.opLabel22.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel22.Appearance.Font")));
            this.opLabel22.Appearance.Options.UseFont = true;
            this.opLabel22.Appearance.Options.UseTextOptions = true;
            this.opLabel22.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel22, "opLabel22");
            this.opLabel22.Name = "opLabel22";
            // 
            // uxWizardPage_HIGH_TODAY_OR_OLDER
            // 
            this.uxWizardPage_HIGH_TODAY_OR_OLDER.Controls.Add(this.uxGoToRiskDetails_High_TodayOrOlder);
            this.uxWizardPage_HIGH_TODAY_OR_OLDER.Controls.Add(this.uxNextEvalDate_High_TodayOrOlder);
            this.uxWizardPage_HIGH_TODAY_OR_OLDER.Controls.Add(this.opImage14);
            this.uxWizardPage_HIGH_TODAY_OR_OLDER.Controls.Add(this.opLabel23);
            resources.ApplyResources(this.uxWizardPage_HIGH_TODAY_OR_OLDER, "uxWizardPage_HIGH_TODAY_OR_OLDER");
            this.uxWizardPage_HIGH_TODAY_OR_OLDER.Name = "uxWizardPage_HIGH_TODAY_OR_OLDER";
            // 
            // uxGoToRiskDetails_High_TodayOrOlder
            // 
            this.uxGoToRiskDetails_High_TodayOrOlder.AllowHtmlString = true;
            this.uxGoToRiskDetails_High_TodayOrOlder.Appearance.Options.UseTextOptions = true;
            this.uxGoToRiskDetails_High_TodayOrOlder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToRiskDetails_High_TodayOrOlder, "uxGoToRiskDetails_High_TodayOrOlder");
            this.uxGoToRiskDetails_High_TodayOrOlder.Name = "uxGoToRiskDetails_High_TodayOrOlder";
            this.uxGoToRiskDetails_High_TodayOrOlder.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToRiskDetailsLabel_High_TodayOrOlder_HyperlinkClick);
            // 
            // uxNextEvalDate_High_TodayOrOlder
            // 
            this.uxNextEvalDate_High_TodayOrOlder.AllowHtmlString = true;
            this.uxNextEvalDate_High_TodayOrOlder.Appearance.Options.UseTextOptions = true;
            this.uxNextEvalDate_High_TodayOrOlder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNextEvalDate_High_TodayOrOlder, "uxNextEvalDate_High_TodayOrOlder");
            this.uxNextEvalDate_High_TodayOrOlder.Name = "uxNextEvalDate_High_TodayOrOlder";
            // 
            // opImage14
            // 
            resources.ApplyResources(this.opImage14, "opImage14");
            this.opImage14.Name = "opImage14";
            this.opImage14.TabStop = false;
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
            // uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER
            // 
            this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER.Controls.Add(this.uxGoToRiskDetails_Unacceptable_TodayOrOlder);
            this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER.Controls.Add(this.uxNextEvalDate_Unacceptable_TodayOrOlder);
            this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER.Controls.Add(this.opImage15);
            this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER.Controls.Add(this.opLabel24);
            resources.ApplyResources(this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER, "uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER");
            this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER.Name = "uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER";
            // 
            // uxGoToRiskDetails_Unacceptable_TodayOrOlder
            // 
            this.uxGoToRiskDetails_Unacceptable_TodayOrOlder.AllowHtmlString = true;
            this.uxGoToRiskDetails_Unacceptable_TodayOrOlder.Appearance.Options.UseTextOptions = true;
            this.uxGoToRiskDetails_Unacceptable_TodayOrOlder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToRiskDetails_Unacceptable_TodayOrOlder, "uxGoToRiskDetails_Unacceptable_TodayOrOlder");
            this.uxGoToRiskDetails_Unacceptable_TodayOrOlder.Name = "uxGoToRiskDetails_Unacceptable_TodayOrOlder";
            this.uxGoToRiskDetails_Unacceptable_TodayOrOlder.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToRiskDetailsLabel_Unacceptable_TodayOrOlder_HyperlinkClick);
            // 
            // uxNextEvalDate_Unacceptable_TodayOrOlder
            // 
            this.uxNextEvalDate_Unacceptable_TodayOrOlder.AllowHtmlString = true;
            this.uxNextEvalDate_Unacceptable_TodayOrOlder.Appearance.Options.UseTextOptions = true;
            this.uxNextEvalDate_Unacceptable_TodayOrOlder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNextEvalDate_Unacceptable_TodayOrOlder, "uxNextEvalDate_Unacceptable_TodayOrOlder");
            this.uxNextEvalDate_Unacceptable_TodayOrOlder.Name = "uxNextEvalDate_Unacceptable_TodayOrOlder";
            // 
            // opImage15
            // 
            resources.ApplyResources(this.opImage15, "opImage15");
            this.opImage15.Name = "opImage15";
            this.opImage15.TabStop = false;
            // 
            // opLabel24
            // 
            this.opLabel24.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel24.Appearance.Font")));
            this.opLabel24.Appearance.Options.UseFont = true;
            this.opLabel24.Appearance.Options.UseTextOptions = true;
            this.opLabel24.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel24, "opLabel24");
            this.opLabel24.Name = "opLabel24";
            // 
            // uxWizardPage_MULTIRESULT
            // 
            this.uxWizardPage_MULTIRESULT.Controls.Add(this.uxRiskAssessmentsList);
            this.uxWizardPage_MULTIRESULT.Controls.Add(this.uxRiskAssessmentsListDescription2);
            this.uxWizardPage_MULTIRESULT.Controls.Add(this.uxMzN);
            resources.ApplyResources(this.uxWizardPage_MULTIRESULT, "uxWizardPage_MULTIRESULT");
            this.uxWizardPage_MULTIRESULT.Name = "uxWizardPage_MULTIRESULT";
            // 
            // uxRiskAssessmentsList
            // 
            resources.ApplyResources(this.uxRiskAssessmentsList, "uxRiskAssessmentsList");
            this.uxRiskAssessmentsList.ContainerControl = this;
            this.uxRiskAssessmentsList.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxRiskAssessmentsList.MainView = this.uxGridView;
            this.uxRiskAssessmentsList.Name = "uxRiskAssessmentsList";
            this.uxRiskAssessmentsList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxGridView});
            // 
            // uxGridView
            // 
            this.uxGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxRiskAssessmentsList_Cnt,
            this.uxRiskAssessmentsList_CounterpartyName,
            this.uxRiskAssessmentsList_RiskLevel,
            this.uxRiskAssessmentsList_NextEvalDate,
            this.uxRiskAssessmentsList_RiskEvalLinkDisplayText});
            this.uxGridView.GridControl = this.uxRiskAssessmentsList;
            this.uxGridView.Name = "uxGridView";
            this.uxGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxGridView.OptionsBehavior.AllowEditRows = false;
            this.uxGridView.OptionsSelection.CheckBoxMultiSelect = false;
            this.uxGridView.CustomCursorInGridCell += new System.EventHandler<OpGridViewBase.CustomCursorInGridCellEventArgs>(this.uxGridView_CustomCursorInGridCell);
            this.uxGridView.RowCellClick += new RowCellClickEventHandler(this.uxGridView_RowCellClick);
            this.uxGridView.RowCellStyle += new RowCellStyleEventHandler(this.uxGridView_RowCellStyle);
            // 
            // uxRiskAssessmentsList_Cnt
            // 
            this.uxRiskAssessmentsList_Cnt.AppearanceCell.Options.UseTextOptions = true;
            this.uxRiskAssessmentsList_Cnt.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxRiskAssessmentsList_Cnt.AppearanceHeader.Options.UseTextOptions = true;
            this.uxRiskAssessmentsList_Cnt.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.uxRiskAssessmentsList_Cnt, "uxRiskAssessmentsList_Cnt");
            this.uxRiskAssessmentsList_Cnt.DisplayFormat.FormatString = "g";
            this.uxRiskAssessmentsList_Cnt.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.uxRiskAssessmentsList_Cnt.FieldName = "Cnt";
            this.uxRiskAssessmentsList_Cnt.Name = "uxRiskAssessmentsList_Cnt";
            // 
            // uxRiskAssessmentsList_CounterpartyName
            // 
            resources.ApplyResources(this.uxRiskAssessmentsList_CounterpartyName, "uxRiskAssessmentsList_CounterpartyName");
            this.uxRiskAssessmentsList_CounterpartyName.FieldName = "CounterpartyName";
            this.uxRiskAssessmentsList_CounterpartyName.Name = "uxRiskAssessmentsList_CounterpartyName";
            // 
            // uxRiskAssessmentsList_RiskLevel
            // 
            this.uxRiskAssessmentsList_RiskLevel.AppearanceCell.Options.UseTextOptions = true;
            this.uxRiskAssessmentsList_RiskLevel.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.uxRiskAssessmentsList_RiskLevel.AppearanceHeader.Options.UseTextOptions = true;
            this.uxRiskAssessmentsList_RiskLevel.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.uxRiskAssessmentsList_RiskLevel, "uxRiskAssessmentsList_RiskLevel");
            this.uxRiskAssessmentsList_RiskLevel.FieldName = "RiskLevel";
            this.uxRiskAssessmentsList_RiskLevel.Name = "uxRiskAssessmentsList_RiskLevel";
            // 
            // uxRiskAssessmentsList_NextEvalDate
            // 
            this.uxRiskAssessmentsList_NextEvalDate.AppearanceCell.Options.UseTextOptions = true;
            this.uxRiskAssessmentsList_NextEvalDate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxRiskAssessmentsList_NextEvalDate.AppearanceHeader.Options.UseTextOptions = true;
            this.uxRiskAssessmentsList_NextEvalDate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.uxRiskAssessmentsList_NextEvalDate, "uxRiskAssessmentsList_NextEvalDate");
            this.uxRiskAssessmentsList_NextEvalDate.DisplayFormat.FormatString = "d";
            this.uxRiskAssessmentsList_NextEvalDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.uxRiskAssessmentsList_NextEvalDate.FieldName = "NextEvalDate";
            this.uxRiskAssessmentsList_NextEvalDate.Name = "uxRiskAssessmentsList_NextEvalDate";
            // 
            // uxRiskAssessmentsList_RiskEvalLinkDisplayText
            // 
            resources.ApplyResources(this.uxRiskAssessmentsList_RiskEvalLinkDisplayText, "uxRiskAssessmentsList_RiskEvalLinkDisplayText");
            this.uxRiskAssessmentsList_RiskEvalLinkDisplayText.FieldName = "RiskEvalLinkDisplayText";
            this.uxRiskAssessmentsList_RiskEvalLinkDisplayText.Name = "uxRiskAssessmentsList_RiskEvalLinkDisplayText";
            // 
            // uxRiskAssessmentsListDescription2
            // 
            this.uxRiskAssessmentsListDescription2.AllowHtmlString = true;
            this.uxRiskAssessmentsListDescription2.Appearance.Options.UseTextOptions = true;
            this.uxRiskAssessmentsListDescription2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxRiskAssessmentsListDescription2, "uxRiskAssessmentsListDescription2");
            this.uxRiskAssessmentsListDescription2.Name = "uxRiskAssessmentsListDescription2";
            this.uxRiskAssessmentsListDescription2.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxRiskAssessmentsListDescription2_HyperlinkClick);
            // 
            // uxMzN
            // 
            this.uxMzN.AllowHtmlString = true;
            this.uxMzN.Appearance.Options.UseTextOptions = true;
            this.uxMzN.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxMzN, "uxMzN");
            this.uxMzN.Name = "uxMzN";
            // 
            // ApfinoAmlGetRiskAssessmentsWizardView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoAmlGetRiskAssessmentsWizardView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ApfinoAmlGetRiskAssessmentsWizardView";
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
            this.uxWizardPageFailed.ResumeLayout(false);
            this.uxWizardPageFailed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage8)).EndInit();
            this.uxWizardPage_LOW.ResumeLayout(false);
            this.uxWizardPage_LOW.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage6)).EndInit();
            this.uxWizardPage_HIGH.ResumeLayout(false);
            this.uxWizardPage_HIGH.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage5)).EndInit();
            this.uxWizardPageNoAuth.ResumeLayout(false);
            this.uxWizardPageNoAuth.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage7)).EndInit();
            this.uxWizardPage_UNACCEPTABLE.ResumeLayout(false);
            this.uxWizardPage_UNACCEPTABLE.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage10)).EndInit();
            this.uxWizardPage_STANDARD.ResumeLayout(false);
            this.uxWizardPage_STANDARD.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage11)).EndInit();
            this.uxWizardPage_LOW_TODAY_OR_OLDER.ResumeLayout(false);
            this.uxWizardPage_LOW_TODAY_OR_OLDER.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage12)).EndInit();
            this.uxWizardPage_STANDARD_TODAY_OR_OLDER.ResumeLayout(false);
            this.uxWizardPage_STANDARD_TODAY_OR_OLDER.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage13)).EndInit();
            this.uxWizardPage_HIGH_TODAY_OR_OLDER.ResumeLayout(false);
            this.uxWizardPage_HIGH_TODAY_OR_OLDER.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage14)).EndInit();
            this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER.ResumeLayout(false);
            this.uxWizardPage_UNACCEPTABLE_TODAY_OR_OLDER.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage15)).EndInit();
            this.uxWizardPage_MULTIRESULT.ResumeLayout(false);
            this.uxWizardPage_MULTIRESULT.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxRiskAssessmentsList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
