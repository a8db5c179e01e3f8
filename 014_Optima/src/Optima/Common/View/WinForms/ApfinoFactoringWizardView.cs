/*
 * Drives a DevExpress wizard form that takes one invoice through factoring: checking the exchange
 * key, account, contract and auth, fetching funding conditions, funding the invoice, and showing a
 * result page. InitializeWizardBeforeOpeningWindow must run first, because it stores the wrapper,
 * the document and the batch position and creates the presenter that every later step uses. For
 * FactoringVendorType.PayU batches with more than one invoice, conditions and funding can run
 * before the form is shown, and the form closes itself on several outcomes. Otherwise OnLoad,
 * InitializeWizard and SelectedPageChanging pick pages from the shared OK flags and the page that
 * each step returns. FormClosing turns the outcome flags into Abort for the caller.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ApfinoService.Model;
using DevExpress.Utils;
using DevExpress.XtraWizard;
using CDNHlmn;
using log4net;
using Optima.Common.Helpers;
using Optima.Common.Logic.Apfino;
using Optima.Common.Logic.Resources;
using Optima.Common.Logic.Services;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms
{
	/// <summary>
	/// A wizard form for one invoice of a batch, numbered _invoiceLp of _invoicesCount. Its state
	/// lives in instance flags that the check, conditions, funding and closing steps set and read
	/// in turn.
	/// </summary>
	[Procedure(ProcedureId.ApfinoWizardFactoring)]
	[View(ViewId.ApfinoWizardFactoring)]
	public class ApfinoFactoringWizardView : OpForm, IApfinoWizardView
	{
		/// <summary>
		/// Each step logs through this one logger, and the same logger is passed to the presenter.
		/// </summary>
		private static readonly ILog _log = LogManager.GetLogger( typeof( ApfinoFactoringWizardView ) );

		/// <summary>
		/// Set only once FundInvoice succeeds. FormClosing reads it to tell a finished run from a
		/// user cancel.
		/// </summary>
		bool _success;
		/// <summary>
		/// Set when the account or contract check fails at closing, on a user cancel, or when the
		/// conditions or funding step hits NoAuth or Timeout, or a counterparty transfer reports no
		/// auth.
		/// </summary>
		bool _abort;
		/// <summary>
		/// Set when getting conditions ends with CounterpartyLimitExceeded.
		/// </summary>
		bool _noCounterparty;
		/// <summary>
		/// Set when ProcessApfinoException closes the form after an exception. FormClosing then
		/// does not count the close as an abort.
		/// </summary>
		public bool ClosedAfterException;
		/// <summary>
		/// Set each time the code closes the form itself. The page-change handler reads it and
		/// cancels a pending page change instead of moving to a page on a closing form.
		/// </summary>
		bool _closeAfterOpen;
		/// <summary>
		/// These three flags record which status closed the form in batch mode, so FormClosing does
		/// not treat that close as an abort.
		/// </summary>
		bool _closedAfterInvoiceRejected;
		bool _closedAfterInvoiceAlreadySent;
		bool _closedAfterInvoiceRejectedCounterpartyLimit;
		/// <summary>
		/// Set when the silent PayU batch attempt lands on the timeout page. InitializeWizard then
		/// shows only that page.
		/// </summary>
		bool _timeoutBeforeOpening;
		/// <summary>
		/// Set by the extra skip button. It keeps a skip from counting as an abort.
		/// </summary>
		bool _skipped;
		/// <summary>
		/// True only after GetFundingConditions got a non-null response with OK status.
		/// SetParametersBeforeOpeningWindow and the exception handler read it to tell a conditions
		/// failure from a funding failure.
		/// </summary>
		bool _conditionsReceived;

		public bool Success => _success;

		public bool Abort => _abort;

		public bool NoCounterparty => _noCounterparty;

		/// <summary>
		/// An extra wizard button created in InitializeWizard with ApfinoResources.Pomin text. It
		/// closes the form as a skip.
		/// </summary>
		DevExpress.XtraWizard.WizardButton uxEndOK;
		/// <summary>
		/// True during OnLoad, so pages selected by InitializeWizard do not trigger the
		/// forward-navigation logic.
		/// </summary>
		bool _ignorePageChanging;
		/// <summary>
		/// True while GetFundingConditions runs. Forward navigation is cancelled during that time,
		/// and InitializeWizard skips its whole check-and-fetch block if it is set.
		/// </summary>
		bool _getConditionsOpeningWhileScanningInvoices;
		/// <summary>
		/// True while the account, contract and auth check runs. The key pages' forward handler
		/// returns at once if it is set.
		/// </summary>
		bool _getFundingConditionsRunning;

		private int _invoicesCount;
		private int _invoiceLp;

		/// <summary>
		/// Created in InitializeWizardBeforeOpeningWindow. Every method that reaches the presenter
		/// or its Context assumes that call came first.
		/// </summary>
		private ApfinoFactoringWizardPresenter Presenter;
		private ApfinoOptimaWrapper ApfinoOptimaWrapper;
		/// <summary>
		/// Read from the presenter at setup and in InitializeWizard. CheckAccountAndContractAndAuth
		/// refreshes it while it is still Undefined.
		/// </summary>
		FactoringVendorType _factoringVendorType;

		/// <summary>
		/// Results of the last account, contract and auth check. Only the first invoice of a batch
		/// runs the check; later invoices set the first two to true and leave the third false.
		/// </summary>
		bool _accountIsOK;
		bool _contractIsOK;
		bool _authUseFactoringIsOk;

		/// <summary>
		/// The last funding conditions response. It is cleared at the start of each fetch and stays
		/// null on failure.
		/// </summary>
		FundingConditionsResponse _fundingConditionsResponseData;
		/// <summary>
		/// The page InitializeWizard should open on when the checks passed but conditions or
		/// funding returned a page.
		/// </summary>
		BaseWizardPage _startPage;
		/// <summary>
		/// A file path that the presenter fills while fetching conditions. The preview link opens
		/// it, and it is deleted after funding or after a failed fetch.
		/// </summary>
		string ePodsFileName = "";
		/// <summary>
		/// A reference that the presenter returns with the conditions and that is passed back when
		/// funding.
		/// </summary>
		string _fundingReference = "";

		/// <summary>
		/// Set when a counterparty transfer changed its ApfinoStatSync. On later failure or success
		/// paths, MarkCounterpartyAsTransferForApfino is called with _putToHistoricalBufferID.
		/// </summary>
		bool _putToHistoricalBufferOK;
		int _putToHistoricalBufferID;
		/// <summary>
		/// The document's ApfinoStatFakt captured before fetching conditions. If the value differs
		/// afterwards, the document is saved; otherwise the counterparty is marked instead.
		/// </summary>
		int _daysPaymentDate;

		[System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
		private DokumentHaMag _dokumentHaMag;
		/// <summary>
		/// The invoice document being factored. It is set once in
		/// InitializeWizardBeforeOpeningWindow and used for its number in titles and logs.
		/// </summary>
		DokumentHaMag RecNr
		{
			get { return _dokumentHaMag; }
			set { _dokumentHaMag = value; }
		}

		/// <summary>
		/// Passed to the presenter's conditions and funding calls.
		/// </summary>
		bool showWaitWindow;

		public ApfinoFactoringWizardView()
		{
			InitializeComponent();
		}

		public ApfinoFactoringWizardView( ViewContext _context ) : base( _context )
		{
			InitializeComponent();
		}

		/// <summary>
		/// Stores the inputs and builds the presenter. Only for a PayU batch with more than one
		/// invoice does it check the account, fetch conditions and fund the invoice before the form
		/// opens. It returns the negation of result, so every other vendor or a single invoice
		/// returns true. A PayU batch returns false only when the checks passed and no timeout page
		/// came back; a missing key, a failed contract or auth check, or a timeout returns true.
		/// </summary>
		public bool InitializeWizardBeforeOpeningWindow( ApfinoOptimaWrapper _apfinoOptimaWrapper, DokumentHaMag _dokumentHaMag, int _invoicesCount, int _invoiceLp, bool _showWaitWindow )
		{
			bool result = false;

			ApfinoOptimaWrapper = _apfinoOptimaWrapper;
			RecNr = _dokumentHaMag;

			this._invoicesCount = _invoicesCount;
			this._invoiceLp = _invoiceLp;
			this.showWaitWindow = _showWaitWindow;

			Presenter = new ApfinoFactoringWizardPresenter( this, this.ApfinoOptimaWrapper, _log );
			this._factoringVendorType = this.Presenter.GetFactoringVendorType();

			_log.Info( $"Factoring Wizard for invoice {this._invoiceLp} / {this._invoicesCount}. Invoice number: {this.RecNr.NumerPelny}." );

			// Example: PayU with 3 invoices runs this block, while PayU with 1 invoice or any
			// GetBack call skips it and returns true.
			if ( ( this.Presenter.GetFactoringVendorType() == FactoringVendorType.PayU ) && ( _invoicesCount > 1 ) )
			{
				result = true;

				// Only the first invoice checks the key and account. Later invoices in the batch
				// assume the account and contract are OK.
				if ( this._invoiceLp == 1 )
				{
					if ( !this.Presenter.ExchangeKeyIsEmpty )
						this.CheckAccountAndContractAndAuth( "", out this._accountIsOK, out this._contractIsOK, out this._authUseFactoringIsOk );
					else
					{
						_log.Debug( "  Null secret..." );
						result = false;
					}
				}
				else
					this._accountIsOK = this._contractIsOK = true;

				// _page is overwritten by FundInvoice when conditions succeed, so the timeout test
				// below sees the last step's page. If funding succeeds in a batch, FundInvoice
				// also closes the form.
				if ( this._accountIsOK && this._contractIsOK && !this._authUseFactoringIsOk )
				{
					if ( this.GetFundingConditions( out BaseWizardPage _page ) )
					{
						if ( this.FundInvoice( out _page ) )
							this.SetParametersBeforeOpeningWindow();
					}

					// The timeout page is remembered through _timeoutBeforeOpening, so
					// InitializeWizard opens directly on it for the first invoice.
					if ( _page == this.uxWizardPageTimeout )
					{
						result = false;
						this._timeoutBeforeOpening = true;
					}
				}
				else if ( this._accountIsOK && !this._contractIsOK )
				{
					this._startPage = this.uxWizardPageNoContract;
					result = false;
				}
				else if ( this._authUseFactoringIsOk )
				{
					// Shows only the NoAuth page, the same way InitializeWizard does when
					// _authUseFactoringIsOk is set.
					this.uxWizardPageSetExchangeKey.Visible = false;
					this.uxWizardPageInvalidExchangeKey.Visible = false;
					this.uxWizardPageNoContract.Visible = false;
					this.uxWizardPageNoAuth_BROnClientDB.Visible = true;
					this.uxWizard.SelectedPage = this.uxWizardPageNoAuth_BROnClientDB;
					result = false;
				}
				else
					result = false;
			}

			return !result;
		}

		/// <summary>
		/// Setting SelectedPage inside InitializeWizard raises SelectedPageChanging. The flag makes
		/// the handler return at once, so initial page selection never runs the key or funding
		/// logic.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			this._ignorePageChanging = true;
			base.OnLoad( e );
			this.InitializeWizard();
			this._ignorePageChanging = false;
		}

		void InitializeWizard()
		{
			// Read again because a check in InitializeWizardBeforeOpeningWindow may have resolved
			// an Undefined vendor type.
			this._factoringVendorType = this.Presenter.GetFactoringVendorType();

			// Created in code rather than in the designer. uxWizard_CustomizeCommandButtons places
			// it left of Next and shows it only on the conditions page of a multi-invoice run.
			uxEndOK = new WizardButton( this.uxWizard );
			uxEndOK.Visible = false;
			uxEndOK.SetText( ApfinoResources.Pomin );
			uxEndOK.TabIndex = 2;
			uxEndOK.Click += this.uxEndOK_Click;

			// Only the first invoice gets the timeout page. Later invoices fall through to the
			// normal path.
			if ( this._timeoutBeforeOpening && ( this._invoiceLp == 1 ) )
			{
				this.uxWizardPageTimeout.Visible = true;
				this.uxWizardPageInvoiceRejected.Visible = false;
				this.uxWizardPageInvoiceRejectedCounterpartyLimit.Visible = false;
				this.uxWizardPageInvoiceAlreadySent.Visible = false;
				this.uxWizardPageConditionsError.Visible = false;
				this.uxWizardPageFundingError.Visible = false;
				this.uxWizardPageInvoiceSentOK.Visible = false;
				this.uxWizard.SelectedPage = this.uxWizardPageTimeout;
			}
			else
			{
				try
				{
					// Skipped while a conditions fetch is still marked as running, which leaves
					// the page visibility below to the current flag values.
					if ( !this._getConditionsOpeningWhileScanningInvoices )
					{
						if ( this._invoiceLp == 1 )
						{
							// With a stored key the entry page is hidden and the check runs at
							// once. Without one, all three flags stay false and the key page is
							// shown below.
							if ( !this.Presenter.ExchangeKeyIsEmpty )
							{
								this.uxWizardPageSetExchangeKey.Visible = false;

								this.CheckAccountAndContractAndAuth( "", out this._accountIsOK, out this._contractIsOK, out this._authUseFactoringIsOk );
							}
							else
								_log.Debug( "  Null secret..." );
						}
						else
							this._accountIsOK = this._contractIsOK = true;

						if ( this._accountIsOK && this._contractIsOK && !this._authUseFactoringIsOk )
						{
							bool _getFundingConditionsResult = this.GetFundingConditions( out BaseWizardPage _page );

							if ( _getFundingConditionsResult )
								this.SetParametersBeforeOpeningWindow();

							// In a PayU batch, a successful funding leaves _startPage unset,
							// because FundInvoice has already closed the form. Any failure page,
							// or the result page of a single invoice, becomes the start page.
							if ( _page != null )
							{
								if ( _getFundingConditionsResult && this._factoringVendorType == FactoringVendorType.PayU )
								{
									bool _fundInvoiceResult = this.FundInvoice( out _page );

									if ( _page != null )
									{
										if ( !( _fundInvoiceResult && this._factoringVendorType == FactoringVendorType.PayU ) || ( this._invoicesCount <= 1 ) )
											this._startPage = _page;
									}
								}
								else
									this._startPage = _page;
							}
							else
							{
								// No page to show means the form closes during load, and the flag
								// makes later page changes cancel.
								this._closeAfterOpen = true;
								base.Close();
							}
						}
						else if ( this._authUseFactoringIsOk )
						{
							this._startPage = this.uxWizardPageNoAuth_BROnClientDB;
						}
					}
				}
				catch ( Exception )
				{
					// Any exception during the checks closes the form.
					this._closeAfterOpen = true;
					base.Close();
				}

				// Result and error pages start hidden. ProcessApfinoException or the start-page
				// branch below makes the relevant one visible.
				this.uxWizardPageNoAuth_BROnClientDB.Visible = false;
				this.uxWizardPageTimeout.Visible = false;
				this.uxWizardPageInvoiceRejected.Visible = false;
				this.uxWizardPageInvoiceRejectedCounterpartyLimit.Visible = false;
				this.uxWizardPageInvoiceAlreadySent.Visible = false;
				this.uxWizardPageConditionsError.Visible = false;
				this.uxWizardPageFundingError.Visible = false;
				// In a PayU batch the success page is never shown, because a successful funding
				// closes the form instead.
				if ( this._factoringVendorType == FactoringVendorType.PayU && this._invoicesCount > 1 )
					this.uxWizardPageInvoiceSentOK.Visible = false;

				// The final else is reached only when all checks passed, so this condition
				// guarantees _startPage is non-null there. When the checks pass and no start page
				// was set, the designer's default page stays selected.
				if ( !( this._accountIsOK && this._contractIsOK && !this._authUseFactoringIsOk ) || ( this._startPage != null ) )
				{
					// A failed account check shows the key entry page first, with the invalid-key
					// and no-contract pages left visible as possible next steps.
					if ( !this._accountIsOK )
					{
						this.uxWizardPageSetExchangeKey.Visible = true;
						this.uxWizardPageInvalidExchangeKey.Visible = true;
						this.uxWizardPageNoContract.Visible = true;
						this.uxWizard.SelectedPage = this.uxWizardPageSetExchangeKey;
					}
					else if ( !this._contractIsOK )
					{
						this.uxWizardPageSetExchangeKey.Visible = false;
						this.uxWizardPageInvalidExchangeKey.Visible = false;
						this.uxWizardPageNoContract.Visible = true;
						this.uxWizard.SelectedPage = this.uxWizardPageNoContract;
					}
					else if ( this._authUseFactoringIsOk )
					{
						this.uxWizardPageSetExchangeKey.Visible = false;
						this.uxWizardPageInvalidExchangeKey.Visible = false;
						this.uxWizardPageNoContract.Visible = false;
						this.uxWizardPageNoAuth_BROnClientDB.Visible = true;
						this.uxWizard.SelectedPage = this.uxWizardPageNoAuth_BROnClientDB;
					}
					else
					{
						this.uxWizardPageSetExchangeKey.Visible = false;
						this.uxWizardPageInvalidExchangeKey.Visible = false;
						this.uxWizardPageNoContract.Visible = false;
						this.uxWizardPageNoAuth_BROnClientDB.Visible = false;
						this._startPage.Visible = true;
						this.uxWizard.SelectedPage = this._startPage;
					}
				}

				// Only FactoringVendorType.GetBack ever shows the conditions page. PayU funds the
				// maximum amount without a review step.
				if ( !( this._factoringVendorType == FactoringVendorType.GetBack ) )
					this.uxWizardPageFactoringConditions.Visible = false;
			}

			// ApfinoResources.IzN is formatted with the invoice position and the batch size, for
			// example 2 and 5.
			string _descriptionText = string.Format( ApfinoResources.IzN, this._invoiceLp, this._invoicesCount );
			string _text;

			// The title is the wizard's current text followed by the invoice number, and it is
			// copied onto every page below.
			_text = $"{this.uxWizard.Text} {this.RecNr.NumerPelny}";

			this.uxWizardPageFundingError.Text = this.uxWizardPageInvoiceSentOK.Text = _text;
			this.uxWizardPageConditionsError.Text = this.uxWizardPageInvoiceAlreadySent.Text = _text;
			this.uxWizardPageInvoiceRejected.Text = this.uxWizardPageInvoiceRejectedCounterpartyLimit.Text = _text;
			this.uxWizardPageFactoringConditions.Text = this.uxWizardPageNoContract.Text = _text;
			this.uxWizardPageInvalidExchangeKey.Text = this.uxWizardPageSetExchangeKey.Text = _text;
			this.uxWizard.Text = _text;

			this.uxWizardPageInvoiceSentOK.DescriptionText = _descriptionText;
			this.uxWizardPageInvoiceAlreadySent.DescriptionText = _descriptionText;
			this.uxWizardPageInvoiceRejected.DescriptionText = _descriptionText;
			this.uxWizardPageInvoiceRejectedCounterpartyLimit.DescriptionText = _descriptionText;
			this.uxWizardPageFactoringConditions.DescriptionText = _descriptionText;
			this.uxWizardPageNoContract.DescriptionText = _descriptionText;
			this.uxWizardPageInvalidExchangeKey.DescriptionText = _descriptionText;
			this.uxWizardPageSetExchangeKey.DescriptionText = _descriptionText;
		}

		/// <summary>
		/// Handles only forward moves from the two key pages and the conditions page. It redirects
		/// e.Page to the page that the check, conditions or funding step returns, or cancels with
		/// e.Cancel. Other moves keep the wizard's own order.
		/// </summary>
		void uxWizard_SelectedPageChanging( object sender, WizardPageChangingEventArgs e )
		{
			if ( this._ignorePageChanging )
				return;

			// The set-key page validates the key, saves it through GetSecretAndClientID, reruns
			// the account check, then fetches conditions and, for PayU, funds the invoice.
			if ( ( e.PrevPage == this.uxWizardPageSetExchangeKey ) && ( e.Direction == Direction.Forward ) )
			{
				if ( string.IsNullOrEmpty( this.uxExchangeKey.Text ) )
				{
					e.Cancel = true;
					this.uxExchangeKey.Select();
				}
				else if ( this._getConditionsOpeningWhileScanningInvoices )
				{
					// A conditions fetch is already in progress, so this move is refused rather
					// than started twice.
					e.Cancel = true;
				}
				else
				{
					// Returning here lets the wizard move normally while a check is running.
					if ( this._getFundingConditionsRunning )
						return;

					bool _getFundingConditionsResult = false;
					BaseWizardPage _page = null;

					// The account check and conditions fetch run inside the wait window's action.
					// _page and the result are read after StartOpenWait returns, so this code
					// relies on the action having finished by then.
					this.Presenter.Context.LogManager.StartOpenWait( ApfinoResource.TrwaPobieranieWarunkowFinansowaniaFaktury, new Action( () =>
						{
							try
							{
								this.ApfinoOptimaWrapper.GetSecretAndClientID( this.uxExchangeKey.Text );
								this.CheckAccountAndContractAndAuth( this.uxExchangeKey.Text, out this._accountIsOK, out this._contractIsOK, out this._authUseFactoringIsOk );

								if ( this._accountIsOK )
									this.uxWizardPageInvalidExchangeKey.Visible = false;

								// Contract missing goes to the no-contract page. The auth flag set
								// goes to the NoAuth page. Otherwise conditions are fetched and
								// _page is taken from GetFundingConditions.
								if ( this._accountIsOK && !this._contractIsOK )
								{
									this.uxWizardPageNoContract.Visible = true;
									e.Page = this.uxWizardPageNoContract;
								}
								else if ( this._accountIsOK && this._contractIsOK && !this._authUseFactoringIsOk )
								{
									this.uxWizardPageNoContract.Visible = false;
									_getFundingConditionsResult = this.GetFundingConditions( out _page );
								}
								else if ( this._authUseFactoringIsOk )
								{
									this.uxWizardPageInvalidExchangeKey.Visible = false;
									this.uxWizardPageNoContract.Visible = false;
									_page = this.uxWizardPageNoAuth_BROnClientDB;
									_page.Visible = true;
									e.Page = _page;
								}
							}
							catch ( Exception exc )
							{
								_log.Error( "Błąd wizarda ApfinoFactoringWizard", exc );
							}
						} )
					);

					try
					{
						// Fills the conditions page only after a successful fetch, before the
						// wizard moves to it.
						if ( _getFundingConditionsResult )
							this.SetParametersBeforeOpeningWindow();

						if ( _page != null )
						{
							// PayU skips the conditions page. Funding runs at once in a second
							// wait window, and the funding result page becomes the target.
							if ( _getFundingConditionsResult && this._factoringVendorType == FactoringVendorType.PayU )
							{
								this.Presenter.Context.LogManager.StartOpenWait( ApfinoResource.TrwaPrzekazywanieFakturyDoFinansowania, new Action( () =>
									{
										_getFundingConditionsResult = this.FundInvoice( out _page );
									} )
								);

								// A close started by FundInvoice or ProcessApfinoException sets
								// _closeAfterOpen, so the move is cancelled instead of showing a
								// page on a closing form.
								if ( _page != null && !this._closeAfterOpen )
									e.Page = _page;
								else if ( this._closeAfterOpen )
									e.Cancel = true;
							}
							else
							{
								if ( !this._closeAfterOpen )
									e.Page = _page;
								else
									e.Cancel = true;
							}
						}
					}
					catch ( Exception exc )
					{
						_log.Error( "Błąd wizarda ApfinoFactoringWizard", exc );
					}
				}
			}
			else if ( ( e.PrevPage == this.uxWizardPageInvalidExchangeKey ) && ( e.Direction == Direction.Forward ) )
			{
				// The invalid-key page repeats the set-key flow with the second key box. The
				// difference is that a still-failing account keeps the user on this page.
				if ( string.IsNullOrEmpty( this.uxExchangeKey2.Text ) )
				{
					this.uxExchangeKey2.Select();
					e.Cancel = true;
				}
				else
				{
					if ( this._getFundingConditionsRunning )
						return;

					if ( this._getConditionsOpeningWhileScanningInvoices )
					{
						e.Cancel = true;
					}
					else
					{
						BaseWizardPage _page = null;
						bool _getFundingConditionsResult = false;

						this.Presenter.Context.LogManager.StartOpenWait( ApfinoResource.TrwaPobieranieWarunkowFinansowaniaFaktury, new Action( () =>
							{
								try
								{
									try
									{
										this.ApfinoOptimaWrapper.GetSecretAndClientID( this.uxExchangeKey2.Text );
									}
									catch ( Exception exc )
									{
										// A failure to store the key only logs and cancels. The
										// account check below still runs with the same text.
										_log.Error( "Błąd wizarda ApfinoFactoringWizard", exc );
										e.Cancel = true;
									}

									this.CheckAccountAndContractAndAuth( this.uxExchangeKey2.Text, out this._accountIsOK, out this._contractIsOK, out this._authUseFactoringIsOk );

									// Focuses the key box and returns from the action. _page stays
									// null, so the code after the wait window changes no page.
									if ( !this._accountIsOK )
									{
										this.uxExchangeKey2.Select();
										e.Cancel = true;
										return;
									}

									if ( this._accountIsOK && !this._contractIsOK )
									{
										this.uxWizardPageNoContract.Visible = true;
										e.Page = this.uxWizardPageNoContract;
									}
									else if ( this._accountIsOK && this._contractIsOK && !this._authUseFactoringIsOk )
									{
										this.uxWizardPageNoContract.Visible = false;
										_getFundingConditionsResult = this.GetFundingConditions( out _page );
									}
									else if ( this._authUseFactoringIsOk )
									{
										this.uxWizardPageInvalidExchangeKey.Visible = false;
										this.uxWizardPageNoContract.Visible = false;
										_page = this.uxWizardPageNoAuth_BROnClientDB;
										_page.Visible = true;
										e.Page = _page;
									}
								}
								catch ( Exception exc )
								{
									_log.Error( "Błąd wizarda ApfinoFactoringWizard", exc );
								}
							} )
						);

						try
						{
							if ( _getFundingConditionsResult )
								this.SetParametersBeforeOpeningWindow();

							if ( _page != null )
							{
								if ( _getFundingConditionsResult && this._factoringVendorType == FactoringVendorType.PayU )
								{
									this.Presenter.Context.LogManager.StartOpenWait( ApfinoResource.TrwaPrzekazywanieFakturyDoFinansowania, new Action( () =>
										{
											_getFundingConditionsResult = this.FundInvoice( out _page );
										} )
									);

									if ( _page != null && !this._closeAfterOpen )
										e.Page = _page;
									else if ( this._closeAfterOpen )
										e.Cancel = true;
								}
								else
								{
									if ( !this._closeAfterOpen )
										e.Page = _page;
									else
										e.Cancel = true;
								}
							}
						}
						catch ( Exception exc )
						{
							_log.Error( "Błąd wizarda ApfinoFactoringWizard", exc );
						}
					}
				}
			}
			else if ( ( e.PrevPage == this.uxWizardPageFactoringConditions ) && ( e.Direction == Direction.Forward ) )
			{
				// The conditions page's forward button funds the invoice with the amount in
				// uxFundingAmount and moves to the funding result page.
				if ( this._getConditionsOpeningWhileScanningInvoices )
				{
					e.Cancel = true;
				}
				else
				{
					BaseWizardPage _page = null;

					this.Presenter.Context.LogManager.StartOpenWait( ApfinoResource.TrwaPrzekazywanieFakturyDoFinansowania, new Action( () =>
						{
							this.FundInvoice( out _page );
						} )
					);

					// If FundInvoice returned no page and did not close the form, the wizard moves
					// to its next page in order.
					if ( _page != null && !this._closeAfterOpen )
						e.Page = _page;
					else if ( this._closeAfterOpen )
						e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// The first key box gets focus through BeginInvoke, which queues the call until the page
		/// switch has finished. The second box is focused directly.
		/// </summary>
		void uxWizard_SelectedPageChanged( object sender, WizardPageChangedEventArgs e )
		{
			if ( e.Page == this.uxWizardPageSetExchangeKey && this.uxWizardPageSetExchangeKey.Visible )
				this.BeginInvoke( new Action( () => this.uxExchangeKey.Select() ) );
			else if ( e.Page == this.uxWizardPageInvalidExchangeKey && this.uxWizardPageInvalidExchangeKey.Visible )
				this.uxExchangeKey2.Select();
		}

		/// <summary>
		/// Radio value 1 keeps the amount spin read-only at the maximum amount; value 2 lets the
		/// user type an amount. This follows opRadioGroupItem1 and opRadioGroupItem2 in
		/// InitializeComponent.
		/// </summary>
		void VendorLayout_SelectedIndexChanged( object sender, EventArgs e )
		{
			this.uxFundingAmount.ReadOnly = !( Convert.ToInt32( this.uxFundingAmountRadioGroup.EditValue ) == 2 );
		}

		/// <summary>
		/// Skips this invoice: _skipped stops FormClosing from counting the close as an abort.
		/// </summary>
		void uxEndOK_Click( object sender, EventArgs e )
		{
			this._closeAfterOpen = true;
			this._skipped = true;
			base.Close();
		}

		/// <summary>
		/// Abort is set when the account or contract check failed. It is also set for a user close
		/// with no success, skip, exception or handled rejection. Example: the user closes the
		/// conditions page with the window's close box, CloseReason is UserClosing and no flag is
		/// set, so Abort becomes true.
		/// </summary>
		void ApfinoFactoringWizardView_FormClosing( object sender, FormClosingEventArgs e )
		{
			if ( !( this._accountIsOK && this._contractIsOK ) || ( !this._success && !this._closedAfterInvoiceRejected && !this._closedAfterInvoiceRejectedCounterpartyLimit && !this._closedAfterInvoiceAlreadySent && !this.ClosedAfterException && !this._skipped && e.CloseReason == CloseReason.UserClosing ) )
				this._abort = true;
		}

		/// <summary>
		/// Opens the file at ePodsFileName through AnalizyWydrukiService.UruchomProgram.
		/// </summary>
		void uxPreviewPrintout_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			Process _p = AnalizyWydrukiService.UruchomProgram( string.Empty, this.ePodsFileName, false );
		}

		/// <summary>
		/// Wired to the hyperlink labels on the key, no-contract, error, result and NoAuth pages.
		/// Each opens a fixed address through UrlRunner.
		/// </summary>
		private void Label14_HyperlinkClick( object sender, HyperlinkClickEventArgs e )
		{
			new UrlRunner( this.Presenter.Context ).Run( "https://app.apfino.pl/ext/optima/", "" );
		}

		/// <summary>
		/// Wired to uxArtykulHyperlinkLabel on the invalid-key page.
		/// </summary>
		private void Label15_HyperlinkClick( object sender, HyperlinkClickEventArgs e )
		{
			new UrlRunner( this.Presenter.Context ).Run( "https://pomoc.erp-vendor.example/optima/pl/2022/index.php/dokumentacja/jak-potwierdzic-integracje-z-apfino/", "" );
		}

		/// <summary>
		/// Wired to uxKonaktHyperlinkLabel on the invalid-key page.
		/// </summary>
		private void Label19_HyperlinkClick( object sender, HyperlinkClickEventArgs e )
		{
			new UrlRunner( this.Presenter.Context ).Run( "https://apfino.pl/o-nas/kontakt/", "" );
		}

		/// <summary>
		/// Button widths and offsets scaled by FontFactory.CalcWidth, so the layout follows the
		/// current font.
		/// </summary>
		int Width_Last_Button => ( FontFactory.CalcWidth( 132 ) );
		int Width_Other_Button => ( FontFactory.CalcWidth( 30 ) );

		/// <summary>
		/// Skip sits left of Next, separated by a CalcWidth(6) gap plus one button width.
		/// </summary>
		int PositionX_Pomin => ( this.PositionX_Next - FontFactory.CalcWidth( 6 ) - this.Width_Last_Button );
		/// <summary>
		/// Next, Finish and Cancel all use the same X. uxWizard_CustomizeCommandButtons makes
		/// exactly one of them visible on each page, so they share one slot.
		/// </summary>
		int PositionX_Next => ( this.Width - FontFactory.CalcWidth( 45 ) - this.Width_Last_Button );
		int PositionX_Finish => ( this.Width - FontFactory.CalcWidth( 45 ) - this.Width_Last_Button );
		int PositionX_Cancel => ( this.Width - FontFactory.CalcWidth( 45 ) - this.Width_Last_Button );

		/// <summary>
		/// Runs for each page to size and place the command buttons, hide Back, and choose which of
		/// Next, Finish, Cancel and the skip button are visible. All buttons are aligned to the Y
		/// position of Next.
		/// </summary>
		void uxWizard_CustomizeCommandButtons( object sender, CustomizeCommandButtonsEventArgs e )
		{
			e.HelpButton.Button.Width = this.Width_Last_Button;
			e.HelpButton.Location = new System.Drawing.Point( this.Width_Other_Button, e.NextButton.Button.Location.Y );

			// Back is always hidden, so the user cannot return to an earlier page.
			e.PrevButton.Visible = false;

			e.NextButton.Button.Width = this.Width_Last_Button;
			e.NextButton.Location = new Point( this.PositionX_Next, e.NextButton.Button.Location.Y );

			e.FinishButton.Button.Width = this.Width_Last_Button;
			e.FinishButton.Location = new Point( this.PositionX_Finish, e.NextButton.Button.Location.Y );

			e.CancelButton.Button.Width = this.Width_Last_Button;

			// Next shows ApfinoResources.Dalej on the key pages, FinansujFakture on the conditions
			// page, and Zamknij elsewhere.
			if ( e.Page == this.uxWizardPageSetExchangeKey || e.Page == this.uxWizardPageInvalidExchangeKey )
				e.NextButton.Text = ApfinoResources.Dalej;
			else if ( e.Page == this.uxWizardPageFactoringConditions )
				e.NextButton.Text = ApfinoResources.FinansujFakture;
			else
				e.NextButton.Text = ApfinoResources.Zamknij;

			// Error, timeout and NoAuth pages hide both Next and Finish. Cancel then becomes the
			// only way to close.
			if ( ( e.Page == this.uxWizardPageNoAuth_BROnClientDB ) || ( e.Page == this.uxWizardPageTimeout ) || ( e.Page == this.uxWizardPageInvoiceRejected ) || ( e.Page == this.uxWizardPageInvoiceRejectedCounterpartyLimit ) || ( e.Page == this.uxWizardPageInvoiceAlreadySent ) || ( e.Page == this.uxWizardPageConditionsError ) || ( e.Page == this.uxWizardPageFundingError ) )
			{
				e.NextButton.Visible = false;
				e.FinishButton.Visible = false;
			}
			else
			{
				// Finish appears only on the success page. The no-contract page hides Next, so
				// Cancel is shown there instead.
				e.NextButton.Visible = ( e.Page != this.uxWizardPageNoContract ) && !( e.Page == this.uxWizardPageInvoiceSentOK );
				e.FinishButton.Visible = e.Page == this.uxWizardPageInvoiceSentOK;
			}

			// Cancel shows only when Next and Finish are both hidden. Together with the two lines
			// above, this gives exactly one visible button.
			e.CancelButton.Visible = !e.NextButton.Visible && !e.FinishButton.Visible;
			e.CancelButton.Location = new System.Drawing.Point( this.PositionX_Cancel, e.NextButton.Button.Location.Y );

			uxEndOK.Width = Width_Last_Button;
			uxEndOK.Location = new System.Drawing.Point( this.PositionX_Pomin, e.NextButton.Button.Location.Y );
			// Skipping is offered only on the conditions page when the batch has more than one
			// invoice.
			uxEndOK.Visible = ( e.Page == this.uxWizardPageFactoringConditions ) && this._invoicesCount > 1;
		}

		/// <summary>
		/// Opens a fixed help address through UrlRunner.
		/// </summary>
		private void uxHelp_HelpButtonClick( object sender, WizardButtonClickEventArgs e )
		{
			new UrlRunner( this.Presenter.Context ).Run( "https://help.erp-vendor.example/optima/pl/ogolne/3/1", "" );
		}

		/// <summary>
		/// Runs the presenter's Factoring check with the given key, where an empty string uses the
		/// stored key. The running flag makes the key pages' forward handler return while the check
		/// is in progress. The finally block clears the flag even when the check throws, and fills
		/// the vendor type if it is still Undefined, since the check can set it in the presenter.
		/// </summary>
		void CheckAccountAndContractAndAuth( string _key, out bool _accountIsOK, out bool _contractIsOK, out bool _authUseFactoringIsOk )
		{
			this._getFundingConditionsRunning = true;
			try
			{
				this.Presenter.CheckAccountAndContractAndAuth( ActionType.Factoring, _key, out _accountIsOK, out _contractIsOK, out _authUseFactoringIsOk );
			}
			finally
			{
				this._getFundingConditionsRunning = false;
				if ( this._factoringVendorType == FactoringVendorType.Undefined )
					this._factoringVendorType = this.Presenter.GetFactoringVendorType();
			}
		}

		/// <summary>
		/// Fetches conditions and maps the outcome to a page: the conditions page on success,
		/// otherwise a status page. Example: status Timeout returns false with the timeout page. An
		/// unlisted status, or OK with a failure such as a no-auth counterparty transfer, gives the
		/// conditions error page. The scanning flag is cleared in finally even when this throws.
		/// </summary>
		bool GetFundingConditions( out BaseWizardPage _page )
		{
			try
			{
				this._getConditionsOpeningWhileScanningInvoices = true;
				_page = null;

				if ( this.GetFundingConditions( out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus ) )
				{
					_page = this.uxWizardPageFactoringConditions;
					return true;
				}

				if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.NoAuth )
					_page = this.uxWizardPageNoAuth_BROnClientDB;
				else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.Timeout )
					_page = this.uxWizardPageTimeout;
				else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.InvoiceRejected )
					_page = this.uxWizardPageInvoiceRejected;
				else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.CounterpartyLimitExceeded )
					_page = this.uxWizardPageInvoiceRejectedCounterpartyLimit;
				else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.InvoiceAlreadySent )
					_page = this.uxWizardPageInvoiceAlreadySent;
				else
					_page = this.uxWizardPageConditionsError;

				return false;
			}
			finally
			{
				this._getConditionsOpeningWhileScanningInvoices = false;
			}
		}

		/// <summary>
		/// Transfers the counterparty first if needed, then asks the presenter for conditions. On a
		/// failed status or a null response, it marks the counterparty or saves the document and
		/// runs ProcessApfinoException. It returns false on any failure and true only when
		/// conditions were received or a tester hook allows it.
		/// </summary>
		bool GetFundingConditions( out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus )
		{
			_log.Debug( $"Getting factoring conditions for invoice {this.RecNr.NumerPelny}..." );

			_apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;
			// Snapshot taken before any presenter call. Example: if ApfinoStatFakt is 0 here and 1
			// after the call, the rejection path saves the document.
			this._daysPaymentDate = this.RecNr.ApfinoStatFakt;
			// Cleared first, so a failed fetch never leaves data from an earlier attempt.
			this._conditionsReceived = false;
			this._fundingConditionsResponseData = null;
			try
			{
				this._putToHistoricalBufferOK = false;
				this._putToHistoricalBufferID = 0;
				if ( this._factoringVendorType == FactoringVendorType.PayU )
				{
					CDNHeal.Kontrahent _counterparty = this.ApfinoOptimaWrapper.DokumentHaMagKontrahent( this.RecNr );
					// Only counterparties with ApfinoStatSync 0 are transferred.
					// MarkCounterpartyAsTransferForApfino sets it to 1, so a marked counterparty
					// is not transferred again.
					if ( _counterparty.ApfinoStatSync == 0 )
					{
						_log.Debug( $"Tranfering counterparty {_counterparty.Akronim}..." );

						// Saved so that a change made by TransferCounterparty can be detected
						// below.
						Int32 _counterpartyApfinoStatus = _counterparty.ApfinoStatSync;
						Boolean _noAuth = false;
						this.Presenter.TransferCounterparty( _counterparty, ref _noAuth );
						// Returns false with the status still OK, so the page-returning overload
						// shows the conditions error page.
						if ( _noAuth )
						{
							_log.Debug( $"Counterparty {_counterparty.Akronim} NOT transferre, noAuth" );

							this._abort = true;
							return false;
						}
						else if ( !( _counterparty.ApfinoStatSync == _counterpartyApfinoStatus ) )
						{
							this._putToHistoricalBufferOK = true;
							this._putToHistoricalBufferID = _counterparty.ID;
						}

						_log.Debug( $"Counterparty {_counterparty.Akronim} successfully transferred" );
					}
				}

				// Fills ePodsFileName and _fundingReference by ref. Both are reused by the preview
				// link and by FundInvoice.
				this._fundingConditionsResponseData = this.Presenter.GetFundingConditions( this.RecNr, ref _apfinoInvoiceOperationStatus, ref this.ePodsFileName, ref this._fundingReference, this.showWaitWindow );

				if ( this._fundingConditionsResponseData == null || ( _apfinoInvoiceOperationStatus != ApfinoInvoiceOperationStatus.OK ) )
				{
					_log.Error( $"  Get funding conditions FAILED with fundingConditionsResponse = null. _apfinoInvoiceOperationStatus = {_apfinoInvoiceOperationStatus}" );

					// NoAuth and Timeout mark a transferred counterparty and set Abort.
					// CounterpartyLimitExceeded sets NoCounterparty.
					if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.NoAuth ||
						 _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.Timeout )
					{
						if ( this._putToHistoricalBufferOK )
							this.MarkCounterpartyAsTransferForApfino( this._putToHistoricalBufferID );

						this._abort = true;
					}
					else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.CounterpartyLimitExceeded )
					{
						_noCounterparty = true;

						if ( this._putToHistoricalBufferOK )
							this.MarkCounterpartyAsTransferForApfino( this._putToHistoricalBufferID );
					}
					else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.InvoiceRejected ||
							  _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.InvoiceAlreadySent )
					{
						// Rejected or already sent: a changed ApfinoStatFakt saves the document;
						// otherwise only a transferred counterparty is marked.
						if ( this.RecNr.ApfinoStatFakt != this._daysPaymentDate )
							this.SaveDocument( this.RecNr, ActionType.Factoring );
						else if ( this._putToHistoricalBufferOK )
							this.MarkCounterpartyAsTransferForApfino( this._putToHistoricalBufferID );
					}

					// A null response with status OK passes through tester hooks. If they decline,
					// the throw is caught by the catch below, which then handles it as an
					// exception.
					if ( _apfinoInvoiceOperationStatus != ApfinoInvoiceOperationStatus.OK )
						this.ProcessApfinoException( null, _apfinoInvoiceOperationStatus );
					else
					{
						if ( this.ApfinoOptimaWrapper.Tester.test_factoringFundFailed() || this.ApfinoOptimaWrapper.Tester.test_factoringOK )
							return true;

						throw new Exception( ApfinoResources.NieznanyBladPrzyPobieraniuWarunkowFinansowaniaFaktury );
					}

					return false;
				}

				this._conditionsReceived = true;
			}
			catch ( Exception ex )
			{
				// The exception path marks a transferred counterparty, deletes the preview file if
				// it exists, and routes the exception to ProcessApfinoException.
				_log.Error( "  GetFundingConditions FAILED with exception." );

				if ( this._putToHistoricalBufferOK )
					this.MarkCounterpartyAsTransferForApfino( this._putToHistoricalBufferID );

				if ( !string.IsNullOrEmpty( this.ePodsFileName ) && File.Exists( this.ePodsFileName ) )
					File.Delete( this.ePodsFileName );

				this.ProcessApfinoException( ex, _apfinoInvoiceOperationStatus );

				return false;
			}

			_log.Debug( $"  Conditions successfully received." );

			return true;
		}

		/// <summary>
		/// Copies the received conditions onto the controls. It does nothing unless conditions were
		/// received and the response is non-null.
		/// </summary>
		void SetParametersBeforeOpeningWindow()
		{
			if ( !this._conditionsReceived || this._fundingConditionsResponseData == null )
				return;

			if ( this._factoringVendorType == FactoringVendorType.GetBack )
			{
				this.uxFundingMaxAmount_Radio.Text = this.GetPriceText( this._fundingConditionsResponseData.FundingMaxAmount );
				// The spin starts at the maximum amount and accepts values from the predicted
				// commission up to that maximum.
				this.uxFundingAmount.Value = this._fundingConditionsResponseData.FundingMaxAmount;
				this.uxFundingAmount.Properties.MinValue = this._fundingConditionsResponseData.FundingPredictedCommission;
				this.uxFundingAmount.Properties.MaxValue = this._fundingConditionsResponseData.FundingMaxAmount;
				// Selects radio value 1, which makes VendorLayout_SelectedIndexChanged set the
				// amount spin read-only.
				this.uxFundingAmountRadioGroup.EditValue = 1;

				this.uxFundingMaxAmount.Text = this.GetPriceText( this._fundingConditionsResponseData.FundingMaxAmount );
				this.uxCurrency.Text = this._fundingConditionsResponseData.FundingCurrency;
				this.uxFundingDeposit.Text = this.GetPriceText( this._fundingConditionsResponseData.FundingDeposit );
				this.uxFundingPredictedCommission.Text = this.GetPriceText( this._fundingConditionsResponseData.FundingPredictedCommission );
				this.uxInvoiceNumber.Text = this.RecNr.NumerPelny;
				this.uxFundingExtendedDate.Text = this._fundingConditionsResponseData.FundingExtendedDate.ToString( "d" ); //Przedłużony termin zapłaty
				this.uxFundingDate.Text = this._fundingConditionsResponseData.FundingDate.ToString( "d" ); //Termin zapłaty
				this.uxFundingPayout.Text = this.GetPriceText( this._fundingConditionsResponseData.FundingPayout );
			}
			else if ( this._factoringVendorType == FactoringVendorType.PayU )
			{
				// PayU only needs the amount that FundInvoice will send, which is the maximum
				// amount.
				uxFundingAmount.Value = this._fundingConditionsResponseData.FundingMaxAmount;
			}
		}

		/// <summary>
		/// Maps the funding outcome to a page: the success page when funded, a status page for the
		/// listed statuses, or the funding error page after an exception. Any other case leaves
		/// _page null, which lets the caller keep the default navigation.
		/// </summary>
		bool FundInvoice( out BaseWizardPage _page )
		{
			_page = null;

			if ( this.FundInvoice( out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus, out bool _exceptionOccurred ) )
			{
				_page = this.uxWizardPageInvoiceSentOK;
				return true;
			}

			if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.NoAuth )
				_page = this.uxWizardPageNoAuth_BROnClientDB;
			else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.Timeout )
				_page = this.uxWizardPageTimeout;
			else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.InvoiceRejected )
				_page = this.uxWizardPageInvoiceRejected;
			else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.CounterpartyLimitExceeded )
				_page = this.uxWizardPageInvoiceRejectedCounterpartyLimit;
			else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.InvoiceAlreadySent )
				_page = this.uxWizardPageInvoiceAlreadySent;
			else if ( _exceptionOccurred )
				_page = this.uxWizardPageFundingError;

			return false;
		}

		/// <summary>
		/// Sends the spin's amount and the funding reference to the presenter. Failures mirror the
		/// conditions path: NoAuth and Timeout abort, a rejection saves the document or marks the
		/// counterparty, and an unknown failure with status OK throws into the catch. The preview
		/// file is deleted in finally on every outcome.
		/// </summary>
		bool FundInvoice( out ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus, out bool _exceptionOccurred )
		{
			_log.Debug( $"Funding invoice {this.RecNr.NumerPelny}..." );

			_apfinoInvoiceOperationStatus = ApfinoInvoiceOperationStatus.OK;
			_exceptionOccurred = false;
			bool _fundedOK = false;
			try
			{
				_fundedOK = this.Presenter.FundInvoice( this.RecNr, this.uxFundingAmount.Value, this._fundingReference, ref _apfinoInvoiceOperationStatus, this.showWaitWindow );

				if ( !_fundedOK )
				{
					_log.Error( $"  fundedOK = false. _apfinoInvoiceOperationStatus = {_apfinoInvoiceOperationStatus}" );

					if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.NoAuth ||
						 _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.Timeout )
					{
						if ( this._putToHistoricalBufferOK )
							this.MarkCounterpartyAsTransferForApfino( this._putToHistoricalBufferID );

						this._abort = true;
					}
					else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.InvoiceRejected ||
							  _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.InvoiceAlreadySent )
					{
						if ( this.RecNr.ApfinoStatFakt != this._daysPaymentDate )
							this.SaveDocument( this.RecNr, ActionType.Factoring );
						else if ( this._putToHistoricalBufferOK )
							this.MarkCounterpartyAsTransferForApfino( this._putToHistoricalBufferID );
					}

					if ( _apfinoInvoiceOperationStatus != ApfinoInvoiceOperationStatus.OK )
						this.ProcessApfinoException( null, _apfinoInvoiceOperationStatus );
					else
						throw new Exception( ApfinoResources.NieznanyBladPrzyPrzekazywaniuFakturyDoFinansowania );

					return false;
				}
			}
			catch ( Exception ex )
			{
				// Flags the exception so the caller shows the funding error page, and not a status
				// page.
				_exceptionOccurred = true;
				_log.Error( "  FundingInvoice FAILED with exception." );

				if ( this._putToHistoricalBufferOK )
					this.MarkCounterpartyAsTransferForApfino( this._putToHistoricalBufferID );

				this.ProcessApfinoException( ex, _apfinoInvoiceOperationStatus );

				return false;
			}
			finally
			{
				if ( !string.IsNullOrEmpty( this.ePodsFileName ) && File.Exists( this.ePodsFileName ) )
					File.Delete( this.ePodsFileName );
			}

			_log.Debug( $"  Invoice successfully funded." );

			// On success, a changed ApfinoStatFakt saves the document; otherwise a transferred
			// counterparty is marked.
			this._success = true;

			if ( this.RecNr.ApfinoStatFakt != this._daysPaymentDate )
				this.SaveDocument( this.RecNr, ActionType.Factoring );
			else if ( this._putToHistoricalBufferOK )
				this.MarkCounterpartyAsTransferForApfino( this._putToHistoricalBufferID );

			// In a PayU batch the form closes right after funding, so the success page is not
			// shown and the caller goes on to the next invoice.
			if ( this._factoringVendorType == FactoringVendorType.PayU && this._invoicesCount > 1 )
			{
				this._closeAfterOpen = true;
				base.Close();
			}

			return true;
		}

		public void SaveDocument( DokumentHaMag _dokumentHaMag, ActionType _actionType )
		{
			this.ApfinoOptimaWrapper.SaveDocument( _dokumentHaMag, _actionType );
		}

		/// <summary>
		/// Loads the counterparty in a new session by its ID, sets ApfinoStatSync to 1 and saves
		/// it. Any error is logged and swallowed, so callers continue whether or not marking
		/// worked.
		/// </summary>
		void MarkCounterpartyAsTransferForApfino( Int32 counterpartyID )
		{
			try
			{
				CDNBase.IAdoSession _session = this.Presenter.Context.OptimaAccess.CreateSession();
				CDNHeal.Kontrahent _counterparty = _session.CreateObject( "CDN.Kontrahenci", $"Knt_KntID = {counterpartyID}" ) as CDNHeal.Kontrahent;
				_counterparty.ApfinoStatSync = 1;

				this.SaveCounterparty( _counterparty );
			}
			catch ( System.Exception exc )
			{
				_log.Error( $"Błąd zapisu znacznika przesłania do Apfino kontrahenta", exc );
			}
		}

		/// <summary>
		/// Saves the counterparty's session, then writes an entry to the operation register through
		/// cdn.RejestrOperacjiDodajEx. The register entry is written only when the save step did
		/// not throw, and each step logs its own errors without rethrowing.
		/// </summary>
		void SaveCounterparty( CDNHeal.IKontrahent _counterparty )
		{
			Boolean _normalSaveOk = false;
			try
			{
				_counterparty.Session?.Save();
				_normalSaveOk = true;
			}
			catch ( System.Exception exc )
			{
				_log.Error( $"Błąd zapisu znacznika przesłania do Apfino kontrahenta", exc );
			}

			if ( _normalSaveOk )
			{
				try
				{
					// The counterparty ID is formatted into the @Where text, and the doubled
					// apostrophes in @Opis produce a quoted description in the SQL text.
					this.Presenter.Context.Data.SqlUtils.ExecuteSqlQuery
					(
						"cdn.RejestrOperacjiDodajEx "
						+ string.Format( " @ObiektTyp = {0}, @ObiektSubTyp = 0, @ObiektID = 'Knt_KntID', @ObiektNazwa = 'Knt_Kod', ", 302 )
						+ string.Format( "@OperacjaTyp = 2, @Opis = '''Apfino - przesłanie''', @From = 'cdn.Kontrahenci', @Where = 'Knt_KntID = {0}'", _counterparty.ID )
						, false
					);
				}
				catch ( System.Exception exc )
				{
					_log.Error( $"Błąd zapisu w Rejestrze Operacji modyfikacji zbioru kontrahentów w związku z operacją Apfino.", exc );
				}
			}
		}

		/// <summary>
		/// Shows the page for the failure, or closes the form. The success page is hidden first.
		/// With GetBack or a single invoice the user sees an error page; in a batch most failures
		/// close the form and set a flag for FormClosing. Example: InvoiceRejected with PayU and 3
		/// invoices closes the form with _closedAfterInvoiceRejected set.
		/// </summary>
		void ProcessApfinoException( Exception ex, ApfinoInvoiceOperationStatus _apfinoInvoiceOperationStatus )
		{
			this.uxWizardPageInvoiceSentOK.Visible = false;

			if ( ex != null )
			{
				// Exceptions go through the wrapper's handler first. The error page is then chosen
				// by whether conditions had already been received.
				ApfinoOptimaWrapper.HandleApfinoException( ex, this.Presenter.Context, true );

				if ( this._factoringVendorType == FactoringVendorType.GetBack || this._invoicesCount == 1 )
				{
					if ( !this._conditionsReceived )
						this.uxWizardPageConditionsError.Visible = true;
					else
						this.uxWizardPageFundingError.Visible = true;
				}
				else
				{
					this._closeAfterOpen = true;
					this.ClosedAfterException = true;
					base.Close();
				}
			}
			else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.NoAuth )
			{
				this.uxWizardPageNoAuth_BROnClientDB.Visible = true;
			}
			else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.Timeout )
			{
				this.uxWizardPageTimeout.Visible = true;
			}
			else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.InvoiceRejected )
			{
				if ( this._factoringVendorType == FactoringVendorType.GetBack || this._invoicesCount == 1 )
				{
					this.uxWizardPageInvoiceRejected.Visible = true;
				}
				else
				{
					this._closeAfterOpen = true;
					this._closedAfterInvoiceRejected = true;
					base.Close();
				}
			}
			else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.CounterpartyLimitExceeded )
			{
				// CounterpartyLimitExceeded shows its page only for a single invoice. In a batch
				// only PayU closes the form; a GetBack batch changes nothing here.
				if ( this._invoicesCount == 1 )
				{
					this.uxWizardPageInvoiceRejectedCounterpartyLimit.Visible = true;
				}
				else if ( this._factoringVendorType == FactoringVendorType.PayU )
				{
					this._closeAfterOpen = true;
					this._closedAfterInvoiceRejectedCounterpartyLimit = true;
					base.Close();
				}
			}
			else if ( _apfinoInvoiceOperationStatus == ApfinoInvoiceOperationStatus.InvoiceAlreadySent )
			{
				if ( this._factoringVendorType == FactoringVendorType.GetBack || this._invoicesCount == 1 )
				{
					this.uxWizardPageInvoiceAlreadySent.Visible = true;
				}
				else
				{
					this._closeAfterOpen = true;
					this._closedAfterInvoiceAlreadySent = true;
					base.Close();
				}
			}
			else
			{
				// Any status not listed above closes the form with no outcome flag, so FormClosing
				// decides the abort only from the check flags.
				this._closeAfterOpen = true;
				base.Close();
			}
		}

		/// <summary>
		/// Formats with "n2" in the current culture and appends the system currency symbol.
		/// Example: 1234.5 gives "1,234.50" under an English culture, followed by a space and the
		/// symbol.
		/// </summary>
		string GetPriceText( decimal _value )
		{
			return _value.ToString( "n2" ) + " " + this.Presenter.Context.OptimaAccess.SystemCurrencySymbol;
		}

		/// <summary>
		/// These explicit IView members forward to the form's own Load event, Visible property and
		/// Close method.
		/// </summary>
		event EventHandler IView.Load
		{
			add { this.Load += value; }
			remove { this.Load -= value; }
		}

		bool IView.Visible => base.Visible;

		void IView.Close() => base.Close();

		/// <summary>
		/// Disposes the designer's component container, which owns the behavior manager and the
		/// validation provider.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private System.ComponentModel.IContainer components = null;
		private OpWizard uxWizard;
		/// <summary>
		/// Twelve wizard pages. Which ones are visible and which is selected is set at runtime by
		/// InitializeWizard, the page-change handler and ProcessApfinoException.
		/// </summary>
		private DevExpress.XtraWizard.WizardPage uxWizardPageSetExchangeKey;
		private DevExpress.XtraWizard.WizardPage uxWizardPageInvalidExchangeKey;
		private DevExpress.XtraWizard.WizardPage uxWizardPageNoContract;
		private DevExpress.XtraWizard.WizardPage uxWizardPageFactoringConditions;
		private DevExpress.XtraWizard.WizardPage uxWizardPageTimeout;
		private DevExpress.XtraWizard.WizardPage uxWizardPageInvoiceRejected;
		private DevExpress.XtraWizard.WizardPage uxWizardPageInvoiceAlreadySent;
		private DevExpress.XtraWizard.WizardPage uxWizardPageInvoiceSentOK;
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
		private OpLabel opLabel13;
		private OpLabel opLabel14;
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
		private OpLabel uxFundingDateLabel;
		private OpLabel uxFundingExtendedDateLabel;
		private OpLabel uxPreviewPrintoutInfo;
		private OpLabel uxInvoiceNumberInfo;
		private OpPanel opPanel2;
		private OpRadioGroup uxFundingAmountRadioGroup;
		private OpLabel uxFundingAmountRadioGroupRadio1Info;
		private OpLabel uxFundingMaxAmount_Radio;
		private OpSpin uxFundingAmount;
		private OpLabel uxCurrency;
		private OpRadioGroupItem opRadioGroupItem1;
		private OpRadioGroupItem opRadioGroupItem2;
		private OpLabel opLabel3;
		private OpLabel uxFundingDate;
		private OpLabel opLabel23;
		private OpLabel uxFundingExtendedDate;
		private OpLabel opLabel21;
		private OpLinkLabel uxPreviewPrintout;
		private OpLabel opLabel19;
		private OpLabel uxInvoiceNumber;
		private OpLabel opLabel15;
		private OpGroup opGroup3;
		private OpLabel uxFundingPayoutInfo;
		private OpLabel uxFundingPayout;
		private OpLabel opLabel16;
		private OpGroup opGroup2;
		private OpLabel uxFundingPredictedCommissionInfo;
		private OpLabel uxFundingPredictedCommission;
		private OpLabel opLabel17;
		private OpGroup opGroup1;
		private OpLabel uxFundingDepositInfo;
		private OpLabel uxFundingMaxAmountInfo;
		private OpLabel uxFundingDeposit;
		private OpLabel opLabel18;
		private OpLabel uxFundingMaxAmount;
		private OpLabel opLabel20;
		private OpLabel opLabel22;
		private OpLabel opLabel24;
		private DevExpress.XtraWizard.WizardPage uxWizardPageInvoiceRejectedCounterpartyLimit;
		private OpLabel opLabel25;
		private OpImage opImage7;
		private OpLabel opLabel32;
		private OpLabel opLabel33;
		private DevExpress.XtraWizard.WizardPage uxWizardPageConditionsError;
		private OpLabel opLabel10;
		private OpImage opImage8;
		private OpLabel opLabel34;
		private OpLabel opLabel35;
		private DevExpress.XtraWizard.WizardPage uxWizardPageFundingError;
		private OpLabel opLabel36;
		private OpImage opImage9;
		private OpLabel opLabel37;
		private OpLabel opLabel38;
		private DevExpress.XtraWizard.WizardPage uxWizardPageNoAuth_BROnClientDB;
		private OpImage opImage10;
		private OpLabel opLabel40;
		private OpLabel opLabel41;

		/// <summary>
		/// Builds the controls and the twelve pages, and loads layout and text from resources. It
		/// wires the page change, help, button customization, hyperlink, radio and form closing
		/// handlers. The Pages array sets the default page order, which the forward handler
		/// overrides through e.Page. Both key boxes use a password character and are marked
		/// required, and uxFundingAmount accepts values up to decimal.MaxValue until
		/// SetParametersBeforeOpeningWindow narrows the range.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager( typeof( ApfinoFactoringWizardView ) );
			this.uxWizard = new OpWizard();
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
			this.uxWizardPageFactoringConditions = new DevExpress.XtraWizard.WizardPage();
			this.uxFundingDateLabel = new OpLabel();
			this.uxFundingExtendedDateLabel = new OpLabel();
			this.uxPreviewPrintoutInfo = new OpLabel();
			this.uxInvoiceNumberInfo = new OpLabel();
			this.opPanel2 = new OpPanel();
			this.uxFundingAmountRadioGroup = new OpRadioGroup();
			this.uxFundingAmountRadioGroupRadio1Info = new OpLabel();
			this.uxFundingMaxAmount_Radio = new OpLabel();
			this.uxFundingAmount = new OpSpin();
			this.uxCurrency = new OpLabel();
			this.opRadioGroupItem1 = new OpRadioGroupItem();
			this.opRadioGroupItem2 = new OpRadioGroupItem();
			this.opLabel3 = new OpLabel();
			this.uxFundingDate = new OpLabel();
			this.opLabel23 = new OpLabel();
			this.uxFundingExtendedDate = new OpLabel();
			this.opLabel21 = new OpLabel();
			this.uxPreviewPrintout = new OpLinkLabel();
			this.opLabel19 = new OpLabel();
			this.uxInvoiceNumber = new OpLabel();
			this.opLabel15 = new OpLabel();
			this.opGroup3 = new OpGroup();
			this.uxFundingPayoutInfo = new OpLabel();
			this.uxFundingPayout = new OpLabel();
			this.opLabel16 = new OpLabel();
			this.opGroup2 = new OpGroup();
			this.uxFundingPredictedCommissionInfo = new OpLabel();
			this.uxFundingPredictedCommission = new OpLabel();
			this.opLabel17 = new OpLabel();
			this.opGroup1 = new OpGroup();
			this.uxFundingDepositInfo = new OpLabel();
			this.uxFundingMaxAmountInfo = new OpLabel();
			this.uxFundingDeposit = new OpLabel();
			this.opLabel18 = new OpLabel();
			this.uxFundingMaxAmount = new OpLabel();
			this.opLabel20 = new OpLabel();
			this.opLabel22 = new OpLabel();
			this.opLabel24 = new OpLabel();
			this.uxWizardPageTimeout = new DevExpress.XtraWizard.WizardPage();
			this.opLabel2 = new OpLabel();
			this.opImage3 = new OpImage();
			this.opLabel26 = new OpLabel();
			this.uxWizardPageInvoiceRejected = new DevExpress.XtraWizard.WizardPage();
			this.opLabel4 = new OpLabel();
			this.opImage4 = new OpImage();
			this.opLabel5 = new OpLabel();
			this.opLabel27 = new OpLabel();
			this.uxWizardPageInvoiceAlreadySent = new DevExpress.XtraWizard.WizardPage();
			this.opLabel6 = new OpLabel();
			this.opImage5 = new OpImage();
			this.opLabel28 = new OpLabel();
			this.opLabel29 = new OpLabel();
			this.uxWizardPageInvoiceSentOK = new DevExpress.XtraWizard.WizardPage();
			this.opLabel7 = new OpLabel();
			this.opImage6 = new OpImage();
			this.opLabel30 = new OpLabel();
			this.opLabel31 = new OpLabel();
			this.uxWizardPageInvoiceRejectedCounterpartyLimit = new DevExpress.XtraWizard.WizardPage();
			this.opLabel25 = new OpLabel();
			this.opImage7 = new OpImage();
			this.opLabel32 = new OpLabel();
			this.opLabel33 = new OpLabel();
			this.uxWizardPageConditionsError = new DevExpress.XtraWizard.WizardPage();
			this.opLabel10 = new OpLabel();
			this.opImage8 = new OpImage();
			this.opLabel34 = new OpLabel();
			this.opLabel35 = new OpLabel();
			this.uxWizardPageFundingError = new DevExpress.XtraWizard.WizardPage();
			this.opLabel36 = new OpLabel();
			this.opImage9 = new OpImage();
			this.opLabel37 = new OpLabel();
			this.opLabel38 = new OpLabel();
			this.uxWizardPageNoAuth_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
			this.opImage10 = new OpImage();
			this.opLabel40 = new OpLabel();
			this.opLabel41 = new OpLabel();
			this.behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager( this.components );
			this.uxValidationProvider = new OpValidationProvider( this.components );
			( (System.ComponentModel.ISupportInitialize)( this.uxStatusMessageProvider ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxHotKeyProvider ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxRibbon ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxWizard ) ).BeginInit();
			this.uxWizard.SuspendLayout();
			this.uxWizardPageSetExchangeKey.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.uxExchangeKey.Properties ) ).BeginInit();
			this.uxWizardPageInvalidExchangeKey.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage2 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxExchangeKey2.Properties ) ).BeginInit();
			this.uxWizardPageNoContract.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage1 ) ).BeginInit();
			this.uxWizardPageFactoringConditions.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opPanel2 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxFundingAmountRadioGroup.Properties ) ).BeginInit();
			this.uxFundingAmountRadioGroup.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.uxFundingAmount.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.opGroup3 ) ).BeginInit();
			this.opGroup3.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opGroup2 ) ).BeginInit();
			this.opGroup2.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opGroup1 ) ).BeginInit();
			this.opGroup1.SuspendLayout();
			this.uxWizardPageTimeout.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage3 ) ).BeginInit();
			this.uxWizardPageInvoiceRejected.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage4 ) ).BeginInit();
			this.uxWizardPageInvoiceAlreadySent.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage5 ) ).BeginInit();
			this.uxWizardPageInvoiceSentOK.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage6 ) ).BeginInit();
			this.uxWizardPageInvoiceRejectedCounterpartyLimit.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage7 ) ).BeginInit();
			this.uxWizardPageConditionsError.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage8 ) ).BeginInit();
			this.uxWizardPageFundingError.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage9 ) ).BeginInit();
			this.uxWizardPageNoAuth_BROnClientDB.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage10 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.behaviorManager ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxValidationProvider ) ).BeginInit();
			this.SuspendLayout();
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString( "uxRibbon.SearchEditItem.AccessibleName" );
			this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.uxRibbon.SearchEditItem.EditWidth = ( (int)( resources.GetObject( "uxRibbon.SearchEditItem.EditWidth" ) ) );
			this.uxRibbon.SearchEditItem.Id = -5000;
			this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
			resources.ApplyResources( this.uxRibbon, "uxRibbon" );
			// 
			// uxWizard
			// 
			this.uxWizard.AllowHtmlText = true;
			this.uxWizard.Appearance.PageTitle.Font = ( (System.Drawing.Font)( resources.GetObject( "uxWizard.Appearance.PageTitle.Font" ) ) );
			this.uxWizard.Appearance.PageTitle.Options.UseFont = true;
			resources.ApplyResources( this.uxWizard, "uxWizard" );
			this.uxWizard.Controls.Add( this.uxWizardPageSetExchangeKey );
			this.uxWizard.Controls.Add( this.uxWizardPageInvalidExchangeKey );
			this.uxWizard.Controls.Add( this.uxWizardPageNoContract );
			this.uxWizard.Controls.Add( this.uxWizardPageFactoringConditions );
			this.uxWizard.Controls.Add( this.uxWizardPageTimeout );
			this.uxWizard.Controls.Add( this.uxWizardPageInvoiceRejected );
			this.uxWizard.Controls.Add( this.uxWizardPageInvoiceAlreadySent );
			this.uxWizard.Controls.Add( this.uxWizardPageInvoiceSentOK );
			this.uxWizard.Controls.Add( this.uxWizardPageInvoiceRejectedCounterpartyLimit );
			this.uxWizard.Controls.Add( this.uxWizardPageConditionsError );
			this.uxWizard.Controls.Add( this.uxWizardPageFundingError );
			this.uxWizard.Controls.Add( this.uxWizardPageNoAuth_BROnClientDB );
			this.uxWizard.HelpVisible = true;
			this.uxWizard.Name = "uxWizard";
			this.uxWizard.Pages.AddRange( new DevExpress.XtraWizard.BaseWizardPage[] {
				this.uxWizardPageSetExchangeKey,
				this.uxWizardPageInvalidExchangeKey,
				this.uxWizardPageNoContract,
				this.uxWizardPageNoAuth_BROnClientDB,
				this.uxWizardPageFactoringConditions,
				this.uxWizardPageTimeout,
				this.uxWizardPageInvoiceRejected,
				this.uxWizardPageInvoiceRejectedCounterpartyLimit,
				this.uxWizardPageConditionsError,
				this.uxWizardPageFundingError,
				this.uxWizardPageInvoiceAlreadySent,
				this.uxWizardPageInvoiceSentOK} );
			this.uxWizard.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler( this.uxWizard_SelectedPageChanged );
			this.uxWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler( this.uxWizard_SelectedPageChanging );
			this.uxWizard.HelpClick += new DevExpress.XtraWizard.WizardButtonClickEventHandler( this.uxHelp_HelpButtonClick );
			this.uxWizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler( this.uxWizard_CustomizeCommandButtons );
			// 
			// uxWizardPageSetExchangeKey
			// 
			this.uxWizardPageSetExchangeKey.Controls.Add( this.opLabel1 );
			this.uxWizardPageSetExchangeKey.Controls.Add( this.uxDalnerixApfinoHyperlinkLabel );
			this.uxWizardPageSetExchangeKey.Controls.Add( this.opLabel8 );
			this.uxWizardPageSetExchangeKey.Controls.Add( this.uxExchangeKey );
			this.uxWizardPageSetExchangeKey.Controls.Add( this.opLabel9 );
			resources.ApplyResources( this.uxWizardPageSetExchangeKey, "uxWizardPageSetExchangeKey" );
			this.uxWizardPageSetExchangeKey.Name = "uxWizardPageSetExchangeKey";
			// 
			// opLabel1
			// 
			this.opLabel1.Appearance.Options.UseTextOptions = true;
			this.opLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel1, "opLabel1" );
			this.opLabel1.Name = "opLabel1";
			// 
			// uxDalnerixApfinoHyperlinkLabel
			// 
			this.uxDalnerixApfinoHyperlinkLabel.AllowHtmlString = true;
			this.uxDalnerixApfinoHyperlinkLabel.Appearance.Options.UseTextOptions = true;
			this.uxDalnerixApfinoHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.uxDalnerixApfinoHyperlinkLabel, "uxDalnerixApfinoHyperlinkLabel" );
			this.uxDalnerixApfinoHyperlinkLabel.Name = "uxDalnerixApfinoHyperlinkLabel";
			this.uxDalnerixApfinoHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label14_HyperlinkClick );
			// 
			// opLabel8
			// 
			this.opLabel8.Appearance.Options.UseTextOptions = true;
			this.opLabel8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel8, "opLabel8" );
			this.opLabel8.Name = "opLabel8";
			// 
			// uxExchangeKey
			// 
			resources.ApplyResources( this.uxExchangeKey, "uxExchangeKey" );
			this.uxExchangeKey.MenuManager = this.uxRibbon;
			this.uxExchangeKey.Name = "uxExchangeKey";
			this.uxExchangeKey.Properties.NullValuePrompt = resources.GetString( "uxExchangeKey.Properties.NullValuePrompt" );
			this.uxExchangeKey.Properties.PasswordChar = '*';
			this.uxValidationProvider.SetRequired( this.uxExchangeKey, true );
			// 
			// opLabel9
			// 
			this.opLabel9.Appearance.Options.UseTextOptions = true;
			this.opLabel9.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel9, "opLabel9" );
			this.opLabel9.Name = "opLabel9";
			// 
			// uxWizardPageInvalidExchangeKey
			// 
			this.uxWizardPageInvalidExchangeKey.Controls.Add( this.uxKonaktHyperlinkLabel );
			this.uxWizardPageInvalidExchangeKey.Controls.Add( this.opLabel11 );
			this.uxWizardPageInvalidExchangeKey.Controls.Add( this.opImage2 );
			this.uxWizardPageInvalidExchangeKey.Controls.Add( this.uxArtykulHyperlinkLabel );
			this.uxWizardPageInvalidExchangeKey.Controls.Add( this.uxExchangeKey2 );
			this.uxWizardPageInvalidExchangeKey.Controls.Add( this.uxLabel1 );
			resources.ApplyResources( this.uxWizardPageInvalidExchangeKey, "uxWizardPageInvalidExchangeKey" );
			this.uxWizardPageInvalidExchangeKey.Name = "uxWizardPageInvalidExchangeKey";
			// 
			// uxKonaktHyperlinkLabel
			// 
			this.uxKonaktHyperlinkLabel.AllowHtmlString = true;
			this.uxKonaktHyperlinkLabel.Appearance.Options.UseTextOptions = true;
			this.uxKonaktHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.uxKonaktHyperlinkLabel, "uxKonaktHyperlinkLabel" );
			this.uxKonaktHyperlinkLabel.Name = "uxKonaktHyperlinkLabel";
			this.uxKonaktHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label19_HyperlinkClick );
			// 
			// opLabel11
			// 
			this.opLabel11.AllowHtmlString = true;
			this.opLabel11.Appearance.Options.UseTextOptions = true;
			this.opLabel11.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel11, "opLabel11" );
			this.opLabel11.Name = "opLabel11";
			this.opLabel11.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label14_HyperlinkClick );
			// 
			// opImage2
			// 
			this.opImage2.BackColor = System.Drawing.Color.FromArgb( 240, 240, 240 );
			resources.ApplyResources( this.opImage2, "opImage2" );
			this.opImage2.Name = "opImage2";
			this.opImage2.TabStop = false;
			// 
			// uxArtykulHyperlinkLabel
			// 
			this.uxArtykulHyperlinkLabel.AllowHtmlString = true;
			this.uxArtykulHyperlinkLabel.Appearance.Options.UseTextOptions = true;
			this.uxArtykulHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.uxArtykulHyperlinkLabel, "uxArtykulHyperlinkLabel" );
			this.uxArtykulHyperlinkLabel.Name = "uxArtykulHyperlinkLabel";
			this.uxArtykulHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label15_HyperlinkClick );
			// 
			// uxExchangeKey2
			// 
			resources.ApplyResources( this.uxExchangeKey2, "uxExchangeKey2" );
			this.uxExchangeKey2.MenuManager = this.uxRibbon;
			this.uxExchangeKey2.Name = "uxExchangeKey2";
			this.uxExchangeKey2.Properties.NullValuePrompt = resources.GetString( "uxExchangeKey2.Properties.NullValuePrompt" );
			this.uxExchangeKey2.Properties.PasswordChar = '*';
			this.uxValidationProvider.SetRequired( this.uxExchangeKey2, true );
			// 
			// uxLabel1
			// 
			this.uxLabel1.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "uxLabel1.Appearance.Font" ) ) );
			this.uxLabel1.Appearance.Options.UseFont = true;
			this.uxLabel1.Appearance.Options.UseTextOptions = true;
			this.uxLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.uxLabel1, "uxLabel1" );
			this.uxLabel1.Name = "uxLabel1";
			// 
			// uxWizardPageNoContract
			// 
			this.uxWizardPageNoContract.Controls.Add( this.opLabel12 );
			this.uxWizardPageNoContract.Controls.Add( this.opImage1 );
			this.uxWizardPageNoContract.Controls.Add( this.opLabel13 );
			this.uxWizardPageNoContract.Controls.Add( this.opLabel14 );
			resources.ApplyResources( this.uxWizardPageNoContract, "uxWizardPageNoContract" );
			this.uxWizardPageNoContract.Name = "uxWizardPageNoContract";
			// 
			// opLabel12
			// 
			this.opLabel12.AllowHtmlString = true;
			this.opLabel12.Appearance.Options.UseTextOptions = true;
			this.opLabel12.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel12, "opLabel12" );
			this.opLabel12.Name = "opLabel12";
			// 
			// opImage1
			// 
			resources.ApplyResources( this.opImage1, "opImage1" );
			this.opImage1.Name = "opImage1";
			this.opImage1.TabStop = false;
			// 
			// opLabel13
			// 
			this.opLabel13.AllowHtmlString = true;
			this.opLabel13.Appearance.Options.UseTextOptions = true;
			this.opLabel13.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel13, "opLabel13" );
			this.opLabel13.Name = "opLabel13";
			this.opLabel13.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label14_HyperlinkClick );
			// 
			// opLabel14
			// 
			this.opLabel14.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "opLabel14.Appearance.Font" ) ) );
			this.opLabel14.Appearance.Options.UseFont = true;
			this.opLabel14.Appearance.Options.UseTextOptions = true;
			this.opLabel14.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel14, "opLabel14" );
			this.opLabel14.Name = "opLabel14";
			// 
			// uxWizardPageFactoringConditions
			// 
			this.uxWizardPageFactoringConditions.Controls.Add( this.uxFundingDateLabel );
			this.uxWizardPageFactoringConditions.Controls.Add( this.uxFundingExtendedDateLabel );
			this.uxWizardPageFactoringConditions.Controls.Add( this.uxPreviewPrintoutInfo );
			this.uxWizardPageFactoringConditions.Controls.Add( this.uxInvoiceNumberInfo );
			this.uxWizardPageFactoringConditions.Controls.Add( this.opPanel2 );
			this.uxWizardPageFactoringConditions.Controls.Add( this.uxFundingAmountRadioGroup );
			this.uxWizardPageFactoringConditions.Controls.Add( this.opLabel3 );
			this.uxWizardPageFactoringConditions.Controls.Add( this.uxFundingDate );
			this.uxWizardPageFactoringConditions.Controls.Add( this.opLabel23 );
			this.uxWizardPageFactoringConditions.Controls.Add( this.uxFundingExtendedDate );
			this.uxWizardPageFactoringConditions.Controls.Add( this.opLabel21 );
			this.uxWizardPageFactoringConditions.Controls.Add( this.uxPreviewPrintout );
			this.uxWizardPageFactoringConditions.Controls.Add( this.opLabel19 );
			this.uxWizardPageFactoringConditions.Controls.Add( this.uxInvoiceNumber );
			this.uxWizardPageFactoringConditions.Controls.Add( this.opLabel15 );
			this.uxWizardPageFactoringConditions.Controls.Add( this.opGroup3 );
			this.uxWizardPageFactoringConditions.Controls.Add( this.opGroup2 );
			this.uxWizardPageFactoringConditions.Controls.Add( this.opGroup1 );
			this.uxWizardPageFactoringConditions.Controls.Add( this.opLabel22 );
			this.uxWizardPageFactoringConditions.Controls.Add( this.opLabel24 );
			resources.ApplyResources( this.uxWizardPageFactoringConditions, "uxWizardPageFactoringConditions" );
			this.uxWizardPageFactoringConditions.Name = "uxWizardPageFactoringConditions";
			// 
			// uxFundingDateLabel
			// 
			this.uxFundingDateLabel.ImageOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "uxFundingDateLabel.ImageOptions.Image" ) ) );
			resources.ApplyResources( this.uxFundingDateLabel, "uxFundingDateLabel" );
			this.uxFundingDateLabel.Name = "uxFundingDateLabel";
			// 
			// uxFundingExtendedDateLabel
			// 
			this.uxFundingExtendedDateLabel.ImageOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "uxFundingExtendedDateLabel.ImageOptions.Image" ) ) );
			resources.ApplyResources( this.uxFundingExtendedDateLabel, "uxFundingExtendedDateLabel" );
			this.uxFundingExtendedDateLabel.Name = "uxFundingExtendedDateLabel";
			// 
			// uxPreviewPrintoutInfo
			// 
			this.uxPreviewPrintoutInfo.ImageOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "uxPreviewPrintoutInfo.ImageOptions.Image" ) ) );
			resources.ApplyResources( this.uxPreviewPrintoutInfo, "uxPreviewPrintoutInfo" );
			this.uxPreviewPrintoutInfo.Name = "uxPreviewPrintoutInfo";
			// 
			// uxInvoiceNumberInfo
			// 
			this.uxInvoiceNumberInfo.ImageOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "uxInvoiceNumberInfo.ImageOptions.Image" ) ) );
			resources.ApplyResources( this.uxInvoiceNumberInfo, "uxInvoiceNumberInfo" );
			this.uxInvoiceNumberInfo.Name = "uxInvoiceNumberInfo";
			// 
			// opPanel2
			// 
			resources.ApplyResources( this.opPanel2, "opPanel2" );
			this.opPanel2.Name = "opPanel2";
			// 
			// uxFundingAmountRadioGroup
			// 
			this.uxFundingAmountRadioGroup.AutoSizeInLayoutControl = true;
			this.uxFundingAmountRadioGroup.Controls.Add( this.uxFundingAmountRadioGroupRadio1Info );
			this.uxFundingAmountRadioGroup.Controls.Add( this.uxFundingMaxAmount_Radio );
			this.uxFundingAmountRadioGroup.Controls.Add( this.uxFundingAmount );
			this.uxFundingAmountRadioGroup.Controls.Add( this.uxCurrency );
			resources.ApplyResources( this.uxFundingAmountRadioGroup, "uxFundingAmountRadioGroup" );
			this.uxFundingAmountRadioGroup.Name = "uxFundingAmountRadioGroup";
			this.uxFundingAmountRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.uxFundingAmountRadioGroup.Properties.Appearance.Options.UseBackColor = true;
			this.uxFundingAmountRadioGroup.Properties.Columns = 2;
			this.uxFundingAmountRadioGroup.Properties.Items.AddRange( new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				this.opRadioGroupItem1,
				this.opRadioGroupItem2} );
			this.uxFundingAmountRadioGroup.SelectedIndexChanged += new System.EventHandler( this.VendorLayout_SelectedIndexChanged );
			// 
			// uxFundingAmountRadioGroupRadio1Info
			// 
			this.uxFundingAmountRadioGroupRadio1Info.ImageOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "uxFundingAmountRadioGroupRadio1Info.ImageOptions.Image" ) ) );
			resources.ApplyResources( this.uxFundingAmountRadioGroupRadio1Info, "uxFundingAmountRadioGroupRadio1Info" );
			this.uxFundingAmountRadioGroupRadio1Info.Name = "uxFundingAmountRadioGroupRadio1Info";
			// 
			// uxFundingMaxAmount_Radio
			// 
			this.uxFundingMaxAmount_Radio.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "uxFundingMaxAmount_Radio.Appearance.Font" ) ) );
			this.uxFundingMaxAmount_Radio.Appearance.Options.UseFont = true;
			resources.ApplyResources( this.uxFundingMaxAmount_Radio, "uxFundingMaxAmount_Radio" );
			this.uxFundingMaxAmount_Radio.Name = "uxFundingMaxAmount_Radio";
			// 
			// uxFundingAmount
			// 
			resources.ApplyResources( this.uxFundingAmount, "uxFundingAmount" );
			this.uxFundingAmount.Name = "uxFundingAmount";
			this.uxFundingAmount.Properties.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "uxFundingAmount.Properties.Appearance.Font" ) ) );
			this.uxFundingAmount.Properties.Appearance.Options.UseFont = true;
			this.uxFundingAmount.Properties.Appearance.Options.UseTextOptions = true;
			this.uxFundingAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.uxFundingAmount.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxFundingAmount.Properties.Buttons"))))} );
			this.uxFundingAmount.Properties.DisplayFormat.FormatString = "n14";
			this.uxFundingAmount.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.uxFundingAmount.Properties.MaskSettings.Set( "mask", "n2" );
			this.uxFundingAmount.Properties.MaskSettings.Set( "placeholder", '0' );
			this.uxFundingAmount.Properties.MaxLength = 14;
			this.uxFundingAmount.Properties.MaxValue = new decimal( new int[] { -1, -1, -1, 0 } );
			// 
			// uxCurrency
			// 
			this.uxCurrency.AllowHtmlString = true;
			this.uxCurrency.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "uxCurrency.Appearance.Font" ) ) );
			this.uxCurrency.Appearance.Options.UseFont = true;
			this.uxCurrency.Appearance.Options.UseTextOptions = true;
			this.uxCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.uxCurrency, "uxCurrency" );
			this.uxCurrency.Name = "uxCurrency";
			// 
			// opRadioGroupItem1
			// 
			resources.ApplyResources( this.opRadioGroupItem1, "opRadioGroupItem1" );
			this.opRadioGroupItem1.Value = 1;
			// 
			// opRadioGroupItem2
			// 
			resources.ApplyResources( this.opRadioGroupItem2, "opRadioGroupItem2" );
			this.opRadioGroupItem2.Value = 2;
			// 
			// opLabel3
			// 
			this.opLabel3.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "opLabel3.Appearance.Font" ) ) );
			this.opLabel3.Appearance.Options.UseFont = true;
			this.opLabel3.Appearance.Options.UseTextOptions = true;
			this.opLabel3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel3, "opLabel3" );
			this.opLabel3.Name = "opLabel3";
			// 
			// uxFundingDate
			// 
			this.uxFundingDate.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "uxFundingDate.Appearance.Font" ) ) );
			this.uxFundingDate.Appearance.Options.UseFont = true;
			resources.ApplyResources( this.uxFundingDate, "uxFundingDate" );
			this.uxFundingDate.Name = "uxFundingDate";
			// 
			// opLabel23
			// 
			resources.ApplyResources( this.opLabel23, "opLabel23" );
			this.opLabel23.Name = "opLabel23";
			// 
			// uxFundingExtendedDate
			// 
			this.uxFundingExtendedDate.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "uxFundingExtendedDate.Appearance.Font" ) ) );
			this.uxFundingExtendedDate.Appearance.Options.UseFont = true;
			resources.ApplyResources( this.uxFundingExtendedDate, "uxFundingExtendedDate" );
			this.uxFundingExtendedDate.Name = "uxFundingExtendedDate";
			// 
			// opLabel21
			// 
			resources.ApplyResources( this.opLabel21, "opLabel21" );
			this.opLabel21.Name = "opLabel21";
			// 
			// uxPreviewPrintout
			// 
			resources.ApplyResources( this.uxPreviewPrintout, "uxPreviewPrintout" );
			this.uxPreviewPrintout.Name = "uxPreviewPrintout";
			this.uxPreviewPrintout.TabStop = true;
			this.uxPreviewPrintout.UseCompatibleTextRendering = true;
			this.uxPreviewPrintout.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.uxPreviewPrintout_LinkClicked );
			// 
			// opLabel19
			// 
			resources.ApplyResources( this.opLabel19, "opLabel19" );
			this.opLabel19.Name = "opLabel19";
			// 
			// uxInvoiceNumber
			// 
			this.uxInvoiceNumber.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "uxInvoiceNumber.Appearance.Font" ) ) );
			this.uxInvoiceNumber.Appearance.Options.UseFont = true;
			resources.ApplyResources( this.uxInvoiceNumber, "uxInvoiceNumber" );
			this.uxInvoiceNumber.Name = "uxInvoiceNumber";
			// 
			// opLabel15
			// 
			resources.ApplyResources( this.opLabel15, "opLabel15" );
			this.opLabel15.Name = "opLabel15";
			// 
			// opGroup3
			// 
			this.opGroup3.CollapsingEnabled = false;
			this.opGroup3.Controls.Add( this.uxFundingPayoutInfo );
			this.opGroup3.Controls.Add( this.uxFundingPayout );
			this.opGroup3.Controls.Add( this.opLabel16 );
			resources.ApplyResources( this.opGroup3, "opGroup3" );
			this.opGroup3.Name = "opGroup3";
			// 
			// uxFundingPayoutInfo
			// 
			this.uxFundingPayoutInfo.ImageOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "uxFundingPayoutInfo.ImageOptions.Image" ) ) );
			resources.ApplyResources( this.uxFundingPayoutInfo, "uxFundingPayoutInfo" );
			this.uxFundingPayoutInfo.Name = "uxFundingPayoutInfo";
			// 
			// uxFundingPayout
			// 
			this.uxFundingPayout.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "uxFundingPayout.Appearance.Font" ) ) );
			this.uxFundingPayout.Appearance.Options.UseFont = true;
			this.uxFundingPayout.Appearance.Options.UseTextOptions = true;
			this.uxFundingPayout.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources( this.uxFundingPayout, "uxFundingPayout" );
			this.uxFundingPayout.Name = "uxFundingPayout";
			// 
			// opLabel16
			// 
			resources.ApplyResources( this.opLabel16, "opLabel16" );
			this.opLabel16.Name = "opLabel16";
			// 
			// opGroup2
			// 
			this.opGroup2.CollapsingEnabled = false;
			this.opGroup2.Controls.Add( this.uxFundingPredictedCommissionInfo );
			this.opGroup2.Controls.Add( this.uxFundingPredictedCommission );
			this.opGroup2.Controls.Add( this.opLabel17 );
			resources.ApplyResources( this.opGroup2, "opGroup2" );
			this.opGroup2.Name = "opGroup2";
			// 
			// uxFundingPredictedCommissionInfo
			// 
			this.uxFundingPredictedCommissionInfo.ImageOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "uxFundingPredictedCommissionInfo.ImageOptions.Image" ) ) );
			resources.ApplyResources( this.uxFundingPredictedCommissionInfo, "uxFundingPredictedCommissionInfo" );
			this.uxFundingPredictedCommissionInfo.Name = "uxFundingPredictedCommissionInfo";
			// 
			// uxFundingPredictedCommission
			// 
			this.uxFundingPredictedCommission.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "uxFundingPredictedCommission.Appearance.Font" ) ) );
			this.uxFundingPredictedCommission.Appearance.Options.UseFont = true;
			resources.ApplyResources( this.uxFundingPredictedCommission, "uxFundingPredictedCommission" );
			this.uxFundingPredictedCommission.Name = "uxFundingPredictedCommission";
			// 
			// opLabel17
			// 
			resources.ApplyResources( this.opLabel17, "opLabel17" );
			this.opLabel17.Name = "opLabel17";
			// 
			// opGroup1
			// 
			this.opGroup1.CollapsingEnabled = false;
			this.opGroup1.Controls.Add( this.uxFundingDepositInfo );
			this.opGroup1.Controls.Add( this.uxFundingMaxAmountInfo );
			this.opGroup1.Controls.Add( this.uxFundingDeposit );
			this.opGroup1.Controls.Add( this.opLabel18 );
			this.opGroup1.Controls.Add( this.uxFundingMaxAmount );
			this.opGroup1.Controls.Add( this.opLabel20 );
			resources.ApplyResources( this.opGroup1, "opGroup1" );
			this.opGroup1.Name = "opGroup1";
			// 
			// uxFundingDepositInfo
			// 
			this.uxFundingDepositInfo.ImageOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "uxFundingDepositInfo.ImageOptions.Image" ) ) );
			resources.ApplyResources( this.uxFundingDepositInfo, "uxFundingDepositInfo" );
			this.uxFundingDepositInfo.Name = "uxFundingDepositInfo";
			// 
			// uxFundingMaxAmountInfo
			// 
			this.uxFundingMaxAmountInfo.ImageOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "uxFundingMaxAmountInfo.ImageOptions.Image" ) ) );
			resources.ApplyResources( this.uxFundingMaxAmountInfo, "uxFundingMaxAmountInfo" );
			this.uxFundingMaxAmountInfo.Name = "uxFundingMaxAmountInfo";
			// 
			// uxFundingDeposit
			// 
			this.uxFundingDeposit.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "uxFundingDeposit.Appearance.Font" ) ) );
			this.uxFundingDeposit.Appearance.Options.UseFont = true;
			resources.ApplyResources( this.uxFundingDeposit, "uxFundingDeposit" );
			this.uxFundingDeposit.Name = "uxFundingDeposit";
			// 
			// opLabel18
			// 
			resources.ApplyResources( this.opLabel18, "opLabel18" );
			this.opLabel18.Name = "opLabel18";
			// 
			// uxFundingMaxAmount
			// 
			this.uxFundingMaxAmount.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "uxFundingMaxAmount.Appearance.Font" ) ) );
			this.uxFundingMaxAmount.Appearance.Options.UseFont = true;
			resources.ApplyResources( this.uxFundingMaxAmount, "uxFundingMaxAmount" );
			this.uxFundingMaxAmount.Name = "uxFundingMaxAmount";
			// 
			// opLabel20
			// 
			resources.ApplyResources( this.opLabel20, "opLabel20" );
			this.opLabel20.Name = "opLabel20";
			// 
			// opLabel22
			// 
			this.opLabel22.AllowHtmlString = true;
			this.opLabel22.Appearance.Options.UseTextOptions = true;
			this.opLabel22.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel22, "opLabel22" );
			this.opLabel22.Name = "opLabel22";
			// 
			// opLabel24
			// 
			this.opLabel24.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "opLabel24.Appearance.Font" ) ) );
			this.opLabel24.Appearance.Options.UseFont = true;
			this.opLabel24.Appearance.Options.UseTextOptions = true;
			this.opLabel24.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel24, "opLabel24" );
			this.opLabel24.Name = "opLabel24";
			// 
			// uxWizardPageTimeout
			// 
			this.uxWizardPageTimeout.Controls.Add( this.opLabel2 );
			this.uxWizardPageTimeout.Controls.Add( this.opImage3 );
			this.uxWizardPageTimeout.Controls.Add( this.opLabel26 );
			resources.ApplyResources( this.uxWizardPageTimeout, "uxWizardPageTimeout" );
			this.uxWizardPageTimeout.Name = "uxWizardPageTimeout";
			// 
			// opLabel2
			// 
			this.opLabel2.Appearance.Options.UseTextOptions = true;
			this.opLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel2, "opLabel2" );
			this.opLabel2.Name = "opLabel2";
			// 
			// opImage3
			// 
			resources.ApplyResources( this.opImage3, "opImage3" );
			this.opImage3.Name = "opImage3";
			this.opImage3.TabStop = false;
			// 
			// opLabel26
			// 
			this.opLabel26.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "opLabel26.Appearance.Font" ) ) );
			this.opLabel26.Appearance.Options.UseFont = true;
			this.opLabel26.Appearance.Options.UseTextOptions = true;
			this.opLabel26.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel26, "opLabel26" );
			this.opLabel26.Name = "opLabel26";
			// 
			// uxWizardPageInvoiceRejected
			// 
			this.uxWizardPageInvoiceRejected.Controls.Add( this.opLabel4 );
			this.uxWizardPageInvoiceRejected.Controls.Add( this.opImage4 );
			this.uxWizardPageInvoiceRejected.Controls.Add( this.opLabel5 );
			this.uxWizardPageInvoiceRejected.Controls.Add( this.opLabel27 );
			resources.ApplyResources( this.uxWizardPageInvoiceRejected, "uxWizardPageInvoiceRejected" );
			this.uxWizardPageInvoiceRejected.Name = "uxWizardPageInvoiceRejected";
			// 
			// opLabel4
			// 
			this.opLabel4.Appearance.Options.UseTextOptions = true;
			this.opLabel4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel4, "opLabel4" );
			this.opLabel4.Name = "opLabel4";
			// 
			// opImage4
			// 
			resources.ApplyResources( this.opImage4, "opImage4" );
			this.opImage4.Name = "opImage4";
			this.opImage4.TabStop = false;
			// 
			// opLabel5
			// 
			this.opLabel5.AllowHtmlString = true;
			this.opLabel5.Appearance.Options.UseTextOptions = true;
			this.opLabel5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel5, "opLabel5" );
			this.opLabel5.Name = "opLabel5";
			this.opLabel5.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label14_HyperlinkClick );
			// 
			// opLabel27
			// 
			this.opLabel27.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "opLabel27.Appearance.Font" ) ) );
			this.opLabel27.Appearance.Options.UseFont = true;
			this.opLabel27.Appearance.Options.UseTextOptions = true;
			this.opLabel27.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel27, "opLabel27" );
			this.opLabel27.Name = "opLabel27";
			// 
			// uxWizardPageInvoiceAlreadySent
			// 
			this.uxWizardPageInvoiceAlreadySent.Controls.Add( this.opLabel6 );
			this.uxWizardPageInvoiceAlreadySent.Controls.Add( this.opImage5 );
			this.uxWizardPageInvoiceAlreadySent.Controls.Add( this.opLabel28 );
			this.uxWizardPageInvoiceAlreadySent.Controls.Add( this.opLabel29 );
			resources.ApplyResources( this.uxWizardPageInvoiceAlreadySent, "uxWizardPageInvoiceAlreadySent" );
			this.uxWizardPageInvoiceAlreadySent.Name = "uxWizardPageInvoiceAlreadySent";
			// 
			// opLabel6
			// 
			this.opLabel6.AllowHtmlString = true;
			this.opLabel6.Appearance.Options.UseTextOptions = true;
			this.opLabel6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel6, "opLabel6" );
			this.opLabel6.Name = "opLabel6";
			// 
			// opImage5
			// 
			resources.ApplyResources( this.opImage5, "opImage5" );
			this.opImage5.Name = "opImage5";
			this.opImage5.TabStop = false;
			// 
			// opLabel28
			// 
			this.opLabel28.AllowHtmlString = true;
			this.opLabel28.Appearance.Options.UseTextOptions = true;
			this.opLabel28.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel28, "opLabel28" );
			this.opLabel28.Name = "opLabel28";
			this.opLabel28.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label14_HyperlinkClick );
			// 
			// opLabel29
			// 
			this.opLabel29.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "opLabel29.Appearance.Font" ) ) );
			this.opLabel29.Appearance.Options.UseFont = true;
			this.opLabel29.Appearance.Options.UseTextOptions = true;
			this.opLabel29.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel29, "opLabel29" );
			this.opLabel29.Name = "opLabel29";
			// 
			// uxWizardPageInvoiceSentOK
			// 
			this.uxWizardPageInvoiceSentOK.Controls.Add( this.opLabel7 );
			this.uxWizardPageInvoiceSentOK.Controls.Add( this.opImage6 );
			this.uxWizardPageInvoiceSentOK.Controls.Add( this.opLabel30 );
			this.uxWizardPageInvoiceSentOK.Controls.Add( this.opLabel31 );
			resources.ApplyResources( this.uxWizardPageInvoiceSentOK, "uxWizardPageInvoiceSentOK" );
			this.uxWizardPageInvoiceSentOK.Name = "uxWizardPageInvoiceSentOK";
			// 
			// opLabel7
			// 
			this.opLabel7.AllowHtmlString = true;
			this.opLabel7.Appearance.Options.UseTextOptions = true;
			this.opLabel7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel7, "opLabel7" );
			this.opLabel7.Name = "opLabel7";
			// 
			// opImage6
			// 
			resources.ApplyResources( this.opImage6, "opImage6" );
			this.opImage6.Name = "opImage6";
			this.opImage6.TabStop = false;
			// 
			// opLabel30
			// 
			this.opLabel30.AllowHtmlString = true;
			this.opLabel30.Appearance.Options.UseTextOptions = true;
			this.opLabel30.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel30, "opLabel30" );
			this.opLabel30.Name = "opLabel30";
			this.opLabel30.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label14_HyperlinkClick );
			// 
			// opLabel31
			// 
			this.opLabel31.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "opLabel31.Appearance.Font" ) ) );
			this.opLabel31.Appearance.Options.UseFont = true;
			this.opLabel31.Appearance.Options.UseTextOptions = true;
			this.opLabel31.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel31, "opLabel31" );
			this.opLabel31.Name = "opLabel31";
			// 
			// uxWizardPageInvoiceRejectedCounterpartyLimit
			// 
			this.uxWizardPageInvoiceRejectedCounterpartyLimit.Controls.Add( this.opLabel25 );
			this.uxWizardPageInvoiceRejectedCounterpartyLimit.Controls.Add( this.opImage7 );
			this.uxWizardPageInvoiceRejectedCounterpartyLimit.Controls.Add( this.opLabel32 );
			this.uxWizardPageInvoiceRejectedCounterpartyLimit.Controls.Add( this.opLabel33 );
			resources.ApplyResources( this.uxWizardPageInvoiceRejectedCounterpartyLimit, "uxWizardPageInvoiceRejectedCounterpartyLimit" );
			this.uxWizardPageInvoiceRejectedCounterpartyLimit.Name = "uxWizardPageInvoiceRejectedCounterpartyLimit";
			// 
			// opLabel25
			// 
			this.opLabel25.Appearance.Options.UseTextOptions = true;
			this.opLabel25.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel25, "opLabel25" );
			this.opLabel25.Name = "opLabel25";
			// 
			// opImage7
			// 
			resources.ApplyResources( this.opImage7, "opImage7" );
			this.opImage7.Name = "opImage7";
			this.opImage7.TabStop = false;
			// 
			// opLabel32
			// 
			this.opLabel32.AllowHtmlString = true;
			this.opLabel32.Appearance.Options.UseTextOptions = true;
			this.opLabel32.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel32, "opLabel32" );
			this.opLabel32.Name = "opLabel32";
			this.opLabel32.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label14_HyperlinkClick );
			// 
			// opLabel33
			// 
			this.opLabel33.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "opLabel33.Appearance.Font" ) ) );
			this.opLabel33.Appearance.Options.UseFont = true;
			this.opLabel33.Appearance.Options.UseTextOptions = true;
			this.opLabel33.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel33, "opLabel33" );
			this.opLabel33.Name = "opLabel33";
			// 
			// uxWizardPageConditionsError
			// 
			this.uxWizardPageConditionsError.Controls.Add( this.opLabel10 );
			this.uxWizardPageConditionsError.Controls.Add( this.opImage8 );
			this.uxWizardPageConditionsError.Controls.Add( this.opLabel34 );
			this.uxWizardPageConditionsError.Controls.Add( this.opLabel35 );
			resources.ApplyResources( this.uxWizardPageConditionsError, "uxWizardPageConditionsError" );
			this.uxWizardPageConditionsError.Name = "uxWizardPageConditionsError";
			// 
			// opLabel10
			// 
			this.opLabel10.Appearance.Options.UseTextOptions = true;
			this.opLabel10.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel10, "opLabel10" );
			this.opLabel10.Name = "opLabel10";
			// 
			// opImage8
			// 
			resources.ApplyResources( this.opImage8, "opImage8" );
			this.opImage8.Name = "opImage8";
			this.opImage8.TabStop = false;
			// 
			// opLabel34
			// 
			this.opLabel34.AllowHtmlString = true;
			this.opLabel34.Appearance.Options.UseTextOptions = true;
			this.opLabel34.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel34, "opLabel34" );
			this.opLabel34.Name = "opLabel34";
			this.opLabel34.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label14_HyperlinkClick );
			// 
			// opLabel35
			// 
			this.opLabel35.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "opLabel35.Appearance.Font" ) ) );
			this.opLabel35.Appearance.Options.UseFont = true;
			this.opLabel35.Appearance.Options.UseTextOptions = true;
			this.opLabel35.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel35, "opLabel35" );
			this.opLabel35.Name = "opLabel35";
			// 
			// uxWizardPageFundingError
			// 
			this.uxWizardPageFundingError.Controls.Add( this.opLabel36 );
			this.uxWizardPageFundingError.Controls.Add( this.opImage9 );
			this.uxWizardPageFundingError.Controls.Add( this.opLabel37 );
			this.uxWizardPageFundingError.Controls.Add( this.opLabel38 );
			resources.ApplyResources( this.uxWizardPageFundingError, "uxWizardPageFundingError" );
			this.uxWizardPageFundingError.Name = "uxWizardPageFundingError";
			// 
			// opLabel36
			// 
			this.opLabel36.Appearance.Options.UseTextOptions = true;
			this.opLabel36.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel36, "opLabel36" );
			this.opLabel36.Name = "opLabel36";
			// 
			// opImage9
			// 
			resources.ApplyResources( this.opImage9, "opImage9" );
			this.opImage9.Name = "opImage9";
			this.opImage9.TabStop = false;
			// 
			// opLabel37
			// 
			this.opLabel37.AllowHtmlString = true;
			this.opLabel37.Appearance.Options.UseTextOptions = true;
			this.opLabel37.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel37, "opLabel37" );
			this.opLabel37.Name = "opLabel37";
			this.opLabel37.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label14_HyperlinkClick );
			// 
			// opLabel38
			// 
			this.opLabel38.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "opLabel38.Appearance.Font" ) ) );
			this.opLabel38.Appearance.Options.UseFont = true;
			this.opLabel38.Appearance.Options.UseTextOptions = true;
			this.opLabel38.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel38, "opLabel38" );
			this.opLabel38.Name = "opLabel38";
			// 
			// uxWizardPageNoAuth_BROnClientDB
			// 
			this.uxWizardPageNoAuth_BROnClientDB.Controls.Add( this.opImage10 );
			this.uxWizardPageNoAuth_BROnClientDB.Controls.Add( this.opLabel40 );
			this.uxWizardPageNoAuth_BROnClientDB.Controls.Add( this.opLabel41 );
			resources.ApplyResources( this.uxWizardPageNoAuth_BROnClientDB, "uxWizardPageNoAuth_BROnClientDB" );
			this.uxWizardPageNoAuth_BROnClientDB.Name = "uxWizardPageNoAuth_BROnClientDB";
			// 
			// opImage10
			// 
			resources.ApplyResources( this.opImage10, "opImage10" );
			this.opImage10.Name = "opImage10";
			this.opImage10.TabStop = false;
			// 
			// opLabel40
			// 
			this.opLabel40.AllowHtmlString = true;
			this.opLabel40.Appearance.Options.UseTextOptions = true;
			this.opLabel40.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel40, "opLabel40" );
			this.opLabel40.Name = "opLabel40";
			this.opLabel40.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler( this.Label14_HyperlinkClick );
			// 
			// opLabel41
			// 
			this.opLabel41.Appearance.Font = ( (System.Drawing.Font)( resources.GetObject( "opLabel41.Appearance.Font" ) ) );
			this.opLabel41.Appearance.Options.UseFont = true;
			this.opLabel41.Appearance.Options.UseTextOptions = true;
			this.opLabel41.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			resources.ApplyResources( this.opLabel41, "opLabel41" );
			this.opLabel41.Name = "opLabel41";
			// 
			// ApfinoFactoringWizardView
			// 
			resources.ApplyResources( this, "$this" );
			this.Controls.Add( this.uxWizard );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.Icon = ( (System.Drawing.Icon)( resources.GetObject( "ApfinoFactoringWizardView.IconOptions.Icon" ) ) );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = this.Size;
			this.Name = "ApfinoFactoringWizardView";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.ApfinoFactoringWizardView_FormClosing );
			this.Controls.SetChildIndex( this.uxWizard, 0 );
			this.Controls.SetChildIndex( this.uxRibbon, 0 );
			( (System.ComponentModel.ISupportInitialize)( this.uxStatusMessageProvider ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxHotKeyProvider ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxRibbon ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxWizard ) ).EndInit();
			this.uxWizard.ResumeLayout( false );
			this.uxWizardPageSetExchangeKey.ResumeLayout( false );
			this.uxWizardPageSetExchangeKey.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.uxExchangeKey.Properties ) ).EndInit();
			this.uxWizardPageInvalidExchangeKey.ResumeLayout( false );
			this.uxWizardPageInvalidExchangeKey.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage2 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxExchangeKey2.Properties ) ).EndInit();
			this.uxWizardPageNoContract.ResumeLayout( false );
			this.uxWizardPageNoContract.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage1 ) ).EndInit();
			this.uxWizardPageFactoringConditions.ResumeLayout( false );
			this.uxWizardPageFactoringConditions.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opPanel2 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxFundingAmountRadioGroup.Properties ) ).EndInit();
			this.uxFundingAmountRadioGroup.ResumeLayout( false );
			this.uxFundingAmountRadioGroup.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.uxFundingAmount.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.opGroup3 ) ).EndInit();
			this.opGroup3.ResumeLayout( false );
			this.opGroup3.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opGroup2 ) ).EndInit();
			this.opGroup2.ResumeLayout( false );
			this.opGroup2.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opGroup1 ) ).EndInit();
			this.opGroup1.ResumeLayout( false );
			this.opGroup1.PerformLayout();
			this.uxWizardPageTimeout.ResumeLayout( false );
			this.uxWizardPageTimeout.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage3 ) ).EndInit();
			this.uxWizardPageInvoiceRejected.ResumeLayout( false );
			this.uxWizardPageInvoiceRejected.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage4 ) ).EndInit();
			this.uxWizardPageInvoiceAlreadySent.ResumeLayout( false );
			this.uxWizardPageInvoiceAlreadySent.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage5 ) ).EndInit();
			this.uxWizardPageInvoiceSentOK.ResumeLayout( false );
			this.uxWizardPageInvoiceSentOK.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage6 ) ).EndInit();
			this.uxWizardPageInvoiceRejectedCounterpartyLimit.ResumeLayout( false );
			this.uxWizardPageInvoiceRejectedCounterpartyLimit.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage7 ) ).EndInit();
			this.uxWizardPageConditionsError.ResumeLayout( false );
			this.uxWizardPageConditionsError.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage8 ) ).EndInit();
			this.uxWizardPageFundingError.ResumeLayout( false );
			this.uxWizardPageFundingError.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage9 ) ).EndInit();
			this.uxWizardPageNoAuth_BROnClientDB.ResumeLayout( false );
			this.uxWizardPageNoAuth_BROnClientDB.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.opImage10 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.behaviorManager ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.uxValidationProvider ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
