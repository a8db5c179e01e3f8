/*
 * Runs a DevExpress wizard in which a user creates an account with a remote registration service;
 * every service call goes through ApfinoCreateAccountWizardPresenter. On load, the form either
 * shows a single blocking page, when the wrapper reports an accounting office working on a client
 * database, or it fetches consents and registration types and fills the data page from them.
 * Moving forward from the data page validates the input, sends the registration data and asks for
 * an e-mail code. Moving forward from the code page submits that code and, when it is accepted,
 * sets the Success flag. Failures come back as out flags or exceptions:
 * TurnOffPagesAfterApiExceptionNew turns them into timeout or error page visibility, and the
 * page-changing handler redirects to that page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.Helpers;
using Optima.Common.Logic.Messages;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using log4net;
using DevExpress.XtraWizard;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using Optima.Common.Logic.Apfino;
using ApfinoService.Model;
using Optima.Common.View.WinForms.Components.Validation.Rule;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Drawing;

namespace Optima.Common.View.WinForms
{
    /// <summary>
	/// AIS Create Account Wizard Hosting.
	/// </summary>
    [ViewAttribute(ViewId.ApfinoAisCreateAccountWizardView)]
    [Procedure(ProcedureId.ApfinoAisCreateAccountWizard)]
    public class ApfinoAisCreateAccountWizardView : OpForm, IApfinoWizardView
    { 
        #region Members

        /// <summary>
        /// Becomes true only after the code page's service call accepts the registration code;
        /// callers read it through Success.
        /// </summary>
        private bool _success = false;
        /// <summary>
        /// Set by the start page link handler before closing; besides feeding UserHasExchangeKey,
        /// it stops FormClosing from asking for confirmation.
        /// </summary>
        private bool _hasExchangeKey = false;

        /// <summary>
        /// Presenter
        /// </summary>
        private ApfinoCreateAccountWizardPresenter _apfinoPresenter = null;

        // wrapper to interact with Apfino ERP modules
        private ApfinoOptimaWrapper apfinoOptimaWrapper = null;

        /// <summary>
        /// The same logger is handed to the presenter in the two-argument constructor, so view and
        /// presenter messages share one category.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(ApfinoAisCreateAccountWizardView));

        /// <summary>
        /// True while OnLoad runs, so that page switches made by the load code itself skip the
        /// validation and service calls in uxWizard_SelectedPageChanging.
        /// </summary>
        private bool needToChangePage;
        /// <summary>
        /// Application id from the first service response; every later call (send data, ask for
        /// code, accept code) passes it back unchanged. It stays null when loading failed.
        /// </summary>
        private string appConfigID = null;
        /// <summary>
        /// Consents in service order: indexes 0 to 3 map onto the four consent controls, and any
        /// further entries are neither shown nor sent.
        /// </summary>
        private Consent[] consents = null;
        /// <summary>
        /// The dropdown lists only the names of these entries; the chosen name is mapped back to
        /// its code in RegistrationDataFirstStep_APIcall.
        /// </summary>
        private DictionaryEntry[] registrationTypes = null;
        /// <summary>
        /// Recorded by the load step so that
        /// Apfino_FillEventParamsForControlsVisibleLabelHyperlinks leaves the error page visible
        /// after a failed load.
        /// </summary>
        private bool getRegistrationConsentsWithErrorToAW = false;
        private bool getRegistrationConsentsException = false;
        /// <summary>
        /// While this stays false, FormClosing may ask the user to confirm leaving an unfinished
        /// registration.
        /// </summary>
        private bool IsClosedProgramatically = false;

        #endregion

        #region Properties

        /// <summary>
        /// Informs that user has complete AIS Register
        /// </summary>
        public bool Success
        {
            get { return _success; }
        }

        /// <summary>
        /// Informs if account has exchange key stored in app.
        /// </summary>
        public bool UserHasExchangeKey
        {
            get { return _hasExchangeKey; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Only the two-argument constructor sets the wrapper and presenter that OnLoad and every
        /// handler dereference.
        /// </summary>
        public ApfinoAisCreateAccountWizardView()
        {
            InitializeComponent();
        }

        public ApfinoAisCreateAccountWizardView(ViewContext _context, ApfinoOptimaWrapper _apfinoOptimaWrapper)
            : base(_context)
        {
            InitializeComponent();

            apfinoOptimaWrapper = _apfinoOptimaWrapper;

            // The presenter receives this view, the shared wrapper and the logger; all service
            // traffic goes through it.
            _apfinoPresenter = new ApfinoCreateAccountWizardPresenter(this, apfinoOptimaWrapper, _log);
        }

        #endregion

        #region Events and methods

        protected override void OnLoad(EventArgs e)
        {
            // Raised before base.OnLoad so that any SelectedPage assignment during loading
            // bypasses the page-changing logic.
            needToChangePage = true;

            base.OnLoad(e);

            _log.Info("AIS Create Account Wizard");

            // An accounting office on the client database cannot register, so every regular page
            // is hidden and only the explanatory page remains.
            if (apfinoOptimaWrapper.IsAccountingOfficeOnClientDB)
            {
                //Accounting Office working on Customer DB
                uxWizardPageStart.Visible = uxWizardPageRegistrationData1.Visible = uxWizardPageTimeout.Visible = uxWizardPageRegistrationCode.Visible = uxWizardPageError.Visible = uxWizardPageSuccess.Visible = false;
                uxWizardPageNoAuth_BROnClientDB.Visible = true;
                
                _log.Info("Cannot create Apfino account - Accounting Office working on Customer DB");
            }
            else
            {
                // Must run before the next call, because that call reads the load failure flags
                // set here to decide whether to hide the error page.
                Apfino_FillControlsInitDataStart();
                Apfino_FillEventParamsForControlsVisibleLabelHyperlinks();
            }

            // Cleared so that navigation by the user from now on is validated and triggers the
            // service calls.
            needToChangePage = false;
        }

        private void Apfino_FillEventParamsForControlsVisibleLabelHyperlinks()
        {
            // The e-mail rule reports at warning level and the phone rule at critical level;
            // navigation itself is blocked by the explicit checks in
            // Api_IsEverythingOnPageFillCorrectly.
            OpEmailValidationRule emailValidationRule = new OpEmailValidationRule();
            emailValidationRule.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning;
            uxValidationProvider.SetValidationRule(uxUserEMailTextBox, emailValidationRule);

            OpApfinoPhponeValidationRule phoneValidationRule = new OpApfinoPhponeValidationRule();
            phoneValidationRule.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical; 
            uxValidationProvider.SetValidationRule(uxUserPhoneTextBox, phoneValidationRule);

            uxCompanyNameLabel.Text = apfinoOptimaWrapper.CompanyFullNameFirstLine;
            uxCompanyAddressLabel.Text = apfinoOptimaWrapper.CompanyOneStringAddress;
            // The tax id text comes from a resource format string filled with the company NIP that
            // the static wrapper helper reads from the presenter's context.
            uxCompanyTaxIdLabel.Text = string.Format(Optima.Common.View.WinForms.ViewResources.ApfinoResources.NipWithLabel, ApfinoOptimaWrapper.CompanyNip(_apfinoPresenter.Context));

            // Consent captions may contain links; each handler opens the clicked link through
            // UrlRunner. The four handlers have identical bodies, so the pairing of checkbox and
            // handler does not change behaviour.
            uxConsent1.Properties.HyperlinkClick += new HyperlinkClickEventHandler(uxConsent01_HyperlinkClick);
            uxConsent2.Properties.HyperlinkClick += new HyperlinkClickEventHandler(uxConsent02_HyperlinkClick);
            uxConsent3.Properties.HyperlinkClick += new HyperlinkClickEventHandler(uxConsent00_HyperlinkClick);
            uxConsent4.Properties.HyperlinkClick += new HyperlinkClickEventHandler(uxConsent03_HyperlinkClick);


            // error page is needed only when loading registration data has failed
            if (!getRegistrationConsentsWithErrorToAW && !getRegistrationConsentsException)
            {
                uxWizardPageError.Visible = false;
            }
        }

        /// <summary>
        /// Validation and backward navigation front-end logic.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void uxWizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // Programmatic page changes during OnLoad must not validate or call the service.
            if (needToChangePage)
            {
                return;
            }

            // Forward from the data page: validate, send the data, then ask for the e-mail code,
            // redirecting to the timeout or error page on failure.
            if (e.PrevPage == uxWizardPageRegistrationData1 && e.Direction == Direction.Forward)
            {
                if (Api_IsEverythingOnPageFillCorrectly())
                {
                    bool sendWithErrorToBR;
                    bool sendWithErrorToAW;
                    bool authWithException;
                    // The three out flags are mutually exclusive outcomes; all false means the
                    // data was accepted and the code page has been made visible.
                    RegistrationDataFirstStep_APIcall(out sendWithErrorToBR, out sendWithErrorToAW, out authWithException);
                    
                    // This outcome leaves page visibility to the caller, so the error page is
                    // shown and the success page hidden here before redirecting.
                    if (sendWithErrorToBR)
                    {
                        uxWizardPageError.Visible = true;
                        uxWizardPageSuccess.Visible = false;
                        e.Page = uxWizardPageError;
                    }
                    else if (sendWithErrorToAW)
                    {
                        e.Page = uxWizardPageTimeout;
                    }
                    else if (authWithException)
                    {
                        e.Page = uxWizardPageError;
                    }
                    else
                    {
                        // everything is fine, so ask AW for the e-mail code
                        uxWizardPageRegistrationCode.Visible = true;

                        // If the code request succeeds, e.Page is left untouched and the wizard
                        // continues to the page it had chosen.
                        bool getEMailCode = Apfino_HTTPJson_GetEMailCode(out sendWithErrorToAW, out authWithException);
                        if (!getEMailCode)
                        {
                            if (sendWithErrorToAW)
                            {
                                e.Page = uxWizardPageTimeout;
                            }
                            else if (authWithException)
                            {
                                e.Page = uxWizardPageError;
                            }
                        }
                    }
                }
                else
                {
                    // A failed check has already focused the offending control; cancelling keeps
                    // the user on the data page.
                    e.Cancel = true;
                }
            } else if (e.PrevPage == uxWizardPageRegistrationCode && e.Direction == Direction.Forward)
            {
                // Forward from the code page: submit the code and, on success, let the wizard
                // proceed.
                if (Api_IsEverythingOnPageFillCorrectly())
                {
                    bool getExchangekeyWithErrorToAW;
                    bool authWithException;
                    
                    // A false result with both flags clear means the code was wrong. The
                    // wrong-code label is already shown, so cancelling keeps the user on the code
                    // page to retry.
                    if (!RegistrationCodeSecondStep_APIcall(out getExchangekeyWithErrorToAW, out authWithException))
                    {
                        if (getExchangekeyWithErrorToAW)
                        {
                            e.Page = uxWizardPageTimeout;
                        }
                        else if (authWithException)
                        {
                            e.Page = uxWizardPageError;
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                } else
                {
                    e.Cancel = true;
                }
            }
        }

        void uxWizard_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            // Focus goes straight to the code box so the user can type the mailed code.
            if (e.Page == uxWizardPageRegistrationCode)
            {
                {
                    uxRegistrationCodeTextBox.Select();
                }
            }
            else if (e.Page == uxWizardPageSuccess && uxWizardPageSuccess.Visible == false)
            {
                // The success page is hidden by every failure path; arriving on it while hidden
                // means registration did not complete, so the user is sent to the error page.
                uxWizard.SelectedPage = uxWizardPageError;
            }
        }

        /// <summary>
        /// Validates required data before moving to next step.
        /// </summary>
        /// <returns></returns>
        private bool Api_IsEverythingOnPageFillCorrectly()
        {
            // Called from the page-changing handler, so the page checked is the one being left;
            // any other page passes unchecked.
            if (uxWizard.SelectedPage == uxWizardPageRegistrationData1)
            {
                // The first failing check focuses its control and returns false, so only one
                // problem is pointed out at a time.
                if (uxCompanyRegistrationTypeDropDown.SelectedItem == null)
                {
                    uxCompanyRegistrationTypeDropDown.Select();
                    return false;
                }

                // A consent is enforced only when both its checkbox and its red marker are
                // visible, which Apfino_FillCheckboxConsent arranges only for consents marked
                // Required.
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

                // Null or empty text and fewer than three characters are rejected: "Ab" fails,
                // "Abc" passes. The surname check below uses the same rule.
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

                // Only presence is checked here; the e-mail format is left to the validation rule
                // attached at load.
                if (string.IsNullOrEmpty(uxUserEMailTextBox.Text))
                {
                    uxUserEMailTextBox.Select();
                    return false;
                }
            } else if (uxWizard.SelectedPage == uxWizardPageRegistrationCode)
            {
                if (string.IsNullOrEmpty(uxRegistrationCodeTextBox.Text))
                {
                    uxRegistrationCodeTextBox.Select();
                    return false;
                }
            }

            // Also reached for pages with no checks, such as the start page.
            return true;
        }

        private void uxLinkLabelGoToMain_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Marking the key as present makes FormClosing skip its confirmation and lets the
            // caller read UserHasExchangeKey as true.
            _hasExchangeKey = true;
            Close();
        }

        /// <summary>
        /// Opens the Apfino home page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uxDisclaimerTextLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Wired to the start page label; it opens a fixed address rather than the clicked
            // link.
            new UrlRunner(this._apfinoPresenter.Context).Run("https://apfino.pl", string.Empty);
        }

        private void uxConsent01_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // The consent and comment link handlers below all pass the clicked link straight to
            // UrlRunner.
            new UrlRunner(this._apfinoPresenter.Context).Run(e.Link, string.Empty);
        }

        private void uxConsent02_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            new UrlRunner(this._apfinoPresenter.Context).Run(e.Link, string.Empty);
        }


        private void uxConsent00_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            new UrlRunner(this._apfinoPresenter.Context).Run(e.Link, string.Empty);
        }

        private void uxConsent03_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            new UrlRunner(this._apfinoPresenter.Context).Run(e.Link, string.Empty);
        }

        private void uxCommentLabel2_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            new UrlRunner(this._apfinoPresenter.Context).Run(e.Link, string.Empty);
        }

        private void uxStrona_Apfino_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Wired to a label on the client-database blocking page; it opens the same fixed
            // address as the start page link.
            new UrlRunner(this._apfinoPresenter.Context).Run("https://apfino.pl", string.Empty);
        }

        private void uxEMailCodeInvaildCodeLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Wired to the error page's contact label. A click on a link equal to the first fixed
            // address opens that address; any other link is replaced by the second fixed address.
            string url = e.Link == "https://apfino.pl/c/optima/kontakt/(?)" ? "https://apfino.pl/c/optima/kontakt/(?)" : "https://app.apfino.pl/ext/optima/onboarding/";
         
            new UrlRunner(this._apfinoPresenter.Context).Run(url, string.Empty);
        }

        private void uxRegistrationCodeSendNewMailLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // The old code and wrong-code label are cleared first, so a stale failure message does
            // not sit next to the newly requested code.
            RegistrationCode_Clear_Input();
            bool getEMailCodeWithErrorToAW;
            bool getEMailCodeWithException;
            // Same failure routing as the data page's forward step, but done by setting
            // SelectedPage directly because this is a link click, not a page change.
            bool getEMailCode = Apfino_HTTPJson_GetEMailCode(out getEMailCodeWithErrorToAW, out getEMailCodeWithException);
            if (!getEMailCode)
            {
                if (getEMailCodeWithErrorToAW)
                {
                    uxWizard.SelectedPage = uxWizardPageTimeout;
                }
                else if (getEMailCodeWithException)
                {
                    uxWizard.SelectedPage = uxWizardPageError;
                }
            }
        }

        private void RegistrationCode_Show_WrongCodeLabel()
        {
            // The wrong input is wiped and focus returned so the user can type the code again at
            // once.
            uxRegistrationCodeTextBox.Text = string.Empty;
            uxEMailCodeInvaildCodeLabel.Visible = true;
            uxRegistrationCodeTextBox.Select();

        }

        private void RegistrationCode_Clear_Input()
        {
            uxRegistrationCodeTextBox.Text = string.Empty;
            uxEMailCodeInvaildCodeLabel.Visible = false;
            uxRegistrationCodeTextBox.Select();
        }

        int uxWizardPageError_ErrorLabel_Width_Footer()
        {

            // One width shared by the help, next, finish and cancel buttons in CustomSize_Buttons.
            return FontFactory.CalcWidth(132);

        }

        /// <summary>
        /// Gets initial offset from corresponding to border, in which HelpButton should be placed.
        /// </summary>
        /// <returns>Offset from the corner of the form.</returns>
        int wizzard_OffsetFromCorner()
        {

            return FontFactory.CalcWidth(30);

        }

        /// <summary>
        /// Calculates X-axis length for NextButton (OK) on the right hand-side of Form.
        /// </summary>
        /// <returns>Coordinate for X-axis value of NextButton.</returns>
        int NextButton_Offset()
        {

            // Right-aligned X: form width minus the corner margin minus the button width. If
            // CalcWidth returned its argument unchanged and Width were 700, this gives 700 - 30 -
            // 132 = 538.
            return Width - FontFactory.CalcWidth(30) - uxWizardPageError_ErrorLabel_Width_Footer();

        }

        /// <summary>
        /// Calculates X-axis position for Finish/Cancel button.
        /// </summary>
        /// <returns>Coordinate for X-axis value of Finish/Cancel button.</returns>
        int Finish_CancelButton_Width()
        {

            // Uses the same formula as NextButton_Offset, so the finish and cancel buttons occupy
            // the next button's slot.
            return Width - FontFactory.CalcWidth(30) - uxWizardPageError_ErrorLabel_Width_Footer();

        }

        private void CustomSize_Buttons(object sender, CustomizeCommandButtonsEventArgs e)
        {

            // position

            e.HelpButton.Button.Width = uxWizardPageError_ErrorLabel_Width_Footer();

            // The help button sits at the left margin, on the same row as the next button.
            e.HelpButton.Location = new Point(wizzard_OffsetFromCorner(), e.NextButton.Button.Location.Y);
 

            // Backward navigation is never offered; errors and retries are handled by forward
            // redirects only.
            e.PrevButton.Visible = false;

            e.NextButton.Button.Width = uxWizardPageError_ErrorLabel_Width_Footer();

            e.NextButton.Location = new Point(NextButton_Offset(), e.NextButton.Button.Location.Y);


            e.FinishButton.Button.Width = uxWizardPageError_ErrorLabel_Width_Footer();

            e.FinishButton.Location = new Point(Finish_CancelButton_Width(), e.NextButton.Button.Location.Y);

            e.CancelButton.Button.Width = uxWizardPageError_ErrorLabel_Width_Footer();

            // Cancel shares the finish position; the visibility rules below show at most one of
            // them.
            e.CancelButton.Location = e.FinishButton.Location;


            // localization

            if (e.Page == uxWizardPageRegistrationCode)
            {
                // On the code page the next button carries a different resource caption, because
                // pressing it submits the code.
                e.NextButton.Text = Optima.Common.View.WinForms.ViewResources.ApfinoResources.Zatwierdz;
            } else
            {
                e.NextButton.Text = Optima.Common.View.WinForms.ViewResources.ApfinoResources.Dalej;
            }

            if (e.Page == uxWizardPageTimeout)
            {
                // The timeout page is a dead end: with next and finish hidden, only cancel
                // remains.
                e.NextButton.Visible = false;
                e.FinishButton.Visible = false;
            }
            else
            {
                e.FinishButton.Visible = e.Page == uxWizardPageSuccess;
            }
            // Cancel appears only when neither next nor finish is shown, which is the case on the
            // timeout page.
            e.CancelButton.Visible = !e.NextButton.Visible && !e.FinishButton.Visible;

        }

        void ApfinoAisCreateAccountWizardView_FormClosing(object sender, FormClosingEventArgs e)
        {

            // The prompt appears only for a user-initiated close on the start, data or code page,
            // and only when no exchange key was reported.
            if (!IsClosedProgramatically && !_hasExchangeKey && e.CloseReason == CloseReason.UserClosing && ((uxWizard.SelectedPage == uxWizardPageStart || uxWizard.SelectedPage == uxWizardPageRegistrationData1) || uxWizard.SelectedPage == uxWizardPageRegistrationCode))
            {
                // Answering No keeps the wizard open; any other answer lets the close proceed.
                if (_apfinoPresenter.Context.MessageShower.ShowMessage(OptimaMessageId.SubscriberEmptySessionWarning) == ViewResult.No)
                {
                    e.Cancel = true;
                }
            }

        }

        private void uxWizard_HelpClick(object sender, WizardButtonClickEventArgs e)
        {
            // Opens a fixed help address; the clicked button is not consulted.
            new UrlRunner(this._apfinoPresenter.Context).Run("https://help.example/optima/pl/ogolne/24/1", string.Empty);
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Diaply text in controls, hide/show controls in startpage.
        /// </summary>
        private void Apfino_FillControlsInitDataStart()
        {
            bool withErrorToAW = false; //has called APIs, but send unavailable info/wrong credential response from AW
            ApfinoService.Model.RegistrationConsentsResponse response;
            //||||||||||| 1. GET registration consent data from AW
            try
            {
                // The presenter reports a service-side failure through the ref flag instead of
                // throwing; exceptions fall to the catch below.
                response = _apfinoPresenter.GetRegistrationBasicData(ActionType.AISCreate, ref withErrorToAW);
                if (withErrorToAW)
                {
                    getRegistrationConsentsWithErrorToAW = true;
                    // Both failure paths hide the data and code pages, so the wizard cannot move
                    // into registration without loaded consents and types.
                    TurnOffPagesAfterApiExceptionNew(null, withErrorToAW);
                    uxWizardPageRegistrationCode.Visible = false;
                    uxWizardPageRegistrationData1.Visible = false;
                    uxWizard.SelectedPage = uxWizardPageTimeout;
                    return;
                }
                else
                {
                    // These three fields must be set before the fill methods run, because the fill
                    // methods read them.
                    appConfigID = response.ApplicationId;
                    consents = response.Consents;
                    registrationTypes = response.RegistrationTypes;
                    Apfino_FillCheckboxesConsents();
                    Apfino_FillDropDownTypeRegistration();
                }
            }
            catch (Exception ex)
            {
                
                // Selecting the error page here does not trigger validation because
                // needToChangePage is still true.
                getRegistrationConsentsException = true;
                TurnOffPagesAfterApiExceptionNew(ex, withErrorToAW);
                uxWizardPageRegistrationCode.Visible = false;
                uxWizardPageRegistrationData1.Visible = false;
                uxWizard.SelectedPage = uxWizardPageError;
                return;
            }

        }

        /// <summary>
        /// Shows the consents received from AW in the checkboxes.
        /// </summary>
        private void Apfino_FillCheckboxesConsents()
        {
            // Consents are placed by position, not by id. With two consents only the first two
            // checkboxes appear; the others stay as designed.
            for (int i = 0; i < consents.Length; i++)
            {
                Consent consent = consents[i];
                if (i == 0)
                {
                    Apfino_FillCheckboxConsent(uxConsent1, uxConsent1Req, consent);
                }
                else if (i == 1)
                {
                    Apfino_FillCheckboxConsent(uxConsent2, uxConsent2Req, consent);
                }
                else if (i == 2)
                {
                    Apfino_FillCheckboxConsent(uxConsent3, uxConsent3Req, consent);
                }
                else if (i == 3)
                {
                    // An "info" consent at index 3 appears as a plain label without a checkbox, so
                    // the fourth checkbox stays hidden and its required check in validation is
                    // skipped.
                    if (consent.Type == "info")
                    {
                        uxConsent4_Label.Visible = true;
                        uxConsent4_Label.Text = consent.Text;
                    }
                    else
                    {
                        Apfino_FillCheckboxConsent(uxConsent4, uxConsent4Req, consent);
                    }
                }
            }
        }

        private void Apfino_FillCheckboxConsent(OpCheckBox consentCheckBox, OpLabel requiredLabel, Consent consent)
        {
            consentCheckBox.Visible = true;
            consentCheckBox.Text = consent.Text;
            // The initial tick state comes from the service.
            consentCheckBox.Checked = consent.Selected;
            // The red marker is only ever made visible here, never hidden;
            // Api_IsEverythingOnPageFillCorrectly treats a visible marker as "must be checked".
            if (consent.Required)
            {
                requiredLabel.Visible = true;
            }
        }

        private void Apfino_FillDropDownTypeRegistration()
        {
            // Only names are bound. Two types sharing a name would both be listed, and the lookup
            // when sending would pick the last one.
            uxCompanyRegistrationTypeDropDown.DataSource = registrationTypes.Select(registrationType => registrationType.Name).ToList();
        }

        private bool Apfino_HTTPJson_GetEMailCode(out bool withErrorToAW, out bool withException)
        {
            withErrorToAW = withException = false;

            try
            {
                // The returned address is shown in the code page title. When it is empty, a
                // different resource format is used.
                string GetEMailCode_EmailOfUser = _apfinoPresenter.AskForRegistrationCode(appConfigID, ref withErrorToAW);
                if (!string.IsNullOrEmpty(GetEMailCode_EmailOfUser))
                {
                    
                    uxEMailCodeTitleLabel.Text = string.Format(Optima.Common.View.WinForms.ViewResources.ApfinoResources.eMailCodeTitleLabel, GetEMailCode_EmailOfUser);
                } else
                {
                    uxEMailCodeTitleLabel.Text = string.Format(Optima.Common.View.WinForms.ViewResources.ApfinoResources.eMailCodeTitleLabelEmptyCounter, GetEMailCode_EmailOfUser);
                }
                // The title label has already been updated before this flag is checked.
                if (withErrorToAW)
                {
                    TurnOffPagesAfterApiExceptionNew(null, withErrorToAW);
                    return false; //false - because cannot continue to next controls - error in AW
                }
                return true;
            }
            catch (Exception ex)
            {
                withException = true;
                TurnOffPagesAfterApiExceptionNew(ex, withErrorToAW);
                return false;
            }
        }

        private bool RegistrationDataFirstStep_APIcall(out bool sendWithErrorToBR, out bool withErrorToAW, out bool withException)
        {
            // All out flags start false, so any early return or exception reports only the flag it
            // sets.
            sendWithErrorToBR = withErrorToAW = withException = false;

            try
            {
                // Collects the ids to send. For example, with four consents, boxes 1 and 3 checked
                // and index 3 shown as an info label, the ids at indexes 0, 2 and 3 are sent; an
                // info label counts as agreed.
                List<string> client_consents = new List<string>();
                for (int i = 0; i < consents.Length; i++)
                {
                    Consent consent = consents[i];
                    if (i == 0 && uxConsent1.Checked)
                    {
                        client_consents.Add(consent.Id);
                    }
                    else if (i == 1 && uxConsent2.Checked)
                    {
                        client_consents.Add(consent.Id);
                    }
                    else if (i == 2 && uxConsent3.Checked)
                    {
                        client_consents.Add(consent.Id);
                    }
                    else if (i == 3 && ((uxConsent4.Visible && uxConsent4.Checked) || uxConsent4_Label.Visible))
                    {
                        client_consents.Add(consent.Id);
                    }
                }

                string registrationTypeCode = "";
                // Maps the selected dropdown name back to its code. With no match the code stays
                // an empty string, and with duplicate names the last match wins.
                foreach (DictionaryEntry registrationType in registrationTypes)
                {
                    if (registrationType.Name == uxCompanyRegistrationTypeDropDown.Text)
                    {
                        registrationTypeCode = registrationType.Code;
                    }
                }

                _apfinoPresenter.SendRegistrationData(appConfigID,
                                                        registrationTypeCode,
                                                            new UserData
                                                                            {
                                                                                Name = uxUserNameTextBox.Text,
                                                                                Surname = uxUserSurnameTextBox.Text,
                                                                                Email = uxUserEMailTextBox.Text,
                                                                                Phone = uxUserPhoneTextBox.Text
                                                                            },
                                                                client_consents.ToArray(),
                                                                ref sendWithErrorToBR,
                                                                ref withErrorToAW
                                                        );

                // Unlike the other failures, this one changes no page visibility here; the caller
                // shows the error page itself.
                if (sendWithErrorToBR)
                {
                    return false;
                }

                //withErrorToAW is if (so far) unpredictable situation occured in AW
                if (withErrorToAW)
                {
                    TurnOffPagesAfterApiExceptionNew(null, withErrorToAW);
                    return false;
                }

                // The code page becomes reachable only once the data has been accepted.
                uxWizardPageRegistrationCode.Visible = true;
                return true;
            }
            catch (Exception ex)
            {
                withException = true;
                TurnOffPagesAfterApiExceptionNew(ex, withErrorToAW);
                return false;
            }
        }

        private bool RegistrationCodeSecondStep_APIcall(out bool withErrorToAW, out bool withException)
        {
            withErrorToAW = withException = false;
            // Set by the presenter when the service rejects the code; it is kept apart from the
            // out flags, so the caller sees a wrong code as false with both flags clear.
            bool wrongRegistrationCode = false;

            try
            {
                _apfinoPresenter.AcceptRegistrationCodeAndGetExchangeKey(
                               appConfigID,
                               uxRegistrationCodeTextBox.Text,
                               ref wrongRegistrationCode,
                               ref withErrorToAW
                        );

                if (wrongRegistrationCode)
                {
                    RegistrationCode_Show_WrongCodeLabel();
                    return false;
                }
                
                if (withErrorToAW)
                {
                    TurnOffPagesAfterApiExceptionNew(null, withErrorToAW);
                    return false;
                }

                // The only place where the wizard records a completed registration.
                _success = true;
                return true;
            }
            catch (Exception ex)
            {
                withException = true;
                TurnOffPagesAfterApiExceptionNew(ex, withErrorToAW);
                return false;
            }
        }

        void TurnOffPagesAfterApiExceptionNew(Exception ex, bool withErrorToAW)
        {
            //signle place to handle different messages about connection issues from exception and api communication
            uxWizardPageSuccess.Visible = false;
            
            // An exception takes precedence over the service flag. It is passed to the wrapper's
            // shared handler and leads to the error page; a flag alone leads to the timeout page.
            // With neither, only the success page is hidden.
            if (ex != null)
            {
                ApfinoOptimaWrapper.HandleApfinoException(ex, _apfinoPresenter.Context, true);
                uxWizardPageError.Visible = true;
            }
            else if (withErrorToAW)
            {
                uxWizardPageTimeout.Visible = true;
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Holds designer-created components such as the behavior manager and the validation
        /// provider, so Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private OpWizard uxWizard;
        private WizardPage uxWizardPageRegistrationData1;
        private WizardPage uxWizardPageTimeout;
        private WizardPage uxWizardPageSuccess;
        private OpValidationProvider uxValidationProvider;
        private DevExpress.Utils.Behaviors.BehaviorManager uxBehaviorManager;
        private OpLabel uxConsent3Req;
        private OpCheckBox uxConsent4;
        private OpLabel uxConsent2Req;
        private OpCheckBox uxConsent2;
        private OpLabel uxConsent1Req;
        private OpCheckBox uxConsent1;
        private OpLabel uxUserDataHeaderLabel;
        private OpTextBox uxUserSurnameTextBox;
        private OpTextBox uxUserNameTextBox;
        private OpLabel uxUserNameRequiredLabel;
        private OpLabel uxCompanyAddressLabel;
        private OpLabel uxCompanyRegistrationTypeDropDownLabel;
        private OpLabel uxCompanyDataHeaderLabel;
        private OpLabel uxTimeoutApfinoDoesNotRespondLabel;
        private OpImage uxTimeoutImage;
        private OpLabel uxTimeoutNoConnectionLabel;
        private OpLabel uxSuccessEMailLabel;
        private OpImage uxSuccessImage;
        private OpLabel uxSuccessLabel;
        private OpTextBox uxUserPhoneTextBox;
        private OpTextBox uxUserEMailTextBox;
        private OpLabel uxUserEMailRequiredLabel;
        private OpLabel uxUserSurnameRequiredLabel;
        private OpLabel uxCompanyNameLabel;
        private OpLabel uxCompanyRegistrationTypeRequiredLabel;
        private OpCheckBox uxConsent3;
        private OpLabel uxConsentsHeaderLabel;
        private OpLabel uxConsent4Req;
        private WizardPage uxWizardPageError;
        private OpLabel uxErrorContactLabel;
        private OpImage uxErrorImage;
        private OpLabel uxErrorLabel;
        private WizardPage uxWizardPageRegistrationCode;
        private OpLabel uxEMailCodeTitleLabel;
        private OpTextBox uxRegistrationCodeTextBox;
        private OpLabel uxRegistrationCodeSendNewMailLabel;
        private OpLabel uxRegistrationCodeBottomLabel1;
        private OpLabel uxEMailCodeInvaildCodeLabel;
        private OpLabel uxConsent4_Label;
        private OpLabel uxCompanyTaxIdLabel;
        private OpDropDown uxCompanyRegistrationTypeDropDown;
        private OpPanel uxDataHeaderLinePanel;
        private OpPanel uxConsentsLinePanel;
        private OpPanel uxCompanyDataLinePanel;
        /// <summary>
        /// The first page in the wizard's page order; FormClosing treats it as unfinished
        /// registration.
        /// </summary>
        private WizardPage uxWizardPageStart;
        private OpLabel uxGoToConfigLabel;
        private OpLabel opLabel13;
        private OpLabel opLabel14;
        private OpLabel opLabel25;
        private OpLabel uxGoToDalnerixLabel;
        private OpLabel opLabel2;
        private OpLabel opLabel1;
        private OpLabel opLabel4;
        private OpLabel opLabel3;
        private OpLabel opLabel24;
        /// <summary>
        /// Shown only when the wrapper reports an accounting office working on the client database;
        /// OnLoad then hides every other page.
        /// </summary>
        private WizardPage uxWizardPageNoAuth_BROnClientDB;
        private OpLabel opLabel5;
        private OpImage opImage4;
        private OpLabel opLabel6;
        private OpLabel opLabel7;
        private OpLabel opLabel8;

        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: the owned components are released only on explicit
            // disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. Pages are ordered Start, RegistrationData1,
        /// NoAuth_BROnClientDB, Timeout, RegistrationCode, Error, Success. This method also wires
        /// the wizard events and the label links: the error contact label goes to
        /// uxEMailCodeInvaildCodeLabel_HyperlinkClick, the start page labels to the go-to-main and
        /// home page handlers, and the fourth consent label to uxCommentLabel2_HyperlinkClick. The
        /// form's minimum size is fixed at its designed size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoAisCreateAccountWizardView));
            this.uxWizard = new OpWizard();
            this.uxWizardPageRegistrationData1 = new WizardPage();
            this.uxConsentsLinePanel = new OpPanel();
            this.uxCompanyDataLinePanel = new OpPanel();
            this.uxDataHeaderLinePanel = new OpPanel();
            this.uxCompanyRegistrationTypeDropDown = new OpDropDown();
            this.uxCompanyTaxIdLabel = new OpLabel();
            this.uxConsent4_Label = new OpLabel();
            this.uxConsent4Req = new OpLabel();
            this.uxConsent3 = new OpCheckBox();
            this.uxConsentsHeaderLabel = new OpLabel();
            this.uxCompanyNameLabel = new OpLabel();
            this.uxCompanyRegistrationTypeRequiredLabel = new OpLabel();
            this.uxUserEMailRequiredLabel = new OpLabel();
            this.uxUserSurnameRequiredLabel = new OpLabel();
            this.uxUserPhoneTextBox = new OpTextBox();
            this.uxUserEMailTextBox = new OpTextBox();
            this.uxConsent3Req = new OpLabel();
            this.uxConsent4 = new OpCheckBox();
            this.uxConsent2Req = new OpLabel();
            this.uxConsent2 = new OpCheckBox();
            this.uxConsent1Req = new OpLabel();
            this.uxConsent1 = new OpCheckBox();
            this.uxUserDataHeaderLabel = new OpLabel();
            this.uxUserSurnameTextBox = new OpTextBox();
            this.uxUserNameTextBox = new OpTextBox();
            this.uxUserNameRequiredLabel = new OpLabel();
            this.uxCompanyAddressLabel = new OpLabel();
            this.uxCompanyRegistrationTypeDropDownLabel = new OpLabel();
            this.uxCompanyDataHeaderLabel = new OpLabel();
            this.uxWizardPageTimeout = new WizardPage();
            this.uxTimeoutApfinoDoesNotRespondLabel = new OpLabel();
            this.uxTimeoutImage = new OpImage();
            this.uxTimeoutNoConnectionLabel = new OpLabel();
            this.uxWizardPageSuccess = new WizardPage();
            this.uxSuccessEMailLabel = new OpLabel();
            this.uxSuccessImage = new OpImage();
            this.uxSuccessLabel = new OpLabel();
            this.uxWizardPageError = new WizardPage();
            this.uxErrorContactLabel = new OpLabel();
            this.uxErrorImage = new OpImage();
            this.uxErrorLabel = new OpLabel();
            this.uxWizardPageRegistrationCode = new WizardPage();
            this.uxEMailCodeInvaildCodeLabel = new OpLabel();
            this.uxRegistrationCodeBottomLabel1 = new OpLabel();
            this.uxRegistrationCodeSendNewMailLabel = new OpLabel();
            this.uxRegistrationCodeTextBox = new OpTextBox();
            this.uxEMailCodeTitleLabel = new OpLabel();
            this.uxWizardPageStart = new WizardPage();
            this.opLabel8 = new OpLabel();
            this.opLabel4 = new OpLabel();
            this.opLabel3 = new OpLabel();
            this.opLabel24 = new OpLabel();
            this.opLabel2 = new OpLabel();
            this.opLabel1 = new OpLabel();
            this.uxGoToConfigLabel = new OpLabel();
            this.opLabel13 = new OpLabel();
            this.opLabel14 = new OpLabel();
            this.opLabel25 = new OpLabel();
            this.uxGoToDalnerixLabel = new OpLabel();
            this.uxWizardPageNoAuth_BROnClientDB = new WizardPage();
            this.opLabel5 = new OpLabel();
            this.opImage4 = new OpImage();
            this.opLabel6 = new OpLabel();
            this.opLabel7 = new OpLabel();
            this.uxBehaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.uxValidationProvider = new OpValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).BeginInit();
            this.uxWizard.SuspendLayout();
            this.uxWizardPageRegistrationData1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsentsLinePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCompanyDataLinePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataHeaderLinePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCompanyRegistrationTypeDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserPhoneTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserEMailTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserSurnameTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserNameTextBox.Properties)).BeginInit();
            this.uxWizardPageTimeout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeoutImage)).BeginInit();
            this.uxWizardPageSuccess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSuccessImage)).BeginInit();
            this.uxWizardPageError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorImage)).BeginInit();
            this.uxWizardPageRegistrationCode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxRegistrationCodeTextBox.Properties)).BeginInit();
            this.uxWizardPageStart.SuspendLayout();
            this.uxWizardPageNoAuth_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBehaviorManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCompanyRegistrationTypeDropDown, resources.GetString("uxCompanyRegistrationTypeDropDown.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(26, 24, 26, 24);
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            this.uxRibbon.OptionsMenuMinWidth = 283;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DefaultBoolean.True;
            // 
            // uxWizard
            // 
            this.uxWizard.AllowHtmlText = true;
            this.uxWizard.Appearance.PageTitle.Font = ((System.Drawing.Font)(resources.GetObject("uxWizard.Appearance.PageTitle.Font")));
            this.uxWizard.Appearance.PageTitle.Options.UseFont = true;
            resources.ApplyResources(this.uxWizard, "uxWizard");
            this.uxWizard.Controls.Add(this.uxWizardPageRegistrationData1);
            this.uxWizard.Controls.Add(this.uxWizardPageTimeout);
            this.uxWizard.Controls.Add(this.uxWizardPageSuccess);
            this.uxWizard.Controls.Add(this.uxWizardPageError);
            this.uxWizard.Controls.Add(this.uxWizardPageRegistrationCode);
            this.uxWizard.Controls.Add(this.uxWizardPageStart);
            this.uxWizard.Controls.Add(this.uxWizardPageNoAuth_BROnClientDB);
            this.uxWizard.HelpVisible = true;
            this.uxWizard.Name = "uxWizard";
            this.uxWizard.Pages.AddRange(new BaseWizardPage[] {
            this.uxWizardPageStart,
            this.uxWizardPageRegistrationData1,
            this.uxWizardPageNoAuth_BROnClientDB,
            this.uxWizardPageTimeout,
            this.uxWizardPageRegistrationCode,
            this.uxWizardPageError,
            this.uxWizardPageSuccess});
            this.uxWizard.SelectedPageChanged += new WizardPageChangedEventHandler(this.uxWizard_SelectedPageChanged);
            this.uxWizard.SelectedPageChanging += new WizardPageChangingEventHandler(this.uxWizard_SelectedPageChanging);
            this.uxWizard.HelpClick += new WizardButtonClickEventHandler(this.uxWizard_HelpClick);
            this.uxWizard.CustomizeCommandButtons += new WizardCustomizeCommandButtonsEventHandler(this.CustomSize_Buttons);
            // 
            // uxWizardPageRegistrationData1
            // 
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsentsLinePanel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyDataLinePanel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxDataHeaderLinePanel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyRegistrationTypeDropDown);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyTaxIdLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent4_Label);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent4Req);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent3);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsentsHeaderLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyNameLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyRegistrationTypeRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserEMailRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserSurnameRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserPhoneTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserEMailTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent3Req);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent4);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent2Req);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent2);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent1Req);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent1);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserDataHeaderLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserSurnameTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserNameTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserNameRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyAddressLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyRegistrationTypeDropDownLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyDataHeaderLabel);
            resources.ApplyResources(this.uxWizardPageRegistrationData1, "uxWizardPageRegistrationData1");
            this.uxWizardPageRegistrationData1.Name = "uxWizardPageRegistrationData1";
            // 
            // uxConsentsLinePanel
            // 
            resources.ApplyResources(this.uxConsentsLinePanel, "uxConsentsLinePanel");
            this.uxConsentsLinePanel.Name = "uxConsentsLinePanel";
            // 
            // uxCompanyDataLinePanel
            // 
            resources.ApplyResources(this.uxCompanyDataLinePanel, "uxCompanyDataLinePanel");
            this.uxCompanyDataLinePanel.Name = "uxCompanyDataLinePanel";
            // 
            // uxDataHeaderLinePanel
            // 
            resources.ApplyResources(this.uxDataHeaderLinePanel, "uxDataHeaderLinePanel");
            this.uxDataHeaderLinePanel.Name = "uxDataHeaderLinePanel";
            // 
            // uxCompanyRegistrationTypeDropDown
            // 
            resources.ApplyResources(this.uxCompanyRegistrationTypeDropDown, "uxCompanyRegistrationTypeDropDown");
            this.uxCompanyRegistrationTypeDropDown.MenuManager = this.uxRibbon;
            this.uxCompanyRegistrationTypeDropDown.Name = "uxCompanyRegistrationTypeDropDown";
            this.uxCompanyRegistrationTypeDropDown.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(((ButtonPredefines)(resources.GetObject("uxCompanyRegistrationTypeDropDown.Properties.Buttons"))))});
            // 
            // uxCompanyTaxIdLabel
            // 
            resources.ApplyResources(this.uxCompanyTaxIdLabel, "uxCompanyTaxIdLabel");
            this.uxCompanyTaxIdLabel.Name = "uxCompanyTaxIdLabel";
            // 
            // uxConsent4_Label
            // 
            this.uxConsent4_Label.AllowHtmlString = true;
            this.uxConsent4_Label.Appearance.Options.UseTextOptions = true;
            this.uxConsent4_Label.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxConsent4_Label, "uxConsent4_Label");
            this.uxConsent4_Label.Name = "uxConsent4_Label";
            this.uxConsent4_Label.HyperlinkClick += new HyperlinkClickEventHandler(this.uxCommentLabel2_HyperlinkClick);
            // 
            // uxConsent4Req
            // 
            this.uxConsent4Req.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxConsent4Req.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxConsent4Req, "uxConsent4Req");
            this.uxConsent4Req.Name = "uxConsent4Req";
            // 
            // uxConsent3
            // 
            resources.ApplyResources(this.uxConsent3, "uxConsent3");
            this.uxConsent3.MenuManager = this.uxRibbon;
            this.uxConsent3.Name = "uxConsent3";
            this.uxConsent3.Properties.AllowHtmlDraw = DefaultBoolean.True;
            this.uxConsent3.Properties.Appearance.Options.UseTextOptions = true;
            this.uxConsent3.Properties.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.uxConsent3.Properties.Caption = resources.GetString("uxConsent3.Properties.Caption");
            // 
            // uxConsentsHeaderLabel
            // 
            this.uxConsentsHeaderLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxConsentsHeaderLabel.Appearance.Font")));
            this.uxConsentsHeaderLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxConsentsHeaderLabel, "uxConsentsHeaderLabel");
            this.uxConsentsHeaderLabel.Name = "uxConsentsHeaderLabel";
            // 
            // uxCompanyNameLabel
            // 
            this.uxCompanyNameLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxCompanyNameLabel.Appearance.Font")));
            this.uxCompanyNameLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxCompanyNameLabel, "uxCompanyNameLabel");
            this.uxCompanyNameLabel.Name = "uxCompanyNameLabel";
            // 
            // uxCompanyRegistrationTypeRequiredLabel
            // 
            this.uxCompanyRegistrationTypeRequiredLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxCompanyRegistrationTypeRequiredLabel.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxCompanyRegistrationTypeRequiredLabel, "uxCompanyRegistrationTypeRequiredLabel");
            this.uxCompanyRegistrationTypeRequiredLabel.Name = "uxCompanyRegistrationTypeRequiredLabel";
            // 
            // uxUserEMailRequiredLabel
            // 
            resources.ApplyResources(this.uxUserEMailRequiredLabel, "uxUserEMailRequiredLabel");
            this.uxUserEMailRequiredLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxUserEMailRequiredLabel.Appearance.Options.UseForeColor = true;
            this.uxUserEMailRequiredLabel.Name = "uxUserEMailRequiredLabel";
            // 
            // uxUserSurnameRequiredLabel
            // 
            resources.ApplyResources(this.uxUserSurnameRequiredLabel, "uxUserSurnameRequiredLabel");
            this.uxUserSurnameRequiredLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxUserSurnameRequiredLabel.Appearance.Options.UseForeColor = true;
            this.uxUserSurnameRequiredLabel.Name = "uxUserSurnameRequiredLabel";
            // 
            // uxUserPhoneTextBox
            // 
            resources.ApplyResources(this.uxUserPhoneTextBox, "uxUserPhoneTextBox");
            this.uxUserPhoneTextBox.MenuManager = this.uxRibbon;
            this.uxUserPhoneTextBox.Name = "uxUserPhoneTextBox";
            this.uxUserPhoneTextBox.Properties.NullValuePrompt = resources.GetString("uxUserPhoneTextBox.Properties.NullValuePrompt");
            // 
            // uxUserEMailTextBox
            // 
            resources.ApplyResources(this.uxUserEMailTextBox, "uxUserEMailTextBox");
            this.uxUserEMailTextBox.MenuManager = this.uxRibbon;
            this.uxUserEMailTextBox.Name = "uxUserEMailTextBox";
            this.uxUserEMailTextBox.Properties.NullValuePrompt = resources.GetString("uxUserEMailTextBox.Properties.NullValuePrompt");
            // 
            // uxConsent3Req
            // 
            this.uxConsent3Req.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxConsent3Req.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxConsent3Req, "uxConsent3Req");
            this.uxConsent3Req.Name = "uxConsent3Req";
            // 
            // uxConsent4
            // 
            resources.ApplyResources(this.uxConsent4, "uxConsent4");
            this.uxConsent4.MenuManager = this.uxRibbon;
            this.uxConsent4.Name = "uxConsent4";
            this.uxConsent4.Properties.AllowHtmlDraw = DefaultBoolean.True;
            this.uxConsent4.Properties.AutoWidth = true;
            this.uxConsent4.Properties.Caption = resources.GetString("uxConsent4.Properties.Caption");
            // 
            // uxConsent2Req
            // 
            this.uxConsent2Req.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxConsent2Req.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxConsent2Req, "uxConsent2Req");
            this.uxConsent2Req.Name = "uxConsent2Req";
            // 
            // uxConsent2
            // 
            resources.ApplyResources(this.uxConsent2, "uxConsent2");
            this.uxConsent2.MenuManager = this.uxRibbon;
            this.uxConsent2.Name = "uxConsent2";
            this.uxConsent2.Properties.AllowHtmlDraw = DefaultBoolean.True;
            this.uxConsent2.Properties.AutoWidth = true;
            this.uxConsent2.Properties.Caption = resources.GetString("uxConsent2.Properties.Caption");
            // 
            // uxConsent1Req
            // 
            this.uxConsent1Req.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxConsent1Req.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxConsent1Req, "uxConsent1Req");
            this.uxConsent1Req.Name = "uxConsent1Req";
            // 
            // uxConsent1
            // 
            resources.ApplyResources(this.uxConsent1, "uxConsent1");
            this.uxConsent1.MenuManager = this.uxRibbon;
            this.uxConsent1.Name = "uxConsent1";
            this.uxConsent1.Properties.AllowHtmlDraw = DefaultBoolean.True;
            this.uxConsent1.Properties.Appearance.Options.UseTextOptions = true;
            this.uxConsent1.Properties.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.uxConsent1.Properties.Caption = resources.GetString("uxConsent1.Properties.Caption");
            // 
            // uxUserDataHeaderLabel
            // 
            resources.ApplyResources(this.uxUserDataHeaderLabel, "uxUserDataHeaderLabel");
            this.uxUserDataHeaderLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxUserDataHeaderLabel.Appearance.Font")));
            this.uxUserDataHeaderLabel.Appearance.Options.UseFont = true;
            this.uxUserDataHeaderLabel.Name = "uxUserDataHeaderLabel";
            // 
            // uxUserSurnameTextBox
            // 
            resources.ApplyResources(this.uxUserSurnameTextBox, "uxUserSurnameTextBox");
            this.uxUserSurnameTextBox.MenuManager = this.uxRibbon;
            this.uxUserSurnameTextBox.Name = "uxUserSurnameTextBox";
            this.uxUserSurnameTextBox.Properties.NullValuePrompt = resources.GetString("uxUserSurnameTextBox.Properties.NullValuePrompt");
            // 
            // uxUserNameTextBox
            // 
            resources.ApplyResources(this.uxUserNameTextBox, "uxUserNameTextBox");
            this.uxUserNameTextBox.MenuManager = this.uxRibbon;
            this.uxUserNameTextBox.Name = "uxUserNameTextBox";
            this.uxUserNameTextBox.Properties.NullValuePrompt = resources.GetString("uxUserNameTextBox.Properties.NullValuePrompt");
            // 
            // uxUserNameRequiredLabel
            // 
            resources.ApplyResources(this.uxUserNameRequiredLabel, "uxUserNameRequiredLabel");
            this.uxUserNameRequiredLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxUserNameRequiredLabel.Appearance.Options.UseForeColor = true;
            this.uxUserNameRequiredLabel.Name = "uxUserNameRequiredLabel";
            // 
            // uxCompanyAddressLabel
            // 
            resources.ApplyResources(this.uxCompanyAddressLabel, "uxCompanyAddressLabel");
            this.uxCompanyAddressLabel.Name = "uxCompanyAddressLabel";
            // 
            // uxCompanyRegistrationTypeDropDownLabel
            // 
            resources.ApplyResources(this.uxCompanyRegistrationTypeDropDownLabel, "uxCompanyRegistrationTypeDropDownLabel");
            this.uxCompanyRegistrationTypeDropDownLabel.Name = "uxCompanyRegistrationTypeDropDownLabel";
            // 
            // uxCompanyDataHeaderLabel
            // 
            this.uxCompanyDataHeaderLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxCompanyDataHeaderLabel.Appearance.Font")));
            this.uxCompanyDataHeaderLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxCompanyDataHeaderLabel, "uxCompanyDataHeaderLabel");
            this.uxCompanyDataHeaderLabel.Name = "uxCompanyDataHeaderLabel";
            // 
            // uxWizardPageTimeout
            // 
            this.uxWizardPageTimeout.Controls.Add(this.uxTimeoutApfinoDoesNotRespondLabel);
            this.uxWizardPageTimeout.Controls.Add(this.uxTimeoutImage);
            this.uxWizardPageTimeout.Controls.Add(this.uxTimeoutNoConnectionLabel);
            resources.ApplyResources(this.uxWizardPageTimeout, "uxWizardPageTimeout");
            this.uxWizardPageTimeout.Name = "uxWizardPageTimeout";
            // 
            // uxTimeoutApfinoDoesNotRespondLabel
            // 
            this.uxTimeoutApfinoDoesNotRespondLabel.Appearance.Options.UseTextOptions = true;
            this.uxTimeoutApfinoDoesNotRespondLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxTimeoutApfinoDoesNotRespondLabel, "uxTimeoutApfinoDoesNotRespondLabel");
            this.uxTimeoutApfinoDoesNotRespondLabel.Name = "uxTimeoutApfinoDoesNotRespondLabel";
            // 
            // uxTimeoutImage
            // 
            resources.ApplyResources(this.uxTimeoutImage, "uxTimeoutImage");
            this.uxTimeoutImage.Name = "uxTimeoutImage";
            this.uxTimeoutImage.TabStop = false;
            // 
            // uxTimeoutNoConnectionLabel
            // 
            this.uxTimeoutNoConnectionLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxTimeoutNoConnectionLabel.Appearance.Font")));
            this.uxTimeoutNoConnectionLabel.Appearance.Options.UseFont = true;
            this.uxTimeoutNoConnectionLabel.Appearance.Options.UseTextOptions = true;
            this.uxTimeoutNoConnectionLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxTimeoutNoConnectionLabel, "uxTimeoutNoConnectionLabel");
            this.uxTimeoutNoConnectionLabel.Name = "uxTimeoutNoConnectionLabel";
            // 
            // uxWizardPageSuccess
            // 
            this.uxWizardPageSuccess.Controls.Add(this.uxSuccessEMailLabel);
            this.uxWizardPageSuccess.Controls.Add(this.uxSuccessImage);
            this.uxWizardPageSuccess.Controls.Add(this.uxSuccessLabel);
            resources.ApplyResources(this.uxWizardPageSuccess, "uxWizardPageSuccess");
            this.uxWizardPageSuccess.Name = "uxWizardPageSuccess";
            // 
            // uxSuccessEMailLabel
            // 
            this.uxSuccessEMailLabel.AllowHtmlString = true;
            this.uxSuccessEMailLabel.Appearance.Options.UseTextOptions = true;
            this.uxSuccessEMailLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxSuccessEMailLabel, "uxSuccessEMailLabel");
            this.uxSuccessEMailLabel.Name = "uxSuccessEMailLabel";
            // 
            // uxSuccessImage
            // 
            resources.ApplyResources(this.uxSuccessImage, "uxSuccessImage");
            this.uxSuccessImage.Name = "uxSuccessImage";
            this.uxSuccessImage.TabStop = false;
            // 
            // uxSuccessLabel
            // 
            this.uxSuccessLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxSuccessLabel.Appearance.Font")));
            this.uxSuccessLabel.Appearance.Options.UseFont = true;
            this.uxSuccessLabel.Appearance.Options.UseTextOptions = true;
            this.uxSuccessLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxSuccessLabel, "uxSuccessLabel");
            this.uxSuccessLabel.Name = "uxSuccessLabel";
            // 
            // uxWizardPageError
            // 
            this.uxWizardPageError.Controls.Add(this.uxErrorContactLabel);
            this.uxWizardPageError.Controls.Add(this.uxErrorImage);
            this.uxWizardPageError.Controls.Add(this.uxErrorLabel);
            resources.ApplyResources(this.uxWizardPageError, "uxWizardPageError");
            this.uxWizardPageError.Name = "uxWizardPageError";
            // 
            // uxErrorContactLabel
            // 
            this.uxErrorContactLabel.AllowHtmlString = true;
            this.uxErrorContactLabel.Appearance.Options.UseTextOptions = true;
            this.uxErrorContactLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxErrorContactLabel, "uxErrorContactLabel");
            this.uxErrorContactLabel.Name = "uxErrorContactLabel";
            this.uxErrorContactLabel.HyperlinkClick += new HyperlinkClickEventHandler(this.uxEMailCodeInvaildCodeLabel_HyperlinkClick);
            // 
            // uxErrorImage
            // 
            resources.ApplyResources(this.uxErrorImage, "uxErrorImage");
            this.uxErrorImage.Name = "uxErrorImage";
            this.uxErrorImage.TabStop = false;
            // 
            // uxErrorLabel
            // 
            this.uxErrorLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxErrorLabel.Appearance.Font")));
            this.uxErrorLabel.Appearance.Options.UseFont = true;
            this.uxErrorLabel.Appearance.Options.UseTextOptions = true;
            this.uxErrorLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxErrorLabel, "uxErrorLabel");
            this.uxErrorLabel.Name = "uxErrorLabel";
            // 
            // uxWizardPageRegistrationCode
            // 
            this.uxWizardPageRegistrationCode.Controls.Add(this.uxEMailCodeInvaildCodeLabel);
            this.uxWizardPageRegistrationCode.Controls.Add(this.uxRegistrationCodeBottomLabel1);
            this.uxWizardPageRegistrationCode.Controls.Add(this.uxRegistrationCodeSendNewMailLabel);
            this.uxWizardPageRegistrationCode.Controls.Add(this.uxRegistrationCodeTextBox);
            this.uxWizardPageRegistrationCode.Controls.Add(this.uxEMailCodeTitleLabel);
            resources.ApplyResources(this.uxWizardPageRegistrationCode, "uxWizardPageRegistrationCode");
            this.uxWizardPageRegistrationCode.Name = "uxWizardPageRegistrationCode";
            // 
            // uxEMailCodeInvaildCodeLabel
            // 
            this.uxEMailCodeInvaildCodeLabel.AllowHtmlString = true;
            this.uxEMailCodeInvaildCodeLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxEMailCodeInvaildCodeLabel.Appearance.Options.UseForeColor = true;
            this.uxEMailCodeInvaildCodeLabel.Appearance.Options.UseTextOptions = true;
            this.uxEMailCodeInvaildCodeLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxEMailCodeInvaildCodeLabel, "uxEMailCodeInvaildCodeLabel");
            this.uxEMailCodeInvaildCodeLabel.Name = "uxEMailCodeInvaildCodeLabel";
            // 
            // uxRegistrationCodeBottomLabel1
            // 
            this.uxRegistrationCodeBottomLabel1.AllowHtmlString = true;
            this.uxRegistrationCodeBottomLabel1.Appearance.Options.UseTextOptions = true;
            this.uxRegistrationCodeBottomLabel1.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxRegistrationCodeBottomLabel1, "uxRegistrationCodeBottomLabel1");
            this.uxRegistrationCodeBottomLabel1.Name = "uxRegistrationCodeBottomLabel1";
            // 
            // uxRegistrationCodeSendNewMailLabel
            // 
            this.uxRegistrationCodeSendNewMailLabel.AllowHtmlString = true;
            this.uxRegistrationCodeSendNewMailLabel.Appearance.Options.UseTextOptions = true;
            this.uxRegistrationCodeSendNewMailLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxRegistrationCodeSendNewMailLabel, "uxRegistrationCodeSendNewMailLabel");
            this.uxRegistrationCodeSendNewMailLabel.Name = "uxRegistrationCodeSendNewMailLabel";
            this.uxRegistrationCodeSendNewMailLabel.HyperlinkClick += new HyperlinkClickEventHandler(this.uxRegistrationCodeSendNewMailLabel_HyperlinkClick);
            // 
            // uxRegistrationCodeTextBox
            // 
            resources.ApplyResources(this.uxRegistrationCodeTextBox, "uxRegistrationCodeTextBox");
            this.uxRegistrationCodeTextBox.MenuManager = this.uxRibbon;
            this.uxRegistrationCodeTextBox.Name = "uxRegistrationCodeTextBox";
            this.uxValidationProvider.SetRequired(this.uxRegistrationCodeTextBox, true);
            // 
            // uxEMailCodeTitleLabel
            // 
            this.uxEMailCodeTitleLabel.AllowHtmlString = true;
            this.uxEMailCodeTitleLabel.Appearance.Options.UseTextOptions = true;
            this.uxEMailCodeTitleLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxEMailCodeTitleLabel, "uxEMailCodeTitleLabel");
            this.uxEMailCodeTitleLabel.Name = "uxEMailCodeTitleLabel";
            // 
            // uxWizardPageStart
            // 
            this.uxWizardPageStart.Controls.Add(this.opLabel8);
            this.uxWizardPageStart.Controls.Add(this.opLabel4);
            this.uxWizardPageStart.Controls.Add(this.opLabel3);
            this.uxWizardPageStart.Controls.Add(this.opLabel24);
            this.uxWizardPageStart.Controls.Add(this.opLabel2);
            this.uxWizardPageStart.Controls.Add(this.opLabel1);
            this.uxWizardPageStart.Controls.Add(this.uxGoToConfigLabel);
            this.uxWizardPageStart.Controls.Add(this.opLabel13);
            this.uxWizardPageStart.Controls.Add(this.opLabel14);
            this.uxWizardPageStart.Controls.Add(this.opLabel25);
            this.uxWizardPageStart.Controls.Add(this.uxGoToDalnerixLabel);
            resources.ApplyResources(this.uxWizardPageStart, "uxWizardPageStart");
            this.uxWizardPageStart.Name = "uxWizardPageStart";
            // 
            // opLabel8
            // 
            this.opLabel8.Appearance.Options.UseTextOptions = true;
            this.opLabel8.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel8, "opLabel8");
            this.opLabel8.Name = "opLabel8";
            // 
            // opLabel4
            // 
            this.opLabel4.Appearance.Options.UseTextOptions = true;
            this.opLabel4.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel4, "opLabel4");
            this.opLabel4.Name = "opLabel4";
            // 
            // opLabel3
            // 
            this.opLabel3.Appearance.Options.UseTextOptions = true;
            this.opLabel3.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // opLabel24
            // 
            this.opLabel24.Appearance.Options.UseTextOptions = true;
            this.opLabel24.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel24, "opLabel24");
            this.opLabel24.Name = "opLabel24";
            // 
            // opLabel2
            // 
            this.opLabel2.AllowHtmlString = true;
            this.opLabel2.Appearance.Options.UseTextOptions = true;
            this.opLabel2.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // opLabel1
            // 
            this.opLabel1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel1.Appearance.Font")));
            this.opLabel1.Appearance.Options.UseFont = true;
            this.opLabel1.Appearance.Options.UseTextOptions = true;
            this.opLabel1.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxGoToConfigLabel
            // 
            this.uxGoToConfigLabel.AllowHtmlString = true;
            this.uxGoToConfigLabel.Appearance.Options.UseTextOptions = true;
            this.uxGoToConfigLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToConfigLabel, "uxGoToConfigLabel");
            this.uxGoToConfigLabel.Name = "uxGoToConfigLabel";
            this.uxGoToConfigLabel.HyperlinkClick += new HyperlinkClickEventHandler(this.uxLinkLabelGoToMain_HyperlinkClick);
            // 
            // opLabel13
            // 
            this.opLabel13.Appearance.Options.UseTextOptions = true;
            this.opLabel13.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel13, "opLabel13");
            this.opLabel13.Name = "opLabel13";
            // 
            // opLabel14
            // 
            this.opLabel14.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel14.Appearance.Font")));
            this.opLabel14.Appearance.Options.UseFont = true;
            this.opLabel14.Appearance.Options.UseTextOptions = true;
            this.opLabel14.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel14, "opLabel14");
            this.opLabel14.Name = "opLabel14";
            // 
            // opLabel25
            // 
            this.opLabel25.AllowHtmlString = true;
            this.opLabel25.Appearance.Options.UseTextOptions = true;
            this.opLabel25.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel25, "opLabel25");
            this.opLabel25.Name = "opLabel25";
            // 
            // uxGoToDalnerixLabel
            // 
            this.uxGoToDalnerixLabel.AllowHtmlString = true;
            this.uxGoToDalnerixLabel.Appearance.Options.UseTextOptions = true;
            this.uxGoToDalnerixLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToDalnerixLabel, "uxGoToDalnerixLabel");
            this.uxGoToDalnerixLabel.Name = "uxGoToDalnerixLabel";
            this.uxGoToDalnerixLabel.HyperlinkClick += new HyperlinkClickEventHandler(this.uxDisclaimerTextLabel_HyperlinkClick);
            // 
            // uxWizardPageNoAuth_BROnClientDB
            // 
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel5);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opImage4);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel6);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel7);
            resources.ApplyResources(this.uxWizardPageNoAuth_BROnClientDB, "uxWizardPageNoAuth_BROnClientDB");
            this.uxWizardPageNoAuth_BROnClientDB.Name = "uxWizardPageNoAuth_BROnClientDB";
            // 
            // opLabel5
            // 
            this.opLabel5.AllowHtmlString = true;
            this.opLabel5.Appearance.Options.UseTextOptions = true;
            this.opLabel5.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel5, "opLabel5");
            this.opLabel5.Name = "opLabel5";
            // 
            // opImage4
            // 
            resources.ApplyResources(this.opImage4, "opImage4");
            this.opImage4.Name = "opImage4";
            this.opImage4.TabStop = false;
            // 
            // opLabel6
            // 
            this.opLabel6.AllowHtmlString = true;
            this.opLabel6.Appearance.Options.UseTextOptions = true;
            this.opLabel6.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel6, "opLabel6");
            this.opLabel6.Name = "opLabel6";
            this.opLabel6.HyperlinkClick += new HyperlinkClickEventHandler(this.uxStrona_Apfino_HyperlinkClick);
            // 
            // opLabel7
            // 
            this.opLabel7.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel7.Appearance.Font")));
            this.opLabel7.Appearance.Options.UseFont = true;
            this.opLabel7.Appearance.Options.UseTextOptions = true;
            this.opLabel7.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel7, "opLabel7");
            this.opLabel7.Name = "opLabel7";
            // 
            // ApfinoAisCreateAccountWizardView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoAisCreateAccountWizardView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ApfinoAisCreateAccountWizardView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ApfinoAisCreateAccountWizardView_FormClosing);
            this.Controls.SetChildIndex(this.uxWizard, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).EndInit();
            this.uxWizard.ResumeLayout(false);
            this.uxWizardPageRegistrationData1.ResumeLayout(false);
            this.uxWizardPageRegistrationData1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsentsLinePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCompanyDataLinePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataHeaderLinePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCompanyRegistrationTypeDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserPhoneTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserEMailTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserSurnameTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserNameTextBox.Properties)).EndInit();
            this.uxWizardPageTimeout.ResumeLayout(false);
            this.uxWizardPageTimeout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeoutImage)).EndInit();
            this.uxWizardPageSuccess.ResumeLayout(false);
            this.uxWizardPageSuccess.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSuccessImage)).EndInit();
            this.uxWizardPageError.ResumeLayout(false);
            this.uxWizardPageError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorImage)).EndInit();
            this.uxWizardPageRegistrationCode.ResumeLayout(false);
            this.uxWizardPageRegistrationCode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxRegistrationCodeTextBox.Properties)).EndInit();
            this.uxWizardPageStart.ResumeLayout(false);
            this.uxWizardPageStart.PerformLayout();
            this.uxWizardPageNoAuth_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageNoAuth_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBehaviorManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
