/*
 * Runs the multi-page wizard form that registers a new debt-collection account with a remote
 * service, leaving every remote call to the presenter. OnLoad either shows a single page saying
 * the account cannot be created, when the wrapper reports an accounting office working on the
 * client database, or fetches the consents and registration types and fills the first data page.
 * Each forward move in OnSelectedPageChanging validates the current page, then runs that step's
 * remote call: basic data, then phone and debt-collection consents, then the emailed code. On
 * failure it sends the user to the timeout or error page. _applicationId from the first fetch is
 * passed to every later call, and the caller reads the Success, Abort and UserHasExchangeKey flags
 * after the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ApfinoService.Model;
using Documents;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using log4net;
using Optima.Common.Helpers;
using Optima.Common.Logic.Apfino;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType;
using Optima.Common.View.WinForms.Components.Validation.Rule;

namespace Optima.Common.View.WinForms
{
    [View((ViewId)(int)ViewsIds.ApfinoDebtCollectionCreateAccountWizardView)]
    [Procedure((ProcedureId)(int)ApfinoCreateAccountProcedure.EditViewApfinoDebtCollectionCreateAccountWizardView)]
    public partial class ApfinoDebtcollectionCreateAccountWizardView : OpForm, IApfinoWizardView
    {
        /// <summary>
        /// One logger per class. It is passed to the presenter and also used for the load messages
        /// and the invoice-status failure.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ApfinoDebtcollectionCreateAccountWizardView));

        /// <summary>
        /// Read in OnLoad and again when sending, so the caller must set it before showing the
        /// form. When true, no document goes with the debt-collection data and no invoice status is
        /// updated after success.
        /// </summary>
        public bool WithoutInvoices;
        /// <summary>
        /// Used when WithoutInvoices is false and this is non-null; it takes precedence over
        /// DokumentyHaMagIDs. OnLoad reads its NumerPelny when the ID array is null, so one of the
        /// two must be set.
        /// </summary>
        public CDNHlmn.DokumentHaMag DokumentHaMag { get; set; }
        /// <summary>
        /// Used only when WithoutInvoices is false and DokumentHaMag is null, both for sending and
        /// for the status update after success.
        /// </summary>
        public int[] DokumentyHaMagIDs { get; set; }
        /// <summary>
        /// Becomes true only in step 4, once the code has been accepted, and before the invoice
        /// statuses are saved.
        /// </summary>
        public bool Success => _success;
        /// <summary>
        /// Set by Cancel before success, or when the user confirms the close prompt in FormClosing.
        /// </summary>
        public bool Abort => _abort;
        /// <summary>
        /// Set only by the link on the start page, which also closes the form without the close
        /// prompt.
        /// </summary>
        public bool UserHasExchangeKey => _userHasExchangeKey;

        private bool _success;
        private bool _abort;
        private bool _userHasExchangeKey;

        /// <summary>
        /// Null when the designer constructor is used. Every handler that opens a link or shows a
        /// message reads _presenter.Context.
        /// </summary>
        private ApfinoCreateAccountWizardPresenter _presenter;
        private ApfinoOptimaWrapper _apfinoOptimaWrapper;

        /// <summary>
        /// True for the whole of OnLoad, so that page switches made while loading never run the
        /// send steps in OnSelectedPageChanging.
        /// </summary>
        bool _working;
        /// <summary>
        /// Returned by the first fetch and passed to every later presenter call: send data,
        /// consents, code request and code acceptance.
        /// </summary>
        string _applicationId;

        /// <summary>
        /// Position matters: entries 0 to 3 map to checkboxes 1 to 4, and SendRegistrationBasicData
        /// walks the array in the same order to collect IDs.
        /// </summary>
        Consent[] _consentsData;
        /// <summary>
        /// The dropdown shows only the names, and the code is looked up again by name when sending.
        /// </summary>
        ApfinoService.Model.DictionaryEntry[] _companyRegistrationTypes;
        /// <summary>
        /// Set only when the first fetch reports the historical-data flag. Together with
        /// _apfinoErrorOccured it decides whether SetDataInControls hides the error page.
        /// </summary>
        bool _dataCheckedSuccessfully;
        bool _apfinoErrorOccured;
        /// <summary>
        /// Filled after step 1 succeeds. Only the first two entries are used, mapped to the
        /// page-two checkboxes.
        /// </summary>
        Consent[] _debtcollectionConsentsData;
        /// <summary>
        /// When true, FormClosing closes without asking for confirmation.
        /// </summary>
        bool _shouldSendHistoricalAccountingPeriodData;

        /// <summary>
        /// Konstruktor do designeru
        /// </summary>
        public ApfinoDebtcollectionCreateAccountWizardView()
        {
            // Builds the controls only and resets all state explicitly. With no presenter or
            // wrapper, this instance cannot reach the remote service.
            InitializeComponent();

            _presenter = null;
            _apfinoOptimaWrapper = null;
            _applicationId = null;
            _consentsData = null;
            _companyRegistrationTypes = null;
            _dataCheckedSuccessfully = false;
            _apfinoErrorOccured = false;
            _debtcollectionConsentsData = null;
            _shouldSendHistoricalAccountingPeriodData = false;
        }
        /// <summary>
        /// Runtime constructor. The presenter gets this view, the wrapper and the shared logger.
        /// </summary>
        public ApfinoDebtcollectionCreateAccountWizardView(ViewContext _context, ApfinoOptimaWrapper _apfinoOptimaWrapper) : base(_context)
        {
            InitializeComponent();

            this._apfinoOptimaWrapper = _apfinoOptimaWrapper;
            _presenter = new ApfinoCreateAccountWizardPresenter(this, this._apfinoOptimaWrapper, _logger);
        }
        protected override void OnLoad(EventArgs e)
        {
            // Raised before base.OnLoad so that events it triggers are ignored by the step logic
            // as well.
            _working = true;
            base.OnLoad(e);

            // Picks the log text from the same three cases the send step uses: no invoices, an ID
            // list (logged with its count), or one document.
            if (WithoutInvoices)
                _logger.Info($"Debtcollection Create Account Wizard without invoice(s).");
            else
            {
                if (DokumentyHaMagIDs != null)
                    _logger.Info($"Debtcollection Create Account Wizard for table of {DokumentyHaMagIDs?.Length} invoice(s).");
                else
                    _logger.Info($"Debtcollection Create Account Wizard for one invoice {DokumentHaMag.NumerPelny}.");
            }
            // In this case no data is fetched: every other page is hidden so the wizard can show
            // only the explanation page. The Cancel handler is not attached here, so Cancel does
            // not set Abort.
            if (_apfinoOptimaWrapper.IsAccountingOfficeOnClientDB)
            {
                uxWizardPageStart.Visible = uxWizardPageRegistrationData1.Visible = uxWizardPageRegistrationData2.Visible = uxWizardPageTimeout.Visible = uxWizardPageRegistrationCode.Visible =
                    uxWizardPageError.Visible = uxWizardPageSuccess.Visible = false;
                uxWizardPageNoAuth_BROnClientDB.Visible = true;
                _logger.Info("Cannot create Apfino account - Accounting Office working on Customer DB");
            }
            else
            {
                // The fetch has to come first. It fills the consents and the dropdown and sets the
                // flags that SetDataInControls reads to decide whether the error page stays
                // visible.
                GetDataFromAppfino();
                SetDataInControls();
                // Attached only when the registration flow is active.
                uxWizard.CancelClick += OnCancelClick;
            }

            _working = false;
        }
        void SetDataInControls()
        {
            // Podpowiedzi walidacji pól

            var emailValidation = new OpEmailValidationRule();
            // The email rule reports a warning, while both phone rules below use critical
            // severity. Non-empty checks are done separately in
            // OpSelectedPageChangingConditionsMet.
            emailValidation.ErrorType = ErrorType.Warning;
            uxValidation.SetValidationRule(uxUserEMailTextBox, emailValidation);

            var phoneValidation = new OpApfinoPhponeValidationRule();
            phoneValidation.ErrorType = ErrorType.Critical;
            uxValidation.SetValidationRule(uxUserPhoneTextBox, phoneValidation);

            var phone2Validation = new OpApfinoPhponeValidationRule();
            phone2Validation.ErrorType = ErrorType.Critical;
            uxValidation.SetValidationRule(uxUserPhone2Textbox, phone2Validation);

            // Krok 1
            uxCompanyNameLabel.Text = uxCompanyName2Label.Text = _apfinoOptimaWrapper.CompanyFullNameFirstLine;
            // The company details are copied to both data pages so that page two shows the same
            // summary.
            uxCompanyAddressLabel.Text = uxCompanyAddress2Label.Text = _apfinoOptimaWrapper.CompanyOneStringAddress;
            uxCompanyTaxIdLabel.Text = uxCompanyTaxId2Label.Text = string.Format(ApfinoResources.NipWithLabel, ApfinoOptimaWrapper.CompanyNip(_presenter.Context));

            // Consent captions are HTML-drawn, so links inside them are routed to UxLinkClick to
            // open in the browser runner.
            uxConsent1.Properties.HyperlinkClick += UxLinkClick;
            uxConsent2.Properties.HyperlinkClick += UxLinkClick;
            uxConsent3.Properties.HyperlinkClick += UxLinkClick;
            uxConsent4.Properties.HyperlinkClick += UxLinkClick;

            uxConsent1_2.Properties.HyperlinkClick += UxLinkClick;
            uxConsent2_2.Properties.HyperlinkClick += UxLinkClick;

            // Hides the error page in the normal flow so that Next skips it. It stays visible if
            // the fetch failed or reported the historical-data flag, and HandleResponse shows it
            // again on later failures.
            if (!_dataCheckedSuccessfully && !_apfinoErrorOccured)
                uxWizardPageError.Visible = false;
        }

        /// <summary>
        /// Only forward moves from the two data pages and the code page do work. A failed
        /// validation cancels the move, a remote failure redirects args.Page, and success leaves
        /// args.Page as the wizard's next visible page.
        /// </summary>
        private void OnSelectedPageChanging(object sender, WizardPageChangingEventArgs args)
        {
            if (_working) return;

            // Filled by the send helpers as out values, and reused for both calls on the step-1
            // path.
            bool timeout, error;
            if (args.PrevPage == uxWizardPageRegistrationData1 && args.Direction == Direction.Forward)
            {
                // Krok 1 -> Krok 2 - Wysyłanie danych z Kroku 1
                if (OpSelectedPageChangingConditionsMet())
                {
                    // Step 1 to step 2. A service-reported error does not pass through
                    // HandleResponse, so its visibility changes are made here. For timeout and
                    // other errors, HandleResponse has already made the target page visible.
                    SendRegistrationBasicData(out bool apfinoError, out timeout, out error);
                    if (apfinoError)
                    {
                        uxWizardPageError.Visible = true;
                        uxWizardPageSuccess.Visible = false;
                        args.Page = uxWizardPageError;
                    }
                    else if (timeout)
                    {
                        args.Page = uxWizardPageTimeout;
                    }
                    else if (error)
                    {
                        args.Page = uxWizardPageError;
                    }
                    else
                    {
                        // Runs only after the basic data was accepted. It also copies the step-1
                        // values to page two, and it can still redirect if fetching the consents
                        // fails.
                        SendRegistrationDebtcollectionConsents(out timeout, out error);
                        if (timeout)
                            args.Page = uxWizardPageTimeout;
                        else if (error)
                            args.Page = uxWizardPageError;
                    }
                }
                else
                    args.Cancel = true;
            }
            else if (args.PrevPage == uxWizardPageRegistrationData2 && args.Direction == Direction.Forward)
            {
                // Kroki 2 -> Kroki 3 - Wysyłanie danych z dwóch Kroków
                if (OpSelectedPageChangingConditionsMet())
                {
                    // The code page is made visible before the code is requested, so that on
                    // success the wizard's default next page is the code page.
                    if (Send_HaveHistoricalAccountingPeriodData_RegistrationData(out timeout, out error))
                    {
                        uxWizardPageRegistrationCode.Visible = true;
                        if (!AskForRegistrationCode(out timeout, out error))
                        {
                            if (timeout)
                                args.Page = uxWizardPageTimeout;
                            else if (error)
                                args.Page = uxWizardPageError;
                        }
                    }
                    else
                    {
                        if (timeout)
                            args.Page = uxWizardPageTimeout;
                        else if (error)
                            args.Page = uxWizardPageError;
                    }
                }
                else
                    args.Cancel = true;
            }
            else if (args.PrevPage == uxWizardPageRegistrationCode && args.Direction == Direction.Forward)
            {
                // Kroki 3 -> Kroki 4 - Wysyłanie kodu rejestracyjnego
                if (OpSelectedPageChangingConditionsMet())
                {
                    // On success args.Page is left alone and the wizard moves on to the next
                    // visible page. If neither flag is set, the code was rejected: the move is
                    // cancelled so the user stays on the code page, which ResetAddress has already
                    // prepared.
                    if (SendRegistrationCodeAndConnectDebtcollectionToPartner(out timeout, out error))
                    {
                        // OK
                    }
                    else
                    {
                        if (timeout)
                            args.Page = uxWizardPageTimeout;
                        else if (error)
                            args.Page = uxWizardPageError;
                        else
                            args.Cancel = true;
                    }
                }
                else
                    args.Cancel = true;
            }
        }
        private void OnSelectedPageChanged(object sender, WizardPageChangedEventArgs args)
        {
            // Focuses the code box as soon as the code page appears.
            if (args.Page == uxWizardPageRegistrationCode)
            {
                uxRegistrationCodeTextBox.Select();
            }
            else if (args.Page == uxWizardPageSuccess && !uxWizardPageSuccess.Visible)
            {
                // If navigation lands on the success page after HandleResponse has hidden it, the
                // wizard is sent to the error page instead.
                uxWizard.SelectedPage = uxWizardPageError;
            }
        }
        /// <summary>
        /// Runs during SelectedPageChanging, so SelectedPage is still the page being left. The
        /// first failing check focuses its control and returns false. A consent counts as required
        /// only when both its checkbox and its required label are visible; SetData shows the label
        /// only for required consents. Name and surname need at least 3 characters, so "Al" fails
        /// and "Ala" passes. Step-1 email and phone are not checked for content here beyond the
        /// email being non-empty.
        /// </summary>
        private bool OpSelectedPageChangingConditionsMet()
        {
            if (uxWizard.SelectedPage == uxWizardPageRegistrationData1)
            {
                if (uxCompanyRegistrationTypeDropDown.SelectedItem == null)
                {
                    uxCompanyRegistrationTypeDropDown.Select();
                    return false;
                }
                if (uxConsent1.Visible && uxConsent1Req.Visible && !uxConsent1.Checked)
                {
                    uxConsent1.Select();
                    return false;
                }
                if (uxConsent2.Visible && uxConsent2Req.Visible && !uxConsent2.Checked)
                {
                    uxConsent2.Select();
                    return false;
                }
                if (uxConsent3.Visible && uxConsent3Req.Visible && !uxConsent3.Checked)
                {
                    uxConsent3.Select();
                    return false;
                }
                if (uxConsent4.Visible && uxConsent4Req.Visible && !uxConsent4.Checked)
                {
                    uxConsent4.Select();
                    return false;
                }
                if (string.IsNullOrEmpty(uxUserNameTextBox.Text) || uxUserNameTextBox.Text.Length < 3)
                {
                    uxUserNameTextBox.Select();
                    return false;
                }
                if (string.IsNullOrEmpty(uxUserSurnameTextBox.Text) || uxUserSurnameTextBox.Text.Length < 3)
                {
                    uxUserSurnameTextBox.Select();
                    return false;
                }
                if (string.IsNullOrEmpty(uxUserEMailTextBox.Text))
                {
                    uxUserEMailTextBox.Select();
                    return false;
                }
            }
            else if (uxWizard.SelectedPage == uxWizardPageRegistrationData2)
            {
                // On page two the phone is required. It was prefilled from page one, which does
                // not require it.
                if (string.IsNullOrEmpty(uxUserPhone2Textbox.Text))
                {
                    uxUserPhone2Textbox.Select();
                    return false;
                }
                if (uxConsent1_2.Visible && uxConsent1Req_2.Visible && !uxConsent1_2.Checked)
                {
                    uxConsent1_2.Select();
                    return false;
                }
                if (uxConsent2_2.Visible && uxConsent2Req_2.Visible && !uxConsent2_2.Checked)
                {
                    uxConsent2_2.Select();
                    return false;
                }
            }
            else if (uxWizard.SelectedPage == uxWizardPageRegistrationCode)
            {
                // Only emptiness is checked here; the service decides whether the code is valid.
                if (string.IsNullOrEmpty(uxRegistrationCodeTextBox.Text))
                {
                    uxRegistrationCodeTextBox.Select();
                    return false;
                }
            }
            // Every other page passes without checks.
            return true;
        }

        #region WIZARD SUPPLEMENT - leave these parameters, do not change!

        /// <summary>
        /// This event handler is called when the Wizard's Help button is clicked.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">EventArgs that contains the event data.</param>
        private void uxWizard_HelpClick(object sender, WizardButtonClickEventArgs e)
        {
            // Opens a fixed help address through the context's URL runner.
            new UrlRunner(_presenter.Context).Run(@"https://help.erp.example/optima/pl/ogolne/9/1");
        }

        /// <summary>
        /// This event handler is called when the Wizard's navigation buttons are being displayed - uxWizard control 
        /// triggers the CustomizeCommandButtons event while determining which buttons to display.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">CustomizeCommandButtonsEventArgs that contains the event data.</param>
        private void uxWizard_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            // All buttons get the same width, scaled by FontFactory. Help sits at the left margin,
            // and every button uses the Next button's Y coordinate.
            e.HelpButton.Button.Width = WizardButtonWidth;
            e.HelpButton.Location = new Point(WizardButtonLeft, e.NextButton.Button.Location.Y);

            // Prev is always hidden, so the user can only move forward, which is the only
            // direction OnSelectedPageChanging handles.
            e.PrevButton.Visible = false;
            e.NextButton.Button.Width = WizardButtonWidth;
            e.NextButton.Location = new Point(WizardNextButtonLeft, e.NextButton.Button.Location.Y);

            e.FinishButton.Button.Width = WizardButtonWidth;
            e.FinishButton.Location = new Point(WizardFinishButtonLeft, e.NextButton.Button.Location.Y);
            e.CancelButton.Button.Width = WizardButtonWidth;
            // Cancel takes Finish's position. That works because the rule at the end of this
            // method never shows Cancel and Finish together.
            e.CancelButton.Location = e.FinishButton.Location;

            // Next reads as a confirm caption on the code page and as the continue caption
            // everywhere else.
            if (e.Page == uxWizardPageRegistrationCode)
                e.NextButton.Text = ApfinoResources.Zatwierdz;
            else
                e.NextButton.Text = ApfinoResources.Dalej;

            // The timeout page offers no forward action, which leaves only Cancel.
            if (e.Page == uxWizardPageTimeout)
            {
                e.NextButton.Visible = false;
                e.FinishButton.Visible = false;
            }
            else if (e.Page == uxWizardPageSuccess)
                e.FinishButton.Visible = true;
            else
                e.FinishButton.Visible = false;

            // Cancel is shown only when neither Next nor Finish is visible. On the timeout page
            // Cancel appears; on the success page Finish appears and Cancel is hidden.
            e.CancelButton.Visible = !e.NextButton.Visible && !e.FinishButton.Visible;
        }
        /// <summary>
        /// The widths are in font-scaled units. If CalcWidth returned its argument unchanged and
        /// the form were 600 wide, Next and Finish would both start at 600 − 30 − 132 = 438.
        /// </summary>
        int WizardButtonWidth => FontFactory.CalcWidth(132);
        int WizardButtonLeft => FontFactory.CalcWidth(30);
        int WizardNextButtonLeft => Width - FontFactory.CalcWidth(30) - WizardButtonWidth;
        int WizardFinishButtonLeft => Width - FontFactory.CalcWidth(30) - WizardButtonWidth;

        /// <summary>
        /// Opens whatever link was clicked inside a consent caption or the fourth consent's info
        /// label.
        /// </summary>
        void UxLinkClick(object sender, HyperlinkClickEventArgs e)
        {
            new UrlRunner(_presenter.Context).Run(e.Link);
        }

        /// <summary>
        /// Sets the flag before closing so that FormClosing skips the confirmation prompt. The
        /// caller reads UserHasExchangeKey afterwards.
        /// </summary>
        void UxALinkClick(object sender, HyperlinkClickEventArgs e)
        {
            _userHasExchangeKey = true;
            Close();
        }
        void UxTLinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Opens a fixed site address; the clicked link itself is ignored.
            new UrlRunner(_presenter.Context).Run(@"https://apfino.pl/windykacja/");
        }
        void UxApfinoLinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Opens a fixed site address; the clicked link itself is ignored.
            new UrlRunner(_presenter.Context).Run(@"https://apfino.pl");
        }
        void UxCLinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // If the clicked link equals one fixed address, that address is opened. Any other link
            // is replaced by a second fixed address.
            string url = e.Link == @"https://apfino.pl/c/optima/kontakt/(?)" ? @"https://apfino.pl/c/optima/kontakt/(?)"
                : @"https://app.apfino.pl/ext/optima/onboarding/";
            new UrlRunner(_presenter.Context).Run(url);
        }
        void UxELinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Clears the code box and hides the invalid-code label before asking for a new code.
            // On failure the page is switched directly, because no page-changing event is involved
            // here.
            KeepEMail();
            if (!AskForRegistrationCode(out bool timeout, out bool error))
            {
                if (timeout)
                    uxWizard.SelectedPage = uxWizardPageTimeout;
                else if (error)
                    uxWizard.SelectedPage = uxWizardPageError;
            }
        }
        private void ResetAddress()
        {
            // Used after the service rejects a code: clears the entry, shows the invalid-code
            // label and puts focus back for another try.
            uxRegistrationCodeTextBox.Text = string.Empty;
            uxEMailCodeInvaildCodeLabel.Visible = true;
            uxRegistrationCodeTextBox.Select();
        }
        private void KeepEMail()
        {
            // Same as ResetAddress but hides the invalid-code label, because a fresh code was just
            // requested.
            uxRegistrationCodeTextBox.Text = string.Empty;
            uxEMailCodeInvaildCodeLabel.Visible = false;
            uxRegistrationCodeTextBox.Select();
        }

        void OnCancelClick(object sender, System.ComponentModel.CancelEventArgs args)
        {
            // Cancel after a successful registration does not count as an abort.
            if (!_success)
                _abort = true;
        }
        private void ApfinoDebtcollectionCreateAccountWizardView_FormClosing(object sender, FormClosingEventArgs args)
        {
            // Asks for confirmation only when the user closes the form from the start, data or
            // code pages, and no exchange key or historical-data flag is set. Closing from the
            // timeout, error or success page never prompts.
            if (!_shouldSendHistoricalAccountingPeriodData && !_userHasExchangeKey && 
                args.CloseReason == CloseReason.UserClosing &&
                (uxWizard.SelectedPage == uxWizardPageStart || uxWizard.SelectedPage == uxWizardPageRegistrationData1 || uxWizard.SelectedPage == uxWizardPageRegistrationData2 || uxWizard.SelectedPage == uxWizardPageRegistrationCode))
            {
                // Answering No keeps the form open; any other answer closes it with Abort set.
                if (_presenter.Context.MessageShower.ShowMessage((OptimaMessageId)35189) == Optima.Common.Logic.Messages.ViewResult.No)
                    args.Cancel = true;
                else
                    _abort = true;
            }
        }
        #endregion WIZARD SUPPLEMENT - leave these parameters, do not change!
        #region Krok 1 (wstępny)
        private void GetDataFromAppfino()
        {
            // Filled by the presenter through ref. It is kept local, so the field of the same name
            // is not changed here.
            bool shouldSendHistoricalAccountingPeriodData = false;
            RegistrationConsentsResponse response;
            try
            {
                // Fetches the consents, registration types and application ID for the
                // debt-collection action.
                response = _presenter.GetRegistrationBasicData(ActionType.Debtcollection, ref shouldSendHistoricalAccountingPeriodData);

                // When the service sets this flag, no registration pages are shown. The flag is
                // passed to HandleResponse as its timeout argument, which makes the timeout page
                // visible, and the wizard jumps straight there.
                if (shouldSendHistoricalAccountingPeriodData)
                {
                    _dataCheckedSuccessfully = true;
                    HandleResponse(exception: null, shouldSendHistoricalAccountingPeriodData);
                    uxWizardPageRegistrationData1.Visible = uxWizardPageRegistrationData2.Visible = uxWizardPageRegistrationCode.Visible = false;
                    uxWizard.SelectedPage = uxWizardPageTimeout;
                    return;
                }

                // Kept for every later call of the flow.
                _applicationId = response.ApplicationId;
                _consentsData = response.Consents;
                _companyRegistrationTypes = response.RegistrationTypes;

                // Run only after the response has been stored, because both helpers read the
                // fields.
                SetConsents();
                SetCompanyRegistrationTypeDropDown();
            }
            catch (Exception error)
            {
                // Any failure, including in SetConsents or the dropdown fill, hides the data pages
                // and shows the error page. The error flag also keeps that page visible in
                // SetDataInControls.
                _apfinoErrorOccured = true;
                HandleResponse(error, shouldSendHistoricalAccountingPeriodData);
                uxWizardPageRegistrationData1.Visible = uxWizardPageRegistrationData2.Visible = uxWizardPageRegistrationCode.Visible = false;
                uxWizard.SelectedPage = uxWizardPageError;
            }
        }
        private void SetConsents()
        {
            // Entries 0 to 2 go to checkboxes 1 to 3. Entry 3 goes to checkbox 4 unless its Type
            // is "info", in which case it is shown only as a label with no checkbox. Entries after
            // the fourth are ignored, and an empty array leaves every consent control as the
            // designer left it.
            for (int i = 0; i < _consentsData.Length; i++)
            {
                var consent = _consentsData[i];

                if (i == 0)
                    SetData(uxConsent1, uxConsent1Req, consent);
                else if (i == 1)
                    SetData(uxConsent2, uxConsent2Req, consent);
                else if (i == 2)
                    SetData(uxConsent3, uxConsent3Req, consent);
                else if (i == 3)
                {
                    if (consent.Type == "info")
                    {
                        uxConsent4_Label.Visible = true;
                        uxConsent4_Label.Text = consent.Text;
                    }
                    else
                        SetData(uxConsent4, uxConsent4Req, consent);
                }
            }
        }

        private void SetData(OpCheckBox opCheckBox, OpLabel opLabel, Consent consent)
        {
            // Shows the checkbox with the service's text and preselection. The required label is
            // only ever shown here, never hidden.
            opCheckBox.Visible = true;
            opCheckBox.Text = consent.Text;
            opCheckBox.Checked = consent.Selected;
            if (consent.Required)
                opLabel.Visible = true;
        }

        private void SetCompanyRegistrationTypeDropDown()
        {
            // The data source is the list of name strings, so SelectedItem is a name and the code
            // has to be found again by name when sending.
            uxCompanyRegistrationTypeDropDown.DataSource = _companyRegistrationTypes.Select(o => o.Name).ToList();
        }

        #endregion Krok 1 (wstępny)
        #region Krok 2

        /// <summary>
        /// zwraca true, gdy udało się wykonać operację bez problemów
        /// </summary>
        bool SendRegistrationBasicData(out bool apfinoError, out bool timeout, out bool error)
        {
            // The array size counts visible, checked boxes, plus one when the fourth consent is an
            // info label, which is always treated as accepted. The IDs are then filled in index
            // order. Example: boxes 1 and 3 checked and entry 3 an info label gives counter 3 and
            // the IDs of entries 0, 2 and 3.
            apfinoError = timeout = error = false;
            try
            {
                int counter = 0;
                if (uxConsent1.Visible && uxConsent1.Checked) counter++;
                if (uxConsent2.Visible && uxConsent2.Checked) counter++;
                if (uxConsent3.Visible && uxConsent3.Checked) counter++;
                if (uxConsent4.Visible && uxConsent4.Checked) counter++;
                if (uxConsent4_Label.Visible) counter++;

                var acceptedConsentIds = new string[counter];
                for (int i = 0, j = 0; i < _consentsData.Length; i++)
                {
                    var consentData = _consentsData[i];
                    if (i == 0 && uxConsent1.Checked)
                        acceptedConsentIds[j++] = consentData.Id;
                    else if (i == 1 && uxConsent2.Checked)
                        acceptedConsentIds[j++] = consentData.Id;
                    else if (i == 2 && uxConsent3.Checked)
                        acceptedConsentIds[j++] = consentData.Id;
                    else if (i == 3 && (uxConsent4.Visible && uxConsent4.Checked || uxConsent4_Label.Visible))
                        acceptedConsentIds[j++] = consentData.Id;
                }

                // Looks up the code whose name equals the dropdown text. If several entries match,
                // the last one wins; if none matches, the code stays an empty string.
                var companyRegistrationTypeCode = "";
                foreach (var type in _companyRegistrationTypes)
                {
                    if (type.Name == uxCompanyRegistrationTypeDropDown.Text)
                        companyRegistrationTypeCode = type.Code;
                }
                // The presenter reports service errors and timeouts through the ref flags instead
                // of throwing.
                _presenter.SendRegistrationData(_applicationId, companyRegistrationTypeCode,
                    new UserData
                    {
                        Name = uxUserNameTextBox.Text,
                        Surname = uxUserSurnameTextBox.Text,
                        Email = uxUserEMailTextBox.Text,
                        Phone = uxUserPhoneTextBox.Text
                    }, acceptedConsentIds, ref apfinoError, ref timeout);
                // Returns without HandleResponse; OnSelectedPageChanging sets up the error page
                // itself for this case.
                if (apfinoError)
                    return false;
                if (timeout)
                {
                    HandleResponse(exception: null, timeout);
                    return false;
                }

                // Page two joins the sequence only after the basic data was accepted.
                uxWizardPageRegistrationData2.Visible = true;
                return true;
            }
            catch (Exception exc)
            {
                // Any exception becomes the error flag, and HandleResponse makes the error page
                // visible.
                error = true;
                HandleResponse(exc, timeout);
                return false;
            }
        }

        #endregion Krok 2
        #region Krok 3
        private void SetRegistrationDebtcollectionFormValues()
        {
            // SelectedItem is non-null here because step-1 validation has already required a
            // selection.
            uxCompanyRegistrationType2Label.Text = uxCompanyRegistrationTypeDropDown.SelectedItem.ToString();
            uxUserNameAndSurname2Label.Text = string.Join(" ", uxUserNameTextBox.Text, uxUserSurnameTextBox.Text);
            uxUserEMail2Label.Text = uxUserEMailTextBox.Text;
            // The phone goes into an editable box so the user can still change it on page two.
            uxUserPhone2Textbox.Text = uxUserPhoneTextBox.Text;
        }

        private void SendRegistrationDebtcollectionConsents(out bool timeout, out bool error)
        {
            // Copies the values before the remote call, so page two is filled even if fetching its
            // consents fails.
            SetRegistrationDebtcollectionFormValues();
            timeout = error = false;
            try
            {
                // The consents are kept for the send in step 2, which maps its checkboxes back to
                // these entries by index.
                _debtcollectionConsentsData = _presenter.GetRegistrationDebtcollectionConsents(_applicationId, ref timeout);
                if (timeout)
                {
                    HandleResponse(exception: null, timeout);
                    return;
                }

                BuildDebtcollectionConsents();
            }
            catch (Exception exc)
            {
                error = true;
                HandleResponse(exc, timeout);
            }
        }
        private void BuildDebtcollectionConsents()
        {
            // Only the first two entries get controls; any further entries are ignored.
            for (int i = 0; i < _debtcollectionConsentsData.Length; i++)
            {
                var consentData = _debtcollectionConsentsData[i];

                if (i == 0)
                    SetData(uxConsent1_2, uxConsent1Req_2, consentData);
                else if (i == 1)
                    SetData(uxConsent2_2, uxConsent2Req_2, consentData);
            }
        }
        private bool Send_HaveHistoricalAccountingPeriodData_RegistrationData(out bool timeout, out bool error)
        {
            timeout = error = false;
            try
            {
                // Same counting scheme as step 1 but without an info entry. Example: only the
                // second box checked gives a one-element array holding the ID of entry 1.
                int counter = 0;
                if (uxConsent1_2.Visible && uxConsent1_2.Checked) counter++;
                if (uxConsent2_2.Visible && uxConsent2_2.Checked) counter++;

                var acceptedConsentIds = new string[counter];
                for (int i = 0, j = 0; i < _debtcollectionConsentsData.Length; i++)
                {
                    var consent = _debtcollectionConsentsData[i];
                    if (i == 0 && uxConsent1_2.Checked)
                        acceptedConsentIds[j++] = consent.Id;
                    else if (i == 1 && uxConsent2_2.Checked)
                        acceptedConsentIds[j++] = consent.Id;
                }

                // Picks the presenter overload for the three invoice cases: none, a single
                // document, or a list of IDs.
                if (WithoutInvoices)
                    _presenter.SendRegistrationDebtcollectionData(_applicationId, uxUserPhone2Textbox.Text, acceptedConsentIds, ref timeout);
                else
                {
                    if (DokumentHaMag != null)
                        _presenter.SendRegistrationDebtcollectionData(_applicationId, uxUserPhone2Textbox.Text, acceptedConsentIds, DokumentHaMag, ref timeout);
                    else
                        _presenter.SendRegistrationDebtcollectionData(_applicationId, uxUserPhone2Textbox.Text, acceptedConsentIds, DokumentyHaMagIDs, ref timeout);
                }

                if (timeout)
                {
                    HandleResponse(exception: null, timeout);
                    return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                error = true;
                HandleResponse(exc, timeout);
                return false;
            }
        }
        private bool AskForRegistrationCode(out bool timeout, out bool error)
        {
            timeout = error = false;
            try
            {
                // The title label is filled before the timeout check, so it changes even when the
                // request timed out.
                string emailCounterString = _presenter.AskForRegistrationCode(_applicationId, ref timeout);
                // A non-empty counter is placed into the main title format; an empty one uses the
                // alternative format.
                if (!string.IsNullOrEmpty(emailCounterString))
                    uxEMailCodeTitleLabel.Text = string.Format(ApfinoResources.eMailCodeTitleLabel, emailCounterString);
                else
                    uxEMailCodeTitleLabel.Text = string.Format(ApfinoResources.eMailCodeTitleLabelEmptyCounter, emailCounterString);

                if (timeout)
                {
                    HandleResponse(exception: null, timeout);
                    return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                error = true;
                HandleResponse(exc, timeout);
                return false;
            }
        }

        #endregion Krok 3
        #region Krok 4
        /// <summary>
        /// zwraca true, gdy udało się wykonać operację bez problemów
        /// </summary>
        private bool SendRegistrationCodeAndConnectDebtcollectionToPartner(out bool timeout, out bool error)
        {
            timeout = error = false;
            // Set by the presenter when the service rejects the code. This case sets neither
            // timeout nor error, which tells the caller to keep the user on the code page.
            bool invalidRequest = false;
            try
            {
                var exchangekey = _presenter.AcceptRegistrationCodeAndGetExchangeKey(_applicationId, uxRegistrationCodeTextBox.Text, ref invalidRequest, ref timeout);
                if (invalidRequest)
                {
                    ResetAddress();
                    return false;
                }
                if (timeout)
                {
                    HandleResponse(exception: null, timeout);
                    return false;
                }

                // Success is recorded before the invoice statuses are saved, so a failure there
                // cannot undo the registration.
                _success = true;

                try
                {
                    // Marks the sent invoices as transferred, using the same choice between a
                    // single document and an ID list as the send step.
                    if (!WithoutInvoices)
                    {
                        if (DokumentHaMag != null)
                            _presenter.SaveInvoicesTrNStatusTransferred(DokumentHaMag);
                        else
                            _presenter.SaveInvoicesTrNStatusTransferred(DokumentyHaMagIDs);
                    }
                }
                catch (Exception e)
                {
                    // Logged only. The wizard still reports success because the account already
                    // exists.
                    _logger.Error($"Nie udało się zaktualizować statusu faktur po pomyślnym przekazaniu ich do Apfino przy okazji kreowania konta.", e);
                }
                return true;
            }
            catch (Exception exc)
            {
                error = true;
                HandleResponse(exc, timeout);
                return false;
            }
        }

        #endregion Krok 4
        /// <summary>
        /// Always hides the success page first, so OnSelectedPageChanged redirects any later
        /// arrival there. An exception goes to the wrapper's handler and shows the error page. A
        /// timeout without an exception shows the timeout page. With neither, only the success page
        /// changes.
        /// </summary>
        void HandleResponse(Exception exception, bool timeout)
        {
            uxWizardPageSuccess.Visible = false;
            if (exception != null)
            {
                ApfinoOptimaWrapper.HandleApfinoException(exception, _presenter.Context, true);
                uxWizardPageError.Visible = true;
                return;
            }
            else if (timeout)
                uxWizardPageTimeout.Visible = true;
        }
    }
}
