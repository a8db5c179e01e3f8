/*
 * Runs a step-by-step account registration wizard on a DevExpress wizard control and sends every
 * request through a presenter built in the two-argument constructor. On load it either shows only
 * a blocking information page, or fetches consents and registration types, fills the data page and
 * attaches field validation rules. Moving forward from the data page checks the inputs, sends user
 * data and consents, then invoice data, then asks for an emailed code. Moving forward from the
 * code page submits that code. Failures come back either as a hadErrors flag, which leads to the
 * timeout page, or as an exception, which leads to the error page. ShowRequestResult switches page
 * visibility so the wizard lands on the right page, and Success and UserHasExchangeKey expose the
 * outcome to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraWizard;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.ViewResources;
using ApfinoService.Model;
using Optima.Common.Helpers;
using System.Linq;
using Optima.Common.View.Presenters;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Apfino;
using Optima.Common.Logic.Messages;
using log4net;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Components.Validation.Rule;

namespace Optima.Common.View.WinForms
{
    [View(ViewId.ApfinoInvoicesCreateAccountWizard)]
    [Procedure(ProcedureId.InvoicesCreateAccountWizard)]
    public partial class ApfinoInvoicesCreateAccountWizardView : OpForm, IApfinoWizardView
    {	
		/// <summary>
		/// Do przekazania informacji do widoku, że podczas zakładania konta przekazane zostaną faktury lub tylko OM.
		/// </summary>
		public bool WithoutInvoices = false;
		/// <summary>
		/// A single document to report. When it is set, it takes precedence over DokumentyHaMagIDs
		/// both when invoice data is sent and when the status update runs after success.
		/// </summary>
		public CDNHlmn.DokumentHaMag DokumentHaMag { get; set; }
		/// <summary>
		/// Used for sending only when WithoutInvoices is false and DokumentHaMag is null. The
		/// status update after success uses it whenever DokumentHaMag is null.
		/// </summary>
		public int[] DokumentyHaMagIDs { get; set; }
		/// <summary>
		/// Becomes true only after the emailed code is accepted without errors, and stays true even
		/// if the later invoice status update fails.
		/// </summary>
		public bool Success { get { return _success; } }
		/// <summary>
		/// Set only by the configuration link handler, which also closes the form and so skips the
		/// cancel confirmation.
		/// </summary>
		public bool UserHasExchangeKey { get { return _userHasExchangeKey; } }

		private bool _success = false;
		private bool _userHasExchangeKey = false;		
		
        private Presenters.ApfinoCreateAccountWizardPresenter _presenter = null;
		private ApfinoOptimaWrapper _apfinoOptimaWrapper = null;
		private static readonly ILog _logger = LogManager.GetLogger(typeof(ApfinoInvoicesCreateAccountWizardView));

		/// <summary>
		/// True only while OnLoad runs. Page switches made during loading therefore bypass the
		/// request logic in SelectedPageChanging.
		/// </summary>
		private bool _viewLoadingEnd = false;

		/// <summary>
		/// Identifier returned by the first request. It is passed to every later request of the
		/// same registration.
		/// </summary>
		private string _applicationId;
		/// <summary>
		/// Kept in server order. Positions 0 to 3 map onto the four consent controls, and any
		/// further entries are neither shown nor sent.
		/// </summary>
		private Consent[] _consents;
		private DictionaryEntry[] _registrationTypes;

		/// <summary>
		/// Set when the first request reports errors. Together with _showFirstSuccessPage it
		/// decides whether CreateValidatorRules leaves the error page visible.
		/// </summary>
		private bool _showFirstErrorPage;
		/// <summary>
		/// Despite its name, this is set when the first request throws, so the error page stays
		/// visible.
		/// </summary>
		private bool _showFirstSuccessPage;
		private bool _activationRequiredPart2;

        #region Init
        /// <summary>
        /// Leaves the presenter and wrapper null. OnLoad dereferences the wrapper, so a form built
        /// this way cannot finish loading.
        /// </summary>
        public ApfinoInvoicesCreateAccountWizardView()
        {
            InitializeComponent();
        }

        public ApfinoInvoicesCreateAccountWizardView(ViewContext _context, ApfinoOptimaWrapper _apfinoOptimaWrapper) : base(_context)
        {
            InitializeComponent();				

			this._apfinoOptimaWrapper = _apfinoOptimaWrapper;
            this._presenter = new Optima.Common.View.Presenters.ApfinoCreateAccountWizardPresenter(this, this._apfinoOptimaWrapper, _logger);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Raised before base.OnLoad so that selecting the timeout or error page inside
            // ShowFirstTimeout skips the forward-navigation handling.
            _viewLoadingEnd = true;
            base.OnLoad(e);

			if (WithoutInvoices)
				_logger.Info("Debtcollection Create Account Wizard without invoice(s).");
			else
			{
				if (DokumentyHaMagIDs != null)
					_logger.Info($"Invoices Create Account Wizard for table of {DokumentyHaMagIDs?.Length} invoice(s).");
				else if (DokumentHaMag != null)
					_logger.Info($"Invoices Create Account Wizard for one invoice {DokumentHaMag.NumerPelny}.");
				else
					_logger.Info($"Invoices Create Account Wizard for no invoice.");
			}	

			//BR na kontrahenta
			if (this._apfinoOptimaWrapper.IsAccountingOfficeOnClientDB)
			{
				// In this mode no request is sent and no validation rules or company labels are
				// set. Only the informational page stays visible.
				this.uxWizardPageStart.Visible = this.uxWizardPageRegistrationData1.Visible = this.uxWizardPageTimeout.Visible = this.uxWizardPageRegistrationCode.Visible = this.uxWizardPageSuccess.Visible = this.uxWizardPageError.Visible = false;
				this.uxWizardPageNoAuth_BROnClientDB.Visible = true;
				_logger.Info("Cannot create Apfino account - Accounting Office working on Customer DB");
			}
			else
			{
				// Must run before CreateValidatorRules, which reads the flags set here to decide
				// whether the error page stays visible.
				ShowFirstTimeout();
				CreateValidatorRules();
			}

			_viewLoadingEnd = false;
        }

		#endregion

		#region Validator rules
		private void CreateValidatorRules()
		{
			// An email format mismatch is only a warning, while the phone rule below is critical.
			// HandlePrevPageClick itself only checks that the email is not empty.
			OpEmailValidationRule emailValidation = new OpEmailValidationRule();
			emailValidation.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning;
			this.uxValidationProvider.SetValidationRule(this.uxUserEMailTextBox, emailValidation);

			OpApfinoPhponeValidationRule phoneValidation = new OpApfinoPhponeValidationRule();
			phoneValidation.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
			this.uxValidationProvider.SetValidationRule(this.uxUserPhoneTextBox, phoneValidation);

			// The company labels are filled here, so they are set even when the first request
			// failed.
			this.uxCompanyNameLabel.Text = this._apfinoOptimaWrapper.CompanyFullNameFirstLine;
			this.uxCompanyAddressLabel.Text = this._apfinoOptimaWrapper.CompanyOneStringAddress;
			this.uxCompanyTaxIdLabel.Text = string.Format(ApfinoResources.NipWithLabel, ApfinoOptimaWrapper.CompanyNip(this._presenter.Context));

			// Consent captions are drawn as HTML, and these handlers open the links they contain.
			this.uxConsent1.Properties.HyperlinkClick += opLabel4_HyperlinkClick;
			this.uxConsent2.Properties.HyperlinkClick += opLabel5_HyperlinkClick;
			this.uxConsent3.Properties.HyperlinkClick += opLabel1_HyperlinkClick;
			this.uxConsent4.Properties.HyperlinkClick += opLabel6_HyperlinkClick;

			// After a successful first request the error page is hidden. It becomes visible again
			// only through ShowRequestResult or a failure path in the page-change handler.
			if (!_showFirstErrorPage && !_showFirstSuccessPage)
				this.uxWizardPageError.Visible = false;
		}
		#endregion

		#region Apfino registration - pages and data preperation		
		private void ShowFirstTimeout()
		{
			bool hadErrors = false;
			RegistrationConsentsResponse registrationConsentsResponse;

			try
			{
				// The presenter reports a failed response through hadErrors. In that case the
				// response fields are not read.
				registrationConsentsResponse = _presenter.GetRegistrationBasicData(ActionType.ctRegistrationBasicData, ref hadErrors);
				if (hadErrors)
				{
					_showFirstErrorPage = true;
					ShowRequestResult(null, hadErrors);

					// Hides the data and code pages so the wizard cannot move on to them after a
					// failed start.
					this.uxWizardPageRegistrationData1.Visible = this.uxWizardPageRegistrationCode.Visible = false;
					this.uxWizard.SelectedPage = this.uxWizardPageTimeout;
					return;
				}

                _applicationId = registrationConsentsResponse.ApplicationId;
				_consents = registrationConsentsResponse.Consents;
				_registrationTypes = registrationConsentsResponse.RegistrationTypes;

				ShowRegistrationADataPage1();
				// The dropdown lists names only. HandleRegistrationDataPage1 maps the chosen name
				// back to its code.
				PrepareCompanyRegistrationDropDownData();
			}
			catch (Exception exc)
			{
				//przełączamy error wiadomość
				_showFirstSuccessPage = true;
				ShowRequestResult(exc, hadErrors);
				this.uxWizardPageRegistrationData1.Visible = this.uxWizardPageRegistrationCode.Visible = false;
				this.uxWizard.SelectedPage = this.uxWizardPageError;
			}
		}

		private void ShowRegistrationADataPage1()
		{
			// With five consents, only the first four are used. With two consents, the third and
			// fourth controls keep whatever visibility the designer gave them.
			for (int i = 0; i < _consents.Length; i++)
			{
				Consent consent = _consents[i];
				if (i == 0)
					prepareSingleConsent(this.uxConsent1, this.uxConsent1Req, consent);
				else if (i == 1)
					prepareSingleConsent(this.uxConsent2, this.uxConsent2Req, consent);
				else if (i == 2)
					prepareSingleConsent(this.uxConsent3, this.uxConsent3Req, consent);
				else if (i == 3)
				{
					// An "info" entry has nothing to tick, so it is shown as a text label.
					// HandleRegistrationDataPage1 always sends its ID as accepted.
					if (consent.Type == "info")
					{
						this.uxConsent4_Label.Visible = true;
						this.uxConsent4_Label.Text = consent.Text;
					}
					else
						prepareSingleConsent(this.uxConsent4, this.uxConsent4Req, consent);
				}
			}
		}

		private void prepareSingleConsent(OpCheckBox consent, OpLabel label, Consent apfinoConsent)
		{
			consent.Visible = true;
			consent.Text = apfinoConsent.Text;
			// The server's Selected flag pre-ticks the box. The red marker is only ever shown
			// here, and HandlePrevPageClick treats a visible marker as "mandatory".
			consent.Checked = apfinoConsent.Selected;
			if (apfinoConsent.Required)
				label.Visible = true;
		}

		private void PrepareCompanyRegistrationDropDownData()
		{
			this.uxCompanyRegistrationTypeDropDown.DataSource = _registrationTypes.Select(o => o.Name).ToList();	
		}

		private bool HandleRegistrationDataPage1(out bool activationRequired, out bool hadErrors, out bool exceptionOccurred)
		{
			// All three outputs start false so the caller can tell which one caused a false
			// return.
			activationRequired = hadErrors = exceptionOccurred = false;
			try
			{
				// The array is sized from the visible controls. Example: consents 1 and 3 ticked
				// and the fourth entry shown as info gives 1+0+1+0+1 = 3 slots.
				int checkedConsentsCount = (this.uxConsent1.Visible && this.uxConsent1.Checked ? 1 : 0)
												+ (this.uxConsent2.Visible && this.uxConsent2.Checked ? 1 : 0)
												+ (this.uxConsent3.Visible && this.uxConsent3.Checked ? 1 : 0)
												+ (this.uxConsent4.Visible && this.uxConsent4.Checked ? 1 : 0)
												+ (this.uxConsent4_Label.Visible ? 1 : 0);

				string[] checkedconsents = new string[checkedConsentsCount];
				int checkedIndex = 0;
				// Fills the IDs in consent order. Position 3 counts when its checkbox is visible
				// and ticked, or when it is shown as the info label.
				for (int i = 0; i < _consents.Length; i++)
				{
					Consent consent = _consents[i];
					if (i == 0 && this.uxConsent1.Checked)
						checkedconsents[checkedIndex++] = consent.Id;
					else if (i == 1 && this.uxConsent2.Checked)
						checkedconsents[checkedIndex++] = consent.Id;
					else if (i == 2 && this.uxConsent3.Checked)
						checkedconsents[checkedIndex++] = consent.Id;
					else if (i == 3 && ((this.uxConsent4.Visible && this.uxConsent4.Checked) || this.uxConsent4_Label.Visible))
						checkedconsents[checkedIndex++] = consent.Id;
				}

				string selecteRegitrationCode = "";
				// Compares the dropdown text with each name. If nothing matches, the code stays
				// empty; if names repeat, the last match wins.
				foreach (var entry in _registrationTypes)
				{
					if (entry.Name == this.uxCompanyRegistrationTypeDropDown.Text)
						selecteRegitrationCode = entry.Code;
				}

				ApfinoService.Model.UserData userData = new ApfinoService.Model.UserData
				{
					Name = this.uxUserNameTextBox.Text,
					Surname = this.uxUserSurnameTextBox.Text,
					Email = this.uxUserEMailTextBox.Text,
					Phone = this.uxUserPhoneTextBox.Text
				};

				// The presenter reports activationRequired and hadErrors through the ref
				// parameters.
				this._presenter.SendRegistrationData(this._applicationId, selecteRegitrationCode, userData, checkedconsents, ref activationRequired, ref hadErrors);
				// ShowRequestResult is not called on this path. The page-change handler shows and
				// selects the error page itself.
				if (activationRequired)
				{
					return false;
				}
				if (hadErrors)
				{
					ShowRequestResult(null, hadErrors);
					return false;
				}
				//jesli poszedł request na weryfikację to przechodzimy
				this.uxWizardPageRegistrationCode.Visible = true;
				return true;
			}
			catch (Exception exc)
			{
				// Tells the caller to redirect to the error page, which ShowRequestResult has just
				// made visible.
				exceptionOccurred = true;
				ShowRequestResult(exc, hadErrors);
				return false;
			}
		}

		private bool HandleRegistrationDataPage2(out bool hadErrors, out bool exceptionOccurred)
		{			
			hadErrors = exceptionOccurred = false;
			try
			{
				// Without invoices, the overload that takes no IDs is used. Otherwise a single
				// document wins over the ID array.
				if (this.WithoutInvoices)
					this._presenter.SendRegistrationInvoicesData(this._applicationId, ref hadErrors);
				else
				{
					if (this.DokumentHaMag != null)
						this._presenter.SendRegistrationInvoiceData(this._applicationId, this.DokumentHaMag, ref hadErrors);
					else
						this._presenter.SendRegistrationInvoicesData(this._applicationId, this.DokumentyHaMagIDs, ref hadErrors);
				}
				

				if (hadErrors)
				{
					ShowRequestResult(null, hadErrors);
					return false;
				}
				return true;
			}
			catch (Exception exc)
			{
				exceptionOccurred = true;
				ShowRequestResult(exc, hadErrors);
				return false;
			}
		}
		
		private bool HandleAskForRegistrationCode(out bool hadErrors, out bool exceptionOccurred)
		{
			hadErrors = exceptionOccurred = false;
			try
			{
				// Returns counter text for the emailed code. When it is null or empty, the title
				// without a counter is used, formatted with that same empty value.
				string timeout = this._presenter.AskForRegistrationCode(this._applicationId, ref hadErrors);

				if(!string.IsNullOrEmpty(timeout))
					this.uxEMailCodeTitleLabel.Text = string.Format(ApfinoResources.eMailCodeTitleLabel, timeout);
				else
					this.uxEMailCodeTitleLabel.Text = string.Format(ApfinoResources.eMailCodeTitleLabelEmptyCounter, timeout);

				// The title is updated before this check, so it changes even when the request
				// failed.
				if (hadErrors)
				{
					ShowRequestResult(null, hadErrors);
					return false;
				}
				return true;
			}
			catch (Exception exc)
			{
				exceptionOccurred = true;
				ShowRequestResult(exc, hadErrors);
				return false;
			}
		}
		private bool HandleRegistrationAcceptPage3(out bool hadErrors, out bool exceptionOccurred)
		{
			hadErrors = exceptionOccurred = false;
			// Set when the code is rejected. It is kept apart from hadErrors so the user stays on
			// the code page to try again.
			bool exKeyError = false;
			try
			{
				this._presenter.AcceptRegistrationCodeAndGetExchangeKey(this._applicationId, this.uxRegistrationCodeTextBox.Text, ref exKeyError, ref hadErrors);
				if (exKeyError)
				{
					// Returns false with both out flags false, which makes the page-change handler
					// cancel the move.
					ClearRegCode();
					return false;
				}
				if (hadErrors)
				{
					ShowRequestResult(null, hadErrors);
					return false;
				}

				//teraz jesteśmy pewni że jest i to wystawiamy na zewnątrz
				this._success = true;
				// A failed status update is only logged. The registration still counts as done and
				// the method returns true.
				try
				{
					if (this.DokumentHaMag != null)
						this._presenter.SaveInvoicesTrNStatusTransferred(this.DokumentHaMag);
					else
						this._presenter.SaveInvoicesTrNStatusTransferred(this.DokumentyHaMagIDs);
				}
				catch (Exception exc)
				{
					_logger.Error($"Nie udało się zaktualizować statusu faktur po pomyślnym przekazaniu ich do Apfino przy okazji kreowania konta.", exc);
				}
				return true;
			}
			catch (Exception exc)
			{
				exceptionOccurred = true;
				ShowRequestResult(exc, hadErrors);
				return false;
			}
		}

		/// <summary>
		/// An exception takes priority over hadErrors. The success page is always hidden first, so
		/// SelectedPageChanged redirects any arrival there to the error page. When there is no
		/// exception and no error, only the success page is hidden.
		/// </summary>
		private void ShowRequestResult(Exception exc, bool hadErrors)
		{
			this.uxWizardPageSuccess.Visible = false;
			if (exc != null)
			{
				// The wrapper handles the exception before the error page becomes visible.
				ApfinoOptimaWrapper.HandleApfinoException(exc, this._presenter.Context, true);
				this.uxWizardPageError.Visible = true;
			}
			else if (hadErrors)
				this.uxWizardPageTimeout.Visible = true;
		}

		#endregion

		#region UI changes

		#region Custom events
		/// <summary>
		/// Reacts only to forward moves from the data page and the code page; every other move
		/// passes unchanged. Setting e.Page redirects the move, and e.Cancel keeps the current
		/// page.
		/// </summary>
		private void uxWizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
		{
			if (_viewLoadingEnd) return;
			bool hadErrors, exceptionOccurred;

			if (e.PrevPage == this.uxWizardPageRegistrationData1 && e.Direction == Direction.Forward)
			{
				// Validates the page being left before any request is sent.
				if (HandlePrevPageClick())
				{
					bool activationRequired;
					// The return value is ignored; the outcome is read from the three flags
					// instead.
					HandleRegistrationDataPage1(out activationRequired, out hadErrors, out exceptionOccurred);

					if (activationRequired)
					{
						// The activation path does not go through ShowRequestResult, so the error
						// page is shown and the success page hidden here before redirecting.
						this.uxWizardPageError.Visible = true;
						this.uxWizardPageSuccess.Visible = false;
						e.Page = this.uxWizardPageError;
					}
					else if (hadErrors)
					{
						e.Page = this.uxWizardPageTimeout;
					}
					else if (exceptionOccurred)
					{
						e.Page = this.uxWizardPageError;
					}
					else
					{
						//Wysłanie zgoód i danych - jesli się powiodło, to weryfikacja maila
						if (HandleRegistrationDataPage2(out hadErrors, out exceptionOccurred))
						{
							// The code page is made visible before the code request. On success
							// e.Page is left alone and the wizard moves on normally.
							this.uxWizardPageRegistrationCode.Visible = true;
							//Wysłanie prośby o kod
							bool codeRequested = HandleAskForRegistrationCode(out hadErrors, out exceptionOccurred);
							if (!codeRequested)
							{
								if (hadErrors)
									e.Page = this.uxWizardPageTimeout;
								else if (exceptionOccurred)
									e.Page = this.uxWizardPageError;
							}
						}
						else
						{
							if (hadErrors)
								e.Page = this.uxWizardPageTimeout;
							else if (exceptionOccurred)
								e.Page = this.uxWizardPageError;
						}
					}
				}
				else
					e.Cancel = true;
			}

			else if (e.PrevPage == this.uxWizardPageRegistrationCode && e.Direction == Direction.Forward)
			{
				if (HandlePrevPageClick())
				{
					// A rejected code leaves both flags false, so the move is cancelled and the
					// emptied code box keeps focus.
					if (!HandleRegistrationAcceptPage3(out hadErrors, out exceptionOccurred))
					{
						if (hadErrors)
							e.Page = this.uxWizardPageTimeout;
						else if (exceptionOccurred)
							e.Page = this.uxWizardPageError;
						else e.Cancel = true;
					}
				}
				else
					e.Cancel = true;
			}
		}

		/// <summary>
		/// Runs after a page change. Arriving at the success page while it is hidden, as it is
		/// after ShowRequestResult, switches to the error page instead.
		/// </summary>
		private void uxWizard_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
		{
			if (e.Page == this.uxWizardPageRegistrationCode)
			{
                this.uxRegistrationCodeTextBox.Select();
			}
			else if (e.Page == this.uxWizardPageSuccess && !this.uxWizardPageSuccess.Visible)
				this.uxWizard.SelectedPage = this.uxWizardPageError;
		}

		/// <summary>
		/// Metoda zawiera walidacje wypełnienia formularzy poszczególnych stron
		/// sprawdza czy zaznaczone odpowiednie zgody, czy wypełnione pola w formularzu
		/// </summary>
		/// <returns>Informacja czy wszystko wypełnione co powinno i można przejść dalej</returns>
		bool HandlePrevPageClick()
		{
			// During SelectedPageChanging, SelectedPage is still the page being left. Checks stop
			// at the first failing control and focus it.
			if (this.uxWizard.SelectedPage == this.uxWizardPageRegistrationData1)
			{
				if (this.uxCompanyRegistrationTypeDropDown.SelectedItem == null)
				{
					this.uxCompanyRegistrationTypeDropDown.Select();
					return false;
				}

				// A consent blocks progress only when both its checkbox and its red marker are
				// visible. A fourth consent shown as the info label never blocks.
				if (this.uxConsent1.Visible && this.uxConsent1Req.Visible && !this.uxConsent1.Checked)
				{
					this.uxConsent1.Select();
					return false;
				}
				if (this.uxConsent2.Visible && this.uxConsent2Req.Visible && !this.uxConsent2.Checked)
				{
					this.uxConsent2.Select();
					return false;
				}
				if (this.uxConsent3.Visible && this.uxConsent3Req.Visible && !this.uxConsent3.Checked)
				{
					this.uxConsent3.Select();
					return false;
				}
				if (this.uxConsent4.Visible && this.uxConsent4Req.Visible && !this.uxConsent4.Checked)
				{
					this.uxConsent4.Select();
					return false;
				}
				// First name and surname need at least three characters: "Al" focuses the field
				// and blocks, "Ala" passes. The phone number is not checked here.
				if (string.IsNullOrEmpty(this.uxUserNameTextBox.Text) || this.uxUserNameTextBox.Text.Length < 3)
				{
					this.uxUserNameTextBox.Select();
					return false;
				}
				if (string.IsNullOrEmpty(this.uxUserSurnameTextBox.Text) || this.uxUserSurnameTextBox.Text.Length < 3)
				{
					this.uxUserSurnameTextBox.Select();
					return false;
				}
				if (string.IsNullOrEmpty(this.uxUserEMailTextBox.Text))
				{
					this.uxUserEMailTextBox.Select();
					return false;
				}
			}
			else if (this.uxWizard.SelectedPage == this.uxWizardPageRegistrationCode)
			{
				// An empty code focuses the box and blocks the move, so no request is sent.
				if (string.IsNullOrEmpty(this.uxRegistrationCodeTextBox.Text))
				{
					this.uxRegistrationCodeTextBox.Select();
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Buttone events		
		private void uxGoToConfigLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			// The flag is set before Close so FormClosing skips the confirmation and the caller
			// can read it.
			_userHasExchangeKey = true;
			Close();
		}
		
		private void uxGoToApfino_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			UrlRunner urlRunner = new UrlRunner(_presenter.Context);
			// Opens a fixed site address, not a link taken from the label.
			urlRunner.Run("https://apfino.pl", string.Empty);
		}

		private void opLabel4_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			UrlRunner urlRunner = new UrlRunner(_presenter.Context);
			// e.Link comes from the HTML in the consent caption that was clicked.
			urlRunner.Run(e.Link, string.Empty);
		}
		
		private void opLabel5_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			UrlRunner urlRunner = new UrlRunner(_presenter.Context);
			urlRunner.Run(e.Link, string.Empty);
		}
		
		private void opLabel1_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			UrlRunner urlRunner = new UrlRunner(_presenter.Context);
			urlRunner.Run(e.Link, string.Empty);
		}
		
		private void opLabel6_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			UrlRunner urlRunner = new UrlRunner(_presenter.Context);
			urlRunner.Run(e.Link, string.Empty);
		}
		
		private void opLabel8_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			UrlRunner urlRunner = new UrlRunner(_presenter.Context);
			urlRunner.Run(e.Link, string.Empty);
		}

		private void opLabel31_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			UrlRunner urlRunner = new UrlRunner(_presenter.Context);
			urlRunner.Run("https://apfino.pl", string.Empty);
		}

		private void opLabel2_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			// When the clicked link equals one fixed address, that address is opened. Any other
			// link opens a second fixed address instead of e.Link.
			string addr = e.Link == "https://apfino.pl/c/optima/kontakt/(?)" ? "https://apfino.pl/c/optima/kontakt/(?)" : "https://app.apfino.pl/ext/optima/onboarding/";
			UrlRunner urlRunner = new UrlRunner(_presenter.Context);
			urlRunner.Run(addr, string.Empty);
		}
		
		/// <summary>
		/// Obsługa repozytora przycisku do komendy ponownego wysłania kodu rejestracyjnego
		/// </summary>
		private void uxRegistrationCodeSendNewMailLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			// Clears the code box and hides the invalid-code label before asking for a new code.
			HandleRegistrationCodeSendNewMessage();
			bool hadErrors, exceptionOccurred;
			// If the request fails, the wizard jumps straight to the timeout or error page.
			bool codeRequested = HandleAskForRegistrationCode(out hadErrors, out exceptionOccurred);
			if (!codeRequested)
			{
				if (hadErrors)
					this.uxWizard.SelectedPage = this.uxWizardPageTimeout;
				else if (exceptionOccurred)
					this.uxWizard.SelectedPage = this.uxWizardPageError;
			}
		}
		
		private void ClearRegCode()
		{
			this.uxRegistrationCodeTextBox.Text = string.Empty;
			// The red label stays visible until the next "send new code" click hides it.
			this.uxEMailCodeInvaildCodeLabel.Visible = true;
			this.uxRegistrationCodeTextBox.Select();
		}
		
		private void HandleRegistrationCodeSendNewMessage()
		{
			this.uxRegistrationCodeTextBox.Text = string.Empty;
			this.uxEMailCodeInvaildCodeLabel.Visible = false;
			this.uxRegistrationCodeTextBox.Select();
		}
		
		#endregion

		#endregion

		#region Buttons Design

		/// <summary>
		/// Sizes come from FontFactory.CalcWidth. Next and Finish share one spot: Width minus
		/// CalcWidth(30) minus CalcWidth(132) from the left.
		/// </summary>
		int buttonsWidth
		{
			get { return FontFactory.CalcWidth(132); }
		}
		int buttonsMargin
		{
			get { return FontFactory.CalcWidth(30); }
		}

		int nextXpos
		{
			get{ return this.Width - FontFactory.CalcWidth(30) - buttonsWidth; }
		}
		int finishXpos
		{
			get { return this.Width - FontFactory.CalcWidth(30) - buttonsWidth; }
		}
				
		private void uxWizard_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
		{	
			e.HelpButton.Button.Width = buttonsWidth;
			e.HelpButton.Location = new Point(buttonsMargin, e.NextButton.Button.Location.Y);

			// Back is always hidden, so the user cannot return to an earlier page.
			e.PrevButton.Visible = false;
			
			e.NextButton.Button.Width = buttonsWidth;
			e.NextButton.Location = new Point(nextXpos, e.NextButton.Button.Location.Y);
			
			e.FinishButton.Button.Width = buttonsWidth;
			e.FinishButton.Location = new Point(finishXpos, e.NextButton.Button.Location.Y);
			
			e.CancelButton.Button.Width = buttonsWidth;
			// Cancel sits on Finish's spot and is shown only when neither Next nor Finish is
			// visible, so they never overlap. On the timeout page Cancel appears; on the success
			// page Finish appears.
			e.CancelButton.Location = e.FinishButton.Location;

			// On the code page the Next button submits the code, so it gets the confirm caption.
			if (e.Page == this.uxWizardPageRegistrationCode)
				e.NextButton.Text = ApfinoResources.Zatwierdz;
			else
				e.NextButton.Text = ApfinoResources.Dalej;

			if (e.Page == this.uxWizardPageTimeout)
			{
				e.NextButton.Visible = false;
				e.FinishButton.Visible = false;
			}
			else
			{
				e.FinishButton.Visible = e.Page == this.uxWizardPageSuccess;
			}

			e.CancelButton.Visible = !e.NextButton.Visible && !e.FinishButton.Visible;
		}

		private void uxWizard_HelpClick(object sender, WizardButtonClickEventArgs e)
		{
			UrlRunner urlRunner = new UrlRunner(_presenter.Context);
			// Help opens a fixed help address.
			urlRunner.Run("https://help.example/help/optima/pl/ogolne/9/1", string.Empty);
		}		
		#endregion

		private void ApfinoInvoicesCreateAccountWizardView_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Asks for confirmation only when the user closes from the start, data or code page
			// and neither flag is set. Closing from the timeout, error or success page happens at
			// once, and answering No cancels the close.
			if (!_activationRequiredPart2 && !_userHasExchangeKey && e.CloseReason == CloseReason.UserClosing
				&& (this.uxWizard.SelectedPage == this.uxWizardPageStart || this.uxWizard.SelectedPage == this.uxWizardPageRegistrationData1
					|| this.uxWizard.SelectedPage == this.uxWizardPageRegistrationCode))
			{
				ViewResult res = _presenter.Context.MessageShower.ShowMessage(OptimaMessageId.ApfinoWizardCancelMessage);
				if (res == ViewResult.No)
					e.Cancel = true;
			}
		}

    }
}
