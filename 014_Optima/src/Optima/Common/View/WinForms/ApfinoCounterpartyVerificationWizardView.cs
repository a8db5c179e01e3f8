/*
 * Drives a DevExpress wizard that checks an exchange key through the presenter, then fetches or
 * orders a verification report for one counterparty and selects one of twelve pages for the
 * outcome. InitializeWizardBeforeOpeningWindow must run before the form loads. It creates the
 * presenter and runs CheckStart in ping mode. If that passes, it calls GetWhereToStart up to three
 * times while an ordered report is still pending, and leaves the result in StartPage for OnLoad to
 * display. When the user types a key and presses Next, SelectedPageChanging repeats CheckStart in
 * non-ping mode and redirects e.Page to the outcome. GetWhereToStart and StartOrderReport call
 * each other through the shared isBussy and retryCounter fields, while Created, isInStart,
 * noCheckClick and swithingByProgramm decide when ShowWizardPage and the page-change handler act.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.View.Presenters;
using Optima.Common.Helpers;
using Optima.Common.Logic.Apfino;
using Optima.Common.Logic.Resources;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.ViewResources;
using DevExpress.XtraWizard;
using System.Threading;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Implements IApfinoCounterpartyVerificationWizardView, and the presenter built in
    /// InitializeWizardBeforeOpeningWindow receives this instance as that view.
    /// </summary>
    [ProcedureAttribute(ProcedureId.OPIKO_WstawPotwierdzenieDebetuTowaru_ApfinoWstawWeryfikacjeWBazieFirmy)]
    [ViewAttribute(ViewId.ApfinoCounterpartyVerificationWizard)]
    public class ApfinoCounterpartyVerificationWizardView : OpForm, IApfinoCounterpartyVerificationWizardView
    {
        #region Zmienne prywatne
        /// <summary>
        /// Starts false and turns true only through SetDBDataChanged; nothing in this class resets
        /// it, so DBDataChanged reports whether any caller flagged a change during the wizard's
        /// lifetime.
        /// </summary>
        private bool m_DBDataChanged = false;
        public bool DBDataChanged { get { return m_DBDataChanged; } }
        public void SetDBDataChanged() { m_DBDataChanged = true; }
        /// <summary>
        /// Public so the opener can set it before the form loads. OnlyOpenReport makes
        /// GetWhereToStart return null for a found report instead of a result page, and send a
        /// missing report to the OtherError page instead of ordering one.
        /// </summary>
        public ApfinoCounterpartyVerificationMode WizardMode = ApfinoCounterpartyVerificationMode.NewCounterparty;
        /// <summary>
        /// Filled by GetWhereToStart from the report details when the presenter answers NoDebtor or
        /// DebtorExists; stays null otherwise.
        /// </summary>
        public string ReportUrl = null;
        private DateTime ReportTimestamp = DateTime.MinValue;
        /// <summary>
        /// Counterparty id, handed once to the presenter's constructor.
        /// </summary>
        private int m_counterpartyID { get; set; }
        /// <summary>
        /// Forwarded to the presenter's GetReportDetails and OrderReport calls.
        /// </summary>
        private bool m_showWaitWindow;
        /// <summary>
        /// Created in InitializeWizardBeforeOpeningWindow; OnLoad, the hyperlink handlers and every
        /// check dereference it, so that method must run before the form is shown.
        /// </summary>
        private ApfinoCounterpartyVerificationWizardPresenter m_presented = null;
        private ApfinoOptimaWrapper m_apfinoOptimaWrapper = null;
        /// <summary>
        /// HaveKey, hasSubscription and needInVerification are written by CheckAccountAndSmart;
        /// StartOrderReport later reads hasSubscription to refuse an order without a subscription.
        /// </summary>
        private bool HaveKey = false;
        private bool hasSubscription = false;
        private bool needInVerification = false;
        /// <summary>
        /// True only while CheckAccountAndSmart runs; SelectedPageChanging checks it so that a page
        /// change raised during the check skips key validation.
        /// </summary>
        private bool swithingByProgramm = false;


        private static readonly ILog _log = LogManager.GetLogger(typeof(ApfinoCounterpartyVerificationWizardView));

        /// <summary>
        /// Page chosen before the form opens and shown by OnLoad; ShowWizardPage ignores null, so a
        /// null value means no page is selected by code.
        /// </summary>
        public BaseWizardPage StartPage = null;
        /// <summary>
        /// Set in OnLoad; until then GetWhereToStart only computes pages and ShowWizardPage does
        /// nothing.
        /// </summary>
        private bool Created = false;
        /// <summary>
        /// True during OnLoad's own page selection so SelectedPageChanging does not treat it as a
        /// Next click.
        /// </summary>
        private bool noCheckClick = false;
        /// <summary>
        /// True while SelectedPageChanging calls GetWhereToStart, making ShowWizardPage a no-op so
        /// the handler can route the change through e.Page.
        /// </summary>
        private bool isInStart = false;
        /// <summary>
        /// Set when StartOrderReport places an order. It is cleared when a poll returns a page
        /// other than InProgress, when the third attempt is reached, or when a link-started order
        /// fails. While it is set, a NoReport answer is read as still in progress and no second
        /// order is placed.
        /// </summary>
        private bool isBussy = false;
        /// <summary>
        /// Attempt number, 1 to 3, of the current polling loop; GetWhereToStart stops waiting once
        /// it reaches 3.
        /// </summary>
        private int retryCounter = 0;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Constructor without a view context; it only builds the controls.
        /// </summary>
        public ApfinoCounterpartyVerificationWizardView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Passes the context to the base form before building the controls.
        /// </summary>
        public ApfinoCounterpartyVerificationWizardView(ViewContext _context)
            : base(_context)
        {
            InitializeComponent();           
        }

        /// <summary>
        /// StartPage is passed as CheckStart's out argument, so CheckStart writes straight into the
        /// field; when it returns false, the page it chose is kept and no report is requested.
        /// Otherwise the loop polls. For example, the first call orders a report and gets
        /// InProgress with isBussy still true, so the method waits and asks again. On the third
        /// call retryCounter is 3, GetWhereToStart clears isBussy, and the loop ends with that
        /// call's page.
        /// </summary>
        public void InitializeWizardBeforeOpeningWindow(ApfinoOptimaWrapper _apfinoOptimaWrapper, int _kontrahentID, bool _showWaitWindow)
        {
            m_apfinoOptimaWrapper = _apfinoOptimaWrapper;
            m_counterpartyID = _kontrahentID;
            m_showWaitWindow = _showWaitWindow;
            m_presented = new ApfinoCounterpartyVerificationWizardPresenter(this, m_apfinoOptimaWrapper, m_counterpartyID, _log);

            _log.Info(string.Format("Verify Counterparty {0} Wizard", _kontrahentID));

            bool start = false;
            if (CheckStart(true, "", out start, out StartPage) == false)
            {
                return;
            }
            for (int i = 1; i <= 3; i++)
            {
                retryCounter = i;
                StartPage = GetWhereToStart();
                if (isBussy == false)
                {
                    break;
                }
                // Pause before the next poll, 5000 ms after the first and second tries.
                int sleep = i < 3 ? 5000 : 10000;
                Thread.Sleep(sleep);
            }
        }

        /// <summary>
        /// Returns true only when the key check passed, HaveKey is true and needInVerification is
        /// false; hasSubscription is not examined here. With doPing a blocking outcome is written
        /// to StartPage. Without it the check runs behind a wait window for the typed key, and the
        /// blocking page is returned through wizardPage and made visible so the wizard can move to
        /// it.
        /// </summary>
        private bool CheckStart(bool doPing, string key, out bool start, out BaseWizardPage wizardPage)
        {
            wizardPage = null;
            start = false;
            if (doPing)
            {
                try
                {
                    // When the presenter holds no key, start stays false, which later selects the
                    // key-entry page; otherwise it is called with an empty key string.
                    if (m_presented.ExchangeKeyIsEmpty == false)
                    {
                        CheckAccountAndSmart(key, out start, out HaveKey, out hasSubscription, out needInVerification);
                    }
                    else
                    {
                        start = false;
                        _log.Debug("  Null secret...");
                    }
                }
                catch (Exception)
                {
                    // Any exception from the ping check sends the user to the OtherError page and
                    // skips the decisions below.
                    StartPage = uxWizardPageOtherError;
                    return false;
                }
            }
            else
            {
                // Wyświetla okno oczekiwania na czas sprawdzania klienta
                bool checkResult = false;
                // A lambda cannot capture the out parameter start, so the result is collected in
                // the local checkResult and copied afterwards; the fields HaveKey and the rest can
                // be passed directly.
                m_presented.Context.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontrahentaWRejestrachDluznikow, () =>
                    CheckAccountAndSmart(key, out checkResult, out HaveKey, out hasSubscription, out needInVerification));
                start = checkResult;
            }

            // decyduj co robić dalej

            if (doPing)
            {
                // In ping mode, start false picks the key-entry page whatever HaveKey is, start
                // true with HaveKey false picks NoService, and both true with needInVerification
                // picks the NoAuth page. For example, start=true, HaveKey=true and
                // needInVerification=false fall through to return true.
                if (start == false || HaveKey == false)
                {
                    if (start == false)
                    {
                        StartPage = uxWizardPageSetExchangeKey;
                        return false;
                    }
                    if (HaveKey == false)
                    {
                        StartPage = uxWizardPageNoService;
                        return false;
                    }
                }
                else
                {
                    if (needInVerification)
                    {
                        StartPage = uxWizardPageNoAuth_BROnClientDB;
                        return false;
                    }
                }
            }
            else
            {
                // The typed-key outcome uses the same order, but a failed key leads to the
                // InvalidExchangeKey page, which carries a second key box for another attempt.
                if (start == false)
                {
                    wizardPage = uxWizardPageInvalidExchangeKey;
                    wizardPage.Visible = true;
                    return false;
                }
                if (HaveKey == false)
                {
                    wizardPage = uxWizardPageNoService;
                    wizardPage.Visible = true;
                    return false;
                }
                if (needInVerification)
                {
                    wizardPage = uxWizardPageNoAuth_BROnClientDB;
                    wizardPage.Visible = true;
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Metody witryny
        /// <summary>
        /// Created must be set before ShowWizardPage, which returns early while it is false;
        /// noCheckClick keeps the selection made here from running the Next-click logic.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Created = true;
            noCheckClick = true;

            base.OnLoad(e);

            // The key-entry page's designer title is read once, then every page gets it followed
            // by the presenter's Akronim; for example, title T and Akronim A give each page the
            // text "T A".
            string titleStr = uxWizardPageSetExchangeKey.Text;

            uxWizardPageMissing.Text = uxWizardPageExists.Text = uxWizardPageOtherError.Text = uxWizardPageTimeout.Text = uxWizardPageNoAuth_BROnClientDB.Text = uxWizardPageFailed.Text = uxWizardPageInProgress.Text = uxWizardPageSubscriptionLimitExceeded.Text = uxWizardPageNoSubscription.Text = uxWizardPageNoService.Text = uxWizardPageInvalidExchangeKey.Text = uxWizardPageSetExchangeKey.Text = titleStr + " " + m_presented.Akronim;

            // Shows the page chosen by InitializeWizardBeforeOpeningWindow.
            ShowWizardPage(StartPage, true);

            noCheckClick = false;
        }

        /// <summary>
        /// Pokazuje właściwą stronę wizarda, pozostałe chowa.
        /// </summary>
        /// <param name="wizardPageToShow">Strona, która ma być pokazana</param>
        /// <param name="selectPageInWizard">Pole mówi o tym czy zmienić zaznaczona strone w kntrolce wizarda na wskazaną</param>
        private void ShowWizardPage(BaseWizardPage wizardPageToShow, bool selectPageInWizard = true)
        {
            // Skipped before OnLoad and while SelectedPageChanging computes its target, since in
            // those phases the page is shown by OnLoad or by e.Page instead.
            if (Created == false || isInStart == true)
            {
                return;
            }
            if (wizardPageToShow == null)
            {
                return;
            }

            // Pokaż 
            wizardPageToShow.Visible = true;
            // Ukryj pozostałe
            if (wizardPageToShow != uxWizardPageSetExchangeKey) uxWizardPageSetExchangeKey.Visible = false;
            if (wizardPageToShow != uxWizardPageInvalidExchangeKey) uxWizardPageInvalidExchangeKey.Visible = false;
            if (wizardPageToShow != uxWizardPageNoAuth_BROnClientDB) uxWizardPageNoAuth_BROnClientDB.Visible = false;
            if (wizardPageToShow != uxWizardPageNoSubscription) uxWizardPageNoSubscription.Visible = false;
            if (wizardPageToShow != uxWizardPageSubscriptionLimitExceeded) uxWizardPageSubscriptionLimitExceeded.Visible = false;
            if (wizardPageToShow != uxWizardPageInProgress) uxWizardPageInProgress.Visible = false;
            if (wizardPageToShow != uxWizardPageFailed) uxWizardPageFailed.Visible = false;
            if (wizardPageToShow != uxWizardPageNoService) uxWizardPageNoService.Visible = false;
            if (wizardPageToShow != uxWizardPageTimeout) uxWizardPageTimeout.Visible = false;
            if (wizardPageToShow != uxWizardPageOtherError) uxWizardPageOtherError.Visible = false;
            if (wizardPageToShow != uxWizardPageMissing) uxWizardPageMissing.Visible = false;
            if (wizardPageToShow != uxWizardPageExists) uxWizardPageExists.Visible = false;

            // Na stronach z tokenem udostępnij strony ponownego wprowadzenia tokena i braku usługi.

            if (wizardPageToShow == uxWizardPageSetExchangeKey || wizardPageToShow == uxWizardPageInvalidExchangeKey)
            {
                // On the two key pages, InvalidExchangeKey and NoService also stay visible while a
                // key is being entered.
                uxWizardPageInvalidExchangeKey.Visible = true;
                uxWizardPageNoService.Visible = true;
            }
            // All callers in this class pass true, so the wizard's selection follows the page
            // shown.
            if (selectPageInWizard == true)
            {
                uxWizard.SelectedPage = wizardPageToShow;
            }
        }      
        #endregion

        #region Metody zdarzeń
        /// <summary>
        /// Implementuje reakcje do zdarzeń zmiany stron wizarda, interpretuje przycisk Dalej
        /// </summary>
        /// <param name="sender">Obiekt wywołujący zdarzenie</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void uxWizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // Ignores the selection OnLoad makes itself.
            if (noCheckClick)
            {
                return;
            }
            // A forward move from the key-entry page validates the typed key and replaces the
            // wizard's target with the page the checks choose.
            if (e.PrevPage == uxWizardPageSetExchangeKey && e.Direction == Direction.Forward)
            {
                // Zmiana wprowadzonego tokena jako prawidłowego
                if (string.IsNullOrEmpty(uxExchangeKey.Text) == true)
                {
                    // Pusty token, nie dalej
                    e.Cancel = true;
                    uxExchangeKey.Select();
                    return;
                }

                // A change raised while CheckAccountAndSmart is already running passes through
                // unchecked.
                if (swithingByProgramm == true)
                {
                    return;
                }

                BaseWizardPage page = null;

                // GetSecretAndClientID is called with the typed key before CheckStart; its return
                // value is not used, and any exception from it or from the checks lands in the
                // catch below.
                try
                {                    
                    // Spróbuj sprawdzić poprawnośc tokena
                    m_apfinoOptimaWrapper.GetSecretAndClientID(uxExchangeKey.Text);
                    bool start;
                    // Sprawdza klienta i jego status oraz zwraca stronę na którą należy przejść jeżeli coś jest nie tak za pomocą out
                    if (CheckStart(false, uxExchangeKey.Text, out start, out page))
                    {   // jeżeli wszystko jest OK - start i HaveKey = true, needInVerification = false.                        
                        // Key accepted: ShowWizardPage had made NoService visible next to the key
                        // pages, and NoSubscription may also be visible, so both are hidden before
                        // the result page is chosen.
                        uxWizardPageNoService.Visible = false;
                        uxWizardPageNoSubscription.Visible = false;
                        // isInStart turns GetWhereToStart's own ShowWizardPage call into a no-op;
                        // the finally clears it even if the presenter throws.
                        isInStart = true;
                        try
                        {
                            page = GetWhereToStart();
                        }
                        finally
                        {
                            isInStart = false;
                        }
                        // The chosen page is made visible and assigned to e.Page so the wizard
                        // lands on it instead of its default next page.
                        if (page != null)
                        {
                            if (page.Visible == false)
                            {
                                page.Visible = true;
                            }
                            e.Page = page;
                        }
                        else
                        {
                            // jeżeli nie ma strony do pokazania, zamykamy wizarda
                            Close();
                        }
                    }
                    else
                    {   // jeżeli start = false, HaveKey = false lub needInVerification = true
                        // Rejected: CheckStart already made the returned page visible, and it
                        // becomes the wizard's target.
                        if (page == uxWizardPageInvalidExchangeKey)
                        {
                            e.Page = page;
                        }
                        else
                        {
                            if (page.Visible == false)
                            {
                                page.Visible = true;
                            }
                            e.Page = page;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged, and the page change is neither cancelled nor redirected.
                    _log.Error("Błąd wizarda ApfinoCounterpartyVerificationWizard", ex);
                }

            }
            else if (e.PrevPage == uxWizardPageInvalidExchangeKey && e.Direction == Direction.Forward)
            {
                // Ponowna zmiana wprowadzonego tokena jako prawidłowego
                if (string.IsNullOrEmpty(uxExchangeKey2.Text) == true)
                {
                    // Pusty token, nie dalej
                    uxExchangeKey2.Select();
                    e.Cancel = true;
                    return;
                }

                if (swithingByProgramm == true)
                {
                    return;
                }

                // Repeats the key-entry logic for the second box; another failed key returns to
                // this same page, so the user can retry until a key passes.
                try
                {
                    // Spróbuj sprawdzić poprawnośc tokena
                    m_apfinoOptimaWrapper.GetSecretAndClientID(uxExchangeKey2.Text);
                    bool start;
                    BaseWizardPage page = null;
                    if (CheckStart(false, uxExchangeKey2.Text, out start, out page))
                    {
                        uxWizardPageNoService.Visible = false;
                        uxWizardPageNoSubscription.Visible = false;
                        isInStart = true;
                        try
                        {
                            page = GetWhereToStart();
                        }
                        finally
                        {
                            isInStart = false;
                        }
                        if (page != null)
                        {
                            if (page.Visible == false)
                            {
                                page.Visible = true;
                            }
                            e.Page = page;
                        }
                        else
                        {
                            // No page to show, for example in OnlyOpenReport mode with a found
                            // report, so the wizard closes.
                            Close();
                        }
                    }
                    else
                    {
                        if (page == uxWizardPageInvalidExchangeKey)
                        {
                            e.Page = page;
                        }
                        else
                        {
                            if (page.Visible == false)
                            {
                                page.Visible = true;
                            }
                            e.Page = page;
                        }
                    }

                }
                catch (Exception ex)
                {
                    _log.Error("Błąd wizarda ApfinoCounterpartyVerificationWizard", ex);
                }
            }
        }

        /// <summary>
        /// Implementuje reakcję na zdarzenie zmiany bierzącej strony wizarda, ustala focus na jedne z komponentów w niej zwartych.
        /// </summary>
        /// <param name="sender">Obiekt wywołujący zdarzenie</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void uxWizard_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            // On the first page the key box is focused through BeginInvoke, which defers Select
            // until the queued call runs after the page switch; the second key box is focused
            // directly.
            if (e.Page == uxWizardPageSetExchangeKey && uxWizardPageSetExchangeKey.Visible)
            {
                this.BeginInvoke(new System.Action(() => uxExchangeKey.Select()));
            }
            else if (e.Page == uxWizardPageInvalidExchangeKey && uxWizardPageInvalidExchangeKey.Visible)
            {
                uxExchangeKey2.Select();
            }
        }

        #endregion

        #region Obsługa linków

        /// <summary>
        /// Obsługa hiperłącza do zarejestrowania się w serwisie Apfino
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxDalnerixApfinoHyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Hands a fixed registration address to UrlRunner; labels on several result pages are
            // wired to this same handler.
            new UrlRunner(m_presented.Context).Run(@"https://app.apfino.pl/ext/optima/", "");
        }

        /// <summary>
        /// Obsługa hiperłącza do artykuły Dalnerix ERP Optima - Apfino - Jak potwierdzić integrację?
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxArtykulHyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Hands the fixed integration article address to UrlRunner.
            new UrlRunner(m_presented.Context).Run(@"https://help.erp-vendor.example/optima/pl/2022/index.php/dokumentacja/jak-potwierdzic-integracje-z-apfino/", "");
        }
        
        /// <summary>
        /// Obsługa hiperłącza do strony kontaktu Dalnerix Apfino
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxKonaktHyperlinkLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Hands the fixed contact address to UrlRunner.
            new UrlRunner(m_presented.Context).Run("https://apfino.pl/o-nas/kontakt/", "");
        }

        /// <summary>
        /// Obsługa hiperłącza do zlecenia weryfikacji
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxOrderReportHyperlinkLabel1_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Both order links, on the Exists and Missing pages, start a new verification through
            // OrderReport.
            OrderReport();
        }

        private void uxOrderReportHyperlinkLabel2_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            OrderReport();
        }

        private void uxContactUsHyperlink_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // The Failed page's contact link hands its own fixed address to UrlRunner.
            new UrlRunner(m_presented.Context).Run(@"https://apfino.pl/c/optima/kontakt/(?)", "");
        }

        private void uxViewReportHyperlinkLabel_Exists_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // e.Link comes from the label's text, which GetWhereToStart formats with the report
            // link.
            OpenReportUrl(e.Link);
        }
        
        private void uxViewReportHyperlinkLabel_Missing_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            OpenReportUrl(e.Link);
        }
        #endregion

        #region Metody obsługi przycisków wizarda

        /// <summary>
        /// Obsługa rozmieszczenia przycisków
        /// </summary>
        private int ButtonsColumnWidth { get { return FontFactory.CalcWidth(132); } }
        /// <summary>
        /// All sizes are derived through FontFactory.CalcWidth from fixed base values; Help sits at
        /// the left.
        /// </summary>
        private int ButonsFirstColumnLeft { get { return FontFactory.CalcWidth(30); } }
        /// <summary>
        /// The second, third and cancel positions compute the same x, form width minus
        /// CalcWidth(45) minus the column width, so Next, Finish and Cancel share one right-hand
        /// slot.
        /// </summary>
        private int ButonsSecondColumnLeft { get { return this.Width - FontFactory.CalcWidth(45) - ButtonsColumnWidth; } }
        private int ButonsThirdColumnLeft { get { return this.Width - FontFactory.CalcWidth(45) - ButtonsColumnWidth; } }
        private int ButonsCancelColumnLeft { get { return this.Width - FontFactory.CalcWidth(45) - ButtonsColumnWidth; } }

        /// <summary>
        /// Obsługa przycisków
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxWizard_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            // All buttons use the Next button's vertical position; Back is always hidden, so a
            // result page is left only by closing.
            e.HelpButton.Button.Width = ButtonsColumnWidth;
            e.HelpButton.Location = new Point(ButonsFirstColumnLeft, e.NextButton.Button.Location.Y);

            e.PrevButton.Visible = false;
            e.NextButton.Button.Width = ButtonsColumnWidth;
            e.NextButton.Location = new Point(ButonsSecondColumnLeft, e.NextButton.Button.Location.Y);
            e.FinishButton.Button.Width = ButtonsColumnWidth;
            e.FinishButton.Location = new Point(ButonsThirdColumnLeft, e.NextButton.Button.Location.Y);
            e.CancelButton.Button.Width = ButtonsColumnWidth;
            // Next carries the proceed caption only on the two key pages; anywhere else it is
            // visible, for example on the SubscriptionLimitExceeded page, it carries the close
            // caption.
            if (e.Page == uxWizardPageSetExchangeKey
                || e.Page == uxWizardPageInvalidExchangeKey)
            {
                e.NextButton.Text = ViewResources.ApfinoResources.Dalej;
            }
            else
            {
                e.NextButton.Text = ViewResources.ApfinoResources.Zamknij;
            }

            // The negated chain is true for the eight listed result pages plus OtherError, so Next
            // and Finish show only on SetExchangeKey, InvalidExchangeKey and
            // SubscriptionLimitExceeded and are hidden on the other nine pages.
            if (!(e.Page != uxWizardPageNoService &&
                e.Page != uxWizardPageNoSubscription &&
                e.Page != uxWizardPageInProgress &&
                e.Page != uxWizardPageFailed &&
                e.Page != uxWizardPageExists &&
                e.Page != uxWizardPageMissing &&
                e.Page != uxWizardPageNoAuth_BROnClientDB &&
                e.Page != uxWizardPageTimeout)
                ||
                e.Page == uxWizardPageOtherError
                )
            {
                e.NextButton.Visible = false;
                e.FinishButton.Visible = false;
            }
            else
            {
                e.NextButton.Visible = true;
                e.FinishButton.Visible = true;
            }
            // Cancel appears exactly when Next and Finish are both hidden, so every page offers
            // one way forward or out.
            e.CancelButton.Visible = !e.NextButton.Visible && !e.FinishButton.Visible;
            e.CancelButton.Location = new Point(ButonsCancelColumnLeft, e.NextButton.Button.Location.Y);
        }

        private void uxWizard_HelpClick(object sender, WizardButtonClickEventArgs e)
        {
            // Hands a fixed help address to UrlRunner.
            new UrlRunner(m_presented.Context).Run(@"https://www.erp-vendor.example/help/optima/pl/ogolne/16/1", "");
        }
        #endregion

        #region Metody ogólne
        /// <summary>
        /// Metoda sprawdza token oraz klienta w rejestrze dłużników.
        /// </summary>
        /// <param name="key">Token</param>
        /// <param name="start">OUT - czy można kontynuować sprawdzanie</param>
        /// <param name="haveKey">OUT - czy podany token jest poprawny</param>
        /// <param name="hasSubscription">OUT - czy podany token ma subskrypycję</param>
        /// <param name="needInVerification">OUT - czy klient wymaga weryfikacji</param>
        private void CheckAccountAndSmart(string key, out bool start, out bool haveKey, out bool hasSubscription, out bool needInVerification)
        {
            // The finally resets the flag even when the presenter throws; a flag left true would
            // make every later Next click skip key validation.
            swithingByProgramm = true;
            try
            {
                m_presented.CheckAccountAndSmart(key, out start, out haveKey, out hasSubscription, out needInVerification);
            }
            finally
            {
                swithingByProgramm = false;
            }
        }

        /// <summary>
        /// Pobiera szczegóły raportu weryfikacji kontrahenta. Ustala stronę wizarda, na którą należy przejść.
        /// </summary>
        /// <returns>Strona wizarda na którą należy przejść</returns>
        private BaseWizardPage GetWhereToStart()
        {
            // Maps the presenter's report status to a page. It may order a report and re-enter
            // itself through StartOrderReport, and it ends polling by clearing isBussy.
            BaseWizardPage pageToGo = null;
            string linkToReport;
            DateTime timestamp;
            // The link and timestamp are used only for the two found-report statuses.
            ApfinoCounterpartyVerificationReportDetailsStatus apfinoReportStatus = m_presented.GetReportDetails(m_showWaitWindow, out linkToReport, out timestamp);
            switch (apfinoReportStatus)
            {
                case ApfinoCounterpartyVerificationReportDetailsStatus.NoReport:
                    // NoReport while an order is pending means the report is not ready yet, so it
                    // is treated like Started and no second order is placed.
                    if (isBussy == false)
                    {
                        if (WizardMode == ApfinoCounterpartyVerificationMode.OnlyOpenReport)
                        {
                            pageToGo = uxWizardPageOtherError;
                        }
                        else
                        {
                            // Orders with duringStartCheck true, so StartOrderReport leaves
                            // clearing isBussy and showing the page to this method.
                            pageToGo = StartOrderReport(true);
                        }
                    }
                    else
                    {
                        pageToGo = uxWizardPageInProgress;
                    }
                    break;
                case ApfinoCounterpartyVerificationReportDetailsStatus.Started:
                    pageToGo = uxWizardPageInProgress;
                    break;
                case ApfinoCounterpartyVerificationReportDetailsStatus.NoDebtor:
                    // In OnlyOpenReport mode the link is kept in ReportUrl and null is returned;
                    // SelectedPageChanging closes the wizard on null.
                    ReportUrl = linkToReport;
                    ReportTimestamp = timestamp;
                    if (WizardMode == ApfinoCounterpartyVerificationMode.OnlyOpenReport)
                    {
                        pageToGo = null;
                    }
                    else
                    {
                        // The label text is the resource format filled with the short date and the
                        // link.
                        uxViewReportHyperlinkLabel_Missing.Text = string.Format(ApfinoResources.DataOstatniejWeryfikacjiPrzejdzDo, timestamp.ToShortDateString(), linkToReport);
                        pageToGo = uxWizardPageMissing;
                    }
                    break;
                case ApfinoCounterpartyVerificationReportDetailsStatus.DebtorExists:
                    ReportUrl = linkToReport;
                    ReportTimestamp = timestamp;
                    if (WizardMode == ApfinoCounterpartyVerificationMode.OnlyOpenReport)
                    {
                        pageToGo = null;
                    }
                    else
                    {
                        uxViewReportHyperlinkLabel_Exists.Text = string.Format(ApfinoResources.DataOstatniejWeryfikacjiPrzejdzDo, timestamp.ToShortDateString(), linkToReport);
                        pageToGo = uxWizardPageExists;
                    }
                    break;
                case ApfinoCounterpartyVerificationReportDetailsStatus.Failed:
                    pageToGo = uxWizardPageFailed;
                    break;
                case ApfinoCounterpartyVerificationReportDetailsStatus.NoService:
                    pageToGo = uxWizardPageNoService;
                    break;
                case ApfinoCounterpartyVerificationReportDetailsStatus.NoSubscription:
                    pageToGo = uxWizardPageNoSubscription;
                    break;
                case ApfinoCounterpartyVerificationReportDetailsStatus.NoAuth:
                    pageToGo = uxWizardPageNoAuth_BROnClientDB;
                    break;
                case ApfinoCounterpartyVerificationReportDetailsStatus.Timeout:
                    pageToGo = uxWizardPageTimeout;
                    break;
                case ApfinoCounterpartyVerificationReportDetailsStatus.OtherError:
                    pageToGo = uxWizardPageOtherError;
                    break;
                // Unlisted statuses leave pageToGo null.
                default:
                    break;
            }

            // Polling ends when the page is anything but InProgress or the third attempt was made.
            // For example, isBussy true, InProgress and retryCounter 2 stay busy and nothing is
            // shown; with retryCounter 3 the flag clears and InProgress is shown.
            if (isBussy == true && (pageToGo != uxWizardPageInProgress || retryCounter >= 3))
            {
                isBussy = false;
            }

            if (isBussy == false)
            {                
                // Before OnLoad, while Created is false, the page is only returned, and OnLoad
                // shows it later through StartPage.
                if (Created == true && pageToGo != null)
                {
                    // isBussy is always false at this point, so the page is made visible and
                    // selected in the wizard.
                    ShowWizardPage(pageToGo, isBussy == false);
                }
            }
            return pageToGo;
        }

        /// <summary>
        /// Zleca weryfikację kontrahenta i ustala stronę wizarda odpowiadającą wynikowi zlecenia.
        /// </summary>
        /// <param name="duringStartCheck">Czy zlecenie następuje w trakcie ustalania strony startowej</param>
        /// <returns>Strona wizarda na którą należy przejść</returns>
        private BaseWizardPage StartOrderReport(bool duringStartCheck)
        {
            // Returns null while an order is pending and never orders without a subscription.
            if (isBussy)
            {
                return null;
            }
            if (hasSubscription == false)
            {
                return uxWizardPageNoSubscription;
            }

            // Set before ordering so the nested GetWhereToStart reads NoReport as in progress.
            isBussy = true;
            BaseWizardPage pageToGo = null;
            ApfinoCounterpartyVerificationOrderReportStatus orderReportStatus = m_presented.OrderReport(m_showWaitWindow);

            // Ordered asks for the report details at once, and that nested call may already end
            // polling if the report is ready; unlisted statuses give null.
            switch (orderReportStatus)
            {
                case ApfinoCounterpartyVerificationOrderReportStatus.Ordered:          // zlecono - pobierz szczegóły raportu
                    pageToGo = GetWhereToStart();
                    break;
                case ApfinoCounterpartyVerificationOrderReportStatus.NoService:
                    pageToGo = uxWizardPageNoService;
                    break;
                case ApfinoCounterpartyVerificationOrderReportStatus.NoSubscription:
                    pageToGo = uxWizardPageNoSubscription;
                    break;
                case ApfinoCounterpartyVerificationOrderReportStatus.Limitexceeded:
                    pageToGo = uxWizardPageSubscriptionLimitExceeded;
                    break;
                case ApfinoCounterpartyVerificationOrderReportStatus.NoAuth:
                    pageToGo = uxWizardPageNoAuth_BROnClientDB;
                    break;
                case ApfinoCounterpartyVerificationOrderReportStatus.Timeout:
                    pageToGo = uxWizardPageTimeout;
                    break;
                case ApfinoCounterpartyVerificationOrderReportStatus.OtherError:
                    pageToGo = uxWizardPageOtherError;
                    break;
            }

            // After a link click, a failed order ends the busy state and shows its page here;
            // during the start check, GetWhereToStart does both because the page is not
            // InProgress.
            if (orderReportStatus != ApfinoCounterpartyVerificationOrderReportStatus.Ordered && duringStartCheck == false)
            {
                isBussy = false;
                if (Created == true && pageToGo != null)
                {
                    ShowWizardPage(pageToGo, isBussy == false);                    
                }
            }
            return pageToGo;
        }

        /// <summary>
        /// Zleca weryfikację kontrahenta, a w trakcie jej realizacji ponawia pobranie szczegółów raportu.
        /// </summary>
        private void OrderReport()
        {
            // retryCounter is not reset before this call, so the nested GetWhereToStart sees the
            // value left by the last polling loop; with 3 there, an InProgress answer ends polling
            // at once.
            StartOrderReport(false);
            // Still pending: polls up to three more times like
            // InitializeWizardBeforeOpeningWindow, and each page is shown as soon as isBussy
            // clears.
            if (isBussy)
            {
                for (int i = 1; i <= 3; i++)
                {
                    retryCounter = i;
                    GetWhereToStart();
                    if (isBussy == false)
                    {
                        break;
                    }
                    int sleep = i < 3 ? 5000 : 10000;
                    // Thread.Sleep holds the thread that handled the click for the whole pause.
                    Thread.Sleep(sleep);
                }
            }
        }

        private void OpenReportUrl(string reportUrl)
        {
            // The address comes from the clicked report label.
            new UrlRunner(m_presented.Context).Run(reportUrl, "");
        }
        #endregion

        #region Kod generowany przez projektanta
        /// <summary>
        /// Holds designer components such as the behavior and validation providers; Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private OpWizard uxWizard;
        /// <summary>
        /// One WizardPage per outcome; ShowWizardPage, CustomizeCommandButtons and the page-change
        /// handler compare pages by identity against these fields.
        /// </summary>
        private WizardPage uxWizardPageSetExchangeKey;
        private WizardPage uxWizardPageInvalidExchangeKey;
        private WizardPage uxWizardPageNoService;
        private WizardPage uxWizardPageNoSubscription;
        private WizardPage uxWizardPageTimeout;
        private WizardPage uxWizardPageMissing;
        private OpValidationProvider uxValidationProvider;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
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
        private OpLabel opLabel13;
        private OpLabel opLabel14;
        private OpLabel opLabel2;
        private OpImage opImage3;
        private OpLabel opLabel26;
        private OpLabel uxViewReportHyperlinkLabel_Missing;
        private OpImage opImage6;
        private OpLabel opLabel31;
        private WizardPage uxWizardPageOtherError;
        private OpLabel opLabel36;
        private OpImage opImage9;
        private OpLabel opLabel37;
        private OpLabel opLabel38;
        private OpLabel opLabel3;
        private OpImage opImage4;
        private OpLabel opLabel4;
        private OpLabel opLabel5;
        private WizardPage uxWizardPageSubscriptionLimitExceeded;
        private OpLabel opLabel6;
        private OpImage opImage5;
        private OpLabel opLabel10;
        private OpLabel opLabel15;
        private WizardPage uxWizardPageInProgress;
        private OpLabel opLabel16;
        private OpImage opImage7;
        private OpLabel opLabel17;
        private OpLabel opLabel18;
        private WizardPage uxWizardPageFailed;
        private OpLabel uxContactUsHyperlink;
        private OpImage opImage8;
        private OpLabel opLabel20;
        private OpLabel opLabel21;
        private WizardPage uxWizardPageExists;
        private OpLabel uxViewReportHyperlinkLabel_Exists;
        private OpImage opImage10;
        private OpLabel uxOrderReportHyperlinkLabel1;
        private OpLabel opLabel24;
        private OpLabel uxOrderReportHyperlinkLabel2;
        private OpLabel opLabel7;
        private OpLabel opLabel19;
        private WizardPage uxWizardPageNoAuth_BROnClientDB;
        private OpLabel opLabel22;
        private OpImage opImage11;
        private OpLabel opLabel23;
        private OpLabel opLabel25;

        /// <summary>
        /// Releases the designer container before the base form's own disposal.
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
        /// Builds the wizard and its twelve pages, masks both key boxes with '*' and marks them
        /// required in the validation provider. It also wires the page-change, help and hyperlink
        /// events to the handlers above; layout and texts come from the resource manager.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoCounterpartyVerificationWizardView));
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
            this.opLabel13 = new OpLabel();
            this.opLabel14 = new OpLabel();
            this.uxWizardPageNoSubscription = new WizardPage();
            this.opLabel3 = new OpLabel();
            this.opImage4 = new OpImage();
            this.opLabel4 = new OpLabel();
            this.opLabel5 = new OpLabel();
            this.uxWizardPageTimeout = new WizardPage();
            this.opLabel2 = new OpLabel();
            this.opImage3 = new OpImage();
            this.opLabel26 = new OpLabel();
            this.uxWizardPageMissing = new WizardPage();
            this.opLabel19 = new OpLabel();
            this.uxOrderReportHyperlinkLabel2 = new OpLabel();
            this.uxViewReportHyperlinkLabel_Missing = new OpLabel();
            this.opImage6 = new OpImage();
            this.opLabel31 = new OpLabel();
            this.uxWizardPageOtherError = new WizardPage();
            this.opLabel36 = new OpLabel();
            this.opImage9 = new OpImage();
            this.opLabel37 = new OpLabel();
            this.opLabel38 = new OpLabel();
            this.uxWizardPageSubscriptionLimitExceeded = new WizardPage();
            this.opLabel6 = new OpLabel();
            this.opImage5 = new OpImage();
            this.opLabel10 = new OpLabel();
            this.opLabel15 = new OpLabel();
            this.uxWizardPageInProgress = new WizardPage();
            this.opLabel16 = new OpLabel();
            this.opImage7 = new OpImage();
            this.opLabel17 = new OpLabel();
            this.opLabel18 = new OpLabel();
            this.uxWizardPageFailed = new WizardPage();
            this.uxContactUsHyperlink = new OpLabel();
            this.opImage8 = new OpImage();
            this.opLabel20 = new OpLabel();
            this.opLabel21 = new OpLabel();
            this.uxWizardPageExists = new WizardPage();
            this.opLabel7 = new OpLabel();
            this.uxViewReportHyperlinkLabel_Exists = new OpLabel();
            this.opImage10 = new OpImage();
            this.uxOrderReportHyperlinkLabel1 = new OpLabel();
            this.opLabel24 = new OpLabel();
            this.uxWizardPageNoAuth_BROnClientDB = new WizardPage();
            this.opLabel22 = new OpLabel();
            this.opImage11 = new OpImage();
            this.opLabel23 = new OpLabel();
            this.opLabel25 = new OpLabel();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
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
            this.uxWizardPageMissing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage6)).BeginInit();
            this.uxWizardPageOtherError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage9)).BeginInit();
            this.uxWizardPageSubscriptionLimitExceeded.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage5)).BeginInit();
            this.uxWizardPageInProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage7)).BeginInit();
            this.uxWizardPageFailed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage8)).BeginInit();
            this.uxWizardPageExists.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage10)).BeginInit();
            this.uxWizardPageNoAuth_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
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
            this.uxWizard.Controls.Add(this.uxWizardPageMissing);
            this.uxWizard.Controls.Add(this.uxWizardPageOtherError);
            this.uxWizard.Controls.Add(this.uxWizardPageSubscriptionLimitExceeded);
            this.uxWizard.Controls.Add(this.uxWizardPageInProgress);
            this.uxWizard.Controls.Add(this.uxWizardPageFailed);
            this.uxWizard.Controls.Add(this.uxWizardPageExists);
            this.uxWizard.Controls.Add(this.uxWizardPageNoAuth_BROnClientDB);
            this.uxWizard.HelpVisible = true;
            this.uxWizard.Name = "uxWizard";
            this.uxWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.uxWizardPageSetExchangeKey,
            this.uxWizardPageInvalidExchangeKey,
            this.uxWizardPageNoService,
            this.uxWizardPageNoSubscription,
            this.uxWizardPageSubscriptionLimitExceeded,
            this.uxWizardPageInProgress,
            this.uxWizardPageFailed,
            this.uxWizardPageNoAuth_BROnClientDB,
            this.uxWizardPageTimeout,
            this.uxWizardPageOtherError,
            this.uxWizardPageExists,
            this.uxWizardPageMissing});
            this.uxWizard.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.uxWizard_SelectedPageChanged);
            this.uxWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.uxWizard_SelectedPageChanging);
            this.uxWizard.HelpClick += new DevExpress.XtraWizard.WizardButtonClickEventHandler(this.uxWizard_HelpClick);
            this.uxWizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.uxWizard_CustomizeCommandButtons);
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
            this.uxKonaktHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxKonaktHyperlinkLabel_HyperlinkClick);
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
            this.uxArtykulHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxArtykulHyperlinkLabel_HyperlinkClick);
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
            // uxWizardPageMissing
            // 
            this.uxWizardPageMissing.Controls.Add(this.opLabel19);
            this.uxWizardPageMissing.Controls.Add(this.uxOrderReportHyperlinkLabel2);
            this.uxWizardPageMissing.Controls.Add(this.uxViewReportHyperlinkLabel_Missing);
            this.uxWizardPageMissing.Controls.Add(this.opImage6);
            this.uxWizardPageMissing.Controls.Add(this.opLabel31);
            resources.ApplyResources(this.uxWizardPageMissing, "uxWizardPageMissing");
            this.uxWizardPageMissing.Name = "uxWizardPageMissing";
            // 
            // opLabel19
            // 
            this.opLabel19.AllowHtmlString = true;
            this.opLabel19.Appearance.Options.UseTextOptions = true;
            this.opLabel19.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel19, "opLabel19");
            this.opLabel19.Name = "opLabel19";
            // 
            // uxOrderReportHyperlinkLabel2
            // 
            this.uxOrderReportHyperlinkLabel2.AllowHtmlString = true;
            this.uxOrderReportHyperlinkLabel2.Appearance.Options.UseTextOptions = true;
            this.uxOrderReportHyperlinkLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxOrderReportHyperlinkLabel2, "uxOrderReportHyperlinkLabel2");
            this.uxOrderReportHyperlinkLabel2.Name = "uxOrderReportHyperlinkLabel2";
            this.uxOrderReportHyperlinkLabel2.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxOrderReportHyperlinkLabel2_HyperlinkClick);
            // 
            // uxViewReportHyperlinkLabel_Missing
            // 
            this.uxViewReportHyperlinkLabel_Missing.AllowHtmlString = true;
            this.uxViewReportHyperlinkLabel_Missing.Appearance.Options.UseTextOptions = true;
            this.uxViewReportHyperlinkLabel_Missing.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxViewReportHyperlinkLabel_Missing, "uxViewReportHyperlinkLabel_Missing");
            this.uxViewReportHyperlinkLabel_Missing.Name = "uxViewReportHyperlinkLabel_Missing";
            this.uxViewReportHyperlinkLabel_Missing.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxViewReportHyperlinkLabel_Missing_HyperlinkClick);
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
            // uxWizardPageInProgress
            // 
            this.uxWizardPageInProgress.Controls.Add(this.opLabel16);
            this.uxWizardPageInProgress.Controls.Add(this.opImage7);
            this.uxWizardPageInProgress.Controls.Add(this.opLabel17);
            this.uxWizardPageInProgress.Controls.Add(this.opLabel18);
            resources.ApplyResources(this.uxWizardPageInProgress, "uxWizardPageInProgress");
            this.uxWizardPageInProgress.Name = "uxWizardPageInProgress";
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
            // uxWizardPageExists
            // 
            this.uxWizardPageExists.Controls.Add(this.opLabel7);
            this.uxWizardPageExists.Controls.Add(this.uxViewReportHyperlinkLabel_Exists);
            this.uxWizardPageExists.Controls.Add(this.opImage10);
            this.uxWizardPageExists.Controls.Add(this.uxOrderReportHyperlinkLabel1);
            this.uxWizardPageExists.Controls.Add(this.opLabel24);
            resources.ApplyResources(this.uxWizardPageExists, "uxWizardPageExists");
            this.uxWizardPageExists.Name = "uxWizardPageExists";
            // 
            // opLabel7
            // 
            this.opLabel7.AllowHtmlString = true;
            this.opLabel7.Appearance.Options.UseTextOptions = true;
            this.opLabel7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel7, "opLabel7");
            this.opLabel7.Name = "opLabel7";
            // 
            // uxViewReportHyperlinkLabel_Exists
            // 
            this.uxViewReportHyperlinkLabel_Exists.AllowHtmlString = true;
            this.uxViewReportHyperlinkLabel_Exists.Appearance.Options.UseTextOptions = true;
            this.uxViewReportHyperlinkLabel_Exists.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxViewReportHyperlinkLabel_Exists, "uxViewReportHyperlinkLabel_Exists");
            this.uxViewReportHyperlinkLabel_Exists.Name = "uxViewReportHyperlinkLabel_Exists";
            this.uxViewReportHyperlinkLabel_Exists.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxViewReportHyperlinkLabel_Exists_HyperlinkClick);
            // 
            // opImage10
            // 
            resources.ApplyResources(this.opImage10, "opImage10");
            this.opImage10.Name = "opImage10";
            this.opImage10.TabStop = false;
            // 
            // uxOrderReportHyperlinkLabel1
            // 
            this.uxOrderReportHyperlinkLabel1.AllowHtmlString = true;
            this.uxOrderReportHyperlinkLabel1.Appearance.Options.UseTextOptions = true;
            this.uxOrderReportHyperlinkLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxOrderReportHyperlinkLabel1, "uxOrderReportHyperlinkLabel1");
            this.uxOrderReportHyperlinkLabel1.Name = "uxOrderReportHyperlinkLabel1";
            this.uxOrderReportHyperlinkLabel1.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxOrderReportHyperlinkLabel1_HyperlinkClick);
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
            // uxWizardPageNoAuth_BROnClientDB
            // 
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel22);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opImage11);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel23);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel25);
            resources.ApplyResources(this.uxWizardPageNoAuth_BROnClientDB, "uxWizardPageNoAuth_BROnClientDB");
            this.uxWizardPageNoAuth_BROnClientDB.Name = "uxWizardPageNoAuth_BROnClientDB";
            // 
            // opLabel22
            // 
            this.opLabel22.AllowHtmlString = true;
            this.opLabel22.Appearance.Options.UseTextOptions = true;
            this.opLabel22.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel22, "opLabel22");
            this.opLabel22.Name = "opLabel22";
            // 
            // opImage11
            // 
            resources.ApplyResources(this.opImage11, "opImage11");
            this.opImage11.Name = "opImage11";
            this.opImage11.TabStop = false;
            // 
            // opLabel23
            // 
            this.opLabel23.AllowHtmlString = true;
            this.opLabel23.Appearance.Options.UseTextOptions = true;
            this.opLabel23.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel23, "opLabel23");
            this.opLabel23.Name = "opLabel23";
            this.opLabel23.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel25
            // 
            this.opLabel25.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel25.Appearance.Font")));
            this.opLabel25.Appearance.Options.UseFont = true;
            this.opLabel25.Appearance.Options.UseTextOptions = true;
            this.opLabel25.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel25, "opLabel25");
            this.opLabel25.Name = "opLabel25";
            // 
            // ApfinoCounterpartyVerificationWizardView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoCounterpartyVerificationWizardView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ApfinoCounterpartyVerificationWizardView";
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
            this.uxWizardPageMissing.ResumeLayout(false);
            this.uxWizardPageMissing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage6)).EndInit();
            this.uxWizardPageOtherError.ResumeLayout(false);
            this.uxWizardPageOtherError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage9)).EndInit();
            this.uxWizardPageSubscriptionLimitExceeded.ResumeLayout(false);
            this.uxWizardPageSubscriptionLimitExceeded.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage5)).EndInit();
            this.uxWizardPageInProgress.ResumeLayout(false);
            this.uxWizardPageInProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage7)).EndInit();
            this.uxWizardPageFailed.ResumeLayout(false);
            this.uxWizardPageFailed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage8)).EndInit();
            this.uxWizardPageExists.ResumeLayout(false);
            this.uxWizardPageExists.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage10)).EndInit();
            this.uxWizardPageNoAuth_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageNoAuth_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
