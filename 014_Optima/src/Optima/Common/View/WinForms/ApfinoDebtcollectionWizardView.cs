/*
 * Runs a wizard form that hands either one invoice (DokumentHaMag) or a set of invoice IDs
 * (DokumentyHaMagIDs) to a debt-collection service through a presenter. OnLoad picks the start
 * page from the stored exchange key and the account, contract and authorisation checks.
 * SelectedPageChanging then drives every forward step: typing a key, retrying a rejected key,
 * fetching case conditions into the conditions page, and sending the case. Shared fields
 * (_isExchangeKeyCorrect, _isAccountingOfficeOnClientDB, _haveActiveContract, checkStatus, _abort,
 * _success) carry results between the handlers, and result pages are reached by switching their
 * Visible flag rather than by a fixed sequence. The caller must set the invoice data, CaseLp and
 * CasesCount before the form loads, and can read Success and Abort afterwards.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraWizard;
using DevExpress.XtraEditors.DXErrorProvider;


using Optima.Common.View.Presenters;
using Optima.Common.Logic.Apfino;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Components.Validation.Rule;

using Documents;
using log4net;
using ApfinoService.Model;
#endregion

namespace Optima.Common.View.WinForms
{

    /// <summary>
    /// The two attributes tag the form with its procedure and view identifiers. The class
    /// implements IApfinoWizardView, and the presenter built in the second constructor receives
    /// this instance as its view.
    /// </summary>
    [Procedure(Optima.Common.ProcedureId.ApfinoDebtcollectionWizardView)]
    [View(ViewId.ApfinoDebtcollectionWizardView)]
    public class ApfinoDebtcollectionWizardView : OpForm, IApfinoWizardView
    {

        /// <summary>
        /// Set to true only by SetCase, after GoCase returns with no error status. The Pomin button
        /// resets it to false.
        /// </summary>
        private bool _success;
        /// <summary>
        /// Starts true in both constructors, so closing the form without any clearing action
        /// reports an abort. It is cleared by Finish, by the Pomin button, and by Cancel on pages
        /// outside the key, contract, auth and timeout group. A missing-authorisation status sets
        /// it back to true.
        /// </summary>
        private bool _abort;
        /// <summary>
        /// Stays null when the parameterless constructor is used. OnLoad, the hyperlink handlers,
        /// GetMoneyValue and every service call dereference it, so a working form needs the second
        /// constructor.
        /// </summary>
        private Optima.Common.View.Presenters.ApfinoDebtcollectionWizardPresenter _presenter;

        /// <summary>
        /// A non-null value selects the single-invoice path in GetConditions and SetCase. When it
        /// is null, DokumentyHaMagIDs is used instead.
        /// </summary>
        public CDNHlmn.DokumentHaMag DokumentHaMag { get; set; }
        public int[] DokumentyHaMagIDs { get; set; }
        /// <summary>
        /// CasesCount above 1 shows the Pomin button on the conditions page. CaseLp equal to 1 is
        /// the only case that runs the key and contract checks in OnLoad. Both values fill the page
        /// titles.
        /// </summary>
        public int CasesCount { get; set; }
        public int CaseLp { get; set; }

        public bool Success { get { return _success; } }
        public bool Abort { get { return _abort; } }

        private Optima.Common.Logic.Apfino.ApfinoOptimaWrapper _apfinoOptimaWrapper = null;
        /// <summary>
        /// These three flags are written only through the out parameters of
        /// CheckAccountAndContractAndAuth, and they decide which page follows a key check.
        /// </summary>
        private bool _isExchangeKeyCorrect = false;
        private bool _isAccountingOfficeOnClientDB = false;
        private bool _haveActiveContract = false;

        /// <summary>
        /// Stays null unless a conditions response carries a terms Id that is not empty. Later
        /// responses without terms do not clear it, so an earlier term survives.
        /// </summary>
        private ApfinoTerm _apfinoTerm = null;
        /// <summary>
        /// Rebuilt from scratch whenever SetTextValues gets a non-null response. SetCase passes it
        /// on together with the three consent check states.
        /// </summary>
        private List<ApfinoConsent> _apfinoConsentIs = null;

        /// <summary>
        /// Set to true for as long as CheckAccountAndContractAndAuth runs. Any page change raised
        /// during that call returns early from the key branches, so the key is not checked again
        /// from inside itself.
        /// </summary>
        private bool _doNotCheckCheck = false;
        /// <summary>
        /// Read only in the branch for arriving at the conditions page. Forward navigation there
        /// goes ahead only while this is false.
        /// </summary>
        private bool _state = false;
        private static readonly ILog _log = LogManager.GetLogger(typeof(ApfinoDebtcollectionWizardView));
        /// <summary>
        /// Set to true for the whole of OnLoad, so that SelectedPageChanging ignores the
        /// SelectedPage assignments made while the start page is chosen.
        /// </summary>
        private bool needLoadStep2 = false;
        /// <summary>
        /// An extra wizard button created in OnLoad and placed by CustomizeCommandButtons. Clicking
        /// it closes the form and skips this case of a batch.
        /// </summary>
        private DevExpress.XtraWizard.WizardButton extNextButton;
        /// <summary>
        /// Reset to false at the start of each GetConditions call and set to true once conditions
        /// arrive. For exceptions, SetWizardToLastPage uses it to choose between the
        /// conditions-error page and the sending-error page.
        /// </summary>
        private bool checkStatus = false;

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private Optima.Common.View.WinForms.Controls.OpWizard wizard;
        /// <summary>
        /// The wizard steps through its pages in the order given to Pages.AddRange in
        /// InitializeComponent, not the order these fields are declared in. Hidden pages are
        /// skipped, which is why the handlers switch Visible on and off.
        /// </summary>
        private DevExpress.XtraWizard.WizardPage uxWizardPageSetExchangeKey;
        private DevExpress.XtraWizard.WizardPage uxWizardPageInvalidExchangeKey;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoContract;
        private DevExpress.XtraWizard.WizardPage uxWizardPageCaseConditions;
        private DevExpress.XtraWizard.WizardPage uxWizardPageTimeout;
        private DevExpress.XtraWizard.WizardPage uxWizardPageCaseRejected;
        private DevExpress.XtraWizard.WizardPage uxWizardPageCaseAlreadySent;
        private DevExpress.XtraWizard.WizardPage uxWizardPageCaseSentOK;
        /// <summary>
        /// Carries the required flags for both key boxes, the Critical phone rule added in OnLoad
        /// and the Warning e-mail rule added in SetTextValues.
        /// </summary>
        private Optima.Common.View.WinForms.Components.OpValidationProvider validationProvider;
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
        private OpLabel opLabel13;
        private OpLabel opLabel14;
        /// <summary>
        /// A red marker shown next to the terms box once terms arrive. IsAnyConsentRejected checks
        /// only the terms box's own visibility, not this marker.
        /// </summary>
        private OpLabel uxTermsReq;
        private OpCheckBox uxTerms;
        /// <summary>
        /// Each consent marker is shown only for a required consent. IsAnyConsentRejected treats a
        /// consent box as mandatory only while both the box and its marker are visible.
        /// </summary>
        private OpLabel uxConsentReq3;
        private OpCheckBox uxConsent3;
        private OpLabel uxConsentReq2;
        private OpCheckBox uxConsent2;
        private OpLabel uxConsentReq1;
        private OpCheckBox uxConsent1;
        private OpLabel opLabel3;
        private OpLabel uxPredictedFee;
        private OpLabel uxAmountToRecover1;
        private OpLabel uxAmountToRecover;
        private OpLabel opLabel15;
        private OpLabel opLabel16;
        /// <summary>
        /// Limited to 200 characters by the designer settings. It is cleared on every SetTextValues
        /// call and sent as the case comment.
        /// </summary>
        private OpTextArea uxComment;
        private OpLabel opLabel17;
        private OpLabel opLabel18;
        private OpLabel opLabel19;
        private OpTextBox uxCustomerPhone;
        private OpLabel opLabel21;
        private OpTextBox uxCustomerEMail;
        private OpLabel opLabel23;
        private OpLabel uxCustomerTIN;
        private OpLabel CustomerTIN;
        private OpLabel uxCustomerZipCodeAndCity;
        private OpLabel uxCustomerStreetAndNumbers;
        private OpLabel uxCustomerName;
        private OpLabel opLabel24;
        private OpLabel opLabel25;
        private OpLabel opLabel2;
        private OpImage opImage3;
        private OpLabel opLabel26;
        private OpLabel opLabel4;
        private OpImage opImage4;
        private OpLabel opLabel5;
        private OpLabel opLabel27;
        private OpLabel opLabel6;
        private OpImage opImage5;
        private OpLabel opLabel28;
        private OpLabel opLabel29;
        private OpLabel opLabel7;
        private OpImage opImage6;
        private OpLabel opLabel30;
        private OpLabel opLabel31;
        private DevExpress.XtraWizard.WizardPage uxWizardPageConditionsError;
        private OpLabel uxContactUsLabel;
        private OpImage opImage7;
        private OpLabel opLabel32;
        private OpLabel opLabel33;
        private DevExpress.XtraWizard.WizardPage uxWizardPageSendingError;
        private OpLabel opLabel34;
        private OpImage opImage8;
        private OpLabel opLabel35;
        private OpLabel opLabel36;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoAuth_BROnClientDB;
        private OpImage opImage10;
        private OpLabel opLabel22;
        private OpLabel opLabel20;
        #endregion

        /// <summary>
        /// Leaves the presenter and the wrapper null. Only the second constructor creates them.
        /// </summary>
        public ApfinoDebtcollectionWizardView()
        {
            this._success = false;
            // Starting with abort set means an exit by any path that does not clear it counts as
            // an abort.
            this._abort = true;
            this._presenter = null;
            this._apfinoOptimaWrapper = null;
            this._isExchangeKeyCorrect = false;
            this._isAccountingOfficeOnClientDB = false;
            this._haveActiveContract = false;
            this._apfinoTerm = null;
            this._apfinoConsentIs = null;
            this._doNotCheckCheck = false;
            this._state = false;
            this.checkStatus = false;
            this.components = null;
            // The designer-built pages and controls must exist before OnLoad touches them.
            this.InitializeComponent();
        }

        /// <summary>
        /// The view used at run time. It takes the view context for the base form and the wrapper
        /// that the presenter and the key checks share.
        /// </summary>
        public ApfinoDebtcollectionWizardView(ViewContext _context, Optima.Common.Logic.Apfino.ApfinoOptimaWrapper _apfinoOptimaWrapper)
            : base(_context)
        {
            this._success = false;
            this._abort = true;
            this._presenter = null;
            this._apfinoOptimaWrapper = null;
            this._isExchangeKeyCorrect = false;
            this._isAccountingOfficeOnClientDB = false;
            this._haveActiveContract = false;
            this._apfinoTerm = null;
            this._apfinoConsentIs = null;
            this._doNotCheckCheck = false;
            this._state = false;
            this.checkStatus = false;
            this.components = null;
            this.InitializeComponent();
            // The wrapper is assigned only after InitializeComponent, and the presenter is created
            // last. It receives this view, the wrapper and the class-wide logger.
            this._apfinoOptimaWrapper = _apfinoOptimaWrapper;
            this._presenter = new Optima.Common.View.Presenters.ApfinoDebtcollectionWizardPresenter(this, this._apfinoOptimaWrapper, _log);
        }

        /// <summary>
        /// Chooses the start page before the form is shown. A batch is run as one form per case,
        /// numbered by CaseLp out of CasesCount.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Keeps SelectedPageChanging from running its navigation rules for the programmatic
            // page changes below.
            this.needLoadStep2 = true;
            // The log line differs by mode: for a batch it records the number of IDs, and for a
            // single invoice it records the document's full number.
            if (this.DokumentyHaMagIDs != null) /* wywołanie gotówkowej windykacji dla wielu faktur na raz z poziomu ekranu zestawienia faktur */
                _log.Info(string.Format("Debtcollection Wizard for table of {0} invoice(s). Case {1} / {2}.", this.DokumentyHaMagIDs.Length, this.CaseLp, this.CasesCount));
            else /* wywołanie gotówkowej windykacji dla jednej faktury z poziomu panelu Płatności - zestawienie faktur oraz z poziomu innych program - formy zaawansowanej */
                _log.Info(string.Format("Debtcollection Wizard for one invoice {0}. Case {1} / {2}.", ((CDNHlmn.IDokumentHaMag)this.DokumentHaMag)?.NumerPelny, this.CaseLp, this.CasesCount));

            // The base form is loaded first. The wizard pages are then adjusted before they become
            // visible.
            base.OnLoad(e);

            // WIDOK STARTOWY i inf. o kolejności faktur w przypadku wielu faktur

            try
            {
                // Created hidden. CustomizeCommandButtons later sets its size, position and
                // per-page visibility, showing it only on the conditions page of a batch.
                this.extNextButton = new WizardButton(this.wizard);
                this.extNextButton.Visible = false;
                this.extNextButton.SetText(ApfinoResources.Pomin);
                this.extNextButton.TabIndex = 2;
                this.extNextButton.Click += ExtNextButton_Click;

                // All result pages start hidden, so Next cannot land on them until a status or
                // exception turns one on.
                this.uxWizardPageNoAuth_BROnClientDB.Visible = false; // tak na początek, żeby nie było efektu "migania" okna
                this.uxWizardPageTimeout.Visible = false;
                this.uxWizardPageCaseRejected.Visible = false;
                this.uxWizardPageConditionsError.Visible = false;
                this.uxWizardPageSendingError.Visible = false;
                this.uxWizardPageCaseAlreadySent.Visible = false;

                // Only the first case of a batch checks the key, contract and authorisation. Later
                // cases hide the key pages and go straight to fetching conditions.
                if (this.CaseLp == 1) /* to jest pierwsza faktura z tabeli zaznaczonych, na której wciśnięto przycisk Windykacja Apfino */
                {
                    if (!this._presenter.ExchangeKeyIsEmpty)
                    {
                        this.uxWizardPageSetExchangeKey.Visible = false;
                        // An empty string is passed as the key here, unlike in the key-page
                        // branches, which pass the typed text.
                        this.CheckAccountAndContractAndAuth("", out this._isExchangeKeyCorrect, out this._isAccountingOfficeOnClientDB, out this._haveActiveContract);
                        if (this._isExchangeKeyCorrect) this.uxWizardPageInvalidExchangeKey.Visible = false;
                        if (this._isAccountingOfficeOnClientDB) this.uxWizardPageNoContract.Visible = false;

                        // An active contract jumps straight to the NoAuth_BROnClientDB page. For
                        // example, flags true, true, true lead there, while true, true, false
                        // fetch conditions. With true, false, false neither branch runs and no
                        // page is selected explicitly.
                        if (this._haveActiveContract)
                        {
                            this.uxWizardPageSetExchangeKey.Visible = false;
                            this.uxWizardPageInvalidExchangeKey.Visible = false;
                            this.uxWizardPageNoContract.Visible = false;
                            BaseWizardPage finalPage = this.uxWizardPageNoAuth_BROnClientDB;
                            finalPage.Visible = true;
                            this.wizard.SelectedPage = finalPage;
                        }
                        else if (this._isExchangeKeyCorrect && this._isAccountingOfficeOnClientDB && !this._haveActiveContract)
                        {
                            BaseWizardPage nextPageToGo;
                            // The return value is ignored. The out page is either the conditions
                            // page, filled in by SetTextValues, or an error page already made
                            // visible by GetConditions.
                            this._areConditionsReceiveCorrect(out nextPageToGo);
                            if (nextPageToGo != null) this.wizard.SelectedPage = nextPageToGo;
                        }
                    }
                    else
                    {
                        _log.Debug("  Null secret...");

                        // With no stored key, only this flag can skip the key page. Otherwise the
                        // key page stays visible so the user can type a key.
                        if (this._apfinoOptimaWrapper.IsAccountingOfficeOnClientDB == true)
                        {
                            this.uxWizardPageSetExchangeKey.Visible = false;
                            this.uxWizardPageInvalidExchangeKey.Visible = false;
                            this.uxWizardPageNoContract.Visible = false;
                            BaseWizardPage finalPage = this.uxWizardPageNoAuth_BROnClientDB;
                            finalPage.Visible = true;
                            this.wizard.SelectedPage = finalPage;
                        }
                    }
                }
                else /* wywołanie gotówkowej windykacji dla wielu faktur na raz z poziomu ekranu zestawienia faktur */
                {                   
                    // Later cases of a batch assume the first case passed the key and contract
                    // checks. All three key and contract pages are hidden before the conditions
                    // are fetched.
                    this.uxWizardPageSetExchangeKey.Visible = false;
                    this.uxWizardPageInvalidExchangeKey.Visible = false;
                    this.uxWizardPageNoContract.Visible = false;
                    BaseWizardPage nextPageToGo;
                    this._areConditionsReceiveCorrect(out nextPageToGo);
                    if (nextPageToGo != null) this.wizard.SelectedPage = nextPageToGo;
                }
            }
            catch(Exception)
            {
                // Any exception while choosing the start page closes the form. _abort keeps its
                // current value, which is true at this point.
                this.Close();
            }

            // Every page gets the same title, formatted with CaseLp and CasesCount as arguments 0
            // and 1.
            this.uxWizardPageSetExchangeKey.Text = string.Format(ApfinoResources.PrzekazApraweIzN, this.CaseLp, this.CasesCount);
            this.uxWizardPageInvalidExchangeKey.Text = string.Format(ApfinoResources.PrzekazApraweIzN, this.CaseLp, this.CasesCount);
            this.uxWizardPageNoContract.Text = string.Format(ApfinoResources.PrzekazApraweIzN, this.CaseLp, this.CasesCount);
            this.uxWizardPageCaseConditions.Text = string.Format(ApfinoResources.PrzekazApraweIzN, this.CaseLp, this.CasesCount);
            this.uxWizardPageConditionsError.Text = string.Format(ApfinoResources.PrzekazApraweIzN, this.CaseLp, this.CasesCount);
            this.uxWizardPageNoAuth_BROnClientDB.Text = string.Format(ApfinoResources.PrzekazApraweIzN, this.CaseLp, this.CasesCount);
            this.uxWizardPageTimeout.Text = string.Format(ApfinoResources.PrzekazApraweIzN, this.CaseLp, this.CasesCount);
            this.uxWizardPageCaseRejected.Text = string.Format(ApfinoResources.PrzekazApraweIzN, this.CaseLp, this.CasesCount);
            this.uxWizardPageCaseAlreadySent.Text = string.Format(ApfinoResources.PrzekazApraweIzN, this.CaseLp, this.CasesCount);
            this.uxWizardPageSendingError.Text = string.Format(ApfinoResources.PrzekazApraweIzN, this.CaseLp, this.CasesCount);
            this.uxWizardPageCaseSentOK.Text = string.Format(ApfinoResources.PrzekazApraweIzN, this.CaseLp, this.CasesCount);

            // Cancel and Finish handlers are attached here rather than in the designer code, after
            // the start page has been selected.
            this.wizard.CancelClick += new System.ComponentModel.CancelEventHandler(this.wizard_CancelClick);
            this.wizard.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizard_FinishClick);

            // The phone rule is set to Critical, while the e-mail rule added in SetTextValues uses
            // Warning.
            OpApfinoPhponeValidationRule phoneValidationRule = new OpApfinoPhponeValidationRule();
            phoneValidationRule.ErrorType = ErrorType.Critical;

            this.validationProvider.SetValidationRule(this.uxCustomerPhone, phoneValidationRule);

            // From here on, page changes go through the navigation rules in SelectedPageChanging.
            this.needLoadStep2 = false;
        }

        /// <summary>
        /// Routes every forward step by the page being left: the key page, the retry-key page,
        /// arrival at the conditions page, or leaving the conditions page to send. Setting e.Page
        /// redirects the step, and setting e.Cancel keeps the current page.
        /// </summary>
        private void wizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            if (this.needLoadStep2) return;

            if (e.PrevPage == uxWizardPageSetExchangeKey)
            {
                if (e.Direction == Direction.Forward)
                {
                    // An empty key blocks the step and puts focus back in the box.
                    if (string.IsNullOrEmpty(this.uxExchangeKey.Text))
                    {
                        e.Cancel = true;
                        uxExchangeKey.Select();
                    }
                    else
                    {
                        if (this._doNotCheckCheck) return;
                        try
                        {
                            // Loads the secret and client ID for the typed key before the checks
                            // run. If this or the checks throw, the error is only logged and
                            // e.Page keeps the page the wizard proposed.
                            this._apfinoOptimaWrapper.GetSecretAndClientID(this.uxExchangeKey.Text);
                            this.CheckAccountAndContractAndAuth(this.uxExchangeKey.Text, out this._isExchangeKeyCorrect, out this._isAccountingOfficeOnClientDB, out this._haveActiveContract);

                            if (this._isExchangeKeyCorrect) this.uxWizardPageInvalidExchangeKey.Visible = false;

                            // A correct key without the accounting-office flag shows the
                            // NoContract page, which has no Next button.
                            if (this._isExchangeKeyCorrect && !this._isAccountingOfficeOnClientDB)
                            {
                                this.uxWizardPageNoContract.Visible = true;
                                e.Page = uxWizardPageNoContract;
                            }
                            else if (this._isExchangeKeyCorrect && this._isAccountingOfficeOnClientDB && !this._haveActiveContract)
                            {
                                this.uxWizardPageNoContract.Visible = false;
                                BaseWizardPage nextPageToGo;
                                this._areConditionsReceiveCorrect(out nextPageToGo);
                                if (nextPageToGo != null) e.Page = nextPageToGo;
                                else e.Cancel = true;
                            }
                            else if (this._haveActiveContract)
                            {
                                this.uxWizardPageInvalidExchangeKey.Visible = false;
                                this.uxWizardPageNoContract.Visible = false;
                                BaseWizardPage finalPage = this.uxWizardPageNoAuth_BROnClientDB;
                                finalPage.Visible = true;
                                e.Page = finalPage;
                            }
                        }
                        catch (Exception ex)
                        {
                            _log.Error("Błąd wizarda ApfinoDebtcollectionWizard", ex);
                        }
                    }
                }
            }
            else if (e.PrevPage == uxWizardPageInvalidExchangeKey)
            {
                if (e.Direction == Direction.Forward)
                {
                    // Same checks as the first key page, but using the second key box.
                    if (string.IsNullOrEmpty(this.uxExchangeKey2.Text))
                    {
                        this.uxExchangeKey2.Select();
                        e.Cancel = true;
                    }
                    else
                    {
                        if (this._doNotCheckCheck) return;
                        try
                        {
                            // Here a failure to load the secret cancels the step, so the user
                            // stays on the retry page instead of moving on.
                            try
                            {
                                this._apfinoOptimaWrapper.GetSecretAndClientID(this.uxExchangeKey2.Text);
                            }
                            catch (Exception ex)
                            {
                                _log.Error("Błąd wizarda ApfinoDebtcollectionWizard", ex);
                                e.Cancel = true;
                                return;
                            }

                            this.CheckAccountAndContractAndAuth(this.uxExchangeKey2.Text, out this._isExchangeKeyCorrect, out this._isAccountingOfficeOnClientDB, out this._haveActiveContract);

                            // A key that is still wrong keeps the user on this page with focus in
                            // the key box.
                            if (!this._isExchangeKeyCorrect)
                            {
                                this.uxExchangeKey2.Select();
                                e.Cancel = true;
                                return;
                            }

                            if (this._isExchangeKeyCorrect && !this._isAccountingOfficeOnClientDB)
                            {
                                this.uxWizardPageNoContract.Visible = true;
                                e.Page = uxWizardPageNoContract;
                            }
                            else if (this._isExchangeKeyCorrect && this._isAccountingOfficeOnClientDB && !this._haveActiveContract)
                            {
                                this.uxWizardPageNoContract.Visible = false;
                                BaseWizardPage nextPageToGo;
                                this._areConditionsReceiveCorrect(out nextPageToGo);
                                if (nextPageToGo != null) e.Page = nextPageToGo;
                                else e.Cancel = true;
                            }
                            else if (this._haveActiveContract)
                            {
                                this.uxWizardPageInvalidExchangeKey.Visible = false;
                                this.uxWizardPageNoContract.Visible = false;
                                BaseWizardPage finalPage = this.uxWizardPageNoAuth_BROnClientDB;
                                finalPage.Visible = true;
                                e.Page = finalPage;
                            }
                        }
                        catch (Exception ex)
                        {
                            _log.Error("Błąd wizarda ApfinoFactoringWizard", ex);
                        }
                    }
                }
            }
            else if (e.Page == uxWizardPageCaseConditions)
            {
                if (e.Direction == Direction.Forward)
                {
                    BaseWizardPage nextPageToGo;
                    this._areConditionsReceiveCorrect(out nextPageToGo);
                    if (nextPageToGo != null && _state == false) e.Page = nextPageToGo;
                    else e.Cancel = true;
                }
            }
            else if(e.PrevPage == uxWizardPageCaseConditions)
            {
                if (e.Direction == Direction.Forward)
                {
                    // A false result means a required box is unchecked. That box already has
                    // focus, so the step is simply cancelled.
                    if (this.IsAnyConsentRejected() == false)                     
                        e.Cancel = true;
                    else
                    {
                        BaseWizardPage nextPageToGo;
                        // A null page means the send failed without an exception and with a status
                        // outside the mapped set. In that case SetWizardToLastPage has already
                        // asked the form to close.
                        this._wasCaseSentCorrect(out nextPageToGo);
                        if (nextPageToGo != null) e.Page = nextPageToGo;
                        else e.Cancel = true;
                    }                    
                }
            }
        }

        /// <summary>
        /// Puts focus in the key box of whichever key page has just been shown.
        /// </summary>
        private void wizard_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            // BeginInvoke queues the focus call on the UI thread, so it runs after the page switch
            // has finished.
            if (e.Page == this.uxWizardPageSetExchangeKey)
                this.BeginInvoke(new System.Action(() => { this.uxExchangeKey.Select(); }));
            else if(e.Page == this.uxWizardPageInvalidExchangeKey)
            {
                if (this.uxWizardPageInvalidExchangeKey.Visible == true)
                    this.uxExchangeKey2.Select();
            }
        }

        /// <summary>
        /// Returns false and focuses the first unchecked mandatory box, checking in the order
        /// terms, consent 1, 2, 3. It returns true when all are checked. Example: terms checked and
        /// consent 1 visible, required and unchecked gives focus on consent 1 and false.
        /// </summary>
        private bool IsAnyConsentRejected()
        {
           if(this.uxTerms.Visible && this.uxTerms.Checked == false)
            {
                this.uxTerms.Select();
                return false;
            }
           else if(this.uxConsent1.Visible && this.uxConsentReq1.Visible && this.uxConsent1.Checked == false)
            {
                this.uxConsent1.Select();
                return false;
            }
            else if(this.uxConsent2.Visible && this.uxConsentReq2.Visible && this.uxConsent2.Checked == false)
            {
                this.uxConsent2.Select();
                return false;
            }
            else if (this.uxConsent3.Visible && this.uxConsentReq3.Visible && this.uxConsent3.Checked == false)
            {
                this.uxConsent3.Select();
                return false;
            }
            return true;
        }

        private void uxTerms_HyperlinkClick(object s, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // Attached in SetTextValues only when the term has a URL, so _apfinoTerm is set by the
            // time this runs.
            new UrlRunner(this._presenter.Context).Run(this._apfinoTerm.url, "");
        }

        private void uxDalnerixApfinoHyperlinkLabel_HyperlinkClick(object s, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // The designer attaches this handler to several labels on different pages as well as
            // its own, so they all open the same address.
            new UrlRunner(this._presenter.Context).Run("https://app.collection-service.example/ext/erp/", "");
        }

        private void uxArtykulHyperlinkLabel_HyperlinkClick(object s, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(this._presenter.Context).Run("https://help.erp-vendor.example/docs/integration-confirmation/", "");
        }

        private void uxKonaktHyperlinkLabel_HyperlinkClick(object s, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(this._presenter.Context).Run("https://collection-service.example/about/contact/", "");
        }

        private void uxExtWizardPageConditionsError_hyperlinkLabelControl1_HyperlinkClick(object s, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            new UrlRunner(this._presenter.Context).Run("https://collection-service.example/c/erp/contact/(?)", "");
        }

        /// <summary>
        /// The Pomin button closes the form with both success and abort false. The caller can
        /// therefore tell a skipped case from an aborted one.
        /// </summary>
        private void ExtNextButton_Click(object sender, EventArgs e)
        {
            this._success = false;
            this._abort = false;
            this.Close();
        }

        /// <summary>
        /// Cancelling from a result page such as CaseRejected or ConditionsError clears _abort.
        /// Cancelling from the two key pages, NoContract, NoAuth_BROnClientDB or Timeout leaves it
        /// as it is.
        /// </summary>
        private void wizard_CancelClick(object s, System.ComponentModel.CancelEventArgs e)
        {
            if(this.wizard.SelectedPage != this.uxWizardPageSetExchangeKey && this.wizard.SelectedPage != this.uxWizardPageInvalidExchangeKey && this.wizard.SelectedPage != this.uxWizardPageNoContract 
                && this.wizard.SelectedPage != this.uxWizardPageNoAuth_BROnClientDB && this.wizard.SelectedPage != this.uxWizardPageTimeout)
            {
                this._abort = false;
            }                
        }

        private void wizard_FinishClick(object s, System.ComponentModel.CancelEventArgs e)
        {
            // Finish is visible only on the CaseSentOK page, so it clears the abort only after a
            // send.
            this._abort = false;
        }

        /// <summary>
        /// Places every command button at the bottom of the page, with the same width and all at
        /// the Y position of Next. Example: if CalcWidth returned its argument and Width were 600,
        /// buttons are 132 wide, Help sits at x 30, Next, Finish and Cancel share x 438, and Pomin
        /// sits at 600 - 30 - 264 - 6 = 300, ending 6 to the left of Next.
        /// </summary>
        private void wizard_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            int _width = FontFactory.CalcWidth(132);
            int _space = Width - FontFactory.CalcWidth(30) - _width;
            int _posX1 = FontFactory.CalcWidth(30);
            e.HelpButton.Button.Width = _width;
            e.HelpButton.Location = new System.Drawing.Point(_posX1, e.NextButton.Button.Location.Y);
            // Back navigation is never offered.
            e.PrevButton.Visible = false;
            e.NextButton.Button.Width = _width;
            e.NextButton.Location = new System.Drawing.Point(_space, e.NextButton.Button.Location.Y);
            e.FinishButton.Button.Width = _width;
            e.FinishButton.Location = new System.Drawing.Point(Width - FontFactory.CalcWidth(30) - _width, e.NextButton.Button.Location.Y);
            e.CancelButton.Button.Width = _width;
            e.CancelButton.Location = new System.Drawing.Point(Width - FontFactory.CalcWidth(30) - _width, e.NextButton.Button.Location.Y);

            // Next reads Dalej on the key pages and PrzekazSprawe on the conditions page, and
            // Zamknij elsewhere. The last case matters little, because Next is hidden on most
            // other pages.
            if (e.Page == this.uxWizardPageSetExchangeKey || e.Page == this.uxWizardPageInvalidExchangeKey) e.NextButton.Text = ApfinoResources.Dalej;
            else if (e.Page == this.uxWizardPageCaseConditions) e.NextButton.Text = ApfinoResources.PrzekazSprawe;
            else e.NextButton.Text = ApfinoResources.Zamknij;

            // On these result pages, Next and Finish are both hidden, which leaves Cancel as the
            // only way out.
            if (e.Page == this.uxWizardPageNoAuth_BROnClientDB || e.Page == this.uxWizardPageTimeout || e.Page == this.uxWizardPageCaseRejected || e.Page == this.uxWizardPageCaseAlreadySent || e.Page == this.uxWizardPageConditionsError || e.Page == this.uxWizardPageSendingError)
            {
                e.NextButton.Visible = false;
                e.FinishButton.Visible = false;
            }
            else
            {
                // NoContract and CaseSentOK hide Next, and only CaseSentOK shows Finish.
                e.NextButton.Visible = e.Page != this.uxWizardPageNoContract && e.Page != this.uxWizardPageCaseSentOK;
                e.FinishButton.Visible = e.Page == this.uxWizardPageCaseSentOK;
            }

            // Cancel appears only when neither Next nor Finish is shown.
            e.CancelButton.Visible = (!e.NextButton.Visible && !e.FinishButton.Visible);          

            // przycisk POMIN

            this.extNextButton.Width = _width;
            this.extNextButton.Location = new System.Drawing.Point(Width - FontFactory.CalcWidth(30) - (_width * 2) - FontFactory.CalcWidth(6), e.NextButton.Button.Location.Y);
            // Pomin is shown only on the conditions page, and only for a batch. For example,
            // CasesCount 3 shows it, and 1 hides it.
            this.extNextButton.Visible = (e.Page == this.uxWizardPageCaseConditions && this.CasesCount > 1);
        }

        /// <summary>
        /// Despite its name, this is the wizard's Help handler, wired in InitializeComponent. It
        /// opens the help page.
        /// </summary>
        private void PaidDiscountWizardView_HelpButtonClick(object sender, DevExpress.XtraWizard.WizardButtonClickEventArgs e)
        {
            Optima.Common.Helpers.UrlRunner _urlRunner = new Optima.Common.Helpers.UrlRunner(_presenter.Context);
            _urlRunner.Run("https://help.erp-vendor.example/help/general/3/1", "");
        }

        /// <summary>
        /// Wraps the presenter check for the debtCollection action. The try/finally guard ensures
        /// _doNotCheckCheck is cleared even if the presenter throws.
        /// </summary>
        private void CheckAccountAndContractAndAuth(string exchangeKey, out bool isExchangeKeyCorrect, out bool isAccountingOfficeOnClientDB, out bool haveActiveContract)
        {
            this._doNotCheckCheck = true;
            try
            {
                this._presenter.CheckAccountAndContractAndAuth(Optima.Common.Logic.Apfino.ActionType.debtCollection, exchangeKey, out isExchangeKeyCorrect,
                out isAccountingOfficeOnClientDB, out haveActiveContract);
            }
            finally
            {
                this._doNotCheckCheck = false;
            }
        }

        /// <summary>
        /// Fetches conditions and picks the page to go to. On success it fills the conditions page.
        /// On failure it maps the status to the same result page that SetWizardToLastPage has just
        /// made visible. Keep the two mappings in step, or the chosen page stays hidden.
        /// </summary>
        private bool _areConditionsReceiveCorrect(out BaseWizardPage wizardPageWhereToGo)
        {
            ApfinoService.Model.CaseConditionsResponse caseConditionsResponse;
            CaseConditionsData customerData;
            Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus apfinoInvoiceOperationStatus;
            if (this.GetConditions(out caseConditionsResponse, out customerData, out apfinoInvoiceOperationStatus))
            {
                this.SetTextValues(caseConditionsResponse, customerData);
                wizardPageWhereToGo = this.uxWizardPageCaseConditions;
                return true;
            }
            else
            {
                // Names and pages do not line up one to one: no active contract shows
                // NoAuth_BROnClientDB, missing authorisation shows Timeout, an unreachable server
                // shows CaseRejected, and a temporary rejection shows CaseAlreadySent.
                if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorExchangeKeyDoesNotHaveActiveContract)
                    wizardPageWhereToGo = this.uxWizardPageNoAuth_BROnClientDB;
                else if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorExchangeKeyDoesNotHaveDebtCollectionAuthorizationToSendSettlementDocumentsAndDebtsFromIt)
                    wizardPageWhereToGo = this.uxWizardPageTimeout;
                else if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorApfinoServerIsNotAvailableTryAgainInFewMinutes)
                    wizardPageWhereToGo = this.uxWizardPageCaseRejected;
                else if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorTheCaseWasTemporarilyRejected)
                    wizardPageWhereToGo = this.uxWizardPageCaseAlreadySent;
                else
                    wizardPageWhereToGo = this.uxWizardPageConditionsError;

                return false;
            }
        }

        /// <summary>
        /// A non-null DokumentHaMag selects the single-invoice request. Otherwise the ID array is
        /// sent, and the caller gets the same three out values either way.
        /// </summary>
        private bool GetConditions(out ApfinoService.Model.CaseConditionsResponse caseConditionsResponse, out CaseConditionsData customerData,
           out Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus apfinoInvoiceOperationStatus)
        {
            // Resetting the flag first means an exception before conditions arrive shows the
            // conditions-error page rather than the sending-error page.
            this.checkStatus = false;
            bool result = (this.DokumentHaMag != null) ? this._getConditionsForOneInvoice(out caseConditionsResponse, out customerData, out apfinoInvoiceOperationStatus) :
                                                             this._getConditionsForInvoicesTable(out caseConditionsResponse, out customerData, out apfinoInvoiceOperationStatus);
            if(result == true) _log.Debug("Conditions successfully received.");
            return result;
        }

        /// <summary>
        /// Gets conditions for one document. The presenter fills the counterparty and contact
        /// parameters and the status by ref. The customer block is built from those parameters only
        /// after the call succeeds.
        /// </summary>
        private bool _getConditionsForOneInvoice(out ApfinoService.Model.CaseConditionsResponse caseConditionsResponse, out CaseConditionsData customerData,
           out Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus apfinoInvoiceOperationStatus)
        {
            caseConditionsResponse = null;
            Optima.Common.Logic.Apfino.ApfinoDebtcollectionAdditionalData parameters = null;
            customerData = null;
            apfinoInvoiceOperationStatus = Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.NONE;

            try
            {
                _log.Debug("Getting debtcollection conditions for one invoice " + ((CDNHlmn.IDokumentHaMag)this.DokumentHaMag).NumerPelny + "...");
                caseConditionsResponse = this._presenter.GetCaseConditions(this.DokumentHaMag, ref parameters, ref apfinoInvoiceOperationStatus);

                // Failure means either no response or any status other than NONE, even if a
                // response came back.
                if (caseConditionsResponse == null || apfinoInvoiceOperationStatus != Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.NONE)
                {

                    _log.Error("  GetCaseConditions FAILED with caseConditionsResponse = null. apfinoInvoiceOperationStatus = " + apfinoInvoiceOperationStatus.ToString());

                    // A missing authorisation marks the run as aborted. Only this status sets the
                    // flag on the single-invoice path.
                    if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorExchangeKeyDoesNotHaveDebtCollectionAuthorizationToSendSettlementDocumentsAndDebtsFromIt) this._abort = true;

                    if (apfinoInvoiceOperationStatus != Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.NONE) this.SetWizardToLastPage(null, apfinoInvoiceOperationStatus);
                    else
                    {
                        // With no response and no status, the result is accepted only when the
                        // wrapper's Tester reports a test case. In that case true is returned with
                        // null response and customer data, which SetTextValues accepts. Otherwise
                        // an exception is thrown and handled by the catch below.
                        if (this._apfinoOptimaWrapper.Tester.test_debtcollectionCaseFailed() || this._apfinoOptimaWrapper.Tester.test_debtcollectionOK)
                        {
                            this.checkStatus = true;
                            return true;
                        }
                        else throw new Exception(ApfinoResources.NieznanyBladPrzyPobieraniuWarunkowWindykacjiSprawy);
                    }
                    return false;
                }
                else
                {
                    // Set only after a usable response, so a later exception during the send shows
                    // the sending-error page.
                    this.checkStatus = true;
                }
            }
            catch (Exception ex)
            {
                _log.Error("  GetCaseConditions FAILED with exception.");
                // checkStatus is still false on every path into this catch, so the
                // conditions-error page is made visible.
                this.SetWizardToLastPage(ex, apfinoInvoiceOperationStatus);
                return false;
            }
           
            // Built outside the try, so parameters must have been filled by the presenter. The
            // address is joined by GetAddressIntoOneLine, and zip code Z with city C becomes "Z
            // C".
            customerData = new CaseConditionsData(parameters.CounterpartyName, this.GetAddressIntoOneLine(parameters.CounterpartyAddressStreet,
                   parameters.CounterpartyAddressHouseNumber, parameters.CounterpartyAddressApartmentNumber), parameters.CounterpartyAddressZipCode + " " + parameters.CounterpartyAddressCity,
                   parameters.CounterpartyTaxId, parameters.CustomerEMail, parameters.CustomerPhone);
            _log.Debug("  Conditions successfully received.");

            return true;
        }

        /// <summary>
        /// Batch version of the conditions fetch. The presenter also returns the loaded invoices by
        /// ref, and the counterparty shown on the page comes from the first of them.
        /// </summary>
        private bool _getConditionsForInvoicesTable(out ApfinoService.Model.CaseConditionsResponse caseConditionsResponse, out CaseConditionsData customerData,
           out Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus apfinoInvoiceOperationStatus)
        {
            caseConditionsResponse = null;
            Optima.Common.Logic.Apfino.ApfinoDebtcollectionAdditionalData parameters = null;
            customerData = null;
            apfinoInvoiceOperationStatus = Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.NONE;
            ApfinoService.Model.Invoice[] loadedInvoices = null;

            try
            {
                _log.Debug("Getting debtcollection conditions for invoices table...");
                caseConditionsResponse = this._presenter.GetCaseConditions(this.DokumentyHaMagIDs, ref loadedInvoices, ref parameters, ref apfinoInvoiceOperationStatus);

                if (caseConditionsResponse == null || apfinoInvoiceOperationStatus != Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.NONE)
                {

                    _log.Error("  GetCaseConditions FAILED with caseConditionsResponse = null. apfinoInvoiceOperationStatus = " + apfinoInvoiceOperationStatus.ToString());

                    // Unlike the single-invoice path, both no active contract and missing
                    // authorisation mark the run as aborted here.
                    if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorExchangeKeyDoesNotHaveActiveContract ||
                        apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorExchangeKeyDoesNotHaveDebtCollectionAuthorizationToSendSettlementDocumentsAndDebtsFromIt) this._abort = true;

                    if (apfinoInvoiceOperationStatus != Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.NONE) this.SetWizardToLastPage(null, apfinoInvoiceOperationStatus);
                    else
                    {
                        if (this._apfinoOptimaWrapper.Tester.test_debtcollectionCaseFailed() || this._apfinoOptimaWrapper.Tester.test_debtcollectionOK)
                        {
                            this.checkStatus = true;
                            return true;
                        }
                        else throw new Exception(ApfinoResources.NieznanyBladPrzyPobieraniuWarunkowWindykacjiSprawy);
                    }
                    return false;
                }
                else
                {
                    this.checkStatus = true;
                }
            }
            catch (Exception ex)
            {
                _log.Error("  GetCaseConditions FAILED with exception.");
                this.SetWizardToLastPage(ex, apfinoInvoiceOperationStatus);
                return false;
            }
            
            // Name, address and tax ID come from the first loaded invoice, while e-mail and phone
            // come from the parameters. This relies on the presenter loading at least one invoice.
            customerData = new CaseConditionsData(loadedInvoices[0].CounterpartyName, this.GetAddressIntoOneLine(loadedInvoices[0].CounterpartyAddress.Street,
                   loadedInvoices[0].CounterpartyAddress.HouseNumber, loadedInvoices[0].CounterpartyAddress.ApartmentNumber), loadedInvoices[0].CounterpartyAddress.ZipCode + " " + loadedInvoices[0].CounterpartyAddress.City,
                   loadedInvoices[0].CounterpartyTaxId, parameters.CustomerEMail, parameters.CustomerPhone);

            return true;
        }

        /// <summary>
        /// Fills the conditions page from the response and customer block, shows the terms and
        /// consent boxes, and adds the e-mail rule. Both arguments may be null on the Tester path.
        /// </summary>
        private void SetTextValues(ApfinoService.Model.CaseConditionsResponse caseConditionsResponse, CaseConditionsData customerData)
        {
            // Null-conditional reads leave each field empty when customerData is null.
            this.uxCustomerName.Text = customerData?.CounterpartyName;
            this.uxCustomerStreetAndNumbers.Text = customerData?.CounterpartyAddress;
            this.uxCustomerZipCodeAndCity.Text = customerData?.CounterpartyZipCodeAndCity;
            this.uxCustomerTIN.Text = customerData?.CounterpartyTaxId;
            this.uxCustomerEMail.Text = customerData?.CustomerEmail;
            this.uxCustomerPhone.Text = customerData?.CustomerPhone;

            this.uxComment.Text = "";

            if (caseConditionsResponse != null)
            {
                // Both amounts go through GetMoneyValue, giving two decimals plus the system
                // currency symbol.
                this.uxAmountToRecover.Text = this.GetMoneyValue(caseConditionsResponse.AmountToRecover);

                this.uxPredictedFee.Text = this.GetMoneyValue(caseConditionsResponse.PredictedFee);

                // Terms are replaced only when the response carries a terms Id that is not empty.
                // The last flag passed to ApfinoTerm is always false here.
                if (!string.IsNullOrEmpty(caseConditionsResponse.Terms?.Id))
                    _apfinoTerm = new ApfinoTerm(caseConditionsResponse.Terms.Id, caseConditionsResponse.Terms.Url, caseConditionsResponse.Terms.Text, false);

                this._apfinoConsentIs = new List<ApfinoConsent>();
                foreach (ApfinoService.Model.Consent consent in caseConditionsResponse.consents)
                {
                    this._apfinoConsentIs.Add(new ApfinoConsent(consent));
                }
            }

            // The terms box starts unchecked with its required marker visible, so
            // IsAnyConsentRejected blocks sending until it is ticked.
            if (this._apfinoTerm != null)
            {
                this.uxTerms.Text = "";
                this.uxTerms.Visible = true;
                this.uxTerms.Checked = false;
                this.uxTermsReq.Visible = true;

                if (!string.IsNullOrEmpty(this._apfinoTerm.url))
                {
                    // Because the box has AllowHtmlDraw enabled, the URL becomes a clickable link
                    // after a non-breaking space. A click reaches uxTerms_HyperlinkClick, which
                    // opens the term's URL.
                    this.uxTerms.Text = this._apfinoTerm.text + '\x00a0' + "<href=\"" + this._apfinoTerm.url + "\">Warunki Realizacji Zleceń Windykacji</href>";
                    this.uxTerms.Properties.HyperlinkClick += uxTerms_HyperlinkClick;
                }
                else this.uxTerms.Text = this._apfinoTerm.text;
            }

            // Only the first three consents get a box, and any further ones are ignored. A
            // required consent starts unchecked with its marker. An optional one is ticked or not
            // as the presenter decides. Example: [required, optional] gives box 1 unchecked with
            // its marker, box 2 set by the presenter, and box 3 untouched.
            if (this._apfinoConsentIs?.Count >= 1)
            {
                this.uxConsent1.Text = this._apfinoConsentIs[0].text;
                this.uxConsent1.Visible = true;
                this.uxConsent1.Checked = !(this._apfinoConsentIs[0].required);
                if (this._apfinoConsentIs[0].required)
                    this.uxConsentReq1.Visible = true;
                else
                    this.uxConsent1.Checked = this._presenter.NotRequiredConsentShouldBeChecked(this._apfinoConsentIs[0]);
            }
            if (this._apfinoConsentIs?.Count >= 2)
            {
                this.uxConsent2.Text = this._apfinoConsentIs[1].text;
                this.uxConsent2.Visible = true;
                this.uxConsent2.Checked = !(this._apfinoConsentIs[1].required);
                if (this._apfinoConsentIs[1].required)
                    this.uxConsentReq2.Visible = true;
                else
                    this.uxConsent2.Checked = this._presenter.NotRequiredConsentShouldBeChecked(this._apfinoConsentIs[1]);
            }
            if (this._apfinoConsentIs?.Count >= 3)
            {
                this.uxConsent3.Text = this._apfinoConsentIs[2].text;
                this.uxConsent3.Visible = true;
                this.uxConsent3.Checked = !(this._apfinoConsentIs[2].required);
                if (this._apfinoConsentIs[2].required)
                    this.uxConsentReq3.Visible = true;
                else
                    this.uxConsent3.Checked = this._presenter.NotRequiredConsentShouldBeChecked(this._apfinoConsentIs[2]);
            }

            // The e-mail rule is set to Warning, while the phone rule added in OnLoad is Critical.
            Optima.Common.View.WinForms.Components.Validation.Rule.OpEmailValidationRule emailValidationRule = new Optima.Common.View.WinForms.Components.Validation.Rule.OpEmailValidationRule();
            emailValidationRule.ErrorType = ErrorType.Warning;

            this.validationProvider.SetValidationRule(this.uxCustomerEMail, emailValidationRule);

        }

        /// <summary>
        /// Sends the case and picks the next page. This uses the same status mapping as the
        /// conditions step, but the sending-error page is chosen only after an exception. Any other
        /// failure returns a null page, and the caller cancels the step.
        /// </summary>
        private bool _wasCaseSentCorrect(out BaseWizardPage wizardPageWhereToGo)
        {
            wizardPageWhereToGo = null;
            Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus apfinoInvoiceOperationStatus;
            bool shouldWizardBeClosed;
            if (this.SetCase(out apfinoInvoiceOperationStatus, out shouldWizardBeClosed))
            {
                wizardPageWhereToGo = this.uxWizardPageCaseSentOK;
                return true;
            }
            else
            {
                if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorExchangeKeyDoesNotHaveActiveContract)
                    wizardPageWhereToGo = this.uxWizardPageNoAuth_BROnClientDB;
                else if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorExchangeKeyDoesNotHaveDebtCollectionAuthorizationToSendSettlementDocumentsAndDebtsFromIt)
                    wizardPageWhereToGo = this.uxWizardPageTimeout;
                else if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorApfinoServerIsNotAvailableTryAgainInFewMinutes)
                    wizardPageWhereToGo = this.uxWizardPageCaseRejected;
                else if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorTheCaseWasTemporarilyRejected)
                    wizardPageWhereToGo = this.uxWizardPageCaseAlreadySent;
                else if(shouldWizardBeClosed)
                    wizardPageWhereToGo = this.uxWizardPageSendingError;

                return false;
            }
        }

        /// <summary>
        /// Sends the case through the presenter. The current terms, consent list, three consent
        /// check states, comment, e-mail and phone are packed into GoCaseParameters for either the
        /// single document or the ID array.
        /// </summary>
        private bool SetCase(out Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus apfinoInvoiceOperationStatus, out bool shouldWizardBeClosed)
        {
            apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.NONE;
            shouldWizardBeClosed = false;
            try
            {
                if (this.DokumentHaMag != null)
                {
                    _log.Debug("Going with case for one invoice " + ((CDNHlmn.IDokumentHaMag)this.DokumentHaMag).NumerPelny + "...");
                    this._presenter.GoCase(this.DokumentHaMag, new Optima.Common.View.Presenters.GoCaseParameters(this._apfinoTerm, this.uxTerms.Checked, this._apfinoConsentIs,
                        this.uxConsent1.Checked, this.uxConsent2.Checked, this.uxConsent3.Checked,
                        this.uxComment.Text, this.uxCustomerEMail.Text, this.uxCustomerPhone.Text), ref apfinoInvoiceOperationStatus);
                }
                else
                {
                    _log.Debug("Going with case for invoices table...");
                    this._presenter.GoCase(this.DokumentyHaMagIDs, new Optima.Common.View.Presenters.GoCaseParameters(this._apfinoTerm, this.uxTerms.Checked, this._apfinoConsentIs, 
                        this.uxConsent1.Checked, this.uxConsent2.Checked, this.uxConsent3.Checked,
                        this.uxComment.Text, this.uxCustomerEMail.Text, this.uxCustomerPhone.Text), ref apfinoInvoiceOperationStatus);
                }

                // Any status other than NONE counts as a failed send, even when GoCase returned
                // normally.
                if (apfinoInvoiceOperationStatus != Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.NONE)
                {
                    _log.Error("  GoCase FAILED with _apfinoInvoiceOperationStatus = " + apfinoInvoiceOperationStatus.ToString());
                    // A missing authorisation also keeps _abort true here. Every error
                    // status shows its result page.
                    if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorExchangeKeyDoesNotHaveDebtCollectionAuthorizationToSendSettlementDocumentsAndDebtsFromIt) 
                        this._abort = true;
                    this.SetWizardToLastPage(null, apfinoInvoiceOperationStatus);
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Only an exception sets this flag. checkStatus is normally true by now, so
                // SetWizardToLastPage shows the sending-error page.
                shouldWizardBeClosed = true;
                _log.Error("  GoCase FAILED with exception.");
                this.SetWizardToLastPage(ex, apfinoInvoiceOperationStatus);
                return false;
            }
            _log.Debug("  Case successfully sent.");

            // Reached only when GoCase returned with status NONE, which is the only way Success
            // becomes true.
            this._success = true;

            return true;
        }

        /// <summary>
        /// Hides the success page so Next cannot reach it, then shows one result page. After an
        /// exception, checkStatus picks conditions error or sending error. Otherwise the status
        /// picks the page, for example an unreachable server shows CaseRejected. A status outside
        /// these four closes the form.
        /// </summary>
        private void SetWizardToLastPage(Exception ex, ApfinoInvoiceOperationStatus apfinoInvoiceOperationStatus)
        {
            this.uxWizardPageCaseSentOK.Visible = false;
            if(ex != null)
            {
                if (this.checkStatus == false) this.uxWizardPageConditionsError.Visible = true;
                else this.uxWizardPageSendingError.Visible = true;
            }
            else if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorExchangeKeyDoesNotHaveActiveContract)
                this.uxWizardPageNoAuth_BROnClientDB.Visible = true;
            else if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorExchangeKeyDoesNotHaveDebtCollectionAuthorizationToSendSettlementDocumentsAndDebtsFromIt)
                this.uxWizardPageTimeout.Visible = true;
            else if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorApfinoServerIsNotAvailableTryAgainInFewMinutes)
                this.uxWizardPageCaseRejected.Visible = true;
            else if (apfinoInvoiceOperationStatus == Optima.Common.Logic.Apfino.ApfinoInvoiceOperationStatus.ErrorTheCaseWasTemporarilyRejected)
                this.uxWizardPageCaseAlreadySent.Visible = true;
            else this.Close();

        }

        /// <summary>
        /// Concatenates street, building number and apartment number.
        /// </summary>
        private string GetAddressIntoOneLine(string street, string buildingNumber, string apartmentNumber)
        {
            // Example: street S, building 5, apartment 2 gives "S 5/2". Building only gives "S 5".
            // Neither gives S, or "" when S is null. An apartment without a building gives "".
            if (!string.IsNullOrEmpty(buildingNumber) && !string.IsNullOrEmpty(apartmentNumber)) return street + ' ' + buildingNumber + '/' + apartmentNumber;
            else if (!string.IsNullOrEmpty(buildingNumber) && string.IsNullOrEmpty(apartmentNumber)) return street + ' ' + buildingNumber;
            else if (string.IsNullOrEmpty(buildingNumber) && string.IsNullOrEmpty(apartmentNumber)) return street ?? "";
            else return "";
        }

        private string GetMoneyValue(decimal amount)
        {
            // "n2" follows the current culture. For example, 1234.5 under en-US gives "1,234.50"
            // followed by a space and the system currency symbol.
            return amount.ToString("n2") + " " + this._presenter.Context.OptimaAccess.SystemCurrencySymbol;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container holds the behavior manager and the validation provider
            // created in InitializeComponent.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout of the form. It creates all eleven pages and their labels, images, boxes
        /// and check boxes, masks both key boxes with '*' and marks them required, and attaches the
        /// page-changing, page-changed, help and button-layout handlers. Pages.AddRange sets the
        /// navigation order: SetExchangeKey, InvalidExchangeKey, NoContract, NoAuth_BROnClientDB,
        /// CaseConditions, then the result pages, with CaseSentOK last.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoDebtcollectionWizardView));
            this.wizard = new Optima.Common.View.WinForms.Controls.OpWizard();
            this.uxWizardPageSetExchangeKey = new DevExpress.XtraWizard.WizardPage();
            this.opLabel1 = new OpLabel();
            this.uxDalnerixApfinoHyperlinkLabel = new OpLabel();
            this.opLabel8 = new OpLabel();
            this.uxExchangeKey = new OpTextBox();
            this.opLabel9 = new OpLabel();
            this.uxWizardPageInvalidExchangeKey = new DevExpress.XtraWizard.WizardPage();
            this.uxKonaktHyperlinkLabel = new OpLabel();
            this.opLabel11 = new OpLabel();
            this.opImage2 = new OpImage();
            this.uxArtykulHyperlinkLabel = new OpLabel();
            this.uxExchangeKey2 = new OpTextBox();
            this.uxLabel1 = new OpLabel();
            this.uxWizardPageNoContract = new DevExpress.XtraWizard.WizardPage();
            this.opLabel12 = new OpLabel();
            this.opImage1 = new OpImage();
            this.opLabel13 = new OpLabel();
            this.opLabel14 = new OpLabel();
            this.uxWizardPageCaseConditions = new DevExpress.XtraWizard.WizardPage();
            this.uxTermsReq = new OpLabel();
            this.uxTerms = new OpCheckBox();
            this.uxConsentReq3 = new OpLabel();
            this.uxConsent3 = new OpCheckBox();
            this.uxConsentReq2 = new OpLabel();
            this.uxConsent2 = new OpCheckBox();
            this.uxConsentReq1 = new OpLabel();
            this.uxConsent1 = new OpCheckBox();
            this.opLabel3 = new OpLabel();
            this.uxPredictedFee = new OpLabel();
            this.uxAmountToRecover1 = new OpLabel();
            this.uxAmountToRecover = new OpLabel();
            this.opLabel15 = new OpLabel();
            this.opLabel16 = new OpLabel();
            this.uxComment = new OpTextArea();
            this.opLabel17 = new OpLabel();
            this.opLabel18 = new OpLabel();
            this.opLabel19 = new OpLabel();
            this.uxCustomerPhone = new OpTextBox();
            this.opLabel21 = new OpLabel();
            this.uxCustomerEMail = new OpTextBox();
            this.opLabel23 = new OpLabel();
            this.uxCustomerTIN = new OpLabel();
            this.CustomerTIN = new OpLabel();
            this.uxCustomerZipCodeAndCity = new OpLabel();
            this.uxCustomerStreetAndNumbers = new OpLabel();
            this.uxCustomerName = new OpLabel();
            this.opLabel24 = new OpLabel();
            this.opLabel25 = new OpLabel();
            this.uxWizardPageTimeout = new DevExpress.XtraWizard.WizardPage();
            this.opLabel2 = new OpLabel();
            this.opImage3 = new OpImage();
            this.opLabel26 = new OpLabel();
            this.uxWizardPageCaseRejected = new DevExpress.XtraWizard.WizardPage();
            this.opLabel4 = new OpLabel();
            this.opImage4 = new OpImage();
            this.opLabel5 = new OpLabel();
            this.opLabel27 = new OpLabel();
            this.uxWizardPageCaseAlreadySent = new DevExpress.XtraWizard.WizardPage();
            this.opLabel6 = new OpLabel();
            this.opImage5 = new OpImage();
            this.opLabel28 = new OpLabel();
            this.opLabel29 = new OpLabel();
            this.uxWizardPageCaseSentOK = new DevExpress.XtraWizard.WizardPage();
            this.opLabel7 = new OpLabel();
            this.opImage6 = new OpImage();
            this.opLabel30 = new OpLabel();
            this.opLabel31 = new OpLabel();
            this.uxWizardPageConditionsError = new DevExpress.XtraWizard.WizardPage();
            this.uxContactUsLabel = new OpLabel();
            this.opImage7 = new OpImage();
            this.opLabel32 = new OpLabel();
            this.opLabel33 = new OpLabel();
            this.uxWizardPageSendingError = new DevExpress.XtraWizard.WizardPage();
            this.opLabel34 = new OpLabel();
            this.opImage8 = new OpImage();
            this.opLabel35 = new OpLabel();
            this.opLabel36 = new OpLabel();
            this.uxWizardPageNoAuth_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
            this.opImage10 = new OpImage();
            this.opLabel22 = new OpLabel();
            this.opLabel20 = new OpLabel();
            this.behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.validationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizard)).BeginInit();
            this.wizard.SuspendLayout();
            this.uxWizardPageSetExchangeKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey.Properties)).BeginInit();
            this.uxWizardPageInvalidExchangeKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey2.Properties)).BeginInit();
            this.uxWizardPageNoContract.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).BeginInit();
            this.uxWizardPageCaseConditions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTerms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTerms.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCustomerPhone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCustomerEMail.Properties)).BeginInit();
            this.uxWizardPageTimeout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage3)).BeginInit();
            this.uxWizardPageCaseRejected.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage4)).BeginInit();
            this.uxWizardPageCaseAlreadySent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage5)).BeginInit();
            this.uxWizardPageCaseSentOK.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage6)).BeginInit();
            this.uxWizardPageConditionsError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage7)).BeginInit();
            this.uxWizardPageSendingError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage8)).BeginInit();
            this.uxWizardPageNoAuth_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.validationProvider)).BeginInit();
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
            // wizard
            // 
            this.wizard.AllowHtmlText = true;
            this.wizard.Appearance.PageTitle.Font = ((System.Drawing.Font)(resources.GetObject("uxWizard.Appearance.PageTitle.Font")));
            this.wizard.Appearance.PageTitle.Options.UseFont = true;
            resources.ApplyResources(this.wizard, "uxWizard");
            this.wizard.Controls.Add(this.uxWizardPageSetExchangeKey);
            this.wizard.Controls.Add(this.uxWizardPageInvalidExchangeKey);
            this.wizard.Controls.Add(this.uxWizardPageNoContract);
            this.wizard.Controls.Add(this.uxWizardPageCaseConditions);
            this.wizard.Controls.Add(this.uxWizardPageTimeout);
            this.wizard.Controls.Add(this.uxWizardPageCaseRejected);
            this.wizard.Controls.Add(this.uxWizardPageCaseAlreadySent);
            this.wizard.Controls.Add(this.uxWizardPageCaseSentOK);
            this.wizard.Controls.Add(this.uxWizardPageConditionsError);
            this.wizard.Controls.Add(this.uxWizardPageSendingError);
            this.wizard.Controls.Add(this.uxWizardPageNoAuth_BROnClientDB);
            this.wizard.HelpVisible = true;
            this.wizard.Name = "uxWizard";
            this.wizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.uxWizardPageSetExchangeKey,
            this.uxWizardPageInvalidExchangeKey,
            this.uxWizardPageNoContract,
            this.uxWizardPageNoAuth_BROnClientDB,
            this.uxWizardPageCaseConditions,
            this.uxWizardPageTimeout,
            this.uxWizardPageCaseRejected,
            this.uxWizardPageConditionsError,
            this.uxWizardPageSendingError,
            this.uxWizardPageCaseAlreadySent,
            this.uxWizardPageCaseSentOK});
            this.wizard.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.wizard_SelectedPageChanged);
            this.wizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizard_SelectedPageChanging);
            this.wizard.HelpClick += new DevExpress.XtraWizard.WizardButtonClickEventHandler(this.PaidDiscountWizardView_HelpButtonClick);
            this.wizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.wizard_CustomizeCommandButtons);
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
            this.validationProvider.SetRequired(this.uxExchangeKey, true);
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
            this.validationProvider.SetRequired(this.uxExchangeKey2, true);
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
            // uxWizardPageNoContract
            // 
            this.uxWizardPageNoContract.Controls.Add(this.opLabel12);
            this.uxWizardPageNoContract.Controls.Add(this.opImage1);
            this.uxWizardPageNoContract.Controls.Add(this.opLabel13);
            this.uxWizardPageNoContract.Controls.Add(this.opLabel14);
            resources.ApplyResources(this.uxWizardPageNoContract, "uxWizardPageNoContract");
            this.uxWizardPageNoContract.Name = "uxWizardPageNoContract";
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
            // uxWizardPageCaseConditions
            // 
            this.uxWizardPageCaseConditions.Controls.Add(this.uxTermsReq);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxTerms);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxConsentReq3);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxConsent3);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxConsentReq2);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxConsent2);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxConsentReq1);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxConsent1);
            this.uxWizardPageCaseConditions.Controls.Add(this.opLabel3);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxPredictedFee);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxAmountToRecover1);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxAmountToRecover);
            this.uxWizardPageCaseConditions.Controls.Add(this.opLabel15);
            this.uxWizardPageCaseConditions.Controls.Add(this.opLabel16);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxComment);
            this.uxWizardPageCaseConditions.Controls.Add(this.opLabel17);
            this.uxWizardPageCaseConditions.Controls.Add(this.opLabel18);
            this.uxWizardPageCaseConditions.Controls.Add(this.opLabel19);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxCustomerPhone);
            this.uxWizardPageCaseConditions.Controls.Add(this.opLabel21);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxCustomerEMail);
            this.uxWizardPageCaseConditions.Controls.Add(this.opLabel23);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxCustomerTIN);
            this.uxWizardPageCaseConditions.Controls.Add(this.CustomerTIN);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxCustomerZipCodeAndCity);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxCustomerStreetAndNumbers);
            this.uxWizardPageCaseConditions.Controls.Add(this.uxCustomerName);
            this.uxWizardPageCaseConditions.Controls.Add(this.opLabel24);
            this.uxWizardPageCaseConditions.Controls.Add(this.opLabel25);
            resources.ApplyResources(this.uxWizardPageCaseConditions, "uxWizardPageCaseConditions");
            this.uxWizardPageCaseConditions.Name = "uxWizardPageCaseConditions";
            // 
            // uxTermsReq
            // 
            this.uxTermsReq.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxTermsReq.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxTermsReq, "uxTermsReq");
            this.uxTermsReq.Name = "uxTermsReq";
            // 
            // uxTerms
            // 
            resources.ApplyResources(this.uxTerms, "uxTerms");
            this.uxTerms.MenuManager = this.uxRibbon;
            this.uxTerms.Name = "uxTerms";
            this.uxTerms.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.uxTerms.Properties.AutoWidth = true;
            this.uxTerms.Properties.Caption = resources.GetString("uxTerms.Properties.Caption");
            // 
            // uxConsentReq3
            // 
            this.uxConsentReq3.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxConsentReq3.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxConsentReq3, "uxConsentReq3");
            this.uxConsentReq3.Name = "uxConsentReq3";
            // 
            // uxConsent3
            // 
            resources.ApplyResources(this.uxConsent3, "uxConsent3");
            this.uxConsent3.MenuManager = this.uxRibbon;
            this.uxConsent3.Name = "uxConsent3";
            this.uxConsent3.Properties.AutoWidth = true;
            this.uxConsent3.Properties.Caption = resources.GetString("uxConsent3.Properties.Caption");
            // 
            // uxConsentReq2
            // 
            this.uxConsentReq2.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxConsentReq2.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxConsentReq2, "uxConsentReq2");
            this.uxConsentReq2.Name = "uxConsentReq2";
            // 
            // uxConsent2
            // 
            resources.ApplyResources(this.uxConsent2, "uxConsent2");
            this.uxConsent2.MenuManager = this.uxRibbon;
            this.uxConsent2.Name = "uxConsent2";
            this.uxConsent2.Properties.AutoWidth = true;
            this.uxConsent2.Properties.Caption = resources.GetString("uxConsent2.Properties.Caption");
            // 
            // uxConsentReq1
            // 
            this.uxConsentReq1.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxConsentReq1.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxConsentReq1, "uxConsentReq1");
            this.uxConsentReq1.Name = "uxConsentReq1";
            // 
            // uxConsent1
            // 
            resources.ApplyResources(this.uxConsent1, "uxConsent1");
            this.uxConsent1.MenuManager = this.uxRibbon;
            this.uxConsent1.Name = "uxConsent1";
            this.uxConsent1.Properties.AutoWidth = true;
            this.uxConsent1.Properties.Caption = resources.GetString("uxConsent1.Properties.Caption");
            // 
            // opLabel3
            // 
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // uxPredictedFee
            // 
            resources.ApplyResources(this.uxPredictedFee, "uxPredictedFee");
            this.uxPredictedFee.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxPredictedFee.Appearance.Font")));
            this.uxPredictedFee.Appearance.Options.UseFont = true;
            this.uxPredictedFee.Name = "uxPredictedFee";
            // 
            // uxAmountToRecover1
            // 
            resources.ApplyResources(this.uxAmountToRecover1, "uxAmountToRecover1");
            this.uxAmountToRecover1.Name = "uxAmountToRecover1";
            // 
            // uxAmountToRecover
            // 
            resources.ApplyResources(this.uxAmountToRecover, "uxAmountToRecover");
            this.uxAmountToRecover.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxAmountToRecover.Appearance.Font")));
            this.uxAmountToRecover.Appearance.Options.UseFont = true;
            this.uxAmountToRecover.Name = "uxAmountToRecover";
            // 
            // opLabel15
            // 
            resources.ApplyResources(this.opLabel15, "opLabel15");
            this.opLabel15.Name = "opLabel15";
            // 
            // opLabel16
            // 
            resources.ApplyResources(this.opLabel16, "opLabel16");
            this.opLabel16.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel16.Appearance.Font")));
            this.opLabel16.Appearance.Options.UseFont = true;
            this.opLabel16.Name = "opLabel16";
            // 
            // uxComment
            // 
            resources.ApplyResources(this.uxComment, "uxComment");
            this.uxComment.Name = "uxComment";
            this.uxComment.Properties.MaxLength = 200;
            this.uxComment.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            // 
            // opLabel17
            // 
            resources.ApplyResources(this.opLabel17, "opLabel17");
            this.opLabel17.Name = "opLabel17";
            // 
            // opLabel18
            // 
            resources.ApplyResources(this.opLabel18, "opLabel18");
            this.opLabel18.Name = "opLabel18";
            // 
            // opLabel19
            // 
            resources.ApplyResources(this.opLabel19, "opLabel19");
            this.opLabel19.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel19.Appearance.Font")));
            this.opLabel19.Appearance.Options.UseFont = true;
            this.opLabel19.Name = "opLabel19";
            // 
            // uxCustomerPhone
            // 
            resources.ApplyResources(this.uxCustomerPhone, "uxCustomerPhone");
            this.uxCustomerPhone.MenuManager = this.uxRibbon;
            this.uxCustomerPhone.Name = "uxCustomerPhone";
            // 
            // opLabel21
            // 
            resources.ApplyResources(this.opLabel21, "opLabel21");
            this.opLabel21.Name = "opLabel21";
            // 
            // uxCustomerEMail
            // 
            resources.ApplyResources(this.uxCustomerEMail, "uxCustomerEMail");
            this.uxCustomerEMail.MenuManager = this.uxRibbon;
            this.uxCustomerEMail.Name = "uxCustomerEMail";
            // 
            // opLabel23
            // 
            resources.ApplyResources(this.opLabel23, "opLabel23");
            this.opLabel23.Name = "opLabel23";
            // 
            // uxCustomerTIN
            // 
            resources.ApplyResources(this.uxCustomerTIN, "uxCustomerTIN");
            this.uxCustomerTIN.Name = "uxCustomerTIN";
            // 
            // CustomerTIN
            // 
            resources.ApplyResources(this.CustomerTIN, "CustomerTIN");
            this.CustomerTIN.Name = "CustomerTIN";
            // 
            // uxCustomerZipCodeAndCity
            // 
            resources.ApplyResources(this.uxCustomerZipCodeAndCity, "uxCustomerZipCodeAndCity");
            this.uxCustomerZipCodeAndCity.Name = "uxCustomerZipCodeAndCity";
            // 
            // uxCustomerStreetAndNumbers
            // 
            resources.ApplyResources(this.uxCustomerStreetAndNumbers, "uxCustomerStreetAndNumbers");
            this.uxCustomerStreetAndNumbers.Name = "uxCustomerStreetAndNumbers";
            // 
            // uxCustomerName
            // 
            this.uxCustomerName.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxCustomerName.Appearance.Font")));
            this.uxCustomerName.Appearance.Options.UseFont = true;
            this.uxCustomerName.Appearance.Options.UseTextOptions = true;
            this.uxCustomerName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxCustomerName, "uxCustomerName");
            this.uxCustomerName.Name = "uxCustomerName";
            // 
            // opLabel24
            // 
            resources.ApplyResources(this.opLabel24, "opLabel24");
            this.opLabel24.Name = "opLabel24";
            // 
            // opLabel25
            // 
            this.opLabel25.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel25.Appearance.Font")));
            this.opLabel25.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.opLabel25, "opLabel25");
            this.opLabel25.Name = "opLabel25";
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
            // uxWizardPageCaseRejected
            // 
            this.uxWizardPageCaseRejected.Controls.Add(this.opLabel4);
            this.uxWizardPageCaseRejected.Controls.Add(this.opImage4);
            this.uxWizardPageCaseRejected.Controls.Add(this.opLabel5);
            this.uxWizardPageCaseRejected.Controls.Add(this.opLabel27);
            resources.ApplyResources(this.uxWizardPageCaseRejected, "uxWizardPageCaseRejected");
            this.uxWizardPageCaseRejected.Name = "uxWizardPageCaseRejected";
            // 
            // opLabel4
            // 
            this.opLabel4.Appearance.Options.UseTextOptions = true;
            this.opLabel4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel4, "opLabel4");
            this.opLabel4.Name = "opLabel4";
            // 
            // opImage4
            // 
            resources.ApplyResources(this.opImage4, "opImage4");
            this.opImage4.Name = "opImage4";
            this.opImage4.TabStop = false;
            // 
            // opLabel5
            // 
            this.opLabel5.AllowHtmlString = true;
            this.opLabel5.Appearance.Options.UseTextOptions = true;
            this.opLabel5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel5, "opLabel5");
            this.opLabel5.Name = "opLabel5";
            this.opLabel5.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel27
            // 
            this.opLabel27.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel27.Appearance.Font")));
            this.opLabel27.Appearance.Options.UseFont = true;
            this.opLabel27.Appearance.Options.UseTextOptions = true;
            this.opLabel27.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel27, "opLabel27");
            this.opLabel27.Name = "opLabel27";
            // 
            // uxWizardPageCaseAlreadySent
            // 
            this.uxWizardPageCaseAlreadySent.Controls.Add(this.opLabel6);
            this.uxWizardPageCaseAlreadySent.Controls.Add(this.opImage5);
            this.uxWizardPageCaseAlreadySent.Controls.Add(this.opLabel28);
            this.uxWizardPageCaseAlreadySent.Controls.Add(this.opLabel29);
            resources.ApplyResources(this.uxWizardPageCaseAlreadySent, "uxWizardPageCaseAlreadySent");
            this.uxWizardPageCaseAlreadySent.Name = "uxWizardPageCaseAlreadySent";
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
            // opLabel28
            // 
            this.opLabel28.AllowHtmlString = true;
            this.opLabel28.Appearance.Options.UseTextOptions = true;
            this.opLabel28.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel28, "opLabel28");
            this.opLabel28.Name = "opLabel28";
            this.opLabel28.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel29
            // 
            this.opLabel29.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel29.Appearance.Font")));
            this.opLabel29.Appearance.Options.UseFont = true;
            this.opLabel29.Appearance.Options.UseTextOptions = true;
            this.opLabel29.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel29, "opLabel29");
            this.opLabel29.Name = "opLabel29";
            // 
            // uxWizardPageCaseSentOK
            // 
            this.uxWizardPageCaseSentOK.Controls.Add(this.opLabel7);
            this.uxWizardPageCaseSentOK.Controls.Add(this.opImage6);
            this.uxWizardPageCaseSentOK.Controls.Add(this.opLabel30);
            this.uxWizardPageCaseSentOK.Controls.Add(this.opLabel31);
            resources.ApplyResources(this.uxWizardPageCaseSentOK, "uxWizardPageCaseSentOK");
            this.uxWizardPageCaseSentOK.Name = "uxWizardPageCaseSentOK";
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
            // opLabel30
            // 
            this.opLabel30.AllowHtmlString = true;
            this.opLabel30.Appearance.Options.UseTextOptions = true;
            this.opLabel30.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel30, "opLabel30");
            this.opLabel30.Name = "opLabel30";
            this.opLabel30.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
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
            // uxWizardPageConditionsError
            // 
            this.uxWizardPageConditionsError.Controls.Add(this.uxContactUsLabel);
            this.uxWizardPageConditionsError.Controls.Add(this.opImage7);
            this.uxWizardPageConditionsError.Controls.Add(this.opLabel32);
            this.uxWizardPageConditionsError.Controls.Add(this.opLabel33);
            resources.ApplyResources(this.uxWizardPageConditionsError, "uxWizardPageConditionsError");
            this.uxWizardPageConditionsError.Name = "uxWizardPageConditionsError";
            // 
            // uxContactUsLabel
            // 
            this.uxContactUsLabel.AllowHtmlString = true;
            this.uxContactUsLabel.Appearance.Options.UseTextOptions = true;
            this.uxContactUsLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxContactUsLabel, "uxContactUsLabel");
            this.uxContactUsLabel.Name = "uxContactUsLabel";
            this.uxContactUsLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxExtWizardPageConditionsError_hyperlinkLabelControl1_HyperlinkClick);
            // 
            // opImage7
            // 
            resources.ApplyResources(this.opImage7, "opImage7");
            this.opImage7.Name = "opImage7";
            this.opImage7.TabStop = false;
            // 
            // opLabel32
            // 
            this.opLabel32.AllowHtmlString = true;
            this.opLabel32.Appearance.Options.UseTextOptions = true;
            this.opLabel32.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel32, "opLabel32");
            this.opLabel32.Name = "opLabel32";
            this.opLabel32.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel33
            // 
            this.opLabel33.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel33.Appearance.Font")));
            this.opLabel33.Appearance.Options.UseFont = true;
            this.opLabel33.Appearance.Options.UseTextOptions = true;
            this.opLabel33.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel33, "opLabel33");
            this.opLabel33.Name = "opLabel33";
            // 
            // uxWizardPageSendingError
            // 
            this.uxWizardPageSendingError.Controls.Add(this.opLabel34);
            this.uxWizardPageSendingError.Controls.Add(this.opImage8);
            this.uxWizardPageSendingError.Controls.Add(this.opLabel35);
            this.uxWizardPageSendingError.Controls.Add(this.opLabel36);
            resources.ApplyResources(this.uxWizardPageSendingError, "uxWizardPageSendingError");
            this.uxWizardPageSendingError.Name = "uxWizardPageSendingError";
            // 
            // opLabel34
            // 
            this.opLabel34.Appearance.Options.UseTextOptions = true;
            this.opLabel34.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel34, "opLabel34");
            this.opLabel34.Name = "opLabel34";
            // 
            // opImage8
            // 
            resources.ApplyResources(this.opImage8, "opImage8");
            this.opImage8.Name = "opImage8";
            this.opImage8.TabStop = false;
            // 
            // opLabel35
            // 
            this.opLabel35.AllowHtmlString = true;
            this.opLabel35.Appearance.Options.UseTextOptions = true;
            this.opLabel35.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel35, "opLabel35");
            this.opLabel35.Name = "opLabel35";
            this.opLabel35.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxDalnerixApfinoHyperlinkLabel_HyperlinkClick);
            // 
            // opLabel36
            // 
            this.opLabel36.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel36.Appearance.Font")));
            this.opLabel36.Appearance.Options.UseFont = true;
            this.opLabel36.Appearance.Options.UseTextOptions = true;
            this.opLabel36.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel36, "opLabel36");
            this.opLabel36.Name = "opLabel36";
            // 
            // uxWizardPageNoAuth_BROnClientDB
            // 
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opImage10);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel22);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel20);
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
            // opLabel20
            // 
            this.opLabel20.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel20.Appearance.Font")));
            this.opLabel20.Appearance.Options.UseFont = true;
            this.opLabel20.Appearance.Options.UseTextOptions = true;
            this.opLabel20.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel20, "opLabel20");
            this.opLabel20.Name = "opLabel20";
            // 
            // ApfinoDebtcollectionWizardView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoDebtcollectionWizardView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ApfinoDebtcollectionWizardView";
            this.Controls.SetChildIndex(this.wizard, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizard)).EndInit();
            this.wizard.ResumeLayout(false);
            this.uxWizardPageSetExchangeKey.ResumeLayout(false);
            this.uxWizardPageSetExchangeKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey.Properties)).EndInit();
            this.uxWizardPageInvalidExchangeKey.ResumeLayout(false);
            this.uxWizardPageInvalidExchangeKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey2.Properties)).EndInit();
            this.uxWizardPageNoContract.ResumeLayout(false);
            this.uxWizardPageNoContract.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).EndInit();
            this.uxWizardPageCaseConditions.ResumeLayout(false);
            this.uxWizardPageCaseConditions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTerms.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTerms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCustomerPhone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCustomerEMail.Properties)).EndInit();
            this.uxWizardPageTimeout.ResumeLayout(false);
            this.uxWizardPageTimeout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage3)).EndInit();
            this.uxWizardPageCaseRejected.ResumeLayout(false);
            this.uxWizardPageCaseRejected.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage4)).EndInit();
            this.uxWizardPageCaseAlreadySent.ResumeLayout(false);
            this.uxWizardPageCaseAlreadySent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage5)).EndInit();
            this.uxWizardPageCaseSentOK.ResumeLayout(false);
            this.uxWizardPageCaseSentOK.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage6)).EndInit();
            this.uxWizardPageConditionsError.ResumeLayout(false);
            this.uxWizardPageConditionsError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage7)).EndInit();
            this.uxWizardPageSendingError.ResumeLayout(false);
            this.uxWizardPageSendingError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage8)).EndInit();
            this.uxWizardPageNoAuth_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageNoAuth_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.validationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Holds the customer block shown on the conditions page. The address arrives already
        /// joined into one line, and the zip code and city arrive already combined.
        /// </summary>
        private class CaseConditionsData
        {
            public string CounterpartyName;
            public string CounterpartyAddress;
            public string CounterpartyZipCodeAndCity;
            public string CounterpartyTaxId;
            public string CustomerEmail;
            public string CustomerPhone;

            public CaseConditionsData(string counterpartyName, string counterpartyAddress, string counterpartyZipCodeAndCity,
                string counterpartyTaxId, string customerEmail, string customerPhone)
            {
                this.CounterpartyName = counterpartyName;
                this.CounterpartyAddress = counterpartyAddress;
                this.CounterpartyZipCodeAndCity = counterpartyZipCodeAndCity;
                this.CounterpartyTaxId = counterpartyTaxId;
                this.CustomerEmail = customerEmail;
                this.CustomerPhone = customerPhone;
            }
        }

    }
}
