/*
 * Drives a multi-page DevExpress wizard that registers the current company with a remote
 * onboarding service through the presenter built in the constructor. OnLoad either shows only the
 * no-authorisation page or fetches an application id, consents and registration types and fills
 * the data page with them. SelectedPageChanging is the hub for forward moves: it validates the
 * current page, sends the user data, requests an e-mailed code, checks that code and sends the
 * wizard to the timeout or error page when a call fails. Pages are shown or hidden by toggling
 * Visible, and those flags later decide where the wizard goes. The Success and UserHasExchangeKey
 * flags tell the caller how the wizard ended.
 */
using DevExpress.XtraWizard;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using ApfinoService.Model;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Helpers;
using Optima.Common.Logic.Apfino;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components.Validation.Rule;
using Optima.Common.View.WinForms.Components;
using log4net;
using Optima.Common.Logic.Messages;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms
{
    [Procedure(ProcedureId.ApfinoWebSiteWizard)]
    [View(ViewId.ApfinoAmlWizardView)]
    public class ApfinoAmlCreateAccountWizardView : OpForm, IView, IApfinoWizardView
    {
        /// <summary>
        /// Set only after the presenter accepts the registration code; callers read it through
        /// Success once the form is closed.
        /// </summary>
        private bool success = false;
        public bool Success => success;

        /// <summary>
        /// Set when the user follows the start-page link meaning they already hold a key; it also
        /// lets FormClosing skip the cancel confirmation.
        /// </summary>
        private bool userHasExchangeKey = false;
        public bool UserHasExchangeKey => userHasExchangeKey;

        private new ApfinoCreateAccountWizardPresenter Presenter { get; set; }

        private ApfinoOptimaWrapper apfinoOptimaWrapper = null;

        private static readonly ILog _logger = LogManager.GetLogger(type: typeof(ApfinoAmlCreateAccountWizardView));

        /// <summary>
        /// True only while OnLoad runs, so that page switches made during loading are not treated
        /// as user navigation by the page-changing handler.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Filled from the basic-data response and passed back to the presenter by every later
        /// call, so it must be loaded before any send or code request.
        /// </summary>
        private string applicationId;
        /// <summary>
        /// Consents in the order the service returned them; indexes 0 to 3 map to the four consent
        /// controls and any further entries are ignored.
        /// </summary>
        private Consent[] consents;
        private DictionaryEntry[] regTypes;
        /// <summary>
        /// Set when the basic-data fetch timed out or threw; while either flag is set,
        /// PrepereRegistrationData1Page leaves the error page's visibility alone.
        /// </summary>
        private bool showTimeoutPage = false;
        private bool showErrorPage = false;
        private bool canCloseWizard = false;

        private IContainer components = null;

        public ApfinoAmlCreateAccountWizardView() : base()
        {
            success = false;
            userHasExchangeKey = false;

            Presenter = null;
            apfinoOptimaWrapper = null;
            applicationId = null;
            consents = null;
            regTypes = null;
            showTimeoutPage = false;
            showErrorPage = false;
            canCloseWizard = false;

            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent has to run before the presenter is created, because the presenter
        /// receives this view and the designer controls must already exist.
        /// </summary>
        public ApfinoAmlCreateAccountWizardView(ViewContext _context, ApfinoOptimaWrapper _apfinoOptimaWrapper) : base(context: _context)
        {
            success = false;
            userHasExchangeKey = false;

            Presenter = null;
            apfinoOptimaWrapper = null;
            applicationId = null;
            consents = null;
            regTypes = null;
            showTimeoutPage = false;
            showErrorPage = false;
            canCloseWizard = false;

            InitializeComponent();

            apfinoOptimaWrapper = _apfinoOptimaWrapper;
            Presenter = new ApfinoCreateAccountWizardPresenter(view: this, _apfinoOptimaWrapper: apfinoOptimaWrapper, logger: _logger);
        }

        /// <summary>
        /// The flag test picks one of two paths: when the accounting office works on the client
        /// database, every other page is hidden and only the no-authorisation page stays visible,
        /// so the wizard cannot reach registration. Otherwise the basic data is fetched first,
        /// because the consent labels and registration-type list that the data page builds depend
        /// on it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            isLoaded = true;
            base.OnLoad(e);

            #region Log AML Create Account Wizard Start
            _logger.Info("AML Create Account Wizard");
            #endregion
            if (apfinoOptimaWrapper.IsAccountingOfficeOnClientDB)
            {
                uxWizardPageStart.Visible = uxWizardPageRegistrationData1.Visible = uxWizardPageTimeout.Visible = uxWizardPageRegistrationCode.Visible = uxWizardPageError.Visible = uxWizardPageSuccess.Visible = false;
                uxWizardPageNoAuth_BROnClientDB.Visible = true;
                _logger.Info("Cannot create Apfino account - Accounting Office working on Customer DB");
            }
            else
            {
                GetRegistrationBasicData();
                PrepereRegistrationData1Page();
            }
            // Cleared only after loading so any SelectedPage change made by
            // GetRegistrationBasicData is ignored by uxUxWizard_SelectedPageChanging.
            isLoaded = false;
        }

        /// <summary>
        /// Attaches validation rules, company details and consent link handlers to the data page.
        /// An invalid e-mail is only a warning while the phone rule is critical. The handlers are
        /// attached here, not in the designer, and this runs once per load.
        /// </summary>
        private void PrepereRegistrationData1Page()
        {
            OpEmailValidationRule emailRule = new OpEmailValidationRule();
            emailRule.ErrorType = ErrorType.Warning;

            uxValidationProvider.SetValidationRule(uxUserEMailTextBox, emailRule);

            OpApfinoPhponeValidationRule uxUserPhoneTextBoxValidationRule = new OpApfinoPhponeValidationRule();
            uxUserPhoneTextBoxValidationRule.ErrorType = ErrorType.Critical;

            uxValidationProvider.SetValidationRule(uxUserPhoneTextBox, uxUserPhoneTextBoxValidationRule);

            uxCompanyNameLabel.Text = apfinoOptimaWrapper.CompanyFullNameFirstLine;
            uxCompanyAddressLabel.Text = apfinoOptimaWrapper.CompanyOneStringAddress;
            uxCompanyTaxIdLabel.Text = string.Format(format: ApfinoResources.NipWithLabel, arg0: ApfinoOptimaWrapper.CompanyNip(Presenter.Context));

            uxConsent1.Properties.HyperlinkClick += Consent1_HyperlinkClick;
            uxConsent2.Properties.HyperlinkClick += Consent2_HyperlinkClick;
            uxConsent3.Properties.HyperlinkClick += Consent3_HyperlinkClick;
            uxConsent4.Properties.HyperlinkClick += Consent4_HyperlinkClick;

            // The error page stays hidden unless a load failure needs it, so that forward
            // navigation from the code page lands on the success page instead.
            if (!showTimeoutPage && !showErrorPage)
            {
                uxWizardPageError.Visible = false;
            }
        }

        /// <summary>
        /// Runs before every page change and can redirect it by setting e.Page or stop it with
        /// e.Cancel. Only forward moves from the data page and from the code page are handled;
        /// other moves pass through. The three flags are out values from the calls below:
        /// apfinoError and generalError select the error page, while responseOk, when true, marks a
        /// timeout and selects the timeout page.
        /// </summary>
        private void uxUxWizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (isLoaded)
            {
                return;
            }

            bool responseOk;
            bool apfinoError;
            bool generalError;

            if (e.PrevPage == uxWizardPageRegistrationData1 &&
            e.Direction == Direction.Forward)
            {
                // At this point SelectedPage is still the data page, so CheckDataData1Page runs
                // the data-page checks; a failed check cancels the move and keeps the focus on the
                // offending control.
                if (CheckDataData1Page())
                {
                    SendRegistrationData(out apfinoError, out responseOk, out generalError);

                    if (apfinoError)
                    {
                        uxWizardPageError.Visible = true;
                        uxWizardPageSuccess.Visible = false;
                        e.Page = uxWizardPageError;
                    }
                    else if (responseOk)
                    {
                        e.Page = uxWizardPageTimeout;
                    }
                    else if (generalError)
                    {
                        e.Page = uxWizardPageError;
                    }
                    else
                    {
                        // The code page is made visible before the request so that, when the
                        // request succeeds, the wizard's default next page is the code page. The
                        // local success only steers navigation and does not change the Success
                        // property.
                        uxWizardPageRegistrationCode.Visible = true;
                        bool success = AskForRegistrationCode(out responseOk, out generalError);

                        if (!success)
                        {
                            if (responseOk)
                            {
                                e.Page = uxWizardPageTimeout;
                            }
                            else if (generalError)
                            {
                                e.Page = uxWizardPageError;
                            }
                        }
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else if (e.PrevPage == uxWizardPageRegistrationCode &&
                e.Direction == Direction.Forward)
            {
                // SelectedPage is still the code page here, so this call only checks that a code
                // was typed.
                if (CheckDataData1Page())
                {
                    if (!CheckDataAndAcceptCodeRegistrationPage(out responseOk, out generalError))
                    {
                        if (responseOk)
                        {
                            e.Page = uxWizardPageTimeout;
                        }
                        else if (generalError)
                        {
                            e.Page = uxWizardPageError;
                        }
                        else
                        {
                            // Neither flag is set, so the code was rejected; the move is cancelled
                            // and the user stays on the code page, where the invalid-code label is
                            // now shown.
                            e.Cancel = true;
                        }
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Runs after the page has changed. It focuses the code box on the code page. If the
        /// success page was reached while hidden, the wizard jumps to the error page, so a hidden
        /// success page is never left on screen.
        /// </summary>
        private void uxWizard_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            if (e.Page == uxWizardPageRegistrationCode)
            {
                uxRegistrationCodeTextBox.Select();
            }
            else if (e.Page == uxWizardPageSuccess && !uxWizardPageSuccess.Visible)
            {
                uxWizard.SelectedPage = uxWizardPageError;
            }
        }

        /// <summary>
        /// Checks the controls of whichever page is selected and focuses the first failing control.
        /// On the data page a registration type must be chosen, each consent must be checked when
        /// both its box and its required marker are visible, and first name and surname need at
        /// least 3 characters, so "Al" (2) fails and "Ala" passes. The e-mail only has to be
        /// non-empty here. On the code page a code must be typed. Any other page passes.
        /// </summary>
        private bool CheckDataData1Page()
        {
            if (uxWizard.SelectedPage == uxWizardPageRegistrationData1)
            {
                #region Sprawdzanie początkowe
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
                #endregion
                return true;
            }
            else if (uxWizard.SelectedPage == uxWizardPageRegistrationCode)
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
        /// Wired to the start page's config link: the key flag is set before Close so FormClosing
        /// skips the cancel question and the caller can read UserHasExchangeKey.
        /// </summary>
        private void LinkLabel2_LinkClicked(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            userHasExchangeKey = true;
            Close();
        }

        /// <summary>
        /// Opens a fixed web address from the start page through UrlRunner, using the presenter's
        /// context.
        /// </summary>
        private void LinkLabel5_LinkClicked(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(Presenter.Context).Run(url: "https://apfino.pl/aml-dla-biur-rachunkowych/?utm_source=dalnerix_erp&utm_medium=optima&utm_campaign=komunikat_systemowy");
        }

        /// <summary>
        /// Each consent caption is drawn as HTML; clicking a link inside it opens that link's
        /// target through UrlRunner.
        /// </summary>
        private void Consent1_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(Presenter.Context).Run(url: e.Link);
        }

        private void Consent2_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(Presenter.Context).Run(url: e.Link);
        }

        private void Consent3_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(Presenter.Context).Run(url: e.Link);
        }

        private void Consent4_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(Presenter.Context).Run(url: e.Link);
        }

        /// <summary>
        /// Wired to the information-only fourth consent label and opens the link clicked inside its
        /// text.
        /// </summary>
        private void uxLabel1_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(Presenter.Context).Run(url: e.Link);
        }

        /// <summary>
        /// Wired to a link on the no-authorisation page and opens a fixed address, whatever link
        /// was clicked.
        /// </summary>
        private void uxLabel1_LinkClicked(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(Presenter.Context).Run(url: "https://apfino.pl");
        }

        /// <summary>
        /// Chooses between two fixed targets: the clicked link is opened when it equals the first
        /// constant, and any other link in the error text opens the second target.
        /// </summary>
        private void uxErrorContactLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            string uri = e.Link == "https://apfino.pl/c/optima/kontakt/(?)" ? "https://apfino.pl/c/optima/kontakt/(?)" : "https://app.apfino.pl/ext/optima/onboarding/";
            new UrlRunner(Presenter.Context).Run(url: uri);
        }

        /// <summary>
        /// The resend link clears the code box and hides the invalid-code message, then asks for a
        /// new code; a timeout or exception moves the wizard directly to the timeout or error page.
        /// </summary>
        private void uxRegistrationCodeSendNewMailLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            PrepereRegistrationCodePage();
            bool success = AskForRegistrationCode(out bool responseOk, out bool generalError);

            if (!success)
            {
                if (responseOk)
                {
                    uxWizard.SelectedPage = uxWizardPageTimeout;
                }
                else if (generalError)
                {
                    uxWizard.SelectedPage = uxWizardPageError;
                }
            }
        }

        /// <summary>
        /// Used after a rejected code: it empties the box and shows the red invalid-code label so
        /// the user types again.
        /// </summary>
        private void PrepereInvalidRegistrationCodePage()
        {
            uxRegistrationCodeTextBox.Text = string.Empty;
            uxEMailCodeInvaildCodeLabel.Visible = true;
            uxRegistrationCodeTextBox.Select();
        }

        private void PrepereRegistrationCodePage()
        {
            uxRegistrationCodeTextBox.Text = string.Empty;
            uxEMailCodeInvaildCodeLabel.Visible = false;
            uxRegistrationCodeTextBox.Select();
        }
        #region GUI
        //szerkokosc dla przyciskow

        private const int BUTTON_WIDTH = 132;
        private const int MARGIN = 30;
        /// <summary>
        /// Scales the 132-unit width through FontFactory.CalcWidth so buttons keep their size
        /// across font settings.
        /// </summary>
        private int ButtonWidth
        {
            get { return FontFactory.CalcWidth(BUTTON_WIDTH); }
        }
        private int HelpPositionX
        {
            get { return FontFactory.CalcWidth(MARGIN); }
        }
        /// <summary>
        /// Right-aligns the button: form width minus scaled margin minus button width. If CalcWidth
        /// returned its input, a 700-wide form would give 700 - 30 - 132 = 538.
        /// </summary>
        private int NextPositionX
        {
            get { return Width - FontFactory.CalcWidth(MARGIN) - ButtonWidth; }
        }
        private int FinishPositionX
        {
            get { return Width - FontFactory.CalcWidth(MARGIN) - ButtonWidth; }
        }

        /// <summary>
        /// The Back button is always hidden, and Cancel shares the Finish position. Next reads as
        /// confirm on the code page and as next elsewhere. On the timeout page both Next and Finish
        /// are hidden, and Finish shows only on the success page. Cancel appears only when Next and
        /// Finish are both hidden, so on the timeout page it is the only way out.
        /// </summary>
        private void uxWizard_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            e.HelpButton.Button.Width = ButtonWidth;
            e.HelpButton.Location = new Point(x: HelpPositionX, y: e.NextButton.Button.Location.Y);
            e.PrevButton.Visible = false;
            e.NextButton.Button.Width = ButtonWidth;
            e.NextButton.Location = new Point(x: NextPositionX, y: e.NextButton.Button.Location.Y);
            e.FinishButton.Button.Width = ButtonWidth;
            e.FinishButton.Location = new Point(x: FinishPositionX, y: e.NextButton.Button.Location.Y);
            e.CancelButton.Button.Width = ButtonWidth;
            e.CancelButton.Location = e.FinishButton.Location;
            if (e.Page == uxWizardPageRegistrationCode)
            {
                e.NextButton.Text = ApfinoResources.Zatwierdz;
            }
            else
            {
                e.NextButton.Text = ApfinoResources.Dalej;
            }
            if (e.Page == uxWizardPageTimeout)
            {
                e.NextButton.Visible = false;
                e.FinishButton.Visible = false;
            }
            else
            {
                e.FinishButton.Visible = e.Page == uxWizardPageSuccess;
            }
            e.CancelButton.Visible = !e.NextButton.Visible && !e.FinishButton.Visible;
        }

        private void uxWizard_HelpClick(object sender, WizardButtonClickEventArgs e)
        {
            new UrlRunner(Presenter.Context).Run(url: "https://help.example/optima/pl/ogolne/16/1");
        }

        /// <summary>
        /// The confirmation message appears only when the user closes the form while on the start,
        /// data or code page and has not chosen the existing-key path. If the answer is Cancel, the
        /// close is stopped. Closes on any other page, or closes not started by the user, go
        /// through without a question.
        /// </summary>
        private void ApfinoWizardAMLView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!canCloseWizard)
            {
                if (!userHasExchangeKey && e.CloseReason == CloseReason.UserClosing &&
                    (uxWizard.SelectedPage == uxWizardPageStart || uxWizard.SelectedPage == uxWizardPageRegistrationData1 || uxWizard.SelectedPage == uxWizardPageRegistrationCode))
                {
                    if (Presenter.Context.MessageShower.ShowMessage(OptimaMessageId.ApfinoCancelWizardAsk) == ViewResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }
#endregion

        #region Apfino

        /// <summary>
        /// A true responseOk from the presenter marks a timeout: the data and code pages are hidden
        /// and the timeout page is selected. An exception hides the same pages and selects the
        /// error page. Both paths set a flag that keeps the error page visible, and this runs with
        /// isLoaded set, so the page-changing handler ignores these switches.
        /// </summary>
        private void GetRegistrationBasicData()
        {
            bool responseOk = false;

            try
            {
                var response = Presenter.GetRegistrationBasicData(type: ActionType.Onboarding, wasCalledByUser: ref responseOk);
                if (responseOk)
                {
                    showTimeoutPage = true;
                    PrepereErrorPage(ex: null, responseOk: responseOk);
                    uxWizardPageRegistrationData1.Visible = uxWizardPageRegistrationCode.Visible = false;
                    uxWizard.SelectedPage = uxWizardPageTimeout;
                    return;
                }

                // These three values must be stored before the labels and combo box are built,
                // because both helper methods read them.
                applicationId = response.ApplicationId;
                consents = response.Consents;
                regTypes = response.RegistrationTypes;
                PrepereLabelsFromConsentsData();
                PrepereComboBoxForRegistrationTypes();
            }
            catch (Exception ex)
            {
                showErrorPage = true;
                PrepereErrorPage(ex: ex, responseOk: responseOk);
                uxWizardPageRegistrationData1.Visible = uxWizardPageRegistrationCode.Visible = false;
                uxWizard.SelectedPage = uxWizardPageError;
            }
        }

        /// <summary>
        /// Maps consents by position onto the four check boxes. At index 3 a consent of type "info"
        /// fills the plain label instead of the fourth box. With two consents, only boxes 1 and 2
        /// are touched and boxes 3 and 4 keep their designer state.
        /// </summary>
        private void PrepereLabelsFromConsentsData()
        {
            for (int i = 0; i < consents.Length; i++)
            {
                Consent consent = consents[i];

                if (i == 0)
                {
                    PrepereConsentCheckBoxAndLabel(checkBox: uxConsent1, label: uxConsent1Req, consent: consent);
                    continue;
                }
                if (i == 1)
                {
                    PrepereConsentCheckBoxAndLabel(checkBox: uxConsent2, label: uxConsent2Req, consent: consent);
                    continue;
                }
                if (i == 2)
                {
                    PrepereConsentCheckBoxAndLabel(checkBox: uxConsent3, label: uxConsent3Req, consent: consent);
                    continue;
                }
                if (i == 3)
                {
                    if (consent.Type == "info")
                    {
                        uxConsent4_Label.Visible = true;
                        uxConsent4_Label.Text = consent.Text;
                        continue;
                    }
                    PrepereConsentCheckBoxAndLabel(checkBox: uxConsent4, label: uxConsent4Req, consent: consent);
                    continue;
                }
            }
        }

        /// <summary>
        /// Shows the box with the consent text and its preselected state. The red required marker
        /// is only ever made visible here, never hidden, and CheckDataData1Page depends on that
        /// marker when it enforces checking.
        /// </summary>
        private void PrepereConsentCheckBoxAndLabel(OpCheckBox checkBox, OpLabel label, Consent consent)
        {
            checkBox.Visible = true;
            checkBox.Text = consent.Text;
            checkBox.Checked = consent.Selected;
            if (consent.Required)
            {
                label.Visible = true;
            }
        }

        /// <summary>
        /// The combo holds only the names; SendRegistrationData maps the selected name back to its
        /// code.
        /// </summary>
        private void PrepereComboBoxForRegistrationTypes()
        {
            uxCompanyRegistrationTypeDropDown.DataSource = regTypes.Select(o => o.Name).ToList();
        }

        /// <summary>
        /// Collects the checked consent ids in the same index order used when building them. For
        /// the fourth entry, an information-only consent shown as a label is always sent, and a
        /// shown fourth box is sent only when checked. The registration code is looked up by
        /// comparing names with the combo text, and the last match wins. Returns true only when the
        /// presenter reports neither an error nor a timeout; an exception sets generalError and
        /// fills the error page.
        /// </summary>
        private bool SendRegistrationData(out bool apfinoError, out bool responseOk, out bool generalError)
        {
            apfinoError = responseOk = generalError = false;
            try
            {
                List<string> consentsToSend = new List<string>();
                for (int i = 0; i < consents.Length; i++)
                {
                    Consent consent = consents[i];
                    if (i == 0 && uxConsent1.Checked)
                    {
                        consentsToSend.Add(item: consent.Id);
                        continue;
                    }
                    if (i == 1 && uxConsent2.Checked)
                    {
                        consentsToSend.Add(item: consent.Id);
                        continue;
                    }
                    if (i == 2 && uxConsent3.Checked)
                    {
                        consentsToSend.Add(item: consent.Id);
                        continue;
                    }
                    if (i == 3 && uxConsent4.Visible && uxConsent4.Checked)
                    {
                        consentsToSend.Add(item: consent.Id);
                        continue;
                    }
                    if (i == 3 && uxConsent4_Label.Visible)
                    {
                        consentsToSend.Add(item: consent.Id);
                        continue;
                    }
                }
                // If no name matches the combo text, typeSelected keeps this initial value and is
                // sent as it is.
                string typeSelected = "";
                foreach (var type in regTypes)
                {
                    if (type.Name == uxCompanyRegistrationTypeDropDown.Text)
                    {
                        typeSelected = type.Code;
                    }
                }

                UserData userData = new UserData();

                userData.Name = uxUserNameTextBox.Text;
                userData.Surname = uxUserSurnameTextBox.Text;
                userData.Email = uxUserEMailTextBox.Text;
                userData.Phone = uxUserPhoneTextBox.Text;

                Presenter.SendRegistrationData(applicationId: applicationId, regTypeSelected: typeSelected,
                    userData: userData, consentsSelected: consentsToSend.ToArray(), wasCalledByUser: ref apfinoError, responseOk: ref responseOk);

                if (apfinoError)
                {
                    return false;
                }

                if (responseOk)
                {
                    PrepereErrorPage(ex: null, responseOk: responseOk);
                    return false;
                }
                // Showing the code page here lets the wizard's next-page step land on it.
                uxWizardPageRegistrationCode.Visible = true;
                return true;
            }
            catch (Exception ex)
            {
                generalError = true;
                PrepereErrorPage(ex: ex, responseOk: responseOk);
            }

            return false;
        }

        /// <summary>
        /// The title label is updated before the timeout check, with two formats chosen by whether
        /// the returned retry text is empty. The method returns true only when the call neither
        /// timed out nor threw.
        /// </summary>
        private bool AskForRegistrationCode(out bool responseOk, out bool generalError)
        {
            responseOk = generalError = false;
            try
            {
                var retryText = Presenter.AskForRegistrationCode(applicationId: applicationId, wasCalledByUser: ref responseOk);
                if (!string.IsNullOrEmpty(retryText))
                {
                    uxEMailCodeTitleLabel.Text = string.Format(format: ApfinoResources.eMailCodeTitleLabel, arg0: retryText);
                }
                else
                {
                    uxEMailCodeTitleLabel.Text = string.Format(format: ApfinoResources.eMailCodeTitleLabelEmptyCounter, arg0: retryText);
                }

                if (responseOk)
                {
                    PrepereErrorPage(ex: null, responseOk: responseOk);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                generalError = true;
                PrepereErrorPage(ex: ex, responseOk: responseOk);
            }

            return false;
        }

        /// <summary>
        /// Sends the typed code. When the presenter sets registrationCodeAccepted true, the
        /// invalid-code state is shown and false is returned with both out flags clear, so the
        /// caller cancels the move. A timeout or exception sets the matching flag instead. Only the
        /// path with neither outcome sets the Success field.
        /// </summary>
        private bool CheckDataAndAcceptCodeRegistrationPage(out bool responseOk, out bool generalError)
        {
            responseOk = generalError = false;
            var registrationCodeAccepted = false;
            try
            {
                Presenter.AcceptRegistrationCodeAndGetExchangeKey(applicationId: applicationId, registrationCode: uxRegistrationCodeTextBox.Text,
                    registrationCodeAccepted: ref registrationCodeAccepted, wasCalledByUser: ref responseOk);
                if (registrationCodeAccepted)
                {
                    PrepereInvalidRegistrationCodePage();
                    return false;
                }
                if (responseOk)
                {
                    PrepereErrorPage(ex: null, responseOk: responseOk);
                    return false;
                }

                success = true;
                return true;
            }
            catch (Exception ex)
            {
                generalError = true;
                PrepereErrorPage(ex: ex, responseOk: responseOk);
            }

            return false;
        }

        /// <summary>
        /// Always hides the success page so the wizard cannot move on to it after a failure. An
        /// exception goes to HandleApfinoException and shows the error page. When there is no
        /// exception, a true responseOk shows the timeout page, and with both false nothing else
        /// changes.
        /// </summary>
        private void PrepereErrorPage(Exception ex, bool responseOk)
        {
            uxWizardPageSuccess.Visible = false;
            if (ex != null)
            {
                ApfinoOptimaWrapper.HandleApfinoException(ex, Presenter.Context, true);
                uxWizardPageError.Visible = true;
                return;
            }
            if (responseOk)
            {
                uxWizardPageTimeout.Visible = true;
            }
        }
        #endregion

        /// <summary>
        /// Releases the components container built in InitializeComponent when disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built layout. The Pages array order (start, data, no-authorisation, timeout,
        /// code, error, success) is the wizard's forward order, which the Visible toggling
        /// elsewhere relies on. The page-change, help, button-layout, hyperlink and form-closing
        /// handlers are wired here, and the code box is marked required in the validation provider.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoAmlCreateAccountWizardView));
            this.uxWizard = new OpWizard();
            this.uxWizardPageRegistrationData1 = new WizardPage();
            this.uxConsentsLinePanel = new OpPanel();
            this.uxCompanyDataLinePanel = new OpPanel();
            this.uxDataHeaderLinePanel = new OpPanel();
            this.uxCompanyRegistrationTypeDropDown = new Controls.OpDropDown();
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
            this.opLabel4 = new OpLabel();
            this.opLabel3 = new OpLabel();
            this.opLabel2 = new OpLabel();
            this.opLabel1 = new OpLabel();
            this.uxGoToConfigLabel = new OpLabel();
            this.opLabel45 = new OpLabel();
            this.uxGoToDalnerixLabel = new OpLabel();
            this.uxWizardPageNoAuth_BROnClientDB = new WizardPage();
            this.opLabel5 = new OpLabel();
            this.opImage4 = new OpImage();
            this.opLabel6 = new OpLabel();
            this.opLabel7 = new OpLabel();
            this.uxBehaviorManager = new BehaviorManager(this.components);
            this.uxValidationProvider = new OpValidationProvider(this.components);
            ((ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((ISupportInitialize)(this.uxWizard)).BeginInit();
            this.uxWizard.SuspendLayout();
            this.uxWizardPageRegistrationData1.SuspendLayout();
            ((ISupportInitialize)(this.uxConsentsLinePanel)).BeginInit();
            ((ISupportInitialize)(this.uxCompanyDataLinePanel)).BeginInit();
            ((ISupportInitialize)(this.uxDataHeaderLinePanel)).BeginInit();
            ((ISupportInitialize)(this.uxCompanyRegistrationTypeDropDown.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxConsent3)).BeginInit();
            ((ISupportInitialize)(this.uxConsent3.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxUserPhoneTextBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxUserEMailTextBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxConsent4)).BeginInit();
            ((ISupportInitialize)(this.uxConsent4.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxConsent2)).BeginInit();
            ((ISupportInitialize)(this.uxConsent2.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxConsent1)).BeginInit();
            ((ISupportInitialize)(this.uxConsent1.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxUserSurnameTextBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.uxUserNameTextBox.Properties)).BeginInit();
            this.uxWizardPageTimeout.SuspendLayout();
            ((ISupportInitialize)(this.uxTimeoutImage)).BeginInit();
            this.uxWizardPageSuccess.SuspendLayout();
            ((ISupportInitialize)(this.uxSuccessImage)).BeginInit();
            this.uxWizardPageError.SuspendLayout();
            ((ISupportInitialize)(this.uxErrorImage)).BeginInit();
            this.uxWizardPageRegistrationCode.SuspendLayout();
            ((ISupportInitialize)(this.uxRegistrationCodeTextBox.Properties)).BeginInit();
            this.uxWizardPageStart.SuspendLayout();
            this.uxWizardPageNoAuth_BROnClientDB.SuspendLayout();
            ((ISupportInitialize)(this.opImage4)).BeginInit();
            ((ISupportInitialize)(this.uxBehaviorManager)).BeginInit();
            ((ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCompanyRegistrationTypeDropDown, ((string)(resources.GetObject("uxCompanyRegistrationTypeDropDown.StatusMessage"))));
            // 
            // uxRibbon
            // 
            this.uxRibbon.EmptyAreaImageOptions.ImagePadding = new Padding(26, 24, 26, 24);
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            this.uxRibbon.OptionsMenuMinWidth = 283;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DefaultBoolean.True;
            // 
            // uxWizard
            // 
            this.uxWizard.AllowHtmlText = true;
            this.uxWizard.Appearance.PageTitle.Font = ((Font)(resources.GetObject("uxWizard.Appearance.PageTitle.Font")));
            this.uxWizard.Appearance.PageTitle.Options.UseFont = true;
            resources.ApplyResources(this.uxWizard, "uxWizard");
            this.uxWizard.Controls.Add(value: this.uxWizardPageRegistrationData1);
            this.uxWizard.Controls.Add(value: this.uxWizardPageTimeout);
            this.uxWizard.Controls.Add(value: this.uxWizardPageSuccess);
            this.uxWizard.Controls.Add(value: this.uxWizardPageError);
            this.uxWizard.Controls.Add(value: this.uxWizardPageRegistrationCode);
            this.uxWizard.Controls.Add(value: this.uxWizardPageStart);
            this.uxWizard.Controls.Add(value: this.uxWizardPageNoAuth_BROnClientDB);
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
            this.uxWizard.SelectedPageChanging += new WizardPageChangingEventHandler(this.uxUxWizard_SelectedPageChanging);
            this.uxWizard.HelpClick += new WizardButtonClickEventHandler(this.uxWizard_HelpClick);
            this.uxWizard.CustomizeCommandButtons += new WizardCustomizeCommandButtonsEventHandler(this.uxWizard_CustomizeCommandButtons);
            // 
            // uxWizardPageRegistrationData1
            // 
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxConsentsLinePanel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxCompanyDataLinePanel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxDataHeaderLinePanel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxCompanyRegistrationTypeDropDown);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxCompanyTaxIdLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxConsent4_Label);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxConsent4Req);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxConsent3);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxConsentsHeaderLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxCompanyNameLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxCompanyRegistrationTypeRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxUserEMailRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxUserSurnameRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxUserPhoneTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxUserEMailTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxConsent3Req);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxConsent4);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxConsent2Req);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxConsent2);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxConsent1Req);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxConsent1);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxUserDataHeaderLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxUserSurnameTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxUserNameTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxUserNameRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxCompanyAddressLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxCompanyRegistrationTypeDropDownLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(value: this.uxCompanyDataHeaderLabel);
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
            this.uxConsent4_Label.HyperlinkClick += new HyperlinkClickEventHandler(uxLabel1_HyperlinkClick);
            // 
            // uxConsent4Req
            // 
            this.uxConsent4Req.Appearance.ForeColor = Color.Red;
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
            this.uxConsent3.Properties.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.uxConsent3.Properties.Caption = ((string)(resources.GetObject("uxConsent3.Properties.Caption")));
            // 
            // uxConsentsHeaderLabel
            // 
            this.uxConsentsHeaderLabel.Appearance.Font = ((Font)(resources.GetObject("uxConsentsHeaderLabel.Appearance.Font")));
            this.uxConsentsHeaderLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxConsentsHeaderLabel, "uxConsentsHeaderLabel");
            this.uxConsentsHeaderLabel.Name = "uxConsentsHeaderLabel";
            // 
            // uxCompanyNameLabel
            // 
            this.uxCompanyNameLabel.Appearance.Font = ((Font)(resources.GetObject("uxCompanyNameLabel.Appearance.Font")));
            this.uxCompanyNameLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxCompanyNameLabel, "uxCompanyNameLabel");
            this.uxCompanyNameLabel.Name = "uxCompanyNameLabel";
            // 
            // uxCompanyRegistrationTypeRequiredLabel
            // 
            this.uxCompanyRegistrationTypeRequiredLabel.Appearance.ForeColor = Color.Red;
            this.uxCompanyRegistrationTypeRequiredLabel.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxCompanyRegistrationTypeRequiredLabel, "uxCompanyRegistrationTypeRequiredLabel");
            this.uxCompanyRegistrationTypeRequiredLabel.Name = "uxCompanyRegistrationTypeRequiredLabel";
            // 
            // uxUserEMailRequiredLabel
            // 
            resources.ApplyResources(this.uxUserEMailRequiredLabel, "uxUserEMailRequiredLabel");
            this.uxUserEMailRequiredLabel.Appearance.ForeColor = Color.Red;
            this.uxUserEMailRequiredLabel.Appearance.Options.UseForeColor = true;
            this.uxUserEMailRequiredLabel.Name = "uxUserEMailRequiredLabel";
            // 
            // uxUserSurnameRequiredLabel
            // 
            resources.ApplyResources(this.uxUserSurnameRequiredLabel, "uxUserSurnameRequiredLabel");
            this.uxUserSurnameRequiredLabel.Appearance.ForeColor = Color.Red;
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
            this.uxUserEMailTextBox.Properties.NullValuePrompt = ((string)(resources.GetObject("uxUserEMailTextBox.Properties.NullValuePrompt")));
            // 
            // uxConsent3Req
            // 
            this.uxConsent3Req.Appearance.ForeColor = Color.Red;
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
            this.uxConsent4.Properties.Caption = ((string)(resources.GetObject("uxConsent4.Properties.Caption")));
            // 
            // uxConsent2Req
            // 
            this.uxConsent2Req.Appearance.ForeColor = Color.Red;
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
            this.uxConsent2.Properties.Caption = ((string)(resources.GetObject("uxConsent2.Properties.Caption")));
            // 
            // uxConsent1Req
            // 
            this.uxConsent1Req.Appearance.ForeColor = Color.Red;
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
            this.uxConsent1.Properties.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.uxConsent1.Properties.Caption = ((string)(resources.GetObject("uxConsent1.Properties.Caption")));
            // 
            // uxUserDataHeaderLabel
            // 
            resources.ApplyResources(this.uxUserDataHeaderLabel, "uxUserDataHeaderLabel");
            this.uxUserDataHeaderLabel.Appearance.Font = ((Font)(resources.GetObject("uxUserDataHeaderLabel.Appearance.Font")));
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
            this.uxUserNameRequiredLabel.Appearance.ForeColor = Color.Red;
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
            this.uxCompanyDataHeaderLabel.Appearance.Font = ((Font)(resources.GetObject("uxCompanyDataHeaderLabel.Appearance.Font")));
            this.uxCompanyDataHeaderLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxCompanyDataHeaderLabel, "uxCompanyDataHeaderLabel");
            this.uxCompanyDataHeaderLabel.Name = "uxCompanyDataHeaderLabel";
            // 
            // uxWizardPageTimeout
            // 
            this.uxWizardPageTimeout.Controls.Add(value: this.uxTimeoutApfinoDoesNotRespondLabel);
            this.uxWizardPageTimeout.Controls.Add(value: this.uxTimeoutImage);
            this.uxWizardPageTimeout.Controls.Add(value: this.uxTimeoutNoConnectionLabel);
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
            this.uxTimeoutNoConnectionLabel.Appearance.Font = ((Font)(resources.GetObject("uxTimeoutNoConnectionLabel.Appearance.Font")));
            this.uxTimeoutNoConnectionLabel.Appearance.Options.UseFont = true;
            this.uxTimeoutNoConnectionLabel.Appearance.Options.UseTextOptions = true;
            this.uxTimeoutNoConnectionLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxTimeoutNoConnectionLabel, "uxTimeoutNoConnectionLabel");
            this.uxTimeoutNoConnectionLabel.Name = "uxTimeoutNoConnectionLabel";
            // 
            // uxWizardPageSuccess
            // 
            this.uxWizardPageSuccess.Controls.Add(value: this.uxSuccessEMailLabel);
            this.uxWizardPageSuccess.Controls.Add(value: this.uxSuccessImage);
            this.uxWizardPageSuccess.Controls.Add(value: this.uxSuccessLabel);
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
            this.uxSuccessLabel.Appearance.Font = ((Font)(resources.GetObject("uxSuccessLabel.Appearance.Font")));
            this.uxSuccessLabel.Appearance.Options.UseFont = true;
            this.uxSuccessLabel.Appearance.Options.UseTextOptions = true;
            this.uxSuccessLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxSuccessLabel, "uxSuccessLabel");
            this.uxSuccessLabel.Name = "uxSuccessLabel";
            // 
            // uxWizardPageError
            // 
            this.uxWizardPageError.Controls.Add(value: this.uxErrorContactLabel);
            this.uxWizardPageError.Controls.Add(value: this.uxErrorImage);
            this.uxWizardPageError.Controls.Add(value: this.uxErrorLabel);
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
            this.uxErrorContactLabel.HyperlinkClick += new HyperlinkClickEventHandler(this.uxErrorContactLabel_HyperlinkClick);
            // 
            // uxErrorImage
            // 
            resources.ApplyResources(this.uxErrorImage, "uxErrorImage");
            this.uxErrorImage.Name = "uxErrorImage";
            this.uxErrorImage.TabStop = false;
            // 
            // uxErrorLabel
            // 
            this.uxErrorLabel.Appearance.Font = ((Font)(resources.GetObject("uxErrorLabel.Appearance.Font")));
            this.uxErrorLabel.Appearance.Options.UseFont = true;
            this.uxErrorLabel.Appearance.Options.UseTextOptions = true;
            this.uxErrorLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxErrorLabel, "uxErrorLabel");
            this.uxErrorLabel.Name = "uxErrorLabel";
            // 
            // uxWizardPageRegistrationCode
            // 
            this.uxWizardPageRegistrationCode.Controls.Add(value: this.uxEMailCodeInvaildCodeLabel);
            this.uxWizardPageRegistrationCode.Controls.Add(value: this.uxRegistrationCodeBottomLabel1);
            this.uxWizardPageRegistrationCode.Controls.Add(value: this.uxRegistrationCodeSendNewMailLabel);
            this.uxWizardPageRegistrationCode.Controls.Add(value: this.uxRegistrationCodeTextBox);
            this.uxWizardPageRegistrationCode.Controls.Add(value: this.uxEMailCodeTitleLabel);
            resources.ApplyResources(this.uxWizardPageRegistrationCode, "uxWizardPageRegistrationCode");
            this.uxWizardPageRegistrationCode.Name = "uxWizardPageRegistrationCode";
            // 
            // uxEMailCodeInvaildCodeLabel
            // 
            this.uxEMailCodeInvaildCodeLabel.AllowHtmlString = true;
            this.uxEMailCodeInvaildCodeLabel.Appearance.ForeColor = Color.Red;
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
            this.uxWizardPageStart.Controls.Add(value: this.opLabel4);
            this.uxWizardPageStart.Controls.Add(value: this.opLabel3);
            this.uxWizardPageStart.Controls.Add(value: this.opLabel2);
            this.uxWizardPageStart.Controls.Add(value: this.opLabel1);
            this.uxWizardPageStart.Controls.Add(value: this.uxGoToConfigLabel);
            this.uxWizardPageStart.Controls.Add(value: this.opLabel45);
            this.uxWizardPageStart.Controls.Add(value: this.uxGoToDalnerixLabel);
            resources.ApplyResources(this.uxWizardPageStart, "uxWizardPageStart");
            this.uxWizardPageStart.Name = "uxWizardPageStart";
            // 
            // opLabel4
            // 
            this.opLabel4.AllowHtmlString = true;
            this.opLabel4.Appearance.Options.UseTextOptions = true;
            this.opLabel4.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel4, "opLabel4");
            this.opLabel4.Name = "opLabel4";
            // 
            // opLabel3
            // 
            this.opLabel3.AllowHtmlString = true;
            this.opLabel3.Appearance.Font = ((Font)(resources.GetObject("opLabel3.Appearance.Font")));
            this.opLabel3.Appearance.Options.UseFont = true;
            this.opLabel3.Appearance.Options.UseTextOptions = true;
            this.opLabel3.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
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
            this.opLabel1.AllowHtmlString = true;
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
            this.uxGoToConfigLabel.HyperlinkClick += new HyperlinkClickEventHandler(this.LinkLabel2_LinkClicked);
            // 
            // opLabel45
            // 
            this.opLabel45.AllowHtmlString = true;
            this.opLabel45.Appearance.Font = ((Font)(resources.GetObject("opLabel45.Appearance.Font")));
            this.opLabel45.Appearance.Options.UseFont = true;
            this.opLabel45.Appearance.Options.UseTextOptions = true;
            this.opLabel45.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel45, "opLabel45");
            this.opLabel45.Name = "opLabel45";
            // 
            // uxGoToDalnerixLabel
            // 
            this.uxGoToDalnerixLabel.AllowHtmlString = true;
            this.uxGoToDalnerixLabel.Appearance.Options.UseTextOptions = true;
            this.uxGoToDalnerixLabel.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToDalnerixLabel, "uxGoToDalnerixLabel");
            this.uxGoToDalnerixLabel.Name = "uxGoToDalnerixLabel";
            this.uxGoToDalnerixLabel.HyperlinkClick += new HyperlinkClickEventHandler(this.LinkLabel5_LinkClicked);
            // 
            // uxWizardPageNoAuth_BROnClientDB
            // 
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(value: this.opLabel5);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(value: this.opImage4);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(value: this.opLabel6);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(value: this.opLabel7);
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
            this.opLabel6.HyperlinkClick += new HyperlinkClickEventHandler(this.uxLabel1_LinkClicked);
            // 
            // opLabel7
            // 
            this.opLabel7.Appearance.Font = ((Font)(resources.GetObject("opLabel7.Appearance.Font")));
            this.opLabel7.Appearance.Options.UseFont = true;
            this.opLabel7.Appearance.Options.UseTextOptions = true;
            this.opLabel7.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(this.opLabel7, "opLabel7");
            this.opLabel7.Name = "opLabel7";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(value: this.uxWizard);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((Icon)(resources.GetObject("ApfinoAmlCreateAccountWizardView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ApfinoAmlCreateAccountWizardView";
            this.FormClosing += new FormClosingEventHandler(this.ApfinoWizardAMLView_FormClosing);
            this.Controls.SetChildIndex(this.uxWizard, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((ISupportInitialize)(this.uxRibbon)).EndInit();
            ((ISupportInitialize)(this.uxWizard)).EndInit();
            this.uxWizard.ResumeLayout(false);
            this.uxWizardPageRegistrationData1.ResumeLayout(false);
            this.uxWizardPageRegistrationData1.PerformLayout();
            ((ISupportInitialize)(this.uxConsentsLinePanel)).EndInit();
            ((ISupportInitialize)(this.uxCompanyDataLinePanel)).EndInit();
            ((ISupportInitialize)(this.uxDataHeaderLinePanel)).EndInit();
            ((ISupportInitialize)(this.uxCompanyRegistrationTypeDropDown.Properties)).EndInit();
            ((ISupportInitialize)(this.uxConsent3.Properties)).EndInit();
            ((ISupportInitialize)(this.uxConsent3)).EndInit();
            ((ISupportInitialize)(this.uxUserPhoneTextBox.Properties)).EndInit();
            ((ISupportInitialize)(this.uxUserEMailTextBox.Properties)).EndInit();
            ((ISupportInitialize)(this.uxConsent4.Properties)).EndInit();
            ((ISupportInitialize)(this.uxConsent4)).EndInit();
            ((ISupportInitialize)(this.uxConsent2.Properties)).EndInit();
            ((ISupportInitialize)(this.uxConsent2)).EndInit();
            ((ISupportInitialize)(this.uxConsent1.Properties)).EndInit();
            ((ISupportInitialize)(this.uxConsent1)).EndInit();
            ((ISupportInitialize)(this.uxUserSurnameTextBox.Properties)).EndInit();
            ((ISupportInitialize)(this.uxUserNameTextBox.Properties)).EndInit();
            this.uxWizardPageTimeout.ResumeLayout(false);
            this.uxWizardPageTimeout.PerformLayout();
            ((ISupportInitialize)(this.uxTimeoutImage)).EndInit();
            this.uxWizardPageSuccess.ResumeLayout(false);
            this.uxWizardPageSuccess.PerformLayout();
            ((ISupportInitialize)(this.uxSuccessImage)).EndInit();
            this.uxWizardPageError.ResumeLayout(false);
            this.uxWizardPageError.PerformLayout();
            ((ISupportInitialize)(this.uxErrorImage)).EndInit();
            this.uxWizardPageRegistrationCode.ResumeLayout(false);
            this.uxWizardPageRegistrationCode.PerformLayout();
            ((ISupportInitialize)(this.uxRegistrationCodeTextBox.Properties)).EndInit();
            this.uxWizardPageStart.ResumeLayout(false);
            this.uxWizardPageStart.PerformLayout();
            this.uxWizardPageNoAuth_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageNoAuth_BROnClientDB.PerformLayout();
            ((ISupportInitialize)(this.opImage4)).EndInit();
            ((ISupportInitialize)(this.uxBehaviorManager)).EndInit();
            ((ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The seven wizard pages below are the targets that the navigation code shows, hides and
        /// selects by reference.
        /// </summary>
        private OpWizard uxWizard;
        private WizardPage uxWizardPageRegistrationData1;
        private WizardPage uxWizardPageTimeout;
        private WizardPage uxWizardPageRegistrationCode;
        private WizardPage uxWizardPageSuccess;
        private WizardPage uxWizardPageError;
        private OpValidationProvider uxValidationProvider;
        private BehaviorManager uxBehaviorManager;

        #endregion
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
        private OpLabel uxErrorContactLabel;
        private OpImage uxErrorImage;
        private OpLabel uxErrorLabel;
        /// <summary>
        /// Red message shown only after a rejected code and hidden again when a new code is
        /// requested.
        /// </summary>
        private OpLabel uxEMailCodeInvaildCodeLabel;
        private OpLabel uxRegistrationCodeBottomLabel1;
        private OpLabel uxRegistrationCodeSendNewMailLabel;
        private OpTextBox uxRegistrationCodeTextBox;
        private OpLabel uxEMailCodeTitleLabel;
        private WizardPage uxWizardPageStart;
        private OpLabel opLabel4;
        private OpLabel opLabel3;
        private OpLabel opLabel2;
        private OpLabel opLabel1;
        private OpLabel uxGoToConfigLabel;
        private OpLabel opLabel45;
        private OpLabel uxGoToDalnerixLabel;
        private Controls.OpDropDown uxCompanyRegistrationTypeDropDown;
        private OpLabel uxCompanyTaxIdLabel;
        private OpLabel uxConsentsHeaderLabel;
        private OpLabel uxCompanyNameLabel;
        private OpLabel uxCompanyRegistrationTypeRequiredLabel;
        private OpLabel uxUserEMailRequiredLabel;
        private OpLabel uxUserSurnameRequiredLabel;
        private OpTextBox uxUserPhoneTextBox;
        private OpTextBox uxUserEMailTextBox;
        private OpPanel uxConsentsLinePanel;
        private OpPanel uxCompanyDataLinePanel;
        private OpPanel uxDataHeaderLinePanel;
        private OpCheckBox uxConsent3;
        private OpLabel uxConsent4Req;
        /// <summary>
        /// Shows the text of an information-only fourth consent in place of the fourth check box;
        /// when visible, that consent's id is always sent.
        /// </summary>
        private OpLabel uxConsent4_Label;
        /// <summary>
        /// The only page left visible when the accounting office works on the client database.
        /// </summary>
        private WizardPage uxWizardPageNoAuth_BROnClientDB;
        private OpLabel opLabel5;
        private OpImage opImage4;
        private OpLabel opLabel6;
        private OpLabel opLabel7;
    }
}
