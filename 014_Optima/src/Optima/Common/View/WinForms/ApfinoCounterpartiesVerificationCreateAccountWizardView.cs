/*
 * Runs a multi-page DevExpress wizard that registers a company with a remote
 * counterparty-verification service and ends with an exchange key. On load it does one of two
 * things: it shows only the page for an accounting office working on the client database, or it
 * fetches the application id, consents and registration types through the presenter and fills the
 * form. Moving forward from the data page validates the input, sends the registration and requests
 * an e-mail code. Moving forward from the code page submits that code. Each call reports through
 * out flags, which the page-changing handler turns into a jump to the timeout or error page, while
 * the helpers toggle page visibility to decide which pages stay reachable.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic.Apfino;
using Optima.Common.Resources;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.Logic.Messages;
using Optima.Common.Helpers;
using Optima.Common.View;
using log4net;
using ApfinoService.Model;
using System.Linq;
using System.Collections.Generic;
using Optima.Common.View.WinForms.Components.Validation.Rule;
using Optima.Common.View.WinForms.Components.Validation;

namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// The two attributes bind the form to its procedure and view identifiers.
    /// </summary>
    [Procedure(ProcedureId.ApfinoCounterpartiesVerificationCreateAccountWizardView)]
    [View(ViewId.ApfinoCounterpartiesVerificationCreateAccountWizardView)]
    public class ApfinoCounterpartiesVerificationCreateAccountWizardView : OpForm, IApfinoWizardView
    {
        /// <summary>
        /// One static logger is shared by every instance and is also handed to the presenter, so
        /// both write to the same log4net category.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(ApfinoCounterpartiesVerificationCreateAccountWizardView));

        /// <summary>
        /// Becomes true only when AcceptCodeAndGetExchangeKey completes without an invalid-code or
        /// error flag.
        /// </summary>
        private bool success;
        /// <summary>
        /// Becomes true only through the configuration link on the start page. Once set, it also
        /// suppresses the close confirmation in the FormClosing handler.
        /// </summary>
        private bool userHasExchangeKey;
        private ApfinoCreateAccountWizardPresenter apfinoCreateAccountWizardPresenter;
        private ApfinoOptimaWrapper _apfinoOptimaWrapper;
        /// <summary>
        /// True only while OnLoad runs. GetRegistrationData can switch the selected page during
        /// load, and this flag makes the page-changing handler ignore those programmatic switches.
        /// </summary>
        private bool onLoad;
        /// <summary>
        /// Filled from the registration response at load and passed back with every later service
        /// call (registration, code request, code acceptance).
        /// </summary>
        private string applicationId;
        /// <summary>
        /// Consents in server order. Index i maps to the i-th checkbox, so the order here must
        /// match the order used when the checked ids are collected.
        /// </summary>
        private Consent[] apfinoConsents;
        /// <summary>
        /// Registration types. Their Name values fill the drop-down, and their Code is looked up by
        /// name when registering.
        /// </summary>
        private DictionaryEntry[] apfinoDictionaryEntries;
        /// <summary>
        /// Set when the presenter reports a flagged failure while fetching registration data, and
        /// set when a thrown exception ends that fetch. Either flag keeps the error page visible
        /// after RegistrationDataMask runs.
        /// </summary>
        private bool registrationDataError;
        private bool timeoutError;
        private bool exitQuestionAsked;

        public bool Success { get { return success; } }
        public bool UserHasExchangeKey { get { return userHasExchangeKey; } }

        /// <summary>
        /// All button geometry goes through FontFactory.CalcWidth so sizes follow the font scaling.
        /// If CalcWidth returned its argument unchanged and the form were 700 wide, the right-hand
        /// buttons would sit at 700 - 30 - 132 = 538.
        /// </summary>
        private int ConnectionButtonWidth => FontFactory.CalcWidth(132);
        private int ConnectionButtonLeftPositionOffset => FontFactory.CalcWidth(30);
        private int ConnectionButtonXDefaultPosition => Width - FontFactory.CalcWidth(30) - ConnectionButtonWidth;
        private int ConnectionButtonXPosition => Width - FontFactory.CalcWidth(30) - ConnectionButtonWidth;

        /// <summary>
        /// Both constructors reset every field to its default before InitializeComponent runs. Only
        /// the second one sets the wrapper and presenter, and those two are used by OnLoad and the
        /// handlers.
        /// </summary>
        public ApfinoCounterpartiesVerificationCreateAccountWizardView() : base()
        {
            success = false;
            userHasExchangeKey = false;
            apfinoCreateAccountWizardPresenter = null;
            _apfinoOptimaWrapper = null;
            applicationId = null;
            apfinoConsents = null;
            apfinoDictionaryEntries = null;
            registrationDataError = false;
            timeoutError = false;
            exitQuestionAsked = false;
            InitializeComponent();
        }

        public ApfinoCounterpartiesVerificationCreateAccountWizardView(ViewContext _context, ApfinoOptimaWrapper _apfinoOptimaWrapper) : base(_context)
        {
            success = false;
            userHasExchangeKey = false;
            apfinoCreateAccountWizardPresenter = null;
            this._apfinoOptimaWrapper = null;
            applicationId = null;
            apfinoConsents = null;
            apfinoDictionaryEntries = null;
            registrationDataError = false;
            timeoutError = false;
            exitQuestionAsked = false;
            InitializeComponent();

            this._apfinoOptimaWrapper = _apfinoOptimaWrapper;
            // The presenter is built after InitializeComponent, so the controls already exist when
            // it receives this view.
            apfinoCreateAccountWizardPresenter = new ApfinoCreateAccountWizardPresenter(this, this._apfinoOptimaWrapper, log);
        }

        /// <summary>
        /// The onLoad flag surrounds the whole branch. This covers any SelectedPage change made by
        /// GetRegistrationData, which base.OnLoad and the wizard could otherwise treat as user
        /// navigation.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            onLoad = true;
            base.OnLoad(e);
            log.Info("Counterparties Create Account Wizard");
            // In this branch no registration data is fetched and no validation rules are attached.
            // Every page except the no-authorization one is hidden, so that page is the only one
            // the wizard can show.
            if (this._apfinoOptimaWrapper.IsAccountingOfficeOnClientDB)
            {
                // Jeśli biuro rachunkowe pracuje na bazie klienta, pomijamy przegląd informacji o rejestracji oraz informację o zakończeniu, pomijamy również błąd
                uxWizardPageStart.Visible = uxWizardPageRegistrationData1.Visible = uxWizardPageTimeout.Visible 
                    = uxWizardPageRegistrationCode.Visible = uxWizardPageSuccess.Visible = uxWizardPageError.Visible = false;
                uxWizardPageNoAuth_BROnClientDB.Visible = true;
                log.Info("Cannot create Apfino account - Accounting Office working on Customer DB");
            }
            else
            {
                // The order matters: GetRegistrationData must fill the consent and error state
                // before RegistrationDataMask decides whether the error page stays visible.
                GetRegistrationData();
                RegistrationDataMask();
            }
            onLoad = false;
        }

        /// <summary>
        /// Attaches validation rules and fills the read-only company labels from the wrapper. A bad
        /// e-mail only raises a warning, while the phone rule is critical. Neither rule blocks
        /// navigation by itself, because the page-changing handler checks only UserDataValidation.
        /// </summary>
        private void RegistrationDataMask()
        {
            OpEmailValidationRule emailValidationRule = new OpEmailValidationRule();
            emailValidationRule.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning;
            uxValidationProvider.SetValidationRule(uxUserEMailTextBox, emailValidationRule);

            OpApfinoPhponeValidationRule phoneValidationRule = new OpApfinoPhponeValidationRule();
            phoneValidationRule.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
            uxValidationProvider.SetValidationRule(uxUserPhoneTextBox, phoneValidationRule);

            uxCompanyNameLabel.Text = _apfinoOptimaWrapper.CompanyFullNameFirstLine;
            uxCompanyAddressLabel.Text = _apfinoOptimaWrapper.CompanyOneStringAddress;
            // The tax id comes from a static wrapper helper that reads the presenter's context,
            // not from the wrapper instance used for name and address.
            uxCompanyTaxIdLabel.Text = string.Format(ApfinoResources.NipWithLabel, ApfinoOptimaWrapper.CompanyNip(apfinoCreateAccountWizardPresenter.Context));
            // All four consent checkboxes share one handler, which opens whatever link the clicked
            // HTML caption carries.
            uxConsent1.Properties.HyperlinkClick += uxConsentLink_HyperlinkClick;
            uxConsent2.Properties.HyperlinkClick += uxConsentLink_HyperlinkClick;
            uxConsent3.Properties.HyperlinkClick += uxConsentLink_HyperlinkClick;
            uxConsent4.Properties.HyperlinkClick += uxConsentLink_HyperlinkClick;


            // The error page stays reachable only if loading failed. On a clean load it is hidden
            // until RegistrationDataExceptionHandler or the page-changing handler shows it again.
            if (!registrationDataError && !timeoutError)
                uxWizardPageError.Visible = false;
        }

        /// <summary>
        /// Handles only forward moves from the data page and from the code page. Any other move
        /// keeps the wizard's default target. The handler redirects by assigning e.Page and keeps
        /// the user on the current page by setting e.Cancel.
        /// </summary>
        private void uxWizard_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            if (onLoad)
                return;

            if (e.PrevPage == uxWizardPageRegistrationData1 && e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                //DataValidation
                if (UserDataValidation())
                {
                    //Register company
                    bool validData;
                    bool error;
                    bool internetProblem;
                    RegisterCompany(out validData, out error, out internetProblem);
                    // When RegisterCompany raises validData, the handler hides the success page
                    // and sends the user to the error page, whatever the error flags say.
                    if (validData)
                    {
                        uxWizardPageError.Visible = true;
                        uxWizardPageSuccess.Visible = false;
                        e.Page = uxWizardPageError;
                    }
                    else if (error)
                    {
                        e.Page = uxWizardPageTimeout;
                    }
                    else if (internetProblem)
                    {
                        e.Page = uxWizardPageError;
                    }
                    else
                    {
                        // Registration succeeded, so the code page is made reachable and a code is
                        // requested at once. If the request succeeds, e.Page is left alone and the
                        // wizard continues to its default next page.
                        uxWizardPageRegistrationCode.Visible = true;
                        bool resultRegCodeSend = AskForRegCode(out error, out internetProblem);
                        if(!resultRegCodeSend)
                        {
                            if (error)
                                e.Page = uxWizardPageTimeout;
                            else if (internetProblem)
                                e.Page = uxWizardPageError;
                        }
                    }
                }
                else
                    e.Cancel = true;
            }
            else if (e.PrevPage == uxWizardPageRegistrationCode && e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                if (UserDataValidation())
                {
                    bool error;
                    bool internetProblem;                    
                    // An invalid code sets neither error nor internetProblem, so the handler falls
                    // through to e.Cancel. The user stays on the code page, and
                    // ReturnToEmailCodeQuestion has already cleared the box and shown the warning.
                    bool result = AcceptCodeAndGetExchangeKey(out error, out internetProblem);
                    if (!result)
                    {
                        if (error)
                            e.Page = uxWizardPageTimeout;
                        else if (internetProblem)
                            e.Page = uxWizardPageError;
                        else
                            e.Cancel = true;
                    }
                }
                else
                    e.Cancel = true;                
            }
        }

        /// <summary>
        /// After a move, the code box gets focus. Landing on a hidden success page means no key was
        /// obtained, so the wizard is moved on to the error page.
        /// </summary>
        private void uxWizard_SelectedPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
        {
            if (e.Page == uxWizardPageRegistrationCode)
            {
                uxRegistrationCodeTextBox.Select();
            }
            else if (e.Page == uxWizardPageSuccess && !uxWizardPageSuccess.Visible)
                uxWizard.SelectedPage = uxWizardPageError;
        }

        /// <summary>
        /// Checks the fields of the currently selected page in a fixed order, focuses the first one
        /// that fails and returns false. Pages other than the data and code pages always pass.
        /// </summary>
        private bool UserDataValidation()
        {
            if (uxWizard.SelectedPage == uxWizardPageRegistrationData1)
            {
                if (uxCompanyRegistrationTypeDropDown.SelectedItem == null)
                {
                    uxCompanyRegistrationTypeDropDown.Select();
                    return false;
                }
                else if (uxConsent1.Visible && uxConsent1Req.Visible && !uxConsent1.Checked)
                {
                    uxConsent1.Select();
                    return false;
                }
                else if (uxConsent2.Visible && uxConsent2Req.Visible && !uxConsent2.Checked)
                {
                    uxConsent2.Select();
                    return false;
                }
                else if (uxConsent3.Visible && uxConsent3Req.Visible && !uxConsent3.Checked)
                {
                    uxConsent3.Select();
                    return false;
                }
                else if (uxConsent4.Visible && uxConsent4Req.Visible && !uxConsent4.Checked)
                {
                    uxConsent4.Select();
                    return false;
                }
                else if (string.IsNullOrEmpty(uxUserNameTextBox.Text) || uxUserNameTextBox.Text.Length < 3)
                {
                    uxUserNameTextBox.Select();
                    return false;
                }
                else if(string.IsNullOrEmpty(uxUserSurnameTextBox.Text) || uxUserSurnameTextBox.Text.Length < 3)
                {
                    uxUserSurnameTextBox.Select();
                    return false;
                }
                else if (string.IsNullOrEmpty(uxUserEMailTextBox.Text))
                {
                    uxUserEMailTextBox.Select();
                    return false;
                }
            }
            else if(uxWizard.SelectedPage == uxWizardPageRegistrationCode)
            {
                if (string.IsNullOrEmpty(uxRegistrationCodeTextBox.Text))
                {
                    uxRegistrationCodeTextBox.Select();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Closing this way sets the exchange-key flag first, so FormClosing skips the exit
        /// question.
        /// </summary>
        private void uxGoToConfigLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            userHasExchangeKey = true;
            Close();
        }

        private void uxGoToDalnerixLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(apfinoCreateAccountWizardPresenter.Context).Run("https://apfino.pl/sprawdz-kontrahenta/", "");
        }

        /// <summary>
        /// Opens the link embedded in the clicked consent caption through the context's URL runner.
        /// </summary>
        private void uxConsentLink_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(apfinoCreateAccountWizardPresenter.Context).Run(e.Link, "");
        }

        private void uxConsent4_Label_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(apfinoCreateAccountWizardPresenter.Context).Run(e.Link, "");
        }

        private void opLabel6_HyperlinkClick_1(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(apfinoCreateAccountWizardPresenter.Context).Run("https://apfino.pl", "");
        }

        private void uxErrorContactLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // Only one exact contact link is opened as given. Any other link from the error label
            // is replaced with the fixed onboarding address.
            string url = e.Link == "https://apfino.pl/c/optima/kontakt/(?)" ? e.Link : "https://app.apfino.pl/ext/optima/onboarding/";
            new UrlRunner(apfinoCreateAccountWizardPresenter.Context).Run(url, "");
        }

        /// <summary>
        /// This handler is wired to the "send new mail" label on the code page. It clears the code
        /// box and hides the invalid-code warning before requesting a fresh code. A failure
        /// navigates directly by setting SelectedPage, because no page-change event is in progress
        /// here.
        /// </summary>
        private void opLabel3_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            HideEmailCodeQuestion();
            if (!AskForRegCode(out bool error, out bool internetProblem))
            {
                if (error)
                    uxWizard.SelectedPage = uxWizardPageTimeout;
                else if (internetProblem)
                    uxWizard.SelectedPage = uxWizardPageError;
            }
        }

        /// <summary>
        /// Used after the service rejects a code. It empties the box and shows the red warning, so
        /// the user can retype on the same page.
        /// </summary>
        private void ReturnToEmailCodeQuestion()
        {
            uxRegistrationCodeTextBox.Text = string.Empty;
            uxEMailCodeInvaildCodeLabel.Visible = true;
            uxRegistrationCodeTextBox.Select();
        }

        private void HideEmailCodeQuestion()
        {
            uxRegistrationCodeTextBox.Text = string.Empty;
            uxEMailCodeInvaildCodeLabel.Visible = false;
            uxRegistrationCodeTextBox.Select();
        }

        /// <summary>
        /// Lays out the buttons on every page. Help sits at the left offset, and Next and Finish
        /// share the right-hand slot. Cancel takes Finish's location, so at most one right-hand
        /// button is visible. Back is always hidden.
        /// </summary>
        private void uxWizard_CustomizeCommandButtons(object sender, DevExpress.XtraWizard.CustomizeCommandButtonsEventArgs e)
        {
            e.HelpButton.Button.Width = ConnectionButtonWidth;
            e.HelpButton.Location = new System.Drawing.Point(ConnectionButtonLeftPositionOffset, e.NextButton.Button.Location.Y);

            e.PrevButton.Visible = false;
            e.NextButton.Button.Width = ConnectionButtonWidth;
            e.NextButton.Location = new System.Drawing.Point(ConnectionButtonXDefaultPosition, e.NextButton.Button.Location.Y);

            e.FinishButton.Button.Width = ConnectionButtonWidth;
            e.FinishButton.Location = new System.Drawing.Point(ConnectionButtonXPosition, e.NextButton.Button.Location.Y);

            e.CancelButton.Button.Width = ConnectionButtonWidth;
            e.CancelButton.Location = e.FinishButton.Location;

            // The code page relabels Next with the confirm resource, and every other page uses the
            // continue resource.
            if (e.Page == uxWizardPageRegistrationCode)
                e.NextButton.Text = ApfinoResources.Zatwierdz;
            else
                e.NextButton.Text = ApfinoResources.Dalej;

            // On the timeout page Next and Finish are hidden, which leaves Cancel as the only
            // right-hand button. Elsewhere Finish appears only on the success page.
            if (e.Page == uxWizardPageTimeout)
            {
                e.NextButton.Visible = false;
                e.FinishButton.Visible = false;
            }
            else
                e.FinishButton.Visible = e.Page == uxWizardPageSuccess;

            // Cancel shows only when neither Next nor Finish is visible, so the three never
            // overlap at the shared location.
            e.CancelButton.Visible = !e.NextButton.Visible && !e.FinishButton.Visible;
        }

        private void uxWizard_HelpClick(object sender, DevExpress.XtraWizard.WizardButtonClickEventArgs e)
        {
            new UrlRunner(apfinoCreateAccountWizardPresenter.Context).Run("https://www.erp.vendor.example/help/optima/pl/ogolne/16/1", "");
        }

        /// <summary>
        /// The nested condition is true only on the start, data or code page. For example, on the
        /// error page both parts are false and the form closes without asking. The question is
        /// skipped after the configuration link, and also for closes not started by the user.
        /// Answering No cancels the close.
        /// </summary>
        private void ApfinoCounterpartiesVerificationCreateAccountWizardView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!exitQuestionAsked && !userHasExchangeKey && e.CloseReason == CloseReason.UserClosing)
                if (!(uxWizard.SelectedPage != uxWizardPageStart && uxWizard.SelectedPage != uxWizardPageRegistrationData1) ||
                    uxWizard.SelectedPage == uxWizardPageRegistrationCode)
                    if (apfinoCreateAccountWizardPresenter.Context.MessageShower.ShowMessage(OptimaMessageId.ApfinoInfoWindowOnCloseQuestion) == ViewResult.No)
                        e.Cancel = true;
        }

        #region UserData

        /// <summary>
        /// Fetches consents, registration types and the application id. A flagged failure hides the
        /// data and code pages and selects the timeout page, while a thrown exception does the same
        /// but selects the error page. The two branches set different state flags, and both are
        /// read later by RegistrationDataMask.
        /// </summary>
        private void GetRegistrationData()
        {
            bool isExecuteException = false;
            try
            {
                RegistrationConsentsResponse response = apfinoCreateAccountWizardPresenter.GetRegistrationBasicData(ActionType.ApfinoRegistrationAskForMailCode, ref isExecuteException);

                // The presenter reports a handled failure through the ref flag instead of
                // throwing, so the response is not read in this case.
                if (isExecuteException)
                {
                    registrationDataError = true;
                    RegistrationDataExceptionHandler(null, isExecuteException);
                    uxWizardPageRegistrationData1.Visible = uxWizardPageRegistrationCode.Visible = false;
                    uxWizard.SelectedPage = uxWizardPageTimeout;
                    return;
                }

                applicationId = response.ApplicationId;
                apfinoConsents = response.Consents;
                apfinoDictionaryEntries = response.RegistrationTypes;
                SetApfinoConsentCheckBox();
                SetDropDownListFromApfinoDictionaryEntry();
            }
            catch (Exception ex)
            {
                timeoutError = true;
                RegistrationDataExceptionHandler(ex, isExecuteException);
                uxWizardPageRegistrationData1.Visible = uxWizardPageRegistrationCode.Visible = false;
                uxWizard.SelectedPage = uxWizardPageError;
            }
        }

        private void SetApfinoConsentCheckBox()
        {

            // Consents are mapped by position onto the four fixed checkboxes. Entries beyond the
            // fourth are not shown, and checkboxes with no matching entry keep their designer
            // visibility.
            for (int i = 0; i < apfinoConsents.Length; i++)
            {
                Consent item = apfinoConsents[i];
                if (i == 0)
                    SetCheckBox(uxConsent1, uxConsent1Req, item);
                else if (i == 1)
                    SetCheckBox(uxConsent2, uxConsent2Req, item);
                else if (i == 2)
                    SetCheckBox(uxConsent3, uxConsent3Req, item);
                else if (i == 3)
                {
                    // A fourth consent of type "info" becomes plain text instead of a checkbox.
                    // RegisterCompany then treats it as accepted because its label is visible.
                    if (item.Type == "info")
                    {
                        uxConsent4_Label.Visible = true;
                        uxConsent4_Label.Text = item.Text;
                    } 
                    else
                        SetCheckBox(uxConsent4, uxConsent4Req, item);                       
                }
            }
        }

        /// <summary>
        /// Copies the consent's text and pre-selected state. The required marker is only ever
        /// turned on here, never off.
        /// </summary>
        private void SetCheckBox(OpCheckBox checkBox, OpLabel label, Consent consent)
        {
            checkBox.Visible = true;
            checkBox.Text = consent.Text;
            checkBox.Checked = consent.Selected;
            if (consent.Required)
                label.Visible = true;
        }

        private void SetDropDownListFromApfinoDictionaryEntry()
        {
            // Only names are bound. RegisterCompany maps the selected name back to its Code, so
            // duplicate names resolve to the last matching entry.
            uxCompanyRegistrationTypeDropDown.DataSource = apfinoDictionaryEntries.Select(o => o.Name).ToList();
        }

        /// <summary>
        /// Sends the registration and reports through the out flags. The bool return is true only
        /// when the presenter raises neither validData nor error, and the page-changing handler
        /// reads the flags, not the return value.
        /// </summary>
        private bool RegisterCompany(out bool validData, out bool error, out bool internetProblem)
        {
            validData = error = internetProblem = false;

            try
            {
                // Sizes the id array from what is on screen. For example, with consents 1 and 3
                // checked and the fourth shown as info text, the count is 3 and the array holds
                // the ids at indexes 0, 2 and 3.
                int consentsCount = (uxConsent1.Visible && uxConsent1.Checked ? 1 : 0)
                    + (uxConsent2.Visible && uxConsent2.Checked ? 1 : 0)
                    + (uxConsent3.Visible && uxConsent3.Checked ? 1 : 0)
                    + (uxConsent4.Visible && uxConsent4.Checked ? 1 : 0)
                    + (uxConsent4_Label.Visible ? 1 : 0);
                var consentsToAccept = new string[consentsCount];
                int consentIndex = 0;
                for (int i = 0; i < apfinoConsents.Length; i++)
                {
                    Consent item = apfinoConsents[i];
                    if (i == 0 && uxConsent1.Checked)
                        consentsToAccept[consentIndex++] = item.Id;
                    else if (i == 1 && uxConsent2.Checked)
                        consentsToAccept[consentIndex++] = item.Id;
                    else if (i == 2 && uxConsent3.Checked)
                        consentsToAccept[consentIndex++] = item.Id;
                    else if (i == 3 && ((uxConsent4.Visible && uxConsent4.Checked) || uxConsent4_Label.Visible))
                        consentsToAccept[consentIndex++] = item.Id;
                }

                // Stays empty if no entry name equals the drop-down text. The validation step
                // requires a selection, so an empty value would mean a name mismatch.
                string selectedEnum = "";
                foreach (DictionaryEntry entry in apfinoDictionaryEntries)
                {
                    if (entry.Name == uxCompanyRegistrationTypeDropDown.Text)
                        selectedEnum = entry.Code;
                }

                apfinoCreateAccountWizardPresenter.SendRegistrationData(applicationId, selectedEnum,
                     new UserData()
                     {
                         Name = uxUserNameTextBox.Text,
                         Surname = uxUserSurnameTextBox.Text,
                         Email = uxUserEMailTextBox.Text,
                         Phone = uxUserPhoneTextBox.Text
                     },
                    consentsToAccept, ref validData, ref error);

                // The presenter sets validData and error through ref. Only error goes to the
                // handler, which shows the timeout page. validData returns without touching pages,
                // and the caller then routes to the error page.
                if (validData)
                    return false;
                else if (error)
                {
                    RegistrationDataExceptionHandler(null, error);
                    return false;
                }
                else
                {
                    uxWizardPageRegistrationCode.Visible = true;
                    return true;
                }
            }
            catch (Exception e)
            {
                internetProblem = true;
                RegistrationDataExceptionHandler(e, error);
                return false;
            }
        }

        /// <summary>
        /// Requests an e-mail code for the stored application id. The returned counter, when
        /// non-empty, is formatted into the code page title, and an empty counter selects the
        /// alternative title resource. Failures use the same flag pattern as RegisterCompany.
        /// </summary>
        private bool AskForRegCode(out bool error, out bool internetProblem)
        {
            error = internetProblem = false;
            try
            {
                var counter = apfinoCreateAccountWizardPresenter.AskForRegistrationCode(applicationId, ref error);
                if (!string.IsNullOrEmpty(counter))
                    uxEMailCodeTitleLabel.Text = string.Format(ApfinoResources.eMailCodeTitleLabel, counter);
                else
                    uxEMailCodeTitleLabel.Text = string.Format(ApfinoResources.eMailCodeTitleLabelEmptyCounter, counter);

                if (error)
                {
                    RegistrationDataExceptionHandler(null, error);
                    return false;
                }
                else
                {
                    return true;
                }

            }
            catch (Exception e)
            {
                internetProblem = true;
                RegistrationDataExceptionHandler(e, error);
                return false;
            }
        }
        /// <summary>
        /// Submits the typed code. An invalid code is handled in place and returns false with both
        /// out flags clear. Success sets the public Success flag, and that is the only place it
        /// becomes true.
        /// </summary>
        private bool AcceptCodeAndGetExchangeKey(out bool error, out bool internetProblem)
        {
            error = internetProblem = false;
            bool isInvalidRegCode = false;
            try
            {
                apfinoCreateAccountWizardPresenter.AcceptRegistrationCodeAndGetExchangeKey(applicationId, uxRegistrationCodeTextBox.Text, ref isInvalidRegCode, ref error);

                if (isInvalidRegCode)
                {
                    ReturnToEmailCodeQuestion();
                    return false;
                }
                else if (error)
                {
                    RegistrationDataExceptionHandler(null, error);
                    return false;
                }
                else
                {
                    success = true;
                    return true;
                }
            }
            catch (Exception e)
            {
                internetProblem = true;
                RegistrationDataExceptionHandler(e, error);
                return false;
            }
        }

        /// <summary>
        /// Central failure routing. It always hides the success page, so SelectedPageChanged
        /// redirects any later arrival there. An exception goes to the wrapper's handler and shows
        /// the error page, while a flagged error without an exception shows the timeout page. With
        /// neither, only the success page is hidden.
        /// </summary>
        private void RegistrationDataExceptionHandler(Exception e, bool error)
        {
            uxWizardPageSuccess.Visible = false;
            if (e != null)
            {
                ApfinoOptimaWrapper.HandleApfinoException(e, apfinoCreateAccountWizardPresenter.Context, true);
                uxWizardPageError.Visible = true;
            }
            else if (error)
                uxWizardPageTimeout.Visible = true;
        }
                
        #endregion

        #region Designer

        /// <summary>
        /// Container for designer-created components such as the validation provider and behavior
        /// manager. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Optima.Common.View.WinForms.Controls.OpWizard uxWizard;
        private DevExpress.XtraWizard.WizardPage uxWizardPageRegistrationData1;
        private DevExpress.XtraWizard.WizardPage uxWizardPageTimeout;
        private DevExpress.XtraWizard.WizardPage uxWizardPageSuccess;
        private Optima.Common.View.WinForms.Components.OpValidationProvider uxValidationProvider;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsent3Req;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxConsent4;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsent2Req;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxConsent2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsent1Req;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxConsent1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxUserDataHeaderLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxUserSurnameTextBox;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxUserNameTextBox;
        private Optima.Common.View.WinForms.Controls.OpLabel uxUserNameRequiredLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyAddressLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyRegistrationTypeDropDownLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyDataHeaderLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxTimeoutApfinoDoesNotRespondLabel;
        private Optima.Common.View.WinForms.Controls.OpImage uxTimeoutImage;
        private Optima.Common.View.WinForms.Controls.OpLabel uxTimeoutNoConnectionLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSuccessEMailLabel;
        private Optima.Common.View.WinForms.Controls.OpImage uxSuccessImage;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSuccessLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxUserPhoneTextBox;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxUserEMailTextBox;
        private Optima.Common.View.WinForms.Controls.OpLabel uxUserEMailRequiredLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxUserSurnameRequiredLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyNameLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyRegistrationTypeRequiredLabel;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxConsent3;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsentsHeaderLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsent4Req;
        private DevExpress.XtraWizard.WizardPage uxWizardPageError;
        private Optima.Common.View.WinForms.Controls.OpLabel uxErrorContactLabel;
        private Optima.Common.View.WinForms.Controls.OpImage uxErrorImage;
        private Optima.Common.View.WinForms.Controls.OpLabel uxErrorLabel;
        private DevExpress.XtraWizard.WizardPage uxWizardPageRegistrationCode;
        private Optima.Common.View.WinForms.Controls.OpLabel uxEMailCodeTitleLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxRegistrationCodeTextBox;
        private Optima.Common.View.WinForms.Controls.OpLabel uxRegistrationCodeSendNewMailLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxRegistrationCodeBottomLabel1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxEMailCodeInvaildCodeLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsent4_Label;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyTaxIdLabel;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxCompanyRegistrationTypeDropDown;
        private Optima.Common.View.WinForms.Controls.OpPanel uxDataHeaderLinePanel;
        private Optima.Common.View.WinForms.Controls.OpPanel uxConsentsLinePanel;
        private Optima.Common.View.WinForms.Controls.OpPanel uxCompanyDataLinePanel;
        private DevExpress.XtraWizard.WizardPage uxWizardPageStart;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel43;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel42;
        private Optima.Common.View.WinForms.Controls.OpLabel uxGoToConfigLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel40;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel41;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel45;
        private Optima.Common.View.WinForms.Controls.OpLabel uxGoToDalnerixLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel47;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoAuth_BROnClientDB;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel5;
        private Optima.Common.View.WinForms.Controls.OpImage opImage4;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel6;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel7;

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then defers to the base form.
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
        /// Designer-generated layout. The order of the Pages.AddRange array sets the wizard's
        /// default forward sequence, and the page-changing handler and visibility toggles route
        /// around it. Texts, sizes and images come from the resource manager, and the event
        /// handlers used above are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoCounterpartiesVerificationCreateAccountWizardView));
            this.uxWizard = new Optima.Common.View.WinForms.Controls.OpWizard();
            this.uxWizardPageRegistrationData1 = new DevExpress.XtraWizard.WizardPage();
            this.uxConsentsLinePanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxCompanyDataLinePanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxDataHeaderLinePanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxCompanyRegistrationTypeDropDown = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxCompanyTaxIdLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent4_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent4Req = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent3 = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxConsentsHeaderLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCompanyNameLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCompanyRegistrationTypeRequiredLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUserEMailRequiredLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUserSurnameRequiredLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUserPhoneTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxUserEMailTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxConsent3Req = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent4 = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxConsent2Req = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent2 = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxConsent1Req = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent1 = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxUserDataHeaderLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUserSurnameTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxUserNameTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxUserNameRequiredLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCompanyAddressLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCompanyRegistrationTypeDropDownLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCompanyDataHeaderLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageTimeout = new DevExpress.XtraWizard.WizardPage();
            this.uxTimeoutApfinoDoesNotRespondLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxTimeoutImage = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxTimeoutNoConnectionLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageSuccess = new DevExpress.XtraWizard.WizardPage();
            this.uxSuccessEMailLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSuccessImage = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxSuccessLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageError = new DevExpress.XtraWizard.WizardPage();
            this.uxErrorContactLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxErrorImage = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxErrorLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageRegistrationCode = new DevExpress.XtraWizard.WizardPage();
            this.uxEMailCodeInvaildCodeLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxRegistrationCodeBottomLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxRegistrationCodeSendNewMailLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxRegistrationCodeTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxEMailCodeTitleLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageStart = new DevExpress.XtraWizard.WizardPage();
            this.opLabel43 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel42 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxGoToConfigLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel40 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel41 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel45 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxGoToDalnerixLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel47 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNoAuth_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
            this.opLabel5 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage4 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel6 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel7 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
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
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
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
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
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
            this.uxWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.uxWizardPageStart,
            this.uxWizardPageRegistrationData1,
            this.uxWizardPageNoAuth_BROnClientDB,
            this.uxWizardPageTimeout,
            this.uxWizardPageRegistrationCode,
            this.uxWizardPageError,
            this.uxWizardPageSuccess});
            this.uxWizard.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.uxWizard_SelectedPageChanged);
            this.uxWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.uxWizard_SelectedPageChanging);
            this.uxWizard.HelpClick += new DevExpress.XtraWizard.WizardButtonClickEventHandler(this.uxWizard_HelpClick);
            this.uxWizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.uxWizard_CustomizeCommandButtons);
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
            this.uxCompanyRegistrationTypeDropDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxCompanyRegistrationTypeDropDown.Properties.Buttons"))))});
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
            this.uxConsent4_Label.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxConsent4_Label, "uxConsent4_Label");
            this.uxConsent4_Label.Name = "uxConsent4_Label";
            this.uxConsent4_Label.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxConsent4_Label_HyperlinkClick);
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
            this.uxConsent3.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.uxConsent3.Properties.Appearance.Options.UseTextOptions = true;
            this.uxConsent3.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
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
            this.uxConsent4.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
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
            this.uxConsent2.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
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
            this.uxConsent1.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.uxConsent1.Properties.Appearance.Options.UseTextOptions = true;
            this.uxConsent1.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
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
            this.uxTimeoutApfinoDoesNotRespondLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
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
            this.uxTimeoutNoConnectionLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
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
            this.uxSuccessEMailLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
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
            this.uxSuccessLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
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
            this.uxErrorContactLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxErrorContactLabel, "uxErrorContactLabel");
            this.uxErrorContactLabel.Name = "uxErrorContactLabel";
            this.uxErrorContactLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxErrorContactLabel_HyperlinkClick);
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
            this.uxErrorLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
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
            this.uxEMailCodeInvaildCodeLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxEMailCodeInvaildCodeLabel, "uxEMailCodeInvaildCodeLabel");
            this.uxEMailCodeInvaildCodeLabel.Name = "uxEMailCodeInvaildCodeLabel";
            // 
            // uxRegistrationCodeBottomLabel1
            // 
            this.uxRegistrationCodeBottomLabel1.AllowHtmlString = true;
            this.uxRegistrationCodeBottomLabel1.Appearance.Options.UseTextOptions = true;
            this.uxRegistrationCodeBottomLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxRegistrationCodeBottomLabel1, "uxRegistrationCodeBottomLabel1");
            this.uxRegistrationCodeBottomLabel1.Name = "uxRegistrationCodeBottomLabel1";
            // 
            // uxRegistrationCodeSendNewMailLabel
            // 
            this.uxRegistrationCodeSendNewMailLabel.AllowHtmlString = true;
            this.uxRegistrationCodeSendNewMailLabel.Appearance.Options.UseTextOptions = true;
            this.uxRegistrationCodeSendNewMailLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxRegistrationCodeSendNewMailLabel, "uxRegistrationCodeSendNewMailLabel");
            this.uxRegistrationCodeSendNewMailLabel.Name = "uxRegistrationCodeSendNewMailLabel";
            this.uxRegistrationCodeSendNewMailLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.opLabel3_HyperlinkClick);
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
            this.uxEMailCodeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxEMailCodeTitleLabel, "uxEMailCodeTitleLabel");
            this.uxEMailCodeTitleLabel.Name = "uxEMailCodeTitleLabel";
            // 
            // uxWizardPageStart
            // 
            this.uxWizardPageStart.Controls.Add(this.opLabel43);
            this.uxWizardPageStart.Controls.Add(this.opLabel42);
            this.uxWizardPageStart.Controls.Add(this.uxGoToConfigLabel);
            this.uxWizardPageStart.Controls.Add(this.opLabel40);
            this.uxWizardPageStart.Controls.Add(this.opLabel41);
            this.uxWizardPageStart.Controls.Add(this.opLabel45);
            this.uxWizardPageStart.Controls.Add(this.uxGoToDalnerixLabel);
            this.uxWizardPageStart.Controls.Add(this.opLabel47);
            resources.ApplyResources(this.uxWizardPageStart, "uxWizardPageStart");
            this.uxWizardPageStart.Name = "uxWizardPageStart";
            // 
            // opLabel43
            // 
            this.opLabel43.AllowHtmlString = true;
            this.opLabel43.Appearance.Options.UseTextOptions = true;
            this.opLabel43.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel43, "opLabel43");
            this.opLabel43.Name = "opLabel43";
            // 
            // opLabel42
            // 
            this.opLabel42.AllowHtmlString = true;
            this.opLabel42.Appearance.Options.UseTextOptions = true;
            this.opLabel42.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel42, "opLabel42");
            this.opLabel42.Name = "opLabel42";
            // 
            // uxGoToConfigLabel
            // 
            this.uxGoToConfigLabel.AllowHtmlString = true;
            this.uxGoToConfigLabel.Appearance.Options.UseTextOptions = true;
            this.uxGoToConfigLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToConfigLabel, "uxGoToConfigLabel");
            this.uxGoToConfigLabel.Name = "uxGoToConfigLabel";
            this.uxGoToConfigLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToConfigLabel_HyperlinkClick);
            // 
            // opLabel40
            // 
            this.opLabel40.Appearance.Options.UseTextOptions = true;
            this.opLabel40.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel40, "opLabel40");
            this.opLabel40.Name = "opLabel40";
            // 
            // opLabel41
            // 
            this.opLabel41.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel41.Appearance.Font")));
            this.opLabel41.Appearance.Options.UseFont = true;
            this.opLabel41.Appearance.Options.UseTextOptions = true;
            this.opLabel41.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel41, "opLabel41");
            this.opLabel41.Name = "opLabel41";
            // 
            // opLabel45
            // 
            this.opLabel45.AllowHtmlString = true;
            this.opLabel45.Appearance.Options.UseTextOptions = true;
            this.opLabel45.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel45, "opLabel45");
            this.opLabel45.Name = "opLabel45";
            // 
            // uxGoToDalnerixLabel
            // 
            this.uxGoToDalnerixLabel.AllowHtmlString = true;
            this.uxGoToDalnerixLabel.Appearance.Options.UseTextOptions = true;
            this.uxGoToDalnerixLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToDalnerixLabel, "uxGoToDalnerixLabel");
            this.uxGoToDalnerixLabel.Name = "uxGoToDalnerixLabel";
            this.uxGoToDalnerixLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToDalnerixLabel_HyperlinkClick);
            // 
            // opLabel47
            // 
            this.opLabel47.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel47.Appearance.Font")));
            this.opLabel47.Appearance.Options.UseFont = true;
            this.opLabel47.Appearance.Options.UseTextOptions = true;
            this.opLabel47.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel47, "opLabel47");
            this.opLabel47.Name = "opLabel47";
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
            this.opLabel5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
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
            this.opLabel6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel6, "opLabel6");
            this.opLabel6.Name = "opLabel6";
            this.opLabel6.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.opLabel6_HyperlinkClick_1);
            // 
            // opLabel7
            // 
            this.opLabel7.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel7.Appearance.Font")));
            this.opLabel7.Appearance.Options.UseFont = true;
            this.opLabel7.Appearance.Options.UseTextOptions = true;
            this.opLabel7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel7, "opLabel7");
            this.opLabel7.Name = "opLabel7";
            // 
            // ApfinoCounterpartiesVerificationCreateAccountWizardView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoCounterpartiesVerificationCreateAccountWizardView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ApfinoCounterpartiesVerificationCreateAccountWizardView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ApfinoCounterpartiesVerificationCreateAccountWizardView_FormClosing);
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
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
